/*
 * Raises ImageButtonPressed when an application-wide mouse release falls inside this button's
 * on-screen frame. The release only counts while the button sits in a window and no floating
 * window covers the release point. The event is raised with a null sender and the global mouse
 * arguments.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.XwtTools;

namespace WelreLio.GuiComponents;
    public class ImageButton : FlatButton {
        public event EventHandler<GlobalMouseEventArgs> ImageButtonPressed;

        public ImageButton() {
            GlobalMouse.MouseUp += OnGlobalMouseUp;
            BackgroundColor = ColorSystem.ButtonBackground;
            this.TextColor = ColorSystem.ButtonForeground;
        }

        /// <summary>
        /// Runs for every global mouse-up, wherever it happens, so each filter below has to reject
        /// releases that are not meant for this button.
        /// </summary>
        public void OnGlobalMouseUp(object sender, GlobalMouseEventArgs args) {
            if (!Primitives.IsInWindow(this)) {
                return;
            }

            // A release over any floating window is ignored, even if the button lies beneath it.
            foreach (var window in FloatingWindow.AllWindows()) {
                if (((WindowFrame)window).ScreenBounds.Contains(args.ScreenX, args.ScreenY)) {
                    return;
                }
            }

            var frame = XwtApp.WindowManager.FrameInControlBounds(this);
            if (frame.Contains(args.ScreenX, args.ScreenY) && ImageButtonPressed != null) {
                ImageButtonPressed.Invoke(null, args);
            }
        }

        protected override void Dispose(bool disposing) {
            // Detaches the handler added in the constructor, so a disposed button no longer reacts
            // to releases.
            GlobalMouse.MouseUp -= OnGlobalMouseUp;
            base.Dispose(disposing);
        }
    }
