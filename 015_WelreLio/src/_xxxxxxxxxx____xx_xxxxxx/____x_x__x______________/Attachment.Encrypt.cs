/*
 * Registers the Attachment.Encrypt command. For each selected item whose computed value matches a
 * localized text, it passes the item's file, an output path with a fixed suffix appended, and two
 * values from a file object to a static call. The original file is then deleted if the output
 * exists, and a method on the shared context receives two members of the item.
 */
using System.IO;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio.____xx__x__x__x__x;
using WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________;
using Path = System.IO.Path;
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.Encrypt")]
    public class EncryptAttachmentCommand : _xxx___xx_x_xx_x__xx
    {
        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx args)
        {
            // Hidden when the first flag is off or the second flag is on; only the remaining
            // combination shows the command.
            if (!____x_x__xxx_x__xxxx___ || _x__x___x___xxxxx_x_x__x)
            {
                return false;
            }
            return true;
        }
        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx args)
        {
            if (_x__x___x___xxxxx_x_x__x || !_xxxx_x_x___x_xxx_xx___)
            {
                return false;
            }
            // Every selected item must have type 1 or 9; a single item of another type disables
            // the command.
            foreach (WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ item in _xx_x_xxxx___xxxx__xx__x)
            {
                if (item.__xxx_xxxxxx_x__x___xx_x.Type != (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_)1 && item.__xxx_xxxxxx_x__x___xx_x.Type != (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_)9)
                {
                    return false;
                }
            }
            // An empty selection passes the loop but fails here, as does any selection of two or
            // more items.
            return _xx_x_xxxx___xxxx__xx__x.Count == 1;
        }
        /// <summary>
        /// XOR transform: the key is the sum of the first four characters of keyText truncated to
        /// 16 bits, and character i is XORed with (key + 7i) mod 255, so a second pass restores the
        /// input.
        /// </summary>
        private static string DecodeString(string encoded, string keyText)
        {
            int key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (key + i * 7) % 255);
            }
            return new string(array);
        }

        protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx args)
        {
            foreach (WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ item in _xx_x_xxxx___xxxx__xx__x)
            {
                _x__xxxxx___xx__xx_xx_x attachmentFile = new _x__xxxxx___xx__xx_xx_x(item.__x____xxx___xxxxx_xx__x);
                // Items whose computed value differs from this text are skipped entirely, with no
                // context call.
                if (attachmentFile.__xxxxxxxx___xx__x_xxxxx(_xx__x_x__xxx__xxx_x_xxx._xx____xxx____xx_x__xx__) == WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", "iÛÞ:\u0096°\u008C"), 0, false))
                {
                    _xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx.___x___xxxx_____x__x();
                    // Appends the same suffix that DecryptPermanently strips by length, so path p
                    // becomes p plus the suffix.
                    string encryptedPath = item.__x____xxx___xxxxx_xx__x + WelreLio.____xx__x__x__x__x._x__xx____xxxxxxxxxx____._xx___x__xx___xx_x_x_;
                    _xx__xxxx___x___x__x_.__x_xxxx__xxx_xxx___xxxx(encryptedPath);
                    // The last argument is 1048576, which is 1024 × 1024.
                    WelreLio.____xx__x__x__x__x._x__xx____xxxxxxxxxx____._____x_x_xxx___x_xx__(item.__x____xxx___xxxxx_xx__x, encryptedPath, attachmentFile._xxxxxx__xx_x_xxx______, attachmentFile._xxxxx_xx______x_x____xx, 1048576);
                    // The original is deleted only if the output file exists, so a failed write
                    // leaves the source in place.
                    if (File.Exists(encryptedPath))
                    {
                        File.Delete(item.__x____xxx___xxxxx_xx__x);
                    }
                    ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___).___x_xxxx_____xx__x_x_x_(item.____x__xx_x___xx_xx__x_, item.__x_xx_xxx__x_xx____xx__);
                }
            }
        }
        /// <summary>
        /// Static logger whose name is produced by DecodeString when the type is initialized.
        /// </summary>
        private static readonly _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Log = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\:ïêãôòÇÙ\u009FûÐ¶´\u0095¯\u0096\u0088\u0093\u009F\u0093cc`OM`SXP\u0006#>7\0\u0006\u000B", "áI\u00AD))d"));
    }
}
