/*
 * A panel that stacks a toolbar, a hidden find bar, a progress bar, a status label and a
 * platform-created viewer widget, and loads either a local file or a downloaded temp file into
 * that viewer. Both LoadFile and DownloadAndLoad call UnloadFile first, which cancels any running
 * WebClient, unloads the viewer and deletes the current temp file. ShowingProgress switches
 * between the progress/status pair and the viewer widget. A DownloadState object carries the
 * panel, URL and temp path into the WebClient callbacks. A static list of live panels lets
 * UnloadViewersOf release a path from every panel that shows it.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Xwt;
using Color = Xwt.Drawing.Color;
using static WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio._xxxxxx_x_x_____x______
{
	/// <summary>
	/// Panel that shows a document with a find bar, and can download a file from a URL to show it.
	/// </summary>
	public class FileViewer : VBox
	{
		/// <summary>
		/// The file currently loaded in this viewer, or null.
		/// </summary>
		private string _filePath;

		/// <summary>
		/// Widget returned by the platform together with PdfViewer; it is hidden whenever
		/// ShowingProgress is true.
		/// </summary>
		private Xwt.Widget _viewerWidget;
		private ProgressBar _progressBar;
		private _xx_xx___xxxx_x_xx__xxx _toolbar;
		private Label _statusLabel;
		/// <summary>
		/// Size thresholds, checked only on the first layout, that decide which viewer settings are
		/// switched.
		/// </summary>
		private const int NarrowWidth = 500;
		private const int ShortHeight = 500;
		private const int WideWidth = 1200;
		/// <summary>
		/// Client of the running download; non-null tells UnloadFile there is a download to cancel.
		/// </summary>
		private WebClient _webClient;
		private string _tempFile;
		/// <summary>
		/// Set when a download starts and cleared when UnloadFile cancels it; OnCompleted reads it
		/// to choose between hiding the progress view and loading.
		/// </summary>
		private bool _downloading;
		/// <summary>
		/// Last searched text, compared in Find to decide whether to start a new search or just
		/// step.
		/// </summary>
		private string _lastFindText;

		private HBox _findBar;
		private WelreLio._xxxxxx_x_x_____x______._x__x_xxxx___x___xx_x_._x____xxxx_xxx____x_x__ _findEntry;
		private _x_x__xx__x__x__xxxxxx__ _findNextButton;
		private _x_x__xx__x__x__xxxxxx__ _findPreviousButton;
		private _x_x__xx__x__x__xxxxxx__ _closeFindButton;

		private __x_xx_x_x__xxxxxxxx___x _findCountLabel;

		/// <summary>
		/// The PDF viewer shown in this panel.
		/// </summary>
		public IPdfViewer PdfViewer { get; private set; }

		/// <summary>
		/// Unloads the file at <paramref name="path" /> from every viewer showing it and returns those viewers.
		/// </summary>
		internal static List<FileViewer> UnloadViewersOf(string path)
		{
			// Paths match by plain string equality, so a differently written path to the same file
			// does not match.
			var unloaded = new List<FileViewer>();
			foreach (var viewer in _viewers)
			{
				if (viewer._filePath == path)
				{
					viewer.UnloadFile();
					unloaded.Add(viewer);
				}
			}
			return unloaded;
		}

		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			// Runs once, only while _firstLayout is set and the helper check on this panel passes;
			// later bound changes skip the block.
			if (_firstLayout && ____xx___x_x__xxxxx_xx__._x_xx__x_xx__xx_xx_x_xxx(this))
			{
				_firstLayout = false;
				// Example: a panel 400 wide is under NarrowWidth (500), so the flag is cleared.
				if ((ScreenBounds.Width < NarrowWidth && PdfViewer._x___________xxxxx_xx___))
					PdfViewer._x___________xxxxx_xx___ = false;
				if (PdfViewer._x___________xxxxx_xx___ && PdfViewer.__x____x_x__x__xxxxxxx__)
				{
					// Example: 450 high and 1000 wide gives height < 500 and width < 1200, so the
					// first property is set; at 1300 wide the second one is set instead.
					if (ScreenBounds.Height < ShortHeight)
					{
						if (ScreenBounds.Width < WideWidth)
							PdfViewer.__x___xxx_xxx____x__x_x = true;
						else
							PdfViewer.______x_____xxx__x_xx_x_ = true;
					}
				}
				// Refreshes the toolbar so it reflects the settings just changed.
				_toolbar.__xx_x__xx__xx_x___xxx_();
			}
		}

		// Only the first layout adapts the viewer to the panel's size.
		private bool _firstLayout = true;

		public FileViewer()
		{
			// Registered here and removed in Dispose, so _viewers lists only panels that are not
			// yet disposed.
			_viewers.Add(this);

			_viewerWidget = ___xxxx_x_x_xx__x_____x.Platform._x_x_xx_x__xxxxx____x_x_(out IPdfViewer viewer);
			PdfViewer = viewer;
			// Each time the viewer raises this event, the count label is refilled from a localized
			// template with the viewer's current count value.
			PdfViewer._x_x__x_xx_x_x___x_xx_xx += (sender, e) =>
			{
				_findCountLabel.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("ñ¦¹¢¹¸\u0083Ã¤\u009Fe$\\ykEEQH", ""), new string[] { PdfViewer.__x__x___xx______x_x__x.ToString() ?? "" });
			};

			// Picks initial viewer settings from the platform configuration.
			switch (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x__xx__x___x_xxx___)
			{
				case ___x___xxx__x__x_x_xx__.__x_xxx__x__x___xx____x:
				{
					PdfViewer.__x___xxx_xxx____x__x_x = true;
					break;
				}
				case ___x___xxx__x__x_x_xx__.___x_x__x__x_xxxx_xxx_x_:
				{
					PdfViewer._xxx______xxxxxx_xxxxxxx = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx__xxxxx____x___x_x_xx;
					break;
				}
				default:
				{
					// If the viewer does not keep the value just set, the fallback property is
					// turned on instead.
					PdfViewer.__x____x_x__x__xxxxxxx__ = true;
					if (!PdfViewer.__x____x_x__x__xxxxxxx__)
						PdfViewer.__x___xxx_xxx____x__x_x = true;
					break;
				}
			}

			_toolbar = new _xx_xx___xxxx_x_xx__xxx(___xxxxx_xx___x_x____x_x._x_x__x_xx_xxx_________, null, 34d)
			{
				BackgroundColor = _x_x_xx_x__xx___x_xxx_._xx____xxxxxx_xx_x_xxx_
			};

			BuildFindBar();

			_progressBar = new ProgressBar();
			_statusLabel = new __x_xx_x_x__xxxxxxxx___x { Margin = 5 };

			// Packing order is the vertical order; only the viewer widget expands and fills the
			// remaining space.
			PackStart(_toolbar);
			PackStart(_findBar);
			PackStart(_progressBar);
			PackStart(_statusLabel);
			PackStart(_viewerWidget, true, true);
			// Starts with the viewer shown and the progress bar and status label hidden.
			ShowingProgress = false;
			BackgroundColor = _x_x_xx_x__xx___x_xxx_._x_______xx__xxxxx____xx;
			Spacing = 0;
		}

		protected override void Dispose(bool disposing)
		{
			// The file is unloaded before base disposal, so a download is cancelled and the temp
			// file deleted while the widgets still exist; the panel leaves the registry last.
			UnloadFile();
			base.Dispose(disposing);
			_viewers.Remove(this);
		}

		// Find bar above the content, hidden until shown.
		private void BuildFindBar()
		{
			// Stays hidden until FindBarVisible is set to true.
			_findBar = new HBox { Spacing = 0, Visible = false };

			_findEntry = new WelreLio._xxxxxx_x_x_____x______._x__x_xxxx___x___xx_x_._x____xxxx_xxx____x_x__(Ixlerio.__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x.Search, true, false, true)
			{
				MarginTop = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 5 : 2,
				MarginBottom = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 2 : 0,
				MarginLeft = 5,
				MarginRight = 2,
				___xxx_xxxxx__x_xx_xxx__ =
								WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", "Ë¿\u001Aå\u0088Ð;"), 0, false),
			};

			_findNextButton = new _x_x__xx__x__x__xxxxxx__(DecodeString("", "4 <·\u0082÷zü¨Ø\u0086@\u001B"), DecodeString("g_C[6\t73\u0015\u0007\u001DX3áóæ", "")) { MarginTop = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 2 : 0 };
			_findPreviousButton = new _x_x__xx__x__x__xxxxxx__(DecodeString("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u0092\u008C\u009E\u0094\u008B.IaayP\u0004aJZ0c$5\u0005", "q[\u0090Öá"), DecodeString("'\u001F\u0003\u001BöÉ÷óÕÇÝ\u0098í¶®¤", "")) { MarginTop = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 2 : 0 };
			_closeFindButton = new _x_x__xx__x__x__xxxxxx__(DecodeString("åÐÚ\u0084¿µ²\u008CÇ´\u0092\u008Dmy{k\u000C`]VY ?}\u0014\u000E\u001C\n\u0005SÊäæüÓ\u0089êÚÒ¦ä¡¶¸", ""), DecodeString("", "")) { MarginRight = 2, MarginTop = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 2 : 0 };

			// Return and NumPadEnter search forward, Escape closes the bar and refreshes the
			// toolbar; other keys are left unhandled and pass on.
			_findEntry.KeyPressed += (sender, e) =>
			{
				switch (e.Key)
				{
					case Key.Return:
					case Key.NumPadEnter:
					{
						Find(true);
						e.Handled = true;
						return;
					}
					case Key.Escape:
					{
						CloseFindBar();
						UpdateToolbar();
						e.Handled = true;
						return;
					}
				}
			};
			// The minimum width keeps the buttons from shifting as the count text changes length.
			_findCountLabel = new __x_xx_x_x__xxxxxxxx___x { MinWidth = 80, TextAlignment = Alignment.Center };

			_closeFindButton._xx_xxxxxxx_x__xxx__ += OnCloseFindClicked;
			_findNextButton._xx_xxxxxxx_x__xxx__ += OnFindNextClicked;
			_findPreviousButton._xx_xxxxxxx_x__xxx__ += OnFindPreviousClicked;

			// Only the entry expands; the buttons and count label keep their natural size.
			_findBar.PackStart(_findEntry, true);
			_findBar.PackStart(_findPreviousButton);
			_findBar.PackStart(_findNextButton);
			_findBar.PackStart(_findCountLabel);
			_findBar.PackStart(_closeFindButton);
			_findBar.HeightRequest = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 30 : 25;
			_findBar.MarginBottom = 1;
			_findBar.BackgroundColor = _x_x_xx_x__xx___x_xxx_._xx____xxxxxx_xx_x_xxx_;
		}

		/// <summary>
		/// Sets the text of the find box.
		/// </summary>
		public void SetFindText(string text)
		{
			// Only sets the text; no search runs until Find is called.
			_findEntry._xx____x___xx_x_xxx_x_x = text;
		}

		private void OnFindPreviousClicked(object sender, EventArgs e)
		{
			Find(false);
		}

		private void OnFindNextClicked(object sender, EventArgs e)
		{
			Find(true);
		}

		/// <summary>
		/// Finds the find box's text in the document, forward or backward. An empty box clears the find.
		/// </summary>
		public void Find(bool forward)
		{
			// Empty text clears the highlights, the count and the last text, so the next non-empty
			// text starts a fresh search.
			if (_findEntry._xx____x___xx_x_xxx_x_x.Length == 0)
			{
				PdfViewer._____xxxxx_____x____xx__();
				_findCountLabel.Text = "";
				_lastFindText = "";
				return;
			}
			// A changed text starts a new search before stepping; the same text only steps.
			// Example: pressing Enter twice on "ab" starts the search once and then steps twice.
			if (_lastFindText != _findEntry._xx____x___xx_x_xxx_x_x)
				PdfViewer._______x___x__xxxxxxxxx(_findEntry._xx____x___xx_x_xxx_x_x, false);
			PdfViewer.___xxxx__x___x_xx___xx__(forward);
			_lastFindText = _findEntry._xx____x___xx_x_xxx_x_x;
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, cast to char. Each text character
		/// is XORed with (seed + 7·i) mod 255; for example, with seed 100 and i = 3 the mask is
		/// 121. Because XOR undoes itself, applying the method again with the same key restores the
		/// input. Key characters after the fourth are not used.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			return new string(chars);
		}

		private void OnCloseFindClicked(object sender, EventArgs e)
		{
			CloseFindBar();
			UpdateToolbar();
		}

		public void CloseFindBar()
		{
			// Resets the same state as an empty search, then hides the bar; it does not refresh
			// the toolbar, so callers do that.
			PdfViewer._____xxxxx_____x____xx__();
			_findCountLabel.Text = "";
			_lastFindText = "";
			_findBar.Visible = false;
		}

		public bool FindBarVisible
		{
			get => _findBar.Visible;
			set
			{
				// Both branches end with a toolbar refresh.
				if (!value)
					CloseFindBar();
				else
				{
					_findBar.Visible = true;
					_findEntry.SetFocus();
				}
				UpdateToolbar();
			}
		}

		/// <summary>
		/// The full path of a new temp file to download into.
		/// </summary>
		private static string NewTempFilePath()
		{
			// The name is built from a decoded prefix, the counter and a decoded suffix. The
			// counter advances on each call, so names differ across all panels within the process.
			var path = ___xxxx_x_x_xx__x_____x.TempFiles._x_xx__xx_xx__xx_xxx__(DecodeString("", "âU\u0004®ÖtQ\u0011e»KRT")
								+ $"{_tempFileCounter}" + DecodeString("i>1:", ""));
			_tempFileCounter += 1;
			return path;
		}

		/// <summary>
		/// Loads the file at its local full path, showing any error in the status line.
		/// </summary>
		public void LoadFile(string path)
		{
			UnloadFile();
			var loaded = false;
			string error = null;
			if (File.Exists(path))
			{
				try
				{
					// _filePath is set only after the viewer accepts the file, so a failed load
					// leaves it null.
					PdfViewer.__xx__xx_xx_x__xx_x_x_xx(path);
					_filePath = path;
					ShowingProgress = false;
					UpdateToolbar();
					loaded = true;
				}
				catch (Exception ex) { error = ex.Message; }
			}
			else
				error = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", ""), 0, false);
			// On failure, the progress view is switched on but its bar is hidden, leaving only the
			// error text in place of the viewer.
			if (!loaded)
			{
				ShowingProgress = true;
				_progressBar.Visible = false;
				_statusLabel.Text = error;
				_log.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "") + path + DecodeString("\u009Eÿì", "") + error, System.Array.Empty<object>()), 270);
			}
		}

		/// <summary>
		/// Refreshes the toolbar.
		/// </summary>
		public void UpdateToolbar()
		{
			_toolbar.__xx_x__xx__xx_x___xxx_();
		}

		private bool ShowingProgress
		{
			get => _progressBar.Visible;
			set
			{
				_progressBar.Visible = value;
				_statusLabel.Visible = value;
				// The viewer widget is visible exactly when the progress view is not.
				_viewerWidget.Visible = !value;
			}
		}

		/// <summary>
		/// Downloads <paramref name="url" /> to a temp file in the background, showing its progress, and then
		/// loads it. A failure is shown in the status line.
		/// </summary>
		public void DownloadAndLoad(string url)
		{
			// The state object is filled before its handlers are attached to the client.
			var state = new DownloadState();
			state.Viewer = this;
			state.Url = url;
			UnloadFile();
			_progressBar.Fraction = 0;
			_statusLabel.Text = "";
			ShowingProgress = true;
			System.Net.WebClient client = new System.Net.WebClient();
			client.DownloadProgressChanged += state.OnProgress;
			var tempFile = state.TempFile = NewTempFilePath();
			client.DownloadFileCompleted += state.OnCompleted;
			// DownloadFileAsync returns immediately; progress and completion arrive later through
			// the state's callbacks.
			client.DownloadFileAsync(new Uri(state.Url), state.TempFile);
			_downloading = true;
			_tempFile = tempFile;
			_webClient = client;
		}

		/// <summary>
		/// Cancels a running download, unloads the viewer's file and deletes the temp file.
		/// </summary>
		public void UnloadFile()
		{
			// Cancels and disposes the client, then clears _downloading so OnCompleted for this
			// download only hides the progress view.
			if (_webClient != null) // if downloading
			{
				_webClient.CancelAsync();
				_webClient.Dispose();
				_downloading = false;
				_webClient = null;
			}

			// The viewer's unload is routed to the application thread.
			Xwt.Application.ExecuteOnApplicationThread(() => { PdfViewer._x_____xx_x_xxx_xx__xxx(); }, false);

			_filePath = null;
			// A failed delete is logged and not rethrown, so unloading still finishes.
			if (_tempFile != null && File.Exists(_tempFile))
			{
				try { System.IO.File.Delete(_tempFile); }
				catch (Exception)
				{
					_log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString(".\u000E\u001F\u0011áï²íÏ\u0087ÊÐÐ¦¾´ø\u00AD\u0083\u0080\u009B\u008Ff*A\\Y\u0006YQV2i6>2\0L", "÷ç·Ð\\ª\u007F") + _tempFile + DecodeString("av\u001B\r\u0007\u0017Y÷îâù¼ÁÏ\u0091ÜÚª¨\u00A0¾\u0086É\u009F\u0099ÞthgoC[D\u0019", ""), System.Array.Empty<object>()), 354);
				}
			}
		}

		/// <summary>
		/// Static logger shared by every panel and by DownloadState.
		/// </summary>
		private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger _log = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("", "D?Jg{Í\u000B=\u0004"));

		/// <summary>
		/// Static and starting at 1, so temp names stay distinct across panels.
		/// </summary>
		private static int _tempFileCounter = 1;

		private static List<FileViewer> _viewers = new List<FileViewer>();

		/// <summary>
		/// Holds the context of one download, so its callbacks know which panel, temp file and URL
		/// they belong to.
		/// </summary>
		private sealed class DownloadState
		{
			public FileViewer Viewer;
			public string TempFile;
			public string Url;

			/// <summary>
			/// Maps ProgressPercentage (0–100) to a fraction, e.g. 45 becomes 0.45.
			/// </summary>
			internal void OnProgress(object sender, System.Net.DownloadProgressChangedEventArgs e) { Viewer._progressBar.Fraction = e.ProgressPercentage / 100d; }

			internal void OnCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
			{
				try
				{
					if (!Viewer._downloading)
						Viewer.ShowingProgress = false; // cancelled
					else if (!e.Cancelled)
					{
						// Any exception raised while loading the temp file goes to the catch
						// below.
						Viewer.PdfViewer.__xx__xx_xx_x__xx_x_x_xx(TempFile);
						Viewer.ShowingProgress = false;
					}
				}
				catch (Exception ex)
				{
					Viewer._progressBar.Visible = false;
					// A temp file that exists and is non-empty shows the exception message; a
					// missing or 0-byte file shows a separate text instead.
					var hasContent = File.Exists(TempFile);
					if (hasContent && new FileInfo(TempFile).Length == 0)
					{
						hasContent = false;
					}
					if (hasContent)
						Viewer._statusLabel.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(FileViewer.DecodeString("\u0015%,\n\u001E]*óçíúøÉçÝØ¤®\u00A0²\u008C\u0087\u008C", "ÛµVh1¿\u000Bp^g\u008Ch\u0094"), new[] { ex.Message });
					else
						Viewer._statusLabel.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(FileViewer.DecodeString("B|gsQ\u0004wYV*(0\u000F\r-\u001F\0\u0010éãòþñÌÉ", "eoëFÆµ"), 0, false);
					// Logs the URL and the full exception text.
					FileViewer._log.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(FileViewer.DecodeString("ÜØÄËÅÈª¥¿ø¨\u008E\u0084\u0098\u009E#f~y{OCS\u001B&&'92\n\r\u0017\u001Få¨ßÒÛ\u0084ÍÛÕ¥ç", "x1r}³\u009Fú") + Url + FileViewer.DecodeString("À\"", "") + $"{ex}", System.Array.Empty<object>()), 327);
				}
			}
		}
	}
}
