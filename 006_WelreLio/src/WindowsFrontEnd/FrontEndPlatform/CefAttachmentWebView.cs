/*
 * Hosts a CefSharp WPF ChromiumWebBrowser inside a content control and exposes navigation, reload,
 * disposal and address access through IAttachmentWebView. The constructor sets up keyboard
 * handling, clipboard commands and right-click suppression. It also attaches a request handler
 * that logs render-process termination and registers a script-callable bridge object. Each
 * loading-state change updates two navigation flags and raises one of two events, depending on
 * whether a load started or stopped. Page scripts send messages through the bridge, which filters
 * them by placement and current address before passing them to the supplied callback on the UI
 * thread.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Input;
using Xwt;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using CefSharp;
using CefSharp.Wpf;
using CefSharp.Wpf.Experimental;
using Application = Xwt.Application;

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform
{
    internal partial class CefAttachmentWebView : ContentControl, IAttachmentWebView
    {
      
    #region Fields
    
    #region Fields Private
    
        private readonly ChromiumWebBrowser browser;

        /// <summary>
        /// Decides whether the script bridge accepts messages; only preview and center placements
        /// let them through.
        /// </summary>
        private readonly WebViewPlacement placement;

        /// <summary>
        /// Callback that receives script messages once the bridge has checked placement and
        /// address.
        /// </summary>
        [WelreLio._____x__x__x_xx___x_x_.UmbraPreserveAttribute]
        private readonly Action<string> handleMessage;

        #region Static Fields Private

        private static readonly ILogger logger = __x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("vAUuL$%=t6\u0001\u0001\u0012\u0012óø¼ØÐ×\u0080ôÈ·«²°²\u0083\u0083\u0080¬fhGqzQ", "ì´\u0085úXCÂ\u0080"));

        #endregion

    #endregion
    
    #region Fields Public

        /// <summary>
        /// Mirrors the browser's CanGoBack value, refreshed on every loading-state change.
        /// </summary>
        public bool _x_xx__xx_x___x_x__x_x { get; private set; }

        /// <summary>
        /// Mirrors the browser's CanGoForward value, refreshed on every loading-state change.
        /// </summary>
        public bool ___x__xx_x_xx_xx_xxx_xxx { get; private set; }

    #endregion

    #endregion
    
    #region Constructor
    
        public CefAttachmentWebView(WebViewPlacement placement,  Action<string> messageHandler) 
        {
            handleMessage = messageHandler;
            this.placement = placement;
            // Renders on a white background and limits offscreen rendering to 60 frames per
            // second.
            browser = new ChromiumWebBrowser
            {
                BrowserSettings =
                {
                    BackgroundColor = (uint) Color.White.ToArgb(),
                    WindowlessFrameRate = 60
                }
            };
            // Uses the IME-aware keyboard handler so composed text input reaches the offscreen
            // browser.
            browser.WpfKeyboardHandler = new WpfImeKeyboardHandler(browser);
            var requestHandler = new BrowserRequestHandler();
            requestHandler.RenderProcessTerminated += OnRenderProcessTerminated;
            browser.RequestHandler = requestHandler;
            // Registers the bridge under a decoded name so page script can call its public method.
            WebBrowserExtensions.RegisterJsObject(browser, DecodeString("", "ºT|Ní\u000B"),
                new ScriptBridge(this));
            Content = browser;
            browser.LoadingStateChanged += OnLoadingStateChanged;
            // Marking both right-button events handled in the preview phase keeps them from
            // reaching the browser.
            browser.PreviewMouseRightButtonDown += (sender,
                e) => e.Handled = true;
            browser.PreviewMouseRightButtonUp += (sender,
                e) => e.Handled = true;

            // These four bindings route the standard clipboard and select-all commands to the
            // browser, and CanExecute is always true, so the commands stay enabled at all times.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste,
                (sender, e) =>
                {
                    WebBrowserExtensions.Paste(browser);
                }, ((sender, e) =>
                {
                    e.CanExecute = true;
                })));

            CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy,
                (sender, e) =>
                {
                    WebBrowserExtensions.Copy(browser);
                }, ((sender, e) =>
                {
                    e.CanExecute = true;
                })));

            CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut,
                (sender, e) =>
                {
                    WebBrowserExtensions.Cut(browser);
                }, ((sender, e) =>
                {
                    e.CanExecute = true;
                })));

            CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll,
                (sender, e) =>
                {
                    WebBrowserExtensions.SelectAll(browser);
                }, ((sender, e) =>
                {
                    e.CanExecute = true;
                })));
        }

        private void OnRenderProcessTerminated(object sender, CefTerminationStatus status)
        {
            // Logs the termination status appended to a decoded message text.
            logger.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
                DecodeString("JUQ=\u0005~VT%-=v\r\u0016\u0004\u0011\u001Cóô®ÁùÑÇØÖÞ²¨°áÂ¨\u0084\u0083\u009Feey~L]C`['\u001A:?\u0016HB[]", "on!\n,TÔ¼:ÝúoQ\u009C\u0086l")
                + string.Format("{0}", status)), 90);
        }

        private void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            _x_xx__xx_x___x_x__x_x = e.CanGoBack;
            ___x__xx_x_xx_xx_xxx_xxx = e.CanGoForward;
            // A started load raises the first event and a finished load raises the second; with no
            // subscribers, nothing is raised.
            if (e.IsLoading)
            {
                _xx___x____x___x_x_x____?.Invoke(this, e);
            }
            else
            {
                _x___x_xxxx__xxx_x_x_xxx?.Invoke(this, e);
            }
        }

    #endregion
    
    #region Methods
    
    #region Methods Private
    
        /// <summary>
        /// XOR transform keyed by the first four key characters; applying it twice with the same
        /// key returns the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The key must have at least four characters, otherwise indexing throws.
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);

            var changed = encoded.ToCharArray();
            for (int i = 0; i < changed.Length; i++)
            {
                // Each character is XORed with its own mask; for example, with seed 10 the
                // character at index 2 uses (10 + 14) % 255 = 24.
                changed[i] = (char) (changed[i] ^ ((seed + i * 7) % 255 /*8bit*/));
            }

            return new string(changed);
        }
    #endregion

    #endregion

        /// <summary>
        /// Exposed to page script through the registration in the constructor.
        /// </summary>
        [ComVisible(true)]
        private class ScriptBridge
        {
            private readonly CefAttachmentWebView owner;

            public ScriptBridge(CefAttachmentWebView owner)
            {
                this.owner = owner;
            }


            public void _____xxx_x_x_x__x___x__x(string message)
            {
                // Messages from other placements are dropped silently.
                if (owner.placement != WebViewPlacement.preview &&
                    owner.placement != WebViewPlacement.center) return;

                // The address check and the callback run on the UI thread, so Address is read
                // where the browser control lives.
                Application.Invoke(() =>
                {
                    if (!owner.Address.StartsWith(
                        DecodeString("ÀÞÃÛ·¢²¶ÛÇÀ", "\u0008\u001Bã¢\u009Dîï¿\u0008&Ü¼Ä!\u0095!ô"),
                        StringComparison.Ordinal))
                        return;
                    owner.handleMessage(message);
                }, true);
            }

            /// <summary>
            /// Same transform as the outer DecodeString, so both produce the same output for the
            /// same inputs.
            /// </summary>
            private static string DecodeString(string encoded, string key)
            {
                char seed = (char) (key[0] + key[1] + key[2] + key[3]);

                var changed = encoded.ToCharArray();
                for (int i = 0; i < changed.Length; i++)
                {
                    changed[i] = (char) (changed[i] ^ ((seed + i * 7) % 255 /*8bit*/));
                }

                return new string(changed);
            }
        }

    #region Methods Public

        public void GoBack()
        {
            browser.BackCommand.Execute(null);
        }
        
        public void GoForward()
        {
            browser.ForwardCommand.Execute(null);
        }

        public void ReloadPage()
        {
            browser.ReloadCommand.Execute(null);
        }

        /// <summary>
        /// Releases the hosted browser; no other member here disposes it, so the owner must call
        /// this.
        /// </summary>
        public void DisposeBrowser()
        {
            browser.Dispose();
        }

    #endregion

    #region Properties Public

        /// <summary>
        /// Reads and writes pass straight to the browser, and setting a value navigates it; the
        /// bridge compares this value against its prefix.
        /// </summary>
        public string Address
        {
            get => browser.Address;
            set => browser.Address = value;
        }


    #endregion
    #region Events

    #region Events Public

        /// <summary>
        /// Raised when the browser reports that a load has started.
        /// </summary>
        public event EventHandler<EventArgs> _xx___x____x___x_x_x____;
        /// <summary>
        /// Raised when the browser reports that loading has stopped.
        /// </summary>
        public event EventHandler<EventArgs> _x___x_xxxx__xxx_x_x_xxx;
        

    #endregion

    #endregion
    }
}
