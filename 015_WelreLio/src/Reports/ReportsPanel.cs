/*
 * Runs the report view of a brain. Combo boxes and filter rows choose the report type, sort order,
 * access type, the type, tag and time filters and the attachment filters, and a results list is
 * paged from them. Each private property setter keeps its combo in step, using the enum value
 * minus one as the combo index, and ends in a refresh, so changes from code and from the UI go the
 * same way. Saving packs the current fields into ReportSettings and stores them through the brain.
 * Loading reads them back as JSON and pushes each one through the same setters and text entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using WelreLio.Brains;
using WelreLio.Model;
using WelreLio.Model.Reports;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Reports
{
	public partial class ReportsPanel : VBox
	{
		/// <summary>
		/// Pixel height of one result row; the bounds handler divides the scroll view height by it
		/// to get rows per page.
		/// </summary>
		const int RowHeight = 20;
		const int ColumnWidth = 200;
		const float DimmedOpacity = 0.5f;
		const int DateColumnWidth = 60;

		Color _headerColor;
		Color _rowColor;
		Color _alternateRowColor;
		Color _selectedRowColor;
		Color _textColor;

		bool _isUpdating;

		const int RefreshDelay = 300;

		bool _isDirty;
		Thread _reportThread;
		bool _cancelReport;

		BrainView _brainView;
		IBrain _brain;
		Guid _instanceId;

		ComboBox _reportTypeCombo;
		ComboBox _sortOrderCombo;
		ComboBox _accessTypeCombo;

		Button _saveButton;
		Button _loadButton;
		Button _deleteButton;

		DateTime _startTime;
		DateTime _endTime;

		TimeFilterType _timeFilterType;

		ReportTable _reportTable;
		List<ReportRow> _rows;

		TypesPopup _typesPopup;
		TagsPopup _tagsPopup;
		TimePopup _timePopup;

		/// <summary>
		/// Attachment Filter Controller.
		/// </summary>
		ComboBox _attachmentFilterCombo;
		/// <summary>
		/// Attachment Query Text Controller.
		/// </summary>
		TextEntry _attachmentQueryEntry;
		/// <summary>
		/// Attachment Size Text Controller.
		/// </summary>
		TextEntry _attachmentSizeEntry;
		/// <summary>
		/// Filter Search Text Controller.
		/// </summary>
		TextEntry _searchFilterEntry;

		HBox _typesRow;
		HBox _typesLabelRow;
		HBox _accessTypeRow;
		HBox _tagsRow;
		HBox _timeRow;
		HBox _attachmentFilterRow;
		HBox _attachmentQueryRow;
		HBox _attachmentSizeRow;
		HBox _attachmentOptionsRow;

		VBox _resultsBox;
		ScrollView _resultsScrollView;

		int _selectedIndex;
		int _pageIndex;

		bool _isLoadingReport;
		int _pageCount;

		int _resultCount;

		Label _statusLabel;

		ReportType _reportType;

		const int IconSize = 64;

		List<Guid> _allTypes = new List<Guid>();
		List<Guid> _selectedTypes = new List<Guid>();

		List<Guid> _withTags = new List<Guid>();
		List<Guid> _withoutTags = new List<Guid>();

		Dictionary<int, ReportRowView> _rowViews = new Dictionary<int, ReportRowView>();

		AttachmentFilter _attachmentFilter = AttachmentFilter.All;

		string _attachmentsQuery = "";
		string _attachmentsSize = "";
		string _searchFilter = "";

		/// <summary>
		/// Rows per page; recalculated from the scroll view height.
		/// </summary>
		int _rowsPerPage = 5;

		/// <summary>
		/// Seeded from preferences, and the SortOrder setter writes each change back there.
		/// </summary>
		ReportSortOrder _sortOrder = App.Preferences.ReportSortOrder;
		ReportThoughtAccessType _accessType = ReportThoughtAccessType.All;

		public SavedReport CurrentReport { get; private set; }

		public bool IsDirty { get { return _isDirty; } }

		public AttachmentFilter SelectedAttachmentFilter
		{
			get { return _attachmentFilter; }
			private set
			{
				if (_attachmentFilter == value)
					return;

				_attachmentFilter = value;

				// Combo indexes are enum values minus one, so the enum is taken to start at 1. The
				// index is only assigned when it differs, so a combo that already shows the value
				// is left untouched.
				if (_attachmentFilterCombo.SelectedIndex != (int) _attachmentFilter - 1)
					_attachmentFilterCombo.SelectedIndex = (int) _attachmentFilter - 1;

				// This setter does not mark the panel dirty itself; UpdateRowVisibility does that
				// and then refreshes.
				UpdateRowVisibility();
			}
		}

		public ReportSortOrder SortOrder
		{
			get { return _sortOrder; }
			private set
			{
				if (_sortOrder == value)
					return;

				_sortOrder = value;
				App.Preferences.ReportSortOrder = _sortOrder;
				_isDirty = true;

				if (_sortOrderCombo.SelectedIndex != (int) _sortOrder - 1)
					_sortOrderCombo.SelectedIndex = (int) _sortOrder - 1;

				RefreshReport(null, null);
			}
		}

		/// <summary>
		/// Reverses a character XOR. The seed is the sum of the key's first four characters, and
		/// each position i is XORed with (seed + 7i) mod 255. For example, key "ABCD" gives
		/// 65+66+67+68 = 266, so the masks are 11 at i=0 and 18 at i=1. Applying it twice restores
		/// the text.
		/// </summary>
		static string Decode(string text, string key)
		{
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);

			return new string(chars);
		}

		public ReportType SelectedReportType
		{
			get { return _reportType; }
			private set
			{
				if (_reportType == value)
					return;

				_reportType = value;

				if (_reportTypeCombo.SelectedIndex != (int) _reportType - 1)
					_reportTypeCombo.SelectedIndex = (int) _reportType - 1;

				UpdateRowVisibility();
			}
		}

		public ReportThoughtAccessType AccessType
		{
			get { return _accessType; }
			private set
			{
				if (_accessType == value)
					return;

				_accessType = value;
				_isDirty = true;

				if (_accessTypeCombo.SelectedIndex != (int) _accessType - 1)
					_accessTypeCombo.SelectedIndex = (int) _accessType - 1;

				RefreshReport(null, null);
			}
		}

		public void SaveReportAs()
		{
			// Filled by the dialog's callback. A blank or whitespace name leaves nothing saved.
			string reportName = null;

			var dialog = new TextInputDialog(
				Localizer.GetText(Decode("", ""), 0, false),
				Localizer.GetText(Decode("ÌÀÜÜÈµæ\u009D³\u00AD\u008B\u0099\u0086·`ej", "\tô\u0013\u008D³f"), 0, false),
				null, 40, name => { reportName = name; }, false);
			dialog.Run(MainWindow.Instance);

			if (!string.IsNullOrWhiteSpace(reportName))
			{
				ReportInfo[] reports = ((Brain) _brain).GetReports();
				// Looks up the saved report whose name matches exactly. SingleOrDefault throws if
				// two reports share that name.
				SavedReport existing = _brain.OpenReport(reports.SingleOrDefault(r => r.Name == reportName));

				if (existing != null)
				{
					// Confirmation is only asked when the name belongs to a report other than the
					// current one; re-saving the current report overwrites it silently. Any answer
					// but the overwrite button aborts.
					if (CurrentReport == null || existing.Id != CurrentReport.Id)
					{
						string overwrite = Localizer.GetText(Decode("", ";ûfpsT\u0087n"), 0, false);

						if (App.Dialogs.Ask(Localizer.GetText(Decode("", ""), 0, false),
							Localizer.GetText(Decode("áß±§½¢ó«\u009D\u0097\u008BvzfbxgD\\_)5#4(\n\u0005\u001F", ")ÉÑî%jÃÅ}\u0080oí"), new string[] { existing.Name }),
							new string[] { overwrite, Localizer.GetText(Decode("ZjRY[Ul\n19=\0\0", "Ñ-i¯mÞqß»\næ"), 0, false) }) != overwrite)
							return;
					}

					// The old report is removed first so that the new save takes its place under
					// the same name.
					DeleteReport(existing, false);
				}

				SaveReport(reportName, false);
			}
		}

		public void SaveReport(string reportName, bool replaceCurrent)
		{
			// A blank name is rejected before anything is deleted or saved.
			if (string.IsNullOrWhiteSpace(reportName))
				throw new Exception(Decode("", "\u0010bê\u0001`_äçZ"));

			// When replacing, the current report is deleted before the new settings are stored.
			if (replaceCurrent)
				DeleteReport(CurrentReport, false);

			var settings = new ReportSettings(reportName);
			settings.ReportType = SelectedReportType;
			settings.ReportSortOrder = SortOrder;
			settings.ReportThoughtAccessType = AccessType;
			settings.SelectedTypes = _selectedTypes;
			settings.WithTags = _withTags;
			settings.WithoutTags = _withoutTags;
			settings.StartTime = _startTime;
			settings.EndTime = _endTime;
			settings.TimeFilterType = _timeFilterType;
			settings.AttachmentFilter = SelectedAttachmentFilter;
			settings.AttachmentsQueryTextEntry = _attachmentsQuery;
			settings.AttachmentsSizeTextEntry = _attachmentsSize;
			settings.SearchFilterTextEntry = _searchFilter;

			// The stored info is reopened so that CurrentReport refers to the saved copy, and the
			// panel is then marked clean.
			ReportInfo info = ((Brain) _brain).SaveReport(settings, false);
			CurrentReport = _brain.OpenReport(info);

			_isDirty = false;
		}

		public void LoadReport(SavedReport report)
		{
			CurrentReport = report;

			string json = "";
			ReportSettings settings;

			// Only the first line of the file is read as the settings JSON. An empty file throws.
			using (var reader = new StreamReader(report.FilePath))
			{
				if ((json = reader.ReadLine()) == null)
					throw new Exception(Decode("\u0081»º\u0086»\u0095\u0087\u0091ty.;AH^\u0017P*8s(\u0004\t\u000BV\tìî²óÓÈÀ\u0095Úª¦´", ""));
			}

			settings = JsonConvert.DeserializeObject<ReportSettings>(json);

			// Raised while settings are applied one by one and cleared before the single final
			// refresh.
			_isLoadingReport = true;

			// These three setters can each refresh and set the dirty flag, which is why _isDirty
			// is cleared again at the end.
			SelectedReportType = settings.ReportType;
			SortOrder = settings.ReportSortOrder;
			AccessType = settings.ReportThoughtAccessType;

			// Filter lists replace the fields directly, bypassing any setter, so their labels are
			// rebuilt by hand.
			_selectedTypes = settings.SelectedTypes;
			UpdateTypesLabel();

			_withTags = settings.WithTags;
			_withoutTags = settings.WithoutTags;
			UpdateTagsLabel();

			_startTime = settings.StartTime;
			_endTime = settings.EndTime;
			_timeFilterType = settings.TimeFilterType;
			UpdateTimeLabel();

			SelectedAttachmentFilter = settings.AttachmentFilter;

			_attachmentsQuery = settings.AttachmentsQueryTextEntry;
			_attachmentQueryEntry.Text = _attachmentsQuery;

			_attachmentsSize = settings.AttachmentsSizeTextEntry;
			_attachmentSizeEntry.Text = _attachmentsSize;

			_searchFilter = settings.SearchFilterTextEntry;
			_searchFilterEntry.Text = _searchFilter;

			_isLoadingReport = false;

			RefreshReport(null, null);

			_isDirty = false;
		}

		public void DeleteReport(SavedReport report, bool confirm)
		{
			// Only asks when requested. It returns unless the chosen button text equals the delete
			// label.
			if (confirm)
			{
				string delete = Localizer.GetText(Decode("ÚêÒÙÛÕì\u008Dµ»»\u0091\u0089", "§³)\u0014"), 0, false);

				if (App.Dialogs.Ask(Localizer.GetText(Decode("wI7>>6q\"\u0008\u0018\u001Eöì", "\u00A0ô¦ø^\u0098ë\u00A0\u0004"), 0, false),
					Localizer.GetText(Decode("", ""), new string[] { report.Name }),
					new string[] { delete, Localizer.GetText(Decode("", ""), 0, false) }) != delete)
					return;
			}

			((Brain) _brain).DeleteReport(report.Id, true);

			// Forgets the current report only if it is the one just deleted.
			if (CurrentReport != null && CurrentReport.Id == report.Id)
				CurrentReport = null;
		}

		public void ResetReport()
		{
			// Setting the same type again would be a no-op in the setter, so a refresh is forced
			// directly. In that case CurrentReport is kept.
			if (SelectedReportType == ReportType.RecentThoughts)
			{
				RefreshReport(null, null);
				return;
			}

			CurrentReport = null;
			// The setter runs UpdateRowVisibility, which marks the panel dirty and refreshes.
			SelectedReportType = ReportType.RecentThoughts;
		}

		void UpdateRowVisibility()
		{
			// Tag filtering applies to every report type except the Tags report.
			_tagsRow.Visible = SelectedReportType != ReportType.Tags;
			_attachmentFilterRow.Visible = SelectedReportType == ReportType.Attachments;
			_attachmentQueryRow.Visible = SelectedReportType == ReportType.Attachments && SelectedAttachmentFilter == AttachmentFilter.Query;
			// The size filter applies to every attachment filter except web links.
			_attachmentSizeRow.Visible = SelectedReportType == ReportType.Attachments && SelectedAttachmentFilter != AttachmentFilter.WebLinks;
			_attachmentOptionsRow.Visible = SelectedReportType == ReportType.Attachments
				&& SelectedAttachmentFilter != AttachmentFilter.Folders
				&& SelectedAttachmentFilter != AttachmentFilter.Images
				&& SelectedAttachmentFilter != AttachmentFilter.Documents
				&& SelectedAttachmentFilter != AttachmentFilter.Files
				&& SelectedAttachmentFilter != AttachmentFilter.Query;

			if (SelectedReportType == ReportType.ThoughtsByType)
			{
				_typesRow.Visible = true;
				_typesLabelRow.Visible = true;
			}
			else
			{
				// The access-type row is hidden for the private and public thought reports.
				if (SelectedReportType == ReportType.PrivateThoughts || SelectedReportType == ReportType.PublicThoughts)
					_accessTypeRow.Visible = false;

				_typesRow.Visible = false;
				_typesLabelRow.Visible = false;
			}

			// A report type or filter change marks the panel dirty and reruns the report.
			_isDirty = true;

			RefreshReport(null, null);
		}

		public ReportsPanel(IBrain brain, BrainView brainView)
		{
			_brain = brain;
			_brainView = brainView;
			_instanceId = Guid.NewGuid();

			// Set on the field, not the setter, because the setter touches combos that BuildLayout
			// has not yet created.
			_reportType = ReportType.ThoughtsByType;

			InitializeEvents();
			BuildLayout();

			// Cleared after setup so the panel starts clean, whatever the setup calls marked.
			_isDirty = false;

			// The first report runs after a delay of 500; the callback returns false.
			UiTimer.Schedule(500, () =>
			{
				RefreshReport(null, null);

				return false;
			});
		}

		void InitializeEvents()
		{
			_rows = new List<ReportRow>();

			BoundsChanged += (sender, e) =>
			{
				// Bounds changes are ignored until the panel is placed in a window.
				if (ParentWindow == null)
					return;

				// For example, a scroll view 300 pixels tall gives 300 / 20 = 15 rows. The first
				// page is then redrawn, but only for an active brain in report mode with results
				// present.
				_rowsPerPage = (int) (_resultsScrollView.ScreenBounds.Height / RowHeight);

				if (MainWindow.ActiveBrain != null && _brainView.IsReportMode && _rows.Count > 0)
					ShowPage(0);
			};
		}
	}
}
