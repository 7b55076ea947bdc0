/*
 * Builds a popup for picking a time range. It has an "all" radio button, three relative-range
 * radio buttons in one row, and a row holding from and to date pickers plus an options button. The
 * constructor creates the widgets, preselects the radio that matches range, and only then
 * subscribes its handlers. After that, each radio change and each ___x_x__xxxxxxx____xxx_ event of
 * a date picker calls _xx___xxxxx_x_x_x_x_ with a from date, a to date and the range held in
 * _xxx__xx__xx__x___xx___x. The radio handler updates that range before each call.
 */
using System;
using System.Collections.Generic;


namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public partial class ______x___x_xxx_x___x_ : Xwt.VBox
    {
        private partial class _x___x___x_xx_x_xx___x_ : ______x___x_xxx_x___x_._xx_x_x_xxxx__x____x___
        {
            /// <summary>
            /// anchor is passed to the base along with false. sourceButton is kept so the popup can
            /// be placed against its bounds again when the range changes. fromDate and toDate are
            /// applied only when range is not All.
            /// </summary>
            public _x___x___x_xx_x_xx___x_(Xwt.Widget anchor, Xwt.Button sourceButton,
                System.DateTime fromDate, System.DateTime toDate,
                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx range)
                 : base(anchor, false)
            {
                {
                    ___x_xxx___x_____xxxxx__ =  sourceButton;

                    var
                    allRadio = new __x__x_xxx__xx__x_x____(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÄøÔÄÀÍî\u0086¢¹", "+¯ÐêÓ¥\u00A0\u001FP"), 0, false));

                    var
                    hoursAgoRadio = new __x__x_xxx__xx__x_x____(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u001C0,\u000C\u0018\u0005V2ééýýËÌÔ", "¥¸*ÅU"), 0, false));

                    var
                    daysAgoRadio = new __x__x_xxx__xx__x_x____(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(@"!Ó¶ÉÔËÿÿÿÿÿèéË\ùÿúø©©ø#&,", @"\¶õîþ¡¡ÅÅÍC>5"), 0, false));

                    var
                    weeksAgoRadio = new __x__x_xxx__xx__x_x____(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("DxTD@Mn\u0002802\u0017", "-t\u0004pü«]c\u0088c1"), 0, false));

                    // All four radios share weeksAgoRadio's group, so activating one deactivates
                    // the others.
                    var group = weeksAgoRadio.Group;
                    daysAgoRadio.Group = group;
                    hoursAgoRadio.Group = group;
                    allRadio.Group = group;

                    var rangeBox =
                    new Xwt.HBox();
                    ___xxxxx_x_xx_xxx_xxxx__ optionsButton = new ___xxxxx_x_xx_xxx_xxxx__
                    (
                        Unscramble("Cv@nA[(&a\u00128\u0017\0\u0006\u0016ð©ÇøýÄÏÂ\u0096ý³¹\u00A0´\u008C\u009AÞ¶\u009Drd{u\u000CY^P",
                            "\u0081¿T\u0081Q¡µdB"), null);

                    ((Xwt.Box)___x_x_xx____x_x___xxxx_).PackStart((Xwt.Widget)allRadio);

                    // Packing order sets the layout: allRadio alone first, then the three relative
                    // options in one row, then the dates row.
                    rangeBox.PackStart((Xwt.Widget)hoursAgoRadio);
                    rangeBox.PackStart((Xwt.Widget)daysAgoRadio);
                    rangeBox.PackStart((Xwt.Widget)weeksAgoRadio);
                    ((Xwt.Box)___x_x_xx____x_x___xxxx_).PackStart((Xwt.Widget)rangeBox);

                    var
                    today = DateTime.Today;

                    _xx_x_x_xx_xxx______xxx_ = new ____x__xxx__xx___x___()
                    {
                        WidthRequest = 75,
                    };
                    // The from picker defaults to one month before today and the to picker to
                    // tomorrow, so the default span covers the past month including all of today.
                    _xx_x_x_xx_xxx______xxx_.___x_xx_x___xxx_xx__xx_ = today.AddMonths(-1);

                    var
                    datesBox = new Xwt.HBox()
                    {
                        MarginLeft = 20,
                        MarginRight = 5,
                        MarginBottom = 5,
                    };

                    datesBox.PackStart(_xx_x_x_xx_xxx______xxx_);

                    datesBox.PackStart(
                        new ___xx__x_xx__xxxx__x(
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Unscramble(@"/&&ý",
                                    "\u0003/AÜo"), 0, false)));

                    ____xx_x__x___x__x__x_ = new ____x__xxx__xx___x___()
                    {
                        WidthRequest = 75,
                    };
                    ____xx_x__x___x__x__x_.___x_xx_x___xxx_xx__xx_ = today + TimeSpan.FromDays(1);

                    datesBox.PackStart(____xx_x__x___x__x__x_);

                    ((Xwt.Box)___x_x_xx____x_x___xxxx_).PackStart(datesBox);

                    // The options button goes into datesBox after the to picker, so it is hidden
                    // with the dates whenever All is active.
                    datesBox.PackStart(optionsButton);

                    optionsButton._xxxxx__xx_x__x_x___x__ += (_, __) =>
                    {
                        Xwt.Menu menu = __xxx_x______xx_x__x____._x_xxx_x__xx_xx_xx_x_x_x(optionsButton);
                        // On Windows only, the button's ____x_x_xx______x____xx flag is set while
                        // the menu is open and cleared by the menu's Closed event. On other
                        // platforms the flag is untouched.
                        if (WelreLio.Core.ClientInfo.IsWindows)
                        {
                            optionsButton.____x_x_xx______x____xx = true;
                            menu.Closed += (__1, __2) =>
                            {
                                optionsButton.____x_x_xx______x____xx = false;
                            };
                        }
                    };

                    // Radios are activated before the group handler is subscribed, so this
                    // preselection does not call _xx___xxxxx_x_x_x_x_.
                    switch (range)
                    {

                        case WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx.HoursAgo:
                            hoursAgoRadio.Active = true;
                            break;
                        case WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx.DaysAgo:
                            daysAgoRadio.Active = true;
                            break;
                        case WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx.WeeksAgo:
                            weeksAgoRadio.Active = true;
                            break;
                        case WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx.All:
                        // Any value outside the three relative ranges is shown as All, with the
                        // dates hidden.
                        default:
                            allRadio.Active = true;
                            datesBox.Visible = false;
                            break;
                    }

                    // Unlike the switch, this test excludes only All. An unlisted range value
                    // therefore still loads fromDate and toDate into the hidden pickers.
                    if (range != WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx.All)
                    {
                        _xx_x_x_xx_xxx______xxx_.___x_xx_x___xxx_xx__xx_ = fromDate;
                        ____xx_x__x___x__x__x_.___x_xx_x___xxx_xx__xx_ = toDate;
                    }

                    _xxx__xx__xx__x___xx___x = range;

                    // Maps the active radio back to a range. Anything other than the three
                    // relative radios counts as All.
                    allRadio.Group.ActiveRadioButtonChanged += (_, __) =>
                    {
                        if (allRadio.Group.ActiveRadioButton == hoursAgoRadio)
                        {
                            _xxx__xx__xx__x___xx___x = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx.HoursAgo;
                        }

                        else if (allRadio.Group.ActiveRadioButton == daysAgoRadio)
                        {
                            _xxx__xx__xx__x___xx___x = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx.DaysAgo;
                        }

                        else if (allRadio.Group.ActiveRadioButton == weeksAgoRadio)
                        {
                            _xxx__xx__xx__x___xx___x = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx.WeeksAgo;
                        }

                        else
                        {
                            _xxx__xx__xx__x___xx___x = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx.All;
                        }

                        // All reports DateTime.MinValue for both ends instead of the picker
                        // values. For example, switching from DaysAgo to All calls
                        // _xx___xxxxx_x_x_x_x_(MinValue, MinValue, All), and switching back passes
                        // the picker dates that were kept in the meantime.
                        if (allRadio.Group.ActiveRadioButton == allRadio)
                        {
                            datesBox.Visible = false;
                            _xx___xxxxx_x_x_x_x_(
                                System.DateTime.MinValue,
                                System.DateTime.MinValue,
                                _xxx__xx__xx__x___xx___x);
                        }
                        else
                        {
                            datesBox.Visible = true;
                            _xx___xxxxx_x_x_x_x_(
                                _xx_x_x_xx_xxx______xxx_.___x_xx_x___xxx_xx__xx_,
                                ____xx_x__x___x__x__x_.___x_xx_x___xxx_xx__xx_,
                                _xxx__xx__xx__x___xx___x);
                        }

                        // Runs after the datesBox visibility change and passes the source button's
                        // current bounds and Screen to __x_xxx___x_x_xx____x__x.
                        var buttonBounds = __x__xxx_______x_xx_xxx_._x_x_xx__xx___x_x_xx_xx(___x_xxx___x_____xxxxx__);
                        __x_xxx___x_x_xx____x__x(buttonBounds, Screen);
                    };

                    // A change on either picker reports both picker values with the current range.
                    // This holds even while All is active, when the radio handler would have sent
                    // MinValue instead.
                    _xx_x_x_xx_xxx______xxx_.___x_x__xxxxxxx____xxx_ += (_, __) =>
                    {
                        _xx___xxxxx_x_x_x_x_(
                            _xx_x_x_xx_xxx______xxx_.___x_xx_x___xxx_xx__xx_,
                            ____xx_x__x___x__x__x_.___x_xx_x___xxx_xx__xx_,
                            _xxx__xx__xx__x___xx___x);
                    };

                    ____xx_x__x___x__x__x_.___x_x__xxxxxxx____xxx_ += (_, __) =>
                    {
                        _xx___xxxxx_x_x_x_x_(
                            _xx_x_x_xx_xxx______xxx_.___x_xx_x___xxx_xx__xx_,
                            ____xx_x__x___x__x__x_.___x_xx_x___xxx_xx__xx_,
                            _xxx__xx__xx__x___xx___x);
                    };
                }
            }

            /// <summary>
            /// Same scheme as SavedWindowState's helper: each char is XORed with (seed + 7i) % 255,
            /// where seed comes from the first four key chars. A key shorter than four chars throws
            /// IndexOutOfRangeException.
            /// </summary>
            private static string Unscramble(string text, string key)
            {
                char seed = (char)(key[0] +
                     key[1] +
                     key[2] +
                     key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
                return new string(chars);
            }

            /// <summary>
            /// Yields zero, one or two rectangles: one for each picker whose
            /// ____xx_xx__xxxxx__x_xx_x has a value, with the from picker first.
            /// </summary>
            public override IEnumerable<Xwt.Rectangle> _____xxxxxxx__xx_xxx_x_
            {
                get
                {
                    if (_xx_x_x_xx_xxx______xxx_.____xx_xx__xxxxx__x_xx_x.HasValue) yield return _xx_x_x_xx_xxx______xxx_.____xx_xx__xxxxx__x_xx_x.Value;
                    if (____xx_x__x___x__x__x_.____xx_xx__xxxxx__x_xx_x.HasValue)  yield return ____xx_x__x___x__x__x_.____xx_xx__xxxxx__x_xx_x.Value;
                }
            }

            /// <summary>
            /// The signature matches the from, to and range arguments that the handlers above pass
            /// to _xx___xxxxx_x_x_x_x_.
            /// </summary>
            public delegate void SelectTime(System.DateTime from, System.DateTime to, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx range);
        }
    }
}
