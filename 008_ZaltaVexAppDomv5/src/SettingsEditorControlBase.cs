/*
 * A base UserControl for settings editors. InitializeComponent creates Mapper, an ObjectMapper
 * bound to one root IDataChange object. InitializeFrom stores the Document and DocumentEditor,
 * swaps the mapped root, and moves the Changed subscription from the old root to the new one,
 * forwarding events to the overridable RootObjectChanged. Fonts come from a LabelFontContainer
 * through IProvideLabelFonts. ShowError stays inert until InitializeFrom supplies an editor.
 * IsSelected swaps the background to a highlight colour.
 */
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
    public partial class SettingsEditorControlBase : UserControl, IProvideLabelFonts
    {
        #region Members
        /// <summary>
        /// Kept in a field so the same delegate is used to subscribe to and unsubscribe from each
        /// root object.
        /// </summary>
        readonly DataChangeEventHandler _rootObjectChanged;
        readonly LabelFontContainer _fontContainer;
        bool _isSelected;
        #endregion

        #region Construction
        public SettingsEditorControlBase()
        {
            AutoScaleMode = AutoScaleMode.Dpi;

            this.Font = new System.Drawing.Font("Tahoma", 9.0f);
            _fontContainer = new LabelFontContainer(this);

            // InitializeComponent creates Mapper; ValidateMode and InitializeFrom depend on it
            // existing.
            InitializeComponent();
            _rootObjectChanged = new DataChangeEventHandler(RootObjectChanged);
            this.TabStop = true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Together with ShouldSerializeFont returning false, this hides Font from the property
        /// grid and from designer serialization.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Returning early on an unchanged value avoids resetting BackColor.
                if (_isSelected == value) return;
                _isSelected = value;
                // Color.Empty clears the control's own colour, so an unselected editor takes its
                // background from its parent again.
                BackColor = _isSelected ? Infragistics.Win.Office2010ColorTable.Colors.ButtonHighlightGradientLight : System.Drawing.Color.Empty;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual string FeatureHelpUrl
        {
            // Null unless a subclass overrides it.
            get { return null; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Passes straight through to the mapper's own ValidateMode.
        /// </summary>
        public ValidateMode ValidateMode
        {
            get { return Mapper.ValidateMode; }
            set { Mapper.ValidateMode = value; }
        }

        protected Document Document { get; private set; }
        protected DocumentEditor Editor { get; private set; }

        /// <summary>
        /// Document and Editor are updated on every call, even when the root is the same object.
        /// Example: calling twice with one root updates them twice but subscribes only once.
        /// Passing null detaches the old root and maps nothing.
        /// </summary>
        public virtual void InitializeFrom(IDataChange rootObject, Document document, DocumentEditor editor)
        {
            Document = document;
            Editor = editor;
            if (rootObject == Mapper.ObjectInstance) return;

            IDataChange oldRootObject = Mapper.ObjectInstance;
            Mapper.ObjectInstance = rootObject;

            if (oldRootObject != null)
                oldRootObject.Changed -= _rootObjectChanged;
            if (rootObject != null)
                rootObject.Changed += _rootObjectChanged;
        }

        public virtual void ShowError(Control control, object error)
        {
            // Does nothing before InitializeFrom has supplied an editor, and nothing while the
            // host is closing.
            if (Editor == null || Editor.IsHostClosing) return;
            Editor.EditorControl.ErrorTips.ShowError(control, error, Editor.EditorControl.ErrorProvider);
        }

        public System.Drawing.Font GetFont(SizeableFontSize size, bool monospace, bool bold)
        {
            return _fontContainer.GetFont(size, monospace, bold);
        }

        /// <summary>
        /// Empty hook, called for every Changed event of the current root object.
        /// </summary>
        protected virtual void RootObjectChanged(object sender, DataChangeEventArgs e) { } 

        protected virtual bool HasRuntimeDependencies()
        {
            return false;
        }

        bool ShouldSerializeFont()
        {
            return false;
        }

        /// <summary>
        /// Returns true only for Yes. Button2, No, is the default, so pressing Enter declines.
        /// </summary>
        protected bool Confirm(string id, string text)
        {
            return MessageBoxEx.Show(this, "Change" + id, text, "Continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }
        #endregion
    }
}
