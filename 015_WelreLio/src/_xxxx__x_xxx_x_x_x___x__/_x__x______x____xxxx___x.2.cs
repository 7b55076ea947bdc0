/*
 * Builds indented rows of a tabbed settings-style window and packs each into a caller's VBox. Each
 * row is an HBox with a 20-point left margin. The slider helper lines up a label, a left caption,
 * the slider and a right caption, with text fetched from GetText by a prefix plus the name. Slider
 * rows also record their setting, key and name in a static list shared by every instance, unless
 * the static flag is set.
 */
using System.Collections.Generic;

using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public partial class _x__x______x____xxxx___x : _xx_xx_xx_x__x_x___x_xxx, ITabbedWindow
    {
        private void __xxx__x__xx_x_x_x_xx___(VBox container, string text)
        {
            // The 5-point top and bottom margins give text rows more vertical room than the other
            // row kinds.
            var row = new HBox { MarginLeft = 20 };
            row.MarginTop = 5d;
            row.MarginBottom = 5d;
            row.PackStart(new ______x_x_xxx______x__x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(text, 0, false)));
            container.PackStart(row);
        }

        private void _x_x_x_xxx__xxx_x__(VBox container, string text, bool option = false)
        {
            container.PackStart(_xxx___xx_xx__xxxxx_x_x_(text, option));
        }

        private HBox _xxx__x_____xx_x_xx__x(VBox container, HSlider slider, ___xxx_xxx______xx___xx_ setting, string settingKey, string name)
        {
            // Builds a label fixed at 140 wide from GetText with index 0, then hands off to the
            // overload that accepts a ready label.
            var label = new ______x_x_xxx______x__x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___x______x__x_xx__x__("\u008B¿¼\u0088\u0084\u0095×QzjpxVN\\Z%4`", "1Ì\u008CE\\è8úâ") + name, 0, false) + _x___x______x__x_xx__x__("Ê", "0£ÐL8ªN-")) { WidthRequest = 140 };
            return _xxx__x_____xx_x_xx__x(container, slider, setting, settingKey, name, label);
        }
        private HBox _xxx__x_____xx_x_xx__x(VBox container, HSlider slider, ___xxx_xxx______xx___xx_ setting, string settingKey, string name, Label label)
        {
            // The list is static, so this flag gates registration for all instances at once.
            if (!__xx___x___x_xxx_xx_x___)
            {
                __xxx_xxxxx__xxxx__x_x_.Add(new _xx__xxxx__x_x_x__xxx__(setting, settingKey, name));
            }

            var row = new HBox { Spacing = 0, MarginLeft = 20 };

            // Only the row whose name matches this field is kept, and a later match overwrites an
            // earlier one.
            if (name == _xxxxxxxx_x___x_x_x___xx)
            {
                _x_xxxxxx_x__x___xx_xxx = row;
            }

            row.PackStart(label);
            // Captions use GetText indexes 1 and 2; the left caption and the slider expand, while
            // the right caption keeps its natural size.
            row.PackStart(____x__xx_xxxx_x_x___xx_(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___x______x__x_xx__x__("*:", "\u0010v\u000FD<¤") + name, 1, false), true));
            row.PackStart(slider, true);
            row.PackStart(____x__xx_xxxx_x_x___xx_(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___x______x__x_xx__x__("", "\u0095B½\u0001") + name, 2, false), false));
            container.PackStart(row);

            return row;
        }

        private void ___xxxx__x_x__xx_xxxx___(VBox container, ComboBox comboBox, ___xxx_xxx______xx___xx_ setting, string settingKey, string caption, int width = 250)
        {
            var row = new HBox { MarginLeft = 20 };

            // The caption comes from a separate helper, given the setting, key and width (250 by
            // default).
            row.PackStart(_x_______x_xx_x__x_____x(setting, settingKey, caption, width));
            row.PackStart(comboBox);
            container.PackStart(row);
        }

        private void ___xx_xx_xxxxx_x_xx_x_x_(VBox container, Widget widget, bool visible = true)
        {
            var row = new HBox { MarginLeft = 20 };

            row.PackStart(widget);
            container.PackStart(row);

            // The row is packed even when hidden, so it keeps its place in the container.
            if (!visible)
            {
                row.Visible = false;
            }
        }

        public override bool _____x____x___xx__xxxx { get { return false; } }

        private static List<_xx__xxxx__x_x_x__xxx__> __xxx_xxxxx__xxxx__x_x_ = null;
        private static readonly string _xx___xx_x_xx_x__x__x__x = _x___x______x__x_xx__x__("ý\u0080´\u0096¯Ñ", "uzýç0Ê\u0088\u0093§ê");
        private static bool __xx___x___x_xxx_xx_x___ = false;

        /// <summary>
        /// Holds one setting, key and name triple for each registered slider row.
        /// </summary>
        public class _xx__xxxx__x_x_x__xxx__
        {
            public ___xxx_xxx______xx___xx_ _xxx_xx_x_x_x_xxx__xxx_;
            public string _xxx_x___xxxx__xxxxxx_x;
            public string __x___xx__xx__x__x_xxx__;
            public _xx__xxxx__x_x_x__xxx__(___xxx_xxx______xx___xx_ setting, string settingKey, string name)
            {
                _xxx_xx_x_x_x_xxx__xxx_ = setting;
                _xxx_x___xxxx__xxxxxx_x = settingKey;
                __x___xx__xx__x__x_xxx__ = name;
            }
        }
    }
}
