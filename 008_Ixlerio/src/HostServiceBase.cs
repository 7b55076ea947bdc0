/*
 * Gives host services an abstract base and a shared background polling loop. Pollers sit in one
 * static list; registering starts a Task that calls each poller about every 100 ms until the list
 * is empty, then clears the running flag so a later registration starts a new loop. Constant
 * strings are produced at runtime by Decode.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Ixlerio {
    public abstract class HostServiceBase {
        private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decode(@"S__xx_", "¢èK0Ã3\u0093\u008F") );

        /// <summary>
        /// Static and public, so every subclass and caller shares and can change the same list; the
        /// first entry comes from an external constant and the rest come from Decode.
        /// </summary>
        public static List<string> DefaultEntries = new List<string>() { WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._______x__x__xx_xxx_xx__,
                                                                                Decode("ÍÁ\u009Bè\u0097", "\u008CcCu\t"),
                                                                                Decode("`b>]c", "åøJÛ"),
                                                                                Decode("ýÁ", "V¹Ô´F"),
                                                                                Decode("¸\u0086", @"_xx__xxxxxx"),
                                                                                Decode("3.", @"_xxxx__"),
                                                                                Decode("\u007FR", "íÙÞry\u001A"),
                                                                                Decode("S5", "zÍF«Z"),
                                                                                Decode("øÿ\u0089åý", "Ó-4aVàÐ\u0099ï\u0011"),
                                                                                Decode("W,", "c»ø!yÖ4µ"),
                                                                                Decode("\u008F\u0086Â¸²", @"___x_x__xxx_x_xxxxxxx"),
                                                                                Decode("_Z", @"x__x_x_x_x_xx__"),
                                                                                Decode("Êµå\u008D\u0084", @"___xx_xxxxx_xxx_xx_xxxx"),
                                                                                Decode("\u0016\u0019Y+Ö", "Ö\u0084Ú0åý\u000B<èèË"),
                                                                                Decode("]C", "®®Å\u000B\u009C¡K")
                                                                                } ;

        /// <summary>
        /// Subclasses implement these name-based operations; nothing in this class calls them.
        /// </summary>
        public abstract void Initialize(string first, string second, string third, Action<Action> dispatch);
        public abstract void Shutdown();
        public abstract bool IsAvailable(string name);
        public abstract List<string> GetItems(string name);
        public abstract void Open(string name);
        public abstract void Remove(string name);

        private static List<Action> _pollers = new List<Action>() ;
        /// <summary>
        /// A null poller is not stored but still triggers StartPolling, whose loop exits at once if
        /// no pollers are registered.
        /// </summary>
        public static void RegisterPoller(Action poller) {  if (poller != null) { _pollers.Add(poller); } StartPolling(); }
        public static void UnregisterPoller(Action poller) { _pollers.Remove(poller); }
        static bool _isPolling = false;
        private static void StartPolling() {
            if (_isPolling) return;
            _isPolling = true;
            System.Threading.Tasks.Task.Run(() => {
                while (_pollers.Count > 0) {
                    try {
                        // Adding or removing a poller during this foreach makes the List
                        // enumerator throw InvalidOperationException, which is swallowed so the
                        // pass is retried after the sleep. Any other exception is logged with a
                        // decoded prefix and the exception text.
                        foreach (Action poller in _pollers)
                            poller();
                    } catch (System.InvalidOperationException) { } catch (Exception ex) { Logger.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("âÐ\u00A0´£¿\u0082\u009C\u008A\u0092Ý`tp\u007FQ\\FYSd/'+\t\t\tU\u000FóïýôüÎÈ×Ðøé", "\u008E!T³åk\n\u0001" ) + $@"{ex}" ), 51) ; }
                    System.Threading.Thread.Sleep(100);
                }
                _isPolling = false;
            });
        }
        /// <summary>
        /// The seed is the sum of the key's first four chars, so a shorter key throws. Each char is
        /// XORed with (seed + index * 7) % 255, because % binds tighter than ^. A key summing to
        /// 400 gives masks 145, 152 and 159, and decoding twice with the same key restores the
        /// text.
        /// </summary>
        private static string Decode(string text, string key) {
            var seed = (char)(key[0] +key[1] + key[2] +key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255) ;
            return new string(chars);
        }
    }

}
