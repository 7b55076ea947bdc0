/*
 * Declares an abstract base whose one abstract method returns a four-valued status and passes an
 * object back through an out parameter, and it supplies a shared static polling loop. Registering
 * an action adds it to a static list and starts a background task, unless a static flag says one
 * is already running. The task calls every listed action in turn, pauses 100 ms after each full
 * pass, and stops once the list is empty, which is how unregistering the last action ends it.
 */
namespace Ixlerio {
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using WelreLio;
    public abstract class ____xx__xx_x___xx_x_x_{
        public abstract _xx_xxxx_x_x__xx____x__ ______xxxx_x___xx__xxxx(string _x__xx_x_____, out object _xx_x__x_xxxxxx_xxxxx_, bool ___x__xx_x_xx_xx__x_x_x_);
        public enum _xx_xxxx_x_x__xx____x__ {
            _x__x___x___xx__xx_x___ = 0,
            _x__x_______xxxxxxx____x = 1,
            ___x__x__x__x_xx____xxx_ = 2,
            ____x__xxxx_xx____x_x = 3
        }
        private static readonly global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger _xx_x_xx__xx_xx_x_xxx = global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(__x__x_x__x_x_x__x_x__xx("\n-57s0\u000E\n\rÒâíúûÍÃËÝÍ", ""));
        /// <summary>
        /// Each call tries to start the loop, and that does nothing if the loop is already running;
        /// adding the same action twice makes it run twice per pass.
        /// </summary>
        public static void _x_x_x_x_xxxxx_x_xxxx_(System.Action _x_xxxxx___________x_xx) {
            ___xxxx_____x_xx___x.Add(_x_xxxxx___________x_xx);
            _x_x__x_xx____xxx_x___();
        }
        /// <summary>
        /// List.Remove takes out only the first matching entry; when the list becomes empty, the
        /// loop exits after its current pass.
        /// </summary>
        public static void ______x___x____xxxxxx_xx(Action _x_xxx_xx____xxx_x__x_x_) {
            ___xxxx_____x_xx___x.Remove(_x_xxx_xx____xxx_x__x_x_);
        }
        private static List<Action> ___xxxx_____x_xx___x = new(){};
        private static bool ___xxx____x___xxxx_xx___ = false;
        private static void _x_x__x_xx____xxx_x___() {
            if (___xxx____x___xxxx_xx___) {
                return;
            }
            ___xxx____x___xxxx_xx___ = true;
            Task.Run(() => {
                while (___xxxx_____x_xx___x.Count > 0) {
                    try {
                        // If another thread changes the list during this foreach, the enumerator
                        // throws InvalidOperationException, which is swallowed, so the pass
                        // restarts without the 100 ms pause.
                        foreach (Action _x_xxxx___________ in ___xxxx_____x_xx___x) {
                            _x_xxxx___________();
                        }
                        System.Threading.Thread.Sleep(100);
                    } catch (System.InvalidOperationException) {
                    } catch (Exception ex) {
                        _xx_x_xx__xx_xx_x_xxx.____xx____x____xx_______(global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(__x__x_x__x_x_x__x_x__xx("Bp@TC_\"<*2}\u0001\u0013\u0011\u001Cðóçúò\u0083ÎÄÊÖ¨ªô¯\u0087\u0091\u0084×\u008Ccn{|L@D^Q+vs", ""), $"{ex}"), new object[] {}), 60);
                    }
                }
                // This is reached only after the list was seen empty, so a later registration can
                // start a fresh task.
                ___xxx____x___xxxx_xx___ = false;
            });
        }
        /// <summary>
        /// XORs each character with (K + 7·i) % 255, where K is the sum of the first four
        /// characters of the second argument and i is the index; with K = 300, index 0 uses 45 and
        /// index 1 uses 52. Running it twice with the same second argument gives back the input.
        /// </summary>
        private static string __x__x_x__x_x_x__x_x__xx(string __xx_x____x_x___x_xxxxx, string _xxx____xxxx_x__x_x_xxx_) {
            char _x_xx__x_______ = (char)(_xxx____xxxx_x__x_x_xxx_[0] + _xxx____xxxx_x__x_x_xxx_[1] + _xxx____xxxx_x__x_x_xxx_[2] + _xxx____xxxx_x__x_x_xxx_[3]);
            char[] ___xx__x_xxx___xx_x = __xx_x____x_x___x_xxxxx.ToCharArray();
            for (int __x_xx_x_________ = 0; __x_xx_x_________ < ___xx__x_xxx___xx_x.Length; __x_xx_x_________++) {
                ___xx__x_xxx___xx_x[__x_xx_x_________] = (char)(___xx__x_xxx___xx_x[__x_xx_x_________] ^ (_x_xx__x_______ + __x_xx_x_________ * 7) % 255);
            }
            return new string(___xx__x_xxx___xx_x);
        }
    }
}
