namespace WelreLio.WindowsApp {
    internal sealed class TypefaceLocator : WelreLio.Sys.ITypefaceLocator {
        /// <summary>
        /// Asks the font catalog for the best match for the family, weight, width and slant. A
        /// match packed inside a resource assembly is first written out to a folder for that
        /// family, and that folder is returned. A match on disk returns the folder that holds the
        /// font file.
        /// </summary>
        public string GetTypefaceFolder(string familyName, int weight, int width, bool italic, bool exactMatch) {
            string typefacePath = Ixlerio.Text.FontCatalog.FindTypeface(familyName, weight, width, italic ? SkiaSharp.SKFontStyleSlant.Italic : SkiaSharp.SKFontStyleSlant.Upright, exactMatch, out bool isEmbedded);
            // The embedded flag comes back through the out parameter of the same catalog lookup.
            // It decides whether the font must be written to disk before a folder can be returned.
            if (isEmbedded) {
                System.Reflection.Assembly resourceAssembly = Ixlerio.Text.FontCatalog.GetResourceAssembly();
                typefacePath.Substring(typefacePath.LastIndexOf(Decode("\u0084", "\u00F7\u001C\u001CzAWRC~fh\u00F5\u00D4")));
                string folder = WelreLio.Core.AppEnvironment.Folders.GetFontFolder(familyName);
                // CreateDirectory does nothing if the folder already exists, so repeated calls for
                // the same family are fine.
                System.IO.Directory.CreateDirectory(folder);
                string targetPath = System.IO.Path.Combine(folder, typefacePath);
                // Both using blocks close the resource and file streams before the folder is
                // returned, so the font file is fully written and released by the time the caller
                // reads it.
                using (System.IO.Stream resource = resourceAssembly.GetManifestResourceStream(typefacePath)) {
                    // FileMode.Create overwrites any file already at the target, so each call for
                    // an embedded font writes it out again.
                    using (System.IO.FileStream file = new System.IO.FileStream(targetPath, System.IO.FileMode.Create)) {
                        resource.CopyTo(file);
                    }
                }
                return folder;
            }
            // For a file found on disk, the parent directory's full path is the result, so
            // C:\Fonts\a.ttf gives C:\Fonts.
            return System.IO.Directory.GetParent(typefacePath).FullName;
        }
        /// <summary>
        /// The seed is the sum of the first four key characters, so a key shorter than four throws
        /// IndexOutOfRangeException. Each character is XORed with (seed + 7 * index) mod 255. If
        /// the four characters sum to 400, the masks are 145, 152, 159 and so on. Applying the
        /// method twice with the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // Because % binds tighter than ^, the modulo applies to the mask and not to the
                // XOR result, so every mask stays in 0 to 254.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        public bool HasTypeface(string familyName) {
            return Ixlerio.Text.FontCatalog.IsFontAvailable(familyName);
        }
        /// <summary>
        /// Until this runs, the platform text services have no reference to this locator instance.
        /// </summary>
        internal void Register() {
            WelreLio.WindowsApp.Platform.PlatformServices.Text.RegisterTypefaceLocator(this);
        }
        public TypefaceLocator() {
        }
    }
}
namespace WelreLio.WindowsApp.Platform {
    /// <summary>
    /// A WPF ContentControl that hosts a WebView2 browser and exposes navigation state, back,
    /// forward, reload and URL access through IAttachmentWebView.
    /// </summary>
    internal class AttachmentWebView : System.Windows.Controls.ContentControl, WelreLio.Core.IAttachmentWebView {
        private Microsoft.Web.WebView2.Wpf.WebView2 webView;
        private readonly WelreLio.Core.AttachmentInfo attachment;
        [WelreLio.Sys.UmbraPreserveAttribute]
        private readonly System.Action<string> handleMessage;
        /// <summary>
        /// Holds the startup task begun in the constructor so that Reload can wait for the browser
        /// core before using it.
        /// </summary>
        private System.Threading.Tasks.Task initialization;
        /// <summary>
        /// Static, so it is shared by every instance and shows the most recent focus event from any
        /// of them.
        /// </summary>
        public static bool IsBrowserFocused {
            get;
            private set;
        }
        public AttachmentWebView(WelreLio.Core.AttachmentInfo attachmentInfo, System.Action<string> messageHandler) {
            attachment = attachmentInfo;
            handleMessage = messageHandler;
            webView = new Microsoft.Web.WebView2.Wpf.WebView2();
            base.Content = webView;
            // The background follows the app theme so the empty control matches it before any page
            // is drawn.
            webView.DefaultBackgroundColor = WelreLio.Core.AppEnvironment.IsDarkTheme ? System.Drawing.Color.Black : System.Drawing.Color.White;
            webView.NavigationCompleted += OnNavigationCompleted;
            webView.NavigationStarting += OnNavigationStarting;
            webView.GotFocus += delegate (object sender, System.Windows.RoutedEventArgs args) {
                IsBrowserFocused = true;
            };
            webView.LostFocus += delegate (object sender, System.Windows.RoutedEventArgs args) {
                IsBrowserFocused = false;
            };
            // Initialization starts here but is not awaited. Its exceptions only surface where
            // this task is awaited, which is Reload.
            initialization = InitializeAsync();
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Puts the browser's user data under the app's local data folder, creating that folder
        /// first. It then builds a WebView2 environment from that folder and binds the control to
        /// it.
        /// </summary>
        private async System.Threading.Tasks.Task InitializeAsync() {
            string userDataFolder = WelreLio.Core.AppEnvironment.Folders.GetLocalDataFolder(Decode(":--|L|zLaYZLO~\u0061,ezK}K]-", "arq\u0081\u00B9\t\u00EB\u0093"));
            System.IO.Directory.CreateDirectory(userDataFolder);
            // A null browser folder makes WebView2 use the installed runtime.
            Microsoft.Web.WebView2.Core.CoreWebView2Environment environment = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, userDataFolder);
            await webView.EnsureCoreWebView2Async(environment);
        }
        private void OnNavigationStarting(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs args) {
            // The back and forward flags are refreshed before Navigating is raised, so handlers
            // read current values. The WebView2 event args are passed on typed as plain EventArgs.
            CanGoBack = webView.CanGoBack;
            CanGoForward = webView.CanGoForward;
            Navigating?.Invoke(this, args);
        }
        private void OnNavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs args) {
            CanGoBack = webView.CanGoBack;
            CanGoForward = webView.CanGoForward;
            Loaded?.Invoke(this, args);
        }
        public void GoBack() {
            webView.GoBack();
        }
        public void GoForward() {
            webView.GoForward();
        }
        /// <summary>
        /// Awaiting initialization keeps Reload from running before the browser core exists. Since
        /// the method is async void, a failed initialization is rethrown on the calling context
        /// rather than returned to the caller.
        /// </summary>
        public async void Reload() {
            await initialization;
            webView.Reload();
        }
        public void DisposeBrowser() {
            webView.Dispose();
        }
        public string Url {
            get {
                // Returns null while no source has been set.
                return webView.Source?.ToString();
            }
            set {
                // Setting Source starts navigation. A null value throws ArgumentNullException, and
                // a relative or malformed string throws UriFormatException.
                webView.Source = new System.Uri(value);
            }
        }
        public bool CanGoBack {
            get;
            private set;
        }
        public bool CanGoForward {
            get;
            private set;
        }
        public event System.EventHandler<System.EventArgs> Navigating;
        /// <summary>
        /// Declared with new, so it hides FrameworkElement.Loaded. Only callers using this type or
        /// the interface see the navigation-completed event.
        /// </summary>
        public new event System.EventHandler<System.EventArgs> Loaded;
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("\u00A1\u0094aI`xII\0bU-.>/,H,\u0004\u000B\u00AC\u00C8\u00E4\u00E3\u00FF\u00C6\u00C4\u00DE\u00DF\u00AF\u00BC\u0098\u00B3\u00BF\u00B2\u0082\u0097\u008E", "\u00A4\u00BCk)\u009Bl% X"));
    }
    internal static class RegistrySettingsLoader {
        /// <summary>
        /// Reads four values from HKLM under a per-version key, checking the 32-bit registry view
        /// first and then the 64-bit view. A usable server name and URL configure the server, then
        /// the lock and hide-options flags are applied. Any exception is logged and swallowed, so
        /// Apply never throws to its caller.
        /// </summary>
        public static void Apply() {
            try {
                System.Version version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
                // Only the entry assembly's major version is appended, so versions 5.0 and 5.9
                // read the same key.
                string keyPath = Decode("\u00A7\u0094e~fymCq`S'\u000B\"67\u000BL", "mEDIA\\E\\_CAPTURE\\EMULATOR\\") + version.Major.ToString();
                string serverName = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32, keyPath, Decode("dmnx(jhl)/g=l7c<~jard2fdki$f=-dd", "$\u0016u\u00A4b"));
                string serverUrl = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32, keyPath, Decode("\u000E#)\u000B.\u001C\u001D\u00F0\u00E8\u00E7\u00FB\u00E8\u00F6\u00D8\u00DD", "Amz&\u00E4v\u000EV"));
                string lockServerText = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32, keyPath, Decode("\u00A8\u009A\u0089ck|rZ@JRO-<\n89\u0014\u0004\u001B\u0017\u00F4", "\u00C4k\u00CC\u00EF_fz\u0014\u00EE{o"));
                string hideOptionsText = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32, keyPath, Decode("\u007fjn{$lip-?.}6vqqpqk0qo)kdtzx~|{u!6rhdrjPQ_trjfr{b", "dt\u00AB\u0091J\t\u008F\u00BA\u00B8\u0007 6M"));
                // The 64-bit view is used only when all four 32-bit values are blank. If even one
                // is set in the 32-bit view, the 64-bit view is never read for any of them.
                if (string.IsNullOrWhiteSpace(serverName) && string.IsNullOrWhiteSpace(serverUrl) && string.IsNullOrWhiteSpace(lockServerText) && string.IsNullOrWhiteSpace(hideOptionsText)) {
                    serverName = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64, keyPath, Decode("\u00AD\u0086\u008EmL~snJE]N\u000F)\"3", "wrB\u00C0\u00B5\u008B\u00BC\u00DD\u00FA\u00D3\u0080&\u00A7\u00FE\u00DF"));
                    serverUrl = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64, keyPath, Decode("\u00D3\u00EC\u00D4\u00C8\u00EB\u00DB\u00D8\u00B3\u00A5\u00B8\u00B6\u00AB\u00B3\u009F\u0098", "cador`DcrCjNJS]cadNrC"));
                    lockServerText = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64, keyPath, Decode("\u00CD\u00F9\u00E4\u00FF\u00C7\u00C0\u00D6\u00FE\u00A4\u00AE\u00AE\u00A3\u00B1\u0090\u00AE\u009C\u009Dqgfxi", "#\u00C1o5\u00A2\u00ADj\u00B0\u0010\u00BEV"));
                    hideOptionsText = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64, keyPath, Decode("\u00AA\u009C\u008Fei~|uWJTH&\t9=<\r", "AGFFCPT\"!C$"));
                    // Nothing set in either view means no configuration, so the method ends
                    // without logging.
                    if (string.IsNullOrWhiteSpace(serverName) && string.IsNullOrWhiteSpace(serverUrl) && string.IsNullOrWhiteSpace(lockServerText) && string.IsNullOrWhiteSpace(hideOptionsText)) {
                        return;
                    }
                }
                // Name and URL are both required. Without them, only a warning with the four raw
                // values is logged, and the lock and hide flags are not applied even when present.
                if (!string.IsNullOrWhiteSpace(serverName) && !string.IsNullOrWhiteSpace(serverUrl)) {
                    System.Uri serverUri;
                    // The whole URL, path included, is lowercased before parsing.
                    string normalizedUrl = serverUrl.ToLower();
                    // Only absolute URIs pass. A bare host name fails here and nothing is
                    // configured.
                    if (!System.Uri.TryCreate(normalizedUrl, System.UriKind.Absolute, out serverUri)) {
                        Log.Warn(WelreLio.Sys.Logging.LogEntry.Create(Decode("\u001A\0\u0006\u0002\u0003\u0017\u00EB\u00EB\u00B3\u00FF\u00CF\u00CC\u00DF\u00D9\u00D4\u00AA\u00BF\u00F2\u00BA\u008F\u0089\u0088\u009C\u009BqysmIH@\u0015X*927)\u0003\u001F\r[\u00E6\u00FC\u00F5\u00B7\u00EA\u00CA\u008C\u00DA\u00D4\u00B7\u00A9\u00A3\u00BF\u00B9\u00C4\u00BE\u00A0\u00B5;(", "R\u00DC\u00E5F\u00BE\u00E6\u00F0{\u00FA\u0080") + normalizedUrl, System.Array.Empty<object>()), 46);
                        return;
                    }
                    // Only one scheme is accepted. Any other scheme is logged and nothing is
                    // configured.
                    if (serverUri.Scheme != Decode("\u00F5\u00D0\u00DF\u00C2\u00CA", "\u0011\u00F8\u00AC\u00E6A\u0016\u00E7")) {
                        Log.Warn(WelreLio.Sys.Logging.LogEntry.Create(Decode("f8;:9>b!$#%o&)%$l,vyw\f\r\f@az^lmg]s+3;d\"%?", "_u~\u00D8\n\u00DB\u00DF5\u00B7\u00F8") + serverUri.Scheme, System.Array.Empty<object>()), 52);
                        return;
                    }
                    // The base URL is rebuilt from scheme, host and port only, so any path or
                    // query in the registry value is dropped. The port is added only when it is
                    // not the scheme's default, so port 8443 adds ":8443" after the host.
                    WelreLio.Client.Service.ServerConfiguration.Configure(serverName, serverUri.Scheme + Decode("\u00FB\u00E7\u00E0", "\u001EWu\u00D6\u0006\u00E0") + serverUri.Host + (serverUri.IsDefaultPort ? "" : $":{serverUri.Port}") + Decode("\u0094", "#\u00C5\u0096<V"));
                    // TryParse accepts "true" or "false" in any case. Null, blank or "1" fail, log
                    // a warning and leave LockServer at its existing value.
                    if (bool.TryParse(lockServerText, out bool lockServer)) {
                        WelreLio.Client.Service.ServerConfiguration.LockServer = lockServer;
                    } else {
                        Log.Warn(WelreLio.Sys.Logging.LogEntry.Create(Decode("MedxLNJ\u0015J\"&$=\u007F\0\u0002\u0006[\u00C6\u00E0\u00E3\u00F6\u00FC\u00C9\u00C9\u00F7\u00DF\u00A7\u00A9\u00BA\u00BA\u00A9\u00A1\u0085\u0096\u0089naab'\u0004", ";\u00DA%\u00C8\u0094\u00D3\u0092") + lockServerText, System.Array.Empty<object>()), 64);
                    }
                    // Parsed separately from the lock flag, so one bad value does not block the
                    // other.
                    if (bool.TryParse(hideOptionsText, out bool hideOptions)) {
                        WelreLio.Core.ClientSettings.Options.HideServerOptions = hideOptions;
                    } else {
                        Log.Warn(WelreLio.Sys.Logging.LogEntry.Create(Decode("\u00BF\u0093sm\u007FsE\u0008YWQ1.r?\u000F\u0015N1\u0015\u00F0\u00EB\u00F3\u00F4\u00FA\u00F3\u00DD\u00D0\u00DA\u00B6\u00AC\u0093\u00BF\u00BB\u0086\u0087\u00C9\u00DA", "\u000BY\u00A1\u00F0\u00D8\u00BF\u00BA 0.\u001F") + hideOptionsText, System.Array.Empty<object>()), 73);
                    }
                    // Logs the values read back from ServerConfiguration.Current and the flags, so
                    // the entry shows what was actually stored.
                    Log.Info(WelreLio.Sys.Logging.LogEntry.Create(Decode("{+(#5\u0008\u0006\u001BV\u001E\u00EB\u00E5\u00F4\u00F0\u00C7\u00D2\u00DC\u00D4\u00C8\u00AA\u00A5\u00BF\u00F8\u00BB\u008F\u009E\u0097\u0094uoca?THGN.=jZTl\"\u0012\u0017\u00E4\u00B2\u00AF", "\u0091\u00AF\u0015\u00E7z\u00EE\u00FC\"\u00C7>c") + WelreLio.Client.Service.ServerConfiguration.Current.Name + Decode("`~r\u00D7\u00DB\u00DC\u00AD\u00BE", "wy\u0003\u007f5)\u0005pnb-qfchjr") + WelreLio.Client.Service.ServerConfiguration.Current.Url + Decode("Soe7\u0013\u00F2\u00E9\u00ED\u00FA\u00F8\u0084\u00EF\u00D7\u00DF\u00A1\u00B2\u00A2\u00A1\u00FC\u00A6\u0084\u0095\u0088on`a&\u0003", ")t~!#%'&2121~ ~4dcahbhm5r<p$$/3gffllhh") + $"{WelreLio.Client.Service.ServerConfiguration.LockServer}" + Decode("\u0019m\u001d", "n6\u00D2P\u00E2\u0013\\q-%\u00F2") + $"{WelreLio.Core.ClientSettings.Options.HideServerOptions}", System.Array.Empty<object>()), 76);
                } else {
                    Log.Warn(WelreLio.Sys.Logging.LogEntry.Create(Decode("MquS\\FXZd.<=\u0010\u0008\u0007\u001B\u0008\u00A3\u00E9\u00FE\u00F6\u00F9\u00CF\u00CA\u00C1\u00C9\u00A3\u00BD\u00B9\u00B8\u00B0\u00C5\u0088\u009A\u0089affrl\\\u000CWO$h;9}\r\u0005\u0004\u0018\u00EC\u00EE\u00EA\u00B5\u00EA\u00C2\u00C6\u00C4\u00DD\u00CC\u00FC\u00C0\u00DE\u00D2\u00A3\u009C\u0084\u0098\u00BBhidtKGDy_()iz", ".She3&x[|'yvg;}77!_RT**||w<\u00215!") + serverName + Decode(">0H\t:\"2!\u0005\u0016\t\u00EF\u00EE\u00E0\u00E1\u00C9\u00D1\u00C6\u008B\u0098", "\u00D6H\u009Eu") + serverUrl + Decode("\u00FE\u00F0\u000BMyd\u007FG@V~$..#1\u0010.\u001C\u001D\u00F0\u00E8\u00E7\u00FB\u00E8\u0099\u008A", "j8\u0093\u00BD\u00DC\u00A52n\u00B0") + lockServerText + Decode("sr\"", " \u00CDla|4\u0002A!;$#  c;94;*f*2-\\0Q\u001e6a[RQTKEXTOILw[ ]\u0006\u001dF<7;\u00F9~") + hideOptionsText, System.Array.Empty<object>()), 80);
                }
            } catch (System.Exception ex) {
                // Catches failures such as a null entry assembly or denied registry access, and
                // logs the full exception text.
                Log.Error(WelreLio.Sys.Logging.LogEntry.Create(string.Concat(Decode("ekb", "RQgRnppg9)(-1$ !"), $"{ex}"), System.Array.Empty<object>()), 86);
            }
        }
        /// <summary>
        /// Same transform as the other Decode methods: each character is XORed with (sum of the
        /// first four key characters + 7 * index) mod 255.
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
        /// Created when the class is first used, so it exists before Apply can run.
        /// </summary>
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode(",\u0017\u00E3\u00CF\u00E6\u00FA\u00CB\u00C7\u009E\u00E0\u00D7\u00AB\u00A8\u00BC\u00AD\u0092\u00C6\u00AE\u0086\u008D+I}~QGFXI\0\"!:\u000F\u0011\u000B\u0007\u0005", "c\u00CAs\u00D6!\u00EB3\u00AA\u00EA_w)\u00D1\u0097"));
    }
}
