/*
 * Declares the abstract contract for providers, a public static table of supported codes and a
 * shared background poll loop. Registering an action adds it to a static list and starts a task
 * unless one is already running; the task calls each action in order, waits 100 ms and repeats
 * until the list is empty, then clears its running flag. InvalidOperationException from a list
 * change mid-pass is ignored, while any other exception is logged and the loop carries on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio;

namespace Ixlerio
{
    public abstract class ProviderBase
    {
        /// <summary>
        /// The invoker is a delegate that accepts an Action, giving a provider a way to pass work
        /// back to the caller; the three strings are interpreted by each implementation.
        /// </summary>
        public abstract void Initialize(string first, string second, string third, System.Action<Action> invoker);

        public abstract void Shutdown();

        public abstract bool IsSupported(string code);

        public abstract List<string> GetEntries(string code);

        public abstract void Execute(string text);

        public abstract void Select(string value);

        private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Logger =
            WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("«\u0082\u0094\u0094ÒW{wuLdFP_(/#", "³\u001A¯c\n±\u0014ãtëdZ"))
        ;

        /// <summary>
        /// Public, static and mutable, so any code can add or remove codes; the first entry comes
        /// from a WelreLio constant and the rest are built by Decode when the type initializes.
        /// </summary>
        public static List<string> SupportedCodes = new List<string>()
        {
            WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x._x_x_xx_xxx____xxx__x___, Decode("áå¿Ìó", "¦·%\u0001\u0010ÖWfj"),
            Decode("\u0007\u0007]0<", "&ã²¥%;\u0007\u0003 '"), Decode("2<", "\"¿$Pì±\u00998æx\u007F"), Decode("#+", "º$\u0090×É ^¥/i"), Decode("åô", ""), Decode("n}", ",\u0091\u0083ÆÒ§G¯ÜÛ"),
            Decode(";-", "£<ò\u007F©Õ\u009D))"), Decode("ds5Qi", "ª@ë3"), Decode("sH", "SÄÌ8%\u0019"), Decode("$?u\u0011)", "dÝÝ*î¬\u0089\u0090\\g°È"), Decode("¤·", "¹\u008FµÕÑãB"), Decode("íÐ\u0086ðë", ""), Decode("S^\u001Chk", "£VØP¸¸\u0002\u0089"),
            Decode("J6", "Ã×°ìÅI×")
        };

        public static void RegisterPollAction(System.Action action)
        {
            // Null is never stored, but StartPolling still runs; with an otherwise empty list the
            // new task finds Count equal to 0 on its first check and resets the flag straight
            // away.
            if (action != null)
            {
                PollActions.Add(action);
            }
            StartPolling();
        }

        public static void UnregisterPollAction(System.Action action)
        {
            PollActions.Remove(action);
        }

        /// <summary>
        /// Same scheme as the evaluator's Decode: the seed is the sum of the first four key
        /// characters, then each character is XORed with (seed + 7 * i) % 255.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static void StartPolling()
        {
            if (isPolling)
            {
                return;
            }
            isPolling = true;
            System.Threading.Tasks.Task.Run((System.Action)(() =>
            {
                while (PollActions.Count > 0)
                {
                    try
                    {
                        // Every registered action runs on the background task's thread, not on the
                        // thread that registered it.
                        foreach (System.Action action in PollActions)
                        {
                            action();
                        }
                    }
                    catch (System.InvalidOperationException)
                    {
                    }
                    catch (System.Exception ex)
                    {
                        Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "Ì0FßAè¬") + $"{ex}"), 52);
                    }
                    // Sleeping outside the try means every pass, including one cut short by an
                    // exception, waits 100 ms before the list is checked again.
                    System.Threading.Thread.Sleep(100);
                }
                isPolling = false;
            }));
        }

        private static List<System.Action> PollActions = new List<System.Action>();

        private static bool isPolling = false;
    }
}
