/*
 * Helpers that build the rows of a tabbed settings window with Xwt: each one wraps a heading,
 * label, slider, combo box or widget in an HBox indented 20 from the left and packs it at the end
 * of the VBox it is given, so rows appear in call order. Slider rows take their label texts from
 * GetText, using keys that end in the setting name with indexes 0, 1 and 2. While
 * sliderEntriesComplete is false, each slider row also appends its setting, description and name
 * to the static sliderEntries list.
 */
using System.Collections.Generic;
using WelreLio.Design;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
    using WelreLio._____x_x_x_xx_xxx__x__x;
    using WelreLio.__x_xx_xx__x_x____x_x_x__x._xx_xx___x_x_xx_xx_x_x_x;
    using WelreLio.__x_xx_xx__x_x____x_x_x__x.___xxx__x_xxxxxxx_;

    public partial class _xx_xxx__x___x_xx_x___x : __xxxxxx__xxxxx___x_x_xx, ITabbedWindow
    {
        /// <summary>
        /// Returns false, so this window does not block interaction with the stage while it is
        /// open.
        /// </summary>
        public override bool ShouldBlockStageInteraction => false;

        /// <summary>
        /// Adds a heading row: the text is looked up by titleKey at index 0, with 5 of space above
        /// and below.
        /// </summary>
        private void AddHeading(
            Xwt.VBox container,
            string titleKey)
        {
            var row = new Xwt.HBox
                        {
                            MarginLeft = 20.0,
                            MarginTop = 5.0,
                            MarginBottom = 5.0
                        };
            row.PackStart(

                    new _x_x__xxxx_x_xx_xx_x____(
                        _x___xx__x_____x__xxxxxx.GetText(titleKey, 0, false))
                        );

            container.PackStart(row);
        }

        private void AddLabelRow(
            Xwt.VBox container,
            string text,
            bool highlight = default)
        {
            // Delegates row creation to a helper; highlight defaults to false.
            container.PackStart(__x___xx____x______x__x(text, highlight));
        }

        /// <summary>
        /// Builds a label 140 wide from the text at index 0 for a key ending in settingName, plus a
        /// suffix, and then passes it to the overload below.
        /// </summary>
        private Xwt.HBox AddSliderRow(Xwt.VBox container, Xwt.HSlider slider, __xx____xx_x___x__xx_ setting, string description, string settingName)
        {
            Xwt.Label label = new _x_x__xxxx_x_xx_xx_x____(
                _x___xx__x_____x__xxxxxx.GetText(
                    _xx__x___xx__xx__xx_x("\u0094¾¿\u0089\u0083\u0094ÔR{uq{WI]Y$;a", "\u008E¶£ç®öØ\u008FpÕ¹è÷ª\u0018") + settingName, 0, false) + _xx__x___xx__xx__xx_x("\u008D", "À\u0011a\u0084\u000C:"))
                         {
                             WidthRequest = 140.0
                         };

            return AddSliderRow(container, slider, setting, description, settingName, label);
        }

        /// <summary>
        /// Holds one slider's setting, description and name in public fields, set only by the
        /// constructor.
        /// </summary>
        public class _xxx__xxx_xxx____x__xxx_
        {
            public __xx____xx_x___x__xx_ ____xx__x______x_xxx;
            public string _xx_xx_x___x_xxxxxx_____;
            public string __xxxx_xxx__xx___xxx_x_;

            public _xxx__xxx_xxx____x__xxx_(__xx____xx_x___x__xx_ setting, string description, string settingName)
            {
                ____xx__x______x_xxx = setting;
                _xx_xx_x___x_xxxxxx_____ = description;
                __xxxx_xxx__xx___xxx_x_ = settingName;
            }
        }

        private static List<_xx_xxx__x___x_xx_x___x._xxx__xxx_xxx____x__xxx_> sliderEntries = default;
        private static readonly string DefaultSelection = _xx__x___xx__xx__xx_x("\u0006ik?\u0014x", "r8ô\u008E\u0019Z_");
        /// <summary>
        /// Once this is true, further slider rows are still built but add no entries to
        /// sliderEntries.
        /// </summary>
        private static bool sliderEntriesComplete = default;

        /// <summary>
        /// Packs the row left to right: the label, the text at index 1, the slider (which takes the
        /// extra width), then the text at index 2. Spacing is 0, so the parts sit side by side.
        /// </summary>
        private Xwt.HBox AddSliderRow(Xwt.VBox container, Xwt.HSlider slider, __xx____xx_x___x__xx_ setting, string description, string settingName, Xwt.Label label)
        {
            if (!sliderEntriesComplete)
            {
                sliderEntries.Add(new _xxx__xxx_xxx____x__xxx_(setting, description, settingName));
            }

            var row = new Xwt.HBox()
            {
                Spacing = 0.0,
                MarginLeft = 20.0
            };

            // Keeps a reference to the row whose settingName matches this field, so the class can
            // reach that row later.
            if (settingName == _x_____xx_x___xxxx_x)
            {
                __x_xx_____xxx_x____x_ = row;
            }

            row.PackStart(label);

            row.PackStart(
                _x___xx_xx__x____xx_xx_x(
                    _x___xx__x_____x__xxxxxx.GetText(_xx__x___xx__xx__xx_x("øª«½·¸È½\u0086\u009Eeoc}qEHG\u0015", "\bÒ½¢ûð\u0080ôséù÷«") + settingName, 1, false), true));

            row.PackStart(slider, true);

            row.PackStart(
                    _x___xx_xx__x____xx_xx_x(_x___xx__x_____x__xxxxxx.GetText(_xx__x___xx__xx__xx_x("", "") + settingName, 2, false), false))
                    ;

            container.PackStart(row);
            return row;
        }

        /// <summary>
        /// Packs a label built from the setting, label text and tooltip, labelWidth wide (250 by
        /// default), followed by the combo box.
        /// </summary>
        private void AddComboRow(Xwt.VBox container, Xwt.ComboBox comboBox, __xx____xx_x___x__xx_ setting, string labelText, string tooltipText, int labelWidth = 250)
        {
            var row = new Xwt.HBox
            {
                MarginLeft = 20.0
            };
            row.PackStart(____xx_xxxx___x_x___xxx(setting, labelText, tooltipText, labelWidth));
            row.PackStart(comboBox);
            container.PackStart(row);
        }

        private void AddIndentedWidget(Xwt.VBox container, Xwt.Widget widget, bool visible = true)
        {
            var row = new Xwt.HBox()
                         {
                             MarginLeft = 20.0
                         };

            row.PackStart(widget);
            container.PackStart(row);
            // The row is hidden rather than the widget, so its indent takes up no space either.
            if (!visible)
            {
                row.Visible = false;
            }
        }
    }
}
