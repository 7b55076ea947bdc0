/*
 * Holds attachment records and provides a canvas that downloads an image from a URL to a temporary
 * file, shows download progress over itself, and then draws the image centered and shrunk to fit.
 * Download first calls Cancel, which stops the tracked client, drops the current image and deletes
 * the previous temporary file, so a view tracks one download and one temporary file at a time. The
 * completion handler loads the file through LoadImage, and OnDraw sizes the loaded image through
 * GetScale. Decode turns the embedded strings into text before they are used.
 */
using System;
using System.IO;
using System.Net;
using Xwt;
using Xwt.Drawing;
using Localization = WelreLio._x__x__xx_______xxxxx__x.Translator;

namespace WelreLio.__x_x__xxx_x_______xxx_ {
  /// <summary>
  /// Plain data record; the constructor copies its four arguments into the public fields without
  /// checking them.
  /// </summary>
  public class AttachmentItem {
    public string Id;
    public string Title;

    public Image Icon;
    public string Location;

    public AttachmentItem(string id, string title,
      Image icon, string location)
    {
      Id = id;
      Title = title;
      Icon = icon;
      Location = location;
    }
  }

  public class WebImageView : Canvas {
    private Image image;
    /// <summary>
    /// Overlay holding the progress bar and status label; OnBoundsChanged stretches it over the
    /// whole canvas.
    /// </summary>
    private VBox progressBox;
    private ProgressBar progressBar;
    private Label statusLabel;
    /// <summary>
    /// These three fields are set when a download starts; Cancel uses them to stop the client and
    /// delete the file, and clears isDownloading.
    /// </summary>
    private WebClient webClient;
    private string tempFilePath;
    private bool isDownloading;

    public WebImageView() {
      progressBox = new VBox() {
        Spacing = 0
      };
      AddChild(progressBox);

      progressBar = new ProgressBar();
      statusLabel = new Label() {
        Margin = 5
      };
      progressBox.PackStart(progressBar);
      progressBox.PackStart(statusLabel);

      ProgressVisible = false;
    }

    private bool ProgressVisible {
      get => progressBox.Visible;
      set => progressBox.Visible = value;
    }

    protected override void OnBoundsChanged() {
      SetChildBounds(progressBox, Bounds);
    }

    public void LoadImage(string path) {
      // The previous image is disposed before it is replaced.
      image?.Dispose();
      image = _x_x__x_xx_xx_xx__xx._xxxxxxx_x______xxxxxxxx.___x_xxx_x__x_____xx__x_(path, -1, -1);
      QueueDraw();
    }

    /// <summary>
    /// Shared by all instances and incremented on every call, so successive temporary names in the
    /// process get different numbers.
    /// </summary>
    private static int tempFileCounter = 1;
    private static string CreateTempFilePath(string extension) {
      var x = _x_x__x_xx_xx_xx__xx.__x___xxx______xxx__xxx_._x_x_x_x_x___xx_x____xx(
        Decode("ukxsWO\u001C", "Ý\u009CUC\u0087ÅÃé")
        + string.Format("{0}", tempFileCounter)
        + Decode("â4B", "\u0015\u000FðUÃë£¾ë(Ày\u0088¹©R")
        + extension);
      tempFileCounter++;
      return x;
    }

    public void Download(string url) {
      Cancel();
      progressBar.Fraction = 0;
      statusLabel.Text = "";
      ProgressVisible = true;

      // The extension is everything from the last '.' in the URL, dot included: ".../photo.png"
      // gives ".png"; a URL with no dot gives an empty extension.
      var dotIndex = url.LastIndexOf('.');
      var extension = "";
      if (dotIndex != -1) {
        extension = url.Substring(dotIndex);
      }
      var tempPath = CreateTempFilePath(extension);
      var client = new WebClient();
      client.DownloadProgressChanged += (sender, e) => {
        // ProgressPercentage runs from 0 to 100, so 45 becomes a fraction of 0.45.
        progressBar.Fraction = e.ProgressPercentage / 100.0;
      };
      client.DownloadFileCompleted += (sender, e) => {
        try {
          // Cancel clears isDownloading, so a completion arriving after Cancel only hides the
          // overlay.
          if (!isDownloading) {
            ProgressVisible = false;
            return;
          }
          if (e.Cancelled) {
            return;
          }
          LoadImage(tempPath);
          ProgressVisible = false;
        }
        catch (Exception ex) {
          // Reached when loading the downloaded file throws. A missing or zero-length file picks
          // the second message; any other file picks the first, which is given the exception
          // message.
          progressBar.Visible = false;
          var fileExists = File.Exists(tempPath);
          if (fileExists && new FileInfo(tempPath).Length == 0) {
            fileExists = false;
          }
          if (fileExists) {
            statusLabel.Text = Localization.GetText(Decode("the¦l³R¾íµª¯¯LØÌï\u0013«¹\u001F±«ö}\t\u0018\u0014xaàà<¬è¾\u001F)âÉÃ2", "¾Ü\u008Cì½Ì<áøÿ"), ex.Message);
          }
          else {
            statusLabel.Text = Localization.GetText(Decode("¨®Ú¶\u0084³<øñ¼\u0093íãÙ±þèì\u0013ýé¹Ü\u0012Ù¬ ÷ô¿D°ï\u008D&Èï×Ê<:×£F(Ð", "\u00ADÎÂÑ\u0086×¬?"), 0, false);
          }
          Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
              string.Concat(
                Decode("ðÄ\u00A0¯¡¬¶\u0089\u0083Ô\u008Ckc}}?JBU_+'7w:\n\u001B\u001D\u0016îéëóù\u0084Æ×Ý©¦î³µ\u008F\u008FÑ", "ø\u00A0g´BLÀ:\u0019´\u000Cî"),
                url,
                Decode("¤\u0085", "hüë:8ÍE\u0084\u0007¼\u0089õ´)&ì\u007FA\u0001Q¹.2\u000B¿DÆ¡öOÛ3"),
                string.Format("{0}", ex)),
              Array.Empty<object>()), 106);
        }
      };
      client.DownloadFileAsync(new Uri(url), tempPath);
      // These fields are set only after DownloadFileAsync has been called.
      isDownloading = true;
      tempFilePath = tempPath;
      webClient = client;
    }

    /// <summary>
    /// The seed is the sum of the first four key characters, cast to char. Character i is XORed
    /// with (seed + 7i) mod 255, because % binds tighter than ^. For a seed of 10, character 2 is
    /// XORed with 24.
    /// </summary>
    private static string Decode(string text, string key)
    {
      var seed = (char) (
        key[0] +
        key[1] +
        key[2] +
        key[3]
      );
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
        chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }

    public void Cancel() {
      if (webClient != null) {
        // The client is cancelled, then disposed, and its reference dropped, so a second Cancel
        // skips this block.
        webClient.CancelAsync();
        webClient.Dispose();
        isDownloading = false;
        webClient = null;
      }
      image?.Dispose();
      image = null;
      if (tempFilePath != null && File.Exists(tempFilePath)) {
        // A failed delete is logged and swallowed, so Cancel does not throw for it.
        try {
          File.Delete(tempFilePath);
        }
        catch (Exception) {
          Log.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("ü\u00A0¡£³¹Ä\u009F\u009DÙemcsiA\u000B@\\-(:0|\n\u0007\u0010\u001F\u001A¦ùñöÒ\u0089ÖÞÒ\u00A0ì", "\u0091\u000F¬ms") + tempFilePath + Decode("5\u0002oY[[e;:6\rH\r\u0013]àîþüÔÂÊ\u0095Ó\u00ADê£½¬\u0092\u008C\u0086\u008F-", "Ù·GBì9$\u0001ó"), System.Array.Empty<object>()), 141);
        }
      }
    }

    protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
      if (image != null) {
        ctx.Rectangle(Bounds);
        ctx.SetColor(Colors.Black);
        ctx.Fill();
        // Example: an 800x400 image in 400x300 bounds gives factors 0.5 and 0.75, so scale 0.5 and
        // a 400x200 area at (0, 50). A 200x100 image keeps scale 1 and sits at (100, 100).
        var scale = GetScale(
          Bounds.Width,
          Bounds.Height,
          true);
        var drawWidth = image.Width * scale;
        var drawHeight = image.Height * scale;
        var drawX = (Bounds.Width - drawWidth) / 2;
        var drawY = (Bounds.Height - drawHeight) / 2;
        ctx.DrawImage(image,
          new Rectangle(0, 0, image.Width, image.Height),
          new Rectangle(
            drawX,
            drawY,
            drawWidth,
            drawHeight));
      }
    }
    
    /// <summary>
    /// Takes the smaller of the two fit ratios so the whole image stays visible; noUpscale caps the
    /// result at 1. It reads image, so image must be non-null.
    /// </summary>
    private double GetScale(double width, double height,
      bool noUpscale) {
      var wScaleFactor = width / image.Width;
      var hScaleFactor = height / image.Height;
      return noUpscale ? Math.Min(1, Math.Min(wScaleFactor, hScaleFactor)) : Math.Min(wScaleFactor, hScaleFactor);
    }

    protected override void Dispose(bool disposing) {
      base.Dispose(disposing);
      // Cancel runs after the base disposal, so disposing the view also stops its download and
      // deletes its temporary file.
      Cancel();
    }

    private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Log = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(Decode("", ""));
  }
}
