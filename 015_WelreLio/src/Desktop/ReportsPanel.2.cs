/*
 * Hosts the report panel's persistent state and its report life cycle: choosing the report type,
 * sort order, access type and attachment filter, and saving, loading and deleting named report
 * definitions through the local brain. Each filter property setter syncs its combo box and then
 * refreshes the report, or reruns the visibility pass, which refreshes too. SaveReport packs the
 * current filter fields into a ReportDefinition, and LoadReport restores them from the first line
 * of the report's data file as JSON. hasUnsavedChanges is set by user-facing changes and cleared
 * after construction, save and load.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Reports;
using Xwt;
using Xwt.Accessibility;
using Xwt.Backends;
using Xwt.Drawing;
using Xwt.Formats;
using Xwt.Motion;

namespace WelreLio.Desktop
{
    public partial class ReportsPanel : VBox
    {
        #region --------- R E S I Z E   S T U F F --------

        /// <summary>
        /// Pixel height of one row; the resize handler divides the scroll view's height by it to
        /// get visibleRowCount.
        /// </summary>
        private const int RowHeight = 20;
        private const int ResizeMinWidth = 200;
        private const float ResizeFactor = 0.5f;
        private const int ResizeMargin = 60;
        private const int ReportIconSize = 64;

        private Color headerTextColor;
        private Color linkTextColor;
        private Color rowBackgroundColor;
        private Color alternateRowBackgroundColor;
        private Color selectedRowColor;

        public Thought? CurrentReport { get; private set; }

        private bool mouseOverNoteLabel;

        public bool HasUnsavedChanges => hasUnsavedChanges;


        private const int HideDelayMs = 300;
        private bool hasUnsavedChanges = false;
        private Thread? delayHideThread;
        private bool isFinished;
        private ReportsHost? owner;

        private Brain brain;
        private Guid panelId;

        private VBox rowsBox;
        private ScrollView rowsScrollView;
        private int firstVisibleRow;
        private int selectedRow;
        private bool isLoadingReport;
        private int resizeStartX;
        private int resizeStartWidth;
        private Label statusLabel;

        #endregion

        #region -------- F A N C Y  C O M B O  S T U F F ---------

        private ComboBox reportTypeCombo, sortOrderCombo, accessTypeCombo;
        private Button typeFilterButton, tagFilterButton, timeFilterButton;
        private DateTime startTime, endTime;
        private TimeFilterType timeFilterType;
        private RowLayout? rowLayout;

        private List<ReportRow>? reportRows;
        #endregion

        #region -------- F I L T E R   S T U F F -------

        private TypeFilterBox typeFilter;
        private TagFilterBox tagFilter;
        private TimeFilterBox timeFilter;

        private ComboBox attachmentFilterCombo;
        private TextEntry attachmentsQueryEntry, attachmentsSizeEntry, searchFilterEntry;
        private HBox startTimeRow, endTimeRow, sortRow, typesRow, accessRow, attachmentFilterRow, attachmentsQueryRow, attachmentsSizeRow, searchFilterRow;

        private ReportType reportType;

        /// <summary>
        /// Combo index is the enum value minus one, so value 1 maps to index 0; the index is
        /// written only when it differs, and an unchanged value returns at once without a
        /// visibility pass.
        /// </summary>
        public AttachmentFilter CurrentAttachmentFilter
        {
            get
            {
                return attachmentFilter;
            }

            private set
            {
                if (attachmentFilter == value) return;
                attachmentFilter = value;

                if (attachmentFilterCombo.SelectedIndex != (int)attachmentFilter - 1)
                    attachmentFilterCombo.SelectedIndex = (int)attachmentFilter - 1;

                UpdateFilterVisibility();
            }
        }

        public ReportSortOrder CurrentSortOrder
        {
            get
            {
                return sortOrder;
            }

            // Besides refreshing, this setter writes the new order to application settings, which
            // also seed the sortOrder field when a panel is created.
            private set
            {
                if (sortOrder == value) return;
                sortOrder = value;
                AppServices.Settings.ReportSortOrder = sortOrder;
                hasUnsavedChanges = true;

                if (sortOrderCombo.SelectedIndex != (int)sortOrder - 1)
                    sortOrderCombo.SelectedIndex = (int)sortOrder - 1;

                RefreshReport(null, null);
            }
        }

        public ReportType CurrentReportType
        {
            get
            {
                return reportType;
            }

            // Changing the type runs UpdateFilterVisibility, which marks the panel as changed and
            // refreshes the report.
            private set
            {
                if (reportType == value) return;
                reportType = value;

                if (reportTypeCombo.SelectedIndex != (int)reportType - 1)
                    reportTypeCombo.SelectedIndex = (int)reportType - 1;

                UpdateFilterVisibility();
            }
        }

        public ReportThoughtAccessType CurrentAccessType
        {
            get
            {
                return accessType;
            }

            // Marks unsaved changes and refreshes immediately; the combo index is the enum value
            // minus one.
            private set
            {
                if (accessType == value) return;
                accessType = value;
                hasUnsavedChanges = true;

                if (accessTypeCombo.SelectedIndex != (int)accessType - 1)
                    accessTypeCombo.SelectedIndex = (int)accessType - 1;

                RefreshReport(null, null);
            }
        }

        #endregion

        #region -------- R E P O R T   S T U F F ----------------

        private List<Guid> selectedThoughtIds = new List<Guid>();
        private List<Guid> selectedTypeIds = new List<Guid>();
        private List<Guid> withTagIds = new List<Guid>();
        private List<Guid> withoutTagIds = new List<Guid>();
        private Dictionary<int, ReportRowWidget> rowWidgets = new Dictionary<int, ReportRowWidget>();

        #endregion

        private AttachmentFilter attachmentFilter = AttachmentFilter.All;

        #region -------- C T O R -------------------------

        private string attachmentsQuery = "";
        private string attachmentsSize = "";
        private string searchFilter = "";

        private int visibleRowCount = 5;

        /// <summary>
        /// Starts from the order last stored in settings, so a new panel shows the most recently
        /// chosen sort order.
        /// </summary>
        private ReportSortOrder sortOrder = AppServices.Settings.ReportSortOrder;

        private ReportThoughtAccessType accessType = ReportThoughtAccessType.All;

        /// <summary>
        /// Sets fields before InitializeRows and BuildLayout. hasUnsavedChanges is cleared after
        /// building so the panel starts unmodified. The first refresh is scheduled 500 ms later
        /// instead of running during construction.
        /// </summary>
        public ReportsPanel(Brain brain, ReportsHost owner)
        {
            this.brain = brain;
            this.owner = owner;
            panelId = Guid.NewGuid();

            this.reportType = ReportType.TimeRange;

            InitializeRows();
            BuildLayout();
            hasUnsavedChanges = false;

            UiTimer.Schedule(500, () =>
            {
                RefreshReport(null, null);
                return false;
            });
        }

        /// <summary>
        /// reportRows is created here, before any bounds event can read its Count. The handler
        /// truncates the height: a 230-pixel scroll view gives 230 / 20 = 11.5, so 11 visible rows.
        /// Rows are redrawn from row 0 only when an active brain view exists, the owner shows the
        /// report and there are rows.
        /// </summary>
        private void InitializeRows()
        {
            reportRows = new List<ReportRow>();

            BoundsChanged += (sender, e) =>
            {
                if (ParentWindow == null) return;
                visibleRowCount = (int)(rowsScrollView.ScreenBounds.Height / RowHeight);

                if (DesktopApp.ActiveBrainView != null && owner.IsReportVisible && reportRows.Count > 0)
                    ShowRows(0);
            };
        }

        #endregion

        /// <summary>
        /// Builds a seed from the sum of the key's first four characters, then XORs character i
        /// with (seed + i * 7) % 255; % binds tighter than ^. With a seed of 10, position 2 is
        /// XORed with 24. Applying the same key twice restores the input.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Asks for a name, and an empty or whitespace answer cancels. If a stored report already
        /// has that name and is not the current report, the user must pick the overwrite option. If
        /// it is the current report, it is replaced without asking. The old entry is deleted before
        /// the new one is saved.
        /// </summary>
        public void SaveReportAs()
        {
            string? reportName = null;
            var dialog = new InputDialog(
                Localizer.Translate(DecodeText("KEWAGHm\u000F?,:\u0014?\u0011\u000BíûäÙÿÈÉ", "ñí\\Üd@¨"), 0, false),
                Localizer.Translate(DecodeText("", ""), 0, false),
                null,
                40,
                name => reportName = name,
                false);
            dialog.Run(DesktopApp.MainWindow);

            if (string.IsNullOrWhiteSpace(reportName)) return;

            ReportEntry[] reports = ((LocalBrain)brain).GetReports();
            // SingleOrDefault throws if two stored reports share the name.
            Thought existing = brain.GetThought(reports.SingleOrDefault(r => r.Name == reportName));
            if (existing != null)
            {
                if (CurrentReport == null || existing.Id != CurrentReport.Id)
                {
                    string overwrite = Localizer.Translate(DecodeText("6\u000Eöýÿù°êÚÖÈ¶º¦¢¸", "\u0014eq\u0089èÌZ,\u0007Ü´ír"), 0, false);
                    string answer = AppServices.Dialogs.Ask(
                        Localizer.Translate(DecodeText("", "\u0085HÞ5yÚ\u001E"), 0, false),
                        Localizer.Translate(DecodeText("", "x\u0084ëï\u001C[¾"), new string[] { existing.Name }),
                        new string[] { overwrite, Localizer.Translate(DecodeText(";õóúúò\u008DéÐÖÜ£¡", ""), 0, false) });
                    if (answer != overwrite) return;
                }
                DeleteReport(existing, false);
            }
            SaveReport(reportName, false);
        }

        /// <summary>
        /// Rejects a blank name with an exception. replaceCurrent deletes CurrentReport first
        /// without confirmation.
        /// </summary>
        public void SaveReport(string reportName, bool replaceCurrent)
        {
            if (string.IsNullOrWhiteSpace(reportName))
                throw new Exception(DecodeText("MtrMEE\u0018L';1{\u0010\u000C\0\u0018\u000Cñ¬äóÕÀÀÃÉäªò·\u0081\u008A\u008B", "Ã=\u008E~që"));

            if (replaceCurrent)
                DeleteReport(CurrentReport, false);

            // The definition receives the panel's own type and tag lists, not copies made here.
            var definition = new ReportDefinition(reportName)
            {
                ReportType = CurrentReportType,
                ReportSortOrder = CurrentSortOrder,
                ReportThoughtAccessType = CurrentAccessType,
                SelectedTypes = selectedTypeIds,
                WithTags = withTagIds,
                WithoutTags = withoutTagIds,
                StartTime = startTime,
                EndTime = endTime,
                TimeFilterType = timeFilterType,
                AttachmentFilter = CurrentAttachmentFilter,
                AttachmentsQueryTextEntry = attachmentsQuery,
                AttachmentsSizeTextEntry = attachmentsSize,
                SearchFilterTextEntry = searchFilter
            };

            ReportEntry entry = ((LocalBrain)brain).CreateReport(definition, false);
            // The saved entry becomes the current report, and the panel counts as unchanged until
            // the next edit.
            CurrentReport = brain.GetThought(entry);
            hasUnsavedChanges = false;
        }

        /// <summary>
        /// Only the first line of the data file is read and parsed. An empty file throws before any
        /// panel state except CurrentReport is touched.
        /// </summary>
        public void LoadReport(Thought report)
        {
            CurrentReport = report;
            string json = "";
            ReportDefinition definition;
            using (var reader = new StreamReader(report.DataPath))
            {
                if ((json = reader.ReadLine()) == null)
                    throw new Exception(DecodeText("ÔðÇÉæÞ²¦¢£äÅ\u008F\u0092\u0094\"g\u007Fc>WIR^a<'3}\u000E\u0018\u001D\u0017\u00A0áçùù", ""));
            }
            definition = JsonConvert.DeserializeObject<ReportDefinition>(json);

            // The flag is raised while the property setters and text entries are restored and
            // cleared before the single final refresh. Setters may refresh on their own along the
            // way.
            isLoadingReport = true;
            CurrentReportType = definition.ReportType;
            CurrentSortOrder = definition.ReportSortOrder;
            CurrentAccessType = definition.ReportThoughtAccessType;

            // Each group of restored fields is followed by the matching button update so the
            // filter buttons show the loaded values.
            selectedTypeIds = definition.SelectedTypes;
            UpdateTypesButton();

            withTagIds = definition.WithTags;
            withoutTagIds = definition.WithoutTags;
            UpdateTagsButton();

            startTime = definition.StartTime;
            endTime = definition.EndTime;
            timeFilterType = definition.TimeFilterType;
            UpdateTimeButton();

            CurrentAttachmentFilter = definition.AttachmentFilter;
            attachmentsQuery = definition.AttachmentsQueryTextEntry;
            attachmentsQueryEntry.Text = attachmentsQuery;
            attachmentsSize = definition.AttachmentsSizeTextEntry;
            attachmentsSizeEntry.Text = attachmentsSize;
            searchFilter = definition.SearchFilterTextEntry;
            searchFilterEntry.Text = searchFilter;
            isLoadingReport = false;

            RefreshReport(null, null);
            // Cleared after the refresh because the setters above set hasUnsavedChanges to true.
            hasUnsavedChanges = false;
        }

        /// <summary>
        /// With confirm set, the report is deleted only if the user picks the delete option.
        /// CurrentReport is cleared when it is the deleted report, so a later save does not try to
        /// replace it.
        /// </summary>
        public void DeleteReport(Thought report, bool confirm)
        {
            if (confirm)
            {
                string delete = Localizer.Translate(DecodeText("ü°¸§µ\u008FÆ«\u0093\u0091`xv", "ÝMe.Æ\u0012,\u00945"), 0, false);
                string answer = AppServices.Dialogs.Ask(
                    Localizer.Translate(DecodeText("tH0?=7N#\u000B\u0019\u0019÷ï", ""), 0, false),
                    Localizer.Translate(DecodeText("", "é(\t>\u001FFð|"), new string[] { report.Name }),
                    new string[] { delete, Localizer.Translate(DecodeText("8ôüûùó\u008AèÓ×£¢¢", "q9#¬llÚ8"), 0, false) });
                if (answer != delete) return;
            }

            ((LocalBrain)brain).DeleteThought(report.Id, true);

            if (CurrentReport != null && CurrentReport.Id == report.Id)
                CurrentReport = null;
        }

        /// <summary>
        /// If the type is already AllThoughts, the setter would return early, so the refresh is
        /// called directly. Otherwise, setting the type triggers the visibility pass and its
        /// refresh.
        /// </summary>
        public void ResetReport()
        {
            if (CurrentReportType == ReportType.AllThoughts)
            {
                RefreshReport(null, null);
                return;
            }

            CurrentReport = null;
            CurrentReportType = ReportType.AllThoughts;
        }

        /// <summary>
        /// Attachment rows appear only for attachment reports. The query row needs ByQuery, and the
        /// size row shows for every filter except Missing. For example, ByQuery shows the filter,
        /// query and size rows and hides search, while Missing hides size and shows search. The
        /// types row is hidden only for tag usage.
        /// </summary>
        private void UpdateFilterVisibility()
        {
            typesRow.Visible = CurrentReportType != ReportType.TagUsage;
            attachmentFilterRow.Visible = CurrentReportType == ReportType.Attachments;
            attachmentsQueryRow.Visible = CurrentReportType == ReportType.Attachments && CurrentAttachmentFilter == AttachmentFilter.ByQuery;
            attachmentsSizeRow.Visible = CurrentReportType == ReportType.Attachments && CurrentAttachmentFilter != AttachmentFilter.Missing;
            searchFilterRow.Visible = CurrentReportType == ReportType.Attachments
                && CurrentAttachmentFilter != AttachmentFilter.Folders
                && CurrentAttachmentFilter != AttachmentFilter.Internal
                && CurrentAttachmentFilter != AttachmentFilter.External
                && CurrentAttachmentFilter != AttachmentFilter.WebLinks
                && CurrentAttachmentFilter != AttachmentFilter.ByQuery;

            if (CurrentReportType == ReportType.TimeRange)
            {
                startTimeRow.Visible = true;
                endTimeRow.Visible = true;
            }
            else
            {
                // This method only ever hides sortRow, for Duplicates and Orphans, and never sets
                // it visible.
                if (CurrentReportType == ReportType.Duplicates || CurrentReportType == ReportType.Orphans)
                    sortRow.Visible = false;

                startTimeRow.Visible = false;
                endTimeRow.Visible = false;
            }

            // Every call marks the panel as changed and refreshes, including calls made while a
            // report is being loaded.
            hasUnsavedChanges = true;
            RefreshReport(null, null);
        }
    }
}
