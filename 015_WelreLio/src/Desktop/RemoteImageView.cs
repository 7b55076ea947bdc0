/*
 * Downloads an image from a URL into a numbered temporary file, then draws it centred and scaled
 * down to fit on a black background. While the download runs, a box with a progress bar and status
 * label covers the view. The completion handler loads the file and hides the box, or, if loading
 * throws, shows an error text and logs it. CancelDownload, called before each new download and on
 * disposal, stops the running client, releases the current image and deletes the last temporary
 * file. The fields _downloader, _downloadedFile and downloadActive carry this state between
 * ShowImageFromUrl, the handler and CancelDownload.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using WelreLio.Common;
using WelreLio.Desktop.Controls;
using WelreLio.Infrastructure.Logging;
using static WelreLio.Platform;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class RemoteImageView : Canvas
    {
        static readonly ILogger logger = WelreLioLogger.CreateLogger(Decrypt("°\u0083\u0097»sifx3`NAR4(>{\u0015\u000E\u000B\u0016\u001D)ïèãþÐ", "Fæ\u0017\u00A0x¾[à"));

        Image image;
        VBox _progressBox;
        ProgressBar _progressBar;
        Label _statusLabel;

        WebClient _downloader;

        string _downloadedFile;

        /// <summary>
        /// Cleared by CancelDownload, so a completion arriving after cancellation only hides the
        /// progress box.
        /// </summary>
        bool downloadActive;

        public RemoteImageView()
        {
            _progressBox = new VBox()
            {
                Spacing = 0
            };
            AddChild(_progressBox);

            _progressBar = new ProgressBar();

            _statusLabel = new StyledLabel()
            {
                Margin = 5
            };

            _progressBox.PackStart(_progressBar);
            _progressBox.PackStart(_statusLabel);

            contentVisible = false;
        }

        /// <summary>
        /// Despite its name it shows or hides the progress box; the constructor starts it hidden.
        /// </summary>
        bool contentVisible
        {
            get => _progressBox.Visible;
            set => _progressBox.Visible = value;
        }

        static string Decrypt(string input, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            // Each character is XORed with (seed + 7·i) mod 255, the seed being the sum of the
            // first four key characters.
            return new string(input.ToCharArray().Select((c, i) => (char)(c ^ (seed + i * 7) % 255)).ToArray());
        }

        protected override void OnBoundsChanged()
        {
            LayoutHelper.SetChildBounds(this, _progressBox, Bounds);
        }

        public void LoadImage(string filePath)
        {
            // The previous image is disposed before the new one is loaded, and QueueDraw then
            // repaints the view.
            image?.Dispose();
            image = ImageLoader.Load(filePath, -1, -1);

            QueueDraw();
        }


        /// <summary>
        /// Shared by all instances and incremented after each name is built, so successive
        /// downloads in one process get different temporary file names.
        /// </summary>
        static int downloadedFilesCount = 1;

        static string MakeFilePath(string extension)
        {
            var filePath = AppFolders.GetTempFilePath(Decrypt("*:\u000B\u0002\0\u001E¯", "[7C\u0082\u001E") + $"{downloadedFilesCount}" + Decrypt("\u0014(%.18", "çû\u0089ÌÓS\u0094Öøa\u0082èÚÍÊ") + extension);
            downloadedFilesCount++;
            return filePath;
        }

        public void ShowImageFromUrl(string url)
        {
            // Cancels any earlier download and deletes its file before starting, so only one
            // client is tracked at a time.
            CancelDownload();

            _progressBar.Fraction = 0;

            _statusLabel.Text = "";
            contentVisible = true;

            var downloader = new WebClient();
            downloader.DownloadProgressChanged += (sender, args) =>
            {
                // Maps the 0 to 100 percentage to the bar's 0 to 1 fraction; 45 percent gives
                // 0.45.
                _progressBar.Fraction = args.ProgressPercentage / 100.0;
            };

            var lastDot = url.LastIndexOf('.');
            var imageExtension = "";
            // Takes an extension only when the last dot comes after the last slash: a URL ending
            // in /photos/cat.jpg yields .jpg, while one whose only dot is in the host name yields
            // none.
            if (lastDot != -1 && lastDot > url.LastIndexOf('/'))
            {
                imageExtension = url.Substring(lastDot);
            }

            var downloadedFile = MakeFilePath(imageExtension);

            // The handler captures the local path, not the field, so it loads the file this client
            // wrote even if the field changes later.
            downloader.DownloadFileCompleted += (sender, args) =>
            {
                try
                {
                    if (!downloadActive)
                    {
                        contentVisible = false;
                    }
                    else if (!args.Cancelled)
                    {
                        LoadImage(downloadedFile);
                        contentVisible = false;
                    }
                }
                catch (Exception e)
                {
                    // Loading threw, so the bar is hidden and the label explains; a missing or
                    // empty file selects the second message, and otherwise the first message
                    // includes the exception text.
                    _progressBar.Visible = false;

                    var imageExists = File.Exists(downloadedFile);

                    if (imageExists)
                    {
                        var fileInfo = new FileInfo(downloadedFile);
                        if (fileInfo.Length == 0)
                        {
                            imageExists = false;
                        }
                    }

                    if (imageExists)
                    {
                        _statusLabel.Text = Localizable.LocalizedString(Decrypt("JdoKY\u001Ci2(,99\u000E&\u001E\u0019\u001BïãóÖÇÍÙÖ", "Æ\u0015WÛ?\u0001%"), new[] { e.Message });
                    }
                    else
                    {
                        _statusLabel.Text = Localizable.LocalizedString(Decrypt("»t\u007F{i\u000CoQ^R (\u00075%\u0007\u0018\u0018\u0011ëêöÔÅÃÇÔ", "=î8\u009AD'"), 0, false);
                    }

                    logger.LogError(LogMessage.Create(Decrypt("<øäëåèÊÅß\u0098È®¤¸¾Â\u0085\u009F\u0096\u009Aocs;FFGYR*-7?\u0005H\u0002\u0013\u0019íê²ÿÉËË\u0095", "l|¿Ðß") + url + Decrypt("·´", "·»*ïÒÄ") + $"{e}"), 107);
                }
            };

            downloader.DownloadFileAsync(new Uri(url), downloadedFile);

            downloadActive = true;

            _downloadedFile = downloadedFile;
            _downloader = downloader;
        }

        public void CancelDownload()
        {
            if (_downloader != null)
            {
                _downloader.CancelAsync();
                _downloader.Dispose();
                downloadActive = false;
                _downloader = null;
            }

            image?.Dispose();
            image = null;

            if (_downloadedFile != null && File.Exists(_downloadedFile))
            {
                // A failure to delete is only logged as a warning, so it does not stop the
                // cancellation.
                try
                {
                    File.Delete(_downloadedFile);
                }
                catch (Exception)
                {
                    logger.LogWarning(LogMessage.Create(Decrypt("ñß¬\u00A0¶¾Á\u009C\u0080Ö\u0099``vnD\u0008]SP+?7y\t\n\u000F\u0012\u0019£þôõï\u0086ËÝ×§é", "{Jc\u008E\u00924Bp") + _downloadedFile + "\""), 132);
                }
            }
        }

        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            if (image != null)
            {
                context.Rectangle(Bounds);
                context.SetColor(Colors.Black);
                context.Fill();

                // The scale is capped at 1: an 800 by 400 image in a 400 by 300 view is drawn 400
                // by 200 at (0, 50), while a 200 by 100 image keeps its size at (100, 100).
                var scale = GetScale(Bounds.Width, Bounds.Height, true);
                var imageWidth = image.Width * scale;
                var imageHeight = image.Height * scale;

                var xPosition = (Bounds.Width - imageWidth) / 2;
                var yPosition = (Bounds.Height - imageHeight) / 2;

                context.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), new Rectangle(xPosition, yPosition, imageWidth, imageHeight));
            }
        }

        double GetScale(double width, double height, bool limitToOriginal)
        {
            double scaleX = width / image.Width;
            double scaleY = height / image.Height;

            if (limitToOriginal)
            {
                return Math.Min(1.0, Math.Min(scaleX, scaleY));
            }
            else
            {
                return Math.Min(scaleX, scaleY);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Disposal also cancels any running download and removes its temporary file.
            CancelDownload();
        }
    }
}
