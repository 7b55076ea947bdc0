/*
 * Holds the state and actions of a search/report tab: the report kind, sort order, access filter,
 * chosen types and tags, time range, attachment filter and text queries. The enum properties copy
 * each change into their combo boxes, mark the tab as changed and re-run RefreshResults, either
 * directly or through UpdateFilterVisibility. SaveReport writes this filter state as a
 * ReportDefinition through the brain. LoadReport reads the first line of a report file as JSON and
 * applies it with _suppressRefresh set, then refreshes once. The resize handler works out how many
 * rows the results scroll view can show.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using WelreLio.Core;
using WelreLio.Core.Reports;
using WelreLio.Engine;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Search
{
    public partial class SearchTabWidget : VBox
    {
        /// <summary>
        /// Pixel height of one result row; the resize handler divides the scroll view height by
        /// this to get _visibleRowCount.
        /// </summary>
        private const int RowHeight = 20;
        private const int HeaderHeight = 30;
        private const float DimmedOpacity = 0.5f;
        private const int ColumnWidth = 60;
        private Color _textColor;
        private Color _backgroundColor;
        private Color _selectedColor;
        private Color _hoverColor;
        private Color _borderColor;
        private bool _isLoading;
        private const int RefreshDelay = 300;
        private bool _hasChanges;
        private Thread _loadThread;
        private bool _isInitialized;
        private SearchHost _searchHost;
        private BrainBase _brain;
        private Guid _instanceId;
        private ComboBox _reportTypeCombo;
        private ComboBox _sortOrderCombo;
        private ComboBox _accessTypeCombo;
        private Button _saveButton;
        private Button _loadButton;
        private Button _deleteButton;
        private DateTime _startTime;
        private DateTime _endTime;
        private TimeFilterType _timeFilterType;
        private ReportFilterPanel _filterPanel;
        private List<ReportPage> _pages;
        private SearchTabWidget.TypesPicker _typesPicker;
        private SearchTabWidget.TagsPicker _tagsPicker;
        private SearchTabWidget.DatePicker _datePicker;
        private ComboBox _attachmentFilterCombo;
        private TextEntry _attachmentsQueryEntry;
        private TextEntry _attachmentsSizeEntry;
        private TextEntry _searchFilterEntry;
        private HBox _timeRangeBox;
        private HBox _timeFilterBox;
        private HBox _accessTypeBox;
        private HBox _sortOrderBox;
        private HBox _typesBox;
        private HBox _attachmentFilterBox;
        private HBox _attachmentsSizeBox;
        private HBox _attachmentsQueryBox;
        private HBox _searchFilterBox;
        private VBox _resultsBox;
        private ScrollView _resultsScroll;
        private int _firstVisibleRow;
        private int _lastVisibleRow;
        private bool _suppressRefresh;
        private int _scrollRow;
        private int _totalRows;
        private Label _statusLabel;
        private ReportType _reportType;
        private const int IconSize = 64;

        /// <summary>
        /// Set by SaveReport and LoadReport; cleared by ShowRecent and by deleting the report it
        /// points to.
        /// </summary>
        public Report CurrentReport { get; private set; }

        /// <summary>
        /// True after sort, access or filter-visibility changes; reset by the constructor,
        /// SaveReport and LoadReport.
        /// </summary>
        public bool HasUnsavedChanges { get { return _hasChanges; } }

        /// <summary>
        /// Adds the first four key characters into a seed, then XORs each character i with (seed +
        /// i * 7) % 255, since % binds tighter than ^. With a seed of 100 the masks are 100, 107,
        /// 114 and so on. The key must have at least four characters or indexing throws.
        /// </summary>
        static string Deobfuscate(string text, string key)
        {
            var seed = (char)(key[0]
                + key[1]
                + key[2]
                + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Setters below map an enum value v to combo index v - 1, so value 3 selects index 2;
        /// assigning the current value returns at once.
        /// </summary>
        public AttachmentFilterType AttachmentFilter
        {
            get { return _attachmentFilter; }
            private set
            {
                if (_attachmentFilter == value)
                    return;
                _attachmentFilter = value;
                // The combo is written only when its index differs, so a combo that already shows
                // the value is left as it is.
                if (_attachmentFilterCombo.SelectedIndex != (int)_attachmentFilter - 1)
                    _attachmentFilterCombo.SelectedIndex = (int)_attachmentFilter - 1;
                // Changing the attachment filter changes which attachment boxes appear, so
                // visibility is recomputed; that call also marks changes and refreshes.
                UpdateFilterVisibility();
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
                // The new order is written to user settings as well, which is where the _sortOrder
                // field gets its first value.
                Shared.UserSettings.ReportSortOrder = _sortOrder;
                _hasChanges = true;
                if (_sortOrderCombo.SelectedIndex != (int)_sortOrder - 1)
                    _sortOrderCombo.SelectedIndex = (int)_sortOrder - 1;
                RefreshResults(null, null);
            }
        }

        public ReportType ReportType
        {
            get { return _reportType; }
            private set
            {
                if (_reportType == value)
                    return;
                _reportType = value;
                if (_reportTypeCombo.SelectedIndex != (int)_reportType - 1)
                    _reportTypeCombo.SelectedIndex = (int)_reportType - 1;
                // UpdateFilterVisibility sets _hasChanges and refreshes, so this setter does
                // neither itself.
                UpdateFilterVisibility();
            }
        }

        public ThoughtAccessType AccessType
        {
            get { return _accessType; }
            private set
            {
                if (_accessType == value)
                    return;
                _accessType = value;
                _hasChanges = true;
                if (_accessTypeCombo.SelectedIndex != (int)_accessType - 1)
                    _accessTypeCombo.SelectedIndex = (int)_accessType - 1;
                RefreshResults(null, null);
            }
        }

        /// <summary>
        /// Asks for a name; if a different saved report already uses it, asks before replacing it,
        /// then deletes that report without a second prompt and saves under the name.
        /// </summary>
        public void SaveReportAs()
        {
            string reportName = null;
            var dialog = new TextInputDialog(Localization.Translate("0foP4ROJwKmp71OgxjXYrPH8dXaZ1U9vucan0Yais59MHENU0b/ECPv+QBJ/kAbTpA==", 0, false), Localization.Translate("/ETY72jbkD3axLo1MHxkZ/r4fMHufuZFALzHfpw4cBw=", 0, false), null, 40, (enteredName) =>
            {
                // The dialog gives back the name only through this callback; a blank or cancelled
                // name leaves reportName null, and nothing is saved.
                reportName = enteredName;
            }, false);
            dialog.Run(App.MainWindow);
            if (!string.IsNullOrWhiteSpace(reportName))
            {
                var reportThoughts = ((LocalBrain)_brain).GetReportThoughts();
                // SingleOrDefault throws if two report thoughts share the name.
                var existingReport = _brain.GetReport(reportThoughts.SingleOrDefault(thought => thought.Name == reportName));
                if (existingReport != null)
                {
                    // Overwriting the report that is already loaded needs no confirmation; only a
                    // clash with another report asks.
                    if (CurrentReport == null || existingReport.Id != CurrentReport.Id)
                    {
                        var replaceLabel = Localization.Translate(Deobfuscate("tH0?=7N(\u0018\u0010\u000Eôøøìú", "\réìRYÔX\u0005[â"), 0, false);
                        // Confirm returns the label of the chosen button; any answer other than
                        // the replace label stops the save.
                        if (Shared.MessageBoxes.Confirm(Localization.Translate(Deobfuscate("4\u0008ðÿý÷\u008EèØÐÎ´¸¸¬º", ">1O·DL\\"), 0, false), Localization.Translate("xcxG4gscvCbto/tsJtYPeJ+SwgTvkz3wXGjwNPG2QhYKtInbIlppMHWn", new string[] { existingReport.Name }), new string[] { replaceLabel, Localization.Translate(Deobfuscate("Ìàè×Åß\u0096ü§£·¾\u008E", "t\u0001HÐÑ{"), 0, false) }) != replaceLabel)
                            return;
                    }

                    DeleteReport(existingReport, false);
                }
                SaveReport(reportName, false);
            }
        }

        /// <summary>
        /// Throws on a blank name. With replaceCurrent the current report is deleted, without a
        /// prompt, before the new definition is written. CurrentReport is then reloaded from the
        /// saved thought.
        /// </summary>
        public void SaveReport(string reportName, bool replaceCurrent)
        {
            if (string.IsNullOrWhiteSpace(reportName))
                throw new Exception(Deobfuscate("áÈÞÙÑ±ì\u00A0»\u0097\u008DÏ\u0084\u0098ucan\u0001_FBU+>&y\u0001G\0\u0014\u0011æ", "\u008BcíÅG\u0019³9$"));
            if (replaceCurrent)
                DeleteReport(CurrentReport, false);
            var definition = new ReportDefinition(reportName)
            {
                ReportType = ReportType,
                ReportSortOrder = SortOrder,
                ReportThoughtAccessType = AccessType,
                SelectedTypes = _selectedTypes,
                WithTags = _withTags,
                WithoutTags = _withoutTags,
                StartTime = _startTime,
                EndTime = _endTime,
                TimeFilterType = _timeFilterType,
                AttachmentFilter = AttachmentFilter,
                AttachmentsQueryTextEntry = _attachmentsQuery,
                AttachmentsSizeTextEntry = _attachmentsSize,
                SearchFilterTextEntry = _searchFilter
            };
            // The cast means _brain must be a LocalBrain; any other BrainBase type makes it throw
            // InvalidCastException.
            var reportThought = ((LocalBrain)_brain).SaveReportDefinition(definition, false);
            CurrentReport = _brain.GetReport(reportThought);
            _hasChanges = false;
        }

        /// <summary>
        /// Only the first line of the file is read; an empty file throws before any state changes.
        /// </summary>
        public void LoadReport(Report report)
        {
            CurrentReport = report;
            string line = "";
            using (var reader = new StreamReader(report.FilePath))
                if ((line = reader.ReadLine()) == null)
                    throw new Exception(Deobfuscate("ÎæñóÌÀÜÜÈµòïµ¼\u008AË\u009C\u0096u(}s|@\u000BFQ%g$&3\rJ\u0017\u0011\u0013ã", "WÙçi\u0012\u008C"));
            var definition = JsonConvert.DeserializeObject<ReportDefinition>(line);
            // The setters below each call RefreshResults; the flag stays set until all fields are
            // applied, and then a single refresh runs.
            _suppressRefresh = true;
            ReportType = definition.ReportType;
            SortOrder = definition.ReportSortOrder;
            AccessType = definition.ReportThoughtAccessType;
            // List and text fields are assigned to their fields directly, so each picker or entry
            // is updated by hand right after.
            _selectedTypes = definition.SelectedTypes;
            UpdateTypesPicker();
            _withTags = definition.WithTags;
            _withoutTags = definition.WithoutTags;
            UpdateTagsPicker();
            _startTime = definition.StartTime;
            _endTime = definition.EndTime;
            _timeFilterType = definition.TimeFilterType;
            UpdateTimeFilter();
            AttachmentFilter = definition.AttachmentFilter;
            _attachmentsQuery = definition.AttachmentsQueryTextEntry;
            _attachmentsQueryEntry.Text = _attachmentsQuery;
            _attachmentsSize = definition.AttachmentsSizeTextEntry;
            _attachmentsSizeEntry.Text = _attachmentsSize;
            _searchFilter = definition.SearchFilterTextEntry;
            _searchFilterEntry.Text = _searchFilter;
            _suppressRefresh = false;
            RefreshResults(null, null);
            // Cleared last, because the setters above set _hasChanges while applying the loaded
            // values.
            _hasChanges = false;
        }

        /// <summary>
        /// With confirm, anything other than the delete button cancels. After deletion,
        /// CurrentReport is cleared if it had the same Id.
        /// </summary>
        public void DeleteReport(Report report, bool confirm)
        {
            if (confirm)
            {
                var deleteLabel = Localization.Translate(Deobfuscate("\n:\")\u000B\u0005\\=åëëáù", "\u0006xYpsÖ*a\u0084Ø0"), 0, false);
                if (Shared.MessageBoxes.Confirm(Localization.Translate(Deobfuscate("ðÌ´³¡»ò§\u008F\u009D\u009Dtb", "`ä\u0088ä\t\u0019ãz¹© :"), 0, false), Localization.Translate(Deobfuscate("qOAWM2c\u0010>\u000E\u000C\u0004\u0012=êâõóÓÅÎÂÔ«¥", "Ó\u0014Tæ0"), new string[] { report.Name }), new string[] { deleteLabel, Localization.Translate(Deobfuscate("Ìàè×Åß\u0096ü§£·¾\u008E", "t\u0001HÐÑ{"), 0, false) }) != deleteLabel)
                    return;
            }
            ((LocalBrain)_brain).DeleteReport(report.Id, true);
            if (CurrentReport != null && CurrentReport.Id == report.Id)
                CurrentReport = null;
        }

        public void ShowRecent()
        {
            // If the tab already shows Recent, the setter would return early without refreshing,
            // so a refresh is called directly.
            if (ReportType == ReportType.Recent)
            {
                RefreshResults(null, null);
                return;
            }
            CurrentReport = null;
            // Setting a new type goes through UpdateFilterVisibility, which refreshes the results.
            ReportType = ReportType.Recent;
        }

        /// <summary>
        /// Shows sort order for every report kind except Calendar. The attachment boxes appear only
        /// for Attachments reports. Time controls appear only for Search.
        /// </summary>
        void UpdateFilterVisibility()
        {
            _sortOrderBox.Visible = ReportType != ReportType.Calendar;
            _attachmentFilterBox.Visible = ReportType == ReportType.Attachments;
            _attachmentsSizeBox.Visible = ReportType == ReportType.Attachments && AttachmentFilter == AttachmentFilterType.BySize;
            _attachmentsQueryBox.Visible = ReportType == ReportType.Attachments && AttachmentFilter != AttachmentFilterType.WebLinks;
            // The search filter box is hidden for the Folders, Images, Internal, Files and BySize
            // attachment filters and shown for the other attachment filters.
            _searchFilterBox.Visible = ReportType == ReportType.Attachments && AttachmentFilter != AttachmentFilterType.Folders && AttachmentFilter != AttachmentFilterType.Images && AttachmentFilter != AttachmentFilterType.Internal && AttachmentFilter != AttachmentFilterType.Files && AttachmentFilter != AttachmentFilterType.BySize;
            if (ReportType == ReportType.Search)
            {
                _timeRangeBox.Visible = true;
                _timeFilterBox.Visible = true;
            }
            else
            {
                // Hides the access type box for Duplicates and Orphans reports.
                if (ReportType == ReportType.Duplicates || ReportType == ReportType.Orphans)
                    _accessTypeBox.Visible = false;
                _timeRangeBox.Visible = false;
                _timeFilterBox.Visible = false;
            }
            _hasChanges = true;
            RefreshResults(null, null);
        }

        /// <summary>
        /// Filter state that SaveReport copies into a ReportDefinition and LoadReport fills back
        /// in.
        /// </summary>
        List<Guid> _allTypes = new List<Guid>();
        List<Guid> _selectedTypes = new List<Guid>();
        List<Guid> _withTags = new List<Guid>();
        List<Guid> _withoutTags = new List<Guid>();
        Dictionary<int, ReportPageView> _pageViews = new Dictionary<int, ReportPageView>();
        AttachmentFilterType _attachmentFilter = AttachmentFilterType.All;
        string _attachmentsQuery = "";
        string _attachmentsSize = "";
        string _searchFilter = "";
        /// <summary>
        /// Default until the first resize event computes a count from the scroll view height.
        /// </summary>
        int _visibleRowCount = 5;
        /// <summary>
        /// Starts from the saved user setting, which the SortOrder setter keeps up to date.
        /// </summary>
        ReportSortOrder _sortOrder = Shared.UserSettings.ReportSortOrder;
        ThoughtAccessType _accessType = ThoughtAccessType.All;

        /// <summary>
        /// _reportType is set directly rather than through the property, because the setter reads
        /// the combo boxes before BuildUi runs and would also trigger a refresh.
        /// </summary>
        public SearchTabWidget(BrainBase brain, SearchHost searchHost)
        {
            _brain = brain;
            _searchHost = searchHost;
            _instanceId = Guid.NewGuid();
            _reportType = ReportType.Search;
            InitializePaging();
            BuildUi();
            // Reset after BuildUi so the new tab starts with no unsaved changes.
            _hasChanges = false;
            // The first refresh is delayed by 500 ms instead of running inside the constructor.
            UiTimer.TimeoutInvoke(500, () =>
            {
                RefreshResults(null, null);
                return false;
            });
        }

        /// <summary>
        /// Creates the empty page list and recomputes the visible row count whenever the widget's
        /// bounds change.
        /// </summary>
        void InitializePaging()
        {
            _pages = new List<ReportPage>();
            BoundsChanged += (sender, e) =>
            {
                if (ParentWindow == null)
                    return;
                // A 410 px tall scroll view gives 410 / 20 = 20.5, which truncates to 20 rows.
                _visibleRowCount = (int)(_resultsScroll.ScreenBounds.Height / RowHeight);
                // On resize, paging goes back to page 0, but only when a brain view exists, the
                // host is visible and pages exist.
                if (App.CurrentBrainView != null && _searchHost.IsVisible && _pages.Count > 0)
                    ShowPage(0);
            };
        }
    }
}
