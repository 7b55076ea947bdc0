/*
 * Builds the rows of a settings window by packing labelled widgets into vertical boxes, with each
 * row usually an indented horizontal box. Slider rows also record their setting, value name and
 * key in a static list shared by every instance, unless a static flag is set. The row whose key
 * matches a stored key is kept in a field so it can be reached after layout.
 */
using CalsaVia.Log;

using WelreLio._xx_xx_x___xxx_x_xx__;

using Xwt;
using Xwt.Drawing;


namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public partial class ___x_xxx___x_____xx_x__ : _xxxxxxxx____xx____xxxx_, ITabbedWindow
    {
        /// <summary>
        /// Shared by all instances; it starts null, so it must be assigned before a slider row is
        /// added while the flag below is false.
        /// </summary>
        static private System.Collections.Generic.List<_x___xx__x_x_x_x_xx__> _xx_xxx_xx_x_x_x_x__x_x_ = null;

        static readonly string  ______x___xxxx____xxx_x_ = ______x_x__x___xxxx__xx_("", "È¡\u0087Þ");

        /// <summary>
        /// While false, every slider row adds a record to the shared list.
        /// </summary>
        static bool ___xx_xxx_x__xxxxx_x____ = false;


        void _x____xx_xxxx__x_______x(Xwt.VBox container, string textKey)
        {
            var row = new Xwt.HBox() { MarginLeft = 20 };
            // The vertical margins space text rows apart; other row helpers set only the left
            // indent.
            row.MarginTop = 5;
            row.MarginBottom = 5;
            row.PackStart(new _x_xx__xxx_x_____x_x_x__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(textKey, 0, false)));
            container.PackStart(row);
        }


        void _xx_xxxxx_xxx__xxx____x_(Xwt.VBox container, string textKey, bool isChecked = false)
        {
            // Packs the built widget straight into the container, without the indented row used
            // elsewhere.
            container.PackStart(_xx_xxx_xxxx_x_____xx__(textKey, isChecked));
        }


        /// <summary>
        /// Pairs a value with the text shown for it; because ToString returns only that text,
        /// anything that displays the object through ToString shows the label and not the value.
        /// </summary>
        public class __xx__x__xxxx__x_xxx_x__
        {
            public WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x_xx_xx_x___x_ __xx_x__x___xx_x___xx_x { get; private set; }
            string DisplayText { get; set; }

            public __xx__x__xxxx__x_xxx_x__(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x_xx_xx_x___x_ value, string displayText)
            {
                __xx_x__x___xx_x___xx_x = value;
                DisplayText = displayText;
            }

            public override string ToString()
            {
                return DisplayText;
            }
        }

        Xwt.HBox _xx__xxxxx___x_xxx____x(Xwt.VBox container, Xwt.HSlider slider, __x_x_x___xxxxx_x_x___x setting, string valueName, string key)
        {
            // Builds a caption 140 wide from a text lookup on a fixed prefix plus the key, joined
            // to a fixed suffix, then lays out the row in the overload below.
            var captionLabel = new _x_xx__xxx_x_____x_x_x__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(______x_x__x___xxxx__xx_(".\u0018\u0019\u0013éêºËÐÌÖÒÌ\u00A0¢°¿\u0092Æ", "") + key, 0, false) + ______x_x__x___xxxx__xx_("û", "ï[\u0089ì³*Z\u0097")) { WidthRequest = 140 };
            return _xx__xxxxx___x_xxx____x(container, slider, setting, valueName, key, captionLabel);
        }

        Xwt.HBox _xx__xxxxx___x_xxx____x(Xwt.VBox container, Xwt.HSlider slider, __x_x_x___xxxxx_x_x___x setting, string valueName, string key, Xwt.Label captionLabel)
        {
            if (!___xx_xxx_x__xxxxx_x____)
            {
                // The record lets the setting, value name and key behind this slider be found
                // later from the shared list.
                _xx_xxx_xx_x_x_x_x__x_x_.Add(new _x___xx__x_x_x_x_xx__(setting, valueName, key));
            }

            var row = new Xwt.HBox() { Spacing = 0, MarginLeft = 20 };
            if (key == __xx___x_x_xx_x_x__x_xxx)
            {
                // The matching row is kept so it can be reached after layout.
                ___xxxx_x___xx_xx_x__x_x = row;
            }
            row.PackStart(captionLabel);
            // The slider sits between two texts looked up with the key, under indexes 1 and 2;
            // only the slider expands, so the texts keep their natural width.
            row.PackStart(_xx_xx_x_xx__xxx_x__x_x_(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(______x_x__x___xxxx__xx_("", "{¹º\u008EÖ;") + key, 1, false), true));
            row.PackStart(slider, true);
            row.PackStart(_xx_xx_x_xx__xxx_x__x_x_(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(______x_x__x___xxxx__xx_("\u0004./93\u0004D!\n\u001AàèæþÌÊÕÄ\u0090", "`¨mÉÙÌHº**D´") + key, 2, false), false));
            container.PackStart(row);
            return row;
        }

        Xwt.Label ______xxxxx__xx___x____x(Xwt.VBox container, Xwt.ComboBox comboBox, __x_x_x___xxxxx_x_x___x setting, string textKey, string tooltipKey, int labelWidth = 250, double marginLeft = 20)
        {
            var row = new Xwt.HBox() { MarginLeft = marginLeft };
            // The label is built from the setting and both keys and is returned so the caller can
            // change it later.
            var label = __xx_x_x____xxxxx____xx(setting, textKey, tooltipKey, labelWidth);
            row.PackStart(label);
            row.PackStart(comboBox);
            container.PackStart(row);
            return label;
        }

        void _x__xxx_x_xx_xx_x_x_x__x(Xwt.VBox container, Xwt.Widget widget, bool visible = true)
        {
            var row = new Xwt.HBox() { MarginLeft = 20 };
            row.PackStart(widget);
            container.PackStart(row);
            if (!visible)
            {
                // Hiding the row rather than the widget also removes its indent from the layout.
                row.Visible = false;
            }
        }
        
        /// <summary>
        /// Holds the setting, value name and key of one slider row, as recorded in the shared list.
        /// </summary>
        public class _x___xx__x_x_x_x_xx__
        {
            public __x_x_x___xxxxx_x_x___x _xx__xx__x_x__xx_xx__x__;
            public string _xxx_xx_____xx_x_xx_____;
            public string _xxxx_xx__x_x__xxxx_x___;

            public _x___xx__x_x_x_x_xx__(__x_x_x___xxxxx_x_x___x setting, string valueName, string key)
            {
                _xx__xx__x_x__xx_xx__x__ = setting;
                _xxx_xx_____xx_x_xx_____ = valueName;
                _xxxx_xx__x_x__xxxx_x___ = key;
            }
        }
        

        /// <summary>
        /// Always false for this window.
        /// </summary>
        public override bool _x__xxxx___xx___x_xxx_x_ { get { return false; } }
    }
}
