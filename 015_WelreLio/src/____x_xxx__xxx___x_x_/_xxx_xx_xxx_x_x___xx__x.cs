/*
 * Implements a picker dialog that fills a scrollable grid with icon files and assigns the clicked
 * one to the current thought. Five sources can fill the grid: one folder under the icons
 * directory, a keyword search, the thought's own text matched against the same keyword index, a
 * random sample, and the recently used list. RefreshIcons rebuilds the path and name arrays for
 * the active source and resets the lazily filled image array. OnVisibleRectChanged derives the
 * column count and offset from the view width and frees images far from view. The recent list,
 * mode, search text and selected folder are written to settings when the dialog is disposed and
 * restored on construction.
 */
using Ixlerio;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__;
using WelreLio._____xx_x__x_xxx_x__x_;
using Xwt;
using Xwt.Drawing;
using _xxxxxxxxxxx___xx___;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public partial class _xxx_xx_xxx_x_x___xx__x : _x___x_xx_xxx___xx__xx__
    {
        /// <summary>
        /// Which source fills the grid; the value is stored by name in settings and parsed back in
        /// RestoreSettings.
        /// </summary>
        private enum IconSource
        {
            __x___xxx_xxx_x__xx_x_x_,
            ___xx_xxxx_x_x_xx___x___,
            __xx_x____x_x___x____,
            __x_x__x___xxxxxxx_x__x,
            _x_x_xxx__x___x____x_x,
        }

        /// <summary>
        /// Caps both the random-mode draw attempts and the length of the recent list.
        /// </summary>
        private const int MaxIcons = 144;

        /// <summary>
        /// Side of one square grid cell in pixels: iconSize plus padding on both sides, 46 with the
        /// defaults.
        /// </summary>
        private int cellSize;

        /// <summary>
        /// Horizontal offset that centres the columns in the view, recomputed on every view change.
        /// </summary>
        private int gridOffsetX;

        private static readonly ILogger Log = __x__x__x_xxx_xxxx_x_x__.GetLogger(DecodeString("ÃöÀîÁÛ¨¦á\u0092¸\u0097\u0080\u0086\u0096q&FurJo[X,()", ""));

        private _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx thought;

        /// <summary>
        /// Static, so the icon list and keyword index are shared by every dialog instance and
        /// loaded only while the list is still empty.
        /// </summary>
        private static List<string> iconFiles = new List<string>();

        /// <summary>
        /// Maps a lowercase keyword to positions in iconFiles.
        /// </summary>
        private static Dictionary<string, List<int>> keywordIndex = new Dictionary<string, List<int>>();

        private ____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ brain;

        private ListBox folderList;

        private _x____x__x_x__xxx____x_ shuffleButton;

        private HBox mainBox;

        private ScrollView scrollView;

        private IconCanvas iconCanvas;

        public override bool _x___xx_x____x_xxxxxxxx => true;

        private int iconSize = 40;

        private int iconPadding = 3;

        /// <summary>
        /// One slot per entry of iconPaths; slots stay null until EnsureImage loads them and return
        /// to null when ReleaseDistantImages frees them.
        /// </summary>
        private Image[] images;

        private RadioButtonGroup modeGroup;

        private __xx_x_xxx_xxxxx______x_ folderRadio;

        private __xx_x_xxx_xxxxx______x_ searchRadio;

        private __xx_x_xxx_xxxxx______x_ thoughtRadio;

        private __xx_x_xxx_xxxxx______x_ randomRadio;

        private __xx_x_xxx_xxxxx______x_ recentRadio;

        private IconSource mode;

        private ___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx searchBox;

        private _x____xxx__x_x__x__x_xx hintLabel;

        private string iconsFolder;

        private string[] iconPaths = new string[0];

        /// <summary>
        /// Display names, parallel to iconPaths, shown in the tooltip.
        /// </summary>
        private string[] iconNames = new string[0];

        private int columns;

        private int rows;

        /// <summary>
        /// The widened area last drawn by the canvas; it is compared with the live view to avoid
        /// needless redraws.
        /// </summary>
        private Rectangle lastVisibleRect;

        private ____xx__xxx_xx___x_x_xx_ tooltipWindow;

        private _x____xxx__x_x__x__x_xx tooltipLabel;

        private List<string> recentIcons = new List<string>();

        private static readonly string InstallMarkerFileName = DecodeString("", "êe\u0010ÕÛK\u008A");

        /// <summary>
        /// Creation-time window around the install marker file; IsIconFile rejects files of one of
        /// the two accepted kinds that were created inside it. MinValue means no window is set.
        /// </summary>
        private DateTime excludeFrom = global::System.DateTime.MinValue;

        private DateTime excludeUntil = global::System.DateTime.MinValue;

        /// <summary>
        /// The recent list must be loaded before BuildUi, because the recent radio button is
        /// enabled only when that list is non-empty.
        /// </summary>
        public _xxx_xx_xxx_x_x___xx__x(Widget parent, ____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ brain, _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx thought)
            : base(parent)
        {
            this.thought = thought;
            this.brain = brain;
            if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx_x___x__x_x_xx___x.Length > 0)
            {
                recentIcons = JsonConvert.DeserializeObject<List<string>>(___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx_x___x__x_x_xx___x);
            }

            // BuildUi comes before RestoreSettings because the restore step fills and selects
            // controls that BuildUi creates.
            BuildUi();
            RestoreSettings();
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Persists the recent list as JSON, the mode name and the search text, then releases the
        /// images and tooltip after the base dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx_x___x__x_x_xx___x = JsonConvert.SerializeObject(recentIcons);
            ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxx___x_x__xx_x_xxxx = mode.ToString();
            ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_x____x_xx___x___xx__x = searchBox._xxxx_xx__xx_xx______xxx;
            base.Dispose(disposing);
            ClearImages();
        }

        /// <summary>
        /// Disposes every loaded image and the tooltip window; it does nothing when no image array
        /// exists.
        /// </summary>
        private void ClearImages()
        {
            if (images == null)
            {
                return;
            }

            for (int i = 0; i < images.Length; i++)
            {
                images[i]?.Dispose();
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
        /// Saves the selected folder name so RestoreSettings can reselect it next time.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            string folder = (string)folderList.SelectedItem;
            ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x__xx_x___x__x__x__x = folder;
        }

        /// <summary>
        /// Builds the seed from the sum of the key's first four characters and XORs each character
        /// with (seed + 7 * position) mod 255. For example, with a seed of 300, character 2 is
        /// XORed with (300 + 14) % 255 = 59.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Lays out the side panel (mode radios, search box, shuffle button, hint, folder list)
        /// beside the scrolling icon canvas.
        /// </summary>
        private void BuildUi()
        {
            base.Height = (double)((ClientInfo._xx___xx_xx_x__x__xxx__x ? 424 : 432) + 20);
            base.Width = (double)((ClientInfo._xx___xx_xx_x__x__xxx__x ? 590 : 570) + 20);
            cellSize = iconSize + iconPadding * 2;
            Canvas canvas = (Canvas)(Content = new Canvas());
            mainBox = new HBox
            {
                Spacing = 0.0
            };
            canvas.AddChild(mainBox, new Rectangle(5.0, 5.0, base.Width - 10.0, base.Height - 10.0));
            ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x_______xxx_x__xx_xx(canvas, true);
            VBox sideBox = new VBox
            {
                WidthRequest = 180.0,
                Margin = 5.0
            };
            mainBox.PackStart(sideBox);
            modeGroup = new RadioButtonGroup();
            folderRadio = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(DecodeString("", "o@\u0093*Ìæ½ð4\u000EÝ}"), 0, false))
            {
                Group = modeGroup
            };
            searchRadio = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(DecodeString("\u008F»¸\u008C\u0088\u0089Ûµgd|7sBOG_+", ""), 0, false))
            {
                Group = modeGroup
            };
            thoughtRadio = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(DecodeString("uQ^*\"3u+\n\u001F\u0019PÖùôýÄÛÛßÒª¸", "o\u0099\r\u001BÊìñÖ×"), 0, false))
            {
                Group = modeGroup
            };
            randomRadio = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(DecodeString("", ""), 0, false))
            {
                Group = modeGroup
            };
            recentRadio = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(DecodeString("0\u0012ãåÿð°ìÏÜÔï\u009Aªµ¸\u008A\u009F", ".Rá\u0012\u001Aoj"), 0, false))
            {
                // Recent mode is available only when at least one icon has been used before.
                Group = modeGroup,
                Sensitive = (recentIcons.Count > 0)
            };
            sideBox.PackStart(folderRadio);
            sideBox.PackStart(searchRadio);
            sideBox.PackStart(thoughtRadio);
            sideBox.PackStart(randomRadio);
            sideBox.PackStart(recentRadio);
            searchBox = new ___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx((Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode)1, true, false, true);
            searchBox._xxx_xx_xxx___x_x___x_x = __x____x____x___xxx__x_x.GetText(DecodeString("", "W¥¬¶Y"), 0, false);
            searchBox._x__x____x_xxxx__xx_x__x += RefreshIcons;
            sideBox.PackStart(searchBox);
            shuffleButton = new _x____x__x_x__xxx____x_(__x____x____x___xxx__x_x.GetText(DecodeString("òÔ¥§½¾Î®\u008D\u009A\u0092*XzlFABP", "Æê|\u0088\u009EÄX T\u0085¢^Üà"), 0, false));
            shuffleButton.Clicked += OnShuffleClicked;
            sideBox.PackStart(shuffleButton);
            hintLabel = new _x____xxx__x_x__x__x_xx
            {
                Wrap = WrapMode.Word
            };
            sideBox.PackStart(hintLabel);
            folderList = new __xx____xx__xxx_x_xxx__x
            {
                ExpandVertical = true,
                HeightRequest = (ClientInfo._xx___xx_xx_x__x__xxx__x ? 315 : 315)
            };
            sideBox.PackStart(folderList);
            scrollView = new __x_x_xxxxx_xx_xxxx
            {
                BackgroundColor = (___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____ ? new Color(0.25, 0.25, 0.25) : new Color(0.75, 0.75, 0.75)),
                Margin = 1.0,
                MarginLeft = 0.0,
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Automatic
            };
            scrollView.VisibleRectChanged += OnVisibleRectChanged;
            iconCanvas = new IconCanvas(this);
            scrollView.Content = iconCanvas;
            mainBox.PackStart(scrollView, expand: true);
            modeGroup.ActiveRadioButtonChanged += OnModeChanged;
            // OnModeChanged is called directly as well. At this point iconsFolder is still null,
            // so its RefreshIcons call returns early at the Directory.Exists check.
            folderRadio.Active = true;
            OnModeChanged(null, EventArgs.Empty);
        }

        private void OnShuffleClicked(object sender, EventArgs e)
        {
            RefreshIcons(null, EventArgs.Empty);
        }

        /// <summary>
        /// Shows only the controls that belong to the active radio, sets the hint and focus,
        /// records the mode, then rebuilds the grid.
        /// </summary>
        private void OnModeChanged(object sender, EventArgs e)
        {
            searchBox.Visible = searchRadio.Active;
            hintLabel.Visible = (searchRadio.Active || thoughtRadio.Active || recentRadio.Active || randomRadio.Active);
            folderList.Visible = folderRadio.Active;
            shuffleButton.Visible = randomRadio.Active;
            if (searchRadio.Active)
            {
                hintLabel.Text = __x____x____x___xxx__x_x.GetText(DecodeString("ÀâóõÏÀ\u0080üß¬¤ÿ\u008Bº\u0087\u009F\u0097\u0093JdblmSN@R-'#", ""), 0, false);
                searchBox.SetFocus();
                searchBox._x___xx____x_____x__x_xx();
                mode = IconSource.___xx_xxxx_x_x_xx___x___;
            }

            if (thoughtRadio.Active)
            {
                hintLabel.Text = __x____x____x___xxx__x_x.GetText(DecodeString("", "V\u0094\u0084äëÁþZ"), 0, false);
                scrollView.SetFocus();
                mode = IconSource.__x___xxx_xxx_x__xx_x_x_;
            }

            if (randomRadio.Active)
            {
                hintLabel.Text = __x____x____x___xxx__x_x.GetText(DecodeString("", "\u0019ó/\u009F}h"), 0, false);
                shuffleButton.SetFocus();
                mode = IconSource.__x_x__x___xxxxxxx_x__x;
            }

            if (recentRadio.Active)
            {
                hintLabel.Text = __x____x____x___xxx__x_x.GetText(DecodeString("Ó÷ÄÀÜÝï\u0081¬¹³Ê¹\u0097\u009Adf{_sW_@L#3':2\u0010", ""), 0, false);
                scrollView.SetFocus();
                mode = IconSource._x_x_xxx__x___x____x_x;
            }

            if (folderRadio.Active)
            {
                folderList.SetFocus();
                mode = IconSource.__xx_x____x_x___x____;
            }

            RefreshIcons(null, EventArgs.Empty);
        }

        /// <summary>
        /// Loads the icon index and folder list first. Subscribing to selection changes only after
        /// that means filling the list does not trigger refreshes. A saved folder that no longer
        /// exists falls back to the first row.
        /// </summary>
        private void RestoreSettings()
        {
            LoadIconIndex();
            folderList.SelectionChanged += RefreshIcons;
            searchBox._xxxx_xx__xx_xx______xxx = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_x____x_xx___x___xx__x;
            // An unknown or empty saved mode leaves folder mode active, as set in BuildUi.
            if (Enum.TryParse<IconSource>(___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxx___x_x__xx_x_xxxx, out IconSource savedMode))
            {
                switch (savedMode)
                {
                    case IconSource.__xx_x____x_x___x____:
                        folderRadio.Active = true;
                        break;
                    case IconSource.___xx_xxxx_x_x_xx___x___:
                        searchRadio.Active = true;
                        break;
                    case IconSource._x_x_xxx__x___x____x_x:
                        recentRadio.Active = true;
                        break;
                    case IconSource.__x___xxx_xxx_x__xx_x_x_:
                        thoughtRadio.Active = true;
                        break;
                    case IconSource.__x_x__x___xxxxxxx_x__x:
                        randomRadio.Active = true;
                        break;
                }
            }

            string selectedFolder = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x__xx_x___x__x__x__x;
            if (folderList.Items.Contains(selectedFolder))
            {
                folderList.SelectedItem = selectedFolder;
            }
            else if (folderList.Items.Count > 0)
            {
                folderList.SelectRow(0);
            }
        }

        /// <summary>
        /// Reads the icons directory. If an install marker file exists, it opens a one-minute
        /// window on each side of the marker's creation time. Every subfolder that holds at least
        /// one icon file is listed in sorted order. The icon list and keyword index files are read
        /// only while the shared list is empty, and a missing file is logged rather than thrown.
        /// </summary>
        private void LoadIconIndex()
        {
            iconsFolder = ___xx__x_x__x_______x._x__xx_xxx_xxx_____x__xx._x__xx_xxx___x__xxx_xx_();
            if (!Directory.Exists(iconsFolder))
            {
                Log.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("¼\u0091stg{{\u0003CRWQf+;7\u0006\u000C\u0002M^", "åúÐ@\u008BNæ[¸") + iconsFolder, Array.Empty<object>()), 316);
                return;
            }

            string markerFile = Path.Combine(iconsFolder, InstallMarkerFileName);
            if (File.Exists(markerFile))
            {
                FileInfo fileInfo = new FileInfo(markerFile);
                Log._xxxxx_xxxx___x__xxx__(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("¯\u009F\u0082\u0090b-{wF\tYTQ+l53\r\rO", "¾Ô;\u001Bµ\u0099Ò") + markerFile + DecodeString("(-CrNE\u0010_W!)s*\u000F\u000FO\u0010\u0014èîá¹ÃÕËÔÈ¦®ñ·±Æ\u0083\u0091\u009Aq*epz\u0006^UV'i$>3\0L\u0012\t¡üçÿî\u0084ÍÛÕ¥ëî", "1\u0004\u008EBëà7\u000Bi") + fileInfo.CreationTime + DecodeString("\u0011", "x\u001AÖÕh^-z\u0013u"), Array.Empty<object>()), 323);
                // With a marker created at 10:00, the excluded window is 9:59 to 10:01, bounds
                // excluded.
                excludeFrom = fileInfo.CreationTime - TimeSpan.FromMinutes(1.0);
                excludeUntil = excludeFrom + TimeSpan.FromMinutes(2.0);
            }

            List<string> folders = Directory.EnumerateDirectories(iconsFolder).ToList();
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

            if (iconFiles.Count == 0)
            {
                string iconListFile = Path.Combine(iconsFolder, DecodeString("", ""));
                if (File.Exists(iconListFile))
                {
                    iconFiles = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(iconListFile, Encoding.UTF8));
                }
                else
                {
                    Log.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("", "FñvÆé\u008D¾") + iconListFile, Array.Empty<object>()), 346);
                }

                string keywordFile = Path.Combine(iconsFolder, DecodeString("¨\u008Agjg5HZ_Y", ""));
                if (File.Exists(keywordFile))
                {
                    keywordIndex = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(keywordFile, Encoding.UTF8));
                }
                else
                {
                    Log.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("ò¯¾§²\u008C\u008EÊ×", "$Õäà") + keywordFile, Array.Empty<object>()), 353);
                }
            }
        }

        /// <summary>
        /// Accepts two file endings, compared case-insensitively. The first is always accepted; the
        /// second is rejected when the file's creation time falls inside the marker window.
        /// </summary>
        private bool IsIconFile(string path)
        {
            if (path.EndsWith(DecodeString("z(\u0014\u000E", ""), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (path.EndsWith(DecodeString("\u0091¶£³", ""), StringComparison.OrdinalIgnoreCase))
            {
                if (excludeFrom != global::System.DateTime.MinValue)
                {
                    FileInfo fileInfo = new FileInfo(path);
                    if (fileInfo.CreationTime > excludeFrom && fileInfo.CreationTime < excludeUntil)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Collects paths and, for index-based modes, names for the active source. It then resets
        /// the image array, derives missing names from file names, scrolls to the top and resizes
        /// the canvas. It returns early if the icons directory is gone, or if folder mode has no
        /// selection.
        /// </summary>
        private void RefreshIcons(object sender, EventArgs e)
        {
            if (!Directory.Exists(iconsFolder))
            {
                return;
            }

            List<string> paths = new List<string>();
            List<string> names = new List<string>();
            if (folderRadio.Active)
            {
                if (folderList.SelectedItem == null)
                {
                    return;
                }

                // The list entry is trimmed before being joined to the icons directory.
                string[] folders = new string[1]
                {
                    Path.Combine(iconsFolder, ((string)folderList.SelectedItem).Trim())
                };
                foreach (string folder in folders)
                {
                    foreach (string file in Directory.EnumerateFiles(folder).Where((string candidate) => IsIconFile(candidate)))
                    {
                        paths.Add(file);
                    }
                }
            }
            else if (searchRadio.Active || thoughtRadio.Active)
            {
                string query = "";
                if (searchRadio.Active)
                {
                    query = searchBox._xxxx_xx__xx_xx______xxx;
                }
                else
                {
                    query = thought.___x__xx____xxxxx_xxxx + DecodeString("\u0088", "\u008AÌ\u0015<1") + thought.Label;
                }

                // The query is lowercased and split on spaces, with empty pieces dropped. Thought
                // mode joins two of the thought's text values with a separator.
                string[] words = query.ToLowerInvariant().Split(new char[1]
                {
                    ' '
                }, StringSplitOptions.RemoveEmptyEntries);
                // Three passes over the keywords: exact matches, then keys that start with a word,
                // then words that start with a key. The exact pass has no limit; the later passes
                // stop once 72 names are collected.
                foreach (string word in words)
                {
                    foreach (string key in keywordIndex.Keys)
                    {
                        if (key == word)
                        {
                            AddKeywordIcons(key, paths, names);
                        }
                    }
                }

                if (names.Count < 72)
                {
                    foreach (string word in words)
                    {
                        foreach (string key in keywordIndex.Keys)
                        {
                            if (key.StartsWith(word))
                            {
                                AddKeywordIcons(key, paths, names);
                            }

                            if (names.Count >= 72)
                            {
                                break;
                            }
                        }

                        if (names.Count >= 72)
                        {
                            break;
                        }
                    }
                }

                if (names.Count < 72)
                {
                    foreach (string word in words)
                    {
                        foreach (string key in keywordIndex.Keys)
                        {
                            if (word.StartsWith(key))
                            {
                                AddKeywordIcons(key, paths, names);
                            }

                            if (names.Count >= 72)
                            {
                                break;
                            }
                        }

                        if (names.Count >= 72)
                        {
                            break;
                        }
                    }
                }
            }
            else if (randomRadio.Active)
            {
                Random random = new Random();
                // Makes up to MaxIcons draws and stops at 72 names; AddIcon skips repeated names,
                // so the grid can hold fewer than 72.
                for (int attempt = 0; names.Count < 72 && attempt < MaxIcons; attempt++)
                {
                    int index = random.Next(iconFiles.Count);
                    AddIcon(index, paths, names);
                }
            }
            else if (recentRadio.Active)
            {
                List<string> missing = new List<string>();
                foreach (string recent in recentIcons)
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

                // Entries whose file no longer exists are dropped from the saved recent list as
                // well as from the grid.
                recentIcons.RemoveAll((string recent) => missing.Contains(recent));
            }

            iconPaths = paths.ToArray();
            // Releasing the old images must happen before the new array is allocated, since the
            // array length follows the new path count.
            ClearImages();
            images = new Image[iconPaths.Length];
            // Folder and recent modes fill no names, so names come from the file names; keyword
            // and random modes already filled them in AddIcon.
            if (names.Count == 0)
            {
                foreach (string path in iconPaths)
                {
                    names.Add(Path.GetFileNameWithoutExtension(path));
                }
            }

            iconNames = names.ToArray();
            scrollView.ScrollToPoint(new Point(0.0, 0.0));
            // Columns stay 0 until the view has been measured; UpdateRows divides by it.
            if (columns != 0)
            {
                UpdateRows();
            }

            iconCanvas.QueueDraw();
        }

        private void AddKeywordIcons(string keyword, List<string> paths, List<string> names)
        {
            foreach (int index in keywordIndex[keyword])
            {
                AddIcon(index, paths, names);
            }
        }

        /// <summary>
        /// Builds the path from the icon list entry and a fixed suffix. The file name without
        /// extension serves as the duplicate key, so paths and names stay parallel. A missing file
        /// is logged and skipped.
        /// </summary>
        private void AddIcon(int index, List<string> paths, List<string> names)
        {
            string path = Path.Combine(iconsFolder, iconFiles[index] + DecodeString("\u0096Ì°ª", "úõÜê*¢("));
            if (File.Exists(path))
            {
                string name = Path.GetFileNameWithoutExtension(path);
                if (!names.Contains(name))
                {
                    paths.Add(path);
                    names.Add(name);
                }
            }
            else
            {
                Log.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("ó¬¿\u00A0³\u008F\u008FÏ\u0085\u0089jox:HK@X\u001D%?r", "]*hÎÒ\u009D °") + path, Array.Empty<object>()), 524);
            }
        }

        /// <summary>
        /// Rows are rounded up: 73 icons in 12 columns give 7 rows and a minimum canvas height of 7
        /// * 46 = 322.
        /// </summary>
        private void UpdateRows()
        {
            rows = (int)Math.Ceiling((double)iconPaths.Length / (double)columns);
            iconCanvas.MinHeight = rows * cellSize;
        }

        /// <summary>
        /// Loads at twice iconSize; OnDraw draws it at half that pixel size.
        /// </summary>
        private void EnsureImage(int index)
        {
            if (images[index] == null)
            {
                images[index] = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x__xxxx_xxxxx_x_______(iconPaths[index], iconSize * 2, iconSize * 2);
            }
        }

        /// <summary>
        /// Frees every loaded image more than 150 positions from the centre index; EnsureImage
        /// reloads one when it is drawn again.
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
        /// For files with one particular ending, a 200 by 200 copy is saved as a temporary JPEG and
        /// handed to brain, then deleted. Any other file is passed by its own path, together with
        /// the thought's Id.
        /// </summary>
        private void ApplyIcon(string path)
        {
            if (path.EndsWith(DecodeString("x.\u0012\u000C", ",·Â¯"), StringComparison.OrdinalIgnoreCase))
            {
                Image image = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x__xxxx_xxxxx_x_______(path, 200, 200);
                string name = Path.GetFileNameWithoutExtension(path);
                string tempFile = ___xx__x_x__x_______x.___x__x_x_x__x__x_x_xx_x.__xxxx___xx___xxxx___(name + DecodeString("", "pÐ\u008A\u0093OÖÔX"));
                image.Save(tempFile, ImageFileType.Jpeg);
                brain.____x_xxxx__x____x__xx__(((_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)thought).Id, tempFile);
                File.Delete(tempFile);
            }
            else
            {
                brain.____x_xxxx__x____x__xx__(((_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)thought).Id, path);
            }

            // Moves the path to the front of the recent list without duplicates and trims the list
            // to MaxIcons. This has to happen before Dispose, which persists the list.
            recentIcons.RemoveAll((string recent) => recent == path);
            recentIcons.Insert(0, path);
            if (recentIcons.Count > MaxIcons)
            {
                recentIcons.RemoveRange(MaxIcons, recentIcons.Count - MaxIcons);
            }

            Dispose();
        }

        /// <summary>
        /// Index -1 yields an empty rectangle. Otherwise, with 12 columns, index 25 becomes column
        /// 1 and row 2, at x = 46 + offset and y = 92.
        /// </summary>
        private Rectangle GetCellRect(int index)
        {
            if (index == -1)
            {
                return Rectangle.Zero;
            }

            int column = index % columns;
            int row = index / columns;
            return GetCellRect(column, row);
        }

        private Rectangle GetCellRect(int column, int row)
        {
            int x = column * cellSize + gridOffsetX;
            int y = row * cellSize;
            return new Rectangle(x, y, cellSize, cellSize);
        }

        /// <summary>
        /// Any existing tooltip is disposed first, so a new window is created on every call. Index
        /// -1 only removes it.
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
            using (TextLayout layout = new TextLayout(iconCanvas))
            {
                layout.Text = iconNames[index];
                // The window width follows the measured name plus 10 pixels of margin.
                width = layout.GetSize().Width + 10.0;
            }

            if (tooltipWindow == null)
            {
                tooltipWindow = new ____xx__xxx_xx___x_x_xx_(iconCanvas, width, 22.0);
                tooltipLabel = new _x____xxx__x_x__x__x_xx
                {
                    TextAlignment = Alignment.Center,
                    WidthRequest = width,
                    HeightRequest = 26.0,
                    VerticalPlacement = WidgetPlacement.Center,
                    Font = iconCanvas.Font
                };
                tooltipWindow.Content = tooltipLabel;
            }

            tooltipLabel.Text = iconNames[index];
            tooltipWindow.Width = width + 10.0;
            tooltipLabel.WidthRequest = width + 10.0;
            Rectangle canvasBounds = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x__xx__xx_xxxx___xx_xxx(iconCanvas);
            Point location = canvasBounds.Location;
            Rectangle cell = GetCellRect(index);
            // Centres the tooltip horizontally under the cell, offset by the canvas's own screen
            // bounds.
            location.X += cell.X + cell.Width / 2.0 - width / 2.0;
            location.Y += cell.Y + cell.Height;
            tooltipWindow.Location = location;
            tooltipWindow.Show();
        }

        /// <summary>
        /// Recomputes the grid geometry whenever the view scrolls or resizes; a zero-height view,
        /// not yet laid out, is ignored.
        /// </summary>
        private void OnVisibleRectChanged(object sender, EventArgs e)
        {
            Rectangle visibleRect = scrollView.VisibleRect;
            if (visibleRect.Height == 0.0)
            {
                return;
            }

            int oldColumns = columns;
            // A width of 560 gives 560 / 46 = 12 columns, and (560 - 552) / 2 = 4 pixels of
            // offset.
            columns = (int)visibleRect.Width / cellSize;
            gridOffsetX = ((int)visibleRect.Width - columns * cellSize) / 2;
            if (oldColumns != columns)
            {
                UpdateRows();
            }

            // Index of the middle cell of the view: the row at the vertical centre times columns,
            // plus half a row.
            int middle = (int)(visibleRect.Top + visibleRect.Height / 2.0) / cellSize * columns + columns / 2;
            ReleaseDistantImages(middle);
            // Redraws only when the width changed or the view has moved outside the widened area
            // that was last drawn.
            if (lastVisibleRect.Width != visibleRect.Width || !lastVisibleRect.Contains(visibleRect))
            {
                iconCanvas.QueueDraw();
            }
        }
    }
}
