// Stand-in for CefSharp.Wpf (the Chromium browser engine's WPF control): keeps the address, the history and the
// registered objects, asks the request handler before each navigation and renders nothing.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

namespace CefSharp.Wpf
{
    public class BrowserSettings
    {
        public uint BackgroundColor { get; set; }
        public int WindowlessFrameRate { get; set; }
    }

    public interface IWpfKeyboardHandler { }

    public class CefSettings : CefSettingsBase { }

    public class ChromiumWebBrowser : Control, IWebBrowser, IDisposable
    {
        sealed class Navigation : IRequest
        {
            public string Url { get; set; }
        }

        sealed class BrowserCommand : ICommand
        {
            readonly Action execute;
            readonly Func<bool> canExecute;

            public BrowserCommand(Action execute, Func<bool> canExecute)
            {
                this.execute = execute;
                this.canExecute = canExecute;
            }

            public event EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) => canExecute();
            public void Execute(object parameter) { if (canExecute()) execute(); }
        }

        readonly List<string> history = new List<string>();
        int current = -1;
        string address;

        public ChromiumWebBrowser()
        {
            BackCommand = new BrowserCommand(() => Show(current - 1), () => current > 0);
            ForwardCommand = new BrowserCommand(() => Show(current + 1), () => current < history.Count - 1);
            ReloadCommand = new BrowserCommand(() => Show(current), () => current >= 0);
        }

        public BrowserSettings BrowserSettings { get; } = new BrowserSettings();
        public IWpfKeyboardHandler WpfKeyboardHandler { get; set; }
        public IRequestHandler RequestHandler { get; set; }
        public Dictionary<string, object> JavascriptObjects { get; } = new Dictionary<string, object>();
        public ICommand BackCommand { get; }
        public ICommand ForwardCommand { get; }
        public ICommand ReloadCommand { get; }
        public bool IsDisposed { get; private set; }
        public bool IsLoading { get; private set; }

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public string Address
        {
            get => address;
            set
            {
                if (RequestHandler != null && RequestHandler.OnBeforeBrowse(this, null, null, new Navigation { Url = value }, false, false))
                    return;
                history.RemoveRange(current + 1, history.Count - current - 1);
                history.Add(value);
                Show(history.Count - 1);
            }
        }

        void Show(int index)
        {
            current = index;
            address = history[index];
            IsLoading = true;
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(this, current > 0, current < history.Count - 1, true));
            Cef.FactoryFor(address)?.Create(null, null, address.Substring(0, address.IndexOf(':')), new Navigation { Url = address });
            IsLoading = false;
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(this, current > 0, current < history.Count - 1, false));
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}

namespace CefSharp.Wpf.Experimental
{
    public class WpfImeKeyboardHandler : IWpfKeyboardHandler
    {
        public WpfImeKeyboardHandler(ChromiumWebBrowser owner)
        {
            Owner = owner;
        }

        public ChromiumWebBrowser Owner { get; }
    }
}

namespace CefSharp
{
    using CefSharp.Wpf;

    /// <summary>Editing commands and object binding of a browser (no page here, so editing has nothing to act on).</summary>
    public static class WebBrowserExtensions
    {
        public static void RegisterJsObject(this ChromiumWebBrowser browser, string name, object objectToBind, JavascriptBindingOptions options = null)
        {
            browser.JavascriptObjects[name] = objectToBind;
        }

        public static void Paste(this ChromiumWebBrowser browser) { }
        public static void Copy(this ChromiumWebBrowser browser) { }
        public static void Cut(this ChromiumWebBrowser browser) { }
        public static void SelectAll(this ChromiumWebBrowser browser) { }
    }
}
