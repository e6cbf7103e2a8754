/*
 * Startup splash window that can run its own message loop on a background thread. ShowOnNewThread
 * starts a thread on which Starter builds the form and runs Application.Run, while the caller
 * polls until the form exists. The form registers itself as the static TheForm and subscribes to
 * DomApplication.Components, adding one link per non-built-in component. Calls from other threads
 * are marshalled with Invoke. Closing is refused until CanClose is set, which CloseSplash does.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Elrora.Shared;

namespace ZaltaVex.Manager
{
	public class SplashForm : TransparentForm
	{
		#region Members

		private Thread _thread;
		private Panel _componentList;
		private ShadowLabel _statusLabel;
		private System.ComponentModel.IContainer components = null;

		private bool _canClose;
		/// <summary>
		/// Set by the constructor and cleared in OnClosed; SetLoadStatus reaches the form through
		/// it.
		/// </summary>
		private static SplashForm _theForm;

		#endregion

		#region Construction

		public SplashForm()
		{
			_thread = Thread.CurrentThread;

			_theForm = this;
			InitializeComponent();
			ZaltaVex.AppDom.v5.DomApplication.Components.Added += new ListEventHandler<ZaltaVex.AppDom.v5.ApplicationComponent>(Components_Added);
			ZaltaVex.AppDom.v5.DomApplication.Components.Adding += new ListEventHandler<ZaltaVex.AppDom.v5.ApplicationComponent>(Components_Adding);
		}

		#endregion

		#region Properties

		public static SplashForm TheForm
		{
			get { return _theForm; }
		}

		public bool CanClose
		{
			get { return _canClose; }
			set { _canClose = value; }
        }

        #endregion

        #region Events

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Loaded from an embedded resource once the window handle exists.
            this.BackgroundImage = ResourceUtility.GetEmbeddedImage("Resources.Graphics.Splash.png", typeof(SplashForm));
        }        
		#endregion

		#region Methods

		public void CloseSplash()
		{
			// The flag is set before Close so OnClosing lets the close go through.
			_canClose = true;
			Close();
		}

		public void SetStatus(string status)
		{
			if (InvokeRequired)
			{
				Invoke(new SetStatusDelegate(SetStatus), status);
				return;
			}

			// Messages are pumped until the fade-in finishes, so the status is not set mid-fade.
			while (!FinishedFading)
				Application.DoEvents();


			_statusLabel.Text = status;

			// Pumping and refreshing paints the new text at once instead of waiting for the next
			// idle paint.
			Application.DoEvents();
			Refresh();
		}

		public static void SetLoadStatus(string status)
		{
			// Does nothing when no splash form exists.
			if (TheForm != null)
				TheForm.SetStatus(status);
		}

		#endregion

		#region Event Overrides

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			// Any close is cancelled until CanClose is true; an allowed close first pauses 300 ms.
			if (!_canClose)
				e.Cancel = true;
			else
				Thread.Sleep(300);
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			_theForm = null;
		}

		private void Components_Adding(object sender, ListEventArgs<ZaltaVex.AppDom.v5.ApplicationComponent> e)
		{
			// Only marshals to the form's thread; nothing else happens on Adding.
			if (InvokeRequired)
			{
				Invoke(new ListEventHandler<ZaltaVex.AppDom.v5.ApplicationComponent>(Components_Adding), sender, e);
				return;
			}
		}

		private void Components_Added(object sender, ListEventArgs<ZaltaVex.AppDom.v5.ApplicationComponent> e)
		{
			if (InvokeRequired)
			{
				Invoke(new ListEventHandler<ZaltaVex.AppDom.v5.ApplicationComponent>(Components_Added), sender, e);
				// Runs on the calling thread after the marshalled call has returned.
				Application.DoEvents();
				return;
			}
			ShowComponent(e);
		}

		/// <summary>
		/// Add the icon to the list
		/// </summary>
		void ShowComponent(ListEventArgs<ZaltaVex.AppDom.v5.ApplicationComponent> e)
		{
			ZaltaVex.AppDom.v5.ApplicationComponent component = e.Element;
			// Built-in components get no link.
			if (component.BuiltIn)
				return;

			TaskLink task = new TaskLink();
			task.Text = component.ShortName;
			task.Height = 24;
			task.Dock = DockStyle.Top;
			if (component.Icon!=null)
            {
                // The component icon is scaled to 16x16 for the link.
                task.Image = ZaltaVex.AppDom.v5.Icons.ResizeImage(component.Icon.ToImage(), new Size(16, 16));
			}
			_componentList.Controls.Add(task);
			// Top docking lays out front-most controls last, so bringing each new link to the
			// front puts it below earlier ones, keeping the list in the order components were
			// added.
			task.BringToFront();

			// Forces an immediate repaint, since startup work may keep the message loop from
			// painting.
			_componentList.Invalidate();
			_componentList.Update();
			Invalidate();
			Refresh();
            Update();
            
            Application.DoEvents();
		}

		#endregion

		#region Operations

		/// <summary>
		/// Carries the bitmap and fade flag into the splash thread. Form is written on that thread
		/// and polled by ShowOnNewThread.
		/// </summary>
		class Starter
		{
			Bitmap _bmp;
			bool _doFade;

			public Starter(Bitmap bmp, bool doFade)
			{
				_bmp = bmp;
				_doFade = doFade;
			}

			public SplashForm Form;
			public void Start()
			{
				Form = new SplashForm();
                Form.BackgroundImage = _bmp;
				Form.FadeInForm = _doFade;
				Application.Run(Form);
			}
		}

		public static SplashForm ShowOnNewThread(Bitmap bmp, bool doFadeIn)
		{
			Starter starter = new Starter(bmp, doFadeIn);

			// A background thread, so it does not keep the process alive after the main thread
			// ends.
			Thread thread = new Thread(starter.Start);
			thread.Name = "Splash Thread";
			thread.IsBackground = true;
			thread.Start();

			// Polls every 100 ms. It returns once the form is constructed, which can be before
			// Application.Run has shown it.
			while (starter.Form == null)
				Thread.Sleep(100);

			return starter.Form;
		}
		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer Methods

		private void InitializeComponent()
		{
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this._componentList = new System.Windows.Forms.Panel();
            this._statusLabel = new Elrora.Shared.ShadowLabel();
            this.SuspendLayout();
            // 
            // _componentList
            // 
            this._componentList.ForeColor = System.Drawing.Color.White;
            this._componentList.Location = new System.Drawing.Point(33, 103);
            this._componentList.Name = "_componentList";
            this._componentList.Size = new System.Drawing.Size(256, 214);
            this._componentList.TabIndex = 5;
            // 
            // _statusLabel
            // 
            this._statusLabel.BackColor = System.Drawing.Color.Transparent;
            DropShadow dropShadow1 = new DropShadow();
            dropShadow1.Visible = false;
            this._statusLabel.DropShadow = dropShadow1;
            this._statusLabel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this._statusLabel.Location = new System.Drawing.Point(33, 362);
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Size = new System.Drawing.Size(137, 27);
            this._statusLabel.TabIndex = 6;
            this._statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SplashForm
            //
            this.ClientSize = new System.Drawing.Size(326, 426);
            this.Controls.Add(this._statusLabel);
            this.Controls.Add(this._componentList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SplashForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Starting Zaltavex...";
            this.ResumeLayout(false);
        }

		#endregion

		/// <summary>
		/// Lets SetStatus be marshalled through Invoke.
		/// </summary>
		delegate void SetStatusDelegate(string status);
	}
}
