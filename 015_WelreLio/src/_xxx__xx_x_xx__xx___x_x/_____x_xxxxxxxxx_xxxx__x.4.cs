/*
 * Builds the content of a popup for picking a reporting period. It holds a shared radio group with
 * dynamic, week, month and year choices, and a range row with a start picker, a label, an end
 * picker and a menu button. The constructor fills the widgets, selects the radio that matches the
 * incoming period and loads the incoming dates. Only then does it attach handlers, so setting the
 * initial selection runs none of them. After that, radio changes and edits in either picker call
 * _xx_x_x__x__x_xx__x____x with the current dates and the period held in __xxx__xxxxxx__xx_xxx__,
 * and a radio change also places the popup again against the anchor button.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x;
using WelreLio._x_xxx__xxxxxx_x_x_xx_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public partial class _____x_xxxxxxxxx_xxxx__x : VBox
    {
        private partial class _x_xx_xxx_xxx_xxxx__x_ : _x_____xxx_xx___x_xx__x
        {
            public delegate void SelectTime(DateTime start, DateTime end, ______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___ period);

            /// <summary>
            /// startDate and endDate are applied only when period is not Dynamic; otherwise the
            /// pickers keep their defaults of one month ago and tomorrow.
            /// </summary>
            public _x_xx_xxx_xxx_xxxx__x_(Widget owner, Button anchorButton, DateTime startDate, DateTime endDate, ______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___ period) : base(owner, false)
            {
                // Kept so the popup can be positioned again against this button after the range
                // row is shown or hidden.
                ____xx____xx_x___xxxx__x = anchorButton;

                var dynamicRadio = new _xx___xxx_x___x__x_x__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ""), 0, false));
                var weekRadio = new _xx___xxx_x___x__x_x__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ÖîâöÒÓ\u0080øÓ§£·±º\u0082", "r\u008A$c PÝl"), 0, false));
                var monthRadio = new _xx___xxx_x___x__x_x__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ""), 0, false));
                var yearRadio = new _xx___xxx_x___x__x_x__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "ÁÝô\u0018¡jÜg4\u00ADÑþ"), 0, false));

                // The chained assignment gives all four buttons the group of yearRadio, which
                // makes them mutually exclusive and lets the single ActiveRadioButtonChanged
                // handler below serve all of them.
                dynamicRadio.Group = weekRadio.Group = monthRadio.Group = yearRadio.Group;
                _x___xxxx_____x______xx.PackStart(dynamicRadio);
                var periodBox = new HBox();
                _xx_xxxx__xx_x____x__xx menuButton = new _xx_xxxx__xx_x____x__xx(DecodeText("MHBlG]*$\u007F\u001C:\u0015\u0006\0\u0014ò§ÙúÿÂÉÀ\u0094\u0083½»¢²\u008A\u0098Ü¸b|fys\n[\\^", ""));
                periodBox.PackStart(weekRadio);
                periodBox.PackStart(monthRadio);
                periodBox.PackStart(yearRadio);
                _x___xxxx_____x______xx.PackStart(periodBox);
                DateTime today = DateTime.Today;
                __x__x___xxxx___x_xx_ = new _xxxxxx______xx_xxxx_xx_
                {
                    WidthRequest = 75
                };
                // The default start is one month before today, and AddMonths clamps the day, so 31
                // March gives the last day of February.
                __x__x___xxxx___x_xx_._x___x_x_xxxxxx_xx_x_x__ = today.AddMonths(-1);
                var rangeBox = new HBox()
                {
                    MarginLeft = 20,
                    MarginRight = 5,
                    MarginBottom = 5
                };
                rangeBox.PackStart(__x__x___xxxx___x_xx_);
                rangeBox.PackStart(new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("(äøàäé\u008AÿÝ", "§\u0003fi*"), 0, false)));
                _x____xx_xxx_xx__xxx__x = new _xxxxxx______xx_xxxx_xx_
                {
                    WidthRequest = 75
                };
                // The default end is tomorrow, so with today as 15 March the row opens at 15
                // February to 16 March.
                _x____xx_xxx_xx__xxx__x._x___x_x_xxxxxx_xx_x_x__ = today + TimeSpan.FromDays(1);
                rangeBox.PackStart(_x____xx_xxx_xx__xxx__x);
                _x___xxxx_____x______xx.PackStart(rangeBox);
                rangeBox.PackStart(menuButton);
                menuButton._xx__xx__xx_xx_x___xx___ += (sender, e) =>
                {
                    var menu = _xxx__x_xx__x_x_x__xx_x_._x_x_xxx____xx__x__x_x_x(menuButton);
                    // On Windows only, the menu button's _xxx__xx__x_x_xx____x__x flag is set
                    // while the menu is open and cleared again from the menu's Closed event.
                    if (WelreLio.Common.ClientInfo.IsWindows)
                    {
                        menuButton._xxx__xx__x_x_xx____x__x = true;
                        menu.Closed += (menuSender, menuArgs) =>
                        {
                            menuButton._xxx__xx__x_x_xx____x__x = false;
                        };
                    }
                };

                // Any value other than Week, Month or Year, Dynamic included, selects the dynamic
                // choice and hides the range row.
                switch (period)
                {
                    case ______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.Week:
                        weekRadio.Active = true;
                        break;
                    case ______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.Month:
                        monthRadio.Active = true;
                        break;
                    case ______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.Year:
                        yearRadio.Active = true;
                        break;
                    case ______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.Dynamic:
                    default:
                        dynamicRadio.Active = true;
                        rangeBox.Visible = false;
                        break;
                }
                if (period != ______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.Dynamic)
                {
                    __x__x___xxxx___x_xx_._x___x_x_xxxxxx_xx_x_x__ = startDate;
                    _x____xx_xxx_xx__xxx__x._x___x_x_xxxxxx_xx_x_x__ = endDate;
                }

                // Holds the current period; the picker handlers below read it, and the radio
                // handler overwrites it on each change.
                __xxx__xxxxxx__xx_xxx__ = period;

                dynamicRadio.Group.ActiveRadioButtonChanged += (sender, e) =>
                {
                    if (dynamicRadio.Group.ActiveRadioButton == weekRadio)
                    {
                        __xxx__xxxxxx__xx_xxx__ = ______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.Week;
                    }
                    else if (dynamicRadio.Group.ActiveRadioButton == monthRadio)
                    {
                        __xxx__xxxxxx__xx_xxx__ = ______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.Month;
                    }
                    else if (dynamicRadio.Group.ActiveRadioButton == yearRadio)
                    {
                        __xxx__xxxxxx__xx_xxx__ = ______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.Year;
                    }
                    else
                    {
                        __xxx__xxxxxx__xx_xxx__ = ______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.Dynamic;
                    }
                    // Dynamic passes DateTime.MinValue for both dates instead of the picker values
                    // and hides the range row; any other choice shows the row and passes both
                    // picker dates.
                    if (dynamicRadio.Group.ActiveRadioButton == dynamicRadio)
                    {
                        rangeBox.Visible = false;
                        _xx_x_x__x__x_xx__x____x(DateTime.MinValue, DateTime.MinValue, __xxx__xxxxxx__xx_xxx__);
                    }
                    else
                    {
                        rangeBox.Visible = true;
                        _xx_x_x__x__x_xx__x____x(__x__x___xxxx___x_xx_._x___x_x_xxxxxx_xx_x_x__, _x____xx_xxx_xx__xxx__x._x___x_x_xxxxxx_xx_x_x__, __xxx__xxxxxx__xx_xxx__);
                    }

                    // The popup is placed again from the anchor button's bounds on its current
                    // screen, since showing or hiding the range row changes its content.
                    var anchorBounds = MenuPopup._xxxx_____x_x__xxxx(____xx____xx_x___xxxx__x);
                    ___x___xxxx_x_xxxx_xx_(anchorBounds, ((WindowFrame)this).Screen);
                };

                // Editing either picker reports both current picker dates with the stored period;
                // the start and end pickers have identical handlers.
                __x__x___xxxx___x_xx_._xx__x_xxx__x__x_xxxxxx += (sender, e) =>
                {
                    _xx_x_x__x__x_xx__x____x(__x__x___xxxx___x_xx_._x___x_x_xxxxxx_xx_x_x__, _x____xx_xxx_xx__xxx__x._x___x_x_xxxxxx_xx_x_x__, __xxx__xxxxxx__xx_xxx__);
                };
                _x____xx_xxx_xx__xxx__x._xx__x_xxx__x__x_xxxxxx += (sender, e) =>
                {
                    _xx_x_x__x__x_xx__x____x(__x__x___xxxx___x_xx_._x___x_x_xxxxxx_xx_x_x__, _x____xx_xxx_xx__xxx__x._x___x_x_xxxxxx_xx_x_x__, __xxx__xxxxxx__xx_xxx__);
                };
            }

            /// <summary>
            /// Yields zero, one or two rectangles: each picker adds its rectangle only when its
            /// nullable value is set, start picker first.
            /// </summary>
            public override IEnumerable<Rectangle> _xx____xx___xxxx_xxx___x
            {
                get
                {
                    if (__x__x___xxxx___x_xx_._x_xx_xxx_xx_xx____x_x_x.HasValue) yield return __x__x___xxxx___x_xx_._x_xx_xxx_xx_xx____x_x_x.Value;
                    if (_x____xx_xxx_xx__xxx__x._x_xx_xxx_xx_xx____x_x_x.HasValue) yield return _x____xx_xxx_xx__xxx__x._x_xx_xxx_xx_xx____x_x_x.Value;
                }
            }

            /// <summary>
            /// Applies a character mask that is its own inverse: passing the result in again with
            /// the same key restores the input, because XOR with the same value at each position
            /// cancels out. key must hold at least four characters.
            /// </summary>
            private static string DecodeText(string text, string key)
            {
                // The seed is the sum of the first four key characters, wrapped to 16 bits by the
                // char cast.
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    // % binds tighter than ^, so each character is XORed with (seed + 7i) mod 255,
                    // a value from 0 to 254; with a seed of 400, the masks for positions 0 and 1
                    // are 145 and 152.
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }

    }
}
