/*
 * Starts the sales tool as a single application instance: only the first instance sets up the
 * license component, shows a splash screen on another thread and runs the message loop. An
 * Application.Idle handler finishes start-up on its first pass, exiting if no license is available
 * and otherwise showing the main form. On later passes it waits for FinishedLoading before closing
 * the splash, detaching itself and activating the main form.
 */
using System;
using System.Windows.Forms;
using ZaltaVex.Licensing.v5;
using Elrora.App.v5;
using ZaltaVex.Licensing.EldeVan.v5;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.SalesTool.v5
{
	class Program : ApplicationInstance
	{
		/// <summary>
		/// The idle handler keeps the splash open until this becomes true.
		/// </summary>
		public static Boolean FinishedLoading = false;
		public static LicenseComponent LicenseComponent { get; private set; }

		public override string ApplicationName
		{
			get
			{
				return "ZaltaVex Licensing Sales Tools";
			}
		}

		[STAThread]
		static int Main(string[] arguments)
		{
			return Run(arguments, new Program());
		}

		/// <summary>
		/// Later instances skip all of this and return 0.
		/// </summary>
		protected override int RunInstance(string[] arguments, bool firstInstance)
		{
			if (firstInstance)
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				DomApplication.IsStandaloneProcess = true;

				LicenseComponent = new LicenseComponent();
                LicenseComponent.Initialize();

				SplashForm splash = SplashForm.ShowOnNewThread();

                ApplicationContext context = new ApplicationContext();

				bool started = false;
				splash.CanClose = true;
				EventHandler handler = null; // varible is required to allow handler to reference itself.

				handler = new EventHandler((o, e) =>
				{
					if (!started)
					{
						started = true;

						try
						{
							// A null license and NoLicenseException both end the application
							// before any main form exists.
							if (EldeVan.v5.LicenseComponent.GetLicense(false) == null)
							{
								Application.Exit();
								return;
							}
						}
						catch (NoLicenseException)
						{
							Application.Exit();
							return;
						}

						context.MainForm = new MainForm();
						context.MainForm.Show();
					}
					else
					{
						if (FinishedLoading == true)
						{
							splash.CloseSafely();
							// Detaching stops this check from running on every idle event once
							// start-up is complete.
							Application.Idle -= handler;
							context.MainForm.Activate();
						}
					}
				});

				Application.Idle += handler;
				Application.Run(context);

				splash.CanClose = true;
			}

			return 0;
		}
	}
}
