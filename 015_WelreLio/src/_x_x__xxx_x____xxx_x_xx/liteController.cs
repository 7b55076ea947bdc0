/*
 * Serves an application's built-in content and routes keyboard input to its windows.
 * EmbeddedResources assembles pages from text resources in the assembly, copies selected resources
 * to disk, and answers custom-scheme URIs with a stream and content type taken from embedded
 * resources, local files or numbered attachments. KeyDispatcher keeps a stack of KeyAwareWindow
 * instances, which add themselves when shown and remove themselves when disposed. Each key goes to
 * the handler of the most recently shown window that is still open, after cancel keys get their
 * own handling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public static class EmbeddedResources
    {
    /// <summary>
    /// The result is the text of one shared resource followed by the page-specific resource, whose
    /// name is built around pageName; a resource that is not found adds nothing, because
    /// ReadResourceText returns an empty string for it.
    /// </summary>
    public static string BuildPage(string pageName) {
            string content = ReadResourceText(Decode("\u009Aatk;\u007FPY", "ÇÐ¶©×{")) + ReadResourceText(Decode("\u001E\u0018\nàÿÌéÕÑÃÓÎê", "wØ$ûÞ¤6ïL\u0091") + pageName + Decode("\u0095¡º£", "¦\u0007t\u0099Ë)l"));
            return content;
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, so key needs at least four. Each
        /// character is XORed with (seed + index * 7) % 255; for seed 300 at index 2 the mask is
        /// 314 % 255 = 59. XOR undoes itself, so the same call both encodes and decodes.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Only resources whose names start with the prefix are copied, and each file is named
        /// after the rest of the resource name. FileMode.Create overwrites any file of that name
        /// already in targetDirectory.
        /// </summary>
        public static void ExtractResources(string targetDirectory) {
            string prefix = Decode("", "£I³å9UÙ1MÊà");
            foreach (string resourceName in typeof(EmbeddedResources).Assembly.GetManifestResourceNames()) {
                if (resourceName.StartsWith(prefix)) {
                    string fileName = resourceName.Substring(prefix.Length);
                    using (Stream source = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName))
                    using (FileStream target = new FileStream(Path.Combine(targetDirectory, fileName), FileMode.Create)) {
                        source.CopyTo(target);
                    }
                }
            }
        }
        
        private static readonly ILogger Logger = _x____xxxx_xxxx__x___.GetLogger(Decode("", "Ä}\u0003\u0092}2qÎ"));
        /// <summary>
        /// A missing resource is logged and yields an empty string rather than an exception, so
        /// callers concatenating pages still get text.
        /// </summary>
        private static string ReadResourceText(string name) {
            string resourceName = Decode("\u0081´\u0086¨\u0083\u0099ii QyPAEWOh\u0003;/\u0007\u001A5\u0013\u0017ñãáÈÄÛÀÃÏ§®¡÷", "FÓnM\u001EXe") + name;
            using (Stream stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName)) {
                if (stream == null) {
                    Logger._xxxxx_xx__x_xx_xx__xxx_(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("", "") + resourceName));
                    return "";
                }

                using (StreamReader reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Wraps TryOpenUriCore so no exception reaches the caller: on failure both out values
        /// become null and false is returned. A lookup miss is logged for every URI except one
        /// fixed address.
        /// </summary>
        public static bool TryOpenUri(Uri uri, out Stream stream, out string contentType) {
            try {
                bool found = TryOpenUriCore(uri, out stream, out contentType);
                if (!found && uri.ToString() != Decode("ùùêÀÞÝÛ\u00ADòàù\u00AD\u0080\u008DÝ\u008Edj zrGJ^\\o+!6=\u000F\u000F_\u0008\réýñéÖÀÕÄ", "ÈK´ÇlAÍÜÂü"))
                    Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("", "\u0005+ò¼|\u0016_ª=j½p") + string.Format("{0}", uri)));

                return found;
            } catch (Exception e) {
                Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("qC!, #7\n\u0002S\u000Eóñæøú\u0084ßÝ\u0099§¢ºõ«\u0086\u0088Ñ\u008Aeta`n@O\u0011KK4(56B2", "d\u001FGi2\u0003$â") + string.Format("{0}", uri) + Decode("\u00ADÍÞ", "") + string.Format("{0}", e)));
                stream = null;
                contentType = null;
                return false;
            }
        }

        /// <summary>
        /// Only one scheme is accepted, and the host chooses the source. Two hosts return at once
        /// with their own streams, and the rest extend the resource prefix and fall through to the
        /// embedded lookup at the end. Any stream returned belongs to the caller, who must dispose
        /// it.
        /// </summary>
        private static bool TryOpenUriCore(Uri uri, out Stream stream, out string contentType) {
            stream = null;
            contentType = null;
            if (uri.Scheme != Decode("", "MÁguZ½:K"))
                return false;

            string resourceName = Decode("", "Kñ\u008BXæ¹-£U½\u0086");
            if (uri.Host == Decode("Î¥«\u00ADº±\u0086", "\u008FvBq$H:?\u0095"))
                resourceName += Decode("B$\u001FíëàûøöÎÁÖµµ\u00AD°¯", "" );
            else if (uri.Host == Decode("çúÃ", ""))
                resourceName += Decode("", "");
            else if (uri.Host == Decode("Ðª¸¶©", "\u0003>U(Ýûnt\u0010"))
                resourceName += Decode("£ÚôÖÌÃòÚ¬¸¼¨³\u008D\u009C\u0099\u0088wovi", "");
            else if (uri.Host == Decode("õóÍÍ", "")) {
                // The leading slash is dropped and the rest is URL-decoded, so the path is used as
                // given, relative paths included.
                string filePath = uri.AbsolutePath.Substring(1);
                filePath = System.Net.WebUtility.UrlDecode(filePath);
                if (File.Exists(filePath)) {
                    contentType = WelreLio.___xx_xxx_________xx_x__.__xxxx_xxxxxxxxxxxxx_xxx.___xxxxx__xxx___xx___(filePath);
                    stream = new FileStream(filePath, FileMode.Open);
                    return true;
                }
                return false;
            }
            else if (uri.Host == Decode("", "âAÖvÉÝu\u0005x}Ë\u008D")) {
                // The id is the first path segment: for "/42/file" the next slash is at index 3,
                // so Substring(1, 2) yields "42". A path with no second slash or a non-numeric id
                // throws, which TryOpenUri catches.
                int separatorIndex = uri.AbsolutePath.IndexOf('/', 1);
                int attachmentId = int.Parse(uri.AbsolutePath.Substring(1, separatorIndex - 1));
                stream = _x_xxx__xx_xxx_x__x__x_x._____x__xxxx__xxxxx_xxx_(attachmentId);
                contentType = _x_xxx__xx_xxx_x__x__x_x.__xxx_x__xx___xxx_x_xx(attachmentId);
                return true;
            }
            else
                return false;

            // Slashes become dots to match manifest resource naming, e.g. "/img/a.png" appends
            // ".img.a.png".
            resourceName += uri.AbsolutePath.Replace('/', '.');
            stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName);
            if (stream != null) {
                contentType = WelreLio.___xx_xxx_________xx_x__.__xxxx_xxxxxxxxxxxxx_xxx.___xxxxx__xxx___xx___(resourceName);
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Handled is left false by the constructor, and handlers set it to mark the key as consumed.
    /// </summary>
    public class KeyPressEventArgs : EventArgs {
        public KeyboardKey Key;
        public KeyboardKeyModifiers Modifiers;
        public bool IsRepeat;
        public bool Handled;

        public KeyPressEventArgs(KeyboardKey key, KeyboardKeyModifiers modifiers, bool isRepeat) {
            Key = key;
            Modifiers = modifiers;
            IsRepeat = isRepeat;
        }
    }
    public static class KeyDispatcher {

        /// <summary>
        /// Windows are kept in the order they were shown, so the last entry is the one that
        /// receives keys.
        /// </summary>
        private static List<KeyAwareWindow> OpenWindows =
            new List<KeyAwareWindow>();

        /// <summary>
        /// Escape always counts. Period counts only with Command held, and that is read from the
        /// current keyboard state, not from the key's own data.
        /// </summary>
        public static bool IsCancelKey(KeyboardKey key) {
            return key.ConsoleKey == ConsoleKey.Escape
                       || (key.ConsoleKey == ConsoleKey.OemPeriod &&
                           Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command));
        }

        public static void Register(KeyAwareWindow window) {
            OpenWindows.Add(window);
        }

        public static void Unregister(KeyAwareWindow window) {
            OpenWindows.Remove(window);
        }

        /// <summary>
        /// A cancel key is consumed when the first check returns true; otherwise a second action
        /// may run and the key still goes on to the top window. Without a window or handler, false
        /// is returned.
        /// </summary>
        public static bool HandleKey(KeyboardKey key) {
            if (IsCancelKey(key)) {
                if (_xxxx_x_xx___xxx_______x.__x__x_xxxxxxxxxxxx_x_()) return true;
                if (__x___x_x__xxxx_xx_x___x.____xxxxxxx___x___xxx_xx != null) __x___x_x__xxxx_xx_x___x.____xxxxxxx___x___xxx_xx._x_xxx_x__xx__xxxx_xx_();
               
            }
            if (OpenWindows.Count > 0) {
                var topWindow = OpenWindows[OpenWindows.Count - 1];
                return topWindow.KeyPressedHandler != null &&
                       topWindow.KeyPressedHandler(key);
            }
            return false;
        }
    }
    /// <summary>
    /// Registration is tied to the window's lifetime, so a window that is never shown never
    /// receives dispatched keys.
    /// </summary>
    public class KeyAwareWindow : Window {
        public KeyAwareWindow() {
            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x_x__x___xx_xxxxxx_(this);

        }
        public KeyPressed KeyPressedHandler;
        public delegate bool KeyPressed(KeyboardKey key);
        protected override void OnShown() {
            base.OnShown();
            KeyDispatcher.Register(this);
        }
        /// <summary>
        /// Unregistering after base disposal keeps a disposed window from being chosen as the top
        /// window; removing one that was never registered does nothing.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            KeyDispatcher.Unregister(this);
        }
    }
}
