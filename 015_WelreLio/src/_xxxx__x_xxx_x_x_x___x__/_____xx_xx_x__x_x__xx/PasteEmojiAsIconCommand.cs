/*
 * Renders emoji text from the clipboard as a square image and sets that image as a thought's icon,
 * on platforms other than Windows. CanExecute accepts a selected thought of one of three kinds
 * only when the clipboard holds text that IsEmoji accepts, and IsVisible mirrors it. OnExecute
 * trims the clipboard text and passes it, with the selected thought's Id, to PasteEmoji.
 * PasteEmoji draws the text with colours and a font from the _x__x__x__xx_____xx settings when
 * these are present. The resulting file goes to the active __x_xx_xx_x____x___x__x object or,
 * without one, to the thought by Id.
 */
using System;
using System.IO;
using WelreLio._____x__x__x__xxx_______;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Icon.PasteEmojiAsIcon")]
    public class PasteEmojiAsIconCommand : ____xx___x__x__xxxxxxx__
    {
        /// <summary>
        /// Width and height in pixels of the rendered image. It is passed for both, so the output
        /// is 256 by 256.
        /// </summary>
        public const int ImageSize = 256;

        private bool IsEmojiCode(string text)
        {
            return WelreLio._xx_x___xx___xxx______x_.______xxxx_xxxxxxxxxx_x._x_xx____xxxxxxxxx_xx___._x_xx_x___xxxxxxxxxx_xx(
                text, true);
        }

        /// <summary>
        /// Rejects null and judges the trimmed text. A result of exactly four characters is decided
        /// by the code check alone; for example, " abcd " trims to "abcd" and goes there. Any other
        /// length must get a result above zero from the other call.
        /// </summary>
        public bool IsEmoji(string text)
        {
            if (text == null)
            {
                return false;
            }

            text = text.Trim();
            if (text.Length == 4)
            {
                return IsEmojiCode(text);
            }

            return WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___._xxx__x__x_xxxxxx_x_x___(text) >
                   0L;
        }

        public void PasteEmoji(Guid thoughtId, string emoji)
        {
            // Defaults, kept when the settings chain below is incomplete.
            WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ backgroundColor =
                WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_._x___x__xx___xx_________;
            WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ foregroundColor =
                WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_.__xx_xx_x___x__x___x__;

            string fontName = Decode("", "");
            var brain = ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx;

            // Colours and font are replaced only when every link of the chain is non-null, so a
            // partial setup keeps all three defaults.
            if (brain != null && brain._xx___x____xxx_xxx__x != null && brain._xx___x____xxx_xxx__x._x___x_x_xx___x_x___x != null)
            {
                backgroundColor = brain._xx___x____xxx_xxx__x._x___x_x_xx___x_x___x.__xx_xx_x__x_xxxx_x__x_x;
                foregroundColor = brain._xx___x____xxx_xxx__x._x___x_x_xx___x_x___x._xxx_x_xxxxx__x_x__x_xxx;
                fontName = brain._xx___x____xxx_xxx__x.__x_x_xxxxx_x_xxx____x_x;
            }

            var graphicsId = _x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<
                                 WelreLio._x__xx________xx___x___x.IGraphicsManager>().
                             _x_xx_xxxxx___xxx_x_x();
            var converter = _x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<
                                WelreLio.__x_______xx__xxxxx____x._x__x_xxx__xxxxx_>();
            // Text that the code check accepts is drawn in a fixed colour instead of
            // foregroundColor. Any other text uses foregroundColor.
            var isEmojiCode = IsEmojiCode(emoji);
            string imagePath =
                converter._____xxxx__x_x__x_x___xx(
                    new WelreLio._xx_x_____x___x._x_xx_x___x_x_xx_x___(emoji, backgroundColor,
                                                                       isEmojiCode
                                                                           ? WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_.__xxx_x_xxx__x_x_x_x____
                                                                           : foregroundColor,
                                                                       fontName, graphicsId),
                    Decode("v/\u0008\n", "Q¨¤¹k7\u0019se¤"), ImageSize, ImageSize);
            // If the converter produced no file, the method ends without a message and nothing
            // changes.
            if (File.Exists(imagePath))
            {
                if (__x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_ != null)
                {
                    __x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_._x_x_xx__x_____xxxx_xx_(imagePath);
                    return;
                }

                ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx_x_xxxx_xx__xx_x___xx(thoughtId, imagePath);
            }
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
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] =
                    (char) (chars[index] ^ (seed + index * 7) %
                            255);
            }

            return new string(chars);
        }

        protected override void OnExecute(___________x_xxxxx_xx_x parameter)
        {
            // The text is trimmed before PasteEmoji, so the code check there judges the same
            // string that IsEmoji judged during CanExecute, as long as the clipboard is unchanged.
            var text = Clipboard.GetText();
            text = text.Trim();
            PasteEmoji(
                ____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__.Id, text);
        }

        public override bool IsVisible(___________x_xxxxx_xx_x parameter)
        {
            return CanExecute(parameter);
        }

        /// <summary>
        /// This flag and the next two are true only on Mac, so the command is shown only there.
        /// </summary>
        public override bool ___xxxxxxx__x__xxxx__xxx => WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac;

        public override bool _____x_x_____x_x____xx__ => WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac;

        public override bool ShowInMenu => WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac;

        /// <summary>
        /// Windows is rejected before anything else. The first context flag, the three kinds and
        /// the second flag follow, and the clipboard content is checked last.
        /// </summary>
        public override bool CanExecute(___________x_xxxxx_xx_x parameter)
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
            if ((kind != __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.__xxxxx_xx_xx_xx_x_x_x__
                 && kind != __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._x_xxxx_x_x_x_x___x__
                 && kind != __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._xxx_x__xxx_xx____x__)
                || !____xx___x__x__xxxxxxx__.__x__x_xx_x_x_xx__x__xx)
            {
                return false;
            }

            // Only text data counts. With any other clipboard content the command stays disabled.
            if (Clipboard.ContainsData(TransferDataType.Text))
            {
                string text = Clipboard.GetText();
                return IsEmoji(text);
            }

            return false;
        }
    }
}
