using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <summary>
	/// Represents a textbox that can browse for licres://, http://, and file:// URIs.  Pre-existing resources in a license are displayed in a drop down list.
	/// Browsing for a file will add it as a resource to the license.
	/// </summary>
	public class ResourceTextBox : OfficeComboBox
	{
		private SecureLicense _license;

		/// <summary>
		/// Creates a new <see cref="ResourceTextBox"/>.
		/// </summary>
		public ResourceTextBox()
		{
			// Every button added on either side is styled, including buttons added in the
			// designer.
			ButtonsLeft.ItemAdding += ButtonsAdding;
			ButtonsRight.ItemAdding += ButtonsAdding;
			IsResource = true;
		}

		/// <summary>
		/// Gets or sets the license to edit the resources from.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public SecureLicense License
		{
			// An explicitly set license wins; otherwise the owning limit's license is used, or
			// null.
			get => _license ?? Limit?.License;
			set => _license = value;
		}

		/// <summary>
		/// Gets or sets the limit that owns this control if contained within the editor.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Limit Limit { get; set; }

		/// <summary>
		/// Gets or sets whether this control is editing a resource (licres://) or a url.  Default is <see langword="true"/>.
		/// </summary>
		[DefaultValue(true)]
		public bool IsResource { get; set; }

		/// <summary>
		/// Gets or sets whether this control is editing an image.  Default is <see langword="false"/>.
		/// </summary>
		[DefaultValue(false)]
		public bool IsImage { get; set; }

		/// <summary>
		/// Gets or sets whether this control is editing a single-address URI.
		/// Default is <see langword="false"/>.
		/// </summary>
		[DefaultValue(false)]
		public bool IsSingleAddress { get; set; }

		/// <summary>
		/// Gets or sets the "friendly" name of the resource to display in dialogs.
		/// </summary>
		public string ResourceName { get; set; }

		/// <summary>
		/// Gets the full address of the selected item, or the text typed if nothing was selected.
		/// </summary>
		[Browsable(false)]
		public string Address
		{
			get
			{
				// A selected item yields its DataValue, or "" when that is not a string.
				if (SelectedItem != null)
					return SelectedItem.DataValue as string ?? "";
				return Text;
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			if (DesignMode) return;
			if (ButtonsLeft.Count > 0) return;	// Buttons have already been added

			// Only ButtonsLeft is checked, so buttons already placed there in the designer
			// suppress these three.
			AddButtons();
		}

		protected override void OnBeforeDropDown(CancelEventArgs args)
		{
			base.OnBeforeDropDown(args);

			// The list is rebuilt on each drop-down: the license's own resources first, then the
			// license file's.
			Items.Clear();
			if (License != null)
			{
				foreach (LicenseResource res in License.Resources)
					AddResource(res, false);

				if (License.LicenseFile != null)
					foreach (LicenseResource res in License.LicenseFile.Resources)
						AddResource(res, true);
			}
		}

		private void AddResource(LicenseResource resource, bool licenseFile)
		{
			var item = Items.Add("licres://license" + (licenseFile ? "file" : "") + "/" + resource.Name);
			item.Tag = resource;
			item.Appearance.Image = ResolveListImage(item.DataValue as string);
		}

		protected override void OnEditorButtonClick(EditorButtonEventArgs e)
		{
			base.OnEditorButtonClick(e);

			switch (e.Button.Key)
			{
				case "Edit": EditResourceAddress(); break;
				case "Preview":
					// The wait cursor covers form construction and is reset before the modal
					// dialog opens.
					Cursor = Cursors.WaitCursor;
					using (var f = new ResourcePreviewForm(License, Address))
					{
						Cursor = Cursors.Default;
						f.ShowDialog(this);
					}
					break;
				case "Browse": BrowseForResource(); break;
			}
		}

		protected override void OnValueChanged(EventArgs args)
		{
			base.OnValueChanged(args);
			Appearance.Image = ResolveListImage(Address);
		}

		private static void ApplyDefaultImageAppearance(EditorButton btn)
		{
			btn.Appearance.ImageHAlign = HAlign.Center;
			btn.Appearance.ImageVAlign = VAlign.Middle;
			btn.Width = 24;
		}

		private void AddButtons()
		{
			EditorButton button;

			ButtonsLeft.Add((button = new EditorButton("Edit")));
			button.Appearance.Image = Icons.GetIconAt(CommonIconIndex.ChooseFonts);

			ButtonsLeft.Add((button = new EditorButton("Preview")));
			button.Appearance.Image = Icons.GetIconAt(CommonIconIndex.ImagePreview);

			ButtonsLeft.Add((button = new EditorButton("Browse")));
			button.Appearance.Image = Icons.GetIconAt(CommonIconIndex.Folder);
		}

		private Image ResolveListImage(string address)
		{
			if (address == null || address.Length == 0) return null;

			// Prefixes are matched case-insensitively, so "https" takes the "http" icon. licres
			// and other schemes fall through to the image or page icon.
			if (address.StartsWith("http", StringComparison.OrdinalIgnoreCase))
				return Icons.GetIconAt(CommonIconIndex.WebCompCat);
			else if (address.StartsWith("asmres", StringComparison.OrdinalIgnoreCase))
				return Icons.GetIconAt(CommonIconIndex.Assembly);
			else if (address.StartsWith("file", StringComparison.OrdinalIgnoreCase))
				return Icons.GetIconAt(CommonIconIndex.UNCFolder);
			else
				return Icons.GetIconAt(IsImage ? CommonIconIndex.ImageList : CommonIconIndex.Page);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);

			// Double-clicks on the inner text box are routed to the same handler as those on the
			// control itself.
			if (e.Control is TextBox itemTextBox)
				itemTextBox.DoubleClick += (o, de) => HandleDoubleClick();
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			HandleDoubleClick();
		}

		private void HandleDoubleClick()
		{
			// An empty address opens the file browser; otherwise the address editor.
			if (Address.Length == 0)
				BrowseForResource();
			else
				EditResourceAddress();
		}

		private void BrowseForResource()
		{
			// License.LicenseFile is used below without a check, so a license here must have a
			// license file.
			if (License == null)
				return;

			using (var ofd = new OpenFileDialog())
			{
				ofd.Title = "Browse for " + ResourceName;
				ofd.Filter = IsImage ? "Image Files (*.png;*.jpg;*.gif;*.bmp)|*.png;*.jpg;*.gif;*.bmp|All Files (*.*)|*.*"
									 : "HTML Files (*.htm;*.html)|*.htm;*.html|Text Files (*.txt)|*.txt|All Files (*.*)|*.*";

				if (ofd.ShowDialog(this) != DialogResult.OK)
					return;

				// The resource is named after the file name only, and its whole content is loaded
				// into memory.
				var res = new LicenseResource(Path.GetFileName(ofd.FileName), (byte[])null);
				using (var stream = ofd.OpenFile())
				{
					var bytes = new byte[stream.Length];
					stream.Read(bytes, 0, bytes.Length);
					res.Data = bytes;
				}
				res.Source = ofd.FileName;
				// The resource is added before the editor opens so the editor works on it in
				// place. A cancelled dialog removes it again.
				License.LicenseFile.Resources.Set(res);

				using (var f = new ResourceEditorForm(License.LicenseFile, res))
				{
					if (f.ShowDialog(this) == DialogResult.OK)
						Text = "licres://licensefile/" + res.Name;
					else
						License.LicenseFile.Resources.Remove(res);
				}
			}
		}

		private void ButtonsAdding(object sender, EditorButtonEventArgs e)
		{
			var btn = e.Button as EditorButton;

			if (btn == null)
				return;

			btn.ButtonStyle = UIElementButtonStyle.Office2007RibbonQuickAccessToolbar;

			// We need to move the image back to be center-middle when the image changes
			btn.Appearance
				.SubObjectPropChanged
					+= (p) => { if ((AppearancePropIds)p.PropId == AppearancePropIds.Image) ApplyDefaultImageAppearance(btn); };

			// Default image appearance for images added in a designer as a resource
			if (btn.Appearance.Image != null)
				ApplyDefaultImageAppearance(btn);
		}

		private void EditResourceAddress()
		{
			// IsResource selects which URI schemes the editor accepts.
			var schemes = IsResource ? UriCollection.ResourceSchemes : UriCollection.UrlSchemes;

			using (var f = new UriCollectionEditor(License.LicenseFile, Address, true, IsSingleAddress, schemes))
			{
				if (f.ShowDialog(this) == DialogResult.OK)
					Text = f.GetList();
			}
		}
	}
}
