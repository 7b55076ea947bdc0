/*
 * Breaks one logical line of text into a list of visual lines that fit a given width, and
 * separately walks the visible rows to refresh their lines in throttled steps. The layout method
 * first gets a mode, selection bounds, a segment list and indent widths from helpers. It then
 * fills one new line object after another, word by word, where each word runs from the current
 * position to the start of the next segment. When a word does not fit, it is split, moved to the
 * next line, or earlier words on the line are rolled back to a permitted break point. After
 * layout, the words reachable backwards from the last word can receive colors from the line's
 * format.
 */
using System.Collections.Generic;
using System.Diagnostics;
using SkiaSharp;
using Ixlerio._x_x__xx__xx_x_x__xxxx_;
using Ixlerio._xxx_x__xxx___x___x_xxx_;
using Ixlerio._x_x_xxx___x_x_xxx_x_x_;

namespace Ixlerio.__xxxxx__x______x____xx
{
    public partial class ___x__x_x__xx_x__x_xxx_ : IIxlerioSheet, System.IDisposable
    {
        /// <summary>
        /// Lays out text as the logical line between precedingText and followingText. The visual
        /// lines it returns stay within lineWidth unless noWrap is set or a word cannot be split; a
        /// cursorIndex of -1 means there is no cursor.
        /// </summary>
        public __xx_xx_x__xx__x_x__xxx<_x__xx___x__xxx_xx_x___> ___xx__xx__xx___x_xx_(string text, string precedingText, string followingText, int lineWidth, int lineIndex, int startOffset, int layerIndex, ____x_xxxxxx___x__xxxx defaultStyle, bool noWrap, int cursorIndex)
        {
            // The three flags are read once up front; insertMode decides whether the mode,
            // selection and indent widths come from the helpers below or keep their plain
            // defaults.
            bool insertMode = _x___x__xx_xxxx__x__x_._____xxx_x___x_xxx_xxxx;
            bool dontUseCache = _x___x__xx_xxxx__x__x_._x_xx_x__x__xx_x_x_xx_(lineIndex);
            bool fullSelected = _x___x__xx_xxxx__x__x_.__x_____x__x_x_xxxx_x_xx(lineIndex);
            var selMin = 0;
            var selMax = 0;
            var segmentStyle = ____x_xxxxxx___x__xxxx.Default;
            __x_____________xxxxxxx_ mode;
            if (insertMode)
            {
                // With the per-line cache flag set, the mode is fixed to Code and selMin, selMax
                // and segmentStyle keep their starting values of zero, zero and Default. Otherwise
                // the helper supplies the mode together with the style and the selection bounds.
                mode = dontUseCache ? __x_____________xxxxxxx_.Code : Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____._xxxx___xx_x______xx__x_(text, fullSelected, out segmentStyle, out selMin, out selMax, out _, __xx__xxx___x__x_xx_x___.__x_xx_xx___x_xxx___xx);
            }
            else
            {
                mode = __x_____________xxxxxxx_.Normal;
            }
            // If the helper leaves the style at Default, or the non-insert path runs, the style
            // falls back to the caller's defaultStyle.
            if (segmentStyle == ____x_xxxxxx___x__xxxx.Default)
            {
                segmentStyle = defaultStyle;
            }

            // Line spacing stays 1 when there is no format provider or the line has no format.
            float lineSpacing = 1f;
            ___xxx__x________x__xx_x lineFormat = _xxx__xxx_xxx_____x_?.____xx__xxxxx__x______xx(lineIndex);
            if (lineFormat != null)
            {
                lineSpacing = lineFormat._x_xx_x_xx_xxx__xxx__xx;
            }
            // The scaled size is rounded half up by adding 0.5 before truncating: a base of 15
            // with spacing 1.5 gives 22.5 + 0.5 = 23.
            int fontSize = (int)(__xxxx___xx_xxxx__x_xx * lineSpacing + 0.5f);

            // The segment list marks positions where formatting changes. The last two arguments
            // tell the helper whether a cursor exists and pass the cursor index only when a
            // setting allows it, else -1.
            var lineSegementList = Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____._x_x__x_x_xx____xx__xx(text, precedingText, followingText, mode, selMin, selMax, _x___x__xx_xxxx__x__x_.___x_x__x__xx_____x, _x___x__xx_xxxx__x__x_._x__xx__xxx_____x_xx__xx != Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__x__x__x__x_xx___._xxx__xxxxx____x__x__x__, cursorIndex != -1, __xx__xxx___x__x_xx_x___._xxx__x_____xx___x____ ? cursorIndex : -1);
            // The tracker gets the same segment list plus the start and length of text within it.
            var segmentTracker = new Ixlerio._xxx_x__xxx___x___x_xxx.__xxx_____xx_x___xxxx__x(lineSegementList, precedingText.Length + 1, text.Length);
            // Segment starts are measured from a point precedingText.Length + 1 before text, so
            // subtracting baseOffset turns them into indexes into text. With preceding text "ab",
            // baseOffset is 3, and a segment start of 5 means text index 2.
            var baseOffset = precedingText.Length + 1;
            // Places currentFormat, currentSegment and segmentIndex on the segment at the start of
            // text; the same call is repeated later whenever position is rewound.
            ___xxxxxx_xxxxxxxxx__x_(lineSegementList, baseOffset, out var currentFormat, out var currentSegment, out var segmentIndex);
            // skipCount is the number of leading characters whose width is taken out of the indent
            // on the first words. It stays 0 without insert mode, with the cache flag or for a
            // fully selected line; otherwise it is selMax plus what the helper counts in the text
            // after selMax.
            var skipCount = (dontUseCache || !insertMode) || fullSelected ? 0 :
                Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____._____xxx_x_______xx_____(text.Substring(selMax)) + selMax;

            float widthBefore = 0f;
            float widthAfter = 0f;
            float beginEndOffset = 0f;
            // Indent widths come from the mode and a helper value for the text, then are scaled by
            // line spacing so they grow with the font; outside insert mode all three stay 0.
            if (insertMode)
            {
                Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____.__xxxx_x____xxxx_x_x___(mode,
                    Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____._xx_x__x_x___x_xx_xxxx(text),
                    selMin, fullSelected, out widthBefore, out widthAfter, out beginEndOffset);
                widthBefore *= lineSpacing;
                widthAfter *= lineSpacing;
                beginEndOffset *= lineSpacing;
            }

            // lastPosition, lastSegmentIndex and stallCount track whether an outer pass made
            // progress. previousWord links each new word to the one before it, and lastWord is
            // where the final coloring pass starts.
            var lines = new __xx_xx_x__xx__x_x__xxx<_x__xx___x__xxx_xx_x___>();
            var position = 0;
            var lastPosition = -1;
            var lastSegmentIndex = -1;
            var stallCount = 0;
            var wordIndex = 0;
            __xx___xxxx__xxxx___xxx_ previousWord = null;
            __xx___xxxx__xxxx___xxx_ lastWord = null;
            while (true)
            {
                // Each outer pass builds one visual line, linked to the line built before it (null
                // for the first).
                var line = new _x__xx___x__xxx_xx_x___(mode, selMin, segmentStyle,
                    lineWidth, layerIndex, lines._xxxxxx__xx_xxxxx_____x_ == 0 ? null : lines[lines._xxxxxx__xx_xxxxx_____x_ - 1]);
                // indentApplied makes the indent apply only once per line, on its first word.
                var indentApplied = false;
                float remainingWidth = lineWidth;
                __xx___xxxx__xxxx___xxx_ word = null;
                int wordEnd;

                while (true)
                {
                    // A word runs from position to the next segment start inside text, or to the
                    // end of text when there is none.
                    wordEnd = text.Length;
                    if (segmentIndex < lineSegementList.Count)
                    {
                        var segmentStart = lineSegementList[segmentIndex].__xxxxxx__xx_x_x______x - baseOffset;
                        if (segmentStart < text.Length)
                        {
                            wordEnd = segmentStart;
                        }
                    }
                    // An empty span creates a word only when none has been created for this line
                    // yet, so every line gets at least one word object.
                    if (wordEnd != position || word == null)
                    {
                        var wordText = text.Substring(position, wordEnd - position);
                        word = new __xx___xxxx__xxxx___xxx_(wordText, currentFormat, mode,
                            new Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_(lineIndex, startOffset + position),
                            currentSegment.__x__xx_xx_x__xxxx___x_, currentSegment._xxx__x____xxx_xx__x_xx,
                            fontSize, previousWord, wordIndex, _xxx_xxxx_xx____xx_xx__x,
                            _xx_xx_x____xxx____xxx__, _x___x__xx_xxxx__x__x_, __xx__xxx___x__x_xx_x___.__x_x_x___xx____xx_____);
                        // The tracker is told about every word added to a line, including the
                        // marker, split and break words below.
                        segmentTracker.___xxxxx__xx__x___x___(word, startOffset);

                        if (!indentApplied)
                        {
                            indentApplied = true;

                            // Only the line starting at text index 0 gets the first-line width;
                            // every continuation line gets the after width, both scaled by the
                            // same factor.
                            if (position == 0)
                            {
                                line.__x___xx___x_x_xxx__x_xx += widthBefore * ____xxxxxxx____xx___xxx;
                            }
                            else
                            {
                                line.__x___xx___x_x_xxx__x_xx += widthAfter * ____xxxxxxx____xx___xxx;
                            }
                            line.__xx_xx____x__xxx_x____x = beginEndOffset * ____xxxxxxx____xx___xxx;
                            // Remaining width is clamped to a minimum constant, so a large indent
                            // cannot leave zero or negative room.
                            remainingWidth -= line.__x___xx___x_x_xxx__x_xx + line.__xx_xx____x__xxx_x____x;
                            if (remainingWidth < __xx_xx___xx_x___xx___xx._x_xxx_x__x_x_x__xx__xx)
                            {
                                remainingWidth = __xx_xx___xx_x___xx___xx._x_xxx_x__x_x_x__xx__xx;
                            }
                        }

                        // The width of the leading characters covered by skipCount is measured on
                        // this word, moved from the indent field to the other offset field, and
                        // given back to remainingWidth. A word shorter than skipCount uses its
                        // whole length and leaves the rest for the next word.
                        if (skipCount > 0)
                        {
                            var count = System.Math.Min(word._xxx_x_________x__xxx_x_.Length, skipCount);
                            var skipWidth = _xx__x___x__x_xx_xx__x__(word, line, count);
                            remainingWidth += skipWidth;
                            line.__x___xx___x_x_xxx__x_xx -= skipWidth;
                            line.__xx_xx___x____xxx______ += skipWidth;

                            skipCount -= count;
                        }

                        // Passing -1 measures the whole word.
                        var wordWidth = _xx__x___x__x_xx_xx__x__(word, line, -1);

                        // ===================== 根据剩余宽度判断是否折行 =====================
                        if (wordWidth <= remainingWidth || noWrap)
                        {
                            // With noWrap, every word goes on the current line whatever its width.
                            line.__x_x_x______x_x_xx_x__(word);
                            previousWord = lastWord = word;
                            remainingWidth -= wordWidth;
                        }
                        else
                        {
                            List<string> parts;
                            bool forceBreak;
                            // The splitter returns the parts of the word that fit within
                            // remainingWidth. forceBreak, an empty result, an empty first part, or
                            // a one-character word returned whole all count as unsplittable.
                            parts = _x_xx_x_xxx_xxxx_xx_x___(word, remainingWidth, true, out forceBreak);

                            var wordSkipsBreak = word.__x_xx_x__x_x____x_____;
                            var cannotSplit = forceBreak || parts.Count == 0 || parts[0] == "" || parts[0] == word._xxx_x_________x__xxx_x_ && word._xxx_x_________x__xxx_x_.Length == 1;
                            // The word that did not fit is disposed here; anything placed
                            // afterwards is a newly created word, so this object must not be used
                            // again.
                            word.Dispose();

                            // This branch applies only when the line already holds words and its
                            // last word lacks a certain flag; an empty line falls through to
                            // splitting or forced placement.
                            if (line._xxxx_xx_xx___x___x__xxx != null && cannotSplit &&
                                !line._xxxx_xx_xx___x___x__xxx.___x___x_xxxx__xx__xxxx && line._x_____x_xxx______x_xxx > 0)
                            {
                                // Text starting with this helper-produced prefix is not moved.
                                // Instead a one-character marker word is appended, position
                                // advances by exactly one, and the line ends.
                                if (wordText.StartsWith(___xxx__xx_xxxx___x_xxx("r", ""), System.StringComparison.OrdinalIgnoreCase))
                                {
                                    var markerWord = new __xx___xxxx__xxxx___xxx_(___xxx__xx_xxxx___x_xxx("v", ""), currentFormat, mode,
                                        new Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_(lineIndex, startOffset + position), null, null, fontSize, line._xxxx_xx_xx___x___x__xxx, wordIndex, _xxx_xxxx_xx____xx_xx__x, _xx_xx_x____xxx____xxx__, _x___x__xx_xxxx__x__x_,
                                        __xx__xxx___x__x_xx_x___.__x_x_x___xx____xx_____);
                                    segmentTracker.___xxxxx__xx__x___x___(markerWord, startOffset);
                                    line.__x_x_x______x_x_xx_x__(markerWord);

                                    previousWord = markerWord;
                                    position++;

                                    break;
                                }

                                // usePreChar decides whether the line may simply end before this
                                // word. Flags on either word, or a missing or empty previous word,
                                // allow this without asking the character-pair helper.
                                bool usePreChar = wordSkipsBreak || previousWord == null || previousWord._xxx_x_________x__xxx_x_.Length == 0 || previousWord.__x_xx_x__x_x____x_____;
                                if (!usePreChar)
                                {
                                    var lastChar = previousWord._xxx_x_________x__xxx_x_[previousWord._xxx_x_________x__xxx_x_.Length - 1];
                                    var currChar = wordText[0];
                                    usePreChar = WelreLio._xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x_x_xxx__x_xxxx_x____x(lastChar, currChar);
                                }

                                // Breaking without advancing position makes the same word start
                                // the next line.
                                if (usePreChar)
                                {
                                    break;
                                }

                                // Otherwise words are popped from the end of the line into
                                // rollbackChar until one offers a break point; restore puts them
                                // all back if none does.
                                var shouldContinue = false;
                                var restore = false;
                                List<__xx___xxxx__xxxx___xxx_> rollbackChar = new List<__xx___xxxx__xxxx___xxx_>();
                                __xx___xxxx__xxxx___xxx_ candidate;

                                while (true)
                                {
                                    // Each call takes a word off the end of the line; null ends
                                    // the search.
                                    candidate = line.___xx__x__xxxxx_x___x__();
                                    if (candidate == null)
                                    {
                                        // 没有找到满足断词条件的单词
                                        restore = true;
                                        break;
                                    }

                                    rollbackChar.Add(candidate);
                                    // Candidates that lack the flag and do not equal the
                                    // helper-produced text are skipped, but they stay in
                                    // rollbackChar, so they are rewound or restored with the rest.
                                    if (!candidate.__x__xxx_x__xx_x_xxx_xxx &&
                                        !(candidate._xxx_x_________x__xxx_x_ == ___xxx__xx_xxxx___x_xxx("_", "À'¼Ú")))
                                    {
                                        continue;
                                    }

                                    // The helper looks for a break inside the candidate's text,
                                    // starting from its last character; when usePre is false,
                                    // splitText is the leading piece to keep.
                                    var splitText = WelreLio._xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx.___xxxx__x__xxx__x____(candidate._xxx_x_________x__xxx_x_, candidate._xxx_x_________x__xxx_x_.Length - 1, true, out var usePre);
                                    if (!usePre)
                                    {
                                        // Position is rewound by the length of every popped word,
                                        // candidate included, and then only splitText is added
                                        // back, so the rest of the candidate starts the next line.
                                        // The format is looked up again at the end of splitText.
                                        previousWord = candidate._xx_xx_x__x_xxxx__;
                                        shouldContinue = true;
                                        foreach (var c in rollbackChar)
                                        {
                                            position -= c._xxx_x_________x__xxx_x_.Length;
                                            c.Dispose();
                                        }
                                        ___xxxxxx_xxxxxxxxx__x_(lineSegementList, baseOffset + position + splitText.Length, out currentFormat, out currentSegment, out segmentIndex);
                                        word = new __xx___xxxx__xxxx___xxx_(splitText, currentFormat, mode,
                                            new Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_(lineIndex, startOffset + position), currentSegment.__x__xx_xx_x__xxxx___x_, currentSegment._xxx__x____xxx_xx__x_xx, fontSize, previousWord, wordIndex, _xxx_xxxx_xx____xx_xx__x, _xx_xx_x____xxx____xxx__, _x___x__xx_xxxx__x__x_,
                                            __xx__xxx___x__x_xx_x___.__x_x_x___xx____xx_____);
                                        segmentTracker.___xxxxx__xx__x___x___(word, startOffset);
                                        line.__x_x_x______x_x_xx_x__(word);
                                        previousWord = lastWord = word;
                                        position += splitText.Length;
                                        break;
                                    }

                                    // A candidate starting with this prefix is replaced by a
                                    // single break word covering one character, and position
                                    // advances by one from the rewound point.
                                    if (candidate._xxx_x_________x__xxx_x_.StartsWith(___xxx__xx_xxxx___x_xxx("~", "º&à\u009C¥±HÌ\u0092;°<"), System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        shouldContinue = true;
                                        foreach (var c in rollbackChar)
                                        {
                                            position -= c._xxx_x_________x__xxx_x_.Length;
                                            c.Dispose();
                                        }
                                        ___xxxxxx_xxxxxxxxx__x_(lineSegementList, baseOffset + position + 1, out currentFormat, out currentSegment, out segmentIndex);
                                        var breakWord = new __xx___xxxx__xxxx___xxx_(___xxx__xx_xxxx___x_xxx("\u0086", "@\u0094Òþ\u00A0Li\r\n"), currentFormat, mode,
                                            new Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_(lineIndex, startOffset + position), null, null, fontSize, line._xxxx_xx_xx___x___x__xxx, wordIndex, _xxx_xxxx_xx____xx_xx__x, _xx_xx_x____xxx____xxx__, _x___x__xx_xxxx__x__x_,
                                            __xx__xxx___x__x_xx_x___.__x_x_x___xx____xx_____);
                                        segmentTracker.___xxxxx__xx__x___x___(breakWord, startOffset);
                                        line.__x_x_x______x_x_xx_x__(breakWord);
                                        previousWord = breakWord;
                                        position++;
                                        break;
                                    }

                                    // Without a usable last word, or with no words left on the
                                    // line, no further break point can be found.
                                    if (line._xxxx_xx_xx___x___x__xxx == null || line._xxxx_xx_xx___x___x__xxx.___x___x_xxxx__xx__xxxx || line._x_____x_xxx______x_xxx <= 0)
                                    {
                                        restore = true;
                                        break;
                                    }

                                    // The candidate itself may start the next line when the
                                    // character-pair rule allows a break between it and the word
                                    // before it. In that case everything from the candidate onward
                                    // is rewound and lastWord moves back to the word before it.
                                    usePreChar = candidate.__x_xx_x__x_x____x_____ || candidate._xx_xx_x__x_xxxx__ == null ||
                                        candidate._xx_xx_x__x_xxxx__._xxx_x_________x__xxx_x_.Length == 0 || candidate._xx_xx_x__x_xxxx__.__x_xx_x__x_x____x_____;
                                    if (!usePreChar)
                                    {
                                        var lastChar = candidate._xx_xx_x__x_xxxx__._xxx_x_________x__xxx_x_[candidate._xx_xx_x__x_xxxx__._xxx_x_________x__xxx_x_.Length - 1];
                                        var firstChar = candidate._xxx_x_________x__xxx_x_[0];
                                        usePreChar = WelreLio._xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x_x_xxx__x_xxxx_x____x(lastChar, firstChar);
                                    }

                                    if (usePreChar)
                                    {
                                        previousWord = candidate._xx_xx_x__x_xxxx__;
                                        shouldContinue = true;
                                        foreach (var c in rollbackChar)
                                        {
                                            position -= c._xxx_x_________x__xxx_x_.Length;
                                            c.Dispose();
                                        }
                                        ___xxxxxx_xxxxxxxxx__x_(lineSegementList, baseOffset + position, out currentFormat, out currentSegment, out segmentIndex);
                                        lastWord = previousWord;
                                        break;
                                    }
                                }

                                // Restoring reverses rollbackChar because words were popped from
                                // the end, so adding them back in reverse rebuilds the original
                                // order. The code then goes on to place the first split part.
                                if (restore)
                                {
                                    shouldContinue = false;
                                    rollbackChar.Reverse();
                                    foreach (var c in rollbackChar)
                                    {
                                        line.__x_x_x______x_x_xx_x__(c);
                                    }
                                }

                                if (shouldContinue)
                                {
                                    break;
                                }
                            }

                            // The first split part fills the rest of this line. Position advances
                            // only by this part, so the remaining text becomes the first word of
                            // the following line.
                            if (parts.Count > 0 && parts[0].Length > 0)
                            {
                                word = new __xx___xxxx__xxxx___xxx_(parts[0], currentFormat, mode,
                                    new Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_(lineIndex, startOffset + position), currentSegment.__x__xx_xx_x__xxxx___x_,
                                    currentSegment._xxx__x____xxx_xx__x_xx, fontSize, previousWord, wordIndex, _xxx_xxxx_xx____xx_xx__x,
                                    _xx_xx_x____xxx____xxx__, _x___x__xx_xxxx__x__x_, __xx__xxx___x__x_xx_x___.__x_x_x___xx____xx_____);
                                segmentTracker.___xxxxx__xx__x___x___(word, startOffset);
                                line.__x_x_x______x_x_xx_x__(word);
                                previousWord = lastWord = word;
                                position += parts[0].Length;
                                break;
                            }

                            // A word that cannot be split moves whole to the next line when this
                            // line already holds words.
                            if (line._x_____x_xxx______x_xxx != 0)
                            {
                                break;
                            }

                            // Reaching this point means an empty line and an unsplittable word. A
                            // message goes to a static call with the number 7725, and the word is
                            // then placed whole even though it overflows, so layout still
                            // advances.
                            __x_x__x__xx_xx_x____xxx.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___xxx__xx_xxxx___x_xxx("¤\u009B\u0087\u008Eaef9LN@P\u001C*9q=2\u0016\u0019\r[ãçô·ðÊØÛÓ¯¯ï¿®Ä\u0089\u0097\u0090oo/wy@NV\u0017`\u0006*15\r\rQ\u000C\u0017ã\u00ADòîÎÅ\u0090ÄÛ´¹¶´\u0082\u008DÏ\u0082\u0092%meuHL\u000FP\\-''+\u0005G\u001A\u001A\\âîçùñÅÈ\u009A", "\u001E\\®¾®\u008F\u000Cë"), System.Array.Empty<object>()), 7725);

                            word = new __xx___xxxx__xxxx___xxx_(wordText, currentFormat, mode,
                                new Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_(lineIndex, startOffset + position), currentSegment.__x__xx_xx_x__xxxx___x_,
                                currentSegment._xxx__x____xxx_xx__x_xx, fontSize, previousWord, wordIndex, _xxx_xxxx_xx____xx_xx__x,
                                _xx_xx_x____xxx____xxx__, _x___x__xx_xxxx__x__x_, __xx__xxx___x__x_xx_x___.__x_x_x___xx____xx_____);
                            segmentTracker.___xxxxx__xx__x___x___(word, startOffset);
                            line.__x_x_x______x_x_xx_x__(word);
                            previousWord = lastWord = word;
                            position += wordText.Length;
                            break;
                        }

                        // A word that fitted advances position to its end.
                        position = wordEnd;
                    }

                    // ===================== 所有列队已经处理完毕 =====================
                    if (position >= text.Length)
                    {
                        break;
                    }

                    // Moving to the next segment merges its formatting into currentFormat.
                    // segmentIndex still increments past the end of the list, after which wordEnd
                    // falls back to text.Length.
                    if (segmentIndex < lineSegementList.Count)
                    {
                        currentFormat._xx____xxxxxx___x__xxx__(lineSegementList[segmentIndex]);
                        currentSegment = lineSegementList[segmentIndex];
                    }
                    segmentIndex++;

                    // A word with neither of these two flags keeps filling the same line.
                    if (!word.__x___x_____x__xxxxx && !word._______x_x_xxxx__xx_xxx_)
                    {
                        continue;
                    }

                    // A flagged word ends the line unless its other flag is set or its text is
                    // empty; in those cases the inner loop keeps going.
                    if (!word._xx____x_____xx_x_xx_x && word._xxx_x_________x__xxx_x_.Length > 0)
                    {
                        break;
                    }
                }

                // The line is added even when it is empty; the stall check below relies on its
                // word count.
                lines.___xx_x_x_x______xx_xx_(line);

                if (position >= text.Length)
                {
                    // When the final word carries this flag, an extra continuation line holding
                    // one empty word is added. That word gets wordIndex + 1 and is the one marked
                    // as ending the text.
                    if (word.__x___x_____x__xxxxx)
                    {
                        line = new _x__xx___x__xxx_xx_x___(mode, selMin, segmentStyle, lineWidth, layerIndex, line);
                        line.__x___xx___x_x_xxx__x_xx += widthAfter * ____xxxxxxx____xx___xxx;
                        line.__xx_xx____x__xxx_x____x = beginEndOffset * ____xxxxxxx____xx___xxx;
                        var emptyWord = new __xx___xxxx__xxxx___xxx_("", currentFormat, mode,
                            new Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_(lineIndex, startOffset + position),
                            "", "", fontSize, word, wordIndex + 1, _xxx_xxxx_xx____xx_xx__x,
                            _xx_xx_x____xxx____xxx__, _x___x__xx_xxxx__x__x_, __xx__xxx___x__x_xx_x___.__x_x_x___xx____xx_____);
                        emptyWord._xxxx_xx_xxxxxx_x__xxxx = true;
                        line.__x_x_x______x_x_xx_x__(emptyWord);
                        lines.___xx_x_x_x______xx_xx_(line);
                        break;
                    }

                    // Otherwise the last placed word is marked as ending the text.
                    word._xxxx_xx_xxxxxx_x__xxxx = true;
                    break;
                }

                // wordIndex counts visual lines: all words created for one line share the same
                // index.
                wordIndex++;

                // ===================== 防止空单词死循环 =====================
                if (lastPosition == position && line._x_____x_xxx______x_xxx == 0 && lastSegmentIndex == segmentIndex)
                {
                    stallCount++;

                    if (stallCount > 10)
                    {
                        throw new System.Exception(string.Concat(new string[]
                        {
                            ___xxx__xx_xxxx___x_xxx("«\u0095\u0092oou8kI\rU_4(>4;E\u001C\u001C\tèüæùó\u0084ÜÚÜ®ç¬§¹\u0082\u0081\u0098\u0096g'b|rF\u0004\u0011lZ>9nQ", ""),
                            text,
                            ___xxx__xx_xxxx___x_xxx("\r", "3\u0019jPû\u001DðÞ¦I'"),
                            ___xxx__xx_xxxx___x_xxx("", "\u000C\u008AÐô,ù"),
                            $"{lineWidth}",
                            ___xxx__xx_xxxx___x_xxx("", ""),
                            $"{lineIndex}",
                            ___xxx__xx_xxxx___x_xxx("§ýáýÑÞþÞÙµ¨\u00A0áÂ", ""),
                            $"{startOffset}",
                            ___xxx__xx_xxxx___x_xxx("", ""),
                            $"{layerIndex}",
                            ___xxx__xx_xxxx___x_xxx("ù", ""),
                            ___xxx__xx_xxxx___x_xxx("", "W_õ\u007F3B\\ó\u001Dº"),
                            $"{defaultStyle}",
                            ___xxx__xx_xxxx___x_xxx("Q\u001C\u0016õìö÷ÇþßÅÚ\u0092¾²ªÛÈ", "ã6§¯ëº\u008Cë"),
                            $"{noWrap}",
                            ___xxx__xx_xxxx___x_xxx("¿ÅØÆü°¦¥§\u0092\u008C\u0082\u0096ªmz*7", ""),
                            $"{position}",
                            ___xxx__xx_xxxx___x_xxx("<FDUkZ7815\u0001\u000C \u0018\r¿¬", ""),
                            $"{wordEnd}",
                            ___xxx__xx_xxxx___x_xxx("", ""),
                            $"{wordIndex}",
                            ___xxx__xx_xxxx___x_xxx("s", "*\u0088@`m\u008B7ÖÂ"),
                            ___xxx__xx_xxxx___x_xxx("", ""),
                            _x___x__xx_xxxx__x__x_.__x_xxxx_xx_xxx__x_x___(lineIndex),
                            ___xxx__xx_xxxx___x_xxx("\"", "")
                        }));
                    }
                }
                else
                {
                    // Any progress resets the counter, so only consecutive stalls count.
                    stallCount = 0;
                }

                lastPosition = position;
                lastSegmentIndex = segmentIndex;
            }

            // Coloring walks back from lastWord through each word's back link until null. It
            // changes only words that lack three flags and have no explicit color.
            if (lineFormat != null)
            {
                var colorSet = lineFormat._x_x_x_______xxxx__x_xx_();
                // On the line matching the format's stored index, each eligible word first gets a
                // color from a field. That color is then replaced by the color set's first value
                // if present, else its second value on layer 1 only, else its third value.
                if (lineFormat.__xx___xxx___xx__xxxxxx == lineIndex)
                {
                    for (var w = lastWord; w != null; w = w._xx_xx_x__x_xxxx__)
                    {
                        if (!w._x_x__x____xxxxx____x__x && !w._xx_x_xxx_xxx_x_x_x_xx__ && !w._x_xxx_xx___x__xx_x___xx && w._x___xx_xx___x__xx_____ == SKColor.Empty)
                        {
                            w.__xxx_xx_xx__xx__x___xxx = _xxx_xxxx_xx____xx_xx__x.__x__x___xx____xxx_xxx_;
                            if (colorSet != null)
                            {
                                if (colorSet._x___xx__x_____xx_xxxx__.HasValue)
                                {
                                    w.__xxx_xx_xx__xx__x___xxx = colorSet._x___xx__x_____xx_xxxx__.Value;
                                }
                                else if (layerIndex == 1 && colorSet.__xxx__xxx_____x___x__xx.HasValue)
                                {
                                    w.__xxx_xx_xx__xx__x___xxx = colorSet.__xxx__xxx_____x___x__xx.Value;
                                }
                                else if (colorSet.____x_xxx_______x_x__.HasValue)
                                {
                                    w.__xxx_xx_xx__xx__x___xxx = colorSet.____x_xxx_______x_x__.Value;
                                }
                            }
                        }
                    }
                }
                else if (colorSet != null && colorSet.____x_xxx_______x_x__.HasValue)
                {
                    // On other lines, colors are set only when the color set has its third value;
                    // layer 1 uses the second value instead when it is present.
                    for (var w = lastWord; w != null; w = w._xx_xx_x__x_xxxx__)
                    {
                        if (!w._x_x__x____xxxxx____x__x && !w._xx_x_xxx_xxx_x_x_x_xx__ && !w._x_xxx_xx___x__xx_x___xx && w._x___xx_xx___x__xx_____ == SKColor.Empty)
                        {
                            if (layerIndex == 1 && colorSet.__xxx__xxx_____x___x__xx.HasValue)
                            {
                                w.__xxx_xx_xx__xx__x___xxx = colorSet.__xxx__xxx_____x___x__xx.Value;
                            }
                            else
                            {
                                w.__xxx_xx_xx__xx__x___xxx = colorSet.____x_xxx_______x_x__.Value;
                            }
                        }
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Finds the first and last rows covered by the visible rectangle by mapping its top and
        /// bottom edges to rows; when the flag is off, both are 0.
        /// </summary>
        private void _xx__x_x_xx_xxx_xxx_x__(out int startRow, out int endRow)
        {
            if (!_xx_xxx_xxxx__xx_x_xx_)
            {
                startRow = endRow = default;
                return;
            }
            var visibleRect = _xx_xx_xx_xx_xxx___x__x.___xx___xxxx_x___x__xxxx();
            startRow = _xxx__xxx_xxx_____x_._x_xxxxx___xx(visibleRect.Top, out var _, false);
            endRow = _xxx__xxx_xxx_____x_._x_xxxxx___xx(visibleRect.Bottom, out _, false);
        }

        /// <summary>
        /// Refreshes the lines of every visible row, both end rows included. It returns at once
        /// unless both flags are set and the field is not null.
        /// </summary>
        private void _x__xx___x__xxx____x____()
        {
            if (!_xx_xxx_xxxx__xx_x_xx_ || ___xxx______xxx_xxxxx_x == null || !_xx______x_xxxx_xx_) {
                return;
            }
            _xx__x_x_xx_xxx_xxx_x__(out int startRow, out int endRow);

            for (var row = startRow; row <= endRow; row++)
            {
                // Rows without line groups are skipped.
                var lineGroups = _xxx__xxx_xxx_____x_.___xxx________x______x(row, true);
                if (lineGroups == null) 
                {
                    continue;
                }
                foreach (var lineGroup in lineGroups)
                {
                    // changed records whether any refresh call reported a change for any line in
                    // one group.
                    var changed = false;
                    var stopwatch = new Stopwatch();
                    foreach (_x__xx___x__xxx_xx_x___ line in lineGroup)
                    {
                        // Lines with this flag set are skipped.
                        if (!line._x_xxx_xxx_x______xx___x)
                        {
                            stopwatch.Restart();
                            // The refresh runs inside a lambda handed to another object's method.
                            // changed is captured and OR-ed, so a single true survives later false
                            // results.
                            _xx_xx_xx_xx_xxx___x__x.__xx_x_x___xx_____xx__x(() => {
                                changed |= line._x_x__x__x_xx_x_x____x_(___xxx______xxx_xxxxx_x, _x_xxxxx_x__x_xx______xx);
                            });
                            // After each call the thread sleeps three times its measured duration
                            // in whole milliseconds; for example, 4 ms of work is followed by a 12
                            // ms pause, and a call under 1 ms gives no pause.
                            System.Threading.Thread.Sleep((int)stopwatch.ElapsedMilliseconds * 3);
                        }
                    }
                    // A group that reported a change triggers one call for its row.
                    if (changed) {
                        __xxxxxx_x_x_x__x___x_(row, false, 0f);
                    }
                }
            }
        }
    }
}
