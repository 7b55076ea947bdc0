/*
 * Implements a dialog that collects export settings, previews which items the source object would
 * export, and then runs the export on a background task. Edits to any setting go through
 * OnSettingsChanged, which re-enables the preview button when the settings differ from the last
 * ones seen. A preview fills exportItems off the UI thread and then fills the list and summary
 * back on it. The export reads that same exportItems list, so a preview must have run first. While
 * the export runs, canClose stays false and close requests are refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using Xwt;
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    /// <summary>
    /// Shows the settings form and the progress view in the same place and toggles their Visible
    /// flags, so only one of them is shown at a time while a preview or export is running.
    /// </summary>
    public class ExportArchiveDialog : _xxx_xxx____xxx_x_xxx_xx
    {
        /// <summary>
        /// Caps how many rows a preview adds to the list. Summaries still report the full item
        /// count.
        /// </summary>
        public const int MaxListedItems = 50;

        private _xxxx_x__x_xx___x_xx____ exportSource;

        /// <summary>
        /// Written by the preview's background task and read later by RunExport. It is replaced
        /// with an empty list when the preview throws, so the UI callback can always take its
        /// Count.
        /// </summary>
        private List<_____x_____xxxx_xx_x__x> exportItems;

        private Widget formPanel;

        private Widget progressWidget;

        private TextEntry primaryEntry;

        private TextEntry secondaryEntry;

        private ComboBox formatComboBox;

        private Button previewButton;

        private Label summaryLabel;

        private Label listCaptionLabel;

        private ListView itemsListView;

        private CheckBox firstOptionCheckBox;

        private CheckBox secondOptionCheckBox;

        private ListStore itemsStore;

        /// <summary>
        /// The five format strings are both the combo box entries and the keys RunPreview compares
        /// SelectedText against. Each must match the text added to the combo box, or the preview
        /// throws.
        /// </summary>
        private string formatOption1 = _x_xxxx____xxx_x__x_x__x.GetText(Decode("", "Z\u0016\u0001BÂ"), 0, false);

        private string formatOption2 = _x_xxxx____xxx_x__x_x__x.GetText(Decode("k]U&\u0008>3\u000C\0\u001C\u001F\u001BâíËÿüÈÄÕ\u0097\u0094¯¡\u00A0»\u008B\u009E½\u0099bbbf", "u\u0001)\u008D\t4"), 0, false);

        private string formatOption3 = _x_xxxx____xxx_x__x_x__x.GetText(Decode("", "üáµ)1\u0090§\u008Füç¾"), 0, false);

        private string formatOption4 = _x_xxxx____xxx_x__x_x__x.GetText(Decode("%\u0003\u001F\u001C>èéÆþÒÅÑÔÛ\u0081¥²¶\u008E\u008FÁ³\u0085qiat@DcY^%?;6\u000E\u0014", "×jë5`Ë"), 0, false);

        private string formatOption5 = _x_xxxx____xxx_x__x_x__x.GetText(Decode("\u0008<2\u0007+\u001F\u001C-ãýøúÁÌôÞß©£´ô\u00A0\u009C\u009B\u0097\u009EmiwOSD\\", "dP£õÛ,Éà(§$Ð"), 0, false);

        /// <summary>
        /// Concatenation of all setting values as of the last change event. OnSettingsChanged uses
        /// it to tell a real change from an event that left the values the same.
        /// </summary>
        private string lastSettingsKey = "";

        /// <summary>
        /// Set to false only while an export is running. OnCloseRequested returns it, so the dialog
        /// refuses to close during the background work.
        /// </summary>
        private bool canClose = true;

        /// <summary>
        /// Column keys for itemsStore. nameField and detailField must be the same instances passed
        /// to the ListStore and the TextCellViews, or SetValue and the columns will not line up.
        /// </summary>
        private readonly DataField<string> nameField = new DataField<string>();

        private readonly DataField<string> detailField = new DataField<string>();

        private static readonly ILogger Log = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decode("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8[MEVx.#\u001C0,\u000F\u000B\u0012\u001D;ïìøôÅ", ""));

        public ExportArchiveDialog(_xxxx_x__x_xx___x_xx____ source)
        {
            // BuildLayout must run before AttachEvents, because the handlers subscribe to widgets
            // that only exist once the layout is built. Setting SelectedIndex inside BuildLayout
            // therefore raises no OnSettingsChanged.
            exportSource = source;
            BuildLayout();
            AttachEvents();
        }

        private static string Decode(string text, string key)
        {
            // Only the first four characters of key matter. Their code units are summed, and the
            // cast to char wraps the sum modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % is applied before ^, so each mask is (seed + i*7) % 255, which lies
                // between 0 and 254 and changes only the low eight bits. For example, with seed
                // 100 the character at index 2 is XORed with 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void AttachEvents()
        {
            // All five setting widgets route into the same handler, so any edit to text, format or
            // options can invalidate the current preview.
            primaryEntry.Changed += delegate (object sender, EventArgs e)
            {
                OnSettingsChanged();
            };
            secondaryEntry.Changed += delegate (object sender, EventArgs e)
            {
                OnSettingsChanged();
            };
            formatComboBox.SelectionChanged += delegate (object sender, EventArgs e)
            {
                OnSettingsChanged();
            };
            firstOptionCheckBox.Toggled += delegate (object sender, EventArgs e)
            {
                OnSettingsChanged();
            };
            secondOptionCheckBox.Toggled += delegate (object sender, EventArgs e)
            {
                OnSettingsChanged();
            };
            previewButton.Clicked += delegate (object sender, EventArgs e)
            {
                RunPreview();
            };
        }

        private void RunPreview()
        {
            _xxx____x_xx_xx___x__xxx._x__xx__x_xxx__xxxx__x format;
            // Maps the selected display text back to an export format. Any text not among the five
            // options throws NotImplementedException before any UI state is changed.
            if (formatComboBox.SelectedText == formatOption1)
            {
                format = _xxx____x_xx_xx___x__xxx._x__xx__x_xxx__xxxx__x._________xx_xx__x____x_xxx_x__xxx_;
            }
            else if (formatComboBox.SelectedText == formatOption2)
            {
                format = _xxx____x_xx_xx___x__xxx._x__xx__x_xxx__xxxx__x._________________x_xx_x_x___x;
            }
            else if (formatComboBox.SelectedText == formatOption3)
            {
                format = _xxx____x_xx_xx___x__xxx._x__xx__x_xxx__xxxx__x._____x___x__xxx_;
            }
            else if (formatComboBox.SelectedText == formatOption4)
            {
                format = _xxx____x_xx_xx___x__xxx._x__xx__x_xxx__xxxx__x._________xx___x_xx_x_;
            }
            else if (formatComboBox.SelectedText == formatOption5)
            {
                format = _xxx____x_xx_xx___x__xxx._x__xx__x_xxx__xxxx__x._________x__xx_x_x_xx__x;
            }
            else
            {
                throw new NotImplementedException();
            }
            // Hides the form and shows the progress view. The form comes back in the
            // Application.Invoke callback whether the build succeeded or failed.
            previewButton.Sensitive = false;
            formPanel.Visible = false;
            progressWidget.Visible = true;
            _x__xx_x_xx_x__xx_x__xx progress = _x__xx_x_xx_x__xx_x__xx._xx____xxxxx_x_x__xx(_x_xxxx____xxx_x__x_x__x.GetText(Decode("", "aj¡hXY½L$Å"), 0, false), exportSource.__xxx____x_xx___x_xx_xx_, exportSource.___x__x______x_____xx___.____x__xxxxxxx_xxxxx___x, _x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx._xxxxxx_xx_x_xx_x__x, _xxxx__xxx__x__xxxx_xxxx.___________xxxx_xxx_x_);
            __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(progress);
            // Widget values are read here on the UI thread, because the background delegate below
            // must not touch widgets.
            string primaryText = primaryEntry.Text;
            string secondaryText = secondaryEntry.Text;
            bool firstOption = firstOptionCheckBox.State == CheckBoxState.On;
            bool secondOption = secondOptionCheckBox.State == CheckBoxState.On;
            Task.Run(delegate
            {
                bool failed = false;
                try
                {
                    // Assigns the shared list from the worker thread. It is read only later inside
                    // Application.Invoke, after this assignment has finished.
                    exportItems = exportSource._x_xxx____x_x_x_xx____x(format, primaryText, secondaryText, firstOption, secondOption);
                }
                catch (Exception ex)
                {
                    // A failed build is logged with its message and full exception text. The flag
                    // and an empty list then let the UI step show the failure summary instead of
                    // items.
                    Log.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("mWUX4?;6\u000EG\n\0\u000Eêäö¸ÏÔÈÂÒ§¾\u0096¾°\u0081\u00AD\u009D\u009EPl`{\u007FFI\u0013\u0017a", "ù®S,¦\u0010\u001A") + ex.Message + Decode("\u0088§", "v\u00059ñ") + string.Format("{0}", ex)));
                    failed = true;
                    exportItems = new List<_____x_____xxxx_xx_x__x>();
                }
                // The progress state is set to its finished value and published again before
                // control returns to the UI thread.
                progress._xxxx_x_xxxx_xxxx_x_xx__ = _x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.__________x_xxx_x___xx_xx;
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(progress);
                Application.Invoke(delegate
                {
                    formPanel.Visible = true;
                    progressWidget.Visible = false;
                    int totalCount = exportItems.Count;
                    itemsStore.Clear();
                    List<_____x_____xxxx_xx_x__x> shownItems;
                    // Items whose status differs from the one accepted value count as problems.
                    // When any exist, only the problems are listed, so they are not buried among
                    // normal items.
                    List<_____x_____xxxx_xx_x__x> problemItems = (from candidate in exportItems
                                                                  where candidate._x___x_xx_xx___xx__xxxx != _xxx____x_xx_xx___x__xxx._x_x_x___x_xxxxxx_xx___x._______xx_x_xx_x_x_x__x
                                                                  select candidate).ToList();
                    if (problemItems.Count() > 0)
                    {
                        shownItems = problemItems;
                        listCaptionLabel.Text = _x_xxxx____xxx_x__x_x__x.GetText(Decode("\u0018\u000C\u0002\u0017;ïìÝóíÈÊÑÜ\u0084®¯¹³\u0084Ä´\u008Arh|f", "´^lÞ\u0094\u0081"), 0, false) + Decode("\u00A0", "&zÁ8i»\u0017SÑÔiÕ±Dó");
                    }
                    else
                    {
                        shownItems = exportItems;
                        listCaptionLabel.Text = _x_xxxx____xxx_x__x_x__x.GetText(Decode("¿hfkWs@yWI,&-0\u0018\n\u000B\u001D\u0017\u0018¨ßñè×ÅÄÄ", ""), 0, false) + Decode("\u009E", "~oßÖªynó");
                    }
                    int shownCount = shownItems.Count;
                    int addedRows = 0;
                    string summary;
                    foreach (_____x_____xxxx_xx_x__x item in shownItems)
                    {
                        // Rows are added until MaxListedItems is reached. For example, 120 items
                        // with no problems add 50 rows.
                        int row = itemsStore.AddRow();
                        itemsStore.SetValue(row, nameField, item.__xx_x__xx__xxxxx_xxx_x_);
                        itemsStore.SetValue(row, detailField, item.__xxxxx_x______x__xx_xx_);
                        addedRows++;
                        if (addedRows == MaxListedItems)
                        {
                            break;
                        }
                    }
                    // Three summaries are possible. A clean build reports the total count. A
                    // failed build, which also leaves an empty list, reports the failure.
                    // Otherwise it reports how many problem items there are out of the total. For
                    // example, 3 problems among 120 items gives the shown count 3 and the total
                    // 120.
                    if (!problemItems.Any() && !failed)
                    {
                        summary = _x_xxxx____xxx_x__x_x__x.GetText(Decode("", "dME\u00AD¡úv¬Û¿\u009AÖ¤"), totalCount.ToString(Decode("tq", "ûÉS!\u009D\u000E")));
                    }
                    else if (failed)
                    {
                        summary = _x_xxxx____xxx_x__x_x__x.GetText(Decode("", "\u000B&\u0011ò÷®!\t\u0003Z"), 0, false);
                    }
                    else
                    {
                        summary = _x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), shownCount.ToString(Decode("\n{", ".¥¡Î\u009C")), totalCount.ToString(Decode("\u00ADÚ", "-§\r\u0002_\u0004ÅT§,")));
                    }
                    // Compares the number of shown items, not rows added, with the cap. In the
                    // 120-item clean case, 120 > 50, so the truncation note naming the cap is
                    // appended.
                    if (shownCount > MaxListedItems)
                    {
                        summary = summary + Decode("\"", "") + _x_xxxx____xxx_x__x_x__x.GetText(Decode("ËýõÆèÞÓì\u00A0¼¿»\u0082\u008D«\u009F\u009Cict4gA]EI\t**\n\u0008\u0008\u0019\u001B", ""), MaxListedItems.ToString(Decode("ø\u008D", "ù\u0016|*")));
                    }
                    summaryLabel.Text = summary;
                    // Enabled only after a successful preview with at least one item and no
                    // problems. A failed build gives a total of 0, and a single problem item keeps
                    // it disabled.
                    __xx_xxxx__xx__x_xx_xx_x.Sensitive = (!problemItems.Any() && totalCount > 0);
                    listCaptionLabel.Visible = true;
                    itemsListView.Visible = true;
                });
            });
        }

        private void RunExport()
        {
            // Disables both inherited widgets and blocks closing before the background work
            // starts, so the export cannot be started twice or the dialog dismissed mid-run.
            __xx_xxxx__xx__x_xx_xx_x.Sensitive = false;
            sz.Sensitive = false;
            formPanel.Visible = false;
            progressWidget.Visible = true;
            canClose = false;
            _x__xx_x_xx_x__xx_x__xx progress = _x__xx_x_xx_x__xx_x__xx._xx____xxxxx_x_x__xx(_x_xxxx____xxx_x__x_x__x.GetText(Decode("", "#`\n\u0018©9<¸\u000Cé"), 0, false), exportSource.__xxx____x_xx___x_xx_xx_, exportSource.___x__x______x_____xx___.____x__xxxxxxx_xxxxx___x, _x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx._xxxxxx_xx_x_xx_x__x, _xxxx__xxx__x__xxxx_xxxx.____________x____xxx___x_);
            __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(progress);
            Task.Run(delegate
            {
                bool failed = false;
                try
                {
                    // Exports the list produced by the last preview. The callback runs on whatever
                    // thread the source calls it from, and each value is copied into the progress
                    // object and published again.
                    exportSource._xxx___xx_x___x__xxx_xx_(exportItems, delegate (int value)
                    {
                        progress.__x_xxx_xx__x__xxxx_ = value;
                        __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(progress);
                    });
                }
                catch (Exception ex)
                {
                    Log.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("óÅ§®¢\u00AD\u0089\u0088\u0080Õ\u0098qy{wG\u0007kMY ?%=\u0019\u000F\u0003\u0010:ìíÂòîÉÍÐßáåï", "Õ\u0010|TL\u0092û\u00A0¡") + ex.Message + Decode("Xw", "") + string.Format("{0}", ex)));
                    // The exception is logged here, but the user is told only after the dialog has
                    // closed on the UI thread.
                    failed = true;
                }
                progress._xxxx_x_xxxx_xxxx_x_xx__ = _x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.__________x_xxx_x___xx_xx;
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(progress);
                Application.Invoke(delegate
                {
                    // canClose is reset on the UI thread before Close, so closing is no longer
                    // refused. The dialog closes on both success and failure, and only a failure
                    // shows a message afterwards.
                    canClose = true;
                    Close();
                    if (failed)
                    {
                        __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(_x_xxxx____xxx_x__x_x__x.GetText(Decode("", "±ôêuíÃµ¾÷\u000Cæ"), 0, false), _x_xxxx____xxx_x__x_x__x.GetText(Decode("\"\u0002\u001C\u001DÁéêÇùÓÆÐÛÚ\u0082¤µ·\u008D\u008EÞ²\u0086ehdoKF^t_0+;.", "f\u0007F°©Í¡"), 0, false));
                    }
                });
            });
        }

        protected override bool OnCloseRequested()
        {
            // Returning false keeps the dialog open. canClose is false only between the start of
            // RunExport and its completion callback.
            return canClose;
        }

        private void OnSettingsChanged()
        {
            // Joins every setting into one string with separator characters between them.
            // Comparing this string with lastSettingsKey reveals whether anything actually
            // changed.
            string settingsKey = primaryEntry.Text + Decode("O", "") + secondaryEntry.Text + Decode("§", "w}èýiP+\u00A0Çu!%") + formatComboBox.SelectedIndex + Decode("\u0095", "Ó¶°®°À¼0\u001E#VÍ") + (firstOptionCheckBox.State == CheckBoxState.On) + Decode("á", "±GD`s2\u009A") + (secondOptionCheckBox.State == CheckBoxState.On);
            // An empty primary entry always disables preview, whatever else changed.
            if (primaryEntry.Text.Length == 0)
            {
                previewButton.Sensitive = false;
            }
            else if (settingsKey != lastSettingsKey)
            {
                // A real change enables preview and disables the widget that the preview step
                // enables, so exportItems built from older settings cannot be exported.
                previewButton.Sensitive = true;
                __xx_xxxx__xx__x_xx_xx_x.Sensitive = false;
            }
            // Stored on every call, including the empty-text case. A later call with identical
            // values therefore leaves both buttons unchanged.
            lastSettingsKey = settingsKey;
        }

        private void BuildLayout()
        {
            base.Title = _x_xxxx____xxx_x__x_x__x.GetText(Decode("", "\u001A¬Ì«)\\\t"), 0, false);
            Table table = new Table();
            formPanel = table;
            // The progress view replaces the form in the same VBox slot. It is hidden at first and
            // shown only while a preview or export runs.
            WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.______xxxx__xxxx__ progressView = new WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.______xxxx__xxxx__(exportSource.___x__x______x_____xx___.____x__xxxxxxx_xxxxx___x, exportSource, false, false, 4, null);
            progressView.HeightRequest = 100.0;
            progressWidget = progressView;
            progressWidget.MarginTop = 25.0;
            // The large side margins keep the progress view narrow and centred inside the dialog
            // width.
            progressWidget.MarginLeft = (progressWidget.MarginRight = 200.0);
            progressWidget.Visible = false;
            VBox rootBox = new VBox();
            Content = rootBox;
            rootBox.PackStart(formPanel);
            rootBox.PackStart(progressWidget);
            // Table.Add takes the column and row first, then the row and column spans. Labels go
            // in column 0 and their inputs in column 1.
            table.Add(new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Decode("ÐôÊÏó×¤\u0095«¥°\u0082\u0089\u0094¼ifbz{\rlXV[", "-\u0016ëg¶*óª\u009B"), 0, false) + Decode("º", "\u0001D\u0011*q")), 0, 0, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.End);
            primaryEntry = new _xxx__x___xxxx__x_xxx_x
            {
                WidthRequest = 300.0
            };
            table.Add(primaryEntry, 1, 0, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
            table.Add(new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Decode("\u0088¼²\u0087«\u009F\u009CRb~y}@OuQ^*\"3u0\u000C\0\u001B\u001Fæé", "=gçByS,Â"), 0, false) + Decode("ò", "Ý:z6¨y\\\u0010æ\u0004")), 0, 1, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.End);
            secondaryEntry = new _xxx__x___xxxx__x_xxx_x();
            table.Add(secondaryEntry, 1, 1, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.End);
            table.Add(new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Decode("ÜÈÆË÷Ó\u00A0\u0099·©\u008C\u0086\u008D\u0090¸mj~vG\tg[", "Ôçydà¥©"), 0, false) + Decode("É", "\u009EÁÒÀ;NV½")), 2, 0, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.End);
            formatComboBox = new _x_x_xxxx___xxx__x_xxxx
            {
                WidthRequest = 300.0
            };
            formatComboBox.Items.Add(formatOption1);
            formatComboBox.Items.Add(formatOption2);
            formatComboBox.Items.Add(formatOption3);
            formatComboBox.Items.Add(formatOption4);
            formatComboBox.Items.Add(formatOption5);
            // Selects the first format before any handler is attached. This guarantees
            // SelectedText matches one of the options when RunPreview first runs.
            formatComboBox.SelectedIndex = 0;
            table.Add(formatComboBox, 3, 0, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.End);
            HBox optionsBox = new HBox();
            firstOptionCheckBox = new ____xx_x_x_xx___xx_x_x_x(_x_xxxx____xxx_x__x_x__x.GetText(Decode("×ññÂìÚß\u0090¬\u00A0»¿\u0086\u0089·\u0093ce\u007Fp0lK]U3-\u000C7.\u0001", ""), 0, false));
            firstOptionCheckBox.State = CheckBoxState.Off;
            secondOptionCheckBox = new ____xx_x_x_xx___xx_x_x_x(_x_xxxx____xxx_x__x_x__x.GetText(Decode("", "»\"\u009B@ï\"g1Ï"), 0, false));
            secondOptionCheckBox.State = CheckBoxState.Off;
            optionsBox.PackStart(firstOptionCheckBox);
            optionsBox.PackStart(secondOptionCheckBox);
            table.Add(optionsBox, 3, 1, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.End);
            HBox previewBox = new HBox();
            // Starts disabled. It becomes usable only after OnSettingsChanged sees a non-empty
            // primary entry.
            previewButton = new __xxx_____x___x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Decode("'\u0001\u0001\u0012<êïÀüÐËÏÖÙ\u0087£°´°\u0081Ã¤\u0089f|x}h", "ó÷¢Ò;\u009E\u0003X¨W"), 0, false))
            {
                Sensitive = false
            };
            summaryLabel = new _xxx__xxx__x_xx_xx_x();
            previewBox.PackStart(previewButton);
            previewBox.PackStart(summaryLabel);
            // Spans three columns starting at column 1, row 2, so the preview button and summary
            // sit below the two entries.
            table.Add(previewBox, 1, 2, 1, 3, false, false, WidgetPlacement.Start, WidgetPlacement.Center);
            listCaptionLabel = new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Decode("", "^»\u0094+r¶5®38e"), 0, false) + Decode("\u001A", "\u0095\u0016#Q«×Ðùâ"));
            table.Add(listCaptionLabel, 0, 3, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.End);
            itemsListView = new ListView
            {
                HeightRequest = 180.0
            };
            table.Add(itemsListView, 1, 3, 1, 3, false, false, WidgetPlacement.End, WidgetPlacement.End);
            // The store is created with the same field objects that RunPreview writes and that the
            // two columns display.
            itemsStore = new ListStore(nameField, detailField);
            itemsListView.DataSource = itemsStore;
            itemsListView.Columns.Add(new ListViewColumn(_x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 0, false), new TextCellView(nameField)));
            itemsListView.Columns.Add(new ListViewColumn(_x_xxxx____xxx_x__x_x__x.GetText(Decode("¤\u0080\u009E\u0093¿hiF~REQT[\u0001%26\u000E\u000FA7\u001Bðîà", "À\u0015Ì@>¤"), 0, false), new TextCellView(detailField)));
            // The caption and list stay hidden until the first preview completes and shows them.
            listCaptionLabel.Visible = false;
            itemsListView.Visible = false;
            Label noteLabel = new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Decode("3\u0015íîÐöûôÈÄ×£ªµ\u0093·\u0084\u0080\u009C\u009D,^qepLBT", "\u001E\u00ADÞÊ\u0080í"), 0, false))
            {
                Wrap = WrapMode.Word
            };
            table.Add(noteLabel, 1, 4, 1, 3, false, false, WidgetPlacement.End, WidgetPlacement.End);
            // Registers the handler that starts RunExport. The widget is disabled right after this
            // call, so an export needs a successful preview first.
            _x___x_xxx__x_x_xx___(_x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 0, false), delegate
            {
                RunExport();
            });
            __xx_xxxx__xx__x_xx_xx_x.Sensitive = false;
            __xxx______xxxx_xxxx____();
        }
    }
}
