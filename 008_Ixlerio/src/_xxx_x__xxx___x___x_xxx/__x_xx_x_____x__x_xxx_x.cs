/*
 * Builds and rewrites paragraph lists that stand for the lines of a text range, and splices edited
 * text back into the document. A range is handled in one of two ways. It is processed line by line
 * directly, or, when a static check on its start and end passes, the enclosing block is marked at
 * both ends and loaded into a nested organizer. In that second case the same operation runs inside
 * the nested organizer and its output is written back into the original line. Paragraph lists
 * become text lines through the rendering method, which keeps line indexes and three positions in
 * step as lines are inserted or dropped.
 */
using Ixlerio.__xxxxx__x______x____xx;

namespace Ixlerio._xxx_x__xxx___x___x_xxx;

public partial class __x_xx_x_____x__x_xxx_x {
  /// <summary>
  /// Copies the paragraphs from the first marker character up to the third, with markers counted
  /// across all paragraphs. Each kept paragraph gets a fresh style copy and the same index, and
  /// characters are added to the copy rather than to the source paragraph.
  /// </summary>
  internal List<__x_x_xxxxx_xxx___xx__xx> _x__x____x___xxx_xx_xxx(List<__x_x_xxxxx_xxx___xx__xx> paragraphs,
    bool includeMarkers = false) {
    var fenced = new List<__x_x_xxxxx_xxx___xx__xx>();
    var markerCount = 0;

    foreach (var paragraph in paragraphs) {
      // Before any marker is seen, only flagged paragraphs can hold the opening marker, so the
      // others are skipped.
      if (!paragraph._x___xxx___xx_x__xx_xx_ && markerCount == 0) continue;

      var copy = new __x_x_xxxxx_xxx___xx__xx(new ____x__x__xxx___xx_xx_xx(paragraph.___x___xx___xx___xx),
        paragraph._xxxx_x_x_xxxxxx_x___x_x);
      fenced.Add(copy);

      // Unflagged paragraphs reached here lie after the first marker, so they are copied in full.
      if (!paragraph._x___xxx___xx_x__xx_xx_) {
        copy._xxx__x___x_xx_x_x__x_(0, paragraph._____xxxx_x_xxx_______);
      } else {
        foreach (var character in paragraph._____xxxx_x_xxx_______) {
          // Markers always count, and includeMarkers only decides whether they are kept. Example:
          // markers at positions 2, 5 and 9 of one paragraph copy characters 3–4 and 6–8;
          // characters 0–1 and everything after 9 are not copied.
          if (character._x____x_xx__x__xxxx) {
            markerCount++;
            if (includeMarkers) {
              copy.___xx___xxx___x_x_x__xx_(character);
            }

            if (markerCount == 3) {
              break;
            }

            continue;
          }

          if (markerCount > 0) {
            copy.___xx___xxx___x_x_x__xx_(character);
          }
        }
      }

      // The third marker also ends the outer loop, so later paragraphs are never copied.
      if (markerCount == 3) {
        break;
      }
    }

    return fenced;
  }

  /// <summary>
  /// Runs edit against a nested organizer built from the block that holds range's start line, then
  /// splices the nested text back into that line. Returns the spliced text and sets resultRange
  /// from the static helper.
  /// </summary>
  private string __x__x_xxxxxx_xxx_x_x__x(__x__x___x_xxxxx_xxx__x_ range,
    out __x__x___x_xxxxx_xxx__x_ resultRange, Func<IIxlerioOrganizer,
      __x_xx_x_____x__x_xxx_x.____xx_xx_xxxxxx______> edit,
    bool widenLines = false) {
    var block = _x_____x___xx____x__xxxx._xx_xx_xx_x__x___x_x_x_(range
        ._xx_x_xx____xx_____x__x_, true, out var blockOffset, out var blockPrefix);
    // Both range ends are measured from blockOffset, because the block is a substring of the line
    // starting there.
    var startOffset = range._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx - blockOffset;
    var endOffset = range._x__xxxxx_xxxxxxx_xx._x____xx_xx___x___x__xxx - blockOffset;
    // The end marker goes in first so that startOffset, the smaller offset, still points at the
    // right place; inserting the start marker first would shift endOffset by its length.
    var organizer = ___x_xxx____xx______xx__.__xxx__x__xx_x__x__x(
      block.Insert(endOffset, _xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx)
        .Insert(startOffset, _xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx)
        .Replace(blockPrefix, ""), true, inner => {
        // The nested organizer takes this property from the outer organizer before edit runs.
        inner.__x___xx__x____xx_xxxxx = __x__xxx__xxx__x__x_x_xx.__x___xx__x____xx_xxxxx;
        var result = edit(inner);

        // A null text means edit only read the nested content, as the paragraph collector does, so
        // nothing is replaced.
        if (result._xxx_xx_xxxxx_xxxx_x_x__ != null) {
          var firstLine = inner._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx;
          var lastLine = inner._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx;

          if (widenLines) {
            firstLine = inner._xx_x_x__xxx_x___xxx_x__._xx_xx_xxx_xx____xxx__(firstLine - 1, false)
              ? firstLine
              : firstLine - 1;

            lastLine = inner._xx_x_x__xxx_x___xxx_x__._xx_xx_xxx_xx____xxx__(lastLine + 1, false)
              ? lastLine
              : lastLine + 1;
          }

          __xx_xxxxx______xx_x_(inner, result._xxx_xx_xxxxx_xxxx_x_x__, result._x_xxx__xxx__xx__x____xx,
            firstLine, lastLine, false);
        }

        // This step runs whether or not a replacement happened.
        inner._xx_x_x__xxx_x___xxx_x__._xxx_xxxxxxx_x__x_x___xx(inner._x_x__xxxxxxx_x__xx__x__);
      });

    // The nested organizer's whole text is read back, and one helper-produced sequence in it is
    // replaced with a constant.
    var text = organizer._xx_x_x__xxx_x___xxx_x__._xx_x_x_x_x_x__xx___x__(
      organizer._xx_x_x__xxx_x___xxx_x__._x____xx__x__x_xxxxxxx_x);
    text = text.Replace(_xxx____x__xx_xx__xx_x__(",",
        "¥.G\u000Bé¶«a0¼\u0091\u0083\u001F"),
      _x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx);
    // The block is cut out of the original line at blockOffset, and the nested text is inserted in
    // its place.
    var lineText = _x_____x___xx____x__xxxx.__x_xxxx_xx_xxx__x_x___(range
        ._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx)
      .Remove(blockOffset, block.Length);
    lineText = lineText.Insert(blockOffset, text);
    string resultText;

    // The static helper derives both the final text and the range from the spliced line and the
    // starting line number.
    resultRange =
      ___x_xxx____xx______xx__._xxx_x____x_xx_x___xx__(lineText,
        range._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx,
        out resultText);

    return resultText;
  }

  /// <summary>
  /// Returns one paragraph per line of range, optionally adding the line before and the line after.
  /// On the nested path the paragraphs come from the nested organizer's selection, and the empty
  /// result carries no text, so nothing is written back.
  /// </summary>
  internal List<__x_x_xxxxx_xxx___xx__xx> ___x__x_x____x_x_xx___x_(
    __x__x___x_xxxxx_xxx__x_ range, bool includePrevious = false,
    bool includeNext = false, bool keepMarkers = false) {
    var paragraphs = new List<__x_x_xxxxx_xxx___xx__xx>();

    if (_x_____x___xx____x__xxxx._x__xxxxxx_x___x____x___(range
          ._xx_x_xx____xx_____x__x_, range._x__xxxxx_xxxxxxx_xx)) {
      __x__x_xxxxxx_xxx_x_x__x(range, out var _, inner =>
      {
        paragraphs =
          inner._xxx_xx_x_x__x_xx_x_x___.___x__x_x____x_x_xx___x_(inner._x_x__xxxxxxx_x__xx__x__,
            includePrevious, includeNext, keepMarkers);
        return new __x_xx_x_____x__x_xxx_x.____xx_xx_xxxxxx______();
      });
      return paragraphs;
    }

    var firstLine = includePrevious
      ? range._xx_x_xx____xx_____x__x_
        ._xxx_x_x_x_x_xxx____xx - 1
      : range._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx;

    var lastLine = includeNext
      ? range._x__xxxxx_xxxxxxx_xx
        ._xxx_x_x_x_x_xxx____xx + 1
      : range._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx;

    for (var line = firstLine;
         line <= lastLine;
         line++) {
      var paragraph =
        __xx__xxx_x__x_x___x_x_x(line, 0, range, keepMarkers);
      paragraphs.Add(paragraph);
    }

    return paragraphs;
  }

  /// <summary>
  /// Renders paragraphs to text lines and reports three positions found while rendering. The list
  /// must not be empty, because its first and last paragraphs are read directly. Each paragraph's
  /// index is updated in place as lines are inserted or dropped, so the positions use final line
  /// numbers.
  /// </summary>
  internal List<string> _x____xx__xxxx_xxxxx_x_(List<__x_x_xxxxx_xxx___xx__xx> paragraphs,
    out __x__x___x_xxxxx_xxx__x_ resultRange) {
    __xx___xxxx____x_x_xx_x_? firstPosition = null!, secondPosition = null!,
      thirdPosition = null!;

    var startsInside = _x_____x___xx____x__xxxx._x_xx_x__x__xx_x_x_xx_(paragraphs[0]
      ._xxxx_x_x_xxxxxx_x___x_x);
    var endsInside =
      _x_____x___xx____x__xxxx._x_xx_x__x__xx_x_x_xx_(paragraphs[paragraphs.Count - 1]
        ._xxxx_x_x_xxxxxx_x___x_x);
    // The last paragraph counts as closed if any of its characters has the flag or its line text
    // passes the static check.
    var lastIsClosed = paragraphs[paragraphs.Count - 1]._____xxxx_x_xxx_______.Any(
                         character => character._x_x___xx_xx_xx___xxxx_x) ||
                       _x_x_x__xxxx_xx__x_x____.___x__x_x__x___x___x_x_x(
                         _x_____x___xx____x__xxxx.__x_xxxx_xx_xxx__x_x___(
                           paragraphs[paragraphs.Count - 1]._xxxx_x_x_xxxxxx_x___x_x));

    var currentInside = startsInside;
    var anyInside = paragraphs.Any(paragraph => paragraph.___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__);

    var lines = new List<string>();

    for (var index = 0; index < paragraphs.Count; index++) {
      var paragraph = paragraphs[index];
      if (paragraph.___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__ != currentInside) {
        lines.Add(_xxx____x__xx_xx__xx_x__("ÏÖÝ", ""));
        for (var following = index;
             following < paragraphs.Count;
             following++) {
          paragraphs[following]._xxxx_x_x_xxxxxx_x___x_x++;
        }

        currentInside = paragraph.___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__;
      }

      var firstColumn = default(int?);
      var secondColumn = default(int?);
      var thirdColumn = default(int?);
      var line = __x_x_xxx_x_xx___xxxxx(paragraph, out firstColumn,
        out secondColumn, out thirdColumn);

      // True only for an inner paragraph whose two neighbours share the flag.
      var betweenSame = index > 0
                        && index < paragraphs.Count - 1
                        && paragraphs[index - 1].___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__ ==
                        paragraphs[index + 1].___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__;

      // A line equal to the helper-produced string is dropped only when some paragraph is flagged
      // or the neighbours match. Dropping it lowers the index of this paragraph and all later ones
      // by one to close the gap.
      if (line != _xxx____x__xx_xx__xx_x__("", "\u00AD\u0097ì?ä´Ààìm2") ||
          !(anyInside || betweenSame)) {
        lines.Add(line);
      } else {
        for (var following = index;
             following < paragraphs.Count;
             following++) {
          paragraphs[following]._xxxx_x_x_xxxxxx_x___x_x--;
        }
      }

      // Later paragraphs overwrite earlier positions, so each position comes from the last
      // paragraph that reports that column.
      if (firstColumn != null) {
        firstPosition = new __xx___xxxx____x_x_xx_x_(paragraph._xxxx_x_x_xxxxxx_x___x_x,
          firstColumn.Value);
      }

      if (secondColumn != null) {
        secondPosition = new __xx___xxxx____x_x_xx_x_(paragraph._xxxx_x_x_xxxxxx_x___x_x,
          secondColumn.Value);
      }

      if (thirdColumn != null) {
        thirdPosition = new __xx___xxxx____x_x_xx_x_(paragraph._xxxx_x_x_xxxxxx_x___x_x,
          thirdColumn.Value);
      }
    }

    // A closing line is added only when the last paragraph is not closed and the flag at the end
    // differs from the final state.
    if (!lastIsClosed && endsInside != currentInside) {
      lines.Add(_xxx____x__xx_xx__xx_x__("*18", ""));
    }

    // Any position not found falls back to the last character of the last paragraph; an empty last
    // paragraph gives column -1.
    var endPosition = new __xx___xxxx____x_x_xx_x_(paragraphs.Last()._xxxx_x_x_xxxxxx_x___x_x,
      paragraphs.Last()._____xxxx_x_xxx_______.Count - 1);
    resultRange = new __x__x___x_xxxxx_xxx__x_(new _xx__x_xxxxxxx__xx___xx
      {
        _xxx____xxx___x_x__x = firstPosition ?? endPosition,
        ___xx_x_xx__x_x______xx =
          secondPosition ?? endPosition,
        ___xx_x_xxxxx_x_xxx_x_x_ =
          thirdPosition ?? endPosition,
      });

    return lines;
  }

  /// <summary>
  /// Delegates to the overload below, using this instance's own organizer.
  /// </summary>
  private void __xx_xxxxx______xx_x_(string text, __x__x___x_xxxxx_xxx__x_ selection,
    int? firstLine = null, int? lastLine = null,
    bool keepFormatting = false) =>
    __xx_xxxxx______xx_x_(__x__xxx__xxx__x__x_x_xx, text, selection,
      firstLine, lastLine,
      keepFormatting);

  /// <summary>
  /// Writes text over the span from startLine to endLine, each defaulting to the organizer's
  /// current selection lines, then restores the selection if one is given. The final signal goes to
  /// this instance's organizer field, not to the organizer parameter, so nested replacements notify
  /// the outer organizer too.
  /// </summary>
  internal void __xx_xxxxx______xx_x_(IIxlerioOrganizer organizer, string text,
    __x__x___x_xxxxx_xxx__x_ selection,
    int? firstLine = null, int? lastLine = null,
    bool keepFormatting = false) {
    var startLine = firstLine ?? organizer._x_x__xxxxxxx_x__xx__x__
      ._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx;

    var endLine = lastLine ?? organizer._x_x__xxxxxxx_x__xx__x__
      ._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx;

    var from = organizer._xx_x_x__xxx_x___xxx_x__.___xx__x_xxx_____x____xx(startLine);

    var to = organizer._xx_x_x__xxx_x___xxx_x__.____xxxxxx_x____xxx_xxx(endLine);
    organizer.__x_xx_xxxx__xx_xx_x___(text,
      from, to, out _, keepFormatting);

    if (selection != null) {
      organizer._x__xxxxxx_x__x_x_____x(selection, false);
    }

    __x__xxx__xxx__x__x_x_xx.______xx__x____xx(__x_x___x_xx_xx_____x_x._x___x_xxx_x_x__xxxx___);
  }

  /// <summary>
  /// Inserts a break of the given kind at the range start and returns the rendered text. On the
  /// nested path the inner call receives a helper-produced kind rather than kind.
  /// </summary>
  internal string ____x___xxx_x_x___xxx_x(string kind, __x__x___x_xxxxx_xxx__x_ range,
    out __x__x___x_xxxxx_xxx__x_ resultRange) {
    if (_x_____x___xx____x__xxxx._x__xxxxxx_x___x____x___(range
          ._xx_x_xx____xx_____x__x_, range._x__xxxxx_xxxxxxx_xx)) {
      return __x__x_xxxxxx_xxx_x_x__x(range, out resultRange, inner =>
      {
        var text =
          inner._xxx_xx_x_x__x_xx_x_x___.____x___xxx_x_x___xxx_x(_xxx____x__xx_xx__xx_x__("\u0013", "W,>W0hz¾"),
            inner._x_x__xxxxxxx_x__xx__x__, out var innerRange);

        return new __x_xx_x_____x__x_xxx_x.____xx_xx_xxxxxx______
        {
          _xxx_xx_xxxxx_xxxx_x_x__ = text,
          _x_xxx__xxx__xx__x____xx = innerRange,
        };
      });
    }

    var paragraphs = ___x__x_x____x_x_xx___x_(range);

    // Only the paragraph and the column are kept from the locator; its other two outputs are
    // discarded.
    _x___xxx__xx_x__x__x__x_(paragraphs, out __x_x_xxxxx_xxx___xx__xx paragraph,
      out __x_x_xxxxx_xxx___xx__xx _, out int column, out int _);

    // These two kinds insert one marker character at the column, flagged according to which kind
    // it is, and no split happens.
    if (kind == _x_x_x__xxxx_xx__x_x____.__xxx__x_x___xxx_______x ||
        kind == _x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx) {
      var marker = new _x_x__xx_xx_x__x_x_x__(null, false)
      {
        ____x_xx___x___xxx_xx_x = kind == _x_x_x__xxxx_xx__x_x____.__xxx__x_x___xxx_______x,
        _x__xx__xx_xxxx_x__x_x__ = kind == _x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx,
      };

      paragraph._xxx__x___x_xx_x_x__x_(column,
        new List<_x_x__xx_xx_x__x_x_x__> { marker });
    }
    else if (paragraph.___x___xx___xx___xx._xxxxx__xx_x__xxx__x_xx ||
             paragraph.___x___xx___xx___xx.___xxx____xx_x____x_xx_ ||
             paragraph.___x___xx___xx___xx._____xx__x_xx_xx_x_xxxx_)
    {
      // A paragraph with any of the three style flags is split only when this property is false.
      // Otherwise it stays whole, and its style is reset: the first flag is cleared, the enum is
      // set and two counts are zeroed.
      if (!paragraph._x_x_xxx_x__xx__x_x____x)
      {
        // The tail gets the index plus one but is appended at the end of the list, after any
        // paragraphs that follow it.
        var tail =
          new __x_x_xxxxx_xxx___xx__xx(new ____x__x__xxx___xx_xx_xx(paragraph.___x___xx___xx___xx),
            paragraph._xxxx_x_x_xxxxxx_x___x_x + 1);
        tail._xxx__x___x_xx_x_x__x_(0,
          paragraph._____xxxx_x_xxx_______.GetRange(column,
            paragraph._____xxxx_x_xxx_______.Count - column));

        paragraph.__xx__xxx_xx_xxx__x__(column,
          paragraph._____xxxx_x_xxx_______.Count - column);

        paragraphs.Add(tail);
      }
      else
      {
        paragraph.___x___xx___xx___xx = new ____x__x__xxx___xx_xx_xx(paragraph.___x___xx___xx___xx)
        {
          _xxxxx__xx_x__xxx__x_xx = false,
          __x____xx___xxx____xxx = _x___x_____x__xxx__xx_._xxx_x_x_xxxx_x__x_xx,
          _x_x__xxx__x_x__x__x_xx = 0,
          ___x_x__x_______x_x__xx = 0,
        };
      }
    }
    else
    {
      var tailCharacters = paragraph._____xxxx_x_xxx_______.GetRange(
        column, paragraph._____xxxx_x_xxx_______.Count - column);

      // A tail made only of marker characters, or an empty tail, gets a fresh style with just
      // three properties copied; any other tail copies the whole style.
      var tailStyle =
        !tailCharacters.Any(character => !character._x____x_xx__x__xxxx)
          ? new ____x__x__xxx___xx_xx_xx
          {
            _x__x_xxx__x_x_____x_x__ = paragraph.___x___xx___xx___xx._x__x_xxx__x_x_____x_x__,
            _x__xx_xx_x_xx_xx__x_xxx = paragraph.___x___xx___xx___xx._x__xx_xx_x_xx_xx__x_xxx,
            __xxx_x__x___xx__xxx_x__ = paragraph.___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__
          }
          : new ____x__x__xxx___xx_xx_xx(paragraph.___x___xx___xx___xx);

      var tail =
        new __x_x_xxxxx_xxx___xx__xx(tailStyle, paragraph._xxxx_x_x_xxxxxx_x___x_x + 1);

      tail._xxx__x___x_xx_x_x__x_(0,
        paragraph._____xxxx_x_xxx_______.GetRange(column,
          paragraph._____xxxx_x_xxx_______.Count - column));

      paragraph.__xx__xxx_xx_xxx__x__(column,
        paragraph._____xxxx_x_xxx_______.Count - column);

      // Scans the start of the tail. Marker characters with the flag are skipped, and a marker
      // without it stops the scan. The first non-marker decides: leading markers are cleared only
      // when that character lacks the flag. An empty tail clears nothing.
      var clearLeading = false;
      foreach (var character in tail._____xxxx_x_xxx_______)
        if (!character._x____x_xx__x__xxxx)
        {
          if (character.__x____x_x_xx__xx_xx_x__) break;

          clearLeading = true;
          break;
        }
        else if (!character.__x____x_x_xx__xx_xx_x__)
        {
          break;
        }
      if (clearLeading)
        foreach (var character in tail._____xxxx_x_xxx_______)
        {
          if (!character._x____x_xx__x__xxxx) break;

          // Nulls this property on each leading marker character, stopping at the first
          // non-marker.
          character._x___xx_x___x__xxxx_xx__ = null;
        }

      paragraphs.Add(tail);
    }

    // The renderer's lines are joined with a helper-produced separator, and resultRange comes from
    // the renderer.
    return string.Join(_xxx____x__xx_xx__xx_x__("*", "\u0007`={JQË\u009E}JÉ`"),
      _x____xx__xxxx_xxxxx_x_(paragraphs, out resultRange));
  }

  /// <summary>
  /// Rewrites links that resolve only relative to directory. A link is replaced only when its path
  /// before '#' fails the static check, is not an existing file as given (File.Exists resolves
  /// relative paths against the current directory), and does exist under directory.
  /// </summary>
  internal void ____x__xx__xxx_xx_xx_x_(List<__x_x_xxxxx_xxx___xx__xx> paragraphs,
    string directory) {
    foreach (var paragraph in paragraphs)
    foreach (var character in paragraph._____xxxx_x_xxx_______)
    {
      if (!character._xxxxxx__xxx__x_xxx_x) continue;

      var link = character.____x_xxxx__xxxx_xxxxx.Value._x_xx____xxxx___x_x__xx_;

      var hashIndex = link.IndexOf('#');

      // Example: "notes.md#top" gives path "notes.md"; the rewritten link keeps "#top" because it
      // is built from link.
      var path = hashIndex == -1 ? link : link.Remove(hashIndex);

      if (___x_xxx____xx______xx__.____xxx_x____xx_xxxxx(path) || File.Exists(path) ||
          !File.Exists(directory + _xxx____x__xx_xx__xx_x__("m", "\u001D\u00ADi\u000EyèØS\u001B8") +
                       path)) continue;

      // A new value replaces the old one and copies over its other property.
      character.____x_xxxx__xxxx_xxxxx = new __xx_x_xx__x___x_xx__x
      {
        _x_xx____xxxx___x_x__xx_ = directory + _xxx____x__xx_xx__xx_x__("|", "\u001AÎa\t3") +
                                   link,
        __x_xxx____xx____x__x_x_ = character.____x_xxxx__xxxx_xxxxx.Value.__x_xxx____xx____x__x_x_
      };
    }
  }
}
