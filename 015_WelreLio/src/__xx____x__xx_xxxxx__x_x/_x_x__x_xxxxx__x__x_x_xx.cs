/*
 * Shows a settings dialog whose controls start from public static fields and write their values
 * back to those same fields when its confirm callback runs, so choices carry over to the next
 * dialog. BuildContent stacks headings, two combo boxes and indented check boxes in one vertical
 * box. It then wires the confirm callback and the link between the exclusive and dependent check
 * boxes. Every visible string passes through Decode and then GetText before display.
 */
using Xwt;
using static WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class _x_x__x_xxxxx__x__x_x_xx : _____xxx_xxxxx___xx_xx_
    {
		/// <summary>
		/// Static defaults read when the dialog is built; within this class only the confirm
		/// callback overwrites them, so closing the dialog any other way leaves them as they were.
		/// </summary>
		public static bool _x____x_x_x_xxxxxxxx____ = true;
		public static bool _xxxx__xxxx_x_xxx_x_x_x = false;
		public static bool __x_x_____x____xx_xxx__x = false;
		public static bool __x_x_x_x____x_x_xx___ = true;
		public static bool _x__x_x_x______xxxxxx__x = false;
		public static bool _xx_xxxx_x_xx__xxx___x__ = false;
		public static bool __x_xxxxx_xxxxx___xxxxxx = false;
		/// <summary>
		/// Maps directly to an index of the count combo, so it must stay between 1 and 20 for the
		/// SelectedIndex assignment in BuildContent to be valid.
		/// </summary>
		public static int _x_x__xxxx__x___xx____xx = 1;
        public static bool ___x_xxx___xx_____xx___ = true;
        /// <summary>
        /// Kept as fields because the Toggled handler and UpdateDependentOption use them after
        /// BuildContent returns.
        /// </summary>
        private CheckBox exclusiveOption, dependentOption;

        public _x_x__x_xxxxx__x__x_x_xx(WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx ___x__x_x__xx_xx__xx__)
        {
            BuildContent();
        }

        private void BuildContent()
        {
            this.Title = GetText(Decode("$\u001BééðîóÍÃ×É¡¯\u0096°\u0081\u008B\u0081\u0092ÒPbfuE", ""), 0, false);
            this.Width = 280;

            var mainBox = new VBox();
            this.Content = mainBox;

            mainBox.PackStart(CreateHeading(Decode("ÃòòÀÏÇè¤¤®¢¸\u0080¯\u009B\u0098mgh8OAGSM%#\u001A=3\u0016\r\u0019\u000C\u000C", "MU\u001FÎ\u0096â"), true));

            ComboBox modeCombo = new ______xx_xx_x____x_x_xxx();
            modeCombo.Items.Add(GetText(Decode("d[))0.3\r\u0003\u0017\táïÖðÁËÁÒ\u0092\u0082®µ\u008C°µ\u0088\u0098\u009E`~xwq", ""), 0, false));
            modeCombo.Items.Add(GetText(Decode("ÍÀÀÖÙµ\u009Aªº¼\u0090\u008E\u0096½hicyz\nyWT/1+\u0013.\u000C\u0007\"\u001D\u0013ãîàòÍÇ", "mX)¯Zvê"), 0, false));
            // True selects the first mode item and false the second; the confirm callback reverses
            // this mapping with SelectedIndex == 0.
            modeCombo.SelectedIndex = ___x_xxx___xx_____xx___ ? 0 : 1;
            mainBox.PackStart(modeCombo);

            var countBox = new HBox();
            countBox.PackStart(new __xx____x__x_x_xx___x_(GetText(Decode("\n\u0005\u000B\u000B\u0016\u0008ÑïýùëÃÉðÒ£¥¿°ð°\u009C§\u0095R{uqw]", "\u0097¿Ü%Bv*"), 0, false)));
            ComboBox countCombo = new ______xx_xx_x____x_x_xxx();
            // Adds the items "1" through "20", so an item's index is always the count minus one.
            for (int i = 1; i < 21; i++)
            {
                countCombo.Items.Add(i.ToString());
            }
            // For example, a stored count of 5 selects index 4, which the confirm callback turns
            // back into 5.
            countCombo.SelectedIndex = _x_x__xxxx__x___xx____xx - 1;
            countBox.PackStart(countCombo);
            countBox.PackStart(new __xx____x__x_x_xx___x_(GetText(Decode("\u00069\u000F\u000F\u0012\u000C-ãáõïÇÍôÞß©£´ô´\u0098»\u0099®pjusY", ""), 0, false)));
            mainBox.PackStart(countBox);

            mainBox.PackStart(CreateHeading(Decode("", "WÕß¨¿òÛíL"), false));
            CheckBox generalOption = CreateCheckBox(Decode("JEKKVH\u0011/=9+\u0003\t0\u0012ãåÿð°æÄÚÖ¥\u009C§¹¨\u0083\u0083\u0086\u008A", "p{jÂ¡"), _x____x_x_x_xxxxxxxx____);
            exclusiveOption = CreateCheckBox(Decode("", ""), _xxxx__xxxx_x_xxx_x_x_x);
            CheckBox secondaryOption = CreateCheckBox(Decode("", "EU6JK|\u0095Y"), __x_x_____x____xx_xxx__x);
            mainBox.PackStart(generalOption);
            mainBox.PackStart(exclusiveOption);
            mainBox.PackStart(secondaryOption);

            dependentOption = CreateCheckBox(Decode(")ääêõéöÎÞØ´¢ª\u0091µ\u0082\u0086\u009E\u009F.BvvpVNTlW)833\u0016\u001A'\u001E\níÃçòÄÚÿ×Ï¡¥¦ª", "oNÌïèù\u0007"), __x_xxxxx_xxxxx___xxxxxx);
            mainBox.PackStart(dependentOption);

            mainBox.PackStart(CreateHeading(Decode("¶\u0089\u009F\u009Fa}BrrDXV^\u0005!.:2\u0003E;\u0017ãëûñù", "¤}Úè\u008F")));

            CheckBox extraOption = CreateCheckBox(Decode("¯agwzTuKY]7/5\u001C6\u0007\u0001\u001B\u001C¬Èóã÷ÓÉçÒ®½¨¾©", ""), __x_x_x_x____x_x_xx___);
            mainBox.PackStart(extraOption);

            CheckBox additionalOption = CreateCheckBox(Decode("/ææôûëôÈØÚ¶¬´\u0093·\u0084\u0080\u009C\u009D,]ig{V", "ê,.7öIåºCÒËR×"), _xx_xxxx_x_xx__xxx___x__);
            mainBox.PackStart(additionalOption);

            CheckBox lastOption = CreateCheckBox(Decode("%\u0018èîñíòÂÂÔÈ¦®\u0095±¾\u008A\u0082\u0093ÕWkvk", "!\u009D\u0010§ï"), _x__x_x_x______xxxxxx__x);
            mainBox.PackStart(lastOption);

            // The callback reads every control at the moment it runs, stores the primary button's
            // label as the result and closes; no static field changes before then.
            ____xxxx_____xx_xx__x__x(() =>
            {
                ___x_xxx___xx_____xx___ = modeCombo.SelectedIndex == 0;
                _x____x_x_x_xxxxxxxx____ = generalOption.State == CheckBoxState.On;
                _xxxx__xxxx_x_xxx_x_x_x = exclusiveOption.State == CheckBoxState.On;
                __x_x_____x____xx_xxx__x = secondaryOption.State == CheckBoxState.On;
                _x_x__xxxx__x___xx____xx = countCombo.SelectedIndex + 1;
                __x_xxxxx_xxxxx___xxxxxx = dependentOption.State == CheckBoxState.On;
                __x_x_x_x____x_x_xx___ = extraOption.State == CheckBoxState.On;
                _xx_xxxx_x_xx__xxx___x__ = additionalOption.State == CheckBoxState.On;
                _x__x_x_x______xxxxxx__x = lastOption.State == CheckBoxState.On;

                ___x_xxxxxxxxx_xx___xx = ______xxxxxxxx___xx___x.Label;
                this.Close();
            });

            __xx_______xx_xx__xx_x__();


            // Calling it once after subscribing matters because a stored exclusive value of true
            // would otherwise leave the dependent box enabled and possibly checked until the first
            // toggle.
            exclusiveOption.Toggled += (sender, e) =>
            {
                UpdateDependentOption();
            };
            UpdateDependentOption();
        }

        /// <summary>
        /// Turning the exclusive option on forces the dependent option off and disables it. Turning
        /// it off only re-enables the dependent option, so its earlier state is not restored.
        /// </summary>
        private void UpdateDependentOption()
        {
            if (exclusiveOption.State == CheckBoxState.On)
            {
                dependentOption.State = CheckBoxState.Off;
                dependentOption.Sensitive = false;
            }
            else
            {
                dependentOption.Sensitive = true;
            }
        }

        /// <summary>
        /// Every heading except one built with noTopMargin, such as the first, gets a top margin of
        /// 15 to separate sections, and every heading is bold.
        /// </summary>
        private Label CreateHeading(string text, bool noTopMargin = false)
        {
            var heading = new __xx____x__x_x_xx___x_(GetText(text, 0, false));
            if (!noTopMargin)
            {
                heading.MarginTop = 15;
            }
            heading.Font = heading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            return heading;
        }

        /// <summary>
        /// The left margin of 20 indents each check box under its heading.
        /// </summary>
        private CheckBox CreateCheckBox(string text, bool isChecked)
        {
            return new __xx_x_x__x__x_x___xxx_(GetText(text, 0, false))
            {
                State = isChecked ? CheckBoxState.On : CheckBoxState.Off,
                MarginLeft = 20
            };
        }

        /// <summary>
        /// Each character is XORed with a mask from the key. The seed is the sum of the key's first
        /// four characters, truncated to 16 bits by the char cast. The character at index i uses
        /// (seed + 7·i) % 255, so index 3 uses (seed + 21) % 255. Decoding the output again with
        /// the same key restores the input, because XOR with the same mask cancels out.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(
                key[0] + key[1] +
                key[2] + key[3]
                );

            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }
    }
}
