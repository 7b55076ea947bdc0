/*
 * Offers a command for thoughts of three kinds on platforms other than Windows. It calls a
 * platform method and, on the first run only, shows a message. IsVisible checks the platform, the
 * first context flag and the thought's kind, and CanExecute adds the second context flag.
 * OnExecute calls the platform method on every run, while _messageShown limits the message to the
 * first run of this instance.
 */
using WelreLio._____x__x__x__xxx_______;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Icon.SelectEmojiIcon")]
    public class SelectEmojiIconCommand : ____xx___x__x__xxxxxxx__
    {
        /// <summary>
        /// Set after the first message so that later runs skip it. Nothing resets it, so the
        /// message appears at most once per command instance.
        /// </summary>
        private bool _messageShown;

        public override bool CanExecute(___________x_xxxxx_xx_x parameter)
        {
            return IsVisible(parameter) && ____xx___x__x__xxxxxxx__.
                                                          __x__x_xx_x_x_xx__x__xx;
        }

        /// <summary>
        /// Uses the same XOR scheme as the other commands. Each character is XORed with (seed + 7 ×
        /// index) % 255, where seed is the char sum of the key's first four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int index = 0;
                 index < chars.Length;
                 index++)
            {
                chars[index] =
                    (char) (chars[index] ^ (seed + index * 7) %
                            255);
            }

            return new string(chars);
        }

        protected override void OnExecute(___________x_xxxxx_xx_x parameter)
        {
            // The platform call comes before the flag test, so it runs on every execution.
            _x_xx__xx__x_xxx___x_xx_.Platform.___x_x_x__x_x_x__x_xx_xx();
            if (_messageShown)
            {
                return;
            }

            // Shows two localized texts and a one-element array of localized texts, all looked up
            // from Decode results.
            _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(
                __xx__x___x__x__x_x____x.GetText(
                    Decode("Ìæ÷ñËÌ\u009Cð£¨\u00A0û\u0099\u009B\u009A\u009D\u0099iiKxsICuJP6", "ÆIÜ"), 0, false),
                __xx__x___x__x__x_x____x.GetText(
                    Decode(":? 5*²:;)<v9w?;8~>p<l.Ç®à¹§\u009A", "¤Q\u0086R)¢\u0086~@"), 1, false),
                new[]
                {
                    __xx__x___x__x__x_x____x.GetText(
                        Decode("&\u001E\u0006\rïé\u00A0Ú×", "³Ó2ªÌrSM²\u001BH5ë\u0087Õhý\u008F"), 0, false)
                });
            _messageShown = true;
        }

        /// <summary>
        /// Hidden on Windows, when the first context flag is false, or when the selected thought is
        /// not one of the three kinds.
        /// </summary>
        public override bool IsVisible(___________x_xxxxx_xx_x parameter)
        {
            if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
            {
                return false;
            }

            if (!____xx___x__x__xxxxxxx__.__x_xxx____xxxx_xx_xxx)
            {
                return false;
            }

            var kind = ((__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__).Kind;
            return kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.__xxxxx_xx_xx_xx_x_x_x__
                   || kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._x_xxxx_x_x_x_x___x__
                   || kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._xxx_x__xxx_xx____x__;
        }

        /// <summary>
        /// This flag and the next two are true only on Mac, so the command appears only there.
        /// </summary>
        public override bool ___xxxxxxx__x__xxxx__xxx => WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac;

        public override bool _____x_x_____x_x____xx__ => WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac;

        public override bool ShowInMenu => WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac;
    }
}
