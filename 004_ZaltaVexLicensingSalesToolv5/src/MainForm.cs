/*
 * Hosts the licensing sales tool window: a ribbon with three tabs, each showing its own editor
 * control, and a drop-down tree for picking the active license. Generate and Clear clicks on the
 * ribbon go to the control for that tab. Tree selections set _selectedLicense, which updates the
 * drop-down caption and saves the license's full name in settings. After a one-second delay at
 * startup, the tree is filled and the saved name is restored. Child controls get this form for
 * fonts, error notices and tips through IProvideLabelFonts and IErrorAndTips.
 */
namespace ZaltaVex.Licensing.SalesTool.v5
{
    using ZaltaVex.AppDom.v5;
    using ZaltaVex.AppDom.v5.Controls;
    using ZaltaVex.Licensing.EldeVan.v5;
    using ZaltaVex.Licensing.v5;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win.UltraWinTree;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Elrora.Shared;

    public partial class MainForm : Form, IProvideLabelFonts, IErrorAndTips
    {
        /// <summary>
        /// Tab keys look up the ribbon tabs built in InitializeComponent, and each tab's Tag holds
        /// its editor control, so a key must match the designer text exactly.
        /// </summary>
        private const string SerialNumbersTab = "Serial Numbers";
        private const string ExtensionTab = "Extension";
        private const string HardwareTab = "Hardware";
        /// <summary>
        /// Keys of the popup container tools in the application menu, used to attach their content
        /// controls.
        /// </summary>
        private const string ManageKeysMenu = "Manage Keys";
        private const string ManageLicensesMenu = "Manage Licenses";
        private const string AboutMenu = "About Menu";
        private readonly LabelFontContainer _fontContainer;
        /// <summary>
        /// One repository is shared by the license tree, ManageLicensesControl and
        /// ManageKeysControl, so changes made through the menu controls appear the next time the
        /// tree is rebuilt.
        /// </summary>
        private readonly LicenseRepository _licenseRepository;
        private GenerateSerialNumberControl _serialNumberControl;
        private GenerateExtensionControl _extensionControl;
        private GenerateActivationControl _activationControl;
        /// <summary>
        /// Stays null until the user selects a tree node or a saved name is restored; while null,
        /// the drop-down shows the select prompt.
        /// </summary>
        private SecureLicense _selectedLicense;
        public PowerTip ErrorTips;
        public OfficePowerTip Tips;
        public ErrorProvider ErrorProvider;
        #region designer
        private IContainer components;
        private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Left;
        private UltraToolbarsManager _toolbars;
        private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Bottom;
        private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Top;
        private OfficeGradientPanel _selectLicensePanel;
        private AppleLabel label2;
        private GradientPanel _ribbonSplitter;
        private GradientPanel _licenseSplitter;
        private UltraDropDownButton _licenseDropDown;
        private Panel _licenseSelectPanel;
        private UltraButton _addRemoveLicenses;
        private OfficeTree _licensesTree;
        private Label _noLicensesLabel;
        private UltraPopupControlContainer _licenseTreePopupContainer;

        /// <summary>
        /// Raised from OnSelectedLicenseChanged before the drop-down caption and the saved setting
        /// are updated.
        /// </summary>
        public event EventHandler SelectedLicenseChanged;
        #endregion
        
        /// <summary>
        /// The repository must exist before InitializeApplicationMenu passes it on, and
        /// InitializeMainTabs must run before ShowTab, which reads the tab Tag it sets.
        /// </summary>
        public MainForm()
        {
            this._licenseRepository = new LicenseRepository();
            this._fontContainer = new LabelFontContainer(this);
            this.InitializeComponent();
            this.ErrorTips.SupplyForm(this);
            this.UpdateColors();
            this.InitializeMainTabs();
            this.InitializeApplicationMenu();
            this.InitializeRibbon();
            this.ShowTab(MainForm.SerialNumbersTab);
            // The work item sleeps on a pool thread and then uses Invoke to run the tree fill and
            // restore on the UI thread; Program.FinishedLoading becomes true only after both
            // finish.
            ThreadPool.QueueUserWorkItem(delegate(object o)
            {
                Thread.Sleep(1000);
                this.Invoke((MethodInvoker)delegate
                {
                    this.RefreshLicenseTree();
                    this.RestoreLastSelectedLicense();
                    Program.FinishedLoading = true;
                });
            });
        }
        
        public SecureLicense SelectedLicense
        {
            get
            {
                return this._selectedLicense;
            }
        }
        public LicenseRepository Repository
        {
            get
            {
                return this._licenseRepository;
            }
        }
        /// <summary>
        /// Subscribers are told first, then the caption is updated; a null selection shows the
        /// prompt and marks the panel important but leaves the saved setting unchanged.
        /// </summary>
        private void OnSelectedLicenseChanged(EventArgs e)
        {
            if (this.SelectedLicenseChanged != null)
            {
                this.SelectedLicenseChanged(this, e);
            }
            if (this._selectedLicense == null)
            {
                this._licenseDropDown.Text = "...select a license";
                this._selectLicensePanel.IsImportant = true;
                return;
            }
            this._licenseDropDown.Text = this._selectedLicense.FullName();
            this._selectLicensePanel.IsImportant = false;
            Settings.LicensingEldeVan.State.SelectedLicense = this._selectedLicense.FullName();
        }
        /// <summary>
        /// A string is used as-is, an Exception gives its Message and any other object gives
        /// ToString(); a null error passes null text, the same value ShowLicenseRequired passes
        /// when no license is needed.
        /// </summary>
        public void ShowError(Control control, object error)
        {
            string errorText = error as string;
            if (errorText == null && error != null)
            {
                Exception exception = error as Exception;
                if (exception != null)
                {
                    errorText = exception.Message;
                }
                else
                {
                    errorText = error.ToString();
                }
            }
            this.ErrorProvider.SetError(control, errorText);
        }
        /// <summary>
        /// Clears the error icons on every control, not only one control.
        /// </summary>
        public void HideErrorNotice()
        {
            this.ErrorProvider.Clear();
        }
        public void SetTip(Control control, string tip)
        {
            this.Tips.SetPowerTip(control, tip);
        }
        /// <summary>
        /// Puts the prompt on the license drop-down when true and removes it when false.
        /// </summary>
        public void ShowLicenseRequired(bool required)
        {
            this.ErrorProvider.SetError(this._licenseDropDown, required ? "Please select a license." : null);
        }
        /// <summary>
        /// Tool keys here must match the tools created in InitializeComponent. The three Check
        /// popup tools get content controls built with this form, so they can report errors and
        /// read the selected license through it.
        /// </summary>
        private void InitializeRibbon()
        {
            this._toolbars.Tools["Generate Serial Number"].SharedProps.AppearancesLarge.Appearance.Image = Icons.GetIconAt(CommonIconIndex.KeyGenerateKey32, 32);
            this._toolbars.Tools["Generate Extension"].SharedProps.AppearancesLarge.Appearance.Image = Icons.GetIconAt(CommonIconIndex.KeyGenerateKey32, 32);
            this._toolbars.Tools["Generate Activation"].SharedProps.AppearancesLarge.Appearance.Image = Icons.GetIconAt(CommonIconIndex.KeyGenerateKey32, 32);
            this._toolbars.Tools["Clear Serial Number"].SharedProps.AppearancesLarge.Appearance.Image = Icons.GetIconAt(CommonIconIndex.ClearField32, 32);
            this._toolbars.Tools["Clear Extension"].SharedProps.AppearancesLarge.Appearance.Image = Icons.GetIconAt(CommonIconIndex.ClearField32, 32);
            this._toolbars.Tools["Clear Activation"].SharedProps.AppearancesLarge.Appearance.Image = Icons.GetIconAt(CommonIconIndex.ClearField32, 32);
            this._toolbars.Tools["Check Serial Number"].SharedProps.AppearancesLarge.Appearance.Image = Icons.GetIconAt(CommonIconIndex.CheckSerial32, 32);
            ((PopupControlContainerTool)this._toolbars.Tools["Check Serial Number"]).Control = new CheckSerialNumberControl(this);
            this._toolbars.Tools["Deactivation Code"].SharedProps.AppearancesLarge.Appearance.Image = Icons.GetIconAt(CommonIconIndex.CheckSerial32, 32);
            ((PopupControlContainerTool)this._toolbars.Tools["Deactivation Code"]).Control = new CheckDeactivationCodeControl(this);
            this._toolbars.Tools["Machine Changes"].SharedProps.AppearancesLarge.Appearance.Image = Icons.GetIconAt(CommonIconIndex.ShowMachineId32, 32);
            ((PopupControlContainerTool)this._toolbars.Tools["Machine Changes"]).Control = new CompareMachinesControl(this);
            this._toolbars.Tools["Exit"].SharedProps.AppearancesSmall.Appearance.Image = Icons.GetIconAt(CommonIconIndex.StatusDocument16, 16);
        }
        /// <summary>
        /// Each editor control is added to the form and stored in its tab's Tag, so all three are
        /// stacked and ShowTab chooses the visible one by z-order; the Hardware tab maps to the
        /// activation control.
        /// </summary>
        private void InitializeMainTabs()
        {
            this._serialNumberControl = new GenerateSerialNumberControl(this);
            this.Controls.Add(this._serialNumberControl);
            this._toolbars.Ribbon.Tabs[MainForm.SerialNumbersTab].Tag = this._serialNumberControl;
            this._activationControl = new GenerateActivationControl(this);
            this.Controls.Add(this._activationControl);
            this._toolbars.Ribbon.Tabs[MainForm.HardwareTab].Tag = this._activationControl;
            this._extensionControl = new GenerateExtensionControl(this);
            this.Controls.Add(this._extensionControl);
            this._toolbars.Ribbon.Tabs[MainForm.ExtensionTab].Tag = this._extensionControl;
        }
        /// <summary>
        /// Manage Licenses content is created at once, while Manage Keys and About are built the
        /// first time the 2010 application menu is about to be shown.
        /// </summary>
        private void InitializeApplicationMenu()
        {
            this._toolbars.Tools[MainForm.ManageLicensesMenu].Control = new ManageLicensesControl(this._licenseRepository)
            {
                Dock = DockStyle.Fill
            };
            // The flag is captured by the handler, so later menu openings keep the controls
            // already built.
            bool initialized = false;
            this._toolbars.BeforeApplicationMenu2010Displayed += delegate(object o, BeforeApplicationMenu2010DisplayedEventArgs e)
            {
                if (initialized)
                {
                    return;
                }
                initialized = true;
                this._toolbars.Tools[MainForm.ManageKeysMenu].Control = new ManageKeysControl(this._licenseRepository)
                {
                    Dock = DockStyle.Fill
                };
                this._toolbars.Tools[MainForm.AboutMenu].Control = new AboutMenuControl
                {
                    Dock = DockStyle.Fill
                };
            };
        }
        /// <summary>
        /// Compares the saved full name with every license in every file. Each match sets the
        /// selection and raises the event, so if two licenses share a name the last one wins. With
        /// no match, the selection stays as it is.
        /// </summary>
        private void RestoreLastSelectedLicense()
        {
            string name = Settings.LicensingEldeVan.State.SelectedLicense;
            if (name == null)
            {
                return;
            }
            foreach (LicenseFile file in this._licenseRepository.GetLicenses())
            {
                foreach (SecureLicense license in file.Licenses)
                {
                    if (license.FullName() == name)
                    {
                        this._selectedLicense = license;
                        this.OnSelectedLicenseChanged(EventArgs.Empty);
                    }
                }
            }
        }
        /// <summary>
        /// Tag must hold a BaseEditorControl, as set in InitializeMainTabs; bringing it to front
        /// hides the other two stacked editors.
        /// </summary>
        private void ShowTab(string tabKey)
        {
            RibbonTab tab = this._toolbars.Ribbon.Tabs[tabKey];
            tab.BringIntoView();
            BaseEditorControl control = tab.Tag as BaseEditorControl;
            control.BringToFront();
        }
        /// <summary>
        /// The two splitters use the same pair of Office 2010 colors with the ends swapped, so
        /// their gradients run in opposite directions.
        /// </summary>
        private void UpdateColors()
        {
            this.BackColor = Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
            this._ribbonSplitter.BackColor2 = Office2010ColorTable.Colors.RibbonGroupSeparatorDark;
            this._ribbonSplitter.BackColor = Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
            this._licenseSplitter.BackColor2 = Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
            this._licenseSplitter.BackColor = Office2010ColorTable.Colors.RibbonGroupSeparatorDark;
        }
        /// <summary>
        /// Generate keys call Generate(false) and Clear keys call Clear() on the matching control,
        /// and Exit closes the form. Any other key, such as a popup or menu tool, does nothing, and
        /// so does a null key.
        /// </summary>
        private void _toolbars_ToolClick(object sender, ToolClickEventArgs e)
        {
            string key = e.Tool.Key;
            if (key != null)
            {
                if (!(key == "Generate Extension"))
                {
                    if (!(key == "Generate Serial Number"))
                    {
                        if (!(key == "Generate Activation"))
                        {
                            if (key == "Clear Serial Number")
                            {
                                this._serialNumberControl.Clear();
                                return;
                            }
                            if (key == "Clear Extension")
                            {
                                this._extensionControl.Clear();
                                return;
                            }
                            if (key == "Clear Activation")
                            {
                                this._activationControl.Clear();
                                return;
                            }
                            if (!(key == "Exit")) return;

                            this.Close();
                            return;
                        }
                        else
                        {
                            this._activationControl.Generate(false);
                            return;
                        }
                    }
                    else
                    {
                        this._serialNumberControl.Generate(false);
                        return;
                    }
                }
                else
                {
                    this._extensionControl.Generate(false);
                    return;
                }
            }
        }

        /// <summary>
        /// A null tab is ignored; otherwise the editor tied to the chosen tab is brought forward.
        /// </summary>
        private void _toolbars_AfterRibbonTabSelected(object sender, RibbonTabEventArgs e)
        {
            if (e.Tab != null)
            {
                this.ShowTab(e.Tab.Key);
            }
        }

        /// <summary>
        /// Rebuilds the tree from the repository with events off, so clearing and reselecting nodes
        /// neither fires BeforeSelect or AfterSelect nor starts a verification thread. The old
        /// selection is matched by FullName, not by reference. For example, a file holding two
        /// licenses gives one bold, expanded parent node with two child nodes keyed by full name
        /// and captioned by Name. An empty repository hides the tree and shows the no-licenses
        /// label.
        /// </summary>
        private void RefreshLicenseTree()
        {
            this._licensesTree.BeginUpdate();
            this._licensesTree.EventManager.AllEventsEnabled = false;
            this._licensesTree.Nodes.Clear();
            UltraTreeNode selectedNode = null;
            foreach (LicenseFile file in this._licenseRepository.GetLicenses())
            {
                UltraTreeNode fileNode = this._licensesTree.Nodes.Add(file.Name());
                fileNode.Override.NodeAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                fileNode.Tag = file;
                foreach (SecureLicense license in file.Licenses)
                {
                    UltraTreeNode licenseNode = fileNode.Nodes.Add(license.FullName(), license.Name());
                    licenseNode.Tag = license;
                    if (this._selectedLicense != null && license.FullName() == this._selectedLicense.FullName())
                    {
                        selectedNode = licenseNode;
                    }
                }
                fileNode.ExpandAll(ExpandAllType.Always);
            }
            bool hasNodes = this._licensesTree.Nodes.Count > 0;
            this._licensesTree.Visible = hasNodes;
            this._noLicensesLabel.Visible = !hasNodes;
            this._licensesTree.SelectedNodes.Clear();
            this._licensesTree.ResetActiveNode();
            if (selectedNode != null)
            {
                selectedNode.Selected = true;
                this._licensesTree.ActiveNode = selectedNode;
            }
            this._licensesTree.EventManager.AllEventsEnabled = true;
            this._licensesTree.EndUpdate();
        }
        /// <summary>
        /// File nodes, whose Tag is a LicenseFile, cannot become the active node; only license
        /// nodes can.
        /// </summary>
        private void _licensesTree_BeforeActivate(object sender, CancelableNodeEventArgs e)
        {
            e.Cancel = !(e.TreeNode.Tag is SecureLicense);
        }
        /// <summary>
        /// If any node in the new selection is not a license, the whole selection is cancelled; an
        /// empty selection is allowed through.
        /// </summary>
        private void _licensesTree_BeforeSelect(object sender, BeforeSelectEventArgs e)
        {
            if (e.NewSelections.Count == 0)
            {
                return;
            }
            foreach (UltraTreeNode node in e.NewSelections)
            {
                if (!(node.Tag is SecureLicense))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Only a single-node selection changes the license. After the event is raised,
        /// VerifyToolLicense runs on a new thread so the UI thread is not blocked.
        /// </summary>
        private void _licensesTree_AfterSelect(object sender, SelectEventArgs e)
        {
            if (e.NewSelections.Count != 1)
            {
                return;
            }
            this._selectedLicense = (e.NewSelections[0].Tag as SecureLicense);
            this.OnSelectedLicenseChanged(EventArgs.Empty);
            Thread thread = new Thread(new ThreadStart(this.VerifyToolLicense));
            thread.Start();
        }
        /// <summary>
        /// Rebuilt on every opening so files added or removed through Manage Licenses show up.
        /// </summary>
        private void _licenseDropDown_DroppingDown(object sender, CancelEventArgs e)
        {
            this.RefreshLicenseTree();
        }
        /// <summary>
        /// The drop-down is closed first, then the application menu is opened, and only then is the
        /// Manage Licenses popup shown inside it.
        /// </summary>
        private void _addRemoveLicenses_Click(object sender, EventArgs e)
        {
            this._licenseDropDown.CloseUp();
            ToolBase tool = this._toolbars.Tools[MainForm.ManageLicensesMenu];
            PopupToolBase popupTool = tool as PopupToolBase;
            this._toolbars.Ribbon.ApplicationMenu2010.DropDown();
            popupTool.ShowPopup();
        }

        #region IProvideLabelFonts

        /// <summary>
        /// Gets a font for the specified size.
        /// </summary>
        /// <param name="size">The size of the font.</param>
        /// <param name="monospace">If true, will return a monospace font.</param>
        /// <param name="bold">If true, will return a bold font.</param>
        public Font GetFont(SizeableFontSize size, bool monospace, bool bold)
        {
            // Delegates to the container built with this form in the constructor.
            return this._fontContainer.GetFont(size, monospace, bold);
        }

        #endregion

        #region dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container, which holds the ErrorProvider, popup
            // container and toolbars manager, before the base Form cleanup.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region generated
        #region generated code
        /// <summary>
        /// Each tool key appears twice: as an instance placed in a ribbon group or menu, and as a
        /// root tool in _toolbars.Tools that carries the caption. _licenseSelectPanel starts hidden
        /// and serves as the drop-down's popup through _licenseTreePopupContainer. Equal minimum
        /// and maximum sizes fix the window at 724 by 582.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override _licensesTree_Override = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance _licensesTree_Override_ActiveNodeAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool2 = new ButtonTool("Exit");
            PopupControlContainerTool popupControlContainerTool1 = new PopupControlContainerTool(MainForm.ManageLicensesMenu);
            PopupControlContainerTool popupControlContainerTool2 = new PopupControlContainerTool(MainForm.ManageKeysMenu);
            PopupControlContainerTool popupControlContainerTool3 = new PopupControlContainerTool(MainForm.AboutMenu);
            ButtonTool buttonTool3 = new ButtonTool("Exit");
            RibbonTab ribbonTab1 = new RibbonTab(MainForm.SerialNumbersTab);
            RibbonGroup ribbonGroup1 = new RibbonGroup(MainForm.SerialNumbersTab);
            ButtonTool buttonTool4 = new ButtonTool("Generate Serial Number");
            ButtonTool buttonTool5 = new ButtonTool("Clear Serial Number");
            RibbonGroup ribbonGroup6 = new RibbonGroup("Check");
            PopupControlContainerTool popupControlContainerTool8 = new PopupControlContainerTool("Check Serial Number");
            RibbonTab ribbonTab5 = new RibbonTab(MainForm.ExtensionTab);
            RibbonGroup ribbonGroup8 = new RibbonGroup(MainForm.ExtensionTab);
            ButtonTool buttonTool6 = new ButtonTool("Generate Extension");
            ButtonTool buttonTool7 = new ButtonTool("Clear Extension");
            RibbonTab ribbonTab6 = new RibbonTab(MainForm.HardwareTab);
            RibbonGroup ribbonGroup9 = new RibbonGroup("Activation");
            ButtonTool buttonTool8 = new ButtonTool("Generate Activation");
            ButtonTool buttonTool9 = new ButtonTool("Clear Activation");
            RibbonGroup ribbonGroup10 = new RibbonGroup("Check");
            PopupControlContainerTool popupControlContainerTool9 = new PopupControlContainerTool("Deactivation Code");
            PopupControlContainerTool popupControlContainerTool10 = new PopupControlContainerTool("Machine Changes");
            PopupMenuTool popupMenuTool1 = new PopupMenuTool("File");
            ButtonTool buttonTool10 = new ButtonTool("Generate Serial Number");
            ButtonTool buttonTool11 = new ButtonTool("Generate Activation");
            ButtonTool buttonTool12 = new ButtonTool("Generate Extension");
            ButtonTool buttonTool13 = new ButtonTool("Exit");
            ButtonTool buttonTool14 = new ButtonTool("Exit");
            ButtonTool buttonTool15 = new ButtonTool("Generate Serial Number");
            ButtonTool buttonTool16 = new ButtonTool("Generate Activation");
            ButtonTool buttonTool17 = new ButtonTool("Generate Extension");
            PopupControlContainerTool popupControlContainerTool11 = new PopupControlContainerTool(MainForm.ManageKeysMenu);
            PopupControlContainerTool popupControlContainerTool12 = new PopupControlContainerTool(MainForm.ManageLicensesMenu);
            PopupControlContainerTool popupControlContainerTool13 = new PopupControlContainerTool("Help");
            PopupControlContainerTool popupControlContainerTool14 = new PopupControlContainerTool(MainForm.AboutMenu);
            ButtonTool buttonTool18 = new ButtonTool("Clear Serial Number");
            ButtonTool buttonTool19 = new ButtonTool("Clear Extension");
            ButtonTool buttonTool20 = new ButtonTool("Clear Activation");
            PopupControlContainerTool popupControlContainerTool15 = new PopupControlContainerTool("Check Serial Number");
            PopupControlContainerTool popupControlContainerTool16 = new PopupControlContainerTool("Deactivation Code");
            PopupControlContainerTool popupControlContainerTool17 = new PopupControlContainerTool("Machine Changes");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this._MainForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._licenseSelectPanel = new System.Windows.Forms.Panel();
            this._noLicensesLabel = new System.Windows.Forms.Label();
            this._addRemoveLicenses = new Infragistics.Win.Misc.UltraButton();
            this._licenseSplitter = new Elrora.Shared.GradientPanel();
            this._ribbonSplitter = new Elrora.Shared.GradientPanel();
            this.ErrorTips = new Elrora.Shared.PowerTip();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._licenseTreePopupContainer = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
            this._licensesTree = new ZaltaVex.AppDom.v5.Controls.OfficeTree();
            this._selectLicensePanel = new ZaltaVex.AppDom.v5.OfficeGradientPanel();
            this._licenseDropDown = new Infragistics.Win.Misc.UltraDropDownButton();
            this.label2 = new Elrora.Shared.AppleLabel();
            this._toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.Tips = new ZaltaVex.AppDom.v5.Controls.OfficePowerTip();
            this._licenseSelectPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._licensesTree)).BeginInit();
            this._selectLicensePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._toolbars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Tips)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainForm_Toolbars_Dock_Area_Right
            // 
            this._MainForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._MainForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._MainForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._MainForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(716, 150);
            this._MainForm_Toolbars_Dock_Area_Right.Name = "_MainForm_Toolbars_Dock_Area_Right";
            this._MainForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 424);
            this._MainForm_Toolbars_Dock_Area_Right.ToolbarsManager = this._toolbars;
            // 
            // _MainForm_Toolbars_Dock_Area_Left
            // 
            this._MainForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._MainForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._MainForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._MainForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 150);
            this._MainForm_Toolbars_Dock_Area_Left.Name = "_MainForm_Toolbars_Dock_Area_Left";
            this._MainForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 424);
            this._MainForm_Toolbars_Dock_Area_Left.ToolbarsManager = this._toolbars;
            // 
            // _MainForm_Toolbars_Dock_Area_Bottom
            // 
            this._MainForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._MainForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._MainForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._MainForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 574);
            this._MainForm_Toolbars_Dock_Area_Bottom.Name = "_MainForm_Toolbars_Dock_Area_Bottom";
            this._MainForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(724, 8);
            this._MainForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._toolbars;
            // 
            // _MainForm_Toolbars_Dock_Area_Top
            // 
            this._MainForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._MainForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._MainForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._MainForm_Toolbars_Dock_Area_Top.Name = "_MainForm_Toolbars_Dock_Area_Top";
            this._MainForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(724, 150);
            this._MainForm_Toolbars_Dock_Area_Top.ToolbarsManager = this._toolbars;
            // 
            // _licenseSelectPanel
            // 
            this._licenseSelectPanel.BackColor = System.Drawing.SystemColors.Window;
            this._licenseSelectPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._licenseSelectPanel.Controls.Add(this._noLicensesLabel);
            this._licenseSelectPanel.Controls.Add(this._licensesTree);
            this._licenseSelectPanel.Controls.Add(this._addRemoveLicenses);
            this._licenseSelectPanel.Location = new System.Drawing.Point(113, 199);
            this._licenseSelectPanel.Name = "_licenseSelectPanel";
            this._licenseSelectPanel.Size = new System.Drawing.Size(340, 219);
            this._licenseSelectPanel.TabIndex = 12;
            this._licenseSelectPanel.Visible = false;
            // 
            // _noLicensesLabel
            // 
            this._noLicensesLabel.AutoSize = true;
            this._noLicensesLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._noLicensesLabel.Location = new System.Drawing.Point(108, 88);
            this._noLicensesLabel.Name = "_noLicensesLabel";
            this._noLicensesLabel.Size = new System.Drawing.Size(112, 13);
            this._noLicensesLabel.TabIndex = 1;
            this._noLicensesLabel.Text = "No Licenses Available\r";
            this._noLicensesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _addRemoveLicenses
            // 
            this._addRemoveLicenses.AcceptsFocus = false;
            this._addRemoveLicenses.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this._addRemoveLicenses.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._addRemoveLicenses.Location = new System.Drawing.Point(0, 189);
            this._addRemoveLicenses.Name = "_addRemoveLicenses";
            this._addRemoveLicenses.Size = new System.Drawing.Size(338, 28);
            this._addRemoveLicenses.TabIndex = 0;
            this._addRemoveLicenses.Text = "Add or Remove Licenses...";
            this._addRemoveLicenses.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this._addRemoveLicenses.Click += new System.EventHandler(this._addRemoveLicenses_Click);
            // 
            // _licenseSplitter
            // 
            this._licenseSplitter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._licenseSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this._licenseSplitter.GradientAngle = 90F;
            this._licenseSplitter.GradientStyle = Elrora.Shared.GradientStyle.Continuous;
            this._licenseSplitter.Location = new System.Drawing.Point(8, 189);
            this._licenseSplitter.Name = "_licenseSplitter";
            this._licenseSplitter.Size = new System.Drawing.Size(708, 4);
            this._licenseSplitter.TabIndex = 7;
            // 
            // _ribbonSplitter
            // 
            this._ribbonSplitter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._ribbonSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this._ribbonSplitter.GradientAngle = 90F;
            this._ribbonSplitter.Location = new System.Drawing.Point(8, 150);
            this._ribbonSplitter.Name = "_ribbonSplitter";
            this._ribbonSplitter.Size = new System.Drawing.Size(708, 3);
            this._ribbonSplitter.TabIndex = 6;
            // 
            // ErrorTips
            // 
            this.ErrorTips.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(129)))), ((int)(((byte)(61)))));
            this.ErrorTips.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(226)))), ((int)(((byte)(160)))));
            this.ErrorTips.Footer = "Validation Error";
            this.ErrorTips.ForeColor = System.Drawing.Color.Black;
            this.ErrorTips.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(240)))), ((int)(((byte)(205)))));
            this.ErrorTips.InitialDelay = 0;
            this.ErrorTips.InterceptSystemTooltips = true;
            this.ErrorTips.StandardFooterIcon = Elrora.Shared.PowerTipIcon.Error;
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.ErrorProvider.ContainerControl = this;
            this.ErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("ErrorProvider.Icon")));
            // 
            // _licenseTreePopupContainer
            // 
            this._licenseTreePopupContainer.PopupControl = this._licenseSelectPanel;
            // 
            // _licensesTree
            // 
            this._licensesTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._licensesTree.DisplayStyle = Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle.WindowsVista;
            this._licensesTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._licensesTree.FullRowSelect = true;
            this._licensesTree.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._licensesTree.Location = new System.Drawing.Point(0, 0);
            this._licensesTree.Name = "_licensesTree";
            this._licensesTree.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
            this._licensesTree.NodeConnectorStyle = Infragistics.Win.UltraWinTree.NodeConnectorStyle.Dotted;
            _licensesTree_Override_ActiveNodeAppearance.BorderColor3DBase = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            _licensesTree_Override.ActiveNodeAppearance = _licensesTree_Override_ActiveNodeAppearance;
            this._licensesTree.Override = _licensesTree_Override;
            this._licensesTree.Size = new System.Drawing.Size(338, 189);
            this._licensesTree.TabIndex = 0;
            this._licensesTree.Visible = false;
            this._licensesTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this._licensesTree_AfterSelect);
            this._licensesTree.BeforeActivate += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this._licensesTree_BeforeActivate);
            this._licensesTree.BeforeSelect += new Infragistics.Win.UltraWinTree.BeforeNodeSelectEventHandler(this._licensesTree_BeforeSelect);
            // 
            // _selectLicensePanel
            // 
            this._selectLicensePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._selectLicensePanel.Controls.Add(this._licenseDropDown);
            this._selectLicensePanel.Controls.Add(this.label2);
            this._selectLicensePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._selectLicensePanel.IsImportant = true;
            this._selectLicensePanel.Location = new System.Drawing.Point(8, 153);
            this._selectLicensePanel.Name = "_selectLicensePanel";
            this._selectLicensePanel.ShowBorder = true;
            this._selectLicensePanel.Size = new System.Drawing.Size(708, 36);
            this._selectLicensePanel.TabIndex = 5;
            // 
            // _licenseDropDown
            // 
            this._licenseDropDown.AcceptsFocus = false;
            appearance15.BackColor = System.Drawing.Color.Transparent;
            appearance15.FontData.BoldAsString = "True";
            appearance15.ForeColor = System.Drawing.Color.ForestGreen;
            appearance15.TextHAlignAsString = "Left";
            this._licenseDropDown.Appearance = appearance15;
            this._licenseDropDown.Location = new System.Drawing.Point(120, 5);
            this._licenseDropDown.Name = "_licenseDropDown";
            this._licenseDropDown.PopupItemKey = "_licensesTree";
            this._licenseDropDown.PopupItemProvider = this._licenseTreePopupContainer;
            this._licenseDropDown.ShowFocusRect = false;
            this._licenseDropDown.Size = new System.Drawing.Size(340, 28);
            this._licenseDropDown.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownSplitFixed;
            this._licenseDropDown.TabIndex = 7;
            this._licenseDropDown.Text = "...select a license";
            this._licenseDropDown.DroppingDown += new System.ComponentModel.CancelEventHandler(this._licenseDropDown_DroppingDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Bold = true;
            this.label2.FontSize = Elrora.Shared.SizeableFontSize.Large;
            this.label2.Location = new System.Drawing.Point(6, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Use this license";
            // 
            // _toolbars
            // 
            this._toolbars.DesignerFlags = 1;
            this._toolbars.DockWithinContainer = this;
            this._toolbars.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this._toolbars.LockToolbars = true;
            this._toolbars.Office2007UICompatibility = false;
            buttonTool2.InstanceProps.IsFirstInGroup = true;
            this._toolbars.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2});
            popupControlContainerTool1.InstanceProps.IsFirstInGroup = true;
            popupControlContainerTool3.InstanceProps.IsFirstInGroup = true;
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            this._toolbars.Ribbon.ApplicationMenu2010.NavigationMenu.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupControlContainerTool1,
            popupControlContainerTool2,
            popupControlContainerTool3,
            buttonTool3});
            this._toolbars.Ribbon.FileMenuStyle = Infragistics.Win.UltraWinToolbars.FileMenuStyle.ApplicationMenu2010;
            ribbonTab1.Caption = MainForm.SerialNumbersTab;
            ribbonGroup1.Caption = "Serial Number";
            buttonTool4.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool5.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5});
            ribbonGroup6.Caption = "Check";
            popupControlContainerTool8.InstanceProps.IsFirstInGroup = true;
            popupControlContainerTool8.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupControlContainerTool8});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup6});
            ribbonTab5.Caption = MainForm.ExtensionTab;
            ribbonGroup8.Caption = MainForm.ExtensionTab;
            buttonTool6.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool7.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7});
            ribbonTab5.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup8});
            ribbonTab6.Caption = MainForm.HardwareTab;
            ribbonGroup9.Caption = "Activation";
            buttonTool8.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool9.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9});
            ribbonGroup10.Caption = "Check";
            popupControlContainerTool9.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            popupControlContainerTool10.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupControlContainerTool9,
            popupControlContainerTool10});
            ribbonTab6.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup9,
            ribbonGroup10});
            this._toolbars.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1,
            ribbonTab5,
            ribbonTab6});
            this._toolbars.Ribbon.QuickAccessToolbar.Visible = false;
            this._toolbars.Ribbon.Visible = true;
            this._toolbars.ShowFullMenusDelay = 500;
            this._toolbars.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
            popupMenuTool1.SharedPropsInternal.Caption = "&File";
            buttonTool13.InstanceProps.IsFirstInGroup = true;
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13});
            buttonTool14.SharedPropsInternal.Caption = "Exit";
            buttonTool14.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool15.SharedPropsInternal.Caption = "&Generate";
            buttonTool16.SharedPropsInternal.Caption = "&Generate";
            buttonTool17.SharedPropsInternal.Caption = "&Generate";
            popupControlContainerTool11.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Standard;
            popupControlContainerTool11.SharedPropsInternal.Caption = MainForm.ManageKeysMenu;
            popupControlContainerTool12.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Standard;
            popupControlContainerTool12.SharedPropsInternal.Caption = MainForm.ManageLicensesMenu;
            popupControlContainerTool13.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Standard;
            popupControlContainerTool13.SharedPropsInternal.Caption = "Help";
            popupControlContainerTool14.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Standard;
            popupControlContainerTool14.SharedPropsInternal.Caption = "About";
            buttonTool18.SharedPropsInternal.Caption = "Clear";
            buttonTool19.SharedPropsInternal.Caption = "Clear";
            buttonTool20.SharedPropsInternal.Caption = "Clear";
            popupControlContainerTool15.AllowTearaway = true;
            popupControlContainerTool15.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Standard;
            popupControlContainerTool15.SharedPropsInternal.Caption = "Check Serial Number";
            popupControlContainerTool16.AllowTearaway = true;
            popupControlContainerTool16.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Standard;
            popupControlContainerTool16.SharedPropsInternal.Caption = "Deactivation Code";
            popupControlContainerTool17.AllowTearaway = true;
            popupControlContainerTool17.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Standard;
            popupControlContainerTool17.SharedPropsInternal.Caption = "Machine Changes";
            this._toolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            popupControlContainerTool11,
            popupControlContainerTool12,
            popupControlContainerTool13,
            popupControlContainerTool14,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            popupControlContainerTool15,
            popupControlContainerTool16,
            popupControlContainerTool17});
            this._toolbars.AfterRibbonTabSelected += new Infragistics.Win.UltraWinToolbars.RibbonTabEventHandler(this._toolbars_AfterRibbonTabSelected);
            this._toolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this._toolbars_ToolClick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(724, 582);
            this.Controls.Add(this._licenseSelectPanel);
            this.Controls.Add(this._licenseSplitter);
            this.Controls.Add(this._selectLicensePanel);
            this.Controls.Add(this._ribbonSplitter);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Top);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(724, 582);
            this.MinimumSize = new System.Drawing.Size(724, 582);
            this.Name = "MainForm";
            this.Text = "ZaltaVex Licensing Sales Tools";
            this._licenseSelectPanel.ResumeLayout(false);
            this._licenseSelectPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._licensesTree)).EndInit();
            this._selectLicensePanel.ResumeLayout(false);
            this._selectLicensePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._toolbars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Tips)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
