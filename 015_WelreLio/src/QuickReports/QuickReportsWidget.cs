/*
 * Holds the filter state of a quick report and keeps its combo boxes and entries in step with it.
 * The state covers report type, sort order, access type, selected types, tags, time range,
 * attachment filter and search text. Each private property setter returns early on an unchanged
 * value; otherwise it stores the value, writes the matching combo index (enum value minus one),
 * and then either refreshes the items directly or goes through UpdateFilterVisibility, which shows
 * or hides filter rows and then refreshes. SaveQuery packs the state into ReportSettings stored
 * through the data source, and LoadQuery reads it back from the query's JSON data and pushes it
 * into the controls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio.QuickReports
{
    /// <summary>
    /// This widget is the filter form for reports
    /// </summary>
    public partial class QuickReportsWidget : Xwt.VBox
    {
        private const int ItemHeight = 20; // px
        private const int FormWidth = 200; // px
        private const float RefreshDelay = 0.5f; // seconds
        private const int LabelWidth = 60; // px
        private Xwt.Drawing.Color backgroundColor;
        private Xwt.Drawing.Color selectedColor;
        private Xwt.Drawing.Color hoverColor;
        private Xwt.Drawing.Color textColor;
        private Xwt.Drawing.Color borderColor;
        private bool reportCreated;
        private const int UpdateDelayMs = 300; // ms
        private bool isEditing;
        private System.Threading.Thread searchThread;
        private bool refreshScheduled;

        /// <summary>
        /// The saved query this form currently reflects, or null when none is loaded. SaveQuery and
        /// LoadQuery set it; DeleteQuery clears it when its id matches, and ResetReport clears it
        /// when switching to Overview.
        /// </summary>
        public WelreLio.Core.Query CurrentQuery { get; private set; }

        /// <summary>
        /// Consulted by the bounds handler so paging only happens while the panel is shown.
        /// </summary>
        QuickReportsPanel panel;

        /// <summary>
        /// Query listing, saving and deleting go through a cast to BrainDatabase, while GetQuery is
        /// called on the interface itself.
        /// </summary>
        WelreLio.Data.IBrainDataSource dataSource;

        /// <summary>
        /// identifier of this report
        /// </summary>
        private System.Guid reportId;

        /// <summary>
        /// Indicates whether this widget is in editing mode
        /// </summary>
        public bool IsEditing
        {
            get
            {
                return isEditing;
            }
        }

        /// <summary>
        /// Each combo's SelectedIndex mirrors the matching enum property as value minus one, so
        /// enum value 1 is the first entry.
        /// </summary>
        Xwt.ComboBox reportTypeComboBox,
                     sortOrderComboBox,
                     accessTypeComboBox;

        Xwt.Button saveButton,
                   deleteButton,
                   resetButton;

        /// <summary>
        /// Stored into and restored from a saved query together with timeFilterType; LoadQuery
        /// applies them to the controls through UpdateTimeSelection.
        /// </summary>
        System.DateTime startTime,
                        endTime;

        WelreLio.Core.Reports.TimeFilterType timeFilterType;

        ItemsRenderer itemsRenderer;

        System.Collections.Generic.List<WelreLio.Core.Reports.ReportItem> reportItems;

        QuickReportsWidget.TypeSelection typeSelection;

        QuickReportsWidget.TagSelection tagSelection;

        QuickReportsWidget.PeriodSelection periodSelection;

        Xwt.ComboBox attachmentFilterComboBox;

        Xwt.TextEntry attachmentsQueryEntry,
                      attachmentsSizeEntry,
                      searchFilterEntry;

        Xwt.HBox startDateBox,
                 endDateBox,
                 thoughtAccessBox,
                 typeFilterBox,
                 tagsBox,
                 attachmentFilterBox,
                 attachmentPeriodBox,
                 attachmentSizeBox,
                 attachmentQueryBox;

        Xwt.VBox itemsBox;

        Xwt.ScrollView itemsScrollView;

        int itemsPerPage;

        int itemHeight;

        /// <summary>
        /// Raised by LoadQuery while it assigns many properties in a row, and cleared before its
        /// single explicit refresh.
        /// </summary>
        bool suppressUpdates;

        int currentPage,
            pageCount;

        Xwt.Label pageLabel;

        WelreLio.Core.Reports.ReportType reportType;

        private const int IconSize = 64; // px

        private readonly List<Guid> pickedThoughts = new();
        /// <summary>
        /// Type and tag id lists are assigned to ReportSettings when saving and replaced wholesale
        /// by the lists read back when loading.
        /// </summary>
        private List<Guid> selectedTypes = new();
        private List<Guid> withTags = new();
        private List<Guid> withoutTags = new();
        private readonly Dictionary<int, ReportItemWidget> itemWidgets = new();
        private WelreLio.Core.Reports.AttachmentFilterType
            attachmentFilter = WelreLio.Core.Reports.AttachmentFilterType
               .ByName;
        /// <summary>
        /// query for attachments
        /// </summary>
        private string attachmentsQuery = "";
        /// <summary>
        /// size of attachments
        /// </summary>
        private string attachmentsSize = "";
        /// <summary>
        /// query for thoughts
        /// </summary>
        private string searchFilter = "";
        /// <summary>
        /// Starts at 5 and is recomputed from the scroll view height whenever the widget's bounds
        /// change.
        /// </summary>
        private int visibleItemCount = 5;
        /// <summary>
        /// Query sorting type
        /// </summary>
        private WelreLio.Core.Reports.ReportSortOrder
            sortOrder = DesktopApp.Settings
                                          .ReportSortOrder;
        /// <summary>
        /// Thought access type
        /// </summary>
        private WelreLio.Core.Reports.ThoughtAccessType thoughtAccessType = WelreLio.Core.Reports.ThoughtAccessType.All;

        public WelreLio.Core.Reports.AttachmentFilterType AttachmentFilter
        {
            get
            {
                return attachmentFilter;
            }
            private set
            {
                // Returning on an unchanged value avoids rerunning UpdateFilterVisibility and its
                // refresh.
                if (attachmentFilter == value) return;
                attachmentFilter = value;
                // Writing the combo only when it differs leaves a selection that already matches
                // untouched.
                if (attachmentFilterComboBox.SelectedIndex != (int)attachmentFilter - 1)
                    attachmentFilterComboBox.SelectedIndex = (int)attachmentFilter - 1;
                UpdateFilterVisibility();
            }
        }

        public WelreLio.Core.Reports.ReportSortOrder SortOrder
        {
            get
            {
                return sortOrder;
            }
            private set
            {
                if (sortOrder == value) return;
                sortOrder = value;
                // Persists the choice before refreshing, and marks the form as edited so the
                // change counts as unsaved.
                DesktopApp.Settings.ReportSortOrder = sortOrder;
                isEditing = true;
                if (sortOrderComboBox.SelectedIndex != (int)sortOrder - 1)
                    sortOrderComboBox.SelectedIndex = (int)sortOrder - 1;
                RefreshItems(null, null);
            }
        }

        public WelreLio.Core.Reports.ReportType CurrentReportType
        {
            get
            {
                return reportType;
            }
            private set
            {
                if (reportType == value) return;
                reportType = value;
                // The same index mapping as the other combos, e.g. enum value 3 selects index 2.
                if (reportTypeComboBox.SelectedIndex != (int)reportType - 1)
                    reportTypeComboBox.SelectedIndex = (int)reportType - 1;
                // Visibility depends on the report type, and UpdateFilterVisibility also marks
                // editing and refreshes.
                UpdateFilterVisibility();
            }
        }

        public WelreLio.Core.Reports.ThoughtAccessType AccessType
        {
            get
            {
                return thoughtAccessType;
            }
            private set
            {
                if (thoughtAccessType == value) return;
                thoughtAccessType = value;
                // An access change marks the form edited and refreshes the items immediately
                // rather than through UpdateFilterVisibility.
                isEditing = true;
                if (accessTypeComboBox.SelectedIndex != (int)thoughtAccessType - 1)
                    accessTypeComboBox.SelectedIndex = (int)thoughtAccessType - 1;
                RefreshItems(null, null);
            }
        }

        public QuickReportsWidget(WelreLio.Data.IBrainDataSource dataSource, QuickReportsPanel panel)
        {
            this.dataSource = dataSource;
            this.panel = panel;
            reportId = System.Guid.NewGuid();
            // The backing field is set directly, so the CurrentReportType setter and its refresh
            // do not run while the controls are not yet built.
            reportType = WelreLio.Core.Reports.ReportType.Recent;
            // InitializeEvents must run before BuildLayout because it creates reportItems, which
            // the bounds handler reads.
            InitializeEvents();
            BuildLayout();
            // Reset after the layout is built so a new widget starts outside editing mode
            // regardless of what the setup calls changed.
            isEditing = false;
            // The first item refresh is deferred by 500 ms instead of running inside the
            // constructor.
            UiTimer.Schedule(500, new System.Func<bool>(() =>
            {
                RefreshItems(null, null);
                return false;
            }));
        }

        private void InitializeEvents()
        {
            reportItems = new System.Collections.Generic.List<WelreLio.Core.Reports.ReportItem>();
            BoundsChanged += (sender, e) =>
            {
                // Until the widget is attached to a window there is no scroll view height to
                // measure.
                if (ParentWindow == null) return;
                // Each row is taken as 20 px and the count is truncated, e.g. a 130 px view gives
                // 6 visible items.
                visibleItemCount = (int)(itemsScrollView.ScreenBounds.Height / 20d);
                // Paging restarts at page 0 only when a brain is active, the panel is visible and
                // there are items to show.
                if (App.ActiveBrain != null && panel.IsShown && reportItems.Count > 0)
                    ShowPage(0);
            };
        }

        public void SaveQueryAs()
        {
            // Filled by the dialog's callback, so it stays null if the dialog ends without
            // supplying a name.
            string newName = null; // here I will save the new name
            ComboEntryDialog id = new ComboEntryDialog(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("\u0017)#5\u0013\u001CA3\u0013ðîàËÅ×ÁÇÈ\u008D«¼½", "\u0007e ¸Öü7"), 0, false),
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("MC][I6g\u00022.\n\u001E\u00074àåê", "ä±<LhûRKRv"), 0, false),
                    null,
                    40,
                    new System.Action<string>((sss) => newName = sss), false);
            id.Run(App.MainWindow);
            // A cancelled dialog or a blank name ends the save without touching the database.
            if (string.IsNullOrWhiteSpace(newName)) return;

            WelreLio.Core.Reports.QueryRecord[] records =
                ((WelreLio.Data.BrainDatabase)dataSource).
                    GetQueries();
            // Looks up a stored query whose name equals the entered one, so saving under an
            // existing name replaces that entry.
            var existing = dataSource.GetQuery(records.SingleOrDefault(record => record.Name == newName));
            if (existing is not null)
            {
                // Warn if we are going to overwrite currently selected query
                if (CurrentQuery == null || existing.Id != CurrentQuery.Id)
                {
                    string overwrite = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("A\u007FelpH\u0003{M';'%7\u0011\t", "\u000F\u008Eé{£¬'"), 0, false);
                    // The answer is compared with the overwrite button's text, so any other choice
                    // or closing the dialog returns without saving.
                    if (DesktopApp.Dialogs.AskQuestion(
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("¬\u0080\u0088pd|7oQKGK1#%=", "à\u009A\u008Fã*dâ«["), 0, false),
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("h$8 $)J$\u0004\u001CòðüüèÆéÞÖÙ¯¿¹º\u0096\u0080\u009F\u0099", "-'\u0011Ô«ç1"), new string[] { existing.Name }),
                            new string[] { overwrite, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("¬\u0080\u0088pd|7cF@VY/", ""), 0, false) }) != overwrite) return;
                }

                // The old entry is removed without a second prompt, since the user has already
                // agreed above.
                DeleteQuery(existing, false);
            }
            // The current query is not replaced here; the old same-named entry was already
            // deleted, and the new record becomes CurrentQuery.
            SaveQuery(newName, false);
        }

        /// <summary>
        /// Gets current widget state and applies it to the query in db
        /// </summary>
        public void SaveQuery(string queryName, bool replaceCurrent)
        {
            // A blank name is rejected with an exception, unlike SaveQueryAs, which silently
            // returns.
            if (string.IsNullOrWhiteSpace(queryName)) throw new System.Exception(DecryptString("¯\u0092\u0094lfd7mDZV\u001A3-?9/\u0010K\u0005\u0010ôïáàè\u0083Ë\u0091ÖÞ«¨", "´\u008F)\u007F"));

            // With replaceCurrent, the loaded query is deleted first so the save stands in for it.
            if (replaceCurrent) DeleteQuery(CurrentQuery, false);

            WelreLio.Core.Reports.ReportSettings
                valuesToProwide = new WelreLio.Core.Reports.ReportSettings(queryName);
            valuesToProwide.ReportType = CurrentReportType;
            valuesToProwide.ReportSortOrder = SortOrder;
            valuesToProwide.ReportThoughtAccessType = AccessType;
            valuesToProwide.SelectedTypes = selectedTypes;
            valuesToProwide.WithTags = withTags;
            valuesToProwide.WithoutTags = withoutTags;

            valuesToProwide.StartTime = startTime;
            valuesToProwide.EndTime = endTime;
            valuesToProwide.TimeFilterType = timeFilterType;

            valuesToProwide.AttachmentFilter = AttachmentFilter;
            valuesToProwide.AttachmentsQueryTextEntry = attachmentsQuery;
            valuesToProwide.AttachmentsSizeTextEntry = attachmentsSize;

            valuesToProwide.SearchFilterTextEntry = searchFilter;

            // The stored record is read back through GetQuery so CurrentQuery holds the saved
            // form, including its id.
            WelreLio.Core.Reports.QueryRecord q = ((WelreLio.Data.BrainDatabase)dataSource).SaveQuery(valuesToProwide, false);
            CurrentQuery = dataSource.GetQuery(q);

            // After a successful save the form has no unsaved changes.
            isEditing = false;
        }

        /// <summary>
        /// Populares report widgets values
        /// </summary>
        /// <param name="query">The query to load report values from</param>
        public void LoadQuery(WelreLio.Core.Query query)
        {
            CurrentQuery = query;
            string json = "";

            // Only the first line of the query data is read as the JSON payload, and an empty
            // stream throws. Disposing the StreamReader also closes query.Data.
            using (System.IO.StreamReader sr = new System.IO.StreamReader(query.Data))
                if ((json = sr.ReadLine()) == null) throw new System.Exception(DecryptString("ð¬«µ\u008Aº\u0096\u0082\u0086\u008F9*ryq\u0006C[Ob;56:E\u0018\u001B\u001F¡âüùó\u0084ÍÛÕ¥", ""));

            WelreLio.Core.Reports.ReportSettings valuesToProwide = Newtonsoft.Json.JsonConvert.DeserializeObject<WelreLio.Core.Reports.ReportSettings>(json);

            // The setters below each refresh or update visibility on their own, so the flag is
            // held for the whole assignment block and one refresh follows once it is cleared.
            suppressUpdates = true;
            // The report type is applied before AttachmentFilter because the visibility rules read
            // both, and the AttachmentFilter setter reruns them with the final pair.
            CurrentReportType = valuesToProwide.ReportType;
            SortOrder = valuesToProwide.ReportSortOrder;
            AccessType = valuesToProwide.ReportThoughtAccessType;
            selectedTypes = valuesToProwide.SelectedTypes;
            UpdateTypesSelection();
            withTags = valuesToProwide.WithTags;
            withoutTags = valuesToProwide.WithoutTags;
            UpdateTagsSelection();
            startTime = valuesToProwide.StartTime;
            endTime = valuesToProwide.EndTime;
            timeFilterType = valuesToProwide.TimeFilterType;
            UpdateTimeSelection();
            AttachmentFilter = valuesToProwide.AttachmentFilter;
            attachmentsQuery = valuesToProwide.AttachmentsQueryTextEntry;
            // Fields and their text entries are set in pairs so the saved strings show in the
            // controls.
            attachmentsQueryEntry.Text = attachmentsQuery;
            attachmentsSize = valuesToProwide.AttachmentsSizeTextEntry;
            attachmentsSizeEntry.Text = attachmentsSize;
            searchFilter = valuesToProwide.SearchFilterTextEntry;
            searchFilterEntry.Text = searchFilter;
            suppressUpdates = false;
            RefreshItems(null, null);

            // The setters above mark the form as edited, so the flag is cleared last to present
            // the loaded query as unchanged.
            isEditing = false;
        }

        /// <summary>
        /// Deletes the query from db
        /// </summary>
        public void DeleteQuery(WelreLio.Core.Query query, bool confirm)
        {
            // Without confirmation the query is deleted at once; SaveQueryAs and SaveQuery use
            // that path.
            if (confirm)
            {
                string delete = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("", "\u001F\u001B±ïêñâIÃ!`\u00803 "), 0, false);
                // As in SaveQueryAs, only an answer equal to the delete button's text goes ahead.
                if (DesktopApp.Dialogs.AskQuestion(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("¨\u0084\u008Cth`;XFFTLZ", "Ì¶¢Ä÷6\u0089ÑÃ«"), 0, false),
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("", ""), new string[] { query.Name }),
                        new string[] { delete, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("", ",i»\rÓ=RÓ\u009E"), 0, false) }) != delete) return;
            }

            ((WelreLio.Data.BrainDatabase)dataSource).
                DeleteQuery(query.Id, true);

            // Clearing CurrentQuery keeps the form from pointing at a query that no longer exists.
            if (CurrentQuery is not null && CurrentQuery.Id == query.Id)
                CurrentQuery = null;
        }

        public void ResetReport()
        {
            // When the report is already Overview, the setter would return early on the unchanged
            // value, so a refresh is run directly instead.
            if (CurrentReportType == WelreLio.Core.Reports.ReportType.Overview)
            {
                RefreshItems(null, null);
                return;
            }
            CurrentQuery = null;
            // The setter updates filter visibility and refreshes the items.
            CurrentReportType = WelreLio.Core.Reports.ReportType.Overview;
        }

        private void UpdateFilterVisibility()
        {
            // The type filter row is hidden only for the Types report, which lists types itself.
            typeFilterBox.Visible =
                CurrentReportType != WelreLio.Core.Reports.ReportType.Types;
            attachmentFilterBox.Visible = CurrentReportType == WelreLio.Core.Reports.ReportType.Attachments;
            // Attachment rows appear only for the Attachments report, e.g. with CustomPeriod the
            // filter, period and size rows show while the query row is hidden.
            attachmentPeriodBox.Visible = CurrentReportType == WelreLio.Core.Reports.ReportType.Attachments && AttachmentFilter == WelreLio.Core.Reports.AttachmentFilterType.CustomPeriod; // custom period
            attachmentSizeBox.Visible = CurrentReportType == WelreLio.Core.Reports.ReportType.Attachments && AttachmentFilter != WelreLio.Core.Reports.AttachmentFilterType.Any; // no value filter
            // The text query row is hidden for every time-based attachment filter: Today, last
            // week, month or year, and custom period.
            attachmentQueryBox.Visible = CurrentReportType == WelreLio.Core.Reports.ReportType.Attachments &&
                                                AttachmentFilter != WelreLio.Core.Reports.AttachmentFilterType.LastWeek &&
                                                AttachmentFilter != WelreLio.Core.Reports.AttachmentFilterType.LastMonth &&
                                                AttachmentFilter != WelreLio.Core.Reports.AttachmentFilterType.LastYear &&
                                                AttachmentFilter != WelreLio.Core.Reports.AttachmentFilterType.Today &&
                                                AttachmentFilter != WelreLio.Core.Reports.AttachmentFilterType.CustomPeriod; // no value filter

            // Start and end date rows are shown only for the Recent report.
            if (CurrentReportType == WelreLio.Core.Reports.ReportType.Recent)
            {
                startDateBox.Visible = true;
                endDateBox.Visible = true;
            }
            else
            {
                if (CurrentReportType == WelreLio.Core.Reports.ReportType.Tags ||
                    CurrentReportType == WelreLio.Core.Reports.ReportType.Links)
                {
                    thoughtAccessBox.Visible = false;
                }
                startDateBox.Visible = false;
                endDateBox.Visible = false;
            }
            // Every visibility change counts as an edit and triggers a refresh, so both setters
            // that call this mark the form unsaved.
            isEditing = true;
            RefreshItems(null, null);
        }
    }
}
