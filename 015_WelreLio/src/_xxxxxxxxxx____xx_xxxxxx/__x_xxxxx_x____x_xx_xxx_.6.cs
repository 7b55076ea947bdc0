/*
 * Builds the popup content for picking a date filter: four radio buttons in one group, a row with
 * two date pickers that is hidden for the first choice, and a menu button. The constructor fills
 * the pickers, selects the radio that matches the incoming option and stores that option. After
 * that, each radio change and each picker edit passes the current start, end and option to
 * _x_xxxxxx_xx_x_xx__x. A radio change also places the popup again against the anchor button saved
 * at construction. DecodeText turns each constant into the text given to GetText or to the menu
 * button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio._x_x___x_xx_xx_xx______x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    /// <summary>
    /// Class __x_xxxxx_x____x_xx_xxx_: displays a date with different time options.
    /// </summary> 
    public partial class __x_xxxxx_x____x_xx_xxx_ : VBox
    {
        private partial class __xxxxxxxxx__xxxx___xxx_ : __x_xxxxx_x____x_xx_xxx_.________x_xxx_____x___
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public __xxxxxxxxx__xxxx___xxx_(Widget owner, Button anchorButton, DateTime startDate, DateTime endDate, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__ option)
                : base(owner, false)
            {
                // The anchor button is kept so that every radio change can read its bounds again
                // and place the popup against it.
                this.__xx__xxx__xxx_x_xxx__x = anchorButton;
                RadioButton anyRadio = new ___xx_xx_xx_x_x___x_xxx_(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeText("¦\u009Esecl1gAX", "ÈÔèn\u0097?ß\u00A0Ý"), 0, false));
                RadioButton todayRadio = new ___xx_xx_xx_x_x___x_xxx_(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeText("gY3%#,q+\u0002\u0010\u0012äàõó", "¯ÀÙê\u008A"), 0, false));
                RadioButton yesterdayRadio = new ___xx_xx_xx_x_x___x_xxx_(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeText("\u00A0\u009Cqg}b3gYWX4\"*", ""), 0, false));
                RadioButton customRadio = new ___xx_xx_xx_x_x___x_xxx_(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeText("", ""), 0, false));
                HBox optionsBox;
                DateTime today;
                // The chained assignment gives all four buttons customRadio's group, so selecting
                // one clears the others and a single ActiveRadioButtonChanged handler covers all
                // of them.
                anyRadio.Group = todayRadio.Group = yesterdayRadio.Group = customRadio.Group;
                // anyRadio sits alone on the first row, and the other three share optionsBox
                // beneath it.
                ________x___x__x_x_x___x.PackStart(anyRadio);
                optionsBox = new HBox();
                string labelText = DecodeText("LwCoFZ+'~\u0013;\u0016\u0007\u0007\u0015ñ¦ÆûüÃÎÁ\u0097\u0082²º¡³\u008D\u0099ß¹csgzr\rZ__", "\u0005\rBÃ");
                _x_xx______x_x_xxx___x_x menuButton = new _x_xx______x_x_xxx___x_x(labelText, null);
                optionsBox.PackStart(todayRadio);
                optionsBox.PackStart(yesterdayRadio);
                optionsBox.PackStart(customRadio);
                ________x___x__x_x_x___x.PackStart(optionsBox);
                today = DateTime.Today;
                this._x_x__xxx____x__xx_xx = new _x__xxx_x_xx____xx_xx_x { WidthRequest = 75 };
                // Default range before the option is applied: the start is one month back and the
                // end is tomorrow. For example, today 10 March gives 10 February to 11 March, and
                // these values stay when option is Any.
                this._x_x__xxx____x__xx_xx._xx_xx_xxx_x_xx___xx__xx = today.AddMonths(-1);
                var rangeBox = new HBox() { MarginLeft = 20, MarginRight = 5, MarginBottom = 5 };
                rangeBox.PackStart(_x_x__xxx____x__xx_xx);
                rangeBox.PackStart(new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeText("êÚ¶¢¦¯Ì½\u009F", "\"ê\n¡NÒ}¯É«g\u0088#q"), 0, false)));
                this._x_x_xxx_x____xxx__x___x = new _x__xxx_x_xx____xx_xx_x { WidthRequest = 75 };
                this._x_x_xxx_x____xxx__x___x._xx_xx_xxx_x_xx___xx__xx = today + TimeSpan.FromDays(1);
                rangeBox.PackStart(_x_x_xxx_x____xxx__x___x);
                ________x___x__x_x_x___x.PackStart(rangeBox);
                rangeBox.PackStart(menuButton);
                menuButton._x_x___xxxxxxx__________ += delegate (object? sender, EventArgs? e)
                {
                    // A new menu is built for menuButton on every click. With accessibility
                    // enabled, _xxxx______xx_x_xxxxxxx is true while that menu is open and is set
                    // back to false when its Closed event fires.
                    Menu menu = _x_xxx_xx_xx_x_x___x__x_.__x___xx_x_x_xx__xxx_xxx(menuButton);
                    if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
                    {
                        menuButton._xxxx______xx_x_xxxxxxx = true;
                        menu.Closed += (object? closedSender, EventArgs? closedArgs) =>
                        {
                            menuButton._xxxx______xx_x_xxxxxxx = false;
                        };
                    }
                };

                // Any value not listed, including Any, falls to the default case, which also hides
                // the range row.
                switch (option)
                {
                    case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__.Today:
                        todayRadio.Active = true;
                        break;

                    case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__.Yesterday:
                        yesterdayRadio.Active = true;
                        break;

                    case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__.Custom:
                        customRadio.Active = true;
                        break;
                    default:
                        anyRadio.Active = true;
                        rangeBox.Visible = false;
                        break;
                }

                // The caller's dates replace the defaults only for a non-Any option. For Any, the
                // pickers keep the one-month default, so switching to another choice later shows
                // those dates.
                if (option != WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__.Any)
                {
                    _x_x__xxx____x__xx_xx._xx_xx_xxx_x_xx___xx__xx = startDate;
                    _x_x_xxx_x____xxx__x___x._xx_xx_xxx_x_xx___xx__xx = endDate;
                }

                // This is stored before the group handler below is attached, so setting Active in
                // the switch raises no callback during construction, and this field holds the
                // starting option.
                this._xx__xxx_x___xx___x_xxx = option;

                anyRadio.Group.ActiveRadioButtonChanged += delegate
                {
                    // The active button is mapped back to an option, and any button other than the
                    // three checked here counts as Any.
                    if (anyRadio.Group.ActiveRadioButton == todayRadio)
                    {
                        this._xx__xxx_x___xx___x_xxx = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__.Today;
                    }
                    else if (anyRadio.Group.ActiveRadioButton == yesterdayRadio)
                    {
                        this._xx__xxx_x___xx___x_xxx = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__.Yesterday;
                    }
                    else if (anyRadio.Group.ActiveRadioButton == customRadio)
                    {
                        this._xx__xxx_x___xx___x_xxx = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__.Custom;
                    }
                    else
                    {
                        this._xx__xxx_x___xx___x_xxx = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__.Any;
                    }
                    // For Any, both dates are sent as DateTime.MinValue instead of the picker
                    // values. For every other choice, the current picker values are sent.
                    if (anyRadio.Group.ActiveRadioButton == anyRadio)
                    {
                        rangeBox.Visible = false;
                        _x_xxxxxx_xx_x_xx__x(DateTime.MinValue, DateTime.MinValue, this._xx__xxx_x___xx___x_xxx);
                    }
                    else
                    {
                        rangeBox.Visible = true;
                        _x_xxxxxx_xx_x_xx__x(_x_x__xxx____x__xx_xx._xx_xx_xxx_x_xx___xx__xx, _x_x_xxx_x____xxx__x___x._xx_xx_xxx_x_xx___xx__xx, this._xx__xxx_x___xx___x_xxx);
                    }

                    // After rangeBox is shown or hidden, the anchor button's bounds are fetched
                    // again and passed with this.Screen to __x__x____x_xx__x_xxx_x.
                    Rectangle anchorBounds = ___x___xxxx___xxxxx_x_xx.___x_x_x_x___xx_xx_x_(this.__xx__xxx__xxx_x_xxx__x);
                    __x__x____x_xx__x_xxx_x(anchorBounds, this.Screen);

                };

                // An edit in either picker reports both current picker dates together with the
                // stored option.
                this._x_x__xxx____x__xx_xx._xxxxxx_xxxxx__x_x_x__xx += (object? sender, _x__xxx_x_xx____xx_xx_x._xxxxx______xxxx___xxxx_ e) => {
                    _x_xxxxxx_xx_x_xx__x(_x_x__xxx____x__xx_xx._xx_xx_xxx_x_xx___xx__xx, _x_x_xxx_x____xxx__x___x._xx_xx_xxx_x_xx___xx__xx, this._xx__xxx_x___xx___x_xxx);
                };
                this._x_x_xxx_x____xxx__x___x._xxxxxx_xxxxx__x_x_x__xx += (object? sender, _x__xxx_x_xx____xx_xx_x._xxxxx______xxxx___xxxx_ e) => {
                    _x_xxxxxx_xx_x_xx__x(_x_x__xxx____x__xx_xx._xx_xx_xxx_x_xx___xx__xx, _x_x_xxx_x____xxx__x___x._xx_xx_xxx_x_xx___xx__xx, this._xx__xxx_x___xx___x_xxx);
                };
            }

            /// <summary>
            /// Yields zero, one or two rectangles, start picker first, and skips any picker whose
            /// _____x_xxxx_x_x__xx_ has no value.
            /// </summary>
            public override IEnumerable<Rectangle> __x_xxx__x____x___x_x_xx
            {
                get
                {
                    if (_x_x__xxx____x__xx_xx._____x_xxxx_x_x__xx_.HasValue)
                        yield return _x_x__xxx____x__xx_xx._____x_xxxx_x_x__xx_.Value;
                    if (_x_x_xxx_x____xxx__x___x._____x_xxxx_x_x__xx_.HasValue)
                        yield return _x_x_xxx_x____xxx__x___x._____x_xxxx_x_x__xx_.Value;
                }
            }

            /// <summary>
            /// Per-character XOR. The seed is the sum of key[0] to key[3], cast to char, and the
            /// mask at index i is (seed + 7i) % 255. For example, seed 400 at index 2 gives (400 +
            /// 14) % 255 = 159. Running it twice with the same key gives back the input. Only the
            /// first four key characters are read, so the key needs at least four.
            /// </summary>
            private static string DecodeText(string text, string key)
            {
                char seed = (char)(key[0] +
                        key[1] +
                        key[2] +
                        key[3]);
                char[] chars = text.ToCharArray();
                for (int index = 0; index < chars.Length; index++)
                {
                    chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
                }
                return new string(chars);
            }

            /// <summary>
            /// Takes a start, an end and an option, the same three values the handlers pass to
            /// _x_xxxxxx_xx_x_xx__x.
            /// </summary>
            public delegate void SelectTime(DateTime from, DateTime to, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__ option);
        }
    }
}
