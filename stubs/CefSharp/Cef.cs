// Stand-in for CefSharp (the Chromium browser engine, not served by any registry): the process-wide entry points the front end calls.
using System.Collections.Generic;
using System.IO;

namespace CefSharp
{
    public static class CefSharpSettings
    {
        public static bool LegacyJavascriptBindingEnabled { get; set; }
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }
        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }

    public abstract class CefSettingsBase
    {
        readonly List<CefCustomScheme> schemes = new List<CefCustomScheme>();

        public string BrowserSubprocessPath { get; set; }
        public string CachePath { get; set; }
        public string LogFile { get; set; }

        public IReadOnlyList<CefCustomScheme> CefCustomSchemes => schemes;

        public void RegisterScheme(CefCustomScheme scheme)
        {
            schemes.Add(scheme);
        }
    }

    public static class Cef
    {
        internal static CefSettingsBase Settings { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static bool Initialize(CefSettingsBase settings)
        {
            if (IsInitialized)
                return false;
            Settings = settings;
            IsInitialized = true;
            return true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
            Settings = null;
        }

        /// <summary>Finds the handler factory registered for the scheme of the url (null if none).</summary>
        internal static ISchemeHandlerFactory FactoryFor(string url)
        {
            if (Settings == null || url == null)
                return null;
            int colon = url.IndexOf(':');
            if (colon <= 0)
                return null;
            string scheme = url.Substring(0, colon);
            foreach (var custom in Settings.CefCustomSchemes)
                if (string.Equals(custom.SchemeName, scheme, System.StringComparison.OrdinalIgnoreCase))
                    return custom.SchemeHandlerFactory;
            return null;
        }
    }

    public enum CefTerminationStatus
    {
    }

    public interface IBrowser { }
    public interface IFrame { }

    public interface IRequest
    {
        string Url { get; }
    }

    public interface IResourceHandler { }

    public interface ISchemeHandlerFactory
    {
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
    }

    public interface IWebBrowser
    {
    }

    public interface IRequestHandler
    {
        bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect);
    }

    /// <summary>A response read from a stream, with its mime type.</summary>
    public class ResourceHandler : IResourceHandler
    {
        public Stream Stream { get; private set; }
        public string MimeType { get; private set; }
        public bool AutoDisposeStream { get; private set; }

        public static ResourceHandler FromStream(Stream stream, string mimeType, bool autoDisposeStream)
        {
            return new ResourceHandler { Stream = stream, MimeType = mimeType, AutoDisposeStream = autoDisposeStream };
        }
    }

    public class LoadingStateChangedEventArgs : System.EventArgs
    {
        public LoadingStateChangedEventArgs(IWebBrowser browser, bool canGoBack, bool canGoForward, bool isLoading)
        {
            Browser = browser;
            CanGoBack = canGoBack;
            CanGoForward = canGoForward;
            IsLoading = isLoading;
        }

        public IWebBrowser Browser { get; }
        public bool CanGoBack { get; }
        public bool CanGoForward { get; }
        public bool IsLoading { get; }
    }

    public class JavascriptBindingOptions { }
}
