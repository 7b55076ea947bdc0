/*
 * Downloads an image from a URL into a numbered temporary file with a WebClient, showing progress
 * in a bar with a status label below. The finished file is then loaded and drawn scaled to fit,
 * centred on a black background. StartDownload first calls CancelDownload, which clears
 * _thoughtDownloading; the completion handler checks that flag, so a superseded download only
 * hides the progress box. Load failures show a status message and are logged. CancelDownload also
 * disposes the current image and deletes the temporary file, and Dispose runs it.
 * ThoughtSetorGetterPackaging is a separate holder of four values.
 */
using System;
using System.IO;
using System.Net;
using WelreLio.Core;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Groups a temporary path, a download name, an image and a thought path; the constructor
    /// copies its arguments into the public fields without checks.
    /// </summary>
    public class ThoughtSetorGetterPackaging
    {
        public string TempSetPath;
        public string DownloadName;
        public Image Image;
        public string ThoughtPath;

        public ThoughtSetorGetterPackaging(string tempSetPath, string downloadName, Image image,
            string thoughtPath)
        {
            TempSetPath = tempSetPath;
            DownloadName = downloadName;
            Image = image;
            ThoughtPath = thoughtPath;
        }
    }
    
    public class ImageDownloadCanvas : Canvas
    {
        private Image _image;

        /// <summary>
        /// Layout box that contains the contents of the window.
        /// </summary>
        private VBox _layoutBox;

        /// <summary>
        /// Progress bar to use when handling downloads.
        /// </summary>
        private ProgressBar _progressBar;

        private Label _statusLabel;

        /// <summary>
        /// Client used to download current thought.
        /// </summary>
        private WebClient _downloadClient;

        /// <summary>
        /// Path to a temporary path on the local machine to store the downloaded file.
        /// </summary>
        private string _tempDownloadPath;

        /// <summary>
        /// True if a thought is being downloaded.
        /// </summary>
        private bool _thoughtDownloading;

        public ImageDownloadCanvas()
        {
            _layoutBox = new VBox { Spacing = 0 };

            AddChild(_layoutBox);

            _progressBar = new ProgressBar();

            _statusLabel = new Label { Margin = 5 };

            _layoutBox.PackStart(_progressBar);
            _layoutBox.PackStart(_statusLabel);

            // The progress bar and the label stay hidden until a download starts.
            _downloadBoxVisible = false;
        }

        /// <summary>
        /// The layout box holds both the bar and the label, so this property shows or hides them
        /// together.
        /// </summary>
        private bool _downloadBoxVisible {
            get => _layoutBox.Visible;
            set => _layoutBox.Visible = value;
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        protected override void OnBoundsChanged()
        {
            SetChildBounds(_layoutBox, Bounds);
        }

        public void SetResource(string pathUrl)
        {
            // The previous image is disposed before it is replaced; QueueDraw makes OnDraw paint
            // the new one.
            _image?.Dispose();
            _image = GlobalDesktopMain.Instance.LoadImage(pathUrl, -1, -1);

            QueueDraw();
        }

        private static string GetTemporaryFilePath(string extension)
        {
            // The name is a fixed prefix, the current counter, a fixed suffix and the extension;
            // the counter goes up after each call, so later calls in this process get different
            // names.
            string path = GlobalDesktopMain.TempFiles.GetTempFilePath(Decode("ÔÈÙÔ¶¬ý", "±\u0086\u001BS\u0019") +
                string.Format("{0}", _tempFileCounter) +
                Decode("k%>;\u0006\r", "ÙÎ6fáÂº8á·") + extension);
            _tempFileCounter++;
            return path;
        }

        public void StartDownload(string path)
        {
            CancelDownload();
            _progressBar.Fraction = 0;
            _statusLabel.Text = "";
            _downloadBoxVisible = true;

            var webClient = new WebClient();

            string temp = path;

            // ProgressPercentage runs from 0 to 100 and is scaled into the bar's 0–1 range; for
            // example, 45 becomes 0.45.
            webClient.DownloadProgressChanged += (sender, args) => { _progressBar.Fraction = args.ProgressPercentage / 100.0; };

            // The extension runs from the last dot in the whole URL and includes the dot, so
            // ".../pic.png" gives ".png"; with no dot it stays empty.
            int dotIndex = temp.LastIndexOf('.');

            string ext = "";

            if (dotIndex != -1)
            {
                ext = temp.Substring(dotIndex);
            }

            string tempPath = GetTemporaryFilePath(ext);

            webClient.DownloadFileCompleted += (sender, args) =>
                {
                    try
                    {
                        // A false flag means CancelDownload ran after this download began, so the
                        // handler only hides the box and never loads the file.
                        if (_thoughtDownloading == false)
                        {
                            _downloadBoxVisible = false;
                            return;
                        }

                        if (args.Cancelled)
                        {
                            return;
                        }

                        // An exception thrown while loading the finished file goes to the catch
                        // block below.
                        SetResource(tempPath);

                        _downloadBoxVisible = false;
                    }
                    catch (Exception e)
                    {
                        // Only the bar is hidden; the label stays visible to show the message.
                        _progressBar.Visible = false;

                        var exists = File.Exists(tempPath);
                        // A zero-length file is treated as missing and gets the second message; a
                        // non-empty file gets a message built with the exception text.
                        if (exists && new FileInfo(tempPath).Length == 0)
                        {
                            exists = false;
                        }

                        if (exists)
                        {
                            _statusLabel.Text = Localizer.GetText(
                                Decode("·\u008Bsg}8MVDPU%*\u0002:=\u0007\u0003\u001F\u001F2ãéýú", "¡\t>\nçÕVÀâw³"),
                                new string[] { e.Message });
                        }
                        else
                        {
                            _statusLabel.Text = Localizer.GetText(
                                Decode("Fxcwm\u0008kUR.,4\u00031!\u0003\u0004\u0014íçîòÐÁÏÛØ", ""), 0, false);
                        }

                        // The log entry includes the URL and the full exception text.
                        Logger.Error(LogText.Format(Decode("", "ÈÞ}§¦//Í\u00AD¨C\u0087%Ø") + temp +
                                                    Decode("ÛÈ", "á¹¨\u009D\u0004Cº\t³0") + string.Format("{0}", e),
                            Array.Empty<object>()), 116);
                    }
                };

            webClient.DownloadFileAsync(new Uri(temp), tempPath);
            // These fields are set only after the asynchronous download has been started.
            _thoughtDownloading = true;
            _tempDownloadPath = tempPath;
            _downloadClient = webClient;
        }

        public void CancelDownload()
        {
            if (_downloadClient != null)
            {
                _downloadClient.CancelAsync();
                _downloadClient.Dispose();
                // Clearing the flag makes a completion that arrives late hide the box instead of
                // loading the image.
                _thoughtDownloading = false;
                _downloadClient = null;
            }

            _image?.Dispose();
            _image = null;

            // The temporary file is removed even after a successful load, because the image built
            // from it was disposed just above; a failed delete is only logged as a warning.
            if (_tempDownloadPath != null && File.Exists(_tempDownloadPath))
            {
                try
                {
                    File.Delete(_tempDownloadPath);
                }
                catch (Exception)
                {
                    Logger.Warn(LogText.Format(
                        Decode("¦\u0086\u0087\u0099\u0099`+fv\0CKYY7/q*:\u000B\u0002\0\u001E¢àýöùÀ\u008CÇß¬¸ï°´\u0088\u008EÒ",
                            "Email hello(at)support.example please.") +
                        _tempDownloadPath + Decode("", "àèÆ$Ütó"), Array.Empty<object>()), 141);
                }
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirt)
        {
            if (_image != null)
            {
                ctx.Rectangle(Bounds);
                ctx.SetColor(Colors.Black);
                ctx.Fill();

                // With the aspect ratio kept, the scale never goes above 1, so images shrink to
                // fit but are never enlarged. Example: bounds 400×300 and an 800×400 image give
                // factors 0.5 and 0.75, so the scale is 0.5 and the image is drawn 400×200 at (0,
                // 50).
                double scale = GetSpaceToFitImageIntoSize(Bounds.Width, Bounds.Height, true);
                double dstWidth = _image.Width * scale;
                double dstHeight = _image.Height * scale;

                // Align to center.
                double x = (Bounds.Width - dstWidth) / 2;
                double y = (Bounds.Height - dstHeight) / 2;

                ctx.DrawImage(_image, new Rectangle(0, 0, _image.Width, _image.Height), new Rectangle(x, y, dstWidth, dstHeight));
            }
        }

        /// <summary>
        /// Returns the smaller of the width and height ratios; only when keepAspectRatio is true is
        /// the result also limited to 1.
        /// </summary>
        private double GetSpaceToFitImageIntoSize(double width, double height, bool keepAspectRatio)
        {
            double wfactor = width / _image.Width;
            double hfactor = height / _image.Height;

            if (keepAspectRatio)
            {
                return Math.Min(1, Math.Min(wfactor, hfactor));
            }
            else
            {
                return Math.Min(wfactor, hfactor);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Stops any download, disposes the image and deletes the temporary file.
            CancelDownload();
        }

        private static readonly ILogger Logger = LogManager.GetLogger(Decode("Style", "uð\u00A0²6\u0016"));

        /// <summary>
        /// Shared by every instance and starts at 1.
        /// </summary>
        private static int _tempFileCounter = 1;
    }
}
