namespace Ixlerio
{
    public abstract class FrontAgent
    {
        public static void RegisterPoller(System.Action poller)
        {
            if (poller != null) {
                Pollers.Add(poller);
            }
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
                        Logger.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(System.String.Concat(Decode("ØúþÚÙÕÔÊ\u00A0¨ó¿\u0099\u008B\u008A\u0086\u0089lc}:E]]_S#k!)\u0005\u000B\u0002\u0016\u0014æéú¢¿", ""), $"{e}"), System.Array.Empty<System.Object>()), 51);
                    }
                    System.Threading.Thread.Sleep(100);
                }
                isPolling = false;
            });
        }

        public abstract void Configure(System.String first, System.String second, System.String third, System.Action<System.Action> dispatcher);
        public abstract void Reset();
        public abstract System.Boolean Supports(System.String value);
        public abstract System.Collections.Generic.List<System.String> Lookup(System.String value);
        public abstract void Apply(System.String value);
        public abstract void Release(System.String value);

        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(Decode("1äòî¸ÎÔÎÞÕ\u0083¯«¶·\u0086\u0098", "\u0019d\u0085whAV"));
        public static System.Collections.Generic.List<System.String> Codes = new System.Collections.Generic.List<System.String> {
            WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x___x____x___xx__xx___x, Decode("\n\u0018PÑØ", "«XÆ¤7N¹Es:\u0002"), Decode("-!{\u001A&", "«ýâ»"), Decode("\r\u0011", "'\u001AË\\QÂ\u0089"), Decode("\0\u000E", "\u0001K]ºW"), Decode("êå", ""), Decode("Û¶", ":\u00879ÂÜ·¢¾\u0002"), Decode("-?", "G\u008Fá\u008BìBVÁ¨áÜZü|\u001Dø$\u0014"), Decode("ÜÛí\u0089\u0081", "ol\u0094B°ºD\u001FPx$´\u0003U"), Decode("\u008D\u0086", "¼¦\u00ADÒ"), Decode("\u008B\u0082Þ´M", "-Ç`\u0090-\u000C]1P\u009D_x4"), Decode("3&", "`{º¬"), Decode("»¦ô¢µ", "gD]ÂrG\u0007êÔ"), Decode("µ¸þ\u008Aµ", "oî\\\u000BÒî\u001E\u0002£f¿"), Decode("º¦", "")
        };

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
