/*
 * Runs a popup window that fills a scrollable grid with icon images from an icon directory. When
 * one is clicked, it hands that icon's path, or a temporary JPEG copy, together with
 * targetThought.Id to a method on brain. The grid contents come from one of five sources picked
 * through a radio group: a selected category subfolder, the text of the search entry, the target
 * thought's own text, random picks from a static name list, or a persisted recent list.
 * RefreshIcons rebuilds the parallel iconPaths and iconLabels arrays and resets the image cache,
 * and IconCanvas draws only rows near the visible area, loading images lazily while scroll
 * handling releases far-away ones. Search text, source choice, category and recent list are read
 * from a shared settings object at startup and written back on disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Xwt;
using Ixlerio;
using Xwt.Drawing;
using Newtonsoft.Json;
using WelreLio;
using WelreLio.Core.DataExchange.Converters;
using Rectangle = Xwt.Rectangle;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class _x_x_x_xx_____x_x_x_x__x : RoundedPopupWindow
    {
        private const int MaxIconCount = 72;
        /// <summary>
        /// Caps the persisted recent list at 144 entries in ApplyIcon and also bounds the number of
        /// random draws in RefreshIcons.
        /// </summary>
        private const int MaxRecentCount = 144;
        private const Boolean DebugDrawing = false;

        private const int MaxSearchResults = 72;
        private const int MinSearchResults = 5;
        private const Boolean DebugSearch = false;
        /// <summary>
        /// Side of one square grid cell in pixels, set in BuildUI to iconSize plus padding on both
        /// sides: 40 + 3 * 2 = 46.
        /// </summary>
        private int cellSize;
        /// <summary>
        /// Left margin that centres the columns in the visible width; recomputed in
        /// OnVisibleRectChanged and used by GetCellRect and HitTest.
        /// </summary>
        private int gridOffsetX;

        /// <summary>
        /// Values are stored by name with ToString in Dispose and parsed back with Enum.TryParse in
        /// Initialize, so renaming a member makes an older saved choice fall back to the category
        /// source.
        /// </summary>
        private enum IconSource
        {
            _x___x__x_x_xx____xx____,
            ___xxxxx_x_x_xxxxx,
            __xxxxx__x__xxx_xxx_x_x_,
            _x_____x____xx__x__,
            __x_xxxx_xxxxx_xx_x__x
        }

        private WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx targetThought;
        private WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx brain;
        
        private ListBox categoryList;
        private RadioButtonGroup sourceGroup;
        private _x_x__xx_xxx_xx__x___x_ shuffleButton;
        private HBox mainBox;
        private ScrollView iconScrollView;
        private IconCanvas iconCanvas;

        private const int PreviewSize = 300;

        /// <summary>
        /// Lazy image cache parallel to iconPaths; a null slot means not loaded yet or released by
        /// ReleaseDistantImages, and the whole array is replaced on every refresh.
        /// </summary>
        private Image[] iconImages;

        private ___x__x__x____xx_x___x_x categoryRadio;

        private ___x__x__x____xx_x___x_x searchRadio;
        private ___x__x__x____xx_x___x_x thoughtNameRadio;
        private ___x__x__x____xx_x___x_x randomRadio;

        private ___x__x__x____xx_x___x_x recentRadio;

        private IconSource currentSource;

        /// <summary>
        /// At most one tooltip window exists; ShowTooltip and DisposeImages dispose it together
        /// with its label and null both.
        /// </summary>
        private ____x_xxx_xx____x_x___xx tooltipWindow;
        private _x_x__xxxx_x_xx_xx_x____ tooltipLabel;
        public override bool ShouldPreventActionItemCommands
        {
            get
            {
                return true;
            }
        }

        private int iconSize = 40;
        private int iconPadding = 3;

        /// <summary>
        /// Parallel to iconPaths after each refresh: entry i names the icon at path i and is the
        /// text the tooltip shows.
        /// </summary>
        private string[] iconLabels = new string[0];
        private String[] iconPaths = new String[0];

        private WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ searchEntry;

        /// <summary>
        /// Most recent first; ApplyIcon moves a picked path to the front, and RefreshIcons removes
        /// paths whose files no longer exist.
        /// </summary>
        private List<String> recentIcons = new List<String>();

        static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Decode("", "\u0012FtùwT\u0087(gqB"));

        /// <summary>
        /// Bounds of a two-minute window around the reference file's creation time; files with the
        /// second accepted extension created strictly inside it are skipped by IsIconFile. MinValue
        /// means no window is set.
        /// </summary>
        DateTime excludeFrom = DateTime.MinValue;
        DateTime excludeUntil = DateTime.MinValue;
        /// <summary>
        /// Shared by every instance and loaded once per process; AddIconByIndex appends a suffix to
        /// an entry to get a file path, and keywordIndex refers to entries by position.
        /// </summary>
        static List<string> iconNames = new List<string>();

        /// <summary>
        /// Maps a keyword to positions in iconNames. RefreshIcons lowercases the search words
        /// before comparing, so only lowercase keys can match them.
        /// </summary>
        static Dictionary<string, List<int>> keywordIndex = new Dictionary<string, List<int>>();

        private _x_x__xxxx_x_xx_xx_x____ hintLabel;
        private String iconDirectory;
        /// <summary>
        /// Order matters: the saved recent list is read before BuildUI so the recent option is made
        /// insensitive when it is empty, and Initialize must follow BuildUI because it fills
        /// categoryList and restores saved choices onto the widgets BuildUI creates.
        /// </summary>
        public _x_x_x_xx_____x_x_x_x__x(Widget ___xxxxx__x_xx_____xx___,
                            WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx _xxx_xx__xxx___x__x___xx,
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx _x_x__xx_x__x_x__xxxxxxx)
                            : base (___xxxxx__x_xx_____xx___)
        {
            targetThought = _x_x__xx_x__x_x__xxxxxxx;
            brain = _xxx_xx__xxx___x__x___xx;
            // Deserializes only when a saved JSON string exists; otherwise recentIcons keeps its
            // empty list.
            if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_xxx___xx_xx_xxxxxx_.Length > 0)
            {
                recentIcons = JsonConvert.DeserializeObject<List<String>>(_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_xxx___xx_xx_xxxxxx_);
            }
            BuildUI();
            Initialize();
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Zero until the scroll view first reports a visible rect with height; RefreshIcons skips
        /// the row computation while it is zero.
        /// </summary>
        private int columnCount;
        private int rowCount;

        /// <summary>
        /// The expanded area covered by the last OnDraw; OnVisibleRectChanged queues a full redraw
        /// only when the new view leaves it or the width changes.
        /// </summary>
        private Xwt.Rectangle lastVisibleRect;

        /// <summary>
        /// Name of a file inside the icon directory whose creation time, when the file exists,
        /// defines the exclusion window used by IsIconFile.
        /// </summary>
        private static readonly String referenceFileName = Decode("f@\\Q\"&\"w\u001D\u000F\u001F\u0010[¡»Ï£¦\u008BÜÝÝ", "\u0015°=$\u0081(ôZææ¡\"è");

        /// <summary>
        /// Saves the recent list as JSON, the current source by enum name and the search text to
        /// the shared settings, then disposes the base window, and only after that releases cached
        /// images and the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_xxx___xx_xx_xxxxxx_ = JsonConvert.SerializeObject(recentIcons);
            _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._xxx__xx______xx_xx__x_ = currentSource.ToString();
            _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_xx__x_x______x_x_xx__ = searchEntry.__x_x_____xx__xx_xx_xxx_;
            
            base.Dispose(disposing);
            DisposeImages();
        }

        /// <summary>
        /// Because of the early return, the tooltip is disposed here only while an image array
        /// exists.
        /// </summary>
        private void DisposeImages()
        {
            if (iconImages == null)
            {
                return;
            }
            foreach (Image image in iconImages)
            { image?.Dispose(); }

            // Nulling the array lets ReleaseDistantImages and a second call here see that the
            // cache is gone.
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
        /// Stores the selected category name, or null when none is selected, so Initialize can
        /// reselect it next time.
        /// </summary>
        private void OnDisposed(Object sender, EventArgs e)
        {
            String a = (String) categoryList.SelectedItem;
            _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__xx___xx____xxxxx_x_xx = a;
        }

        private void BuildUI()
        {
            // Windows gets a shorter, wider window; both sizes then grow by 20 pixels, e.g. 424 +
            // 20 = 444 high and 590 + 20 = 610 wide on Windows.
            Height = WelreLio.Common.ClientInfo.IsWindows ? 424 : 432;
            Height += 20;
            Width = WelreLio.Common.ClientInfo.IsWindows ? 590 : 570;
            Width += 20;

            cellSize = iconSize + iconPadding * 2;
            
            var a = new Canvas ();
            Content = a;

            mainBox = new HBox { Spacing = 0};
            // mainBox sits 5 pixels in from each edge, so it is 10 pixels smaller than the window
            // in both directions.
            a.AddChild(mainBox, new Rectangle(5, 5, Width-10, Height-10));

            _xxxxx_____x_xxxx___x.Platform.__x_xx_x_xx___xx_xx_x_x_(a, true);

            // Left column of fixed width 180 holding the source options, search entry, shuffle
            // button, hint and category list.
            var s = new VBox { WidthRequest = 180, Margin = 5};
            mainBox.PackStart(s);

            // All five options share this group so only one is active at a time, and its change
            // event drives OnSourceChanged.
            sourceGroup = new RadioButtonGroup();
            categoryRadio = new ___x__x__x____xx_x___x_x (
                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (Decode("\u0089½º\u008E\u0086\u0097Ù·ebz5`[_@M ","r×\u0084þ8"), 0, false))
                {
                    Group = sourceGroup
                };
            searchRadio = new ___x__x__x____xx_x___x_x (
                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("wS $ 1s-\u0008\u001D\u0017®ÔëôîÀÂ",""), 0, false))
                {
                    Group = sourceGroup
                };
            thoughtNameRadio = new ___x__x__x____xx_x___x_x (
                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("","Åu¹p"), 0, false))
                {
                    Group = sourceGroup
                };
            randomRadio = new ___x__x__x____xx_x___x_x (
                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (Decode("","àóN4c£,\u0008\u0094"), 0, false))
                {
                    Group = sourceGroup
                };
            recentRadio = new ___x__x__x____xx_x___x_x (
                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("","^\"Ï±«\u009EïÈ»¢5Q\\"), 0, false))
                {
                    // The recent option can only be chosen when the recent list loaded in the
                    // constructor is non-empty.
                    Group = sourceGroup,
                    Sensitive = recentIcons.Count > 0
                };

            s.PackStart(categoryRadio);
            s.PackStart(searchRadio);
            s.PackStart(thoughtNameRadio);
            s.PackStart(randomRadio);

            s.PackStart(recentRadio);

            searchEntry = new WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____(Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___.__xx_xx_xx_x_xx__x__x__, true, false, true);
            searchEntry.____x_xx_x_xx_xxx_x__x_ = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("",""), 0, false);
            // This search entry event is wired straight to RefreshIcons, so the grid is rebuilt
            // whenever it fires, not only on source changes.
            searchEntry.____xx__x_x_xxxxx_x_xx_x += RefreshIcons;
            s.PackStart(searchEntry);


            shuffleButton = new _x_x__xx_xxx_xx__x___x_ (
                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", ":czVy\u0085\\\u0084/"), 0, false));
            // Shuffle simply reruns RefreshIcons; with the random source active this draws a new
            // random set.
            shuffleButton.Clicked += OnShuffleClicked;
            s.PackStart(shuffleButton);

            hintLabel = new _x_x__xxxx_x_xx_xx_x____ (){ Wrap = WrapMode.Word };
            s.PackStart(hintLabel);

            categoryList = new _xx__x__x__x___x_xx__x_x {
                ExpandVertical = true,
                HeightRequest = WelreLio.Common.ClientInfo.IsWindows ? 315 : 315
            };
            s.PackStart(categoryList);

            // Horizontal scrolling is off so that the column count follows the visible width; the
            // background shade depends on the theme.
            iconScrollView = new _x_xx____xx_xx__xx_x_x__ {
                BackgroundColor = _xxxxx_____x_xxxx___x.IsDarkTheme ? new Xwt.Drawing.Color (0.25, 0.25, 0.25) : new Xwt.Drawing.Color (0.75, 0.75, 0.75),
                Margin = 1,
                MarginLeft = 0,
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Automatic
            };
            // IconCanvas keeps a reference to this window and reads its grid fields directly for
            // hit testing and drawing.
            iconCanvas = new IconCanvas (this);
            iconScrollView.Content= iconCanvas;
            mainBox.PackStart(iconScrollView, true);
            mainBox.HeightRequest = 325;

            // Called once before the handler is attached, so the column count is set if the scroll
            // view already has a size; with zero height it returns at once.
            OnVisibleRectChanged(null, EventArgs.Empty);
            iconScrollView.VisibleRectChanged += OnVisibleRectChanged;
            sourceGroup.ActiveRadioButtonChanged += OnSourceChanged;
            categoryRadio.Active = true;
            // Makes widget visibility match the default category source. At this point
            // iconDirectory is still null, so the RefreshIcons call returns at its
            // Directory.Exists check.
            OnSourceChanged(null, EventArgs.Empty);
        }

        private void OnShuffleClicked(Object sender, EventArgs e)
        {
            RefreshIcons( null, EventArgs.Empty );
        }

        /// <summary>
        /// Shows only the controls that belong to the active source, sets the hint text and focus,
        /// records the source in currentSource for saving, and rebuilds the grid. The checks are
        /// separate ifs, but the radio group keeps one option active, so one branch applies.
        /// </summary>
        private void OnSourceChanged(Object sender, EventArgs e)
        {
            searchEntry.Visible = searchRadio.Active;
            // The hint is hidden only for the category source, which shows the category list
            // instead.
            hintLabel.Visible = searchRadio.Active || thoughtNameRadio.Active || recentRadio.Active || randomRadio.Active;
            categoryList.Visible = categoryRadio.Active;

            shuffleButton.Visible = randomRadio.Active;

            if (searchRadio.Active)
            {
                hintLabel.Text = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("þ¨©£¹ºÊ¢\u0091\u0096o&\\s|VHZp.4:')\0\u001E\u0018\u0017\u0011õ","\u0098ÃñlZM¯É"), 0, false);
                searchEntry.SetFocus();
                searchEntry._x_xxxxxxxx__xx____x_x_();
                currentSource = IconSource.___xxxxx_x_x_xxxxx;
            }
            if (thoughtNameRadio.Active)
            {
                hintLabel.Text = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("8êëý÷ø\u0088ä×Ô¬ç\u0083¢¹\u0082\u0089\u0080\u008EKgcclPOGS.&<",""), 0, false);
                iconScrollView.SetFocus();
                currentSource = IconSource._x___x__x_x_xx____xx____;
            }
            if (randomRadio.Active)
            {
                hintLabel.Text = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("BduwMN\u001E~]*\"}\u0008\0\u0006\u000B\u0019\u0010ÍåáíÒÒÍÁÕ¬¤¢","g¸Ú\u000BË+\u001A"), 0, false);
                shuffleButton.SetFocus();
                currentSource = IconSource._x_____x____xx__x__;
            }
            if (recentRadio.Active)
            {
                hintLabel.Text = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("AervNO\u0001\u007F^+%|\u000B\u0005\u0004\u000B\u001B\u0008ÊäâìíÓÎÀÒ\u00AD§£","öÊç[Æ\u0016N"), 0, false);
                iconScrollView.SetFocus();
                currentSource = IconSource.__x_xxxx_xxxxx_xx_x__x;
            }
            if (categoryRadio.Active)
            {
                categoryList.SetFocus();
                currentSource = IconSource.__xxxxx__x__xxx_xxx_x_x_;
            }
            RefreshIcons( null, EventArgs.Empty );
        }


        /// <summary>
        /// Categories are loaded before the selection handler is attached, so filling the list
        /// triggers no refreshes; restoring the source and then the category selection can each
        /// trigger RefreshIcons through the radio and list events.
        /// </summary>
        private void Initialize()
        {
            LoadIconSources();
            categoryList.SelectionChanged += RefreshIcons;

            // The search text is restored before the source, so a restored search source shows
            // results for that text.
            searchEntry.__x_x_____xx__xx_xx_xxx_ = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_xx__x_x______x_x_xx__;

            IconSource savedSource;
            // If the saved name does not parse, the category source set in BuildUI stays active.
            if (Enum.TryParse<IconSource>(_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._xxx__xx______xx_xx__x_, out savedSource))
            {
                switch (savedSource)
                {
                    case IconSource.__xxxxx__x__xxx_xxx_x_x_: categoryRadio.Active = true; break;
                    case IconSource.___xxxxx_x_x_xxxxx:
                        searchRadio.Active = true; break;
                    case IconSource.__x_xxxx_xxxxx_xx_x__x:
                        recentRadio.Active = true; break;
                    case IconSource._x___x__x_x_xx____xx____:
                        thoughtNameRadio.Active = true; break;
                    case IconSource._x_____x____xx__x__:
                        randomRadio.Active = true; break;
                    default:
                        break;
                }
            }

            var activeName = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__xx___xx____xxxxx_x_xx;
            // Reselects the saved category if it still exists, otherwise the first row, and
            // nothing when no category was found.
            if (categoryList.Items.Contains(activeName))
            {
                categoryList.SelectedItem = activeName;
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
        /// Resolves the icon directory, sets the exclusion window from the reference file, adds
        /// each subfolder holding at least one accepted icon file as a category, and loads the
        /// static name list and keyword index. A missing directory is logged and leaves the
        /// category list empty, after which RefreshIcons does nothing.
        /// </summary>
        private void LoadIconSources()
        {
            iconDirectory = _xxxxx_____x_xxxx___x._xx_xx__xxx___xxx_x_x__x._xx__x_xx___xx_xx___x_x_();
            if (!Directory.Exists(iconDirectory))
            {
                Logger._____xx___xx_x_x_xx_x_x_(
                    WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                        Decode("1êùâññÁ\u008DÝØ\u00AD§ð±±\u0089\u0088\u0096\u00888)","\u001A\u0083*´ð") + iconDirectory), 316);
                return;
            }

            {
                var referencePath = Path.Combine(iconDirectory, referenceFileName);
                if (File.Exists(referencePath))
                {
                    var file = new FileInfo(referencePath);
                    Logger._xxxxxxx__xxxxxxx____xx(
                        WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                            Decode("qQ0\"7z\u000E\u0004\u000BV\u0014çäü¹ÆÎÂÐ\u009C","Iäð\u0018Þì") + referencePath + 
                            Decode("\u001C\u0019\u0017.\"9|\u000B\u0003\u0015\u001D_öãó»ÄÀÜÒÍå¯¡¿\u0080\u009C\u008A\u0092Ýjb3tDI]\u0016I,.r*\u0001\n\u000BU\u0008êçô¸þÕ\u008DÀÓ«ºð±·\u0089\u0089ßÚ","")
                            + String.Format("{0}", file.CreationTime) + Decode("3","¤çµÚs\u0083\u000C'")), 323);

                    // Example: a reference file created at time T gives a window from T minus one
                    // minute to T plus one minute.
                    excludeFrom = file.CreationTime - TimeSpan.FromMinutes(1);
                    excludeUntil = excludeFrom + TimeSpan.FromMinutes(2);
                }
            }


            var directories = Directory.EnumerateDirectories(iconDirectory)
                .ToList();
            // Sorted as full paths with the default string comparer; since they share one parent,
            // this orders the categories by folder name.
            directories.Sort();

            foreach (var directory in directories)
            {
                // A folder counts only if IsIconFile accepts at least one of its files, so a
                // folder whose files all fall in the exclusion window is left out.
                var hasIcons = Directory.EnumerateFiles(directory)
                    .Where (f => IsIconFile(f))
                    .Any ();
                if (hasIcons)
                {
                    // Add item to list box
                    String namePrefix = "";

                    var directoryName = Path.GetFileName (directory);
                    categoryList.Items.Add (namePrefix + directoryName);
                }
            }
            // Load the icon index only once
            if (iconNames.Count == 0)
            {
                // Guarded by the iconNames count alone: if the names file was missing, loading is
                // attempted again when the next window opens.
                var namesPath = Path.Combine(
                    iconDirectory,
                    Decode("¼ÝÅîÍÌÜíäüÄÌÐÙÁÍÍÑ", "t·\u0095£\u0085±r÷N4c£,\u0008\u0094"));
                if (File.Exists(namesPath))
                {
                    iconNames = JsonConvert.DeserializeObject<List<String>>(File.ReadAllText(namesPath, System.Text.Encoding.UTF8));
                }
                else
                {
                    Logger._____xx___xx_x_x_xx_x_x_(
                        WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                            Decode("ÒÝÓÒÙÜ\u0086\u009DÍÂÁ²Æ¦¤¤¦¹¹÷ñó­","öºZãÉ\u008D\u001Dµã") + namesPath), 346);
                }
                var indexPath = Path.Combine(
                    iconDirectory,
                    Decode("º¢¢°¼¼¢¡¡¨¹¼ÆÉÉ£¯³°", "blü\u0018\u009D"));
                if (File.Exists(indexPath))
                {
                    var indexJson = File.ReadAllText(indexPath, System.Text.Encoding.UTF8);
                    keywordIndex =
                        JsonConvert.DeserializeObject<Dictionary<String, List<int>>>(indexJson);
                }
                else
                {
                    Logger._____xx___xx_x_x_xx_x_x_(
                        WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                            Decode("Çíøðø×Úü\u008DìÚ\u0081´¬î¨","êçú\u009FÊÊ")
                            + indexPath), 353);
                }
            }
        }

        /// <summary>
        /// Accepts two extensions, ignoring case. The first is always accepted; the second is
        /// rejected only when an exclusion window is set and the file's creation time lies strictly
        /// inside it, which costs a FileInfo lookup per file.
        /// </summary>
        private bool IsIconFile(String path)
        {
            if (path.EndsWith (Decode("Òw}u","EÇ-Â\u0088ÑÐe"),
                StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (path.EndsWith (Decode("(}z|","\u0084ßþ¢µI~þ"), StringComparison.OrdinalIgnoreCase))
            {
                if (excludeFrom != DateTime.MinValue)
                {
                    var file = new FileInfo(path);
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
        /// Builds new path and label lists for the active source, swaps them into iconPaths and
        /// iconLabels, replaces the image cache with an empty array of the same length, scrolls to
        /// the top, resizes the canvas and queues a redraw. It changes nothing when the directory
        /// is missing or, in category mode, no category is selected.
        /// </summary>
        void RefreshIcons( Object sender, EventArgs e )
        {
            if (!Directory.Exists(iconDirectory))
            {
                return;
            }

            var paths = new List<String>();

            var labels = new List<String>();

            if (categoryRadio.Active)
            {
                if (categoryList.SelectedItem == null)
                {
                    return;
                }
                var category = ((String)categoryList.SelectedItem).Trim();
                // One folder, the selected category; each accepted file becomes a path, while
                // labels stay empty so they are later taken from file names.
                foreach (var folder in new[]
                {

            Path.Combine(iconDirectory, category)
                    
                })
                {
                    var files = Directory.EnumerateFiles(folder)
                        .Where(f => IsIconFile(f));

                    foreach (var file in files)
                    {
                        paths.Add(file);
                    }
                }
            }
            else if (searchRadio.Active || thoughtNameRadio.Active)
            {
                String searchText = "";
                if (searchRadio.Active)
                {
                    searchText = searchEntry.__x_x_____xx__xx_xx_xxx_;
                }
                else
                {
                    if (thoughtNameRadio.Active)
                    {
                        // Both text fields of the target thought are joined with a space so a word
                        // from either can match.
                        searchText = targetThought._xx___x_xx_xxx__xxx_xx__ + " " + targetThought.Label;
                    }
                }
                // Lowercased and split on spaces only, with empty pieces from repeated spaces
                // dropped, e.g. "Red  Car" gives "red" and "car".
                var words = searchText.ToLowerInvariant().Split(new[] {' '},
                    StringSplitOptions.RemoveEmptyEntries);
                // First pass: exact keyword matches, with no cap on how many icons they add.
                foreach (var word in words)
                {
                    foreach (var keyword in keywordIndex.Keys)
                    {
                        if (keyword == word)
                        {
                            AddKeywordIcons(keyword, paths,
                                labels);
                        }
                    }
                }
                // Second pass, run only while fewer than 72 labels exist: keywords that start with
                // a search word, e.g. word "car" matches keyword "cart". A keyword's whole list is
                // added before the check, so the count can pass 72.
                if (labels.Count < 72)
                {
                    foreach (var word in words)
                    {
                        foreach (var keyword in keywordIndex.Keys)
                        {
                            if (keyword.StartsWith(word))
                            {
                                AddKeywordIcons(keyword, paths,
                                    labels);
                            }

                            if (labels.Count >= 72)
                            {
                                break;
                            }
                        }
                        if (labels.Count >= 72)
                        {
                            break;
                        }
                    }
                }
                // Third pass: keywords that are a prefix of a search word, e.g. keyword "car"
                // matches word "cars". Exact keywords also match the later passes, but
                // AddIconByIndex skips labels already present, so they add nothing twice.
                if (labels.Count < 72)
                {
                    foreach (var word in words)
                    {
                        foreach (var keyword in keywordIndex.Keys)
                        {
                            if (word.StartsWith(keyword))
                            {
                                AddKeywordIcons(keyword, paths,
                                    labels);
                            }
                            if (labels.Count >= 72)
                            {
                                break;
                            }
                        }
                        if (labels.Count >= 72)
                        {
                            break;
                        }
                    }
                }
            }
            else if (randomRadio.Active)
            {
                // Draws random positions in iconNames until 72 labels exist or 144 draws are
                // spent; repeated draws and missing files add nothing, so fewer than 72 icons can
                // result.
                var random = new Random();
                for (var attempt = 0; labels.Count < 72 && attempt < MaxRecentCount; attempt++)
                {
                    var index = random.Next (iconNames.Count);
                    AddIconByIndex(index, paths, labels);
                }
            }
            else if (recentRadio.Active)
            {
                // Missing paths are collected first and removed after the loop, since recentIcons
                // cannot change while it is being enumerated; the shortened list is what Dispose
                // saves.
                var missing = new List<String>();
                foreach (var recent in recentIcons)
                {
                    if (File.Exists(recent))
                    {
                        paths.Add(recent);
                    }
                    else
                    {
                        missing.Add(recent);
                    }
                }
                recentIcons.RemoveAll(item => missing.Contains(item));
            }

            
            // The new paths are stored before DisposeImages, and the fresh array has one null slot
            // per path for EnsureImageLoaded to fill on demand.
            iconPaths = paths.ToArray();
            DisposeImages();
            iconImages = new Image[iconPaths.Length];

            // Category and recent sources add no labels, so they are derived from file names here;
            // search and random add one label per path themselves.
            if (labels.Count == 0)
            {
                foreach (var path in iconPaths)
                {
                    labels.Add ( Path.GetFileNameWithoutExtension (path) );
                }
            }
            iconLabels = labels.ToArray();
           
            // Back to the top, because the old scroll position has no meaning for the new list.
            iconScrollView.ScrollToPoint(new Point(0, 0));

            // Skipped until the first layout has set a column count; OnVisibleRectChanged computes
            // the height then.
            if (columnCount != 0)
            {
                UpdateCanvasHeight();
            }

            iconCanvas.QueueDraw();
        }

        /// <summary>
        /// Callers pass keys taken from keywordIndex.Keys, so the lookup finds an entry.
        /// </summary>
        private void AddKeywordIcons(string keyword, List<string> paths,
            List<string> labels)
        {
            foreach (var index in keywordIndex[keyword])
            {
                AddIconByIndex(index, paths, labels);
            }
        }

        /// <summary>
        /// Each character is XORed with (key + 7 * i) % 255, where key is the sum of the first four
        /// characters of keyText truncated to a char and i is the character position. Example: with
        /// key 100, position 0 uses 100 and position 2 uses 114. XOR undoes itself, so the same
        /// call on the result gives back the input.
        /// </summary>
        private static String Decode(String text, String keyText)
        {
            var key = (char) (keyText[0] + keyText[1] + keyText[2] +
                              keyText[3]);
            char[] result = text.ToCharArray();
            for (int i = 0; i < result.Length; i++)
                result[i] = (char) ((int) result[i] ^ ((int) key + (i * 7)) % 255);
            return new string(result);
        }

        /// <summary>
        /// Builds the path under the icon directory from iconNames[index] plus a fixed suffix. An
        /// existing file is added only when its file-name label is not yet in the list, which keeps
        /// paths and labels the same length and free of repeated names; a missing file is logged
        /// and skipped.
        /// </summary>
        private void AddIconByIndex(int index,
            List<string> paths, List<string> labels)
        {
            var iconPath = Path.Combine(
                iconDirectory,
                iconNames[index] + Decode("Ösqi",""));
            if (File.Exists(iconPath))
            {
                var label = Path.GetFileNameWithoutExtension(iconPath);
                if (!labels.Contains(label))
                {
                    paths.Add (iconPath);
                    labels.Add (label);
                }
            }
            else
            {
                Logger.__x_xx____xx__xx____x_xx(
                    WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                        Decode("","") + iconPath), 534);
            }
        }

        /// <summary>
        /// Example: 20 icons in 8 columns give Ceiling(2.5) = 3 rows and a minimum canvas height of
        /// 3 * 46 = 138 pixels, which sets the scroll range.
        /// </summary>
        private void UpdateCanvasHeight()
        {
            rowCount = (int) Math.Ceiling(iconPaths.Length / (double) columnCount);
            iconCanvas.MinHeight = rowCount * cellSize;
        }

        /// <summary>
        /// Requests twice iconSize, 80 by 80; OnDraw then draws the image at half its width and
        /// height inside the cell.
        /// </summary>
        private void EnsureImageLoaded(int index)
        {
            if (iconImages[index] == null)
            {
                iconImages[index]
                    = _xxxxx_____x_xxxx___x.Images._xxx_xx__xx__x_x__xx_x__(
                        iconPaths[index],
                        iconSize * 2,
                        iconSize * 2);
            }
        }

        /// <summary>
        /// Keeps 150 positions either side of centerIndex and disposes the rest, e.g. centre 200
        /// keeps 50 through 350. Slots are nulled so EnsureImageLoaded reloads them if they scroll
        /// back into view.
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
        /// For one particular extension, the image is loaded at 200 by 200, saved as a JPEG under a
        /// temporary name built from the file name, handed to brain with targetThought.Id and
        /// deleted; other paths are handed over unchanged. The path then moves to the front of the
        /// recent list and the window disposes itself, which saves that list.
        /// </summary>
        private void ApplyIcon(String iconPath)
        {
            if (iconPath.EndsWith (Decode("\u0086ÜÀÚ","$5\u0001N"), StringComparison.OrdinalIgnoreCase))
            {
                var image = _xxxxx_____x_xxxx___x.Images._xxx_xx__xx__x_x__xx_x__(iconPath, 200, 200);
                var name = Path.GetFileNameWithoutExtension(iconPath);

                var tempPath = _xxxxx_____x_xxxx___x._____x__xxx_xx____x__xxx.__x__xxx__xxxx_x__xxxx_(name + Decode("7PII",  "2ÓØ:+\u008A÷"));
                image.Save (tempPath, Xwt.Drawing.ImageFileType.Jpeg);
                
                brain._x_x_xxxx_xx__x_xx__xx (targetThought.Id, tempPath);
                File.Delete (tempPath);
            }
            else
            {
                brain._x_x_xxxx_xx__x_xx__xx(targetThought.Id, iconPath);
            }

            // Removing first keeps each path once, e.g. picking the third entry makes it the first
            // and shifts the two before it down by one.
            recentIcons.RemoveAll(item => item == iconPath);
            recentIcons.Insert(0, iconPath);
            if (recentIcons.Count > MaxRecentCount)
            {
                recentIcons.RemoveRange(MaxRecentCount, recentIcons.Count - MaxRecentCount);
            }
            Dispose();
        }

        /// <summary>
        /// Index -1 means no cell and yields an empty rectangle, so redraw requests for "no hover"
        /// cover nothing. Example with 8 columns: index 10 is column 2, row 1.
        /// </summary>
        private Xwt.Rectangle GetCellRect(int index)
        {
            if (index == -1)
            {
                return Rectangle.Zero;
            }
            
            var column = index % columnCount;
            var row = index / columnCount;
            return GetCellRect(column,
                row);
        }

        /// <summary>
        /// Example: with cellSize 46 and offset 16, column 2, row 1 starts at x = 108, y = 46.
        /// </summary>
        private Xwt.Rectangle GetCellRect(int column, int row)
        {
            var x = column * cellSize + gridOffsetX;
            var y = row * cellSize;
            return new Rectangle(x, y, cellSize, cellSize);
        }

        /// <summary>
        /// Always drops the previous tooltip; for a real index, it builds a new window sized to the
        /// measured label and places it centred just below the cell in screen coordinates, while -1
        /// only hides it.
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
                // measure the label text
                double textWidth;
                using (var layout = new Xwt.Drawing.TextLayout(iconCanvas))
                {
                    layout.Text = iconLabels[index];
                    // Ten pixels of slack are added to the measured width, and the window and
                    // label then get ten more.
                    textWidth = layout.GetSize().Width + 10;
                }

                if (tooltipWindow == null)
                {
                    tooltipWindow = new ____x_xxx_xx____x_x___xx(iconCanvas, textWidth, 22);
                    tooltipLabel = new _x_x__xxxx_x_xx_xx_x____ ()
                    {
                        TextAlignment = Xwt.Alignment.Center,
                        WidthRequest = textWidth,
                        HeightRequest = 26,
                        VerticalPlacement = WidgetPlacement.Center,
                        Font = iconCanvas.Font
                    };
                    tooltipWindow.Content = tooltipLabel;
                }
                
                tooltipLabel.Text = iconLabels[index];
                tooltipWindow.Width = textWidth + 10;
                tooltipLabel.WidthRequest = textWidth + 10;

                var listboxRect = _xxxxx_____x_xxxx___x.Platform.__x_x__xx___xxxxx_x_x___(iconCanvas);
                var location = listboxRect.Location;
                var rect = GetCellRect(index);
                // Example: a cell at x 62, 46 wide, with 60-pixel text puts the tooltip 62 + 23 -
                // 30 = 55 pixels right of the canvas origin, with its top at the cell's bottom
                // edge.
                location.X += rect.X + rect.Width / 2 - textWidth / 2;
                location.Y += rect.Y + rect.Height;

                tooltipWindow.Location = location;
                tooltipWindow.Show();
            }
        }

        /// <summary>
        /// Recomputes grid geometry from the visible width, frees images far from the centre of the
        /// view, and redraws when the view leaves the area last drawn. Zero height means no layout
        /// yet and is ignored.
        /// </summary>
        private void OnVisibleRectChanged( Object sender, EventArgs e ) {
            var visibleRect = iconScrollView.VisibleRect;
            if (visibleRect.Height == 0) {
                return;
            }

            int previousColumnCount = columnCount;
            columnCount = (int)visibleRect.Width / cellSize;
            // Example: width 400 holds 400 / 46 = 8 columns using 368 pixels, so the 32 spare
            // pixels become a 16-pixel left offset.
            gridOffsetX = ((int)visibleRect.Width - columnCount * cellSize) / 2;
            if (previousColumnCount != columnCount) {
                UpdateCanvasHeight();
            }

            // Index of the cell in the middle row and column of the view: a centre y of 230 with 8
            // columns gives row 5, so 5 * 8 + 4 = 44.
            int current_i = (int)(visibleRect.Top + visibleRect.Height / 2) / cellSize * columnCount + columnCount / 2;
            ReleaseDistantImages(current_i);

            if (lastVisibleRect.Width != visibleRect.Width || !lastVisibleRect.Contains(visibleRect)) {
                iconCanvas.QueueDraw();
            }
        }

        /// <summary>
        /// Draws the owner's icons into the grid, tracks the hovered cell and turns a click into
        /// ApplyIcon. It reads the owner's private fields directly, so their meaning must stay in
        /// step with the owner.
        /// </summary>
        private class IconCanvas : Canvas {
            private _x_x_x_xx_____x_x_x_x__x owner;
            private int hoverIndex = -1;

            public IconCanvas(_x_x_x_xx_____x_x_x_x__x dialog) {
                owner = dialog;
                // A release over a cell applies that icon; releases over gaps or past the last
                // icon do nothing.
                base.ButtonReleased += (sender, args) => {
                    int index = HitTest(args.X, 
                        args.Y);
                    if (index != -1) {
                        dialog.ApplyIcon(dialog.iconPaths [index]);
                    }
                };
                // Runs only when the hovered cell changes: the old and new cells are both redrawn
                // so the outline moves, and the tooltip follows.
                base.MouseMoved += (sender, args) => {
                    int index = HitTest(args.X, args.Y);
                    if (index != hoverIndex) {
                        base.QueueDraw(dialog.GetCellRect(hoverIndex));
                        base.QueueDraw(dialog.GetCellRect(index));
                        hoverIndex = index;
                        dialog.ShowTooltip(hoverIndex);
                    }
                };
                // Leaving the canvas clears the hover with a full redraw and hides the tooltip.
                base.MouseExited += (sender, args) => {
                    int index = -1;
                    if (index != hoverIndex) {
                        hoverIndex = index;
                        base.QueueDraw();
                        dialog.ShowTooltip(hoverIndex);
                    }
                };

            }

            /// <summary>
            /// The cast applies to x minus the offset before the integer division. Example with
            /// offset 16 and 8 columns: x = 110, y = 50 gives column 94 / 46 = 2, row 1 and index
            /// 10. Points left of the grid, right of the last column or past the last icon give -1.
            /// </summary>
            private int HitTest(double x, double y) {
                int column = (int) (x - owner.gridOffsetX)
                                            / owner.cellSize;
                int row = (int) y
                        / owner.cellSize;
                int index;
                if (x < owner.gridOffsetX || column >= owner.columnCount) {
                    index = -1;
                }
                else {
                    index = row * owner.columnCount + column;
                }
                if (index >= owner.iconImages.Length) {
                    return -1;
                }
                return index;
            }

            /// <summary>
            /// Draws from half a view height above the visible top over twice the view height, so
            /// rows just outside the view load ahead of scrolling. Each cell that meets this area
            /// and has an icon is loaded and drawn, and the hovered one gets a rounded outline.
            /// </summary>
            protected override void OnDraw(Xwt.Drawing.Context ctx,
                Xwt.Rectangle dirtyRect) {

                double size =
                    owner.cellSize;

                var visible = owner.iconScrollView.VisibleRect;
                var visibleHeight = visible.Height;
                // Clamped at 0 so the area never starts above the canvas.
                visible.Y = Math.Max(0, visible.Y - (visibleHeight * 0.5));
                visible.Height = visibleHeight * 2;

                double top = visible.Y;
                double height = visible.Height;
                double bottom = top + height;

                int firstRow = (int) (top
                                                   / size);
                int lastRow = firstRow + (int) (bottom
                                                                           / size);
                // A partial row at the bottom edge adds one more row.
                if ((int) bottom % size != 0) {
                    lastRow++;
                }

                for (var row = firstRow;
                    row <= lastRow;
                    row++) {
                    for (var column = 0; column < owner.columnCount; column++) {
                        var index = row*owner.columnCount+column;
                        var cellRect = owner.GetCellRect(column, row);

                        // The index check keeps the last, partly filled row from reading past the
                        // arrays.
                        if (cellRect.IntersectsWith (visible)
                            && index < owner.iconImages.Length) {

                            owner.EnsureImageLoaded
                                (index);

                            // Drawn inside the padding at half the image's pixel size.
                            ctx.DrawImage(
                                owner.iconImages[index],
                                cellRect.X + owner.iconPadding,
                                cellRect.Y + owner.iconPadding,
                                owner.iconImages[index].Width / 2,
                                owner.iconImages[index].Height / 2,
                                1);

                            if (index == hoverIndex) {
                                // Inset by half a pixel so the 0.5-wide stroke stays within the
                                // cell.
                                cellRect.X += 0.5;
                                cellRect.Y += 0.5;
                                cellRect.Width -= 1;
                                cellRect.Height -= 1;

                                ctx.RoundRectangle(
                                    cellRect,
                                    5);

                                ctx.
                                    SetColor(_x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x);
                                ctx.SetLineWidth(0.5);
                                ctx.Stroke();
                            }
                        }
                    }
                }

                // Stored so OnVisibleRectChanged can tell whether the next view still lies inside
                // the area just drawn.
                owner.lastVisibleRect = visible;
            }
        }
    }
}
