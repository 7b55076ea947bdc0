/*
 * Hosts a WebView2 browser as the content of a WPF ContentControl. The browser's core is
 * initialized in the background with a user data folder that is created first. Navigation start
 * and completion both refresh back/forward availability and raise this control's own events. A
 * static property records whether any instance's browser currently has keyboard focus.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using WelreLio.___xxxxx___x____x_______;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;

namespace WelreLio._xx_x__xx__xx_x_x___x._x_x__xxx_xx___x_______x;

internal class _xxx_xx____x__xxxxx__xx : ContentControl, IAttachmentWebView
{
    /// <summary>
    /// This is the only browser instance; every navigation, reload and dispose call goes through
    /// it.
    /// </summary>
    private WebView2 _webView;

    private static readonly ILogger
        Logger = _x_x_xxxx_x__xxxxx____x_.GetLogger(DecodeString("§\u0092gKbvwK\u0002dS/, !.J*\u0002\t®ÆúáýÀÂÜÝÑ²\u009A±¹´\u0080\u0095\u0080", "êé\u0017\u0008§qa"));

    private readonly ___xxx__xx_xx____xx____x _owner;
    [UmbraPreserve] private readonly Action<string> handleMessage;

    /// <summary>
    /// The flag is static, so every instance writes the same value and the last focus change from
    /// any instance wins.
    /// </summary>
    public static bool __x_x___x_x_____xx__xx_
    {
        get;
        private set;
    }

    private Task _initializationTask;

    /// <summary>
    /// Events are attached before initialization starts, so the control also sees the first
    /// navigation after the core is ready.
    /// </summary>
    public _xxx_xx____x__xxxxx__xx(___xxx__xx_xx____xx____x owner, Action<string> messageHandler)
    {
        _owner = owner;
        handleMessage = messageHandler;
        _webView = new WebView2();
        Content = _webView;
        _webView.DefaultBackgroundColor = _xx__xx__x_x_xxx_xx_x_x_._x_xxxxxx____x_x__xx
            ? System.Drawing.Color.Black
            : System.Drawing.Color.White;

        _webView.NavigationCompleted += OnNavigationCompleted;
        _webView.NavigationStarting += OnNavigationStarting;
        _webView.GotFocus += (sender, args) =>
            __x_x___x_x_____xx__xx_ = true;
        _webView.LostFocus += (sender, args) =>
            __x_x___x_x_____xx__xx_ = false;

        // Initialization is started but not awaited, because constructors cannot await. The task
        // is kept so that reload can wait for it.
        _initializationTask = InitializeAsync();
    }

    private async Task InitializeAsync()
    {
        // CreateAsync uses this path as the user data folder, and the folder is created first so
        // that the path exists.
        var jsFilesPath = _xx__xx__x_x_xxx_xx_x_x_.__xxx___x__xx_x___x_x_x._xxx__xxxxx_xx_xxx____x_(DecodeString("", "^Íd?çÐ¤¶\u0085ÍDãª"));
        Directory.CreateDirectory(jsFilesPath);
        var environment =
            await CoreWebView2Environment.CreateAsync(null, jsFilesPath);
        await _webView.EnsureCoreWebView2Async(environment);
    }


    /// <summary>
    /// Availability is captured when navigation starts and again when it completes, so the
    /// properties follow the history during a navigation as well as after it.
    /// </summary>
    private void OnNavigationStarting(object sender,
        CoreWebView2NavigationStartingEventArgs e)
    {
        _xxx___x_x___xxxx__xx_x_ = _webView.CanGoBack;
        __xx__x_xx__xx_xx_x_x_ = _webView.CanGoForward;
        ______xxxx_xxxx_x_x__x_?.Invoke(this, e);
    }

    private void OnNavigationCompleted(object sender,
        CoreWebView2NavigationCompletedEventArgs e)
    {
        _xxx___x_x___xxxx__xx_x_ = _webView.CanGoBack;
        __xx__x_xx__xx_xx_x_x_ = _webView.CanGoForward;
        Loaded?.Invoke(this, e);
    }

    public void __x______xxxx__x_xx____() => _webView.GoBack();
    public void _xxx_____x___xxxxx___x() => _webView.GoForward();

    private static string DecodeString(string encoded, string keyText)
    {
        char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
        char[] chars = encoded.ToCharArray();

        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        }

        return new string(chars);
    }

    /// <summary>
    /// Awaiting the stored task keeps a reload from reaching the browser before its core exists.
    /// </summary>
    public async void _x_x_xxx_xx___x___xx__()
    {
        await _initializationTask;
        _webView.Reload();
    }

    public void _xxxx________x___x__x_x() => _webView.Dispose();

    public string _xx_x_x____x_xx__x_xxx__
    {
        get => _webView.Source?.ToString();
        // new Uri throws on null or a relative string, so callers must pass an absolute address.
        set => _webView.Source = new Uri(value);
    }

    public bool _xxx___x_x___xxxx__xx_x_
    {
        get;
        private set;
    }

    public bool __xx__x_xx__xx_xx_x_x_
    {
        get;
        private set;
    }

    /// <summary>
    /// Raised from the navigation-starting handler with that handler's event args; Loaded is raised
    /// on completion instead.
    /// </summary>
    public event EventHandler<EventArgs> ______xxxx_xxxx_x_x__x_;
    public event EventHandler<EventArgs> Loaded;
}
