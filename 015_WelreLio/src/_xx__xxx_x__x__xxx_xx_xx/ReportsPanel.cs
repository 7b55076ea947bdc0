using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;

using Xwt;
using Xwt.Drawing;

using CalsaVia;

using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;


namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class ReportsPanel : VBox
    {
        /// <summary>
        /// Row height in pixels; the bounds handler divides the scroll view's height by it to get
        /// visibleRowCount.
        /// </summary>
        const int DefaultWidth = 300;
        const int RowHeight = 20;
        const int HeaderRowHeight = 30;
        const float DimFactor = 0.5f;

        const int IconSize = 64;
        const int ColumnWidth = 60;

        /// <summary>
        /// Unsaved-changes flag behind IsModified. The SortOrder and AccessType setters and
        /// UpdateModeVisibility set it. The constructor, SaveReport and LoadReport clear it.
        /// </summary>
        bool isModified;
        Thread workerThread = null;
        bool refreshPending;
        public __xx_x___x_x__xx__x__ CurrentReport { get; private set; }

        Color baseColor;
        Color thoughtColor;
        Color fileColor;
        Color websiteColor;
        Color fullPathColor;

        bool layoutDirty;

        _x_xx_x_xx_x_x__x__xxxx host;

        public bool IsModified
        {
            get
            {
                return isModified;
            }
        }

        Guid instanceId;

        WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ reportStore;

        ComboBox modeComboBox;

        ComboBox sortOrderComboBox;
        /// <summary>
        /// Starts from a static setting, and the SortOrder setter writes each new value back to
        /// that same setting.
        /// </summary>
        ____x_x__x_xxx_xxxxx__ sortOrder = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x____x_xxxxx_xx_xx__xx;
        /// <summary>
        /// The setter acts only on a real change. It stores the value, copies it to the shared
        /// static setting, marks the panel modified, keeps the combo box in step and then calls
        /// __xx______xx___x__x__.
        /// </summary>
        public ____x_x__x_xxx_xxxxx__ SortOrder
        {
            get
            {
                return sortOrder;
            }
            private set
            {
                if (sortOrder != value)
                {
                    sortOrder = value;

                    __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x____x_xxxxx_xx_xx__xx = sortOrder;

                    isModified = true;

                    // Enum values are one-based and combo indices zero-based, so value 3 maps to
                    // index 2. The index is written only when it differs, which keeps an update
                    // that started from the combo box from being assigned back to it.
                    if (sortOrderComboBox.SelectedIndex != (int)sortOrder - 1)
                    {
                        sortOrderComboBox.SelectedIndex = (int)sortOrder - 1;
                    }

                    __xx______xx___x__x__(null, null);
                }
            }
        }

        ComboBox accessTypeComboBox;
        _x___x___x___xx__x__xx__ reportMode;
        /// <summary>
        /// Unlike SortOrder, a changed mode is not flagged as modified here. UpdateModeVisibility
        /// does that, and it also calls __xx______xx___x__x__.
        /// </summary>
        public _x___x___x___xx__x__xx__ ReportMode
        {
            get
            {
                return reportMode;
            }
            private set
            {
                if (reportMode != value)
                {
                    reportMode = value;

                    if (modeComboBox.SelectedIndex != (int)reportMode - 1)
                    {
                        modeComboBox.SelectedIndex = (int)reportMode - 1;
                    }

                    UpdateModeVisibility();
                }
            }
        }

        ComboBox attachmentFilterComboBox;
        __xxx_xx__x____xx__x_x attachmentFilter = __xxx_xx__x____xx__x_x.Recent;
        /// <summary>
        /// The same one-based to zero-based combo mapping applies. Visibility depends on this
        /// filter, so a change reruns UpdateModeVisibility.
        /// </summary>
        public __xxx_xx__x____xx__x_x AttachmentFilter
        {
            get
            {
                return attachmentFilter;
            }
            private set
            {
                if (attachmentFilter != value)
                {
                    attachmentFilter = value;

                    if (attachmentFilterComboBox.SelectedIndex != (int)attachmentFilter - 1)
                    {
                        attachmentFilterComboBox.SelectedIndex = (int)attachmentFilter - 1;
                    }

                    UpdateModeVisibility();
                }
            }
        }

        Button saveReportButton;
        Button openReportButton;
        Button deleteReportButton;
        _x_xxxxx_x_x_xxxxx accessType = _x_xxxxx_x_x_xxxxx.SocialOnlySite;
        public _x_xxxxx_x_x_xxxxx AccessType
        {
            get
            {
                return accessType;
            }
            private set
            {
                if (accessType != value)
                {
                    accessType = value;

                    isModified = true;

                    if (accessTypeComboBox.SelectedIndex != (int)accessType - 1)
                    {
                        accessTypeComboBox.SelectedIndex = (int)accessType - 1;
                    }

                    __xx______xx___x__x__(null, null);
                }
            }
        }
        /// <summary>
        /// The time range and filter type are kept only as fields; SaveReport copies them into the
        /// stored settings and LoadReport restores them.
        /// </summary>
        DateTime startTime;
        DateTime endTime;
        __x__xx_x___x_x_xx__xxxx timeFilterType;

        _x___xxx____xxxx__x_x__x resultsView;
        List<__x_____x_x__xx_x___> reportItems;
        __xxxx____xxxx_xxx___ rowLayout;
        _x__xx_x_xx_xxx__x_xx_x selection;
        _x____xxxx_x_xx_x__xxx_ dragState;

        TextEntry attachmentsQueryEntry;
        TextEntry attachmentsSizeEntry;
        TextEntry searchFilterEntry;

        HBox sidebarBox;
        HBox sidebarOptionsBox;
        HBox linkSearchBox;
        HBox filterBox;
        HBox optionsBox;
        HBox timelineBox;
        HBox customRangeBox;
        HBox attachmentsQueryBox;
        HBox attachmentsSizeBox;
        VBox listBox;
        ScrollView scrollView;

        /// <summary>
        /// Bounds of the row range, indexes into reportItems.
        /// </summary>
        int firstRowIndex;
        int lastRowIndex;
        bool isApplyingSettings;
        int hoveredIndex;
        int selectedIndex;
        Label statusLabel;

        /// <summary>
        /// Prompts for a name and saves the current settings under it. If another stored report
        /// already has that name, it asks before replacing that report. reportName stays null
        /// unless the dialog's callback runs, so a cancelled or empty entry saves nothing.
        /// </summary>
        public void SaveReportAs()
        {
            string reportName = null;

            _xxx__x__xxxx_xxx_x_ dialog = new _xxx__x__xxxx_xxx_x_(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("ÝóíËÙÆ\u0097\u0085©º°®±\u008F\u0081\u0097rs@tqF", "8½k.ò\u009B\u0096å"), 0, false),
            _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("\u00197)\u000F\u0015\u001A[.æúþêëèÌÙÞ", ""), 0, false), null, 40, (string name) =>
            {
                reportName = name;
            }, false);
            dialog.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow);

            if (!(string.IsNullOrWhiteSpace(reportName)))
            {
                // SingleOrDefault throws if two stored reports share this name; otherwise it
                // yields the match or null.
                __xx_x___x_x__xx__x__ existing = reportStore._x_x_x____x_x_xx_x______().SingleOrDefault(report => report._x___xxxxxx_xx_xxxx_x___ == reportName);
                if (existing != null)
                {
                    // No confirmation is needed when the match is the report already loaded,
                    // compared by id. In that case it is silently overwritten.
                    if (CurrentReport == null || existing._xx_xx___x_xx___xx___x_x != CurrentReport._xx_xx___x_xx___xx___x_x)
                    {
                        string confirmLabel;

                        confirmLabel = _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "\u008CÂùÕ\u0092LmMF\u001D§÷*Î²"), 0, false);
                        // The dialog returns the chosen button's label. Any answer other than the
                        // confirm label, including dismissal, aborts the save.
                        if (__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "ö½\u0090â\u0085@¹ø¸"), 0, false),
                        _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("¨gy\u007Fej\u000BcE_3?=?)\u0001(\u001D\u0017æîüøý×ÃÞÖ", "¹2)å\u0088»¸X"), new string[] { existing._x___xxxxxx_xx_xxxx_x___ }),
                        new string[] { confirmLabel, _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "Y\u0092¥ æÃ\u009C"), 0, false) }) != confirmLabel)
                        {
                            return;
                        }
                    }
                    // The old entry is removed without a second prompt before the new one is
                    // stored, so the store ends up with one report under this name.
                    DeleteReport(existing, false);
                }
                SaveReport(reportName, false);
            }
        }

        /// <summary>
        /// Snapshots every filter and option into a new settings object and hands it to the store.
        /// CurrentReport becomes whatever the store returns. Blank or whitespace names throw before
        /// anything is deleted.
        /// </summary>
        public void SaveReport(string reportName, bool replaceCurrent)
        {
            if (String.IsNullOrWhiteSpace(reportName))
            {
                throw new Exception(DecodeString("ØÃÇÞØÊå¿²¬\u0084È\u009D\u0093\u008Dj~g:VA[^R1?r8@\t\u000F\u0018\u0019", ""));
            }

            if (replaceCurrent)
            {
                // With replaceCurrent, the loaded report is removed first so the saved copy takes
                // its place.
                DeleteReport(CurrentReport, false);
            }

            _x_xxxxx_x_x____x_ settings = new _x_xxxxx_x_x____x_(reportName);
            settings.ReportType = ReportMode;
            settings.ReportSortOrder = SortOrder;
            settings.ReportThoughtAccessType = AccessType;
            settings.SelectedTypes = selectedTypes;
            settings.WithTags = withTags;
            settings.WithoutTags = withoutTags;
            settings.StartTime = startTime;
            settings.EndTime = endTime;
            settings.TimeFilterType = timeFilterType;
            settings.AttachmentFilter = AttachmentFilter;
            settings.AttachmentsQueryTextEntry = attachmentsQueryText;
            settings.AttachmentsSizeTextEntry = attachmentsSizeText;
            settings.SearchFilterTextEntry = searchFilterText;

            CurrentReport = reportStore._x__xx_x___x____xxx____x(settings);

            isModified = false;
        }

        /// <summary>
        /// Restores a saved report from the first line of its file, which holds the settings as
        /// JSON. Any later lines are ignored, and an empty file throws. The property setters still
        /// run during the restore. Some of them set isModified, so the flag is cleared again at the
        /// very end.
        /// </summary>
        public void LoadReport(__xx_x___x_x__xx__x__ report)
        {
            CurrentReport = report;

            string line = "";
            using (StreamReader reader = new StreamReader(report.___x__x_________x___x_x_))
            {
                if ((line = reader.ReadLine()) == null)
                {
                    throw new Exception(DecodeString("\u0012\n\r\u0017(äøàäé\u009E\u008BÑØ®ç\u00A0º¨Ã\u0098\u0094\u0099d'z}y\u0003@BWQf+=7\u0007", "\u0018]ôóv\u0086"));
                }
            }

            _x_xxxxx_x_x____x_ settings = Newtonsoft.Json.JsonConvert.DeserializeObject<_x_xxxxx_x_x____x_>(line);

            // THIS IS VERY IMPORTANT TO AVOID LOOPS
            isApplyingSettings = true;

            ReportMode = settings.ReportType;
            SortOrder = settings.ReportSortOrder;
            AccessType = settings.ReportThoughtAccessType;
            // selectedTypes is assigned before the following call, so that call sees the loaded
            // list; the tag and time groups below follow the same assign-then-call order.
            selectedTypes = settings.SelectedTypes;

            _______x_xxx_xxx___xx_xx();

            withTags = settings.WithTags;
            withoutTags = settings.WithoutTags;

            ___x______xx_xx_xxxx___x();

            startTime = settings.StartTime;
            endTime = settings.EndTime;
            timeFilterType = settings.TimeFilterType;

            __x_x___x_xx__xxxxx();

            AttachmentFilter = settings.AttachmentFilter;
            attachmentsQueryText = settings.AttachmentsQueryTextEntry;
            // The backing strings and the text entries are both set, so the stored values match
            // what the widgets display.
            attachmentsQueryEntry.Text = attachmentsQueryText;
            attachmentsSizeText = settings.AttachmentsSizeTextEntry;
            attachmentsSizeEntry.Text = attachmentsSizeText;
            searchFilterText = settings.SearchFilterTextEntry;
            searchFilterEntry.Text = searchFilterText;

            // THIS IS VERY IMPORTANT TO AVOID LOOPS
            isApplyingSettings = false;

            // The call is made once after all fields are restored.
            __xx______xx___x__x__(null, null);
            isModified = false;
        }

        /// <summary>
        /// Removes a report from the store by id, optionally after a confirm dialog. The dialog
        /// returns the chosen button's label, so anything other than deleteLabel cancels. If the
        /// removed report is the loaded one, CurrentReport is cleared.
        /// </summary>
        public void DeleteReport(__xx_x___x_x__xx__x__ report, bool askConfirmation)
        {
            if (askConfirmation)
            {
                string deleteLabel = _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("`\\DCQ+b\u0017?\r\r\u001B\u0013", ""), 0, false);
                if (__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("¾q\u007FfvN\tjPP&>4", "p8\u0018<¾Ïi"), 0, false),
                        _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("'\u0019óåãì±âÈØÞ¶¬\u0093¸°\u0083\u0085\u0081\u0097c}yxp", ""), new string[] { report._x___xxxxxx_xx_xxxx_x___ }),
                        new string[] { deleteLabel, _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("?ñÿæöÎ\u0089íÔÒ\u00A0¯½", "Ò÷û¶²V"), 0, false) })
                    != deleteLabel)
                {
                    return;
                }
            }

            reportStore._xxx_x_xx_x_______xx____(report._xx_xx___x_xx___xx___x_x, true);

            if (CurrentReport != null && CurrentReport._xx_xx___x_xx___xx___x_x == report._xx_xx___x_xx___xx___x_x)
            {
                CurrentReport = null;
            }
        }

        /// <summary>
        /// Both branches end in one call to __xx______xx___x__x__. When already in discovery mode
        /// it is called directly. Otherwise the ReportMode setter reaches it through
        /// UpdateModeVisibility. CurrentReport is cleared first, so discovery is not tied to a
        /// saved report.
        /// </summary>
        public void ShowDiscovery()
        {
            if (ReportMode == _x___x___x___xx__x__xx__.DiscoveryMode)
            {
                __xx______xx___x__x__(null, null);
            }
            else
            {
                CurrentReport = null;
                ReportMode = _x___x___x___xx__x__xx__.DiscoveryMode;
            }
        }

        /// <summary>
        /// Shows or hides the option rows for the current mode and attachment filter. It then marks
        /// the panel modified and calls __xx______xx___x__x__. For example, in TimelineMode with
        /// the Recent filter, the query and size rows are shown and the custom-range row is hidden.
        /// </summary>
        private void UpdateModeVisibility()
        {
            filterBox.Visible = ReportMode != _x___x___x___xx__x__xx__.TimelineClassicMode;
            timelineBox.Visible = ReportMode == _x___x___x___xx__x__xx__.TimelineMode;
            customRangeBox.Visible = (ReportMode == _x___x___x___xx__x__xx__.TimelineMode
                && AttachmentFilter == __xxx_xx__x____xx__x_x.Custom);
            attachmentsQueryBox.Visible = (ReportMode == _x___x___x___xx__x__xx__.TimelineMode
                && !(AttachmentFilter == __xxx_xx__x____xx__x_x.AllThoughts));
            // The size row appears only in TimelineMode, and only for filters other than the five
            // excluded here.
            attachmentsSizeBox.Visible
                = (ReportMode == _x___x___x___xx__x__xx__.TimelineMode
                && AttachmentFilter != __xxx_xx__x____xx__x_x.Never
                && AttachmentFilter != __xxx_xx__x____xx__x_x.RecentlyViewed
                && AttachmentFilter != __xxx_xx__x____xx__x_x.RecentlyCreated
                && AttachmentFilter != __xxx_xx__x____xx__x_x.RecentlyModified
                && AttachmentFilter != __xxx_xx__x____xx__x_x.Custom);

            if (ReportMode == _x___x___x___xx__x__xx__.SidebarMode)
            {
                sidebarBox.Visible = true;
                sidebarOptionsBox.Visible = true;
            }
            else
            {
                // In the two link-search modes the link search row is hidden; the other
                // non-sidebar modes leave its visibility unchanged.
                if (ReportMode == _x___x___x___xx__x__xx__.LinksSearchMode
                    || ReportMode == _x___x___x___xx__x__xx__.LinkSearchMode)
                {
                    linkSearchBox.Visible = false;
                }

                sidebarBox.Visible = false;
                sidebarOptionsBox.Visible = false;
            }

            isModified = true;

            __xx______xx___x__x__(null, null);
        }

        List<Guid> selectedThoughtIds = new List<Guid>();
        List<Guid> selectedTypes = new List<Guid>();
        List<Guid> withTags = new List<Guid>();
        List<Guid> withoutTags = new List<Guid>();

        /// <summary>
        /// Row objects keyed by an int index.
        /// </summary>
        Dictionary<int, __x_x__x_xx_x_____xx__xx> rows = new Dictionary<int, __x_x__x_xx_x_____xx__xx>();

        string attachmentsQueryText = "";
        string attachmentsSizeText = "";
        string searchFilterText = "";

        /// <summary>
        /// Starting value used until the first bounds change computes the real count.
        /// </summary>
        int visibleRowCount = 5;

        /// <summary>
        /// The field is set directly rather than through ReportMode, so no combo box update or
        /// visibility pass runs during construction. isModified is reset after setup so a new panel
        /// starts unmodified.
        /// </summary>
        public ReportsPanel(WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ store, _x_xx_x_xx_x_x__x__xxxx panelHost)
        {
            reportStore = store;
            host = panelHost;

            instanceId = Guid.NewGuid();

            reportMode = _x___x___x___xx__x__xx__.SidebarMode;

            InitializeEvents();

            ___xx_xx__x__xxx_xx__x_();

            isModified = false;

            // The callback runs __xx______xx___x__x__ and returns false.
            _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(500, () =>
            {
                __xx______xx___x__x__(null, null);
                return false;
            });
        }

        /// <summary>
        /// XORs each character with (key + 7 * index) % 255. The key is the sum of the seed's first
        /// four characters. For a key of 100, index 0 uses 100 and index 1 uses 107. Because XOR
        /// undoes itself, applying the same seed twice gives back the input.
        /// </summary>
        static string DecodeString(string encoded, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);

            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }

            return new string(chars);
        }

        private void InitializeEvents()
        {
            reportItems = new List<__x_____x_x__xx_x___>();

            // Recomputes how many rows fit whenever the panel's bounds change. A 430-pixel scroll
            // view gives 430 / 20, truncated to 21. The handler does nothing until the panel sits
            // in a window.
            this.BoundsChanged += (sender, e) =>
            {
                if (base.ParentWindow == null)
                {
                    return;
                }

                visibleRowCount = (int)(scrollView.ScreenBounds.Height / RowHeight);

                // The call with 0 happens only when the static field is set, the host flag is true
                // and there are items to show.
                if (_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx != null && host.____xxxx__x__xxx__x___x && reportItems.Count > 0)
                {
                    _____x____x_x___x__x__xx(0);
                }
            };
        }
    }
}
