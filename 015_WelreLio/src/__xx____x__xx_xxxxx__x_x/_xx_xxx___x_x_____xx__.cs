/*
 * A find-and-replace window: the user enters search text and replacement text, picks one of five
 * fields, sets match-case, whole-word and selected-only options, previews the matches, then
 * applies the replacement. BuildLayout must run before AttachHandlers because the handlers
 * subscribe to widgets that BuildLayout creates. RunSearch asks the controller for matches on a
 * background task and fills the results list on the UI thread, and _matches carries those results
 * to ApplyReplace. ApplyReplace hands them to the controller with a progress callback, keeps the
 * window from closing until it finishes, then closes it. OnInputChanged compares a snapshot of the
 * inputs with the previous one, so results that no longer match the inputs cannot be applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio.__xx____x__xx_xxxxx__x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using Xwt;

namespace WelreLio.__xx____x__xx_xxxxx__x_x;



public class _xx_xxx___x_x_____xx__ : _____xxx_xxxxx___xx_xx_
{
    /// <summary>
    /// Caps the number of result rows put in the list. The fill loop in RunSearch stops once this
    /// many rows are added, and the status text gets an extra notice when more matches than this
    /// were meant to be shown.
    /// </summary>
    public const int ____xxx___xxxxxxx___xxxx = 50;

    // Dependency Injection
    private _xxxx__xx_xx___x__x_xxx _controller;

    // memory data, search results
    private List<__xxxxx______xx_x__> _matches;

    // widgets
    private Widget _formTable;
    private Widget _progressWidget = null!;
    private TextEntry _findEntry = null!;
    private TextEntry _replaceEntry = null!;
    private ComboBox _fieldCombo = null!;
    private Button _previewButton = null!;
    private Label _statusLabel = null!;
    private Label _resultsLabel = null!;
    private ListView _resultsList = null!;
    private CheckBox _matchCaseCheck = null!;
    private CheckBox _wholeWordCheck = null!;
    private CheckBox _selectedOnlyCheck = null!;
    private ListStore _resultsStore = null!;

    /// <summary>
    /// The five field labels are matched by text, not by combo index, in RunSearch and in the combo
    /// handler. If two labels were ever equal, the earlier branch would always win.
    /// </summary>
    readonly string _option1Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("¸ocpZLMbRN)-0?%\u0001\u000E\u001A\u0012ã¥ÆñÏÒÉÝÈ\u008D«¼½¬", "óø\u0097zj,0§"), 0, false);
    readonly string _option2Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("\u008C¸¶»§\u0083\u0090©fz}y|Ci]Z.&7y\n\r\u0003\u0006\u001DéüÃ÷ÿÁÇÁ", "îk¸·ú\u0004As¸\u0005ã"), 0, false);
    readonly string _option3Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("°\u0094khRtEzJFQ%(7\u001D\t\u0006\u0002\u001A\u001B\u00ADÆøöôêÌÖÞ®º", ""), 0, false);
    readonly string _option4Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("¶\u009E\u0090bLz\u007FpL@[_&)\u00173\0\u0004\0\u0011SÁóæüÒÉÏÙð¬©°¬¶\u0089\u0083\u0087", "\u00A0\u0093)\u0093Ï"), 0, false);
    readonly string _option5Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "X&ä]Z^\u0016"), 0, false);

    /// <summary>
    /// Holds the input snapshot built by OnInputChanged. It starts empty, so the first real change
    /// always counts as new.
    /// </summary>
    string _lastInputState = "";

    /// <summary>
    /// Returned by OnCloseRequested. It is false only while ApplyReplace's background work is
    /// running.
    /// </summary>
    bool _canClose = true;

    /// <summary>
    /// These two fields are the ListStore columns: the first is bound to the first list column and
    /// the second to the second.
    /// </summary>
    readonly DataField<string> _nameField = new();
    readonly DataField<string> _detailField = new();

    public _xx_xxx___x_x_____xx__(_xxxx__xx_xx___x__x_xxx controller) {
        _controller = controller;

        BuildLayout();

        AttachHandlers();
    }

    /// <summary>
    /// Every input change goes through OnInputChanged. Picking the third field option also greys
    /// out and clears the selected-only box, and any other field re-enables that box only when the
    /// controller's collection is non-empty.
    /// </summary>
    void AttachHandlers() {
        _findEntry.Changed += (_, _) => OnInputChanged();
        _replaceEntry.Changed += (_, _) => OnInputChanged();
        _fieldCombo.SelectionChanged += (_, _) => {
            if (_fieldCombo.SelectedText == _option3Text) {
                _selectedOnlyCheck.Sensitive = false;
                _selectedOnlyCheck.State = CheckBoxState.Off;
            } else {
                _selectedOnlyCheck.Sensitive = _controller.__x_x_x_xxx__xxxxxx_____.Count > 0;
            }
            OnInputChanged();
        };
        _matchCaseCheck.Toggled += (_, _) => OnInputChanged();
        _wholeWordCheck.Toggled += (_, _) => OnInputChanged();
        _selectedOnlyCheck.Toggled += (_, _) => OnInputChanged();
        _previewButton.Clicked += (_, _) => RunSearch();
    }

    /// <summary>
    /// Maps the selected field label to the controller's field value and throws
    /// InvalidOperationException if no label matches. It then swaps the form for the progress
    /// widget and publishes an indeterminate Running task. Preview is only re-enabled later by
    /// OnInputChanged when the inputs change.
    /// </summary>
    void RunSearch()
    {
        _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xxx_x_____x_x_xx field;
        if (_fieldCombo.SelectedText == _option1Text) field = _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xxx_x_____x_x_xx.__xxx_xx_x__xxxxx_xx__;
        else if (_fieldCombo.SelectedText == _option2Text) field = _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xxx_x_____x_x_xx.__x__xxxx_xx___x_xxx;
        else if (_fieldCombo.SelectedText == _option3Text) field = _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xxx_x_____x_x_xx.___x_xx_xx_x___x_xx__x__;
        else if (_fieldCombo.SelectedText == _option4Text) field = _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xxx_x_____x_x_xx.______xx__x___xxx_xxx_;
        else if (_fieldCombo.SelectedText == _option5Text) field = _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xxx_x_____x_x_xx.__xx_xx__xx___x_x____xx;
        else throw new InvalidOperationException();

        _previewButton.Sensitive = false;
        _formTable.Visible = false;
        _progressWidget.Visible = true;

        _xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx searchTask = _xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.____x_x__xx_x_x_xx_x____(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", ""), 0, false), _controller.__xxxxx_x___xx_x____x___, _controller._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx, _xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.Running, _xxxxx_xx____x__xx_x_x_._xxxxx_x_xx_x__x__xx____.Indeterminate);

        __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(searchTask);

        // All widget values are read here on the UI thread, before Task.Run, so the background
        // work only uses these copies.
        string searchText = _findEntry.Text;
        string replaceText = _replaceEntry.Text;
        bool matchCase = _matchCaseCheck.State == CheckBoxState.On;
        bool wholeWord = _wholeWordCheck.State == CheckBoxState.On;
        bool selectedOnly = _selectedOnlyCheck.State == CheckBoxState.On;

        Task.Run(() => {   
            bool failed = false;
            // On failure the error text and the whole exception are logged, and _matches becomes
            // an empty list so the UI callback can still count it.
            try {
                _matches = _controller._____x____xxx_x__x_x_x_x(field, searchText, replaceText, matchCase, wholeWord, selectedOnly);
            } catch (Exception ex) {
                Log.__x___x_xxxxx_xxx___xx__(_xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{Unscramble("Pd@OALV)#t?\u0017\u001B\u0019\u0019\u0019¥Üáÿ×ÁÊÁû\u00AD¥¶\u0098\u008E\u0083¼\u0090\u008Chjq|\0\n\u000E", "ô\u0099X.Õò")}{ex.Message}{Unscramble("\u001D0", "N#Çù+o<\r\u000E¥")}{ex}"));
                failed = true;
                _matches = new List<__xxxxx______xx_x__>();
            }
            // The task is marked Finished and published again on both success and failure, so the
            // progress display ends either way.
            searchTask.____x____x_x___xx__xx___ = _xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.Finished;
            __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(searchTask);

            // Widget updates are marshalled back to the UI thread through Application.Invoke.
            Application.Invoke(() => {
                _formTable.Visible = true;
                _progressWidget.Visible = false;

                int total = _matches.Count;

                _resultsStore.Clear();
                List<__xxxxx______xx_x__> shown;
                // Issues are the matches whose status differs from the one named value. If there
                // are any, only they are listed. For example, 120 matches of which 3 are issues
                // give 3 shown out of a total of 120.
                List<__xxxxx______xx_x__> issues = _matches.Where(match => match.______x__xxx_x____x_x__ != _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_xx___xx____xxx_x__x.__xxxxxx___xxx_x__xxx).ToList();
                bool hasIssues = issues.Count() > 0;

                if (hasIssues) {
                    shown = issues;
                    _resultsLabel.Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("ÙÏÃÐú¬\u00AD\u0082²®\u0089\u008D\u0090\u009FF`q{qB\u0002vH3'=%", "x\"i\u009BÊF+\u0084¨!"), 0, false) + Unscramble("\u00AD", "");
                } else {
                    shown = _matches;
                    _resultsLabel.Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "þVf¼TÜ\""), 0, false) + Unscramble("9", "");
                }
                int shownCount = shown.Count;
                int added = 0;
                // Rows are added until the cap is hit. For example, 70 shown matches produce 50
                // rows.
                foreach(__xxxxx______xx_x__ match in shown) {
                    int row = _resultsStore.AddRow();
                    _resultsStore.SetValue(row, _nameField, match._x__x___x___xxx_xx_x__xx);
                    _resultsStore.SetValue(row, _detailField, match._x_xxx_xxx_xxxxx____xx_x);
                    added++;
                    if (added == ____xxx___xxxxxxx___xxxx) break;                
                }

                string status;

                // There are three cases. With no issues and no failure, only the total is
                // reported. On failure, a fixed message is shown, and since _matches is then
                // empty, hasIssues is false. Otherwise the shown and total counts are reported.
                if (!hasIssues && !failed) {
                    status = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "Pdy\u0015½.<\u0013!$!"), new string[] { total.ToString(Unscramble("á\u0086", "")) });

                } else if (failed) {
                    status = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "ËÒ\u00ADZ×-UÉ"), 0, false);

                } else {
                    status = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("\u008F¹¹º¤\u0082\u0097¨gy|v}@hZ[-'(x\u0018\u0016\u0019\u001D\u000BóÁáàòÇ", ""), new string[] { shownCount.ToString(Unscramble("¶0", "=Ê8¸·\r¹\u0011LüE¥ï")), total.ToString(Unscramble("á\u0086", "Ûâa\u008FD÷à*")) });
                }

                // This compares the full shown count, not the rows added. With 70 shown the notice
                // is added, and with exactly 50 it is not.
                if(shownCount > ____xxx___xxxxxxx___xxxx) {
                    status += Unscramble("\u0001", "ú$\u0084}\u00AD\\Ý¸Bg") + WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("ù¯£°\u009A\u008C\u008D¢\u0092\u008Ejlw~f@Q[Q\"b\u00153\u0013\u001B\u001B;\u001CüØúö×É", "Õ§çZ\u008EÅ\u0007vpy\u000C"), new string[] { ____xxx___xxxxxxx___xxxx.ToString(Unscramble("\u0018m", "\u0014j\u0010ÇâWL9Ö")) });
                }

                _statusLabel.Text = status;

                // Apply is enabled only after a search that found matches with none flagged. A
                // failed search leaves it disabled because its total is 0.
                ______xxxxxxxx___xx___x.Sensitive = !hasIssues && total > 0;

                _resultsLabel.Visible = true;
                _resultsList.Visible = true;

            }, true);

        });
    }

    /// <summary>
    /// Disables both controls, shows the progress widget, and blocks closing before any work
    /// starts. It publishes a determinate task whose progress is updated from the controller's
    /// callback.
    /// </summary>
    void ApplyReplace() {
        ______xxxxxxxx___xx___x.Sensitive = false;
        we.Sensitive = false;
        _formTable.Visible = false;
        _progressWidget.Visible = true;

        _canClose = false;

        _xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx replaceTask = _xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.____x_x__xx_x_x_xx_x____(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "ÀñµÌºyÅÞ\u0099F"), 0, false), _controller.__xxxxx_x___xx_x____x___, _controller._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx, _xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.Running, _xxxxx_xx____x__xx_x_x_._xxxxx_x_xx_x__x__xx____.Determinate);

        __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(replaceTask);

        Task.Run(() =>
        {
            bool failed = false;
            try {
                // Each progress report from the controller is stored on the task and republished,
                // so the display follows the replacement step by step.
                _controller.__xxx_xxxxxxxxxx_xx__x__(_matches, progress =>
                {
                    replaceTask.__x_xxx__xxxxx_x_x_xxxx_ = progress;
                    __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(replaceTask);
                });
            } catch (Exception ex) {
                Log.__x___x_xxxxx_xxx___xx__(_xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{Unscramble("ëÍß¦º¥±°\u0088Í\u0090\u008Eqc\u007F\u007F?cUQX7=5\u00117\u000B\u00082\u0014åÚêæñÅÈ×\u0099íç", "®£\u0004X-Ú")}{ex.Message}{Unscramble("\u0093Î", "Ç¯\u0004BÂ¹yk")}{ex}"));
                failed = true;
            }
            replaceTask.____x____x_x___xx__xx___ = _xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.Finished;
            __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(replaceTask);

            Application.Invoke(() =>
            {
                // Closing is allowed again before base.Close, whether the replacement succeeded or
                // failed. If it failed, an error message built from two localized strings is shown
                // after the window is closed.
                _canClose = true;

                base.Close();
                if (failed) {
                    __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(
                        WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("+\u0007\u000Eìø¿ÝíÔÂÆï«½¼²", "bÒ\u0018!~%%jm\u001Aº¸"), 0, false),
                        WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "j¿\u007FòÜ¶XJ8&¼\u0016ná"), 0, false)
                    );
                }
            }, true);
        });
    }

    /// <summary>
    /// Derives a seed from the sum of the first four key characters, truncated to a char. Each
    /// character of text is XORed with (seed + i * 7) % 255, because % binds tighter than ^. For
    /// example, with seed 250, position 0 uses mask 250 and position 1 uses 257 % 255 = 2. Running
    /// the method again with the same key restores the input.
    /// </summary>
    static string Unscramble(string text, string key) {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);

        char[] chars = text.ToCharArray();

        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i]
                 ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Returning false keeps the window open. This happens while ApplyReplace's work is running.
    /// </summary>
    protected override bool OnCloseRequested()
    {
        return _canClose;
    }

    /// <summary>
    /// Joins all six inputs with separators into one snapshot string. When the find text is
    /// non-empty and the snapshot differs from the last one, preview is enabled and apply is
    /// disabled, so earlier results can't be applied to changed inputs. If the snapshot is
    /// unchanged, neither button is touched.
    /// </summary>
    void OnInputChanged() {

        string inputState = _findEntry.Text +
                Unscramble("Ñ", "1ÃdTèþ\u00A0") +
                _replaceEntry.Text +
                Unscramble("Ê", "") +
                _fieldCombo.SelectedIndex.ToString() +
                Unscramble("i", "\"o¢àBDÕWùü") +
                (_matchCaseCheck.State == CheckBoxState.On).ToString() +
                Unscramble("Ò", "\u0005Öãîë^\u0096f") +
                (_wholeWordCheck.State == CheckBoxState.On).ToString() +
                Unscramble("Æ", "=\u0006;<ø°ì") +
                (_selectedOnlyCheck.State == CheckBoxState.On).ToString()
        ;

        // Empty find text only disables preview and leaves apply as it was. The snapshot is still
        // stored below.
        if (_findEntry.Text.Length == 0) {
            _previewButton.Sensitive = false;
        } else if (inputState != _lastInputState) {
            _previewButton.Sensitive = true;
            ______xxxxxxxx___xx___x.Sensitive = false;
        }

        _lastInputState = inputState;

    }

    /// <summary>
    /// Builds the form as a Table inside a VBox, above the hidden progress widget. Each Add passes
    /// the left column, the top row, the row span and the column span, then the expand flags and
    /// the placements. The apply action is registered near the end.
    /// </summary>
    void BuildLayout() {
        Title = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("¡\u0087\u009B\u0098EevKEWBT_&\u000E893\t\nZ/ëýüò", "\u0091ùpëU4Áq?"), 0, false);

        _formTable = new Table();

        // The progress widget is hidden at first and is swapped with the form table while a search
        // or replacement runs.
        _progressWidget = new ____x__xxx__x__x__x_x__._xx_xxx____xxx__xxx_x__(_controller._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx, _controller, false, false, 4, null) {
            HeightRequest = 100
        };
        _progressWidget.MarginTop = 25;
        _progressWidget.MarginLeft = _progressWidget.MarginRight = 200;
        _progressWidget.Visible = false;

        VBox mainBox = new VBox();

        Content = mainBox;

        mainBox.PackStart(_formTable);
        mainBox.PackStart(_progressWidget);

        ((Table)_formTable).Add(
            new __xx____x__x_x_xx___x_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("x,\"7\u001B\u000F\u000C=\u0013\rèêñüäÎÏÙÓ¤ä\u0097±±\u0082", "z\u00A0¡\u0081Nm"), 0, false) + Unscramble("\u00A0", "\u0083²Ð\u0093m/hß")),
	        0, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill
        );

        _findEntry = new __xxx__x_xx______xxx_x_ {
            WidthRequest = 300
        };

        ((Table)_formTable).Add(
            _findEntry,
	        1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Center
        );

        ((Table)_formTable).Add(
            new __xx____x__x_x_xx___x_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("ÃåýþàÆËäØ´§³º\u0085£\u0087\u0094\u0090kl<KEWBT_&", "ï1\u008AÙ±F&B"), 0, false) + Unscramble("\t", "³x\u009Bk")),
	        0, 1, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill
        );

        _replaceEntry = new __xxx__x_xx______xxx_x_();

        ((Table)_formTable).Add(
            _replaceEntry,
	        1, 1, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill
        );

        ((Table)_formTable).Add(
            new __xx____x__x_x_xx___x_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "£¬yóoAÛGÆ"), 0, false) + Unscramble("\u0002", "B}¶Á,\u0089\u00A0")),
	        2, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill
        );

        _fieldCombo = new ______xx_xx_x____x_x_xxx {
            WidthRequest = 300
        };

        _fieldCombo.Items.Add(_option1Text);
        _fieldCombo.Items.Add(_option2Text);
        _fieldCombo.Items.Add(_option3Text);
        _fieldCombo.Items.Add(_option4Text);
        _fieldCombo.Items.Add(_option5Text);
        // Starting on index 0 means RunSearch finds a matching label at first.
        _fieldCombo.SelectedIndex = 0;

        ((Table)_formTable).Add(
            _fieldCombo,
	        3, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill
        );

        HBox optionsBox = new HBox();

        _matchCaseCheck = new __xx_x_x__x__x_x___xxx_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", ""), 0, false)) {
            State = CheckBoxState.Off
        };

        _wholeWordCheck = new __xx_x_x__x__x_x___xxx_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("ËýõÆèÞÓì\u00A0¼¿»\u0082\u008D«\u009F\u009Cict4sMHSE", ""), 0, false)) {
            State = CheckBoxState.Off
        };

        optionsBox.PackStart(_matchCaseCheck);
        optionsBox.PackStart(_wholeWordCheck);


        ((Table)_formTable).Add(
            optionsBox,
	        3, 1, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill
        );

        HBox selectionBox = new HBox();

        _selectedOnlyCheck = new __xx_x_x__x__x_x___xxx_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "ãÜ=®Ft\u008DÅ}vË¯"), 0, false)) {
            // Enabled at first only when the controller's collection has items. The combo handler
            // recomputes this on each field change.
            Sensitive = _controller.__x_x_x_xxx__xxxxxx_____.Count > 0,
            State = CheckBoxState.Off
        };

        selectionBox.PackStart(_selectedOnlyCheck);

        ((Table)_formTable).Add(
            selectionBox,
	        3, 2, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill
        );


        HBox previewBox = new HBox();

        // Preview stays disabled until OnInputChanged sees non-empty find text.
        _previewButton = new ___xx__x_xxx_xx_x_x_xx_x(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("³\u0095joSwDuKEP\")4\u001C6\u0007\u0001\u001B\u001C¬ÙâòèÌÉÄ", "I«f\u009A"), 0, false)) {
            Sensitive = false
        };

        _statusLabel = new __xx____x__x_x_xx___x_();

        previewBox.PackStart(_previewButton);
        previewBox.PackStart(_statusLabel);


        ((Table)_formTable).Add(
            previewBox,
	        1, 2, 1, 2, false, false, WidgetPlacement.Start, WidgetPlacement.Center
        );

        _resultsLabel = new __xx____x__x_x_xx___x_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("¾iijTrGxTHS'.1\u001F\u000B\u0008\u001C\u0018\u0019«ÞöéÔÄÛÅ", "3nÎ\u0088§ø\u0017Èô"), 0, false) + Unscramble("x", "À\u0094-¿u(é°"));

        ((Table)_formTable).Add(
            _resultsLabel,
	        0, 3, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill
        );

        _resultsList = new ListView {
            HeightRequest = 180
        };

        ((Table)_formTable).Add(
            _resultsList,
	        1, 3, 1, 3, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill
        );

        // The store holds the two columns, and the list view shows them as text cells.
        _resultsStore = new ListStore(
            _nameField, _detailField
        );

        _resultsList.DataSource = _resultsStore;

        _resultsList.Columns.Add(
            new ListViewColumn(
                WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "lsZj2[Ò2êy"), 0, false),
                new TextCellView(_nameField)
            )
        );

        _resultsList.Columns.Add(
            new ListViewColumn(
                WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "1$=&"), 0, false),
                new TextCellView(_detailField)
            )
        );

        // The results label and list stay hidden until the first search completes.
        _resultsLabel.Visible = false;
        _resultsList.Visible = false;

        Label infoLabel = new __xx____x__x_x_xx___x_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", ""), 0, false)) {
            Wrap = WrapMode.Word
        };
        
        ((Table)_formTable).Add(
            infoLabel,
	        1, 4, 1, 3, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill
        );

        // Registers a localized action whose callback runs ApplyReplace. The control disabled just
        // below is enabled only by RunSearch.
        ____xxxx_____xx_xx__x__x(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "æFÈ²é5"), 0, false), () => ApplyReplace());

        ______xxxxxxxx___xx___x.Sensitive = false;

        __xx_______xx_xx__xx_x__();

    }

    /// <summary>
    /// A shared logger used by the catch blocks in RunSearch and ApplyReplace.
    /// </summary>
    static readonly _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Log = _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(Unscramble("\u0081´\u0086¨\u0083\u0099ii QyPAEWOh\u000B=5\u0006(\u001E\u0013,àüÿûÂÍëßÜ¨¤µ", "\u0080Jþ\u000C¡{æ{\u008FØ"));

}
