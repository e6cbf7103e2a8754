/*
 * Keeps shared license settings (allowed servers, purchase URL, EULA address and version range) in
 * step across the licenses in the file, and connects the editions grid and license change events
 * to that logic. Each Update method compares each license's current value with the value recorded
 * on the template license and splits the licenses into matching and non-matching sets. When any
 * license differs, it asks the user through ShowChooseApplyEditions, then writes the new value to
 * the chosen licenses and to the template. Every Update method wraps its work in
 * Editor.BeginUpdate/EndUpdate and returns null on success or an error string for the caller to
 * show. The data-validation handler sends template-mapper edits into those methods and cancels the
 * edit when an error comes back, while the grid handlers create, validate, activate and delete
 * editions, keeping the editions collection, the file's license list and attached licenses
 * consistent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Shared;
using ZaltaVex;
using ZaltaVex.AppDom;
using ZaltaVex.Licensing;
using Infragistics.Win.UltraWinGrid;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinTabControl;


namespace ZaltaVex.Licensing.EldeVan.v5
{
	public partial class SimpleLicenseEditorControl : BaseEditorControl
    {
        #region Public Interface

        /// <summary>
        /// Returns null when the change is applied, skipped or unchanged, and
        /// "E_NoProductEditionsToChange" when licenses differ and the user's choice leaves nothing
        /// to update. The recorded value is a '|'-joined list: with "a|b" stored, a license whose
        /// server limits hold exactly a then b matches, while b then a, or a single server, is a
        /// non-match because count and order are compared index by index.
        /// </summary>
        protected string UpdateServers(string list)
        {
            // A call made while an update is already in progress does nothing and reports no
            // error, so edits raised by this method's own writes cannot re-enter it.
            if (base.Editor.IsUpdating)
                return null;

            base.Editor.BeginUpdate();

            try
            {

                // matches collects licenses whose server limits all equal the old recorded list;
                // nomatches collects the rest.
                SecureLicenseCollection matches = new SecureLicenseCollection();
                SecureLicenseCollection nomatches = new SecureLicenseCollection();
                string[] oldlist = null;

                string oldvalue = this.TemplateLicense.EditorState["Servers"];

                if (list == oldvalue)
                    return null; // no change

                // A null recorded value means no servers were set, so only licenses whose server
                // limits are all empty count as matching.
                if (oldvalue != null)
                    oldlist = oldvalue.Split('|');

                foreach (SecureLicense lic in this.LicenseFile.Licenses)
                {

                    // Licenses without any server limit go into neither set and are never
                    // rewritten.
                    Limit[] limits = lic.Limits.FindLimitsByType(typeof(IServerLimit), true);

                    if (limits == null || limits.Length == 0)
                        continue;

                    bool nomatch = false;

                    foreach (IServerLimit l in limits)
                    {
                        if (oldlist == null)
                        {
                            if (l.Servers.Count == 0)
                                continue;
                            nomatch = true;
                            break;
                        }

                        if (l.Servers.Count != oldlist.Length)
                        {
                            nomatch = true;
                            break;
                        }

                        for (int i = 0; i < oldlist.Length; i++)
                            if (l.Servers[i].ToString() != oldlist[i])
                            {
                                nomatch = true;
                                break;
                            }

                        // The break inside the index loop only leaves that loop; this one leaves
                        // the loop over limits.
                        if (nomatch)
                            break;
                    }

                    if (nomatch)
                        nomatches.Add(lic);
                    else
                        matches.Add(lic);
                }

                // if the only item in the nomatch list is the register license, place it in the match

                if (nomatches.Count == 1 && nomatches[0] == _registerLicense)
                {
                    matches.Add(_registerLicense);
                    nomatches.Clear();
                }

                // if there are any no-matches, we need to give options to update just the
                // one template, all of them or edit matching licenses.

                if (nomatches.Count > 0)
                    matches = ShowChooseApplyEditions(matches, nomatches);

                // if the user only wants to change the license being edited, update
                // only it

                UriCollection urilist = new UriCollection();

                // The new text is parsed into URIs and rebuilt with GetList, so the value recorded
                // on the template is the rebuilt form rather than the raw input; a null list
                // leaves urilist empty, which clears the servers below.
                if (list != null) {
                    urilist.AddRange(UriCollection.FromList(list));
                    list = urilist.GetList();
                }

               // When all licenses matched, the value is recorded even if no license had a server
               // limit, in which case the method returns below without touching any limit.
               if (nomatches.Count == 0 || (matches != null && matches.Count > 0))
                    this.TemplateLicense.EditorState["Servers"] = list;

                if (matches == null || matches.Count == 0)
                    return nomatches.Count > 0 ? "E_NoProductEditionsToChange" : null;

                // The template license is added last so its limits are rewritten together with the
                // chosen licenses.
                matches.Add(this.TemplateLicense);

                foreach (SecureLicense lic in matches)
                {
                    foreach (IServerLimit limit in lic.Limits.FindLimitsByType(typeof(IServerLimit), true))
                    {
                        // Clearing and then adding replaces the whole list on every server limit
                        // of each license, not just the first one.
                        limit.Servers.Clear();
                        limit.Servers.AddRange(urilist);
                    }
                }

                return null;

            }
            finally
            {
                // EndUpdate runs on every exit after BeginUpdate, including the early "no change"
                // return and any exception, which this method lets propagate.
                base.Editor.EndUpdate();
            }
        }


        /// <summary>
        /// Works like UpdateServers for the single purchase URL recorded under "PurchaseUrl", but
        /// skips template licenses, returns exception messages as the error string, and records the
        /// new URL only after the licenses are written.
        /// </summary>
        protected string UpdatePurchaseUrl(string url)
        {
            if (base.Editor.IsUpdating)
                return null;

            base.Editor.BeginUpdate();

            try
            {

                // Validation runs before any license is inspected, and any exception it raises is
                // returned as the message by the catch below, leaving everything unchanged.
                SharedToolbox.ValidateUrl(url, true);

                SecureLicenseCollection matches = new SecureLicenseCollection();
                SecureLicenseCollection nomatches = new SecureLicenseCollection();

                string oldvalue = this.TemplateLicense.EditorState["PurchaseUrl"];

                foreach (SecureLicense lic in this.LicenseFile.Licenses)
                {

                    // Template licenses are skipped here; the edited template is added back
                    // explicitly before writing.
                    if (lic.IsTemplate)
                        continue;

                    Limit[] limits = lic.Limits.FindLimitsByType(typeof(IPurchaseLimit), true);

                    if (limits == null || limits.Length == 0)
                        continue;

                    bool nomatch = false;

                    foreach (IPurchaseLimit l in limits)
                    {
                        // With no recorded URL, a license matches only if every purchase limit
                        // also has no URL; when a URL is recorded, each limit must have one whose
                        // string form equals it.
                        if (oldvalue == null)
                        {
                            if (l.PurchaseUrl == null)
                                continue;
                            nomatch = true;
                            break;
                        }

                        if (l.PurchaseUrl == null)
                        {
                            nomatch = true;
                            break;
                        }

                        if (l.PurchaseUrl.ToString() != oldvalue)
                        {
                            nomatch = true;
                            break;
                        }
                    }

                    if (nomatch)
                        nomatches.Add(lic);
                    else
                        matches.Add(lic);
                }

                // if the only item in the nomatch list is the register license, place it in the match

                if (nomatches.Count == 1 && nomatches[0] == _registerLicense)
                {
                    nomatches.Clear();
                    matches.Add(_registerLicense);
                }

                // if there are any no-matches, we need to give options to update just the
                // one template, all of them or edit matching licenses.

                if (nomatches.Count > 0)
                    matches = ShowChooseApplyEditions(matches, nomatches);

                // if the user only wants to change the license being edited, update
                // only it

                if (matches == null)
                    return nomatches.Count > 0 ? "E_NoProductEditionsToChange" : null;

                // Unlike UpdateServers, an empty but non-null result from the user's choice still
                // writes the template here.
                matches.Add(this.TemplateLicense);

                foreach (SecureLicense lic in matches)
                {
                    foreach (IPurchaseLimit limit in lic.Limits.FindLimitsByType(typeof(IPurchaseLimit), true))
                    {
                        limit.PurchaseUrl = url;
                    }
                }

                // Recorded only after the write loop, so an exception part way through leaves the
                // old recorded value in place.
                this.TemplateLicense.EditorState["PurchaseUrl"] = url;

                return null;

            }
			catch (Exception e) {
				return e.Message;
			}
            finally
            {
                base.Editor.EndUpdate();
            }
        }

        /// <summary>
        /// Synchronizes EulaAddress, a property of the license itself rather than a limit, so every
        /// non-template license lands in one of the two sets and the old value comes from the
        /// template's EulaAddress instead of its editor state.
        /// </summary>
        protected string UpdateEulaUrl(string url)
        {
            if (base.Editor.IsUpdating)
                return null;

            base.Editor.BeginUpdate();

            try
            {

                SharedToolbox.ValidateUrl(url, true);

                SecureLicenseCollection matches = new SecureLicenseCollection();
                SecureLicenseCollection nomatches = new SecureLicenseCollection();

                string oldvalue = this.TemplateLicense.EulaAddress;

                foreach (SecureLicense lic in this.LicenseFile.Licenses)
                {

                    if (lic.IsTemplate)
                        continue;

                    // Null on both sides counts as a match; null on one side only, or differing
                    // string forms, is a non-match. There is no register-license exception here,
                    // so a differing register license alone still prompts the user.
                    if (oldvalue == null)
                    {
                        if (lic.EulaAddress == null)
                            matches.Add(lic);
                        else
                            nomatches.Add(lic);
                    }
                    else if (lic.EulaAddress == null)
                        nomatches.Add(lic);
                    else if (lic.EulaAddress.ToString() != oldvalue)
                        nomatches.Add(lic);
                    else
                        matches.Add(lic);
                }

                // if there are any no-matches, we need to give options to update just the
                // one template, all of them or edit matching licenses.

                if (nomatches.Count > 0)
                    matches = ShowChooseApplyEditions(matches, nomatches);

                // if the user only wants to change the license being edited, update
                // only it

                if (matches == null)
                    return nomatches.Count > 0 ? "E_NoProductEditionsToChange" : null;

                matches.Add(this.TemplateLicense);

                foreach (SecureLicense lic in matches)
                {
                    lic.EulaAddress = url;
                }

                return null;

            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                base.Editor.EndUpdate();
            }
        }

        /// <summary>
        /// Sets Minimum and Maximum on each chosen license's VersionLimit, creating the limit where
        /// it is missing, and records both bounds on the template.
        /// </summary>
        protected string UpdateVersion(string min, string max)
        {
            if (base.Editor.IsUpdating)
                return null;

            base.Editor.BeginUpdate();

            try
            {
                // A null bound becomes 0.0; a string the Version constructor rejects, such as "1"
                // or "abc", throws, and the catch returns its message before anything is changed.
                Version von = new Version(min ?? "0.0");
                Version vonthis = new Version(max ?? "0.0");


                string oldmin = this.TemplateLicense.EditorState["MinimumVersion"];
                string oldmax = this.TemplateLicense.EditorState["MaximumVersion"];

                SecureLicenseCollection matches = new SecureLicenseCollection();
                SecureLicenseCollection nomatches = new SecureLicenseCollection();

                foreach (SecureLicense lic in this.LicenseFile.Licenses)
                {

                    if (lic.IsTemplate)
                        continue;

                    // With no minimum recorded yet, every non-template license is treated as
                    // matching, so the first version range goes to all of them without a prompt.
                    if (oldmin == null)
                    {
                        matches.Add(lic);
                        continue;
                    }

                    VersionLimit vl = (lic.Limits.FindLimitByType(typeof(VersionLimit), false) as VersionLimit);

                    // A license matches only if its limit's bounds print exactly as the recorded
                    // strings. For example, recorded "1.0" and "2.5" match limits 1.0 and 2.5, but
                    // a limit of 1.0.0 would not match "1.0".
                    if (vl == null)
                        nomatches.Add(lic);
                    else if (vl.Minimum.ToString() != oldmin || vl.Maximum.ToString() != oldmax)
                        nomatches.Add(lic);
                    else
                        matches.Add(lic);
                }

                // if there are any no-matches, we need to give options to update just the
                // one template, all of them or edit matching licenses.

                if (nomatches.Count > 0)
                    matches = ShowChooseApplyEditions(matches, nomatches);

                // if the user only wants to change the license being edited, update
                // only it

                if (matches == null)
                    return nomatches.Count > 0 ? "E_NoProductEditionsToChange" : null;

                matches.Add(this.TemplateLicense);

                foreach (SecureLicense lic in matches)
                {
                    VersionLimit vl = (lic.Limits.FindLimitByType(typeof(VersionLimit), false) as VersionLimit);

                    if (vl == null)
                    {
                        // Missing limits are created through the document's CreateDefaultLimit so
                        // they start from its defaults before both bounds are overwritten.
                        vl = ((LicenseDocument)base.Document).CreateDefaultLimit(new VersionLimit()) as VersionLimit;
                        lic.Limits.Add(vl);
                    }

                    vl.Minimum = von;
                    vl.Maximum = vonthis;

                }

                // Stored through Version.ToString so the next comparison sees the same text the
                // limits produce.
                this.TemplateLicense.EditorState["MinimumVersion"] = von.ToString();
                this.TemplateLicense.EditorState["MaximumVersion"] = vonthis.ToString();

                return null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                base.Editor.EndUpdate();
            }
        }

        /// <summary>
        /// Opens the URI list editor with the recorded server list and the http and https schemes.
        /// Returns true when the dialog is cancelled and false after applying, passing any error
        /// from UpdateServers to ShowError.
        /// </summary>
        protected bool EditServers(Control requestingControl)
        {


            using (UriCollectionEditor e = new UriCollectionEditor(this.LicenseFile,
                this.TemplateLicense.EditorState["Servers"], new string[] {"http","https"}))
            {

                if (e.ShowDialog(this) != DialogResult.OK)
                    return true;

                string list = e.GetList();

                string error = this.UpdateServers(list);

                this.ShowError(requestingControl, error);

                return false;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Opens the help page for the selected tab, or the general editor page when no tab is
        /// selected; a selected tab that matches none of the six known pages opens nothing, yet
        /// true is still returned.
        /// </summary>
        public override bool ShowContextHelp()
        {
            if (this._tabs.SelectedTab != null)
            {
                if (this._tabs.SelectedTab.TabPage == this._basicOptionsPage)
                    DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/UI/Easy%20License%20Editor%20-%20Basic%20Options.html", 
                        this.Editor);
                else if (this._tabs.SelectedTab.TabPage == this._hardwareLockingPage)
                    DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/UI/Easy%20License%20Editor%20-%20Hardware%20Locking%20Tab.html",
                        this.Editor);
                else if (this._tabs.SelectedTab.TabPage == this._registrationPage)
                    DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/UI/Easy%20License%20Editor%20-%20Registration%20Tab.html",
                        this.Editor);
                else if (this._tabs.SelectedTab.TabPage == this._licenseServerPage)
                    DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/UI/Easy%20License%20Editor%20-%20Remote%20Monitoring%20Tab.html",
                        this.Editor);
                else if (this._tabs.SelectedTab.TabPage == this._trialPage)
                    DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/UI/Easy%20License%20Editor%20-%20Trial%20Evaluation%20Tab.html",
                        this.Editor);
                else if (this._tabs.SelectedTab.TabPage == this._useTimeLimitPage)
                    DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/UI/Easy%20License%20Editor%20-%20Use%20and%20Time%20Limits%20Tab.html",
                        this.Editor);
            }
            else
                DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/UI/Easy%20License%20Editor.html",
                    this.Editor);


            return true;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Marks the editor dirty for any change from an attached license, then updates masks when
        /// the prefix or a mask-related limit changes.
        /// </summary>
        void License_Changed(object sender, ChangeEventArgs e)
        {

            this.Editor.IsDirty = true;
            Element[] stack = e.BubbleStack.ToArray();

            SecureLicense lic = sender as SecureLicense;

            if (lic == null)
                return;

            switch (e.Name)
            {
                case "Prefix":

                    // The ID is regenerated only for a license not yet issued, and only when the
                    // bubble stack holds exactly two elements.
                    if (e.BubbleStack.Count == 2 && lic.IsNew)
                        this.LicenseDocument.GenerateLicenseId(lic);

                    // A prefix change is pushed to the serial number mask of registration limits
                    // and to the code masks of extendable and activation limits.
                    this.ApplyChange(typeof(RegistrationLimit), new ChangeInstruction("SerialNumberMask"));
                    this.ApplyChange(typeof(IExtendableLimit), new ChangeInstruction("CodeMask"));
                    this.ApplyChange(typeof(ActivationLimit), new ChangeInstruction("CodeMask"));
                    break;

                case "Colors":
                    break;	// no need to do anything but update

                case "Limits":

                    // Adding or removing one of these limit kinds reapplies the same three mask
                    // updates as a prefix change.
                    Limit l = e.CollectionItem as Limit;

                    if (l != null && l is IExtendableLimit ||
                        l is ActivationLimit || l is RegistrationLimit)
                    {
                        this.ApplyChange(typeof(RegistrationLimit), new ChangeInstruction("SerialNumberMask"));
                        this.ApplyChange(typeof(IExtendableLimit), new ChangeInstruction("CodeMask"));
                        this.ApplyChange(typeof(ActivationLimit), new ChangeInstruction("CodeMask"));
                    }
                    break;
            }


        }

        /// <summary>
        /// Keeps the editions grid in step with the file's license list.
        /// </summary>
        void LicenseFile_Changed(object sender, ChangeEventArgs e)
        {
            switch (e.Name)
            {
                case "Licenses":

                    SecureLicense lic = e.CollectionItem as SecureLicense;

                    switch (e.CollectionAction)
                    {
                        case CollectionChangeAction.Add:

                            // Returns early when the editions collection already holds the
                            // license, so it is not attached or reloaded twice.
                            if (_editionsCollection.Contains(lic))
                                return;

                            this.AttachLicense(lic);

                            // After reloading, the new license's row is activated and its first
                            // cell put into edit mode.
                            this.LoadEditions();

                            int i = _editionsCollection.IndexOf(lic);

                            _editionsList.Rows[i].Activate();

                            if (_editionsList.ActiveRow != null)
                            {
                                _editionsList.ActiveRow.Cells[0].Activate();
                                _editionsList.PerformAction(UltraGridAction.EnterEditMode);
                            }

                            break;

                        case CollectionChangeAction.Remove:

                            // Removal drops the row from the editions collection and detaches the
                            // license; the grid's delete button reaches this path by removing the
                            // license from the file.
                            if (_editionsCollection.Contains(e.CollectionItem))
                                _editionsCollection.Remove(e.CollectionItem);
                            this.DetachLicense(e.CollectionItem as SecureLicense);
                            break;

                    }

                    break;
            }


        }

        /// <summary>
        /// Errors raised by the template mapper are shown next to the control that produced them.
        /// </summary>
        void _templateMapper_DataError(object sender, DataEventArgs e)
        {
            this.ShowError(e.Control, e.Error);
        }

        void _templateMapper_DataValidation(object sender, DataEventArgs e)
        {

            // Validation is skipped while the editor is closing, so no prompts or updates run
            // then.
            if (this.Editor.IsClosing)
                return;

            switch (e.Property)
            {
                case "EulaAddress":

                    string address = e.Value as string;

                    // The URL is checked here before UpdateEulaUrl; an exception from this call
                    // leaves the handler directly instead of becoming e.Error.
                    SharedToolbox.ValidateUrl(address, true);

                    e.Error = this.UpdateEulaUrl(address);
                    e.Cancel = e.Error != null;
                    break;

                case "EditorState":

                    switch (e.Key)
                    {
                        case "Servers":

                            string list = e.Value as string;

                            e.Error = this.UpdateServers(list);
                            e.Cancel = e.Error != null;
                            break;

                        case "PurchaseUrl":

                            address = e.Value as string;

                            SharedToolbox.ValidateUrl(address, true);

                            e.Error = this.UpdatePurchaseUrl(address);
                            e.Cancel = e.Error != null;
                            break;

                        case "MinimumVersion":

                            // Each bound is sent with the other bound's recorded value, so both
                            // limits are rewritten as a pair.
                            e.Error = this.UpdateVersion(e.Value as string, this.TemplateLicense.EditorState["MaximumVersion"]);
                            e.Cancel = e.Error != null;
                            break;

                        case "MaximumVersion":

                            e.Error = this.UpdateVersion(this.TemplateLicense.EditorState["MinimumVersion"], e.Value as string);
                            e.Cancel = e.Error != null;
                            break;
                    }

                    break;

                case "LicenseFile.SuperFormTheme.Properties":

                    switch (e.Key)
                    {
                        case "CompanyUrl":

                            // CompanyUrl is only validated. The caught exception is stored in
                            // e.Error, and unlike the other cases Cancel is not set.
                            try
                            {
                                SharedToolbox.ValidateUrl(e.Value as string, true);
                            }
                            catch (Exception ee)
                            {
                                e.Error = ee;
                            }
                            break;
                    }

                    break;

            }
        }

        /// <summary>
        /// Sets the add-row prompt, a delete column, the caption of the second column and the font
        /// of the serial number prefix column.
        /// </summary>
        void _editionsList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {

            UltraGridLayout layout = e.Layout;

            _editionsList.DisplayLayout.Override.TemplateAddRowPrompt = "New Edition...";

            UltraGridBand band = layout.Bands[0];

            Toolbox.AddDeleteColumn(e.Layout, false);

            band.Columns[1].Header.Caption = "Serial Number\\Code Prefix";

            UltraGridColumn c = e.Layout.Bands[0].Columns[KEY_SERIALNUMBERPREFIX];

            // The prefix column takes its font family from GetFont but uses a fixed 10-point size.
            c.CellAppearance.FontData.Name = this.GetFont(Elrora.Shared.SizeableFontSize.Medium, true, false).FontFamily.Name;
            c.CellAppearance.FontData.SizeInPoints = 10;

        }

        void _editionsList_InitializeRow(object sender, InitializeRowEventArgs e)
        {

            // The register license is resolved first because it decides below whether the row gets
            // a delete button.
            this.ResolveRegisterLicense();

            SecureLicense product = this._editionsCollection.GetRealObject(e.Row.ListObject) as SecureLicense;

            bool notnew = !this._editionsCollection.IsNew(e.Row.ListObject);

            // Only saved editions other than the register license get an active delete cell; new
            // rows and the register license keep the default cell.
            if (product != null && notnew && product != _registerLicense)
            {

                UltraGridCell cell = e.Row.Cells["Delete"];

                cell.Activation = Activation.ActivateOnly;
                cell.IgnoreRowColActivation = true;

                cell.Appearance.Image = Icons.GetIconAt(CommonIconIndex.TableRowDeleteHot);

                cell.ButtonAppearance.Image = Icons.GetIconAt(CommonIconIndex.TableRowDeleteHot);

            }

        }

        /// <summary>
        /// Creates the new edition from the template license, attaches it, and sets Handled so the
        /// mapper uses this instance.
        /// </summary>
        void _editionsCollection_BeforeAddNew(object sender, CollectionMapperEventArgs e)
        {
            SecureLicense l = this.LicenseDocument.CreateNewLicense(this.TemplateLicense, null, null);

            this.AttachLicense(l);

            e.Instance = l;
            e.Handled = true;
        }

        /// <summary>
        /// Once the new row is committed, the license joins the file if it is not there yet.
        /// InitializeRow is then run again for its row so the delete button is set up now that the
        /// row is no longer new.
        /// </summary>
        void _editionsCollection_AfterAddNew(object sender, CollectionMapperEventArgs e)
        {
            SecureLicense lic = e.Instance as SecureLicense;

            if (!this.LicenseFile.Licenses.Contains(lic))
                this.LicenseFile.Licenses.Add(lic);

            foreach (UltraGridRow row in this._editionsList.Rows)
            {
                if (row.ListObject == lic)
                {
                    this._editionsList_InitializeRow(this._editionsList, new InitializeRowEventArgs(row, true));
                }
            }
        }

        /// <summary>
        /// Changing the prefix of a license that is not new needs a Yes from the user; No cancels
        /// the edit.
        /// </summary>
        void _editionsCollection_BeforeEdit(object sender, CollectionMapperEventArgs e)
        {

            SecureLicense parentWindow = e.RootInstance as SecureLicense;

            SerialNumberInfo i = e.Instance as SerialNumberInfo;

            if (i != null)
            {
                switch (e.Property)
                {

                    case KEY_SERIALNUMBERPREFIX:

                        if (!parentWindow.IsNew)
                            if (MessageBoxEx.Show(this, "The serial number prefix should not be modified on licenses that have been given to a customer. Any existing serial numbers will no longer be usable with this license.\r\n\r\nAre you sure you want to modify the prefix?", null,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                e.Cancel = true;

                        break;
                }

            }

        }

        /// <summary>
        /// Checks a prefix edit in order: missing, whitespace, duplicate, then format consistency.
        /// Hints are advisory, while CancelReason rejects the value.
        /// </summary>
        void _editionsCollection_Validate(object sender, CollectionMapperEventArgs e)
        {

            SecureLicense parentWindow = e.RootInstance as SecureLicense;

            this.ResolveRegisterLicense();

            switch (e.Property)
            {
                case KEY_SERIALNUMBERPREFIX:
                    // A null prefix passes without a hint only for the register license.
                    if (e.Value == null && parentWindow != this._registerLicense)
                        e.Hint = "Product editions should have a serial number prefix.";
                    else if (e.Value != null && ((string)e.Value).IndexOfAny(new char[] { ' ', '\t' }) > -1)
                        e.CancelReason = "Prefixes cannot contain whitespace.";
                    else if (e.Value != null)
                    {
                        // Duplicates are compared without regard to case, so "ABC" and "abc"
                        // collide.
                        foreach (SecureLicense l in this.LicenseFile.Licenses)
                        {
                            if (l != parentWindow &&
                                string.Compare(l.SerialNumberInfo.Prefix, e.Value as string, true) == 0)
                            {
                                e.Hint = "Serial number prefixes should be unique for each license file.";
                                break;
                            }
                        }

                        // This runs after the duplicate check, so a format hint replaces any
                        // duplicate hint, and consistent prefixes clear the collection's errors.
                        if (!this.LicenseDocument.CheckAllPrefixes(parentWindow, e.Value as string))
                            e.Hint = "Serial number prefixes should be the same length and format so that the registration form can prompt the user with a friendly mask instead of a blank field.";
                        else
                            this._editionsCollection.ClearErrors();
                    }
                    break;
            }

        }

        /// <summary>
        /// Delete removes the license from the file after confirmation; LicenseFile_Changed then
        /// removes its row and detaches it.
        /// </summary>
        void _editionsList_ClickCellButton(object sender, CellEventArgs e)
        {

            switch (e.Cell.Column.Key)
            {
                case "Delete":

                    if (ConfirmRemove("Edition", "the edition"))
                    {
                        SecureLicense lic =
                            this._editionsCollection.GetRealObject(e.Cell.Row.ListObject) as SecureLicense;

                        this.LicenseFile.Licenses.Remove(lic);
                    }
                    break;
            }

        }

        /// <summary>
        /// A cancelled new row detaches the license that BeforeAddNew attached.
        /// </summary>
        void _editionsCollection_CancelEdit(object sender, CollectionMapperEventArgs e)
        {
            if (e.IsNew)
                this.DetachLicense(e.RootInstance as SecureLicense);
        }

        /// <summary>
        /// Passes the active row's license to the editor as SelectedLicense, or null when no row is
        /// active.
        /// </summary>
        void _editionsList_AfterRowActivate(object sender, EventArgs e)
        {

            SecureLicense license = null;

            if (this._editionsList.ActiveRow != null)
                license = this._editionsCollection.GetRealObject(this._editionsList.ActiveRow.ListObject) as SecureLicense;

            ((LicenseDocumentEditor)(base.Editor)).SelectedLicense = license;

            // Every prefix is checked again on each row change, and errors are cleared once all
            // prefixes are consistent.
            if (this.LicenseDocument.CheckAllPrefixes())
                this._editionsCollection.ClearErrors();

        }

		/// <summary>
		/// Both options call SetLicenseStyle with true as the second argument and differ only in
		/// the first.
		/// </summary>
		void _unlockBySerialOption_Click(object sender, EventArgs e) {
			SetLicenseStyle(true, true);
		}

		void _issueLicenseUnlockedOption_Click(object sender, EventArgs e) {
			SetLicenseStyle(false, true);
		}


        #endregion
    }

}
