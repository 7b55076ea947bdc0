/*
 * Holds a report's parameters in a vertical Xwt panel: report type, sort order, access type,
 * attachment filter, type and tag lists, time range and text filters. Each parameter property
 * keeps a combo box whose index is the value minus one. Every setter ignores an unchanged value
 * and ends by running __xx_xxxxxxxx_xx___x_xx_, either directly or through UpdateFilterVisibility,
 * which also shows or hides rows. The parametersChanged flag records edits and is cleared once a
 * preset is saved or loaded. Presets go through brain: saving gathers every parameter into one
 * settings object, and loading reads them back from a single JSON line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _x__xx_xxxx_xxxxx____xx_ : Xwt.VBox
    {
        private const int RowHeight = 20;
        private const int PanelWidth = 200;
        private const float HalfRatio = 0.5f;
        private const int HeaderHeight = 60;
        private Xwt.Drawing.Color backgroundColor;
        private Xwt.Drawing.Color borderColor;
        private Xwt.Drawing.Color textColor;
        private Xwt.Drawing.Color warningColor;
        private Xwt.Drawing.Color darkColor;
        private bool descriptionOnlyChanged;
        private const int HeightReduction = 300;


        /// <summary>
        /// Set by the sort order and access type setters and by UpdateFilterVisibility. Cleared at
        /// the end of the constructor, of a preset save and of a preset load. Exposed read-only
        /// through _x____xx_____x__xx__x__x.
        /// </summary>
        private bool parametersChanged;
        private System.Threading.Thread workerThread;

        private bool firstCommand;

        /// <summary>
        /// Its flag is one of the three conditions the BoundsChanged handler checks before it calls
        /// ____xx_x___xx___xx___xxx.
        /// </summary>
        private __x__xx__x__xxx____xxx host;
        /// <summary>
        /// The preset methods cast this to ___x__x_x____xxxx__x_xxx to list, save and remove
        /// presets, so those calls throw InvalidCastException unless the object is of that type.
        /// </summary>
        private WelreLio.___xxxx____x___x___xx_x_._____xxx__x_x____x___x_ brain;
        private System.Guid instanceId;
        private Xwt.ComboBox reportTypeCombo;
        private Xwt.ComboBox sortOrderCombo;
        private Xwt.ComboBox accessTypeCombo;
        private Xwt.Button leftButton;
        private Xwt.Button middleButton;
        private Xwt.Button rightButton;
        /// <summary>
        /// Together with endTime and timeFilterType, this is stored in a preset and restored from
        /// one before _x__xxx__x__xx_______xxx runs.
        /// </summary>
        private System.DateTime startTime;
        private System.DateTime endTime;

        private WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x timeFilterType;
        private ____x__x_xxxx____xx_xx__ resultView;

        /// <summary>
        /// Created in InitializeControls; the BoundsChanged handler skips its call while this list
        /// is empty.
        /// </summary>
        private List<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x> resultItems;

        private _x__xx_xxxx_xxxxx____xx_.__xxx__x_x___xx_xxx__x__ typeSelector;
        private _x__xx_xxxx_xxxxx____xx_._xxx__x____x_xxxx____x tagSelector;
        private _x__xx_xxxx_xxxxx____xx_._____xx_xx__x___xx_xxxxx timeSelector;

        private List<System.Guid> allTypes = new List<System.Guid>();
        /// <summary>
        /// The preset settings receive these list objects themselves, not copies, and a load
        /// replaces them with the lists read from the preset.
        /// </summary>
        private List<System.Guid> selectedTypes = new List<System.Guid>();
        private List<System.Guid> withTags = new List<System.Guid>();
        private List<System.Guid> withoutTags = new List<System.Guid>();

        private Dictionary<int, __x__xxxxx__x_x_x> itemsByIndex = new Dictionary<int, __x__xxxxx__x_x_x>();
        /// <summary>
        /// Holds this default until the property setter or a preset load changes it; the setter
        /// keeps the combo index at the value minus one.
        /// </summary>
        private WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x__xxx_xx__xxxxx_xx__x attachmentFilter = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x__xxx_xx__xxxxx_xx__x.___xxx_xx_xx_x_x;

        /// <summary>
        /// Text filter values start empty; a preset saves them as they stand, and a load writes
        /// them back to both these fields and their entries.
        /// </summary>
        private string attachmentsQuery = "";
        private string attachmentsSize = "";
        private string searchFilter = "";
        /// <summary>
        /// Number of rows that fit in the result scroll view at 20 pixels each, recomputed whenever
        /// the panel's bounds change; 5 is used until then.
        /// </summary>
        private int batchSize = 5;

        /// <summary>
        /// Starts from the shared static slot that the sort order setter writes back to, so a new
        /// panel begins with whatever order was last stored there.
        /// </summary>
        private WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ThoughtOrder sortOrder = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xxx__xxxxx__x_xx__;
        private WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x_x_x_xxxx______xx_ accessType = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x_x_x_xxxx______xx_.___xxx_xx____xx;

        public _x__xx_xxxx_xxxxx____xx_(WelreLio.___xxxx____x___x___xx_x_._____xxx__x_x____x___x_ brain, __x__xx__x__xxx____xxx owner)
        {
            this.brain = brain;
            host = owner;
            instanceId = Guid.NewGuid();

            // Assigned to the field rather than the property, so the setter's combo sync,
            // UpdateFilterVisibility, parametersChanged flag and call to __xx_xxxxxxxx_xx___x_xx_
            // are all skipped during construction.
            reportType = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.__x__x__x__x__xx_x_x_;
            InitializeControls();
            __x_xx___x_xx_______x_x();
            // Whatever the setup calls above flagged, a new panel starts out reporting no pending
            // parameter change.
            parametersChanged = false;

            // The first run of __xx_xxxxxxxx_xx___x_xx_ is handed to _x__xxx___xxxx_xx__xxx_ with
            // 500 rather than made here; the callback returns false after its single call.
            _x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(500, () =>
            {
                __xx_xxxxxxxx_xx___x_xx_(null, null);
                return false;
            });
        }


        /// <summary>
        /// The preset the panel is currently tied to. It is set by saving or loading a preset, and
        /// cleared when that preset is deleted or when __x_x__xxx_xx__xxxx___ switches report type;
        /// null means none.
        /// </summary>
        public WelreLio._xxxxxx__x_xxxxx__xxx__.AttachmentFileInfo _xx_xxxx__xxx___xx__xx { get; private set; }

        public bool _x____xx_____x__xx__x__x => parametersChanged;

        #region initialize controls

        /// <summary>
        /// Creates the result list and hooks BoundsChanged, so the row capacity follows the panel's
        /// size from then on.
        /// </summary>
        private void InitializeControls()
        {
            resultItems = new List<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>();
            BoundsChanged += (sender, e) =>
            {
                // Until the panel is in a window there are no screen bounds to measure, so the
                // handler does nothing.
                if (ParentWindow == null)
                    return;
                // The integer cast truncates: a 390-pixel-high scroll view gives 19.5, and so 19
                // rows.
                batchSize = (int)(resultScroll.ScreenBounds.Height / 20);

                // The call with 0 happens only when the static member is set, the host flag is
                // true and at least one result exists; otherwise only batchSize changes.
                if (_xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__ != null)
                    if (host.__xxxx_x_xxx__xx_x_x)
                        if (resultItems.Count > 0)
                            ____xx_x___xx___xx___xxx(0);
            };

        }

        #endregion

        #region helper methods

        /// <summary>
        /// Applies a reversible character mask. The first four key characters are summed into a
        /// seed, wrapping at 65536 when cast to char, and each text character is XORed with (seed +
        /// 7·i) mod 255. The key needs at least four characters, and only those four count. The
        /// mask stays below 255, so only the low eight bits of a character change, and applying the
        /// method twice with the same key returns the input. Example: a seed of 300 gives masks 45,
        /// 52 and 59 at indexes 0, 1 and 2.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] +
                             key[1] +
                             key[2] +
                             key[3]);

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] =
                    (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        #region attachment filter

        /// <summary>
        /// Setting the filter syncs the combo and re-evaluates which attachment rows show;
        /// UpdateFilterVisibility then flags the change and runs __xx_xxxxxxxx_xx___x_xx_.
        /// </summary>
        public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x__xxx_xx__xxxxx_xx__x __x_x___x__x_x_xx_x_x_x
        {
            get { return attachmentFilter; }
            private set
            {
                if (attachmentFilter == value)
                    return;

                attachmentFilter = value;
                // The combo index is the value minus one, so value 1 maps to index 0. The index is
                // written only when it differs, so an already matching combo is left untouched.
                if (attachmentFilterCombo.SelectedIndex != (int)attachmentFilter - 1)
                    attachmentFilterCombo.SelectedIndex = (int)attachmentFilter - 1;

                UpdateFilterVisibility();
            }
        }

        #endregion

        #region thoughts sorting

        /// <summary>
        /// Uses the same early return and combo sync as the other parameter setters. It also copies
        /// the value into the shared static slot read by the field initializer, flags the change,
        /// and runs __xx_xxxxxxxx_xx___x_xx_ itself instead of through UpdateFilterVisibility.
        /// </summary>
        public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ThoughtOrder _xxx_xxx______xxx__x_x_x
        {
            get { return sortOrder; }
            private set
            {
                if (sortOrder == value)
                    return;

                sortOrder = value;
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xxx__xxxxx__x_xx__ = sortOrder;

                parametersChanged = true;
                if (sortOrderCombo.SelectedIndex != (int)sortOrder - 1)
                    sortOrderCombo.SelectedIndex = (int)sortOrder - 1;

                __xx_xxxxxxxx_xx___x_xx_(null, null);
            }
        }

        #endregion

        #region report type

        /// <summary>
        /// Changing the report type resyncs its combo and reruns UpdateFilterVisibility, which
        /// decides the rows shown and flags the change.
        /// </summary>
        public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx _x________xx__x_x_x___xx
        {
            get { return reportType; }
            private set
            {
                if (reportType == value)
                    return;

                reportType = value;
                if (reportTypeCombo.SelectedIndex != (int)reportType - 1)
                    reportTypeCombo.SelectedIndex = (int)reportType - 1;

                UpdateFilterVisibility();
            }
        }

        #endregion

        #region access type

        /// <summary>
        /// Works like the sort order setter without the shared static: it flags the change, syncs
        /// the combo and runs __xx_xxxxxxxx_xx___x_xx_ directly.
        /// </summary>
        public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x_x_x_xxxx______xx_ __x__x_xxx____xxxxxxx__
        {
            get { return accessType; }
            private set
            {
                if (accessType == value)
                    return;

                accessType = value;
                parametersChanged = true;

                if (accessTypeCombo.SelectedIndex != (int)accessType - 1)
                    accessTypeCombo.SelectedIndex = (int)accessType - 1;

                __xx_xxxxxxxx_xx___x_xx_(null, null);
            }
        }

        #endregion

        #region save search preset

        /// <summary>
        /// Asks for a preset name and saves the current parameters under it. If a preset of that
        /// name exists and is not the current one, the user must pick the overwrite answer. The old
        /// preset is then deleted without further confirmation and the new one saved. Example: with
        /// preset A loaded, saving as A replaces it without a question, while saving as an existing
        /// B asks first.
        /// </summary>
        public void _xxx_x_____x_x_xx_x__x_()
        {
            string presetName = null;
            _x_xx_x_xxxx_x_x_x_x dialog = new _x_xx_x_xxxx_x_x_x_x(
                WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ÄøÔÄÀÍî\u0082\u00A0¡¹\u0091¸\u0094\u0088ouz[}NO", "Góáy?\u0012F\u000B"),
                0),
                WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode(@"", "Y4\u0015´Ì0ê¿"),
                0),
                null,
                40, value => { presetName = value; }
            );
             dialog._x_xxxxxxx__xxx__x_xx_(_xx_x___xxx__x_x_x_xx_x_.Current);

            // presetName stays null unless the dialog callback stored text, and a null or blank
            // name ends the method with nothing saved.
            if (!string.IsNullOrWhiteSpace(presetName))
            {
                // SingleOrDefault throws InvalidOperationException if two presets share the name;
                // when none matches, it passes null to ToAttachmentInfo.
                WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_[] presets = ((WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx)brain).___x___x_xxxx_x_x_x____x();

                WelreLio._xxxxxx__x_xxxxx__xxx__.AttachmentFileInfo existing = brain.ToAttachmentInfo(
                presets.SingleOrDefault(preset => preset.Name == presetName));

                // A null result counts as no preset of this name, so the save goes ahead without a
                // prompt.
                if (existing != null)
                {
                    if (_xx_xxxx__xxx___xx__xx == null || existing.AttachmentId != _xx_xxxx__xxx___xx__xx.AttachmentId)
                    {
                        string overwriteAnswer = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("8ôüûùó\u008AäÄÜ²°¼¼¨\u0086", " w=¥àOÔ\u0094Ps!:Ý"), 0);
                        string title =
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ü°¸§µ\u008FÆ\u00A0\u0080\u0098w{asUM", ""), 0);
                        // Only the exact overwrite answer continues; any other returned value
                        // leaves both the existing preset and the panel unchanged.
                        if (_x_xxx____x___x__x_____x.Dialogs._x___xx_xx____x____x_(title,
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", ""), existing.Name),
                            overwriteAnswer,
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ÀüäãñË\u0082ðÛ¯«ªº", "¼ÎC³ù\u001E"), 0)) != overwriteAnswer)
                            return;
                    }

                    // The old preset goes first, with confirm false, since the user has either
                    // agreed above or is overwriting the current preset.
                    _x_x__x__x__xx___x_xx_xx(existing, false);
                }

                _xxx_x_x_xx_x_xxx_x_____(presetName, false);
            }
        }

        /// <summary>
        /// Saves the current parameters as a named preset and makes it the current one. With
        /// replaceCurrent, the current preset is deleted first without confirmation. A blank or
        /// null name throws before anything changes.
        /// </summary>
        public void _xxx_x_x_xx_x_xxx_x_____(string name, bool replaceCurrent)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new Exception(Decode("wZ,'?#~\u0016\r\u0005\u001F¡úêæòÖß\u0092Î©³¦º©\u0097Ê\u0090Ønfcp", ""));

            if (replaceCurrent)
                _x_x__x__x__xx___x_xx_xx(_xx_xxxx__xxx___xx__xx, false);

            // The lists go in as the same objects the panel keeps editing, while the other values
            // are taken as they stand at this moment.
            var settings = new WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x__x__x__xx_xxxx_(name)
            {
                ReportType = _x________xx__x_x_x___xx,
                ReportSortOrder = _xxx_xxx______xxx__x_x_x,
                ReportThoughtAccessType = __x__x_xxx____xxxxxxx__,
                SelectedTypes = selectedTypes,
                WithTags = withTags,
                WithoutTags = withoutTags,
                StartTime = startTime,
                EndTime = endTime,
                TimeFilterType = timeFilterType,
                AttachmentFilter = __x_x___x__x_x_xx_x_x_x,
                AttachmentsQueryTextEntry = attachmentsQuery,
                AttachmentsSizeTextEntry = attachmentsSize,
                SearchFilterTextEntry = searchFilter
            };

            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ preset =
                ((WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx)brain).___x__x__xxxxxx_xx____x(settings, false);
            // The saved preset becomes current, so a later save under its name skips the overwrite
            // question.
            _xx_xxxx__xxx___xx__xx = brain.ToAttachmentInfo(preset);
            parametersChanged = false;
        }

        /// <summary>
        /// Loads a preset from its file and applies every parameter to the panel. Only the first
        /// line is read, and it must hold the whole JSON settings object; an empty file throws. The
        /// report type, sort order and access type setters run as usual and may flag changes, so
        /// parametersChanged is cleared last, after the final __xx_xxxxxxxx_xx___x_xx_ call.
        /// </summary>
        public void _xxxx_x_____xx__xxx(WelreLio._xxxxxx__x_xxxxx__xxx__.AttachmentFileInfo search)
        {
            _xx_xxxx__xxx___xx__xx = search;

            string json = "";
            using (var reader = new System.IO.StreamReader(search.FilePath))
                if ((json = reader.ReadLine()) == null)
                    throw new Exception(Decode(@"", "sZ\u001Dê\u0004duv"));

            var settings = Newtonsoft.Json.JsonConvert.DeserializeObject
                <WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x__x__x__xx_xxxx_
                >(json);

            // loadingPreset stays true while the values are applied and is lowered before the last
            // call.
            loadingPreset = true;
            // Report type comes first, so UpdateFilterVisibility runs for the new type before the
            // remaining values arrive.
            _x________xx__x_x_x___xx = settings.ReportType;
            _xxx_xxx______xxx__x_x_x = settings.ReportSortOrder;
            __x__x_xxx____xxxxxxx__ = settings.ReportThoughtAccessType;
            selectedTypes = settings.SelectedTypes;
            // Each list or time group is assigned before the call that follows it, so those calls
            // see the loaded values.
            _xx____x_xxxxxxx__xx__x_();
            withTags = settings.WithTags;
            withoutTags = settings.WithoutTags;
            _x_x_xx_xxx__xx___x_x_x();
            startTime = settings.StartTime;
            endTime = settings.EndTime;
            timeFilterType = settings.TimeFilterType;
            _x__xxx__x__xx_______xxx();
            attachmentFilter = settings.AttachmentFilter;
            attachmentsQuery = settings.AttachmentsQueryTextEntry;
            // Each entry is set from its field so the visible text matches what the next save will
            // store.
            attachmentsQueryEntry.Text = attachmentsQuery;
            attachmentsSize = settings.AttachmentsSizeTextEntry;
            attachmentsSizeEntry.Text = attachmentsSize;
            searchFilter = settings.SearchFilterTextEntry;
            searchFilterEntry.Text = searchFilter;
            loadingPreset = false;
            __xx_xxxxxxxx_xx___x_xx_(null, null);
            parametersChanged = false;
        }

        /// <summary>
        /// Removes a preset by passing its id and true to ReadThought. With confirm, the user must
        /// pick the yes answer or nothing happens. If the removed preset was the current one, the
        /// panel drops its reference, so later id comparisons no longer match it.
        /// </summary>
        public void _x_x__x__x__xx___x_xx_xx(WelreLio._xxxxxx__x_xxxxx__xxx__.AttachmentFileInfo search, bool confirm)
        {
            if (confirm)
            {
                var yes =
                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("´\u0088qx|t\u000FlJZX0.", "«\u0094mI¹Õg7· \u001B"), 0);
                if (_x_xxx____x___x__x_____x.Dialogs._x___xx_xx____x____x_(
                WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "¦I·%ø\t¦\u000Cx©\u0001\u0007"), 0),
                WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("L@\\\\H5f\u000B31\u0001\u001F\u0017:ïéèüîÎËÅÑÐ¨", "\"ÊÒ^"), search.Name),
                yes,
                WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ÉçíÔÈÀ\u009Bÿ¢¤²½³", "a\u0017o£ö\u0090"), 0)) != yes)
                {
                    return;
                }
            }

            ((WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx)brain).ReadThought(search.AttachmentId, true);
            if (_xx_xxxx__xxx___xx__xx != null && _xx_xxxx__xxx___xx__xx.AttachmentId == search.AttachmentId)
                _xx_xxxx__xxx___xx__xx = null;
        }

        #endregion

        /// <summary>
        /// Puts the panel on one report type. If that type is already selected, only
        /// __xx_xxxxxxxx_xx___x_xx_ reruns. Otherwise the current preset is dropped and the
        /// property setter switches type, reaching the same call through UpdateFilterVisibility, so
        /// either path runs it once.
        /// </summary>
        public void __x_x__xxx_xx__xxxx___()
        {
            if (_x________xx__x_x_x___xx == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.___xxxxx_xx_x_xxxx__x)
                __xx_xxxxxxxx_xx___x_xx_(null, null);
            else
            {
                _xx_xxxx__xxx___xx__xx = null;
                _x________xx__x_x_x___xx = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.___xxxxx_xx_x_xxxx__x;
            }
        }

        /// <summary>
        /// Shows only the rows that matter for the current report type and attachment filter, then
        /// flags the change and runs __xx_xxxxxxxx_xx___x_xx_. Both the report type and attachment
        /// filter setters end here.
        /// </summary>
        private void UpdateFilterVisibility()
        {
            sortRow.Visible = _x________xx__x_x_x___xx !=
                                               WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.___x_xxxxx___x__xxx;

            // Attachment rows appear only with this report type. The query row also requires one
            // filter value, the size row excludes one, and the extra row excludes five.
            attachmentFilterRow.Visible = _x________xx__x_x_x___xx ==
                                              WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.___x__x_xx_x__xxxxx_;

            attachmentsQueryRow.Visible = _x________xx__x_x_x___xx ==
                                          WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.___x__x_xx_x__xxxxx_ &&
                                          __x_x___x__x_x_xx_x_x_x ==
                                          WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x__xxx_xx__xxxxx_xx__x.___xx_xxx_xxx_x_x__;

            attachmentsSizeRow.Visible = _x________xx__x_x_x___xx ==
                                               WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.___x__x_xx_x__xxxxx_ &&
                                               __x_x___x__x_x_xx_x_x_x !=
                                               WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x__xxx_xx__xxxxx_xx__x.___x_x___x___x___x_x_;

            attachmentsExtraRow.Visible = _x________xx__x_x_x___xx ==
                                              WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.___x__x_xx_x__xxxxx_ &&
                                              __x_x___x__x_x_xx_x_x_x !=
                                              WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x__xxx_xx__xxxxx_xx__x.___x___x_x_x_x___xxx &&
                                              __x_x___x__x_x_xx_x_x_x !=
                                              WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x__xxx_xx__xxxxx_xx__x.___x_x_x_x__xx_x__x && __x_x___x__x_x_xx_x_x_x !=
                                              WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x__xxx_xx__xxxxx_xx__x.___x_x_x_x_x__xxx_x__ && __x_x___x__x_x_xx_x_x_x !=
                                              WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x__xxx_xx__xxxxx_xx__x.___xx_xx_x__x___xx_x &&
                                              __x_x___x__x_x_xx_x_x_x !=
                                              WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x__xxx_xx__xxxxx_xx__x.___xx_xxx_xxx_x_x__;

            // The type and tag rows appear only for the report type the constructor starts with;
            // the two types tested below also hide the access row.
            if (_x________xx__x_x_x___xx == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.__x__x__x__x__xx_x_x_)
            {
                typesRow.Visible = true;
                tagsRow.Visible = true;
            }
            else
            {
                if (_x________xx__x_x_x___xx ==
                    WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.___x_x_xxx__x___x__x___x ||
                    _x________xx__x_x_x___xx ==
                    WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.___x_x_x__xxx_x_xxx)
                    accessRow.Visible = false;

                typesRow.Visible = false;
                tagsRow.Visible = false;
            }

            // Reached from the report type and attachment filter setters, so any visibility update
            // counts as a parameter edit.
            parametersChanged = true;
            __xx_xxxxxxxx_xx___x_xx_(null, null);
        }

        #endregion

        private Xwt.ComboBox attachmentFilterCombo;
        private Xwt.TextEntry attachmentsQueryEntry;
        private Xwt.TextEntry attachmentsSizeEntry;
        private Xwt.TextEntry searchFilterEntry;
        private Xwt.HBox typesRow;
        private Xwt.HBox tagsRow;
        private Xwt.HBox accessRow;
        private Xwt.HBox sortRow;
        private Xwt.HBox timeRow;
        private Xwt.HBox attachmentFilterRow;
        private Xwt.HBox attachmentsQueryRow;
        private Xwt.HBox attachmentsSizeRow;
        private Xwt.HBox attachmentsExtraRow;
        private Xwt.VBox resultBox;
        private Xwt.ScrollView resultScroll;
        private Xwt.Label statusLabel;

        private int firstIndex;
        private int lastIndex;
        /// <summary>
        /// True only while _xxxx_x_____xx__xxx applies a preset's values.
        /// </summary>
        private bool loadingPreset;

        private int position;
        private int pendingCount;
        /// <summary>
        /// Backing field for the report type property; the constructor writes it directly.
        /// </summary>
        private WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx reportType;

        private const int ResultHeightFactor =
            64;
    }
}
