using System;
using System.Security.Cryptography;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    /**
     * A Mapping type for Id, Source, Location
     */
    public struct SourceLocation
    {
        public bool IsSpecialKind
        {
            get { return Kind == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xxxx_x____x__x____x_xx; }
        }

        public bool IsFlagged
        {
            get;
            set;
        }

        public WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx Kind
        {
            get;
            set;
        }

        public string Location
        {
            get;
            set;
        }

        public Guid? BrainId
        {
            get;
            set;
        }

        public Guid? SourceId
        {
            get;
            set;
        }

        private SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx kind, string value)
        {
            Kind = kind;
            Location = value;
            BrainId = null;
            SourceId = null;
            IsFlagged = false;
        }

        private SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx kind, Guid brainId, Guid sourceId, string location)
        {
            Kind = kind;
            Location = location;
            BrainId = brainId;
            SourceId = sourceId;
            IsFlagged = false;
        }

        private SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x item)
        {
            Kind = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xxx___xx_x_xx__x__x____;
            Location = null;
            BrainId = item.BrainId;
            SourceId = item.Id;
            IsFlagged = false;
        }

        public static SourceLocation FromPathParts(params string[] parts)
        {
            return CreateFromPath(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._x___x_x_xxx__x_x_____x, parts);
        }

        public static SourceLocation FromSource(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____ source)
        {
            return FromSource(source.BrainId, source.SourceId, source.Location);
        }

        public static SourceLocation FromSource(Guid brainId, Guid sourceId, string location)
        {
            return new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx.____x____xx___x___x_x, brainId, sourceId, location);
        }

        public static SourceLocation FromSecondarySource(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____ source)
        {
            return new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx.__xx___x____x_x____x_x__, source.BrainId, source.SourceId, source.Location);
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int t = 0; t < chars.Length; t++)
            {
                chars[t] = (char) (chars[t] ^ (seed + t * 7) % 255);
            }

            return new string(chars);
        }

        public static SourceLocation FromAlternatePathParts(params string[] parts)
        {
            return CreateFromPath(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xxxx__x_____xxx_x_xxx, parts);
        }

        private static SourceLocation CreateFromPath(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx kind, string[] parts)
        {
            try
            {
                string path = System.IO.Path.Combine(parts);
                return new SourceLocation(kind, path);
            }
            catch (ArgumentException exception)
            {
                Logger.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("", "ú\u0007H{å?[¬f7N") + string.Join(Decode("", "KÉæ¯ä>`"), parts) + Decode("\u001F\u0016|m", "") + $"{exception}"));
                return Empty;
            }
        }

        public static SourceLocation FromItem(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x item)
        {
            return new SourceLocation(item);
        }

        private static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger Logger = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Decode("!\u0014æÈãùöÈ\u0083÷Ô°¬þ\u009E³\u0084\u008B\u0096¨gxermQ", "»l÷U\u001CI|"));

        public static readonly SourceLocation Empty = default(SourceLocation); // default

        public static readonly SourceLocation KnownLocation1 = new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xx_x_xx_____xxxxxx_x__, Decode("", "]\u0080¾(Ñ¾;èjîâ"));

        public static readonly SourceLocation KnownLocation2 = new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xx_x_xx_____xxxxxx_x__, Decode("", ""));

        public static readonly SourceLocation KnownLocation3 = new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xx_x_xx_____xxxxxx_x__, Decode("Ôïë×îÂÃß\u0096ü©¿±õ°\u008C\u0083\u0098\u008Btnqh\u000C`SXP6b\u001E/\r\u001C\u0006\u0006\u0011áÍûõÅó×ÅÙ°ä¡¶¸", "9_\u000CÛá\u0087\u0080ñ½®¹"));

        public static readonly SourceLocation KnownLocation4 = new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xx_x_xx_____xxxxxx_x__, Decode("", ""));

        public static readonly SourceLocation KnownLocation5 = new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xx_x_xx_____xxxxxx_x__, Decode("Ì÷ÃïÆÚ«§þ\u0094±\u0097\u0089Ý¨gz\u007FblFI@\u0014\u0008+ 8.J-\u001D\u0015äâü»ìÍÍ", "=\u0085*«\u0083Á¼"));

        public static readonly SourceLocation KnownLocation6 = new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xx_x_xx_____xxxxxx_x__, Decode("ËÎÈöÉ£\u00A0¾ù\u009D\u008A\u009E\u0096ÔPlcxkWOVIo\u0001,93\u0017E7\u0001ôâüûýÏìØÔÚè½º¼", ""));

        public static readonly SourceLocation KnownLocation7 = new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xx_x_xx_____xxxxxx_x__, Decode("qDVx3)&8s'\u0004\0\u001C®ÕëæóÖØÒÝÌè\u0084·´\u008C\u009AÞ§\u0092gnqsMETRLk<==", "\u0003«\u001B[Zæ.²U\u000B\u000F"));

        public static readonly SourceLocation KnownLocation8 = new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xx_x_xx_____xxxxxx_x__, Decode("ÚýùáØÐÑÑè\u008E»©\u0087Ç¢\u0092\u008DixfxGZ\u001E~]*\" t(\u001B?\u0004\u0014òêæü\u008E×ÀÒ", ""));

        public static readonly SourceLocation KnownLocation9 = new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xx_x_xx_____xxxxxx_x__, Decode("\u009C§³\u009F\u0096\u008A\u009B\u0097/K`dx\nyWJ/2<69\u0010D8\u001B\u0010èþºÓÃÚþØÊ\u00A0¿ýª\u008F\u008F", "\u0006ì\u0085PÅr`"));

        public static readonly SourceLocation KnownLocation10 = new SourceLocation(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xx_x_xx_____xxxxxx_x__, Decode("ÛþøæÙÓÐ®é\u008Dº®\u0086Ä£\u009Dsh{g\u007FFY\u001Fq\\)#'u*\u0008\u00032\u0008àâç´ÑÆÈ", "¨Ê½ÏÞÕ×«¶¬"));
    }
}
