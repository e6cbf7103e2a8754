/*
 * Hosts a vertical stack of settings editors in a scrollable area, keeps one of them selected,
 * passes the validation mode down to them and sizes the scroll area to the visible editors.
 * Editors enter through AddCustomSettingsEditorControl or AddSettingsEditorControl. Each one is
 * initialized from RootObject, Document and Editor, docked to the top, and hooked for Enter and
 * VisibleChanged. Bulk creation is meant to sit between BeginCreatingEditors and
 * EndCreatingEditors: in between, layout is suspended and AdjustMinimumSize does nothing, and it
 * then runs once at the end. Label fonts come from a LabelFontContainer that the control owns.
 * SizeableLabel switches its text color with a Light flag.
 */
namespace ZaltaVex.AppDom.v5 {
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Infragistics.Win.Misc;

    using System.Drawing;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinStatusBar;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win.UltraWinTree;
    using Infragistics.Win;
    using Elrora.Shared;
    using System.ComponentModel;

    public class SettingsHostControl : UltraPanel, IProvideLabelFonts {

        private SettingsEditorControlBase _selectedEditor;
        private ValidateMode _validateMode;
        private bool _isInitializing;
        private LabelFontContainer _fontContainer;

        public SettingsHostControl() {
            this.Font = new Font("Tahoma", 9f);
            // The container is owned by this control and released in Dispose(bool).
            _fontContainer = new LabelFontContainer(this);
        }
        public SettingsHostControl(BaseEditorControl editorControl) : this() {
            this.EditorControl = editorControl;
            this.ScrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2010;
        }
        protected override void Dispose(bool disposing) {
            if (disposing && _fontContainer != null) {
                _fontContainer.Dispose();
                _fontContainer = null;
            }
            base.Dispose(disposing);
        }
        public BaseEditorControl EditorControl { get; private set; }
        public Elrora.Shared.ValidateMode ValidateMode {
            get { return _validateMode; }
            // Pushes the mode to each editor hosted at this moment; editors added later are not
            // updated by this setter.
            set {
                _validateMode = value;
                foreach (var c in this.EditorsHost.Controls) {
                    var ec = c as SettingsEditorControlBase;
                    if (ec != null) {
                        ec.ValidateMode = value;
                    }
                }
            }
        }

        public SettingsEditorControlBase SelectedEditor {
            get { return _selectedEditor; }
            set {
                // The early return prevents SelectedEditorChanged from firing again when the same
                // editor is reassigned, for example on a repeated Enter.
                if (_selectedEditor == value) {
                    return;
                }
                _selectedEditor = value;
                this.OnSelectedEditorChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The base implementation throws, so a subclass must override it before any editor is
        /// added or reinitialized, since both paths read it.
        /// </summary>
        public virtual IDataChange RootObject {
            get {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Every lookup, add, clear and size adjustment goes through this host; by default it is
        /// the panel's ClientArea.
        /// </summary>
        protected virtual ScrollableControl EditorsHost {
            get { return this.ClientArea; }
        }
        protected Document Document {
            get {
                if (this.EditorControl == null) {
                    return null;
                }
                return this.EditorControl.Document;
            }
        }
        protected DocumentEditor Editor {
            get {
                if (this.EditorControl == null) {
                    return null;
                }
                return this.EditorControl.Editor;
            }
        }

        public event EventHandler SelectedEditorChanged;

        public IEnumerable<SettingsEditorControlBase> GetEditors() {
            // Yields lazily and skips any child that is not a SettingsEditorControlBase.
            foreach (Control control in this.EditorsHost.Controls) {
                var editor = control as SettingsEditorControlBase;
                if (editor == null) {
                    continue;
                }
                yield return editor;
            }            
        }
        public void BeginCreatingEditors() {
            _isInitializing = true;
            this.SuspendLayout();
            // The host is suspended together with the panel; AddAndArrangeEditor also suspends
            // each editor while _isInitializing is set.
            this.EditorsHost.SuspendLayout();
        }
        public void EndCreatingEditors() {
            // Resumes the editors that AddAndArrangeEditor suspended, then the host, then the
            // panel. The flag is cleared before AdjustMinimumSize because that method returns
            // early while it is set.
            foreach (var editor in GetEditors()) {
                editor.ResumeLayout();
            }
            this.EditorsHost.ResumeLayout();
            this.ResumeLayout();
            _isInitializing = false;
            this.AdjustMinimumSize();
        }

        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);
            if (this.SelectedEditor == null) {
                // Because each new editor is brought to the front and docked at the top, the last
                // control in the collection is the first one added, which is the topmost editor.
                this.SelectedEditor = this.GetEditors().LastOrDefault<SettingsEditorControlBase>();
            }
        }

        public void ClearEditors() {
            this.EditorsHost.Controls.Clear();
        }

        public bool HasEditors {
            get {
                return this.EditorsHost.HasChildren;
            }
        }

        protected virtual void OnSelectedEditorChanged(EventArgs e) {
            foreach (Control control in this.EditorsHost.Controls) {
                var editor = control as SettingsEditorControlBase;
                if (editor != null) {
                    // Exactly the selected editor gets IsSelected true and all others get false; a
                    // null selection clears all of them.
                    editor.IsSelected = SelectedEditor == editor;
                }
            }
            if (this.SelectedEditorChanged != null) {
                this.SelectedEditorChanged(this, e);
            }
        }

        /// <summary>
        /// Reinitializes the editors with the current value of this.RootObject.
        /// </summary>
        public void ReInitializeEditors() {
            foreach (var editor in GetEditors()) {
                editor.InitializeFrom(this.RootObject, this.Document, this.Editor);
            }
        }

        public void AddCustomSettingsEditorControl(SettingsEditorControlBase editor) {
            editor.InitializeFrom(this.RootObject, this.Document, this.Editor);
            this.AddAndArrangeEditor(editor);
            // A hidden editor does not change the scroll size, so no recalculation is needed until
            // it becomes visible.
            if (editor.Visible) {
                this.AdjustMinimumSize();
            }
            editor.VisibleChanged += new System.EventHandler(this.EditorVisibilityChanged);
        }
        protected void AddSettingsEditorControl<T>() where T : SettingsEditorControlBase, new() {
            var editor = new T();
            this.AddCustomSettingsEditorControl(editor);
        }

        private void EditorVisibilityChanged(object sender, EventArgs e) {
            this.AdjustMinimumSize();
        }

        /// <summary>
        /// Sets the host's minimum scroll height to the lowest Bottom among visible editors, with a
        /// width of at least 400. For example, visible Bottoms of 120 and 310 with a current width
        /// of 250 give (400, 310). Nothing is done during initialization, without a base editor
        /// ancestor, or while that ancestor is closing.
        /// </summary>
        private void AdjustMinimumSize() {
            if (_isInitializing) {
                return;
            }
            var baseEditorControl = Toolbox.BaseEditorControl(this);
            if (baseEditorControl == null) {
                return;
            }
            if (baseEditorControl.IsClosing) {
                return;
            }
            if (this.EditorsHost.Controls.Count == 0) {
                return;
            }
            var visibleEditorCount = this.EditorsHost.Controls.Cast<Control>().Where(control => control.Visible).Select(control => 1).Count();
            // This guard must come before Max, which throws on an empty sequence.
            if (visibleEditorCount == 0) {
                return;
            }
            var bottom = this.EditorsHost.Controls.Cast<Control>().Where(control => control.Visible).Select(control => control.Bottom).Max();
            var size = new Size(Math.Max(400, this.EditorsHost.AutoScrollMinSize.Width), bottom);
            this.EditorsHost.AutoScrollMinSize = size;
        }
        private void AddAndArrangeEditor<T>(T editor) where T : SettingsEditorControlBase {
            if (_isInitializing) {
                editor.SuspendLayout();
            }
            // Top docking together with BringToFront stacks each new editor below the ones added
            // earlier.
            editor.Dock = DockStyle.Top;
            this.EditorsHost.Controls.Add(editor);
            editor.BringToFront();
            // Entering any part of the editor makes it the selected one; the lambda captures this
            // particular editor.
            editor.Enter += (o, e) => {
                this.SelectedEditor = editor;
            };
        }

        /// <summary>
        /// Delegates to the nearest ContainerControl ancestor, which validates all of its children
        /// and not only these editors; it throws if there is no such ancestor.
        /// </summary>
        public void ValidateChildren() {
            var parent = this.Parent;
            while (parent != null) {
                var container = parent as ContainerControl;
                if (container != null) {
                    container.ValidateChildren();
                    return;
                }
                parent = parent.Parent;
            }
            throw new InvalidOperationException("Cannot validate unless hosted by a ContainerControl");
        }

        public Font GetFont(SizeableFontSize size, bool monospace, bool bold) {
            return _fontContainer.GetFont(size, monospace, bold);
        }
    }
    public class SizeableLabel : SizedLabel {

        private bool _light;
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Category("Appearance")]
        public bool Light {
            get { return _light; }
            set {
                // When true, the label uses the theme's gallery preview text color; when false,
                // ForeColor is set to Empty, so the label falls back to its inherited color.
                _light = value;
                if (value) {
                    this.ForeColor = Infragistics.Win.Office2010ColorTable.Colors.GalleryPreviewButtonForeColor;
                }
                else {
                    this.ForeColor = Color.Empty;
                }
            }
        }
    }
}
