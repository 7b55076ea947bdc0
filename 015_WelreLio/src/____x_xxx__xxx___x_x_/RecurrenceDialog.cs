using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using Localization = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x;
using RepeatKind = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_xx_xxxxxxxxxx_xxxx_;
using RepeatEnd = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x__x_xx_x__x__xxxxx_xxx;
using MonthlyMode = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xx_x_xx_xxx_xxxx_;
using WelreLio.Design;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class RecurrenceDialog : _x___x_xx_xxx___xx__xx__, CancellableDialog
    {
        const int DialogWidth = 370;
        const int DialogHeight = 225;
        const int CollapsedHeight = 95;
        const int RowHeight = 25;
        const int DefaultCount = 5;
        const int HeightCorrection = 20;

        bool _initialized;

        List<Widget> _widgets = new List<Widget>();
        Table _table;

        Label _kindLabel;
        Label _intervalLabel;
        Label _startLabel;
        Label _endLabel;
        Label _weekDaysLabel;
        Label _monthlyModeLabel;
        Label _descriptionTitleLabel;

        _x___x___x_xxx_x___x__x_ _startDatePicker;

        Label _descriptionLabel;

        ComboBox _kindComboBox;
        ComboBox _intervalComboBox;

        Label _intervalUnitLabel;
        HBox _intervalBox;

        RadioButtonGroup _endGroup;
        RadioButton _foreverRadio;
        RadioButton _countRadio;
        RadioButton _untilRadio;
        TextEntry _countEntry;
        _x___x___x_xxx_x___x__x_ _untilDatePicker;

        VBox _endBox;
        HBox _weekDaysBox;
        HBox _monthlyModeBox;

        RadioButtonGroup _monthlyModeGroup;
        RadioButton _monthDayRadio;
        RadioButton _weekDayRadio;

        bool _cancelled;
        Action<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._____x_x__xxx_x_xxx_x__> _onClosed;
        WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._____x_x__xxx_x_xxx_x__ _recurrence;

        Dictionary<DayOfWeek, CheckBox> _weekDayCheckBoxes = new Dictionary<DayOfWeek, CheckBox>();

        public RecurrenceDialog(
            Widget owner,
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._____x_x__xxx_x_xxx_x__ recurrence,
            Action<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._____x_x__xxx_x_xxx_x__> onClosed
            ) : base(owner)
        {
            _recurrence = recurrence;
            _onClosed = onClosed;

            BuildUi();
            LoadRecurrence();

            _initialized = true;

            RebuildLayout();
        }

        void BuildUi()
        {
            Width = DialogWidth;
            Height = DialogHeight;
            Padding = 0;

            _table = new Table
            {
                Margin = 10
            };
            _widgets.Add(_table);

            var content = new VBox
            {
                Margin = 10
            };
            content.PackStart(_table);

            Content = content;

            _kindLabel = new _x____xxx__x_x__x__x_xx(Localization.GetText(DecodeString("z\\Q&&86:H?\u0011\u0018÷ûâòðÆÉ\u009Dè¤¸ª·©\u0097", ""), 0, false) + DecodeString("Ã", "hv\u007F\u009B"));
            _kindLabel.Font = _kindLabel.Font.WithWeight(FontWeight.Bold);

            _kindComboBox = new ______xxxxxxx__xxxxxx_();
            _kindComboBox.Items.Add(RepeatKind.None, Localization.GetText(DecodeString("", "ÑoÆÏ¾-qE`\u0081J"), 0, false));
            _kindComboBox.Items.Add(RepeatKind.Daily, Localization.GetText(DecodeString("ÝùúûÉÅÝßï\u009Aªµ¨\u0096\u0099\u0097\u0097bm!R|MGK", ""), 0, false));
            _kindComboBox.Items.Add(RepeatKind.Weekly, Localization.GetText(DecodeString("®kdu{wKI\u001Dh$+:$/\u0001\u0005\u0011\u001C®Ðëð÷ÏÓ", "É\u0007ô5\u0087\u001B¦\rS\u00ADQ»#\u0082~ú\u0002U"), 0, false));
            _kindComboBox.Items.Add(RepeatKind.Monthly, Localization.GetText(DecodeString("{_P!';7\u0005I<\u0010\u001FöøãýñÅÈ\u009Aö\u00AD§¤¿²\u009C", "4ÞÀ[p[®n\u001C"), 0, false));
            _kindComboBox.Items.Add(RepeatKind.Yearly, Localization.GetText(DecodeString("pB_\\,. 0r1\u000F\u0012\r\rôèúøÇ\u0087éÒß·\u00A0ª", "»ª\u0008µ*j"), 0, false));
            _kindComboBox.SelectionChanged += HandleLayoutChanged;

            _intervalLabel = new _x____xxx__x_x__x__x_xx(Localization.GetText(DecodeString("²\u0084\u0099\u009Eoc\u007F}1tHWN0;59=\0B!\u001FñíîâØÒÎÀÀ", " X\u007Fî»N\u008Bð«"), 0, false) + DecodeString("6", ""));
            _intervalLabel.Font = _intervalLabel.Font.WithWeight(FontWeight.Bold);

            _intervalComboBox = new ______xxxxxxx__xxxxxx_();
            _intervalComboBox.SelectionChanged += HandleValueChanged;
            for (var interval = 1; interval <= 30; interval++)
            {
                _intervalComboBox.Items.Add(interval);
            }

            _intervalUnitLabel = new _x____xxx__x_x__x__x_xx();

            _intervalBox = new HBox();
            _intervalBox.PackStart(_intervalComboBox);
            _intervalBox.PackStart(_intervalUnitLabel);

            _weekDaysLabel = new _x____xxx__x_x__x__x_xx(Localization.GetText(DecodeString("tNCPP*$4v\r\u0003\u000E\u0001\tðìþôû\u008BþÖÊ¤©»\u0099³", "Ý\u0014¾o¤]Âø8s"), 0, false) + DecodeString("3", "z¨Q\u0094"));
            _weekDaysLabel.Font = _weekDaysLabel.Font.WithWeight(FontWeight.Bold);

            var sunday = new __x__x_x_____xx____x___(Localization.GetText(DecodeString("", ""), 0, false));
            sunday.Toggled += HandleWeekDayToggled;
            _weekDayCheckBoxes.Add(DayOfWeek.Sunday, sunday);

            var monday = new __x__x_x_____xx____x___(Localization.GetText(DecodeString("\u00024\t\u000E\u001E\u0010îâ\u00A0ÇùÀßÃÊÚ¨®±õ¤\u0080\u0082\u0084\u008AJh`oG[}XP!-*", "ï'ÄzÉ\u008D\u0091G\n"), 0, false));
            monday.Toggled += HandleWeekDayToggled;
            _weekDayCheckBoxes.Add(DayOfWeek.Monday, monday);

            var tuesday = new __x__x_x_____xx____x___(Localization.GetText(DecodeString("6\0\u001D\u0012\u0012ìâö´óÍÌÃÏ¶®¼º\u0085É¨\u009C\u008Ew\u007F^|TSKGh6/\"<>\u001F", "*¥(jáa\u0095D\u001FÞn"), 0, false));
            tuesday.Toggled += HandleWeekDayToggled;
            _weekDayCheckBoxes.Add(DayOfWeek.Tuesday, tuesday);

            var wednesday = new __x__x_x_____xx____x___(Localization.GetText(DecodeString("", "ÚF2´\u0089\u0006"), 0, false));
            wednesday.Toggled += HandleWeekDayToggled;
            _weekDayCheckBoxes.Add(DayOfWeek.Wednesday, wednesday);

            var thursday = new __x__x_x_____xx____x___(Localization.GetText(DecodeString("\02\u000F\u000C\u001C\u001E\u0010à¢ÁÿÂÝÝÄØª¨·÷¦\u008E\u009C\u0086\u0088HnfmEUz]I1959&", ""), 0, false));
            thursday.Toggled += HandleWeekDayToggled;
            _weekDayCheckBoxes.Add(DayOfWeek.Thursday, thursday);

            var friday = new __x__x_x_____xx____x___(Localization.GetText(DecodeString("¦\u0090lmc\u007FsA\u0005`\\#2<'9\r\t\u0014V9ïÿçïîÌÄÃÛ·\u008A¡³\u0085\u0089\u0096", "5üÈ÷"), 0, false));
            friday.Toggled += HandleWeekDayToggled;
            _weekDayCheckBoxes.Add(DayOfWeek.Friday, friday);

            var saturday = new __x__x_x_____xx____x___(Localization.GetText(DecodeString("ÄþóÀÀÚÔ¤æ\u009D³¾\u0091\u0099\u0080\u009Cokj8[MYAM\u000C\":!9\u00119\u0010\u000C\nôéõâ", ".>\u001F\u0005°Øâ"), 0, false));
            saturday.Toggled += HandleWeekDayToggled;
            _weekDayCheckBoxes.Add(DayOfWeek.Saturday, saturday);

            _weekDaysBox = new HBox();
            _weekDaysBox.PackStart(sunday);
            _weekDaysBox.PackStart(monday);
            _weekDaysBox.PackStart(tuesday);
            _weekDaysBox.PackStart(wednesday);
            _weekDaysBox.PackStart(thursday);
            _weekDaysBox.PackStart(friday);
            _weekDaysBox.PackStart(saturday);

            _monthlyModeLabel = new _x____xxx__x_x__x__x_xx(Localization.GetText(DecodeString("£\u0097khxrLL\u001Ee[&9!(\u0004\u0006\u000C\u0013SÖîâüÁÓìÌ", "\u0002h§å-®ò¢BÍ"), 0, false) + DecodeString("[", "\u001A]«>j"));
            _monthlyModeLabel.Font = _monthlyModeLabel.Font.WithWeight(FontWeight.Bold);

            _monthlyModeGroup = new RadioButtonGroup();
            _monthlyModeGroup.ActiveRadioButtonChanged += HandleValueChanged;

            _monthDayRadio = new __xx_x_xxx_xxxxx______x_
            {
                Label = Localization.GetText(DecodeString("6\0\u001D\u0012\u0012ìâö´óÍÌÃÏ¶®¼º\u0085Éª\u0094\u0085Km_vNSF", ""), 0, false),
                Group = _monthlyModeGroup,
                Tag = MonthlyMode.MonthDay
            };

            _weekDayRadio = new __xx_x_xxx_xxxxx______x_
            {
                Label = Localization.GetText(DecodeString("µ\u0081\u0082\u0093\u0091lbv4sMLCO6.<:\u0005I*\u0014\u0005ÌìÆýúÍ", "[\u0001i\u001C@"), 0, false),
                Group = _monthlyModeGroup,
                Tag = MonthlyMode.WeekDay
            };

            _monthlyModeBox = new HBox();
            _monthlyModeBox.PackStart(_monthDayRadio);
            _monthlyModeBox.PackStart(_weekDayRadio);

            _startLabel = new _x____xxx__x_x__x__x_xx(Localization.GetText(DecodeString("", "é=UUÓ1S"), 0, false) + DecodeString("¬", ""));
            _startLabel.Font = _startLabel.Font.WithWeight(FontWeight.Bold);

            _startDatePicker = new _x___x___x_xxx_x___x__x_
            {
                ___________xxx___xx_x = 100 * 365
            };
            _startDatePicker.WidthRequest = DefaultCount * 20;
            _startDatePicker._x_xxxx_x__x_x_x_x_x____ += HandleValueChanged;

            _endLabel = new _x____xxx__x_x__x__x_xx(Localization.GetText(DecodeString("", ""), 0, false) + DecodeString("¨", ""));
            _endLabel.Font = _endLabel.Font.WithWeight(FontWeight.Bold);

            _endGroup = new RadioButtonGroup();
            _endGroup.ActiveRadioButtonChanged += HandleLayoutChanged;

            _foreverRadio = new __xx_x_xxx_xxxxx______x_
            {
                Label = Localization.GetText(DecodeString("", "\u0086¶Y\u0005µÓV}"), 0, false),
                Group = _endGroup,
                Tag = RepeatEnd.Forever
            };
            _countRadio = new __xx_x_xxx_xxxxx______x_
            {
                Label = Localization.GetText(DecodeString("½\u0099\u009A\u009Bjdz~\u000C{UTK7>64\u0002\rA7\u001Bðîà", "?;Ç§\u0086¦®"), 0, false),
                Group = _endGroup,
                Tag = RepeatEnd.Count
            };
            _untilRadio = new __xx_x_xxx_xxxxx______x_
            {
                Label = Localization.GetText(DecodeString("ÖàýòòÌÂÖ\u0094\u0093\u00AD¬£¯\u0096\u008E\u009C\u009Ad&@x_Q_FV.", ""), 0, false),
                Group = _endGroup,
                Tag = RepeatEnd.UntilDate
            };

            _countEntry = new _xxx__xx_xxxxx_____x_x_();
            _countEntry.WidthRequest = 10 * 3;
            _countEntry.Changed += HandleValueChanged;

            _untilDatePicker = new _x___x___x_xxx_x___x__x_
            {
                ___________xxx___xx_x = 100 * 365
            };
            _untilDatePicker._x_xxxx_x__x_x_x_x_x____ += HandleValueChanged;

            _endBox = new VBox();

            var countBox = new HBox();
            countBox.PackStart(_countRadio);
            countBox.PackStart(_countEntry);
            countBox.PackStart(new _x____xxx__x_x__x__x_xx(Localization.GetText(DecodeString("MIJKYU-/\u007F\n:\u0005\u0018\u0006\tççóò°êÏÐÏ³ºª¸¾\u0081\u0098", "5bk\u0016V"), 0, false)));

            var untilBox = new HBox();
            untilBox.PackStart(_untilRadio);
            untilBox.PackStart(_untilDatePicker);

            _endBox.PackStart(_foreverRadio);
            _endBox.PackStart(countBox);
            _endBox.PackStart(untilBox);

            _descriptionTitleLabel = new _x____xxx__x_x__x__x_xx(Localization.GetText(DecodeString("úÜÑ¦¦¸¶ºÈ¿\u0091\u0098vxc}qEH\u001Ah7$=6,\u001C", "jÔ\rb\u0081¬ì©±"), 0, false) + DecodeString("Ë", "ç\u009F©À©ÉÄ"));
            _descriptionTitleLabel.Font = _descriptionTitleLabel.Font.WithWeight(FontWeight.Bold);

            _descriptionLabel = new _x____xxx__x_x__x__x_xx
            {
                Wrap = WrapMode.Word
            };
            _descriptionLabel.Font = _descriptionLabel.Font.WithWeight(FontWeight.Bold);

            Shown += HandleShown;

            _foreverRadio.Active = true;
            _countRadio.Active = true;
            _monthDayRadio.Active = true;
            _weekDayRadio.Active = true;
        }

        static string DecodeString(string data, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        void HandleShown(object sender, EventArgs e)
        {
            ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._xxxx_xx_x_x_x__x_x___(new Widget[]
            {
                _kindComboBox,
                _intervalComboBox,
                _weekDayCheckBoxes[DayOfWeek.Sunday],
                _weekDayCheckBoxes[DayOfWeek.Monday],
                _weekDayCheckBoxes[DayOfWeek.Tuesday],
                _weekDayCheckBoxes[DayOfWeek.Wednesday],
                _weekDayCheckBoxes[DayOfWeek.Thursday],
                _weekDayCheckBoxes[DayOfWeek.Friday],
                _weekDayCheckBoxes[DayOfWeek.Saturday],
                _monthDayRadio,
                _weekDayRadio,
                _startDatePicker,
                _foreverRadio,
                _countRadio,
                _countEntry,
                _untilRadio,
                _untilDatePicker
            });
        }

        void HandleWeekDayToggled(object sender, EventArgs e)
        {
            bool anyChecked = false;
            foreach (var pair in _weekDayCheckBoxes)
            {
                anyChecked = anyChecked || pair.Value.State == CheckBoxState.On;
            }
            if (!anyChecked)
            {
                (sender as CheckBox).State = CheckBoxState.On;
            }
            UpdateRecurrence();
        }

        void HandleValueChanged(object sender, EventArgs e)
        {
            UpdateRecurrence();
        }

        void HandleLayoutChanged(object sender, EventArgs e)
        {
            RebuildLayout();
        }

        void RebuildLayout()
        {
            if (!_initialized)
                return;

            UpdateRecurrence();

            _table.Clear();

            var height = DialogHeight;
            var row = 0;

            _table.Add(
                _kindLabel,
                0, row,
                1, 1, false, false,
                WidgetPlacement.End
            );
            _table.Add(
                _kindComboBox,
                1, row,
                1, 1
            );

            if (_recurrence.__xxxxx__xx______xxx___ == RepeatKind.None)
            {
                height = CollapsedHeight;
            }
            else
            {
                row++;
                //повтор
                _table.Add(
                    _intervalLabel,
                    0, row,
                    1, 1, false, false,
                    WidgetPlacement.End
                );
                _table.Add(
                    _intervalBox,
                    1, row,
                    1, 1
                );
                if (_recurrence.__xxxxx__xx______xxx___ == RepeatKind.Daily)
                {
                    _intervalUnitLabel.Text = Localization.GetText(DecodeString("\u00A0\u0092no}qqC\u0003f^!<\"%;\u000B\u000F\u0016TÅéöå", ""), 0, false);
                }
                else if (_recurrence.__xxxxx__xx______xxx___ == RepeatKind.Weekly)
                {
                    _intervalUnitLabel.Text = Localization.GetText(DecodeString("ßûôÅËÇÛÙí\u0098´»ª\u0094\u009F\u0091\u0095`o?OzCFG", ""), 0, false);
                    row++;
                    _table.Add(
                        _weekDaysLabel,
                        0, row,
                        1, 1, false, false,
                        WidgetPlacement.End
                    );
                    _table.Add(
                        _weekDaysBox,
                        1, row,
                        1, 1
                    );
                    height += RowHeight;
                }
                else if (_recurrence.__xxxxx__xx______xxx___ == RepeatKind.Monthly)
                {
                    _intervalUnitLabel.Text = Localization.GetText(DecodeString("HJGTTV((z\t\u0007\n\u0005\u0005\u000Càâðÿ\u008FåÀØÉ¬¸", "ÃI\"ì@q¿*"), 0, false);
                    row++;
                    _table.Add(
                        _monthlyModeLabel,
                        0, row,
                        1, 1, false, false,
                        WidgetPlacement.End
                    );
                    _table.Add(
                        _monthlyModeBox,
                        1, row,
                        1, 1
                    );
                    height += RowHeight;
                }
                else if (_recurrence.__xxxxx__xx______xxx___ == RepeatKind.Yearly)
                {
                    _intervalUnitLabel.Text = Localization.GetText(DecodeString("AuNO]QQ#c\u0006>\u0001\u001C\u0002\u0005\u001Bëïö´øÍÎÄÎ", "óþ\u0087\u009AØ"), 0, false);
                }
                row++;
                _table.Add(
                    _startLabel,
                    0, row,
                    1, 1, false, false,
                    WidgetPlacement.End
                );
                _table.Add(
                    _startDatePicker,
                    1, row,
                    1, 1
                );
                row++;
                _table.Add(
                    _endLabel,
                    0, row,
                    1, 1, false, false,
                    WidgetPlacement.End, WidgetPlacement.Start
                );
                _table.Add(
                    _endBox,
                    1, row,
                    1, 1
                );
            }

            row++;
            //описание
            _table.Add(
                _descriptionTitleLabel,
                0, row,
                1, 1, false, false,
                WidgetPlacement.End
            );
            _table.Add(
                _descriptionLabel,
                1, row,
                1, 1
            );

            _countEntry.Sensitive = _recurrence._x___x_x_______xx_x_x_xx == RepeatEnd.Count;
            _untilDatePicker.Sensitive = _recurrence._x___x_x_______xx_x_x_xx == RepeatEnd.UntilDate;

            Height = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x ? height - HeightCorrection : height;

            if (Visible) __x__xx_______x_x__x__xx(Screen);
        }

        void UpdateRecurrence()
        {
            if (!_initialized)
                return;

            _recurrence = new WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._____x_x__xxx_x_xxx_x__();
            _recurrence.__xxxxx__xx______xxx___ = (RepeatKind)_kindComboBox.SelectedItem;
            _recurrence.___xxx_xx_xxxxx__x_ = (int)_intervalComboBox.SelectedItem;

            if (_endGroup.ActiveRadioButton != null)
                _recurrence._x___x_x_______xx_x_x_xx = (RepeatEnd)((XwtComponent)_endGroup.ActiveRadioButton).Tag;
            else
                _recurrence._x___x_x_______xx_x_x_xx = RepeatEnd.Forever;

            if (_recurrence._x___x_x_______xx_x_x_xx == RepeatEnd.Count)
            {
                if (int.TryParse(_countEntry.Text, out var count))
                {
                    count = count < 1 ? 1 : count;
                    _recurrence.______xxxxxxx___xxxxxxx = count;
                }
                else
                    _countEntry.Text = _recurrence.______xxxxxxx___xxxxxxx.ToString();
            }
            else if (_recurrence._x___x_x_______xx_x_x_xx == RepeatEnd.UntilDate)
            {
                _recurrence.__xxxx__x__x_xx_x_x___ =
                    _untilDatePicker.___x_xx__x__x__x_x_x____.ToUniversalTime().AddDays(1).AddSeconds(-1);
            }

            _recurrence.______x_______xx_x__x_x_ = (MonthlyMode)((XwtComponent)_monthlyModeGroup.ActiveRadioButton).Tag;
            _recurrence._x_xx_xx__xx_xx_xx__xx = _startDatePicker.___x_xx__x__x__x_x_x____;

            if (_recurrence.__xxxxx__xx______xxx___ == RepeatKind.Weekly)
            {
                foreach (var pair in _weekDayCheckBoxes)
                {
                    if (pair.Value.State == CheckBoxState.On)
                        _recurrence._xx___x_x_x_x___x_x_x.Add(pair.Key);
                }
            }

            if (_recurrence.__xxxxx__xx______xxx___ == RepeatKind.Monthly &&
                _recurrence.______x_______xx_x__x_x_ == MonthlyMode.WeekDay)
            {
                var weekOfMonth = ((_startDatePicker.___x_xx__x__x__x_x_x____.Day - 1) / 7) + 1;
                if (weekOfMonth == 5)
                    weekOfMonth = -1;

                _recurrence._x__xx_x_xxxxxx___xx_xx_ = weekOfMonth;
                _recurrence._xx___x_x_x_x___x_x_x.Add(_startDatePicker.___x_xx__x__x__x_x_x____.DayOfWeek);
            }

            _descriptionLabel.Text = _recurrence.___x____x__xx___xx_x__(_startDatePicker.___x_xx__x__x__x_x_x____);
        }

        void LoadRecurrence()
        {
            _startDatePicker.___x_xx__x__x__x_x_x____ = _recurrence._x_xx_xx__xx_xx_xx__xx;

            _kindComboBox.SelectedItem = (object)_recurrence.__xxxxx__xx______xxx___;
            _intervalComboBox.SelectedItem = (object)_recurrence.___xxx_xx_xxxxx__x_;
            _foreverRadio.Active = _recurrence._x___x_x_______xx_x_x_xx == RepeatEnd.Forever;
            _countRadio.Active = _recurrence._x___x_x_______xx_x_x_xx == RepeatEnd.Count;
            _untilRadio.Active = _recurrence._x___x_x_______xx_x_x_xx == RepeatEnd.UntilDate;

            if (_countRadio.Active)
                _countEntry.Text = _recurrence.______xxxxxxx___xxxxxxx.ToString();
            else
                _countEntry.Text = DefaultCount.ToString();

            if (_untilRadio.Active)
                _untilDatePicker.___x_xx__x__x__x_x_x____ = _recurrence.__xxxx__x__x_xx_x_x___.Value.ToLocalTime();
            else
                _untilDatePicker.___x_xx__x__x__x_x_x____ = _recurrence._x_xx_xx__xx_xx_xx__xx;

            _weekDayRadio.Active = _recurrence.______x_______xx_x__x_x_ == MonthlyMode.WeekDay;
            _monthDayRadio.Active = _recurrence.______x_______xx_x__x_x_ == MonthlyMode.MonthDay;

            if (_recurrence._xx___x_x_x_x___x_x_x.Count == 0)
                _recurrence._xx___x_x_x_x___x_x_x.Add(_recurrence._x_xx_xx__xx_xx_xx__xx.DayOfWeek);
            foreach (var pair in _weekDayCheckBoxes)
            {
                pair.Value.State = _recurrence._xx___x_x_x_x___x_x_x.Contains(pair.Key) ? CheckBoxState.On : CheckBoxState.Off;
            }
        }

        public void Cancel()
        {
            _cancelled = true;
        }

        public override IEnumerable<Rectangle> ____x_____xx_x_x____x___
        {
            get
            {
                if (_startDatePicker._x_x_xxx_xxxxxx_x__x____ != null)
                    yield return _startDatePicker._x_x_xxx_xxxxxx_x__x____.Value;

                if (_untilDatePicker._x_x_xxx_xxxxxx_x__x____ != null)
                    yield return _untilDatePicker._x_x_xxx_xxxxxx_x__x____.Value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (!_cancelled)
                _onClosed(_recurrence);

            base.Dispose(disposing);
        }

        public override bool _x_xx___x_xxx____xxxx__ =>
            !_kindComboBox.IsDropDownOpen && !_intervalComboBox.IsDropDownOpen;
    }
}
