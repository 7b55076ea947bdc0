namespace Ixlerio
{
    public abstract class FrontEnd
    {
        public static void RegisterPoller(System.Action poller)
        {
            Pollers.Add(poller);
            EnsurePolling();
        }

        public static void UnregisterPoller(System.Action poller)
        {
            Pollers.Remove(poller);
        }

        private static void EnsurePolling()
        {
            if (isPolling) {
                return;
            }

            isPolling = true;
            System.Threading.Tasks.Task.Run(delegate {
                while (Pollers.Count > 0) {
                    try {
                        foreach (System.Action poller in Pollers) {
                            poller.Invoke();
                        }
                    } catch (System.InvalidOperationException) {
                    } catch (System.Exception e) {
                        Logger.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(System.String.Concat(Decode("óÃÑÃ²¬³£»\u0081Ì\u0096\u0082al`cwJB\u0013^4:&8:D\u001F\u0017\u0001ô§üðÿÌÍßÑË¯¢ºáÂ", ""), $"{e}"), System.Array.Empty<System.Object>()), 60);
                    }
                    System.Threading.Thread.Sleep(100);
                }
                isPolling = false;
            });
        }

        public enum ResolveResult
        {
            None = 0,
            Handled = 1,
            NotHandled = 2,
            Error = 3
        }

        public abstract ResolveResult Resolve(System.String key, out System.Object result, System.Boolean flag);

        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(Decode("õ\u00A0¶²ôµ\u008D\u0097\u0082¯`o|}OAUSO", "¼\u009836©\u0018¼ø"));

        static System.String Decode(System.String text, System.String key)
        {
            var seed = (System.Char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (System.Int32 i = 0; i < chars.Length; i++) {
                chars[i] = (System.Char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new System.String(chars);
        }

        static readonly System.Collections.Generic.List<System.Action> Pollers = new System.Collections.Generic.List<System.Action>();
        static System.Boolean isPolling = false;
    }
}
