/*
 * Shows one image scaled to fit the canvas and centred on a black fill, never enlarging it, and
 * can fetch that image from a URL first. DownloadImage cancels any previous transfer, shows a
 * progress box, and starts a WebClient download into a numbered temp file. Its completion handler
 * loads the file through LoadImage, or on an exception shows a status message and logs it.
 * CancelDownload and Dispose share the client, the image and the temp path: they stop the
 * transfer, release the image and delete the downloaded file.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class DownloadingImageCanvas : Canvas
    {
        private Image image;
        private VBox progressBox;
        private ProgressBar progressBar;
        private Label statusLabel;
        /// <summary>
        /// The transfer in progress. It is null once CancelDownload has run.
        /// </summary>
        private WebClient activeClient;
        /// <summary>
        /// This path is kept after a download completes, so the next CancelDownload or Dispose
        /// deletes that file too.
        /// </summary>
        private string downloadedFilePath;
        /// <summary>
        /// Cleared by CancelDownload, so a completion event that arrives late only hides the
        /// progress box and never loads a stale file.
        /// </summary>
        private bool isDownloading;
        private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("", ""));
        /// <summary>
        /// Shared by every instance and starting at 1, so each call in the process builds a
        /// different temp file name.
        /// </summary>
        private static int tempFileCounter = 1;

        public DownloadingImageCanvas()
        {
            progressBox = new VBox { Spacing = 0 };
            base.AddChild(progressBox);
            progressBar = new ProgressBar();
            statusLabel = new __x_xx_x_x__xxxxxxxx___x { Margin = 5 };
            progressBox.PackStart(progressBar);
            progressBox.PackStart(statusLabel);
            // The box stays hidden until DownloadImage starts a transfer.
            ProgressVisible = false;
        }

        private bool ProgressVisible
        {
            get
            {
                return progressBox.Visible;
            }
            set
            {
                progressBox.Visible = value;
            }
        }

        protected override void OnBoundsChanged()
        {
            ____xx___x_x__xxxxx_xx__._x_x_xxx__x_xxx__xxx_(this, progressBox, base.Bounds);
        }

        public void LoadImage(string imagePath)
        {
            // The old image is released before it is replaced, so repeated loads do not hold
            // earlier images.
            if (image != null)
            {
                image.Dispose();
            }
            this.image = ___xxxx_x_x_xx__x_____x.Images._xx_xxxxxx___x_xxx__x___(imagePath, -1, -1);
            base.QueueDraw();
        }

        private static string CreateTempFilePath(string extension)
        {
            // The path combines a fixed prefix, the current counter, a fixed part and the
            // extension. The counter advances only after the name is built.
            string text = ___xxxx_x_x_xx__x_____x.TempFiles._x_xx__xx_xx__xx_xxx__(DecodeString("", "æàÌI°f¹ôzÆÖ") + tempFileCounter + DecodeString("\u0094¨¥®±¸", "") + extension);
            tempFileCounter++;
            return text;
        }

        public void DownloadImage(string url)
        {
            CancelDownload();
            progressBar.Fraction = 0.0;
            statusLabel.Text = "";
            ProgressVisible = true;
            WebClient webClient = new WebClient();
            webClient.DownloadProgressChanged += delegate(object sender, DownloadProgressChangedEventArgs e)
            {
                // The reported percent (0 to 100) becomes the bar's 0.0 to 1.0 fraction, so 45
                // becomes 0.45.
                progressBar.Fraction = e.ProgressPercentage / 100.0;
            };
            // The extension is everything from the last dot on, dot included. For example,
            // ".../photo.png" gives ".png", and a URL with no dot gives an empty extension.
            int num = url.LastIndexOf('.');
            string empty = string.Empty;
            if (num != -1)
            {
                empty = url.Substring(num);
            }
            string tempFilePath = CreateTempFilePath(empty);
            webClient.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs e)
            {
                try
                {
                    // A cancelled transfer only hides the box. Otherwise the file is loaded, and
                    // any exception thrown while loading goes to the catch below.
                    if (!isDownloading)
                    {
                        ProgressVisible = false;
                    }
                    else if (!e.Cancelled)
                    {
                        LoadImage(tempFilePath);
                        ProgressVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    // Only the bar is hidden, so the box and its status label stay visible to show
                    // the message.
                    progressBar.Visible = false;
                    bool flag = File.Exists(tempFilePath);
                    // An empty file counts as missing, so it gets the general message rather than
                    // the one carrying the exception text.
                    if (flag && new FileInfo(tempFilePath).Length == 0L)
                    {
                        flag = false;
                    }
                    if (flag)
                    {
                        statusLabel.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("1\tðæâ¹Î×ÃÑÖ¤¥\u0083¹¼\u0080\u0082\u009C\u009ELmk\u007F|", "\u00946ï¹\u000E¡"), new string[]
                        {
                            ex.Message
                        });
                    }
                    else
                    {
                        statusLabel.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("n@K/5`\u0013=\n\u0006\u0014\u001C+éÉûìÌÅßÖÚ\u0088©·³\u0080", ""), 0, false);
                    }
                    Logger.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("©\u008B\u0099gyd~qK\u000CDR($*v1\u000B\n\u0016\u0010îà®ñóÔÄÝ×Þ¢¨°û\u008F\u008C\u0094\u009E\u009F&k}wG\t", "â\u009Bd\n6£\u0002µæxw\u0003\u0007bTîÄ") + url + DecodeString("ÏÜ", "") + ex, new object[0]), 106);
                }
            };
            webClient.DownloadFileAsync(new Uri(url), tempFilePath);
            // The state is recorded right after the transfer starts, so a later CancelDownload can
            // stop this client and delete its file.
            isDownloading = true;
            this.downloadedFilePath = tempFilePath;
            this.activeClient = webClient;
        }

        /// <summary>
        /// Safe to call at any time. It cancels and disposes any client, clears the image, and
        /// removes the last temp file. A failed delete is logged rather than thrown.
        /// </summary>
        public void CancelDownload()
        {
            if (activeClient != null)
            {
                activeClient.CancelAsync();
                activeClient.Dispose();
                isDownloading = false;
                activeClient = null;
            }
            if (image != null)
            {
                image.Dispose();
            }
            image = null;
            if (downloadedFilePath != null && File.Exists(downloadedFilePath))
            {
                try
                {
                    File.Delete(downloadedFilePath);
                }
                catch (Exception)
                {
                    Logger._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("Ao|pFN\u0011LPf)17\u0007\u001D\u0015W\u000CàáüîÄ\u0088ÆÛÜ£®ò\u00AD\u0085\u008A\u009EÕ\u009Amgw9", ".àD³0") + downloadedFilePath + DecodeString("", ""), new object[0]), 131);
                }
            }
        }

        /// <summary>
        /// Nothing is drawn while there is no image. For a 400x300 canvas and an 800x400 image, the
        /// scale is 0.5, so the image is drawn at 400x200 at (0, 50).
        /// </summary>
        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            if (image != null)
            {
                context.Rectangle(base.Bounds);
                context.SetColor(Colors.Black);
                context.Fill();
                double scale = GetScale(base.Bounds.Width, base.Bounds.Height, true);
                double num = image.Width * scale;
                double num2 = image.Height * scale;
                double x = (base.Bounds.Width - num) / 2.0;
                double y = (base.Bounds.Height - num2) / 2.0;
                context.DrawImage(image, new Rectangle(0.0, 0.0, image.Width, image.Height), new Rectangle(x, y, num, num2));
            }
        }

        /// <summary>
        /// Uses the smaller of the two fit ratios. With noUpscale it is capped at 1, so a 100x50
        /// image in 400x300 stays 100x50, centred at (150, 125). The image must be non-null.
        /// </summary>
        private double GetScale(double width, double height, bool noUpscale)
        {
            double num = width / image.Width;
            double num2 = height / image.Height;
            if (noUpscale)
            {
                return Math.Min(1.0, Math.Min(num, num2));
            }
            return Math.Min(num, num2);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Runs after the base dispose and releases the client and image, and deletes the temp
            // file.
            CancelDownload();
        }

        private static string DecodeString(string text, string key)
        {
            // The seed is the sum of the key's first four characters.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // Each character is XORed with (seed + 7*i) mod 255. With seed 100, index 2 uses
                // 114. Applying the same key twice restores the input.
                array[i] = (char)(((int)array[i]) ^ ((((int)c) + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
