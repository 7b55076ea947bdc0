/*
 * Builds a confirmation window whose inherited control is enabled only while both of its check
 * boxes are On. The constructor stores the title and the extra-warning flag. BuildContent creates
 * the labels and check boxes and packs them into a vertical box. Only after that are Toggled
 * handlers attached, so each toggle reruns UpdateConfirmButton. The shown texts come from GetText,
 * applied to strings decoded by the local DecodeString.
 */
using _____xx_xx_x__x_x__xx._____x_xxx____x_xx___x;
using _____xx_xx_x__x_x__xx.______x_x_xxx______x__x;
using ___xxxx_x_xx_x_____x__x.___xx__xxx_x_x_x___x;
using ____xx_xxxxx_x_x_x___.______x_x__x___x_x__x_;
using Xwt;
using Xwt.Drawing;
using static WelreLio.___xx_x__xxxx_xxxxxxx_.___x_x_x____xxx__x___x_x;
using static WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _x_x__x_x_x_xxx____xx_ : ___xxxx_x_xx_x_____x__x
    {
        private CheckBox firstConfirmCheckBox;
        private CheckBox secondConfirmCheckBox;
        private string dialogTitle;
        /// <summary>
        /// When true, BuildContent adds a second wrapped label between the message and the check
        /// boxes.
        /// </summary>
        private bool showExtraWarning;

        public _x_x__x_x_x_xxx____xx_(string title, bool extraWarning)
        {
            dialogTitle = title;
            showExtraWarning = extraWarning;
            // This must run before the handlers below, because the check box fields are only
            // assigned inside BuildContent and subscribing first would dereference null.
            BuildContent();
            firstConfirmCheckBox.Toggled += (sender, e) => { UpdateConfirmButton(); };
            secondConfirmCheckBox.Toggled += (sender, e) => { UpdateConfirmButton(); };
        }

        void UpdateConfirmButton()
        {
            // Both states must be exactly On, so any other state on either box leaves the control
            // disabled.
            __x_xx_xx_xx_xxx__xx__xx.Sensitive = firstConfirmCheckBox.State == CheckBoxState.On && secondConfirmCheckBox.State == CheckBoxState.On;
        }

        void BuildContent()
        {
            Title = dialogTitle;

            Width = 350;

            __xx__xxx_x__x_xxx_xxxxx(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "\u0015óÑÉ¯#\u000B"), 0, false), new[] { _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "àÕæ\u0087ý\u009F@¨"), 0, false) });

            VBox content = new VBox();
            Content = content;

            Label messageLabel = new ______x_x_xxx______x__x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("Ó÷ÄÀÜÝï\u0089¼¥´\u0083\u0085°\u008B`aaQhMO\u001Ct%4=4;\u0006", ""), 0, false))
            {
                MarginBottom = 10,
                WidthRequest = 330,
                Wrap = WrapMode.Word
            };

            // It stays null when the flag is false, and the null check before packing keeps it out
            // of the layout.
            Label extraLabel = null;
            if (showExtraWarning)
            {
                extraLabel = new ______x_x_xxx______x__x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("dNOYS$d\u0010+,\u000F\n\u001A9ðèùùÙÐÅ×\u0094\u0093\u00AD¢¹©\u0081¼\u009B\u0095mZj{|ME", "Ög°1î\u00A0íÉüb&"), 0, false))
                {
                    MarginBottom = 10,
                    WidthRequest = 330,
                    Wrap = WrapMode.Word
                };
            }

            firstConfirmCheckBox = new _____x_xxx____x_xx___x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("ÿ«¨¼¸¹Ë\u00AD\u0080\u0089kn~UlDE]}4!+x\u0014,\n\u0004\u001CÁÅïö÷ÖÚ", "´\u0014=µ^pÙ"), 0, false)) { MarginLeft = 20 };
            secondConfirmCheckBox = new _____x_xxx____x_xx___x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("$\u000E\u000F\u0019\u0013ä¤ÕýóÃÙÑù°¨¹¹ð±\u0084\u009A\u0089Ah~yqQnVo/, 88", ""), 0, false)) { MarginLeft = 20 };

            content.PackStart(messageLabel);
            if (extraLabel != null)
            {
                content.PackStart(extraLabel);
            }
            content.PackStart(firstConfirmCheckBox);
            content.PackStart(secondConfirmCheckBox);

            // The initial enabled state is set here because the Toggled handlers are not attached
            // yet, so nothing else would set it before the first toggle.
            UpdateConfirmButton();
        }

        /// <summary>
        /// Reverses a per-character XOR. The seed is the sum of the first four key characters, cut
        /// to 16 bits by the char cast. Character i is XORed with (seed + 7i) mod 255, since %
        /// binds tighter than ^. For a seed of 100, index 2 uses 114. The key must have at least
        /// four characters.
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
