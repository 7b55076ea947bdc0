/*
 * Builds a panel the first time it is asked for: a text viewer filled from an embedded resource,
 * with a column of labelled buttons below it. A global flag picks the resource and the set of
 * buttons, and the build method's argument can drop one of them. Each button runs one of the
 * public handlers, which open a view through `MainMenu` or pass a value to another type. The
 * `initialized` flag ties the build and disposal methods together, so disposal releases the viewer
 * only once it exists. Literal text is stored scrambled and recovered through `Decode`.
 */
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class _x__xx___x_____x______x
    {
        /// <summary>
        /// True once the build method has run. It makes later builds no-ops and tells the disposal
        /// method that `viewer` has been created.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Created only by the build method. It stays null until that runs, which is why disposal
        /// checks `initialized` first.
        /// </summary>
        private WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__.__xxxxxxxx_xxxx____xxxx viewer;
        /// <summary>
        /// Root widget for the host to place. It is null until the build method has run.
        /// </summary>
        public Widget _xx_xx_xx_x_x_xx__xx_xxx { get; private set; }

        #region " Constructor and Destructor "
        public _x__xx___x_____x______x()
        {
            this.initialized = false;
        }

        /// <summary>
        /// Disposes the viewer only if the panel was built. Before that `viewer` is null and
        /// calling `Dispose` on it would throw.
        /// </summary>
        public void _x_xx_x__x_x__x__xx__x_x()
        {
            if (this.initialized)
            {
                this.viewer.Dispose();
            }
        }
        #endregion

        #region " Methods "
        /// <summary>
        /// When `suppressSecondAction` is true, the second label and button pair is left out even
        /// if the global flag would show it. The argument has no effect on the other branch.
        /// </summary>
        internal void _x_x__x___x__x_xx_xx_x_x(bool suppressSecondAction)
        {
            if (!this.initialized)
            {
                // Set before any widget is built, so a second call, even one made while this one
                // runs, skips the whole block.
                this.initialized = true;
                VBox root = new VBox()
                {
                    BackgroundColor = __xxxxxxxxxxx_x___xx._x_xxxx_xxx__xxxx_x___xx
                };
                this._xx_xx_xx_x_x_xx__xx_xxx = root;
                this.viewer = new WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__.__xxxxxxxx_xxxx____xxxx(Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x.__xx_x__x_xxxxx, false, true, false);
                this.viewer.BackgroundColor = __xxxxxxxxxxx_x___xx._x_xxxx_xxx__xxxx_x___xx;
                this.viewer.MarginLeft = 60;
                this.viewer.MarginRight = 60;
                this.viewer.MarginTop = 60;
                this.viewer.__x__x____x___xxx_x_xx_x.Organizer.____x_xx___xxx_x___x_x__(0, 0, 5, 5);
                root.PackStart(this.viewer);
                string resourceName;
                var showFirstAction = false;
                var showSecondAction = false;
                var showThirdAction = false;
                var showAlternateAction = false;
                // True shows the first and third pairs (plus the second unless suppressed) with
                // one resource. False shows only the alternate button with another resource.
                if (_x_x__x_xx_xx_xx__xx._x_xxx_x__xx_xxxx_x_x_x_)
                {
                    showFirstAction = true;
                    showThirdAction = true;
                    resourceName = Decode("ÓîþúÏÊË\u009BÈ»¾", "åÆ¬ÿ²\u0092Þ¢");
                    if (!suppressSecondAction)
                    {
                        showSecondAction = true;
                    }
                }
                else
                {
                    resourceName = Decode("", "&Sa\u0080DF");
                    showAlternateAction = true;
                }

                string content;

                // The resource name is a decoded prefix followed by the chosen name. If no
                // resource matches, the stream is null and the `StreamReader` constructor throws
                // `ArgumentNullException`.
                using (var stream = System.Reflection.Assembly.GetAssembly(typeof(WelreLio.__x_x__xxx_x_______xxx_._x__xx___x_____x______x)).GetManifestResourceStream(Decode("vAUuL$%=t%\r\u001C\u001D\tëû¼", "¤å·º×¹\u0098\u0081") + resourceName))
                {
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        content = reader.ReadToEnd();
                    }
                }

                // The whole resource text is handed to the viewer in one assignment.
                this.viewer.___x__xxxx_x_x__x___ = content;
                // Packed after the viewer, so the buttons appear below the text with a 30-pixel
                // gap.
                var actions = new VBox()
                {
                    MarginLeft = 60,
                    MarginRight = 60,
                    MarginTop = 30,
                    Spacing = 5
                };
                root.PackStart(actions);
                // Each pair is a label followed by a button with a 15-pixel bottom margin. Pairs
                // are added in the order first, second, third, so that is their vertical order.
                if (showFirstAction)
                {
                    {
                        var withBlock1 = new _x_xx___xxx___xx__xx_x(Decode("û?µ\u008DÔÝÓîþúÏÊË\u009BÈ»¾", ""));
                        actions.PackStart(withBlock1);
                    }

                    {
                        var withBlock = new ____xx_xxxxxx_____xxxxx(Decode("\u001B-\u0003\u000C\0\u001E¢è°ÆëÌÏØ\u0097\u0092¼®¤©Ä©\u0080\u0098hf", "81/¿\u009A"))
                        {
                            MarginBottom = 15
                        };
                        withBlock.Clicked += (sender, e) =>
                        {
                            this._x_xx_xxxx__xx_xx__x___x();
                        };
                        actions.PackStart(withBlock);
                    }
                }

                if (showSecondAction)
                {
                    {
                        var withBlock3 = new _x_xx___xxx___xx__xx_x(Decode("2\u008DÈ\u008DÕØ³à¡Ã±çÊ´ÎÁÐ", ""));
                        actions.PackStart(withBlock3);
                    }

                    {
                        var withBlock2 = new ____xx_xxxxxx_____xxxxx(Decode("F~\u007FvH", "\u0080þÒ·©?í{"))
                        {
                            MarginBottom = 15
                        };
                        withBlock2.Clicked += (sender, e) => { this.___x_xxxx__xxxxxxx__x(); };
                        actions.PackStart(withBlock2);
                    }
                }

                if (showThirdAction)
                {
                    {
                        var withBlock5 = new _x_xx___xxx___xx__xx_x(Decode("2\u008DÈ\u008DÕØ³à¡Ã", ""));
                        actions.PackStart(withBlock5);
                    }

                    {
                        var withBlock4 = new ____xx_xxxxxx_____xxxxx(Decode("ÑòÖÂÆÏâ¨ð\u0095¬\u0084\u0085\u009DÚd{\u007Fz>qDVx3)&8}\\", "\u00139\u0090»:°x4"))
                        {
                            MarginBottom = 15
                        };
                        withBlock4.Clicked += (sender, e) =>
                        {
                            this.___xxx__x_x___x____xxxxx();
                        };
                        actions.PackStart(withBlock4);
                    }
                }

                // Only reached when the flag is false. This branch adds a button with no label
                // above it.
                if (showAlternateAction)
                {
                    {
                        var withBlock6 = new ____xx_xxxxxx_____xxxxx(Decode("", ""))
                        {
                            MarginBottom = 15
                        };
                        withBlock6.Clicked += (sender, e) =>
                        {
                            this._xxx_x_xxx___x_xx_xx_x__();
                        };
                        actions.PackStart(withBlock6);
                    }
                }
            }
        }

        #region " Events "

        /// <summary>
        /// Opens a view through `MainMenu`'s generic method, passing a new object built from a
        /// shared static value. The third and alternate handlers do the same with other view types.
        /// </summary>
        public void _x_xx_xxxx__xx_xx__x___x()
        {
            MainMenu.__x_xxx__x______xx_x_<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_xx_xxx__x_____x_x_xx>().___xxxx__xx__x___x__xxx_(new _x____x____xx_x_xx_x_x_(_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_));
        }

        public void ___xxx__x_x___x____xxxxx()
        {
            MainMenu.__x_xxx__x______xx_x_<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_xxxxxx__x__x__xxx__xx>().___xxxx__xx__x___x__xxx_(new _x____x____xx_x_xx_x_x_(_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_));
        }

        /// <summary>
        /// Passes a value fetched from a static type to another static method instead of opening a
        /// view.
        /// </summary>
        public void ___x_xxxx__xxxxxxx__x()
        {
            ___x__xx_x____x___x_xxx_.____x_xx_______x___xxx__(_x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.___x___x_xxx_____xxx__());
        }

        public void _xxx_x_xxx___x_xx_xx_x__()
        {
            MainMenu.__x_xxx__x______xx_x_<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x__x_xx______x_x_____x>().___xxxx__xx__x___x__xxx_(new _x____x____xx_x_xx_x_x_(_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_));
        }
        #endregion

        /// <summary>
        /// Each character is XORed with `(seed + i*7) % 255`, where `seed` is the sum of the first
        /// four key characters. For example, a key summing to 300 masks index 0 with 45 and index 1
        /// with 52. The key must have at least four characters.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        #endregion

        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Log = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(Decode("", "ù\"\ni\u00AD"));
    }
}
