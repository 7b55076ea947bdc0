/*
 * Shows a PDF inside a vertical box that holds a toolbar, a hidden search bar, a progress bar, a
 * status label and the viewer widget, all stacked top to bottom. Documents come either from a
 * local path through LoadFile or from a URL through LoadUrl. LoadUrl downloads to a numbered temp
 * file, and a per-download DownloadContext receives the WebClient callbacks and loads the result.
 * Unload cancels any download, clears the viewer and deletes the temp file, and both load paths
 * call it before loading. Every live widget is kept in a static list, so UnloadAll can release
 * every widget showing a given file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using Ixlerio;
using Ixlerio.Xwt.Controls;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._x_xx_xxxxxxx__xxxx__x__.___xx_xx_xx_x_xxxx___x_x;
using WelreLio._xx__xx___xxxx_x___x____;
using Xwt;
using WelreLio.Design;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class PdfPreviewWidget : VBox
    {
        /// <summary>
        /// Numbers temp download files; each CreateTempFilePath call uses the current value and
        /// then increments it, so names differ within one process run.
        /// </summary>
        private static int s_tempFileCounter = 1;
        /// <summary>
        /// Registry of live widgets: the constructor adds to it, Dispose removes from it, and
        /// UnloadAll searches it.
        /// </summary>
        private static List<PdfPreviewWidget> s_instances = new List<PdfPreviewWidget>();
        private const int MinSidebarWidth = 500;
        private const int MinFullHeight = 500;
        private const int MinWideWidth = 1200;
        private static readonly ILogger Logger = ____x_xxx__xx_x___xxx_x.GetLogger(Decode("Z4-ï¯¯ù´\b\u007F\"mfRjZ³×ÐÁ¬¨ªºH\u0015#? :,2$", "\u000F\u000Bâý\u0080¡¤µðÖ+A\u0017"));
        private string _filePath;
        private Widget _viewerWidget;
        private ProgressBar _progressBar;
        private _xxxx__xx_x_x___x_x____x _toolbar;
        private Label _statusLabel;
        private WebClient _webClient;
        private string _tempFilePath;
        private bool _downloading;
        private string _lastSearchText;
        private HBox _searchBar;
        private ___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_ _searchEntry;
        private _x__xxxx_x____xx_____x _nextButton;
        private _x__xxxx_x____xx_____x _previousButton;
        private _x__xxxx_x____xx_____x _closeSearchButton;
        private ____xx_x______x_xx__x_ _matchCountLabel;
        public IPdfViewer Viewer { get; private set; }

        /// <summary>
        /// Unloads every registered widget whose current file equals filePath, with ordinal string
        /// equality, and returns those widgets. Unload sets _filePath to null, so a matched widget
        /// will not match again until it loads the file again.
        /// </summary>
        internal static List<PdfPreviewWidget> UnloadAll(string filePath)
        {
            var unloaded = new List<PdfPreviewWidget>();
            foreach (var widget in s_instances)
            {
                if (widget._filePath == filePath)
                {
                    widget.Unload();
                    unloaded.Add(widget);
                }
            }
            return unloaded;
        }

        /// <summary>
        /// Runs its body once, on the first bounds change for which the static check on this widget
        /// passes. After that, _firstLayout stays false.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            if (_firstLayout && ________xxxxx_x__xx__xx.___xxxx_xxxx___x_x_x_x(this))
            {
                _firstLayout = false;

                // A width under MinSidebarWidth (500) turns this viewer flag off, which also keeps
                // the next block from running.
                if (this.ScreenBounds.Width < MinSidebarWidth && Viewer._x_x__xx_____x__x__xx__)
                {
                    Viewer._x_x__xx_____x__x__xx__ = false;
                }

                // Example: a 800x400 widget with both flags set has a height under 500 and a width
                // under 1200, so the first flag below is set; at 1300x400 the second one is set
                // instead.
                if (Viewer._x_x__xx_____x__x__xx__ &&
                    Viewer._____xxxxxx__x_x_x____x_)
                {
                    if (this.ScreenBounds.Height < MinFullHeight)
                    {
                        if (this.ScreenBounds.Width < MinWideWidth)
                        {
                            Viewer.____xx______x_x_x_x_x_xx = true;
                        }
                        else
                        {
                            Viewer.______xx___x_x_x_x_xx_x_ = true;
                        }
                    }
                }

                // Refreshes the toolbar after the flag changes above, even when none applied.
                _toolbar._xx_x_xxxx__xxx_x__x_xx_();
            }
        }

        /// <summary>
        /// Cleared by OnBoundsChanged so its layout adjustments apply only once per widget.
        /// </summary>
        private bool _firstLayout = true;

        public PdfPreviewWidget()
        {
            // Registers the widget before anything else so UnloadAll can find it; Dispose removes
            // it again.
            s_instances.Add(this);
            _viewerWidget =
                _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._____x__xx_xx__xx_xx_x_x(
                    out IPdfViewer viewer);
            Viewer = viewer;
            // The handler writes to _matchCountLabel, which BuildSearchBar creates further down,
            // so it relies on the event not firing before the constructor finishes.
            Viewer.__xx__x__x___xxxx__x__x_ += (sender, e) =>
            {
                _matchCountLabel.Text = _xxx_xxxx_x____xx_x____.GetText(
                    Decode("\u000B('(\u0003\u000E\u0015Y.áê½×ÀÜÌÞØ·", "\u0008»d\u001E²üÀ|<D"),
                    new[] { $"{Viewer._x_x__xxx_xxxx_x__xxxx_x}" });
            };
            // The configured view mode picks the viewer's starting flags; unknown modes fall
            // through to the default branch.
            var viewMode =
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xxxx_x_xx_xx__x__x_x;
            switch (viewMode)
            {
                case ____x__x__x__xxx_x_x_x.__x__xx___x_xxxxxxxx_xx_:
                    Viewer.____xx______x_x_x_x_x_xx = true;
                    break;
                case ____x__x__x__xxx_x_x_x.__x__x_x_x_x_x____x____x:
                    Viewer.__xxx___x_x__xxxx_x_ =
                        _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx___xx_xx___xxx_xx__x;
                    break;
                case ____x__x__x__xxx_x_x_x.___xx__x__xx_x_xxxxxxx:
                default:
                    // The flag is read back straight after setting it, so when the viewer does not
                    // keep it, the other flag is set as a fallback.
                    Viewer._____xxxxxx__x_x_x____x_ = true;
                    if (!Viewer._____xxxxxx__x_x_x____x_)
                    {
                        Viewer.____xx______x_x_x_x_x_xx = true;
                    }
                    break;
            }
            _toolbar =
                new _xxxx__xx_x_x___x_x____x(__x___xxxxxxxxx___xxx_xx._xx_xxx_xx___xx__x__x_x, null, 34)
                {
                    BackgroundColor = _xxxxx_x_x_xx___xxxx._xxxx_x___x__x_xx_x____x
                };
            // Must come before the PackStart calls, because it creates _searchBar.
            BuildSearchBar();
            _progressBar = new ProgressBar();
            _statusLabel = new ____xx_x______x_xx__x_()
            {
                Margin = 5
            };
            // Pack order is screen order; only the viewer widget expands and fills the remaining
            // space.
            this.PackStart(_toolbar);
            this.PackStart(_searchBar);
            this.PackStart(_progressBar);
            this.PackStart(_statusLabel);
            this.PackStart(_viewerWidget, true, true);
            // Starts in the non-loading state: progress bar and status label hidden, viewer
            // visible.
            IsLoading = false;
            this.BackgroundColor = _xxxxx_x_x_xx___xxxx.___x_x_xxxx__xx____xx_x;
            this.Spacing = 0;
        }
        
        /// <summary>
        /// Builds a string by XORing each char of text with a position-based value. The seed is the
        /// sum of the first four key chars, cast to char so it wraps modulo 65536. Char i is XORed
        /// with (seed + 7*i) % 255, giving values from 0 to 254. Example: key chars summing to 394
        /// give 394 % 255 = 139 for i = 0 and 401 % 255 = 146 for i = 1. Key chars after the fourth
        /// have no effect.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char) (key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] =
                    (char) (chars[i] ^
                            (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        
        protected override void Dispose(bool disposing)
        {
            // Unload runs first so downloads are cancelled and the temp file deleted while the
            // widget still has its state; the widget then leaves the registry.
            this.Unload();
            base.Dispose(disposing);
            s_instances.Remove(this);
        }

        private void BuildSearchBar()
        {
            // The search bar starts hidden; SearchBarVisible shows it and ClearSearch hides it.
            _searchBar = new HBox
            {
                Spacing = 0,
                Visible = false
            };
            _searchEntry = new ___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_(
                    (Ixlerio.___xxx________xx_xxx___.___xxxxxxx_x_x___x__xx) 1, true, false, true)
                {
                    MarginTop = __x_x_xx__x__xx__xxxx_x_.____xxxx__xx_xx_xx____xx ? 5 : 2,
                    MarginBottom = __x_x_xx__x__xx__xxxx_x_.____xxxx__xx_xx_xx____xx ? 2 : 0,
                    MarginLeft = 5,
                    MarginRight = 2,
                    ____xxxxx__xxxx_xx____x = _xxx_xxxx_x____xx_x____.GetText(
                        Decode("jDF\\3\u0002*<(\u000C\u0018_>\u0016èé", "O@/e\u0092P§ñ\u009B"), 0,
                        false)
                };
            _nextButton =
                new _x__xxxx_x____xx_____x(Decode(
                        "TokWnBC_\u0016{#>?/\r\u0019^>\u0013äëöé\u008FæÀÂØ·å\u009C¶\u0094\u0082\u009DÛ²asf7PII",
                        "°íøh\u0091ôDlÇfÄ"),
                    Decode("]uUM\\sY-?=+N)\u000B\r\u0008", "<Á\u0006\u000FâË;¾Mø"))
                {
                    MarginTop = __x_x_xx__x__xx__xxxx_x_.____xxxx__xx_xx_xx____xx ? 2 : 0
                };
            _previousButton =
                new _x__xxxx_x____xx_____x(Decode("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FáÂ×Ú¡¸ü\u0097\u008F\u0093\u008B\u0086ÒJdf|S\t~GY5d!68", ""),
                    Decode(">\u0018\nàÿÖþÈÜÀÄ\u0093\u0094¹·¯", "#V÷þ\u0082\u0007d2WþÁàGû"))
                {
                    MarginTop = __x_x_xx__x__xx__xxxx_x_.____xxxx__xx_xx_xx____xx ? 2 : 0
                };
            _closeSearchButton =
                new _x__xxxx_x____xx_____x(
                    Decode(
                        "\u0004?;'\u001E\u0012\u0013ï¦ËóîÏßÝÉî\u008E£´»\u0086\u0099ß¶oskf2mEE]Lh\t;5\u0007G\0\u0019\u0019",
                        "\u0003K\u0006ûX\u00A0}J<"), Decode("", ""))
                {
                    MarginRight = 2, MarginTop = __x_x_xx__x__xx__xxxx_x_.____xxxx__xx_xx_xx____xx ? 2 : 0
                };
            // Enter on either keyboard searches forward, and Escape behaves like the close button.
            // Both mark the key handled so the entry does not process it further.
            _searchEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return ||
                    e.Key == Key.NumPadEnter)
                {
                    Search(true);
                    e.Handled = true;
                }
                else if (e.Key == Key.Escape)
                {
                    ClearSearch();
                    RefreshToolbar();
                    e.Handled = true;
                }
            };
            _matchCountLabel = new ____xx_x______x_xx__x_()
            {
                MinWidth = 80,
                TextAlignment = Alignment.Center
            };
            _closeSearchButton._xx__xxxxxxxx_xx_x_xxx__ += OnCloseSearchClicked;
            _nextButton._xx__xxxxxxxx_xx_x_xxx__ += OnNextClicked;
            _previousButton._xx__xxxxxxxx_xx_x_xxx__ += OnPreviousClicked;
            _searchBar.PackStart(_searchEntry, true);
            _searchBar.PackStart(_previousButton);
            _searchBar.PackStart(_nextButton);
            _searchBar.PackStart(_matchCountLabel);
            _searchBar.PackStart(_closeSearchButton);
            // Height and margins follow the same static flag, so the bar is 30 high in one layout
            // and 25 in the other.
            _searchBar.HeightRequest = __x_x_xx__x__xx__xxxx_x_.____xxxx__xx_xx_xx____xx ? 30 : 25;
            _searchBar.MarginBottom = 1;
            _searchBar.BackgroundColor = _xxxxx_x_x_xx___xxxx._xxxx_x___x__x_xx_x____x;
        }

        public void SetSearchText(string text) 
        {
            _searchEntry._xxxx_x_xxxxxxx__x_xx__x = text;
        }

        private void OnPreviousClicked(object sender, EventArgs e)
        {
            Search(false);
        }

        private void OnNextClicked(object sender, EventArgs e)
        {
            Search(true);
        }

        /// <summary>
        /// Hands the search to the viewer in two steps. If the entry text differs from
        /// _lastSearchText, it first passes the new text to the viewer, then moves to the next or
        /// previous match. Example: entering "abc" and pressing Enter twice passes the text on the
        /// first press only; the second press only moves.
        /// </summary>
        public void Search(bool forward)
        {
            // With empty text, it clears the search in the viewer and resets the label and
            // _lastSearchText, so the next non-empty text counts as new.
            if (_searchEntry._xxxx_x_xxxxxxx__x_xx__x.Length == 0)
            {
                Viewer._x__x___x_x_x_x_xxxxx();
                _matchCountLabel.Text = "";
                _lastSearchText = "";
                return;
            }

            if (_lastSearchText != _searchEntry._xxxx_x_xxxxxxx__x_xx__x)
            {
                Viewer.___xx_x_x_x_xx_x___x_x_(
                    _searchEntry._xxxx_x_xxxxxxx__x_xx__x,
                    false);
            }

            Viewer._x__x__xx_xx__x__xx_xxx_(
                forward);
            _lastSearchText = _searchEntry._xxxx_x_xxxxxxx__x_xx__x;
        }

        private void OnCloseSearchClicked(object sender, EventArgs e)
        {
            ClearSearch();
            RefreshToolbar();
        }

        /// <summary>
        /// Resets search state like an empty search does, and also hides the bar; callers refresh
        /// the toolbar afterwards.
        /// </summary>
        public void ClearSearch()
        {
            Viewer._x__x___x_x_x_x_xxxxx();
            _matchCountLabel.Text = "";
            _lastSearchText = "";
            _searchBar.Visible = false;
        }

        public bool SearchBarVisible
        {
            get => _searchBar.Visible;
            // Hiding goes through ClearSearch, so viewer results and the match count are reset
            // too; showing moves keyboard focus to the entry. Either way the toolbar is refreshed.
            set
            {
                if (!value)
                {
                    ClearSearch();
                }
                else
                {
                    _searchBar.Visible = true;
                    _searchEntry.SetFocus();
                }

                RefreshToolbar();
            }
        }

        /// <summary>
        /// Combines a fixed prefix, the counter and a suffix into a file name, passes it to a
        /// helper that returns the full path, and only then increments the counter.
        /// </summary>
        private static string CreateTempFilePath()
        {
            var path = _x__x_x__x_xxxx________x.___xx___x__xxxx____x__xx._x______xxxxxx_x_xx_xx_x(
                Decode("f~OFDR\u0013", "\u0013c±ëé$\u008Dç") +
                $"{s_tempFileCounter}" + Decode("", "\u009E~YjÜ"));
            s_tempFileCounter++;
            return path;
        }

        /// <summary>
        /// Unloads first, so any download and earlier temp file are dropped before the new file
        /// opens. A missing file and an exception from the viewer both end in the same failure
        /// display.
        /// </summary>
        public void LoadFile(string filePath)
        {
            Unload();
            bool loaded = false;
            string errorMessage = null;
            if (File.Exists(filePath))
            {
                try
                {
                    Viewer._xxxxx_x_xx__xx__(filePath);
                    // Recording the path only after a successful load means UnloadAll matches this
                    // widget only while the file is actually open.
                    _filePath = filePath;
                    IsLoading = false;
                    RefreshToolbar();
                    loaded = true;
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }
            else
            {
                errorMessage =
                    _xxx_xxxx_x____xx_x____.GetText(Decode("IahNZ\u0001fY\"\u0008=,\u000C\u0003 \u001A\u0008Áï×÷êÈÉ", ""), 0,
                        false);
            }

            // On failure, the loading state is used to hide the viewer and show the status label,
            // but the progress bar is turned back off so only the error text appears. The message
            // is also logged with the path.
            if (!loaded)
            {
                IsLoading = true;
                _progressBar.Visible = false;
                _statusLabel.Text = errorMessage;
                Logger.__xx_xxx_x_xxxxx__xxxx(
                    _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                        Decode("\u008C¢¥±\u0097Ì\u009F\u0095cmyyy\u0005|w|a.&:8D", "") + filePath +
                        Decode("ÇÔÕ", "\u001F\u0081óSºúRþ'²e") + errorMessage, Array.Empty<object>()), 270);
            }
        }

        public void RefreshToolbar()
        {
            _toolbar._xx_x_xxxx__xxx_x__x_xx_();
        }

        /// <summary>
        /// The getter reflects only the progress bar, so after a failed load, which hides the bar,
        /// it returns false while the status label stays visible.
        /// </summary>
        private bool IsLoading
        {
            get => _progressBar.Visible;
            set
            {
                _progressBar.Visible = value;
                _statusLabel.Visible = value;
                _viewerWidget.Visible = !value;
            }
        }

        /// <summary>
        /// Unload runs before the new temp path is stored, so it deletes the previous download's
        /// file, not the new one. Each download gets its own DownloadContext, so its callbacks use
        /// its own URL and temp path.
        /// </summary>
        public void LoadUrl(string url)
        {
            var context = new DownloadContext();
            context.Owner = this;
            context.Url = url;
            this.Unload();
            _progressBar.Fraction = 0;
            _statusLabel.Text = "";
            IsLoading = true;
            var webClient = new WebClient();
            webClient.DownloadProgressChanged += context.OnProgressChanged;
            context.TempFilePath = CreateTempFilePath();
            webClient.DownloadFileCompleted += context.OnCompleted;
            webClient.DownloadFileAsync(
                new Uri(context.Url),
                context.TempFilePath);
            // _downloading is set after the asynchronous start; Unload clears it, which makes a
            // late completion callback skip loading.
            _downloading = true;
            _tempFilePath = context.TempFilePath;
            _webClient = webClient;
        }

        /// <summary>
        /// Used before every load and on Dispose. Cancelling and disposing the client, and clearing
        /// _downloading, make a completion that still arrives only restore visibility.
        /// </summary>
        public void Unload()
        {
            if (_webClient != null)
            {
                _webClient.CancelAsync();
                _webClient.Dispose();
                _downloading = false;
                _webClient = null;
            }
            // Clearing the viewer is posted to the application thread, because Unload can run from
            // other threads.
            Application.ExecuteOnApplicationThread(() => { Viewer.________xx_xxxx_xx_xxx__(); });

            _filePath = null;
            // A failed delete is only logged, so Unload does not throw over a leftover temp file.
            if (_tempFilePath != null && File.Exists(_tempFilePath))
            {
                try
                {
                    File.Delete(_tempFilePath);
                }
                catch (Exception)
                {
                    Logger._xxxx_xx_x_x__x_x(
                        _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                            Decode("", "") + _tempFilePath + Decode("", ""), Array.Empty<object>()),
                        354);
                }
            }
        }

        /// <summary>
        /// Holds the state of one download so its progress and completion callbacks know their
        /// owner widget, URL and temp file.
        /// </summary>
        private sealed class DownloadContext
        {
            public PdfPreviewWidget Owner;
            public String TempFilePath;
            public String Url;

            public DownloadContext()
            {
            }

            internal void OnProgressChanged(object sender, DownloadProgressChangedEventArgs e)
            {
                {
                    // Maps the percentage from 0 to 100 onto the bar's 0 to 1 range; 45 percent
                    // becomes 0.45.
                    Owner._progressBar.Fraction =
                        e.ProgressPercentage / 100d;
                }
            }

            internal void OnCompleted(object sender, AsyncCompletedEventArgs e)
            {
                {
                    try
                    {
                        // Once the owner has been unloaded, the file is not loaded and the viewer
                        // is only shown again.
                        if (!Owner._downloading)
                        {
                            Owner.IsLoading = false;
                        }
                        else if (!e.Cancelled)
                        {
                            // A download that ended with an error but was not cancelled also
                            // reaches this load, so an exception from loading the temp file goes
                            // to the catch below.
                            Owner.Viewer._xxxxx_x_xx__xx__(
                                TempFilePath);
                            Owner.IsLoading = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        Owner._progressBar.Visible = false;
                        bool fileExists = File.Exists(TempFilePath);
                        // An empty file counts as missing, so the generic message is shown instead
                        // of the exception text.
                        if (fileExists && new FileInfo(TempFilePath).Length == 0)
                        {
                            fileExists = false;
                        }
                        if (fileExists)
                        {
                            Owner._statusLabel.Text =
                                _xxx_xxxx_x____xx_x____.GetText(
                                    PdfPreviewWidget.Decode("HfiM[\u001EgL*.??\u000C$\0\u0017\u0019íåõÉÄÁ", "ËPP\u00A0Xy\u009Bð\u0086"),
                                    new[] { ex.Message });
                        }
                        else
                        {
                            Owner._statusLabel.Text =
                                _xxx_xxxx_x____xx_x____.GetText(
                                    PdfPreviewWidget.Decode("", ""), 0, false);
                        }

                        // The log entry includes the URL and the full exception text, while the
                        // status label shows at most the exception message.
                        PdfPreviewWidget.Logger.__xx_xxx_x_xxxxx__xxxx(
                            _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                                PdfPreviewWidget.Decode("", "¯#ö\u0098'ËND°\u0011") +
                                Url + PdfPreviewWidget.Decode(".;", "\u000F¹\u0093·\u001B") +
                                $"{ex}", Array.Empty<object>()),
                            327);
                    }
                }
            }
        }
    }
}
