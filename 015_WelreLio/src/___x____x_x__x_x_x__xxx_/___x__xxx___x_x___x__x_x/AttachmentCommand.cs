/*
 * Abstract base for attachment commands that supplies a shared logger, a default enablement check,
 * a query for whether the current source has attachments, and URL normalisation. Subclasses
 * inherit the base enablement unless they override it, and `LinkToUrlCommand` uses
 * `HasAttachments`, `NormalizeUrl` and `Logger` together.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    public abstract class AttachmentCommand: __xx_xxxx___x_xx_xx__x
    {
        /// <summary>
        /// A single static logger shared by every subclass.
        /// </summary>
        protected static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString("~Y]}4,=5L-\u0015\u0004\u0015ñãã´âÇÂÛÜª¯¡÷¬\u008E\u0080\u009E¨kNjmEU@TP\u0002>%9<\u000E\0\u0011\u0015öÊÿúóÄÂ×", ""));

        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ parameter)
        {
            return _xxxxxxx_x__xxxx___xx.______x_x_xxxxxx______xx;
        }

        /// <summary>
        /// Queries the attachments for the current source's `Id` and one more source property with
        /// two `false` flags. It is true when the returned item count is above zero.
        /// </summary>
        protected bool HasAttachments
        {
            get
            {
                return _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x__xx_xx_x_xx__xxxxx_(_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x.Id, _xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x.______x___xxxxxx____x_x_, false, false).Item.Count > 0;
            }
        }

        /// <summary>
        /// Applies up to two prefixes in order. The first is added when the first check passes; the
        /// second is added when the URL still fails validation. When both apply, the second prefix
        /// ends up outermost.
        /// </summary>
        public static string NormalizeUrl(string url)
        {
            if (WelreLio.___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._xxx_x__x_xxx__x__x_xx_x(url))
            {
                url = DecodeString("\u0017àáãâò\u009E", "{Tù°ßÒÏZ>lÓ") + url;
            }
            if (!WelreLio.___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x_xx___x_xxx___x__x_x(url, false))
            {
                url = DecodeString("", "tÖ¢£'\u0017\u009Cè\"") + url;
            }
            return url;
        }

        /// <summary>
        /// Same character-XOR routine as in the other commands: a seed built from the sum of four
        /// key characters, with a step of 7 per index, modulo 255.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
