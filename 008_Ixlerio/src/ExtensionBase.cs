/*
 * Declares the operations an extension must supply: command registration, initialization, key
 * support checks, item lookup, open and execute. It also holds a static list of supported keys and
 * runs one process-wide background loop that calls each added timer action about every 100
 * milliseconds until the action list becomes empty.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace Ixlerio {
    public abstract class ExtensionBase {
        private static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(DecodeString("x_;)a\u0005-\u0001\u0007\u001E:èâíþùÑ", "[¿¡vw"));
        
        /// <summary>
        /// A null action is not stored, but the call still starts the loop if none is running; with
        /// an empty list that loop ends at once.
        /// </summary>
        public static void AddTimerAction(Action action) {
            if (action != null) {
                TimerActions.Add(action);
            }
            StartTimerLoop();
        }
        
        public static void RemoveTimerAction(Action action) {
            TimerActions.Remove(action);
        }
        
        public static List<string> SupportedKeys = new List<string> {__x_x_xx__x_x_xxxxx___x_.__x_xx_xxxx__x_x_xxxx, 
                DecodeString("PRn\u001F\u0002", ""), 
                DecodeString("[+a\u0014\u0018", ""), 
                DecodeString("¿\u0083", "q0ßZÐðÒ+`"), 
                DecodeString("\u0015\u001D", "\u0010\u0089âôàã"), 
                DecodeString("áø", "lºçum\u0088\rÕa\u0082/"), 
                DecodeString("\u0084\u009B", ""), 
                DecodeString("ÈÜ", ".\u00184'î\u0012¿=3"), 
                DecodeString("\u0012á§ß×", "YqÜÔ\u001F\u0084n"), 
                DecodeString("àù", "kA\u009DDö-\u001F"), 
                DecodeString("=4L& ", "°V[ð:\u001AÔT"), 
                DecodeString("8#", "xÂ°\\Ø~`¹¬T\u001A"), 
                DecodeString("\u008Bw'SJ", "é K¦\u001Bn'yb"), 
                DecodeString("eh\u000Eze", ""), 
                DecodeString("ÅË", "%Æ\nÀo\u0095}")
        };
        
        public abstract void RegisterCommand(string name, string title, string description, Action<Action> handler);
        
        public abstract void Initialize();
        
        public abstract bool IsSupported(string key);
        
        public abstract List<string> GetItems(string key);
        
        public abstract void Open(string value);
        
        public abstract void Execute(string value);
        
        /// <summary>
        /// The timerRunning flag keeps a single loop running, and the count is checked on each
        /// pass, so removing the last action ends the loop after its current pass.
        /// </summary>
        private static void StartTimerLoop() {
            if (timerRunning) {
                return;
            }
            timerRunning = true;
            Task.Run(delegate {
                while (TimerActions.Count > 0) {
                    try {
                        // Adding or removing an action during this iteration makes the enumerator
                        // throw InvalidOperationException, which is ignored; the pass ends early
                        // and the next pass starts over.
                        foreach (Action action in TimerActions) {
                            action();
                        }
                    } catch (InvalidOperationException) {
                    } catch (Exception ex) {
                        Logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("r@PD3/2,:\u0002M\u0011\u0003áìàã÷ÊÂ\u0093Þ´º¦¸ºÄ\u0098\u0082\u009Cmdl~xG@\u0008\u0019", "") + string.Format("{0}", ex), Array.Empty<object>()), 51);
                    }
                    
                    // The pause follows both completed and failed passes, so a throwing action
                    // runs at most about ten times a second.
                    global::System.Threading.Thread.Sleep(100);
                }
                
                timerRunning = false;
            });
        }
        
        protected ExtensionBase() {
        }
        
        /// <summary>
        /// Each char is XORed with (seed + 7 × index) mod 255, where seed is the sum of the first
        /// four key chars; for example, a seed of 300 gives mask 59 at index 2. Applying it twice
        /// returns the input.
        /// </summary>
        private static string DecodeString(string text, string key) {
            char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)((uint)chars[i] ^ (uint)(seed + i * 7) % 255u);
            }
            return new string(chars);
        }
        
        
        private static List<Action> TimerActions = new List<Action>();
        
        private static bool timerRunning = false;
    }
}
