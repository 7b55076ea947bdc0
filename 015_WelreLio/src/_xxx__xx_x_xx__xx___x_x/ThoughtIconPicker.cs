using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    /// <summary>
    /// Lets the user choose a thought's image from the local image library.
    /// </summary>
    public class ThoughtIconPicker : _x__xxx_xxx_x_x_x__x
    {
        private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Log = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("\u00A0\u0093fHcyvH\u0003p^1\"$8.K%\u0010\u0015ïÌæ÷ñËÌ", "A\u007FjÉ®U@\u00971"));

        public override bool ___xx_xxx_xx_x_x__xxx_x
        {
            get { return true; }
        }

        private int thumbnailSize = 40;
        private int thumbnailPadding = 3;

        private string[] imageTitles = new string[0];
        private string[] imagePaths = new string[0];
        private List<string> recentImages = new List<string>();
        static List<string> imageIndex = new List<string>();

        DateTime excludedFrom = DateTime.MinValue;
        DateTime excludedUntil = DateTime.MinValue;

        static Dictionary<string, List<int>> keywordIndex = new Dictionary<string, List<int>>();

        static readonly string ReferenceFileName = DecodeString("uU+$1;-J.\u001A\u0008å¨¬¤Â\u0090\u0093\u009CÉ®\u00A0", "ð¼Î·(]º\u0014QRs");

        public ThoughtIconPicker(Widget parent, _x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx controller, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought) : base(parent)
        {
            this.thought = thought;
            this.controller = controller;

            if (___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xx___x___x_xx_xx______.Length > 0)
            {
                recentImages = JsonConvert.DeserializeObject<List<string>>(___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xx___x___x_xx_xx______);
            }

            BuildLayout();
            RestoreState();

            Disposed += OnDisposed;

        }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        protected override void Dispose(bool disposing)
        {
            ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xx___x___x_xx_xx______ = JsonConvert.SerializeObject(recentImages);
            ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x__xx_xx_x__xxxxxxxx_x_ = currentSource.ToString();
            ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_____xx_xxxxx_x_xxxxx = searchBox._x_xxxxx__xxxxx_____xxxx;

            base.Dispose(disposing);

            ClearThumbnails();
        }

        private void ClearThumbnails()
        {
            if (thumbnails == null)
            {
                return;
            }

            foreach (Image thumbnail in thumbnails)
            {
                thumbnail?.Dispose();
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

        void OnDisposed(object sender, EventArgs e)
        {
            string selectedFolder = (string)folderList.SelectedItem;
            ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x__x_x_x_x___xx__xxxx = selectedFolder;
        }

        void BuildLayout()
        {
            Height = (WelreLio.Common.ClientInfo.IsWindows ? 424 : 432) + 20;
            Width = (WelreLio.Common.ClientInfo.IsWindows ? 590 : 570) + 20;

            cellSize = thumbnailSize + thumbnailPadding * 2;

            Xwt.Canvas canvas = new Canvas();
            Content = canvas;

            mainBox = new HBox { Spacing = 0 };

            canvas.AddChild(mainBox, new Rectangle(5, 5, Width - 10, Height - 10));

            ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xx_xx_xxx_x__x_x_x__x(canvas, true);

            VBox sidePanel = new VBox { WidthRequest = 180, Margin = 5 };
            mainBox.PackStart(sidePanel);

            sourceGroup = new RadioButtonGroup();
            folderRadio = new _xx___xxx_x___x__x_x__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("uQ^*\"3u+\n\u001F\u0019PÇþüíÒÍ", ""), 0, false)) { Group = sourceGroup };
            searchRadio = new _xx___xxx_x___x__x_x__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("^HICYZj\u000216\u000EI=\u0010\u001Dñéù", ""), 0, false)) { Group = sourceGroup };
            suggestedRadio = new _xx___xxx_x___x__x_x__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("]IFBZ[m\u0003271H>\u0001\u001Cåìãã÷ÊÂÀ", "¬¹8zØ\u0014?\u0089j'"), 0, false)) { Group = sourceGroup };
            randomRadio = new _xx___xxx_x___x__x_x__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("[OLXT%g\u001941\u000BB!\u001Bïìàû", "\u0011Þ^ÐÛôÁ"), 0, false)) { Group = sourceGroup };
            recentRadio = new _xx___xxx_x___x__x_x__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ú¬\u00AD¿µ\u0086Æ¦\u0095\u0092k\"A\u007FBMAB", "´ÄfÞb\u008DÅQ"), 0, false)) { Group = sourceGroup, Sensitive = recentImages.Count > 0 };
            sidePanel.PackStart(folderRadio);
            sidePanel.PackStart(searchRadio);
            sidePanel.PackStart(suggestedRadio);
            sidePanel.PackStart(randomRadio);
            sidePanel.PackStart(recentRadio);

            searchBox = new WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_(Ixlerio._x__xx__x_xxxxx_xx______._x_xxx_xxxx_xx__x_x_x_x.____x_x_x__xx__x_x_x_, true, false, true)
            {
                _x___xx__x____x_xx___ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("uQ^*\"3u+\n\u001F\u0019PÖéòèÂÀ", "RÃ\u0090\u008AH"), 0, false)
            };
            searchBox._xxx_x_xx__x_x__xxxx_x_ += RefreshImages;
            sidePanel.PackStart(searchBox);

            shuffleButton = new __x_xx___xx_x___x__x_xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("^HICYZj\u000216\u000EI=\u001D\tåìýý", "J\u0001lbï¢õ"), 0, false));
            shuffleButton.Clicked += OnShuffleClicked;
            sidePanel.PackStart(shuffleButton);

            hintLabel = new _x_xx__xx_x__xxx_xx_x_x() { Wrap = WrapMode.Word };
            sidePanel.PackStart(hintLabel);

            folderList = new _xxxxxx_____x__x_____xxx()
            {
                ExpandVertical = true,
                HeightRequest = WelreLio.Common.ClientInfo.IsWindows ? 315 : 315
            };
            sidePanel.PackStart(folderList);

            scrollView = new __xx_xx__xxxx__x____x___()
            {
                BackgroundColor = ___xx__xx__xx___xxx_x_x._x_x_xxxxx__x__xxxxx_x_x ? new Xwt.Drawing.Color(0.25, 0.25, 0.25) : new Xwt.Drawing.Color(0.75, 0.75, 0.75),
                Margin = 1,
                MarginLeft = 0,
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Automatic
            };
            scrollView.VisibleRectChanged += (sender, e) =>
            {
                Rectangle visibleRect = scrollView.VisibleRect;

                if (visibleRect.Height == 0)
                {
                    return;
                }

                int previousColumnCount = columnCount;
                columnCount = (int)visibleRect.Width / cellSize;
                gridOffset = ((int)visibleRect.Width - columnCount * cellSize) / 2;

                if (previousColumnCount != columnCount)
                {
                    UpdateRows();
                }

                int centerIndex = (int)(visibleRect.Top + visibleRect.Height / 2) / cellSize * columnCount + columnCount / 2;
                ReleaseDistantThumbnails(centerIndex);

                if (lastDrawnArea.Width != visibleRect.Width || !lastDrawnArea.Contains(visibleRect))
                {
                    imageCanvas.QueueDraw();
                }
            };

            imageCanvas = new ThumbnailCanvas(this);
            scrollView.Content = imageCanvas;
            mainBox.PackStart(scrollView, true);

            sourceGroup.ActiveRadioButtonChanged += OnSourceChanged;

            folderRadio.Active = true;
            OnSourceChanged(null, EventArgs.Empty);
        }

        private void OnShuffleClicked(object sender, EventArgs e)
        {
            RefreshImages(null, EventArgs.Empty);
        }

        void OnSourceChanged(object sender, EventArgs e)
        {
            searchBox.Visible = searchRadio.Active;
            hintLabel.Visible = searchRadio.Active || suggestedRadio.Active || recentRadio.Active || randomRadio.Active;
            folderList.Visible = folderRadio.Active;
            shuffleButton.Visible = randomRadio.Active;

            if (searchRadio.Active)
            {
                hintLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0080¢³µ\u008F\u0080À¼\u009Fke<JEF\\VT\n$\",-\u0013\u000E\0\u0012íçã", ""), 0, false);
                searchBox.SetFocus();
                searchBox.__xx_xxxx_xxxxxxx_______();
                currentSource = ImageSource.____xxxxxx_x_xx_x_x_x_xx;
            }

            if (suggestedRadio.Active)
            {
                hintLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u008C¦·±\u008B\u008CÜ°bga8NQLU\\33\u0007;/\u0017\u0018\u0004\u001B\u000Bïâúè", "4vo®d°\u0083IÍÈf"), 0, false);
                scrollView.SetFocus();
                currentSource = ImageSource.___xxx__xx_xx__x_x_xxx_x;
            }

            if (randomRadio.Active)
            {
                hintLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("F`q{qB\u0002zY.&a\u0004<\n\u000F\u001D\u0014ÉéýáîÖÉÅÑÐ¨¾", ""), 0, false);
                shuffleButton.SetFocus();
                currentSource = ImageSource._xxx_x_xxx____x___xxxxxx;
            }

            if (recentRadio.Active)
            {
                hintLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("lFWQ+,|\u0010\u0003\u0008\0[.æéôöëïÃÇÏ°¼³£·\u008A\u0082\u0080", "ZJì\u0096G°]"), 0, false);
                scrollView.SetFocus();
                currentSource = ImageSource._xx_x___xx_xxx_xx_x;
            }

            if (folderRadio.Active)
            {
                folderList.SetFocus();
                currentSource = ImageSource._xx_x___x_xx_xx_x_xxxx__;
            }

            RefreshImages(null, EventArgs.Empty);
        }

        private void RestoreState()
        {
            LoadLibrary();

            folderList.SelectionChanged += RefreshImages;

            searchBox._x_xxxxx__xxxxx_____xxxx = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_____xx_xxxxx_x_xxxxx;

            if (Enum.TryParse<ImageSource>(___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x__xx_xx_x__xxxxxxxx_x_, out ImageSource savedSource))
            {
                switch (savedSource)
                {
                    case ImageSource._xx_x___x_xx_xx_x_xxxx__:
                        folderRadio.Active = true;
                        break;

                    case ImageSource.____xxxxxx_x_xx_x_x_x_xx:
                        searchRadio.Active = true;
                        break;

                    case ImageSource._xx_x___xx_xxx_xx_x:
                        recentRadio.Active = true;
                        break;

                    case ImageSource.___xxx__xx_xx__x_x_xxx_x:
                        suggestedRadio.Active = true;
                        break;

                    case ImageSource._xxx_x_xxx____x___xxxxxx:
                        randomRadio.Active = true;
                        break;
                }
            }

            string savedFolder = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x__x_x_x_x___xx__xxxx;
            if (folderList.Items.Contains(savedFolder))
            {
                folderList.SelectedItem = savedFolder;
            }
            else
            {
                if (folderList.Items.Count > 0)
                {
                    folderList.SelectRow(0);
                }
            }
        }

        void LoadLibrary()
        {
            libraryFolder = ___xx__xx__xx___xxx_x_x._x___xxxxxx_x__x_x__x_xx._x_x___xx_x_x_x__x_xxxx();

            if (Directory.Exists(libraryFolder) == false)
            {
                Log._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("O`cdwKK\u0013S\"'!v;\u000B\u0007\u0016\u001Cò½®", "") + libraryFolder, new object[] { }), 326);

                return;
            }

            string referencePath = Path.Combine(libraryFolder, ReferenceFileName);

            if (File.Exists(referencePath))
            {
                var referenceInfo = new FileInfo(referencePath);

                Log._xxx__x__x____xxx__x__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("cCFT%h :9D\u0002\u0011\u0016î§èüðÆ\u008A", "¤\u0003$Y\u000Cä?") + referencePath + DecodeString("ÛÜSb~u\0OGQYc:??\u007F\0\u0004\u0018\u001Eñ©óåûÄØÖÞá§¡ö³\u0081\u008A\u0080Ùu`j6nEFW\u00194.#0|\u0002\u0019Q\u000C\u0017ïþ´ýËÅÕ\u009B\u009E", "p\u009DF¡á\u0099WÄ¿") + string.Format("{0}", referenceInfo.CreationTime) + DecodeString("¿", "Û'g'[#\u0004\u008DB¯9"), new object[] { }), 333);
                excludedFrom = referenceInfo.CreationTime - TimeSpan.FromMinutes(1);
                excludedUntil = excludedFrom + TimeSpan.FromMinutes(2);
            }

            var folders = Directory.EnumerateDirectories(libraryFolder).ToList();
            folders.Sort();

            foreach (string folder in folders)
            {
                var files = Directory.EnumerateFiles(folder).Where(file => IsImageFile(file));

                if (files.Any())
                {
                    string prefix = "";

                    string folderName = Path.GetFileName(folder);
                    folderList.Items.Add(prefix + folderName);
                }
            }

            if (imageIndex.Count == 0)
            {
                string indexPath = Path.Combine(libraryFolder, DecodeString("üÃÒ×Ñµã¾¨\u008D\u0087", ""));
                if (File.Exists(indexPath))
                {
                    imageIndex = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(indexPath, System.Text.Encoding.UTF8));
                }
                else
                {
                    Log._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("", "8|\u0003¨4U\u000BõáÛ") + indexPath, new object[] { }), 356);
                }

                string keywordsPath = Path.Combine(libraryFolder, DecodeString("]}qpm\u000BF@U/", "©×\u0015kH"));
                if (File.Exists(keywordsPath))
                {
                    keywordIndex = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(keywordsPath, System.Text.Encoding.UTF8));
                }
                else
                {
                    Log._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("", "") + keywordsPath, new object[] { }), 363);
                }
            }
        }

        bool IsImageFile(string path)
        {
            if (path.EndsWith(DecodeString("'cay", "º²ÓÇ_;ü\u0014»"), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (path.EndsWith(DecodeString("7PII", ""), StringComparison.OrdinalIgnoreCase))
            {
                if (excludedFrom != DateTime.MinValue)
                {
                    var fileInfo = new FileInfo(path);
                    if (fileInfo.CreationTime > excludedFrom &&
                        fileInfo.CreationTime < excludedUntil)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        void RefreshImages(object sender, EventArgs e)
        {
            if (Directory.Exists(libraryFolder) == false)
            {
                return;
            }

            var paths = new List<string>();
            var titles = new List<string>();

            if (folderRadio.Active)
            {
                if (folderList.SelectedItem == null)
                {
                    return;
                }

                var folderName = ((string)folderList.SelectedItem).Trim();

                foreach (string folder in new[] { Path.Combine(libraryFolder, folderName) })
                {
                    var files = Directory.EnumerateFiles(folder).Where(file => IsImageFile(file)).ToList();
                    foreach (string file in files)
                    {
                        paths.Add(file);
                    }
                }
            }
            else if (searchRadio.Active || suggestedRadio.Active)
            {
                string query = "";

                if (searchRadio.Active)
                {
                    query = searchBox._x_xxxxx__xxxxx_____xxxx;
                }
                else
                {
                    query = thought.___x_xxx_x_xx__x__x_x + DecodeString("Ä", "j'hê\u001A\u008Ftð×,") + thought.Label;
                }

                var words = query.ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string word in words)
                {
                    foreach (string keyword in keywordIndex.Keys)
                    {
                        if (keyword == word)
                        {
                            AddKeywordMatches(keyword, paths, titles);
                        }
                    }
                }

                if (titles.Count < MatchLimit)
                {
                    foreach (string word in words)
                    {
                        foreach (string keyword in keywordIndex.Keys)
                        {
                            if (keyword.StartsWith(word))
                            {
                                AddKeywordMatches(keyword, paths, titles);
                            }

                            if (titles.Count >= MatchLimit)
                            {
                                break;
                            }
                        }
                        if (titles.Count >= MatchLimit)
                        {
                            break;
                        }
                    }
                }

                if (titles.Count < MatchLimit)
                {
                    foreach (string word in words)
                    {
                        foreach (string keyword in keywordIndex.Keys)
                        {
                            if (word.StartsWith(keyword))
                            {
                                AddKeywordMatches(keyword, paths, titles);
                            }

                            if (titles.Count >= MatchLimit)
                            {
                                break;
                            }
                        }
                        if (titles.Count >= MatchLimit)
                        {
                            break;
                        }
                    }
                }
            }
            else if (randomRadio.Active)
            {
                var random = new Random();

                for (int attempt = 0; imageIndex.Count > 0 && titles.Count < MatchLimit && attempt < ImageListLimit; attempt++)
                {
                    int index = random.Next(imageIndex.Count);
                    AddImage(index, paths, titles);
                }
            }
            else if (recentRadio.Active)
            {
                var missing = new List<string>();
                foreach (string recent in recentImages)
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
                recentImages.RemoveAll(recent => missing.Contains(recent));
            }

            imagePaths = paths.ToArray();

            ClearThumbnails();
            thumbnails = new Image[imagePaths.Length];

            if (titles.Count == 0)
            {
                foreach (string path in imagePaths)
                {
                    titles.Add(Path.GetFileNameWithoutExtension(path));
                }
            }
            imageTitles = titles.ToArray();

            scrollView.ScrollToPoint(new Xwt.Point(0, 0));

            if (columnCount != 0)
            {
                UpdateRows();
            }

            imageCanvas.QueueDraw();
        }

        void AddKeywordMatches(string keyword, List<string> paths, List<string> titles)
        {
            foreach (int index in keywordIndex[keyword])
            {
                AddImage(index, paths, titles);
            }
        }

        private void AddImage(int index, List<string> paths, List<string> titles)
        {
            string path = Path.Combine(libraryFolder, imageIndex[index] + DecodeString("¯ûùñ", ""));
            if (File.Exists(path))
            {
                string title = Path.GetFileNameWithoutExtension(path);
                if (titles.Contains(title) == false)
                {
                    paths.Add(path);
                    titles.Add(title);
                }
            }
            else
            {
                Log.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("ÁúéÒÁÁÑ\u009D·¿½º\u008BÇ\u0087\u0096\u0093j+sm\0", "P)6Ü¼Ýrà") + path, new object[] { }), 534);
            }
        }

        private void UpdateRows()
        {
            rowCount = (int)Math.Ceiling((double)imagePaths.Length / (double)columnCount);
            imageCanvas.MinHeight = rowCount * cellSize;
        }

        private void EnsureThumbnail(int index)
        {
            if (thumbnails[index] == null)
            {
                thumbnails[index] = ___xx__xx__xx___xxx_x_x.__x__________xxxxx_x_xxx._xxxx_____x_(imagePaths[index], thumbnailSize * 2, thumbnailSize * 2);
            }
        }

        private void ReleaseDistantThumbnails(int centerIndex)
        {
            if (thumbnails == null)
            {
                return;
            }

            for (int i = 0; i < imagePaths.Length; i++)
            {
                if (i < centerIndex - 150 || i > centerIndex + 150)
                {
                    thumbnails[i]?.Dispose();
                    thumbnails[i] = null;
                }
            }
        }

        private void SelectImage(string path)
        {
            if (path.EndsWith(DecodeString("ø®\u0092\u008C", "¬LÒ\u000BX\u0096"), StringComparison.OrdinalIgnoreCase))
            {
                Image image = ___xx__xx__xx___xxx_x_x.__x__________xxxxx_x_xxx._xxxx_____x_(path, 200, 200);
                string name = Path.GetFileNameWithoutExtension(path);
                string tempPath = ___xx__xx__xx___xxx_x_x._x_x__xx_xxx_x__xx____._x_x____xxx_xx___x__x_x_(name + DecodeString("û¬\u008D\u008D", "³&S¨ô¼o>"));
                image.Save(tempPath, ImageFileType.Jpeg);
                controller.___xxx_xx_xxx__xx__xx___(((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)thought).Id, tempPath);
                File.Delete(tempPath);
            }
            else
            {
                controller.___xxx_xx_xxx__xx__xx___(((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)thought).Id, path);
            }

            recentImages.RemoveAll(recent => recent == path);
            recentImages.Insert(0, path);
            if (recentImages.Count > ImageListLimit)
            {
                recentImages.RemoveRange(ImageListLimit, recentImages.Count - ImageListLimit);
            }

            Dispose();
        }

        private Rectangle GetCellRect(int index)
        {
            if (index == -1)
            {
                return Rectangle.Zero;
            }

            int column = index % columnCount;
            int row = index / columnCount;
            return GetCellRect(column, row);
        }

        private Rectangle GetCellRect(int column, int row)
        {
            int x = column * cellSize + gridOffset;
            int y = row * cellSize;
            return new Rectangle(x, y, cellSize, cellSize);
        }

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
                double textWidth;
                using (TextLayout layout = new TextLayout(imageCanvas))
                {
                    layout.Text = imageTitles[index];
                    textWidth = layout.GetSize().Width + 10;
                }

                if (tooltipWindow == null)
                {
                    tooltipWindow = new ___xx_x_x__x_xx__xxx_x__(imageCanvas, textWidth, 22);
                    tooltipLabel = new _x_xx__xx_x__xxx_xx_x_x()
                    {
                        TextAlignment = Alignment.Center,
                        WidthRequest = textWidth,
                        HeightRequest = 26,
                        VerticalPlacement = WidgetPlacement.Center,
                        Font = imageCanvas.Font
                    };
                    tooltipWindow.Content = tooltipLabel;
                }

                tooltipLabel.Text = imageTitles[index];
                tooltipWindow.Width = textWidth + 10;
                tooltipLabel.WidthRequest = textWidth + 10;

                Rectangle canvasRect = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx__xx____xx___xxx_x(imageCanvas);
                Xwt.Point location = canvasRect.Location;
                Rectangle cellRect = GetCellRect(index);
                location.X += cellRect.X + cellRect.Width / 2 - textWidth / 2;
                location.Y += cellRect.Y + cellRect.Height;
                tooltipWindow.Location = location;
                tooltipWindow.Show();
            }
        }

        private Image[] thumbnails;

        private RadioButtonGroup sourceGroup;
        private _xx___xxx_x___x__x_x__x_ folderRadio;
        private _xx___xxx_x___x__x_x__x_ searchRadio;
        private _xx___xxx_x___x__x_x__x_ suggestedRadio;
        private _xx___xxx_x___x__x_x__x_ randomRadio;

        private _xx___xxx_x___x__x_x__x_ recentRadio;

        private ImageSource currentSource;

        private enum ImageSource
        {
            ___xxx__xx_xx__x_x_xxx_x,
            ____xxxxxx_x_xx_x_x_x_xx,
            _xx_x___x_xx_xx_x_xxxx__,
            _xxx_x_xxx____x___xxxxxx,
            _xx_x___xx_xxx_xx_x,
        }

        private const int MatchLimit = 72;
        private const int ImageListLimit = 144;

        private int gridOffset;

        private int cellSize;

        private string libraryFolder;

        private int columnCount;
        private int rowCount;

        Rectangle lastDrawnArea;

        private WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought;
        private WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx controller;

        private ListBox folderList;
        private __x_xx___xx_x___x__x_xx_ shuffleButton;
        private ___xx_x_x__x_xx__xxx_x__ tooltipWindow;
        private HBox mainBox;
        private ScrollView scrollView;
        private _x_xx__xx_x__xxx_xx_x_x tooltipLabel;
        private WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_ searchBox;
        private _x_xx__xx_x__xxx_xx_x_x hintLabel;

        private ThumbnailCanvas imageCanvas;

        private class ThumbnailCanvas : Canvas
        {
            private ThoughtIconPicker owner;
            private int hoverIndex = -1;

            public ThumbnailCanvas(ThoughtIconPicker owner)
            {
                this.owner = owner;

                ButtonReleased += (sender, e) =>
                {
                    int index = HitTest(e.X, e.Y);
                    if (index != -1)
                    {
                        owner.SelectImage(owner.imagePaths[index]);
                    }
                };

                MouseMoved += (sender, e) =>
                {
                    int index = HitTest(e.X, e.Y);
                    if (index != hoverIndex)
                    {
                        QueueDraw(owner.GetCellRect(hoverIndex));
                        QueueDraw(owner.GetCellRect(index));
                        hoverIndex = index;
                        owner.ShowTooltip(hoverIndex);
                    }
                };

                MouseExited += (sender, e) =>
                {
                    int index = -1;
                    if (index != hoverIndex)
                    {
                        hoverIndex = index;
                        QueueDraw();
                        owner.ShowTooltip(hoverIndex);
                    }
                };
            }

            private int HitTest(double x, double y)
            {
                int column = (int)(x - owner.gridOffset) / owner.cellSize;
                int row = (int)y / owner.cellSize;
                int index;
                if (x < owner.gridOffset || column >= owner.columnCount)
                {
                    index = -1;
                }
                else
                {
                    index = row * owner.columnCount + column;
                }

                if (index >= owner.thumbnails.Length)
                {
                    return -1;
                }
                return index;
            }

            protected override void OnDraw(Context ctx, Rectangle dirtyRect)
            {
                int cellSize = owner.cellSize;
                Rectangle area = owner.scrollView.VisibleRect;
                double visibleHeight = area.Height;
                area.Y = Math.Max(0, area.Y - visibleHeight * 0.5);
                area.Height = visibleHeight * 2;

                int firstRow = (int)area.Y / cellSize;
                int lastRow = firstRow + (int)(area.Y + area.Height) / cellSize;
                if ((int)(area.Y + area.Height) % cellSize != 0)
                {
                    lastRow++;
                }

                for (int row = firstRow; row <= lastRow; row++)
                {
                    for (int column = 0; column < owner.columnCount; column++)
                    {
                        int index = row * owner.columnCount + column;
                        Rectangle cellRect = owner.GetCellRect(column, row);
                        if (cellRect.IntersectsWith(area) && index < owner.thumbnails.Length)
                        {
                            owner.EnsureThumbnail(index);
                            Image thumbnail = owner.thumbnails[index];
                            ctx.DrawImage(thumbnail, cellRect.X + owner.thumbnailPadding, cellRect.Y + owner.thumbnailPadding, thumbnail.Width / 2, thumbnail.Height / 2, 1);

                            if (index == hoverIndex)
                            {
                                cellRect.X += 0.5;
                                cellRect.Y += 0.5;
                                cellRect.Width -= 1;
                                cellRect.Height -= 1;
                                ctx.RoundRectangle(cellRect, 5);
                                ctx.SetColor(__x_____x_x_xxx__x_x_x_.____x____x________xxxxx);
                                ctx.SetLineWidth(0.5);
                                ctx.Stroke();
                            }
                        }
                    }
                }

                owner.lastDrawnArea = area;
            }
        }
    }
}
