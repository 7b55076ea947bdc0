namespace DocumentRendering.Formatting
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Diagnostics;
  using WelreLio;
  using WelreLio.Diagnostics.Logging;
  using SkiaSharp;
  using WelreLio.Sys;
  using DocumentRendering.Sheets;
  using DocumentRendering;
  using SkiaSharp.Extended.Svg;
  using System.Text.RegularExpressions;

  public partial class Hyphenator
  {
    /// <summary>
    /// Each match of tagPattern is read group by group, each group's value split on ';' into items
    /// and each item on ':'. Only items with exactly two parts whose trimmed key equals a fixed key
    /// are kept; an item such as "a:b:c" has three parts and is skipped. The kept value gets a
    /// character replaced and the revision number plus a fixed suffix appended. The HashSet drops
    /// duplicates, so the same tag found twice in the body appears once.
    /// </summary>
    public string CollectTags(string text)
    {
      HashSet<string> references = new HashSet<string>();
      foreach (Match m in this.tagPattern.Matches(text))
      {
        if (m.Groups.Count >= 1)
        {
          // Group 0 is the whole match, so only the capture groups from index 1 on are read.
          for (int groupIndex = 1; groupIndex < m.Groups.Count; groupIndex++)
          {
            foreach (string refItem in m.Groups[groupIndex].Value.Split(';'))
            {
              var refParts = refItem.Split(':');
              if (refParts.Length == 2 && refParts[0].Trim() == Unscramble("9\t\u0003\0VäèýþòÜ", ";àgÛö\u0012¦\\Rùv"))
              {
                string refFootnoteId = refParts[1].Trim().Replace(Unscramble("Ê", "dÄüÄ$Ô\u0008\u000Ccåx."), Unscramble("\u008F", "ê\u009D±jT#")) + Unscramble("P", "") + SheetInfo.Revision.ToString() + Unscramble("I\u0005_\u0018\u00ADêæ", "þÕu\u001B:·¶N\u008C]\u0088±(");
                references.Add(refFootnoteId);
              }
            }
          }
        }
      }

      // With no tags an empty string is returned, so FormatEntry appends nothing to the resolved
      // content.
      if (references.Count <= 0)
      {
        return "";
      }

      return Unscramble("\u0082", "ö«\u0005WÞ\u001DQ") + string.Join(Unscramble("Ó", "¸§®\u00A0\\\u0089\u009F"), references);
    }

    /// <summary>
    /// ResolvePath supplies both the id (return value) and the content (out parameter), so the
    /// empty initial value of content is always replaced. The tags gathered from the body are added
    /// to that content, and title, content and id are then placed between fixed text pieces.
    /// </summary>
    private string FormatEntry(string title, ProjectPaths paths, string body)
    {
      string content = "";
      string id = paths.ResolvePath(Unscramble("#'+/", "=ñ8ÙC3}"), out content);
      string referencesString = this.CollectTags(body);
      content += referencesString;
      return Unscramble("", "²\u0086¤¬a\u009B5³1v") + title + Unscramble("øä¦°\u0094\u008B\u008BËñ\u000E+2%LN@^\u001C1/=ex\u0015\u0019\r\u0017çúøòûÑ\u008B\u0093Ò³\u00AD©ëú", "âØ\u0017ñjm·") + content + Unscramble("ËÍ÷\u0008)0+mQU__\u007FEE", "") + id + Unscramble("ð\u000F,3&\u000E[[OQ!u_S\\H\u0006\u0010\u001Dç´\u009C\u0092£ÄÂÐÂüÄÚ", "");
    }

    private string GetLineSuffix()
    {
      return Unscramble("b|A«éýýÙ\u0099£¿", "\u0090¸\"\u0004¢á");
    }

    public bool SaveDocument(string filePath, string title, ProjectPaths paths, Dictionary<string, string> options, Dictionary<string, string> replacements)
    {
      string body = this.FormatText(0, this.Count - 1, false, false, null, options);
      string content = this.FormatEntry(title, paths, body) + body + this.GetLineSuffix();
      foreach (string s in replacements.Keys)
      {
        content = content.Replace(s, replacements[s]);
      }

      try
      {
        System.IO.File.WriteAllText(filePath, content);
      }
      catch (System.Exception ex)
      {
        logger.Error(LogMessage.Format(Unscramble("æÆÇÙÙ§ê¥·ÿ\u0095\u008C\u0082\u009E#BEUS\u0006Y[\u001B", "¾¹\u0091\u0096\u000CHj°") + filePath + Unscramble("", "ê¡5\u0002(dïõ\u0092?") + $"{ex}"), 1445);
        return false;
      }

      logger.Info(LogMessage.Format(Unscramble("·\u008A\u0084\u009Ce(GBPh\u000BFV`", "\u001B\u000CâÚRV\u0014\u0018Ökó£") + filePath), 1448);
      return true;
    }

    /// <summary>
    /// Returns the raw line with its markup, or null when the index is outside 0..Count-1.
    /// </summary>
    public string GetLineText(int index)
    {
      if (index >= this.Count ||
                    index < 0)
      {
        return null;
      }

      return this.lines[index];
    }

    /// <summary>
    /// Only block-end lines come back with markup stripped; other lines are returned as stored.
    /// </summary>
    public string GetLineContent(int index)
    {
      if (index >= this.Count ||
                    index < 0)
      {
        return null;
      }

      if (this.IsBlockEnd(index))
      {
        return this.StripMarkup(this.lines[index]);
      }

      return this.lines[index];
    }

    /// <summary>
    /// Returns -1 for an index out of range, so callers can tell it apart from an empty line of
    /// length 0.
    /// </summary>
    public int GetLineLength(int index)
    {
      if (index >= this.Count ||
                    index < 0)
      {
        return -1;
      }

      return this.lines[index].Length;
    }

    public int FindEndMarker(int index)
    {
      if (index >= this.Count || index < 0)
      {
        return -1;
      }

      int markerIndex = -1;
      if (this.IsBlockEnd(index))
      {
        markerIndex = this.lines[index].IndexOf('\uF406');
      }

      if (markerIndex > -1)
      {
        return markerIndex;
      }
      else
      {
        return this.lines[index].Length;
      }
    }

    private bool IsBlockEnd(int index)
    {
      return (index == this.Count - 1) ||
                    this.lines[index + 1].StartsWith("\uF405");
    }

    public TextPosition StartOf(int line)
    {
      return new TextPosition(line, 0);
    }

    /// <summary>
    /// The column comes from FindEndMarker, so an out-of-range line yields column -1.
    /// </summary>
    public TextPosition EndOf(int line)
    {
      return new TextPosition(line, this.FindEndMarker(line));
    }

    private void ReplaceLine(int index, string text)
    {
      Guid nodeId = this.GetNodeId(index);
      if (!this.lines[index].StartsWith("\uF405"))
      {
        string oldText = this.StripMarkup(this.lines[index]);
        this.nodeRecords[nodeId].WordCount -= WelreLio.TextTools.CharKinds.CountWords(oldText);
        this.nodeRecords[nodeId].CharCount -= oldText.Length + 1;
      }

      this.lines[index] = text;
      if (!this.lines[index].StartsWith("\uF405"))
      {
        string newText = this.StripMarkup(this.lines[index]);
        this.nodeRecords[nodeId].WordCount += WelreLio.TextTools.CharKinds.CountWords(newText);
        this.nodeRecords[nodeId].CharCount += newText.Length + 1;
      }

      this.RebuildLineInfo(index);
    }

    /// <summary>
    /// All removed lines are charged to the node of the start line. Counts are taken before
    /// RemoveRange because the text is needed. lineInfos shrinks in step with lines so the indexes
    /// stay aligned. The rebuild starts at start, which now holds the first line after the removed
    /// range. The node is then marked dirty and Changed is raised with the removed range.
    /// </summary>
    private void RemoveLines(int start, int count, DiffSettings settings, CellReference reference)
    {
      Guid nodeId = this.GetNodeId(start);
      for (int lineIndex = start; lineIndex < start + count; lineIndex++)
      {
        if (!this.lines[lineIndex].StartsWith("\uF405"))
        {
          string removedText = this.StripMarkup(this.lines[lineIndex]);
          this.nodeRecords[nodeId].WordCount -= WelreLio.TextTools.CharKinds.CountWords(removedText);
          this.nodeRecords[nodeId].CharCount -= removedText.Length + 1;
        }
      }

      this.lines.RemoveRange(start, count);
      this.lineInfos.RemoveRange(start, count);
      this.RebuildLineInfo(start);
      this.nodeRecords[nodeId].IsDirty = true;
      if (this.Changed != null)
      {
        this.Changed(this, new DiffSegmentEventArgs(DiffModel.Removed, start, count, true, true, settings, reference));
      }
    }

    /// <summary>
    /// The node is taken from the line before the insertion point. A Pending placeholder keeps
    /// lineInfos aligned until RebuildLineInfo fills it in, and counts are added after the rebuild.
    /// No Changed event is raised here.
    /// </summary>
    private void InsertLine(int index, string text)
    {
      Guid nodeId = this.GetNodeId(index - 1);
      this.lines.Insert(index, text);
      this.lineInfos.Insert(index, new LineInfo(LineKind.Pending, 0, 0));
      this.RebuildLineInfo(index);
      if (!text.StartsWith("\uF405"))
      {
        string insertedText = this.StripMarkup(this.lines[index]);
        this.nodeRecords[nodeId].WordCount += WelreLio.TextTools.CharKinds.CountWords(insertedText);
        this.nodeRecords[nodeId].CharCount += insertedText.Length + 1;
      }
    }

    /// <summary>
    /// Walks from startLine to the end of its node and returns how many records it set. The level
    /// carries over from the previous line when that line is in the same node, otherwise it starts
    /// at the node's base level.
    /// </summary>
    private int RebuildLineInfo(int startLine)
    {
      int updated = 0;
      Guid nodeId = this.GetNodeId(startLine);
      TextPosition nodeStart;
      TextPosition nodeEnd;
      this.GetNodeRange(nodeId, false, out nodeStart, out nodeEnd);
      int baseLevel = this.nodeRecords[nodeId].BaseLevel;
      bool isStructured = this.nodeRecords[nodeId].IsStructured;
      int level = baseLevel;
      if (startLine - 1 >= nodeStart.Line)
      {
        level = this.lineInfos[startLine - 1].Level;
      }

      for (int lineIndex = startLine; lineIndex <= nodeEnd.Line; lineIndex++)
      {
        // In an unstructured node every line gets the current level as both level and indent, with
        // no parsing.
        if (!isStructured)
        {
          this.lineInfos[lineIndex].Kind = LineKind.Unstructured;
          this.lineInfos[lineIndex].Level = level;
          this.lineInfos[lineIndex].Indent = level;
          updated++;
        }
        else
        {
          string text = this.GetLineText(lineIndex);
          LineBreakKind kind;
          int explicitIndent, depth;
          bool isQuote;
          TextAlignment alignment;
          int extra, quoteDepth;
          kind = AddressHelper.ParseLine(text, this.GetContext(lineIndex), out alignment, out explicitIndent, out extra, out quoteDepth, this.GetDefaultOptions);
          depth = AddressHelper.GetIndentDepth(text);
          // Later rules override earlier ones: bullets give depth + 1, the paired-delimiter test
          // gives -1, quotes give 1 or 2, nested lines recompute from depth and leading spaces,
          // and an explicit indent wins over all of them.
          int indent = 0;
          if (kind == LineBreakKind.BulletDone ||
                        kind == LineBreakKind.BulletOrdered ||
                        kind == LineBreakKind.BulletTodo ||
                        kind == LineBreakKind.BulletUnordered)
          {
            indent = depth + 1;
          }

          if (text.StartsWith(Unscramble("èã", "")) && text.IndexOf(Unscramble("¦¹", ""), 2) == text.Length - 2)
          {
            indent = -1;
          }

          isQuote = AddressHelper.IsQuoteLine(text, out quoteDepth);
          if (RenderSettings.EnableWatermark)
          {
            isQuote = false;
          }

          if (isQuote)
          {
            indent = 1;
            bool isFirstQuote = false;
            if (lineIndex == 0)
            {
              isFirstQuote = true;
            }
            else
            {
              isFirstQuote = !AddressHelper.IsQuoteLine(this.GetLineText(lineIndex - 1), out quoteDepth);
            }

            if (!isFirstQuote)
            {
              indent = 2;
            }
          }

          if (this.IsNestedLine(lineIndex))
          {
            indent = 1 + depth;
            int leadingSpaces = 0;
            for (int charIndex = 0; charIndex < text.Length; charIndex++)
            {
              if (text[charIndex] != ' ')
              {
                break;
              }

              leadingSpaces++;
            }

            // Example: depth 1 with 8 leading spaces and Margin 4 gives 1 + 1 + 8 / 4 = 4.
            indent += leadingSpaces / RenderSettings.Margin;
          }

          if (explicitIndent > 0)
          {
            indent = explicitIndent;
          }

          if (kind >= LineBreakKind.Heading1 &&
                        kind <= LineBreakKind.Heading6 &&
                        (explicitIndent == 0) &&
                                      !this.IsNestedLine(lineIndex))
          {
            // A heading after startLine ends the pass, so that heading and the lines after it keep
            // their records.
            if (lineIndex > startLine)
            {
              break;
            }

            // Heading1..Heading6 map to 1..6; with base level 2, a Heading3 line gets level and
            // indent 5, and lines after it inherit level 5.
            int headingLevel = kind - LineBreakKind.Heading1 + 1;
            level = baseLevel + headingLevel;
            this.lineInfos[lineIndex].Kind = LineKind.Heading;
            this.lineInfos[lineIndex].Level = level;
            this.lineInfos[lineIndex].Indent = level;
          }
          else
          {
            if (text.StartsWith("\uF405"))
            {
              this.lineInfos[lineIndex].Kind = LineKind.Continuation;
            }
            else
            {
              // A line counts as blank if it is whitespace only, markup only, or becomes empty
              // after CharClassifier.Normalize.
              bool isBlank = text.Trim().Length == 0 || AddressHelper.IsMarkupOnly(text) || CharClassifier.Normalize(text).Length == 0;
              this.lineInfos[lineIndex].Kind = isBlank ? LineKind.Blank : LineKind.Text;
            }

            this.lineInfos[lineIndex].Level = level;
            this.lineInfos[lineIndex].Indent = level + indent + _x_xxxx__x_x___x_xx_xx_x;
          }

          if (text.Contains('\uF403') && lineIndex == nodeEnd.Line && lineIndex > 0)
          {
            this.lineInfos[lineIndex].Indent = this.lineInfos[lineIndex - 1].Indent;
          }
          if (lineIndex > 0 && this.GetLineText(lineIndex - 1).Contains('\uF403'))
          {
            this.lineInfos[lineIndex - 1].Indent = this.lineInfos[lineIndex].Indent;
          }

          updated++;
        }
      }

      return updated;
    }

    public TextPosition FindText(string text, int line)
    {
      return this.FindTextInRange(text, this.StartOf(line), this.EndOf(line));
    }

    /// <summary>
    /// Only the start line is searched from start.Column, and the end line is cut at end.Column, so
    /// a match must end before that column. The first match in line order is returned, or
    /// TextPosition.None if there is none.
    /// </summary>
    public TextPosition FindTextInRange(string text, TextPosition start, TextPosition end)
    {
      for (int lineIndex = start.Line; lineIndex <= end.Line; lineIndex++)
      {
        string lineText = this.GetLineText(lineIndex);
        int startColumn = 0;
        if (lineIndex == start.Line)
        {
          startColumn = start.Column;
        }

        if (lineIndex == end.Line && end.Column < lineText.Length)
        {
          lineText = lineText.Remove(end.Column);
        }

        int foundIndex = lineText.IndexOf(text, startColumn);
        if (foundIndex != -1)
        {
          return new TextPosition(lineIndex, foundIndex);
        }
      }

      return TextPosition.None;
    }

    /// <summary>
    /// An index out of range is logged with the counts and a stack trace, and -1 is returned. For a
    /// blank or continuation line the result is the indent of the next non-blank line, which may
    /// itself be a continuation. If only blank lines follow, the line's own indent is used.
    /// </summary>
    public int GetSubtreeEnd(int index)
    {
      if (index < 0 || index >= this.lineInfos.Count)
      {
        logger.Error(LogMessage.Format(Unscramble("ùýûûøú\u0003\u0011\u0011\u0003ôñóÊu|~tp\\`c$hgd", "htÜa2,!¦nà-") + index + Unscramble("Ô%e`:N][\u0016R\"k06\u0015\t\n\u0006R£åäìóÏÃÑò¬¯¿¤ð¦\u0083\u0086\u0094v30", "±\u0004-\u001B\u0006t") + this.lineInfos.Count + Unscramble("ÛÜHb||cH[[Hyj", "QÇØ\u0004oæ") + this.Count + Unscramble("\u0018\u001D\r,<6\u0012\u000E\0\u0012\\âäõ¸íÃÙÁÉ¬\u00A0¾°þÈÝÝÚQ}qtuq^RY$rE", "èS\u0017â\u0006") + new System.Diagnostics.StackTrace()), 1716);
        return -1;
      }

      if (this.lineInfos[index].Kind == LineKind.Blank ||
                      this.lineInfos[index].Kind == LineKind.Continuation)
      {
        for (int next = index + 1; next < this.lineInfos.Count; next++)
        {
          if (this.lineInfos[next].Kind != LineKind.Blank)
          {
            return this.lineInfos[next].Indent;
          }
        }
      }

      return this.lineInfos[index].Indent;
    }

    /// <summary>
    /// Blank, continuation and unstructured lines always give false. Otherwise the next non-blank,
    /// non-hidden line decides: with indent 2 here, a next visible indent of 3 gives true and 2
    /// gives false. If no such line follows, the result is false.
    /// </summary>
    public bool HasLaterSibling(int index)
    {
      if (this.lineInfos[index].Kind == LineKind.Blank ||
                      this.lineInfos[index].Kind == LineKind.Continuation ||
                      this.lineInfos[index].Kind == LineKind.Unstructured)
      {
        return false;
      }

      int indent = this.lineInfos[index].Indent;
      for (int next = index + 1; next < this.Count; next++)
      {
        if (this.lineInfos[next].Kind != LineKind.Blank &&
                            !this.IsHiddenLine(next))
        {
          return this.lineInfos[next].Indent > indent;
        }
      }

      return false;
    }
  }
}
