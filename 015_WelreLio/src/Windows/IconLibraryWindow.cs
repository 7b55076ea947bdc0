/*
 * Shows a picker window that fills a scrolling grid with icon files from one of five sources: a
 * chosen subfolder of the icon folder, a keyword search, suggestions from the thought's Label and
 * another of its text members, a random draw, or the recently used list. Clicking an icon hands it
 * to brain for the thought. RefreshIcons builds the parallel iconPaths and iconNames arrays for
 * the active source. The nested IconCanvas draws them, loading images lazily near the viewport
 * while the scroll handler releases distant ones. The keyword index and icon name list are static,
 * read once from files in the icon folder and shared by every window. On disposal the recent list,
 * source, search text and folder selection are written back to the stored values they were read
 * from.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxx_xx____x___x_____;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio.___xxxx____x___x___xx_x_;
using ValviDex;
using ValviDex._xx_x_xxxx_x_x_xx__xxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Windows {
    /// <summary>
    /// Owns all grid state. columns, rows, cellSize and leftOffset are recomputed from the scroll
    /// view's visible width, and IconCanvas reads them directly through its owner reference.
    /// </summary>
    public class IconLibraryWindow : ____xxx_xx___xxxxx__x {
        /// <summary>
        /// Saved by name through ToString and read back with Enum.TryParse. A stored name that no
        /// longer parses leaves the folder source chosen in BuildLayout.
        /// </summary>
        private enum IconSource {
            Suggested,
            Search,
            Folder,
            Random,
            Recent
        }
        private static readonly ILogger Logger = ______xx_x__x___xxxx_xxx.GetLogger(Unscramble("ÜçóßÖÊÛ×î\u0083«¦·\u0097\u0085\u0081ÖIda{XJK]WX", "=5#ò\u0086¶"));

        /// <summary>
        /// Static, so it is loaded once per process and shared by all windows. The keywordIndex
        /// values are positions in this list, so both must come from the same pair of files.
        /// </summary>
        private static List<string> indexedIconNames = new List<string>();

        /// <summary>
        /// Maps each keyword to positions in indexedIconNames. Search terms are lower-cased before
        /// they are compared with these keys, so only keys stored in lower case can match.
        /// </summary>
        private static Dictionary<string, List<int>> keywordIndex = new Dictionary<string, List<int>>();

        private static readonly string MarkerFileName = Unscramble("", "_é<Ï\u0097Ö");

        public override bool ____x_xx___x_xx__xx_xx_ => true;

        /// <summary>
        /// Pixel size at which each icon is shown. Images are loaded at twice this size and drawn
        /// at half, see OnDraw.
        /// </summary>
        private int iconSize = 40;

        private int iconPadding = 3;

        /// <summary>
        /// Width and height of every grid cell: iconSize plus padding on both sides, 40 + 3 * 2 =
        /// 46 with the defaults, set in BuildLayout.
        /// </summary>
        private int cellSize;

        /// <summary>
        /// Horizontal inset that centers the columns within the visible width.
        /// </summary>
        private int leftOffset;

        /// <summary>
        /// Soft cap on search and random results. A keyword's list is added whole, so a search can
        /// end slightly above it.
        /// </summary>
        private const int MaxResults = 72;

        /// <summary>
        /// Used both as the maximum number of random draws and as the maximum length of
        /// recentIcons.
        /// </summary>
        private const int MaxItems = 144;

        /// <summary>
        /// Parallel to iconPaths: iconNames[i] is the tooltip text for iconPaths[i].
        /// </summary>
        private string[] iconNames = new string[0];

        private string[] iconPaths = new string[0];

        private List<string> recentIcons = new List<string>();

        /// <summary>
        /// When both bounds are MinValue there is no exclusion window. LoadIconFolders sets them
        /// from the marker file's creation time.
        /// </summary>
        private DateTime excludeFrom = DateTime.MinValue;

        private DateTime excludeTo = DateTime.MinValue;

        /// <summary>
        /// Area covered by the last OnDraw, which extends beyond the viewport. The scroll handler
        /// skips a redraw while the visible rect stays inside it at the same width.
        /// </summary>
        private Xwt.Rectangle lastDrawnRect;

        /// <summary>
        /// Same length as iconPaths. Entries stay null until drawn and are set back to null when
        /// far from the viewport.
        /// </summary>
        private Xwt.Drawing.Image[] iconImages;

        private IconSource currentSource;

        private RadioButtonGroup sourceGroup;

        private _xx___x_xx_____xxx__xx folderRadio;

        private _xx___x_xx_____xxx__xx searchRadio;

        private _xx___x_xx_____xxx__xx suggestedRadio;

        private _xx___x_xx_____xxx__xx randomRadio;

        private _xx___x_xx_____xxx__xx recentRadio;

        private HBox mainBox;

        private ScrollView iconScrollView;

        private _xxxx__xxx_xx_____xxx_ hintLabel;

        private ListBox folderList;

        private ___x___xx_xxx_xx_x__x__x shuffleButton;

        private WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x.SearchTextEntry searchField;

        private WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought;

        private WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx brain;

        private IconCanvas iconCanvas;

        private string iconFolder;

        /// <summary>
        /// Zero until the scroll view reports its first visible size.
        /// </summary>
        private int columns;

        private int rows;

        private _x__x___xx_x___x_x_xx tooltipWindow;

        private _xxxx__xxx_xx_____xxx_ tooltipLabel;

        /// <summary>
        /// Recent icons are deserialized from a stored JSON string and stay an empty list when that
        /// string is empty. BuildLayout must run before RestoreState, which fills the folder list
        /// and selects radios that BuildLayout creates.
        /// </summary>
        public IconLibraryWindow(Xwt.Widget parent, WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx brain, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) : base(parent) {
            this.thought = thought;
            this.brain = brain;
            if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx___xx___xx____xxx.Length > 0) {
                recentIcons = JsonConvert.DeserializeObject<List<string>>(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx___xx___xx____xxx);
            }
            BuildLayout();
            RestoreState();
            base.Disposed += OnDisposed;
        }

        /// <summary>
        /// Stores the folder selected at disposal; null is stored when nothing is selected.
        /// </summary>
        private void OnDisposed(object sender, System.EventArgs e) {
            string obj = (string)folderList.SelectedItem;
            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_xxxxx_x_x_xxx___x_ = obj;
        }

        /// <summary>
        /// Writes the recent list as JSON, the source name and the search text back to their stored
        /// values before base disposal. Images and the tooltip are released after it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx___xx___xx____xxx = JsonConvert.SerializeObject(recentIcons);
            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_____xxx_xx__x____x_x = currentSource.ToString();
            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____x_xxxx__x_xxx_xxx_x_ = searchField._x_____xxx__xxx_x__xxx__;
            base.Dispose(disposing);
            DisposeImages();
        }

        /// <summary>
        /// Disposes every loaded image and drops the array, so iconImages is null until
        /// RefreshIcons allocates a new one. The tooltip window and its label are released with
        /// them.
        /// </summary>
        private void DisposeImages() {
            if (iconImages == null) {
                return;
            }
            Image[] array = iconImages;
            foreach (Image image in array) {
                image?.Dispose();
            }
            iconImages = null;
            if (tooltipWindow != null) {
                tooltipWindow.Dispose();
                tooltipLabel.Dispose();
                tooltipWindow = null;
                tooltipLabel = null;
            }
        }

        /// <summary>
        /// Symmetric character cipher. The first four key characters are summed into c, and
        /// character i is XORed with (c + 7i) % 255, so the mask stays in 0..254 and running the
        /// method again with the same key restores the input. For example, if the sum is 300,
        /// character 2 is XORed with (300 + 14) % 255 = 59.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// Builds a left column holding the source radios, search field, shuffle button, hint and
        /// folder list, with the icon scroll view packed to its right to take the remaining width.
        /// </summary>
        private void BuildLayout() {
            base.Height = (AppDescription.IsWindows ? 424 : 432) + 20;
            base.Width = (AppDescription.IsWindows ? 590 : 570) + 20;
            cellSize = iconSize + iconPadding * 2;
            Xwt.Canvas canvas = new Xwt.Canvas();
            Content = canvas;
            mainBox = new HBox
            {
                Spacing = 0.0
            };
            // Inset by 5 pixels on every side, hence the 10 subtracted from each size.
            canvas.AddChild(mainBox, new Xwt.Rectangle(5.0, 5.0, base.Width - 10.0, base.Height - 10.0));
            _x_xxx____x___x__x_____x.WindowManager._x_x__xxxx___x___xxxxxx_(canvas, true);
            VBox vBox = new VBox
            {
                WidthRequest = 180.0,
                Margin = 5.0
            };
            mainBox.PackStart(vBox);
            sourceGroup = new RadioButtonGroup();
            folderRadio = new _xx___x_xx_____xxx__xx(_x___x_xx____xxx_x_xxx__.GetText(Unscramble("½", "RJãi\n"), 0, false))
            {
                Group = sourceGroup
            };
            searchRadio = new _xx___x_xx_____xxx__xx(_x___x_xx____xxx_x_xxx__.GetText(Unscramble("òõ", "õH©xÛ\u009A\u0094~¯°ÜU"), 0, false))
            {
                Group = sourceGroup
            };
            suggestedRadio = new _xx___x_xx_____xxx__xx(_x___x_xx____xxx_x_xxx__.GetText(Unscramble("÷Ó\u00A0¤\u00A0±ó\u00AD\u0088\u009D\u0097/[zqzAXFP/)=", "6Ã®\u000Bj\u0085\u0016"), 0, false))
            {
                Group = sourceGroup
            };
            randomRadio = new _xx___x_xx_____xxx__xx(_x___x_xx____xxx_x_xxx__.GetText(Unscramble("Ô", "} \u008C@8=Ü?{ÏÄ"), 0, false))
            {
                Group = sourceGroup
            };
            // Recent can only be chosen if the stored list had entries when the window was built.
            recentRadio = new _xx___x_xx_____xxx__xx(_x___x_xx____xxx_x_xxx__.GetText(Unscramble("\u0006 1;1\u0002B:\u0019îæ¡ÄøÇÎÜÍ", "\u0097}ÛQ¼Înïªz¯"), 0, false))
            {
                Group = sourceGroup,
                Sensitive = recentIcons.Count > 0
            };
            vBox.PackStart(folderRadio);
            vBox.PackStart(searchRadio);
            vBox.PackStart(suggestedRadio);
            vBox.PackStart(randomRadio);
            vBox.PackStart(recentRadio);
            searchField = new WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x.SearchTextEntry(Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__xxxx__xxx__xx_xx_xxx.Standard, true, false, true);
            searchField._xx____x___xx_xxxxx_x_xx = _x___x_xx____xxx_x_xxx__.GetText(Unscramble("O", "&=,Ú\u008DëE;Ly"), 0, false);
            // Each firing of this search field event rebuilds the grid through RefreshIcons.
            searchField.___xx__xxx_xx_x__x_xxx += RefreshIcons;
            vBox.PackStart(searchField);
            shuffleButton = new ___x___xx_xxx_xx_x__x__x(_x___x_xx____xxx_x_xxx__.GetText(Unscramble("", ""), 0, false));
            shuffleButton.Clicked += OnShuffleClicked;
            vBox.PackStart(shuffleButton);
            hintLabel = new _xxxx__xxx_xx_____xxx_
            {
                Wrap = Xwt.WrapMode.Word
            };
            vBox.PackStart(hintLabel);
            folderList = new _x_x_xx___x___x_xx_____x
            {
                ExpandVertical = true,
                HeightRequest = AppDescription.IsWindows ? 315.0 : 315.0
            };
            vBox.PackStart(folderList);
            iconScrollView = new _____x_xxxx_x___x_x___
            {
                BackgroundColor = (_x_xxx____x___x__x_____x.IsDarkMode ? new Xwt.Drawing.Color(0.25, 0.25, 0.25) : new Xwt.Drawing.Color(0.75, 0.75, 0.75)),
                Margin = 1.0,
                MarginLeft = 0.0,
                HorizontalScrollPolicy = Xwt.ScrollPolicy.Never,
                VerticalScrollPolicy = Xwt.ScrollPolicy.Automatic
            };
            // Recomputes grid geometry whenever the viewport moves or resizes. A zero height means
            // no size has been assigned yet, so nothing is computed.
            iconScrollView.VisibleRectChanged += delegate
            {
                Xwt.Rectangle visibleRect = iconScrollView.VisibleRect;
                if (visibleRect.Height != 0.0)
                {
                    int num = columns;
                    // Example: a width of 400 gives 400 / 46 = 8 columns using 368 pixels, and
                    // leftOffset = (400 - 368) / 2 = 16 centers them.
                    columns = (int)visibleRect.Width / cellSize;
                    leftOffset = ((int)visibleRect.Width - columns * cellSize) / 2;
                    // Rows depend on the column count, so the canvas height is updated only when
                    // that count changed.
                    if (num != columns)
                    {
                        UpdateRows();
                    }
                    // Index of the middle-column cell in the row at the viewport's vertical
                    // center. Images more than 150 indices from it are released.
                    int start = (int)(visibleRect.Top + visibleRect.Height / 2.0) / cellSize * columns + columns / 2;
                    ReleaseDistantImages(start);
                    // Redraws only when the width changed or the viewport left the area the last
                    // draw covered.
                    if (lastDrawnRect.Width != visibleRect.Width || !lastDrawnRect.Contains(visibleRect))
                    {
                        iconCanvas.QueueDraw();
                    }
                }
            };
            iconCanvas = new IconCanvas(this);
            iconScrollView.Content = iconCanvas;
            mainBox.PackStart(iconScrollView, true);
            sourceGroup.ActiveRadioButtonChanged += OnSourceChanged;
            // Sets the initial widget visibility for the folder source. The RefreshIcons call it
            // triggers returns at once, because iconFolder is not loaded yet and Directory.Exists
            // is false for null.
            folderRadio.Active = true;
            OnSourceChanged(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Random draws are made inside RefreshIcons, so each refresh produces a new shuffle.
        /// </summary>
        private void OnShuffleClicked(object sender, System.EventArgs e) {
            RefreshIcons(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Shows only the widgets of the active source, sets its hint text and focus, and records
        /// it in currentSource for saving before rebuilding the grid. The folder source has no
        /// hint, and the label is hidden for it.
        /// </summary>
        private void OnSourceChanged(object sender, System.EventArgs e) {
            searchField.Visible = searchRadio.Active;
            hintLabel.Visible = (searchRadio.Active || suggestedRadio.Active || recentRadio.Active || randomRadio.Active);
            folderList.Visible = folderRadio.Active;
            shuffleButton.Visible = randomRadio.Active;
            if (searchRadio.Active)
            {
                hintLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Unscramble("f@Q[Q\"b\u001A9\u000E\u0006A%\u0018åùññéÉÝÁÎ¶©¥±°\u0088\u009E", "®"), 0, false);
                searchField.SetFocus();
                searchField._________xxx___x_____xx();
                currentSource = IconSource.Search;
            }
            if (suggestedRadio.Active)
            {
                hintLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Unscramble("ú¬\u00AD¿µ\u0086Æ¦\u0095\u0092k\"@oFOJEI\r%!-\u0012\u0012\r\u0001\u0015ìäâ", "6#Å\u009Fa³"), 0, false);
                iconScrollView.SetFocus();
                currentSource = IconSource.Suggested;
            }
            if (randomRadio.Active)
            {
                hintLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Unscramble("²\u0094d`|}\u000FaLYSj\u001937\u0004\u0008\u0003<\u0012ðþãíüÒÄÛÕ±", "1"), 0, false);
                shuffleButton.SetFocus();
                currentSource = IconSource.Random;
            }
            if (recentRadio.Active)
            {
                hintLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Unscramble("£\u0087\u0094\u0090kl<PCH@\u001Bn&)46+/\u0003\u0007\u000Fðüóã÷ÊÂÀ", ""), 0, false);
                iconScrollView.SetFocus();
                currentSource = IconSource.Recent;
            }
            if (folderRadio.Active)
            {
                folderList.SetFocus();
                currentSource = IconSource.Folder;
            }
            RefreshIcons(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Loads folders and indexes, then restores the saved search text, source and folder.
        /// SelectionChanged is attached only after the folder list is filled. Selecting the saved
        /// folder, or the first row when that folder is gone, then triggers a refresh.
        /// </summary>
        private void RestoreState() {
            LoadIconFolders();
            folderList.SelectionChanged += RefreshIcons;
            searchField._x_____xxx__xxx_x__xxx__ = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____x_xxxx__x_xxx_xxx_x_;
            // A missing or unparsable name leaves the folder source that BuildLayout set.
            if (Enum.TryParse<IconSource>(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_____xxx_xx__x____x_x, out var result))
            {
                switch (result)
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
                    case IconSource.Suggested:
                        suggestedRadio.Active = true;
                        break;
                    case IconSource.Random:
                        randomRadio.Active = true;
                        break;
                }
            }
            string text = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_xxxxx_x_x_xxx___x_;
            if (folderList.Items.Contains(text))
            {
                folderList.SelectedItem = text;
            }
            else if (folderList.Items.Count > 0)
            {
                folderList.SelectRow(0);
            }
        }

        /// <summary>
        /// Reads the icon folder path. When the folder is missing it logs and returns, leaving the
        /// list empty and making every later RefreshIcons return early.
        /// </summary>
        private void LoadIconFolders()
        {
            iconFolder = _x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__.___xxx__xx_xx_x__xxxx_xx();
            if (!Directory.Exists(iconFolder))
            {
                Logger.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Unscramble("ñª¹¢±±\u0081Í\u009D\u0098ld1~pJIQIxi", "æö\u0011Í.å\u0002¥") + iconFolder));
                return;
            }
            string text = Path.Combine(iconFolder, MarkerFileName);
            // When the marker file exists, files of the second icon type created within a minute
            // either side of it are hidden. A marker created at time T excludes creation times
            // strictly between T - 1 min and T + 1 min.
            if (File.Exists(text))
            {
                FileInfo fileInfo = new FileInfo(text);
                Logger._x__xxx___xx_xxx_x__xx_x(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Unscramble("cCFT%h :9D\u0002\u0011\u0016î§èüðÆ\u008A", "EèÊ,QÔ\u0012") + text + Unscramble("öÿ±\u0084\u0098\u0097#bx|z\u0006]Z\\b/9;;\u0016L\u0010\u0008äéûóù\u0084ÄÜ\u0099®¢¯§ü\u0097\u0082\u0094Øsfcp<WC\\]\u001F'>t/\n\0\u0003W\u0018ìàö¶\u0081", "ï\t¦9cÀ") + fileInfo.CreationTime + Unscramble(">", "ET]\u0019ÅÖ¶\u000F!_v")));
                excludeFrom = fileInfo.CreationTime - TimeSpan.FromMinutes(1.0);
                excludeTo = excludeFrom + TimeSpan.FromMinutes(2.0);
            }
            // Subfolders are sorted by name and listed only when they hold at least one file that
            // IsIconFile accepts. Only their top-level files are checked.
            List<string> list = Directory.EnumerateDirectories(iconFolder).ToList();
            list.Sort();
            foreach (string item in list)
            {
                if (Enumerable.Any(Directory.EnumerateFiles(item).Where((file) => IsIconFile(file))))
                {
                    string prefix = "";
                    string name = Path.GetFileName(item);
                    folderList.Items.Add(prefix + name);
                }
            }
            // Only the first window in the process loads the indexes. If the names file was
            // missing, the list stays empty and the next window tries again. The keyword file is
            // read in the same block, so it is also skipped once names are loaded.
            if (indexedIconNames.Count == 0)
            {
                string text2 = Path.Combine(iconFolder, Unscramble("", "½bqÅ¬yvu9Ê"));
                if (File.Exists(text2))
                {
                    indexedIconNames = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(text2, Encoding.UTF8));
                }
                else
                {
                    Logger.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Unscramble("", "\u008FÁx\u00935Ì") + text2));
                }
                string text3 = Path.Combine(iconFolder, Unscramble("{_S^3i$&3\r", "úêkÒn`>eìb\u0095p6"));
                if (File.Exists(text3))
                {
                    keywordIndex = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(text3, Encoding.UTF8));
                }
                else
                {
                    Logger.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Unscramble("v+:#>0\u0002VS", "\u0095\u009F\u000Bú´°ºA") + text3));
                }
            }
        }

        /// <summary>
        /// Accepts two extensions, compared case-insensitively. Only the second is checked against
        /// the marker's exclusion window.
        /// </summary>
        private bool IsIconFile(string path)
        {
            if (path.EndsWith(Unscramble("q\u0015\u001B\u0013", "\u0019`+º1\u0099@"), System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (path.EndsWith(Unscramble("c$5\u0005", "ç\u001F{ÊR|"), System.StringComparison.OrdinalIgnoreCase))
            {
                if (excludeFrom != DateTime.MinValue)
                {
                    FileInfo fileInfo = new FileInfo(path);
                    if (fileInfo.CreationTime > excludeFrom && fileInfo.CreationTime < excludeTo)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Serves as the handler for several events, so sender and e are ignored. Rebuilds
        /// iconPaths and iconNames for the active source, resets images, scrolls to the top and
        /// redraws. Returns without changes when the icon folder is missing, or in folder mode with
        /// no selection.
        /// </summary>
        private void RefreshIcons(object sender, System.EventArgs e) {
            if (!Directory.Exists(iconFolder))
            {
                return;
            }
            List<string> list = new List<string>();
            List<string> list2 = new List<string>();
            if (folderRadio.Active)
            {
                if (folderList.SelectedItem == null)
                {
                    return;
                }
                string text = ((string)folderList.SelectedItem).Trim();
                // The array has a single entry, so only the selected folder's top-level files are
                // listed.
                string[] array = new string[1] { Path.Combine(iconFolder, text) };
                foreach (string text3 in array)
                {
                    foreach (string item in Directory.EnumerateFiles(text3).Where((file) => IsIconFile(file)))
                    {
                        list.Add(item);
                    }
                }
            }
            else if (searchRadio.Active || suggestedRadio.Active)
            {
                string text4 = "";
                if (searchRadio.Active)
                {
                    text4 = searchField._x_____xxx__xxx_x__xxx__;
                }
                else
                {
                    // Suggestions join the thought's Label and the member before it with a
                    // separator and search on them as if they had been typed.
                    text4 = thought.___xx_x__xxxxxx_xxxxxxx + Unscramble("\u009E", "") + thought.Label;
                }
                // Terms are lower-cased and split on spaces only, with empty pieces dropped.
                string[] array3 = text4.ToLowerInvariant().Split(new char[1] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                string[] array4 = array3;
                // First pass: keys equal to a term. It has no cap, so every exact match is added
                // even past MaxResults.
                foreach (string text5 in array4)
                {
                    foreach (string key in keywordIndex.Keys)
                    {
                        if (key == text5)
                        {
                            AddKeywordIcons(key, list, list2);
                        }
                    }
                }
                // Second pass, run only while under MaxResults: keys that start with a term, for
                // example term cat matching key cats.
                if (list2.Count < MaxResults)
                {
                    string[] array5 = array3;
                    foreach (string text6 in array5)
                    {
                        foreach (string key2 in keywordIndex.Keys)
                        {
                            if (key2.StartsWith(text6))
                            {
                                AddKeywordIcons(key2, list, list2);
                            }
                            if (list2.Count >= MaxResults)
                            {
                                break;
                            }
                        }
                        if (list2.Count >= MaxResults)
                        {
                            break;
                        }
                    }
                }
                // Third pass: keys that are a prefix of a term, for example key cat for term cats.
                // Each pass stops once the cap is reached, but a key's whole list is added before
                // the check, so the count can overshoot.
                if (list2.Count < MaxResults)
                {
                    string[] array6 = array3;
                    foreach (string text7 in array6)
                    {
                        foreach (string key3 in keywordIndex.Keys)
                        {
                            if (text7.StartsWith(key3))
                            {
                                AddKeywordIcons(key3, list, list2);
                            }
                            if (list2.Count >= MaxResults)
                            {
                                break;
                            }
                        }
                        if (list2.Count >= MaxResults)
                        {
                            break;
                        }
                    }
                }
            }
            else if (randomRadio.Active)
            {
                Random random = new Random();
                // Makes up to MaxItems draws. A name already picked is skipped by AddIndexedIcon
                // but still uses a draw, so fewer than MaxResults icons can result. An empty index
                // makes no draws.
                for (int k = 0; list2.Count < MaxResults && k < MaxItems && indexedIconNames.Count > 0; k++)
                {
                    int index = random.Next(indexedIconNames.Count);
                    AddIndexedIcon(index, list, list2);
                }
            }
            else if (recentRadio.Active)
            {
                // Paths no longer on disk are collected and then removed from recentIcons, so
                // Dispose saves the pruned list.
                List<string> list3 = new List<string>();
                foreach (string item2 in recentIcons)
                {
                    if (File.Exists(item2))
                    {
                        list.Add(item2);
                    }
                    else
                    {
                        list3.Add(item2);
                    }
                }
                recentIcons.RemoveAll((path) => list3.Contains(path));
            }
            // Old images are released before an array matching the new paths is allocated, which
            // keeps the two arrays the same length.
            iconPaths = list.ToArray();
            DisposeImages();
            iconImages = new Xwt.Drawing.Image[iconPaths.Length];
            // The folder and recent sources add no names, so their names come from file names. The
            // keyword and random sources fill both lists together in AddIndexedIcon.
            if (list2.Count == 0)
            {
                foreach (string item3 in iconPaths)
                {
                    list2.Add(Path.GetFileNameWithoutExtension(item3));
                }
            }
            iconNames = list2.ToArray();
            iconScrollView.ScrollToPoint(new Xwt.Point(0.0, 0.0));
            // Before the first layout, columns is zero and UpdateRows would divide by it. The
            // scroll handler calls UpdateRows once columns is known.
            if (columns != 0)
            {
                UpdateRows();
            }
            iconCanvas.QueueDraw();
        }

        /// <summary>
        /// Adds every icon listed under a keyword. Callers only pass keys taken from keywordIndex
        /// itself.
        /// </summary>
        private void AddKeywordIcons(string keyword, List<string> paths, List<string> names)
        {
            List<int> list = keywordIndex[keyword];
            foreach (int item in list)
            {
                AddIndexedIcon(item, paths, names);
            }
        }

        /// <summary>
        /// Builds the path from the indexed name plus a fixed extension. Missing files are logged
        /// and skipped. A name already in names is not added again, so paths and names stay
        /// aligned.
        /// </summary>
        private void AddIndexedIcon(int index, List<string> paths, List<string> names)
        {
            string text = Path.Combine(iconFolder, indexedIconNames[index] + Unscramble("v,\u0010\n", "µúp7\u0089dK m®³"));
            if (File.Exists(text))
            {
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(text);
                if (!names.Contains(fileNameWithoutExtension))
                {
                    paths.Add(text);
                    names.Add(fileNameWithoutExtension);
                }
            }
            else
            {
                Logger._xx_x_xx____xxxxxx_x_xx_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Unscramble("%\u0006\u0005\u000Eíåõ¹ÓÓÁÖ×ã£²·±Æ\u008C\u0080Û", "õ%L\u0001<Þ\u008E") + text));
            }
        }

        /// <summary>
        /// Example: 73 icons in 8 columns need ceil(9.125) = 10 rows, so the canvas asks for at
        /// least 10 * 46 = 460 pixels.
        /// </summary>
        private void UpdateRows() {
            rows = (int)Math.Ceiling((double)iconPaths.Length / (double)columns);
            iconCanvas.MinHeight = rows * cellSize;
        }

        /// <summary>
        /// Loads the image at twice iconSize, 80 by 80 with the defaults, the first time the cell
        /// is drawn. OnDraw then draws it at half that size.
        /// </summary>
        private void EnsureImageLoaded(int index) {
            if (iconImages[index] == null) {
                iconImages[index] = _x_xxx____x___x__x_____x._x_x_xx____x____xx_.___xx__xx_x____xxx_xxx(iconPaths[index], iconSize * 2, iconSize * 2);
            }
        }

        /// <summary>
        /// Keeps at most the 301 images within 150 indices of center. All others are disposed and
        /// nulled, to be reloaded by EnsureImageLoaded when drawn again.
        /// </summary>
        private void ReleaseDistantImages(int center) {
            if (iconImages == null) {
                return;
            }
            for (int i = 0; i < iconPaths.Length; i++) {
                if (i < center - 150 || i > center + 150) {
                    iconImages[i]?.Dispose();
                    iconImages[i] = null;
                }
            }
        }

        /// <summary>
        /// For one file type, the image is loaded at 200 by 200, saved as a JPEG at a path derived
        /// from its name, passed with the thought's Id to brain, and deleted right after, so that
        /// call must be done with the file when it returns. Other files are passed by their own
        /// path. The icon then moves to the front of recentIcons, which is trimmed to MaxItems, and
        /// the window disposes itself, which saves that list.
        /// </summary>
        private void ApplyIcon(string path) {
            if (path.EndsWith(Unscramble("d\".8", ""), System.StringComparison.OrdinalIgnoreCase)) {
                Xwt.Drawing.Image image = _x_xxx____x___x__x_____x._x_x_xx____x____xx_.___xx__xx_x____xxx_xxx(path, 200, 200);
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
                string text = _x_xxx____x___x__x_____x._____x__xxx___x__x___xx.__x_xx_x_x__x__xxxx_xx(fileNameWithoutExtension + Unscramble("¿èñÁ", ""));
                image.Save(text, Xwt.Drawing.ImageFileType.Jpeg);
                brain._xx___x_xxx_xxxxx_x(((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)thought).Id, text);
                File.Delete(text);
            }
            else {
                brain._xx___x_xxx_xxxxx_x(((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)thought).Id, path);
            }
            recentIcons.RemoveAll((recent) => recent == path);
            recentIcons.Insert(0, path);
            if (recentIcons.Count > MaxItems) {
                recentIcons.RemoveRange(MaxItems, recentIcons.Count - MaxItems);
            }
            Dispose();
        }

        /// <summary>
        /// Index -1 means no cell and yields an empty rectangle, so hover code can pass it straight
        /// through.
        /// </summary>
        private Xwt.Rectangle GetCellRect(int index) {
            if (index == -1) {
                return Xwt.Rectangle.Zero;
            }
            // Example: with 8 columns, index 19 is column 3 of row 2, at x = 3 * 46 + leftOffset
            // and y = 92.
            int num = index % columns;
            int num2 = index / columns;
            return GetCellRect(num, num2);
        }

        private Xwt.Rectangle GetCellRect(int column, int row) {
            int x = column * cellSize + leftOffset;
            int y = row * cellSize;
            return new Xwt.Rectangle(x, y, cellSize, cellSize);
        }

        /// <summary>
        /// Any previous tooltip is disposed first, so a new window is built for each hovered cell;
        /// index -1 only hides it. The text width is measured with a TextLayout on the canvas and
        /// padded. The window is placed centered under the cell, offset from the canvas location
        /// that the window manager reports.
        /// </summary>
        private void ShowTooltip(int index) {
            if (tooltipWindow != null) {
                tooltipWindow.Dispose();
                tooltipLabel.Dispose();
                tooltipWindow = null;
                tooltipLabel = null;
            }
            if (index == -1) {
                return;
            }
            double width;
            using (TextLayout textLayout = new TextLayout(iconCanvas)) {
                textLayout.Text = iconNames[index];
                width = textLayout.GetSize().Width + 10.0;
            }

            if (tooltipWindow == null) {
                tooltipWindow = new _x__x___xx_x___x_x_xx(iconCanvas, width, 22.0);
                tooltipLabel = new _xxxx__xxx_xx_____xxx_
                {
                    TextAlignment = Xwt.Alignment.Center,
                    WidthRequest = width,
                    HeightRequest = 26.0,
                    VerticalPlacement = Xwt.WidgetPlacement.Center,
                    Font = iconCanvas.Font
                };
                tooltipWindow.Content = tooltipLabel;
            }
            tooltipLabel.Text = iconNames[index];
            tooltipWindow.Width = width + 10.0;
            tooltipLabel.WidthRequest = width + 10.0;
            Xwt.Rectangle xwt = _x_xxx____x___x__x_____x.WindowManager.__x__xxxx_x__x_x__xx(iconCanvas);
            Xwt.Point location = xwt.Location;
            Xwt.Rectangle rectangle = GetCellRect(index);
            location.X += rectangle.X + rectangle.Width / 2.0 - width / 2.0;
            location.Y += rectangle.Y + rectangle.Height;
            tooltipWindow.Location = location;
            tooltipWindow.Show();
        }

        /// <summary>
        /// Draws the grid for its owner and turns clicks and mouse movement into cell indices. All
        /// geometry and image state lives in the owner.
        /// </summary>
        private class IconCanvas : Xwt.Canvas {
            private IconLibraryWindow owner;

            /// <summary>
            /// -1 while the pointer is over no icon.
            /// </summary>
            private int hoverIndex = -1;

            public IconCanvas(IconLibraryWindow owner) {
                this.owner = owner;
                // Releasing the button over an icon applies it, which also disposes the window.
                base.ButtonReleased += (sender, e) => {
                    int index = IndexAt(e.X, e.Y);
                    if (index != -1) {
                        owner.ApplyIcon(owner.iconPaths[index]);
                    }
                };
                base.MouseMoved += (sender, e) => {
                    int index = IndexAt(e.X, e.Y);
                    if (index != hoverIndex) {
                        // Redraws only the old and new hover cells; GetCellRect(-1) is an empty
                        // rectangle.
                        QueueDraw(owner.GetCellRect(hoverIndex));
                        QueueDraw(owner.GetCellRect(index));
                        hoverIndex = index;
                        owner.ShowTooltip(hoverIndex);
                    }
                };
                base.MouseExited += (sender, e) => {
                    int index = -1;
                    if (index != hoverIndex) {
                        hoverIndex = index;
                        QueueDraw();
                        owner.ShowTooltip(hoverIndex);
                    }
                };
            }

            /// <summary>
            /// Maps canvas coordinates to a grid index. Returns -1 left of the columns, right of
            /// the last column, or past the last icon.
            /// </summary>
            private int IndexAt(double x, double y) {
                int column = (int)(x - owner.leftOffset) / owner.cellSize;
                int row = (int)y / owner.cellSize;
                int index;
                if (x < owner.leftOffset || column >= owner.columns) {
                    index = -1;
                } else {
                    index = row * owner.columns + column;
                }
                if (index >= owner.iconImages.Length) {
                    return -1;
                }
                return index;
            }

            /// <summary>
            /// Draws every cell that meets the visible area extended by half a viewport above and
            /// below, loading images on demand. It records that area in lastDrawnRect for the
            /// scroll handler.
            /// </summary>
            protected override void OnDraw(Context ctx, Xwt.Rectangle dirtyRect) {
                int size = owner.cellSize;
                Xwt.Rectangle area = owner.iconScrollView.VisibleRect;
                double height = area.Height;
                // Example: a viewport at y 460 with height 300 becomes y 310 with height 600. Near
                // the top, y is clamped at 0.
                area.Y = Math.Max(0.0, area.Y - height * 0.5);
                area.Height = height * 2.0;
                int firstRow = (int)area.Y / size;
                int lastRow = firstRow + (int)(area.Y + area.Height) / size;
                if ((int)(area.Y + area.Height) % size != 0) {
                    lastRow++;
                }
                for (int row = firstRow; row <= lastRow; row++) {
                    for (int column = 0; column < owner.columns; column++) {
                        int index = row * owner.columns + column;
                        Xwt.Rectangle cell = owner.GetCellRect(column, row);
                        // These two tests skip rows past the end of the grid or outside the
                        // extended area.
                        if (cell.IntersectsWith(area) && index < owner.iconImages.Length) {
                            owner.EnsureImageLoaded(index);
                            // Images are loaded at twice iconSize, so they are drawn at half their
                            // pixel size, inset by the padding.
                            ctx.DrawImage(owner.iconImages[index], cell.X + owner.iconPadding, cell.Y + owner.iconPadding, owner.iconImages[index].Width / 2.0, owner.iconImages[index].Height / 2.0, 1.0);
                            if (index == hoverIndex) {
                                // Inset by half a pixel so the thin outline stays inside the cell.
                                cell.X += 0.5;
                                cell.Y += 0.5;
                                cell.Width -= 1.0;
                                cell.Height -= 1.0;
                                ctx.RoundRectangle(cell, 5.0);
                                ctx.SetColor(___xxx__x___x___x_xx_._x_____x_x_x__xxxx__);
                                ctx.SetLineWidth(0.5);
                                ctx.Stroke();
                            }
                        }
                    }
                }
                owner.lastDrawnRect = area;
            }
        }
    }
}
