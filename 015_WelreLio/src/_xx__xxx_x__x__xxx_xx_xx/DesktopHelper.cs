/*
 * Gathers static helpers for the desktop UI. It converts colors and rectangles between the core
 * types and Xwt or SkiaSharp, loads and caches embedded and themed images, and picks icon and
 * entry images with fallbacks. It also opens links and files with error dialogs, writes and sends
 * crash reports, runs timers that are disposed later, and handles small string and file-name
 * tasks. The image cache, resource name set, color-ball image, dialogOpen flag and finished-timer
 * list are static and shared by every caller, and nothing here locks them. Most literal strings
 * pass through the private Decode routine before use.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Xwt.Drawing;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading.Tasks;
using System.Reflection;
using SkiaSharp;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
    public static class DesktopHelper {
        /// <summary>
        /// Set up once, on first use of the class, with a name that passes through Decode like the
        /// other literals.
        /// </summary>
        private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger logger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decode("¾\u0099\u009DBuo|r\rnTKT2\"$u7\u001D\u0019\u001B\u0017ñåöé", "üGCcÌ^çÂ\u009D"));

        /// <summary>
        /// The int from the core color is cast to UInt32. In the default unchecked context a
        /// negative value such as -1 keeps its bit pattern and becomes 4294967295 instead of
        /// throwing.
        /// </summary>
        public static SKColor ToSkColor(this WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___ color) {
            return new SKColor((UInt32)color.__xxx_xx_xx___xxx__xxx__());
        }
        public static WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___ ToCoreColor(this Color color) {
            // Xwt components run from 0 to 1 and are scaled by 255 and truncated, so 0.5 becomes
            // 127, not 128. Arguments go in alpha, red, green, blue order.
            return WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___.__x__x_x__x_______xx__x((int)(color.Alpha * 255), (int)(color.Red * 255), (int)(color.Green * 255), (int)(color.Blue * 255));
        }
        /// <summary>
        /// Xwt stores doubles, so each value is narrowed to float and can lose precision for very
        /// large coordinates.
        /// </summary>
        public static CoreFx.System.Drawing._x_xx_x_xx_xxx___x___xx_ ToCoreRectangle(this Xwt.Rectangle rectangle) {
            return new CoreFx.System.Drawing._x_xx_x_xx_xxx___x___xx_((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
        }
        public static Xwt.Rectangle ToXwtRectangle(this CoreFx.System.Drawing._x_xx_x_xx_xxx___x___xx_ rectangle) {
            // The four float members are passed by position as Xwt's x, y, width and height and
            // widen back to double.
            return new Xwt.Rectangle(rectangle._xx______xx___xxxxx_xx_, rectangle._x_x_xx___x_x____x_____, rectangle.__x_x_x__xx________, rectangle.___x_x_x_xx_xx_x__x___x);
        }
        /// <summary>
        /// Keyed by resource name, and entries are never removed. Every caller asking for a name
        /// gets the same Image instance.
        /// </summary>
        private static Dictionary<string, Image> imageCache = new Dictionary<string, Image>();
        /// <summary>
        /// Stays null until the first HasResource call fills it from the assembly manifest.
        /// </summary>
        private static HashSet<string> resourceNames;
        /// <summary>
        /// Built once at the size of the first request. Later requests reuse it whatever size they
        /// ask for.
        /// </summary>
        private static Image colorBallImage;
        /// <summary>
        /// Set before a blocking crash dialog is shown and cleared after it returns. While it is
        /// set, a second crash dialog is skipped and a warning is logged.
        /// </summary>
        private static bool dialogOpen = false;

        public static bool HasResource(string resourceName) {
            // The manifest is read only once. Lookups use the default string comparer, so names
            // must match case exactly.
            if (resourceNames == null) {
                var names = Assembly.GetExecutingAssembly().GetManifestResourceNames();
                resourceNames = new HashSet<string>();
                foreach (var name in names) {
                    resourceNames.Add(name);
                }
            }
            return resourceNames.Contains(resourceName);
        }

        /// <summary>
        /// Checks the cache first, so an image cached with theme adjustment is returned even to a
        /// later call that passes adjustForTheme false, and the reverse is also true. The
        /// adjustment runs only when adjustForTheme is true and either the call or the flag in the
        /// condition is true.
        /// </summary>
        public static Image GetImage(string resourceName, bool adjustForTheme = true) {
            if (imageCache.ContainsKey(resourceName)) {
                return imageCache[resourceName];
            }
            var image = __x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.___x___xx_xx_xxxxxx__xxx(resourceName);
            if (adjustForTheme && (__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._x___xxx__xxx___xxx_x__x() || __x____x__x_xx_xxxx_xxx._x_xxxxxx___xx_x__x____)) {
                var adjusted = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x_x__xxxxx_xxxxxxxxx_x(image);
                // Once the adjusted copy exists the source image is disposed, and only the
                // adjusted one goes into the cache.
                image.Dispose();
                image = adjusted;
            }
            // Add throws on a duplicate key. The ContainsKey check above rules that out as long as
            // calls are not interleaved.
            imageCache.Add(resourceName, image);
            return image;
        }

        /// <summary>
        /// Inverts each channel as 1 minus its value, for example red 0.2 becomes 0.8. Alpha is
        /// left unchanged.
        /// </summary>
        public static Color InvertColor(Color color) {
            color.Red = 1 - color.Red;
            color.Green = 1 - color.Green;
            color.Blue = 1 - color.Blue;
            return color;
        }

        public static Color GetContrastColor(Color background) {
            // Only brightness strictly above 0.5 gives black, so exactly 0.5 gives white.
            if (background.Brightness > 0.5) {
                return Colors.Black;
            }
            return Colors.White;
        }

        /// <summary>
        /// Uses the same condition as GetImage. When it holds, very dark colors are swapped for a
        /// fixed color; otherwise very bright ones are. The two thresholds add up to 1, so they sit
        /// the same distance from black and from white. A brightness of 0.1 is replaced in the
        /// first branch, while 0.5 is returned unchanged in both.
        /// </summary>
        public static Color AdjustForTheme(Color color) {
            if (__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._x___xxx__xxx___xxx_x__x() || __x____x__x_xx_xxxx_xxx._x_xxxxxx___xx_x__x____) {
                if (color.Brightness <= 0.17647058823529416) {
                    return _x__x_xx__xxx_x_xx___._x_xx_x_x_x_x___xx______;
                }
            } else {
                if (color.Brightness >= 0.8235294117647058) {
                    return _x__x_xx__xxx_x_xx___._x_xx_x_x_x_x___xx______;
                }
            }
            return color;
        }

        /// <summary>
        /// icon must be non-null because StartsWith is called on it. Icons with the decoded prefix
        /// map to a fixed resource. Any other icon is looked up as a cached file derived from its
        /// name, with a second fixed resource as fallback. The result is null only if the chosen
        /// fallback also fails to load.
        /// </summary>
        internal static Image GetIconImage(string icon, int size) {
            Image image = null;
            if (icon.StartsWith(Decode("(-:6\u0015\u0007U", ""))) {
                image = LoadImage(WelreLio.____x___xxxxx_x_xx_xxxx.__xxx_xxx_x_x_xx_x____x.__x__x_xx__x__x______xx_, size);
            } else {
                var cachePath = __x____x__x_xx_xxxx_xxx._xx__xxx_x__x_xxx_x___xx.__xx_____x_xx_x__xxx_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._x__xx___xx_x______x___x(icon));
                if (File.Exists(cachePath)) {
                    image = LoadImage(WelreLio.____x___xxxxx_x_xx_xxxx.__xxx_xxx_x_x_xx_x____x._xxxx_x_x__x__x_xx_x_(cachePath), size);
                    if (image == null) {
                        // A cached file that exists but fails to load is deleted, so later calls
                        // do not keep retrying it and instead fall through to the fallback below.
                        File.Delete(cachePath);
                    }
                }
                if (image == null) {
                    image = LoadImage(WelreLio.____x___xxxxx_x_xx_xxxx.__xxx_xxx_x_x_xx_x____x.___x_x_xxxxx__x__x_xx_xx, size);
                }
            }
            return image;
        }

        /// <summary>
        /// A null entry returns null without logging. Otherwise the entry's kind picks the source:
        /// icon kinds go through GetIconImage. On Windows, html and unknown kinds use one fixed
        /// resource. The colorBall kind uses the shared cached image. Any other kind loads from the
        /// entry's string member when it is non-empty.
        /// </summary>
        internal static Image GetEntryImage(WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ entry, int size) {
            if (entry == null) {
                return null;
            }
            Image image = null;
            if (entry._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.icon) {
                image = GetIconImage(entry._x____x_xxxxxxxxxxx__x_, size);
            } else {
                if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows && (entry._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.html || entry._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.unknown)) {
                    image = LoadImage(WelreLio.____x___xxxxx_x_xx_xxxx.__xxx_xxx_x_x_xx_x____x.__xx__xxxx_x_xxx_xxxxxxx, size);
                } else {
                    if (entry._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.colorBall) {
                        if (colorBallImage == null) {
                            // WithSize is applied only on first creation, so colorBallImage keeps
                            // that first size.
                            colorBallImage = __x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.___x___xx_xx_xxxxxx__xxx(Decode("¸\u009B\u009F@{q~p\u000BhVI*< &s-\u0006\u0013\u001Eåô\u00A0ÑùÅËÄÔË\u008F®»µ\u0091Çµ\u0081\u009Bhy:kLN", "I²é\u0007Î")).WithSize(size);
                        }
                        image = colorBallImage;
                    } else {
                        if (!string.IsNullOrEmpty(entry.___x__x_________x___x_x_)) {
                            image = __x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.__x_x__x_x______x____xx(entry.___x__x_________x___x_x_, size);
                        }
                    }
                }
            }
            // Every path that produced no image, including an empty string member, ends here: a
            // warning naming the entry is logged and a fixed resource is loaded instead.
            if (image == null) {
                logger.Warn(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("", "") + string.Format("{0}", entry)));
                image = LoadImage(WelreLio.____x___xxxxx_x_xx_xxxx.__xxx_xxx_x_x_xx_x____x.___xx___xxx_xxxxxx_xx_x, size);
            }
            return image;
        }

        /// <summary>
        /// Loads either an embedded file from the assembly that holds the given type or an image
        /// through the loader called with -1, -1, then scales the result to a size by size square.
        /// The catch logs any exception, including the one thrown below for an unknown kind, and
        /// the method then returns null.
        /// </summary>
        private static Image LoadImage(WelreLio.____x___xxxxx_x_xx_xxxx.__xxx_xxx_x_x_xx_x____x resource, int size) {
            try {
                Image image = null;
                if (resource._xx_x_x__x_xx__x___x_xx == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xx___x_xx_x_xx_x.file) {
                    image = __x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.___x___xx_xx_xxxxxx__xxx(typeof(WelreLio.____x___xxxxx_x_xx_xxxx._xx_x__xxxxxx____xxx_xx).Assembly, resource.__xxx_____x_xxxx_x_x_xx_);
                } else {
                    if (resource._xx_x_x__x_xx__x___x_xx == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xx___x_xx_x_xx_x.image) {
                        image = __x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.___xxxxx_xx_xxxxx_x_x_(resource.__xxx_____x_xxxx_x_x_xx_, -1, -1);
                    } else {
                        // Thrown for any kind other than file or image. The surrounding catch
                        // turns it into a logged error and a null result.
                        throw new Exception(Decode("R`}}MN]][f", "") + nameof(resource._xx_x_x__x_xx__x___x_xx) + Decode("D\u0004\u001CY", "°½ý÷ËP«P\u009B") + nameof(resource));
                    }
                }
                if (image != null) {
                    // A null from either loader skips the resize and falls through to the final
                    // return null.
                    return image.WithSize(new Xwt.Size(size, size));
                }
            } catch (Exception ex) {
                logger.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("°\u0084gnbmIH@\u0015_\"?60+F\u0004\u001A[ÅìäÞóÄËÖ\u0080á", "àç:òì\u008A") + resource.__xxx_____x_xxxx_x_x_xx_ + Decode("XR¦", "`Å´\u009Dßn") + ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Failures from Xwt.Clipboard.GetData are logged with the requested type and come back as
        /// null, so callers cannot tell a failure from an empty clipboard.
        /// </summary>
        public static object GetClipboardData(Xwt.TransferDataType type) {
            object data = null;
            try {
                data = Xwt.Clipboard.GetData(type);
            } catch (Exception ex) {
                logger.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("\u0012&\u0006\t\u0003\u000Eèçá¶þÅÞÕÑ´ç¹½µ\u008F\u008FÑ\u0099tskxlWC__\u001F2\"t)\u0007\u001D\u0002\u001E\u001Bóé³ùÍÁßÔÒ¥¹¶ù\u0084\u0086\u009A\u0094Ükm2mYWK\u0015", "_\u001AlqÊ^f") + type + Decode("ÓÐ", "") + ex));
            }
            return data;
        }

        /// <summary>
        /// string.GetHashCode is randomized per process on .NET Core, while this value depends only
        /// on the characters. Even indices feed hash1 and odd indices feed hash2, each as djb2:
        /// hash times 33, XORed with the character. For "a", hash1 becomes 177573 XOR 97, which is
        /// 177604, the loop breaks, and hash2 stays 5381. The final multiply-and-add wraps on
        /// overflow.
        /// </summary>
        public static int GetStableHashCode(this string text) {
            // Tweaked version of djb2 using 2 iterators at once.
            int hash1 = 5381;
            int hash2 = hash1;

            // The loop stops at the first NUL, so "ab\0cd" hashes the same as "ab".
            for (int i = 0; i < text.Length && text[i] != '\0'; i += 2) {
                hash1 = ((hash1 << 5) + hash1) ^ text[i];
                // Leaves the loop after the even character when the string has odd length or the
                // next character is NUL, so hash2 never reads past the end.
                if (i == text.Length - 1 || text[i + 1] == '\0')
                    break;
                hash2 = ((hash2 << 5) + hash2) ^ text[i + 1];
            }

            return hash1 + (hash2 * 1566083941);
        }

        /// <summary>
        /// PhysicalAddress.ToString gives the bytes as hex with no separators. Interfaces with no
        /// hardware address give an empty string and are skipped. The order follows
        /// GetAllNetworkInterfaces, and duplicates are kept.
        /// </summary>
        public static string[] GetMacAddresses() {
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            var addresses = new List<string>();
            foreach (NetworkInterface networkInterface in interfaces) {
                var address = networkInterface.GetPhysicalAddress().ToString();
                if (address.Length > 0) {
                    addresses.Add(address);
                }
            }

            // With no non-empty address at all, the method throws instead of returning an empty
            // array.
            if (addresses.Count == 0)
                throw new Exception(Decode("", "\u0018ÍAªÑè°RöÎ"));
            return addresses.ToArray();
        }

        /// <summary>
        /// The prefixes are tested in order and the first match wins. The second handler receives
        /// the link with its prefix removed, wrapped in a one-element array. An unmatched link
        /// shows an error only when openOther is true; otherwise it is ignored.
        /// </summary>
        public static void OpenLink(string link, bool openOther = true) {
            if (link.StartsWith(WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____.__x____xx__x_xx__xxxx_)) {
                _x__x__x___x_x__xxxx_x.__xx__x_xxxx___xx____x__(link);
            } else if (link.StartsWith(WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____._x__x____xxxxxx_xx_xx)) {
                _x__x__x___x_x__xxxx_x.__xxx__x_xxx_x_xx_x_xxxx(new[] { link.Substring(WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____._x__x____xxxxxx_xx_xx.Length) });
            } else if (link.StartsWith(WelreLio.____x___xxxxx_x_xx_xxxx.___x___x____xxx____xx_xx._x_xx__xx__x_xx_x__x_xxx)) {
                _x__x__x___x_x__xxxx_x._xxx_x_x_xx_x_x____x_x__(link);
            } else if (openOther) {
                ShowOpenError(__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._x_x_xx__xxx_x_xx____(link));
            }
        }

        /// <summary>
        /// A path ending with the fixed suffix, compared without regard to case, is never opened
        /// and goes straight to a fixed result. Every other path is passed to the opener, and its
        /// result is handed to ShowOpenError.
        /// </summary>
        public static void OpenFile(string path) {
            __x_x__x__xxxxxx___xxxx_ result;
            if (path.EndsWith(WelreLio.____x___xxxxx_x_xx_xxxx._xx__x__x__xx___x_xx_x__._x_x_xxx_x_xxx_x____x_x, StringComparison.OrdinalIgnoreCase)) {
                result = __x_x__x__xxxxxx___xxxx_._x_xxxxxxx__x__________x;
            } else {
                result = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x___xx__x_x_x_x_x__(path);
            }
            ShowOpenError(result);
        }

        /// <summary>
        /// Each of the four listed results shows a title and message from GetText with indexes 0
        /// and 1. Any other result value shows nothing.
        /// </summary>
        private static void ShowOpenError(__x_x__x__xxxxxx___xxxx_ result) {
            switch(result) {
                case __x_x__x__xxxxxx___xxxx_._xxx__x_xx_x___x_x_xxx__:
                    __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "qN_òÑáÔ\u0091"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "ÜÍ«ù\u0013j>°/î"), 1, false));
                    break;
                case __x_x__x__xxxxxx___xxxx_.__xx__x____x_x____x___xx:
                    __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("UzU^U\\'g\u0011#*\u0004\u000F\u001B\u0017äæû¸ÓËêÂÉ¬®\u00AD´¨\u008A\u0085\u009F¹stavuB^T\\", "¢Hp¼Å"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("ÈéàéÀÏÊ\u0098ü°¿³º\u0088\u008A\u008B\u009B\u0088*E}XPWB\\_\">871'\u001E\u0007\u0014áàñãûÁ", ""), 1, false));
                    break;
                case __x_x__x__xxxxxx___xxxx_._xx__x__xxx__xxxxxx__xx_:
                    __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "*êÄÉ.L\u0098^fÏX"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("\u00016)\u0012\t\u0008\u0013SÅÿæøÃÏÃÐÒ·ä\u0084¶´\u0088\u0082\u0083\u0095Fxcwmi]QU+'7", "\u000B!5êÅ"), 1, false));
                    break;
                case __x_x__x__xxxxxx___xxxx_._x_xxxxxxx__x__________x:
                    __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "°ðÅ&ïcå"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "Å\u0004¥¨}bÚN±|KT"), 1, false));
                    break;
            }
        }

        /// <summary>
        /// Read when the crash report header is written and again, trimmed, when the report is
        /// sent.
        /// </summary>
        public static string ReportUser { get; set; }

        /// <summary>
        /// Passed to the report sender as a callback. When a dialog is already open it returns
        /// (false, "", false) at once. Otherwise it runs the dialog on the application thread and
        /// blocks on the TaskCompletionSource until the dialog has set the tuple.
        /// </summary>
        private static Tuple<bool, string, bool> ShowCrashReportDialog(Tuple<bool, Guid> request) {
            var completion = new TaskCompletionSource<Tuple<bool, string, bool>>();
            Tuple<bool, string, bool> s;
            if (dialogOpen) {
                logger.Warn(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("", "")));
                s = new Tuple<bool, string, bool>(false, "", false);
            } else {
                dialogOpen = true;
                Xwt.Application.ExecuteOnApplicationThread(() => {
                    var dialog = new __xxx_xx_x_x___x_x_xxx_x(request.Item1, request.Item2);
                    var dialogResult = dialog.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow);
                    // The third item is true only when the dialog's result equals the localized
                    // text at index 0.
                    completion.SetResult(new Tuple<bool, string, bool>(dialog._xxxxxx__xxx__xx___xx_x_, dialog._xx_xx___x____xxx______, dialogResult == WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("Åõüúî\u008DøÔËË§¿\u00A0", "V>'Äí¨¤y@\u0016"), 0, false)));
                }, true);
                s = completion.Task.Result;
                // Cleared only after the blocking wait has returned the dialog's values.
                dialogOpen = false;
            }
            return s;
        }

        /// <summary>
        /// Passed to the sender as its quit callback. It calls the five-flag routine only when the
        /// check called with false returns false.
        /// </summary>
        private static void QuitIfAllowed() {
            if (!__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x__x__xx__x__x__xxx__x(false)) {
                __x____x__x_xx_xxxx_xxx.___xx_x_x__xxxxxxx___x(true, false, true, true, false);
            }
        }

        /// <summary>
        /// Whatever WriteCrashReport throws, including the original exception it rethrows, is
        /// written to the console and the log together with the context, the fatal flag and the
        /// original exception. It is then rethrown with throw;, which keeps its stack trace.
        /// </summary>
        public static void ReportCrash(string context, Exception exception, bool isFatal) {
            try {
                WriteCrashReport(context, exception, isFatal);
            } catch (Exception reportError) {
                var message = reportError.GetType().FullName + Decode("'z}nL]_\u0018H.$8>B\u0001\u0011\u0019\u001Aéåýý\u0081ÝÁÞÜª¯¾¼\u0084Ç\u008B\u008D\u009Fa{fpOI\0\u0015s1#611\\M", "") + context + Decode("(+[jtB\\XU-+=b\u007F", "\rs~\u0005\u001DÉ0¸ì") + string.Format("{0}", isFatal) + Decode("®©ßå÷ÂÅÝÛ\u00ADè\u008A®¾\u0081\u009B\u0086\u0090nf56", "") + string.Format("{0}", exception);
                Console.WriteLine(message);
                logger.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(message));
                throw;
            }
        }

        private static void WriteCrashReport(string context, Exception exception, bool isFatal) {
            // When this member is null no report is written and the original exception is thrown
            // back to ReportCrash.
            if (__x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x == null) {
                throw exception;
            }
            try {
                // A failure here is logged and does not stop the report.
                _x__x__x___x_x__xxxx_x.__xx_x_x_x_x__x__x__xxx(false);
            } catch (Exception) {
                logger.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("", "*{qLÌ£\u008C")));
            }
            var platform = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows ? Decode("ÿÆØÙ«¼¡", "þqÂu") : Decode("¯¨³\u0098\u008D", "");
            var report = new StringBuilder();
            // The header line holds the entry assembly version, the platform label and ReportUser,
            // followed by a line with the UTC time and a line with the context and fatal flag.
            report.Append(Decode("!\u0014æÈãùöÈ\u008D", "®,\u0010\u008A¢L\u001D.K¡u9òÊ@") + Assembly.GetEntryAssembly().GetName().Version + Decode("{", "") + platform + Decode("vpD", "") + ReportUser + Environment.NewLine);
            report.Append(DateTime.UtcNow.ToString(Decode("6/$\u001DF?4\u00ADãêµÔë\u0090ÜÕ\u0085µ¾", "\u00ADùÓÓÂÚC")) + Environment.NewLine);
            report.Append(Decode("¸\u008Coj}u\u0018\t", "n0!8Kß\u000BÊk") + context + Decode("", "\u0087§!|Á4Ú&") + isFatal.ToString() + Environment.NewLine);
            report.Append(exception + Environment.NewLine);
            // The null check at the start of the method guarantees that this member is non-null
            // here.
            var reportFolder = __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._xx______x____xxx_x_x__x();
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(reportFolder);
            // The file name comes from the current UTC time. File.WriteAllText below replaces any
            // earlier report that formats to the same name.
            var reportPath = Path.Combine(reportFolder, string.Format(Decode("OcjpT\u007FQK-;$\u0008%UV\n\u0003øñ¢ÛÐ\u0089ÏÖæ\u0088\u008Fã¸±Î\u0099\u0082\u0085.kar", " §bßá"), DateTime.UtcNow));
            // For this exception type, each loader exception message is appended after the main
            // exception text.
            if (exception is ReflectionTypeLoadException) {
                Exception[] loaderExceptions = ((ReflectionTypeLoadException)exception).LoaderExceptions;
                report.Append(Environment.NewLine + Decode("]w~BHF~:*5'*\u000C\u0003\u001D\t»", "Ä_g\u0085ë\u0097Q1") + Environment.NewLine);
                foreach (var loaderException in loaderExceptions) {
                    report.Append(loaderException.Message + Environment.NewLine);
                }
            }
            File.WriteAllText(reportPath, report.ToString());
            logger.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("", "") + report.ToString() + Decode("", "")));
            try {
                // The Windows check picks desktopWeb or web as the target. The dialog and quit
                // callbacks let the sender ask the user and end the application.
                __x____x__x_xx_xxxx_xxx._xxxxx_xx_xx_x_x__x__x__._xxxxx__x_xxxxx_x___xx__(exception, WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows ? WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__x_x_x_xxxxxx____xx_.desktopWeb : WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__x_x_x_xxxxxx____xx_.web, ReportUser.Trim(), __x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_, context, isFatal, new Func<Tuple<bool, Guid>, Tuple<bool, string, bool>>(ShowCrashReportDialog), QuitIfAllowed);
                // A successful send returns here, so the local dialog below appears only when
                // sending throws.
                return;
            } catch (Exception sendError) {
                logger.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("\u001F\u0019\u000B\n\u0006\tíäü¹ÔÏÜÚË\u00ADê¦°¶\u008A\u0088Ô\u009Aw~tuoRDZ\\b=?w9\u0004\u0018\u001B\u001Fó§üóóÀ\u008B×Ë²¨¼õ®\u0086\u009A\u009E\u008At=.", "Û+\u0019:\\÷a\u009CuX£U+") + sendError));
            }
            // Shows the fallback dialog with the report path, unless another crash dialog is still
            // open.
            if (dialogOpen) {
                logger.Warn(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("@rKK_\\S#)t>\u0010\u001B\u001F\u0005^ãéöþÃÉÌÝ\u009D¥§\u00A0¼\u0081\u0083\u0097Õ\u008CaevpN@\0", "")));
            } else {
                dialogOpen = true;
                Xwt.Application.ExecuteOnApplicationThread(() => {
                    var dialogResult = new ___x_xx____x__x____xx__x(isFatal, reportPath).__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow);
                    // A fatal crash always leads to the quit check. A non-fatal one does so only
                    // when the dialog returns the localized text at index 0.
                    if (isFatal || dialogResult == WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 0, false)) {
                        if (!__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x__x__xx__x__x__xxx__x(false)) {
                            __x____x__x_xx_xxxx_xxx.___xx_x_x__xxxxxxx___x(true, false, true, true, false);
                        }
                    }
                }, true);
                dialogOpen = false;
            }
        }

        /// <summary>
        /// Reads key[0] to key[3], so the key needs at least four characters, and later characters
        /// are ignored. Their sum, cast to char, is the seed. Character i is XORed with (seed + 7i)
        /// % 255, because % binds tighter than ^. The mask stays between 0 and 254, so only the low
        /// byte changes, and applying the routine twice with the same key restores the text. For an
        /// invented key "ABCD" the seed is 266, so index 0 uses mask 11 and index 1 uses mask 18.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Feeds the same packed int that ToSkColor uses into Xwt's Color.FromInt.
        /// </summary>
        public static Color ToXwtColor(this WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___ color) {
            return Xwt.Drawing.Color.FromInt(color.__xxx_xx_xx___xxx__xxx__());
        }

        public static void StartTimer(int milliseconds, Func<bool> tick) {
            StartTimer(TimeSpan.FromMilliseconds(milliseconds), tick);
        }

        /// <summary>
        /// Holds timers whose tick returned false. The cleanup timer disposes them later instead of
        /// disposing them inside their own callback.
        /// </summary>
        private static List<IDisposable> finishedTimers = new List<IDisposable>();
        /// <summary>
        /// Created by the first StartTimer call. Its callback always returns true, so it runs every
        /// 5000 ms for the life of the application.
        /// </summary>
        private static IDisposable cleanupTimer = null;

        public static void StartTimer(TimeSpan interval, Func<bool> tick) {
            IDisposable timer = null;
            // The lambda captures timer, which is assigned when TimeoutInvoke returns, before any
            // timeout can run. A tick that returns false stops the repeats and queues its timer
            // for disposal. A timer that stops at 1.2 s is disposed on the next cleanup pass, at
            // the latest 5 s later.
            timer = Xwt.Application.TimeoutInvoke(interval, () => {
                var keepRunning = tick();
                if (!keepRunning) {
                    finishedTimers.Add(timer);
                }
                return keepRunning;
            });
            if (cleanupTimer == null) {
                cleanupTimer = Xwt.Application.TimeoutInvoke(TimeSpan.FromMilliseconds(5000), () => {
                    if (finishedTimers.Count > 0) {
                        foreach (var finished in finishedTimers) {
                            finished.Dispose();
                        }
                        finishedTimers.Clear();
                    }
                    return true;
                });
            }
        }

        /// <summary>
        /// Each call adds another Changed handler. Cutting the text raises Changed again, but the
        /// length then equals maxLength, so the handler does not loop. The cursor is placed at the
        /// end after cutting.
        /// </summary>
        public static void LimitLength(this Xwt.TextEntry entry, int maxLength) {
            entry.Changed += (sender, e) => {
                if (entry.Text.Length > maxLength) {
                    entry.Text = entry.Text.Substring(0, maxLength);
                    entry.CursorPosition = maxLength;
                }
            };
        }

        /// <summary>
        /// Splits only on '\n'; Trim then removes any trailing '\r' as well as spaces. The decoded
        /// separator goes between lines and not after the last, so "  a \n b" becomes "a", the
        /// separator, "b". An empty input gives an empty result.
        /// </summary>
        public static string JoinTrimmedLines(string text) {
            String[] lines = text.Split(new[] { '\n' });
            StringBuilder result = new StringBuilder();
            int count = 0;
            foreach (String line in lines) {
                if (count > 0)
                    result.Append(Decode("I", ""));
                result.Append(line.Trim());
                count++;
            }

            return result.ToString();
        }

        /// <summary>
        /// Null or whitespace-only names return fallback unchanged. The name is cut to 150
        /// characters first, and each invalid character is replaced one for one with '_', so the
        /// result is never longer than 150.
        /// </summary>
        public static string ToSafeFileName(string fileName,
            string fallback) {
            if (string.IsNullOrWhiteSpace(fileName))
                return fallback;

            // prevent excessively long paths
            if (fileName.Length > 150)
                fileName = fileName.Substring(0, 150);

            var name = new StringBuilder(fileName);
            // GetInvalidFileNameChars depends on the platform, so the same input can produce
            // different results on Windows and elsewhere.
            char[] invalids = Path.GetInvalidFileNameChars();
            foreach (var invalidChar in invalids) {
                name.Replace(invalidChar, '_');
            }

            return name.ToString();
        }

        public static bool HasSupportedExtension(string path) {
            // GetExtension keeps the leading dot, and the result is lowercased, so "C:\x\Doc.ABC"
            // is looked up as ".abc". A path with no extension gives an empty string, which is
            // then looked up in the list.
            return !string.IsNullOrEmpty(path) &&
                   supportedExtensions.Contains(Path.GetExtension(path).ToLower());
        }

        public static bool IsSupportedExtension(string extension) {
            // The one-character decoded prefix is added before the lookup, and no lowercasing is
            // done, so the extension must match the stored case exactly.
            return supportedExtensions.Contains(Decode("«", "«\u0095;\t\u0091sÊY![ÂÅ\u0089}") + extension);
        }

        /// <summary>
        /// Decoded once when the class is initialized. Contains on the array is a linear scan.
        /// </summary>
        static readonly string[] supportedExtensions = new string[]
            { Decode("", "\u0015C\\±"), Decode("¼þÉÁ", ""), Decode("-`a\u007F", ""), Decode("Wê÷ëò", "BbÛø±Z"), Decode("", "äAûÇ&÷û¶") };

        /// <summary>
        /// Looks only at the folder's top level, and files and subfolders are treated alike. An
        /// empty folder returns true. Names are lowercased before the lookup, and the first name
        /// not in the list returns false. A missing folder makes EnumerateFileSystemEntries throw.
        /// </summary>
        public static bool ContainsOnlyIgnoredFiles(string folder) {
            foreach (var entry in Directory.EnumerateFileSystemEntries(folder)) {
                var fileName = Path.GetFileName(entry).ToLower();
                if (!ignoredFileNames.Contains(fileName)) {
                    return false;
                }
            }

            return true;
        }

        static readonly string[] ignoredFileNames = new string[]
        {
            Decode("¦ëåÂ×ßÝË¥", "Äisæöm\u000C\u0018"), Decode("iL^_[3i*7", "DYì\u0092\u0015|ÛäÀ-"),
            Decode("ntktRBD\u0015+'9", "aînK\u0082¹\u0018\"ª")
        };

        /// <summary>
        /// Starts from a decoded default host. Only when the account's server id differs from the
        /// fixed value and the lookup finds a server is the host taken from that server's stored
        /// string. That string must be an absolute URI, or the Uri constructor throws.
        /// </summary>
        public static string GetServerHost(WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ account) {
            var host = Decode("!;8\u0003\u0005", "");
            var serverId = account.___x__x______x_____xx___._x___x__x___xx__x____x_.__xx___xxx__xx_____xx_;
            if (serverId != WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x.___xx___xxx__x___xxxxx_x._____xxx_xx__xx__x_____x) {
                var server = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.___x__xx__x______xx_x___(serverId);
                if (server != null) {
                    host = new System.Uri(server.__x____x_xxx_xx_xx___x__).Host;
                }
            }

            return host;
        }
    }
}
