/*
 * Declares the GetValue lookup, which returns a ValueState, hands the value back through an out
 * parameter and takes a flag for whether a cache may be used. It also provides a static
 * subscribe-and-poll mechanism: subscribed handlers are called on a background task about every
 * 100 ms until none remain.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio;
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace Ixlerio
{
    public abstract class ValueProvider
    {
        private static readonly global::WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("/\u000e\b\u0018®ÓëíèñÏÒ×Ø¨¤®¾\u0090", "/{\u00818°Ü\u008ABG"));
        private static List<Action> handlers = new List<global::System.Action>();
        private static bool isRunning = false;

        public abstract ValueProvider.ValueState GetValue(string key, out object value, bool useCache);


        public static void Subscribe(Action handler)
        {
            // A null handler is stored as given. When the loop reaches it, the
            // NullReferenceException is caught and logged, and handlers after it are not called on
            // that pass.
            handlers.Add(handler);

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
                while (handlers.Count > 0)
                {
                    try
                    {
                        foreach (var handler in handlers)
                        {
                            handler();
                        }

                        // The sleep is inside the try, so after a caught exception the next pass
                        // starts without the 100 ms pause.
                        System.Threading.Thread.Sleep(100);
                    }

                    catch (InvalidOperationException)
                    {
                        /* ignored */
                    }
                    catch (Exception exc)
                    {
                        Logger._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("¶\u0084\u0094\u0080pbmayG\nT@\\#= 2\r\u0007P\u0013\u000b÷åýý\u0081ÜÊÎÉä¹·º\u008f\u0080\u0080\u009c\u0088md|#\0", "àIÈð\u0015´K\u001C") + string.Format("{0}", exc)), 60);
                    }
                }

                isRunning = false;
            });
        }

        private static string Decode(string text, string key)
        {
            // Each char is XORed with (seed + 7*i) % 255, where seed is the sum of key[0..3]; with
            // a sum of 300, the mask at i = 1 is 307 % 255 = 52.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }


        public enum ValueState : int
        {
            /// <summary>
            /// Unknown is 0, the default value of an uninitialized ValueState.
            /// </summary>
            Unknown = 0,
            Found = 1,
            NotFound = 2,
            Error = 3,
        }
    }
}
