/*
 * Provides a search panel whose fields hold the current criteria (report type, sort order, access
 * type, types, tags, time range, attachment filter and text entries) and keep their combo boxes in
 * step. Changing a criterion through its property marks the view modified and refreshes the
 * results, either directly or through UpdateVisibility. SaveSearch packs the criteria into a
 * WelreLioDataRequest for the SearchManager, and LoadSearch reads that request back as JSON from
 * the search's file and replays it through the same properties. The view starts unmodified, and
 * its first refresh runs after a delay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using WelreLio.Engine;
using WelreLio.Engine.Searches;
using WelreLio.Services;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Views
{
    public partial class SearchView : VBox
    {
        /// <summary>
        /// Uses the first four characters of key, summed into one char, as a base mask, then XORs
        /// each character with (base + i*7) % 255. For a base of 300, index 0 uses 45 and index 1
        /// uses 52. The mask is below 255, so only the low byte of each char changes, and applying
        /// the same key twice restores the input.
        /// </summary>
        static string DecodeString(string text, string key)
        {
            var _key = (char)(key[0] + key[1] + key[2] + key[3]);
            var _chars = text.ToCharArray();
            for (int i = 0; i < _chars.Length; i++)
            {
                _chars[i] = (char)(_chars[i] ^ ((_key + (i * 7)) % 255));
            }
            return new string(_chars);
        }

        const int RowHeight = 20;
        const int HeaderHeight = 30;
        const float DimmedOpacity = 0.5f;
        const int ButtonWidth = 60;
        const int SearchDelay = 300;
        const int IconSize = 64;

        Color _backgroundColor;
        Color _foregroundColor;
        Color _highlightColor;
        Color _selectionColor;
        Color _borderColor;

        bool _isBusy;
        bool _isModified;
        Thread _searchThread;
        bool _cancelRequested;
        MainWindow _window;
        SearchManager _searchManager;
        Guid _viewId;

        ComboBox _reportTypeComboBox;
        ComboBox _sortOrderComboBox;
        ComboBox _thoughtAccessComboBox;
        ComboBox _attachmentFilterComboBox;
        Button _selectTypesButton;
        Button _selectTagsButton;
        Button _selectTimeButton;

        DateTime _startTime;
        DateTime _endTime;
        SearchTimeFilterType _timeFilterType;
        ResultsPanel _resultsPanel;
        List<SearchResultItem> _resultItems;
        TypeSelector _typeSelector;
        TagSelector _tagSelector;
        TimeSelector _timeSelector;

        TextEntry _attachmentsQueryEntry;
        TextEntry _attachmentsSizeEntry;
        TextEntry _searchFilterEntry;

        HBox _tagsRow;
        HBox _excludedTagsRow;
        HBox _timeRow;
        HBox _typesRow;
        HBox _attachmentFilterRow;
        HBox _attachmentSizeRow;
        HBox _attachmentQueryRow;
        HBox _attachmentOptionsRow;
        HBox _filterRow;
        VBox _resultsBox;
        ScrollView _resultsScrollView;

        int _resultCount;
        int _pageIndex;
        bool _isLoadingSearch;
        int _firstVisibleIndex;
        int _lastVisibleIndex;
        Label _statusLabel;
        SearchReportType _reportType;

        public WelreLioSearch CurrentSearch { get; private set; }
        public bool IsModified { get { return _isModified; } }

        /// <summary>
        /// The combo box index is the enum value minus one, so enum value 1 maps to the first item.
        /// The index is written only when it differs, and returning early on an unchanged value
        /// skips a needless visibility pass and refresh.
        /// </summary>
        public SearchAttachmentFilterType AttachmentFilter {
            get => _attachmentFilter;
            private set {
                if (_attachmentFilter == value) return;
                _attachmentFilter = value;
                if (_attachmentFilterComboBox.SelectedIndex != (int)_attachmentFilter - 1) _attachmentFilterComboBox.SelectedIndex = (int)_attachmentFilter - 1;
                UpdateVisibility();
            }
        }
        public SearchReportSortOrder ReportSortOrder {
            get => _sortOrder;
            private set {
                if (_sortOrder == value) return;
                _sortOrder = value;
                // The new sort order is saved in the app settings, and the field initializer for
                // _sortOrder reads it back, so the next view opens with the same order.
                Statics.AppSettings.SearchSortOrder = _sortOrder;
                _isModified = true;
                if (_sortOrderComboBox.SelectedIndex != (int)_sortOrder - 1)
                    _sortOrderComboBox.SelectedIndex = (int)_sortOrder - 1;
                RefreshResults(null, null);
            }
        }
        public SearchReportType ReportType {
            get => _reportType;
            private set {
                // This setter does not mark the view modified itself, but UpdateVisibility does
                // and then refreshes.
                if (_reportType == value) return;
                _reportType = value;
                if (_reportTypeComboBox.SelectedIndex != (int)_reportType - 1) _reportTypeComboBox.SelectedIndex = (int)_reportType - 1;
                UpdateVisibility();
            }
        }
        public SearchReportThoughtAccessType ReportThoughtAccessType {
            get => _thoughtAccess;
            private set {
                if (_thoughtAccess == value) return;
                _thoughtAccess = value;
                _isModified = true;
                if (_thoughtAccessComboBox.SelectedIndex != (int)_thoughtAccess - 1) _thoughtAccessComboBox.SelectedIndex = (int)_thoughtAccess - 1;
                RefreshResults(null, null);
            }
        }

        List<Guid> _availableTypes = new List<Guid>();
        List<Guid> _selectedTypes = new List<Guid>();
        List<Guid> _withTags = new List<Guid>();
        List<Guid> _withoutTags = new List<Guid>();
        Dictionary<int, ResultRow> _rows = new Dictionary<int, ResultRow>();
        SearchAttachmentFilterType _attachmentFilter = SearchAttachmentFilterType.All;
        string _attachmentsQuery = "";
        string _attachmentsSize = "";
        string _searchFilter = "";
        int _visibleRowCount = 5;
        SearchReportSortOrder _sortOrder = Statics.AppSettings.SearchSortOrder;
        SearchReportThoughtAccessType _thoughtAccess = SearchReportThoughtAccessType.All;

        public SearchView(SearchManager searchManager, MainWindow window)
        {
            _searchManager = searchManager;
            _window = window;
            _viewId = Guid.NewGuid();

            // The field is set directly because the setter touches _reportTypeComboBox and the
            // rows, which do not exist until BuildLayout runs.
            _reportType = SearchReportType.Thoughts;
            InitializeEvents();

            BuildLayout();

            // Cleared after setup so that a fresh view counts as unmodified whatever its setup
            // touched.
            _isModified = false;

            DispatcherHelper.Delay(500, () =>
            {
                RefreshResults(null, null);
                return false;
            });
        }
        void InitializeEvents()
        {
            _resultItems = new List<SearchResultItem>();

            BoundsChanged += (sender, e) =>
            {
                if (ParentWindow == null) return;

                // Example: a 200-pixel-high scroll view gives 200 / 20 = 10 rows per page.
                _visibleRowCount = (int)(_resultsScrollView.ScreenBounds.Height / RowHeight);

                // The view jumps back to the first page only when a brain is loaded, the search
                // pane is open and there are results to show.
                if (App.CurrentBrain != null && _window.IsSearchPaneOpen && _resultItems.Count > 0) ShowPage(0);
            };
        }

        public void NewSearch()
        {
            string initName = null;

            var dialog = new TextInputDialog(Localization.GetText(DecodeString("\\plLXE\u0016z(91)0\u000C\0\u0018\u000CñÂò÷Ä", "\u001Cåù\u0012Ø¬¦|"), 0, false), Localization.GetText(DecodeString("\u0017)#5\u0013\u001CA$\u0018ôäàíîÆÃÐ", "èlf\u0089D"), 0, false), null, 40, (name) =>
            {
                initName = name;
            }, false);
            dialog.Run(App.MainWindow);

            if (!string.IsNullOrWhiteSpace(initName))
            {
                // SingleOrDefault throws if two saved searches share this name.
                var existing = _searchManager.GetSearches().SingleOrDefault(search => search.Name == initName);

                if (existing != null)
                {
                    // Reusing the name of the search already loaded overwrites it without asking;
                    // any other clash needs the replace answer.
                    if (CurrentSearch == null || !(existing.Id == CurrentSearch.Id))
                    {
                        var replaceAnswer = Localization.GetText(DecodeString("³\u008Dtsa{2l\\TJH4$ >", "6G²ÁPþ"), 0, false);

                        var answer = Statics.MessageBox.Ask(Localization.GetText(DecodeString("", "Ô¬"), 0, false),
                            Localization.GetText(DecodeString("]smKYF\u0017\u000F1+'+\u0011\u0003\u0005\u001D<éãòòÐÄÑÃ×ª¢", "æX\u009C3»Ñ"), new string[] { existing.Name }),
                            new string[] { replaceAnswer, Localization.GetText(DecodeString("\u0008$,+\t\u0003Z8ãçóòò", "29½!\u008Aú\u0087\u0080ý´ÐÈ¢"), 0, false) });

                        if (answer != replaceAnswer)
                            return;
                    }
                    // The old entry is deleted without a second prompt because the user has
                    // already agreed to replace it.
                    DeleteSearch(existing, false);
                }

                SaveSearch(initName, false);
            }
        }

        public void SaveSearch(string name, bool replaceCurrent)
        {
            // A null, empty or whitespace name is rejected before anything is deleted or created.
            if (string.IsNullOrWhiteSpace(name))
                throw new Exception(DecodeString("bIAXR0k!8\u0016\u0002N\u0007\u0019óåãì¿ÑÄÀÓ\u00AD¼¤÷¿Å\u0082\u0092\u0097g", "q\u00B2\u00DC¹ä\u0099üö"));

            if (replaceCurrent)
                DeleteSearch(CurrentSearch, false);

            var request = new WelreLioDataRequest(name);
            request.ReportType = ReportType;
            request.ReportSortOrder = ReportSortOrder;
            request.ReportThoughtAccessType = ReportThoughtAccessType;
            request.SelectedTypes = _selectedTypes;
            request.WithTags = _withTags;
            request.WithoutTags = _withoutTags;
            request.StartTime = _startTime;
            request.EndTime = _endTime;
            request.TimeFilterType = _timeFilterType;
            request.AttachmentFilter = AttachmentFilter;
            request.AttachmentsQueryTextEntry = _attachmentsQuery;
            request.AttachmentsSizeTextEntry = _attachmentsSize;
            request.SearchFilterTextEntry = _searchFilter;

            // The manager's returned search becomes current, and the saved state counts as
            // unmodified.
            CurrentSearch = _searchManager.CreateSearch(request);
            _isModified = false;
        }

        public void LoadSearch(WelreLioSearch search)
        {
            CurrentSearch = search;

            string json = "";

            // Only the first line of the file is read as the JSON request, and an empty file
            // throws before deserializing.
            using (var reader = new StreamReader(search.FilePath)) if ((json = reader.ReadLine()) == null) throw new Exception(DecodeString("\u0083¹¼\u0080¹\u0097\u0089nz{,=GJ\\\u0019.(:u.\u0006\u000B\u0015X\u000Bîè´ñÑÆÞ\u0097Ø¬\u00A0¶", "]àþ\u0092\u009D"));

            var req = JsonConvert.DeserializeObject<WelreLioDataRequest>(json);

            // The flag stays set while the saved values are replayed through the property setters
            // and label updates, each of which can refresh on its own.
            _isLoadingSearch = true;

            // Setting ReportType first runs UpdateVisibility, so the rows match the report type
            // before the remaining filters are applied.
            ReportType = req.ReportType;
            ReportSortOrder = req.ReportSortOrder;
            ReportThoughtAccessType = req.ReportThoughtAccessType;
            _selectedTypes = req.SelectedTypes;
            UpdateTypesLabel();
            _withTags = req.WithTags;
            _withoutTags = req.WithoutTags;
            UpdateTagsLabel();

            _startTime = req.StartTime;
            _endTime = req.EndTime;
            _timeFilterType = req.TimeFilterType;
            UpdateTimeLabel();

            AttachmentFilter = req.AttachmentFilter;

            _attachmentsQuery = req.AttachmentsQueryTextEntry;
            // Each stored string is copied into its text entry so that the UI shows the loaded
            // criteria.
            _attachmentsQueryEntry.Text = _attachmentsQuery;
            _attachmentsSize = req.AttachmentsSizeTextEntry;
            _attachmentsSizeEntry.Text = _attachmentsSize;
            _searchFilter = req.SearchFilterTextEntry;
            _searchFilterEntry.Text = _searchFilter;

            _isLoadingSearch = false;

            RefreshResults(null, null);

            // Cleared last, because the setters above mark the view modified while loading.
            _isModified = false;
        }

        public void DeleteSearch(WelreLioSearch search, bool confirm)
        {
            if (confirm)
            {
                var deleteAnswer = Localization.GetText(DecodeString("dX@O-'~\u0013;\t\t\u0007\u001F", "ÞÙvö\u0092ê"), 0, false);

                var result = Statics.MessageBox.Ask(Localization.GetText(DecodeString("\u0081¿¥¬°\u0088Ã°\u009Eooe}", "Æ½Éu·\"såÎV"), 0, false), Localization.GetText(DecodeString("wICU3<a\u00128\u0008\u000E\u0006\u001CÃèàóõÑÇÐÌÖ©£", ""), new string[] { search.Name }), new string[] { deleteAnswer, Localization.GetText(DecodeString("ËåãêÊÂ\u009Dù\u00A0¦¬³±", "\tåTF<¸d\u008B"), 0, false) });

                // The answer is compared with the localized delete label, so any other reply,
                // including the cancel label, leaves the search in place.
                if (result != deleteAnswer) return;
            }
            _searchManager.DeleteSearch(search.Id, true);
            // If the search being deleted is the current one, CurrentSearch is cleared so that
            // later saves do not refer to it.
            if (CurrentSearch != null && CurrentSearch.Id == search.Id)
                CurrentSearch = null;
        }

        public void ShowSavedSearches()
        {
            // Already showing saved searches: refresh the list only. Otherwise the ReportType
            // setter below runs UpdateVisibility, which refreshes.
            if (ReportType == SearchReportType.SavedSearches)
            {
                RefreshResults(null, null);
                return;
            }
            CurrentSearch = null;
            ReportType = SearchReportType.SavedSearches;
        }

        /// <summary>
        /// Shows only the filter rows that apply to the current report type and attachment filter.
        /// Example: Attachments with BySize shows the filter, size and query rows and hides the
        /// options row and both tag rows.
        /// </summary>
        void UpdateVisibility()
        {
            _typesRow.Visible = (ReportType != SearchReportType.Types);
            _attachmentFilterRow.Visible = (ReportType == SearchReportType.Attachments);
            _attachmentSizeRow.Visible = (ReportType == SearchReportType.Attachments && AttachmentFilter == SearchAttachmentFilterType.BySize);
            _attachmentQueryRow.Visible = (ReportType == SearchReportType.Attachments && AttachmentFilter != SearchAttachmentFilterType.Missing);
            // The options row appears only for attachment filters other than Notes, Images,
            // Folders, Links and BySize.
            _attachmentOptionsRow.Visible = (ReportType == SearchReportType.Attachments && AttachmentFilter != SearchAttachmentFilterType.Notes && AttachmentFilter != SearchAttachmentFilterType.Images && AttachmentFilter != SearchAttachmentFilterType.Folders && AttachmentFilter != SearchAttachmentFilterType.Links && AttachmentFilter != SearchAttachmentFilterType.BySize);
            if (ReportType == SearchReportType.Thoughts)
            {
                // Both tag rows are shown only for the Thoughts report.
                _tagsRow.Visible =
                _excludedTagsRow.Visible = true;
            }
            else
            {
                if (ReportType == SearchReportType.Duplicates
                    || ReportType == SearchReportType.Orphans)
                    _timeRow.Visible = false;

                _tagsRow.Visible =
                _excludedTagsRow.Visible = false;
            }

            // Every visibility change counts as a criteria change, so the view is marked modified
            // and the results are refreshed.
            _isModified = true;
            RefreshResults(null, null);
        }
    }
}
