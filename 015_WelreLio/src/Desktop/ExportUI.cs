/*
 * Builds the rows of an export settings tab by wrapping labels, checkboxes, sliders, combo boxes
 * and other widgets in HBoxes with a left margin and packing each row into a caller-supplied VBox.
 * Slider rows also record their preference, section and setting in a static list shared by every
 * instance of the tab, but only while a static flag is still false.
 */
namespace WelreLio.Desktop;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Search;
using Xwt;

public partial class ExportUI : CloseableTab, ITabbedWindow {
    /// <summary>
    /// Shared by all instances; addSliderUI appends one SliderInfo per slider row built while
    /// slidersRegistered is false.
    /// </summary>
    private static List<SliderInfo> sliderInfos = null;
    private static readonly string VIEW_SAVE = "VIEW SAVE";
    private static bool slidersRegistered = false;

    /// <summary>
    /// Pairs a Filter with a display name; ToString returns that name, so widgets that show items
    /// through ToString display it.
    /// </summary>
    public class FilterItem {
        public Filter filter { get; private set; }
        string name { get; set; }

        public FilterItem(Filter value, string _name) {
            filter = value;
            name = _name;
        }
        public override string ToString() {
            return name;
        }
    }

    /// <summary>
    /// This tab always reports that it cannot be printed.
    /// </summary>
    public override bool CanPrint { get { return false; } }

    /// <summary>
    /// Records which preference, section and setting a slider row was built for.
    /// </summary>
    public class SliderInfo {
        public Preference preference;
        public string section;
        public string setting;
        public SliderInfo(Preference value, string _section, string _setting) {
            preference = value;
            section = _section;
            setting = _setting;
        }
    }

    void add_label(VBox parent, string text) {
        Xwt.HBox hbox = new Xwt.HBox() { MarginLeft = 20 };
        hbox.MarginTop = 5;
        hbox.MarginBottom = 5;
        hbox.PackStart(new StyledLabel(Localizer.t(text, 0, false)));
        parent.PackStart(hbox);
    }

    void add_checkbox(VBox parent, string text, bool isChecked = false) {
        parent.PackStart(create_checkbox(text, isChecked));
    }

    /// <summary>
    /// Builds the left label, fixed at 140 wide, from localized text keyed by the setting, then
    /// hands it to the overload below.
    /// </summary>
    private Xwt.HBox addSliderUI(VBox answer, HSlider slider,
    Preference preference, string section, string setting) {
        Label explain = new StyledLabel(Localizer.t(Decode("°\u0092bf~\u007F1v_Q]';59=\0\u001F]", "") + setting, 0, false) +
            Decode("µ", "\rÏ\u000B§V")) { WidthRequest = 140 };

        return addSliderUI(answer, slider, preference, section, setting, explain);
    }

    /// <summary>
    /// Lays out each row as: left label, centered localized text, the slider (which takes the spare
    /// width), then more centered localized text.
    /// </summary>
    private Xwt.HBox addSliderUI(VBox answer, HSlider slider,
    Preference preference, string section, string setting, Label explain) {
        if (!slidersRegistered) {
            sliderInfos.Add(new SliderInfo(preference, section, setting));
        }
        Xwt.HBox hbox = new Xwt.HBox() { Spacing = 0, MarginLeft = 20 };
        // When the row is for the setting named _x__x_xx_x__x_x___x_, its HBox is stored in
        // _x_x___xx___x_x___x_x_x_.
        if (setting == _x__x_xx_x__x_x___x_) {
            _x_x___xx___x_x___x_x_x_ = hbox;
        }
        hbox.PackStart(explain);
        hbox.PackStart(align_center(Localizer.t(Decode("", "ºÃÑÐ") + setting, 1, false), true));
        hbox.PackStart(slider, true);
        hbox.PackStart(align_center(Localizer.t(Decode("6\u0010áëáò²óØÔÞÚ´¨º¸\u0087\u009AÞ", ")ô\u001B9") + setting, 2, false), false));
        answer.PackStart(hbox);
        return hbox;
    }

    /// <summary>
    /// Returns the label made by set_label (250 wide unless stated otherwise), so the caller keeps
    /// a handle to it.
    /// </summary>
    private Xwt.Label add_combobox(VBox parent, Xwt.ComboBox comboBox,
        Preference preference, string section, string setting, int labelWidth = 250, double marginLeft = 20) {
        Xwt.HBox hbox = new Xwt.HBox() { MarginLeft = marginLeft };

        Xwt.Label label = set_label(preference, section,
            setting, labelWidth);

        hbox.PackStart(label);
        hbox.PackStart(comboBox);
        parent.PackStart(hbox);
        return label;
    }

    void add_widget(VBox parent, Xwt.Widget widget, bool buttonBelow = true) {
        Xwt.HBox hbox = new Xwt.HBox() { MarginLeft = 20 };
        hbox.PackStart(widget);
        parent.PackStart(hbox);
        // The row is still packed when buttonBelow is false, but it starts out hidden.
        if (!(buttonBelow))
            hbox.Visible = false;
    }
}
