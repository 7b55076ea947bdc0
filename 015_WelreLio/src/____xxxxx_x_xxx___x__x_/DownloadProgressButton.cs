/*
 * Shows a download's progress on a canvas, then draws the downloaded image scaled to fit. Download
 * first calls Cancel, which stops and disposes any earlier WebClient, clears the image and deletes
 * the earlier file. It then starts an asynchronous file download to a numbered path: progress
 * events drive the bar, and the completion handler passes the file to LoadImage, which queues a
 * redraw. The _downloading flag is set by Download and cleared by Cancel, and it tells the
 * completion handler whether the result is still wanted. OnDraw and ComputeScale centre the image
 * on a black background.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using WelreLio.____xxxxx_x_xxx___x__x_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using Xwt;
using ILogger = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
	/// <summary>
	/// A generic download progress button. It draws the downloaded image on a canvas.
	/// </summary>
	public class DownloadProgressButton : Canvas
	{
		// ==================== Private properties ====================
	
		private Xwt.Drawing.Image _image;
		/// <summary>
		/// Stacks the progress bar over the label, so hiding the box hides both at once.
		/// </summary>
		private VBox _box;
		private ProgressBar _progressBar;
		private Label _label;
		private WebClient _webClient;
		/// <summary>
		/// Path of the latest download, kept so Cancel can delete its file.
		/// </summary>
		private string _downloadPath;
		private bool _downloading;

		// ==================== Private static readonly fields ====================
	
		private static readonly ILogger _logger = _xx_x_xxxxxxxx__x__x.GetLogger(Decode("ILNpK!. {\u0018\u0006\u0019\u001A\u000C\u0010ö£ÝöÃÎÕá×\u00A0»¶¨", "í?Ê%\u0095\u000C²\u00A0A"));
	
		// ==================== Private static fields ====================

		private static int _downloadCounter = 1;
		// ==================== Public methods ====================

		/// <summary>
		/// Create a new instance.
		/// </summary>
		public DownloadProgressButton()
		{
			_box = new VBox
			{
				Spacing = 0
			};

			AddChild(_box);

			_progressBar = new ProgressBar();
			_label = new __xx____x_x_xxx____x_xxx
			{
				Margin = 5
			};

			_box.PackStart(_progressBar);
			_box.PackStart(_label);

			// Progress stays hidden until Download starts.
			ProgressVisible = false;
		}

		/// <summary>
		/// Visibility of the view.
		/// </summary>
		private bool ProgressVisible
		{
			get { return _box.Visible; }
			set { _box.Visible = value; }
		}

		/// <summary>
		/// Called when the dimensions change.
		/// </summary>
		protected override void OnBoundsChanged()
		{
			____xx____xx_x__xx_xxx_x._xx_x_x__x____xxx__xx__x(this, _box, this.Bounds);
		}
	
		/// <summary>
		/// Load the image to display.
		/// </summary>
		public void LoadImage(string path)
		{
			_image?.Dispose();
			// The old image is released before it is replaced, and the new one appears on the next
			// paint.
			_image = ___x__x___xxx__xxxx_____.Images.__x_x____xx__x__x_xxx_xx(path, -1, -1);
			QueueDraw();
		}

		/// <summary>
		/// Decode an obfuscated string with the given key.
		/// </summary>
		private static string Decode(string text, string key)
		{
			// The key needs at least four characters, and their codes are summed, wrapping as a
			// char. Character i is XORed with (sum + 7*i) % 255, so decoding the result again with
			// the same key restores the input.
			var sum = (char)(key[0]
					+ key[1]
					+ key[2]
					+ key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; ++i)
			{
				chars[i] = (char)(chars[i] ^ ((sum + i * 7) %  255));
			}            
			return new string(chars);
		}

		/// <summary>
		/// Compute a unique file path to store a download.
		/// </summary>
		private static string GetDownloadPath(string extension)
		{
			var path = ___x__x___xxx__xxxx_____.____x_____xx_x_x_x_._xx_xx_xxx_x__xxx_xx__x(Decode("", "\u0092>o\u009Dû}É'9")+ $"{_downloadCounter}" + Decode("\u0005[T! +", "\\\u000F\u009B$]1\\aÕ") + extension);  
			// The counter is incremented after use, so the first call uses 1 and the next uses 2.
			_downloadCounter++;
            return path;
		}
        
		/// <summary>
		/// Download a page content.
		/// </summary>
		public void Download(string url)
		{
			// Stops any earlier client and deletes its file before the state is reset, so an old
			// completion cannot act on this download.
			Cancel();
			_progressBar.Fraction = 0;
			_label.Text = "";
			ProgressVisible = true;
				
			var c = new WebClient();
            c.DownloadProgressChanged += (sender, e) =>
			{
				// A value of 42 percent gives a fraction of 0.42.
				_progressBar.Fraction = e.ProgressPercentage / 100.0;
			};

			var dotIndex = url.LastIndexOf('.');
			var extension = "";
			if(dotIndex != -1)
			{
				extension = url.Substring(dotIndex);
			}

			var DownloadPath = GetDownloadPath(extension);

			c.DownloadFileCompleted += (sender, e) =>
				{
					try
					{
						// Cancel clears this flag, so a completion that arrives after cancelling
						// only hides the progress.
						if(!_downloading)
						{
							ProgressVisible = false;
							return;
						}

                        if(e.Cancelled)
                            return;

						LoadImage(DownloadPath);
                        
                        ProgressVisible = false;
					}
					catch(Exception ee)
					{
						_progressBar.Visible = false;
						
						// A missing or empty file selects the second message, while a non-empty
						// file that failed to load shows the exception text.
						var make_boum = File.Exists(DownloadPath);
						if(make_boum && new FileInfo(DownloadPath).Length == 0)
						{
							make_boum = false;
						}

						if(make_boum)
						{
							_label.Text = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u000C\"%1\u0017B#\u0008îêãóðèÄÓÝ©©©\u0098¹\u0087\u0083\u0090", "\u0094S´¬¥\u0088"), new[]{ee.Message});
						}
						else
						{
							_label.Text = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", ""), 0, false);
						}
						
						_logger.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("pD /!,6\t\u0003T\u000Cêàüò¾ÉÃÒÞ¨¦¨ö¹\u008B\u009C\u009C\u0095niksy\u0004FW])&n35\u000F\u000FQ", "@ô\u0014ëly\u0084Úâ¢2[")+ url + Decode("ro", "\u0086~\u001F$ä0E°") + ee));
					}
				};

			c.DownloadFileAsync(new Uri(url), DownloadPath);

			// These are stored after the download starts so a later Cancel can reach this client
			// and its file.
			_downloading = true;
			_downloadPath = DownloadPath;
			_webClient = c;
		}

		/// <summary>
		/// Cancel the downloads and remove the download artifact if any.
		/// </summary>
		public void Cancel()
		{
			if(_webClient != null)
			{
				_webClient.CancelAsync();
				_webClient.Dispose();
                _downloading = false;
				_webClient = null;
			}

			_image?.Dispose();
			_image = null;

			// A failed delete is logged and swallowed, so Cancel always finishes.
			if(_downloadPath != null && File.Exists(_downloadPath))
			{
				try
				{
					File.Delete(_downloadPath);
				}
				catch(Exception)
				{
					_logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("ìÐÑÓ£©ô¯\u008DÉ\u0094\u0092\u0092cyq;PL]XJ l:7\0\u000F\nV\táæâ¹ÆÎÂÐ\u009C", "\u000CÎäê¥\u0087¬") + _downloadPath + Decode("", "{5÷z£\u0017\u0016W")));
				}
			}            
		}
	
		/// <summary>
		/// Draw the button.
		/// </summary>
		protected override void OnDraw(Xwt.Drawing.Context context, Rectangle dirtyRect)
		{
			if(_image != null)
			{
				context.Rectangle(Bounds);
				context.SetColor(Xwt.Drawing.Colors.Black);
				context.Fill();

				// For a 200x100 area and a 400x100 image, the factors are 0.5 and 1.0, so the
				// scale is 0.5. That draws 200x50 at dx=0, dy=25.
				var factor = ComputeScale(Bounds.Width, Bounds.Height, true);
                var width = _image.Width * factor;
                var height = _image.Height * factor;

                var dx = (Bounds.Width - width) / 2.0;
                var dy = (Bounds.Height - height) / 2.0;

                context.DrawImage(_image, new Rectangle(0, 0, _image.Width, _image.Height), new Rectangle(dx, dy, width, height));
			}
		}

		/// <summary>
		/// Compute the factor to apply to the image to fit it in the button. 
		/// </summary>
		private double ComputeScale(double width, double height, bool noUpscale)
		{
			var factor1 = width / _image.Width;
			var factor2 = height / _image.Height;
			if(noUpscale)
			{
				// Capping the scale at 1 keeps small images at their native size.
				return Math.Min(1.0, Math.Min(factor1, factor2));
			}
			else
			{
				return Math.Min(factor1, factor2);
			}            
		}

		/// <summary>
		/// Called when disposing the object.
		/// </summary>        
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Also stops any running download and deletes its file.
			Cancel();
		}
	}
}
