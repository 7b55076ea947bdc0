/*
 * Helpers for building a settings layout: each one wraps a caption, slider, combo box or other
 * widget in an HBox indented 20 from the left and packs that row into the given VBox. AddSlider
 * also records each slider's settings object, property name and setting name in a static list
 * shared by every instance of the class, but only while the static collection flag is false.
 */
using System.Collections.Generic;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLioCore;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public partial class __x____xxx_x__xxxxxx____ : __xxxx_xx_x__x___x_x_xx, ITabbedWindow
    {
        private void AddLabel(VBox parentBox, string textKey)
        {
            var labelRow = new HBox { MarginLeft = 20 };
            labelRow.MarginTop = 5;
            labelRow.MarginBottom = 5;
            labelRow.PackStart(new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(textKey)));
            parentBox.PackStart(labelRow);
        }

        private void AddHeader(VBox parentBox, string textKey, bool flag = false)
        {
            parentBox.PackStart(_x_______xxxx_______xxxx(textKey, flag));
        }

        private HBox AddSlider(VBox parentBox, HSlider slider, __x__xx____x__x_x___x_x_ settings, string propertyName, string settingName)
        {
            // The caption text is looked up from a key made of a fixed prefix plus settingName,
            // with a suffix added after lookup; the fixed width of 140 keeps the caption columns
            // lined up across rows.
            Label captionLabel = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xxxxx_x_x_____x__x__x("¥\u0081\u008E\u009A\u0092b\"ChDNJDX*(7*N", "=êfS³") + settingName) + _x_xxxxx_x_x_____x__x__x("L", "")) { WidthRequest = 140 };

            return AddSlider(parentBox, slider, settings, propertyName, settingName, captionLabel);
        }
        private HBox AddSlider(VBox parentBox, HSlider slider, __x__xx____x__x_x___x_x_ settings, string propertyName, string settingName, Label captionLabel)
        {
            // While the flag stays false, every call adds a new entry, so building the same slider
            // twice adds it twice.
            if (!_sliderSettingsCollected)
            {
                _sliderSettings.Add(new SliderSetting(settings, propertyName, settingName));
            }

            var sliderRow = new HBox { Spacing = 0, MarginLeft = 20 };

            // The row whose settingName matches this field is also stored in an instance field, so
            // that row can be reached after the layout is built.
            if (settingName == _x_xxx________x____)
            {
                _x___x_x_x__xx____xxx_ = sliderRow;
            }

            sliderRow.PackStart(captionLabel);
            // The widgets on either side of the slider use the same lookup scheme with arguments 1
            // and 2; the first expands with the slider and the second does not.
            sliderRow.PackStart(__x__x_xxx___x_xxx__xx__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xxxxx_x_x_____x__x__x("", "\u001Bî_ì") + settingName, 1), true));
            sliderRow.PackStart(slider, true);
            sliderRow.PackStart(__x__x_xxx___x_xxx__xx__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xxxxx_x_x_____x__x__x("", "5uá\u0080\u001E.£Í¤") + settingName, 2), false));

            parentBox.PackStart(sliderRow);

            return sliderRow;
        }

        private void AddComboBox(VBox parentBox, ComboBox comboBox, __x__xx____x__x_x___x_x_ settings, string propertyName, string textKey, int captionWidth = 250)
        {
            var comboRow = new HBox { MarginLeft = 20 };

            comboRow.PackStart(__xxx______x______xx_x_(settings, propertyName, textKey, captionWidth));
            comboRow.PackStart(comboBox);

            parentBox.PackStart(comboRow);
        }
        private void AddWidget(VBox parentBox, Widget widget, bool visible = true)
        {
            var widgetRow = new HBox { MarginLeft = 20 };
            widgetRow.PackStart(widget);
            parentBox.PackStart(widgetRow);
            // Only the wrapping row is hidden; the widget's own Visible value is left as it was.
            if (!visible)
            {
                widgetRow.Visible = false;
            }
        }

        static readonly string _settingKey = _x_xxxxx_x_x_____x__x__x("", "\u0096dðU?");
        static bool _sliderSettingsCollected = false;
        public override bool _xx____xx_xx__xx_____xx_
        {
            get { return false; }
        }

        static List<SliderSetting> _sliderSettings = null;
        /// <summary>
        /// Holds the same three values AddSlider received, kept as public fields.
        /// </summary>
        public class SliderSetting
        {
            public __x__xx____x__x_x___x_x_ Settings;
            public string PropertyName;
            public string SettingName;

            public SliderSetting(__x__xx____x__x_x___x_x_ settings, string propertyName, string settingName)
            {
                Settings = settings;
                PropertyName = propertyName;
                SettingName = settingName;
            }
        }
    }
}
