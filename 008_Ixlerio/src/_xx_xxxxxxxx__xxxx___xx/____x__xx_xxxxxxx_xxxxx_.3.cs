/*
 * Edits the paragraphs covered by a selection and renders them back to text. When a helper check
 * on the selection's start and end positions is true, GetParagraphs and SplitParagraph do not work
 * on the main organizer. Instead, EditInTemporaryOrganizer copies the surrounding block into a
 * temporary organizer with markers at the selection bounds, runs a callback there, and splices the
 * result back into the full text. Otherwise paragraphs are fetched by index, changed in memory,
 * and turned into lines by ToLines, which also rebuilds the selection. ApplyText writes text over
 * a paragraph range, and ResolveRelativeLinks rewrites link targets that exist only under a given
 * folder.
 */
using Ixlerio._xxxx______x_xxxx_x_xxx;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{
    public partial class ____x__xx_xxxxxxx_xxxxx_
    {
        /// <summary>
        /// Runs an edit on a copy of the block around the selection and returns the text produced
        /// for the whole document, with the selection mapped into newSelection. The callback's
        /// result text is applied inside the temporary organizer only when it is non-null, so a
        /// callback can also just read. With widenRange true, the applied range can grow by one
        /// paragraph on each side.
        /// </summary>
        private string EditInTemporaryOrganizer(__x__x_xxxx____xxx____ selection, out __x__x_xxxx____xxx____ newSelection, Func<IIxlerioOrganizer, __x__xxx__x__xx___xxxxx> edit, bool widenRange = false)
        {
            // blockStart is where the block begins in the full text; the offsets below are made
            // relative to it so the markers land inside blockText.
            var blockText = __x_x_xx___x_xx_xxx_xxx_.___xxx_x_____xx_x_xxx_xx(selection.__x_xxxxx_xxxxx___xx_xx, true, out var blockStart, out var trailingText);
            int startOffset = selection.__x_xxxxx_xxxxx___xx_xx.________xxx_x__x___xx__x - blockStart;
            int endOffset = selection._x_x_x______xx____xxxx__.________xxx_x__x___xx__x - blockStart;
            // The end marker is inserted first so that, when the start offset is not beyond it,
            // the start insert does not shift the end position. For example, with start 4 and end
            // 10, offset 4 still points at the same character after the end insert. trailingText
            // is then removed everywhere it occurs in the string.
            var temporaryOrganizer = _____xx__x_x_x____x____._x___x__x___________xx_x(blockText.Insert(endOffset, ___x_xx_xxx_x_x_x___x_x_.__xxx____xxx_xxx__x_____).Insert(startOffset, ___x_xx_xxx_x_x_x___x_x_._xx__xxx_xxxx__x____x__).Replace(trailingText, string.Empty), true, delegate (IIxlerioOrganizer organizer)
            {
                // Copies this member from the instance's own organizer onto the temporary one
                // before the edit runs.
                organizer._______x____xxx______ = __x_____xxx__xxx________._______x____xxx______;
                var editResult = edit(organizer);
                if (editResult._x_x____x__x_xxx___x__x_ != null)
                {
                    // The range defaults to the paragraph indices of the temporary organizer's
                    // selection.
                    int firstIndex = organizer._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_;
                    int lastIndex = organizer._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_;
                    if (widenRange)
                    {
                        // Each bound moves one paragraph outward only when the check on that
                        // neighbouring index returns false. For selection 5..7, firstIndex becomes
                        // 4 unless the check on 4 is true, and lastIndex becomes 8 unless the
                        // check on 8 is true.
                        firstIndex = organizer._xx__xxx_____x_x__xxx__x._x_x_x_xx__xxxxx__x___x_(organizer._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_ - 1, false) ? firstIndex : organizer._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_ - 1;
                        lastIndex = organizer._xx__xxx_____x_x__xxx__x._x_x_x_xx__xxxxx__x___x_(organizer._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_ + 1, false) ? lastIndex : organizer._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_ + 1;
                    }

                    // Writes the edit's text over the range, sets the edit's selection, and passes
                    // false as the last option.
                    ApplyText(organizer, editResult._x_x____x__x_xxx___x__x_, editResult._xx_xxx_x_xx__xxxx___x, firstIndex, lastIndex, false);
                }

                // Runs whether or not an edit was applied, using the temporary organizer's current
                // selection.
                organizer._xx__xxx_____x_x__xxx__x._xxxx_x_xxxx_x___xxxxxx_(organizer._xx____xxxxx__xx__x_x);
            });
            // Serialises the temporary organizer's content, then replaces a string returned by
            // __x___xx__xxx_x_xx_x__x_ with a constant before splicing it back.
            string resultText = temporaryOrganizer._xx__xxx_____x_x__xxx__x.__x_xxx_xx____xx_xxxx___(temporaryOrganizer._xx__xxx_____x_x__xxx__x._____x__xx__xxx_x_xxx);
            resultText = resultText.Replace(__x___xx__xxx_x_xx_x__x_("Ã", "6(mý\rË'|"), ____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x);
            // Full text is taken for the paragraph at the selection start. The original block is
            // cut out at blockStart, using blockText's length before any markers were added, and
            // the edited text is put in its place.
            string fullText = __x_x_xx___x_xx_xxx_xxx_._xx__xx________x______(selection.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_).Remove(blockStart, blockText.Length);
            fullText = fullText.Insert(blockStart, resultText);
            string output;
            // A new selection is derived from the spliced text and the start index; the output
            // from that same call is returned, not fullText itself.
            newSelection = _____xx__x_x_x____x____.___x_x___x_x_x__________(fullText, selection.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_, out output);
            return output;
        }

        /// <summary>
        /// Returns paragraph objects for the selection's index range, optionally one paragraph
        /// further on each side, by one of two paths.
        /// </summary>
        internal List<___x_xxx_x_x__x____x_xxx> GetParagraphs(__x__x_xxxx____xxx____ selection, bool includePrevious = false, bool includeNext = false, bool detailed = false)
        {
            var paragraphs = new List<___x_xxx_x_x__x____x_xxx>();
            int lastIndex;
            if (__x_x_xx___x_xx_xxx_xxx_.__xxxxx_x_x__x_xxxxx___x(selection.__x_xxxxx_xxxxx___xx_xx, selection._x_x_x______xx____xxxx__))
            {
                // The callback only reads: it returns a result with null text, so nothing is
                // applied, and the returned string and selection are discarded.
                EditInTemporaryOrganizer(selection, out var unusedSelection, delegate (IIxlerioOrganizer organizer)
                {
                    // paragraphs is reassigned to the inner organizer's list, so on this path the
                    // list created above is not what gets returned.
                    paragraphs = organizer._xx______x__x__x____x_xx.GetParagraphs(organizer._xx____xxxxx__xx__x_x, includePrevious, includeNext, detailed);
                    return new __x__xxx__x__xx___xxxxx(){_x_x____x__x_xxx___x__x_ = null, _xx_xxx_x_xx__xxxx___x = null};
                }, false);
                return paragraphs;
            }
            // Indices are inclusive. With start 3, end 5 and both include flags set, the loop
            // builds paragraphs 2 through 6, five in all.
            int firstIndex = includePrevious ? selection.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_ - 1 : selection.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_;
            {
                lastIndex = includeNext ? selection._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_ + 1 : selection._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_;
                int index = firstIndex;
                for (; index <= lastIndex; index++)
                {
                    // Each paragraph is built with 0 as the second argument, and the selection and
                    // detail flag are passed through.
                    ___x_xxx_x_x__x____x_xxx paragraph = _xxxx__x_xxxx__xxx_x_x_x(index, 0, selection, detailed);
                    paragraphs.Add(paragraph);
                }
            }

            return paragraphs;
        }

        /// <summary>
        /// Converts paragraphs into output lines and a selection pointing into those lines. At
        /// least one paragraph is required, because paragraphs[0] is read first and an empty list
        /// throws. The index field of each given paragraph is changed in place, so callers see the
        /// shifted indices.
        /// </summary>
        internal List<string> ToLines(List<___x_xxx_x_x__x____x_xxx> paragraphs, out __x__x_xxxx____xxx____ newSelection)
        {
            var lines = new List<string>();
            __x_____xx____x_x____x_ caretPosition = null;
            __x_____xx____x_x____x_ anchorPosition = null;
            __x_____xx____x_x____x_ extraPosition = null;
            // Whether the first and last paragraph indices lie inside a block decides whether
            // separator lines are needed at the edges.
            bool startsInBlock = __x_x_xx___x_xx_xxx_xxx_._______xxxx___xx_x_x_x(paragraphs[0]._xxxxx__xxxxxx___x_xx_x);
            bool endsInBlock = __x_x_xx___x_xx_xxx_xxx_._______xxxx___xx_x_x_x(paragraphs[paragraphs.Count - 1]._xxxxx__xxxxxx___x_xx_x);
            // endsOpen is true when the last paragraph has an element with this flag or when a
            // static test on its current text is true; in either case no closing line is added.
            bool endsOpen = paragraphs[paragraphs.Count - 1]._x_____x_x__xx_x__xxx_xx.Any(element => element.__x_xxx_xxxxxx__xxx__xx_) || ____xxxx_x_x___x__x__._x___x_x_xx_x______xxx__(__x_x_xx___x_xx_xxx_xxx_._xx__xx________x______(paragraphs[paragraphs.Count - 1]._xxxxx__xxxxxx___x_xx_x));
            bool inBlock = startsInBlock;
            bool anyInBlock = paragraphs.Any(paragraph => paragraph.__xx___xx__xx_x___xx__xx.____x__x_xx_x__x_____xx_);
            for (int i = 0; i < paragraphs.Count; i++)
            {
                ___x_xxx_x_x__x____x_xxx paragraph = paragraphs[i];
                int? caretIndex;
                int? anchorIndex;
                int? extraIndex;
                // Crossing into or out of the flagged style inserts a separator line. Every
                // paragraph from here on is shifted down by one so its index matches its line in
                // the output.
                if (paragraph.__xx___xx__xx_x___xx__xx.____x__x_xx_x__x_____xx_ != inBlock)
                {
                    lines.Add(__x___xx__xxx_x_xx_x__x_("\u0092\u0099a", "Î\u009D#c¥;Ãè"));
                    for (int j = i; j < paragraphs.Count; j++)
                    {
                        paragraphs[j]._xxxxx__xxxxxx___x_xx_x++;
                    }

                    inBlock = paragraph.__xx___xx__xx_x___xx__xx.____x__x_xx_x__x_____xx_;
                }


                // Renders the paragraph and reports where the caret, anchor and extra position
                // fall in it, if at all.
                string line = __x_xxxx___x_____x_xxx(paragraph, out caretIndex, out anchorIndex, out extraIndex);
                // surroundedAlike holds only for inner paragraphs whose previous and next
                // neighbours share the same flag value.
                bool surroundedAlike = i > 0 && i < paragraphs.Count - 1 && paragraphs[i - 1].__xx___xx__xx_x___xx__xx.____x__x_xx_x__x_____xx_ == paragraphs[i + 1].__xx___xx__xx_x___xx__xx.____x__x_xx_x__x_____xx_;
                // A line equal to the given string is dropped only when some paragraph is flagged
                // or its neighbours match; every other line is kept.
                if (line != __x___xx__xxx_x_xx_x__x_("\u001Bâé", "\u0095\u008D¯¨Z¹%ÚA") || !(anyInBlock | surroundedAlike))
                {
                    lines.Add(line);
                }
                else
                {
                    // A dropped line removes one output line, so this and every later index move
                    // back by one.
                    for (int j = i; j < paragraphs.Count; j++)
                    {
                        paragraphs[j]._xxxxx__xxxxxx___x_xx_x--;
                    }
                }

                // Positions use the index after the shifts above. If several paragraphs report a
                // caret, the last one wins, and the same holds for anchor and extra.
                if (caretIndex.HasValue)
                {
                    caretPosition = new __x_____xx____x_x____x_(paragraph._xxxxx__xxxxxx___x_xx_x, caretIndex.Value);
                }

                if (anchorIndex.HasValue)
                {
                    anchorPosition = new __x_____xx____x_x____x_(paragraph._xxxxx__xxxxxx___x_xx_x, anchorIndex.Value);
                }

                if (extraIndex.HasValue)
                {
                    extraPosition = new __x_____xx____x_x____x_(paragraph._xxxxx__xxxxxx___x_xx_x, extraIndex.Value);
                }
            }

            // A closing separator is added when the final block state differs from the last
            // paragraph's own state, unless the last paragraph is open.
            if (!endsOpen && endsInBlock != inBlock)
            {
                string closingLine = __x___xx__xxx_x_xx_x__x_("\u0019àç", "Õb! \\×ßÛ");
                lines.Add(closingLine);
            }

            // Any position not reported falls back to the last element of the last paragraph. A
            // last paragraph at index 6 with 4 elements gives (6, 3); with no elements the column
            // is -1.
            __x_____xx____x_x____x_ lastPosition = new __x_____xx____x_x____x_(paragraphs.Last()._xxxxx__xxxxxx___x_xx_x, paragraphs.Last()._x_____x_x__xx_x__xxx_xx.Count - 1);
            var positions = new __x____x___xxxx_x___x_xx()
            {
                ___xxxx____xx___x_xx__ = caretPosition != (__x_____xx____x_x____x_)null ? caretPosition : lastPosition,
                _xx__x___xxxx_xxxx__xx = anchorPosition != (__x_____xx____x_x____x_)null ? anchorPosition : lastPosition,
                __x______xx_xx_x___xxxx = extraPosition != (__x_____xx____x_x____x_)null ? extraPosition : lastPosition
            };
            newSelection = new __x__x_xxxx____xxx____(positions);
            return lines;
        }

        /// <summary>
        /// Applies text through this instance's own organizer.
        /// </summary>
        private void ApplyText(string text, __x__x_xxxx____xxx____ selection, int? firstIndex = null, int? lastIndex = null, bool option = false)
        {
            ApplyText(__x_____xxx__xxx________, text, selection, firstIndex, lastIndex, option);
        }

        /// <summary>
        /// Replaces content from the start of paragraph first to the end of paragraph last; null
        /// bounds default to the organizer's selection. A non-null selection is set afterwards. The
        /// final call always goes to this instance's organizer, even when a different organizer is
        /// passed in.
        /// </summary>
        internal void ApplyText(IIxlerioOrganizer organizer, string text, __x__x_xxxx____xxx____ selection, int? firstIndex = null, int? lastIndex = null, bool option = false)
        {
            int first = firstIndex ?? organizer._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_;
            int last = lastIndex ?? organizer._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_;
            var startPosition = organizer._xx__xxx_____x_x__xxx__x.__x___________x_x_x____(first);
            var endPosition = organizer._xx__xxx_____x_x__xxx__x.__xxx_x__x______xx___(last);
            organizer._x_x_xxx__xxx____x_xx__x(text, startPosition, endPosition, out var unusedResult, option);
            if (selection != (__x__x_xxxx____xxx____)null)
            {
                organizer.___xxxx_xx___x__xx___x(selection, false);
            }

            __x_____xxx__xxx________.__xxxx_xx_xxx______x_x_x(__x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_);
        }

        /// <summary>
        /// Splits the paragraph at the selection and returns the new text as joined lines, with
        /// newSelection from ToLines. Which kind of split happens depends on breakKind and on the
        /// paragraph's style.
        /// </summary>
        internal string SplitParagraph(string breakKind, __x__x_xxxx____xxx____ selection, out __x__x_xxxx____xxx____ newSelection)
        {
            if (__x_x_xx___x_xx_xxx_xxx_.__xxxxx_x_x__x_xxxxx___x(selection.__x_xxxxx_xxxxx___xx_xx, selection._x_x_x______xx____xxxx__))
            {
                // On the block path, the inner split is given a fixed break kind returned by
                // __x___xx__xxx_x_xx_x__x_ rather than breakKind.
                return EditInTemporaryOrganizer(selection, out newSelection, delegate (IIxlerioOrganizer organizer)
                {
                    string text = organizer._xx______x__x__x____x_xx.SplitParagraph(__x___xx__xxx_x_xx_x__x_("h", "xèÔ,/X\u0085\u0080b"), organizer._xx____xxxxx__xx__x_x, out var innerSelection);
                    return new __x__xxx__x__xx___xxxxx(){_x_x____x__x_xxx___x__x_ = text, _xx_xxx_x_xx__xxxx___x = innerSelection};
                }, false);
                
            }


            var paragraphs = GetParagraphs(selection, false, false, false);
            // Finds the paragraph and element offset to split at; the other paragraph and other
            // offset are not used below.
            _xxxx_________x______x_x(paragraphs, out var paragraph, out var otherParagraph, out var offset, out var otherOffset);
            // These two kinds create no new paragraph: a single break element is inserted at the
            // offset, with one of its two flags set to match the kind.
            if (breakKind == ____xxxx_x_x___x__x__.__xxxx____x___x_x___xxx_ || breakKind == ____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x)
            {
                var breakElement = new _xx_xxxxx__xx___xx_x(default(char?), false)
                {
                    _xxx_x_xxxx_x_xx_xxx___ = breakKind == ____xxxx_x_x___x__x__.__xxxx____x___x_x___xxx_,
                    _xx_x___xx__x_x__xxx_ = breakKind == ____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x
                };
                paragraph.__xx____x__x__x____x_x_x(offset, new List<_xx_xxxxx__xx___xx_x>() { breakElement });
            }
            else if (paragraph.__xx___xx__xx_x___xx__xx.__xxxxx_xx___xxxxxxx_x || paragraph.__xx___xx__xx_x___xx__xx._x__x____xx_xxx__xxxxx || paragraph.__xx___xx__xx_x___xx__xx._xx__x__xxx___x__xxx_xx)
            {
                // For paragraphs with one of the three style flags, a paragraph without this flag
                // is split in two; one with it keeps its elements and only has its style reset.
                if (!paragraph.____x_xxx__xxx_x__x__xx_)
                {
                    // The new paragraph gets a copy of the style and the next index, and takes the
                    // elements from the offset to the end. With 5 elements and offset 3, elements
                    // 3 and 4 move and the original keeps 0 to 2.
                    var newParagraph = new ___x_xxx_x_x__x____x_xxx(new ______xxxxxx_xxx_____x__(paragraph.__xx___xx__xx_x___xx__xx), paragraph._xxxxx__xxxxxx___x_xx_x + 1);
                    newParagraph.__xx____x__x__x____x_x_x(0, paragraph._x_____x_x__xx_x__xxx_xx.GetRange(offset, paragraph._x_____x_x__xx_x__xxx_xx.Count() - offset));
                    paragraph._________xx_x__x_xx_x_(offset, paragraph._x_____x_x__xx_x__xxx_xx.Count() - offset);
                    paragraphs.Add(newParagraph);
                }
                else
                {
                    // A new style object is built from the old one rather than changed in place;
                    // it turns the flag off, sets the enum value and zeroes two numbers.
                    paragraph.__xx___xx__xx_x___xx__xx = new ______xxxxxx_xxx_____x__(paragraph.__xx___xx__xx_x___xx__xx)
                    {
                        __xxxxx_xx___xxxxxxx_x = false,
                        _xxx_x__x_x_xx_x_xx____x = __x_xx__x_x________x__.__x_xx__x_x___x__xxxxx_,
                        __xxx_xxxx_x_x_x__xxxx_ = 0,
                        _xxxxx___x_xxxx_x__x__xx = 0
                    };
                }
            }
            else
            {
                ______xxxxxx_xxx_____x__ style;
                // If every element from the offset onward has this flag, or there are none, the
                // new style copies only three properties; otherwise the whole style is copied.
                if (!paragraph._x_____x_x__xx_x__xxx_xx.GetRange(offset, paragraph._x_____x_x__xx_x__xxx_xx.Count - offset).Any(element => !element._xx_xx_x______x_x_x___xx))
                {
                    style = new ______xxxxxx_xxx_____x__()
                    {
                        _____x_xxx_x__xxxx_xx = paragraph.__xx___xx__xx_x___xx__xx._____x_xxx_x__xxxx_xx,
                        _x___xxx_x____xx_xx____ = paragraph.__xx___xx__xx_x___xx__xx._x___xxx_x____xx_xx____,
                        ____x__x_xx_x__x_____xx_ = paragraph.__xx___xx__xx_x___xx__xx.____x__x_xx_x__x_____xx_
                    };
                }
                else
                {
                    style = new ______xxxxxx_xxx_____x__(paragraph.__xx___xx__xx_x___xx__xx);
                }

                var newParagraph = new ___x_xxx_x_x__x____x_xxx(style, paragraph._xxxxx__xxxxxx___x_xx_x + 1);
                newParagraph.__xx____x__x__x____x_x_x(0, paragraph._x_____x_x__xx_x__xxx_xx.GetRange(offset, paragraph._x_____x_x__xx_x__xxx_xx.Count() - offset));
                paragraph._________xx_x__x_xx_x_(offset, paragraph._x_____x_x__xx_x__xxx_xx.Count() - offset);
                // clearLeading becomes true only when every element before the first one lacking
                // the first flag had both flags, and that element lacks the second flag.
                bool clearLeading = false;
                foreach (var element in newParagraph._x_____x_x__xx_x__xxx_xx)
                {
                    if (!element._xx_xx_x______x_x_x___xx)
                    {
                        if (element.__x___xxx_x___x___x___x)
                        {
                            break;
                        }

                        clearLeading = true;
                        break;
                    }

                    if (!element.__x___xxx_x___x___x___x)
                    {
                        break;
                    }
                }

                if (clearLeading)
                {
                    // Clears the property on the leading run of elements that have the first flag,
                    // stopping at the first element that lacks it.
                    foreach (var element in newParagraph._x_____x_x__xx_x__xxx_xx)
                    {
                        if (!element._xx_xx_x______x_x_x___xx)
                        {
                            break;
                        }

                        element._x____xx_x_xx_______xx_x = null;
                    }
                }

                // The new paragraph is appended after the selection's paragraphs, so ToLines emits
                // it last, carrying its own index.
                paragraphs.Add(newParagraph);
            }


            // Lines are joined with the string returned by __x___xx__xxx_x_xx_x__x_.
            return string.Join(__x___xx__xxx_x_xx_x__x_("¢", "¶ro\u0010¶\rÇ"), ToLines(paragraphs, out newSelection));
        }

        /// <summary>
        /// Rewrites a flagged element's link to point under baseFolder when its path does not name
        /// an existing file on its own but does under baseFolder.
        /// </summary>
        internal void ResolveRelativeLinks(List<___x_xxx_x_x__x____x_xxx> paragraphs, string baseFolder)
        {
            foreach (var paragraph in paragraphs)
            {
                foreach (var element in paragraph._x_____x_x__xx_x__xxx_xx)
                {
                    if (element._____x__x__x_xx___xx__)
                    {
                        string link = element._____x____x________x_xxx.Value.__x_x_x_xx_xxxxxxxxx___x;
                        // Anything from the first '#' onward is left out of the file check but
                        // kept in the rewritten link. For example, "a.txt#x" is checked as "a.txt"
                        // and becomes baseFolder plus the joining string plus "a.txt#x".
                        int hashIndex = link.IndexOf('#');
                        string path = hashIndex == -1 ? link : link.Remove(hashIndex);
                        // File.Exists resolves a relative path against the current working
                        // directory, so a path that already exists there is left unchanged.
                        if (!_____xx__x_x_x____x____._xx_xx___xx_xx__x_xx_(path) && !File.Exists(path) && File.Exists(baseFolder + __x___xx__xxx_x_xx_x__x_("\u0094", "µ\u0089\u001C`e!|J") + path))
                        {
                            // A whole new value is assigned, carrying over the second field from
                            // the old one.
                            element._____x____x________x_xxx = new __x__x_x_____x__()
                            {
                                __x_x_x_xx_xxxxxxxxx___x = baseFolder + __x___xx__xxx_x_xx_x__x_("i", "PµÖi\u009EØ") + link,
                                __x___x_xxx_xxx_x_xxxx = element._____x____x________x_xxx.Value.__x___x_xxx_xxx_x_xxxx
                            };
                        }
                    }
                }
            }
        }
    }
}
