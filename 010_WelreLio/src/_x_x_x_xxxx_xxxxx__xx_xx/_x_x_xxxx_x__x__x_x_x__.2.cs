/*
 * Updates stored records tied to a link. Two methods find the single in-memory entry whose two
 * Guid fields match the link's two Guids, change that entry, and write it through a new
 * connection. The link-kind setters instead load the record by id straight from the connection. A
 * settings reader returns two values for an item. Static fields hold a logger, strings, two
 * regexes and a flag, all set up once when the type initializes.
 */
namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_;
    using WelreLio._x__x__xx_______xxxxx__x;
    using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
    using System.Text.RegularExpressions;

    public partial class _x_x_xxxx_x__x__x_x_x__ {
        /// <summary>
        /// The caller's update callback gets the matched entry, and whatever it changes is what
        /// gets written.
        /// </summary>
        public void __x_xx_x__xx_x___x_xx_(
            _x__xxx_x__x_x__xx_xxx_ link
        , Action<_xx_xxx__xxx_x___xxx_x_> update) {
            // LINQ Single throws unless exactly one entry matches both Guids, so a missing link or
            // a duplicated one stops the call before anything is written.
            var record = ____x_x__xxx_xx_xx_x_xxx.Single(
                entry => entry._x__xx______x_x_xxx_x_x == link.___xxx_xx__x__xx_x___x__ && entry._x_x_xxx_xxx__x_x_xxx_x == link.____x____xxxxx_xxxxxx_
            );

            update(record);

            // Each call opens its own connection. The write and the follow-up call both run before
            // the using block disposes the connection.
            using (var connection = __xxx___x__xx_xxx__x_.__xx__x___x_xxx_xx_x__x_()) {
                connection._____x_xxx____xx_x_x____(record);
                connection._xxx___xxx_xx___xxx__x();
            }
        }

        /// <summary>
        /// This is a narrower form of the callback method above: it only sets the entry's time
        /// field to the given value and then persists the entry.
        /// </summary>
        public void ____x_x__xx__x__x___xx(_x__xxx_x__x_x__xx_xxx_ link, DateTime modificationTime) {
            var record = ____x_x__xxx_xx_xx_x_xxx.Single(
                entry => entry._x__xx______x_x_xxx_x_x == link.___xxx_xx__x__xx_x___x__ && entry._x_x_xxx_xxx__x_x_xxx_x == link.____x____xxxxx_xxxxxx_
            );

            record.___x____xx_xxx_x_x__xx = modificationTime;

            using (var connection = __xxx___x__xx_xxx__x_.__xx__x___x_xxx_xx_x__x_()) {
                connection._____x_xxx____xx_x_x____(record);
                connection._xxx___xxx_xx___xxx__x();
            }
        }

        /// <summary>
        /// Looks up the item under the given brain id and copies two of its BrainSettings values
        /// into the out parameters.
        /// </summary>
        public void _x_xxxxx_xx_x__xxx__xx(Guid brainId, Guid itemId
        , out string settingValue
        , out string required
        ) {
            var settings = __xx_x___xxx_x__xxxx_x(brainId)
                ._xx____x_xx____xx__x__xx(itemId).BrainSettings;

            settingValue = settings._xx__x__x__xxxxxx__x_x;
            required = settings.____xx___x_x___x__x__x;
        }

        /// <summary>
        /// Passes the link's two Guids through as the record id and the target id.
        /// </summary>
        public void ___xx__x_xx__xx_______xx(_x__xxx_x__x_x__xx_xxx_ link, _x__xxx_xx_x______xxx linkKind) {
            __xx_x__x_xxx_xx_x__x_x(link.___xxx_xx__x__xx_x___x__, link.____x____xxxxx_xxxxxx_, linkKind);
        }

        public void ___xx__x_xx__xx_______xx(Guid linkId, Guid targetId, _x__xxx_xx_x______xxx linkKind) {
            __xx_x__x_xxx_xx_x__x_x(linkId, targetId, linkKind);
        }

        /// <summary>
        /// Loads the record by id from a new connection, sets its kind and target, and writes it
        /// back.
        /// </summary>
        private void __xx_x__x_xxx_xx_x__x_x(Guid linkId, Guid targetId, _x__xxx_xx_x______xxx linkKind) {
            using (var connection = __xxx___x__xx_xxx__x_.__xx__x___x_xxx_xx_x__x_()) {
                var record = connection._x__xx__xx___x__x___xx_<_x_x___x___xxx_x__xx__xx>(linkId);

                record.__x_x_x__x__xxxxx_xx_x__ = linkKind;
                // Kind 1 stores an empty target, so the Guid is ignored. Any other kind stores the
                // Guid's default string form, such as "00000000-0000-0000-0000-000000000000" for
                // Guid.Empty.
                record.__x_x__x____x____xx____ = linkKind == (_x__xxx_xx_x______xxx)1 ? "" : targetId.ToString();

                connection._____x_xxx____xx_x_x____(record);
                connection._xxx___xxx_xx___xxx__x();
            }
        }

        /// <summary>
        /// The logger is created once for the type, and its name comes from the two-argument
        /// helper.
        /// </summary>
        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger _x_x__xxxxxx__xx_xx__x_ = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(
            __x_x____x__x_x_x_x_x_x_("fQ%\u0005<45\rD2\u0014\u0016ããàµáÅÙÒÐ±\u0080¼½\u0088\u008B", "\u00126\u0005äFH+4")
    );

        private static readonly string __xxxx_xxxx__x_x___xx_ = 
            __x_x____x__x_x_x_x_x_x_("*+: ^ñ¹¢\u00A0\u0093ÑÄ\u0085Ýµ¼èêõßË×ª&", "")
        ;

        /// <summary>
        /// Both patterns come from the helper and are compiled during type initialization. If the
        /// resulting pattern is invalid, the Regex constructor throws and the type fails to
        /// initialize.
        /// </summary>
        private static readonly Regex _x____xxx_x____x__x_ = new Regex(
          __x_x____x__x_x_x_x_x_x_("ÉË\u008D\u0093\u008Fþ¨¯¦¢®Ú°ÂÔ8U$?9", "Ô\u0011ÜÔ\u0080}Û")
          );

        private static readonly Regex _x__xx__xxx___x_xx_x_x = new Regex(
            __x_x____x__x_x_x_x_x_x_("¤¥¦", "ýÆæá âíÕÜ")
          );

        public static readonly string ____xxx_xx__x__xx_xxxx_ = 
          __x_x____x__x_x_x_x_x_x_(".%\u001d)\u0010\u001bnpkaSt9qy}wVS", "\u001f>.C@Z?\u001a\u001d\u0010M9Z;Åò³»·¹¾æÝèîè¿ºÓÌâË")
          ;

        public static readonly string _x_xxxx___x_xxxxxx_xx__x = 
            __x_x____x__x_x_x_x_x_x_("ç÷", "Ð¹§ÛË£¾ÍãÍÏÇÊ½ÉÇÍÓ")
          ;

        public static readonly string _xxxxx_xxxxx____x_xx____ = 
            __x_x____x__x_x_x_x_x_x_("8«Ò%ÛàãÕÀª¯«®ððòì ", "%ÀÜ\u0004_-æñ")
          ;

        /// <summary>
        /// Copied once from another class's static member when this type initializes.
        /// </summary>
        private static readonly string _xx_x_xxxx_x___x_____xx_ = WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._xx_x____x_xxxx___;

        /// <summary>
        /// Static, so every instance shares this one flag. It starts as false.
        /// </summary>
        private static bool __xxx__x_x_xx_x___x___ = false;

        /// <summary>
        /// An exception that carries a list of integer pairs and a list of integers, and passes no
        /// message to the base Exception.
        /// </summary>
        class ___x_x_x_x__xx___xx_____ : Exception {
            public readonly List<Tuple<Int32, Int32>> __x__xx_xx___x__xx_____;
            public readonly List<Int32> _xx_x_______xxx__x_x_x_x;

            /// <summary>
            /// The fields keep references to the caller's lists rather than copies, so later
            /// changes to those lists show up through the exception.
            /// </summary>
            public ___x_x_x_x__xx___xx_____(List<Tuple<Int32, Int32>> ranges, List<Int32> indexes) {
                __x__xx_xx___x__xx_____ = ranges;
                _xx_x_______xxx__x_x_x_x = indexes;
            }
        }
    }
}
