/*
 * A base UserControl for document editors that paints its own background from a cached off-screen
 * buffer. It shows a thin strip along the top while its document has unsaved changes, and reports
 * validation errors and hints through two power-tip components. The Document's Changed event
 * drives the strip. UpdateColors runs when a parent is attached and when application options
 * change; it discards the buffer so the next background paint rebuilds it in the new colors.
 * CheckValues moves focus off the innermost active control and commits the nearest enclosing Grid
 * before validating children. While an error notice is open, the info tip is switched off and
 * later restored from the stored EnableTips setting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
    public class BaseEditorControl : UserControl, IErrorAndTips, IProvideLabelFonts
    {

        /// <summary>
        /// Set only by the public constructor, so controls built through the protected
        /// parameterless constructor alone have a null Editor.
        /// </summary>
        private readonly DocumentEditor _editor;
        /// <summary>
        /// The application-wide buffer context; FillBuffer raises its MaximumBuffer to the rounded
        /// buffer size before each allocation.
        /// </summary>
        private readonly BufferedGraphicsContext _bufferContext;

        private Document _document;

        /// <summary>
        /// Holds the painted background; _bufferSize records the rounded size it was allocated at,
        /// and that size only grows.
        /// </summary>
        private BufferedGraphics _buffer;
        private Size _bufferSize;

        /// <summary>
        /// A 6-pixel strip across the top, visible only while Document.IsDirty is true.
        /// </summary>
        private GradientPanel _dirtyIndicator;

        private IContainer components;

        protected BaseEditorControl()
        {
            _bufferContext = BufferedGraphicsManager.Current;
            _fontContainer = new LabelFontContainer(this);

            //The base editor control draws its own background so we don't want
            //this container control to scale down the entire control when it scales
            //its safe to kill this for the rest of hte editors.
            this.AutoScaleMode = AutoScaleMode.None;

            // Creates ErrorProvider, InfoTip and ErrorTips, which UpdateColors, ShowError and the
            // tip handlers all use, so it must run before any of them.
            InitializeComponent();

            // A resize repaints the whole control, so OnPaintBackground gets a chance to rebuild a
            // buffer that has become too small.
            this.SetStyle(ControlStyles.ResizeRedraw, true);            

            //Turn off double buffering
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, false);
            this.AutoScaleMode = AutoScaleMode.None;


            Font = new Font("Tahoma", 9.0f);
            // Subscribes to a static event for the life of the application, which is why
            // UpdateColors returns early once this control is disposed.
            DomApplication.OptionsChanged += (sender, e) => UpdateColors();
            Padding = new Padding(8, 16, 8, 12);

            // The indicator width is set again in OnResize so it keeps spanning the control.
            _dirtyIndicator = new GradientPanel() { GradientAngle = 90.0f, Location = new Point(0, 0), Size = new Size(Width, 6), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top, RenderGlass = true , Visible = false };
            this.Controls.Add(_dirtyIndicator);
        }

        public BaseEditorControl(DocumentEditor editor) : this()
        {
            _editor = editor;
        }

        [Browsable(false)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        public bool IsClosing
        {
            get;
            set;
        }

        /// <summary>
        /// Can be assigned only while unset; any later assignment, even null, throws. The strip is
        /// not refreshed here but on the next IsDirty change or UpdateColors call.
        /// </summary>
        public Document Document
        {
            get { return _document; }
            set 
            {
                if (_document != null)
                    throw new AppDomException("E_PropertyIsReadOnly");
                _document = value; 
                                
                if ( value != null)
                    value.Changed += value_Changed;
            }
        }

        /// <summary>
        /// Only "IsDirty" changes matter; every other property change is ignored.
        /// </summary>
        void value_Changed(object sender, PropertyChangeEventArgs e)
        {
            if ( e.Property == "IsDirty")
            {
                UpdateDirtyIndicator();
            }
        }

        public DocumentEditor Editor
        {
            get { return _editor; }
        }

        /// <summary>
        /// In design mode the getter always returns true. Otherwise it returns the live
        /// InfoTip.Enabled, which is false while an error notice is open. The setter also stores
        /// the value in _enableTips, which is restored when the notice closes.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableTips
        {
            get
            {
                return DesignMode || InfoTip.Enabled;
            }
            set
            {
                InfoTip.Enabled = value;
                _enableTips = value;
            }
        }        

        protected override void OnResize(EventArgs e)
        {            
            base.OnResize(e);
            _dirtyIndicator.Width = Width;
        }


        /// <summary>
        /// The buffer is rebuilt only when none exists or the control has grown past it. For
        /// example, a 500x300 control gets a 512x320 buffer, and a later resize to 510x310 reuses
        /// that buffer.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (_buffer == null || Width > _bufferSize.Width || Height > _bufferSize.Height)
                FillBuffer();
            _buffer.Render(e.Graphics);
        }


        /// <summary>
        /// Colors are refreshed only once attached to a parent, and both tip components are handed
        /// the hosting form when one exists.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null) UpdateColors();
            Form form = FindForm();
            if (form != null)
            {
                InfoTip.SupplyForm(form);
                ErrorTips.SupplyForm(form);
            }
        }

        public virtual void AttachChangeHandlers()
        {
        }

        /// <summary>
        /// Loads the conents of this editor from the document contained by this host
        /// </summary>
        /// <returns>False to signal that the load failed (will likely be called back to OnDocumentLoadFailed)</returns>
        /// <remarks>
        /// all values have been assgined, returning a value of false here will unregister
        /// this document editor. You don't need to dispose of it, the environment will do that automatically.
        /// </remarks>        
        public virtual bool LoadFromDocument()
        {
            return true;
        }

        /// <summary>
        /// Performs and values checking on the editor, if any.
        /// </summary>
        /// <returns>True if the values are valid and the save can continue, otherwise false</returns>
        /// <remarks>This forces the generation of warnings before saving which can be ignored</remarks>
        public virtual bool CheckValues()
        {            
            // Focuses the deepest nested control, not just this container's direct child.
            Control activeControl = GetMostSpecificActiveControl();
            if (activeControl != null)
            {
                // Moving focus to the next control and back makes the active control go through
                // its focus-loss validation before the checks below.
                activeControl.SelectNextControl(activeControl, true, true, true, true);                
                activeControl.Select();

                // Walks up from the active control and commits only the first Grid it meets.
                for (Control parent = activeControl; parent != null; parent = parent.Parent)
                {
                    Grid g = parent as Grid;
                    if (g != null)
                    {
                        g.Commit();
                        break;
                    }
                }
            }
            // Disabled or hidden children are skipped by these constraints.
            return ValidateChildren(ValidationConstraints.Enabled | ValidationConstraints.Visible);
        }

        /// <summary>
        /// Follows ActiveControl down through nested ContainerControls. For example, with this
        /// control holding a panel container whose active control is a TextBox, it returns the
        /// TextBox; if a nested container has no active control, the result is null.
        /// </summary>
        protected Control GetMostSpecificActiveControl()
        {
            Control control = ActiveControl;

            if (control == null)
                return null;

            ContainerControl container = control as ContainerControl;
            while (container != null)
            {
                control = container.ActiveControl;
                container = control as ContainerControl;
            }

            return control;
        }

        #region IErrorAndTips members

        [Browsable(true)]
        public ErrorProvider ErrorProvider;

        public ZaltaVex.AppDom.v5.Controls.OfficePowerTip ErrorTips;
        public ZaltaVex.AppDom.v5.Controls.OfficePowerTip InfoTip;

        /// <summary>
        /// Disposing the buffer here forces FillBuffer to repaint the dimpled background in the new
        /// color on the next paint.
        /// </summary>
        protected virtual void UpdateColors()
        {
            if (IsDisposed)
                return;
            if (_buffer != null)
            {
                _buffer.Dispose();
                _buffer = null;
            }
            BackColor = Toolbox.MdiClientColor;
            InfoTip.Color = Infragistics.Win.Office2010ColorTable.Colors.ToolTipGradientDark;
            InfoTip.GradientColor = Infragistics.Win.Office2010ColorTable.Colors.ToolTipGradientLight;
            InfoTip.ForeColor = Infragistics.Win.Office2010ColorTable.Colors.ToolTipForecolor;
            InfoTip.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.ToolTipBorder;

            UpdateDirtyIndicator();

            Invalidate();
        }

        /// <summary>
        /// Also refreshes the strip's two gradient colors from the current color table, whether or
        /// not it is visible.
        /// </summary>
        private void UpdateDirtyIndicator()
        {
            if (_dirtyIndicator == null)
                return;

            _dirtyIndicator.Visible = Document != null && Document.IsDirty;

            _dirtyIndicator.BackColor2 = Infragistics.Win.Office2010ColorTable.Colors.ButtonCheckedGradientDark;
            _dirtyIndicator.BackColor = Infragistics.Win.Office2010ColorTable.Colors.ButtonCheckedGradientLight;




        }

        bool _enableTips = true;

        /// <summary>
        /// Errors raised while the hosting editor is closing are dropped.
        /// </summary>
        public virtual void ShowError(Control control, object error)
        {
            if (Editor.IsHostClosing)
                return;

            ErrorTips.ShowError(control, error, ErrorProvider);

        }

        public void HideErrorNotice()
        {
            ErrorTips.CloseNotice();
            ErrorTips.CloseNotice();
        }

        public void SetTip(Control control, string tip)
        {
            InfoTip.SetPowerTip(control, tip);
        }

        /// <summary>
        /// Selecting the parent and then the control forces a focus switch so the control
        /// validates; it is valid when ErrorProvider holds an empty error string for it, and null
        /// yields false.
        /// </summary>
        public bool ValidateControl(Control ctrl)
        {
            if (ctrl == null)
                return false;
            ctrl.Parent.Select(); //Force a focus switch
            ctrl.Select();
            return ErrorProvider.GetError(ctrl) == "";
        }

        #endregion

        public virtual bool ShowContextHelp()
        {
            return false;
        }

        /// <summary>
        /// Returns true only for Yes; the second button (No) is the default, and the dialog offers
        /// a do-not-show-again option.
        /// </summary>
        protected bool Confirm(string id, string text)
        {
            return MessageBoxEx.Show(this, "Change" + id, text, "Continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2, MessageBoxExOptions.DoNotShowAgain) == DialogResult.Yes;
        }

        #region Buffer management
        /// <summary>
        /// If the control is not visible, it leaves no buffer; otherwise it allocates a buffer at
        /// least as large as both the control and any earlier buffer.
        /// </summary>
        private void FillBuffer()
        {
            if (_buffer != null)
            {
                _buffer.Dispose();
                _buffer = null;
            }
            if (!Visible)
                return;
            Size max = new Size(Math.Max(Width, _bufferSize.Width), Math.Max(Height, _bufferSize.Height));
            // Rounds each side up to a multiple of 64. For example, 500 becomes 512 and 513
            // becomes 576, so small resizes do not trigger reallocation.
            _bufferSize = new Size((max.Width + 0x3f) & ~0x3f, (max.Height + 0x3f) & ~0x3f);
            _bufferContext.MaximumBuffer = _bufferSize;

            using (Graphics g = CreateGraphics())
            {
                _buffer = _bufferContext.Allocate(g, new Rectangle(0, 0, _bufferSize.Width, _bufferSize.Height));
            }
            
            Toolbox.PaintDimpledBackground(this, _buffer.Graphics, new Rectangle(0, 0, _bufferSize.Width, _bufferSize.Height));
        }
        #endregion

        /// <summary>
        /// Returns the info tip to the enabled state last set through EnableTips.
        /// </summary>
        private void ErrorTips_NoticeClosed(object sender, EventArgs e)
        {
            InfoTip.Enabled = _enableTips;
        }

        /// <summary>
        /// Suppresses hints while an error notice is shown, so the two never overlap.
        /// </summary>
        private void ErrorTips_NoticeShown(object sender, EventArgs e)
        {
            InfoTip.Enabled = false;
            InfoTip.CloseTip();
        }

        public Font GetFont(SizeableFontSize size, bool monospace, bool bold)
        {
            return _fontContainer.GetFont(size, monospace, bold);
        }

        LabelFontContainer _fontContainer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// ErrorTips appears at once with error colors and intercepts system tooltips inside this
        /// control; its shown and closed events toggle InfoTip.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseEditorControl));
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.InfoTip = new ZaltaVex.AppDom.v5.Controls.OfficePowerTip();
            this.ErrorTips = new ZaltaVex.AppDom.v5.Controls.OfficePowerTip();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.SuspendLayout();
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            this.ErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("ErrorProvider.Icon")));
            // 
            // InfoTip
            // 
            this.InfoTip.InitialDelay = 1000;
            this.InfoTip.Style = Elrora.Shared.PowerTipStyle.Simple;
            // 
            // ErrorTips
            // 
            this.ErrorTips.Footer = "Validation Error";
            this.ErrorTips.InitialDelay = 0;
            this.ErrorTips.InterceptContainer = this;
            this.ErrorTips.InterceptSystemTooltips = true;
            this.ErrorTips.StandardFooterIcon = Elrora.Shared.PowerTipIcon.Error;
            this.ErrorTips.UseErrorColors = true;
            this.ErrorTips.NoticeShown += new System.EventHandler(this.ErrorTips_NoticeShown);
            this.ErrorTips.NoticeClosed += new System.EventHandler(this.ErrorTips_NoticeClosed);
            // 
            // BaseEditorControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "BaseEditorControl";
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
