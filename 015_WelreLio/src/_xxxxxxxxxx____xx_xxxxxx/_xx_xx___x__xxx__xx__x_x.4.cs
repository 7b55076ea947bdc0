/*
 * Builds rows for a settings window: each helper wraps a label, slider, combo box or other widget
 * in an indented HBox and packs it into a given VBox. Slider rows also add a setting, key and name
 * record to a static list shared by all instances, but only while a static flag is false. The row
 * whose name matches a chosen field is saved in another field so it can be reached later. Two
 * nested classes hold data: a value paired with a display name, and the setting record.
 */
using Ixlerio;
using Xwt;
using Xwt.Backends;
using WelreLio._x_x___x_xx_xx_xx______x._xxx__x___xxx__xx__x___;
using WelreLio.Services;
using WelreLio._x_x___x_xx_xx_xx______x;
using System.Collections.Generic;
using WelreLio.____xx__x__x__x__x._x__x_x_xxx_xxx_x__xxxx;
using ValviDex;
using WelreLio.__xx_x__xxxx_xxx__.x_xx__x____x__x_;
using WelreLio.__xxx___x_xx__xx_xxxxx;
using WelreLio.____x__x_x_x___xxxxx.____xx_x__x__x;
using WelreLio.___xx____xxx__x_x.xx_x__x_x_x_x_xx_;
using WelreLio.____xx__x__x__x__x;
using WelreLio;
using WelreLio.Design;
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    /// <summary>
    /// x_xx__xxx_x__xx_xx__xx__x_xx_xxx_x x xxx__x__xx_xx_x_x, x xxx_xx_x_x xx_xx__ xx x_xx__xxx_x__xx_xx__xx__x.
    /// Xxx_xxxxx xxx xxx_x x_x_x_xx_xxx__ xx xx x_xx_x.
    /// </summary>
    public partial class _xx_xx___x__xxx__xx__x_x : ___xx_x_x_xxxxx__xxx_x_, ITabbedWindow
    {
        private void _x____x_xx___xx_xx__xxx_(VBox container, string text) {
            // The 20-pixel left indent matches the other row helpers, so rows from different
            // helpers line up.
            var row = new HBox { MarginLeft = 20 };
            row.MarginTop = 5;
            row.MarginBottom = 5;
            
            row.PackStart(new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(text, 0, false)));
            container.PackStart(row);
        }

        private void ___xxx____xx____xxxx_x__(VBox container, string text, bool option = false) {
            // Builds the widget in one call and packs it directly, with no indented HBox around
            // it.
            container.PackStart(_xx___xxxx_xxxx_x_x__(text, option));
        }

        /// <summary>
        /// x__x_xx__ xx xxxx x x__ xxxxx_x_x______x.
        /// </summary>
        private HBox __x_x__xx__xx_xxxx_x_x__(
            VBox container, HSlider slider, __xx_x______x_____x_____ setting, 
            string key, string name)
        {
            // The fixed WidthRequest of 140 gives every slider label the same width, so the
            // sliders in rows beneath each other start at the same place.
            var label = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x_xxx___x___x_x__x__("", "ö\u0019]\u00ADGfÎß\u0081(") + name, 0, false) + _x_xxx___x___x_x__x__("\u0011", ")\u0007*Ð&»\u009C")) { WidthRequest = 140 };
            return __x_x__xx__xx_xxxx_x_x__(container, slider, setting, key, name, label);
        }

        /// <summary>
        /// x__x_xx__ xx xxxx x x__ xxxxx_x_x______x.
        /// </summary>
        private HBox __x_x__xx__xx_xxxx_x_x__(
            VBox container, HSlider slider, __xx_x______x_____x_____ setting, 
            string key, string name, Label label)
        {
            // Appending happens only while the static flag is false. The list is static, so
            // records from every instance collect in one place.
            if (_x_x___x_xxxx___xx__xxx == false) {
                _x_xx_xxxx____xxxx___x_x.Add(new __xx____xx_xx__xxx__xxxx(setting, key, name));
            }
            
            var row = new HBox { Spacing = 0, MarginLeft = 20 };
            
            // Only the row whose name equals this field is saved; other rows are not kept apart
            // from the container.
            if (name == _xx___x___x_xx___xxx_xxx) {
                __xxx__xxxxx__xx__xx___ = row;
            }
            
            row.PackStart(label);
            // Row order is label, then a widget made from text looked up with index 1, then the
            // slider, then a widget made with index 2. Only the last is packed with false.
            row.PackStart(_____x_x_xx__x_x____xx(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x_xxx___x___x_x__x__("", "") + name, 1, false), true));
            row.PackStart(slider, true);
            row.PackStart(_____x_x_xx__x_x____xx(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x_xxx___x___x_x__x__(",\u0006\u0017\u0011ëì¼ÉÒÂÈÐÎ¦¤²½¬È", "zÕÄSY\u0094óµ\u001C") + name, 2, false), false));
            container.PackStart(row);
            return row;
        }

        /// <summary>
        /// x__x_xx__ xx xxxx x x__ xxxx.
        /// </summary>
        private Label _x_x_xx____x__xxx__xxx_x(VBox container, ComboBox comboBox, __xx_x______x_____x_____ setting, string key, string name, int labelWidth = 250, double marginLeft = 20)
        {
            var row = new HBox { MarginLeft = marginLeft };
            // Label width defaults to 250. The label is returned so the caller can change it after
            // the row is packed.
            var label = _xxx_xxxx_____xxxxx_x_x(setting, key, name, labelWidth);
            row.PackStart(label);
            row.PackStart(comboBox);
            container.PackStart(row);
            return label;
        }

        private void _x____x__x__x___xx_(VBox container, Widget widget, bool visible = true)
        {
            var row = new HBox { MarginLeft = 20 };
            row.PackStart(widget);
            container.PackStart(row);
            // Only the wrapping HBox is hidden, so setting the widget's own Visible to true will
            // not show it; the row must be shown instead.
            if (!visible)
            {
                row.Visible = false;
            }
        }

        public override bool _x_xxx_x__x_x__x_ => false;
        
        private static List<__xx____xx_xx__xxx__xxxx> _x_xx_xxxx____xxxx___x_x = null;
        private static readonly string ___x___xx_x____xx__xx__x = _x_xxx___x___x_x__x__("·úúÈåë", "à´\u0094u\u009AÃ`\u0004]\u000Bí2Ð¸ª");
        private static bool _x_x___x_xxxx___xx__xxx = false;
        

        /// <summary>
        /// ToString returns the display name, so a list control that shows items through ToString
        /// displays that name while the wrapped value stays available through the property.
        /// </summary>
        public class ___xxx_xxx_xxxxxxx_x____
        {
            public WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxxx_xx_xxx__x___x_x__ _x_x__x______x__x__x__xx {get; private set;}
            private string DisplayName {get; set;}

            public ___xxx_xxx_xxxxxxx_x____(
                WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxxx_xx_xxx__x___x_x__ value, string displayName)
            {
                _x_x__x______x__x__x__xx = value;
                DisplayName = displayName;
            }

            public override string ToString()
            {
                return DisplayName;
            }
        }

        /// <summary>
        /// Holds one registered slider setting with its key and name, stored as public fields.
        /// </summary>
        public class __xx____xx_xx__xxx__xxxx
        {
            public __xx_x______x_____x_____ _x_xxxxxx_xxxx_xx_____xx;
            public string _xxx_xxxxxx_xx_xx_x_;
            public string _xxx__x__xx____xx__x_xxx;

            public __xx____xx_xx__xxx__xxxx(__xx_x______x_____x_____ setting, 
                string key, string name)
            {
                _x_xxxxxx_xxxx_xx_____xx = setting;
                _xxx_xxxxxx_xx_xx_x_ = key;
                _xxx__x__xx____xx__x_xxx = name;
            }
        }
    }
}
