/*
 * Hosts a PDF viewer widget in a vertical box with a toolbar, a hidden search bar, and a progress
 * bar and status label that take the viewer's place while loading or after an error. Local files
 * open directly through OpenFile. OpenUrl downloads into a numbered temporary file with a
 * WebClient and hands that file to the viewer when the download completes. Every constructed panel
 * registers in a static list until it is disposed, so CloseFile can reach every panel showing a
 * given path. CloseDocument is the shared reset: it cancels any download, closes the viewer,
 * forgets the loaded path and deletes the downloaded file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using Xwt;
using WelreLio.Design;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
public class PdfViewerPanel : VBox
{
    private string _loadedFilePath;
    private Widget _viewerWidget;
    private ProgressBar _progressBar;
    private ___x___x__xxx____x____xx _toolbar;
    private Label _statusLabel;
    private WebClient _webClient;
    private string _downloadedFilePath;
    private bool _isDownloading;
    private string _lastSearchText;
    private HBox _searchBar;
    private ____x__xxx__x__x__x_x__._x__x_xxx_x_x_x_x__x_x_ _searchField;
    private _xxx_xxx_xx__xx__xxxx_xx _nextButton;
    private _xxx_xxx_xx__xx__xxxx_xx _previousButton;
    private _xxx_xxx_xx__xx__xxxx_xx _closeSearchButton;
    private __xx____x__x_x_xx___x_ _matchCountLabel;
    private const int CompactWidthLimit = 500;
    private const int CompactHeightLimit = 500;
    private const int WideWidthLimit = 1200;
    /// <summary>
    /// Stays true until OnBoundsChanged first passes its check, so the size-based viewer
    /// adjustments run only once.
    /// </summary>
    private bool _firstLayout = true; 
    public IPdfViewer Viewer { get; private set; } 
    private static readonly _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Log = _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ+æïÆþûÒÉÁò®»»", "'~\rQ$õ"));
    /// <summary>
    /// Shared by all panels and advanced by NextTempFilePath on each call, so successive downloads
    /// get different file names.
    /// </summary>
    private static int _tempFileCounter = 1;
    /// <summary>
    /// Each panel adds itself in the constructor and removes itself in Dispose, and CloseFile walks
    /// this list.
    /// </summary>
    private static List<PdfViewerPanel> AllPanels = new List<PdfViewerPanel>();
    /// <summary>
    /// Closes and returns every registered panel whose loaded path equals filePath, or an empty
    /// list if none match. CloseDocument does not change AllPanels, so the loop can run safely.
    /// Only OpenFile sets the loaded path, so a null filePath matches panels with nothing loaded,
    /// including panels showing a downloaded URL.
    /// </summary>
    internal static List<PdfViewerPanel> CloseFile(string filePath)
    {
        List<PdfViewerPanel> closed = new();
        foreach (PdfViewerPanel panel in AllPanels)
        {
            if (panel._loadedFilePath == filePath)
            {
                panel.CloseDocument();
                closed.Add(panel);
            }
        }
        return closed;
    }
    protected override void OnBoundsChanged()
    {
        base.OnBoundsChanged();
        // Runs only on the first bounds change for which the static check on this panel succeeds.
        // Later resizes leave the viewer settings alone.
        if (_firstLayout && _x__xxx_xx____xx__x__x._x__xxx_x_x__x_x_x_xxxx(this))
        {
            _firstLayout = false;
            // A panel narrower than 500 turns this viewer flag off before the next test, so a
            // 400-wide panel never reaches the height branch.
            if (ScreenBounds.Width < CompactWidthLimit && Viewer._x___xx_xx_x__x_xxx__xxx)
                Viewer._x___xx_xx_x__x_xxx__xxx = false;
            if (Viewer._x___xx_xx_x__x_xxx__xxx && Viewer.______x_x_x_x__x_xxxx___ == true)
            {
                // For example, a 900x400 panel sets the first property, a 1300x400 panel sets the
                // second, and a 900x600 panel sets neither.
                if (ScreenBounds.Height < CompactHeightLimit)
                {
                    if (ScreenBounds.Width < WideWidthLimit)
                        Viewer.____xxx_xx___x______x__ = true;
                    else
                        Viewer._x__xx_x__xxxxxxx_xx___x = true;
                }
            }
            // Refreshes the toolbar so it reflects the viewer settings changed above.
            _toolbar.__x__x_x__xx_x_xxx__x__x();
        }
    }
    public PdfViewerPanel()
    {
        AllPanels.Add(this);
        // The factory returns the widget to pack and, through the out parameter, the viewer
        // interface that the rest of the panel works through.
        _viewerWidget = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.___x______xxx_x_x_xx_xx_(out IPdfViewer viewerInterface);
        Viewer = viewerInterface;
        // Each time the viewer raises this event, the match count label is rebuilt from localized
        // text with the viewer's count as its only argument.
        Viewer.__xx___xx_____xxx_______ += delegate
        {
            _matchCountLabel.Text = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "O6\tü"), new string[] { Viewer._xxxxxxx_xx_xx_xx____xxx.ToString() ?? "" });
        };
        // The starting viewer mode comes from a static setting, and unrecognized values fall
        // through to the default case.
        switch (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___xx__x____xxxxx_xx__x)
        {
            case __xxx__x__xx_xx__xxxx__x.__x_x__xx__x___xx__xxxx_:
                Viewer.____xxx_xx___x______x__ = true;
                break;
            case __xxx__x__xx_xx__xxxx__x.__x__xxxxx___xx__xx_xx_x:
                Viewer._xx__x_xxxx_xx_xx__xx_ = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx_x__xxx__xxx_x____xxx;
                break;
            case __xxx__x__xx_xx__xxxx__x._xx_x_x__x_x_x___x______:
            default:
                // The flag is read back right after it is set. If the viewer did not keep it true,
                // the other property is set instead.
                Viewer.______x_x_x_x__x_xxxx___ = true;
                if (!Viewer.______x_x_x_x__x_xxxx___)
                    Viewer.____xxx_xx___x______x__ = true;
                break;
        }
        _toolbar = new ___x___x__xxx____x____xx(_x__xx_x____x_xx_xx_xx_.___x_xx___x___x___, (IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx>)null, 34)
        {
            BackgroundColor = __xx___x____x_x__xx_x_._x__________xx_x____xx_x
        };
        BuildSearchBar();
        _progressBar = new ProgressBar();
        _statusLabel = new __xx____x__x_x_xx___x_
        {
            Margin = 5
        };
        // Packing order fixes the vertical order: toolbar, search bar, progress bar, status label,
        // then the viewer, which alone expands into the remaining space.
        PackStart(_toolbar);
        PackStart(_searchBar);
        PackStart(_progressBar);
        PackStart(_statusLabel);
        PackStart(_viewerWidget, expand: true, fill: true);
        // The panel starts with the status rows hidden and the viewer shown.
        IsStatusVisible = false;
        BackgroundColor = __xx___x____x_x__xx_x_.__x_x_x_x__x_x_xxxx_x;
        Spacing = 0;
    }
    /// <summary>
    /// Closes the document first so any download is cancelled and its temp file deleted, then drops
    /// the panel from the static list so CloseFile no longer reaches it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        this.CloseDocument();
        base.Dispose(disposing);
        AllPanels.Remove(this);
    }
    /// <summary>
    /// Builds the search row hidden. Its margins and height each depend on the same static setting.
    /// </summary>
    private void BuildSearchBar()
    {
        _searchBar = new HBox
        {
            Spacing = 0,
            Visible = false
        };
        _searchField = new ____x__xxx__x__x__x_x__._x__x_xxx_x_x_x_x__x_x_(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._______x__x__xx_x_x_x___.TEXT,true,false,true)
        {
            _xx__xxx__xxx_x_x_xx___ = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "\"MÞ\u0085"), 0, false),
            MarginTop = _xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 5 : 2,
            MarginBottom = _xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 2 : 0,
            MarginLeft = 5,
            MarginRight = 2
        };
        _nextButton = new _xxx_xxx_xx__xx__xxxx_xx(Decode("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡ßðÅÌ×Êî\u0089¡¡¹\u0090Ä¿\u0097tb};RFRE\u0016O(*", ""), Decode("", ""))
        {
            MarginTop = _xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 2 : 0
        };
        _previousButton = new _xxx_xxx_xx__xx__xxxx_xx(Decode("", "Ü\u00113¬\u008AÑAh|é\u0012)Á"), Decode("", ""))
        {
            MarginTop = _xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 2 : 0
        };
        _closeSearchButton = new _xxx_xxx_xx__xx__xxxx_xx(Decode("", "X\t\u0083P\u0006C.¬"), Decode("", ""))
        {
            MarginRight = 2,
            MarginTop = _xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 2 : 0
        };
        // Enter searches forward like the next button, and Escape clears and hides the search bar.
        // Other keys are left unhandled so normal typing works.
        _searchField.KeyPressed += delegate (object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                Search(selectNext: true);
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                ClearSearch();
                RefreshToolbar();
                e.Handled = true;
            }
        };
        _matchCountLabel = new __xx____x__x_x_xx___x_
        {
            MinWidth = 80,
            TextAlignment = Alignment.Center
        };
        _closeSearchButton._xxx_x_xxxxxxx__xxx_ += OnCloseSearchClicked;
        _nextButton._xxx_x_xxxxxxx__xxx_ += OnNextClicked;
        _previousButton._xxx_x_xxxxxxx__xxx_ += OnPreviousClicked;
        _searchBar.PackStart(_searchField, expand: true);
        _searchBar.PackStart(_previousButton);
        _searchBar.PackStart(_nextButton);
        _searchBar.PackStart(_matchCountLabel);
        _searchBar.PackStart(_closeSearchButton);
        _searchBar.HeightRequest = (_xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 30 : 25);
        _searchBar.MarginBottom = 1;
        _searchBar.BackgroundColor = __xx___x____x_x__xx_x_._x__________xx_x____xx_x;
    }
    public void SetSearchText(string text) { _searchField.___xx__x___x___x_xxx__xx = text; }
    private void OnPreviousClicked(object sender, EventArgs e) { Search(false); }
    private void OnNextClicked(object sender, EventArgs e) { Search(true); }
    /// <summary>
    /// Computes a seed from the sum of the first four characters of key, then XORs character i of
    /// value with (seed + 7*i) mod 255. For a seed of 100, index 0 uses 100 and index 2 uses 114.
    /// Characters in key past the fourth have no effect, and an empty value returns an empty
    /// string.
    /// </summary>
    private static string Decode(string value, string key)
    {
        char num = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
            array[i] = (char)(array[i] ^ (num + i * 7) % 255);
        return new string(array);
    }
    public void Search(bool selectNext)
    {
        // An empty field clears the viewer's search state and resets the remembered text, so the
        // next non-empty search starts a new search.
        if (_searchField.___xx__x___x___x_xxx__xx.Length == 0)
        {
            Viewer._x_x__xx_x__xx_x_x_xx___();
            _matchCountLabel.Text = "";
            _lastSearchText = "";
        }
        else
        {
            // A new search runs only when the text changed since the last call. Otherwise the
            // viewer just steps to the next or previous match. For example, pressing Enter twice
            // on the same text runs the new search once and steps twice.
            if (_lastSearchText != _searchField.___xx__x___x___x_xxx__xx)
                Viewer._x__x___x_x_x_xx__xxxxx_(_searchField.___xx__x___x___x_xxx__xx,false);
            Viewer.__x____x____x_xxxx_xx_(selectNext);
            _lastSearchText = _searchField.___xx__x___x___x_xxx__xx;
        }
    }


    private void OnCloseSearchClicked(object sender, EventArgs e)
    {
        ClearSearch();
        RefreshToolbar();
    }
    /// <summary>
    /// Clearing also hides the bar. Callers refresh the toolbar afterwards themselves.
    /// </summary>
    public void ClearSearch()
    {
        Viewer._x_x__xx_x__xx_x_x_xx___();
        _matchCountLabel.Text = "";
        _lastSearchText = "";
        _searchBar.Visible = false;
    }
    /// <summary>
    /// Setting false goes through ClearSearch, so hiding also drops the results. Setting true shows
    /// the bar and focuses the field. Both paths refresh the toolbar.
    /// </summary>
    public bool SearchVisible
    {
        get { return _searchBar.Visible; }
        set
        {
            if (value == false)
                ClearSearch();
            else
            {
                _searchBar.Visible = true;
                _searchField.SetFocus();
            }
            RefreshToolbar();
        }
    }

    /// <summary>
    /// Builds the path from a prefix, the current counter and a suffix, then advances the counter
    /// so the next download gets a different name.
    /// </summary>
    private static string NextTempFilePath() { string whimsy = __x__x____xx__x___x___xx._x___x_x_xxx__x__xxxx__._____xxxxxxx_xx_________(Decode("îÆÇÞÌÚë", "ÙZé~õ") + $"{_tempFileCounter}" + Decode("", ",\u0084ëI\u0007")); _tempFileCounter++; return whimsy; }
    public void OpenFile(string path)
    {
        // Whatever was open is closed first, so a failed open leaves the panel empty and showing
        // the error rather than the previous document.
        this.CloseDocument();
        bool opened = false;
        string error = null;
        if (File.Exists(path))
        {
            try
            {
                Viewer._____xxxxxx_x___x____xx_(path);
                // The path is recorded only after the viewer accepts the file, so CloseFile
                // matches only files that opened successfully.
                _loadedFilePath = path;
                IsStatusVisible = false;
                RefreshToolbar();
                opened = true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
        }
        else
        {
            error = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "\u0082\u0007¼¡z"), 0, false);
        }
        // On failure the status row replaces the viewer and shows only the message, with the
        // progress bar hidden. The path and error are then logged.
        if (opened == false)
        {
            IsStatusVisible = true;
            _progressBar.Visible = false;
            _statusLabel.Text = error;
            Log.__x___x_xxxxx_xxx___xx__(_xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("pN1%#x3\t\u000C\u0010\u0012ìî°ÇÚã\u008CÕÓ\u00AD\u00ADï", "è\u0087\u0084@Ì+") + path + Decode("6'\u0004", "w9[\nUû>]å#ç") + error, Array.Empty<object>()), 261);
        }
    }

    public void RefreshToolbar()
    {

        _toolbar.__x__x_x__xx_x_xxx__x__x();
    }
    /// <summary>
    /// Toggles the progress bar and status label together and shows the viewer only when they are
    /// hidden. The getter reports only the progress bar's visibility.
    /// </summary>
    private bool IsStatusVisible
    {
        get { return _progressBar.Visible; }
        set
        {
            _progressBar.Visible = value;
            _statusLabel.Visible = value;
            _viewerWidget.Visible = value == false;
        }
    }
    public void OpenUrl(string url)
    {
        // The counter has already moved on, so this path differs from the previous download that
        // CloseDocument is about to delete.
        string tempPath = NextTempFilePath();
        this.CloseDocument();
        _progressBar.Fraction = 0;
        _statusLabel.Text = "";
        IsStatusVisible = true;
        WebClient client = new WebClient();
        client.DownloadProgressChanged += delegate (object sender, DownloadProgressChangedEventArgs e)
        {
            // Converts the 0 to 100 percentage into the 0 to 1 fraction the progress bar uses, so
            // 45 becomes 0.45.
            _progressBar.Fraction = (((double)e.ProgressPercentage) / 100);
        };
        client.DownloadFileCompleted += delegate (object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // CloseDocument clears this flag when it cancels the client. A completion that
                // arrives after that point only hides the status rows.
                if (_isDownloading == false)
                {
                    //case we cancelled
                    IsStatusVisible = false;
                    return;
                }
                if (!e.Cancelled)
                {
                    //file complete, we can now try to load it
                    Viewer._____xxxxxx_x___x____xx_(tempPath);
                    IsStatusVisible = false;
                }
            }
            catch (Exception ex)
            {
                _progressBar.Visible = false;
                // A missing or zero-byte temp file gets a download-failure message. A file that
                // arrived but could not be loaded gets a message that includes the exception text.
                bool fileExists = File.Exists(tempPath);
                if (fileExists == true)
                {
                    if (new FileInfo(tempPath).Length == 0)
                        fileExists = false;
                }
                if (fileExists == true)
                    _statusLabel.Text = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(PdfViewerPanel.Decode("\u000B'.\u000C\u0018_(\réïøþÏåßÖÚ¬¢´\u008A\u0085\u008E", "Î\u008B5¾E}ð5^p\u009A"), new string[] { ex.Message });
                else
                    _statusLabel.Text = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(PdfViewerPanel.Decode("¥\u0095\u009C\u009A\u008E*MspLBJaS\u0007%&63\t\u000C\u0010+æï", "8rö?\u000C(\u0011"), 0, false);
                PdfViewerPanel.Log.__x___x_xxxxx_xxx___xx__(_xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(PdfViewerPanel.Decode("MwuxT_[V.g9=5\u000F\u000FQ\u0014\u0010çéýõÅ\u0089ÔØÉ«\u00A0¼»\u0085\u008D\u008BÖ\u00ADAJ3|HDJ\u0016", "") + url + PdfViewerPanel.Decode("wt", "¸¬Z\u008D¥è\u009B=E") + $"{ex}", Array.Empty<object>()), 318);
            }
        };
        client.DownloadFileAsync(new Uri(url), tempPath);
        // The client and path are stored so that CloseDocument can later cancel this download and
        // delete its file.
        _isDownloading = true;
        _downloadedFilePath = tempPath;
        _webClient = client;
    }

    public void CloseDocument()
    {
        // Cancels and disposes any active client and clears the downloading flag, which the
        // completion handler checks so it can ignore a cancelled download.
        if (_webClient != null)
        {
            _webClient.CancelAsync();
            _webClient.Dispose();
            _isDownloading = false;
            _webClient = null;
        }
        // Closing the viewer is routed through the application thread.
        Application.ExecuteOnApplicationThread(() =>
        {
            Viewer.__xx_xx_xx_xx_____xxx_x_();
        }, false);
        _loadedFilePath = null;
        if (_downloadedFilePath != null && File.Exists(_downloadedFilePath) == true)
        {
            // If deletion fails, the failure is logged and otherwise ignored, and the file stays
            // on disk.
            try
            {
                File.Delete(_downloadedFilePath);
            }
            catch (Exception)
            {
                Log.___xx__xx__xx__xx_x_x___(_xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "Ï&x¶@") + _downloadedFilePath + Decode("\0\u0015z*&4x(\u000F\u0001\u0018[àì°óûÉÉÇß¥è\u00A0¸ý\u0096\u008E\u0081\u008D`z{8", "(c\u0082 ¨[Ó"), Array.Empty<object>()), 345);
            }
        }
    }
}
}
