/*
 * Shows a tree of option sets beside a panel that holds the editor for the selected set. Leaving a
 * node validates the shown editor and cancels the move if there are errors. Arriving at a node
 * loads its editor once per form instance, tracked by a session id, and records the editor for
 * saving. OK first validates every editor in the tree and shows the first one that fails, then
 * saves each recorded editor. Editors belong to their option sets, so the panel is emptied before
 * closing and disposal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using Elrora.Shared;
using ZaltaVex.AppDom.v5;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

namespace ZaltaVex.Manager
{
	public class OptionsForm : BaseDialog
	{
        /// <summary>
        /// ErrorCollector sets this flag. Callers reset it before each ValidateOptions call and
        /// read it afterwards.
        /// </summary>
        private bool _hasErrors;
        /// <summary>
        /// An editor whose SessionId differs from this value has not been loaded by this form yet,
        /// so an editor shown by an earlier form gets loaded again.
        /// </summary>
        private string _sessionId = Guid.NewGuid().ToString("B");
        /// <summary>
        /// Holds the editors loaded by this form; only these are saved on OK.
        /// </summary>
        private List<OptionEditor> _shownEditors = new List<OptionEditor>();

        public OptionsForm()
        {
            InitializeComponent();

            AddOptions(DomApplication.OptionSets, _optionsList.Nodes);
            if (_optionsList.Nodes.Count > 0)
            {
                _optionsList.Nodes[0].Expanded = true;
                _optionsList.Nodes[0].Selected = true;
            }
        }

        public OptionSet SelectedSet
        {
           get
           {
              if (_optionsList.SelectedNodes.Count > 0) return _optionsList.SelectedNodes[0].Tag as OptionSet;
              return null;
           }
           set
           {
              // Searches the whole tree. If no node is tagged with the value, the selection is
              // left as it was.
              this.SelectSet(value, _optionsList.Nodes);
           }
        }

        private bool SelectSet(OptionSet value, Infragistics.Win.UltraWinTree.TreeNodesCollection nodes)
        {
            foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in nodes)
            {
                // Matches the tag by reference, depth first: a node is checked before its
                // children, and its children before its later siblings.
                if (node.Tag == value)
                {
                    node.Selected = true;
                    node.BringIntoView();
                    return true;
                }

                if (this.SelectSet(value, node.Nodes)) return true;
            }

            return false;
        }

        public override string ContextHelpAddress
        {
           get 
           {
              if (_optionsGroup != null && _optionsGroup.Controls.Count > 0)
              {
                 OptionEditor editor = _optionsGroup.Controls[0] as OptionEditor;
                 if (editor != null && editor.ContextHelpAddress != null) return editor.ContextHelpAddress;
              }
              return "garrovel-help://DLXS/5/html/Manager/Reference/UI/Options Form.html";
           }
        }
        protected override void OnClosing(CancelEventArgs e)
        {
           _cancel.Focus();
           _cancel.Select();

           // Detaching the shown editor keeps a later disposal of the form from disposing it,
           // since the option set owns it and later forms show it again.
           _optionsGroup.Controls.Clear();

           base.OnClosing(e);
        }

        private void AddOptions(OptionSetCollection options, Infragistics.Win.UltraWinTree.TreeNodesCollection nodes)
        {
            foreach (OptionSet os in options)
            {
                // A set gets a node only if it has an editor or any sub-options. For example, a
                // set with no editor whose sub-options have none either still gets a node, and
                // selecting it shows an empty panel.
                if (os.Editor != null || os.SubOptions.Count > 0)
                {
                    Infragistics.Win.UltraWinTree.UltraTreeNode newNode = nodes.Add(os.Name, os.Name);
                    newNode.Tag = os;
                    this.AddOptions(os.SubOptions, newNode.Nodes);
                }
            }
        }

        private void _ok_Click(object sender, EventArgs e)
        {
            if (!this.CheckOptions(_optionsList.Nodes)) return;

            bool hasError = false;
            // Each save runs even if an earlier one threw. Any failure goes to ExceptionManager
            // and keeps the dialog open.
            foreach (OptionEditor editor in _shownEditors)
            {
                try
                {
                    editor.SaveOptions();
                }
                catch (Exception ex)
                {
                    hasError = true;
                    ExceptionManager.Process(ex);
                }
            }

            if (!hasError)
            {
                _optionsGroup.Controls.Clear();
                DialogResult = DialogResult.OK;
            }
        }

        private bool CheckOptions(Infragistics.Win.UltraWinTree.TreeNodesCollection nodes)
        {
            foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in nodes)
            {
                OptionSet set = node.Tag as OptionSet;
                // The flag is reset per node, so an error from an earlier set does not count
                // against this one.
                _hasErrors = false;
                if (set.Editor != null)
                {
                    set.Editor.ValidateOptions(new ErrorReporter(this.ErrorCollector));
                    if (_hasErrors)
                    {
                        _optionsGroup.Controls.Clear();
                        _optionsGroup.Controls.Add(set.Editor);
                        return false;
                    }
                }

                // Children are checked after their parent, so the set that is shown is the first
                // one in depth-first order that fails.
                if (!this.CheckOptions(node.Nodes)) return false;
            }

            return true;
        }

        private void ErrorCollector(Control control, Control label, string message)
        {
            // Only the first error in a validation pass moves the focus, but every error is still
            // shown.
            if (!_hasErrors && control != null) control.Select();
            ShowError(control, message);
            _hasErrors = true;
        }

        private void _optionsList_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
           OptionSet os = e.NewSelections[0].Tag as OptionSet;
           
           OptionEditor editor;
           if (os.Editor != null) editor = os.Editor;
           else
           {
              // A set without its own editor shows the first editor found among its descendants.
              editor = GetFirstEditor(os);
           }

           // need to get focus off the doc
           _optionsList.Select();           
           
           if (editor != null)
           {
              try
              {
                _optionsGroup.Controls.Add(editor);
                // The new editor is added before the old one at index 0 is removed, so the panel
                // ends up holding only the new editor.
                if (_optionsGroup.Controls.Count > 1) _optionsGroup.Controls.RemoveAt(0);
                // Loads only the first time this form shows the editor, so coming back to a node
                // keeps its unsaved edits.
                if (editor.SessionId != _sessionId)
                {
                   editor.LoadOptions();
                   editor.SessionId = _sessionId;
                   if(!_shownEditors.Contains(editor)) _shownEditors.Add(editor);
                }
              }
              catch (Exception ex)
              {
                 // A failure while adding or loading replaces the panel's contents with an error
                 // control that carries the exception message.
                 ExceptionManager.Process(ex);
                 _optionsGroup.Controls.Clear();
                 _optionsGroup.Controls.Add(new OptionErrorControl(ex.Message));
              }
           }
           else
           {
              _optionsGroup.Controls.Clear();
           }
        }

        private static OptionEditor GetFirstEditor(OptionSet os)
        {
            OptionEditor ret = null;
            // Searches depth first in sub-option order. A sub-option's own editor wins over its
            // descendants, and the search returns null when none is found.
            foreach (OptionSet sub in os.SubOptions)
            {
                if (sub.Editor != null)
                {
                    ret = sub.Editor;
                    break;
                }
                ret = GetFirstEditor(sub);
                if (ret != null) return ret;
            }
            return ret;
        }

        private void _optionsList_BeforeSelect(object sender, Infragistics.Win.UltraWinTree.BeforeSelectEventArgs e)
        {
            // Validates the editor being left, and any reported error cancels the node change. An
            // error control or an empty panel never blocks the change.
            if (_optionsGroup.Controls.Count > 0)
            {
                OptionEditor editor = _optionsGroup.Controls[0] as OptionEditor;

                _hasErrors = false;
                if (editor != null)
                {
                    editor.ValidateOptions(new ErrorReporter(this.ErrorCollector));

                    e.Cancel = _hasErrors;
                }
            }
        }

        private void _reset_Click(object sender, EventArgs e)
        {
            // Reloads the shown editor's options, which discards its unsaved edits. Does nothing
            // when the panel holds an error control or is empty.
            if (_optionsGroup.Controls.Count > 0)
            {
                OptionEditor editor = _optionsGroup.Controls[0] as OptionEditor;
                if (editor != null) editor.LoadOptions();
             }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinTree.UltraTree _optionsList;
        private System.Windows.Forms.Button _cancel;
        private System.Windows.Forms.Button _ok;
        private System.Windows.Forms.Button _reset;
        private Elrora.Shared.BufferedPanel _optionsGroup;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Detaches the editors so that disposing the panel does not dispose them.
            if (disposing) _optionsGroup.Controls.Clear();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this._reset = new System.Windows.Forms.Button();
            this._optionsList = new Infragistics.Win.UltraWinTree.UltraTree();
            this._ok = new System.Windows.Forms.Button();
            this._cancel = new System.Windows.Forms.Button();
            this._optionsGroup = new Elrora.Shared.BufferedPanel();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._optionsList)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._reset);
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Controls.Add(this._ok);
            this.Footer.Location = new System.Drawing.Point(0, 401);
            this.Footer.Size = new System.Drawing.Size(636, 37);
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            this.Footer.Controls.SetChildIndex(this._reset, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._optionsGroup);
            this.Body.Controls.Add(this._optionsList);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(636, 331);
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(636, 64);
            // 
            // _reset
            // 
            this._reset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._reset.ForeColor = System.Drawing.SystemColors.ControlText;
            this._reset.Location = new System.Drawing.Point(181, 5);
            this._reset.Name = "_reset";
            this._reset.Size = new System.Drawing.Size(100, 27);
            this._reset.TabIndex = 3;
            this._reset.Text = "&Reset Options";
            this._reset.UseVisualStyleBackColor = true;
            this._reset.Click += new System.EventHandler(this._reset_Click);
            // 
            // _optionsList
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.ForegroundAlpha = Infragistics.Win.Alpha.Opaque;
            this._optionsList.Appearance = appearance2;
            this._optionsList.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._optionsList.Dock = System.Windows.Forms.DockStyle.Left;
            this._optionsList.Location = new System.Drawing.Point(10, 16);
            this._optionsList.Name = "_optionsList";
            this._optionsList.SettingsKey = "OptionsForm._optionsList";
            this._optionsList.Size = new System.Drawing.Size(163, 305);
            this._optionsList.TabIndex = 0;
            this._optionsList.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this._optionsList_AfterSelect);
            this._optionsList.BeforeSelect += new Infragistics.Win.UltraWinTree.BeforeNodeSelectEventHandler(this._optionsList_BeforeSelect);
            // 
            // _ok
            // 
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(450, 5);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(80, 27);
            this._ok.TabIndex = 1;
            this._ok.Text = "O&K";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _cancel
            // 
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancel.Location = new System.Drawing.Point(536, 5);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(80, 27);
            this._cancel.TabIndex = 1;
            this._cancel.Text = "&Cancel";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _optionsGroup
            // 
            this._optionsGroup.AutoScroll = true;
            this._optionsGroup.AutoScrollMinSize = new System.Drawing.Size(438, 305);
            this._optionsGroup.BackColor = System.Drawing.Color.Transparent;
            this._optionsGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._optionsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this._optionsGroup.Location = new System.Drawing.Point(173, 16);
            this._optionsGroup.Name = "_optionsGroup";
            this._optionsGroup.Size = new System.Drawing.Size(453, 305);
            this._optionsGroup.TabIndex = 1;
            // 
            // OptionsForm
            // 
            this.AcceptButton = this._ok;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(636, 438);
            this.Name = "OptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.SubTitle = "Configure ZaltaVex settings";
            this.Text = "ZaltaVex Options";
            this.Title = "ZaltaVex Options";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._optionsList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
        #endregion
    }
}
