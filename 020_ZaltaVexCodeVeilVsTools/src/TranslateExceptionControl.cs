/*
 * A tool-window control that takes a pasted exception stack trace, translates it through a loaded
 * project map, and shows the result in a parsed view that replaces the text box. Maps come from a
 * file dialog or a recent-maps drop-down. The last map and the recent list are stored as persisted
 * solution globals, so RefreshStartup, which runs on load, can restore them once Application is
 * set. Loading a map also fills the date filter with the map's batch date range and retries
 * translation silently. Double-clicking a translated line searches the solution's code model for
 * the matching type or method and opens it in the editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZaltaVex.CodeVeil.Core.v5;

namespace ZaltaVex.CodeVeil.VsTools
{
	public partial class TranslateExceptionControl : UserControl
	{
		/// <summary>
		/// Keys for solution globals; each write also sets VariablePersists, so the values are kept
		/// with the solution.
		/// </summary>
		private const string GlobalLastMapKey = "CodeVeil_LastMap";
		private const string GlobalRecentMapsKey = "CodeVeil_RecentMaps";
		/// <summary>
		/// Most recent first, with duplicates found by case-insensitive comparison; stored as one
		/// string joined with "|".
		/// </summary>
		private List<string> _recentMaps = new List<string>();
		private EnvDTE80.DTE2 _application;
		/// <summary>
		/// Null until a map file loads successfully, and Translate refuses to run while it is null.
		/// </summary>
		private ProjectMap _map;
		private DateFilterControl _dateFilter;

		/// <summary>
		/// After the designer layout, a drop-down button hosting the date filter is built here and
		/// inserted at index 2, between the two view buttons and the first separator.
		/// </summary>
		public TranslateExceptionControl()
		{
			InitializeComponent();

			_dateFilter = new DateFilterControl();

			ToolStripControlHost tsDateFilter = new ToolStripControlHost(_dateFilter, "Filter");

			ToolStripDropDownButton btnDateFilter = new ToolStripDropDownButton();
			ToolStripDropDown dd = new ToolStripDropDown();
			btnDateFilter.DropDown = dd;
			btnDateFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnDateFilter.Image = ZaltaVex.CodeVeil.VsTools.Properties.Resources.Filter;
			dd.Items.Add(tsDateFilter);

			_toolstrip.Items.Insert(2, btnDateFilter);
		}

		#region Public Members
		public EnvDTE80.DTE2 Application
		{
			get { return _application; }
			set { _application = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			RefreshStartup();
		}

		/// <summary>
		/// Does nothing while Application is null, so the host must set Application before the
		/// control loads or call this again later. The recent list is loaded first so that
		/// SelectMap moves the previous map to the front of that list.
		/// </summary>
		public void RefreshStartup()
		{
			if (Application == null)
				return;

			LoadRecentMaps();

			// Reload previous map
			if (Application != null && Application.Solution.Globals.VariableExists[GlobalLastMapKey])
			{
				string previousMap = Application.Solution.Globals[GlobalLastMapKey] as string;
				if (previousMap != null)
					SelectMap(previousMap);
			}
		}
		#endregion

		#region Event Handlers
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ResizeRecentList();
		}

		/// <summary>
		/// Gives the combo box the toolstrip width left after every other item's width and every
		/// item's margin, less 2. For example, a width of 398 with other items 150 wide and margins
		/// totalling 10 gives 398 - 150 - 10 - 2 = 236; any result below 100 becomes 100.
		/// </summary>
		private void ResizeRecentList()
		{
			_toolstrip.CanOverflow = false;
			int recentWidth = _toolstrip.DisplayRectangle.Width;
			foreach (ToolStripItem tsi in _toolstrip.Items)
			{
				if (tsi != _recentMapsList)
					recentWidth -= tsi.Width;
				recentWidth -= tsi.Margin.Horizontal;
			}
			recentWidth -= 2;
			_recentMapsList.Width = (recentWidth < 100) ? (100) : (recentWidth);
			_toolstrip.CanOverflow = true;
		}

		/// <summary>
		/// Shows the text box again so a new trace can be pasted; the parsed view behind it is left
		/// unchanged.
		/// </summary>
		private void _clearTranslation_Click(object sender, EventArgs e)
		{
			_exceptionText.Text = null;
			_exceptionText.Visible = true;
		}

		private void _viewException_Click(object sender, EventArgs e)
		{
			_exceptionText.Visible = true;
		}

		private void _translate_Click(object sender, EventArgs e)
		{
			Translate(false);
		}

		/// <summary>
		/// When silent is true, no message box appears, which SelectMap relies on for its automatic
		/// retry. Text that is empty after trimming, or a missing map, simply returns. The date
		/// range is applied only when the filter's ShouldFilter is on. On success the text box is
		/// hidden, which reveals the parsed view docked in the same area. A parse or translate
		/// error leaves the previous view in place.
		/// </summary>
		private void Translate(bool silent)
		{
			string ex = _exceptionText.Text;
			ex = ex.Trim();
			if (ex.Length == 0)
			{
				if (!silent)
					MessageBox.Show(this, "Please paste the exception stack trace into the text box first.", "Missing Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			if (_map == null)
			{
				if (!silent)
					MessageBox.Show(this, "Please select a project exception map first.", "Missing Map", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			try
			{
				ParsedException parsed = ParsedException.Parse(ex);
				if (_dateFilter.ShouldFilter)
					parsed.Translate(_map, _dateFilter.FromDate, _dateFilter.ToDate);
				else
					parsed.Translate(_map);
				_exceptionView.ParsedException = parsed;
				_exceptionText.Visible = false;
			}
			catch (Exception ex2)
			{
				if (!silent)
					MessageBox.Show(this, ex2.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void _pickMap_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog diag = new OpenFileDialog())
			{
				diag.Title = "Select Project Map";
				diag.Filter = "CodeVeil Project Maps (*.ppm)|*.ppm;*.opm|All Files (*.*)|*.*";
				if (diag.ShowDialog(this) != DialogResult.OK)
					return;

				SelectMap(diag.FileName);
			}
		}

		/// <summary>
		/// Clears _map first, so any failed load leaves no map selected. A missing file is removed
		/// from the recent list (first case-insensitive match) and the list is saved. A load error
		/// returns before the recent list changes. A failure to store the last-map global is
		/// reported but does not stop the selection.
		/// </summary>
		private void SelectMap(string mapFile)
		{
			_map = null;

			if (!File.Exists(mapFile))
			{
				MessageBox.Show(this, "The map file does not exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				foreach (string i in _recentMaps)
				{
					if (String.Compare(i, mapFile, true) == 0)
					{
						_recentMaps.Remove(i);
						break;
					}
				}
				SaveRecentMaps();
				return;
			}

			ProjectMap map = new ProjectMap();
			try
			{
				map.Load(mapFile);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			_map = map;

			DateTime from = default(DateTime);
			DateTime to = default(DateTime);
			// Overwrites both defaults, so the filter always starts at the loaded map's batch
			// range.
			map.GetBatchDateRange(out from, out to);
			_dateFilter.FromDate = from; _dateFilter.ToDate = to; 

			try
			{
				Application.Solution.Globals[GlobalLastMapKey] = mapFile;
				Application.Solution.Globals.VariablePersists[GlobalLastMapKey] = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			AddRecentMap(mapFile);
			_recentMapsList.Text = mapFile;
			// A trace that is already pasted is translated again with the new map, without
			// prompts.
			Translate(true);
		}

		/// <summary>
		/// A missing or empty global leaves the current list unchanged. Splitting drops empty
		/// entries, so "a||b" gives two paths. Any exception is shown in a message box.
		/// </summary>
		private void LoadRecentMaps()
		{
			try
			{
				if (!Application.Solution.Globals.VariableExists[GlobalRecentMapsKey])
					return;


				string s = Application.Solution.Globals[GlobalRecentMapsKey] as string;
				if (s == null || s.Length == 0)
					return;
				_recentMaps.Clear();
				_recentMaps.AddRange(s.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries));
				RefreshRecentMapsList();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// An existing case-insensitive match is moved to the front rather than duplicated, then
		/// the combo box is refilled and the list is persisted.
		/// </summary>
		private void AddRecentMap(string path)
		{
			foreach (string i in _recentMaps)
			{
				if (String.Compare(i, path, true) == 0)
				{
					_recentMaps.Remove(i);
					break;
				}
			}
			_recentMaps.Insert(0, path);
			RefreshRecentMapsList();
			SaveRecentMaps();
		}

		private void SaveRecentMaps()
		{
			try
			{
				Application.Solution.Globals[GlobalRecentMapsKey] = String.Join("|", _recentMaps.ToArray());
				Application.Solution.Globals.VariablePersists[GlobalRecentMapsKey] = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void RefreshRecentMapsList()
		{
			_recentMapsList.Items.Clear();
			_recentMapsList.Items.AddRange(_recentMaps.ToArray());
		}
		#endregion

		/// <summary>
		/// Skips the reload when the selected path equals the current map's Location by exact
		/// string comparison.
		/// </summary>
		private void _recentMapsList_SelectedIndexChanged(object sender, EventArgs e)
		{
			string item = _recentMapsList.SelectedItem as string;
			if (_map != null && _map.Location == item)
				return;

			SelectMap(_recentMapsList.SelectedItem as string);
		}

		#region Search Support
		/// <summary>
		/// Declared from worst to best, because the search code compares statuses with &gt; and
		/// &gt;=.
		/// </summary>
		private enum MatchStatus
		{
			None,
			Partial,
			Inexact,
			Exact
		}

		/// <summary>
		/// Searches projects in solution order and keeps the best status. It stops at the first
		/// project that gives Inexact or better. The finally block sets the label even after an
		/// error: None shows red "not found" text, Exact hides the label, and Partial keeps the
		/// yellow text set by SearchProject.
		/// </summary>
		private void _exceptionView_LineDoubleClick(object sender, ExceptionSelectedArgs e)
		{
			MatchStatus status = MatchStatus.None;

			try
			{
				_searchStatusLabel.Visible = true;
				_searchStatusLabel.BackColor = SystemColors.Highlight;
				_searchStatusLabel.ForeColor = SystemColors.HighlightText;
				_searchStatusLabel.Text = "Searching...";
				ObfuscationMapEntry match = e.Match;
				foreach (EnvDTE.Project p in Application.Solution.Projects)
				{
					MatchStatus lastStatus = SearchProject(p, match, status);
					if (lastStatus > status)
						status = lastStatus;
					if (lastStatus >= MatchStatus.Inexact)
						break;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				switch (status)
				{
					case MatchStatus.None:
						_searchStatusLabel.Text = "Match not found in solution!";
						_searchStatusLabel.BackColor = Color.Red;
						_searchStatusLabel.ForeColor = Color.White;
						break;
					case MatchStatus.Exact:
						_searchStatusLabel.Visible = false;
						break;
				}
			}
		}

		/// <summary>
		/// A solution folder is searched through the sub-projects of its items: an Exact result
		/// returns at once, and otherwise the best status is carried forward. A project without a
		/// code model gives None. The entry is resolved to a type, either the entry itself or, for
		/// a member, its parent, and that type is looked up by its FullValue.
		/// </summary>
		private MatchStatus SearchProject(EnvDTE.Project project, ObfuscationMapEntry match, MatchStatus currentStatus)
		{
			if (project.Kind == EnvDTE.Constants.vsProjectKindSolutionItems)
			{
				foreach (EnvDTE.ProjectItem folderItem in project.ProjectItems)
				{
					if (folderItem.SubProject != null)
					{
						MatchStatus lastStatus = SearchProject(folderItem.SubProject, match, currentStatus);
						if (lastStatus == MatchStatus.Exact)
							return lastStatus;
						if (lastStatus > currentStatus)
							currentStatus = lastStatus;
					}
				}

				return currentStatus;
			}

			if (project.CodeModel == null)
				return MatchStatus.None;

			TypeObfuscationMapEntry type = match as TypeObfuscationMapEntry;
			if (type == null)
				type = match.Parent as TypeObfuscationMapEntry;
			if (type == null)
				return MatchStatus.None;

			EnvDTE.CodeType codeType = project.CodeModel.CodeTypeFromFullName(type.FullValue);
			if (codeType == null)
				return MatchStatus.None;

			// For a member entry, a candidate function must have the same parameter count and a
			// full name that is a prefix of the original signature. Its parameter names must then
			// equal the map's original names in order, and the first full match is opened as
			// Exact.
			if (type != match)
			{
				MethodObfuscationMapEntry method = match as MethodObfuscationMapEntry;
				string fullName = method.GetSignature(MethodSignatureStyle.Cecil | MethodSignatureStyle.ReturnType | MethodSignatureStyle.OriginalNames);
				foreach (EnvDTE.CodeElement elem in codeType.Members)
				{
					EnvDTE.CodeFunction func = elem as EnvDTE.CodeFunction;
					if (func != null && func.Parameters.Count == method.Parameters.Count && fullName.StartsWith(elem.FullName))
					{
						int paramIndex = -1;
						bool found = true;
						foreach (EnvDTE.CodeElement child in elem.Children)
						{
							EnvDTE.CodeParameter param = child as EnvDTE.CodeParameter;
							if (param != null)
							{
								paramIndex++;
								ParameterObfuscationMapEntry paramMatch = method.Parameters[paramIndex];
								if (paramMatch.OriginalValue != param.Name)
								{
									found = false;
									break;
								}
							}
						}

						if (found)
						{
							ShowElement(elem);
							return MatchStatus.Exact;
						}
					}
				}
			}
			
			// Falls back to opening the type declaration, colours the label yellow and reports
			// Partial.
			if (ShowType(codeType))
			{
				_searchStatusLabel.BackColor = Color.Yellow;
				_searchStatusLabel.ForeColor = Color.Black;
				_searchStatusLabel.Text = "Partial match, type only.";
				ShowType(codeType);
				return MatchStatus.Partial;
			}

			return MatchStatus.None;
		}

		/// <summary>
		/// Opens the element's file in the primary view, moves the caret to the start of its header
		/// without extending the selection, and centres that line.
		/// </summary>
		private void ShowElement(EnvDTE.CodeElement element)
		{
			EnvDTE.Window tempWin = element.ProjectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
			tempWin.Activate();
			EnvDTE.TextSelection s = tempWin.Document.Selection as EnvDTE.TextSelection;
			EnvDTE.TextPoint tp = element.GetStartPoint(EnvDTE.vsCMPart.vsCMPartHeader);
			s.MoveToPoint(tp, false);
			s.TopPoint.TryToShow(EnvDTE.vsPaneShowHow.vsPaneShowCentered, 0);
		}

		/// <summary>
		/// Navigates to a type the same way as ShowElement. It returns false only for the one COM
		/// error code tested here, and rethrows every other COM error.
		/// </summary>
		private bool ShowType(EnvDTE.CodeType type)
		{
			try
			{
				EnvDTE.Window tempWin = type.ProjectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
				tempWin.Activate();
				EnvDTE.TextSelection s = tempWin.Document.Selection as EnvDTE.TextSelection;
				EnvDTE.TextPoint tp = type.GetStartPoint(EnvDTE.vsCMPart.vsCMPartHeader);
				s.MoveToPoint(tp, false);
				s.TopPoint.TryToShow(EnvDTE.vsPaneShowHow.vsPaneShowCentered, 0);
				return true;
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				if (ex.ErrorCode == -2147467259)
					return false;
				throw;
			}
		}

		/// <summary>
		/// A single selection dismisses any earlier search result.
		/// </summary>
		private void _exceptionView_LineSelected(object sender, ExceptionSelectedArgs e)
		{
			_searchStatusLabel.Visible = false;
		}

		private void _searchStatusLabel_Click(object sender, EventArgs e)
		{
			_searchStatusLabel.Visible = false;
		}
		#endregion
	}
}
