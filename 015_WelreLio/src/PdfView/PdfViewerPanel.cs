/*
 * Hosts a PDF viewer widget inside a vertical panel with a toolbar, a hidden-by-default search
 * bar, a progress bar and a status label, and lets it open local files or download a URL to a
 * temporary file first. Opening, downloading and disposing all go through CloseDocument first,
 * which cancels any download, closes the viewer file and deletes the previous temporary download.
 * Every live panel is kept in a static list so that all panels showing a given path can be closed
 * together. The IsLoading flag switches between the viewer and the progress and status widgets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ComponentModel;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;
namespace WelreLio.PdfView;

public class PdfViewerPanel : VBox
{
    /// <summary>
    /// Path of the local file currently open; compared by CloseDocumentsForFile and cleared by
    /// CloseDocument, so it stays null for documents opened from a URL.
    /// </summary>
    private string _openFilePath;

    public IPdfViewer Viewer
    {
        get;
        private set;
    }

    private Widget _viewerWidget;
    private ProgressBar _progressBar;
    private ToolbarStrip _toolbar;
    private Label _statusLabel;
    private WebClient _webClient;
    /// <summary>
    /// Temporary file written by the latest OpenUrl; CloseDocument deletes it if it still exists.
    /// </summary>
    private string _downloadedFilePath;
    /// <summary>
    /// True only while the current WebClient belongs to this panel; CloseDocument clears it so a
    /// late completion does not open the file.
    /// </summary>
    private bool _isDownloading;
    /// <summary>
    /// Text the viewer was last asked to search for; a repeated Search call with the same text
    /// steps to the next match instead of restarting the search.
    /// </summary>
    private string _lastSearchText;

    /// <summary>
    /// Makes the size-based zoom and thumbnail adjustment in OnBoundsChanged run only once, the
    /// first time the panel is actually on screen.
    /// </summary>
    private bool _firstBoundsChange = true;

    private static readonly WelreLio.Diagnostics.Logging.ILogger _logger = WelreLio.Diagnostics.Logging.LogManager.GetLogger(Decode("", ""));

    private HBox _searchBar;
    private ToolbarButton _nextButton;
    private ToolbarButton _previousButton;
    private ToolbarButton _closeSearchButton;
    private ThemedLabel _matchCountLabel;
    private SearchBox.SearchEntry _searchEntry;

    private const int NarrowWidth = 500;
    private const int ShortHeight = 500;
    private const int WideWidth = 1200;

    /// <summary>
    /// Closes every registered panel whose open path equals filePath exactly (ordinal string
    /// equality, no path normalisation) and returns them, so a caller can reopen the file in the
    /// same panels afterwards.
    /// </summary>
    internal static List<PdfViewerPanel> CloseDocumentsForFile(string filePath)
    {
        List<PdfViewerPanel> closedPanels = new List<PdfViewerPanel>();
        foreach (PdfViewerPanel panel in _instances)
        {
            if (panel._openFilePath == filePath)
            {
                panel.CloseDocument();
                closedPanels.Add(panel);
            }
        }
        return closedPanels;
    }

    /// <summary>
    /// Adjusts the initial layout once the real screen size is known.
    /// </summary>
    protected override void OnBoundsChanged()
    {
        base.OnBoundsChanged();
        if (_firstBoundsChange && WidgetHelper.IsShownOnScreen(this))
        {
            _firstBoundsChange = false;
            // For example, a 450-pixel-wide panel loses its thumbnails here, and the next check is
            // then skipped because thumbnails are off.
            if (base.ScreenBounds.Width < 500.0 && Viewer.ShowThumbnails)
            {
                Viewer.ShowThumbnails = false;
            }
            // A short panel with thumbnails and fit-width switches zoom: at 900x400 it becomes
            // FitPage, at 1400x400 it becomes FitHeight.
            if (Viewer.ShowThumbnails && Viewer.FitWidth && base.ScreenBounds.Height < 500.0)
            {
                if (base.ScreenBounds.Width < 1200.0)
                {
                    Viewer.FitPage = true;
                }
                else
                {
                    Viewer.FitHeight = true;
                }
            }
            _toolbar.UpdateState();
        }
    }

    /// <summary>
    /// Shared by all panels and only ever incremented, so each download within the process gets a
    /// distinct temporary name.
    /// </summary>
    private static int _tempFileCounter = 1;
    private static List<PdfViewerPanel> _instances = new List<PdfViewerPanel>();

    public PdfViewerPanel()
    {
        // Registration here is undone only in Dispose, so an undisposed panel stays reachable
        // through the static list.
        _instances.Add(this);
        _viewerWidget = DesktopServices.PdfViewers.Create(out var viewer);
        Viewer = viewer;
        // Updates the match count text whenever the viewer reports new search results, passing the
        // count as the single format argument.
        Viewer.SearchResultsChanged += delegate
        {
            _matchCountLabel.Text = WelreLio.Common.Strings.Localize(Decode("\u007F\\34/29M:\u0015\u001EQËìàøÊÌÃ", "D,}D~ã:\u000BndS_"), new string[] { Viewer.SearchResultCount.ToString() ?? "" });
        };
        switch (DesktopServices.Preferences.PdfZoomMode)
        {
            case PdfZoomMode.FitPage:
                Viewer.FitPage = true;
                break;
            case PdfZoomMode.Custom:
                Viewer.ZoomFactor = DesktopServices.Preferences.PdfZoomFactor;
                break;
            default:
                // Setting FitWidth may not take effect; reading it back detects this and falls
                // back to FitPage.
                Viewer.FitWidth = true;
                if (!Viewer.FitWidth)
                {
                    Viewer.FitPage = true;
                }
                break;
        }
        _toolbar = new ToolbarStrip(ToolbarKind.PdfViewer, null, 34.0)
        {
            BackgroundColor = ThemeColors.ToolbarBackground
        };
        BuildSearchBar();
        _progressBar = new ProgressBar();
        _statusLabel = new ThemedLabel
        {
            Margin = 5.0
        };
        PackStart(_toolbar);
        PackStart(_searchBar);
        PackStart(_progressBar);
        PackStart(_statusLabel);
        PackStart(_viewerWidget, expand: true);
        // Starts with the viewer showing and the progress bar and status label hidden.
        IsLoading = false;
        base.BackgroundColor = ThemeColors.PanelBackground;
        base.Spacing = 0.0;
    }

    protected override void Dispose(bool disposing)
    {
        // Cancels downloads and deletes the temporary file before the widget is disposed, then
        // unregisters the panel.
        CloseDocument();
        base.Dispose(disposing);
        _instances.Remove(this);
    }

    private void BuildSearchBar()
    {
        _searchBar = new HBox
        {
            Spacing = 0.0,
            Visible = false
        };
        _searchEntry = new SearchBox.SearchEntry(Ixlerio.TextFields.EntryKind.Search, true, false, true)
        {
            MarginTop = ((!WelreLio.Common.OS.IsMac) ? 2 : 5),
            MarginBottom = ((!WelreLio.Common.OS.IsMac) ? 0 : 2),
            MarginLeft = 5.0,
            MarginRight = 2.0,
            PlaceholderText = WelreLio.Common.Strings.Localize(Decode("îÈÚÐÏ\u0086®¸¬°\u0094Ã²\u0092mn", ""), 0, false)
        };
        _nextButton = new ToolbarButton(Decode("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡ßðÅÌ×Êî\u0089¡¡¹\u0090Ä¿\u0097tb};RFRE\u0016O(*", "u£L¹\u0013×T"), Decode("£\u009B\u008FfyT|vRBF\u0015\u000C,(#", "©zxQ\u0003\u0096"))
        {
            MarginTop = ((!WelreLio.Common.OS.IsMac) ? 2 : 0)
        };
        _previousButton = new ToolbarButton(Decode("üÇÓÿ¶ª»·Î£\u008B\u0086\u0097pdb7iJORY0d\u001F7+\u0003\u001EZ5íýõä°õÞÖÌï¸¡±", "©Üó.Mì¥"), Decode("\u000F';3.!\u000F\u001B\rïõ\u00A0ÅîÆÜ", ".å¼p¿Ð"))
        {
            MarginTop = ((!WelreLio.Common.OS.IsMac) ? 2 : 0)
        };
        _closeSearchButton = new ToolbarButton(Decode("í¨¢\u008C§½\u008A\u0084ß¼eteasS\u0004xU^!('u,\u0006\u0004\u0012\r«ÂüîÄÛ\u0081òÒª®ü©\u008E\u0080", ""), Decode("", "-\u000C\u00149p"))
        {
            MarginRight = 2.0,
            MarginTop = ((!WelreLio.Common.OS.IsMac) ? 2 : 0)
        };
        // Enter or keypad Enter searches forward and Escape closes the search bar; both mark the
        // key as handled so the entry does not process it further.
        _searchEntry.KeyPressed += delegate(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                Search(true);
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                HideSearch();
                RefreshToolbar();
                e.Handled = true;
            }
        };
        _matchCountLabel = new ThemedLabel
        {
            MinWidth = 80.0,
            TextAlignment = Alignment.Center
        };
        _closeSearchButton.Pressed += OnCloseSearchClicked;
        _nextButton.Pressed += OnNextClicked;
        _previousButton.Pressed += OnPreviousClicked;
        ((Box)_searchBar).PackStart(_searchEntry, expand: true);
        ((Box)_searchBar).PackStart(_previousButton);
        ((Box)_searchBar).PackStart(_nextButton);
        ((Box)_searchBar).PackStart(_matchCountLabel);
        ((Box)_searchBar).PackStart(_closeSearchButton);
        // Mac uses a taller bar and different entry margins than other platforms.
        _searchBar.HeightRequest = ((!WelreLio.Common.OS.IsMac) ? 25 : 30);
        _searchBar.MarginBottom = 1.0;
        _searchBar.BackgroundColor = ThemeColors.ToolbarBackground;
    }

    public void SetSearchText(string text)
    {
        _searchEntry.Value = text;
    }

    private void OnPreviousClicked(object sender, EventArgs e)
    {
        Search(false);
    }

    private void OnCloseSearchClicked(object sender, EventArgs e)
    {
        HideSearch();
        RefreshToolbar();
    }

    /// <summary>
    /// Sums the first four characters of key into a seed and XORs each character with (seed + 7 *
    /// i) % 255. For key "abcd" the seed is 394, so character 0 is XORed with 139 and character 1
    /// with 146. Because XOR is its own inverse, applying the same key twice returns the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + 7 * i) % 255);
        }
        return new string(chars);
    }

    private void OnNextClicked(object sender, EventArgs e)
    {
        Search(true);
    }

    /// <summary>
    /// An empty entry clears the search and resets the remembered text. A changed text starts a new
    /// search before moving to a match, while an unchanged text only moves forward or back from the
    /// current match.
    /// </summary>
    public void Search(bool forward)
    {
        if (_searchEntry.Value.Length == 0)
        {
            Viewer.ClearSearch();
            _matchCountLabel.Text = "";
            _lastSearchText = "";
            return;
        }
        if (_lastSearchText != _searchEntry.Value)
        {
            Viewer.StartSearch(_searchEntry.Value, false);
        }
        Viewer.GoToMatch(forward);
        _lastSearchText = _searchEntry.Value;
    }

    /// <summary>
    /// Resetting the remembered text makes the next Search after reopening start a fresh search
    /// even if the entry still holds the same text.
    /// </summary>
    public void HideSearch()
    {
        Viewer.ClearSearch();
        _matchCountLabel.Text = "";
        _lastSearchText = "";
        _searchBar.Visible = false;
    }

    public bool SearchVisible
    {
        get
        {
            return _searchBar.Visible;
        }
        set
        {
            // Showing the bar also moves focus into the entry; hiding goes through HideSearch so
            // results are cleared, and either way the toolbar state is refreshed.
            if (!value)
            {
                HideSearch();
            }
            else
            {
                _searchBar.Visible = true;
                _searchEntry.SetFocus();
            }
            RefreshToolbar();
        }
    }

    private static string GetTempDownloadPath()
    {
        // The name is built from a fixed prefix, the counter value and a fixed suffix, and the
        // counter is advanced only after the path is taken.
        string path = DesktopServices.TempFiles.GetPath(string.Concat(Decode("#=2\t\u0019\u0011V", "lRu\u001D"), $"{_tempFileCounter}", Decode("", "oÝ´ã>\u009D\u0004£I")));
        _tempFileCounter++;
        return path;
    }

    public void OpenFile(string filePath)
    {
        // Any earlier document or download is closed first, so a failed open leaves the panel
        // empty rather than showing the old file.
        CloseDocument();
        bool opened = false;
        string errorMessage = null;
        if (File.Exists(filePath))
        {
            try
            {
                Viewer.OpenFile(filePath);
                _openFilePath = filePath;
                IsLoading = false;
                RefreshToolbar();
                opened = true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
        }
        else
        {
            errorMessage = WelreLio.Common.Strings.Localize(Decode("lBEQ7b\u0003>\u0007+\0\u0003\u0011àÅýíâÂèÚÉ\u00AD®", "#°ªªk¤\u0010"), 0, false);
        }
        if (!opened)
        {
            // The error state reuses IsLoading to hide the viewer and show the status label, then
            // hides the progress bar so only the message remains.
            IsLoading = true;
            _progressBar.Visible = false;
            _statusLabel.Text = errorMessage;
            _logger.Error(WelreLio.Diagnostics.Logging.LogFormat.Format(Decode("", "") + filePath + Decode("(56", "") + errorMessage, Array.Empty<object>()), 261);
        }
    }

    public void RefreshToolbar()
    {
        _toolbar.UpdateState();
    }

    /// <summary>
    /// The getter reflects only the progress bar, so after a failed open, where the bar is hidden
    /// again, it reads false.
    /// </summary>
    private bool IsLoading
    {
        get
        {
            return _progressBar.Visible;
        }
        set
        {
            _progressBar.Visible = value;
            _statusLabel.Visible = value;
            _viewerWidget.Visible = !value;
        }
    }

    /// <summary>
    /// Shows the progress bar, downloads asynchronously into a new temporary path, and opens the
    /// file in the viewer when the download completes.
    /// </summary>
    public void OpenUrl(string url)
    {
        CloseDocument();
        _progressBar.Fraction = 0.0;
        _statusLabel.Text = "";
        IsLoading = true;
        WebClient webClient = new WebClient();
        webClient.DownloadProgressChanged += delegate(object sender, DownloadProgressChangedEventArgs e)
        {
            _progressBar.Fraction = e.ProgressPercentage / 100.0;
        };
        string downloadPath = GetTempDownloadPath();
        webClient.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // If CloseDocument ran since the download started, the result is ignored and the
                // loading widgets are hidden; a cancelled download changes nothing.
                if (!_isDownloading)
                {
                    IsLoading = false;
                }
                else if (!e.Cancelled)
                {
                    Viewer.OpenFile(downloadPath);
                    IsLoading = false;
                }
            }
            catch (Exception ex)
            {
                _progressBar.Visible = false;
                // A missing or zero-length file counts as nothing received and gets the generic
                // message, while a non-empty file that failed to open shows the exception text.
                bool fileReceived = File.Exists(downloadPath);
                if (fileReceived && new FileInfo(downloadPath).Length == 0L)
                {
                    fileReceived = false;
                }
                if (fileReceived)
                {
                    _statusLabel.Text = WelreLio.Common.Strings.Localize(Decode("WkRH\\\u001Bl1%34:\u000B!\u001B\u001AæàþðÎÁÊ", "´\u0090\u001C°"), new string[] { ex.Message });
                }
                else
                {
                    _statusLabel.Text = WelreLio.Common.Strings.Localize(Decode("Çûâøì\u008BêÒÓ\u00AD\u00AD«\u0082²\u00A0\u0084\u0085\u0097mgnrM@M", "*;.îËxû\u008B4V"), 0, false);
                }
                _logger.Error(WelreLio.Diagnostics.Logging.LogFormat.Format(string.Concat(Decode("Cuw~R]YXPe;;3\r\rO\u001A\u0012åïû÷Ç\u0087ÊÚË\u00AD¦¾¹»\u0083\u0089Ô«GL1~vJH\u0014", "-\u001A\u009D!"), url, Decode("\u0095\u0096", "³üG·»"), $"{ex}"), Array.Empty<object>()), 318);
            }
        };
        webClient.DownloadFileAsync(new Uri(url), downloadPath);
        // The flag, path and client are recorded after the download starts so CloseDocument can
        // cancel it and delete the file.
        _isDownloading = true;
        _downloadedFilePath = downloadPath;
        _webClient = webClient;
    }

    public void CloseDocument()
    {
        if (_webClient != null)
        {
            // Cancels the transfer and clears the flag so the completion handler of this download
            // skips opening the file.
            _webClient.CancelAsync();
            _webClient.Dispose();
            _isDownloading = false;
            _webClient = null;
        }
        // Closing the viewer file is dispatched to the application thread, because CloseDocument
        // can also run from Dispose and from CloseDocumentsForFile.
        Application.ExecuteOnApplicationThread(delegate
        {
            Viewer.CloseFile();
        }, false);
        _openFilePath = null;
        // Deletion failures, such as a file still in use, are logged as a warning and do not stop
        // the close.
        if (_downloadedFilePath != null && File.Exists(_downloadedFilePath))
        {
            try
            {
                File.Delete(_downloadedFilePath);
            }
            catch (Exception)
            {
                _logger.Warn(WelreLio.Diagnostics.Logging.LogFormat.Format(Decode("\u0012:\u000B\u0005\u0015\u0013^ñã³þÄÄÊÂØä¹·´\u008F\u0093\u008BÕ¬@M2mEJ^\u0015Z*&4x", "s\u001E<\u0086½µ×ÍÙp¤") + _downloadedFilePath + Decode("w@!\u0007\u0019\u0019£ýøôó\u0086ÏÑ\u009B¦¬¼²ª\u0080\u0088Ó\u0095l)brmQMANo", "\u0095¡ù(\u000C÷e¹Î\u008E<ªäÈ\u00A0\u0012'T"), Array.Empty<object>()), 345);
            }
        }
    }
}
