/*
 * Captures a screen image from a system tray icon and passes the image file path to a callback,
 * which hands it to the last active capture window or else to the notifier. Capture first hides
 * the capture window and, when allowed, the main window. It then either runs an external process
 * on a worker thread that writes a temporary image file, or covers every screen with a borderless
 * window whose CaptureScreenView receives the callback. The per-screen windows and views are kept
 * in fields so UninitScreenWindows can dispose them and restore hidden windows, and Redraw can
 * repaint them.
 */
using CalsaVia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio.Core.Enums;
using WelreLio.Core.ExchangeFormats;
using WelreLio.Core.SystemTray;
using WelreLio.Core.Widgets;
using WelreLio.Core.Widgets.ImagesProvider;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._x_x____x__xx_x__x______.__x_____x_x_xx_xx__x;
using Xwt;

using String = System.String;
using WelreLio.Client;

namespace WelreLio.Systems.Desktop.SystemTray
{
    [ClassName("Icon.CaptureIconImage")]
    public class BrainSystemTrayScreenCapture : BrainSystemTray
    {
        /// <summary>
        /// The logger name is produced when the type initialises, by ApplicationTypeKey from the
        /// two literals.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(ApplicationTypeKey("\u0085°º¤\u009F\u0095\u0092m$U}lMY[Kl\n?:3\u0004\u0002\u0017\t¯ËîæéÑÙ×ð£¨\u00A0\u009C±\u0082\u008D\u0094»ojctrG", "KEY_PLACEHOLDER"));

        /// <summary>
        /// One borderless window per screen, in the order of Desktop.Screens, filled only by the
        /// per-screen branch of Capture.
        /// </summary>
        ScreenWindow[] _windowScreen;
        /// <summary>
        /// Views parallel to _windowScreen, with the same index for each screen.
        /// </summary>
        CaptureScreenView[] buttonScreen;
        /// <summary>
        /// True while Capture or the Tab handler has hidden the main window; the Tab handler reads
        /// it to choose between showing and hiding.
        /// </summary>
        bool mainWindowHidden;
        public override bool HandleShortcut(ShortcutData shortcutData)
        {
            // A shortcut is handled only when the icon would be visible for the current option and
            // shortcuts are enabled.
            return CanVisible(shortcutData) && ShortcutsEnabled;
        }

        public override bool CanVisible(ShortcutData extra)
        {
            // Visible only when the icon is drawn and the selected option's kind is Capturing,
            // CaptureActive or ClipboardImage.
            return DrawIcon && (
                ((CaptureOption)SelectedCapture).Kind == CaptureType.Capturing || ((CaptureOption)SelectedCapture).Kind == CaptureType.CaptureActive
                || ((CaptureOption)SelectedCapture).Kind == CaptureType.ClipboardImage);
        }

        /// <summary>
        /// Adds the first four characters of stack into a char, wrapping past 65535, then XORs each
        /// character of value with (sum + i * 7) % 255; for a sum of 10, index 2 uses mask 24.
        /// Running the output through again with the same stack returns the input, and stack must
        /// hold at least four characters.
        /// </summary>
        static string ApplicationTypeKey(string value, string stack)
        {
            char sum = (char)(stack[0] + stack[1] + stack[2] + stack[3]);

            char[] val = value.ToCharArray();
            for (int i = 0; i < val.Length; i++)
                val[i] = (char)(val[i] ^ ((sum + i * 7) % 255));
            return new String(val);
        }

        protected override void HandleMouseDown(ShortcutData mouse)
        {
            // Taken at mouse-down, so the callback uses the option selected at that moment.
            var type = SelectedCapture as CaptureOption;
            Capture(path =>
            {
                // The path goes to the last active capture window when one exists; otherwise the
                // notifier attaches it under the selected option's Id.
                if (CaptureWindow.LastActiveWindow != null)
                {
                    CaptureWindow.LastActiveWindow.HandleCapturedImage(path);
                    return;
                }
                Notifier.AttachCapturedImage(type.Id, path);
            });
        }

        /// <summary>
        /// On the external-process route, flat runs on the application thread just before the file
        /// is deleted, so it must finish using the file synchronously.
        /// </summary>
        public void Capture(Action<String> flat)
        {
            // Both this flag and Visible are reset once an image is delivered or the capture is
            // cancelled.
            if (CaptureWindow.LastActiveWindow != null)
                CaptureWindow.LastActiveWindow.HideBeforeScreenCapture = true;

            if (
                PopupMenuShortcutHandler.CanHideActiveWindow
                )
            {

                // Hidden directly and through the window manager; the flag lets the Tab handler
                // bring it back.
                MainWindow.Visible = false;
                mainWindowHidden = true;
                DesktopContext.WindowManager.SetVisible(MainWindow, false);
            }
            if (CaptureWindow.LastActiveWindow != null)
            {
                CaptureWindow.LastActiveWindow.Visible = false;
            }

            if (PopupMenuShortcutHandler.CheckCaptureCurrentActiveWindow)
            {
                // Keeps the external capture off the UI thread; the process name, temporary file
                // path and argument parts all come from ApplicationTypeKey, with the path placed
                // between two argument parts.
                Task.Run(() =>
                {
                    try
                    {
                        var process = new System.Diagnostics.Process();
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.FileName = ApplicationTypeKey("»ó²\u00AD«º¶", "¤R|Ìë");
                        var path = DesktopContext.Paths.ComputeCurrentUserTemporaryFilePath(ApplicationTypeKey("áÚ²¢«»¯\u008B\u0085\u0085Öpii", "\x001a\x001b\u0018\x000b\a\x001e\u0012\x0006\a\u0003DU\u0014\u0016\u0013\x001a\x0011\u0003\x0006"));
                        process.StartInfo.Arguments = ApplicationTypeKey("Z\u0017¥®", "àN\u001C,ç\u008A") + path + ApplicationTypeKey("U", "©k8*Ù.%\u008Dq");
                        process.Start();

                        // Reading until end of stream waits for the process to close its output
                        // before the file is checked; the lines are discarded.
                        while (!process.StandardOutput.EndOfStream)
                        {
                            process.StandardOutput.ReadLine();
                        }
                        // Only an existing file reaches the callback; the callback, the capture
                        // window restore and the deletion then run on the application thread in
                        // that order.
                        if (File.Exists(path))
                        {
                            Xwt.Application.ExecuteOnApplicationThread(() =>
                            {
                                flat(path);
                                if (CaptureWindow.LastActiveWindow != null)
                                {
                                    CaptureWindow.LastActiveWindow.Visible = true;
                                    CaptureWindow.LastActiveWindow.HideBeforeScreenCapture = false;
                                }
                                File.Delete(path);
                            }, true);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure in the process run or file handling is written to the logger
                        // with the exception text.
                        Logger.Write(MessageFormatter.Format(ApplicationTypeKey("#\u0015\u0017\u001Eòýùøð\u0085ÈÆÈ¨¦¨ö®\u0087\u0099\u0097\u009Co(lwmP^@\\zg", "`yvcdKQP^i\a") + String.Format("{0}", e)), 90);
                    }
                });
            }
            else
            {
                // Both arrays are rebuilt on each capture, sized to the current screen count.
                _windowScreen = new ScreenWindow[Desktop.Screens.Count];
                buttonScreen = new CaptureScreenView[Desktop.Screens.Count];
                int q = 0;
                foreach (Xwt.Screen v in Desktop.Screens)
                {
                    Xwt.Rectangle bounds = v.Bounds;
                    _windowScreen[q] = new ScreenWindow();
                    ScreenWindow htmlWindow = _windowScreen[q];
                    // Undecorated and sized to its screen's bounds, so the view covers that whole
                    // screen.
                    htmlWindow.Decorated = false;
                    htmlWindow.X = bounds.X;
                    htmlWindow.Y = bounds.Y;
                    htmlWindow.Width = bounds.Width;
                    htmlWindow.Height = bounds.Height;
                    var button = new CaptureScreenView(v, htmlWindow, this, flat);
                    buttonScreen[q] = button;
                    htmlWindow.Content = button;
                    htmlWindow.Padding = 0;
                    // Hidden in and removed from the window manager before Show, so these overlays
                    // are not tracked like ordinary windows.
                    DesktopContext.WindowManager.SetVisible(htmlWindow, false);
                    DesktopContext.WindowManager.Remove(htmlWindow);
                    htmlWindow.Show();
                    DesktopContext.WindowManager.CopyFromWindow(button);
                    htmlWindow.ScreenKeyPressed += (v1) =>
                    {
                        // Escape disposes every screen window and restores hidden ones; returning
                        // true marks the key as handled.
                        if (KeyboardHelper.IsEscapeCaptureOrAll(v1))
                        {
                            UninitScreenWindows(true);
                            return true;
                        }
                        else if (v1.ConsoleKey == ConsoleKey.Tab)
                        {
                            // Tab toggles the main window; when it is shown, every screen window
                            // is made visible and presented again so the overlays return in front.
                            if (mainWindowHidden)
                            {

                                MainWindow.Visible = true;
                                DesktopContext.WindowManager.SetVisible(MainWindow, true);

                                mainWindowHidden = false;
                                foreach (var w in _windowScreen)
                                {
                                    if (w != null)
                                    {
                                        w.Visible = true;
                                        w.Present();

                                    }
                                }
                            }
                            else
                            {
                                MainWindow.Visible = false;
                                DesktopContext.WindowManager.SetVisible(MainWindow, false);

                                mainWindowHidden = true;
                            }
                            return true;
                        }
                        // Other keys are left unhandled.
                        return false;
                    };
                    q++;
                }

            }
        }

        /// <summary>
        /// Expects the per-screen branch of Capture to have run, since it iterates _windowScreen
        /// directly.
        /// </summary>
        public void UninitScreenWindows(bool disposeWindowScreen = true, bool showLastScreenUpdateWindows = true)
        {
            if (disposeWindowScreen)
            {
                foreach (var e in _windowScreen)
                {
                    if (e != null)
                    {
                        e.Dispose();
                    }
                }
            }
            if (showLastScreenUpdateWindows)
            {
                ScreenUpdateWindow update = null;
                // Only the first ScreenUpdateWindow that is not visible is shown again.
                foreach (var e in ScreenUpdateWindow._windowScreenUpdate)
                {
                    if (!e.Visible)
                    {
                        update = e;
                        break;
                    }
                }
                if (update != null)
                {
                    update.Show();
                    DesktopContext.WindowManager.SetVisible(update, true);
                }
                if (CaptureWindow.LastActiveWindow != null)
                {
                    CaptureWindow.LastActiveWindow.Visible = true;
                    CaptureWindow.LastActiveWindow.HideBeforeScreenCapture = false;
                }
                // The static cleanup on CaptureScreenView runs only when hidden windows are
                // restored.
                CaptureScreenView.UninitScreenWindows();
            }
        }

        public void Redraw()
        {
            // Queues a repaint of every per-screen view, relying on Capture having allocated
            // buttonScreen.
            foreach (var w in buttonScreen)
            {
                if (w != null)
                {
                    w.QueueDraw();
                }
            }
        }
    }
}
