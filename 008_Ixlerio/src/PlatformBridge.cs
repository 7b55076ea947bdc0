/*
 * Declares the operations each platform implementation supplies (initialize, refresh, support
 * check, list lookup, command execution, notification), plus a process-wide set of handlers polled
 * in the background. Subscribe adds a handler and starts the loop if it is not already marked as
 * running. The loop calls the registered handlers in order, sleeps 100 ms and repeats until the
 * list is empty, then resets its flag so a later Subscribe starts it again. The logger name and
 * the KnownCodes entries are built through Decode when the type is initialized.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio;
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace Ixlerio
{
    public abstract class PlatformBridge
    {
        private static readonly global::WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger = global::WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("{RD$b\0*\u0004\u0004\u00035\u0015áèùüÒ", "ÅÇ¾ãT\u000C\u0003\u0098"));
        private static List<Action> handlers = new List<global::System.Action>();
        /// <summary>
        /// Stops StartLoop from queuing a second task while one is marked as running; the task
        /// clears it once the handler list is empty.
        /// </summary>
        private static bool isRunning = false;
        public static List<String> KnownCodes = new System.Collections.Generic.List<System.String>
        {
            global::WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__.__x_x__xxxxxxx_xx_x____x,
            Decode("~L\u0004ed", "R\u001Cõ¶\u000BJ"),
            Decode("ÃÃ\u0099ü\u0080", "xõü;^x"),
            Decode("ÇË", ">Äf::Y"),
            Decode(":\0", ""),
            Decode("KF", "ÀàN>"),
            Decode("\u0005\u0018", ",x#\u009b¾Ü"),
            Decode("qk", "{¢\u000fêãè^.Éc\\."),
            Decode("ne#[S", "³¥\u0004¢îE·Ö\u00adù´7"),
            Decode("\u009b\u0090", ""),
            Decode("\0\u001bQÍÅ", "Áí\u009a$zé\u009ek±\u0082ðrÌß<ï1§"),
            Decode("y|", "Æó .ík\u000f"),
            Decode("Ôß\u009fû\u0092", ""),
            Decode("ÕØ\u009eê\u0095", "Ñr10%\u0083"),
            Decode("\u0091\u009f", "æÔCã\u0097¦ð/"),
        };

        public abstract void Initialize(string name, string path, string options, Action<Action> dispatcher);

        public abstract void Refresh();

        public abstract bool IsSupported(string value);

        public abstract List<string> GetList(string key);

        public abstract void Execute(string command);

        public abstract void Notify(string message);

        /// <summary>
        /// Registrar eventos que todas as plataformas devem disparar
        /// para uma mesma forma de tirar uma screenshot ou
        /// iniciar alguma ação em outra plataforma via pub sub
        /// </summary>
        public static void Subscribe(Action handler)
        {
            // A null handler is not stored, but the loop is still started; with an empty list the
            // task exits at once and resets isRunning.
            if (handler != null)
            {
                handlers.Add(handler);
            }
            StartLoop();
        }

        public static void Unsubscribe(Action handler)
        {
            handlers.Remove(handler);
        }

        private static void StartLoop()
        {
            if (isRunning)
            {
                return;
            }

            isRunning = true;

            Task.Run(() =>
            {
                // The loop exits after the last handler is unsubscribed. An
                // InvalidOperationException, such as the one List<T> raises when it changes during
                // the foreach, is swallowed, and the pass is retried after the sleep.
                while (handlers.Count > 0)
                {
                    try
                    {
                        foreach (var handler in handlers)
                        {
                            handler();
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        /* ignored */
                    }
                    catch (Exception exc)
                    {
                        Logger._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "p\u001a`¯@ï\u009dfý,Ç\u000bæ") + string.Format("{0}", exc)), 51);
                    }

                    System.Threading.Thread.Sleep(100);
                }

                isRunning = false;
            });
        }

        private static string Decode(string text, string key)
        {
            // The mask for position i is (seed + 7*i) % 255, with seed the sum of the first four
            // key chars; with seed 100, the char at i = 3 is XORed with 121, so only its low 8
            // bits change.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
