/*
 * Shows a popup grid of icon images for one thought and applies the clicked image to that thought
 * through the editor. Each of five modes fills a list of file paths and display names in
 * RefreshIcons: a folder, keyword search, words from the thought itself, random picks, or recent
 * picks. The nested IconGrid canvas lays those paths out in columns sized to the scroller's
 * visible width, loads thumbnails only as cells come near the view, and frees those far away. A
 * click calls ApplyIcon, which sets the icon, moves its path to the front of the recent list and
 * disposes the popup; disposal writes the recent list, mode, search text and folder into settings.
 * A static name list and keyword index, read once from the icons folder, back the search,
 * thought-name and random modes.
 */
namespace WelreLio.Desktop;

public class IconPickerPopup : PopupWindow
{
    /// <summary>
    /// Thumbnails are requested at twice this size and drawn at half their pixel size.
    /// </summary>
    private int iconSize = 40;
    private int iconPadding = 3;
    /// <summary>
    /// Set in BuildLayout to iconSize + 2 * iconPadding, which is 46 with the defaults; every row
    /// and column step uses it.
    /// </summary>
    private int cellSize;
    /// <summary>
    /// Left margin that centers the columns within the visible width; recomputed on every
    /// visible-rect change.
    /// </summary>
    private int gridOffsetX;
    private WelreLio.Common.Thoughts.Thought thought;
    private WelreLio.Editing.BrainEditor editor;
    private Xwt.ListBox folderList;
    private FlatButton shuffleButton;
    /// <summary>
    /// Parallel to iconPaths: entry i is the tooltip text for icon i.
    /// </summary>
    private string[] iconNames = new string[0];
    private Xwt.HBox mainBox;
    private Xwt.ScrollView iconScroller;
    private string[] iconPaths = new string[0];
    private System.Collections.Generic.List<string> recentIcons = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Bounds of a two-minute window around the install marker's creation time; MinValue means no
    /// marker was found and turns off the time filter in IsIconFile.
    /// </summary>
    private System.DateTime installedIconsStart = System.DateTime.MinValue;
    private System.DateTime installedIconsEnd = System.DateTime.MinValue;
    private IconPickerPopup.IconGrid iconGrid;
    /// <summary>
    /// Same length as iconPaths; a null entry is a thumbnail not loaded yet or already released.
    /// </summary>
    private Xwt.Drawing.Image[] iconImages;
    private Xwt.RadioButtonGroup modeGroup;
    private ThemedRadioButton folderRadio;
    private ThemedRadioButton searchRadio;
    private ThemedRadioButton thoughtNameRadio;
    private ThemedRadioButton randomRadio;
    private ThemedRadioButton recentRadio;
    private IconPickerPopup.PickerMode mode;
    private WelreLio.Desktop.Controls.SearchBox searchBox;
    private ThemedLabel hintLabel;
    /// <summary>
    /// Area covered by the last OnDraw, which is the visible rect stretched by half a view height
    /// on each side; scrolling that stays inside it needs no redraw.
    /// </summary>
    private Xwt.Rectangle lastDrawnRect;
    private string iconsFolder;
    /// <summary>
    /// Zero until the first visible-rect change, and RefreshIcons skips UpdateRows while it is
    /// zero.
    /// </summary>
    private int columns;
    private int rows;
    private TooltipWindow tooltipWindow;
    private ThemedLabel tooltipLabel;
    /// <summary>
    /// Caps the prefix passes of search and the random mode; the exact-match pass of search can
    /// exceed it.
    /// </summary>
    private const int MaxResults = 72;
    /// <summary>
    /// Also bounds the number of draws in random mode.
    /// </summary>
    private const int MaxRecentIcons = 144;
    private static readonly WelreLio.Diagnostics.Logging.ILogger logger = WelreLio.Diagnostics.Logging.LogManager.GetLogger(DecodeString("Sfp^QKXV\u0011\u0002('0\u0016\u0006\0Y7æãýÞÈÉÃÙÚ", "&ú Å"));
    /// <summary>
    /// Static, so every popup shares one name list and keyword index, loaded only while the list is
    /// empty.
    /// </summary>
    private static System.Collections.Generic.List<string> allIconNames = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Maps a keyword to positions in allIconNames.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> keywordIndex = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>();
    private static readonly string installMarkerFile = DecodeString("ZL@]VR6c\u00113\u0013\u000COUOÛ¿ª·ÐÉÉ", "»ù%@V£\nÍ8$");
    public override bool AutoClose => true;
    /// <summary>
    /// Recent icons are read before BuildLayout because the recent radio button's Sensitive flag
    /// depends on their count, and LoadState runs after it because it fills and selects widgets
    /// created there.
    /// </summary>
    public IconPickerPopup(Xwt.Widget anchor, WelreLio.Editing.BrainEditor brainEditor, WelreLio.Common.Thoughts.Thought targetThought)
        : base(anchor)
    {
        thought = targetThought;
        editor = brainEditor;
        if (DesktopApp.Settings.RecentIconsJson.Length > 0)
        {
            recentIcons = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<string>>(DesktopApp.Settings.RecentIconsJson);
        }
        BuildLayout();
        LoadState();
        Disposed += OnDisposed;
    }
    /// <summary>
    /// Settings are written before the base disposal and thumbnails are freed after it, so the
    /// saved search text is read while the search box still exists.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        DesktopApp.Settings.RecentIconsJson = Newtonsoft.Json.JsonConvert.SerializeObject(recentIcons);
        DesktopApp.Settings.IconPickerMode = mode.ToString();
        DesktopApp.Settings.IconSearchText = searchBox.SearchText;
        base.Dispose(disposing);
        DisposeImages();
    }
    /// <summary>
    /// Disposes every loaded thumbnail and drops the array, and also closes any open tooltip
    /// window.
    /// </summary>
    private void DisposeImages()
    {
        if (iconImages == null)
            return;
        foreach (Xwt.Drawing.Image image in iconImages)
        {
            image?.Dispose();
        }
        iconImages = null;
        if (tooltipWindow != null)
        {
            tooltipWindow.Dispose();
            tooltipLabel.Dispose();
            tooltipWindow = null;
            tooltipLabel = null;
        }
    }
    /// <summary>
    /// Stores the selected folder name, which is null when no folder is selected.
    /// </summary>
    private void OnDisposed(object sender, System.EventArgs e)
    {
        string selectedFolder = (string)folderList.SelectedItem;
        DesktopApp.Settings.IconFolder = selectedFolder;
    }
    /// <summary>
    /// Builds a fixed-size popup: a 180-pixel side column with the mode radios, search box, shuffle
    /// button, hint and folder list, beside a vertically scrolling icon grid inset 5 pixels from
    /// the edge.
    /// </summary>
    private void BuildLayout()
    {
        base.Height = (double)((WelreLio.Common.Platform.IsMac ? 424 : 432) + 20);
        base.Width = (double)((WelreLio.Common.Platform.IsMac ? 590 : 570) + 20);
        cellSize = iconSize + iconPadding * 2;
        Xwt.Canvas canvas = new Xwt.Canvas();
        Content = canvas;
        mainBox = new Xwt.HBox
        {
            Spacing = 0.0
        };
        canvas.AddChild(mainBox, new Xwt.Rectangle(5.0, 5.0, base.Width - 10.0, base.Height - 10.0));
        DesktopApp.WidgetHelper.ApplyPopupStyle(canvas, true);
        Xwt.VBox sideBox = new Xwt.VBox
        {
            WidthRequest = 180.0,
            Margin = 5.0
        };
        mainBox.PackStart(sideBox);
        modeGroup = new Xwt.RadioButtonGroup();
        folderRadio = new ThemedRadioButton(WelreLio.Common.Strings.Get(DecodeString("ãÇÔÐ¬\u00ADÿ\u0091¼\u0089\u0083Ú¹qefkz", "Y\u009C[V8gi¹ "), 0, false))
        {
            Group = modeGroup
        };
        searchRadio = new ThemedRadioButton(WelreLio.Common.Strings.Get(DecodeString("©\u009D\u009Aoev6VEBZ\u0015\u0011,1%=\r", "d*}á4òv\"\u009F"), 0, false))
        {
            Group = modeGroup
        };
        thoughtNameRadio = new ThemedRadioButton(WelreLio.Common.Strings.Get(DecodeString("çÃÐÔÐ¡ã\u009D¸\u008D\u0087Þ¤\u008BajqhV@_YM", "Ò jF²y"), 0, false))
        {
            Group = modeGroup
        };
        randomRadio = new ThemedRadioButton(WelreLio.Common.Strings.Get(DecodeString("", "Æ\u0094½Ô\"Ùz"), 0, false))
        {
            Group = modeGroup
        };
        recentRadio = new ThemedRadioButton(WelreLio.Common.Strings.Get(DecodeString("ÛÏÌØÔ¥ç\u0099´±\u008BÂ¡\u009Fal~c", "ôË\u0097G"), 0, false))
        {
            Group = modeGroup,
            Sensitive = (recentIcons.Count > 0)
        };
        sideBox.PackStart(folderRadio);
        sideBox.PackStart(searchRadio);
        sideBox.PackStart(thoughtNameRadio);
        sideBox.PackStart(randomRadio);
        sideBox.PackStart(recentRadio);
        searchBox = new WelreLio.Desktop.Controls.SearchBox(Ixlerio.Controls.SearchBoxStyle.Compact, true, false, true);
        searchBox.PlaceholderText = WelreLio.Common.Strings.Get(DecodeString("æÀÑÛÑ¢â\u009A¹\u008E\u0086Á¥\u0098d~pr", "Ã\n4\u00A0*\u0080ÁF\u0085"), 0, false);
        // Each search text change rebuilds the results.
        searchBox.SearchChanged += new System.EventHandler<Ixlerio.Controls.SearchEventArgs>(RefreshIcons);
        sideBox.PackStart(searchBox);
        shuffleButton = new FlatButton(WelreLio.Common.Strings.Get(DecodeString("", "O\"²1è´Ü"), 0, false));
        shuffleButton.Clicked += new System.EventHandler(OnShuffleClicked);
        sideBox.PackStart(shuffleButton);
        hintLabel = new ThemedLabel
        {
            Wrap = Xwt.WrapMode.Word
        };
        sideBox.PackStart(hintLabel);
        folderList = new ThemedListBox
        {
            ExpandVertical = true,
            HeightRequest = (WelreLio.Common.Platform.IsMac ? 315 : 315)
        };
        sideBox.PackStart(folderList);
        iconScroller = new ThemedScrollView
        {
            BackgroundColor = (DesktopApp.IsDarkTheme ? new Xwt.Drawing.Color(0.25, 0.25, 0.25) : new Xwt.Drawing.Color(0.75, 0.75, 0.75)),
            Margin = 1.0,
            MarginLeft = 0.0,
            HorizontalScrollPolicy = Xwt.ScrollPolicy.Never,
            VerticalScrollPolicy = Xwt.ScrollPolicy.Automatic
        };
        iconScroller.VisibleRectChanged += OnVisibleRectChanged;
        iconGrid = new IconPickerPopup.IconGrid(this);
        iconScroller.Content = iconGrid;
        mainBox.PackStart(iconScroller, true);
        // The handler is attached before the folder radio is activated, and OnModeChanged is also
        // called directly so visibility and mode are set before LoadState. Its refresh does
        // nothing at this point, because iconsFolder is still null and Directory.Exists returns
        // false for null.
        modeGroup.ActiveRadioButtonChanged += OnModeChanged;
        folderRadio.Active = true;
        OnModeChanged(null, System.EventArgs.Empty);
    }
    private void OnShuffleClicked(object sender, System.EventArgs e)
    {
        RefreshIcons(null, System.EventArgs.Empty);
    }
    /// <summary>
    /// Shows only the controls of the active mode, sets the hint text, focus and mode field, then
    /// rebuilds the grid. The folder mode leaves the hint hidden.
    /// </summary>
    private void OnModeChanged(object sender, System.EventArgs e)
    {
        searchBox.Visible = searchRadio.Active;
        hintLabel.Visible = searchRadio.Active || thoughtNameRadio.Active || recentRadio.Active || randomRadio.Active;
        folderList.Visible = folderRadio.Active;
        shuffleButton.Visible = randomRadio.Active;
        if (searchRadio.Active)
        {
            hintLabel.Text = WelreLio.Common.Strings.Get(DecodeString("f@Q[Q\"b\u001A9\u000E\u0006A%\u0018åùññéÉÝÁÎ¶©¥±°\u0088\u009E", ""), 0, false);
            searchBox.SetFocus();
            searchBox.SelectAll();
            mode = IconPickerPopup.PickerMode.Search;
        }
        if (thoughtNameRadio.Active)
        {
            hintLabel.Text = WelreLio.Common.Strings.Get(DecodeString("\u000C&71\u000B\u000C\\0ãèà»ÏÖÍÖÝÌ²\u0084º¨\u0096\u009B\u0085\u0094\u008Aobzh", ""), 0, false);
            iconScroller.SetFocus();
            mode = IconPickerPopup.PickerMode.ThoughtName;
        }
        if (randomRadio.Active)
        {
            hintLabel.Text = WelreLio.Common.Strings.Get(DecodeString("", ""), 0, false);
            shuffleButton.SetFocus();
            mode = IconPickerPopup.PickerMode.Random;
        }
        if (recentRadio.Active)
        {
            hintLabel.Text = WelreLio.Common.Strings.Get(DecodeString("F`q{qB\u0002zY.&a\u00048\u0007\u000E\u001C\rÉéýáîÖÉÅÑÐ¨¾", "!h1G\u0005Ç³¶"), 0, false);
            iconScroller.SetFocus();
            mode = IconPickerPopup.PickerMode.Recent;
        }
        if (folderRadio.Active)
        {
            folderList.SetFocus();
            mode = IconPickerPopup.PickerMode.Folder;
        }
        RefreshIcons(null, System.EventArgs.Empty);
    }
    /// <summary>
    /// Folders are listed first so the saved folder can be selected, and SelectionChanged is hooked
    /// only after the list is filled. The search text is restored before the saved mode, so a
    /// restored search mode refreshes with that text. Selecting the folder row triggers
    /// RefreshIcons through SelectionChanged.
    /// </summary>
    private void LoadState()
    {
        LoadIconFolders();
        folderList.SelectionChanged += RefreshIcons;
        searchBox.SearchText = DesktopApp.Settings.IconSearchText;
        if (System.Enum.TryParse<IconPickerPopup.PickerMode>(DesktopApp.Settings.IconPickerMode, out IconPickerPopup.PickerMode savedMode))
        {
            switch (savedMode)
            {
            case IconPickerPopup.PickerMode.Folder:
                folderRadio.Active = true;
                break;
            case IconPickerPopup.PickerMode.Search:
                searchRadio.Active = true;
                break;
            case IconPickerPopup.PickerMode.Recent:
                recentRadio.Active = true;
                break;
            case IconPickerPopup.PickerMode.ThoughtName:
                thoughtNameRadio.Active = true;
                break;
            case IconPickerPopup.PickerMode.Random:
                randomRadio.Active = true;
                break;
            }
        }
        // Falls back to the first folder when the saved name is no longer listed.
        string savedFolder = DesktopApp.Settings.IconFolder;
        if (folderList.Items.Contains(savedFolder))
        {
            folderList.SelectedItem = savedFolder;
        }
        else if (folderList.Items.Count > 0)
        {
            folderList.SelectRow(0);
        }
    }
    /// <summary>
    /// Reads the icons folder: it notes the install marker's time window, lists sorted subfolders
    /// that hold at least one icon file, and on first use loads the static name list and keyword
    /// index from two files in that folder. If the folder is missing, only an error is logged and
    /// the list stays empty.
    /// </summary>
    private void LoadIconFolders()
    {
        iconsFolder = DesktopApp.Paths.GetIconsFolder();
        if (!System.IO.Directory.Exists(iconsFolder))
        {
            logger.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(DecodeString("PMXAP. n<?\u000C\u0004Q\u001E\u0010êéñé\u0098\u0089", "Ó\nÉuÎ»") + iconsFolder));
            return;
        }
        string markerPath = System.IO.Path.Combine(iconsFolder, installMarkerFile);
        if (System.IO.File.Exists(markerPath))
        {
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(markerPath);
            logger.Info(WelreLio.Diagnostics.Logging.LogMessage.Format(string.Concat(DecodeString("", "uBÁo³\u0089 m\u001F-"), markerPath, DecodeString("´\u0081ÿÆÚÑä£»½\u0085Ç\u009E\u009B\u009B$m{uET\u000EVN&+%=;F\u0002\u001A[ììñå¾ÑÄÖ\u009A²©¢³ý\u0090\u0082\u009F\u009C!i|6iLBA\u0019&.\"0pC", "#·nQ\u0081¾Àì"), $"{fileInfo.CreationTime}", DecodeString("T", ""))));
            // A marker created at time T gives the window from T minus one minute to T plus one
            // minute.
            installedIconsStart = fileInfo.CreationTime - System.TimeSpan.FromMinutes(1.0);
            installedIconsEnd = installedIconsStart + System.TimeSpan.FromMinutes(2.0);
        }
        System.Collections.Generic.List<string> folders = System.Linq.Enumerable.ToList(System.IO.Directory.EnumerateDirectories(iconsFolder));
        folders.Sort();
        foreach (string folder in folders)
        {
            if (System.Linq.Enumerable.Any(System.Linq.Enumerable.Where(System.IO.Directory.EnumerateFiles(folder), IsIconFile)))
            {
                string prefix = "";
                string folderName = System.IO.Path.GetFileName(folder);
                folderList.Items.Add(prefix + folderName);
            }
        }
        // Skipped when a previous popup already filled the static name list.
        if (allIconNames.Count == 0)
        {
            string namesPath = System.IO.Path.Combine(iconsFolder, DecodeString("ùÄ×Ô¬ºþ½\u00AD\u008A\u0082", "¾ë\u000CïÄÔbÔã¶"));
            if (System.IO.File.Exists(namesPath))
            {
                allIconNames = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<string>>(System.IO.File.ReadAllText(namesPath, System.Text.Encoding.UTF8));
            }
            else
            {
                logger.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(DecodeString("ÕöÕÞÝÕ¥óð", "") + namesPath));
            }
            string path = System.IO.Path.Combine(iconsFolder, DecodeString("", ""));
            if (System.IO.File.Exists(path))
            {
                keywordIndex = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>>(System.IO.File.ReadAllText(path, System.Text.Encoding.UTF8));
            }
            else
            {
                logger.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(DecodeString("eFEN-%5c@", "w.Q1±") + path));
            }
        }
    }
    /// <summary>
    /// Matches file suffixes case-insensitively. The first suffix always counts as an icon. The
    /// second counts unless the file's creation time lies strictly inside the install window.
    /// </summary>
    private bool IsIconFile(string path)
    {
        if (path.EndsWith(DecodeString("\u008BßÅÝ", ""), System.StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        if (path.EndsWith(DecodeString("\u0096Ï¨ª", "t\u0017Ñ[Ùä\""), System.StringComparison.OrdinalIgnoreCase))
        {
            if (installedIconsStart != System.DateTime.MinValue)
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
                if (fileInfo.CreationTime > installedIconsStart && fileInfo.CreationTime < installedIconsEnd)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Applies XOR to each character. The seed is the sum of the key's first four characters, and
    /// character i is XORed with (seed + 7 * i) % 255. For example, with seed 300, character 2 uses
    /// (300 + 14) % 255 = 59. Running the same call on its output gives back the input.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
    /// <summary>
    /// Rebuilds paths and names for the active mode, then replaces the icon arrays, frees the old
    /// thumbnails, scrolls to the top, recomputes rows when columns are known, and queues a redraw.
    /// </summary>
    private void RefreshIcons(object sender, System.EventArgs e)
    {
        if (!System.IO.Directory.Exists(iconsFolder))
        {
            return;
        }
        System.Collections.Generic.List<string> paths = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
        if (folderRadio.Active)
        {
            // No folder selected leaves the current grid as it is.
            if (folderList.SelectedItem == null)
            {
                return;
            }
            string[] folders;
            string folderName = ((string)folderList.SelectedItem).Trim();
            folders = new string[1] { System.IO.Path.Combine(iconsFolder, folderName) };
            foreach (string folder in folders)
            {
                System.Collections.Generic.IEnumerable<string> files = System.Linq.Enumerable.Where(System.IO.Directory.EnumerateFiles(folder), IsIconFile);
                foreach (string file in files)
                {
                    paths.Add(file);
                }
            }
        }
        else if (searchRadio.Active || thoughtNameRadio.Active)
        {
            string query = "";
            // Search mode uses the box text. Thought-name mode joins the thought's type name and
            // label so both contribute words.
            query = ((!searchRadio.Active) ? (thought.TypeName + DecodeString("ð", "©ôú7¥\u009D") + thought.Label) : searchBox.SearchText);
            // Words are lower-cased and split on spaces, and empty pieces are dropped.
            string[] words = query.ToLowerInvariant().Split(new char[1] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string word in words)
            {
                // First pass: keywords equal to a word. It has no cap, so a common keyword alone
                // can exceed MaxResults.
                foreach (string keyword in keywordIndex.Keys)
                {
                    if (keyword == word)
                    {
                        AddKeywordIcons(keyword, paths, names);
                    }
                }
            }
            if (names.Count < MaxResults)
            {
                // Second pass: keywords that extend a word. For example, the word car picks up
                // cart and carbon. It stops as soon as 72 names are collected.
                foreach (string word in words)
                {
                    foreach (string keyword in keywordIndex.Keys)
                    {
                        if (keyword.StartsWith(word))
                        {
                            AddKeywordIcons(keyword, paths, names);
                        }
                        if (names.Count >= MaxResults)
                        {
                            break;
                        }
                    }
                    if (names.Count >= MaxResults)
                    {
                        break;
                    }
                }
            }
            if (names.Count < MaxResults)
            {
                // Third pass: keywords that a word begins with. For example, the word cars picks
                // up car. AddIcon's name check keeps icons found by more than one pass from
                // appearing twice.
                foreach (string word in words)
                {
                    foreach (string keyword in keywordIndex.Keys)
                    {
                        if (word.StartsWith(keyword))
                        {
                            AddKeywordIcons(keyword, paths, names);
                        }
                        if (names.Count >= MaxResults)
                        {
                            break;
                        }
                    }
                    if (names.Count >= MaxResults)
                    {
                        break;
                    }
                }
            }
        }
        else if (randomRadio.Active)
        {
            System.Random random = new System.Random();
            // Draws random positions until 72 distinct icons are found or 144 draws are used, so
            // repeated draws can leave fewer than 72.
            for (int attempt = 0; names.Count < MaxResults && attempt < MaxRecentIcons && allIconNames.Count > 0; attempt++)
            {
                int index = random.Next(allIconNames.Count);
                AddIcon(index, paths, names);
            }
        }
        else if (recentRadio.Active)
        {
            System.Collections.Generic.List<string> missing = new System.Collections.Generic.List<string>();
            foreach (string recent in recentIcons)
            {
                if (System.IO.File.Exists(recent))
                {
                    paths.Add(recent);
                }
                else
                {
                    missing.Add(recent);
                }
            }
            // Files that no longer exist are dropped from the recent list itself, and the
            // shortened list is saved when the popup is disposed.
            recentIcons.RemoveAll((string item) => missing.Contains(item));
        }
        iconPaths = paths.ToArray();
        DisposeImages();
        iconImages = new Xwt.Drawing.Image[iconPaths.Length];
        // Folder and recent modes add no names, so the display names come from the file names.
        if (names.Count == 0)
        {
            foreach (string iconPath in iconPaths)
            {
                names.Add(System.IO.Path.GetFileNameWithoutExtension(iconPath));
            }
        }
        iconNames = names.ToArray();
        iconScroller.ScrollToPoint(new Xwt.Point(0.0, 0.0));
        if (columns != 0)
        {
            UpdateRows();
        }
        iconGrid.QueueDraw();
    }
    /// <summary>
    /// Adds every icon listed under the keyword, in index order.
    /// </summary>
    private void AddKeywordIcons(string keyword, System.Collections.Generic.List<string> paths, System.Collections.Generic.List<string> names)
    {
        foreach (int index in keywordIndex[keyword])
        {
            AddIcon(index, paths, names);
        }
    }
    /// <summary>
    /// Builds the path from the icons folder, the listed name and a fixed suffix. The icon is added
    /// only if the file exists and its name is not already present, and a missing file is only
    /// logged.
    /// </summary>
    private void AddIcon(int index, System.Collections.Generic.List<string> paths, System.Collections.Generic.List<string> names)
    {
        string path = System.IO.Path.Combine(iconsFolder, allIconNames[index] + DecodeString("'cay", ""));
        if (System.IO.File.Exists(path))
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(path);
            if (!names.Contains(name))
            {
                paths.Add(path);
                names.Add(name);
            }
        }
        else
        {
            logger.Warn(WelreLio.Diagnostics.Logging.LogMessage.Format(DecodeString(";\u0014÷øû÷Ç\u0087ÝÁÓ\u00A0¡ñ±¼\u0089\u0083Ô\u009Aw*", "") + path));
        }
    }
    /// <summary>
    /// For example, 72 icons in 7 columns gives ceil(72 / 7) = 11 rows, so the grid asks for 11 *
    /// 46 = 506 pixels of height and the scroller can reach the last row.
    /// </summary>
    private void UpdateRows()
    {
        rows = (int)System.Math.Ceiling((double)iconPaths.Length / (double)columns);
        iconGrid.MinHeight = rows * cellSize;
    }
    /// <summary>
    /// Loads a thumbnail only on first draw of that cell, at double size for sharp rendering.
    /// </summary>
    private void EnsureImage(int index)
    {
        if (iconImages[index] == null)
        {
            iconImages[index] = DesktopApp.ImageLoader.LoadThumbnail(iconPaths[index], iconSize * 2, iconSize * 2);
        }
    }
    /// <summary>
    /// Keeps only thumbnails within 150 positions of the center cell. For example, center 200 keeps
    /// indices 50 to 350, and the rest are disposed and reloaded by EnsureImage if scrolled back
    /// into view.
    /// </summary>
    private void ReleaseDistantImages(int centerIndex)
    {
        if (iconImages == null)
        {
            return;
        }
        for (int i = 0; i < iconPaths.Length; i++)
        {
            if (i < centerIndex - 150 || i > centerIndex + 150)
            {
                iconImages[i]?.Dispose();
                iconImages[i] = null;
            }
        }
    }
    /// <summary>
    /// Files with one suffix are rendered to a 200 by 200 thumbnail, saved as a temporary JPEG and
    /// passed to the editor. The temporary file is deleted as soon as SetThoughtIcon returns. Other
    /// files are passed as they are.
    /// </summary>
    private void ApplyIcon(string iconPath)
    {
        if (iconPath.EndsWith(DecodeString("á¥«\u0083", "GwÇI\u0017N"), System.StringComparison.OrdinalIgnoreCase))
        {
            Xwt.Drawing.Image image = DesktopApp.ImageLoader.LoadThumbnail(iconPath, 200, 200);
            string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(iconPath);
            string tempPath = DesktopApp.TempFiles.GetTempFilePath(fileNameWithoutExtension + DecodeString("¶ïÈÊ", ""));
            image.Save(tempPath, Xwt.Drawing.ImageFileType.Jpeg);
            editor.SetThoughtIcon(thought.Id, tempPath);
            System.IO.File.Delete(tempPath);
        }
        else
        {
            editor.SetThoughtIcon(thought.Id, iconPath);
        }
        // Moves the path to the front without duplicates and trims the list to 144 entries.
        // Dispose then closes the popup and persists the list.
        recentIcons.RemoveAll((string item) => item == iconPath);
        recentIcons.Insert(0, iconPath);
        if (recentIcons.Count > MaxRecentIcons)
        {
            recentIcons.RemoveRange(MaxRecentIcons, recentIcons.Count - MaxRecentIcons);
        }
        Dispose();
    }
    /// <summary>
    /// Index -1, meaning no hovered cell, maps to an empty rectangle. Otherwise, with 7 columns,
    /// index 10 is column 3 of row 1.
    /// </summary>
    private Xwt.Rectangle GetCellRect(int index)
    {
        if (index == -1)
        {
            return Xwt.Rectangle.Zero;
        }
        int column = index % columns;
        int row = index / columns;
        return GetCellRect(column, row);
    }
    private Xwt.Rectangle GetCellRect(int column, int row)
    {
        // With cellSize 46 and offset 14, column 3 starts at x = 152.
        int x = column * cellSize + gridOffsetX;
        int y = row * cellSize;
        return new Xwt.Rectangle(x, y, cellSize, cellSize);
    }
    /// <summary>
    /// Any previous tooltip is always closed first, so -1 only hides it. Otherwise a new window
    /// sized to the measured name is placed centered under the cell in screen coordinates.
    /// </summary>
    private void ShowTooltip(int index)
    {
        if (tooltipWindow != null)
        {
            tooltipWindow.Dispose();
            tooltipLabel.Dispose();
            tooltipWindow = null;
            tooltipLabel = null;
        }
        if (index == -1)
        {
            return;
        }
        double width;
        using (Xwt.Drawing.TextLayout layout = new Xwt.Drawing.TextLayout(iconGrid))
        {
            layout.Text = iconNames[index];
            // Text width plus 10 pixels of padding; the window and label get another 10.
            width = layout.GetSize().Width + 10.0;
        }
        if (tooltipWindow == null)
        {
            tooltipWindow = new TooltipWindow(iconGrid, width, 22.0);
            tooltipLabel = new ThemedLabel
            {
                TextAlignment = Xwt.Alignment.Center,
                WidthRequest = width,
                HeightRequest = 26.0,
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                Font = iconGrid.Font
            };
            tooltipWindow.Content = tooltipLabel;
        }
        tooltipLabel.Text = iconNames[index];
        tooltipWindow.Width = width + 10.0;
        tooltipLabel.WidthRequest = width + 10.0;
        Xwt.Rectangle gridBounds = DesktopApp.WidgetHelper.GetScreenBounds(iconGrid);
        Xwt.Point location = gridBounds.Location;
        Xwt.Rectangle cell = GetCellRect(index);
        location.X += cell.X + cell.Width / 2.0 - width / 2.0;
        location.Y += cell.Y + cell.Height;
        tooltipWindow.Location = location;
        tooltipWindow.Show();
    }
    /// <summary>
    /// Recomputes columns and centering from the visible width, frees thumbnails far from the
    /// view's middle, and redraws only when needed. A view with zero height is ignored.
    /// </summary>
    private void OnVisibleRectChanged(object sender, System.EventArgs e)
    {
        Xwt.Rectangle visibleRect = iconScroller.VisibleRect;
        if (visibleRect.Height == 0.0)
        {
            return;
        }
        int previousColumns = columns;
        // Integer division drops the remainder. For example, a width of 350 gives 7 columns, and
        // gridOffsetX is (350 - 322) / 2 = 14.
        columns = (int)visibleRect.Width / cellSize;
        gridOffsetX = ((int)visibleRect.Width - columns * cellSize) / 2;
        if (previousColumns != columns)
        {
            UpdateRows();
        }
        // Index of the middle cell of the row at the view's vertical center.
        int centerIndex = (int)(visibleRect.Top + visibleRect.Height / 2.0) / cellSize * columns + columns / 2;
        ReleaseDistantImages(centerIndex);
        // A redraw is needed when the width changed or the view moved outside the area the last
        // draw covered.
        if (lastDrawnRect.Width != visibleRect.Width || !lastDrawnRect.Contains(visibleRect))
        {
            iconGrid.QueueDraw();
        }
    }

    /// <summary>
    /// Canvas that draws the owner's icons cell by cell, keeps track of the hovered cell, and
    /// forwards clicks and hover changes back to the owner.
    /// </summary>
    private class IconGrid : Xwt.Canvas
    {
        /// <summary>
        /// -1 means no cell is hovered.
        /// </summary>
        private int hoverIndex = -1;
        private IconPickerPopup owner;

        public IconGrid(IconPickerPopup popup)
        {
            owner = popup;
            ButtonReleased += OnButtonReleased;
            MouseMoved += OnMouseMoved;
            MouseExited += OnMouseExited;
        }

        /// <summary>
        /// Converts canvas coordinates to an icon index. It returns -1 left of the margin, past the
        /// last column, or past the last icon.
        /// </summary>
        private int HitTest(double x, double y)
        {
            int column = (int)(x - (double)owner.gridOffsetX) / owner.cellSize;
            int row = (int)y / owner.cellSize;
            int result;
            if (x < (double)owner.gridOffsetX || column >= owner.columns)
            {
                result = -1;
            }
            else
            {
                result = row * owner.columns + column;
            }
            if (result >= owner.iconImages.Length)
            {
                return -1;
            }
            return result;
        }

        /// <summary>
        /// Draws the visible rect extended by half a view height above (clamped at 0) and below.
        /// This keeps nearby rows ready while scrolling and loads their thumbnails on demand. Cells
        /// outside that area or past the last icon are skipped.
        /// </summary>
        protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
        {
            int cellSize = owner.cellSize;
            Xwt.Rectangle visibleRect = owner.iconScroller.VisibleRect;
            double height = visibleRect.Height;
            visibleRect.Y = System.Math.Max(0.0, visibleRect.Y - height * 0.5);
            visibleRect.Height = height * 2.0;
            int firstRow = (int)visibleRect.Y / cellSize;
            int lastRow = firstRow + (int)(visibleRect.Y + visibleRect.Height) / cellSize;
            if ((int)(visibleRect.Y + visibleRect.Height) % cellSize != 0)
            {
                lastRow++;
            }
            for (int row = firstRow; row <= lastRow; row++)
            {
                for (int column = 0; column < owner.columns; column++)
                {
                    int index = row * owner.columns + column;
                    Xwt.Rectangle cell = owner.GetCellRect(column, row);
                    if (cell.IntersectsWith(visibleRect) && index < owner.iconImages.Length)
                    {
                        owner.EnsureImage(index);
                        // Drawn at half the thumbnail's pixel size, inset by the padding.
                        ctx.DrawImage(owner.iconImages[index], cell.X + (double)owner.iconPadding, cell.Y + (double)owner.iconPadding, (double)owner.iconImages[index].Width / 2.0, (double)owner.iconImages[index].Height / 2.0);
                        if (index == hoverIndex)
                        {
                            // Shrinking the cell by half a pixel on each side keeps the 0.5-wide
                            // outline inside the cell.
                            cell.X += 0.5;
                            cell.Y += 0.5;
                            cell.Width -= 1.0;
                            cell.Height -= 1.0;
                            ((Xwt.Drawing.DrawingPath)ctx).RoundRectangle(cell, 5.0);
                            ctx.SetColor(ThemeColors.Highlight);
                            ctx.SetLineWidth(0.5);
                            ctx.Stroke();
                        }
                    }
                }
            }
            // Read by OnVisibleRectChanged to decide whether scrolling needs a redraw.
            owner.lastDrawnRect = visibleRect;
        }

        private void OnButtonReleased(object sender, Xwt.ButtonEventArgs e)
        {
            int index = HitTest(e.X, e.Y);
            if (index != -1)
            {
                // Applying the icon also disposes the whole popup.
                owner.ApplyIcon(owner.iconPaths[index]);
            }
        }

        private void OnMouseMoved(object sender, Xwt.MouseMovedEventArgs e)
        {
            int index = HitTest(e.X, e.Y);
            // Invalidates only the old and new hovered cells, then updates the tooltip for the new
            // cell.
            if (index != hoverIndex)
            {
                QueueDraw(owner.GetCellRect(hoverIndex));
                QueueDraw(owner.GetCellRect(index));
                hoverIndex = index;
                owner.ShowTooltip(hoverIndex);
            }
        }

        /// <summary>
        /// Leaving the canvas clears the hover, redraws everything and closes the tooltip.
        /// </summary>
        private void OnMouseExited(object sender, System.EventArgs e)
        {
            int index = -1;
            if (index != hoverIndex)
            {
                hoverIndex = index;
                QueueDraw();
                owner.ShowTooltip(hoverIndex);
            }
        }
    }

    /// <summary>
    /// Saved to settings by name through ToString and read back by Enum.TryParse, so renaming a
    /// member makes saved values of it unreadable.
    /// </summary>
    private enum PickerMode
    {
        ThoughtName = 0,
        Search = 1,
        Folder = 2,
        Random = 3,
        Recent = 4
    }
}
