/*
 * Downloads an image from a URL into a numbered temporary file and shows a progress bar and status
 * label while the download runs. When the download completes, it loads the file and draws it
 * centred over black, scaled down to fit but never enlarged. CancelDownload is the single teardown
 * path: it stops the client, disposes the image and deletes the temp file. DownloadImage and
 * Dispose both call it, so a new download or disposal always clears the previous one first. Decode
 * turns each key and text pair into the strings used for file names, messages and log entries.
 */
namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class ImageDownloadCanvas : Xwt.Canvas
    {
        /// <summary>
        /// Static and shared by all instances, so each temp path in the process gets a different
        /// number, starting at 1.
        /// </summary>
        private static int tempFileCounter = 1;

        private Xwt.Drawing.Image image;
        private Xwt.VBox progressBox;
        private Xwt.ProgressBar progressBar;
        private Xwt.Label statusLabel;
        private System.Net.WebClient webClient;
        private string tempFilePath;
        /// <summary>
        /// Set true only after DownloadFileAsync starts, and set false by CancelDownload. The
        /// completion handler reads it to tell a live download from one that was torn down.
        /// </summary>
        private bool downloading;

        private bool ProgressVisible 
        {
            get => progressBox.Visible;
            set => progressBox.Visible = value;
        }

        private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Log =
            WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger("__a6a83fa6");

        public ImageDownloadCanvas()
        {
            progressBox = new Xwt.VBox(){ Spacing = 0 };
            AddChild(progressBox);

            progressBar = new Xwt.ProgressBar();
            statusLabel = new Xwt.Label { Margin = 5 };

            progressBox.PackStart(progressBar);
            progressBox.PackStart(statusLabel);

            // The progress box stays hidden until DownloadImage starts a transfer.
            ProgressVisible = false;
        }

        protected override void OnBoundsChanged()
        {
            XwtWidgetHelper.__x___xxx___xxxxx__(this, progressBox, Bounds);
        }

        public void LoadImage(string path)
        {
            // The previous image is disposed before it is replaced, so only one decoded image is
            // held at a time.
            image?.Dispose();
            image = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._xx_x_xxxx___xxxx__x____(path, -1, -1);
            QueueDraw();
        }

        static string CreateTempFilePath(string extension)
        {
            var path = _xx_____xx_xxxx_xx__xxx_.____x_xx_xxx_x_x_xx__xx_._xxx__x_xx___x___x_x_xx(string.Concat(
                Decode("\u000CàáüîÄ\u0085", ""),
                $"{tempFileCounter}",
                Decode("", "½\u0087ÐÌ¿w¦Ó"),
                extension));
            // The counter is incremented after the path is built, so the first call uses 1, the
            // next uses 2, and so on.
            tempFileCounter++;
            return path;
        }

        public void DownloadImage(string url)
        {
            // This clears any earlier client, image and temp file before the new transfer starts.
            CancelDownload();

            progressBar.Fraction = 0;
            statusLabel.Text = "";

            ProgressVisible = true;
            System.Net.WebClient client = new System.Net.WebClient();
            client.DownloadProgressChanged += (object sender, System.Net.DownloadProgressChangedEventArgs args) =>
            {
                    // WebClient reports 0–100 percent, and the bar takes a 0–1 fraction; for
                    // example, 50 becomes 0.5.
                    progressBar.Fraction = args.ProgressPercentage / 100d;
            };

            int dotIndex = url.LastIndexOf('.');
            string extension = "";
            if (dotIndex != -1)
            {
                extension = url.Substring(dotIndex);
            }
            var downloadPath = CreateTempFilePath(extension);
            client.DownloadFileCompleted += (object sender, System.ComponentModel.AsyncCompletedEventArgs args) =>
            {
                try
                {
                    // If the download was torn down through CancelDownload, the handler only hides
                    // the progress box. A cancelled live download leaves the box as it is.
                    if (!downloading)
                    {
                        ProgressVisible = false;
                    }
                    else if (!args.Cancelled)
                    {
                        LoadImage(downloadPath);

                        ProgressVisible = false;
                    }
                }
                catch (System.Exception ex)
                {
                    // Only the bar is hidden, so the status label inside the still-visible box can
                    // show the failure text.
                    progressBar.Visible = false;
                    bool fileDownloaded = System.IO.File.Exists(downloadPath);
                    // A zero-length file counts as not downloaded, so it gets the generic message
                    // rather than the one built from ex.Message.
                    if (fileDownloaded && new System.IO.FileInfo(downloadPath).Length == 0)
                    {
                        fileDownloaded = false;
                    }
                    if (fileDownloaded)
                    {
                        statusLabel.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__._x_x_xxx_xx_x_x_x_x_x_x_x(Decode("\u0094ª\u00AD\u0089\u009FÚ«qestzKa[Z& >0\u0013\0\u0008\u001A\u001B", 
                            "0E¸£]ð"), ex.Message);
                    }
                    else
                    {
                        statusLabel.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("ÚÔßÛÉì\u008F±¾²\u0080\u0088§\u0095FfgyrJMWw$,&7", 
                            "51\u0083µ_Ê¦Iz¡"), 0, false);
                    }
                    // Logs the URL and the full exception text together with the number 106, after
                    // the label is updated.
                    Log.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(
                        Decode("", "\u0092T67\u008E¬´ò "), url, Decode("Â ", "Ï¸\"NKVN\u0091"), $"{ex}")), 106);
                }
            };
            client.DownloadFileAsync(new System.Uri(url), downloadPath);
            // These fields are set after the async call returns, and CancelDownload later reads
            // them to stop this client and delete its file.
            downloading = true;
            tempFilePath = downloadPath;
            webClient = client;
        }

        static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four character codes. Each character is then
            // XORed with (seed + 7·i) % 255, because % binds tighter than ^. For example, a seed
            // of 400 gives masks of 145 at i=0 and 152 at i=1.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void CancelDownload()
        {
            if (webClient != null)
            {
                webClient.CancelAsync();
                // CancelAsync is requested before disposal, so the client's completion handler
                // sees downloading as false once the flag is cleared.
                webClient.Dispose();
                downloading = false;
                webClient = null;
            }
            // The image is cleared even when no client exists, so calling this always blanks the
            // canvas.
            image?.Dispose();
            image = null;
            if (tempFilePath != null && System.IO.File.Exists(tempFilePath))
            {
                try
                {
                    System.IO.File.Delete(tempFilePath);
                }
                catch (System.Exception)
                {
                    Log.__xxxx_x_xxxxxxx__x_x_x_(
                        WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                            Decode(string.Concat("@l}wGM\u0010CQe(66\u0004\u001C\nV\u000F", "áæýíÅ\u0087ÇØÝ¤¯ñ¬º\u008B\u009DÔ\u009Djft8"),
                                "\u007FÕ\u0095\u001B") + tempFilePath +
                            Decode("sD-\u001B\u0015å§ùüðÏ\u008AÓÝ\u009F¢¨¸¾\u0096\u008C\u0094×\u0091h-f~Q]QEJk", "º\rð¤¹")),
                        141);
                }
            }
        }

        double GetScale(double width, double height, bool noUpscale)
        {
            // Each ratio says how far the image must shrink or grow to fill that side. The smaller
            // ratio keeps the whole image inside the bounds. With noUpscale, the result is capped
            // at 1.
            double scaleX = width / image.Width;
            double scaleY = height / image.Height;
            if (noUpscale)
            {
                // For example, a 200×100 image in 400×300 bounds gives ratios of 2 and 3; the
                // minimum is 2, which the cap turns into 1, so the image is drawn at its native
                // size.
                return System.Math.Min(1, System.Math.Min(scaleX, scaleY));
            }
            return System.Math.Min(scaleX, scaleY);
        }

        protected override void OnDraw(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect)
        {
            if (image != null)
            {
                context.Rectangle(Bounds);
                context.SetColor(Xwt.Drawing.Colors.Black);
                context.Fill();

                // The caller must ensure image is non-null, because GetScale reads its size.
                double scale = GetScale(Bounds.Width, Bounds.Height, true);
                double drawWidth = image.Width * scale;
                double drawHeight = image.Height * scale;
                // This centres the scaled image. An 800×400 image in 400×300 bounds scales by 0.5
                // to 400×200, so left is 0 and top is 50.
                double left = (Bounds.Width - drawWidth) / 2;
                double top = (Bounds.Height - drawHeight) / 2;

                context.DrawImage(image, new Xwt.Rectangle(0, 0, image.Width, image.Height),
                    new Xwt.Rectangle(left, top, drawWidth, drawHeight));
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Stops any download in progress and removes its temp file when the canvas is
            // disposed.
            CancelDownload();
        }
    }
}
