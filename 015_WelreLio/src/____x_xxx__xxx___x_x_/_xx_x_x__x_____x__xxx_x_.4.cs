/*
 * Builds a popup for choosing how a time filter applies: an All radio plus Days, Weeks and Months
 * radios, and a row holding start and end date fields and a menu button. The constructor sets the
 * initial radio and dates from its arguments, then attaches handlers so that a new radio selection
 * or an edited date calls __xx____xxx_xx__xx_x___ with the current dates and the mode kept in
 * ___x__xx______xx_x___x. Choosing All hides the date row and reports DateTime.MinValue for both
 * ends. ____x_____xx_x_x____x___ exposes the rectangles the two date fields report.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxxxx___xxx____xx_x__x;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_;

public partial class _xx_x_x__x_____x__xxx_x_ : VBox
{
    private partial class _xx_xxx_xxx_____xxx__x__ : ___x_xx___x______xxxx_x_
    {
        public delegate void SelectTime(DateTime start, DateTime end, ___x_xx_x___xxx_x__xxxx_.__xxx__xx____xxx_xxxx_ mode);

        /// <summary>
        /// Yields zero, one or two rectangles, the start field's before the end field's, each only
        /// when its nullable value is set.
        /// </summary>
        public override IEnumerable<Rectangle> ____x_____xx_x_x____x___
        {
            get
            {
                if (_xxxx__x____xx___xxx_xx._x_x_xxx_xxxxxx_x__x____.HasValue)
                    yield return _xxxx__x____xx___xxx_xx._x_x_xxx_xxxxxx_x__x____.Value;
                if (_x____x_x_xx______xxx___._x_x_xxx_xxxxxx_x__x____.HasValue)
                    yield return _x____x_x_xx______xxx___._x_x_xxx_xxxxxx_x__x____.Value;
            }
        }

        /// <summary>
        /// Seeds a mask with the sum of key characters 0 to 3 and XORs character i with (seed + 7i)
        /// % 255, so index 1 uses (seed + 7) % 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + 
                               key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }

        public _xx_xxx_xxx_____xxx__x__(Widget owner, Button anchorButton, 
                                        DateTime from, DateTime to, 
                                        ___x_xx_x___xxx_x__xxxx_.__xxx__xx____xxx_xxxx_ mode) : base(owner, false)
        {
            // Kept so the change handler can reposition the popup against this button.
            _xx__x_xx_x___xx______x = anchorButton;

            RadioButton allRadio = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(Decode("ÌÀÜÜÈµæ\u008Eº±", "ô;é\u0084{Ø"), 0, false));
            RadioButton daysRadio = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(Decode("\u00022.\n\u001E\u0007TÌçëÿûÍÎÖ", ""), 0, false));
            RadioButton weeksRadio = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(Decode("?\u0011\u000Bíûä¹Ý×ÉÒÎ¤¬", ""), 0, false));
            RadioButton monthsRadio = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(Decode("\\plLXE\u0016z0(:/", "ØözÃá"), 0, false));

            // Chained assignment runs right to left, so all four radios share monthsRadio's group
            // and only one can be active at a time.
            allRadio.Group = daysRadio.Group = weeksRadio.Group = 
                monthsRadio.Group;

            _xx____x_x__xx_xxxxx_xx.PackStart(allRadio);

            HBox radioRow = new();
            _xxxxxx_x___xx_x___x_xx_ menuButton = new(Decode("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SÍæóþÅÔ\u0080÷É·¾¾¶¬È¬\u0097\u008Fje\u007F6oHJ", "Gô-£k"), null);
            radioRow.PackStart(daysRadio);
            radioRow.PackStart(weeksRadio);
            radioRow.PackStart(monthsRadio);

            _xx____x_x__xx_xxxxx_xx.PackStart(radioRow);

            // Custom date range controls
            DateTime today = DateTime.Today;

            // Defaults are one month before today for the start and the day after today for the
            // end; they remain only in All mode, because the from and to arguments overwrite them
            // below otherwise.
            _xxxx__x____xx___xxx_xx = new() {WidthRequest = 75};
            _xxxx__x____xx___xxx_xx.___x_xx__x__x__x_x_x____ = today.AddMonths(-1);

            var rangeRow = new HBox() { MarginLeft = 20, MarginRight = 5, MarginBottom = 5 };
            rangeRow.PackStart(_xxxx__x____xx___xxx_xx);
            rangeRow.PackStart(new _x____xxx__x_x__x__x_xx(__x____x____x___xxx__x_x.GetText(Decode("\u00A0\u009Cqg}b3pD", "PtJãÖr\u0096\u008Dì÷\u0085±·"), 0, false)));

            _x____x_x_xx______xxx___ = new() {WidthRequest = 75};
            _x____x_x_xx______xxx___.___x_xx__x__x__x_x_x____ = today + TimeSpan.FromDays(1);
            rangeRow.PackStart(_x____x_x_xx______xxx___);
            _xx____x_x__xx_xxxxx_xx.PackStart(rangeRow);

            // Added after the end field, so it sits at the right end of the date row.
            rangeRow.PackStart(menuButton);
            // Each click builds a menu for menuButton; when ClientInfo._xx___xx_xx_x__x__xxx__x is
            // set, the button's __xx___x_x____x__xxxx___ flag stays true until that menu closes.
            menuButton._xx__x_xx__xx___xx_x___x += (sender, e) =>
            {
                var menu = ___x_x__x_x_xxxx___x_xx_._xx_xx__xx____xx__x_x_(menuButton);

                if (ClientInfo._xx___xx_xx_x__x__xxx__x)
                {
                    menuButton.__xx___x_x____x__xxxx___ = true;
                    menu.Closed += (s, args) => menuButton.__xx___x_x____x__xxxx___ = false;
                }
            };
            ___x__xx______xx_x___x = mode;

            // The initial radio is set before the change handler is attached, so construction does
            // not call __xx____xxx_xx__xx_x___. Any mode other than Days, Weeks or Months selects
            // All and hides the date row.
            switch (mode)
            {
                case ___x_xx_x___xxx_x__xxxx_.__xxx__xx____xxx_xxxx_.Days:
                    daysRadio.Active = true;
                    break;
                case ___x_xx_x___xxx_x__xxxx_.__xxx__xx____xxx_xxxx_.Weeks:
                    weeksRadio.Active = true;
                    break;
                case ___x_xx_x___xxx_x__xxxx_.__xxx__xx____xxx_xxxx_.Months:
                    monthsRadio.Active = true;
                    break;
                default:
                    allRadio.Active = true;
                    rangeRow.Visible = false;
                    break;
            }

            if (mode != ___x_xx_x___xxx_x__xxxx_.__xxx__xx____xxx_xxxx_.All)
            {
                _xxxx__x____xx___xxx_xx.___x_xx__x__x__x_x_x____ = from;
                _x____x_x_xx______xxx___.___x_xx__x__x__x_x_x____ = to;
            }

            // Maps the newly active radio back to a mode; the last else covers allRadio.
            allRadio.Group.ActiveRadioButtonChanged += (sender, e) =>
            {
                if (allRadio.Group.ActiveRadioButton == daysRadio)
                    ___x__xx______xx_x___x = ___x_xx_x___xxx_x__xxxx_.__xxx__xx____xxx_xxxx_.Days;
                else if (allRadio.Group.ActiveRadioButton == weeksRadio)
                    ___x__xx______xx_x___x = ___x_xx_x___xxx_x__xxxx_.__xxx__xx____xxx_xxxx_.Weeks;
                else if (allRadio.Group.ActiveRadioButton == monthsRadio)
                    ___x__xx______xx_x___x = ___x_xx_x___xxx_x__xxxx_.__xxx__xx____xxx_xxxx_.Months;
                else
                    ___x__xx______xx_x___x = ___x_xx_x___xxx_x__xxxx_.__xxx__xx____xxx_xxxx_.All;

                // All hides the row and reports DateTime.MinValue for both ends instead of the
                // field values; other modes show the row and report the current start and end.
                if (allRadio.Group.ActiveRadioButton == allRadio)
                {
                    rangeRow.Visible = false;
                    __xx____xxx_xx__xx_x___(DateTime.MinValue, DateTime.MinValue, ___x__xx______xx_x___x);
                }
                else
                {
                    rangeRow.Visible = true;
                    __xx____xxx_xx__xx_x___(_xxxx__x____xx___xxx_xx.___x_xx__x__x__x_x_x____, _x____x_x_xx______xxx___.___x_xx__x__x__x_x_x____, ___x__xx______xx_x___x);
                }

                // After the row is shown or hidden, the anchor button's bounds and Screen are
                // passed to __xx__xxx__xx__xxxx___xx.
                var anchorBounds = __xx__x___xxxx__xxx_x_xx._xx_x______xx_xxxx_x_x_(_xx__x_xx_x___xx______x);
                __xx__xxx__xx__xxxx___xx(anchorBounds, Screen);
            };

            // Editing either date reports both ends together with the current mode.
            _xxxx__x____xx___xxx_xx._x_xxxx_x__x_x_x_x_x____ += (sender, e) =>
            {
                __xx____xxx_xx__xx_x___(_xxxx__x____xx___xxx_xx.___x_xx__x__x__x_x_x____, _x____x_x_xx______xxx___.___x_xx__x__x__x_x_x____, ___x__xx______xx_x___x);
            };

            _x____x_x_xx______xxx___._x_xxxx_x__x_x_x_x_x____ += (sender, e) =>
            {
                __xx____xxx_xx__xx_x___(_xxxx__x____xx___xxx_xx.___x_xx__x__x__x_x_x____, _x____x_x_xx______xxx___.___x_xx__x__x__x_x_x____, ___x__xx______xx_x___x);
            };
        }
    }
}
