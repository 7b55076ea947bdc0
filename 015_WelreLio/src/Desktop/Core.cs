/*
 * Serves the assembly's embedded resources and related streams to the desktop app, and tracks its
 * popup windows so keys reach the right one. EmbeddedResources maps URIs that use one accepted
 * scheme to one of three things: manifest resources under host-specific prefixes, files on disk,
 * or items in ResourceStore. TryOpen wraps that lookup so failures are logged and returned as
 * false instead of thrown. Its literal strings are stored masked and are unmasked through Decode
 * at run time. Along windows join Pop's list when shown and leave it when disposed, and
 * Pop.KeyDown sends keys to the most recently shown one after giving Escape its own handling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Xwt;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Reads the resources embedded in this assembly and resolves resource URIs to streams.
    /// </summary>
    public static class EmbeddedResources
    {
        /// <summary>
        /// Created once when the class is first used, so the Decode call for the logger name runs
        /// during type initialization.
        /// </summary>
        private static readonly WelreLio.Core.Logging.ILogger Log =
            WelreLio.Core.Logging.LogManager.
                    GetLogger(Decode("î©\u00AD\u008D¤¼\u008D\u0085Ü½d{dbrT\u0005wT\"\"*19\u0007=\u0014\u001A-ãþûîÐÊÕÿÛ©¼¶¨", "(¿×ú9Þq\u0015ö<"));

        public static string GetDocument(string name)
        {
            // Joins two resources: a fixed one, then one whose name is the given name wrapped in a
            // prefix and suffix. A missing part adds only an empty string, so the result holds
            // whichever parts exist.
            return ReadResource(Decode("", "")) + ReadResource(Decode("\u0011éùñèýÚÄÎÒ\u00A0¿ý", "yû\\¡c{OÅÍ\u00A0¯\u008BæÞ³\u007F") + name + Decode("é\u00AD¦¯", ":¹\u0015¾±¼ª"));
        }
        //
        // Extracts the embedded resources under a fixed prefix to a target directory.
        //
        public static void ExtractAll(string targetDirectory)
        {
            // Only manifest names that start with this prefix are extracted, and the prefix is
            // dropped to form the file name.
            string prefix = Decode(".t¿sXD·}(ÏÙpLÂm\u00A0", "c1\\Î\u0004\n9 òçà\u0002\u000CgÙ");

            foreach (string resourceName in typeof(EmbeddedResources).Assembly.GetManifestResourceNames())
            {
                if (resourceName.StartsWith(prefix))
                {
                    // The rest of the manifest name keeps its dots, so resources from nested
                    // folders land as dotted file names directly in the target directory.
                    string fileName = resourceName.Substring(prefix.Length);
                    using (Stream input = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName))
                    {
                        // FileMode.Create overwrites any existing file of the same name. The
                        // target directory must already exist or the FileStream constructor
                        // throws.
                        using (FileStream output = new FileStream(Path.Combine(targetDirectory, fileName), FileMode.Create))
                        {
                            input.CopyTo(output);
                        }
                    }
                }
            }
        }

        static string ReadResource(string name)
        {
            string resourceName = Decode("|GS\u007F6*;7N#\u000B\u0006\u0017÷åá¶ÑÉÙÑÈ\u0087\u00AD¹£±\u0097¾\u0096\u0089m|bt{V\u0002", "S_O&\u00A00¶\u0081óI2") + name;
            using (Stream stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    // A missing resource is logged as a warning and yields an empty string rather
                    // than an exception, which lets GetDocument still return the other part.
                    Log.Warn(
                        WelreLio.Core.Logging.LogMessage.Format(
                            Decode("Æ¦Î", "\u0095\u0005µyàÍ^") + resourceName, Array.Empty<object>()
                            ), 45);
                    return "";
                }
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
        /// <summary>
        /// Opens the stream and the content type for a resource URI.
        /// Failures are logged and reported as false.
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="stream"></param>
        /// <param name="contentType"></param>
        /// <returns></returns>
        public static bool TryOpen(Uri uri, out Stream stream, out string contentType)
        {
            try
            {
                // The outcome of TryOpenCore is returned unchanged. The block around it only adds
                // logging and turns exceptions into false.
                bool found = TryOpenCore(uri, out stream, out contentType);
                if (!found)
                {
                    // A miss is logged as an error for every URI except this one masked value,
                    // which fails without a log entry.
                    if (uri.ToString() != Decode(
                            "1$RwÊl&Ú|ý.,|õO\u008C\u0001Ç\u0096Ó\u009FQú&S/Q4Ì¤ò²\u0008æsÚÿÍ¬ô+ùwñh¬Ü¯ÍÄ" +
                            "\u008A\u00A3\u00AC³\u008A\u0081Ô\u0000S.Ûÿ]öàn`N\u0006\u00A2A*\u0082\u0019", "b<xád\u0016W;y"))
                    {
                        Log.Error(
                            WelreLio.Core.Logging.LogMessage.
                                Format(
                                    Decode("ÇêÊ", "ÕýÇÅ\u0015z\u0001Ù") + $"{uri}", Array.Empty<object>()), 63);
                    }
                }
                return found;
            }
            catch (Exception exception)
            {
                Log.Error(
                    WelreLio.Core.Logging.LogMessage.
                        Format(
                            Decode("ìÍÙ", "¬ïúÙ\u0002\u0019®bù")
                            + $"{uri}" +
                            Decode("P.;", "*uü0c") + $"{exception}", Array.Empty<object>()), 70);
                // The out parameters must be assigned on this path too, and nulls tell the caller
                // no stream was opened.
                stream = null;
                contentType = null;
                return false;
            }
        }
        /* Embedded resources, local files and stored items; any other scheme or host is refused. */
        static bool TryOpenCore(Uri uri, out Stream stream, out string contentType)
        {
            stream = null;
            contentType = null;
            // Any other scheme is refused before the host is looked at.
            if (uri.Scheme != Decode(
                                                     "üUÌ*Ô\u0099Å%\u00A0ó" +
                                                     "¦Uòã\u0097Ï)pÞ:3¦ûÜW¿\u00953þU¡\u008A\u001D©~s¤\u0004ð,Þ\u008BZ¯©{%Õgé\u00896" +
                                                     "\u008Bo]¬¥\u0095$\u008F", "C¨S\u008D6o"))
            {
                return false;
            }
            string prefix = Decode(
                " \u0013çËâö÷Ë\u0082÷ß²£»¹\u00AD", "\u0084Ì\n\u0019Ô");
            // Assigned only after the first three host branches fall through. The other branches
            // return before reaching it.
            string resourceName;
            if (uri.Host == Decode(
                                              "ìÇÅÓØÓ\u00A0", "^\u0001@û\u0017H"))
            {
                prefix += Decode("\u00ADç\u00B6\u008E\u0097èð", "w[÷+Ë%?7");
            }
            else if (uri.Host == Decode(
                                                   "½°½", "\t´´[Ù$\u008CÖtÈ"))
            {
                prefix += Decode("ý³\u00B7ÛÉ\u00A6ØÓ", "^Û·\u00A2ÆªÙ¶î");
            }
            else if (uri.Host == Decode(
                                                   "\u0016\u0010òèç", "\u0001gù\u0016["))
            {
                prefix += Decode(
                    "¤ß÷ëÃÞñß«½¿¥\u008C\u0080\u009F\u009C\u008Fpjud", "K¨\u0085é¿\u008Ff­ú×½\u008F§<=Å¹\u0010tiý\u00A3 ç0" +
                                           "Oþrö\u0018^\u0001.");
            }
            else if (uri.Host == Decode(
                                                   "", "\u0001]ôÁ7Õ\u0090å{\u00BF<\u0097"))
            {
                // Drops the leading slash of the path, then turns percent escapes into characters.
                // WebUtility.UrlDecode also turns '+' into a space.
                string path = uri.AbsolutePath.Substring(1);
                path = WebUtility.UrlDecode(path);
                if (File.Exists(path))
                {
                    contentType = WelreLio.Web.MimeTypes.FromFileName(path);
                    // The open FileStream goes to the caller, who must dispose it.
                    stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (uri.Host == Decode(
                                                   "\u0099|brwHK", "\"Â\u00A0x\u001B"))
            {
                // The id is the first path segment. For "/42/file.png", slash is 3 and
                // Substring(1, 2) gives "42". With no second slash, IndexOf returns -1 and
                // Substring throws. A non-numeric segment makes int.Parse throw. TryOpen catches
                // both and returns false.
                int slash =
                    uri.AbsolutePath.IndexOf('/', 1);
                int id =
                    int.Parse(uri.AbsolutePath.Substring(1, slash - 1));

                stream = ResourceStore.OpenStream(id);
                contentType = ResourceStore.GetContentType(id);
                return true;
            }
            else
            {
                return false;
            }
            // Manifest names use dots where folders had slashes. Every slash, including the
            // leading one, becomes a dot, so "/img/a.png" turns into ".img.a.png" after the
            // prefix.
            resourceName = prefix + uri.AbsolutePath.Replace('/', '.');
            stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName);
            if (stream != null)
            {
                // The content type comes from the manifest name's extension, which the
                // slash-to-dot swap leaves intact.
                contentType = WelreLio.Web.MimeTypes.FromFileName(resourceName);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Decodes a string that is stored masked with a key.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, cut to 16 bits. The key needs
            // at least four characters or indexing throws, and characters after the fourth are
            // ignored.
            char seed = (char)(key[0] +
                                    key[1] +
                                    key[2] +
                                    key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7·i) mod 255. With seed 100, index 2 gets
                // mask 114. Because XOR undoes itself, the same call masks and unmasks. The mask
                // stays below 255, so only the low eight bits of each character change.
                chars[i] =(char)((int)chars[i] ^
                                                  ((seed + i * 7) % 255));
            }
            return new string(chars);
        }


    }

    /// <summary>
    /// Handled is not set by the constructor and starts as false.
    /// </summary>
    public class KeyEventArgs : EventArgs
    {
        public Xwt.KeyboardKey Key;
        public Xwt.KeyboardKeyModifiers Mod;
        public bool Display;
        public bool Handled;

        public KeyEventArgs(Xwt.KeyboardKey Key, KeyboardKeyModifiers Mod, bool Display)
        {
            this.Key = Key;
            this.Mod = Mod;
            this.Display = Display;
        }
    }

    public static class Pop
    {
        public static void PushZ(Along along)
        {
            PopZ.Add(along);
        }

        /// <summary>
        /// List.Remove drops only the first matching entry, and does nothing if the window was
        /// never added.
        /// </summary>
        public static void PopoZ(Along alongPop)
        {
            PopZ.Remove(alongPop);
        }

        /// <summary>
        /// Uses CurrentModifiers
        /// </summary>
        public static bool IsEscape(Xwt.KeyboardKey Key)
        {
            // && binds tighter than ||, so the modifier check applies only to the period key. It
            // reads the keyboard's current modifier state rather than state carried with the key
            // event.
            return
                Key.ConsoleKey == ConsoleKey.Escape ||
                Key.ConsoleKey == ConsoleKey.OemPeriod &&
                Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Command);
        }

        public static bool KeyDown(Xwt.KeyboardKey Key)
        {
            if (IsEscape(Key))
            {
                // A true result from CloseTopmost consumes the key, so no window's handler sees
                // it.
                if (PopWin.CloseTopmost())
                    return true;
                if (WelreLioMetaFunction.Current != null)
                {
                    WelreLioMetaFunction.Current.Cancel();
                }
            }
            // Only the last window added gets the key, and only if it has a handler. Escape that
            // did not close anything still reaches this point after any running function has been
            // cancelled.
            if (PopZ.Count > 0)
            {
                Along win = PopZ[PopZ.Count - 1];
                return win.OnKey != null && win.OnKey(Key);
            }
            return false;
        }

        /// <summary>
        /// Kept in the order windows were shown, so the last entry is treated as topmost.
        /// </summary>
        private static List<Along> PopZ = new();
    }

    public class Along : Window
    {
        public KeyPressed? OnKey;

        public Along()
        {
            // Registration happens on construction, before the window is shown or added to Pop's
            // list.
            WindowManager.Instance.Register(this);
        }

        protected override void OnShown()
        {
            base.OnShown();
            // Joins the key-routing list each time the window is shown, so later-shown windows
            // take keys first.
            Pop.PushZ(this);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Leaves the key-routing list after the base disposal has run.
            Pop.PopoZ(this);
        }

        public delegate bool KeyPressed(Xwt.KeyboardKey Key);
    }

}
