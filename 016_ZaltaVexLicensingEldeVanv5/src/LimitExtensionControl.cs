using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <summary>
	/// Represents a control that allows editing a limit in a given license that extends another limit,
	/// adding to its value.  Limits that do not extend another limit will have their entire value edited.
	/// The value is edited with a mini limit editor and <see cref="SelectedLimit"/> represents the edited version
	/// of the limit.
	/// </summary>
	public partial class LimitExtensionControl : UserControl
	{
		private SecureLicense _license;
		private Limit _selectedLimit;
		private Limit _clone;
		private Control _editor;

		private Func<Limit, bool> _filter;
		private string _filterMessage;

		/// <summary>
		/// Creates a new <see cref="LimitExtensionControl"/>
		/// </summary>
		public LimitExtensionControl()
		{
			// Both calls run after InitializeComponent because they read and set _limitSelect,
			// which it creates.
			InitializeComponent();

			UpdateFromLicense();
			UpdateFromLimit();
		}

		/// <summary>
		/// Gets and sets the license that the selected limit will be edited in.  Without a license, the control is disabled.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public SecureLicense License
		{
			get => _license;
			set
			{
				if (_license == value)
					return;

				_license = value;
				UpdateFromLicense();
			}
		}

		/// <summary>
		/// Gets or sets a filter to restrict the limits the control can edit.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Func<Limit, bool> Filter
		{
			get
			{
				// The default filter is cached on first read, so later reads return the same
				// delegate.
				if (_filter == null)
					_filter = LimitSelectControl.FilterExtendableLimits;
				return _filter;
			}
			set
			{
				_filter = value;
				// Setting null restores the default here, and UpdateFromLicense then hands that
				// default, not null, to the selector. It also drops the current selection.
				_limitSelect.Filter = value;
				UpdateFromLicense();
			}
		}

		/// <summary>
		/// Gets or sets a message that appears when selecting a limit that does not match the specified <see cref="Filter"/>.
		/// </summary>
		/// <remarks>
		/// <para>
		/// If no message is defined, the message defaults to "{0} is not allowed.".  The value "{0}" represents
		/// the limit selected.
		/// </para>
		/// <para>
		/// If a filter is modified, this message should also be updated to inform users on how they can properly modify the selected limit.
		/// </para>
		/// </remarks>
		public string FilterMessage
		{
			// The message is passed to String.Format with the limit as {0}, so literal braces in a
			// custom message must be doubled.
			get => _filterMessage ?? "{0} is not allowed."; 
			set => _filterMessage = value;
		}

		/// <summary>
		/// Gets whether <see cref="SelectedLimit"/> matches the specified <see cref="Filter"/>.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool MatchesFilter
		{
			// No selection counts as a match.
			get => SelectedLimit == null || Filter(SelectedLimit);
		}

		/// <summary>
		/// Gets and sets the selected limit to edit in the control.  The limit displayed should be a <see cref="IExtendableLimit"/>.
		/// Non-extending limits will have their entire value edited.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Limit SelectedLimit
		{
			get => _selectedLimit;
			set
			{
				if (_selectedLimit == value)
					return;

				_selectedLimit = value;
				_limitSelect.Limit = value;
				UpdateFromLimit();
			}
		}


		/// <summary>
		/// Gets the ordinal of the currently selected limit, or -1 when no limit is selected.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int SelectedOrdinal => _selectedLimit == null ? -1 : _selectedLimit.GetOrdinal();

		/// <summary>
		/// Gets the value from the selected mini limit editor.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int SelectedValue
		{
			get
			{
				if (_selectedLimit == null || _editor == null) return 0;

				IMiniLimitEditor ml;
				NumericUpDown nud;

				// A mini editor's limit must implement IExtendableLimit or the cast throws.
				// Otherwise the editor is the NumericUpDown, whose decimal value is truncated to
				// int.
				if ((ml = _editor as IMiniLimitEditor) != null)
					return ((IExtendableLimit)ml.Limit).ExtendableValue;
				else
					return (int)(nud = _editor as NumericUpDown).Value;
			}
		}

		public event EventHandler StateUpdated;

		protected void OnStateUpdated(EventArgs e)
		{
			if (StateUpdated != null)
				StateUpdated(this, e);
		}

		private void UpdateFromLicense()
		{
			this.ShowErrorOnContainer((string)null);
			_limitSelect.License = _license;
			_limitSelect.Filter = Filter;
			// The field is reset directly, so _limitSelect.Limit is not written and StateUpdated
			// is not raised.
			_selectedLimit = null;

			if (_license == null)
			{
				FreeExistingEditor();
			}
			else
				UpdateFromLimit();
		}

		private void FreeExistingEditor()
		{
			if (_editor != null)
			{
				Controls.Remove(_editor);
				_editor.Dispose();
			}
		}

		/// <summary>
		/// StateUpdated is raised only after the editor is rebuilt, so handlers reading
		/// SelectedValue see the new editor.
		/// </summary>
		private void _limitSelect_LimitChanged(object sender, EventArgs e)
		{
			_selectedLimit = _limitSelect.Limit;
			UpdateFromLimit();
			OnStateUpdated(EventArgs.Empty);
		}

		private void UpdateFromLimit()
		{
			FreeExistingEditor();
			if (_selectedLimit == null)
				return;

			// A limit that fails the filter shows the error and gets no editor.
			if (!Filter(_selectedLimit))
			{
				this.ShowErrorOnContainer(String.Format(FilterMessage, _selectedLimit));
				return;
			}

			this.ShowErrorOnContainer(null);
			_editor = CreateEditorForLimit(_selectedLimit);
			if (_editor != null)
			{
				// Placed at y 28, just below the 24-pixel-high selector at the top, and stretched
				// with the control's width.
				_editor.SetBounds(0, 28, Width, _editor.Height);
				_editor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				Controls.Add(_editor);
			}
		}

		private Control CreateEditorForLimit(Limit limit)
		{
			// Only the limit's own type and one base type are searched. The base type counts only
			// if it is in the same assembly as Limit and is not abstract.
			var limitType = limit.GetType();

			// Find a limit editor that applies
			var att = Attribute.GetCustomAttribute(limitType, typeof(LimitEditorAttribute), false) as LimitEditorAttribute;
			// Check one level deep of the limit if we didn't find anything
			if (att == null && limitType.BaseType.Assembly == typeof(Limit).Assembly && !limitType.BaseType.IsAbstract)
				att = Attribute.GetCustomAttribute(limitType.BaseType, typeof(LimitEditorAttribute), false) as LimitEditorAttribute;

			// The MiniType name is resolved within the EldeVan namespace. If the instance is not
			// an IMiniLimitEditor, it is replaced below by a NumericUpDown.
			var me = TypeHelper.FindType(att.MiniType, false, "ZaltaVex.Licensing.EldeVan.v5");
			var c = Activator.CreateInstance(me) as Control;
			var mle = c as IMiniLimitEditor;

			// If the limit editor is a control, set it up to edit a copy of the limit
			// Otherwise it should just be a standard block of numbers
			if (mle == null)
			{
				// The range 0..134217727 keeps the int cast in SelectedValue from overflowing.
				c = new NumericUpDown()
				{
					Minimum = 0,
					Maximum = 134217727,
				};
			}
			else
			{
				// The mini editor is bound to a clone, not to the limit instance in the license.
				// Each change to the clone is surfaced as StateUpdated.
				_clone = ((ICloneable)limit).Clone() as Limit;

				((IChange)_clone).Changed += (l, e)
					=> OnStateUpdated(e);
				mle.Mapper.ObjectInstance = new DataChangeWrapper(_clone);
				mle.UseMiniMode = true;
			}
			return c;
		}
	}
}
