/*
 * Processes one string argument against the current position held by _x_xxxxx_x__x_xx______xx and
 * returns a position object, reporting two flags through out parameters. Guard checks may return
 * the holder's _xxx____xxx___x_x__x early. Otherwise the method snapshots state, may adjust the
 * position at a line start or end, and picks a range from one of two flags. It then computes a
 * result through one of several calls, chosen by the optional flag and the argument, and applies
 * it. Afterwards it may roll back and retry with a shortened argument, or apply a follow-up string
 * while collected items are held and then replayed.
 */
#pragma warning disable 1591

namespace Ixlerio.__xxxxx__x______x____xx
{
 using System;
 using System.Collections.Generic;
 using Ixlerio._xxx_x__xxx___x___x_xxx;

 public partial class ___x__x_x__xx_x__x_xxx_ : IIxlerioSheet
 {
  #region x_x______xxx_xx__xx__x_

  /// <summary>
  /// Both out flags begin false and only specific paths set them. The optional flag chooses the
  /// alternate call in the non-mapping branch and skips both the mapping branch and the follow-up
  /// step.
  /// </summary>
  public __xx___xxxx____x_x_xx_x_ __xx__xxxxxx_x___xx_x__x(string _x_xx_x_x____x___xx_____, out bool _x__xx__x___xxxx__xx_, out bool __xx__x__x_x__xx___x__, bool _x__x_x__x_x_xx_xx_xxx = false)
  {
   // Out parameters must be assigned before the early returns that follow.
   _x__xx__x___xxxx__xx_ = false;
   __xx__x__x_x__xx___x__ = false;

   if (_x___x__xx_xxxx__x__x_._____xxx_x___x_xxx_xxxx)
   {
    // The guard runs only while the holder flag is set. If this check passes, the method returns
    // without changes and both out flags stay false.
    if (___xxx_x__x____xxx_x__x(___xx___x_x___xx_xxxx_))
     return _x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x;

    // These two argument values bypass the three-way check below.
    var isExempt = _x_xx_x_x____x___xx_____ == ___xxx__xx_xxxx___x_xxx("w", "") || _x_xx_x_x____x___xx_____ == ___xxx__xx_xxxx___x_xxx("Ù", "<\u0085\\µ");
    if (_xxx___xx______x_xx_____ && !isExempt)
    {
     var firstCheck = _x_x_x__xxxx_xx__x_x____._x_x______xxx_xx__xx__x_(_x___x__xx_xxxx__x__x_.__x_xxxx_xx_xxx__x_x___(_x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x._xxx_x_x_x_x_xxx____xx));
     var secondCheck = _x_x_x__xxxx_xx__x_x____._x_xx__x_xxx_x__xx_xx__(_x___x__xx_xxxx__x__x_.__x_xxxx_xx_xxx__x_x___(_x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x._xxx_x_x_x_x_xxx____xx));
     var thirdCheck = _x_x_x__xxxx_xx__x_x____.___x__x_x__x___x___x_x_x(_x___x__xx_xxxx__x__x_.__x_xxxx_xx_xxx__x_x___(_x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x._xxx_x_x_x_x_xxx____xx));
     // The non-short-circuit | evaluates all three checks, and any true result returns early.
     if (firstCheck | secondCheck | thirdCheck)
      return _x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x;
    }
   }

   _____x__x__xxxx_x____x();
   // savedState is taken between the two calls and is handed back on the rollback path below.
   var savedState = ___xx___x_x___xx_xxxx_;
   _x____xx___x_xxxx_xx___x();

   // position starts as the holder's current position but may be replaced later, while the
   // holder's own property is still read directly.
   var position = _x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x;
   var lineIndex = position._xxx_x_x_x_x_xxx____xx;

   // Only these two argument values use region handling. The first region containing the position
   // has its target applied, and the method returns right away.
   if (_x_xx_x_x____x___xx_____ == ___xxx__xx_xxxx___x_xxx("7", "Ø¬NfZKù£»È") || _x_xx_x_x____x___xx_____ == ___xxx__xx_xxxx___x_xxx("f", ""))
   {
    if (_x___x__xx_xxxx__x__x_.___x_xx__x_____xx__xxx_(position))
    {
     foreach (var region in _x___x__xx_xxxx__x__x_.__xxx____xxx_xxx_x___x__(position._xxx_x_x_x_x_xxx____xx))
     {
      if (region.___xx_xxx_xxx_x________x(position))
      {
       var target = region._x____xxxx_xx___xxxx__;

       _x__x_x__xx__xxx_x____xx(target);
       ___xxxx__x_x__x_xx_xxxx(__x___x_x_xx_xxx_x__x_x_.______xxxx____x______x__, false, true);

       return _x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x;
      }
     }
    }
   }

   // Line-boundary handling needs the holder's second flag to be false, an argument other than
   // these two values, and a passing check on the line.
   if (!_x_xxxxx_x__x_xx______xx._x_xxx___x_x_x___x_x__x_ && _x_xx_x_x____x___xx_____ != ___xxx__xx_xxxx___x_xxx("®", "¯á\u009DtPpñ\u0083s") && _x_xx_x_x____x___xx_____ != ___xxx__xx_xxxx___x_xxx("³", "uÀ~\u0005^´j3+\u0003ÎOx") && _x___x__xx_xxxx__x__x_.__x_____x__x_x_xxxx_x_xx(lineIndex))
   {
    var lineText = __xx__xxx___x__x_xx_x___._xx_x_x__xxx_x___xxx_x__.__x_xxxx_xx_xxx__x_x___(___xx___x_x___xx_xxxx_._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx);
    var lineLength = lineText.Length;

    var prefix = _x_x_x__xxxx_xx__x_x____._x_xx_x__x______x___xxxx(lineText, out int _, out int _);

    // A found prefix is excluded from the length, so a 10-character line with a 4-character prefix
    // gives 6 for the end-of-line test.
    if (prefix != null)
     lineLength = lineText.Length - prefix.ToString().Length;

    if (position._x____xx_xx___x___x__xxx == 0)
    {
     // At column zero the call runs when the argument does not start with the first value, or does
     // start with the second.
     if (!_x_xx_x_x____x___xx_____.StartsWith(___xxx__xx_xxxx___x_xxx("\u001D", "X.3§ZæNÃ¡âÛ®ý\u008C\u001F\u007Fj"), StringComparison.OrdinalIgnoreCase) ||
      _x_xx_x_x____x___xx_____.StartsWith(___xxx__xx_xxxx___x_xxx(".\u0005", "ª\u001B¯üÂ\u009C\u000525É"), StringComparison.OrdinalIgnoreCase))
     {
      _x_x_x__xx____x__xxx__(position, _x_x_x_x_xxx_______x_x._x__x___xxxx__xx__xx, null);

      // Only this branch replaces position. The end-of-line branch keeps it as it is.
      position = __xx___xxxx____x_x_xx_x_.___xxxx__xxx__xxxxxxxxx(position, 1);
      _x__xx__x___xxxx__xx_ = true;
     }
    }
    else if (position._x____xx_xx___x___x__xxx == lineLength)
    {
     // Mirrors the start-of-line test using EndsWith.
     if (!_x_xx_x_x____x___xx_____.EndsWith(___xxx__xx_xxxx___x_xxx("Ü", ""), StringComparison.OrdinalIgnoreCase) ||
      _x_xx_x_x____x___xx_____.EndsWith(___xxx__xx_xxxx___x_xxx("1\u0008", ""), StringComparison.OrdinalIgnoreCase))
     {
      _x_x_x__xx____x__xxx__(position, _x_x_x_x_xxx_______x_x._x__x___xxxx__xx__xx, null);
      _x__xx__x___xxxx__xx_ = true;
     }
    }
   }

   // A passing check here returns before any range or result exists, although the first out flag
   // may already be true.
   if (_x___x__xx_xxxx__x__x_.___xxxx__xxx_x____x(_x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x, _x_xxxxx_x__x_xx______xx.__x__xx_____xx______x___, true, false))
    return _x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x;

   _xxx_xx_xxx_xx__xx____xx(___xxx__xx_xxxx___x_xxx("", "\u0081\u009C|¾»\u00AD¸"), false);

   __xx___xxxx____x_x_xx_x_ rangeStart = null;
   __xx___xxxx____x_x_xx_x_ rangeEnd = null;

   // The first flag takes priority. When neither flag is set, both bounds stay null and the range
   // steps are skipped.
   if (_x_xxxxx_x__x_xx______xx.__xx_xxx_x_x__x__x_)
   {
    rangeStart = _x_xxxxx_x__x_xx______xx.___xxx___x_x__x_xxxx_xx_;
    rangeEnd = _x_xxxxx_x__x_xx______xx._xx_x____x_x____xxxx_;
   }
   else if (_x_xxxxx_x__x_xx______xx._x_xxx___x_x_x___x_x__x_)
   {
    rangeStart = _x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x;
    rangeEnd = _x_xxxxx_x__x_xx______xx.__x__xx_____xx______x___;
   }

   __xx___xxxx____x_x_xx_x_ result = null;
   var inserted = false;

   // The mapping branch needs the optional flag and the first range flag both false, and every
   // condition on __xx__xxx___x__x_xx_x___ to hold.
   if (!_x__x_x__x_x_xx_xx_xxx && !_x_xxxxx_x__x_xx______xx.__xx_xxx_x_x__x__x_ && __xx__xxx___x__x_xx_x___.__x___xx__x____xx_xxxxx && _x___x__xx_xxxx__x__x_.___x___xx______x____xx__(__xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_) && !_x___x__xx_xxxx__x__x_.___xxx__x_____x_x___xx_(__xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, __xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx, out _))
   {
    if (rangeStart != null)
    {
     // Content is taken and applied before the result only when a range exists.
     var content = __xx__xxx___x__x_xx_x___._xxx_xx_x_x__x_xx_x_x___.__x___xx__x_____x_xx_x_(__xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__, out var contentState, false, false, false);

     __xx__xxx___x__x_xx_x___._xxx_xx_x_x__x_xx_x_x___.__xx_xxxxx______xx_x_(__xx__xxx___x__x_xx_x___, content, contentState, null, null, false);
    }

    // Four argument values get special handling, two of them from _x_x_x__xxxx_xx__x_x____.
    if (_x_xx_x_x____x___xx_____ == ___xxx__xx_xxxx___x_xxx("á", "kWÈ`?fê%\u000Bæ²") ||
        _x_xx_x_x____x___xx_____ == ___xxx__xx_xxxx___x_xxx("I", "%4O\u009Bß") ||
        _x_xx_x_x____x___xx_____ == _x_x_x__xxxx_xx__x_x____.__xxx__x_x___xxx_______x ||
        _x_xx_x_x____x___xx_____ == _x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx)
    {
     if (_x___x__xx_xxxx__x__x_.__x_____x__x_x_xxxx_x_xx(__xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx) &&
      !_x___x__xx_xxxx__x__x_._x__xxxxxx_x___x____x___(__xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, __xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx))
     {
      result = _x___x__xx_xxxx__x__x_.__x_xxxx____x__x__xx__x_(position, _x_xx_x_x____x___xx_____, ___xx___x_x___xx_xxxx_, out _, out inserted, false);
     }
     else
     {
      // In this sub-branch the result comes from replacementState, and inserted stays false.
      var replacement = __xx__xxx___x__x_xx_x___._xxx_xx_x_x__x_xx_x_x___.____x___xxx_x_x___xxx_x(_x_xx_x_x____x___xx_____, __xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__, out var replacementState);
      __xx__xxx___x__x_xx_x___._xxx_xx_x_x__x_xx_x_x___.__xx_xxxxx______xx_x_(__xx__xxx___x__x_xx_x___, replacement, null, null, null, false);
      result = replacementState.___xx___x__x_xx__xx_x_x_;
     }
    }
    else
    {
     result = _x___x__xx_xxxx__x__x_.__x_xxxx____x__x__xx__x_(position, _x_xx_x_x____x___xx_____, ___xx___x_x___xx_xxxx_, out _, out inserted, false);
    }
   }
   else
   {
    if (rangeStart != null)
    {
     var currentState = ___xx___x_x___xx_xxxx_;

     _x__x_x__xx__xxx_x____xx(rangeStart);
     // The range operation runs first, and then position is recomputed from both bounds, so the
     // next call sees the position after that operation.
     _x___x__xx_xxxx__x__x_.__xx_xxx__xxxxxxx_x_x__(rangeStart, rangeEnd, currentState, out _, false);

     position = position._x_x_x_______x_xxxxxx_(rangeStart, rangeEnd);
    }

    // Both calls take identical arguments. Only the optional flag picks between them.
    if (!_x__x_x__x_x_xx_xx_xxx)
    {
     result = _x___x__xx_xxxx__x__x_.__x_xxxx____x__x__xx__x_(position, _x_xx_x_x____x___xx_____, ___xx___x_x___xx_xxxx_, out _, out inserted, false);
    }
    else
    {
     result = _x___x__xx_xxxx__x__x_._x__x_x_x_xxx_x_____x__x(position, _x_xx_x_x____x___xx_____, ___xx___x_x___xx_xxxx_, out _, out inserted, false);
    }
   }

   // OR keeps a true value set earlier, such as from the line-boundary step.
   _x__xx__x___xxxx__xx_ = _x__xx__x___xxxx__xx_ | inserted;

   // The result is post-processed and then applied through the same method used for region
   // targets.
   result = __xx__xxx___x__x_xx_x___._x_____xxxxxx_xx____x_(result,
    __x_x___x_xx_xx_____x_x._xx__x_xx___x_x__x__x___, _xxx___xx______x_xx_____, false, false, false);

   _x__x_x__xx__xxx_x____xx(result);

   _x_xxxxx_x__x_xx______xx.__x__xxxxxx_x_xxx__xx_x = true;

   _______x_xxx____x_xx___(___xxx__xx_xxxx___x_xxx("r,:5%*1\t\u000B\u000EÓíÿúüÇÂÜÞ\u0093¢¢°¿\u0097\u0083\u009E\u0096", "+úø\u001C®²<\u0086"));

   _xx_________xx_xx_x_xx._xx__x__x__xxxxxxxxxxx__ = true;
   _xxx___xxx__x_x_xx____x_();

   if (__xx__xxx___x__x_xx_x___._xxxx_xx_x__x_xx_x_xx__)
   {
    // If any entry has a count above 1, the changes are undone and the argument is retried.
    foreach (var entry in _xxxxx_xxxxxx___x__x__x_(0, false, -1))
    {
     if (entry._xxxxxx__xx_xxxxx_____x_ > 1)
     {
      _x__xx__x___xxxx__xx_ = true;

      // The undo calls pass savedState, which was taken before the main changes.
      _x___x__xx_xxxx__x__x_._x___xxxx_x__xxx_x_x_xx(___xx___x_x___xx_xxxx_, ___x_xx__x_x__x_xxxxxx_);
      _x_xxxxx_x__x_xx______xx.________x_x__x_xx____xx_(savedState);
      _x___x__xx_xxxx__x__x_.______x__x__x__xxxx();

      // The retry drops the last character, so "abc" becomes "ab". Each level is shorter, and a
      // one-character argument returns position instead. The retry's out flags are discarded, so
      // the caller sees the first flag true and the second false.
      if (_x_xx_x_x____x___xx_____.Length > 1)
       return __xx__xxxxxx_x___xx_x__x(_x_xx_x_x____x___xx_____.Substring(0, _x_xx_x_x____x___xx_____.Length - 1), out _, out _, false);
      return position;
     }
    }
   }

   if (_____x__x__x_x_xxxxxx_x.____xx_x________xxxxxx)
    __xx_xxx_____xxx_x_x___x(___xx___x_x___xx_xxxx_, false, true);

   if (!_x__x_x__x_x_xx_xx_xxx)
   {
    // The second out flag is first assigned by this call and becomes true when s is non-null.
    var s = _x____x__x_xxx_x_____xx(_x_xx_x_x____x___xx_____, ___xx___x_x___xx_xxxx_, out _, out __xx__x__x_x__xx___x__);

    if (s != null)
    {
     _x__xx__x___xxxx__xx_ = true;
     __xx__x__x_x__xx___x__ = true;
     var pending = new Stack<string>();

     // Items are collected while the flag holds. Each is passed on and pushed, so popping later
     // replays them in reverse order of collection.
     while (_x___x__xx_xxxx__x__x_._xxx_x_xx_x_______x_____)
     {
      var pendingItem = _x___x__xx_xxxx__x__x_._x_x__x_xxx__x__xxxxx_;
      _______x_xxx____x_xx___(pendingItem);
      pending.Push(pendingItem);
     }

     if (s == ___xxx__xx_xxxx___x_xxx("18", "\u0007óXÁ\u00ADCh\u001Fß") + _xx_____xxxxxxx__x_xxx._xxxx_x_xxx_xxx_xx_xxxx_ + ___xxx__xx_xxxx___x_xxx("ÒÙ", ""))
     {
      var rmp_ = ___xxx__xx_xxxx___x_xxx("!\u00A0×¶", "\u000ES?Ü¿ÚÖþú#}0\u0087á\u008FÂéÓ\u008F");
      // rmst_ sits rmp_.Length columns before the current column on the same line. With column 20
      // and a 4-character rmp_, rmst_ is 16, rmin_ is 18, and rmed_ is 14 plus s.Length.
      var rmst_ = new __xx___xxxx____x_x_xx_x_(_x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x._xxx_x_x_x_x_xxx____xx,
       _x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x._x____xx_xx___x___x__xxx - rmp_.Length);
      var rmin_ = new __xx___xxxx____x_x_xx_x_(_x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x._xxx_x_x_x_x_xxx____xx, rmst_._x____xx_xx___x___x__xxx + 2);
      var rmed_ = new __xx___xxxx____x_x_xx_x_(_x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x._xxx_x_x_x_x_xxx____xx,
       rmst_._x____xx_xx___x___x__xxx + s.Length - 2);

      _x_____x__x__x__xx__(s, rmst_, _x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x, out _, false);
      // After s replaces text from rmst_ to the current position, the span between rmin_ and
      // rmed_, two columns inside each end, is passed on with true.
      __xx__xxx___x__x_xx_x___._xxx__xxxxxx________x_x_(rmin_, rmed_, true);
     }
     else
     {
      // Otherwise s covers the line from column 0 up to the current position.
      _x_____x__x__x__xx__(s, new __xx___xxxx____x_x_xx_x_(_x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x._xxx_x_x_x_x_xxx____xx, 0), _x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x, out _, false);
     }

     // Collected items are fed back one at a time, most recent first.
     while (pending.Count > 0)
      _xxx_xx_xxx_xx__xx____xx(pending.Pop(), false);
    }
   }

   // The final call runs on every path that reaches the normal return.
   ____x_xx___xx__xxx___xx_(false, true);

   return result;
  }

  #endregion
 }
}
