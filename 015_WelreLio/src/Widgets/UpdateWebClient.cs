/*
 * Downloads a file from a URI into a numbered temporary path, showing a progress bar while it
 * runs, then loads the result as an image and draws it centred on a black fill. DownloadFile
 * cancels any earlier download, starts a WebClient and hooks local handlers that update the bar
 * and, on completion, hand the file to SetDownloadFile. CancelDownload stops the client, drops the
 * image and deletes the temporary file. The client, the active flag and the temporary path are
 * shared between these methods and the completion handler.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using Xwt;
using Drawing = Xwt.Drawing;
using WelreLio.Core.Logger;
using WelreLio.Localizations;
using WelreLio.Sys;
using WelreLio.ViewComponent;

namespace WelreLio.Widgets;

public class UpdateWebClient : Canvas
{
    /// <summary>
    /// Image currently drawn, owned by this widget: SetDownloadFile disposes the old one before
    /// replacing it, and CancelDownload clears it.
    /// </summary>
    private Drawing.Image? _background;
    private readonly VBox _downloadBar;
    private readonly ProgressBar _progressBar;
    private readonly Label _errorLabel;
    private WebClient? _webClient;
    private string? _processfileName;
    /// <summary>
    /// The completion handler reads this flag to tell a cancelled download from a finished one.
    /// </summary>
    private bool _isDownloadActive;

    private static readonly ILogger Logger = LoggerManager.GetLogger(Unscramble("U`jToEB\\\u0017\u0004\"=>(\u000C\u001A_1\u0012çêñÍËÌÇÒÌ", "W}\u001B\u0011\u000Cjþ3äØLxª"));
    /// <summary>
    /// Static, so every instance shares the counter and each download gets a distinct temporary
    /// name.
    /// </summary>
    private static int _downloadCount = 1;

    public UpdateWebClient()
    {
        _downloadBar = new VBox {Spacing = 0};
        AddChild(_downloadBar);

        _progressBar = new ProgressBar();
        _errorLabel = new ClickableLabel {Margin = 5};

        _downloadBar.PackStart(_progressBar);
        _downloadBar.PackStart(_errorLabel);

        IsDownloading = false;
    }

    /// <summary>
    /// Each character is XORed with (seed + 7 × position) % 255, where seed is the sum of the key's
    /// first four characters; with seed 100, position 3 uses 121.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        var seed = (char) (key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// The download bar's visibility doubles as the downloading state.
    /// </summary>
    private bool IsDownloading
    {
        get => _downloadBar.Visible;
        set => _downloadBar.Visible = value;
    }

    protected override void OnBoundsChanged() => Dock.DockWidgetInBounds(this, _downloadBar, Bounds);

    public void SetDownloadFile(string fileName)
    {
        _background?.Dispose();
        _background = ImageLoader.LoadImage(fileName, -1, -1);
        QueueDraw();
    }

    /// <summary>
    /// The counter is used and then incremented, so the first call embeds 1 and the next embeds 2.
    /// </summary>
    private static string GetDownloadPath(string fileExt)
    {
        var path = AppPaths.GetTempFilePath(string.Concat(
            Unscramble("ÚÊÛÒ°®ÿ", "îD\u0088ìKç_k"),
            $"{_downloadCount}",
            Unscramble("\u000BE^[&-", ""),
            fileExt));

        _downloadCount++;
        return path;
    }

    public void DownloadFile(string fileName)
    {
        void OnWebClientProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            _progressBar.Fraction = e.ProgressPercentage / 100.0;
        }

        // Cancelling first keeps one client at a time and deletes the previous temporary file.
        CancelDownload();

        _progressBar.Fraction = 0;
        _errorLabel.Text = "";

        IsDownloading = true;
        var webClient = new WebClient();
        webClient.DownloadProgressChanged += OnWebClientProgressChanged;

        // The extension keeps its dot, so "pic.png" gives ".png"; a name without a dot gives an
        // empty extension.
        var extPos = fileName.LastIndexOf('.');
        var fileExt = "";
        if (extPos != -1)
        {
            fileExt = fileName[extPos..];
        }

        // Computed before the handler is declared so the closure captures this download's own
        // path.
        var downloadPath = GetDownloadPath(fileExt);

        void OnWebClientDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // After a cancel, the bar is hidden and nothing is loaded.
                if (!_isDownloadActive)
                {
                    IsDownloading = false;
                    return;
                }

                if (!e.Cancelled)
                {
                    SetDownloadFile(downloadPath);
                    IsDownloading = false;
                }
            }
            catch (Exception exc)
            {
                // Hides only the bar, so the error label stays visible.
                _progressBar.Visible = false;

                var exists = File.Exists(downloadPath);
                // An empty file is treated as missing, which selects the second message.
                if (exists && new FileInfo(downloadPath).Length == 0)
                {
                    exists = false;
                }

                if (exists)
                {
                    _errorLabel.Text = LocalizedString.KEY(Unscramble("éÁÈ®ºá\u0086¯\u008B\u0089\u009E\u009ClD`wyMEUt%#'4", "\u007F=d\u008BJî/ÛÛ"), new[] {exc.Message});
                }
                else
                {
                    _errorLabel.Text = LocalizedString.KEY(Unscramble("oCJP4c\u0012:\u000B\u0005\u0015\u0013*êÈüíÏÄÀ×Ù\u0089®¶°\u0081", "PmÀ«\"\u0093býW"), 0, false);
                }

                Logger.Exception(LogMessage.Format(string.Concat(
                    Unscramble("4\0\u001CãýàòÍÇ\u0090ÀÖ¬\u00A0¶ú\u008D\u0087\u008E\u0092\u0094kk3~N_AZR%/7=@\n\u000B\u0011\u0015âª÷ñóÃ\u008D", "W¬\u001FNBÍ«\u0015«é"),
                    fileName,
                    Unscramble("´µ", "Wf*¦L\u009F\u0010©Ë\u000C"),
                    $"{exc}")));
            }
        }

        webClient.DownloadFileCompleted += OnWebClientDownloadFileCompleted;
        webClient.DownloadFileAsync(new Uri(fileName), downloadPath);

        // These are set after the download starts, and CancelDownload relies on them to stop it
        // and delete its file.
        _isDownloadActive = true;
        _processfileName = downloadPath;
        _webClient = webClient;
    }

    public void CancelDownload()
    {
        if (_webClient != null)
        {
            // Clearing the flag makes a late completion only hide the bar.
            _webClient.CancelAsync();
            _webClient.Dispose();
            _isDownloadActive = false;
            _webClient = null;
        }

        _background?.Dispose();
        _background = null;

        // A failed delete is only logged as a warning, so cancelling never throws for it.
        if (_processfileName != null && File.Exists(_processfileName))
        {
            try
            {
                File.Delete(_processfileName);
            }
            catch (Exception)
            {
                Logger.Warn(LogMessage.Format(Unscramble("", "") + _processfileName + Unscramble("½ºçÁÃÓ\u009D³¢¾µÀ\u0085\u008BÕ\u0098agwmEC\u000EZRc84++\u0007\u001F\0U", "9Ö\u008DõP\u0081")));
            }
        }
    }

    protected override void OnDraw(Drawing.Context ctx, Rectangle dirtyRect)
    {
        if (_background == null)
        {
            return;
        }

        ctx.Rectangle(Bounds);
        ctx.SetColor(Drawing.Colors.Black);
        ctx.Fill();

        // For bounds 400×300 and an 800×400 image, the scale is min(1, 0.5, 0.75) = 0.5, giving
        // 400×200 at left 0, top 50.
        var scale = GetScale(Bounds.Width, Bounds.Height);

        var width = _background.Width * scale;
        var height = _background.Height * scale;

        var left = (Bounds.Width - width) / (double) 2;
        var top = (Bounds.Height - height) / (double) 2;

        var fromBounds = new Rectangle(0, 0, _background.Width, _background.Height);
        var toBounds = new Rectangle(left, top, width, height);

        ctx.DrawImage(_background, fromBounds, toBounds);
    }

    /// <summary>
    /// Requires _background to be non-null; with onlyShrink the result never exceeds 1, so small
    /// images are not enlarged.
    /// </summary>
    private double GetScale(double width, double height, bool onlyShrink = true)
    {
        var widthScale = width / _background!.Width;
        var heightScale = height / _background.Height;

        if (onlyShrink)
        {
            return Math.Min(1.0, Math.Min(widthScale, heightScale));
        }

        return Math.Min(widthScale, heightScale);
    }

    protected override void Dispose(bool disposing)
    {
        // Cancelling here also stops the client and deletes the temporary file.
        base.Dispose(disposing);
        CancelDownload();
    }
}
