/*
 * Runs the screen capture that sets an icon image. OnCaptureIconImage passes BeginScreenCapture a
 * callback that hands the captured file path to the open icon editor or stores it on the active
 * content window. BeginScreenCapture hides the main and icon editor windows as the platform
 * requires. It then either runs an external capture process on a worker thread or covers every
 * screen with a borderless CaptureWindow holding a CanvasWidget. EndScreenCapture disposes those
 * windows and restores a topmost window and the icon editor. The Tab key handler shares
 * _MainWindowHidden with the setup.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Views;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Views
{
    [CommandHandler("Icon.CaptureIconImage")]
    public class DesktopView : MainViewModel
    {
        /// <summary>
        /// Holds one capture window and one canvas per screen at the same index. These arrays are
        /// filled only on the overlay path of BeginScreenCapture, so an external-tool capture
        /// leaves the previous arrays in place.
        /// </summary>
        private CaptureWindow[] _Windows;
        private CanvasWidget[] _Canvases;

        /// <summary>
        /// True while the main window is hidden for a capture; the Tab handler reads it to decide
        /// whether to show or hide the main window.
        /// </summary>
        private bool _MainWindowHidden = false;

        public override bool IsEditor(SkiaWindow skiaWindow)
        {
            // Editor mode counts only when the view conditions below also hold.
            return IsView(skiaWindow) && IsEditorMode;
        }

        public override bool IsView(SkiaWindow skiaWindow)
        {
            // True only when the view is active and the active window's kind is Plex, Outline or
            // MindMap; the casts expect ActiveWindow to be a DisplayWindow.
            return IsActive && (((DisplayWindow)ActiveWindow).Kind == WindowKind.Plex || ((DisplayWindow)ActiveWindow).Kind == WindowKind.Outline || ((DisplayWindow)ActiveWindow).Kind == WindowKind.MindMap);
        }

        protected override void OnCaptureIconImage(SkiaWindow active)
        {
            // Read before the capture starts, so the later callback stores the image on the window
            // that was active when the command ran.
            DisplayWindow displayWindow = ActiveWindow as DisplayWindow;
            BeginScreenCapture((filePath) =>
            {
                // An open icon editor takes precedence: the image goes to it and the content
                // window's icon is left unchanged.
                if (IconEditorWindow.Current != null)
                {
                    IconEditorWindow.Current.SetIconImage(filePath);
                    return;
                }
                State.SetIconImage(((ContentWindow)displayWindow).Id, filePath);
            });
        }

        public void BeginScreenCapture(Action<string> callback)
        {
            // Set before the editor is hidden; it is cleared again when the editor is shown after
            // the capture.
            if (IconEditorWindow.Current != null)
            {
                IconEditorWindow.Current.IsCapturing = true;
            }
            if (Platform.HidesMainWindowOnCapture)
            {
                MainWindow.Hide();
                _MainWindowHidden = true;
                AppHost.Windows.SetActive(MainWindow, false);
            }
            if (IconEditorWindow.Current != null)
            {
                IconEditorWindow.Current.Hide();
            }
            if (Platform.UsesCaptureTool)
            {
                // The external tool blocks until it finishes, so it runs off the UI thread; this
                // method returns at once and the callback arrives later.
                Task.Run(() =>
                {
                    try
                    {
                        Process process = new Process();
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.FileName = Decode("", "8Å\r¢\u0011\u0083");
                        string tempFilePath = AppHost.Paths.GetTempFilePath(Decode("", ""));
                        process.StartInfo.Arguments = Decode("¼ñ¿\u0084", "FBt\u0094gÃß%\t\u009Fðj\u001C|ôÊ") + tempFilePath + Decode("(", ",ÐÌ@\u00AD¿\u007F&È^4Ã\u0019");
                        process.Start();
                        // Reading redirected output to its end waits for the tool's output to
                        // close and keeps a full pipe from stalling the process.
                        while (!process.StandardOutput.EndOfStream)
                        {
                            process.StandardOutput.ReadLine();
                        }
                        // If no file was written, the callback is not called.
                        if (File.Exists(tempFilePath))
                        {
                            // The callback touches UI state, so it runs on the application thread.
                            // The temp file is deleted right after the callback returns, so the
                            // callback must use the file before returning.
                            Application.ExecuteOnApplicationThread(() =>
                            {
                                callback(tempFilePath);
                                if (IconEditorWindow.Current != null)
                                {
                                    IconEditorWindow.Current.Show();
                                    IconEditorWindow.Current.IsCapturing = false;
                                }
                                File.Delete(tempFilePath);
                            }, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures are only logged; the caller gets neither a callback nor an
                        // exception.
                        _Logger.Log(LogFormatter.Format(Decode("", "°à¥¡÷½Xõ¥") + $"{ex}", Array.Empty<object>()), 80);
                    }
                });
                return;
            }
            // Overlay path: one undecorated window is sized to each screen's bounds, so together
            // they cover every screen.
            _Windows = new CaptureWindow[Xwt.Desktop.Screens.Count];
            _Canvases = new CanvasWidget[Xwt.Desktop.Screens.Count];
            int index = 0;
            foreach (Screen screen in Xwt.Desktop.Screens)
            {
                Rectangle bounds = screen.Bounds;
                _Windows[index] = new CaptureWindow();
                CaptureWindow window = _Windows[index];
                window.Decorated = false;
                window.X = bounds.X;
                window.Y = bounds.Y;
                window.Width = bounds.Width;
                window.Height = bounds.Height;
                // The canvas receives the screen, its window, this view and the callback, so it
                // can report a capture through the callback.
                CanvasWidget canvas = new CanvasWidget(screen, window, this, callback);
                _Canvases[index] = canvas;
                window.Content = canvas;
                window.Padding = 0;
                AppHost.Windows.SetActive(window, false);
                AppHost.Windows.PrepareWindow(window);
                window.Show();
                AppHost.Windows.AttachCanvas(canvas);
                window.KeyPress += (key) =>
                {
                    // Cancel disposes every overlay and restores the top window and the icon
                    // editor.
                    if (Keybinds.IsCancelKey(key))
                    {
                        EndScreenCapture(true, true);
                        return true;
                    }

                    // Tab toggles the main window. When it comes back, the overlays are shown and
                    // presented again so they stay in front of it.
                    if (key.ConsoleKey == ConsoleKey.Tab)
                    {
                        if (_MainWindowHidden)
                        {
                            MainWindow.Show();
                            AppHost.Windows.SetActive(MainWindow, true);
                            _MainWindowHidden = false;

                            foreach (CaptureWindow captureWindow in _Windows)
                            {
                                captureWindow.Show();
                                captureWindow.Present();
                            }
                        }
                        else
                        {
                            MainWindow.Hide();
                            AppHost.Windows.SetActive(MainWindow, false);
                            _MainWindowHidden = true;
                        }
                        return true;
                    }

                    // Other keys are left unhandled for default processing.
                    return false;
                };
                index++;
            }
        }

        /// <summary>
        /// Both flags default to true; passing false keeps the overlays or skips restoring windows.
        /// </summary>
        public void EndScreenCapture(bool _HasToDisposeWindows = true, bool _HasToShowTopWindow = true)
        {
            if (_HasToDisposeWindows)
            {
                foreach (CaptureWindow window in _Windows)
                {
                    if (window != null)
                    {
                        window.Dispose();
                    }
                }
            }

            if (_HasToShowTopWindow)
            {
                WindowTopmost _topWindow = null;
                // Only the first hidden window in WindowsToShowOnTop is shown again and activated.
                foreach (WindowTopmost window in WindowTopmost.WindowsToShowOnTop)
                {
                    if (!window.Visible)
                    {
                        _topWindow = window;
                        break;
                    }
                }
                if (_topWindow != null)
                {
                    _topWindow.Show();
                    AppHost.Windows.SetActive(_topWindow, true);
                }

                if (IconEditorWindow.Current != null)
                {
                    IconEditorWindow.Current.Show();
                    IconEditorWindow.Current.IsCapturing = false;
                }

                CanvasWidget.ForceResetInstance();
            }
        }

        public void RedrawCanvases()
        {
            // Queues a repaint of each overlay canvas; null slots are skipped.
            foreach (CanvasWidget canvas in _Canvases)
            {
                if (canvas != null)
                {
                    canvas.QueueDraw();
                }
            }
        }

        /// <summary>
        /// XORs each char of data with a mask. keySum is the sum of key's first four chars, so key
        /// needs at least four. The mask for index i is (keySum + 7i) % 255. For example, keySum
        /// 100 at i = 2 gives 114. Because XOR is its own inverse, applying the same key twice
        /// restores the input.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char keySum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (keySum + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Static, so it is created once with the class and shared by every instance.
        /// </summary>
        private static readonly ILogger _Logger = LogManager.GetLogger(Decode("ÒåñÙÐÈÙÙ\u0090\u0081©\u00A0±\u0095\u0087\u009FØ¾ja~{OL\\\u0018~%;&,\u0012\u0002'\u0016\u0013íÃüùøÃîÛÖ¯¨¾³", "0l\u0083fnAü\u0080\\"));
    }
}
