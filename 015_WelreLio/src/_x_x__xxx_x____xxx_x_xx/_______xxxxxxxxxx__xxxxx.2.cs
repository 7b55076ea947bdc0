/*
 * Runs a query on a background thread and shows its result as a windowed list of rows inside a
 * scroll view. The public handler waits until a page size can be worked out from the scroll view
 * height. It then shows a loading message with a cancel button and starts a thread that picks one
 * query by the current mode and hands the result to the UI thread. Loaded rows build up in a list
 * that grows as the user scrolls, and only a window of rows is drawn, with spacers standing in for
 * the rest. A shared cancel flag and a list of request ids let a cancelled or superseded query
 * drop its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public partial class _______xxxxxxxxxx__xxxxx : VBox
    {
        public void _xx_xx_x__x__xxx___x__x(object sender, EventArgs e)
        {
            // Does nothing unless the first flag holds and the second is clear.
            if (!_xxxxx_xx_xxxx____x_xx__.___x__x_xx_x____xx_xx_ || __x__xx__x__xxxx_xxxxxx_) return;

            // These two values are looked up once and kept; setting the flag stops later calls
            // from repeating the lookup.
            if (!____x__xxx_xx_x__xx_xx__)
            {
                _xxx_x________xxxx__x__x = __x_xxx__xx__xx__x__x__.______xx_x___x__x__xx__x(_xx_xx__x___xxxx_x__x.__x__x___xxxxxxx____xxxx._x_xxx__x_xx_x___xx_xx_._xx____x_xxx__xxx_x_.__________x__x__x__x_x);
                _xxxxx____xx_xx_x_xxx_xx = __x_xxx__xx__xx__x__x__.______xx_x___x__x__xx__x(_xx_xx__x___xxxx_x__x.__x__x___xxxxxxx____xxxx._x_xxx__x_xx_x___xx_xx_._xx____x_xxx__xxx_x_._xx_xx_xx_x___x_x__xx_xx);
                ____x__xxx_xx_x__xx_xx__ = true;
            }

            // A page size of zero means the visible row count has not been measured yet. The
            // measurement is handed to a scheduling call with 100 and then reruns this whole
            // method; for example, a height of 600 and a row height of 30 give a page size of 20.
            if (_xx_x__x____x_xx__xx_x_ == 0)
            {
                __x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(100, () =>
                {
                    try
                    {
                        _xx_x__x____x_xx__xx_x_ = (int)(____x____x_xxxxxxxxx___.ScreenBounds.Height / ___xxx_x_____x__x_xxxx__);
                        _xx_xx_x__x__xxx___x__x(null, null);
                    }
                    catch
                    {
                    }
                    return false;
                });

                return;
            }

            // The cancel flag is cleared before the thread starts, so the checks inside the thread
            // only react to a cancel made for this request.
            _x__x__xx______xxxx___x = false;
            _x______xxxxx__x_x_xxxxx = __x_xxx__xx__xx__x__x__.______xx_x___x__x__xx__x(_xx_xx__x___xxxx_x__x._x__xxxx_x__xxx_x_xx___x._xx____x_xxx__xxx_x_._xx_x_xx___x_xx_xxxxxxx);
            __x__x_x____xxxxxxxx_xx_ = __x_xxx__xx__xx__x__x__.______xx_x___x__x__xx__x(_xx_xx__x___xxxx_x__x._x__xxxx_x__xxx_x_xx___x._xx____x_xxx__xxx_x_.__x__x__xxxx_xx____x_x);
            ___xxx___x_x_x___x_x_xx = __x_xxx__xx__xx__x__x__.______xx_x___x__x__xx__x(_xx_xx__x___xxxx_x__x._x__x__xxxx__xx__xx____x.__xxxx_______x_x_x_x____);

            __xxx_x_x_xx__x_xx_x___ = new Thread(() =>
            {
                _____xxxxx_xxxxx_xxxx_x result = null;

                // Each run adds a fresh id, so the last id in the list always belongs to the
                // newest request; the finally block relies on this to detect stale runs.
                Guid requestId = Guid.NewGuid();
                __x____x_______x_xxxx.Add(requestId);
                try
                {
                    // MinValue means no bound and is passed on unconverted. The end date gets one
                    // extra day so the whole end day falls inside the range: an end on day N
                    // becomes a limit at the start of day N+1.
                    DateTime fromUtc = _x__xxx___xx___xxx__xx_ == DateTime.MinValue ? DateTime.MinValue : _x__xxx___xx___xxx__xx_.ToUniversalTime();
                    DateTime toUtc = _x_x____x___x__xxx_xx_ == DateTime.MinValue ? DateTime.MinValue : _x_x____x___x__xxx_xx_.ToUniversalTime() + TimeSpan.FromDays(1);
                    // Every query asks for page size plus buffer rows, so the first draw already
                    // has rows beyond the visible ones.
                    switch (_xxxxx___x_x___x_xx__xx_)
                    {
                        case __x__x_x______xx_x_xx._x_________xxxxxx:
                            result = _xx_xx__x___xxxx_x__x.___x__xxxxx___________x_(_xxxx_x_x_____xxx____xx_, fromUtc, toUtc, _x__x_x___xxxxx_x__xx_x_, _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____, ___x____x____x__xx_x___x, __xxxxx___x_x__x_xxxxx_, _xxxx_xxx___xx__x_x___x);
                            break;
                        case __x__x_x______xx_x_xx._gte_gt:
                            result = _xx_xx__x___xxxx_x__x.____x__xx_xx_xxx_x_x__xx(_xxxx_x_x_____xxx____xx_, fromUtc, toUtc, _x__x_x___xxxxx_x__xx_x_, _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____, ___x____x____x__xx_x___x, __xxxxx___x_x__x_xxxxx_, _xxxx_xxx___xx__x_x___x);
                            break;
                        case __x__x_x______xx_x_xx._indir:
                            result = _xx_xx__x___xxxx_x__x.__xx_x___xxx__x__xxxxx_x(_xxxx_x_x_____xxx____xx_, fromUtc, toUtc, _x__x_x___xxxxx_x__xx_x_, _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____, ___x____x____x__xx_x___x, __xxxxx___x_x__x_xxxxx_, _xxxx_xxx___xx__x_x___x);
                            break;
                        case __x__x_x______xx_x_xx._winner:
                            result = _xx_xx__x___xxxx_x__x.__x__xxx__x_xx__xx_x___x(_xxxx_x_x_____xxx____xx_, _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____, ___x____x____x__xx_x___x, __xxxxx___x_x__x_xxxxx_, _xxxx_xxx___xx__x_x___x);
                            break;
                        case __x__x_x______xx_x_xx._get_iter:
                            int milliseconds = -1;
                            // When the text parses, it is read as seconds and turned into
                            // milliseconds, e.g. "30" becomes 30000.
                            if (int.TryParse(____xxx__xx_xx__xxxx__xx, out milliseconds)) milliseconds *= 1000;
                            result = _xx_xx__x___xxxx_x__x._x_xx__x__xxx____x____x_(_xxxx_x_x_____xxx____xx_, _x___xxxx___x____x_xx_xx, ___xx_x____xxx___xx_____, milliseconds, fromUtc, toUtc, _x__x_x___xxxxx_x__xx_x_, _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____, ___x____x____x__xx_x___x, __xxxxx___x_x__x_xxxxx_, _xxxx_xxx___xx__x_x___x);
                            break;
                        case __x__x_x______xx_x_xx._look_at:
                            result = _xx_xx__x___xxxx_x__x.____x___x_xxx_xx_xxxx__x(_xxxx_x_x_____xxx____xx_, fromUtc, toUtc, _x__x_x___xxxxx_x__xx_x_, _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____, ___x____x____x__xx_x___x, __xxxxx___x_x__x_xxxxx_, _xxxx_xxx___xx__x_x___x);
                            break;
                        case __x__x_x______xx_x_xx._plugin_action:
                            result = _xx_xx__x___xxxx_x__x.____x__x_____x_xx_xxx__(_xxxx_x_x_____xxx____xx_, fromUtc, toUtc, _x__x_x___xxxxx_x__xx_x_, _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____, ___x____x____x__xx_x___x, __xxxxx___x_x__x_xxxxx_, _xxxx_xxx___xx__x_x___x);
                            break;
                        default:
                            // The three id lists are copied so the query works on its own lists
                            // and not on the shared fields.
                            List<Guid> encountered = new List<Guid>(_xx__xx__xx__x_x___x____);
                            List<Guid> parentThoughtIds = new List<Guid>(_x_xxxx_xx____x_xx_x_x_x);
                            List<Guid> parentLinkIds = new List<Guid>(_x_x______x___xx________);
                            result = _xx_xx__x___xxxx_x__x.____x_xxxx___xx_xxxx_x_x(_xxxx_x_x_____xxx____xx_, parentLinkIds, encountered, parentThoughtIds, fromUtc, toUtc, _x__x_x___xxxxx_x__xx_x_, _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____, ___x____x____x__xx_x___x, __xxxxx___x_x__x_xxxxx_, _xxxx_xxx___xx__x_x___x);
                            break;
                    }
                }
                catch
                {
                    // A failure after a cancel is dropped silently, and any other failure is
                    // rethrown out of the thread.
                    if (_x__x__xx______xxxx___x) return;
                    else throw;
                }
                finally
                {
                    // If a newer request was added in the meantime, this run sets the shared
                    // cancel flag so that its own result is not shown.
                    if (__x____x_______x_xxxx.Last() != requestId) _x__x__xx______xxxx___x = true;
                }
                if (_x__x__xx______xxxx___x) return;

                // The result is applied on the UI thread. The flag is checked again there because
                // a cancel can arrive between scheduling and running.
                Application.Invoke(() =>
                {
                    ____x____x_xxxxxxxxx___.BackgroundColor = ___xxx___x_x_x___x_x_xx;
                    __x__x__xxxxx_x__x_xx_.BackgroundColor = ___xxx___x_x_x___x_x_xx;
                    if (_x__x__xx______xxxx___x) return;

                    _x__xx__x____xx__xx____x(result);
                }, true);
            });
            // As a background thread it does not keep the process alive on exit.
            __xxx_x_x_xx__x_xx_x___.IsBackground = true;
            __xxx_x_x_xx__x_xx_x___.Start();

            // The loading view is built right after the thread starts, on the calling thread,
            // while the query runs.
            _xxxx_x_xx___xx_x_x_xx();
        }

        /// <summary>
        /// Replaces the loaded rows with a new result, resets the scroll position field, stores the
        /// total, updates the count label and draws from row 0.
        /// </summary>
        private void _x__xx__x____xx__xx____x(_____xxxxx_xxxxx_xxxx_x result)
        {
            __x___xx_x_xxx_xx__x___.Clear();

            _____x__xxx_____x_x_x = 0;
            ___xxx_x___x_____x____x_ = result.____xxx___xxxxx_xx__xx_x;

            // Only the rows returned so far are kept here, while the total comes separately from
            // the result. The list can therefore be shorter than the total, and later scrolling
            // fills it in by paging.
            __x___xx_x_xxx_xx__x___ = _xx_xx__x___xxxx_x__x.__xx___x__xx_x__xxxx_xx_(result._xxx_xxx__xxxx__x_x_xxxx, true).Thoughts;

            _____xxxx_x_xxxxx__x_x.Text = ___xxx_x___x_____x____x_.ToString(_xxx_x_xxx___x_x_x_x___x("\u0089þ", "=\u0090ð\tÂÒN9r")) + _xxx_x_xxx___x_x_x_x___x("\u0005", "\u0091¨T\u0096·Â©") + _x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("", "Gú\u0081äD¡Ø"), 0, false);

            // The panel is put back as the scroll view content before anything is drawn into it.
            ____x____x_xxxxxxxxx___.Content = __x__x__xxxxx_x__x_xx_;

            __x___x______x__xx__(0);
        }

        /// <summary>
        /// Clears the panel and fills it with a loading message and a cancel button, using the same
        /// background colour as the result view.
        /// </summary>
        private void _xxxx_x_xx___xx_x_x_xx()
        {
            ____x____x_xxxxxxxxx___.BackgroundColor = ___xxx___x_x_x___x_x_xx;
            __x__x__xxxxx_x__x_xx_.BackgroundColor = ___xxx___x_x_x___x_x_xx;

            _____x_____xxx_xx_x_._xx___xx_x_xxx____x_xxx(__x__x__xxxxx_x__x_xx_);

            string s = _x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("¿\u0091\u008Blxe6VH}FT%;5$-", ""), 0, false);
            // In stats mode the message gets extra text added.
            if (_x_x__x_x_____xxx__xx__x == ___x__x____xxxxxxxx_xx__._stats)
                s += _xxx_x_xxx___x_x_x_x___x("å", "") + _xxx_x_xxx___x_x_x_x___x("Ð", "°bÐöCu\r¶÷Vs²") + _x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("î¦º¾ª«È¾\u009B\u0089wc\u007F\u007F]_l@O#*8:;\u000B\u0018\0)èòêÕüÊé×ê¬¨¹", ".Ê´\u000F[\u000B"), 0, false);
            Label label = new ___x__xx___xx__x_xx__x__(s) { TextColor = _x______xxxxx__x_x_xxxxx, Margin = 10 };
            __x__x__xxxxx_x__x_xx_.PackStart(label);

            Button button = new _xx_x____x___xxx____x__x(_x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("4\u0008ðÿý÷\u008EäÏÛß¦¦", ";27Ñ@\u0003&\u0017¥%"), 0, false));
            button.Margin = 10;
            HBox buttonRow = new HBox();
            buttonRow.PackStart(button);
            __x__x__xxxxx_x__x_xx_.PackStart(buttonRow);

            // Cancel sets the flag first so that any result already in flight is dropped. It then
            // aborts the thread if it is still running, forgets it and clears the panel.
            button.Clicked += (clickSender, clickArgs) =>
            {
                _x__x__xx______xxxx___x = true;
                if (__xxx_x_x_xx__x_xx_x___ != null && __xxx_x_x_xx__x_xx_x___.IsAlive) 
                    try
                    {
                        __xxx_x_x_xx__x_xx_x___.Abort();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        __xxx_x_x_xx__x_xx_x___ = null;
                    }
                _____x_____xxx_xx_x_._xx___xx_x_xxx____x_xxx(__x__x__xxxxx_x__x_xx_);
            };
        }

        /// <summary>
        /// Brings the drawn window in line with the current scroll position, loading more rows
        /// first when the loaded list does not reach far enough.
        /// </summary>
        private void __xx_xx__x_x__x___x()
        {
            int start = Math.Max(_____x__xxx_____x_x_x, 0);
            // Redrawing is skipped while the position stays strictly within buffer rows of the
            // last drawn start and the page size is unchanged. With a drawn start of 40 and a
            // buffer of 10, positions 31 to 49 return here.
            if (start > _x_x___xx_xx_x_x_xx___x_ - _x_x_xx______x_xx__x____ && start < _x_x___xx_xx_x_x_xx___x_ + _x_x_xx______x_xx__x____ && __xx_xx_x_x____xxx_xx_x == _xx_x__x____x_xx__xx_x_)
                return;
            __xx_xx_x_x____xxx_xx_x = _xx_x__x____x_xx__xx_x_;

            // Three cases follow: enough rows are already loaded; more rows are needed but still
            // within the total; or the position reaches past the total.
            if (start + _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____ <= __x___xx_x_xxx_xx__x___.Count) __x___x______x__xx__(start);
            else if(start + _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____ <= ___xxx_x___x_____x____x_)
            {
                // Fetches at least page plus buffer rows, starting at the end of the loaded list.
                // With a page of 20, a buffer of 10, 50 rows loaded and position 35, 65 rows are
                // needed, so count = max(15, 30) = 30 and the list grows to 80.
                int count = Math.Max(start + _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____ - __x___xx_x_xxx_xx__x___.Count, _xx_x__x____x_xx__xx_x_ + _x_x_xx______x_xx__x____);
                __xx_x__x__x__xx__x___ page = _xx_xx__x___xxxx_x__x._xx_xxx__x___x__xx_xx(_xxxx_x_x_____xxx____xx_, __x___xx_x_xxx_xx__x___.Count, count);
                __x___xx_x_xxx_xx__x___.AddRange(page.Thoughts);
                __x___x______x__xx__(start);
            }
            else
            {
                // Past the end, whatever remains is loaded and the last page is drawn.
                if(__x___xx_x_xxx_xx__x___.Count < ___xxx_x___x_____x____x_)
                {
                    __xx_x__x__x__xx__x___ rest = _xx_xx__x___xxxx_x__x._xx_xxx__x___x__xx_xx(_xxxx_x_x_____xxx____xx_, __x___xx_x_xxx_xx__x___.Count, ___xxx_x___x_____x____x_ - __x___xx_x_xxx_xx__x___.Count);
                    __x___xx_x_xxx_xx__x___.AddRange(rest.Thoughts);
                }
                __x___x______x__xx__(___xxx_x___x_____x____x_ - _xx_x__x____x_xx__xx_x_);
            }
        }

        /// <summary>
        /// Draws loaded rows starting buffer rows before the start, padded by spacers so the scroll
        /// height matches the total row count.
        /// </summary>
        private void __x___x______x__xx__(int start)
        {
            this._x_x___xx_xx_x_x_xx___x_ = start;
            int from = Math.Max(start - _x_x_xx______x_xx__x____, 0);
            // The name says "to", but the value is a count and not an end index. It is capped so
            // that GetRange never reads past the loaded rows.
            int to = Math.Min(_xx_x__x____x_xx__xx_x_ + _x____xx_______xx______x, __x___xx_x_xxx_xx__x___.Count - from);
            List<_xxx_x__x_x_x_____xx__x> visible = __x___xx_x_xxx_xx__x___.GetRange(from, to);
            _____x_____xxx_xx_x_._xx___xx_x_xxx____x_xxx(__x__x__xxxxx_x__x_xx_);

            // After a cancel the panel is left cleared.
            if (_x__x__xx______xxxx___x) return;

            if (from > 0)
            {
                HBox topSpacer = new HBox();
                // The spacer is row height times the number of skipped rows, e.g. 40 rows at 30
                // gives 1200, so the drawn rows sit at their true scroll offset.
                topSpacer.HeightRequest = ___xxx_x_____x__x_xxxx__ * from;
                __x__x__xxxxx_x__x_xx_.PackStart(topSpacer);
            }

            ____x__x__xxx____xxx(visible);

            // The bottom spacer covers every row after the window up to the total, including rows
            // that are not loaded yet.
            if (from + to < ___xxx_x___x_____x____x_)
            {
                HBox bottomSpacer = new HBox();
                bottomSpacer.HeightRequest = ___xxx_x_____x__x_xxxx__ * (___xxx_x___x_____x____x_ - (from + to));
                __x__x__xxxxx_x__x_xx_.PackStart(bottomSpacer);
            }
        }

        public __x__xx_x_____x_xxx____ _x_________x____x____xx { get; private set; }
    }
}
