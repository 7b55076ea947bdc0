/*
 * Adapts the program's INativeDesktopUtilities desktop abstraction to WPF on Windows. It reaches
 * the WPF window or element behind each Xwt window or widget through Xwt.Toolkit.CurrentEngine and
 * acts on it directly, and uses Win32 calls (GetDeviceCaps, SetWindowPos, GetWindowRect,
 * ShellExecuteEx) for what WPF does not cover. Win32 and PointToScreen values are physical pixels,
 * and several methods divide by the DPI scale to return device-independent units. The static main
 * window on MainStage and flags on AppState steer styling, icons, the updater path and the DPI
 * checks. Unless the stage already has a menu host, _x___xxx____x_____xx__ builds a custom title
 * bar from TitleBarButton instances overlaid on row 0 of the window's content grid, which
 * _xx___xx__xxxxx_x_x___x_ shows or hides. Clipboard methods write standard formats next to the
 * application's own serialized format and read that format back, and every embedded string passes
 * through Decode at run time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using AppState = WelreLio.App;
using MainStage = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow;
using NativeRect = WelreLio.WinDesktop.Preview.NativeRect;
using OpenResult = WelreLio.Design.OpenFileResult;
using SkiaBackendType = WelreLio.___xx__x___x__xxx__xxx.SkiaBackendType;
using ClipboardItem = WelreLio.Bundles.BundleAttachment;
using ClipboardPayload = WelreLio.Core.Bundles.Bundle;
using ItemKind = WelreLio.Model.Clipboard.ClipboardItemKind;

namespace WelreLio._xx__xx__x___x__xx______.WpfDesktop
{
    using Logging = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
    internal sealed partial class NativeDesktopUtilities : WelreLio.Design.INativeDesktopUtilities
    {
        /// <summary>
        /// Logger shared by every instance, created once during type initialisation with a category
        /// name produced by the class-level Decode.
        /// </summary>
        private static readonly Logging.ILogger Log =
            Logging._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decode("@sGkBVW+b\u00043\u000F\u000C\0\u0001\u000EªÊâé\u008EðÇÛØ¬½¢\u0096¾\u0092\u0084\u0082\u009EGobskI]aO+%9#7\0\u001F", "aroÐ\u0008\u0083"));

        /// <summary>
        /// Built on the first read of _xx___x___xxx___x_xxxxx and reused after that; it stays null
        /// until then.
        /// </summary>
        private List<string> previewExtensions;

        /// <summary>
        /// SW_SHOW, the show command handed to ShellExecuteEx through nShow.
        /// </summary>
        private const int SwShow = 5;
        /// <summary>
        /// SEE_MASK_INVOKEIDLIST (0xC), set in fMask so ShellExecuteEx can resolve the verb through
        /// the item's shell context-menu handlers rather than only through registry verbs.
        /// </summary>
        private const uint SeeMaskInvokeIdList = 12u;

        /// <summary>
        /// Title bar button drawn entirely in OnRender rather than with a template. It tracks hover
        /// itself, carries out its minimize, maximize/restore or close action on mouse-up, and
        /// redraws when the owner window's state changes so the maximize glyph can switch to
        /// restore.
        /// </summary>
        private class TitleBarButton : System.Windows.Controls.Canvas
        {
            /// <summary>
            /// Chooses both the glyph and the action; Close also gets the red hover fill and the
            /// extra bleed to the right.
            /// </summary>
            public enum ButtonKind : int
            {
                Minimize = 0,
                Maximize = 1,
                Close = 2
            }

            /// <summary>
            /// Owner window, read in OnRender for its WindowState; the constructor's handlers
            /// capture ownerWindow directly instead.
            /// </summary>
            private System.Windows.Window window;
            private ButtonKind kind;

            /// <summary>
            /// Backing field of IsHovered; OnRender reads it directly.
            /// </summary>
            private bool isHovered;
            /// <summary>
            /// Opaque red fill, used only while the Close button is hovered.
            /// </summary>
            private System.Windows.Media.Color closeHoverColor = System.Windows.Media.Color.FromArgb(255, 232, 17, 35);
            /// <summary>
            /// Half-transparent grey fill for a hovered Minimize or Maximize button.
            /// </summary>
            private System.Windows.Media.Color hoverColor = System.Windows.Media.Color.FromArgb(128, 128, 128, 128);
            /// <summary>
            /// Fully transparent (alpha 0) idle fill. Drawing it still gives the whole rectangle
            /// rendered content, so WPF hit-tests the button area and MouseEnter fires even over
            /// empty space.
            /// </summary>
            private System.Windows.Media.Color idleColor = System.Windows.Media.Color.FromArgb(0, 128, 128, 128);
            /// <summary>
            /// Glyph stroke colours, both at alpha 208 of 255.
            /// </summary>
            private System.Windows.Media.Color darkGlyphColor = System.Windows.Media.Color.FromArgb(208, 0, 0, 0);
            private System.Windows.Media.Color lightGlyphColor = System.Windows.Media.Color.FromArgb(208, 255, 255, 255);

            /// <summary>
            /// Glyphs are path-markup strings, decoded once per button instance and parsed by
            /// Geometry.Parse on every render.
            /// </summary>
            private string minimizeGlyph = Decode("ªÎÄË*>> \u000E\u0012\u000Ey\u001Cq|\u007Fms_CA", "aíy\u001F°^²XE¾Õ");
            private string maximizeGlyph = Decode("x\u001Cr}\u007FmsRCA[Î©¢¡°\u0090\u0080\u0087\u0094ôèýàóÑÇÃË/=/'*\n\u001E\u001E\u0008ri{umTDDTK¨¸", "\u007F]eò\u0089+h");
            private string restoreGlyph = Decode("á\u0093\u008BùæúúèÊÞÒµ!::8(\u0008\u001E\u001C\u000C`u{{iO[CVJ¦¼¬µ\u0097\u0085\u0081\u0085\u0090ðìââÏÝÃÃÓ0,^:\u0013\u0018\u0001\u0003\u0011qegy,G\\ER¶¦¢¶ª\u0086\u009F\u0083\u0095÷åãùëÉÌÁÍ,<<&.\u000B\u0019\u0013\u0008tfzzlTEG", "\u0090(ùùöªFy7");
            private string closeGlyph = Decode("7¡¹·¸¨\u0088\u009F\u009C\u008Cà\u008BîçëÍßÝÉ3);5Q\u0003\u001B\t\u0016\nj|guWI<WL²¢¦¶\u0095\u0086\u009A", "(cóúi¥\u001C\u0018æË");

            public TitleBarButton(ButtonKind buttonKind, System.Windows.Window ownerWindow)
            {
                kind = buttonKind;

                window = ownerWindow;

                MouseEnter += delegate (object sender, System.Windows.Input.MouseEventArgs args)
                {
                    IsHovered = true;
                };

                MouseLeave += delegate (object sender, System.Windows.Input.MouseEventArgs args)
                {
                    IsHovered = false;
                };

                // Acting on mouse-up only while the pointer is still over the button lets a press
                // be cancelled by dragging off before release; the mouse-down event is not handled
                // at all.
                MouseUp += delegate (object sender, System.Windows.Input.MouseButtonEventArgs args)
                {
                    if (IsHovered)
                        switch (buttonKind)
                        {
                            case ButtonKind.Minimize:
                                System.Windows.SystemCommands.MinimizeWindow(ownerWindow);
                                break;

                            // A single button toggles: a maximized window is restored, and any
                            // other state, normal or minimized, is maximized.
                            case ButtonKind.Maximize:
                                if (ownerWindow.WindowState == System.Windows.WindowState.Maximized)
                                    System.Windows.SystemCommands.RestoreWindow(ownerWindow);
                                else
                                    System.Windows.SystemCommands.MaximizeWindow(ownerWindow);
                                break;

                            case ButtonKind.Close:
                                System.Windows.SystemCommands.CloseWindow(ownerWindow);
                                break;
                        }
                };

                // Redraws on every state change because OnRender picks between the maximize and
                // restore glyphs from WindowState.
                ownerWindow.StateChanged += delegate (object sender, EventArgs args)
                {
                    InvalidateVisual();
                };
            }


            /// <summary>
            /// The setter ignores repeated values, so MouseEnter and MouseLeave trigger a redraw
            /// only when the state actually flips.
            /// </summary>
            public bool IsHovered
            {
                get => isHovered;
                private set
                {
                    if (value == isHovered)
                        return;

                    isHovered = value;
                    InvalidateVisual();
                }
            }


            /// <summary>
            /// Fills the background, then strokes the glyph with a 1-unit pen and no fill.
            /// </summary>
            protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
            {
                // A hovered button draws 3 units above its top edge, into the 3-unit top margin
                // each button gets, and Close also draws 3 units past its right edge into its
                // right margin. For example, a hovered 41x22 Close draws Rect(0, -3, 44, 25),
                // flush with the panel's top right corner.
                var top = 3;
                var right = kind == ButtonKind.Close ? 3 : 0;

                if (!isHovered)
                {
                    // An idle button fills exactly its own bounds.
                    top = right = 0;
                }

                var bounds = new System.Windows.Rect(0, -top, ActualWidth + right, ActualHeight + top);

                System.Windows.Media.Brush background;

                if (isHovered)
                {
                    background = new System.Windows.Media.SolidColorBrush(kind == ButtonKind.Close ? closeHoverColor : hoverColor);
                }
                else
                {
                    background = new System.Windows.Media.SolidColorBrush(idleColor);
                }

                drawingContext.DrawRectangle(background, null, bounds);

                string glyph = null;

                switch (kind)
                {
                    case ButtonKind.Minimize:
                        glyph = minimizeGlyph;
                        break;

                    case ButtonKind.Maximize:
                        // Uses the restore glyph while maximized and the maximize glyph otherwise;
                        // the StateChanged handler keeps this current.
                        glyph = window.WindowState == System.Windows.WindowState.Maximized ? restoreGlyph : maximizeGlyph;
                        break;

                    case ButtonKind.Close:
                        glyph = closeGlyph;
                        break;
                }
                var geometry = System.Windows.Media.Geometry.Parse(glyph);
                // Strokes are light when AppState.__xxx_xxxx_xxxxxx__xxx__ is set or when drawn
                // over the red close hover fill, and dark otherwise.
                drawingContext.DrawGeometry(null, new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(AppState.__xxx_xxxx_xxxxxx__xxx__ || (kind == ButtonKind.Close && isHovered) ? lightGlyphColor : darkGlyphColor), 1.0), geometry);
            }

            /// <summary>
            /// Reverses a character XOR. The seed is the sum of the key's first four characters,
            /// truncated to a char, and character x is XORed with (seed + 7x) % 255, because %
            /// binds tighter than ^. Example: first four key characters summing to 300 give masks
            /// 45, 52 and 59 for positions 0, 1 and 2. Masks stay in 0..254, so only the low eight
            /// bits of each character change, and running the result through again with the same
            /// key gives back the input. Key characters after the fourth play no part.
            /// </summary>
            private static string Decode(string value, string key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = value.ToCharArray();

                for (var x = 0; x < chars.Length; x++)
                    chars[x] = (char)(chars[x] ^ (seed + x * 7) % 255);
                return new string(chars);
            }
        }

        #region Native Methods

        /// <summary>
        /// Queries one device-context capability; it is called only with the two DeviceCap indices
        /// below.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        private static extern int GetDeviceCaps(IntPtr hdc, int index);

        /// <summary>
        /// VERTRES (10) gives the height in the DC's logical scan lines, and DESKTOPVERTRES (117)
        /// gives the physical desktop height in pixels. _x___x__________x_xxxx_x reads their ratio
        /// as the scale factor.
        /// </summary>
        public enum DeviceCap : int
        {
            VertRes = 10,
            DesktopVertRes = 117
        }

        /// <summary>
        /// Moves and sizes a window in screen pixels; SetWindowBounds is its only caller in this
        /// class.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        public static extern IntPtr SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y,
            int cx, int cy, int flags);

        /// <summary>
        /// Fills rect with the window's outer bounds in screen coordinates; it backs the public
        /// GetWindowRect overload of the same name.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowRect", SetLastError = true)]
        private static extern bool GetWindowRect(IntPtr hWnd, out NativeRect rect);

        #region ShellExecuteEx

        /// <summary>
        /// CharSet.Auto selects the wide ShellExecuteExW on Unicode Windows, which matches the
        /// struct's CharSet.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ShellExecuteEx", CharSet = CharSet.Auto)]
        private static extern bool ShellExecuteEx(ref ShellExecuteInfo info);

        /// <summary>
        /// Managed mirror of SHELLEXECUTEINFO. The fields must stay in this order, and cbSize must
        /// hold the marshalled size before the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct ShellExecuteInfo
        {
            public int cbSize;

            public uint fMask;

            public IntPtr hwnd;

            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpVerb;

            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpFile;

            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpParameters;

            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpDirectory;

            public int nShow;

            /// <summary>
            /// hInstApp and hProcess are outputs. The remaining handles are inputs, read only with
            /// matching fMask bits, and are left zero here.
            /// </summary>
            public IntPtr hInstApp;
            public IntPtr lpIDList;

            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpClass;
            public IntPtr hkeyClass;

            public uint dwHotKey;

            public IntPtr hIcon;

            public IntPtr hProcess;
        }

        #endregion
        #endregion

        #region INativeDesktopUtilities Members

        /// <summary>
        /// Rasterises image at 1x, or at 2x when the primary screen's scale factor exceeds 1, so
        /// 1.25 and 1.5 also give 2x. It then passes every pixel that is not fully transparent
        /// through EnsureVisibleColor, while fully transparent pixels keep their value. The cost is
        /// one call per pixel; a 32x32 image at 2x means 4096 pixels.
        /// </summary>
        public Xwt.Drawing.Image _xx______x_x_x__x__xxx__(Xwt.Drawing.Image image)
        {
            var bitmap = image.ToBitmap(Xwt.Desktop.PrimaryScreen.ScaleFactor <= 1 ? 1 : 2);

            for (var x = 0; x < bitmap.PixelWidth; x++)
            {
                for (var y = 0; y < bitmap.PixelHeight; y++)
                {
                    if (bitmap.GetPixel(x, y).Alpha != 0)
                    {
                        bitmap.SetPixel(x, y, WelreLio.___xx__x___x__xxx__xxx.___x_xx_xx_x__xx______xx.EnsureVisibleColor(bitmap.GetPixel(x, y)));
                    }
                }
            }
            return bitmap;
        }

        public bool ____x_x__x_x____x_xx_x_x()
        {
            return false;
        }

        public bool ___xx_xx__xx_x__x__x_x__()
        {
            return false;
        }

        /// <summary>
        /// Treats the system menu bar colour as dark when R+G+B is below 380 of a possible 765, an
        /// average channel under about 127. (240,240,240) sums to 720 and gives false; (45,45,48)
        /// sums to 138 and gives true.
        /// </summary>
        public bool __x__xxx___x_xxx_x_x_x_()
        {
            return System.Windows.SystemColors.MenuBarColor.R + System.Windows.SystemColors.MenuBarColor.G + System.Windows.SystemColors.MenuBarColor.B < 380;
        }

        private static string Decode(string value,
            string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] +
                            key[3]);
            var chars = value.ToCharArray();

            for (var x = 0; x < chars.Length; x++)
                chars[x] = (char)(chars[x] ^ (seed + x * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// True when the current Windows identity is in the built-in Administrators role; under
        /// UAC, a non-elevated process reports false even for an administrator account.
        /// </summary>
        public bool _x_x_xx__xxx__xx_x_xxx__() => new WindowsPrincipal(WindowsIdentity.GetCurrent())
            .IsInRole(WindowsBuiltInRole.Administrator);

        /// <summary>
        /// Starts the external updater. Only if that process started does it queue
        /// AppState.____x_xxx_xx__xxx_x____ on the Xwt application thread, with restart as the
        /// second argument. The return value tells whether the updater launched.
        /// </summary>
        public bool __xx___x_xx___xxx__x_x__(bool restart)
        {
            if (LaunchUpdater())
            {
                Xwt.Application.ExecuteOnApplicationThread(new Action(() =>
                {
                    AppState.____x_xxx_xx__xxx_x____(true, restart, true, true, false);
                }), true);
                return true;
            }

            return false;
        }


        public void __xxxxx_x__x____xxxx_xx_()
        {
            WindowsNativeServices._____x_xx__xxxxxx__x___x();
        }

        /// <summary>
        /// Looks for the updater next to the running executable. When
        /// AppState._x___x__xx___x__x____xx is set, it looks instead at a deeper path built under
        /// that directory from fixed segments, ending in the same file name. A missing file and a
        /// failed start both reach the same log entry and return false, and the start exception
        /// itself is discarded.
        /// </summary>
        private bool LaunchUpdater()
        {
            var path = SELREREX.WelreLioApp.ApplicationLaunchPath;
            var dir = Path.GetDirectoryName(path);
            var updaterPath = Path.Combine(dir, UpdaterSettings.UpdaterFiles.UpdaterFileName);

            if (AppState._x___x__xx___x__x____xx)
            {
                updaterPath = Path.Combine(dir, Decode("Ö.", "²XW\u0096ï;5\u001A\u007Få£½¦"), Decode("g~", "qÃþ\u0015"), Decode("ËÂ", "í»\u001C ¤÷'\u0014µ'"),
                    Decode("\u0096\u0091", ""), Decode("}XR|7-:4O?\u0006\u0018\u0019ëüá·õ×ÊÔÈ¦\u0082´´¯\u0083\u009F", "í¾?=W\u008B·ûc×\u0097"), Decode("âîà", ""), Decode("5bo", "ØbU¼;\u001CJâ"), Decode("ë¥««´¯\u0086", ""),
                    UpdaterSettings.UpdaterFiles.UpdaterFileName);
            }

            if (File.Exists(updaterPath))
            {
                try
                {
                    // The argument string is formatted with the current process id and the launch
                    // path as its two arguments.
                    var process = new Process
                    {
                        StartInfo =
                        {
                            FileName = updaterPath,
                            Arguments = string.Format(Decode("RyUA@X\0\u0016.!-\u0001\u0015\u001AU,ñåòýìÕäÐ\u0086¹ù\u00AD÷ü¤\u009C\u0083\u0096kjqcwJBc[5 r-l\u0019I", "æA\nà\u0095"), Process.GetCurrentProcess().Id,
                                path)
                        }
                    };
                    // Returns right after Start; nothing waits for the updater or checks its exit
                    // code.
                    process.Start();
                    return true;
                }
                catch (Exception)
                {
                }
            }

            Log.________x_xxx___x__xxxxx(Logging._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("¸\u0094\u008Btf|a<LZTJ^2$;5B\u000F\u0011\u001E\u0012àè½", "\u007F\\ÉEM\u0091"), Array.Empty<object>()), 130);
            return false;
        }

        /// <summary>
        /// Reports whether the display scale is something other than exactly 100 % or 200 %. It
        /// checks the main window's DPI first; 144 dpi gives 1.5 and returns true. If both axes are
        /// 1 or 2, it then checks the device-cap ratio from _x___x__________x_xxxx_x. Without a
        /// main window it returns false.
        /// </summary>
        public bool _x___xx_xx_xx_xx___xx__()
        {
            var graphics = _x_x_xxx_xx___x__x_x_x__();

            if (graphics == null)
                return false;

            var dpiX = graphics.DpiX;
            var dpiY = graphics.DpiY;

            var scaleX = dpiX / 96.0f;
            var scaleY = dpiY / 96.0f;

            if (!(scaleX == 1f || scaleX == 2f) || !(scaleY == 1f || scaleY == 2f))
            {
                return true;
            }

            var factor = _x___x__________x_xxxx_x();

            if (factor == 1f || factor == 2f)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the horizontal DPI scale of the window's WPF visual, for example 1.5 at 144 dpi.
        /// It returns 1.0 when the window has no WPF frame backend, and logs then returns 1.0 on
        /// any exception.
        /// </summary>
        public double GetWindowScaleFactor(Xwt.Window window)
        {
            try
            {
                if (Xwt.Toolkit.CurrentEngine.GetNativeWindow(window) is not Xwt.WPFBackend.WindowFrameBackend
                        frame)
                    return 1.0;

                var dpi = System.Windows.Media.VisualTreeHelper.GetDpi(frame.Window);
                return dpi.DpiScaleX;
            }
            catch (Exception e)
            {
                Log.________x_xxx___x__xxxxx(Logging._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("QvUKJ\u0015R,>q*:\u0012\u001F\u001D\u001Eôì°äýÄÀÚÔ¦è©·¾\u0090\u0084\u0080Ùgg}6", "")
                                                                     + $"{window}"
                                                                     + Decode("\u0083à", "") + $"{e}", Array.Empty<object>()), 173);

                return 1.0;
            }
        }

        public void SetTopmost(Xwt.Window window, bool topmost)
        {
            var frame = Xwt.Toolkit.CurrentEngine.GetNativeWindow(window) as Xwt.WPFBackend.WindowFrameBackend;
            frame.Window.Topmost = topmost;
        }

        /// <summary>
        /// Creates a GDI+ Graphics for the main window's native handle, a new object on each call.
        /// It returns null when no main window is registered or when its backend is not a WPF
        /// frame. Both DPI helpers start from it.
        /// </summary>
        public System.Drawing.Graphics _x_x_xxx_xx___x__x_x_x__()
        {
            if (MainStage.__x_x_xxxxx_x____x_x__xx == null)
                return null;
            if (Xwt.Toolkit.CurrentEngine.GetNativeWindow(MainStage.__x_x_xxxxx_x____x_x__xx) is not
                Xwt.WPFBackend.WindowFrameBackend frame)
                return null;
            return System.Drawing.Graphics.FromHwnd(new System.Windows.Interop.WindowInteropHelper(frame.Window).Handle);
        }

        // Get the DPI scaling factor
        public float _x___x__________x_xxxx_x()
        {
            // Divides DESKTOPVERTRES by VERTRES for the main window's DC; a 2160-pixel desktop
            // reported as 1440 logical lines gives 1.5. It returns 1 when no main-window Graphics
            // is available.
            var graphics = _x_x_xxx_xx___x__x_x_x__();

            if (graphics == null)
            {
                return 1;
            }

            var hdc = graphics.GetHdc();
            var logicalHeight = GetDeviceCaps(hdc, (int)DeviceCap.VertRes);
            var factor = GetDeviceCaps(hdc, (int)DeviceCap.DesktopVertRes) / (float)logicalHeight;

            return factor;
        }

        /// <summary>
        /// Lazily copies PreviewHandlerHost.SupportedExtensions once and removes one fixed
        /// extension from the copy, so the shared SupportedExtensions list itself is left as it is.
        /// Remove drops only the first matching entry.
        /// </summary>
        public IReadOnlyCollection<string> _xx___x___xxx___x_xxxxx
        {
            get
            {
                if (previewExtensions == null)
                {
                    previewExtensions = new List<string>();
                    previewExtensions.AddRange(
                        WelreLio.WinDesktop.Preview.PreviewHandlerHost.SupportedExtensions);
                    previewExtensions.Remove(Decode("\u0002\\N'", ""));
                }

                return previewExtensions;
            }
        }

        private string ReadLocalMachineValue(string keyPath, string valueName)
        {
            try
            {
                var reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath);

                if (reg == null)
                    return "";

                return (string)reg.GetValue(valueName);
            }
            catch
            {
                return "";
            }
        }


        /// <summary>
        /// Every widget helper below goes through this hard cast, so a native widget that is not a
        /// WPF FrameworkElement throws InvalidCastException instead of returning null.
        /// </summary>
        private System.Windows.FrameworkElement GetNativeElement(Xwt.Widget widget)
        {
            return (System.Windows.FrameworkElement)Xwt.Toolkit.CurrentEngine.GetNativeWidget(widget);
        }

        /// <summary>
        /// Tells whether a native handle belongs to one of this application's windows. Each
        /// floating window is checked first, then the main window; the result is false when nothing
        /// matches or no main window exists.
        /// </summary>
        public bool _xx_______x_x_x__x__x(IntPtr handle)
        {

            foreach (var window in WelreLio.___xx__x___x__xxx__xxx.OpenFloatingWindows.GetFloatingWindows())
            {
                if (GetWindowHandle(window) == handle)
                {
                    return true;
                }
            }
            if (MainStage.__x_x_xxxxx_x____x_x__xx == null)
                return false;
            return GetWindowHandle(MainStage.__x_x_xxxxx_x____x_x__xx) == handle;
        }


        /// <summary>
        /// Returns IntPtr.Zero for a window whose native object is not a WPF frame backend.
        /// WindowInteropHelper.Handle is also zero before the WPF window has a handle.
        /// </summary>
        private IntPtr GetWindowHandle(Xwt.Window window)
        {
            if (Xwt.Toolkit.CurrentEngine.GetNativeWindow(window) is not Xwt.WPFBackend.WindowFrameBackend frame)
                return IntPtr.Zero;
            return new System.Windows.Interop.WindowInteropHelper(frame.Window).Handle;
        }


        /// <summary>
        /// Gives the widget's top-left corner relative to its immediate WPF parent in
        /// device-independent units, found by transforming the origin through TransformToAncestor.
        /// </summary>
        public Xwt.Point GetPositionInParent(Xwt.Widget widget)
        {
            // Get the WPF FrameworkElement from the Xwt Widget
            var wpfElement = GetNativeElement(widget);

            // Get the position of the element in the WPF coordinate system
            var wpfPosition = wpfElement.TransformToAncestor((System.Windows.Media.Visual)wpfElement.Parent).Transform(new System.Windows.Point(0, 0));

            // Convert the WPF coordinates to Xwt coordinates
            var xwtPosition = new Xwt.Point(wpfPosition.X, wpfPosition.Y);

            return xwtPosition;
        }

        /// <summary>
        /// When Xwt still reports a zero size, it uses the WPF element's DesiredSize from its last
        /// measure instead; otherwise it uses the Xwt size.
        /// </summary>
        public Xwt.Rectangle GetBoundsInParent(Xwt.Widget widget)
        {
            var position = GetPositionInParent(widget);

            // Create a new rectangle with the same position and size as the Xwt widget
            if (widget.Size == Xwt.Size.Zero)
            {
                var wpfElement = GetNativeElement(widget);
                return new Xwt.Rectangle(position.X, position.Y, wpfElement.DesiredSize.Width, wpfElement.DesiredSize.Height);
            }
            else
            {
                return new Xwt.Rectangle(position.X, position.Y, widget.Size.Width, widget.Size.Height);
            }
        }

        /// <summary>
        /// True once WPF has loaded the native element for presentation.
        /// </summary>
        public bool _xxx__x__xx_xx_xxxxx__x(Xwt.Widget widget) =>
            GetNativeElement(widget).IsLoaded;

        public Xwt.Point GetScreenPosition(Xwt.Widget widget)
        {
            // Get the WPF FrameworkElement from the Xwt Widget
            var wpfElement = GetNativeElement(widget);

            // Get the position of the element in WPF device coordinates with DPI
            var deviceCoordinates = wpfElement.PointToScreen(new System.Windows.Point(0, 0));
            // PointToScreen returns physical screen pixels, and dividing by the DPI scale turns
            // them back into device-independent units; (300, 150) at 150 % becomes (200, 100).
            var dpiInfo = System.Windows.Media.VisualTreeHelper.GetDpi(wpfElement);

            var xscalingFactor = dpiInfo.DpiScaleX;
            var yscalingFactor = dpiInfo.DpiScaleX;
            // Convert the device coordinates to logical coordinates
            var logicalPoint = new Xwt.Point(deviceCoordinates.X / xscalingFactor,
                deviceCoordinates.Y / yscalingFactor);

            return logicalPoint;
        }

        /// <summary>
        /// Combines the logical screen position with the Xwt widget size, which is also logical.
        /// Unlike GetBoundsInParent, it has no zero-size fallback.
        /// </summary>
        public Xwt.Rectangle GetScreenBounds(Xwt.Widget widget)
        {
            var position = GetScreenPosition(widget);

            // Create a new rectangle with the same position and size as the Xwt widget
            return new Xwt.Rectangle(position.X, position.Y, widget.Size.Width, widget.Size.Height);
        }

        public Xwt.Point TranslatePoint(Xwt.Widget widget, Xwt.Point point) =>
            point;
        public Xwt.Point ConvertToDevicePoint(Xwt.Point point) => point;
        /// <summary>
        /// Routes all mouse input to the widget's element until ___xx_x_xx____x___ releases the
        /// capture.
        /// </summary>
        public void _xxx_xxx__x__xx____x___x(Xwt.Widget widget)
        {
            GetNativeElement(widget).CaptureMouse();
        }

        public void ___xx_x_xx____x___(Xwt.Widget widget)
        {
            GetNativeElement(widget).ReleaseMouseCapture();
        }
        public void __xx_xxx_x_x_____xx_x__(Xwt.Widget widget)
        {

        }
        public void _x__x__xx_x__x_xx_xxx__(Xwt.Window window)
        {
        }

        /// <summary>
        /// Hard cast to WindowBackend. WPF accepts AllowsTransparency only before the window is
        /// first shown, and requires WindowStyle None with it, so this must run early.
        /// </summary>
        public void MakeWindowTransparent(Xwt.Window window)
        {
            var wpfWindw = (Xwt.WPFBackend.WindowBackend)Xwt.Toolkit.CurrentEngine.GetNativeWindow(window);
            wpfWindw.Window.AllowsTransparency = true;
            wpfWindw.Window.Background = System.Windows.Media.Brushes.Transparent;
        }

        public void __x_x_x_x_x_x_xx______xx(Xwt.Widget widget, string name, string label)
        {
            var wpfElement = GetNativeElement(widget);
            ______xxxxx______xx____x(wpfElement, name, label);
        }

        /// <summary>
        /// Replaces the whole WPF Style with the entry stored under styleKey in
        /// ThemeResources.__x_x_x___x_x__x_x_xx___; an entry that is not a Style fails the cast.
        /// </summary>
        public void SetWindowStyle(Xwt.Window window, string styleKey)
        {
            ((Xwt.WPFBackend.WindowBackend)Xwt.Toolkit.CurrentEngine.GetNativeWindow(window)).Window.Style =
                (System.Windows.Style)ThemeResources.__x_x_x___x_x__x_x_xx___[styleKey];
        }

        /// <summary>
        /// Flag 0x4 is SWP_NOZORDER, so the insert-after value 0 is ignored and only position and
        /// size change. Bounds are truncated to whole numbers and taken as physical screen pixels,
        /// not DPI-scaled units.
        /// </summary>
        public void SetWindowBounds(Xwt.Window window, Xwt.Rectangle bounds)
        {
            var h = new System.Windows.Interop.WindowInteropHelper(GetWpfWindow(window));
            var it = h.Handle;
            SetWindowPos(it, 0, (int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height, 0x4);
            SetWindowPos(it, 0, (int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height, 0x4);
        }

        /// <summary>
        /// Reads the outer window rectangle in physical screen pixels and converts
        /// Left/Top/Right/Bottom into x, y, width and height; (100, 50, 1600, 950) becomes (100,
        /// 50, 1500, 900). With scaleToDpi, the rectangle is passed to XwtWidgetHelper with the
        /// factor 1 / DpiScaleX, which is 0.5 at 200 %.
        /// </summary>
        [WelreLio.___x_xx_x___xx__x__x.UmbraPreserve]
        public Xwt.Rectangle GetWindowRect(Xwt.Window window, bool scaleToDpi)
        {
            var win = GetWpfWindow(window);
            var hp = new System.Windows.Interop.WindowInteropHelper(win);
            GetWindowRect(hp.Handle, out NativeRect nativeRect);
            var rect = new Xwt.Rectangle(nativeRect.Left,
                    nativeRect.Top, (nativeRect.Right - nativeRect.Left),
                    (nativeRect.Bottom - nativeRect.Top));

            if (scaleToDpi)
            {
                var dpi = System.Windows.Media.VisualTreeHelper.GetDpi(win);
                rect = WelreLio.___xx__x___x__xxx__xxx.XwtWidgetHelper.__xx_x__x_xx___xxx____x(rect, 1 / dpi.DpiScaleX);
            }

            return rect;
        }

        #region menu
        /// <summary>
        /// Styles whichever WPF object backs the menu, tried in this order: the parent window's
        /// main menu bar, then a context menu, then the menu item the submenu hangs from. The first
        /// non-null target wins.
        /// </summary>
        public void ___x__xx_x_xxxx_x____x_(Xwt.Menu menu, string styleKey)
        {
            var bc = (Xwt.WPFBackend.MenuBackend)menu.Backend;

            if (bc.ParentWindow != null)
            {
                bc.ParentWindow.mainMenu.Style = (System.Windows.Style)ThemeResources.__x_x_x___x_x__x_x_xx___[styleKey];
                return;
            }

            if (bc.ContextMenu != null)
            {
                bc.ContextMenu.Style = (System.Windows.Style)ThemeResources.__x_x_x___x_x__x_x_xx___[styleKey];
                return;
            }

            (bc.ParentItem.Item as System.Windows.FrameworkElement).Style = (System.Windows.Style)ThemeResources.__x_x_x___x_x__x_x_xx___[styleKey];
        }


        public void _x__x_xx__xx_x___xxxx_xx(Xwt.MenuItem menuItem, string styleKey)
        {
            (((Xwt.WPFBackend.MenuItemBackend)menuItem.MenuItemBackend).Item as System.Windows.FrameworkElement).Style =
                (System.Windows.Style)ThemeResources.__x_x_x___x_x__x_x_xx___[styleKey];
        }
        #endregion


        /// <summary>
        /// Chooses a window style from two AppState flags and whether the window is the main stage.
        /// With __xxx_xxxx_xxxxxx__xxx__ set, the main stage gets one of two styles depending on
        /// __xx_x____x_xx__x_x____, and other windows get a third. With it clear, only a main stage
        /// with __xx_x____x_xx__x_x____ set gets a fourth style, and every other window keeps its
        /// style.
        /// </summary>
        public void _xxxxxx__xxx_xx_xx_(Xwt.Window window)
        {
            var wpfWindw = (Xwt.WPFBackend.WindowBackend)Xwt.Toolkit.CurrentEngine.GetNativeWindow(window);

            if (AppState.__xxx_xxxx_xxxxxx__xxx__)
            {
                if (window is MainStage)
                {
                    if (AppState.__xx_x____x_xx__x_x____)
                    {
                        SetWindowStyle(window, Decode("¥\u0089\u009D\u009D°jhvW@AAaT*/=.", "éy\u0080ý¿±\u00AD"));
                    }
                    else
                    {
                        SetWindowStyle(window, Decode("PzPB}XZ \u001B:4\u0005\u0007\u0018", "ÄÂHD"));
                    }
                }
                else
                {
                    SetWindowStyle(window, Decode("", "D<\u0001)gi\u0004Y"));
                }
            }
            else if (window is MainStage && AppState.__xx_x____x_xx__x_x____)
            {
                SetWindowStyle(window, Decode("w/5#40.\u0005\u0015\u001D2çäúÌËÇÔØÉ", "íú\".\n"));
            }

            // With a non-empty branding name, the window icon comes from the first frame of an
            // embedded PNG. The resource name is built from a fixed prefix, the branding name and
            // a fixed suffix.
            if (!string.IsNullOrEmpty(WelreLio.___xx__x___x__xxx__xxx.Branding._x_xx__xx_xx_x______x__x))
            {
                // get the embedded stream
                using (var stream = Assembly.GetAssembly(typeof(AppState)).GetManifestResourceStream(
                        Decode("Ôïë×îÂÃß\u0096û£¾¿¯\u008D\u0099Þ¾\u0093gjqh\u000C~YYZ*;\u001A9\u000E\u0006A", "1u\u0090I<\u0007TéfÃd&õvzs") + WelreLio.___xx__x___x__xxx__xxx.Branding._x_xx__xx_xx_x______x__x + Decode("|)\u000E\0", "¹*g\u0007\rè¿\u0019")))
                {
                    // PreservePixelFormat keeps the PNG's own pixel format instead of converting
                    // it.
                    var decoder = new System.Windows.Media.Imaging.PngBitmapDecoder(stream,
                        System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat, System.Windows.Media.Imaging.BitmapCacheOption.Default);
                    wpfWindw.Window.Icon = decoder.Frames[0];
                }
            }
        }


        /// <summary>
        /// Opens the native system menu at the top-left corner of the window content, using the
        /// logical position from GetScreenPosition.
        /// </summary>
        public void ShowSystemMenu(Xwt.Window window)
        {
            var wpfWindow = (Xwt.WPFBackend.WindowBackend)Xwt.Toolkit.CurrentEngine.GetNativeWindow(window);
            var pos = GetScreenPosition(window.Content);
            System.Windows.SystemCommands.ShowSystemMenu(wpfWindow.Window,
                new System.Windows.Point(pos.X, pos.Y));
        }

        /// <summary>
        /// Change the height of the title bar depending on the title bar visibility
        /// </summary>
        /// <param name="window"></param>
        /// <param name="showTitleBar"></param>
        public void _xx___xx__xxxxx_x_x___x_(Xwt.Window window, Boolean showTitleBar)
        {
            // Row 0 of the window's content Grid is where _x___xxx____x_____xx__ places its title
            // panels. Height 0 hides them, and Auto sizes the row to fit them.
            var win = (Xwt.WPFBackend.WindowBackend)Xwt.Toolkit.CurrentEngine.GetNativeWindow(window);
            //Content is Grid
            (win.Window.Content as System.Windows.Controls.Grid).RowDefinitions[0].Height =
                showTitleBar ? System.Windows.GridLength.Auto : new System.Windows.GridLength(0);
        }

        /// <summary>
        /// Moves the main menu into a custom title bar with the logo and the window buttons
        /// </summary>
        /// <param name="stage"></param>
        public void _x___xxx____x_____xx__(MainStage stage)
        {
            // Does nothing unless AppState.__xx_x____x_xx__x_x____ is set. When stage.HasMenuHost
            // is true, the existing host is reused and its first child is swapped for the current
            // main menu. Otherwise a new title bar is built inside row 0 of the content Grid, and
            // its menu holder is stored in stage.MenuHost.
            if (!AppState.__xx_x____x_xx__x_x____)
                return;

            var win =
                ((Xwt.WPFBackend.WindowBackend)Xwt.Toolkit.CurrentEngine.GetNativeWindow(stage));

            var gridElement = win.Window.Content as System.Windows.Controls.Grid;
            if (win.mainMenu != null)
            {
                // The main menu is detached from the Grid first because a WPF element can have
                // only one logical parent; it is added back inside the title bar below.
                gridElement.Children.Remove(win.mainMenu);
            }

            if (stage.HasMenuHost)
            {
                // Hard cast, so MenuHost must be a StackPanel, as the building branch sets it.
                var stackPanel = stage.MenuHost as System.Windows.Controls.StackPanel;
                if (stackPanel.Children.Count > 0)
                {
                    // Removes whatever is first in the host before adding the current menu, so
                    // repeated calls don't stack menus.
                    stackPanel.Children.Remove(stackPanel.Children[0]);
                }

                if (win.mainMenu != null)
                    stackPanel.Children.Add(win.mainMenu);
            }
            else
            {
                // Left half of the overlaid title bar: 25 units tall, holding the logo and the
                // menu holder.
                System.Windows.Controls.StackPanel titlePanel = new System.Windows.Controls.StackPanel()
                {
                    Height = 25,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
                // Inside WindowChrome's caption area, clicks normally go to the non-client frame.
                // Marking the panel hit-test-visible lets the logo and menu receive them.
                titlePanel.SetValue(System.Windows.Shell.WindowChrome.IsHitTestVisibleInChromeProperty, true);
                System.Windows.Controls.Image logo = new System.Windows.Controls.Image()
                {
                    Margin = new System.Windows.Thickness(3, 3, 0, 3),
                };
                var logoImage = new System.Windows.Media.Imaging.BitmapImage();
                // The logo resource name is picked by AppState.__xxx_xxxx_xxxxxx__xxx__ and loaded
                // from GetCallingAssembly, the assembly whose code called this method.
                string logoPath = AppState.__xxx_xxxx_xxxxxx__xxx__ ?
                    Decode("àÓ§\u008B¢¶·\u008BÂ·\u009Fqbdxn\u000Be^[&-<x\n\r\u0005\u0016\u0016÷ÅûáèÌÄÂ\u0096è¯£°´\u0095\u009A³\u0098\u008ChhfWMN_\u0019N++", "ËVk',q\u0091") :
                    Decode("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087ùÚß¢©\u00A0ô¶\u0081\u0081\u0092\u0092rNfnUGAE\u0013\u0013\"<=\u000F\u0010\u001D6\u0013ñäôêÓÉÊÛ\u0095²§·", "");
                using (Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream(logoPath))
                {
                    // BeginInit and EndInit bracket the StreamSource assignment, and the stream is
                    // closed right after EndInit, when the using block ends.
                    logoImage.BeginInit();
                    logoImage.StreamSource = stream;
                    logoImage.EndInit();
                }

                // Captured by the three logo handlers. It lets a single click open the system menu
                // only once per press, and is cleared on mouse-up or mouse-leave so the next press
                // can open it again.
                bool systemMenuShown = false;
                logo.Source = logoImage;
                logo.MouseDown += (sender, args) =>
                {
                    if (args.ClickCount == 1 && systemMenuShown == false)
                    {
                        systemMenuShown = true;

                        ShowSystemMenu(stage);
                    }
                    else if (args.ClickCount == 2 && args.ChangedButton == System.Windows.Input.MouseButton.Left)
                    {
                        // A double left-click closes the window, as the standard Windows title-bar
                        // icon does.
                        System.Windows.SystemCommands.CloseWindow(win.Window);
                    }
                };
                logo.MouseLeave += (sender, args) =>
                {
                    systemMenuShown = false;
                };
                logo.MouseUp += (sender, args) =>
                {
                    systemMenuShown = false;
                };
                // holds the main menu next to the logo
                System.Windows.Controls.StackPanel menuReplacement = new System.Windows.Controls.StackPanel()
                {
                    VerticalAlignment = System.Windows.VerticalAlignment.Bottom,
                    Margin = new System.Windows.Thickness(5, 0, 0, 2)
                };

                if (win.mainMenu != null)
                {
                    menuReplacement.Children.Add(win.mainMenu);
                }

                titlePanel.Children.Add(logo);
                titlePanel.Children.Add(menuReplacement);

                // Both panels go into row 0, column 0 and overlap there; their Left and Right
                // alignments keep them apart.
                System.Windows.Controls.Grid.SetColumn(titlePanel, 0);
                System.Windows.Controls.Grid.SetRow(titlePanel, 0);
                gridElement.Children.Add(titlePanel);


                // Right half of the title bar, holding the three caption buttons: 44 + 44 + 41
                // units wide plus Close's 3-unit right margin, 132 units in total.
                System.Windows.Controls.StackPanel buttonReplacement = new System.Windows.Controls.StackPanel()
                {
                    Height = 25,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
                buttonReplacement.SetValue(System.Windows.Shell.WindowChrome.IsHitTestVisibleInChromeProperty, true);
                // Add Custom Window Buttons
                TitleBarButton minimizeButton = null, closeButton = null, maximizeButton = null;

                // Each button is 22 tall with a 3-unit top margin, filling the 25-unit panel;
                // TitleBarButton.OnRender uses those margins for its hover bleed.
                minimizeButton = new TitleBarButton(TitleBarButton.ButtonKind.Minimize, win.Window)
                {
                    Margin = new System.Windows.Thickness(0, 3, 0, 0),
                    Width = 44,
                    Height = 22,
                };

                maximizeButton = new TitleBarButton(TitleBarButton.ButtonKind.Maximize, win.Window)
                {
                    Margin = new System.Windows.Thickness(0, 3, 0, 0),
                    Width = 44,
                    Height = 22,
                };
                closeButton = new TitleBarButton(TitleBarButton.ButtonKind.Close, win.Window)
                {
                    Margin = new System.Windows.Thickness(0, 3, 3, 0),
                    Width = 41,
                    Height = 22,
                };

                // Added in the order Minimize, Maximize, Close, which becomes their left-to-right
                // order in the horizontal panel.
                buttonReplacement.Children.Add(minimizeButton);
                buttonReplacement.Children.Add(maximizeButton);
                buttonReplacement.Children.Add(closeButton);


                System.Windows.Controls.Grid.SetColumn(buttonReplacement, 0);
                System.Windows.Controls.Grid.SetRow(buttonReplacement, 0);
                gridElement.Children.Add(buttonReplacement);

                // Stored so later calls can reach this holder through stage.MenuHost.
                stage.MenuHost = menuReplacement;

                // The window content also has to be hit-test-visible in chrome; otherwise the
                // caption area would take the clicks where the content overlaps it.
                GetNativeElement(stage.Content)
                    .SetValue(System.Windows.Shell.WindowChrome.IsHitTestVisibleInChromeProperty, true);

            }
        }

        public System.Threading.Tasks.Task<string> _x___x___xx_x___xx_x_x(string text,
            int index, long length)
            => System.Threading.Tasks.Task.FromResult("");

        /// <summary>
        /// Hosts file previews inside the WPF window behind the Xwt window, using a hard cast to
        /// WindowBackend.
        /// </summary>
        public WelreLio.Design.IInteractiveFilePreview CreateFilePreview(Xwt.Window window) =>
            new WelreLio.WinDesktop.Preview.PreviewHandlerHost(
                ((Xwt.WPFBackend.WindowBackend)
                    Xwt.Toolkit.CurrentEngine.GetNativeWindow(window)).Window);

        public void SetFullScreen(Xwt.Window window, bool value)
        {

        }

        public void ___x___x__xxxx_xxxx____(Xwt.Window window) { }

        public void ___xx_______x__xx_x__xxx(Xwt.TextEntry entry,
            Xwt.Drawing.Color color)
        {
        }

        public void _xxx___x__xxxx__xx____xx(Xwt.Widget widget, bool value)
        {

        }
        public void _xx_x__x_x__xx_xx_xxx__x(Xwt.Widget widget, bool value)
        {

        }
        public void SetOpacity(Xwt.Widget widget, float value)
        {

        }

        public Xwt.Widget ____xxxxxxxx______xxxx__(Xwt.Window window) => new Xwt.Canvas
        {
        };

        /// <summary>
        /// Reads WPF's IsActive, which is true only while the window is the active foreground
        /// window.
        /// </summary>
        public bool IsWindowActive(Xwt.Window window) =>
            ((Xwt.WPFBackend.WindowBackend)
                Xwt.Toolkit.CurrentEngine.GetNativeWindow(window)).Window.IsActive;

        public bool ___x_xxxxxx___x__xxx_x() => true;


        /// <summary>
        /// Acts only while MainStage._x_x__xxx_x_xx__xxxx____ is set. In that case the call chain
        /// on it runs first and the floating windows are handled second.
        /// </summary>
        public void __xx_x_xxxx_x_x_x_x_xx_x()
        {
            if (MainStage._x_x__xxx_x_xx__xxxx____ != null)
            {
                MainStage
                    ._x_x__xxx_x_xx__xxxx____.__x__xxx_xx__x__xx_x____.__xx_____xxxx_x____xx__();
                WelreLio.___xx__x___x__xxx__xxx.OpenFloatingWindows._x_x_x_xxx______x___x_xx();
            }
        }

        /// <summary>
        /// Existence is checked first, so a missing path becomes NotFound without any exception;
        /// both files and directories are handed to the shell.
        /// </summary>
        public OpenResult OpenPath(string path)
        {
            if (!File.Exists(path) && !Directory.Exists(path))
            {
                return OpenResult.NotFound;
            }

            try
            {
                // FileInfo only supplies the absolute FullName, which works for a directory path
                // as well.
                var fileInfo = new FileInfo(path);
                Process.Start(new ProcessStartInfo { FileName = fileInfo.FullName, UseShellExecute = true });
                return OpenResult.Succeeded;
            }
            catch (System.ComponentModel.Win32Exception e) when (e.ErrorCode == -2147467259)
            {
                // -2147467259 is HRESULT 0x80004005. A Win32Exception carrying it is reported as
                // NoAssociatedApplication, and any other exception falls through to Failed below.
                Log.________x_xxx___x__xxxxx(Logging._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(Decode("Lht{UXZU/h8>8\nK\u0013\rôâãåèÊÄÖ\u0098Ë©í»«\u0087\u0087Ð", ""), path, Decode("[b", ""), $"{e}"), Array.Empty<object>()), 794);
                return OpenResult.NoAssociatedApplication;
            }
            catch (Exception e)
            {
                Log.________x_xxx___x__xxxxx(Logging._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(Decode("WaCB^AU,$q/7\u0003\u0003T\u001AöýõúîÑÅÝÝá¼\u00A0ö²\u0094\u008E\u009CÙ", "%\u0007\u0097N¯è·$l"), path, Decode("w^", "\u0007Ð\u0013bd\u000Cº"), $"{e}"), Array.Empty<object>()), 797);
                return OpenResult.Failed;
            }
        }

        /// <summary>
        /// Starts a fixed program with one argument, made of a fixed prefix, the absolute form of
        /// path and a fixed suffix; any start failure propagates to the caller.
        /// </summary>
        public void __xxxx__x______xx_xxxxx_(string path)
        {
            Process.Start(Decode("", "\"~½NØ!ò?Ç#\u0001|í"), Decode(":oFFT[Kjmv", "r\u0017Ï»\u007FPá") + new FileInfo(path).FullName + Decode("Z", "\u000Cíï\u008E\u0013¿Dò±¸"));
        }

        /// <summary>
        /// A URL that starts with none of three fixed prefixes goes straight to the shell. Any
        /// other URL is launched through the user's default handler, read from the registry, so the
        /// URL can be passed on that handler's own command line. If the resolved executable is
        /// missing, the shell opens the unquoted URL instead.
        /// </summary>
        public OpenResult OpenUrl(string url)
        {
            try
            {
                if (!url.StartsWith(Decode("", "ü6`SusS\u0097ä\u0094}")) && !url.StartsWith(Decode("ßÊ±¼\u00A0à", "")) && !url.StartsWith(Decode("ÇÁÃÓ\u0087", "ï/-U\u0018")))
                {
                    Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
                }
                else
                {
                    // Strips surrounding quotes first, so a URL that arrives quoted doesn't end up
                    // double-quoted. target keeps the bare form for the shell fallback, and url
                    // keeps the quoted form for command lines.
                    url = url.Trim('"');
                    var target = url;
                    url = "\"" + url + "\"";
                    string command = null;
                    string arguments, browserPath;
                    // A ProgId value is read from a current-user key. The command line is then
                    // looked up under a local-machine key built around that ProgId, and under a
                    // current-user key only if the first lookup finds nothing. The command key's
                    // default value (name "") holds the command line.
                    using (var userChoice = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Decode("MJJGM :*\n\u0010\r\u0008\0\u0016óèèáÀôÃßÜÐ±¾\u0088\u0088\u008A\u008C\u009C\u009B¢G~gtA@QCW*\" \u00064\u001A\u00037\u000E÷äñðÁÓÇÚÒ°\u0096¹¬«\u0096±¡\u0088fxRppONQ", "Ù\u0082ÝãGAoÌ\u00A0")))
                    {
                        if (userChoice != null)
                        {
                            object progId = userChoice.GetValue(Decode("qZ@QT ", ""));
                            if (progId != null)
                            {
                                using (var commandKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Decode("|Y[0<3+\u0005;-\u0019\u001DðùôëÃ", "Bf~\u0008ÀP") + progId.ToString() + Decode("e3/+90?\u0005\u0001\u001D\u0011ÚîûöÏÈÞÓ", "")))
                                {
                                    if (commandKey != null)
                                    {
                                        command = commandKey.GetValue("") as string;
                                    }
                                }
                                if (command == null)
                                {
                                    using (var commandKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Decode("", "ÚéMÖS^") + progId.ToString() + Decode("±\u0087\u0093ff}DpVHZg!&=:?\u000B\u0008", "\u009Bè IW-O")))
                                    {
                                        if (commandKey != null)
                                        {
                                            command = commandKey.GetValue("") as string;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Defaults used when no usable command is found: the quoted URL as the
                    // arguments and a fixed executable path.
                    arguments = url;
                    browserPath = Decode("çãôï\u0092å\u008E\u0098\u0099É¼»µM%L^Xg`\u001Fp\u0006j\u000F\u0016\u00086+=4&«ÈÌÒñýã\u0099Û½©", "HÊÒ¿O`aÌÆ7~CP/u");
                    // Only a command containing the first marker is rewritten; any other command
                    // leaves the defaults in place.
                    if (command != null && command.Contains(Decode("\u000B\u0004", "vò\u0015¯¬úþ\u008Dõ")))
                    {
                        // One substitution form replaces a fixed token with the quoted URL
                        // directly.
                        if (command.Contains(Decode("rroG", "ý~óßË¯¤\n")))
                        {
                            command = command.Replace(Decode("ñÿÐÊ", "×éi¨,"), url);
                        }
                        else
                        {
                            // Otherwise a two-character placeholder is located and checked to see
                            // that it stands alone. It must start the command or follow a space,
                            // and end the command or come before a space. In a 20-character
                            // command with the placeholder at index 18, index 17 must be a space,
                            // and 18 equals 20 - 2, so the end check holds.
                            int index = command.IndexOf(Decode("'8", "0#XV«Ù0¦ò"));
                            bool startsAtBoundary = index == 0 || command[index - 1] == ' ';
                            bool endsAtBoundary = index == command.Length - 2 || command[index + 2] == ' ';
                            // If the placeholder does not stand alone, or the command holds
                            // another fixed marker, the quotes added above are removed again. One
                            // character in the URL is then replaced by a three-character sequence
                            // before substitution.
                            if (!startsAtBoundary || !endsAtBoundary || command.Contains(Decode("úÌÅ\u009C\u009F\u0093b`v7@ZHCP!%&y", "\u008B#0û\u001E4\u000C")))
                            {
                                url = url.Substring(1, url.Length - 2);
                                url = url.Replace(Decode("S", "óóo\u001CÎ\u0010Æ$"), Decode("øÖÛ", "+°/ÒÊ0õ=6uü\u000Cø"));
                            }
                            command = command.Replace(Decode("EV", "\u0096+PN\u0092ÔÞ²æ)Ê"), url);
                        }

                        // When the command begins with a quote, the executable is its leading
                        // quoted token. For "C:\b.exe" x, Substring(1).IndexOf('"') is 8, so the
                        // length 8 + 2 = 10 keeps both quotes. Otherwise the executable runs up to
                        // the first fixed separator.
                        if (command[0] == '"')
                        {
                            browserPath = command.Substring(0, command.Substring(1).IndexOf('"') + 2).Trim();
                        }
                        else
                        {
                            browserPath = command.Substring(0, command.IndexOf(Decode("W", "\u0089\u0013\u000CÎö"), StringComparison.Ordinal)).Trim();
                        }
                        // The arguments are everything after the executable, with leading
                        // whitespace dropped.
                        arguments = command.Substring(browserPath.Length).TrimStart();
                    }

                    // The existence test strips the quotes, but Process.Start below still receives
                    // browserPath with its quotes.
                    if (!new FileInfo(browserPath.Trim('"')).Exists)
                    {
                        Process.Start(new ProcessStartInfo { FileName = target, UseShellExecute = true });
                    }
                    else
                    {
                        Process.Start(browserPath, arguments);
                    }
                }
                return OpenResult.Succeeded;
            }
            catch (System.ComponentModel.Win32Exception e) when (e.ErrorCode == -2147467259)
            {
                // Same HRESULT filter as in OpenPath; the logged url may already carry the quotes
                // added above.
                Log.________x_xxx___x__xxxxx(Logging._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(Decode("", ""), url, Decode("Qx", "8ä?\u000FsæË4û»g"), $"{e}"), Array.Empty<object>()), 889);
                return OpenResult.NoAssociatedApplication;
            }
            catch (Exception e)
            {
                Log.________x_xxx___x__xxxxx(Logging._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(Decode("", "ºÜéÓ*ÀÓ"), url, Decode("\u0010\u001Ehl$3\r\u0004O\u0019\ráå²ìÓÎÀÒ\u009C\u0093¸¾»º\u0095\u009EÚ¨wkcl1\u0006hLX'9$>1\u000BVS", "Î*\u0016(Pñnµ\u0089QûnÅs\u0096"), $"{e}"), Array.Empty<object>()), 892);
                // After logging, one more attempt starts url directly. A second failure is only
                // logged, and the result is Failed either way.
                try
                {
                    Process.Start(url);
                }
                catch (Exception retryError)
                {
                    Log.________x_xxx___x__xxxxx(Logging._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(Decode("Bd~lwC_\u0014^:*5'*\u000C\u0003\u001DZöàæúø\u0084ÄÂÜ®®\u00A0²ü¶¸½Ø'", "\u008Dbe\u00AD£m"), url, Decode("", ""), $"{retryError}"), Array.Empty<object>()), 896);
                }
                return OpenResult.Failed;
            }
        }

        /// <summary>
        /// Gets the shell icon for path, re-encodes it as PNG in memory so Xwt can load it, and
        /// wraps it at the given size in an ImageView. A missing icon or any exception yields an
        /// empty Canvas, so callers always get a widget.
        /// </summary>
        public Xwt.Widget __x___x_x__x__x_x_x__x__(string path, int size)
        {
            try
            {
                var icon = DesktopImaging.FileIcons._x___x__x_____x__xxxx(path);
                if (icon != null)
                {
                    Xwt.Drawing.Image image;
                    using (var stream = new MemoryStream())
                    {
                        icon.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        image = Xwt.Drawing.Image.FromStream(stream);
                    }
                    return new Xwt.ImageView(image.WithSize(size));
                }
                return new Xwt.Canvas();
            }
            catch (Exception e)
            {
                Log.________x_xxx___x__xxxxx(Logging._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(new string[] { Decode("×òêìÁÒÝ¤\u009F¦²º\u0081\u009F´\u0096sNfzx\u0004MSP,\"*u:\u000C\u0018Q", "Ë\u0094×Xðà4\u008E'2"), path, Decode("", ""), $"{size}", Decode("ÙÜasq|PSGZRyj", ""), $"{e}" }), Array.Empty<object>()), 917);
                return new Xwt.Canvas();
            }
        }

        /// <summary>
        /// Same icon conversion as __x___x_x__x__x_x_x__x__, but it returns the image itself,
        /// resized only when size has a value. A missing icon or any exception gives null instead
        /// of an empty widget.
        /// </summary>
        public Xwt.Drawing.Image ____x___xx_xxxx___x_xxx(string path, int? size)
        {
            try
            {
                var icon = DesktopImaging.FileIcons._x___x__x_____x__xxxx(path);
                if (icon != null)
                {
                    Xwt.Drawing.Image image;
                    using (var stream = new MemoryStream())
                    {
                        icon.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        image = Xwt.Drawing.Image.FromStream(stream);
                    }
                    if (size.HasValue)
                    {
                        return image.WithSize(size.Value);
                    }
                    return image;
                }
                return null;
            }
            catch (Exception e)
            {
                Log.________x_xxx___x__xxxxx(Logging._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(new string[] { Decode("ÓþÖàÝÖÙ\u00A0\u008A¼¨§\u0081\u0083\u0093ÝcmzvDL\u000FPR6k", "##<\u0012"), path, Decode("", "\u0014\u009E\u000Cê÷"), $"{size}", Decode("Ô bvvyS^XWQ|m", "gÁ\u0080O\u0085á§Ýî"), $"{e}" }), Array.Empty<object>()), 941);
                return null;
            }
        }

        /// <summary>
        /// The lambda itself is passed, not its value, so the view reads
        /// AppState._xxx__x_______x_x__xx_x_.__xxxxxxxx_xxxxxxx_x_x each time it invokes it.
        /// </summary>
        public WelreLio.Design.IStageView CreateStageView(WelreLio.Graphics.IStageController controller)
        {
            return new WelreLio.WindowsApp.Stage.WpfStageView(controller, () => AppState._xxx__x_______x_x__xx_x_.__xxxxxxxx_xxxxxxx_x_x);
        }

        public WelreLio.Design.IAttachmentWebView ____x__xx_xxxxx_xx___x__(WelreLio._xxxx__x_xxx_x_x_x___x__.WebViewPlacement host, Action<string> callback)
        {
            return new WelreLio.WindowsFrontEnd.FrontEndPlatform.CefAttachmentWebView(host, callback);
        }

        /// <summary>
        /// The owner is the Xwt window that contains ownerContent; both native windows are reached
        /// through as-casts to WindowBackend.
        /// </summary>
        public void SetWindowOwner(Xwt.Window window, Xwt.Widget ownerContent)
        {
            var owner = (Xwt.Toolkit.CurrentEngine.GetNativeWindow((Xwt.Window)ownerContent.ParentWindow) as Xwt.WPFBackend.WindowBackend).Window;
            (Xwt.Toolkit.CurrentEngine.GetNativeWindow(window) as Xwt.WPFBackend.WindowBackend).Window.Owner = owner;
        }

        public void _xx_x_x______xxx_xx__xx_(Xwt.Window window, Xwt.Widget widget)
        {
        }

        /// <summary>
        /// Reads Uri-typed clipboard data through the shared helper and casts it to string[].
        /// </summary>
        public string[] _x__xxx_______xx_x_xx_()
        {
            return (string[])WelreLio.___xx__x___x__xxx__xxx.___x_xx_xx_x__xx______xx.GetClipboardData(Xwt.TransferDataType.Uri);
        }

        /// <summary>
        /// Puts a single file path on the clipboard as Uri data through Xwt.
        /// </summary>
        public void _xxx_xxxx_xxxx___xx__x(string path)
        {
            var files = new System.Collections.Specialized.StringCollection();
            files.Add(path);
            Xwt.Clipboard.SetData(Xwt.TransferDataType.Uri, files, true);
        }

        /// <summary>
        /// Builds one DataObject holding up to two standard formats plus the application's own. A
        /// lone text item is stored as plain text; otherwise every non-text item's Path goes into a
        /// file drop list, which is skipped if there are none. The serialized payload of all items
        /// is always added under AppState._x__xxxxx__x___x___x__xx. For example, [text, file] is
        /// not a single item, so only the file path and the payload are set. An empty list yields
        /// only the payload.
        /// </summary>
        public void __x_xxx_x__x__x___x_x__x(List<ClipboardItem> items)
        {
            var data = new System.Windows.DataObject();
            var single = items.Count == 1 ? items[0] : null;
            if (single != null && single.Kind == ItemKind.Text)
            {
                data.SetText(single.Text);
            }
            else
            {
                var fileItems = items.Where(item => item.Kind != ItemKind.Text).ToList();
                if (fileItems.Count > 0)
                {
                    var files = new System.Collections.Specialized.StringCollection();
                    files.AddRange(fileItems.Select(item => item.Path).ToArray());
                    data.SetFileDropList(files);
                }
            }

            var payload = ClipboardPayload.FromAttachments(items);
            data.SetData(AppState._x__xxxxx__x___x___x__xx, payload.ToData());
            // SetDataObject replaces the whole clipboard content with all of these formats at
            // once.
            System.Windows.Clipboard.SetDataObject(data);
        }

        /// <summary>
        /// The system caption height, in device-independent units.
        /// </summary>
        public double __x_xxx__xx_xx_xxxxx_()
        {
            return System.Windows.SystemParameters.WindowCaptionHeight;
        }

        public bool ____x_x___x_x__xx__xxx_ => false;

        /// <summary>
        /// True when the clipboard holds the application's own format, the one
        /// __x_xxx_x__x__x___x_x__x writes and GetClipboardPayload reads.
        /// </summary>
        public bool _xxxxxxxx___x_xx___xx =>
            System.Windows.Clipboard.ContainsData(AppState._x__xxxxx__x___x___x__xx);

        /// <summary>
        /// Reads the custom format as a byte array and rebuilds the payload with
        /// ClipboardPayload.FromData. Check _xxxxxxxx___x_xx___xx first, because GetData returns
        /// null for a missing format.
        /// </summary>
        public ClipboardPayload GetClipboardPayload()
        {
            return ClipboardPayload.FromData((byte[])System.Windows.Clipboard.GetDataObject().GetData(AppState._x__xxxxx__x___x___x__xx));
        }

        public bool _____xx_xx__xxx_x____
        {
            get => false;
            set { }
        }

        public void SetApplicationBadge(string text)
        {
        }

        /// <summary>
        /// With a null target, an ApplicationCommands command executes against the element that has
        /// keyboard focus.
        /// </summary>
        public void Cut() => System.Windows.Input.ApplicationCommands.Cut.Execute(null, null);

        public void Copy() => System.Windows.Input.ApplicationCommands.Copy.Execute(null, null);

        /// <summary>
        /// While the Cef web view has keyboard focus, the WPF Paste command is not run;
        /// WebViewFocusHolder._x__x__xxxx____xx_xx____ is called instead.
        /// </summary>
        public void Paste()
        {
            if (IsWebViewFocused)
            {
                WebViewFocusHolder._x__x__xxxx____xx_xx____();
                return;
            }

            System.Windows.Input.ApplicationCommands.Paste.Execute(null, null);
        }

        /// <summary>
        /// Uses the same focus test as Paste, and the same WebViewFocusHolder call, before falling
        /// back to WPF's SelectAll.
        /// </summary>
        public void __x__x_xxx___xxxxxx_x_x_()
        {
            if (IsWebViewFocused)
            {
                WebViewFocusHolder._x__x__xxxx____xx_xx____();
                return;
            }

            System.Windows.Input.ApplicationCommands.SelectAll.Execute(null, null);
        }

        private bool IsWebViewFocused => WelreLio.WindowsFrontEnd.FrontEndPlatform.CefAttachmentWebView.HasKeyboardFocus;

        public void _x_x_x_xxxxx___x____xx_x() => Process.Start(Decode("óÿÿ×ÁÒÊï\u00AD·³", "ÛBi\t£-¨\u0015R¤\u0089"));

        /// <summary>
        /// Collects the names of installed font families, dropping empty ones, in whatever order
        /// InstalledFontCollection.Families returns them.
        /// </summary>
        public string[] _____x_xxx___x__x____x_x()
        {
            var fontsCollection = new System.Drawing.Text.InstalledFontCollection();
            var fontNames = new List<string>();
            foreach (var font in fontsCollection.Families)
            {
                if (!string.IsNullOrEmpty(font.Name))
                    fontNames.Add(font.Name);
            }
            return fontNames.ToArray();
        }

        /// <summary>
        /// Acts only on a focused WPF TextBox. Any other focused element, or a TextBox with nothing
        /// to undo, makes this a no-op; Redo below follows the same rule.
        /// </summary>
        public void Undo()
        {
            if (System.Windows.Input.Keyboard.FocusedElement is System.Windows.Controls.TextBox textBox &&
                textBox.CanUndo)
            {
                textBox.Undo();
            }
        }

        public void Redo()
        {
            if (System.Windows.Input.Keyboard.FocusedElement is System.Windows.Controls.TextBox textBox &&
                textBox.CanRedo)
            {
                textBox.Redo();
            }
        }

        /// <summary>
        /// Copies a screen area, in physical pixels, into a 32-bit ARGB bitmap and saves it as PNG.
        /// Convert.ToInt32 rounds halves to even, so 10.5 gives 10 and 11.5 gives 12. A zero width
        /// or height makes the Bitmap constructor throw.
        /// </summary>
        public void _x__x____xxxx_x__x__xx_x(string filePath, string title, Xwt.Rectangle area)
        {
            int x = System.Convert.ToInt32(area.X);
            int y = System.Convert.ToInt32(area.Y);
            int width = System.Convert.ToInt32(area.Width);
            int height = System.Convert.ToInt32(area.Height);

            System.Drawing.Bitmap screenshot = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(screenshot);
            // The source point (x, y) on screen lands at (0, 0) in the bitmap.
            g.CopyFromScreen(x, y, 0, 0, new System.Drawing.Size(width, height),
                System.Drawing.CopyPixelOperation.SourceCopy);
            screenshot.Save(filePath, System.Drawing.Imaging.ImageFormat.Png);
            screenshot.Dispose();
        }

        /// <summary>
        /// Runs one fixed shell verb on path through ShellExecuteEx. cbSize is set to the
        /// marshalled struct size, which the shell requires, and SEE_MASK_INVOKEIDLIST lets the
        /// verb resolve through context-menu handlers.
        /// </summary>
        public void ___x__x_x_x_x____x__xx_x(string path)
        {
            ShellExecuteInfo info = default(ShellExecuteInfo);
            info.cbSize = Marshal.SizeOf<ShellExecuteInfo>(info);
            info.lpVerb = Decode("", "");
            info.lpFile = path;
            info.nShow = SwShow;
            info.fMask = SeeMaskInvokeIdList;

            ShellExecuteEx(ref info);
        }

        /// <summary>
        /// False with one screen, and also with none, since the loop then finds nothing. True as
        /// soon as any screen's scale factor differs from the primary's, for example 1.0 against
        /// 1.5.
        /// </summary>
        private bool HasMixedScaleFactors()
        {
            var screens = Xwt.Desktop.Screens;
            if (screens.Count == 1)
            {
                return false;
            }

            var ds = Xwt.Desktop.PrimaryScreen.ScaleFactor;
            foreach (var screen in screens)
            {
                if (screen.ScaleFactor != ds)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows dialog modally over owner. The owner is set at the Xwt level first, then again on
        /// the WPF window inside platform code. There, WPF's InvalidOperationException, raised for
        /// example when the owner has not been shown, is swallowed so the dialog still opens.
        /// </summary>
        public void _xx_x__x_x__xxxx_xxxxxxx(Xwt.Window dialog, Xwt.Window owner)
        {
            if (owner is not null)
                SetWindowOwner(dialog, owner.Content);

            if (HasMixedScaleFactors())
            { // WPF bug so that the window will be sized and positioned correctly when it is created
                dialog.Show();
                dialog.Hide();
            }

            Xwt.Toolkit.CurrentEngine.InvokePlatformCode(() =>
                {
                    var window = ((Xwt.WPFBackend.WindowFrameBackend)Xwt.Toolkit.CurrentEngine.GetNativeWindow(dialog)).Window;
                    if (owner is not null)
                    {
                        try
                        {
                            window.Owner = ((Xwt.WPFBackend.WindowFrameBackend)Xwt.Toolkit.CurrentEngine.GetNativeWindow(owner)).Window;
                        }
                        catch (System.InvalidOperationException)
                        {
                        }
                    }
                    // ShowDialog blocks until the dialog closes.
                    window.ShowDialog();
                }
            );
        }

        public void _x___xx____xx__x_x____x(Xwt.Window window)
        {
            ((Xwt.WPFBackend.WindowBackend)
                Xwt.Toolkit.CurrentEngine.GetNativeWindow(window)).Window.Close();
        }

        /// <summary>
        /// Sets the owner from the given widget's window, then shows the window.
        /// </summary>
        public void __x____xxx__xx____x__xxx(Xwt.Window window, Xwt.Widget ownerContent)
        {
            // The owner step is skipped for a null ownerContent, so the window then shows without
            // an owner.
            if (ownerContent is not null)
                SetWindowOwner(window, ownerContent);
            window.Show();
        }

        public void _xxxx__x__x_x__x_xxx_xx_(Xwt.Widget widget, bool value,
            bool animate = false)
        {
        }

        public void __xxxxx_x______xx__xx_x()
        {
        }

        public void _xxx_xx_xx___x_xxxxxxx_()
        {

        }

        public void _xx_xxxx_xx_xx___x_xxx()
        {

        }

        /// <summary>
        /// Assigns TabIndex 0, 1, 2 … in array order to the elements that are WPF Controls. Other
        /// elements are skipped without using up a number, so [TextBox, Image, Button] gives 0 and
        /// 1.
        /// </summary>
        public void SetTabOrder(Xwt.Widget[] widgets)
        {
            System.Windows.Controls.Control[] controls = new System.Windows.Controls.Control[widgets.Length];
            int order = 0;
            for (int i = 0; i < widgets.Length; i++)
            {
                controls[i] = GetNativeElement(widgets[i]) as System.Windows.Controls.Control;
                if (controls[i] != null)
                    controls[i].TabIndex = order++;
            }
        }

        private System.Windows.Window GetWpfWindow(Xwt.Window window) =>
            (Xwt.Toolkit.CurrentEngine.GetNativeWindow(window) as Xwt.WPFBackend.WindowFrameBackend).Window;

        public void _xx__x_xxxxxxx___x_xxx_(Xwt.Window window) => GetWpfWindow(window).WindowState = System.Windows.WindowState.Maximized;

        public void __x____x__xxxx__x___x__(Xwt.Window window) => GetWpfWindow(window).WindowState = System.Windows.WindowState.Minimized;

        public void _x______x_x__x_xx_x___xx(Xwt.Window window) => GetWpfWindow(window).WindowState = System.Windows.WindowState.Normal;

        /// <summary>
        /// A null window counts as not minimized.
        /// </summary>
        public bool ____x__x___xx__x__xx(Xwt.Window window)
        {
            if (window == null)
                return false;
            return GetWpfWindow(window).WindowState == System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// Normalises both paths to backslashes and appends a fixed extension unless shortcutPath
        /// already ends with it, compared case-insensitively. The shortcut is written through the
        /// Windows Script Host COM object. It always returns true, and failures surface as
        /// exceptions.
        /// </summary>
        public bool _xxxx_x__x_x_x_x__x_x(string shortcutPath,
            string targetPath)
        {
            shortcutPath =
                shortcutPath.Replace('/', '\\');
            targetPath =
                targetPath.Replace('/', '\\');
            if (!shortcutPath.EndsWith(Decode("\u0096Ó¨¦", "óÞ\u001EÇ6H"), StringComparison.OrdinalIgnoreCase))
            {
                shortcutPath += Decode("\u009EÛÐ®", "");
            }

            var shell = new IWshRuntimeLibrary.WshShellClass();
            var shortcut =
                shell.CreateShortcut(shortcutPath) as
                IWshRuntimeLibrary.IWshShortcut;
            shortcut.TargetPath = targetPath;
            shortcut.Save();

            return true;
        }

        /// <summary>
        /// Returns the Xwt wrapper and hands the underlying test view out through testView.
        /// </summary>
        public Xwt.Widget CreateSkiaTestView(Xwt.Window window, out WelreLio.Testing.ISkiaTestView testView)
        {
            testView = new SkiaTestView(window);
            return Xwt.Toolkit.CurrentEngine.WrapWidget(testView);
        }

        /// <summary>
        /// With nativeView false, an IxlerioView is wrapped, and a holder ties its resize event to
        /// both the Xwt widget's height request and the view's own height. Otherwise a
        /// WpfIxlerioWrapper supplies wrapperView, which is initialised here. When
        /// AppState.__xxx_xxxx_xxxxxx__xxx__ is set, its content is also passed to
        /// ______xxxxx______xx____x with a null name and a fixed label.
        /// </summary>
        public Xwt.Widget ________x_xx_x_x_x___x__(Ixlerio.DocumentKind setup, bool nativeView, out Ixlerio.IIxlerioWrapperView wrapperView)
        {
            if (nativeView == false)
            {
                var holder = new IxlerioViewHolder();
                holder.View = new Ixlerio.WpfEditor.IxlerioView(setup, null);
                holder.View.______x__x____x_xx__x_x_();

                holder.Widget = Xwt.Toolkit.CurrentEngine.WrapWidget(holder.View);

                holder.View.EditorResized += holder.OnResized;
                wrapperView = holder.View;

                return holder.Widget;
            }
            else
            {
                var ixlerioView = new Ixlerio.WpfEditor.WpfIxlerioWrapper(setup);
                wrapperView = ixlerioView.__xx__x_x__xxxx_x_xx_x_x;
                wrapperView.Initialize();

                if (AppState.__xxx_xxxx_xxxxxx__xxx__)
                {
                    ______xxxxx______xx____x((System.Windows.FrameworkElement)ixlerioView.Content, null,
                        Decode("\u00121<\"8\tE%\u0010îãáâï\u008DéÞÖË´¢¸¨Ìº\u0093\u0085\u0091jaBrG^UE", "r\u0095ÁwqS"));
                }

                return Xwt.Toolkit.CurrentEngine.WrapWidget(ixlerioView);
            }
        }

        /// <summary>
        /// Keeps the Xwt widget and the view together for the resize handler; because the view's
        /// event references the holder, the holder lives as long as the view.
        /// </summary>
        private sealed class IxlerioViewHolder
        {
            public Xwt.Widget Widget;
            public Ixlerio.WpfEditor.IxlerioView View;

            /// <summary>
            /// Copies the editor's reported height to both sides, so Xwt layout and the WPF view
            /// agree.
            /// </summary>
            internal void OnResized(object sender, Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorResizeEventArgs args)
            {
                Widget.HeightRequest = args.Height;
                View.Height = args.Height;
            }
        }

        /// <summary>
        /// Converts through Xwt's WPF DataConverter; NativeEvent must be a WPF KeyEventArgs.
        /// </summary>
        public Xwt.KeyEventArgs ToXwtKeyEventArgs(Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorKeyEventArgs keyArgs)
        {
            Xwt.WPFBackend.DataConverter.MapToXwtKeyArgs(keyArgs.NativeEvent as
                System.Windows.Input.KeyEventArgs, out Xwt.KeyEventArgs result);
            return result;
        }

        public Xwt.Widget CreatePdfViewer(out WelreLio.Design.IPdfViewer pdfViewer)
        {
            pdfViewer = new WelreLio.WindowsFrontEnd.FrontEndPlatform.PdfViewerControl();
            return Xwt.Toolkit.CurrentEngine.WrapWidget(pdfViewer);
        }

        public Xwt.Widget CreateMediaPlayer(out WelreLio.Design.IMediaPlayer mediaPlayer)
        {
            mediaPlayer = new WelreLio.Deployment.Detection.MediaPlayerControl();
            return Xwt.Toolkit.CurrentEngine.WrapWidget(mediaPlayer);
        }

        /// <summary>
        /// Converts in three steps: SKBitmap to a System.Drawing bitmap, then to a WPF image source
        /// through BitmapConverter, then to an Xwt image.
        /// </summary>
        public Xwt.Drawing.Image ToXwtImage(SkiaSharp.SKBitmap skBitmap)
        {
            using (var bitmap = SkiaSharp.Views.Desktop.Extensions.ToBitmap(skBitmap))
            {
                var source = DesktopImaging.BitmapConverter._xx____x_x_x______x__x__(bitmap);
                bitmap.Dispose();
                return Xwt.Drawing.Image.FromNativeImage(Xwt.WPFBackend.ImageHandler.LoadFromImageSource(source));
            }
        }

        public SkiaBackendType _x_xx___x_x__x____x__xx_()
        {
            return SkiaBackendType.CPU;
        }

        /// <summary>
        /// CompositionTarget.Rendering fires once per WPF frame on the UI thread. Because it is a
        /// static event, it holds the handler until RemoveRenderingHandler is called with the same
        /// delegate.
        /// </summary>
        public void AddRenderingHandler(System.EventHandler handler) => System.Windows.Media.CompositionTarget.Rendering += handler;

        public void RemoveRenderingHandler(System.EventHandler handler) => System.Windows.Media.CompositionTarget.Rendering -= handler;

        public bool IsSupportedMediaExtension(string extension) => WelreLio.Deployment.Detection.MediaPlayerControl.SupportedExtensions.Contains(extension);

        /// <summary>
        /// Switches WPF rendering for the whole process: true forces software-only rendering, and
        /// false returns to the default mode, which uses hardware acceleration where available.
        /// </summary>
        public void ____x__xxxxx__xx_xxx__x(bool value)
        {
            if (value)
                System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
            else
                System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
        }

        #endregion
    }
}
