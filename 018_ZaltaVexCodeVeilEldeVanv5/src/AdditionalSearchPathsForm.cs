using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Elrora.Shared;
using Elrora.Shared.Skinning;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.CodeVeil.EldeVan.v5
{
    /// <summary>
    /// Dialog for editing the ordered list of assembly search paths; list order is kept and can be
    /// changed with the move buttons.
    /// </summary>
    public class AdditionalSearchPathsForm : BaseDialog
    {
        public AdditionalSearchPathsForm()
        {
            InitializeComponent();

            HelpTopic = "AdditionalSearchPaths";
            moveUpButton.Image = CommonIcons.Get(CommonIconIndex.MoveUp);
            moveDownButton.Image = CommonIcons.Get(CommonIconIndex.MoveDown);
            pathTextBox.ButtonsRight[0].Appearance.Image = CommonIcons.Get(CommonIconIndex.OpenFolder);
        }

        private void InitializeComponent()
        {
            UltraGridBand gridBand1 = new UltraGridBand("all", -1);
            UltraGridColumn path = new UltraGridColumn("Path");
            Infragistics.Win.Appearance gridAppearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance gridAppearance2 = new Infragistics.Win.Appearance();
            CollectionMapper.MappedProperty path1 = new CollectionMapper.MappedProperty();
            EditorButton addPath = new EditorButton("addPath");

            insertButton = new SkinnedButton();
            addButton = new SkinnedButton();
            cancelButton = new Button();
            okButton = new Button();
            gridPanel = new SkinnedPanel();
            pathGrid = new ZaltaVex.AppDom.v5.Grid();
            pathMapper = new CollectionMapper();
            moveDownButton = new SkinnedButton();
            moveUpButton = new SkinnedButton();
            inputGroup = new GroupBox();
            pathTextBox = new OfficeTextBox();


            Footer.SuspendLayout();
            Body.SuspendLayout();
            ((ISupportInitialize)InfoTip).BeginInit();
            ((ISupportInitialize)ErrorProvider).BeginInit();
            ((ISupportInitialize)ErrorTips).BeginInit();
            gridPanel.SuspendLayout();
            ((ISupportInitialize)pathGrid).BeginInit();
            ((ISupportInitialize)pathMapper).BeginInit();
            inputGroup.SuspendLayout();
            ((ISupportInitialize)pathTextBox).BeginInit();
            SuspendLayout();

            Footer.Controls.Add(okButton);
            Footer.Controls.Add(cancelButton);
            Footer.Location = new Point(0, 320);
            Footer.Size = new Size(525, 37);
            Footer.Controls.SetChildIndex(cancelButton, 0);
            Footer.Controls.SetChildIndex(okButton, 0);

            Body.Controls.Add(inputGroup);
            Body.Controls.Add(gridPanel);
            Body.Location = new Point(0, 65);
            Body.Size = new Size(525, 255);

            HeaderPanel.Size = new System.Drawing.Size(525, 64);

            insertButton.Enabled = false;
            insertButton.Location = new Point(105, 57);
            insertButton.Name = "insertButton";
            insertButton.Size = new Size(82, 25);
            insertButton.TabIndex = 0;
            insertButton.Text = "Update";
            insertButton.UseVisualStyleBackColor = true;
            insertButton.Click += new EventHandler(Insert_Click);

            addButton.Location = new Point(17, 57);
            addButton.Name = "addButton";
            addButton.Size = new Size(82, 25);
            addButton.TabIndex = 0;
            addButton.Text = "Add";
            addButton.UseVisualStyleBackColor = true;
            addButton.Click += new EventHandler(Add_Click);


            cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.FlatStyle = FlatStyle.System;
            cancelButton.Font = DefaultFont;
            cancelButton.Location = new Point(418, 6);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(100, 25);
            cancelButton.TabIndex = 0;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;

            okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            okButton.FlatStyle = FlatStyle.System;
            okButton.Font = DefaultFont;
            okButton.Location = new Point(312, 6);
            okButton.Name = "okButton";
            okButton.Size = new Size(100, 25);
            okButton.TabIndex = 0;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(Ok_Click);

            gridPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridPanel.BackColor = Color.Transparent;
            gridPanel.BackgroundImageLayout = ImageLayout.None;
            gridPanel.Controls.Add(pathGrid);
            gridPanel.Controls.Add(moveDownButton);
            gridPanel.Controls.Add(moveUpButton);
            gridPanel.Location = new Point(7, 109);
            gridPanel.Name = "gridPanel";
            gridPanel.Size = new Size(513, 142);
            gridPanel.TabIndex = 0;

            pathGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pathGrid.AreColumnHeadersVisible = true;
            pathGrid.DataMember = null;
            pathGrid.DataSource = pathMapper;
            path.Header.VisiblePosition = 0;
            gridBand1.Columns.AddRange(new object[] { path });
            pathGrid.DisplayLayout.BandsSerializer.Add(gridBand1);
            pathGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            gridAppearance1.BackColor = Color.FromArgb(255, 245, 209);
            pathGrid.DisplayLayout.Override.ActiveRowAppearance = gridAppearance1;
            gridAppearance2.BackColor = Color.FromArgb(253, 238, 179);
            gridAppearance2.BackColor2 = Color.FromArgb(255, 245, 209);
            gridAppearance2.BackGradientStyle = GradientStyle.Vertical;
            gridAppearance2.BorderColor = Color.FromArgb(255, 216, 107);
            pathGrid.DisplayLayout.Override.HeaderAppearance = gridAppearance2;
            pathGrid.FlatMode = true;
            pathGrid.Location = new Point(15, 15);
            pathGrid.Name = "pathGrid";
            pathGrid.SelectedObject = null;
            pathGrid.Size = new Size(449, 108);
            pathGrid.TabIndex = 6;
            pathGrid.UpdateMode = UpdateMode.OnUpdate;
            pathGrid.InitializeLayout += new InitializeLayoutEventHandler(Grid_InitializeLayout);
            pathGrid.AfterRowActivate += new EventHandler(Grid_AfterRowActivate);
            pathGrid.Enter += new EventHandler(Grid_Enter);
            pathGrid.Leave += new EventHandler(Grid_Leave);

            pathMapper.CollectionType = typeof(string);
            pathMapper.ListName = "all";
            path1.Name = "Path";
            path1.DataKey = "path";
            pathMapper.Columns.Add(path1);
            pathMapper.ObjectType = typeof(GenericDataChangeWrapper);
            pathMapper.MapProperty += new CollectionMapperEventHandler(Mapper_MapProperty);

            moveDownButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            moveDownButton.Enabled = false;
            moveDownButton.FlatStyle = FlatStyle.Flat;
            moveDownButton.Location = new Point(472, 46);
            moveDownButton.Name = "moveDownButton";
            moveDownButton.Size = new Size(25, 25);
            moveDownButton.TabIndex = 0;
            moveDownButton.UseVisualStyleBackColor = false;
            moveDownButton.Click += new EventHandler(MoveDown_Click);

            moveUpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            moveUpButton.Enabled = false;
            moveUpButton.FlatStyle = FlatStyle.Flat;
            moveUpButton.Location = new Point(472, 15);
            moveUpButton.Name = "moveUpButton";
            moveUpButton.Size = new Size(25, 25);
            moveUpButton.TabIndex = 0;
            moveUpButton.UseVisualStyleBackColor = false;
            moveUpButton.Click += new EventHandler(MoveUp_Click);

            inputGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            inputGroup.BackColor = System.Drawing.Color.Transparent;
            inputGroup.Controls.Add(pathTextBox);
            inputGroup.Controls.Add(insertButton);
            inputGroup.Controls.Add(addButton);
            inputGroup.Location = new Point(11, 7);
            inputGroup.Name = "inputGroup";
            inputGroup.Size = new Size(504, 96);
            inputGroup.TabIndex = 3;
            inputGroup.TabStop = false;
            inputGroup.Text = "New Path";

            pathTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            addPath.ButtonStyle = UIElementButtonStyle.FlatBorderless;
            addPath.Key = "addPath";
            addPath.Text = "";
            addPath.Width = 24;
            pathTextBox.ButtonsRight.Add(addPath);
            pathTextBox.Location = new Point(17, 26);
            pathTextBox.Name = "pathTextBox";
            pathTextBox.Size = new Size(465, 23);
            pathTextBox.TabIndex = 18;
            pathTextBox.UseAppStyling = false;
            pathTextBox.EditorButtonClick += new EditorButtonEventHandler(Browse_Click);
            pathTextBox.Enter += new EventHandler(pathTextBox_Enter);
            pathTextBox.KeyDown += new KeyEventHandler(onKeyDown);
            pathTextBox.Leave += new EventHandler(pathTextBox_Leave);

            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(525, 357);
            Name = "AdditionalSearchPathsForm";
            SubTitle = "Specify paths you want CodeVeil to search for assemblies you need to include.";
            Text = "Search Paths";
            Title = "Search Paths";
            Footer.ResumeLayout(false);
            Body.ResumeLayout(false);
            ((ISupportInitialize)InfoTip).EndInit();
            ((ISupportInitialize)ErrorProvider).EndInit();
            ((ISupportInitialize)ErrorTips).EndInit();
            gridPanel.ResumeLayout(false);
            ((ISupportInitialize)pathGrid).EndInit();
            ((ISupportInitialize)pathMapper).EndInit();
            inputGroup.ResumeLayout(false);
            inputGroup.PerformLayout();
            ((ISupportInitialize)pathTextBox).EndInit();
            ResumeLayout(false);
        }

        public string[] Paths
        {
            get
            {
                // Returns a new array in list order, so changes to it do not reach the grid.
                var paths = new string[pathMapper.Count];
                pathMapper.CopyTo(paths, 0);
                return paths;
            }
            set
            {
                // The setter replaces the whole list; a null value leaves it empty.
                pathMapper.Clear();
                pathMapper.BeginUpdate();
                if (value != null)
                {
                    foreach (var e in value)
                        pathMapper.Add(e);
                }
                pathMapper.EndUpdate();
            }
        }

        private void Grid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            pathGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            // Cells are read-only; entries change only through the text box, the Add and Update
            // buttons and the move buttons.
            e.Layout.Bands[0].Columns[0].CellActivation = Activation.Disabled;
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // The changes are being accepted, so the dirty flag is cleared before the dialog
            // closes.
            IsDirty = false;
            DialogResult = DialogResult.OK;
        }

        private void Browse_Click(object sender, EditorButtonEventArgs e)
        {
            FolderBrowserDialog d = new FolderBrowserDialog();
            try { if (d.ShowDialog(this) == DialogResult.OK) pathTextBox.Text = d.SelectedPath; }
            finally { if (d != null) d.Dispose(); }
        }

        private void onKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                Add_Click(sender, e);
                // Stops the Return key going on to the form once the path has been added.
                e.SuppressKeyPress = true;
            }
        }

        private void Add_Click(object sender, EventArgs e)
        {
            var s = pathTextBox.Text.Trim();
            // Blank or whitespace-only text is rejected with an error on the text box.
            if (s.Length > 0)
            {
                pathMapper.Add(pathTextBox.Text);
                pathTextBox.Text = null;
                IsDirty = true;
            }
            else ErrorProvider.SetError(pathTextBox, "Enter a path first.");
        }

        private void Insert_Click(object sender, EventArgs e)
        {
            var s = pathTextBox.Text.Trim();
            if (s.Length > 0)
            {
                // Overwrites the entry at the active row. Update is enabled only after a row is
                // activated while the grid has focus.
                pathMapper[pathGrid.ActiveRow.Index] = s;
                IsDirty = true;
            }
            else ErrorProvider.SetError(pathTextBox, "Enter a path first.");
        }

        private void pathTextBox_Enter(object sender, EventArgs e)
        {
            // While typing a path, Return must add it instead of pressing OK; OK is restored on
            // leave.
            AcceptButton = null;
        }

        private void pathTextBox_Leave(object sender, EventArgs e)
        {
            AcceptButton = okButton;
        }

        /// <summary>
        /// Moves the active entry one place up, e.g. index 2 to 1; no active row or the first row
        /// does nothing.
        /// </summary>
        private void MoveUp_Click(object sender, EventArgs e)
        {
            UltraGridRow r = pathGrid.ActiveRow;
            if (r == null || r.Index == 0)
                return;
            IsDirty = true;
            var s = pathMapper[r.ListIndex] as string;
            var i = r.Index;
            pathMapper.Remove(s);
            pathMapper.Insert(i - 1, s);
            // Reselects the moved entry so it stays active at its new position.
            pathGrid.SelectedObject = s;
        }

        private void MoveDown_Click(object sender, EventArgs e)
        {
            UltraGridRow r = pathGrid.ActiveRow;
            if (r == null || r.Index == pathMapper.Count - 1)
                return;
            IsDirty = true;
            var s = pathMapper[r.ListIndex] as string;
            var i = r.Index;
            pathMapper.Remove(s);
            pathMapper.Insert(i + 1, s);
            pathGrid.SelectedObject = s;
        }

        private void Mapper_MapProperty(object sender, CollectionMapperEventArgs e)
        {
            // Each list item is the path string itself, shown directly in the Path column.
            e.Value = e.NewObject;
        }

        private void Grid_AfterRowActivate(object sender, EventArgs e)
        {
            // Only activations made while the grid has focus copy the entry into the text box; any
            // other activation disables Update.
            if (pathGrid.ActiveRow != null && pathGrid.Focused)
            {
                var s = pathMapper[pathGrid.ActiveRow.ListIndex] as string;
                pathTextBox.Text = s;

                insertButton.Enabled = true;
                UpdateMoveButtons(true);
            }
            else
            {
                insertButton.Enabled = false;
            }
        }

        private void Grid_Enter(object sender, EventArgs e)
        {
            if (pathGrid.ActiveRow != null)
                UpdateMoveButtons(true);
        }
        private void Grid_Leave(object sender, EventArgs e)
        {
            UpdateMoveButtons(false);
        }

        /// <summary>
        /// With 3 entries, row 0 enables only Down, row 2 only Up, and row 1 both.
        /// </summary>
        private void UpdateMoveButtons(bool e)
        {
            if (e && pathGrid.ActiveRow != null)
            {
                moveDownButton.Enabled = (pathGrid.ActiveRow.Index < pathMapper.Count - 1);
                moveUpButton.Enabled = (pathGrid.ActiveRow.Index > 0);
            }
            else
            {
                moveDownButton.Enabled = false;
                moveUpButton.Enabled = false;
            }
        }

        #region Controls

        internal Button okButton;
        internal SkinnedPanel gridPanel;
        internal SkinnedButton moveUpButton;
        internal SkinnedButton moveDownButton;
        internal CollectionMapper pathMapper;
        internal GroupBox inputGroup;
        internal OfficeTextBox pathTextBox;

        internal SkinnedButton insertButton;

        internal SkinnedButton addButton;

        internal Grid pathGrid;

        internal Button cancelButton;
        #endregion
    }
}
