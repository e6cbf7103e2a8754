/*
 * Edits an enum value through a checked list. Each enum member becomes an item that holds its int
 * value and display text. Value ORs the checked items together, or takes the last one when
 * selection is exclusive, and then parses the result back to the enum type. Setting Value checks
 * every item whose bits are all present. OnItemCheck enforces single selection and keeps the
 * zero-valued item in step with the other items.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Elrora.Shared.Controls
{
	public class EnumEditor : CheckedListBox
	{
		private Type _enumType;
		private bool _isFlags;
		private bool _updatingState;
		/// <summary>
		/// -2 means the mode has not been resolved yet, -1 means it follows FlagsAttribute on the
		/// enum, and 0 or 1 is an explicit false or true.
		/// </summary>
		private int _isExclusiveSelection = -2;

		public EnumEditor()
		{
		}

		[Browsable(false)]
		public object Value
		{
			get
			{
				if (_enumType == null)
					return null;

				int value = 0;
				foreach (SelectionValue v in CheckedItems)
				{
					if (IsExclusiveSelection)
						value = v.Value;
					else
						value |= v.Value;
				}

				// When nothing is checked, this parses 0. A combined value such as 3 parses even
				// when no member is named 3.
				return Enum.Parse(_enumType, value.ToString());
			}
			set
			{
				if (Items.Count == 0 && value != null)
					EnumType = value.GetType();

				// With flags A=1 and B=2, a value of 3 checks both items, and the zero-valued item
				// is checked only when the value is 0.
				int v = (int)(value ?? (object)0);
				for (int i = 0; i < Items.Count; i++)
				{
					SelectionValue current = (SelectionValue)Items[i];
					if (current.Value == 0)
						SetItemChecked(i, v == 0);
					else
						SetItemChecked(i, (current.Value & v) == current.Value);
				}
			}
		}

		public Type EnumType
		{
			get
			{
				return _enumType;
			}
			set
			{
				_enumType = value;
				AddDefaultValues(value);
			}
		}

		[Category("Behavior")]
		public bool IsExclusiveSelection
		{
			get
			{
				if (_isExclusiveSelection < 0)
				{
					// The FlagsAttribute lookup runs once. When no enum type is set, _isFlags
					// stays false, so selection counts as exclusive.
					if (_isExclusiveSelection == -2 && _enumType != null)
					{
						_isFlags = Attribute.IsDefined(_enumType, typeof(FlagsAttribute));

						_isExclusiveSelection = -1;
					}

					return !_isFlags;
				}

				return _isExclusiveSelection == 1;
			}
			set
			{
				_isExclusiveSelection = value ? 1 : 0;
			}
		}

		private bool ShouldSerializeIsExclusiveSelection()
		{
			return _isExclusiveSelection >= 0;
		}

		private void ResetIsExclusiveSelection()
		{
			_isExclusiveSelection = -2;
		}

		public void AddDisplayValue(object value, string displayName)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			if (_enumType == null)
				_enumType = value.GetType();

			Items.Add(new SelectionValue((int)value, displayName ?? value.ToString()));
		}

		public void AddDisplayValue(params object[] values)
		{
			if (values == null)
				return;

			foreach (object value in values)
				AddDisplayValue(value, null);
		}

		public void AddDefaultValues(Type enumType)
		{
			Items.Clear();

			if (enumType != null)
				foreach (object o in Enum.GetValues(enumType))
					AddDisplayValue(o, o.ToString());
		}

		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			base.OnItemCheck(ice);

			// SetItemChecked raises ItemCheck again, so this flag stops the nested calls from
			// re-running these rules.
			if (!_updatingState)
			{
				_updatingState = true;
				try
				{
					if (IsExclusiveSelection)
					{
						for (int i = 0; i < Items.Count; i++)
						{
							if (i != ice.Index)
								SetItemChecked(i, false);
						}
					}

					if (ice.NewValue == CheckState.Checked && CheckedIndices.Count == 0)
					{
						SelectionValue v = (SelectionValue)Items[ice.Index];
						if (v.Value != 0)
						{
							for (int i = 0; i < Items.Count; i++)
							{
								if (i != ice.Index)
								{
									v = (SelectionValue)Items[i];
									if (v.Value == 0)
									{
										SetItemChecked(i, false);
										break;
									}
								}
							}
						}
					}

					// ItemCheck fires before the state changes, so a count of 1 means the last
					// checked item is being cleared. The zero-valued item is then checked so the
					// list never ends up empty.
					if (ice.NewValue == CheckState.Unchecked && CheckedIndices.Count == 1)
					{
						for (int i = 0; i < Items.Count; i++)
						{
							SelectionValue v = (SelectionValue)Items[i];
							if (v.Value == 0)
							{
								SetItemChecked(i, true);
								break;
							}
						}
					}
				}
				finally
				{
					_updatingState = false;
				}
			}
		}

		/// <summary>
		/// ToString supplies the text the list shows, falling back to the number.
		/// </summary>
		private struct SelectionValue
		{
			public readonly int Value;
			public readonly string DisplayName;

			public SelectionValue(int value, string displayName)
			{
				Value = value;
				DisplayName = displayName;
			}

			public override string ToString()
			{
				return (DisplayName ?? Value.ToString());
			}
		}
	}
}
