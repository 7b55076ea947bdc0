/*
 * Snaps a (line, column) position in a line-based text document to a valid stopping point and
 * serves nearby document tasks. The main method clamps the position, moves it out of indentation,
 * line prefixes, paired structures and recognised text spans, then steps away from positions a
 * boundary test rejects. It calls itself until the position stops changing, and two per-direction
 * visited sets turn any repeat into an exception. Other members read settings values, keep a
 * locked map of line positions per document and raise line notifications for them, and cut a
 * segment between regex matches around a column.
 */
namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text.RegularExpressions;
  using WelreLio;
  using WelreLio.__x_____xx_xx___x___x___x___.___x_x_xx__xxx____xxxx____;
  using WelreLio.__xxxx_xxx_x_x_x___x_x.__x___xx_xx_xx_xxx_x;
  using WelreLio._____x_x__xx___x_xxxx;
  using static WelreLio.__x_____xx_xx___x___x___x___.___x_x_xx__xxx____xxxx____.____x___xx___x___x_x_x_x____;

  public partial class _xx__xx__x_xx__x___x_xx_
  {
    /// <summary>
    /// Returns the adjusted position for the given direction; callers pass fresh, empty
    /// visitedBackward and visitedForward sets, which persist across all recursive calls of one
    /// adjustment.
    /// </summary>
    private _xx___x_xx_x_x__xxxxxxx ___xx_xx_x_x_xxxxx__xxx_(
        _xx___x_xx_x_x__xxxxxxx position,
        _____x__xx__x_xx_____xx_ direction,
        bool applyMarkdownRules,
        bool textOption,
        bool skipBoundaryCheck,
        bool boundaryOption,
        HashSet<_xx___x_xx_x_x__xxxxxxx> visitedBackward,
        HashSet<_xx___x_xx_x_x__xxxxxxx> visitedForward)
    {
      _xx___x_xx_x_x__xxxxxxx original = _xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(position, 0);
      bool alreadyVisited = false;
      // Each direction has its own visited set, so the same position may be reached once moving
      // one way and once moving the other before the walk counts as a loop.
      if (direction == _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____)
      {
        if (visitedBackward.Contains(position))
        {
          alreadyVisited = true;
        }
        else
        {
          visitedBackward.Add(position);
        }
      }
      else if (visitedForward.Contains(position))
      {
        alreadyVisited = true;
      }
      else
      {
        visitedForward.Add(position);
      }

      if (alreadyVisited)
      {
        throw new Exception(__x_x_xxx_xxxx_xx__x__x_("ÆöòÌÈÒÎ¤\u009Cª®©´\u0084\u0081\u0090ua`xTJ_WK.&\"u4\u0002\u0019Q\u001C\u001Aòè÷ïÇÍ\u0090ÞÐ£¥½³\u0095\u008DÏ\u0084\u0098fyaiHGA\u0016", "âØÓ\u0001ÐÁøh\u0001") + string.Format("{0}", position) + __x_x_xxx_xxxx_xx__x__x_("\u0082", "") + string.Format("{0}", direction) + __x_x_xxx_xxxx_xx__x__x_("Ø", "\u0090³ãÐÝÂ\u0011ÕÂ!ù") + string.Format("{0}", applyMarkdownRules));
      }

      // None is returned unchanged, after it has already been recorded as visited.
      if (position == _xx___x_xx_x_x__xxxxxxx.None)
      {
        return position;
      }

      if (position.__x_x_xxx_x_xxxxx__x_xx < 0)
      {
        throw new Exception(__x_x_xxx_xxxx_xx__x__x_("\u0089©¸´°\u008A\u008EÑ\u0094iik5rVGS]Mf", "[\u00A0\u0095/E©\u000CüO") + string.Format("{0}", position.__x_x_xxx_x_xxxxx__x_xx));
      }

      if (position.__x_x_xxx_x_xxxxx__x_xx >= _xxx__x_x__xxx__x_xx_x)
      {
        position = new _xx___x_xx_x_x__xxxxxxx(_xxx__x_x__xxx__x_xx_x - 1, _x__x_xx____x_x_xxx____x[_xxx__x_x__xxx__x_xx_x - 1].Length);
      }

      // Rebuilds the position by moving from the start of its line by the column, so the column is
      // resolved through the same movement helper used elsewhere.
      _xx___x_xx_x_x__xxxxxxx result = _xx____x_x____x_xx_xxx_x(new _xx___x_xx_x_x__xxxxxxx(position.__x_x_xxx_x_xxxxx__x_xx, 0), position.__x__x___xxx_x_____xxx_, true);
      string line = __x__x_____x_x_xx___xxx(result.__x_x_xxx_x_xxxxx__x_xx);
      bool isCodeLine = __xx_x__x___x_x___xx_x(position.__x_x_xxx_x_xxxxx__x_xx) || ____xxx_xx_____x_x_x_x__._x_xx_xxxxx_x__xxxxxxx(line);
      // Unless the static flag is set, a column inside the leading indentation moves to the indent
      // column; for example, indent 4 and column 2 gives column 4.
      if (!_x_x_____xx__xx_x____x_x._x_____x_xxxx_xxx____x_)
      {
        int indent = ____xxx_xx_____x_x_x_x__.__xxxx__x_x_xxx_x_x__xxx(line);
        if (indent > result.__x__x___xxx_x_____xxx_)
        {
          // Moving in the visitedBackward direction from a line after the first steps back one
          // unit from the line start before the indent column is applied.
          if (direction == _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____ && result.__x_x_xxx_x_xxxxx__x_xx > 0)
          {
            result = _xx____x_x____x_xx_xxx_x(new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx, 0), -1, true);
          }

          result = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx, indent);
        }
      }

      // Markdown handling runs only when the caller asks for it and the instance flag is also set;
      // the masked line treats the special character as '~' before masking.
      if (applyMarkdownRules && _xxxxx__xxx_x____xx_xx_x)
      {
        int prefixLength = ____xxx_xx_____x_x_x_x__.____xx_xx___xxxx_xx___x_(line);
        string maskedLine = ____xxx_xx_____x_x_x_x__._xx_____xx_xx_xxx_x__(line.Replace(____xxx_xx_____x_x_x_x__.___x__xxx_xxx_xx_xx__x_, '~'));
        // A column inside a line prefix (such as prefix length 3 and column 1) moves out of the
        // prefix.
        if (prefixLength > 0 && result.__x__x___xxx_x_____xxx_ < prefixLength)
        {
          // Moving in the visitedBackward direction, the position jumps to the end of the previous
          // line instead, as long as the previous line fails the check, and the whole adjustment
          // restarts there.
          if (direction == _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____ && result.__x_x_xxx_x_xxxxx__x_xx > 0 && !___x_x__xxx_xx__x_xx____(result.__x_x_xxx_x_xxxxx__x_xx - 1, true))
          {
            result = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx - 1, __x__x_____x_x_xx___xxx(result.__x_x_xxx_x_xxxxx__x_xx - 1).Length);
            return ___xx_xx_x_x_xxxxx__xxx_(result, _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____, applyMarkdownRules, textOption, skipBoundaryCheck, boundaryOption, visitedBackward, visitedForward);
          }

          result = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx, prefixLength);
        }
        else if (____xxx_xx_____x_x_x_x__.___xxx__x_x_xx___xxxx_(line) || ____xxx_xx_____x_x_x_x__._x_____xxxx___xxx_xxxxxx(line) || ____xxx_xx_____x_x_x_x__._x_x__x_xxx__x__xx__x_x_(line))
        {
          // For lines matched by any of the three classifiers, any column past 0 moves to the
          // start of this line or to the start of the next line, depending on direction.
          if (result.__x__x___xxx_x_____xxx_ > 0)
          {
            if (direction == _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____)
            {
              result = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx, 0);
            }
            else
            {
              result = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx + 1, 0);
            }
          }
        }
        else if (WelreLio.___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.Contains(maskedLine, ____xxx_xx_____x_x_x_x__.___x__xxx_xxx_xx_xx__x_))
        {
          // A column that sits on the special character, past column 0, moves one unit off it:
          // backward for the visitedBackward direction or the default direction, forward
          // otherwise.
          if (result.__x__x___xxx_x_____xxx_ > 0 && result.__x__x___xxx_x_____xxx_ < maskedLine.Length && maskedLine[result.__x__x___xxx_x_____xxx_] == ____xxx_xx_____x_x_x_x__.___x__xxx_xxx_xx_xx__x_)
          {
            if (direction == _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____ || direction == default(_____x__xx__x_xx_____xx_))
            {
              result = _xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(result, -1);
            }
            else
            {
              result = _xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(result, 1);
            }
          }
        }
        else
        {
          // Walks the line's structures in order, so openIndex always holds the most recent
          // opening seen before its closing partner.
          List<__x___x_x_xxxxxxxxx__> structures = _xx__x__x_xx_x______xxx_(result.__x_x_xxx_x_xxxxx__x_xx, line);
          int openIndex = int.MaxValue;
          int closeIndex = int.MaxValue;
          foreach (__x___x_x_xxxxxxxxx__ structure in structures)
          {
            switch (structure.__x__xxxx__x__x__xxxx__)
            {
              case _xx_xxxxx_x__xxx_xxxxxx.___xx__xx_____xxx_x_x__:
                if (structure.__xx_____xx_x_xxx__x)
                {
                  openIndex = structure.__xxx_xxxxxxxxxx__x____;
                }
                else
                {
                  closeIndex = structure.__xxx_xxxxxxxxxx__x____;
                  // Only a column strictly between an open and close pair moves: for an open at 5
                  // and a close at 12, column 8 goes to 5 when moving backward or in the default
                  // direction, and to 12 otherwise.
                  if (openIndex < result.__x__x___xxx_x_____xxx_ && closeIndex > result.__x__x___xxx_x_____xxx_)
                  {
                    result = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx, direction == _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____ || direction == default(_____x__xx__x_xx_____xx_) ? openIndex : closeIndex);
                    // A closing index at or past the line end cannot hold the position: it moves
                    // to the next line and restarts forward, and on the last line it falls back to
                    // the open index.
                    if (result.__x__x___xxx_x_____xxx_ >= line.Length)
                    {
                      if (result.__x_x_xxx_x_xxxxx__x_xx < _xxx__x_x__xxx__x_xx_x - 1)
                      {
                        result = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx + 1, 0);
                        return ___xx_xx_x_x_xxxxx__xxx_(result, _____x__xx__x_xx_____xx_.__x__xxx_xx_xx__x___xx_, applyMarkdownRules, textOption, skipBoundaryCheck, boundaryOption, visitedBackward, visitedForward);
                      }
                      else
                      {
                        result = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx, openIndex);
                      }
                    }
                  }
                }

                break;
              // Only an opening structure that starts exactly at the column triggers this case; it
              // moves one unit off it, as for the special character above.
              case _xx_xxxxx_x__xxx_xxxxxx.___x_____xx_x_xxx__x__x when structure.__xx_____xx_x_xxx__x && structure.__xxx_xxxxxxxxxx__x____ == result.__x__x___xxx_x_____xxx_:
                if (direction == _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____ || direction == default(_____x__xx__x_xx_____xx_))
                {
                  result = _xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(result, -1);
                }
                else
                {
                  result = _xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(result, 1);
                }

                break;
            }
          }
        }
      }
      else if (result.__x__x___xxx_x_____xxx_ == 0 && !_____xx_x_xx____xxxx_xx_(result, true, false))
      {
        // Without markdown handling, column 0 is returned at once when the check on it fails, and
        // the span and boundary steps are skipped.
        return result;
      }

      // Both span callbacks write the snapped column back into result, so each later span is
      // judged against the column already moved by earlier ones.
      int foundColumn = -1;
      TargetCharacterTypeFound onTargetFound = (int start, int length) =>
      {
        __xxxxxxx__x_xx___x__x(start, length, result.__x__x___xxx_x_____xxx_, direction, out foundColumn, false);
        if (foundColumn != -1)
        {
          result = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx, foundColumn);
        }
      };

      WelreLio.__xxxx_xxx_x_x_x___x_x.__x___xx_xx_xx_xxx_x.__xxx_xx__x___x_____x_xx.__xx____xxx_x__x_xx__x_x(line, onTargetFound);
      // Text spans are scanned only for non-code lines, and only when the markdown flag is set.
      if (!isCodeLine && _xxxxx__xxx_x____xx_xx_x)
      {
        ____xxx_xx_____x_x_x_x__.__xxxxxx_xx_x_xx_xx__(line, textOption, new ____xxx_xx_____x_x_x_x__.TextFound((int start, int length, string text) =>
        {
          // A span's end counts as inside only when the text matches the pattern and the
          // position's line and position checks allow it.
          bool includeEnd = _x__xxx___x___xx____x_x_(position.__x_x_xxx_x_xxxxx__x_xx) && !_xx__xx___x__xxx_x___x__(position, position) && ____xxx_xx_____x_x_x_x__.___x______x__x_x___xxx__.IsMatch(text);
          __xxxxxxx__x_xx___x__x(start, length, result.__x__x___xxx_x_____xxx_, direction, out foundColumn, includeEnd);
          if (foundColumn != -1)
          {
            result = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx, foundColumn);
          }
        }));
      }

      // While the boundary test rejects the position, it walks one unit at a time, forward for the
      // one forward value and backward for all other directions.
      if (!skipBoundaryCheck)
      {
        _xx___x_xx_x_x__xxxxxxx saved = result;
        int step = direction == _____x__xx__x_xx_____xx_.__x__xxx_xx_xx__x___xx_ ? 1 : -1;
        int attempts = 0;
        bool wholeDocument;
        _xx___x_xx_x_x__xxxxxxx lowerBound, upperBound;
        // The default direction first searches only within the current line (line start up to line
        // length); the other directions search the whole document from the start.
        if (direction == default(_____x__xx__x_xx_____xx_))
        {
          wholeDocument = false;
          lowerBound = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx, 0);
          upperBound = new _xx___x_xx_x_x__xxxxxxx(result.__x_x_xxx_x_xxxxx__x_xx, line.Length);
        }
        else
        {
          wholeDocument = true;
          lowerBound = _x_x_xxx__x_xxx_x__x_xx_;
          upperBound = _x_x__xx_xx_x_xxxx___xx;
        }

        while (___xx__xx___x_x_x___x_x_(result, false, boundaryOption))
        {
          // After two reversals within the line, the search widens to the whole document and the
          // attempt count resets; after two more, it reports error 4095 and returns the document
          // start bound.
          if (attempts > 1)
          {
            if (!wholeDocument)
            {
              wholeDocument = true;
              attempts = 0;
              lowerBound = _x_x_xxx__x_xxx_x__x_xx_;
              upperBound = _x_x__xx_xx_x_xxxx___xx;
            }
            else
            {
              _x_xx______xxx__xx_xxx_._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(__x_x_xxx_xxxx_xx__x__x_("ÿ¢¤¿·«Æ\u008B\u009D\u0095g*p8iGA]_b9<6=\0L\u0015\u0015ó¨ìãï×ÄÀ\u0099íç«£¹\u0091\u009E\u0099\u0091n`.|o\u0003EDL\u001F)+t9\r\u001C\u001E\u0013\r", "")), 4095);
              return _x_x_xxx__x_xxx_x__x_xx_;
            }
          }

          result = _xx____x_x____x_xx_xxx_x(result, step, true);
          // Reaching or passing a bound while still rejected reverses the step and restarts from
          // the saved position; a position the test accepts there ends the search.
          if (result <= lowerBound || result >= upperBound)
          {
            if (!___xx__xx___x_x_x___x_x_(result, false, boundaryOption))
            {
              break;
            }

            step *= -1;
            result = saved;
            attempts++;
          }
        }
      }

      // Any change starts another pass from the new position, so the method stops only at a
      // position that every rule leaves unchanged.
      if (result != original)
      {
        return ___xx_xx_x_x_xxxxx__xxx_(result, direction, applyMarkdownRules, textOption, skipBoundaryCheck, boundaryOption, visitedBackward, visitedForward);
      }

      return result;
    }

    /// <summary>
    /// Searches the first settings value, and the second only if the first search fails; the result
    /// is true whenever either search produced a non-null value.
    /// </summary>
    public bool _xxxxxx_x__xx__x__xxxxxx(__xxx_xxxxx_xxxx__xx_x_ settings, out string value)
    {
      value = null;
      _x___x___x___x__x___x__x match;
      if (!______x_x_x______x(settings._xxx__x_xx__xx______x_x, out match, out value, _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x, true))
      {
        ______x_x_x______x(settings._x_x_x________xxxx_xx_x_, out match, out value, _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x, true);
      }

      if (value != null)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Returns a list of structures based on the requested line number and query.
    /// </summary>
    /// <param name="lineNumber">The requested line number.</param>
    /// <param name="query">The text of the line.</param>
    /// <returns>A list of structures based on the requested line number and query.</returns>
    internal List<__x___x_x_xxxxxxxxx__> _xx__x__x_xx_x______xxx_(int lineNumber, string query)
    {
      bool isCodeLine = __xx_x__x___x_x___xx_x(lineNumber);
      int start = 0;
      int end = 0;
      // Code lines skip classification, so start and end stay 0 and the kind is Code.
      ParagraphBlockType kind = isCodeLine ? ParagraphBlockType.Code : ____xxx_xx_____x_x_x_x__._xxx__x_x__x__xxxx__x__(query, _x__xxx___x___xx____x_x_(lineNumber), out __xxxx____x_xxx____x info, out start, out end, out int extra, _x__x__x_x_x_xxx_x_x_xx);
      return ____xxx_xx_____x_x_x_x__._x_x__xxx___xx_xx__x___x(query, kind, start, end, _xxx__xx___xxx___xx__x, !(___x_xx__xxxxxxx__xx_xx_ == ___xx_x___xx_xx___xx___._xxxxx_____x_x___xx__x_x), false, -1);
    }

    /// <summary>
    /// Snaps a column that lies inside the span [start, start+length) to one of its edges;
    /// foundColumn stays -1 when the column is outside the span.
    /// </summary>
    private void __xxxxxxx__x_xx___x__x(int start, int length, int column, _____x__xx__x_xx_____xx_ direction, out int foundColumn, bool includeEnd = false)
    {
      foundColumn = -1;
      int end = start + length;
      // The column must lie strictly inside the span, so a column on either edge is left alone
      // unless includeEnd accepts the end edge.
      if ((start < column && end > column) || (includeEnd && end == column))
      {
        // In the default direction the nearer edge wins, and a tie goes to the end: for start 4
        // and length 6 (end 10), column 6 picks 4, while column 7 picks 10.
        bool closerToStart = column - start < end - column;
        if (direction == _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____ || (direction == default(_____x__xx__x_xx_____xx_) && (includeEnd || closerToStart)))
        {
          foundColumn = start;
        }
        else
        {
          foundColumn = end;
        }
      }
    }

    public void __x_xxx_xxxxxxxx_x____xx(__xxx_xxxxx_xxxx__xx_x_ settings, string text, bool option = false)
    {
      // Runs this call on the instance before the settings and text are forwarded.
      _xx_xxx_x_x_xx_x__x_____(this, null);
      ___xxx_xxxxxx_x___x__._x__xxxx_xxxxxxx__xx___x(settings, text, option);
    }

    public void ____x_____xxxx__x__xx_x_(__xxx_xxxxx_xxxx__xx_x_ settings, string text)
    {
      ___xxx_xxxxxx_x___x__._x____xx__x__xx_x__xxxx(settings, text);
    }

    /// <summary>
    /// Raises the line event for one line; with no subscribers, the null-conditional call does
    /// nothing.
    /// </summary>
    internal void _xx_x__x____x__xxx__xx_(int lineNumber) => _x_x___x_x__xxxxx___x___?.Invoke(this, new _x_x____xx_xxx_xx_x__xxx(_xx_xx_xxx__xxx_x__xx__.__xx__x____xx_x____x_x_x, lineNumber, 1, false, true, __x_xxxx_____xx_xx__xxxx._xx__xx_xxx_xx___xxx_xx, null));

    /// <summary>
    /// Raises a line notification for each position recorded for the document, then drops the
    /// document's entry; the map itself serves as the lock object, shared with the registering
    /// method.
    /// </summary>
    internal void __x_xxxx__xx_x___xxxxxx(_xxxx____xx_x___xxxxxxx document)
    {
      lock (__xxx_xxx_xx__xxx_x__x)
      {
        foreach (_xx___x_xx_x_x__xxxxxxx linePosition in __xxx_xxx_xx__xxx_x__x[document])
        {
          _xx_x__x____x__xxx__xx_(linePosition.__x_x_xxx_x_xxxxx__x_xx);
        }

        __xxx_xxx_xx__xxx_x__x.Remove(document);
      }
    }

    internal void __xx_xxxx_xxxx__xxx_xx__(_xxxx____xx_x___xxxxxxx document, _xx___x_xx_x_x__xxxxxxx linePosition)
    {
      lock (__xxx_xxx_xx__xxx_x__x)
      {
        // The set is created on first use, and a repeated line position is stored only once.
        if (!__xxx_xxx_xx__xxx_x__x.ContainsKey(document))
        {
          __xxx_xxx_xx__xxx_x__x[document] = new HashSet<_xx___x_xx_x_x__xxxxxxx>();
        }

        __xxx_xxx_xx__xxx_x__x[document].Add(linePosition);
      }
    }

    /// <summary>
    /// Returns the transformed text between the regex match groups on either side of the column;
    /// startIndex and padding are returned so the caller can locate the inserted placeholder.
    /// </summary>
    public string _x_x_xx___xxx_xxx_xx__xx(_xx___x_xx_x_x__xxxxxxx position, bool insertPlaceholder, out int startIndex, out string padding)
    {
      if (!_xx__xx___x__xxx_x___x__(position, position))
      {
        throw new Exception(string.Format("{0}", position) + __x_x_xxx_xxxx_xx__x__x_("+{j\0IAA\u001C*$\"1;\u0003M\u001B\u001D¢è°ãÿÇÀÖ\u009A¢\u00AD£º", "O¶ë\u0019¿á\u0016×(>Læ"));
      }

      string line = __x__x_____x_x_xx___xxx(position.__x_x_xxx_x_xxxxx__x_xx);
      MatchCollection matches = ____xxx_xx_____x_x_x_x__.______xx_xxx_____x_xx_x.Matches(line);
      // The segment starts just after the last group index before the column and ends at the first
      // group index at or after it; for groups at 3 and 12 and column 7, the segment is 4 to 12.
      // Last and First throw if no match lies on that side.
      startIndex = matches.Cast<Match>().Last(match => match.Groups[1].Index < position.__x__x___xxx_x_____xxx_).Groups[1].Index + 1;
      int endIndex = matches.Cast<Match>().First(match => match.Groups[1].Index >= position.__x__x___xxx_x_____xxx_).Groups[1].Index;
      string segment = line.Substring(startIndex, endIndex - startIndex);
      string replacement = __x_x_xxx_xxxx_xx__x__x_("\n", "");
      padding = "";
      if (insertPlaceholder)
      {
        // The zero-width spaces are one fewer than the length of the marker string.
        padding = new string('\u200B', ____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_.Length - 1);
        replacement = padding + __x_x_xxx_xxxx_xx__x__x_("}", "J+\u0003þb^zA");
      }

      return ____xxx_xx_____x_x_x_x__.___xx__x_xx_x____x___x_(segment, replacement);
    }

    /// <summary>
    /// Applies the same helper to two settings values, each paired with its own field; the second
    /// call takes the two out variables in the opposite order.
    /// </summary>
    internal void __xx____x__x_____xxx_x_(__xxx_xxxxx_xxxx__xx_x_ settings)
    {
      bool first, second;
      _x__x___xxxx_x_x___xx_(settings._xx_x_x_x_xxx____xx_____, _x____xx_x__xxxx__xxx___, settings, out first, out second, false);
      _x__x___xxxx_x_x___xx_(settings._x_x_xx___xxx__x__xx__x, ______xx_x__xxxxx_x___x_, settings, out second, out first, false);
    }
  }
}
