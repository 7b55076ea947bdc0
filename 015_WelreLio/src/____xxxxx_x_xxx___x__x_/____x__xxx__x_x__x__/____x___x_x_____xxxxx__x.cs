/*
 * Captures a screen image and hands the file path of the result to a callback. The overridden
 * execute method starts a capture whose callback sends the path either to the object held at
 * _xx___xx_xx____x_x___._x__x________x_xx___x, when that is set, or to _x__xxxxx_xxx__xx__ along
 * with the Id of the current target. A capture first hides windows and then takes one of two
 * routes: an external process run on a background task, or one borderless frame per screen, each
 * hosting a ___x_x_xx___x_xxx_x___ control that does the capture. The frames, their images and
 * whether the main window is hidden are kept in fields shared by the capture, end and redraw
 * methods.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using TreeView = Xwt.TreeView;

#nullable enable

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
    [_xxxxx__xx_x_xx__x_____("Icon.CaptureIconImage")]
    public class ____x___x_x_____xxxxx__x : _xx__x____xx____xxxxxx
    {
        #region Fields

        private static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger Logger = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(DecodeString("\u007FZ\\\u00025/<2M.\u0014\u000B\u0014òâäµáÆÝÚß«¨\u00A0ô¢\u0089\u009F\u0082\u0088wiZyNFf[\\#.\u00116\r\n\u000F\u001B\u0018", "\u008B816ÍÍEü|1Ôå(8û"));

        private __x___x_x_xxxx__x_xxx_xx[]? _captureFrames;
        private ___x_x_xx___x_xxx_x___[]? _captureImages;
        private bool _mainWindowHidden;

        #endregion

        #region Methods

        public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
        {
            // True only when the availability check below passes and the inherited
            // ___xxx___x_xxx_xxx__x___ flag is also set.
            return _x__xx__x_x__xxx__xxxxxx(context) && ___xxx___x_xxx_xxx__x___;
        }

        public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
        {
            // Needs __x__x______xx__x__xx__ to be true and the current target's Kind to be one of
            // exactly three enum values.
            return __x__x______xx__x__xx__ && (_xx____x__xx__xx___xx___.Kind == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.___xx_x_xx__xxx__x__x__ || _xx____x__xx__xx___xx___.Kind == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__x_x_x_xx_xxxx_x_x_x || _xx____x__xx__xx___xx___.Kind == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x._x_xx___xx__xx___x__x);
        }

        protected override void ____x________xxxx__x__xx(_xxxx_xx_xx_xx___x_x context)
        {
            // The cast gives null when the current target is not of this type.
            WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___? print = _xx____x__xx__xx___xx___ as WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___;

            ___x_x____xxx____xx_x_xx(imagePath =>
            {
                // When that object is present it takes the path and the Id-based route is skipped.
                if (_xx___xx_xx____x_x___._x__x________x_xx___x is not null)
                {
                    _xx___xx_xx____x_x___._x__x________x_xx___x.__xx_x__xxxxx__x_x_xx_xx(imagePath);
                    return;
                }
                _x__xxxxx_xxx__xx__.____xx_x_xx__xxxxx_x__(print!.Id, imagePath);
            });
        }

        /// <summary>
        /// Reverses its own output, because XOR with the same mask restores each character.
        /// </summary>
        private static string DecodeString(string text, string keyText)
        {
            // The key is the sum of the first four characters of keyText, cut to 16 bits by the
            // char cast.
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is (key + 7i) mod 255, so it stays between 0 and 254 and only changes
                // the low 8 bits of each character. For a key of 400, index 0 gets mask 145 and
                // index 1 gets mask 152.
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }

        public void ___x_x____xxx____xx_x_xx(Action<string> onCaptured)
        {   
            // The flag is set for the length of the capture and is cleared again when the windows
            // are restored.
            if (_xx___xx_xx____x_x___._x__x________x_xx___x is not null)
            {
                _xx___xx_xx____x_x___._x__x________x_xx___x._x_x__x___xx__x_xxxx_xxx = true;
            }

            if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______)
            {
                _x_xx__x_xx_xxx___x__x_x.Hide();
                // Recorded so the Tab handler knows whether to show or hide the main window.
                _mainWindowHidden = true;
                ___x__x___xxx__xxxx_____.WindowManager.__x_x____xxx_____xx_xxx(_x_xx__x_xx_xxx___x__x_x, false);
            }   

            if (_xx___xx_xx____x_x___._x__x________x_xx___x is not null)
            {
                _xx___xx_xx____x_x___._x__x________x_xx___x.Hide();
            }

            // In this mode the capture is done by an external process on a thread-pool task, and
            // the method returns before any per-screen frames exist.
            if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_)
            {
                Task.Run(() =>
                {
                    try
                    {
                        var process=new Process();
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.FileName = DecodeString(" 9\u0013\r\n\u0018\u001EåûæìÒÂ", "");
                        var destination = ___x__x___xxx__xxxx_____.____x_____xx_x_x_x_._xx_xx_xxx_x__xxx_xx__x(DecodeString("ËüÔÈÑÕ±¡¿£ð\u0095\u0082\u0094", "\u009BÈ_Ô\u0019S@ûO["));
                        process.StartInfo.Arguments = DecodeString("\u0097¨èí", "?FÓa\u0085¢W") + destination + DecodeString("É", "kÑý°ÐhÜ}xç\u001E");
                        process.Start();
                        // Reads standard output until it ends, so the file check below runs only
                        // after the process has closed its output.
                        while (!process.StandardOutput.EndOfStream)
                        {
                            process.StandardOutput.ReadLine();
                        }
                        // The callback runs only if the process left a file at the destination.
                        if (File.Exists(destination))
                        {
                            // Moves back to the UI thread for the callback and window changes. The
                            // callback gets the path before the file is deleted, so it has to use
                            // the file within that call.
                            Application.ExecuteOnApplicationThread(() =>
                            {
                                onCaptured(destination);
                                if (_xx___xx_xx____x_x___._x__x________x_xx___x is not null)
                                {
                                    _xx___xx_xx____x_x___._x__x________x_xx___x.Show();
                                    _xx___xx_xx____x_x___._x__x________x_xx___x._x_x__x___xx__x_xxxx_xxx = false;
                                }
                                File.Delete(destination);
                            }, true);   
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures on this route are logged and are not rethrown.
                        Logger.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(DecodeString("", "B\rD+/Òa)7Ã2ø") + ex, Array.Empty<object>()), 90);
                    }
                });
                return;
            }
            // Both arrays are sized by the screen count and filled in the order the screens are
            // listed, using the shared index i.
            _captureFrames = new __x___x_x_xxxx__x_xxx_xx[Desktop.Screens.Count];
            _captureImages = new ___x_x_xx___x_xxx_x___[Desktop.Screens.Count];
            var i = 0;
            foreach (Screen screen in Desktop.Screens)
            {
                var screenBounds = screen.Bounds;
                _captureFrames[i] = new __x___x_x_xxxx__x_xxx_xx();
                __x___x_x_xxxx__x_xxx_xx captureFrame = _captureFrames[i];
                // An undecorated frame set to the screen's bounds covers that whole screen.
                captureFrame.Decorated = false;
                captureFrame.X = screenBounds.X;
                captureFrame.Y = screenBounds.Y;
                captureFrame.Width = screenBounds.Width;
                captureFrame.Height = screenBounds.Height;
                ___x_x_xx___x_xxx_x___ captureImage = new(screen, captureFrame, this, onCaptured);
                _captureImages[i] = captureImage;
                captureFrame.Content = captureImage;
                captureFrame.Padding = 0;
                ___x__x___xxx__xxxx_____.WindowManager.__x_x____xxx_____xx_xxx(captureFrame, false);
                ___x__x___xxx__xxxx_____.WindowManager._xxxx____xxx_x_xxx___x_x(captureFrame);
                captureFrame.Show();
                ___x__x___xxx__xxxx_____.WindowManager._x_xxxx___xxx_xx_x__x_x(captureImage);
                // Returning true marks the key as handled.
                captureFrame.___x_x_xxx_xx___x__x__x_ += key =>
                {
                    // This key ends the capture with the default arguments, which dispose every
                    // frame and restore the windows.
                    if (_xxxx__x_xxx_xxxxxx._x_xx_xx_x_xx__x_xxxx_(key))
                    {
                        _x___xx_x_x_x_x__x_xxxx();
                        return true;
                    }
                    else if (key.ConsoleKey == ConsoleKey.Tab)
                    {
                        // Tab toggles the main window. When it is shown again, each capture frame
                        // is shown and presented once more so it comes back to the front.
                        if (_mainWindowHidden)
                        {
                            _x_xx__x_xx_xxx___x__x_x.Show();
                            ___x__x___xxx__xxxx_____.WindowManager.__x_x____xxx_____xx_xxx(_x_xx__x_xx_xxx___x__x_x, true);
                            _mainWindowHidden = false;
                            foreach (__x___x_x_xxxx__x_xxx_xx frame in _captureFrames)
                            {                                
                                WindowFrame captureWindow = (WindowFrame)frame;
                                captureWindow.Show();
                                captureWindow.Present();
                            }
                        }
                        else
                        {
                            _x_xx__x_xx_xxx___x__x_x.Hide();
                            ___x__x___xxx__xxxx_____.WindowManager.__x_x____xxx_____xx_xxx(_x_xx__x_xx_xxx___x__x_x, false);
                            _mainWindowHidden = true;
                        }
                        return true;  
                    }
                    return false;
                };
                i++;
            }
        }

        /// <summary>
        /// disposeFrames closes the per-screen frames, and restoreWindows shows the hidden windows
        /// again and clears the flag that was set when the capture started.
        /// </summary>
        public void _x___xx_x_x_x_x__x_xxxx(bool disposeFrames = true, bool restoreWindows = true)
        {
            if (disposeFrames)
            {
                foreach (__x___x_x_xxxx__x_xxx_xx? captureFrame in _captureFrames!)
                {
                    // Null entries are skipped.
                    captureFrame?.Dispose();
                }
            }

            if (restoreWindows)
            {               
                _xx__x_xx_x_____x_x_xxx? captureWindowNotClosed = null;
                // Only the first window found that is not visible is shown again.
                foreach (var window in _xx__x_xx_x_____x_x_xxx._xxx_x__x_xx_xx_xx_x_x_x)
                {
                    if (!window.Visible)
                    {
                        captureWindowNotClosed = window;
                        break;
                    }
                }
                if (captureWindowNotClosed is not null)
                {
                    captureWindowNotClosed.Show();
                    ___x__x___xxx__xxxx_____.WindowManager.__x_x____xxx_____xx_xxx(captureWindowNotClosed, true);
                }
                if (_xx___xx_xx____x_x___._x__x________x_xx___x is not null)
                {
                    _xx___xx_xx____x_x___._x__x________x_xx___x.Show();
                    _xx___xx_xx____x_x___._x__x________x_xx___x._x_x__x___xx__x_xxxx_xxx = false;
                }
                // Runs a static step on the image type after the windows are restored.
                ___x_x_xx___x_xxx_x___._xx_xxx_x___xxx_____xxx_();
            }
        }

        /// <summary>
        /// Asks every capture image to redraw, skipping null entries. The image array must already
        /// have been filled by the per-screen route.
        /// </summary>
        public void _x_x_xxxx_____x__xxx_x()
        {
            foreach (___x_x_xx___x_xxx_x___ captureImage in _captureImages!)
            {
                captureImage?.QueueDraw();
            }
        }

        #endregion
    }
}
