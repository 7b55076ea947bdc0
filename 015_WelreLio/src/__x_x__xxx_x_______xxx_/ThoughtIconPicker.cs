/*
 * Lets the user pick an image from a folder library and assign it to one thought. There are five
 * ways to list images: a category folder, a keyword search, keywords taken from the thought
 * itself, a random draw, or recently used images. Mode changes, the search box, the shuffle button
 * and category selection all lead to RefreshItems, which rebuilds the parallel itemPaths and
 * itemTitles arrays and resets a thumbnail cache of the same length. The nested ImageCanvas draws
 * those items as a grid whose geometry (cellSize, columnCount, gridOffsetX) lives in the picker,
 * is recomputed when the scroll view's visible area changes, and loads thumbnails only as cells
 * are drawn. Clicking a cell calls ApplyImage, which hands the file to the icon service, updates
 * the recent list and disposes the picker; disposal writes mode, search text, recent list and
 * category back to the static store that the constructor and LoadState read from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Xwt;
using Xwt.Drawing;

using Newtonsoft.Json;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class ThoughtIconPicker : _xxxxxx____x_x_xxxx_x_xx
    {
        /// <summary>
        /// Cap on how many titles the second and third search passes and the random draw collect;
        /// the first, exact-match search pass is not limited by it.
        /// </summary>
        private const int MaxListCount = 72;
        /// <summary>
        /// Serves two limits: the maximum length of recentImages after ApplyImage trims it, and the
        /// number of draws random mode makes before stopping, even if fewer than MaxListCount
        /// distinct images were found.
        /// </summary>
        private const int RecentLimit = 144;
        /// <summary>
        /// Side of one square grid cell in pixels, set in BuildUI as thumbnailSize plus padding on
        /// both sides: 40 + 3 * 2 = 46.
        /// </summary>
        int cellSize;
        /// <summary>
        /// Left margin that centres the grid horizontally; with a visible width of 300, six
        /// 46-pixel columns take 276 pixels and the offset is (300 - 276) / 2 = 12.
        /// </summary>
        int gridOffsetX;
        WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ thought;
        WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x iconService;
        /// <summary>
        /// Thumbnails are loaded at twice this size (80 by 80) and drawn at half their pixel size,
        /// so each occupies 40 by 40 inside its cell.
        /// </summary>
        int thumbnailSize = 40;
        int thumbnailPadding = 3;
        public override bool _xx_x___xxx_xxxx___xxxxx { get { return true; } }
        Xwt.ListBox categoryList;
        enum PickerMode
        {
            ThoughtName,
            Search,
            Category,
            Random,
            Recent,
        }
        private ____xx_xxxxxx_____xxxxx shuffleButton;
        Xwt.HBox mainBox;
        private Xwt.ScrollView scrollView;
        private ThoughtIconPicker.ImageCanvas imageCanvas;

        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Log = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(
            DecodeString("ÁôÆèÃÙÖ¨ã\u0090¾\u0091\u0082\u0084\u0098\u008E(DwtLmYVR*+", "")
        );
        /// <summary>
        /// Thumbnail cache parallel to itemPaths; entries stay null until their cell is drawn, are
        /// disposed again when they fall far from the visible centre, and the whole array is
        /// replaced on every RefreshItems.
        /// </summary>
        Xwt.Drawing.Image[] thumbnails;

        Xwt.RadioButtonGroup modeGroup;
        _______x___x_xx_xxx_____ categoryRadio;
        _______x___x_xx_xxx_____ searchRadio;
        _______x___x_xx_xxx_____ thoughtNameRadio;
        _______x___x_xx_xxx_____ randomRadio;
        _______x___x_xx_xxx_____ recentRadio;

        ThoughtIconPicker.PickerMode currentMode;

        WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__.__xxxxxxxx_xxxx____xxxx searchBox;
        _x_xx___xxx___xx__xx_x hintLabel;

        string libraryFolder;
        /// <summary>
        /// Static, so it is shared by every picker in the process; LoadLibrary reads it from disk
        /// only while it is empty. Indices stored in keywordIndex are positions in this list.
        /// </summary>
        static List<string> imageNames = new List<string>();
        /// <summary>
        /// Maps a keyword to indices into imageNames; query words are lower-cased before
        /// comparison, so only keys in lower case can match them.
        /// </summary>
        static Dictionary<string, List<int>> keywordIndex = new Dictionary<string, List<int>>();
        /// <summary>
        /// Number of grid columns; it stays 0 until the scroll view reports a visible rect, so code
        /// that divides by it has to wait for that.
        /// </summary>
        int columnCount;
        int rowCount;
        /// <summary>
        /// Area, in canvas coordinates, that the last OnDraw covered, which extends half a screen
        /// above and below the visible rect; scrolling within it needs no redraw.
        /// </summary>
        Xwt.Rectangle lastDrawnRect;

        __xxx_xxxxx__x___x______ tooltipWindow;
        _x_xx___xxx___xx__xx_x tooltipLabel;

        /// <summary>
        /// Name of a marker file in the library root; when present, its creation time defines the
        /// exclusion window used by IsImageFile.
        /// </summary>
        static readonly string markerFileName =
            DecodeString("", "µê^ãæ\u0012Ußb");

        /// <summary>
        /// The recent list is deserialized before BuildUI because BuildUI enables the recent mode
        /// button only when that list has entries. LoadState runs after BuildUI because it fills
        /// and selects controls that BuildUI creates.
        /// </summary>
        public ThoughtIconPicker(Xwt.Widget parent, WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x service, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ targetThought)
            : base(parent)
        {
            thought = targetThought;
            iconService = service;

            // An empty stored string leaves recentImages as the empty list from its field
            // initializer.
            if (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx__x_x_xxxxxx_xx__xx_x.Length > 0)
            {
                recentImages = JsonConvert.DeserializeObject<List<string>>(_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx__x_x_xxxxxx_xx__xx_x);
            }

            BuildUI();
            LoadState();

            // Stores the selected category when the picker goes away, alongside the values
            // Dispose(bool) stores.
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Writes the recent list as JSON, the mode name and the search text into the static store
        /// so the next picker can restore them; the thumbnails are released after the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx__x_x_xxxxxx_xx__xx_x = JsonConvert.SerializeObject(recentImages);
            _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx__xx__xx_xxxxx___xxxx = currentMode.ToString();
            _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.___x_xx_xx____xx___xx__ = searchBox.___x__xxxx_x_x__x___;
            base.Dispose(disposing);
            DisposeThumbnails();
        }

        /// <summary>
        /// Called before each new result set and on disposal; setting the array to null makes
        /// ReleaseDistantThumbnails return at once until RefreshItems allocates a new one.
        /// </summary>
        void DisposeThumbnails()
        {
            if (thumbnails == null)
            {
                return;
            }

            foreach (var image in thumbnails)
            {
                // Slots for cells never drawn, or already released, are null, hence the
                // conditional call.
                image?.Dispose();
            }
            thumbnails = null;

            if (tooltipWindow != null)
            {
                tooltipWindow.Dispose();
                tooltipLabel.Dispose();
                tooltipWindow = null;
                tooltipLabel = null;
            }
        }

        /// <summary>
        /// Stores the selected category name, or null when nothing is selected; LoadState later
        /// looks that value up in the category list.
        /// </summary>
        void OnDisposed(object sender, EventArgs e)
        {
            var category = (string)categoryList.SelectedItem;
            _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._______x_x____xx________ = category;
        }

        /// <summary>
        /// Lays out a side column with the five mode buttons, search box, shuffle button, hint
        /// label and category list, and to its right a scroll view holding the image grid.
        /// </summary>
        void BuildUI()
        {
            // The size differs by platform: 444 by 610 on Windows and 452 by 590 elsewhere, both
            // counting the 20-pixel addition.
            Height = (global::WelreLio.Common.PlatformInfo.IsWindows ? 424 : 432) + 20;
            Width = (global::WelreLio.Common.PlatformInfo.IsWindows ? 590 : 570) + 20;
            cellSize = thumbnailSize + thumbnailPadding * 2;

            var rootCanvas = new Xwt.Canvas();
            Content = rootCanvas;

            mainBox = new Xwt.HBox() { Spacing = 0 };
            // The box is inset 5 pixels on each side, hence the 10 subtracted from width and
            // height.
            rootCanvas.AddChild(mainBox, new Xwt.Rectangle(5, 5, Width - 10, Height - 10));
            _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.___x___xxx_xx_xxx_xxx__x(rootCanvas, true);

            var sideBox = new Xwt.VBox() { WidthRequest = 180, Margin = 5 };

            mainBox.PackStart(sideBox);
            
            modeGroup = new Xwt.RadioButtonGroup();

            categoryRadio = new _______x___x_xx_xxx_____(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("f@Q[Q\"b\u001A9\u000E\u0006A4\u000Fëüáü", ""), 0, false)) { Group = modeGroup };

            searchRadio = new _______x___x_xx_xxx_____(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("üÖ§¡»¼Ì\u00A0\u0093\u0098\u0090(^qzPJX", "\u0089\u0083¿ëD"), 0, false)) { Group = modeGroup };
            thoughtNameRadio = new _______x___x_xx_xxx_____(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("SwD@\\]o\u0001,93J8\u0007\u001EçâýáõÌÄÂ", "«\u0004]\nÁÑ<Ä"), 0, false)) { Group = modeGroup };
            randomRadio = new _______x___x_xx_xxx_____(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("¨\u009A\u009Bnfw9WFC]\u0014\u0013)!22\t", ""), 0, false)) { Group = modeGroup };
            // The recent mode can be chosen only when the restored recent list has entries.
            recentRadio = new _______x___x_xx_xxx_____(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("EanzrC\u0005{Z/)`\u00079\0\u000F\u001F\u000C", ""), 0, false)) { Group = modeGroup, Sensitive = recentImages.Count > 0 };

            sideBox.PackStart(categoryRadio);

            sideBox.PackStart(searchRadio);

            sideBox.PackStart(thoughtNameRadio);

            sideBox.PackStart(randomRadio);
			
            sideBox.PackStart(recentRadio);

            searchBox = new WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__.__xxxxxxxx_xxxx____xxxx((Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x)1, true, false, true);
            searchBox.___x_x___x_x__xxx___xx__ = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("t^_)#4t(\u000B\0\u0018S×îóëÃÏ", "¸Ê7uðÇ\u0002\u0085Ü"), 0, false);
            searchBox._x_x__xxxxx__xx___xx__x_ += RefreshItems;
            sideBox.PackStart(searchBox);

            shuffleButton = new ____xx_xxxxxx_____xxxxx(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u0004./93\u0004D8\u001B\u0010è£Çó×ÏÖÛÛ", "K\u0001Â1tÍÆ5ê°-Ò»"), 0, false));
            shuffleButton.Clicked += OnShuffleClicked;
            sideBox.PackStart(shuffleButton);

            hintLabel = new _x_xx___xxx___xx__xx_x();
            hintLabel.Wrap = Xwt.WrapMode.Word;

            sideBox.PackStart(hintLabel);

            categoryList = new _xxxx_xxx___xxxxxx__xxx_();
            categoryList.ExpandVertical = true;
            categoryList.HeightRequest = (global::WelreLio.Common.PlatformInfo.IsWindows ? 315 : 315);

            sideBox.PackStart(categoryList);

            scrollView = new ___x_x____xx_x___xxx_x();
            // Background brightness follows a static flag: grey 0.25 when it is set, grey 0.75
            // otherwise.
            scrollView.BackgroundColor = _x_x__x_xx_xx_xx__xx.__x_x__x__x_x_x_xx_xx
                    ? new Xwt.Drawing.Color(0.25, 0.25, 0.25) : new Xwt.Drawing.Color(0.75, 0.75, 0.75);
            scrollView.Margin = 1;
            scrollView.MarginLeft = 0;
            scrollView.HorizontalScrollPolicy = Xwt.ScrollPolicy.Never;
            scrollView.VerticalScrollPolicy = Xwt.ScrollPolicy.Automatic;
            // Recomputes grid geometry whenever scrolling or resizing changes the visible area,
            // then frees far-away thumbnails and redraws if needed.
            scrollView.VisibleRectChanged += (sender, e) =>
            {
                var visible = scrollView.VisibleRect;
                // A zero-height rect gives no usable layout, so the geometry is left as it was.
                if (visible.Height == 0)
                {
                    return;
                }

                int previousColumns = columnCount;
                // Integer division drops the remainder; with width 300 and cell 46 this gives 6
                // columns.
                columnCount = (int)visible.Width / cellSize;
                gridOffsetX = ((int)visible.Width - columnCount * cellSize) / 2;
                if (previousColumns != columnCount)
                {
                    // The canvas height depends on the column count, so it is recalculated only
                    // when that count changes.
                    UpdateCanvasHeight();
                }

                // Index of the item near the centre of the visible area: with Top 460, Height 400
                // and 6 columns, the row is 660 / 46 = 14 and the index is 14 * 6 + 3 = 87.
                int i = (int)(visible.Top + visible.Height / 2) / cellSize * columnCount + columnCount / 2;
                ReleaseDistantThumbnails(i);

                // Redraws only when the width changed or the visible rect leaves the oversized
                // area the last OnDraw covered.
                if (lastDrawnRect.Width != visible.Width || !lastDrawnRect.Contains(visible))
                {
                    imageCanvas.QueueDraw();
                }
            };

            imageCanvas = new ThoughtIconPicker.ImageCanvas(this);
            scrollView.Content = imageCanvas;
            
            mainBox.PackStart(scrollView, true);

            // OnModeChanged is also called directly so that panel visibility and currentMode are
            // set at once. At this point libraryFolder is still unset, so its RefreshItems call
            // stops at the directory check.
            modeGroup.ActiveRadioButtonChanged += OnModeChanged;
            categoryRadio.Active = true;
            OnModeChanged(null, EventArgs.Empty);
        }
		
        /// <summary>
        /// Random mode draws a new sample on each RefreshItems, so the shuffle button just runs it
        /// again.
        /// </summary>
        void OnShuffleClicked(object sender, EventArgs e)
        {
            RefreshItems(null, EventArgs.Empty);
        }

        /// <summary>
        /// Shows only the side controls that belong to the active mode, sets hint text and focus,
        /// records currentMode and rebuilds the grid. The category branch sets no hint text because
        /// the hint label is hidden in that mode.
        /// </summary>
        void OnModeChanged(object sender, EventArgs e)
        {
            searchBox.Visible = searchRadio.Active;
            hintLabel.Visible = searchRadio.Active || thoughtNameRadio.Active || recentRadio.Active || randomRadio.Active;
            categoryList.Visible = categoryRadio.Active;
            shuffleButton.Visible = randomRadio.Active;

            if (searchRadio.Active)
            {
                hintLabel.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("7\u0013àäàñ³íÈÝ×î\u0094«´®\u0080\u0082¸\u0096ss|`\u007FWC^VL", ""), 0, false);
                searchBox.SetFocus();
                searchBox.____xxxx_x_xx__xxx____x_();
                currentMode = ThoughtIconPicker.PickerMode.Search;
            }

            if (thoughtNameRadio.Active)
            {
                hintLabel.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("ãÇÔÐ¬\u00ADÿ\u0091¼\u0089\u0083Ú¨vmv}lRdZH6;%4*\u000C\u0003\u001D\t", "\u0012/^\u0008N"), 0, false);
                scrollView.SetFocus();
                currentMode = ThoughtIconPicker.PickerMode.ThoughtName;
            }

            if (randomRadio.Active)
            {
                hintLabel.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("ÎøùóÉÊ\u009Aò¡¦¾ù\u008C\u0084\u0082\u0097\u0095o@~djWYPN('!%", ""), 0, false);
                shuffleButton.SetFocus();
                currentMode = ThoughtIconPicker.PickerMode.Random;
            }

            if (recentRadio.Active)
            {
                hintLabel.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("<\u0016çáûü\u008CàÓØÐë\u009E¶¹\u0084\u0086\u009B¿\u0093vxaoB\\FYS7", ""), 0, false);
                scrollView.SetFocus();
                currentMode = ThoughtIconPicker.PickerMode.Recent;
            }

            if (categoryRadio.Active)
            {
                categoryList.SetFocus();
                currentMode = ThoughtIconPicker.PickerMode.Category;
            }

            RefreshItems(null, EventArgs.Empty);
        }

        /// <summary>
        /// Fills the category list, then restores the saved search text, mode and category. The
        /// selection handler is attached after the list is filled, so selecting the saved or first
        /// category below triggers RefreshItems.
        /// </summary>
        void LoadState()
        {
            LoadLibrary();
            categoryList.SelectionChanged += RefreshItems;
            searchBox.___x__xxxx_x_x__x___ = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.___x_xx_xx____xx___xx__;
            ThoughtIconPicker.PickerMode savedMode;
            // A stored value that does not parse as a mode leaves the category mode chosen in
            // BuildUI.
            if (Enum.TryParse<ThoughtIconPicker.PickerMode>(_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx__xx__xx_xxxxx___xxxx, out savedMode))
            {
                switch (savedMode)
                {
                    case ThoughtIconPicker.PickerMode.Category:
                        categoryRadio.Active = true;
                        break;

                    case ThoughtIconPicker.PickerMode.Search:
                        searchRadio.Active = true;
                        break;

                    case ThoughtIconPicker.PickerMode.Recent:
                        recentRadio.Active = true;
                        break;

                    case ThoughtIconPicker.PickerMode.ThoughtName:
                        thoughtNameRadio.Active = true;
                        break;

                    case ThoughtIconPicker.PickerMode.Random:
                        randomRadio.Active = true;
                        break;
                }
            }

            // If the saved category is not in the list, the first category is selected; an empty
            // list selects nothing.
            string savedCategory = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._______x_x____xx________;

            if (categoryList.Items.Contains(savedCategory))
            {
                categoryList.SelectedItem = savedCategory;
            }
            else
            {
                if (categoryList.Items.Count > 0)
                {
                    categoryList.SelectRow(0);
                }
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + 7 * i) % 255, where seed is the sum of the first
        /// four key characters; applying it twice with the same key returns the input.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Reads the library location and builds the category list from subfolders that hold at
        /// least one image. While imageNames is empty, it also loads the name list and the keyword
        /// index from JSON files in the library root.
        /// </summary>
        void LoadLibrary()
        {
            libraryFolder = _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx.__x__x_xx_xxx_x___xxx_();
            // Without the folder nothing is loaded, and RefreshItems later returns early at the
            // same check.
            if (!Directory.Exists(libraryFolder))
            {
                Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                                         DecodeString("\u009A·\u0096\u009F\u009A\u0094e)ytqK\u000CUU-,*$gD", "¬zËä1v¬ãÜb") + libraryFolder
                                     ), 326);
                return;
            }
            var markerPath = Path.Combine(libraryFolder, markerFileName);
            // The marker's creation time sets a window from one minute before it to one minute
            // after it; IsImageFile uses that window to leave out files created inside it.
            if (File.Exists(markerPath))
            {
                var markerInfo = new FileInfo(markerPath);
                Log.__x_x_____xx_xx__x__xxx_(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                                          DecodeString("", "$\u0087ÛÛ\u0011") + markerPath +
                                          DecodeString("\u0083\u0094ì«¥¼÷¶\u008C\u0088\u0096Úrgw7xL@VIa+=3<\u0010\u000E\u0016Yïé®ûùÂØ\u0091Ì×£í§º\u008F\u008CÐ\u0083\u0097kh4zQ\tD_W6l53\r\rCV", "/X\u001D\t\u0082ºRß\u001F¸âp\"ê<¼") +
                                          string.Format("{0}", markerInfo.CreationTime) + DecodeString("+", "\"Wû\u008FÏ\u000BñÐ")
                                      ), 333);

                excludeFrom = markerInfo.CreationTime - TimeSpan.FromMinutes(1);
                excludeTo = excludeFrom + TimeSpan.FromMinutes(2);
            }
            var folders = (from o in Directory.EnumerateDirectories(libraryFolder)
                                       select o).ToList();
            // Sorting the full paths orders the categories by folder name, since they all share
            // the same parent.
            folders.Sort();
            foreach (var folder in folders)
            {
                // A folder with no file passing IsImageFile gets no category entry.
                if ((from file in Directory.EnumerateFiles(folder)
                     where IsImageFile(file)
                     select file).Any())
                {
                    string prefix = "";

                    string folderName = Path.GetFileName(folder);
                    categoryList.Items.Add(prefix + folderName);
                }
            }

            // Both collections are static, so a picker reads these files only while the name list
            // is still empty; a missing file is logged and leaves its collection unchanged.
            if (imageNames.Count == 0)
            {
                var namesPath = Path.Combine(libraryFolder, DecodeString("/\u001E\u001Dêâà´ËÛÀØ", "\u000F=+ø"));
                if (File.Exists(namesPath))
                {
                    imageNames =
                        JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(namesPath, System.Text.Encoding.UTF8));
                }
                else
                {
                    Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                                              DecodeString("", "") + namesPath
                                          ), 356);
                }

                var keywordsPath = Path.Combine(libraryFolder, DecodeString("", ""));

                if (File.Exists(keywordsPath))
                {
                    keywordIndex = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(keywordsPath, System.Text.Encoding.UTF8));
                }
                else
                {
                    Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                                              DecodeString("mN]FU--kx", "Ï0x§\u0087®\u00AD§") + keywordsPath
                                          ), 363);
                }
            }
        }
				
        /// <summary>
        /// Accepts two file suffixes, case-insensitively. A file with the second suffix is rejected
        /// when an exclusion window exists and its creation time falls strictly inside it.
        /// </summary>
        bool IsImageFile(string path)
        {
            if (path.EndsWith(DecodeString("3W]U", "õ\u000Cb¸\u009EÐ\u001B$»"), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (path.EndsWith(DecodeString("\u000FXAQ", "¬z·B\u0019Ú\u009FÈ"), StringComparison.OrdinalIgnoreCase))
            {
                if (excludeFrom != DateTime.MinValue)
                {
                    var fileInfo = new FileInfo(path);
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
        /// Builds the result set for the active mode into foundPaths and foundTitles, then replaces
        /// itemPaths, itemTitles and the thumbnail cache and scrolls back to the top.
        /// </summary>
        void RefreshItems(object sender, EventArgs e)
        {
            // libraryFolder is null until LoadLibrary runs, and Directory.Exists returns false for
            // null, so the early call from BuildUI stops here.
            if (!Directory.Exists(libraryFolder))
            {
                return;
            }

            var foundPaths = new List<string>();
            var foundTitles = new List<string>();
            if (categoryRadio.Active)
            {
                if (categoryList.SelectedItem == null)
                {
                    return;
                }

                var category = (string)categoryList.SelectedItem;
                category = category.Trim();

                var folders = new List<string> { Path.Combine(libraryFolder, category) };

                foreach (var folder in folders)
                {
                    foreach (var file in
                             from f in Directory.EnumerateFiles(folder)
                             where IsImageFile(f)
                             select f)
                    {
                        foundPaths.Add(file);
                    }
                }
            }
            else if (searchRadio.Active || thoughtNameRadio.Active)
            {
                // Search mode uses the typed text; thought-name mode builds the query from two
                // thought fields joined by a separator string.
                var query = "";

                if (searchRadio.Active)
                {
                    query = searchBox.___x__xxxx_x_x__x___;
                }
                else
                {
                    query = thought.____x______x___xx____x__ + DecodeString("¯", "â§S±\u0004lï") + thought.Label;
                }

                // Words are lower-cased and split on spaces only; empty pieces from repeated
                // spaces are dropped.
                var words = query.ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // First pass: exact keyword matches, with no MaxListCount limit.
                foreach (var word in words)
                {
                    foreach (var keyword in keywordIndex.Keys)
                    {
                        if (keyword == word)
                        {
                            AddKeywordMatches(keyword, foundPaths, foundTitles);
                        }
                    }
                }

                // Second pass, run only while fewer than MaxListCount titles are found: keywords
                // that begin with a query word, so the word "cat" also reaches "catalog". It stops
                // as soon as the cap is reached.
                if (foundTitles.Count < MaxListCount)
                {
                    foreach (var word in words)
                    {
                        foreach (var keyword in keywordIndex.Keys)
                        {
                            if (keyword.StartsWith(word))
                            {
                                AddKeywordMatches(keyword, foundPaths, foundTitles);
                            }
                            if (foundTitles.Count >= MaxListCount)
                            {
                                break;
                            }
                        }

                        if (foundTitles.Count >= MaxListCount)
                        {
                            break;
                        }
                    }
                }
                // Third pass: keywords that are prefixes of a query word, so the word "cats"
                // reaches the keyword "cat". AddImageAt skips titles already found, so no pass
                // repeats an item.
                if (foundTitles.Count < MaxListCount)
                {
                    foreach (var word in words)
                    {
                        foreach (var keyword in keywordIndex.Keys)
                        {
                            if (word.StartsWith(keyword))
                            {
                                AddKeywordMatches(keyword, foundPaths, foundTitles);
                            }
                            if (foundTitles.Count >= MaxListCount)
                            {
                                break;
                            }
                        }
                        if (foundTitles.Count >= MaxListCount)
                        {
                            break;
                        }
                    }
                }
            }
            else if (randomRadio.Active)
            {
                // Draws random indices until MaxListCount distinct titles are found or RecentLimit
                // draws are made. Repeats are skipped by title, so a small library can end below
                // the cap, and an empty name list makes no draw.
                var random = new Random();

                int i = 0;
                while (foundTitles.Count < MaxListCount && imageNames.Count > 0)
                {
                    int index = random.Next(imageNames.Count);
                    AddImageAt(index, foundPaths, foundTitles);
                    ++i;

                    if (i >= RecentLimit)
                    {
                        break;
                    }
                }
            }
            else if (recentRadio.Active)
            {
                // Missing files are removed from recentImages for good, so they are not saved back
                // on disposal.
                var missing = new List<string>();

                foreach (var path in recentImages)
                {
                    if (File.Exists(path))
                    {
                        foundPaths.Add(path);
                    }
                    else
                    {
                        missing.Add(path);
                    }
                }

                recentImages.RemoveAll(path =>
                {
                    return missing.Contains(path);
                });
            }

            itemPaths = foundPaths.ToArray();
            DisposeThumbnails();

            // The new cache starts as all nulls; OnDraw loads each thumbnail when it reaches that
            // cell.
            thumbnails = new Image[itemPaths.Length];
            // The category and recent branches collect only paths, so titles are derived from file
            // names here and both arrays end with equal length.
            if (foundTitles.Count == 0)
            {
                foreach (var path in itemPaths)
                {
                    foundTitles.Add(Path.GetFileNameWithoutExtension(path));
                }
            }

            itemTitles = foundTitles.ToArray();
            // Each new result set starts at the top of the grid.
            scrollView.ScrollToPoint(new Xwt.Point(0, 0));
            // UpdateCanvasHeight divides by columnCount, which is 0 until the scroll view has
            // reported its first visible rect.
            if (columnCount != 0)
            {
                UpdateCanvasHeight();
            }
            imageCanvas.QueueDraw();
        }

        /// <summary>
        /// Adds every image listed for the keyword, in stored order; callers pass only keys taken
        /// from the dictionary itself, so the lookup finds an entry.
        /// </summary>
        void AddKeywordMatches(string keyword, List<string> paths, List<string> titles)
        {
            foreach (var index in keywordIndex[keyword])
            {
                AddImageAt(index, paths, titles);
            }
        }

        /// <summary>
        /// Maps a name-list index to a file in the library root plus a fixed suffix. The title is
        /// the file name without extension and serves as the duplicate check; a missing file is
        /// logged instead of added.
        /// </summary>
        void AddImageAt(int index, List<string> paths, List<string> titles)
        {
            var path = Path.Combine(libraryFolder, imageNames[index] + DecodeString("", ""));
            if (File.Exists(path))
            {
                var title = Path.GetFileNameWithoutExtension(path);
                if (!titles.Contains(title))
                {
                    paths.Add(path);
                    titles.Add(title);
                }
            }
            else
            {
                Log.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                                           DecodeString("6ëúãþðÂ\u008CÀÎ®«¤ö´\u0087\u0084\u009CÙ`|/", "L\u0080µø\u001DU9X³}") + path
                                       ), 534);
            }

        }

        /// <summary>
        /// Makes the canvas tall enough for every row: 100 items in 6 columns give Ceiling(100 / 6)
        /// = 17 rows, and 17 * 46 = 782 pixels.
        /// </summary>
        void UpdateCanvasHeight()
        {
            rowCount = (int)Math.Ceiling((double)itemPaths.Length / columnCount);
            imageCanvas.MinHeight = rowCount * cellSize;
        }

        /// <summary>
        /// Loads at double size and caches the result; a slot freed by ReleaseDistantThumbnails is
        /// loaded again when its cell is drawn again.
        /// </summary>
        void EnsureThumbnail(int index)
        {
            if (thumbnails[index] == null)
            {
                thumbnails[index] = _x_x__x_xx_xx_xx__xx._xxxxxxx_x______xxxxxxxx.___x_xxx_x__x_____xx__x_(
                        itemPaths[index],
                        thumbnailSize * 2, thumbnailSize * 2);
            }
        }

        /// <summary>
        /// Keeps thumbnails within 150 indices of the centre and frees the rest; with centre 87 the
        /// kept range is indices 0 to 237.
        /// </summary>
        void ReleaseDistantThumbnails(int centerIndex)
        {
            if (thumbnails == null)
            {
                return;
            }

            for (int i = 0; i < itemPaths.Length; ++i)
            {
                if (i < centerIndex - 150 || i > centerIndex + 150)
                {
                    thumbnails[i]?.Dispose();
                    thumbnails[i] = null;
                }
            }
        }

        /// <summary>
        /// Files with one suffix are first rescaled to 200 by 200 and saved as a temporary JPEG,
        /// which is passed with the thought's Id to the icon service and then deleted; other files
        /// are passed as they are. The path then moves to the front of the recent list, which is
        /// trimmed to RecentLimit, and the picker disposes itself.
        /// </summary>
        void ApplyImage(string path)
        {
            if (path.EndsWith(DecodeString("À\u0086\u008Ac", "v\u0005»·R¤{"), System.StringComparison.OrdinalIgnoreCase))
            {
                var image = _x_x__x_xx_xx_xx__xx._xxxxxxx_x______xxxxxxxx.___x_xxx_x__x_____xx__x_(path, 200, 200);
                var name = Path.GetFileNameWithoutExtension(path);
				var tempPath = _x_x__x_xx_xx_xx__xx.__x___xxx______xxx__xxx_._x_x_x_x_x___xx_x____xx(name + DecodeString("\u008DÚßß", "ÂÙã#Æ"));
				image.Save(tempPath, ImageFileType.Jpeg);
                iconService.__xx_______x__x___xxx_xx(((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)thought).Id, tempPath);
                File.Delete(tempPath);
            }
            else
            {
                iconService.__xx_______x__x___xxx_xx(((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)thought).Id, path);
            }
            // Removing the path before inserting it keeps each path in the list only once.
            recentImages.RemoveAll(recent =>
            {
                return recent == path;
            });
            recentImages.Insert(0, path);
            if (recentImages.Count > RecentLimit)
            {
                recentImages.RemoveRange(RecentLimit, recentImages.Count - RecentLimit);
            }

            Dispose();
        }

        /// <summary>
        /// An index of -1, meaning no hovered cell, gives Rectangle.Zero. Other indices are
        /// row-major: index 13 with 6 columns is column 1, row 2.
        /// </summary>
        Xwt.Rectangle GetCellRect(int index)
        {
            if (index == -1)
            {
                return Xwt.Rectangle.Zero;
            }
            int column = index % columnCount;
            int row = index / columnCount;
            return GetCellRect(column, row);
        }

        Xwt.Rectangle GetCellRect(int column, int row)
        {
            // The x position includes the centring offset; rows start at y 0.
            int x = column * cellSize + gridOffsetX;
            int y = row * cellSize;
            return new Xwt.Rectangle(x, y, cellSize, cellSize);
        }

        /// <summary>
        /// Replaces any open tooltip with a new one that shows the item's title centred under its
        /// cell; an index of -1 only closes the current tooltip.
        /// </summary>
        void ShowTooltip(int index)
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
                double textWidth;
                using (var layout = new Xwt.Drawing.TextLayout(imageCanvas))
                {
                    layout.Text = itemTitles[index];
                    // The measured text width plus 10 pixels sizes the window, and the window and
                    // label widths below add another 10 pixels.
                    textWidth = layout.GetSize().Width + 10;
                }

                if (tooltipWindow == null)
                {
                    tooltipWindow = new __xxx_xxxxx__x___x______(
                        imageCanvas, textWidth, 22);
                    tooltipLabel = new _x_xx___xxx___xx__xx_x();
                    tooltipLabel.TextAlignment = Xwt.Alignment.Center;

                    tooltipLabel.WidthRequest = textWidth;
                    tooltipLabel.HeightRequest = 26;
                    tooltipLabel.VerticalPlacement = Xwt.WidgetPlacement.Center;

                    tooltipLabel.Font = imageCanvas.Font;
                    tooltipWindow.Content = tooltipLabel;
                }

                tooltipLabel.Text = itemTitles[index];
                tooltipWindow.Width = textWidth + 10;
                tooltipLabel.WidthRequest = textWidth + 10;

                var canvasRect = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.____xx__xxxxx___x_x_x_x(imageCanvas);
                var location = canvasRect.Location;

                var cellRect = GetCellRect(index);
                // Centres the tooltip horizontally on the cell and puts its top edge at the cell's
                // bottom, offset by the canvas position the helper returns.
                location.X += cellRect.X + (cellRect.Width / 2) - textWidth / 2;
                location.Y += cellRect.Y + cellRect.Height;
                tooltipWindow.Location = location;

                tooltipWindow.Show();
            }
        }

        private string[] itemTitles = new string[0];
        private string[] itemPaths = new string[0];
        private List<string> recentImages = new List<string>();
        /// <summary>
        /// Creation-time window taken from the marker file; MinValue means no marker was found and
        /// nothing is excluded.
        /// </summary>
        DateTime excludeFrom = DateTime.MinValue;
        DateTime excludeTo = DateTime.MinValue;

        /// <summary>
        /// Draws the grid for its owner and turns mouse positions into item indices, reading the
        /// owner's geometry, thumbnails and scroll view directly.
        /// </summary>
        class ImageCanvas : Xwt.Canvas
        {
            ThoughtIconPicker owner;
            /// <summary>
            /// Index of the cell under the pointer, or -1 when there is none.
            /// </summary>
            int hoverIndex = -1;

            public ImageCanvas(ThoughtIconPicker picker)
            {
                owner = picker;

                // A click on empty space or outside the grid gives -1 and is ignored.
                ButtonReleased += (sender, e) =>
                {
                    int i = HitTest(e.X, e.Y);
                    if (i != -1)
                    {
                        picker.ApplyImage(picker.itemPaths[i]);
                    }
                };
                // When the hovered cell changes, both the old and the new cell are redrawn so the
                // outline moves, and the tooltip follows.
                MouseMoved += (sender, e) =>
                {
                    int i = HitTest(e.X, e.Y);
                    if (i != hoverIndex)
                    {
                        QueueDraw(picker.GetCellRect(hoverIndex));
                        QueueDraw(picker.GetCellRect(i));
                        hoverIndex = i;
                        picker.ShowTooltip(hoverIndex);
                    }
                };
                // Leaving the canvas clears the hover, redraws everything and closes the tooltip.
                MouseExited += (sender, e) =>
                {
                    int i = -1;
                    if (i != hoverIndex)
                    {
                        hoverIndex = i;
                        QueueDraw();
                        picker.ShowTooltip(hoverIndex);
                    }
                };
            }

            /// <summary>
            /// Converts a point to a row-major index: with offset 12 and cell 46, the point (100,
            /// 100) gives column 1, row 2 and index 13. Points left of the grid, past the last
            /// column or past the last item give -1.
            /// </summary>
            int HitTest(double x, double y)
            {
                int i = (int)(x - owner.gridOffsetX)
                        / owner.cellSize;

                int j = (int)y / owner.cellSize;

                int result;
                if (x < owner.gridOffsetX
                    || i >= owner.columnCount)
                {
                    result = -1;
                }
                else
                {
                    result = j * owner.columnCount + i;
                }

                if (result >= owner.thumbnails.Length)
                {
                    return -1;
                }

                return result;
            }

            /// <summary>
            /// Paints only the cells inside the visible rect widened by half its height above and
            /// below, loading thumbnails as it goes, and outlines the hovered cell.
            /// </summary>
            protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
            {
                int cell = owner.cellSize;
                var visible = owner.scrollView.VisibleRect;
                var visibleHeight = visible.Height;
                // Example: Y 460 and height 400 become Y 260 and height 800; Y is clamped so it
                // never goes below 0.
                visible.Y = Math.Max(0, visible.Y - visibleHeight * 0.5);
                visible.Height = visibleHeight * 2;

                int firstRow;
                int lastRow;
                firstRow = (int)visible.Y / cell;
                // With those numbers firstRow is 5 and lastRow is 5 + 1060 / 46 = 28, raised to 29
                // because 1060 is not a multiple of 46; cells outside the area or past the last
                // item fail the test below.
                lastRow = firstRow + (int)(visible.Y + visible.Height) / cell;
                if ((int)(visible.Y + visible.Height) % cell != 0)
                {
                    lastRow++;
                }

                for (int i = firstRow; i <= lastRow; ++i)
                {
                    for (int j = 0; j < owner.columnCount; ++j)
                    {
                        int index = i * owner.columnCount + j;
                        var rect = owner.GetCellRect(j, i);
                        if (rect.IntersectsWith(visible)
                            && index < owner.thumbnails.Length)
                        {
                            owner.EnsureThumbnail(index);
                            // Drawn at half the stored size, matching the double-size load in
                            // EnsureThumbnail.
                            ctx.DrawImage(owner.thumbnails[
                                                                  index],
                                                              rect.X + owner.thumbnailPadding,
                                                              rect.Y + owner.thumbnailPadding,
                                                              owner.thumbnails[index].Width / 2,
                                                              owner.thumbnails[index].Height / 2, 1);

                            if (index == hoverIndex)
                            {
                                // Insetting by half a pixel and shrinking by one keeps the
                                // 0.5-wide outline inside the cell.
                                rect.X += 0.5;
                                rect.Y += 0.5;
                                rect.Width -= 1;
                                rect.Height -= 1;
                                ctx.RoundRectangle(rect, 5);
                                ctx.SetColor(__xxxxxxxxxxx_x___xx._xx_xxx_x_xx_xx__xx);
                                ctx.SetLineWidth(0.5);
                                ctx.Stroke();
                            }
                        }
                    }
                }

                // Recorded so the scroll handler can skip redraws while the view stays inside this
                // area.
                owner.lastDrawnRect = visible;
            }
        }
    }
}
