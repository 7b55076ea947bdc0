/*
 * Builds a parameterless confirmation window whose inherited control is enabled only while both
 * check boxes are On. BuildContent sets the title, width, message and both check boxes. The
 * constructor then attaches Toggled handlers, so each toggle reruns UpdateConfirmButton. All texts
 * are fetched with GetText from strings decoded by the local DecodeString.
 */
using _____xx_xx_x__x_x__xx._____x_xxx____x_xx___x;
using _____xx_xx_x__x_x__xx.______x_x_xxx______x__x;
using ___xxxx_x_xx_x_____x__x.___xx__xxx_x_x_x___x;
using ____xx_xxxxx_x_x_x___.______x_x__x___x_x__x_;
using Xwt;
using static WelreLio.___xx_x__xxxx_xxxxxxx_.___x_x_x____xxx__x___x_x;
using static WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _xxxxxxx____xxx__x____xx : ___xxxx_x_xx_x_____x__x
    {
        private CheckBox firstConfirmCheckBox;
        private CheckBox secondConfirmCheckBox;

        public _xxxxxxx____xxx__x____xx()
        {
            // Assigns both check box fields, so the subscriptions below would throw on null if
            // they were moved above it.
            BuildContent();

            firstConfirmCheckBox.Toggled += (sender, e) => { UpdateConfirmButton(); };
            secondConfirmCheckBox.Toggled += (sender, e) => { UpdateConfirmButton(); };
        }

        void UpdateConfirmButton()
        {
            // If either box is in any state other than On, the control is disabled, whatever order
            // the boxes were ticked in.
            __x_xx_xx_xx_xxx__xx__xx.Sensitive = firstConfirmCheckBox.State == CheckBoxState.On && secondConfirmCheckBox.State == CheckBoxState.On;
        }

        void BuildContent()
        {
            Title = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("uQ^*\"3u!\u0001\u0011\u0019\u0019àÎáûÈÆÜòÔ¶®±\u00AD\u008F\u0095\u0097º\u008Aay`pDB|P_,'<=1\u0002\u000C\0\u0012íç¾Ã÷ÑÀÖ", "Ik\u0011kØ;"), 0, false);
            Width = 350;

            __xx__xxx_x__x_xxx_xxxxx(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("\u00AD\u0083\u0089qc}4n^JDO-/7", ""), 0, false), new[] { _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("ThP_]Wn\u0004/;?\u0006\u0006", "|Iìc\u0086-\u009A"), 0, false) });

            VBox content = new VBox();
            Content = content;

            Label messageLabel = new ______x_x_xxx______x__x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("îØÙÓ©ªú\u0098\u008A\u0088\u009E\u0090\u009BD\u007FurLZt^L /'5\u0013\u0011 \0\u0018öùûýÅõËÖÓ®§´¶»\u0087\u0099\u009D\u0094m$FymHDZ\\", "\u000Fy\u00A0\u0081H7Ï\u001C$\u0003òðÀz7ñ\u00A0"), 0, false))
            {
                MarginBottom = 10,
                WidthRequest = 330,
                Wrap = WrapMode.Word
            };

            firstConfirmCheckBox = new _____x_xxx____x_xx___x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("sW$ <=O+\u0007\u0017\u0013ãîÐëÁÎÀÆøª¸´»«\u0089\u009F\u008D´uocjvBHf^!&=:;\u000B\u0008\u0012\u000Eèçá¸ÍËÄÀé¥µ¨º®\u008E\u008B\u009F\u009Be", "´\u0004Ê³¥Â\n"), 0, false)) { MarginLeft = 20 };
            secondConfirmCheckBox = new _____x_xxx____x_xx___x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("/\u001B\u0018ìèé»ßËËßßÚ\u0084¿µ²\u008C\u009A´\u009E\u008Ccn`tPP\u007FA[7>:>\u0004:\n\u0015\u0012éæ÷÷ÄÆÚÜÓ\u00ADä\u0081·¬\u0095\u0084\u0096\u0097fI~jmS]@R-'", "\u007FÂÁgy\u0096§¯\t´¶"), 0, false)) { MarginLeft = 20 };

            content.PackStart(messageLabel);
            // The second box is packed above the first, so the on-screen order is the reverse of
            // the field names. The enable rule checks both boxes, so the order does not matter to
            // it.
            content.PackStart(secondConfirmCheckBox);
            content.PackStart(firstConfirmCheckBox);

            // Runs once here because the Toggled handlers are not attached yet, setting the
            // enabled state from the boxes' initial state.
            UpdateConfirmButton();
        }

        /// <summary>
        /// Character i is XORed with (seed + i*7) % 255, where the seed is the char sum of key[0]
        /// to key[3]. With seed 300, index 1 uses 307 % 255 = 52. XOR is its own inverse, so the
        /// same key reverses an encoding. The key must have four or more characters.
        /// </summary>
        static string DecodeString(string value, string key)
        {
            char seed = (char)
            (key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)
                (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
