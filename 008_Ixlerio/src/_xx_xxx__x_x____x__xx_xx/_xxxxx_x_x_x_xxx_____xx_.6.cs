/*
 * Normalises editor caret positions and answers small queries about document lines. The main
 * routine takes a position and a direction, clamps it into the document, and pushes it out of
 * indentation, markup prefixes, marker characters and token spans. It then slides it past rejected
 * positions and calls itself until the position stops changing. Two visited sets, one per
 * direction, are shared across that recursion so that a cycle throws instead of looping. The
 * remaining methods fetch text for range endpoints, tokenise a line, forward edits, and keep a
 * locked per-owner set of positions whose lines are raised again when the owner is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx {
  public partial class _xxxxx_x_x_x_xxx_____xx_ {
    /// <summary>
    /// Returns a position that has reached a fixed point: after every adjustment below, the method
    /// recurses with the new position until nothing moves. Callers must pass fresh visited sets for
    /// each top-level call, because positions accumulate in them across the recursion. Direction
    /// _x_x__xx__xxxxx_____x__x._x_xx_____xx___x_xxx_x_ moves toward earlier lines and columns.
    /// ___xx____x_xx___x_x____x steps forward. The default value behaves like the first in most
    /// branches but restricts the bounds search to the current line.
    /// </summary>
    private IxlerioDocPosition __x_x______x_x__x______(IxlerioDocPosition position, _x_x__xx__xxxxx_____x__x direction, bool adjustForMarkup, bool textSearchOption, bool skipBoundsCheck, bool strictCheck, HashSet<IxlerioDocPosition> visitedBackward, HashSet<IxlerioDocPosition> visitedForward) {
      // Copy taken before any clamping, so a clamped or adjusted result differs from it and
      // triggers another pass at the end.
      IxlerioDocPosition original = IxlerioDocPosition._____xxx__xxxxx__xxx__x_(position, 0);
      bool alreadyVisited = false;
      // A position seen twice in the same direction means the adjustments form a cycle. Each
      // direction has its own set, so a position may appear once in each.
      if (direction == _x_x__xx__xxxxx_____x__x._x_xx_____xx___x_xxx_x_) {
        if (visitedBackward.Contains(position)) {
          alreadyVisited = true;
        } else {
          visitedBackward.Add(position);
        }
      } else {
        if (visitedForward.Contains(position)) {
          alreadyVisited = true;
        } else {
          visitedForward.Add(position);
        }
      }
      if (alreadyVisited) {
        throw new Exception(_xx_xxx__xxx__xxx_xx___x("", "xí¨2") + string.Format("{0}", position) + _xx_xxx__xxx__xxx_xx___x("\u001F", "\u0003æ6\u001F¹IÊ") + string.Format("{0}", direction) + _xx_xxx__xxx__xxx_xx___x("F", "Ó.eþÑØH\tÌ]") + string.Format("{0}", adjustForMarkup));
      }
      // The sentinel position is passed through unchanged, before any line validation.
      if (position == IxlerioDocPosition._____xx__xx_xxx_xxx_x) {
        return position;
      }
      if (position.__xxx_x___x____x_xxxx < 0) {
        throw new Exception(_xx_xxx__xxx__xxx_xx___x("", "G'¶¶hÊ!\u0014±f6\u000F\u0015Ò") + string.Format("{0}", position.__xxx_x___x____x_xxxx));
      }
      // A line past the end is clamped to the end of the last line, not rejected.
      if (position.__xxx_x___x____x_xxxx >= _xxxx____xxxxxxx___xx) {
        position = new IxlerioDocPosition(_xxxx____xxxxxxx___xx - 1, _____xx__xx_xx__xx____x_[_xxxx____xxxxxxx___xx - 1].Length);
      }
      // Rebuilds the position from the start of its line with the column as an offset, and reads
      // the text of the line it lands on.
      var result = _xxxxxx_x_xxxxxx__xxxxxx(new IxlerioDocPosition(position.__xxx_x___x____x_xxxx, 0), position._____x_x_xx____x____x___, true);
      var lineText = _xxx_xxxxxxxxxx_xxxxxx_x(result.__xxx_x___x____x_xxxx);
      bool isPlainLine = _xxxx_x_____x_x__xxxxxx(position.__xxx_x___x____x_xxxx) || _____x_x__xx_x__xxx_xx__.____xxx_x_xx___xxx_xx(lineText);
      if (!EditorOptions.__xxxx_xx_x_x_x__x____xx) {
        int indent = _____x_x__xx_x__xxx_xx__.____x_xxx___x_xx_xx___xx(lineText);
        // When the caret sits inside leading indentation it is pushed to the indent column. Moving
        // toward earlier positions first steps one back from the line start, then takes that line
        // number with the indent measured on the original line.
        if (indent > result._____x_x_xx____x____x___) {
          if (direction == _x_x__xx__xxxxx_____x__x._x_xx_____xx___x_xxx_x_ && result.__xxx_x___x____x_xxxx > 0) {
            result = _xxxxxx_x_xxxxxx__xxxxxx(new IxlerioDocPosition(result.__xxx_x___x____x_xxxx, 0), -1, true);
          }
          result = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx, indent);
        }
      }
      if (adjustForMarkup && __x_xxx___x__x_x_xxx__x) {
        int prefixLength = _____x_x__xx_x__xxx_xx__._x___xx_xxx_x___x____x__(lineText);
        var maskedText = _____x_x__xx_x__xxx_xx__._xx__x_x___x_____xxx___x(lineText.Replace(_____x_x__xx_x__xxx_xx__.____xxx_xx____xx_x___, '~'));
        // Inside a line prefix, moving toward earlier positions jumps to the end of the previous
        // line and restarts from there, unless the previous line fails the _____xxx_xx__x_xx_xx_xx
        // check. Otherwise the column is clamped to the prefix end.
        if (prefixLength > 0 && result._____x_x_xx____x____x___ < prefixLength) {
          if (direction == _x_x__xx__xxxxx_____x__x._x_xx_____xx___x_xxx_x_ && result.__xxx_x___x____x_xxxx > 0 && !_____xxx_xx__x_xx_xx_xx(result.__xxx_x___x____x_xxxx - 1, true)) {
            result = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx - 1, _xxx_xxxxxxxxxx_xxxxxx_x(result.__xxx_x___x____x_xxxx - 1).Length);
            return __x_x______x_x__x______(result, _x_x__xx__xxxxx_____x__x._x_xx_____xx___x_xxx_x_, adjustForMarkup, textSearchOption, skipBoundsCheck, strictCheck, visitedBackward, visitedForward);
          }
          result = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx, prefixLength);
        } else if (_____x_x__xx_x__xxx_xx__._x_xx_x_x_x__x__xx__xxxx(lineText) || _____x_x__xx_x__xxx_xx__.__xxx___xxx_x_x__x_xxx_(lineText) || _____x_x__xx_x__xxx_xx__.__xx____x_xxxx_xx__x__x(lineText)) {
          // For lines matched by any of these three predicates, a nonzero column goes to column 0
          // of this line or of the next line, depending on direction.
          if (result._____x_x_xx____x____x___ > 0) {
            if (direction == _x_x__xx__xxxxx_____x__x._x_xx_____xx___x_xxx_x_) {
              result = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx, 0);
            } else {
              result = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx + 1, 0);
            }
          }
        } else if (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(maskedText, _____x_x__xx_x__xxx_xx__.____xxx_xx____xx_x___)) {
          // A caret resting exactly on the marker character is stepped one column off it, toward
          // earlier columns unless the direction is forward.
          if (result._____x_x_xx____x____x___ > 0 && result._____x_x_xx____x____x___ < maskedText.Length && maskedText[result._____x_x_xx____x____x___] == _____x_x__xx_x__xxx_xx__.____xxx_xx____xx_x___) {
            if (direction == _x_x__xx__xxxxx_____x__x._x_xx_____xx___x_xxx_x_ || direction == default(_x_x__xx__xxxxx_____x__x)) {
              result = IxlerioDocPosition._____xxx__xxxxx__xxx__x_(result, -1);
            } else {
              result = IxlerioDocPosition._____xxx__xxxxx__xxx__x_(result, 1);
            }
          }
        } else {
          // Scans the line's tokens in order, remembering the most recent opening token of this
          // kind. When a closing token follows and the column lies strictly between them, the
          // caret snaps to the opening or closing index.
          var tokens = ___x_xx_xxx_xxx_x_xx__x_(result.__xxx_x___x____x_xxxx, lineText);
          int openIndex = int.MaxValue;
          int closeIndex = int.MaxValue;
          foreach (var token in tokens) {
            if (token._xx_x_xx_x_xxx_x_____ == __xx_xxxx____xxx_xxx.____x_xxxx__xx____x__) {
              if (token._xx_xxx_x_x_x_xxx_x_x_) {
                openIndex = token.__x__x__xx__x_x__x_xx__;
                continue;
              }
              closeIndex = token.__x__x__xx__x_x__x_xx__;
              if (openIndex < result._____x_x_xx____x____x___ && closeIndex > result._____x_x_xx____x____x___) {
                result = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx, direction == _x_x__xx__xxxxx_____x__x._x_xx_____xx___x_xxx_x_ || direction == default(_x_x__xx__xxxxx_____x__x) ? openIndex : closeIndex);
                // A close index at or past the line end moves the caret to the next line's start
                // and recurses forward. On the last line it falls back to the opening index
                // instead.
                if (result._____x_x_xx____x____x___ >= lineText.Length) {
                  if (result.__xxx_x___x____x_xxxx < _xxxx____xxxxxxx___xx - 1) {
                    result = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx + 1, 0);
                    return __x_x______x_x__x______(result, _x_x__xx__xxxxx_____x__x.___xx____x_xx___x_x____x, adjustForMarkup, textSearchOption, skipBoundsCheck, strictCheck, visitedBackward, visitedForward);
                  }
                  result = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx, openIndex);
                }
              }
            } else if (token._xx_x_xx_x_xxx_x_____ == __xx_xxxx____xxx_xxx._x_xx__x_x_x____xxxx_x_x && token._xx_xxx_x_x_x_xxx_x_x_ && token.__x__x__xx__x_x__x_xx__ == result._____x_x_xx____x____x___) {
              if (direction == _x_x__xx__xxxxx_____x__x._x_xx_____xx___x_xxx_x_ || direction == default(_x_x__xx__xxxxx_____x__x)) {
                result = IxlerioDocPosition._____xxx__xxxxx__xxx__x_(result, -1);
              } else {
                result = IxlerioDocPosition._____xxx__xxxxx__xxx__x_(result, 1);
              }
            }
          }
        }
      } else if (result._____x_x_xx____x____x___ == 0 && !__xxx_xxx_xx_xxx___xx(result, true, false)) {
        return result;
      }
      int snapped = -1;
      // Each reported character range can snap the column to one of its edges. Because the lambda
      // reassigns the captured result, later ranges are tested against the already snapped column.
      WelreLio._______xx_x__xx____x_x__.____x_x_x_xxxxxx_xx_xxx.______xxxx_x_x_x__x___._xx_x__x_xx_x_xx__xxxxx_(lineText, new WelreLio._______xx_x__xx____x_x__.____x_x_x_xxxxxx_xx_xxx.TargetCharacterTypeFound(
      new Action<int, int>((start, length) => {
        _xx__x_x_x_xx__x_xxxx_x(start, length, result._____x_x_xx____x____x___, direction, out snapped);
        if (snapped != -1) {
          result = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx, snapped);
        }

      })));
      if (!isPlainLine && __x_xxx___x__x_x_xxx__x) {
        _____x_x__xx_x__xxx_xx__.__x_xxxxxx__xx_xx____x__(lineText, textSearchOption, new _____x_x__xx_x__xxx_xx__.TextFound(
        new Action<int, int, string>((start, length, text) => {
          // The end of a found text span counts as a snap target only when all three conditions
          // hold.
          bool allowAtEnd = __xx____xx__xxxx__x___x(position.__xxx_x___x____x_xxxx) && !____xxx__x___x__xxxx_x_x(position, position) && _____x_x__xx_x__xxx_xx__.___x__xxx_xxxxx_x_x_x__x.IsMatch(text);
          _xx__x_x_x_xx__x_xxxx_x(start, length, result._____x_x_xx____x____x___, direction, out snapped, allowAtEnd);
          if (snapped != -1) {
            result = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx, snapped);
          }

        })));
      }
      if (!skipBoundsCheck) {
        IxlerioDocPosition anchor = result;
        // Walks one step at a time while the position is rejected. Reaching or crossing a bound
        // reverses the walk from the anchor. After two reversals within one line the search widens
        // to the whole document. After two more there, a message is reported with code 4095 and
        // the document's start bound is returned.
        int step = direction == _x_x__xx__xxxxx_____x__x.___xx____x_xx___x_x____x ? 1 : -1;
        int bounces = 0;
        bool wholeDocument;
        IxlerioDocPosition lowerBound;
        IxlerioDocPosition upperBound;
        if (direction == default(_x_x__xx__xxxxx_____x__x)) {
          wholeDocument = false;
          lowerBound = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx, 0);
          upperBound = new IxlerioDocPosition(result.__xxx_x___x____x_xxxx, lineText.Length);
        } else {
          wholeDocument = true;
          lowerBound = _xx___xx__xxx_____xx_xx_;
          upperBound = ____xx_x_xx__xx_xx__xxxx;
        }
        while (__x__x_x__xxx____x_xx_x(result, false, strictCheck)) {
          if (bounces > 1) {
            if (!wholeDocument) {
              wholeDocument = true;
              bounces = 0;
              lowerBound = _xx___xx__xxx_____xx_xx_;
              upperBound = ____xx_x_xx__xx_xx__xxxx;
            } else {
              _x___x_x_x_xx___xx_xx__x._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_xxx__xxx__xxx_xx___x("ÎõõÌÆÄ\u0097Ø¬¢·ú\u0080È\u0099\u0097\u0091lh3jMILS\u001D\"$ y\u0003\u0012\u001C\u0006\u0013ñª¼¸úÐÈÆÏª\u00A0¾°þ\u008C\u009FÓ\u0095w}0xx\u0005N\\O/,<", "®\u0014k_%\"µr®?\u0095\u00A0,ý\"D"), Array.Empty<object>()), 4095);
              return _xx___xx__xxx_____xx_xx_;
            }
          }
          result = _xxxxxx_x_xxxxxx__xxxxxx(result, step, true);
          // Reversal only happens if the bound itself is still rejected. An acceptable position at
          // the bound ends the walk there.
          if (result <= lowerBound || result >= upperBound) {
            if (!__x__x_x__xxx____x_xx_x(result, false, strictCheck)) {
              break;
            }
            step *= -1;
            result = anchor;
            bounces++;
          }
        }
      }
      // Another pass runs until the result matches its input. The visited sets stop this from
      // recursing forever on an oscillating pair.
      if (result != original) {
        return __x_x______x_x__x______(result, direction, adjustForMarkup, textSearchOption, skipBoundsCheck, strictCheck, visitedBackward, visitedForward);
      }
      return result;
    }
    /// <summary>
    /// Tries the range's first endpoint, then the second only if the first lookup reports failure.
    /// The result depends only on whether some text came back; the found flag is not used.
    /// </summary>
    public bool __xx_x_x___x_xxxx_xxx(__xx_x___x____xx__x__xx range, out string text) {
      text = null;
      if (!_xx__________xxxx_x_xx(range._x___xxx__x____xxx___xxx, out var found, out text, _x_x__xx__xxxxx_____x__x.___xxxxx_x_x_x_x_xxxx_x_, true)) {
        _xx__________xxxx_x_xx(range._xx_x_xx_xx_x_x__x___x, out found, out text, _x_x__xx__xxxxx_____x__x.___xxxxx_x_x_x_x_xxxx_x_, true);
      }
      if (text != null) {
        return true;
      }
      return false;
    }
    internal List<_x_xx_xxxx_____xx_xxx_xx> ___x_xx_xxx_xxx_x_xx__x_(int line, string text) {
      bool isCode = _xxxx_x_____x_x__xxxxxx(line);
      int start = 0;
      int end = 0;
      // Code lines are labelled Code directly and keep start and end at 0. Other lines are
      // classified by the style parser, which also supplies the span bounds.
      _xx_____xxxx____xxxxx___ kind = isCode ? _xx_____xxxx____xxxxx___.Code : _____x_x__xx_x__xxx_xx__.__x___xxx__xx__x___x_x(text, __xx____xx__xxxx__x___x(line), out var style, out start, out end, out var depth, new Func<_xx_____xxxx____xxxxx___, _x_xx___x_xxxxx__x_x_x_>(_x___xxx_xx__xxx_xx_x_x_));
      return _____x_x__xx_x__xxx_xx__._x_x_xx__x_xx_xxx_____x(text, kind, start, end, __x__xxxxxxx___x__xx___x, !(_x__x_x__x_xxxxxx__xxx_x == _xxxxx_xxxx__xxx_xx_xx_._x___x__x_x__xx_xx_), false, -1);
    }
    /// <summary>
    /// Snaps when the column lies strictly inside [start, start+length), or exactly on the end if
    /// includeEnd is set. Earlier-direction moves always pick start; the default direction picks
    /// start when includeEnd is set or the column is nearer the start; everything else picks end.
    /// Example: start 4, length 6, column 6 gives distance 2 versus 4, so default gives 4 and
    /// forward gives 10. Column 8 gives 4 versus 2, so default gives 10. Leaves -1 when no snap
    /// applies.
    /// </summary>
    private void _xx__x_x_x_xx__x_xxxx_x(int start, int length, int column, _x_x__xx__xxxxx_____x__x direction, out int snapped, bool includeEnd = false) {
      snapped = -1;
      int end = start + length;
      if (start < column && end > column || includeEnd && end == column) {
        bool closerToStart = column - start < end - column;
        if (direction == _x_x__xx__xxxxx_____x__x._x_xx_____xx___x_xxx_x_ || direction == default(_x_x__xx__xxxxx_____x__x) && includeEnd | closerToStart) {
          snapped = start;
          return;
        }
        snapped = end;
      }
    }
    public void _x__x__xxx_xx_xxx___x_xx(__xx_x___x____xx__x__xx range, string text, bool preserve = false) {
      // Notifies the handler before delegating the edit.
      _xxx___x____xxx_x_xx__(this, null);
      __x___xxx_xxx_x___xxx._x__xx_xxxx_xxx__x_x__xx(range, text, preserve);
    }
    public void __xxx__xxxxxxx__xxx_xxxx(__xx_x___x____xx__x__xx range, string text) {
      __x___xxx_xxx_x___xxx.__x_xxxx__x_xxxx_x_xxxxx(range, text);
    }
    internal void _x__x_x_xxx__xxxx__x_xx(int line) {
      // Raises a single-line notification, count 1, only when there are subscribers.
      ___xx____x____x_x__xxx_x?.Invoke(this, new _x_xxx_x__x___x___x_(__xxxx_x_x__xx______xx__._x_x_x________x__xxx__x_, line, 1, false, true, __xx_xx_xx__xx_x_xxxx_x._x__xx___xxx_xxxxx_xx___, null));
    }
    internal void _x_x____xxxx_x_x(CachedNoteImage owner) {
      // Re-raises every line holding a position registered for this owner, then drops the owner.
      // The lock matches the one in the registration method.
      lock (_xxxxx_xx_xx___x____x__) {
        foreach (var position in _xxxxx_xx_xx___x____x__[owner]) {
          _x__x_x_xxx__xxxx__x_xx(position.__xxx_x___x____x_xxxx);
        }
        _xxxxx_xx_xx___x____x__.Remove(owner);
      }
    }
    internal void ________xxx___xx__xxxxxx(CachedNoteImage owner, IxlerioDocPosition position) {
      lock (_xxxxx_xx_xx___x____x__) {
        // The set is created on first registration; a repeated position is kept once.
        if (!_xxxxx_xx_xx___x____x__.ContainsKey(owner)) {
          _xxxxx_xx_xx___x____x__[owner] = new HashSet<IxlerioDocPosition>();
        }
        _xxxxx_xx_xx___x____x__[owner].Add(position);
      }
    }
    public string __xxxxx__x_xx___xx_x__x_(IxlerioDocPosition position, bool addPadding, out int start, out string padding) {
      if (!____xxx__x___x__xxxx_x_x(position, position)) {
        throw new Exception("" + string.Format("{0}", position) + _xx_xxx__xxx__xxx_xx___x("", "èÌÊ¥\u0090A¤Ôì"));
      }
      var lineText = _xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx);
      var matches = _____x_x__xx_x__xxx_xx__.___x__xxxxxx______x_x___.Matches(lineText);
      // Start is one past the last group-1 match before the column, and end is the first group-1
      // match at or after it. LINQ Last and First throw when no match lies on that side.
      start = matches.Cast<Match>().Last(match => {
        return match.Groups[1].Index < position._____x_x_xx____x____x___;
      }).Groups[1].Index + 1;
      int end = matches.Cast<Match>().First(match => {
        return match.Groups[1].Index >= position._____x_x_xx____x____x___;
      }).Groups[1].Index;
      var segment = lineText.Substring(start, end - start);
      string separator = _xx_xxx__xxx__xxx_xx___x("\"", "Ö¯æºÔ\u0080ëä");
      padding = "";
      if (addPadding) {
        // With padding, the separator is prefixed by zero-width spaces, one fewer than the length
        // of that reference string, and the same padding is returned to the caller.
        padding = new string('\u200B', _____x_x__xx_x__xxx_xx__._x_x_xxx__x__x__x_x_xxx.Length - 1);
        separator = padding + _xx_xxx__xxx__xxx_xx___x("÷", "J\u001COHÚ¬");
      }
      return _____x_x__xx_x__xxx_xx__._x_xxx_x_x_x__x_xx___x_(segment, separator);
    }
    internal void _xxxx__x____xxx__x_xxx_x(__xx_x___x____xx__x__xx range) {
      // The same call runs for both range endpoints, with the out arguments swapped in the second
      // call.
      __xxx____xx__xxx__xxxxx(range._x__x_xxx_xxxx_xx_xx__, _x___xx_x____xxxxx_, range, out var first, out var second, false);
      __xxx____xx__xxx__xxxxx(range._x_xx_x_xxxx__xxx_x___x_, _xx__x___xxxxx__xxxxx, range, out second, out first, false);
    }
  }
}
