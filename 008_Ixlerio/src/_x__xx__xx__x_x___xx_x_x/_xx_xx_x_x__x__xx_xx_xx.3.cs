using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
  public partial class _xx_xx_x_x__x__xx_xx_xx
  {
    public string GetPlaceholderText(Guid id, int
      startLine)
    {
      var builder = new StringBuilder();
      ____xxx_xx__x_x__xxx____ start, end;
      GetBlockRange(id, false, out start, out end);
      // A block on one line yields the same field IsContentsLine compares against, so that result
      // still passes that test.
      if (start.Line == end.Line)
        return __xxx_x___x_xx__xx_x__x_;
      // Clamps the scan so it never begins before the block.
      if (startLine < start.Line)
        startLine = start.Line;
      int
        minLevel = int.MaxValue,
        minIndent = int.MaxValue;
      // Finds the smallest OutlineLevel among counted lines from startLine to end, and takes
      // minIndent from that line's text. With no such line both stay int.MaxValue, so the indent
      // loop runs zero times and the indent == minIndent branch is never taken.
      for (int
        line = startLine; line <= end.Line; line++)
      {
        LineRecord lineInfo = _xx_x_x_x__xxx____x__xx_[line];
        if (lineInfo.Kind == LineRecordKind.___x__xx__x_xxx_x_xxxxx_ &&
          lineInfo.OutlineLevel < minLevel)
        {
          minLevel = lineInfo.OutlineLevel;
          minIndent = MarkdownLineParser.GetHeadingLevel(GetLineText(line));
        }
      }
      int
        headingNumber = 1;
      // Starts at 0 rather than startLine so headingNumber matches GetHeadingNumber even when
      // earlier lines are skipped.
      for (int line = 0; line <= end.Line; line++)
      {
        if (_xx_x_x_x__xxx____x__xx_[line].Kind == LineRecordKind.___x__xx__x_xxx_x_xxxxx_)
        {
          if (line >= startLine)
            {
              // The separator goes only between entries, never before the first.
              if (builder.Length > 0)
                builder.Append(MarkdownLineParser.__x__x_x___xxxx__x___x_);
              string
                text = GetLineText(line);
              int
                indent = MarkdownLineParser.GetHeadingLevel(text);
              string
                content = MarkdownLineParser._xxxx__xxxx_xx_xxxxx___x(text, out LineType _, out string _);
              // Each non-empty part becomes its own entry, and all parts share one anchor number.
              string[] parts = content.Split(new string[]{__xx_xx_x__xxx_x_xxx___("²÷î\u009D", "\u0088aLX\u0091}")},
                    StringSplitOptions.RemoveEmptyEntries);
              for (int partIndex = 0; partIndex < parts.Length; partIndex++)
              {
                content = parts[partIndex];
                if (partIndex > 0)
                  builder.Append(MarkdownLineParser.__x__x_x___xxxx__x___x_);
                string
                  anchor;
                // One unit per level beyond the base; for example minIndent 2 and indent 4 append
                // two units.
                for (int level = minIndent; level < indent; level++)
                  builder.Append(__xx_xx_x__xxx_x_xxx___("ÝÊ", "¹7Hª"));
                // Only base-level entries are cleaned, trimmed and wrapped.
                if (indent == minIndent)
                {
                  content = MarkdownRegexHelper.CleanText(content);
                  content = __xx_xx_x__xxx_x_xxx___("\u007Fv", "") + content.Trim() + __xx_xx_x__xxx_x_xxx___("ÏÆ", "");
                }
                // Each pass rescans the updated string and replaces only the first match, ending
                // once FindMatches returns no matches.
                while (true)
                {
                  var links = ImageMarkupFinder.FindMatches(content);
                  if (links.Count == 0)
                    break;
                  content = content.Replace(links[0]._____xx__xx___xxx__x_x_, links[0]._xx_xxx_x_xxxxxxx_x___xx[1].__xxxx___xx_x_x_x_xx__xx);
                }
                // For the third counted line the anchor ends in 3, which FindHeadingLine(3) maps
                // back to that line.
                anchor = __xx_xx_x__xxx_x_xxx___("©\u00AD®²´\u008A\u008Cß", "") + headingNumber;
                builder.Append(__xx_xx_x__xxx_x_xxx___("[", "") + content + __xx_xx_x__xxx_x_xxx___("Öºº", "") + anchor +
                  __xx_xx_x__xxx_x_xxx___("Ð", "") + "\uF401");
              }
            }
            // Increments for every counted line up to end, including those before startLine.
            headingNumber++;
        }
      }
      return builder.ToString();
    }

    /// <summary>
    /// Returns the index of the n-th counted line, with 1 giving the first; -1 if there are fewer
    /// lines or headingNumber is below 1.
    /// </summary>
    internal int FindHeadingLine(int headingNumber)
    {
      int count = 1;
      for (int line = 0; line < _xx_x_x_x__xxx____x__xx_.Count; line++)
      {
        if (_xx_x_x_x__xxx____x__xx_[line].Kind == LineRecordKind.___x__xx__x_xxx_x_xxxxx_)
        {
          if (count == headingNumber)
            return line;
          count++;
        }
      }
      return -1;
    }

    /// <summary>
    /// Inverse of FindHeadingLine: the 1-based ordinal when lineIndex is a counted line, otherwise
    /// -1.
    /// </summary>
    internal int GetHeadingNumber(int lineIndex)
    {
      int count = 0;
      for (int line = 0; line <= lineIndex; line++)
      {
        if (_xx_x_x_x__xxx____x__xx_[line].Kind == LineRecordKind.___x__xx__x_xxx_x_xxxxx_)
        {
          count++;
          if (line == lineIndex)
            return count;
        }
      }
      return -1;
    }
    static bool IsContentsLine(string text)
    {
      if (text == __xxx_x___x_xx__xx_x__x_)
        return true;
      return false;
    }

    public bool IsContentsLine(int line)
    {
      return IsContentsLine(GetLineText(line));
    }

    public int GetTextLength(____xxx_xx__x_x__xxx____ from,
      ____xxx_xx__x_x__xxx____ to)
    {
      // On a single line the column difference is returned before any swap happens.
      if (from.Line == to.Line)
        return to.Column - from.Column;
      if (from > to)
      {
        ____xxx_xx__x_x__xxx____ swap = from;
        from = to;
        to = swap;
      }
      int length = 0;
      // Each line break counts as one character. For example, from (0,3) on a 10-char line to
      // (2,4) past a 5-char line gives 8, then 6, then 4, so 18.
      length += GetLineText(from.Line).Length -
        from.Column + 1;
      for (int
        line = from.Line + 1; line <
        to.Line; line++)
        length += GetLineText(line).Length + 1;
      length += to.Column;
      return length;
    }

    public ____xxx_xx__x_x__xxx____ DeleteText(____xxx_xx__x_x__xxx____ from,
      ____xxx_xx__x_x__xxx____ to, SelectionStateSnapshot context,
        out bool changed, bool force = false)
    {
      return _x_____x_x_xx_x__xx___x(from, to,
          EditSource.__x__x_______x__x____xx, context,
          out changed, force);
    }

    public ____xxx_xx__x_x__xxx____ DeleteText(____xxx_xx__x_x__xxx____ position,
      int count, SelectionStateSnapshot context, out bool changed)
    {
      // Routes to the internal overload with the same default edit source as the range overload.
      return DeleteText(position, count,
          EditSource.__x__x_______x__x____xx, context,
          out changed);
    }

    internal ____xxx_xx__x_x__xxx____ DeleteText(____xxx_xx__x_x__xxx____ position,
      int count, EditSource mode, SelectionStateSnapshot context,
        out bool changed)
    {
      // If the offset position lies before position, the pair is swapped so the range goes from
      // earlier to later.
      var other = OffsetPosition(position, count, true);
      if (other < position)
      {
        return _x_____x_x_xx_x__xx___x(other, position, mode, context,
          out changed, false);
      }
      return _x_____x_x_xx_x__xx___x(position, other, mode,
          context, out changed, false);
    }
    ____xxx_xx__x_x__xxx____ _x_____x_x_xx_x__xx___x(____xxx_xx__x_x__xxx____ from, ____xxx_xx__x_x__xxx____ to,
        EditSource mode, SelectionStateSnapshot context,
          out bool changed, bool force = false)
    {
      lock (SyncRoot)
      {
        // Unless mode is that one source or force is set, a true range check cancels the edit with
        // changed false.
        if (mode != EditSource.__xxxxx__xx__x__x_____x &&
          ___x_x__x____x___x____x_(from, to, true, false) &&
            !force)
        {
          changed = false;
          return from;
        }
        // An empty range is a no-op.
        if (from == to)
        {
          changed = false;
          return from;
        }
        // Only this mode opens and closes a group, so the record, line removal and token updates
        // undo together.
        if (mode ==
          EditSource.__x__x_______x__x____xx)
        {
          OpenGroup(context,
            __xx_xx_x__xxx_x_xxx___("ÒøÈÎÆÜ\u0092¦\u00A0²¹", "·\u008E\u009F°R"), false);
        }

        // Snapshots fence boundaries before the edit for the comparison afterwards.
        _x_x_xxxxxxxxxx___x_x_x();
        // The text is read before any line changes so the record holds what was removed.
        string
          removedText = GetText(from, to,
            false);

        changeTracker.Add(EditRecord.CreateDelete(
          from, removedText, context), mode);
        if (from.Line == to.Line)
        {
          string lineText = GetLineText(from.Line);
          lineText = lineText.Substring(0, from.Column) + lineText.Substring(
              to.Column);
          SetLineText(from.Line, lineText);
          UpdateBlockTokens(from.Line, mode,
            context);
        }
        else
        {
          string
            head = GetLineText(from.Line);
          head = head.Substring(0, from.Column);
          string
            tail = GetLineText(to.Line);
          tail = tail.Substring(to.Column);
          SetLineText(from.Line, head + tail);
          int
            removedLines = to.Line -
              from.Line;
          if (removedLines > 0)
            RemoveLines(from.Line + 1, removedLines,
              mode, context);
          UpdateBlockTokens(from.Line, mode,
            context);
        }

        __x___x__xx_xx__xxxxxx__(mode, context);
        if (mode ==
          EditSource.__x__x_______x__x____xx)
        {
          CloseGroup(context,
            __xx_xx_x__xxx_x_xxx___("", "LK\u0015)"));
        }
        // TextChanged fires at once, while the second notification may be deferred.
        TextChanged?.Invoke(this, TextRangeChangeEventArgs.CreateRange(from,
          to));
        _______x_xx_x_x_xx_x__x_(TextRangeChangeEventArgs.CreateRange(from, to));
        changed = true;
        return from;
      }
    }

    void _______x_xx_x_x_xx_x__x_(TextRangeChangeEventArgs args)
    {
      // Inside a group, the args are queued for FlushPendingChanges instead of raised.
      if (changeTracker.IsInGroup)
      {
        pendingChanges.Enqueue(args);
        return;
      }
      _____xx_xx__x___xx___x_?.Invoke(this, args);
    }
    internal void FlushPendingChanges()
    {
      // Raises the queued args in the order they were enqueued, emptying the queue.
      while (pendingChanges.Count > 0)
      {
        var args = pendingChanges.Dequeue();
        _____xx_xx__x___xx___x_?.Invoke(this, args);
      }
    }
    void _x_x_xxxxxxxxxx___x_x_x()
    {
      _xx__x__x__xx__x_xx__(_x____x_____x_x_x_xxx_x);
    }
    /// <summary>
    /// Only items of the one UpdateItemKind count. One edge kind records the line after the marker
    /// and the other records the marker line, so lines between toggles are inside.
    /// </summary>
    void _xx__x__x__xx__x_xx__(List<int> boundaries)
    {
      boundaries.Clear();
      foreach (var item in blockMarkers)
      {
        if (item.Kind == UpdateItemKind._xx_xxxxx__x___xxxx__x_x)
        {
          if (item.Edge == FenceEdge.___x__x___x_xxxxx_xx_xx_)
            boundaries.Add(item.Line + 1);
          else if (item.Edge == FenceEdge.__xx__x__x__xxx_xx_x_x_x)
            boundaries.Add(item.Line);
        }
      }
    }
    void __x___x__xx_xx__xxxxxx__(EditSource mode,
      SelectionStateSnapshot context)
    {
      var current = new List<int>();
      _xx__x__x__xx__x_xx__(current);
      bool
        insideOld = false,
        insideNew = false;
      int
        oldIndex = 0,
        newIndex = 0,
        first = -1,
        last = -1;
      // Each list toggles its state when its next boundary equals the current line, so boundaries
      // are consumed in list order.
      for (int
        line = 0; line < LineCount; line++)
      {
        if (oldIndex < _x____x_____x_x_x_xxx_x.Count && _x____x_____x_x_x_xxx_x[oldIndex] == line)
        {
          insideOld = !insideOld;
          oldIndex++;
        }
        if (newIndex < current.Count && current[newIndex] == line)
        {
          insideNew = !insideNew;
          newIndex++;
        }
        // A line whose state differs before and after the edit raises an event and widens the
        // first..last span.
        if (insideOld != insideNew)
        {
          _xx_x_xx___xx_xxx_xxxxxx?.Invoke(this, new LineEventArgs(LineChangeKind._xxxx__x_xx___x_x__x__xx,
            line, 1, false, false, mode,
            context));
          if (first == -1)
            first = line;
          last = line;
        }
      }
      // The span is retokenized by stepping each time by UpdateLineTokens' return value.
      if (first != -1)
        for (int
          line = first; line < last; line += UpdateLineTokens(line)) ;
    }

    string _____xxxx_xx_xx_____xxxx(int? value)
    {
      // A null value is written as 0 between the two fixed strings.
      if (!value.HasValue)
        value = 0;
      return
        __xx_xx_x__xxx_x_xxx___("\u0013EM%%r0\u0004ZL\u001E\u0019ùë¼ûêÔÞÛÉï¨¾´¶\u008A\u009EÑÚfhdv3WI]^$:!#0\u0006\u000E\0D¢", "")+$"{value}"+
          __xx_xx_x__xxx_x_xxx___("[¾»¡æìÂÄ\u008F", "Ü\u009C\u0085zj");
    }
    string _____xxx_xx___x___x_x_xx(int? value)
    {
      // As above, a null value becomes 0.
      if (!value.HasValue)
        value = 0;
      return
        __xx_xx_x__xxx_x_xxx___("", "Q\u008C¶[5·y\u009Fô\u0001jí¾\u001BÉz\u0001")+$"{value}"+__xx_xx_x__xxx_x_xxx___(
          "", "\u001BÈ\u0099A\u0010ð^");
    }
  }
}
