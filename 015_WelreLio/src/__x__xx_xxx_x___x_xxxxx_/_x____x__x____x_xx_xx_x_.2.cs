/*
 * Runs a query on a background thread, chosen by a mode value, and then shows the returned items
 * in a scroll view that builds widgets for only a window of rows. Spacer boxes above and below the
 * window stand in for the rows that are not built. The entry handler caches colours and waits
 * until a visible row count is known. It then shows a waiting panel with a cancel button and
 * starts the worker thread, which hands its result back to the UI thread through
 * Xwt.Application.Invoke. A shared cancel flag and a list of request ids decide whether a finished
 * request may still update the display. Scroll handling fetches further pages from the same source
 * when the window moves past the items loaded so far.
 */
using System.Linq;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._x____xx_x__x_____x__;
using static WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public partial class _x____x__x____x_xx_xx_x_ : Xwt.VBox
    {
        #region Properties
        public ___x___xx___xx___xxxx_xx __xx__xxx_x__xxxx__x_x_ { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Neither sender nor e is read, so the deferred retry below can call this handler again
        /// with null arguments.
        /// </summary>
        public void _x_xxx_x_xx__x_x__xx_xxx(object sender, System.EventArgs e)
        {
            // When either guard holds, the handler returns and no request is started.
            if (!_____x__xxxxxx_xxx_xxx_._x__x__x__x_xx____xx_x__ || _x____x_x_x______xx___x)
            {
                return;
            }

            // Both colours are looked up on the first run only; the flag makes later runs reuse
            // the cached values.
            if (!_x_____x__x__xxxxxxxxx__)
            {
                _x__x__x____xxxxxxxx_x__ = _xxx____x___x____x_x__.__xx_x_xx____x__xx______(((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__xx_x__xxx_x__xx_xxx_x._x___xx____x_x_xx_xx_xxx.__x__xx__x_x_xxxxxx__.__x_x__xx___x_x_____x__);
                __x_x___x__x__xx______x_ = _xxx____x___x____x_x__.__xx_x_xx____x__xx______(((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__xx_x__xxx_x__xx_xxx_x._x___xx____x_x_xx_xx_xxx.__x__xx__x_x_xxxxxx__.__xxx___x_x___xx_x__xx);
                _x_____x__x__xxxxxxxxx__ = true;
            }

            // A row count of zero means the page size is not known yet, so the work is scheduled
            // for later with the value 100 and this call ends without starting a request.
            if (_x__xx_xxxxxx_xxx__xx_x == 0)
            {
                _xxx____x___x____x_x__._x_xxxxx__xxxx_x_xxx_xx_(100, delegate() {
                    try
                    {
                        // Screen height divided by row height and truncated, e.g. 600 / 24 gives
                        // 25 rows; if this is still 0, the re-entry below defers once more, and
                        // any exception here ends the retry silently.
                        _x__xx_xxxxxx_xxx__xx_x = (int)(_xx_xx_xx_xx___xxx_xxxx_.ScreenBounds.Height / __xxxxx_xxxxxxx_x_x__xx);
                        _x_xxx_x_xx__x_x__xx_xxx(null, null);
                    }
                    catch (System.Exception) { }
                    return false;
                });
                return;
            }

            // The cancel flag is cleared before the new request so an earlier cancel does not drop
            // this result.
            ___xxx__x__x_xx_xx__xx = false;
            _x_xx_xxxx____x_x___x_ = _xxx____x___x____x_x__.__xx_x_xx____x__xx______(((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__xxx_xxxx__xx__x_x__x_.__x__xx__x_x_xxxxxx__.___x_x___x____x_xx_x__x_);
            _x_____xxxx__x_xx_x__xxx = _xxx____x___x____x_x__.__xx_x_xx____x__xx______(((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__xxx_xxxx__xx__x_x__x_.__x__xx__x_x_xxxxxx__._xx_____x__xx_xxxxxx_x_x);
            _x_x__xx_____xx__x__x_x = _xxx____x___x____x_x__.__xx_x_xx____x__xx______(((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__x_xxx_x__x_x__x_x_.___x_xx____xxxxx_xxx__);
            _xx___x_xxxx_xx___x__ = new System.Threading.Thread(delegate()
            {
                _xxxx_x_xx__xxx___x_x_xx result = null;
                // Each run registers a fresh id; the finally block compares it with the last one
                // added, so a run that has been overtaken by a newer run drops its result.
                System.Guid requestId = System.Guid.NewGuid();
                __x__xxx_xx___x__xxxxxxx.Add(requestId);

                try
                {
                    // DateTime.MinValue marks an open bound and is passed on unchanged; any other
                    // date is converted to UTC.
                    System.DateTime fromDate = (____x_x___xxxxx_x____x_x == System.DateTime.MinValue ? System.DateTime.MinValue : ____x_x___xxxxx_x____x_x.ToUniversalTime());
                    // The end date is moved one day later, so the range reaches past the chosen
                    // end date instead of stopping at its start.
                    System.DateTime toDate = (_x__x_xxxx__xxx_xx_x_xx_ == System.DateTime.MinValue ? System.DateTime.MinValue : _x__x_xxxx__xxx_xx_x_xx_.ToUniversalTime() + System.TimeSpan.FromDays(1));

                    // Each branch calls a different query on the same source; all of them request
                    // the visible row count plus the margin constant as the page size, e.g. 25 +
                    // margin.
                    switch (_x___xxx___x_____x__x_x_)
                    {
                        case WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x___xx_xx__xx__x.___xx___xxx__xxxxxxxxx_:
                            result = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__xxx__x_xxx_x__xxxx___x(_xxx_____x_x____x_xxx___, fromDate, toDate, __xx___xx_x_xx__x_xx__x_, (_x__xx_xxxxxx_xxx__xx_x + ________x___x__x_), __x_xxx_x_xx_x_x___xx__x, ___x_xx_x__x_x__xx_x___, _xxxxx_x_xx____x_xxx____);
                            break;
                        case WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x___xx_xx__xx__x.__x_x_x_xxx_xx_:
                            result = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx)._xxxx_xx_x_x_x__x_x_x_xx(_xxx_____x_x____x_xxx___, fromDate, toDate, __xx___xx_x_xx__x_xx__x_, (_x__xx_xxxxxx_xxx__xx_x + ________x___x__x_), __x_xxx_x_xx_x_x___xx__x, ___x_xx_x__x_x__xx_x___, _xxxxx_x_xx____x_xxx____);
                            break;
                        case WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x___xx_xx__xx__x.___x_______x_xx_xx__:
                            result = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx)._xxxxx_x_xxxxx___xx_xx_(_xxx_____x_x____x_xxx___, fromDate, toDate, __xx___xx_x_xx__x_xx__x_, (_x__xx_xxxxxx_xxx__xx_x + ________x___x__x_), __x_xxx_x_xx_x_x___xx__x, ___x_xx_x__x_x__xx_x___, _xxxxx_x_xx____x_xxx____);
                            break;
                        case WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x___xx_xx__xx__x._x_xx__xx_x___x_xxx:
                            result = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx)._xx_x___x_xxx_xxx__(_xxx_____x_x____x_xxx___, (_x__xx_xxxxxx_xxx__xx_x + ________x___x__x_), __x_xxx_x_xx_x_x___xx__x, ___x_xx_x__x_x__xx_x___, _xxxxx_x_xx____x_xxx____);
                            break;
                        case WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x___xx_xx__xx__x.__xx_x_x_x_x_x_xx_x_x_:
                            int timeout = -1;
                            // The parsed whole number is multiplied by 1000 before it is passed as
                            // the timeout, e.g. 30 becomes 30000.
                            if (int.TryParse(_x____xx__x_xx__xx___x_, out timeout))
                            {
                                timeout = (timeout * 1000);
                            }
                            result = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx)._____xxxxxxx___xxxx_xxx(_xxx_____x_x____x_xxx___, ___x_xxxx__, _x_____xx__x__x_xx_xx_, timeout, fromDate, toDate, __xx___xx_x_xx__x_xx__x_, (_x__xx_xxxxxx_xxx__xx_x + ________x___x__x_), __x_xxx_x_xx_x_x___xx__x, ___x_xx_x__x_x__xx_x___, _xxxxx_x_xx____x_xxx____);
                            break;
                        case WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x___xx_xx__xx__x._x__x_x_x__x_x_xx:
                            result = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx)._x__xxxxx_x__x_x_x_xx_x(_xxx_____x_x____x_xxx___, fromDate, toDate, __xx___xx_x_xx__x_xx__x_, (_x__xx_xxxxxx_xxx__xx_x + ________x___x__x_), __x_xxx_x_xx_x_x___xx__x, ___x_xx_x__x_x__xx_x___, _xxxxx_x_xx____x_xxx____);
                            break;
                        case WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x___xx_xx__xx__x._xx_x_xx__x__x_xx:
                            result = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx)._______x_x_xx___x_x(_xxx_____x_x____x_xxx___, fromDate, toDate, __xx___xx_x_xx__x_xx__x_, (_x__xx_xxxxxx_xxx__xx_x + ________x___x__x_), __x_xxx_x_xx_x_x___xx__x, ___x_xx_x__x_x__xx_x___, _xxxxx_x_xx____x_xxx____);
                            break;
                        default:
                            // The three id collections are copied into new lists, so the query
                            // receives its own lists rather than the fields themselves.
                            System.Collections.Generic.List<System.Guid> secondaryIds = new System.Collections.Generic.List<System.Guid>(_xx_____xxxx__x_x___xx_x);
                            System.Collections.Generic.List<System.Guid> tertiaryIds = new System.Collections.Generic.List<System.Guid>(___xxx__x_______x___xxx);
                            System.Collections.Generic.List<System.Guid> primaryIds = new System.Collections.Generic.List<System.Guid>(___x____xx___x____x_xx_);
                            result = (((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx)._xxx___x_xxx_x__xx__x_x_(_xxx_____x_x____x_xxx___, primaryIds, secondaryIds, tertiaryIds, fromDate, toDate, __xx___xx_x_xx__x_xx__x_, (_x__xx_xxxxxx_xxx__xx_x + ________x___x__x_), __x_xxx_x_xx_x_x___xx__x, ___x_xx_x__x_x__xx_x___, _xxxxx_x_xx____x_xxx____));
                            break;
                    }
                }
                catch (System.Exception)
                {
                    // A failure is rethrown only when the request was not cancelled; after a
                    // cancel, any exception is swallowed.
                    if (!___xxx__x__x_xx_xx__xx)
                    {
                        throw;
                    }
                }
                finally
                {
                    // When a newer request id has been added since this one, the shared flag is
                    // set, which marks this result as stale.
                    if (___xxx__x__x_xx_xx__xx || __x__xxx_xx___x__xxxxxxx.Last() != requestId)
                    {
                        ___xxx__x__x_xx_xx__xx = true;
                    }
                }

                // A cancelled or stale run ends here without touching the UI.
                if (___xxx__x__x_xx_xx__xx)
                    return;

                // The result is marshalled to the UI thread, and the flag and disposal are checked
                // again there because a cancel can arrive after the worker's own check.
                Xwt.Application.Invoke(delegate()
                {
                    if (this.IsDisposed || ___xxx__x__x_xx_xx__xx)
                    {
                        return;
                    }

                    // The panel colours set by the waiting view are applied again before the
                    // result is drawn.
                    _xx_xx_xx_xx___xxx_xxxx_.BackgroundColor = _x_x__xx_____xx__x__x_x;
                    ______xxx___xx_x__x___.BackgroundColor = _x_x__xx_____xx__x__x_x;
                    __x_xxxx_x______x_xx_x(result);
                }, true);
            });
            _xx___x_xxxx_xx___x__.IsBackground = true;
            _xx___x_xxxx_xx___x__.Start();
            _xxx____xxx_x_x___xx();
        }

        /// <summary>
        /// Resets the loaded items and the scroll position and takes the total count from the
        /// result. It then loads the first page through a second call and writes a summary label,
        /// made of the formatted total, a separator and a translated text, before rendering from
        /// row 0.
        /// </summary>
        private void __x_xxxx_x______x_xx_x(WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x_xx__xxx___x_x_xx result)
        {
            _x_x___x_____x___xx_xx.Clear();
            ___xxxxx__xx_xx_xx_____ = 0;
            _x___x__xx__x___x__x_x_x = result._xx_x_x_x_____x_xx_xxx_x;
            // The list cleared above is replaced by the page fetched with the result's own field,
            // so the item cache starts from that page.
            _x_x___x_____x___xx_xx = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__xxx_xxxx__x_x_x__x__xx(result.__x_x_xx__x___x__xxx__x_, true).Thoughts;

            _xxxxx__xxx____xx_x_x_x.Text =
                (_x___x__xx__x___x__x_x_x.ToString(__xx______xxxxx_xxx_x___("ú\u008B", "\u0011oÉjä0t¡º%")) +
                __xx______xxxxx_xxx_x___("·", "") +
                GetText(__xx______xxxxx_xxx_x___("»\u0095\u0087\u0091ty:IGY_EJ", "4\u001F\u0019}õ"), 0, false));

            // The list box becomes the scroll view's content again, so it takes the place of
            // whatever the scroll view showed while waiting.
            _xx_xx_xx_xx___xxx_xxxx_.Content = ______xxx___xx_x__x___;
            _x____x_xxxxxx__x_x__x_x(0);
        }

        /// <summary>
        /// Builds the waiting panel: the list box is emptied through a helper, then filled with a
        /// message label and a cancel button.
        /// </summary>
        private void _xxx____xxx_x_x___xx()
        {
            _xx_xx_xx_xx___xxx_xxxx_.BackgroundColor = _x_x__xx_____xx__x__x_x;
            ______xxx___xx_x__x___.BackgroundColor = _x_x__xx_____xx__x__x_x;
            _____x_x_x_xx_xx____xx_.__x___xxxx_xx___xxxxxxx_(______xxx___xx_x__x___);

            string message = GetText(__xx______xxxxx_xxx_x___("", "\u0093ºÞX\u0011´"), 0, false);
            // In one mode the message gets two more decoded pieces and a second translated text
            // appended.
            if (____xxxx_xxx_xxx__xx_x_x == _xxx___xx_xx____xx_xxx.___xx___xxx__xxxxxxxxx_)
            {
                message +=
                    __xx______xxxxx_xxx_x___("¤", "ëuâjÑ\u0095ü") +
                    __xx______xxxxx_xxx_x___("\\", "B\u009A\u0099ßÇo") +
                    GetText(__xx______xxxxx_xxx_x___("o!;=+\u0014I=\u001A\u000E÷ãÿÿÝßìÀÏ£ª¸º»\u008B\u0098\u0080©ksuT\u007FKnVi-'8", ""), 0, false);
            }

            Xwt.Label messageLabel = new _x_xx__xxx_x_____x_x_x__(message)
            {
                TextColor = _x_xx_xxxx____x_x___x_,
                Margin = 10
            };
            ______xxx___xx_x__x___.PackStart(messageLabel);

            Xwt.Button cancelButton = new _x__x___xxx__x_xx___xxxx(GetText(__xx______xxxxx_xxx_x___("Ìàè×Åß\u0096ü§£·¾\u008E", ""), 0, false));
            cancelButton.Margin = 10;
            Xwt.HBox buttonRow = new Xwt.HBox();
            buttonRow.PackStart(cancelButton);
            ______xxx___xx_x__x___.PackStart(buttonRow);

            // Cancelling sets the flag first, so a worker that finishes late drops its result. The
            // thread is then aborted, the reference is cleared whether or not Abort throws, and
            // the panel is emptied.
            cancelButton.Clicked += new System.EventHandler((object sender, System.EventArgs args) =>
            {
                ___xxx__x__x_xx_xx__xx = true;
                if (_xx___x_xxxx_xx___x__ != null && _xx___x_xxxx_xx___x__.IsAlive)
                {
                    try
                    {
                        _xx___x_xxxx_xx___x__.Abort();
                        _xx___x_xxxx_xx___x__ = null;
                    }
                    catch (System.Exception)
                    {
                        _xx___x_xxxx_xx___x__ = null;
                    }
                }
                _____x_x_x_xx_xx____xx_.__x___xxxx_xx___xxxxxxx_(______xxx___xx_x__x___);
            });
        }

        /// <summary>
        /// Seed is the sum of the first four key characters, kept as a 16-bit char. Each text
        /// character is XORed with (seed + 7 * index) % 255; for example, with a seed of 300, index
        /// 2 uses 314 % 255 = 59. Applying the same key a second time restores the input, because
        /// XOR undoes itself.
        /// </summary>
        private static string __xx______xxxxx_xxx_x___(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index += 1)
            {
               chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Scroll handler that loads more items when needed and moves the rendered window.
        /// </summary>
        private void _xxxx_x_xxx_xx___x__x_x_()
        {
            int firstVisible = System.Math.Max(___xxxxx__xx_xx_xx_____, 0);
            // No re-render happens while the first visible row stays strictly within the margin of
            // the last start and the row count is unchanged; with start 100 and margin 50, any
            // value from 51 to 149 is ignored.
            if (firstVisible > (__x__x_x_xx_xxx__x_xx__ - ________x___x__x_) && firstVisible < (__x__x_x_xx_xxx__x_xx__ + ________x___x__x_) &&
                ___x_x_x__xx_x_xxx___ == _x__xx_xxxxxx_xxx__xx_x)
                return;

            ___x_x_x__xx_x_xxx___ = _x__xx_xxxxxx_xxx__xx_x;
            // Enough items are already loaded for the window plus the margin, so it is rendered
            // directly.
            if (firstVisible + _x__xx_xxxxxx_xxx__xx_x + ________x___x__x_ <= _x_x___x_____x___xx_xx.Count)
            {
                _x____x_xxxxxx__x_x__x_x(firstVisible);
                return;
            }
            else if (firstVisible + _x__xx_xxxxxx_xxx__xx_x + ________x___x__x_ <= _x___x__xx__x___x__x_x_x)
            {
                // The fetch covers at least a full window plus margin, even when fewer items are
                // missing, and is appended to the loaded list. For example, with 25 rows, a margin
                // of 50, 100 loaded and a first visible row of 80, max(55, 75) gives 75.
                int count = System.Math.Max(firstVisible + _x__xx_xxxxxx_xxx__xx_x + ________x___x__x_ - _x_x___x_____x___xx_xx.Count, _x__xx_xxxxxx_xxx__xx_x + ________x___x__x_);
                ___xxx__x_xxxx_xxx_xxxx page = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx)._x__xxxxxxx__xxx__x____x(_xxx_____x_x____x_xxx___, _x_x___x_____x___xx_xx.Count, count);
                _x_x___x_____x___xx_xx.AddRange(page.Thoughts);
                _x____x_xxxxxx__x_x__x_x(firstVisible);
                return;
            }
            else if (_x_x___x_____x___xx_xx.Count < _x___x__xx__x___x__x_x_x)
            {
                // Near the end, only the remainder up to the total count is fetched.
                ___xxx__x_xxxx_xxx_xxxx page = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx)._x__xxxxxxx__xxx__x____x(_xxx_____x_x____x_xxx___, _x_x___x_____x___xx_xx.Count, _x___x__xx__x___x__x_x_x - _x_x___x_____x___xx_xx.Count);
                _x_x___x_____x___xx_xx.AddRange(page.Thoughts);
            }
            // When the window cannot be filled, which also happens once every item is loaded, the
            // last full window ending at the total count is shown.
            _x____x_xxxxxx__x_x__x_x(_x___x__xx__x___x__x_x_x - _x__xx_xxxxxx_xxx__xx_x);
        }

        /// <summary>
        /// Renders the rows around startIndex, plus the margin above them, with spacers standing in
        /// for the rows that are not built.
        /// </summary>
        private void _x____x_xxxxxx__x_x__x_x(int startIndex)
        {
            __x__x_x_xx_xxx__x_xx__ = startIndex;
            // With start 100 and margin 50, first is 50 and count is min(rows + 400, loaded - 50).
            int first = System.Math.Max(startIndex - ________x___x__x_, 0);
            int count = System.Math.Min(_x__xx_xxxxxx_xxx__xx_x + 400, _x_x___x_____x___xx_xx.Count - first);
            System.Collections.Generic.List<______x_x_x_xxxxx_x__x_x> visibleItems = _x_x___x_____x___xx_xx.GetRange(first, count);

            _____x_x_x_xx_xx____xx_.__x___xxxx_xx___xxxxxxx_(______xxx___xx_x__x___);
            // A cancel that arrives while rendering leaves the list box empty.
            if (___xxx__x__x_xx_xx__xx)
                return;

            if (first > 0)
            {
                Xwt.HBox topSpacer = new Xwt.HBox();
                // The top spacer takes the height of the skipped rows, so the scroll position
                // still matches the row index.
                topSpacer.HeightRequest = (__xxxxx_xxxxxxx_x_x__xx * first);
                ______xxx___xx_x__x___.PackStart(topSpacer);
            }

            ___xxx_xx_xx__xx_____x_(visibleItems);

            if (first + count < _x___x__xx__x___x__x_x_x)
            {
                Xwt.HBox bottomSpacer = new Xwt.HBox();
                // The bottom spacer is sized from the total count rather than the loaded count, so
                // the scrollbar covers the whole result before it is fetched.
                bottomSpacer.HeightRequest = (__xxxxx_xxxxxxx_x_x__xx * (_x___x__xx__x___x__x_x_x - (first + count)));
                ______xxx___xx_x__x___.PackStart(bottomSpacer);
            }
        }
        #endregion
    }
}
