/*
 * Shows a dialog for picking an icon image for one Thought from an icon library folder on disk,
 * and hands the chosen file to the BrainSession. The radio buttons choose where candidates come
 * from: one library subfolder, typed keywords, the thought's own name and label, a random draw, or
 * recently used icons. LoadLibrary fills the folder list and the shared name and keyword tables.
 * UpdateResults then turns the current source into parallel path and title arrays, and the nested
 * GalleryCanvas draws them as a grid, loading thumbnails only as rows come near the view. A click
 * applies the icon, records it as recent and disposes the dialog, which writes the source mode,
 * search text, folder and recent list back to settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs
{
	/// <summary>
	/// Holds all picker state; the nested GalleryCanvas reads its grid geometry and image arrays
	/// directly.
	/// </summary>
	public class AskServerDialog : ActionItemAnswerDialog
	{
		/// <summary>
		/// Upper bound on collected titles for search and random modes; the first exact-match
		/// search pass can go past it.
		/// </summary>
		private const int MaxResults = 72;

		/// <summary>
		/// Serves both as the number of random draws attempted and as the length limit of the
		/// recent-icons list.
		/// </summary>
		private const int MaxIconCount = 144;

		/// <summary>
		/// Number of thumbnail slots kept loaded around the grid cell nearest the view's middle,
		/// half on each side.
		/// </summary>
		private const int LoadedImageWindow = 300;

		/// <summary>
		/// Tile plus padding on both sides, 40 + 3 * 2 = 46 pixels with the defaults; every grid
		/// and hit-test calculation divides by it.
		/// </summary>
		private int _cellSize;

		/// <summary>
		/// Horizontal margin that centers the columns inside the visible width.
		/// </summary>
		private int _leftOffset;

		private Thought _thought;

		private BrainSession _brain;

		private ListBox _folderList;

		private DialogButton _shuffleButton;

		private HBox _mainBox;

		private ScrollView _scrollView;

		private GalleryCanvas _galleryCanvas;

		/// <summary>
		/// One slot per entry in _imagePaths, null until first drawn and set back to null when far
		/// from the view.
		/// </summary>
		private Image[] _images;

		private RadioButtonGroup _sourceGroup;

		private DialogRadioButton _folderRadio;

		private DialogRadioButton _searchRadio;

		private DialogRadioButton _thoughtNameRadio;

		private DialogRadioButton _randomRadio;

		private DialogRadioButton _recentRadio;

		/// <summary>
		/// Written to settings on dispose so the next dialog reopens in the same mode.
		/// </summary>
		private IconSource _sourceMode;

		private Controls.SearchEntry _searchEntry;

		private DialogLabel _hintLabel;

		/// <summary>
		/// Stays null until LoadLibrary runs, so UpdateResults returns early if it is triggered
		/// during BuildLayout.
		/// </summary>
		private string _libraryFolder;

		/// <summary>
		/// Zero until the first OnVisibleRectChanged with a non-zero height; UpdateResults skips
		/// the canvas height update while it is zero.
		/// </summary>
		private int _columnCount;

		private int _rowCount;

		/// <summary>
		/// Area covered by the last OnDraw, extended above and below the view, so scrolling inside
		/// it needs no redraw.
		/// </summary>
		private Rectangle _lastDrawnRect;

		private BrainWindow _tooltipWindow;

		private DialogLabel _tooltipLabel;

		public override bool ShouldPreventActionItemCommands => true;

		private int _tileSize = 40;

		private int _tilePadding = 3;

		/// <summary>
		/// Same length and order as _imagePaths once UpdateResults completes; used for tooltips and
		/// duplicate checks.
		/// </summary>
		private string[] _imageTitles = new string[0];

		private string[] _imagePaths = new string[0];

		/// <summary>
		/// Most recent first, no duplicates, at most MaxIconCount entries after ApplyIcon.
		/// </summary>
		private List<string> _recentIcons = new List<string>();

		/// <summary>
		/// Together with _excludeTo, an open time interval around the library marker file's
		/// creation time; MinValue means no exclusion.
		/// </summary>
		private DateTime _excludeFrom = DateTime.MinValue;

		private DateTime _excludeTo = DateTime.MinValue;

		public AskServerDialog(Widget parent, BrainSession brain, Thought thought) : base(parent)
		{
			_thought = thought;
			_brain = brain;

			// Parsed before BuildLayout because the Recent radio is only made sensitive when this
			// list has entries.
			if (DesktopApp.Settings.RecentIconsJson.Length > 0)
			{
				_recentIcons = JsonConvert.DeserializeObject<List<string>>(DesktopApp.Settings.RecentIconsJson);
			}

			BuildLayout();
			RestoreSettings();
			Disposed += OnDisposed;
		}

		/// <summary>
		/// Returns a same-length string in which each character is XORed with (seed + 7 * i) % 255,
		/// where seed is the sum of the key's first four characters; for i = 3 the mask is (seed +
		/// 21) % 255.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();

			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}

			return new string(chars);
		}

		/// <summary>
		/// Saves settings before base disposal, and releases the thumbnails and tooltip only after
		/// it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			DesktopApp.Settings.RecentIconsJson = JsonConvert.SerializeObject(_recentIcons);
			DesktopApp.Settings.IconSourceMode = _sourceMode.ToString();
			DesktopApp.Settings.IconSearchText = _searchEntry.SearchText;
			base.Dispose(disposing);

			DisposeImages();
		}

		/// <summary>
		/// Disposes every loaded thumbnail and the tooltip window, and nulls the array so
		/// UnloadDistantImages returns early until UpdateResults allocates a new one.
		/// </summary>
		private void DisposeImages()
		{
			if (_images == null) return;

			foreach (var icon in _images)
			{
				icon?.Dispose();
			}

			_images = null;

			if (_tooltipWindow != null)
			{
				_tooltipWindow.Dispose();
				_tooltipLabel.Dispose();
				_tooltipWindow = null;
				_tooltipLabel = null;
			}
		}

		/// <summary>
		/// Stores the folder selected when the dialog closes; RestoreSettings falls back to the
		/// first row if this name no longer appears in the list.
		/// </summary>
		private void OnDisposed(object sender, EventArgs e)
		{
			var selectedFolder = (string)_folderList.SelectedItem;
			DesktopApp.Settings.IconFolder = selectedFolder;
		}

		/// <summary>
		/// Builds a left column of source controls and a scrolling gallery on the right inside a
		/// canvas inset by 5 pixels, then activates folder mode.
		/// </summary>
		private void BuildLayout()
		{
			Height = (Platform.IsMacOS ? 424 : 432) + 20;
			Width = (Platform.IsMacOS ? 590 : 570) + 20;

			// Must be set before any grid math; OnVisibleRectChanged and HitTest divide by it.
			_cellSize = _tileSize + _tilePadding * 2;

			var canvas = new Canvas();
			Content = canvas;

			_mainBox = new HBox {Spacing = 0};

			canvas.AddChild(_mainBox, new Rectangle(5, 5, Width - 10, Height - 10));

			DesktopApp.WidgetHelper.StyleCanvas(canvas, true);

			var vbox = new VBox {WidthRequest = 180, Margin = 5};
			_mainBox.PackStart(vbox);

			_sourceGroup = new RadioButtonGroup();
			_folderRadio = new DialogRadioButton(Localization.GetText(DecodeText("", "\"aØ#v\u0012¾\u009CºK"), 0, false)) {Group = _sourceGroup};
			_searchRadio = new DialogRadioButton(Localization.GetText(DecodeText("", "õ¥Ñ\u001DÆ"), 0, false)) {Group = _sourceGroup};
			_thoughtNameRadio = new DialogRadioButton(Localization.GetText(DecodeText("", "p5Üp\u009Fr"), 0, false)) {Group = _sourceGroup};
			_randomRadio = new DialogRadioButton(Localization.GetText(DecodeText("", "¤wõB:uÜiB:Þ"), 0, false)) {Group = _sourceGroup};
			_recentRadio = new DialogRadioButton(Localization.GetText(DecodeText("\u00A0\u0082\u0093\u0095no!_~KE\u001Ck%$+;(", ""), 0, false)) {Group = _sourceGroup, Sensitive = _recentIcons.Count > 0};

			vbox.PackStart(_folderRadio);
			vbox.PackStart(_searchRadio);
			vbox.PackStart(_thoughtNameRadio);
			vbox.PackStart(_randomRadio);
			vbox.PackStart(_recentRadio);

			_searchEntry = new Controls.SearchEntry(Ixlerio.Controls.EntryKind.Search, true, false, true);
			_searchEntry.PlaceholderText = Localization.GetText(DecodeText("", "\u0015ßu\u0005i÷¨&¨"), 0, false);
			// Every keystroke rebuilds the result list immediately.
			_searchEntry.TextChanged += UpdateResults;
			vbox.PackStart(_searchEntry);

			_shuffleButton = new DialogButton(Localization.GetText(DecodeText("", "¼\to7\u008A"), 0, false));
			_shuffleButton.Clicked += OnShuffleClicked;
			vbox.PackStart(_shuffleButton);

			_hintLabel = new DialogLabel()
			{
				Wrap = WrapMode.Word
			};
			vbox.PackStart(_hintLabel);

			_folderList = new FolderListBox()
			{
				ExpandVertical = true,
				HeightRequest = Platform.IsMacOS ? 315 : 315
			};
			vbox.PackStart(_folderList);

			_scrollView = new ContentGalleryScrollView {BackgroundColor = DesktopApp.IsDarkTheme ? new Color(0.25, 0.25, 0.25) : new Color(0.75, 0.75, 0.75), Margin = 1, MarginLeft = 0, HorizontalScrollPolicy = ScrollPolicy.Never, VerticalScrollPolicy = ScrollPolicy.Automatic};
			_scrollView.VisibleRectChanged += OnVisibleRectChanged;

			_galleryCanvas = new GalleryCanvas(this);
			_scrollView.Content = _galleryCanvas;

			_mainBox.PackStart(_scrollView, true);

			// Subscribed before the folder radio is activated; the explicit OnSourceChanged call
			// after it sets control visibility and mode in every case.
			_sourceGroup.ActiveRadioButtonChanged += OnSourceChanged;

			_folderRadio.Active = true;

			OnSourceChanged(null, EventArgs.Empty);
		}

		private void OnShuffleClicked(object sender, EventArgs e)
		{
			UpdateResults(null, EventArgs.Empty);
		}

		/// <summary>
		/// Shows only the controls for the active source, sets the hint text, focus and
		/// _sourceMode, then rebuilds results.
		/// </summary>
		private void OnSourceChanged(object sender, EventArgs e)
		{
			_searchEntry.Visible = _searchRadio.Active;
			_hintLabel.Visible = _searchRadio.Active || _thoughtNameRadio.Active || _recentRadio.Active || _randomRadio.Active;
			_folderList.Visible = _folderRadio.Active;
			_shuffleButton.Visible = _randomRadio.Active;

			if (_searchRadio.Active)
			{
				_hintLabel.Text = Localization.GetText(DecodeText("Hz{MGH\u0018t'$<w3\u0002\u000F\u0007\u001FëÃÿëëÔØ×Ï«¦¾¤", ""), 0, false);
				_searchEntry.SetFocus();
				_searchEntry.SelectAll();
				_sourceMode = IconSource.Search;
			}
			if (_thoughtNameRadio.Active)
			{
				_hintLabel.Text = Localization.GetText(DecodeText("\"\u0004\u0015\u0017íî¾ÞýÊÂ\u009Dé´¯¨³®\u0090¢\u009C\u008AuzzuiMD\\J", "/úVå\u000Eô\u0013@"), 0, false);
				_scrollView.SetFocus();
				_sourceMode = IconSource.ThoughtName;
			}
			if (_randomRadio.Active)
			{
				_hintLabel.Text = Localization.GetText(DecodeText("z,-?5\u0006F&\u0015\u0012ê¥ÀøÎÃÁØõ\u00AD¹¥ªª\u0085\u0099\u009D\u0094my", "ìú´¡(¨v"), 0, false);
				_shuffleButton.SetFocus();
				_sourceMode = IconSource.Random;
			}
			if (_recentRadio.Active)
			{
				_hintLabel.Text = Localization.GetText(DecodeText("ëßÜ¨¤µ÷©\u0084\u0081\u009BÒVnq|NSg[O78$;+\u000F\u0002\u001A\u0008", ""), 0, false);
				_scrollView.SetFocus();
				_sourceMode = IconSource.Recent;
			}

			if (_folderRadio.Active)
			{
				_folderList.SetFocus();
				_sourceMode = IconSource.Folder;
			}

			UpdateResults(null, EventArgs.Empty);
		}

		/// <summary>
		/// Must run after BuildLayout, since it fills and selects in controls created there.
		/// </summary>
		private void RestoreSettings()
		{
			LoadLibrary();

			// Subscribed only after LoadLibrary has added the folder names, so filling the list
			// does not start a search for each row.
			_folderList.SelectionChanged += UpdateResults;
			_searchEntry.SearchText = DesktopApp.Settings.IconSearchText;
			// Activating a radio here goes through the group's ActiveRadioButtonChanged handler
			// set in BuildLayout; an unknown or empty setting leaves folder mode as it is.
			if (Enum.TryParse(DesktopApp.Settings.IconSourceMode, out IconSource sourceToSelect))
			{
				switch (sourceToSelect)
				{
					case IconSource.Folder:
						_folderRadio.Active = true;
						break;
					case IconSource.Search:
						_searchRadio.Active = true;
						break;
					case IconSource.Recent:
						_recentRadio.Active = true;
						break;
					case IconSource.ThoughtName:
						_thoughtNameRadio.Active = true;
						break;
					case IconSource.Random:
						_randomRadio.Active = true;
						break;
				}
			}

			var userSelectedFolder = DesktopApp.Settings.IconFolder;
			if (_folderList.Items.Contains(userSelectedFolder))
			{
				_folderList.SelectedItem = userSelectedFolder;
			}
			else if (_folderList.Items.Count > 0)
			{
				_folderList.SelectRow(0);
			}
		}

		/// <summary>
		/// Fills the folder list with library subfolders that hold at least one icon file, sets up
		/// the marker-time exclusion, and loads the name and keyword tables once per process.
		/// </summary>
		private void LoadLibrary()
		{
			_libraryFolder = DesktopApp.Paths.GetIconLibraryFolder();

			// Without the library folder the list stays empty and UpdateResults returns early for
			// every source.
			if (!Directory.Exists(_libraryFolder))
			{
				Log.Warning(LogMessage.Format(DecodeText("\u008A§¦¯\u008A\u0084\u0096Øida{<EE]\\Z4wt", "") + _libraryFolder, Array.Empty<object>()), 326);
				return;
			}

			var markerPath = Path.Combine(_libraryFolder, MarkerFileName);
			if (File.Exists(markerPath))
			{
				var markerInfo = new FileInfo(markerPath);
				Log.Info(LogMessage.Format(DecodeText("[K^\\]`(\"1|\n\t\u001E\u0016_àäøþ\u0082", "\u009DÃQjNMfÕ\u001B\u0099") + markerPath + DecodeText("", "å\u0085Ï\u00086*âë;Gñ") + $"{markerInfo.CreationTime}" + DecodeText("v", "\u0004¡[W\u0096·n`ÀH\u000C®ê"), Array.Empty<object>()), 333);
				// Excludes files created within one minute either side of the marker; a marker
				// created at 10:00:30 excludes creation times strictly between 09:59:30 and
				// 10:01:30.
				_excludeFrom = markerInfo.CreationTime - TimeSpan.FromMinutes(1);
				_excludeTo = _excludeFrom + TimeSpan.FromMinutes(2);
			}

			// Sorted so the list order does not depend on the file system's enumeration order.
			var folders = Directory.EnumerateDirectories(_libraryFolder).ToList();
			folders.Sort();

			foreach (var folder in folders)
			{
				// The exclusion window must be set before this check, because IsIconFile consults
				// it.
				if (Directory.EnumerateFiles(folder).Where(file => IsIconFile(file)).Any())
				{
					var prefix = "";

					var folderName = Path.GetFileName(folder);
					_folderList.Items.Add(prefix + folderName);
				}
			}

			// The tables are static, so a later dialog reuses what the first one read; if both
			// files are missing the lists stay empty and the searches find nothing.
			if (_iconNames.Count == 0)
			{
				var namesPath = Path.Combine(_libraryFolder, DecodeText("ÝàóøðÖ\u0082ÙÉ®¦", "+Ç´Ú´\u0093Ñ\u00066"));
				if (File.Exists(namesPath))
				{
					_iconNames = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(namesPath, System.Text.Encoding.UTF8));
				}
				else
				{
					Log.Warning(LogMessage.Format(DecodeText("", "d>´!²Ë\u008BÎõ") + namesPath, Array.Empty<object>()), 356);
				}

				var indexPath = Path.Combine(_libraryFolder, DecodeText("", "ØÇ\t\u0087\u0083~¯"));
				if (File.Exists(indexPath))
				{
					_keywordIndex = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(indexPath, System.Text.Encoding.UTF8));
				}
				else
				{
					Log.Warning(LogMessage.Format(DecodeText("üÑÌµ¤º¼ØÉ", "òa§µ\u0089") + indexPath, Array.Empty<object>()), 363);
				}
			}
		}

		/// <summary>
		/// Accepts two file extensions case-insensitively; only the second is subject to the
		/// marker-time exclusion.
		/// </summary>
		private bool IsIconFile(string path)
		{
			if (path.EndsWith(DecodeText("k?%=", "5ú¹[1Ø<Ö"), StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			if (path.EndsWith(DecodeText("\u0086ßØÚ", "\u0018À_pI¡\\\u001CÅH"), StringComparison.OrdinalIgnoreCase))
			{
				// Reads the file's creation time only when a marker was found.
				if (_excludeFrom != DateTime.MinValue)
				{
					var fileInfo = new FileInfo(path);
					if (fileInfo.CreationTime > _excludeFrom && fileInfo.CreationTime < _excludeTo)
					{
						return false;
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Rebuilds _imagePaths and _imageTitles for the active source, drops all loaded
		/// thumbnails, scrolls to the top and schedules a redraw.
		/// </summary>
		private void UpdateResults(object sender, EventArgs e)
		{
			if (!Directory.Exists(_libraryFolder))
			{
				return;
			}

			var paths = new List<string>();
			var titles = new List<string>();
			if (_folderRadio.Active)
			{
				if (_folderList.SelectedItem == null)
				{
					return;
				}

				// Only the selected subfolder is listed; its files are added in enumeration order.
				var folderName = ((string)_folderList.SelectedItem).Trim();

				var folders = new[] { Path.Combine(_libraryFolder, folderName) };
				foreach (var folder in folders)
				{
					foreach (var file in Directory.EnumerateFiles(folder).Where(candidate => IsIconFile(candidate)))
					{
						paths.Add(file);
					}
				}
			}
			else if (_searchRadio.Active || _thoughtNameRadio.Active)
			{
				var text = "";
				if (_searchRadio.Active)
				{
					text = _searchEntry.SearchText;
				}
				else
				{
					text = _thought.Name + DecodeText("&", "ZñJo") + _thought.Label;
				}

				// Lowercased and split on spaces only, so punctuation stays attached to words and
				// can stop exact matches.
				var words = text.ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

				// Pass one adds icons for keywords equal to a word; passes two and three add
				// prefix matches in both directions, stopping once MaxResults titles are
				// collected.
				foreach (var word in words)
				{
					foreach (var keyword in _keywordIndex.Keys)
					{
						if (keyword == word)
						{
							AddKeywordMatches(keyword, paths, titles);
						}
					}
				}

				// For the word "cat", keyword "category" matches in this pass, while in the next
				// pass word "cats" matches keyword "cat".
				if (titles.Count < MaxResults)
				{
					foreach (var word in words)
					{
						foreach (var keyword in _keywordIndex.Keys)
						{
							if (keyword.StartsWith(word))
							{
								AddKeywordMatches(keyword, paths, titles);
							}

							if (titles.Count >= MaxResults) break;
						}

						if (titles.Count >= MaxResults) break;
					}
				}

				if (titles.Count < MaxResults)
				{
					foreach (var word in words)
					{
						foreach (var keyword in _keywordIndex.Keys)
						{
							if (word.StartsWith(keyword))
							{
								AddKeywordMatches(keyword, paths, titles);
							}

							if (titles.Count >= MaxResults) break;
						}

						if (titles.Count >= MaxResults) break;
					}
				}
			}
			else if (_randomRadio.Active)
			{
				var random = new Random();
				// Draws up to MaxIconCount random indices; repeats are dropped by AddIcon, so
				// fewer than MaxResults icons can result.
				for (var attempt = 0; _iconNames.Count > 0 && titles.Count < MaxResults && attempt < MaxIconCount; attempt++)
				{
					var iconIndex = random.Next(_iconNames.Count);
					AddIcon(iconIndex, paths, titles);
				}
			}
			else if (_recentRadio.Active)
			{
				var missing = new List<string>();
				foreach (var recentPath in _recentIcons)
				{
					if (File.Exists(recentPath))
					{
						paths.Add(recentPath);
					}
					else
					{
						missing.Add(recentPath);
					}
				}

				// Entries whose files have gone are removed from the recent list, and this change
				// is saved when the dialog is disposed.
				_recentIcons.RemoveAll(recentPath => missing.Contains(recentPath));
			}

			_imagePaths = paths.ToArray();
			// The new image array matches the new path count, so old thumbnails are released
			// first.
			DisposeImages();

			_images = new Image[_imagePaths.Length];

			// Folder and recent modes collect no titles, so titles fall back to file names without
			// extension.
			if (titles.Count == 0)
			{
				foreach (var imagePath in _imagePaths)
				{
					titles.Add(Path.GetFileNameWithoutExtension(imagePath));
				}
			}

			_imageTitles = titles.ToArray();

			_scrollView.ScrollToPoint(new Point(0, 0));

			// Until the first layout pass sets a column count, OnVisibleRectChanged sets the
			// canvas height instead.
			if (_columnCount != 0)
			{
				UpdateCanvasHeight();
			}

			_galleryCanvas.QueueDraw();
		}

		/// <summary>
		/// Adds every icon listed under one keyword; the values are indices into _iconNames.
		/// </summary>
		private void AddKeywordMatches(string keyword, List<string> paths, List<string> titles)
		{
			foreach (var iconIndex in _keywordIndex[keyword])
			{
				AddIcon(iconIndex, paths, titles);
			}
		}

		/// <summary>
		/// Builds the icon path from the library root, the name and a fixed extension, and adds it
		/// only when the file exists and its title is not yet collected.
		/// </summary>
		private void AddIcon(int iconIndex, List<string> paths, List<string> titles)
		{
			var iconPath = Path.Combine(_libraryFolder, _iconNames[iconIndex] + DecodeText("ªøäþ", ""));
			if (File.Exists(iconPath))
			{
				var title = Path.GetFileNameWithoutExtension(iconPath);
				if (!titles.Contains(title))
				{
					paths.Add(iconPath);
					titles.Add(title);
				}
			}
			else
			{
				Log.Error(LogMessage.Format(DecodeText("", "et\u0008c^à.k\u0082\u001AÄ(_E") + iconPath, Array.Empty<object>()), 534);
			}
		}

		/// <summary>
		/// For 100 paths in 8 columns, Ceiling(12.5) gives 13 rows, so the canvas needs 13 * 46 =
		/// 598 pixels of height.
		/// </summary>
		private void UpdateCanvasHeight()
		{
			_rowCount = (int)Math.Ceiling((double)_imagePaths.Length / _columnCount);
			_galleryCanvas.MinHeight = _rowCount * _cellSize;
		}

		/// <summary>
		/// Loads at twice the tile size; OnDraw draws it at half its pixel size so it fits the
		/// 40-pixel tile.
		/// </summary>
		private void EnsureImageLoaded(int index)
		{
			if (_images[index] == null)
			{
				_images[index] = DesktopApp.ImageLoader.LoadThumbnail(_imagePaths[index], _tileSize * 2, _tileSize * 2);
			}
		}

		/// <summary>
		/// With centerIndex 200, slots 50 through 350 are kept and every other slot is disposed and
		/// nulled.
		/// </summary>
		private void UnloadDistantImages(int centerIndex)
		{
			if (_images == null)
			{
				return;
			}

			for (int i = 0; i < _imagePaths.Length; i++)
			{
				if (i < centerIndex - LoadedImageWindow / 2 || i > centerIndex + LoadedImageWindow / 2)
				{
					_images[i]?.Dispose();
					_images[i] = null;
				}
			}
		}

		/// <summary>
		/// For one extension the icon is rendered to a 200-pixel thumbnail and saved as a temporary
		/// JPEG, which is deleted after SetThoughtIcon returns; other files are passed directly.
		/// </summary>
		private void ApplyIcon(string iconPath)
		{
			if (iconPath.EndsWith(DecodeText("\u008BßÅÝ", "²ùCµ®"), StringComparison.OrdinalIgnoreCase))
			{
				var image = DesktopApp.ImageLoader.LoadThumbnail(iconPath, 200, 200);
				var iconName = Path.GetFileNameWithoutExtension(iconPath);
				var tempPath = DesktopApp.TempFiles.GetTempFilePath(iconName + DecodeText("{,\r\r", ""));
				image.Save(tempPath, ImageFileType.Jpeg);
				_brain.SetThoughtIcon(((Entity)_thought).Id, tempPath);
				File.Delete(tempPath);
			}
			else
			{
				_brain.SetThoughtIcon(((Entity)_thought).Id, iconPath);
			}

			// Moves the path to the front of the recent list and cuts the list to MaxIconCount
			// entries.
			_recentIcons.RemoveAll(recentPath => recentPath == iconPath);
			_recentIcons.Insert(0, iconPath);

			if (_recentIcons.Count > MaxIconCount)
			{
				_recentIcons.RemoveRange(MaxIconCount, _recentIcons.Count - MaxIconCount);
			}

			// Closing the dialog here runs Dispose, which persists the updated recent list.
			Dispose();
		}

		/// <summary>
		/// Index -1, the no-hover value, gives an empty rectangle, so invalidating it repaints
		/// nothing.
		/// </summary>
		private Rectangle GetCellRect(int index)
		{
			if (index == -1)
			{
				return Rectangle.Zero;
			}

			var column = index % _columnCount;
			var row = index / _columnCount;
			return GetCellRect(column, row);
		}

		private Rectangle GetCellRect(int column, int row)
		{
			int x = column * _cellSize + _leftOffset;
			int y = row * _cellSize;
			return new Rectangle(x, y, _cellSize, _cellSize);
		}

		/// <summary>
		/// Always disposes any current tooltip first, then for a valid index builds a new one sized
		/// to the title text.
		/// </summary>
		private void ShowTooltip(int index)
		{
			if (_tooltipWindow != null)
			{
				_tooltipWindow.Dispose();
				_tooltipLabel.Dispose();
				_tooltipWindow = null;
				_tooltipLabel = null;
			}

			if (index != -1)
			{
				double textWidth;
				using (var layout = new TextLayout(_galleryCanvas))
				{
					layout.Text = _imageTitles[index];
					textWidth = layout.GetSize().Width + 10;
				}

				if (_tooltipWindow == null)
				{
					_tooltipWindow = new BrainWindow(_galleryCanvas, textWidth, 22);
					_tooltipLabel = new DialogLabel
					{
						TextAlignment = Alignment.Center,
						WidthRequest = textWidth,
						HeightRequest = 26,
						VerticalPlacement = WidgetPlacement.Center,
						Font = _galleryCanvas.Font
					};
					_tooltipWindow.Content = _tooltipLabel;
				}
				_tooltipLabel.Text = _imageTitles[index];
				_tooltipWindow.Width = textWidth + 10;
				_tooltipLabel.WidthRequest = textWidth + 10;

				Rectangle screenBounds = DesktopApp.WidgetHelper.GetScreenBounds(_galleryCanvas);
				var location = screenBounds.Location;
				var cell = GetCellRect(index);

				// Centers the tooltip under the cell; a cell at x = 47 and 46 wide has its center
				// at 70, so a 60-pixel text starts 40 pixels from the canvas's left edge.
				location.X += cell.X + cell.Width / 2 - textWidth / 2;
				location.Y += cell.Y + cell.Height;
				_tooltipWindow.Location = location;

				_tooltipWindow.Show();
			}
		}

		private static readonly ILogger Log = LogManager.GetLogger(DecodeText("", "ç Lt}¾¿áÁòá\u0007õ)À"));

		/// <summary>
		/// Static and loaded only once per process, so every dialog instance shares the same names;
		/// the keyword index below refers into it by position.
		/// </summary>
		private static List<string> _iconNames = new List<string>();

		private static Dictionary<string, List<int>> _keywordIndex = new Dictionary<string, List<int>>();

		private static readonly string MarkerFileName = DecodeText("UuKDQ[Mj\u000E:(\u0005HLD\"°³¼éÎÀ", "\u0093Ñ£\u000Bàù\u001Cp\u00A0");

		/// <summary>
		/// Recomputes columns and centering on each scroll or resize, unloads thumbnails far from
		/// view, and redraws only when the view leaves the drawn area.
		/// </summary>
		private void OnVisibleRectChanged(object sender, EventArgs e)
		{
			var visible = _scrollView.VisibleRect;
			if (visible.Height == 0)
			{
				return;
			}

			int previousColumnCount = _columnCount;
			// A 370-pixel width gives 370 / 46 = 8 columns using 368 pixels, so _leftOffset is
			// (370 - 368) / 2 = 1.
			_columnCount = (int)visible.Width / _cellSize;
			_leftOffset = ((int)visible.Width - _columnCount * _cellSize) / 2;
			if (previousColumnCount != _columnCount)
			{
				UpdateCanvasHeight();
			}

			// Index of the middle column in the row at the view's vertical center: with Top 0 and
			// Height 400, row 200 / 46 = 4 in 8 columns gives 4 * 8 + 4 = 36.
			int centerIndex = (int)(visible.Top + visible.Height / 2) / _cellSize * _columnCount + _columnCount / 2;
			UnloadDistantImages(centerIndex);

			if (_lastDrawnRect.Width != visible.Width || !_lastDrawnRect.Contains(visible))
			{
				_galleryCanvas.QueueDraw();
			}
		}

		/// <summary>
		/// Draws the thumbnail grid, tracks the hovered cell and forwards clicks to the owner; all
		/// geometry comes from the owner's fields.
		/// </summary>
		private class GalleryCanvas : Canvas
		{
			private AskServerDialog _owner;

			/// <summary>
			/// -1 means no cell is hovered.
			/// </summary>
			private int _hoverIndex = -1;

			public GalleryCanvas(AskServerDialog owner)
			{
				_owner = owner;

				ButtonReleased += (sender, e) =>
				{
					int index = HitTest(e.X, e.Y);
					if (index != -1)
					{
						owner.ApplyIcon(owner._imagePaths[index]);
					}
				};

				MouseMoved += (sender, e) =>
				{
					int index = HitTest(e.X, e.Y);
					if (index != _hoverIndex)
					{
						// Repaints only the previously and newly hovered cells so the highlight
						// moves without a full redraw.
						QueueDraw(owner.GetCellRect(_hoverIndex));
						QueueDraw(owner.GetCellRect(index));
						_hoverIndex = index;
						owner.ShowTooltip(_hoverIndex);
					}
				};

				// Clears the hover, repaints the whole canvas and, through ShowTooltip(-1), only
				// removes the tooltip.
				MouseExited += (sender, e) =>
				{
					int index = -1;
					if (index != _hoverIndex)
					{
						_hoverIndex = index;
						QueueDraw();
						owner.ShowTooltip(_hoverIndex);
					}
				};
			}

			/// <summary>
			/// Maps a canvas point to an image index, returning -1 left of the grid, beyond the
			/// last column or past the last image.
			/// </summary>
			private int HitTest(double x, double y)
			{
				int column = (int)(x - _owner._leftOffset) / _owner._cellSize;
				int row = (int)y / _owner._cellSize;
				int index;
				if (x < _owner._leftOffset || column >= _owner._columnCount)
				{
					index = -1;
				}
				else
				{
					index = row * _owner._columnCount + column;
				}

				if (index >= _owner._images.Length)
				{
					return -1;
				}

				return index;
			}

			/// <summary>
			/// Paints the rows in a band that starts half a screen above the visible area and is
			/// twice its height, loading thumbnails only there, and draws the hover outline.
			/// </summary>
			protected override void OnDraw(Context ctx, Rectangle dirtyRect)
			{
				int cellSize = _owner._cellSize;
				var area = _owner._scrollView.VisibleRect;
				double visibleHeight = area.Height;
				// The band is clamped at the top so it never starts above row 0.
				area.Y = Math.Max(0, area.Y - visibleHeight * 0.5);
				area.Height = visibleHeight * 2;

				int firstRow = (int)area.Y / cellSize;
				int lastRow = firstRow + (int)(area.Y + area.Height) / cellSize;
				if ((int)(area.Y + area.Height) % cellSize != 0)
				{
					lastRow++;
				}

				for (int row = firstRow; row <= lastRow; row++)
				{
					for (int column = 0; column < _owner._columnCount; column++)
					{
						int index = row * _owner._columnCount + column;
						var cell = _owner.GetCellRect(column, row);
						// Cells past the last image in the final row stay empty.
						if (cell.IntersectsWith(area) && index < _owner._images.Length)
						{
							_owner.EnsureImageLoaded(index);
							var image = _owner._images[index];
							// The outline is inset half a pixel so the 0.5-wide stroke stays
							// inside the cell.
							ctx.DrawImage(image, cell.X + _owner._tilePadding, cell.Y + _owner._tilePadding, image.Width / 2, image.Height / 2, 1);

							if (index == _hoverIndex)
							{
								cell.X += 0.5;
								cell.Y += 0.5;
								cell.Width -= 1;
								cell.Height -= 1;
								ctx.RoundRectangle(cell, 5);
								ctx.SetColor(ThemeColors.Highlight);
								ctx.SetLineWidth(0.5);
								ctx.Stroke();
							}
						}
					}
				}

				// Records the painted band so OnVisibleRectChanged can skip redraws while the view
				// stays inside it.
				_owner._lastDrawnRect = area;
			}
		}

		/// <summary>
		/// The order of these values is what gets saved as text and read back by Enum.TryParse in
		/// RestoreSettings.
		/// </summary>
		private enum IconSource
		{
			ThoughtName,
			Search,
			Folder,
			Random,
			Recent
		}
	}
}
