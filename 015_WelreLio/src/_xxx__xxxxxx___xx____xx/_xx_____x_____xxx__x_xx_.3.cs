/*
 * Runs a query on a background thread, chosen by a mode field, and shows its results as a
 * virtualized list inside a scrollable container of this VBox. LoadContent waits until the number
 * of visible rows is known, starts the worker and shows a loading label with a cancel button. The
 * worker hands its result to ShowResult on the UI thread. ShowResult stores the total count and
 * the first batch of items, and UpdateVisibleRange fetches further items as the scroll position
 * moves. ShowPage renders only a window of the loaded items, with spacer boxes sized by the
 * per-row height standing in for the rest; a shared cancel flag and a list of search ids let a
 * cancel click or a newer search make an older worker drop its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx;

public partial class _xx_____x_____xxx__x_xx_ : VBox
{
    /// <summary>
    /// Upper bound on the items ShowPage renders beyond the visible row count; with 30 visible rows
    /// a page holds at most 430 items.
    /// </summary>
    const int MaxPageItems = 400;

    /// <summary>
    /// Its event arguments are not used, which is why the delayed retry below can call it with
    /// nulls.
    /// </summary>
    public void LoadContent(object sender, EventArgs e)
    {
        // Returns without doing anything when the static condition is false or this instance's
        // blocking flag is set.
        if (!_x_xxxxxxx_x_x_____xxx__._______xxx__xx__x_x___xx || __x________x__xx_xxx__x_)
            return;

        // The two colors are converted only on the first call; the flag keeps later reloads from
        // repeating it.
        if (!__x_xxxxx_xx_x_x__xx___x)
        {
            _____x__xx____xx____x__ = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_ (
                ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x ).___x_x_xx__x___x_______x._xxx__xxx_x_x_____x__xx_._x_x_xxx_x_xx_x_xxxxx_x_._x____x______x__xxxx__xx );
            _x_xxx_x_x__xxxxxxxx_x__ = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_ (
                ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x ).___x_x_xx__x___x_______x._xxx__xxx_x_x_____x__xx_._x_x_xxx_x_xx_x_xxxxx_x_.___x_xxx_x_xx_______x_ );
            __x_xxxxx_xx_x_x__xx___x = true;
        }

        // A visible row count of zero means the rows have not been measured yet, and every query
        // below needs that count to size its first batch.
        if ( __x_x_x___x___xxxxx_x_xx == 0 )
        {
            // Delay check because possible bug: Height is initially wrong during creation.
            _x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx ( 
                100, delegate
                {
                    try
                    {
                        // Rows are screen height divided by per-row height, e.g. 600 / 20 = 30,
                        // and LoadContent is re-entered, which now passes the zero check; an
                        // exception is swallowed, leaving the count at zero and no query started.
                        __x_x_x___x___xxxxx_x_xx = ( int )( _____xx_xxx__xxx___xx_x_.ScreenBounds.Height / _____xxxxx__x___x___x_xx );
                        LoadContent( null, null );
                    }
                    catch (Exception)
                    {
                    }
                    return false;
                });
            // The current call ends here; the query runs from the re-entered call.
            return;
        }

        // Clears the cancel flag before starting, so a cancel from an earlier load does not
        // discard this one.
        __xx__x___x_x____xx_xxx = false;
        __xxx__x_x_x_xxxxxxx___x = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_ (
            ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x ).__x___x_x_x_x____x__xxxx._x_x_xxx_x_xx_x_xxxxx_x_._xxxxxxxx_____x__xxxx_x );
        __xx_xx_xxxx__x_xxxxxx_x = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_ (
            ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x ).__x___x_x_x_x____x__xxxx._x_x_xxx_x_xx_x_xxxxx_x_.__xx__xx___xx__xxx_xx_x_ );
        _______xxx_____x_____x = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_ (
            ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x )._x_x__xxxx___x_____xxx_x._____xxxx_x_____________ );

        // The query runs off the UI thread; this field is what the cancel button aborts.
        ___xx__x_x___x_xx_x__x_x = new Thread(new ThreadStart(delegate {
            WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx result = null;
            // Each run appends a fresh id to the shared list; the finally block compares it with
            // the last entry to tell whether a newer run started since.
            Guid searchId = Guid.NewGuid();
            ___xx___x__x_____xx__x_x.Add (searchId);
            try
            {
                // DateTime.MinValue means no bound and is passed on unconverted; a set bound is
                // converted to UTC.
                System.DateTime from = __xx___xxx__xx_xx_x___xx == DateTime.MinValue ? DateTime.MinValue : __xx___xxx__xx_xx_x___xx.ToUniversalTime ();
                // One day is added to the upper bound so the whole end date is included, e.g. an
                // end date of the 5th becomes midnight at the start of the 6th.
                System.DateTime to = ___xxxx_x___xx__xx_x_xxx == DateTime.MinValue ? DateTime.MinValue : ___xxxx_x___xx__xx_x_xxx.ToUniversalTime() + TimeSpan.FromDays ( 1 );

                // Each mode calls its own query, and all of them ask for visible rows plus the
                // buffer count as the first batch, e.g. 30 + 20 = 50 items.
                switch ( _x_xxx_xxxxxxxxx__x__x_x )
                {
                    case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.Created:
                        result = ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x )._____x_xx_xxx_xx__xxxx__ ( 
                            __x_xxx_x__x_____x_x_, from, to, __x_xx_____x_xxx____x_x_,
                            __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__,
                            _xx_x_xxx_x_xx__xxxxxxxx, ___xx______x__xx__xxx_x_,
                            _xx__xxxx_xx_xxxx_xxxx_x );
                        break;

                    case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.Modified:
                        result = ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x )._xxx_x_xx_x_xxx_x__xxx ( 
                            __x_xxx_x__x_____x_x_, from, to, __x_xx_____x_xxx____x_x_,
                            __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__,
                            _xx_x_xxx_x_xx__xxxxxxxx, ___xx______x__xx__xxx_x_,
                            _xx__xxxx_xx_xxxx_xxxx_x );
                        break;

                    case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.Visited:
                        result = ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x )._____xx_xxx_x_xxxx_x__ ( 
                            __x_xxx_x__x_____x_x_, from, to, __x_xx_____x_xxx____x_x_,
                            __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__,
                            _xx_x_xxx_x_xx__xxxxxxxx, ___xx______x__xx__xxx_x_,
                            _xx__xxxx_xx_xxxx_xxxx_x );
                        break;

                    // This query takes no date range.
                    case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.Orphans:
                        result = ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x ).____x_____xx_xxxx_x_xx ( 
                            __x_xxx_x__x_____x_x_,
                            __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__,
                            _xx_x_xxx_x_xx__xxxxxxxx, ___xx______x__xx__xxx_x_,
                            _xx__xxxx_xx_xxxx_xxxx_x );
                        break;

                    case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.Search:
                        // The timeout text is read as seconds and converted to milliseconds, e.g.
                        // "30" becomes 30000.
                        int timeout = -1;
                        if ( int.TryParse ( _x_x_x___________x_x__xx, out timeout ) )
                            timeout *= 1000;
                        result = ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x ).__xx__x______xx_____x_xx ( 
                            __x_xxx_x__x_____x_x_, __xx_xxxxx___x______x__, __x__xxxxx_xx_xxxx_xxx_, timeout,
                            from, to, __x_xx_____x_xxx____x_x_,
                            __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__,
                            _xx_x_xxx_x_xx__xxxxxxxx, ___xx______x__xx__xxx_x_,
                            _xx__xxxx_xx_xxxx_xxxx_x );
                        break;

                    case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.Forgotten:
                        result = ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x ).__x__xx_xx_xx_xx_x_xx__ ( 
                            __x_xxx_x__x_____x_x_, from, to, __x_xx_____x_xxx____x_x_,
                            __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__,
                            _xx_x_xxx_x_xx__xxxxxxxx, ___xx______x__xx__xxx_x_,
                            _xx__xxxx_xx_xxxx_xxxx_x );
                        break;

                    case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.Deleted:
                        result = ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x )._____xxx_xxx__x____x_xxx( 
                            __x_xxx_x__x_____x_x_, from, to, __x_xx_____x_xxx____x_x_,
                            __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__,
                            _xx_x_xxx_x_xx__xxxxxxxx, ___xx______x__xx__xxx_x_,
                            _xx__xxxx_xx_xxxx_xxxx_x );
                        break;

                    default:
                        // The three id collections are copied into new lists on the worker thread
                        // before being passed to the query.
                        System.Collections.Generic.List<System.Guid> typeIds = new System.Collections.Generic.List<System.Guid> ( _xx__x__x_x_x_xx__xx_x_ );
                        System.Collections.Generic.List<System.Guid> tagIds = new System.Collections.Generic.List<System.Guid> ( __xxxxx_xx_xxx_xxxx__xxx );
                        System.Collections.Generic.List<System.Guid> sourceIds = new System.Collections.Generic.List<System.Guid> ( __x____xxxxx__xx_x___ );
                        result = ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x ).__x_xxx___x__xxxx__x_ ( 
                            __x_xxx_x__x_____x_x_, sourceIds, typeIds, tagIds, from, to, __x_xx_____x_xxx____x_x_, 
                            __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__, _xx_x_xxx_x_xx__xxxxxxxx, ___xx______x__xx__xxx_x_, _xx__xxxx_xx_xxxx_xxxx_x );
                        break; 
                }
            }
            catch (Exception)
            {
                // A failure after cancellation is ignored; any other exception is rethrown.
                if ( !__xx__x___x_x____xx_xxx )
                    throw;
            }
            finally
            {
                // If another run has appended its id since this one started, the shared cancel
                // flag is set so this run's result is not shown.
                if (___xx___x__x_____xx__x_x.Last() != searchId)
                    __xx__x___x_x____xx_xxx = true;
            }

            if ( __xx__x___x_x____xx_xxx )  // Search interrupted
                return;

            // The result is applied on the UI thread, since the widgets are touched there.
            Xwt.Application.Invoke (( ) => 
            {
                // Rechecked here because the widget may have been disposed or the load cancelled
                // between the worker finishing and this callback running.
                if ( IsDisposed || __xx__x___x_x____xx_xxx )
                    return;

                _____xx_xxx__xxx___xx_x_.BackgroundColor = _______xxx_____x_____x;
                _x_x_x_xx__x_xx___x___xx.BackgroundColor = _______xxx_____x_____x;
                ShowResult(result);
            }, true );
        }));
        // As a background thread it does not keep the process alive on exit.
        ___xx__x_x___x_xx_x__x_x.IsBackground = true;
        ___xx__x_x___x_xx_x__x_x.Start();
        // The loading view is packed right after the worker starts and stays until ShowResult
        // replaces it.
        ShowLoading();
    }

    /// <summary>
    /// Resets the list state to the new result: replaces the loaded items, stores the total count
    /// and shows the first page.
    /// </summary>
    void ShowResult(WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx result)
    {
        __x__xxxx_x_x_xxxx_____.Clear();
        // Resets the scroll index that UpdateVisibleRange reads, so the new list starts at the
        // top.
        _x______x____xxx_x_x_x__ = 0; 
        // The total count sizes the bottom spacer and limits how far UpdateVisibleRange may fetch.
        _xxxx__x_xxxx__x__x_xxxx = result.__xxx_xx_xx___xx_xx__xx;

        // Items come from the result's first batch; later batches are appended by
        // UpdateVisibleRange.
        __x__xxxx_x_x_xxxx_____ = ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x )._x_xx_x_______x___xx_x_(
            result.__xx_x_x____x__xxx_x_, true ).Thoughts;

        // The header shows the total count followed by fixed and localized text.
        ___x___x_xx____xx_xxxx_.Text = _xxxx__x_xxxx__x__x_xxxx.ToString( ___x___x_xxx____x_x__x( "f\u001F", "" ) )
            + ___x___x_xxx____x_x__x( "\u0085", "öw\u0095¡KR\tm" )
            + WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText( ___x___x_xxx____x_x__x( "UkesQ^\u001FjZ6\"&/", "" ), 0, false );

        // Puts the list container back into the scroll view before the first page is packed into
        // it.
        _____xx_xxx__xxx___xx_x_.Content = _x_x_x_xx__x_xx___x___xx;
        ShowPage( 0 );
    }

    /// <summary>
    /// Shows a loading label, with extra text in Search mode, and a cancel button in the list
    /// container until a result arrives.
    /// </summary>
    void ShowLoading()
    {
        _____xx_xxx__xxx___xx_x_.BackgroundColor = _______xxx_____x_____x;
        _x_x_x_xx__x_xx___x___xx.BackgroundColor = _______xxx_____x_____x;
        // The same container call comes before every repacking in this class, here before the
        // label and button go in.
        __x__x___x_xx_x__xxx__x_.__xxx_x_x_xxxx_x_x__( _x_x_x_xx__x_xx___x___xx );

        string text = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText( ___x___x_xxx____x_x__x( "", "Ì·\u009Fgw?" ), 0, false );

        if ( _x___x__x__xxxx__x__x___ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_.Search )
        {
            text += ___x___x_xxx____x_x__x( "l", "±\u0081õ=\u0099úõþ" )
                            + ___x___x_xxx____x_x__x( "G", "\u0094üÖä\u0018äo\u000B¬'a" )
                            + WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText( ___x___x_xxx____x_x__x( "]smKYF\u0017\u0013(<!5\r\r3\u0001>òùõøÊÄÕÙÊ¶\u009Fº\u00A0\u0084«\u008E\u0098¿`_\u007FuV", "" ), 0, false );
        }

        var label = new __xxx__x______x_x__x ( text )
            {
                TextColor = __xxx__x_x_x_xxxxxxx___x,
                Margin = 10
            };
        _x_x_x_xx__x_xx___x___xx.PackStart ( label );

        Xwt.Button cancelButton = new _x_x___x__xx___xx___x__x ( WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText( ___x___x_xxx____x_x__x( "", "ß\u0089\u0017¦Â¡" ), 0, false ) )
            {
                Margin = 10
            };
        HBox buttonBox = new HBox();
        buttonBox.PackStart ( cancelButton );
        _x_x_x_xx__x_xx___x___xx.PackStart ( buttonBox );

        // Cancel sets the shared flag, so a finishing worker returns without showing its result,
        // and also tries to abort the worker.
        cancelButton.Clicked += (object sender, EventArgs args) =>
        {
            __xx__x___x_x____xx_xxx = true;

            // Abort is tried only on a live thread; any exception it throws is swallowed, and the
            // field is nulled so a second click skips this step.
            if ( ___xx__x_x___x_xx_x__x_x != null  &&  ___xx__x_x___x_xx_x__x_x.IsAlive )
                try
                {
                    ___xx__x_x___x_xx_x__x_x.Abort();
                }
                catch ( Exception )
                {
                }
                finally
                {
                    ___xx__x_x___x_xx_x__x_x = null;
                }
            __x__x___x_xx_x__xxx__x_.__xxx_x_x_xxxx_x_x__( _x_x_x_xx__x_xx___x___xx );
        };
    }

    /// <summary>
    /// Called as the scroll index changes; chooses between keeping the current page, redrawing from
    /// loaded items, fetching more items, or jumping to the end of the list.
    /// </summary>
    void UpdateVisibleRange()
    {
        int first = System.Math.Max ( _x______x____xxx_x_x_x__, 0 );

        // Nothing is redrawn while the first visible index stays strictly within the buffer around
        // the page start and the row count is unchanged; with page start 100 and buffer 20,
        // indices 81 to 119 are ignored.
        if (    first > _____x_x___xxxx__x__xx_ - __x_xx_xx_x__xxxx_x__
            &&  first < _____x_x___xxxx__x__xx_ + __x_xx_xx_x__xxxx_x__
            &&  __________x__xxxxxxx_xxx == __x_x_x___x___xxxxx_x_xx )
        {
            return;
        }
        __________x__xxxxxxx_xxx = __x_x_x___x___xxxxx_x_xx;

        // Enough items are already loaded when first + rows + buffer fits, e.g. 100 + 30 + 20 =
        // 150 with 200 loaded.
        if ( first + __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__ <= __x__xxxx_x_x_xxxx_____.Count )
        {
            ShowPage ( first );
            return;
        }

        // Make sure there's enough thoghts to take.
        if ( first + __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__ <= _xxxx__x_xxxx__x__x_xxxx )
        {
            // At least rows + buffer items are fetched from the loaded count onward; with first
            // 500, rows 30, buffer 20 and 520 loaded, 30 are missing but 50 are fetched from index
            // 520.
            int count = System.Math.Max ( first + __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__ - __x__xxxx_x_x_xxxx_____.Count, __x_x_x___x___xxxxx_x_xx + __x_xx_xx_x__xxxx_x__ );
            var more = ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x ).____xx__xx___xx_xx_xx_ ( __x_xxx_x__x_____x_x_,  __x__xxxx_x_x_xxxx_____.Count, count );
            __x__xxxx_x_x_xxxx_____.AddRange (more.Thoughts );

            ShowPage ( first );
            return;
        }

        // Near the end, only the items still missing up to the total are fetched, and the last
        // rows are shown; with total 540 and 30 rows the page starts at 510.
        if (__x__xxxx_x_x_xxxx_____.Count < _xxxx__x_xxxx__x__x_xxxx )
        {
            var rest = ( ( WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx )_x__x_xxx_xxx_x__xx__x ).____xx__xx___xx_xx_xx_ ( __x_xxx_x__x_____x_x_,  __x__xxxx_x_x_xxxx_____.Count, _xxxx__x_xxxx__x__x_xxxx - __x__xxxx_x_x_xxxx_____.Count );
            __x__xxxx_x_x_xxxx_____.AddRange (rest.Thoughts );
        }
        ShowPage ( _xxxx__x_xxxx__x__x_xxxx - __x_x_x___x___xxxxx_x_xx );
    }

    /*-------------------------------------------------------------------------*/
    void ShowPage (int firstIndex)
    {
        // Records the page start that UpdateVisibleRange compares against, then renders buffer
        // items before it and at most rows + MaxPageItems items in all; with index 100, buffer 20,
        // 30 rows and 200 loaded, first is 80 and count is min(430, 120) = 120.
        _____x_x___xxxx__x__xx_ = firstIndex;
        int first = System.Math.Max (firstIndex - __x_xx_xx_x__xxxx_x__, 0);
        int count = System.Math.Min (__x_x_x___x___xxxxx_x_xx + MaxPageItems, __x__xxxx_x_x_xxxx_____.Count - first);
        System.Collections.Generic.List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> page = __x__xxxx_x_x_xxxx_____.GetRange (first, count);

        __x__x___x_xx_x__xxx__x_.__xxx_x_x_xxxx_x_x__( _x_x_x_xx__x_xx___x___xx );

        // A cancelled load leaves the container without items.
        if (__xx__x___x_x____xx_xxx)
            return;

        // The top spacer stands in for the items before the page at the per-row height, so the
        // rendered items keep their scroll position.
        if (first > 0)
        {
            HBox topSpacer = new HBox();
            topSpacer.HeightRequest = _____xxxxx__x___x___x_xx * first;
            _x_x_x_xx__x_xx___x___xx.PackStart (topSpacer);
        }

        ___x_xx__x___x____xx__x(page);

        // The bottom spacer covers the rest of the total, not only the loaded items; with total
        // 1000 and items 80 to 199 rendered it is 800 rows tall.
        if (first + count < _xxxx__x_xxxx__x__x_xxxx)
        {
            HBox bottomSpacer = new HBox();
            bottomSpacer.HeightRequest = _____xxxxx__x___x___x_xx * (_xxxx__x_xxxx__x__x_xxxx - (first + count));
            _x_x_x_xx__x_xx___x___xx.PackStart (bottomSpacer);
        }
    }

    /*-------------------------------------------------------------------------*/
    public _xxxxx____x_x_x_x_x_x__x Host { get; private set; }
}
