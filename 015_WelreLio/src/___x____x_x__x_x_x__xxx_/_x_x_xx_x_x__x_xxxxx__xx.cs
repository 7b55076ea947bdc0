/*
 * Hosts a PDF viewer inside a vertical box, with a toolbar, a search bar that starts hidden, and a
 * progress area. A document can come from a local path or from a URL, which is downloaded with a
 * WebClient into a temp file and then loaded. Every load first calls _xx_xx___x_x_x_x_xx_, which
 * cancels any running download, clears the viewer on the application thread, forgets the path and
 * deletes the last temp file. The constructor and Dispose keep a static _instances list of all
 * live widgets, so the static lookup can find every widget showing a given path and reset it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio.___x____x_x__x_x_x__xxx_;
using WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx;
using Xwt;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class _x_x_xx_x_x__x_xxxxx__xx : VBox
    {
        /// <summary>
        /// Set only after a local file loads without throwing, and cleared by every reset, so the
        /// static lookup matches only widgets still showing that file.
        /// </summary>
        private string _path;

        /// <summary>
        /// Created by the platform together with the viewer object; ShowProgress shows this widget
        /// exactly when it hides the progress bar and text.
        /// </summary>
        private Widget _viewerWidget;
        private ProgressBar _downloadProgressBar;
        private ____x_x_x_x_xx_xx_xx_x_x _toolbar;
        private Label _progressText;
        /// <summary>
        /// Holds the client of the download in progress so that a reset can cancel and dispose it;
        /// it is null when no download is running.
        /// </summary>
        private WebClient _webClient;
        /// <summary>
        /// The temp file of the last download, which is deleted on reset; it is never set back to
        /// null, so later resets delete it again if it still exists.
        /// </summary>
        private string _tempFileName;
        /// <summary>
        /// Read by the download-completed handler: a reset sets this false before the cancelled
        /// download completes, and the handler then hides the progress area instead of loading the
        /// file.
        /// </summary>
        private bool _isDownloading;
        /// <summary>
        /// The search text last sent to the viewer, so that pressing next or previous again only
        /// moves through the results and does not resend the same text.
        /// </summary>
        private string _lastQuery;
        private HBox _searchWidgets;
        private _xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ _searchEntry;
        private __x_____x_xxxxxx_x_x_xx_ _nextButton;
        private __x_____x_xxxxxx_x_x_xx_ _previousButton;
        private __x_____x_xxxxxx_x_x_xx_ _closeSearchButton;
        private _x_x__xxxx_x_xx_xx_x____ _resultsLabel;

        public IPdfViewer _xx_x__xxxx___x_x_x_x_x_ { get; private set; }

        /// <summary>
        /// Pixel limits compared with ScreenBounds the first time the widget is laid out on screen.
        /// </summary>
        private const int CompactWidth = 500;
        private const int CompactHeight = 500;
        private const int WideWidth = 1200;

        /// <summary>
        /// Compares with ordinal string equality, so a null argument matches the widgets that have
        /// no loaded local file. Each match is reset, which sets its _path to null, so a second
        /// call with the same path returns an empty list.
        /// </summary>
        internal static List<_x_x_xx_x_x__x_xxxxx__xx> _xx_xx___x_x_x_x_xx_(string _xx_x_xxxxxx_xx____xxx_x)
        {
            var list = new List<_x_x_xx_x_x__x_xxxxx__xx>();
            foreach (var i in _instances)
            {
                if (i._path == _xx_x_xxxxxx_xx____xxx_x)
                {
                    i._xx_xx___x_x_x_x_xx_();
                    list.Add(i);
                }
            }
            return list;
        }

        /// <summary>
        /// Runs its body only once, on the first bounds change while the widget is visible on
        /// screen. Until then it returns early and leaves _firstLayout set so that the check
        /// repeats. For example, at 1300×450 with both flags true, the width is at least 500, so
        /// the first flag stays set; the height is below 500 and the width is at least 1200, so
        /// __x__xxx_x_x__xx___x__xx is set.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            if (_firstLayout)
            {
                if ((!_x_x_x_x_x_xxx_xx_____x.IsVisibleOnScreen(this)))
                    return;

                _firstLayout = false;

                if (base.ScreenBounds.Width < CompactWidth)
                {
                    if (_xx_x__xxxx___x_x_x_x_x_.__x__x_xxx__xx__xx__x___)
                        _xx_x__xxxx___x_x_x_x_x_.__x__x_xxx__xx__xx__x___ = false;
                }

                if (_xx_x__xxxx___x_x_x_x_x_.__x__x_xxx__xx__xx__x___)
                    if (_xx_x__xxxx___x_x_x_x_x_.____x__x_x___x_x__x_xx_x)
                        if (base.ScreenBounds.Height < CompactHeight)
                        {
                            if (base.ScreenBounds.Width < WideWidth)
                            {
                                _xx_x__xxxx___x_x_x_x_x_._xxxx_x__x__x_____xx_x__ = true;
                            }
                            else
                            {
                                _xx_x__xxxx___x_x_x_x_x_.__x__xxx_x_x__xx___x__xx = true;
                            }
                        }

                // Runs after the flags have been adjusted, so the toolbar sees the final values.
                _toolbar.__x_x___x_xx______x_xx__();
            }
        }

        private bool _firstLayout = true;

        public _x_x_xx_x_x__x_xxxxx__xx()
        {
            // Registered before anything else, so the widget is in the list even if the lines
            // below throw.
            _instances.Add(this);
            IPdfViewer pdfViewer;
            // The platform factory returns the widget to pack and hands back the viewer object
            // through the out parameter; both describe the same viewer.
            _viewerWidget = _xxxxx_____x_xxxx___x.Platform._x_x_x__xxx_xxx_x_x(out pdfViewer);
            _xx_x__xxxx___x_x_x_x_x_ = pdfViewer;
            _xx_x__xxxx___x_x_x_x_x_._x_x_xx_xxxx__x__xxx_x += (sender, e) =>
            {
                // Writes the viewer's __xx_x__xx____xx_xxxxxx into the results label as formatted
                // text each time the viewer raises this event.
                _resultsLabel.Text = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "Åj¼ÞC\u0002\u0088=Õ"), _xx_x__xxxx___x_x_x_x_x_.__xx_x__xx____xx_xxxxxx.ToString());
            };

            // Picks the viewer's starting flags from a global setting; unknown values fall through
            // to the default branch.
            switch (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_xx__xxx__x__xx_xxx__)
            {
                case ___x_xx__x_xxx_xxxx__x._x__x_xx__xx_________xxx:
                    _xx_x__xxxx___x_x_x_x_x_._xxxx_x__x__x_____xx_x__ = true;
                    break;
                case ___x_xx__x_xxx_xxxx__x.__xx_x__x_xxx___x_x_x_x_:
                    _xx_x__xxxx___x_x_x_x_x_._xx_x_x____xxxx_xxxxxx_ = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_x_xxx_xx____xx__x_x;
                    break;
                case ___x_xx__x_xxx_xxxx__x._x_xx_xxx_x__xxxx__x___:
                default:
                    _xx_x__xxxx___x_x_x_x_x_.____x__x_x___x_x__x_xx_x = true;
                    if (!_xx_x__xxxx___x_x_x_x_x_.____x__x_x___x_x__x_xx_x)
                    {
                        _xx_x__xxxx___x_x_x_x_x_._xxxx_x__x__x_____xx_x__ = true;
                    }
                    break;
            }

            _toolbar = new ____x_x_x_x_xx_xx_xx_x_x(__xxx_x__xx_x_x__xx_xx__.__x__x___xx_x_x_x____xx_, null, 34d) { BackgroundColor = _x__xx__xx__xxxx_xx__x_.___xx___xxxxx_xx__x____ };
            BuildSearchWidgets();
            _downloadProgressBar = new ProgressBar();
            _progressText = new Label() { Margin = 5 };

            // Pack order sets the top-to-bottom layout: toolbar, search bar, progress bar,
            // progress text, then the viewer, which is the only child that expands and fills.
            PackStart(_toolbar);
            PackStart(_searchWidgets);
            PackStart(_downloadProgressBar);
            PackStart(_progressText);
            PackStart(_viewerWidget, true, true);
            // Hides the empty progress area and shows the viewer until a load starts.
            ShowProgress = false;

            BackgroundColor = _x__xx__xx__xxxx_xx__x_._xxxx_____x__x_x__x___x;
            Spacing = 0d;
        }

        /// <summary>
        /// Resets first, so that a running download is cancelled and its temp file is deleted
        /// before base disposal, and only then removes the widget from the static list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _xx_xx___x_x_x_x_xx_();
            base.Dispose(disposing);
            _instances.Remove(this);
        }

        private void BuildSearchWidgets()
        {
            // Starts hidden; the _____xx_xxxxxx_x_x property shows it.
            _searchWidgets = new HBox() { Spacing = 0, Visible = false };

            _searchEntry = new _xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____(___xx_x___xx_xx___xx___._x_xxxx__x_x__xxx_x, true, false, true)
            {
                MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 5 : 2,
                MarginBottom = WelreLio.Common.ClientInfo.IsMacOS ? 2 : 0,
                MarginLeft = 5d,
                MarginRight = 2d,
                ____x_xx_x_xx_xxx_x__x_ = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x_x_xx_x_x__x_xxxxx__xx.Decode("kCG_2\r+?)\u000B\u0019\\?ééê", "Oº\u001Fûµ(0ï\rRûB"))
            };

            _nextButton = new __x_____x_xxxxxx_x_x_xx_(_x_x_xx_x_x__x_xxxxx__xx.Decode("äßÛ\u0087¾²³\u008FÆ«\u0093\u008Enx|j\u000FaBWZ!8|\u0017\u000F\u0013\u000B\u0006RÍååýì\u0088ãÑÃ¶ç\u00A0¹¹", " \u0096L\u00AD«\u008F"), _x_x_xx_x_x__x_xxxxx__xx.Decode("", "Õ\u0001Ú¬qy|i"))
            {
                MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 2 : 0
            };

            _previousButton = new __x_____x_xxxxxx_x_x_xx_(_x_x_xx_x_x__x_xxxxx__xx.Decode("", "C\u001D\u0097Þ\"P"), _x_x_xx_x_x__x_xxxxx__xx.Decode("", "OUèMP'\u0008"))
            {
                MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 2 : 0
            };

            _closeSearchButton = new __x_____x_xxxxxx_x_x_xx_(_x_x_xx_x_x__x_xxxxx__xx.Decode("©miQh@AA\u0018y!89-\u000F\u0017@<\u0011âíôë±èÂÀÞ±ç\u009E¸ª\u0080\u009FÝ¾mgu9nKK", "%Ý\u0086t¯ò\u0090"), _x_x_xx_x_x__x_xxxxx__xx.Decode("XrPNA|$.::.M.\u001E\u0016\u001A", "÷*\u00ADF\u0092+Î»"))
            {
                MarginRight = 2d,
                MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 2 : 0
            };

            // Return and NumPadEnter search forward, the same as the next button. Escape closes
            // the search and updates the toolbar, the same as the close button. Marking these keys
            // handled stops the entry from acting on them as well.
            _searchEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    _x___x__x_xxxx_x_x___x(true);
                    e.Handled = true;
                }
                else if (e.Key == Key.Escape)
                {
                    ___x_______x_x_x____x_x_();
                    _x_x___x_x____x_xxxx_xxx();
                    e.Handled = true;
                }
            };

            _resultsLabel = new _x_x__xxxx_x_xx_xx_x____()
            {
                MinWidth = 80d,
                TextAlignment = Alignment.Center
            };

            _closeSearchButton._x_xxxx______x_xx___xxxx += OnCloseSearchClicked;
            _nextButton._x_xxxx______x_xx___xxxx += OnNextClicked;
            _previousButton._x_xxxx______x_xx___xxxx += OnPreviousClicked;

            _searchWidgets.PackStart(_searchEntry, true);
            _searchWidgets.PackStart(_previousButton);
            _searchWidgets.PackStart(_nextButton);
            _searchWidgets.PackStart(_resultsLabel);
            _searchWidgets.PackStart(_closeSearchButton);
            // The heights match the larger top margins used on macOS above.
            _searchWidgets.HeightRequest = WelreLio.Common.ClientInfo.IsMacOS ? 30 : 25;
            _searchWidgets.MarginBottom = 1;
            _searchWidgets.BackgroundColor = _x__xx__xx__xxxx_xx__x_.___xx___xxxxx_xx__x____;
        }

        /// <summary>
        /// Only sets the entry text; no search runs until next, previous or Enter.
        /// </summary>
        public void __x_x_x_xx__x_xx__x__xxx(string __x_xx___xx_xx_xxxx_____)
        {
            _searchEntry.__x_x_____xx__xx_xx_xxx_ = __x_xx___xx_xx_xxxx_____;
        }

        private void OnPreviousClicked(object sender, EventArgs e)
        {
            _x___x__x_xxxx_x_x___x(false);
        }

        private void OnNextClicked(object sender, EventArgs e)
        {
            _x___x__x_xxxx_x_x___x(true);
        }

        /// <summary>
        /// When the entry is empty, clears the viewer's search state and the stored query instead
        /// of searching. Otherwise the text is passed to the viewer only when it differs from
        /// _lastQuery, and then the viewer steps forward (true) or back (false). For example,
        /// typing "abc" and pressing Enter twice sends "abc" once and steps twice.
        /// </summary>
        public void _x___x__x_xxxx_x_x___x(bool _xxxxxx_xxx_x____x_x__xx)
        {
            if (_searchEntry.__x_x_____xx__xx_xx_xxx_.Length == 0)
            {
                _xx_x__xxxx___x_x_x_x_x_.______x_xxx_xx_x__x_();
                _resultsLabel.Text = "";
                _lastQuery = "";
                return;
            }

            if (_lastQuery != _searchEntry.__x_x_____xx__xx_xx_xxx_)
                _xx_x__xxxx___x_x_x_x_x_.__x__x_x_x_xxx_xxx_x___(_searchEntry.__x_x_____xx__xx_xx_xxx_, false);

            _xx_x__xxxx___x_x_x_x_x_._xx__xxx_xx__xx_x____x(_xxxxxx_xxx_x____x_x__xx);
            _lastQuery = _searchEntry.__x_x_____xx__xx_xx_xxx_;
        }

        private void OnCloseSearchClicked(object sender, EventArgs e)
        {
            ___x_______x_x_x____x_x_();
            _x_x___x_x____x_xxxx_xxx();
        }

        /// <summary>
        /// Does not update the toolbar; both close paths and the property setter call
        /// _x_x___x_x____x_xxxx_xxx afterwards.
        /// </summary>
        public void ___x_______x_x_x____x_x_()
        {
            _xx_x__xxxx___x_x_x_x_x_.______x_xxx_xx_x__x_();
            _resultsLabel.Text = "";
            _lastQuery = "";
            _searchWidgets.Visible = false;
        }

        /// <summary>
        /// Reads the search bar's visibility. Setting it false runs the full close, which also
        /// clears the results. Setting it true shows the bar and moves focus to the entry. Either
        /// way the toolbar is updated after the change.
        /// </summary>
        public bool _____xx_xxxxxx_x_x
        {
            get => _searchWidgets.Visible;
            set
            {
                if (!value)
                {
                    ___x_______x_x_x____x_x_();
                }
                else
                {
                    _searchWidgets.Visible = true;
                    _searchEntry.SetFocus();
                }
                _x_x___x_x____x_xxxx_xxx();
            }
        }

        /// <summary>
        /// The counter is static, so all widgets share one sequence starting at 1; it is increased
        /// after the name is built, so the first name uses 1.
        /// </summary>
        private static string GetNextTempFileName()
        {
            string result = _xxxxx_____x_xxxx___x._____x__xxx_xx____x__xxx.__x__xxx__xxxx_x__xxxx_(_x_x_xx_x_x__x_xxxxx__xx.Decode("", "ì¾þ¯") + string.Format("{0}", _tempFileCounter) + _x_x_xx_x_x__x_xxxxx__xx.Decode("\u0007@SX", "M4ªü\u0003Qé"));
            _tempFileCounter = _tempFileCounter + 1;
            return result;
        }


        /// <summary>
        /// Adds the first four key characters into a seed, truncated to 16 bits by the char cast.
        /// Each character i of text is XORed with (seed + 7·i) % 255, because % binds tighter than
        /// ^. For example, a seed of 10 XORs index 0 with 10 and index 1 with 17. XOR undoes
        /// itself, so running the same key over the result restores the input; an empty text gives
        /// an empty string.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] array = text.ToCharArray();

            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Resets first, which also deletes the previous temp file and clears _path. The new path
        /// is stored only after the viewer's load returns without throwing.
        /// </summary>
        public void ___xx__x_xx____x_xx___xx(string __xx_xx_xx_xxx_x_x_xxxx_)
        {
            _xx_xx___x_x_x_x_xx_();

            bool loaded = false;
            string message = null;

            if (File.Exists(__xx_xx_xx_xxx_x_x_xxxx_))
            {
                try
                {
                    _xx_x__xxxx___x_x_x_x_x_._xx__x_xx_______x___(__xx_xx_xx_xxx_x_x_xxxx_);
                    _path = __xx_xx_xx_xxx_x_x_xxxx_;
                    ShowProgress = false;
                    _x_x___x_x____x_xxxx_xxx();
                    loaded = true;
                }
                catch (Exception ex)
                {
                    message = ex.Message;
                }
            }
            else
            {
                message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x_x_xx_x_x__x_xxxxx__xx.Decode("", "ã+\u0096uHJ~"));
            }

            if (!loaded)
            {
                // Shows the progress area with the bar hidden, so only the text with the message
                // appears where the viewer was.
                ShowProgress = true;
                _downloadProgressBar.Visible = false;
                _progressText.Text = message;
                Logger._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_xx_x_x__x_xxxxx__xx.Decode("g[BXLe <;\u0005\u0001\u0001\u0011]ÔÏÔ¹ÆÎÂÐ\u009C", "f\u0006pEVüíó¬\u0096") + __xx_xx_xx_xxx_x_x_xxxx_ + _x_x_xx_x_x__x_xxxxx__xx.Decode("¢³°", "í\t\u0081\në»ºAýè1´Ò\u001FîþG") + message));
            }
        }

        /// <summary>
        /// Forwards to the toolbar's __x_x___x_xx______x_xx__, the same call made at the end of the
        /// first on-screen layout.
        /// </summary>
        public void _x_x___x_x____x_xxxx_xxx()
        {
            _toolbar.__x_x___x_xx______x_xx__();
        }

        /// <summary>
        /// Moves the bar and the text together and always sets the viewer to the opposite. The
        /// getter reads only the bar, so it returns false after a failed local load, even while the
        /// message text is visible.
        /// </summary>
        private bool ShowProgress
        {
            get => _downloadProgressBar.Visible;
            set
            {
                _downloadProgressBar.Visible = value;
                _progressText.Visible = value;
                _viewerWidget.Visible = !value;
            }
        }

        /// <summary>
        /// Resets and shows an empty progress area before starting. An invalid URL makes the new
        /// Uri call below throw after the progress area is shown and before any download state is
        /// stored.
        /// </summary>
        public void _x_____x_x_xxx_xx___xxx_(string _xxxx__xxxx__x_x_xx__x)
        {
            _xx_xx___x_x_x_x_xx_();
            _downloadProgressBar.Fraction = 0;
            _progressText.Text = "";
            ShowProgress = true;

            var client = new WebClient();
            client.DownloadProgressChanged += (sender, e) =>
            {
                // ProgressPercentage is 0–100, so 45 gives a bar fraction of 0.45.
                _downloadProgressBar.Fraction = e.ProgressPercentage / 100d;
            };

            // Taken before the handlers so that the completed handler keeps the name of this
            // download, even if a later download replaces _tempFileName.
            var tempName = GetNextTempFileName();

            client.DownloadFileCompleted += (sender, e) =>
            {
                try
                {
                    // Set false when a reset has cancelled this client, so the progress area is
                    // hidden and nothing is loaded.
                    if (!_isDownloading)
                    {
                        ShowProgress = false;
                        return;
                    }

                    if (e.Cancelled)
                        return;

                    _xx_x__xxxx___x_x_x_x_x_._xx__x_xx_______x___(tempName); 
                    ShowProgress = false; 
                }
                catch (Exception ex)
                {
                    // On failure, hides only the bar so that the text below can show the error. A
                    // temp file that is missing or has length zero selects the second message; a
                    // non-empty file selects the first, which includes the exception message.
                    _downloadProgressBar.Visible = false;
                    var fileGood = File.Exists(tempName);
                    if (fileGood && new FileInfo(tempName).Length == 0)
                        fileGood = false;

                    if (fileGood)
                    {
                        _progressText.Text = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x_x_xx_x_x__x_xxxxx__xx.Decode("", ""), ex.Message);
                    }
                    else
                    {
                        _progressText.Text = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x_x_xx_x_x__x_xxxxx__xx.Decode("G{bxl\u000BjRS--+\u00022 \u0004\u0005\u0017ìèïñÌÇÌ", "Í\u0008ÚQb*k*\u00ADM[\u0087"));
                    }
                    _x_x_xx_x_x__x_xxxxx__xx.Logger._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_xx_x_x__x_xxxxx__xx.Decode("x<(7)\u0014\u000E\u0001\u001B\\ôâøôú\u0086ÁÛÚ¦\u00A0¾°þ\u0081\u0083\u0084\u0094nfqs{A\u000Cc~\u0007h)?1\u0001K", "\u0011À½\u00AD×ñ£") + _xxxx__xxxx__x_x_xx__x + _x_x_xx_x_x__x_xxxxx__xx.Decode("ÿì", "þ\u008EòEÝun<\u001F") + string.Format("{0}", ex)));

                }
            };

            client.DownloadFileAsync(new Uri(_xxxx__xxxx__x_x_xx__x), tempName);

            // These are stored after the download has started; the next call to the reset method
            // uses them to cancel the client and delete the file.
            _isDownloading = true;
            _tempFileName = tempName;
            _webClient = client;
        }

        /// <summary>
        /// Setting _isDownloading false here lets the completion of the cancelled download take its
        /// early-return path. The viewer is cleared through ExecuteOnApplicationThread, so this can
        /// be called from any thread. A failure to delete the temp file is logged and not thrown.
        /// </summary>
        public void _xx_xx___x_x_x_x_xx_()
        {
            if (_webClient != null)
            {
                _webClient.CancelAsync();
                _webClient.Dispose();
                _isDownloading = false;
                _webClient = null;
            }

            Application.ExecuteOnApplicationThread(() =>
            {
                _xx_x__xxxx___x_x_x_x_x_._x_xxxxx_xx_xxx_x__x_xx();
            }, false);
            _path = null;

            if (_tempFileName != null && File.Exists(_tempFileName))
            {
                try
                {
                    File.Delete(_tempFileName);
                }
                catch (Exception)
                {
                    _x_x_xx_x_x__x_xxxxx__xx.Logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_xx_x_x__x_xxxxx__xx.Decode("\u0090¼\u008D\u0087\u0097\u009D!|`6yAGWM%g<01\u000C\u001E\u0014X/ÂË´ïÇÄÀ\u0097Ø¬\u00A0¶ú", "") + _tempFileName + _x_x_xx_x_x__x_xxxxx__xx.Decode("", "")));
                }
            }
        }

        private static readonly ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(_x_x_xx_x_x__x_xxxxx__xx.Decode("", ""));
        private static int _tempFileCounter = 1;
        /// <summary>
        /// Every constructed widget is in this list until Dispose; the static lookup by path walks
        /// it.
        /// </summary>
        private static List<_x_x_xx_x_x__x_xxxxx__xx> _instances = new List<_x_x_xx_x_x__x_xxxxx__xx>();
    }
}
