/*
 * Shows a grid of image thumbnails from a papers directory and hands the one the user clicks to
 * `host`, together with the `Id` of `thought`. The constructor reads the recent-paper list,
 * `BuildLayout` creates five source radio buttons and a scrolling `PaperCanvas`, and
 * `RestoreSettings` loads the folder list, the static name and tag indexes, and the saved source.
 * Each source change, folder selection, search edit or refresh click runs `RefreshPapers`, which
 * rebuilds `paperFiles` and `captions` and resets the `images` cache. `PaperCanvas` loads
 * thumbnails as they scroll into view, and `OnVisibleRectChanged` releases those far from it. A
 * click calls `SelectPaper`, which updates the recent list and disposes the picker, and `Dispose`
 * writes the recent list, the source and the search text back to
 * `__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x`.
 */
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;
using Ixlerio._xxx__x_x____xxxx__x___x;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__xx____x__xx_xxxxx__x_x {

    public class WallpaperPicker : __xx_xx_xxxxxxx_____xx_x {

        /// <summary>
        /// One member per source radio button; `Dispose` stores the active member by name and
        /// `RestoreSettings` parses that name back, so renaming a member drops a saved choice.
        /// </summary>
        enum OpenType {

            _xxxx__x__x_x_xxx___xx,

            __xxx_xxx_xx__xx__x_x__x,

            _xx_x_x______xx_______xx,

            _x__xxxx_x_x_x_xxxx_xx_x,

            _x____xxxx_xxxx_x___xx_x,
        }

        public override bool _xxxx____x_x_x_x__x_x_xx {

            get {
                return true;
            }
        }

        /// <summary>
        /// Caps the names gathered by tag search and random picks. The exact-match pass never
        /// checks it, and the other passes check only after a whole tag's list has been added, so a
        /// result can exceed 72.
        /// </summary>
        const int ResultLimit = 72;

        /// <summary>
        /// Maximum length of `recentPapers`, trimmed in `SelectPaper`; it also bounds the number of
        /// random draws in `RefreshPapers`.
        /// </summary>
        const int HistoryLimit = 144;

        /// <summary>
        /// Side of one square grid cell, set in `BuildLayout` to thumbnailSize + 2 * padding = 40 +
        /// 6 = 46 pixels.
        /// </summary>
        int cellSize;

        /// <summary>
        /// Pixels left empty on each side of the grid so the columns sit centred in the view; set
        /// in `OnVisibleRectChanged`.
        /// </summary>
        int leftOffset;

        WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x thought;

        WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx host;

        ListBox folderList;

        ___xx__x_xxx_xx_x_x_xx_x refreshButton;

        HBox mainBox;

        ScrollView scrollView;

        PaperCanvas paperCanvas;

        /// <summary>
        /// Thumbnail cache parallel to `paperFiles`: an entry stays null until `LoadImage` fills
        /// it, and the whole array is null after `DisposeImages`.
        /// </summary>
        Image[] images;

        RadioButtonGroup sourceGroup;

        ____xx_x_xx__x_________x folderRadio;

        ____xx_x_xx__x_________x searchRadio;

        ____xx_x_xx__x_________x suggestedRadio;

        ____xx_x_xx__x_________x randomRadio;

        ____xx_x_xx__x_________x recentRadio;

        /// <summary>
        /// Mirrors the active radio button so `Dispose` can store it.
        /// </summary>
        OpenType currentSource;

        ____x__xxx__x__x__x_x__._x__x_xxx_x_x_x_x__x_x_ searchEntry;

        __xx____x__x_x_xx___x_ hintLabel;

        string papersDirectory;

        /// <summary>
        /// Stays zero until the first visible-rect change, so code that divides by it must wait for
        /// that event.
        /// </summary>
        int columns;

        int rows;

        /// <summary>
        /// Extended area painted by the last `OnDraw`, used to skip redraws while scrolling inside
        /// it.
        /// </summary>
        Rectangle lastDrawnRect;

        private static readonly ILogger Logger = ___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("»\u009E\u0098G~rsO\u0006kSN/?=)N.\r\u001A\u0012ÇãðôðÁ", ""));

        /// <summary>
        /// Static, so it is shared by every picker; `tagIndex` values are positions in this list,
        /// and `AddPaper` turns each name into a file path.
        /// </summary>
        private static List<string> paperNames = new List<string>();

        ____xxxx________xxxx_xx_ captionWindow;

        __xx____x__x_x_xx___x_ captionLabel;

        /// <summary>
        /// Maps a tag to indexes into `paperNames`; `RefreshPapers` compares keys with lowercased
        /// keywords.
        /// </summary>
        private static Dictionary<string, List<int>> tagIndex = new Dictionary<string, List<int>>();

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key characters cut to a char. With seed 100, character 2 is XORed with 114. Applying it
        /// twice with the same key returns the input.
        /// </summary>
        static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Thumbnails are loaded at twice this size (80x80) and drawn at half their pixel size.
        /// </summary>
        int thumbnailSize = 40;

        int padding = 3;

        /// <summary>
        /// Same length as `paperFiles` after each refresh; index i captions file i.
        /// </summary>
        string[] captions = new string[0];

        string[] paperFiles = new string[0];

        /// <summary>
        /// Full paths, newest first.
        /// </summary>
        List<string> recentPapers = new List<string>();

        const string MarkerFileName = "";

        /// <summary>
        /// Together with `excludedTo`, a two-minute window around the marker file's creation time;
        /// `DateTime.MinValue` means that no window is in force.
        /// </summary>
        DateTime excludedFrom = DateTime.MinValue;

        DateTime excludedTo = DateTime.MinValue;

        /// <summary>
        /// `recentPapers` must be read before `BuildLayout`, because the recent radio's sensitivity
        /// depends on its count. The refresh that `BuildLayout` triggers runs before `LoadPapers`
        /// sets `papersDirectory`, so `Directory.Exists` fails and it returns early;
        /// `RestoreSettings` then performs the real load.
        /// </summary>
        public WallpaperPicker(Widget parent, WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx host, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x thought) : base(parent) {
            this.thought = thought;
            this.host = host;
            if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._____x__x_x_x_xx___x__xx.Length > 0) {
                recentPapers = JsonConvert.DeserializeObject<List<string>>(__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._____x__x_x_x_xx___x__xx);
            }
            BuildLayout();
            RestoreSettings();
            this.Disposed += OnDisposed;
        }

        /// <summary>
        /// Writes the recent list as JSON, the source name and the search text to the shared store
        /// before base disposal; thumbnails are released afterwards.
        /// </summary>
        protected override void Dispose(bool disposing) {
            __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._____x__x_x_x_xx___x__xx = JsonConvert.SerializeObject(recentPapers);
            __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_x______x_xxx__xx____x = currentSource.ToString();
            __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___x__x___x__xxx__x__x = this.searchEntry.___xx__x___x___x_xxx__xx;
            base.Dispose(disposing);
            DisposeImages();
        }

        /// <summary>
        /// Returns at once when `images` is null, so the caption window is closed here only while
        /// an image array exists.
        /// </summary>
        void DisposeImages() {
            if (images == null) return;

            foreach (Image image in images) {
                image?.Dispose();
            }
            // With `images` null, `HitTest` and `OnDraw` treat the grid as empty until
            // `RefreshPapers` allocates a new array.
            images = null;

            if (captionWindow != null) {
                captionWindow.Dispose();
                captionLabel.Dispose();
                captionWindow = null;
                captionLabel = null;
            }
        }

        private void BuildLayout() {
            // Size depends on a static flag (424 or 432 high, 590 or 570 wide, plus 20); `mainBox`
            // is inset 5 pixels on every side.
            base.Height = ((______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x ? 424 : 432) + 20);
            base.Width = ((______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x ? 590 : 570) + 20);
            cellSize = thumbnailSize + padding * 2;
            var canvas = new Canvas();
            this.Content = canvas;
            mainBox = new HBox() {
                Spacing = 0d
            };
            canvas.AddChild(mainBox, new Rectangle(5, 5, base.Width - 10, base.Height - 10));
            __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._x__x_xxxxxx_x__x_x_xxx(canvas, true);
            var sideBox = new VBox() {
                WidthRequest = 180d,
                Margin = 5
            };
            mainBox.PackStart(sideBox);
            // All five radio buttons share this group, so only one of them is active at a time.
            sourceGroup = new RadioButtonGroup();
            folderRadio = new ____xx_x_xx__x_________x(___xxx_x_xxxx_x____x___x.GetText(Decode("àÂÓÕ¯\u00A0à\u009C¿\u008C\u0084ßºrhyfy", "\\W\u0012ÞæÓ@:Ï\u0085"), default, false)) {
                Group = sourceGroup
            };
            searchRadio = new ____xx_x_xx__x_________x(___xxx_x_xxxx_x____x___x.GetText(Decode(",\u0006\u0017\u0011ëì¼ÐÃÈÀ\u009Bï¦«£»·", "\u00839w4à\u000CGã?K"), default, false)) {
                Group = sourceGroup
            };
            suggestedRadio = new ____xx_x_xx__x_________x(___xxx_x_xxxx_x____x___x.GetText(Decode("ÖðÁËÁÒ\u0092\u008A©¾¶ñµ\u0098\u0093\u009CfyeqpH^", ",º7t\u008C_ò2ü"), default, false)) {
                Group = sourceGroup
            };
            randomRadio = new ____xx_x_xx__x_________x(___xxx_x_xxxx_x____x___x.GetText(Decode("ìÆ×Ñ«¬ü\u0090\u0083\u0088\u0080Û®eevvM", ""), default, false)) {
                Group = sourceGroup
            };
            recentRadio = new ____xx_x_xx__x_________x(___xxx_x_xxxx_x____x___x.GetText(Decode("\u008E¸¹³\u0089\u008AÚ²`e\u007F6MCNQU6", ";(\u0083ã\u0015>¿'R6"), default, false)) {
                // History is only available when it holds at least one path.
                Group = sourceGroup,
                Sensitive = recentPapers.Count > 0
            };
            sideBox.PackStart(folderRadio);
            sideBox.PackStart(searchRadio);
            sideBox.PackStart(suggestedRadio);
            sideBox.PackStart(randomRadio);
            sideBox.PackStart(recentRadio);
            searchEntry = new ____x__xxx__x__x__x_x__._x__x_xxx_x_x_x_x__x_x_(_______x__x__xx_x_x_x___.________xx___x_xxxx_xx__, true, false, true);
            searchEntry._xx__xxx__xxx_x_x_xx___ = ___xxx_x_xxxx_x____x___x.GetText(Decode("\u0095±¾\u008A\u0082\u0093ÕJi~v1uHUI!!", "ö|\u0013Kðß"), default, false);
            // Rerunning the refresh on this entry event updates search results from the entry's
            // current text.
            searchEntry.__xx_x____x___x_x_xxx___ += RefreshPapers;
            sideBox.PackStart(searchEntry);
            refreshButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(Decode("üÖ§¡»¼Ì\u00A0\u0093\u0098\u0090(^|nDO\\R", "õe»¡üËÒP"), default, false));
            refreshButton.Clicked += OnRefreshClicked;
            sideBox.PackStart(refreshButton);
            hintLabel = new __xx____x__x_x_xx___x_() {
                Wrap = WrapMode.Word
            };
            sideBox.PackStart(hintLabel);
            folderList = new _________xx_x_x_x__xx_x() {
                ExpandVertical = true,
                HeightRequest = ______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x ? 315 : 315
            };
            sideBox.PackStart(folderList);
            // Horizontal scrolling is off, so the column count depends only on the view width.
            scrollView = new ___xxx_x_xxx_xx_xxxxx___() {
                BackgroundColor = __x__x____xx__x___x___xx._x_x_xx___x___x_xxxx__ ? new Color(0.25, 0.25, 0.25) : new Color(0.75, 0.75, 0.75),
                Margin = 1,
                MarginLeft = 0,
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Automatic
            };
            // This event drives the column layout and the release of off-screen thumbnails.
            scrollView.VisibleRectChanged += OnVisibleRectChanged;
            paperCanvas = new PaperCanvas(this);
            scrollView.Content = paperCanvas;
            mainBox.PackStart(scrollView, true);
            sourceGroup.ActiveRadioButtonChanged += OnSourceChanged;
            folderRadio.Active = true;
            // The explicit call sets control visibility and the first refresh whether or not
            // setting `Active` raised the group event.
            OnSourceChanged(null, EventArgs.Empty);
        }

        void OnDisposed(object sender, EventArgs e) {
            // Stores the selected folder name, which may be null, for `RestoreSettings` to
            // reselect.
            string selectedItem = (string)folderList.SelectedItem;
            __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx__x___x_xxxxx_______ = selectedItem;
        }

        /// <summary>
        /// Collects `files` and the parallel `rowPapers` names from the active source, then
        /// replaces `paperFiles` and `captions` and resets scroll, height and thumbnails. When the
        /// directory is missing, the current grid is left as it is.
        /// </summary>
        void RefreshPapers(object sender, EventArgs e) {
            if (!Directory.Exists(papersDirectory)) return;

            List<string> files = new List<string>();
            List<string> rowPapers = new List<string>();

            if (folderRadio.Active) {
                if (folderList.SelectedItem == null) return;
                string folder = ((string)folderList.SelectedItem).Trim();
                // A single-element array, so the loop below reads only the selected folder and not
                // its subfolders.
                var directories = new[] { Path.Combine(papersDirectory, folder) };

                foreach (string directory in directories) {
                    var dirFiles = Directory.EnumerateFiles(directory).Where(path => IsPaperFile(path));

                    foreach (string file in dirFiles) {
                        files.Add(file);
                    }
                }
            }
            else if (searchRadio.Active || suggestedRadio.Active) {
                string searchString = "";
                if (searchRadio.Active) {
                    searchString = searchEntry.___xx__x___x___x_xxx__xx;
                }
                else {
                    // The suggestion query joins two fields of `thought` with a decoded separator
                    // and is then split like a typed search.
                    searchString = thought._x__x________x___x__x___ + Decode("\u0091", "'\u0008\tyøE»") + thought.Label;
                }

                // Lowercased and split on spaces with empty parts dropped; a blank query gives no
                // keywords and therefore an empty grid.
                string[] keywords = searchString.ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // Pass 1 matches tags exactly. Passes 2 and 3 match tags that start with a keyword
                // and keywords that start with a tag, and run only while fewer than 72 names are
                // held. For "sunset", pass 2 finds tag "sunsets" and pass 3 finds tag "sun".
                // `AddPaper` skips names that are already held.
                foreach (string keyword in keywords) {
                    foreach (var key in tagIndex.Keys) {
                        if (key == keyword) {
                            AddTaggedPapers(key, files, rowPapers);
                        }
                    }
                }

                if (rowPapers.Count < ResultLimit) {
                    foreach (string keyword in keywords) {
                        foreach (string key in tagIndex.Keys) {
                            if (key.StartsWith(keyword)) {
                                AddTaggedPapers(key, files, rowPapers);
                            }
                            if (rowPapers.Count >= ResultLimit) break;
                        }
                        if (rowPapers.Count >= ResultLimit) break;
                    }
                }

                if (rowPapers.Count < ResultLimit) {
                    foreach (string keyword in keywords) {
                        foreach (string key in tagIndex.Keys) {
                            if (keyword.StartsWith(key)) {
                                AddTaggedPapers(key, files, rowPapers);
                            }
                            if (rowPapers.Count >= ResultLimit) break;
                        }
                        if (rowPapers.Count >= ResultLimit) break;
                    }
                }
            }
            else if (randomRadio.Active) {
                var random = new Random();
                // Up to 144 draws; duplicates and missing files are rejected by `AddPaper`, so
                // fewer than 72 papers can result, and no draw happens when `paperNames` is empty.
                for (int i = 0; paperNames.Count > 0 && rowPapers.Count < ResultLimit && i < HistoryLimit; i++) {
                    int index = random.Next(paperNames.Count);
                    AddPaper(index, files, rowPapers);
                }
            }
            else if (recentRadio.Active) {
                // Only paths that still exist are shown, and missing ones are removed from the
                // history.
                List<string> missingPapers = new List<string>();
                foreach (string value in recentPapers) {
                    if (File.Exists(value)) {
                        files.Add(value);
                    }
                    else {
                        missingPapers.Add(value);
                    }
                }

                recentPapers.RemoveAll(paper => missingPapers.Contains(paper));
            }

            paperFiles = files.ToArray();
            // Old thumbnails are released before the new all-null array is allocated for the new
            // file list.
            DisposeImages();
            images = new Image[paperFiles.Length];

            // `rowPapers` is empty for the folder and recent sources, so their captions come from
            // file names.
            if (rowPapers.Count == 0) {
                foreach (string file in paperFiles) {
                    rowPapers.Add(Path.GetFileNameWithoutExtension(file));
                }
            }

            captions = rowPapers.ToArray();
            scrollView.ScrollToPoint(new Point(0, 0));

            // Before the first layout `columns` is zero; `OnVisibleRectChanged` sets the height
            // once it is known.
            if (columns != 0) {
                UpdateCanvasHeight();
            }
            paperCanvas.QueueDraw();
        }

        void AddTaggedPapers(string key, List<string> files, List<string> names) {
            // `key` always comes from `tagIndex.Keys`, so the lookup finds an entry.
            foreach(int index in tagIndex[key] ) {
                AddPaper(index, files, names);
            }
        }

        /// <summary>
        /// Builds the path from `papersDirectory`, the name at `index` and a decoded extension. A
        /// file is added only if it exists and its base name is not already in `names`, which keeps
        /// `files` and `names` in step; a missing file is logged.
        /// </summary>
        void AddPaper(int index, List<string> files, List<string> names) {
            string file = System.IO.Path.Combine(papersDirectory, paperNames[index] + Decode("\u0090¶º´", "\u0097þeÂÓ"));
            if (System.IO.File.Exists(file)) {
                var name = System.IO.Path.GetFileNameWithoutExtension(file);
                if (!names.Contains(name)) {
                    files.Add(file);
                    names.Add(name);
                }
            }
            else
                Logger.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("ª\u0087\u0086\u008Fmeu9SSAVWc#271F\u000C\0[", "\u0007äÍ.\u009F") + file));
        }

        /// <summary>
        /// Files with one decoded extension are loaded scaled to 200x200, saved as a temporary
        /// JPEG, passed to `host` and deleted; all other files are passed as they are. The path
        /// then moves to the front of the history, which is trimmed to 144 entries, and the picker
        /// disposes itself, which also saves that history.
        /// </summary>
        void SelectPaper(string path) {
            if (path.EndsWith(Decode("6lPJ", ""), StringComparison.OrdinalIgnoreCase)) {
                Image image = __x__x____xx__x___x___xx._x_xxx_x_x__x___x__xx._x___xx__x____x_x__(path, 200, 200);
                string fileName = Path.GetFileNameWithoutExtension(path);
                string tempImageLocation = __x__x____xx__x___x___xx._x___x_x_xxx__x__xxxx__._____xxxxxxx_xx_________(fileName + Decode("Ú\u008Bmm", ""));
                image.Save(tempImageLocation, ImageFileType.Jpeg);
                host.________x__x_xx_xx_x_(((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)thought).Id, tempImageLocation);
                File.Delete(tempImageLocation);
            }
            else {
                host.________x__x_xx_xx_x_(((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)thought).Id, path);
            }
            // Removing before inserting keeps each path once: picking b from [a, b, c] gives [b,
            // a, c].
            recentPapers.RemoveAll(paper => paper == path);
            recentPapers.Insert(0, path);
            if (recentPapers.Count > HistoryLimit) {
                recentPapers.RemoveRange(HistoryLimit, recentPapers.Count - HistoryLimit);
            }
            this.Dispose();
        }

        /// <summary>
        /// -1 means no cell and gives an empty rectangle. Otherwise, with 5 columns, index 12 is
        /// column 2, row 2.
        /// </summary>
        Rectangle GetCellRect(int index) => 
            index == -1 ? Rectangle.Zero :
            GetCellRect(index % columns, index / columns);

        Rectangle GetCellRect(int column, int row) {
            // With leftOffset 20, column 2 starts at 2 * 46 + 20 = 112.
            var x = column * cellSize + leftOffset;
            var y = row * cellSize;
            return new Rectangle(x, y, cellSize, cellSize);
        }

        /// <summary>
        /// Closes any existing caption window, then for a real index builds a new one sized to the
        /// measured caption width and places it centred below the cell, in screen terms from the
        /// canvas bounds.
        /// </summary>
        void ShowCaption(int index) {
            if (captionWindow != null) {
                captionWindow.Dispose();
                captionLabel.Dispose();
                captionWindow = null;
                captionLabel = null;
            }

            if (index != -1) {
                double width;
                using (var layout = new Xwt.Drawing.TextLayout(paperCanvas)) {
                    layout.Text = captions[index];
                    // Ten pixels of margin are added to the measured text width; the window and
                    // label then get ten more.
                    width = layout.GetSize().Width + 10;
                }

                if (captionWindow == null) {
                    captionWindow = new ____xxxx________xxxx_xx_(paperCanvas, width, 22);
                    captionLabel = new __xx____x__x_x_xx___x_() {
                        TextAlignment = Alignment.Center,
                        WidthRequest = width,
                        HeightRequest = 26,
                        VerticalPlacement = WidgetPlacement.Center,
                        Font = paperCanvas.Font
                    };
                    captionWindow.Content = captionLabel;
                }

                captionLabel.Text = captions[index];

                captionWindow.Width = width + 10;
                captionLabel.WidthRequest = width + 10;

                var wBounds = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xxx_xxx__x__x_xx_x_(paperCanvas);
                var position = wBounds.Location;
                var rect = GetCellRect(index);
                position.X += rect.X + rect.Width / 2 - width / 2;
                position.Y += rect.Y + rect.Height;

                captionWindow.Location = position;
                captionWindow.Show();
            }
        }

        /// <summary>
        /// Ignores rects with zero height. Otherwise it recomputes columns and centring, updates
        /// the canvas height only when the column count changes, releases thumbnails far from the
        /// centre, and redraws when the width changes or the view leaves the last painted area.
        /// </summary>
        void OnVisibleRectChanged(object sender, EventArgs e) {
            var rect = scrollView.VisibleRect;
            if (rect.Height == 0) return;
            int oldTail = columns;
            // A 500-pixel width gives 500 / 46 = 10 columns using 460 pixels, so `leftOffset`
            // becomes 20.
            columns = (int)rect.Width / cellSize;
            leftOffset = ((int)rect.Width - columns * cellSize) / 2;
            if (oldTail != columns) {
                UpdateCanvasHeight();
            }
            // Index of the cell nearest the view centre: with top 920 and height 400 the centre
            // row is 1120 / 46 = 24, so 24 * 10 + 5 = 245.
            int displayId = (int)(rect.Top + rect.Height / 2) / cellSize * columns + columns / 2;
            ReleaseDistantImages(displayId);
            if (lastDrawnRect.Width != rect.Width || !lastDrawnRect.Contains(rect)) {
                paperCanvas.QueueDraw();
            }
        }

        void UpdateCanvasHeight() {
            // Rounds up so a partial last row still gets space: 23 files in 10 columns give 3
            // rows, 138 pixels.
            rows = (int)Math.Ceiling(paperFiles.Length / (double)columns);
            paperCanvas.MinHeight = rows * cellSize;
        }

        void LoadImage(int index) {
            // Loads the thumbnail only once; it stays cached until `ReleaseDistantImages` or
            // `DisposeImages` frees it.
            if (images[index] == null) {
                images[index] = __x__x____xx__x___x___xx._x_xxx_x_x__x___x__xx._x___xx__x____x_x__(paperFiles[index], thumbnailSize * 2, thumbnailSize * 2);
            }
        }

        /// <summary>
        /// Keeps thumbnails for the 301 indexes centred on `center` and frees every other one, so
        /// memory stays bounded on long lists.
        /// </summary>
        void  ReleaseDistantImages(int center) {
            if (images == null) return;

            for (int i = 0; i < paperFiles.Length; i++) {
                if (i < center - 150 || i > center + 150) {
                    images[i]?.Dispose();
                    images[i] = null;
                }
            }
        }

        /// <summary>
        /// Shows the search entry only for search, the folder list only for folder, the refresh
        /// button only for random, and the hint for every source except folder. It then sets the
        /// hint text, focus and `currentSource` for the active source and refreshes.
        /// </summary>
        void OnSourceChanged(object sender, EventArgs e) {
            searchEntry.Visible = searchRadio.Active;
            hintLabel.Visible = searchRadio.Active || suggestedRadio.Active || recentRadio.Active || randomRadio.Active;
            folderList.Visible = folderRadio.Active;
            refreshButton.Visible = randomRadio.Active;

            if (searchRadio.Active) {
                hintLabel.Text = ___xxx_x_xxxx_x____x___x.GetText(Decode("", ""), default, false);
                searchEntry.SetFocus();
                searchEntry._x_x_x___xxx_____x__x_x_();
                currentSource = OpenType.__xxx_xxx_xx__xx__x_x__x;
            }

            if (suggestedRadio.Active) {
                hintLabel.Text = ___xxx_x_xxxx_x____x___x.GetText(Decode("8êëý÷ø\u0088ä×Ô¬ç\u0083¢¹\u0082\u0089\u0080\u008EKgcclPOGS.&<", "¼\u009CaÁÙ«¸ª¡Ü®\u000B"), default, false);
                scrollView.SetFocus();
                currentSource = OpenType._xxxx__x__x_x_xxx___xx;
            }

            if (randomRadio.Active) {
                hintLabel.Text = ___xxx_x_xxxx_x____x___x.GetText(Decode("çÃÐÔÐ¡ã\u009D¸\u008D\u0087Þ¥\u009Fhi{vkGCCL0/'3\u000E\u0006\u001C", "«]ÏÊ|ûC¢\\ô\u001D"), default, false);
                refreshButton.SetFocus();
                currentSource = OpenType._x__xxxx_x_x_x_xxxx_xx_x;
            }

            if (recentRadio.Active) {
                hintLabel.Text = ___xxx_x_xxxx_x____x___x.GetText(Decode("ÜöÇÁÛÜì\u0080³¸°Ë¾\u0096\u0099ggd^pVXAO\"<&93\u0017", "j»*H\u000EU!¤2Óe"), default, false);
                scrollView.SetFocus();
                currentSource = OpenType._x____xxxx_xxxx_x___xx_x;
            }

            if (folderRadio.Active) {
                folderList.SetFocus();
                currentSource = OpenType._xx_x_x______xx_______xx;
            }

            RefreshPapers(null, EventArgs.Empty);
        }

        void OnRefreshClicked(object sender, EventArgs e) {
            RefreshPapers(null, EventArgs.Empty);
        }

        private void RestoreSettings() {
            // Runs first so the folder list holds items before a selection is restored.
            LoadPapers();

            // Subscribed after the list is filled, so later selection changes rebuild the grid.
            folderList.SelectionChanged += RefreshPapers;
            searchEntry.___xx__x___x___x_xxx__xx = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___x__x___x__xxx__x__x;
            OpenType openType;
            // A missing or unparsable stored value leaves the folder source that `BuildLayout`
            // chose.
            if(Enum.TryParse(__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_x______x_xxx__xx____x, out openType)) {
                switch (openType) {
                    case OpenType._xx_x_x______xx_______xx:
                        folderRadio.Active = true;
                        break;
                    case OpenType.__xxx_xxx_xx__xx__x_x__x:
                        searchRadio.Active = true;
                        break;
                    case OpenType._x____xxxx_xxxx_x___xx_x:
                        recentRadio.Active = true;
                        break;
                    case OpenType._xxxx__x__x_x_xxx___xx:
                        suggestedRadio.Active = true;
                        break;
                    case OpenType._x__xxxx_x_x_x_xxxx_xx_x:
                        randomRadio.Active = true;
                        break;
                }
            }

            string lastSelectedParentRow = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx__x___x_xxxxx_______;
            // Reselects the stored folder when it still exists; otherwise the first row, if there
            // is one.
            if (folderList.Items.Contains(lastSelectedParentRow)) {
                folderList.SelectedItem = lastSelectedParentRow;
            }
            else {
                if (folderList.Items.Count > 0) {
                    folderList.SelectRow(0);
                }
            }
        }

        /// <summary>
        /// Sets `papersDirectory`; when it is missing, the method logs and returns with the folder
        /// list empty. A marker file sets the exclusion window used by `IsPaperFile`. Subfolders
        /// holding at least one paper file are listed, sorted with the default string comparer.
        /// </summary>
        void LoadPapers() {
            papersDirectory = __x__x____xx__x___x___xx._x_x__x_xxx_xx___xxxx_x_._x___x____xx____xx_x__xx();

            if (!Directory.Exists(papersDirectory)) {
                Logger.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("\u0095¶\u0095\u009E\u009D\u0095d*x{pH\rRT.-5%dE", "") + papersDirectory));
                return;
            }

            string path = Path.Combine(papersDirectory, MarkerFileName);
            if (File.Exists(path)) {
                FileInfo fileInf = new FileInfo(path);
                Logger.__x_x_x___x_x____x__x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("cCFT%h :9D\u0002\u0011\u0016î§èüðÆ\u008A", "¨%Yýì^R\u0010§") + path + Decode("lh¢üì½¨", "¨Ú\u0017¢²íz+") + $"{fileInf.CreationTime}" + Decode("f", "ÓbÝ41]\u001Cyñ")));
                // The window runs from one minute before to one minute after the marker's creation
                // time.
                excludedFrom = fileInf.CreationTime - TimeSpan.FromMinutes(1);
                excludedTo = excludedFrom + TimeSpan.FromMinutes(2);
            }

            var subDirectories = Directory.EnumerateDirectories(papersDirectory).ToList();
            subDirectories.Sort();

            foreach (var subDirectory in subDirectories) {
                if (Directory.EnumerateFiles(subDirectory).Where(IsPaperFile).Any()) {
                    string prefix = "";
                    string dirName = Path.GetFileName(subDirectory);
                    folderList.Items.Add(prefix + dirName);
                }
            }

            // The static name list and tag index load once per process; if the name file is absent
            // the list stays empty, and both are read again when the next picker is built.
            if (paperNames.Count == 0) {
                string filename = Path.Combine(papersDirectory, Decode("úÅÐÕ¯»á¼®\u008B\u0085", "µzÏ¥\u001D\u0002Ù"));
                if (System.IO.File.Exists(filename)) {
                    paperNames = JsonConvert.DeserializeObject<List<string>>(System.IO.File.ReadAllText(filename, System.Text.Encoding.UTF8));
                }
                else {
                    Logger.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("£¨ÿ±¿ÆÔÚÿÛÝ\u0096\u0086\u0087 S}y~Dh\u008B®¾¨ý,", "C£\u008CNä\u0094³") + filename));
                }

                string tagsFileName = Path.Combine(papersDirectory, Decode("\u008FÙÐËÈÄ×Ó×\u008C\u0084j_gpdIDDG\u001A\u0008×½²Í§ù±", "Wþ(Ð\u001ExÅÈï"));
                if (System.IO.File.Exists(tagsFileName)) {
                    tagIndex = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(System.IO.File.ReadAllText(tagsFileName, System.Text.Encoding.UTF8));
                }
                else {
                    Logger.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("Äµ§¶¤¦§¸¨«¨»½¤\u0098\u009F¢$)&.cHL`ao\u0088¬£Ç¦", "ée%æ×©\u0007~v\u0091") + tagsFileName));
                }
            }
        }

        /// <summary>
        /// Files with the first decoded suffix are always accepted. Files with the second are
        /// accepted unless an exclusion window is set and their creation time falls strictly inside
        /// it.
        /// </summary>
        bool IsPaperFile(string path) {
            if (path.EndsWith(Decode("±ÕÛÓ", ""), StringComparison.OrdinalIgnoreCase)) {
                return true;
            }
            if (path.EndsWith(Decode("", "Ð\u009F/<MS%Ú"), StringComparison.OrdinalIgnoreCase)) {
                if (excludedFrom != DateTime.MinValue) {
                    var fileInfo = new FileInfo(path);
                    if (fileInfo.CreationTime > excludedFrom &&
                        fileInfo.CreationTime < excludedTo) {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws the thumbnail grid, tracks the hovered cell and passes clicks to the owner,
        /// reading the owner's layout fields directly.
        /// </summary>
        class PaperCanvas : Canvas {

            WallpaperPicker owner;

            /// <summary>
            /// -1 means that no cell is hovered.
            /// </summary>
            int hoverIndex = -1;

            public PaperCanvas(WallpaperPicker owner) {
                this.owner = owner;
                ButtonReleased += (sender, e) => {
                    int index = HitTest(e.X, e.Y);
                    if (index != -1) {
                        owner.SelectPaper(owner.paperFiles[index]);
                    }
                };
                // When the pointer moves to a different cell, only the old and new cells are
                // repainted, and the caption follows.
                MouseMoved += (sender, e) => {
                    int index = HitTest(e.X, e.Y);
                    if (index != hoverIndex) {
                        QueueDraw(owner.GetCellRect(hoverIndex));
                        QueueDraw(owner.GetCellRect(index));
                        hoverIndex = index;
                        owner.ShowCaption(hoverIndex);
                    }
                };
                // Leaving the canvas clears the hover, repaints everything and closes the caption.
                MouseExited += (sender, e) => {
                    int index = -1;
                    if (index != hoverIndex) {
                        hoverIndex = index;
                        QueueDraw();
                        owner.ShowCaption(hoverIndex);
                    }
                };
            }

            /// <summary>
            /// With leftOffset 20, cellSize 46 and 10 columns, point (115, 50) gives column 95 / 46
            /// = 2 and row 1, so index 12. Points left of the grid, beyond the last column, past
            /// the last file in a partial row, or over a null `images` array give -1.
            /// </summary>
            int HitTest(double x, double y) {
                int column = (int)(x - owner.leftOffset) / owner.cellSize;
                int row = (int)y / owner.cellSize;
                int index;
                if (x < owner.leftOffset || column >= owner.columns) {
                    index = -1;
                }
                else {
                    index = row * owner.columns + column;
                }
                if (owner.images == null || index >= owner.images.Length) {
                    return -1;
                }
                return index;
            }

            /// <summary>
            /// Ignores `dirtyRect` and paints a band that starts half a view height above the
            /// visible area and is twice its height, so short scrolls stay inside it. Thumbnails
            /// load as their cells are painted.
            /// </summary>
            protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
                int size = owner.cellSize;
                Rectangle visible = owner.scrollView.VisibleRect;
                double height = visible.Height;
                visible.Y = Math.Max(0, visible.Y - height * 0.5);
                visible.Height = height * 2;
                int firstRow = (int)visible.Y / size;
                int lastRow = firstRow + (int)(visible.Y + visible.Height) / size;
                if ((int)(visible.Y + visible.Height) % size != 0) {
                    lastRow++;
                }
                for (int row = firstRow; row <= lastRow; row++) {
                    for (int column = 0; column < owner.columns; column++) {
                        int index = row * owner.columns + column;
                        Rectangle cell = owner.GetCellRect(column, row);
                        if (cell.IntersectsWith(visible) && owner.images != null && index < owner.images.Length) {
                            owner.LoadImage(index);
                            // Thumbnails are loaded at 80x80 and drawn at half size, inset by
                            // `padding` within the cell.
                            ctx.DrawImage(owner.images[index], cell.X + owner.padding, cell.Y + owner.padding, owner.images[index].Width / 2, owner.images[index].Height / 2, 1);
                            if (index == hoverIndex) {
                                // The half-pixel inset keeps the 0.5-wide hover outline inside the
                                // cell.
                                cell.X += 0.5;
                                cell.Y += 0.5;
                                cell.Width -= 1;
                                cell.Height -= 1;
                                ctx.RoundRectangle(cell, 5);
                                ctx.SetColor(__xx___x____x_x__xx_x_.______xx_xxx_xx_x_xx__xx);
                                ctx.SetLineWidth(0.5);
                                ctx.Stroke();
                            }
                        }
                    }
                }
                // `OnVisibleRectChanged` compares later views with this band to decide whether to
                // redraw.
                owner.lastDrawnRect = visible;
            }
        }
    }
}
