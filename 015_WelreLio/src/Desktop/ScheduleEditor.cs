/*
 * A popup dialog that edits a recurring schedule, held as a PeriodEx: repeat unit, interval,
 * weekdays or monthly mode, start date and end rule, with a live text summary. The constructor
 * builds every widget once, copies the incoming period into them, then switches on the change
 * handlers and lays out the table. A change of unit or end type rebuilds the table rows, while
 * other edits only rebuild the period and its summary. The period is rebuilt from the widgets on
 * each change and is handed to the onChange callback when the dialog is disposed, unless Discard
 * was called first.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Core.Dtd;

namespace WelreLio.Desktop {
  /// <summary>
  /// Dialog that keeps its result in _period and reports it through the callback passed to the
  /// constructor.
  /// </summary>
  public class ScheduleEditor : PopupDialog, CancellableDialog {
    const int _WIDTH = 370;
    const int _HEIGHT = 225;
    /// <summary>
    /// Dialog height when the unit is None, because only the repeat and summary rows are shown.
    /// </summary>
    const int _NO_REPEAT_HEIGHT = 95;
    /// <summary>
    /// Added to the base height for the extra weekday or monthly row that Weekly and Monthly show.
    /// </summary>
    const int _ADDITIONAL_ROW_HEIGHT = 25;
    const int _PADDING_ADDITIONAL_HEIGHT = 5;
    /// <summary>
    /// Subtracted from the computed height on Mac in _RefreshLayout.
    /// </summary>
    const int _END_DATE_ADDITIONAL_HEIGHT = 20;
    /// <summary>
    /// Stays false until the constructor has filled the widgets. While false, _RefreshLayout and
    /// _UpdateDialogAttributes return at once, so events raised during setup cannot overwrite
    /// _period.
    /// </summary>
    bool _initialized;
    Table _table;
    Label _repeatLbl, _everyLbl, _startLbl, _endLbl, _daysOfWeekLbl, _monthlyLbl, _summaryLbl;
    DateChooser _startDate;
    Label _summary;
    ComboBox _unit, _interval;
    Label _intervalUnitLbl;
    HBox _intervalBx;
    RadioButtonGroup _endGroup;
    RadioButton _endNever, _endAfter, _endOnDate;
    TextEntry _occurrences;
    DateChooser _endDate;
    VBox _endBox;
    HBox _weekDaysBx, _monthlyBx;
    RadioButtonGroup _monthlyGroup;
    RadioButton _monthlyByDate, _monthlyByWeekDay;
    /// <summary>
    /// Set by Discard. When true, Dispose skips the onChange callback.
    /// </summary>
    bool _discarded;
    Action<PeriodEx> _onChange;
    /// <summary>
    /// Starts as the caller's object, to which _InitFields may add a weekday, and is then replaced
    /// by a new PeriodEx on every _UpdateDialogAttributes call.
    /// </summary>
    PeriodEx _period;
    List<Widget> _cancellableContent = new List<Widget>();
    /// <summary>
    /// Maps each DayOfWeek to its checkbox, so the weekday set can be read and written by key.
    /// </summary>
    Dictionary<DayOfWeek, CheckBox> _weekDaysDict = new Dictionary<DayOfWeek, CheckBox>();

    // ==============================================================================
    #region Constructor/Destructor

    public ScheduleEditor (Widget parent, PeriodEx period, Action<PeriodEx> onChange) : base(parent) {
      _period = period;
      _onChange = onChange;

      // Widgets must exist before _InitFields can copy the incoming period into them.
      _InitializeComponent ();
      _InitFields ();

      // Handlers fired while _InitFields sets values were ignored, so _period still holds the
      // caller's data up to this point.
      _initialized = true;

      // Builds the rows and, through _UpdateDialogAttributes, rebuilds _period and the summary
      // from the now-filled widgets.
      _RefreshLayout ();
    }
    #endregion
    // ==============================================================================


    // ------------------------------------------------------------------------------
    void _InitializeComponent () {
      Width = _WIDTH;
      Height = _HEIGHT;
      Padding = (WidgetSpacing)0;

      // The table is cleared and refilled on each layout change, while the widgets it holds are
      // created only once below.
      _table = new Table () {
        Margin = (WidgetSpacing)10
      };
      _cancellableContent.Add (_table);
      var vb = new VBox () {
        Margin = (WidgetSpacing)10
      };
      vb.PackStart (_table);
      Content = vb;

      // ---FIRST LINE---  
      _repeatLbl = new ThemedLabel (Localization.Translate (DecodeString ("Repeat", "ÊÕØÉ"), 0, false) + DecodeString ("\u0093", "1¿~:fm\nÎ"));
      _repeatLbl.Font = _repeatLbl.Font.WithWeight (FontWeight.Bold);

      _unit = new ThemedComboBox ();
      // Items are keyed by the enum value, so _InitFields can select by _period.Unit and
      // _UpdateDialogAttributes casts SelectedItem back to the enum.
      _unit.Items.Add (ForecastablePeriodUnit.None, Localization.Translate (DecodeString ("z\\Q&&86:H?\u0011\u0018÷ûâòðÆÉ\u009Dô¤¾ª¤", "«Ù¼ëO¾b\u001C=>Z\u0094\u0016\""), 0, false));
      _unit.Items.Add (ForecastablePeriodUnit.Daily, Localization.Translate (DecodeString ("¹\u009D\u0096ffxvz\u0008\u007FQX7;\"20\u0006\t]>àáãï", "gÁyK("), 0, false));
      _unit.Items.Add (ForecastablePeriodUnit.Weekly, Localization.Translate (DecodeString ("Only on made days", "\u0089!Cæ\u0085^ÓôÝU"), 0, false));
      _unit.Items.Add (ForecastablePeriodUnit.Monthly, Localization.Translate (DecodeString ("¢\u0094hi\u007FsOM\u0001dX'> +\u0005\t\r\u0010RÎåÿì÷ÊÔ", "sU┌7RI╗»"), 0, false));
      _unit.Items.Add (ForecastablePeriodUnit.Yearly, Localization.Translate (DecodeString ("Custom", ""), 0, false));
      // The unit decides which rows exist, so a change here needs a full layout rather than a
      // value update.
      _unit.SelectionChanged += HandleLayoutChanged;

      _everyLbl = new ThemedLabel (Localization.Translate (DecodeString ("Every", "í\u0005²nÛ²§Ò\u008EWÇ¾\u0090"), 0, false) + DecodeString ("á", "Ý4ÒöÁ\u009C¢¸>"));
      _everyLbl.Font = _everyLbl.Font.WithWeight (FontWeight.Bold);

      _interval = new ThemedComboBox ();
      _interval.SelectionChanged += HandleValueChanged;
      // Items are plain ints from 1 to 30, and _UpdateDialogAttributes casts the selection
      // straight back to int.
      for (int i = 1; i <= 30; i++) {
        _interval.Items.Add (i);
      }
      _intervalUnitLbl = new ThemedLabel ();
      _intervalBx = new HBox ();
      _intervalBx.PackStart (_interval);
      _intervalBx.PackStart (_intervalUnitLbl);
      _daysOfWeekLbl = new ThemedLabel (Localization.Translate (DecodeString ("lV+(82\u000C\u000C^%\u001BæùáèÄÆÌÓ\u0093\u0096®¢¼\u0081\u0093¡\u009B", "∙\x0fvèΓ╚òáâákìü■ô«£"), 0, false) + DecodeString (".", "t\u0006h1#î(\u009AÃö"));
      _daysOfWeekLbl.Font = _daysOfWeekLbl.Font.WithWeight (FontWeight.Bold);


      var btn = new ThemedCheckBox (Localization.Translate (DecodeString ("Sun", "¨¦X+Ýà\u008FÓ"), 0, false));
      // All seven checkboxes share this handler, which keeps at least one day checked.
      btn.Toggled += HandleBtnWeekDayCheckToggled;
      _weekDaysDict.Add (DayOfWeek.Sunday, btn);

      var btn1 = new ThemedCheckBox (Localization.Translate (DecodeString ("\u0004>3\0\0\u001A\u0014ä¦ÝóþÑÙÀÜ®¤«û\u009A\u008A\u0098\u0082\u008CLbzayQg^V['4", "%û╦██╦sK»¬aA:6R▌§©"), 0, false));
      btn1.Toggled += HandleBtnWeekDayCheckToggled;
      _weekDaysDict.Add (DayOfWeek.Monday, btn1);

      var btn2 = new ThemedCheckBox (Localization.Translate (DecodeString ("ÆðÍÂÂÜÒ¦ä\u0083½¼\u0093\u009F\u0086\u009Emit6YO_GO\u000E,$#;\u00178\u0006\u001Fòìîï", "æ\u0019\u00ADä·B\\Â^"), 0, false));
      btn2.Toggled += HandleBtnWeekDayCheckToggled;
      _weekDaysDict.Add (DayOfWeek.Tuesday, btn2);

      var btn3 = new ThemedCheckBox (Localization.Translate (DecodeString ("äÞÓ\u00A0\u00A0º´\u0084Æ½\u0093\u009Ep~a\u007FOKJ\u0018{-9!-,\u0002\u001A\u0001\u0019ñÝôüñÃÞÐÚ»", "\u008E\u0019M»JyCÕ}"), 0, false));
      btn3.Toggled += HandleBtnWeekDayCheckToggled;
      _weekDaysDict.Add (DayOfWeek.Wednesday, btn3);

      var btn4 = new ThemedCheckBox (Localization.Translate (DecodeString ("Thu", "N\rA1`;9d"), 0, false));
      btn4.Toggled += HandleBtnWeekDayCheckToggled;
      _weekDaysDict.Add (DayOfWeek.Thursday, btn4);

      var btn5 = new ThemedCheckBox (Localization.Translate (DecodeString ("Fri", "xð\u0003\u0097·2\nnïöù"), 0, false));
      btn5.Toggled += HandleBtnWeekDayCheckToggled;
      _weekDaysDict.Add (DayOfWeek.Friday, btn5);

      var btn6 = new ThemedCheckBox (Localization.Translate (DecodeString ("üÆÛØ¨¢¼¼Îµ\u008B\u0096\u0089vywwCB\0sU19%\u0014:\u0012\u0019\u0011\tÑèäâìÁÍÊ", "[rl~\x7f___ÑÈ╬]ai^\x1e.(.;==paV)rô»oL\\"), 0, false));
      btn6.Toggled += HandleBtnWeekDayCheckToggled;
      _weekDaysDict.Add (DayOfWeek.Saturday, btn6);

      _weekDaysBx = new HBox ();
      _weekDaysBx.PackStart (btn);
      _weekDaysBx.PackStart (btn1);
      _weekDaysBx.PackStart (btn2);
      _weekDaysBx.PackStart (btn3);
      _weekDaysBx.PackStart (btn4);
      _weekDaysBx.PackStart (btn5);
      _weekDaysBx.PackStart (btn6);

      // ---SECOND LINE---
      _monthlyLbl = new ThemedLabel (Localization.Translate (DecodeString ("\u000B\u000F\0\u0011\u0017ëçõ¹ÌÀÏÆÈ³\u00AD¡µ¸Ê¹\u0097\u0089di{Td", "Àñ{1\u0083ä}q3B"), 0, false) + DecodeString ("0", "ì8\u0019Ë´¢H\u008E"));
      _monthlyLbl.Font = _monthlyLbl.Font.WithWeight (FontWeight.Bold);

      _monthlyGroup = new RadioButtonGroup ();
      // Switching between by-date and by-weekday only changes values, not rows, so it takes the
      // lighter handler.
      _monthlyGroup.ActiveRadioButtonChanged += HandleValueChanged;
      _monthlyByDate = new ThemedRadioButton () {
        Label = Localization.Translate (DecodeString ("|F[X(\"<<N5\u000B\u0016\tñøôöüÃ\u0083ðÚ»\u0086¶\u009A±\u008B\u0098\u009B", "2\u00ADåbê\u0011´¥Ç,a"), 0, false),
        Group = _monthlyGroup,
        Tag = ForecastableMonthlyType.ByDate,
      };
      _monthlyByWeekDay = new ThemedRadioButton () {
        Label = Localization.Translate (DecodeString ("OKDU[W+)}\u0008\u0004\u000B\u001A\u0004\u000Fáåñü\u008EãÏÌó¥\u009D´½´", "ù«ù{\u009B"), 0, false),
        Group = _monthlyGroup,
        Tag = ForecastableMonthlyType.ByWeekDay,
      };
      _monthlyBx = new HBox ();
      _monthlyBx.PackStart (_monthlyByDate);
      _monthlyBx.PackStart (_monthlyByWeekDay);

      _startLbl = new ThemedLabel (Localization.Translate (DecodeString ("rDY^. >2p7\t\u0010\u000FóúêøþÁ\u0085áÍ¡µº¦\u0093\u008D", "ü"), 0, false) + DecodeString ("\u001E", "Jßk\u008Eæ\u0015\tÛ²Zó"));
      _startLbl.Font = _startLbl.Font.WithWeight (FontWeight.Bold);

      _startDate = new DateChooser () {
        MaxDays = 36500,
        WidthRequest = 100,
      };
      _startDate.ValueChanged += HandleValueChanged;
      _endLbl = new ThemedLabel (Localization.Translate (DecodeString ("ê¬¡¶¶\u0088\u0086\u008AØ¯`ofhSMAUXj\u000E<=\u0013", "a\u0018º\u008A;º|ôIÖ»¤µ`"), 0, false) + DecodeString ("Î", "òItDªp)"));
      _endLbl.Font = _endLbl.Font.WithWeight (FontWeight.Bold);

      _endGroup = new RadioButtonGroup ();
      // The end type decides which of the occurrences box and the end date are enabled, and
      // _RefreshLayout sets that, so a change here needs a layout.
      _endGroup.ActiveRadioButtonChanged += HandleLayoutChanged;
      _endNever = new ThemedRadioButton () {
        Label = Localization.Translate (DecodeString ("\\f{xHB\\\\n\u0015+6)\u0011\u0018\u0014\u0016\u001Cã£ÚþÔÌÂ", "\u0080C\u009B¨\"@û\"ó|`z¶[÷¨"), 0, false),
        Group = _endGroup,
        Tag = ForecastableEndType.Never,
      };

      _endAfter = new ThemedRadioButton () {
        Label = Localization.Translate (DecodeString (";\u001F\u0010áçû÷Å\u0089üÐß¶¸£½±\u0085\u0088Úºe~tj", "\u009FûÜöJ_\u008AI"), 0, false),
        Group = _endGroup,
        Tag = ForecastableEndType.AfterOccurrences,
      };

      _endOnDate = new ThemedRadioButton () {
        Label = Localization.Translate (DecodeString ("+ïàñ÷ËÇÕ\u0099ì\u00A0¯¦¨\u0093\u008D\u0081\u0095\u0098+C}XT\\[YS", "ÍxôDÞò/·"), 0, false),
        Group = _endGroup,
        Tag = ForecastableEndType.OnDate,
      };

      _occurrences = new ThemedTextEntry {
        WidthRequest = 30,
      };
      // Fires on each keystroke, and each one reparses the count in _UpdateDialogAttributes.
      _occurrences.Changed += HandleValueChanged;
      _endDate = new DateChooser () {
        MaxDays = 36500,
      };
      _endDate.ValueChanged += HandleValueChanged;
      _endBox = new VBox ();
      var afterBx = new HBox ();
      var onDateBx = new HBox ();
      afterBx.PackStart (_endAfter);
      afterBx.PackStart (_occurrences);
      afterBx.PackStart (new ThemedLabel (Localization.Translate (DecodeString ("ªo`qwKGU\u0019l /&(\u0013\r\u0001\u0015\u0018ªÄñúÕÕÜÐÒ\u00A0¯¢", "r╘ºÇ¹æ▄▄Ä╣O╦è«úåÔî║"), 0, false)));
      onDateBx.PackStart (_endOnDate);
      onDateBx.PackStart (_endDate);
      _endBox.PackStart (_endNever);
      _endBox.PackStart (afterBx);
      _endBox.PackStart (onDateBx);


      _summaryLbl = new ThemedLabel (Localization.Translate (DecodeString ("∙$┼╞»ªv", "é\u0087kØìÀ«\u0092.É"), 0, false) + DecodeString ("Y", "zL÷¤Å\u0019J]\u0080\u00AD¬"));
      _summaryLbl.Font = _summaryLbl.Font.WithWeight (FontWeight.Bold);

      _summary = new ThemedLabel () {
        Wrap = WrapMode.Word
      };
      _summary.Font = _summary.Font.WithWeight (FontWeight.Bold);

      Shown += HandleShown;

      // Activating each button in turn gives both groups an active button before _InitFields picks
      // the real one; any handler fired here returns early because _initialized is still false.
      _endNever.Active = true;
      _endAfter.Active = true;
      _monthlyByDate.Active = true;
      _monthlyByWeekDay.Active = true;
    }
    /// <summary>
    /// Sets the keyboard order across all inputs once the dialog is shown, including widgets that
    /// the current layout leaves out of the table.
    /// </summary>
    void HandleShown (object sender, EventArgs e) {
      FocusChain.Set (new Widget[]{_unit, _interval, _weekDaysDict [DayOfWeek.Sunday]
        , _weekDaysDict [DayOfWeek.Monday], _weekDaysDict [DayOfWeek.Tuesday], _weekDaysDict [DayOfWeek.Wednesday]
        , _weekDaysDict [DayOfWeek.Thursday], _weekDaysDict [DayOfWeek.Friday], _weekDaysDict [DayOfWeek.Saturday]
        , _monthlyByDate, _monthlyByWeekDay, _startDate, _endNever, _endAfter, _occurrences, _endOnDate, _endDate
      });
    }
    /// <summary>
    /// Builds a string by XOR-ing each character of text with a value derived from key. That value
    /// starts as the sum of the first four characters of key and grows by 7 per position, taken
    /// modulo 255; for instance, if that sum were 100, character 0 would be XOR-ed with 100 and
    /// character 1 with 107.
    /// </summary>
    static string DecodeString (string text, string key) {
      char a = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        // The % is applied before ^, so each character is XOR-ed with (a + i*7) % 255.
        chars[i] = (char)(chars[i] ^ (a + i * 7) % 255);
      }
      return new string(chars);
    }

    // ---------------------------------------------------------------------------
    void HandleBtnWeekDayCheckToggled (object sender, EventArgs e) {
      // If all buttons are unchecked, lets check the one just toggled again.
      bool anyBtnChecked = false;
      // Scans every checkbox, including the one just toggled, which already shows its new state.
      foreach (var btn in _weekDaysDict) {
        anyBtnChecked = anyBtnChecked || btn.Value.State == CheckBoxState.On;
      }
      // If that toggle cleared the last checked day, the toggled box is switched back on, so a
      // weekly schedule always has at least one day.
      if (!anyBtnChecked)
        ((CheckBox)sender).State = CheckBoxState.On;

      _UpdateDialogAttributes ();
    }
    void HandleValueChanged (object sender, EventArgs e) {
      _UpdateDialogAttributes ();
    }
    void HandleLayoutChanged (object sender, EventArgs e) {
      _RefreshLayout ();
    }
    /// <summary>
    /// Clears the table and adds rows for the current unit, one row per pos step, while tracking a
    /// height that grows with each extra row.
    /// </summary>
    void _RefreshLayout () {
      if (!_initialized) {
        return;
      }

      // Runs first so that _period.Unit reflects the combo box before it is used to choose rows.
      _UpdateDialogAttributes ();
      _table.Clear ();
      int actualHeight = _HEIGHT;
      var pos = 0;

      _table.Add (_repeatLbl, 0, pos, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
      _table.Add (_unit, 1, pos, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

      // With no repetition, only the repeat row and the summary row remain, so the interval, start
      // and end rows are skipped.
      if (_period.Unit == ForecastablePeriodUnit.None) {
        actualHeight = _NO_REPEAT_HEIGHT;
      } else {
        pos++;
        _table.Add (_everyLbl, 0, pos, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
        _table.Add (_intervalBx, 1, pos, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

        if (_period.Unit == ForecastablePeriodUnit.Daily) {
          _intervalUnitLbl.Text = Localization.Translate (DecodeString ("_{tEKG[Ym\u00184;*\u0014\u001F\u0011\u0015áì¾ÓÿÜß", "ƒã§▌SdJKM@T}{«╝º╗│╔"), 0, false);
        } else if (_period.Unit == ForecastablePeriodUnit.Weekly) {
          _intervalUnitLbl.Text = Localization.Translate (DecodeString ("\u0015!\"31\r\u0005\u0017WÒâíàîÑÏßÛÚè\u009A±¾\u0089\u009A", "\\.-\u0089é\u008EùÖ©"), 0, false);
          pos++;
          _table.Add (_daysOfWeekLbl, 0, pos, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
          _table.Add (_weekDaysBx, 1, pos, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
          // For example, Weekly gives 225 + 25 = 250, and on Mac 250 - 20 = 230.
          actualHeight += _ADDITIONAL_ROW_HEIGHT;
        } else if (_period.Unit == ForecastablePeriodUnit.Monthly) {
          _intervalUnitLbl.Text = Localization.Translate (DecodeString (")íæ÷õÉÉË\u009Bî¦©¤ª\u00AD\u0083\u0083\u0097\u009E-G~vkN^", "À\u008FBê\u0085Å½©oE"), 0, false);
          pos++;
          _table.Add (_monthlyLbl, 0, pos, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
          _table.Add (_monthlyBx, 1, pos, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
          actualHeight += _ADDITIONAL_ROW_HEIGHT;
        } else if (_period.Unit == ForecastablePeriodUnit.Yearly) {
          _intervalUnitLbl.Text = Localization.Translate (DecodeString ("ÕáâóñÍÅ×\u0097\u0092¢\u00AD\u00A0®\u0091\u008F\u009F\u009Be)Wp}QY", "£«íîðÊÊ╠ùóöûøåïåª"), 0, false);
        }

        pos++;
        _table.Add (_startLbl, 0, pos, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
        _table.Add (_startDate, 1, pos, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        pos++;
        _table.Add (_endLbl, 0, pos, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Start);
        _table.Add (_endBox, 1, pos, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
      }

      pos++;
      _table.Add (_summaryLbl, 0, pos, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill);
      _table.Add (_summary, 1, pos, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

      // Only the input for the chosen end type is enabled; the other keeps its value in case the
      // user switches back.
      _occurrences.Sensitive = _period.Type == ForecastableEndType.AfterOccurrences;
      _endDate.Sensitive = _period.Type == ForecastableEndType.OnDate;

      Height = PlatformInfo.IsMac ? actualHeight - _END_DATE_ADDITIONAL_HEIGHT : actualHeight;
      // Resizing can push a visible popup off-screen, so it is refitted. Before it is shown, the
      // height is simply set.
      if (Visible) {
        FitToScreen (Screen);
      }
    }
    /// <summary>
    /// Rebuilds _period from scratch from the widget values, then refreshes the summary text. Data
    /// moves only from the widgets into the period; the widgets are never updated from it, except
    /// to reset an unparsable occurrences entry.
    /// </summary>
    void _UpdateDialogAttributes () {
      if (!_initialized) {
        return;
      }
      // A fresh object means fields for a different unit or end type keep the PeriodEx defaults
      // instead of values left over from earlier edits.
      _period = new PeriodEx ();
      _period.Unit = (ForecastablePeriodUnit)_unit.SelectedItem;
      _period.Interval = (int)_interval.SelectedItem;
      // If the group reports no active button, the end type falls back to Never.
      if (_endGroup.ActiveRadioButton != null) {
        _period.Type = (ForecastableEndType)_endGroup.ActiveRadioButton.Tag;
      } else { // I don't know why, it seems to loose it sometimes ?
        _period.Type = ForecastableEndType.Never;
      }

      if (_period.Type == ForecastableEndType.AfterOccurrences) {
        int nbOf;
        if (int.TryParse (_occurrences.Text, out nbOf)) {
          // Counts below 1 are raised to 1, so typing 0 or -3 gives one occurrence.
          nbOf = nbOf < 1 ? 1 : nbOf;
          _period.Occurrences = nbOf;
        } else {
          // On text that is not a number, the entry is reset to the fresh period's default count,
          // and that default stays in _period.
          _occurrences.Text = _period.Occurrences.ToString ();
        }
      } else if (_period.Type == ForecastableEndType.OnDate) {
        var dt = _endDate.Value;
        dt = dt.ToUniversalTime ();
        dt = dt.AddDays (1);
        // The chosen day is turned into UTC, moved forward one day and back one second, so a date
        // at local midnight becomes the last second of that day, in UTC.
        _period.EndDate = dt.AddSeconds (-1);
      }
      // Read whatever the unit is, so the monthly choice survives a switch to another unit and
      // back.
      _period.MonthlyType = (ForecastableMonthlyType)_monthlyGroup.ActiveRadioButton.Tag;
      _period.StartDate = _startDate.Value;

      // Weekdays are collected only for Weekly. For Monthly by weekday, one day is added below
      // instead.
      if (_period.Unit == ForecastablePeriodUnit.Weekly) {
        foreach (var btn in _weekDaysDict) {
          if (btn.Value.State == CheckBoxState.On) {
            _period.WeekDays.Add (btn.Key);
          }
        }
      }

      if (_period.Unit == ForecastablePeriodUnit.Monthly && _period.MonthlyType == ForecastableMonthlyType.ByWeekDay) {
        var dt = _startDate.Value;
        // Gives the week of the month of the start day: days 1 to 7 give 1, days 8 to 14 give 2,
        // and day 23 gives 22 / 7 + 1 = 4.
        int nb = (dt.Day - 1) / 7 + 1;
        // Days 29 to 31 give 5, which is stored as -1. For example, day 30 gives 29 / 7 + 1 = 5,
        // which becomes -1.
        nb = nb == 5 ? -1 : nb;
        _period.MonthlyDayNb = nb;
        _period.WeekDays.Add (dt.DayOfWeek);
      }

      // The summary text always reflects the just-rebuilt period.
      _summary.Text = _period.GetDescription (_startDate.Value);
    }

    // ------------------------------------------------------------------------------
    void _InitFields () {
      // Copies the caller's period into the widgets. It must run before _initialized is set, so
      // the change events it raises do not replace _period halfway through.
      _startDate.Value = _period.StartDate;
      _unit.SelectedItem = _period.Unit;
      _interval.SelectedItem = _period.Interval;

      // Exactly one of the three ends up active for a known end type, and that overrides the
      // defaults set in _InitializeComponent.
      _endNever.Active = _period.Type == ForecastableEndType.Never;
      _endAfter.Active = _period.Type == ForecastableEndType.AfterOccurrences;
      _endOnDate.Active = _period.Type == ForecastableEndType.OnDate;

      if (_endAfter.Active) {
        _occurrences.Text = _period.Occurrences.ToString ();
      } else {
        // When the period has no occurrence count of its own, the entry is prefilled with 5 for
        // the user's convenience.
        _occurrences.Text = 5.ToString ();
      }

      if (_endOnDate.Active) {
        // EndDate must have a value when the type is OnDate. It is stored in UTC and shown in
        // local time, the reverse of the conversion in _UpdateDialogAttributes.
        _endDate.Value = _period.EndDate.Value.ToLocalTime ();
      } else {
        // Otherwise the end date picker starts at the start date.
        _endDate.Value = _period.StartDate;
      }

      _monthlyByWeekDay.Active = _period.MonthlyType == ForecastableMonthlyType.ByWeekDay;
      _monthlyByDate.Active = _period.MonthlyType == ForecastableMonthlyType.ByDate;

      // An empty weekday set gets the start date's weekday, which mutates the caller's PeriodEx,
      // so at least one checkbox is on.
      if (_period.WeekDays.Count == 0) {
        _period.WeekDays.Add (_period.StartDate.DayOfWeek);
      }
      foreach (var btn in _weekDaysDict) {
        btn.Value.State = _period.WeekDays.Contains (btn.Key) ? CheckBoxState.On : CheckBoxState.Off;
      }
    }

    #region CancellableDialog implementation
    /// <summary>
    /// Only marks the dialog. The callback is skipped later in Dispose.
    /// </summary>
    public void Discard () {
      _discarded = true;
    }
    #endregion

    /// <summary>
    /// Reports the open calendar popups of both date choosers, since these lie outside the dialog's
    /// own bounds.
    /// </summary>
    public override IEnumerable<Rectangle> CancellableAreas {
      get {
        if (_startDate.PopupArea.HasValue) {
          yield return _startDate.PopupArea.Value;
        }

        if (_endDate.PopupArea.HasValue) {
          yield return _endDate.PopupArea.Value;
        }
      }
    }

    /// <summary>
    /// Delivers the last rebuilt period to the caller when the dialog goes away, unless it was
    /// discarded. The callback runs before the base disposal.
    /// </summary>
    protected override void Dispose (bool disposing) {
      if (!_discarded) {
        _onChange (_period);
      }
      base.Dispose (disposing);
    }

    /// <summary>
    /// Returns false while either combo box has its drop-down list open.
    /// </summary>
    public override bool NoChildrenFocused {
      get {
        return !_unit.IsDropDownOpen && !_interval.IsDropDownOpen;
      }
    }
  }
}
