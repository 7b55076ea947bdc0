/*
 * Hosts a PDF viewer widget in a vertical box, with a toolbar, a hidden search bar, a progress bar
 * and a message label packed above it. The viewer can open a local file or download one from a URL
 * into a numbered temporary file and load it once the download completes. Every load path first
 * calls the close method. That method cancels any running download, closes the document on the
 * application thread and deletes the last downloaded file. A static list tracks every live
 * instance, so callers can close a given file path in all viewers at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using WelreLio._solo_ui_lib__xxx_xx_xxx_x;
using WelreLio._xxx_x_xxxx__x_x___x_xx._x_x___x____xx_xx_x___x;
using WelreLio._xxx_x_xxxx__x_x___x_xx._x_x___x____xx_xx_x___x._xx_x_____xx_xxx__xxxx_x;
using WelreLio.garvabex;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio_ui_lib_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x;

public class __x_x_x______x_____xxx_x : VBox {
	public IPdfViewer _x__x_xxx_____xx_xx_x___ {
		get; private set;
	}

	static readonly ILogger Log = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x.GetLogger(
		DecodeString("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;LGLgQZ1(&\u0013\r\u001A\u0004", "JÁ|\u001C`"));

	private static int _tempFileCounter = 1;

	/// <summary>
	/// Walks every live instance and, for each one whose opened path equals filePath, closes it and
	/// collects it. Closing clears that viewer's path but leaves the list itself unchanged, so the
	/// loop can keep iterating. An empty list means no viewer had the file open.
	/// </summary>
	internal static List<__x_x_x______x_____xxx_x> _x___xx_xx_xx_x_xx_x___(string filePath) {
		var list = new List<__x_x_x______x_____xxx_x>();
		foreach (var viewer in Instances) {
			if (viewer._openedFile == filePath) {
				viewer._x___xx_xx_xx_x_xx_x___();
				list.Add(viewer);
			}
		}

		return list;
	}

	/// <summary>
	/// Only the first four key characters matter: their sum, as a char, is the base. Each text
	/// character is XORed with (base + 7·i) % 255. For example, with a base of 300, the character
	/// at i = 2 is XORed with (300 + 14) % 255 = 59. The mask stays below 255, so only the low byte
	/// changes.
	/// </summary>
	static string DecodeString(string text, string key) {
		var num = (char) (key[0] + key[1] +
		                  key[2] + key[3]);
		var array = text.ToCharArray();
		for (var i = 0; i < array.Length; i++) {
			array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
		}

		return new string(array);
	}

	private const int SmallHeight = 500;
	private const int NarrowWidth = 500;
	private const int WideWidth = 1200;

	/// <summary>
	/// Runs its body once, on the first bounds change where the static check passes for this
	/// widget. A width under 500 clears the viewer flag first. If both flags then hold and the
	/// height is under 500, a width under 1200 sets one flag and a wider view sets the other. At
	/// 800×400 the first is set; at 1300×400 the second.
	/// </summary>
	protected override void OnBoundsChanged() {
		base.OnBoundsChanged();
		if (_firstLayout && _________x__xxxx______x._x_xxxxxx__xxxxxx_xx_(this)) {
			_firstLayout = false;
			if (ScreenBounds.Width < NarrowWidth &&
			    _x__x_xxx_____xx_xx_x___._xxx______x__xx__x_xx_xx) {
				_x__x_xxx_____xx_xx_x___._xxx______x__xx__x_xx_xx = false;
			}

			if (_x__x_xxx_____xx_xx_x___._xxx______x__xx__x_xx_xx && _x__x_xxx_____xx_xx_x___._xx_x_____xx_xxx__xxxx_x) {
				if (ScreenBounds.Height < SmallHeight) {
					if (ScreenBounds.Width < WideWidth) {
						_x__x_xxx_____xx_xx_x___.___xxxx__xxx_x__x__x_xx_ = true;
					} else {
						_x__x_xxx_____xx_xx_x___.___xxx___xx__xxxx_x___xx = true;
					}
				}
			}

			_toolbar.__xx___xx__x__xx_xxxx_x_();
		}
	}

	/// <summary>
	/// Cleared in OnBoundsChanged, so the size-based adjustments happen only once per instance.
	/// </summary>
	private bool _firstLayout = true;
	private Widget _viewerWidget;
	private ProgressBar _progressBar;
	private _xx_x_xx_xx__xxx_xxx_xx_ _toolbar;
	private Label _messageLabel;
	private WebClient _webClient;
	private string _downloadedFile;
	/// <summary>
	/// Set when a download starts and cleared on close; the completion handler uses it to ignore a
	/// download that was cancelled.
	/// </summary>
	private bool _downloading;
	private string _lastSearchText;

	/// <summary>
	/// Registers itself in Instances before building any widgets. The match-count handler rewrites
	/// the label each time the viewer raises that event, passing the count as a single format
	/// argument.
	/// </summary>
	public __x_x_x______x_____xxx_x() {
		Instances.Add(this);
		_viewerWidget = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_x___x____xx_xx_x___x(out var pdfViewer);
		_x__x_xxx_____xx_xx_x___ = pdfViewer;
		_x__x_xxx_____xx_xx_x___._xxx_xx_____xx___x_xxx__ += (sender, args) => {
			_matchLabel.Text = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
				DecodeString(
					"÷¤»¼·º\u0081Å¢\u009Dg&BwiGCWJ",
					""), new[] {
					_x__x_xxx_____xx_xx_x___._xxx__x_xx_x______x_x_
						.ToString() ??
					""
				});
		};
		
		// Applies a stored setting to the new viewer; the default branch also covers unknown
		// values.
		switch (__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._xxx_xx_xxxxx_x_x_x_) {
			case ___x_xx_x_x__x__xxx_x_x._xxxxx_x__xx_____x_____:
				_x__x_xxx_____xx_xx_x___.___xxxx__xxx_x__x__x_xx_ = true;
				break;
			case ___x_xx_x_x__x__xxx_x_x._x_xx_____x_xxxxxx_x__x_:
				_x__x_xxx_____xx_xx_x___.__x______x__xx____x__xx = __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x__xxx__x__xxxx__x____x;
				break;
			case ___x_xx_x_x__x__xxx_x_x.___xx_x__x_xx_x_xx__xx_x:
			default:
				_x__x_xxx_____xx_xx_x___._xx_x_____xx_xxx__xxxx_x = true;
				if (!_x__x_xxx_____xx_xx_x___._xx_x_____xx_xxx__xxxx_x) {
					_x__x_xxx_____xx_xx_x___.___xxxx__xxx_x__x__x_xx_ = true;
				}
				break;
		}

		_toolbar = new _xx_x_xx_xx__xxx_xxx_xx_(_x_____x_x__x_xx_xxx_xx.___x_x_xxxxx_xxxx___x_x, null, 34) {
			BackgroundColor = _x_xx____xxxxxxxx_xx__._x_x___x_x___xxx_xxxx_xx
		};
		BuildSearchBar();
		_progressBar = new ProgressBar();
		_messageLabel = new Label {
			Margin = 5,
		};

		// Packing order is top to bottom; only the viewer widget expands to fill the remaining
		// space.
		PackStart(_toolbar);
		PackStart(_searchBar);
		PackStart(_progressBar);
		PackStart(_messageLabel);
		PackStart(_viewerWidget, true, true);

		// Starts with the viewer visible and the progress bar and message hidden.
		ShowProgress = false;
		BackgroundColor = _x_xx____xxxxxxxx_xx__.____x_xxxx___xxxx_xxx___;
		Spacing = 0;
	}

	/// <summary>
	/// Closes the document and any download before disposing, then drops the instance so the static
	/// lookup no longer finds it.
	/// </summary>
	protected override void Dispose(bool disposing) {
		this._x___xx_xx_xx_x_xx_x___();
		base.Dispose(disposing);
		Instances.Remove(this);
	}

	private static List<__x_x_x______x_____xxx_x> Instances = new();

	private HBox _searchBar;
	private ___xxx_xx__x_xxxxx_._x__xx______x__x_xxx_x__ _searchEntry;
	private _x_xxxxxx___x_xx_xx__ _nextButton;
	private _x_xxxxxx___x_xx_xx__ _previousButton;
	private _x_xxxxxx___x_xx_xx__ _closeSearchButton;
	private __x__x______x_xxxx_ _matchLabel;

	/// <summary>
	/// The bar starts hidden; the property further down shows it and focuses the entry.
	/// </summary>
	private void BuildSearchBar() {
		{
			_searchBar = new HBox {
				Spacing = 0,
				Visible = false,
			};
			_searchEntry = new(Ixlerio._x_x_xxxx______xx___x__x._xx_x___xxx_x_____xxxx__.Search, true, false, true) {
				MarginTop = _x________xxxx_x_x_x__x.IsWindows ? 5 : 2,
				MarginBottom = _x________xxxx_x_x_x__x.IsWindows ? 2 : 0,
				MarginLeft = 5,
				MarginRight = 2,
				
				____x_x__xxxx_xx___xx_x = 
					WelreLio.garvabex._xx__xxx_xx_______xx__xx
						._x_x_x_xx_xxxxx__x__x__x(
							DecodeString(
								"",
								"Mî\u0002\u00A0½NOQÃÉ<¿\u00A0Õèì"), 0, false),
			};

			
			_nextButton = new(
				DecodeString(
					"ì×£\u008F¦º\u008B\u0087Þ³\u009Buf`tR\u0007yZ_\") t/\u0007\u001B\u0013\u000EªÅýíÅÔ\u0080ûÙ»¾ÿ¨±\u0081",
					"ö)\u001A~\u00A0\n"),
				DecodeString(
					"",
					"Eó\u009Dê|\u0015")) {
					MarginTop = _x________xxxx_x_x_x__x.IsWindows ? 2 : 0,
				};
			_previousButton = new(
				DecodeString(
					"",
					"ì\u0085Ü\u0089"), DecodeString(
					"4îüêåØÀÂÆÖ²é\u009E§¹\u0095",
					"ÀG\u0090á\u0086")) {
					MarginTop = _x________xxxx_x_x_x__x.IsWindows ? 2 : 0,
				};
			_closeSearchButton = new(
				DecodeString(
					"k.(\u0016)\u0003\0\u001EY:àÿøîÎØ\u0081ÿÐ¥¬·ªÎ©\u0081\u0081\u0099w%\\vTB]\u001Bx,$4v/\u0008\n",
					""),
				DecodeString(
					"(\u0002\0\u001EñÌôþêÊÞ\u009Dþ®¦ª",
					"&²^/{")) {
				MarginRight = 2,
				MarginTop = _x________xxxx_x_x_x__x.IsWindows ? 2 : 0,
			};

			// Enter or keypad Enter steps forward through matches. Escape hides the bar and
			// refreshes the toolbar. Both mark the key handled so it goes no further.
			_searchEntry.KeyPressed += (sender, args) => {
				if (args.Key == Key.Return || args.Key == Key.NumPadEnter) {
					____x_xx___x_x_xxx__x_x_(true);
					args.Handled = true;
				} else if (args.Key == Key.Escape) {
					__x_x___xxx_xx__x__xxx();
					__xxx__xxxx_x_xxxx_x___x();
					args.Handled = true;
				}
			};

			_matchLabel = new __x__x______x_xxxx_ {
				MinWidth = 80,
				TextAlignment = Alignment.Center,
			};

			_closeSearchButton._x_x_____x___xxxx_x_x___ += OnCloseSearchClicked;
			_nextButton._x_x_____x___xxxx_x_x___ += OnNextClicked;
			_previousButton._x_x_____x___xxxx_x_x___ += OnPreviousClicked;

			_searchBar.PackStart(_searchEntry, true);
			_searchBar.PackStart(_previousButton);
			_searchBar.PackStart(_nextButton);
			_searchBar.PackStart(_matchLabel);
			_searchBar.PackStart(_closeSearchButton);
			_searchBar.HeightRequest = _x________xxxx_x_x_x__x.IsWindows ? 30 : 25;
			_searchBar.MarginBottom = 1;
			_searchBar.BackgroundColor = _x_xx____xxxxxxxx_xx__._x_x___x_x___xxx_xxxx_xx;
		}
	}


	public void ___x__xxxxxxx_x___xx___(string text) {
		_searchEntry.__x_x__x__x__x_x_xx_xxx_ = text;
	}

	private void OnPreviousClicked(object sender, EventArgs e) {
		____x_xx___x_x_xxx__x_x_(false);
	}

	private void OnNextClicked(object sender, EventArgs e) {
		____x_xx___x_x_xxx__x_x_(true);
	}

	/// <summary>
	/// Empty text clears the highlights, label and remembered text, then stops. A changed text
	/// starts a fresh search before stepping. Repeating the same text only moves to the next or
	/// previous match. The text is remembered after stepping, so the next call compares against it.
	/// </summary>
	public void ____x_xx___x_x_xxx__x_x_(bool forward) {
		if (_searchEntry.__x_x__x__x__x_x_xx_xxx_.Length == 0) {
			_x__x_xxx_____xx_xx_x___.___x_xxx_xx___xx_xx_x_x();
			_matchLabel.Text = "";
			_lastSearchText = "";
			return;
		}

		if (_lastSearchText != _searchEntry.__x_x__x__x__x_x_xx_xxx_) {
			_x__x_xxx_____xx_xx_x___.__xx_xxxx_x_xx__x___x_x(_searchEntry.__x_x__x__x__x_x_xx_xxx_, false);
		}

		_x__x_xxx_____xx_xx_x___._______xxxxxx___x__xxxxx(forward);
		_lastSearchText = _searchEntry.__x_x__x__x__x_x_xx_xxx_;
	}

	private void OnCloseSearchClicked(object sender, EventArgs e) {
		__x_x___xxx_xx__x__xxx();
		__xxx__xxxx_x_xxxx_x___x();
	}

	/// <summary>
	/// Also resets the remembered text, so reopening with the same text starts a new search.
	/// </summary>
	public void __x_x___xxx_xx__x__xxx() {
		_x__x_xxx_____xx_xx_x___.___x_xxx_xx___xx_xx_x_x();
		_matchLabel.Text = "";
		_lastSearchText = "";
		_searchBar.Visible = false;
	}

	/// <summary>
	/// Setting false runs the full close; setting true shows and focuses the entry. Either way the
	/// toolbar is refreshed afterwards.
	/// </summary>
	public bool _xxx_xxx__xx_xxxx_x_xxxx {
		get => _searchBar.Visible;
		set {
			if (!value) {
				__x_x___xxx_xx__x__xxx();
			}
			else {
				_searchBar.Visible = true;
				_searchEntry.SetFocus();
			}
			__xxx__xxxx_x_xxxx_x___x();
		}
	}

	/// <summary>
	/// The static counter is shared by all instances and rises on each call, so successive calls
	/// produce different names, such as 1 then 2.
	/// </summary>
	private static string NextTempFilePath() {
		var p = __x_x_____xx___x___xx_xx._x___x__x_x_____xxxxx__._xx_xxxxx_x__x____xx_(
			DecodeString(
				"",
				"\u0018µÀTò")
			+ $"{_tempFileCounter}" +
			DecodeString(
				"ªûöÿ",
				"7x&®6X\r©]¬"));
		_tempFileCounter++;
		return p;
	}

	private string _openedFile;

	/// <summary>
	/// Closes whatever was open first. A missing file or a load exception both end in the bad-file
	/// branch. On success the path is recorded and the viewer is shown.
	/// </summary>
	public void _xx_xxx_x___x___xx_xxx_(string filePath) {
		this._x___xx_xx_xx_x_xx_x___();

		var               badFile    = false;
		string?           badMessage = null;
		if (File.Exists(filePath)) {
			try {
				_x__x_xxx_____xx_xx_x___.__xx_xx_x___x____xx_(filePath);
				_openedFile     = filePath;
				ShowProgress = false;
				__xxx__xxxx_x_xxxx_x___x();
			} catch (Exception e) {
				badMessage = e.Message;
				badFile    = true;
			}
		} else {
			badMessage = WelreLio.garvabex._xx__xxx_xx_______xx__xx
				._x_x_x_xx_xxxxx__x__x__x(
					DecodeString(
						"AyãÉ¸÷§§³¡¼\u009e->°·º¼°¼·\u00AD0)°.3½)%3\u0001,,,\t;>²µ;[Á¬Ôç½½°·{",
						""),
					0, false);
			badFile    = true;
		}

		if (badFile) {
			// ShowProgress true hides the viewer and shows the label. Hiding the progress bar
			// afterwards leaves only the message visible.
			ShowProgress         = true;
			_progressBar.Visible = false;
			_messageLabel.Text    = badMessage;

			Log.__xxx__xx_x____xx__x_xx(
				WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(DecodeString("Ay`vR\u0007BZ]'#??\u007F6)2[äàüò¾", "&\u008D\u0094»ÂDÊî³í") + filePath +
				DecodeString("6'\u0004", "7\u009BvÌÜ£Í") + badMessage),
				270);
		}
	}

	public void __xxx__xxxx_x_xxxx_x___x() {
		_toolbar.__xx___xx__x__xx_xxxx_x_();
	}

	/// <summary>
	/// The progress bar and message label share one visibility, and the viewer widget always takes
	/// the opposite one.
	/// </summary>
	private bool ShowProgress {
		get => _progressBar.Visible;
		set {
			_progressBar.Visible = value;
			_messageLabel.Visible    = value;
			_viewerWidget.Visible   = !value;
		}
	}

	/// <summary>
	/// Closing first cancels any earlier download and deletes its temporary file before a new one
	/// starts.
	/// </summary>
	public void __xxx_x__x_xx___xxx_xx_(string url) {
		this._x___xx_xx_xx_x_xx_x___();

		_progressBar.Fraction = 0;
		_messageLabel.Text     = "";

		var                  fileToDown = NextTempFilePath();
		ShowProgress = true;
		var client = new WebClient();
		client.DownloadProgressChanged += (sender, args) => {
			// Converts percent to a fraction: 45 becomes 0.45.
			_progressBar.Fraction = args.ProgressPercentage / 100d;
		};
		client.DownloadFileCompleted += (sender, args) => {
			try {
				// A false flag means close ran in the meantime, so nothing is loaded.
				if (!_downloading) {
					ShowProgress = false;
					return;
				}

				if (!args.Cancelled) {
					_x__x_xxx_____xx_xx_x___.__xx_xx_x___x____xx_(fileToDown);
					ShowProgress = false;
				}
			} catch (Exception e) {
				// The message depends on whether a non-empty file reached disk: the exception text
				// if so, the fixed message otherwise. A zero-length file counts as missing.
				_progressBar.Visible = false;
				var newFile = File.Exists(fileToDown);
				if (newFile) {
					var inf = new FileInfo(fileToDown);
					if (inf.Length == 0L)
						newFile = false;
				}

				if (newFile) {
					_messageLabel.Text =
						WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
							DecodeString("\u0013/\u0016\u0004\0WÐõá÷ðÆÇý×Þ¢¤º¼²\u008D\u0096", "'óÄv\u0012\u0007·"),
							new[] { e.Message });
				} else {
					_messageLabel.Text = 
						WelreLio.garvabex._xx__xxx_xx_______xx__xx
							._x_x_x_xx_xxxxx__x__x__x(
								DecodeString(
									"\x17\x136tÚºÉ±¯©\x1fÝ¹\u0093Ë¢×±\u00AD§z*{\vl}GYÈ®²\u0001s»¼²Ê®ÌöÏÃóÏååÐÜ¿¡-¦w@z2ä\x1b\x16n\x10lý÷õë¹ñï~µó¯\x007Â»½¥\u008A\u0085\\_]v\rq:ÞÐÚç³Áä¼",
									"\u009Bc%:ÅiR"),
								0, false);
				}

				Log.__xxx__xx_x____xx__x_xx(
					WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(
						DecodeString("Failed updating for ", "") + url + DecodeString("ÍÞ", "\u0089\u0088ovæw/û") + $"{e}"),
					327);
			}
		};
		var zipFile = fileToDown;
		client.DownloadFileAsync(new(url), zipFile);
		// Recorded only after the async call is issued, so close can cancel this client and delete
		// its file.
		_downloading = true;
		_downloadedFile     = zipFile;
		_webClient = client;
	}

	/// <summary>
	/// Cancels and drops the client and clears the flag, so a late completion event is ignored. The
	/// document is closed through the application thread, and the opened path is cleared. A failed
	/// delete is logged rather than thrown, and the path stays recorded for the next call.
	/// </summary>
	public void _x___xx_xx_xx_x_xx_x___() {
		if (_webClient != null) {
			_webClient.CancelAsync();
			_webClient.Dispose();
			_downloading = false;
			_webClient     = null;
		}

		Application.ExecuteOnApplicationThread(() => { _x__x_xxx_____xx_xx_x___._x_x__x_xxxx_xxxxx_x___x(); }, false);
		_openedFile = null;
		if (_downloadedFile != null && File.Exists(_downloadedFile)) {
			try {
				File.Delete(_downloadedFile);
			} catch (Exception) {
				Log._x_x__xxx_x___x_x______x(
					WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(DecodeString("ÒÐØôÈÓÆÚ<", "\u008AkT^\u0091") + _downloadedFile + DecodeString("8\x0b+ù·c",
						"\u000CgC\u0080kªÉÔh")),
					354);
			}
		}
	}
}
