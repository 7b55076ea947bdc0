/*
 * Lets the user build, save, load and remove note group diffs from a set of report filters (report
 * type, sort order, privacy, types, tags, dates and attachment options), with each UI string taken
 * from Localization through the `decodrn` helper. Every filter property setter keeps its combo box
 * in step and then triggers a refresh through `CompareToBox_Changed`, either directly or through
 * `SetSwitchUI`. `DiffFromText` packs the current filters into a `DiffInfo` and asks the app to
 * create and open a diff. `SetNoteGroupDiff` does the reverse: it reads a `DiffInfo` back from the
 * first line of the diff's source log and pushes it into the same properties. `DiffSelection`
 * records whether the filters have changed since a diff was last created or loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using WelreLio.AppModel;
using WelreLio.Core;
using WelreLio.Core.Reports;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.NoteGroupsComponent
{
    public partial class DiffCheckBox : VBox
    {
        private const int LineWidth = 20;
        private const int BaseTop = 30;
        private const float ScrollLerpFactor = 0.5f;
        private const int MillisecondsSleepSpeedMax = 60;
        private Color BorderColor;
        private Color TextColor;
        private Color HoverColor;
        private Color EvilHandColor;
        private Color HeaderColor;
        private bool EvilMode;
        private const int DiffTooltipDelay = 300;
        /// <summary>
        /// Set to true whenever a report option changes, and set to false once a diff has been
        /// created, loaded or set up in the constructor. `DiffsLoaded` exposes this value as it
        /// stands.
        /// </summary>
        private bool DiffSelection;
        private Thread showDiffThread;
        private bool ShowingDiffThread;
        private DbDiffItem HoverDiff;
        private AppBase WelreLioApp;
        /// <summary>
        /// A fresh Guid is given to each instance in the constructor.
        /// </summary>
        private System.Guid TooltipSessionID;
        private ComboBox ReportTypeComboBox;
        private ComboBox SortComboBox;
        private ComboBox PrivacyComboBox;
        private Button SaveAsButton;
        private Button DeleteButton;
        private Button ResetButton;
        private System.DateTime StartDate;
        private System.DateTime EndDate;
        private AggregatorTimeFilterType TimeType;
        private NoteInfoCanvas NoteCanvas;
        private List<LineInfo> _lines;
        private DiffCheckBox.TypesSection _typesSection;
        private DiffCheckBox.TagsSection _tagsSection;
        private DiffCheckBox.DatesSection _datesSection;
        private ComboBox EditTypeComboBox;
        private TextEntry QueryTextEntry;
        private TextEntry AttachmentsSizeTextEntry;
        private TextEntry SearchFilterTextEntry;
        private HBox TagsRow;
        private HBox TagsWithoutRow;
        private HBox PrivacyRow;
        private HBox SortRow;
        private HBox TypesRow;
        private HBox AttachmentFilterRow;
        private HBox QueryRow;
        private HBox SizeRow;
        private HBox SearchRow;
        private VBox ReportBox;
        private ScrollView ReportScrollView;
        private int _scrollOffset;
        private int _scrollTarget;
        private bool _loadingSettings;
        private int _hoverIndex;
        private int _selectedIndex;
        private Label TotalDiffsLabel;
        private AggregatorReportType _reportType;
        private const int NoteLineHeight = 64;
        public NoteGroupDiff CurrentDiff { get; private set; }
        public bool DiffsLoaded
        {
            get
            {
                return DiffSelection;
            }
        }
        public AttachmentFilterType EditTypeOption
        {
            get
            {
                return _editTypeOption;
            }
            private set
            {
                // The early check means that setting the current value again neither touches the
                // combo box nor rebuilds the row layout.
                if (_editTypeOption != value)
                {
                    _editTypeOption = value;
                    // Combo box indexes start at 0 and enum values at 1, so index = value - 1; for
                    // example, enum value 3 selects index 2. Assigning the index only when it
                    // differs avoids redundant selection changes when the update came from the
                    // combo box itself.
                    if (EditTypeComboBox.SelectedIndex != (int)_editTypeOption - 1)
                    {
                        EditTypeComboBox.SelectedIndex = (int)_editTypeOption - 1;
                    }
                    SetSwitchUI();
                }
            }
        }
        public AggregatorSortOrder SortOption
        {
            get
            {
                return _sortOption;
            }
            private set
            {
                if (_sortOption != value)
                {
                    _sortOption = value;
                    // The chosen sort order is written to preferences, so new instances start with
                    // it, because `_sortOption` is initialised from the same preference.
                    DesktopUI.Preferences.AggregatorSortOrder = _sortOption;
                    DiffSelection = true;
                    if (SortComboBox.SelectedIndex != (int)_sortOption - 1)
                    {
                        SortComboBox.SelectedIndex = (int)_sortOption - 1;
                    }
                    CompareToBox_Changed(null, null);
                }
            }
        }
        private static string decodrn(string key, string mixer)
        {
            // The seed is the sum of the first four mixer characters, so `mixer` needs at least
            // four characters. Each key character i is XORed with (seed + 7*i) % 255; with a seed
            // of 400, character 0 uses 145 and character 1 uses 152. Because XOR is its own
            // inverse, running the output through again with the same mixer restores the input.
            char seed = (char)(mixer[0] + mixer[1] + mixer[2] + mixer[3]);
            char[] cr = key.ToCharArray();
            for (int i = 0; i < cr.Length; i++)
            {
                cr[i] = (char)(cr[i] ^ ((seed + i * 7) % 255));
            }
            return new string(cr);
        }
        public AggregatorReportType ReportType
        {
            get
            {
                return _reportType;
            }
            private set
            {
                if (_reportType != value)
                {
                    _reportType = value;
                    if (ReportTypeComboBox.SelectedIndex != (int)_reportType - 1)
                    {
                        ReportTypeComboBox.SelectedIndex = (int)_reportType - 1;
                    }
                    SetSwitchUI();
                }
            }
        }
        public AggregatorAccessType PrivacyOption
        {
            get
            {
                return _privacyOption;
            }
            private set
            {
                if (_privacyOption != value)
                {
                    _privacyOption = value;
                    DiffSelection = true;
                    if (PrivacyComboBox.SelectedIndex != (int)_privacyOption - 1)
                    {
                        PrivacyComboBox.SelectedIndex = (int)_privacyOption - 1;
                    }
                    CompareToBox_Changed(null, null);
                }
            }
        }
        public void LoadDiffList()
        {
            // Filled by the form's callback. It stays null if the callback never runs, and the
            // method then does nothing.
            string inputString = null;
            ConfirmForm confirmForm = new ConfirmForm(Localization.GetText(decodrn("ËÅ×ÁÇÈí\u008F¿¬º\u0094¿\u0091\u008BlxeV~KH", "\u0006ËPwcp\u000E\u001BÒ"), 0, false), Localization.GetText(decodrn("¸\u0094\u0088ouz;NFZ^JK\u0008,9>", "ÀéEú\u000B"), 0, false), null, 40, delegate (string _a)
            {
                inputString = _a;
            }, false);
            confirmForm.ShowModal(Globals.MainWindow);
            if (!string.IsNullOrWhiteSpace(inputString))
            {
                SavedNoteGroupDiff[] savedDiffs = ((App)WelreLioApp).GetNoteGroupDiffs();
                // `SingleOrDefault` yields null when no saved diff has the entered name and throws
                // when more than one does.
                NoteGroupDiff node = WelreLioApp.OpenNoteGroupDiff(savedDiffs.SingleOrDefault(_x => _x.Name == inputString));
                if (node != null)
                {
                    // Confirmation is asked only when the loaded diff is not the one already
                    // shown. If the user picks anything other than the overwrite option, the
                    // method returns without changing anything.
                    if (CurrentDiff == null || !(node.ID == CurrentDiff.ID))
                    {
                        string overwriteText = Localization.GetText(decodrn("", "^/\u0098\u0080â¯r8"), 0, false);
                        if (DesktopUI.Dialogs.Ask(Localization.GetText(decodrn("qO5< 8s+\u001D\u0017\u000B÷õçáù", ""), 0, false), Localization.GetText(decodrn("ÜðìÌØÅ\u0096ð°¨¦¬\u0090\u0080\u0084\u0092½icrrPDQCW*\"", ""), new string[]
                        {
                            node.Label
                        }), new string[]
                        {
                            overwriteText,
                            Localization.GetText(decodrn("ÃýûâòÊ\u0085ñØ®¤«¹", "åðVT\u0016úåïl"), 0, false)
                        }) != overwriteText)
                        {
                            return;
                        }
                    }
                    // The existing diff with this name is removed without a second prompt before a
                    // new one is created from the same name below.
                    TagDiffFromNode(node, false);
                }
                // This runs whether or not a saved diff matched, so an unknown name produces a new
                // diff from the current filters.
                DiffFromText(inputString, false);
            }
        }
        public void DiffFromText(string _lookup, bool _fromAction)
        {
            // A null, empty or whitespace-only name is rejected with an exception before any work
            // is done.
            if (string.IsNullOrWhiteSpace(_lookup))
            {
                throw new Exception(decodrn("Welrelio I want to diff is [blank].", "\u0094À!éßyáÖuÍÒx"));
            }
            if (_fromAction)
            {
                // When called from an action, the diff currently shown is removed first and then
                // replaced by the new one.
                TagDiffFromNode(CurrentDiff, false);
            }
            // Every current filter value is copied into the `DiffInfo`; this is the same set of
            // fields that `SetNoteGroupDiff` restores, so the two must change together.
            DiffInfo diffInfo = new DiffInfo(_lookup);
            diffInfo.ReportType = ReportType;
            diffInfo.ReportSortOrder = SortOption;
            diffInfo.ReportThoughtAccessType = PrivacyOption;
            diffInfo.SelectedTypes = EnabledTypes;
            diffInfo.WithTags = Tags;
            diffInfo.WithoutTags = TagsWithout;
            diffInfo.StartTime = StartDate;
            diffInfo.EndTime = EndDate;
            diffInfo.TimeFilterType = TimeType;
            diffInfo.AttachmentFilter = EditTypeOption;
            diffInfo.AttachmentsQueryTextEntry = _queryText;
            diffInfo.AttachmentsSizeTextEntry = _sizeText;
            diffInfo.SearchFilterTextEntry = _searchText;
            SavedNoteGroupDiff noteGroupDiff = ((App)WelreLioApp).TryCreateNoteGroupDiff(diffInfo, false);
            CurrentDiff = WelreLioApp.OpenNoteGroupDiff(noteGroupDiff);
            // The filters now match the created diff.
            DiffSelection = false;
        }
        public void SetNoteGroupDiff(NoteGroupDiff _ngd)
        {
            CurrentDiff = _ngd;
            string sourceNodeDataString = "";
            DiffInfo diffInfo;
            using (StreamReader streamReader = new StreamReader(_ngd.SourceLogPath))
            {
                // Only the first line of the source log is read; it must hold the JSON-serialised
                // `DiffInfo`. An empty file throws.
                if ((sourceNodeDataString = streamReader.ReadLine()) == null)
                {
                    throw new Exception(decodrn("_u@L}SM+9&c@\u0004\u000F\u001B\\íåå¸íÃÌÐ\u009B¶¡µ÷´\u0096\u0083\u009DÚd`|r", "a\u0015é²³{â_4.Ý\u0010"));
                }
            }
            diffInfo = JsonConvert.DeserializeObject<DiffInfo>(sourceNodeDataString);
            // The flag stays true while each restored setting is applied through its property, and
            // is cleared just before the single final refresh.
            _loadingSettings = true;
            ReportType = diffInfo.ReportType;
            SortOption = diffInfo.ReportSortOrder;
            PrivacyOption = diffInfo.ReportThoughtAccessType;
            EnabledTypes = diffInfo.SelectedTypes;
            // After each group of raw fields is assigned, its matching UI is updated: types, then
            // tags, then dates.
            SetTypesUI();
            Tags = diffInfo.WithTags;
            TagsWithout = diffInfo.WithoutTags;
            SetTagsUI();
            StartDate = diffInfo.StartTime;
            EndDate = diffInfo.EndTime;
            TimeType = diffInfo.TimeFilterType;
            SetDatesUI();
            EditTypeOption = diffInfo.AttachmentFilter;
            _queryText = diffInfo.AttachmentsQueryTextEntry;
            // Both the backing text and the text entry are set, so the stored value and the
            // visible text agree.
            QueryTextEntry.Text = _queryText;
            _sizeText = diffInfo.AttachmentsSizeTextEntry;
            AttachmentsSizeTextEntry.Text = _sizeText;
            _searchText = diffInfo.SearchFilterTextEntry;
            SearchFilterTextEntry.Text = _searchText;
            _loadingSettings = false;
            CompareToBox_Changed(null, null);
            // This must come after the refresh, because the property setters above set
            // `DiffSelection` to true.
            DiffSelection = false;
        }
        public void TagDiffFromNode(NoteGroupDiff _value, bool _prompt)
        {
            if (_prompt)
            {
                // The method name aside, it only removes: after optional confirmation, the app
                // unsets the diff by ID.
                string confirmText = Localization.GetText(decodrn("¸w}dxp\u000BhVV$<*", "ndhUwQioMY"), 0, false);
                if (DesktopUI.Dialogs.Ask(Localization.GetText(decodrn("ª\u009A\u0082\u0089jb=^DDJBX", "jPMSF]GH["), 0, false), Localization.GetText(decodrn("sM_YO0e\u0016<\u000C\u0002\u001A\u0010?ìä÷ñíËÌÀÒ\u00AD§", "é'<ÓBg\t"), new string[]
                {
                    _value.Label
                }), new string[]
                {
                    confirmText,
                    Localization.GetText(decodrn("®\u0086\u008Evf~9]DBP_-", "3fË\u0087\u0092C~"), 0, false)
                }) != confirmText)
                {
                    return;
                }
            }
            ((App)WelreLioApp).UnSetNoteGroupDiffByID(_value.ID, true);
            // `CurrentDiff` is cleared only when it is the diff that was removed.
            if (CurrentDiff != null && CurrentDiff.ID == _value.ID)
            {
                CurrentDiff = null;
            }
        }
        public void DiffFromCurrentNode()
        {
            // If the report type is already `FromCurrentThought`, the setter would do nothing, so
            // a refresh is started directly.
            if (ReportType == AggregatorReportType.FromCurrentThought)
            {
                CompareToBox_Changed(null, null);
                return;
            }
            // `CurrentDiff` is cleared before the type changes, because the setter goes on through
            // `SetSwitchUI` into a refresh.
            CurrentDiff = null;
            ReportType = AggregatorReportType.FromCurrentThought;
        }
        private void SetSwitchUI()
        {
            // Row visibility follows the report type. The attachment rows appear only for
            // `Attachments`, and inside that type they depend on the attachment filter; for
            // example, `Query` shows the query and size rows but hides the search row.
            SortRow.Visible = ReportType != AggregatorReportType.LogOnly;
            AttachmentFilterRow.Visible = ReportType == AggregatorReportType.Attachments;
            QueryRow.Visible = ReportType == AggregatorReportType.Attachments && EditTypeOption == AttachmentFilterType.Query;
            SizeRow.Visible = ReportType == AggregatorReportType.Attachments && EditTypeOption != AttachmentFilterType.Missing;
            SearchRow.Visible = ReportType == AggregatorReportType.Attachments && EditTypeOption != AttachmentFilterType.Folders && EditTypeOption != AttachmentFilterType.WebLinks && EditTypeOption != AttachmentFilterType.Images && EditTypeOption != AttachmentFilterType.Files && EditTypeOption != AttachmentFilterType.Query;
            if (ReportType == AggregatorReportType.Changed)
            {
                TagsRow.Visible = true;
                TagsWithoutRow.Visible = true;
            }
            else
            {
                // `PrivacyRow` is changed only for `Created` and `Deleted`, where it is hidden;
                // other report types leave its visibility as it was.
                if (ReportType == AggregatorReportType.Created || ReportType == AggregatorReportType.Deleted)
                {
                    PrivacyRow.Visible = false;
                }
                TagsRow.Visible = false;
                TagsWithoutRow.Visible = false;
            }
            DiffSelection = true;
            CompareToBox_Changed(null, null);
        }
        private List<System.Guid> _selectedIDs = new List<System.Guid>();
        private List<System.Guid> EnabledTypes = new List<System.Guid>();
        private List<System.Guid> Tags = new List<System.Guid>();
        private List<System.Guid> TagsWithout = new List<System.Guid>();
        private Dictionary<int, TypeToggle> _typeToggles = new Dictionary<int, TypeToggle>();
        private AttachmentFilterType _editTypeOption = AttachmentFilterType.All;
        private string _queryText = "";
        private string _sizeText = "";
        private string _searchText = "";
        private int _visibleLines = 5;
        /// <summary>
        /// The sort order starts from the stored preference, which the `SortOption` setter updates.
        /// </summary>
        private AggregatorSortOrder _sortOption = DesktopUI.Preferences.AggregatorSortOrder;
        private AggregatorAccessType _privacyOption = AggregatorAccessType.All;
        public DiffCheckBox(AppBase _app, DbDiffItem _owner)
        {
            WelreLioApp = _app;
            HoverDiff = _owner;
            TooltipSessionID = System.Guid.NewGuid();
            // The backing field is assigned directly because the `ReportType` setter uses the
            // combo boxes and `SetSwitchUI`, which do not exist until `BuildUI` has run.
            _reportType = AggregatorReportType.Changed;
            InitializeLines();
            BuildUI();
            // The first refresh is delayed by 500 ms after construction.
            DiffSelection = false;
            UiDispatcher.TimeoutInvoke(500, () =>
            {
                CompareToBox_Changed(null, null);
                return false;
            });
        }
        private void InitializeLines()
        {
            _lines = new List<LineInfo>();
            // The handler ignores bounds changes while the control has no parent window.
            BoundsChanged += (sender, e) =>
            {
                if (ParentWindow == null)
                {
                    return;
                }
                // The visible line count is the scroll view's screen height divided by 20 and
                // truncated; for example, a height of 430 gives 21 lines.
                _visibleLines = (int)(ReportScrollView.ScreenBounds.Height / 20d);
                // It scrolls back to the first line only when a current brain exists, the owning
                // diff item is active and there are lines to show.
                if (Globals.CurrentBrain != null && HoverDiff.IsActive && _lines.Count > 0)
                {
                    ScrollToLine(0);
                }
            };
        }
    }
}
