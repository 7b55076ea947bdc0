/*
 * Sets a thought's icon from the clipboard, using either image data or a path to an image file.
 * CanExecute needs a selected thought of a supported kind and two context flags. It then accepts
 * image data outright, or a clipboard file that differs from the thought's current path. OnExecute
 * repeats that check, saves image data through TitleBarLayoutHelper or uses the file path as it
 * is, and hands the result to the active __x_xx_xx_x____x___x__x object or, without one, to the
 * selected thought by Id. TryGetClipboardImageFile is the file lookup that both methods share.
 */
using System;
using System.IO;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Icon.PasteIconImage")]
    public class PasteIconImageCommand : ____xx___x__x__xxxxxxx__
    {
        /// <summary>
        /// Thought kinds that may receive an icon from the clipboard.
        /// </summary>
        private static readonly __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__[] SupportedKinds = new __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__[]
        {
            __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.__xxxxx_xx_xx_xx_x_x_x__,
            __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._x_xxxx_x_x_x_x___x__,
            __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._xxx_x__xxx_xx____x__
        };

        public override bool CanExecute(___________x_xxxxx_xx_x parameter)
        {
            if (!____xx___x__x__xxxxxxx__.__x_xxx____xxxx_xx_xxx || !SupportedKinds.Contains(((__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__).Kind) ||
                !____xx___x__x__xxxxxxx__.__x__x_xx_x_x_xx__x__xx)
            {
                return false;
            }

            // Image data on its own enables the command, with no comparison against the current
            // icon.
            if (Clipboard.ContainsData(TransferDataType.Image))
            {
                return true;
            }

            // The compared thought comes from the active object when there is one, else from the
            // selection. The kind check above always uses the selection.
            var thought = __x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_ != null
                              ? __x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_._x__xx______xx___x_x_xx
                              : (__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__;
            string currentPath = thought.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_;
            TryGetClipboardImageFile(out var filePath);
            // A clipboard file that is already the current path disables the command, so pasting
            // the same file again is not offered.
            return filePath != null && currentPath != filePath;
        }

        public override bool IsVisible(___________x_xxxxx_xx_x parameter)
        {
            return CanExecute(parameter);
        }

        protected override void OnExecute(___________x_xxxxx_xx_x parameter)
        {
            // Checked again because the clipboard can change between the enable query and
            // execution.
            if (!CanExecute(parameter))
            {
                return;
            }

            string imagePath = null;
            if (Clipboard.ContainsData(TransferDataType.Image))
            {
                // Image data takes priority over a file reference. It is saved with a localized
                // name from Decode and -1 as the last argument, and a null result ends the command
                // below.
                imagePath =
                    TitleBarLayoutHelper.____x_x___x_xxxx_x___x__(
                        Clipboard.GetImage(),
                        __xx__x___x__x__x_x____x.GetText(Decode(")#0", "\u0087ùIÐ_\u001D "), 0, false),
                        -1);
            }
            else if (TryGetClipboardImageFile(out var filePath))
            {
                imagePath = filePath;
            }

            if (imagePath == null)
            {
                return;
            }

            if (__x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_ != null)
            {
                __x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_._x_x_xx__x_____xxxx_xx_(imagePath);
                return;
            }

            ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx_x_xxxx_xx__xx_x___xx(
                ____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__.Id, imagePath);
        }

        private bool TryGetClipboardImageFile(out string filePath)
        {
            if (Clipboard.ContainsData(TransferDataType.Uri))
            {
                foreach (var uri in _x_xx__xx__x_xxx___x_xx_.Platform._x_xxx_x_xxxxxxx_____xxx() ?? new string[0])
                {
                    if (_xx_x_x______x____xx__._x__xx_xxxxx__xxx_xxxx(uri))
                    {
                        filePath = uri;
                        return true;
                    }
                }
            }
            else if (Clipboard.ContainsData(TransferDataType.Text))
            {
                string text = Clipboard.GetText();

                if (string.IsNullOrEmpty(text))
                {
                    filePath = null;
                    return false;
                }

                if (Uri.TryCreate(text, UriKind.Absolute, out var fileUri) && fileUri.IsFile)
                {
                    string localPath = fileUri.LocalPath;

                    if (File.Exists(localPath) && _xx_x_x______x____xx__._x__xx_xxxxx__xxx_xxxx(localPath))
                    {
                        filePath = localPath;
                        return true;
                    }
                }
            }

            filePath = null;
            return false;
        }

        /// <summary>
        /// Applies the same character XOR as the other commands, with mask (seed + 7 × index) % 255
        /// and a seed equal to the char sum of the key's first four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char) (chars[index] ^
                                       (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
