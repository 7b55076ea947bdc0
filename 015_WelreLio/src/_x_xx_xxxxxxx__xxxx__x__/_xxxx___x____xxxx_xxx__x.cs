/*
 * Shows a dialog for editing a repeat rule: frequency (none, daily, weekly, monthly, yearly), an
 * interval of 1 to 30, weekday boxes, a monthly day-of-month or day-of-week choice, a start date,
 * an end condition (never, after a count, on a date) and a live summary. The constructor stores
 * the given rule, builds every control once, copies the rule into them, and only then sets
 * initialized. After that, each control change runs UpdateRecurrence, which rebuilds the rule from
 * the control values. Frequency or end changes also run UpdateLayout, which refills the table and
 * resizes the dialog. On disposal the latest rule goes to the closed callback unless cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.___xxx_x__x_x___xx__x__x;
using WelreLio._._xxxxx_x____x_x_x____.____xx_x____._xx__xxx__x___x__xxx_x_;
using WelreLio._xx__xx___xxxx_x___x____;
using __xxx_xx__x_x__xxxx__x_x = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio.Design;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class _xxxx___x____xxxx_xxx__x : _xxxxxx____xxxx__xxx_x_, CancellableDialog
    {
        /// <summary>
        /// Full height is used for the daily and yearly layouts. UpdateLayout starts from this
        /// value and then adjusts it per frequency.
        /// </summary>
        private const int DialogWidth = 370;
        private const int DialogHeight = 225;

        /// <summary>
        /// Replaces the full height when frequency is None, where only the frequency and summary
        /// rows are shown.
        /// </summary>
        private const int NoRepeatHeight = 95;
        /// <summary>
        /// Added for the one extra row that the weekly (weekdays) and monthly (monthly mode)
        /// layouts show. For example, weekly gives 225 + 25 = 250.
        /// </summary>
        private const int ExtraRowHeight = 25;
        /// <summary>
        /// Shown in the count entry when the loaded rule does not end after a count, so choosing
        /// that option later starts from 5.
        /// </summary>
        private const int DefaultOccurrences = 5;
        /// <summary>
        /// Subtracted from the computed height when the static flag checked in UpdateLayout is
        /// true. For example, weekly then gives 250 - 20 = 230.
        /// </summary>
        private const int PlatformHeightAdjustment = 20;

        /// <summary>
        /// Stays false while BuildLayout and LoadRecurrence set control values. This makes
        /// UpdateRecurrence and UpdateLayout return early, so change events raised during setup
        /// cannot rebuild the rule from half-filled controls and overwrite the initial one.
        /// </summary>
        private bool initialized;

        private Table layoutTable;

        private Label frequencyLabel;
        private Label intervalLabel;
        private Label startLabel;
        private Label endLabel;
        private Label weekdaysLabel;

        private Label monthlyLabel;
        private Label summaryCaptionLabel;
        private _xx_xxx_xxxxx_x_x__x_ startDatePicker;
        private Label summaryLabel;

        private ComboBox frequencyCombo;
        private ComboBox intervalCombo;
        private Label intervalUnitLabel;
        private HBox intervalBox;

        private RadioButtonGroup endGroup;
        private RadioButton neverRadio;
        private RadioButton afterRadio;
        private RadioButton onDateRadio;
        private TextEntry occurrencesEntry;
        private _xx_xxx_xxxxx_x_x__x_ endDatePicker;
        private VBox endBox;

        private HBox weekdaysBox;
        private HBox monthlyBox;

        private RadioButtonGroup monthlyGroup;
        private RadioButton dayOfMonthRadio;
        private RadioButton dayOfWeekRadio;

        /// <summary>
        /// Set by the cancel method. It stops Dispose from handing the rule to onClosed.
        /// </summary>
        private bool cancelled;

        private Action<__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.__xxx_xx_xx_x_xx_xxx_> onClosed;
        /// <summary>
        /// Holds the rule currently being edited. UpdateRecurrence replaces it with a new object on
        /// every change, and Dispose passes it to onClosed.
        /// </summary>
        private __xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.__xxx_xx_xx_x_xx_xxx_ recurrence;
        /// <summary>
        /// BuildLayout adds layoutTable to this list.
        /// </summary>
        private List<Widget> widgets = new List<Widget>();

        /// <summary>
        /// Links each day to its check box. It is filled Sunday through Saturday and is used both
        /// to read the checked days and to set them from the loaded rule.
        /// </summary>
        private Dictionary<DayOfWeek, CheckBox> weekdayChecks = new Dictionary<DayOfWeek, CheckBox>();

        public _xxxx___x____xxxx_xxx__x(Widget owner,
            __xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.__xxx_xx_xx_x_xx_xxx_ initialRecurrence,
            Action<__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.__xxx_xx_xx_x_xx_xxx_> closedCallback)
            : base(owner)
        {
            // The order matters: controls must exist before LoadRecurrence fills them, and
            // initialized must be true before UpdateLayout, because UpdateLayout returns
            // immediately while it is false.
            recurrence = initialRecurrence;
            onClosed = closedCallback;
            BuildLayout();
            LoadRecurrence();
            initialized = true;
            UpdateLayout();
        }

        private void BuildLayout()
        {
            // Every control is created once here and kept in a field. UpdateLayout only adds and
            // removes these same instances, so a hidden control keeps its value when its row comes
            // back.
            Width = DialogWidth;
            Height = DialogHeight;
            Padding = 0;
            layoutTable = new Table()
            {
                Margin = 10
            };
            widgets.Add(layoutTable);
            var content = new VBox()
            {
                Margin = 10
            };
            content.PackStart(layoutTable);
            Content = content;

            // Each caption is the GetText lookup of a Decode result, with a separately decoded
            // suffix appended.
            frequencyLabel = new ____xx_x______x_xx__x_(
                _xxx_xxxx_x____xx_x____.GetText(Decode("」x\u00845", "}!Ù\"t<øè\u009Aé"), 0, false) +
                Decode("\u0015", "\u008AÑ\u0093?\u009Cn,³òÃ¦3VO\u008D»ë"));
            frequencyLabel.Font = frequencyLabel.Font.WithWeight(FontWeight.Bold);

            frequencyCombo = new _xx_x_x____xx____xxxxxxx();
            // Each item pairs a frequency value with its caption. SelectedItem then returns the
            // value itself, which UpdateRecurrence and UpdateLayout compare against and cast back.
            frequencyCombo.Items.Add(__xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.None,
                _xxx_xxxx_x____xx_x____.GetText(Decode("ÁõÎÏÝÑÑ£ã\u0086¾\u0081\u009C\u0082\u0085\u009Bhnq5lLFRL", "㖁嘔囚囫嚹囏嚸圇囜囌嚲囏囌囜囌嘞嘚"), 0, false));
            frequencyCombo.Items.Add(__xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.Daily,
                _xxx_xxxx_x____xx_x____.GetText(Decode("\u0097£¼½³\u008F\u0083\u0091ÕQormmTHZX'g\u001467\t\u0015", "»\u0085\u0014nÔQ"), 0, false));
            frequencyCombo.Items.Add(__xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.Weekly,
                _xxx_xxxx_x____xx_x____.GetText(Decode(",\u0016ëèøòÌÌ\u009EåÛ¦¹¡¨\u0084\u0086\u008C\u0093ÓRivqMQ", "AìÓv>"), 0, false));
            frequencyCombo.Items.Add(__xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.Monthly,
                _xxx_xxxx_x____xx_x____.GetText(Decode("¡\u0095in~pNB\0gY ?#*:\u0008\u000E\u0011UÏæþãöÉÕ", "偟傝偆偑傞囏偧偮偁傟償傃進傚"), 0, false));
            frequencyCombo.Items.Add(__xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.Yearly,
                _xxx_xxxx_x____xx_x____.GetText(Decode("(êçôôöÈÈ\u009Aé§ª¥¥¬\u0080\u0082\u0090\u009F,PuvlIU", "â>^üÝ-"), 0, false));
            // Frequency decides which rows exist, so it triggers a full relayout rather than just
            // a rule update.
            frequencyCombo.SelectionChanged += OnLayoutChanged;

            intervalLabel = new ____xx_x______x_xx__x_(
                _xxx_xxxx_x____xx_x____.GetText(Decode("\t\r\u0006\u0017\u0015ééë»ÎÆÉÄÊÍ££·¾Ì»\u0095\u0087\u009BgyQmG[I", "\u001A¦f6íC"), 0, false) +
                Decode("Ù", "嚆嘇嘙枽濪㬃㹹氺嘒嘎嘎嘎嘊嘊嘌嘏圃ẼỰ⊰▦b"));
            intervalLabel.Font = intervalLabel.Font.WithWeight(FontWeight.Bold);

            intervalCombo = new _xx_x_x____xx____xxxxxxx();
            intervalCombo.SelectionChanged += OnValueChanged;
            // Items are the plain integers 1 to 30. UpdateRecurrence casts the selection back to
            // int, and LoadRecurrence selects the initial interval from these items.
            for (int interval = 1; interval <= 30; interval++)
            {
                intervalCombo.Items.Add(interval);
            }

            intervalUnitLabel = new ____xx_x______x_xx__x_();
            intervalBox = new HBox();
            intervalBox.PackStart(intervalCombo);
            intervalBox.PackStart(intervalUnitLabel);

            weekdaysLabel = new ____xx_x______x_xx__x_(
                _xxx_xxxx_x____xx_x____.GetText(Decode("¶\u0080\u009D\u0092\u0092ocq5pLSBL7)=9\u0004F=\u0013\ráêæÖÎ", "㛡"), 0, false) +
                Decode("Ü", "A\u009F\u001Eç="));
            weekdaysLabel.Font = weekdaysLabel.Font.WithWeight(FontWeight.Bold);

            CheckBox sundayCheck, mondayCheck, tuesdayCheck, wednesdayCheck, thursdayCheck, fridayCheck, saturdayCheck;
            // Each box is registered under its day in weekdayChecks and shares OnWeekdayToggled,
            // which keeps at least one day checked.
            sundayCheck = new _xx__xx_xxx__xxxx_____xx(
                _xxx_xxxx_x____xx_x____.GetText(Decode("ñÅÞß\u00AD¡¡³ó¶\u008E\u0091\u008Cszjx~A\u0005tP24:\u00199\u0017\u001E\u0014\n,óãðúÛ", "]\u0099\u0082,&F¢Ïº\\½ý"), 0, false));
            sundayCheck.Toggled += OnWeekdayToggled;
            weekdayChecks.Add(DayOfWeek.Sunday, sundayCheck);
            mondayCheck = new _xx__xx_xxx__xxxx_____xx(
                _xxx_xxxx_x____xx_x____.GetText(Decode("8\u001A\u0017ääæøø\u008Aù×Úµµ¼°²\u0080\u008Fß¾iu}aPF^E]M\u000B\":?\u0003\u0010", "¦\u0011\u0089+"), 0, false));
            mondayCheck.Toggled += OnWeekdayToggled;
            weekdayChecks.Add(DayOfWeek.Monday, mondayCheck);
            tuesdayCheck = new _xx__xx_xxx__xxxx_____xx(
                _xxx_xxxx_x____xx_x____.GetText(Decode("FpMBB\\R&d\u0003=<\u0013\u001F\u0006\u001Eìêõ¹ØÌÞÀÎ\u008D\u00AD»¢¸\u0096¿\u0087\u009Crlno", "ÃÉÉºÕ"), 0, false));
            tuesdayCheck.Toggled += OnWeekdayToggled;
            weekdayChecks.Add(DayOfWeek.Tuesday, tuesdayCheck);
            wednesdayCheck = new _xx__xx_xxx__xxxx_____xx(
                _xxx_xxxx_x____xx_x____.GetText(Decode("IMFWU))+{\u000E\u0006\t\u0004\n\rãã÷þ\u008CïÙÅÍ±\u0080¶®\u0095\u008D\u009D¡\u0098abviEIV", "䐘䐜䐐䐎䐔䐇"), 0, false));
            wednesdayCheck.Toggled += OnWeekdayToggled;
            weekdayChecks.Add(DayOfWeek.Wednesday, wednesdayCheck);
            thursdayCheck = new _xx__xx_xxx__xxxx_____xx(
                _xxx_xxxx_x____xx_x____.GetText(Decode("î¨¥ªº´\u008A\u008EÜ«dkzdoAEQ\\n\u0001''/\u0017&\u0014\u000C\u000BãÿÀó×ÛÃÓß¼", "*WIï¡<\u008E"), 0, false));
            thursdayCheck.Toggled += OnWeekdayToggled;
            weekdayChecks.Add(DayOfWeek.Thursday, thursdayCheck);
            fridayCheck = new _xx__xx_xxx__xxxx_____xx(
                _xxx_xxxx_x____xx_x____.GetText(Decode("㏏〥㑭偭吉凖凖凯汃汁江汐汰汶汶汶汼汹汷池滀汲汴淇池汁沣", "°Úâ'\u0014ûÔ;Ê®|8"), 0, false));
            fridayCheck.Toggled += OnWeekdayToggled;
            weekdayChecks.Add(DayOfWeek.Friday, fridayCheck);
            saturdayCheck = new _xx__xx_xxx__xxxx_____xx(
                _xxx_xxxx_x____xx_x____.GetText(Decode("rDY^. >2p7\t\u0010\u000FóúêøþÁ\u0085ôÐ²´º\u0099¹\u0097\u009E\u0094\u008ASfz`nGKH", "¦NÄl"), 0, false));
            saturdayCheck.Toggled += OnWeekdayToggled;
            weekdayChecks.Add(DayOfWeek.Saturday, saturdayCheck);

            weekdaysBox = new HBox();
            weekdaysBox.PackStart(sundayCheck);
            weekdaysBox.PackStart(mondayCheck);
            weekdaysBox.PackStart(tuesdayCheck);
            weekdaysBox.PackStart(wednesdayCheck);
            weekdaysBox.PackStart(thursdayCheck);
            weekdaysBox.PackStart(fridayCheck);
            weekdaysBox.PackStart(saturdayCheck);

            monthlyLabel = new ____xx_x______x_xx__x_(
                _xxx_xxxx_x____xx_x____.GetText(Decode("㏏〥㑭偭吉氵堬圥圿圯圹圲圯圯圫圷圳圬址", "[Qý)E(@G±\u009A\u008C¿"), 0, false) +
                Decode("}", "\u0016áëcM!Ý\u0081ú¿Ô\u001Bà"));
            monthlyLabel.Font = monthlyLabel.Font.WithWeight(FontWeight.Bold);
            monthlyGroup = new RadioButtonGroup();
            // Monthly mode only changes rule fields, not rows, so it triggers a rule update rather
            // than a relayout.
            monthlyGroup.ActiveRadioButtonChanged += OnValueChanged;
            // Tag carries the monthly mode value that UpdateRecurrence casts back from the group's
            // active button.
            dayOfMonthRadio = new __x_xx_x___x_x_x__xx_xx()
            {
                Label = _xxx_xxxx_x____xx_x____.GetText(Decode("é\u00AD¦·µ\u0089\u0089\u008BÛ®ahgkRB@VYm\u000E0!\u0010\0 \u001B\u0015öá", "\u0018ô\u0005«ßé"), 0, false),
                Group = monthlyGroup,
                Tag = __xxx_xx__x_x__xxxx__x_x.__xx_______xxx__xxx___.DayOfMonth,
            };
            dayOfWeekRadio = new __x_xx_x___x_x_x__xx_xx()
            {
                Label = _xxx_xxxx_x____xx_x____.GetText(Decode("㏏〥㑭偭吉氵剶勚勘勝勞務勞勞動勜務勚劙劜劘福", "îàüûOÑmÔÛÊÊ"), 0, false),
                Group = monthlyGroup,
                Tag = __xxx_xx__x_x__xxxx__x_x.__xx_______xxx__xxx___.DayOfWeek,
            };
            monthlyBox = new HBox();
            monthlyBox.PackStart(dayOfMonthRadio);
            monthlyBox.PackStart(dayOfWeekRadio);

            startLabel = new ____xx_x______x_xx__x_(
                _xxx_xxxx_x____xx_x____.GetText(Decode("ÝùúûÉÅÝßï\u009Aªµ¨\u0096\u0099\u0097\u0097bm!EiEYFJ\u000F)", "s9Ï\r"), 0, false) +
                Decode("<", "-A&q\u001FÇ\u000Fd;t#1\u0097"));
            startLabel.Font = startLabel.Font.WithWeight(FontWeight.Bold);
            startDatePicker = new _xx_xxx_xxxxx_x_x__x_()
            {
                _x_xxxx_x_x__x_xxx_xx__x = 36500
            };
            startDatePicker.WidthRequest = 100;
            startDatePicker._x___x_x_xxxxx_xxxxxxx__ += OnValueChanged;

            // The end-choice group triggers UpdateLayout because the count entry and end-date
            // picker are enabled or disabled according to the active choice.
            endLabel = new ____xx_x______x_xx__x_(
                _xxx_xxxx_x____xx_x____.GetText(Decode("'\u0013ìíãÿóÁ\u0085àÜ£²¼§¹\u008D\u0089\u0094ÖEijf", "橜"), 0, false) +
                Decode("\u0010", "嚆嘇嘙枽濪㬃㹹氺嘒嘎嘎嘎嘊嘊嘌嘏圃ẼỰ⊰▦b"));
            endLabel.Font = endLabel.Font.WithWeight(FontWeight.Bold);
            endGroup = new RadioButtonGroup();
            endGroup.ActiveRadioButtonChanged += OnLayoutChanged;
            // Each end option's Tag holds its end mode. UpdateRecurrence reads it from the group's
            // active button.
            neverRadio = new __x_xx_x___x_x_x__xx_xx()
            {
                Label = _xxx_xxxx_x____xx_x____.GetText(Decode("¥\u0091mbb|rF\u0004c]\\3?&>\u000C\n\u0015Y0àúöè", "∛"), 0, false),
                Group = endGroup,
                Tag = __xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___.Never,
            };
            afterRadio = new __x_xx_x___x_x_x__xx_xx()
            {
                Label = _xxx_xxxx_x____xx_x____.GetText(Decode("çÓ¬\u00AD£¿³\u0081Å\u00A0\u009Cb}}dxJHW\u0017\u0001!:0.", "Ð<»ê\u007F¬C\u0084ÄÑói"), 0, false),
                Group = endGroup,
                Tag = __xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___.AfterOccurrences,
            };
            onDateRadio = new __x_xx_x___x_x_x__xx_xx()
            {
                Label = _xxx_xxxx_x____xx_x____.GetText(Decode("ÀòÏÌÜÞÐ\u00A0â\u0081¿\u0082\u009D\u009D\u0084\u0098kov4nFmCI0$<", "~ÚçSiü"), 0, false),
                Group = endGroup,
                Tag = __xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___.OnDate,
            };
            occurrencesEntry = new _______xx___xxx_xxx_x_();
            occurrencesEntry.WidthRequest = 30;
            occurrencesEntry.Changed += OnValueChanged;
            endDatePicker = new _xx_xxx_xxxxx_x_x__x_()
            {
                _x_xxxx_x_x__x_xxx_xx__x = 36500
            };
            endDatePicker._x___x_x_xxxxx_xxxxxxx__ += OnValueChanged;

            // Stacks three rows: never, after a count with the entry and a trailing caption, and
            // on a date with its picker.
            endBox = new VBox();
            var occurrencesBox = new HBox();
            var endDateBox = new HBox();
            occurrencesBox.PackStart(afterRadio);
            occurrencesBox.PackStart(occurrencesEntry);
            occurrencesBox.PackStart(new ____xx_x______x_xx__x_(
                _xxx_xxxx_x____xx_x____.GetText(Decode("㏏〥㑭偭吉氵㑦", "ìÌ\u001Fw\r "), 0, false)));
            endDateBox.PackStart(onDateRadio);
            endDateBox.PackStart(endDatePicker);
            endBox.PackStart(neverRadio);
            endBox.PackStart(occurrencesBox);
            endBox.PackStart(endDateBox);

            summaryCaptionLabel = new ____xx_x______x_xx__x_(
                _xxx_xxxx_x____xx_x____.GetText(Decode("+ïàñ÷ËÇÕ\u0099ì\u00A0¯¦¨\u0093\u008D\u0081\u0095\u0098+_fwLI]O", "x\u0083\tzúö2³3"), 0, false) +
                Decode("¹", "#\u001B\u0088¼êþZ}1ùÊ"));
            summaryCaptionLabel.Font = summaryCaptionLabel.Font.WithWeight(FontWeight.Bold);
            summaryLabel = new ____xx_x______x_xx__x_() { Wrap = WrapMode.Word };
            summaryLabel.Font = summaryLabel.Font.WithWeight(FontWeight.Bold);

            Shown += OnShown;
            // Within each group, the button activated last (afterRadio, dayOfWeekRadio) stays
            // active until LoadRecurrence sets the real choice. This leaves both groups with a
            // selected button, which matters because UpdateRecurrence reads the monthly group's
            // active button without a null check.
            neverRadio.Active = true;
            afterRadio.Active = true;
            dayOfMonthRadio.Active = true;
            dayOfWeekRadio.Active = true;
        }

        /// <summary>
        /// Runs once the dialog is shown and hands every input control, in the order they appear on
        /// screen, to a static helper.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__xx_xx__xxxxx_xxx_xx_x(new Widget[]
            {
                frequencyCombo, intervalCombo,
                weekdayChecks[DayOfWeek.Sunday], weekdayChecks[DayOfWeek.Monday], weekdayChecks[DayOfWeek.Tuesday],
                weekdayChecks[DayOfWeek.Wednesday], weekdayChecks[DayOfWeek.Thursday], weekdayChecks[DayOfWeek.Friday], weekdayChecks[DayOfWeek.Saturday],
                dayOfMonthRadio, dayOfWeekRadio,
                startDatePicker, neverRadio, afterRadio, occurrencesEntry, onDateRadio, endDatePicker
            });
        }

        /// <summary>
        /// Keeps at least one weekday checked. For example, if only Monday is checked and the user
        /// unchecks it, no box is On, so the sender is switched back On. The rule is then rebuilt.
        /// </summary>
        private void OnWeekdayToggled(object sender, EventArgs e)
        {
            var anyChecked = false;
            foreach (var weekdayCheck in weekdayChecks)
            {
                // The || stops testing further boxes once one is found On.
                anyChecked = anyChecked || weekdayCheck.Value.State == CheckBoxState.On;
            }
            if (!anyChecked)
            {
                (sender as CheckBox).State = CheckBoxState.On;
            }
            UpdateRecurrence();
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            UpdateRecurrence();
        }

        private void OnLayoutChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// Empties the table and re-adds rows for the current frequency. For None the rows are
        /// frequency (0) and summary (1). For daily they are frequency, interval, start, end and
        /// summary (0 to 4). Weekly and monthly insert their extra row at 2, which pushes start,
        /// end and summary down to 3, 4 and 5.
        /// </summary>
        private void UpdateLayout()
        {
            if (!initialized)
            {
                return;
            }
            // Rebuilds the rule first, so the frequency and end mode tested below match the
            // controls rather than the rule from the previous change.
            UpdateRecurrence();

            var table = layoutTable;
            // Clearing removes the fields' widgets from the table so they can be re-added without
            // duplicates. Widgets left out keep their state.
            table.Clear();

            var height = DialogHeight;
            var row = 0;
            table.Add(frequencyLabel, 0, row, hpos: WidgetPlacement.End);
            table.Add(frequencyCombo, 1, row);

            if (recurrence._xxx____xxxxxxx___x__ == __xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.None)
            {
                height = NoRepeatHeight;
            }
            else
            {
                row++;
                table.Add(intervalLabel, 0, row, hpos: WidgetPlacement.End);
                table.Add(intervalBox, 1, row);

                if (recurrence._xxx____xxxxxxx___x__ == __xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.Daily)
                {
                    intervalUnitLabel.Text = _xxx_xxxx_x____xx_x____.GetText(Decode("áÕ®¯½±±\u0083Ã¦\u009E`\u007FcjzHNQ\u0015\u0006()$",
                        "㶱㶧㶧㶧㶰㶻㶯┭┹⍡⍣⎣⌈⎨⌄⌄⌄"), 0, false);
                }
                else if (recurrence._xxx____xxxxxxx___x__ == __xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.Weekly)
                {
                    intervalUnitLabel.Text = _xxx_xxxx_x____xx_x____.GetText(Decode("㏏〥㑭偭吉氵弴櫟槫櫣權在", "\u00AD|:\u0006\u0002"), 0, false);

                    row++;
                    table.Add(weekdaysLabel, 0, row, hpos: WidgetPlacement.End);
                    table.Add(weekdaysBox, 1, row);
                    height += ExtraRowHeight;
                }
                else if (recurrence._xxx____xxxxxxx___x__ == __xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.Monthly)
                {
                    intervalUnitLabel.Text = _xxx_xxxx_x____xx_x____.GetText(Decode("lV+(82\u000C\u000C^%\u001BæùáèÄÆÌÓ\u0093\u0089¤¼\u00AD\u0088\u0094", ".3G\u008F¬\u0098¬"), 0, false);

                    row++;
                    table.Add(monthlyLabel, 0, row, hpos: WidgetPlacement.End);
                    table.Add(monthlyBox, 1, row);
                    height += ExtraRowHeight;
                }
                else if (recurrence._xxx____xxxxxxx___x__ == __xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.Yearly)
                {
                    intervalUnitLabel.Text = _xxx_xxxx_x____xx_x____.GetText(Decode("㏏〥㑭偭吉氵弴櫟槫櫣權在", "Àö\u0006\u001DÀ½¢zB"), 0, false);
                }
                row++;
                table.Add(startLabel, 0, row, hpos: WidgetPlacement.End);
                table.Add(startDatePicker, 1, row);

                row++;
                table.Add(endLabel, 0, row, hpos: WidgetPlacement.End, vpos: WidgetPlacement.Start);
                table.Add(endBox, 1, row);
            }

            row++;
            table.Add(summaryCaptionLabel, 0, row, hpos: WidgetPlacement.End);
            table.Add(summaryLabel, 1, row);

            // The count entry and end-date picker are editable only when their end option is the
            // active one.
            occurrencesEntry.Sensitive = (recurrence.__xxx_xxx___xx__x__x_x_x == __xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___.AfterOccurrences);
            endDatePicker.Sensitive = (recurrence.__xxx_xxx___xx__x__x_x_x == __xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___.OnDate);

            // The height is applied after the rows are chosen. The inherited method is called with
            // the current Screen only when the dialog is visible, so it is not called while hidden
            // or during construction.
            Height = __x_x_xx__x__xx__xxxx_x_._x__xx_xxx___x__x____x ? height - PlatformHeightAdjustment : height;
            if (Visible)
            {
                __x__x_x_____x_xxx_____x(Screen);
            }
        }

        /// <summary>
        /// XORs each character with a mask computed from a seed. The seed is the sum of the key's
        /// first four characters, cut to a char. For position i the mask is (seed + i * 7) % 255,
        /// because + and % bind tighter than ^. For example, with seed 300 and i = 2 the mask is
        /// 314 % 255 = 59. The mask is below 255, so only the low eight bits of a character change,
        /// and applying the same key again restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Builds a new rule on every call instead of editing the old one, so fields whose controls
        /// are irrelevant keep the new object's defaults. For example, the count is only set for
        /// the after-count end, and the end date only for the on-date end.
        /// </summary>
        private void UpdateRecurrence()
        {
            if (!initialized)
            {
                return;
            }
            recurrence = new __xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.__xxx_xx_xx_x_xx_xxx_();
            // Both casts unbox the selected item, so each combo needs a selection. LoadRecurrence
            // sets both from the initial rule before initialized becomes true.
            recurrence._xxx____xxxxxxx___x__ = (__xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x)frequencyCombo.SelectedItem;
            recurrence._x_x_xxx_x_____xx_x_xx__ = (int)intervalCombo.SelectedItem;

            // Falls back to Never when no end option is active.
            if (endGroup.ActiveRadioButton != null)
            {
                recurrence.__xxx_xxx___xx__x__x_x_x = (__xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___)endGroup.ActiveRadioButton.Tag;
            }
            else
            {
                recurrence.__xxx_xxx___xx__x__x_x_x = __xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___.Never;
            }

            int occurrences;
            if (recurrence.__xxx_xxx___xx__x__x_x_x == __xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___.AfterOccurrences)
            {
                // Counts below 1 are raised to 1, so "0" or "-3" store 1 while the entry text
                // stays as typed. Text that does not parse, such as "" or "abc", is replaced by
                // the new object's own count.
                if (int.TryParse(occurrencesEntry.Text, out occurrences))
                {
                    occurrences = occurrences < 1 ? 1 : occurrences;
                    recurrence.___x____x_xxxxx___xx_x_x = occurrences;
                }
                else
                {
                    occurrencesEntry.Text = recurrence.___x____x_xxxxx___xx_x_x.ToString();
                }
            }
            else if (recurrence.__xxx_xxx___xx__x__x_x_x == __xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___.OnDate)
            {
                // Stores the last second of the chosen day in UTC. For example, midnight local in
                // UTC+2 becomes 22:00 UTC the previous day. Adding a day gives 22:00 UTC on the
                // chosen day, and subtracting a second gives 21:59:59 UTC, which is 23:59:59 local
                // on the chosen day. LoadRecurrence converts back with ToLocalTime.
                var endDate = endDatePicker._x_xxxx___x_x_x___x_x_xx;
                endDate = endDate.ToUniversalTime();
                endDate = endDate.AddDays(1);
                recurrence._x_x__x_x___x__x_x__xxxx = endDate.AddSeconds(-1);
            }

            // The monthly mode and start date are copied for every frequency, not only monthly.
            recurrence.__xxxx_xxx__x____x_x_xx_ = (__xxx_xx__x_x__xxxx__x_x.__xx_______xxx__xxx___)monthlyGroup.ActiveRadioButton.Tag;
            recurrence.__xxxxx_xxx____xx__x_x = startDatePicker._x_xxxx___x_x_x___x_x_xx;

            // Only the weekly frequency takes its days from the check boxes. For other frequencies
            // the boxes keep their state but do not affect the rule.
            if (recurrence._xxx____xxxxxxx___x__ == __xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.Weekly)
            {
                foreach (var weekdayCheck in weekdayChecks)
                {
                    if (weekdayCheck.Value.State == CheckBoxState.On)
                    {
                        recurrence.___xxx_x____xxx_xx_x_x__.Add(weekdayCheck.Key);
                    }
                }
            }

            if (recurrence._xxx____xxxxxxx___x__ == __xxx_xx__x_x__xxxx__x_x._x___xx___xx__x________x.Monthly &&
                 recurrence.__xxxx_xxx__x____x_x_xx_ == __xxx_xx__x_x__xxxx__x_x.__xx_______xxx__xxx___.DayOfWeek)
            {
                // Derives which occurrence of its weekday the start date is. (day - 1) / 7 + 1
                // maps days 1–7 to 1, 8–14 to 2, and so on, so day 15 gives 3. Days 29–31 give 5,
                // which becomes -1, because day 29 or later is always the last occurrence of that
                // weekday in the month: seven days on would exceed 31. The start date's weekday is
                // the only day added, since the list is fresh and the weekly branch did not run.
                var startDate = startDatePicker._x_xxxx___x_x_x___x_x_xx;
                int dayOfMonth = startDate.Day;
                int weekOfMonth = (dayOfMonth - 1) / 7 + 1;
                if (weekOfMonth == 5)
                {
                    weekOfMonth = -1;
                }
                recurrence.__xx__xxx__xxx__xxxxxxxx = weekOfMonth;
                recurrence.___xxx_x____xxx_xx_x_x__.Add(startDate.DayOfWeek);
            }

            // The summary is produced by the new rule from the start date, so it updates on every
            // change.
            summaryLabel.Text = recurrence.__xxxxxxxx_x__xxxxxx_(startDatePicker._x_xxxx___x_x_x___x_x_xx);
        }

        /// <summary>
        /// Copies the initial rule into the controls while initialized is false, so the change
        /// events this raises do not rebuild the rule.
        /// </summary>
        private void LoadRecurrence()
        {
            startDatePicker._x_xxxx___x_x_x___x_x_xx = recurrence.__xxxxx_xxx____xx__x_x;
            frequencyCombo.SelectedItem = recurrence._xxx____xxxxxxx___x__;
            intervalCombo.SelectedItem = recurrence._x_x_xxx_x_____xx_x_xx__;

            neverRadio.Active = (recurrence.__xxx_xxx___xx__x__x_x_x == __xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___.Never);
            afterRadio.Active = (recurrence.__xxx_xxx___xx__x__x_x_x == __xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___.AfterOccurrences);
            onDateRadio.Active = (recurrence.__xxx_xxx___xx__x__x_x_x == __xxx_xx__x_x__xxxx__x_x._x_x__x___x_x__xxx___.OnDate);

            // The count entry shows the rule's count only for the after-count end. Otherwise it
            // shows DefaultOccurrences.
            if (afterRadio.Active)
            {
                occurrencesEntry.Text = recurrence.___x____x_xxxxx___xx_x_x.ToString();
            }
            else
            {
                occurrencesEntry.Text = DefaultOccurrences.ToString();
            }
            // For the on-date end, the rule's end date must be present, because Value is read
            // directly and converted back to local time. For other ends the picker starts at the
            // start date.
            if (onDateRadio.Active)
            {
                endDatePicker._x_xxxx___x_x_x___x_x_xx = recurrence._x_x__x_x___x__x_x__xxxx.Value.ToLocalTime();
            }
            else
            {
                endDatePicker._x_xxxx___x_x_x___x_x_xx = recurrence.__xxxxx_xxx____xx__x_x;
            }

            dayOfWeekRadio.Active = (recurrence.__xxxx_xxx__x____x_x_xx_ == __xxx_xx__x_x__xxxx__x_x.__xx_______xxx__xxx___.DayOfWeek);
            dayOfMonthRadio.Active = (recurrence.__xxxx_xxx__x____x_x_xx_ == __xxx_xx__x_x__xxxx__x_x.__xx_______xxx__xxx___.DayOfMonth);

            // A rule with no weekdays gets its start date's weekday, so at least one box is
            // checked, matching the rule OnWeekdayToggled keeps.
            if (recurrence.___xxx_x____xxx_xx_x_x__.Count == 0)
            {
                recurrence.___xxx_x____xxx_xx_x_x__.Add(recurrence.__xxxxx_xxx____xx__x_x.DayOfWeek);
            }
            foreach (var weekdayCheck in weekdayChecks)
            {
                weekdayCheck.Value.State = recurrence.___xxx_x____xxx_xx_x_x__.Contains(weekdayCheck.Key) ? CheckBoxState.On : CheckBoxState.Off;
            }
        }

        /// <summary>
        /// After this call, Dispose no longer invokes the closed callback.
        /// </summary>
        public void _x_x_x___________xxx__xx()
        {
            cancelled = true;
        }

        /// <summary>
        /// Yields the rectangle of each date picker that has one, start picker first, so it returns
        /// zero, one or two items.
        /// </summary>
        public override IEnumerable<Rectangle> __x_xx__xx_________
        {
            get
            {
                if (startDatePicker.____x_x___x_xxxx_x__xxx_.HasValue)
                {
                    yield return startDatePicker.____x_x___x_xxxx_x__xxx_.Value;
                }
                if (endDatePicker.____x_x___x_xxxx_x__xxx_.HasValue)
                {
                    yield return endDatePicker.____x_x___x_xxxx_x__xxx_.Value;
                }
            }
        }

        /// <summary>
        /// The callback runs before base disposal and receives the rule from the latest
        /// UpdateRecurrence.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!cancelled)
            {
                onClosed(recurrence);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// True only when neither combo's drop-down list is open.
        /// </summary>
        public override bool ___xxxxx_xxxxxxx_xxxx_x
        {
            get
            {
                return !frequencyCombo.IsDropDownOpen && !intervalCombo.IsDropDownOpen;
            }
        }
    }
}
