/*
 * Adds write and lookup operations to a partial client class that implements IClientLogic. One
 * method stamps a timestamp onto a record chosen from a shared collection by two matching ids,
 * then writes it. Another reads two strings from a brain's settings found under an account. Two
 * public overloads lead into a private insert-or-update that stores a source type and a target
 * string for each brain id. Each write opens its own connection in a using block and makes one
 * final call on it before it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using static WelreLio.est;
using WelreLio.x_____xxxx_x_xxx_xxx;
using CalsaVia._xx_x_x__x_x__xxx_xx;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using _xx____x_x_xxxx_x_xx_;
using WelreLio.__xxxxx_x__x___xxxxx__;
using WelreLio.balance.v7;
using CalsaVia._xxxxxxx_x_xx_x_x__x;
using CalsaVia._xxxxxxx_x_xx_x_x__x._xxxxxxxxxx_xx_x___xxx_x;
using System.Net.Http;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._xx__x_x___x_x_xx;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._x__xx__x_x____x_x__;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._xxxxxx_x_____x_x_x_x_xx;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._x_____xxx______xx____x;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._x_x_xx_xx_____x___x___x;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._______x_x___x_xxxx_xxxx;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.__x_xxx_xxxxxx_x___xx__x;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.__xxx_x____x_xx__xxxx_xx;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.__x_xxx___x_xxxx___xxx_;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.__xxxx_xx__xx_xx_xxx_xxx;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.___x__xxx_x____x__;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._________x___xxx__xx_;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__._xx_xxxx_x_____x_xxxxx;
using WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.__xx_x_xx_x_xx__xx__x;
using WelreLio._x_x___x_xx_xx_xx______x.___x___x_xxx___xxx__x_;
using WelreLio._x_x___x_xx_xx_xx______x.___xx_x_________x_x___;

namespace WelreLio._x_x___x_xx_xx_xx______x {
    public partial class __xx_x__xxxx_xxx__xxx__x: IClientLogic {
        /// <summary>
        /// The logger is created once for the class, and its name is produced by the statically
        /// imported helper when the type initializes.
        /// </summary>
        private static readonly _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger _x___x_xxxxxx_xx_xxx_xxx = _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(__xx__xx___xxx__x____("u@JtO%\"<w#\u000B\u0007\u0010\u0012÷¤ÒôöÃÃÀ÷\u00AD®¹´", ""));
        private static readonly string __xx_x_xxxxx___xx_x__x_x = __xx__xx___xxx__x____("\u0016'>$Zõµ¾¬¯ÕÀ\u0081ÙÉ°ôæñÛÏÓ¦Û", "B¨ã\u008E;Aâ§ÕßÕkÎ");
        /// <summary>
        /// Both patterns are built once at type initialization and shared by all instances of the
        /// class.
        /// </summary>
        private static readonly Regex ___xx_x_xx__xx__xx__ = new Regex(__xx__xx___xxx__x____("×Å¿¡\u0099èÚÝ¨¼¼è\u0086ÔÆË¤*!+", "Bòtß3³"));
        private static readonly Regex _xx_xxxx____xxxxx___x_xx = new Regex(__xx__xx___xxx__x____("/:W¹±ÐòÅÀÄÄ\u0080\u009Eüþã¼ÃÆÒ", "´^rëQ\u0007"));
        public static readonly string _x__xx_x___xx___xxxxx_x = __xx__xx___xxx__x____("M`iHOAxX3\u000C'0\u0004\"\u001C\u0007\u0013ñÕß÷ëçÉÙÒ¬", "\u0016×¥xtW³Ó`");
        public static readonly string _x__xx__x___xx_x____x = __xx__xx___xxx__x____("öÍ¶¥´´¯\u008D\u0098±\u0088lhVhSG]i~%%&\u000B\u0005\t\u000F\u0018\u0019ÅåýüúÔ", "");
        public static readonly string _______xxx_x___x__x__xx_ = __xx__xx___xxx__x____("", "");
        private static readonly string ____xx_x_xxx_x_xxx_xx_xx = ____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.SqliteClientDataConnectionManager;
        /// <summary>
        /// Static, so one flag value is shared by every instance; it starts as false.
        /// </summary>
        private static bool ____x__xxx_x___xxxx___x = false;

        /// <summary>
        /// Exception that carries two lists out of a failing operation: a list of int pairs and a
        /// list of single ints. The constructor keeps the references it is given, so any later
        /// change to those lists is visible to whoever catches the exception.
        /// </summary>
        private class _xx_x__x_x_x_xx_x__xx__ : Exception {
            public readonly List<Tuple<int, int>> _x_x__xxxxx___x_xxxx_x_x;
            public readonly List<int> __xxxx_xxx_xxx___x__;

            public _xx_x__x_x_x_xx_x__xx__(List<Tuple<int, int>> ranges, List<int> indices) {
                _x_x__xxxxx___x_xxxx_x_x = ranges;
                __xxxx_xxx_xxx___x__ = indices;
            }
        }
        
        /// <summary>
        /// Sets the timestamp on the record whose two ids both equal the brain's, then writes that
        /// record through a new connection. LINQ Single throws if no record matches or if more than
        /// one does, so in either case no connection is opened and nothing is written.
        /// </summary>
        public void _x__xxx______x___x__xxx_(____xx__x__x__x__x._xx_xxx_xx_xx__xxxxx___ brain, DateTime timestamp) {
            _xx_x___x_xxxx__xx_x__x._x______x___xx_x___xxxx_ record = ___xxxxx_x_xx__x__xx___x.Single(item => item._xxx__x_xxx_____xx__xxx == brain._xx_xxx________xxx___x_x && item._xx_x______xx_xxxx_xx == brain._x_xxx_xxxxxx_x_xx__);
            record.____x__x_x__________xx_ = timestamp;
            using (__x____x_xxxxxx_x___xxx_._xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_())
            {
                connection.__xxx_x_xxx__x_xx_xx_x(record);
                connection._x_x__x___xxxxxxxx___xx_();
            }
        }

        /// <summary>
        /// Finds the account, then the brain within it, and fills both out values from the same
        /// BrainSettings object, which is read only once.
        /// </summary>
        public void _________x___xxx__xx_(Guid accountId, Guid brainId, out string setting, out string required) {
            ____xx__x__x__x__x._x_x___x___x_x_x___xx_xx settings = _xx__x__xxx_xx__xxx_xx(accountId).___x_xx_xxxx_x_xxx__x_x_(brainId).BrainSettings;
            setting = settings._x_xxx_xxx_x_x_x__xx_xx;
            required = settings._xx_x__x__x_x_x_x___;
        }

        /// <summary>
        /// Overload for callers that hold a brain object: its two ids are passed on as the brain id
        /// and the target id.
        /// </summary>
        public void ____xx_______x__xxxx_(____xx__x__x__x__x._xx_xxx_xx_xx__xxxxx___ brain, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x sourceType) {
            _xxx__xxxx_xx____xx___xx(brain._xx_xxx________xxx___x_x, brain._x_xxx_xxxxxx_x_xx__, sourceType);
        }

        /// <summary>
        /// Overload for callers that already have the raw ids; both overloads end in the same
        /// private insert-or-update.
        /// </summary>
        public void ____xx_______x__xxxx_(Guid brainId, Guid targetId, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x sourceType) {
            _xxx__xxxx_xx____xx___xx(brainId, targetId, sourceType);
        }
        /// <summary>
        /// Insert-or-update keyed on the brain id. It looks up any existing entry on the same
        /// connection, then either inserts a new entry or changes the source type and value of the
        /// entry it found.
        /// </summary>
        private void _xxx__xxxx_xx____xx___xx(Guid brainId, Guid targetId, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x sourceType) {
            using (__x____x_xxxxxx_x___xxx_._xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_()) {
                _xx_x___x_xxxx__xx_x__x._xx_xx_xx__xx_x_xx__ entry = __xxx__x__xx_xx_xxx(connection, brainId, null, false);
                // When sourceType has the underlying value 1, the stored value is an empty string
                // and targetId is ignored; otherwise the value is the Guid's default 36-character
                // hyphenated text. For example, sourceType 1 stores "" whatever targetId is
                // passed.
                var value = sourceType == (____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x)1 ? "" : targetId.ToString();

                if (entry == null) {
                    entry = new _xx_x___x_xxxx__xx_x__x._xx_xx_xx__xx_x_xx__() { _x_x_xx_xxx__xx_xx__x_x = brainId, ___x____x__xx___x__xxxxx = sourceType, _x___xxx________x__x___x = value };
                    connection.__x_xx_x_x_xxxx_xx_x_x_x(entry);
                } else {
                    entry.___x____x__xx___x__xxxxx = sourceType;
                    entry._x___xxx________x__x___x = value;
                    connection.__xxx_x_xxx__x_xx_xx_x(entry);
                }

                // Runs once after either branch, so an insert and an update share the same final
                // step on the connection.
                connection._x_x__x___xxxxxxxx___xx_();
            }
        }
    }
}
