using System;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CefSharp;
using CefSharp.Wpf;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using Xwt;
using ApplicationCommands = System.Windows.Input.ApplicationCommands;
using CanExecuteRoutedEventArgs = System.Windows.Input.CanExecuteRoutedEventArgs;
using CanExecuteRoutedEventHandler = System.Windows.Input.CanExecuteRoutedEventHandler;
using ExecutedRoutedEventArgs = System.Windows.Input.ExecutedRoutedEventArgs;
using ExecutedRoutedEventHandler = System.Windows.Input.ExecutedRoutedEventHandler;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;

namespace WelreLio._x_x_xxxxxxxx_x_xx_xx___._xx_xx_xx___xx____xxx__
{
    internal class CefAttachmentWebView : ContentControl, IAttachmentWebView
    {
        private static readonly ILogger Logger = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("ïª¬\u0092¥¿\u008C\u0082Ý\u00ADkgtxiV\u0002rJ1f\u000E\")\u0005\u0008\u001A\u0014åéúÂùÁüØÝÈ", "\u007FL\u0093\\yõñ"));
        private readonly ChromiumWebBrowser browser;
        private readonly _xxx__x___xx__xx_xxx_xxx mode;

        [WelreLio._xxx______xxxxx_xx__xxx_.UmbraPreserveAttribute]
        private readonly Action<string> handleMessage;

        public CefAttachmentWebView(_xxx__x___xx__xx_xxx_xxx mode,
            Action<string> messageHandler)
        {
            this.mode = mode;
            handleMessage = messageHandler;
            browser = new ChromiumWebBrowser();
            browser.BrowserSettings.BackgroundColor = (uint) System.Drawing.Color.White.ToArgb();
            browser.BrowserSettings.WindowlessFrameRate = 60;
            browser.WpfKeyboardHandler = new CefSharp.Wpf.Experimental.WpfImeKeyboardHandler(browser);
            _x__xxx_x_xxxxx_xxx___ requestHandler = new _x__xxx_x_xxxxx_xxx___();
            requestHandler._x___xxxx_xxxx__x______ += OnRenderProcessTerminated;
            browser.RequestHandler = requestHandler;
            ScriptBridge bridge = new ScriptBridge(this);
            browser.RegisterJsObject(DecodeString("ÏÉÌÚ´£µ·", "²à\u008E\u0088\u0086\u00ADk@-Õ¤\\~"), bridge, null);

            Content = browser;

            browser.LoadingStateChanged += OnLoadingStateChanged;
            browser.PreviewMouseRightButtonDown += OnPreviewMouseRightButton;
            browser.PreviewMouseRightButtonUp += OnPreviewMouseRightButton;

            CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, (sender, args) => { browser.Paste(); },
                (sender, args) => { args.CanExecute = true; }));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, (sender, args) => { browser.Copy(); },
                (sender, args) => { args.CanExecute = true; }));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, (sender, args) => { browser.Cut(); },
                (sender, args) => { args.CanExecute = true; }));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll, (sender, args) => { browser.SelectAll(); },
                (sender, args) => { args.CanExecute = true; }));
        }

        private void OnRenderProcessTerminated(object sender,
            CefTerminationStatus status)
        {
            Logger.__x_xxxx__xxx___x__x____(
                __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                    DecodeString("juq\u001De\u001E64\u0005\r\u001DV-öäñüÓÔ\u008EáÙ±§¸¶¾\u0092\u0088\u0090Á#Kel~EEY^,=#\0;\u0007:\u001A\u001Fö¨¢»½", "") +
                    string.Format("{0}", status)), 90);
        }

        private void OnPreviewMouseRightButton(object sender,
            MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void OnLoadingStateChanged(object sender,
            LoadingStateChangedEventArgs e)
        {
            _x_xxxxx_xxxx__xxx___x__ = e.CanGoBack;
            _xxxxxx_______x__xxxx_xx = e.CanGoForward;
            if (e.IsLoading)
            {
                ____xx__x_x__x_xxx__x?.Invoke(this, e);
            }
            else
            {
                __x__xxx_____x__xxx__x?.Invoke(this, e);
            }
        }

        public string ____x_xx_x___x__x_x_x__x
        {
            get => browser.Address;

            set => browser.Address = value;
        }

        public bool
            _x_xxxxx_xxxx__xxx___x__ { get; private set; }

        public bool _xxxxxx_______x__xxxx_xx { get; private set; }

        public void _xxx__x___xx_x___xx__xxx()
        {
            browser.BackCommand.Execute(null);
        }

        public void _xxx__xx___x_x___x_____()
        {
            browser.ForwardCommand.Execute(null);
        }

        public void _xx__xxx_____xx_x_xxxx()
        {
            browser.ReloadCommand.Execute(null);
        }


        public event EventHandler<EventArgs> ____xx__x_x__x_xxx__x;

        public event EventHandler<EventArgs> __x__xxx_____x__xxx__x;

        public void _xxxx_xx_xxxxx_xx_xxxx_x()
        {
            browser.Dispose();
        }

        private static string DecodeString(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        [ComVisible(true)]
        private class ScriptBridge
        {
            private readonly CefAttachmentWebView owner;

            public ScriptBridge(
                CefAttachmentWebView owner)
            {
                this.owner = owner;
            }

            public void ____xx_xx__xxx_xxx_x____(string message)
            {
                if (owner.mode !=
                    _xxx__x___xx__xx_xxx_xxx.OnlyViewUser &&
                    owner.mode !=
                    _xxx__x___xx__xx_xxx_xxx.ViewUserAndAttachmentEditor)
                {
                    return;
                }

                Xwt.Application.Invoke(() =>
                {
                    if (owner.____x_xx_x___x__x_x_x__x
                        .StartsWith(Xlat.EnBrowserHelper, StringComparison.Ordinal))
                    {
                        owner.handleMessage(message);
                    }
                }, true);
            }
        }
    }
}
