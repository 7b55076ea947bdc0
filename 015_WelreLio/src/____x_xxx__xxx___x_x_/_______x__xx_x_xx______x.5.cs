/*
 * Places and runs the popups that link text in this notes editor to thoughts. GetPosition turns a
 * text position into a screen point, and both popups and GetAttachmentPosition use it for
 * placement. performWhenAttachmentIsRetrieved finds the thought behind the attachment being
 * edited. When several search hits share that thought's name, it lets the user pick one, then
 * passes the chosen id to a callback; attachmentViewExecuteFocusForAttachment uses that callback
 * to rewrite the attachment text. ShowAttachmentLinkPopover prepares the selection, opens a search
 * popover, and links, creates or inserts according to what the popover reports, handing back the
 * caret state captured before it changed the selection when it closes. The chooser popup is kept
 * in a field that is assigned when it opens and set back to null by its Disposed handler.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using Ixlerio;
using Ixlerio._xx__xxxx_xxxxx_xxx_____;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using System.Collections.Generic;
using System.Linq;
using System;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___.__xxx____xx_x_____xx___;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public partial class _______x__xx_x_xx______x : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Maps a text position to a screen point: the line's top is used when above is true,
        /// otherwise its bottom.
        /// </summary>
        private Point GetPosition(____xxx_xx__x_x__xxx____ wrapper, bool above)
        {
            var rect = _x___x____xxx__x_x__x.__x_xx_x__x__x_xxx___xxx(wrapper);
            var viewRect = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x__xx__xx_xxxx___xx_xxx(_x______xx__xx_x_x___x_);
            // The view's top is added to make the value screen-relative, and a fixed offset is
            // subtracted.
            var top = (above ? rect.Top : rect.Bottom) + viewRect.Top - _x__xx__xx__x___x_x_xx_x._x_xx___x___x_xx_x_____;
            var actShuffled = _x___x____xxx__x_x__x._x__xxx_xx_____x__xxx__x();
            var actIndex = 0;
            // Positions past the visible area are wrapped back by whole view heights, and each
            // wrap moves to the next entry of the list. Example: view top 0 and height 500, top
            // 1200 becomes 700 and then 200, so actIndex is 2.
            while (top > viewRect.Bottom)
            {
                top -= viewRect.Height;
                actIndex++;
            }

            // The horizontal offset of the entry picked by the wrap count is added to the line's
            // left edge and the view's left edge.
            return new Point(rect.Left + viewRect.Left + actShuffled[actIndex].Left, top);
        }

        /// <summary>
        /// Resolves the attachment's thought id and calls action with it, either at once or after
        /// the user picks from a chooser popup.
        /// </summary>
        internal void performWhenAttachmentIsRetrieved(Action<Guid> action)
        {
            Guid attachedId;
            ____xxx_xx__x_x__xxx____ posUpdate;
            // With no stored attachment, the attachment at a stored position is looked up instead.
            if (_x__xxxx_x_x_xx_xx____x == null)
            {
                var wrapper = _x___x____xxx__x_x__x.___x_x__x__x_x__xxxx__xx(__xx__xxx__xx__x_xx___x_);
                attachedId = wrapper._x____xxxxxx_x_x___x_x__;
                posUpdate = wrapper._x__xxx__x__x_xxxx_____x;
            }
            else
            {
                attachedId = _x__xxxx_x_x_xx_xx____x._x____xxxxxx_x_x___x_x__;
                posUpdate = _x__xxxx_x_x_xx_xx____x._x__xxx__x__x_xxxx_____x;
            }

            // If the cache has no thought for this id, nothing further happens and action is never
            // called.
            var currentThought = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx_xxxx_xx__x__x_xx_xx_(attachedId).Thought;
            const int minWidth = 250;
            if (currentThought != null)
            {
                // Waits synchronously on the search result, which is capped at 100 hits of the
                // Link kind.
                var objs = _xx__xx_x_x_____x__xx_x.__x____x__x_xx__xxx_x_xx(currentThought.___x__xx____xxxxx_xxxx, 100,
                    WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xx_x_x_x__xx_xxx___.Link, null, null).Result;
                // Only hits whose search name exactly equals the thought's name count as ambiguous
                // candidates.
                var actThoughts = objs.Where(found => found.___xx__x_____xxx_x__xxx.NameForSearch == currentThought.___x__xx____xxxxx_xxxx).ToList();
                // More than one exact match needs a choice from the user; zero or one falls
                // through to the direct call below.
                if (actThoughts.Count > 1)
                {
                    Rectangle rect;
                    rect = new Rectangle();
                    // The chooser opens below the attachment's line.
                    rect.Location = GetPosition(posUpdate, false);

                    {
                        // Width is the longest candidate string length, at least 250 and at most
                        // the screen width. Example: 180 gives 250, 400 gives 400, and 3000 on a
                        // 1920-wide screen gives 1920.
                        int maxWidth = actThoughts.Max(found => found._xxx__xxx_____x_x_x__xx.Length);
                        rect.Width = minWidth;
                        if (maxWidth > minWidth)
                        {
                            rect.Width = maxWidth <= ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_.Width ? maxWidth : ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_.Width;
                        }
                    }

                    // Kept in a field so other code can reach the open chooser until it is
                    // disposed.
                    __x_xx_x_xx__xx_x__x = new _____x_xx_xxx__xx__x_(this, this, false, rect, ParentWindow, _xx__xx_x_x_____x__xx_x, null, true);
                    __x_xx_x_xx__xx_x__x.__x__xx_______x_x__x__xx(___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_.Screen);
                    var tippedActions = new List<__xx__x__x_x____xxxxxx_>();
                    tippedActions.AddRange(___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__.__x_x__xx___x_x__x_x___._x__x___xx_____xx_x__xx(actThoughts, false));
                    __x_xx_x_xx__xx_x__x._xx__x___x_x__x___x_xxx(tippedActions);
                    // Each selection is stored. action runs only when the selected payload is of
                    // the expected type and the count is positive, and the chooser is then
                    // disposed.
                    __x_xx_x_xx__xx_x__x.__x_xxx__x_xx__x_xx_x_xx += (sender, args) =>
                    {
                        _x___x_xx___xx__xx___xx = args.___x___xxx_x____x_x_x_;
                        if (args.___x___xxx_x____x_x_x_.___x_xxx_x_x_x__x_x__x_x is WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx && args._x__xx__x__xx__xxx_x___ > 0)
                        {
                            var id = ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx)args.___x___xxx_x____x_x_x_.___x_xxx_x_x_x__x_x__x_x).Id;
                            action(id);
                            __x_xx_x_xx__xx_x__x.Dispose();
                        }
                    };

                    // Clearing the field on dispose means it is null whenever no chooser is open.
                    __x_xx_x_xx__xx_x__x.Disposed += (sender, args) =>
                    {
                        __x_xx_x_xx__xx_x__x = null;
                    };

                    // Returning here stops action from also being called with the original id.
                    return;
                }

                action(attachedId);
            }
        }

        /// <summary>
        /// Returns the screen point above the attachment with id myId, or null when it cannot be
        /// located.
        /// </summary>
        internal Point? GetAttachmentPosition(Guid myId)
        {
            // Both flags must be set before any lookup is attempted.
            if (!___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxx__xx_x_x___x_x_x_xx || !_____x__x_x___xxxxxxxx._x_____xxx____xxx_xxxxx_)
            {
                return null;
            }

            ____xxx_xx__x_x__xxx____ p1, p2;
            // The id is searched only within the block range around a stored position.
            ___x_xxxxxx_x__x_x_x__x_.GetBlockRange(_____x_xxxx___xxx___xx__, false, out p1, out p2);
            var posUpdate = ___x_xxxxxx_x__x_x_x__x_.__x_x__xx______x_x__x__x(myId.ToString(), p1, p2);
            if (posUpdate == ____xxx_xx__x_x__xxx____.None)
            {
                return null;
            }

            var actLines = ___x_xxxxxx_x__x_x_x__x_.GetLineText(posUpdate.Line);
            // Searches backward from the id's column for the marker text, so the nearest marker
            // before the id on that line is found.
            var charIndex = actLines.LastIndexOf(______xx_x__x_xx_xxx__x("¸Ëª¥(", "~\u009CéÞM\u008D+RRdä"), posUpdate.Column);
            if (charIndex == -1)
            {
                // When there is no marker, a message with the id is logged and the id's own
                // position is used.
                _x_xxx_x_xx_xxxx_x_x__x.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                    ______xx_x__x_xx_xxx__x("\u0097´\u0097\u0085\u0094×\u0090iy4xMD@[[1)s<\u0008\u0006\u000B\u001F\u0013ã«áíÁÕÚ\u0095Ð¬©°¬¶\u0089\u0083Ô\u0094e*plkGN\\V''$w", "Kõ\n\u0089\u001E×!\n«³H÷4") + myId, Array.Empty<object>()), 2357);
            }
            else
            {
                posUpdate = new ____xxx_xx__x_x__xxx____(posUpdate.Line, charIndex);
            }

            // Places the popup above the line rather than below it.
            return GetPosition(posUpdate, true);
        }

        /// <summary>
        /// Rewrites the attachment text at the caret using a thought id resolved through
        /// performWhenAttachmentIsRetrieved.
        /// </summary>
        internal void attachmentViewExecuteFocusForAttachment()
        {
            // With no attachment at the caret, a pending item of kind AttachmentViewNeedingFocus
            // is handled instead, if one exists.
            var currentInfoBlock = _x___x____xxx__x_x__x.___x_x__x__x_x__xxxx__xx(_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx);
            if (currentInfoBlock == null)
            {
                if (____xx_xx_x____x__x_ != null && ____xx_xx_x____x__x_._x__x_xxxx_xxxxx__x_x_x == _x_x___xx_xx_____xxxx_.AttachmentViewNeedingFocus)
                {
                    ___xx_xx_x_x______x_x__x(____xx_xx_x____x__x_);
                }

                return;
            }

            // When the attachment's range fails the check, a localized message is shown and
            // nothing is changed.
            if (!_x___x____xxx__x_x__x._x_x___xxx_x_x__xxx_xx_(currentInfoBlock._x__xxx__x__x_xxxx_____x, currentInfoBlock.___xx_x_xx_xxx_xx_x__))
            {
                var actTitle = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("\u009A´\u0096\u008C\u0083²\u009Aoy{i\u000C`^A_)%7\t\u0004\u0004\n\u0015\tíäüßÏÕâÜÒ¨", "övL\u001B\u0099ê\u00805\u00960tóGqæ"), 0, false);
                var actText = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("¤\u009E\u008CetKquWEC\u0016v(;57\u000B\r#\u0012\u0012àïçóÎÆéÙÏ\u0088¢¼²", "R^ OÅi:\u001BÍÚö¤½"), 1, false);
                ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(actTitle, actText);
                return;
            }

            // The callback may run only later, when the user picks in the chooser, and it then
            // uses the range captured here.
            performWhenAttachmentIsRetrieved(actId =>
            {
                var linkViewName = ___x_xxxxxx_x__x_x_x__x_.GetText(currentInfoBlock._x__xxx__x__x_xxxx_____x, currentInfoBlock.___xx_x_xx_xxx_xx_x__, false);
                var actType = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx_xxxx_xx__x__x_xx_xx_(actId).Thought;
                var actTypeString = _x___x_x_x___x____x_xx_(actType);
                // Replaces the attachment's range with its current link text combined with the
                // thought's string form.
                _x___x____xxx__x_x__x._x_xxx____x_x_xx_xxxxx_x(______xx_x__x_xx_xxx__x("c", "") + linkViewName + ______xx_x__x_xx_xxx__x("³Ý", "") + actTypeString + ______xx_x__x_xx_xxx__x("\u0012", ""),
                    currentInfoBlock._x__xxx__x__x_xxxx_____x, currentInfoBlock.___xx_x_xx_xxx_xx_x__, out _, false);
            });
        }

        /// <summary>
        /// Opens the link popover at the caret, or handles an existing link there directly.
        /// </summary>
        internal void ShowAttachmentLinkPopover()
        {
            // Only acts when the caret's line belongs to the expected block.
            if (___x_xxxxxx_x__x_x_x__x_.GetLineBlock(_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line) != __xx_x____xx_x_x_xx__xxx)
            {
                return;
            }

            string attachedId, type;
            _x___x____xxx__x_x__x.___x__xxx__xx__x_xxxxx(_x___x____xxx__x_x__x.____x_x______xxx____x_xx,
                out type, out attachedId, out _, out _, out _);
            // A line that already carries an attached id is handled directly, without a popover.
            if (attachedId != null)
            {
                _xx_x_xx____xx_xx_xxx(_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx);
                return;
            }

            _x__xx___x__x_x___xxx_xx attachment = null;
            var f = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.____x_xxx_xx___xxx_xxxx_;

            // The non-short-circuit & evaluates both operands. An attachment at the caret is
            // selected only when nothing is selected and the setting f is on.
            if (!_x___x____xxx__x_x__x.____x_x______xxx____x_xx.HasSelection & f)
            {
                attachment = _x___x____xxx__x_x__x.___x_x__x__x_x__xxxx__xx(_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx);
                if (attachment != null)
                {
                    // An attachment whose thought is missing from the cache is dropped, so the
                    // popover falls back to the text search.
                    if (((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx_xxxx_xx__x__x_xx_xx_(attachment._x____xxxxxx_x_x___x_x__).Thought == null)
                    {
                        attachment = null;
                    }
                    else
                    {
                        _x___x____xxx__x_x__x._x___xxx______xx_x_xx__x(attachment._x__xxx__x__x_xxxx_____x, attachment.___xx_x_xx_xxx_xx_x__, false);
                    }
                }
            }

            var falvor = "";
            var tipe = "";
            // Captured before the selection is changed below, and handed back when the popover
            // closes.
            var newViewMode = _x___x____xxx__x_x__x.____x_x______xxx____x_xx;
            // Read after a possible attachment selection, so a selected attachment counts as a
            // selection.
            var onNameSearch = _x___x____xxx__x_x__x.____x_x______xxx____x_xx.HasSelection;
            if (!onNameSearch & f)
            {
                _x___x____xxx__x_x__x._x__xxx_xxxx_xx__x__x_xx(true, true);
            }

            _x___x____xxx__x_x__x.___x____xx____xxx_xxx__();
            falvor = _x___x____xxx__x_x__x._x_xxx_xx__xxx_xx___xx._x__xx_xxx__x_x___xx_xxx(_x___x____xxx__x_x__x.____x_x______xxx____x_xx, false);
            tipe = ___x_xxxxxx_x__x_x_x__x_.GetText(_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, _x___x____xxx__x_x__x.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_, false);
            // When the range fails the check, a message is shown and no popover opens.
            if (!_x___x____xxx__x_x__x._x_x___xxx_x_x__xxx_xx_(_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, _x___x____xxx__x_x__x.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_))
            {
                var actTitle = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("ÝõÕÍÜóÙ\u00AD¿½«Î®\u0080\u0083\u009DhbvJEKKVH*%?\u001E0\u0014!\u001D\u0015é", "\u0017M\u0018\u007F\u000B!P"), 0, false);
                var actText = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("¤ÚÒ\u0097", "S[[cemHDo\u001C\u001C\u0018\u0019"), 1, false);
                ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(actTitle, actText);
                return;
            }

            {
                var popOver = new __xxx_x_x_xxx__xx___x___(___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__, true, true, true);
                popOver.________x_xx_____xx_xxx_(GetPosition(_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, false));
                // view is true when the text in the range already contains a link.
                bool view = MarkdownLineParser.ContainsLink(tipe);
                // Prefilled with the attachment's thought name, falling back to the selected text
                // only when that text is not a link.
                if (attachment != null)
                {
                    var attachmentThought = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx_xxxx_xx__x__x_xx_xx_(attachment._x____xxxxxx_x_x___x_x__).Thought;
                    popOver.____xx__x_____xxxx_xxx__._xxxx_xx__xx_xx______xxx = attachmentThought.___x__xx____xxxxx_xxxx;
                    popOver.____xx__x_____xxxx_xxx__._x___xx____x_____x__x_xx();
                }
                else if (falvor != "" && !view)
                {
                    popOver.____xx__x_____xxxx_xxx__._xxxx_xx__xx_xx______xxx = falvor;
                    if (onNameSearch)
                    {
                        popOver.____xx__x_____xxxx_xxx__._x___xx____x_____x__x_xx();
                    }
                    else
                    {
                        // Without an earlier selection, all of the prefilled text is selected.
                        popOver.____xx__x_____xxxx_xxx__.______xxx______x___xx_xx._______x_xx____x__xxxxxx(_xx_x_________xx__x_.SelectAll, false, true);
                    }
                }

                popOver.___x__x_x__xx_xx__xxxx_x += (sender, args) =>
                {
                    // x is true only when there was neither an initial selection nor an existing
                    // link.
                    var x = !onNameSearch && !view;
                    // Exactly one listed item is used directly as the chosen thought.
                    if (popOver.__x___xx___xx_xx__xx__x.Count == 1)
                    {
                        var actThoughts = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx_xxxx_xx__x__x_xx_xx_(popOver.__x___xx___xx_xx__xx__x[0]._x__xxxx__x_x_____x_x).Thought;
                        _xxxx__xxx__xx_______xxx(actThoughts, x);
                        return;
                    }

                    if (popOver._xxxxx__x_x_xxx___xx_xx_ != null)
                    {
                        var cache = (WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x;
                        // Creates a thought linked as Child to the thought whose Id the cache
                        // holds; if nothing is created, nothing is linked.
                        var result = cache._xxxxxxxxx_xx__xx_xxx__x(cache.___xx_xxxxxxxx_xx__x__.Id, WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__xx_xx_____xxxxxx_x_x_x.__xx___xx_x_x_xxx____x_(), popOver._xxxxx__x_x_xxx___xx_xx_,
                                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Child, null, ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx____xx___xxxx___x, false, ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxx_______x_xx____xx___);
                        if (result.Thoughts.Count > 0)
                        {
                            _xxxx__xxx__xx_______xxx(result.Thoughts[0], x);
                            return;
                        }
                    }
                    else if (popOver._xxx_xx_xx___xxxx_xxx_x != null)
                    {
                        // With a selection, the range is replaced by the combined text; otherwise
                        // the popover's value is passed on as is.
                        if (_x___x____xxx__x_x__x.____x_x______xxx____x_xx.HasSelection)
                        {
                            _x___x____xxx__x_x__x._x_xx_x_x___x___xxxx_(______xx_x__x_xx_xxx__x("U", "))ðÊC") + tipe + ______xx_x__x_xx_xxx__x("i\u0013", "ÊÕÇËÚyC«d") + popOver._xxx_xx_xx___xxxx_xxx_x + ______xx_x__x_xx_xxx__x("g", ""), out _, false);
                            return;
                        }

                        _x___x____xxx__x_x__x._xx__xxx___x__(popOver._xxx_xx_xx___xxxx_xxx_x, false);
                    }
                };

                popOver._x_x____x________x__x_ += (sender, args) =>
                {
                    // Hands the caret state captured before the selection changed back to the
                    // editor.
                    _x___x____xxx__x_x__x._xx_x_xxxx__x___x_x__x(newViewMode, true);
                };

                popOver.Show();
            }
        }
    }
}
