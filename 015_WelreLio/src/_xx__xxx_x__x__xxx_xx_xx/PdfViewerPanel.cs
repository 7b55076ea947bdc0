/*
 * A panel that shows a PDF in an embedded viewer, with a toolbar, a hidden search bar and a status
 * area for progress and error messages. Local files go straight to the viewer, while URLs are
 * first downloaded with a WebClient into a numbered temporary path and then loaded. Each open
 * first calls CloseDocument, which cancels any running download, unloads the viewer and deletes
 * the downloaded file. Every live panel is kept in a static list, so a path can be closed in all
 * panels at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using Ixlerio;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_;
using Xwt;
using WelreLio.Design;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public class PdfViewerPanel : VBox
	{
		private string _openedFilePath;
		private Widget _viewerWidget;
		private ProgressBar _progressBar;
		private _xxxx__x__x_xxxx____xx_ _toolbar;
		private Label _messageLabel;
		private WebClient _webClient;
		private string _downloadedFilePath;
		private bool _isDownloading;
		private string _lastSearchText;
		private HBox _searchBar;
		private ___x_xx__xxxxxxxxx__xx_ _searchEntry;
		private _x___xxx____xxxx__x_x__x _findNextButton;
		private _x___xxx____xxxx__x_x__x _findPreviousButton;
		private _x___xxx____xxxx__x_x__x _closeSearchButton;
		private _xxx__xxx__x_xx_xx_x _matchCountLabel;

		public IPdfViewer PdfViewer
		{
			get;
			private set;
		}

		/// <summary>
		/// Closes every registered panel whose open path equals filePath and returns those panels.
		/// Only OpenFile sets that path, so panels showing a downloaded URL never match.
		/// </summary>
		internal static List<PdfViewerPanel> CloseDocument(string filePath)
		{
			List<PdfViewerPanel> result = new List<PdfViewerPanel>();
			foreach (PdfViewerPanel panel in Instances)
			{
				if (panel._openedFilePath == filePath)
				{
					panel.CloseDocument();
					result.Add(panel);
				}
			}
			return result;
		}

		/// <summary>
		/// Runs its body only once, on the first bounds change where the check on this panel
		/// passes. It then adjusts the viewer's flags to the screen size. For example, a width of
		/// 400 clears the first flag, so the later branch is skipped. With a width of 900 and a
		/// height of 450, and both flags set, the branch under 1200 is taken.
		/// </summary>
		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			if (this._isFirstLayout && ____x_xxxx_x____xx_x._____xxxxxxx____x____xx_(this))
			{
				this._isFirstLayout = false;
				if (base.ScreenBounds.Width < 500.0 && this.PdfViewer.__x__x_xx__xxx_x__x___)
				{
					this.PdfViewer.__x__x_xx__xxx_x__x___ = false;
				}
				if (this.PdfViewer.__x__x_xx__xxx_x__x___ && this.PdfViewer._x_x_xxxx_xxx_x__x__x_x)
				{
					if (base.ScreenBounds.Height < 500.0)
					{
						if (base.ScreenBounds.Width < 1200.0)
						{
							this.PdfViewer.__xxxx_xx_x_x_x_x__x_ = true;
						}
						else
						{
							this.PdfViewer.____xx__xxxxxx_xx_x___x_ = true;
						}
					}
				}
				// Refreshes the toolbar so it reflects the flags just changed.
				this._toolbar.__x_xx__x_xx_xx_____x_xx();
			}
		}

		/// <summary>
		/// Starts true and is cleared after the first qualifying layout, so screen-size adjustments
		/// are never repeated.
		/// </summary>
		private bool _isFirstLayout = true;


		private const int NarrowWidth = 500;

		private const int ShortHeight = 500;

		private const int WideWidth = 1200;

		public PdfViewerPanel()
		{
			// Registers the panel for the static CloseDocument; Dispose removes it again.
			Instances.Add(this);
			IPdfViewer ipdfViewer;
			// The factory returns both the widget to pack and the viewer interface that controls
			// it.
			this._viewerWidget = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._x___x____x_x_x__xxx_xx(out ipdfViewer);
			this.PdfViewer = ipdfViewer;
			// Each time the viewer raises this event, the match label shows localized text filled
			// with the viewer's current count value.
			this.PdfViewer.____xxxxx_xx_x__x_xx_xx_ += delegate(object sender, EventArgs e)
			{
				this._matchCountLabel.Text = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("\u00016)\u0012\t\u0008\u0013SÔïô·íÆÚÖÔ¦¹", "»e.ü÷>7(,"), new string[]
				{
					this.PdfViewer.___xx_xx_xxxxxx_____.ToString() ?? ""
				});
			};
			// Picks the viewer's initial mode from a shared setting.
			switch (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x___x_xx___x_xxx_xx_)
			{
			case _x_x_xxx_xx_x_xxx_x_xxx_.__xxxx___xx_:
				this.PdfViewer.__xxxx_xx_x_x_x_x__x_ = true;
				break;
			case _x_x_xxx_xx_x_xxx_x_xxx_.____xx_x__xx__x_x___:
				this.PdfViewer._xx___x__x_x_x__x___xxxx = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxxxxxxx_x_xx_xxx_xx_;
				break;
			default:
				this.PdfViewer._x_x_xxxx_xxx_x__x__x_x = true;
				// Reads the flag back after setting it and, if the viewer kept it false, sets the
				// other flag instead.
				if (!this.PdfViewer._x_x_xxxx_xxx_x__x__x_x)
				{
					this.PdfViewer.__xxxx_xx_x_x_x_x__x_ = true;
				}
				break;
			}
			this._toolbar = new _xxxx__x__x_xxxx____xx_(_xx_xxxx_x_xxxxxxx___x._xxxx_xxx_x________xxx_x, (IReadOnlyCollection<_x___xx__x___x_x_xxxxx__>)null, 34.0)
			{
				BackgroundColor = _x__x_xx__xxx_x_xx___._xx___xx_xx__x___x_xxx
			};
			this.BuildSearchBar();
			this._progressBar = new ProgressBar();
			this._messageLabel = new Label
			{
				Margin = 5.0
			};
			// Packing order gives the top-to-bottom layout; only the viewer widget expands to fill
			// the remaining space.
			base.PackStart(this._toolbar);
			base.PackStart(this._searchBar);
			base.PackStart(this._progressBar);
			base.PackStart(this._messageLabel);
			base.PackStart(this._viewerWidget, true, true);
			// Starts with the viewer shown and the progress bar and message hidden.
			this.ShowStatus = false;
			base.BackgroundColor = _x__x_xx__xxx_x_xx___.___xx_x__x__x_xxx__x__;
			base.Spacing = 0.0;
		}

		protected override void Dispose(bool disposing)
		{
			// Cancels any download and deletes the downloaded file before the base disposal, then
			// unregisters the panel.
			this.CloseDocument();
			base.Dispose(disposing);
			Instances.Remove(this);
		}

		private void BuildSearchBar()
		{
			// The bar starts hidden and is shown through IsSearchBarVisible.
			this._searchBar = new HBox
			{
				Spacing = 0.0,
				Visible = false
			};
			// macOS gets larger vertical margins here and on the buttons; the bar itself is also
			// taller there.
			this._searchEntry = new ___x_xx__xxxxxxxxx__xx_((_xxxxx____x__x____x_xxxx)1, true, false, true)
			{
				MarginTop = (double)(____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 5 : 2),
				MarginBottom = (double)(____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 2 : 0),
				MarginLeft = 5.0,
				MarginRight = 2.0,
				_xx__xxxx_xx_x__x__x_x_x = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("ÀúèÆÙôÜÖ²¢¦õ¤\u0080\u009E\u0093", "\u000B.!4\u0099Ò´"), 0, false)
			};
			this._findNextButton = new _x___xxx____xxxx__x_x__x(DecodeString("lW#\u000F&:\u000B\u0007^3\u001BöççõÑ\u0086æÛÜ£®¡÷®\u0088\u009A\u0090\u008F*E}mET\0{Y;>\u007F(1\u0001", ""), DecodeString("C{oGZuSW1#!t/\r\u0017\u0002", "Ühl[¹ö°"))
			{
				MarginTop = (double)(____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 2 : 0)
			};
			this._findPreviousButton = new _x___xxx____xxxx__x_x__x(DecodeString("vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u0084¾¬º\u0095Ãº\u0094wob6OTHB\u00152'7", "\u0003ÄÉ\u0090Eh"), DecodeString("", ""))
			{
				MarginTop = (double)(____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 2 : 0)
			};
			this._closeSearchButton = new _x___xxx____xxxx__x_x__x(DecodeString("&\u0011åÅüôõÍ\u0084õÝÌ\u00AD¹»«Ì\u00A0\u009D\u0096\u0099c~:UM]UD\u0010\u000B#'?\u0012F+\u0019\u0013á¥â÷Ç", "\u001B\u0001-)õA"), DecodeString("", "«\rc«MÜó-µ"))
			{
				MarginRight = 2.0,
				MarginTop = (double)(____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 2 : 0)
			};
			// Return or keypad Enter searches forward; Escape clears the search and hides the bar.
			// Marking the event handled keeps the key from reaching other handlers.
			this._searchEntry.KeyPressed += delegate(object sender, KeyEventArgs e)
			{
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					this.Search(true);
					e.Handled = true;
					return;
				}
				if (e.Key == Key.Escape)
				{
					this.ClearSearch();
					this.RefreshToolbar();
					e.Handled = true;
				}
			};
			this._matchCountLabel = new _xxx__xxx__x_xx_xx_x
			{
				MinWidth = 80.0,
				TextAlignment = Alignment.Center
			};
			this._closeSearchButton._xx__xxxx_xxx_x_xxxx__x += delegate(object sender, EventArgs e)
			{
				this.OnCloseSearchClicked(sender, e);
			};
			this._findNextButton._xx__xxxx_xxx_x_xxxx__x += delegate(object sender, EventArgs e)
			{
				this.OnFindNextClicked(sender, e);
			};
			this._findPreviousButton._xx__xxxx_xxx_x_xxxx__x += delegate(object sender, EventArgs e)
			{
				this.OnFindPreviousClicked(sender, e);
			};
			// Only the entry expands; the buttons and the count label keep their natural width.
			this._searchBar.PackStart(this._searchEntry, true);
			this._searchBar.PackStart(this._findPreviousButton);
			this._searchBar.PackStart(this._findNextButton);
			this._searchBar.PackStart(this._matchCountLabel);
			this._searchBar.PackStart(this._closeSearchButton);
			this._searchBar.HeightRequest = (double)(____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 30 : 25);
			this._searchBar.MarginBottom = 1.0;
			this._searchBar.BackgroundColor = _x__x_xx__xxx_x_xx___._xx___xx_xx__x___x_xxx;
		}

		public void SetSearchText(string text)
		{
			this._searchEntry.__xx______x____xx_xx_x__ = text;
		}

		private void OnFindPreviousClicked(object sender, EventArgs e)
		{
			this.Search(false);
		}

		private void OnFindNextClicked(object sender, EventArgs e)
		{
			this.Search(true);
		}

		/// <summary>
		/// XORs each character with a value derived from the key. The first four key characters are
		/// summed, then 7 times the index is added, and the result is taken modulo 255. For
		/// example, if the sum were 100, the character at index 2 would be XORed with 114.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] ^= (char)((int)(c + (char)(i * 7)) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// An empty entry clears the viewer's search state and forgets the last text. When the text
		/// differs from the last search, a new search is started before stepping, so pressing Enter
		/// again with the same text only moves to the next or previous match.
		/// </summary>
		public void Search(bool forward)
		{
			if (this._searchEntry.__xx______x____xx_xx_x__.Length == 0)
			{
				this.PdfViewer._x_x_xx____xx___x_x__();
				this._matchCountLabel.Text = "";
				this._lastSearchText = "";
				return;
			}
			if (this._lastSearchText != this._searchEntry.__xx______x____xx_xx_x__)
			{
				this.PdfViewer._x__x_xx____x__x__x___xx(this._searchEntry.__xx______x____xx_xx_x__, false);
			}
			this.PdfViewer.__x__x_x___x___xxxxxx_(forward);
			this._lastSearchText = this._searchEntry.__xx______x____xx_xx_x__;
		}

		private void OnCloseSearchClicked(object sender, EventArgs e)
		{
			this.ClearSearch();
			this.RefreshToolbar();
		}

		/// <summary>
		/// Resets the viewer's search, the count label and the remembered text, and hides the bar.
		/// Callers refresh the toolbar themselves.
		/// </summary>
		public void ClearSearch()
		{
			this.PdfViewer._x_x_xx____xx___x_x__();
			this._matchCountLabel.Text = "";
			this._lastSearchText = "";
			this._searchBar.Visible = false;
		}

		public bool IsSearchBarVisible
		{
			get
			{
				return this._searchBar.Visible;
			}
			set
			{
				// Hiding goes through ClearSearch so no search results stay active; showing
				// focuses the entry for immediate typing.
				if (!value)
				{
					this.ClearSearch();
				}
				else
				{
					this._searchBar.Visible = true;
					this._searchEntry.SetFocus();
				}
				this.RefreshToolbar();
			}
		}

		/// <summary>
		/// The static counter starts at 1 and rises on each call, so every download in the process
		/// gets a distinct numbered path.
		/// </summary>
		private static string GetDownloadFilePath()
		{
			string result = __x____x__x_xx_xxxx_xxx._xx__xxx_x__x_xxx_x___xx._x_x__xxx__xx___x_x_x_(DecodeString("", "") + string.Format("{0}", _downloadCounter) + DecodeString("\u0098Í\u00A0\u00AD", ""));
			_downloadCounter++;
			return result;
		}

		public void OpenFile(string filePath)
		{
			// Closing first means a failed open leaves the panel empty rather than showing the
			// previous document.
			this.CloseDocument();
			bool flag = false;
			string text = null;
			// Both failure cases fall through to the block below. A missing file gets a localized
			// message, while a load error reports the exception's message.
			if (File.Exists(filePath))
			{
				try
				{
					this.PdfViewer._____xx_____x_x__xx__x_(filePath);
					this._openedFilePath = filePath;
					this.ShowStatus = false;
					this.RefreshToolbar();
					flag = true;
				}
				catch (Exception ex)
				{
					text = ex.Message;
				}
			}
			else
			{
				text = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("KgnLX\u001Fh[ \u000E;.\u000E\r>\u0018\nÇéÕõÔÆË", "Å\u0014æM\u0099(ì"), 0, false);
			}
			// On failure, shows only the message label, with the progress bar hidden, and logs the
			// path together with the reason.
			if (!flag)
			{
				this.ShowStatus = true;
				this._progressBar.Visible = false;
				this._messageLabel.Text = text;
				Logger.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("HfiM[\u0010[Q$(:4\u0006H?2;¤íûõÅ\u0087", "p\u008BÓ=¡\u0001Ó!3") + filePath + DecodeString("êëø", "") + text, Array.Empty<object>()), 270);
			}
		}

		public void RefreshToolbar()
		{
			this._toolbar.__x_xx__x_xx_xx_____x_xx();
		}

		/// <summary>
		/// True shows the progress bar and message and hides the viewer; false does the reverse.
		/// The getter reads only the progress bar's visibility.
		/// </summary>
		private bool ShowStatus
		{
			get
			{
				return this._progressBar.Visible;
			}
			set
			{
				this._progressBar.Visible = value;
				this._messageLabel.Visible = value;
				this._viewerWidget.Visible = !value;
			}
		}

		/// <summary>
		/// Downloads asynchronously to a fresh temporary path and loads the file into the viewer
		/// when the download completes. The status area stays shown until then.
		/// </summary>
		public void OpenUrl(string url)
		{
			this.CloseDocument();
			this._progressBar.Fraction = 0.0;
			this._messageLabel.Text = "";
			this.ShowStatus = true;
			WebClient webClient = new WebClient();
			webClient.DownloadProgressChanged += delegate(object sender, DownloadProgressChangedEventArgs e)
			{
				// ProgressPercentage runs from 0 to 100, so 45 becomes a fraction of 0.45.
				this._progressBar.Fraction = (double)e.ProgressPercentage / 100.0;
			};
			string downloadPath = GetDownloadFilePath();
			webClient.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs e)
			{
				try
				{
					// CloseDocument clears _isDownloading before cancelling, so a cancelled
					// download only hides the status. A download that completes uncancelled is
					// loaded.
					if (!this._isDownloading)
					{
						this.ShowStatus = false;
					}
					else if (!e.Cancelled)
					{
						this.PdfViewer._____xx_____x_x__xx__x_(downloadPath);
						this.ShowStatus = false;
					}
				}
				catch (Exception ex)
				{
					this._progressBar.Visible = false;
					// A missing or zero-length file means nothing usable was received, which gets
					// a generic message; otherwise the exception's message is shown. Both cases
					// are logged with the URL.
					bool flag = File.Exists(downloadPath);
					if (flag && new FileInfo(downloadPath).Length == 0L)
					{
						flag = false;
					}
					if (flag)
					{
						this._messageLabel.Text = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("LbeqW\u0002cH.*#30(\u0004\u0013\u001DéééÅøÅ", "µø´¥TäÇ£ç\u0092\u000F_\t\u00A0\u009C"), new string[]
						{
							ex.Message
						});
					}
					else
					{
						this._messageLabel.Text = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("ÔêíÉß\u009Aý£\u00A0¼²º±\u0083·\u0095ug|x\u007FA|W\\", ""), 0, false);
					}
					Logger.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("Uo}@\\GS.&o!5\r\u0007\u0017YìèïñõÍÍ\u0091ÜÐ±£¸´\u0083\u008D\u0095\u0093ÞVIR;D@\\R\u001E", "") + url + DecodeString("¶³", "~t\u001Fzd") + string.Format("{0}", ex), Array.Empty<object>()), 327);
				}
			};
			webClient.DownloadFileAsync(new Uri(url), downloadPath);
			// These are set after starting, so CloseDocument can cancel this client and delete its
			// file. The completion handler runs later and sees _isDownloading as true.
			this._isDownloading = true;
			this._downloadedFilePath = downloadPath;
			this._webClient = webClient;
		}

		public void CloseDocument()
		{
			// Cancels and disposes any active download and clears the flag the completion handler
			// checks.
			if (this._webClient != null)
			{
				this._webClient.CancelAsync();
				this._webClient.Dispose();
				this._isDownloading = false;
				this._webClient = null;
			}
			// Unloads the viewer on the application thread, since this method can be called from
			// elsewhere.
			Application.ExecuteOnApplicationThread(delegate()
			{
				this.PdfViewer._x__xxx_x_xxx__x_x_x();
			}, false);
			this._openedFilePath = null;
			// A failure to delete the downloaded file is logged as a warning and does not stop the
			// close.
			if (this._downloadedFilePath != null && File.Exists(this._downloadedFilePath))
			{
				try
				{
					File.Delete(this._downloadedFilePath);
				}
				catch (Exception)
				{
					Logger.Warn(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("ÞþÏÁÑßâ½¿÷º\u0080\u0080\u0096\u008Eg)brsJXV\u001A\u0011\u000C\tv)\u0001\u0006\u0002Yæîâð¼", "ôÞg]×f¿\r") + this._downloadedFilePath + DecodeString("¡¶ÛÍÇ×\u0099·®¢¹ü\u0081\u008FÑ\u009CekkayG\n^V\u001F4('/\u0003\u001B\u0004Y", "\u007Fn_B"), Array.Empty<object>()), 354);
				}
			}
		}

		private static readonly ILogger Logger = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(DecodeString("øÛß\u0083º®¿³Ê¯\u0097\u008Aj|`f3tOTo)\"90.+\u0005\u0002\u000C", "Hí¾·Õ²]yà±;/Þ\u009Aì"));

		private static int _downloadCounter = 1;

		/// <summary>
		/// Holds every live panel; entries are added in the constructor and removed in Dispose.
		/// </summary>
		private static List<PdfViewerPanel> Instances = new List<PdfViewerPanel>();
	}
}
