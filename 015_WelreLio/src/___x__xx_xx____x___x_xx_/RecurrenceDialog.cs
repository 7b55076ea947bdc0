using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SkiaSharp;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using Xwt;
using Xwt.Drawing;
using Application = Xwt.Application;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class RecurrenceDialog : _xx_x_x_x______x_xx_x, CancellableDialog
    {
        private const int DialogWidth = 370;
        private const int DefaultHeight = 225;
        private const int CollapsedHeight = 95;
        private const int ExtraRowHeight = 25;
        private const int DefaultOccurrences = 5;
        private const int PlatformHeightAdjustment = 20;
        
        private bool _initialized;
        private Table _table;
        private Label _repeatLabel;
        private Label _everyLabel;
        private Label _startLabel;
        private Label _endLabel;
        private Label _weekDaysLabel;
        private Label _monthlyLabel;
        private Label _summaryLabel;
        private ____x__xxx__xx___x___ _startDatePicker;
        private Label _summaryText;
        private ComboBox _frequencyCombo;
        private ComboBox _intervalCombo;
        private Label _intervalUnitLabel;
        private HBox _intervalBox;
        private RadioButtonGroup _endGroup;
        private RadioButton _noEndRadio;
        private RadioButton _endAfterRadio;
        private RadioButton _endByRadio;
        private TextEntry _occurrencesEntry;
        private ____x__xxx__xx___x___ _endDatePicker;
        private VBox _endBox;
        private HBox _weekDaysBox;
        private HBox _monthlyBox;
        private RadioButtonGroup _monthlyGroup;
        private RadioButton _dayOfMonthRadio;
        private RadioButton _weekdayOfMonthRadio;

        private bool _cancelled;
        private Action<_xx_x___xxx__xx___x__._x___xxx__xx_xxxxx_xx_x> _onClosed;
        private _xx_x___xxx__xx___x__._x___xxx__xx_xxxxx_xx_x _recurrence;
        private List<Widget> _widgets = new();
        private Dictionary<DayOfWeek, CheckBox> _dayCheckBoxes = new();

        public RecurrenceDialog(
            Widget parent,
            _xx_x___xxx__xx___x__._x___xxx__xx_xxxxx_xx_x recurrence,
            Action<_xx_x___xxx__xx___x__._x___xxx__xx_xxxxx_xx_x> onClosed
        ) : base(parent)
        {
            _recurrence = recurrence;
            _onClosed = onClosed;
            BuildWidgets();
            LoadRecurrence();
            _initialized = true;
            UpdateLayout();
        }

        private void BuildWidgets()
        {
            Width = DialogWidth;
            Height = DefaultHeight;
            Padding = 0;
            _table = new Table() { Margin = 10 };
            _widgets.Add(_table);
            
            var content = new VBox() { Margin = 10 };
            content.PackStart(_table);
            Content = content;
            
            _repeatLabel = new ___xx__x_xx__xxxx__x(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "¸\u009A\u0097geyy{\u000B~VY4:=33\u0007\u000E\\+å÷ëôèÐ",
                            "7%\u001Bu\u008D÷ÙúQ"),
                        0,
                        false) +
                Unscramble("C", "_±å\u0082¾\u008Eæ"));
            _repeatLabel.Font = _repeatLabel.Font.WithWeight(FontWeight.Bold);
            _frequencyCombo = new _x__x_xx_x__x_xxx_____x_();
            _frequencyCombo.Items.Add(_x_xx______xxx_____xx_x.None,
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "óÇØÙ¯£¿½ñ´\u0088\u0097\u008Eqxtv|C\u0003z^4,\"",
                            ")%F\u0013©Zjå4"),
                        0,
                        false));
            _frequencyCombo.Items.Add(_x_xx______xxx_____xx_x.Daily,
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            ";S\u007fozyI¾LÖÍ",
                            "WYWUYîÓýõÙP01"),
                        0,
                        false));
            _frequencyCombo.Items.Add(_x_xx______xxx_____xx_x.Weekly,
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "Ôõ½Íø£ì¢à\u0098©\u0091<66{~vU\t8Q4pS",
                            "'µØÐ"),
                        0,
                        false));
            _frequencyCombo.Items.Add(_x_xx______xxx_____xx_x.Monthly,
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "ûÑ¿Ë×Ö£\u0083\u0081§\u0012—ô\u0089\u0096\u0086PJX^H¨­åãâìÆó´ÁªÄ«BA",
                            "'µ@9Ø¦XÐÈ"),
                        0,
                        false));
            _frequencyCombo.Items.Add(_x_xx______xxx_____xx_x.Yearly,
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "¤Ïáíé¬ÅÂÊÐ½³øõ\u008f¼¿»ottjyx-7\u0005o\u0013\a*5)fc ",
                            "\u0081<h(ØuÒ×Ó"),
                        0,
                        false));
            _frequencyCombo.SelectionChanged += OnLayoutChanged;
            _everyLabel = new ___xx__x_xx__xxxx__x(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble("ׯ©\u0093½\u0085Ä³ü÷\u008bæ½«\u0009", "}\u008F÷ÒõÙq"),
                        0,
                        false) +
                Unscramble("ç", "+=\u008Béå.G\u0014"));
            _everyLabel.Font = _everyLabel.Font.WithWeight(FontWeight.Bold);
            _intervalCombo = new _x__x_xx_x__x_xxx_____x_();
            _intervalCombo.SelectionChanged += OnValueChanged;
            for (int i = 1; i <= 30; i++)
                _intervalCombo.Items.Add(i);
            _intervalUnitLabel = new ___xx__x_xx__xxxx__x();
            _intervalBox = new HBox();
            _intervalBox.PackStart(_intervalCombo);
            _intervalBox.PackStart(_intervalUnitLabel);
            
            _weekDaysLabel = new ___xx__x_xx__xxxx__x(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "9\u001D\u0016çåùùû\u008BþÖÙ´º½³³\u0087\u008EÜ«dxjwikE",
                            "ç³kf&HÕÔ"),
                        0,
                        false) +
                Unscramble("ò", ""));
            _weekDaysLabel.Font = _weekDaysLabel.Font.WithWeight(FontWeight.Bold);
            
            var sundayCheckBox = new __x__xxx___x__xxxxxx__x_(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "n(%*:4\n\u000E\\+åäûçîÆÄÒÝ\u0091\u0080¤¦¨\u0096¥\u0095\u0083\u008Ac\u007FGnLMQN",
                            "KÊDß\u0092"),
                        0,
                        false));
            sundayCheckBox.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Sunday, sundayCheckBox);
            var mondayCheckBox = new __x__xxx___x__xxxxxx__x_(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "÷áôÏ× \n/-C: +,\u001d9¶RÕÚÙÛÁù",
                            "´\u0083É\u0006"),
                        0,
                        false));
            mondayCheckBox.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Monday, mondayCheckBox);
            var tuesdayCheckBox = new __x__xxx___x__xxxxxx__x_(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "o+$5;7\u000B\t](äëúäïÁÅÑÜî\u0081§§¯\u0097¦\u0094\u008Ctb|AiFYUYF",
                            "¾g\u0014\u0001ËÐ"),
                        0,
                        false));
            tuesdayCheckBox.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Tuesday, tuesdayCheckBox);
            var wednesdayCheckBox = new __x__xxx___x__xxxxxx__x_(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(Unscramble("7!<êýæ", "7!<>\">õ\u0006¡\u0016"),
                        0,
                        false));
            wednesdayCheckBox.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Wednesday, wednesdayCheckBox);
            var thursdayCheckBox = new __x__xxx___x__xxxxxx__x_(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(Unscramble("bkmw®£«¯©", "ðú\u008Cpíéf¼m"),
                        0,
                        false));
            thursdayCheckBox.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Thursday, thursdayCheckBox);
            var fridayCheckBox = new __x__xxx___x__xxxxxx__x_(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "§\u0093ol|~p@\u0002a_\"==$8\n\u0008\u0017WÆîüæèïÏÅÌÚ´\u008B¦²\u0086\u0088\u0089",
                            "¶O\u009AS\u0019ÉF)\rñ£«"),
                        0,
                        false));
            fridayCheckBox.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Friday, fridayCheckBox);
            var saturdayCheckBox = new __x__xxx___x__xxxxxx__x_(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(Unscramble("\no|qxFIT", "îÝòÇ"),
                        0,
                        false));
            saturdayCheckBox.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Saturday, saturdayCheckBox);
            _weekDaysBox = new HBox();
            _weekDaysBox.PackStart(sundayCheckBox);
            _weekDaysBox.PackStart(mondayCheckBox);
            _weekDaysBox.PackStart(tuesdayCheckBox);
            _weekDaysBox.PackStart(wednesdayCheckBox);
            _weekDaysBox.PackStart(thursdayCheckBox);
            _weekDaysBox.PackStart(fridayCheckBox);
            _weekDaysBox.PackStart(saturdayCheckBox);
            
            _monthlyLabel = new ___xx__x_xx__xxxx__x(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "JLAVV(&*x\u000F\u0001\u0008\u0007\u000Bòâàöù\u008DøÔÈÚ§¹\u0096¢",
                            "æ»\u000Bp\u0080\"#\u0001ÁâÇ"),
                        0,
                        false) +
                Unscramble("`", "»\u0089ÐDÓÃÆ"));
            _monthlyLabel.Font = _monthlyLabel.Font.WithWeight(FontWeight.Bold);
            _monthlyGroup = new RadioButtonGroup();
            _monthlyGroup.ActiveRadioButtonChanged += OnValueChanged;
            _dayOfMonthRadio = new __x__x_xxx__xx__x_x____
            {
                Label = __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "UabsqMEW\u0017\u0012\"- .\u0011\u000F\u001F\u001B\u001A¨ÉõâíÏýØÐ±¤",
                            "óX÷¼};ºço\u001Dª"),
                        0,
                        false),
                Group = _monthlyGroup,
                Tag = _x_____x_xx__xxxxxxxx_x_.DayOfMonth
            };
            _weekdayOfMonthRadio = new __x__x_xxx__xx__x_x____
            {
                Label = __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "nnn\"0.-uu!#,s|UF6-9\u0003\u001a+19-OY[,+2:8[F)4?<åãúô",
                            "|¢ÛØ\u0012\u008eîÂÎòÙ"),
                        0,
                        false),
                Group = _monthlyGroup,
                Tag = _x_____x_xx__xxxxxxxx_x_.WeekdayOfMonth
            };
            _monthlyBox = new HBox();
            _monthlyBox.PackStart(_dayOfMonthRadio);
            _monthlyBox.PackStart(_weekdayOfMonthRadio);
            
            _startLabel = new ___xx__x_xx__xxxx__x(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "eQR#!=5\u0007G\"\u0012\u001DðþáÿÏËÊ\u0098î°ª\u00A0\u00AD\u0093¨\u0080",
                            "dOd\u0019pH,ÖJ\u001A"),
                        0,
                        false) +
                Unscramble("a", "¡\u0098î2{\u0087M$¢"));
            _startLabel.Font = _startLabel.Font.WithWeight(FontWeight.Bold);
            _startDatePicker = new ____x__xxx__xx___x___ { ___x__x___xx____xx___xxx = 36500 };
            _startDatePicker.WidthRequest = 100;
            _startDatePicker.___x_x__xxxxxxx____xxx_ += OnValueChanged;
            _endLabel = new ___xx__x_xx__xxxx__x(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "÷ÃÜÝÓ¯£±õ°\u008C\u0093\u0082\u008CthzxG\u0007uYZ6",
                            "\n%®ÅI¹%ù\u0081@"),
                        0,
                        false) +
                Unscramble("¥", "ü\u0013í¡\ntÓË\u0019Y"));
            _endLabel.Font = _endLabel.Font.WithWeight(FontWeight.Bold);
            
            _endGroup = new RadioButtonGroup();
            _endGroup.ActiveRadioButtonChanged += OnLayoutChanged;
            _noEndRadio = new __x__x_xxx__xx__x_x____
            {
                Label = __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble("ÊÌÁÖÖ¨¦ªø\u008F\u0081\u0088\u0087\u008Bsmaux\neWO%5",
                            "±\u0014Ýú\tX4"),
                        0,
                        false),
                Group = _endGroup,
                Tag = __xx_xx__xxxxx__xx___x__.NoEnd
            };
            _endAfterRadio = new __x__x_xxx__xx__x_x____
            {
                Label = __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(Unscramble("ß·äÜÄǸʿóà³", "B^èJ6\u009FW\u0083"), 0,
                        false),
                Group = _endGroup,
                Tag = __xx_xx__xxxxx__xx___x__.EndAfter
            };
            _endByRadio = new __x__x_xxx__xx__x_x____
            {
                Label = __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(
                        Unscramble(
                            "ÎÎÍÓÑ«¹ïñ\u0016\u0095¥°nzfp(\tw[SOJ\u000fcQKJTVKPKt0\u00031wNLwW/=D##saXZT[\\?ýúUM",
                            "×á"),
                        0,
                        false),
                Group = _endGroup,
                Tag = __xx_xx__xxxxx__xx___x__.EndBy
            };
            _occurrencesEntry = new _x__xxx_x_xx_xx____xx_x();
            _occurrencesEntry.WidthRequest = 30;
            _occurrencesEntry.Changed += OnValueChanged;
            _endDatePicker = new ____x__xxx__xx___x___ { ___x__x___xx____xx___xxx = 36500 };
            _endDatePicker.___x_x__xxxxxxx____xxx_ += OnValueChanged;

            _endBox = new VBox();
            var endAfterBox = new HBox();
            var endByBox = new HBox();
            endAfterBox.PackStart(_endAfterRadio);
            endAfterBox.PackStart(_occurrencesEntry);
            endAfterBox.PackStart(new ___xx__x_xx__xxxx__x(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(Unscramble("", "\u001B\u0080û¹4'\u00063"), 0,
                        false)));
            endByBox.PackStart(_endByRadio);
            endByBox.PackStart(_endDatePicker);
            _endBox.PackStart(_noEndRadio);
            _endBox.PackStart(endAfterBox);
            _endBox.PackStart(endByBox);

            _summaryLabel = new ___xx__x_xx__xxxx__x(
                __xxxxxxxx_x_x____x_xxx.
                    _x__x_x___________x____x(Unscramble(
                        "÷åÐÌÏÇÐÛØ°·ÏÞÇÚÈÃ¢¨·Å¨\u0081ÜÌ¤¹ÛÓ",
                        "Õ\u00A0\u008D>.P\u0086Ë¢BìÃ"),
                    0,
                    false) +
                Unscramble("Z", "] \u0089Y|$Ë"));
            _summaryLabel.Font = _summaryLabel.Font.WithWeight(FontWeight.Bold);

            _summaryText = new ___xx__x_xx__xxxx__x
            {
                Wrap = WrapMode.Word
            };
            _summaryText.Font = _summaryText.Font.WithWeight(FontWeight.Bold);
            
            base.Shown += OnShown;
            _noEndRadio.Active = true;
            _endAfterRadio.Active = true;
            _dayOfMonthRadio.Active = true;
            _weekdayOfMonthRadio.Active = true;
        }

        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
        
        private void OnShown(object sender, EventArgs e)
        {
            _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.___xxxxxx________xx_xxxx(new Widget[] { _frequencyCombo,
                _intervalCombo, _dayCheckBoxes[DayOfWeek.Sunday],
                _dayCheckBoxes[DayOfWeek.Monday], _dayCheckBoxes[DayOfWeek.Tuesday],
                _dayCheckBoxes[DayOfWeek.Wednesday], _dayCheckBoxes[DayOfWeek.Thursday],
                _dayCheckBoxes[DayOfWeek.Friday], _dayCheckBoxes[DayOfWeek.Saturday],
                _dayOfMonthRadio, _weekdayOfMonthRadio, _startDatePicker, _noEndRadio,
                _endAfterRadio, _occurrencesEntry, _endByRadio, _endDatePicker });
        }
        
        private void OnDayToggled(object sender, EventArgs e)
        {
            bool anyChecked = false;
            foreach (var dayCheckBox in _dayCheckBoxes)
                anyChecked = anyChecked || dayCheckBox.Value.State == CheckBoxState.On;
            if (!anyChecked)
                (sender as CheckBox).State = CheckBoxState.On;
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

        private void UpdateLayout()
        {
            if (!_initialized)
                return;
            UpdateRecurrence();
            _table.Clear();
            int height = DefaultHeight;
            int row = 0;
            _table.Add(_repeatLabel, 0, row, 1, 1, false, false, WidgetPlacement.End);
            _table.Add(_frequencyCombo, 1, row);
            if (_recurrence._xxxx_xx__x_x___x_x == _x_xx______xxx_____xx_x.None)
            {
                height = CollapsedHeight;
            }
            else
            {
                row++;
                _table.Add(_everyLabel, 0, row, 1, 1, false, false, WidgetPlacement.End);
                _table.Add(_intervalBox, 1, row);
                if (_recurrence._xxxx_xx__x_x___x_x == _x_xx______xxx_____xx_x.Daily)
                {
                    _intervalUnitLabel.Text =
                        __xxxxxxxx_x_x____x_xxx.
                            _x__x_x___________x____x(
                                Unscramble(
                                    "|F[X(\"<<N5\u000B\u0016\tñøôöüÃ\u0083ðÚ»º",
                                    "\u0012:Ë\u0010ÐDi²±Zµ\u0017m¨L\u0007õ_"),
                                0,
                                false);
                }
                else if (_recurrence._xxxx_xx__x_x___x_x ==
                         _x_xx______xxx_____xx_x.Weekly)
                {
                    _intervalUnitLabel.Text =
                        __xxxxxxxx_x_x____x_xxx.
                            _x__x_x___________x____x(
                                Unscramble(
                                    "ñÅÞß\u00AD¡¡³ó¶\u008E\u0091\u008Cszjx~A\u0005e\\%,=",
                                    "¥¤«©íÚ½ÎýüãÈÓ×ÉÓ½°­"),
                                0,
                                false);
                    row++;
                    _table.Add(_weekDaysLabel, 0, row, 1, 1, false, false, WidgetPlacement.End);
                    _table.Add(_weekDaysBox, 1, row);
                    height += ExtraRowHeight;
                }
                else if (_recurrence._xxxx_xx__x_x___x_x ==
                         _x_xx______xxx_____xx_x.Monthly)
                {
                    _intervalUnitLabel.Text =
                        __xxxxxxxx_x_x____x_xxx.
                            _x__x_x___________x____x(
                                Unscramble(
                                    "OKDU[W+)}\u0008\u0004\u000B\u001A\u0004\u000Fáåñü\u008EêÁÛÈ«¹",
                                    "Õç,1I¹y\u001C\u0088"),
                                0,
                                false);
                    row++;
                    _table.Add(_monthlyLabel, 0, row, 1, 1, false, false, WidgetPlacement.End);
                    _table.Add(_monthlyBox, 1, row);
                    height += ExtraRowHeight;
                }
                else if (_recurrence._xxxx_xx__x_x___x_x ==
                         _x_xx______xxx_____xx_x.Yearly)
                {
                    _intervalUnitLabel.Text =
                        __xxxxxxxx_x_x____x_xxx.
                            _x__x_x___________x____x(
                                Unscramble(
                                    "$\u001E\u0013ààúôÄ\u0086ýÓÞ±¹\u00A0¼\u008E\u0084\u008BÛ¥aj`j",
                                    "\u008Dò\u0001î\u000B"),
                                0,
                                false);
                }

                row++;
                _table.Add(_startLabel, 0, row, 1, 1, false, false, WidgetPlacement.End);
                _table.Add(_startDatePicker, 1, row);
                row++;
                _table.Add(_endLabel, 0, row, 1, 1, false, false,
                    WidgetPlacement.End, WidgetPlacement.Start);
                _table.Add(_endBox, 1, row);
            }

            row++;
            _table.Add(_summaryLabel, 0, row, 1, 1, false, false, WidgetPlacement.End);
            _table.Add(_summaryText, 1, row);
            _occurrencesEntry.Sensitive = _recurrence.___xxxxx__xx_xxx_xxxx___ ==
                                          __xx_xx__xxxxx__xx___x__.EndAfter;
            _endDatePicker.Sensitive = _recurrence.___xxxxx__xx_xxx_xxxx___ ==
                                       __xx_xx__xxxxx__xx___x__.EndBy;
            Height = WelreLio.Core.ClientInfo.IsWindows
                ? height - PlatformHeightAdjustment
                : height;

            if (Visible)
            {
                ______x__xxx___xxxx_x_(Screen);
            }
        }
        
        private void UpdateRecurrence()
        {
            if (!_initialized)
                return;

            _recurrence = new _xx_x___xxx__xx___x__._x___xxx__xx_xxxxx_xx_x();

            _recurrence._xxxx_xx__x_x___x_x = (_x_xx______xxx_____xx_x)_frequencyCombo.SelectedItem;
            _recurrence._xx_xxxxxx_x_xxx_xxx____ = (int)_intervalCombo.SelectedItem;
            if (_endGroup.ActiveRadioButton != null)
                _recurrence.___xxxxx__xx_xxx_xxxx___ =
                    (__xx_xx__xxxxx__xx___x__)_endGroup.ActiveRadioButton.Tag;
            else
                _recurrence.___xxxxx__xx_xxx_xxxx___ = __xx_xx__xxxxx__xx___x__.NoEnd;
            if (_recurrence.___xxxxx__xx_xxx_xxxx___ ==
                __xx_xx__xxxxx__xx___x__.EndAfter)
            {
                if (int.TryParse(_occurrencesEntry.Text, out int occurrences))
                {
                    occurrences = occurrences < 1 ? 1 : occurrences;
                    _recurrence.______x_xxxx___xxx = occurrences;
                }
                else
                    _occurrencesEntry.Text = _recurrence.______x_xxxx___xxx.ToString();
            }
            else if (_recurrence.___xxxxx__xx_xxx_xxxx___ ==
                     __xx_xx__xxxxx__xx___x__.EndBy)
            {
                _recurrence.____x___xxxx____x_xx = _endDatePicker.___x_xx_x___xxx_xx__xx_.ToUniversalTime().AddDays(1).AddSeconds(-1);
            }

            _recurrence._xxx_x_x__xx__x_x_x_xx__ =
                (_x_____x_xx__xxxxxxxx_x_)((RadioButton)_monthlyGroup.ActiveRadioButton).Tag;
            _recurrence._x__xxxxx__x_x___xxx_x__ = _startDatePicker.___x_xx_x___xxx_xx__xx_;
            
            if (_recurrence._xxxx_xx__x_x___x_x == _x_xx______xxx_____xx_x.Weekly)
            {
                foreach (var dayCheckBox in _dayCheckBoxes)
                    if (dayCheckBox.Value.State == CheckBoxState.On)
                        _recurrence.____xx___xxxxx_xxxx___xx.Add(
                            dayCheckBox.Key);
            }

            if (_recurrence._xxxx_xx__x_x___x_x == _x_xx______xxx_____xx_x.Monthly &&
                _recurrence._xxx_x_x__xx__x_x_x_xx__ ==
                _x_____x_xx__xxxxxxxx_x_.WeekdayOfMonth)
            {
                var startDate =
                    _startDatePicker.___x_xx_x___xxx_xx__xx_;
                var weekOfMonth =
                    (startDate.Day - 1) / 7 + 1;
                if (weekOfMonth == 5)
                    weekOfMonth = -1;
                _recurrence._x_x_xx___xx__x____xx_x_ = weekOfMonth;

                _recurrence.____xx___xxxxx_xxxx___xx.Add(
                    _startDatePicker
                        .___x_xx_x___xxx_xx__xx_.DayOfWeek);
            }

            _summaryText.Text = _recurrence.
                _____xx___xxx_xx__xx___x(
                    _startDatePicker.___x_xx_x___xxx_xx__xx_);
        }

        private void LoadRecurrence()
        {
            _startDatePicker.___x_xx_x___xxx_xx__xx_ = _recurrence._x__xxxxx__x_x___xxx_x__;
            _frequencyCombo.SelectedItem = _recurrence._xxxx_xx__x_x___x_x;
            _intervalCombo.SelectedItem = _recurrence._xx_xxxxxx_x_xxx_xxx____;
            _noEndRadio.Active = _recurrence.___xxxxx__xx_xxx_xxxx___ ==
                                 __xx_xx__xxxxx__xx___x__.NoEnd;
            _endAfterRadio.Active = _recurrence.___xxxxx__xx_xxx_xxxx___ ==
                                    __xx_xx__xxxxx__xx___x__.EndAfter;
            _endByRadio.Active = _recurrence.___xxxxx__xx_xxx_xxxx___ ==
                                 __xx_xx__xxxxx__xx___x__.EndBy;
            if (_endAfterRadio.Active)
                _occurrencesEntry.Text = _recurrence.______x_xxxx___xxx.ToString();
            else
                _occurrencesEntry.Text = 5.ToString();
            if (_endByRadio.Active)
                _endDatePicker.___x_xx_x___xxx_xx__xx_ =
                    _recurrence.____x___xxxx____x_xx.Value.ToLocalTime();
            else
                _endDatePicker.___x_xx_x___xxx_xx__xx_ = _recurrence._x__xxxxx__x_x___xxx_x__;
            _weekdayOfMonthRadio.Active = _recurrence._xxx_x_x__xx__x_x_x_xx__ ==
                                          _x_____x_xx__xxxxxxxx_x_.WeekdayOfMonth;
            _dayOfMonthRadio.Active = _recurrence._xxx_x_x__xx__x_x_x_xx__ ==
                                      _x_____x_xx__xxxxxxxx_x_.DayOfMonth;
            if (_recurrence.____xx___xxxxx_xxxx___xx.Count == 0)
                _recurrence.____xx___xxxxx_xxxx___xx.Add(_recurrence._x__xxxxx__x_x___xxx_x__.DayOfWeek);
            foreach (var dayCheckBox in _dayCheckBoxes)
                dayCheckBox.Value.State =
                    _recurrence.____xx___xxxxx_xxxx___xx.Contains(dayCheckBox.Key) ? CheckBoxState.On : CheckBoxState.Off;
        }
        
        public void ________xx__x_x_xxxx__x_()
        {
            _cancelled = true;
        }
        
        public override IEnumerable<Rectangle> _____xxxxxxx__xx_xxx_x_
        {
            get
            {
                if (_startDatePicker.____xx_xx__xxxxx__x_xx_x.HasValue)
                    yield return _startDatePicker.____xx_xx__xxxxx__x_xx_x.Value;
                if (_endDatePicker.____xx_xx__xxxxx__x_xx_x.HasValue)
                    yield return _endDatePicker.____xx_xx__xxxxx__x_xx_x.Value;
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (!_cancelled)
                _onClosed(_recurrence);
            base.Dispose(disposing);
        }
        
        public override bool ___xx___x_____x_xx_xx => !_frequencyCombo.IsDropDownOpen &&
                                                      !_intervalCombo.IsDropDownOpen;
    }
}
