/*
 * Builds the rows of a tabbed settings window from Xwt boxes, each with a 20-point left margin:
 * headers, text lines, sliders, combo boxes and wrapped widgets. Each helper packs its row into
 * the VBox it is given, so rows appear in the order the helpers are called. While the static flag
 * is false, the slider builder also records target, property name and key in a static list shared
 * by every instance of the window.
 */
using System.Collections.Generic;
using WelreLio.Design;


namespace WelreLio.___xx__x___x__xxx__xxx;


public partial class __x___xxx__xxxx____x_x_x : __x_xxx_______xxxxxx__, ITabbedWindow
{
    /// <summary>
    /// Pairs a value with display text. ToString returns only the text, so anything that renders
    /// items through ToString shows the text, not the value.
    /// </summary>
    public class __x____xx__xx_x_xxxxx_
    {
        public WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_ _xxx_x__x___x_xxx__x_xx { get; private set; }
        string DisplayText { get; set; }
        public __x____xx__xx_x_xxxxx_(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_ value, string text)
        {
            _xxx_x__x___x_xxx__x_xx = value;
            DisplayText = text;
        }
        public override string ToString()
        {
            return DisplayText;
        }
    }
    /// <summary>
    /// The header text comes from GetText with index 0. Its row has 5 points of margin above and
    /// below.
    /// </summary>
    private void ___xxx_xx_xxx_xxxx__x_x_(Xwt.VBox box, string titleKey)
    {
        Xwt.HBox headerBox = new()
        {
            MarginLeft = 20
        };
        headerBox.MarginTop = 5;
        headerBox.MarginBottom = 5;
        headerBox.PackStart(new ___xx_____x_x_x__xx_x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(titleKey, 0))
        {
        });
        box.PackStart(headerBox);
    }
    /// <summary>
    /// Packs whatever __x_x_x_xxx__x__xx_xxxx builds from the text and option, with no row wrapper.
    /// </summary>
    private void _xxx__xx___xx____x_x_xxx(Xwt.VBox box, string text, bool option = false)
    {
        box.PackStart(__x_x_x_xxx__x__xx_xxxx(text, option));
    }
    /// <summary>
    /// Builds the leading label, 140 wide, from GetText(prefix + key, 0) plus a suffix. Then the
    /// overload below lays out the row.
    /// </summary>
    private Xwt.HBox _xx_x__xx____xxx_xx_x_x(Xwt.VBox box, Xwt.HSlider slider, ____xxxxx__x_xxx____xxxx target, string propertyName, string key)
    {
        var label = new ___xx_____x_x_x__xx_x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(______x_x___x________x_x("\u0001%26\u000E\u000FA&\u000Fáí÷ëÅÉÍÐÏí", "µ\u007FÚ5Vòk\u0098Å#â") + key, 0) + ______x_x___x________x_x("S", "U7a{k"))
        {
            WidthRequest = 140
        };
        return _xx_x__xx____xxx_xx_x_x(box, slider, target, propertyName, key, label);
    }
    private Xwt.HBox _xx_x__xx____xxx_xx_x_x(Xwt.VBox box, Xwt.HSlider slider, ____xxxxx__x_xxx____xxxx target, string propertyName, string key, Xwt.Label label)
    {
        // Entries are added only while the static flag is false, so rows built later are not
        // recorded again.
        if (!__x_xxxx________xx_xx__)
        {
            ____xxxxx_____xxxxx__x_x.Add(new __x___xxx__xxxx____x_x_x._xx__x_x____xx____x___x_(target, propertyName, key));
        }
        Xwt.HBox sliderHBox = new Xwt.HBox()
        {
            Spacing = 0,
            MarginLeft = 20
        };
        // Keeps a reference to the row whose key matches the stored field, so that row can be
        // reached after layout.
        if (key == _xxxx_xxxx___x_xx_x__x)
        {
            ___x___x_xxxxxxx_xx__x_x = sliderHBox;
        }
        sliderHBox.PackStart(label);
        // The row order is label, GetText index 1 text, slider, then index 2 text. The index 1
        // text and the slider expand; the last text does not.
        sliderHBox.PackStart(_x____x_xxxx_x_x_xxx__x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(______x_x___x________x_x("", "\rhlÁ÷Ø`ò÷ºâjD1") + key, 1), true));
        sliderHBox.PackStart(slider, true);
        sliderHBox.PackStart(_x____x_xxxx_x_x_xxx__x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(______x_x___x________x_x("", "") + key, 2), false));
        box.PackStart(sliderHBox);
        return sliderHBox;
    }
    /// <summary>
    /// Returns the label so the caller can change it after the row is packed. The label width
    /// defaults to 250 and the left margin to 20.
    /// </summary>
    private Xwt.Label _xx_x_xxxx_xx_xx____xx(Xwt.VBox box, Xwt.ComboBox comboBox, ____xxxxx__x_xxx____xxxx target, string propertyName, string key, int labelWidth = 250, double marginLeft = 20)
    {
        Xwt.HBox os_line_1 = new()
        {
            MarginLeft = marginLeft
        };
        Xwt.Label label_os = __xxxx______x__xxx__xxx(target, propertyName, key, labelWidth);
        os_line_1.PackStart(label_os);
        os_line_1.PackStart(comboBox);
        box.PackStart(os_line_1);
        return label_os;
    }
    private void _x_xxx_xx_x_x__xx_x__x_x(Xwt.VBox box, Xwt.Widget widget, bool visible = true)
    {
        Xwt.HBox hbox = new()
        {
            MarginLeft = 20
        };
        hbox.PackStart(widget);
        box.PackStart(hbox);
        // Hiding sets Visible on the wrapping row, not on the widget.
        if (!visible)
        {
            hbox.Visible = false;
        }
    }
    /// <summary>
    /// This override returns false for every instance.
    /// </summary>
    public override bool _x_x_xxxx__xxxxx_x_x__x_ { get { return false; } }

    private static List<__x___xxx__xxxx____x_x_x._xx__x_x____xx____x___x_>? ____xxxxx_____xxxxx__x_x = null;

    static readonly string _____xx_x__x__x___x_x_xx = ______x_x___x________x_x("8KIYr\u001A", "");
    static bool __x_xxxx________xx_xx__ = false;
    /// <summary>
    /// Holds the target object, property name and key recorded for one slider row.
    /// </summary>
    public class _xx__x_x____xx____x___x_
    {
        public ____xxxxx__x_xxx____xxxx _______x_xxxxxx__xx_xx_x;
        public string ___xxx_x_____xx__xxxx___;
        public string ___xxx____xx_x___x__;
        public _xx__x_x____xx____x___x_(____xxxxx__x_xxx____xxxx target, string propertyName, string key)
        {
            _______x_xxxxxx__xx_xx_x = target;
            ___xxx_x_____xx__xxxx___ = propertyName;
            ___xxx____xx_x___x__ = key;
        }
    }
}
