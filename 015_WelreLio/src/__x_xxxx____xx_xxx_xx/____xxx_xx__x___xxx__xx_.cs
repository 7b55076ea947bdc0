/*
 * Confirmation dialog that keeps the inherited control __xxxx___xxx__xxx_x_x_x_ disabled until
 * both of its check boxes are On. The constructor stores the title and the flag, builds the
 * layout, and only then hooks both boxes' Toggled events to one recompute method, because the box
 * fields are assigned during the build. The flag decides whether a second label appears between
 * the fixed text and the boxes.
 */
using WelreLio.__x__x___xxxx__xxx___xx.__xx__xxx__xxx_xxxx__x_x;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx;
using WelreLio.__x_xxxx____xx_xxx_xx;
using Xwt;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx.__xx_x_x_x_xx;

namespace WelreLio.__x_xxxx____xx_xxx_xx {
    public class ____xxx_xx__x___xxx__xx_ : _x__x_x__x__xxx_xx_x_x {

        CheckBox __xxxxx__xxx_x_x__x__xxx, _xxx____x____x_x______x;
        string? __xxxx__xx__x_____x__xxx;
        bool _xx________xx_xxxx_xx__;
        /// <summary>
        /// The title may be null and is assigned to Title unchanged; the flag is read only once,
        /// during layout.
        /// </summary>
        public ____xxx_xx__x___xxx__xx_(string ___x_xxxx__x_xxxx__xx__,bool __x__xxx_xx____xx__x_xx) {
            this.__xxxx__xx__x_____x__xxx = ___x_xxxx__x_xxxx__xx__;
            this._xx________xx_xxxx_xx__ = __x__xxx_xx____xx__x_xx;

            _xx_xx_xx_x_x_x_xxx__x_();

            __xxxxx__xxx_x_x__x__xxx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) => {
                __xxx___x__x__xx_x_xx__x();
            };

            _xxx____x____x_x______x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) => {
                __xxx___x__x__xx_x_xx__x();
            };
        }

        /// <summary>
        /// Both boxes must be On; any other state of either box leaves the control insensitive.
        /// </summary>
        void __xxx___x__x__xx_x_xx__x() {
            __xxxx___xxx__xxx_x_x_x_.Sensitive = __xxxxx__xxx_x_x__x__xxx.State == CheckBoxState.On && _xxx____x____x_x______x.State == CheckBoxState.On;
        }

        void _xx_xx_xx_x_x_x_xxx__x_() {

            Title = __xxxx__xx__x_____x__xxx;
            Width = 350;

            _xx_x_xxxxx_x_x______xxx(GetText(Con.__xxxxxx__xx_x_xxx), GetText(Con.OK));
            var _xxx_xx_xxx__x_xxx__ = new VBox();
            Content = _xxx_xx_xxx__x_xxx__;
            var __x_x_x_xx_x_xxx = new _x___xx__x_xx_____(GetText(Text.__xx__x_x_x__x)) { MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word };

            Label? _xxxxx__x___xx__x_x__;
            // With the flag false the local stays null and the null check below skips it, so the
            // box holds three widgets instead of four.
            if (_xx________xx_xxxx_xx__) {
                _xxxxx__x___xx__x_x__ = new _x___xx__x_xx_____(GetText(Text.__xxxxx____xx)) { MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word };
            } else {
                _xxxxx__x___xx__x_x__ = null;
            }


            __xxxxx__xxx_x_x__x__xxx = new ___xxx__xxx__xxxxxx_x_(GetText(Text.__xx_xx__x___xx__x_x__)) { MarginLeft = 20 };
            _xxx____x____x_x______x = new ___xxx__xxx__xxxxxx_x_(GetText(Text.__x_xx_x_xxxx__x_x_x)) { MarginLeft = 20 };

            _xxx_xx_xxx__x_xxx__.PackStart(__x_x_x_xx_x_xxx);
            
            if(_xxxxx__x___xx__x_x__ is not null)
                _xxx_xx_xxx__x_xxx__.PackStart(_xxxxx__x___xx__x_x__);

            _xxx_xx_xxx__x_xxx__.PackStart(__xxxxx__xxx_x_x__x__xxx);
            _xxx_xx_xxx__x_xxx__.PackStart(_xxx____x____x_x______x);


            // Runs once after packing so the control's sensitivity matches the boxes' starting
            // states before any toggle fires.
            __xxx___x__x__xx_x_xx__x();
        }

    }
}
