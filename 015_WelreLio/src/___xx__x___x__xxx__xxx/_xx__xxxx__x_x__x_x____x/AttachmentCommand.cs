/*
 * Base class for the attachment commands, supplying a shared logger, a default enable rule, an
 * attachment-count check and URL normalization. Subclasses narrow or widen the enable rule, and
 * the URL command calls NormalizeUrl before validating user input.
 */
namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    public abstract class AttachmentCommand : __x_____xxxx_x_xxxxx__
    {
        /// <summary>
        /// Static, so one logger instance is created with the class and shared by every subclass.
        /// </summary>
        protected static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger =
            WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(
                Decode("\u008D\u0088\u0082¬\u0087\u009Dme<]ETEAS3d\u001272\u000B\u000C\u001A\u001Fñ§ÜþðÎøÜÿ¹¼ª¤³\u0085\u0087³\u008Duil~pAEFz/*#42\u0007", "^\u008CA\u00AD\u0083*´"));

        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            return _x___xx_x_xx__xxx___xx_x.____xxxx_____x_xx___xxx_;
        }

        protected bool HasAttachments
        {
            get
            {
                // Queries the attachments for the current source's Id and one more of its members,
                // and is true when the returned Item collection has at least one entry.
                return ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x)
                    ._x__xxxx_xxx_xx__x_x____(_x___xx_x_xx__xxx___xx_x.__________x___xx_xx___x.Id,
                        _x___xx_x_xx__xxx___xx_x.__________x___xx_xx___x._x_xx__xxxx_xxxx____x__, false).Item.Count > 0;
            }
        }

        /// <summary>
        /// Applies up to two prefixes in turn: one when the first predicate holds, then another if
        /// the result still fails the check with false. When both apply, the second prefix ends up
        /// in front of the first.
        /// </summary>
        public static string NormalizeUrl(string url)
        {
            if (WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._xx___x___xxxxx_xxxx_xx(url))
            {
                url = Decode("\u0017àáãâò\u009E", "") + url;
            }
            if (!WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_.___xx___x___xxx______xx_(url, false))
            {
                url = Decode("pkR]\u000E\u0014m", "¦ñQ.z\u008B\u0096C") + url;
            }
            return url;
        }

        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            int index = 0;
            while (index < chars.Length)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
                index++;
            }
            return new string(chars);
        }
    }
}
