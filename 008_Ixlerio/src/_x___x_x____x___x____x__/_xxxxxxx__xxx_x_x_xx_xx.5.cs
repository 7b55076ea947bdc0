/*
 * Lays out content page by page for the paginated view, starting at the page that bounds.Top falls
 * on and walking each page's columns until the bottom limit, the page count or a stop page is
 * reached. In each column the element heights are stacked from the page's top y, section and
 * column-group spans are flushed whenever they change, paragraph positions are computed and
 * recorded, and images are handled. Inner columns then get background rectangles and, where
 * enabled, handle markers. The whole pass runs under one lock and sets the start page, end page
 * and room-for-last-page outputs. When a check on the last recorded section type passes and
 * retrying is requested, the method calls itself with a stop page just past that section's page,
 * and FindPageWithAllColumns serves handle placement on a layout's last page.
 */
using Ixlerio.__x_xxxx__x_xxx_x___x__xx;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.__x_x_;
using WelreLio._x_x_;
using WelreLio._x_x_.Utilities;
using WelreLio.__x_x_.__xx__;
using WelreLio._x_x_.__x___;
using WelreLio._x_x_.x__x_x;
using WelreLio._x_x_.x_x__x_x_x;
using WelreLio._x_x_.x___x_x_x_;
using WelreLio.functionality;
using WelreLio.functionality.initial.entitybase_nonpersist;

namespace Ixlerio._x___x_x____x___x____x__ {
    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable {

        /// <summary>
        /// Get a list of objects to display given the speicifed area
        /// </summary>
        /// <returns>The height of whats been calculated</returns>
        float Repaginate(
            SKRect bounds,
            bool forDisplay,
            bool fitColumnsOnLastPage,
            bool retryUnfinishedSection, out int startPage, out int endPage,
                out bool? hasRoomForLastPage, int stopPage) {
            // The lock covers the whole pass, including the recursive retry at the end; a C# lock
            // is reentrant for the owning thread, so that nested call re-enters the same monitor
            // instead of blocking.
            lock (____xxx_x___x____x_x__.___x__x_x__x__xx___x_x__) {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                // Only the newspaper/magazine view is paginated here
                if (!_x__x_xxx_x_x____x___xx_) {
                    // When the flag is off nothing is laid out: both pages are reported as 0, room
                    // is reported as available and bounds.Top is returned, so the caller sees zero
                    // height consumed.
                    startPage = 0;
                    endPage = 0;
                    hasRoomForLastPage = true;
                    return bounds.Top;
                }

                // For display the offset is zero; otherwise the member's value is subtracted both
                // when finding the start page and from the offset within that page, so both
                // computations use the same origin.
                float topOffset = forDisplay ? 0f : _xx_____x_x__x_x_xxx___x.___x__x_xx_xxxx__x_xx__;

                //Here we figure out where to start (what page and index)
                float pageOffset;
                // The start page and the offset into it are derived from bounds.Top minus a margin
                // and topOffset; the loop below begins from this page instead of page zero.
                startPage = _xxx___xx_xx_x_x_xxxxxxx._x_xx___x_xxxx_xx_xx_xx_(bounds.Top - _xx_x___x_xx__xx_x_xxx__ - topOffset, out pageOffset, true);
                int page = startPage;
                pageOffset -= topOffset;
                // Worked numbers: with bounds.Top 1000, topOffset 50 and a returned pageOffset of
                // -120, pageOffset becomes -170 and layout starts at y 830.
                float y = bounds.Top + pageOffset;

                // These two calls run once per pass before any page is visited, and again in every
                // recursive retry.
                ___xxxxx__x_xxxx___x_._x__xxxxxxxx_xx_xx_xx_xx();


                ___xx_xx__x__x_x_____x_x.____xxxx_xx__x_xxxx__x__();

                // Running section state: a span starts at sectionTop and is flushed through the
                // call at 188 when a column's first element brings a different type or state; the
                // last open span is flushed at 417 with the final y.
                var sectionType = ParagraphBlockType.Normal;
                int sectionState = 0;
                float sectionTop = y;

                //column setting
                Guid colgroupid = ____xxx_x___x____x_x__.__xxx__xxxxx_x__x_xxxxx(startPage);
                // The current column group starts at bounds.Top; it is closed at 150 when a page
                // reports a different group id, and the final group is closed at 416 at
                // bounds.Bottom.
                float colgroupstart = bounds.Top;
                // For display the limit is bounds.Bottom minus a margin; otherwise it is
                // bounds.Bottom plus topOffset. Example: bounds.Bottom 2000 with a margin of 40
                // gives maxtop 1960 for display.
                float newmaxtop = forDisplay ? -_x_x___xxx___xxx_xxxx___ : topOffset;
                float maxtop = bounds.Bottom + newmaxtop;
                // Set only in display mode when an element would cross maxtop; it is read by the
                // page loop condition, so the remaining columns of the current page still run
                // before the loop ends.
                bool endedEarly = false;
                // Used to keep track of and detect header changes
                var lastSectionType = ParagraphBlockType.Unknown;
                // -1 means no recorded element failed the check at 226; the retry at 431 treats
                // that value as having no page to stop after.
                int lastSectionPage = -1;
                // These three setup calls run before the page loop, the last two receiving the
                // same bounds.
                ___xx_xx_xx___xx____xx._x_x____xxxxxxxx__x__x_();
                ___xx_xx_xx___xx____xx._x__x_xxxx__x__x_xxx(bounds);
                ___xx_xx_xx___xx____xx.__x_x__xx_xxx____x_x(bounds);
                bool stopped;
                _xxxx____x_xxxxx__x__x_x endLayout;
                {
                    stopped = false;
                    int index;
                    List<List<____xx_x___xxxxx_x___x_x>> columns;
                    float nextY;

                    // Each iteration lays out one page; the increment moves y to nextY, the bottom
                    // of the tallest column on that page. A break inside the body skips the
                    // increment, so page and y keep their values from the interrupted page.
                    for (; y < maxtop && page < ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x && page != stopPage && !endedEarly && !stopped; y = nextY, page++) {
                        // Called once per page before its columns are read.
                        ___xx_xx_xx___xx____xx._xxxxx_x__xx__x_xx__xx__(page);

                        // -1 means no cut; when set, the element loop at 195 stops at that
                        // position in every column of this page and marks columnends.
                        index = -1;

                        Guid columnId;
                        bool columnends;
                        //We try splitting in two when we are bumping at the bottom of the last page and should move to the start
                        if (fitColumnsOnLastPage) {
                            // Only on this branch, the column heights from the layout are summed
                            // from y to find how many leading columns fit under maxtop.
                            var layout = _xxx___xx_xx_x_x_xxxxxxx.___xxxxx____x_x__x_xxx_x(page);//Get LAYOUT for this page X
                            int columnCount = layout._x__xx_x__x_xx_x___x_xx; //Get amount of columns on the layout for page X
                            if (columnCount > 1) {
                                float height = y;
                                int largestSectionColumn = 0;
                                // Example: y 100, maxtop 900 and heights 200, 200, 200, 500 give
                                // running totals 300, 500, 700 and then 1200, so
                                // largestSectionColumn ends at 3.
                                for (int i = 0; i < columnCount; i++) {
                                    height += layout._x_xx_x___xx_x__x__xxx(i);
                                    if (height > maxtop) {
                                        // Not every page will have the max amount of sections, so go with the section where the divergence started
                                        break;
                                    }
                                    // save, as we found a section which was found to not exceed the limit
                                    // to not split columns until we find the column where the height is first exceeded
                                    largestSectionColumn = i + 1;
                                }

                                // Both break statements inside this block leave the page loop
                                // itself, not just this check, so the current page and any later
                                // pages are not laid out in this pass.
                                if (largestSectionColumn < columnCount) {
                                    // Not enough content to be moved onto multiple columns, let it pass as usual to prevent infinite repeat loop here
                                    if (largestSectionColumn == 1) {
                                        // Dont split single column on the last page, as there will not be space enough to fit the entire vertical.
                                        break;
                                    }

                                    // it overflowed on the final column of the total amount.
                                    if (largestSectionColumn == columnCount - 1) {
                                        // Continuing the example, a count of 4 with
                                        // largestSectionColumn 3 passes this check and sets index
                                        // to 3; with a count of 3 the loop is left instead.
                                        if (columnCount < 4) {
                                            // Minimal 4 columns is required to have a 3 column total with sidebars.
                                            break;
                                        }
                                        index = columnCount - 1;
                                    }
                                }
                            }
                        }

                        // Each inner sequence is copied into its own list below so columns can be
                        // indexed and their first element read directly.
                        var linesToTypeset = _xxx___xx_xx_x_x_xxxxxxx.__x_xx_____xxx__xxxxx_(page, false);

                        //Typeset each column
                        columns = new List<List<____xx_x___xxxxx_x___x_x>>();
                        foreach (var lines in linesToTypeset) {
                            List<____xx_x___xxxxx_x___x_x> columnElements = new List<____xx_x___xxxxx_x___x_x>();
                            foreach (____xx_x___xxxxx_x___x_x element in lines) {
                                columnElements.Add(element);
                            }

                            columns.Add(columnElements);
                        }

                        // Starting nextY at y means a page with no columns leaves y unchanged when
                        // the loop advances.
                        nextY = y;
                        // When the flag is set, all elements of every column are flattened in
                        // column order into one list and handed over with the page number.
                        if (__x_xxx___x__xxx______x) {
                            List<____xx_x___xxxxx_x___x_x> nss2 = new List<____xx_x___xxxxx_x___x_x>();
                            foreach (var ns in columns)
                                foreach (var n22 in ns)
                                    nss2.Add(n22);
                            __x__x_x___x____x__x_x(nss2, page);
                        }
                        columnId = ____xxx_x___x____x_x__.__xxx__xxxxx_x__x_xxxxx(page);
                        // A group change is only taken from pages that have columns; the finished
                        // group spans from its start to the current page's top y.
                        if (columnId != colgroupid && columns.Count > 0) {
                            this._x___x_xxx_x_xx__xxx_xx(colgroupid, colgroupstart, y);
                            colgroupid = columnId;
                            colgroupstart = y;
                        }

                        // Reset for each page; combined with endedEarly when the column rectangles
                        // are drawn at 306.
                        columnends = false;

                        // Use each list as a column
                        for (int i = 0; i < columns.Count; i++) {
                            List<____xx_x___xxxxx_x___x_x> nss = columns[i];
                            // Each column starts from the same page top y and stacks its own
                            // element heights, so columns are laid out side by side rather than
                            // one after another.
                            float colmean = y;
                            ParagraphBlockType columntype;
                            int colstate;
                            // Only on the page stored in the object checked here, elements whose
                            // start is at or before and whose end is at or after that object's
                            // position get the two calls below, each guarded by its own flags and
                            // null checks.
                            if (_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx.__x_x_xxx_x_xxxxx__x_xx == page) {
                                if (___x__x___x_x____xx_x_x && ___x_x_xx_x___xx___xxx__ != null) {
                                    foreach (var element in nss) {
                                        if (element._xx__x__x__xx_xxx__x__ <= _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx
                                            && element._x_x__x__x_x_x_xxxxx_ >= _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx) {
                                            element.__x_____x__x_x__x_xx__x_(___x_x_xx_x___xx___xxx__,
                                                _xxx____xx_x_xx__xxxxx);
                                        }
                                    }
                                }

                                if (___x___xx_xx____x_x_x != null && ____xxx_x___x____x_x__.___xxx___x___x_xx_x_x___(page)) {
                                    foreach (var element in nss) {
                                        if (element._xx__x__x__xx_xxx__x__ <= _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx
                                            && element._x_x__x__x_x_x_xxxxx_ >= _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx) {
                                            element.____xx______xxx_xxx__xxx(___x___xx_xx____x_x_x,
                                                _xxx____xx_x_xx__xxxxx, true);
                                        }
                                    }
                                }
                            }
                            // The first element of the column decides its section type and state,
                            // so every column list must hold at least one element; an empty list
                            // would throw here.
                            columntype = nss[0]._xxxx__xx___x____xxxxxxx;
                            colstate = nss[0].__x___xxxx_xx_x___x__;
                            // Section changed
                            if (columntype != sectionType || sectionState != colstate) {
                                _xx__xxx___x_(sectionType, sectionState, sectionTop, colmean);
                                sectionType = columntype;
                                sectionState = colstate;
                                sectionTop = colmean;
                            }

                            // Set position
                            for (int j = 0; j < nss.Count; j++) {
                                // The element at the cut position is neither measured nor laid
                                // out, and nothing after it in the column is visited.
                                if (j == index) {
                                    columnends = true;
                                    break;
                                }
                                ____xx_x___xxxxx_x___x_x element = nss[j];
                                // The bounds height is truncated to an int before being stored on
                                // the element.
                                if (forDisplay) element.__x____x_xx________x_xx_ = (int)bounds.Height;

                                // The height is added before the fit check so the check sees the
                                // element's bottom; on failure it is subtracted again so colmean
                                // ends at the last element that fitted.
                                float elementHeight = element.__x_xx____xx_xx____x__x(____xxx_x___x____x_x__);
                                colmean += elementHeight;
                                bool skip = false;
                                if (forDisplay) {
                                    if (colmean > maxtop) {
                                        colmean -= elementHeight;
                                        // Does not fit anymore.
                                        endedEarly = true;
                                        break;
                                    }
                                    // An element whose top lies above bounds.Top still adds its
                                    // height, so later elements keep their positions, but it is
                                    // not laid out again.
                                    if (colmean - elementHeight < bounds.Top) {
                                        // Skip parts that were already displayed
                                        skip = true;
                                    } else if (element.__________xxx___x__xx_x_) {
                                        stopped = true;
                                        skip = true;
                                        y += elementHeight;
                                    }
                                }
                                if (!skip) {
                                    // Record the section
                                    if (!element.____x___x_x___x_x__xx_) {
                                        lastSectionType = element._xxxx__xx___x____xxxxxxx;
                                        if (!_x_xx__xxxxx_xx_x_xx____(element._xxxx__xx___x____xxxxxxx)) {
                                            lastSectionPage = page;
                                        }
                                    }
                                    // The starting offset for this element is advanced after each
                                    // paragraph at 241, while contentTop stays the same for all of
                                    // them.
                                    float offset = _x__x__xx_x_x_x_xxxx____._xxxxxx_xxxx_x_x_x_xxx_x(element, true);
                                    float contentTop = element.__xxxxxx__x__x_x____x__x(_xxxx___x__x__xx_xx._xx_xxxxx____x_____x_xxx);

                                    _x__xx__x__x_xx_x_x_x___._x_____xxx_xx_x_xx___xx_ previous = null;
                                    // ToList is important, the list may change while it is laid out
                                    foreach (_xx_x_xx_x____xxx_xxxxxx paragraph in element.__xx__xxx___xxxxx__x_xx().ToList()) {
                                        // colmean already includes this element's height. Example:
                                        // colmean 500, that member 120 and contentTop 8 give
                                        // paragraphY 388, the same for every paragraph of the
                                        // element.
                                        float paragraphY = colmean - element.__xx_xx_xx_xx__x_xxxx___ + contentTop;
                                        _x__xx__x__x_xx_x_x_x___._x_____xxx_xx_x_xx___xx_ whats = ___xxxxx__x_xxxx___x_._x_x__x__x_x_x__xx_x__xx(paragraph, offset, paragraphY, element, previous);

                                        // Each paragraph's computed result is recorded right away,
                                        // so the record follows the order of the paragraphs.
                                        ___xx_xx_xx___xx____xx.___x_x___x_____xxx__xxx(paragraph, whats.__x_x____x_x____x_xx_xxx, _xxx_xxxx_xx__x_x__x_xx_);

                                        offset += whats.__xxxx_xx_xx_xx__x_xx_;

                                        previous = whats;
                                    }

                                    // We shouldn't print any content in the repaginate function
                                    // However, we should let the repaginate function know how far into the page its reached.
                                    bool canPrint = _xxxx___x__x__xx_xx.__x__x___xxx_x__xxxxx_x_(element._xx__x__x__xx_xxx__x__.__x_x_xxx_x_xxxxx__x_xx);

                                    // Images are handled when the element can be printed or when
                                    // the second flag and the per-item check both pass; the
                                    // canPrint value is passed on so the call can tell the two
                                    // cases apart.
                                    if (element.__xx_x_xx_x_xx__x___xxxx) {
                                        if (canPrint || (___xxx_x_x__xx__xxx__xxx && ____xxx_x___x____x_x__._x__xxx_xx_xxxxx_xx__xxx(element._xx__x__x__xx_xxx__x__.__x_x_xxx_x_xxxxx__x_xx))) {
                                            // Image can be cached between prints here as well.
                                            SKRect imageBounds
                                                = __xxxx____x_x___xx__xx_x(element._xx__x__x__xx_xxx__x__.__x_x_xxx_x_xxxxx__x_xx);
                                            ___xx_xx_xx___xx____xx._x__x_x_x_xx__x_x___x(element._xx__x__x__xx_xxx__x__.__x_x_xxx_x_xxxxx__x_xx, imageBounds, canPrint);
                                        }
                                    }
                                }
                            }
                            if (stopped) {
                                break;
                            }

                            // The page's next y is the bottom of its tallest column, including a
                            // column that ended early.
                            nextY = Math.Max(colmean, nextY);
                        }

                        if (stopped) {
                            break;
                        }

                        // Backgrounds and handles are only produced for pages the check accepts
                        // and that have columns; a null layout instead reports a message with the
                        // page number at 410.
                        if (____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(page) && columns.Count > 0) {
                            ___________xxxxx_x_x_xxx columnLayout = _xxx___xx_xx_x_x_xxxxxxx.____xx__xxx_x__x__xxx(page);
                            if (columnLayout != null) {
                                _xxxxxx_x__x__________x_ settings = columnLayout._xxxxxx__xx__xxx__x_x();

                                //1. calculate excess between sidebars to find col width
                                float startX = _x__x__xx_x_x_x_xxxx____._xxxxxx_xxxx_x_x_x_xxx_x(columns[0][0], false) - ___xx_x_xxx_xx_____xx___;

                                float x = startX;
                                for (int j = 0; j < columns.Count; j++) {
                                    float columnWidth = columnLayout._x__x_xx_x_xx_x______xx(j); // get colum width
                                    // The first and last columns are skipped, so a layout with two
                                    // columns draws no rectangles here; x still advances past
                                    // skipped columns at 310.
                                    if (j != 0 && j != columns.Count - 1) //Don't draw sidebars for sidebars
                                    {
                                        // The rectangle spans from the page's top y to the bottom
                                        // of its tallest column.
                                        SKRect columnRect = new SKRect(x, y, x + columnWidth, nextY);

                                        SKColor? background = settings._xxx_xxxxxxx___xxx_xx___;
                                        SKColor? sidebar = settings.__xxx___xx_xxx_______;
                                        // Later assignments win: the first-page background beats
                                        // the column-1 background, which beats the alternating
                                        // one. The alternating colour applies on even distances
                                        // from the layout's first page, such as its first, third
                                        // and fifth pages.
                                        if ((page - columnLayout.___x___xxx__x___x_xxxx) % 2 == 0 && settings.__xx__x_x_x__x___xx____.HasValue)
                                            background = settings.__xx__x_x_x__x___xx____;

                                        if (j == 1 && settings.__x_x__x____x_xx____xx.HasValue)
                                            background = settings.__x_x__x____x_xx____xx;

                                        if (j == 1 && settings.___x_xx_xx__x_x__x___xx.HasValue)
                                            sidebar = settings.___x_xx_xx__x_x__x___xx;

                                        if (page == columnLayout.___x___xxx__x___x_xxxx && settings.___x_xxxx___x__x___x__xx.HasValue) {
                                            background = settings.___x_xxxx___x__x___x__xx;
                                        }

                                        // Sidebars on the first page
                                        if (page == columnLayout.___x___xxx__x___x_xxxx && settings.___x__xxx_xxxx_x_x__.HasValue) {
                                            sidebar = settings.___x__xxx_xxxx_x_x__;
                                        }

                                        // A single bar is used to OR the two flags, so both are
                                        // always evaluated.
                                        ___xx_xx__x__x_x_____x_x.__x__xx____xx__x_xxx___(columnRect, columnLayout._xxx_x__x___x_xxx_xxxxxx(page), j, ____xxx_x___x____x_x__.___x_x__xxx_xx__x_xx____(page, true), endedEarly | columnends,
                                            background, sidebar);
                                    }

                                    x += columnWidth; //keep track of x position
                                }

                                if (!_____x___x__x_x__xxxx__x._x_xxx_xx___x_____xxxxxx && _xxxx___x__x__xx_xx.___xxx__xxxx_xx____xx_x(columnLayout.___x___xxx__x___x_xxxx)) {
                                    // IsHovered matches only the handle key, while IsHoveredAs
                                    // also requires the hovered handle's kind to match; both read
                                    // the hover member, which may be null.
                                    bool IsHovered(___xx_x___xx_______xx_x_ handleKey) {
                                        var hover = _x_xxxx__x____x_x_x_x_;
                                        return hover != null && hover.__xxxxxx_x___xx_xx_xxx_x == handleKey;
                                    }

                                    bool IsHoveredAs(___xx_x___xx_______xx_x_ handleKey, _x___x_xxx__xxxx__x_x__ handleKind) {
                                        if (!IsHovered(handleKey)) {
                                            return false;
                                        }
                                        var hover = _x_xxxx__x____x_x_x_x_;
                                        return hover != null && hover.____xx__xxxxxx__x_x__xx_ == handleKind;
                                    }

                                    // Handles are placed from the same left edge as the
                                    // rectangles, but this pass visits every column of the layout,
                                    // not only the page's typeset columns.
                                    x = startX;
                                    List<int> columnIndexes = ____xxx_xx_____x_x_x_x__.___x_xxxxxx__x_x_xxx__(____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(page), false).ToList();
                                    for (int col = 0; col < columnLayout._______x____x_xxxx_xxx_; col++) {
                                        float columnWidth = columnLayout._x__x_xx_x_xx_x______xx(col);
                                        // The key holds the column, the page's distance from the
                                        // layout's first page and that first page.
                                        var key = new ___xx_x___xx_______xx_x_(col, page - columnLayout.___x___xxx__x___x_xxxx, columnLayout.___x___xxx__x___x_xxxx);
                                        bool isLastPage = page == columnLayout.___xx__x_x_x_xxxxx_xxxx;
                                        bool isLastColumn = col == columnLayout._______x____x_xxxx_xxx_ - 1;
                                        float handleSize = 5f;
                                        float pageHeight = __xx___xxxx_____xx_x_x__(page)._x_x_xx__x__x__xxx__xxxx;
                                        _xx___x_xx_x_x__xxxxxxx target;

                                        // The first column on the layout's first page gets a
                                        // handle half a handle to the left and two handle sizes
                                        // above the page top.
                                        if (col == 0 && page == columnLayout.___x___xxx__x___x_xxxx) {
                                            target = new _xx___x_xx_x_x__xxxxxxx(page, 0);
                                            bool hovered = IsHoveredAs(key, _x___x_xxx__xxxx__x_x__._x___xx_xxxx_xx_____xx_x);
                                            ___xx_xx_xx___xx____xx._x_x__x_____x__x___x____(x - handleSize / 2f, y - handleSize * 2f, key, target, true,
                                                hovered || _x_x_____xx__xx_x____x_x.____xx_x_x__x____xx__xx, _x___x_xxx__xxxx__x_x__._x___xx_xxxx_xx_____xx_x);
                                        }

                                        // Inner columns get a handle at their right edge at the
                                        // page top.
                                        if (col > 0 && col < columnLayout._______x____x_xxxx_xxx_ - 1) {
                                            target = new _xx___x_xx_x_x__xxxxxxx(page, 0);
                                            bool hovered = IsHoveredAs(key, _x___x_xxx__xxxx__x_x__.__x_xxx_xxx_x__xx_xx_xxx);
                                            ___xx_xx_xx___xx____xx._x_x__x_____x__x___x____(x + columnWidth, y, key, target, true,
                                                hovered || _x_x_____xx__xx_x____x_x.____xx_x_x__x____xx__xx, _x___x_xxx__xxxx__x_x__.__x_xxx_xxx_x__xx_xx_xxx);
                                        }

                                        // && binds tighter than ||, so this runs for column 0 on
                                        // any page and for any non-last column on the layout's
                                        // first page; column 0 on the first page therefore gets
                                        // this handle as well as the one at 338.
                                        if (col == 0 || page == columnLayout.___x___xxx__x___x_xxxx && !isLastColumn) {
                                            bool fromColumn = col != 0;
                                            float handleX, handleY;
                                            if (fromColumn) {
                                                handleX = x + columnWidth / 2f;
                                                handleY = y - handleSize * 2f;
                                                target = _____x_x_xx_x___x_x_xx__(key.___x_xx__x__xxxxxxxx_x, page, columnLayout, false);
                                            } else {
                                                handleX = x - handleSize / 2f;
                                                handleY = y + pageHeight / 2f;
                                                // For column 0 the target is the second entry of the
                                                // index list, so the list must hold at least two
                                                // entries.
                                                target = new _xx___x_xx_x_x__xxxxxxx(page, columnIndexes[key.___x_xx__x__xxxxxxxx_x + 1]);
                                            }
                                            // A None target places no handle.
                                            if (target != _xx___x_xx_x_x__xxxxxxx.None) {
                                                bool hovered = IsHoveredAs(key, _x___x_xxx__xxxx__x_x__._xx_xx__x_xxx___x_x____x);
                                                ___xx_xx_xx___xx____xx._x_x__x_____x__x___x____(handleX, handleY, key, target, fromColumn,
                                                    hovered || _x_x_____xx__xx_x____x_x.____xx_x_x__x____xx__xx, _x___x_xxx__xxxx__x_x__._xx_xx__x_xxx___x_x____x);
                                            }
                                        } else {
                                            // Reached by non-first columns on later pages and by
                                            // the last column on the first page; this branch
                                            // places handles only for the last column, or for
                                            // other columns on the layout's last page.
                                            bool hovered = IsHoveredAs(key, _x___x_xxx__xxxx__x_x__._x_x_xxxxxx_xxx_x_xx__xx);
                                            if (isLastColumn) {
                                                float handleX = x + handleSize * 2f;
                                                // The last column's handle points at the
                                                // second-to-last entry of the index list, placed two
                                                // handle sizes to the right of the column's left
                                                // edge.
                                                target = new _xx___x_xx_x_x__xxxxxxx(page, columnIndexes[columnIndexes.Count - 2]);
                                                ___xx_xx_xx___xx____xx._x_x__x_____x__x___x____(handleX, y, key, target, false,
                                                    hovered || _x_x_____xx__xx_x____x_x.____xx_x_x__x____xx__xx, _x___x_xxx__xxxx__x_x__._x_x_xxxxxx_xxx_x_xx__xx);
                                                // On the layout's last page, up to two more handles
                                                // are placed below the page when the next page fails
                                                // the check at 381: one keyed to the next relative
                                                // page targeting its first entry, and one keyed to
                                                // the previous column targeting the last non-zero
                                                // index of the first page that holds all columns.
                                                if (isLastPage) {
                                                    key = new ___xx_x___xx_______xx_x_(key.___x_xx__x__xxxxxxxx_x, key._x____x_xx___xxx__xx_x_ + 1, columnLayout.___x___xxx__x___x_xxxx);
                                                    hovered = IsHovered(key);
                                                    float handleY = y + pageHeight;
                                                    int nextPage = page + 1;
                                                    if (!____xxx_x___x____x_x__.___x_x__xxx_xx__x_xx____(nextPage, false)) {
                                                        ____xxx_xx_____x_x_x_x__.___x_xxxxxx__x_x_xxx__(____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(nextPage), false).ToList();
                                                        target = new _xx___x_xx_x_x__xxxxxxx(nextPage, 0);
                                                        ___xx_xx_xx___xx____xx._x_x__x_____x__x___x____(handleX, handleY, key, target, false, hovered, _x___x_xxx__xxxx__x_x__._x_x_xxxxxx_xxx_x_xx__xx);
                                                        key = new ___xx_x___xx_______xx_x_(key.___x_xx__x__xxxxxxxx_x - 1, key._x____x_xx___xxx__xx_x_, columnLayout.___x___xxx__x___x_xxxx);
                                                        hovered = IsHovered(key);
                                                        handleY = y + pageHeight + handleSize * 2f;
                                                        int fullPage = FindPageWithAllColumns(columnLayout);
                                                        if (fullPage != -1) {
                                                            // Last with a predicate throws if the list has no
                                                            // non-zero entry; FindPageWithAllColumns only
                                                            // returns a page whose list is one longer than the
                                                            // layout's column count.
                                                            int lastColumn = ____xxx_xx_____x_x_x_x__.___x_xxxxxx__x_x_xxx__(____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(fullPage), false).ToList().Last(c => c != 0);
                                                            target = new _xx___x_xx_x_x__xxxxxxx(fullPage, lastColumn);
                                                            ___xx_xx_xx___xx____xx._x_x__x_____x__x___x____(x, handleY, key, target, true, hovered, _x___x_xxx__xxxx__x_x__._x_x_xxxxxx_xxx_x_xx__xx);
                                                        }
                                                    }
                                                }
                                            } else if (isLastPage) {
                                                // Other columns on the layout's last page get a
                                                // handle two handle sizes below the page bottom,
                                                // aimed at the target the helper returns; None
                                                // places nothing.
                                                float handleY = y + pageHeight + handleSize * 2f;
                                                target = _____x_x_xx_x___x_x_xx__(key.___x_xx__x__xxxxxxxx_x, page, columnLayout, true);
                                                if (target != _xx___x_xx_x_x__xxxxxxx.None) {
                                                    ___xx_xx_xx___xx____xx._x_x__x_____x__x___x____(x, handleY, key, target, true,
                                                        hovered || _x_x_____xx__xx_x____x_x.____xx_x_x__x____xx__xx, _x___x_xxx__xxxx__x_x__._x_x_xxxxxx_xxx_x_xx__xx);
                                                }
                                            }
                                        }

                                        x += columnWidth;
                                    }
                                }
                            } else {
                                _xx____xx__xx__x_x___xxx._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("", "ôÉVÌëËG-") + $"{page}"));
                            }
                        }
                    }
                }

                // The open column group is closed at bounds.Bottom and the open section at the
                // final y, so both spans end even when the loop stopped early.
                _x___x_xxx_x_xx__xxx_xx(colgroupid, colgroupstart, bounds.Bottom);
                _xx__xxx___x_(sectionType, sectionState, sectionTop, y);
                // After a normal loop exit page is one past the last page laid out. Example: 10
                // pages ending with page 10 gives endPage 9, and a stopPage of 5 lowers it to 4;
                // after a break page is the interrupted page itself.
                endPage = page;
                endPage = Math.Min(endPage, ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x - 1);
                if (stopPage != -1) {
                    endPage = Math.Min(endPage, stopPage - 1);
                }
                endLayout = _xxx___xx_xx_x_x_xxxxxxx.___xxxxx____x_x__x_xxx_x(endPage);
                // Without a layout for the end page the answer is unknown (null); otherwise there
                // is room when that layout's value still fits below maxtop. Example: maxtop 1000,
                // y 700 and 250 give 950, so true.
                if (endLayout == null) {
                    hasRoomForLastPage = null;
                } else {
                    float neededBottom = y + endLayout._x_x_xx__x__x__xxx__xxxx;
                    hasRoomForLastPage = maxtop >= neededBottom;
                }
                // The retry only happens when the last recorded section type passes the check and
                // retrying was requested; with no recorded page, a message is reported and the
                // current y is returned.
                if (_x_xx__xxxxx_xx_x_xx____(lastSectionType) & retryUnfinishedSection) {
                    if (lastSectionPage == -1) {
                        _xx____xx__xx__x_x___xxx._xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("p[/o;v-\u0016\u000E\u0004\u001Cîó®úîÓÂÐÖ\u009F®¨µ¿\u0087\u009BÐ\u0095\u009BelahG\tD_[7)s3\u0012H\u0001\u0019]êäàôÁË\u008EÖÓ\u00AD¾´¶«Æ\u0082\u009AÛwbxk?VLS^", "´'\u009E¸\u009F§Ü")));
                    } else {
                        // Because the loop stops when page equals stopPage, the retry lays out up
                        // to and including lastSectionPage. The recursive call repeats the whole
                        // pass, including every call made in this one, and its outputs replace
                        // these.
                        int retryStopPage = lastSectionPage + 1;
                        _xx____xx__xx__x_x___xxx._xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("Gl@ZVT5!!1}\u000B\u0019\u0002\u0011áé®ýùÂÎÔÊ\u009F¤´ô¾\u008C\u008D\u0099\u0099\u0099&}u|G\tQC\u001E)#43\u0002\t\u0003V\u0011íå÷¹ÎÒÃ×Ù±ê", "£¸Cwfu{þ\t") + $"{retryStopPage}"));
                        return Repaginate(bounds, forDisplay, fitColumnsOnLastPage, retryUnfinishedSection, out startPage, out endPage, out hasRoomForLastPage, retryStopPage);
                    }
                }
                // The returned value is the final y, which is the top of the page after the last
                // one laid out or, when a flagged element stopped the pass, the interrupted page's
                // top plus that element's height.
                return y;
            }
        }

        /// <summary>
        /// Scans the layout's pages from first to last and returns the first whose index list has
        /// one more entry than the layout's column count, or -1 when none does. Example: with 4
        /// columns, a page whose list holds 5 entries is returned.
        /// </summary>
        private int FindPageWithAllColumns(___________xxxxx_x_x_xxx columnLayout) {
            for (int page = columnLayout.___x___xxx__x___x_xxxx; page <= columnLayout.___xx__x_x_x_xxxxx_xxxx; page++) {
                if (____xxx_xx_____x_x_x_x__.___x_xxxxxx__x_x_xxx__(____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(page), false).Count() - 1 == columnLayout._______x____x_xxxx_xxx_) {
                    return page;
                }
            }
            return -1;
        }
    }
}
