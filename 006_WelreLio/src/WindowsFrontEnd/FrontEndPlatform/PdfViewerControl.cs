/*
 * Shows a PDF in a WPF control with a page pane and a thumbnail pane side by side, both
 * HostedPdfViewer instances loaded from the same file or byte buffer. Loading goes through
 * LoadWithPassword, which closes any open document, reloads both panes and, on an invalid
 * password, swaps a password prompt into the page pane; pressing Enter there retries with the
 * stored path. Page changes in the main pane scroll the thumbnail pane, and clicks on thumbnails
 * move the main pane. Zoom and fit settings act on the main pane, rotation acts on both panes, and
 * search goes to a PdfSearcher whose event is re-raised on the application thread.
 */
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net.Controls.Wpf;
using Patagames.Pdf.Net.Exceptions;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform
{
	internal partial class PdfViewerControl : ContentControl, WelreLio.Design.IPdfViewer
	{
		private Grid _grid;

		private HostedPdfViewer _pageViewer;

		private ScrollViewer _pageScrollViewer;

		private HostedPdfViewer _thumbnailViewer;

		private ScrollViewer _thumbnailScrollViewer;

		private PdfSearcher _searcher;

		private ColumnDefinition _thumbnailColumn;

		private ColumnDefinition _pageColumn;

		/// <summary>
		/// Built once in the constructor but not placed in the tree; LoadWithPassword puts it into
		/// the page scroll viewer only after an InvalidPasswordException.
		/// </summary>
		private StackPanel _passwordPanel;

		private TextBlock _passwordPrompt;

		private PasswordBox _passwordBox;

		/// <summary>
		/// Path and password of the current load, kept so the Enter handler, ThumbnailsVisible and
		/// PrintDocument can reuse them; CloseDocument sets both to null.
		/// </summary>
		private string _filePath;

		private string _password;

		/// <summary>
		/// Files shorter than this many bytes are read fully into memory; longer ones are opened by
		/// path.
		/// </summary>
		private const int MaxBufferedFileSize = 200000000;

		/// <summary>
		/// Starts true to match the 20/80 column split that the constructor sets up.
		/// </summary>
		private bool _thumbnailsVisible = true;

		/// <summary>
		/// The logger name is produced at type load by Unscramble from the two literals.
		/// </summary>
		private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Unscramble("ÍÈÂìÇÝª¤ÿ\u008F¶\u0088\u0089\u009B\u008Cp$Pho\u0008z]U&&'$\u000E\u0001\n%\u0013äÿêä", "\u000Cêy)Ê\u0010¯["));

		public PdfViewerControl()
		{
			Patagames.Pdf.Net.PdfCommon.Initialize(WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___.______x_x_x___xx_xx_x_x_, null, null);
			_grid = new Grid();
			_thumbnailColumn = new ColumnDefinition();
			_pageColumn = new ColumnDefinition();
			// Star widths split the width proportionally, so 20 and 80 give the thumbnails one
			// fifth of the control.
			_thumbnailColumn.Width = new GridLength(20.0, GridUnitType.Star);
			_pageColumn.Width = new GridLength(80.0, GridUnitType.Star);
			_grid.ColumnDefinitions.Add(_thumbnailColumn);
			_grid.ColumnDefinitions.Add(_pageColumn);
			base.Content = _grid;
			_pageScrollViewer = new ScrollViewer
			{
				VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
				Focusable = false,
				CanContentScroll = true
			};
			Grid.SetColumn(_pageScrollViewer, 1);
			Grid.SetRow(_pageScrollViewer, 0);
			_grid.Children.Add(_pageScrollViewer);
			_pageViewer = new HostedPdfViewer(this)
			{
				ShowCurrentPageHighlight = false,
				SizeMode = SizeModes.None
			};
			_pageScrollViewer.Content = _pageViewer;
			_passwordPanel = new StackPanel
			{
				HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
				VerticalAlignment = System.Windows.VerticalAlignment.Center
			};
			_passwordPrompt = new TextBlock
			{
				TextAlignment = System.Windows.TextAlignment.Center
			};
			_passwordPrompt.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)(WelreLio._xxxx__x_xxx_x_x_x___x__.GuiColors.TextColor.Red * 255.0), (byte)(WelreLio._xxxx__x_xxx_x_x_x___x__.GuiColors.TextColor.Green * 255.0), (byte)(WelreLio._xxxx__x_xxx_x_x_x___x__.GuiColors.TextColor.Blue * 255.0)));
			_passwordBox = new PasswordBox
			{
				Margin = new Thickness(0.0, 10.0, 0.0, 0.0)
			};
			_passwordBox.KeyDown += delegate(object sender, System.Windows.Input.KeyEventArgs e)
			{
				if (e.Key == System.Windows.Input.Key.Return)
				{
					// _filePath is read before LoadWithPassword calls CloseDocument, so the retry
					// still gets the path even though CloseDocument clears the field.
					LoadWithPassword(_filePath, _passwordBox.Password);
				}
			};
			_passwordPanel.Children.Add(_passwordPrompt);
			_passwordPanel.Children.Add(_passwordBox);
			_thumbnailScrollViewer = new ScrollViewer
			{
				VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
				Focusable = false,
				CanContentScroll = true
			};
			Grid.SetColumn(_thumbnailScrollViewer, 0);
			Grid.SetRow(_thumbnailScrollViewer, 0);
			_grid.Children.Add(_thumbnailScrollViewer);
			_thumbnailViewer = new HostedPdfViewer(this)
			{
				ShowCurrentPageHighlight = false,
				SizeMode = SizeModes.FitToWidth
			};
			_thumbnailScrollViewer.Content = _thumbnailViewer;
			_pageViewer.CurrentPageChanged += OnPageChanged;
			_pageViewer.___x__x_xxx___x_xxx_x_x_ += delegate(object sender, System.Windows.Input.MouseButtonEventArgs e)
			{
				if (e.ChangedButton == System.Windows.Input.MouseButton.Right)
				{
					// Focus moves to this control before the menu call, and Handled stops the
					// viewer from also handling the right click.
					Focus();
					WelreLio._xxxx__x_xxx_x_x_x___x__.MainMenu.__x____xxxxxxxx__x_x_xx();
					e.Handled = true;
				}
			};
			_thumbnailViewer.___x__x_xxx___x_xxx_x_x_ += delegate(object sender, System.Windows.Input.MouseButtonEventArgs e)
			{
				if (e.ChangedButton == System.Windows.Input.MouseButton.Right)
				{
					Focus();
					WelreLio._xxxx__x_xxx_x_x_x___x__.MainMenu.__x____xxxxxxxx__x_x_xx();
					e.Handled = true;
				}
			};
			_thumbnailViewer._x_x_xxx_x_x_xx_x__ += delegate(object sender, System.Windows.Input.MouseButtonEventArgs e)
			{
				try
				{
					// The handler is detached while the main pane moves, so OnPageChanged does not
					// scroll the thumbnails back in response to their own click; finally
					// reattaches it even if PointInPage or ScrollToPage throws.
					_pageViewer.CurrentPageChanged -= OnPageChanged;
					int num = _thumbnailViewer.PointInPage(e.GetPosition(_thumbnailViewer));
					_pageViewer.ScrollToPage(num);
					_pageViewer.CurrentIndex = num;
				}
				finally
				{
					_pageViewer.CurrentPageChanged += OnPageChanged;
					e.Handled = true;
				}
			};
			_searcher = new PdfSearcher(_pageViewer);
			_searcher._x_x__x________x_x____x_ += delegate
			{
				// The searcher's event can arrive off the UI thread, so the re-raise is queued on
				// the application thread.
				Xwt.Application.ExecuteOnApplicationThread(new Action(delegate
				{
					_x__xx___x___x_xx__x____?.Invoke(this, EventArgs.Empty);
				}), true);
			};
		}

		private void OnPageChanged(object sender, EventArgs e)
		{
			// Keeps the thumbnail pane scrolled to and marked at the page the main pane shows.
			_thumbnailViewer.ScrollToPage(_pageViewer.CurrentIndex);
			_thumbnailViewer.CurrentIndex = _pageViewer.CurrentIndex;
		}

		public void LoadDocument(string path)
		{
			LoadWithPassword(path, null);
		}

		private void LoadWithPassword(string path, string password)
		{
			// CloseDocument clears _filePath and _password, so they must be assigned after this
			// call and not before.
			CloseDocument();
			Logger._xxxxxx__xx_xxx_xxxx___x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Unscramble("\u00039<\0\u0002\u001C\u001E\u00A0×ÊÓ¼ØÚÐÌ×»", "\\r\u0003}bVV\\*"), Array.Empty<object>()), 158);
			_filePath = path;
			_password = password;
			base.Content = _grid;
			try
			{
				FileInfo fileInfo = new FileInfo(path);
				byte[] array = null;
				// For example, a 150,000,000-byte file is read into one array that both panes
				// share, while a 250,000,000-byte file is opened twice by path.
				if (fileInfo.Length < MaxBufferedFileSize)
				{
					array = File.ReadAllBytes(path);
				}
				if (array == null)
				{
					_pageViewer.LoadDocument(path, password);
					_thumbnailViewer.LoadDocument(path, password);
				}
				else
				{
					_pageViewer.LoadDocument(array, password);
					_thumbnailViewer.LoadDocument(array, password);
				}
				// If this turns the thumbnails on after they were off, the setter loads the
				// thumbnail pane again, this time by path.
				ThumbnailsVisible = WelreLio.Commands.TheWorld.Configuration.PdfShowThumbnails;
				// The scroll reset goes through TimeoutInvoke with 10 instead of running at once;
				// the callback returns false.
				WelreLio._xxxx__x_xxx_x_x_x___x__._xx_x_x______x____xx__.TimeoutInvoke(10, delegate
				{
					_pageScrollViewer.ScrollToVerticalOffset(0.0);
					_thumbnailScrollViewer.ScrollToVerticalOffset(0.0);
					return false;
				});
				// Puts the page viewer back as content after a load that earlier showed the
				// password panel.
				_pageScrollViewer.Content = _pageViewer;
			}
			catch (InvalidPasswordException)
			{
				_passwordBox.Password = "";
				// A null password marks the first attempt, so the prompt text differs from the one
				// shown after a wrong password was entered.
				if (password == null)
				{
					_passwordPrompt.Text = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", ""), 0, false);
				}
				else
				{
					_passwordPrompt.Text = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("\\}lULS^l\u001941p5\r\0\töçýòÔÊÈÝË²¢\u00AD¡", "]x\u008C®ú\u0097"), 0, false);
				}
				Logger._xxxxxx__xx_xxx_xxxx___x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Unscramble("", "h8TtÜ&Ó\u0091¿íÂ") + path, Array.Empty<object>()), 197);
				// Only InvalidPasswordException is caught here; other failures, such as a missing
				// file when FileInfo.Length is read, reach the caller.
				_pageScrollViewer.Content = _passwordPanel;
			}
		}

		public void CloseDocument()
		{
			_filePath = null;
			_password = null;
			_pageViewer.CloseDocument();
			_thumbnailViewer.CloseDocument();
		}

		private static string Unscramble(string text, string key)
		{
			// The key must have at least four characters; their sum is cast to char, so it wraps
			// modulo 65536.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// Each character is XORed with (c + 7i) mod 255, for example c = 100 at i = 2
				// gives 114; applying the same key twice restores the input.
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		public void ZoomIn()
		{
			EnsureZoomMode();
			_pageViewer.SizeMode = SizeModes.Zoom;
			// Starting at 1.0, two zoom-ins give 1.33 and then 1.7689.
			_pageViewer.Zoom *= 1.33f;
		}

		public void ZoomOut()
		{
			EnsureZoomMode();
			_pageViewer.Zoom /= 1.33f;
		}

		public bool ActualSize
		{
			get
			{
				// True only in Zoom mode with a factor exactly equal to 1f.
				return _pageViewer.SizeMode == SizeModes.Zoom && _pageViewer.Zoom == 1f;
			}
			set
			{
				if (value)
				{
					EnsureZoomMode();
					_pageViewer.Zoom = 1f;
				}
			}
		}

		public float Zoom
		{
			get
			{
				return _pageViewer.Zoom;
			}
			set
			{
				EnsureZoomMode();
				_pageViewer.Zoom = value;
			}
		}

		private void EnsureZoomMode()
		{
			if (_pageViewer.SizeMode != SizeModes.Zoom)
			{
				// Leaving a fit mode replaces Zoom with its reciprocal, so 0.5 becomes 2; already
				// in Zoom mode, nothing changes.
				float zoom = 1f / _pageViewer.Zoom;
				_pageViewer.SizeMode = SizeModes.Zoom;
				_pageViewer.Zoom = zoom;
			}
		}

		public bool FitToPage
		{
			get
			{
				return _pageViewer.SizeMode == SizeModes.None;
			}
			set
			{
				// Setting false does nothing; a different mode must be chosen through another
				// property.
				if (value)
				{
					_pageViewer.SizeMode = SizeModes.None;
				}
			}
		}

		public bool FitToWidth
		{
			get
			{
				return _pageViewer.SizeMode == SizeModes.FitToWidth;
			}
			set
			{
				if (value)
				{
					_pageViewer.SizeMode = SizeModes.FitToWidth;
				}
			}
		}

		public event EventHandler _x__xx___x___x_xx__x____;

		public bool ThumbnailsVisible
		{
			get
			{
				return _thumbnailsVisible;
			}
			set
			{
				// Returning early on an unchanged value avoids reloading the thumbnail pane.
				if (_thumbnailsVisible == value)
				{
					return;
				}
				_thumbnailsVisible = value;
				if (_thumbnailsVisible)
				{
					_thumbnailScrollViewer.Visibility = System.Windows.Visibility.Visible;
					_thumbnailColumn.Width = new GridLength(20.0, GridUnitType.Star);
					_pageColumn.Width = new GridLength(80.0, GridUnitType.Star);
					// The thumbnail pane reloads from the stored path and password whenever it is
					// shown again.
					_thumbnailViewer.LoadDocument(_filePath, _password);
				}
				else
				{
					_thumbnailScrollViewer.Visibility = System.Windows.Visibility.Collapsed;
					// A zero star width collapses the column, and 100 gives the page pane the
					// whole width.
					_thumbnailColumn.Width = new GridLength(0.0, GridUnitType.Star);
					_pageColumn.Width = new GridLength(100.0, GridUnitType.Star);
				}
			}
		}

		public void RotatePageClockwise()
		{
			PageRotate pageRotate = PageRotate.Normal;
			// Steps one quarter turn forward from the current page's rotation, wrapping Rotate270
			// to Normal; the thumbnail at the same index gets the same value so both panes match.
			switch (_pageViewer.CurrentPage.Rotation)
			{
			case PageRotate.Normal:
				pageRotate = PageRotate.Rotate90;
				break;
			case PageRotate.Rotate90:
				pageRotate = PageRotate.Rotate180;
				break;
			case PageRotate.Rotate180:
				pageRotate = PageRotate.Rotate270;
				break;
			case PageRotate.Rotate270:
				pageRotate = PageRotate.Normal;
				break;
			}
			_pageViewer.RotatePage(_pageViewer.CurrentIndex, pageRotate);
			_thumbnailViewer.RotatePage(_pageViewer.CurrentIndex, pageRotate);
		}

		public void RotatePageCounterClockwise()
		{
			PageRotate pageRotate = PageRotate.Normal;
			// Steps one quarter turn back, wrapping Normal to Rotate270.
			switch (_pageViewer.CurrentPage.Rotation)
			{
			case PageRotate.Normal:
				pageRotate = PageRotate.Rotate270;
				break;
			case PageRotate.Rotate90:
				pageRotate = PageRotate.Normal;
				break;
			case PageRotate.Rotate180:
				pageRotate = PageRotate.Rotate90;
				break;
			case PageRotate.Rotate270:
				pageRotate = PageRotate.Rotate180;
				break;
			}
			_pageViewer.RotatePage(_pageViewer.CurrentIndex, pageRotate);
			_thumbnailViewer.RotatePage(_pageViewer.CurrentIndex, pageRotate);
		}

		public void PrintDocument()
		{
			// Prints from the stored path, so a document loaded from a byte buffer is printed from
			// the same file.
			Ixlerio.WpfEditor.IxlerioView._x___xxx___xxxxxxxx_xx__(base.Dispatcher, _filePath, false);
		}

		public void FindText(string text, bool matchCase)
		{
			_searcher.StartSearch(matchCase ? FindFlags.MatchCase : FindFlags.None, text);
		}

		public int _x_xxx__x___xx____x___
		{
			get
			{
				return _searcher._x____xxxxx_x___xxx___;
			}
		}

		public int __xx___xx_x_x_x_x__xxxx
		{
			get
			{
				return _searcher._x_xxxx___x__x___xx_____;
			}
		}

		public string _xxxxx___xx___xx_xxxxx_
		{
			get
			{
				return _pageViewer.SelectedText;
			}
		}

		public void _x___x_xxx____xxx_xx__x_(bool forward)
		{
			// Treats this value as a 1-based position bounded by _x____xxxxx_x___xxx___: with 5
			// results, forward from 5 wraps to 1 and backward from 1 wraps to 5.
			int num = _searcher._x_xxxx___x__x___xx_____;
			if (forward)
			{
				num++;
				if (num > _searcher._x____xxxxx_x___xxx___)
				{
					num = 1;
				}
			}
			else
			{
				num--;
				if (num < 1)
				{
					num = _searcher._x____xxxxx_x___xxx___;
				}
			}
			_searcher._xx_x_xx__xxx____x__x__(num);
		}

		public void __x_xx_xx__x__x_xxxx__x_()
		{
			_searcher.StopSearch();
		}
	}
}
