/*
 * Builds the settings editor for one licensing limit. It reflects over the limit's public
 * properties, picks a control for each property type, lays the controls out top-down in titled
 * groups and binds them through each group's mapper. When the limit changes, OnLimitChanged either
 * rebinds the groups already built or rebuilds them all through RefreshControl. It then reselects
 * the group last chosen for that limit id. The mapper event handlers convert values between
 * controls and properties and send data errors to the error container. The code mask text box adds
 * Refresh and Preview buttons and asks for confirmation before a manual mask change is kept.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using ZaltaVex.Licensing.v5;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Elrora.Shared;
using AppDom = ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <summary>
	/// Turns a limit's properties into grouped controls inside one LimitSettingsHostControl, which
	/// fills the whole editor.
	/// </summary>
	public class SimpleLimitEditor : LimitEditor
	{
		/// <summary>
		/// Holds every group editor, the current limit and the root object that ICanMapLimit
		/// mappers bind to. Only the public constructor creates it.
		/// </summary>
		private readonly LimitSettingsHostControl _host;

		/// <summary>
		/// Keyed by LimitId, so returning to a limit reselects the group the user last viewed
		/// there. RefreshControl clears it because a rebuild discards the stored group controls.
		/// </summary>
		private readonly Dictionary<string, AppDom.SettingsEditorControlBase> _selectedEditorMap = new Dictionary<string, AppDom.SettingsEditorControlBase>();

		/// <summary>
		/// Leaves _host unset; only the public constructor builds the host and its event wiring.
		/// </summary>
		protected SimpleLimitEditor()
		{
		}

	    public SimpleLimitEditor( AppDom.DocumentEditor documentEditor ) : base(documentEditor)
		{
			SetStyle(ControlStyles.ContainerControl | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			InitializeComponent();

			// The cast uses as, so the host receives null when there is no document editor or when
			// its control is another type.
			_host = new LimitSettingsHostControl(documentEditor?.EditorControl as AdvancedLicenseEditorControl) {Dock = DockStyle.Fill};
			_host.SelectedEditorChanged += OnHostOnSelectedEditorChanged;
			Controls.Add(_host);
		}

		#region Overrides
		public override string ContextHelp
		{
			get
			{
				// A help page is chosen per group only when a titled settings group is selected
				// and a base path exists. For example, base "help/limits.htm" with title "Trial"
				// gives "help/limits.Trial.html".
				if ( _host.SelectedEditor is AppDom.SettingsEditorControl group && base.ContextHelp != null )
				{
					var file = System.IO.Path.ChangeExtension(base.ContextHelp, group.Title + ".html");
                    if (!HideAdvanced) file += "?advanced=true";
                    return file;
				}

		        return base.ContextHelp;
			}
		    set
			{
				base.ContextHelp = value;
			}
		}

		private void InitializeComponent()
		{
		    SuspendLayout();
		    BackColor = SystemColors.Window;
		    ForeColor = SystemColors.WindowText;
            Name = "SimpleLimitEditor";
		    Size = new Size(400, 400);
            this.ResumeLayout(false);
		}

        /// <summary>
        /// Sets the host's limit before the null check, so a null limit still clears the host.
        /// Existing groups are reused and only rebound; a full rebuild happens only when the host
        /// has no editors yet.
        /// </summary>
        protected override void OnLimitChanged( EventArgs e )
		{
		    base.OnLimitChanged(e);

		    _host.Limit = Limit;
			if ( Limit == null ) return;

		    if ( _host.HasEditors ) RefreshChildMappers();
		    else RefreshControl();

		    // Falls back to the last group, or to null when the host holds none.
		    _host.SelectedEditor = _selectedEditorMap.TryGetValue(Limit.LimitId, out var se) ? se : _host.GetEditors().LastOrDefault();
		}

		private void OnHostOnSelectedEditorChanged(object o, EventArgs e)
		{
			// ContextHelp depends on the selected group, so listeners are told it changed before
			// the selection is remembered.
			OnContextHelpChanged(e);

			_selectedEditorMap[Limit.LimitId] = _host.SelectedEditor;
		}

		/// <summary>
		/// Points already-built controls at the new limit. Controls without an EditorProperty tag,
		/// or flagged ManualRefreshMap, are skipped. The first ICanMapLimit control ends the scan
		/// of its group.
		/// </summary>
		private void RefreshChildMappers()
		{
			foreach ( var sec in _host.GetEditors() )
			{
				if ( !(sec is AppDom.SettingsEditorControl sc) ) continue;

				foreach ( Control c in sc.ControlSettingsHost.Controls )
				{
					if ( !(c.Tag is EditorProperty ep) || (ep.Flags & PropertyFlags.ManualRefreshMap) != 0 ) continue;

					if ( c is ICanMapLimit pm )
					{
						pm.Mapper.ObjectInstance = _host.RootObject;
						break;
					}

					// String grids are remapped because their CollectionMapper wraps the previous
					// limit's collection object.
					if ( c is AppDom.Grid grid && grid.DataSource is CollectionMapper cm && ep.Property != null && typeof(StringCollection).IsAssignableFrom(ep.Property.PropertyType) ) MapStringGridControl(ep, grid);
				}
			}
		}

		/// <summary>
		/// Rebuilds every group between BeginCreatingEditors and EndCreatingEditors. The general
		/// group, holding only the nickname, is built first. If it yields no control, the first
		/// group that builds successfully is selected instead.
		/// </summary>
		protected override void RefreshControl()
		{
			_host.Limit = Limit;
			_selectedEditorMap.Clear();
			_host.BeginCreatingEditors();
			_host.ClearEditors();

			var groups = GetPropertyGroups();
			// A limit named "Trial" gives the title "Trial Limit".
			var generalGroup = new PropertyGroup(Limit.Name + " Limit", true, new[] {CreateNicknameField()});
			var nickname = BuildPropertyGroup(generalGroup);
			foreach ( var group in groups )
			{
				var control = BuildPropertyGroup(group);
				if ( nickname == null ) nickname = control;
			}
		    _host.SelectedEditor = nickname;
			_host.EndCreatingEditors();
		}
		#endregion

		#region New Virtual Methods
		/// <summary>
		/// Applies labels, sort positions and flags to the known extension-related properties.
		/// Returns true when the name matched, and false for other names or when no reflected
		/// property exists. AutoExtend and UseExtensionForm share order 81, so the FriendlyName
		/// tie-break places "Automatically show…" before "Extend at server…".
		/// </summary>
		protected bool ProcessExtensionProperty( EditorProperty property )
		{
			if ( property.Property == null ) return false;
			switch ( property.Property.Name )
			{
				case "CanExtend":
					property.FriendlyName = "Allow extensions";
					property.SortOrder = 79;
					property.Flags |= PropertyFlags.Important | PropertyFlags.FullWidth;
					break;
				case "CanExtendByCode":
					property.FriendlyName = "...and by code or serial number";
					property.SortOrder = 80;
					property.Flags |= PropertyFlags.Important | PropertyFlags.FullWidth | PropertyFlags.Indent;
					break;
				case "AutoExtend":
					property.FriendlyName = "Extend at server as needed";
					property.SortOrder = 81;
					property.Flags |= PropertyFlags.FullWidth | PropertyFlags.Indent;
					break;
				case "UseExtensionForm":
					property.SortOrder = 81;
					property.FriendlyName = "Automatically show extension/renewal form";
					property.Flags |= PropertyFlags.FullWidth | PropertyFlags.Indent;
					break;
				case "IsSubscription":
					property.SortOrder = 82;
					// Plain assignment replaces any flags set earlier, leaving only FullWidth.
					property.Flags = PropertyFlags.FullWidth;
					break;
				case "Servers":
					property.SortOrder = 100;
					break;
				case "ServerRetries":
					property.SortOrder = 105;
					property.FriendlyName = "Retry Attempts";
					break;
				case "ExtensionAmount":
					property.SortOrder = 107;
					property.Flags |= PropertyFlags.Advanced;
					break;
				case "CodeMask":
					property.SortOrder = 120;
					ProcessMaskProperty(property);
					break;
				case "CodeAlgorithm":
					property.SortOrder = 125;
					property.Flags |= PropertyFlags.Advanced;
					break;
				case "PurchaseUrl":
					property.SortOrder = 110;
					break;
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// Replaces the default control with an upper-case text box carrying Refresh and Preview
		/// buttons. RefreshMask_Click tells the two buttons apart by key.
		/// </summary>
		protected void ProcessMaskProperty( EditorProperty property )
		{
			property.Flags |= PropertyFlags.Advanced;

			var editor = new AppDom.OfficeTextBox();
			var button = new EditorButton("Refresh");
			button.Appearance.Image = AppDom.Icons.GetIconAt(AppDom.CommonIconIndex.Refresh);
			editor.ButtonsLeft.Add(button);
			editor.CharacterCasing = CharacterCasing.Upper;
			property.Control = editor;
			editor.EditorButtonClick += RefreshMask_Click;
			// Compares typed text with the generated mask only while the user is editing, and
			// skips empty text. Yes sets the DontRecalculateMasks state so later edits skip the
			// check. No restores the generated mask; that restore raises TextChanged again, but
			// the text then equals the mask, so no second prompt appears.
			editor.TextChanged += (o, e) =>
			{
				if ( Limit.License.LicenseFile.EditorState["DontRecalculateMasks"] == "true" ) return;

				var s = ((LicenseDocument) DocumentEditor.Document).CreateMask(Limit);
				if ( editor.Text != s && editor.Text.Length > 0 && editor.IsInEditMode )
					if ( MessageBoxEx.Show(editor, "MasksNeedUpdate", "Only change the mask if the automatic mask generation does not work. Changing the mask manually will disable automatic mask generation.\r\n\r\nContinue changing mask?", null, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxExOptions.TypeWarning) == DialogResult.Yes ) Limit.License.LicenseFile.EditorState["DontRecalculateMasks"] = "true";
					else editor.Text = s;
			};

			button = new EditorButton("Preview");
			button.Appearance.Image = AppDom.Icons.GetIconAt(AppDom.CommonIconIndex.Eye);
			editor.ButtonsLeft.Add(button);
		}

		/// <summary>
		/// An override may return null to leave a value out. Items whose DataValue is already in
		/// the list are skipped by the caller.
		/// </summary>
		protected virtual ValueListItem GetEnumListValue( object value )
		{
			return new ValueListItem(value);
		}

		protected virtual PropertyGroup[] GetPropertyGroups()
		{
			return new[] {new PropertyGroup("Properties", true, GetLimitProperties())};
		}

		/// <summary>
		/// Returns null when there is no limit. Nickname is skipped here because
		/// CreateNicknameField adds it to the general group. Properties marked Browsable(false) are
		/// dropped. The rest are sorted using EditorProperty's own ordering.
		/// </summary>
		protected virtual EditorProperty[] GetLimitProperties()
		{
			if ( Limit == null ) return null;

			var list = new List<EditorProperty>();
			foreach ( var property in Limit.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty) )
			{
				if ( property.Name == "Nickname" ) continue;

				var bp = Attribute.GetCustomAttribute(property, typeof(BrowsableAttribute)) as BrowsableAttribute;
				if ( bp != null && !bp.Browsable ) continue;

				var prop = new EditorProperty(property);
				ApplyDefaultPropertySettings(prop, property);
				AugmentResourceProperties(prop, property);

				list.Add(prop);
			}
			list.Sort();
			return list.ToArray();
		}

		/// <summary>
		/// Builds a 150-pixel grid whose rows are edited in place; MapStringGridControl supplies
		/// its data.
		/// </summary>
		protected AppDom.Grid CreateStringGridControl( EditorProperty editorProperty )
		{
			var grid = new AppDom.Grid {Height = 150, NewPrompt = "New...", AutoDelete = true, AutoReinitializeRow = false};
			MapStringGridControl(editorProperty, grid);
			return grid;
		}

		/// <summary>
		/// Builds a one-column collection mapper titled by FriendlyName and links it to the limit's
		/// StringCollection. NoAutoMap keeps ApplyMapInfo from also binding the grid through the
		/// group mapper.
		/// </summary>
		protected void MapStringGridControl( EditorProperty editorProperty, AppDom.Grid grid )
		{
			var cm = new CollectionMapper();
			editorProperty.Flags |= PropertyFlags.FullWidth | PropertyFlags.NoAutoMap;

			var p = new CollectionMapper.MappedProperty() { Name = editorProperty.FriendlyName };
			cm.Properties.Add(p);

			var collection = editorProperty.Property.GetValue(Limit, null) as StringCollection;
		    var manager = new StringCollectionManager(collection, cm);

			grid.DataSource = cm;
		}
		#endregion


		/// <summary>
		/// Only the source property is set here; CreateEditorPropertyControl later sets
		/// ControlProperty for combo boxes and check boxes.
		/// </summary>
		private static ObjectMapper.MapInfo GetMapInfo( EditorProperty editorProperty )
		{
			var info = new ObjectMapper.MapInfo();
			if ( editorProperty.PropertyName != null ) info.SourceProperty = editorProperty.PropertyName;
			return info;
		}

		/// <summary>
		/// Flags follow the name suffix. "PurchaseUrl" gets Url and SingleAddress, "LogoResource"
		/// gets ResourceOrUrl and Image, and "HelpResource" gets ResourceOrUrl only.
		/// </summary>
		private static void AugmentResourceProperties( EditorProperty prop, PropertyInfo property )
		{
			if ( property.Name.EndsWith("Url") ) prop.Flags |= PropertyFlags.Url | PropertyFlags.SingleAddress;
			else if ( property.Name.EndsWith("Resource") )
			{
				prop.Flags |= PropertyFlags.ResourceOrUrl;
				if ( property.Name.StartsWith("Bitmap") || property.Name.StartsWith("Logo") ) prop.Flags |= PropertyFlags.Image;
			}
		}

		/// <summary>
		/// LimitId is advanced, sorts last at 1000, and its New button assigns a fresh GUID string
		/// to the limit.
		/// </summary>
		private void ApplyDefaultPropertySettings( EditorProperty prop, PropertyInfo property )
		{
			switch ( property.Name )
			{
				case "LimitId":
					prop.Flags |= PropertyFlags.Advanced;
					prop.SortOrder = 1000;
					{
						var editor = new AppDom.OfficeTextBox();
						var button = new EditorButton("New");
						button.Appearance.Image = AppDom.Icons.GetIconAt(AppDom.CommonIconIndex.Plus);
						button.Click += (o, e) =>
						{
							Limit.LimitId = Guid.NewGuid().ToString();
						};
						editor.ButtonsLeft.Add(button);
						prop.Control = editor;
					}
					return;

				case "SkipDelayedIfPending":
					prop.Flags |= PropertyFlags.Indent;
					return;
			}
		}

		/// <summary>
		/// Returns null for an empty group, or when every property was hidden or got no control, so
		/// callers must handle null. The group height is the final layout position plus 61; a final
		/// top of 200 gives 261.
		/// </summary>
		private AppDom.SettingsEditorControl BuildPropertyGroup( PropertyGroup propertyGroup )
		{
			if ( propertyGroup.Properties == null || propertyGroup.Properties.Count == 0 ) return null;

			var editor = CreateEditorGroup(propertyGroup);
			var top = 6;
			foreach ( var prop in GetSortedProperties(propertyGroup) )
			{
				// With HideAdvanced set, advanced properties get no control at all, not just a
				// hidden one.
				if ( HideAdvanced && ((prop.Flags & PropertyFlags.Advanced) != 0) ) continue;

				var map = GetMapInfo(prop);
				ResolveDefaultEditorPropertySettings(prop);
				// Properties given a control in advance, such as LimitId or the mask, keep that
				// control.
				if ( prop.Control == null ) CreateEditorPropertyControl(prop, map);

				//If no match, bail out of this property
				if ( prop.Control == null ) continue;

				// A tag that is already a non-EditorProperty object is kept. RefreshChildMappers
				// and ExpandToFullWidthIfPossible rely on this tag.
				if ( prop.Control.Tag == null || prop.Control.Tag is EditorProperty ) prop.Control.Tag = prop;
				ApplyMapInfo(prop, editor, map);
				top = AddPropertyEditorControlToHost(editor, prop, top);
			}

			if ( editor.ControlSettingsHost.Controls.Count == 0 ) return null;

			editor.SetBounds(0, 0, DisplayRectangle.Width, top + 61);

			ExpandToFullWidthIfPossible(editor);

			_host.AddCustomSettingsEditorControl(editor);
			return editor;
		}

		/// <summary>
		/// Runs only if every hosted control is tagged ExpandedFullWidth; any label, which has no
		/// tag, stops it. The controls are then stacked top-docked and the last one fills the rest.
		/// The host is never empty here, because BuildPropertyGroup returns earlier in that case.
		/// </summary>
		private static void ExpandToFullWidthIfPossible(AppDom.SettingsEditorControl editor)
		{
			foreach (Control c in editor.ControlSettingsHost.Controls)
			{
				if (!(c.Tag is EditorProperty ep) || (ep.Flags & PropertyFlags.ExpandedFullWidth) == 0) return;
			}

			editor.IsFull = true;

			Control last = null;
			foreach (Control c in editor.ControlSettingsHost.Controls)
			{
				c.Dock = DockStyle.Top;
				last = c;
			}

			last.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Each group has its own mapper, and all six events share this editor's handlers.
		/// </summary>
		private AppDom.SettingsEditorControl CreateEditorGroup( PropertyGroup propertyGroup )
		{
			var editor = new AppDom.SettingsEditorControl {Title = propertyGroup.Name, IsImportant = propertyGroup.Important};
			editor.Mapper.DataError += _mapper_DataError;
			editor.Mapper.Format += _mapper_Format;
			editor.Mapper.Parse += _mapper_Parse;
			editor.Mapper.SetValue += _mapper_SetValue;
			editor.Mapper.GetValue += _mapper_GetValue;
			editor.Mapper.DataValidation += _mapper_DataValidation;
			return editor;
		}

		private static void ResolveDefaultEditorPropertySettings( EditorProperty editorProperty )
		{
			// A padding of -1 means unset and becomes 12. A property without a FriendlyName shows
			// no label.
			if ( editorProperty.Padding == -1 ) editorProperty.Padding = 12;
			if ( editorProperty.FriendlyName == null ) editorProperty.ShowLabel = false;
		}

		private IEnumerable<EditorProperty> GetSortedProperties( PropertyGroup propertyGroup )
		{
			// Orders by SortOrder, then by FriendlyName for ties.
			return from x in propertyGroup.Properties orderby x.SortOrder, x.FriendlyName select x;
		}

		/// <summary>
		/// The first matching case wins. Type checks come before flag checks, so a bool property
		/// whose name ends in "Url" still gets a check box. Anything unmatched gets a plain text
		/// box.
		/// </summary>
		private void CreateEditorPropertyControl( EditorProperty editorProperty, ObjectMapper.MapInfo map )
		{
			var property = editorProperty.Property;
			if ( property.PropertyType == typeof(System.DateTime) )
			{
				editorProperty.AutoSize = false;
				editorProperty.Control = new AppDom.OfficeDateTimePicker {Width = 213};
				return;
			}

			if ( property.PropertyType == typeof(System.TimeSpan) )
			{
				editorProperty.AutoSize = false;
				editorProperty.Control = new TimeSpanEditorControl() {Width = 172};
				return;
			}

			if ( property.PropertyType.IsEnum )
			{
				var cb = new AppDom.OfficeComboBox {DropDownStyle = DropDownStyle.DropDownList};
				foreach ( var value in Enum.GetValues(property.PropertyType) )
				{
					var item = GetEnumListValue(value);
					if ( item != null && cb.Items.ValueList.FindByDataValue(item.DataValue) == null ) cb.Items.Add(item);
				}
				// The combo box is bound through SelectedItem, so _mapper_Format and _mapper_Parse
				// convert between ValueListItem and the enum value.
				map.ControlProperty = "SelectedItem";
				editorProperty.Control = cb;
				return;
			}

			if ( property.PropertyType == typeof(bool) )
			{
				var cb = new CheckBox {CheckAlign = ContentAlignment.TopLeft, TextAlign = ContentAlignment.TopLeft, Height = 30};
				map.ControlProperty = "Checked";
				editorProperty.Control = cb;
				// Swaps the friendly name for MakeFriendlyName(false) only when it is still the
				// MakeFriendlyName(true) default; custom names are kept. The check box shows its
				// own text, so the separate label is hidden and the default padding of 12 drops to
				// 2.
				if ( string.Compare(editorProperty.FriendlyName, editorProperty.MakeFriendlyName(true)) == 0 ) editorProperty.FriendlyName = editorProperty.MakeFriendlyName(false);
				cb.Text = editorProperty.FriendlyName;
				editorProperty.ShowLabel = false;
				editorProperty.Padding -= 10;
				if ( (editorProperty.Flags & PropertyFlags.Important) != 0 ) cb.Font = new Font(Font, FontStyle.Bold);
				return;
			}

			if ( property.PropertyType == typeof(int) )
			{
				// The spin range comes from the property's Min and Max; a zero prompt character
				// shows no placeholder.
				editorProperty.Control = new AppDom.OfficeNumericEditor
				{
					MaxValue = editorProperty.Max,
					MinValue = editorProperty.Min,
					Width = 100,
					SpinButtonDisplayStyle = ButtonDisplayStyle.Always,
					PromptChar = '\0'
				};
				editorProperty.AutoSize = false;
				return;
			}

			if ( property.PropertyType == typeof(UriCollection) )
			{
				// Only a "Servers" property on an IServerLimit gets server suggestions.
				editorProperty.Control = new UriTextBox {Limit = Limit, IsSingleAddress = (editorProperty.Flags & PropertyFlags.SingleAddress) != 0, SuggestionType = property.Name == "Servers" && Limit is IServerLimit ? UriTextBoxSuggestionType.Servers : UriTextBoxSuggestionType.None};
				return;
			}

			if ( property.PropertyType == typeof(StringCollection) )
			{
				editorProperty.Control = CreateStringGridControl(editorProperty);
				editorProperty.ShowLabel = false;
				return;
			}

			if ( property.PropertyType == typeof(LicenseValuesDictionary) )
			{
				var editor = new ValuesCollectionEditor();
				editor.Dictionary = property.GetValue(Limit, null) as LicenseValuesDictionary;
				editor.Height = 120;
				editor.PropertyName = editorProperty.FriendlyName;
				editorProperty.Control = editor;
				editorProperty.ShowLabel = false;
				editorProperty.Flags |= PropertyFlags.FullWidth | PropertyFlags.NoAutoMap;
				return;
			}

			if ( (editorProperty.Flags & PropertyFlags.Resource) != 0 )
			{
				var editor = new ResourceTextBox
				{
					Limit = Limit, ResourceName = editorProperty.FriendlyName, IsImage = (editorProperty.Flags & PropertyFlags.Image) != 0, IsSingleAddress =  (editorProperty.Flags & PropertyFlags.SingleAddress) != 0, IsResource =  (editorProperty.Flags & PropertyFlags.Resource) != 0,
				};
				editorProperty.Control = editor;
				return;
			}

			if ( (editorProperty.Flags & PropertyFlags.Url) != 0 )
			{
				var editor = new UriTextBox
				{
					Limit = Limit, IsSingleAddress = (editorProperty.Flags & PropertyFlags.SingleAddress) != 0,
					SuggestionType = (property.Name == "PurchaseUrl" && Limit is IPurchaseLimit) ? UriTextBoxSuggestionType.PurchaseUrl : UriTextBoxSuggestionType.None
				};
				editorProperty.Control = editor;
				return;
			}

			var text = new AppDom.OfficeTextBox();
			if ( (editorProperty.Flags & PropertyFlags.UpperCase) != 0 ) text.CharacterCasing = CharacterCasing.Upper;
			editorProperty.Control = text;
		}

		/// <summary>
		/// Places one control and returns the next free top. Auto-sized controls go at x=6 with
		/// host width minus 12 when full-width, otherwise at x=160 with host width minus 165. For
		/// example, top 6, a control 22 high and padding 12 return 40.
		/// </summary>
		private int AddPropertyEditorControlToHost( AppDom.SettingsEditorControl editor, EditorProperty editorProperty, int top )
		{
			var host = editor.ControlSettingsHost;
			var control = editorProperty.Control;
			if ( control == null ) return top;

			host.Controls.Add(control);
			if ( editorProperty.AutoSize )
			{
				if ( (editorProperty.Flags & PropertyFlags.FullWidth) != 0 ) control.SetBounds(6, top, host.DisplayRectangle.Width - 12, control.Height);
				else control.SetBounds(160, top, host.DisplayRectangle.Width - 165, control.Height);

				control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			}
			else control.Location = new Point(control.Location.X == 0 ? 160 : control.Location.X, top);

			if ( (editorProperty.Flags & PropertyFlags.Indent) != 0 )
			{
				control.Left += 20;
				control.Width -= 20;
			}

			if ( editorProperty.ShowLabel )
			{
				var lbl = new Label();
				lbl.AutoSize = true;
				lbl.Text = editorProperty.FriendlyName;
				// The label aligns with the control: x=30 when indented, x=3 otherwise, and 2
				// pixels lower than the control.
				if ( (editorProperty.Flags & PropertyFlags.Indent) != 0 ) lbl.Location = new Point(30, top + 2);
				else lbl.Location = new Point(3, top + 2);
				host.Controls.Add(lbl);

				if ( (editorProperty.Flags & PropertyFlags.Advanced) == PropertyFlags.Advanced ) lbl.Font = new Font(Font, FontStyle.Italic);
				// Applied after italic, so an important advanced property gets a bold label.
				if ( (editorProperty.Flags & PropertyFlags.Important) != 0 ) lbl.Font = new Font(Font, FontStyle.Bold);
				if ( (editorProperty.Flags & PropertyFlags.FullWidth) != 0 )
				{
					// Full-width controls move below their label, and the running top grows by the
					// same amount.
					control.Top += lbl.Height + 3;
					top += lbl.Height + 3;
					control.BringToFront();
				}
			}

			if ( editorProperty.Tip != null )
			{
				var ec = FindErrorContainer();
				ec?.SetTip(control, editorProperty.Tip);
			}

			top += control.Height + editorProperty.Padding;
			return top;
		}

		/// <summary>
		/// Binds through the group mapper unless the property has no reflected member or is flagged
		/// NoAutoMap. ICanMapLimit controls also get their own mapper pointed at the host's root
		/// object, and its errors go to the same handler.
		/// </summary>
		private void ApplyMapInfo( EditorProperty editorProperty, AppDom.SettingsEditorControl editor, ObjectMapper.MapInfo map )
		{
			var control = editorProperty.Control;

			if ( editorProperty.Property != null && (editorProperty.Flags & PropertyFlags.NoAutoMap) == 0 )
			{
				editor.Mapper.SetObjectMapping(control, map);
				if ( editorProperty.Control == null && !editorProperty.Property.CanWrite ) control.Enabled = false;
			}

			if ( control is ICanMapLimit pm )
			{
				pm.Mapper.ObjectInstance = _host.RootObject;
				pm.Mapper.DataError += _mapper_DataError;
			}
		}

		#region Safe ErrorProvider
		private void _mapper_DataError( object sender, DataEventArgs e )
		{
			var ec = FindErrorContainer();
			ec?.ShowError(e.Control, e.Error);
		}

		/// <summary>
		/// DateTime.MinValue is shown as the picker's MinDate, and enum values become the matching
		/// list item. _mapper_Parse reverses both conversions.
		/// </summary>
		private void _mapper_Format( object sender, DataEventArgs e )
		{
			if ( e.Value is System.DateTime d )
			{
				var c = e.Control as AppDom.OfficeDateTimePicker;
				if ( d == System.DateTime.MinValue ) e.Value = c.MinDate;
			}

			if ( e.TargetType == typeof(ValueListItem) )
			{
				var c = e.Control as AppDom.OfficeComboBox;
				e.Value = c.Items.ValueList.FindByDataValue(e.Value);
			}
		}

		/// <summary>
		/// A null version becomes new Version(), i.e. 0.0, and a string such as "1.2" is parsed. A
		/// picker at MinDate saves DateTime.MinValue, and list items yield their DataValue.
		/// </summary>
		private void _mapper_Parse( object sender, DataEventArgs e )
		{
			if ( e.TargetType == typeof(Version) )
			{
				if ( e.Value == null ) e.Value = new Version();
				else if ( e.Value is string s ) e.Value = new Version(s);
				return;
			}

			if ( e.TargetType == typeof(UriCollection) )
			{
				e.Value = UriCollection.FromList(e.Value as string);
				return;
			}

			if ( e.TargetType == typeof(System.DateTime) )
			{
				var d = (System.DateTime) e.Value;
				var c = e.Control as AppDom.OfficeDateTimePicker;
				if ( d == c.MinDate ) e.Value = System.DateTime.MinValue;
			}
            else if (e.Value is ValueListItem item) e.Value = item.DataValue;
        }

		private void _mapper_SetValue( object sender, DataEventArgs e )
		{
			if ( e.TargetType == typeof(UriCollection) )
			{
				// The existing collection is cleared and refilled, so the property keeps the same
				// UriCollection object and the mapper's own assignment is suppressed through
				// Handled.
				var p = e.Instance.GetType().GetProperty(e.Property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty);
				var c = p.GetValue(e.Instance, null) as UriCollection;
				c.Clear();
				c.AddRange(e.Value as UriCollection);
				e.Handled = true;
			}
		}

		private void _mapper_GetValue( object sender, DataEventArgs e )
		{
			if ( e.Value is UriCollection )
			{
				// A URI collection reaches its text box as a string; _mapper_Parse turns the text
				// back with UriCollection.FromList.
				e.Value = e.Value.ToString();
				e.Handled = true;
				return;
			}
		}

		private void _mapper_DataValidation( object sender, DataEventArgs e )
		{
			var ec = FindErrorContainer();
			ec?.HideErrorNotice();
		}

		private EditorProperty CreateNicknameField()
		{
			// Sort order -100 puts the nickname ahead of every other property in its group.
			return new EditorProperty(Limit.GetType().GetProperty("Nickname")) {FriendlyName = "Nickname", SortOrder = -100, Tip = "The name to display when referring to this limit in the ZaltaVex designer. Not used for validation"};
		}

		/// <summary>
		/// Refresh writes the generated mask; that raises TextChanged, but the text then equals the
		/// mask, so no prompt appears. Any other button opens a preview window 20 pixels left of
		/// and 40 above the text box. The window shows the current mask with the license's serial
		/// character set. Its single button serves as both accept and cancel.
		/// </summary>
		private void RefreshMask_Click( object sender, EditorButtonEventArgs e )
		{
			var txt = sender as UltraTextEditor;

			if ( e.Button.Key == "Refresh" )
			{
				txt.Text = ((LicenseDocument)DocumentEditor.Document).CreateMask(Limit);
				return;
			}

			var p = txt.PointToScreen(new Point(0, 0));

			var okbutton = new Button { DialogResult = DialogResult.Cancel };
			var dialog = new Form {FormBorderStyle = FormBorderStyle.FixedToolWindow, Size = new Size(400, 84), AcceptButton = okbutton, CancelButton = okbutton, StartPosition = FormStartPosition.Manual, Location = new Point(p.X - 20, p.Y - 40)};

			var panel = new SkinnedPanel {Dock = DockStyle.Fill, Text = "Mask Preview"};
			var mask = new LicenseCodeTextBox() {Mask = txt.Text, CharacterSet = Limit.License.SerialNumberInfo.CharacterSet, Font = SizedLabel.DetermineFont(this, SizeableFontSize.Control, true)};
			mask.SetBounds(15, 15, dialog.Width - 35, 25);

			panel.Controls.Add(mask);
			dialog.Controls.Add(panel);
			dialog.Controls.Add(okbutton);
			dialog.ShowDialog(this);
		}
		#endregion
	}
}
