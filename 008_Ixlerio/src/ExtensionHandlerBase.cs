/*
 * Declares Resolve, through which a handler looks up a value for a key and, when asked, creates
 * it, reporting the outcome as a ResolveResult. It also runs its own static background loop,
 * separate from the one in ExtensionBase, that calls each added timer action about every 100
 * milliseconds until the action list is empty.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace Ixlerio {
    public abstract class ExtensionHandlerBase {
        private static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(DecodeString("Iljv0qIKN\u0013-,9:\n\u0002\u0008\u001Cò", "\u0092t\u0086t"));
        
        /// <summary>
        /// Every call tries to start the loop, which returns at once if one is already running.
        /// </summary>
        public static void AddTimerAction(Action action) {
            TimerActions.Add(action);
            StartTimerLoop();
        }
        
        public enum ResolveResult : int {
            
            None = 0,
            
            Found = 1,
            
            Created = 2,
            
            Failed = 3,
        }
        
        /// <summary>
        /// The create flag asks the handler to make the value if it is missing, and the returned
        /// ResolveResult tells the caller whether the value was found, created, or whether the
        /// attempt failed.
        /// </summary>
        public abstract ResolveResult Resolve(string key, out object value, bool create);
        
        public static void RemoveTimerAction(Action action) {
            TimerActions.Remove(action);
        }
        
        /// <summary>
        /// Decodes the same way as the method in ExtensionBase: XOR with (seed + 7 × index) mod
        /// 255.
        /// </summary>
        private static string DecodeString(string text, string key) {
            char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)((uint)chars[i] ^ (uint)(seed + i * 7) % 255u);
            }
            return new string(chars);
        }
        
        private static void StartTimerLoop() {
            if (timerRunning) {
                return;
            }
            timerRunning = true;
            Task.Run(delegate {
                while (TimerActions.Count > 0) {
                    try {
                        foreach (Action action in TimerActions) {
                            action();
                        }
                        
                        // Here the pause sits inside the try, so a pass that throws goes straight
                        // to the next pass without waiting.
                        global::System.Threading.Thread.Sleep(100);
                    } catch (InvalidOperationException) {
                    } catch (Exception ex) {
                        Logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("åÙÛ½¼¶¹\u0095\u008D\u008BÖ\u0098}ovjUA@X\u001D > 0\u000E\0N\u0001\u0019ûþ±êúÅÂÓÕ«½¹¸°ßÌ", "ñJuþ") + string.Format("{0}", ex), Array.Empty<object>()), 70);
                    }
                }
                
                timerRunning = false;
            });
        }
        
        protected ExtensionHandlerBase() {
        }
        
        private static List<Action> TimerActions = new List<Action>();
        
        private static bool timerRunning = false;
    }
}
