/*
 * Holds the filter state of one reports panel (report type, sort order, access type, tag, type,
 * time, attachment and search filters) and keeps the matching combo boxes in step with the
 * property setters. Changing a setting through a setter or through UpdateReportControls marks the
 * panel modified and reruns the report. SaveReport packs the current state into a ReportDefinition
 * and stores it through the brain cast to IReportStore. LoadReport reads one back as JSON, pushes
 * it through the same setters and runs the report once at the end. The _isModified flag feeds
 * HasUnsavedChanges and is cleared after a save or a load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WelreLio.Brains;
using WelreLio.Core;
using WelreLio.Core.Reports;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Reports
{
    public partial class ReportsPanel : VBox
    {
        private List<Guid> _withTags = new List<Guid>();
        private List<Guid> _selectedTypes = new List<Guid>();
        private List<Guid> _withoutTags = new List<Guid>();
        private List<Guid> _visibleThoughtIds = new List<Guid>();
        private Dictionary<int, ReportRow> _rowsByIndex = new Dictionary<int, ReportRow>();
        /// <summary>
        /// Starts from the sort order kept in application settings; the CurrentSortOrder setter
        /// writes changes back there.
        /// </summary>
        private ReportSortOrder _sortOrder = AppServices.Settings.ReportSortOrder;
        private string _attachmentsQuery = "";
        private string _attachmentsSize = "";
        private string _searchFilter = "";
        private const float DimmedOpacity = 0.5f;
        /// <summary>
        /// Placeholder until the BoundsChanged handler in InitializeResults works out how many rows
        /// fit in the results scroll view.
        /// </summary>
        private int _rowsPerPage = 5;
        private const int ColumnPadding = 60;
        private const int HeaderHeight = 30;
        private const int RowHeight = 20;
        private ThoughtAccessType _accessType = ThoughtAccessType.All;
        private ReportsHost _host = null;
        private bool _cancelRequested = false;
        private AttachmentFilter _attachmentFilter = AttachmentFilter.All;
        private bool _isRunning = false;
        /// <summary>
        /// A fresh Guid for each panel instance, made in the constructor.
        /// </summary>
        private Guid _panelId;
        private const int ThumbnailSize = 64;
        private const int NameColumnWidth = 300;

        private WelreLio.Brains.Brain _brain;

        private bool _isModified = false;
        private Color _backgroundColor;
        private Color _headerColor;
        private Color _borderColor;
        private Color _rowColor;
        private Color _alternateRowColor;
        private int _pageIndex;
        private int _pageCount;
        private bool _isLoadingReport = false;
        private int _resultCount;
        private System.Threading.Thread _reportThread;
        private ComboBox _reportTypeCombo;
        private ComboBox _sortOrderCombo;
        private ComboBox _accessTypeCombo;
        private ScrollView _resultsScroll;
        private int _hoverIndex;
        private DateTime _startTime;
        private DateTime _endTime;
        private Xwt.Label _statusLabel;
        private ComboBox _attachmentFilterCombo;
        private TextEntry _attachmentQueryEntry;
        private TextEntry _attachmentSizeEntry;
        private TextEntry _searchFilterEntry;

        private Button _typesButton;
        private Button _tagsButton;
        private Button _timeButton;
        private HBox _withTagsRow;
        private HBox _withoutTagsRow;
        private HBox _timeRow;
        private HBox _sortRow;
        private HBox _accessRow;
        private HBox _attachmentFilterRow;
        private HBox _attachmentQueryRow;
        private HBox _attachmentOptionsRow;
        private HBox _attachmentSizeRow;
        private VBox _resultsBox;
        private ReportType _reportType;
        private TimeFilterType _timeFilterType;
        private ReportResultView _resultView;
        private List<ReportResult> _results;
        private TypeFilterPopup _typeFilterPopup;
        private TagFilterPopup _tagFilterPopup;
        private TimeFilterPopup _timeFilterPopup;

        public SavedReport CurrentSavedReport { get; private set; }

        public bool HasUnsavedChanges
        {
            get { return _isModified; }
        }

        public AttachmentFilter CurrentAttachmentFilter
        {
            get { return _attachmentFilter; }
            private set
            {
                if (_attachmentFilter == value)
                    return;
                _attachmentFilter = value;
                // The combo index is the enum value minus one, so a value of 3 selects item 2. The
                // equality check above returns early, so setting the combo back to the same value
                // does nothing more.
                if (_attachmentFilterCombo.SelectedIndex != (int)_attachmentFilter - 1)
                    _attachmentFilterCombo.SelectedIndex = (int)_attachmentFilter - 1;
                UpdateReportControls();
            }
        }

        public ReportSortOrder CurrentSortOrder
        {
            get { return _sortOrder; }
            private set
            {
                if (_sortOrder == value)
                    return;
                _sortOrder = value;
                // The new order is written to settings straight away, before the report reruns.
                AppServices.Settings.ReportSortOrder = _sortOrder;
                _isModified = true;
                if (_sortOrderCombo.SelectedIndex != (int)_sortOrder - 1)
                    _sortOrderCombo.SelectedIndex = (int)_sortOrder - 1;
                // Sort order and access type rerun the report directly. Report type and attachment
                // filter go through UpdateReportControls instead, which also reruns it.
                RunReport(null, null);
            }
        }

        public ReportType CurrentReportType
        {
            get { return _reportType; }
            private set
            {
                if (_reportType == value)
                    return;
                _reportType = value;
                if (_reportTypeCombo.SelectedIndex != (int)_reportType - 1)
                    _reportTypeCombo.SelectedIndex = (int)_reportType - 1;
                UpdateReportControls();
            }
        }

        public ThoughtAccessType CurrentAccessType
        {
            get { return _accessType; }
            private set
            {
                if (_accessType == value)
                    return;
                _accessType = value;
                _isModified = true;
                if (_accessTypeCombo.SelectedIndex != (int)_accessType - 1)
                    _accessTypeCombo.SelectedIndex = (int)_accessType - 1;
                RunReport(null, null);
            }
        }

        public ReportsPanel(WelreLio.Brains.Brain brain, ReportsHost host)
        {
            _brain = brain;
            _host = host;
            _panelId = Guid.NewGuid();
            _reportType = ReportType.Thoughts;
            // The BoundsChanged handler added here reads _resultsScroll, which BuildLayout
            // creates. The handler returns early while ParentWindow is null.
            InitializeResults();
            BuildLayout();
            // Cleared after the layout is built so the new panel starts with no unsaved changes.
            _isModified = false;
            // The first report runs from a scheduled callback with a delay of 500 rather than
            // inside the constructor. The callback returns false.
            UiTimer.Schedule(500, () =>
            {
                RunReport(null, null);
                return false;
            });
        }

        /// <summary>
        /// Derives a seed by adding the first four characters of key, so key needs at least four
        /// characters. Each character is then XORed with (seed + i * 7) % 255, since % binds
        /// tighter than ^. For example, a seed of 400 at i = 2 gives (400 + 14) % 255 = 159.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        public void SaveReportAs()
        {
            string reportName = null;
            TextInputDialog dialog = new TextInputDialog(
                Localizer.Translate(DecodeString("", "Ntî£\u001C"), 0, false),
                Localizer.Translate(DecodeString("½\u0093\u008Dj~g4sM_YO0\u000534\u0005", ""), 0, false),
                null,
                40,
                name => reportName = name,
                false);
            dialog.Run(DesktopApp.MainWindow);
            if (string.IsNullOrWhiteSpace(reportName))
                return;

            ReportInfo[] savedReports = ((IReportStore)_brain).GetSavedReports();
            // SingleOrDefault matches names exactly and throws if two saved reports share the
            // name.
            SavedReport existing = _brain.ToSavedReport(savedReports.SingleOrDefault(r => r.Name == reportName));
            if (existing != null)
            {
                // A name that belongs to the report already loaded is overwritten without asking.
                // A name that belongs to any other saved report needs the overwrite answer first.
                if (CurrentSavedReport == null || existing.Id != CurrentSavedReport.Id)
                {
                    string overwrite = Localizer.Translate(DecodeString("©\u0087\u008Duga8RRN@N2.:0", ""), 0, false);
                    string answer = AppServices.Dialogs.AskQuestion(
                        Localizer.Translate(DecodeString("\u008Aº¢©\u008B\u0085Ü¶wm}aoM_W", ""), 0, false),
                        Localizer.Translate(DecodeString("OA[]K4i\u0001#9\u0011\u001D\u0003\u0011\u000BãÎûõÄÀÂÚß±¥¼´", "S'\u0017\u008B3kÆïe5Ë"), new string[] { existing.DisplayName }),
                        new string[] { overwrite, Localizer.Translate(DecodeString("", "4ÌÙyUR"), 0, false) });
                    if (answer != overwrite)
                        return;
                }
                // The old entry is removed without a second confirmation before the new one is
                // written.
                DeleteReport(existing, false);
            }
            SaveReport(reportName, false);
        }

        public void SaveReport(string reportName, bool replaceCurrent)
        {
            if (string.IsNullOrWhiteSpace(reportName))
                throw new Exception(DecodeString("çÊÜ×¯³î¦½\u0095\u008FÑ\u008Aewagh\u0003]XLW)8 {\u0003I\u001E\u0016\u0013à", "öÏti1î0x"));
            // Removes the loaded report without confirmation, so saving under a new name takes its
            // place.
            if (replaceCurrent)
                DeleteReport(CurrentSavedReport, false);

            ReportDefinition definition = new ReportDefinition(reportName);
            definition.ReportType = CurrentReportType;
            definition.ReportSortOrder = CurrentSortOrder;
            definition.ReportThoughtAccessType = CurrentAccessType;
            // The filter lists are handed to the definition as they are, not copied here.
            definition.SelectedTypes = _selectedTypes;
            definition.WithTags = _withTags;
            definition.WithoutTags = _withoutTags;
            definition.StartTime = _startTime;
            definition.EndTime = _endTime;
            definition.TimeFilterType = _timeFilterType;
            definition.AttachmentFilter = CurrentAttachmentFilter;
            definition.AttachmentsQueryTextEntry = _attachmentsQuery;
            definition.AttachmentsSizeTextEntry = _attachmentsSize;
            definition.SearchFilterTextEntry = _searchFilter;

            ReportInfo info = ((IReportStore)_brain).SaveReport(definition, false);
            // The stored result becomes the loaded report, so a later SaveReportAs with the same
            // name overwrites it without asking.
            CurrentSavedReport = _brain.ToSavedReport(info);
            _isModified = false;
        }

        public void LoadReport(SavedReport report)
        {
            CurrentSavedReport = report;
            string json = "";
            ReportDefinition definition;
            using (StreamReader reader = new StreamReader(report.FilePath))
            {
                // Only the first line of the file is read and treated as the whole JSON
                // definition. An empty file throws.
                if ((json = reader.ReadLine()) == null)
                    throw new Exception(DecodeString("\u0081»º\u0086»\u0095\u0087\u0091ty.;AH^\u0017P*8s(\u0004\t\u000BV\tìî²óÓÈÀ\u0095Úª¦´", "o²\u001A\u0091:\"Ú"));
            }
            definition = JsonConvert.DeserializeObject<ReportDefinition>(json);

            // Held true while the definition is applied, since the report type, sort, access and
            // attachment setters each may rerun the report or mark the panel modified.
            _isLoadingReport = true;
            CurrentReportType = definition.ReportType;
            CurrentSortOrder = definition.ReportSortOrder;
            CurrentAccessType = definition.ReportThoughtAccessType;
            _selectedTypes = definition.SelectedTypes;
            UpdateTypesButton();
            // The panel takes the definition's lists themselves as its filter lists.
            _withTags = definition.WithTags;
            _withoutTags = definition.WithoutTags;
            UpdateTagsButton();
            _startTime = definition.StartTime;
            _endTime = definition.EndTime;
            _timeFilterType = definition.TimeFilterType;
            UpdateTimeButton();
            CurrentAttachmentFilter = definition.AttachmentFilter;
            _attachmentsQuery = definition.AttachmentsQueryTextEntry;
            _attachmentQueryEntry.Text = _attachmentsQuery;
            _attachmentsSize = definition.AttachmentsSizeTextEntry;
            _attachmentSizeEntry.Text = _attachmentsSize;
            _searchFilter = definition.SearchFilterTextEntry;
            _searchFilterEntry.Text = _searchFilter;
            _isLoadingReport = false;
            RunReport(null, null);
            // Cleared after the final run because the setters above set _isModified to true.
            _isModified = false;
        }

        public void DeleteReport(SavedReport report, bool confirm)
        {
            if (confirm)
            {
                string delete = Localizer.Translate(DecodeString("«\u0085\u0083\u008Aic:_GEUC[", "hSv·âZ\nøÇ\u009F·"), 0, false);
                string answer = AppServices.Dialogs.AskQuestion(
                    Localizer.Translate(DecodeString("", "?ñ\u0011\u0097Z"), 0, false),
                    Localizer.Translate(DecodeString("xTHP49z\u001F\u0007\u0005\u0015\u0003\u001BÆãýüÈÚÂ×É\u00AD¤¼", ""), new string[] { report.DisplayName }),
                    new string[] { delete, Localizer.Translate(DecodeString("\u0008$,+\t\u0003Z8ãçóòò", "Q\u0017¨9&5"), 0, false) });
                if (answer != delete)
                    return;
            }
            ((IReportStore)_brain).RemoveSavedReport(report.Id, true);
            if (CurrentSavedReport != null && CurrentSavedReport.Id == report.Id)
                CurrentSavedReport = null;
        }

        public void ShowDefaultReport()
        {
            // When the type is already Recent, the setter below would return early without running
            // anything, so the report is rerun here directly.
            if (CurrentReportType == ReportType.Recent)
            {
                RunReport(null, null);
                return;
            }
            // Detaches any loaded saved report; setting the type then reruns through
            // UpdateReportControls.
            CurrentSavedReport = null;
            CurrentReportType = ReportType.Recent;
        }

        private void UpdateReportControls()
        {
            // Summary reports hide the sort row. The attachment rows below show only for
            // Attachments reports and then depend on the attachment filter.
            _sortRow.Visible = CurrentReportType != ReportType.Summary;
            _attachmentFilterRow.Visible = CurrentReportType == ReportType.Attachments;
            // The query row shows only for ContentSearch. The options row shows for every filter
            // except NoAttachments.
            _attachmentQueryRow.Visible = CurrentReportType == ReportType.Attachments
                && CurrentAttachmentFilter == AttachmentFilter.ContentSearch;
            _attachmentOptionsRow.Visible = CurrentReportType == ReportType.Attachments
                && CurrentAttachmentFilter != AttachmentFilter.NoAttachments;
            // The size row stays hidden for Folders, WebLinks, Notes, Files and ContentSearch, so
            // it shows for the remaining attachment filters.
            _attachmentSizeRow.Visible = CurrentReportType == ReportType.Attachments
                && CurrentAttachmentFilter != AttachmentFilter.Folders
                && CurrentAttachmentFilter != AttachmentFilter.WebLinks
                && CurrentAttachmentFilter != AttachmentFilter.Notes
                && CurrentAttachmentFilter != AttachmentFilter.Files
                && CurrentAttachmentFilter != AttachmentFilter.ContentSearch;

            if (CurrentReportType == ReportType.Thoughts)
            {
                _withTagsRow.Visible = true;
                _withoutTagsRow.Visible = true;
            }
            else
            {
                // This method only ever hides the time row, for Events and Reminders; it never
                // sets it visible.
                if (CurrentReportType == ReportType.Events || CurrentReportType == ReportType.Reminders)
                    _timeRow.Visible = false;
                _withTagsRow.Visible = false;
                _withoutTagsRow.Visible = false;
            }
            // Every call counts as a change and reruns the report, including calls made while
            // LoadReport applies a definition.
            _isModified = true;
            RunReport(null, null);
        }

        private void InitializeResults()
        {
            _results = new List<ReportResult>();
            BoundsChanged += (sender, e) =>
            {
                if (ParentWindow == null)
                    return;
                // Rows per page is the scroll view height divided by 20, truncated. A height of
                // 430 gives 21 rows.
                _rowsPerPage = (int)(_resultsScroll.ScreenBounds.Height / 20d);
                // Goes back to the first page only when a brain window is active, the reports pane
                // is showing and there are results to page.
                if (DesktopApp.ActiveBrainWindow != null && _host.IsReportsPaneVisible && _results.Count > 0)
                    ShowResultsPage(0);
            };
        }
    }

}
