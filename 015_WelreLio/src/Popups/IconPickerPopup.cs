/*
 * Lets the user pick an icon for a thought from an icon library on disk, listing candidates from
 * one of five sources: a library folder, a keyword search, words of the thought's type name and
 * label, a random draw, or recently applied icons. RefreshIcons rebuilds the parallel iconPaths
 * and iconTitles arrays and a lazily filled images array, which the nested IconGrid draws and
 * hit-tests. Scrolling recomputes the column count and releases images far from the view. Applying
 * an icon hands it to the brain controller, records it as most recent and closes the popup, whose
 * disposal saves the recent list, source, search text and folder to settings.
 */
using System.ComponentModel;
using System.Text;
using WelreLio.Core.Entities;
using Newtonsoft.Json;
using Ixlerio;
using Ixlerio.Controls;

using WelreLio.Sys.Logging;
using WelreLio.Core.Utilities;

using Xwt;
using Xwt.Drawing;
using WelreLio.Widgets;

namespace WelreLio.Popups;

public partial class IconPickerPopup : PopupWindow
{
	private const int MaxMatchCount = 72;

	private const int MaxIconCount = 144;

	private const bool IndentFolderNames = false;

	private const int SearchResultLimit = 72;

	private const int MinSearchResults = 5;

	private const bool UseFallbackSearch = false;

	/// <summary>
	/// The logger name is produced by Unscramble when the type is initialized.
	/// </summary>
	private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("­imMd|ME\u001c}%4%!3\u0013D8\u001B\u0010èÉýúÎÆ×", "lð\u007f\u001d\u0082¼?+©E´áÙ"));

	/// <summary>
	/// Side of a square grid cell in pixels: the icon size plus padding on both sides, set in
	/// BuildLayout (40 + 3 * 2 = 46).
	/// </summary>
	private int cellSize;

	/// <summary>
	/// Left margin that centers the columns in the visible width; HitTest subtracts it and
	/// GetCellBounds adds it.
	/// </summary>
	private int gridOffsetX;

	private WelreLio.Core.Entities.Thought thought;

	private WelreLio.Client.BrainController brainController;

	private ListBox folderList;

	private FlatButton shuffleButton;

	private HBox mainBox;

	private ScrollView scrollView;

	private IconGrid iconGrid;

	private const int ImageCacheSize = 300;

	/// <summary>
	/// One slot per entry in iconPaths; a slot stays null until its cell is drawn and is set back
	/// to null when it falls far from the view.
	/// </summary>
	private Image[] images;

	private RadioButtonGroup radioGroup;

	private ThemedRadioButton folderRadio;

	private ThemedRadioButton searchRadio;

	private ThemedRadioButton matchThoughtRadio;

	private ThemedRadioButton randomRadio;

	private ThemedRadioButton recentRadio;

	private IconSource currentSource;

	private WelreLio.Popups.Controls.SearchField searchField;

	private ThemedLabel hintLabel;

	private string iconLibraryPath;

	/// <summary>
	/// Cells per row, recomputed from the visible width; zero until the scroll view first reports a
	/// nonzero height.
	/// </summary>
	private int columns;

	private int rows;

	/// <summary>
	/// Band last painted by IconGrid.OnDraw, used to skip full redraws while the view stays inside
	/// it.
	/// </summary>
	private Rectangle lastDrawnRect;

	private TooltipWindow tooltipWindow;

	private ThemedLabel tooltipLabel;

	public override bool ClosesOnDeactivate => true;

	private int iconSize = 40;

	private int iconPadding = 3;

	/// <summary>
	/// Parallel to iconPaths: iconTitles[i] is the tooltip text for the icon at iconPaths[i].
	/// </summary>
	private string[] iconTitles = new string[0];

	private string[] iconPaths = new string[0];

	/// <summary>
	/// Most recent first, capped at MaxIconCount by ApplyIcon and persisted as JSON in settings.
	/// </summary>
	private List<string> recentIcons = new List<string>();

	/// <summary>
	/// Window around the marker file's creation time; IsIconFile rejects files of the second
	/// extension created inside it, and MinValue means no marker was found.
	/// </summary>
	private DateTime installStart = DateTime.MinValue;

	private DateTime installEnd = DateTime.MinValue;

	/// <summary>
	/// Static, so every popup in the process shares them and LoadIconLibrary reads them only while
	/// the names list is empty.
	/// </summary>
	private static List<string> iconNames = new List<string>();

	/// <summary>
	/// Maps a keyword to indexes into iconNames.
	/// </summary>
	private static Dictionary<string, List<int>> iconKeywords = new Dictionary<string, List<int>>();

	private static readonly string MarkerFileName = Unscramble("ÌúòÏÈÜÄ\u0091\u0087¥¡¾ÁËÝ©É=\"ctF", "\"ï\u0090êøð\u0017");

	/// <summary>
	/// The recent list is read before BuildLayout because the recent radio's sensitivity depends on
	/// its count, and RestoreState must follow BuildLayout because it fills and selects widgets
	/// created there.
	/// </summary>
	public IconPickerPopup(Widget anchor, WelreLio.Client.BrainController controller, WelreLio.Core.Entities.Thought selectedThought)
		: base(anchor)
	{
		thought = selectedThought;
		brainController = controller;
		if (DesktopApp.Settings.RecentIcons.Length > 0)
		{
			recentIcons = JsonConvert.DeserializeObject<List<string>>(DesktopApp.Settings.RecentIcons);
		}
		BuildLayout();
		RestoreState();
		Disposed += OnDisposed;
	}

	/// <summary>
	/// Settings are written before base disposal, and images and the tooltip are released after it.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		DesktopApp.Settings.RecentIcons = JsonConvert.SerializeObject(recentIcons);
		DesktopApp.Settings.IconSource = currentSource.ToString();
		DesktopApp.Settings.IconSearchText = searchField.SearchText;
		base.Dispose(disposing);
		DisposeImages();
	}

	/// <summary>
	/// Disposes every loaded image and the tooltip window and label, then nulls the fields; when
	/// images is already null it returns at once and leaves the tooltip as it is.
	/// </summary>
	private void DisposeImages()
	{
		if (images == null)
		{
			return;
		}
		Image[] loadedImages = images;
		foreach (Image image in loadedImages)
		{
			image?.Dispose();
		}
		images = null;
		if (tooltipWindow != null)
		{
			((Component)tooltipWindow).Dispose();
			((Component)tooltipLabel).Dispose();
			tooltipWindow = null;
			tooltipLabel = null;
		}
	}

	/// <summary>
	/// Runs on the Disposed event and stores the selected folder name, which RestoreState looks for
	/// the next time the popup opens.
	/// </summary>
	private void OnDisposed(object sender, EventArgs e)
	{
		string folder = (string)folderList.SelectedItem;
		DesktopApp.Settings.IconFolder = folder;
	}

	private void BuildLayout()
	{
		base.Height = (WelreLio.Core.Platform.IsMac ? 424 : (392 + 40));
		base.Width = (WelreLio.Core.Platform.IsMac ? 590 : (530 + 40));
		cellSize = iconSize + iconPadding * 2;
		Canvas canvas = new Canvas();
		Content = canvas;
		mainBox = new HBox
		{
			Spacing = 0.0
		};
		// The main box is inset 5 pixels from every edge of the popup.
		canvas.AddChild(mainBox, new Rectangle(5.0, 5.0, base.Width - 10.0, base.Height - 10.0));
		DesktopApp.UI.ApplyTheme(canvas, includeChildren: true);
		VBox vBox = new VBox
		{
			WidthRequest = 180.0,
			Margin = 5.0
		};
		mainBox.PackStart(vBox);
		radioGroup = new RadioButtonGroup();
		folderRadio = new ThemedRadioButton(WelreLio.Core.Strings.Translate(Unscramble("", "&§1\r^\u009AkY\u008E{"), 0))
		{
			Group = radioGroup
		};
		searchRadio = new ThemedRadioButton(WelreLio.Core.Strings.Translate(Unscramble("èÚÛ\u00ad§¨ø\u0094\u0087\u0084\u009c×Rmnd~L", "3Q[Ìì\u0089gí*Gð"), 0))
		{
			Group = radioGroup
		};
		matchThoughtRadio = new ThemedRadioButton(WelreLio.Core.Strings.Translate(Unscramble("", "bQòÐ®Av\u0093"), 0))
		{
			Group = radioGroup
		};
		randomRadio = new ThemedRadioButton(WelreLio.Core.Strings.Translate(Unscramble("", ""), 0))
		{
			Group = radioGroup
		};
		recentRadio = new ThemedRadioButton(WelreLio.Core.Strings.Translate(Unscramble("", ""), 0))
		{
			Group = radioGroup,
			Sensitive = (recentIcons.Count > 0)
		};
		vBox.PackStart(folderRadio);
		vBox.PackStart(searchRadio);
		vBox.PackStart(matchThoughtRadio);
		vBox.PackStart(randomRadio);
		vBox.PackStart(recentRadio);
		searchField = new WelreLio.Popups.Controls.SearchField((Ixlerio.Controls.ControlSize)ControlSize.Small, fixedHeight: true, showClearButton: false)
		{
			Placeholder = WelreLio.Core.Strings.Translate(Unscramble("", "r\u0099êà\u008B%¡"), 0)
		};
		// Every change of the search text rebuilds the icon list.
		searchField.SearchChanged += new EventHandler<SearchEventArgs>(RefreshIcons);
		vBox.PackStart(searchField);
		shuffleButton = new FlatButton(WelreLio.Core.Strings.Translate(Unscramble("", "ùåÙ#ÌU«;/"), 0));
		shuffleButton.Clicked += OnShuffleClicked;
		vBox.PackStart(shuffleButton);
		hintLabel = new ThemedLabel
		{
			Wrap = WrapMode.Word
		};
		vBox.PackStart(hintLabel);
		folderList = new ThemedListBox
		{
			ExpandVertical = true,
			HeightRequest = (WelreLio.Core.Platform.IsMac ? 315 : 315)
		};
		vBox.PackStart(folderList);
		scrollView = new ThemedScrollView
		{
			BackgroundColor = (DesktopApp.IsDarkMode ? new Xwt.Drawing.Color(0.25, 0.25, 0.25) : new Xwt.Drawing.Color(0.75, 0.75, 0.75)),
			Margin = 1.0,
			MarginLeft = 0.0,
			HorizontalScrollPolicy = ScrollPolicy.Never,
			VerticalScrollPolicy = ScrollPolicy.Automatic
		};
		// Recomputes the grid whenever scrolling or resizing changes the visible area, ignoring a
		// zero height; width 300 with cellSize 46 gives 6 columns and an offset of (300 - 276) / 2
		// = 12.
		scrollView.VisibleRectChanged += delegate(object sender, EventArgs e)
		{
			Rectangle visibleRect = scrollView.VisibleRect;
			if (visibleRect.Height != 0.0)
			{
				int oldColumns = columns;
				columns = (int)visibleRect.Width / cellSize;
				gridOffsetX = ((int)visibleRect.Width - columns * cellSize) / 2;
				if (oldColumns != columns)
				{
					UpdateRows();
				}
				// Index of the middle cell of the middle visible row, used as the center of the
				// range of images kept loaded.
				int centerIndex = (int)(visibleRect.Top + visibleRect.Height / 2.0) / cellSize * columns + columns / 2;
				ReleaseDistantImages(centerIndex);
				// A full redraw happens only when the width changed or the view moved outside the
				// band last drawn.
				if (lastDrawnRect.Width != visibleRect.Width || !lastDrawnRect.Contains(visibleRect))
				{
					iconGrid.QueueDraw();
				}
			}
		};
		iconGrid = new IconGrid(this);
		scrollView.Content = iconGrid;
		mainBox.PackStart(scrollView, expand: true);
		// The handler is attached before the folder radio is activated, and the explicit call then
		// sets visibility, focus and the source for the initial state.
		radioGroup.ActiveRadioButtonChanged += OnSourceChanged;
		folderRadio.Active = true;
		OnSourceChanged(null, EventArgs.Empty);
	}

	private void OnShuffleClicked(object sender, EventArgs e)
	{
		RefreshIcons(null, EventArgs.Empty);
	}

	/// <summary>
	/// Shows only the controls for the active source, sets the hint text and focus, records the
	/// source in currentSource and rebuilds the list; the hint is hidden for the folder source.
	/// </summary>
	private void OnSourceChanged(object sender, EventArgs e)
	{
		searchField.Visible = searchRadio.Active;
		hintLabel.Visible = (searchRadio.Active || matchThoughtRadio.Active || recentRadio.Active || randomRadio.Active);
		folderList.Visible = folderRadio.Active;
		shuffleButton.Visible = randomRadio.Active;
		if (searchRadio.Active)
		{
			hintLabel.Text = WelreLio.Core.Strings.Translate(Unscramble("ZLM_U&f\u000652\nE!\u001cáõíýÕÍÙÅÊÊ¥¹½´\u008C\u009A", "SÄ\u001Dè@\u001D"), 0);
			searchField.SetFocus();
			searchField.SelectAll();
			currentSource = IconSource.Search;
		}
		if (matchThoughtRadio.Active)
		{
			hintLabel.Text = WelreLio.Core.Strings.Translate(Unscramble("CgtpLM\u001Fq\\)#z\b\u0017\u000e\u0017\u0012\rñÅýéÕÚÚÕÉ\u00AD¤¼ª", ""), 0);
			scrollView.SetFocus();
			currentSource = IconSource.MatchThought;
		}
		if (randomRadio.Active)
		{
			hintLabel.Text = WelreLio.Core.Strings.Translate(Unscramble("", "§æ\u0007¹\u0083uÅ#"), 0);
			shuffleButton.SetFocus();
			currentSource = IconSource.Random;
		}
		if (recentRadio.Active)
		{
			hintLabel.Text = WelreLio.Core.Strings.Translate(Unscramble("ª\u009C\u009Dhdu7iDA[\u0012\u0011/2=1\u0012$\u001A\böûåôêÌÃÝÉ", "?Hnø\u0087\u001B?"), 0);
			scrollView.SetFocus();
			currentSource = IconSource.Recent;
		}
		if (folderRadio.Active)
		{
			folderList.SetFocus();
			currentSource = IconSource.Folder;
		}
		RefreshIcons(null, EventArgs.Empty);
	}

	/// <summary>
	/// The library is loaded first so the folder list has items before a saved folder is chosen,
	/// and the selection handler is attached after the list is filled. A saved source that fails to
	/// parse keeps the folder source set in BuildLayout, and an unknown saved folder falls back to
	/// the first row.
	/// </summary>
	private void RestoreState()
	{
		LoadIconLibrary();
		folderList.SelectionChanged += RefreshIcons;
		searchField.SearchText = DesktopApp.Settings.IconSearchText;
		if (Enum.TryParse<IconSource>(DesktopApp.Settings.IconSource, out var savedSource))
		{
			switch (savedSource)
			{
			case IconSource.Folder:
				folderRadio.Active = true;
				break;
			case IconSource.Search:
				searchRadio.Active = true;
				break;
			case IconSource.Recent:
				recentRadio.Active = true;
				break;
			case IconSource.MatchThought:
				matchThoughtRadio.Active = true;
				break;
			case IconSource.Random:
				randomRadio.Active = true;
				break;
			}
		}
		string folder = DesktopApp.Settings.IconFolder;
		if (folderList.Items.Contains(folder))
		{
			folderList.SelectedItem = folder;
		}
		else if (folderList.Items.Count > 0)
		{
			folderList.SelectRow(0);
		}
	}

	/// <summary>
	/// Returns without filling the folder list when the library directory is missing. Folders are
	/// added in sorted order, and only those holding at least one file that IsIconFile accepts. The
	/// names and keywords files are read only while the static names list is empty, and a missing
	/// file is logged and leaves the previous value.
	/// </summary>
	private void LoadIconLibrary()
	{
		iconLibraryPath = DesktopApp.Paths.GetIconLibraryPath();
		if (!Directory.Exists(iconLibraryPath))
		{
			Logger.Warn(WelreLio.Sys.Logging.LogText.Format(Unscramble(")\u0002\u0001\néééµõÀÅß\u0098Ù©¡°¾\u0090ÓÐ", "") + iconLibraryPath));
			return;
		}
		string markerPath = Path.Combine(iconLibraryPath, MarkerFileName);
		if (File.Exists(markerPath))
		{
			FileInfo fileInfo = new FileInfo(markerPath);
			Logger.Info(WelreLio.Sys.Logging.LogText.Format(Unscramble("", "") + markerPath + Unscramble("»¼ôÃÝÔ\u009f®¤°¾Â\u0099\u009e\u0090Þ`dx~Q\tSE[$86>A\u0007\u0001V\u0013áêà¹ÔÏË\u0095Ï¢§´ø«\u008f\u0080\u0091Ûby1lwO^\u0014]+%5{~", "N\u0082f^4~\u0017¾#ª;") + string.Format($"{fileInfo.CreationTime}") + Unscramble("Ý", "")));
			// Files created from one minute before to one minute after the marker's creation time
			// fall in the excluded window.
			installStart = fileInfo.CreationTime - TimeSpan.FromMinutes(1.0);
			installEnd = installStart + TimeSpan.FromMinutes(2.0);
		}
		List<string> folders = Directory.EnumerateDirectories(iconLibraryPath).ToList();
		folders.Sort();
		foreach (string folder in folders)
		{
			if (Directory.EnumerateFiles(folder).Where((string file) => IsIconFile(file)).Any())
			{
				string prefix = "";
				string folderName = Path.GetFileName(folder);
				folderList.Items.Add(prefix + folderName);
			}
		}
		if (iconNames.Count == 0)
		{
			string namesPath = Path.Combine(iconLibraryPath, Unscramble("]`sxpV\u0002YI.&", "MÑF\u009c3½áUj"));
			if (File.Exists(namesPath))
			{
				iconNames = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(namesPath, Encoding.UTF8));
			}
			else
			{
				Logger.Warn(WelreLio.Sys.Logging.LogText.Format(Unscramble("ÜñìÕÄÚÜøé", "") + namesPath));
			}
			string keywordsPath = Path.Combine(iconLibraryPath, Unscramble("}]QPMk& 5\u000f", "í\u00a0ÀÒ?q\u008B{ý{\u0010a"));
			if (File.Exists(keywordsPath))
			{
				iconKeywords = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(keywordsPath, Encoding.UTF8));
			}
			else
			{
				Logger.Warn(WelreLio.Sys.Logging.LogText.Format(Unscramble("ÕöÕÞÝÕ¥óð", "á\u0092p³9¯u¤|") + keywordsPath));
			}
		}
	}

	/// <summary>
	/// Accepts files ending in the first extension unconditionally, and files ending in the second
	/// extension unless they were created strictly inside the marker window; both comparisons
	/// ignore case.
	/// </summary>
	private bool IsIconFile(string filePath)
	{
		if (filePath.EndsWith(Unscramble("X\u000eòì", ""), StringComparison.OrdinalIgnoreCase))
		{
			return true;
		}
		if (filePath.EndsWith(Unscramble("\u009dÊ¯¯", ""), StringComparison.OrdinalIgnoreCase))
		{
			if (installStart != DateTime.MinValue)
			{
				FileInfo fileInfo = new FileInfo(filePath);
				if (fileInfo.CreationTime > installStart && fileInfo.CreationTime < installEnd)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds a new list for the active source, then replaces iconPaths and images, fills titles
	/// from file names when the source added none, scrolls to the top and resizes the grid. Returns
	/// without changing anything when the library is missing or, for the folder source, when no
	/// folder is selected.
	/// </summary>
	private void RefreshIcons(object sender, EventArgs e)
	{
		if (!Directory.Exists(iconLibraryPath))
		{
			return;
		}
		List<string> paths = new List<string>();
		List<string> titles = new List<string>();
		if (folderRadio.Active)
		{
			if (folderList.SelectedItem == null)
			{
				return;
			}
			string folderName = ((string)folderList.SelectedItem).Trim();
			string[] folders = new string[1] { Path.Combine(iconLibraryPath, folderName) };
			foreach (string folder in folders)
			{
				foreach (string file in Directory.EnumerateFiles(folder).Where((string candidate) => IsIconFile(candidate)))
				{
					paths.Add(file);
				}
			}
		}
		else if (searchRadio.Active || matchThoughtRadio.Active)
		{
			string query = "";
			// For the thought source, the query joins the thought's type name and label with a
			// separator.
			query = (searchRadio.Active ? searchField.SearchText : (thought.TypeName + Unscramble("À", "\u0018JÁ¼\u0080»ÅG") + thought.Label));
			// Words are lowercased and split on spaces with empty entries dropped, so a blank
			// query gives no words and an empty list.
			string[] words = query.ToLowerInvariant().Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string[] wordList = words;
			// First pass: exact keyword matches for each word, with no limit on the count.
			foreach (string word in wordList)
			{
				string[] keywords = iconKeywords.Keys.ToArray();
				foreach (string keyword in keywords)
				{
					if (keyword == word)
					{
						AddKeywordIcons(keyword, paths, titles);
					}
				}
			}
			// Second pass, run only below 72 titles: keywords that begin with a word, stopping
			// once 72 is reached.
			if (titles.Count < 72)
			{
				wordList = words;
				foreach (string word in wordList)
				{
					string[] keywords = iconKeywords.Keys.ToArray();
					foreach (string keyword in keywords)
					{
						if (keyword.StartsWith(word))
						{
							AddKeywordIcons(keyword, paths, titles);
						}
						if (titles.Count >= 72)
						{
							break;
						}
					}
					if (titles.Count >= 72)
					{
						break;
					}
				}
			}
			// Third pass: keywords that a word begins with, so the word "houses" matches the
			// keyword "house".
			if (titles.Count < 72)
			{
				wordList = words;
				foreach (string word in wordList)
				{
					string[] keywords = iconKeywords.Keys.ToArray();
					foreach (string keyword in keywords)
					{
						if (word.StartsWith(keyword))
						{
							AddKeywordIcons(keyword, paths, titles);
						}
						if (titles.Count >= 72)
						{
							break;
						}
					}
					if (titles.Count >= 72)
					{
						break;
					}
				}
			}
		}
		else if (randomRadio.Active)
		{
			// At most MaxIconCount draws, stopping at 72 titles; AddIcon drops repeated draws, so
			// the result can hold fewer than 72.
			Random random = new Random();
			for (int i = 0; iconNames.Count > 0 && titles.Count < 72 && i < MaxIconCount; i++)
			{
				int index = random.Next(iconNames.Count);
				AddIcon(index, paths, titles);
			}
		}
		else if (recentRadio.Active)
		{
			// Recent icons whose files no longer exist are left out and removed from the recent
			// list; titles stay empty here, so they come from file names.
			List<string> missing = new List<string>();
			foreach (string recentIcon in recentIcons)
			{
				if (File.Exists(recentIcon))
				{
					paths.Add(recentIcon);
				}
				else
				{
					missing.Add(recentIcon);
				}
			}
			recentIcons.RemoveAll((string recentIcon) => missing.Contains(recentIcon));
		}
		iconPaths = paths.ToArray();
		// Old images are disposed before the array is replaced, which also closes any open
		// tooltip.
		DisposeImages();
		images = new Image[iconPaths.Length];
		if (titles.Count == 0)
		{
			string[] allPaths = iconPaths;
			foreach (string path in allPaths)
			{
				titles.Add(Path.GetFileNameWithoutExtension(path));
			}
		}
		iconTitles = titles.ToArray();
		scrollView.ScrollToPoint(new Point(0.0, 0.0));
		// Rows can be computed only after the first VisibleRectChanged has set columns.
		if (columns != 0)
		{
			UpdateRows();
		}
		iconGrid.QueueDraw();
	}

	/// <summary>
	/// Adds each icon listed for the keyword; callers pass only keys taken from iconKeywords.
	/// </summary>
	private void AddKeywordIcons(string keyword, List<string> paths, List<string> titles)
	{
		List<int> indexes = iconKeywords[keyword];
		foreach (int index in indexes)
		{
			AddIcon(index, paths, titles);
		}
	}

	/// <summary>
	/// Builds the file path from iconNames[index] plus a fixed extension. A title already in the
	/// list is skipped, which keeps duplicates out across keywords and passes, and a missing file
	/// is logged as an error and not added.
	/// </summary>
	private void AddIcon(int index, List<string> paths, List<string> titles)
	{
		string iconPath = Path.Combine(iconLibraryPath, iconNames[index] + Unscramble("\u00adùçÿ", "ÊhpßÊ\u001fð\u0096"));
		if (File.Exists(iconPath))
		{
			string title = Path.GetFileNameWithoutExtension(iconPath);
			if (!titles.Contains(title))
			{
				paths.Add(iconPath);
				titles.Add(title);
			}
		}
		else
		{
			Logger.Error(WelreLio.Sys.Logging.LogText.Format(Unscramble("(\u0005\0\tèæè¶îÐÄÑÒà®\u00ADº²Ã\u008b\u0085Ø", "l$\u001E¶°!î4ã") + iconPath));
		}
	}

	private void UpdateRows()
	{
		// 100 icons in 6 columns need ceil(100 / 6) = 17 rows, so the grid's minimum height
		// becomes 17 * 46 = 782.
		rows = (int)Math.Ceiling((double)iconPaths.Length / (double)columns);
		iconGrid.MinHeight = (double)(rows * cellSize);
	}

	/// <summary>
	/// Loaded at twice the icon size so the grid can draw it at half scale.
	/// </summary>
	private void EnsureImageLoaded(int index)
	{
		if (images[index] == null)
		{
			images[index] = DesktopApp.ImageLoader.LoadImage(iconPaths[index], iconSize * 2, iconSize * 2);
		}
	}

	/// <summary>
	/// Keeps only slots within 150 of the center index, at most 301 images; every other slot is
	/// disposed and nulled so EnsureImageLoaded reloads it when its cell is drawn again.
	/// </summary>
	private void ReleaseDistantImages(int centerIndex)
	{
		if (images == null)
		{
			return;
		}
		for (int i = 0; i < iconPaths.Length; i++)
		{
			if (i < centerIndex - 150 || i > centerIndex + 150)
			{
				images[i]?.Dispose();
				images[i] = null;
			}
		}
	}

	/// <summary>
	/// Returns text with each character XORed with (seed + 7 * i) % 255, where seed is the sum of
	/// the key's first four characters.
	/// </summary>
	private static string Unscramble(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}

	/// <summary>
	/// Files with one extension are loaded at 200 by 200, saved as a PNG temp file, applied from
	/// that file and then deleted; other files are applied from their own path. The path then moves
	/// to the front of the recent list, the list is trimmed to MaxIconCount, and the popup disposes
	/// itself.
	/// </summary>
	private void ApplyIcon(string iconPath)
	{
		if (iconPath.EndsWith(Unscramble("æ¼\u00a0º", ""), StringComparison.OrdinalIgnoreCase))
		{
			Image image = DesktopApp.ImageLoader.LoadImage(iconPath, 200, 200);
			string iconName = Path.GetFileNameWithoutExtension(iconPath);
			string tempPath = DesktopApp.TempFiles.GetTempFilePath(iconName + Unscramble("\u0084ÁÖØ", "\u0089+Ã2CÙ1À'Ç+"));
			image.Save(tempPath, ImageFileType.Png);
			brainController.SetThoughtIcon(((WelreLio.Core.Entities.Node)thought).Id, tempPath);
			File.Delete(tempPath);
		}
		else
		{
			brainController.SetThoughtIcon(((WelreLio.Core.Entities.Node)thought).Id, iconPath);
		}
		recentIcons.RemoveAll((string recentIcon) => recentIcon == iconPath);
		recentIcons.Insert(0, iconPath);
		if (recentIcons.Count > MaxIconCount)
		{
			recentIcons.RemoveRange(MaxIconCount, recentIcons.Count - MaxIconCount);
		}
		Dispose();
	}

	/// <summary>
	/// An index of -1, meaning no cell, maps to an empty rectangle; otherwise index 13 with 6
	/// columns is column 1, row 2.
	/// </summary>
	private Rectangle GetCellBounds(int index)
	{
		if (index == -1)
		{
			return Rectangle.Zero;
		}
		int column = index % columns;
		int row = index / columns;
		return GetCellBounds(column, row);
	}

	private Rectangle GetCellBounds(int column, int row)
	{
		int x = column * cellSize + gridOffsetX;
		int y = row * cellSize;
		return new Rectangle(x, y, cellSize, cellSize);
	}

	/// <summary>
	/// Disposes any existing tooltip first, and an index of -1 stops there. For a valid index it
	/// builds a new tooltip sized to the title text plus padding and places it in screen
	/// coordinates.
	/// </summary>
	private void ShowTooltip(int index)
	{
		if (tooltipWindow != null)
		{
			((Component)tooltipWindow).Dispose();
			((Component)tooltipLabel).Dispose();
			tooltipWindow = null;
			tooltipLabel = null;
		}
		if (index == -1)
		{
			return;
		}
		double width;
		using (TextLayout textLayout = new TextLayout(iconGrid))
		{
			textLayout.Text = iconTitles[index];
			width = textLayout.GetSize().Width + 10.0;
		}
		if (tooltipWindow == null)
		{
			tooltipWindow = new TooltipWindow(iconGrid, width, 22.0);
			tooltipLabel = new ThemedLabel
			{
				TextAlignment = Alignment.Center,
				WidthRequest = width,
				HeightRequest = 26.0,
				VerticalPlacement = WidgetPlacement.Center,
				Font = iconGrid.Font
			};
			tooltipWindow.Content = tooltipLabel;
		}
		tooltipLabel.Text = iconTitles[index];
		tooltipWindow.Width = width + 10.0;
		tooltipLabel.WidthRequest = width + 10.0;
		Rectangle screenBounds = DesktopApp.UI.GetScreenBounds(iconGrid);
		Point location = screenBounds.Location;
		Rectangle cellBounds = GetCellBounds(index);
		// Centers the tooltip horizontally on the cell and places it at the cell's bottom edge.
		location.X += cellBounds.X + cellBounds.Width / 2.0 - width / 2.0;
		location.Y += cellBounds.Y + cellBounds.Height;
		tooltipWindow.Location = location;
		tooltipWindow.Show();
	}

	/// <summary>
	/// Saved to settings by name through ToString and read back with Enum.TryParse, so a renamed
	/// member no longer matches a saved value.
	/// </summary>
	private enum IconSource
	{
		MatchThought,
		Search,
		Folder,
		Random,
		Recent
	}
}
