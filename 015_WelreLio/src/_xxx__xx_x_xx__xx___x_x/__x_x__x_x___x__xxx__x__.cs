/*
 * Provides a vertical panel that hosts a document viewer widget together with a toolbar, a hidden
 * search bar, a progress bar and a message label. A document comes either from a local path, which
 * is loaded directly, or from a URL, which a WebClient downloads to a numbered file path before
 * the path is handed to the viewer. Every instance adds itself to a static list, which lets the
 * static close method find the viewers showing a given path. The instance close method is the
 * common reset step: both loading methods and Dispose call it first, so any running download is
 * cancelled, the viewer is cleared and the previously downloaded file is deleted. IsLoadingShown
 * switches the panel between showing the viewer and showing progress or a message.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.IO;
using Ixlerio;
using Ixlerio.Files;
using Ixlerio.FileSystem;
using WelreLio;
using WelreLio.Sys.GuiTool;
using WelreLio.Utility;
using Xwt;
using WelreLio.Logging;
using WelreLio.Services.IoC;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    /// <summary>
    /// The child widgets are stacked in a fixed order set by the constructor, and the viewer itself
    /// is driven through the IPdfViewer property.
    /// </summary>
    public class __x_x__x_x___x__xxx__x__ : Xwt.VBox
    {
        #region Static stuff
        /// <summary>
        /// Used for load failures, download failures and failed deletes of a downloaded file.
        /// </summary>
        private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger =
            WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__("");
        /// <summary>
        /// Shared by all instances and starting at 1; GetDownloadFilePath reads it and then
        /// increments it, so successive download paths in the process are numbered 1, 2, 3 and so
        /// on.
        /// </summary>
        private static int _downloadCounter = 1;
        /// <summary>
        /// Each constructor adds to this list and Dispose removes from it; only the static
        /// close-by-path method reads it.
        /// </summary>
        private static System.Collections.Generic.List<__x_x__x_x___x__xxx__x__>
            AllViewers = new List<__x_x__x_x___x__xxx__x__>();

        /// <summary>
        /// Closes the viewers showing the given path and returns them.
        /// </summary>
        internal static List<__x_x__x_x___x__xxx__x__> __xxx_xx_xxx_x_xx___(string path)
        {
            var result = new System.Collections.Generic.List<__x_x__x_x___x__xxx__x__>();
            foreach (var pdfViewer in AllViewers)
            {
                // A null path matches every viewer whose _currentPath is null. That includes
                // viewers never loaded, viewers already closed and viewers showing a downloaded
                // URL, because downloads never set _currentPath.
                if (pdfViewer._currentPath == path)
                {
                    // Closing sets _currentPath to null but does not change AllViewers, so the
                    // enumeration stays valid.
                    pdfViewer.__xxx_xx_xxx_x_xx___();
                    result.Add(pdfViewer);
                }
            }
            return result;
        }
        #endregion

        #region attributes
        /// <summary>
        /// Set only by a successful local-file load and reset to null by the close method.
        /// </summary>
        private string _currentPath;
        /// <summary>
        /// The adjustment runs once, on the first bounds change for which the static check on this
        /// returns true; every later change only calls the base.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            if (_isFirstLayout && _xx_xxx__x___x_x_____x.___xx_x__xxx___x_xx__x__(this))
            {
                _isFirstLayout = false;
                // A width under 500 clears the first flag before the second test, so a narrow
                // widget never reaches the height checks. For example, 480 by 400 clears the flag
                // and sets nothing else.
                if (base.ScreenBounds.Width < NarrowWidthLimit
                    && _x___x_x_xx__x__x__xxx.___x___x_xx_xx__xx___x)
                {
                    _x___x_x_xx__x__x__xxx.___x___x_xx_xx__xx___x = false;
                }
                if (_x___x_x_xx__x__x__xxx.___x___x_xx_xx__xx___x
                    && _x___x_x_xx__x__x__xxx._xxxxxxxxx____xx__x__xx_)
                {
                    // For example, 900 by 400 sets __xxxx_xx__x_xxx_x___x__, and 1300 by 400 sets
                    // __xxxx_x_x_x__x_xx_____x. Any height of 500 or more sets neither.
                    if (base.ScreenBounds.Height < LowHeightLimit)
                    {
                        if (base.ScreenBounds.Width < WideWidthLimit)
                        {
                            _x___x_x_xx__x__x__xxx.__xxxx_xx__x_xxx_x___x__ = true;
                        }
                        else
                        {
                            _x___x_x_xx__x__x__xxx.__xxxx_x_x_x__x_xx_____x = true;
                        }
                    }
                }
                // Refreshes the toolbar because the viewer flags may have changed above.
                _toolbar._xx_xxxxx_x_xxx_xxxxxx__();
            }
        }
        private bool _isFirstLayout = true;
        public IPdfViewer _x___x_x_xx__x__x__xxx { get; private set; }
        /// <summary>
        /// These limits are compared against ScreenBounds in OnBoundsChanged.
        /// </summary>
        private const int NarrowWidthLimit = 500;
        private const int LowHeightLimit = 500;
        private const int WideWidthLimit = 1200;
        /// <summary>
        /// Its visibility is always the inverse of IsLoadingShown.
        /// </summary>
        private Xwt.Widget _viewerWidget;
        private Xwt.ProgressBar _progressBar;
        private _xx_xxx_x___x_xx___xxx__
            _toolbar;
        private Xwt.Label _messageLabel;
        /// <summary>
        /// Non-null only while a download started here has not been closed; the close method
        /// cancels it, disposes it and resets it to null.
        /// </summary>
        private System.Net.WebClient
            _webClient;
        /// <summary>
        /// Holds the most recent download target. The close method deletes this file but never
        /// clears the field.
        /// </summary>
        private string
        _downloadedFilePath;
        /// <summary>
        /// True from the start of a download until the close method runs; the completion handler
        /// reads it to tell a closed download from a live one.
        /// </summary>
        private bool
            _isDownloading;
        /// <summary>
        /// Holds the text of the previous search step, so a new search is started only when the
        /// text changes.
        /// </summary>
        private string _lastSearchText;
        private Xwt.HBox
            _searchBar;
        private WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_
            _searchBox; // search box
        private _xx_xxxx__xx_x____x__xx
            _findNextButton; // find next button
        private _xx_xxxx__xx_x____x__xx
            _previousButton; // previous button
        private _xx_xxxx__xx_x____x__xx
            _closeSearchButton; // close button
        private _x_xx__xx_x__xxx_xx_x_x
            _resultLabel; // result label

        #endregion //attributes

        #region methods
        public __x_x__x_x___x__xxx__x__()
        {
            // Registered first so the static lookup sees the instance for its whole lifetime,
            // until Dispose.
            AllViewers.Add(this);
            IPdfViewer pdfViewer;
            // The factory returns the widget packed below and, through the out parameter, the
            // IPdfViewer that the rest of the class calls.
            _viewerWidget = WelreLio.___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._______xxx_x__xxx__x_x__(out pdfViewer);
            _x___x_x_xx__x__x__xxx = pdfViewer;
            // Each time the viewer raises this event, the result label is rewritten with a
            // localized text formatted with the viewer's current _xx_xxx_x____xx_xxxxx_x value.
            _x___x_x_xx__x__x__xxx.__x_xx_x__x_x_xx_xx__x_x += (sender, args) =>
            {
                _resultLabel.Text =
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("", "Ê\u0017C©j÷³"), $"{_x___x_x_xx__x__x__xxx._xx_xxx_x____xx_xxxxx_x}");
            };

            // Chooses the initial viewer flags from a static setting; the third named case shares
            // the default branch.
            switch (WelreLio.___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_
                ._xx_x_xxxx__x___x_x__)
            {
                case __x_x__x____x____x__xxx.__x___xxx_xxx____xx__xx:
                    _x___x_x_xx__x__x__xxx.__xxxx_xx__x_xxx_x___x__ = true;
                    break;
                case __x_x__x____x____x__xxx._xxxxx_xx_xx____xxxxx_:
                    _x___x_x_xx__x__x__xxx.__x__xx_x_x_x__x_xx_xx_ =
                        WelreLio.___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_
                        ._xx__x_xx_x__xx__x_x___;
                    break;
                case __x_x__x____x____x__xxx._xxxx___xxx___xx__xxxx_:
                default:
                    _x___x_x_xx__x__x__xxx._xxxxxxxxx____xx__x__xx_ = true;
                    // The property is read back right after being set to true, so the second flag
                    // is set only when the viewer does not report the first one as true.
                    if (!_x___x_x_xx__x__x__xxx._xxxxxxxxx____xx__x__xx_)
                    {
                        _x___x_x_xx__x__x__xxx.__xxxx_xx__x_xxx_x___x__ = true;
                    }
                    break;
            }
            _toolbar = new
                _xx_xxx_x___x_xx___xxx__(_xxx__x_xx__x_x_x__xx_x_._____xxxxx__xxx_x_x__xxx,
                    null, 34)
                { BackgroundColor = __x_____x_x_xxx__x_x_x_._xxxx__x_xxx___x_xxxxx_x };

            // Must run before packing, because it creates _searchBar and every search widget.
            CreateSearchBar();

            _progressBar = new Xwt.ProgressBar();
            _messageLabel = new Xwt.Label() { Margin = 5 };
            // The packing order fixes the top-to-bottom layout; only the viewer widget expands and
            // fills the remaining space.
            this.PackStart(_toolbar);
            this.PackStart(_searchBar);
            this.PackStart(_progressBar);
            this.PackStart(_messageLabel);
            this.PackStart(_viewerWidget, true, true);
            // Starts with the viewer visible and the progress bar and message hidden.
            IsLoadingShown = false;
            BackgroundColor = __x_____x_x_xxx__x_x_x_.__xx_xxx__xxx__xx_x__xx_;
            this.Spacing = 0;
        }
        protected override void Dispose(bool disposing)
        {
            // Closing first cancels a live download and removes its file before base disposal; the
            // instance then leaves AllViewers so static lookups no longer return it.
            __xxx_xx_xxx_x_xx___();
            base.Dispose(disposing);
            AllViewers.Remove(this);
        }

        private void CreateSearchBar()
        {
            // The bar starts hidden; the _xxx_xxx____x_xxxx_x__xx property shows it.
            _searchBar = new HBox
            {
                Spacing = 0,
                Visible = false
            };
            // The margins here and the bar height below depend on the same ClientInfo flag; for
            // example, the top margin is 5 when the flag is set and 2 otherwise.
            _searchBox = new
                WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_
                    (Ixlerio._x__xx__x_xxxxx_xx______._x_xxx_xxxx_xx__x_x_x_x.YES, true, false, true)
                {
                    MarginTop =
                        WelreLio.Common.ClientInfo.


                            _xxx__x__xxxxxx_xxx__x__
                            ? 5
                            : 2,
                    MarginBottom =
                        WelreLio.Common.ClientInfo.


                            _xxx__x__xxxxxx_xxx__x__
                            ? 2
                            : 0,
                    MarginLeft = 5,
                    MarginRight = 2,
                    _x___xx__x____x_xx___ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("", "_³Slq%(I¯|0"), 0, false)
                };
            _findNextButton = new
                _xx_xxxx__xx_x____x__xx(Decode("î©\u00AD\u008D¤¼\u008D\u0085Ü½d{dbrT\u0005{T! +&r-\u0005\u0005\u001D\u000C¨ÃûïÇÚ\u009EùÛ½¸ýª\u008F\u008F", "\u0080\u008Bt:7KE"),
                    Decode("8\u0012ðîáÜÄÎÚÚÎí\u0084´\u00A0«", "J\ny¨\u009Aqé\u0004r"))
                {
                    MarginTop =
                        WelreLio.Common.ClientInfo.


                            _xxx__x__xxxxxx_xxx__x__
                            ? 2
                            : 0
                };
            _previousButton = new _xx_xxxx__xx_x____x__xx(
                Decode("", "ò\u0001\u0018;\"þ°f|"),
                Decode("", "Ç\u0015f\u0094Ü")
            )
            {
                MarginTop =
                    WelreLio.Common.ClientInfo.


                        _xxx__x__xxxxxx_xxx__x__
                        ? 2
                        : 0
            };
            _closeSearchButton = new
                _xx_xxxx__xx_x____x__xx(Decode("", "v¹ûªN§>ùÜ\u0008"),
                    Decode("", "n>\r\r-"))
                {
                    MarginRight = 2,
                    MarginTop =
                        WelreLio.Common.ClientInfo.


                            _xxx__x__xxxxxx_xxx__x__
                            ? 2
                            : 0
                };
            // The Enter keys step forward like the next button, and Escape hides the bar and
            // refreshes the toolbar like the close button; both mark the key as handled.
            _searchBox.KeyPressed += (sender, args) =>
            {
                if (args.Key == Keys.Return ||
                    args.Key == Keys.KeypadEnter)
                {
                    __x_x_______x__x___x(true);
                    args.Handled = true;
                }
                else if (args.Key == Keys.Escape)
                {
                    _x_x__x___xx__xx____xxx_();
                    _x___x_x_x_xxxx_xx__xxx_();
                    args.Handled = true;
                }
            };
            _resultLabel = new _x_xx__xx_x__xxx_xx_x_x() { MinWidth = 80, TextAlignment = Alignment.Center };

            // All three buttons route to the same methods that the keyboard shortcuts use.
            _closeSearchButton._xx__xx__xx_xx_x___xx___ += OnCloseSearchClicked;
            _findNextButton._xx__xx__xx_xx_x___xx___ += OnFindNextClicked;
            _previousButton._xx__xx__xx_xx_x___xx___ += OnPreviousClicked;


            _searchBar.PackStart(_searchBox, true);
            _searchBar.PackStart(_previousButton);
            _searchBar.PackStart(_findNextButton);
            _searchBar.PackStart(_resultLabel);
            _searchBar.PackStart(_closeSearchButton);
            _searchBar.HeightRequest =
                WelreLio.Common.ClientInfo.


                    _xxx__x__xxxxxx_xxx__x__
                    ? 30
                    : 25;
            _searchBar.MarginBottom = 1;
            _searchBar.BackgroundColor = __x_____x_x_xxx__x_x_x_._xxxx__x_xxx___x_xxxxx_x;
        }


        /// <summary>
        /// Each character is XORed with a mask that depends on the key and the character's index.
        /// The output has the same length as the input, and applying the method twice with the same
        /// key returns the input.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            // Only the first four key characters are used, so the key needs at least four. Their
            // sum is cast to char, which wraps any sum above 65535.
            char
                seed =
                    (char)(key[0] + key[1] +
                           key[2] + key[3]);

            var chars = encoded.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                // The mask is always between 0 and 254, so only the low 8 bits of each character
                // change. For example, the key ABCD sums to 266, giving masks 11, 18 and 25 for
                // indices 0, 1 and 2.
                chars[i] = (char)(chars[i] ^
                                         ((int)(seed) + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Only sets the box text; no search runs until the next search step, which compares the
        /// text with _lastSearchText.
        /// </summary>
        public void ___x___x__xx_xx_x___x__x(string searchText)
        {
            _searchBox._x_xxxxx__xxxxx_____xxxx =
                searchText;
        }
        private void OnPreviousClicked(object sender, EventArgs e)
        {
            __x_x_______x__x___x(false);
        }

        private void OnFindNextClicked(object sender, EventArgs e)
        {
            __x_x_______x__x___x(true);
        }

        /// <summary>
        /// An empty box resets the viewer's search state. Otherwise a new search is started only
        /// when the text differs from the previous step, and then the viewer moves one match
        /// forward or backward.
        /// </summary>
        public void __x_x_______x__x___x(bool forward)
        {
            if (_searchBox._x_xxxxx__xxxxx_____xxxx.Length == 0)
            {
                _x___x_x_xx__x__x__xxx.__x_x_x___xx_xxx_xxx_();
                _resultLabel.Text = "";
                _lastSearchText = "";
                return;
            }

            // For example, pressing Enter twice on abc starts a search for abc and steps once,
            // then steps again without restarting. Changing the text to abd restarts the search.
            if (_lastSearchText != _searchBox._x_xxxxx__xxxxx_____xxxx)
            {
                _x___x_x_xx__x__x__xxx.__x_xxx_____xx____xx_x_(
                    _searchBox._x_xxxxx__xxxxx_____xxxx, false);
            }

            _x___x_x_xx__x__x__xxx.__xxx_x___xx_xx__x_x___(forward);
            _lastSearchText = _searchBox._x_xxxxx__xxxxx_____xxxx;
        }

        private void OnCloseSearchClicked(object sender, EventArgs e)
        {
            _x_x__x___xx__xx____xxx_();
            _x___x_x_x_xxxx_xx__xxx_();
        }

        /// <summary>
        /// Resets the viewer search state and hides the bar. It does not refresh the toolbar; the
        /// callers that need a refresh do it right after.
        /// </summary>
        public void _x_x__x___xx__xx____xxx_()
        {
            _x___x_x_xx__x__x__xxx.__x_x_x___xx_xxx_xxx_();
            _resultLabel.Text = "";
            _lastSearchText = "";
            _searchBar.Visible = false;
        }

        /// <summary>
        /// Reading the property reports the bar's visibility. Setting it to false goes through the
        /// full close, and setting it to true shows the bar and focuses the box; both refresh the
        /// toolbar.
        /// </summary>
        public bool _xxx_xxx____x_xxxx_x__xx
        {
            get => _searchBar.Visible;
            set
            {
                if (!value)
                {
                    _x_x__x___xx__xx____xxx_();
                }
                else
                {
                    _searchBar.Visible = true;
                    _searchBox.SetFocus();
                }
                _x___x_x_x_xxxx_xx__xxx_();
            }
        }

        private static string GetDownloadFilePath()
        {
            // The name is built from the current counter value before the increment, so the first
            // call uses 1.
            var result = WelreLio.___xx__xx__xx___xxx_x_x._x_x__xx_xxx_x__xx____._x_x____xxx_xx___x__x_x_(
                Decode("ýóðËß×\u0094", "þ\u001B=8ýÍ\u0013|Â¢\u0017@") + $"{_downloadCounter}" +
                Decode("\n[V_", "±8iÐ/\u00AD"));
            _downloadCounter++;
            return result;
        }

        public void _x____xxxxx__xxx__x___x_(string filePath)
        {
            // Resets any previous download or document before loading.
            __xxx_xx_xxx_x_xx___();
            var loaded = false;
            string errorMessage = null;
            // A missing file skips the load and takes a localized message instead.
            if (File.Exists(filePath))
            {
                try
                {
                    _x___x_x_xx__x__x__xxx._xxxxxx_xxxx___x_x__x_x(filePath);
                    // The path is recorded only after the viewer load returns, so a throwing load
                    // leaves _currentPath null, as the close method set it.
                    _currentPath = filePath;
                    IsLoadingShown = false;
                    _x___x_x_x_xxxx_xx__xxx_();
                    loaded = true;
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }
            else
            {
                errorMessage = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decode("\u0087»¢¸¬Ë¼\u0097\u009CAfe{zkCGx$\u000E #3\0", "\u00154Ô¤\u00804è"), 0, false);
            }

            // On failure, IsLoadingShown hides the viewer and shows the message, then the progress
            // bar is hidden so only the message remains; the message and the path are logged.
            if (!loaded)
            {
                IsLoadingShown = true;
                _progressBar.Visible = false;
                _messageLabel.Text = errorMessage;
                Logger._x_______x_xx__x_xxx____(
                    WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                        Decode("¸w~|h\u0001D@WY-%5y0#(U\u001Aêæô¸", "") +
                        filePath + Decode("±¢¿", "X¼Ý\u009EÅ´(\u0092K@í") + errorMessage));
            }
        }

        /// <summary>
        /// Called after every change that can affect the toolbar's state.
        /// </summary>
        public void _x___x_x_x_xxxx_xx__xxx_()
        {
            _toolbar._xx_xxxxx_x_xxx_xxxxxx__();
        }

        /// <summary>
        /// The getter reads only the progress bar, so it returns false after the failure paths hide
        /// the bar while the message is still shown.
        /// </summary>
        private bool IsLoadingShown
        {
            get => _progressBar.Visible;
            set
            {
                _progressBar.Visible = value;
                _messageLabel.Visible = value;
                _viewerWidget.Visible = !value;
            }
        }

        public void _x____xx___xx_xxx___x__x(
            string url)
        {
            // Resets any previous download or document, then shows an empty progress bar in place
            // of the viewer.
            this.__xxx_xx_xxx_x_xx___();
            _progressBar.Fraction = 0;
            _messageLabel.Text = "";
            IsLoadingShown = true;
            var webClient = new WebClient();
            webClient.DownloadProgressChanged += (sender, args) =>
            {
                // Converts the percentage to a fraction; for example, 45 becomes 0.45.
                _progressBar.Fraction =
                    args.ProgressPercentage / 100.0;
            };

            // The path is taken before the start so the handler captures it; the counter advances
            // even if the download fails.
            var downloadPath = GetDownloadFilePath();
            webClient.DownloadFileCompleted += (sender, args) =>
            {
                try
                {
                    // A false flag means the close method ran after this download started, so the
                    // handler only hides the loading panel.
                    if (!_isDownloading)
                    {
                        IsLoadingShown = false;
                    }
                    else
                    {
                        // If the download reports cancelled while the flag is still true, nothing
                        // here changes, and the progress bar stays shown.
                        if (!args.Cancelled)
                        {
                            _x___x_x_xx__x__x__xxx._xxxxxx_xxxx___x_x__x_x(
                                downloadPath);
                            IsLoadingShown = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception from loading the downloaded file lands here. A file that
                    // exists but has length zero counts as not downloaded, which selects the
                    // second message.
                    _progressBar.Visible = false;
                    var fileDownloaded =
                        File.Exists(downloadPath);
                    if (fileDownloaded)
                    {
                        if (new FileInfo(
                                downloadPath).Length ==
                            0)
                        {
                            fileDownloaded = false;
                        }
                    }

                    if (fileDownloaded)
                    {
                        _messageLabel.Text =
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("RlWCA\u0014\u0011: 41\u0001\u0006>\u0016áãçûûóÎ×", ""),
                                e.Message);
                    }
                    else
                    {
                        _messageLabel.Text =
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("", "\u00A0\rHN'\u008B©"), 0, false);
                    }
                    // The log entry carries the URL and the full exception text.
                    Logger._x_______x_xx__x_xxx____(
                        WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                            Decode("3\u0005çîâíÉÈÀ\u0095Ë«£½½ÿ\u008A\u0082\u0095\u009Fjdv8{IZZW-(42:E<7<¡îæúø\u0084", "?\u0084Çê°\u0002") +
                            url + Decode("\u009C\u008D", "") +
                            $"{e}"));
                }
            };
            // The download runs asynchronously; the fields below are set after the call so that
            // the close method can cancel this client and delete its file.
            webClient.DownloadFileAsync(
                new Uri(url), downloadPath);
            _isDownloading = true;
            _downloadedFilePath = downloadPath;
            _webClient = webClient;
        }

        public void __xxx_xx_xxx_x_xx___()
        {
            // Cancels and disposes only a client that is still tracked, and clears the flag so the
            // completion handler treats the download as closed.
            if (_webClient != null)
            {
                _webClient.CancelAsync();
                _webClient.Dispose();
                _isDownloading = false;
                _webClient = null;
            }

            // The viewer is cleared through the application thread, with the second argument
            // passed as false.
            Application.ExecuteOnApplicationThread(() => { _x___x_x_xx__x__x__xxx._x___x______xxxxxxx_xxx(); }, false);
            _currentPath = null;

            // Because the field is never cleared, later calls check the same path again, and once
            // the file is gone File.Exists is false and nothing happens.
            if (_downloadedFilePath != null && File.Exists(_downloadedFilePath))
            {
                try
                {
                    File.Delete(_downloadedFilePath);
                }
                catch (Exception)
                {
                    // A failed delete is only logged, so the close and its callers continue.
                    Logger.__x_xxxx__xxx___x__x____(
                        WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                            Decode("z\"#==;F\u0019\u001B[æìüòêÀ\u008CÁß¬§»³ý´¯´Ùumbf=BB^\\`", "ñ,ÃZWm`É2Ý\u009Cû¤ã") +
                            _downloadedFilePath + Decode("\u0097à\u0081§¹¹Ã\u009D\u0098\u0094l'lp<GO]]K#)t4\u000CI\u0002\u0012\rñíáî\u008F", "NÝ\u008Fýñ®\u0014ÅÝÓ")));
                }
            }
        }
        #endregion //methods
    }
}
