/*
 * Sets out the contract for a storage backend: start it with a name, path, options and dispatcher,
 * shut it down, and check, list, delete or open entries by path. The class also keeps a shared
 * list of known names and a process-wide handler loop. AddHandler stores a handler and starts one
 * background task, which calls every stored handler and then sleeps 100 ms, repeating while any
 * handler remains. When the handler list empties, the task exits and clears its flag, so a later
 * AddHandler starts a fresh task.
 */
using System.Collections.Generic;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;

namespace Ixlerio
{
    public abstract class StorageProvider
    {
        private static readonly ILogger Logger = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(Decode("ïÎÈØî\u0094¾°°\u008F©\u0099\u009Dclkg", "BÓ2\\\u0006ÙR\u009D"));
        /// <summary>
        /// The dispatcher takes an Action. When and where that work runs is left to whoever
        /// supplies it, not to this contract.
        /// </summary>
        public abstract void Initialize(string name, string path, string options, System.Action<System.Action> dispatcher);
        public abstract void Shutdown();
        public abstract bool Exists(string path);
        public abstract System.Collections.Generic.List<string> List(string path);
        public abstract void Delete(string path);
        public abstract void Open(string path);
        /// <summary>
        /// This is a public, mutable static list, so any code can add or remove names. The first
        /// entry is a constant defined elsewhere. The rest are built by Decode when the type is
        /// first initialized.
        /// </summary>
        public static System.Collections.Generic.List<string> KnownNames = new System.Collections.Generic.List<string>()
        {
            WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x._________x__xx___xxxxx__, Decode("\u001Bë¡ÆÉ", ""), Decode("\u009Em'VZ", "MÞöØ("), Decode("\u00A0ª", "%Ñ\u0084IÊ\u007F"), Decode("28", "°\u0083ÑP"), Decode("\u0092\u008D", "n \u008FÙöÐ6\u0010_"), Decode("^M", ""), Decode("H\\", ""), Decode("2\u0001G?7", "¾7³²ß"), Decode("(!", "ô\u0018}»\u001B"), Decode("xs\te}", "¶r¶6"), Decode("ôç", "\n¨\u001E³¼\u0004V"), Decode("\u0008\u000B«ÏÆ", "Æ~EíÎ'<\u0007pÜ"), Decode("", ""), Decode("oU", "")
        };
        /// <summary>
        /// A null handler is not stored, but polling still starts. If no handlers are stored, the
        /// task sees a count of zero, clears the flag and exits at once.
        /// </summary>
        public static void AddHandler(System.Action handler)
        {
            if (handler != null)
            {
                Handlers.Add(handler);
            }
            StartPolling();
        }
        private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            } return new string(chars); }
        /// <summary>
        /// Removing the last handler does not stop the task immediately. It ends when the next
        /// while check sees an empty list.
        /// </summary>
        public static void RemoveHandler(System.Action handler)
        {
            Handlers.Remove(handler);
        }
        static private List<System.Action>
          Handlers = new List<System.Action>();
        static private System.Boolean
          IsPolling = false;
        private static void StartPolling()
        {
            if (IsPolling) return; IsPolling
              = true; System.Threading.Tasks.Task.Run((System.Action)(delegate ()
            {
                while (Handlers.Count > 0)
                {
                    try
                    {
                        // A change to Handlers during this foreach throws
                        // InvalidOperationException. That exception is swallowed, and the pass is
                        // abandoned and retried after the sleep.
                        foreach (System.Action handler in Handlers)
                        {
                            handler.Invoke();
                        }
                    }
                    catch (System.InvalidOperationException)
                    {
                    }
                    catch (System.Exception e)
                    {
                        Logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("½\u0081\u0093\u0085uipnDL\u000FSE'.\"-\t\u0008\0U\u0018öøøöø\u0086ÞÄÞ®¥³¿»\u0086\u0087ÉÚ", "") + $"{e}", System.Array.Empty<object>()), 52);
                    }
                    // The sleep sits outside the try, so every pass waits 100 ms, including one
                    // cut short by a list change or a logged error. This keeps a failing handler
                    // from spinning the loop.
                    System.Threading.Thread.Sleep(100);
                }IsPolling = false;
                return;
            }));
        }
    }
}
