/*
 * An options window: it builds a vertical stack of bold section labels, two combo boxes and
 * indented check boxes, and seeds each control from the class's public static fields. In the
 * callback handed to ___xxxxxx_x_xx_, it copies every control's state back into those fields,
 * records the label of __x__xxx_x__xx__x_x___ in _xx_x__x_x_xxxx__x_ and closes. Every visible
 * string comes from Decode and then passes through GetText. A toggle handler on the primary check
 * box keeps the dependent check box cleared and disabled while the primary one is on.
 */
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.___xxxx____x___x___xx_x_;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class _x__x_xx_x_xxx_x_xx_x_ : _xx___xx____x_xxx__x__x
    {
        /// <summary>
        /// These static fields outlive each window instance. The constructor reads them to seed the
        /// controls, and within this class they are written only inside the callback passed to
        /// ___xxxxxx_x_xx_.
        /// </summary>
        public static bool _xx_xx_x_x_xxx____x____ = true;

        /// <summary>
        /// Kept as a field, like dependentOptionCheckBox, because the Toggled handler and
        /// UpdateDependentOption read it after BuildContent returns.
        /// </summary>
        private Xwt.CheckBox primaryOptionCheckBox;

        public static bool __x_x_____x_xx_xx_x_xxx_ = false;

        private Xwt.CheckBox dependentOptionCheckBox;

        public static bool _xxx_xx_x__x_xx_xxxx_xx = false;

        public static bool ___x_xxx_x___x_x_____x_x = true;

        public static bool __xxxxxxx_xx___xx___x_ = false;

        public static bool _xx____x_x_xxxx___x__xxx = false;

        public static bool _______x_xxx__xxxxx___ = false;

        /// <summary>
        /// A one-based value shown in the second combo box, which lists 1 to 20, so its selected
        /// index is this value minus one.
        /// </summary>
        public static int _x_x_xxxxx__x___xxx_x_x_ = 1;

        public static bool __xx_xxx_____x_____xx__x = true;

        public _x__x_xx_x_xxx_x_xx_x_(WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx owner)
        {
            BuildContent();
        }

        private void BuildContent()
        {
            base.Title = _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("KzJHWO\u0010,<6*\0\u00087\u0013àäàñ³ðÂÆÕ¥", "&£\u00177]b§T"));
            base.Width = 280d;
            var vBox = new Xwt.VBox();
            Content = vBox;
            vBox.PackStart(CreateSectionLabel(Decode("", "\u008E2ß%"), true));
            var comboBox = new _xx_____xx___x_x_xxxxx_x();
            comboBox.Items.Add(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ËúÊÈ×Ï\u0090¬¼¶ª\u0080\u0088·\u0093ce\u007Fp0dHWn.\u001B*:8\u0007\u001F\u001B\u0016î", "hj/\u0096;ÕÁý\u0097")));
            comboBox.Items.Add(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "\u0096ùÁ/±\u0012Î")));
            // True selects the first item and false the second; the callback turns this back into
            // a bool with SelectedIndex == 0.
            comboBox.SelectedIndex = __xx_xxx_____x_____xx__x ? 0 : 1;
            vBox.PackStart(comboBox);
            var hBox2 = new Xwt.HBox();
            hBox2.PackStart(new _xxxx__xxx_xx_____xxx_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ÒíãóþÐù×Õ¡³«±\u0098\u008A\u008B\u009D\u0097g)[eHLzC]Y/5", "þ\u0015\u0080ì±W¶yÕ\\]Ø±fú"))));
            var comboBox2 = new _xx_____xx___x_x_xxxxx_x();
            // Adds the strings "1" through "20", so the item at index k shows k + 1.
            for (int i = 1; i < 21; i++)
            {
                comboBox2.Items.Add(i.ToString());
            }

            // Assumes the stored value lies in 1–20, the range the combo box holds; for example, 5
            // selects index 4.
            comboBox2.SelectedIndex = _x_x_xxxxx__x___xxx_x_x_ - 1;
            hBox2.PackStart(comboBox2);
            hBox2.PackStart(new _xxxx__xxx_xx_____xxx_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ÃòòÀÏÇè¤¤®¢¸\u0080¯\u009B\u0098mgh8HT\u007F]j5!(<$", "¹|É\u0090\u0005£p"))));
            vBox.PackStart(hBox2);
            vBox.PackStart(CreateSectionLabel(Decode("\u009C³±\u0081\u0088\u0086«ddnbx@o[X,(){\u0018\n\u0018\u0014\u001B\u000Bïâú", "ã3çÐ\t©L6a\u009A\u009EÞ")));
            var checkBox = CreateOptionCheckBox(Decode("§\u009EoorlMCAUO'-\u0014>?\t\u0003\u0014TÂàæúùðÃÝÌ§¯º¦", "Ç!»P§hÖ"), _xx_xx_x_x_xxx____x____);
            primaryOptionCheckBox = CreateOptionCheckBox(Decode("«ekkvhqO]YK#)\u00102\u0003\u0005\u001F\u0010PÕíáÿÏÜûÞÒ±¬º\u00AD\u0093", "%-XN`§C"), __x_x_____x_xx_xx_x_xxx_);
            var checkBox2 = CreateOptionCheckBox(Decode("§\u009EoorlMCAUO'-\u0014>?\t\u0003\u0014TËýâæÉÌÄÇÞ¨³½", "i\u0086\u000Cø3É\u0015ûßþS¬«"), _xxx_xx_x__x_xx_xxxx_xx);
            vBox.PackStart(checkBox);
            vBox.PackStart(primaryOptionCheckBox);
            vBox.PackStart(checkBox2);
            // Created after the other check boxes but before UpdateDependentOption first runs,
            // since that method needs it to exist.
            dependentOptionCheckBox = CreateOptionCheckBox(Decode("'\u001EîìóãÌÀÀÒÎ¤¬\u008B¿¼\u0088\u0084\u0095×Dplzh@NfQ/2)=(\u0010=\u0018\u000C\u0017ÉùüþÐùÑÅÛ«¸\u00A0", "(\u0090\u00874³ÅYAÚ¾"), _______x_xxx__xxxxx___);
            vBox.PackStart(dependentOptionCheckBox);
            vBox.PackStart(CreateSectionLabel(Decode("]ppFIEjZ*, >\u0006-\u0019\u0016\u0012êë½ÓÏËÃÃÙ¡", "£\nýb\u0081O\u0010")));
            var checkBox3 = CreateOptionCheckBox(Decode("", "z¦¬\r\u008C4+¼Ø§¯oÎúsV© "), ___x_xxx_x___x_x_____x_x);
            vBox.PackStart(checkBox3);
            var checkBox4 = CreateOptionCheckBox(Decode("", "±²uï\u009F3\u009F"), _xx____x_x_xxxx___x__xxx);
            vBox.PackStart(checkBox4);
            var checkBox5 = CreateOptionCheckBox(Decode("", "çÖ\u0087ý\u000C\u001B|ù\u0016"), __xxxxxxx_xx___xx___x_);
            vBox.PackStart(checkBox5);
            // Reads every control only when the callback runs, so edits made in the window reach
            // the static fields at that point; Close comes last, after the result label is stored.
            ___xxxxxx_x_xx_(delegate
            {
                __xx_xxx_____x_____xx__x = comboBox.SelectedIndex == 0;
                _xx_xx_x_x_xxx____x____ = checkBox.State == CheckBoxState.On;
                __x_x_____x_xx_xx_x_xxx_ = primaryOptionCheckBox.State == CheckBoxState.On;
                _xxx_xx_x__x_xx_xxxx_xx = checkBox2.State == CheckBoxState.On;
                // Turns the zero-based index back into the 1–20 value, inverting the seeding
                // above.
                _x_x_xxxxx__x___xxx_x_x_ = comboBox2.SelectedIndex + 1;
                // While the primary box is on, UpdateDependentOption has forced this box off, so
                // false is stored in that case.
                _______x_xxx__xxxxx___ = dependentOptionCheckBox.State == CheckBoxState.On;
                ___x_xxx_x___x_x_____x_x = checkBox3.State == CheckBoxState.On;
                _xx____x_x_xxxx___x__xxx = checkBox4.State == CheckBoxState.On;
                __xxxxxxx_xx___xx___x_ = checkBox5.State == CheckBoxState.On;
                // Stores the label of __x__xxx_x__xx__x_x___ as the result before closing, in the
                // same field that Choose sets in _x_x_xx__x__x_xx__x_x_x.
                _xx_x__x_x_xxxx__x_ = __x__xxx_x__xx__x_x___.Label;
                Close();
            });
            __x_xx__xxxx_x_xx();
            // Subscribed after the initial states are set and then called once directly, so a
            // primary box that opens checked already clears and disables the dependent box.
            primaryOptionCheckBox.Toggled += delegate
            {
                UpdateDependentOption();
            };
            UpdateDependentOption();
        }

        /// <summary>
        /// Checking the primary box clears the dependent box and greys it out; unchecking only
        /// re-enables it and leaves it off, so its earlier state is not restored.
        /// </summary>
        private void UpdateDependentOption()
        {
            if (primaryOptionCheckBox.State == CheckBoxState.On)
            {
                dependentOptionCheckBox.State = CheckBoxState.Off;
                dependentOptionCheckBox.Sensitive = false;
            }
            else
            {
                dependentOptionCheckBox.Sensitive = true;
            }
        }

        /// <summary>
        /// The text goes through GetText; every label gets a 15-unit top gap unless noTopMargin is
        /// set, and all are bold.
        /// </summary>
        private Xwt.Label CreateSectionLabel(string text, bool noTopMargin = false)
        {
            Xwt.Label label = new _xxxx__xxx_xx_____xxx_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(text));
            if (!noTopMargin)
            {
                label.MarginTop = 15.0;
            }

            label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            return label;
        }

        /// <summary>
        /// Each character is XORed with (c + 7·i) mod 255, where c is the sum of the key's first
        /// four characters cut to 16 bits. For key characters summing to 100, the masks are 100,
        /// 107 and so on, and at i = 30 the mask is (100 + 210) mod 255 = 55. The mask never
        /// exceeds 254, so only the low byte of each character changes, and applying it twice
        /// restores the input. The key needs at least four characters, and empty data yields an
        /// empty string.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = data.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((uint)array[i] ^ ((uint)c + (uint)i * 7u) % 255u);
            }

            return new string(array);
        }

        /// <summary>
        /// Returns a __x___x_x__xx__xxxx_x_x_ indented 20 units, labelled through GetText and
        /// checked when isChecked is true.
        /// </summary>
        private CheckBox CreateOptionCheckBox(string text, bool isChecked)
        {
            return new __x___x_x__xx__xxxx_x_x_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(text))
            {
                State = (isChecked ? CheckBoxState.On : CheckBoxState.Off),
                MarginLeft = 20.0
            };
        }
    }
}
