/*
 * A VBox that hosts a platform PDF viewer widget under a toolbar, a search bar that starts hidden,
 * and a progress bar with a status label, and loads documents either from a local path or by
 * downloading a URL to a numbered temporary file. Each instance adds itself to a static list so
 * that a document path can be closed in every viewer showing it, and Dispose removes it again.
 * Both ways of loading first run the instance cleanup, which cancels a pending download, closes
 * the current document on the application thread and deletes the previously downloaded file. The
 * search buttons and the Enter key call one search method, which starts a new search only when the
 * text has changed and then steps forward or backward. On the first layout, thumbnails and zoom
 * mode are adjusted to the window size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using WelreLio._____x__x__x__xxx_______;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public class ___xx__x__xx_xxxx____xx_ : VBox
	{
		/// <summary>
		/// Set only after a local file loads without error, and reset to null by the instance
		/// cleanup; the static cleanup compares against it, so downloaded documents, which never
		/// set it, are not matched by path.
		/// </summary>
		private string _loadedPath;
		private Widget _viewerWidget;
		private ProgressBar _progressBar;
		private _xx__xxx_x_xxx_xx_xxxx__ _toolbar;
		private Label _statusLabel;
		private System.Net.WebClient _webClient;
		private string _downloadedFilePath;
		/// <summary>
		/// Cleared by the cleanup before the download's completion event can fire, so that handler
		/// can tell a cancelled download from a finished one.
		/// </summary>
		private bool _isDownloading;
		/// <summary>
		/// Text of the last search sent to the viewer; while the entry still holds the same text,
		/// the next search only steps to another match instead of searching again.
		/// </summary>
		private string _lastSearchText;
		private HBox _searchBar;
		private __xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_ _searchEntry;
		private __xxxxxx_x__xxxx_xx___xx _findNextButton;
		private __xxxxxx_x__xxxx_xx___xx _findPreviousButton;
		private __xxxxxx_x__xxxx_xx___xx _closeSearchButton;
		private ______x_x_xxx______x__x _matchLabel;
		/// <summary>
		/// Makes the size-based adjustments in OnBoundsChanged run only once, after the layout
		/// helper first reports true.
		/// </summary>
		private bool _isFirstLayout = true;

		/// <summary>
		/// Window thresholds in screen units for the first-layout adjustments.
		/// </summary>
		private const int NarrowWidth = 500;
		private const int ShortHeight = 500;
		private const int WideWidth = 1200;

		// Static list to track all live viewer instances
		private static List<___xx__x__xx_xxxx____xx_> _instances = new List<___xx__x__xx_xxxx____xx_>();

		// Public property to access the PdfViewer instance
		public IPdfViewer _x__xx_xxxx_x_xx_xxx_xx { get; private set; }
		/// <summary>
		/// Shared by all instances and incremented on each call to GetTempFilePath, so viewers in
		/// the same process get distinct temporary file names starting from 1.
		/// </summary>
		private static int _tempFileCounter = 1;
		private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger _logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("½\u0098\u0092¼tl}u\u000CmUDU1##t1\u000C\t \u0014áü÷ëèÈÝÁ", ""));

		// Class method to cleanup PDF viewers for a specific document path
		internal static List<___xx__x__xx_xxxx____xx_> _xxx_xx____xxx_x_xxx_x__(string documentPath)
		{
			// The instance cleanup does not touch _instances, so it is safe to call it inside this
			// foreach; the viewers it cleaned are returned to the caller, and an empty list means
			// none matched.
			var cleaned = new List<___xx__x__xx_xxxx____xx_>();
			foreach (var viewer in _instances)
			{
				if (viewer._loadedPath == documentPath)
				{
					viewer._xxx_xx____xxx_x_xxx_x__();
					cleaned.Add(viewer);
				}
			}

			return cleaned;
		}

		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			// The size checks wait until the layout helper accepts this widget, since ScreenBounds
			// may not be final before that.
			if (_isFirstLayout && TitleBarLayoutHelper._x_xx_______x_xxxxxxx__x(this))
			{
				_isFirstLayout = false;
				// A window narrower than 500 hides the thumbnails, and the zoom branch below then
				// does nothing.
				if (ScreenBounds.Width < NarrowWidth)
				{
					if (_x__xx_xxxx_x_xx_xxx_xx.ThumbnailsVisible)
					{
						_x__xx_xxxx_x_xx_xxx_xx.ThumbnailsVisible = false;
					}
				}
				if (_x__xx_xxxx_x_xx_xxx_xx.ThumbnailsVisible)
				{
					if (_x__xx_xxxx_x_xx_xxx_xx.FitToPage)
					{
						// Example: thumbnails shown, FitToPage on, window 800 by 400: the height
						// is under 500 and the width under 1200, so FitToWidth is set; at 1400 by
						// 400 ActualSize is set instead.
						if (ScreenBounds.Height < ShortHeight)
						{
							if (ScreenBounds.Width < WideWidth)
							{
								_x__xx_xxxx_x_xx_xxx_xx.FitToWidth = true;
							}
							else
							{
								_x__xx_xxxx_x_xx_xxx_xx.ActualSize = true;
							}
						}
					}
				}
				// Refreshes the toolbar so it reflects any zoom or thumbnail change made above.
				_toolbar.____x__xx__xx_xx__x__x_x();
			}
		}

		private static string DecodeString(string encoded, string key)
		{
			// The seed is the sum of the first four key characters, so the key must have at least
			// four.
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				// Each character is XORed with a mask that grows by 7 per position modulo 255; for
				// example, a seed of 200 at position 3 gives (200 + 21) % 255 = 221.
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			}

			return new string(chars);
		}

		public ___xx__x__xx_xxxx____xx_()
		{
			// Add this instance to the static tracking list
			_instances.Add(this);

			// Create platform-specific PdfViewer instance
			_viewerWidget =
				_x_xx__xx__x_xxx___x_xx_.Platform._xxx__xx__xxxxx_x_xxx__(out var pdfViewer);
			// The platform factory returns the widget to pack and hands out the viewer interface
			// through the out parameter; both refer to the same viewer.
			_x__xx_xxxx_x_xx_xxx_xx = pdfViewer;

			// Subscribe to events from the PdfViewer instance
			_x__xx_xxxx_x_xx_xxx_xx._x__xx___x___x_xx__x____ += (sender,
				e) =>
			{
				// Rewrites the match label from the viewer's match value each time the viewer
				// raises this event.
				_matchLabel.Text = __xx__x___x__x__x_x____x.GetText(DecodeString("øÙ°¹°¿ºÈ½\u0090\u009D-Gpl|NHG", "½\u0017\u000EÒ£"), _x__xx_xxxx_x_xx_xxx_xx._x_xxx__x___xx____x___.ToString() ?? "");
			};

			// Determine the appropriate UI constellation mode from the strategy
			switch (_x_xx__xx__x_xxx___x_xx_.Settings._xxx_xx__x_x_x____xx_xx)
			{
				case _x_xx_x__xxxxxxxxxx_xx._x_xxxxx_____x__xxx_xx:
					_x__xx_xxxx_x_xx_xxx_xx.FitToWidth = true;
					break;

				case _x_xx_x__xxxxxxxxxx_xx._xxx_xx_xxxxx___x_xxx_:
					_x__xx_xxxx_x_xx_xxx_xx.Zoom =
						_x_xx__xx__x_xxx___x_xx_.Settings.__xxx__x_x__xx_x_xx_x__;
					break;

				case _x_xx_x__xxxxxxxxxx_xx.____x_xxx_xxx___xx__x_x_:
				default:
					// Standard mode is the default
					_x__xx_xxxx_x_xx_xxx_xx.FitToPage = true; // Default to title bars
					// Reads FitToPage back after setting it and falls back to FitToWidth if the
					// viewer did not keep it.
					if (!_x__xx_xxxx_x_xx_xxx_xx.FitToPage)
					{
						_x__xx_xxxx_x_xx_xxx_xx.FitToWidth = true;
					}

					break;
			}

			_toolbar = new _xx__xxx_x_xxx_xx_xxxx__(MainMenu._x_____xx__x____xxx__x, null, 34)
				{ BackgroundColor = GuiColors.___xx___xxx_xxxxx__xx_x };
			// Must run before the PackStart calls, since it creates _searchBar and _matchLabel.
			BuildSearchBar();
			_progressBar = new ProgressBar();
			_statusLabel = new Label { Margin = 5 };

			PackStart(_toolbar);
			PackStart(_searchBar);
			PackStart(_progressBar);
			PackStart(_statusLabel);
			// Only the viewer widget expands; the bars above keep their natural height.
			PackStart(_viewerWidget, true, true);
			// Starts with the status area hidden and the viewer shown.
			IsStatusVisible = false;
			BackgroundColor = GuiColors._xx__xxx_x_x_xxx___x_xx;

			Spacing = 0;
		}

		protected override void Dispose(bool disposing)
		{
			// Cleanup runs before base disposal, so the download and document are released while
			// the widgets still exist; the instance stays in the static list until this point.
			this._xxx_xx____xxx_x_xxx_x__();
			base.Dispose(disposing);
			_instances.Remove(this);
		}


		private void BuildSearchBar()
		{
			// Hidden until the search property is set to true.
			_searchBar = new HBox { Spacing = 0, Visible = false };

			_searchEntry = new __xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_(Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.Group, true,
				false, true)
			{
				MarginTop = ____x__xxxxxxx__xxxx_.IsMac ? 5 : 2,
				MarginBottom = ____x__xxxxxxx__xxxx_.IsMac ? 2 : 0,
				MarginLeft = 5,
				MarginRight = 2,
				__x__xx_x_xxx_x____xxx_ = __xx__x___x__x__x_x____x.GetText(DecodeString("²k\u007FwjeCGAS1d\u001711\u0002", "0Ü(Ç\u001E®\u0014hv"), 0, false)
			};
			_findNextButton = new __xxxxxx_x__xxxx_xx___xx(DecodeString("æÑ¥\u0085¼´µ\u008DÄµ\u009Dslzzl\rc\\YX#>z\u0015\r\u001D\u0015\u0004PËãçÿÒ\u0086áÓÅ°å¢·\u0087", "í´\\³à["),
				DecodeString("", ""))
				{ MarginTop = ____x__xxxxxxx__xxxx_.IsMac ? 2 : 0 };
			_findPreviousButton = new __xxxxxx_x__xxxx_xx___xx(DecodeString("", "\\¶/\t×²[µ\u0087×Áã'Qj\t"),
				DecodeString("", "Áàbä7¯0?Ü½")) { MarginTop = ____x__xxxxxxx__xxxx_.IsMac ? 2 : 0 };
			_closeSearchButton = new __xxxxxx_x__xxxx_xx___xx(DecodeString(
					"àÓ§\u008B¢¶·\u008BÂ·\u009Fqbdxn\u000Be^[&-<x\u0013\u000B\u001F\u0017\n®ÉááùÐ\u0084õ×Ñ£ã¤µ\u0085",
					"h½»Ò},\t;b1A"),
				DecodeString("ÁùéÁØ÷Ý©³¡§ò§\u0085\u009F\u009D", ""))
				{ MarginRight = 2, MarginTop = ____x__xxxxxxx__xxxx_.IsMac ? 2 : 0 };

			_searchEntry.KeyPressed += (sender, e) =>
			{
				// Enter searches forward, and Escape closes the search and refreshes the toolbar;
				// both mark the key handled so it is not passed on.
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					__xxx_x_xxx_xxx_xxx_(true);
					e.Handled = true;
				}
				else if (e.Key == Key.Escape)
				{
					_x__x__x_____x_____xx__x();
					___x_xxx__x_xxxxxxx_xx_x();
					e.Handled = true;
				}
			};

			_matchLabel = new ______x_x_xxx______x__x { MinWidth = 80, TextAlignment = Alignment.Center };

			_closeSearchButton.___xx___xx__xxx______x += OnCloseSearchClicked;
			_findNextButton.___xx___xx__xxx______x += OnFindNextClicked;
			_findPreviousButton.___xx___xx__xxx______x += OnFindPreviousClicked;

			_searchBar.PackStart(_searchEntry, true);
			_searchBar.PackStart(_findPreviousButton);
			_searchBar.PackStart(_findNextButton);
			_searchBar.PackStart(_matchLabel);
			_searchBar.PackStart(_closeSearchButton);

			_searchBar.HeightRequest = ____x__xxxxxxx__xxxx_.IsMac ? 30 : 25;
			_searchBar.MarginBottom = 1;

			_searchBar.BackgroundColor = GuiColors.___xx___xxx_xxxxx__xx_x;
		}

		public void _xx_xxxx_xxx_xx_x_xxxx_(string searchText)
		{
			_searchEntry.___xx_____xxxxxxx_xx_xx = searchText;
		}

		private void OnFindPreviousClicked(object sender, EventArgs e)
		{
			__xxx_x_xxx_xxx_xxx_(false);
		}

		private void OnFindNextClicked(object sender, EventArgs e)
		{
			__xxx_x_xxx_xxx_xxx_(true);
		}

		public void __xxx_x_xxx_xxx_xxx_(bool forward)
		{
			// Empty text resets the viewer's search state and the cached text instead of
			// searching.
			if (_searchEntry.___xx_____xxxxxxx_xx_xx.Length == 0)
			{
				_x__xx_xxxx_x_xx_xxx_xx.__x_xx_xx__x__x_xxxx__x_();
				_matchLabel.Text = "";
				_lastSearchText = "";
				return;
			}

			// Example: after typing "abc", the first Enter calls FindText and then steps; a second
			// Enter with "abc" unchanged only steps.
			if (_lastSearchText != _searchEntry.___xx_____xxxxxxx_xx_xx)
			{
				_x__xx_xxxx_x_xx_xxx_xx.FindText(
					_searchEntry.___xx_____xxxxxxx_xx_xx, false);
			}

			_x__xx_xxxx_x_xx_xxx_xx._x___x_xxx____xxx_xx__x_(forward);
			_lastSearchText = _searchEntry.___xx_____xxxxxxx_xx_xx;
		}

		private void OnCloseSearchClicked(object sender, EventArgs e)
		{
			_x__x__x_____x_____xx__x();
			___x_xxx__x_xxxxxxx_xx_x();
		}

		public void _x__x__x_____x_____xx__x()
		{
			// Resets the viewer search, the match label and the cached text, so the next search
			// runs FindText again even for the same text.
			_x__xx_xxxx_x_xx_xxx_xx.__x_xx_xx__x__x_xxxx__x_();
			_matchLabel.Text = "";
			_lastSearchText = "";
			_searchBar.Visible = false;
		}

		public bool ___xxx______xx_xxx_x_x
		{
			get => _searchBar.Visible;
			set
			{
				// Both branches end with a toolbar refresh, so toolbar state follows the search
				// bar's visibility.
				if (!value)
				{
					_x__x__x_____x_____xx__x();
				}
				else
				{
					_searchBar.Visible = true;
					_searchEntry.SetFocus();
				}

				___x_xxx__x_xxxxxxx_xx_x();
			}
		}


		private static string GetTempFilePath()
		{
			var path = _x_xx__xx__x_xxx___x_xx_._x_x_x__x_x__x_____xx_xx._xxx__xxxx_xxx_xx_x_(DecodeString(
				"", "bT[½î\u0092\u0005Aá") + _tempFileCounter + DecodeString("æ¿²»", "Q\u008C<®¶ÜR_"));
			// The counter is incremented after the path is built, so the first call uses 1.
			_tempFileCounter++;
			return path;
		}


		public void ___xx__x___xxx_x___x__xx(string filePath)
		{
			// Cleanup first, so the previous document is closed and any pending download is
			// cancelled before the new file loads.
			this._xxx_xx____xxx_x_xxx_x__();
			var loaded = false;
			string errorMessage = null;
			if (File.Exists(filePath))
			{
				try
				{
					_x__xx_xxxx_x_xx_xxx_xx.LoadDocument(filePath);
					_loadedPath = filePath;
					IsStatusVisible = false;
					___x_xxx__x_xxxxxxx_xx_x();
					loaded = true;
				}
				catch (Exception ex)
				{
					errorMessage = ex.Message;
				}
			}
			else
			{
				// A missing file takes the same error path as a failed load: the status label
				// shows the message and the failure is logged.
				errorMessage = __xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false);
			}

			if (!loaded)
			{
				IsStatusVisible = true;
				// The progress bar is hidden after the status area is shown, so only the error
				// text appears.
				_progressBar.Visible = false;
				_statusLabel.Text = errorMessage;
				_logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "®K\u0001÷G\u008Fc½") +
				                                                               filePath +
				                                                               DecodeString("=\u001E\u000B", "") + errorMessage, Array.Empty<object>()), 270);
			}
		}

		public void ___x_xxx__x_xxxxxxx_xx_x()
		{
			_toolbar.____x__xx__xx_xx__x__x_x();
		}

		private bool IsStatusVisible
		{
			// The getter reads only the progress bar's visibility.
			get => _progressBar.Visible;
			set
			{
				_progressBar.Visible = value;
				_statusLabel.Visible = value;
				// The status area and the viewer are shown exclusively: one is visible while the
				// other is hidden.
				_viewerWidget.Visible = !value;
			}
		}

		public void __x__x__xxxxx__x_xxxxx_(string url)
		{
			this._xxx_xx____xxx_x_xxx_x__();
			_progressBar.Fraction = 0;
			_statusLabel.Text = "";
			IsStatusVisible = true;
			var webClient = new System.Net.WebClient();
			webClient.DownloadProgressChanged += (sender, 
				e) =>
				 {
					 // ProgressPercentage runs from 0 to 100 and is scaled to the bar's 0 to 1
					 // fraction, so 45 becomes 0.45.
					 _progressBar.Fraction = e.ProgressPercentage / 100.0;
				 };


			var tempFilePath = GetTempFilePath();
			webClient.DownloadFileCompleted += (sender, e) =>
				 {
					 try
					 {
						 // _isDownloading is false here only when cleanup ran after the download
						 // started, so the handler just hides the status area.
						 if (!_isDownloading)
						 {
							 // Download was cancelled by user
							 IsStatusVisible = false;
						 }
						 else if (!e.Cancelled)
						 {
							 _x__xx_xxxx_x_xx_xxx_xx.LoadDocument(tempFilePath);
							 IsStatusVisible = false;
						 }
					 }
					 catch (Exception ex)
					 {
						 _progressBar.Visible = false;
						 // A file that is missing or zero bytes long counts as not downloaded and
						 // gets a different message than a file whose load failed.
						 bool fileDownloaded = File.Exists(tempFilePath);
						 if (fileDownloaded && new FileInfo(tempFilePath).Length == 0) fileDownloaded = false;
						 if (fileDownloaded)
						 {
							 _statusLabel.Text = __xx__x___x__x__x_x____x.GetText(DecodeString("M}drV\u0005bK/%\"01/\u0005\u0010\u001C\u0016èêÄÿÄ", "Ê?¡\\gS0"), ex.Message);
						 }
						 else
						 {
							 _statusLabel.Text = __xx__x___x__x__x_x____x.GetText(DecodeString("áÙÀÖ²é\u0088´µ\u008F\u008F\u0095¬oCabrOEP\\o\"+", "\u0008NZóð`¯\u009ENµ·ö¬\u001E"), 0, false);
						 }

						 _logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("ÀôðÿÑÜÆÙÓä¼º°\u008C\u0082Î\u0099\u0093eo{wG\u0007JZK-&>9;\u0003\tT+ÆÏ°ñ÷ÉÉ\u0093", "") + url + DecodeString("PQ", "") + ex, Array.Empty<object>()), 327);
					 }
				 };

			webClient.DownloadFileAsync(new Uri(url), tempFilePath);
			// These fields are set right after the download starts, so a later cleanup can cancel
			// it and delete its file.
			_isDownloading = true;
			_downloadedFilePath = tempFilePath;
			_webClient = webClient;
		}

		public void _xxx_xx____xxx_x_xxx_x__()
		{
			// Cancel any ongoing download BEFORE cleanup
			if (_webClient != null)
			{
				_webClient.CancelAsync();
				// _isDownloading is cleared here, so a completion event raised by the cancellation
				// hides the status area instead of loading the partial file.
				_webClient.Dispose();
				_isDownloading = false;
				_webClient = null;
			}

			// CloseDocument is run through the application thread, so cleanup can be started from
			// any thread.
			Application.ExecuteOnApplicationThread(() =>
			{
				_x__xx_xxxx_x_xx_xxx_xx.CloseDocument();
			}, false);
			_loadedPath = null;

			// Delete the file downloaded from the network.
			if (_downloadedFilePath != null)
			{
				// _downloadedFilePath is not cleared, and this existence check keeps later
				// cleanups from trying to delete the same file again.
				if (File.Exists(_downloadedFilePath))
				{
					try
					{
						File.Delete(_downloadedFilePath);
					}
					catch (Exception)
					{
						// A failed delete is only logged, so cleanup still finishes and loading
						// can continue.
						_logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "\u000C9¼\u008D}$\u0089\u0096j{¡qp") + _downloadedFilePath +
						                                                              DecodeString("", "\"\u001CJ¬º<\u0008¼OÝ"), Array.Empty<object>()), 354);
					}
				}
			}
		}
	}
}
