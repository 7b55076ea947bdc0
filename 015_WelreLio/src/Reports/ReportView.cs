/*
 * Hosts the report screen: it holds the current report settings (type, sort order, access type,
 * tag and type filters, time range, attachment filters), keeps its combo boxes in step with them
 * and reruns the report when they change. Settings can be saved as a named report in the brain's
 * report storage, loaded back from a saved report's JSON source, or deleted, and CurrentReport
 * follows those calls. Property setters write the matching combo box only when it differs, mark
 * the view modified and trigger a refresh. The constructor wires events, builds the layout and
 * schedules one deferred first refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Common;
using WelreLio.Common.Reports;
using WelreLio.Storage;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Reports
{
    public partial class ReportView : Xwt.VBox
    {
        /// <summary>
        /// Pixel height of one result row; the bounds handler divides the scroll view height by the
        /// same value, written there as a literal 20.0.
        /// </summary>
        private const int RowHeight = 20;
        private const int HeaderHeight = 30;
        private const float SplitRatio = 0.5f;
        private const int ColumnWidth = 60;
        private Color headerColor;
        private Color rowColor;
        private Color alternateRowColor;
        private Color selectedRowColor;
        private Color textColor;
        /// <summary>
        /// Internal guard flag; the shown code declares it but never reads or sets it.
        /// </summary>
        private bool isLoadingResults;
        private const int RefreshDelay = 300;
        /// <summary>
        /// Raised by the sort, access-type and visibility changes and cleared after a save or a
        /// completed load, so it tracks unsaved edits to the settings.
        /// </summary>
        private bool isModified;
        private Thread reportThread;
        private bool cancelRequested;
        private SearchEngine searchEngine;
        private BrainStore brain;
        /// <summary>
        /// Random per-instance identifier created in the constructor.
        /// </summary>
        private Guid instanceId;
        private ComboBox reportTypeComboBox;
        private ComboBox sortOrderComboBox;
        private ComboBox accessTypeComboBox;
        private Button runButton;
        private Button saveButton;
        private Button exportButton;
        private DateTime startTime;
        private DateTime endTime;
        private TimeFilterType timeFilterType;
        private ReportItem selectedItem;
        private List<ReportResult> results;
        private ResultsTable resultsTable;
        private TagSelector tagSelector;
        private TypeSelector typeSelector;
        private Xwt.ComboBox attachmentFilterComboBox;
        private TextEntry attachmentsQueryEntry;
        private Xwt.TextEntry attachmentsSizeEntry;
        private TextEntry searchFilterEntry;
        private HBox typesBox;
        private HBox tagsBox;
        private HBox sortBox;
        private HBox timeBox;
        private HBox buttonsBox;
        private HBox attachmentFilterBox;
        private HBox attachmentsQueryBox;
        private HBox attachmentsSizeBox;
        private HBox searchFilterBox;
        private VBox resultsBox;
        private ScrollView resultsScrollView;
        /// <summary>
        /// Index of the first row currently shown in the results list.
        /// </summary>
        private int firstVisibleRow;
        private int selectedRow;
        private bool isLoadingSettings;
        private int sortColumn;
        private int hoverRow;
        private Label statusLabel;
        private ReportType reportType;
        private const int IconSize = 64;

        /// <summary>
        /// The saved report the current settings came from or were last saved as; null for an
        /// unsaved or deleted one.
        /// </summary>
        public SavedReport CurrentReport { get; private set; }

        public bool IsModified
        {
            get { return isModified; }
        }

        public AttachmentFilterType SelectedAttachmentFilter
        {
            get { return attachmentFilter; }
            private set
            {
                // Assigning the same value is a no-op, so no combo write and no extra refresh
                // happen.
                if (attachmentFilter == value) return;
                attachmentFilter = value;
                // Combo indices are the enum value minus one, so an enum value of 3 maps to index
                // 2; the combo is written only when it differs.
                if (attachmentFilterComboBox.SelectedIndex != (int) attachmentFilter - 1)
                    attachmentFilterComboBox.SelectedIndex = (int) attachmentFilter - 1;
                // Changing the attachment filter only changes which filter rows are visible;
                // UpdateVisibleRows then also marks the view modified and refreshes.
                UpdateVisibleRows();
            }
        }

        public ReportSortOrder SelectedSortOrder
        {
            get { return sortOrder; }
            private set
            {
                if (sortOrder == value) return;
                sortOrder = value;
                // The chosen sort order is persisted to application settings as well as to the
                // view, so new views start with it.
                App.Settings.ReportSortOrder = sortOrder;
                isModified = true;
                if (sortOrderComboBox.SelectedIndex != (int) sortOrder - 1)
                    sortOrderComboBox.SelectedIndex = (int) sortOrder - 1;
                RefreshReport(null, null);
            }
        }

        public ReportType SelectedReportType
        {
            get { return reportType; }
            private set
            {
                if (reportType == value) return;
                reportType = value;
                if (reportTypeComboBox.SelectedIndex != (int) reportType - 1)
                    reportTypeComboBox.SelectedIndex = (int) reportType - 1;
                // The report type decides which filter rows are shown; UpdateVisibleRows then
                // refreshes the results.
                UpdateVisibleRows();
            }
        }

        public ThoughtAccessType SelectedAccessType
        {
            get { return accessType; }
            private set
            {
                if (accessType == value) return;
                accessType = value;
                isModified = true;
                if (accessTypeComboBox.SelectedIndex != (int) accessType - 1)
                    accessTypeComboBox.SelectedIndex = (int) accessType - 1;
                RefreshReport(null, null);
            }
        }

        public void SaveReportAs()
        {
            // Stays null unless the dialog callback sets it, so a closed or cancelled dialog ends
            // in the blank-name check below.
            string name = null;
            TextInputDialog dialog = new TextInputDialog(Localization.GetText(DecodeString("o!;=+\u0014I+\u001B\u0008æøÃýïÉßÀõ£¤µ", ""), 0, false), Localization.GetText(DecodeString("äØ´¤\u00A0\u00ADÎµ\u008B\u0085\u0093v\u007F\\xMB", "»fÌÇG\u0095Æ\u001C÷\u000B"), 0, false), null, 40, (s =>
            {
                name = s;
            }), false);
            dialog.Run(MainWindow.Instance);
            if (string.IsNullOrWhiteSpace(name))
                return;
            ReportSettings[] allSettings = ((IReportStorage) brain).GetReportSettings();
            // Finds an existing report with the same name; SingleOrDefault gives null when none
            // matches and throws if two saved settings share the name.
            SavedReport existingReport = brain.GetSavedReport(allSettings.SingleOrDefault(settings => settings.Name == name));
            if (existingReport != null)
            {
                // Overwriting the report that is already current needs no question; a different
                // report with the same name needs the user's consent.
                if ((object) CurrentReport == null || !(existingReport.Id == CurrentReport.Id))
                {
                    string str = Localization.GetText(DecodeString("õË±¸¼´Ï§\u0099\u0093\u008Fr~znD", "v{ùË§.\u0018\u008Ba&2"), 0, false);
                    // Proceeds only when the chosen answer equals the first button's text; any
                    // other answer leaves both reports untouched.
                    if (App.Dialogs.AskQuestion(Localization.GetText(DecodeString("\u00022:!3\rD>\u000E\u001AôúæòÖÌ", ""), 0, false), Localization.GetText(DecodeString("¥\u009Bvbfo\u000CfFRL2>:.\u0004+\0\u0018\u001BíùÿøÔÎÁÛ", ""), new string[1]
                    {
                        existingReport.DisplayName
                    }), new string[2]
                    {
                        str,
                        Localization.GetText(DecodeString("", ""), 0, false)
                    }) != str)
                        return;
                }
                // The same-named report is removed without a second prompt so the new save does
                // not sit beside it.
                DeleteReport(existingReport, false);
            }
            // replaceCurrent is false here, so saving under a new name keeps the report that was
            // current before.
            SaveReport(name, false);
        }

        public void SaveReport(
          string name,
          bool replaceCurrent)
        {
            // A blank or whitespace name is refused with an exception rather than stored.
            if (string.IsNullOrWhiteSpace(name))
                throw new Exception(DecodeString("SvpKCG\u001A2)93}\u0016\u000E\u0002\u0016òó®âõ×ÂÞÍËæ¬ôµ\u0083\u0084\u0095", ""));
            // With replaceCurrent the old current report is deleted first, then a new record is
            // written with the current settings.
            if (replaceCurrent)
                DeleteReport(CurrentReport, false);
            // Snapshots every filter and option from the view into one definition object for
            // storage.
            ReportDefinition definition = new ReportDefinition(name);
            definition.ReportType = SelectedReportType;
            definition.ReportSortOrder = SelectedSortOrder;
            definition.ReportThoughtAccessType = SelectedAccessType;
            definition.SelectedTypes = selectedTypes;
            definition.WithTags = withTags;
            definition.WithoutTags = withoutTags;
            definition.StartTime = startTime;
            definition.EndTime = endTime;
            definition.TimeFilterType = timeFilterType;
            definition.AttachmentFilter = SelectedAttachmentFilter;
            definition.AttachmentsQueryTextEntry = attachmentsQuery;
            definition.AttachmentsSizeTextEntry = attachmentsSize;
            definition.SearchFilterTextEntry = searchFilter;
            ReportSettings savedSettings = ((IReportStorage) brain).SaveReportSettings(definition, false);
            // The view now points at the freshly stored report, and the settings count as
            // unmodified.
            CurrentReport = brain.GetSavedReport(savedSettings);
            isModified = false;
        }

        public void LoadReport(
          SavedReport report)
        {
            CurrentReport = report;
            string str = "";
            ReportDefinition definition;
            // Only the first line of the report source is read; it must hold the whole definition
            // as one line of JSON.
            using (StreamReader streamReader = new StreamReader(report.Source))
            {
                // An empty source throws before any setting is touched, so a bad file leaves the
                // view unchanged.
                if ((str = streamReader.ReadLine()) == null)
                    throw new Exception(DecodeString("LhoqNFZ^JK|m7:\u000CI\u001E\u0018\n¥þöûÅ\u0088ÛÞØä¡¡¶\u008EÇ\u0088\u009C\u0090a", "<\u0008\u0006µáêD"));
            }
            definition = Newtonsoft.Json.JsonConvert.DeserializeObject<ReportDefinition>(str);
            // Raised while the definition's values are applied field by field, and lowered before
            // the single closing refresh.
            isLoadingSettings = true;
            SelectedReportType = definition.ReportType;
            SelectedSortOrder = definition.ReportSortOrder;
            SelectedAccessType = definition.ReportThoughtAccessType;
            selectedTypes = definition.SelectedTypes;
            // Type and tag lists are assigned directly to the fields, so each group needs its own
            // call to update the selectors.
            UpdateTypeSelection();
            withTags = definition.WithTags;
            withoutTags = definition.WithoutTags;
            UpdateTagSelection();
            startTime = definition.StartTime;
            endTime = definition.EndTime;
            timeFilterType = definition.TimeFilterType;
            UpdateTimeFilter();
            SelectedAttachmentFilter = definition.AttachmentFilter;
            attachmentsQuery = definition.AttachmentsQueryTextEntry;
            // Text values are pushed into their entry widgets, which the combo-backed setters
            // above do for their own combos.
            attachmentsQueryEntry.Text = attachmentsQuery;
            attachmentsSize = definition.AttachmentsSizeTextEntry;
            attachmentsSizeEntry.Text = attachmentsSize;
            searchFilter = definition.SearchFilterTextEntry;
            searchFilterEntry.Text = searchFilter;
            isLoadingSettings = false;
            RefreshReport(null, null);
            // Cleared after the refresh because the setters used above mark the view modified.
            isModified = false;
        }

        public void DeleteReport(
          SavedReport report,
          bool confirm)
        {
            if (confirm)
            {
                string str = Localization.GetText(DecodeString("\u008Aº¢©\u008B\u0085Ü½ddjbx", "û·Þ6D·\u0095\u0012T"), 0, false);
                // With confirm set, deletion goes ahead only when the first button's text is the
                // chosen answer.
                if (App.Dialogs.AskQuestion(Localization.GetText(DecodeString("", "\u0082+C>ì\u0001"), 0, false), Localization.GetText(DecodeString("\u0091¯¡·\u00AD\u0092Ã°\u009Eooe}\\ICRR0$1#7\n\u0002", "¸jB^ô"), new string[1]
                {
                    report.DisplayName
                }), new string[2]
                {
                    str,
                    Localization.GetText(DecodeString("", "®\u0016òb\u001C¡7"), 0, false)
                }) != str)
                    return;
            }
            ((IReportStorage) brain).DeleteReportSettings(report.Id, true);
            // Deleting the report that is currently loaded detaches the view from it, while the
            // on-screen settings stay as they are.
            if (CurrentReport != null && CurrentReport.Id == report.Id)
                CurrentReport = null;
        }

        public void ShowSearchReport()
        {
            // Already on the search report, only a rerun is needed.
            if (SelectedReportType == ReportType.Search)
            {
                RefreshReport(null, null);
            }
            else
            {
                // Switching type goes through the setter, which updates visible rows and
                // refreshes; the view is first detached from any saved report.
                CurrentReport = null;
                SelectedReportType = ReportType.Search;
            }
        }

        private void UpdateVisibleRows()
        {
            // Each filter row is shown only for the report types, and attachment filter values,
            // that use it.
            timeBox.Visible = SelectedReportType != ReportType.Statistics;
            attachmentFilterBox.Visible = SelectedReportType == ReportType.Attachments;
            attachmentsQueryBox.Visible = SelectedReportType == ReportType.Attachments && SelectedAttachmentFilter == AttachmentFilterType.Query;
            attachmentsSizeBox.Visible = SelectedReportType == ReportType.Attachments && SelectedAttachmentFilter != AttachmentFilterType.WebLinks;
            searchFilterBox.Visible = SelectedReportType == ReportType.Attachments && SelectedAttachmentFilter != AttachmentFilterType.Smallest && SelectedAttachmentFilter != AttachmentFilterType.Missing && SelectedAttachmentFilter != AttachmentFilterType.Duplicates && SelectedAttachmentFilter != AttachmentFilterType.Largest && SelectedAttachmentFilter != AttachmentFilterType.Query;
            if (SelectedReportType == ReportType.Thoughts)
            {
                typesBox.Visible = true;
                tagsBox.Visible = true;
            }
            else
            {
                // The sort row is only hidden here, for link and orphan reports; this method does
                // not show it again.
                if (SelectedReportType == ReportType.Links || SelectedReportType == ReportType.Orphans)
                    sortBox.Visible = false;
                typesBox.Visible = false;
                tagsBox.Visible = false;
            }
            // Called from the type and attachment-filter setters, so any visibility change counts
            // as an edit and reruns the report.
            isModified = true;
            RefreshReport(null, null);
        }

        private List<Guid> expandedIds = new List<Guid>();
        private List<Guid> selectedTypes = new List<Guid>();
        private List<Guid> withTags = new List<Guid>();
        private List<Guid> withoutTags = new List<Guid>();
        private Dictionary<int, ReportRowView> rowViews = new Dictionary<int, ReportRowView>();
        private AttachmentFilterType attachmentFilter = AttachmentFilterType.All;
        private string attachmentsQuery = "";
        private string attachmentsSize = "";
        private string searchFilter = "";
        private int visibleRowCount = 5;
        /// <summary>
        /// Starts from the persisted sort order so a new view matches the last choice.
        /// </summary>
        private ReportSortOrder sortOrder = App.Settings.ReportSortOrder;
        private ThoughtAccessType accessType = ThoughtAccessType.All;

        public ReportView(BrainStore brainStore, SearchEngine engine)
        {
            brain = brainStore;
            searchEngine = engine;
            instanceId = Guid.NewGuid();
            reportType = ReportType.Thoughts;
            // Events are wired before the layout is built, and results is created there so the
            // bounds handler always finds a list.
            InitializeEvents();
            BuildLayout();
            isModified = false;
            // The first refresh is deferred by 500 ms rather than run inside the constructor, so
            // it happens after construction returns.
            UiDispatcher.RunAfter(500, (Func<bool>)(() =>
            {
                RefreshReport(null, null);
                return false;
            }));
        }

        private static string DecodeString(string text, string key)
        {
            // The seed is the sum of the key's first four characters, kept as a char.
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] charArray = text.ToCharArray();
            for (int index = 0; index < charArray.Length; ++index)
                charArray[index] = (char) (charArray[index] ^ (seed + index * 7) % 255);
            return new string(charArray);
        }

        private void InitializeEvents()
        {
            results = new List<ReportResult>();
            this.BoundsChanged += (sender, e) =>
            {
                if (ParentWindow == null)
                    return;
                // Rows that fit are the scroll view's screen height divided by the row height,
                // truncated; a 410-pixel view gives 20 rows.
                visibleRowCount = (int) (resultsScrollView.ScreenBounds.Height / 20.0);
                // Results are redrawn from the top only once a view is current, the search engine
                // is ready and there is something to show.
                if (MainWindow.CurrentView != null && searchEngine.IsReady && results.Count > 0)
                    ShowResults(0);
            };
        }
    }
}
