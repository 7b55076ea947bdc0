/*
 * Checks that each attachment whose flag is set still has its file on disk, and reports the ones
 * that don't. One of two boolean properties on the attachment is chosen by a settings switch to
 * decide whether the check applies. The file path comes from a resolver that the factory builds
 * from a member of the context. When the file is missing, the method logs the attachment id and
 * the path, then passes the context's identifier, the brain id and the attachment id to the
 * reporter.
 */
using System;
using System.IO;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xx_xx_x__xx______x____x._x____xxxxxx____xxx___._x_xx___x_xxxx_xxx___xxx;

namespace WelreLio._xx_xx_x__xx______x____x._x____xxxxxx____xxx___._x_xx___x_xxxx_xxx___xxx
{
    internal sealed class ____x_xxxx___x____xxxxx : __xx______x___x__x__x_<_x__xx_x_x_x_xxx_x______>
    {
        public ____x_xxxx___x____xxxxx(IBrainFilePathResolverFactory filePathResolverFactory, _____xxxx_xxxx___x_x_x__ reporter, _____x_xxxx__xxxxx__x__x settings)
        {
            this._filePathResolverFactory = filePathResolverFactory;
            this._reporter = reporter;
            this._settings = settings;
        }

        /// <summary>
        /// Derives a single key character by adding the first four characters of the key, so the
        /// key must have at least four characters. Each text character is then XORed with a mask
        /// that grows by 7 per position. Because XOR undoes itself, applying the method twice with
        /// the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum is converted with an unchecked cast, so a total above 65535 wraps to its low
            // 16 bits.
            char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // The mask is (c + 7i) mod 255, so it always lies in 0–254 and only the low byte
                // changes. For example, with c = 300 and i = 2 the mask is 314 mod 255 = 59.
                array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
            }
            return new string(array);
        }

        public override void _xx____x_xxxx_xxxxx__x_(_xx__x__x_____xxx___x___ context, _x__xx_x_x_x_xxx_x______ attachment)
        {
            bool flag;
            // The settings switch decides which attachment property controls whether the file is
            // checked at all. Attachments with a false flag are skipped without touching the disk.
            if (this._settings._x_xxx___xx__xxx___)
            {
                flag = attachment.___x_x_xxxxxx_____x____;
            }
            else
            {
                flag = attachment._x__xxxxx___x_x__xxx_x;
            }
            if (flag)
            {
                string filePath = this._filePathResolverFactory._______xx__x__xxxx_x(context.__xx_xx_x_x_xxx_xx_x_x_x).__xx_xxxxx__xxxx________(attachment);
                // Only an attachment whose resolved path is absent is reported. An existing file
                // produces no log entry and no reporter call.
                if (!File.Exists(filePath))
                {
                    ____x_xxxx___x____xxxxx.Logger.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("z*&4x9\t\u001FT:öýñôöÈÉÝÎá", "°¹òÞw\u009A\u001D©Uq") + string.Format("{0}", attachment.Id) + Decode("ë¼¶\u0094Ç\u0088\u009A\u0089jo2xT\u0007BZ_\">871F", "\u0006²_³g0ëïaqT") + filePath, Array.Empty<object>()), 55);
                    this._reporter.___xx_xx__x__xxx__x__x_(context.__xx_xx_x_x_xxx_xx_x_x_x.__x_xx_x__xx__xxxxxx___x, attachment.BrainId, attachment.Id);
                }
            }
        }

        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

        private readonly _____xxxx_xxxx___x_x_x__ _reporter;

        private readonly _____x_xxxx__xxxxx__x__x _settings;

        /// <summary>
        /// Created once for the type, with a name produced by Decode when the class is initialized.
        /// </summary>
        private static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(Decode("·\u0082\u0094ºrfg{2`EC]\u0011\u0002, :+\u0007\u0004\u0012\u0019÷åçã\u008FüÎÅÖ·å\u009F°\u0093\u0094\u0087\u009B\u009BBb~|aSZT_+'46+\"\u000C\0\u001AËçäòù×ÅÇÃ\u0095©¼½", "7úy3EMÜÍ\b"));
    }
}
