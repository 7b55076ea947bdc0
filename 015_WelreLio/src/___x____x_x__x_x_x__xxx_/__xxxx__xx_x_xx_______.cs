/*
 * Builds a dialog that shows a formatted message with the dialog location inserted into it, above
 * a check box whose state is written straight into a static setting each time it is toggled. The
 * constructor stores the location, builds the layout, and only then subscribes to the check box,
 * because the check box is created during layout. Every displayed string comes from DecodeString
 * and is then passed through GetText.
 */
using WelreLio.Client;
using WelreLio.__xxx_xx______xx_x_x;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
    public class __xxxx__xx_x_xx_______ : _x__xxxx__xx____x______x
    {
        private CheckBox optionCheckBox;
        private string location;

        public __xxxx__xx_x_xx_______(string dialogLocation) {
            location = dialogLocation;
            // BuildUI must run before the subscription below, because optionCheckBox is only
            // assigned inside BuildUI and would be null before it.
            BuildUI();
            optionCheckBox.Toggled += delegate {
                // Only CheckBoxState.On stores true; Off and any mixed state both store false.
                _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._xxx_x_xx___xx_xxx_x_x = optionCheckBox.State == CheckBoxState.On;
            };
        }

        private void BuildUI() {
            base.Title = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("",
                "ÈÆï\u0017|teÕ|ØA\u009CÛ\u0090"));
            base.Width = 350.0;
            _xx________xx____xxx___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                DecodeString(
                    "ôÈ°¿½·Î¨¥",
                    "|zúÄú¢i1\u000B¼~!L³í")));
            // The VBox stacks its children vertically in PackStart order, so the message label
            // sits above the check box.
            var hboxToAllowDialogButtonsToCorrectlyScale = new VBox();
            base.Content = hboxToAllowDialogButtonsToCorrectlyScale;
            // The location passed to the constructor fills the format placeholder of the decoded
            // and localized text.
            var messageLabel = new _x_x__xxxx_x_xx_xx_x____(string.Format(
                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                    DecodeString(
                        "(\u001A\u001Bíçè¸ÊÍÅÖÖ·´\u009D°½\u0091\u0089\u0099½ruag2vDPZS#\u0019;\r\u0007\u001B\u0019\u0011\u0007ÖéòèÂÀæØÙ¡³",
                        "04-_<:HN;më»ãÏïÃß~"), 1, false), location)) {
                MarginBottom = 10.0, WidthRequest = 400.0, Wrap = WrapMode.Word
            };
            // The assigned object must derive from CheckBox for the field assignment and the
            // Toggled subscription to compile.
            optionCheckBox = new _______xx_x____xx_xx__xx(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                DecodeString("ïìÓÌÀÇ·±¨¤²·«»´¬ÙÎÆÄ¸ÈÖ±Ëն¡¥¯",
                "óë^\u009C>ð"))) {MarginLeft = 20.0};
            hboxToAllowDialogButtonsToCorrectlyScale.PackStart(messageLabel);
            hboxToAllowDialogButtonsToCorrectlyScale.PackStart(optionCheckBox);
        }

        /// <summary>
        /// XORs each character with (s + 7·i) mod 255, where s is the sum of the first four key
        /// characters and i is the index; for example, with s = 300 and i = 2 the mask is 314 mod
        /// 255 = 59. The key needs at least four characters, or indexing throws.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char num = (char)((int)key[0] + (int)key[1] +
                (int)key[2] + (int)key[3]);
            var charArray = encoded.ToCharArray();
            for (int i = 0; i < (int)charArray.Length; i++)
                charArray[i] = (char)((int)charArray[i] ^ ((int)num + i * 7) % 255);
            return new string(charArray);
        }
    }
}
