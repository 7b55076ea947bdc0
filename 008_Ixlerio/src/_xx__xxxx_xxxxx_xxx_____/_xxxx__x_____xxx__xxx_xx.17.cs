/*
 * Handles the inline links and embedded objects of a line-based text model for one partial class.
 * It finds the link or embedded element at a position, reads and rewrites link text or targets,
 * decides whether a range may be wrapped as a new link, and refreshes embedded objects over a
 * range of lines. Links come from MarkdownLineParser callbacks over a line's text, and embedded
 * objects come from per-line groups returned by `__xx__x_xxxxx__x__xx__`. Edits go through
 * `___xxxx__xx__x____xx_x`, bracketed by a paired call before and after each edit. Geometry
 * queries are forwarded to `__x_xx_xx_x____x_xx____x`, and Dispose detaches the event handlers and
 * the callback registrations this class uses.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using WelreLio;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using Newtonsoft.Json;
using Ixlerio._xx__xxxx_xxxxx_xxx_____;
using Ixlerio._x___x_x__x_xx___xxx__xx.Appenders;
using Ixlerio._x__x___xx__xxx__xxxx___._____xxxx__xxx___x;
using Ixlerio._x__xx__xx__x_x___xx_x_x._xxx_x__x____xx_xx_;
using Ixlerio._x__xxxxx_x_xxxxx_x__x.SearchParsers;
using SkiaSharp;
using Ixlerio._xx__xxxx__xxxxx_x_x___;
using Newtonsoft.Json.Linq;
using WelreLioSkiaCommon;
using Ixlerio._x_x__x_xxxxxx_xxxxx_x_.______x_x_x___x_;
using Ixlerio._xxx_____x_x_x_x_xxx_._xxxx__x__x_xx__xxx;
using Ixlerio._x___xxxx___xxxxx_x__xxx;
using Ixlerio._x____x_x___xxx___x__xxx;
using Ixlerio._x__x__x__xxxxx_xxx__x___.__x_xx__x_x__xxx_____;
using Ixlerio._____x____x_x__xxx___x___.GPIxlerio.DB;
using Ixlerio._x__x_x__x_x____xxx__x___.Serializers;
using Ixlerio._x__x_x__x_x____xxx__x___.Serializers.Pictures;
using Ixlerio._xxx_x____x_x_x_x__xx.Design;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    public partial class _xxxx__x_____xxx__xxx_xx
    {
        /// <summary>
        /// Walks every line in the range returned by `_xx_xxx__x____xxxx_x` and asks each embedded
        /// object there to update itself from two fields. Lines whose groups reported a change are
        /// passed to `__xx_xxx__xxxx_x_xx_x_`. Dispose hands this method to
        /// `_x____x_x___xxx___x__xxx`, so it is used as a callback.
        /// </summary>
        private void __xx___x__x__x___x___x__()
        {
            // Nothing is done while the flag is off or the shared field is null, because each
            // object's update call below needs that field.
            if (!_xxx_____xxx_____x_xx__x)
                return;
            if (_____xx__x_x_xx__x__x___ == null)
                return;
            // Both bounds are inclusive: the loop visits lastLine as well.
            _xx_xxx__x____xxxx_x(out int firstLine, out int lastLine);
            for (int line = firstLine; line <= lastLine; line++)
            {
                if (!___x_xxx___xxx_x_x___x__.__xx_xxx____x_xx__xxxx_(line))
                    continue;
                var groups = __xx__x_xxxxx__x__xx__._x_xxx_xxx_xx_x_xxxxxxxx(line,
                         true);
                if (groups == null)
                    continue;
                foreach (var group in groups)
                {
                    // The change flag is kept per group, so a line can be passed on once for each
                    // group in it that changed.
                    var changed = false;
                    foreach (____x_x_xxx__xx_xxxx_x_ obj in group)
                    {
                        // Objects with this flag set are left out of the update.
                        if (obj.__x_xx__xxx____xxxxxxxx_)
                            continue;
                        // `|=` is used rather than `||` so that every object's update runs, even
                        // after an earlier one has already reported a change.
                        changed |= obj._____xx_xxxx_xxxxxxx_x(_____xx__x_x_xx__x__x___,
                                ___xx_xxx_xx_x_xx_x_x__x, false);
                    }
                    if (changed)
                        __xx_xxx__xxxx_x_xx_x_(line, false, 0);
                } // of foreach
            } // of for
        }

        /// <summary>
        /// Finds the element of an embedded object at the given position.
        /// </summary>
        internal _x__xx___x__x_x___xxx_xx ____x__x__xx_xx_xx__xx__(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _____xx__xxx__x_xxx____x)
        {
            // Null is returned when the flag is off, when the shared field is null, or when the
            // line has no groups.
            if (!_xxx_____xxx_____x_xx__x)
                return null;
            if (_____xx__x_x_xx__x__x___ == null)
                return null;

            var groups = __xx__x_xxxxx__x__xx__._x_xxx_xxx_xx_x_xxxxxxxx(_____xx__xxx__x_xxx____x.Line, true);
            if (groups == null)
                return null;
            foreach (var group in groups)
            {
                // Groups whose value here is zero or less are skipped.
                if (!(group.___xx_xxx_x_xx__xxxxxx_x > 0))
                    continue;
                // The test is made with the same position as both of its arguments. When it holds,
                // every object in the group is searched; otherwise only the group's first object
                // is asked.
                if (___x_xxx___xxx_x_x___x__.__x_x_____x______x_x_x_(_____xx__xxx__x_xxx____x,
                        _____xx__xxx__x_xxx____x))
                {
                    foreach (____x_x_xxx__xx_xxxx_x_ obj in group)
                    {
                        var element = obj
                                ._xxx_x_____xx_x_(_____xx__xxx__x_xxx____x);
                        if (element != null)
                            return element;
                    } // of foreach
                }
                else
                {
                    var element = group[0]._xxx_x_____xx_x_(_____xx__xxx__x_xxx____x);
                    if (element != null)
                        return element;
                }
            } // of foreach

            // Null is returned when no group yields a non-null element.
            return null;
        }

        /// <summary>
        /// Returns the first object, in group order, whose position is at or after the given
        /// position. The search covers the groups that `_xxx__xxx__xx_xxxx_x__xx` gives for the
        /// position's line, with a field and -1 as its other arguments. If no object qualifies, an
        /// exception is thrown whose message ends with the position.
        /// </summary>
        private ____x_x_xxx__xx_xxxx_x_ _xx__x_x_xx__x_x_xxxx(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ __x___xx_xx_x_____x_x_)
        {
            foreach (var group in _xxx__xxx__xx_xxxx_x__xx(__x___xx_xx_x_____x_x_.Line, ___xxx_xx__x__xxx__x____,
                    -1))
            {
                foreach (____x_x_xxx__xx_xxxx_x_ obj in group)
                {
                    if (obj.__x_x__xxxxxxxxx_xx_xx_ >= __x___xx_xx_x_____x_x_)
                        return obj;
                } // of foreach
            } // of foreach
            throw new Exception(_________xx_x_x__x__x__x("Éðö¸Ò\u008DÓÞ¶é±÷\u008A\u0080\u0094\u0087¶kgu7xJ^\u0013", "U\u0084ÜÓ\u0001") + __x___xx_xx_x_____x_x_);
        }

        /// <summary>
        /// Reports the link or embedded target under a position. It gives the text, the target, the
        /// start position, an end position derived from the start and a length, and whether the hit
        /// came from an embedded element. All outputs stay null and the flag stays false when
        /// nothing covers the position.
        /// </summary>
        public void __xxx__x__xx___xx(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _x_xx__x_x__xxxx_xxx____,
                out string _x_xx_x_xx___x_xx_x___x_, out string _____x_xx_xxx_xx_xxx_x_,
                out Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _xx_x_xx__x__x_x_xxxxx__,
                out Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _x_xxxx_xxxx__x_x____xx_,
                out bool __xxx_xx______x________x)
        {
            __xxx_xx______x________x = false;
            // A null position falls back to a static default, so callers may pass null.
            if (_x_xx__x_x__xxxx_xxx____ == null)
                _x_xx__x_x__xxxx_xxx____ = __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx;
            int column = _x_xx__x_x__xxxx_xxx____.Column;

            string text = null, target = null;
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ start = null;

            var length = 0;
            // Link columns here are measured on the text that ResolveLineText returns for the
            // line, not on its raw text.
            Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser._xxxx_xx_xx_xx___x__x_x_(___x_xxx___xxx_x_x___x__
                    .ResolveLineText(___x_xxx___xxx_x_x___x__.GetLineText(_x_xx__x_x__xxxx_xxx____.Line),
                            _x_xx__x_x__xxxx_xxx____.Line), link =>
            {
                // The range test is inclusive at both ends, so a column just past the link still
                // counts. For example, a link at column 4 with length 6 matches columns 4 through
                // 10. The callback never stops the scan, so when ranges overlap, the last matching
                // link wins.
                if (link.____xxxxx__x____xx__x_x <= column && link.____xxxxx__x____xx__x_x + link._x_xx__xxxx___x_xxx_x_x_ >= column)
                {
                    // Capture group 1 supplies the text and group 2 supplies the target.
                    text = link._xx_xxx_x_xxxxxxx_x___xx[1].__xxxx___xx_x_x_x_xx__xx;
                    target = link._xx_xxx_x_xxxxxxx_x___xx[2].__xxxx___xx_x_x_x_xx__xx;
                    start = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(
                            _x_xx__x_x__xxxx_xxx____.Line, link.____xxxxx__x____xx__x_x);
                    length = link._x_xx__xxxx___x_xxx_x_x_;
                }
                return;
            });
            // Embedded objects are searched only when no link covered the column.
            if (text == null && target == null)
            {
                var groups = __xx__x_xxxxx__x__xx__._x_xxx_xxx_xx_x_xxxxxxxx(_x_xx__x_x__xxxx_xxx____.Line,
                    true);
                if (groups != null)
                {
                    foreach (var group in groups)
                    {
                        foreach (____x_x_xxx__xx_xxxx_x_ obj in group)
                        {
                            foreach (var element in obj._____x_xxxxxxxx__x_xx_())
                            {
                                // The element's start and end positions must enclose the position,
                                // and the element's flag must be set.
                                if (element.__xx__x__x_x__x__xxx_xxx <= _x_xx__x_x__xxxx_xxx____ && element._______x__xxxxxxxx_x_x >= _x_xx__x_x__xxxx_xxx____ &&
                                    element._x____x___x_xx__x__x_x__)
                                {
                                    target = element.__xxx_x_xx____xxx_x_xx_x;
                                    // An embedded hit has no separate text, so any earlier value
                                    // is cleared.
                                    text = null;
                                    start = element.__xx__x__x_x__x__xxx_xxx;
                                    __xxx_xx______x________x = true;
                                    // For targets that begin with either prefix, the length counts
                                    // only what follows the first ':'. For example, a 10-character
                                    // target whose first ':' is at index 3 gives a length of 6.
                                    if (target.StartsWith(_________xx_x_x__x__x__x("BX(q", "\u009BÍ0\u009C[àã>FÇòAlo"))
                                            || target.StartsWith(_________xx_x_x__x__x__x("üùöÊÙÛ\u0081", ""))
                                    )
                                        length = target
                                                .Substring(target.IndexOf(':') + 1).Length;
                                    else
                                        length = target.Length;
                                }
                            } // of foreach
                        } // of foreach
                    } // of foreach
                } // of if
            } // of if

            _x_xx_x_xx___x_xx_x___x_ = text;
            _____x_xx_xxx_xx_xxx_x_ = target;
            _xx_x_xx__x__x_x_xxxxx__ = start;
            // The end position is built only when a start was found. It comes from the start and
            // the length through a static helper on the position type.
            _x_xxxx_xxxx__x_x____xx_ = start == null
                ? null
                : Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(start, length);
        }

        /// <summary>
        /// Replaces the text and target of the link at the given position, or the target of the embedded placeholder there.
        /// </summary>
        public void _x__x_xxxx__x_xxx_______(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _x___xx_x__x_x_____x___x, string __x_xx___x___x____x__xxx, string __x___xx__xxxx_____x__x_)
        {
            // The link is searched in the raw line text from GetLineText, and the last link whose
            // inclusive range covers the column is kept.
            int column = _x___xx_x__x_x_____x___x.Column;
            Ixlerio._x__xx__xx__x_x___xx_x_x.LineMarkupReplacerBase.LineMarkupMatch found = null;
            Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser._xxxx_xx_xx_xx___x__x_x_(___x_xxx___xxx_x_x___x__.GetLineText(_x___xx_x__x_x_____x___x.Line), link =>
            {
                if (link.____xxxxx__x____xx__x_x <= column &&
                        link.____xxxxx__x____xx__x_x + link._x_xx__xxxx___x_xxx_x_x_ >= column)
                    found = link;
                return;
            });
            bool replaced;
            if (found != null)
            {
                // When both the text and the target already match the new values, nothing is
                // changed and the method just returns at its end.
                if (found._xx_xxx_x_xxxxxxx_x___xx[1].__xxxx___xx_x_x_x_xx__xx != __x_xx___x___x____x__xxx ||
                        found._xx_xxx_x_xxxxxxx_x___xx[2].__xxxx___xx_x_x_x_xx__xx != __x___xx__xxxx_____x__x_)
                {
                    // This call pairs with the one after the edits, so the replacements are
                    // bracketed together.
                    _xx__xxx__x__x_x_xxxx_x_(_________xx_x_x__x__x__x("\"\u0012\u000EéíðÿíÁÁÝü°", "\u001A¬äÄâ;î"), false);
                    // A null new target turns the whole link span, from its start through start
                    // plus length, into the plain new text.
                    if (__x___xx__xxxx_____x__x_ == null)
                    {
                        ___xxxx__xx__x____xx_x(__x_xx___x___x____x__xxx,
                                new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(_x___xx_x__x_x_____x___x.Line,
                                        found.____xxxxx__x____xx__x_x),
                                new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(_x___xx_x__x_x_____x___x.Line,
                                        found.____xxxxx__x____xx__x_x + found._x_xx__xxxx___x_xxx_x_x_), out replaced, false);
                    }
                    else
                    {
                        // The target group is replaced before the text group. With the target
                        // lying after the text in the line, the text group's columns stay valid
                        // for the second replacement. Each group is replaced only if its value
                        // actually differs.
                        if (found._xx_xxx_x_xxxxxxx_x___xx[2].__xxxx___xx_x_x_x_xx__xx != __x___xx__xxxx_____x__x_)
                            ___xxxx__xx__x____xx_x(__x___xx__xxxx_____x__x_,
                                    new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(_x___xx_x__x_x_____x___x.Line,
                                            found._xx_xxx_x_xxxxxxx_x___xx[2].___x__x__xx_x_x__x__x_x_),
                                    new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(_x___xx_x__x_x_____x___x.Line,
                                            found._xx_xxx_x_xxxxxxx_x___xx[2].___x__x__xx_x_x__x__x_x_ + found._xx_xxx_x_xxxxxxx_x___xx[2]._xx_____xx_x_____x__xx_), out replaced, false);
                        if (found._xx_xxx_x_xxxxxxx_x___xx[1].__xxxx___xx_x_x_x_xx__xx != __x_xx___x___x____x__xxx)
                            ___xxxx__xx__x____xx_x(__x_xx___x___x____x__xxx,
                                    new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(_x___xx_x__x_x_____x___x.Line,
                                            found._xx_xxx_x_xxxxxxx_x___xx[1].___x__x__xx_x_x__x__x_x_),
                                    new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(_x___xx_x__x_x_____x___x.Line,
                                            found._xx_xxx_x_xxxxxxx_x___xx[1].___x__x__xx_x_x__x__x_x_ + found._xx_xxx_x_xxxxxxx_x___xx[1]._xx_____xx_x_____x__xx_), out replaced, false);
                    } // of else

                    _________x_x_xxx________(_________xx_x_x__x__x__x("i'9<6=\0 \u001A\u0014êÉû", "÷þ\u0002BU0"));

                    return;
                } // of if
            }
            else
            {
                // With no link under the position, only embedded elements can be retargeted, and
                // that needs a non-null target.
                if (__x___xx__xxxx_____x__x_ == null)
                    return;

                var groups = __xx__x_xxxxx__x__xx__._x_xxx_xxx_xx_x_xxxxxxxx(_x___xx_x__x_x_____x___x.Line,
                    true);
                if (groups != null)
                {
                    foreach (var group in groups)
                    {
                        foreach (____x_x_xxx__xx_xxxx_x_ obj in group)
                        {
                            foreach (var element in obj._____x_xxxxxxxx__x_xx_())
                            {
                                // Elements must enclose the position and have a non-null value for
                                // this property. Each element that matches gets its whole range
                                // replaced, within its own bracketing pair of calls.
                                if (element.__xx__x__x_x__x__xxx_xxx <= _x___xx_x__x_x_____x___x && element._______x__xxxxxxxx_x_x >= _x___xx_x__x_x_____x___x &&
                                    element._xx__x_xx__x_x__xxx____ != null)
                                {
                                    _xx__xxx__x__x_x_xxxx_x_(_________xx_x_x__x__x__x("", "*\u00ADÊ0«®PÍy"), false);

                                    ___xxxx__xx__x____xx_x(__x___xx__xxxx_____x__x_, element.__xx__x__x_x__x__xxx_xxx,
                                            element._______x__xxxxxxxx_x_x, out replaced, false);

                                    _________x_x_xxx________(_________xx_x_x__x__x__x("gY3&0;:*\u0004\u001A\u0010Ãý¢", ""));

                                } // of if
                            } // of foreach
                        } // of foreach
                    } // of foreach
                } // of if

            } // of if-else

        } // of method

        /// <summary>
        /// Decides whether the range from the first position to the second may become a new link.
        /// It refuses when the range is empty and already sits on a link or embedded target, when
        /// the range spans two lines, or when the two ends resolve to objects whose property
        /// differs. It also refuses when the selected text contains either parser marker, or when
        /// any link on the line overlaps the range.
        /// </summary>
        public bool __xx__x_x_xxxxxxxxxxx__x(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ __xx_x_x_xx__xxx_x______,
                Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ ___x__xx_x_x____xxx__xx_)
        {
            if (__xx_x_x_xx__xxx_x______ == ___x__xx_x_x____xxx__xx_)
            {
                // Only the target output matters here. A non-null target means the caret is
                // already on a link or embedded element.
                __xxx__x__xx___xx(__xx_x_x_xx__xxx_x______, out _, out string target, out _, out _, out bool _);
                if (target != null)
                    return false;
            }

            if (__xx_x_x_xx__xxx_x______.Line !=
                    ___x__xx_x_x____xxx__xx_.Line)
                return false;

            // `_xx__x_x_xx__x_x_xxxx` throws when no object lies at or after a position, so this
            // check can raise an exception instead of returning false.
            if (_xx__x_x_xx__x_x_xxxx(__xx_x_x_xx__xxx_x______)._xxx____xxxxxxx__x__x__ !=
                    _xx__x_x_xx__x_x_xxxx(___x__xx_x_x____xxx__xx_)._xxx____xxxxxxx__x__x__)
                return false;
            var selectedText = ___x_xxx___xxx_x_x___x__
                    .GetText(__xx_x_x_xx__xxx_x______, ___x__xx_x_x____xxx__xx_, false);

            if (selectedText.Contains(Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.__x__x_x___xxxx__x___x_))
                return false;
            if (selectedText.Contains(Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser._x_x_x_x__x__x__x_xx____))
                return false;
            var noLinkTouched = true;
            Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser._xxxx_xx_xx_xx___x__x_x_(___x_xxx___xxx_x_x___x__
                    .GetLineText(__xx_x_x_xx__xxx_x______.Line), link =>
            {
                // Because && binds tighter than ||, the three cases are: the start inside the
                // link, the end inside the link, or the link wholly within the range.
                if (
                        // the start position lies inside the link
                        link.____xxxxx__x____xx__x_x <= __xx_x_x_xx__xxx_x______.Column &&
                        link.____xxxxx__x____xx__x_x + link._x_xx__xxxx___x_xxx_x_x_ >=
                        __xx_x_x_xx__xxx_x______.Column
                        // the end position lies inside the link
                        || (link.____xxxxx__x____xx__x_x <= ___x__xx_x_x____xxx__xx_.Column &&
                                link.____xxxxx__x____xx__x_x + link._x_xx__xxxx___x_xxx_x_x_ >=
                                ___x__xx_x_x____xxx__xx_.Column
                                // the link lies between the two positions
                                || (link.____xxxxx__x____xx__x_x >=
                                        __xx_x_x_xx__xxx_x______.Column &&
                                        link.____xxxxx__x____xx__x_x + link._x_xx__xxxx___x_xxx_x_x_ <=
                                        ___x__xx_x_x____xxx__xx_.Column
                                )
                        )
                   )

                {
                    noLinkTouched = false;
                }
                return;
            });
            // True only when the parser reported no overlapping link.
            return noLinkTouched;
        }

        public void _xx_xx_xxxx_x_xx_xx____(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _xxxx__x_x___x___xxxx__,
                Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ __xxxxx____x__xx__xxx_x_, string _____x_xxxx__x___xxx__x_,
                string _xxxx_xxxxx_xxxxxxxxx_)
        {
            // The range is rewritten only when the check above allows it. The replacement joins
            // the two arguments with three literal pieces around them, and the replaced flag is
            // discarded.
            if (__xx__x_x_xxxxxxxxxxx__x(_xxxx__x_x___x___xxxx__, __xxxxx____x__xx__xxx_x_))
            {
                ___xxxx__xx__x____xx_x(_________xx_x_x__x__x__x("\u0008", "AÊ{Ë/G") + _____x_xxxx__x___xxx__x_ + _________xx_x_x__x__x__x("Ø¤", "") + _xxxx_xxxxx_xxxxxxxxx_ + _________xx_x_x__x__x__x("Í", ""), _xxxx__x_x___x___xxxx__, __xxxxx____x__xx__xxx_x_, out _, false);
            }
        }


        public
        void Dispose()
        {
            // Undoes the registrations and subscriptions this instance relies on, so that model
            // events no longer reach it after disposal.
            __x_xxx_x_x____xx___x__._xxxx__xxx_x__x_x___x_x_(__x_____xx_xxxx______x_x);
            __x_xxx_x_x____xx___x__._xxxx__xxx_x__x_x___x_x_(__x_x__xx_x_xx__x__xx__x);
            __xx__xx_xx__x_x_xx_xxxx._xxxxxx_x______x___xx_x(
               _____x_xx_x_x__xxxx_xxx_);
            _x____x_x___xxx___x__xxx._x___xxxx___xxx___xx__x_(
               __xx___x__x__x___x___x__);
            // The same handler is detached from three events, which all route into
            // `_xx_xx_______x__xx__x__x`.
            ___x_xxx___xxx_x_x___x__._____x_x__x_xxx_x__xx_ -= _xx_xx_______x__xx__x__x;
            ___x_xxx___xxx_x_x___x__.LinesRemoved -= _xx_xx_______x__xx__x__x;
            ___x_xxx___xxx_x_x___x__.LinesInserted -= _xx_xx_______x__xx__x__x;
            ___x_xxx___xxx_x_x___x__.ModelReset -= __xx__xxx__xxx____xx_x_;
            ___x_xxx___xxx_x_x___x__.TextChanged -= _x_xx_xx__x_x__xxx_xxx_;
            __x_xxx_x_x____xx___x__._x_xxxx___x__xx_xxx_x -= _____xxxx___xxx__xxx____;
            // The last call passes this instance together with the object that supplies the
            // per-line groups.
            ___xx_x__x__xxx__x._xxx_______x___x__x___x_.__xx_x__xxx_xx_x_x_x___x(
               this, __xx__x_xxxxx__x__xx__);
        }

        /// <summary>
        /// Forwards to `__x_xx_xx_x____x_xx____x` for the rectangle of a position.
        /// </summary>
        public SKRect __xxxx_xx__x__x___xxxx_x(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _____xxxx_xxx____x__)
        {
            return __x_xx_xx_x____x_xx____x.___xx_xxx_x_xxx_x_xxxxx_(_____xxxx_xxx____x__);
        }

        /// <summary>
        /// Forwards to the same object for a point, its four float measures and the object at the
        /// position, all passed straight through as out parameters.
        /// </summary>
        public SKPoint ____x__x_xx_x__xx_x_xxx(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ ____xx_xx__x_x___x___xxx,
                out float __xx__xxx__xx__xxxxx_, out float ___x______x__x____xxxxx_, out float _x___xxxxx_xx___x_xxxx_,
                out float __x_x__xxxxxxx_x_xx_xx, out ____x_x_xxx__xx_xxxx_x_ _x_xxxxx_x__x_xxx_x___)
        {
            return __x_xx_xx_x____x_xx____x
                    ._x_____xxx_xxx__xxxx_x_(____xx_xx__x_x___x___xxx, out __xx__xxx__xx__xxxxx_, out ___x______x__x____xxxxx_,
                            out _x___xxxxx_xx___x_xxxx_, out __x_x__xxxxxxx_x_xx_xx,
                            out _x_xxxxx_x__x_xxx_x___);
        }

        /// <summary>
        /// Forwards to the same object for another rectangle of a position.
        /// </summary>
        public SKRect __xx__x__xx_x_x__xx____x(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _x_xxxx___x_____xx_x_x_x)
        {
            return __x_xx_xx_x____x_xx____x.____x_x__xxx__x_xx_x___x(_x_xxxx___x_____xx_x_x_x);
        }

        /// <summary>
        /// Forwards two coordinates and a flag to the same object, which maps them to a text
        /// position.
        /// </summary>
        public Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _____x__xxx_xxx__x_x_x_(float __xx__x_x___x_xxxxxx_xxx,
                float _x____xxxx__x_x__xx_x_xx, bool __x_____x____xx__x__x__x)
        {
            return __x_xx_xx_x____x_xx____x
                    ._x_x______xxxxxx(__xx__x_x___x_xxxxxx_xxx, _x____xxxx__x_x__xx_x_xx, __x_____x____xx__x__x__x);
        }

        private static string _________xx_x_x__x__x__x(string text, string key)
        {
            // The seed is the sum of the key's first four characters, truncated to a char.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

    } // of class
} // of namespace
