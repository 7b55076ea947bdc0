/*
 * Reports and changes the formatting of text content. One method finds the paragraph style and
 * character formatting at a position or across a selection, another joins paragraph text, and a
 * pair applies paragraph and character formatting to a marked span and then renders the paragraphs
 * back to a string. The formatting methods first check whether the text belongs to an organizer
 * object. If it does, they rerun themselves on the organizer's inner object through a callback and
 * carry the results out through captured locals. Otherwise they work on the paragraph list from
 * `_______xx_xxx___xxx___x_`, where characters flagged `_xxx____x_x______xx_xx` mark a span:
 * changes apply once the first marker has been seen and stop at the third.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SkiaSharp;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public partial class _x__x__xxx_x_x_x_x__xxx_
    {
        /// <summary>
        /// Produces the style and character formatting for the given text, trying each source in
        /// turn: the early-exit guard, organizer delegation, the table case, the single-position
        /// case, and finally merging over all selected paragraphs. Each branch assigns both out
        /// values before returning.
        /// </summary>
        public void _xxxxxxx_xx__xx__xx_____(_xx_x_x___x____xxx_x_x_ _xxx_x___xxxx_xxx_x___, out _xxx_x____xx_xx_x_x___x ___x__x_____x__x_x__, out ___x__x_x_xx_x__xx___x__ _x__x__x__x__x_x___x_xxx)
        {
            // The text's own flag, or an index outside 0 through the helper's returned limit,
            // yields empty results. An index equal to that limit still passes. The
            // non-short-circuit `|` means the range comparison is evaluated even when the flag is
            // already true.
            if (_xxx_x___xxxx_xxx_x___.___xx_xxxx_x_____xxx___x | (_xxx_x___xxxx_xxx_x___._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_ < 0 || _xxx_x___xxxx_xxx_x___._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_ > __xx____xx_x_x___xxxx_._x_x__xxx_xx___x____xxx_(_xxx_x___xxxx_xxx_x___._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_)))
            {
                // Both out parameters must be assigned before returning, so empty defaults are
                // handed back instead of leaving them unset.
                ___x__x_____x__x_x__ = new();
                _x__x__x__x__x_x___x_xxx = new(null, false);
                return;
            }

            // The third argument is the negation of the text's `_x__x_x_xx_xx_x_xx_` flag. The
            // same flag later chooses between the single-position branch and the merging branch.
            var paragraphs = _______xx_xxx___xxx___x_(_xxx_x___xxxx_xxx_x___, false, false, !_xxx_x___xxxx_xxx_x___._x__x_x_xx_xx_x_xx_);

            _xx_x_x___x____xxx_x_x_ organizerText;
            // When the text is served by an organizer, the query runs against the organizer's
            // inner object, and this object's paragraphs are not consulted.
            if (_____xx____xx_xx_x_xx_xx._xx_xx_x_x___xx__x_._____x_xxx___x_x_x__x_x(_xxx_x___xxxx_xxx_x___._x__x_x___xxx___x_x_x_x_, _xxx_x___xxxx_xxx_x___.__x__x_x__xxxx__xx__xx_))
            {
                // Placeholders are needed because the lambda's out variables can't escape the
                // lambda. The callback copies them into these captured locals.
                _xxx_x____xx_xx_x_x___x style = new();
                ___x__x_x_xx_x__xx___x__ character =
                    new(null, false);
                _xxx___xx_x______xx__xx(_xxx_x___xxxx_xxx_x___, out organizerText, (organizer) =>
                {
                    // Recursive call to this same method on the organizer's inner object. This
                    // lets nested organizers resolve down to a plain object.
                    organizer._xx___xx_xxxxxx_x__xx__._xxxxxxx_xx__xx__xx_____(
                        organizer._xxx_____x___xxxx_xxx,
                        out var innerStyle,
                        out var innerCharacter);
                    style = innerStyle;
                    character = innerCharacter;
                    // The callback's return value carries nothing here; the results travel only
                    // through the captured `style` and `character` locals.
                    return default(__x_xx_xx_xxxxx__x___xx);
                }, false);

                ___x__x_____x__x_x__ = style;
                _x__x__x__x__x_x___x_xxx = character;
                return;
            }

            _x_xxx_x__xxx_x__x_x_xxx table;
            // Table case: the formatting is read from the text of the cells in the selected range
            // rather than from the paragraphs.
            if (_____xx____xx_xx_x_xx_xx._xxxx_xx________xx__x(_xxx_x___xxxx_xxx_x___))
            {
                table = new(_xxx_x___xxxx_xxx_x___._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_, _____xx____xx_xx_x_xx_xx,
                    _____xx____xx_xx_x_xx_xx._xx__xx__x_x____x_xx_xxx(
                        _xxx_x___xxxx_xxx_x___._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_), false);
                // Fills the row and column bounds of the selection. These bounds drive the nested
                // loops below.
                _____xx____xx_xx_x_xx_xx._xxx__xxx__x_x__xx____(_xxx_x___xxxx_xxx_x___._x__x_x___xxx___x_x_x_x_,
                    _xxx_x___xxxx_xxx_x___.__x__x_x__xxxx__xx__xx_, out int firstRow,
                    out int firstColumn, out int lastRow, out int lastColumn);
                List<string> cellTexts = new();
                // Rows run from firstRow - 1 up to lastRow - 1, while columns include both
                // firstColumn and lastColumn. For example, firstRow 2, lastRow 3, firstColumn 1,
                // lastColumn 2 visits rows 1 and 2 and columns 1 and 2, giving four cells.
                for (int iRow = firstRow - 1; iRow < lastRow; iRow++)
                {
                    for (int iCol = firstColumn; iCol <= lastColumn; iCol++)
                    {
                        // Each cell's value is converted to a string and collected in row-major
                        // order, so the joined text keeps the table's reading order.
                        var value = _xxxx_xxx___xxxx____x__x._xxx__x__x_x__xxx_xxxxx_(table.__x__x_xx__xxx_____xxx(iRow, iCol), null);
                        cellTexts.Add(value);
                    }
                }

                _xxx_x____xx_xx_x_x___x style = new();
                ___x__x_x_xx_x__xx___x__ character =
                    new(null, false);
                // The cell texts are joined with a decoded separator and handed to the utility
                // together with a callback. The callback queries the resulting organizer's inner
                // object with this same method, so a table's formatting is computed as if its
                // cells were ordinary text.
                IxlerioUtils.__xxx___x_____xx_x_x__x_(
                    string.Join(_x_xx_x__x__x__x____("#", ""), cellTexts),
                    false,
                    (organizer) =>
                    {
                        organizer._xx___xx_xxxxxx_x__xx__._xxxxxxx_xx__xx__xx_____(
                            organizer._xxx_____x___xxxx_xxx,
                            out var innerStyle, out var innerCharacter);
                        style = innerStyle;
                        character = innerCharacter;
                    });
                ___x__x_____x__x_x__ = style;
                _x__x__x__x__x_x___x_xxx = character;
                return;
            }

            ___x__x_x_xx_x__xx___x__ firstCharacter;
            // Single-position case: when the flag is false, formatting comes from the first
            // paragraph and its first marker character. This requires at least one paragraph to be
            // present.
            if (!_xxx_x___xxxx_xxx_x___._x__x_x_xx_xx_x_xx_)
            {
                // The first flagged character supplies the character formatting at this position.
                firstCharacter =
                    paragraphs[0]._____x____xx_x_xx_xxx.FirstOrDefault(ch =>
                        ch._xxx____x_x______xx_xx);
                // A missing marker means there is no position to read. This is treated as an error
                // rather than returning defaults.
                if (firstCharacter == null)
                {
                    throw new Exception(
                        _x_xx_x__x__x__x____("ÙÀÆÁÙÉä\u00AD»·\u0084Ç\u008D\u0080\u008Ewd`9OEDP_7j86\u007F\0\u0002\u0006\u0016ãýäòú\u0085ØÖÂµè£¿³\u0081Ë\u0085\u0091hdj6zA_FP. n33\u0011\u0007\u0010\u000C\u000Bïãó»ÑÝÑÃÛë", "JrñëÈÖ¸G\u00ADz"));
                }

                // When the helper accepts the paragraph's `_x___x___xxxxx___x_x_xx` value, the
                // paragraph style's `_xx__x_xx__xx____x_x_` is refreshed from the organizer-level
                // style before the style is returned.
                if (__xx____xx_x_x___xxxx_._x_xxx_x__xxx_x_xxx__xx(paragraphs[0]
                        ._x___x___xxxxx___x_x_xx))
                {
                    var organizerStyle =
                        _____xx____xx_xx_x_xx_xx._xx__xx__x_x____x_xx_xxx(_xxx_x___xxxx_xxx_x___
                            ._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_);
                    paragraphs[0]
                        ._xxx____xx__x__xx___x_x_._xx__x_xx__xx____x_x_ = organizerStyle._xx_x_____xx_xxx__xxxxxx;
                }

                // The first paragraph's style object itself is returned, so the assignment just
                // above is visible to the caller.
                ___x__x_____x__x_x__ = paragraphs[0]._xxx____xx__x__xx___x_x_;
                _x__x__x__x__x_x___x_xxx = firstCharacter;
                return;
            }

            // Selection case: every selected paragraph contributes its style and all of its
            // characters, and these are merged further down.
            var selectedParagraphs =
                _x_x___x_x_x_xx____x___(paragraphs, false);
            List<_xxx_x____xx_xx_x_x___x> styles = new();
            List<___x__x_x_xx_x__xx___x__> characters = new();
            foreach (____x_x___x__xxxx__x_xx paragraph in selectedParagraphs)
            {
                // Applies the same refresh as the single-position branch, but derives the
                // organizer style from the paragraph's own value instead of the text's sub-object.
                if (__xx____xx_x_x___xxxx_._x_xxx_x__xxx_x_xxx__xx(paragraph._x___x___xxxxx___x_x_xx))
                {
                    var organizerStyle =
                        _____xx____xx_xx_x_xx_xx._xx__xx__x_x____x_xx_xxx(paragraph
                            ._x___x___xxxxx___x_x_xx);
                    paragraph._xxx____xx__x__xx___x_x_._xx__x_xx__xx____x_x_ = organizerStyle._xx_x_____xx_xxx__xxxxxx;
                }

                styles.Add(paragraph._xxx____xx__x__xx___x_x_);
                // Every character of each paragraph is included, not just those between markers;
                // the merge helper receives the full set.
                characters.AddRange(paragraph._____x____xx_x_xx_xxx);
            }

            // The two helpers reduce the collected lists to a single style and a single character
            // formatting describing the whole selection.
            ___x__x_____x__x_x__ = __x_xxx___x_x___x__xxxx(styles);
            _x__x__x__x__x_x___x_xxx = __xx_x____xx_xx_x__xx_x(characters);
        }

        /// <summary>
        /// Builds plain text from the paragraphs returned by `_xx___x_x_x_xx__xx__xxx`. A null list
        /// yields an empty string.
        /// </summary>
        public string ___xx_xx_x__x_xx_xx_xx_(_xx_x_x___x____xxx_x_x_ ____x___x_xx__x_xxxxx_x,
            bool ____xx__x__xxxxx_xx___)
        {
            StringBuilder? builder = new();
            var paragraphs = _xx___x_x_x_xx__xx__xxx(____x___x_xx__x_xxxxx_x);
            if (paragraphs != null)
            {
                foreach (var paragraph in paragraphs)
                {
                    builder.Append(paragraph._xx_x_xx_x____x__xxxx(false, false));
                    // With two or more paragraphs, a separator follows every paragraph, including
                    // the last. The boolean parameter chooses which separator is used. A single
                    // paragraph gets no separator.
                    if (paragraphs.Count > 1)
                    {
                        if (____xx__x__xxxxx_xx___)
                        {
                            builder.Append(_x_xx_x__x__x__x____("Ã", "S\u008Bo{ì<;\u0093ÚCøµÙ;zn"));
                        }
                        else
                        {
                            builder.Append(_x_xx_x__x__x__x____("\u0004", "Â¾)yA0\u007F÷µ"));
                        }
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Applies the requested formatting, which produces rendered text and an updated text
        /// object, and then passes both to `___xx_______x__xxx___x__` with fixed null and false
        /// arguments.
        /// </summary>
        internal void __x_____xxxx_x_xx__x_(_xx_x_x___x____xxx_x_x_ _xx__xxxx_x________xxxxx,
            _x__x_xxxx__x___x_x_xx_? _x____x__xxx____x_xx__x_ = null,
            _xxx_x__xxx_____x_xx__? ___x___xx__x_xxxxx_xxx_ = null,
            __x__x__xxxxxx_xx___xxxx? _xxxxx__x_x_x_xx__x__xxx = null, int? __x_xx__x_xx__xxx = null,
            int? _x___xxxxxxxxx__x__xxx = null, string? _xxxx__xx_xx_xx_xxxx__x = null,
            string? _xxxxx_x__xxx_xxx__xx_x = null, SKColor? _____xx_xxx_xxx_x_x_xx__ = null,
            SKColor? ___x_xx_x_xx___xxx_x___ = null, bool? _____xxxxxx_xxx_x____ = null)
        {
            _xx_x_x___x____xxx_x_x_ resultText;
            var markdown = ___xxx_xxx____x__xxx_xx_(_xx__xxxx_x________xxxxx, out resultText, _x____x__xxx____x_xx__x_,
                ___x___xx__x_xxxxx_xxx_, _xxxxx__x_x_x_xx__x__xxx, __x_xx__x_xx__xxx,
                _x___xxxxxxxxx__x__xxx, _xxxx__xx_xx_xx_xxxx__x, _xxxxx_x__xxx_xxx__xx_x,
                _____xx_xxx_xxx_x_x_xx__, ___x_xx_x_xx___xxx_x___, _____xxxxxx_xxx_x____);
            ___xx_______x__xxx___x__(markdown, resultText, null, null, false);
        }

        /// <summary>
        /// Applies paragraph and character formatting to the marked span and returns the paragraphs
        /// rendered to a string. The rebuilt text object is returned through the out parameter.
        /// Each optional parameter left null leaves its property unchanged.
        /// </summary>
        private string ___xxx_xxx____x__xxx_xx_(_xx_x_x___x____xxx_x_x_ ____xxx___x_xxxx__x, out _xx_x_x___x____xxx_x_x_ ______xx__xx_xx_______,
            _x__x_xxxx__x___x_x_xx_? _xxx__x__x___xxx___xxxx = null,
            _xxx_x__xxx_____x_xx__? ___x_xx_xxx_x_xxxxx__x_ = null,
            __x__x__xxxxxx_xx___xxxx? _x_xxx_____xxxx_xx_x_x_ = null, int? ___xxx_x_x____x_xxx__x = null,
            int? _xx_xx_xxxxxxx____x_x__x = null, string? ___x___x_x_xx______x___ = null,
            string? __xx_xx__xxxxxx___x_x_ = null, SKColor? ____x_xxx_x__x_____x_x_ = null,
            SKColor? __x_xx__x__x__xxxxx_____ = null, bool? __xxx__xx_xx___x_x__xx = null)
        {
            if (__xx____xx_x_x___xxxx_._____x_xxx___x_x_x__x_x(____xxx___x_xxxx__x._x__x_x___xxx___x_x_x_x_, ____xxx___x_xxxx__x.__x__x_x__xxxx__xx__xx_))
            {
                // Organizer case: the work is done recursively on the inner object. The callback
                // packs the returned string and the inner text into the object it returns. The
                // final bool parameter is not forwarded, so the inner call receives its default of
                // null.
                return _xxx___xx_x______xx__xx(____xxx___x_xxxx__x, out ______xx__xx_xx_______,
                    (organizer) =>
                    {
                        var result = organizer._xx___xx_xxxxxx_x__xx__.___xxx_xxx____x__xxx_xx_(
                            organizer._xxx_____x___xxxx_xxx, out var organizerText, _xxx__x__x___xxx___xxxx,
                            ___x_xx_xxx_x_xxxxx__x_, _x_xxx_____xxxx_xx_x_x_, ___xxx_x_x____x_xxx__x,
                            _xx_xx_xxxxxxx____x_x__x, ___x___x_x_xx______x___, __xx_xx__xxxxxx___x_x_,
                            ____x_xxx_x__x_____x_x_, __x_xx__x__x__xxxxx_____);

                        return new()
                        {
                            _xx___x___________x_xxxx = result,
                            _xx____xx___xxxx____ = organizerText
                        };
                    }, false);
            }

            // The paragraphs are fetched with all three flags false, so the loop sees the full
            // paragraph list. The selection flag matters only when the option states are computed.
            List<____x_x___x__xxxx__x_xx> paragraphs =
                _______xx_xxx___xxx___x_(____xxx___x_xxxx__x, false, false, false);

            Dictionary<_x__x_xxxx__x___x_x_xx_, bool> optionStates;
            // Option states are gathered only when a character option was requested. The selected
            // paragraphs and the bool parameter feed that calculation. Without an option, the
            // empty dictionary makes every lookup below read as false.
            if (_xxx__x__x___xxx___xxxx != null)
            {
                optionStates = _xxxx___x_x_x_x__x_x_x_(
                    _x_x___x_x_x_xx____x___(paragraphs,
                        !____xxx___x_xxxx__x._x__x_x_xx_xx_x_xx_), ____xxx___x_xxxx__x, __xxx__xx_xx___x_x__xx);
            }
            else
            {
                optionStates = new();
            }

            // Counts marker characters across all paragraphs, not per paragraph. A value of 1 or 2
            // means the scan is inside the span, and 3 ends it.
            int pCount = 0;
            foreach (____x_x___x__xxxx__x_xx paragraph in paragraphs)
            {
                // Quote handling applies only when the text-level flag and the paragraph's own
                // flag are both set.
                var isQuote = ____xxx___x_xxxx__x._x__x_x_xx_xx_x_xx_ &&
                              paragraph.__xx__x___x_xxx_xxxx_xx;

                // Paragraph formatting applies to paragraphs that carry the flag or that begin
                // while the span is open. For example, if the span opened in the previous
                // paragraph, pCount is 1 here and this paragraph is restyled too. `&&` binds
                // tighter than `||`, so the range test is grouped on its own.
                if (paragraph.___x_xxxx_xxx__xx___xxxx || pCount > 0 && pCount < 3)
                {
                    // If we are providing formatting options, we will create a completely new style
                    // and build it from scratch
                    if (___x_xx_xxx_x_xxxxx__x_ != null)
                    {
                        // Replacing the style with a fresh object drops every earlier paragraph
                        // property, so any alignment or spacing wanted must be passed in the later
                        // parameters.
                        paragraph._xxx____xx__x__xx___x_x_ = new();

                        // Heading and bullet kinds are skipped for quotes, which keep their plain
                        // new style. Normal and Code, in the next switch, still apply to quotes.
                        if (!isQuote && ___x_xx_xxx_x_xxxxx__x_.HasValue)
                        {
                            switch (___x_xx_xxx_x_xxxxx__x_)
                            {
                                case _xxx_x__xxx_____x_xx__.H1:
                                    paragraph._xxx____xx__x__xx___x_x_.__x___x_x_x_____xxxx_xxx =
                                        _x_xx_xxxxxx_xxx__x__.__x_xxxx__x__x___x_x__;
                                    break;
                                case _xxx_x__xxx_____x_xx__.H2:
                                    paragraph._xxx____xx__x__xx___x_x_.__x___x_x_x_____xxxx_xxx =
                                        _x_xx_xxxxxx_xxx__x__._x_x_xx_xxx_x____xx__xxx;
                                    break;
                                case _xxx_x__xxx_____x_xx__.H3:
                                    paragraph._xxx____xx__x__xx___x_x_.__x___x_x_x_____xxxx_xxx =
                                        _x_xx_xxxxxx_xxx__x__.__xx____x___xx_xxx__;
                                    break;
                                case _xxx_x__xxx_____x_xx__.H4:
                                    paragraph._xxx____xx__x__xx___x_x_.__x___x_x_x_____xxxx_xxx =
                                        _x_xx_xxxxxx_xxx__x__._xx_x______xx__x___xx_x;
                                    break;
                                case _xxx_x__xxx_____x_xx__.H5:
                                    paragraph._xxx____xx__x__xx___x_x_.__x___x_x_x_____xxxx_xxx =
                                        _x_xx_xxxxxx_xxx__x__._xxxx______xx__x_xxx_x_;
                                    break;
                                case _xxx_x__xxx_____x_xx__.H6:
                                    paragraph._xxx____xx__x__xx___x_x_.__x___x_x_x_____xxxx_xxx =
                                        _x_xx_xxxxxx_xxx__x__.___x____xxxx_____xxx_;
                                    break;
                                case _xxx_x__xxx_____x_xx__.BulletTodoOrDone:
                                    paragraph._xxx____xx__x__xx___x_x_.____xx_x_x___xx__x_x___ =
                                        __x_x_xx___x_xxx___xxx_._xxxx___xxxxxxxx____xx__;
                                    break;
                                case _xxx_x__xxx_____x_xx__.BulletTodo:
                                    paragraph._xxx____xx__x__xx___x_x_.____xx_x_x___xx__x_x___ =
                                        __x_x_xx___x_xxx___xxx_._xxxx___xxxxxxxx____xx__;
                                    break;
                                case _xxx_x__xxx_____x_xx__.BulletDone:
                                    paragraph._xxx____xx__x__xx___x_x_.____xx_x_x___xx__x_x___ =
                                        __x_x_xx___x_xxx___xxx_._x_x__xxx_x_xx_x_____x_x;
                                    break;
                                case _xxx_x__xxx_____x_xx__.BulletUnordered:
                                    paragraph._xxx____xx__x__xx___x_x_.__x_x_xx____x__x_xxx_x = true;
                                    break;
                                case _xxx_x__xxx_____x_xx__.BulletOrdered:
                                    // Ordered lists start numbering at 1.
                                    paragraph._xxx____xx__x__xx___x_x_.____xxxx_xx_x_xx_xx_x__x = 1;
                                    break;
                            }
                        }

                        if (___x_xx_xxx_x_xxxxx__x_ != null)
                        {
                            switch (___x_xx_xxx_x_xxxxx__x_)
                            {
                                case _xxx_x__xxx_____x_xx__.Normal:
                                    paragraph._xxx____xx__x__xx___x_x_.__x___x_x_x_____xxxx_xxx =
                                        _x_xx_xxxxxx_xxx__x__.___x_xxxxx___xxx_xxx___;
                                    break;
                                case _xxx_x__xxx_____x_xx__.Code:
                                    paragraph._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx =
                                        true;
                                    break;
                            }
                        }
                    }

                    // These three overrides run whether or not a format kind was given. They are
                    // applied after any style reset, so they are not lost.
                    if (_x_xxx_____xxxx_xx_x_x_ != null)
                    {
                        paragraph._xxx____xx__x__xx___x_x_._xx__x_xx__xx____x_x_ =
                            _x_xxx_____xxxx_xx_x_x_.Value;
                    }

                    if (___xxx_x_x____x_xxx__x != null)
                    {
                        paragraph._xxx____xx__x__xx___x_x_._xxxxx_x_xxx__xx_x___xx_ =
                            ___xxx_x_x____x_xxx__x.Value;
                    }

                    if (_xx_xx_xxxxxxx____x_x__x != null)
                    {
                        paragraph._xxx____xx__x__xx___x_x_._x_xx_____x____x_xxxxx__ =
                            _xx_xx_xxxxxxx____x_x__x.Value;
                    }
                }

                // The walk is limited to the first and last characters whose value isn't a space.
                // Leading and trailing spaces are never changed, and a paragraph made only of
                // spaces is skipped.
                var startMarkdown = paragraph._____x____xx_x_xx_xxx.FirstOrDefault(
                    ch =>
                        ch.___xx_xx_x_x_xxxxx_x__ != ' ');
                if (startMarkdown != null)
                {
                    // The positions come from IndexOf on the matched objects, so `i` runs over the
                    // trimmed range, both ends included.
                    var endMarkdown = paragraph._____x____xx_x_xx_xxx.LastOrDefault(
                        ch =>
                            ch.___xx_xx_x_x_xxxxx_x__ != ' ');
                    int startIndex =
                        paragraph._____x____xx_x_xx_xxx.IndexOf(startMarkdown);
                    for (int endIndex = paragraph._____x____xx_x_xx_xxx.IndexOf(endMarkdown), i = startIndex;
                         i <= endIndex;
                         i++)
                    {
                        var character = paragraph._____x____xx_x_xx_xxx[i];
                        if (character._xxx____x_x______xx_xx)
                        {
                            pCount++;
                            // In a quote the marker is counted but not formatted. This `continue`
                            // also skips the pCount == 3 check below, so the paragraph-level check
                            // after the loop ends the work instead.
                            if (isQuote) continue;
                        }

                        // Characters are changed only after the first marker, and never inside a
                        // paragraph styled as code.
                        if (pCount != 0 && !paragraph._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx)
                        {
                            if (_xxx__x__x___xxx___xxxx != null)
                            {
                                bool optionSet;
                                switch (_xxx__x__x___xxx___xxxx)
                                {
                                    case _x__x_xxxx__x___x_x_xx_.__x_xx_xxxxx____xx_x_xx_:
                                        // The dictionary acts as a toggle. A recorded true clears
                                        // the attribute, while a false or missing entry sets it.
                                        // The cases below follow this pattern, except where noted.
                                        optionSet =
                                            optionStates.ContainsKey(_x__x_xxxx__x___x_x_xx_.__x_xx_xxxxx____xx_x_xx_) &&
                                            optionStates[_x__x_xxxx__x___x_x_xx_.__x_xx_xxxxx____xx_x_xx_];
                                        character._xxx_xxxxx_x_x_x_x_x__ = !optionSet;
                                        break;
                                    case _x__x_xxxx__x___x_x_xx_._x____xx__x_x_x_x___xxxx:
                                        optionSet = optionStates.ContainsKey(_x__x_xxxx__x___x_x_xx_._x____xx__x_x_x_x___xxxx) &&
                                                    optionStates[_x__x_xxxx__x___x_x_xx_._x____xx__x_x_x_x___xxxx];
                                        character._xx_xxx_____xxxx_xxx_xxx = !optionSet;
                                        break;
                                    case _x__x_xxxx__x___x_x_xx_._x____xxx___xxx__x___x_:
                                        optionSet =
                                            optionStates.ContainsKey(_x__x_xxxx__x___x_x_xx_._x____xxx___xxx__x___x_) &&
                                            optionStates[_x__x_xxxx__x___x_x_xx_._x____xxx___xxx__x___x_];
                                        character.__xxx_xx_x_xx__xxxxxxxx =
                                            !optionSet;
                                        break;
                                    case _x__x_xxxx__x___x_x_xx_.___xx_x_xx__xxxxx_xx_xxx:
                                        optionSet =
                                            optionStates.ContainsKey(_x__x_xxxx__x___x_x_xx_.___xx_x_xx__xxxxx_xx_xxx) &&
                                            optionStates[_x__x_xxxx__x___x_x_xx_.___xx_x_xx__xxxxx_xx_xxx];
                                        character._xx_x_x_xxx____xxx_x_xxx =
                                            !optionSet;
                                        break;
                                    case _x__x_xxxx__x___x_x_xx_._x_x__x_____xx____x_x_x_:
                                        optionSet =
                                            optionStates.ContainsKey(_x__x_xxxx__x___x_x_xx_._x_x__x_____xx____x_x_x_) &&
                                            optionStates[_x__x_xxxx__x___x_x_xx_._x_x__x_____xx____x_x_x_];
                                        // This case runs the other way. A true state sets
                                        // `_xx_____xxx_____x_x_xx_x` only on characters the helper
                                        // accepts (characters with no value are never marked) and
                                        // clears the stored fence string. A false state clears the
                                        // flag and computes a fence string with
                                        // `__xx__x_x__xxxxxx___x_x_`.
                                        if (optionSet)
                                        {
                                            if (character.___xx_xx_x_x_xxxxx_x__ != null &&
                                                _xxxx_xxx___xxxx____x__x._x_x__xxx_xx_x_x_____xx(
                                                    character.___xx_xx_x_x_xxxxx_x__.Value))
                                            {
                                                character._xx_____xxx_____x_x_xx_x = true;
                                            }
                                        }
                                        else
                                        {
                                            character._xx_____xxx_____x_x_xx_x = false;
                                        }

                                        character._xxx_x___x_xx___xxx___x =
                                            optionSet
                                                ? null
                                                : __xx__x_x__xxxxxx___x_x_(character, paragraph);
                                        break;
                                    case _x__x_xxxx__x___x_x_xx_.___xx____xx___x_x_x__x_x:
                                        optionSet = optionStates.ContainsKey(_x__x_xxxx__x___x_x_xx_.___xx____xx___x_x_x__x_x) &&
                                                    optionStates[_x__x_xxxx__x___x_x_xx_.___xx____xx___x_x_x__x_x];
                                        // These two flags exclude each other. Setting this one
                                        // clears the other, while clearing it leaves the other as
                                        // it was.
                                        character._x__xxx_xx___x__xx_xxx_x =
                                            !optionSet;
                                        character._xxxx___x__xx__x__xx____ = !character._x__xxx_xx___x__xx_xxx_x &&
                                                                             character._xxxx___x__xx__x__xx____;
                                        break;
                                    case _x__x_xxxx__x___x_x_xx_._xxxx___xx_xx_______x_xx:
                                        optionSet =
                                            optionStates.ContainsKey(_x__x_xxxx__x___x_x_xx_._xxxx___xx_xx_______x_xx) &&
                                            optionStates[_x__x_xxxx__x___x_x_xx_._xxxx___xx_xx_______x_xx];
                                        // This is the mirror of the previous case. Setting this
                                        // flag clears `_x__xxx_xx___x__xx_xxx_x`.
                                        character._xxxx___x__xx__x__xx____ = !optionSet;
                                        character._x__xxx_xx___x__xx_xxx_x = !character._xxxx___x__xx__x__xx____ &&
                                                                             character._x__xxx_xx___x__xx_xxx_x;
                                        break;
                                    case _x__x_xxxx__x___x_x_xx_.____xxxxx_xxxxx_xx_xxxx_:
                                        // Resets every character attribute handled by this switch,
                                        // without consulting the option states.
                                        character._xxx_xxxxx_x_x_x_x_x__ = false;
                                        character._xx_xxx_____xxxx_xxx_xxx = false;
                                        character.__xxx_xx_x_xx__xxxxxxxx = false;
                                        character._xx_x_x_xxx____xxx_x_xxx = false;
                                        character._x__xxx_xx___x__xx_xxx_x = false;
                                        character._xxxx___x__xx__x__xx____ = false;
                                        character._xxx_x___x_xx___xxx___x = null;
                                        break;
                                }
                            }

                            // Then any style transforms that the caller asked for
                            if (___x___x_x_xx______x___ != null)
                            {
                                // An empty string clears the value back to null, a non-empty
                                // string sets it, and null leaves it unchanged. The next block
                                // follows the same rule.
                                character._x____x_x_xxxx__xxxxxxx =
                                    ___x___x_x_xx______x___ == ""
                                        ? null
                                        : ___x___x_x_xx______x___;
                            }

                            if (__xx_xx__xxxxxx___x_x_ != null)
                            {
                                character.___xx_x_x_x_x__x =
                                    __xx_xx__xxxxxx___x_x_ == "" ? null : __xx_xx__xxxxxx___x_x_;
                            }

                            if (____x_xxx_x__x_____x_x_ != null)
                            {
                                character.__xx__x_xx___xxxxx = ____x_xxx_x__x_____x_x_.Value;
                            }

                            if (__x_xx__x__x__xxxxx_____ != null)
                            {
                                character._x_xxxx__xx_x___xxxx_x_ = __x_xx__x__x__xxxxx_____.Value;
                            }

                            // Reaching the third marker ends the span. The inner break stops this
                            // paragraph, and the matching check after the loop stops the paragraph
                            // loop as well.
                            if (pCount == 3)
                            {
                                break;
                            }
                        }
                    }

                    if (pCount == 3)
                    {
                        break;
                    }
                }
            }

            // The paragraphs, now mutated in place, are rendered and joined with a decoded
            // separator. The rebuilt text object comes back through the out parameter.
            return string.Join(_x_xx_x__x__x__x____("Ú", "îú¦@¬\u008Cu\u0086"),
                _xx__x_____xx_xx______(paragraphs, out ______xx__xx_xx_______));
        }

        /// <summary>
        /// Returns the fence string for a character. It reuses the previous character's fence when
        /// there is one; otherwise it builds a run of backticks one longer than the longest run
        /// found in the paragraph's span, so the fence can't be closed early by text inside it.
        /// </summary>
        private string __xx__x_x__xxxxxx___x_x_(___x__x_x_xx_x__xx___x__ _x__x__xx_x__xxxx____x__,
            ____x_x___x__xxxx__x_xx ______xx____x_xxxxx_____)
        {
            var characters =
                ______xx____x_xxxxx_____._____x____xx_x_xx_xxx;
            var i = characters.IndexOf(_x__x__xx_x__xxxx____x__);
            // Neighbouring characters share one fence. The first character, or one not found in
            // the list, always computes its own.
            if (i > 0 && characters[i - 1]._xxx_x___x_xx___xxx___x != null)
                return characters[i - 1]._xxx_x___x_xx___xxx___x;

            int pCount = 0;
            int max = 0;
            int current = 0;
            // The scan covers the whole paragraph from its first marker to its third, not only the
            // given character. For example, text containing "``" gives max 2 and a fence of "```".
            // A paragraph with no marker or no backticks gives a single backtick.
            foreach (var character in characters)
            {
                if (character._xxx____x_x______xx_xx)
                    pCount++;

                if (pCount != 0)
                {
                    if (character.___xx_xx_x_x_xxxxx_x__ == '`')
                    {
                        current++;
                        if (current > max)
                            max = current;
                    }
                    else
                    {
                        // Any non-backtick character ends the current run, so only consecutive
                        // backticks count toward the maximum.
                        current = 0;
                    }

                    if (pCount == 3)
                        break;
                }
            }

            return new('`', max + 1);
        }
    }
}
