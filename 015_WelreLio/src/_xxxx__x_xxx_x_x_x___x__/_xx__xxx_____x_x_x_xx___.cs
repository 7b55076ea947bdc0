/*
 * Builds a two-check-box confirmation window about a named item, with one of two text sets picked
 * by the firstVariant flag. The constructor stores the name and flag. BuildContent picks the
 * title, header and message through GetText, passing itemName as an argument to the title and
 * header texts. It then packs the header, the message and both check boxes in that order. Toggled
 * handlers attached afterwards keep the inherited control enabled only while both boxes are On.
 */
using _____xx_xx_x__x_x__xx._____x_xxx____x_xx___x;
using _____xx_xx_x__x_x__xx.______x_x_xxx______x__x;
using ___xxxx_x_xx_x_____x__x.___xx__xxx_x_x_x___x;
using ____xx_xxxxx_x_x_x___.______x_x__x___x_x__x_;
using _x___xx__x__xxxxx_x____x;
using ___x_____xxx_x____x_xx.______x_xxx___xx__xx;
using _x__xx__x_xx_xx_x_x__x.___x___x_x_xx__x;
using _x__xx__x_xx_xx_x_x__x._______x__xxx;
using Xwt;
using Xwt.Drawing;
using WelreLio._x_x_x___xxx_x_x_x________x;
using static WelreLio.___xx_x__xxxx_xxxxxxx_.___x_x_x____xxx__x___x_x;
using static WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x;
using Xwt.Backends;
using WelreLio.Core.UI;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _xx__xxx_____x_x_x_xx___ : ___xxxx_x_xx_x_____x__x
    {
        private CheckBox firstConfirmCheckBox;
        private CheckBox secondConfirmCheckBox;
        private string itemName;
        /// <summary>
        /// Chooses between the two title, header and message texts, while the check box texts do
        /// not depend on it.
        /// </summary>
        private bool useFirstVariant;

        public _xx__xxx_____x_x_x_xx___(string name, bool firstVariant)
        {
            itemName = name;
            useFirstVariant = firstVariant;

            // Creates the check boxes, so it has to come before the Toggled subscriptions below.
            BuildContent();

            firstConfirmCheckBox.Toggled += (sender, e) => { UpdateConfirmButton(); };
            secondConfirmCheckBox.Toggled += (sender, e) => { UpdateConfirmButton(); };
        }

        void UpdateConfirmButton()
        {
            __x_xx_xx_xx_xxx__xx__xx.Sensitive = firstConfirmCheckBox.State == CheckBoxState.On && secondConfirmCheckBox.State == CheckBoxState.On;
        }

        void BuildContent()
        {
            // Only the title and header take the name as a GetText argument, and the message uses
            // the (0, false) overload without it.
            Title = useFirstVariant?
                _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("ÑõÂÆÞß\u0091\u0082¨¸¾\u0096\u008C²\u0085\u009Foc:OK]\\Rl !<.\u0004", "ô\u0003«ñýæ\u0081h¹"), new[] { itemName }) : 
                _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("lFWQ+,|\u001D\u0005\u000B\u000B\u0001\u0019Áøðññ\u0088ùÝÏ®¬", "\u0088z¸lÐ\u009CbQ"), new[] { itemName });

            Width = 350;

            __xx__xxx_x__x_xxx_xxxxx(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("ÃýûâòÊ\u0085öÜ¬¢º°", "Z\u00A0$b\u0013&*·?ÌÙK\u0095\u0082."), 0, false), new[] { _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("JzbiKE\u001Cz!)-00", ""), 0, false) });

            VBox content = new VBox();
            Content = content;

            Label headerLabel = new ______x_x_xxx______x__x(useFirstVariant?
                _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("O{xLHI\u001Bx&&4,:$\u001F\u0015\u0012ì§ÇöìËÅÝÝ\u0093\u00AD¢¹©\u0081", ""), new[] { itemName }) :
                _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "äL¶×h\u0086Ð{\u0005X1\të"), new[] { itemName }))
            {
                // Margin sets all four sides, unlike the bottom-only margins on the other widgets,
                // so the header is padded above and at the sides too.
                Margin = 10,
                WidthRequest = 330,
                Wrap = WrapMode.Word,
                TextAlignment = Alignment.Center
            };

            // WithSize and WithWeight return new fonts, so the result is assigned back to apply
            // both size 14 and bold.
            headerLabel.Font = headerLabel.Font.WithSize(14).WithWeight(FontWeight.Bold);
            headerLabel.TextColor = GuiColors.___x__xx_x_x___x_xx__x__;

            Label messageLabel = new ______x_x_xxx______x__x(useFirstVariant?
                _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("MyvrJK\u001D~$$*\"8&\u0019\u0013\u0010î©ÍúòÅÃÃÕÞ²¤»µ²\u009B\u009F\u009A\u008Er_qvM]U", ";\u001A\u008C'S)Ò"), 0, false) :
                _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("ÝÉÆÂÚÛí\u008E´´º\u0092\u0088¶\u0089bc\u007F6\\ICRR0$1#7\n\u0002#\u0008îåÿâ", "\u001F\u0002Î©\u009EþÑÐ½þ·Lø"), 0, false))
            {
                MarginBottom = 10,
                WidthRequest = 330,
                Wrap = WrapMode.Word
            };

            firstConfirmCheckBox = new _____x_xxx____x_xx___x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false)) { MarginLeft = 20 };
            secondConfirmCheckBox = new _____x_xxx____x_xx___x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("åÁÎÚÒ£å\u0096¼\u008C\u0082\u009A\u0090¾vj{w\u000EsF\\O\0+?60\u0012/\u0011.ìíÿùû", "tfpV\u0088\u0087"), 0, false)) { MarginLeft = 20 };

            content.PackStart(headerLabel);
            content.PackStart(messageLabel);
            content.PackStart(firstConfirmCheckBox);
            content.PackStart(secondConfirmCheckBox);

            // Applies the starting enabled state before any handler exists to do so.
            UpdateConfirmButton();
        }

        /// <summary>
        /// Uses the same transform as the other dialogs. The seed is the char sum of key[0] to
        /// key[3], and each character i is XORed with (seed + 7i) % 255, so index 0 uses seed %
        /// 255. This private copy is separate, so a change here does not reach the other classes.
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
