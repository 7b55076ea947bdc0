/*
 * Builds a panel tied to an anchor button for picking a time filter: anyTimeRadio on its own line,
 * a row of three other radio buttons, and a row with two date fields and a menu button. All four
 * radio buttons share one group, and the constructor selects the one that matches the given mode.
 * Later changes to the selected radio button or to either date store the mode and report start,
 * end and mode through _x___x___x_x___xx__x___. The date fields' rectangles are exposed so that
 * clicks inside them do not dismiss the panel.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.___xx_x_x_x_x__xx____x__;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public partial class _x__x_x____x_x__x___xx__ : VBox
    {
        private partial class _x_x__x__xxx_x_x_xx__x__ : _x_xxx___xxxx_xxxxxx__
        {
            /// <summary>
            /// startTime and endTime reach the date fields only when mode differs from
            /// ___xx__x___x_x_____x__x_. Otherwise the fields keep their defaults of one month
            /// before today and tomorrow.
            /// </summary>
            public _x_x__x__xxx_x_x_xx__x__(Widget owner, Button anchorButton, DateTime startTime, DateTime endTime, _xxx___xx_xxx__xxxx_.TimeFilterType mode) : base(owner, false)
            {
                {
                    // The anchor button is kept in a field because every selection change reads it
                    // again to get the rectangle passed to ______xxx_xxx_xx__xxx___.
                    _xxxx_____x_xxxx_____xxx = anchorButton;

                    RadioButton anyTimeRadio = new __x_x__x_xx_xxxxx_x__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "$\u0082ý7À\u00AD<µ\u008B"), 0, false));
                    RadioButton firstKindRadio = new __x_x__x_xx_xxxxx_x__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("æÞ²¦¢£ð¨\u0083\u0097\u0093d`us", "Á\\s#"), 0, false));
                    RadioButton secondKindRadio = new __x_x__x_xx_xxxxx_x__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("[ugqWX\u001Dy3-.\"8\0", "ïã\u00A0\u0094õv"), 0, false));
                    RadioButton thirdKindRadio = new __x_x__x_xx_xxxxx_x__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false));

                    RadioButton leadRadio = anyTimeRadio;
                    HBox kindRow;

                    DateTime today = DateTime.Today;

                    RadioButtonGroup group;
                    // The chained assignment runs right to left, so thirdKindRadio.Group is read
                    // once and given to secondKindRadio, the local group and firstKindRadio. The
                    // next line adds anyTimeRadio, which makes all four buttons mutually
                    // exclusive.
                    firstKindRadio.Group = group = secondKindRadio.Group = thirdKindRadio.Group;
                    leadRadio.Group = group;

                    _xxxx_____xx___x___xxx_x.PackStart(anyTimeRadio);
                    kindRow = new HBox();

                    _____xx___x_____x_x__x_x menuButton = new _____xx___x_____x_x__x_x(DecodeString("ÅðúäßÕÒ¬ç\u0094²\u00AD\u008E\u0098\u009C\u008A,@}vy@_\u001Dx4<;93\u0017E3\u001Aôîáû²ÓÄÖ", "\u0019!=\u001A+âë"), (String)null);
                    kindRow.PackStart(firstKindRadio);
                    kindRow.PackStart(secondKindRadio);
                    kindRow.PackStart(thirdKindRadio);
                    _xxxx_____xx___x___xxx_x.PackStart(kindRow);

                    _x__xx_x__xxxx__xxxxx_xx = new __x____xx__xx__xx_x__x { WidthRequest = 75.0 };
                    // For example, if today is the 15th, the start field defaults to the 15th of
                    // the previous month and the end field to the 16th of this month.
                    _x__xx_x__xxxx__xxxxx_xx._xx____x__xx_xxx___xx__ = today.AddMonths(-1);
                    HBox rangeRow = new HBox { MarginLeft = 20.0, MarginRight = 5.0, MarginBottom = 5.0 };
                    rangeRow.PackStart(_x__xx_x__xxxx__xxxxx_xx);
                    rangeRow.PackStart(new _xxxx_x___xx_xxxxx___xxx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ThdtP]\u001EcQ", ""), 0, false)));
                    ________x_x____x___x__xx = new __x____xx__xx__xx_x__x { WidthRequest = 75.0 };
                    ________x_x____x___x__xx._xx____x__xx_xxx___xx__ = today + TimeSpan.FromDays(1.0);
                    rangeRow.PackStart(________x_x____x___x__xx);
                    _xxxx_____xx___x___xxx_x.PackStart(rangeRow);
                    rangeRow.PackStart(menuButton);

                    // Each click builds the menu for menuButton. When
                    // _xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x is set, the button's
                    // ___xx__xx_xxx_xx_xx_x__ stays true until that menu raises Closed.
                    menuButton._xx_xx__x_xx_x__x += delegate
                    {
                        Menu menu = _xx_x__xx__xxx_x_xxx_x.__xx___x_xxxx_xxx_xx_x_(menuButton);
                        if (_xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x)
                        {
                            menuButton.___xx__xx_xxx_xx_xx_x__ = true;
                            menu.Closed += delegate
                            {
                                menuButton.___xx__xx_xxx_xx_xx_x__ = false;
                            };
                        }
                    };

                    // Any mode other than the three kinds selects anyTimeRadio and hides the date
                    // row.
                    switch (mode)
                    {
                        case _xxx___xx_xxx__xxxx_.TimeFilterType.____x___x_x___xx__x___:
                            firstKindRadio.Active = true;
                            break;
                        case _xxx___xx_xxx__xxxx_.TimeFilterType._____xxxx___x______xx__x:
                            secondKindRadio.Active = true;
                            break;
                        case _xxx___xx_xxx__xxxx_.TimeFilterType._x__xx__xx___x________xx:
                            thirdKindRadio.Active = true;
                            break;
                        default:
                            anyTimeRadio.Active = true;
                            rangeRow.Visible = false;
                            break;
                    }
                    if (mode != _xxx___xx_xxx__xxxx_.TimeFilterType.___xx__x___x_x_____x__x_)
                    {
                        _x__xx_x__xxxx__xxxxx_xx._xx____x__xx_xxx___xx__ = startTime;
                        ________x_x____x___x__xx._xx____x__xx_xxx___xx__ = endTime;
                    }

                    // The mode is stored, and the group handler is attached only after the switch
                    // sets Active. Because of this order, the initial selection does not call
                    // _x___x___x_x___xx__x___.
                    _x__xx________x__xxx_x__ = mode;
                    anyTimeRadio.Group.ActiveRadioButtonChanged += delegate
                        {
                            // Maps the newly active radio button back to its TimeFilterType. Any
                            // button other than the three kinds maps to ___xx__x___x_x_____x__x_.
                            if (anyTimeRadio.Group.ActiveRadioButton == firstKindRadio)
                            {
                                _x__xx________x__xxx_x__ = _xxx___xx_xxx__xxxx_.TimeFilterType.____x___x_x___xx__x___;
                            }
                            else if (anyTimeRadio.Group.ActiveRadioButton == secondKindRadio)
                            {
                                _x__xx________x__xxx_x__ = _xxx___xx_xxx__xxxx_.TimeFilterType._____xxxx___x______xx__x;
                            }
                            else if (anyTimeRadio.Group.ActiveRadioButton == thirdKindRadio)
                            {
                                _x__xx________x__xxx_x__ = _xxx___xx_xxx__xxxx_.TimeFilterType._x__xx__xx___x________xx;
                            }
                            else
                            {
                                _x__xx________x__xxx_x__ = _xxx___xx_xxx__xxxx_.TimeFilterType.___xx__x___x_x_____x__x_;
                            }

                            // Selecting anyTimeRadio hides the dates and reports DateTime.MinValue
                            // for both start and end. Any other button shows the row and reports
                            // the fields' current values.
                            if (anyTimeRadio.Group.ActiveRadioButton == anyTimeRadio)
                            {
                                rangeRow.Visible = false;
                                _x___x___x_x___xx__x___(DateTime.MinValue, DateTime.MinValue, _x__xx________x__xxx_x__);
                            }
                            else
                            {
                                rangeRow.Visible = true;
                                _x___x___x_x___xx__x___(_x__xx_x__xxxx__xxxxx_xx._xx____x__xx_xxx___xx__, ________x_x____x___x__xx._xx____x__xx_xxx___xx__, _x__xx________x__xxx_x__);
                            }
                            // The panel is placed again after each visibility change, using the
                            // anchor button's rectangle from
                            // _xxx___x__x_xxx_xx_xx___._xxxx_xx__xx_x_x_x_xxx__ and Screen.
                            Rectangle anchorRect = _xxx___x__x_xxx_xx_xx___._xxxx_xx__xx_x_x_x_xxx__(_xxxx_____x_xxxx_____xxx);
                            ______xxx_xxx_xx__xxx___(anchorRect, Screen);
                        };

                    // A change to either date reports both current dates together with the last
                    // stored mode, not just the date that changed.
                    _x__xx_x__xxxx__xxxxx_xx._xxxx__xxx__xxxxxx___ += delegate(object sender, __x____xx__xx__xx_x__x._x__x_x___x___xx___xxxx_ e)
                    {
                        _x___x___x_x___xx__x___(_x__xx_x__xxxx__xxxxx_xx._xx____x__xx_xxx___xx__, ________x_x____x___x__xx._xx____x__xx_xxx___xx__, _x__xx________x__xxx_x__);
                    };
                    ________x_x____x___x__xx._xxxx__xxx__xxxxxx___ += delegate(object sender, __x____xx__xx__xx_x__x._x__x_x___x___xx___xxxx_ e)
                    {
                        _x___x___x_x___xx__x___(_x__xx_x__xxxx__xxxxx_xx._xx____x__xx_xxx___xx__, ________x_x____x___x__xx._xx____x__xx_xxx___xx__, _x__xx________x__xxx_x__);
                    };
                }
            }

            public override IEnumerable<Rectangle> DoNotDismissInsideRects
            {
                get
                {
                    // A date field contributes a rectangle only when its _xxx_xxx__x_xx______x has
                    // a value, so the sequence may hold zero, one or two rectangles.
                    if (_x__xx_x__xxxx__xxxxx_xx._xxx_xxx__x_xx______x.HasValue)
                    {
                        yield return _x__xx_x__xxxx__xxxxx_xx._xxx_xxx__x_xx______x.Value;
                    }
                    if (________x_x____x___x__xx._xxx_xxx__x_xx______x.HasValue)
                    {
                        yield return ________x_x____x___x__xx._xxx_xxx__x_xx______x.Value;
                    }
                }
            }

            /// <summary>
            /// The key is the sum of the first four seed characters, cut to 16 bits by the char
            /// cast. Each character is then XORed with a mask that grows by 7 per position: index 0
            /// uses key % 255 and index 1 uses (key + 7) % 255.
            /// </summary>
            private static string DecodeString(string encoded, string seed)
            {
                char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
                char[] chars = encoded.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    // The % binds tighter than ^, so each mask is reduced to the range 0 to 254
                    // before the XOR.
                    chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
                }
                return new String(chars);
            }

            /// <summary>
            /// The parameters match the (start, end, mode) values that the constructor passes to
            /// _x___x___x_x___xx__x___.
            /// </summary>
            public delegate void SelectTime(DateTime start, DateTime end, _xxx___xx_xxx__xxxx_.TimeFilterType mode);
        }
    }
}
