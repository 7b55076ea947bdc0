/*
 * Defines three widgets used by tiles. ProgressSpinner redraws on every UI tick and sets its
 * rotation from elapsed time. TileContent stacks a wrapped name label, the thumbnail view and a
 * round open button in one 256×256 rectangle. ScreenPressButton listens to the global screen-press
 * event and raises PressedOnScreen when a press lands inside its on-screen bounds and not inside
 * any open popup.
 */
using System;
using System.Linq;
using WelreLio.Sys;
using WelreLio.Desktop;
using WelreLio.Model;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Tiles {
    /// <summary>
    /// Circular progress indicator.
    /// </summary>
    public class ProgressSpinner : Xwt.Canvas {
        private DateTime startTime;

        /// <summary>
        /// Unregisters the tick handler so the UI stops queuing redraws for a disposed spinner.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            DesktopApp.Ui.RemoveTickHandler(OnTick);
        }

        /// <summary>
        /// The animation runs only through these tick-driven redraws. The angle itself comes from
        /// the clock in OnDraw.
        /// </summary>
        private void OnTick(object sender, EventArgs e) {
            QueueDraw();
        }

        /// <summary>
        /// Time between each pulse
        /// </summary>
        public double Period = 3;

        /// <summary>
        /// Color used for drawing the indicator
        /// </summary>
        public Color LineColor = Colors.Black;

        /// <summary>
        /// Number of lines making up the indicator
        /// </summary>
        public int LineCount = 12;

        /// <summary>
        /// Registering here pairs with the removal in Dispose.
        /// </summary>
        public ProgressSpinner() {
            startTime = DateTime.Now;
            DesktopApp.Ui.AddTickHandler(OnTick);
            WidthRequest = HeightRequest = 20;

            // Use white color on black backgrounds
            if (DesktopApp.IsDarkTheme) {
                LineColor = Colors.White;
            }
        }

        /// <summary>
        /// Draw the progress indicator
        /// </summary>
        protected override void OnDraw(Context context, Rectangle dirtyRect) {
            // Determine the progress as a percentage (0.0 -> 1.0)
            double progress = (DateTime.Now - startTime).TotalMilliseconds % (Period * 1000) / (Period * 1000);

            // Progress is elapsed time within the current period. With Period 3, at 4500 ms: 4500
            // % 3000 = 1500, and 1500 / 3000 = 0.5, so the spinner is turned 180 degrees.
            DrawIndicator(context, Bounds, progress);
        }

        /// <summary>
        /// Internal method for drawing the progress indicator
        /// </summary>
        void DrawIndicator(Context context, Rectangle bounds, double progress) {
            // Determine the largest line length
            double largestLine = Math.Min(bounds.Height, bounds.Width);

            // Configure the drawing context
            context.SetLineWidth(largestLine / 10);
            // The origin moves to the centre, so every spoke below is drawn outward from it.
            context.Translate(bounds.Center);
            context.Rotate(progress * 360);

            // Draw the lines
            for (var line = 0; line < LineCount; line++) {
                context.SetColor(LineColor.WithAlpha(0.25 + 0.75 / LineCount * line));
                // Rotations add up, so with 12 lines each spoke is turned 30 degrees past the
                // previous one.
                context.Rotate(360d / LineCount);

                // Each spoke runs from 20% to 45% of the smaller side. For the default 20×20 size
                // that is from 4 to 9 pixels, with a 2-pixel line width.
                context.MoveTo(largestLine * 0.2, 0);
                context.LineTo(largestLine * 0.45, 0);

                context.Stroke();
            }
        }
    }


    public partial class BrainTile {
        /// <summary>
        /// All three children get the same full 256×256 rectangle.
        /// </summary>
        private class TileContent : Canvas {
            Label nameLabel;
            public RoundButton OpenButton;

            /// <summary>
            /// Same XOR scheme as BrainTile.Decode, repeated inside this nested class.
            /// </summary>
            static string Decode(string encoded, string key) {
                char cons = (char)(key[0] + key[1] + key[2] +
                                   key[3]);

                char[] genX = encoded.ToCharArray();

                for (int i = 0; i < genX.Length; i++) {
                    genX[i] = (char)(genX[i] ^ ((cons + i * 7) % 255));
                }

                return new string(genX);
            }

            public TileContent(Xwt.ImageView image, string name, bool alternateStyle) {
                WidthRequest =
                    HeightRequest =
                        256;
                var rect = new Rectangle(0, 0, 256, 256);

                // The label text begins with the entry name, followed by a localized string.
                var text = string.Concat(
                    name,
                    Decode("jO", "\u0016ûédûbqg\u0003æ"),
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("lM\\E\\#.|\u0015\u000F\u0006\n\u001C\u0012äÞùíòÄÃÕÒ®", "/çÆCòbO+q"), 0, false),
                    Decode("Ó", ""));

                nameLabel = new WrappingLabel(
                    text) {
                        Wrap = WrapMode.WordAndCharacter,
                        TextAlignment = Alignment.Center,
                        VerticalPlacement = WidgetPlacement.Center
                    }
                    ;




                AddChild(nameLabel);
                WidgetHelper.SetBounds(this, nameLabel, rect);

                AddChild(image);
                WidgetHelper.SetBounds(this, image, rect);

                // The open button uses the theme's background, hover and pressed colours and the
                // tile's alternateStyle flag.
                OpenButton = new RoundButton(25.6, Theme.ButtonBackground, Theme.ButtonHover, Theme.ButtonPressed, alternateStyle);
                AddChild(OpenButton);
                WidgetHelper.SetBounds(this, OpenButton, rect);
            }

        }
    }
    /// <summary>
    /// Subscribes to the static InputHelper.ScreenButtonPressed in its constructor and unsubscribes
    /// in Dispose. Until disposed, the static event keeps a reference to the button.
    /// </summary>
    public class ScreenPressButton : FlatButton {
        public event System.EventHandler<ScreenPointEventArgs> PressedOnScreen;
        public ScreenPressButton() {
            InputHelper.ScreenButtonPressed += OnScreenButtonPressed;
            BackgroundColor = Theme.ButtonBackground;
            TextColor = Theme.ButtonForeground;
        }
        /// <summary>
        /// Returns early when the button is not shown or the press falls inside any open popup, so
        /// a popup lying over the button takes the press.
        /// </summary>
        public void OnScreenButtonPressed(object sender, ScreenPointEventArgs args) {
            if (!WidgetHelper.IsShownOnScreen(this)) {
                return;
            }
            foreach (var another in PopupWindow.OpenPopups()) {
                if (another.ScreenBounds.Contains(args.ScreenX, args.ScreenY)) {
                    return;
                }
            }
            Rectangle postit = DesktopApp.Ui.GetScreenBounds(this);
            if (postit.Contains(args.ScreenX, args.ScreenY) && PressedOnScreen != null) {
                // Raised with a null sender and the original screen coordinates.
                PressedOnScreen.Invoke(null, args);
            }
        }
        protected override void Dispose(bool disposing) {
            InputHelper.ScreenButtonPressed -= OnScreenButtonPressed;
            base.Dispose(disposing);
        }
    }
}
