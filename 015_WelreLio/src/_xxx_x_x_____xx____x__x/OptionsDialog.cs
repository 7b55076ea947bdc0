/*
 * Builds a settings dialog whose combo boxes and check boxes start from public static fields; when
 * the delegate handed to __x__xx___x___xx_____xxx runs, it writes their states back into those
 * same fields, so values carry over between dialog instances. Every label text goes through
 * DecodeString, an XOR routine, and then through
 * WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x. Turning Option2 on forces
 * Option4 off and disables it. ChoiceDialog adds a default button and any number of further
 * buttons, and a click on any of them records that button's label through SelectAndClose, which a
 * subclass can block by overriding CanClose.
 */
using System;
using Xwt;
using SkiaSharp;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class OptionsDialog : _xxxx_xx_x____x_x_xx__xx
    {
        /// <summary>
        /// These fields are static and shared by every instance. The constructor reads them as the
        /// starting control states, and only the accept delegate overwrites them.
        /// </summary>
        public static Boolean Option1 = true;
        public static Boolean Option2 = false;
        public static Boolean Option3 = false;
        public static Boolean Option5 = true;
        public static Boolean Option7 = false;
        public static Boolean Option6 = false;
        public static Boolean Option4 = false;
        /// <summary>
        /// Depth runs from 1 to 20 and maps onto depth combo indexes 0 to 19.
        /// </summary>
        public static Int32 Depth = 1;
        public static Boolean UseFirstMode = true;
        /// <summary>
        /// These two are fields rather than locals because UpdateOption4State reads and changes
        /// them outside BuildLayout.
        /// </summary>
        private Xwt.CheckBox option2CheckBox;
        private Xwt.CheckBox option4CheckBox;

        public OptionsDialog(WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_ context)
            : base()
        {
            BuildLayout();
        }

        private void BuildLayout()
        {
            this.Title = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "g\u00ADoO®éñV"));
            this.Width = 280;
            var mainBox = new VBox();
            this.Content = mainBox;
            mainBox.PackStart((Xwt.Widget)CreateHeading(DecodeString("\0?\r\r\u000C\u0002/áçóíÅÃêÜÝ¯¥¶ö\u008D\u0083\u0081\u0095\u008FfnEppSJ\\O1", "dh²Ó¹¹Zç\u0018"), true));
            var modeComboBox = new __x__xxxxxxxxxx___x_x__x();
            modeComboBox.Items.Add(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("\u000F\u0006\u0006\u0014\u001B\u000BÔèøúÖÌÔó×¤\u00A0¼½Ï©\u008B\u0092©j_vvDK[_R*", "o¯\u008D¯¹kã*\u009F}E")));
            modeComboBox.Items.Add(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("½\u0090\u0090ahfKEKOAY'\u000E893\t\nZ)çäÿáûãÞÜ×\u0092\u00AD£³¾\u0090\u0082\u009D\u0097", ":uòL9Q")));
            // Index 0 means UseFirstMode is true and index 1 means false; the accept delegate
            // applies the reverse mapping.
            modeComboBox.SelectedIndex = UseFirstMode ? 0 : 1;
            mainBox.PackStart(modeComboBox);
            var depthBox = new HBox();
            depthBox.PackStart((Xwt.Widget)new __x__x______x_xxxx_(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("IDDJUI\u0016.>8\u0014\u0002\n1\u0015âæþÿ±óÝàÔ\u0092»µ±·\u009D", "Ö\r:û¹Ù\u0087\u0007"))));
            var depthComboBox = new __x__xxxxxxxxxx___x_x__x();
            // Adds the items "1" through "20", so index i holds the text of i + 1.
            for (Int32 index = 1; index < 21; index++)
            {
                depthComboBox.Items.Add(index.ToString());
            }
            // A Depth of 5 selects index 4; a Depth outside 1 to 20 gives an index that has no
            // matching item.
            depthComboBox.SelectedIndex = Depth - 1;
            depthBox.PackStart(depthComboBox);
            depthBox.PackStart((Xwt.Widget)new __x__x______x_xxxx_(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("\u00ADcaqxV{U[_1)7\u001E\u0008\t\u0003\u0019\u001AªÞâÍÏôÛÓÚª²", "ù\u001BZ\u008F\u008BØ"))));
            mainBox.PackStart(depthBox);
            mainBox.PackStart((Xwt.Widget)CreateHeading(DecodeString("rMCS^0\u001975\u0001\u0013\u000B\u00118êëý÷ø\u0088éÝÉ§ª¤¾±\u008B", "@ÚÄAµ;\u009CÔ\u0015jPR"), false));
            Xwt.CheckBox option1CheckBox = CreateCheckBox(DecodeString("", "$ë\u0004:\u0011¹\u007F_t<\u000B\ní¯\u00ADã"), Option1);
            option2CheckBox = CreateCheckBox(DecodeString("", "\u008FbÉ\u009F"), Option2);
            Xwt.CheckBox option3CheckBox = CreateCheckBox(DecodeString("", ""), Option3);
            mainBox.PackStart(option1CheckBox);
            mainBox.PackStart(option2CheckBox);
            mainBox.PackStart(option3CheckBox);
            option4CheckBox = CreateCheckBox(DecodeString("", "0\u009CN\u0088£ù"), Option4);
            mainBox.PackStart(option4CheckBox);
            mainBox.PackStart((Xwt.Widget)CreateHeading(DecodeString("|SQ!(&\u000B\u0005\u000B\u000F\u0001\u0019çÎøùóÉÊ\u009Aò¬ª¼¢º\u0080", "\u00A0\u0008:L\u0013Qmñf?þÍÌ"), false));
            Xwt.CheckBox option5CheckBox = CreateCheckBox(DecodeString("", "gè\r¿\u0081c\u008DÇqBH"), Option5);
            mainBox.PackStart(option5CheckBox);
            Xwt.CheckBox option6CheckBox = CreateCheckBox(DecodeString("", "ENC÷W¤Sp\u00A0{\u0083"), Option6);
            mainBox.PackStart(option6CheckBox);
            Xwt.CheckBox option7CheckBox = CreateCheckBox(DecodeString("", "{úÏ\u0083·w\u001F"), Option7);
            mainBox.PackStart(option7CheckBox);
            // Copies each control back into its static field. Depth becomes SelectedIndex + 1, so
            // index 4 yields 5.
            __x__xx___x___xx_____xxx(delegate
            {
                UseFirstMode = modeComboBox.SelectedIndex == 0;
                Option1 = option1CheckBox.State == Xwt.CheckBoxState.On;
                Option2 = option2CheckBox.State == Xwt.CheckBoxState.On;
                Option3 = option3CheckBox.State == Xwt.CheckBoxState.On;
                Depth = depthComboBox.SelectedIndex + 1;
                Option4 = option4CheckBox.State == Xwt.CheckBoxState.On;
                Option5 = option5CheckBox.State == Xwt.CheckBoxState.On;
                Option6 = option6CheckBox.State == Xwt.CheckBoxState.On;
                Option7 = option7CheckBox.State == Xwt.CheckBoxState.On;
                _x_x_xxxx__xxxx_x__x_x = _x__xx_____xxxxxxxxxx_.Label;
                this.Close();
            });
            __x_xx___xx______x__xxx();
            // The handler is attached only after both check boxes exist. UpdateOption4State is
            // then called once, so a dialog opened with Option2 already on starts with Option4 off
            // and disabled.
            option2CheckBox.Toggled += delegate
            {
                UpdateOption4State();
            };
            UpdateOption4State();
        }

        /// <summary>
        /// When Option2's box is on, Option4's box is cleared and made insensitive. When Option2
        /// turns off again, the box becomes clickable but stays unchecked, because its earlier
        /// state is not kept.
        /// </summary>
        private void UpdateOption4State()
        {
            if (option2CheckBox.State == Xwt.CheckBoxState.On)
            {
                option4CheckBox.State = Xwt.CheckBoxState.Off;
                option4CheckBox.Sensitive = false;
            }
            else
            {
                option4CheckBox.Sensitive = true;
            }
        }

        /// <summary>
        /// Every heading after the first gets a 15-unit top margin to separate the groups, and
        /// every heading is bold.
        /// </summary>
        private Xwt.Label CreateHeading(String text, Boolean isFirst = false)
        {
            var heading = new __x__x______x_xxxx_(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(text));
            if (isFirst == false)
            {
                heading.MarginTop = 15;
            }
            heading.Font = heading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            return heading;
        }

        /// <summary>
        /// Sets the starting state from isChecked and indents the box by 20 so it sits under its
        /// heading.
        /// </summary>
        private Xwt.CheckBox CreateCheckBox(String text, Boolean isChecked)
        {
            var checkBox = new __x_xx__xxxxx__x__x(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(text));
            checkBox.State = isChecked ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            checkBox.MarginLeft = 20;
            return checkBox;
        }

        /// <summary>
        /// XORs each character with (seed + index * 7) % 255, where seed is the sum of the first
        /// four key characters, cut to 16 bits by the Char cast; the key must therefore have at
        /// least four characters. With a seed of 100, characters 0, 1 and 2 are XORed with 100, 107
        /// and 114. Running it twice with the same key gives back the original text.
        /// </summary>
        private static String DecodeString(String text, String key)
        {
            var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (Int32 index = 0; index < chars.Length; index++)
            {
                chars[index] ^= (Char)((seed + index * 7) % 255);
            }
            return new String(chars);
        }

    }

    public class ChoiceDialog : ______x_x__xx_xx_xxx_
    {

        public ChoiceDialog()
            : base()
        {
        }

        /// <summary>
        /// Puts a new button for defaultLabel into _x__xx_____xxxxxxxxxx_ and wires both its
        /// Clicked event and _xx___xxxxx__x__xxx to select that label. Each extra label gets its
        /// own button, added to _xxxxxxx_xxx_x_x___xxxx; with no extra labels, only the default
        /// button is made.
        /// </summary>
        public void AddButtons(String defaultLabel, params string[] otherLabels)
        {
            _x__xx_____xxxxxxxxxx_ = new __xxx_____x__x_x_x___(defaultLabel);
            // IsDefault is set only when UI testing is enabled, or on Windows with an OS major
            // version of 14 or higher.
            if (WelreLio.garvabex._x________xxxx_x_x_x__x.UiTestingEnabled || (WelreLio.garvabex._x________xxxx_x_x_x__x.IsWindows && System.Environment.OSVersion.Version.Major >= 14))
            {
                _x__xx_____xxxxxxxxxx_.IsDefault = true;
            }
            _xx___xxxxx__x__xxx = delegate
            {
                SelectAndClose(_x__xx_____xxxxxxxxxx_.Label);
            };
            _x__xx_____xxxxxxxxxx_.Clicked += delegate
            {
                SelectAndClose(_x__xx_____xxxxxxxxxx_.Label);
            };
            var buttons = new Xwt.Button[otherLabels.Length];
            for (Int32 index = 0; index < buttons.Length; index++)
            {
                buttons[index] = new __xxx_____x__x_x_x___(otherLabels[index]);
                // The label is copied into a per-iteration local so each handler reports its own
                // button. Capturing index, which the loop shares, would read buttons.Length at
                // click time.
                var label = buttons[index].Label;
                buttons[index].Clicked += delegate
                {
                    SelectAndClose(label);
                };
                _xxxxxxx_xxx_x_x___xxxx.Add(buttons[index]);
            }
        }

        /// <summary>
        /// SelectAndClose checks this first. An override that returns false keeps the dialog open
        /// and leaves the recorded label unchanged.
        /// </summary>
        public virtual Boolean CanClose
        {
            get
            {
                return true;
            }
        }

        private void SelectAndClose(String label)
        {
            if (CanClose == false)
            {
                return;
            }
            // The label is stored before Close is called, so it is already set while the dialog
            // closes.
            _x_x_xxxx__xxxx_x__x_x = label;
            this.Close();
        }

    }

}
