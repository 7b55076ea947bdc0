/*
 * Renders emoji or emoji-bearing text from the clipboard into a square image and sets it as the
 * current item's icon. The check rejects Windows and requires the current attachment to be of kind
 * Item, Relation or Clickable with both base-class flags set. It then tests the clipboard text
 * with ContainsEmoji. Execution trims the clipboard text and passes it with the current id to
 * PasteEmoji, which picks styles, renders the image at IconSize by IconSize, and applies the file
 * only if one was written.
 */
using System;
using System.IO;
using Ixlerio;
using WelreLio.___x_xx__xx_xxxx__xxxx;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio.__xxx__x______xx_xx_xx_x;
using WelreLio.__xxx______xx__xxxx_x___;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
    [_x_xx_xxx____x__xxxx_xxx("Icon.PasteEmojiAsIcon")]
    public class PasteEmojiAsIconCommand : _______xxxx____x_xxx____
    {
        /// <summary>
        /// Passed to the renderer as both width and height, so the rendered icon is square.
        /// </summary>
        public const int IconSize = 256;

        /// <summary>
        /// Delegates to a library test with true as its second argument; that test alone decides
        /// the four-character case in ContainsEmoji.
        /// </summary>
        private bool IsEmoji(string text)
        {
            return
                WelreLio
                .____x_x_xxx___x_x__xx___
                    ._xxxx__x__xx__xxxx_x____.
                    ___xxxx_xx___xx_x_x___x
                .__x_xx_x_x________xxxx(
                    text, true);
        }

        /// <summary>
        /// Null is rejected at once. After trimming, a string of exactly four characters goes
        /// through IsEmoji only, and any other length counts as containing emoji when the counting
        /// helper returns more than zero. For example, "  ab  " trims to "ab", which has length 2,
        /// so the counter decides.
        /// </summary>
        public bool ContainsEmoji(string text)
        {
            if (text == null)
                return false;
            text = text.Trim();
            if (text.Length == 4)
                return IsEmoji(text);
            return
                WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__
                    ._x_x_xxx__x__xxxx_x_xx_x(
                        text) > 0;
        }

        public void PasteEmoji(Guid itemId, string text)
        {
            // Defaults come from static members plus an empty style name; they are replaced only
            // when the service and both of its nested objects are non-null.
            ____x_x____xxxxxx_xx___ primaryStyle = ____x_x____xxxxxx_xx___._xxxx____xxxxxx_xxxxxxxx;
            ____x_x____xxxxxx_xx___ textStyle = ____x_x____xxxxxx_xx___.__xx_x____xx__x_x_xxx__x;
            string styleName = "";
            WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx brain = _______xxxx____x_xxx____._xx__x___xxxx_xx___x;
            if (brain != null && brain._xxxxx__xxx______xx____x != null &&
                brain._xxxxx__xxx______xx____x._x_x__xx___xxxxx_xx__ != null)
            {
                primaryStyle =
                    brain._xxxxx__xxx______xx____x._x_x__xx___xxxxx_xx__.______x__x_x_x_xxx_;
                textStyle = brain._xxxxx__xxx______xx____x._x_x__xx___xxxxx_xx__
                    .__x__x__xxx__x___x_xx_;
                styleName = brain._xxxxx__xxx______xx____x.___xx__xxx_x_xxx__xx_xx;
            }
            // The graphics resource and the renderer are both fetched through a generic lookup by
            // type.
            __________x___xx___xxxxx graphicsResource = ___xx__xx__xx___xxx_x_x.__xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<__xxx__x______xx_xx_xx_x.IGraphicsManager>()._x_x__x_x__x_x_xxx___();
            WelreLio.__xxx______xx__xxxx_x___._x_x__xx_xx___x_x___xx_ renderer = ___xx__xx__xx___xxx_x_x.__xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<WelreLio.__xxx______xx__xxxx_x___._x_x__xx_xx___x_x___xx_>();
            // For text that IsEmoji accepts, a fixed static style replaces the text style in the
            // second slot; the primary style is used either way.
            bool isEmoji = IsEmoji(
                text);
            // The renderer receives the combined style object, a decoded string and the size
            // twice, and returns the path it produced.
            string iconPath =
                renderer.___x_x____x_x__xx__x_xxx(
                    new WelreLio._x_____x_xxxxxx__xx___x._xx_x___xx_xx_x___xxxx_(text,
                                                                                          primaryStyle,
                                                                                          isEmoji
                                                                                              ? ____x_x____xxxxxx_xx___
                                                                                                    ._x_x_xx_xxx__xx_x_____x
                                                                                              : textStyle,
                                                                                          styleName,
                                                                                          graphicsResource),
                    Decode("ï¸¡±", "\u000F\u001Cñ¤$"),
                    IconSize,
                    IconSize
                    );
            // The icon is applied only when a file exists at the returned path; otherwise the call
            // ends with no change.
            if (File.Exists(iconPath))
            {
                if (___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x != null)
                    ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x.______xx_x__xx_x__x_x_x(iconPath);
                else
                    _______xxxx____x_xxx____._xx__x___xxxx_xx___x.___xxx_xx_xxx__xx__xx___(itemId,
                                                                                            iconPath);
            }
        }

        protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x target)
        {
            // The text is trimmed before PasteEmoji, while the check passes untrimmed text to
            // ContainsEmoji, which trims it itself.
            string text = Xwt.Clipboard.GetText();
            text = text.Trim();
            PasteEmoji(_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx.Id, text);
        }

        /// <summary>
        /// This is the same transform as in the other commands: the first four key characters are
        /// summed into a seed, and character i is XORed with (seed + 7 * i) % 255.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The command is enabled exactly when the check passes.
        /// </summary>
        public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x target)
        {
            return ___x_x_x_xxx_xx_x_x__xx_(target);
        }

        /// <summary>
        /// This override and the two that follow return true on macOS and false elsewhere.
        /// </summary>
        public override bool _x_x_xxxxxxxxxxx___x_x_x
        {
            get { return WelreLio.Common.ClientInfo.IsMacOS; }
        }

        public override bool _x_xx__xxxxxxxxx_x_x__x
        {
            get { return WelreLio.Common.ClientInfo.IsMacOS; }
        }

        public override bool _x_xx___xxx__xx_x__xxxx_
        {
            get { return WelreLio.Common.ClientInfo.IsMacOS; }
        }

        /// <summary>
        /// Determines whether this instance can handle the action on mentioned target
        /// </summary>
        public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x target)
        {
            // Windows is refused before anything else, so the clipboard is never read there.
            if (WelreLio.Common.ClientInfo.IsWindows)
                return false;
            if (
                !_______xxxx____x_xxx____.___x_x_x_xxxxxx__xxxx__
                ||
                (((__x_x__xx_x__xxx_x_x____)_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx).Kind !=
                EAttachmentKind.Item
                 && ((__x_x__xx_x__xxx_x_x____)_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx).Kind !=
                EAttachmentKind.Relation
                 && ((__x_x__xx_x__xxx_x_x____)_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx).Kind !=
                EAttachmentKind.Clickable)
                || !_______xxxx____x_xxx____._x__x__xx_xxxxx__xx_)
                return false;
            // Only text data is considered, so an image on the clipboard alone does not enable
            // this command.
            if (Xwt.Clipboard.ContainsData(TransferDataType.Text))
            {
                string text = Xwt.Clipboard.GetText();
                return ContainsEmoji(text);
            }
            return false;
        }
    }
}
