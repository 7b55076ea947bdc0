/*
 * Builds the indented rows of a settings form with the Xwt toolkit, each packed into a
 * caller-supplied VBox. Slider rows take their label text from GetText using a composed key plus a
 * suffix string, and, while the static flag is false, record the suffix with its descriptor in the
 * shared static list. Combo and generic widget rows wrap a control in an HBox indented 20 units
 * from the left. The nested classes pair a value with display text, or a descriptor with the two
 * strings a slider row was built from.
 */
using WelreLio._xxx_____xx_x_x_xx__x;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.__x_xxxx____xx_xxx_xx.__x_x_x__xxx______x__x;
using IWelreLioSys;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OpenAI;
using Xwt;
using OpenAI.Models;

#pragma warning disable 618
namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public partial class _xxx_x__xxxxx_x__x_xx : _xxx_xx_x_x_xxxxxxx__x__, ITabbedWindow
    {

        private static List<____x_xxxxx_xx__x__x__x> __xxxxx_______x_x__x_x_ = null;
        /// <summary>
        /// Pairs a value with its display text; ToString returns that text, so a list control that
        /// shows items by their ToString displays the text rather than the value.
        /// </summary>
        public class ___x___xxx___x_x_x___xx
        {
            public ___x___xxx___x_x_x___xx(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__x___xxx________x_x__x value, string ___x____xx___xx_x_x__x_)
            {
                __xx_x__x_xxx__xx_x_x_x_ = value;
                _x_____x___x_x__x___xx = ___x____xx___xx_x_x__x_;
            }

            public WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__x___xxx________x_x__x __xx_x__x_xxx__xx_x_x_x_ { get; private set; }

            private string _x_____x___x_x__x___xx { get; set; }

            public override string ToString()
            {
                return _x_____x___x_x__x___xx;
            }
        }

        /// <summary>
        /// Computed once, when the type is first initialised, by the same two-argument string
        /// helper used for the label keys below.
        /// </summary>
        private static readonly string _xx_xxxxxxx____x__x_x_x = _xx_xx__x_x__x_x_xx__x("ì\u0097\u0085¥¾Î", "§*\u0095]mº»\u0013");
        /// <summary>
        /// Adds a single text row with GetText variant 0, indented 20 units and with 5 units of
        /// space above and below.
        /// </summary>
        private void ___xx_xxxx_xxxxxx___x_(VBox ____xx_xx___x_x_xxxxxx_, string __xx___xxxx____xxx__x_xx)
        {
            var hbox = new HBox
            {
                MarginLeft = 20,
            };
            hbox.MarginTop = 5;
            hbox.MarginBottom = 5;
            hbox.PackStart(new _x___xx__x_xx_____(_xxxxx__xxxxxxx_xx____xx.GetText(__xx___xxxx____xxx__x_xx, 0, false)));
            ____xx_xx___x_x_xxxxxx_.PackStart(hbox);
        }
        private void __x_x___x____xxxx_____(VBox __xx_xx____xx_xx__x__xxx, string ____xx_x_x_x_xxxxxxx, bool _xx_xxx_xx_x__xxxxx__ = false)
        {
            __xx_xx____xx_xx__x__xxx.PackStart(_xxx__xxxxx_xxx__xx_xxx_(____xx_x_x_x_xxxxxxx, _xx_xxx_xx_x__xxxxx__));
        }

        /// <summary>
        /// Creates a label 140 units wide from the key built from the suffix string, then hands off
        /// to the overload that takes a ready-made label.
        /// </summary>
        private HBox _xxxx_xxxxx__xxxxxxxxx_(VBox _x_x_x_x____xxxxx__xxxx, HSlider _xxx_x_xx___xx__x_xx__x_, ___xx_____x_xx__x__xxx_x ___xx___xx_xx___x_xx_x_, string ______xxxxxx__x_xxxxxx_, string ___xxxx__x_x_xx_x__xxxx)
        {
            Label _xx_x_x______xxxxxx___xx = new _x___xx__x_xx_____(_xxxxx__xxxxxxx_xx____xx.GetText(_xx_xx__x_x__x_x_xx__x("", "{pt8_g-\u0094\u008Aa¤a\u0007") + ___xxxx__x_x_xx_x__xxxx, 0, false) + _xx_xx__x_x__x_x_xx__x("V", "É\u0010Ý´£Y3\u0015")) { WidthRequest = 140 };
            return _xxxx_xxxxx__xxxxxxxxx_(_x_x_x_x____xxxxx__xxxx, _xxx_x_xx___xx__x_xx__x_, ___xx___xx_xx___x_xx_x_, ______xxxxxx__x_xxxxxx_, ___xxxx__x_x_xx_x__xxxx, _xx_x_x______xxxxxx___xx);
        }
        /// <summary>
        /// Lays out, from left to right, the given label, a text widget made from GetText variant 1
        /// (the second argument true), the slider (the second argument true), and a text widget
        /// made from GetText variant 2 (the second argument false). It returns the row so the
        /// caller can keep or change it.
        /// </summary>
        private HBox _xxxx_xxxxx__xxxxxxxxx_(VBox _x_x_x_x____xxxxx__xxxx, HSlider _xxx_x_xx___xx__x_xx__x_, ___xx_____x_xx__x__xxx_x ___xx___xx_xx___x_xx_x_, string ______xxxxxx__x_xxxxxx_, string ___xxxx__x_x_xx_x__xxxx, Label _xx_x_x______xxxxxx___xx)
        {
            // The static list is appended to here, so it must already hold a list whenever a row
            // is built while the flag is false.
            if (!___x_x__xx___xx_x___xx__)
            {
                __xxxxx_______x_x__x_x_.Add(new ____x_xxxxx_xx__x__x__x(___xx___xx_xx___x_xx_x_, ______xxxxxx__x_xxxxxx_, ___xxxx__x_x_xx_x__xxxx));
            }
            var _x_xxxx_______x_xxx___xx = new HBox
            {
                Spacing = 0,
                MarginLeft = 20,
            };
            // Only the row whose suffix equals this member is kept in the field, so it can be
            // reached after building.
            if (___xxxx__x_x_xx_x__xxxx == ___xx_x_________x)
            {
                __xxx_x_____xx__x_xxxx = _x_xxxx_______x_xxx___xx;
            }
            _x_xxxx_______x_xxx___xx.PackStart(_xx_x_x______xxxxxx___xx);
            _x_xxxx_______x_xxx___xx.PackStart(___xx_x_x_xxx____x__xxxx(_xxxxx__xxxxxxx_xx____xx.GetText(_xx_xx__x_x__x_x_xx__x("", "Z\u0097Bq÷\u0010ì!Ç\u0011)Ck") + ___xxxx__x_x_xx_x__xxxx, 1, false), true));
            _x_xxxx_______x_xxx___xx.PackStart(_xxx_x_xx___xx__x_xx__x_, true);
            _x_xxxx_______x_xxx___xx.PackStart(___xx_x_x_xxx____x__xxxx(_xxxxx__xxxxxxx_xx____xx.GetText(_xx_xx__x_x__x_x_xx__x("", "T±î¦\u001DõÌ") + ___xxxx__x_x_xx_x__xxxx, 2, false), false));
            _x_x_x_x____xxxxx__xxxx.PackStart(_x_xxxx_______x_xxx___xx);
            return _x_xxxx_______x_xxx___xx;
        }

        /// <summary>
        /// Builds a row of a label followed by the combo box and returns the label, so the caller
        /// can change its text later. The width defaults to 250 and the left margin to 20.
        /// </summary>
        private Label _xxxxx_x__x__xxxxx_xxxx(VBox _xxxx_x__xx__xx__x_xxxx_, ComboBox _____x_xx_xx__x___xx_xx, ___xx_____x_xx__x__xxx_x _x_x_x_x_xxxxxxxxxxx_xx_, string _x_xx__xxx__xxx__x_xxx_, string _xx___xxx__xxx__xx_x_xx_, int _xxxx___x_xx_x_x__xxxxx_ = 250, double _x_x_x_xx_x___xxx_xx_x_x = 20)
        {
            HBox _x_x_x_x__x_x_x___xxxx = new()
            {
                MarginLeft = _x_x_x_xx_x___xxx_xx_x_x
            };
            Label __xxx_xx_x__x_x__x_xxx = __x___x__x______________(_x_x_x_x_xxxxxxxxxxx_xx_, _x_xx__xxx__xxx__x_xxx_, _xx___xxx__xxx__xx_x_xx_, _xxxx___x_xx_x_x__xxxxx_);
            _x_x_x_x__x_x_x___xxxx.PackStart(__xxx_xx_x__x_x__x_xxx);
            _x_x_x_x__x_x_x___xxxx.PackStart(_____x_xx_xx__x___xx_xx);
            _xxxx_x__xx__xx__x_xxxx_.PackStart(_x_x_x_x__x_x_x___xxxx);
            return __xxx_xx_x__x_x__x_xxx;
        }
        /// <summary>
        /// Indents any widget by 20 units in its own row. When the last argument is false, the row
        /// is hidden after packing, so it stays in the box but is not shown until it is made
        /// visible.
        /// </summary>
        private void _x_xx_x_x_xxx_xx__xx____(VBox __x_xx____x__x___x_x__xx, Widget ____xx__xx_xxx_xxx___x__, bool ____x__xx_xx_xx___x_x_xx = true)
        {
            HBox _x_x_x_x__xx_xx_x__x___ = new()
            {
                MarginLeft = 20
            };
            _x_x_x_x__xx_xx_x__x___.PackStart(____xx__xx_xxx_xxx___x__);
            __x_xx____x__x___x_x__xx.PackStart(_x_x_x_x__xx_xx_x__x___);
            if (!____x__xx_xx_xx___x_x_xx)
            {
                _x_x_x_x__xx_xx_x__x___.Visible = false;
            }
        }
        private static bool ___x_x__xx___xx_x___xx__ = false;
        public override bool ___x____xx_xxxx__xx__x_
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Records a descriptor with the two strings given to a slider row; the third string is the
        /// suffix used to build that row's label keys.
        /// </summary>
        public class ____x_xxxxx_xx__x__x__x
        {
            public ____x_xxxxx_xx__x__x__x(___xx_____x_xx__x__xxx_x _xx__xx______xx_x______, string _x_xxx__x_xx_xxx__xx___x, string __xx__x_x_xx__x_____)
            {
                _x_xx__x_xxx_x___x__x_x_ = _xx__xx______xx_x______;
                _x_x__x____xx__x__x_x__x = _x_xxx__x_xx_xxx__xx___x;
                __x__xxx_xxx_x_xx_x__xx_ = __xx__x_x_xx__x_____;
            }

            public ___xx_____x_xx__x__xxx_x _x_xx__x_xxx_x___x__x_x_;
            public string _x_x__x____xx__x__x_x__x;
            public string __x__xxx_xxx_x_xx_x__xx_;
        }
    }
}
