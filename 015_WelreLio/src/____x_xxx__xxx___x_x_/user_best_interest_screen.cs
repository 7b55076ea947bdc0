/*
 * Builds a screen once: a control filled with the text of an embedded resource, followed by a
 * column of buttons. createwidget picks the content from a static flag. When the flag is set, it
 * adds sections wired to goto_removeitems_screen and goto_languages_screen, plus a rescan section
 * unless alreadyrestarted is true. Otherwise it adds a single button wired to goto_next_screen.
 * widgetcreated guards both createwidget, so repeat calls do nothing, and Dispose, which touches
 * the control only after it has been built.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class user_best_interest_screen
    {
        #region fields

        /// <summary>
        /// Set when createwidget starts and never reset, so the widget is built at most once per
        /// instance.
        /// </summary>
        private bool widgetcreated;
        private WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx videoControl;
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(decode("", "³Í\u0016\u000C»"));
        #endregion fields

        public Widget Widget { get; private set; }

        /// <summary>
        /// Uses the same scheme as the other decode helpers: the first four key characters are
        /// summed into a seed, and each character is XORed with (seed + 7i) % 255.
        /// </summary>
        private static string decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(chars);
        }

        public void Dispose()
        {
            // Before createwidget runs, videoControl is still null, so the guard skips disposal.
            if (widgetcreated)
            {
                videoControl.Dispose();
            }
        }

        #region constructors

        public user_best_interest_screen()
        {
            widgetcreated = false;
        }

        internal void createwidget(bool alreadyrestarted)
        {
            if (!widgetcreated)
            {
                // Set before any building, so an exception partway through still leaves it true
                // and a later call does nothing.
                widgetcreated = true;

                var container = new VBox
                {
                    BackgroundColor = ___xx_xx_____x_x__x_x.________xx_xxxxxxx_x_xx
                };
                // Widget is assigned before any children are packed, so it is null only until
                // createwidget runs.
                Widget = container;

                videoControl = new WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx(Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.AtomMinimal, false, true, false)
                {
                    BackgroundColor = ___xx_xx_____x_x__x_x.________xx_xxxxxxx_x_xx, MarginLeft = 60, MarginRight = 60, MarginTop = 60
                };
                videoControl.__xx___xx___xxxxx_xxxx_.__xxxxxx__x_xx_x_x___x_._______x______x_xx__x(0, 0, 5, 5);

                container.PackStart(videoControl);
                string video_filename;
                bool removeitemsfirst = false;
                bool restart = false;
                bool ischanginglanguages = false;
                bool isshowinginitialscreen = false;

                // restart depends on alreadyrestarted only in this branch; the other branch never
                // shows the rescan section.
                if (___xx__x_x__x_______x.____xx__xxxxx_xx_x___x)
                {
                    removeitemsfirst = true;
                    ischanginglanguages = true;
                    video_filename = decode("ÖíãõòÉÎ\u009CÍ¸³", "");
                    if (!alreadyrestarted)
                    {
                        restart = true;
                    }
                }
                else
                {
                    video_filename = decode("\u009Eµ»½\u008A\u0081\u0096×plqs3JB_Co<7\"", "~\u0097¸úÒ#°ô\u0093");
                    isshowinginitialscreen = true;
                }

                // The resource name is a decoded prefix plus the chosen file name. If no such
                // resource exists, GetManifestResourceStream returns null and the StreamReader
                // constructor throws ArgumentNullException.
                using (var WhatYouWillSee_Stream = System.Reflection.Assembly.GetAssembly(typeof(user_best_interest_screen)).GetManifestResourceStream(decode("î©\u00AD\u008D¤¼\u008D\u0085Ü½d{dbrT\u0005", "") + video_filename))
                using (var WhatYouWillSee_Reader = new System.IO.StreamReader(WhatYouWillSee_Stream))
                {
                    // The whole resource is read as one string into the control before both
                    // streams close.
                    videoControl._xxxx_xx__xx_xx______xxx = WhatYouWillSee_Reader.ReadToEnd();
                }

                var buttons = new VBox
                {
                    MarginLeft = 60,
                    MarginRight = 60,
                    MarginTop = 30,
                    Spacing = 5
                };
                container.PackStart(buttons);

                // Sections are packed in a fixed order: remove items, rescan, languages, next.
                // Each adds an element built from decoded text and then a button with a bottom
                // margin of 15, except the last, which adds only its button.
                if (removeitemsfirst)
                {
                    var removeitems = new _x____xxx__x_x__x__x_xx(decode("\u000F-*2}\u000C\u000E\u001E\t\u00A0àëáèÊÄÖ\u0098Ì²¬¦¯\u0087\u008DÏ", "É\u0082\u0085oTê"));
                    var button = new _x____x__x_x__xxx____x_(decode("E\u007FqzVL\u0010V\u001E\u00149:9\nE<\u0002\u001Cöÿ²ÛÒÆÇÛ", ""))
                    {
                        MarginBottom = 15
                    };
                    // Each handler captures this instance, so the navigation methods run on this
                    // screen object.
                    button.Clicked += (sender, args) =>
                    {
                        goto_removeitems_screen();
                        return;
                    };

                    buttons.PackStart(removeitems);
                    buttons.PackStart(button);
                }

                if (restart)
                {
                    var something_webm = new _x____xxx__x_x__x__x_xx(decode("¬·¶¯³«€‰¿¶¤x¡”®—…¿œ”³­ª©¢¹øæöäðöâ", "þ#¥\u001CBãP"));
                    var button = new _x____x__x_x__xxx____x_(decode("§\u009D\u009Ehf", "¥²\u001Bx©¼;Lm"))
                    {
                        MarginBottom = 15
                    };
                    button.Clicked += (sender, args) =>
                    {
                        rescan();
                        return;
                    };

                    buttons.PackStart(something_webm);
                    buttons.PackStart(button);
                }

                if (ischanginglanguages)
                {
                    var languages = new _x____xxx__x_x__x__x_xx(decode(")óíãùûÏÃÓ\u009B¤»¿ºþ±\u0084\u0096¸phyy>\u001D\u0013", "p\\³ûÞ\nO"));
                    var button = new _x____x__x_x__xxx____x_(decode("{T0(<!|\u0002J3\n\u001Eïã´ýÐÆÝ\u0097ê\u00AD©\u0091¨\u0080\u0081\u0081ÖÅ", "¥O¿}\u0081ï"))
                    {
                        MarginBottom = 15
                    };
                    button.Clicked += (sender, args) =>
                    {
                        goto_languages_screen();
                        return;
                    };

                    buttons.PackStart(languages);
                    buttons.PackStart(button);
                }

                // Set only in the non-flag branch, where this is the only section shown.
                if (isshowinginitialscreen)
                {
                    var button = new _x____x__x_x__xxx____x_(decode("ªea|poK\nsJ^/#'{.\0\u0003\u0003", "&\u0017TgÞ?nñ0=\u00872\tÆó¬"))
                    {
                        MarginBottom = 15
                    };
                    button.Clicked += (sender, args) =>
                    {
                        goto_next_screen();
                        return;
                    };

                    buttons.PackStart(button);
                }
            }
        }

        /// <summary>
        /// All three navigation methods make the same call chain; only the generic type argument
        /// differs, and each builds a fresh argument object.
        /// </summary>
        public void goto_removeitems_screen()
        {
            ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.___x__xxxx__x____xxx__x>()._x_xx_x_xxx__xxx__xxxx_x(new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
        }

        public void goto_languages_screen()
        {
            ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.___x_xx___x_x_x_x_xx__>()._x_xx_x_xxx__xxx__xxxx_x(new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
        }

        public void rescan()
        {
            // Passes an externally computed value straight to another static method and changes
            // nothing on this screen.
            ___xx____xxxxxx_xx_x__x._x_x_x____xxx_____x_x_(___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx.____xx_x___xxx_x___xxxxx());
        }

        public void goto_next_screen()
        {
            ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__xxx_xx__xx_xx_xx_x_x_x>()._x_xx_x_xxx__xxx__xxxx_x(new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
        }

        #endregion constructors
    }
}
