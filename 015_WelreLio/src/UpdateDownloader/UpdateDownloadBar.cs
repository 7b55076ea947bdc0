/*
 * Hosts a PDF viewer widget in a vertical box with a toolbar, a hidden find bar and a
 * progress/status row, and opens documents either from a local path or by downloading a URL into a
 * numbered temp file. Every bar adds itself to a static list when constructed and leaves it on
 * Dispose, so CloseAllShowing can reach all open bars. CloseDocument is the shared reset:
 * OpenFile, OpenUrl and Dispose each call it first, so it cancels a pending download, unloads the
 * viewer and deletes the previous download's temp file. The find bar drives the viewer's search,
 * re-running it only when the text changes and otherwise stepping between matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using Xwt;

namespace WelreLio.UpdateDownloader
{
    /// <summary>
    /// Shows a PDF document with a toolbar and a find bar. A document can be opened from a
    /// local file or downloaded from a URL into a temporary file first.
    /// </summary>
    public class UpdateDownloadBar : VBox
    {
        /// <summary>
        /// Holds every bar from its constructor until Dispose removes it, and is shared by all
        /// instances.
        /// </summary>
        private static readonly List<UpdateDownloadBar> _liveBars = new List<UpdateDownloadBar>();
        /// <summary>
        /// Shared by all bars, so temp download paths differ across bars in one process: the first
        /// call uses 1, the next 2, and so on.
        /// </summary>
        private static int _tempFileCounter = 1;

        private static readonly WelreLio.Diagnostics.ILogger _log =
            WelreLio.Diagnostics.LogManager.GetLogger(Decode("UpdateDownloader.UpdateDownloader", "Ð\u009FD\u001CR'"));

        // Closes the document in every bar showing the given file and returns those bars.
        internal static List<UpdateDownloadBar> CloseAllShowing(string filePath)
        {
            var result = new List<UpdateDownloadBar>();
            foreach (var b in _liveBars)
                if (b._downloadedFilePath == filePath) { b.CloseDocument(); result.Add(b); }
            return result;
        }

        /// <summary>
        /// Layout thresholds in screen pixels, read only once on first layout by OnBoundsChanged.
        /// </summary>
        private const int NarrowWidth = 500;
        private const int ShortHeight = 500;
        private const int WideWidth   = 1200;

        /// <summary>
        /// Set only after OpenFile loads successfully; null after CloseDocument or after a load
        /// that failed.
        /// </summary>
        private string      _downloadedFilePath;
        private Widget      _viewerWidget;
        private ProgressBar _progress;
        private ViewerToolbar _toolbar;
        private Label       _progressNum;
        private WebClient   _downloadClient;
        private string      _downloadOutPath;   // file currently being downloaded (for cleanup on Cancel)
        private bool _isDownloading = false; // true while an active download is in progress
        private string      _lastSearchText;
        private HBox        _findBar;
        private Controls.FindEntry _findEntry;
        private IconButton  _findNextButton;
        private IconButton  _findPreviousButton;
        private IconButton  _closeFindButton;
        private FlatLabel   _matchCountLabel;
        /// <summary>
        /// Ensures the sidebar and fit adjustments run on the first realized layout only, so later
        /// resizes keep the user's choices.
        /// </summary>
        private bool        _firstLayout = true;

        public IPdfViewer Viewer { get; private set; }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            // Bounds can change before the widget is realized, so the flag is cleared only once
            // real screen bounds are available.
            if (_firstLayout && WidgetUtil.IsRealized(this))
            {
                _firstLayout = false;
                // For example, a bar 450 wide hides the sidebar, which also skips the fit
                // adjustment below.
                if (ScreenBounds.Width < NarrowWidth && Viewer.ShowSidebar)
                {
                    Viewer.ShowSidebar = false;
                }
                // For example, 800x400 with the sidebar shown and fit-page on gives fit-width;
                // 1300x400 gives fit-height; any height of 500 or more keeps fit-page.
                if (Viewer.ShowSidebar && Viewer.FitPage)
                {
                    if (ScreenBounds.Height < ShortHeight)
                    {
                        if (ScreenBounds.Width < WideWidth)
                        {
                            Viewer.FitWidth = true;
                        }
                        else
                        {
                            Viewer.FitHeight = true;
                        }
                    }
                }
                _toolbar.Refresh();
            }
        }

        public UpdateDownloadBar()
        {
            _liveBars.Add(this);
            IPdfViewer viewer;
            // The factory returns the widget to pack and hands back the viewer interface through
            // the out parameter; both refer to the same viewer.
            _viewerWidget = App.PdfViewers.Create(out viewer);
            Viewer = viewer;
            // The match count is formatted into a translated string each time the viewer reports a
            // new count.
            Viewer.MatchCountChanged += (sender, e) =>
            {
                _matchCountLabel.Text = WelreLio.Common.Translator.Translate(
                    Decode("´d{|wzA\u0005b]&i\u00034(\0\u0002\u0014\u000B", ""),
                    new string[] { Viewer.MatchCount.ToString() ?? "" });
            };
            switch (App.Settings.PdfZoomMode)
            {
                case PdfZoomMode.FitWidth:
                    Viewer.FitWidth = true;
                    break;
                case PdfZoomMode.Custom:
                    Viewer.Zoom = App.Settings.PdfZoom;
                    break;
                case PdfZoomMode.FitPage:
                default:
                    Viewer.FitPage = true;
                    // If the viewer does not accept fit-page (it still reads false after being
                    // set), the bar falls back to fit-width.
                    if (!Viewer.FitPage)
                    {
                        Viewer.FitWidth = true;
                    }
                    break;
            }
            _toolbar = new ViewerToolbar(ToolbarKind.Pdf, null, 34)
            {
                BackgroundColor = Theme.ToolbarBackground
            };
            BuildFindBar();
            _progress = new ProgressBar();
            _progressNum = new Label { Margin = 5 };
            PackStart(_toolbar);
            PackStart(_findBar);
            PackStart(_progress);
            PackStart(_progressNum);
            // Packed last and set to expand, so the viewer takes all space left after the
            // fixed-height rows above it.
            PackStart(_viewerWidget, true, true);
            // Starts with the progress rows hidden and the viewer shown.
            ShowingProgress = false;
            BackgroundColor = Theme.PanelBackground;
            Spacing = 0;
        }

        private static string Decode(string text, string key)
        {
            // The key character is the sum of the first four key characters.
            char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            int i;
            for (i = 0; i < chars.Length; i++)
            {
                unchecked
                {
                    // Each character is XORed with a mask that shifts by 7 per position and is
                    // reduced modulo 255, so the mask stays in 0..254; since XOR undoes itself,
                    // the same routine turns text either way.
                    chars[i] = (char)(chars[i] ^ ((keyChar + (i * 7)) % 255));
                }
            }
            return new string(chars);
        }

        protected override void Dispose(bool disposing)
        {
            // The document is closed before the base dispose, so a running download is cancelled
            // and its temp file deleted while the widgets still exist.
            CloseDocument();
            base.Dispose(disposing);
            // Removing the bar from the static list keeps CloseAllShowing from touching a disposed
            // bar.
            _liveBars.Remove(this);
        }

        private void BuildFindBar()
        {
            _findBar = new HBox
            {
                Spacing = 0,
                Visible = false
            };

            _findEntry = new Controls.FindEntry(
                Ixlerio.EntryStyle.Search, true, false, true)
            {
                MarginTop    = WelreLio.Common.PlatformInfo.UsesTallControls ? 5 : 2,
                MarginBottom = WelreLio.Common.PlatformInfo.UsesTallControls ? 2 : 0,
                MarginLeft   = 5,
                MarginRight  = 2,
                PlaceholderText = WelreLio.Common.Translator.Translate(Decode("", "^Dä'£\u0084Ò"), 0, false)
            };

            _findNextButton = new IconButton(
                Decode("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À¼\u0091elwj\u000EiAAY0d\u001F7+\u0003\u001EZ5çñä¹îËË", "\n"),
                Decode("Fndpage", ""))
            { MarginTop = WelreLio.Common.PlatformInfo.UsesTallControls ? 2 : 0 };
            _findPreviousButton = new IconButton(
                Decode("'\u0012äÊý÷ôÊ\u0085öÜ³¬ºº¬Í£\u009C\u0099gb};RL^TK\u0011\u0008\" >\u0011G \u0005\u001Bó¢ãôÆ", "UCøát\"l"),
                Decode("Close", "\tjuÝ\u0008\u0097E"))
            { MarginTop = WelreLio.Common.PlatformInfo.UsesTallControls ? 2 : 0 };
            _closeFindButton = new IconButton(
                Decode("=\u0018\u0012<÷íúô\u008FìÊÅÖ°¤¢÷©\u008A\u008F\u0092\u0099w%\\vTB]\u001Br,>4+q\"\u0002\u001A\u001E¬ùþð", "\u007Fb×¯\u008D9"),
                Decode("°iyqhgMYCQ7b\u00175\u000F\r", "\u0005\u0091'AÆÂ!÷"))
            { MarginRight = 2, MarginTop = WelreLio.Common.PlatformInfo.UsesTallControls ? 2 : 0 };

            _findEntry.KeyPressed += (_, e) =>
            {
                // Enter in the entry acts like the next button, and marking it handled stops the
                // key from reaching other handlers.
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    FindNext(true);
                    e.Handled = true;
                }
                else if (e.Key == Key.Escape)
                {
                    // Escape closes the bar the same way as the close button, including the
                    // toolbar refresh so toolbar state follows the bar's visibility.
                    CloseFindBar();
                    UpdateToolbar();
                    e.Handled = true;
                }
            };

            _matchCountLabel = new FlatLabel
            {
                MinWidth = 80,
                TextAlignment = Alignment.Center
            };

            _closeFindButton.Clicked    += OnCloseFindClicked;
            _findNextButton.Clicked     += OnFindNextClicked;
            _findPreviousButton.Clicked += OnFindPreviousClicked;

            // Only the entry expands; the buttons and the 80-wide count label keep their natural
            // size to its right.
            _findBar.PackStart(_findEntry, true);
            _findBar.PackStart(_findPreviousButton);
            _findBar.PackStart(_findNextButton);
            _findBar.PackStart(_matchCountLabel);
            _findBar.PackStart(_closeFindButton);

            _findBar.HeightRequest = WelreLio.Common.PlatformInfo.UsesTallControls ? 30 : 25;
            _findBar.MarginBottom = 1;
            _findBar.BackgroundColor = Theme.ToolbarBackground;
        }

        public void SetFindText(string text)
        {
            _findEntry.SearchText = text;
        }
        private void OnFindPreviousClicked(object sender, EventArgs e)
        {
            FindNext(false);
        }
        private void OnFindNextClicked(object sender, EventArgs e)
        {
            FindNext(true);
        }
        public void FindNext(bool forward)
        {
            // An empty query clears highlights and resets the remembered text, so the next
            // non-empty query always starts a fresh search.
            if (_findEntry.SearchText.Length == 0)
            {
                Viewer.ClearSearch();
                _matchCountLabel.Text = "";
                _lastSearchText = "";
                return;
            }

            // The viewer searches again only when the text differs from the last query. For
            // example, typing "abc" and pressing Enter searches and moves to the first match;
            // pressing Enter again only moves to the next match.
            if (_lastSearchText != _findEntry.SearchText)
            {
                Viewer.Search(_findEntry.SearchText, false);
            }

            // Moves forward or backward through the matches of the current search.
            Viewer.GoToMatch(forward);
            _lastSearchText = _findEntry.SearchText;
        }
        private void OnCloseFindClicked(object sender, EventArgs e)
        {
            CloseFindBar();
            UpdateToolbar();
        }
        public void CloseFindBar()
        {
            Viewer.ClearSearch();
            _matchCountLabel.Text = "";
            // Resetting the remembered text means reopening the bar with the same text searches
            // again instead of stepping through cleared results.
            _lastSearchText = "";
            _findBar.Visible = false;
        }
        public bool FindBarVisible
        {
            get => _findBar.Visible;
            set
            {
                if (!value)
                {
                    CloseFindBar();   // routes through Find Bar closing
                }
                else
                {
                    _findBar.Visible = true;
                    _findEntry.SetFocus();
                }
                // Refreshes the toolbar for both show and hide so its state matches the bar.
                UpdateToolbar();
            }
        }
        private static string NextTempFilePath()
        {
            // The counter is read and then increased, so each call yields a new file name from the
            // temp file service.
            var result = App.TempFiles.GetTempFilePath(Decode("íÃÀÛÏ§ä", "`ò¼\u008FÆ\u00AD") + $"{_tempFileCounter}" + Decode("#d\u007FD", "Ñ"));
            _tempFileCounter += 1;
            return result;
        }
        public void OpenFile(string filePath)
        {
            // Closing first cancels any download and deletes its temp file before the local file
            // replaces it.
            CloseDocument();

            bool loaded = false;
            string errorMessage = null;

            // A missing file gets a translated message, while a load failure reports the exception
            // message; both end in the same error display below.
            if (File.Exists(filePath))
            {
                try
                {
                    Viewer.LoadDocument(filePath);
                    _downloadedFilePath = filePath;
                    ShowingProgress = false;
                    UpdateToolbar();
                    loaded = true;
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }
            else
            {
                errorMessage = WelreLio.Common.Translator.Translate(Decode("¯\u0083\u008Aou ExEi^MS\"\u0003;/ \u000C6\u0018\u000Bëè", "ã!\u0014Ñ"), 0, false);
            }

            if (!loaded)
            {
                // Showing the progress rows hides the viewer; then the bar itself is hidden, so
                // only the label remains, holding the error text.
                ShowingProgress = true;
                _progress.Visible = false;
                _progressNum.Text = errorMessage;
                _log.Error(WelreLio.Diagnostics.LogText.Format(Decode("âÜÇÓ±ê½·¾\u0082\u0084\u009A\u009C#ZU^?@DX^b", "2R¨zþ\u009F\\") + filePath + Decode("liz", "*O\u0006ÌÁP\u0017£e") + errorMessage), 270);
            }
        }
        public void UpdateToolbar() { _toolbar.Refresh(); }

        private bool ShowingProgress
        {
            // The getter reads only the progress bar's visibility, while the setter changes both
            // progress rows together and the viewer the other way.
            get => _progress.Visible;
            set
            {
                _progress.Visible = value;
                _progressNum.Visible = value;
                _viewerWidget.Visible = !value;
            }
        }

        public void OpenUrl(string url)
        {
            // cancel any existing download first
            CloseDocument();

            // Resets progress left over from an earlier download before the row becomes visible.
            _progress.Fraction = 0;
            _progressNum.Text = "";

            ShowingProgress = true;

            string tempFilePath = NextTempFilePath();

            // A new client is made for each URL; CloseDocument cancels and disposes it and clears
            // the reference.
            WebClient client = new WebClient();
            client.DownloadProgressChanged += (object sender, DownloadProgressChangedEventArgs e) =>
            {
                // ProgressPercentage is 0..100, so 45 becomes a fraction of 0.45.
                _progress.Fraction = e.ProgressPercentage / 100.0;
            };
            client.DownloadFileCompleted += (object sender, AsyncCompletedEventArgs e) =>
            {
                try
                {
                    // The download was cancelled; only hide the progress row.
                    if (!_isDownloading)
                    {
                        // CloseDocument clears _isDownloading before the cancelled completion
                        // arrives, so this path only hides the progress rows and loads nothing.
                        ShowingProgress = false;
                        return;
                    }
                    // On success the downloaded file is loaded and the viewer replaces the
                    // progress rows.
                    if (!e.Cancelled)
                    {
                        Viewer.LoadDocument(tempFilePath);
                        ShowingProgress = false;
                    }
                }
                catch (Exception ex)
                {
                    _progress.Visible = false;

                    // A file that exists but is empty counts as not saved, so the message says the
                    // download itself failed rather than the document.
                    bool fileSaved = File.Exists(tempFilePath);
                    if (fileSaved && new FileInfo(tempFilePath).Length == 0) { fileSaved = false; }

                    if (fileSaved)
                    {
                        _progressNum.Text = WelreLio.Common.Translator.Translate(Decode("\u008D½¤²\u0096Å¢\u008BnjcsphDS])))\u00058\u0005", "7f7óØéÃf¿uD\u0094"), new string[] { ex.Message });
                    }
                    else
                    {
                        _progressNum.Text = WelreLio.Common.Translator.Translate(Decode("×ëÒÈÜ\u009Bú¢£½½»²\u0082°\u0094td}w~B}P]", "S'¢u\u0099«w\u0014¡"), 0, false);
                    }

                    _log.Error(WelreLio.Diagnostics.LogText.Format(Decode("Error with url", "") + url + Decode("jw", "T") + $"{ex}"), 327);
                }
            };

            // The download starts before the fields are set; CloseDocument uses them to cancel and
            // to delete the partial file.
            client.DownloadFileAsync(new Uri(url), tempFilePath);
            _isDownloading = true;
            // The path stays set after a finished download, so the next CloseDocument also deletes
            // the downloaded file.
            _downloadOutPath = tempFilePath;
            _downloadClient = client;
        }


        public void CloseDocument()
        {
            // Only a bar with a pending or finished URL download has a client to cancel and
            // dispose.
            if (_downloadClient != null)
            {
                _downloadClient.CancelAsync();
                _downloadClient.Dispose();
                _isDownloading = false;
                _downloadClient = null;
            }

            // Unloading is sent to the application thread because CloseDocument may run from
            // download callbacks as well as from the UI.
            Application.ExecuteOnApplicationThread(() => { Viewer.UnloadDocument(); }, false);
            _downloadedFilePath = null;

            // The temp file from the last OpenUrl is deleted if it still exists; a failed delete
            // is only logged as a warning so closing can carry on.
            if (_downloadOutPath != null && File.Exists(_downloadOutPath))
            {
                try { File.Delete(_downloadOutPath); }
                catch (Exception) { _log.Warning(WelreLio.Diagnostics.LogText.Format(Decode("\u001796\n\u0008\u0010[öæ°óûÉÉÇßáºª»²\u0090\u008EÒ©EN/bxI[\u0012_)++u", "[gGG>!&") + _downloadOutPath + Decode("", "")), 354); }
            }
        }
    }
}
