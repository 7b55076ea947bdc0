/*
 * Handles links for an editor widget: editing an existing link through a link dialog, turning a
 * text selection into a link to a chosen thought, and mapping text positions to screen points for
 * placing popups. A link is resolved to a thought id. When several thoughts share that thought's
 * search name, a popup list lets the user choose, and the chosen id flows back through a callback.
 * _x____xxx_x_x___xxx____x converts a text position into screen coordinates across stacked pages,
 * and the dialog and popups in this code are placed with it.
 */
using Ixlerio._x_xx__xxxx_x__x__x___;
using Ixlerio._xx__xx___x___xx__x_xx_x;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using SearchResult = WelreLio._xx__xx__x_x_x___x__xxx_._x_xx_xx_x_xxx__xx_xx_x_;
using Thought = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_;

namespace WelreLio._x_x_x_________xx_____x
{
    public partial class _xx__x_x_x__xx__xxx___xx : Xwt.VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Opens the link dialog for the link at position, prefilled from that link, and rewrites
        /// the link according to what the user picks when the dialog raises its event; nothing
        /// opens if there is no URL at that position.
        /// </summary>
        internal void _x__xx_x_x_x___xxx_xx__x(_x______x_xx____x_x_x_xx position)
        {
            // Only name, url and the link's start are used; the start anchors the dialog just
            // below the link.
            _xxxx__xxx__xxxx_xx___xx._x___xxx_x_x_x_x_xxx_x_x(position, out string name, out string url,
                out _x______x_xx____x_x_x_xx linkStart, out _, out bool _);
            if (url == null)
            {
                return;
            }
            string title = "";
            Guid brainId = default, thoughtId = default;
            // URLs with this prefix point at a thought; their ids are parsed so the dialog can
            // search by the thought's name instead of by the raw URL.
            if (url.StartsWith(_x_xx__xxx__x__x___x__._x_xx__xx_xxxxx_xx____x_,
                    StringComparison.OrdinalIgnoreCase))
            {
                _x_xx__xxx__x__x___x__.___x___x_xx_xxx_xx__xx_x(url, ref brainId, ref thoughtId);
                // A name is only looked up when the URL names no brain (Guid.Empty) or the
                // currently open brain; links into any other brain keep the URL as search text.
                if (brainId == Guid.Empty
                    || brainId == ((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_).______xx_x_x_x_xxxx__x)
                {
                    __xxx_x___x______x_x_xx_ lookup =
                        ((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xxx_x_____x_x__x_x____x(thoughtId);
                    // title stays "" when this check fails, which sends the raw URL to the search
                    // box below.
                    if (((__xx_x_xx__x_xxx_x_x____<__xxx_x___x______x_x_xx_>)lookup).__xx_x__x____xx__x_x__xx())
                    {
                        title = lookup.Thought._______xx______xx_______;
                    }
                }
            }

            var linkDialog = new _x_xx__x_xx__x_x_x__x__x(
                __x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x, true,
                true, true);

            // Placed under the link, since above is false.
            linkDialog
                ._xxxx_x__xx___xx_____x_x
                (_x____xxx_x_x___xxx____x(linkStart,
                    false));
            if (title != "")
            {
                linkDialog
                        .__xxx_xx_xx________xx_x
                        .SearchText =
                    title;
            }
            else
            {
                linkDialog
                        .__xxx_xx_xx________xx_x
                        .SearchText =
                    url;
            }

            linkDialog.__xxx_xx_xx________xx_x
                ._xxx___x_x_x_x_xx__x_x_x();
            // The handler tries the outcomes in order: exactly one selected thought, then a value
            // for a new thought, then a typed string. The first that applies rewrites the URL at
            // the same position and keeps the link's name.
            linkDialog.____xx___x_xx_xx___xxx_ += delegate (object sender, EventArgs args)
            {
                // With zero or several selected items this branch is skipped, so a multi-selection
                // falls through to the other cases.
                if (linkDialog._x__x__x_xx___x__xxx_x_.Count == 1)
                {
                    Thought chosen = ((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)
                        ._xxx_x_____x_x__x_x____x(linkDialog._x__x__x_xx___x__xxx_x_[0]._xx_x__x_x_xxx__x_xx__xx).Thought;
                    string chosenUrl = __xxx_xxx____x_xx__xxx__(chosen);
                    _xxxx__xxx__xxxx_xx___xx._xx__xx__x_xx___xxx_xxxx(position, name, chosenUrl);
                    return;
                }
                if (linkDialog.___x__xxx__xx___x_xx != null)
                {
                    // Creates a thought under the active thought with the Child relation from the
                    // dialog's value, and links to the first thought returned; if none is returned
                    // the link is left as it was.
                    ____xx_x__xx___xx_xxxxx created = ((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xx__xx____x_xx_xx__x_xx(
                        ((___x_xx_x__xxx__x__x___)((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._x____xxxx_xxx___).Id,
                        ___x_xxxxx_xx_xx____xxx_.__xxx___xxx_x_x_x_xxx_.__xxx_xx_x___xxxx_xx___(),
                        linkDialog.___x__xxx__xx___x_xx,
                        _xx__x__x__x_xxx___xxxx_.Child,
                        null,
                        __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx____xx_xx___xx_x_,
                        false,
                        __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x____x_xx_x__x_xx_xx_x);
                    if (created.Thoughts.Count > 0)
                    {
                        string createdUrl = __xxx_xxx____x_xx__xxx__(created.Thoughts[0]);
                        _xxxx__xxx__xxxx_xx___xx._xx__xx__x_xx___xxx_xxxx(position, name, createdUrl);
                        return;
                    }
                }
                else
                {
                    // A non-empty string here replaces the URL directly, without any lookup.
                    if (!string.IsNullOrEmpty(linkDialog._xxxxxxxx_x_x_x_x_xx_))
                    {
                        _xxxx__xxx__xxxx_xx___xx._xx__xx__x_xx___xxx_xxxx(position, name, linkDialog._xxxxxxxx_x_x_x_x_xx_);
                        return;
                    }
                    // When both strings are empty the URL is set to null; when only this second
                    // one is non-empty, the link is not changed.
                    if (string.IsNullOrEmpty(linkDialog.__xx___xxxx___x__x_))
                    {
                        _xxxx__xxx__xxxx_xx___xx._xx__xx__x_xx___xxx_xxxx(position, name, null);
                    }
                }
            };
            // Nothing is changed before the event fires; the handler still uses the position, name
            // and dialog captured here.
            linkDialog.Show();
        }

        /// <summary>
        /// Converts a text position to a screen point at the top or bottom edge of its text
        /// rectangle. While y lies below the widget's screen bottom, one widget height is
        /// subtracted and the page index grows, and that page's rectangle supplies the x offset.
        /// Example: with bounds Top 100, Height 500 (Bottom 600) and y 1250, the loop gives 750
        /// then 250, so pageIndex is 2 and pageRects needs at least three entries.
        /// </summary>
        private Xwt.Point _x____xxx_x_x___xxx____x(_x______x_xx____x_x_x_xx position, bool above)
        {
            SKRect textRect = _xxxx__xxx__xxxx_xx___xx.__x_xxxx_x_xxx_xxx___x(position);
            Xwt.Rectangle screenBounds = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.GetWidgetScreenBounds(_xx_x_xx_xx___xxxx_xx__x);
            // The subtracted field is applied before the page loop, so it also shifts which page a
            // position falls on.
            double y = (above ? textRect.Top : textRect.Bottom) +
                       screenBounds.Top -
                       _xx___xxx__xx__x__x____x.____x__x_x_xxxx_x_xxx___;
            List<SKRect> pageRects = _xxxx__xxx__xxxx_xx___xx._xxx___x_xxx_xxx_x__x___();
            int pageIndex = 0;
            while (y > screenBounds.Bottom)
            {
                y -= screenBounds.Height;
                pageIndex++;
            }

            return new Xwt.Point(textRect.Left + screenBounds.Left + pageRects[pageIndex].Left,
                y);
        }

        /// <summary>
        /// Resolves a link to a thought id and passes it to onThoughtChosen, either directly or
        /// after the user picks from a popup. The link comes from the stored field when set,
        /// otherwise from the editor at another stored position. The cast to Guid throws if the
        /// link carries no id, and if the thought is not found the callback is never called.
        /// </summary>
        internal void ___x___xxx_xxx_x_x_x___x(Action<Guid> onThoughtChosen)
        {
            Guid thoughtId;
            _x______x_xx____x_x_x_xx linkStart;
            if (_xx_____xx__x__xx_xxx_x == null)
            {
                _xx_xxxxx___x_xx_xxxx_x link = _xxxx__xxx__xxxx_xx___xx.__x____xxx__x_x_x____(_xx___x_x____x__xx__x_);
                thoughtId = (Guid)link.__x___x_xxxxx___x_x__;
                linkStart = link._____xx__xx_xxxx__x_x___;
            }
            else
            {
                thoughtId = (Guid)_xx_____xx__x__xx_xxx_x.__x___x_xxxxx___x_x__;
                linkStart = _xx_____xx__x__xx_xxx_x._____xx__xx_xxxx__x_x___;
            }

            Thought thought = ((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xxx_x_____x_x__x_x____x(thoughtId).Thought;
            // Lower bound for the popup width; the upper bound is the current screen's width.
            int minWidth = 250;
            if (thought != null)
            {
                // .Result blocks the calling thread until the name search, limited to 100 results,
                // completes.
                List<SearchResult> searchResults = _x_xx_x__xxx__xx__x__x_.______x_x_x_x__x_xxx_x__(
                    thought._______xx______xx_______, 100, _xxxxxxx__xxx_xxxx_xx__x.Name, null, null).Result;
                // Only exact matches count as same-name thoughts, since == on strings compares
                // ordinally and case-sensitively.
                List<SearchResult> sameName = searchResults.Where(result =>
                    result.__x_xx__xx__x___xxxx__x.NameForSearch == thought._______xx______xx_______).ToList();
                // With one match the name is unambiguous, so the original id goes straight to the
                // callback.
                if (sameName.Count > 1)
                {
                    Xwt.Rectangle bounds = default;
                    bounds.Location = _x____xxx_x_x___xxx____x(linkStart, false);
                    // Yields the greatest length among the matches' strings. Width example:
                    // longest 180 keeps 250; longest 400 on a 1920-wide screen gives 400; longest
                    // 3000 there gives 1920.
                    int longest = sameName.Find(result =>
                        result.__xxxx_xx__x____x______.Length ==
                        sameName.Max(other =>
                            other.__xxxx_xx__x____x______.Length)).
                        __xxxx_xx__x____x______.Length;
                    bounds.Width = minWidth;
                    if (longest > minWidth)
                    {
                        bounds.Width = longest <= __x_xx__xxxx_x___xxxx__.Current.Width
                            ? longest
                            : __x_xx__xxxx_x___xxxx__.Current.Width;
                    }

                    // Kept in a field so the Disposed handler can clear it once the popup goes
                    // away.
                    _x_x__x____xxxxxxx_xx_x = new __xxx___x__x_x_xx____(this, this, false, bounds, ParentWindow, _x_xx_x__xxx__xx__x__x_,
                        null, true);
                    _x_x__x____xxxxxxx_xx_x._x_____xxx_xx___xx_xxxxx(__x_xx__xxxx_x___xxxx__.Current.Screen);
                    var items = new List<_x___xxx_xxx_xx__>();
                    items.AddRange(
                        __x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x.SearchBox.___x_x_xxxxxx_x_xx_xxx(sameName, false));
                    _x_x__x____xxxxxxx_xx_x._xx__xx___x_xx__xx__x__x(items);
                    _x_x__x____xxxxxxx_xx_x._x___x___x__xx__x____xx_ +=
                        delegate (object sender, __x__x_x_x_xxxx__x__xxx_ args)
                        {
                            // The chosen item is recorded before it is checked, so it is stored
                            // even when it does not lead to the callback.
                            __x_x__x__xxxx__xxx = args.__xxxx__xx__x____xxx_x;
                            // Only a Thought payload with a positive count triggers the callback;
                            // other choices neither call it nor dispose the popup here.
                            if (args.__xxxx__xx__x____xxx_x.______xx____xxxxxx_x___x is Thought selected &&
                                args._xx__xxxxx__xx_xx___xx__ > 0)
                            {
                                Guid id = ((___x_xx_x__xxx__x__x___)selected).Id;
                                onThoughtChosen(id);
                                _x_x__x____xxxxxxx_xx_x.Dispose();
                            }
                        };
                    // Resets the field whenever the popup is disposed; returning right after means
                    // the callback is deferred to the popup's handler.
                    _x_x__x____xxxxxxx_xx_x.Disposed += delegate (object sender, EventArgs args) { _x_x__x____xxxxxxx_xx_x = null; };
                    return;
                }

                onThoughtChosen(thoughtId);
            }
        }

        /// <summary>
        /// Finds the screen point just above the link to thoughtId within a range, for placing a
        /// popup; returns null when either flag is off or the id's text is not in that range.
        /// </summary>
        internal Xwt.Point? ___xxx_x___xxxxxx__xx__(Guid thoughtId)
        {
            if (!__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____xxx___xxxx__x__x__ ||
                !_xx_xx______x______x_x_x.___xx_xx_x__xxx____xxxxx)
            {
                return null;
            }

            __xxxx_x__xx_xx_x_____x_.___x_xx_xx___x___xxxxx__(_x__xxx____xxxx_______x_, false,
                out _x______x_xx____x_x_x_xx rangeStart, out _x______x_xx____x_x_x_xx rangeEnd);
            _x______x_xx____x_x_x_xx found =
                __xxxx_x__xx_xx_x_____x_._x_xx_x_______xx__xxxxxx(thoughtId.ToString(), rangeStart, rangeEnd);
            // A match equal to this value means the id text was not found.
            if (found == _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x)
            {
                return null;
            }

            // Searches backward from the match's offset within the same block, so the point sits
            // at the start of the surrounding link text instead of at the id.
            int linkIndex = __xxxx_x__xx_xx_x_____x_.___xx_x__xx_xx_xxxx_x_xx(found.__x_xxx__x____xxx_x_xxx)
                .LastIndexOf(_xx_xx___xx__xxxx_x_x__("0S\"Ý¯", "\\\u0018?·õ"), found._x__x__xxx__x__xx__xx_x_);
            // When the backward search fails, a message with the thought id is logged and the id's
            // own position is used.
            if (linkIndex == -1)
            {
                _x_x_x___x_xx____xx___x.__xxx_x_xx__xxxxxx_(
                    _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                        string.Concat(
                            _xx_xx___xx__xxxx_x_x__(
                                "\u0008=,\u000C\u0003N\u001B\u0013÷ªò÷òÖÁÑÏ§é¶¾°\u0081\u0085\u009D\u009D\"zdvlQ\u000C_U\");?2\nK\u001D\u001F\u00A0æúáýÀÂÜÝÑ²í",
                                ""),
                            $"{thoughtId}"),
                        Array.Empty<object>()),
                    2357);
            }
            else
            {
                found = new _x______x_xx____x_x_x_xx(found.__x_xxx__x____xxx_x_xxx, linkIndex);
            }

            // above is true here, so the point is taken at the top of the text rectangle.
            return _x____xxx_x_x___xxx____x(found, true);
        }

        /// <summary>
        /// Turns the current selection into a link to a thought chosen through
        /// ___x___xxx_xxx_x_x_x___x. With no selection, a stored item of kind Link is handled
        /// instead.
        /// </summary>
        internal void _x__xxxxx__xx__xx_x_x__x()
        {
            _xx_xxxxx___x_xx_xxxx_x selection =
                _xxxx__xxx__xxxx_xx___xx.__x____xxx__x_x_x____(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x);
            if (selection == null)
            {
                if (_____xx_xxxxxxxx__xxxxx_ != null &&
                    _____xx_xxxxxxxx__xxxxx_.___xxxxx_x__x_____x == ___xxx___x_xxx_x_x_xxxx.___xx_xx_x_x____xx_x_xxx.Link)
                {
                    __xx___x_________x____x(_____xx_xxxxxxxx__xxxxx_);
                }
                return;
            }

            // A selection that fails this check on its start and end gets a message box and no
            // link.
            if (!_xxxx__xxx__xxxx_xx___xx._x______x__x_x__x__x____(selection._____xx__xx_xxxx__x_x___, selection._xx_x_x__xxx_xx__x__x_x_))
            {
                string message = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                    _xx_xx___xx__xxxx_x_x__("c[O':\u001537\u0011\u0003\u0001TÈæù÷ñÍÏáÜ¬¢\u00AD¡µ\u008C\u0084·\u0097rKg{w", ""), 0, false);
                string caption = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                    _xx_xx___xx__xxxx_x_x__("", "\u0004ì?Óé!é"), 1, false);
                __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(message, caption);
                return;
            }

            // The callback may run later, after a popup choice, and still uses the selection range
            // captured now.
            ___x___xxx_xxx_x_x_x___x(chosenId =>
            {
                // Read inside the callback, so the text reflects the editor's content when the
                // thought is chosen.
                string selectedText = __xxxx_x__xx_xx_x_____x_._xxxx__x_xx_x_xxx___(
                    selection._____xx__xx_xxxx__x_x___,
                    selection._xx_x_x__xxx_xx__x__x_x_, false);
                Thought thought = ((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xxx_x_____x_x__x_x____x(chosenId).Thought;
                string thoughtUrl = __xxx_xxx____x_xx__xxx__(thought);
                // Replaces the selected range with the selected text and the thought's URL,
                // wrapped in fixed strings returned by _xx_xx___xx__xxxx_x_x__.
                _xxxx__xxx__xxxx_xx___xx._x_x_xxxxxxx_x__x_x_xxxx(
                    _xx_xx___xx__xxxx_x_x__("\u00A0", "\u0094@0öÝ°\u0094t1Î\t")
                    +
                    selectedText + _xx_xx___xx__xxxx_x_x__("û\u0085", "]òöÅ") + thoughtUrl +
                    _xx_xx___xx__xxxx_x_x__("\u001F", "S\u0081cý¥Ë"),
                    selection._____xx__xx_xxxx__x_x___, selection._xx_x_x__xxx_xx__x__x_x_, out _, false);
            });
        }
    }
}
