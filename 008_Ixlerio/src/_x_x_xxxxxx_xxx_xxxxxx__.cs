/*
 * Declares an abstract base with six abstract operations on strings and a static polling scheme
 * built from a list of actions, a running flag and a background task that calls every listed
 * action again and again until the list empties. It also exposes a public static list of strings
 * that is built once at type initialisation from a library field and from values passed through
 * the character-XOR helper. The logger is named the same way.
 */
namespace Ixlerio {
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using WelreLio;
    public abstract class _x_x_xxxxxx_xxx_xxxxxx__ {
        /// <summary>
        /// Implementations receive three strings and a callback that itself accepts an Action.
        /// </summary>
        public abstract void ___x__x_x_x_x__x_x_xx_xx(string ___xxx_xxxx_xx__x______, string __x_x__xxxx__x_x_x___x, string _x__x___x______x__x_xx__, Action<Action> __x_x_x_x___x_xxx_x___);
        public abstract void _xx_xx__x___x_x_x_x___x();
        public abstract bool __xx_xxx_xx__x____xxxxx_(string ___xxx__x_xxxxx__x___xx);
        public abstract System.Collections.Generic.List<string> _xxxxxx_x___x_xxx_x_xxxx(string _x_xx_xx_xxx__x_x_____xx);
        public abstract void ______x____x_xxxx__x__(string __x___xxx_x__x__x___xx__);
        public abstract void _x_xxx___x__x____x___(string __x_x_____xxx_x____xxx__);
        private static readonly global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger _xx__xxxx_x_xx_xx_x___ = global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(_xxxxxxxxx_xxxx_xx_x_xxx("nII[o\u001B?31\u0008(\u001A\u001Cãìëç", ""));
        /// <summary>
        /// This list is public and mutable, so any code can change its contents; the first entry
        /// comes straight from the library, and the other fourteen come from the helper when the
        /// type is first used.
        /// </summary>
        public static System.Collections.Generic.List<string> _xx__x_x_xx__x_______xxx = new System.Collections.Generic.List<string>(){global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________._xxxx_x__x_x___x_x__, _xxxxxxxxx_xxxx_xx_x_xxx("ñõ\u008Füã", ""), _xxxxxxxxx_xxxx_xx_x_xxx("¤¦â\u0091\u009F", "¹Õ*\u0008¥Á"), _xxxxxxxxx_xxxx_xx_x_xxx("LN", "DúxpÖû"), _xxxxxxxxx_xxxx_xx_x_xxx("§¯", ""), _xxxxxxxxx_xxxx_xx_x_xxx("ùÐ", ""), _xxxxxxxxx_xxxx_xx_x_xxx("po", "òg\u0080;-*3ÁSÒi"), _xxxxxxxxx_xxxx_xx_x_xxx("*>", "(\u0098Ü¥X"), _xxxxxxxxx_xxxx_xx_x_xxx("\u007Fz2hb", ""), _xxxxxxxxx_xxxx_xx_x_xxx("=6", "×\u0098\u0015Í"), _xxxxxxxxx_xxxx_xx_x_xxx("\u0002\u001DWÏÇ", "\u001DE®[V\u00A0\u0099J%*»Èlî"), _xxxxxxxxx_xxxx_xx_x_xxx("\u0006\u0011", "¨+\u0018\u008AjzTð&tà©:"), _xxxxxxxxx_xxxx_xx_x_xxx("ì×\u0087óê", "áL\u0081ìZ½\u0083"), _xxxxxxxxx_xxxx_xx_x_xxx("FIi\u001B\u0006", ""), _xxxxxxxxx_xxxx_xx_x_xxx("\u009B\u0099", "`\u000E°É¨ÌP\u0094áP¯N<ê")};
        /// <summary>
        /// A null argument adds nothing, but the start attempt still runs; if the list is empty,
        /// the new task sees a count of zero and ends at once.
        /// </summary>
        public static void _x__xx_x_xx__x_xxxx_x__x(Action _x_xx_xx__xxx__xx__x____) {
            if (_x_xx_xx__xxx__xx__x____ != null) {
                __x___x_xx___x_xxxxxx_x.Add(_x_xx_xx__xxx__xx__x____);
            }
            __xx_x____xxxx_x_xx_x___();
        }
        public static void ____xx_xx____x__x____x_x(Action __xx_xxx_x_xxx__x__x____) {
            // Only the first matching entry is removed, so an action registered twice stays listed
            // once.
            __x___x_xx___x_xxxxxx_x.Remove(__xx_xxx_x_xxx__x__x____);
        }
        private static List<Action> __x___x_xx___x_xxxxxx_x = new(){};
        private static bool __x_xx_x__xxxxxxxx_xxxxx = false;
        private static void __xx_x____xxxx_x_xx_x___() {
            if (__x_xx_x__xxxxxxxx_xxxxx) {
                return;
            }
            // The flag is set before Task.Run, so further registrations return early while this
            // task lives.
            __x_xx_x__xxxxxxxx_xxxxx = true;
            Task.Run(() => {
                while (__x___x_xx___x_xxxxxx_x.Count > 0) {
                    try {
                        // A concurrent change to the list throws InvalidOperationException here,
                        // which is ignored so that the next iteration starts a new pass.
                        foreach (Action _x_xxxx___________ in __x___x_xx___x_xxxxxx_x) {
                            _x_xxxx___________();
                        }
                    } catch (System.InvalidOperationException) {
                    } catch (Exception ex) {
                        // Any other exception is logged, and the loop carries on, so a failing
                        // action is called again on the next pass.
                        _xx__xxxx_x_xx_xx_x___.____xx____x____xx_______(global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(_xxxxxxxxx_xxxx_xx_x_xxx("íÑ£µ¤¾\u0081\u009D\u0095\u0093Þcuw~R]YXPe(&(\u0008\u0006\u0008V\u000EôîþõÃÏËÖ×ùê", ""), $"{ex}"), new object[] {}), 51);
                    }
                    // Because the sleep sits outside the try, every iteration waits 100 ms,
                    // including passes cut short by an exception, so a failing action runs no more
                    // often than every 100 ms.
                    System.Threading.Thread.Sleep(100);
                }
                // The flag is cleared only after the list was seen empty, so the next registration
                // can start a new task.
                __x_xx_x__xxxxxxxx_xxxxx = false;
            });
        }
        /// <summary>
        /// This is the same transform as in the other base: each character is XORed with (K + 7·i)
        /// % 255, where K is the sum of the second argument's first four characters; if they sum to
        /// 400, index 0 uses 145 and index 3 uses 166.
        /// </summary>
        private static string _xxxxxxxxx_xxxx_xx_x_xxx(string _x_x_xx_xxxx____xx___xxx, string _xxx__xxxx_xxxxxx_x_x_x_) {
            char _x_xx__x_______ = (char)(_xxx__xxxx_xxxxxx_x_x_x_[0] + _xxx__xxxx_xxxxxx_x_x_x_[1] + _xxx__xxxx_xxxxxx_x_x_x_[2] + _xxx__xxxx_xxxxxx_x_x_x_[3]);
            char[] ___xx__x_xxx___xx_x = _x_x_xx_xxxx____xx___xxx.ToCharArray();
            for (int __x_xx_x_________ = 0; __x_xx_x_________ < ___xx__x_xxx___xx_x.Length; __x_xx_x_________++) {
                ___xx__x_xxx___xx_x[__x_xx_x_________] = (char)(___xx__x_xxx___xx_x[__x_xx_x_________] ^ (_x_xx__x_______ + __x_xx_x_________ * 7) % 255);
            }
            return new string(___xx__x_xxx___xx_x);
        }
    }
}
