/*
 * Builds a panel, anchored to a button, for choosing a date range and a mode. It offers four radio
 * buttons in one group (no filter plus three modes) and a row with two date pickers and an options
 * button. Whenever the radio choice or either date changes, the stored mode and the current dates
 * go to _xx____x_x_x_xx_x_xx__x_. Choosing no filter hides the date row and sends
 * DateTime.MinValue for both dates. Each radio change also re-places the panel against the anchor
 * button.
 */
using CalsaVia;
using System;
using System.Collections.Generic;
using WelreLio.Data;
using WelreLio.Data.Models;
using Xwt;
using Xwt.Drawing;


namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    using static MyExtensions;

    public partial class _x__xx_x___xxx___xx___ : VBox
    {
        partial class __xx_x_xxxxx_xx__x___xxx : _xxx______x_xxx_x__x
        {
            public delegate void SelectTime(DateTime start, DateTime end, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______ mode);

            /// <summary>
            /// Each char is XORed with (seed + 7 * i) % 255, where seed is the sum of the key's
            /// first four chars. Only the low eight bits of a char can change. For a seed of 300
            /// the masks start 45, 52, 59.
            /// </summary>
            static string DecodeString(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new String(chars);
            }

            public __xx_x_xxxxx_xx__x___xxx(Widget owner, Button anchorButton, DateTime startDate, DateTime endDate, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______ mode) : base(owner, false)
            {

                _x_xx_x_xxx_x_____xx_xx = anchorButton;
                _x_x__x__x_x_xx__xx_ noFilterRadio = new _x_x__x__x_x_xx__xx_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("", ""), 0, false));
                _x_x__x__x_x_xx__xx_ firstModeRadio = new _x_x__x__x_x_xx__xx_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("", "N¡å»×À£Ø\u0091·ô\u0006"), 0, false));
                _x_x__x__x_x_xx__xx_ secondModeRadio = new _x_x__x__x_x_xx__xx_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("±\u008F\u0081\u0097rs VnFKE][", "Ùxã\u00AD¡\u0015>"), 0, false));
                _x_x__x__x_x_xx__xx_ thirdModeRadio = new _x_x__x__x_x_xx__xx_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("", ""), 0, false));
                RadioButton defaultRadio = noFilterRadio;
                HBox modeBox; DateTime today;
                // The chained assignment runs right to left, so thirdModeRadio's group is also
                // assigned to secondModeRadio, to group and to firstModeRadio. The next line adds
                // noFilterRadio as well. All four buttons therefore share one group, and at most
                // one of them is active.
                RadioButtonGroup group; firstModeRadio.Group = group = secondModeRadio.Group = thirdModeRadio.Group;
                defaultRadio.Group = group;
                _x_xxxxxxx____x___x__xxx.PackStart(noFilterRadio);
                modeBox = new HBox();
                __xxxx_______x_x__x_x___ optionsButton = new __xxxx_______x_x__x_x___(DecodeString("3\u0006\u0010>ñëøö±âÈÇÐ¶¦\u00A0ù\u0097\u0088\u008D\u0094\u009Fq'RbjQC]Io\t,\"4\u000B\u0005\\\tîà", ""));
                modeBox.PackStart(firstModeRadio);
                modeBox.PackStart(secondModeRadio);
                modeBox.PackStart(thirdModeRadio);
                _x_xxxxxxx____x___x__xxx.PackStart(modeBox);
                today = DateTime.Today;
                _x___x__xx_x_xx___xxxxx_ = new _xxxx________x_xxx_x__x() { WidthRequest = 75 };
                // The start date defaults to the same day one month back. AddMonths clamps the day
                // to the month's length, so March 31 becomes the last day of February.
                _x___x__xx_x_xx___xxxxx_._x__x_xxx_xxx__xx___xxx_ = today.AddMonths(-1); HBox dateRow = new HBox() { MarginLeft = 20, MarginRight = 5, MarginBottom = 5 };
                dateRow.PackStart(_x___x__xx_x_xx___xxxxx_);
                dateRow.PackStart(new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("VnbvRS\0aS", ""), 0, false)));
                __xx___xxxxxxx____xx__x_ = new _xxxx________x_xxx_x__x() { WidthRequest = 75 };
                // The end date defaults to tomorrow, which is today plus one day. Both defaults
                // are replaced below unless the mode is the no-filter value.
                __xx___xxxxxxx____xx__x_._x__x_xxx_xxx__xx___xxx_ = today + TimeSpan.FromDays(1); dateRow.PackStart(__xx___xxxxxxx____xx__x_);
                _x_xxxxxxx____x___x__xxx.PackStart(dateRow);
                // The options button sits inside the date row, so hiding the row for no filter
                // hides the button too.
                dateRow.PackStart(optionsButton);
                // The menu is fetched on each click. The button property is only set, and only
                // reset when the menu closes, while the static flag is true.
                optionsButton.__x__x__xxxx_x_x__x_ += delegate (object sender, EventArgs e)
                {
                    Menu menu = __xx__xx_xxxxxxx__xxxx__._x_xxxxxxx___xxxxxx_x_(optionsButton);

                    if (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
                    {
                        optionsButton.____x_x_x_x_x_x_x_x_x_x = true;
                        menu.Closed += delegate (object menuSender, EventArgs menuArgs)
                        {
                            optionsButton.____x_x_x_x_x_x_x_x_x_x = false;
                        };
                    }
                };
                // Selecting the button here happens before the ActiveRadioButtonChanged handler is
                // attached, so opening the panel sends nothing to _xx____x_x_x_xx_x_xx__x_. Any
                // mode value not listed falls to default, which selects no filter and hides the
                // date row.
                switch (mode)
                {
                    case WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.__xx_x_xxx_xxxxx_xx____:
                        firstModeRadio.Active = true;
                        break;

                    case WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.__x_x_xxxx_x_____x_xxxx:
                        secondModeRadio.Active = true;
                        break;

                    case WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.__x_xxx____xxx_____x_xx:
                        thirdModeRadio.Active = true;
                        break;

                    case WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.__xx_x____xx_xxxxxx__x:
                    default:
                        noFilterRadio.Active = true;
                        dateRow.Visible = false;
                        break;
                }
                // The caller's dates replace the defaults for every mode except the no-filter
                // value. This includes unlisted values, whose date row stays hidden.
                if (mode != WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.__xx_x____xx_xxxxxx__x)
                {
                    _x___x__xx_x_xx___xxxxx_._x__x_xxx_xxx__xx___xxx_ = startDate;
                    __xx___xxxxxxx____xx__x_._x__x_xxx_xxx__xx___xxx_ = endDate;
                }
                // The stored mode starts as the value passed in, even an unlisted one. It changes
                // only when the radio selection changes.
                __x____xx___x_xx_x_x__x = mode;
                // The handler maps the active button back to its mode value. Anything else, which
                // here can only be noFilterRadio, maps to the no-filter value.
                noFilterRadio.Group.ActiveRadioButtonChanged += delegate (object sender, EventArgs e)
                {
                    if (noFilterRadio.Group.ActiveRadioButton == firstModeRadio)
                    {
                        __x____xx___x_xx_x_x__x = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.__xx_x_xxx_xxxxx_xx____;
                    }
                    else if (noFilterRadio.Group.ActiveRadioButton == secondModeRadio)
                    {
                        __x____xx___x_xx_x_x__x = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.__x_x_xxxx_x_____x_xxxx;
                    }
                    else if (noFilterRadio.Group.ActiveRadioButton == thirdModeRadio)
                    {
                        __x____xx___x_xx_x_x__x = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.__x_xxx____xxx_____x_xx;
                    }
                    else
                    {
                        __x____xx___x_xx_x_x__x = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.__xx_x____xx_xxxxxx__x;
                    }
                    // For no filter the picker values are ignored, and DateTime.MinValue is sent
                    // for both bounds instead of the values still held by the pickers.
                    if (noFilterRadio.Group.ActiveRadioButton == noFilterRadio)
                    {
                        dateRow.Visible = false;
                        _xx____x_x_x_xx_x_xx__x_(DateTime.MinValue, DateTime.MinValue, __x____xx___x_xx_x_x__x);
                    }
                    else
                    {
                        dateRow.Visible = true;
                        _xx____x_x_x_xx_x_xx__x_(_x___x__xx_x_xx___xxxxx_._x__x_xxx_xxx__xx___xxx_, __xx___xxxxxxx____xx__x_._x__x_xxx_xxx__xx___xxx_, __x____xx___x_xx_x_x__x);
                    }
                    // The date row's visibility may have just changed. The anchor button's
                    // rectangle is therefore computed again and passed with Screen to
                    // __xx__xx_x__x____x_x_x__.
                    Rectangle anchorRect = _xx_x__xx_x__x_x__x__._x_x__x__xxx__xxxx__xx__(_x_xx_x_xxx_x_____xx_xx);
                    __xx__xx_x__x____x_x_x__(anchorRect, Screen);
                };
                // A change to either picker reports both current picker values with the stored
                // mode. Unlike the radio handler, this does not re-place the panel.
                _x___x__xx_x_xx___xxxxx_.___xxx___xxx_xx_xxx_xxx_ += delegate (object sender, _xxxx________x_xxx_x__x.__x__xx_x___x______x_x__ e)
                    {
                        _xx____x_x_x_xx_x_xx__x_(_x___x__xx_x_xx___xxxxx_._x__x_xxx_xxx__xx___xxx_, __xx___xxxxxxx____xx__x_._x__x_xxx_xxx__xx___xxx_, __x____xx___x_xx_x_x__x);
                    };
                __xx___xxxxxxx____xx__x_.___xxx___xxx_xx_xxx_xxx_ += delegate (object sender, _xxxx________x_xxx_x__x.__x__xx_x___x______x_x__ e)
                    {
                        _xx____x_x_x_xx_x_xx__x_(_x___x__xx_x_xx___xxxxx_._x__x_xxx_xxx__xx___xxx_, __xx___xxxxxxx____xx__x_._x__x_xxx_xxx__xx___xxx_, __x____xx___x_xx_x_x__x);
                    };
            }

            /// <summary>
            /// Yields the start picker's rectangle and then the end picker's, each only when it is
            /// not null. The sequence therefore has zero, one or two items.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Rectangle> ___xx_xx_xx___xx___x_x_
            {
                get
                {
                    if (_x___x__xx_x_xx___xxxxx_.__xx_x_xxxx_________x != null)
                    {
                        yield return (Rectangle)_x___x__xx_x_xx___xxxxx_.__xx_x_xxxx_________x;
                    }
                    if (__xx___xxxxxxx____xx__x_.__xx_x_xxxx_________x != null)
                    {
                        yield return (Rectangle)__xx___xxxxxxx____xx__x_.__xx_x_xxxx_________x;
                    }
                    yield break;
                }
            }
        }
    }
}
