/*
 * Implements a dialog for editing a recurrence (frequency, interval, weekdays, monthly mode, start
 * date and end condition) and hands the result to a callback when the dialog is disposed. The
 * constructor stores the incoming recurrence, builds every control once, copies the recurrence
 * into the controls, and only then sets `_initialized` and lays out. After that, every control
 * event rebuilds `_recurrence` from scratch out of the current control state and refreshes the
 * summary text. Frequency and end-mode changes also rebuild the table rows and resize the panel.
 * Unless the cancel method was called first, `Dispose` passes the last rebuilt recurrence to the
 * `onClosed` callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xwt.Backends;
using Xwt.Drawing;
using Xwt;

using WelreLio;
using WelreLio.Desktop.Ux;
using WelreLio.Design;


namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class _xx____x_x___x_x_______x : ___x__xx__x__x____xxxxx_, CancellableDialog
    {
        //  Constants
        const int PanelWidth = 370;
        /// <summary>
        /// Base panel height, used for Daily and Yearly. Weekly and Monthly add one extra row to
        /// it, and Never replaces it.
        /// </summary>
        const int PanelHeight = 225;
        /// <summary>
        /// Panel height when frequency is Never, where only the frequency and summary rows are
        /// shown.
        /// </summary>
        const int NeverHeight = 95;
        /// <summary>
        /// Added to the height for the weekday row (Weekly) or the monthly-mode row (Monthly); for
        /// example, 225 + 25 = 250.
        /// </summary>
        const int ExtraRowHeight = 25;
        /// <summary>
        /// Count shown in the count entry when the loaded recurrence does not end after a count.
        /// </summary>
        const int DefaultCount = 5;
        /// <summary>
        /// Subtracted from the computed height on Windows only; for example, Weekly gives 250 - 20
        /// = 230, and Never gives 95 - 20 = 75.
        /// </summary>
        const int HeightReduction = 20;

        /// <summary>
        /// Stays false while the constructor builds and loads the controls. Control events fired by
        /// that loading then return early instead of overwriting `_recurrence` with half-loaded
        /// control state.
        /// </summary>
        bool _initialized;

        /// <summary>
        /// Rebuilt by `UpdateLayout` on every frequency or end-mode change, so only the rows that
        /// apply to the current frequency are present.
        /// </summary>
        Table _table;

        Label _repeatLabel;

        Label _everyLabel;
        Label _startLabel;

        Label _endLabel;

        Label _weekDaysLabel;

        Label _monthlyLabel;

        Label _summaryLabel;

        /// <summary>
        /// Supplies the recurrence start date. Also used as the reference date for the summary and
        /// for the monthly weekday position.
        /// </summary>
        _xxx___x__x__xxx_x_xx_x_ _startDatePicker;

        Label _summaryText;

        ComboBox _frequencyCombo;
        ComboBox _intervalCombo;

        Label _intervalUnitLabel;

        HBox _intervalBox;

        RadioButtonGroup _endGroup;
        RadioButton _endNeverRadio;
        RadioButton _endAfterCountRadio;
        RadioButton _endOnDateRadio;

        TextEntry _countEntry;

        _xxx___x__x__xxx_x_xx_x_ _endDatePicker;

        /// <summary>
        /// Holds only the table; nothing else in this class adds to or reads this list.
        /// </summary>
        List<Widget> _widgets = new List<Widget>();

        VBox _endBox;
        HBox _weekDaysBox;
        HBox _monthlyBox;

        RadioButtonGroup _monthlyGroup;
        RadioButton _monthlyByDateRadio;
        RadioButton _monthlyByWeekdayRadio;

        /// <summary>
        /// Maps each weekday to its check box. `UpdateRecurrence` reads the checked days from it
        /// and `LoadFromRecurrence` sets their states.
        /// </summary>
        Dictionary<DayOfWeek, CheckBox> _dayCheckBoxes = new Dictionary<DayOfWeek, CheckBox>();

        /// <summary>
        /// Set by the cancel method; when true, `Dispose` skips the `onClosed` callback.
        /// </summary>
        bool _cancelled;
        Action<___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_._x_x__x__xx_x_xxx_xx_xx_> _onClosed;

        /// <summary>
        /// Starts as the recurrence passed in. Once initialized, every `UpdateRecurrence` call
        /// replaces it with a new object, so the instance passed to `onClosed` is not the one given
        /// to the constructor.
        /// </summary>
        ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_._x_x__x__xx_x_xxx_xx_xx_ _recurrence;

        /// <summary>
        /// Order matters: the controls must exist before `LoadFromRecurrence` writes into them, and
        /// `_initialized` must be set before `UpdateLayout`, or the layout call would return
        /// immediately.
        /// </summary>
        public _xx____x_x___x_x_______x(Widget owner, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_._x_x__x__xx_x_xxx_xx_xx_ recurrence, Action<___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_._x_x__x__xx_x_xxx_xx_xx_> onClosed)
            : base(owner)
        {

            _recurrence = recurrence;

            _onClosed = onClosed;

            BuildControls();
            LoadFromRecurrence();

            _initialized = true;

            UpdateLayout();
        }

        /// <summary>
        /// Creates all widgets and wires their events but adds no rows to the table; `UpdateLayout`
        /// decides which rows appear.
        /// </summary>
        void BuildControls()
        {

            Width = PanelWidth;
            Height = PanelHeight;

            Padding = 0;


            _table = new Table {Margin = 10};
            _widgets.Add(_table);
            // Only the table goes into the content box; the other widgets are placed in table
            // cells later.
            Content = new VBox {Margin = 10}.PackStart(_table);

            // Each visible text is produced by `DecodeText` and then passed to `GetText`. Some
            // labels append a second decoded fragment.
            _repeatLabel = new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "O\u008C>³Ìö¼\u009A"), 0, false) + DecodeText("v", "þ\\è\u0008cVë\u009B"));  _repeatLabel.Font = _repeatLabel.Font.WithWeight(FontWeight.Bold);

            _frequencyCombo = new _xxxxxx__x__x__xxxxxxx__();
            // Each combo item pairs a frequency value with its display text, so `SelectedItem` can
            // be cast straight back to the frequency type in `UpdateRecurrence`.
            _frequencyCombo.Items.Add(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Never, ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("n(%*:4\n\u000E\\+åäûçîÆÄÒÝ\u0091\u0088¨¢¾\u0090", ""), 0, false));
            _frequencyCombo.Items.Add(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Daily, ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "\tp·\u0017hGCÈÈK\u0096úÓ¯"), 0, false));
            _frequencyCombo.Items.Add(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Weekly, ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "¬{q@¸©²\t"), 0, false));
            _frequencyCombo.Items.Add(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Monthly, ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "7\u0096*ÈÄ\ré¯÷¥\u008Dª\u0099"), 0, false));
            _frequencyCombo.Items.Add(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Yearly, ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("ñÅÞß\u00AD¡¡³ó¶\u008E\u0091\u008Cszjx~A\u0005k\\!5\",", "²T`>@_\re]vu("), 0, false));

            // A frequency change goes through `UpdateLayout`, not straight to `UpdateRecurrence`,
            // because the set of visible rows and the height depend on it.
            _frequencyCombo.SelectionChanged += OnFrequencyChanged;

            _everyLabel = new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("úÜÑ¦¦¸¶ºÈ¿\u0091\u0098vxc}qEH\u001Ai'956* \u001A\u0016\u0008ø", "ñà\u0092I?T5\u0010³"), 0, false) + DecodeText("|", "T_\u0081\u0011å0ëìõã")); _everyLabel.Font = _everyLabel.Font.WithWeight(FontWeight.Bold);


            _intervalCombo = new _xxxxxx__x__x__xxxxxxx__();
            _intervalCombo.SelectionChanged += OnValueChanged;
            // Intervals are offered from 1 to 30 as boxed ints, which `UpdateRecurrence` unboxes
            // with `(int)SelectedItem`.
            for (int i = 1; i <= 30; i++)
            {
                _intervalCombo.Items.Add(i);
            }

            _intervalUnitLabel = new ___x__xx___xx__x_xx__x__();
            _intervalBox = new HBox();
            _intervalBox.PackStart(_intervalCombo);
            _intervalBox.PackStart(_intervalUnitLabel);

            _weekDaysLabel = new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("¹\u009D\u0096ffxvz\u0008\u007FQX7;\"20\u0006\t](äøê÷éëÅ", "-(z\u001E\u001B\u00ADß~y8,²ó\u0083È¿"), 0, false) + DecodeText("Ó", "oub¢Ò;ÂÁ"));  _weekDaysLabel.Font = _weekDaysLabel.Font.WithWeight(FontWeight.Bold);

            // All seven day check boxes share `OnDayToggled` and are keyed by `DayOfWeek`, so
            // their order in the box does not affect which day is stored.
            var sunday = new _xx__xx__xxx_xxx__xx_x(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("äÞÓ\u00A0\u00A0º´\u0084Æ½\u0093\u009Ep~a\u007FOKJ\u0018{-9!-,\u0002\u001A\u0001\u0019ñÙäöûÇÔ", ""), 0, false));
            sunday.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Sunday, sunday);
            var monday = new _xx__xx__xxx_xxx__xx_x(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "I±WûCK"), 0, false));
            monday.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Monday, monday);
            var tuesday = new _xx__xx__xxx_xxx__xx_x(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("\u0095¡¢³±\u008D\u0085\u0097×SmlcoVN\\Z%i\u0008<.\u0010\u001E=\u001D\u000BòèæÏ×ÌÃÓß¼", "ñÏ%Ú\n+X\u0090\n"), 0, false));
            tuesday.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Tuesday, tuesday);
            var wednesday = new _xx__xx__xxx_xxx__xx_x(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "Ha¡·ZWZpÕÕÙïL"), 0, false));
            wednesday.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Wednesday, wednesday);
            var thursday = new _xx__xx__xxx_xxx__xx_x(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("k/ 17\u000B\u0007\u0015Y,àïæèÓÍÁÕØê\u008D»«\u0093\u0093¢\u0090\u0088pn`MHR\\FX\"3", ""), 0, false));
            thursday.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Thursday, thursday);
            var friday = new _xx__xx__xxx_xxx__xx_x(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "\u0096Æµìq|¡ÎáÒ"), 0, false));
            friday.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Friday, friday);
            var saturday = new _xx__xx__xxx_xxx__xx_x(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("6\0\u001D\u0012\u0012ìâö´óÍÌÃÏ¶®¼º\u0085É¨\u009C\u008Ew\u007F^|TSKGo\">$*;\u0007\u0014", "';\u008Bt0ÑIÕv\u0093ÀÄ>"), 0, false));
            saturday.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Saturday, saturday);

            _weekDaysBox = new HBox();
            _weekDaysBox.PackStart(sunday);
            _weekDaysBox.PackStart(monday);
            _weekDaysBox.PackStart(tuesday);
            _weekDaysBox.PackStart(wednesday);
            _weekDaysBox.PackStart(thursday);
            _weekDaysBox.PackStart(friday);
            _weekDaysBox.PackStart(saturday);


            _monthlyLabel = new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "q\u009E²\u0019ì,Âæ¯"), 0, false) + DecodeText("Ì", "MJ¢¼·Y\u0090ê5ª¨k"));  _monthlyLabel.Font = _monthlyLabel.Font.WithWeight(FontWeight.Bold);


            // A monthly-mode change only needs `UpdateRecurrence`, since both monthly options
            // share the same single row.
            _monthlyGroup = new RadioButtonGroup();
            _monthlyGroup.ActiveRadioButtonChanged += OnValueChanged;
            // The radio `Tag` carries the monthly mode value, which `UpdateRecurrence` casts back
            // from the active button.
            _monthlyByDateRadio = new _x_x__x__xx_x____xxxx {Label = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("uABSQ-%7w2\u0002\r\0\u000Eñïÿûú\u0088éÕÂ\u008D¯\u009D¸°\u0091\u0084", ""), 0, false), Group = _monthlyGroup, Tag = ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____xx__xx_xxx__x_.DayOfMonth};
            _monthlyByWeekdayRadio = new _x_x__x__xx_x____xxxx {Label = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("\u008B\u008F\u0080\u0091\u0097jdt6MCNAI0,>4;K(\u0012\u0003ÎîØóøÏ", "¡Óí|ü"), 0, false), Group = _monthlyGroup, Tag = ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____xx__xx_xxx__x_.WeekdayOfMonth};

            _monthlyBox = new HBox();
            _monthlyBox.PackStart(_monthlyByDateRadio);
            _monthlyBox.PackStart(_monthlyByWeekdayRadio);


            _startLabel = new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "§\u00ADüö¿ÌÌ¡\u0090\u000C¨"), 0, false) + DecodeText("\u0092", "\u000B_}À½%\n\u0093"));     _startLabel.Font = _startLabel.Font.WithWeight(FontWeight.Bold);


            _startDatePicker = new _xxx___x__x__xxx_x_xx_x_{_xxx_xx____x_x_x_xxx____ = 36500};
            _startDatePicker.WidthRequest = 100;
            _startDatePicker._x_x__x_xxx_xxxxxxx_____ += OnValueChanged;

            _endLabel = new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "ú\u001D§\u009DFÏJP"), 0, false) + DecodeText("x", "\u001AVmd\u0015q¿±")); _endLabel.Font = _endLabel.Font.WithWeight(FontWeight.Bold);

            // End-mode changes use `OnFrequencyChanged`, so the layout pass re-evaluates which of
            // the count entry and end date picker are sensitive.
            _endGroup = new RadioButtonGroup();
            _endGroup.ActiveRadioButtonChanged += OnFrequencyChanged;
            // As with the monthly radios, each end radio's `Tag` holds the end mode that
            // `UpdateRecurrence` reads from the active button.
            _endNeverRadio = new _x_x__x__xx_x____xxxx {Label = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("ÇóÌÍÃßÓ¡å\u0080¼\u0083\u0092\u009C\u0087\u0099jhw7nBXPN", ",ßªÜ\u00ADQ\u0011\u0016¨LÔ"), 0, false), Group = _endGroup, Tag = ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x.Never};
            _endAfterCountRadio = new _x_x__x__xx_x____xxxx {Label = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("\u0097£¼½³\u008F\u0083\u0091ÕQormmTHZX'g\u00111*\0\u001E", "ñ\u0010Üä#\r\u0002ð6ò"), 0, false), Group = _endGroup, Tag = ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x.AfterCount};
            _endOnDateRadio = new _x_x__x__xx_x____xxxx {Label = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("ÂôÉÎÞÐ®¢à\u0087¹\u0080\u009F\u0083\u008Aeimp2lDsMK2\":", "\u0084²Ô\u008A·"), 0, false), Group = _endGroup, Tag = ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x.OnDate};

            _countEntry = new __x_x_x_xxxxx_____xxxxxx();
            _countEntry.WidthRequest = 30;
            // Fires on every keystroke, so the count is re-parsed while the user types.
            _countEntry.Changed += OnValueChanged;

            _endDatePicker = new _xxx___x__x__xxx_x_xx_x_{_xxx_xx____x_x_x_xxx____ = 36500};
            _endDatePicker._x_x__x_xxx_xxxxxxx_____ += OnValueChanged;


            // Stacks the three end options vertically; the count and date options each share a
            // horizontal box with their input widget.
            _endBox = new VBox();
            var countBox = new HBox();
            var dateBox = new HBox();
            countBox.PackStart(_endAfterCountRadio);
            countBox.PackStart(_countEntry);
            countBox.PackStart(new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "Øå aAB\u0097t¸ë4I"), 0, false)));
            dateBox.PackStart(_endOnDateRadio);
            dateBox.PackStart(_endDatePicker);
            _endBox.PackStart(_endNeverRadio);
            _endBox.PackStart(countBox);
            _endBox.PackStart(dateBox);


            _summaryLabel = new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", ""), 0, false) + DecodeText("\u0012", "")); _summaryLabel.Font = _summaryLabel.Font.WithWeight(FontWeight.Bold);

            // The summary text wraps by word, so long descriptions grow downward in the last table
            // row.
            _summaryText = new ___x__xx___xx__x_xx__x__ {Wrap = WrapMode.Word}; _summaryText.Font = _summaryText.Font.WithWeight(FontWeight.Bold);


            // The widget list is handed on only once the dialog is shown.
            Shown += OnShown;

            _endNeverRadio.Active = true;
            _endAfterCountRadio.Active = true;
            _monthlyByDateRadio.Active = true;
            _monthlyByWeekdayRadio.Active = true;
        }

        /// <summary>
        /// Passes the input widgets to a static helper in the fixed order listed, running from the
        /// frequency combo to the end date picker.
        /// </summary>
        void OnShown(object sender, EventArgs e)
        {
            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.______x_x____x___x_xxxxx(new Widget[] {
                        _frequencyCombo
                        , _intervalCombo
                        , _dayCheckBoxes[DayOfWeek.Sunday]
                        , _dayCheckBoxes[DayOfWeek.Monday]
                        , _dayCheckBoxes[DayOfWeek.Tuesday]
                        , _dayCheckBoxes[DayOfWeek.Wednesday]
                        , _dayCheckBoxes[DayOfWeek.Thursday]
                        , _dayCheckBoxes[DayOfWeek.Friday]
                        , _dayCheckBoxes[DayOfWeek.Saturday]
                        , _monthlyByDateRadio
                        , _monthlyByWeekdayRadio
                        , _startDatePicker
                        , _endNeverRadio
                        , _endAfterCountRadio
                        , _countEntry
                        , _endOnDateRadio
                        , _endDatePicker
              });
        }

        /// <summary>
        /// Stops the user from clearing every weekday. If the toggle left no box checked, the
        /// sender is switched back on, so the Weekly day set never ends up empty.
        /// </summary>
        void OnDayToggled(object sender, EventArgs e)
        {
            var anyChecked = false;

            foreach (var pair in _dayCheckBoxes)
            {
                // ORs each box's state, so `anyChecked` is true as soon as one box is On.
                anyChecked =
                      anyChecked
                      || pair.Value.State == CheckBoxState.On
                      ;
            }

            if (!anyChecked)
            {
                (sender as CheckBox).State = CheckBoxState.On;
            }

            UpdateRecurrence();
        }


        /// <summary>
        /// Shared handler for inputs that change values but not the layout: interval, monthly mode,
        /// both date pickers and the count entry.
        /// </summary>
        void OnValueChanged(object sender, EventArgs e)
        {
            UpdateRecurrence();
        }

        void OnFrequencyChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// Rebuilds the recurrence first, so the frequency and end mode it branches on reflect the
        /// controls. It then clears the table and re-adds rows in order: frequency, then, unless
        /// Never, interval, an optional weekday or monthly row, start and end, and finally the
        /// summary.
        /// </summary>
        void UpdateLayout()
        {
            if (!_initialized) { return; }


            UpdateRecurrence();

            _table.Clear();

            // Height starts at 225 and is adjusted per frequency below.
            var height = PanelHeight;
            var row = 0;

            // Column 0 holds the right-aligned bold labels; column 1 holds the input widgets.
            _table.Add(_repeatLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
            _table.Add(_frequencyCombo, 1, row);


            // With Never, the interval, start and end rows are omitted entirely, leaving only
            // frequency and summary.
            if (_recurrence._____xxx_xxxx_x__x_xx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Never)
            {
                height = NeverHeight;
            }
            else
            {
                row++;
                _table.Add(_everyLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
                _table.Add(_intervalBox, 1, row);

                if (_recurrence._____xxx_xxxx_x__x_xx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Daily)
                {
                    _intervalUnitLabel.Text = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "³nuê=bx\u008F\u008C±"), 0, false);
                }

                else if (_recurrence._____xxx_xxxx_x__x_xx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Weekly)
                {
                    // Weekly is the only frequency that adds the weekday check box row.
                    _intervalUnitLabel.Text = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", ""), 0, false);

                    row++;
                    _table.Add(_weekDaysLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
                    _table.Add(_weekDaysBox, 1, row);

                    height += ExtraRowHeight;  // More height.
                }

                else if (_recurrence._____xxx_xxxx_x__x_xx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Monthly)
                {
                    _intervalUnitLabel.Text = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "e\u0087Ì\u0011ÁT"), 0, false);

                    row++;
                    _table.Add(_monthlyLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
                    _table.Add(_monthlyBox, 1, row);

                    height += ExtraRowHeight;  // More height.
                }

                else if (_recurrence._____xxx_xxxx_x__x_xx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Yearly)
                {
                    _intervalUnitLabel.Text = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "áÌ#Îzpê\u0019yÌ\u0001"), 0, false);
                }

                // Start date row.
                row++;
                _table.Add(_startLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
                _table.Add(_startDatePicker, 1, row);


                row++;
                // The end label aligns to the top of its cell because the end box is three rows
                // tall.
                _table.Add(_endLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Start);
                _table.Add(_endBox, 1, row);
            }

            row++;
            _table.Add(_summaryLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
            _table.Add(_summaryText, 1, row, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

            // Only the input that belongs to the chosen end mode is sensitive. This is why
            // end-mode radio changes route through this method.
            _countEntry.Sensitive = (_recurrence.__x_x_xxx_x_x_____xxxxx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x.AfterCount);
            _endDatePicker.Sensitive = (_recurrence.__x_x_xxx_x_x_____xxxxx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x.OnDate);


            Height = ___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows
              ? height - HeightReduction
              : height;

            // Only recomputes placement against the screen while the dialog is visible; during
            // construction it is skipped.
            if (Visible) { ___xx__x_xxxxx_xxx_x__xx(Screen); }
        }


        /// <summary>
        /// Builds a new recurrence purely from the current control state, replacing the previous
        /// one, and then refreshes the summary. Because the object is new, its day list starts
        /// empty and is filled only for Weekly, or for Monthly by weekday.
        /// </summary>
        void UpdateRecurrence()
        {
            if (!_initialized) { return; }


            _recurrence = new ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_._x_x__x__xx_x_xxx_xx_xx_();
            _recurrence._____xxx_xxxx_x__x_xx_ = (___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx)_frequencyCombo.SelectedItem;
            _recurrence._xxx_xxx_x______xxxx_xxx = (int)_intervalCombo.SelectedItem;

            // With no end radio active, the end mode falls back to Never.
            if (_endGroup.ActiveRadioButton != null)
            {
                _recurrence.__x_x_xxx_x_x_____xxxxx_ = (___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x) _endGroup.ActiveRadioButton.Tag;
            }
            else
            {
                _recurrence.__x_x_xxx_x_x_____xxxxx_ = ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x.Never;
            }

            int result;
            if (_recurrence.__x_x_xxx_x_x_____xxxxx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x.AfterCount)
            {
                // Values below 1 are raised to 1; for example, "0" or "-3" store a count of 1.
                // Text that does not parse is overwritten from the new object's count.
                if (int.TryParse(_countEntry.Text, out result))
                {
                    result = result < 1 ? 1 : result;
                    _recurrence._xxx_xxx_xx_xx_x__xxxx = result;
                }
                else
                {
                    _countEntry.Text = _recurrence._xxx_xxx_xx_xx_x__xxxx.ToString();
                }
            }
            else if (_recurrence.__x_x_xxx_x_x_____xxxxx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x.OnDate)
            {
                // The picked date is converted to UTC, moved forward one day, then back one
                // second. If the converted value is midnight, the stored end is 23:59:59 of that
                // same day.
                var endDate = _endDatePicker.____xxx__xxx_xx_xx_x__;
                endDate = endDate.ToUniversalTime();
                endDate = endDate.AddDays(1);
                _recurrence.__x_x_xx_x__x___xx_xxxx_ = endDate.AddSeconds(-1);
            }

            // Read for every frequency, not only Monthly, so a monthly radio is expected to be
            // active.
            _recurrence._xxxx_x_x__x__x_xx_x__x_ = (___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____xx__xx_xxx__x_) _monthlyGroup.ActiveRadioButton.Tag;
            _recurrence.___xxxx_x___x__x_x_x_xx_ = _startDatePicker.____xxx__xxx_xx_xx_x__;

            // For Weekly, every checked box adds its day. `OnDayToggled` keeps at least one box
            // checked.
            if (_recurrence._____xxx_xxxx_x__x_xx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Weekly)
            {
                foreach (var pair in _dayCheckBoxes)
                {
                    if (pair.Value.State == CheckBoxState.On)
                    {
                        _recurrence._xxxxxxxxxx__x_x_.Add(pair.Key);
                    }
                }
            }

            if (_recurrence._____xxx_xxxx_x__x_xx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx____x_xx_xxxxxxx.Monthly
              && _recurrence._xxxx_x_x__x__x_xx_x__x_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____xx__xx_xxx__x_.WeekdayOfMonth)
            {
                var startDate = _startDatePicker.____xxx__xxx_xx_xx_x__;

                // Maps the start day to its week within the month. Days 1–7 give 1, 8–14 give 2,
                // and 29–31 give 5; for example, day 15 gives 14 / 7 + 1 = 3.
                var weekOfMonth = (startDate.Day - 1) / 7 + 1;
                // A fifth occurrence is stored as -1 rather than 5; for example, day 30 gives 29 /
                // 7 + 1 = 5, which becomes -1.
                if (weekOfMonth == 5)
                {
                    weekOfMonth = -1;  // Last occurrence in the month.
                }

                _recurrence._x___xx_x_x__x_x___ = weekOfMonth;
                // The weekday comes from the start date, so the monthly-by-weekday rule repeats on
                // the start date's day of the week.
                _recurrence._xxxxxxxxxx__x_x_.Add(startDate.DayOfWeek);
            }

            // The summary is built from the fresh recurrence, using the start date as reference.
            _summaryText.Text = _recurrence.___x_x_xx_xxx_x_xxx__x_(_startDatePicker.____xxx__xxx_xx_xx_x__);
        }

        /// <summary>
        /// Derives a seed by summing the first four characters of `key` into a char. Each character
        /// at index i of `text` is then XORed with (seed + i * 7) % 255. The result depends only on
        /// `key[0..3]` and the length of `text`.
        /// </summary>
        static string DecodeText(string text, string key)
        {
            var seed = (char)(key[0]
               + key[1]
               + key[2]
               + key[3]);

            var chars = text.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] =
                    (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }


        /// <summary>
        /// Copies the recurrence into the controls. It runs before `_initialized` is set, so the
        /// change events it triggers do not rebuild `_recurrence`.
        /// </summary>
        void LoadFromRecurrence()
        {
            _startDatePicker.____xxx__xxx_xx_xx_x__ = _recurrence.___xxxx_x___x__x_x_x_xx_;
            _frequencyCombo.SelectedItem = _recurrence._____xxx_xxxx_x__x_xx_;
            _intervalCombo.SelectedItem = _recurrence._xxx_xxx_x______xxxx_xxx;
            // Each end radio is activated only when its mode matches, so exactly one ends up
            // active when the mode is one of the three values.
            _endNeverRadio.Active = _recurrence.__x_x_xxx_x_x_____xxxxx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x.Never;
            _endAfterCountRadio.Active = _recurrence.__x_x_xxx_x_x_____xxxxx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x.AfterCount;
            _endOnDateRadio.Active = _recurrence.__x_x_xxx_x_x_____xxxxx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xxxxx_x_x_xxxx__x__x.OnDate;

            if (_endAfterCountRadio.Active) { _countEntry.Text = _recurrence._xxx_xxx_xx_xx_x__xxxx.ToString(); }
            else { _countEntry.Text = DefaultCount.ToString(); }

            if (_endOnDateRadio.Active)
            {
                // The stored UTC end date is shown in local time; `UpdateRecurrence` converts it
                // back to UTC.
                _endDatePicker.____xxx__xxx_xx_xx_x__ = _recurrence.__x_x_xx_x__x___xx_xxxx_.Value.ToLocalTime();
            }
            else
            {
                // Without an end date, the end picker is seeded with the start date.
                _endDatePicker.____xxx__xxx_xx_xx_x__ = _recurrence.___xxxx_x___x__x_x_x_xx_;
            }

            _monthlyByWeekdayRadio.Active = _recurrence._xxxx_x_x__x__x_xx_x__x_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____xx__xx_xxx__x_.WeekdayOfMonth;
            _monthlyByDateRadio.Active = _recurrence._xxxx_x_x__x__x_xx_x__x_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____xx__xx_xxx__x_.DayOfMonth;

            // An empty day list is given the start date's weekday, so at least one weekday box
            // starts checked. This adds to the list of the recurrence that was passed in.
            if (_recurrence._xxxxxxxxxx__x_x_.Count == 0)
            {
                _recurrence._xxxxxxxxxx__x_x_.Add(_recurrence.___xxxx_x___x__x_x_x_xx_.DayOfWeek);
            }

            foreach (var s in _dayCheckBoxes)
            {
                s.Value.State = _recurrence._xxxxxxxxxx__x_x_.Contains(s.Key) ? CheckBoxState.On : CheckBoxState.Off;
            }
        }

        /// <summary>
        /// Marks the dialog as cancelled so that disposing it does not report the recurrence
        /// through `onClosed`.
        /// </summary>
        public void __x___xxxx_xx___xx_____()
        {
            _cancelled = true;
        }


        /// <summary>
        /// Yields each date picker's rectangle only when that picker reports one, so zero, one or
        /// two rectangles are produced.
        /// </summary>
        public override IEnumerable<Rectangle> DoNotDismissInsideRects
        {
            get
            {
                if (_startDatePicker._x_xx_____x_xxx_x_xx___.HasValue)
                {
                    yield return _startDatePicker._x_xx_____x_xxx_x_xx___.Value;
                }
                if (_endDatePicker._x_xx_____x_xxx_x_xx___.HasValue)
                {
                    yield return _endDatePicker._x_xx_____x_xxx_x_xx___.Value;
                }
            }
        }


        /// <summary>
        /// Invokes `onClosed` with the most recently rebuilt recurrence before base disposal,
        /// unless cancelled.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_cancelled)
            {
                _onClosed(_recurrence);
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Blocks closing while either combo's drop-down list is open.
        /// </summary>
        public override bool CanClose
        {
            get
            {
                return !_frequencyCombo.IsDropDownOpen && !_intervalCombo.IsDropDownOpen;
            }
        }

    }
}
