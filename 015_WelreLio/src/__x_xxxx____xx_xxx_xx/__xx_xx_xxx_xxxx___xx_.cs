/*
 * Confirmation dialog built around one name string: the flag picks Warning texts when true and
 * Error texts when false for the title, and it picks between two Text entries for the bold
 * headline and for the detail line, each formatted with that string. As in the other dialogs,
 * layout runs first, then both check boxes' Toggled events are wired to one method that enables
 * the inherited control __xxxx___xxx__xxx_x_x_x_ only while both boxes are On.
 */
using WelreLio.__x__x___xxxx__xxx___xx.__xx__xxx__xxx_xxxx__x_x;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx;
using WelreLio.__x_xxxx____xx_xxx_xx;
using WelreLio.__x_xx_xxx__x__x_xxxxx._x_xxxx__x___x_x_xx__xx;
using Xwt;
using Xwt.Drawing;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx.__xx_x_x_x_xx;


namespace WelreLio.__x_xxxx____xx_xxx_xx {
    public class __xx_xx_xxx_xxxx___xx_ : _x__x_x__x__xxx_xx_x_x {

        CheckBox _x_x_x___xx_x__xxx___xx, _x_xxxxx___x____x_xxx_;
        string _xx_xx_xx_x___x_x___x_x;
        bool ____x_xx____x_x___x_x__;
        public __xx_xx_xxx_xxxx___xx_(string ___x_xxxx__x_xxxx__xx__,bool _xxxx__xx_x_xxx_xx_xx) {
            this._xx_xx_xx_x___x_x___x_x = ___x_xxxx__x_xxxx__xx__;
            this.____x_xx____x_x___x_x__ = _xxxx__xx_x_xxx_xx_xx;

            __x__x__xxx_xx__x_x_x_x();

            _x_x_x___xx_x__xxx___xx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) => {
                _x__x_xx_xx____________x();
            };

            _x_xxxxx___x____x_xxx_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) => {
                _x__x_xx_xx____________x();
            };
        }

        void _x__x_xx_xx____________x() {
            __xxxx___xxx__xxx_x_x_x_.Sensitive = _x_x_x___xx_x__xxx___xx.State == CheckBoxState.On && _x_xxxxx___x____x_xxx_.State == CheckBoxState.On;
        }

        void __x__x__xxx_xx__x_x_x_x() {

            // Example: with the flag false the title comes from the Error entry, so the same name
            // string yields an error title instead of a warning one.
            Title = ____x_xx____x_x___x_x__ ? GetText(Warning.__xx_xx__xx_x_xx_x___x_x, _xx_xx_xx_x___x_x___x_x) :
                GetText(Error.__xx_xx__xx_x_xx_x___x_x, _xx_xx_xx_x___x_x___x_x);
            Width = 350;

            _xx_x_xxxxx_x_x______xxx(GetText(Con.__xxxxxx__xx_x_xxx), GetText(Con.OK));
            var _xxx_xx_xxx__x_xxx__ = new VBox();
            Content = _xxx_xx_xxx__x_xxx__;
            var __x_x_x_xx_x_xxx = new _x___xx__x_xx_____(____x_xx____x_x___x_x__ ? GetText(Text.__xx_xx__x___xx__x_x__, _xx_xx_xx_x___x_x___x_x) :
                GetText(Text.__x___x_xx__x___x_x__, _xx_xx_xx_x___x_x___x_x)) { Margin = 10, WidthRequest = 330,
                    Wrap = WrapMode.Word, TextAlignment = Alignment.Center
                };
            // The font is derived from the label's current font and forced to size 14 and bold
            // weight.
            __x_x_x_xx_x_xxx.Font = __x_x_x_xx_x_xxx.Font.WithSize(14).WithWeight(Xwt.Drawing.FontWeight.Bold);

            // The headline colour is read from a static member of ___xxxxxxx_x_xxx____xx_ rather
            // than set here.
            __x_x_x_xx_x_xxx.TextColor = ___xxxxxxx_x_xxx____xx_.____xxxx_x_xx___xxxxxxxx;

            var __x__xxx_xx__xx____x___ = new _x___xx__x_xx_____(____x_xx____x_x___x_x__ ? GetText(Text.__xxxxx____xx, _xx_xx_xx_x___x_x___x_x) :
                GetText(Text.__x__xx_x_xx_xxx____x___, _xx_xx_xx_x___x_x___x_x)) { MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word };

            _x_x_x___xx_x__xxx___xx = new ___xxx__xxx__xxxxxx_x_(GetText(Text.__xx_xx__x___xx__x_x__)) { MarginLeft = 20 };
            _x_xxxxx___x____x_xxx_ = new ___xxx__xxx__xxxxxx_x_(GetText(Text.__x_xx_x_xxxx__x_x_x)) { MarginLeft = 20 };

            // The packing order fixes the order from top to bottom: headline, detail line, then
            // the two boxes.
            _xxx_xx_xxx__x_xxx__.PackStart(__x_x_x_xx_x_xxx);
            _xxx_xx_xxx__x_xxx__.PackStart(__x__xxx_xx__xx____x___);
            _xxx_xx_xxx__x_xxx__.PackStart(_x_x_x___xx_x__xxx___xx);
            _xxx_xx_xxx__x_xxx__.PackStart(_x_xxxxx___x____x_xxx_);


            // Initial sync so the control starts disabled unless both boxes already report On.
            _x__x_xx_xx____________x();
        }

    }
}
