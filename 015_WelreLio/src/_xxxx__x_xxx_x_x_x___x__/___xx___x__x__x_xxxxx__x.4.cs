/*
 * Builds a nested panel for picking a time range: one radio group with four choices (none plus
 * three range types), a row holding two date pickers, a label and a menu button, and a field
 * holding the chosen range type. The constructor sets up the widgets and their starting values,
 * then attaches the handlers. Changing the radio selection updates the stored type, shows or hides
 * the date row, passes the dates and type to the _x_xx_x_x____xxx_xx__xx callback, and then
 * repositions the panel from the stored button's bounds. Changing either date picker sends both
 * current dates and the stored type to the same callback.
 */
using System;
using System.Collections.Generic;
using WelreLio._____x__x__x__xxx_______;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public partial class ___xx___x__x__x_xxxxx__x : VBox
	{
        /// <summary>
        /// Contain the nice radiobutton panel at the top.
        /// </summary>
        private partial class _x__xxxxxxxxx__x_x___ : _x_xxxx_xx_xx_x____x___
        {
            public _x__xxxxxxxxx__x_x___(Widget parent, Button button, DateTime start, DateTime end, __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx rangeType) : base(parent, false)
            {
                // The button is kept so the radio-change handler can work out bounds from it each
                // time the layout changes.
                this._xxxx__xx_xx_xxxx_x_x_x_ = button;

                var noneRadio = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode("", "\u008ERÕ0¸ÎÝ"), 0, false));
                var createdRadio = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode("Pl`xlQ\u0002~U%!)?8\0", "\u000Ffè£mK¸WÆ÷"), 0, false));
                var modifiedRadio = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode("", ")/íÓ\u0017²\u0082Qª+"), 0, false));
                var visitedRadio = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode("¹\u0097\u0089nz{8XRN\\M", " x\u0080ÒÞµ®\u0083kqRÏ\u0001"), 0, false));

                // The chained assignment puts all four radios into visitedRadio's group, so
                // choosing one clears the others and a single ActiveRadioButtonChanged handler
                // covers every choice.
                noneRadio.Group = createdRadio.Group = modifiedRadio.Group = visitedRadio.Group;


                // The none radio sits on its own row above the three range-type radios.
                __x_xxxxx_xx___xxxx__x_x.PackStart(noneRadio);

                var rangeTypeBox = new HBox();
                var menuButton = new __xxxxxx_x__xxxx_xx___xx(Decode("sFP~1+86q\"\u0008\u0007\u0010öæà¹×ÈÍÔß²æ\u008D£©\u0090\u0084\u009C\u008A/IlbtKE\u001CI. ", "\x0e\x10\xc3\xb6\xc3\xa6\xc3\xa0\xc2\xb9\xc3\x97\xc3\x88\xc3\x8d\xc3\x94\xc3\x9f\xc2\xb2\xc3\xa6\xc2\x8d\xc2\xa3\xc2\xa9\xc2\x90\xc2\x84\xc2\x9c\xc2\x8a\x01/IlbtKE\x65\0\x1c\x30 "), null);
                rangeTypeBox.PackStart(createdRadio);
                rangeTypeBox.PackStart(modifiedRadio);
                rangeTypeBox.PackStart(visitedRadio);
                __x_xxxxx_xx___xxxx__x_x.PackStart(rangeTypeBox);

                var today = DateTime.Today;

                _xxx__xxxxxxxxxxx__xxx__ = new __x_xx__xx_x_xx_xx__() { WidthRequest = 75 };
                // The default start is one month before today and the default end (below) is
                // tomorrow; these stay in place unless a non-None range type is passed in.
                _xxx__xxxxxxxxxxx__xxx__._x__x_xxx_x_x____xxxx__x = today.AddMonths(-1);

                var dateBox = new Xwt.HBox { MarginLeft = 20, MarginRight = 5, MarginBottom = 5 };
                dateBox.PackStart(_xxx__xxxxxxxxxxx__xxx__);
                dateBox.PackStart(new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(Decode("ÇùÓÅÃÌ\u0091\u0092¢", "Ý\u00A0$ò*"), 0, false)));
                _x__xx_xxxxxxx_x = new __x_xx__xx_x_xx_xx__() { WidthRequest = 75 };
                _x__xx_xxxxxxx_x._x__x_xxx_x_x____xxxx__x = today + TimeSpan.FromDays(1);
                dateBox.PackStart(_x__xx_xxxxxxx_x);
                __x_xxxxx_xx___xxxx__x_x.PackStart(dateBox);
                dateBox.PackStart(menuButton);

                // On Windows the flag on the menu button is set while the menu is open and cleared
                // when the menu's Closed event fires.
                menuButton.___xx___xx__xxx______x += (sender, e) =>
                {
                    var menu = MainMenu.__x___xx__xxxx__xxx_x(menuButton);
                    if (____x__xxxxxxx__xxxx_.IsWindows)
                    {
                        menuButton.__x___xx_xxxxxx_xx_xxx = true;

                        menu.Closed += (menuSender, menuArgs) =>
                        {
                            menuButton.__x___xx_xxxxxx_xx_xxx = false;
                        };
                    }
                };

                // The initial selection is made before the group handler is attached further down,
                // so it does not fire the callback. Any value that is not Created, Modified or
                // Visited, None included, selects the none radio and hides the date row.
                switch (rangeType)
                {
                    case __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.Created:
                        createdRadio.Active = true;
                        break;
                    case __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.Modified:
                        modifiedRadio.Active = true;
                        break;
                    case __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.Visited:
                        visitedRadio.Active = true;
                        break;
                    case __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.None:
                    default:
                        noneRadio.Active = true;
                        dateBox.Visible = false;
                        break;
                }

                // The supplied start and end replace the defaults only for a real range type. With
                // None the defaults stay, so the pickers already hold usable dates if the user
                // later picks a type.
                if (rangeType != __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.None)
                {
                    _xxx__xxxxxxxxxxx__xxx__._x__x_xxx_x_x____xxxx__x = start;
                    _x__xx_xxxxxxx_x._x__x_xxx_x_x____xxxx__x = end;
                }

                _xxxxx_xxx_x_____x__xx = rangeType;

                noneRadio.Group.ActiveRadioButtonChanged += (sender, e) =>
                {
                    if (noneRadio.Group.ActiveRadioButton == createdRadio)
                    {
                        _xxxxx_xxx_x_____x__xx = __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.Created;
                    }
                    else if (noneRadio.Group.ActiveRadioButton == modifiedRadio)
                    {
                        _xxxxx_xxx_x_____x__xx = __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.Modified;
                    }
                    else if (noneRadio.Group.ActiveRadioButton == visitedRadio)
                    {
                        _xxxxx_xxx_x_____x__xx = __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.Visited;
                    }
                    else
                    {
                        _xxxxx_xxx_x_____x__xx = __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.None;
                    }

                    // With the none radio selected the callback gets DateTime.MinValue for both
                    // dates; otherwise it gets the pickers' current values.
                    if (noneRadio.Group.ActiveRadioButton == noneRadio)
                    {

                        dateBox.Visible = false;
                        _x_xx_x_x____xxx_xx__xx(DateTime.MinValue, DateTime.MinValue, _xxxxx_xxx_x_____x__xx);
                    }
                    else
                    {
                        dateBox.Visible = true;
                        _x_xx_x_x____xxx_xx__xx(_xxx__xxxxxxxxxxx__xxx__._x__x_xxx_x_x____xxxx__x, _x__xx_xxxxxxx_x._x__x_xxx_x_x____xxxx__x, _xxxxx_xxx_x_____x__xx);
                    }
                    // Showing or hiding the date row changes the panel's size, so the bounds are
                    // computed again from the stored button and passed, together with Screen, to
                    // the base-class method.
                    var bounds = _x_____xxx__x_x__xxx_xx_.__xxx__xxx_x_x___xxxx(_xxxx__xx_xx_xxxx_x_x_x_);
                    ____xx___x___x__xxxxx_x_(bounds, Screen);
                };

                // Both date-picker handlers send the start and end pickers' values in the same
                // order, whichever picker changed.
                _xxx__xxxxxxxxxxx__xxx__.____x_x______x_x___xx__ += (sender, e) =>
                {
                    _x_xx_x_x____xxx_xx__xx(_xxx__xxxxxxxxxxx__xxx__._x__x_xxx_x_x____xxxx__x, _x__xx_xxxxxxx_x._x__x_xxx_x_x____xxxx__x, _xxxxx_xxx_x_____x__xx);
                };
                _x__xx_xxxxxxx_x.____x_x______x_x___xx__ += (sender, e) =>
                {
                    _x_xx_x_x____xxx_xx__xx(_xxx__xxxxxxxxxxx__xxx__._x__x_xxx_x_x____xxxx__x, _x__xx_xxxxxxx_x._x__x_xxx_x_x____xxxx__x, _xxxxx_xxx_x_____x__xx);
                };
            }

            /// <summary>
            /// Sums the first four key characters into a seed, so the key needs at least four
            /// characters. Each character is then XORed with (seed + i*7) % 255: with a seed of
            /// 400, index 2 uses (400 + 14) % 255 = 159. Running the result through again with the
            /// same key gives back the input.
            /// </summary>
            static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; ++i)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }

            /// <summary>
            /// Yields zero, one or two rectangles, the start picker's first, and only for pickers
            /// whose nullable rectangle has a value.
            /// </summary>
            public override IEnumerable<Rectangle> __xx_xx_x_xxx_xx_xx___x_
            {
                get
                {
                    if (_xxx__xxxxxxxxxxx__xxx__._xxxxxx__xx__x_x__x != null)
                    {
                        yield return _xxx__xxxxxxxxxxx__xxx__._xxxxxx__xx__x_x__x.Value;
                    }
                    if (_x__xx_xxxxxxx_x._xxxxxx__xx__x_x__x != null)
                    {
                        yield return _x__xx_xxxxxxx_x._xxxxxx__xx__x_x__x.Value;
                    }
                }
            }

            /// <summary>
            /// Triggered when the start or end time changes. <paramref name="start"/> and <paramref name="end"/> are the new values of each time.
            /// <paramref name="rangeType"/> is the type of the selection.
            /// </summary>
            public delegate void SelectTime(DateTime start, DateTime end, __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx rangeType);
        }
    }
}
