/*
 * Downloads an attachment from a URL into a numbered temporary file and shows it as a preview
 * image on a canvas. AttachmentDownload only holds a URL, a file name, a preview image and a
 * description. In AttachmentDownloadControl, StartDownload first calls Cancel, which drops any
 * earlier transfer, preview and temp file. It then starts an asynchronous WebClient transfer:
 * progress events drive the progress bar, and completion loads the file as the preview or writes
 * an error to the status label. The fields webClient, downloadPath and isDownloading describe the
 * single active transfer, and OnDraw paints the preview centred on black, shrunk to fit.
 */
using System;
using System.Linq;
using Ixlerio;
using Xwt;
using Xwt.Drawing;
using System.Net;
using System.IO;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    /// <summary>
    /// Attachment download information
    /// </summary>
    public class AttachmentDownload
    {
        /// <summary>
        /// Download URL
        /// </summary>
        public string Url;
        /// <summary>
        /// Download destination file name
        /// </summary>
        public string FileName;
        /// <summary>
        /// Image preview of the download
        /// </summary>
        public Image PreviewImage;

        /// <summary>
        /// Any text description to show under the image preview
        /// </summary>
        public string Description;

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentDownload"/> class.
        /// </summary>
        /// <param name="url">Download URL.</param>
        /// <param name="fileName">Destination Name.</param>
        /// <param name="previewImage">Preview Image.</param>
        /// <param name="description">Any text description.</param>
        public AttachmentDownload(string url, string fileName, Image previewImage, string description)
        {
            Url = url;
            FileName = fileName;
            PreviewImage = previewImage;
            Description = description;
        }
    }
    /// <summary>
    /// A control for downloading an attachment and showing some download information
    /// to the user
    /// </summary>
    public class AttachmentDownloadControl : Canvas
    {
        /// <summary>
        /// Owned by the control: it is disposed before being replaced and in Cancel.
        /// </summary>
        Image previewImage;
        VBox progressBox;
        ProgressBar progressBar;
        Label statusLabel;
        /// <summary>
        /// The transfer in progress, or null when there is none; Cancel disposes it and clears it.
        /// </summary>
        WebClient webClient;
        static readonly _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger
            Log = _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_
                ._x____xxxx_xxxx__x___.GetLogger(Unscramble("ÛþøæÙÓÐ®é\u008A°¯\u0088\u009E\u009E\u0088.Nct{F|X]H#?"));
        /// <summary>
        /// Temp file of the most recently started download; Cancel deletes it if it still exists.
        /// </summary>
        string downloadPath;
        /// <summary>
        /// Set true only after DownloadFileAsync returns and false in Cancel, so the completion
        /// handler can tell a cancelled transfer from a live one.
        /// </summary>
        bool isDownloading;
        /// <summary>
        /// Static, so every instance shares one counter and each temp file name gets a new number,
        /// starting at 1.
        /// </summary>
        static int downloadCounter = 1;

        public AttachmentDownloadControl()
        {
            progressBox = new VBox
            {
                Spacing = 0
            };
            // The progress box is the only child, and OnBoundsChanged stretches it over the whole
            // canvas.
            AddChild(progressBox);

            progressBar = new ProgressBar();
            statusLabel = new Label
            {
                Margin = 5
            };

            progressBox.PackStart(progressBar);
            progressBox.PackStart(statusLabel);

            // The bar and label stay hidden until StartDownload shows them.
            ProgressVisible = false;
        }

        static string Unscramble(string text,
            string keyText=
                "Ο8!ί|,=ρΏι΅Ρ­Τϋό")
        {
            // The key is the sum of the first four characters of keyText, so keyText needs at
            // least four characters or the indexing throws.
            var key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (key + 7·i) % 255,
                // a mask between 0 and 254. For example, i = 2 uses (key + 14) % 255. XOR is its
                // own inverse, so running the result through again with the same key restores the
                // input.
                chars[i] = (char)((chars[i] ^ (key + i * 7) % 255));
            }
            return new string(chars);
        }

        bool ProgressVisible
        {
            // Shows or hides the bar and the status label together.
            get => progressBox.Visible;
            set => progressBox.Visible = value;
        }


        protected override void OnBoundsChanged()
        {
            SetChildBounds(progressBox, Bounds);
        }

        /// <summary>
        /// Set the preview image from a given file path 
        /// </summary>
        /// <param name="path">Image file path.</param>
        public void SetPreviewImage(string path)
        {
            // The old image is disposed before the new one is loaded, and QueueDraw makes OnDraw
            // paint the replacement.
            previewImage?.Dispose();
            previewImage = _xxx_x__x__x__xxxx__xx__.Images.___x_xxx__x____x__x___x(path, -1, -1);
            QueueDraw();
        }

        static string CreateTempFilePath(string extension)
        {
            // The name joins a prefix, the current counter, a suffix and the extension. With a
            // counter of 3 and ".png", the number 3 sits between prefix and suffix and the name
            // ends in ".png".
            var result = _xxx_x__x__x__xxxx__xx__.TempFiles.__xx________xx___x__x(Unscramble("ØÔÕÐ²¨ù","/ÔàÅÆ") + $"{downloadCounter}" + Unscramble("©çøýÄÏ","«)ëÆ\u008Dö\n\u0011Q")+ extension);
            // The counter is incremented after use, so the first file of the process uses 1.
            downloadCounter++;
            return result;
        }

        /// <summary>
        /// Start downloading a file
        /// </summary>
        /// <param name="url">URL</param>
        public void StartDownload(string url)
        {
            // Cancel stops the previous transfer, disposes the preview and deletes the old temp
            // file, so a control runs at most one download at a time.
            Cancel();
            progressBar.Fraction = 0;
            statusLabel.Text = "";
            ProgressVisible = true;
            var client = new WebClient();
            client.DownloadProgressChanged += (sender, e) =>
            {
                // ProgressPercentage runs from 0 to 100 and Fraction from 0 to 1, so 45 becomes
                // 0.45.
                progressBar.Fraction = e.ProgressPercentage / 100.0;
            };
            // The extension is everything from the last '.' anywhere in the URL, dot included:
            // ".../pic.jpg" gives ".jpg", and a URL without a dot gives an empty extension.
            var index = url.LastIndexOf('.');
            var ext = "";
            if (index != -1)
                ext = url.Substring(index);
            var tempFile = CreateTempFilePath(ext);
            client.DownloadFileCompleted += (sender, e) =>
            {
                try
                {
                    // Cancel clears isDownloading before the completion event fires, so a
                    // cancelled transfer only hides the progress box here.
                    if (!isDownloading)
                    {
                        ProgressVisible = false;
                    }
                    else if (!e.Cancelled)
                    {
                        // Exceptions from loading the downloaded file fall through to the catch
                        // below.
                        SetPreviewImage(tempFile);
                        ProgressVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    // Only the bar is hidden; the progress box stays visible so the status label
                    // can show the message.
                    progressBar.Visible = false;
                    var fileExists = File.Exists(tempFile);
                    // A zero-byte file is treated as missing, so it gets the second message
                    // instead of the one with the exception text.
                    if (fileExists && new FileInfo(tempFile).Length == 0)
                    {
                        fileExists = false;
                    }
                    if (fileExists)
                    {
                        statusLabel.Text = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("ñÉ°¦¢ù\u008E\u0097\u0083\u0091\u0096gd\\x\u007FAE]]\u000C-+?<"), ex.Message);
                    }
                    else
                    {
                        statusLabel.Text = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("","§\u0098`90«"), 0, false);
                    }

                    Log._xxxxx_xx__x_xx_xx__xxx_(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("ØÜÈ×É´®¡»ü\u0094\u0082\u0098\u0094e'bz}GC__\u001F\"\"#5\u000E\u0006\u0011\u0013\u001Bá¬þÿÅÁÎ\u0096Û\u00AD§·ù","wà·\u008D\u0010¯¦") + url + Unscramble("kx","¶$Á´\u0089bóë\u0082#") + $"{ex}"));
                }
            };
            // The transfer runs asynchronously. The fields below are set after the call returns,
            // and the completion handler reads them later.
            client.DownloadFileAsync(new Uri(url), tempFile);
            isDownloading = true;
            downloadPath = tempFile;
            webClient = client;
        }

        /// <summary>
        /// Cancel anything active
        /// </summary>
        public void Cancel()
        {
            if (webClient != null)
            {
                // The transfer is cancelled before the client is disposed, and isDownloading is
                // cleared so the completion handler skips loading the preview.
                webClient.CancelAsync();
                webClient.Dispose();
                isDownloading = false;
                webClient = null;
            }
            previewImage?.Dispose();
            previewImage = null;
            
            // Any exception from the delete is logged and swallowed, so Cancel always runs to the
            // end.
            if (downloadPath != null && File.Exists(downloadPath))
            {
                try
                {
                    File.Delete(downloadPath);
                }
                catch (Exception)
                {
                    Log.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("ØÜÈ×ÉðÚÞä¸Æ¼Ý÷ÿÈ\u00AD»ö\u009A®\u008D4>p}N@??4", "ÜÄÈã¿ó") + downloadPath + Unscramble("\u0094á\u008E¦º¸Ä\u009C\u009B\u0095m(ms=@N^\\4\"*u3\rJ\u0003\u001D\u000Còìæï\u008C")));
                }
            }
        }

        protected override void OnDraw(Context context, Xwt.Rectangle dirtyRect)
        {
            // Without a preview nothing is painted, and only the progress box is visible.
            if (previewImage != null)
            {
                context.Rectangle(Bounds);
                context.SetColor(Colors.Black);
                context.Fill();
                // Example: a 400×300 canvas and an 800×400 image give scaleX 0.5 and scaleY 0.75,
                // so the scale is 0.5. The image is drawn at 400×200 with left 0 and top 50.
                var scale = GetScale(Bounds.Width, Bounds.Height, true);
                var imageWidth = previewImage.Width * scale;
                var imageHeight = previewImage.Height * scale;

                var left = (Bounds.Width - imageWidth) / 2;
                var top = (Bounds.Height - imageHeight) / 2;

                // The whole source image is mapped into the centred, scaled target rectangle.
                context.DrawImage(previewImage, new Xwt.Rectangle(0, 0, previewImage.Width, previewImage.Height),
                    new Xwt.Rectangle(left, top, imageWidth,
                        imageHeight));
            }
        }

        double GetScale(double width, double height,
            bool noUpscale)
        {
            var scaleX = width / previewImage.Width;
            var scaleY = height / previewImage.Height;
            // The cap at 1 keeps small images at their natural size. A 100×100 image in 400×300
            // gives min(4, 3) = 3, which is capped to 1.
            if (noUpscale)
                return Math.Min(1, Math.Min(scaleX, scaleY));
            else
                return Math.Min(scaleX, scaleY);
        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Cancel runs after the base dispose to stop any transfer and delete the temp file.
            Cancel();
        }


    }
}
