/*
 * Defines an abstract base for key lookups that report one of four outcomes, plus a process-wide
 * polling loop. Subscribe stores a callback and starts a single background task that calls every
 * stored callback roughly every 100 ms while any remain. Unsubscribe only removes the callback.
 * Once the list is empty, the task ends and clears its flag, so the next Subscribe starts a new
 * one.
 */
using System.Collections.Generic;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;

namespace Ixlerio
{
    public abstract class Resolver
    {
        private static readonly ILogger Logger = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(Decode("\u00043'\u0005E&\u001CøóÜðÿÌÍßÑÅ£¿", "'Z¦'}¯"));
        public enum ResolveResult
        {
            None,
            Found,
            Pending,
            Failed
        }
        /// <summary>
        /// Implementations return the outcome and hand the found object back through value. This
        /// base class gives refresh no meaning of its own.
        /// </summary>
        public abstract Resolver.ResolveResult Resolve(string key, out System.Object value, bool refresh);
        static private List<System.Action> Subscribers =
          new List<System.Action>();
        static private System.Boolean IsPolling = false;
        public static void Subscribe(System.Action subscriber)
        {
            Subscribers.Add(subscriber);
            StartPolling();
        }
        public static void Unsubscribe(System.Action subscriber)
        {
            Subscribers.Remove(subscriber);
        }
        private static void StartPolling()
        {
            // The flag stops a second Subscribe from starting another task while one runs. It is
            // reset only after the loop sees an empty list.
            if (IsPolling) return; IsPolling
              = true; System.Threading.Tasks.Task.Run((System.Action)(delegate ()
            {
                while (Subscribers.Count > 0)
                {
                    try
                    {
                        // If Subscribe or Unsubscribe changes the list mid-pass, the enumerator
                        // throws InvalidOperationException. The catch below swallows it, and
                        // because Sleep is inside the try, the next pass starts at once from the
                        // first callback. Any other exception is logged and the loop carries on.
                        foreach (System.Action subscriber in Subscribers)
                        {
                            subscriber.Invoke();
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                    catch (System.InvalidOperationException)
                    {
                    }
                    catch (System.Exception e)
                    {
                        Logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("ÜþòæÕÉÐÎ¤¬ï³¥\u0087\u008E\u0082\u008Dhga6yQY[W'g:0$\u0017J\u0003\u001D\u001CéêúòÖÀßÙ\u0084å", "\u008Fúù\u0005\u000C2") + $"{e}", System.Array.Empty<object>()), 60);
                    }
                }IsPolling = false;
                return;
            }));
        }
        /// <summary>
        /// Each char is XORed with (seed + index * 7) % 255, where seed is the sum of the first
        /// four key chars. With seed 10, the first three chars get masks 10, 17 and 24.
        /// </summary>
        private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            } return new string(chars); }
    }
}
