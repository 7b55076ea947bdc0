/*
 * Holds the settings panel for a report: report type, sort order, access type, attachment filter,
 * time range, type and tag selections and three free-text filters, with a results list that is
 * refreshed as they change. Each enum-backed property keeps its combo box in step and then calls
 * the refresh method _x__xxx_xx_x_x_xxx_xx__, either directly or through UpdateRowVisibility, and
 * most of these paths set isModified. Settings are persisted as definitions through the brain
 * object: the load method reads a definition's JSON file into the fields, the save method writes
 * the fields out, and the delete method removes a definition and clears the current one if it
 * matches. The constructor wires a bounds handler that recomputes how many rows fit and schedules
 * a delayed first refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using Xwt;
using Xwt.Drawing;
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public partial class _xxxx_x_x_x___x_x_x____x : VBox
    {
        /// <summary>
        /// Height of one result row; the bounds handler divides the scroll view's height by it to
        /// get visibleRowCount.
        /// </summary>
        private const int EntryHeight = 20;
        private const int ColumnWidth = 200;
        private Color highlightColor;
        private Color backgroundColor;
        private Color accentColor;
        private Color selectionColor;
        private Color textColor;
        private const float DimmedAlpha = 0.5f;
        private const int LabelWidth = 60;
        private const int PanelWidth = 300;
        private bool isBusy;
        private const int IconSize = 64;
        private bool isModified;
        /// <summary>
        /// Definition the panel currently reflects; the save method sets it, and the delete method
        /// and the Today switch clear it to null.
        /// </summary>
        public _x___x_xxxxxxx__x_x____ __xxxx__x__xx___x_x_xxxx { get; private set; }
        private Thread workerThread;
        /// <summary>
        /// Read-only view of isModified, which the setters raise and which loading and saving reset
        /// to false.
        /// </summary>
        public bool __xxxxxxx___xx_xxx_xx_x_
        {
            get
            {
                return isModified;
            }
        }
        private bool isClosing;
        private _xx__xxxx__x_x____xxxxx host;
        private __xxx_xx___x_xxxx brain;
        private Guid instanceId;
        private ComboBox reportTypeCombo;
        private ComboBox sortOrderCombo;
        private ComboBox accessTypeCombo;
        private Button saveButton;
        private Button deleteButton;
        private Button resetButton;
        private DateTime startTime;
        private DateTime endTime;
        private __x_xx_xx_x_____x_xx_x_ timeFilterType;
        private _x__xxxx_x____xx_____x filterPanel;
        private ___x_____xx_x___x_xx___x resultsModel;
        private _xxx_xx_xxxxx_xxx_ resultsView;
        private _x_x_x_x__xxx__xx___ resultsRenderer;
        /// <summary>
        /// Starts at All, so a fresh panel shows every attachment kind until a definition or the
        /// combo changes it.
        /// </summary>
        private _x_x_x_x_x___x_x__xxxxxx attachmentFilter = _x_x_x_x_x___x_x__xxxxxx.All;
        public _x_x_x_x_x___x_x__xxxxxx _xx_xxx_xxx__x_x_xx_xx
        {
            get
            {
                return attachmentFilter;
            }
            private set
            {
                if (attachmentFilter == value)
                {
                    return;
                }
                attachmentFilter = value;
                // Enum values start at 1 and combo indexes at 0, so value 3 maps to index 2; the
                // index is written only when it differs.
                if (attachmentFilterCombo.SelectedIndex != ((int)attachmentFilter - 1))
                {
                    attachmentFilterCombo.SelectedIndex = (int)attachmentFilter - 1;
                }
                // The attachment filter decides which attachment rows show, and
                // UpdateRowVisibility also marks the panel modified and refreshes.
                UpdateRowVisibility();
            }
        }
        /// <summary>
        /// The initial value comes from a shared setting, so a new panel starts with whatever sort
        /// order was last chosen anywhere.
        /// </summary>
        private _xxxx____xx___xx__xx_ sortOrder = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x___x_xx___xxx__xx_x_x;
        public _xxxx____xx___xx__xx_ ___x_xxx_x__x_x_x_xx
        {
            get
            {
                return sortOrder;
            }
            private set
            {
                if (sortOrder == value)
                {
                    return;
                }
                sortOrder = value;
                // Writing the choice back to the shared setting makes it the default for panels
                // created later.
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x___x_xx___xxx__xx_x_x = sortOrder;
                isModified = true;
                if (sortOrderCombo.SelectedIndex != ((int)sortOrder - 1))
                {
                    sortOrderCombo.SelectedIndex = (int)sortOrder - 1;
                }
                // Sort order changes neither row visibility, so it calls the refresh method
                // directly.
                _x__xxx_xx_x_x_xxx_xx__(null, null);
            }
        }
        private __xxx_xx_x__xxxx_xxxx reportType;
        public __xxx_xx_x__xxxx_xxxx _____xx___x_____x__x_x_
        {
            get
            {
                return reportType;
            }
            private set
            {
                if (reportType == value)
                {
                    return;
                }
                reportType = value;
                // Same 1-based enum to 0-based combo mapping; isModified is set later by
                // UpdateRowVisibility rather than here.
                if (reportTypeCombo.SelectedIndex != ((int)reportType - 1))
                {
                    reportTypeCombo.SelectedIndex = (int)reportType - 1;
                }
                UpdateRowVisibility();
            }
        }
        private _x_x_x__xxx__xxx_x_ accessType = _x_x_x__xxx__xxx_x_.All;
        public _x_x_x__xxx__xxx_x_ ___x__xx__xx__xxx____xx
        {
            get
            {
                return accessType;
            }
            private set
            {
                if (accessType == value)
                {
                    return;
                }
                accessType = value;
                // Changing access type marks the panel modified and refreshes, without touching
                // row visibility.
                isModified = true;
                if (accessTypeCombo.SelectedIndex != ((int)accessType - 1))
                {
                    accessTypeCombo.SelectedIndex = (int)accessType - 1;
                }
                _x__xxx_xx_x_x_xxx_xx__(null, null);
            }
        }
        /// <summary>
        /// Reverses a character-wise XOR: the seed is the sum of the key's first four character
        /// codes, and each character is XORed with (seed + index*7) mod 255. Since XOR is its own
        /// inverse, applying it twice with the same key restores the input.
        /// </summary>
        private static string Unscramble ( string text , string key )
        {
                char seed = ( char ) ( key [ 0 ] + key [ 1 ] + key [ 2 ] + key [ 3 ] );
                char [ ] chars = text.ToCharArray ( );
                for ( int index = 0 ; index < chars.Length ; index++ )
                {
                    // For example, a seed of 10 gives character 2 the mask (10 + 14) % 255 = 24;
                    // masks stay in 0..254, so only the low eight bits of each character change.
                    chars [ index ] = ( char ) ( chars [ index ] ^ ( ( seed + index * 7 ) % 255 ) );
                }
                return new string ( chars );
            }
        private Label statusLabel;
        private ComboBox attachmentFilterCombo;
        private TextEntry attachmentsQueryEntry;
        private TextEntry attachmentsSizeEntry;
        private TextEntry searchFilterEntry;
        private HBox typesRow;
        private HBox tagsRow;
        private HBox timeRow;
        private HBox accessTypeRow;
        private HBox sortOrderRow;
        private HBox attachmentFilterRow;
        private HBox attachmentsSizeRow;
        private HBox searchFilterRow;
        private HBox attachmentsQueryRow;
        private VBox resultsBox;
        private ScrollView resultsScrollView;
        private int scrollOffset;
        private int firstVisibleIndex;
        private int selectedIndex;
        private bool isLoading;
        private int hoverIndex;
        /// <summary>
        /// Created empty in the init method; the bounds handler only scrolls when it holds entries.
        /// </summary>
        private List<_xx__x_x_x_x___xx__> results;
        /// <summary>
        /// Loads a saved definition into the panel: stores it as current, reads its JSON, assigns
        /// each setting through properties or fields, then refreshes once.
        /// </summary>
        public void _x_xx_x____x_xx____x____(_x___x_xxxxxxx__x_x____ searchSettings)
        {
            this.__xxxx__x__xx___x_x_xxxx = searchSettings;
            var json = "";

            // Only the first line is read, so the whole JSON document must sit on a single line.
            using (var reader = new StreamReader(searchSettings._x____xx__xxxx))
            {
                if ((json = reader.ReadLine()) == null)
                {
                    // An empty file yields null from ReadLine and aborts the load with an
                    // exception.
                    throw new Exception(Unscramble("ÒÊÍ×è¤¸\u00A0¤©ÞË\u0091\u0098o(ayi\u0004YWX$g:=9C\0\u0002\u0017\u0011¦ëý÷Ç", "\u008Dõ<Þj#"));
                }
            }

            var settingsSavedOnDisk = JsonConvert.DeserializeObject<_x_x__x_xx_x_xx_xx____>(json);

            // isLoading is raised while many setters run, each of which would otherwise trigger
            // its own refresh.
            this.isLoading = true;

            // These go through the property setters so their combo boxes are updated too.
            _____xx___x_____x__x_x_ = settingsSavedOnDisk.ReportType;
            ___x_xxx_x__x_x_x_xx = settingsSavedOnDisk.ReportSortOrder;
            ___x__xx__xx__xxx____xx = settingsSavedOnDisk.ReportThoughtAccessType;

            this.selectedTypes = settingsSavedOnDisk.SelectedTypes;
            // Each group of restored fields is followed by its own call so that its part of the
            // panel follows the new values.
            this._xx___xxx______xx_xx_xx_();

            this.withTags = settingsSavedOnDisk.WithTags;
            this.withoutTags = settingsSavedOnDisk.WithoutTags;
            this._xxx___x_xxxx__xxx_xx();

            this.startTime = settingsSavedOnDisk.StartTime;
            this.endTime = settingsSavedOnDisk.EndTime;
            this.timeFilterType = settingsSavedOnDisk.TimeFilterType;
            ______xxxxxx__xx____x_xx();

            _xx_xxx_xxx__x_x_xx_xx = settingsSavedOnDisk.AttachmentFilter;
            this.attachmentsQuery = settingsSavedOnDisk.AttachmentsQueryTextEntry;
            // Text filters are copied both to the backing fields and to their entry widgets.
            this.attachmentsQueryEntry.Text = attachmentsQuery;
            this.attachmentsSize = settingsSavedOnDisk.AttachmentsSizeTextEntry;
            this.attachmentsSizeEntry.Text = attachmentsSize;
            this.searchFilter = settingsSavedOnDisk.SearchFilterTextEntry;
            this.searchFilterEntry.Text = searchFilter;

            this.isLoading = false;

            // One refresh after all settings are in place, with isLoading already lowered.
            this._x__xxx_xx_x_x_xxx_xx__(null, null);

            // Cleared last because the setters above set isModified to true.
            this.isModified = false;
        }

        /// <summary>
        /// These selection lists are saved and restored along with the other settings.
        /// </summary>
        private List<Guid> availableTypes = new List<Guid>();
        private List<Guid> selectedTypes = new List<Guid>();
        private List<Guid> withTags = new List<Guid>();
        private List<Guid> withoutTags = new List<Guid>();
        private Dictionary<int, __x__xxxxxx__x__xx_x_xxx> rowsByIndex = new Dictionary<int, __x__xxxxxx__x__xx_x_xxx>();

        /// <summary>
        /// Creates the results list and hooks BoundsChanged; it runs in the constructor before the
        /// rest of the initialisation.
        /// </summary>
        private void _x__x___x__xxx_x_____()
        {
            results = new List<_xx__x_x_x_x___xx__>();

            BoundsChanged += (sender, args) =>
                             {
                                 // Bounds can change before the panel is placed in a window, when
                                 // there is nothing to measure yet.
                                 if (ParentWindow == null) { return; }

                                 // Integer cast truncates, so a 230-high scroll view with rows of
                                 // 20 gives 11 visible rows.
                                 visibleRowCount = (int) (resultsScrollView.ScreenBounds.Height/EntryHeight);

                                 if ((_xxxx__x__x___xx_xxx____.___x________x____xxx__x_ != null) &&
                                     (host._x________xx______x____x) &&
                                     (results.Count > 0))
                                 {
                                     // When the three conditions hold, the view is moved back to
                                     // position 0 after a resize.
                                     _x____xx_____xx__x_xxxxx(0);
                                 }
                             };
        }

        private string attachmentsQuery = "";
        private string attachmentsSize = "";
        private string searchFilter = "";

        /// <summary>
        /// Prompts for a name and saves the current settings under it, replacing an existing
        /// definition of that name.
        /// </summary>
        public void _x______x_xx___x_xx__xx_()
        {
            var realName = "";

            // The callback only stores the entered name; an empty or whitespace name ends the
            // method without saving.
            ___xx_xxxxxx_x__xx_x_xx namePrompt = new ___xx_xxxxxx_x__xx_x_xx(_xxx_xxxx_x____xx_x____.GetText(Unscramble("MC][I6g\u00159*\0\u001E!\u001FñçýâÓÅÆ×", "øy\u0087%6"), 0, false), _xxx_xxxx_x____xx_x____.GetText(Unscramble("IGY_EJk\u001E6*\u000E\u001A\u001B8\u001Céî", "\u00AD\u0011\u0094Ç^?KZJÌo"), 0, false), null, 40, (name) => { realName = name; }, false);

            namePrompt.___xx_xxxxx_________xx_x(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_);

            if (!string.IsNullOrWhiteSpace(realName))
            {
                var definitions = ((_x_xx___xxxx__xx__xxxx_)brain).____x____x__xxx___x_xx_x();
                // SingleOrDefault throws if more than one definition has this name and yields null
                // if none does.
                var db = brain.___xx_xx_____x_xx_x_x__x(definitions.SingleOrDefault(s => s.Name == realName));

                if (db != null)
                {
                    // The user is asked before overwriting only when the match is not the
                    // definition already loaded; overwriting the current one proceeds silently.
                    if ((__xxxx__x__xx___x_x_xxxx == null) ||
                        (db._xxx__x_x_x__xx_x_xxx__ != __xxxx__x__xx___x_x_xxxx._xxx__x_x_x__xx_x_xxx__))
                    {
                        string title = _xxx_xxxx_x____xx_x____.GetText(Unscramble("7\t÷þþö±éÛÑÉµ»¹£»", "x\u008Eæ\u0087¦"), 0, false);
                        // The dialog returns the text of the clicked button, so any answer other
                        // than the title button cancels the save.
                        if (_x__x_x__x_xxxx________x.__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(_xxx_xxxx_x____xx_x____.GetText(Unscramble("!\u001F\u0005\u000C\u0010è£ÛíÇÛÇÅ×±©", ""), 0, false), _xxx_xxxx_x____xx_x____.GetText(Unscramble("", ""), new string[] { db._xxxx_____xxxxxx____xxx }), new string[] { title, _xxx_xxxx_x____xx_x____.GetText(Unscramble("", "\u0015½à¡X8V\\è"), 0, false) })
                            != title)
                        {
                            return;
                        }
                    }

                    // The old definition is removed without a second prompt because the user has
                    // already agreed above.
                    ____x__xx__xx_xx_x__x__(db, false);
                }

                // deleteCurrent is false because any same-named definition was removed just
                // before.
                _x__________xxx___x_(realName, false);
            }
        }

        /// <summary>
        /// Writes every panel setting into a new definition named fileName, stores it through the
        /// brain object and makes the stored result the current definition.
        /// </summary>
        public void _x__________xxx___x_(String fileName, bool deleteCurrent)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                // A blank name is rejected before anything is deleted or written.
                throw new Exception(Unscramble(".\u0015\u0015ìæä·íÄÚÖ\u009A³\u00AD¿¹¯\u0090Ë\u0085\u0090u``ci\u0004J\u0012W!*+", ""));
            }

            // With deleteCurrent true, the previously loaded definition is removed first, without
            // confirmation.
            if (deleteCurrent)
            {
                ____x__xx__xx_xx_x__x__(__xxxx__x__xx___x_x_xxxx, false);
            }

            _x_x__x_xx_x_xx_xx____ report = new _x_x__x_xx_x_xx_xx____(fileName);

            report.ReportType = _____xx___x_____x__x_x_;
            report.ReportSortOrder = ___x_xxx_x__x_x_x_xx;
            report.ReportThoughtAccessType = ___x__xx__xx__xxx____xx;
            // The lists are assigned as they are, not copied here.
            report.SelectedTypes = selectedTypes;
            report.WithTags = withTags;
            report.WithoutTags = withoutTags;
            report.StartTime = startTime;
            report.EndTime = endTime;
            report.TimeFilterType = timeFilterType;
            report.AttachmentFilter = _xx_xxx_xxx__x_x_xx_xx;
            report.AttachmentsQueryTextEntry = attachmentsQuery;
            report.AttachmentsSizeTextEntry = attachmentsSize;
            report.SearchFilterTextEntry = searchFilter;

            // The persisted definition returned here is turned back into the object kept as
            // current.
            var savedDefinition = ((_x_xx___xxxx__xx__xxxx_)brain).______x___xx__xxxxx___x(report, false);

            __xxxx__x__xx___x_x_xxxx = brain.___xx_xx_____x_xx_x_x__x(savedDefinition);

            // Saving leaves the panel in an unmodified state.
            isModified = false;
        }

        /// <summary>
        /// Removes a definition by its id, optionally after a confirmation dialog, and forgets it
        /// if it is the current one.
        /// </summary>
        public void ____x__xx__xx_xx_x__x__(_x___x_xxxxxxx__x_x____ report, bool confirm)
        {
            if (confirm)
            {
                string deleteLabel = _xxx_xxxx_x____xx_x____.GetText(Unscramble(".\u0006\u000Eõçá¸ÙÁÇ×Í¥", "}q½¿\u0003Ý18\u0016&"), 0, false);
                // As in the save prompt, the returned button text is compared, so only the delete
                // button proceeds.
                if (_x__x_x__x_xxxx________x.__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(_xxx_xxxx_x____xx_x____.GetText(Unscramble("°\u008Cu|`x3`N^\\4\"", "\u001E'¹óS[ZÄ"), 0, false), _xxx_xxxx_x____xx_x____.GetText(Unscramble("í£½»©\u0096Ç´\u0092\u0092cyqXMGV^L(-'3\u000E\u0006", ""), new string[] { report._xxxx_____xxxxxx____xxx }), new string[] { deleteLabel, _xxx_xxxx_x____xx_x____.GetText(Unscramble("\u008Aº¢©\u008B\u0085Üº`flsq", ""), 0, false) })
                    != deleteLabel)
                {
                    return;
                }
            }

            ((_x_xx___xxxx__xx__xxxx_)brain)._x__x__x__x__xxxx__x___(report._xxx__x_x_x__xx_x_xxx__, true);

            // Ids are compared rather than references, so a different object for the same
            // definition still clears the current one.
            if ((__xxxx__x__xx___x_x_xxxx != null) &&
                (__xxxx__x__xx___x_x_xxxx._xxx__x_x_x__xx_x_xxx__ == report._xxx__x_x_x__xx_x_xxx__))
            {
                __xxxx__x__xx___x_x_xxxx = null;
            }
        }

        /// <summary>
        /// Default used until the first bounds change measures the scroll view.
        /// </summary>
        private int visibleRowCount = 5;

        /// <summary>
        /// Builds the panel, marks it unmodified and schedules the first results refresh.
        /// </summary>
        public _xxxx_x_x_x___x_x_x____x(__xxx_xx___x_xxxx brain, _xx__xxxx__x_x____xxxxx host)
        {
            this.brain = brain;
            this.host = host;
            this.instanceId = Guid.NewGuid();

            // Assigned to the field, not the property, so no combo update, visibility pass or
            // refresh runs before the widgets exist.
            this.reportType = __xxx_xx_x__xxxx_xxxx.Permanet;

            // The results list and bounds handler are set up before the second init call.
            this._x__x___x__xxx_x_____();
            this.__x_x______x___x__xx_x_();

            // Reset after initialisation because setup may have raised the flag.
            this.isModified = false;

            // The first refresh runs after a delay of 500 rather than inside the constructor; the
            // callback returns false.
            _x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(500, () =>
            {
                this._x__xxx_xx_x_x_xxx_xx__(null, null);

                return false;
            });
        }

        /// <summary>
        /// Switches the panel to the Today report, or just refreshes if it is already on it.
        /// </summary>
        public void _xx_____xxxx_____xx_xx__()
        {
            // Setting the same value would be ignored by the setter, so the refresh is called
            // directly here.
            if (_____xx___x_____x__x_x_ == __xxx_xx_x__xxxx_xxxx.Today)
            {
                _x__xxx_xx_x_x_xxx_xx__(null, null);
            }
            else
            {
                // The loaded definition no longer describes the panel, so it is dropped before the
                // type changes.
                this.__xxxx__x__xx___x_x_xxxx = null;

                // The setter updates the combo and goes through UpdateRowVisibility, which
                // refreshes.
                this._____xx___x_____x__x_x_ = __xxx_xx_x__xxxx_xxxx.Today;
            }
        }

        /// <summary>
        /// Shows or hides the filter rows for the current report type and attachment filter, then
        /// marks the panel modified and refreshes.
        /// </summary>
        private void UpdateRowVisibility()
        {
            // Access type is hidden only for Duplicates; the attachment rows appear only for
            // Attachments, with size shown only for LargerThan and the query hidden for WebLinks,
            // Folders, Notes, Files and LargerThan.
            accessTypeRow.Visible = _____xx___x_____x__x_x_ != __xxx_xx_x__xxxx_xxxx.Duplicates;
            attachmentFilterRow.Visible = _____xx___x_____x__x_x_ == __xxx_xx_x__xxxx_xxxx.Attachments;
            attachmentsSizeRow.Visible = (_____xx___x_____x__x_x_ == __xxx_xx_x__xxxx_xxxx.Attachments) &&
                                         (_xx_xxx_xxx__x_x_xx_xx == _x_x_x_x_x___x_x__xxxxxx.LargerThan);
            searchFilterRow.Visible = (_____xx___x_____x__x_x_ == __xxx_xx_x__xxxx_xxxx.Attachments) &&
                                      (_xx_xxx_xxx__x_x_xx_xx != _x_x_x_x_x___x_x__xxxxxx.Broken);
            attachmentsQueryRow.Visible = (_____xx___x_____x__x_x_ == __xxx_xx_x__xxxx_xxxx.Attachments) &&
                                          (_xx_xxx_xxx__x_x_xx_xx != _x_x_x_x_x___x_x__xxxxxx.WebLinks) &&
                                          (_xx_xxx_xxx__x_x_xx_xx != _x_x_x_x_x___x_x__xxxxxx.Folders) &&
                                          (_xx_xxx_xxx__x_x_xx_xx != _x_x_x_x_x___x_x__xxxxxx.Notes) &&
                                          (_xx_xxx_xxx__x_x_xx_xx != _x_x_x_x_x___x_x__xxxxxx.Files) &&
                                          (_xx_xxx_xxx__x_x_xx_xx != _x_x_x_x_x___x_x__xxxxxx.LargerThan);

            // Only Permanet shows the type and tag rows.
            if (_____xx___x_____x__x_x_ == __xxx_xx_x__xxxx_xxxx.Permanet)
            {
                typesRow.Visible = true;
                tagsRow.Visible = true;
            }
            else
            {
                // Orphans and Unlinked hide the time row; for other types this method leaves the
                // time row as it is.
                if ((_____xx___x_____x__x_x_ == __xxx_xx_x__xxxx_xxxx.Orphans) ||
                    (_____xx___x_____x__x_x_ == __xxx_xx_x__xxxx_xxxx.Unlinked))
                {
                    timeRow.Visible = false;
                }

                typesRow.Visible = false;
                tagsRow.Visible = false;
            }

            // Any visibility pass counts as a change, so report type and attachment filter changes
            // both mark the panel modified.
            isModified = true;
            _x__xxx_xx_x_x_xxx_xx__(null, null);
        }
    }
}
