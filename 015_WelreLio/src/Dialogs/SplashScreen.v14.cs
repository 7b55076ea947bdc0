/*
 * Shows a splash window. Its image is drawn at half size, and on top of it sit a message, a help
 * link, a close link and text read from an embedded resource. With wait set, a five-second
 * countdown keeps the window from closing, through the closable flag that OnCloseRequested
 * returns. The static ShowHelp builds a help URL from the app version, the platform and the active
 * thought's name. ShowMessage keeps at most one MessageOverlay in the static field and kills any
 * previous one before starting a new popup. That popup counts down once a second and runs its
 * callback when the count reaches zero.
 */
using System;
using System.Linq;

namespace WelreLio.Dialogs {
    
    
    public class SplashScreen : BaseWindow {
        
        private Xwt.Drawing.Image img;
        
        private const int SplashWidth = 180;
        
        private const int SplashHeight = 18;
        
        /// <summary>
        /// Any non-empty theme setting counts as dark; both colors below and the label font scale
        /// follow it.
        /// </summary>
        private static bool IsDarkMode {
            get {
                return !string.IsNullOrEmpty(UserSettings.AppTheme);
            }
        }
        
        public static Xwt.Drawing.Color DimColor {
            get {
                if (!IsDarkMode) {
                    return new Xwt.Drawing.Color(0.2, 0.2, 0.2);
                }
                return new Xwt.Drawing.Color(0.8, 0.8, 0.8);
            }
        }
        
        public static Xwt.Drawing.Color BkColor {
            get {
                if (!IsDarkMode) {
                    return new Xwt.Drawing.Color(1, 1, 1);
                }
                return new Xwt.Drawing.Color(0, 0, 0);
            }
        }
        
        /// <summary>
        /// False only while the forced-wait countdown runs.
        /// </summary>
        private bool closable = true;
        
        public SplashScreen(string theInitialMessage, bool wait) {
            InitSplash(theInitialMessage, wait);
        }
        
        public void Kill() {
            this.Dispose();
        }
        
        public override bool AllowResize {
            get {
                return true;
            }
        }
        
        /// <summary>
        /// Draws the image at half its pixel size, the same size InitSplash gives the window.
        /// </summary>
        private void Canvas_OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle rect, Xwt.Rectangle dirty) {
            ctx.DrawImage(img, 0, 0, img.Width / 2, img.Height / 2, 1);
        }
        
        private void InitSplash(string theMessage, bool forceWait) {
            // The window is sized to half the image, matching the scaling in Canvas_OnDraw.
            img = App.Images.Load(UserSettings.GetAppFilePath(Decode("sFP~1+86q\"\u0008\u0007\u0010öæà¹×ÈÍÔß²æ\u009A¦º\u0096\u008A\u0096\u009C/xaq", "4®>\u0006µ5Iü.")));
            Width = img.Width / 2;
            Height = img.Height / 2;
            Padding = 0;
            DrawingCanvas canvas = new DrawingCanvas(new DrawingCanvas.DrawRoutine(Canvas_OnDraw));
            this.Content = canvas;
            // A null message is replaced by a translated default, while an empty string is kept.
            if (theMessage == null) {
                theMessage = WelreLio.Sys.Translator.Translate(Decode("ÄûõòÛÁÅÇÓ®¦á\u0083\u00AD\u0083\u0099\u0093\u009Dd\\`FoK", "GD¨N\u0088RÊK"), 0, false);
            }
            Xwt.Label label = new AppLabel(theMessage) {
                HorizontalPlacement = Xwt.WidgetPlacement.Center,
                Wrap = Xwt.WrapMode.Word,
                TextAlignment = Xwt.Alignment.Center,
                Font = canvas.Font.WithScaledSize(IsDarkMode ? 1.1 : 1.25),
                TextColor = DimColor
            };
            canvas.AddChild(label, new Xwt.Rectangle(15, 20, 380, 40));
            LinkButton helpButton = new LinkButton(WelreLio.Sys.Translator.Translate(Decode("", "_à\u000F\u0099á"), 0, false), DimColor, BkColor);
            double btnWidth = 140;
            double btnHeight = 24;
            // x = 205 - 140 - 10 = 55, which places the help link to the left of the close link at
            // x = 215 on the same row.
            canvas.AddChild(helpButton, new Xwt.Rectangle(205 - btnWidth - 10, 126, btnWidth, btnHeight));
            helpButton.Clicked += delegate(object sender, System.EventArgs e) {
                // Clears the wait lock before Kill, since OnCloseRequested returns this flag.
                closable = true;
                ShowHelp();
                Kill();
            };
            Xwt.Button closeButton = new LinkButton(WelreLio.Sys.Translator.Translate(Decode("", "$\u000B\u0015¦k]Û\u009Eµ"), 0, false), DimColor, BkColor);
            canvas.AddChild(closeButton, new Xwt.Rectangle(215, 126, btnWidth, btnHeight));
            closeButton.Clicked += delegate(object sender, System.EventArgs e) {
                Kill();
            };
            string txt;
            // The full resource text is read into one string for the lower label.
            using (System.IO.Stream stream = System.Reflection.Assembly.GetAssembly(typeof(SplashScreen)).GetManifestResourceStream(Decode(",\u0017ãÏæúËÇ\u009EóÛ¶§§µ\u0091Æº\u0086\u009Awmw\u007Fc]CZX08|-\u0018\u0013", ""))) {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(stream)) {
                    txt = reader.ReadToEnd();
                }
            }
            Xwt.Label textLabel = new AppLabel(txt) {
                TextColor = DimColor
            };
            canvas.AddChild(textLabel, new Xwt.Rectangle(35, 160, 340, 260));
            // The close link stays disabled and window closing is refused until the count reaches
            // zero.
            if (forceWait) {
                closeButton.Sensitive = false;
                closable = false;
                int seconds = 5;
                closeButton.Label = string.Concat(WelreLio.Sys.Translator.Translate(Decode("", ""), 0, false), Decode("ËÚ", "\u008DÏËÂ\u0084ao+ð·z\u0091<"), $"{seconds}", Decode(",", "®b»8³t\u000E\u001FWº"));
                // Ticks every 1000 ms and returns true to keep going. Starting from 5, the fifth
                // tick reaches 0, drops the number from the label, re-enables closing and returns
                // false.
                Utils.StartTimer(1000, () => {
                    int current = seconds;
                    seconds = current - 1;
                    closeButton.Label = WelreLio.Sys.Translator.Translate(Decode("", "L\\ÔòDiÖ"), 0, false) + (seconds > 0 ? string.Concat(Decode("\u0011\u0010", "«¢@¢Î\u00AD8\u0099À\u009Aq"), $"{seconds}", Decode("»", "¿±q¯ï¿zÓ\u008CÄÃ;")) : "");
                    if (seconds == 0) {
                        closeButton.Sensitive = true;
                        closable = true;
                        return false;
                    }
                    return true;
                });
            }
        }
        
        /// <summary>
        /// Returning false keeps the window open while the countdown runs.
        /// </summary>
        protected override bool OnCloseRequested() {
            return closable;
        }
        
        public static void ShowHelp() {
            string platformText = WelreLio.Sys.Platform.IsMac ? Decode("", "÷cÚ\u000Bj") : Decode("ßØ£\u0088\u009D", "3_´kôUÞ{ò!z");
            // Version may be null, in which case ?. yields null and the concatenation adds nothing
            // for it.
            string url = helpUrl + Decode("", "*k\u009C¦à]%") + System.Reflection.Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("¡áæ¡", "æ,[\u0019\u000C\u0097þ") + platformText;
            // The thought name is added only when the active id is neither the root nor Guid.Empty
            // and a matching thought is found.
            if (App.ActiveThoughtId != WelreLio.Core.Model.Thought.RootId && App.ActiveThoughtId != Guid.Empty) {
                WelreLio.Core.Model.Thought thought = App.Brain.Thoughts.SingleOrDefault(t => t.Id == App.ActiveThoughtId);
                if (thought != null) {
                    url = url + Decode("´üÍÆÇÙ\u0081", ";É>O\u001Ad\u000B\u0003Ñ") + thought.Name;
                }
            }
            Utils.OpenUrl(url, true);
        }
        
        /// <summary>
        /// Kills any overlay still showing first, so at most one message popup exists at a time.
        /// </summary>
        public static void ShowMessage(Xwt.Widget owner, string message, int successfulCloseSeconds, Action onClickOnClose) {
            if (messageOverlay != null) {
                messageOverlay.Kill();
            }
            messageOverlay = new MessageOverlay(owner, message, successfulCloseSeconds, onClickOnClose);
            messageOverlay.Start();
        }
        
        private static string Decode(string encoded, string key) {
            char salt = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (salt + i * 7) % 255);
            }
            return new string(chars);
        }
        
        private static readonly string helpUrl = Decode("", "º3ù\u008F¢¸Á\u0083£óÍ(#=");
        
        private static MessageOverlay messageOverlay = null;
        
        private class MessageOverlay {
            
            public bool IsActive;
            
            private PopupWindow window;
            
            private int secondsLeft;
            
            private Action onClickOnClose;
            
            private Xwt.Label labelClose;
            
            /// <summary>
            /// Builds a 300x80 popup with a close button, the message and a countdown label. It is
            /// centered horizontally on the owner's screen bounds and set 150 below their top. For
            /// bounds at x 0 with width 1300, x = (1300 - 300) / 2 = 500.
            /// </summary>
            public MessageOverlay(Xwt.Widget owner, string message, int seconds, Action onClickOnClose) {
                secondsLeft = seconds;
                this.onClickOnClose = onClickOnClose;
                window = new PopupWindow(UiIds.Popups.Message, 300, 80);
                Xwt.Box boxMsg = new Xwt.VBox() {
                    HorizontalPlacement = Xwt.WidgetPlacement.Center
                };
                CloseButtonBox button = new CloseButtonBox(App.Images.Load(DecodeText("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085ÒMfs~ET\0eN,d!68", "~\u0007)Ýé\u00A0L")), Xwt.ButtonStyle.Flat) {
                    MarginTop = 5,
                    ExpandHorizontal = false
                };
                button.Clicked += (sender, e) => {
                    // The close button goes through App.CloseMessage rather than disposing the
                    // window itself.
                    App.CloseMessage(null, false);
                };
                boxMsg.PackStart(button);
                boxMsg.PackStart(new AppLabel(message) {
                    HorizontalPlacement = Xwt.WidgetPlacement.Center
                });
                labelClose = new AppLabel() {
                    HorizontalPlacement = Xwt.WidgetPlacement.Center
                };
                boxMsg.PackStart(labelClose);
                labelClose.Text = WelreLio.Sys.Translator.Translate(DecodeText("", "&\u0095~÷Ù\u009F¾a)-\u00A0'"), new string[] { seconds.ToString(DecodeText("\u0094Ñ", "n\u0001\u008EÜ×Ä")) });
                window.Content = boxMsg;
                Xwt.Rectangle bounds = App.Screens.GetBounds(owner);
                Xwt.Point p = bounds.Location;
                p.X += (bounds.Width - window.Width) / 2;
                p.Y += 150;
                window.Location = p;
            }
            
            private static string DecodeText(string encoded, string key) {
                char salt = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = encoded.ToCharArray();
                for (int i = 0; i < chars.Length; i++) {
                    chars[i] = (char)(chars[i] ^ (salt + i * 7) % 255);
                }
                return new string(chars);
            }
            
            /// <summary>
            /// Each tick first checks IsActive, so after Kill the next tick stops the timer without
            /// running the callback. When secondsLeft reaches 0, the callback runs, the window is
            /// disposed, and returning IsActive (now false) ends the timer.
            /// </summary>
            public void Start() {
                IsActive = true;
                window.Show();
                Utils.StartTimer(1000, () => {
                    if (!IsActive) {
                        return false;
                    }
                    secondsLeft--;
                    labelClose.Text = WelreLio.Sys.Translator.Translate(DecodeText("#\u001E\u0016\u001FÄìæâôËÅ\u009Cë¥±«§¨\u008A\u0084\u0096±nDa`rWN^OQ", "qÃ\u0080¯¶x"), new string[] { secondsLeft.ToString(DecodeText("¬Ù", "Nxn\u00AD·XZ\n¹~+»")) });
                    if (secondsLeft == 0) {
                        onClickOnClose.Invoke();
                        window.Dispose();
                        IsActive = false;
                    }
                    return IsActive;
                });
            }
            
            /// <summary>
            /// Disposes only while active, so calling it after the timeout or a second time does
            /// nothing.
            /// </summary>
            public void Kill() {
                if (IsActive) {
                    window.Dispose();
                    IsActive = false;
                }
            }
        }
    }
}
