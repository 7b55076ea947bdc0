/*
 * Shows a popup grid of icon images from which the user picks one for `thought`, and passes the
 * chosen file to `brain`. Radio buttons pick the candidate source: one subfolder of the icons
 * directory, keyword matches from a JSON index (from typed text or from the thought's own text),
 * random picks from a cached name list, or recently applied icons. RefreshItems fills the parallel
 * arrays imagePaths, itemNames and images, and the nested IconCanvas lays them out in a grid sized
 * from the scroll view's width. Thumbnails load when drawn and are freed when far from the
 * viewport. Filter, search text, folder and recent icons are restored at construction and
 * persisted again on dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Xwt;
using Xwt.Drawing;
using Res = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__;
using Logging = WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;

namespace WelreLio.___xxxxx___x____x_______;

public class IconPickerPopup : __xx__x__x_x__xx_____xxx
{
    /// <summary>
    /// With the default padding of 3, each grid cell is 40 + 3 * 2 = 46 pixels square.
    /// </summary>
    private int iconSize = 40;
    private int iconPadding = 3;
    private const int MaxSearchResults = 72;
    private const int MaxRecentIcons = 144;
    private const bool ShowIconNames = false;
    private const int MaxRandomIcons = 72;
    private const int MinSearchResults = 5;
    private const bool LogSearchMisses = false;
    /// <summary>
    /// Display names indexed in step with imagePaths; the tooltip reads them by the same hit index.
    /// </summary>
    private string[] itemNames = new string[0];
    private int cellSize;
    /// <summary>
    /// Horizontal shift that centres the columns in the visible width; HitTest and GetCellRect both
    /// subtract or add it.
    /// </summary>
    private int gridOffsetX;
    private WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thought;
    private string[] imagePaths = new string[0];
    private WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ brain;
    /// <summary>
    /// Full paths, most recent first, capped at MaxRecentIcons by ApplyIcon and pruned of deleted
    /// files by RefreshItems.
    /// </summary>
    private List<string> recentIcons = new List<string>();
    private ListBox folderList;
    private __x__x__x___x______xxxx_ shuffleButton;
    /// <summary>
    /// When set, files of the second icon suffix created strictly between these two times are
    /// rejected by IsIconFile.
    /// </summary>
    private DateTime tempFileWindowStart = DateTime.MinValue;
    private DateTime tempFileWindowEnd = DateTime.MinValue;
    private HBox mainBox;
    private ScrollView scrollView;
    private IconCanvas iconCanvas;
    private const int ThumbnailKeepRange = 300;
    /// <summary>
    /// One slot per imagePaths entry, null until OnDraw loads it and again after
    /// UnloadDistantImages frees it.
    /// </summary>
    private Image[] images;
    private RadioButtonGroup filterGroup;
    private __x____x___x_xxx_x____ folderRadio;
    private __x____x___x_xxx_x____ searchRadio;
    private __x____x___x_xxx_x____ suggestedRadio;
    private __x____x___x_xxx_x____ randomRadio;
    private __x____x___x_xxx_x____ recentRadio;
    private Filter currentFilter;
    private WelreLio.___xxxxx___x____x_______.______xx___xxx__xx__xx.__x____x_xx__x_x_xxxx__x searchBox;
    private __xx___xxx__x___x__xx__x hintLabel;
    private string iconsFolder;
    /// <summary>
    /// Columns that fit the visible width; it stays 0 until the scroll view first reports a
    /// non-empty visible rectangle.
    /// </summary>
    private int columnCount;
    private int rowCount;
    /// <summary>
    /// The extended area painted by the last OnDraw, used to skip repaints while scrolling stays
    /// inside it.
    /// </summary>
    private Rectangle lastDrawnRect;
    private _xx____xx_x__xx_xxx_____ tooltipWindow;
    private __xx___xxx__x___x__xx__x tooltipLabel;
    private static readonly Logging.ILogger Log = Logging._x_x_xxxx_x__xxxxx____x_.GetLogger(
        Decode("òÅÑù°¨¹¹ð¡\u0089\u0080\u0091vf`9WFC]~()#9:", "DÏ¶ÛKÝã¹IÊ4Þp«"));

    /// <summary>
    /// Static, so the name list and keyword index are shared by every popup and loaded at most once
    /// per process while they load successfully.
    /// </summary>
    private static List<string> iconNames = new List<string>();
    /// <summary>
    /// Maps a keyword to positions in iconNames; AddIconItem turns each position into a file path.
    /// </summary>
    private static Dictionary<string, List<int>> keywordIndex = new Dictionary<string, List<int>>();
    private static readonly string TempFileName =
        Decode("UuKDQ[Mj\u000E:(\u0005HLD\"°³¼éÎÀ", "Å\u0003Ów\u000EêR$ü");

    public override bool _x_____x__x__xxx_x___x__ => true;

    /// <summary>
    /// BuildLayout must run before RestoreState, because RestoreState sets radio buttons and the
    /// folder selection on widgets built there.
    /// </summary>
    public IconPickerPopup(Widget parent, WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ brain, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thought)
        : base(parent)
    {
        this.thought = thought;
        this.brain = brain;
        // The persisted recent list is stored as a JSON string array; an empty setting leaves the
        // empty list from the field initializer.
        if (_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx_x_x__xx__xxxx_x___x_.Length > 0)
        {
            recentIcons = JsonConvert.DeserializeObject<List<string>>(
                _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx_x_x__xx__xxxx_x___x_);
        }

        BuildLayout();
        RestoreState();
        Disposed += OnDisposed;
    }

    /// <summary>
    /// Saves the recent list, the filter's enum name and the search text so the next popup can
    /// restore them, then frees the loaded thumbnails.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx_x_x__xx__xxxx_x___x_ =
            JsonConvert.SerializeObject(recentIcons);
        _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx__xx______xxxxxx__xx =
            currentFilter.ToString();
        _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x__x_x_xxx_x__x_x_x__x =
            searchBox.____x_____x__x_xx__x___;

        base.Dispose(disposing);
        DisposeImages();
    }

    /// <summary>
    /// XORs each character with a mask (seed + i * 7) % 255, where the seed is the sum of the key's
    /// first four characters. The same call with the same key therefore restores the input; for i =
    /// 2 the mask is (seed + 14) % 255. The mask stays within 0 to 254, so only the low byte of
    /// each character changes.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char rand = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((rand + i * 7) % 255));
        }

        return new string(chars);
    }

    /// <summary>
    /// Also removes the tooltip, which shows names from the arrays being replaced; when images is
    /// already null the tooltip is left as it is.
    /// </summary>
    private void DisposeImages()
    {
        if (images == null)
        {
            return;
        }

        foreach (var image in images)
        {
            image?.Dispose();
        }

        images = null;

        if (tooltipWindow != null)
        {
            tooltipWindow.Dispose();
            tooltipLabel.Dispose();

            tooltipWindow = null;
            tooltipLabel = null;
        }
    }

    /// <summary>
    /// Stores the selected folder name, or null when nothing is selected, for RestoreState to
    /// reselect.
    /// </summary>
    private void OnDisposed(object sender, EventArgs e)
    {
        string txt = (string)folderList.SelectedItem;
        _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.___xx_x___xx____xx__xxx = txt;
    }

    private void BuildLayout()
    {
        // Set window size
        Height = ((WelreLio.Common.PlatformInfo.SupportsAccessibleText ? 424 : 432) + 20);
        Width = ((WelreLio.Common.PlatformInfo.SupportsAccessibleText ? 590 : 570) + 20);

        // Cell size is fixed here; every layout, hit-test and unload computation divides by it.
        cellSize = iconSize + iconPadding * 2;
        Canvas mainCanvas = new Canvas();
        Content = mainCanvas;

        mainBox = new HBox { Spacing = 0 };
        // The box is inset 5 pixels on every side of the window.
        mainCanvas.AddChild(mainBox, new Rectangle(5, 5, Width - 10, Height - 10));
        _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x_x_x_______xx____xxx(mainCanvas, true);

        // --- Left Panel: Filters ---
        VBox leftPanel = new VBox { WidthRequest = 180, Margin = 5 };
        mainBox.PackStart(leftPanel);

        filterGroup = new RadioButtonGroup();

        folderRadio = new __x____x___x_xxx_x____(
            Res.GetText(Decode("#\u0007\u0014\u0010ìí¿ÑüÉÃ\u009Aù°¦§¤»", "ÜU9û1%\u009E¯Ô"), 0, false))
            { Group = filterGroup };
        searchRadio = new __x____x___x_xxx_x____(
            Res.GetText(Decode("XJK]WXh\u000474\u000CG#\u0012\u001F÷ïû", ""), 0, false))
            { Group = filterGroup };
        suggestedRadio = new __x____x___x_xxx_x____(
            Res.GetText(Decode("SwD@\\]o\u0001,93J8\u0007\u001EçâýáõÌÄÂ", "5Ä%÷\nÐ#\u008Fq»\u0081"), 0, false))
            { Group = filterGroup };
        randomRadio = new __x____x___x_xxx_x____(
            Res.GetText(Decode("àÂÓÕ¯\u00A0à\u009C¿\u008C\u0084ßªaijzq", "®äj¦O>j\u0004o2Ë¦"), 0, false))
            { Group = filterGroup };
        // The recent filter can only be chosen when a persisted recent list exists.
        recentRadio = new __x____x___x_xxx_x____(
            Res.GetText(Decode("", ""), 0, false))
            { Group = filterGroup, Sensitive = recentIcons.Count > 0 };

        leftPanel.PackStart(folderRadio);
        leftPanel.PackStart(searchRadio);
        leftPanel.PackStart(suggestedRadio);
        leftPanel.PackStart(randomRadio);
        leftPanel.PackStart(recentRadio);

        searchBox =
            new WelreLio.___xxxxx___x____x_______.______xx___xxx__xx__xx.
                __x____x_xx__x_x_xxxx__x(
                    Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_.SearchResults, true,
                    false, true);
        searchBox.__x_x__x_x___xx____x_xx_ = Res.GetText(Decode("", "nlä¶ÓF\u0011\"ó"), 0, false);
        // Every change to the search text rebuilds the results.
        searchBox._x_xxx_x___x_x_______x_x += RefreshItems;
        leftPanel.PackStart(searchBox);

        shuffleButton = new __x__x__x___x______xxxx_(
            Res.GetText(Decode("_KH\\XYk\u000505\u000FF<\u001E\u0008âíþü", ""), 0, false));
        shuffleButton.Clicked += OnShuffleClicked;
        leftPanel.PackStart(shuffleButton);

        hintLabel = new __xx___xxx__x___x__xx__x
            { Wrap = WrapMode.Word };
        leftPanel.PackStart(hintLabel);

        folderList = new ____xx__xxxx____x____xx() { ExpandVertical = true, HeightRequest = 315 };
        leftPanel.PackStart(folderList);

        // --- Right Panel: Results ---
        scrollView = new _xxx_x_xxxxxx__x___xxxxx()
        {
            BackgroundColor = PlatformServices.UiPlatform.IsAccessibilityActive
                ? new Color(0.25, 0.25, 0.25)
                : new Color(0.75, 0.75, 0.75),
            Margin = 1,
            MarginLeft = 0,
            HorizontalScrollPolicy = ScrollPolicy.Never,
            VerticalScrollPolicy = ScrollPolicy.Automatic
        };
        // Recomputes the grid each time the viewport moves or resizes. A width of 400 gives 400 /
        // 46 = 8 columns (368 px) and an offset of (400 - 368) / 2 = 16. The canvas height is
        // recomputed only when the column count changes.
        scrollView.VisibleRectChanged += (sender, e) =>
        {
            var visibleRect = scrollView.VisibleRect;
            // A zero-height rectangle comes before the first real layout and would give
            // meaningless row numbers.
            if (visibleRect.Height == 0)
            {
                return;
            }

            // The local is named rowCount but holds the number of columns.
            int rowCount = (int)visibleRect.Width / cellSize;
            int oldRowCount = columnCount;
            columnCount = rowCount;

            gridOffsetX = ((int)visibleRect.Width - columnCount * cellSize) / 2;
            if (oldRowCount != columnCount)
            {
                UpdateCanvasHeight();
            }

            // Release thumbnails far away from the current viewport
            int cell = columnCount;
            // The cell at the viewport's middle row and middle column is the centre for unloading.
            // With Top 460, Height 300 and 8 columns: midRow = 610 / 46 = 13 and centerIndex = 13
            // * 8 + 4 = 108.
            int midRow = (int)(visibleRect.Top + visibleRect.Height / 2) / cellSize;
            int centerIndex = midRow * cell + cell / 2;
            UnloadDistantImages(centerIndex);

            // Repaint fully when the viewport left the last drawn area.
            if (lastDrawnRect.Width != visibleRect.Width || !lastDrawnRect.Contains(visibleRect))
            {
                iconCanvas.QueueDraw();
            }
        };
        // The lambda above reads iconCanvas only when it runs, after this assignment.
        iconCanvas = new IconCanvas(this);
        scrollView.Content = iconCanvas;
        mainBox.PackStart(scrollView, true);

        // Wire up panel switching
        filterGroup.ActiveRadioButtonChanged += OnFilterChanged;
        // The explicit call afterwards applies the visibility and filter settings even if setting
        // Active raised no change event. While iconsFolder is still unset, its RefreshItems
        // returns at once.
        folderRadio.Active = true;
        OnFilterChanged(null, EventArgs.Empty);
    }

    private void OnShuffleClicked(object sender, EventArgs e)
    {
        RefreshItems(null, EventArgs.Empty);
    }

    /// <summary>
    /// Shows only the controls that belong to the active radio button, moves focus, records
    /// currentFilter for persistence, and rebuilds the results. The radio buttons share one group,
    /// so at most one of these branches matches.
    /// </summary>
    private void OnFilterChanged(object sender, EventArgs e)
    {
        searchBox.Visible = searchRadio.Active;
        hintLabel.Visible = searchRadio.Active || suggestedRadio.Active || recentRadio.Active || randomRadio.Active;
        folderList.Visible = folderRadio.Active;
        shuffleButton.Visible = randomRadio.Active;
        if (searchRadio.Active)
        {
            hintLabel.Text = Res.GetText(Decode("", ""), 0, false);
            searchBox.SetFocus();
            searchBox._x_xxxx__x__xx___xxx_x();
            currentFilter = Filter._xx_x_x___xx__xxxx___x;
        }

        if (suggestedRadio.Active)
        {
            hintLabel.Text = Res.GetText(Decode("Hz{MGH\u0018t'$<w3\u0012\t\u0012\u0019ðþØöìÒßÁØ¶\u00A0¿¹\u00AD", "\u009Då©ÞÃC!aãg"), 0, false);
            ((Widget)scrollView).SetFocus();
            currentFilter = Filter.___x_xx_xx_xxx______xxx;
        }

        if (randomRadio.Active)
        {
            hintLabel.Text = Res.GetText(Decode("\\vGA[\\l\0380K>\u0012\u0014åçâßó×ßÀÌ£³§º²\u0090", ""), 0, false);
            shuffleButton.SetFocus();
            currentFilter = Filter._xxx___x__xxxxx_xxx_x___;
        }

        if (recentRadio.Active)
        {
            hintLabel.Text = Res.GetText(Decode("", "_qß-p\u0084ñW\u0088"), 0, false);
            ((Widget)scrollView).SetFocus();
            currentFilter = Filter._x_xx_x_xxxxx__x_xx___xx;
        }

        if (folderRadio.Active)
        {
            ((Widget)folderList).SetFocus();
            currentFilter = Filter.__x_xx_x_xx_x__x_xxx_;
        }

        RefreshItems(null, EventArgs.Empty);
    }

    /// <summary>
    /// LoadIndex fills folderList before SelectionChanged is wired, so adding the rows does not
    /// trigger refreshes. The search text is restored before the filter, so activating the search
    /// radio refreshes with the saved text. Selecting the folder last fires a refresh for the
    /// restored folder.
    /// </summary>
    private void RestoreState()
    {
        LoadIndex();

        folderList.SelectionChanged += RefreshItems;

        searchBox.____x_____x__x_xx__x___ = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x__x_x_xxx_x__x_x_x__x;

        // TryParse fails on a null, empty or unknown saved name, which leaves the folder filter
        // set by BuildLayout.
        if (Enum.TryParse<Filter>(_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx__xx______xxxxxx__xx, out var parsedWhat))
        {
            switch (parsedWhat)
            {
                case Filter.__x_xx_x_xx_x__x_xxx_:
                    folderRadio.Active = true;
                    break;
                case Filter._xx_x_x___xx__xxxx___x:
                    searchRadio.Active = true;
                    break;
                case Filter._x_xx_x_xxxxx__x_xx___xx:
                    recentRadio.Active = true;
                    break;
                case Filter.___x_xx_xx_xxx______xxx:
                    suggestedRadio.Active = true;
                    break;
                case Filter._xxx___x__xxxxx_xxx_x___:
                    randomRadio.Active = true;
                    break;
            }
        }

        var selectedFile = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.___xx_x___xx____xx__xxx;
        if (folderList.Items.Contains(selectedFile))
        {
            folderList.SelectedItem = selectedFile;
        }
        else if (folderList.Items.Count > 0)
        {
            folderList.SelectRow(0);
        }
    }

    /// <summary>
    /// Locates the icons folder, marks the time window used to skip files around the temporary
    /// file, lists the subfolders that hold icons, and loads the static name list and keyword index
    /// the first time.
    /// </summary>
    private void LoadIndex()
    {
        iconsFolder = _xx__xx__x_x_xxx_xx_x_x_.__xxx___x__xx_x___x_x_x._xx____xxxxxx_x_xxx_x();
        // Without the folder the list stays empty, and RefreshItems returns early for the same
        // reason.
        if (!Directory.Exists(iconsFolder))
        {
            Log.__x__xx_xx_xx__x__xxx__(Logging._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                Decode("ÜñìÕÄÚÜâ\u00A0³¸°Å\u008A\u009C\u0096flb->", "") + iconsFolder, Array.Empty<object>()), 317);
            return;
        }

        var tempDocFile = Path.Combine(iconsFolder, TempFileName);
        if (File.Exists(tempDocFile))
        {
            var fileInfo = new FileInfo(tempDocFile);
            Log.______x_x_xxxx__xxx__(Logging._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    Decode("+\u001B\u000Eìí°øòÁ\u008CÚÙ®¦ï°´\u0088\u008EÒ", "ÕD6\u001D\u0010\tÚp") +
                    tempDocFile +
                    Decode("P¥ÛúöÍ\u0088ÇßÙ¡ë¢·\u0087Ç\u0088\u009C\u0090ax2zRBOAY'j>6\u007F\u0008\u0008\u0015\t¢ýøò¾ÖÍÞßá¼¦»¸Ä\u008A\u0081Ùu`fe=BB^\\lg", " \u0012Øsr»\u0014Ê§îú") +
                    $"{fileInfo.CreationTime}" +
                    Decode("£", "\u0001D[ì"), Array.Empty<object>()),
                324);

            // For a file created at time T, files created strictly between T minus 1 minute and T
            // plus 1 minute are excluded. This must be set before the folder scan below, because
            // that scan calls IsIconFile.
            tempFileWindowStart = fileInfo.CreationTime - TimeSpan.FromMinutes(1);
            tempFileWindowEnd = tempFileWindowStart + TimeSpan.FromMinutes(2);
        }

        var dirs = Directory.EnumerateDirectories(iconsFolder).ToList();
        // The list is sorted so folders appear in a stable order.
        dirs.Sort();
        foreach (var dir in dirs)
        {
            // Only folders with at least one file accepted by IsIconFile are listed.
            if (Directory.EnumerateFiles(dir).Where(
                    file =>
                        IsIconFile(file)).Any())
            {
                // The prefix is empty, so RefreshItems's Trim only removes spaces from the folder
                // name itself.
                string sort = "";
                string name = Path.GetFileName(dir);
                folderList.Items.Add(sort + name);
            }
        }

        // If the name cache is missing, iconNames stays empty, so the next popup tries to load it
        // again. The keyword index is loaded only inside this branch.
        if (iconNames.Count == 0)
        {
            string cacheFile = Path.Combine(iconsFolder, Decode("#, ,=,k>GK>\u001F\u001EÍéåÝçóÆÅò¸\u009Dµ", ",g \u00079Á?K0\u0019"));
            if (File.Exists(cacheFile))
            {
                string cacheText = File.ReadAllText(cacheFile, Encoding.UTF8);
                iconNames = JsonConvert.DeserializeObject<List<string>>(cacheText);
            }
            else
            {
                Log.__x__xx_xx_xx__x__xxx__(Logging._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        Decode("VKZC^@\"vE<:caeÙÕÚê\u009F\u009B\u009C¢\u0086a\u0089", "H~Ý%xXéÚH") + cacheFile, Array.Empty<object>()),
                    347);
            }

            string json = Path.Combine(iconsFolder, Decode("ýÝÑÐÍë¦\u00A0µ\u008F", "É¦¬\u0085+B©\u00084¦è>"));
            if (File.Exists(json))
            {
                keywordIndex =
                    JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(json, Encoding.UTF8));
            }
            else
            {
                Log.__x__xx_xx_xx__x__xxx__(Logging._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        Decode("VKZC^P\"vs", "\u0013e^D÷jP") + json, Array.Empty<object>()),
                    354);
            }
        }
    }

    /// <summary>
    /// The first suffix is always accepted. The second is accepted unless a time window is set and
    /// the file's creation time falls strictly inside it. Any other suffix is rejected; the
    /// comparisons ignore case.
    /// </summary>
    private bool IsIconFile(string path)
    {
        if (path.EndsWith(Decode("\u00142>(", "×@ªwt\u0098\u009BÉ½"), StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        else if (path.EndsWith(Decode("¤áöø", ""), StringComparison.OrdinalIgnoreCase))
        {
            if (tempFileWindowStart != DateTime.MinValue)
            {
                var fileInfo = new FileInfo(path);
                if (fileInfo.CreationTime > tempFileWindowStart && fileInfo.CreationTime < tempFileWindowEnd)
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Rebuilds the grid from the active filter. Paths collect in groups and display names in
    /// items, then both become the parallel arrays the canvas reads. Old thumbnails are disposed
    /// and the view scrolls to the top.
    /// </summary>
    private void RefreshItems(object sender,
                              EventArgs e)
    {
        if (!Directory.Exists(iconsFolder))
        {
            return;
        }

        var groups = new List<string>();
        var items = new List<string>();

        if (folderRadio.Active)
        {
            if (folderList.SelectedItem == null) return;
            // RestoreState adds the folder names to the list without a prefix, so after Trim the
            // selected row is the folder name.
            string groupName = ((string)folderList.SelectedItem).Trim();
            var dirs = new[]
            {
                Path.Combine(iconsFolder, groupName)
            };
            foreach (var dir in dirs)
            {
                var validFiles = Directory.EnumerateFiles(dir)
                    .Where(file =>
                        IsIconFile(file));
                foreach (var file in validFiles)
                {
                    groups.Add(file);
                }
            }
        }
        else if (searchRadio.Active || suggestedRadio.Active)
        {
            string typedSoFar = "";
            if (searchRadio.Active)
            {
                typedSoFar = searchBox.____x_____x__x_xx__x___;
            }
            else
            {
                // The suggested filter searches with the thought's two text values joined by a
                // separator, then splits the result on spaces like typed text.
                typedSoFar = thought.__xxxxx_____x_x_x_x__x_ + Decode("$", "") + thought.Label;
            }

            // Words are lowercased, but keys are compared as stored, so only lowercase keys can
            // match.
            var searchParts = typedSoFar.ToLowerInvariant()
                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // The first pass adds exact keyword matches without any cap, so it alone can produce
            // more than 72 results.
            foreach (var part in searchParts)
            {
                foreach (var key in keywordIndex.Keys)
                {
                    if (key == part)
                        AddKeywordItems(key, groups, items);
                }
            }

            // The second pass adds keys that begin with a typed word, so typing "ca" reaches a key
            // "car". It stops once 72 items are listed.
            if (items.Count < 72)
            {
                foreach (var part in searchParts)
                {
                    foreach (var key in keywordIndex.Keys)
                    {
                        if (key.StartsWith(part))
                            AddKeywordItems(key, groups, items);
                        if (items.Count >= 72)
                            break;
                    }
                    if (items.Count >= 72)
                        break;
                }
            }

            // The third pass adds keys that are a prefix of a typed word, so typing "cars" reaches
            // "car". Repeated icons from overlapping passes are removed by AddIconItem.
            if (items.Count < 72)
            {
                foreach (var part in searchParts)
                {
                    foreach (var key in keywordIndex.Keys)
                    {
                        if (part.StartsWith(key))
                            AddKeywordItems(key, groups, items);
                        if (items.Count >= 72)
                            break;
                    }
                    if (items.Count >= 72)
                        break;
                }
            }
        }
        else if (randomRadio.Active)
        {
            var random = new Random();
            // Makes at most 144 draws and stops at 72 items; draws that hit a listed name or a
            // missing file add nothing, so fewer than 72 can appear.
            for (int i = 0; iconNames.Count > 0 && items.Count < 72 && i < MaxRecentIcons; i++)
            {
                int randomItem = random.Next(iconNames.Count);
                AddIconItem(randomItem, groups, items);
            }
        }
        else if (recentRadio.Active)
        {
            // Deleted files are dropped from recentIcons itself, so they stay gone once Dispose
            // saves the list.
            var missingItems = new List<string>();
            foreach (var file in recentIcons)
            {
                if (File.Exists(file))
                {
                    groups.Add(file);
                }
                else
                {
                    missingItems.Add(file);
                }
            }

            recentIcons.RemoveAll(file => missingItems.Contains(file));
        }

        //Populate the images and image paths
        imagePaths = groups.ToArray();
        DisposeImages();
        images = new Image[imagePaths.Length];

        // Folder and recent modes leave items empty, so their names come from the file names
        // without extension.
        if (items.Count == 0)
        {
            foreach (string group in imagePaths)
            {
                items.Add(Path.GetFileNameWithoutExtension(group));
            }
        }

        itemNames = items.ToArray();

        scrollView.ScrollToPoint(new Point(0, 0));

        // Before the first layout columnCount is 0, and the visible-rectangle handler sets the
        // height once the column count is known.
        if (columnCount != 0)
        {
            UpdateCanvasHeight();
        }

        iconCanvas.QueueDraw();
    }

    /// <summary>
    /// Adds every icon indexed under the keyword to groups and items.
    /// </summary>
    /// <param name="key">The keyword to look up.</param>
    /// <param name="groups">The list of icon file paths.</param>
    /// <param name="items">The list of item names to display.</param>
    private void AddKeywordItems(string key, List<string> groups,
                                 List<string> items)
    {
        // Callers pass only keys taken from keywordIndex itself, so the lookup finds an entry.
        foreach (int iconIndex in keywordIndex[key])
        {
            AddIconItem(iconIndex, groups, items);
        }
    }

    /// <summary>
    /// Adds an icon to the lists if its file exists and an icon of the same name isn't already listed.
    /// </summary>
    /// <param name="iconIndex">The index of the icon to add.</param>
    /// <param name="groups">The list of icon file paths.</param>
    /// <param name="items">The list of item names to display.</param>
    private void AddIconItem(int iconIndex, List<string> groups,
                             List<string> items)
    {
        // iconNames entries are relative to the icons folder and get a fixed suffix appended.
        var file = Path.Combine(iconsFolder,
            iconNames[iconIndex] + Decode("è¾¢¼", ""));
        if (File.Exists(file))
        {
            string search = Path.GetFileNameWithoutExtension(file);
            // Icons are compared by file name only, so two icons with the same name in different
            // subfolders are listed once.
            if (!items.Contains(search))
            {
                groups.Add(file);
                items.Add(search);
            }
        }
        else
        {
            Log._x___xxx__xxxxxxx____xx_(Logging._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(Decode("", "") + file, Array.Empty<object>()),
                525);
        }
    }

    private void UpdateCanvasHeight()
    {
        // For example, 50 icons in 8 columns need ceil(6.25) = 7 rows, a minimum height of 7 * 46
        // = 322 pixels.
        rowCount = (int)Math.Ceiling((double)imagePaths.Length / columnCount);
        iconCanvas.MinHeight = rowCount * cellSize;
    }

    private void EnsureImageLoaded(int index)
    {
        if (images[index] == null)
        {
            // Loaded at twice iconSize (80 by 80 by default); OnDraw draws it at half its pixel
            // size.
            images[index] = _xx__xx__x_x_xxx_xx_x_x_._xxxxxxx__xxxx__xx___x__.____xx__x__x___x_xxxxxxx(imagePaths[index], iconSize * 2, iconSize * 2);
        }

    }

    /// <summary>
    /// Frees every thumbnail more than 150 positions before or after the centre index; OnDraw
    /// reloads any that scroll back into view.
    /// </summary>
    private void UnloadDistantImages(int centerIndex)
    {
        if (images == null)
        {
            return;
        }

        for (int i = 0; i < imagePaths.Length; i++)
        {
            if (i < centerIndex - 150 || i > centerIndex + 150)
            {
                images[i]?.Dispose();
                images[i] = null;
            }
        }
    }

    /// <summary>
    /// One suffix is rendered at 200 by 200 into a temporary JPEG named after the icon, handed to
    /// brain and deleted afterwards, so brain must finish with the file before the call returns.
    /// Other files are handed over by their own path. The path then moves to the front of the
    /// recent list, the list is capped at MaxRecentIcons, and the popup closes, which saves the
    /// list.
    /// </summary>
    private void ApplyIcon(string path)
    {
        if (path.EndsWith(Decode("Þ\u0084\u0088a", "Áµ\tpTÃb\u0085ÀÉc"), StringComparison.OrdinalIgnoreCase))
        {
            Image image = _xx__xx__x_x_xxx_xx_x_x_._xxxxxxx__xxxx__xx___x__.____xx__x__x___x_xxxxxxx(path, 200, 200);
            var id = Path.GetFileNameWithoutExtension(path);
            var thumbPath = _xx__xx__x_x_xxx_xx_x_x_._xx___xx____xxxx_______x._xxxxxxx_x_xxx_xxx_x___(id + Decode("\u00ADúÿÿ", "{Ha^Wà\rÏI~"));

            image.Save(thumbPath, ImageFileType.Jpeg);
            brain._x__x__x__xx_x_______xxx(((WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)thought).Id, thumbPath);

            File.Delete(thumbPath);
        }
        else
        {
            brain._x__x__x__xx_x_______xxx(((WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)thought).Id, path);

        }

        recentIcons.RemoveAll(recent => recent == path);
        recentIcons.Insert(0, path);

        if (recentIcons.Count > MaxRecentIcons)
        {
            recentIcons.RemoveRange(MaxRecentIcons, recentIcons.Count - MaxRecentIcons);
        }

        Dispose();
    }

    /// <summary>
    /// Index -1 (no hover) maps to an empty rectangle. Otherwise index 19 in 8 columns is column 3,
    /// row 2: x = 3 * 46 + 16 = 154 and y = 92.
    /// </summary>
    private Rectangle GetCellRect(int index)
    {
        if (index == -1)
        {
            return Rectangle.Zero;
        }

        int x = index % columnCount;
        int y = index / columnCount;

        return GetCellRect(x, y);
    }

    private Rectangle GetCellRect(int column, int row)
    {
        var x = column * cellSize + gridOffsetX;
        var y = row * cellSize;
        return new Rectangle(x, y, cellSize, cellSize);
    }

    /// <summary>
    /// Any old tooltip is destroyed first, so a new window is built for each hover change, and
    /// index -1 only hides it.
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

        if (index != -1)
        {
            double width;
            using (var textLayout = new TextLayout(iconCanvas))
            {
                textLayout.Text = itemNames[index];
                // The width is the measured text width plus 10; the window and label get 10 more
                // below.
                width = textLayout.GetSize().Width + 10;
            }

            if (tooltipWindow == null)
            {
                tooltipWindow = new _xx____xx_x__xx_xxx_____(iconCanvas, width, 22);

                tooltipLabel = new __xx___xxx__x___x__xx__x
                {
                    TextAlignment = Alignment.Center,
                    WidthRequest = width,
                    HeightRequest = 26,
                    VerticalPlacement = WidgetPlacement.Center,
                    Font = iconCanvas.Font
                };
                tooltipWindow.Content = tooltipLabel;
            }

            tooltipLabel.Text = itemNames[index];
            tooltipWindow.Width = width + 10;
            tooltipLabel.WidthRequest = width + 10;

            // The cell position is added to the canvas's on-screen origin so the tooltip appears
            // centred just below the hovered cell.
            Rectangle rect = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.__xxx_x_xxx___x_xxxxxxx_(iconCanvas);
            Point point = rect.Location;

            var textSize = GetCellRect(index);

            // With a cell at x 154, width 46 and text width 60: 154 + 23 - 30 = 147 pixels right
            // of the canvas origin.
            point.X += textSize.X + textSize.Width / 2 - width / 2;
            point.Y += textSize.Y + textSize.Height;

            tooltipWindow.Location = point;
            tooltipWindow.Show();
        }
    }

    /// <summary>
    /// Performs the same column, offset, unloading and repaint computation as the handler attached
    /// in BuildLayout.
    /// </summary>
    private void OnVisibleRectChanged(object sender, EventArgs e)
    {
        var visibleRect = scrollView.VisibleRect;
        if (visibleRect.Height == 0)
        {
            return;
        }

        int rowCount = (int)visibleRect.Width / cellSize;
        int oldRowCount = columnCount;
        columnCount = rowCount;

        gridOffsetX = ((int)visibleRect.Width - columnCount * cellSize) / 2;
        if (oldRowCount != columnCount)
        {
            UpdateCanvasHeight();
        }

        // Release thumbnails far away from the current viewport
        int cell = columnCount;
        int midRow = (int)(visibleRect.Top + visibleRect.Height / 2) / cellSize;
        int centerIndex = midRow * cell + cell / 2;
        UnloadDistantImages(centerIndex);

        // Repaint fully when the viewport left the last drawn area.
        if (lastDrawnRect.Width != visibleRect.Width || !lastDrawnRect.Contains(visibleRect))
        {
            iconCanvas.QueueDraw();
        }
    }


    /// <summary>
    /// Dispose saves the member name and RestoreState parses it, so renaming a member makes a saved
    /// filter fall back to the folder filter.
    /// </summary>
    private enum Filter
    {
        ___x_xx_xx_xxx______xxx,
        _xx_x_x___xx__xxxx___x,
        __x_xx_x_xx_x__x_xxx_,
        _xxx___x__xxxxx_xxx_x___,
        _x_xx_x_xxxxx__x_xx___xx
    }

    // Canvas that draws the icon grid and tracks the hovered icon
    private class IconCanvas : Canvas
    {
        /// <summary>
        /// Reads the popup's private layout fields and arrays directly, so it depends on
        /// RefreshItems and the visible-rectangle handler keeping them consistent.
        /// </summary>
        private IconPickerPopup owner;
        /// <summary>
        /// -1 means no cell is hovered; GetCellRect and ShowTooltip treat -1 as nothing.
        /// </summary>
        private int hoverIndex = -1;

        public IconCanvas(IconPickerPopup owner)
        {
            this.owner = owner;

            ButtonReleased += (sender, e) =>
            {
                // A release over a cell applies that icon, which also closes the popup.
                int index = HitTest(e.X, e.Y);
                if (index != -1)
                {
                    owner.ApplyIcon(owner.imagePaths[index]);
                }
            };

            MouseMoved += (sender, e) =>
            {
                int r = HitTest(e.X, e.Y);
                if (r != hoverIndex)
                {
                    // Only the previous and new hover cells are repainted, which moves the
                    // highlight without a full redraw.
                    QueueDraw(owner.GetCellRect(hoverIndex));
                    QueueDraw(owner.GetCellRect(r));
                    hoverIndex = r;
                    owner.ShowTooltip(hoverIndex);
                }
            };

            MouseExited += (sender, e) =>
            {
                int nothing = -1;
                if (nothing != hoverIndex)
                {
                    hoverIndex = nothing;
                    QueueDraw();
                    owner.ShowTooltip(hoverIndex);
                }
            };
        }

        /// <summary>
        /// With offset 16, a point at (200, 100) gives column (200 - 16) / 46 = 4 and row 100 / 46
        /// = 2, so index 2 * 8 + 4 = 20. Points left of the grid, beyond the last column or past
        /// the last icon give -1.
        /// </summary>
        private int HitTest(double pointX, double pointY)
        {
            int x = (int)(pointX - owner.gridOffsetX) / owner.cellSize;
            int y = (int)pointY / owner.cellSize;
            int result;
            if (pointX < owner.gridOffsetX || x >= owner.columnCount)
            {
                result = -1;
            }
            else
            {
                result = y * owner.columnCount + x;
            }

            if (result >= owner.images.Length)
            {
                return -1;
            }

            return result;
        }

        /// <summary>
        /// Paints an area half a viewport taller above and below the visible part, clamped at the
        /// top. This lets small scrolls reuse the last paint.
        /// </summary>
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            int cell = owner.cellSize;
            Rectangle visibleRect = owner.scrollView.VisibleRect;
            var viewportHeight = visibleRect.Height;
            visibleRect.Y = Math.Max(0, visibleRect.Y - viewportHeight * 0.5);
            visibleRect.Height = viewportHeight * 2;
            int topRow = (int)visibleRect.Y / cell;
            int bottomRow = topRow + (int)(visibleRect.Y + visibleRect.Height) / cell;
            if ((int)(visibleRect.Y + visibleRect.Height) % cell != 0)
            {
                bottomRow++;
            }

            for (int row = topRow; row <= bottomRow; row++)
            {
                for (int col = 0; col < owner.columnCount; col++)
                {
                    int index = row * owner.columnCount + col;
                    var rect = owner.GetCellRect(col, row);
                    // Cells outside the extended area, including extra rows from the bottom-row
                    // computation, and positions past the last icon are skipped.
                    if (!rect.IntersectsWith(visibleRect) || index >= owner.images.Length) continue;

                    owner.EnsureImageLoaded(index);

                    // Drawn at half the loaded pixel size, inset by the padding inside its cell.
                    ctx.DrawImage(owner.images[index], rect.X + owner.iconPadding, rect.Y + owner.iconPadding, owner.images[index].Width / 2, owner.images[index].Height / 2, 1);
                    if (index == hoverIndex)
                    {
                        // The half-pixel inset keeps the 0.5-wide outline inside the cell so it
                        // does not bleed into neighbours.
                        rect.X += 0.5;
                        rect.Y += 0.5;
                        rect.Width -= 1;
                        rect.Height -= 1;
                        ctx.RoundRectangle(rect, 5);
                        ctx.SetColor(__xx___xx__xx_xxxxx_x_._x_x_x_x___x_xxx____xxx);
                        ctx.SetLineWidth(0.5);
                        ctx.Stroke();
                    }
                }
            }
            // The visible-rectangle handler compares later viewports with this area to decide
            // whether a full repaint is needed.
            owner.lastDrawnRect = visibleRect;
        }
    }
}
