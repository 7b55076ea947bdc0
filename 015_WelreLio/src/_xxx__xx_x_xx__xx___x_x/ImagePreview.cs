/*
 * Shows one image, scaled to fit and centred on a black background, and can download that image
 * from a URL first. DownloadImage releases any earlier download and starts saving the file in the
 * background to a numbered path that keeps the URL's extension. While it runs, a progress overlay
 * tracks it. When it finishes, the handler calls ShowImage; if that throws, it shows a message and
 * logs the error instead. ReleaseDownload cancels the client, drops the image and deletes the
 * downloaded file, and it runs before every new download and on Dispose.
 */
using System;
using Xwt;
using Xwt.Drawing;
using System.Net;
using System.IO;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class ImagePreview : Canvas
	{
		Image image;
		VBox progressBox;
		ProgressBar progressBar;
		Label statusLabel;
		WebClient webClient;
		/// <summary>
		/// Path of the most recently started download; ReleaseDownload deletes this file if it
		/// still exists.
		/// </summary>
		string downloadPath;
		/// <summary>
		/// Set once a download has started and cleared by ReleaseDownload; the completion handler
		/// reads it to tell a released download from a live one.
		/// </summary>
		bool isDownloading;

		public ImagePreview()
		{
			progressBox = new VBox() {
				Spacing = 0
			};
			base.AddChild(progressBox);

			progressBar = new ProgressBar() { };

			statusLabel = new Label() {
				Margin = 5
			};

			progressBox.PackStart(progressBar);
			progressBox.PackStart(statusLabel);

			ProgressVisible = false;
		}

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
		/// four characters wrapped to a char. For example, a seed of 10 gives masks 10, 17, 24 for
		/// indexes 0, 1, 2. The key needs at least four characters, and because XOR undoes itself
		/// the same call reverses its own output.
		/// </summary>
		static string DecodeString(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++)
			{
				int step = 7;
				int value = seed + i * step;
				int modulus = 255;
				
				int mask = value % modulus;
				
				char decoded = (char)(chars[i] ^ mask);
				chars[i] = decoded;
			}
			
			return new string(chars);
		}
		
		bool ProgressVisible
		{
			get { return progressBox.Visible; }
				set { progressBox.Visible = value; }
		}
		
	protected override void OnBoundsChanged()
	{
		// The progress overlay always covers the whole canvas.
		SetChildBounds(progressBox, Bounds);
	}
	
	public void ShowImage(string path)
	{
		// The old image is disposed before it is replaced, and QueueDraw asks for a repaint so
		// OnDraw picks up the new one.
		image?.Dispose();
		image = ___xx__xx__xx___xxx_x_x.__x__________xxxxx_x_xxx._xxxx_____x_(path, -1, -1);
		QueueDraw();
	}
		
		static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger logger = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085ÒMfs~EqGPK&8", ")á\nwÞ\u0087"));
		/// <summary>
		/// Static, so every ImagePreview shares one counter and each generated path gets a new
		/// number.
		/// </summary>
		static int downloadCounter = 1;
		static string CreateDownloadPath(String extension)
		{
			// The name is a fixed prefix, then the counter, a fixed separator and the extension,
			// which already carries its leading dot.
			string path = ___xx__xx__xx___xxx_x_x._x_x__xx_xxx_x__xx____._x_x____xxx_xx___x__x_x_(DecodeString("nƾ×ǵмƺƾ", "0¦×'ÃFE[\u0085") + String.Format("{0}", downloadCounter) + DecodeString("¸ù", "²©\u0011m") + extension);
			downloadCounter++;
			
			return path;
		}
		
		public void DownloadImage(string url)
        {
            // Releasing first cancels and deletes any earlier download, so each preview runs one
            // download at a time.
            ReleaseDownload();
			progressBar.Fraction = 0;
			statusLabel.Text = "";
			ProgressVisible = true;
			
            var client = new WebClient();
			client.DownloadProgressChanged += (sender, args) =>
			{
				progressBar.Fraction = ((double) args.ProgressPercentage) / 100.0;
			};
			
			// The extension starts at the last dot anywhere in the URL, so a URL ending in
			// "pic.png" gives ".png"; with no dot the extension is empty.
			int dotIndex = url.LastIndexOf('.');
			string extension = "";
			if(dotIndex != -1)
			{
				extension = url.Substring(dotIndex);
			}
			
			string path = CreateDownloadPath(extension);
			client.DownloadFileCompleted += (sender, args) =>
			{
				try
				{
					if(!isDownloading)
					{
						// Cancelled... most likely deleted
						ProgressVisible = false;
						return;
					}
					
					// Make sure something wasn't cancelled
					if(!args.Cancelled)
					{
						// Show the image
						ShowImage(path);
						ProgressVisible = false;
					}
				}
				catch(Exception ex)
				{
					progressBar.Visible = false;
					
					// A missing or zero-length file counts as nothing downloaded and gets one
					// message; a file with content that still failed gets a message that includes
					// the exception text.
					bool fileExists = File.Exists(path);
					if(fileExists)
					{
						FileInfo fileInfo = new FileInfo(path);
						if(fileInfo.Length == 0)
						{
							fileExists = false;
						}
					}
					
					if(fileExists)
					{
						statusLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Òuów°ò³v¼pô", "ÿ¸ÝXêävÙ¡y"), ex.Message);
					}
					else
					{
						statusLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("©ô³w«ôk;Ê«y¾", "\u0010ó)¬j\n"), 0, false);
					}
					
					logger._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("ø°8\u0014|ò·w¦.ö°v·o· ï°:æie»zSò°y°^è£{½yËîÊÌäÔÑ", "Æô\u0019ó\u009E[ÐÞÚãó") + url + DecodeString("èù", "ÑýíW'ùäư¼ê±;") + String.Format("{0}", ex)), 116);
				}
			};
			
			client.DownloadFileAsync(new Uri(url), path);
			
			// The handler only reads this flag when the download completes, so setting it after
			// the call has started is enough.
			isDownloading = true;
			downloadPath = path;
			webClient = client;
		}
		
		/// <summary>
		/// Releases all internal resources for the file being downloaded
		/// </summary>
		public void ReleaseDownload()
		{
			if(webClient != null)
			{
				webClient.CancelAsync();
				webClient.Dispose();
				// With the flag cleared, the still-pending completion handler hides the progress
				// and returns instead of showing the image.
				isDownloading = false;
				webClient = null;
			}
			
            // Dispose of the image
            image?.Dispose();
			image = null;
			
			if(downloadPath != null && File.Exists(downloadPath))
			{
				// A failed delete is logged, not thrown, so a file that cannot be deleted does not
				// stop the release.
				try
				{
					File.Delete(downloadPath);
				}
				catch(Exception)
                {
                    logger.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
						DecodeString("°ô:êïA·û3Çí?£ëw·òB´q+³æ^Õñ\"ëó\"×á8§ä", "³®=ºÔ/Ï\u0086)9") + downloadPath + DecodeString("\0\u0015z*&4x(\u000F\u0001\u0018[àì°óûÉÉÇß¥è\u00A0¸ý\u0096\u008E\u0081\u008D`z{8", "°äNJó?")), 141);
				}
			}
		}
		
		protected override void OnDraw(Context context, Rectangle dirtyRect)
		{
			// Make sure there's an image
			if(image != null)
			{
				// Draw black background
				context.Rectangle(Bounds);
				context.SetColor(Colors.Black);
				context.Fill();
				
				// Scale that fits the image into the bounds
				double scale = GetScale(Bounds.Width, Bounds.Height, true);
				
				// Scales are same, position over the centre
				double scaledWidth = image.Width * scale;
				double scaledHeight = image.Height * scale;
				
				// Example: bounds 400x300 and image 800x400 give scales 0.5 and 0.75, so the scale
				// is 0.5; the image is drawn 400x200 at left 0, top 50. A 200x100 image is capped
				// at scale 1 and drawn at left 100, top 100.
				double left = (Bounds.Width - scaledWidth) / 2;
				double top = (Bounds.Height - scaledHeight) / 2;
				
                // Draw the scaled image
				context.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), new Rectangle(left, top, scaledWidth, scaledHeight));
			}
		}
		
		/// <summary>
		/// Needs a non-null image; OnDraw calls it only after checking. It returns the smaller of
		/// the two axis ratios, so the whole image fits. With the limit on, it never exceeds 1, so
		/// small images are not enlarged.
		/// </summary>
		double GetScale(double width, double height, bool limitToOriginalSize)
		{
			double horizontalScale = width / image.Width;
			double verticalScale = height / image.Height;
			
			if(limitToOriginalSize)
			{
				return Math.Min(1, Math.Min(horizontalScale, verticalScale));
			}
			else
			{
				return Math.Min(horizontalScale, verticalScale);
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			
			// Cancels any running download and deletes its file when the canvas is disposed.
			ReleaseDownload();
		}
	}
}
