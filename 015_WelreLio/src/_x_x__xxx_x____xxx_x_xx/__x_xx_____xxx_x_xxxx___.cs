/*
 * Builds rows for a tabbed settings window from Xwt boxes: each helper wraps a title, text, a
 * labelled slider, a combo box or any widget in an HBox indented by 20 and packs it into the given
 * VBox. The slider helper also records the settings object, property name and slider key in a
 * shared static list, but only while a static flag is false. The window does not block stage
 * interaction.
 */
using System.Collections.Generic;
using WelreLio;
using Xwt;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio.Design;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public partial class __x_xx_____xxx_x_xxxx___ : ___xxx___x____xxx__xx_x, ITabbedWindow
    {
        /// <summary>
        /// Starts null, so it must be assigned before any slider row is built while the flag below
        /// is false, or the Add call throws.
        /// </summary>
        static List<_xxx___xx__x______x___> ________x__x_x__xx__xx_ = null;
        static readonly string _x___x__x_x_x___x_____xx = "General";

        /// <summary>
        /// The title text is looked up by key with index 0, and the row gets 5 of margin above and
        /// below.
        /// </summary>
        private void __x____x_xx_x_xx__x___x_(VBox box, string titleKey)
        {
            var row = new HBox() { MarginLeft = 20 };
            row.MarginTop = row.MarginBottom = 5;
            row.PackStart(new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(titleKey, 0, false)));
            box.PackStart(row);
        }

        private void _____xx__xxx___xx_____x(VBox box, string text, bool option = false) { box.PackStart(_x_xx__x____xx_xxxxx_(text, option)); }

        /// <summary>
        /// Builds a label 140 wide from a prefixed slider key and passes it to the overload below.
        /// </summary>
        private HBox _x__x____x__xx__x__xx_(VBox box, HSlider slider, _xx_x___x_xxx_____xxx_ settings, string propertyName, string sliderKey)
        {
            var label = new ___x__xx___xx__x_xx__x__(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(____x_xx___x__xx__x__("", "b!ÙH\u008AGT@>ó+Ì") + sliderKey, 0, false) 
                + ____x_xx___x__xx__x__("7", "¨,Vá\u009BKÂ")) { WidthRequest = 140 };
            return _x__x____x__xx__x__xx_(box, slider, settings, propertyName, sliderKey, label);
        }

        /// <summary>
        /// Packs, in order, the label, the text for index 1, the slider (which expands), then the
        /// text for index 2 (which does not).
        /// </summary>
        private HBox _x__x____x__xx__x__xx_(VBox box, HSlider slider, _xx_x___x_xxx_____xxx_ settings, string propertyName, string sliderKey, Label label)
        {

            // Records a binding for each slider only while the flag is false.
            if (!___xxx__xx_x__xxxx___x_x) { ________x__x_x__xx__xx_.Add(new _xxx___xx__x______x___(settings, propertyName, sliderKey)); }

            var row = new HBox() { Spacing = 0, MarginLeft = 20 };
            // Keeps a reference to the row whose key equals this field, so that row can be reached
            // later.
            if (sliderKey == _x_x__xxx___xx_xx__xx_xx) { __x_xx_x__x_____xx__xx_ = row; }
            row.PackStart(label);
            row.PackStart(_____xxx__xxxx_x_xx____(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(____x_xx___x__xx__x__("£\u0087\u0094\u0090kl<IRBHPN&$2=,H", "í{d\u001Aª\"òhÇ") + sliderKey, 1, false), true));
            row.PackStart(slider, true);
            row.PackStart(_____xxx__xxxx_x_xx____(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(____x_xx___x__xx__x__("\u0007#040\u0001C$\tçïõåûËÏÖÉï", "") + sliderKey, 2, false), false));
            box.PackStart(row);
            return row;
        }

        /// <summary>
        /// The label comes from the settings, property and key at labelWidth, which defaults to
        /// 250.
        /// </summary>
        private void __x_______xxxxx_xx_xx_xx(VBox box, ComboBox comboBox, _xx_x___x_xxx_____xxx_ settings, string propertyName, string labelKey, int labelWidth = 250)
        {
            var row = new HBox() { MarginLeft = 20 };
            row.PackStart(_x__x____xx_xx_____x__x_(settings, propertyName, labelKey, labelWidth));
            row.PackStart(comboBox);
            box.PackStart(row);
        }

        private void __xxxxx_x____x_x__xx_xx(VBox box, Widget widget, bool visible = true)
        {
            var row = new HBox() { MarginLeft = 20 };
            row.PackStart(widget);
            box.PackStart(row);
            // A hidden row is still packed, so it keeps its place in the box and appears there
            // once shown.
            if (!visible) { row.Visible = false; }
        }

        public override bool ShouldBlockStageInteraction { get { return false; } }
        static bool ___xxx__xx_x__xxxx___x_x = false;

        /// <summary>
        /// Holds one slider binding: the settings object, the property name and the slider key.
        /// </summary>
        public class _xxx___xx__x______x___
        {
            public _xx_x___x_xxx_____xxx_ _xx__x__x_x_____xx_x_x__;
            public string __x____xxx_x_xxx_xx__x__;
            public string ___x_x____x_x_x___x_xx;

            public _xxx___xx__x______x___(_xx_x___x_xxx_____xxx_ settings, string propertyName, string sliderKey)
            {
                _xx__x__x_x_____xx_x_x__ = settings;
                __x____xxx_x_xxx_xx__x__ = propertyName;
                ___x_x____x_x_x___x_xx = sliderKey;
            }
        }
    }
}
