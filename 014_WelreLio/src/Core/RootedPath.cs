/*
 * Represents a path string tagged with a PathRoot kind, built by combining parts with Path.Combine
 * or preset as fields with PathRoot.Data. Construction failures are logged and turn into Empty,
 * the default value, whose null Value makes IsEmpty true. The logger name, the error message
 * pieces and the preset values all pass through Decode, which leaves text unchanged when the key
 * is shorter than four characters.
 */
using WelreLio.Core;
using System;
using IO = System.IO;
using WelreLio.Core.Model;
using WelreLio.Common.Logging;
using WelreLio.Common;

namespace WelreLio.Core
{
    public struct RootedPath
    {
        private static readonly WelreLio.Common.Logging.ILogger _logger = WelreLio.Common.Logging.LogManager.GetLogger(Decode("tOKwN\"#?v\u001C\t\u001F\u0011UËäñðû÷ÉÂÏ¤»»", "¤©{V\u0003ØücÈ"));

        /// <summary>
        /// A mutable public field that the constructor sets to false; as this is a struct, setting
        /// it on one copy leaves other copies as they were.
        /// </summary>
        public bool IsVerified;
        public static RootedPath FromAbsolute(params string[] parts)
        {
            return Create(PathRoot.Absolute, parts);
        }
        public static RootedPath FromRelative(params string[] parts)
        {
            return Create(PathRoot.Relative, parts);
        }
        /// <summary>
        /// When Path.Combine throws ArgumentException, including its subclass ArgumentNullException
        /// for a null array or element, the joined parts and the exception text are logged and
        /// Empty is returned. With no parts, Path.Combine yields an empty string, so the result is
        /// not empty by IsEmpty.
        /// </summary>
        private static RootedPath Create(PathRoot root, string[] parts)
        {
            try
            {
                string path = global::System.IO.Path.Combine(parts);
                return new RootedPath(root, path);
            }
            catch (ArgumentException e)
            {
                _logger.Error(LogMessage.Format(Decode(@"error", "|îwäK.R¢º\u0006ó=") + String.Join(Decode("fdoq", ""), parts) + Decode("\u0018owt", "") + String.Format(@"{0}", e), new object[]{ }), 54);
                return Empty;
            }
        }

        public bool IsEmpty
        {
            get { return Value == null; }
        }

        public PathRoot Root { get; }

        public string Value { get; }

        private RootedPath(PathRoot root, string value)
        {
            Root = root;
            Value = value;
            IsVerified = false;
        }

        private static string Decode(string text, string key)
        {
            // Keys with fewer than four characters, such as the empty keys used in Create and for
            // several data folders, return the text as given; otherwise the same (seed + index *
            // 7) % 255 masking is applied.
            if (key.Length < 4)
                return text;
            int index = 0;
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            foreach (char ch in chars)
            {
                chars[index] = (char) (ch ^ ((seed + index * 7) % 255));
                index++;
            }
            return new string(chars);
        }

        /// <summary>
        /// Being default, Empty has a null Value and the zero value of PathRoot as its Root.
        /// </summary>
        public static readonly RootedPath Empty = default(RootedPath);
        public static readonly RootedPath DataFolder1 = new RootedPath(PathRoot.Data, Decode("ÈËÏóÊÞ¯£ú\u0098\u008D\u009B\u0095Ù¬c~{nPJUD\u0010\u000C/<4\u0012F;\u0017\u001Aªûüþ", "g'ó\u001A\u008B°"));
        public static readonly RootedPath DataFolder2 = new RootedPath(PathRoot.Data, Decode("JMIqH !!x\u001E\u000B\u0019\u0017WÒâýúéÑÉÔË\u0091\u008F®»µ\u0091Ç½\u0096\u0097j#duE", "Iê¼-\u0084ÚÆ<\u0018õÆ^"));
        public static readonly RootedPath DataFolder3 = new RootedPath(PathRoot.Data, Decode("\u000C7\u0003/\u0006\u001Aëç¾Ôñ×É\u009Dè¤»\u00A0£¯\u0087\u008E\u0081×Hk`xn\nfGU4.>99%\u0003\u001D\u001D+ÿýñè\u008CÙÞÐ", "_\u0084f\u000EkL\""));
        public static readonly RootedPath DataFolder4 = new RootedPath(PathRoot.Data, Decode("\u00061\u0005%\u001C\u0014\u0015í¤Ò÷íÃ\u0083æÞ±¦¥¥½\u0080\u009FÝ³af~d0p^_\u00141&(", "c\u001B¶\u001D"));
        public static readonly RootedPath DataFolder5 = new RootedPath(PathRoot.Data, Decode(@"cf", ""));
        public static readonly RootedPath DataFolder6 = new RootedPath(PathRoot.Data, Decode("ûÞØ\u0086¹³°\u008EÉ\u00AD\u009A\u008Ea%@|SH[G_&9\u007F\u0011<\t\u0003\u0007UÇñäòìËÍßü¨¤ªø\u00AD\u008A\u008C", "^MF½Á\n÷à¡"));
        public static readonly RootedPath DataFolder7 = new RootedPath(PathRoot.Data, Decode("÷ÂÔúÍ§¤ºõ¡\u0086\u0082\u0092ÐThgtW[SRMk\u000505\u000F\u001BA&\u0011åè÷ñÏËÊÐÎíº¿¿", ""));
        public static readonly RootedPath DataFolder8 = new RootedPath(PathRoot.Data, Decode(@"ca", ""));
        public static readonly RootedPath DataFolder9 = new RootedPath(PathRoot.Data, Decode(@"m", "~0\u0019¬ð4Ò\u0011¥"));
        public static readonly RootedPath DataFolder10 = new RootedPath(PathRoot.Data, Decode("øÛß\u0083º®¿³Ê¨\u009D\u008Bd&]snK^@Z%4`\u001C?\u000C\u0004\u0002V7çþÑíÇÇÄ\u0099Î««", "\u0019Þ¥\u000Fô©yÇ"));
    }
}
