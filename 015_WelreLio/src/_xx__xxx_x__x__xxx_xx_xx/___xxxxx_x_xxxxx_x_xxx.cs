/*
 * Builds an options dialog whose controls start from the public static fields at the end of the
 * class and write their values back into them. BuildLayout stacks a mode combo, a count row with a
 * 1 to 20 combo, and six checkboxes under three bold headers, each text passing through
 * DecodeString and then GetText. The action handed to _x___x_xxx__x_x_xx___ copies every control's
 * value into those fields, stores __xx_xxxx__xx__x_xx_xx_x.Label and closes.
 * UpdateDependentCheckBox keeps dependentCheckBox tied to exclusiveCheckBox.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class ___xxxxx_x_xxxxx_x_xxx : _xxx_xxx____xxx_x_xxx_xx
    {
        /// <summary>
        /// These two are fields, unlike the other checkboxes, because the Toggled handler calls
        /// UpdateDependentCheckBox after BuildLayout has returned.
        /// </summary>
        Xwt.CheckBox exclusiveCheckBox;
        Xwt.CheckBox dependentCheckBox;

        public ___xxxxx_x_xxxxx_x_xxx(__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ context)
        {
            BuildLayout();
        }

        void BuildLayout()
        {
            Title = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("¢\u009DlbmaNFFPLZ\"\t=:\u000E\u0006\u0017Y*ìøÿÿ", ""));
            Width = 280;

            var layout = new Xwt.VBox();
            Content = layout;

            layout.PackStart(CreateHeader(DecodeString("Wn~|CS|PP\">4<\u001B\u000F\u000C\u0018\u0014å§ÂòòÄØÖÞ\u0095\u00A0\u00A0£º\u008C\u009F\u0081", "ôX\u0099\u001DµçÌÇ¡ñáÅ\u0094ç\u000B"), true));

            var modeComboBox = new _x_x_xxxx___xxx__x_xxxx();
            modeComboBox.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "\u0095ûx¬òÈ7[@þ")));
            modeComboBox.Items.Add(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "")));
            // The mode flag maps true to item 0 and false to item 1, and the saving action
            // reverses this with SelectedIndex == 0.
            modeComboBox.SelectedIndex = ___xx___xxxxxx__x__x___x ? 0 : 1;
            layout.PackStart(modeComboBox);

            var countRow = new Xwt.HBox();
            countRow.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "\u009C¿¿\u009C³"))));

            var countComboBox = new _x_x_xxxx___xxx__x_xxxx();
            // Items are the strings "1" through "20", so an item's index is its count minus one.
            for (int count = 1; count < 21; count++)
            {
                countComboBox.Items.Add(count.ToString());
            }
            // The stored count is 1-based: a stored 5 selects index 4, which shows "5".
            countComboBox.SelectedIndex = ____x__xxxxx_xxx_x_x__x - 1;
            countRow.PackStart(countComboBox);

            countRow.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("Ø÷õÅÄÚçÙ¯«¥½»¢\u0084\u0095\u0097lm?MorBgN$/9/", "Qç¤\u00AD¦Þïø\u0016\u0082ÅîÈ"))));
            layout.PackStart(countRow);

            layout.PackStart(CreateHeader(DecodeString("[jzxG_`\\,&:08'\u0003\u0010\u0014\u0010á£ÐòÐÌÓÃ×ª¢", "ÄM\u0085p¬Ø"), false));

            var firstOptionCheckBox = CreateCheckBox(DecodeString("", "º!fu\u0098+KÚÈ×¥"), _x_____xxx__xx__xxx__xx_);
            exclusiveCheckBox = CreateCheckBox(DecodeString("9\u0014\u0014\u001AåùÆþÎÈÄÒÚ\u0081¥²¶\u008E\u008FÁ¦\u009Cwi}nu@@CZ,?!", "Q¹<#EM"), ___xxxx__xx__x_x__x___x);
            var thirdOptionCheckBox = CreateCheckBox(DecodeString("", ""), _xxx_xxx___x___x_xxxxxx_);

            layout.PackStart(firstOptionCheckBox);
            layout.PackStart(exclusiveCheckBox);
            layout.PackStart(thirdOptionCheckBox);

            dependentCheckBox = CreateCheckBox(DecodeString("\u001B*:8\u0007\u001F \u001CìæúðøçÃÐÔÐ¡ã\u0091£\u0081\u0085\u0085\u0093\u009BRe{nEADDi,8;\u0015\u0015\0\n\u0004-åù÷÷ÔÔ", "Ò¸×äf}1&°æ"), __xxxxxx__x_xxx_x_xxx_);
            layout.PackStart(dependentCheckBox);

            layout.PackStart(CreateHeader(DecodeString("vI__\"<\u001D31\u0005\u001F\u0017\u001DÄîïùóÄ\u0084øÖÜª¸°¾", "\u0096°lq\u0007"), false));

            var fourthOptionCheckBox = CreateCheckBox(DecodeString("", "*\u009BòjÆ\u0093U"), __xx_xx_x__xxxx___xx_x__);
            layout.PackStart(fourthOptionCheckBox);
            var fifthOptionCheckBox = CreateCheckBox(DecodeString("ê¥««¶¨±\u008F\u009D\u0099tbjQuBF^_\u0011\u00124$>\u0011", "^¦èË¯\u008FªSí\u0082"), _xxx__x_x_____x___x_x);
            layout.PackStart(fifthOptionCheckBox);
            var sixthOptionCheckBox = CreateCheckBox(DecodeString("", "ÉÕê\u0011\u00ADÈ¹"), _xx_xxxxxx_xxx__x__x__);
            layout.PackStart(sixthOptionCheckBox);

            // The static fields change only when this action runs, so they keep their earlier
            // values until then. The count goes back as index + 1.
            _x___x_xxx__x_x_xx___(() =>
            {
                ___xx___xxxxxx__x__x___x = modeComboBox.SelectedIndex == 0;
                _x_____xxx__xx__xxx__xx_ = firstOptionCheckBox.State == Xwt.CheckBoxState.On;
                ___xxxx__xx__x_x__x___x = exclusiveCheckBox.State == Xwt.CheckBoxState.On;
                _xxx_xxx___x___x_xxxxxx_ = thirdOptionCheckBox.State == Xwt.CheckBoxState.On;
                ____x__xxxxx_xxx_x_x__x = countComboBox.SelectedIndex + 1;
                __xxxxxx__x_xxx_x_xxx_ = dependentCheckBox.State == Xwt.CheckBoxState.On;
                __xx_xx_x__xxxx___xx_x__ = fourthOptionCheckBox.State == Xwt.CheckBoxState.On;
                _xxx__x_x_____x___x_x = fifthOptionCheckBox.State == Xwt.CheckBoxState.On;
                _xx_xxxxxx_xxx__x__x__ = sixthOptionCheckBox.State == Xwt.CheckBoxState.On;
                __x__xx_xxxxx____xxx__x_ = __xx_xxxx__xx__x_xx_xx_x.Label;
                Close();
            });
            __xxx______xxxx_xxxx____();
            // The handler runs on every toggle, so the dependent box follows the exclusive box
            // while the dialog is open.
            exclusiveCheckBox.Toggled += (ss, ee) =>
            {
                this.UpdateDependentCheckBox();
            };

            // The handler was attached after CreateCheckBox set the initial State, so it saw no
            // event for that state. Without this call, a dialog that opens with the exclusive
            // option on would leave the dependent box enabled.
            this.UpdateDependentCheckBox();
        }

        /// <summary>
        /// Turning the exclusive box on forces the dependent box off and disables it. Turning it
        /// off again only re-enables the box, so the earlier choice is not restored.
        /// </summary>
        void UpdateDependentCheckBox()
        {
            if (exclusiveCheckBox.State == Xwt.CheckBoxState.On)
            {
                dependentCheckBox.State = Xwt.CheckBoxState.Off;
                dependentCheckBox.Sensitive = false;
            }
            else
            {
                dependentCheckBox.Sensitive = true;
            }
        }

        Xwt.Label CreateHeader(string text, bool isFirst = false)
        {
            var label = new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(text));
            // Only the header passed isFirst sits flush at the top. Every later one gets a 15-unit
            // gap that separates the groups.
            if (!isFirst)
            {
                label.MarginTop = 15;
            }
            label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            return label;
        }

        /// <summary>
        /// The checked state comes from the caller's static field, and the 20-unit left margin
        /// indents each box under its header.
        /// </summary>
        Xwt.CheckBox CreateCheckBox(string text, bool isChecked)
        {
            Xwt.CheckBox checkBox = new ____xx_x_x_xx___xx_x_x_x(
                ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(text)
            )
            {
                State = isChecked ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off,
                MarginLeft = 20
            };
            return checkBox;
        }

        /// <summary>
        /// These fields are static, so the chosen options outlive the dialog and seed the next one.
        /// The initializers are the values used before the dialog first saves.
        /// </summary>
        public static bool _x_____xxx__xx__xxx__xx_ = true;
        public static bool ___xxxx__xx__x_x__x___x = false;
        public static bool _xxx_xxx___x___x_xxxxxx_ = false;
        public static bool __xx_xx_x__xxxx___xx_x__ = true;
        public static bool _xx_xxxxxx_xxx__x__x__ = false;
        public static bool _xxx__x_x_____x___x_x = false;
        public static bool __xxxxxx__x_xxx_x_xxx_ = false;
        /// <summary>
        /// This count is 1-based and lies within the 1 to 20 range that the count combo offers.
        /// </summary>
        public static int ____x__xxxxx_xxx_x_x__x = 1;
        public static bool ___xx___xxxxxx__x__x___x = true;

        /// <summary>
        /// The seed is the sum of the first four key chars, truncated to a char. Each char is XORed
        /// with (seed + index * 7) % 255, because % binds tighter than ^. For example, with seed
        /// 300, index 0 uses 45 and index 1 uses 52.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }
    }
}
