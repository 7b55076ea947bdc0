/*
 * Sets the icon of the current Image, File or Page attachment from the clipboard, using either
 * image data or a file that the clipboard points to. The check accepts any clipboard image;
 * otherwise it accepts a clipboard file only when that file differs from the icon's current path.
 * TryGetClipboardImageFile serves both the check and execution. Execution repeats the check, then
 * writes image data to a file through a helper or takes the file path directly, and applies the
 * result through the held object when present or by id otherwise.
 */
using System;
using System.IO;
using System.Linq;
using Ixlerio;
using WelreLio.___x_xx__xx_xxxx__xxxx;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using Xwt;
using Image = Xwt.Drawing.Image;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
    [_x_xx_xxx____x__xxxx_xxx("Icon.PasteIconImage")]
    public class PasteIconImageCommand : _______xxxx____x_xxx____
    {
        /// <summary>
        /// Any attachment kind outside these three disables the command.
        /// </summary>
        private static readonly EAttachmentKind[] SupportedKinds =
            new[]
            {
                EAttachmentKind.Image,
                EAttachmentKind.File,
                EAttachmentKind.Page,
            };

        public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x target)
        {
            if (
                !_______xxxx____x_xxx____.___x_x_x_xxxxxx__xxxx__
                || !SupportedKinds.Contains(((__x_x__xx_x__xxx_x_x____)_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx).Kind)
                || !_______xxxx____x_xxx____._x__x__xx_xxxxx__xx_)
                return false;
            // Image data is accepted without any path comparison, so the same picture can be
            // pasted repeatedly.
            if (Xwt.Clipboard.ContainsData(TransferDataType.Image))
                return true;
            __x_x__xx_x__xxx_x_x____ icon;
            if (___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x != null)
                icon = ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x._x____x_x___x____xxx_x_;
            else
                icon = (__x_x__xx_x__xxx_x_x____) _______xxxx____x_xxx____._____x__xxxx___xx_xxxxx;
            // The icon source is the held object when one is set, and otherwise the current
            // attachment.
            string currentPath = icon.__xxxxx_x_xx_xxx___xx__._x__xxxxx__xxx_x__x__x_x;
            string clipboardPath;
            TryGetClipboardImageFile(out clipboardPath);
            // Refused when no usable file was found, or when the file equals the current icon
            // path.
            return clipboardPath != null && currentPath != clipboardPath;
        }

        public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x target)
        {
            return ___x_x_x_xxx_xx_x_x__xx_(target);
        }

        protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x target)
        {
            // The check runs again so that execution acts only on a clipboard state that still
            // passes it.
            if (!___x_x_x_xxx_xx_x_x__xx_(target))
                return;
            string iconPath = null;
            if (Xwt.Clipboard.ContainsData(TransferDataType.Image))
            {
                // The helper receives the clipboard image, a localized label and -1, and returns
                // the path it used.
                iconPath = _xx_xxx__x___x_x_____x._____x___xx__x____x_xx_(Xwt.Clipboard.GetImage(),
                                                                       global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                                                           Decode("êÝ×Ôªå\u0082¸\u0093\u0093\u008B\u0091µiju|nFCP", ""),
                                                                           0, false), -1);
            }
            else
            {
                string filePath;
                if (TryGetClipboardImageFile(out filePath))
                    iconPath = filePath;
            }
            // Nothing is applied when neither branch produced a path.
            if (iconPath == null)
                return;
            if (___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x != null)
                ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x.______xx_x__xx_x__x_x_x(iconPath);
            else
                _______xxxx____x_xxx____._xx__x___xxxx_xx___x.___xxx_xx_xxx__xx__xx___(
                    _______xxxx____x_xxx____._____x__xxxx___xx_xxxxx.Id, iconPath);

        }

        private bool TryGetClipboardImageFile(out string path)
        {
            if (Xwt.Clipboard.ContainsData(TransferDataType.Uri))
            {
                foreach (string file in ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x____x___x_xx_xxx__xxx() ?? new string[0])
                {
                    if (____xxxxx_xxx__xx___x_x_._xx_xx__x____x_x_____x__(file))
                    {
                        path = file;
                        return true;
                    }
                }
            }
            else if (Xwt.Clipboard.ContainsData(TransferDataType.Text))
            {
                string text = Xwt.Clipboard.GetText();
                if (string.IsNullOrEmpty(text))
                {
                    // Null or empty text ends the lookup at once.
                    path = null;
                    return false;
                }
                Uri uri;
                if (Uri.TryCreate(text, UriKind.Absolute, out uri) && uri.IsFile)
                {
                    string localPath = uri.LocalPath;
                    if (File.Exists(localPath)
                        && ____xxxxx_xxx__xx___x_x_._xx_xx__x____x_x_____x__(localPath))
                    {
                        path = localPath;
                        return true;
                    }
                }
            }
            // Reached when no branch found a match; path is set to null, which is what the check
            // tests.
            path = null;
            return false;
        }

        /// <summary>
        /// Same seed-and-XOR transform as in the other two commands.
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
    }
}
