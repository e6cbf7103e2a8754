/*
 * Adds license-file editing to a document-based host application as one pluggable component.
 * Initialize registers the LICENSE and LICENSEKEY document types and the option pages, and hooks
 * file open/save and error reporting. In interactive, non-standalone processes, InitializeMenu
 * builds the ribbon tabs, menus and context menus, whose Click handlers act on the targeted or
 * active LicenseDocument or on the license the user picks from disk. LazyInitialize fills the Add
 * Limit menu and Limits gallery from limit types found by reflection plus custom limits stored in
 * settings, caching them in _limitTemplates until OnLimitsChanged clears the cache. The
 * component's own license, read through GetLicense, gates features such as the wizards, themes and
 * code generation, and drives deactivation when the tools are moved or removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;

using Elrora.Shared;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5 {
    /// <summary>
    /// The host lists this text as the component description; the class itself is both the licensed
    /// component and a provider of getting-started tabs and start commands.
    /// </summary>
    [Description(".NET License Management")]
    public class LicenseComponent : ApplicationComponent, ILicensedComponent, IGettingStartedComponent {

        /// <summary>
        /// Raised after the limit template cache has been dropped and the Add Limit menu and Limits
        /// gallery rebuilt, so subscribers see the refreshed commands.
        /// </summary>
        public event EventHandler LimitsChanged;

        /// <summary>
        /// Clears the cached templates before calling InitializeLimits; without the reset,
        /// GetLimitTemplates would return the old array and a newly registered custom limit would
        /// not appear. RegisterCustomLimit calls this after adding a settings entry.
        /// </summary>
        protected internal virtual void OnLimitsChanged(EventArgs e) {
            // Forces GetLimitTemplates to rescan loaded assemblies and the custom limit settings
            // on its next call.
            _limitTemplates = null;
            InitializeLimits();
            // The event field is null when nothing has subscribed, so the check avoids a null
            // invocation.
            if (LimitsChanged != null) {
                LimitsChanged(this, e);
            }
        }

        /// <summary>
        /// Only the first constructed instance is stored in the static field; any later instance
        /// leaves Instance pointing at the earlier one.
        /// </summary>
        public LicenseComponent() : base(false) {
            if (_instance == null) {
                _instance = this;
            }
        }

        const string LICENSECATEGORY = "License";

        /// <summary>
        /// Returns the first LicenseComponent ever constructed, or null if none has been
        /// constructed yet.
        /// </summary>
        public static LicenseComponent Instance {
            get {
                return _instance;
            }
        }
        static LicenseComponent _instance;

        /// <summary>
        /// Produces "Licensing v" followed by the version of the assembly that holds this class and
        /// a single trailing space.
        /// </summary>
        public override string Name {
            get {
                return "Licensing v" + 
                    Elrora.Shared.TypeHelper.GetAssemblyVersion(typeof(LicenseComponent).Assembly) +
                    " " +
                    String.Empty;
            }
        }
        public override string ShortName {
            get {
                return "Licensing";
            }
        }
        public override string Description {
            get {
                return "Secure copy protection and license management.";
            }
        }
        public override ImageOrIndex Icon {
            get {
                return (Image)Icons.GetIconAt(CommonIconIndex.ZaltaVex, 32);
            }
        }

        /// <summary>
        /// Registration order: the option-set handler is attached before the host raises
        /// BuildOptionSets, and document types are added in every process mode so silent runs can
        /// still open and save license files. The menu and the error-report hook are only set up
        /// when a user can see them.
        /// </summary>
        public override void Initialize() {

            // InitializeLicensingOptions runs each time the host builds its option sets, not at
            // this point.
            DomApplication.BuildOptionSets += new EventHandler(InitializeLicensingOptions);
            CreateDocumentTypes();

            if (!DomApplication.IsSilentProcess) {
                // Lets the error reporter attach signing keys to a report; see
                // ExceptionManager_NeedAdditionalInfo.
                ExceptionManager.NeedAdditionalInfo += new AdditionalInfoEventHandler(ExceptionManager_NeedAdditionalInfo);
                InitializeMenu();
            }
            // Both file handlers are attached unconditionally and filter by document type id
            // themselves, so other document types pass through untouched.
            DomApplication.Saving += new FileEventHandler(DomApplication_Saving);
            DomApplication.Opening += new FileEventHandler(DomApplication_Opening);
        }
        /// <summary>
        /// Registers two document types. LICENSE gets a runtime document class, icons and two
        /// editors, and its file bytes are read and written by the Opening/Saving handlers.
        /// LICENSEKEY has no runtime type or editors; opening such a file imports the keys rather
        /// than showing a document.
        /// </summary>
        static void CreateDocumentTypes() {
            DocumentType type;

            // Both .lic and .ldat files map to the LICENSE type id that the menu commands and file
            // handlers test for.
            type = new DocumentType("LICENSE", "License File", LICENSECATEGORY, new string[] { ".lic", ".ldat" });
            type.DocumentRuntimeType = typeof(LicenseDocument);
            type.Description = "License files used by ZaltaVex® Licensing to define assembly usage.";
            type.Icon = (Image)Icons.GetIconAt(CommonIconIndex.ZaltaVex);
            type.Icon32 = (Image)Icons.GetIconAt(CommonIconIndex.ZaltaVex, 32);
            // The easy editor and the advanced editor are both registered for the type, in this
            // order; several commands below are restricted to one or the other.
            type.Editors.Add(typeof(LicenseDocumentEditor));
            type.Editors.Add(typeof(AdvancedLicenseDocumentEditor));
            DomApplication.DocumentTypes.Add(type);

            // The .clsk extension is handled differently from .lsk when opened; see
            // DomApplication_Opening.
            type = new DocumentType("LICENSEKEY", "License Signing Key", "Key", new string[] { ".lsk", ".clsk" });
            type.Description = "Keys used to sign and authenticate license files.";
            DomApplication.DocumentTypes.Add(type);
        }
        /// <summary>
        /// Builds a "Licensing" option node with no editor of its own and two child pages, one for
        /// editor settings and one for managing custom limits.
        /// </summary>
        static void InitializeLicensingOptions(object sender, EventArgs eventArgs) {
            OptionSet option = new OptionSet("Licensing", null); 
            option.SubOptions.Add(new OptionSet("Editor", new LicenseOptionEditor()));
            option.SubOptions.Add(new OptionSet("Custom Limits", new CustomLimitOptionEditor()));
            DomApplication.OptionSets.Add(option);
        }

        /// <summary>
        /// Builds every command, menu, gallery and tab of the component and registers them under
        /// string ids. Other methods look those ids up later: BeforeLicenseContextShown,
        /// InitializeLimits and StartCommands. Standalone processes return at once, so none of
        /// these commands exist there.
        /// </summary>
        void InitializeMenu() {

            if (DomApplication.IsStandaloneProcess) {
                return;
            }

            CommandGroup group;
            Command command;

            // The existing help registration menu gets the register and deactivate commands; the
            // cast result is used without a null check.
            CommandMenu menu = DomApplication.Commands["HelpRegistration"] as CommandMenu;
            command = new Command("LicenseRegisterWithElrora", "Register ZaltaVex Licensing", Shortcut.None, CommonIconIndex.Orange_ZaltaVex_32);
            command.Name = "Upgrade ZaltaVex Licensing";
            // Registration click handler; the command is placed at the start of a new group in the
            // help menu.
            command.Click += new TargetElementEventHandler(RegisterZaltaVexLicensingClick);
            command.BeginAGroup = true;
            menu.Commands.Add(command);

            // Leads to DeactivateLicense, which can end by quitting the application.
            command = new Command("LicenseTransferLicense", "Deactivate Licensing Tools", Shortcut.None, CommonIconIndex.MoveDown);
            command.ToolTip = "Deactivate the licensing tools from this machine so that you may install it on another. Refer to the license agreement for details.";
            command.Click += new TargetElementEventHandler(MoveZaltaVexLicensingClick);
            menu.Commands.Add(command);

            // The "License" tab only shows for LICENSE documents opened in either editor.
            CommandBar commandBarAddIn = new CommandBar(LICENSECATEGORY); 
            commandBarAddIn.IsTab = true;
            commandBarAddIn.DocumentTypes.Add("LICENSE");
            commandBarAddIn.DocumentEditors.Add(typeof(AdvancedLicenseDocumentEditor));
            commandBarAddIn.DocumentEditors.Add(typeof(LicenseDocumentEditor));
            DomApplication.CommandBars.Add(commandBarAddIn);

            // Adds a "Copy Protection" group to the host's existing Home tab; it collects the New
            // License menu, the Generate Code menu, the Key Manager and both wizards.
            CommandBar tabHome = DomApplication.CommandBars["Home"];
            CommandGroup groupHome = new CommandGroup("LicenseHomeGroup", "Copy Protection");
            tabHome.Commands.Add(groupHome);
            

            #region File > New File
            CommandBar tabFile = DomApplication.CommandBars["File"];
            // Clicking the menu body (CanClick) creates a document through the host's default New
            // path, while the two child commands choose the editor explicitly.
            CommandMenu menuFileNewLicenseFile = new CommandMenu("FileNewLicenseFile", "New License", Shortcut.None, CommonIconIndex.ZaltaVexLogo);
            menuFileNewLicenseFile.ToolTip = "Create a new license file with either the Easy or Advanced License Editors.\r\n\r\nThe Easy License Editor is designed for the novice user and will help you create the most common license scenarios quickly.\r\n\r\nThe Advanced License Editor provides the most powerful license design features and is intended to be used by experienced developers that have familiarized themselves with the licensing concepts.";
            menuFileNewLicenseFile.ToolTipImage = Properties.Resources.Editor_Style;
            menuFileNewLicenseFile.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/Editor%20Style%20Form.html";
            menuFileNewLicenseFile.CommandCategory = "File";
            menuFileNewLicenseFile.ShowLarge = true;
            menuFileNewLicenseFile.CanClick = true;
            menuFileNewLicenseFile.Click += new TargetElementEventHandler(AddLicenseFileClick);

            command = new Command("FileNewLicenseFileSimple", "Easy License Editor", Shortcut.None, CommonIconIndex.ZaltaVexLogo);
            command.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/Easy%20License%20Editor.html";
            command.ToolTipImage = Properties.Resources.Easy_License_Editor;
            command.ToolTip = "Create a new license file and edit it using the Easy License Editor.\r\n\r\nThe Easy License Editor is designed for the novice user and will help you create the most common license scenarios quickly.";
            command.CommandCategory = "File";
            command.Click += new TargetElementEventHandler(AddLicenseFileEasyClick);
            menuFileNewLicenseFile.Commands.Add(command);

            command = new Command("FileNewLicenseFileAdvanced", "Advanced License Editor", Shortcut.None, CommonIconIndex.ZaltaVexLogo);
            command.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/Advanced%20License%20Editor.html";
            command.ToolTip = "Create a new license file and edit it using the Advanced License Editor.\r\n\r\nThe Advanced License Editor provides the most powerful license design features and is intended to be used by experienced developers that have familiarized themselves with the licensing concepts.";
            command.ToolTipImage = Properties.Resources.Advanced_License_Editor;
            command.CommandCategory = "File";
            command.Click += new TargetElementEventHandler(AddLicenseFileAdvancedClick);
            menuFileNewLicenseFile.Commands.Add(command);

            // The FileNew menu is optional and checked for null; the same menu object is also
            // placed in the Home group.
            CommandMenu menu2 = DomApplication.Commands["FileNew"] as CommandMenu;
            if (menu2 != null) {
                menu2.Commands.Add(menuFileNewLicenseFile);
            }
            groupHome.Commands.Add(menuFileNewLicenseFile);
#endregion

            // Main group of the License tab; it receives the Add Edition menu, the switch command,
            // the Generate Code menu and the Refresh Masks menu.
            group = new CommandGroup("LicenseGroup", "License Edition");
            group.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/License%20Tab.html";
            commandBarAddIn.Commands.Add(group);

            #region License File Menu
            // SortOrder 100 positions this group relative to the other groups on the tab.
            CommandGroup groupLicenseFile = new CommandGroup("LicenseFileGroup", "License File");
            groupLicenseFile.SortOrder = 100;
            groupLicenseFile.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/License%20Tab.html";
            commandBarAddIn.Commands.Add(groupLicenseFile);

            // Context menu registered directly with the command collection rather than on a tab;
            // items are added further down and their enabled state is set in
            // BeforeLicenseContextShown just before it opens.
            CommandMenu menuLicenseFileContext = new CommandMenu("LicensePackContext", LICENSECATEGORY);
            DomApplication.Commands.Add(menuLicenseFileContext);

            #region add license
            // Clicking the menu body and its "Default" child both run addLicense_Click, so a plain
            // click adds a default license.
            CommandMenu menuAddLicenseMenu = new CommandMenu("LicenseAddLicenseMenu", "&Add Edition", Shortcut.None, CommonIconIndex.ZaltaVexLogo);
            menuAddLicenseMenu.DocumentTypes.Add("LICENSE");
            menuAddLicenseMenu.ToolTip = "Add a new license to the license file. Use the menu to select from pre-defined templates.";
            menuAddLicenseMenu.ShowLarge = true;
            menuAddLicenseMenu.CanClick = true;
            menuAddLicenseMenu.DisableHelp = "A license must be opened in the Advanced License Editor to add custom license types.";
            group.Commands.Add(menuAddLicenseMenu);

            menuAddLicenseMenu.Click += new TargetElementEventHandler(addLicense_Click);

            // Ctrl+L is bound to adding a default license.
            command = new Command("LicenseAddLicense", "&Default", Shortcut.CtrlL, default(CommonIconIndex));
            command.ToolTip = "Add a license with the default options and limits.";
            menuAddLicenseMenu.Commands.Add(command);
            command.Click += new TargetElementEventHandler(addLicense_Click);

            // The Empty and Duplicate entries are limited to the advanced editor; DisableHelp
            // tells the user why they are unavailable elsewhere.
            command = new Command("LicenseAddLicenseBlank", "&Empty");
            command.DocumentEditors.Add(typeof(AdvancedLicenseDocumentEditor));
            command.DisableHelp = "Custom license types can only be added in the Advanced License Editor";
            command.ToolTip = "Add a blank license without any options or limits.";
            menuAddLicenseMenu.Commands.Add(command);
            command.Click += new TargetElementEventHandler(AddEmptyLicenseClick);


            // Ctrl+D duplicates the selected license via AddDuplicateLicenseClick.
            command = new Command("LicenseAddLicenseDuplicate", "&Duplicate...", Shortcut.CtrlD, CommonIconIndex.Copy);
            command.DocumentEditors.Add(typeof(AdvancedLicenseDocumentEditor));
            command.DisableHelp = "All licenses in the easy license editor use the same settings. Open in the Advanced License Editor to manipulate licenses individually.";
            command.ToolTip = "Duplicate the currently selected license.";
            menuAddLicenseMenu.Commands.Add(command);
            command.Click += new TargetElementEventHandler(AddDuplicateLicenseClick);


            // Only meaningful in the easy editor, so it is attached to LicenseDocumentEditor with
            // the Disable filter action and reopens the document in the advanced editor.
            command = new Command("LicenseSwitchToAdvanced", "Advanced Editor", Shortcut.None, CommonIconIndex.Wrench);
            command.FilterAction = CommandFilterAction.Disable;
            command.ShowLarge = true;
            command.ToolTip = "Reopen the license in the advanced editor.";
            command.DocumentEditors.Add(typeof(LicenseDocumentEditor));
            command.Click += new TargetElementEventHandler(SwitchToAdvancedEditorClick);
            group.Commands.Add(command);
#endregion

            #region test
            // F5 runs TestLicenseClick, which asks for test options or not depending on a setting;
            // the two children force no options or options.
            CommandMenu menuLicenseFileTest = new CommandMenu("LicenseFileTestMenu", "&Test", Shortcut.F5, CommonIconIndex.Test); 
            menuLicenseFileTest.ShowLarge = true; 
            menuLicenseFileTest.CanClick = true;
            menuLicenseFileTest.ToolTipImage = Properties.Resources.License_Test_Options;
            menuLicenseFileTest.ToolTip = "Test the current license setttings.";
            menuLicenseFileTest.DocumentTypes.Add("LICENSE");
            groupLicenseFile.Commands.Add(menuLicenseFileTest);

            menuLicenseFileTest.Click += new TargetElementEventHandler(TestLicenseClick);

            command = new Command("LicenseFileTest", "&Test License", Shortcut.None, CommonIconIndex.Test);
            command.ShowLarge = true;
            command.ToolTip = "Test the current license setttings.";
            command.DocumentTypes.Add("LICENSE");
            menuLicenseFileTest.Commands.Add(command);
            command.Click += new TargetElementEventHandler(TestLicenseNoOptionsClick);

            command = new Command("LicenseFileTestWithOptions", "&Test License With Options...", Shortcut.None, default(CommonIconIndex));
            command.ShowLarge = true;
            command.ToolTip = "Test the current license setttings.";
            command.DocumentTypes.Add("LICENSE");
            menuLicenseFileTest.Commands.Add(command);
            command.Click += new TargetElementEventHandler(TestLicenseWithOptionsClick);
            #endregion

            // Edits the theme of the whole license file; ThemeClick first checks whether the
            // tool's own license allows themes.
            command = new Command("LicenseFileTheme", "&Theme", Shortcut.None, CommonIconIndex.Brush_32);
            command.ToolTip = "Edit the Super Form Theme for all licenses in the license file.\r\n\r\nYou can add your logo and corporate colors to the forms displayed to the user during validation.";
            command.ToolTipImage = Properties.Resources.Theme_Editor;
            command.ShowLarge = true;
            command.DocumentTypes.Add("LICENSE"); 
            groupLicenseFile.Commands.Add(command);
            command.Click += new TargetElementEventHandler(ThemeClick);
            
            // The menu body and its "Save Sales Package" child share SalesPackageClick.
            CommandMenu menuSalesPackage = new CommandMenu("LicenseSalesPackage", "Sales Package", Shortcut.None, CommonIconIndex.Package) { ToolTip = "Save the license file and keys into a single package for use with the ZaltaVex Sales Tool", ShowLarge = true};
            menuSalesPackage.Click += this.SalesPackageClick;
            groupLicenseFile.Commands.Add(menuSalesPackage);

            command = new Command("LicenseSaveSalesPackage", "Save Sales Package", Shortcut.None, CommonIconIndex.Package) { ToolTip = "Save the license file and keys into a single package for use with the ZaltaVex Sales Tool" };
            command.Click += this.SalesPackageClick;
            menuSalesPackage.Commands.Add(command);

            command = new Command("LicenseDownloadSalesTools", "Download Sales Tools", Shortcut.None, CommonIconIndex.Document_Download) { ToolTip = "Download the ZaltaVex License Sales Tools" };
            command.Click += this.DownloadSalesToolsClick;
            menuSalesPackage.Commands.Add(command);

            // Edits resources shared by every license in the file, as opposed to the per-license
            // Resources command in the context menu.
            command = new Command("LicenseFileResources", "&Shared Resources", Shortcut.None, CommonIconIndex.Folder_Horizontal);
            command.ToolTipImage = Properties.Resources.Shared_Resources; 
            command.ToolTip = "Edit the resources shared by all licenses in the license file.";
            command.DocumentTypes.Add("LICENSE");
            groupLicenseFile.Commands.Add(command);
            command.Click += new TargetElementEventHandler(SharedResourcesClick);

            // The context-menu generate commands reuse the same handlers as the Home "Generate
            // Code" menu built below.
            command = new Command("LicenseGenerateSerials", "Generate &Serial Number", Shortcut.None, CommonIconIndex.Add);
            command.ToolTip = "Generate a serial number for unlocking a license on the user's machine.";
            command.BeginAGroup = true;
            menuLicenseFileContext.Commands.Add(command);
            command.Click += new TargetElementEventHandler(GenerateSerialsClick);

            command = new Command("LicenseGenerateExtension", "Generate &Extension Code", Shortcut.None, CommonIconIndex.Add);
            command.ToolTip = "Generate a code to extend the use of a license on the user's machine.";
            menuLicenseFileContext.Commands.Add(command);
            command.Click += new TargetElementEventHandler(GenerateExtensionClick);

            command = new Command("LicenseGenerateActivation", "Generate &Activation Code", Shortcut.None, CommonIconIndex.Add);
            command.ToolTip = "Generate a code used to activate a license on the user's machine.";
            command.BeginAGroup = true;
            menuLicenseFileContext.Commands.Add(command);
            command.Click += new TargetElementEventHandler(GenerateActivationClick);

            command = new Command("LicenseCheckDeactivationConfirmation", "Check Deactivation Confirmation Code", Shortcut.None, CommonIconIndex.Validate);
            command.ToolTip = "Checks a confirmation code received during license deactivation.";
            menuLicenseFileContext.Commands.Add(command);
            command.Click += new TargetElementEventHandler(CheckDeactivationConfirmationClick);

            command = new Command("LicenseCompareMachineHashes", "Compare Machine Hashes", Shortcut.None, CommonIconIndex.Repair);
            command.ToolTip = "Compares two machine code hashes to determine the differences in hardware.";
            menuLicenseFileContext.Commands.Add(command);
            command.Click += new TargetElementEventHandler(CompareMachineCodesClick);

            #region Home - Generate
            // One menu object is added to both the Home group and the License tab group, so both
            // places show the same items.
            CommandMenu menuLicenseGenerateMenuMain = new CommandMenu("LicenseGenerateMain", "Generate Code", Shortcut.None, CommonIconIndex.Add);
            menuLicenseGenerateMenuMain.ToolTip = "Generate a serial number, activation or extension code.";
            menuLicenseGenerateMenuMain.ShowLarge = true;
            menuLicenseGenerateMenuMain.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/Home%20Tab.html";
            groupHome.Commands.Add(menuLicenseGenerateMenuMain);
            group.Commands.Add(menuLicenseGenerateMenuMain);

            // The main-menu variants differ from the context-menu ones only in ids, preview images
            // and help topics.
            command = new Command("LicenseGenerateSerialsMain", "Generate &Serial Number", Shortcut.None, CommonIconIndex.Add);
            command.ToolTip = "Generate a serial number for unlocking a license on the user's machine.";
            command.ToolTipImage = Properties.Resources.Generate_Serial_Numbers;
            command.BeginAGroup = true;
            command.Click += new TargetElementEventHandler(GenerateSerialsClick); 
            command.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/Generate%20Serial%20Numbers%20Form.html";
            menuLicenseGenerateMenuMain.Commands.Add(command);

            command = new Command("LicenseGenerateExtensionMain", "Generate &Extension Code", Shortcut.None, CommonIconIndex.Add);
            command.ToolTip = "Generate a code to extend the use of a license on the user's machine.";
            command.ToolTipImage = Properties.Resources.Generate_Extension_Code;
            menuLicenseGenerateMenuMain.Commands.Add(command);
            command.Click += new TargetElementEventHandler(GenerateExtensionClick); 
            command.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/Generate%20Extension%20Code%20Form.html";
            
            command = new Command("LicenseGenerateActivationMain", "Generate &Activation Code", Shortcut.None, CommonIconIndex.Add);
            command.ToolTip = "Generate a code used to activate a license on the user's machine.";
            command.ToolTipImage = Properties.Resources.Generate_Activation_Unlock_Code;
            command.BeginAGroup = true;
            menuLicenseGenerateMenuMain.Commands.Add(command);
            command.Click += new TargetElementEventHandler(GenerateActivationClick); 
            command.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/Generate%20Activation%20Unlock%20Code%20Form.html";

            command = new Command("LicenseCheckDeactivationConfirmationMain", "Check Deactivation Confirmation Code", Shortcut.None, CommonIconIndex.Validate);
            command.ToolTip = "Checks a confirmation code received during license deactivation.";
            command.ToolTipImage = Properties.Resources.Check_Deactivation_Confirmation_Code;
            menuLicenseGenerateMenuMain.Commands.Add(command);
            command.Click += new TargetElementEventHandler(CheckDeactivationConfirmationClick);
            command.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/Check%20Deactivation%20Confirmation%20Code%20Form.html";

            command = new Command("LicenseCompareMachineHashesMain", "Compare Machine Hashes", Shortcut.None, CommonIconIndex.Repair);
            command.ToolTip = "Compares two machine code hashes to determine the differences in hardware.";
            command.ToolTipImage = Properties.Resources.Machine_Hash_Comparison;
            command.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/Compare%20Machine%20Hashes%20Form.html";
            menuLicenseGenerateMenuMain.Commands.Add(command);
            command.Click += new TargetElementEventHandler(CompareMachineCodesClick); 

            // Developer mode key generation appears only in this menu and does not need a license
            // document.
            command = new Command("LicenseGenerateDeveloperModeKey", "Generate Developer Mode Key", Shortcut.None, CommonIconIndex.Add);
            command.ToolTip = "Generate a code to enable ZaltaVex.Licensing Developer Mode on a user's machine.";
            command.Click += new TargetElementEventHandler(OnGenerateDeveloperModeKey);
            command.BeginAGroup = true;
            menuLicenseGenerateMenuMain.Commands.Add(command);
            #endregion

            // Per-license resources, added only to the license context menu.
            command = new Command("LicenseResources", "&Resources", Shortcut.None, CommonIconIndex.Folder_Horizontal);
            command.ToolTip = "Edit the resources for the currently selected license.";
            command.BeginAGroup = true;
            command.Click += new TargetElementEventHandler(ResourcesClick);
            menuLicenseFileContext.Commands.Add(command);

            #region Home
            // Key Manager, project wizard and server wizard are placed on the Home tab so they
            // work without an open license file.
            command = new Command("LicenseKeyManagerMain", "&Key Manager", Shortcut.None, CommonIconIndex.Menu_32);
            command.ToolTip = "Opens the key manager used to manage existing keys and create new keys.";
            command.ToolTipImage = Properties.Resources.Key_Manager;
            command.CommandCategory = LICENSECATEGORY;
            command.Click += new TargetElementEventHandler(KeyManagerClick);
            command.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/Key%20Manager%20Form.html";
            groupHome.Commands.Add(command);

            command = new Command("LicenseProjectWizard", "Protect Project", Shortcut.None, CommonIconIndex.Wizard_32);
            command.ToolTip = "Starts a wizard that will guide you through the process of protecting a Visual Studio.NET project.";
            command.ToolTipImage = Properties.Resources.Project_Wizard;
            command.CommandCategory = LICENSECATEGORY;
            command.Click += new TargetElementEventHandler(LicenseProjectWizardClick);
            command.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/Wizards/Project/Default.html";
            groupHome.Commands.Add(command);

            command = new Command("LicenseServerWizard", "Create Server", Shortcut.None, CommonIconIndex.Server_32);
            command.ToolTip = "Starts a wizard that will guide you through the process of creating a server for validating licenses, activations, registrations and more.";
            command.ToolTipImage = Properties.Resources.Server_Wizard;
            command.CommandCategory = LICENSECATEGORY;
            command.Click += new TargetElementEventHandler(LicenseServerWizardClick);
            command.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/Wizards/Server/Default.html";
            groupHome.Commands.Add(command);
            #endregion

            #region Refresh Masks
            // Limited to the advanced editor; clicking the menu body recalculates masks for every
            // edition, and the children pick all editions or only the selected one.
            CommandMenu menuMasksMain = new CommandMenu("LicenseGenerateMasksMenu", "Refresh Masks", Shortcut.None, CommonIconIndex.ElementGenerateMask_32);
            menuMasksMain.DocumentEditors.Add(typeof(AdvancedLicenseDocumentEditor));
            menuMasksMain.FilterAction = CommandFilterAction.Disable;
            menuMasksMain.DisableHelp = "Masks can only be customized in the Advanced License Editor";
            menuMasksMain.ShowLarge = true;
            menuMasksMain.CanClick = true;
            menuMasksMain.Click += GenerateAllMasks;
            menuMasksMain.ToolTip = "Recalculates the input masks used to prompt the user for serial numbers, activation codes etc. for all licenses in the file.";
            menuMasksMain.DocumentTypes.Add("LICENSE");
            group.Commands.Add(menuMasksMain);

            command = new Command("LicenseGenerateAllMasks", "Refresh Masks In All Editions", Shortcut.None, CommonIconIndex.ElementGenerateMask_32);
            command.ToolTip = "Recalculates the input masks used to prompt the user for serial numbers, activation codes etc. for all licenses in the file.";
            command.Click += GenerateAllMasks;
            command.DocumentTypes.Add("LICENSE");
            menuMasksMain.Commands.Add(command);
            command = new Command("LicenseGenerateMasks", "Refresh Masks In This Edition", Shortcut.None, CommonIconIndex.ElementGenerateMask32x);
            command.ToolTip = "Recalculates the input masks used to prompt the user for serial numbers, activation codes etc.";
            command.Click += GenerateMasks;
            command.DocumentTypes.Add("LICENSE");
            menuMasksMain.Commands.Add(command);
            #endregion

            // The same properties command is in both the context menu and the License File group;
            // its handler only reads the event target.
            command = new Command("LicenseSharedProperties", "Properties", Shortcut.None, CommonIconIndex.Properties_32);
            command.ToolTip = "License file properties.";
            command.ToolTipImage = Properties.Resources.License_File_Properties;
            command.Click += LicenseFilePropertiesClick;
            command.DocumentTypes.Add("LICENSE");
            menuLicenseFileContext.Commands.Add(command);
            groupLicenseFile.Commands.Add(command);

            #region As XML
            // Clicking the body previews the XML through a temporary file; the "Save As XML" child
            // writes to a path the user picks.
            CommandMenu menuLicenseFileAsXml = new CommandMenu("LicenseAsXml", "XML Preview", Shortcut.None, CommonIconIndex.Code);
            menuLicenseFileAsXml.ToolTipImage = Properties.Resources.XML_Preview;
            menuLicenseFileAsXml.ToolTip = "View the raw XML of the license file.";
            menuLicenseFileAsXml.DocumentTypes.Add("LICENSE");
            menuLicenseFileAsXml.CanClick = true;
            menuLicenseFileAsXml.Click += LicenseFileAsXmlClick;
            groupLicenseFile.Commands.Add(menuLicenseFileAsXml);

            command = new Command("LicenseViewAsXml", "XML Preview", Shortcut.None, CommonIconIndex.Code);
            command.ToolTip = "Preview the license file as an XML document.";
            command.Click += LicenseFileAsXmlClick;
            menuLicenseFileAsXml.Commands.Add(command);

            command = new Command("LicenseSaveAsXml", "Save As XML", Shortcut.None, CommonIconIndex.Save);
            command.ToolTip = "Save the license file as an XML document.";
            command.Click += LicenseFileSaveAsXmlClick;
            menuLicenseFileAsXml.Commands.Add(command);
            #endregion

            #region cut copy paste license
            // Cut, copy and paste of whole licenses; enabling depends on the selection and
            // clipboard state checked in BeforeLicenseContextShown.
            command = new Command("LicenseCut", "&Cut", Shortcut.None, CommonIconIndex.Cut);
            command.BeginAGroup = true;
            command.Click += LicenseCutClick;

            menuLicenseFileContext.Commands.Add(command);

            command = new Command("LicenseCopy", "C&opy", Shortcut.None, CommonIconIndex.Copy);
            command.Click += LicenseCopyClick;
            menuLicenseFileContext.Commands.Add(command);

            command = new Command("LicensePaste", "&Paste", Shortcut.None, CommonIconIndex.Paste);
            command.Click += LicensePasteClick; 
            menuLicenseFileContext.Commands.Add(command);

            // Recomputes the cut/copy/paste enabled state every time the context menu is about to
            // open.
            menuLicenseFileContext.BeforeShow += this.BeforeLicenseContextShown;
            #endregion
#endregion

            #region limits menu
            // Context menu for limits; its "Add Limit" submenu is empty here and filled with
            // "LicenseAddLimit_" commands by InitializeLimits.
            CommandMenu menuLimitsContext = new CommandMenu("LicenseLimitsContext", "Limits");
            DomApplication.Commands.Add(menuLimitsContext);

            CommandMenu menuAddLimit = new CommandMenu("LicenseAddLimit", "Add &Limit", Shortcut.None, CommonIconIndex.Plus_32);
            menuLimitsContext.Commands.Add(menuAddLimit);
            
            // Limits group on the License tab; it only shows the gallery, which is tied to the
            // advanced editor.
            CommandGroup groupLimits = new CommandGroup("LicenseLimitGroup", "Limits");
            commandBarAddIn.Commands.Add(groupLimits);
            groupLimits.DisableHelp = "A license must be opened in the Advanced License Editor to manage limits directly.";

            //Limits gallery - its items are populated in InitializeLimits
            CommandGallery limitGallery = new CommandGallery("LimitsGallery", "Limits");
            // Each gallery tile is 100 by 64 pixels with its caption at the bottom centre.
            limitGallery.ItemSize = new Size(100, 64);
            limitGallery.TextAlign = ContentAlignment.BottomCenter; 
            limitGallery.DocumentEditors.Add(typeof(AdvancedLicenseDocumentEditor)); 
            groupLimits.Commands.Add(limitGallery);

            // The same command object appears in the gallery context menu and in the limits
            // context menu.
            command = new Command("LicenseLimitsCustomLimit", "Add Custom Limit");
            command.ToolTip = "Register a custom limit from an external assembly and add it to the license. Once registered, the limit will show up in the Limit gallery.";
            command.ToolTipImage = ResourceUtility.GetEmbeddedImage("Resources.SS.CustomLimit.png", typeof(LicenseComponent));
            command.BeginAGroup = true;
            limitGallery.ContextCommands.Add(command);
            menuLimitsContext.Commands.Add(command);

            command = new Command("LicenseLimitMoveLeft", "Move Left", Shortcut.None, CommonIconIndex.Left_16);
            command.BeginAGroup = true;
            menuLimitsContext.Commands.Add(command);
            command = new Command("LicenseLimitMoveRight", "Move Right", Shortcut.None, CommonIconIndex.Right_16);
            menuLimitsContext.Commands.Add(command);

            command = new Command("LicenseRemoveLimit", "&Remove Limit", Shortcut.None, CommonIconIndex.Delete_32);
            command.ShowLarge = true;
            command.ToolTip = "Remove the currently selected limits from the license.";
            command.DocumentEditors.Add(typeof(AdvancedLicenseDocumentEditor));
            menuLimitsContext.Commands.Add(command);

            command = new Command("LicenseLimitCut", "&Cut", Shortcut.None, CommonIconIndex.Cut);
            command.BeginAGroup = true;
            menuLimitsContext.Commands.Add(command);

            command = new Command("LicenseLimitCopy", "C&opy", Shortcut.None, CommonIconIndex.Copy);
            menuLimitsContext.Commands.Add(command);

            command = new Command("LicenseLimitPaste", "&Paste", Shortcut.None, CommonIconIndex.Paste);
            menuLimitsContext.Commands.Add(command);
            #endregion

            // Signing menu

            CommandBar commandBarSigning = new CommandBar("Signatures");
            commandBarSigning.IsTab = true;
            commandBarSigning.DocumentTypes.Add("LICENSE");
            commandBarSigning.F1HelpTopic = "garrovel-help://DLXL/5/html/Reference/UI/Signatures%20Tab.html";
            commandBarSigning.DocumentEditors.Add(typeof(AdvancedLicenseDocumentEditor));
            commandBarSigning.DocumentEditors.Add(typeof(LicenseDocumentEditor));
            DomApplication.CommandBars.Add(commandBarSigning);

            CommandGroup groupSigning = new CommandGroup("LicenseSignatureToolsGroup", "Signature Tools");
            commandBarSigning.Commands.Add(groupSigning);

            // A second Key Manager command under a different id, so the Signatures tab and the
            // Home tab each have their own entry but share the handler.
            command = new Command("LicenseKeyManager", "&Key Manager", Shortcut.None, CommonIconIndex.Menu_32);
            command.ShowLarge = true;
            command.ToolTip = "Opens the name manager used to manage existing keys and create new keys.";
            command.ToolTipImage = Properties.Resources.Key_Manager;
            command.CommandCategory = LICENSECATEGORY;
            command.Click += new TargetElementEventHandler(KeyManagerClick);
            groupSigning.Commands.Add(command);

            command = new Command("LicenseSignLicense", "&Sign License", Shortcut.None, CommonIconIndex.Signature_Sign_32);
            command.ShowLarge = true;
            command.ToolTip = "Signs a license. This is normally done automatically when the license is saved and does not need to be performed manually.";
            command.ToolTipImage = ResourceUtility.GetEmbeddedImage("Resources.SS.PickKeys.png", typeof(LicenseComponent));
            command.CommandCategory = LICENSECATEGORY;
            command.Click += new TargetElementEventHandler(SignLicenseClick);
            groupSigning.Commands.Add(command);

            command = new Command("LicenseCheckSignature", "&Check Signature", Shortcut.None, CommonIconIndex.Validate);
            command.ShowLarge = true;
            command.ToolTip = "Checks a license signature to see if it has been signed with a specific set of keys and remains unmodified.";
            command.CommandCategory = LICENSECATEGORY;
            command.Click += new TargetElementEventHandler(CheckSignatureClick);
            groupSigning.Commands.Add(command);

            // Lets the user choose different signing keys for the selected license's file.
            command = new Command("LicensePickNewKeys", "Pick Keys", Shortcut.None, CommonIconIndex.Find);
            command.ShowLarge = true;
            command.ToolTip = "Pick new keys to sign the license.";
            command.ToolTipImage = Properties.Resources.Key_Manager;
            command.Click += new TargetElementEventHandler(PickNewKeysClick);
            command.BeginAGroup = true;
            command.DocumentTypes.Add("LICENSE");
            groupSigning.Commands.Add(command);

        }

        /// <summary>
        /// Cut and Copy need an active license document with a selected license; Paste depends only
        /// on whether the clipboard currently holds license data.
        /// </summary>
        void BeforeLicenseContextShown(object sender, ControlElementEventArgs e) {
            LicenseDocument doc = DomApplication.ActiveDocument as LicenseDocument;
            bool licenseSelected = doc != null && doc.SelectedLicense != null;
            DomApplication.Commands["LicenseCut"].IsEnabled = licenseSelected;
            DomApplication.Commands["LicenseCopy"].IsEnabled = licenseSelected;
            DomApplication.Commands["LicensePaste"].IsEnabled = LicenseClipboard.HasLicenseData;
        }

        /// <summary>
        /// Pastes the clipboard license into the target document. It does nothing when there is no
        /// document or no license on the clipboard. The pasted license goes right after the
        /// selected one, or at the end of the list when nothing is selected.
        /// </summary>
        void LicensePasteClick(object sender, TargetElementEventArgs e) {
            LicenseDocument doc = GetTargetDocument(e);
            if (doc == null) {
                return;
            }
            SecureLicense targetLicense = doc.SelectedLicense;
            LicenseClipboard clipboard = new LicenseClipboard();
            SecureLicense clipboardLicense = clipboard.GetLicenseFromClipboard();
            if (clipboardLicense == null) {
                return;
            }
            // The pasted license is run through the document's DuplicateLicense before insertion
            // rather than inserted as read from the clipboard.
            clipboardLicense = doc.DuplicateLicense(clipboardLicense);
            if (targetLicense != null) {
                // Example: with the selected license at index 2, IndexOf gives 2 and the pasted
                // copy is inserted at index 3, directly after it.
                targetLicense.LicenseFile.Licenses.Insert(targetLicense.LicenseFile.Licenses.IndexOf(targetLicense) + 1, clipboardLicense);
            }
            else {
                doc.LicenseFile.Licenses.Add(clipboardLicense);
            }
        }

        /// <summary>
        /// Places the result of doc.DuplicateLicense on the clipboard rather than the selected
        /// license object; returns silently with no document or no selection.
        /// </summary>
        void LicenseCopyClick(object sender, TargetElementEventArgs e) {
            LicenseDocument doc = GetTargetDocument(e);
            SecureLicense license = doc == null ? null : doc.SelectedLicense;
            if (doc == null || license == null) {
                return;
            }
            license = doc.DuplicateLicense(license);
            LicenseClipboard clipboard = new LicenseClipboard();
            clipboard.AddToClipboard(license);
        }

        /// <summary>
        /// Cut copies first and removes afterwards: LicenseCopyClick reads the document's
        /// SelectedLicense again, so removing first could leave it nothing or something else to
        /// copy.
        /// </summary>
        void LicenseCutClick(object sender, TargetElementEventArgs e) {
            LicenseDocument doc = GetTargetDocument(e);
            SecureLicense license = doc == null ? null : doc.SelectedLicense;
            if (doc == null || license == null) {
                return;
            }
            this.LicenseCopyClick(sender, e);
            doc.LicenseFile.Licenses.Remove(license);
        }

        /// <summary>
        /// Opens the sales tools download page through the host toolbox.
        /// </summary>
        void DownloadSalesToolsClick(object sender, TargetElementEventArgs e) {
            Toolbox.OpenUrl("http://g.vendor.example/sales-tools", true);
        }

        /// <summary>
        /// Writes the license file and its signing key into one password-protected package. The
        /// file is signed first and nothing more happens if signing fails. Cancelling the save
        /// dialog or the password prompt aborts without writing. Errors during the save are shown
        /// to the user, not rethrown.
        /// </summary>
        void SalesPackageClick(object sender, TargetElementEventArgs e) {
            LicenseDocument doc = GetTargetDocument(e);
            if (doc == null) {
                return;
            }
            if (!doc.Sign()) {
                return;
            }
            // The key comes from the key manager for this license file and is stored in the
            // package next to the file.
            LicenseKey key = KeyManager.SelectKeys(doc.LicenseFile);
            using (SaveFileDialog dialog = new SaveFileDialog()) {
                dialog.Title = "Save License Sales Package";
                dialog.Filter = "License Packages (*.lsp)|*.lsp";
                if (dialog.ShowDialog(DocumentEditor.ActiveHostControl) != DialogResult.OK) {
                    return;
                }
                string password;
                if(!GetRequiredPackagePassword(out password)) {
                    return;
                }
                try {
                    var package = new ZaltaVex.Licensing.Management.v5.SalesLicensePackage { LicenseFile = doc.LicenseFile, LicenseKey = key };
                    package.Save(dialog.FileName, password);
                }
                catch (Exception ex) {
                    MessageBoxEx.ShowException(ex);
                }
            }
        }

        /// <summary>
        /// Repeats the password prompt until a non-empty password is given or the user cancels.
        /// Cancel makes GetPackagePassword return false and leaves password null, so the method
        /// returns false. An empty entry returns true with null, shows "A password is required."
        /// and loops.
        /// </summary>
        static bool GetRequiredPackagePassword(out string password) {
            while (GetPackagePassword(out password)) {
                if (password != null) {
                    break;
                }
                MessageBoxEx.Show(DocumentEditor.ActiveHostControl, "A password is required.", "Password", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            return password != null;
        }

        /// <summary>
        /// Shows a message box with a masked text box. It returns false only when the dialog is not
        /// closed with OK. On OK an empty box gives a null password, otherwise the typed text.
        /// </summary>
        static bool GetPackagePassword(out string password) {
            password = null;
            MessageBoxEx box = new MessageBoxEx(null, "Please enter a password for the package.", "Password", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            Label label = new Label { TextAlign = ContentAlignment.BottomLeft, Text = "Password:" };
            box.AddCustomControl(label);
            TextBox textBox = new TextBox { UseSystemPasswordChar = true, Width = 200 };
            box.AddCustomControl(textBox);
            if (box.ShowDialog() != DialogResult.OK) {
                return false;
            }
            password = textBox.Text.Length > 0 ? textBox.Text : null;
            return true;
        }

        /// <summary>
        /// Parents the dialog to the active document editor's host control, or to no owner when no
        /// document or editor is active.
        /// </summary>
        private void OnGenerateDeveloperModeKey(object sender, TargetElementEventArgs e) {
            using (var form = new GenerateDeveloperModeKeyForm()) {
                var document = DomApplication.ActiveDocument;
                var editor = document == null ? null : document.ActiveEditor;
                form.ShowDialog(editor == null ? null : editor.HostControl);
            }
        }

        /// <summary>
        /// Reopens the targeted document in the advanced editor; does nothing without a target
        /// license document.
        /// </summary>
        void SwitchToAdvancedEditorClick(object sender, TargetElementEventArgs e) {
            LicenseDocument doc = GetTargetDocument(e);
            if (doc == null) {
                return;
            }
            doc.SwitchToAdvancedEditor();
        }

        /// <summary>
        /// Attaches signing keys to an error report, only when the report is interactive. For a
        /// system report, every known key is saved with Save(stream, true) under its own location
        /// path. Otherwise the user is asked once, on the first open license document: No ends the
        /// whole handler, and the other answers choose how the keys are saved and named. Any
        /// failure is written into the report instead of propagating.
        /// </summary>
        private void ExceptionManager_NeedAdditionalInfo(object sender, AdditionalInfoEventArgs e) {
            if (e.IsInteractive) {
                try {
                    // "yes" records that the question was already asked, so one dialog covers
                    // every open license document.
                    bool yes = false, asPrivate = false;
                    if (e.AdditionalInfo["SystemReport"] == "true") {
                        foreach (LicenseKey key in KeyManager.GetKnownKeys()) {
                            using (MemoryStream keystream = new MemoryStream()) {
                                key.Save(keystream, true);
                                SecurePackageFile file = new SecurePackageFile();
                                file.Path = key.Location;
                                file.Data = keystream.ToArray();
                                e.Files.Add(file);
                            }
                        }
                    }
                    else {
                        foreach (Document doc in DomApplication.Documents) {
                            LicenseDocument licenseDocument = doc as LicenseDocument;
                            if (licenseDocument != null) {
                                if (!yes) {
                                    MessageBoxEx option = new MessageBoxEx(null, "The documents you are using are protected by keys. You must provide a copy of those keys to Contoso customer service to allow them to view the documents.\r\n\r\nWould you like to include those keys in the error report?", null);
                                    option.AddButton("&Yes", DialogResult.Yes);
                                    option.AddButton("Yes, &Public Keys Only", DialogResult.OK);
                                    option.AddButton("&No", DialogResult.No);
                                    option.SetIcon(MessageBoxIcon.Question);

                                    // The Yes button sets asPrivate to false, giving ".lsk" names
                                    // and Save(stream, true); the public-only button, or any other
                                    // result, sets asPrivate to true, giving ".plsk" names and
                                    // Save(stream, false).
                                    switch (option.ShowDialog()) {
                                        case DialogResult.No:
                                            return;
                                        case DialogResult.Yes:
                                            asPrivate = false;
                                            break;
                                        default:
                                            asPrivate = true;
                                            break;
                                    }
                                    yes = true;
                                }
                                foreach (SecureLicense license in licenseDocument.LicenseFile.Licenses) {
                                    if (license.KeyName != null) {
                                        string keyName = license.KeyName + (asPrivate ? ".plsk" : ".lsk");
                                        // Several licenses can share a KeyName, so the lookup by
                                        // file name keeps each key file in the report once.
                                        if (e.Files[keyName] == null) {
                                            // Keys are looked up for the license's own file; when
                                            // none are returned, that license adds nothing to the
                                            // report.
                                            LicenseKey key = KeyManager.SelectKeys(license.LicenseFile, false);
                                            if (key != null) {
                                                using (MemoryStream keystream = new MemoryStream()) {
                                                    key.Save(keystream, !asPrivate);
                                                    SecurePackageFile file = new SecurePackageFile();
                                                    file.Path = keyName;
                                                    file.Data = keystream.ToArray();
                                                    e.Files.Add(file);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception import) {
                    // Recording the exception text keeps the report usable even when key gathering
                    // fails partway through.
                    e.AdditionalInfo["Error Gathering Keys"] = import.ToString();
                }
            }
        }

        /// <summary>
        /// Loads the bytes of a LICENSE file into the document and marks the open as successful. A
        /// LICENSEKEY file is imported into the key manager instead; the extension test is
        /// case-insensitive, so ".CLSK" also takes the restore path and everything else is
        /// imported.
        /// </summary>
        void DomApplication_Opening(object sender, FileEventArgs e) {

            if (e.Document.DocumentType.TypeId == "LICENSE") {
                using (FileStream stream = new FileStream(e.Path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    // The buffer is sized to the whole file length, and the document's Data holds
                    // the raw file bytes.
                    byte[] data = new byte[stream.Length];
                    stream.Read(data, 0, data.Length);
                    e.Success = true;
                    e.Document.Data = data;
                }
            }
            else if (e.Document.DocumentType.TypeId == "LICENSEKEY") {
                if (String.Compare(Path.GetExtension(e.Path), ".clsk", true) == 0) {
                    // The null argument and false flag are passed through to the key manager's
                    // restore routine unchanged.
                    KeyManager.RestoreKeys(e.Path, null, false);
                }
                else {
                    KeyManager.ImportKeys(e.Path);
                }
            }
        }

        /// <summary>
        /// Writes the document bytes to the target path, truncating any existing file
        /// (FileMode.Create), and reports success. Other document types are left to other handlers.
        /// </summary>
        void DomApplication_Saving(object sender, FileEventArgs e) {
            if (e.Document.DocumentType.TypeId == "LICENSE") {
                using (FileStream stream = new FileStream(e.Path, FileMode.Create, FileAccess.Write, FileShare.None)) {
                    stream.Write(e.Document.Data, 0, e.Document.Data.Length);
                    e.Success = true;
                    // When the document had no path before this save, its Name is reset to null
                    // after writing.
                    if (e.Document.Path == null) {
                        e.Document.Name = null;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when a license is selected in the target or active document.
        /// </summary>
        void PickNewKeysClick(object sender, TargetElementEventArgs e) {
            SecureLicense target = this.GetSelectedLicense(e);
            if (target != null) {
                KeyManager.PickNewKeys(target.LicenseFile);
            }
        }

        void KeyManagerClick(object sender, TargetElementEventArgs e) {
            using (KeyManagerForm form = new KeyManagerForm()) {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// The second argument true is passed straight to the key manager's signing routine.
        /// </summary>
        void SignLicenseClick(object sender, TargetElementEventArgs e) {
            SecureLicense target = this.GetSelectedLicense(e);
            if (target != null) {
                KeyManager.SignLicense(target, true);
            }
        }

        /// <summary>
        /// Maps the three-state result of the signature check to a message. NotSpecified means the
        /// license was never signed. False is split into MissingKey, where the signing keys are
        /// unavailable, and a signature that does not match. True confirms the signature. Each
        /// message names the license's KeyName.
        /// </summary>
        void CheckSignatureClick(object sender, TargetElementEventArgs e) {
            SecureLicense target = this.GetSelectedLicense(e);
            if (target == null) {
                return;
            }
            VerifySignatureResult reason;
            TriBool value = KeyManager.CheckSignature(target, out reason);
            switch (value.Value) {
                case TriBoolValue.NotSpecified:
                    MessageBoxEx.Show(DocumentEditor.ActiveHostControl, "The license has not been signed.", "Check Signature",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case TriBoolValue.False:
                    if (reason == VerifySignatureResult.MissingKey) {
                        MessageBoxEx.Show(DocumentEditor.ActiveHostControl,
                            String.Format("The license was originally signed with different keys and the signature cannot be checked.\r\n\r\nKeys: \"{0}\" \r\n  ", target.KeyName),
                            "Check Signature",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else {
                        MessageBoxEx.Show(DocumentEditor.ActiveHostControl,
                            String.Format("The license signature is NOT valid.\r\n\r\nKeys: \"{0}\" \r\n  ", target.KeyName),
                            "Check Signature",
                            MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    break;
                case TriBoolValue.True:
                    MessageBoxEx.Show(DocumentEditor.ActiveHostControl,
                        String.Format("The license signature is valid.\r\n\r\nKeys: \"{0}\" \r\n  ", target.KeyName),
                        "Check Signature",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
            }
        }

        void ShowLicensingTabClick(object sender, TargetElementEventArgs e) {
            CommandBar tab = DomApplication.CommandBars["Licensing"];
            tab.Show();
        }

        /// <summary>
        /// Uses the host's default New path for the LICENSE type, without choosing an editor.
        /// </summary>
        void AddLicenseFileClick(object sender, TargetElementEventArgs e) {
            DomApplication.New("LICENSE");
        }

        /// <summary>
        /// Creates the document with an advanced editor already attached before registering and
        /// showing it, so it does not open in the default editor.
        /// </summary>
        void AddLicenseFileAdvancedClick(object sender, TargetElementEventArgs e) {
            LicenseDocument document = new LicenseDocument(DomApplication.DocumentTypes["LICENSE"]);
            document.Editors.Add(document.CreateEditor<AdvancedLicenseDocumentEditor>());
            DomApplication.Documents.Add(document);
            document.Show();
        }

        /// <summary>
        /// Same sequence as the advanced variant but attaches the easy editor.
        /// </summary>
        void AddLicenseFileEasyClick(object sender, TargetElementEventArgs e) {
            LicenseDocument document = new LicenseDocument(DomApplication.DocumentTypes["LICENSE"]);
            document.Editors.Add(document.CreateEditor<LicenseDocumentEditor>());
            DomApplication.Documents.Add(document);
            document.Show();
        }

        /// <summary>
        /// Adds a license using the document's default settings and limits.
        /// </summary>
        void addLicense_Click(object sender, TargetElementEventArgs e) {
            LicenseDocument document = GetTargetDocument(e);
            if (document == null) {
                return;
            }
            document.AddLicense();
        }

        /// <summary>
        /// Appends a bare SecureLicense with no options or limits to the end of the file.
        /// </summary>
        void AddEmptyLicenseClick(object sender, TargetElementEventArgs e) {
            LicenseDocument document = GetTargetDocument(e);
            if (document == null) {
                return;
            }
            document.LicenseFile.Licenses.Add(new SecureLicense());
        }

        /// <summary>
        /// Builds a new license from the selected one with CreateNewLicense and appends it at the
        /// end of the list, unlike paste, which inserts after the selection.
        /// </summary>
        void AddDuplicateLicenseClick(object sender, TargetElementEventArgs e) {
            LicenseDocument document = GetTargetDocument(e);
            if (document == null || document.SelectedLicense == null) {
                return;
            }
            document.LicenseFile.Licenses.Add(document.CreateNewLicense(document.SelectedLicense, null, null));
        }
        /// <summary>
        /// Narrows the generic base-class lookup to license documents; callers treat null as
        /// "nothing to act on".
        /// </summary>
        static LicenseDocument GetTargetDocument(TargetElementEventArgs e) {
            return GetTargetDocument<LicenseDocument>(e);
        }

        void AddEdition_Click(object sender, TargetElementEventArgs e) {
            LicenseDocument document = GetTargetDocument(e);
            if (document == null) {
                return;
            }
            document.AddLicense();
        }

        /// <summary>
        /// Uses the active document, not the event target. The resource form gets the file's shared
        /// resources together with the template license, or the first license when there is no
        /// template, which requires at least one license in the file.
        /// </summary>
        void SharedResourcesClick(object sender, TargetElementEventArgs e) {
            Document doc = Document.Active;
            if (doc is LicenseDocument) {
                LicenseDocument document = doc as LicenseDocument;
                if (document.ActiveEditor != null) {
                    using (ResourceListEditorForm form = new ResourceListEditorForm(document.LicenseFile.Resources, document.LicenseFile.TemplateLicense == null ? document.LicenseFile.Licenses[0] : document.LicenseFile.TemplateLicense)) {
                        form.Title = "Shared Resources";
                        form.ShowDialog(document.ActiveEditor.HostControl);
                    }
                }
            }
        }

        /// <summary>
        /// Whether the test prompts for options comes from a stored setting.
        /// LicenseManagementException is shown to the user; the two variants below let exceptions
        /// propagate.
        /// </summary>
        public void TestLicenseClick(object sender, TargetElementEventArgs e) {
            LicenseDocument document = Document.Active as LicenseDocument;
            if (document == null) {
                return;
            }

            try {
                document.Test(Settings.LicensingEldeVan.State.PromptForTestOptions);
            }
            catch (LicenseManagementException m) {
                MessageBoxEx.ShowException(m, true);
            }
        }
        public void TestLicenseNoOptionsClick(object sender, TargetElementEventArgs e) {
            LicenseDocument document = Document.Active as LicenseDocument;
            if (document == null) {
                return;
            }

            document.Test(false);
        }
        public void TestLicenseWithOptionsClick(object sender, TargetElementEventArgs e) {
            LicenseDocument document = Document.Active as LicenseDocument;
            if (document == null) {
                return;
            }

            document.Test(true);
        }

        /// <summary>
        /// Writes the XML to a temporary path with ".xml" appended and opens it through a file URL.
        /// When the active document is not a license document nothing is written, but the URL is
        /// still opened.
        /// </summary>
        void LicenseFileAsXmlClick(object sender, TargetElementEventArgs e) {
            string newFilePath = Path.GetTempFileName() + ".xml";
            SaveActiveAsXml(newFilePath);
            Toolbox.OpenUrl("file://" + newFilePath, true);
        }

        /// <summary>
        /// Writes the XML only when the user confirms the save dialog; the filter offers .xml and
        /// .lic.
        /// </summary>
        void LicenseFileSaveAsXmlClick(object sender, TargetElementEventArgs e) {
            using (SaveFileDialog sfd = new SaveFileDialog()) {
                sfd.Title = "Save as XML";
                sfd.Filter = "XML Files (*.xml;*.lic)|*.xml;*.lic|All Files (*.*)|*.*";
                if (sfd.ShowDialog(DomApplication.MainForm) == DialogResult.OK) {
                    SaveActiveAsXml(sfd.FileName);
                }
            }
        }

        /// <summary>
        /// Writes the active license file as UTF-8 XML, overwriting the target. When keys are
        /// available, each license is decrypted first; a license that fails to decrypt is skipped
        /// and written in its current state. Without keys, every license is written as it is.
        /// </summary>
        void SaveActiveAsXml(string path) {
            Document doc = Document.Active;
            if (doc is LicenseDocument) {
                LicenseDocument lecDoc = doc as LicenseDocument;
                LicenseFile lecFile = lecDoc.LicenseFile;
                LicenseKey key = KeyManager.SelectKeys(lecFile, false);
                if (key != null) {
                    foreach (SecureLicense license in lecFile.Licenses) {
                        try {
                            key.DecryptLicense(license);
                        }
                        catch (SecureLicenseException) {
                        }
                    }
                }
                using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8)) {
                    // LicenseSaveType.None is passed to the serializer for this plain XML output.
                    writer.Write(lecFile.ToXmlString(LicenseSaveType.None));
                }
            }
        }

        /// <summary>
        /// Opens the resource editor for the selected license and titles it with the license's
        /// ToString text.
        /// </summary>
        void ResourcesClick(object sender, TargetElementEventArgs e) {
            SecureLicense target = this.GetSelectedLicense(e);
            if (target != null) {
                Document doc = Document.Active;
                using (ResourceListEditorForm form = new ResourceListEditorForm(target.Resources, target)) {
                    form.Title = String.Format("{0} Resources", target.ToString());
                    form.ShowDialog(DocumentEditor.ActiveHostControl);
                }
            }
        }

        /// <summary>
        /// With no license document active, the user is asked to open a license file and one
        /// suitable for serial unlocking is picked; otherwise the selected license is used. Both
        /// paths then require CanUnlockBySerial. GenerateSerials passes a null event, which
        /// GetSelectedLicense accepts.
        /// </summary>
        void GenerateSerialsClick(object sender, TargetElementEventArgs e) {
            SecureLicense target = null;

            if (!(Document.Active is LicenseDocument)) {
                target = this.PickLicenseForCode(0);
                // A null pick means the user declined, cancelled or picked nothing suitable;
                // PickLicenseForCode has already shown any message.
                if (target == null) {
                    return;
                }
            }
            else {
                target = GetSelectedLicense(e);
            }
            if (target != null && target.CanUnlockBySerial) {
                Document doc = Document.Active;

                using (GenerateSerialForm form = new GenerateSerialForm(target)) {
                    form.ShowDialog(DocumentEditor.ActiveHostControl);
                }
            }
            else {
                MessageBoxEx.Show("Please select a license with the Unlock By Serial option selected.", null, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Lets the user open a license file and picks a license suitable for the requested code.
        /// type 0 is a serial number, 1 an activation code, 2 an extension code, 3 a deactivation
        /// confirmation. The license must decrypt with available keys. A license without a matching
        /// capability, or any other type value, shows the "no licenses" message and returns null.
        /// </summary>
        SecureLicense PickLicenseForCode(int type) {

            SecureLicense target = PickLicense("In order to generate a serial number, activation or extension code you must first open and select a license. Would you like to open a license file now?");
            if (target == null) {
                return null;
            }

            // A license that is still encrypted cannot be inspected for its limits or options, so
            // it is rejected here.
            if (!KeyManager.DecryptLicense(target)) {
                MessageBoxEx.Show(null, "The license is still encrypted and cannot be used.", null, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }

            switch (type) {
                case 0:
                    if (target.CanUnlockBySerial) {
                        return target;
                    }
                    break;
                case 1: 
                case 3: 
                    // Types 1 and 3 both need an ActivationLimit. Type 3 accepts the first one
                    // found; type 1 also needs CanActivateByCode. Example: a license whose only
                    // ActivationLimit has CanActivateByCode false is returned for type 3 but
                    // rejected for type 1.
                    Limit[] limits = target.Limits.FindLimitsByType(typeof(ActivationLimit), true);

                    if(limits != null) {
                        foreach (Limit limit in limits) {
                            ActivationLimit al = (ActivationLimit)limit;
                            if (type == 3 || al.CanActivateByCode) {
                                return target;
                            }
                        }
                    }
                    break;
                case 2:
                    // An extension code needs at least one extendable limit that is both
                    // extendable now (CanExtend) and extendable by code (CanExtendByCode).
                    Limit[] elimits = target.Limits.FindExtendableLimits();
                    if (elimits != null) {
                        foreach (Limit limit in elimits) {
                            IExtendableLimit el = (IExtendableLimit)limit;
                            if (el.CanExtend && el.CanExtendByCode) {
                                return target;
                            }
                        }
                    }

                    break;
            }
            MessageBoxEx.Show(null, "The license file does not contain any licenses that can be unlocked with that type of code.", null);
            return null;
        }

        /// <summary>
        /// Uses the picker only when no license document is active. The license must have an
        /// ActivationLimit, found by the limits indexer, before the generation form opens.
        /// </summary>
        void GenerateActivationClick(object sender, TargetElementEventArgs e) {
            SecureLicense target;
            if (!(Document.Active is LicenseDocument)) {
                target = this.PickLicenseForCode(1);
            }
            else {
                target = GetSelectedLicense(e);
            }
            if (target != null) {
                if (target.Limits[typeof(ActivationLimit)] == null) {
                    MessageBoxEx.Show("Please select a license that contains an Activation limit.", null, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                Document doc = Document.Active;
                using (GenerateActivationForm form = new GenerateActivationForm(target)) {
                    form.ShowDialog(DocumentEditor.ActiveHostControl);
                }
            }
        }

        /// <summary>
        /// Same flow as activation code generation, but picks with type 3, which accepts any
        /// ActivationLimit regardless of CanActivateByCode.
        /// </summary>
        void CheckDeactivationConfirmationClick(object sender, TargetElementEventArgs e) {
            SecureLicense target;
            if (!(Document.Active is LicenseDocument)) {
                target = this.PickLicenseForCode(3);
            }
            else {
                target = GetSelectedLicense(e);
            }
            if (target != null) {
                if (target.Limits[typeof(ActivationLimit)] == null) {
                    MessageBoxEx.Show("Please select a license that contains an Activation limit.", null, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                Document doc = Document.Active;
                using (CheckDeactivationConfirmationForm form = new CheckDeactivationConfirmationForm(target)) {
                    form.ShowDialog(DocumentEditor.ActiveHostControl);
                }
            }
        }

        /// <summary>
        /// Picks with type 2 and then requires a limit found by the IExtendableLimit indexer before
        /// opening the extension form.
        /// </summary>
        void GenerateExtensionClick(object sender, TargetElementEventArgs e) {
            SecureLicense target;
            if (!(Document.Active is LicenseDocument)) {
                target = this.PickLicenseForCode(2);
            }
            else {
                target = GetSelectedLicense(e);
            }
            if (target != null) {
                if (target.Limits[typeof(IExtendableLimit)] == null) {
                    MessageBoxEx.Show("Please select a license that contains an Activation limit.", null, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                using (GenerateExtensionForm form = new GenerateExtensionForm(target)) {
                    form.ShowDialog(DocumentEditor.ActiveHostControl);
                }
            }
        }

        /// <summary>
        /// Checks the tool's own license first; GetLicense(false) may show UI and returns null when
        /// unlicensed. A non-null "Themes" value marks the feature as unavailable, and that value
        /// is shown as the minimum edition needed.
        /// </summary>
        void ThemeClick(object sender, TargetElementEventArgs e) {
            SecureLicense license = GetLicense(false);
            if (license == null) {
                return;
            }
            if (license.Values["Themes"] != null) {
                ShowEditionNotice(license.Values["Themes"], "create a custom theme for your license");
                return;
            }
            // The theme editor edits the whole license file of the target document.
            LicenseDocument document = GetTargetDocument(e);
            if (document != null) {
                using (ThemeEditorForm form = new ThemeEditorForm(document.LicenseFile)) {
                    form.ShowDialog(document.ActiveEditor.HostControl);
                }
            }
        }

        /// <summary>
        /// Only the event target is used; when it is not a license document nothing happens, with
        /// no fallback to the active document.
        /// </summary>
        void LicenseFilePropertiesClick(object sender, TargetElementEventArgs e) {
            LicenseDocument document = e.Target as LicenseDocument;
            if (document != null) {
                using (LicenseFilePropertiesForm form = new LicenseFilePropertiesForm(document.LicenseFile)) {
                    form.ShowDialog(document.ActiveEditor.HostControl);
                }
            }
        }

        /// <summary>
        /// Prefers the event's target document, then the active document, and returns null
        /// otherwise; a null event argument is allowed.
        /// </summary>
        SecureLicense GetSelectedLicense(TargetElementEventArgs e) {
            if (e != null && e.Target is LicenseDocument) {
                return ((LicenseDocument)e.Target).SelectedLicense;
            }
            if (Document.Active is LicenseDocument) {
                LicenseDocument document2 = Document.Active as LicenseDocument;
                return document2.SelectedLicense;
            }
            return null;
        }

        /// <summary>
        /// Recalculates input masks only for the selected license; nothing happens without a
        /// selection.
        /// </summary>
        void GenerateMasks(object sender, TargetElementEventArgs e) {
            LicenseDocument document = GetTargetDocument(e);
            if (document != null && document.SelectedLicense != null) {
                document.RecalculateMasks(document.SelectedLicense);
            }
        }

        /// <summary>
        /// Recalculates masks for every license in the target document.
        /// </summary>
        void GenerateAllMasks(object sender, TargetElementEventArgs e) {
            LicenseDocument document = GetTargetDocument(e);
            if (document != null) {
                document.RecalculateAllMasks();
            }
        }

        void LicenseProjectWizardClick(object sender, TargetElementEventArgs e) {
            this.ShowProjectWizard();
        }

        void LicenseServerWizardClick(object sender, TargetElementEventArgs e) {
            this.ShowServerWizard();
        }

        /// <summary>
        /// Requires the tool to be licensed. The comparison form gets the selected license when a
        /// license document is active, and null otherwise.
        /// </summary>
        void CompareMachineCodesClick(object sender, TargetElementEventArgs e) {
            if (GetLicense(false) == null) {
                return;
            }
            SecureLicense license = null;
            if (Document.Active is LicenseDocument) {
                license = GetSelectedLicense(e);
            }
            using (CompareMachineHashesForm form = new CompareMachineHashesForm(license)) {
                form.ShowDialog(DocumentEditor.ActiveHostControl);
            }
        }
		
		/// <summary>
		/// Runs after base lazy initialization: the limit gallery is filled first, then old keys
		/// are offered for migration, which may show a dialog.
		/// </summary>
		public override void LazyInitialize() {
            base.LazyInitialize();
            this.InitializeLimits();

            this.MigrateExistingKeys();
        }

        /// <summary>
        /// Offers once to copy signing keys from older release folders into the current key folder.
        /// The "migrated" flag is stored before any work, so a refusal or failure is never asked
        /// about again. Versions are visited newest first, skipping the current one. Answering No
        /// stops the whole migration, not just that version.
        /// </summary>
        private void MigrateExistingKeys() {
            if(Settings.LicensingEldeVan.MigratedKeys) {
                return;
            }
            Settings.LicensingEldeVan.MigratedKeys = true;
            var versions = from v in SecureLicense.ReleaseVersions orderby v descending select v;
            
            foreach(var version in versions) {
                if(version == SecureLicense.CurrentVersion) {
                    continue;
                }
                var appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // The old key folder is built from the common application data folder plus a
                // per-version subpath.
                var keyfolder = Path.Combine(appData, string.Format("ELRORA INC\\ZaltaVex\\{0}\\Keys", version));
                var newFolder = Settings.LicensingEldeVan.KeyFolder;
                if(Directory.Exists(keyfolder)) {
                    var copyfiles = new Dictionary<string, string>();
                    // Only .lsk files are considered, and files whose name already exists in the
                    // new folder are left out so nothing is overwritten.
                    foreach(var file in Directory.GetFiles(keyfolder, "*.lsk")) {
                        var newdestination = Path.Combine(newFolder, Path.GetFileName(file));
                        if(File.Exists(newdestination)) {
                            continue;
                        }
                        copyfiles[file] = newdestination;
                    }
                    // A version whose keys all exist already causes no prompt.
                    if(copyfiles.Count == 0) {
                        continue;
                    }
                    if(MessageBoxEx.Show(string.Format("Found existing {0} keys. Would you like to copy them to the new {1}.x key folder?", version, SecureLicense.CurrentVersion.Major), "Migrate Keys", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
                        return;
                    }
                    if(!Directory.Exists(newFolder)) {
                        Directory.CreateDirectory(newFolder);
                    }
                    // Each copy failure is shown on its own and the remaining files are still
                    // copied.
                    foreach(var kvp in copyfiles) {
                        try {
                            File.Copy(kvp.Key, kvp.Value);
                        }
                        catch(Exception ex) {
                            MessageBoxEx.ShowException(ex);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Runs when the component is removed. If the tool's own license is activated and its
        /// ActivationLimit allows deactivation, the user is offered a key backup and the license is
        /// deactivated. Cancelling the backup or a failed deactivation throws ApplicationException
        /// so the removal does not pass silently.
        /// </summary>
        public override void Removed() {
            base.Removed();

            SecureLicense license = GetLicense(true);
            if (license == null || !license.IsActivated) {
                return;
            }
            ActivationLimit limit = license.Limits[typeof(ActivationLimit)] as ActivationLimit;
            if (!limit.CanDeactivate) {
                return;
            }

            if (!BackupKeysOnMove()) {
                throw new ApplicationException("Canceled deactivation.");
            }
            if (!SecureLicenseManager.Deactivate(license, null, typeof(LicenseKey), null)) {
                throw new ApplicationException("Could not deactivate ZaltaVex Licensing.");
            }
        }

        /// <summary>
        /// Builds a multi-line summary of the tool's own license: type, then serial number, name
        /// and organization when present, then "Not Activated" when an ActivationLimit exists but
        /// the license is not activated. Any exception, or no license, yields the localized
        /// not-licensed string.
        /// </summary>
        public string GetLicenseInfo() {
            try {
                SecureLicense license = GetLicense(true);
                if (license != null) {
                    StringBuilder builder = new StringBuilder();
                    builder.AppendLine(license.Type);
                    if (license.SerialNumber != null) {
                        builder.AppendLine(license.SerialNumber);
                    }
                    if (license.RegistrationInfo["Name"] != null && license.RegistrationInfo["Name"].Length > 0) {
                        builder.AppendLine(license.RegistrationInfo["Name"]);
                    }
                    if (license.RegistrationInfo["Organization"] != null && license.RegistrationInfo["Organization"].Length > 0) {
                        builder.AppendLine(license.RegistrationInfo["Organization"]);
                    }
                    if (license.Limits[typeof(ActivationLimit)] != null && !license.IsActivated) {
                        builder.AppendLine("Not Activated");
                    }
                    // AppendLine leaves a line break at the end; only the last character is
                    // removed, and only when it is whitespace.
                    if (Char.IsWhiteSpace(builder[builder.Length - 1])) {
                        builder.Length--;
                    }
                    return builder.ToString();
                }
            }
            catch {
            }
            return SR.GetString("M_NotLicensed");
        }

        /// <summary>
        /// Asserts the tool's own license; silent suppresses UI during the check. A
        /// LicenseException is handed to the host. If the host handles it, the method returns null;
        /// otherwise the exception is rethrown.
        /// </summary>
        public static SecureLicense GetLicense(bool silent) {
            try {
                return LicenseKey.AssertLicense(null, silent);
            }
            catch (System.ComponentModel.LicenseException e) {
                if (!DomApplication.ProcessLicenseException(e)) {
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the Add Limit submenu and the Limits gallery from GetLimitTemplates. It relies
        /// on the "LicenseAddLimit" menu and "LimitsGallery" commands registered by InitializeMenu.
        /// Old commands are removed before new ones are added, inside BeginUpdate/EndUpdate so the
        /// UI updates once.
        /// </summary>
        public void InitializeLimits() {

            LimitTemplate[] templates = GetLimitTemplates();

            CommandMenu menu = DomApplication.Commands["LicenseAddLimit"] as CommandMenu;
            CommandGallery gallery = DomApplication.Commands["LimitsGallery"] as CommandGallery;
            menu.IsEnabled = true;

            //Remove existing limit items
            List<string> items = new List<string>();
            // Ids are collected before removal because the command collection cannot be changed
            // while it is being enumerated. Gallery items use ids ending in "#GI" with the same
            // prefix, so they are removed as well.
            foreach (Command item in DomApplication.Commands) {
                if (item.CommandId.StartsWith("LicenseAddLimit_")) {
                    items.Add(item.CommandId);
                }
            }
            DomApplication.Commands.BeginUpdate();
            foreach (string id in items) {
                DomApplication.Commands.Remove(DomApplication.Commands[id]);
            }
            //Add them back

            foreach (LimitTemplate template in templates) {
                // Templates with a Limit instance come from reflection or from a loaded custom
                // type. They are grouped as "Standard Limits" or under the custom limit's assembly
                // file name.
                if (template.Limit != null) {
                    InitializeLimit(menu, gallery, template, template.CustomLimit == null ? "Standard Limits" : Path.GetFileNameWithoutExtension(template.CustomLimit.Assembly));
                }
                else {
                    // A custom limit without a Limit instance is keyed by its settings Key, and
                    // its commands are reused when they already exist.
                    var commandId = "LicenseAddLimit_" + template.CustomLimit.Key;
                    var command = DomApplication.Commands[commandId];
                    if (command == null) {
                        command = new Command(commandId, template.CustomLimit.Name);
                    }
                    command.Tag = template;
                    var gitem = DomApplication.Commands[commandId + "#GI"] as CommandGalleryItem;
                    if (gitem == null) {
                        gitem = new CommandGalleryItem(commandId + "#GI", template.CustomLimit.Name, template.CustomLimit.Description);
                    }
                    gitem.ToolTip = template.CustomLimit.Description;
                    gitem.Tag = template;
                    if (template.Lea != null && template.Lea.ReferenceHelp != null) {
                        gitem.F1HelpTopic = template.Lea.ReferenceHelp;
                    }
                    command.Icon = (Image)Icons.GetIconAt(CommonIconIndex.CustomLimits);
                    gitem.Icon = (Image)Icons.GetIconAt(CommonIconIndex.CustomLimits);
                    gitem.Group = Path.GetFileNameWithoutExtension(template.CustomLimit.Assembly);
                    menu.Commands.Add(command);
                    gallery.Commands.Add(gitem);
                }
            }
            DomApplication.Commands.EndUpdate();
        }

        /// <summary>
        /// Adds a menu command and a gallery item for one limit type. The id combines the type's
        /// full name with the hex hash of its assembly-qualified name, so equal type names from
        /// different assemblies get different ids. When a command with that id already exists, the
        /// limit is skipped as a duplicate.
        /// </summary>
        static void InitializeLimit(CommandMenu limitsMenu, CommandGallery gallery, LimitTemplate template, string groupName) {
            var limit = template.Limit;
            // Example: a type named N.TrialLimit whose assembly-qualified name hashes to 0x1A2B
            // gives the id "LicenseAddLimit_N.TrialLimit1A2B".
            string commandId = "LicenseAddLimit_" + limit.GetType().FullName + limit.GetType().AssemblyQualifiedName.GetHashCode().ToString("X");
            var command = DomApplication.Commands[commandId];
            if (command == null) {
                command = new Command(commandId, limit.Name);
            }
            else {
                //we've already seen this guy, skip it because we don't need duplicates
                return;
            }
            // Storing the template in Tag gives click handling the limit to add without another
            // lookup.
            command.Tag = template;
            var gitem = DomApplication.Commands[commandId + "#GI"] as CommandGalleryItem;
            if (gitem == null) {
                gitem = new CommandGalleryItem(commandId + "#GI", limit.Name, limit.Description);
            }
            gitem.ToolTip = limit.Description;
            gitem.Tag = template;

            // The editor attribute supplies an optional icon and category; without them the
            // generic limits icon and the group name passed in are used.
            LimitEditorAttribute info = template.Lea;
            if (info != null && info.Icon != null) {
                command.Icon32 = (Image)info.Icon;
                command.Icon = (Image)info.Icon;
                gitem.Icon = (Image)info.Icon;
            }
            else {
                command.Icon = CommonIconIndex.Limits;
                gitem.Icon = CommonIconIndex.Limits;
            }
            if (info != null && info.Category != null) {
                gitem.Group = info.Category;
            }
            else {
                gitem.Group = groupName;
            }

            string helpAddress = null;

            Type type;
            if (info != null) {
                helpAddress = info.ReferenceHelp;
                if (info.Type != null) {
                    // When the attribute names an editor type, an editor is created with a single
                    // null constructor argument and given the limit. Its own ReferenceHelp, when
                    // set, replaces the attribute's help topic.
                    type = ZaltaVex.Licensing.v5.TypeHelper.FindType(info.Type, false, "ZaltaVex.Licensing.EldeVan.v5");
                    if (type != null) {
                        using (LimitEditor control = Activator.CreateInstance(type, new object[] { null }) as LimitEditor) {
                            if (control != null) {
                                control.Limit = limit;
                                if (control.ReferenceHelp != null) {
                                    helpAddress = control.ReferenceHelp;
                                }
                                control.Dispose();
                            }
                        }
                    }
                }
            }

            if (helpAddress != null) {
                gitem.F1HelpTopic = helpAddress;
            }
            limitsMenu.Commands.Add(command);

            gallery.Commands.Add(gitem);
        }

        /// <summary>
        /// Cache for GetLimitTemplates; null means it must be rebuilt, and OnLimitsChanged resets
        /// it.
        /// </summary>
        LimitTemplate[] _limitTemplates;
        /// <summary>
        /// Scans every assembly loaded in the domain for concrete, non-generic limit types that are
        /// not marked Browsable(false), and creates one instance of each. Each assembly's instances
        /// are sorted and wrapped in templates. Custom limits stored in settings with ShowInGallery
        /// follow at the end. The array is cached until the cache is cleared.
        /// </summary>
        public LimitTemplate[] GetLimitTemplates() {
            if (_limitTemplates == null) {

                List<LimitTemplate> templates = new List<LimitTemplate>();

                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
                    Type[] types;
                    try {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException ex) {
                        // When an assembly's types cannot all be loaded, one message is shown at
                        // most per assembly, and only if a loader exception message lacks the
                        // literal "3FFF". The partially loaded type array is used anyway.
                        foreach (Exception loader in ex.LoaderExceptions) {
                            if (loader != null && loader.Message.IndexOf("3FFF") <= -1) {
                                MessageBoxEx.ShowException(null, "Some of the registered limits could not be loaded.", ex, "RegisterLimits");
                                break;
                            }
                        }
                        //Catch this from bad 3rd party DOTNET plugins - we want to still see the valid limits
                        types = ex.Types;
                    }
                    Type limitType = typeof(Limit);
                    string limitTypeName = limitType.FullName;
                    List<Limit> limits = new List<Limit>();
                    foreach (Type type in types) {
                        // ex.Types holds nulls for types that failed to load; those are skipped
                        // here.
                        if (type != null && !type.IsAbstract && !type.IsGenericTypeDefinition) {
                            var batt = System.Attribute.GetCustomAttribute(type, typeof(BrowsableAttribute)) as BrowsableAttribute;
                            if (batt == null || batt.Browsable) {
                                // Types assignable to Limit are instantiated directly; an
                                // instantiation error is shown and the scan continues.
                                if (limitType.IsAssignableFrom(type)) {
                                    try {
                                        limits.Add(Activator.CreateInstance(type) as Limit);
                                    }
                                    catch(Exception ex) {
                                        MessageBoxEx.ShowException(ex);
                                    }
                                }
                                else {
                                    // For other types, the base chain is compared by full name
                                    // with Limit. On a name match, the matching base type is
                                    // instantiated rather than the type itself.
                                    Type baseType = type.BaseType;
                                    while (baseType != null && baseType != typeof(object)) {
                                        if (baseType.FullName == limitTypeName) {
                                            try {
                                                limits.Add(Activator.CreateInstance(baseType) as Limit);
                                            }
                                            catch (Exception ex) {
                                                MessageBoxEx.ShowException(ex);
                                            }
                                            break;
                                        }
                                        else {
                                            baseType = baseType.BaseType;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Each sorted limit is added to a new license inside a new LicenseFile before
                    // being wrapped in a template. Sorting relies on Limit's comparison.
                    LicenseFile file = new LicenseFile();
                    SecureLicense license = new SecureLicense();
                    file.Licenses.Add(license);
                    limits.Sort();
                    foreach (Limit limit in limits) {
                        license.Limits.Add(limit);
                        templates.Add(new LimitTemplate(limit));
                    }
                }
                foreach (Settings.LicensingEldeVan.CustomLimit limit in Settings.LicensingEldeVan.CustomLimits) {
                    if (limit.ShowInGallery) {
                        templates.Add(new LimitTemplate(limit));
                    }
                }
                _limitTemplates = templates.ToArray();
            }
            return _limitTemplates;
        }

        /// <summary>
        /// Registers a limit type as a custom limit in settings and rebuilds the gallery. With a
        /// null type the user picks one, and cancelling returns null. A type already registered is
        /// rejected with a message. Returns a template built from the new settings entry.
        /// </summary>
        public LimitTemplate RegisterCustomLimit(Type type) {
            if (type == null) {
                using (PickTypeForm picker = new PickTypeForm()) {
                    picker.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Custom%20Limit%20Form.html";
                    picker.BaseTypes = new string[] { typeof(Limit).FullName };
                    picker.Title = "Select Custom Limit";
                    picker.SubTitle = "Select the Type of the custom limit you would like to register.";
                    if (picker.ShowDialog() == DialogResult.OK && picker.SelectedType != null) {
                        type = picker.SelectedType;
                    }
                }
            }
            if (type == null) {
                return null;
            }
            ParsedAssemblyName name = new ParsedAssemblyName(type.Assembly.FullName);

            bool found = false;

            foreach (Settings.LicensingEldeVan.CustomLimit pclimit in Settings.LicensingEldeVan.CustomLimits) {
                if (String.Compare(pclimit.Type, type.FullName, true) == 0) {
                    // A stored assembly value without a backslash is treated as an assembly name
                    // and matched, case-insensitively, against the full or simple name. Otherwise
                    // it is treated as a path and compared with the type's load location.
                    if (pclimit.Assembly.IndexOf('\\') == -1) {
                        found = String.Compare(name.MakeFullName(), pclimit.Assembly, true) == 0 || String.Compare(name.Name, pclimit.Assembly, true) == 0;
                    }
                    else {
                        found = String.Compare(type.Assembly.Location, Path.GetFullPath(pclimit.Assembly), true) == 0;
                    }
                    if (found) {
                        break;
                    }
                }
            }
            if (found) {
                MessageBoxEx.Show("That custom limit has already been registered.", null, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }

            // Each entry is keyed by a new GUID string; name and description start as placeholders
            // and are replaced below if an instance can be created.
            Settings.LicensingEldeVan.CustomLimit limit = Settings.LicensingEldeVan.CustomLimits.Add(Guid.NewGuid().ToString());
            limit.Name = type.FullName;
            limit.Description = "[Not yet loaded]";
            limit.Type = type.FullName;
            limit.Assembly = type.Assembly.Location;
            limit.ShowInGallery = true;

            Limit actual = null;
            try {
                actual = Activator.CreateInstance(type) as Limit;
                limit.Name = actual.Name;
                limit.Description = actual.Description;
            }
            catch (Exception ex) {
                ExceptionManager.Process(ex, true);
            }

            OnLimitsChanged(EventArgs.Empty);
            return new LimitTemplate(limit);
        }

        /// <summary>
        /// Returns false when the tool is unlicensed, or when its license has a value under key. In
        /// the second case that value is shown as the minimum edition needed for task. For example,
        /// ShowServerWizard passes "servers", and any value stored there blocks the wizard.
        /// </summary>
        internal static bool ConfirmEdition(string key, string task) {
            SecureLicense license = GetLicense(false);
            if (license == null) {
                return false;
            }

            if (license == null || license.Values[key] != null) {
                ShowEditionNotice(license.Values[key], task);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Format argument {1} is the task and {0} the edition; a null task reads "perform that
        /// task".
        /// </summary>
        public static void ShowEditionNotice(string minimumEdition, string task) {
            string message = String.Format("You are not currently licensed to {1}. You will need the {0} edition or better.", minimumEdition, task == null ? "perform that task" : task);
            ShowEditionNotice(message);
        }

        internal static void ShowEditionNotice(string message) {
            using (EditionNoticeForm form = new EditionNoticeForm(message)) {
                form.ShowDialog();
            }
        }

        static void PurchaseUpgradeClick(object sender, EventArgs e) {
            LinkLabel link = sender as LinkLabel;
            SharedToolbox.OpenUrl(link.Tag as string, true);
            link.FindForm().DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Only runs when the tool is licensed; GetLicense(false) may show licensing UI first.
        /// </summary>
        public void ShowProjectWizard() {
            SecureLicense license = GetLicense(false);
            if (license == null) {
                return;
            }
            using (ProjectWizard form = new ProjectWizard()) {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Displays the server wizard. 
        /// </summary>
        public void ShowServerWizard() {
            if (!ConfirmEdition("servers", "create a license server")) {
                return;
            }
            using (ServerWizard form = new ServerWizard()) {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Passes null sender and event, so the serial flow relies on the active document or on the
        /// picker.
        /// </summary>
        public void GenerateSerials() {
            GenerateSerialsClick(null, null);
        }

               

        /// <summary>
        /// Statically displays a dialog to help the user pick a <see cref="SecureLicense"/> object.
        /// </summary>
        /// <param name="message">The message to ask the user. Pass null to prevent the dialog from showing. Passing null is rarely useful and probably on be used after the calling code before ahs asked the user the same answer.</param>
        /// <returns>Returns a <see cref="SecureLicense"/> object or <c>null</c> if the object could not be decrypted or no valid license was selected.</returns>
        public static SecureLicense PickLicense(string message) {
            // A null message skips the question; otherwise a Yes/No prompt whose answer can be
            // remembered under "M_SelectLicenseForCode". A file with one license returns it
            // directly, and an empty file returns null. With several licenses the user chooses
            // from radio buttons, and the chosen license's signature is checked before it is
            // returned. Errors are reported and give null.
            try {
                if (message == null || MessageBoxEx.Show("M_SelectLicenseForCode", message, null, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxExOptions.DoNotAskAgain) == DialogResult.Yes) {
                    LicenseFile file = null;
                    using (OpenFileDialog dialog = new OpenFileDialog()) {
                        dialog.Filter = "License Files (*.lic)|*.lic;*.xml|All Files (*.*)|*.*";
                        if (dialog.ShowDialog() != DialogResult.OK) {
                            return null;
                        }
                        file = new LicenseFile();
                        file.Load(dialog.FileName);
                    }
                    if (file.Licenses.Count == 1) {
                        return file.Licenses[0];
                    }
                    if (file.Licenses.Count == 0) {
                        return null;
                    }
                    else { //ask which one
                        MessageBoxEx options = new MessageBoxEx(null, "Which license would you like to use?", null, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        using (options) {
                            ArrayList radioButtons = new ArrayList();
                            foreach (SecureLicense license in file.Licenses) {
                                // Still-encrypted licenses have their signature checked before
                                // their ToString text is used as the radio button label.
                                if (license.IsStillEncrypted) {
                                    KeyManager.CheckSignature(license);
                                }
                                RadioButton radio = new RadioButton();
                                radio.Tag = license;
                                radio.Text = license.ToString();
                                radio.AutoSize = false;
                                radio.Width = 400;
                                options.AddCustomControl(radio);
                                radioButtons.Add(radio);
                            }
                            // OK with no radio button checked falls through to the final null
                            // return.
                            if (options.ShowDialog() == DialogResult.OK) {
                                foreach (RadioButton radio in radioButtons) {
                                    if (radio.Checked) {
                                        SecureLicense license = radio.Tag as SecureLicense;
                                        KeyManager.CheckSignature(license);
                                        return license;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (SecureLicenseException ex) {
                MessageBoxEx.Show(null, ex.Message, null, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                ExceptionManager.Process(ex, true);
            }
            catch (Exception ex) {
                ExceptionManager.Process(ex);
            }
            return null;
        }


        void RegisterZaltaVexLicensingClick(object sender, TargetElementEventArgs e) {
            RegisterZaltaVexLicensing();
        }

        /// <summary>
        /// Delegates registration of the tool's own license to the license key class and returns
        /// its result.
        /// </summary>
        internal bool RegisterZaltaVexLicensing() {
            return LicenseKey.RegisterZaltaVexLicense();
        }

        void MoveZaltaVexLicensingClick(object sender, TargetElementEventArgs e) {
            DeactivateLicense();
        }

        /// <summary>
        /// Deactivates the tool's own license so it can be moved, then quits. It refuses when there
        /// is no license, no ActivationLimit, deactivation is not allowed, or the license is not
        /// yet activated. Unsaved work triggers a prompt: Cancel stops, Yes closes all documents
        /// and stops if that fails, No continues. The backup prompt comes next; the application
        /// quits only after a successful deactivation.
        /// </summary>
        public void DeactivateLicense() {
            //The license file for the license used to unlock the licensing tools.
            SecureLicense license = GetLicense(true);

            ActivationLimit activation = license == null ? null : license.Limits[typeof(ActivationLimit)] as ActivationLimit;
            if (license == null || activation == null || !activation.CanDeactivate) {
                MessageBoxEx.Show(null, "This license cannot be transferred.", null, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            if (activation != null && !license.IsActivated) {
                MessageBoxEx.Show(null, "This license has not been activated yet.", null, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (DomApplication.Documents.IsDirty) {
                switch (MessageBoxEx.Show("M_SaveFirst", "ZaltaVex will be closed after the deactivation process is complete. Do you want to save your work before continuing?", null, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxExOptions.DoNotAskAgain)) {
                    case DialogResult.Cancel:
                        return;
                    case DialogResult.Yes:
                        if (!DomApplication.CloseAll()) {
                            return;
                        }
                        break;
                }
            }

            if (!BackupKeysOnMove()) {
                return;
            }
            if (SecureLicenseManager.Deactivate(license, null, typeof(LicenseKey), null)) {
                DomApplication.Quit();
            }
        }

        /// <summary>
        /// Offers to back up all known keys before deactivation; the answer can be remembered.
        /// Cancel returns false, and so does a failed or cancelled backup after Yes. No, or Yes
        /// followed by a successful backup and the copy notice, returns true.
        /// </summary>
        bool BackupKeysOnMove() {
            switch (MessageBoxEx.Show(DomApplication.MainForm, "M_MoveKeysBeforeTransfer", "Do you want to backup the license keys on this machine before deactivating?", null, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxExOptions.DoNotAskAgain)) {
                case DialogResult.Cancel:
                    return false;
                case DialogResult.Yes:
                    if (!KeyManager.BackupKeys(KeyManager.GetKnownKeys(), null, null)) {
                        return false;
                    }
                    MessageBoxEx.Show(DomApplication.MainForm, "M_MoveKeysCopyNotice", "You may now copy the backup file to the new machine. Make sure you register ZaltaVex Licensing on the new machine before restoring the keys.", null, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
            }
            return true;
        }

        #region IGettingStartedComponent Members

        /// <summary>
        /// The getting-started page offers the New License menu as its start command.
        /// </summary>
        IEnumerable<Command> IGettingStartedComponent.StartCommands {
            get { return new Command[] { DomApplication.Commands["FileNewLicenseFile"] }; }
        }

        IEnumerable<IGettingStartedTab> IGettingStartedComponent.Tabs {
            get {
                // Each read builds a new tab and control, fed from the getting-started feed URI
                // together with an embedded resource name.
                return new GettingStartedTab[]{ new GettingStartedTab { Name = "Licensing", Priority = 0, TabControl = new GettingStartedControl(GetFeed<LicenseComponent>(GettingStartedFeedUri, "ZaltaVex.Licensing.EldeVan.v5.GettingStartedFeed.xml")) { Dock = DockStyle.Fill, } } };
            }
        }

        int IGettingStartedComponent.Priotity {
            get { return 0; }
        }
        
        /// <summary>
        /// Shared by the getting-started tab and UpdateFeeds, so both use the same cache entry.
        /// </summary>
        static readonly Uri GettingStartedFeedUri = new Uri("http://feeds.example/feed/getting-started-licensing/rss");

        /// <summary>
        /// Opens and disposes the feed stream only to fill the feed cache; the content is not read
        /// here.
        /// </summary>
        public void UpdateFeeds() {
             using (var s = AppDom.v5.FeedCache.Instance.GetStream(GettingStartedFeedUri, false)) {
                // no-op, just to cache
            }
        }
        
        #endregion
    }
}
