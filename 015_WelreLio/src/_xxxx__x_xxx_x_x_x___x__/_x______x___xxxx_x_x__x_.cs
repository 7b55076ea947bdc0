/*
 * A dialog that lets the user pick an icon image for a thought from an icon folder and shows the
 * candidates as a scrollable grid of thumbnails. Five radio buttons choose the source: one
 * collection subfolder, a keyword search, suggestions built from the thought's text, a random
 * draw, or a recently used list kept as JSON in settings. RefreshThumbnails fills the parallel
 * imagePaths and imageCaptions arrays, and the nested ThumbnailCanvas draws them in the cell grid
 * whose columnCount and leftOffset OnVisibleRectChanged works out. Images are loaded only when a
 * cell is drawn and released again once they are far from the viewport. A click calls SelectIcon,
 * which passes the image to brain, moves it to the front of the recent list and disposes the
 * dialog; Dispose then writes the view, search text and recent list back to settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._xx_x_____x___x;
using WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx;
using Ixlerio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>
    /// Browser for thumbnail images.
    /// </summary>
    public class _x______x___xxxx_x_x__x_ : __xx__xx_xxx_xx__xx___xx
    {

        /// <summary>
        /// Stops the prefix search passes and the random draw once this many captions have been
        /// collected; the exact-match pass does not check it, so a search can return more.
        /// </summary>
        private const int MaxSearchResults = 72;
        /// <summary>
        /// Serves two caps: the number of random draws per refresh, and the length of the
        /// recent-icons list that SelectIcon keeps.
        /// </summary>
        private const int MaxItems = 144;
        private const int WindowMargin = 5;
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("%\u0010\u001AÄÿõòÌ\u0087ôÒÍ®¸¼ªÏ¡\u008C\u0099\u0093AervNO", ""));
        /// <summary>
        /// Static, so it is shared by every instance of the dialog and read from a JSON file at
        /// most once while it stays non-empty; entries carry no extension, because AddIcon appends
        /// one, and keywordIndex values are positions in this list.
        /// </summary>
        private static System.Collections.Generic.List<string> iconFileNames = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Maps each keyword to positions in iconFileNames; search words are lowercased before they
        /// are compared with these keys.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> keywordIndex = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>();
        /// <summary>
        /// Width and height of one grid cell, set in BuildLayout as thumbnail plus padding on both
        /// sides: 40 + 3 * 2 = 46.
        /// </summary>
        private int cellSize;
        /// <summary>
        /// Horizontal gap before the first column, chosen so that the unused width is split evenly
        /// on both sides of the grid.
        /// </summary>
        private int leftOffset;
        /// <summary>
        /// Images are loaded at twice this size and drawn at half their pixel size, so one
        /// thumbnail fills 40 of the 46 pixels in its cell.
        /// </summary>
        private int thumbnailSize = 40;
        private int cellPadding = 3;
        private WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought;
        private WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain;
        private string[] imageCaptions = new string[0];
        private string[] imagePaths = new string[0];
        private ListBox collectionList;
        private _xxx___x__xx_xx_xxxxx_xx shuffleButton;
        private HBox mainBox;
        private ScrollView scrollView;
        /// <summary>
        /// Together with excludeUntil this sets a window from one minute before to one minute after
        /// the master index file's creation time; MinValue means no window, and IsImageFile then
        /// keeps every file.
        /// </summary>
        private System.DateTime excludeFrom = System.DateTime.MinValue;
        private System.DateTime excludeUntil = System.DateTime.MinValue;
        private static readonly string MasterIndexFileName = Decode("", "2ûîG\\{LAþÙ");
        private ThumbnailCanvas thumbnailCanvas;
        /// <summary>
        /// Most recent first, with no duplicates; it is loaded from settings in the constructor and
        /// saved back in Dispose.
        /// </summary>
        private System.Collections.Generic.List<string> recentIcons = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Parallel to imagePaths; a null entry means that thumbnail is not loaded, either not yet
        /// or no longer.
        /// </summary>
        private Image[] images;
        private RadioButtonGroup viewGroup;
        private ____x_x__x____xxxxxx_x__ collectionsRadio;
        private ____x_x__x____xxxxxx_x__ searchRadio;
        private ____x_x__x____xxxxxx_x__ suggestionsRadio;
        private ____x_x__x____xxxxxx_x__ randomRadio;
        private ____x_x__x____xxxxxx_x__ recentRadio;
        private ViewStyle viewMode;
        private __xxx__xxx____x____x__x_ searchBox;
        private ______x_x_xxx______x__x hintLabel;
        private string iconFolder;
        /// <summary>
        /// Zero until the first visible-rectangle update, so any code that divides by it must wait
        /// for that update.
        /// </summary>
        private int columnCount;
        private int rowCount;
        /// <summary>
        /// The expanded area covered by the last draw; OnVisibleRectChanged compares it with the
        /// new viewport to decide whether a redraw is needed.
        /// </summary>
        private Rectangle lastDrawnRect;
        private _x_____xxxx_xxxx______xx captionPopup;
        private ______x_x_xxx______x__x captionLabel;

        /// <summary>
        /// Creates an instance of this dialog.
        /// </summary>
        /// <param name="root">Root UI control.</param>
        /// <param name="brain">Brain that receives the chosen icon.</param>
        /// <param name="thought">Thought the icon is chosen for.</param>
        public _x______x___xxxx_x_x__x_(Widget root, WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought) : base(root)
        {
            this.thought = thought;
            this.brain = brain;

            // The recent list has to be read before BuildLayout, because the recent radio button
            // is enabled only when the list has entries.
            if (_x_xx__xx__x_xxx___x_xx_.Settings._xxxx__xx_xx_x_x__x_x___.Length > 0)
            {
                recentIcons = JsonConvert.DeserializeObject<List<string>>(_x_xx__xx__x_xxx___x_xx_.Settings._xxxx__xx_xx_x_x__x_x___);
            }

            // BuildLayout's first refresh does nothing useful, because iconFolder is still null
            // and Directory.Exists returns false for it; LoadSettings then fills the collection
            // list and restores the saved view.
            BuildLayout();
            LoadSettings();

            // The collection list's selection is saved from the Disposed event, so LoadSettings
            // can select the same folder again next time.
            this.Disposed += new System.EventHandler(OnDisposed);
        }

        /// <summary>
        /// The settings are written before the base dispose runs, while searchBox and viewMode
        /// still hold the session's values; thumbnails and the caption popup are released
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _x_xx__xx__x_xxx___x_xx_.Settings._xxxx__xx_xx_x_x__x_x___ = JsonConvert.SerializeObject(recentIcons);
            _x_xx__xx__x_xxx___x_xx_.Settings._xx__x_x_x_xx_xx_xxx__x = viewMode.ToString();
            _x_xx__xx__x_xxx___x_xx_.Settings._xx_xxxx____xx__xx_xx__x = searchBox.___xx_____xxxxxxx_xx_xx;

            base.Dispose(disposing);

            DisposeImages();
        }

        /// <summary>
        /// Called before every refresh and on dispose, so the images of the previous grid are freed
        /// before a new empty array takes their place.
        /// </summary>
        private void DisposeImages()
        {
            if (images == null)
            {
                return;
            }

            foreach (Image image in images)
            {
                image?.Dispose();
            }
            images = null;

            if (captionPopup != null)
            {
                captionPopup.Dispose();
                captionLabel.Dispose();

                captionPopup = null;
                captionLabel = null;
            }
        }

        private void OnDisposed(object sender, System.EventArgs e)
        {
            string selected = (string)collectionList.SelectedItem;
            _x_xx__xx__x_xxx___x_xx_.Settings.__x___xxx__xx_x__x____x = selected;
        }

        /// <summary>
        /// The window is sized per platform; a left sidebar holds the mode radios, search box,
        /// shuffle button, hint label and collection list, and the right side holds a scroll view
        /// around the thumbnail canvas.
        /// </summary>
        private void BuildLayout()
        {
            this.Height = (____x__xxxxxxx__xxxx_.IsWindows ? 424 : 432) + 20;
            this.Width = (____x__xxxxxxx__xxxx_.IsWindows ? 590 : 570) + 20;

            cellSize = thumbnailSize + cellPadding * 2;

            Canvas canvas = new Canvas();
            this.Content = canvas;

            mainBox = new HBox()
            {
                Spacing = 0
            };

            // The whole layout is inset by WindowMargin on every side of the window.
            canvas.AddChild(mainBox, new Rectangle(WindowMargin, WindowMargin, this.Width - WindowMargin * 2, this.Height - WindowMargin * 2));

            _x_xx__xx__x_xxx___x_xx_.Platform.____x_xxxxx_xxx_xxxxxx_x(canvas, true);

            VBox sideBar = new VBox()
            {
                WidthRequest = 180,
                Margin = WindowMargin
            };

            mainBox.PackStart(sideBar);

            viewGroup = new RadioButtonGroup();

            collectionsRadio = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode("\u0005!.:2\u0003E;\u001Aïé\u00A0×îÌÝÂÝ", "^4Åè6Ï³Q/\u0085"), 0, false))
            {
                Group = viewGroup
            };

            searchRadio = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode("x*+=78H$\u0017\u0014ì§Ãòÿ×ÏÛ", ".§øm§Æ"), 0, false))
            {
                Group = viewGroup
            };

            suggestionsRadio = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode("", "ewf6\u0098~ºÈ¢\u0013«ì;("), 0, false))
            {
                Group = viewGroup
            };

            randomRadio = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode("", "\u000C[\u0090\u0099ùW"), 0, false))
            {
                Group = viewGroup
            };

            recentRadio = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode("¡\u0085\u0092\u0096mn>^}JB\u001Dh$+*8)", ""), 0, false))
            {
                // Without any recent icons the recent view cannot be chosen.
                Group = viewGroup,
                Sensitive = recentIcons.Count > 0
            };

            sideBar.PackStart(collectionsRadio);
            sideBar.PackStart(searchRadio);
            sideBar.PackStart(suggestionsRadio);
            sideBar.PackStart(randomRadio);
            sideBar.PackStart(recentRadio);

            searchBox = new __xxx__xxx____x____x__x_(______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.Colour, true, false, true);
            searchBox.__x__xx_x_xxx_x____xxx_ = __xx__x___x__x__x_x____x.GetText(Decode("ãÇÔÐ¬\u00ADÿ\u0091¼\u0089\u0083Ú¨fkc{w", "E!¡\u009F!i=3Ï"), 0, false);
            // Each change of the search text rebuilds the grid.
            searchBox._x_xx__xx_____xx_x___x__ += new System.EventHandler<______x__xx___xxx______._xx__________x__x__xxxx>(RefreshThumbnails);

            sideBar.PackStart(searchBox);

            // The shuffle button just runs another refresh, and in random mode every refresh draws
            // a new set.
            shuffleButton = new _xxx___x__xx_xx_xxxxx_xx(__xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false));
            shuffleButton.Clicked += new System.EventHandler(OnShuffleClicked);

            sideBar.PackStart(shuffleButton);

            hintLabel = new ______x_x_xxx______x__x()
            {
                Wrap = WrapMode.Word
            };

            sideBar.PackStart(hintLabel);

            collectionList = new _xx__xxxx_xx_x_________()
            {
                ExpandVertical = true,
                HeightRequest = ____x__xxxxxxx__xxxx_.IsWindows ? 315 : 315
            };

            sideBar.PackStart(collectionList);

            scrollView = new _x__x__xxx__xx__x___xx_x()
            {
                BackgroundColor = _x_xx__xx__x_xxx___x_xx_.IsDarkTheme ? new Color(0.25, 0.25, 0.25) : new Color(0.75, 0.75, 0.75),
                Margin = 1,
                MarginLeft = 0,
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Automatic
            };

            // Scrolling and resizing both go through this handler, which recomputes the column
            // layout and frees images far from view.
            scrollView.VisibleRectChanged += new System.EventHandler(OnVisibleRectChanged);

            thumbnailCanvas = new ThumbnailCanvas(this);
            scrollView.Content = thumbnailCanvas;

            mainBox.PackStart(scrollView, true);

            // The handler is attached before the collections radio is activated, and it is also
            // called directly, so control visibility is right from the start.
            viewGroup.ActiveRadioButtonChanged += new System.EventHandler(OnViewChanged);
            collectionsRadio.Active = true;
            OnViewChanged(null, System.EventArgs.Empty);
        }

        private void OnShuffleClicked(object sender, System.EventArgs e)
        {
            RefreshThumbnails(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Shows only the controls that belong to the active mode, then sets the hint text, the
        /// focus and viewMode (which Dispose saves) for that mode, and finally rebuilds the grid.
        /// </summary>
        private void OnViewChanged(object sender, System.EventArgs e)
        {
            searchBox.Visible = searchRadio.Active;
            hintLabel.Visible = searchRadio.Active || suggestionsRadio.Active || recentRadio.Active || randomRadio.Active;
            collectionList.Visible = collectionsRadio.Active;
            shuffleButton.Visible = randomRadio.Active;
            if (searchRadio.Active)
            {
                hintLabel.Text = __xx__x___x__x__x_x____x.GetText(Decode("", "mCðA8²®îÖ"), 0, false);
                searchBox.SetFocus();
                searchBox._x_xx__xxxx_xxx___xx__();
                viewMode = ViewStyle._x_x_x____x_x___xxxxxxxx;
            }
            if (suggestionsRadio.Active)
            {
                hintLabel.Text = __xx__x___x__x__x_x____x.GetText(Decode("eANZR#e\u001B:\u000F\t@&\täíôëëïÃÇÏ°¼³£·\u008A\u0082\u0080", "ôãB\u0006KÝ7"), 0, false);
                scrollView.SetFocus();
                viewMode = ViewStyle.___x__x__xx_xxxxx__xx___;
            }
            if (randomRadio.Active)
            {
                hintLabel.Text = __xx__x___x__x__x_x____x.GetText(Decode("ÎøùóÉÊ\u009Aò¡¦¾ù\u008C\u0084\u0082\u0097\u0095o@~djWYPN('!%", ""), 0, false);
                shuffleButton.SetFocus();
                viewMode = ViewStyle.__x_x_x____xx_x__xx_____;
            }
            if (recentRadio.Active)
            {
                hintLabel.Text = __xx__x___x__x__x_x____x.GetText(Decode("qU\"&>?q/\u000E\u001B\u0015¬ÛõôûËØúÔ²¼½£¾\u0090\u0082\u009D\u0097r", "]me\u0005ýÖ¨Û·2#"), 0, false);
                scrollView.SetFocus();
                viewMode = ViewStyle._xxx_xx___x___x__x_xx_x_;
            }
            if (collectionsRadio.Active)
            {
                collectionList.SetFocus();
                viewMode = ViewStyle.____xxxxxxxxx__xxxxx_xx_;
            }

            RefreshThumbnails(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Collections are loaded before the saved folder is looked up, and the SelectionChanged
        /// handler is attached before that folder is selected, so the selection made here reaches
        /// RefreshThumbnails.
        /// </summary>
        private void LoadSettings()
        {
            LoadCollections();

            collectionList.SelectionChanged += new System.EventHandler(RefreshThumbnails);

            searchBox.___xx_____xxxxxxx_xx_xx = _x_xx__xx__x_xxx___x_xx_.Settings._xx_xxxx____xx__xx_xx__x;

            ViewStyle viewStyle;
            // An unreadable or empty saved value leaves the mode chosen during BuildLayout, which
            // is collections.
            if (Enum.TryParse<ViewStyle>(_x_xx__xx__x_xxx___x_xx_.Settings._xx__x_x_x_xx_xx_xxx__x, out viewStyle))
            {
                switch (viewStyle)
                {
                    case ViewStyle.____xxxxxxxxx__xxxxx_xx_:
                        collectionsRadio.Active = true;
                        break;
                    case ViewStyle._x_x_x____x_x___xxxxxxxx:
                        searchRadio.Active = true;
                        break;
                    case ViewStyle._xxx_xx___x___x__x_xx_x_:
                        recentRadio.Active = true;
                        break;
                    case ViewStyle.___x__x__xx_xxxxx__xx___:
                        suggestionsRadio.Active = true;
                        break;
                    case ViewStyle.__x_x_x____xx_x__xx_____:
                        randomRadio.Active = true;
                        break;
                    default:
                        break;
                }
            }

            // If the saved folder is gone, the first folder is selected instead; with no folders
            // at all nothing is selected, and collection mode then shows an empty grid.
            string folderToSelect = _x_xx__xx__x_xxx___x_xx_.Settings.__x___xxx__xx_x__x____x;
            if (collectionList.Items.Contains(folderToSelect))
            {
                collectionList.SelectedItem = folderToSelect;
            }
            else if (collectionList.Items.Count > 0)
            {
                collectionList.SelectRow(0);
            }
        }

        /// <summary>
        /// Finds the icon folder, sets the exclusion window, lists the subfolders that hold images,
        /// and, when the static list is empty, reads the icon-name list and keyword index from JSON
        /// files in the folder.
        /// </summary>
        private void LoadCollections()
        {
            iconFolder = _x_xx__xx__x_xxx___x_xx_._x____xxx_x__xxxxxx___._x____x_x___x___xx_x____();
            // With no icon folder the collection list stays empty, and every later refresh returns
            // at its own folder check.
            if (!Directory.Exists(iconFolder))
            {
                Log.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("#\u001C\u000Fðãÿÿ¿ÏÎÛÕâ¯¿»º\u0080\u009EÉÚ", "E\u0080ÏØ¼7Þ¦n") + iconFolder));
                return;
            }

            string masterIndexFilePath = Path.Combine(iconFolder, MasterIndexFileName);
            if (File.Exists(masterIndexFilePath))
            {
                FileInfo masterIndexFile = new FileInfo(masterIndexFilePath);
                Log._____x_x___x_xxxxx_x_x_x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "") + masterIndexFilePath + Decode("", "") + string.Format("{0}", masterIndexFile.CreationTime) + Decode("I", "ÚãµòAo\u0006CÊN")));
                // Example: an index file created at time T gives excludeFrom = T − 1 min and
                // excludeUntil = T + 1 min; IsImageFile compares strictly, so a file created at
                // exactly T + 1 min is still kept.
                excludeFrom = masterIndexFile.CreationTime - TimeSpan.FromMinutes(1.0);
                excludeUntil = excludeFrom + TimeSpan.FromMinutes(2.0);
            }

            List<string> collectionFolderList = Directory.EnumerateDirectories(iconFolder).ToList();
            // The list is sorted so that the collection names appear in alphabetical order.
            collectionFolderList.Sort();
            foreach (string collectionFolder in collectionFolderList)
            {
                // A subfolder is listed only if IsImageFile accepts at least one file in it, so
                // folders whose only images fall inside the exclusion window are hidden.
                if (Directory.EnumerateFiles(collectionFolder).Where((string file) => { return IsImageFile(file); }).Any())
                {
                    string collectionId = "";
                    string name = Path.GetFileName(collectionFolder);
                    collectionList.Items.Add(collectionId + name);
                }
            }

            // Both files are read only while the static name list is empty, so a missing name file
            // causes both to be read again on the next opening.
            if (iconFileNames.Count == 0)
            {
                string collectionListFilePath = Path.Combine(iconFolder, Decode("", "\u001D¤ö¡"));
                if (File.Exists(collectionListFilePath))
                {
                    iconFileNames = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(collectionListFilePath, System.Text.Encoding.UTF8));
                }
                else
                {
                    Log.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "\u000C\u0010æí³¯¢\u0001") + collectionListFilePath));
                }

                string collectionTypesListFilePath = Path.Combine(iconFolder, Decode("vDVY6b9)\u000E\u0006", ""));
                if (File.Exists(collectionTypesListFilePath))
                {
                    keywordIndex = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(collectionTypesListFilePath, System.Text.Encoding.UTF8));
                }
                else
                {
                    Log.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("WH[\\_S#qr", "2V¦ê¨i\u0084\u009AÆ\u001B") + collectionTypesListFilePath));
                }
            }
        }

        /// <summary>
        /// Files are matched by two extensions, ignoring case; only the second extension is subject
        /// to the exclusion window around the master index file's creation time.
        /// </summary>
        private bool IsImageFile(string filePath)
        {
            if (filePath.EndsWith(Decode("", ""), System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (filePath.EndsWith(Decode("ê»¼¾", ""), System.StringComparison.OrdinalIgnoreCase))
            {
                if (excludeFrom != System.DateTime.MinValue)
                {
                    FileInfo file = new FileInfo(filePath);
                    if (file.CreationTime > excludeFrom && file.CreationTime < excludeUntil)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Collects candidate paths, and in keyword and random modes also captions, for the active
        /// mode, then resets the image cache, fills in captions where none were collected, scrolls
        /// to the top and asks for a redraw.
        /// </summary>
        private void RefreshThumbnails(object sender, System.EventArgs e)
        {
            if (!Directory.Exists(iconFolder))
            {
                return;
            }

            List<string> paths = new List<string>();
            List<string> captions = new List<string>();

            if (collectionsRadio.Active)
            {
                if (collectionList.SelectedItem == null)
                {
                    return;
                }

                // The selected name is trimmed and joined to the icon folder, and only files
                // directly inside that folder are scanned.
                string collection = ((string)collectionList.SelectedItem).Trim();

                string[] sourceFolders = new string[] { Path.Combine(iconFolder, collection) };
                foreach (string sourceFolder in sourceFolders)
                {
                    foreach (string filePath in Directory.EnumerateFiles(sourceFolder).Where((string file) => { return IsImageFile(file); }))
                    {
                        paths.Add(filePath);
                    }
                }
            }
            else if (searchRadio.Active || suggestionsRadio.Active)
            {
                string filterValue = "";
                if (searchRadio.Active)
                {
                    filterValue = searchBox.___xx_____xxxxxxx_xx_xx;
                }
                else
                {
                    // Suggestion mode searches with two text fields of the thought joined by a
                    // separator string, and from here on uses the same matching as a typed search.
                    filterValue = thought._xx__xxxxxx__x______xx + Decode("\u0099", "v\u0005f×©»") + thought.Label;
                }

                // Words are split on spaces only, with empty entries dropped and everything
                // lowercased; an empty filter gives no words, so no matches.
                string[] filterWords = filterValue.ToLowerInvariant().Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                // Pass one takes keywords that equal a word; AddIcon skips captions that are
                // already present, so matches the later passes find again add nothing.
                foreach (string filterWord in filterWords)
                {
                    foreach (string filterKeyword in keywordIndex.Keys)
                    {
                        if (filterKeyword == filterWord)
                        {
                            AddKeywordMatches(filterKeyword, paths, captions);
                        }
                    }
                }

                // Pass two adds keywords that begin with a word: the word "car" would pull in
                // "cars" and "cargo".
                if (captions.Count < MaxSearchResults)
                {
                    foreach (string filterWord in filterWords)
                    {
                        foreach (string filterKeyword in keywordIndex.Keys)
                        {
                            if (filterKeyword.StartsWith(filterWord))
                            {
                                AddKeywordMatches(filterKeyword, paths, captions);
                            }
                            if (captions.Count >= MaxSearchResults)
                            {
                                break;
                            }
                        }
                        if (captions.Count >= MaxSearchResults)
                        {
                            break;
                        }
                    }
                }

                // Pass three adds keywords that a word begins with: the word "cars" would pull in
                // "car" and "ca".
                if (captions.Count < MaxSearchResults)
                {
                    foreach (string filterWord in filterWords)
                    {
                        foreach (string filterKeyword in keywordIndex.Keys)
                        {
                            if (filterWord.StartsWith(filterKeyword))
                            {
                                AddKeywordMatches(filterKeyword, paths, captions);
                            }
                            if (captions.Count >= MaxSearchResults)
                            {
                                break;
                            }
                        }
                        if (captions.Count >= MaxSearchResults)
                        {
                            break;
                        }
                    }
                }
            }
            else if (randomRadio.Active)
            {
                Random r = new Random();
                // Up to 144 draws with repetition; because AddIcon drops duplicate captions and
                // missing files, the result can have fewer than 72 icons.
                for (int i = 0; captions.Count < MaxSearchResults && i < MaxItems && iconFileNames.Count > 0; i++)
                {
                    int index = r.Next(iconFileNames.Count);
                    AddIcon(index, paths, captions);
                }
            }
            else if (recentRadio.Active)
            {
                // Recent paths that still exist are shown in their saved order; missing ones are
                // removed from recentIcons, and that removal is saved when the dialog closes.
                List<string> unmatchedPaths = new List<string>();
                foreach (string path in recentIcons)
                {
                    if (System.IO.File.Exists(path))
                    {
                        paths.Add(path);
                    }
                    else
                    {
                        unmatchedPaths.Add(path);
                    }
                }

                recentIcons.RemoveAll((string path) => { return unmatchedPaths.Contains(path); });
            }

            // imagePaths is replaced before DisposeImages runs, and the new images array matches
            // its length, so every index in one array is valid in the other.
            imagePaths = paths.ToArray();

            DisposeImages();

            images = new Image[imagePaths.Length];

            // Collection and recent modes collect no captions, so each caption becomes the file
            // name without extension; this keeps imageCaptions parallel to imagePaths.
            if (captions.Count == 0)
            {
                foreach (string path in imagePaths)
                {
                    captions.Add(Path.GetFileNameWithoutExtension(path));
                }
            }

            imageCaptions = captions.ToArray();

            scrollView.ScrollToPoint(new Point(0, 0));

            // Skips the row calculation until OnVisibleRectChanged has set a nonzero column count,
            // because the calculation divides by it.
            if (columnCount != 0)
            {
                UpdateCanvasHeight();
            }

            thumbnailCanvas.QueueDraw();
        }

        /// <summary>
        /// The keyword always comes from the index's own key set, so the dictionary lookup finds
        /// it.
        /// </summary>
        private void AddKeywordMatches(string keyword, System.Collections.Generic.List<string> paths, System.Collections.Generic.List<string> captions)
        {
            foreach (int collectionIndex in keywordIndex[keyword])
            {
                AddIcon(collectionIndex, paths, captions);
            }
        }

        /// <summary>
        /// The file path is the icon folder plus the stored name plus an extension; a missing file
        /// is only logged, and a caption already in the list is skipped, so icons with the same
        /// file name count once.
        /// </summary>
        private void AddIcon(int iconIndex, System.Collections.Generic.List<string> paths, System.Collections.Generic.List<string> captions)
        {
            string imagePath = Path.Combine(iconFolder, iconFileNames[iconIndex] + Decode("\u0090¶º´", "mo'º<\u009C\u008Eïø¾à\u009BÔ"));
            if (File.Exists(imagePath))
            {
                string caption = Path.GetFileNameWithoutExtension(imagePath);
                if (!captions.Contains(caption))
                {
                    paths.Add(imagePath);
                    captions.Add(caption);
                }
            }
            else
            {
                Log.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "(Ö/öÛa3Qøv") + imagePath));
            }
        }

        /// <summary>
        /// Example: 100 images in 8 columns give Ceiling(12.5) = 13 rows, and the canvas height
        /// becomes 13 * 46 = 598.
        /// </summary>
        private void UpdateCanvasHeight()
        {
            rowCount = (int)System.Math.Ceiling((double)imagePaths.Length / (double)columnCount);
            thumbnailCanvas.MinHeight = rowCount * cellSize;
        }

        /// <summary>
        /// Loads at 80 by 80 pixels (twice the thumbnail size), and only when the slot is empty, so
        /// drawing a cell again reuses the loaded image.
        /// </summary>
        private void LoadImage(int index)
        {
            if (images[index] == null)
            {
                // Load image
                images[index] = _x_xx__xx__x_xxx___x_xx_.Images._xxxx_xxx__xxx_xx__x__x_(imagePaths[index], thumbnailSize * 2, thumbnailSize * 2);
            }
        }

        /// <summary>
        /// Frees every loaded image more than 150 positions from the index at the centre of the
        /// viewport; for example, with visibleIndex 400 only indices 250 to 550 are kept.
        /// </summary>
        private void ReleaseDistantImages(int visibleIndex)
        {
            if (images == null)
            {
                return;
            }

            for (int i = 0; i < imagePaths.Length; i++)
            {
                if (i < visibleIndex - 150 || i > visibleIndex + 150)
                {
                    images[i]?.Dispose();
                    images[i] = null;
                }
            }
        }

        /// <summary>
        /// Files with one extension are loaded at 200 by 200, saved as a temporary JPEG, passed to
        /// brain with the thought's Id, and the temporary file is deleted afterwards; other files
        /// are passed by their own path.
        /// </summary>
        private void SelectIcon(string imagePath)
        {
            if (imagePath.EndsWith(Decode("})\u0017\u000F", ""), System.StringComparison.OrdinalIgnoreCase))
            {
                Image img = _x_xx__xx__x_xxx___x_xx_.Images._xxxx_xxx__xxx_xx__x__x_(imagePath, 200, 200);
                string name = Path.GetFileNameWithoutExtension(imagePath);
                string path = _x_xx__xx__x_xxx___x_xx_._x_x_x__x_x__x_____xx_xx._xxx__xxxx_xxx_xx_x_(name + Decode("\u0095²§·", "\u008CæûL\u000C\u0099òÙßï"));
                img.Save(path, ImageFileType.Jpeg);
                brain._xx_x_xxxx_xx__xx_x___xx(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id, path);
                File.Delete(path);
            }
            else
            {
                brain._xx_x_xxxx_xx__xx_x___xx(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id, imagePath);
            }

            // The chosen path moves to the front of the recent list, and the list is then cut back
            // to 144 entries.
            recentIcons.RemoveAll((string path) => { return path == imagePath; });
            recentIcons.Insert(0, imagePath);
            if (recentIcons.Count > MaxItems)
            {
                recentIcons.RemoveRange(MaxItems, recentIcons.Count - MaxItems);
            }

            // Disposing the dialog writes the updated recent list to settings in Dispose.
            this.Dispose();
        }

        /// <summary>
        /// The index −1 means "no cell" and gives an empty rectangle, so the hover code can ask for
        /// a redraw of no cell without a special case.
        /// </summary>
        private Rectangle GetCellBounds(int index)
        {
            if (index == -1)
            {
                return Rectangle.Zero;
            }

            // Example: with 8 columns, index 10 is in column 2, row 1, so its cell starts at x =
            // leftOffset + 92, y = 46.
            int x = index % columnCount;
            int y = index / columnCount;

            return GetCellBounds(x, y);
        }

        private Rectangle GetCellBounds(int column, int row)
        {
            int x = leftOffset + column * cellSize;
            int y = row * cellSize;

            return new Rectangle(x, y, cellSize, cellSize);
        }

        /// <summary>
        /// Always closes the current caption popup; for a valid index it builds a new one, as wide
        /// as the measured caption plus padding, centred just below the hovered cell in screen
        /// coordinates.
        /// </summary>
        private void ShowCaption(int index)
        {
            if (captionPopup != null)
            {
                captionPopup.Dispose();
                captionLabel.Dispose();

                captionPopup = null;
                captionLabel = null;
            }

            if (index != -1)
            {
                double labelWidth;
                using (TextLayout layout = new TextLayout(thumbnailCanvas))
                {
                    layout.Text = imageCaptions[index];
                    // The text is measured with the canvas's font context, and 10 pixels are added
                    // so the caption does not touch the popup edge; the popup and label get
                    // another 10 below.
                    labelWidth = layout.GetSize().Width + 10;
                }

                if (captionPopup == null)
                {
                    captionPopup = new _x_____xxxx_xxxx______xx(thumbnailCanvas, labelWidth, 22);
                    captionLabel = new ______x_x_xxx______x__x()
                    {
                        TextAlignment = Xwt.Alignment.Center,
                        WidthRequest = labelWidth,
                        HeightRequest = 26,
                        VerticalPlacement = WidgetPlacement.Center,
                        Font = thumbnailCanvas.Font
                    };
                    captionPopup.Content = captionLabel;
                }

                captionLabel.Text = imageCaptions[index];
                captionPopup.Width = labelWidth + 10;
                captionLabel.WidthRequest = labelWidth + 10;

                var desktopBounds = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(thumbnailCanvas);
                var p = desktopBounds.Location;

                var point = GetCellBounds(index);
                // The cell's canvas position is added to the canvas's desktop location, which
                // centres the popup horizontally on the cell and places its top at the cell's
                // bottom edge.
                p.X += point.X + point.Width / 2 - labelWidth / 2;
                p.Y += point.Y + point.Height;
                captionPopup.Location = p;
                captionPopup.Show();
            }
        }

        /// <summary>
        /// Adds the first four key characters into one seed, then XORs character i of the input
        /// with (seed + 7 * i) modulo 255; other key characters are ignored.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (num + i * 7) % 255);
            }
            return new string(chars);
        }

        public override bool ___xxxx_xxxxx___xxx__x_x
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Works out how many whole 46-pixel cells fit across the viewport and centres them,
        /// resizes the canvas when the column count changes, frees distant images and redraws only
        /// when the view leaves the area drawn last.
        /// </summary>
        private void OnVisibleRectChanged(object sender, System.EventArgs e)
        {
            var vr = scrollView.VisibleRect;
            if (vr.Height == 0)
            {
                // A zero-height rectangle is ignored, so columnCount is not set from a viewport
                // that has not been laid out yet.
                return;
            }

            int v = columnCount;
            // Example: a width of 380 fits 8 cells (368 pixels), which leaves 12 pixels and gives
            // leftOffset = 6.
            columnCount = (int)(vr.Width / cellSize);
            leftOffset = ((int)vr.Width - columnCount * cellSize) / 2;

            if (v != columnCount)
            {
                UpdateCanvasHeight(); // recompute height
            }

            var visibleIndex = (int)((vr.Top + vr.Height / 2) / cellSize) * columnCount + columnCount / 2; // middle row, middle column
            ReleaseDistantImages(visibleIndex);

            // A width change always redraws, because the columns move; a vertical scroll redraws
            // only once the viewport leaves the expanded area that was drawn last.
            if (lastDrawnRect.Width != vr.Width || !lastDrawnRect.Contains(vr))
            {
                thumbnailCanvas.QueueDraw();
            }
        }

        /// <summary>
        /// The drawing surface for the grid: it draws only the cells near the viewport, marks the
        /// cell under the mouse, and on a button release passes the hit cell to SelectIcon.
        /// </summary>
        private class ThumbnailCanvas : Canvas
        {
            private _x______x___xxxx_x_x__x_ owner;
            /// <summary>
            /// Index of the cell under the mouse, or −1 for none; it matches the "no cell" value
            /// that GetCellBounds and ShowCaption use.
            /// </summary>
            private int hoverIndex = -1;

            public ThumbnailCanvas(_x______x___xxxx_x_x__x_ owner)
            {
                this.owner = owner;

                ButtonReleased += (sender, e) =>
                {
                    int index = HitTest(e.X, e.Y);
                    if (index != -1)
                    {
                        owner.SelectIcon(owner.imagePaths[index]);
                    }
                };

                MouseMoved += (sender, e) =>
                {
                    int index = HitTest(e.X, e.Y);
                    if (index != hoverIndex)
                    {
                        // Only the previously hovered cell and the new one are redrawn, which
                        // moves the border without repainting the whole grid.
                        QueueDraw(owner.GetCellBounds(hoverIndex));
                        QueueDraw(owner.GetCellBounds(index));
                        hoverIndex = index;

                        owner.ShowCaption(hoverIndex);
                    }
                };

                // When the mouse leaves the canvas, hover is cleared, the whole canvas redraws and
                // the caption popup closes.
                MouseExited += (sender, e) =>
                {
                    int index = -1;
                    if (index != hoverIndex)
                    {
                        hoverIndex = index;
                        QueueDraw();

                        owner.ShowCaption(hoverIndex);
                    }
                };
            }

            /// <summary>
            /// Turns a point into a cell index; example: with leftOffset 6, the point (100, 60) is
            /// in column 2, row 1, which is index 10 with 8 columns.
            /// </summary>
            private int HitTest(double pointX, double pointY)
            {
                int x = (int)(pointX - owner.leftOffset) / owner.cellSize;
                int y = (int)pointY / owner.cellSize;
                int index;
                if (pointX < owner.leftOffset || x >= owner.columnCount)
                {
                    index = -1;
                }
                else
                {
                    index = y * owner.columnCount + x;
                }
                // Points below the last image, or anywhere before the first refresh, give −1, so
                // clicks and hovers there are ignored.
                if (owner.images == null || index >= owner.images.Length)
                {
                    return -1;
                }
                return index;
            }

            protected override void OnDraw(Context ctx, Rectangle dirtyRect)
            {
                int d = owner.cellSize; // width/height of each thumbnail

                var vr = owner.scrollView.VisibleRect;
                // Expand outside edges of visible rect a bit so scrolling is smooth.
                var h = vr.Height;
                // The area to draw starts half a viewport above the visible area (not above 0) and
                // is twice as tall; example: Y 460 and height 400 become Y 260 and height 800.
                vr.Y = Math.Max(0, vr.Y - h * 0.5);
                vr.Height = h * 2;

                int first_row = (int)vr.Y / d;
                int last_row = first_row + (int)(vr.Y + vr.Height) / d;
                if ((int)(vr.Y + vr.Height) % d != 0)
                {
                    last_row++;
                }

                for (int row = first_row; row <= last_row; ++row)
                {
                    for (int col = 0; col < owner.columnCount; ++col)
                    {
                        int index = row * owner.columnCount + col;
                        var rect = owner.GetCellBounds(col, row);
                        // Rows in the computed range are still checked against the expanded area,
                        // so cells outside it are neither loaded nor drawn.
                        if (!rect.IntersectsWith(vr))
                        {
                            continue;
                        }

                        if (owner.images == null || index >= owner.images.Length)
                        {
                            continue;
                        }

                        owner.LoadImage(index); // Load image on demand (only when needed for drawing).

                        // The loaded image is drawn at half its pixel size, offset by the padding
                        // inside its cell.
                        ctx.DrawImage(owner.images[index], rect.X + owner.cellPadding, rect.Y + owner.cellPadding, owner.images[index].Width / 2, owner.images[index].Height / 2, 1);

                        if (index == hoverIndex)
                        {
                            // Draw a border around the item under the mouse.
                            rect.X += 0.5;
                            // The hover rectangle is shrunk by half a pixel on each side, so the
                            // rounded outline stays inside the cell bounds.
                            rect.Y += 0.5;
                            rect.Width -= 1;
                            rect.Height -= 1;
                            ctx.RoundRectangle(rect, 5);
                            ctx.SetColor(GuiColors.__xx_xx____xx_xx_xxx___x);
                            ctx.SetLineWidth(0.5);
                            ctx.Stroke();
                        }
                    }
                }

                // Stores the expanded area just drawn, which OnVisibleRectChanged checks before it
                // asks for the next redraw.
                owner.lastDrawnRect = vr;
            }
        }

        /// <summary>
        /// Thumbnail view style.
        /// </summary>
        private enum ViewStyle
        {
            /// <summary>
            /// Suggestions from the thought's name.
            /// </summary>
            ___x__x__xx_xxxxx__xx___,

            /// <summary>
            /// Keyword search.
            /// </summary>
            _x_x_x____x_x___xxxxxxxx,

            /// <summary>
            /// Icon collection folders.
            /// </summary>
            ____xxxxxxxxx__xxxxx_xx_,

            /// <summary>
            /// Random icons.
            /// </summary>
            __x_x_x____xx_x__xx_____,

            /// <summary>
            /// Recently used icons.
            /// </summary>
            _xxx_xx___x___x__x_xx_x_,
        }
    }
}
