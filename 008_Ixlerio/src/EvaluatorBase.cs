/*
 * Declares an abstract evaluator contract and a process-wide poll loop shared by every evaluator
 * type. Registering an action adds it to a static list and starts a background task if none is
 * running; that task calls each action, sleeps 100 ms and repeats until it finds the list empty,
 * then clears the running flag. A list change during a pass raises InvalidOperationException,
 * which is swallowed, skipping that pass's sleep, before the next pass begins.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio;

namespace Ixlerio
{
    public abstract class EvaluatorBase
    {
        public enum EvaluationResult : int
        {
            Unknown,
            Valid,
            Invalid,
            Incomplete
        }

        /// <summary>
        /// Implementations report the outcome as an EvaluationResult and hand any computed value
        /// back through result; the meaning of strict is left to them.
        /// </summary>
        public abstract EvaluationResult Evaluate(string input, out object result, bool strict);

        public static void RegisterPollAction(System.Action action)
        {
            PollActions.Add(action);
            StartPolling();
        }

        public static void UnregisterPollAction(System.Action action)
        {
            // Removing an action does not stop a running loop at once; the task exits only when
            // the list is empty at the start of a pass.
            PollActions.Remove(action);
        }

        private static void StartPolling()
        {
            if (isPolling)
            {
                return;
            }
            // The flag is set before the task starts, so registrations made while a loop runs
            // return early instead of launching another.
            isPolling = true;
            System.Threading.Tasks.Task.Run((System.Action)(() =>
            {
                while (PollActions.Count > 0)
                {
                    try
                    {
                        foreach (System.Action action in PollActions)
                        {
                            action();
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                    catch (System.InvalidOperationException)
                    {
                    }
                    catch (System.Exception ex)
                    {
                        Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "Ìx)Ø¶ªÐ\u008C¶.óª\u001B") + $"{ex}"), 60);
                    }
                }
                isPolling = false;
            }));
        }

        private static string Decode(string data, string key)
        {
            // The seed is the sum of the first four key characters, so the key needs at least
            // four; each character is then XORed with (seed + 7 * i) % 255, e.g. a seed of 400
            // gives masks 145, 152 and 159 for positions 0 to 2.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Logger =
            WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("x_;)a\u00028\u001C\u001F \u001CãèéûõÙÏÃ", "¬ú2Yçg~ÛdÈ"));

        private static List<System.Action> PollActions = new List<System.Action>();

        private static bool isPolling = false;
    }
}
