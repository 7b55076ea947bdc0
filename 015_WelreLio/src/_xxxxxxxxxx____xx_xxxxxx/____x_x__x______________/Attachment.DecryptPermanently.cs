/*
 * Registers the Attachment.DecryptPermanently command. For each selected attachment, a static call
 * maps its file path to another path. The file at that path is copied to the item's path with a
 * fixed suffix removed, and the item's file is deleted. If a file already exists at the stripped
 * name, a message is shown instead. In both cases a method on the shared context then receives two
 * members of the item.
 */
using System.Collections.Generic;
using System.IO;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________;
using WelreLio.____xx__x__x__x__x;
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.DecryptPermanently")]
    public class DecryptAttachmentPermanentlyCommand : _xxx___xx_x_xx_x__xx
    {
        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx args) { return ____xxxx_xxx_xx__xx____x; }
        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx args) { return ____xxxx_xxx_xx__xx____x && _xxxx_x_x___x_xxx_xx___; }
        protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx args)
        {
            foreach (WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ item in _xx_x_xxxx___xxxx__xx__x)
            {
                string modifiedFilePath = _xx__xxxx___x___x__x_._____xxx____x_x__xx_(item._xxxxx_x______x_x_____xx);
                // A null result or an unchanged path means there is nothing to write back, so the
                // item is skipped and no context call is made.
                if (modifiedFilePath != null && modifiedFilePath != item._xxxxx_x______x_x_____xx)
                {
                    // Drops as many trailing characters as the suffix is long; a 20-character path
                    // with a 4-character suffix keeps its first 16. A path shorter than the suffix
                    // makes Remove throw.
                    string unencryptedFileName = item._xxxxx_x______x_x_____xx.Remove(item._xxxxx_x______x_x_____xx.Length - WelreLio.____xx__x__x__x__x._x__xx____xxxxxxxxxx____._xx___x__xx___xx_x_x_.Length);
                    if (File.Exists(unencryptedFileName))
                    {
                        __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("þß²»®±¸Ê¯\u0097\u009Asq\u007Fbx@m[U%\u0006\"'9\u0002\u000E\u0008=\u0007ïþàè", ""), 0, false), WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("\u009A»\u0096\u009F\u0092\u009Dg'Tr}WUCN$,\t?1\u0001*\u001E\u000BåæêìÙÛÃÂÌÌ", "\u00AD\u0091æ±ð"), 1, false));
                    }
                    else
                    {
                        // The copy runs before the delete, so a failed copy leaves the item's own
                        // file in place.
                        File.Copy(modifiedFilePath, unencryptedFileName);
                        File.Delete(item._xxxxx_x______x_x_____xx);
                    }
                    ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___).___x_xxxx_____xx__x_x_x_(item.____x__xx_x___xx_xx__x_, item.__x_xx_xxx__x_xx____xx__);
                }
            }
        }
        /// <summary>
        /// Per-character XOR. The key is the sum of the first four characters of keyText, truncated
        /// to 16 bits, and character i is XORed with (key + 7i) mod 255. Applying it twice with the
        /// same keyText returns the input, and keyText needs at least four characters.
        /// </summary>
        private static string DecodeString(string encoded, string keyText)
        {
            int key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // For key 300, index 0 uses mask 45 and index 1 uses 307 mod 255 = 52.
                array[i] = (char)((int)array[i] ^ (key + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
