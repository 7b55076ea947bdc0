/*
 * Builds text for a thought and hands it to _x_xxxxxxxx_xxx_xx_.____x___xxx_xxxxx_x_x__x in one of
 * two forms. When the _xxx__xxx_xx_xxxx_x__x_ flag is set and yields a non-empty base, the text
 * wraps that base around the thought's link; otherwise, or when the caller forces it, the text
 * comes from __x__x_xx__xxxxxx__x____. Both forms take the link from _xxxxxxxxxxx_xx_xx__x_, which
 * picks its arguments by comparing the thought's BrainId. Static state shared by every instance
 * includes a logger, a compiled regex, two dictionaries and a small immutable record type.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using _x_xxxxxxx_x_x_x__x_x_x_xx__;
using _x__x_x_xx____x____xx_xx;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._x_x_x___x_x_x__x_xx_____.__x____xxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._xx_x_xx____xxxx_x_______;
using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_xxx_____x___xx;
using Ixlerio.__xxx__x_x___xxx___x__x_;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._xxx__xxxx_xx_xx_x__x_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
       public partial class __xxxx_x_x__x___xxxxxxxx : Xwt.VBox, IIxlerioNotesEditor
    {

        private static bool _xxx___x_xxxx_x_____x = false;
        private static readonly ILogger ____xx_x_xxx_xxx_xxx__xx = __x_xx__x_x____x____x_x_.GetLogger(__xxx__xx__xxx_xxxx_xx_x("¤\u009F\u009BD\u007FurL\u0007tRM.8<*O#\n\u000C\u001CÊäæüÓâÊÜÈ¬¸", "§79ØÍ?³r"));
        private static readonly string ___xx___xx_x__x__xxxxx_x = __xxx__xx__xxx_xxxx_xx_x("M77sv\u0004\u0016{\u0014{~\u0002JD1!±¥¶Ë¶\u008D÷\u009D\u0091\u009B÷ãì\u009DÎ¬\u0090ÕfZu-a\u000Eq\u0001\u0015\u0006\u0007`\u0012:O\u000F-\u000CJø¡Èª\u008C\u0091î\u009Bû¥æ´\u0084\u009BÓ\u0093Ø§4&+X\raO\u0018Z\u001E1e%r=]YBÃ¤Öö³ÃñÈ\u008Bóµæ\u008AòÊ\u008F\u0093\u008D`T {y\tB_X'\"=\tsK1AUFÇ\u00A0Òú\u008FÏíÌ\u0086¸á\u0088êÌÑ®Û»d!uGZ\u001CR\u001Bftfk\u0018M!\u000FX\u001AÞñ¥å²ý\u009D\u0099\u0082\u0083ä\u0096¶ó\u0083±\u0088Î\u007F$K'3\u001Cm\u001E| e)\u000B&UY\u000FPÜ©¦åòÄÖÆÝÝ¶±¾«\u0085\u0095\u0083\u0081\u0099zj}}\u000B", "\t\u0097\u000Bey·0\u008B[9z\u00ADt\u009F\u008B¶Gk");
        /// <summary>
        /// Static initializers run in textual order, so the pattern field above must stay before
        /// this one; if the two were swapped, the constructor would receive null and throw.
        /// RegexOptions.Compiled makes this one-time construction slower in exchange for faster
        /// matching.
        /// </summary>
        private static readonly Regex ___xx_xx_x_xxx__x__x__x_ = new Regex(___xx___xx_x__x__xxxxx_x, RegexOptions.Compiled);
        /// <summary>
        /// Tuple keys compare by their component values, so two keys built from the same Guid and
        /// int find the same entry; being static, the map is shared across all instances.
        /// </summary>
        private static Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>> ___x__x__x__xx_x_xx_ = new Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>>();
        private static Dictionary<Guid, _xxx_x________x_x_xx_xxx> __xxxx_xx_xxx____x_xx___ = new Dictionary<Guid, _xxx_x________x_x_xx_xxx>();
        private static readonly string ___xxx_xx_xxxx_xx__x_xx_ = __xxx__xx__xxx_xxxx_xx_x("", "ÓFeÛÐè");
        /// <summary>
        /// Each member has an explicit value, so casts to and from int keep their meaning even if
        /// the members are reordered.
        /// </summary>
        private enum _xxxxxxxxx________xxx_x_
        {
            _x_xxxxxxx___xxxx_x_x___ = 0,
            __xxx___x____xx_xx_x__xx = 1,
            _xxx__x____xxxx____x_x_ = 2,
            _______xx__xxxx_x__x__x = 3,
            _xxx_xxxx_xx__xxxx_x___x = 4,
            __xxxx_xxx___xxxx___xx_x = 5
        }
        internal enum ___xxxxxx__x__x_x_xxxxxx
        {
            _x__x_x_xx__x_x_x___xx_x = 0,
            _xx_xxxxxxx_xxxxx__x_x_x = 1,
            _x_x______x___x________ = 2,
            __xx_xx_xx_____x__x___ = 3
        }
        /// <summary>
        /// Immutable after construction because all fields are readonly; the timestamp is captured
        /// in UTC when the record is created, so it marks creation time, not the time the carried
        /// values were measured.
        /// </summary>
        private class _xxxxxxxxx__xx__x__xxxx_
        {

            public readonly Guid ______xxxxxxxx_x___xxx;

            public readonly float _x_x_x_x____x__xx_x_xx;

            public readonly float _x_______xxx_x___x_x__;

            public readonly DateTime _x__xx__xx______xxxx_xx;

            public _xxxxxxxxx__xx__x__xxxx_(Guid id, float x, float y)
            {
                _x__xx__xx______xxxx_xx = DateTime.UtcNow;
                ______xxxxxxxx_x___xxx = id;
                _x_x_x_x____x__xx_x_xx = x;
                _x_______xxx_x___x_x__ = y;
            }
        }

        public void _x___x__xxxxxx__x_x__(____xx__xx_x___x_xxxx_x_ _x__x__x__x_x___xx____xx, bool _____x_x_x____x__x______)
        {
            // A null thought ends the call with nothing handed on.
            if (_x__x__x__x_x___xx____xx == null)
            {
                return;
            }

            string linkBase = "";
            // linkBase stays empty unless this flag is set, and an empty result from the helper
            // leaves it empty as well.
            if (_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._xxx__xxx_xx_xxxx_x__x_)
            {
                linkBase = ____xx___xx_x_____._____x___x_x_x_x__x_x__(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___, false);
            }

            bool succeeded;
            // The non-short-circuit | evaluates both plain operands, so the outcome is the same as
            // with ||; for example, a non-empty base with the parameter true still takes this
            // branch.
            if (string.IsNullOrEmpty(linkBase) | _____x_x_x____x__x______)
            {
                _x_xxxxxxxx_xxx_xx_.____x___xxx_xxxxx_x_x__x(__x__x_xx__xxxxxx__x____(_x__x__x__x_x___xx____xx), out succeeded);
                return;
            }

            // Reached only with a non-empty base and the parameter false; the base and the
            // thought's link are joined between three fixed pieces.
            _x_xxxxxxxx_xxx_xx_.____x___xxx_xxxxx_x_x__x(__xxx__xx__xxx_xxxx_xx_x("Û", "") + linkBase + __xxx__xx__xxx_xxxx_xx_x("\u0080Ì", "/á<\u0090(Jç\n") + _xxxxxxxxxxx_xx_xx__x_(_x__x__x__x_x___xx____xx) + __xxx__xx__xxx_xxxx_xx_x("#", "\u0007ÒÜSP>{á"), out succeeded);
        }

        /// <summary>
        /// Concatenates a fixed prefix, the value computed from the thought's
        /// _xx_____x_xxxxx_x_x_xxxx with the flag true, a separator, the thought's link and a fixed
        /// suffix.
        /// </summary>
        public string __x__x_xx__xxxxxx__x____(____xx__xx_x___x_xxxx_x_ __xxx__x__xx__xx_x_x_xxx)
        {
            return __xxx__xx__xxx_xxxx_xx_x("¾", "»:·8<âª") + Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._____x__xx____x_x___xxxx._xx__xx_xx__x_____x_x_x_(__xxx__x__xx__xx_x_x_xxx._xx_____x_xxxxx_x_x_xxxx, true) + __xxx__xx__xxx_xxxx_xx_x("o\u0011", "«æËÓmÎµlìx") + _xxxxxxxxxxx_xx_xx__x_(__xxx__x__xx__xx_x_x_xxx) + __xxx__xx__xxx_xxxx_xx_x("ç", "Þ\u00920-Ì5k");
        }
        /// <summary>
        /// Resolves the INativeClientUtilities service on each call and passes the number through
        /// unchanged.
        /// </summary>
        public string __xxx_xxx__xx____xxx_xx_(long _xxx_x_____xx__xxxx__x)
        {
            return _x__x_x_xx____x____xx_xx.___xxx__x_xx_xxx_x_xx__x._____xxx_xx_x__x_xx__<INativeClientUtilities>()._xx_xx_xx_xx_x_x_x_x___x(_xxx_x_____xx__xxxx__x);
        }
        /// <summary>
        /// Reads thought.BrainId directly, so the thought must not be null. A match with
        /// ___xx_xx_____xx____x_xxx.____xxxx_x_xx_x__x____ builds the link with null and false; for
        /// any other BrainId the second argument comes from ____x___x_xx___xxx_xx_xx and the flag
        /// is true.
        /// </summary>
        private string _xxxxxxxxxxx_xx_xx__x_(____xx__xx_x___x_xxxx_x_ thought)
        {
            string link;
            if (thought.BrainId == ___xx_xx_____xx____x_xxx.____xxxx_x_xx_x__x____)
            {
                link = ___xx_xx_____xx____x_xxx.______x_xx_x_x_x__x_xx_x(thought, null, false);
            }
            else
            {
                link = ___xx_xx_____xx____x_xxx.______x_xx_x_x_x__x_xx_x(thought, ____x___x_xx___xxx_xx_xx._xxx__x___xx___xx____xx(___xx_xx_____xx____x_xxx), true);
            }

            return link;
        }
    }
}
