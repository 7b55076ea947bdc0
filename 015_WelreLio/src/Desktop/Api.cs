/*
 * Serves web content to the desktop UI and routes key presses to popups. WebContent turns a URI
 * into a readable stream plus MIME type, taking it from embedded assembly resources, from files on
 * disk or from LocalContent, depending on the URI host. It also builds pages from resource text
 * and copies resource pages to disk. PopupKeyRouter keeps a shared list of shown PopupWindows,
 * which add themselves when shown and remove themselves on dispose. ProcessKey hands each key to
 * the most recently shown popup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Xwt;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop {
    ///<summary>
    /// Access to the web content embedded in our assembly
    ///</summary>
    public static class WebContent {
        ///<summary>
        /// Return the common resource followed by the named resource
        ///</summary>
        public static string ComposePage(string pageName) {
            // Common resource text comes first, then the page's text. A missing resource yields an
            // empty string, so a missing page still returns the common part.
            return GetResourceText(Unscramble("5?\u0016\t]\u0019òû", "Ô¸èà\r[¾\u008Bwþy")) + GetResourceText(Unscramble("", "y|ð^Ú.Z") + pageName + Unscramble("\u0090¦¿\u00A0", ""));
        }

        ///<summary>
        /// Copy all our web pages to given directory on disk
        ///</summary>
        public static void CopyWebPages(string directory) {
            // Only resources whose names start with this prefix are copied. The rest of the name
            // becomes the file name unchanged.
            string namePrefix = Unscramble("ReqYPHYY\u0010\u0001) 1\u0015\u0007\u001FX3ëÿ÷êåÃÇÁÓ±\u0098´«°\u0093\u009F\u0097\u009Ep$xu~AHG\u0015", "ÓöyÁÕaÚ¡\u0007");
            foreach (var name in typeof(WebContent).Assembly.GetManifestResourceNames()) {
                if (name.StartsWith(namePrefix)) {
                    var dest = name.Substring(namePrefix.Length);
                    using (var stream = typeof(WebContent).Assembly.GetManifestResourceStream(name)) {
                        // FileMode.Create overwrites any existing file, and the directory must
                        // already exist.
                        using (var file = new FileStream(Path.Combine(directory, dest), FileMode.Create)) {
                            stream.CopyTo(file);
                        }
                    }
                }
            }
        }

        private static readonly ILogger Log = LogManager.GetLogger(Unscramble("º\u009D\u0099FyspN\tjPO(>>(q#\0\u0016\u001EæíõóÉÀÎáß²§º¤¾\u0081£\u0097\u0095qm}", "y\u0011¡Â\u001F\u00A0\"¸ÁñL"));

        ///<summary>
        /// Get contents from an embedded resource from our assembly
        ///</summary>
        private static string GetResourceText(string name) {
            string resourseName = Unscramble("òÅÑù°¨¹¹ð¡\u0089\u0080\u0091vf`9PJXVI\u0004,&\"2\u00169\u0017\nïòüöùÐ\u0084", "$¬dq\tnÍå¶\u0088¯1") + name;
            using (var stream = typeof(WebContent).Assembly.GetManifestResourceStream(resourseName)) {
                // A missing resource is logged and returns an empty string instead of throwing, so
                // callers such as ComposePage can concatenate results without null checks.
                if (stream == null) { Log.Error(LogText.Format(Unscramble("ÐüÍÇ×Ýà³¡õ°\u008C\u008B\u0095Ørb}ziQIT\u0018", "\u001C\u00827À±káEQ") + resourseName)); return string.Empty; }
                using (var reader = new StreamReader(stream)) {
                    return reader.ReadToEnd();
                }
            }
        }
        /// <summary>
        /// Get read stream of local content
        /// </summary>
        public static bool TryOpenLocal(Uri uri, out Stream stream, out string mimeType) {
            try {
                // Any exception from the core lookup, such as a bad id path, is caught below and
                // reported as false with both outputs null.
                var r = TryOpenLocalCore(uri, out stream, out mimeType);
                // A failed lookup is logged as a warning, except for this one URI.
                if (!r && uri.ToString() != Unscramble("ÍÅÆÜ²©¯¹æÌÅ\u0081\u009Cf(yp~\u000CF^[^*({7\r\n\u0011\u001B\u001B«üáõÑÍÝÂÔ¡¸", "")) {
                    Log.Warning(LogText.Format(Unscramble("", "") + $"{uri}"));
                }
                return r;
            } catch (Exception e) {
                Log.Warning(LogText.Format(Unscramble("sE'.\"-\t\u0008\0U\u0008ñóøöø\u0086ÙÛ\u009B¥¬¤÷©\u0080\u008EÓ\u0088gz\u007FblFI\u0013I5:*70D0", "Zã\u008Fh8\u0012") + $"{uri}" + Unscramble("»×Ô", "LCeñ\u0011áâúÉÀ") + $"{e}"));
                stream = null; mimeType = null;
                return false;
            }
        }
        private static bool TryOpenLocalCore(Uri uri, out Stream stream, out string mimeType) {
            stream = null; mimeType = null;
            // The host picks the source. Resource hosts only append a subfolder and fall through
            // to the lookup at the end, while the file and id hosts return directly.
            if (uri.Scheme != Unscramble("", "")) { return false; }
            string baseFolder = Unscramble("FqEe\\TU-d\u0015=,\r\u0019\u001B\u000B", "åª½Ãó²sK");
            if (uri.Host == Unscramble("ÐËÙß¬§´", "£ìy\u009D§s¼¨")) {
                baseFolder += Unscramble("\u0019i  05\u000C\r=\u0013\u000EëþàúÅÔ", "\u0093\u0082¶jãòþ÷·?\u0081)!r-");
            } else
            if (uri.Host == Unscramble("¯\u0082\u008B", "8E®³Ë Sæ¸ë¨")) {
                baseFolder += Unscramble("(]P]t@U@[7", "ü\u009D¯»?#\u0012");
            } else
            if (uri.Host == Unscramble("OG[SN", "jû}=kÝ\u000F")) {
                baseFolder += Unscramble("/F`bxWnVP4(<\u00079\u0010\u0005\u0004\n\u001Cãþ", "Új|?\u0097\u0093~");
            } else
            if (uri.Host == Unscramble(";\r\u0007\u0017", "è\u0003¶º?«")) {
                // The path minus its leading slash, URL-decoded, is the file path, so
                // "/docs/a%20b.txt" opens "docs/a b.txt". The caller owns and must dispose the
                // returned stream.
                string fname = uri.AbsolutePath.Substring(1);
                fname = WebUtility.UrlDecode(fname);
                if (File.Exists(fname)) {
                    mimeType = WelreLio.Web.MimeTypes.FromName(fname);
                    stream = new FileStream(fname, FileMode.Open, FileAccess.Read);
                    return true;
                }
                return false;
            } else
            if (uri.Host == Unscramble("hjt@EFU", "ÌQº3ëù")) {
                var ix = uri.AbsolutePath.IndexOf('/', 1);
                // The first path segment is the numeric id: "/42/name" gives ix=3 and
                // Substring(1,2)="42". A path with no second slash, or a non-number, throws and is
                // caught by TryOpenLocal.
                var id = int.Parse(uri.AbsolutePath.Substring(1, ix - 1));
                stream = LocalContent.OpenStream(id);
                mimeType = LocalContent.GetContentType(id);
                return true;
            } else { return false; }
            // Slashes become dots to match resource naming, so "/img/logo.png" appends
            // ".img.logo.png" to the base folder.
            string resourseName = baseFolder + uri.AbsolutePath.Replace('/', '.');
            stream = typeof(WebContent).Assembly.GetManifestResourceStream(resourseName);
            // The MIME type is derived from the resource name.
            if (stream != null) { mimeType = WelreLio.Web.MimeTypes.FromName(resourseName); return true; }
            return false;
        }
        /// <summary>
        /// Decode a scrambled string
        /// </summary>
        private static string Unscramble(string text, string key) {
            // The seed is the sum of the first four key characters.
            char i = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] r = text.ToCharArray();
            for (int x = 0; x < r.Length; x++) {
                // Each character is XORed with (seed + 7x) % 255, so applying it twice restores
                // the text. For example, with a seed of 300, position 0 uses mask 45 and position
                // 2 uses mask 59.
                r[x] = (char)(r[x] ^ ((i + x * 7) % 255));
            }
            return new string(r);
        }
    }

    public class KeyInputEventArgs : System.EventArgs {
        public KeyInputEventArgs(KeyboardKey key, KeyboardKeyModifiers modifiers, bool isRepeat) {
            Key = key;
            Modifiers = modifiers;
            IsRepeat = isRepeat;
        }
        public KeyboardKey Key;
        public KeyboardKeyModifiers Modifiers;
        public bool IsRepeat;
        /// <summary>
        /// Handled starts false and is only ever set by code that receives these args.
        /// </summary>
        public bool Handled;
    }

    public static class PopupKeyRouter {
        /// <summary>
        /// Kept in show order, so the last entry is the most recently shown popup.
        /// </summary>
        private static List<PopupWindow> openPopups = new List<PopupWindow>();

        public static void Register(PopupWindow popup) {
            openPopups.Add(popup);
        }
        public static void Unregister(PopupWindow popup) {
            openPopups.Remove(popup);
        }
        /// <summary>
        /// Returns true if this key is the esc key or Command+Period
        /// </summary>
        public static bool IsCloseKey(KeyboardKey key) {
            // && binds tighter than ||, so this is Escape alone, or Period while Command is held.
            // The modifier comes from the current keyboard state, not from the key.
            return key.ConsoleKey == System.ConsoleKey.Escape || key.ConsoleKey == System.ConsoleKey.OemPeriod && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command);
        }
        public static bool ProcessKey(KeyboardKey key) {
            if (IsCloseKey(key)) { // Universal close key
                // A close key first closes an active overlay and is consumed if one closed.
                // Otherwise editing ends and the key still goes to the top popup.
                if (Overlays.CloseActive()) { return true; }
                if (MainWindowView.Instance != null) { MainWindowView.Instance.EndEditing(); }
            }
            if (openPopups.Count > 0) {
                PopupWindow toShow = openPopups[(openPopups.Count - 1)];
                // A popup without a handler leaves the key unhandled.
                return toShow.KeyHandler != null && toShow.KeyHandler(key);
            }
            return false;
        }
    }

    /// <summary>
    /// A popup window
    /// </summary>
    public class PopupWindow : Window {
        /// <summary>
        /// Returns true when the key was handled.
        /// </summary>
        public delegate bool KeyPressed(KeyboardKey key);
        public KeyPressed KeyHandler;

        public PopupWindow() {
            AppStyle.Windows.Apply(this);
        }
        protected override void OnShown() {
            base.OnShown();
            // Registering only once shown keeps popups that are created but never displayed from
            // receiving keys.
            PopupKeyRouter.Register(this);
        }
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            // Remove does nothing for a popup that was never shown.
            PopupKeyRouter.Unregister(this);
        }
    }
}
