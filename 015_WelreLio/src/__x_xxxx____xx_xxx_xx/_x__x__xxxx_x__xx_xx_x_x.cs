/*
 * Warning dialog with no parameters that enables the inherited control __xxxx___xxx__xxx_x_x_x_
 * only when both of its check boxes are On. The constructor builds the layout before subscribing
 * to the boxes' Toggled events, because the box fields are assigned during the build.
 */
using WelreLio.__x__x___xxxx__xxx___xx.__xx__xxx__xxx_xxxx__x_x;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx;
using WelreLio.__x_xxxx____xx_xxx_xx;
using Xwt;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx.__xx_x_x_x_xx;

namespace WelreLio.__x_xxxx____xx_xxx_xx {
    public class _x__x__xxxx_x__xx_xx_x_x : _x__x_x__x__xxx_xx_x_x {

        CheckBox __xxx_xx_x__x_____xxx__, __x_xx___xxxx_xx__x_xxx;

        public _x__x__xxxx_x__xx_xx_x_x() {

            _xxx_x_xx_x_xxx_xxxx____();

            __xxx_xx_x__x_____xxx__.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) => {
                _xx__xxx__x_x____xxx__x();
            };

            __x_xx___xxxx_xx__x_xxx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) => {
                _xx__xxx__x_x____xxx__x();
            };
        }

        void _xx__xxx__x_x____xxx__x() {
            __xxxx___xxx__xxx_x_x_x_.Sensitive = __xxx_xx_x__x_____xxx__.State == CheckBoxState.On && __x_xx___xxxx_xx__x_xxx.State == CheckBoxState.On;
        }

        void _xxx_x_xx_x_xxx_xxxx____() {

            Title = GetText(Warning.__x__x_________x_x_x_xx_);
            Width = 350;

            _xx_x_xxxxx_x_x______xxx(GetText(Con.__xxxxxx__xx_x_xxx), GetText(Con.OK));
            var _xxx_xx_xxx__x_xxx__ = new VBox();
            Content = _xxx_xx_xxx__x_xxx__;
            var __x_x_x_xx_x_xxx = new _x___xx__x_xx_____(GetText(Text.__xxx_____x_redmine_x_______xxxx)) { MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word };

            __xxx_xx_x__x_____xxx__ = new ___xxx__xxx__xxxxxx_x_(GetText(Text.__x__x_______exit_x_)) { MarginLeft = 20 };
            __x_xx___xxxx_xx__x_xxx = new ___xxx__xxx__xxxxxx_x_(GetText(Text.__x_x________continue_x_x_)) { MarginLeft = 20 };

            // The box created second is packed first, so it appears above the one created first;
            // swapping these lines changes the visible order, not the enabling rule.
            _xxx_xx_xxx__x_xxx__.PackStart(__x_x_x_xx_x_xxx);
            _xxx_xx_xxx__x_xxx__.PackStart(__x_xx___xxxx_xx__x_xxx);
            _xxx_xx_xxx__x_xxx__.PackStart(__xxx_xx_x__x_____xxx__);

            // Sets the control's starting sensitivity from the boxes' initial states.
            _xx__xxx__x_x____xxx__x();

        }

    }
}
