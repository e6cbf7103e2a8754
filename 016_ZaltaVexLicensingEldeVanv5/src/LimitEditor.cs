/*
 * Provides a base Windows Forms panel for editing a Limit that belongs to a DocumentEditor.
 * Setting Limit raises LimitChanged only when the value differs. Changing HideAdvanced calls
 * RefreshControl, which subclasses override to redraw. OnSummaryChanged notifies listeners and
 * marks the document editor dirty. FindErrorContainer searches the ancestor controls for an error
 * and tips host.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.Wizards.v5.Controls;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Elrora.Shared;
using ZaltaVex.AppDom.Resources.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class LimitEditor : BufferedPanel
	{
		private readonly DocumentEditor _documentEditor;
		private Limit _limit;
		private bool _hideAdvanced;

		/// <summary>
		/// Leaves the document editor unset and HideAdvanced false.
		/// </summary>
		protected LimitEditor()
		{
		}

		public LimitEditor(DocumentEditor documentEditor)
		{
			_documentEditor = documentEditor;
			// Assigning the field directly skips RefreshControl during construction.
			_hideAdvanced = Settings.LicensingEldeVan.State.HideAdvancedProperties;
		}

		public Limit Limit
		{
			get { return _limit; }
			set
			{
				// Assigning the current limit again raises no LimitChanged.
				if (value == _limit)
					return;
				_limit = value;
				OnLimitChanged(EventArgs.Empty);
			}
		}

		public PowerTip ErrorTips { get; set; }

		public DocumentEditor DocumentEditor
		{
			get { return this._documentEditor; }
		}

		public Font FixedFont
		{
			get { return SizedLabel.DetermineFont(this, SizeableFontSize.Small, true, false); }
		}

		public virtual string ContextHelp { get; set; }

		public string ReferenceHelp { get; set; }

		public bool HideAdvanced
		{
			get { return _hideAdvanced; }
			set
			{
				if (_hideAdvanced == value)
					return;
				_hideAdvanced = value;
				RefreshControl();
			}
		}

		/// <summary>
		/// The base class returns true, and subclasses may override it to return false.
		/// </summary>
		public virtual bool CanShareEditor
		{
			get { return true; }
		}

		#region Events

		public event EventHandler LimitChanged;

		protected virtual void OnLimitChanged(EventArgs e)
		{
			if (LimitChanged != null)
				LimitChanged(this, e);
		}

		public event EventHandler SummaryChanged;

		protected virtual void OnSummaryChanged(EventArgs e)
		{
			if (SummaryChanged != null)
				SummaryChanged(this, e);
			// The document is marked dirty whether or not any handler is attached.
			DocumentEditor.IsDirty = true;
		}

		public event EventHandler ContextHelpChanged;

		protected virtual void OnContextHelpChanged(EventArgs e)
		{
			if (ContextHelpChanged != null)
				ContextHelpChanged(this, e);
		}

		#endregion

		public virtual void OnActivated()
		{
		}

		public IErrorAndTips FindErrorContainer()
		{
			// Starts at Parent, so the editor itself is never checked, and returns null once the
			// top of the tree is passed.
			for (var control = Parent; control != null; control = control.Parent)
			{
				var container = control as IErrorAndTips;
				if (container != null)
					return container;
			}
			return null;
		}

		protected virtual void RefreshControl()
		{
		}

	}
}
