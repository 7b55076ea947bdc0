/*
 * Part of a client logic class that keeps an in-memory collection of entries and stored per-owner
 * records in step with storage. Two update methods find the one entry matching a key's two Guids,
 * change it, and write it through a new connection. A private helper inserts or updates a record
 * that holds a kind and a target string. The rest is static state shared by every instance: a
 * logger, strings and patterns built once when the type initializes, a flag, and a nested
 * exception type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using HttpCommon;
using CalsaVia;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x_xx_x;
using WelreLio._x_xx__xx_____xxx___x__x______;
using WelreLio.Client;
using WelreLio.Client.__xxxx_____x_xx_xxx___;
using WelreLio.__________x___x_xx___x_x.Client;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxx_x__xxx_x____x_x___.___xxx_xx____x_xx__;
using WelreLio.__xxx_x__xxx_x____x_x___._____x_x_____;
using WelreLio.__xxx_x__xxx_x____x_x___.______xx_xx___;
using WelreLio.__xxx_x__xxx_x____x_x___._xxx_xx_______xxx__xx__;
using WelreLio.__xxx_x__xxx_x____x_x___._x_xxx____x___x_x__;
using WelreLio.__xxx_x__xxx_x____x_x___.__x__x__x_________xx;
using WelreLio.__xxx_x__xxx_x____x_x___.__xxxxxx___________xxx;
using WelreLio.__xxx_x__xxx_x____x_x___.____xx_____x_xxxx_xxxxx;
using WelreLio.__xxxxxx_x_x___x_xx___x.FileWatcher;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio.__xxxxxx_x_x___x_xx___x._xx_xxxx__x__xx____xx_;
using WelreLio.__________x___x_xx___x_x;

namespace WelreLio.__xxx_x__xxx_x____x_x___
{
    public partial class _x_xxx__xxxx_xx_xxxx : IClientLogic
    {
        public void _xxx___xx__x__x_xx_xxxxx(_x_xx__xx_____xxx___x__x.________x__xxx_x____x_ key, Action<_xx_x__xx_x__xxx__xxxx_> update)
        {
            // Single throws InvalidOperationException when no entry matches both Guids of the key,
            // or when more than one does, and nothing is then written.
            var entry = _xx___xxxxx_xxx__xxx_x_.Single(candidate =>
                candidate._x_xxx__x_x__xx_x_x___x == key._xx_x___xxxxx__xxx__x
                && candidate._xx___x_xx_x___x___x_x__ == key._x___xx_x_x___xx_x__x_x_
            );

            // The delegate runs before any connection opens, so if it throws, nothing is written.
            update(entry);

            // Each call opens its own connection, and the using block disposes it even when a call
            // on it throws.
            using (var connection = _xx_xxx_xxx___x___x___x_._x___x_xxxx___xxxx_xx__())
            {
                connection._x_____x___x_xxxx_xxxx__(entry);
                connection._xxxx_x_xx____x__x_x_x();
            }
        }

        /// <summary>
        /// Uses the same lookup and write as the method above, but only overwrites the timestamp
        /// field instead of running a caller delegate.
        /// </summary>
        public void _x____xxxx__x__xx__xxx_x(_x_xx__xx_____xxx___x__x.________x__xxx_x____x_ key, DateTime timestamp)
        {
            var entry = _xx___xxxxx_xxx__xxx_x_.Single(candidate =>
                candidate._x_xxx__x_x__xx_x_x___x == key._xx_x___xxxxx__xxx__x
                && candidate._xx___x_xx_x___x___x_x__ == key._x___xx_x_x___xx_x__x_x_
            );

            entry.___x___x___x_xxx__x_x__x = timestamp;

            using (var connection = _xx_xxx_xxx___x___x___x_._x___x_xxxx___xxxx_xx__())
            {
                connection._x_____x___x_xxxx_xxxx__(entry);
                connection._xxxx_x_xx____x__x_x_x();
            }
        }

        public void _xx___x__xxx__x____xxx__(Guid brainId, Guid childId, out string first, out string required)
        {
            // Both out values come from the same BrainSettings object, which is reached by looking
            // up brainId and then childId.
            var settings = __x___xxxxx_xx_x__x_x__(brainId).__x_____x__xx____x_xx__(childId)
                .BrainSettings;
            first = settings._xxxxx___xxxxxx_xxxx_x_x;
            required = settings.__x_xx_____xxxx_xx_xx_;
        }

        public void _x_x__x_x______xx__x___x(_x_xx__xx_____xxx___x__x.________x__xxx_x____x_ key, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x____xx_xx__xxx_x_xx kind)
        {
            // Both public overloads lead into the same private insert-or-update; this overload
            // takes the owner and target Guids from the key.
            _x__x___xx_x_xxxxx_x_x_(key._xx_x___xxxxx__xxx__x, key._x___xx_x_x___xx_x__x_x_,
                kind);
        }

        public void _x_x__x_x______xx__x___x(Guid ownerId, Guid targetId, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x____xx_xx__xxx_x_xx kind)
        {
            _x__x___xx_x_xxxxx_x_x_(ownerId, targetId, kind);
        }

        private void _x__x___xx_x_xxxxx_x_x_(Guid ownerId, Guid targetId,
            _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x____xx_xx__xxx_x_xx kind
        )
        {
            using (var connection = _xx_xxx_xxx___x___x___x_._x___x_xxxx___xxxx_xx__())
            {
                // Looks up the owner's existing record, passing null and false; a null result
                // means no record is stored yet.
                var record = _xxxx___x_x___xxxxx__x__(connection, ownerId, null,
                    false);
                // Folder kinds store an empty target. Any other kind stores the Guid's default
                // hyphenated text, for example "00000000-0000-0000-0000-000000000001" for a target
                // ending in 1.
                var target = kind == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x____xx_xx__xxx_x_xx.Folder
                    ? ""
                    : targetId.ToString();
                // When no record exists, a new one is inserted; otherwise kind and target are
                // overwritten on the existing record.
                if (record == null)
                    connection._xxx__xxxx_xx__xx__xx_x_(new ____x_xx______x_xxxxx__x
                    {
                        __x__x____x___x__xxx___x = ownerId,
                        ___x__x_xx_x____x__x___x = kind,
                        _xx_x__xx_xx_xxxx___x__ = target
                    });
                else
                {
                    record.___x__x_xx_x____x__x___x = kind;
                    record._xx_x__xx_xx_xxxx___x__ = target;
                    connection._x_____x___x_xxxx_xxxx__(record);
                }

                // Runs after either branch, so inserts and updates end with the same call before
                // the connection is disposed.
                connection._xxxx_x_xx____x__x_x_x();
            }
        }

        /// <summary>
        /// Logger shared by all instances, created once during type initialization from a name
        /// built by the two-argument string helper.
        /// </summary>
        private static readonly WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger ___xxxxxx_x_xxxx___x__ =
            WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(
                __x_xxxxx_xx_xxxxx____x("Cv@nA[(&a\u00151\r\u000E\u001C\r®ÄâüùÍÞý×Ø¯®", "¡\u0095iv¥pARFM"));

        /// <summary>
        /// These strings and both patterns come from the same helper at type initialization. A
        /// pattern that the Regex constructor rejects would make the whole type fail to initialize.
        /// </summary>
        private static readonly string ___x_xx___xx_____x_xxx_x = __x_xxxxx_xx_xxxxx____x("", "8ÍY S¤]\u0003");

        /// <summary>
        /// Regex instances are immutable, so one static instance serves every call without being
        /// rebuilt.
        /// </summary>
        private static readonly Regex ____xxxx_xx_xxx_x_x_x_x_ = new Regex(__x_xxxxx_xx_xxxxx____x("", "ElN¹Ö:"));

        private static readonly Regex _xx_x_x_x__xx_x____xx__x = new Regex(__x_xxxxx_xx_xxxxx____x("", "òeÊyç«\u0019PÑ\u009E"));

        /// <summary>
        /// Public, so other types read these values; they cannot change once type initialization
        /// has set them.
        /// </summary>
        public static readonly string _x_xx_xxxxxx_xxxx___ =
            __x_xxxxx_xx_xxxxx____x("VmVETT\u000F-8\u0011(\r\u000F7\u000BòèüÊÒÌÞðÜÒ¯£", "5ò}q:¯\u0006JWØ0");

        public static readonly string ____xx_x_xx__x_____xx_xx =
            __x_xxxxx_xx_xxxxx____x("æÝÆÕ¤¤\u009F½¨¡\u0098\u009D\u009FFxcwmynUU6\u001B59?\u0008\t5\u0015íìêä", "s\u0092GZÔ\u0096pèÎÞ");

        public static readonly string _xxxxxxxx_xx_x__xxxx___ =
            __x_xxxxx_xx_xxxxx____x("\u0081´½¼»\u008D¤\u0094\u008FGrgqYQX^J`\u0013#?5\r\u001E\u001E2\u000C÷ãá", "Æ\u0013¤B\u0014ùèÃIÏº");

        /// <summary>
        /// Copied from another class's static member when this type initializes; later
        /// reassignments of that member are not seen here.
        /// </summary>
        private static readonly string ___x_x_x___x_xxxxxx_xxxx =
            WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_._x__x__x_xx_xx________;

        /// <summary>
        /// Mutable static flag that starts false and is shared by every instance of the class.
        /// </summary>
        private static bool __xx___x_x__xxxxx__xxxx = false;

        /// <summary>
        /// Exception type private to this class that carries a list of integer pairs and a list of
        /// integer indexes to whoever catches it.
        /// </summary>
        private class _____xx_x____xxx_x_xx : Exception
        {
            public readonly List<Tuple<int, int>> __x__x___x_x_x_x_x__x___;
            public readonly List<int> ____xx_x_x____x_xx___x_x;

            public _____xx_x____xxx_x_xx(List<Tuple<int, int>> pairs, List<int> indexes)
            {
                // Stores the caller's list references without copying them, so later changes to
                // those lists show through the exception's fields.
                __x__x___x_x_x_x_x__x___ = pairs;
                ____xx_x_x____x_xx___x_x = indexes;
            }
        }
    }
}
