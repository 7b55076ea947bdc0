/*
 * Keeps the filter settings of a report (type, sort order, access type, selected types, tags, time
 * range, attachment filter and three text entries), shows or hides the filter rows to match them,
 * and saves, loads, deletes and resets named reports through the report store given to the
 * constructor. The property setters keep each combo box index equal to the enum value minus one.
 * They then either recompute filter visibility or call _xx___x___x_xxx_x__x_x__ directly with null
 * arguments. Saving packs the current state into a settings object for the store. Loading reads
 * one JSON line back into the same fields, keeps isLoading raised meanwhile, and clears isModified
 * at the end.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;

    using Newtonsoft.Json;

    using Xwt;
    using Xwt.Drawing;

    public partial class ReportsPanel : VBox
    {
        /// <summary>
        /// Height of one result row in pixels; the BoundsChanged handler divides by the literal
        /// 20d, which equals this value.
        /// </summary>
        private const int RowHeight = 20;
        private const int HeaderHeight = 30;
        private const float DimmedAlpha = 0.5f;
        private const int IconColumnWidth = 60;
        private const int RefreshDelay = 300;
        /// <summary>
        /// The filter lists below are replaced wholesale by LoadReport and handed to the settings
        /// object by SaveReport, so whatever list is assigned here is the one that gets saved.
        /// </summary>
        private List<Guid> expandedThoughtIds = new List<Guid>();
        private List<Guid> selectedTypes = new List<Guid>();
        private List<Guid> withTags = new List<Guid>();
        private List<Guid> withoutTags = new List<Guid>();
        /// <summary>
        /// Keyed by an int row number.
        /// </summary>
        private Dictionary<int, _xxxx_xx_x___xx__xxxx_xx> rowCache = new Dictionary<int, _xxxx_xx_x___xx__xxxx_xx>();
        private Color backgroundColor;
        private Color textColor;
        private Color selectedColor;
        private Color hoverColor;
        private Color gridColor;
        /// <summary>
        /// isModified is set by the AccessType and SortOrder setters and by UpdateFilterVisibility,
        /// and cleared by SaveReport, LoadReport and the constructor.
        /// </summary>
        private bool isUpdating;
        private bool isModified;
        private Thread searchThread;
        private bool cancelSearch;
        private _x___xx__xxxx_xxxx_x___x brain;
        private WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx reportStore;
        private Guid panelId;
        private ComboBox reportTypeComboBox;
        private ComboBox sortOrderComboBox;
        private ComboBox accessTypeComboBox;
        private Button saveButton;
        private Button loadButton;
        private Button deleteButton;
        private DateTime startTime;
        private DateTime endTime;
        /// <summary>
        /// Restored by LoadReport and saved by SaveReport; nothing else in the shown code reads it.
        /// </summary>
        private WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___ timeFilterType;

        /// <summary>
        /// Null until a report is saved or loaded; set back to null by DeleteReport when the
        /// deleted report has the same id, and by NewReport when it changes the type.
        /// </summary>
        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx CurrentReport { get; private set; }

        public bool IsModified
        {
            get
            {
                return this.isModified;
            }
        }

        private WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x__xxxxxx__x___x_xx_ attachmentFilter = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x__xxxxxx__x___x_xx_.All;

        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x__xxxxxx__x___x_xx_ AttachmentFilter
        {
            get
            {
                return this.attachmentFilter;
            }

            private set
            {
                // Returning on an unchanged value keeps the combo box and the visibility logic
                // from running again when the same filter is set twice.
                if (this.attachmentFilter == value)
                {
                    return;
                }

                this.attachmentFilter = value;
                // Combo index is the enum value minus one, so the enum is expected to start at 1;
                // for example a value of 3 selects index 2. The index is assigned only when it
                // differs, so a change that came from the combo itself is not written back to it.
                if (this.attachmentFilterComboBox.SelectedIndex != (int)this.attachmentFilter - 1)
                {
                    this.attachmentFilterComboBox.SelectedIndex = (int)this.attachmentFilter - 1;
                }

                // No isModified assignment here: UpdateFilterVisibility sets it and calls the
                // handler itself.
                this.UpdateFilterVisibility();
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the
        /// first four key characters truncated to a char. The % binds tighter than ^, so the mask
        /// stays in 0..254. For seed 400 at index 2 the mask is (400 + 14) % 255 = 159. Because XOR
        /// undoes itself, applying this twice with the same key returns the input. key needs at
        /// least four characters, since indexes 0 to 3 are read.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            var seed =
                (char)(key[0] + key[1] + key[2]
                       + key[3]);
            char[] chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        private WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_ accessType = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_.Any;

        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_ AccessType
        {
            get
            {
                return this.accessType;
            }

            private set
            {
                if (this.accessType == value)
                {
                    return;
                }

                this.accessType = value;
                // Unlike ReportType and AttachmentFilter, this setter marks the panel modified
                // directly and calls the handler without going through UpdateFilterVisibility.
                this.isModified = true;
                if (this.accessTypeComboBox.SelectedIndex != (int)this.accessType - 1)
                {
                    this.accessTypeComboBox.SelectedIndex = (int)this.accessType - 1;
                }

                this._xx___x___x_xxx_x__x_x__(null, null);
            }
        }

        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ SortOrder
        {
            get
            {
                return this.sortOrder;
            }

            private set
            {
                if (this.sortOrder == value)
                {
                    return;
                }

                this.sortOrder = value;
                // Writing the order to this static member is what carries it across panels: the
                // sortOrder field initializer reads the same member, so a new panel starts with
                // the last order chosen.
                ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___x__xxx_xx_x_____xx__ = this.sortOrder;
                this.isModified = true;
                if (this.sortOrderComboBox.SelectedIndex != (int)this.sortOrder - 1)
                {
                    this.sortOrderComboBox.SelectedIndex = (int)this.sortOrder - 1;
                }

                this._xx___x___x_xxx_x__x_x__(null, null);
            }
        }

        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xxx____xxx_xxx_xxxxxxx ReportType
        {
            get
            {
                return this.reportType;
            }

            private set
            {
                if (this.reportType == value)
                {
                    return;
                }

                this.reportType = value;
                // Same minus-one index mapping as the other setters; the visibility update that
                // follows also marks the panel modified and calls the handler.
                if (this.reportTypeComboBox.SelectedIndex != (int)this.reportType - 1)
                {
                    this.reportTypeComboBox.SelectedIndex = (int)this.reportType - 1;
                }

                this.UpdateFilterVisibility();
            }
        }

        /// <summary>
        /// The dialog's callback is the only place reportName is assigned, so a blank or untouched
        /// name ends the method without changes. An existing report with the same name is replaced.
        /// The user is asked first only when that report is not the current one; overwriting the
        /// current report's name goes ahead without a prompt.
        /// </summary>
        public void SaveReportAs()
        {
            var reportName = (string)null;
            var dialog = new __x___xxx_x_______x_xx__(
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    DecodeString("\u0012\">:.\u0017D4\u0016\u000BãÿÆþÒÆÂÃð¤¡¶", "¡*T â\u0081\u008A,.Z@"), 0, false), 
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    DecodeString("", ""), 0, false), 
                null, 
                40, 
                (enteredName) =>
                    {
                        reportName = enteredName;
                    }, 
                false);
            dialog._x__xx_x__x___x_xxxxxxx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx);
            if (!string.IsNullOrWhiteSpace(reportName))
            {
                // SingleOrDefault throws if the store holds two or more reports with this name,
                // and yields null when there is none.
                var existingReport = 
                    this.reportStore.___xxxxxxx__xxx____xx().SingleOrDefault(
                        (report) => report._xxxx_x__x_xxx_x_xx_xxx_ == reportName);
                if (existingReport != null)
                {
                    // Reports are compared by their id member, not by reference, so a freshly
                    // fetched copy of the current report still counts as the same report.
                    if (this.CurrentReport == null
                        || existingReport.__xx_xx_____xxxx__x_____ != this.CurrentReport.__xx_xx_____xxxx__x_____)
                    {
                        var overwriteAnswer = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            DecodeString(
                                "1\u000Fõüàø³ëÝ×Ë·µ§¡¹", ""), 
                            0, 
                            false);
                        var answer =
                            ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._xxxxx____x_xxx_x(
                                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    DecodeString(
                                        "A\u007FelpH\u0003{M';'%7\u0011\t", "ÚÔK\u0008j)5JYºw/"), 
                                    0, 
                                    false), 
                                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    DecodeString("", "XÂô6h,eª®\u0087-\u000CE"), 
                                    new[] { existingReport._xxxx_x__x_xxx_x_xx_xxx_ }), 
                                new[]
                                    {
                                        overwriteAnswer, 
                                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                            DecodeString(
                                                "\u0006>&-\u000F\t@6\u001Díéôô", 
                                                "\n\u008BÍà'\u000B«få\tÌ"), 
                                            0, 
                                            false)
                                    });
                        // The answer is compared with the localized overwrite label, so any other
                        // choice, including the second button, cancels the save.
                        if (answer != overwriteAnswer)
                        {
                            return;
                        }
                    }

                    // The old report is removed without a second confirmation before the new one
                    // is saved under the same name.
                    this.DeleteReport(existingReport, false);
                }

                this.SaveReport(reportName, false);
            }
        }

        /// <summary>
        /// When replaceCurrent is true the current report is deleted first without confirmation, so
        /// the saved report takes its place rather than sitting beside it. A blank name throws
        /// before anything is deleted.
        /// </summary>
        public void SaveReport(string reportName, bool replaceCurrent)
        {
            if (string.IsNullOrWhiteSpace(reportName))
            {
                throw new Exception(
                    DecodeString(
                        "ËîøóËß\u0092Ê¡±«õ®\u0086\u009A\u009E\u008At'y|hKEDL\u001F'm::\u000F\u000C", 
                        ""));
            }

            if (replaceCurrent)
            {
                this.DeleteReport(this.CurrentReport, false);
            }

            // Every filter value is copied out of this panel's state, including the raw text of
            // the three entry boxes, so the settings object fully describes the panel.
            var settings = new WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____x_____xx_x_xx__xxx(reportName)
                               {
                                   ReportType = this.ReportType, 
                                   ReportSortOrder = this.SortOrder, 
                                   ReportThoughtAccessType = this.AccessType, 
                                   SelectedTypes = this.selectedTypes, 
                                   WithTags = this.withTags, 
                                   WithoutTags = this.withoutTags, 
                                   StartTime = this.startTime, 
                                   EndTime = this.endTime, 
                                   TimeFilterType = this.timeFilterType, 
                                   AttachmentFilter = this.AttachmentFilter, 
                                   AttachmentsQueryTextEntry = this.attachmentsQuery, 
                                   AttachmentsSizeTextEntry = this.attachmentsSize, 
                                   SearchFilterTextEntry = this.searchFilter
                               };
            // The store's return value becomes the current report; clearing isModified afterwards
            // marks the panel as matching what was saved.
            this.CurrentReport = this.reportStore.____x__x__xx______x_x_(settings);
            this.isModified = false;
        }

        /// <summary>
        /// Only the first line of the report's data is read and parsed as JSON into the settings
        /// type; an empty source throws before any panel state changes other than CurrentReport.
        /// The order of assignments matters. ReportType goes first so visibility follows the loaded
        /// type. The tag and type lists are each followed by a call on them. AttachmentFilter is
        /// set through its property so its combo and visibility update. The single handler call and
        /// the isModified reset come last.
        /// </summary>
        public void LoadReport(WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx report)
        {
            // CurrentReport is assigned before reading, so it stays set to this report even if
            // reading or parsing throws.
            this.CurrentReport = report;
            var json = "";
            using (var reader = new StreamReader(report._xx_xx_x__x___xxx_xx_x_x))
            {
                if ((json = reader.ReadLine()) == null)
                {
                    throw new Exception(
                        DecodeString(
                            "²ilpIGY_EJ\u007Fl0;\u000FH\u0001\u0019\t¤ù÷øÄ\u0087ÚÝÙã\u00A0¢·±Æ\u008B\u009D\u0097f", 
                            "nJñTa"));
                }
            }

            var settings = JsonConvert.DeserializeObject<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____x_____xx_x_xx__xxx>(
                json);
            // isLoading stays true while the setters below run their combo updates and handler
            // calls; it is lowered before the one final handler call.
            this.isLoading = true;
            this.ReportType = settings.ReportType;
            this.SortOrder = settings.ReportSortOrder;
            this.AccessType = settings.ReportThoughtAccessType;
            // The loaded list instance replaces the panel's list; the call that follows runs after
            // the new list is in place.
            this.selectedTypes = settings.SelectedTypes;
            this._xxxx_x__x___xxxx__x__x();
            this.withTags = settings.WithTags;
            this.withoutTags = settings.WithoutTags;
            this.__xxx_x_xx_x__xxx__x__x_();
            this.startTime = settings.StartTime;
            this.endTime = settings.EndTime;
            this.timeFilterType = settings.TimeFilterType;
            this.________x____xxxxxx_x_x_();
            this.AttachmentFilter = settings.AttachmentFilter;
            this.attachmentsQuery = settings.AttachmentsQueryTextEntry;
            // Each text field is mirrored into its entry box so the UI shows the loaded value.
            this.attachmentsQueryEntry.Text = this.attachmentsQuery;
            this.attachmentsSize = settings.AttachmentsSizeTextEntry;
            this.attachmentsSizeEntry.Text = this.attachmentsSize;
            this.searchFilter = settings.SearchFilterTextEntry;
            this.searchFilterEntry.Text = this.searchFilter;
            this.isLoading = false;
            this._xx___x___x_xxx_x__x_x__(null, null);
            // Cleared last because the setters and UpdateFilterVisibility above set isModified to
            // true.
            this.isModified = false;
        }

        /// <summary>
        /// With confirm set, the user must pick the localized delete label or nothing happens. The
        /// store removes the report by id, passing true. The current report is cleared only when
        /// its id matches, so deleting some other report leaves the panel's current report alone.
        /// </summary>
        public void DeleteReport(
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx report, 
            bool confirm)
        {
            if (confirm)
            {
                var deleteAnswer = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    DecodeString("ÅûáèÌÄ\u009FüÚª¨\u00A0¾", "JhúÙ´½z\u0006>«:3\u000F¦"), 
                    0, 
                    false);
                var answer =
                    ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._xxxxx____x_xxx_x(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            DecodeString("¼sy`tL\u0007tRR 86", ""), 
                            0, 
                            false), 
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            DecodeString(
                                "\u0090¬\u00A0¸¬\u0091Â·\u009Fnldr]JBUS3%.\"4\u000B\u0005", 
                                "\u009F?¹*\u0090ÔYË\u0002éþÞ¹"), 
                            new[] { report._xxxx_x__x_xxx_x_xx_xxx_ }), 
                        new[]
                            {
                                deleteAnswer, 
                                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    DecodeString("|08'5\u000FF,\u0017\u0013çîþ", "\u0093c\u000C;"), 
                                    0, 
                                    false)
                            });
                if (answer != deleteAnswer)
                {
                    return;
                }
            }

            this.reportStore.___xx__xxxxx_x_xx_xx_xx_(report.__xx_xx_____xxxx__x_____, true);
            if (this.CurrentReport != null
                && this.CurrentReport.__xx_xx_____xxxx__x_____
                == report.__xx_xx_____xxxx__x_____)
            {
                this.CurrentReport = null;
            }
        }

        /// <summary>
        /// When the type is already AllThoughts, the setter would return early and do nothing, so
        /// the handler is called directly instead. That branch keeps CurrentReport as it is.
        /// Otherwise CurrentReport is cleared and the type change runs through the setter, which
        /// updates visibility and calls the handler.
        /// </summary>
        public void NewReport()
        {
            if (this.ReportType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xxx____xxx_xxx_xxxxxxx.AllThoughts)
            {
                this._xx___x___x_xxx_x__x_x__(null, null);
            }
            else
            {
                this.CurrentReport = null;
                this.ReportType = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xxx____xxx_xxx_xxxxxxx.AllThoughts;
            }
        }

        /// <summary>
        /// Visibility rules: the types row is hidden only for the Types report; the attachment
        /// filter row shows only for Attachments. The query row needs Attachments with the Search
        /// filter, and the size row needs Attachments with any filter but Notes. The options row
        /// needs Attachments with none of Folders, Images, Documents, Urls or Search. The start and
        /// end time rows show only for ByDate.
        /// </summary>
        private void UpdateFilterVisibility()
        {
            this.typesBox.Visible = this.ReportType != WelreLio
                ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xxx____xxx_xxx_xxxxxxx.Types;
            this.attachmentFilterBox.Visible = this.ReportType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_
                .______xx_____xx______xxx.__xxx____xxx_xxx_xxxxxxx.Attachments;
            this.attachmentsQueryBox.Visible = this.ReportType == WelreLio
                ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xxx____xxx_xxx_xxxxxxx.Attachments
                                                    && this.AttachmentFilter == WelreLio
                                                            ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
                                                            .____x__xxxxxx__x___x_xx_.Search;
            this.attachmentsSizeBox.Visible = this.ReportType == WelreLio
                                                     ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
                                                     .__xxx____xxx_xxx_xxxxxxx.Attachments
                                                 && this.AttachmentFilter != WelreLio
                                                     ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
                                                     .____x__xxxxxx__x___x_xx_.Notes;
            this.attachmentsOptionsBox.Visible = this.ReportType == WelreLio
                                                        ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
                                                        .__xxx____xxx_xxx_xxxxxxx.Attachments
                                                    && this.AttachmentFilter != WelreLio
                                                        ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
                                                        .____x__xxxxxx__x___x_xx_.Folders
                                                    && this.AttachmentFilter != WelreLio
                                                        ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
                                                        .____x__xxxxxx__x___x_xx_.Images
                                                    && this.AttachmentFilter != WelreLio
                                                        ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
                                                        .____x__xxxxxx__x___x_xx_.Documents
                                                    && this.AttachmentFilter != WelreLio
                                                        ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
                                                        .____x__xxxxxx__x___x_xx_.Urls
                                                    && this.AttachmentFilter != WelreLio
                                                        ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
                                                        .____x__xxxxxx__x___x_xx_.Search;
            if (this.ReportType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
                .__xxx____xxx_xxx_xxxxxxx.ByDate)
            {
                this.startTimeBox.Visible = true;
                this.endTimeBox.Visible = true;
            }
            else
            {
                // The tags row is only ever hidden here, for Tags or Orphans; no branch of this
                // method makes it visible again.
                if (this.ReportType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
                    .__xxx____xxx_xxx_xxxxxxx.Tags || this.ReportType == WelreLio
                    ._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xxx____xxx_xxx_xxxxxxx.Orphans)
                {
                    this.tagsBox.Visible = false;
                }

                this.startTimeBox.Visible = false;
                this.endTimeBox.Visible = false;
            }

            // Any visibility recompute counts as a change, which is why LoadReport must clear
            // isModified after its setters have run.
            this.isModified = true;
            this._xx___x___x_xxx_x__x_x__(null, null);
        }

        private int scrollOffset;
        private int selectedRow;
        private bool isLoading;
        private int hoverRow;
        private int totalRows;
        /// <summary>
        /// Starts at 5 until the BoundsChanged handler recomputes it from the results view height.
        /// </summary>
        private int visibleRowCount = 5;
        private string attachmentsQuery = "";
        private string attachmentsSize = "";
        private string searchFilter = "";
        private Label statusLabel;
        private _xx_xxxx__xx_x____x__xx resultsView;
        /// <summary>
        /// Read from a static member that the SortOrder setter also writes, so each panel starts
        /// with the order most recently chosen anywhere.
        /// </summary>
        private WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ sortOrder = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___x__xxx_xx_x_____xx__;
        private WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xxx____xxx_xxx_xxxxxxx reportType;
        private List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> resultItems;
        private ReportsPanel.____xxxx_xx__x_x__x___x typeSelector;
        private ReportsPanel._x_xx_xxx_xxx_xxxx__x_ withTagsSelector;
        private ReportsPanel._xxx___x__xx__xx____x_ withoutTagsSelector;
        private ComboBox attachmentFilterComboBox;
        private TextEntry attachmentsQueryEntry;
        private TextEntry attachmentsSizeEntry;
        private TextEntry searchFilterEntry;
        private HBox startTimeBox;
        private HBox endTimeBox;
        private HBox tagsBox;
        private HBox typesBox;
        private HBox accessTypeBox;
        private HBox attachmentFilterBox;
        private HBox attachmentsQueryBox;
        private HBox attachmentsSizeBox;
        private HBox attachmentsOptionsBox;
        private VBox filtersBox;
        private ScrollView resultsScrollView;
        /// <summary>
        /// The report type field is set to ByDate directly, bypassing the setter, so no combo sync,
        /// visibility update or handler call happens at that point. The event setup runs before the
        /// call that follows it, and isModified is then reset to false. The handler is scheduled
        /// through a call given 500 and a callback that returns false.
        /// </summary>
        public ReportsPanel(
            WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx reportStore, 
            _x___xx__xxxx_xxxx_x___x brain)
        {
            this.reportStore = reportStore;
            this.brain = brain;
            this.panelId = Guid.NewGuid();
            this.reportType = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xxx____xxx_xxx_xxxxxxx.ByDate;
            this.InitializeEvents();
            this._x_xxxxxx__xxx____xx();
            this.isModified = false;
            ____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(
                500, 
                () =>
                    {
                        this._xx___x___x_xxx_x__x_x__(null, null);

                        return false;
                    });
        }

        private void InitializeEvents()
        {
            // Created here so the BoundsChanged handler, which reads resultItems.Count, never sees
            // a null list.
            this.resultItems = new List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>();
            this.BoundsChanged += (sender, args) =>
                {
                    // Without a parent window the panel is not shown yet, so sizes are not
                    // recomputed.
                    if (this.ParentWindow == null)
                    {
                        return;
                    }

                    // Row count is the visible height divided by the row height, truncated; for
                    // example a height of 130 gives 6 rows.
                    this.visibleRowCount = (int)(this.resultsScrollView.ScreenBounds.Height / 20d);
                    // The call with 0 runs only when the static member is non-null, the brain's
                    // flag is true and there is at least one result item.
                    if (__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x != null && this.brain._x_x_x__xx___x__xx_x__x_
                        && this.resultItems.Count > 0)
                    {
                        this.___xx_xx_xxxx_x____x_xx(0);
                    }
                };
        }

        private const int ThumbnailSize = 64;
    }
}
