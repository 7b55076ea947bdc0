/*
 * Lays out one cell's text into display lines and renders the lines of the rows on screen.
 * BuildLines parses block markup when it is enabled, scales the font and indents by the row's font
 * scale, builds text runs, then walks the text one segment at a time. Each segment is measured
 * against the width left on the current line; when it overflows, the method splits it, backs up to
 * an earlier break point, or starts a new line. It then recolours uncoloured segments from the
 * row's palette. GetVisibleRowRange maps the visible rectangle to rows, and PaintRows renders any
 * unrendered lines of those rows on the UI thread, invalidating rows that changed.
 */
using DocumentRendering;
using Ixlerio.Formatting;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using WelreLio;
using WelreLio.plugin.Ixlerio.Contract;
using WelreLio.sys;

namespace Ixlerio.Sheets;

public partial class SheetCalculator : IIxlerioSheet, IDisposable
{
    /// <summary>
    /// 按可用宽度将单元格文本拆分为显示行
    /// </summary>
    public Counted<LineState> BuildLines(string text, string prefix, string suffix, int maxWidth, int row, int columnOffset, int columnKind, TextAlignment defaultAlignment, bool noWrap, int caretIndex)
    {
        // These three flags are read once; markup decides whether blocks and indents are parsed,
        // and code or quote rows turn off the hiding of leading characters.
        bool markupEnabled = FormulaHelper.IsMarkupEnabled;
        bool codeRow = FormulaHelper.IsCodeRow(row);
        bool quoteRow = FormulaHelper.IsQuoteRow(row);

        // blockLevel and contentStart stay 0 when markup is disabled, so run building and
        // hidden-length logic then treat the text as starting at index 0.
        int blockLevel = 0;
        int contentStart = 0;
        TextAlignment alignment = TextAlignment.Default;

        BlockKind blockKind;
        if (markupEnabled)
        {
            // Code rows skip block parsing and keep Default alignment; otherwise ParseBlock
            // reports the alignment, nesting level and the index where content begins, and its
            // fourth output is discarded.
            blockKind = codeRow ? BlockKind.Code : AddressHelper.ParseBlock(text, quoteRow, out alignment, out blockLevel, out contentStart, out int _, Organizer.GetBlockAlignment);
        }
        else
        {
            blockKind = BlockKind.Normal;
        }

        // A block that sets no alignment of its own falls back to the caller's default.
        if (alignment == TextAlignment.Default)
        {
            alignment = defaultAlignment;
        }

        int fontSize = BaseFontSize;
        float scale = 1f;
        FontScaleInfo? scaleInfo = RangeInfo?.GetFontScale(row);
        if (scaleInfo != null)
        {
            scale = scaleInfo.Scale;
        }

        // Rounds to the nearest point size: BaseFontSize 14 with scale 1.25 gives 17.5 + 0.5 =
        // 18.0, truncated to 18.
        fontSize = (int)(BaseFontSize * scale + 0.5f);

        // The wrap flag is true unless the formula wrap mode is NoWrap, the next flag is true
        // whenever caretIndex is not -1, and the caret index itself is passed only while
        // Organizer.ShowCaret is set.
        List<TextRun> runs = AddressHelper.BuildRuns(text, prefix, suffix,
            blockKind, blockLevel, contentStart, FormulaHelper.DefaultStyle, !(FormulaHelper.WrapMode == WrapMode.NoWrap),
            !(caretIndex == -1), Organizer.ShowCaret ? caretIndex : -1);
        // Run starts are counted with the prefix plus one extra character in front, so runOffset
        // turns them into text indices: with prefix "ab", runOffset is 3 and a run starting at 7
        // maps to text index 4.
        TextRunList runList = new(runs, prefix.Length + 1, text.Length);
        int runOffset = prefix.Length + 1;

        // Sets cursor, run and runIndex to the run that covers the start of the text.
        LocateRun(runs, runOffset, out RunCursor cursor, out TextRun run, out int runIndex);
        // Counts the leading characters whose width is moved into the left margin: zero for code
        // rows, quote rows or without markup, otherwise contentStart plus the leading length of
        // the content, e.g. contentStart 2 and a leading length of 1 give 3.
        int hiddenLength = (codeRow || !markupEnabled) || quoteRow ? 0 : AddressHelper.GetLeadingLength(text[contentStart..]) + contentStart;

        float firstIndent = 0f, restIndent = 0f, rightIndent = 0f;
        if (markupEnabled)
        {
            // Indents come back unscaled and are multiplied by the row's font scale so they grow
            // with the text.
            AddressHelper.GetIndents(blockKind, AddressHelper.GetIndentLevel(text), blockLevel, quoteRow, out firstIndent, out restIndent, out rightIndent);
            firstIndent *= scale;
            restIndent *= scale;
            rightIndent *= scale;
        }
        // repeatCount, lastRunIndex and lastPosition detect outer passes that build an empty line
        // without moving through the text.
        Counted<LineState> lines = new();
        int repeatCount = 0;
        int lastRunIndex = -1;
        int lastPosition = -1;

        int position = 0;
        int lineIndex = 0;
        TextSegment? previous = null;
        TextSegment? last = null;

        // Each outer pass builds one LineState linked to the line before it and ends when the text
        // is used up.
        while (true)
        {
            LineState line = new(blockKind, blockLevel, alignment, maxWidth, columnKind,
                             lines.Count == 0 ? null : lines[lines.Count - 1]);
            bool indentApplied = false;
            float remaining = maxWidth;
            TextSegment? segment = null;
            int end;
            // The inner loop fills the current line; a segment runs from position up to the next
            // run boundary or the end of the text.
            while (true)
            {
                // end is the next run's start as a text index, or the text length when no run
                // remains or the run starts past the text.
                end = text.Length;
                if (runIndex < runs.Count)
                {
                    int runStart = runs[runIndex].Start - runOffset;
                    if (runStart < text.Length)
                    {
                        end = runStart;
                    }
                }
                // A segment is built whenever text lies before the boundary, and also on the first
                // pass of a line even if it is empty.
                if (end != position || segment == null)
                {
                    string segmentText = text.Substring(position, end - position);
                    segment = new(segmentText, cursor,
                        blockKind, new CellPosition(row, columnOffset + position),
                        run.OpenTag, run.CloseTag, fontSize, previous, lineIndex,
                        Viewport, Justification, FormulaHelper, Organizer.IsEditing);

                    runList.Attach(segment, columnOffset);

                    // Indents are applied once per line: the first-line indent only when the line
                    // begins at text index 0, the rest indent for every other line, both scaled by
                    // LineSpacing.
                    if (!indentApplied)
                    {
                        indentApplied = true;
                        if (position == 0)
                        {
                            line.LeftIndent += firstIndent * LineSpacing;
                        }
                        else
                        {
                            line.LeftIndent += restIndent * LineSpacing;
                        }

                        line.RightIndent = rightIndent * LineSpacing;

                        remaining -= line.LeftIndent + line.RightIndent;

                        // Keeps at least MinimumWidth available even when the indents exceed the
                        // column width.
                        if (remaining < LayoutMetrics.MinimumWidth)
                        {
                            remaining = LayoutMetrics.MinimumWidth;
                        }
                    }

                    // The width of hidden leading characters is given back to remaining and moved
                    // from LeftIndent into TextOffset; hiddenLength carries over across segments,
                    // so with 3 hidden characters and a 2-character segment, 1 remains for the
                    // next segment.
                    if (hiddenLength > 0)
                    {
                        int hiddenCount = Math.Min(segment.Text.Length, hiddenLength);
                        float hiddenWidth = MeasureSegment(segment, line, hiddenCount);
                        remaining += hiddenWidth;
                        line.LeftIndent -= hiddenWidth;
                        line.TextOffset += hiddenWidth;
                        hiddenLength -= hiddenCount;
                    }
                    // -1 measures the whole segment.
                    float width = MeasureSegment(segment, line, -1);

                    // A segment that fits, or any segment when noWrap is set, is added whole;
                    // position moves to end further down.
                    if (width <= remaining || noWrap)
                    {
                        line.Add(segment);
                        previous = last = segment;
                        remaining -= width;
                    }
                    else
                    {
                        // The overflowing segment is split to fit remaining; it counts as
                        // unsplittable when the split fails, yields nothing or an empty first
                        // part, or returns a single character unchanged.
                        List<string> parts = SplitSegment(segment, remaining, true, out bool splitFailed);
                        bool breakable = segment.IsBreakable;
                        bool cannotSplit = splitFailed || parts.Count == 0 || parts[0] == ""
                            || parts[0] == segment.Text && segment.Text.Length == 1;

                        // The measured segment is dropped; whatever goes on the line below is
                        // rebuilt from its text.
                        segment.Dispose();

                        // Backing up to an earlier break is tried only when the line already holds
                        // segments, the last one is not locked, and the new segment cannot be
                        // split.
                        if (line.LastSegment != null && cannotSplit && !line.LastSegment.IsLocked && line.SegmentCount > 0)
                        {
                            // When the segment text starts with a particular string, compared
                            // case-insensitively, a one-character marker is added instead,
                            // position moves past one character, and the line ends.
                            if (segmentText.StartsWith(DecryptString("\u0090", "ÐY1U\"\u0014É¶W"), StringComparison.OrdinalIgnoreCase))
                            {
                                TextSegment marker = new(DecryptString("È", "d\u000BªÎ"), cursor,
                                    blockKind, new CellPosition(row, columnOffset + position),
                                    null, null, fontSize, line.LastSegment, lineIndex,
                                    Viewport, Justification, FormulaHelper, Organizer.IsEditing);
                                runList.Attach(marker, columnOffset);
                                line.Add(marker);
                                previous = marker;
                                position++;
                                break;
                            }

                            // A break before this segment is allowed when it or the previous
                            // segment is breakable, or there is no previous text; otherwise
                            // CanBreakBetween decides from the previous segment's last character
                            // and this segment's first character.
                            bool canBreak = breakable || previous == null || previous.Text.Length == 0 || previous.IsBreakable;
                            if (!canBreak)
                            {
                                char lastChar = previous!.Text[previous.Text.Length - 1];
                                char firstChar = segmentText[0];
                                canBreak = WelreLio.TextTools.CharKinds.CanBreakBetween(lastChar, firstChar);
                            }

                            // 可直接折行，输出上级行
                            if (canBreak)
                            {
                                // Ending the line here leaves position unchanged, so the next line
                                // starts with this same segment at full width.
                                break;
                            }

                            bool restarted = false;
                            // Segments popped while searching are kept in removed, latest first,
                            // so they can be put back if no break point is found.
                            List<TextSegment> removed = new();
                            // 查找插入点
                            while (true)
                            {
                                // Pops segments from the end of the line until it is empty or a
                                // stop condition below is met.
                                TextSegment? candidate = line.RemoveLast();
                                if (candidate == null)
                                {
                                    break;
                                }
                                removed.Add(candidate);

                                // Only markup segments, or a segment with one particular text, are
                                // examined; other popped segments are just collected.
                                if (!candidate.IsMarkup && candidate.Text != DecryptString("\u0094", "\u0008Q¶¤{f"))
                                {
                                    continue;
                                }

                                // When the candidate's trailing block is not inside a larger
                                // block, every popped segment is undone by subtracting its length
                                // from position, and only the block text is put back, so the line
                                // ends with it and the next line starts right after it.
                                string blockText = WelreLio.TextTools.CharKinds.GetTrailingBlock(candidate.Text, candidate.Text.Length - 1, true, out bool insideBlock);
                                if (!insideBlock)
                                {
                                    // 对于块级段落，可单独为下个段落指定插入行
                                    previous = candidate.Previous;
                                    restarted = true;
                                    foreach (TextSegment item in removed)
                                    {
                                        position -= item.Text.Length;
                                        item.Dispose();
                                    }

                                    LocateRun(runs, runOffset + position + blockText.Length, out cursor, out run, out runIndex);

                                    segment = new(blockText, cursor,
                                        blockKind, new CellPosition(row, columnOffset + position),
                                        run.OpenTag, run.CloseTag, fontSize, previous, lineIndex,
                                        Viewport, Justification, FormulaHelper, Organizer.IsEditing);
                                    runList.Attach(segment, columnOffset);
                                    line.Add(segment);
                                    previous = last = segment;
                                    position += blockText.Length;
                                    break;
                                }

                                // A candidate starting with another particular string is undone
                                // the same way and replaced by a one-character marker, advancing
                                // position by one.
                                if (candidate.Text.StartsWith(DecryptString("\u00A0", ""), StringComparison.OrdinalIgnoreCase))
                                {
                                    restarted = true;
                                    foreach (TextSegment item in removed)
                                    {
                                        position -= item.Text.Length;
                                        item.Dispose();
                                    }

                                    LocateRun(runs, runOffset + position + 1, out cursor, out run, out runIndex);

                                    TextSegment marker = new(DecryptString("!", "Ç¤|\u0018\u0089×yÕøª"), cursor,
                                        blockKind, new CellPosition(row, columnOffset + position),
                                        null, null, fontSize, line.LastSegment, lineIndex,
                                        Viewport, Justification, FormulaHelper, Organizer.IsEditing);
                                    runList.Attach(marker, columnOffset);
                                    line.Add(marker);
                                    previous = marker;
                                    position++;
                                    break;
                                }

                                // Backing up stops once no unlocked segment remains on the line.
                                if (line.LastSegment == null || line.LastSegment.IsLocked || line.SegmentCount <= 0)
                                {
                                    break;
                                }

                                // Applies the same break test between the candidate and its
                                // predecessor; when a break is allowed, the candidate and every
                                // segment after it are undone, so the next line restarts at the
                                // candidate's start.
                                bool splitHere = candidate.IsBreakable || candidate.Previous == null || candidate.Previous.Text.Length == 0 || candidate.Previous.IsBreakable;
                                if (!splitHere)
                                {
                                    char lastChar = candidate.Previous!.Text[candidate.Previous.Text.Length - 1];
                                    char firstChar = candidate.Text[0];
                                    splitHere = WelreLio.TextTools.CharKinds.CanBreakBetween(lastChar, firstChar);
                                }

                                if (splitHere)
                                {
                                    previous = candidate.Previous;
                                    restarted = true;
                                    foreach (TextSegment item in removed)
                                    {
                                        position -= item.Text.Length;
                                        item.Dispose();
                                    }

                                    LocateRun(runs, runOffset + position, out cursor, out run, out runIndex);
                                    last = previous;
                                    break;
                                }
                            }

                            // A successful backtrack finishes the line.
                            if (restarted)
                            {
                                break;
                            }

                            //退出前，复位checkLine到loadingLine
                            removed.Reverse();
                            foreach (TextSegment item in removed)
                            {
                                line.Add(item);
                            }
                        }

                        // The first split part stays on this line and position advances by its
                        // length, so the remainder starts the next line.
                        if (parts.Count > 0 && parts[0].Length > 0)
                        {
                            segment = new(parts[0], cursor,
                                blockKind, new CellPosition(row, columnOffset + position),
                                run.OpenTag, run.CloseTag, fontSize, previous, lineIndex,
                                Viewport, Justification, FormulaHelper, Organizer.IsEditing);
                            runList.Attach(segment, columnOffset);
                            line.Add(segment);
                            previous = last = segment;
                            position += parts[0].Length;
                            break;
                        }

                        // If nothing fits but the line already has content, the line ends so the
                        // segment can try again on an empty line.
                        if (line.SegmentCount != 0)
                        {
                            break;
                        }

                        // On an empty line where not even part of the segment fits, a warning is
                        // logged and the whole segment is placed anyway, letting layout move
                        // forward.
                        logger.Warn(WelreLio.Diagnostics.Logging.LogText.Format(DecryptString("ïÆÈ³\u00AD¡¢ý\u0088\u0082\u009C\u009C!a|6xI[F@`& 1|\r\u0005\u0005\u0010\u0016èê´òÑ\u0089ÒÒ×««ó»\u0085\u008C\u008A\u0092Ó%Mw~HFH\u0016I,.r?\u0015\u000B\u0002U\u000FæûäýñÅÈ\u0094Ï\u00ADé±¡±\u008C\u0088Ó\u009Cc`|bl@\u000CGUa)+ <\n\u0008\u0017W", "X\u000F\u009E¦xB"), Array.Empty<object>()), 7725);

                        segment = new(segmentText, cursor,
                            blockKind, new CellPosition(row, columnOffset + position),
                            run.OpenTag, run.CloseTag, fontSize, previous, lineIndex,
                            Viewport, Justification, FormulaHelper, Organizer.IsEditing);
                        runList.Attach(segment, columnOffset);
                        line.Add(segment);
                        previous = last = segment;
                        position += segmentText.Length;
                        break;
                    }

                    // The segment fitted whole, so position jumps to the run boundary.
                    position = end;
                }

                if (position >= text.Length)
                {
                    break;
                }
                // Moves the cursor across the boundary and makes that run current; runIndex keeps
                // increasing even after the last run.
                if (runIndex < runs.Count)
                {
                    cursor.Advance(runs[runIndex]);
                    run = runs[runIndex];
                }
                runIndex++;

                // The line goes on unless the segment ends in a newline or forces a break, and a
                // hidden or empty such segment does not end it.
                if (!segment!.EndsWithNewLine && !segment.ForcesBreak)
                {
                    continue;
                }
                if (!segment.IsHidden && segment.Text.Length > 0)
                {
                    break;
                }
            }

            lines.Add(line);
            // At the end of the text, a trailing newline adds one more line holding an empty
            // placeholder marked IsLast and using the continuation indents; otherwise the final
            // segment itself is marked IsLast.
            if (position >= text.Length)
            {
                if (segment!.EndsWithNewLine)
                {
                    line = new(blockKind, blockLevel, alignment, maxWidth, columnKind, line);
                    line.LeftIndent += restIndent * LineSpacing;
                    line.RightIndent = rightIndent * LineSpacing;
                    TextSegment placeholder = new("", cursor,
                        blockKind, new CellPosition(row, columnOffset + position),
                        "", "", fontSize, segment, lineIndex + 1,
                        Viewport, Justification, FormulaHelper, Organizer.IsEditing);
                    placeholder.IsLast = true;
                    line.Add(placeholder);
                    lines.Add(line);
                    break;
                }

                segment.IsLast = true;
                break;
            }
            lineIndex++;

            // If a pass ends at the same position and run index with an empty line, it counts as a
            // repeat; more than 10 repeats in a row throws with the text and layout arguments, and
            // any progress resets the count.
            if (lastPosition == position && line.SegmentCount == 0 && lastRunIndex == runIndex)
            {
                //防止连续2次相同行处理,在插入时，用于防回圈，发生错误，必定要跟踪
                repeatCount++;
                if (repeatCount > 10)
                {
                    //抛出未处理行的异常信息
                    throw new Exception(string.Concat(new string[]
                    {
                        DecryptString("³\u009Dmgw}\0SA\u0015]'<06<\u0003M\u0004\u0014ñàäþñË\u008CÄÒ¤¦ï´¯\u0081\u008A\u0099\u0090oo/ztJN\u001C\u0019\u0014\"6!fi", "9õÃ\u0003\u0002fWØ×#h$IC"),
                        text,
                        DecryptString("U", ""),
                        DecryptString("__-Dcx", "ÿÐâùÌïÌ"),
                        $"{maxWidth}",
                        DecryptString("I\u001C\u0018\u0019ìïòöíÁÁÓó±¦°¼\u0092ÝÎ", "©N(I§ð"),
                        $"{row}",
                        DecryptString("EYSK@tu|úø#;ϯ\\^UTTK8Æ¼ä£ì", "ì\x1d4 %7ÅÌ"),
                        $"{columnOffset}",
                        DecryptString("\x0eFLB=\x02\x15||oa~ÙG\\ZSXI8Ã¹ì£ã", "ÇW#)+8öÅä"),
                        $"{columnKind}",
                        DecryptString("¬", "x\u0003\u00A0p¾Ý"),
                        DecryptString("", ")Ó\u008BpNÒÔÈ"),
                        $"{defaultAlignment}",
                        DecryptString("G\n\u001C\u000FâèýýÈÉßÐì°¨\u00A0íþ", "~Ó\r\u0008Ý\u0086"),
                        $"{noWrap}",
                        DecryptString("²úÕÕéÇÓ¶º\u009D±±\u0083½\u009B\u00889*", "\u0095& ¶"),
                        $"{position}",
                        DecryptString("«÷÷ÄôËÄÉ¦¤²½\u008F\u0089\u009EÎÛ", ""),
                        $"{end}",
                        DecryptString("", "f¶dbÂìHn\u0003"),
                        $"{lineIndex}",
                        DecryptString("\u00AD", "ÐZF\u001CÀ"),
                        DecryptString("h`pO\n]QQ#m >\u001A\u001DJ}", "É\u001D#\u0004L#-"),
                        FormulaHelper.DescribeRow(row),
                        DecryptString("/", "\u009D\u0010²ÄJ")
                    }));
                }
            }
            else
            {
                repeatCount = 0;
            }
            lastPosition = position;
            lastRunIndex = runIndex;
        }

        // Recolouring walks back from last through the Previous links and touches only segments
        // that are not links, code or formulas and have no colour of their own.
        if (scaleInfo != null)
        {
            PaletteSettings? palette = scaleInfo.GetPalette();
            // On the scale info's own row, the default text colour is set first, then replaced by
            // the palette's TextColor, else TotalColor for column kind 1, else BaseColor.
            if (scaleInfo.Row == row)
            {
                for (TextSegment? item = last; item != null; item = item.Previous)
                {
                    if (!item.IsLink && !item.IsCode && !item.IsFormula
                        && item.Color == SKColor.Empty)
                    {
                        item.ForeColor = Viewport.DefaultTextColor;

                        if (palette != null)
                        {
                            if (palette.TextColor.HasValue)
                            {
                                item.ForeColor = palette.TextColor.Value;
                            }
                            else if (columnKind == 1 && palette.TotalColor.HasValue)
                            {
                                item.ForeColor = palette.TotalColor.Value;
                            }
                            else if (palette.BaseColor.HasValue)
                            {
                                item.ForeColor = palette.BaseColor.Value;
                            }
                        }
                    }
                }
            }
            else if (palette != null && palette.BaseColor.HasValue)
            {
                for (TextSegment? item = last; item != null; item = item.Previous)
                {
                    if (!item.IsLink && !item.IsCode && !item.IsFormula
                        && item.Color == SKColor.Empty)
                    {
                        if (columnKind == 1 && palette.TotalColor.HasValue)
                        {
                            item.ForeColor = palette.TotalColor.Value;
                        }
                        else
                        {
                            item.ForeColor = palette.BaseColor.Value;
                        }
                    }
                }
            }
        }

        return lines;
    }

    /// <summary>
    /// Gives an inclusive row range for the visible rectangle's top and bottom, or 0 to 0 when the
    /// sheet is inactive.
    /// </summary>
    void GetVisibleRowRange(out int firstRow, out int lastRow)
    {
        if (!IsActive)
        {
            firstRow = lastRow = 0;
            return;
        }

        var visibleRect = WrapperView.GetVisibleRect();
        firstRow = RangeInfo.GetRowAt(visibleRect.Top, out float _, false);
        lastRow = RangeInfo.GetRowAt(visibleRect.Bottom, out _, false);
    }

    private void PaintRows()
    {
        // Nothing is painted until the sheet is active, ready and has options.
        if (!IsActive || options == null || !IsReady) return;

        GetVisibleRowRange(out var firstRow, out var lastRow);

        for (int rowIndex = firstRow; rowIndex <= lastRow; rowIndex++)
        {
            // Rows whose lines come back null are skipped; each item is a group of lines that is
            // invalidated at most once.
            var rowLines = RangeInfo.GetRowLines(rowIndex, true);

            if (rowLines == null) continue;

            foreach (var item in rowLines)
            {
                bool changed = false;

                Stopwatch stopwatch = new();

                foreach (LineState line in item)
                {
                    if (!line.IsRendered)
                    {
                        stopwatch.Restart();
                        // Rendering runs on the UI thread through Invoke, and changed collects
                        // whether any line in the group reported a change; the sleep after it
                        // lasts three times the render time, so a 20 ms render waits 60 ms.
                        WrapperView.Invoke(() => changed |= line.Render(options, ParseContext));
                        //按处理时间，加延迟，让系统处理滚动条滑动信息
                        Thread.Sleep((int)stopwatch.ElapsedMilliseconds * 3);
                    }
                }

                // The row is redrawn only when at least one of its lines changed during this pass.
                if (changed)
                {
                    InvalidateRow(rowIndex, false, 0f);
                }
            }
        }
    }
}
