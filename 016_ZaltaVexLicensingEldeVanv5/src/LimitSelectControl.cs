using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.v5.Controls;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <summary>
	/// Represents a control that can select a limit within a license.
	/// </summary>
	public class LimitSelectControl : UltraDropDownButton
	{
		private readonly OfficeTree _limitsTree;
		private readonly UltraPopupControlContainer _popup;

		private SecureLicense _license;
		private Func<Limit, bool> _filter;
		private Limit _limit;

		/// <summary>
		/// Event that is raised when the selected limit changes.
		/// </summary>
		public event EventHandler LimitChanged;

		protected void OnLimitChanged(EventArgs e)
		{
			if (LimitChanged != null)
				LimitChanged(this, e);
		}

		/// <summary>
		/// Creates a new <see cref="LimitSelectControl"/>
		/// </summary>
		public LimitSelectControl()
		{
			Appearance.TextHAlign = HAlign.Left;

			_limitsTree = new OfficeTree() { Dock = DockStyle.Fill };
			_limitsTree.AfterSelect += _limitsTree_AfterSelect;

			_popup = new UltraPopupControlContainer();
			_popup.PopupControl = _limitsTree;
			_popup.DropDownResizeHandleStyle = DropDownResizeHandleStyle.DiagonalResize;

			// The limit tree is shown as this button's drop-down.
			PopupItem = _popup;

			Text = "";
			ButtonStyle = UIElementButtonStyle.Office2007RibbonQuickAccessToolbar;
			UseOsThemes = DefaultableBoolean.False;
			Appearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.EditorBorder;
			Style = SplitButtonDisplayStyle.DropDownButtonOnly;
		}

		/// <summary>
		/// Gets and sets the license whose limits will be displayed in the tree.  Without a license, the control is disabled.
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
		/// Gets and sets the selected limit in the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Limit Limit
		{
			get => _limit;
			set
			{
				if (_limit == value)
					return;

				_limit = value;
				// LimitChanged is raised on every real change, including selections made in the
				// tree.
				_limitsTree.SelectedNodes.Clear();
				UpdateFromLimit();
				OnLimitChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Determines the filter that is applied to the limits in the tree.  Limits that match are shown in bold.
		/// By default, no limit matches.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Func<Limit, bool> Filter
		{
			get
			{
				// The default filter matches nothing, so no node is bold and any selected limit is
				// painted red.
				if (_filter == null)
					_filter = (l) => false;
				return _filter;
			}
			set
			{
				_filter = value;
				// Changing the filter refreshes only text and enabled state; bold nodes are
				// recomputed at the next drop-down.
				UpdateFromLicense();
			}
		}

		/// <summary>
		/// Gets or sets a message to display when the selected limit does not meeting the required <see cref="Filter"/> constraint.
		/// </summary>
		public string FilterMessage { get; set; }

		/// <summary>
		/// Determines if a limit either extends another by &lt;n> or can be extended by &lt;n>.
		/// </summary>
		/// <param name="l">Limit to filter on.</param>
		/// <returns>Whether the passed limit is extendable.</returns>
		public static bool FilterExtendableLimits(Limit l)
		{
			var il = l as IExtendableLimit;

			// Both CanExtend and CanExtendByCode must be true.
			return il != null && il.CanExtend && il.CanExtendByCode;
		}

		/// <summary>
		/// Resets the <see cref="Limit"/> without raising the <see cref="LimitChanged">LimitChanged</see> event.
		/// </summary>
		public void ResetSelection()
		{
			// Only the field is cleared; text and image keep showing the old limit. Assigning that
			// same limit again afterwards raises LimitChanged.
			_limit = null;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// The drop-down is at least 300 wide and 200 high. For example, a 296-wide button
			// gives a 300×200 popup.
			var width = Math.Max(Width, 300);
			if (_popup != null)
				_popup.PreferredDropDownSize = new Size(width, 200);
			_limitsTree.Size = new Size(width, 200);
		}

		protected void UpdateFromLicense()
		{
			if (_license == null)
			{
				Enabled = false;
				Text = null;
				return;
			}
			Text = "Select limit...";
			Enabled = true;
		}

		protected override void OnDroppingDown(CancelEventArgs e)
		{
			base.OnDroppingDown(e);

			var selLimit = Limit;

			// The tree is rebuilt from _license on every drop-down. The "(None)" node has no Tag,
			// so picking it sets Limit to null.
			_limitsTree.Nodes.Clear();
			var n = _limitsTree.Nodes.Add("(None)");
			n.Override.NodeAppearance.ForeColor = SystemColors.GrayText;
			AddLimitsToTree(_limitsTree.Nodes, _license.Limits, selLimit);
			_limitsTree.ExpandAll(ExpandAllType.Always);
		}

		private void _limitsTree_AfterSelect(object sender, SelectEventArgs e)
		{
			// Anything other than exactly one new selection leaves Limit unchanged; the popup
			// closes either way.
			if (e.NewSelections.Count == 1)
				Limit = e.NewSelections[0].Tag as Limit;
			_popup.Close();
		}

		private void UpdateFromLimit()
		{
			if (_limit == null)
			{
				Text = "Select limit...";
				Appearance.Image = null;
				Appearance.ForeColor = Color.Empty;
				return;
			}

			Text = _limit.DisplayName;
			Appearance.Image = LimitEditorAttribute.GetIcon(_limit, true);
			if (Appearance.Image == null)
				Appearance.Image = Icons.GetIconAt(CommonIconIndex.License);

			if (Filter != null && !Filter(_limit))
				Appearance.ForeColor = Color.Red;
			else
				Appearance.ForeColor = Color.Empty;
		}

		/// <summary>
		/// Recurses into nested limits as child nodes.
		/// </summary>
		private void AddLimitsToTree(TreeNodesCollection nodes, LimitCollection limits, Limit selectedLimit)
		{
			foreach (Limit l in limits)
			{
				var n = nodes.Add(l.LimitId, l.NameAndShortSummary());
				n.Tag = l;

				if (Filter(l))
					n.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;

				n.Override.NodeAppearance.Image = LimitEditorAttribute.GetIcon(l, true);
				if (n.Override.NodeAppearance.Image == null)
					n.Override.NodeAppearance.Image = Icons.GetIconAt(CommonIconIndex.License);
				
				// Matched by LimitId rather than by reference, so an equivalent instance is still
				// highlighted.
				if (selectedLimit != null && l.LimitId == selectedLimit.LimitId)
					n.Selected = true;

				AddLimitsToTree(n.Nodes, l.Limits, selectedLimit);
			}
		}
	}
}
