/*
 * Builds rows of an Xwt settings page: each helper wraps a label, slider, combo box or other
 * widget in an indented HBox and packs it into a given VBox. Slider rows can also be recorded in a
 * static list as source/key/name entries. That list and its flag are static, so they are shared by
 * every instance of the window. The nested classes carry those entries and pair a value with
 * display text.
 */
using WelreLio.Design;
namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    using _xxxxx_xx____x__xx_x_x_;
    using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
    using static ___xx___xx____x_xx_xxxxxx.___xx___xx____x_xx_xxxxxx;
    using _x_x__xxxx__x_x____x____ = ________x________xx____x_xxx___._x_x__xxxx__x_x____x____;
    using _x_x_x__x__xxx_xxx_x_x__ = WelreLio.__xx____x__xx_xxxxx__x_x._x_x_x__x__xxx_xxx_x_x__;
    using _xx_xx__x__x____x_x______ = __x____x______xx___xx__._xx_xx__x__x____x_x______;
    using System.Collections.Generic;
    using WelreLio.Data;
    using WelreLio.___xx_x_x__xx_x__x_xx_x;
    using WelreLio._xx___xx_x_xx___xx_xxx_;
    using WelreLio._xxxx_____xxx_xx__x_xx__;
    using WelreLio._xxxxx_xx____x__xx_x_x_;
    using WelreLio._xxxxx_x__x_____x__x__x;
    using WelreLio._xx_xx__xxxxx_x_x___x___;
    using Xwt;

    public partial class __x__xxx____x__x_xxxx___ : ______x_xx___xx_x_xxxxx_, ITabbedWindow
    {
        #region Private Methods

        /// <summary>
        /// Adds an indented line of text, looked up through GetText, with 5-unit margins above and
        /// below.
        /// </summary>
        private void __xxxx_x__x__xxx_x_xxxxx(Xwt.VBox container, string text)
        {
            Xwt.HBox box = new Xwt.HBox
            {
                MarginLeft = 20
            };
            box.MarginTop = 5d;
            box.MarginBottom = 5d;
            box.PackStart(new __xx____x__x_x_xx___x_(___xxx_x_xxxx_x____x___x.GetText(text, 0, false)));
            container.PackStart(box);
        }

        /// <summary>
        /// Packs whatever the helper returns for the text and flag straight into the container,
        /// with no HBox wrapper or indent.
        /// </summary>
        private void _xxx_x_x____xx__xx_x__x(Xwt.VBox container, string text, bool flag = false)
        {
            container.PackStart(_xxxxx_______xxxx___x_x_(text, flag));
        }

        /// <summary>
        /// Builds the default 140-wide caption for a slider row from decoded text plus the name,
        /// then hands it to the overload below.
        /// </summary>
        private Xwt.HBox _xxx_xxx____xx_x___xxx__(Xwt.VBox container, Xwt.HSlider slider, _x_____x__xxx_x____xxx__ source, string key, string name)
        {
            Label label = new __xx____x__x_x_xx___x_(___xxx_x_xxxx_x____x___x.GetText(__xx_x__x_xxxx___x___xxx("÷Ó\u00A0¤\u00A0±ó´\u0099\u0097\u009Fdzjx~AX\u001C", "{ÞZþ¡s") + name, 0, false) + __xx_x__x_xxxx___x___xxx("Ù", "©öæ\\¸Ø:\u0004ªÚí¿)\u008E")) { WidthRequest = 140 };
            return _xxx_xxx____xx_x___xxx__(container, slider, source, key, name, label);
        }

        /// <summary>
        /// Lays out a slider row as caption, one side label, slider and another side label, packs
        /// it into the container and returns it.
        /// </summary>
        private Xwt.HBox _xxx_xxx____xx_x___xxx__(Xwt.VBox container, Xwt.HSlider slider, _x_____x__xxx_x____xxx__ source, string key, string name, Xwt.Label label)
        {
            // Records the setting only while the static flag is false; once it is set, later rows
            // are laid out but not added to the shared list.
            if (!_xx___xxx___x_x_x_x___xx)
            {
                _x___xx_xxx_xxx___x___xx.Add(new _x_x____xxxxx___xxxx__(source, key, name));
            }
            var row = new Xwt.HBox
            {
                Spacing = 0,
                MarginLeft = 20d
            };
            // Keeps a reference to the row whose name equals that field, so other code can reach
            // it later.
            if (name == __xxx_x__xxx__x_xx_x____)
            {
                ___x_x__xx__xxx_xxx___xx = row;
            }
            row.PackStart(label);
            // The side labels differ only by the index passed to GetText (1 here, 2 below) and the
            // flag given to the helper (true here, false below).
            row.PackStart(________xxxx_x__xx_xx__(___xxx_x_xxxx_x____x___x.GetText(__xx_x__x_xxxx___x___xxx("nXYS)*z\u000B\u0010\u000C\u0016\u0012\u000CàâðÿÒ\u0086", "\u008FxÓNrÐe\u008B") + name, 1, false), true));
            // Only the slider expands, so it takes up whatever width the fixed-size labels leave.
            row.PackStart(slider, expand: true);
            row.PackStart(________xxxx_x__xx_xx__(___xxx_x_xxxx_x____x___x.GetText(__xx_x__x_xxxx___x___xxx("¾kh|xy\u000B|A_'-=33\u0007\u000E\u0001W", "ëå\u009C\u008CÇS]p%fÙ\u000CB\u0013") + name, 2, false), false));
            container.PackStart(row);
            return row;
        }

        /// <summary>
        /// Puts a caption from the helper and the combo box side by side and returns the caption so
        /// the caller can change it. The default caption width is 250 and the default indent is 20.
        /// </summary>
        private Xwt.Label _xx_xxxxx_x_____x___xxx_(Xwt.VBox container, Xwt.ComboBox comboBox, _x_____x__xxx_x____xxx__ source, string key, string name, int labelWidth = 250, double marginLeft = 20d)
        {
            Xwt.HBox xwtHBox = new Xwt.HBox
            {
                MarginLeft = marginLeft
            };
            Xwt.Label label = _x_x___xx_xxx____x_xx__(source, key, name, labelWidth);
            xwtHBox.PackStart(label);
            xwtHBox.PackStart(comboBox);
            container.PackStart(xwtHBox);
            return label;
        }

        /// <summary>
        /// Wraps a widget in an indented box. When visible is false, the box is hidden after it is
        /// packed, so it keeps its place in the layout.
        /// </summary>
        private void _xx_x___xx_x_____xx___xx(Xwt.VBox container, Xwt.Widget widget, bool visible = true)
        {
            Xwt.HBox box = new Xwt.HBox
            {
                MarginLeft = 20
            };
            box.PackStart(widget);
            container.PackStart(box);
            if (!visible)
            {
                box.Visible = false;
            }
        }

        #endregion Private Methods

        #region Public Classes

        /// <summary>
        /// Plain holder for the source, key and name of one slider setting, stored in the static
        /// list.
        /// </summary>
        public class _x_x____xxxxx___xxxx__
        {
            #region Public Constructors

            public _x_x____xxxxx___xxxx__(_x_____x__xxx_x____xxx__ source, string key, string name)
            {
                ___xx__x_______xxxx_x__x = source;
                ___x_x_x_xx_xxx_x___xx_x = key;
                __xxx_x___x____x_xxxxx = name;
            }

            #endregion Public Constructors

            #region Public Fields

            public _x_____x__xxx_x____xxx__ ___xx__x_______xxxx_x__x;

            public string ___x_x_x_xx_xxx_x___xx_x;

            public string __xxx_x___x____x_xxxxx;

            #endregion Public Fields
        }

        /// <summary>
        /// Pairs an option value with the text that ToString returns.
        /// </summary>
        public class __xxx_x_____xxx__x_
        {
            #region Public Constructors

            public __xxx_x_____xxx__x_(___x__xxxxxxx___xxx_x___.___xx___x_x___x_____x___ value, string text)
            {
                __xx__x_x_xxx_xx_x__xxx = value;
                __xxx_xx_x____xxxx_xxx_x = text;
            }

            #endregion Public Constructors

            #region Public Properties

            public ___x__xxxxxxx___xxx_x___.___xx___x_x___x_____x___ __xx__x_x_xxx_xx_x__xxx { get; private set; }

            #endregion Public Properties

            #region Private Properties

            private string __xxx_xx_x____xxxx_xxx_x { get; set; }

            #endregion Private Properties

            #region Public Methods

            public override string ToString() => __xxx_xx_x____xxxx_xxx_x;

            #endregion Public Methods
        }

        #endregion Public Classes

        #region Public Properties

        /// <summary>
        /// Always false for this window.
        /// </summary>
        public override bool _x_______x_xx__x_______x => false;

        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// Starts as null; entries are added by the slider-row overload while the flag below is
        /// false.
        /// </summary>
        private static List<_x_x____xxxxx___xxxx__> _x___xx_xxx_xxx___x___xx = null;

        /// <summary>
        /// Decoded once when the type is initialised.
        /// </summary>
        private static readonly string _x______x____xxxxxx__x = __xx_x__x_xxxx___x___xxx("\u000Frb@\u001Dc", "Õ\u0095=~5G");

        private static bool _xx___xxx___x_x_x_x___xx = false;

        #endregion Private Fields
    }
}
