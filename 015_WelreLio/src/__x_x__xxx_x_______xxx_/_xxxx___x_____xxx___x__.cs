/*
 * Dialog that takes a source, a parameter, one of five formats and two options. It scans them
 * through the importer on a background task, lists what it finds and can then import the results.
 * Every input event goes to OnInputChanged, which enables scanning again when the combined input
 * state changes and disables the import control, so this code enables import only from a scan
 * result. Scan and Import both replace the form with the progress widget and report through a
 * progress task. Each runs the importer off the UI thread and returns to it with
 * Application.Invoke. Scan fills _matches and Import consumes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;

namespace WelreLio.__x_x__xxx_x_______xxx_
{

    public class _xxxx___x_____xxx___x__ : __x__xx_x__xxx_x__xxx
    {
        /// <summary>
        /// Importer passed in through the constructor and used for scanning, importing and building
        /// the progress widget; BuildUi reads it, so it must be assigned before BuildUi runs.
        /// </summary>
        private WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x _importer;

        /// <summary>
        /// Result of the latest scan, written on a background thread and then read on the UI thread
        /// to fill the list; Import hands this same list to the importer. After a failed scan it is
        /// replaced by an empty list rather than left as it was.
        /// </summary>
        private List<WelreLio._x__x__xx_______xxxxx__x.___x___xxxx_xx_xxxx__x_> _matches;
        /// <summary>
        /// _formWidget and _progressWidget share one VBox, and Scan and Import switch their Visible
        /// flags so that only one of them shows at a time.
        /// </summary>
        private Widget _formWidget;
        private Widget _progressWidget;
        private TextEntry _sourceEntry;
        private TextEntry _parameterEntry;
        private ComboBox _formatCombo;
        private Button _scanButton;
        private Label _statusLabel;
        private Label _matchesLabel;
        private ListView _matchesList;
        private CheckBox _firstOption;
        private CheckBox _secondOption;
        private ListStore _matchesStore;
        /// <summary>
        /// These five texts fill the format combo, and Scan maps the selected text back to a format
        /// by string equality. They must therefore be distinct, and the combo must hold exactly
        /// these fields.
        /// </summary>
        private string _formatOption1 = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("RrLMqYZ\u0017)#6\0\u000B\n2\u0014åçýþ\u008EóÆÚÉ¤¢¥\u0096¾\u008B\u0088\u0087", ""), 0, false);
        private string _formatOption2 = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u008D»·\u0084¦\u0080\u0091®a{~xCBj\\]/%6v\u000B\u000E\u0002\u0001\u001CêýÜöüÀÀÀ", ""), 0, false);
        private string _formatOption3 = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("'\u0001\u0001\u0012<êïÀüÐËÏÖÙ\u0087£°´°\u0081Ã¸\u0092ma]y}CAG", ""), 0, false);
        private string _formatOption4 = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u001C\u0008\u0006\u000B7\u0013àÙ÷éÌÆÍÐøª«½·¸È¨\u008C\u008Ffx\u007FysjBWZ6 ?9-", ""), 0, false);
        private string _formatOption5 = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("ÂâüýáÉÊçÙ³¦°»º¢\u0084\u0095\u0097lm?YkRLWS'-\u0005%2\u0016", ""), 0, false);

        /// <summary>
        /// Snapshot of all inputs joined into one string by OnInputChanged; it starts empty, so the
        /// first edit that leaves a non-empty source counts as a change.
        /// </summary>
        private string _lastInputState = "";
        private readonly DataField<string> _nameField = new DataField<string>();
        private readonly DataField<string> _detailField = new DataField<string>();
        /// <summary>
        /// Cleared while an import runs so OnCloseRequested refuses to close the dialog, and set
        /// again on the UI thread once the import ends.
        /// </summary>
        private bool _canClose = true;

        /// <summary>
        /// Largest number of rows the scan result adds to the list, and the threshold above which a
        /// note about the cap is added to the status text.
        /// </summary>
        public const int _x____xx_x___xxxxx_x_ = 50;

        public _xxxx___x_____xxx___x__(WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x importer)
        {
            // BuildUi reads the importer while building the progress widget, so this assignment
            // has to come first. Handlers are attached only after the widgets exist, and setting
            // the combo's initial index in BuildUi therefore does not call OnInputChanged.
            _importer = importer;
            BuildUi();
            AttachEvents();
        }

        /// <summary>
        /// Each input change goes through OnInputChanged, and only the scan button starts a scan;
        /// the import action is wired in BuildUi instead.
        /// </summary>
        private void AttachEvents() {
            _sourceEntry.Changed += (sender, e) => {
                
                OnInputChanged();
            };

            _parameterEntry.Changed += (sender, e) => {
                
                OnInputChanged();
            };

            _formatCombo.SelectionChanged += (sender, e) => {
                
                OnInputChanged();
            };

            _firstOption.Toggled += (sender, e) => {
                
                OnInputChanged();
            };

            _secondOption.Toggled += (sender, e) => {
                
                OnInputChanged();
            };

            _scanButton.Clicked += (sender, e) => {
                
                Scan();
            };
        }

        /// <summary>
        /// Runs a scan with the current inputs and shows the result on the UI thread. Nothing here
        /// enables the scan button again, so after a scan the inputs must change before another
        /// scan is possible.
        /// </summary>
        private void Scan()
        {
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__xxxx_x__xx_xx_xx_xx format;
            // A combo text that matches none of the five options throws before any widget is
            // changed, so the form stays visible.
            if (_formatCombo.SelectedText == _formatOption1)
            {
                format = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__xxxx_x__xx_xx_xx_xx.CSV;
            }
            else if (_formatCombo.SelectedText == _formatOption2)
            {
                format = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__xxxx_x__xx_xx_xx_xx.__x_____xx_x;
            }
            else if (_formatCombo.SelectedText == _formatOption3)
            {
                format = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__xxxx_x__xx_xx_xx_xx.x;
            }
            else if (_formatCombo.SelectedText == _formatOption4)
            {
                format = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__xxxx_x__xx_xx_xx_xx._x___;
            }
            else if (_formatCombo.SelectedText == _formatOption5)
            {
                format = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__xxxx_x__xx_xx_xx_xx._xx_;
            }
            else
            {
                throw new NotImplementedException();
            }

            // Disables scanning and replaces the form with the progress widget until the
            // background work reports back.
            _scanButton.Sensitive = false;
            _formWidget.Visible = false;
            _progressWidget.Visible = true;

            // Progress task starts in the Busy and Indeterminate states because a scan gives no
            // count to report.
            var progressTask = WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x._xxx________x_x_xx_xxx(
                WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "ÃÓSÀáÛê\u001AÏV"), 0, false),
                _importer._x_xx______xx_x_x_xxxx_,
                _importer._xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x,
                WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.Busy,
                WelreLio._x__x__xx_______xxxxx__x.__xx____x_xxxx__x_xxx___.Indeterminate);

            // The same call runs again once the state turns to NotBusy, so each state change of
            // the task is passed on.
            _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(progressTask);

            // Widget values are read here on the UI thread so the background lambda works only on
            // these copies.
            var source = _sourceEntry.Text;
            var parameter = _parameterEntry.Text;
            var firstOption = _firstOption.State == CheckBoxState.On;
            var secondOption = _secondOption.State == CheckBoxState.On;

            Task.Run(() =>
            {
                bool failed = false;
                try
                {
                    // The importer call runs on a thread-pool thread and its result replaces
                    // _matches.
                    _matches = _importer._____xxxxxxxxx___x___x_x(format,
                    source, parameter, firstOption, secondOption);
                }
                catch (Exception ex)
                {
                    // On failure the message and the full exception text are logged, and the empty
                    // list that follows makes the later status path report the failure.
                    Logger._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                        DecodeString("", "\u0010\u000BN3sº;ÜdzÌÚ&\u009C9") + ex.Message + DecodeString("\u0097Ê", "") + string.Format("{0}", ex), Array.Empty<object>()), 103);
                    failed = true;
                    _matches = new List<WelreLio._x__x__xx_______xxxxx__x.___x___xxxx_xx_xxxx__x_>();
                }

                progressTask._x____x__xxxx_xx_xx_xxx = WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.NotBusy;
                _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(progressTask);
                // Widget updates must run on the UI thread, so the rest of the display logic is
                // queued here.
                Xwt.Application.Invoke(() => {
                    _formWidget.Visible = true;
                    _progressWidget.Visible = false;

                    var total = _matches.Count;
                    _matchesStore.Clear();
                    List<_x__x__xx_______xxxxx__x.___x___xxxx_xx_xxxx__x_> shownMatches;
                    // Matches whose state is anything but Same. When at least one exists, the list
                    // shows only those, and the import control stays disabled further down.
                    var existing =
                        _matches.Where(match => match.___x_x___xx__x__xx_x_xx_ != WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_xxxx_x_x____x__xx_x.Same).ToList();
                    var hasExisting = existing.Count() > 0;
                    if (hasExisting)
                    {
                        shownMatches = existing;
                        _matchesLabel.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "\u0006G.W\u001BáaÕÎ"), 0, false) + DecodeString("¦", "");
                    }
                    else
                    {
                        shownMatches = _matches;
                        // When every match is Same, or there are none, the full list is shown
                        // under a different heading.
                        _matchesLabel.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "Â\u0095¸$\u00971"), 0, false) + DecodeString("\u0098", "u\u0080Äç");
                    }
                    var shownCount = shownMatches.Count;
                    var added = 0;

                    // Adds at most _x____xx_x___xxxxx_x_ rows. With 120 shown matches, the loop
                    // stops when added reaches 50, while shownCount stays 120.
                    foreach (var match in shownMatches)
                    {
                        var row = _matchesStore.AddRow();
                        _matchesStore.SetValue<string>(row, _nameField, match._xx__xx_x_xx__xx_xxxx);
                        _matchesStore.SetValue<string>(row, _detailField, match._xx____x___xxx_x_x___x_);
                        added++;

                        if (added == _x____xx_x___xxxxx_x_)
                        {
                            break;
                        }
                    }

                    string status;
                    // Three cases: no error and nothing differing shows the total, a failed scan
                    // shows an error text, and differing matches show shown and total counts.
                    // After a failure _matches is empty, so hasExisting is false and the second
                    // branch is taken.
                    if (hasExisting == false && failed == false)
                    {
                        status = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u00AD\u009B\u0097eIarOA[^X#\"\n<=\u000F\u0005\u0016V2çù÷óÇÚöØË«¨", "<îøÇEÏN\u0089\\©p+÷Y1Û")
                            , total.ToString(DecodeString("\u0017P", "")));
                    }
                    else
                   if (failed == true)
                    {
                        status = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "«2/ú\u001B_\u009Cý±¹¢"), 0, false);
                    }
                    else
                    {
                        status = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u008E¦¸¹¥\u0085\u0096«dxcw~Ao[X,(){\u0019\u0011\u0018\u001E\n\u000CÀâáõÆ", ""), shownCount.ToString(DecodeString("qv", " ÷³s«ªÁ\t")), total.ToString(DecodeString("\u000B|", "TlY+Y#\u000C\rä\u0013")));
                    }

                    var limitNote = "";
                    // Compares the count before the cap is applied, so 120 shown matches add the
                    // note while exactly 50 do not.
                    if (shownCount > _x____xx_x___xxxxx_x_)
                    {
                        limitNote = DecodeString("H", "Ê6îx}ùð½") + WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u0005#?<\u001E\u0008\t&\u001EòåñôûáÅÒÖ®¯á\u0090´\u0096\u0098\u0086´`p\\~rSE", ""), _x____xx_x___xxxxx_x_.ToString(DecodeString(")^", "Åt©\u0083YÅRÕ")));
                    }

                    _statusLabel.Text = status + limitNote;
                    // Import becomes possible only when the scan found matches and none of them
                    // differs from Same; a failed scan gives total 0 and keeps it disabled.
                    __xx__x__xx____xx__xxx.Sensitive = !hasExisting && total > 0;
                    _matchesLabel.Visible = true;
                    _matchesList.Visible = true;

                }, true);
            });
        }

        /// <summary>
        /// Imports the matches from the last scan. It disables the controls and blocks closing
        /// while the importer works on a background task, then closes the dialog.
        /// </summary>
        private void Import() {
            __xx__x__xx____xx__xxx.Sensitive = false;
            sy.Sensitive = false;
            _formWidget.Visible = false;
            _progressWidget.Visible = true;
            // From here until the UI callback, OnCloseRequested returns false.
            _canClose = false;

            // This task is Determinate because the importer reports progress values through the
            // callback below.
            var progressTask = WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x._xxx________x_x_xx_xxx(
                WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u0019\u000F\u0003\u0010:ìíÂòîÉÍÐß\u0085¡®º²\u0083Å\u00A0\u009CqdnutJL", "ElDi\u000CS:\u0003Ð|"), 0, false),
                _importer._x_xx______xx_x_x_xxxx_,
                _importer._xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x,
                WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.Busy,
                WelreLio._x__x__xx_______xxxxx__x.__xx____x_xxxx__x_xxx___.Determinate);

            _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(progressTask);

            Task.Run(() =>
            {
                bool failed = false;
                try
                {
                    _importer._xx___x_xx_x_xx_xxx_x__
                        (_matches, (progress =>
                        {
                            // The callback runs on the importer's thread; each value is stored on
                            // the task and passed on at once through the same call used for state
                            // changes.
                            progressTask._xxxxxxx_x__xxxxx_x_____ = progress;
                            _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(progressTask);
                        }));
                }
                catch (Exception ex)
                {
                    // The failure is logged and only recorded in failed, so the dialog still
                    // closes and the message is shown afterwards.
                    Logger._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                        DecodeString("\u0017!\u0003\u0002\u001E\u0001\u0015ìä±üêÔÄÚÜâ\u008C¨²½\u0090\u0098\u0096¼kgtVpA~VJ-),3}IK", "") + ex.Message + DecodeString("Fe", "") + string.Format("{0}", ex), Array.Empty<object>()), 180);
                    failed = true;
                }

                progressTask._x____x__xxxx_xx_xx_xxx = WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.NotBusy;
                _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(progressTask);
                Xwt.Application.Invoke(() =>
                {
                    // The flag is restored before Close so that the close check no longer blocks.
                    _canClose = true;
                    Close();

                    // The error message is shown after the dialog has closed, and only when the
                    // importer threw.
                    if (failed)
                    {
                        _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "\u0008\u00A0IB\u0008ß"), 0, false),
                        WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "êø«\u001C¦{\u001FJm#ù."), 0, false));
                    }
                }, true);
            });
        }

        /// <summary>
        /// Answers close requests with the flag Import sets, so the dialog cannot be closed while
        /// an import runs.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            return _canClose;
        }

        /// <summary>
        /// Compares a joined snapshot of every input with the previous one. An empty source always
        /// disables scanning. Any other change enables scanning and disables the import control, so
        /// scan results from older inputs cannot be imported. The snapshot is stored in every case.
        /// </summary>
        private void OnInputChanged() {
            string val = _sourceEntry.Text + DecodeString("â", "") + _parameterEntry.Text + DecodeString("t", "¶M\u0095nÈS\u000BÁ¼") +
                _formatCombo.SelectedIndex.ToString() + DecodeString("\u008E", "") + (_firstOption.State == CheckBoxState.On).ToString() + DecodeString("Ê", "") +
                (_secondOption.State == CheckBoxState.On).ToString();
            if (_sourceEntry.Text.Length == 0)
            {
                _scanButton.Sensitive = false;
            }
            else if (val != _lastInputState)
            {
                _scanButton.Sensitive = true;

                __xx__x__xx____xx__xxx.Sensitive = false;
            }
            // Stored even when the source is empty, so refilling the source with the same text
            // still counts as a change.
            _lastInputState = val;
        }

        /// <summary>
        /// Lays the form out as a table and places the progress widget, hidden, below it in one
        /// VBox. It also creates the match list bound to a two-field store and registers Import as
        /// the callback of the final action.
        /// </summary>
        private void BuildUi() {
            Title = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("2\u0012ìíÑùú÷ÉÃÖ\u00A0«ª\u0092´\u0085\u0087\u009D\u009E/\\fbqA", "#Zá\u0015\u000EÓ¥¦Ë"), 0, false);
            var table = new Table();
            _formWidget = table;

            // The progress widget is built from the same importer members as the progress tasks
            // and starts hidden until Scan or Import shows it.
            _progressWidget = new WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__.__x_x_x__x_xx_xx_x_xxxxx(_importer._xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x,
                            _importer)
            {
                HeightRequest = 100,
                MarginTop = 25
                ,
                MarginLeft = 200
                ,
                MarginRight = 200,
                Visible = false
            };

            var vBox = new VBox();
            Content = vBox;
            vBox.PackStart(_formWidget);
            vBox.PackStart(_progressWidget);

            // Table.Add takes the column first, then the row; labels sit in column 0 and their
            // inputs in column 1.
            table.Add(new _x_xx___xxx___xx__xx_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("cE]^\0&+\u00048\u0014\u0007\u0013\u001AåÃçôðÌÍ\u009FþÖ¨©", ""), 0, false) + DecodeString("e", "\u0096>r\u0018b")), 0, 0);
            _sourceEntry = new _xx_xx____x__xxxx_x__() { WidthRequest = 300 };
            table.Add(_sourceEntry, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Center);

            table.Add(new _x_xx___xxx___xx__xx_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "v\u00A0Üßá\u0003uÞ\u0096'iÌ'r\u0012è\u0004êkÒ{"), 0, false) + DecodeString("ô", "")), 0, 1);
            _parameterEntry = new _xx_xx____x__xxxx_x__();
            table.Add(_parameterEntry, 1, 1);

            table.Add(new _x_xx___xxx___xx__xx_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "jh¯W<Ü#2ø"), 0, false)
                        + DecodeString("ª", "Dµç®Ô\u009D¼K&¸ë\u0088")), 2, 0);

            _formatCombo = new _xxx_x_xxxxx____x_____xx { WidthRequest = 300 };
            _formatCombo.Items.Add(_formatOption1);
            _formatCombo.Items.Add(_formatOption2);
            _formatCombo.Items.Add(_formatOption3);
            _formatCombo.Items.Add(_formatOption4);
            _formatCombo.Items.Add(_formatOption5);
            // Selects the first format so SelectedText always matches one of the option fields
            // that Scan compares against.
            _formatCombo.SelectedIndex = 0;
            table.Add(_formatCombo, 3, 0);

            var hBox = new HBox();
            _firstOption = new __xxx__x___xxxxxx__x_x_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", ""), 0, false)
            ) { State = CheckBoxState.Off };
            _secondOption = new __xxx__x___xxxxxx__x_x_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("2\u0012ìíÑùú÷ÉÃÖ\u00A0«ª\u0092´\u0085\u0087\u009D\u009E/Zjqx\\", ""), 0, false))
            { State = CheckBoxState.Off };

            hBox.PackStart(_firstOption);
            hBox.PackStart(_secondOption);

            table.Add(hBox, 3, 1);

            var buttonRow = new HBox();
            buttonRow.PackStart(
                _scanButton = new ____xx_xxxxxx_____xxxxx(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("Fn`q]MNc]O*,7>&\0\u0011\u001B\u0011â¢ÃèÄÞÆÓÊ", "¦\u0083àôF\u008E#"), 0, false))
                {
                    // Scanning starts disabled, and only OnInputChanged enables it, once the
                    // source is not empty.
                    Sensitive = false
                }
            );
            buttonRow.PackStart(
                _statusLabel = new _x_xx___xxx___xx__xx_x()
            );
            table.Add(buttonRow, 1, 2, 1, 3, false, false, WidgetPlacement.Start, WidgetPlacement.Center);

            _matchesLabel = new _x_xx___xxx___xx__xx_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("¸ocpZLMbRN)-0?%\u0001\u000E\u001A\u0012ã¥ÀüÓÒÂÁÏ", "\u000BÔ þ?"), 0, false) + DecodeString("Ë", "íàó/\u0095,"));
            table.Add(_matchesLabel, 0, 3);

            _matchesList = new ListView() { HeightRequest = 180 };
            table.Add(_matchesList, 1, 3, 1, 3);

            // The store has the same two fields the columns below display, and Scan fills them row
            // by row.
            _matchesStore = new ListStore(_nameField, _detailField);
            _matchesList.DataSource = _matchesStore;
            _matchesList.Columns.Add(new ListViewColumn(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("¸ocpZLMbRN)-0?%\u0001\u000E\u001A\u0012ã¥ÐüÆÈÜÐ", "ú4êä\u0089k"), 0, false)
                , new TextCellView(_nameField))
            );
            _matchesList.Columns.Add(new ListViewColumn(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("D`~s_KHa_1$.58 \u0002\u0013\u0015ïà\u00A0Ôú×ÏÃ", "óÍ\u001B%'\u0099â,×ÅÜR"), 0, false)
                , new TextCellView(_detailField))
            );
            // The heading and list stay hidden until the first scan result arrives on the UI
            // thread.
            _matchesLabel.Visible = false;
            _matchesList.Visible = false;

            var hintLabel = new _x_xx___xxx___xx__xx_x(
                WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u00AD\u009B\u0097eIarOA[^X#\"\n<=\u000F\u0005\u0016V(çÿúòÌÎ", ""), 0, false)
                )
            {
                Wrap = WrapMode.Word
            };
            table.Add(hintLabel, 1, 4, 1, 3);

            // Registers Import as the action for this text; the import control is then disabled
            // until a suitable scan result enables it.
            _x_xx_xx__x_x_____xx_(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("¸ocpZLMbRN)-0?%\u0001\u000E\u001A\u0012ã¥ÀüÐËÏÖÙ", "º÷\u00148y2\u000B\u0019ôÑDï"), 0, false), () =>
                {
                    Import();
                }
            );

            __xx__x__xx____xx__xxx.Sensitive = false;
            ____xxxxx____x_xxxx_x_x();
        }
        /// <summary>
        /// Sums the first four characters of key into a seed (wrapping as a char) and XORs each
        /// character of text with (seed + i*7) mod 255. With a seed of 400 and i = 2 the mask is
        /// 414 mod 255 = 159. Applying the same mask again restores the character.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var cs = text.ToCharArray();
            for (var i = 0; i < cs.Length; i++)
            {
                cs[i] = (char)(cs[i] ^ ((seed + i * 7) % 255));
            }
            return new string(cs);
        }
        /// <summary>
        /// Shared by both catch blocks, which log through it with the number arguments 103 and 180.
        /// </summary>
        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Logger =
            WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(DecodeString("(ëïÓêþÏÃ\u009Aÿ§º»£±\u0095Âµ\u0093lmQyzwICV +*\u00124\u0005\u0007\u001D\u001E", "e4Î\u0014õ\u0011Ý4"));

    }
}
