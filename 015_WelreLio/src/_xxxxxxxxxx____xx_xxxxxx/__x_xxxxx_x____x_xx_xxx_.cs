/*
 * A panel that lets the user build a report from filters (report type, sort order, access type,
 * attachment options, search text, types, tags and a time range), and save, load, delete or start
 * named reports through the report store. Each filter property setter does nothing if the value is
 * unchanged. Otherwise it keeps its combo box in step and either calls UpdateVisibility or calls
 * ____x___xx__x_xx_xxxxxx_ directly. The hasUnsavedChanges flag is raised by these edits and
 * cleared after a save, a load or construction. A BoundsChanged handler recomputes how many result
 * rows fit on screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using Xwt;
using Xwt.Drawing;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;
using ReportModel = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{

    public partial class __x_xxxxx_x____x_xx_xxx_ : VBox
    {
        /// <summary>
        /// Pixel height of one result row; BoundsChanged divides the scroll view's screen height by
        /// it to get visibleRowCount.
        /// </summary>
        const int RowHeight = 20;
        const int LargeSize = 200;
        const float HalfRatio = 0.5f;
        const int MediumSize = 60;
        const int IconSize = 64;

        Xwt.Drawing.Color headerColor;
        Xwt.Drawing.Color highlightColor;
        Xwt.Drawing.Color mutedColor;
        Xwt.Drawing.Color secondaryMutedColor;
        Xwt.Drawing.Color selectionColor;

        private bool uiLocked;

        const int ProgressUpdateInterval = 300;
        /// <summary>
        /// Set to true by SortOrder, ThoughtAccessType and UpdateVisibility, and reset to false by
        /// the constructor, SaveReport and LoadReport.
        /// </summary>
        bool hasUnsavedChanges = false;
        public bool HasUnsavedChanges => hasUnsavedChanges;

        Thread workerThread;

        bool workerStopped;

        private ___xx___xx_________xxxx owner;
        private __x_xxx_x_xx_xx__x__x_x_ reportStore;
        private Guid instanceId = Guid.NewGuid();

        private ComboBox reportTypeCombo;
        private ComboBox sortOrderCombo;
        private ComboBox accessTypeCombo;
        private Button saveReportButton;
        private Button deleteReportButton;
        private Button newReportButton;
        private DateTime startTime;
        private DateTime endTime;
        private ReportModel._x__x_____xx_xxxx_xxxx__ timeFilterType;
        private _x_xx______x_x_xxx___x_x resultsView;
        private List<ReportModel.___x______x_xx__x__x__> reportItems;
        private ___x___x__x_x__xxx___ typesPanel;
        private __xxxxxxxxx__xxxx___xxx_ tagsPanel;
        private ___x_____x_xx_xxxx__x_ timePanel;
        private ComboBox attachmentFilterCombo;
        private TextEntry attachmentsQueryEntry;
        private TextEntry attachmentsSizeEntry;
        private TextEntry searchFilterEntry;
        private HBox typesRow;
        private HBox tagsRow;
        private HBox timeRow;
        private HBox sortRow;
        private HBox accessTypeRow;
        private HBox attachmentFilterRow;
        private HBox attachmentsQueryRow;
        private HBox attachmentsSizeRow;
        private HBox attachmentsOptionsRow;
        private VBox attachmentsBox;
        private ScrollView resultsScrollView;
        private int firstVisibleIndex;
        private int selectedIndex;
        private bool isLoadingReport;
        private int lastIndex;
        private int pageOffset;
        private Label statusLabel;

        public ___xxxx____xx__x____x_x_? CurrentReport { get; private set; }

        private List<Guid> availableTypes = new List<Guid>();
        private List<Guid> selectedTypes = new List<Guid>();
        private List<Guid> withTags = new List<Guid>();
        private List<Guid> withoutTags = new List<Guid>();
        /// <summary>
        /// Keyed by an int index.
        /// </summary>
        private Dictionary<int, _____x__xx_x__x_____xxx_> rowCache = new Dictionary<int, _____x__xx_x__x_____xxx_>();

        private ReportModel._x____xxxxxxxx_xxx__ attachmentFilter = ReportModel._x____xxxxxxxx_xxx__.All;
        public ReportModel._x____xxxxxxxx_xxx__ AttachmentFilter
        {
            get => attachmentFilter;
            private set
            {
                // Returning early on an equal value keeps the combo and visibility updates from
                // running when nothing changed.
                if (attachmentFilter == value)
                {
                    return;
                }
                attachmentFilter = value;
                // Combo indexes are the enum value minus one, so enum value 3 maps to index 2. The
                // comparison skips the assignment when the combo already shows the value, as when
                // the change came from the combo itself.
                if (attachmentFilterCombo.SelectedIndex != (int)value - 1)
                {
                    attachmentFilterCombo.SelectedIndex = (int)value - 1;
                }
                UpdateVisibility();
            }
        }
        private string attachmentsQuery = "";
        private string attachmentsSize = "";
        private string searchFilter = "";
        private int visibleRowCount = 5;
        /// <summary>
        /// The default is read from a shared field that the SortOrder setter writes back. A new
        /// panel therefore starts with the last sort order any panel chose.
        /// </summary>
        private ReportModel._xx_x_x_xx_x____x___xx_x sortOrder = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxxxxx_xxx_x_xx___x_;
        public ReportModel._xx_x_x_xx_x____x___xx_x SortOrder
        {
            get => sortOrder;
            private set
            {

                if (sortOrder == value)
                {
                    return;
                }
                sortOrder = value;
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxxxxx_xxx_x_xx___x_ = sortOrder;
                hasUnsavedChanges = true;
                if (sortOrderCombo.SelectedIndex != (int)value - 1)
                {
                    sortOrderCombo.SelectedIndex = (int)value - 1;
                }
                // The refresh is called with null sender and arguments, as if from an event with
                // no source.
                ____x___xx__x_xx_xxxxxx_(null, null);
            }
        }
        private ReportModel.____x_xxxxxxx________x_ thoughtAccessType = ReportModel.____x_xxxxxxx________x_.All;
        public ReportModel.____x_xxxxxxx________x_ ThoughtAccessType
        {

            get => thoughtAccessType;
            private set
            {

                if (thoughtAccessType == value)
                {
                    return;
                }
                thoughtAccessType = value;
                hasUnsavedChanges = true;
                if (accessTypeCombo.SelectedIndex != (int)value - 1)
                {
                    accessTypeCombo.SelectedIndex = (int)value - 1;
                }
                ____x___xx__x_xx_xxxxxx_(null, null);
            }
        }
        private ReportModel.___x___x_x__x____x_x_x_x reportType = ReportModel.___x___x_x__x____x_x_x_x.Thoughts;
        public ReportModel.___x___x_x__x____x_x_x_x ReportType
        {

            get => reportType;
            private set
            {

                if (reportType == value)
                {
                    return;
                }
                reportType = value;
                if (reportTypeCombo.SelectedIndex != (int)value - 1)
                {
                    reportTypeCombo.SelectedIndex = (int)value - 1;
                }
                UpdateVisibility();
            }
        }

        /// <summary>
        /// The field assignments come before the layout and widget setup so that setup can use the
        /// store, the host and the starting Thoughts report type.
        /// </summary>
        public __x_xxxxx_x____x_xx_xxx_(__x_xxx_x_xx_xx__x__x_x_ store, ___xx___xx_________xxxx host)
        {
            reportStore = store;

            owner = host;
            instanceId = Guid.NewGuid();
            reportType = ReportModel.___x___x_x__x____x_x_x_x.Thoughts;
            InitializeLayoutTracking();
            __xx_xx_xxxxxxx__x_____x();
            // Cleared after setup so the panel always starts with no unsaved changes, whatever the
            // setup calls did to the flag.
            hasUnsavedChanges = false;
            // Registers a callback with the value 500 that calls ____x___xx__x_xx_xxxxxx_ and
            // returns false.
            _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(500, new Func<bool>(() =>
            {
                ____x___xx__x_xx_xxxxxx_(null, null);
                return false;
            }));
        }

        /// <summary>
        /// Builds a seed as the character sum of the first four key characters. Each character is
        /// then XORed with (seed + i*7) % 255, because % binds tighter than ^. For example, key
        /// characters with codes 65, 66, 67 and 68 give seed 266, so the mask is 11 at index 0 and
        /// 18 at index 1. XOR undoes itself, so applying it twice with the same key restores the
        /// text.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void SaveReportAs()
        {
            // The dialog returns the name only through the callback below. If the user gives none,
            // reportName stays null.
            string? reportName = null;
            var nameDialog = new __xxxx_xx_x__xx_xx_____x(
                _x__x__x_xx_x__x_x.GetText(Unscramble("i'9?%*K)\u001D\u000EäúÝóíËÙÆ÷¡ª«", "¡W@\u0002EGæ"), 0, false),
                _x__x__x_xx_x__x_x.GetText(Unscramble("/áûýëÔ\u0089üÐÌ¬¸¥\u0096¾\u008B\u0088", ""), 0, false),
                null, 40, new Action<string>(name => reportName = name), false);
            nameDialog.__xxxxxxxx___xx__x_xxxxx(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x);

            // A blank or cancelled name ends the method without saving.
            if (string.IsNullOrWhiteSpace(reportName))
            {
                return;
            }

            var savedReports = ((__xxxxx_xxx__x_x_xxx_xxx)reportStore).__xx_xx__xxxxxxxx_xxx__();
            // SingleOrDefault throws if more than one saved report has this name. The name must
            // therefore identify at most one report.
            var existing = reportStore.__xx__x___xxxx_x__x_x_x(savedReports.SingleOrDefault(saved => saved.Name == reportName));
            if (existing is not null)
            {
                // Confirmation is asked only when the same-named report is not the current one, so
                // re-saving the current report under its own name overwrites it without a prompt.
                if (CurrentReport is null || existing._x_x__x__x_xx___xx_x_xx_ != CurrentReport._x_x__x__x_xx___xx_x_xx_)
                {
                    string confirm = _x__x__x_xx_x__x_x.GetText(Unscramble("", "N\nÐj¿\u0082ß²\u0019±\u0006Q\tUG"), 0, false);
                    string answer = __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(
                        _x__x__x_xx_x__x_x.GetText(Unscramble("÷É·¾¾¶ñ©\u009B\u0091\u0089txxlz", "Âëm\u0099{\u0012ì¢Gì"), 0, false),
                        _x__x__x_xx_x__x_x.GetText(Unscramble("", "ê\u0081:9²]h\u008FµÕü"), new string[] { existing.__xx_xx___xxxx_xxx__x }),
                        new string[] { confirm, _x__x__x_xx_x__x_x.GetText(Unscramble("ÆþæíÏÉ\u0080öÝ\u00AD©´´", "D¶ÓµuýÔ\u000E×¶"), 0, false) });
                    // Any answer other than the confirm label, including closing the dialog,
                    // cancels the save.
                    if (answer != confirm)
                    {
                        return;
                    }
                }
                // The old entry is deleted without a second prompt before the new one is stored,
                // so the store ends up with a single report of this name.
                DeleteReport(existing, false);
            }
            SaveReport(reportName, false);
        }

        public void SaveReport(string reportName, bool replaceCurrent)
        {
            if (string.IsNullOrWhiteSpace(reportName))
            {
                // Blank names are rejected with an exception rather than silently ignored.
                throw new Exception(Unscramble("¶\u009Dje}m\0TOCYc84(0\u0014\u0019T\u000CëýøøëÑ\u008CÒ\u009A¯©¢³", ""));
            }
            if (replaceCurrent)
            {
                DeleteReport(CurrentReport, false);
            }

            // Captures the full current filter state, including the raw text of the three entry
            // fields, as the settings stored under the name.
            var settings = new ReportModel.__xxx_x_xx_xx_x_x__x_xxx(reportName)
            {
                ReportType = ReportType,
                ReportSortOrder = SortOrder,
                ReportThoughtAccessType = ThoughtAccessType,
                SelectedTypes = selectedTypes,
                WithTags = withTags,
                WithoutTags = withoutTags,
                StartTime = startTime,
                EndTime = endTime,
                TimeFilterType = timeFilterType,
                AttachmentFilter = AttachmentFilter,
                AttachmentsQueryTextEntry = attachmentsQuery,
                AttachmentsSizeTextEntry = attachmentsSize,
                SearchFilterTextEntry = searchFilter
            };
            var stored = ((__xxxxx_xxx__x_x_xxx_xxx)reportStore).__xx_x___xxxxx__x_xx_xxx(settings, false);
            // CurrentReport is set from what the store returns for the stored entry, not from the
            // local settings object.
            CurrentReport = reportStore.__xx__x___xxxx_x__x_x_x(stored);
            hasUnsavedChanges = false;
        }

        public void LoadReport(___xxxx____xx__x____x_x_ report)
        {
            CurrentReport = report;
            string json;
            using (var reader = new StreamReader(report.__x____xxx___xxxxx_xx__x))
            {
                // Only the first line of the report's source is read, so the settings must be
                // stored as single-line JSON. An empty source throws.
                json = reader.ReadLine()
                    ?? throw new Exception(Unscramble("Hds}rB^ZN7pq;>\u0008M\u001A\u0014ö©âòÿÁ\u008CÇÒ¤è¥¥²\u008AË\u0094\u0090mm", "ì¥°Àî"));
            }
            var settings = JsonConvert.DeserializeObject<ReportModel.__xxx_x_xx_xx_x_x__x_xxx>(json);

            // The flag stays raised while the settings are applied, so code that checks it can
            // tell the changes come from a load and not from the user.
            isLoadingReport = true;
            // Each property setter may run its own refresh and mark the panel as changed. The
            // explicit refresh and the flag reset at the end then leave one final state that
            // counts as unchanged.
            ReportType = settings.ReportType;
            SortOrder = settings.ReportSortOrder;
            ThoughtAccessType = settings.ReportThoughtAccessType;
            selectedTypes = settings.SelectedTypes;
            // Each group of fields is assigned before the call that follows it.
            _x_x____x_xx___xxx____x();
            withTags = settings.WithTags;
            withoutTags = settings.WithoutTags;
            _xxxx_x_xx_x__x_xxxxx__x();
            startTime = settings.StartTime;
            endTime = settings.EndTime;
            timeFilterType = settings.TimeFilterType;
            _xxx__x_x_xx_xx__xx_x_x_();
            AttachmentFilter = settings.AttachmentFilter;
            attachmentsQuery = settings.AttachmentsQueryTextEntry;
            // Entry texts are pushed to the widgets by hand, because plain field assignment does
            // not update them.
            attachmentsQueryEntry.Text = attachmentsQuery;
            attachmentsSize = settings.AttachmentsSizeTextEntry;
            attachmentsSizeEntry.Text = attachmentsSize;
            searchFilter = settings.SearchFilterTextEntry;
            searchFilterEntry.Text = searchFilter;
            isLoadingReport = false;

            ____x___xx__x_xx_xxxxxx_(null, null);
            hasUnsavedChanges = false;
        }

        public void DeleteReport(___xxxx____xx__x____x_x_ report, bool askConfirmation)
        {
            if (askConfirmation)
            {
                string confirm = _x__x__x_xx_x__x_x.GetText(Unscramble("\u0088¤¬«\u0089\u0083Ú¿fftlz", "{\u001Eû5\u001D"), 0, false);
                string answer = __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(
                    _x__x__x_xx_x__x_x.GetText(Unscramble("F~fmOI\0qY//%=", "E´\u001Eë\u0005xTæ"), 0, false),
                    _x__x__x_xx_x__x_x.GetText(Unscramble("ÔèäôÐÝ\u009EóÛ©©§¿¢\u0087\u0081\u0090\u0094warnHGA", ""), new string[] { report.__xx_xx___xxxx_xxx__x }),
                    new string[] { confirm, _x__x__x_xx_x__x_x.GetText(Unscramble("8ôüûùó\u008AèÓ×£¢¢", ""), 0, false) });
                // Any answer other than the confirm label cancels the delete.
                if (answer != confirm)
                {
                    return;
                }
            }

            ((__xxxxx_xxx__x_x_xxx_xxx)reportStore).___x___xx_x_x____x__xx__(report._x_x__x__x_xx___xx_x_xx_, true);
            // CurrentReport is matched by id, not by reference, so a different object for the same
            // stored report still clears it.
            if (CurrentReport is not null && CurrentReport._x_x__x__x_xx___xx_x_xx_ == report._x_x__x__x_xx___xx_x_xx_)
            {
                CurrentReport = null;
            }
        }

        public void NewReport()
        {
            // Setting ReportType to Recent again would return early in its setter and refresh
            // nothing, so the refresh is called directly here.
            if (ReportType == ReportModel.___x___x_x__x____x_x_x_x.Recent)
            {
                ____x___xx__x_xx_xxxxxx_(null, null);
                return;
            }
            CurrentReport = null;
            // The setter calls UpdateVisibility, which refreshes the results and marks the panel
            // as changed.
            ReportType = ReportModel.___x___x_x__x____x_x_x_x.Recent;
        }

        private void UpdateVisibility()
        {
            var reportType = ReportType;

            sortRow.Visible = reportType != ReportModel.___x___x_x__x____x_x_x_x.Statistics;
            attachmentFilterRow.Visible = reportType == ReportModel.___x___x_x__x____x_x_x_x.Attachments;
            // Example: for Attachments with the Search filter, the query row and size row show,
            // and the options row stays hidden by its last condition.
            attachmentsQueryRow.Visible = reportType == ReportModel.___x___x_x__x____x_x_x_x.Attachments && AttachmentFilter == ReportModel._x____xxxxxxxx_xxx__.Search;

            attachmentsSizeRow.Visible = reportType == ReportModel.___x___x_x__x____x_x_x_x.Attachments && AttachmentFilter != ReportModel._x____xxxxxxxx_xxx__.Missing;
            attachmentsOptionsRow.Visible = reportType == ReportModel.___x___x_x__x____x_x_x_x.Attachments
                && AttachmentFilter != ReportModel._x____xxxxxxxx_xxx__.Folders
                && AttachmentFilter != ReportModel._x____xxxxxxxx_xxx__.Duplicates
                && AttachmentFilter != ReportModel._x____xxxxxxxx_xxx__.Unused
                && AttachmentFilter != ReportModel._x____xxxxxxxx_xxx__.Urls
                && !(AttachmentFilter == ReportModel._x____xxxxxxxx_xxx__.Search);
            // The time row is only ever hidden here, for Types and Tags. No branch in this method
            // sets it visible again.
            if (reportType == ReportModel.___x___x_x__x____x_x_x_x.Thoughts)
            {
                typesRow.Visible = true;
                tagsRow.Visible = true;
            }

            else if (reportType == ReportModel.___x___x_x__x____x_x_x_x.Types || reportType == ReportModel.___x___x_x__x____x_x_x_x.Tags)
            {
                timeRow.Visible = false;
                typesRow.Visible = false;
                tagsRow.Visible = false;
            }
            else
            {
                typesRow.Visible = false;
                tagsRow.Visible = false;
            }

            // Every visibility change counts as an unsaved edit, including changes made through
            // AttachmentFilter, whose setter does not set the flag itself.
            hasUnsavedChanges = true;
            ____x___xx__x_xx_xxxxxx_(null, null);
        }

        private void InitializeLayoutTracking()
        {
            reportItems = new List<ReportModel.___x______x_xx__x__x__>();

            // Runs on every resize and uses integer division. For example, a 250-pixel-high scroll
            // view gives 250 / 20 = 12 rows.
            BoundsChanged += (sender, e) =>
            {
                // Screen bounds are skipped until the panel is attached to a window.
                if (ParentWindow is null)
                {
                    return;
                }
                visibleRowCount = (int)(resultsScrollView.ScreenBounds.Height / RowHeight);
                // The call with argument 0 happens only when the shared reference is set, the host
                // flag is true and there are results to show.
                if (__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______ is not null && owner._____xx__x__xxxx_x__x_x && reportItems.Count > 0)
                {
                    _xxx_xx_x___xxxxx____x__(0);
                }
            };
        }
    }
}
