/*
 * Lets code change stored records tied to a brain. Two methods find the one in-memory entry that
 * matches both of the brain's ids, change it (by a caller callback or by setting a time) and write
 * it through a new connection. A state setter loads a record by id, sets its state and a target id
 * text, and saves it the same way. Constant text, such as the logger name and regex patterns, is
 * decoded from a literal and a key when the type initializes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
    public partial class ___x_x_x_x__xxxx_x_x_x__
    {
        /// <summary>
        /// Passes each encoded literal and its key to the shared table's Decode, so every static
        /// string below gets its text during type initialization.
        /// </summary>
        private static string ___x___xxxx_xx___xx_xx(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        static readonly _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger __x_xxx_xxx_x___x__xx_x_ = _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(___x___xxxx_xx___xx_xx("´\u008F\u008B·\u008Eeb|7cKGPR7d\u001246\u0003\u0003\07íîùô", "\u001B¯þ\u0017ÂäéÆ"));
        static readonly string _xx___x_____xx_xxxxxxx__ = ___x___xxxx_xx___xx_xx("", "ôFÝè8sÅ\u0011`¤ä");
        static readonly Regex ___x_x_x_xx__xx__x___xxx = new Regex(___x___xxxx_xx___xx_xx(" Ð¤¬¦åÁÈßÉ·õ\u0089éÍÞ³ÞÕ ", ""));
        static readonly Regex ___x_x_x_x_xx_x_xx___x_x = new Regex(___x___xxxx_xx___xx_xx("ÓÖ³\u009D\u0095ôÞÙ¬¸\u00A0äºØÂÏ\u00A0.%7", ""));


        public static readonly string _____x__x_xxx__xx__xx_x = ___x___xxxx_xx___xx_xx("\\WX[^.\t+\"\u001B\u0016\u0003\u0015=\rôâæÄìÆÄöÚ¨¥½", "\u009F@êR\u0008O¡¹¬k\u0082Âï");
        public static readonly string _xxx_x_xx_____x_xxxxx__x = ___x___xxxx_xx___xx_xx("6\röåôôïÍØñÈ\u00AD¯\u0097«\u0092\u0088\u009Cª¿eefKEIOXY\u0005%=<:\u0014", "");
        public static readonly string _xx__x___x_xxxxx_xx_x_x_ = ___x___xxxx_xx___xx_xx("", "Ç× \u0091o4xó©kZ\u0087}\u0014\u0017Ç¢");
        static readonly string _xxx_xxxx_xxxx_xx_xx_xx = _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x__xxxx__x____x____xx_;
        /// <summary>
        /// Static, so one value is shared by every instance; it starts false.
        /// </summary>
        static bool _x_x_xxx_xxx__xxx_x_x_x = false;

        /// <summary>
        /// Exception that carries a list of integer pairs and a list of integer indices out of a
        /// failing operation. The constructor keeps the list references it is given.
        /// </summary>
        private class __xx__xx__xx__xxxxxx__x : Exception
        {
            public readonly System.Collections.Generic.List<Tuple<int, int>> _x_x_x__x__xx__x_____x_;
            public readonly System.Collections.Generic.List<int> _xxxx__x__x_x___x_x_x;

            public __xx__xx__xx__xxxxxx__x(System.Collections.Generic.List<Tuple<int, int>> ranges, List<int> indices)
            {
                _x_x_x__x__xx__x_____x_ = ranges;
                _xxxx__x__x_x___x_x_x = indices;
            }
        }

        /// <summary>
        /// Single throws when no entry or more than one entry matches, so the callback and the save
        /// only run for exactly one match. After the save, the connection's follow-up call runs
        /// before the connection is disposed.
        /// </summary>
        public void __x_____xx_x_x_x___xxxx(___xx_xxxxx__xx_x__xx_x_ brain, Action<____xx_x_x_xxx_x_x______.___xxxxxxx_x_xxx_x__x_xx> update)
        {
            var entry = _x___x_xxx__xx_x__x___xx.Single(item => item._xxx_x__xx__xxx____x_ == brain.__x___x_xx_xxxxxxx______ && item.__x__x______x_xxx_______ == brain._x____xx__xxx_xx__xxxx_);
            update(entry);
            using (_xxx__xxxx_x_xxx__x__xxx connection = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                connection.__xxx___xxxx_x___x_x_x<____xx_x_x_xxx_x_x______.___xxxxxxx_x_xxx_x__x_xx>(entry);
                connection._x____xx_xx_xx__xxx___x_();
            }
        }

        /// <summary>
        /// Uses the same lookup and save as the method above, but the only change is the entry's
        /// time field.
        /// </summary>
        public void _x_x_____xx_xx_xxxx___x(___xx_xxxxx__xx_x__xx_x_ brain, DateTime time)
        {
            var entry = _x___x_xxx__xx_x__x___xx.Single(item => item._xxx_x__xx__xxx____x_ == brain.__x___x_xx_xxxxxxx______ && item.__x__x______x_xxx_______ == brain._x____xx__xxx_xx__xxxx_);
            entry._x_xxxxxxx__x_x___xx_xx = time;
            using (_xxx__xxxx_x_xxx__x__xxx connection = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                connection.__xxx___xxxx_x___x_x_x<____xx_x_x_xxx_x_x______.___xxxxxxx_x_xxx_x__x_xx>(entry);
                connection._x____xx_xx_xx__xxx___x_();
            }
        }

        /// <summary>
        /// If the account or brain lookup throws, neither out value is assigned and the exception
        /// reaches the caller.
        /// </summary>
        public void _x__x_xx___xxxxx_x__x_(Guid accountId, Guid brainId, out string value, out string required)
        {
            var brain = __xx_xx__xx_x_____x_____(accountId)._x__x_xxxxx__x__x__x_xx(brainId);
            value = brain.BrainSettings._xxx_xx__xx_xxx__xx_x___;
            required = brain.BrainSettings._____x_xx_____x__x__xx_;
        }

        /// <summary>
        /// Takes both ids from the brain, then goes to the same private writer as the Guid
        /// overload.
        /// </summary>
        public void ___xx_x_x_xxxx_x_xxx(___xx_xxxxx__xx_x__xx_x_ brain, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_x_xx_xxxxxx___x state)
        {
            __xxxxx_x__xx_x______xx_(brain.__x___x_xx_xxxxxxx______, brain._x____xx__xxx_xx__xxxx_, state);
        }

        /// <summary>
        /// Overload for callers that already hold the two ids.
        /// </summary>
        public void ___xx_x_x_xxxx_x_xxx(Guid brainId, Guid targetId, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_x_xx_xxxxxx___x state)
        {
            __xxxxx_x__xx_x______xx_(brainId, targetId, state);
        }

        /// <summary>
        /// Opens a new connection for each call and loads the record by id. It changes only the
        /// state and the target text, saves the record, then makes the connection's follow-up call.
        /// </summary>
        private void __xxxxx_x__xx_x______xx_(Guid id, Guid targetId, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_x_xx_xxxxxx___x state)
        {
            using (_xxx__xxxx_x_xxx__x__xxx connection = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                var record = connection._x__x___xx____xx__xx_x__<____xx_x_x_xxx_x_x______._____x__x_x_x_x__xxx_xx>(id);

                record._x___x_xxxx_xx__xx_x___x = state;
                // For example, the clearing state with any targetId leaves the field empty. Any
                // other state stores the Guid in its default hyphenated 36-character form.
                record.__xx__xx__x_x_x_x_x = state == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_x_xx_xxxxxx___x.__x_x_xxx_xx_x_xx___x ? "" : targetId.ToString();
                connection.__xxx___xxxx_x___x_x_x(record);
                connection._x____xx_xx_xx__xxx___x_();
            }
        }

    } //! partial class

}  //! namespace
