/*
 * Hosts a document viewer inside a vertical box, stacking a toolbar, a search bar that starts
 * hidden, a progress bar and a status label above the viewer widget. Content comes either from a
 * local path through _xx_x_xxx_x__xx_x_x_x_x or from a URL that a WebClient downloads into a
 * numbered temporary file. Both paths first call __xx_x____x_xx_x___, which cancels any running
 * download, clears the viewer and deletes the previous temporary file. The showingStatus property
 * swaps between the progress/status pair and the viewer. Every instance is registered in a static
 * list until disposed, so the static method can close all viewers showing a given path.
 */
using System.Collections.Generic;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class __xxxxxx___xx__xx__xxxx : Xwt.VBox
    {
        /// <summary>
        /// Assigned once in the constructor from the factory's out parameter; search, loading and
        /// unloading all go through it.
        /// </summary>
        public IPdfViewer _x__xxxx___xx_x__x_xx_x { get; private set; }

        /// <summary>
        /// Set only after a successful local load and cleared by __xx_x____x_xx_x___; downloads
        /// never set it, so the static close-by-path method cannot match them.
        /// </summary>
        string loadedFilePath;

        Xwt.Widget viewerWidget;
        Xwt.ProgressBar progressBar;
        _xx_xx__xx_x_x__xxx toolbar;
        Xwt.Label statusLabel;
        /// <summary>
        /// The client, its target file and isDownloading are recorded just after the download
        /// starts; the unload method reads them to cancel the transfer and delete the file.
        /// </summary>
        System.Net.WebClient webClient;
        string downloadedFilePath;
        bool isDownloading;
        /// <summary>
        /// Remembers the text of the last search so a repeated Enter only steps through matches
        /// instead of restarting the search.
        /// </summary>
        string lastSearchText;

        Xwt.HBox searchBar;
        __xx____x_xxx_x__xx___x_._xxx_xxxx_xxx__x____xx searchEntry;
        ______________xxxx__x_x_ nextButton;
        ______________xxxx__x_x_ previousButton;
        ______________xxxx__x_x_ closeSearchButton;
        ___x_____xx_x_x_x_xx_x__ matchCountLabel;

        /// <summary>
        /// Thresholds compared against ScreenBounds once, on the first layout that passes the
        /// helper check in OnBoundsChanged.
        /// </summary>
        const int MinWidthForSidebar = 500;
        const int SmallHeight = 500;
        const int WideWidth = 1200;

        /// <summary>
        /// Compares each registered viewer's loadedFilePath with filePath by string equality,
        /// unloads every match and returns them; unloading does not change allInstances, so the
        /// foreach stays valid. Passing null matches every viewer with no loaded file.
        /// </summary>
        internal static List<__xxxxxx___xx__xx__xxxx> __xx_x____x_xx_x___(string filePath)
        {
            var closedViewers = new List<__xxxxxx___xx__xx__xxxx>();
            foreach (var viewer in allInstances)
            {
                if (viewer.loadedFilePath == filePath)
                {
                    viewer.__xx_x____x_xx_x___();
                    closedViewers.Add(viewer);
                }
            }
            return closedViewers;
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters; each character is XORed with
        /// (seed + 7·i) % 255, because % binds tighter than ^. For example, seed 100 at index 2
        /// gives the mask 114.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed) + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Cleared only inside OnBoundsChanged, so the one-time layout adjustment happens on the
        /// first bounds change that passes the helper check.
        /// </summary>
        bool isFirstLayout = true;

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            // If the helper check returns false, the flag stays set and the adjustment is retried
            // on the next bounds change.
            if (isFirstLayout && _xxxxxxxxxxx_xx_x___xx_x.__xx_xxxx__xxxx_xx_x_xx(this))
            {
                isFirstLayout = false;

                // A width below 500 turns off this viewer flag before the next test reads it.
                if (ScreenBounds.Width < MinWidthForSidebar && _x__xxxx___xx_x__x_xx_x.__xxxx_xxxxx_x___x_____x)
                {
                    _x__xxxx___xx_x__x_xx_x.__xxxx_xxxxx_x___x_____x = false;
                }
                
                // Example: bounds of 1000×400 keep the first flag on (1000 ≥ 500); since 400 < 500
                // and 1000 < 1200, the first branch is taken. A width of 1300 would set the other
                // flag instead.
                if (_x__xxxx___xx_x__x_xx_x.__xxxx_xxxxx_x___x_____x && _x__xxxx___xx_x__x_xx_x._x_______xx_xx_xxxxx___)
                {
                    if (ScreenBounds.Height < SmallHeight)
                    {
                        if (ScreenBounds.Width < WideWidth)
                        {
                            _x__xxxx___xx_x__x_xx_x.____xxx___xx__x_x_x_x_xx = true;
                        }
                        else
                        {
                            _x__xxxx___xx_x__x_xx_x._xx_xx__x_xx__x___x_xx_x = true;
                        }
                    }
                }

                // Refreshes the toolbar so it reflects the flags changed above.
                toolbar._xx_x____x_xx__x_x_xxxx();
            }
        }

        public __xxxxxx___xx__xx__xxxx()
        {
            // Registration makes the instance reachable by the static close-by-path method;
            // Dispose removes it.
            allInstances.Add(this);

            // The factory returns both the widget to pack and the viewer interface through the out
            // variable.
            viewerWidget = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.___x_xx_x_xx_x_x__x_____(out var pdfViewer);

            _x__xxxx___xx_x__x_xx_x = pdfViewer;
            // Rewrites the match-count label whenever the viewer raises this event;
            // matchCountLabel is created further down, in BuildSearchBar.
            _x__xxxx___xx_x__x_xx_x._x_x__xxxxxxx____x_x_xx += (sender, e) =>
            {
                matchCountLabel.Text = 
                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "ôÈPT\u0097\u0090Ì"), _x__xxxx___xx_x__x_xx_x.__xxxx_x___xx___x__xxx.ToString());
            };

            // Sets initial viewer options from a shared setting: the first case sets one flag, the
            // second copies a value, and any other value sets the default flag.
            switch (__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.____xx__x__xx__x__x___x)
            {
                case _x__xx_x_x_x_x_xx_xx___x._xx___x___xx_x_x____x__x:  
                    _x__xxxx___xx_x__x_xx_x.____xxx___xx__x_x_x_x_xx = true;
                    break;
                case _x__xx_x_x_x_x_xx_xx___x.__x___x_xx_x__xx__xx___:
                    _x__xxxx___xx_x__x_xx_x.__x_____x___xxxx_x_xx__x = __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx__x____x_xxx_____;
                    break;
                default:
                    _x__xxxx___xx_x__x_xx_x._x_______xx_xx_xxxxx___ = true;
                    if (_x__xxxx___xx_x__x_xx_x._x_______xx_xx_xxxxx___ == false) _x__xxxx___xx_x__x_xx_x.____xxx___xx__x_x_x_x_xx = true;
                    break;
            }

            toolbar = new _xx_xx__xx_x_x__xxx(
                _xx_xxxx_xxxxx_xx__xxx_._x___xxx_x___x__x___xxx,
                null,
                34) { BackgroundColor = ___xxxxxxxxxxxx____x____._x__x_xx_____x_xx__xx___ };

            // Must run before the PackStart calls below, because it creates searchBar.
            BuildSearchBar();

            progressBar = new Xwt.ProgressBar();

            statusLabel = new ___x_____xx_x_x_x_xx_x__ { Margin = 5 };
             
            // Packing order is the top-to-bottom order; only the viewer widget expands to fill the
            // remaining height.
            PackStart(toolbar);
            PackStart(searchBar);
            PackStart(progressBar);
            PackStart(statusLabel);

            PackStart(viewerWidget, true, true);

            // Hides the progress bar and status label and shows the viewer; all three widgets must
            // already exist at this point.
            showingStatus = false;
            BackgroundColor = ___xxxxxxxxxxxx____x____._x__xx____xx_xx_xx_x__;
            Spacing = 0;
        }

        protected override void Dispose(bool disposing)
        {
            // Unloading first cancels any download and deletes the temporary file while the
            // widgets still exist.
            this.__xx_x____x_xx_x___();

            base.Dispose(disposing);
                
            allInstances.Remove(this);
        }

        void BuildSearchBar()
        {
            // Starts hidden; _____xx_xxx__x_xxxxx_ shows it and moves focus to the entry.
            searchBar = new Xwt.HBox { Spacing = 0, Visible = false };
            
            searchEntry = new __xx____x_xxx_x__xx___x_._xxx_xxxx_xxx__x____xx(Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__x__x__x__x_xx___.PdfViewer, true, false, true)
            { 
                MarginTop = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? 5 : 2,
                MarginBottom = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? 2 : 0,
                MarginLeft = 5,
                MarginRight = 2,
                __x__x_xx_xxx_xx__xxxx = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "Û\"_D3$Ò÷"))
            };
            
            nextButton = new ______________xxxx__x_x_(DecodeString("", "°rÙÚ`e`@(\u0012\r\u0018M/"), DecodeString("", "+a\u0014|®[«A1\u000C_#Ç\u0087")) {  MarginTop = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? 2 : 0 };
            previousButton = new ______________xxxx__x_x_(DecodeString("", "®ñn?\u0002\u001Ba"), DecodeString("e]M%4\u000B15\u0017\u0005\u0003V/ôèâ", "")) {  MarginTop = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? 2 : 0 };
            closeSearchButton = new ______________xxxx__x_x_(DecodeString("", "±ìyÁÊ$ÃÍd"), DecodeString("ÞøêÀßöÞ¨¼\u00A0¤ó\u00A0\u0084\u009C\u009C", "ÆZF)>@B")) { MarginRight = 2, MarginTop = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? 2 : 0 };

            // Return or keypad Enter searches forward; Escape clears and hides the search and
            // refreshes the toolbar. Both mark the key as handled.
            searchEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
                {
                    _x_________xxx____xx_xx_(true);
                    e.Handled = true;
                }
                else if (e.Key == Xwt.Key.Escape)
                {
                    _xx_____x_xx_x___xxx();
                    _x____x_x___xxxx__xx_xx();

                    e.Handled = true;
                }
            };

            // A fixed minimum width keeps the buttons from shifting as the count text changes
            // length.
            matchCountLabel = new ___x_____xx_x_x_x_xx_x__ { MinWidth = 80, TextAlignment = Xwt.Alignment.Center };
            closeSearchButton.________xxx_______xx += OnCloseSearchClicked;
            nextButton.________xxx_______xx += OnNextClicked;
            previousButton.________xxx_______xx += OnPreviousClicked;

            searchBar.PackStart(searchEntry, true);
            searchBar.PackStart(previousButton);
            searchBar.PackStart(nextButton);
            searchBar.PackStart(matchCountLabel);
            searchBar.PackStart(closeSearchButton);

            searchBar.HeightRequest = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? 30 : 25;
            searchBar.MarginBottom = 1;

            searchBar.BackgroundColor = ___xxxxxxxxxxxx____x____._x__x_xx_____x_xx__xx___;
        }

        /// <summary>
        /// Only replaces the entry text; no search runs until _x_________xxx____xx_xx_ is called.
        /// </summary>
        public void __x_xxx__x_xx___xxxx__x(string searchText)
        {
            searchEntry._xx_x___x_____x__x__xx_x = searchText;
        }

        void OnPreviousClicked(object sender, System.EventArgs e)
        {
            _x_________xxx____xx_xx_(false);
        }

        void OnNextClicked(object sender, System.EventArgs e)
        {
            _x_________xxx____xx_xx_(true);
        }

        /// <summary>
        /// Empty text clears the viewer's search state and resets lastSearchText. New text starts a
        /// fresh search in the viewer, and then a step in the given direction follows. Example:
        /// typing "ab" and pressing Enter twice starts the search once; the second press finds "ab"
        /// equal to lastSearchText and only steps.
        /// </summary>
        public void _x_________xxx____xx_xx_(bool forward)
        {
            if (searchEntry._xx_x___x_____x__x__xx_x.Length == 0)
            {
                _x__xxxx___xx_x__x_xx_x._xx_x_xxx__xx_xxxxx__();
                matchCountLabel.Text = "";
                lastSearchText = "";
                return;
            }

            if (lastSearchText != searchEntry._xx_x___x_____x__x__xx_x)
            {
                _x__xxxx___xx_x__x_xx_x.______x__xx__x_x_xxxx__x(searchEntry._xx_x___x_____x__x__xx_x, false);
            }

            _x__xxxx___xx_x__x_xx_x.___x_xx_xx______xxx___(forward);

            lastSearchText = searchEntry._xx_x___x_____x__x__xx_x;
        }

        void OnCloseSearchClicked(object sender, System.EventArgs e)
        {
            _xx_____x_xx_x___xxx();
            _x____x_x___xxxx__xx_xx();
        }

        /// <summary>
        /// Resetting lastSearchText to "" makes the next search restart, even for the same text.
        /// </summary>
        public void _xx_____x_xx_x___xxx()
        {
            _x__xxxx___xx_x__x_xx_x._xx_x_xxx__xx_xxxxx__();
            matchCountLabel.Text = "";
            lastSearchText = "";
            searchBar.Visible = false;
        }

        /// <summary>
        /// The getter mirrors the search bar's visibility. Setting false clears and hides the
        /// search; setting true shows it and focuses the entry. Either way the toolbar is refreshed
        /// afterwards.
        /// </summary>
        public bool _____xx_xxx__x_xxxxx_
        {
            get => searchBar.Visible;
            set
            {
                if (!value)
                {
                    _xx_____x_xx_x___xxx();
                }
                else
                {
                    searchBar.Visible = true;
                    searchEntry.SetFocus();
                }

                _x____x_x___xxxx__xx_xx();
            }
        }

        static readonly global::WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Log = 
            WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(DecodeString("", "\u0080lÝýG\u008B!"));

        /// <summary>
        /// Shared by all instances and only incremented, so each temporary path in the process gets
        /// a distinct number starting at 1.
        /// </summary>
        static int tempFileCounter = 1;

        static List<__xxxxxx___xx__xx__xxxx> allInstances = new List<__xxxxxx___xx__xx__xxxx>();

        static string CreateTempFilePath()
        {
            // The file name is prefix + counter + suffix, passed through the helper to form the
            // full path.
            string tempFilePath = __x_xx___x__xxx____xx_.__xxx_x_xxxx_x_____x____.__xx__xxxxx___x_x__x_x_(DecodeString("nFG^LZk", ".tÂ¶\r>\u0008\u0011Æ") + $"{tempFileCounter}" + DecodeString("", "s8¼|ä\u0013¦\u0082@\u0001ak!"));
            tempFileCounter++;
            return tempFilePath;
        }

        /// <summary>
        /// Unloads the current content before loading. On success it records the path, shows the
        /// viewer and refreshes the toolbar. A missing file or a thrown exception leaves loaded
        /// false, so the status label shows the message, the progress bar is hidden, and the
        /// failure is logged.
        /// </summary>
        public void _xx_x_xxx_x__xx_x_x_x_x(string filePath)
        {
            this.__xx_x____x_xx_x___();

            var loaded = false;
            string errorMessage = null;

            if (System.IO.File.Exists(filePath))
            {
                try
                {
                    _x__xxxx___xx_x__x_xx_x.___x______x__x___xxxx___(filePath);
                    loadedFilePath = filePath;
                    showingStatus = false;
                    _x____x_x___xxxx__xx_xx();
                    loaded = true;
                }
                catch (System.Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }
            else
            {
                errorMessage = (_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "")));
            }

            if (loaded == false)
            {
                showingStatus = true;
                // After this, the showingStatus getter reports false even though the status label
                // stays visible, because it reads only the progress bar.
                progressBar.Visible = false;
                statusLabel.Text = errorMessage;

                Log._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("\u0004:=9/D\u0007\u001D\u0018äîàò¼óî÷\u0098Ù¯¡±û", "\u0083xþF.8i") + filePath + DecodeString("üÙÊ", "TôµÝÚyÕ8ö") + errorMessage, System.Array.Empty<object>()), 261);
            }
        }

        public void _x____x_x___xxxx__xx_xx()
        {
            toolbar._xx_x____x_xx__x_x_xxxx();
        }

        /// <summary>
        /// Setting true shows the progress bar and status label and hides the viewer; false does
        /// the reverse.
        /// </summary>
        bool showingStatus
        {
            get => progressBar.Visible;
            set
            {
                progressBar.Visible = value;
                statusLabel.Visible = value;
                viewerWidget.Visible = !value;
            }
        }

        public void __xx_xx_xxxx___x__x_xxx_(string url)
        {
            this.__xx_x____x_xx_x___();
            progressBar.Fraction = 0;
            statusLabel.Text = "";
            showingStatus = true;

            var client = new System.Net.WebClient();
            // Converts the percentage to a fraction, for example 45 → 0.45.
            client.DownloadProgressChanged += (sender, e) =>
            {
                progressBar.Fraction = e.ProgressPercentage / 100.0;
            };

            var tempFilePath = CreateTempFilePath();
           
            // Runs after the transfer ends. If the unload method has already cleared
            // isDownloading, it only restores the viewer. A completed, uncancelled download is
            // loaded from the temporary file. Any exception hides the progress bar and picks the
            // message by whether a non-empty temporary file exists.
            client.DownloadFileCompleted += (sender, e) =>
            {
                try
                {
                    if (isDownloading == false)
                    {
                        showingStatus = false;
                        return;
                    }

                    if (e.Cancelled == false)
                    {
                        _x__xxxx___xx_x__x_xx_x.___x______x__x___xxxx___(tempFilePath);
                        showingStatus = false;
                    }
                }
                catch (System.Exception ex)
                {
                    progressBar.Visible = false; ;
                    var fileExists = System.IO.File.Exists(tempFilePath);

                    // A zero-length file is treated as absent, so the second message is shown.
                    if (fileExists && new System.IO.FileInfo(tempFilePath).Length == 0) fileExists = false;

                    if (fileExists)
                    {
                        statusLabel.Text = 
                            _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("ÕåìÊÞ\u009Dê³§\u00ADº¸\u0089§\u009D\u0098eaaqM@M", "Õh§ªlò2$É¡W½l"),
                                ex.Message);
                    }
                    else
                    {
                        statusLabel.Text = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "\u0096l)E³ËÖ1Ù4\u0081EÌô"));
                    }

                    Log._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString(", Évù\u0080>1e6;ÅÒÒ", "") + url + DecodeString("?,", "ØÒ\u0018A}r\u0093") + ex, System.Array.Empty<object>()), 318);
                }
            };

            client.DownloadFileAsync(new System.Uri(url), tempFilePath);

            // These fields are set only after the asynchronous start returns; the completion
            // handler and the unload method read them.
            isDownloading = true;

            downloadedFilePath = tempFilePath;
            webClient = client;
        }

        /// <summary>
        /// Cancels and disposes any active client, then clears isDownloading so the completion
        /// handler only restores the view. It asks the viewer to close its content on the
        /// application thread, forgets the loaded path, and deletes the downloaded temporary file
        /// if it exists. A failed delete is logged rather than thrown.
        /// </summary>
        public void __xx_x____x_xx_x___()
        {
            if (webClient != null)
            {
                webClient.CancelAsync();
                webClient.Dispose();

                isDownloading = false;
                webClient = null;
            }

            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                _x__xxxx___xx_x__x_xx_x.__xxx___x__x___x___x__x_();
            }, false);

            loadedFilePath = null;

            if (downloadedFilePath != null && System.IO.File.Exists(downloadedFilePath)) 
            {
                try
                {
                    System.IO.File.Delete(downloadedFilePath);
                }
                catch (System.Exception)
                {
                    Log.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("z\"#==;F\u0019\u001B[æìüòêÀ\u008CÁß¬§»³ý´¯´Ùumbf=BB^\\`", "â!Né\u0013") + downloadedFilePath + DecodeString(";<eC]]\u001F1$87B\u000B\u0015W\u001AààöîÄÌ\u008FÙÓä¹·ª\u0094\u0086\u009C\u0081Ò", "J«\u0083\u009BÒäàÐ"), System.Array.Empty<object>()), 345);
                }
            }
        }
    }
}
