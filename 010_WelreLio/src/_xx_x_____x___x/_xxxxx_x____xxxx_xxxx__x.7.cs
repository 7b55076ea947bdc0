/*
 * Updates stored records through units opened from _x__x___xx_x___x_____xx_, and reads version
 * settings. Each write opens a unit in a using block, hands it the changed entity, calls
 * __________xx___x_xx__xx and then disposes the unit. Both public __xx_xxxxx__x__x_xx__xxx
 * overloads feed one private helper. Static fields hold a logger, regexes and strings that
 * _xxx__xx__xxx__xx_xx_x builds once, plus a shared flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x;
using WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x._x_xx__x_xxx__x_x__;
using WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x.__x__x;
using WelreLio._xx_x_____x___x.___x_xxx__x_x__xx__x___.__xxxxxx__x_xx____x_;
using WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__;

namespace WelreLio._xx_x_____x___x
{
    public partial class _xxxxx_x____xxxx_xxxx__x
    {
        public void _x_x__xx________xxxx__x
            (__x___x_x__x_x_xx_x_x_ _x___x_x_xx_xx__xx_xx_x_,
            DateTime ___xx_xxx_x____xx_x__x)
        {
            // Single throws if no entry, or more than one, matches both ids, so the pair must
            // identify exactly one element.
            var _x_xxxx___x_x__xx_xx_x_ = _____xx_xx___x_____xx_xx
                        .Single(_xxxx_xxxx_x_x_xxxx___x_ =>
                        _xxxx_xxxx_x_x_xxxx___x_._xxx___x___xxxxxxx___xxx == _x___x_x_xx_xx__xx_xx_x_.__xx_xxx__xx_xxx__xxx_ &&
                        _xxxx_xxxx_x_x_xxxx___x_.___x___x_xx_x__x__xxxx_ == _x___x_x_xx_xx__xx_xx_x_.___xxx__xx_xx__x__x___x_);

            // The time is set on the in-memory element before the unit opens, so the object handed
            // over below already carries it.
            _x_xxxx___x_x__xx_xx_x_._xx__xxxx_x_xxxxxxxxxxx = ___xx_xxx_x____xx_x__x;

            using (var _xxxx_xx_x___x_xx__xx = _x__x___xx_x___x_____xx_
                        ._x_xxxxxx_x___xxx_xx_x_()
                )
            {
                _xxxx_xx_x___x_xx__xx
                    ._x___x_xxx_xxx___x_x_xx(_x_xxxx___x_x__xx_xx_x_);

                _xxxx_xx_x___x_xx__xx
                    .__________xx___x_xx__xx();
            }
        }

        /// <summary>
        /// Both out values come from BrainSettings on the result of two chained lookups, by the
        /// first id and then by the second. A null at either step throws here.
        /// </summary>
        public void GetRequiredVersions
        (Guid _xxx_xxx___x_x_x_x_xx_x_,
        Guid ____xxx___xx___x____xxx,
        out string ____x_xxx_x____xx_x___,
        out string required
        )
        {
            var _____x_xx___xxxxxx_x_xx_ =
                ___x_xx_x___xxx_____x_(
                    _xxx_xxx___x_x_x_x_xx_x_)
                ._________x_xxxxx______(____xxx___xx___x____xxx).BrainSettings;

            ____x_xxx_x____xx_x___ = _____x_xx___xxxxxx_x_xx_._x_xx_x_xx__x__x__xx_x_x;
            required = _____x_xx___xxxxxx_x_xx_._______xx_xx_x______xx_x;
        }

        /// <summary>
        /// Pulls the same two ids used as keys above out of the object and forwards them with the
        /// enum value.
        /// </summary>
        public void __xx_xxxxx__x__x_xx__xxx
            (__x___x_x__x_x_xx_x_x_ _x____xx_x_xx_x_xxxxxx,
            __xxxx___x_xx___x_xx_xx_.
            __xxxxx_xxx__x__x___x_ __xx_x_xx____xxxxx__xx_)
        {
            _xx__xxx____xx_x__xxx_xx(_x____xx_x_xx_x_xxxxxx.__xx_xxx__xx_xxx__xxx_, _x____xx_x_xx_x_xxxxxx.___xxx__xx_xx__x__x___x_, __xx_x_xx____xxxxx__xx_);
        }

        public void __xx_xxxxx__x__x_xx__xxx
            (Guid _x_xxxxx__xx____x__xxx,
            Guid ____x_xx_xxxx_x___xxxxxx,
            __xxxx___x_xx___x_xx_xx_.
            __xxxxx_xxx__x__x___x_ __xx_x_xx____xxxxx__xx_)
        {
            _xx__xxx____xx_x__xxx_xx(_x_xxxxx__xx____x__xxx, ____x_xx_xxxx_x___xxxxxx, __xx_x_xx____xxxxx__xx_);
        }

        /// <summary>
        /// Loads the _xxx__x___xx___x_xxxx_xx entity by the first id in a new unit. It writes the
        /// enum value and a string derived from it, then passes the entity back before the unit is
        /// disposed.
        /// </summary>
        void _xx__xxx____xx_x__xxx_xx
            (Guid __x_xxx__x_xxx_x___xx_x,
            Guid _x_xx_xx_x_____xx_xxx___,
            __xxxx___x_xx___x_xx_xx_.
            __xxxxx_xxx__x__x___x_ ___xx_x_x____xxx_x_)
        {
            using (var _xxxx_xx_x___x_xx__xx = _x__x___xx_x___x_____xx_.
                _x_xxxxxx_x___xxx_xx_x_())
            {
                var _xxxx_x_xxx_x_x_x_x_x_x_x =
                    _xxxx_xx_x___x_xx__xx
                        .__xx_xxx_xxxxxxxxxxx___x<_xxx__x___xx___x_xxxx_xx>
                    (__x_xxx__x_xxx_x___xx_x);

                _xxxx_x_xxx_x_x_x_x_x_x_x._xxx_x_xxx__x____xxxx_xx
                    = ___xx_x_x____xxx_x_;

                // An enum value of 1 clears the string to empty. Any other value stores the second
                // id in Guid's default hyphenated 36-character form.
                _xxxx_x_xxx_x_x_x_x_x_x_x.___x___xx__xxx_xxxxxx_xx
                    = ___xx_x_x____xxx_x_ == (__xxxx___x_xx___x_xx_xx_.__xxxxx_xxx__x__x___x_)1 ? "" : _x_xx_xx_x_____xx_xxx___.ToString();

                _xxxx_xx_x___x_xx__xx
                    ._x___x_xxx_xxx___x_x_xx(_xxxx_x_xxx_x_x_x_x_x_x_x);

                _xxxx_xx_x___x_xx__xx
                    .__________xx___x_xx__xx();
            }
        }

        /// <summary>
        /// Created once at type initialisation and shared by all instances; its name is what
        /// _xxx__xx__xxx__xx_xx_x returns for the two literals.
        /// </summary>
        static readonly ILogger _x__xx_xxx___xxx__x___x_
            = __x__xx_x_xxxx__x_x_x__x.GetLogger(
                _xxx__xx__xxx__xx_xx_x("]xr\\WMZTo\u000B#?8\n\u001F\\:ìîëûèïÅÖÑÜ", ""));

        static readonly string _xx_x___xx_xx__x__xxx
            = _xxx__xx__xxx__xx_xx_x(
                "",
                "");

        /// <summary>
        /// Built once from helper output and reused by every call; an invalid pattern would make
        /// the Regex constructor throw during type initialisation.
        /// </summary>
        private static readonly Regex _xxx___x___xx____xxxxxx
            = new Regex(_xxx__xx__xxx__xx_xx_x(
                "Dt\0\u0010\ny-,;-\u0013Y5EQº×º±»",
                "Ì)o´V«\u009B)?"));

        private static readonly Regex _x__x_x_x_xx_xxx_x_____
            = new Regex(_xxx__xx__xxx__xx_xx_x(
                "QT5\u001B\u0017vP'.:&b8Z\\A\"\u00AD¤°",
                "ü]\u0010¤={\t"));

        public static readonly string _xx_xx__x_x__x_____x
            = _xxx__xx__xxx__xx_xx_x(
                "!\u0014\u001D\u001C\u001BíÄôïØÓÄÐþ°»¿¥\u0081«\u0083\u0087»fdyy",
                "\u000FîM\u0015R1¶");

        public static readonly string __xx_xxx__x_xxx_x_xxx_x_
            = _xxx__xx__xxx__xx_xx_x(
                "¥\u0098\u0081\u0090ffAsjc^[]\u00055<:.<)\u0010\u0016\u000BÔèúúÏÌöØÒ¡©¡",
                "Â\u0098V3P\u009F¹Æ");

        public static readonly string _x_x__x_xxx__xxx_x_x___
            = _xxx__xx__xxx__xx_xx_x(
                "«\u0082\u008Bi``[yTmDQ[\u0003?&4\u00106%\u0019\u0015ëãäôäÚÝÙÏ",
                "\u0083\u0006tìñù¾<");

        /// <summary>
        /// Takes the value at type initialisation, so a later reassignment of the source field is
        /// not seen here.
        /// </summary>
        static readonly string ________xx_x___xxx_x_x_x = ___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._x______xxx_x_xx__xx____;

        /// <summary>
        /// Static, so a single flag, initially false, is shared by every instance.
        /// </summary>
        static bool _____x___x__x________x = false;

        /// <summary>
        /// Carries a list of int pairs and a list of ints. No message is passed to the base
        /// Exception.
        /// </summary>
        private class ___x_x__x_x_xx__x__xx_x_ : Exception
        {
            public readonly List<Tuple<int, int>> _xx_x_x__x_x__x__xxxx_xx;
            public readonly List<int> ___xxx_xx___xxx__x_x_x_;

            /// <summary>
            /// Keeps the caller's list references rather than copies, so changes made to those
            /// lists later show through these fields.
            /// </summary>
            public ___x_x__x_x_xx__x__xx_x_(List<Tuple<int, int>> _x__x_x_xxx__xx____x____,
                                            List<int> ____x___x_______xxxxx___)
            {
                _xx_x_x__x_x__x__xxxx_xx = _x__x_x_xxx__xx____x____;
                ___xxx_xx___xxx__x_x_x_ = ____x___x_______xxxxx___;
            }
        }
    }
}
