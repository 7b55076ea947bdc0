/*
 * Changes, timestamps and reads stored entries, and creates or updates typed records, each write
 * through a connection opened for that call. The two entry methods find an entry in
 * __x_xxx__x_x_____xx__xx_ by matching both parts of a key, change it, then save it and call
 * _x_xxx_____xx_x__x______ on the same connection. Both __x__xxxx____xx_____x___ overloads pass
 * into one private method, which inserts a record when the id has none and updates it otherwise.
 * The file also declares a class of settings properties.
 */
using WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x;
using System;
using _x___x_x_xx_x_xx__x__xx;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x;
using System.Text.RegularExpressions;
using _x_xxx___xx___x_x__x;
using System.Text.Unicode;
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___x_xx_xx_xx_xx_x___x__;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public partial class _______xx_x_x__x__xx_x_ : IClientLogic
    {
        /// <summary>
        /// One static logger, shared by every instance of the class.
        /// </summary>
        private static readonly WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger __xx_x_x_x___x___x_x__x =
            WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(__x_x_xx_xx_xx__x___xxx_("", ""));

        private static readonly string _x__x_x_x_x________x_ = __x_x_xx_xx_xx__x___xxx_("", "\u0011\u000Cä·O5Þyí");

        private static readonly Regex __x___xxxxx__x__xxx__x_ = new Regex(__x_x_xx_xx_xx__x___xxx_("", "\u0091m*ü³\u008CjvÇ"));

        private static readonly Regex __x_xxxxx__xx__xxxx__x__ = new Regex(__x_x_xx_xx_xx__x___xxx_("", ""));

        public static readonly string _xx____xxx_xxx_x___x__xx = __x_x_xx_xx_xx__x___xxx_(
            "vM6%44/\r\u00181\u0008íï×ëÒÈÜêò¬¾\u0090¼²\u008F\u0083", "·¡\u001DÀ\u0083¡¯?bã)Þ");

        public static readonly string _xxxxxx_xx___x__xxxx_xx = __x_x_xx_xx_xx__x___xxx_(
            "þµ¾½¼\u008C§\u0095\u0080¹sdp^P[_Ea\u0006-=.3\r\u0001\u0017\u0010áÍýõÄÂÜ", "çtÔ\u008EÂ\u000Cö/Ð");

        public static readonly string ___xxx_x___x__x_xxxx = __x_x_xx_xx_xx__x___xxx_("", "`q$)\u001D¤");

        private static readonly string ___xx__xxxxxxxxx__x_ =
            WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xx__xx___xx_____xxx__x;

        private static bool __xx_______x__x_xxxx_x_x = false;

        public void _xxx_xx_xxxx__x_x_xxx__x(
            WelreLio._xxx_____xx_x_x_xx__x.__x__x_xxxxxx_x__xx____ key,
            Action<_xx_xx____xx___x_x__x._x__x___xxx____x__x_x_> update
        )
        {
            // Single throws when no candidate or more than one candidate matches both key parts,
            // so the callback never runs on a missing or ambiguous entry.
            var entry = __x_xxx__x_x_____xx__xx_.Single(candidate =>
                candidate._x__x_xxx___xxxxxx___x == key._______xxx__xx_______x_ &&
                candidate.__x_x__x___x_____xxxx__x == key._x__xxx__xx__x_x__xx__xx
            );

            // The callback runs before any connection opens, so if it throws, nothing is written.
            update(entry);

            // `using var` disposes the connection when the method returns, after both the save and
            // the following call.
            using var connection = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_();

            connection.__xx_x_x_xxxx__xxx_x____(entry);
            connection._x_xxx_____xx_x__x______();
        }

        public void __x__x__xxx_______x_x_x_(
            WelreLio._xxx_____xx_x_x_xx__x.__x__x_xxxxxx_x__xx____ key,
            DateTime timestamp
        )
        {
            // Same two-part lookup as the method above: zero or several matches throw before the
            // timestamp is set.
            var entry = __x_xxx__x_x_____xx__xx_.Single(candidate =>
                candidate._x__x_xxx___xxxxxx___x == key._______xxx__xx_______x_ &&
                candidate.__x_x__x___x_____xxxx__x == key._x__xxx__xx__x_x__xx__xx
            );

            entry.___xx_xx_xxxx_xx__xxxxx_ = timestamp;

            using var connection = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_();

            connection.__xx_x_x_xxxx__xxx_x____(entry);
            connection._x_xxx_____xx_x__x______();
        }

        public void __xx_x__xxxxxx__xx_x__x(
            Guid ownerId,
            Guid itemId,
            out string firstValue,
            out string secondValue
        )
        {
            // Looks up the owner, then the item under it, then its BrainSettings, so both out
            // values come from the same settings object.
            var settings = _xxx__x_xx_x_x_xx__x___(ownerId)
                .__x___x__xxxxxx_xx__x_x(itemId)
                .BrainSettings;

            firstValue = settings.___x___x_____x__xxx___x;
            secondValue = settings._xx___xx__x_____xxxx_x_;
        }

        /// <summary>
        /// Splits the key into its two Guids, in the same order the entry lookups compare them.
        /// </summary>
        public void __x__xxxx____xx_____x___(
            WelreLio._xxx_____xx_x_x_xx__x.__x__x_xxxxxx_x__xx____ key,
            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._______xxxx___x_xxx____x kind
        )
            => _x_x_xxx___xx___xx_x_x(
                key._______xxx__xx_______x_,
                key._x__xxx__xx__x_x__xx__xx,
                kind
            );

        /// <summary>
        /// For callers that already hold the two ids as plain Guids.
        /// </summary>
        public void __x__xxxx____xx_____x___(
            Guid firstId,
            Guid secondId,
            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._______xxxx___x_xxx____x kind
        )
            => _x_x_xxx___xx___xx_x_x(firstId, secondId, kind);

        private void _x_x_xxx___xx___xx_x_x(
            Guid id,
            Guid value,
            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._______xxxx___x_xxx____x kind
        )
        {
            using var connection = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_();

            // A null result is taken to mean the id has no record yet.
            _x___xx____x___x_xxxxx record = _xx_xxxxxxx___x___xxxx__(connection, id, null, false);

            // For Unknown the stored text is empty, whatever the Guid. For any other kind it is
            // the Guid's default 36-character hyphenated form, for example
            // 00000000-0000-0000-0000-000000000000 for Guid.Empty.
            var text = kind == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._______xxxx___x_xxx____x.Unknown
                ? ""
                : value.ToString();

            if (record == null)
            {
                // The new record gets the id, kind and text, and is inserted rather than updated.
                record = new _x___xx____x___x_xxxxx
                {
                    ___xx___x_xxxx___x___xx_ = id, _xxxxx_xxxxx_xx_xxxx_xx = kind, ___x_xx_xxx__xxxxxx_xxxx = text
                };
                connection.__x__x_x___xx_x_x__(record);
            }
            else
            {
                // An existing record keeps its id. Only kind and text are overwritten.
                record._xxxxx_xxxxx_xx_xxxx_xx = kind;
                record.___x_xx_xxx__xxxxxx_xxxx = text;
                connection.__xx_x_x_xxxx__xxx_x____(record);
            }

            // Called once for both branches, after the insert or the update.
            connection._x_xxx_____xx_x__x______();
        }

        /// <summary>
        /// Private exception that carries a list of int pairs and a list of ints. The constructor
        /// stores the lists it is given, not copies, so later changes by the caller show through.
        /// </summary>
        private class _x_xx_x_xxxxx_xxxx_xxxx_ : Exception
        {
            public readonly List<Tuple<int, int>> __x__xxxx__xxx____xxxx;
            public readonly List<int> _x_xx___x_xxx_xxx_xxx__x;

            public _x_xx_x_xxxxx_xxxx_xxxx_(List<Tuple<int, int>> pairs, List<int> values)
            {
                __x__xxxx__xxx____xxxx = pairs;
                _x_xx___x_xxx_xxx_xxx__x = values;
            }
        }
    }

    /// <summary>
    /// Plain settings holder: bool, string and two enum-typed auto-properties, with no defaults
    /// beyond the type defaults and no checks.
    /// </summary>
    public class _____x_x_xxxx_xx_xx_xxx
    {
        public bool __x_xxx_xxx_x__x_x_x_xxx
        {
            get;
            set;
        }
        public string _____xx_xx_x_x__xxx__xx_ { get; set; }
        public bool _xxxx_x____xx__xx_x_xx__
        {
            get;
            set;
        }

        public bool __xxxxx_xx____xxx__x_xx
        {
            get;
            set;
        }

        public bool _x__x______xx_xx____x_
        {
            get;
            set;
        }

        public WelreLio._xxx_____xx_x_x_xx__x.________x_x____x_xxxxx.____x__xx___x_____x___xx _xx_xx_x____xxxxxxx_xx_x
        {
            get;
            set;
        }

        public WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xx_______x_x__x_x _x_xx__x_xxx_x_x_x_x_
        {
            get;
            set;
        }
        public bool _xxxxx_xx_x_x_xx___xxxxx
        {
            get;
            set;
        }
    }
}
