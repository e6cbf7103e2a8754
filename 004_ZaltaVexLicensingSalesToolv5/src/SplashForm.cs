/*
 * Shows the splash bitmap in a fading form on its own background thread and keeps it open until
 * another thread calls CloseSafely.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.Licensing.SalesTool.v5
{
	public class SplashForm : TransparentForm
	{
		private IContainer components;
		private bool _canClose = false;
		public SplashForm()
		{
			InitializeComponent();
		}

		public bool CanClose
		{
			get { return _canClose; }
			set { _canClose = value; }
		}

		private class Starter
		{
			public SplashForm Form;
			private readonly Bitmap _bmp;
			private readonly bool _doFade;

			public Starter(Bitmap bmp, bool doFade)
			{
				_bmp = bmp;
				_doFade = doFade;
			}

			public void Start()
			{
				Form = new SplashForm();
				Form.BackgroundImage = _bmp;
				Form.FadeInForm = _doFade;
				Application.Run(Form);
			}
		}

		/// <summary>
		/// Polls every 100 ms until the new thread has assigned Form; Form is set before
		/// Application.Run, so the returned form may not yet have a window handle.
		/// </summary>
		public static SplashForm ShowOnNewThread()
		{
			Starter starter = new Starter(Properties.Resources.Splash, true);
			new System.Threading.Thread(starter.Start)
			{
				Name = "Splash Thread",
				IsBackground = true
			}.Start();
			while (starter.Form == null)
				System.Threading.Thread.Sleep(100);
			return starter.Form;
		}

		/// <summary>
		/// Any close attempt before CloseSafely sets _canClose is cancelled; an allowed close waits
		/// 300 ms first.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (!_canClose)
			{
				e.Cancel = true;
				return;
			}
			System.Threading.Thread.Sleep(300);
		}

		public void CloseSafely()
		{
			_canClose = true;
			// Without a handle only the flag is set; from another thread, Close is posted with
			// BeginInvoke to the form's own thread.
			if (!IsHandleCreated)
				return;
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(Close));
				return;
			}
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
			this.SuspendLayout();
			// 
			// SplashForm
			// 
			this.ClientSize = new System.Drawing.Size(326, 426);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SplashForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Starting Zaltavex...";
			this.ResumeLayout(false);

		}
	}
}
