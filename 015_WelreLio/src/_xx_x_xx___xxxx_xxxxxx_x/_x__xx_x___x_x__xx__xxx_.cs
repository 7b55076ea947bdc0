/*
 * Builds the rows of an Xwt settings window: section headers, option rows, slider rows, combo-box
 * rows and plain widget rows, each wrapped in an HBox indented 20 pixels and packed into the VBox
 * the caller passes. Slider rows can also record their setting, key and name in a static list of
 * controls whose values are written back, but only while a static flag is false. Label texts come
 * from Localization.GetText, and some of the keys passed to it are first run through a
 * character-wise XOR helper.
 */
using System.Collections.Generic;
using Xwt;
using WelreLio.___xx_x_x_x_x__xx____x__;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x {

    public partial class _x__xx_x___x_x__xx__xxx_: _x_x__x____x_x_xx_xx_x_, ITabbedWindow {

        /// <summary>
        /// The header is a localized title in its own HBox with 5 pixels above and below, which
        /// separates groups of rows.
        /// </summary>
        private void _x_x_____x________x_xxx_(VBox container, string title) {   //创建分割线框
            var headerBox = new HBox() { MarginLeft = 20 };
            headerBox.MarginTop = 5;
            headerBox.MarginBottom = 5;

            headerBox.PackStart(new _xxxx_x___xx_xxxxx___xxx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(title, 0, false)));

            container.PackStart(headerBox);
        }

        private void __xx_x_x_xxxxxx__x_x_xx_(VBox container, string optionName, bool option = false) {
            container.PackStart(_x_x___x_x_x_x______x_x_(optionName, option));
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, and each character is XORed with
        /// (seed + 7·index) mod 255, because % binds tighter than ^. For example, seed 100 at index
        /// 2 gives a mask of 114. Running it twice with the same key gives back the input.
        /// </summary>
        private static string _xx__x______xxx__x__xx_(string encoded, string key) {//解密
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// The name label is fixed at 140 pixels wide so that the sliders in stacked rows start at
        /// the same x position.
        /// </summary>
        private HBox _xx___xxx__x__x__x_xx(VBox container, HSlider slider, ___xxxx__xx________x___ setting, string settingKey, string name) { //创建滑块，以及横向框
            //额外创建文字
            var label = new _xxxx_x___xx_xxxxx___xxx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx__x______xxx__x__xx_("¨\u009A\u009Bnfw9NWIU_3-!58\u0017E", "Á\u0083j=ÇÔ5MGÁ") + name, 0, false) + _xx__x______xxx__x__xx_("ò", "")) {
                WidthRequest = 140
            };

            return (_xx___xxx__x__x__x_xx(container, slider, setting, settingKey, name, label));
        }

        private static List<__xx_xx__xx___x_xx_x__x_> _x__x___xx__x___xx__x__ = null; //用来存储需要反写的控件信息
        /// <summary>
        /// The other overload calls this one after building the label.
        /// </summary>
        private HBox _xx___xxx__x__x__x_xx(VBox container, HSlider slider, ___xxxx__xx________x___ setting, string settingKey, string name, Label label) { //创建滑块，以及横向框
            //将控件信息添加进列表
            if (!_x__xx_xx_x_xx_xx_x__x) {
                _x__x___xx__x___xx__x__.Add(new __xx_xx__xx___x_xx_x__x_(setting, settingKey, name));
            }

            //横向框
            var rowBox = new HBox() { Spacing = 0, MarginLeft = 20 };

            // The row whose name matches this field is kept in a field so it can be reached after
            // the window is built.
            if (name == __xx_x__x_x_________xx_) {
                _xxxx_xx__xxx__xxx_x__x = rowBox;
            }

            rowBox.PackStart(label);
            // The slider gets expand=true and sits between two extra widgets, which get true and
            // false respectively. The text for each comes from the same name, with GetText
            // selectors 1 and 2.
            rowBox.PackStart(____x_____xxxx_x_xx__xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx__x______xxx__x__xx_("\u0005!.:2\u0003E\"\u000BåáëçùÍÉÔË\u0091", "\u008Eã\u008E@Uöç4") + name, 1, false), true));
            rowBox.PackStart(slider, true);
            rowBox.PackStart(____x_____xxxx_x_xx__xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx__x______xxx__x__xx_("\u008E¸¹³\u0089\u008AÚ«qow}mCCW^1g", "\u0086]\u0097OÑº") + name, 2, false), false));
            container.PackStart(rowBox);

            return rowBox;
        }

        private void ___x___x_xx_xx_____x_x(VBox container, ComboBox comboBox, ___xxxx__xx________x___ setting, string settingKey, string name, int labelWidth = 250) {
            var rowBox = new HBox() { MarginLeft = 20 };
            rowBox.PackStart(_xxx_xxxxxxx__xx_x_x__xx(setting, settingKey, name, labelWidth));
            rowBox.PackStart(comboBox);
            container.PackStart(rowBox);
        }

        private void __x___x_xxx__x_x__xxxxx(VBox container, Widget widget, bool visible = true) { //横向框
            var rowBox = new HBox() { MarginLeft = 20 };
            rowBox.PackStart(widget);
            container.PackStart(rowBox);
            // A hidden row is still packed, so it keeps its place in the container and can be
            // shown later by setting Visible.
            if (!visible) {
                rowBox.Visible = false;
            }
        }

        public override bool ShouldBlockStageInteraction {
            get { return false; }
        }

        /// <summary>
        /// Holds the setting object, the key and the display name of one slider control for writing
        /// back later.
        /// </summary>
        public class __xx_xx__xx___x_xx_x__x_ { //被反写控件信息
            public ___xxxx__xx________x___ _x_x__x___xx_xx_____x;

            public string _x_xx__xx____xx__x__x_xx;

            public string _xxx_x__x__x_xx______xx_;

            public __xx_xx__xx___x_xx_x__x_(___xxxx__xx________x___ setting, string settingKey, string name) {
                _x_x__x___xx_xx_____x = setting;
                _x_xx__xx____xx__x__x_xx = settingKey;
                _xxx_x__x__x_xx______xx_ = name;
            }
        }

        private static readonly string ___xxx___xx_x__xxxx__xx = _xx__x______xxx__x__xx_("µøüÎçé", "");

        /// <summary>
        /// While this is false, every slider row built through the six-argument overload adds an
        /// entry to the write-back list.
        /// </summary>
        private static bool _x__xx_xx_x_xx_xx_x__x = false;
    }
}
