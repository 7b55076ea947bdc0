/*
 * Builds a popup panel with a four-way filter choice (an "all" option plus three others) and a row
 * of two date widgets with a menu button, and reports every change as a from, to and filter triple
 * to _xx__xx__x_xx___x_x_x__. The constructor builds the controls, picks the active radio from the
 * incoming filter and, for any filter other than 0, loads the given dates. One shared radio-group
 * handler maps the active button back to a filter value, shows or hides the date row and
 * recomputes bounds from the anchor button. Each date widget's change event reports again with the
 * current filter.
 */
using System;
using Xwt;
using WelreLio;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public partial class __xxxx___x_xxx___xx_____ : VBox
    {
        private partial class _xxxxxxx_xx_x__xxxx_____ : __xxxx___x_xxx___xx_____._x__xx__xx__x___xxx__
        {
            /// <summary>
            /// Calls the base with the owner and false, and keeps the anchor button because the
            /// radio handler measures it each time the selection changes.
            /// </summary>
            public _xxxxxxx_xx_x__xxxx_____(
                Widget owner,
                Button anchorButton,
                DateTime from,
                DateTime to,
                WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x filter
            )
                : base(owner, false)
            {
                __xxxxx__xxxx_xx_x__x__ = anchorButton;
                var allRadio = new __x_xxx_x_xx_xx___xxx_x_ (
                    WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText (DecodeText ("=\u0013\rëùæ·áËÂ", ""))
                );
                var firstRadio = new __x_xxx_x_xx_xx___xxx_x_ (
                    WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText (DecodeText ("\u00022.\n\u001E\u0007TÌçëÿûÍÎÖ", "t¡\u0084µµñ±Å¨"))
                );
                var secondRadio = new __x_xxx_x_xx_xx___xxx_x_ (
                    WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText (DecodeText ("", "}RhaX\u008F*"))
                );
                var thirdRadio = new __x_xxx_x_xx_xx___xxx_x_ (
                    WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText (DecodeText ("é§¹¿¥ªË©\u0085\u009Fl}", "Bõ}\u0006:w½"))
                );
                // The chained assignment runs right to left, so all four buttons join thirdRadio's
                // group and only one of them can be active.
                allRadio.Group = firstRadio.Group = secondRadio.Group = thirdRadio.Group;

                _xx__x_x__xx_x_xx__x__x_.PackStart (allRadio);
                var optionsBox = new HBox ();
                var menuButton = new _x_x__xx__x__x__xxxxxx__(DecodeText ("n)-\r$<\r\u0005\\=åôåáóÓ\u0084øÕÞ¡¨§õ\u00A0\u009C\u0084\u0083\u0091h~:ZA]YXPk<==", ""));
                optionsBox.PackStart (firstRadio);
                optionsBox.PackStart (secondRadio);
                optionsBox.PackStart (thirdRadio);
                _xx__x_x__xx_x_xx__x__x_.PackStart (optionsBox);

                var today = DateTime.Today;
                _x_xx_xx__x_xxxx_x_xx_x = new ____xx_xxxx_xx_x___x___ {WidthRequest = 75};
                _x_xx_xx__x_xxxx_x_xx_x._x_xx__x_x_x__x_xxxx_x_x = today.AddMonths (-1);
                var rangeBox = new HBox {
                    MarginLeft = 20,
                    MarginRight = 5,
                    MarginBottom = 5
                };
                rangeBox.PackStart (_x_xx_xx__x_xxxx_x_xx_x);
                rangeBox.PackStart (new __x_xx_x_x__xxxxxxxx___x (WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText (DecodeText ("ÈÄØÀÄÉê\u009F½", "¢úÈ4Í.ó"))));
                ___x__x_x___x___x__xx_xx = new ____xx_xxxx_xx_x___x___ {WidthRequest = 75};
                ___x__x_x___x___x__xx_xx._x_xx__x_x_x__x_xxxx_x_x = today + TimeSpan.FromDays (1);
                rangeBox.PackStart (___x__x_x___x___x__xx_xx);
                _xx__x_x__xx_x_xx__x__x_.PackStart (rangeBox);
                // The menu button is packed into rangeBox after the second date widget, so it is
                // hidden and shown together with the date row.
                rangeBox.PackStart (menuButton);
                // On Windows the button's flag is set to true while the menu is open and set back
                // to false from the menu's Closed event. On other platforms the flag is never
                // changed here.
                menuButton._xx_xxxxxxx_x__xxx__ += delegate {
                    var menu = ___xxxxx_xx___x_x____x_x.___x__x_____xxx____xxxx_ (menuButton);
                    if (WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows) {
                        menuButton.__x_x___xxxx_xxxxx___xx_ = true;
                        menu.Closed += delegate {
                            menuButton.__x_x___xxxx_xxxxx___xx_ = false;
                        };
                    }
                };

                // Filter values 1, 2 and 3 select the matching radio. Every other value, including
                // 0, selects "all" and hides the date row.
                switch (filter) {
                    case (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x)1:
                        firstRadio.Active = true;
                        break;
                    case (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x)2:
                        secondRadio.Active = true;
                        break;
                    case (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x)3:
                        thirdRadio.Active = true;
                        break;
                    default:
                        allRadio.Active = true;
                        rangeBox.Visible = false;
                        break;
                }

                // An unlisted value such as 5 still takes the default branch above but copies from
                // and to here and is stored unchanged in the field.
                if (filter != (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x)0)
                {
                    _x_xx_xx__x_xxxx_x_xx_x._x_xx__x_x_x__x_xxxx_x_x = from;
                    ___x__x_x___x___x__xx_xx._x_xx__x_x_x__x_xxxx_x_x = to;
                }
                ___x_x_x__x_xx_xxxx__xx_ = filter;

                // Maps the active radio back to 0–3, then reports. For "all" it hides the row and
                // sends DateTime.MinValue for both dates. Otherwise it shows the row and sends the
                // widgets' current dates. Bounds are measured again from the anchor button because
                // the row's visibility may have changed.
                allRadio.Group.ActiveRadioButtonChanged += delegate {
                    if (allRadio.Group.ActiveRadioButton == firstRadio)
                    {
                        ___x_x_x__x_xx_xxxx__xx_ = (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x)1;
                    }
                    else if (allRadio.Group.ActiveRadioButton == secondRadio)
                    {
                        ___x_x_x__x_xx_xxxx__xx_ = (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x)2;
                    }
                    else if (allRadio.Group.ActiveRadioButton == thirdRadio)
                    {
                        ___x_x_x__x_xx_xxxx__xx_ = (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x)3;
                    }
                    else
                    {
                        ___x_x_x__x_xx_xxxx__xx_ = (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x)0;
                    }

                    if (allRadio.Group.ActiveRadioButton == allRadio)
                    {
                        rangeBox.Visible = false;
                        _xx__xx__x_xx___x_x_x__ (DateTime.MinValue, DateTime.MinValue, ___x_x_x__x_xx_xxxx__xx_);
                    }
                    else
                    {
                        rangeBox.Visible = true;
                        _xx__xx__x_xx___x_x_x__ (_x_xx_xx__x_xxxx_x_xx_x._x_xx__x_x_x__x_xxxx_x_x, ___x__x_x___x___x__xx_xx._x_xx__x_x_x__x_xxxx_x_x, ___x_x_x__x_xx_xxxx__xx_);
                    }

                    var bounds = _xxxx__xxxx_x__xx__xxx__._x_xx___x_x___x___xx_ (__xxxxx__xxxx_xx_x__x__);
                    __xxxx___x__xx_x_x_xxx__ (bounds, Screen);
                };
                // A date edit reports both current dates with the stored filter. It does not check
                // which radio is active.
                _x_xx_xx__x_xxxx_x_xx_x._x_____xx_x_xx_xx_xxx += delegate {
                    _xx__xx__x_xx___x_x_x__ (_x_xx_xx__x_xxxx_x_xx_x._x_xx__x_x_x__x_xxxx_x_x, ___x__x_x___x___x__xx_xx._x_xx__x_x_x__x_xxxx_x_x, ___x_x_x__x_xx_xxxx__xx_);
                };
                ___x__x_x___x___x__xx_xx._x_____xx_x_xx_xx_xxx += delegate {
                    _xx__xx__x_xx___x_x_x__ (_x_xx_xx__x_xxxx_x_xx_x._x_xx__x_x_x__x_xxxx_x_x, ___x__x_x___x___x__xx_xx._x_xx__x_x_x__x_xxxx_x_x, ___x_x_x__x_xx_xxxx__xx_);
                };
            }

            /// <summary>
            /// Yields zero to two rectangles: one for each date widget whose nullable rectangle has
            /// a value, first widget first.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Rectangle> __x_xx__x_x_x__xx_xxx_x
            {
                get
                {
                    if (_x_xx_xx__x_xxxx_x_xx_x.__x_x_xxx_x____xx_xx_x_x.HasValue)
                    {
                        yield return _x_xx_xx__x_xxxx_x_xx_x.__x_x_xxx_x____xx_xx_x_x.Value;
                    }
                    if (___x__x_x___x___x__xx_xx.__x_x_xxx_x____xx_xx_x_x.HasValue)
                    {
                        yield return ___x__x_x___x___x__xx_xx.__x_x_xxx_x____xx_xx_x_x.Value;
                    }
                }
            }

            /// <summary>
            /// Sums the first four characters of key into a char seed, then XORs each character at
            /// index i with (seed + 7·i) % 255. For example, a seed of 400 at i = 2 gives 414 % 255
            /// = 159. Running it a second time with the same key restores the input.
            /// </summary>
            static string DecodeText(string text, string key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                }
                return new string (chars);
            }

            /// <summary>
            /// The signature matches the from, to and filter triple that every change handler in
            /// the constructor passes on.
            /// </summary>
            public delegate void SelectTime(DateTime from, DateTime to, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x filter);
        }
    }
}
