using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalsaVia;
using Ixlerio.____x_x_xxxxxx___x_x;
using Newtonsoft.Json;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.________xxx______._xxxx___xxxxx____x__xx___.xx_xx__x_xx__xx_;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._xxx_x_x__x__x.__xx_x_xx_x___x_;
using WelreLio.____xx__x__x__x__x._x_____xxxx__x___x.____x_xx_xxx___x_x_x;
using WelreLio.____xx__x__x__x__x.__x_____x_x_xx___x_x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__;
using WelreLio._x__x__xx_x_xxx__xxx._xxxx_x_xxx_x._xx_xx____x__xx____x__x__;
using WelreLio._x_____xx_x_____x_x_____x.___xx_xx____x_x_xx__;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx;
using WelreLio._x_x___xxxx_xx_x_____;
using WelreLio._xxx_x_x_________x_x.__xxx__xx__x__;
using WelreLio._xxx_x_x_________x_x.______x_xxx___x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx;


namespace WelreLio._xxxxxxxxxx____xx_xxxxxx {
    /// <summary>
    /// Okno wyboru obrazka z galerii miniatur zapisanych w pamięci podręcznej
    /// </summary>
    public class ThoughtIconPicker : ____x__x______xx_xxxx_x {
        private static readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Log = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(Decode("", "Ø\u0003åö5Iº"));


        // Ustawienia galerii
        private const int MaxResults = 72;
        private const int MaxRecentFiles = 144;
        private const bool ReservedFlag1 = false;
        private const int FavoritesCount = 72;
        private const int MinResults = 5;
        private const bool ReservedFlag2 = false;
        private const int ReservedInterval = 300;
        private int cellSize;
        private int horizontalOffset;
        private static List<string> thumbnailIds = new List<string>();
        private static Dictionary<string, List<int>> keywordIndex = new Dictionary<string, List<int>>();
        private static readonly string MarkerFileName = Decode("Ia\u007FpEGA\u0016\u0002.<1|@X.LG¨ýúü", "¤ú«¼ó\u008A½");

        private WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__ targetItem;
        private WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx store;

        public override bool __xxx_xx_x_xxxxx_x_xx___ => true;
        public ThoughtIconPicker(Xwt.Widget parent, WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx store, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__ targetItem) : base(parent) {
            this.targetItem = targetItem;
            this.store = store;
            if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_xxx___xx_xxxx_xx_.Length > 0) {
                recentFiles = JsonConvert.DeserializeObject<List<string>>(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_xxx___xx_xxxx_xx_);
            }
            BuildLayout();
            RestoreState();
            Disposed += OnDisposed;
        }

        private int thumbnailSize = 40;
        private int padding = 3;
        private int columns;
        private int rows;
        private Xwt.Rectangle lastDrawnArea = Xwt.Rectangle.Zero;
        private Xwt.Drawing.Image[] thumbnails;
        private __xx_xx_x__x__xxxx____xx tooltipWindow;
        private ____x_x_xx_x_x_xxx__x__x tooltipLabel;
        private string[] captions = new string[0];
        private string[] filePaths = new string[0];
        private List<string> recentFiles = new List<string>();
        private Xwt.RadioButtonGroup modeGroup;
        private ___xx_xx_xx_x_x___x_xxx_ folderRadio;
        private ___xx_xx_xx_x_x___x_xxx_ groupRadio;
        private ___xx_xx_xx_x_x___x_xxx_ suggestedRadio;
        private ___xx_xx_xx_x_x___x_xxx_ favoritesRadio;
        private ___xx_xx_xx_x_x___x_xxx_ recentRadio;
        private GalleryCanvas galleryCanvas;
        private ViewMode currentMode;
        private WelreLio._xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____.__x__xxx__xxx_x_x_x____ groupSelector;
        private ____x_x_xx_x_x_xxx__x__x captionLabel;
        private Xwt.ListBox folderList;
        private _x_x_xx__x_xxxx_x__xxxxx refreshButton;
        private Xwt.ScrollView galleryScroll;
        private Xwt.HBox mainBox;
        private string cacheDirectory;
        private DateTime excludedFrom = DateTime.MinValue, excludedTo = DateTime.MinValue;

        protected override void Dispose(bool disposing) {
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_xxx___xx_xxxx_xx_ = JsonConvert.SerializeObject(recentFiles);
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_x__x__x_xxxx____x_x = currentMode.ToString();
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x____x_x_x_x___x__x__x_ = groupSelector._x__xx_xx_xxxx_xx_x__x;
            base.Dispose(disposing);
            ReleaseThumbnails();
        }

        private void ReleaseThumbnails() {
            if (thumbnails == null) {
                return;
            }
            foreach (Xwt.Drawing.Image image in thumbnails) {
                image?.Dispose();
            }
            thumbnails = null;
            if (tooltipWindow != null) {
                tooltipWindow.Dispose();
                tooltipLabel.Dispose();
                tooltipWindow = null;
                tooltipLabel = null;
            }
        }

        private void OnDisposed(object sender, EventArgs e) {
            string selectedFolder = (string)folderList.SelectedItem;
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx_x____xxxxx__xx_xx = selectedFolder;
        }

        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void BuildLayout() {
            ////////////////////////////////////////////////////////////////////
            // Ustawienia okienka
            Height = (global::WelreLio.AppInfo.Features.AccessibilityEnabled ? 424 : 432) + 20;
            Width = (global::WelreLio.AppInfo.Features.AccessibilityEnabled ? 590 : 570) + 20;
            cellSize = thumbnailSize + padding * 2;
            Xwt.Canvas canvas = new Xwt.Canvas();
            Content = canvas;
            mainBox = new Xwt.HBox { Spacing = 0 };
            canvas.AddChild(mainBox, new Xwt.Rectangle(5, 5, Width - 10, Height - 10));
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx__x__xxx_x_xxxx___x_x(canvas, true);
            var sideBox = new Xwt.VBox { WidthRequest = 180, Margin = 5 };
            mainBox.PackStart(sideBox);
            ////////////////////////////////////////////////////////////////////
            // Sposoby wyświetlania
            modeGroup = new Xwt.RadioButtonGroup();
            folderRadio = new ___xx_xx_xx_x_x___x_xxx_(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("ÝÉÆÂÚÛí\u0083²·±È¯\u0086\u0094tyt", "³ÞT²ÂO\n$:½;"), 0, false))
            { Group = modeGroup };
            groupRadio = new ___xx_xx_xx_x_x___x_xxx_(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("¨\u009A\u009Bnfw9WFC]\u0014\u0012-.$>\u000C", "Õ0\u000EØõG\u0099¢"), 0, false))
            { Group = modeGroup };
            suggestedRadio = new ___xx_xx_xx_x_x___x_xxx_(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("XJK]WXh\u000474\u000CG#\u0002\u0019âéàîÈÇÁÅ", "YÕ±;ç\u0019¿µ"), 0, false))
            { Group = modeGroup };
            favoritesRadio = new ___xx_xx_xx_x_x___x_xxx_(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("\u001A\u000C\r\u001F\u0015æ¦ÆõòÊ\u0085àØ®£¡¸", "w\u0093³\u009FÍ"), 0, false))
            { Group = modeGroup };
            recentRadio = new ___xx_xx_xx_x_x___x_xxx_(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "\u008FÒÍPSb\u0098"), 0, false))
            { Group = modeGroup, Sensitive = recentFiles.Count > 0 };
            sideBox.PackStart(folderRadio);
            sideBox.PackStart(groupRadio);
            sideBox.PackStart(suggestedRadio);
            sideBox.PackStart(favoritesRadio);
            sideBox.PackStart(recentRadio);
            ////////////////////////////////////////////////////////////////////
            // Lista kategorii
            groupSelector = new WelreLio._xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____.__x__xxx__xxx_x_x_x____((Ixlerio.____x_x_xxxxxx___x_x.__x___x_x___x_______x__x)1, true, false, true);
            groupSelector._xxxxxx__xx________x____ = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "\u0097zí\u0008þÔ,¥®Ù¿\u008Cz"), 0, false);
            groupSelector._x_x__xx_x_x__xx_xx__xx_ += RefreshGallery;
            sideBox.PackStart(groupSelector);

            refreshButton = new _x_x_xx__x_xxxx_x__xxxxx(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("\u000F;8\u000C\u0008\t[5àåÿ¶ÌÎØÒÝ®¬", ""), 0, false));
            refreshButton.Clicked += OnRefreshClicked;

            sideBox.PackStart(refreshButton);

            captionLabel = new ____x_x_xx_x_x_xxx__x__x { Wrap = Xwt.WrapMode.Word };
            sideBox.PackStart(captionLabel);
            folderList = new _xx_xx__xxxxxx_x__xxxxx { ExpandVertical = true, HeightRequest = (global::WelreLio.AppInfo.Features.AccessibilityEnabled ? 315 : 315) };
            sideBox.PackStart(folderList);
            ////////////////////////////////////////////////////////////////////
            galleryScroll = new _xx_x_xx___x__xxxx__
            {
                BackgroundColor = global::WelreLio.DesktopIntegration.UseAlternateLabels ? new Xwt.Drawing.Color(0.25, 0.25, 0.25) : new Xwt.Drawing.Color(0.75, 0.75, 0.75),
                Margin = 1,
                MarginLeft = 0,
                HorizontalScrollPolicy = Xwt.ScrollPolicy.Never,
                VerticalScrollPolicy = Xwt.ScrollPolicy.Automatic,
            };
            galleryScroll.VisibleRectChanged += delegate (object sender, EventArgs e) {
                var visibleRect = galleryScroll.VisibleRect;
                if (visibleRect.Height == 0) {
                    return;
                }
                var previousColumns = columns;
                columns = (int)visibleRect.Width / cellSize;
                horizontalOffset = ((int)visibleRect.Width - columns * cellSize) / 2;
                if (previousColumns != columns) {
                    UpdateRows();
                }
                var centerIndex = (int)(visibleRect.Top + visibleRect.Height / 2) / cellSize * columns + columns / 2;//(ilosc jednostek w rzedzie*wiersz dla kursora)+(ilosc jednostek w rzedzie/2) = indeks pierwszego w srodku wiersza
                ReleaseFarThumbnails(centerIndex);
                if (lastDrawnArea.Width != visibleRect.Width || !lastDrawnArea.Contains(visibleRect)) {
                    galleryCanvas.QueueDraw();
                }
            };
            galleryCanvas = new GalleryCanvas(this);
            galleryScroll.Content = galleryCanvas;
            mainBox.PackStart(galleryScroll, expand: true);

            modeGroup.ActiveRadioButtonChanged += OnModeChanged;

            folderRadio.Active = true;
            OnModeChanged(null, EventArgs.Empty);
        }

        private void OnRefreshClicked(object sender, EventArgs e) {
            RefreshGallery(null, EventArgs.Empty);
        }

        private void OnModeChanged(object sender, EventArgs e) {
            groupSelector.Visible = groupRadio.Active;
            captionLabel.Visible = groupRadio.Active || suggestedRadio.Active || recentRadio.Active || favoritesRadio.Active;
            folderList.Visible = folderRadio.Active;
            refreshButton.Visible = favoritesRadio.Active;
            if (groupRadio.Active) {
                captionLabel.Text = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "u2\u0080'¢è"), 0, false);
                groupSelector.SetFocus();
                groupSelector._xxx_x__xx_x__xx_x__x_x_();
                currentMode = ViewMode.__x_xx__xx_x_xxx____x___;
            }
            if (suggestedRadio.Active) {
                captionLabel.Text = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("¾kh|xy\u000BePU/f\u001C#:\u0003\u000E\u0001\rÉéýáîÖÉÅÑÐ¨¾", ""), 0, false);
                galleryScroll.SetFocus();
                currentMode = ViewMode._xx_xx___x_x____x__xx_xx;
            }
            if (favoritesRadio.Active) {
                captionLabel.Text = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "Îì\\;\u0086\\à52\u0096ÂÑ"), 0, false);
                refreshButton.SetFocus();
                currentMode = ViewMode._x___x_x___xx__x__x_x___;
            }
            if (recentRadio.Active) {
                captionLabel.Text = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "#>¾¶\u008AAÐ§\u0094óÃýâ\u0099"), 0, false);
                galleryScroll.SetFocus();
                currentMode = ViewMode._xxx__x_x_xx_x__xxx_x__x;
            }
            if (folderRadio.Active) {
                folderList.SetFocus();
                currentMode = ViewMode.__x____x_x________x____x;
            }
            RefreshGallery(null, EventArgs.Empty);
        }
        private void RestoreState() {
            LoadCache();
            folderList.SelectionChanged += RefreshGallery;
            groupSelector._x__xx_xx_xxxx_xx_x__x = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x____x_x_x_x___x__x__x_;

            if (Enum.TryParse<ViewMode>(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_x__x__x_xxxx____x_x, out var savedMode) == true) {
                switch (savedMode) {
                    case ViewMode.__x____x_x________x____x:
                        folderRadio.Active = true;
                        break;
                    case ViewMode.__x_xx__xx_x_xxx____x___:
                        groupRadio.Active = true;
                        break;
                    case ViewMode._xxx__x_x_xx_x__xxx_x__x:
                        recentRadio.Active = true;
                        break;
                    case ViewMode._xx_xx___x_x____x__xx_xx:
                        suggestedRadio.Active = true;
                        break;
                    case ViewMode._x___x_x___xx__x__x_x___:
                        favoritesRadio.Active = true;
                        break;
                }
            }

            string savedFolder = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx_x____xxxxx__xx_xx;
            if (folderList.Items.Contains(savedFolder)) {
                folderList.SelectedItem = savedFolder;
            }
            else if (folderList.Items.Count > 0) {
                folderList.SelectRow(0);
            }
        }

        private void LoadCache() {
            cacheDirectory = __x_x_xx____x____xx_x_x.__xx_xx__xx_xx_xxx___.__x_xx__xx_x_x___xx_x__x();
            if (Directory.Exists(cacheDirectory) == false) {
                Log._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode(";\u0014÷øû÷Ç\u0087ÇÖÓ\u00ADê··³\u0082\u0088\u0086Á#", "oCÜæM") + cacheDirectory, Array.Empty<object>()), 317);
                return;
            }
            string markerPath = System.IO.Path.Combine(cacheDirectory, MarkerFileName);
            if (System.IO.File.Exists(markerPath)) {
                System.IO.FileInfo markerInfo = new System.IO.FileInfo(markerPath);
                Log._xx_xxx_xxx__x__xx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("", "O$\u009EË.\u0090'OÂ") + markerPath + Decode("ÌÉ§\u009E\u0092j-|rFL\u0010GP\"l53\r\r\u001CV\u001EöîóíÅÃ\u008EÚÒã¤´¹\u00ADÆ\u0099\u009C\u009E#ypuz\u0006Y]V'i1$~\u0011\u0004\u001A\t¡îæúø\u0088\u008B", "<X\u0004J\u0085E.I=Fì") + $"{markerInfo.CreationTime}" + Decode("3", "`Ç(Ì5)"), Array.Empty<object>()), 324);
                excludedFrom = markerInfo.CreationTime.Subtract(TimeSpan.FromMinutes(1));
                excludedTo = excludedFrom.Add(TimeSpan.FromMinutes(2));
            }

            List<string> folders = Directory.EnumerateDirectories(cacheDirectory).ToList();
            folders.Sort();
            foreach (string folder in folders) {
                if (Directory.EnumerateFiles(folder).Where(file => IsSupportedFile(file)).Any()) {
                    string prefix = "";
                    string folderName = System.IO.Path.GetFileName(folder);
                    folderList.Items.Add(prefix + folderName);
                }
            }
            if (thumbnailIds.Count == 0) {
                var indexPath = Path.Combine(cacheDirectory, Decode("È÷ÆÃÝÉï¢¼¹³", "õàe[}È\u0081\u0086¦G·YÆe¶f"));
                if (System.IO.File.Exists(indexPath)) {
                    thumbnailIds = JsonConvert.DeserializeObject<List<string>>(System.IO.File.ReadAllText(indexPath, System.Text.Encoding.UTF8));
                }
                else {
                    Log._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("", "tó\u009BäøàäÒ\r\\³\u0015%") + indexPath, Array.Empty<object>()), 347);
                }

                var keywordsPath = Path.Combine(cacheDirectory, Decode("¡rlsh\u000CCCXP", "PÉ\u009DG¬KF"));
                if (System.IO.File.Exists(keywordsPath)) {
                    keywordIndex = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(System.IO.File.ReadAllText(keywordsPath, System.Text.Encoding.UTF8));
                }
                else {
                    Log._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("ýÞÍ¶¥½½ÛÈ", "gÌ\u0083ød²k@\u0015Ëß\n") + keywordsPath, Array.Empty<object>()), 354);
                }
            }
        }

        private bool IsSupportedFile(string path) {
            if (path.EndsWith(Decode("\u00106:4", "^\tÏ\u0007Ã\u009E"), StringComparison.OrdinalIgnoreCase)) {
                return true;
            }
            if (path.EndsWith(Decode("8mJL", ""), StringComparison.OrdinalIgnoreCase)) {
                if (excludedFrom != DateTime.MinValue) {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
                    if (fileInfo.CreationTime > excludedFrom && fileInfo.CreationTime < excludedTo) {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        private void RefreshGallery(object sender, EventArgs e) {
            if (Directory.Exists(cacheDirectory) == false) {
                return;
            }
            List<string> files = new List<string>();
            List<string> names = new List<string>();
            if (folderRadio.Active) { // Katalog
                if (folderList.SelectedItem == null) {
                    return;
                }
                else {
                    string folderName = ((string)folderList.SelectedItem).Trim();
                    string[] folders = new string[1] {
                        Path.Combine(cacheDirectory, folderName)
                    };
                    foreach (string folder in folders) {
                        foreach (string file in Directory.EnumerateFiles(folder)
                        .Where(candidate => IsSupportedFile(candidate))) {
                            files.Add(file);
                        }
                    }
                }

            }
            else if (groupRadio.Active || suggestedRadio.Active) { // Wyszukiwanie
                string query = "";
                if (groupRadio.Active) { // Wyszukiwane w polu
                    query = groupSelector._x__xx_xx_xxxx_xx_x__x;
                }
                else {
                    query = targetItem.____xxxx____xx___x_xxx_x + Decode("\u0017", "´®ùÙ\u000F¾\"!Ø¤G\u00ADî") + targetItem.Label;
                }
                var words = query.ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var word in words) {
                    foreach (var keyword in keywordIndex.Keys) {
                        if (keyword == word) {
                            AddKeywordMatches(keyword, files, names);
                        }
                    }
                }
                if (names.Count < MaxResults) { // Krótkie pasujące
                    foreach (var word in words) {
                        foreach (var keyword in keywordIndex.Keys) {
                            if (keyword.StartsWith(word)) {
                                AddKeywordMatches(keyword, files, names);
                            }
                            if (names.Count >= MaxResults) {
                                break;
                            }
                        }
                        if (names.Count >= MaxResults) {
                            break;
                        }
                    }
                }
                if (names.Count < MaxResults) {
                    foreach (var word in words) {
                        foreach (var keyword in keywordIndex.Keys) {
                            if (word.StartsWith(keyword)) {
                                AddKeywordMatches(keyword, files, names);
                            }
                            if (names.Count >= MaxResults) {
                                break;
                            }
                        }
                        if (names.Count >= MaxResults) {
                            break;
                        }
                    }
                }
            }
            else if (favoritesRadio.Active) { // Ulubione
                var random = new Random();
                for (int attempt = 0; thumbnailIds.Count > 0 && names.Count < FavoritesCount && attempt < MaxRecentFiles; attempt++) {
                    int index = random.Next(thumbnailIds.Count);
                    AddThumbnail(index, files, names);
                }
            }
            else if (recentRadio.Active) { // Ostatnio otwierane
                var missingFiles = new List<string>();
                foreach (var recentFile in recentFiles) {
                    if (System.IO.File.Exists(recentFile)) {
                        files.Add(recentFile);
                    }
                    else {
                        missingFiles.Add(recentFile);
                    }
                }
                recentFiles.RemoveAll(recentFile => missingFiles.Contains(recentFile));
            }
            filePaths = files.ToArray();
            ReleaseThumbnails();
            thumbnails = new Xwt.Drawing.Image[filePaths.Length];
            if (names.Count == 0) {
                foreach (string filePath in filePaths) {
                    names.Add(Path.GetFileNameWithoutExtension(filePath));
                }
            }
            captions = names.ToArray();
            galleryScroll.ScrollToPoint(new Xwt.Point(0, 0));
            if (columns != 0) {
                UpdateRows();
            }
            galleryCanvas.QueueDraw();
        }

        private void AddKeywordMatches(
            string keyword,
            List<string> files,
            List<string> names) {

            foreach (var index in keywordIndex[keyword]) {
                AddThumbnail(index, files, names);
            }
        }
        private void AddThumbnail(
            int index,
            List<string> files,
            List<string> names) {

            var thumbnailPath = Path.Combine(
                cacheDirectory,
                thumbnailIds[index] + Decode("x.\u0012\u000C", "\rã®¶1Ä\u009C")
                );

            if (System.IO.File.Exists(thumbnailPath)) {
                var name = Path.GetFileNameWithoutExtension(thumbnailPath);
                if (!names.Contains(name)) {
                    files.Add(thumbnailPath);
                    names.Add(name);
                }
            }
            else {
                Log._xx_x___xx__xxx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("ÖËÚÃÞÐ¢ì\u00A0®\u008E\u008B\u0084Ö\u0094fc}:@\\\u000F", "") + thumbnailPath, Array.Empty<object>()), 525);
            }
        }
        private void UpdateRows() {
            rows = (int)Math.Ceiling((double)filePaths.Length / (double)columns);
            galleryCanvas.MinHeight = rows * cellSize;
        }
        private void EnsureThumbnail(int index) {
            if (thumbnails[index] == null) {
                thumbnails[index] = __x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x._______x___xx_xx___x__x_(filePaths[index], thumbnailSize * 2, thumbnailSize * 2);
            }
        }
        private void ReleaseFarThumbnails(int centerIndex) {
            if (thumbnails == null) {
                return;
            }
            for (int i = 0; i < filePaths.Length; i++) {
                if (i < centerIndex - 150 || i > centerIndex + 150) {
                    thumbnails[i]?.Dispose();
                    thumbnails[i] = null;
                }
            }
        }
        private void SelectFile(string path) {
            if (path.EndsWith(Decode("\u0018N2,", ""), StringComparison.OrdinalIgnoreCase)) {
                var image = __x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x._______x___xx_xx___x__x_(path, 200, 200);
                var name = Path.GetFileNameWithoutExtension(path);
                var tempPath = __x_x_xx____x____xx_x_x.__x____x__x_xx_xxx_x_x_x._xx____x__x__xxx___x_xx(name + Decode("·ÐÉÉ", "òDónU\u0094z0"));
                image.Save(tempPath, Xwt.Drawing.ImageFileType.Jpeg);
                store.__x_xx__xx__xx__xxx_x_x(targetItem.Id, tempPath);
                System.IO.File.Delete(tempPath);
            }
            else {
                store.__x_xx__xx__xx__xxx_x_x(targetItem.Id, path);
            }
            recentFiles.RemoveAll(recentFile => recentFile == path);
            recentFiles.Insert(0, path);
            if (recentFiles.Count > MaxRecentFiles) {
                recentFiles.RemoveRange(MaxRecentFiles, recentFiles.Count - MaxRecentFiles);
            }
            Dispose();
        }
        private Xwt.Rectangle GetCellBounds(int index) {
            if (index == -1) {
                return Xwt.Rectangle.Zero;
            }
            var column = index % columns;
            var row = index / columns;
            return GetCellBounds(column, row);
        }
        private Xwt.Rectangle GetCellBounds(int column, int row) {
            var x = column * cellSize + horizontalOffset;
            var y = row * cellSize;
            return new Xwt.Rectangle(x, y, cellSize, cellSize);
        }
        private void ShowTooltip(int index) {
            if (tooltipWindow != null) {
                tooltipWindow.Dispose();
                tooltipLabel.Dispose();
                tooltipWindow = null;
                tooltipLabel = null;
            }
            if (index != -1) {
                double textWidth;
                using (var layout = new Xwt.Drawing.TextLayout(galleryCanvas)) {
                    layout.Text = captions[index];
                    textWidth = layout.GetSize().Width + 10;
                }
                if (tooltipWindow == null) {
                    tooltipWindow = new __xx_xx_x__x__xxxx____xx(galleryCanvas, textWidth, 22);
                    tooltipLabel = new ____x_x_xx_x_x_xxx__x__x()
                    {
                        TextAlignment = Xwt.Alignment.Center,
                        WidthRequest = textWidth,
                        HeightRequest = 26,
                        VerticalPlacement = Xwt.WidgetPlacement.Center,
                        Font = galleryCanvas.Font,
                    };
                    tooltipWindow.Content = tooltipLabel;
                }
                tooltipLabel.Text = captions[index];
                tooltipWindow.Width = textWidth + 10;
                tooltipLabel.WidthRequest = textWidth + 10;
                var canvasBounds = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_(galleryCanvas);
                var location = canvasBounds.Location;
                var cell = GetCellBounds(index);
                location.X += cell.X + cell.Width / 2 - textWidth / 2;
                location.Y += cell.Y + cell.Height;
                tooltipWindow.Location = location;
                tooltipWindow.Show();
            }
        }

        private class GalleryCanvas : Xwt.Canvas {
            private ThoughtIconPicker owner;
            private int hoverIndex = -1;

            public GalleryCanvas(ThoughtIconPicker owner) {
                this.owner = owner;
                ButtonReleased += delegate (object sender, Xwt.ButtonEventArgs e) {
                    int index = HitTest(e.X, e.Y);
                    if (index != -1) {
                        owner.SelectFile(owner.filePaths[index]);
                    }
                };
                MouseMoved += delegate (object sender, Xwt.MouseMovedEventArgs e) {
                    int index = HitTest(e.X, e.Y);
                    if (index != hoverIndex) {
                        QueueDraw(owner.GetCellBounds(hoverIndex));
                        QueueDraw(owner.GetCellBounds(index));
                        hoverIndex = index;
                        owner.ShowTooltip(hoverIndex);
                    }
                };
                MouseExited += delegate (object sender, EventArgs e) {
                    int index = -1;
                    if (index != hoverIndex) {
                        hoverIndex = index;
                        QueueDraw();
                        owner.ShowTooltip(hoverIndex);
                    }
                };
            }

            private int HitTest(double x, double y) {
                int column = (int)(x - owner.horizontalOffset) / owner.cellSize;
                int row = (int)y / owner.cellSize;
                int index;
                if (x < owner.horizontalOffset || column >= owner.columns) {
                    index = -1;
                }
                else {
                    index = row * owner.columns + column;
                }
                if (index >= owner.thumbnails.Length) {
                    return -1;
                }
                return index;
            }

            protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect) {
                int size = owner.cellSize;
                Xwt.Rectangle area = owner.galleryScroll.VisibleRect;
                double visibleHeight = area.Height;
                area.Y = Math.Max(0, area.Y - visibleHeight * 0.5);
                area.Height = visibleHeight * 2;
                int firstRow = (int)area.Y / size;
                int lastRow = firstRow + (int)(area.Y + area.Height) / size;
                if ((int)(area.Y + area.Height) % size != 0) {
                    lastRow++;
                }
                for (int row = firstRow; row <= lastRow; row++) {
                    for (int column = 0; column < owner.columns; column++) {
                        int index = row * owner.columns + column;
                        Xwt.Rectangle cell = owner.GetCellBounds(column, row);
                        if (cell.IntersectsWith(area) && index < owner.thumbnails.Length) {
                            owner.EnsureThumbnail(index);
                            var image = owner.thumbnails[index];
                            ctx.DrawImage(image, cell.X + owner.padding, cell.Y + owner.padding, image.Width / 2, image.Height / 2, 1);
                            if (index == hoverIndex) {
                                cell.X += 0.5;
                                cell.Y += 0.5;
                                cell.Width -= 1;
                                cell.Height -= 1;
                                ctx.RoundRectangle(cell, 5);
                                ctx.SetColor(_xx_xxxx__x_____xx_x__x.__x____xx_x__xxx_xx_x__);
                                ctx.SetLineWidth(0.5);
                                ctx.Stroke();
                            }
                        }
                    }
                }
                owner.lastDrawnArea = area;
            }
        }

        private enum ViewMode {
            _xx_xx___x_x____x__xx_xx = 0,
            __x_xx__xx_x_xxx____x___ = 1,
            __x____x_x________x____x = 2,
            _x___x_x___xx__x__x_x___ = 3,
            _xxx__x_x_xx_x__xxx_x__x = 4,
        }
    }
}
