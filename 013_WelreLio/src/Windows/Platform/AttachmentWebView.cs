/*
 * Hosts a WebView2 browser inside a WPF ContentControl to implement IAttachmentWebView. The
 * constructor installs the browser, picks its background from the desktop theme and wires
 * navigation and focus events, then starts environment setup without waiting for it. Navigation
 * handlers refresh the cached back and forward flags before raising Navigating or Loaded, and
 * Reload waits for setup first.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

namespace WelreLio.Windows.Platform
{
    using WelreLio.Common;
    using WelreLio.Common.Logging;
    using WelreLio.Desktop;

    internal class AttachmentWebView : ContentControl, IAttachmentWebView
    {
        private readonly WebView2 webView;
        private readonly AttachmentContext context;

        [UmbraPreserve]
        private readonly Action<string> handleMessage;

        private Task initializationTask;

        /// <summary>
        /// Static, so it is shared by every instance and holds the result of the latest GotFocus or
        /// LostFocus from any of them.
        /// </summary>
        public static bool HasFocus { get; private set; }

        private static readonly ILogger Log = LogManager.GetLogger(Decode("", "ëÝN×Í$ÝV"));

        public AttachmentWebView(AttachmentContext attachmentContext, Action<string> messageHandler)
        {
            context = attachmentContext;
            handleMessage = messageHandler;

            webView = new();
            base.Content = webView;

            webView.DefaultBackgroundColor = DesktopHost.IsDarkTheme ? System.Drawing.Color.Black : System.Drawing.Color.White;

            webView.NavigationCompleted += OnNavigationCompleted;
            webView.NavigationStarting += OnNavigationStarting;

            webView.GotFocus += (sender, e) => HasFocus = true;
            webView.LostFocus += (sender, e) => HasFocus = false;
            // A constructor cannot await, so the task is kept and Reload awaits it to make sure
            // the core browser exists.
            initializationTask = InitializeAsync();
        }

        private async Task InitializeAsync()
        {
            string environmentPath = DesktopHost.Paths.
                GetDataDirectory(Decode("lGS494*", "³n\u0003\t\u001CÞ'Ô"));
            Directory.CreateDirectory(environmentPath);
            // A null browser folder lets WebView2 use the installed runtime; the created directory
            // is the user data folder.
            var environment = await CoreWebView2Environment.CreateAsync(null, environmentPath);

            await webView.EnsureCoreWebView2Async(environment);
        }

        private void OnNavigationStarting(object sender,
            CoreWebView2NavigationStartingEventArgs e)
        {
            CanGoForward = webView.CanGoForward;
            CanGoBack = webView.CanGoBack;

            // Subscribers get the WebView2 arguments typed as EventArgs and must cast them to read
            // details.
            Navigating?.Invoke(this, e);
        }

        private static string Decode(string input, string key)
        {
            // Only the first four key characters matter; their sum as a char is the seed. Since %
            // binds tighter than ^, character i is XORed with (seed + 7i) % 255, e.g. seed 100
            // gives 100, 107, 114 for i = 0, 1, 2, and applying it twice restores the input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        private void OnNavigationCompleted(object sender,
            CoreWebView2NavigationCompletedEventArgs e)
        {
            CanGoForward = webView.CanGoForward;
            CanGoBack = webView.CanGoBack;
            Loaded?.Invoke(this, e);
        }

        public void GoBack() => webView.GoBack();

        public void GoForward() => webView.GoForward();

        public async void Reload()
        {
            await initializationTask;
            webView.Reload();
        }

        public void Close() => webView.Dispose();

        public string Url
        {
            get => webView.Source?.ToString();
            // new Uri throws for null or relative strings, so callers must pass an absolute URI.
            set => webView.Source = new(value);
        }

        public bool CanGoBack { get; private set; }

        public bool CanGoForward { get; private set; }

        public event EventHandler<EventArgs> Navigating;
        public event EventHandler<EventArgs> Loaded;
    }
}
