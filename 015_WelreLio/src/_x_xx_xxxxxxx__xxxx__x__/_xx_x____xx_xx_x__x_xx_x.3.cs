/*
 * Helpers that build the rows of a settings form. Each helper packs a horizontal box, inset 20
 * from the left, into the caller's vertical box. A row holds a translated label, a combo box with
 * its label, a single widget, or a slider between two labels. Each slider row also appends its
 * setting, key and name to a static list, but only while a static flag is false. Two nested
 * classes carry data: one pairs a value with display text, the other stores one slider's record.
 */
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    public partial class _xx_x____xx_xx_x__x_xx_x : ___x__x_xx__xxx_x__x__, ITabbedWindow {
        public override bool _x__xxxx____xxx____ => false;

        /// <summary>
        /// Shared by every instance because it is static; the slider helper appends one record per
        /// slider row built while the guard flag below is false.
        /// </summary>
        private static List<_x_xxxxx_xx___x_xx_x__xx> _x___x_xx_x__x__xxx_xx_x = null;
        private static readonly string _xx_x_xx___xx_xx_xx_x_ = __xx__xxxx___x_xx______x("¾Áó×ì\u0090", "");
        /// <summary>
        /// While false, each slider row adds an entry to the list above; once true, rows are built
        /// without being recorded again.
        /// </summary>
        private static bool __xx_xx_xxxx_x___x_x____ = false;


        /// <summary>
        /// Adds a text-only row: 20 from the left, with 5 above and below to separate it from
        /// neighbouring rows.
        /// </summary>
        private void ___x_____xxxx______x___x(VBox box, string text) {
            var row = new HBox { MarginLeft = 20 };
            row.MarginTop = 5;
            row.MarginBottom = 5;
            row.PackStart(new ____xx_x______x_xx__x_(_xxx_xxxx_x____xx_x____.GetText(text, 0, false)));
            box.PackStart(row);
        }

        private void __x_x_xx_x_x__x______xx_(
            VBox box, string text, bool highlighted = false) {
            box.PackStart(
                _____x___x__x_x___xxx_x_(
                    text, highlighted));
        }

        private HBox _xx__x_x__x_xxxx_x__x(
            VBox box, HSlider slider, _xx_xxx___xxx____xx_x setting,
            string key, string name) {
            // The caption text is a decoded prefix plus the name, run through GetText, with a
            // decoded suffix appended after translation; the fixed width of 140 lines the sliders
            // up across rows.
            var caption = new ____xx_x______x_xx__x_(
                _xxx_xxxx_x____xx_x____.GetText(
                    __xx__xxxx___x_xx______x("DnoysD\u0004aJZ (&>\u000C\n\u0015\u0004P", "")
                    + name, 0, false)
                + __xx__xxxx___x_xx______x("Á", "8\u0093\u0010 ¤ä")) {
                WidthRequest = 140,
            };
            return _xx__x_x__x_xxxx_x__x(
                box, slider, setting,
                key,
                name, caption);
        }


        private HBox _xx__x_x__x_xxxx_x__x(
            VBox box, HSlider slider, _xx_xxx___xxx____xx_x setting,
            string key, string name, Label caption) {
            // The record is added before the row is built, so it is kept even if building the row
            // fails.
            if (!__xx_xx_xxxx_x___x_x____) {
                _x___x_xx_x__x__xxx_xx_x.Add(new
                    _x_xxxxx_xx___x_xx_x__xx(setting, key,
                        name));
            }

            var row =
                new HBox { Spacing = 0, MarginLeft = 20 };
            // Keeps a handle on the row whose name matches a stored field so other code can reach
            // it; if several names match, the last row built wins.
            if (name == _xxxxx___x_xx__xx_______)
                ____x_xx__x_x____x_xx_x_ = row;
            row.PackStart(caption);
            // Two labels from GetText, with indices 1 and 2, surround the slider; the slider is
            // packed with expand true so it takes the spare width between them.
            row.PackStart(_xx_x_xx__xx_x_xx__xx__(
                _xxx_xxxx_x____xx_x____.GetText(
                    "<span size=\"x-small\">0.0</span>" + name, 1, false), true));
            row.PackStart(slider, true);
            row.PackStart(
                _xx_x_xx__xx_x_xx__xx__(_xxx_xxxx_x____xx_x____.GetText(
                    __xx__xxxx___x_xx______x("\u000B?<\u0008\u0004\u0015WÐõëóùÑÏßÛÚµã", "") + name, 2, false), false));
            box.PackStart(row);
            return row;
        }

        /// <summary>
        /// Returns the label rather than the row so callers can change its text or state later.
        /// </summary>
        private Label _xx_x_xxx_xxx_x_xx___x_(VBox box, ComboBox comboBox,
            _xx_xxx___xxx____xx_x setting, string key,
            string text, int labelWidth = 250, double marginLeft = 20) {
            var row = new HBox { MarginLeft = marginLeft };
            var label =
                _x_xxx_xxx___x_x_xxxx_xx(setting, key,
                    text, labelWidth);
            row.PackStart(label);
            row.PackStart(comboBox);
            box.PackStart(row);
            return label;
        }


        private void _x_x_xx_xx__xx_xxxxxx_(VBox box, Widget widget,
            bool visible = true) {
            var row = new HBox { MarginLeft = 20 };
            row.PackStart(widget);
            box.PackStart(row);
            // The row is built and only hidden, so it can be shown later without rebuilding the
            // form.
            if (!visible) row.Visible = false;
        }

        public class ___xx__xxx__x_xxxx_x_ {
            public __xxx_xx__x_x__xxxx__x_x._xxxx___x__xxxx_x__xx__ ___xxx_xxxxxxx_xxxxx { get; private set; }

            private string Text { get; set; }

            public ___xx__xxx__x_xxxx_x_(__xxx_xx__x_x__xxxx__x_x._xxxx___x__xxxx_x__xx__ value,
                string text) {
                ___xxx_xxxxxxx_xxxxx = value;
                Text = text;
            }

            /// <summary>
            /// Returning Text means any widget that shows this object by ToString displays the
            /// text, not the type name.
            /// </summary>
            public override string ToString() {
                return Text;
            }
        }

        public class _x_xxxxx_xx___x_xx_x__xx {
            public _xx_xxx___xxx____xx_x _xxx___xx___xxx___xx___x;
            public string ___x___xx_x_____xx___x_x;
            public string _x___x__xxx_x_______xx_x;

            public
                _x_xxxxx_xx___x_xx_x__xx
                (_xx_xxx___xxx____xx_x setting,
                    string key, string name) {
                _xxx___xx___xxx___xx___x = setting;
                ___x___xx_x_____xx___x_x = key;
                _x___x__xxx_x_______xx_x = name;
            }
        }
    }

}
