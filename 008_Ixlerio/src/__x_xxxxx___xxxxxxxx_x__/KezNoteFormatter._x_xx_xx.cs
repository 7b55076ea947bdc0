/*
 * Reads and edits formatting for a selection, working paragraph by paragraph and character by
 * character. _xxx____x__x_x_xx_x_xxx reports the paragraph formatting and a character object for a
 * selection. It recurses into a nested organizer or into a table's joined cell text when those
 * cases apply, and otherwise takes the first paragraph or merges every covered paragraph.
 * _x__x_x___x__x_x____xx applies toggles, styles, alignment, sizes, texts and colours to the
 * characters from the first to the third character whose _x_xx___xxxx___x_x__x_x flag is set, and
 * _x____x____x_xx_x_x__xx passes its text and selection on to __xxx_x_xx_x_xxx_xx___x.
 * _x_x_xx_x_xxx_x__x_x__xxx__ joins paragraph text with a chosen separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SkiaSharp;
using Ixlerio._x_xxx__xxx___x_x;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    public partial class _x_x_xxxx_x__x_x___x__xx
    {
        /// <summary>
        /// Every literal passed through here is looked up with its key by
        /// WelreLio.EncodedStringTable.Decode, and the result is used below as a separator or a
        /// message.
        /// </summary>
        private static string __x_xxx___xxx___x_____xx(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Fills both outputs in every path that returns normally. A selection that is out of range
        /// or has __x__xx_x____x___x____x_ set gets newly built defaults. A nested-organizer or
        /// table selection is answered by recursing on that content. Without
        /// ______x__xx_xx__x____xx, the first paragraph's formatting and first flagged character
        /// are returned. Otherwise the merged paragraphs' values are combined by
        /// __x_xxx_x__x__x_xxxx_xx and _xx__x_x_x___x___x_xxxx_.
        /// </summary>
        public void _xxx____x__x_x_xx_x_xxx(_x_x___x_x____x_xxxxx_x _x________xx__xxx_x_x___, out __xx_x_x_xx_x_x__xx___xx __xx_xx______xxxxx__xxx, out __xxxxxxxx_xx_xxx_x_x_x_ __xx__x_x_x_x_xx_x__x_xx)
        {
            // The position index is accepted from 0 up to and including the bound that
            // _xxx_x__xx_x___xx__xx___ gives for the position's node; anything outside that
            // returns defaults before any paragraph is read.
            if (_x________xx__xxx_x_x___.__xxx___x_x____xxxx__.__xxxx__xx___x___xx____ < 0 ||
                _x________xx__xxx_x_x___.__xxx___x_x____xxxx__.__xxxx__xx___x___xx____ > _xx___xx_x_x_xxxx_xx__x_._xxx_x__xx_x___xx__xx___(_x________xx__xxx_x_x___.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_) ||
                _x________xx__xxx_x_x___.__x__xx_x____x___x____x_)
            {
                __xx_xx______xxxxx__xxx = new __xx_x_x_xx_x_x__xx___xx();
                __xx__x_x_x_x_xx_x__x_xx = new __xxxxxxxx_xx_xxx_x_x_x_(null, false);
                return;
            }
            // The last argument is the negation of ______x__xx_xx__x____xx, so the paragraphs
            // fetched here depend on the same flag that picks between the last two branches.
            var paragraphs = _x_xxx___xxx_____xx_x_(_x________xx__xxx_x_x___, false, false, !_x________xx__xxx_x_x___.______x__xx_xx__x____xx);
            // When the start and end positions pass this check, the answer comes from inside the
            // nested organizer rather than from this document's paragraphs.
            if (_xxxx_x_xxx_x__x_x_x__xx._x___xxxxxx_xx_xxx_x_x._x___xxx____xx_xx___x__x(_x________xx__xxx_x_x___.__xxx___x_x____xxxx__, _x________xx__xxx_x_x___._x__x__x_x__x_x__x__xxx_))
            {
                // These locals are captured by the callback, which overwrites them; the initial
                // values are what the outputs get if the callback never assigns them.
                var formatting = new __xx_x_x_xx_x_x__xx___xx();
                var character = new __xxxxxxxx_xx_xxx_x_x_x_(null, false);
                __xxxx_____xx____x_x___(_x________xx__xxx_x_x___, out _, organizer =>
                {
                    // The organizer's own formatter is asked about the organizer's selection and
                    // writes straight into the captured locals.
                    organizer._xx_x_x_xxx__xxxxxxxxx_x._xxx____x__x_x_xx_x_xxx(organizer.____x__xxxxxx__x__x__xx_, out formatting, out character);
                    // Only the captured outputs matter to this caller, so an empty result is
                    // handed back.
                    return default(_xx_x_x_____x__x_x__xxxx);
                }, false);
                __xx_xx______xxxxx__xxx = formatting;
                __xx__x_x_x_x_xx_x__x_xx = character;
                return;
            }

            // For a table selection, the text of the cells in the selected rectangle is gathered,
            // and the formatting is read from an organizer built over that combined text.
            if (_xxxx_x_xxx_x__x_x_x__xx.___x_x_xx__x__xx___xx_x)
            {
                var table = new _x___x___xxx_x_x__x_x_xx(_x________xx__xxx_x_x___.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_, _xxxx_x_xxx_x__x_x_x__xx, _xxxx_x_xxx_x__x_x_x__xx._xx_xxx__xxx____xx__xx__(_x________xx__xxx_x_x___.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_), false);
                // Turns the selection's two positions into row and column bounds for the table.
                _xxxx_x_xxx_x__x_x_x__xx.______x___xx_x__xxxxxx_(_x________xx__xxx_x_x___.__xxx___x_x____xxxx__, _x________xx__xxx_x_x___._x__x__x_x__x_x__x__xxx_, out int startRow, out int startColumn, out int endRow, out int endColumn);
                var cells = new List<string>();
                // Rows run from startRow - 1 up to endRow - 1, while columns run from startColumn
                // through endColumn. For example, startRow 2, endRow 3, startColumn 0 and
                // endColumn 1 visit (1,0), (1,1), (2,0), (2,1) in row-major order.
                for (int row = startRow - 1; row < endRow; row++)
                {
                    for (int column = startColumn; column <= endColumn; column++)
                    {
                        var cellContent = table.__x_x__xx__x_x___xx____(row, column);
                        // Each cell's content is turned into plain text, with null as the second
                        // argument.
                        string cellText = _x_xxxx_x_x__x__xx___.___x_xxxx_____xx___xxxx_(cellContent, null);
                        cells.Add(cellText);
                    }
                }
                var formatting = new __xx_x_x_xx_x_x__xx___xx();
                var character = new __xxxxxxxx_xx_xxx_x_x_x_(null, false);
                // The cells are joined with a decoded separator and passed to
                // _xx_____xxxxx_x_x_x__x. The callback reads from the organizer built over that
                // text, so the result describes the combined text and not any single cell.
                __x_x_x_xx__x_xx__xxx._xx_____xxxxx_x_x_x__x(string.Join(__x_xxx___xxx___x_____xx("\u007F", ""), cells), false, organizer =>
                {
                    organizer._xx_x_x_xxx__xxxxxxxxx_x._xxx____x__x_x_xx_x_xxx(organizer.____x__xxxxxx__x__x__xx_, out formatting, out character);
                });
                __xx_xx______xxxxx__xxx = formatting;
                __xx__x_x_x_x_xx_x__x_xx = character;
                return;
            }
            // Without ______x__xx_xx__x____xx only the first paragraph is used; paragraphs[0]
            // requires the list to hold at least one paragraph.
            if (!_x________xx__xxx_x_x___.______x__xx_xx__x____xx)
            {
                // The reported character is the first one in the first paragraph whose
                // _x_xx___xxxx___x_x__x_x flag is set; if there is none, an exception with a
                // decoded message is thrown.
                var firstCharacter = paragraphs[0].__x___xx_x_x_x___xxxxxx_.FirstOrDefault(candidate =>
                {
                    return candidate._x_xx___xxxx___x_x__x_x;
                });
                if (firstCharacter == null)
                {
                    throw new Exception(__x_xxx___xxx___x_____xx("+\u000E\u0018\u0013ëÿ²ÿÉÉÊ\u0095ß¶¸¢·\u00ADÆ\u0082\u0096\u0091fie8vH\rRT0$1#*\0\u0008S\u000Eäðû¶ñÍÅ×\u0099·¯§¹¹Ã\u008D\u0094\u008Ctn`r<EECU^29=5\u0005I\u0003\u0003\u001Fñé½", "á\nµÆ\u0002+\u0008¢È\u008E\\TÕÚ("));
                }
                // When the predicate holds for the paragraph's value, ___x_xxxx___x_xxx___xx__ is
                // filled in before the formatting is returned.
                if (_xx___xx_x_x_xxxx_xx__x_.________x__xx___xxxxx___(paragraphs[0]._xx___x_xxxx___x_xxx__x))
                {
                    // Here the node comes from the selection's position, whereas the merged branch
                    // below looks up each paragraph's own value.
                    var node = _xxxx_x_xxx_x__x_x_x__xx._xx_xxx__xxx____xx__xx__(_x________xx__xxx_x_x___.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_);
                    paragraphs[0].______x_xx_xx_x__xxx____.___x_xxxx___x_xxx___xx__ = node._xx_x_xxx_x___x_xx_____x;
                }
                __xx_xx______xxxxx__xxx = paragraphs[0].______x_xx_xx_x__xxx____;
                __xx__x_x_x_x_xx_x__x_xx = firstCharacter;
                return;
            }
            // Merged paragraphs are walked in order. Each one's formatting and all of its
            // characters are collected, and the two lists are then reduced to single outputs.
            var mergedParagraphs = _x_x____xx_x___xxxx____x(paragraphs, false);
            var formattings = new List<__xx_x_x_xx_x_x__xx___xx>();
            var characters = new List<__xxxxxxxx_xx_xxx_x_x_x_>();
            foreach (____x___x___xx_x_x______ paragraph in mergedParagraphs)
            {
                // The same fill of ___x_xxxx___x_xxx___xx__ as above, but each paragraph uses its
                // own value to find the node.
                if (_xx___xx_x_x_xxxx_xx__x_.________x__xx___xxxxx___(paragraph._xx___x_xxxx___x_xxx__x))
                {
                    var node = _xxxx_x_xxx_x__x_x_x__xx._xx_xxx__xxx____xx__xx__(paragraph._xx___x_xxxx___x_xxx__x);
                    paragraph.______x_xx_xx_x__xxx____.___x_xxxx___x_xxx___xx__ = node._xx_x_xxx_x___x_xx_____x;
                }
                formattings.Add(paragraph.______x_xx_xx_x__xxx____);
                characters.AddRange(paragraph.__x___xx_x_x_x___xxxxxx_);
            }
            __xx_xx______xxxxx__xxx = __x_xxx_x__x__x_xxxx_xx(formattings);
            __xx__x_x_x_x_xx_x__x_xx = _xx__x_x_x___x___x_xxxx_(characters);
        }

        /// <summary>
        /// Builds text from the paragraphs returned for the selection, using each paragraph's text
        /// with both flags false. A null collection gives an empty string. The bool only chooses
        /// which of two decoded separators is used.
        /// </summary>
        public string _x_x_xx_x_xxx_x_x__xxx__(_x_x___x_x____x_xxxxx_x _x__x__xx_x__xx_xx_____x, bool ___x_______x_x__xx__x_x)
        {
            var builder = new StringBuilder();
            var paragraphs = __xxx_xx_x_xxx_x____x__(_x__x__xx_x__xx_xx_____x);
            if (paragraphs != null)
            {
                foreach (var paragraph in paragraphs)
                {
                    builder.Append(paragraph.__xx_xxx_xxx_xx__xx_xx(false, false));
                    // The test is on the whole collection's size, so a single paragraph gets no
                    // separator, while three paragraphs get three, one after each including the
                    // last.
                    if (paragraphs.Count > 1)
                    {
                        if (___x_______x_x__xx__x_x)
                        {
                            builder.Append(__x_xxx___xxx___x_____xx("\u009C", "nß\u0001G\u0088Óä"));
                        }
                        else
                        {
                            builder.Append(__x_xxx___xxx___x_____xx("\u0095", "F\u0011\tUðÏ\u008B¯³"));
                        }
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Each nullable argument left null leaves that attribute unchanged. The edited text and
        /// the adjusted selection go to __xxx_x_xx_x_xxx_xx___x with two nulls and false.
        /// </summary>
        internal void _x____x____x_xx_x_x__xx(_x_x___x_x____x_xxxxx_x _xx_xx_xx_x___xx_x_xxx_x, __x_xx__xx__xxxxxxx__xx? _x_xx_x_x_xxx_x___x__x__ = null, __x_xxxx_xx__x? _x____x___xx__xx_xxxxxx = null, _xx_x_xxx___xx____xxxxxx? _xx__xx_xxx__x__xxxxxx__ = null, int? ___x__x___x____xxxx_xxx_ = null, int? _xx______xx__x___xxxx_x = null, string ___x____x_xx_xx__xxxxx__ = null, string _x_xx__x_x__x_x__xx_x_xx = null, SKColor? ___xx_xx_____x____x____x = null, SKColor? _____xx_______xxxx_x_x = null, bool? _xxx__xx__xx_xxx_xx_xx__ = null)
        {
            string text = _x__x_x___x__x_x____xx(_xx_xx_xx_x___xx_x_xxx_x, out _x_x___x_x____x_xxxxx_x selection, _x_xx_x_x_xxx_x___x__x__, _x____x___xx__xx_xxxxxx, _xx__xx_xxx__x__xxxxxx__, ___x__x___x____xxxx_xxx_, _xx______xx__x___xxxx_x, ___x____x_xx_xx__xxxxx__, _x_xx__x_x__x_x__xx_x_xx, ___xx_xx_____x____x____x, _____xx_______xxxx_x_x, _xxx__xx__xx_xxx_xx_xx__);
            __xxx_x_xx_x_xxx_xx___x(text, selection, null, null, false);
        }

        /// <summary>
        /// Edits the selection's paragraphs and characters in place and returns their joined text,
        /// with the adjusted selection in resultSelection. Character edits cover only the span from
        /// the first to the third flagged character, and spaces at the edges of each paragraph are
        /// skipped.
        /// </summary>
        private string _x__x_x___x__x_x____xx(_x_x___x_x____x_xxxxx_x selection, out _x_x___x_x____x_xxxxx_x resultSelection, __x_xx__xx__xxxxxxx__xx? toggle = null, __x_xxxx_xx__x? paragraphStyle = null, _xx_x_xxx___xx____xxxxxx? alignment = null, int? firstSize = null, int? secondSize = null, string firstText = null, string secondText = null, SKColor? foreColor = null, SKColor? backColor = null, bool? forceState = null)
        {
            // A selection whose positions pass this check is handed to the nested organizer's
            // formatter. forceState is not among the forwarded arguments, so the nested call gets
            // null for it.
            if (_xx___xx_x_x_xxxx_xx__x_._x___xxx____xx_xx___x__x(selection.__xxx___x_x____xxxx__, selection._x__x__x_x__x_x__x__xxx_))
            {
                return __xxxx_____xx____x_x___(selection, out resultSelection, organizer =>
                {
                    var text = organizer._xx_x_x_xxx__xxxxxxxxx_x._x__x_x___x__x_x____xx(organizer.____x__xxxxxx__x__x__xx_, out _x_x___x_x____x_xxxxx_x innerSelection, toggle, paragraphStyle, alignment, firstSize, secondSize, firstText, secondText, foreColor, backColor);
                    return new _xx_x_x_____x__x_x__xxxx()
                    {
                        ___x____xxxxxxxxx_______ = text,
                        _x_x_x____x_x___x_x_____ = innerSelection
                    };
                }, false);
            }

            var paragraphs = _x_xxx___xxx_____xx_x_(selection, false, false, false);
            // With no toggle this stays empty, so every TryGetValue below fails and isSet is
            // false.
            var currentStates = new Dictionary<__x_xx__xx__xxxxxxx__xx, bool>();
            if (toggle != null)
            {
                // The states are read from the paragraphs merged with the negated selection flag,
                // together with forceState. A true state makes the loop below turn that attribute
                // off; a false or missing state turns it on.
                currentStates = _x_x_xxx__x___xxx_xxx_xx(_x_x____xx_x___xxxx____x(paragraphs, !selection.______x__xx_xx__x____xx), selection, forceState);
            }
            // This counter is shared by all paragraphs and counts the flagged characters met so
            // far. At 0 the span has not started, at 1 or 2 it is open, and at 3 processing stops.
            int selectionCount = 0;
            foreach (____x___x___xx_x_x______ paragraph in paragraphs)
            {
                // When true, flagged characters in this paragraph are not edited, and paragraph
                // styles other than Normal and Code are not applied.
                bool skipSelected = selection.______x__xx_xx__x____xx && paragraph.__xxx_xx___x_x_x_x_xx_;
                // Paragraph-level changes go to paragraphs with _____xxxx_xx__xxxx_____ set, or to
                // paragraphs reached while the span is open. Because && binds tighter than ||, the
                // open-span test is the count being 1 or 2 at the paragraph's start.
                if (paragraph._____xxxx_xx__xxxx_____ || selectionCount > 0 && selectionCount < 3)
                {
                    if (paragraphStyle != null)
                    {
                        // Choosing any style first replaces the formatting object, discarding
                        // every value held on the old one. Alignment and sizes come back only if
                        // they are passed in below.
                        paragraph.______x_xx_xx_x__xxx____ = new __xx_x_x_xx_x_x__xx___xx();
                        if (!skipSelected && paragraphStyle != null)
                        {
                            switch (paragraphStyle)
                            {
                                case __x_xxxx_xx__x.H1:
                                    paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx = ___x_xxxxx_xxx__xxxxx_xx._xxx_xxxxxx___xx_x___;
                                    break;
                                case __x_xxxx_xx__x.H2:
                                    paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx = ___x_xxxxx_xxx__xxxxx_xx._x__x__xxxx__x__x_xx_x_x;
                                    break;
                                case __x_xxxx_xx__x.H3:
                                    paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx = ___x_xxxxx_xxx__xxxxx_xx.__xx_xxx__xx_x___xx_xx_;
                                    break;
                                case __x_xxxx_xx__x.H4:
                                    paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx = ___x_xxxxx_xxx__xxxxx_xx._xxx_xx_x___x_x_x____xx;
                                    break;
                                case __x_xxxx_xx__x.H5:
                                    paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx = ___x_xxxxx_xxx__xxxxx_xx.__xxx_xxxxx_xxxx__x_xxx_;
                                    break;
                                case __x_xxxx_xx__x.H6:
                                    paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx = ___x_xxxxx_xxx__xxxxx_xx.__x_xx__xx____x______xx_;
                                    break;
                                // BulletTodoOrDone and BulletTodo set the same value, and
                                // BulletDone sets the other one.
                                case __x_xxxx_xx__x.BulletTodoOrDone:
                                    paragraph.______x_xx_xx_x__xxx____._x_xxxxxx_xx_x_xxxxxx_x = ___xx___x_x__x_x_x___x__.__xx__x_xx__x_____xx___x;
                                    break;
                                case __x_xxxx_xx__x.BulletTodo:
                                    paragraph.______x_xx_xx_x__xxx____._x_xxxxxx_xx_x_xxxxxx_x = ___xx___x_x__x_x_x___x__.__xx__x_xx__x_____xx___x;
                                    break;
                                case __x_xxxx_xx__x.BulletDone:
                                    paragraph.______x_xx_xx_x__xxx____._x_xxxxxx_xx_x_xxxxxx_x = ___xx___x_x__x_x_x___x__.___x_xxxxx_x__xx___x_x__;
                                    break;
                                case __x_xxxx_xx__x.BulletUnordered:
                                    paragraph.______x_xx_xx_x__xxx____.___xxx____x__x___xx_ = true;
                                    break;
                                case __x_xxxx_xx__x.BulletOrdered:
                                    paragraph.______x_xx_xx_x__xxx____.__x_x_xxx___x___xxxxxx_x = 1;
                                    break;
                            }
                        }
                        // Normal and Code are applied even when skipSelected is true.
                        if (paragraphStyle != null)
                        {
                            switch (paragraphStyle)
                            {
                                case __x_xxxx_xx__x.Normal:
                                    paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx = ___x_xxxxx_xxx__xxxxx_xx.___x_x__x_____x_x___x___;
                                    break;
                                case __x_xxxx_xx__x.Code:
                                    paragraph.______x_xx_xx_x__xxx____._x_xxxx_x_xx_x_xxx_xx_xx = true;
                                    break;
                            }
                        }
                    }
                    if (alignment != null)
                    {
                        paragraph.______x_xx_xx_x__xxx____.___x_xxxx___x_xxx___xx__ = alignment.Value;
                    }
                    if (firstSize != null)
                    {
                        paragraph.______x_xx_xx_x__xxx____.___x_xxx__xxx_xxxx__xx = firstSize.Value;
                    }
                    if (secondSize != null)
                    {
                        paragraph.______x_xx_xx_x__xxx____._x_x__xxxxx___xxx_x__ = secondSize.Value;
                    }
                }

                // Edits run from the first to the last character whose value is not a space, so
                // leading and trailing spaces keep their state. A paragraph that is empty or holds
                // only spaces edits nothing and does not advance selectionCount.
                var first = paragraph.__x___xx_x_x_x___xxxxxx_.FirstOrDefault(candidate =>
                {
                    return candidate._x_x_xxx___x_xx_x_x__x != ' ';
                });
                if (first != null)
                {
                    var last = paragraph.__x___xx_x_x_x___xxxxxx_.LastOrDefault(candidate =>
                    {
                        return candidate._x_x_xxx___x_xx_x_x__x != ' ';
                    });
                    // IndexOf returns the first equal entry, which gives the range limits used in
                    // the loop.
                    int firstIndex = paragraph.__x___xx_x_x_x___xxxxxx_.IndexOf(first);
                    int lastIndex = paragraph.__x___xx_x_x_x___xxxxxx_.IndexOf(last);
                    for (int index = firstIndex; index <= lastIndex; index++)
                    {
                        var character = paragraph.__x___xx_x_x_x___xxxxxx_[index];
                        // A flagged character is counted before it is considered for editing. As a
                        // result the first and third flagged characters are both edited, unless
                        // skipSelected is true.
                        if (character._x_xx___xxxx___x_x__x_x)
                        {
                            selectionCount++;
                            if (skipSelected)
                            {
                                continue;
                            }
                        }
                        if (selectionCount != 0)
                        {
                            if (toggle != null)
                            {
                                switch (toggle)
                                {
                                    case __x_xx__xx__xxxxxxx__xx.______x__xxxxxx_xx____x_:
                                    {
                                        // With no recorded state the attribute is turned on; with
                                        // a recorded true it is turned off. Every character in the
                                        // span gets the same new value.
                                        bool isSet = currentStates.TryGetValue(__x_xx__xx__xxxxxxx__xx.______x__xxxxxx_xx____x_, out var state) && state;
                                        character.__x_x__xxxxx_x____xx____ = !isSet;
                                        break;
                                    }
                                    case __x_xx__xx__xxxxxxx__xx.___xx_x___xxxx_xx_x_x:
                                    {
                                        bool isSet = currentStates.TryGetValue(__x_xx__xx__xxxxxxx__xx.___xx_x___xxxx_xx_x_x, out var state) && state;
                                        character.___xxx_x_x_____xx_x___x = !isSet;
                                        break;
                                    }
                                    case __x_xx__xx__xxxxxxx__xx._x_xxx___xx_x_xxx_xx___:
                                    {
                                        bool isSet = currentStates.TryGetValue(__x_xx__xx__xxxxxxx__xx._x_xxx___xx_x_xxx_xx___, out var state) && state;
                                        character.__xx_xx_x__xxxxxxxx_x_ = !isSet;
                                        break;
                                    }
                                    case __x_xx__xx__xxxxxxx__xx.__xxx_xxxx_xx___xxx____x:
                                    {
                                        bool isSet = currentStates.TryGetValue(__x_xx__xx__xxxxxxx__xx.__xxx_xxxx_xx___xxx____x, out var state) && state;
                                        character._xxxx_xx__xx_x_______x = !isSet;
                                        break;
                                    }
                                    // When isSet is false, _x__xxxxxxxx_x__x__ is cleared and
                                    // _xx_x__x__x_x__x_xx__xx_ gets a delimiter from
                                    // _xx__x_x_xx___x__xx__x_x. When isSet is true, the string is
                                    // set to null, and the flag is set only for characters with a
                                    // non-null value that passes ____x__xxxxx_x__x__xx_x_; other
                                    // characters keep their flag.
                                    case __x_xx__xx__xxxxxxx__xx.____x_xxx__x__xxxxx___:
                                    {
                                        bool isSet = currentStates.TryGetValue(__x_xx__xx__xxxxxxx__xx.____x_xxx__x__xxxxx___, out var state) && state;
                                        if (!isSet)
                                        {
                                            character._x__xxxxxxxx_x__x__ = false;
                                        }
                                        else if (character._x_x_xxx___x_xx_x_x__x != null && _x_xxxx_x_x__x__xx___.____x__xxxxx_x__x__xx_x_(character._x_x_xxx___x_xx_x_x__x.Value))
                                        {
                                            character._x__xxxxxxxx_x__x__ = true;
                                        }
                                        character._xx_x__x__x_x__x_xx__xx_ = isSet ? null : _xx__x_x_xx___x__xx__x_x(character, paragraph);
                                        break;
                                    }
                                    // This toggle and the next one exclude each other.
                                    case __x_xx__xx__xxxxxxx__xx.____xx__xxx_x_x_____x:
                                    {
                                        bool isSet = currentStates.TryGetValue(__x_xx__xx__xxxxxxx__xx.____xx__xxx_x_x_____x, out var state) && state;
                                        character.___x______xx_xx_x_x_xxx = !isSet;
                                        // Turning this attribute on clears the other one; turning
                                        // it off leaves the other as it was.
                                        character.___xx_xx___x______x__xx_ = !character.___x______xx_xx_x_x_xxx && character.___xx_xx___x______x__xx_;
                                        break;
                                    }
                                    case __x_xx__xx__xxxxxxx__xx.___xx_xxxxx____xx_x___x:
                                    {
                                        bool isSet = currentStates.TryGetValue(__x_xx__xx__xxxxxxx__xx.___xx_xxxxx____xx_x___x, out var state) && state;
                                        character.___xx_xx___x______x__xx_ = !isSet;
                                        // Mirrors the case above: setting this attribute clears
                                        // ___x______xx_xx_x_x_xxx.
                                        character.___x______xx_xx_x_x_xxx = !character.___xx_xx___x______x__xx_ && character.___x______xx_xx_x_x_xxx;
                                        break;
                                    }
                                    // Ignores currentStates and clears four flags and the
                                    // delimiter string. ___x______xx_xx_x_x_xxx,
                                    // ___xx_xx___x______x__xx_ and _x__xxxxxxxx_x__x__ keep their
                                    // values.
                                    case __x_xx__xx__xxxxxxx__xx.___xxxx__xxxx_xx_x__x_x:
                                        character.__x_x__xxxxx_x____xx____ = false;
                                        character.___xxx_x_x_____xx_x___x = false;
                                        character.__xx_xx_x__xxxxxxxx_x_ = false;
                                        character._xxxx_xx__xx_x_______x = false;
                                        character._xx_x__x__x_x__x_xx__xx_ = null;
                                        break;
                                }
                            }
                            // A null argument leaves the text as it is, an empty string clears it
                            // to null, and any other value replaces it.
                            if (firstText != null)
                            {
                                character.___x_x_x___xx_xxx___x___ = firstText == "" ? null : firstText;
                            }
                            if (secondText != null)
                            {
                                character._xx__x_x_x___x____x = secondText == "" ? null : secondText;
                            }
                            if (foreColor != null)
                            {
                                character.__x__x_x__x_xxx___x__xx_ = foreColor.Value;
                            }
                            if (backColor != null)
                            {
                                character._xx_xx__xxxxxxx__xx__ = backColor.Value;
                            }
                            // Reaching the third flagged character ends the character loop right
                            // after that character is edited. The check below then ends the
                            // paragraph loop, so later paragraphs are left unchanged.
                            if (selectionCount == 3)
                            {
                                break;
                            }
                        }
                    }
                    if (selectionCount == 3)
                    {
                        break;
                    }
                }
            }
            // _xx__xx__x__x_xxxx_xx builds the pieces and the final selection from the edited
            // paragraphs, and the pieces are joined with a decoded separator.
            return string.Join(__x_xxx___xxx___x_____xx("\u008C", "+ñ\u008AÞ"), _xx__xx__x__x_xxxx_x_xx(paragraphs, out resultSelection));
        }

        /// <summary>
        /// Returns the delimiter string for a character in a paragraph. It reuses the left
        /// neighbour's string when that one is non-null. Otherwise it builds a run of backticks one
        /// longer than the longest run of backticks inside the paragraph's flagged span.
        /// </summary>
        private string _xx__x_x_xx___x__xx__x_x(__xxxxxxxx_xx_xxx_x_x_x_ character, ____x___x___xx_x_x______ paragraph)
        {
            var characters = paragraph.__x___xx_x_x_x___xxxxxx_;
            int index = characters.IndexOf(character);
            // Reusing a non-null left neighbour lets consecutive characters share one delimiter. A
            // character at index 0, or one not found in the list, always gets a newly built one.
            if (index > 0 && characters[index - 1]._xx_x__x__x_x__x_xx__xx_ != null)
            {
                return characters[index - 1]._xx_x__x__x_x__x_xx__xx_;
            }

            // This count restarts for the paragraph, unlike the caller's shared count. The scan
            // covers the span from the paragraph's first flagged character through its third,
            // whichever character was passed in.
            int selectionCount = 0;
            int run = 0;
            int longestRun = 0;
            foreach (var current in characters)
            {
                if (current._x_xx___xxxx___x_x__x_x)
                {
                    selectionCount++;
                }
                if (selectionCount != 0)
                {
                    // Any character other than a backtick ends the current run; longestRun keeps
                    // the maximum seen.
                    if (current._x_x_xxx___x_xx_x_x__x == '`')
                    {
                        run++;
                        if (run > longestRun)
                        {
                            longestRun = run;
                        }
                    }
                    else
                    {
                        run = 0;
                    }
                    if (selectionCount == 3)
                    {
                        break;
                    }
                }
            }
            // Example: a span reading a``b`c has runs of 2 and 1, so longestRun is 2 and three
            // backticks are returned. A span with no backticks gives a single one.
            return new string('`', longestRun + 1);
        }
    }
}
