/*
 * Rewrites delimited spans of a text into other text and extracts text, character runs and blocks
 * of indexed lines by position. The main routine scans a working copy for five delimiter kinds in
 * a fixed order and records each edit as a start index, a count of characters to replace and
 * replacement text. It masks each matched delimiter so it is not found again, then applies all
 * edits in one pass through _xxx_xxxx_____xx_xx__x_x._x_xx__xx_x_xx_xx__x_x_x. A second scan
 * removes link spans and, if any were found, inserts text at one point and at the end. The other
 * members read lines through _x_x_xxxxx___x_____x__x and the count _x_x_x__x__xx_x_xxx_x___, and
 * take positions of type ___xx_____xxx___xxx as a line index plus a column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixlerio.___xx__x______xx__xxxxxx;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    public partial class _xxxxxxx_______x_xx_
    {
        ////////////////////////////////////////////////////////////////
        #region Public Parser

        string ___________xxxxxxx_____(string _x_________xx_x____xxxxx)
        {
            // When _x_xx___x__x__x__xx_x___ accepts the input, it is returned unchanged and none
            // of the scans below run.
            if (_x____xx____x_xxx_xx_x._x_xx___x__x__x__xx_x___(_x_________xx_x____xxxxx))
            {
                return _x_________xx_x____xxxxx;
            }

            // Every recorded edit is applied to this adjusted text, so the masked working copy
            // below must keep the same character positions as this value.
            _x_________xx_x____xxxxx = _x____xx____x_xxx_xx_x._xxx___x__x________x(_x_________xx_x____xxxxx,
                ___x__x_xxxxx_x_x_xx("N\u001Bò¹", ")¤g=MÏæ"));

            // Each entry is (start index, count of characters replaced, replacement text). A count
            // of 0 makes the entry a pure insertion. The list is applied all at once after the
            // scan, so the working copy is never shifted by the edits themselves.
            List<_xxx_xxxx_____xx_xx__x_x> unhealedCasesFound = new List<_xxx_xxxx_____xx_xx__x_x>();
            // The order matters: each kind is matched until none remain before the next kind is
            // tried, and spans masked by an earlier kind cannot be matched by a later one.
            _x___xxxx__xxxxxx_x_xx[] markdownsToFill = {
                _x____xx____x_xxx_xx_x._xx_x_x___x________x,
                _x____xx____x_xxx_xx_x._xx_xxx__x__xx_xx___x,
                _x____xx____x_xxx_xx_x._x_x____xx__xxx_x____x__,
                _x____xx____x_xxx_xx_x.__x__x__xxx_xx_x_x__xx_x,
                _x____xx____x_xxx_xx_x.______x_x_x__x_____x_x_,
            };
            // iMarkdown selects the current delimiter kind and searchFrom is where the next search
            // for that kind starts.
            int iMarkdown = 0;
            int searchFrom = 0;
            string healedText = _x_________xx_x____xxxxx;
            // Regex matches are rewritten here before any search, so their group 2 content is
            // hidden from the delimiter scan.
            healedText = _xxx___x__x__xxxxxx(healedText);
            while (iMarkdown < markdownsToFill.Length)
            {
                _x___xxxx__xxxxxx_x_xx markdown = markdownsToFill[iMarkdown];
                string open = markdown._____x_x_xx___xxx_;
                string close = markdown._x____x_xxxxx_xxx_x_x_xx;

                int openYIdx;
                int closeYIdx;
                bool wasClosingMarkdownFound;
                // On success this gives the index of the opening delimiter, the index where the
                // closing one starts, and whether a closing delimiter really exists. The last
                // three arguments are per-kind settings passed through unchanged.
                if (_x____xx____x_xxx_xx_x._x_xxxxx_xx____xxx__xxx(healedText, open, close, searchFrom, markdown._x_x__x_xxx_x_xx_xx__x_x,
                        markdown._x_x_x___xxx__x_x__xxx, markdown._xxx_xx____xx__xx_xxxx_, out openYIdx, out closeYIdx,
                        out wasClosingMarkdownFound))
                {
                    // With an empty close, the close edit below replaces zero characters (it only
                    // inserts), and no mask characters are added for it.
                    if (!wasClosingMarkdownFound)
                    {
                        close = "";
                    }

                    // Each kind records two edits: one replaces the opening delimiter at openYIdx
                    // and one replaces the closing delimiter at closeYIdx, each with its own text
                    // from ___x__x_xxxxx_x_x_xx.
                    if (markdown == _x____xx____x_xxx_xx_x._x_x____xx__xxx_x____x__)
                    {
                        unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(openYIdx, open.Length,
                            ___x__x_xxxxx_x_x_xx(".j\u001E", "")));
                        unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(closeYIdx, close.Length,
                            ___x__x_xxxxx_x_x_xx("àÌ\u0099Ï", "2Óôá\u008C\u0098")));
                    }
                    else if (markdown == _x____xx____x_xxx_xx_x._xx_x_x___x________x)
                    {
                        unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(openYIdx, open.Length, ___x__x_xxxxx_x_x_xx("Cõøö¥", ";ñpá7D")));
                        unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(closeYIdx, close.Length, ___x__x_xxxxx_x_x_xx("G\u00ADúåõ\u00A0", "")));
                    }
                    else if (markdown == _x____xx____x_xxx_xx_x._xx_xxx__x__xx_xx___x)
                    {
                        unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(openYIdx, open.Length, ___x__x_xxxxx_x_x_xx("\u000FI48q", "|\u0007§\u0008\u00A0d]Ü`´")));
                        unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(closeYIdx, close.Length, ___x__x_xxxxx_x_x_xx("]G\u001C\u0003\rº", "*ç\u000BD`²\u0087åN\u00848")));
                    }
                    else if (markdown == _x____xx____x_xxx_xx_x.__x__x__xxx_xx_x_x__xx_x)
                    {
                        unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(openYIdx, open.Length, ___x__x_xxxxx_x_x_xx("\u009DÝ\u0091", "")));
                        unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(closeYIdx, close.Length, ___x__x_xxxxx_x_x_xx("G\u00ADü®", "ô?6\u0011®")));
                    }
                    else if (markdown == _x____xx____x_xxx_xx_x.______x_x_x__x_____x_x_)
                    {
                        // httpYidx is the first character after the opening delimiter. The link
                        // search runs only on the text between it and closeYIdx, so inlineLinkYidx
                        // is relative to httpYidx.
                        int httpYidx = openYIdx + open.Length;
                        int inlineLinkYidx;
                        string strURL = _x____xx____x_xxx_xx_x._x______xx_xx__x_x_(healedText.Substring(httpYidx,
                            closeYIdx - httpYidx), out inlineLinkYidx, out int inlineLinkXCount);
                        if (strURL != null)
                        {
                            // The first two and last two characters of the found link are dropped
                            // before a prefix is added. For example, a 10-character result keeps
                            // its characters 2 through 7.
                            strURL = ___x__x_xxxxx_x_x_xx("\u009F", "") + strURL.Substring(2, strURL.Length - 4);

                            // The link text itself is deleted from the output at its absolute
                            // index httpYidx + inlineLinkYidx.
                            unhealedCasesFound.Add(
                                new _xxx_xxxx_____xx_xx__x_x(httpYidx + inlineLinkYidx, inlineLinkXCount, ""));

                            string healedTextBeforeLink = healedText.Substring(0, httpYidx + inlineLinkYidx);
                            // The link is overwritten in the working copy with the same number of
                            // copies of the mask's first character, so later indices still match
                            // the adjusted input.
                            string xs_replacement = new String(_x____xx____x_xxx_xx_x._____x_x__x____xx__xx_xx[0], inlineLinkXCount);
                            string healedTextAfterLink = healedText.Substring(httpYidx + inlineLinkYidx + inlineLinkXCount);
                            healedText = healedTextBeforeLink + xs_replacement + healedTextAfterLink;
                        }

                        // If no link was found, strURL is null and the string concatenation adds
                        // nothing in its place.
                        unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(openYIdx, open.Length,
                            ___x__x_xxxxx_x_x_xx("~: 60", "Ë'øV!pî\u000C") + strURL + ___x__x_xxxxx_x_x_xx("t", "¥á8\u008AÇüÌ$\u00ADq\u0097-")));
                        unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(closeYIdx, close.Length,
                            ___x__x_xxxxx_x_x_xx("\u0083é¾¤º\u008C×", ";lHÏy*Ë!¿\u007F\u0081uÔôì")));
                    }

                    // With identical open and close delimiters, the next search starts one past
                    // the closing index. Otherwise it starts right after the opening delimiter, so
                    // text between the pair is searched again.
                    if (open == close)
                    {
                        searchFrom = closeYIdx + 1;
                    }
                    else
                    {
                        searchFrom = openYIdx + open.Length;
                    }

                    // Rebuilds the working copy with the matched delimiters masked and everything
                    // else kept, so the same pair cannot be found on the next pass.
                    var addedCharsStrBuilder = new StringBuilder();
                    addedCharsStrBuilder.Append(healedText.Substring(0, openYIdx));
                    for (int i = 0; i < open.Length; i++)
                    {
                        addedCharsStrBuilder.Append(_x____xx____x_xxx_xx_x._____x_x__x____xx__xx_xx);
                    }

                    // This is the count of characters between the delimiters. For example,
                    // openYIdx 4, open length 2 and closeYIdx 10 give 4 characters, indices 6 to
                    // 9.
                    int titleTextLength = (closeYIdx - (openYIdx + open.Length));
                    addedCharsStrBuilder.Append(healedText.Substring(openYIdx + open.Length,
                        titleTextLength));
                    for (int i = 0; i < close.Length; i++)
                    {
                        addedCharsStrBuilder.Append(_x____xx____x_xxx_xx_x._____x_x__x____xx__xx_xx);
                    }

                    // When close is empty, the text resumes at closeYIdx itself, so nothing after
                    // the opening delimiter is dropped.
                    addedCharsStrBuilder.Append(healedText.Substring(closeYIdx + close.Length));
                    healedText = addedCharsStrBuilder.ToString();
                }
                else
                {
                    // No match left for this kind: move to the next kind and search it from the
                    // start of the text.
                    iMarkdown += 1;
                    searchFrom = 0;
                }
            }

            // All delimiter edits are applied here to the adjusted input, not to the masked copy.
            string sortedHealedText =
                _xxx_xxxx_____xx_xx__x_x._x_xx__xx_x_xx_xx__x_x_x(_x_________xx_x____xxxxx, unhealedCasesFound);
            string sortedNarktedText = sortedHealedText;
            // The list is reused for the second set of edits, which applies to sortedHealedText.
            unhealedCasesFound.Clear();

            string OGStartHTML = null;
            // Each found link is masked in the copy, so the next call finds a later one. The loop
            // ends when the link search returns null.
            while (true)
            {
                string strHTML = _x____xx____x_xxx_xx_x._x______xx_xx__x_x_(sortedNarktedText, out var httpYidx, out var htmlLinkLen);
                if (strHTML == null)
                {
                    break;
                }

                if (OGStartHTML == null)
                {
                    OGStartHTML = ___x__x_xxxxx_x_x_xx("\u008B", "\\Ù\u000Ci¦~") + strHTML.Substring(2, strHTML.Length - 4);
                }

                // Every link span is recorded for deletion from sortedHealedText.
                unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(httpYidx, htmlLinkLen, ""));

                sortedNarktedText = sortedNarktedText.Substring(0, httpYidx) + new string(_x____xx____x_xxx_xx_x._____x_x__x____xx__xx_xx[0], htmlLinkLen) +
                                    sortedNarktedText.Substring(httpYidx + htmlLinkLen);
            }

            if (OGStartHTML != null)
            {

                int searchBegin;
                __xx__x_x_xxxx__x__x_xx_ turnOffNarkdont;
                string strOGHTML;
                // Only the returned index is used here; the two out values are discarded.
                searchBegin = _x____xx____x_xxx_xx_x._x_x_x_x__xxx___xxx_x_x_(sortedHealedText, out turnOffNarkdont, out strOGHTML);
                // Both entries have length 0: one inserts text at searchBegin and one appends text
                // at the end of the text.
                unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(searchBegin, 0,
                    ___x__x_xxxxx_x_x_xx("\u0084Ì¶¬º", "ïjQ\r¾\u0004\u000E") + OGStartHTML + ___x__x_xxxxx_x_x_xx("X", "")));
                unhealedCasesFound.Add(new _xxx_xxxx_____xx_xx__x_x(sortedHealedText.Length, 0,
                    ___x__x_xxxxx_x_x_xx("1;hRH^\t", "c/Ð©6K%Ö+¾Ü\u0084¢!Ù")));
            }

            return _xxx_xxxx_____xx_xx__x_x._x_xx__xx_x_xx_xx__x_x_x(sortedHealedText, unhealedCasesFound);
        }


        /// <summary>
        /// group 1 is kept and group 2 becomes an equal-length run of 'x', with fixed strings
        /// placed around them.
        /// </summary>
        string _xxx___x__x__xxxxxx(string _xx____x_x___xxx__x_xxx)
        {
            return _xx_xxx_xxxxxxx____.Replace(_xx____x_x___xxx__x_xxx, ___xx_x__x_x__x_x_x____x =>
            {
                string fence = ___xx_x__x_x__x_x_x____x.Groups[2].Value;
                fence = new String('x', fence.Length);
                return
                    ___x__x_xxxxx_x_x_xx("\u0001", "") +
                    $"{___xx_x__x_x__x_x_x____x.Groups[1]}" + ___x__x_xxxxx_x_x_xx("=O", "") +
                    fence + ___x__x_xxxxx_x_x_xx("£", "}âçBýµ!");
            });
        }

        /// <summary>
        /// True when the index is the last line or beyond it, or when the following line is empty.
        /// </summary>
        bool _x_xxxxxx_xxx_x__x___x(int _xx__x____x_xxx__x__xx_x)
        {
            if (_xx__x____x_xxx__x__xx_x >= _x_x_x__x__xx_x_xxx_x___ - 1)
            {
                return true;
            }

            return _x_x_xxxxx___x_____x__x(_xx__x____x_xxx__x__xx_x + 1).Length == 0;
        }

        /// <summary>
        /// True at index 0 or when the previous line is empty.
        /// </summary>
        bool ___x_x____xxx_xxx___xx__(int __xx_____xxx_xx_xxx_xxx)
        {
            if (__xx_____xxx_xx_xxx_xxx == 0)
            {
                return true;
            }

            return _x_x_xxxxx___x_____x__x(__xx_____xxx_xx_xxx_xxx - 1).Length == 0;
        }


        /// <summary>
        /// A null string gives "", and the start is clamped to the string length. A length of -1
        /// means to the end. Otherwise the end is clamped, so "hello" with start 3 and length 10
        /// gives end min(13, 5) = 5 and returns "lo".
        /// </summary>
        static string _x___xxx___x_xxx_xx___(string _xx_xxx_xx_x___x____x_x_, int ____xx___xx______x___,
            int _xxx_x_____xxx_x___x_x__ = -1)
        {
            if (_xx_xxx_xx_x___x____x_x_ == null)
            {
                return "";
            }

            ____xx___xx______x___ = Math.Min(____xx___xx______x___, _xx_xxx_xx_x___x____x_x_.Length);
            int end;
            if (_xxx_x_____xxx_x___x_x__ == -1)
            {
                end = _xx_xxx_xx_x___x____x_x_.Length;
            }
            else
            {
                end = Math.Min(____xx___xx______x___ + _xxx_x_____xxx_x___x_x__, _xx_xxx_xx_x___x____x_x_.Length);
            }

            return _xx_xxx_xx_x___x____x_x_.Substring(____xx___xx______x___, end - ____xx___xx______x___);
        }

        /// <summary>
        /// Either position equal to ____x_xx___x__xx_x___x yields "". On one line the result is the
        /// column range. Across lines it is the tail of the first line, each whole middle line, and
        /// the head of the last line, with a separator after every line except the last. The flag
        /// passes the result through _x___xx_x_xx__xxx__xxx.
        /// </summary>
        public string _x_x__x__xxx_xx_x___xx__(___xx_____xxx___xxx _x_xx_x__xxx______xx_x, ___xx_____xxx___xxx _xxx_xxxx__xx____x_x____,
            bool _x_x_x__x_xx__xxx__ = false)
        {
            if (_x_xx_x__xxx______xx_x == ___xx_____xxx___xxx.____x_xx___x__xx_x___x ||
                _xxx_xxxx__xx____x_x____ == ___xx_____xxx___xxx.____x_xx___x__xx_x___x)
            {
                return "";
            }

            string markdown;
            if (_x_xx_x__xxx______xx_x.__xxx__xxxx_xx_xxxxx_x == _xxx_xxxx__xx____x_x____.__xxx__xxxx_xx_xxxxx_x)
            {
                markdown = _x_x_xxxxx___x_____x__x(_x_xx_x__xxx______xx_x.__xxx__xxxx_xx_xxxxx_x);
                if (_x_x_x__x_xx__xxx__)
                {
                    markdown = _x___xx_x_xx__xxx__xxx(markdown);
                }

                return _x___xxx___x_xxx_xx___(markdown, _x_xx_x__xxx______xx_x.__xx___xxxxxx___xx__xxx,
                    _xxx_xxxx__xx____x_x____.__xx___xxxxxx___xx__xxx - _x_xx_x__xxx______xx_x.__xx___xxxxxx___xx__xxx);
            }
            else
            {
                // First chunk
                string partialLine1 = _x_x_xxxxx___x_____x__x(_x_xx_x__xxx______xx_x.__xxx__xxxx_xx_xxxxx_x);
                partialLine1 = _x___xxx___x_xxx_xx___(partialLine1, _x_xx_x__xxx______xx_x.__xx___xxxxxx___xx__xxx);

                // End chunk
                string partialLine2 = _x_x_xxxxx___x_____x__x(_xxx_xxxx__xx____x_x____.__xxx__xxxx_xx_xxxxx_x);
                partialLine2 = _x___xxx___x_xxx_xx___(partialLine2, 0, _xxx_xxxx__xx____x_x____.__xx___xxxxxx___xx__xxx);

                var sb = new StringBuilder();
                sb.Append(partialLine1 + ___x__x_xxxxx_x_x_xx("\u00AD", ":.1\u000E©\u0092ðHMp¢v¥Ç"));
                for (int i = _x_xx_x__xxx______xx_x.__xxx__xxxx_xx_xxxxx_x + 1;
                     i < _xxx_xxxx__xx____x_x____.__xxx__xxxx_xx_xxxxx_x; i++)
                {
                    sb.Append(_x_x_xxxxx___x_____x__x(i) + ___x__x_xxxxx_x_x_xx("7", "b*U[[æ\u001EL\u00852ò"));
                }

                sb.Append(partialLine2);
                string finalMarkdown = sb.ToString();
                if (_x_x_x__x_xx__xxx__)
                {
                    finalMarkdown = _x___xx_x_xx__xxx__xxx(finalMarkdown);
                }

                return finalMarkdown;
            }
        }

        /// <summary>
        /// Returns the run of characters accepted by _x_x_xxxxxx_xx_____x__xx that contains the
        /// position. The outs are its start column and exclusive end column. Example: on "ab cd" at
        /// column 4 with letters accepted, the left scan stops at the space, so the outs are
        /// columns 3 and 5 and the result is "cd".
        /// </summary>
        public string _x__xxxxx___x__x_____x_(___xx_____xxx___xxx __x_xx_x_x_xxx____xxxxx, out ___xx_____xxx___xxx __x____x_x____xxxxxx_xx, out ___xx_____xxx___xxx ____xx_xxx_x__x_xx__xx_x)
        {
            string markdown = _x_x_xxxxx___x_____x__x(__x_xx_x_x_xxx____xxxxx.__xxx__xxxx_xx_xxxxx_x);
            char[] markdownIntArr = markdown.ToCharArray();

            bool wasDeletedACharacter = false;
            // Ranges reported by the callback are overwritten with spaces in place. The array
            // length is unchanged, so columns still line up with the original line.
            WelreLio.__xxxxxxx______xx_xx__xx.__xx_xxxx__xxx_x___x_xxx.____xxxxx_xxxx_________x.___x___xxx_x_xx___x(markdown,
                delegate(int _x_xx_xx___x_x__xx__xx_x, int ____x_xx___x___x_xx_xxxx)
                {
                    wasDeletedACharacter = true;
                    for (int removeIndex = _x_xx_xx___x_x__xx__xx_x;
                         removeIndex < _x_xx_xx___x_x__xx__xx_x + ____x_xx___x___x_xx_xxxx;
                         removeIndex++)
                    {
                        markdownIntArr[removeIndex] = ' ';
                    }

                    return;
                });

            // Characters accepted by _x_____x__x_xxx_xxxx____ also become spaces, so they end a
            // run.
            for (int i = 0; i < markdownIntArr.Length; i++)
            {
                if (__xxx_x_x__xx__xx_x____._x_____x__x_xxx_xxxx____(markdownIntArr[i]))
                {
                    markdownIntArr[i] = ' ';
                    wasDeletedACharacter = true;
                }
            }

            if (wasDeletedACharacter)
            {
                markdown = new string(markdownIntArr);
            }

            // If the column is past the end or its character is not accepted, both outs are set to
            // the input position and "" is returned.
            if (__x_xx_x_x_xxx____xxxxx.__xx___xxxxxx___xx__xxx >= markdown.Length ||
                !WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x_x_xxxxxx_xx_____x__xx(markdown[__x_xx_x_x_xxx____xxxxx.__xx___xxxxxx___xx__xxx]))
            {
                __x____x_x____xxxxxx_xx = ____xx_xxx_x__x_xx__xx_x = __x_xx_x_x_xxx____xxxxx;
                return "";
            }

            // expand to the left and right
            int leftIdx = -1;
            // leftIdx ends as the leftmost accepted index reached without a gap. The first step
            // always succeeds because the check above passed.
            for (int x = __x_xx_x_x_xxx____xxxxx.__xx___xxxxxx___xx__xxx; x >= 0; x--)
            {
                if (!WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x_x_xxxxxx_xx_____x__xx(markdown[x]))
                {
                    break;
                }

                leftIdx = x;
            }

            int rightIdx = -1;
            for (int x = __x_xx_x_x_xxx____xxxxx.__xx___xxxxxx___xx__xxx; x < markdown.Length; x++)
            {
                if (!WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x_x_xxxxxx_xx_____x__xx(markdown[x]))
                {
                    break;
                }

                rightIdx = x;
            }

            // The end position is rightIdx + 1, so it is exclusive and can be passed straight to
            // _x_x__x__xxx_xx_x___xx__.
            __x____x_x____xxxxxx_xx = new ___xx_____xxx___xxx(__x_xx_x_x_xxx____xxxxx.__xxx__xxxx_xx_xxxxx_x, leftIdx);
            ____xx_xxx_x__x_xx__xx_x = new ___xx_____xxx___xxx(__x_xx_x_x_xxx____xxxxx.__xxx__xxxx_xx_xxxxx_x, rightIdx + 1);
            return markdown.Substring(leftIdx, rightIdx - leftIdx + 1);
        }

        /// <summary>
        /// True when chA, the first of the two characters _x___x__x_x_xx___x_xx__x reports for the
        /// column, passes either of its two tests.
        /// </summary>
        public bool _xx_x____x________xx(___xx_____xxx___xxx _x__x_xxx_xxx__xxx___)
        {
            char chA, chB;
            WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x___x__x_x_xx___x_xx__x(_x_x_xxxxx___x_____x__x(_x__x_xxx_xxx__xxx___.__xxx__xxxx_xx_xxxxx_x),
                _x__x_xxx_xxx__xxx___.__xx___xxxxxx___xx__xxx,
                out chA, out chB);
            return WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x.__x_x__xxxx__xx________(chA) ||
                   WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x__xxx___xxx_xx_xxx_xx_(chA);
        }

        /// <summary>
        /// The three methods here differ only in which of chA and chB must pass
        /// _x_x_xxxxxx_xx_____x__xx: both of them, only chB, or only chA.
        /// </summary>
        public bool ___x_x__xxx__x__xxxxx__(___xx_____xxx___xxx __xxx_xx___x_xxx_xx_)
        {
            char chA, chB;
            WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x___x__x_x_xx___x_xx__x(_x_x_xxxxx___x_____x__x(__xxx_xx___x_xxx_xx_.__xxx__xxxx_xx_xxxxx_x),
                __xxx_xx___x_xxx_xx_.__xx___xxxxxx___xx__xxx,
                out chA, out chB);
            return WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x_x_xxxxxx_xx_____x__xx(chA) && WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x_x_xxxxxx_xx_____x__xx(chB);
        }

        public bool __x______xxx__x__xxxx_x(___xx_____xxx___xxx _x__x_xxxxxxxx_xx____x)
        {
            char chA, chB;
            WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x___x__x_x_xx___x_xx__x(_x_x_xxxxx___x_____x__x(_x__x_xxxxxxxx_xx____x.__xxx__xxxx_xx_xxxxx_x),
                _x__x_xxxxxxxx_xx____x.__xx___xxxxxx___xx__xxx,
                out chA, out chB);
            return !WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x_x_xxxxxx_xx_____x__xx(chA) &&
                   WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x_x_xxxxxx_xx_____x__xx(chB);
        }

        public bool ___xxxxxx_x___xxxx__xxxx(___xx_____xxx___xxx __x_xxxx_xx__x_xxxxx_x_x)
        {
            char chA, chB;
            WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x___x__x_x_xx___x_xx__x(_x_x_xxxxx___x_____x__x(__x_xxxx_xx__x_xxxxx_x_x.__xxx__xxxx_xx_xxxxx_x),
                __x_xxxx_xx__x_xxxxx_x_x.__xx___xxxxxx___xx__xxx,
                out chA, out chB);
            return WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x_x_xxxxxx_xx_____x__xx(chA) && !WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._x_x_xxxxxx_xx_____x__xx(chB);
        }

        void ___xxx____xx_xx_xxx___x_(int __xxxxx___xx_xxx_xxxxx__, out int __xxx__xx____xx_x_xxx_xx,
            out int _____xx_xx__x_x_x_xx_)
        {
            var theBlock = _xx_xxxx_x_x_xx_xx__(__xxxxx___xx_xxx_xxxxx__, out __xxx__xx____xx_x_xxx_xx);
            _____xx_xx__x_x_x_xx_ = __xxx__xx____xx_x_xxx_xx + theBlock.Count - 1;
        }

        /// <summary>
        /// The out starts equal to the given index. An index at or past the line count yields an
        /// empty list. Otherwise the line is returned alone when the feature flag is off or the
        /// line itself passes _x______x_x_xx__xx__x__.
        /// </summary>
        public List<string> _xx_xxxx_x_x_xx_xx__(int _xxxxx_x__xxx__x____x_, out int _xx___xxx_x__x_xx_xxx)
        {
            // search both ways
            var result = new List<string>();
            // Earlier lines are gathered here in order with AddFirst, because the walk runs
            // backward.
            var resultBCodeBlockStart = new LinkedList<string>();
            _xx___xxx_x__x_xx_xxx = _xxxxx_x__xxx__x____x_;
            if (_xxxxx_x__xxx__x____x_ < _x_x_x__x__xx_x_xxx_x___)
            {
                string theMarkdown = _x_x_xxxxx___x_____x__x(_xxxxx_x__xxx__x____x_);
                if (___x__x_x_xxx_x_xxxxx___(theMarkdown))
                {
                    theMarkdown = _xxxxxxxxx_x_xxx__xxxx_(theMarkdown, _xxxxx_x__xxx__x____x_);
                }

                // find the markdown block we're in
                if (!_xxxx_x_x_xx_xx__xx__xx_ || _x____xx____x_xxx_xx_x._x______x_x_xx__xx__x__(theMarkdown))
                {
                    result.Add(theMarkdown);
                }
                else
                {
                    int i = _xxxxx_x__xxx__x____x_ - 1;
                    bool wasTheEntireCodeBlockAround = true;
                    for (; i >= 0; i--)
                    {
                        string prevMarkdown = _x_x_xxxxx___x_____x__x(i);
                        if (_x____xx____x_xxx_xx_x._x______x_x_xx__xx__x__(prevMarkdown))
                        {
                            break;
                        }

                        if (!prevMarkdown.StartsWith(___x__x_xxxxx_x_x_xx("5<\u0003\n", "`;u\u0004pd±\u0095ã»óA\u0098"), StringComparison.OrdinalIgnoreCase))
                        {
                            wasTheEntireCodeBlockAround = false;
                        }

                        _xx___xxx_x__x_xx_xxx = i;
                        resultBCodeBlockStart.AddFirst(prevMarkdown + ___x__x_xxxxx_x_x_xx("D", "°iåd|Qà\n¨\u001B"));
                    }

                    // If every earlier line matched the prefix, or there were none, they are
                    // dropped and the out index goes back to the requested line.
                    if (wasTheEntireCodeBlockAround)
                    {
                        _xx___xxx_x__x_xx_xxx = _xxxxx_x__xxx__x____x_;
                    }
                    else
                    {
                        result.AddRange(resultBCodeBlockStart);
                    }

                    result.Add(theMarkdown);

                    // Later lines up to the next boundary are added without a suffix, except when
                    // all earlier lines matched and this line starts with the second prefix.
                    if (!wasTheEntireCodeBlockAround ||
                        !theMarkdown.StartsWith(___x__x_xxxxx_x_x_xx("SZ¡¨", "\u0011¦áÙJÀþú?ì"), StringComparison.OrdinalIgnoreCase))
                    {
                        i = _xxxxx_x__xxx__x____x_ + 1;
                        for (; i < _x_x_x__x__xx_x_xxx_x___; i++)
                        {
                            string nextMarkdown = _x_x_xxxxx___x_____x__x(i);
                            if (_x____xx____x_xxx_xx_x._x______x_x_xx__xx__x__(nextMarkdown))
                            {
                                break;
                            }

                            result.Add(nextMarkdown);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Splits the block around the index. The first out is the line itself, the second holds
        /// the earlier block lines each followed by a string, and the third holds the later lines
        /// each preceded by a string. An empty block makes all three "".
        /// </summary>
        public void _x_xxx_xxx_xxxx_x_xxx_(int __xx_x_xxxxxx__xxx_x_x, out string __xxx_xx__xx____xxx_,
            out string ___x__xx_x_xx____xxx_x,
            out string _x__x_x__x__xxx__xxxxxx)
        {
            int theStartYidx;
            List<string> theMarkdown = _xx_xxxx_x_x_xx_xx__(__xx_x_xxxxxx__xxx_x_x, out theStartYidx);
            if (theMarkdown.Count == 0)
            {
                ___x__xx_x_xx____xxx_x = _x__x_x__x__xxx__xxxxxx = __xxx_xx__xx____xxx_ = "";
                return;
            }

            var thisMarkdown = new StringBuilder();
            var beforeMarkdown = new StringBuilder();
            // i - theStartYidx converts an absolute line index into a position in the block list.
            for (int i = theStartYidx; i < __xx_x_xxxxxx__xxx_x_x; i++)
            {
                thisMarkdown.Append(theMarkdown[i - theStartYidx] + ___x__x_xxxxx_x_x_xx("y", "(×\u0090È>bãk"));
            }

            __xxx_xx__xx____xxx_ = theMarkdown[__xx_x_xxxxxx__xxx_x_x - theStartYidx];

            for (int i = __xx_x_xxxxxx__xxx_x_x + 1; i - theStartYidx < theMarkdown.Count; i++)
            {
                beforeMarkdown.Append(___x__x_xxxxx_x_x_xx("Æ", "") + theMarkdown[i - theStartYidx]);
            }

            ___x__xx_x_xx____xxx_x = thisMarkdown.ToString();
            _x__x_x__x__xxx__xxxxxx = beforeMarkdown.ToString();
        }

        #endregion

        ////////////////////////////////////////////////////////////////
        #region Markdown

        public _x___xxxx__xxxxxx_x_xx[] _xx______xx_x____xxx_x__
        {
            get
            {
                // The delimiter set depends on _x_xxxxx_xx___x___x__x__. In the second case a flag
                // picks between two sets, and any other value returns null.
                switch (_x_xxxxx_xx___x___x__x__)
                {
                    case __x___x_x___x_______x__x._x____x___xxx___x_x_x:
                        return _x____xx____x_xxx_xx_x._x_____x_xx_xx_x_x_x__x;
                    case __x___x_x___x_______x__x._________xxx_x___x__:
                        if (___x_xxx__x__x_xx_x___x._xx____x____xx_x____x_)
                        {
                            return _x____xx____x_xxx_xx_x.____x__xx__xxx_xx____xx;
                        }

                        return _x____xx____x_xxx_xx_x.______x_xx_x__x_____xx_;
                }

                return null;
            }
        }

        public _x___xxxx__xxxxxx_x_xx[] _xx___x__x_x_x_x__xx___x
        {
            get { return _x____xx____x_xxx_xx_x._x_xxxx_xxxxx_xxxxxx_xx_; }
        }

        #endregion

        ___xx_____xxx___xxx _x__x_x_x_xxxxxx_xxx_xxx
        {
            // Always the position (0, 0).
            get { return new ___xx_____xxx___xxx(0, 0); }
        }

        ___xx_____xxx___xxx _xx_x__x___xx____x____
        {
            get
            {
                // With no lines the end position is (0, 0). Otherwise it is the last line at its
                // length, so 3 lines with a 12-character last line give (2, 12).
                if (_x_x_x__x__xx_x_xxx_x___ == 0)
                {
                    return new ___xx_____xxx___xxx(0, 0);
                }
                return new ___xx_____xxx___xxx(_x_x_x__x__xx_x_xxx_x___ - 1, _x_x_xxxxx___x_____x__x(_x_x_x__x__xx_x_xxx_x___ - 1).Length);
            }
        }

        /// <summary>
        /// The argument is ignored and the default value is always returned.
        /// </summary>
        _xxxx_x____xxx___xx ___x_x___x_x_xx_xx__x_x_(__xx__x_x_xxxx__x__x_xx_ _x__x___xx____xxxx_xxx_x)
        {
            return _xxxx_x____xxx___xx.Default;
        }
    }
}
