/*
 * Runs edits on a text block around a selection and splices the rewritten block back into the full
 * text. The first private method cuts out the block, wraps the selection in two marker values, and
 * lets a callback work on a temporary organizer built from that text. It then parses the result
 * string and the new selection out of the spliced text. The paragraph methods use that path when
 * the static test on the selection's two positions is true; otherwise they build paragraph objects
 * line by line and turn them back into text lines plus a selection. Text replacement always ends
 * by notifying the organizer held in the instance field, and a last pass rewrites item link
 * targets that exist only relative to a base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixlerio._xxxxxx_xxxxx_xx_xx;

namespace Ixlerio.__x__x_xx__xx___x_x__xx;

public partial class ______xx_x___x_____x__x_
{
    /// <summary>
    /// Runs payloadFactory against a temporary organizer built from the selection's block and
    /// returns the string produced by the static parse of the spliced full text. Only a non-null
    /// text in the payload causes a replacement.
    /// </summary>
    private string __x_x_xx_xx__x_____xxx_(__x_______xx__x___xxx___ selection, out __x_______xx__x___xxx___ resultSelection, Func<IIxlerioOrganizer, ______xx_x___x_____x__x_._x__x_x__xx_xx___x_xx_> payloadFactory, bool extendToNeighbors = false)
    {
        var blockText =
            ____x_xxxx_xx_xx_x_x_xx._x_x_x_xxx_______x_xx_x(selection.__xxx__x__xx_x___x___x_,
                true, out var blockOffset, out var removedText);
        // Selection offsets become block-relative by subtracting blockOffset.
        var startOffset =
            selection.__xxx__x__xx_x___x___x_._x_x_xxx__xx__xx___x____ - blockOffset;
        var endOffset =
            selection._x_xx__x__xxxxx_xx___x_x._x_x_xxx__xx__xx___x____ - blockOffset;

        // The end marker is inserted before the start marker, so when startOffset ≤ endOffset the
        // start index is not shifted. For example, with start 3 and end 7, inserting at 7 first
        // leaves index 3 where it was. Inserting at 3 first would push the end marker's true place
        // right by the marker's length. removedText is then stripped from the marked text.
        var tempOrganizer = _____xx_xxxx__xxxx_xxx._x__xxx_x__xx_xxxxxx__x(
            blockText.Insert(endOffset, _xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_)
                .Insert(startOffset, _xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx)
                .Replace(removedText, ""), true, (delegate (IIxlerioOrganizer organizer)
            {
                // Copies this setting from the instance organizer so the callback runs with the
                // same value.
                organizer._x____x__xx_x__x_x_x___ = __xx_x_xxxxxx_xx_xx___xx._x____x__xx_x__x_x_x___;
                var payload =
                    payloadFactory(organizer);
                // A null text means the callback only reads from the organizer, so no replacement
                // is made. The call on the organizer's selection below still runs.
                if (payload._x__x_xxxxx_____x__x___ != null)
                {
                    var firstLine =
                        organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_
                            ._x_____x_xxxxxxxxx____xx;
                    var lastLine =
                        organizer._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x
                            ._x_____x_xxxxxxxxx____xx;
                    if (extendToNeighbors)
                    {
                        firstLine =
                            organizer.__xx___x_xxx__x_____._x_x_x___x_x__xxx_x_x___(
                                organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_
                                    ._x_____x_xxxxxxxxx____xx - 1, false)
                                ? firstLine
                                : organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_
                                    ._x_____x_xxxxxxxxx____xx - 1;
                        lastLine =
                            organizer.__xx___x_xxx__x_____._x_x_x___x_x__xxx_x_x___(
                                organizer._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x
                                    ._x_____x_xxxxxxxxx____xx + 1, false)
                                ? lastLine
                                : organizer._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x
                                    ._x_____x_xxxxxxxxx____xx + 1;
                    }

                    // The replacement goes to the temporary organizer, with the payload's
                    // selection applied after it.
                    _x__xx_xxx__xxxxxxxx(organizer, payload._x__x_xxxxx_____x__x___,
                        payload._xx_xxx__xxxx__x_xx_x_x_, firstLine,
                        lastLine);
                }
                organizer.__xx___x_xxx__x_____._xxxx_x___xxx___xx__xx__(organizer
                    ._x_____xx____xxxx_xx_);
            }));

        var resultText = tempOrganizer.__xx___x_xxx__x_____._x__x_x_x__xx_x____xxx__(
            tempOrganizer.__xx___x_xxx__x_____._xxx_xx__x___xx_xxx_xx__);
        // Swaps every occurrence of the encoded token in the rewritten block for the second kind
        // constant.
        resultText =
            resultText.Replace(__x__x_xx_x___xxxxx__xxx("{", ""), _xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_);

        // Takes the text for the selection's start line, removes the original block span and
        // inserts the rewritten block at the same offset. Text outside the block keeps its place.
        var fullText = ____x_xxxx_xx_xx_x_x_xx._x__xx_x_xx_x_____xxx_x(
                selection.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx)
            .Remove(blockOffset, blockText.Length);
        fullText = fullText.Insert(blockOffset, resultText);
        // The static parse of the spliced text yields both the returned string and
        // resultSelection.
        resultSelection = _____xx_xxxx__xxxx_xxx.__xxx__xx____x___xx____x(fullText,
            selection.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx, out var result);
        return result;
    }

    /// <summary>
    /// Returns one paragraph object per line of the selection, optionally widened by one line on
    /// either side. In block mode, the paragraphs come from the temporary organizer instead.
    /// </summary>
    internal List<_x___x____x_x_x_xx___xx> _x_x___x_x______xx_xxxx(__x_______xx__x___xxx___ selection,
        bool includePrevious = false, bool includeNext = false,
        bool clipToSelection = false)
    {
        var paragraphs = new List<_x___x____x_x_x_xx___xx>();
        if (____x_xxxx_xx_xx_x_x_xx._xx_xxx_x__xx_xxxxxxxxx(selection.__xxx__x__xx_x___x___x_,
                selection._x_xx__x__xxxxx_xx___x_x))
        {
            // The payload has null text, so nothing is replaced. The callback only captures the
            // paragraph list, and the selection produced by the block path is discarded.
            __x_x_xx_xx__x_____xxx_(selection, out var ignoredSelection, (delegate (IIxlerioOrganizer organizer)
            {
                paragraphs = organizer._xx____x___x__x__xx__xx_.
                    _x_x___x_x______xx_xxxx(organizer._x_____xx____xxxx_xx_,
                        includePrevious, includeNext, clipToSelection);
                return new _x__x_x__xx_xx___x_xx_
                {
                    _x__x_xxxxx_____x__x___ = null,
                    _xx_xxx__xxxx__x_xx_x_x_ = null
                };
            }));
            return paragraphs;
        }

        var firstLine = includePrevious
            ? selection.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx - 1
            : selection.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx;
        var lastLine = includeNext
            ? selection._x_xx__x__xxxxx_xx___x_x._x_____x_xxxxxxxxx____xx + 1
            : selection._x_xx__x__xxxxx_xx___x_x._x_____x_xxxxxxxxx____xx;
        for (var line = firstLine;
             line <= lastLine;
             line++)
        {
            var paragraph = _xxx_x_xxx_xxxxx_x__xxx(line,
                0, selection, clipToSelection);
            paragraphs.Add(paragraph);
        }

        return paragraphs;
    }

    /// <summary>
    /// Turns paragraphs back into text lines and derives a selection from them. It needs at least
    /// one paragraph, since paragraphs[0] and the last paragraph are read directly. It also changes
    /// each paragraph's line index in place, so the positions it records match the emitted lines.
    /// </summary>
    internal List<string> _x_x____xx_x_x_xx__xxxx(List<_x___x____x_x_x_xx___xx> paragraphs,
        out __x_______xx__x___xxx___ selection)
    {
        var lines = new List<string>();

        _xxxx__xxxx_x_xxx_xxx___ startPosition = null,
            endPosition = null,
            caretPosition = null;

        // Both values come from the line indices as they were passed in, before the loop shifts
        // them.
        var firstFlag = ____x_xxxx_xx_xx_x_x_xx.__x__xx_xxxx__xx_xx_xxx(
            paragraphs[0].__xxxxx__xx____x__xx_xxx);
        var lastFlag =
            ____x_xxxx_xx_xx_x_x_xx.__x__xx_xxxx__xx_xx_xxx(paragraphs[paragraphs.Count -
                                                                     1]
                .__xxxxx__xx____x__xx_xxx);
        var lastHasMarker = paragraphs[paragraphs.Count - 1]
            ._xx__x_x_xx_xxxxx__xxxxx.Any((item => item
                .__xxxxxx_x__xxxx_x__x_));
        var currentFlag = firstFlag;
        var anyFlagged =
            paragraphs.Any((paragraph =>
                paragraph.__xxxxxx_x_xxxxxx_x__x_x.__x___xx_xx_x__x____xx));

        for (var i = 0; i <
                        paragraphs
                            .Count; i++)
        {
            var paragraph =
                paragraphs[i];
            // When the style flag changes between consecutive paragraphs, a separator line is
            // emitted, and this paragraph and every later one move down one line. For example,
            // indices 0, 1, 2 with flags false, true, true become 0, 2, 3.
            if (paragraph.__xxxxxx_x_xxxxxx_x__x_x.__x___xx_xx_x__x____xx != currentFlag)
            {
                lines.Add(__x__x_xx_x___xxxxx__xxx("êñø", ""));
                for (var j =
                     i;
                     j < paragraphs.Count; j++)
                {
                    paragraphs[j].__xxxxx__xx____x__xx_xxx++;
                }

                currentFlag =
                    paragraph.__xxxxxx_x_xxxxxx_x__x_x.__x___xx_xx_x__x____xx;
            }

            var text =
                ___x__xx___x______x_x__(paragraph, out var startIndex,
                    out var endIndex, out var caretIndex);
            // True only for an inner paragraph whose previous and next neighbours carry the same
            // flag value.
            var betweenSameFlags = i > 0 &&
                                   i <
                                   paragraphs.Count - 1 &&
                                   paragraphs[i - 1]
                                       .__xxxxxx_x_xxxxxx_x__x_x.__x___xx_xx_x__x____xx ==
                                   paragraphs[i + 1]
                                       .__xxxxxx_x_xxxxxx_x__x_x.__x___xx_xx_x__x____xx;

            // A paragraph whose text equals the encoded value is left out when any paragraph is
            // flagged or its neighbours match. In that case this paragraph and all later ones move
            // up one line to close the gap.
            if (text != __x__x_xx_x___xxxxx__xxx("\u000C\u0013\u001A", "È\u0006¢úr") ||
                !(anyFlagged || betweenSameFlags))
            {
                lines.Add(text);
            }
            else
            {
                for (var k =
                     i;
                     k < paragraphs.Count; k++)
                {
                    paragraphs[k].__xxxxx__xx____x__xx_xxx--;
                }
            }

            // For each of the start, end and caret positions, the last paragraph reporting an
            // index wins. The position uses that paragraph's already-shifted line index.
            if (startIndex != null)
            {
                startPosition =
                    new _xxxx__xxxx_x_xxx_xxx___(paragraph.__xxxxx__xx____x__xx_xxx,
                        startIndex.Value);
            }

            if (endIndex != null)
            {
                endPosition =
                    new _xxxx__xxxx_x_xxx_xxx___(paragraph.__xxxxx__xx____x__xx_xxx,
                        endIndex.Value);
            }

            if (caretIndex != null)
            {
                caretPosition =
                    new _xxxx__xxxx_x_xxx_xxx___(paragraph.__xxxxx__xx____x__xx_xxx,
                        caretIndex.Value);
            }
        }

        // A closing line is added only if the last paragraph has no marker item and the flag the
        // loop ended on differs from the static test for the last paragraph.
        if (!lastHasMarker && lastFlag != currentFlag)
        {
            lines.Add(__x__x_xx_x___xxxxx__xxx("ÉÐ×", "¥ú\u0097q}d["));
        }

        // This fallback is used for any position no paragraph reported. It points at the last item
        // of the last paragraph, and a last paragraph with no items gives −1.
        var endOfText = new _xxxx__xxxx_x_xxx_xxx___(
            paragraphs.Last().__xxxxx__xx____x__xx_xxx,
            paragraphs.Last()._xx__x_x_xx_xxxxx__xxxxx.Count - 1);

        selection = new __x_______xx__x___xxx___(new __x_x____x_x_x_xxxxx__x
        {
            _x__x_xxx_x__x_xxxx__ = startPosition != null ? startPosition : endOfText,
            __x______xx___xx__xxx__ = endPosition != null ? endPosition : endOfText,
            _x_x_xxxxxxx__xxxxxxxx__ = caretPosition != null ? caretPosition : endOfText
        });

        return lines;
    }

    /// <summary>
    /// Forwards to the overload using the organizer in the instance field.
    /// </summary>
    private void _x__xx_xxx__xxxxxxxx(string text, __x_______xx__x___xxx___ selection,
        int? firstLine = null, int? lastLine = null,
        bool flag = false)
    {
        _x__xx_xxx__xxxxxxxx(__xx_x_xxxxxx_xx_xx___xx, text, selection,
            firstLine, lastLine, flag);
    }

    internal void _x__xx_xxx__xxxxxxxx(IIxlerioOrganizer organizer, string text,
        __x_______xx__x___xxx___ selection, int? firstLine = null, int? lastLine = null,
        bool flag = false)
    {
        // A null line argument falls back to the organizer's own selection line. The `as int?`
        // cast leaves the value unchanged.
        var startLine = firstLine as int? ?? organizer._x_____xx____xxxx_xx_
            .__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx;
        var endLine = lastLine as int? ?? organizer
            ._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x._x_____x_xxxxxxxxx____xx;
        var startPosition =
            organizer.__xx___x_xxx__x_____._x________xx_xx__xx__x_x(startLine);
        var endPosition =
            organizer.__xx___x_xxx__x_____._xxxxxxx__xx__xx____x(endLine);
        // Replaces the span between positions that two different organizer methods derive from
        // startLine and endLine. The changed result is ignored.
        organizer.______x__xx_xx_____xxx(text, startPosition,
            endPosition, out var changed, flag);
        if (selection != null)
        {
            // The selection is applied only when one is given; with null, the organizer keeps
            // whatever selection the replacement left.
            organizer._xx_xx__xx_xx___x_xxx_(selection, false);
        }

        // The notification always goes to the instance-field organizer, even when a different
        // organizer was passed, such as the temporary one from the block path.
        __xx_x_xxxxxx_xx_xx___xx._x___xx__xx__x__x_xx_xx(___x_______xx___x__x__x.__xxxx__xxx_xxx__x__xxx);
    }

    /// <summary>
    /// Applies kind at the selection's start and returns the resulting text joined by an encoded
    /// separator, with resultSelection from the list-to-lines method.
    /// </summary>
    internal string __xxxxxx____x___xx__xxx(string kind,
        __x_______xx__x___xxx___ selection,
        out __x_______xx__x___xxx___ resultSelection)
    {
        if (____x_xxxx_xx_xx_x_x_xx._xx_xxx_x__xx_xxxxxxxxx(selection.__xxx__x__xx_x___x___x_,
                selection._x_xx__x__xxxxx_xx___x_x))
        {
            // In block mode, the inner component is called with a fixed encoded value rather than
            // kind. Its text and selection then become the replacement payload.
            return __x_x_xx_xx__x_____xxx_(selection, out resultSelection,
                (delegate (IIxlerioOrganizer organizer)
                {
                    var text =
                        organizer._xx____x___x__x__xx__xx_.__xxxxxx____x___xx__xxx(
                            __x__x_xx_x___xxxxx__xxx("J", ""),
                            organizer._x_____xx____xxxx_xx_, out var innerSelection);
                    return new _x__x_x__xx_xx___x_xx_
                    {
                        _x__x_xxxxx_____x__x___ = text,
                        _xx_xxx__xxxx__x_xx_x_x_ = innerSelection
                    };
                }));
        }

        var paragraphs = _x_x___x_x______xx_xxxx(selection);
        // Only the start paragraph and start index are used below.
        __x____xxxxx_x__xxx_x__(paragraphs, out var startParagraph,
            out var endParagraph, out var startIndex, out var endIndex);
        // These two kinds insert a single marker item at the start index, with the flag set that
        // matches the kind.
        if (kind == _xx____x__x_x_x___x_x_x_._xxx_____x____xxxxxx____ ||
            kind == _xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_)
        {
            var marker =
                new _x___x__x__xxx_xxxx__x_x(null, false)
                {
                    _x_xx__x_x_____xxx__x_x = kind ==
                                              _xx____x__x_x_x___x_x_x_._xxx_____x____xxxxxx____,
                    _xx__x_x_xxxxxxx__x_____ = kind ==
                                               _xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_
                };

            startParagraph._x_____________x_______(startIndex, new List<_x___x__x__xxx_xxxx__x_x> { marker });
        }
        else if (startParagraph.__xxxxxx_x_xxxxxx_x__x_x._x_xxxxx_____xx_xx__xx__ ||
                 startParagraph.__xxxxxx_x_xxxxxx_x__x_x.__xx_x__x___xx_xxx__xxx ||
                 startParagraph.__xxxxxx_x_xxxxxx_x__x_x.____x_x__x___xx_xxxx___x)
        {
            // When one of the three style flags is set, the paragraph either splits or, if this
            // property is true, only has its style reset in place.
            if (!startParagraph.____x__x_xx_xxx____xx___)
            {
                // Split: items from startIndex onward move to a new paragraph one line below, with
                // a copy of the style. For example, with 5 items and startIndex 2, items 2–4 move
                // and items 0–1 stay. The new paragraph is appended at the end of the list.
                var newParagraph = new _x___x____x_x_x_xx___xx(
                    new __xxx__x____x______xx__x(startParagraph.__xxxxxx_x_xxxxxx_x__x_x),
                    startParagraph.__xxxxx__xx____x__xx_xxx + 1);
                newParagraph._x_____________x_______(0,
                    startParagraph._xx__x_x_xx_xxxxx__xxxxx.GetRange(startIndex,
                        startParagraph._xx__x_x_xx_xxxxx__xxxxx.Count - startIndex));
                startParagraph.__xxxx_x__xxx___xxx_xx__(startIndex,
                    startParagraph._xx__x_x_xx_xxxxx__xxxxx.Count - startIndex);
                paragraphs.Add(newParagraph);
            }
            else
            {
                // Reset without splitting: a style copy clears one flag, sets the enum value and
                // zeroes two numbers.
                startParagraph.__xxxxxx_x_xxxxxx_x__x_x =
                    new __xxx__x____x______xx__x(startParagraph.__xxxxxx_x_xxxxxx_x__x_x)
                    {
                        _x_xxxxx_____xx_xx__xx__ = false,
                        _x_xx_xxxx_x__x_xx_ =
                            ___xxxx__xxx_xx_x___._x_xx__x____x_x__xx__x_x,
                        __x__x_xx__xx__xx__xx_x = 0,
                        __xx__x_____x_xxxx_x = 0
                    };
            }
        }
        else
        {
            // Checks whether any item that will move lacks the property.
            var hasUnflagged = startParagraph
                ._xx__x_x_xx_xxxxx__xxxxx.GetRange(startIndex,
                    startParagraph._xx__x_x_xx_xxxxx__xxxxx.Count -
                    startIndex).Any((item =>
                    !item._x___x_xxx_xx_xxxxxxx__x));

            // If such an item exists, the new paragraph copies the whole style; otherwise it keeps
            // only three style values.
            var style = hasUnflagged
                ? new __xxx__x____x______xx__x(startParagraph.__xxxxxx_x_xxxxxx_x__x_x)
                : new __xxx__x____x______xx__x
                {
                    _x__xxxxx_xxxx__xxx___x = startParagraph.__xxxxxx_x_xxxxxx_x__x_x._x__xxxxx_xxxx__xxx___x,
                    _xxxxx__x___xxx_x_x__x = startParagraph.__xxxxxx_x_xxxxxx_x__x_x._xxxxx__x___xxx_x_x__x,
                    __x___xx_xx_x__x____xx = startParagraph.__xxxxxx_x_xxxxxx_x__x_x.__x___xx_xx_x__x____xx
                };
            var newParagraph = new _x___x____x_x_x_xx___xx(style,
                startParagraph.__xxxxx__xx____x__xx_xxx + 1);
            newParagraph._x_____________x_______(0,
                startParagraph._xx__x_x_xx_xxxxx__xxxxx.GetRange(startIndex,
                    startParagraph._xx__x_x_xx_xxxxx__xxxxx.Count - startIndex));
            startParagraph.__xxxx_x__xxx___xxx_xx__(startIndex,
                startParagraph._xx__x_x_xx_xxxxx__xxxxx.Count - startIndex);
            paragraphs.Add(newParagraph);
        }

        return string.Join(__x__x_xx_x___xxxxx__xxx("Ý", "ñ>8o\u0018cÕ"), _x_x____xx_x_x_xx__xxxx(paragraphs, out resultSelection));
    }

    /// <summary>
    /// Rewrites link targets that resolve only when prefixed with baseDirectory.
    /// </summary>
    internal void _x_x_x_xxx___x___xxxxx_x(List<_x___x____x_x_x_xx___xx> paragraphs, string baseDirectory)
    {
        foreach (var paragraph in paragraphs)
        {
            foreach (var item in paragraph._xx__x_x_xx_xxxxx__xxxxx)
            {
                if (item._____xxx_x____x_xxxx__)
                {
                    // Reads the value through .Value, which throws if an item with the property
                    // set has no value.
                    var link = item._____xx___x_xxx_x_xxxx_.Value._x__x_xxx_xx__x_xx_xx_xx;
                    // The part after '#' is cut off only for the file checks; the rewritten target
                    // below is built from the full link, so the fragment is kept.
                    var hashIndex = link.IndexOf('#');
                    var path = hashIndex == -1
                        ? link
                        : link.Remove(hashIndex);

                    // The rewrite happens only when the static check on the path is false, the
                    // path does not exist as given, and it does exist under baseDirectory plus an
                    // encoded separator.
                    if (!_____xx_xxxx__xxxx_xxx._xx_xxx__x__xx_xx_xxx_x_
                            (path) && !File.Exists(path) &&
                        File.Exists(baseDirectory +
                                    __x__x_xx_x___xxxxx__xxx("Æ", "\u0092\u0005xÙ×MÚ<:hØã7GV") +
                                    path))
                    {
                        // The second field of the old value is carried over unchanged.
                        item._____xx___x_xxx_x_xxxx_ = new ____xxxxxxxx___x__x_x_xx
                        {
                            _x__x_xxx_xx__x_xx_xx_xx = baseDirectory + __x__x_xx_x___xxxxx__xxx("7", "¥£/\u009F1lÕ") +
                                                link,
                            __xxx_xx_x__x_xxxxxxxx__ = item._____xx___x_xxx_x_xxxx_.Value
                                .__xxx_xx_x__x_xxxxxxxx__
                        };
                    }
                }
            }
        }
    }
}
