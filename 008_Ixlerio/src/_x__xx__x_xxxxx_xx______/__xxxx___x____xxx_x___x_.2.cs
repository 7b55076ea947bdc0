using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixlerio._x__xx__x_xxxxx_xx______
{
  public partial class __xxxx___x____xxx_x___x_
  {
    /// <summary>
    /// Removes the first entry whose position equals the argument and reports whether one was
    /// found. Removing an entry of kind ____x___x____xx_xx__xx also calls ____xx_x_xx_xx__xx__x_x.
    /// The loop stops once it passes the position, so a list out of order can make it miss a match.
    /// </summary>
    private bool __x___xxx_______x_xx_(int position)
    {
      bool removed = false;
      for (int index = 0; index < this._x___xx__xx_x__x__xxx__.Count; ++index)
      {
        if (this._x___xx__xx_x__x__xxx__[index].__x_____xxxx_xx_x____xx == position)
        {
          // The kind is read before Remove, because the entry is no longer at this index after
          // removal.
          bool flag = this._x___xx__xx_x__x__xxx__[index]._x__x_xx_x_xx__x____x__ == __xx_x_xxx__xxx_xx_x__._____x___x____xx_xx__xx;
          this._x___xx__xx_x__x__xxx__.Remove(this._x___xx__xx_x__x__xxx__[index]);
          removed = true;
          if (!flag)
            break;
          this.____xx_x_xx_xx__xx__x_x();
          break;
        }
        if (this._x___xx__xx_x__x__xxx__[index].__x_____xxxx_xx_x____xx > position)
          break;
      }
      return removed;
    }

    /// <summary>
    /// Clears one flag on the section; the Dictionary indexer throws KeyNotFoundException for an
    /// unknown Guid.
    /// </summary>
    public void __x_xxx__xx__xx__x_(Guid _x_xxxxx__xx____x__xx_x)
    {
      this._x_x_xx_xxxx___x_xx__xx[_x_xxxxx__xx____x__xx_x].__x__x___xxxx_x__xx_x___ = false;
    }

    /// <summary>
    /// Moves every entry position and every value in the int list that is at or past fromPosition
    /// by offset. For example, with fromPosition 5 and offset 2, values 3, 5 and 8 become 3, 7 and
    /// 10. A negative offset moves them back.
    /// </summary>
    private void _x_x_x_xx____x_xxx__xx__(int fromPosition, int offset)
    {
      for (int index = 0; index < _x___xx__xx_x__x__xxx__.Count; ++index)
      {
        if (_x___xx__xx_x__x__xxx__[index].__x_____xxxx_xx_x____xx >= fromPosition)
          _x___xx__xx_x__x__xxx__[index].__x_____xxxx_xx_x____xx += offset;
      }
      // Builds a new list and swaps the reference rather than editing values in place, because
      // foreach cannot assign to its loop variable.
      List<int> shifted = new List<int>();
      foreach (int value in this.______xxx_x_xx___xxx_xxx)
      {
        int newValue;
        if ((newValue = value) >= fromPosition)
          newValue += offset;
        shifted.Add(newValue);
      }
      this.______xxx_x_xx___xxx_xxx = shifted;
    }

    /// <summary>
    /// Recomputes every entry's state in one pass. Entries of kind _xxxx____xxx_x_xx__xx_ alternate
    /// between opening and closing states. All other entries become inside while a pair is open and
    /// outside otherwise. For example, pair entries at 2, 5 and 9 with others at 3, 6 and 10 give
    /// open, inside, close, outside, open, inside. Then the clean-up below runs, because 9 was left
    /// unmatched.
    /// </summary>
    private void _x___x__xx__x_xx_x____()
    {
      bool flag = false;
      int index1 = -1;
      for (int index2 = 0; index2 < this._x___xx__xx_x__x__xxx__.Count; ++index2)
      {
        ___xx_xxx__xx__xx__x_x_x marker = this._x___xx__xx_x__x__xxx__[index2];
        if (marker._x__x_xx_x_xx__x____x__ == __xx_x_xxx__xxx_xx_x__._xxxx____xxx_x_xx__xx_)
        {
          marker._x_x_xx_x_x_x_x__xxx_x_ = flag ? _x_xxx_xx__xx___x_____._x_x___xxx_xx__x_xx_x_x : _x_xxx_xx__xx___x_____._xxx_xx_x_xxx___x___xxx;
          flag = !flag;
          index1 = index2;
        }
        else if (flag)
          marker._x_x_xx_x_x_x_x__xxx_x_ = _x_xxx_xx__xx___x_____.___x_x_xx__xx___x__x_x_x;
        else
          marker._x_x_xx_x_x_x_x__xxx_x_ = _x_xxx_xx__xx___x_____.__x_xx___x_x__xxx______;
      }
      // An opening entry with no closing partner is demoted to the inside state, and every entry
      // after it is set to outside, so an unmatched opener never starts a region.
      if (flag)
      {
        this._x___xx__xx_x__x__xxx__[index1]._x_x_xx_x_x_x_x__xxx_x_ = _x_xxx_xx__xx___x_____.___x_x_xx__xx___x__x_x_x;
        for (int index2 = index1 + 1; index2 < this._x___xx__xx_x__x__xxx__.Count; ++index2)
        {
          this._x___xx__xx_x__x__xxx__[index2]._x_x_xx_x_x_x_x__xxx_x_ = _x_xxx_xx__xx___x_____.__x_xx___x_x__xxx______;
        }
      }
      // Clears the flag that marks the states as out of date.
      this._xxxxxxxxx__x_xx_____xx_ = false;
    }

    /// <summary>
    /// True when the position lies strictly inside a region bounded by entries of kind
    /// _xxxx____xxx_x_xx__xx_; see the shared test below.
    /// </summary>
    public bool __x_xx__x___xx___x__x__(int __xx_xxx_xxx_xx_x__xx_)
    {
      return this.__xx_x___xxx__xx__x_x_xx(__xx_xxx_xxx_xx_x__xx_, __xx_x_xxx__xxx_xx_x__._xxxx____xxx_x_xx__xx_);
    }

    public bool __xx___xxx__xxx___x_xxxx(int ______xx__x_x_xx__xxx_x)
    {
      return this.__xx_x___xxx__xx__x_x_xx(______xx__x_x_xx__xxx_x, __xx_x_xxx__xxx_xx_x__._xx_xxx___x_xxx_xxx____x);
    }

    public bool _xx__xxx_xxxx_____xxxxxx(_xx_x________x___xxxxx_x _xx_________xxx__x__xx_x, out _x__xx__xx__xx_xxx__xxx_ _x__xxxxx__xx____x_xx_xx)
    {
      return this.__xxx_x__xx__x__xx____(_xx_________xxx__x__xx_x, _xx_________xxx__x__xx_x, out _x__xxxxx__xx____x_xx_xx);
    }

    /// <summary>
    /// Finds a regex group-2 match on one line that covers both points. It fails when the feature
    /// flag is off, when the points are on different lines, or when the line is inside a paired
    /// region. The line number is passed as the position, which shows that entry positions are line
    /// indexes.
    /// </summary>
    public bool __xxx_x__xx__x__xx____(_xx_x________x___xxxxx_x ___x___xxxx_x__x___xx__, _xx_x________x___xxxxx_x _xxxx_x__xxxxxxx_______x, out _x__xx__xx__xx_xxx__xxx_ ___xx_xxxxx_____x___xxx)
    {
      if (!this.__x_x_xx_xxxx___xxxxxxx_ || ___x___xxxx_x__x___xx__.____x_x___x__xxxxx_x_x_ != _xxxx_x__xxxxxxx_______x.____x_x___x__xxxxx_x_x_ || this.__x_xx__x___xx___x__x__(___x___xxxx_x__x___xx__.____x_x___x__xxxxx_x_x_))
      {
        ___xx_xxxxx_____x___xxx = null;
        return false;
      }
      string input = this.__xx____x_xxxxxx_x_xx_x_(___x___xxxx_x__x___xx__.____x_x___x__xxxxx_x_x_);
      foreach (System.Text.RegularExpressions.Match match in _x_____xxxx_xxx___x__xx_._xxx__xxx______x_xx__xx_.Matches(input))
      {
        // The span runs from the group's start index to just past its last character, so the end
        // column is exclusive.
        int start = match.Groups[2].Index;
        int index = start + match.Groups[2].Length;
        // The first match whose span starts at or before the first column and ends at or after the
        // second column wins. Any later matches are ignored.
        if (start <= ___x___xxxx_x__x___xx__.______xxx___x__x__x__x_x && index >= _xxxx_x__xxxxxxx_______x.______xxx___x__x__x__x_x)
        {
          ___xx_xxxxx_____x___xxx = new _x__xx__xx__xx_xxx__xxx_(new _xx_x________x___xxxxx_x(___x___xxxx_x__x___xx__.____x_x___x__xxxxx_x_x_, start), new _xx_x________x___xxxxx_x(___x___xxxx_x__x___xx__.____x_x___x__xxxxx_x_x_, index));
          return true;
        }
      }
      ___xx_xxxxx_____x___xxx = null;
      return false;
    }

    /// <summary>
    /// For two different points, it succeeds only when the text between them has no match for the
    /// second regex. For a single point, the column must lie from numArray[1] up to, but not
    /// including, numArray[Length - 2]. Both lines must pass the kind _xx_xxx___x_xxx_xxx____x test
    /// first.
    /// </summary>
    public bool _x_xx_xxxxxxx_x_x____x_(_xx_x________x___xxxxx_x _xxxxx__x_x_x_xx_xxx, _xx_x________x___xxxxx_x ___x_xx_xx___x_x_x_x_)
    {
      if (!this.__x_x_xx_xxxx___xxxxxxx_ || !this.__xx___xxx__xxx___x_xxxx(_xxxxx__x_x_x_xx_xxx.____x_x___x__xxxxx_x_x_) || !this.__xx___xxx__xxx___x_xxxx(___x_xx_xx___x_x_x_x_.____x_x___x__xxxxx_x_x_))
        return false;
      if (_xxxxx__x_x_x_xx_xxx != ___x_xx_xx___x_x_x_x_)
      {
        string input = this.__x___xx_xxxxxxx____x_(_xxxxx__x_x_x_xx_xxx, ___x_xx_xx___x_x_x_x_, false);
        return _x_____xxxx_xxx___x__xx_._____x_xxx__xxx_x_x_xxx_.Matches(input).Count == 0;
      }
      int[] numArray = _x_____xxxx_xxx___x__xx_._x__x_xxx____x____xxxxxx(__xx____x_xxxxxx_x_xx_x_(_xxxxx__x_x_x_xx_xxx.____x_x___x__xxxxx_x_x_), true);
      if (_xxxxx__x_x_x_xx_xxx.______xxx___x__x__x__x_x < numArray[1] || _xxxxx__x_x_x_xx_xxx.______xxx___x__x__x__x_x >= numArray[numArray.Length - 2])
        return false;
      return true;
    }

    public bool ___x_xxxx__xx__x_xxxx_xx(int _____xxxxx_x___x____x_x_)
    {
      return this.__xx_x___xxx__xx__x_x_xx(_____xxxxx_x___x____x_x_, __xx_x_xxx__xxx_xx_x__._____x___x____xx_xx__xx);
    }

    /// <summary>
    /// Walks the entries up to and including the first one at or past the position, keeping a range
    /// [num1, num2] from entries of the given kind. An opening state starts the range just after
    /// its position. A closing state ends it just before its position. An outside state narrows it
    /// to its own position. For example, with an opener at 4 and a closer at 9, querying 6 gives
    /// [5, 8], which is true; querying 4 stops at the opener with num1 5, which is false.
    /// </summary>
    private bool __xx_x___xxx__xx__x_x_xx(int position, __xx_x_xxx__xxx_xx_x__ kind)
    {
      if (!this.__x_x_xx_xxxx___xxxxxxx_)
        return false;
      // Both bounds start at int.MaxValue, so with no matching entry the test is false for any
      // position below int.MaxValue.
      int num1 = int.MaxValue;
      int num2 = int.MaxValue;
      for (int index = 0; index < this._x___xx__xx_x__x__xxx__.Count; ++index)
      {
        ___xx_xxx__xx__xx__x_x_x marker = this._x___xx__xx_x__x__xxx__[index];
        if (marker._x__x_xx_x_xx__x____x__ == kind)
        {
          if (marker._x_x_xx_x_x_x_x__xxx_x_ == _x_xxx_xx__xx___x_____.__x_xx___x_x__xxx______)
            num1 = num2 = marker.__x_____xxxx_xx_x____xx;
          else if (marker._x_x_xx_x_x_x_x__xxx_x_ == _x_xxx_xx__xx___x_____._xxx_xx_x_xxx___x___xxx)
          {
            num1 = marker.__x_____xxxx_xx_x____xx + 1;
            num2 = int.MaxValue;
          }
          else if (marker._x_x_xx_x_x_x_x__xxx_x_ == _x_xxx_xx__xx___x_____._x_x___xxx_xx__x_xx_x_x)
            num2 = marker.__x_____xxxx_xx_x____xx - 1;
        }
        if (marker.__x_____xxxx_xx_x____xx >= position)
          break;
      }
      return position >= num1 && !(position > num2);
    }

    /// <summary>
    /// True only when an entry sits exactly at the position and has kind _xxxxxxx_xxx___xxx_____x.
    /// Because of the ascending order, the scan gives up as soon as it passes the position.
    /// </summary>
    public bool _xxxxx_x__xx___x_xx_xx(int __x_xxxx______xxx_____xx)
    {
      for (int index = 0; index < this._x___xx__xx_x__x__xxx__.Count; ++index)
      {
        ___xx_xxx__xx__xx__x_x_x marker = this._x___xx__xx_x__x__xxx__[index];
        if (marker.__x_____xxxx_xx_x____xx == __x_xxxx______xxx_____xx)
        {
          if (marker._x__x_xx_x_xx__x____x__ == __xx_x_xxx__xxx_xx_x__._xxxxxxx_xxx___xxx_____x)
            return true;
          return false;
        }
        if (marker.__x_____xxxx_xx_x____xx > __x_xxxx______xxx_____xx)
          return false;
      }
      return false;
    }

    /// <summary>
    /// Collects the positions of kind _xx_xxx___x_xxx_xxx____x entries whose line lies between the
    /// two points' lines, both ends included. The out list is always a new list, which is empty
    /// when nothing matches, and it keeps the entry list's order.
    /// </summary>
    public void _____x_x___xxx__xxx_x_x(_xx_x________x___xxxxx_x __xxx__xxxx__x______xx, _xx_x________x___xxxxx_x ____xxx_xx______xx, out List<int> __x____x_x______xx__xx_)
    {
      List<___xx_xxx__xx__xx__x_x_x> all = this._x___xx__xx_x__x__xxx__.FindAll(item => item._x__x_xx_x_xx__x____x__ == __xx_x_xxx__xxx_xx_x__._xx_xxx___x_xxx_xxx____x);
      __x____x_x______xx__xx_ = new List<int>();
      foreach (___xx_xxx__xx__xx__x_x_x marker in all)
      {
        if (marker.__x_____xxxx_xx_x____xx >= __xxx__xxxx__x______xx.____x_x___x__xxxxx_x_x_ && marker.__x_____xxxx_xx_x____xx <= ____xxx_xx______xx.____x_x___x__xxxxx_x_x_)
          __x____x_x______xx__xx_.Add(marker.__x_____xxxx_xx_x____xx);
      }
    }

    public bool ____xxxxxxxxx_x___xxx__
    {
      get
      {
        // Reports false while ____x___x__x_xxx_x_ is set, whatever the component says.
        return !this.____x___x__x_xxx_x_ && this._xx____xx___xx__xx_xxx.__xxxx___xx_____x_x_x;
      }
    }

    public bool _xx___x___x_xxx__x___x
    {
      get
      {
        return !this.____x___x__x_xxx_x_ && this._xx____xx___xx__xx_xxx._xx_x_xxx___x_x_xx_xxx_;
      }
    }

    public bool _x__x__x____x_x___x
    {
      get
      {
        return this._xx____xx___xx__xx_xxx.____xx__xx_xx__xxx_xxx_;
      }
    }

    public string ____xxx_xxxx__xxxx______
    {
      get
      {
        return this._xx____xx___xx__xx_xxx.__xxxx_xx_x____x___xxx__;
      }
    }

    /// <summary>
    /// Does nothing while ____x___x__x_xxx_x_ is set; otherwise the callback is passed to the
    /// component.
    /// </summary>
    public void ____xx____x_xx_x___xxxxx(_xxxxx_xx_____x__ __x___xx__x__x_____x_, Action<_xxxxx_xx_____x__> _xx__xx__x_xxxxxxxx___xx)
    {
      if (this.____x___x__x_xxx_x_)
        return;
      this._xx____xx___xx__xx_xxx.__xx__xx_x_x___xx__x__(__x___xx__x__x_____x_, _xx__xx__x_xxxxxxxx___xx);
    }

    public void _x__x___xx__xx____x_x__()
    {
      this._xx____xx___xx__xx_xxx._x_x_xxxxxxx_x_x______();
    }

    public void ___xxxx_xxx_xx__xxx_xx__(_xxxxx_xx_____x__ _x_xxxxx_x_____xxxxxx_x, Action<_xxxxx_xx_____x__> __x_x____x_x__x__x__x)
    {
      if (this.____x___x__x_xxx_x_)
        return;
      this._xx____xx___xx__xx_xxx._xxxx_x_xx_x_x_xxxx_x(_x_xxxxx_x_____xxxxxx_x, __x_x____x_x__x__x__x);
    }

    public string _xx__xxx____xxx_xx_xx__x { get; private set; }

    public bool _xx_x_x_xx_x_x__xxx_xx(Guid _xx__xxx____xxx_x_x_xxx)
    {
      return this._x_x_xx_xxxx___x_xx__xx.ContainsKey(_xx__xxx____xxx_x_x_xxx);
    }

    /// <summary>
    /// With no sections yet, the new section gets no anchor and is appended. Otherwise it goes
    /// after the last header's section. The dictionary check keeps the last-header property, which
    /// throws when no header exists, from being read on an empty buffer.
    /// </summary>
    public Guid __xxxxxxxx__x__xxx_xx_xx(
      int _xx__xxx_xxx_x_xx_x__x,
      Guid? ___x_xx_xxxxxx_xx___xxxx = null)
    {
      if (this._x_x_xx_xxxx___x_xx__xx.Count == 0)
        return this.______________x_xxx____(null, _xx__xxx_xxx_x_xx_x__x, ___x_xx_xxxxxx_xx___xxxx);
      return this.______________x_xxx____(this._xx_xxx__xx_x____xxx___, _xx__xxx_xxx_x_xx_x__x, ___x_xx_xxxxxx_xx___xxxx);
    }

    /// <summary>
    /// Registers a new section object under its Guid; Dictionary.Add throws on a duplicate key.
    /// With no anchor, a header line and an empty line are appended directly, and an event reports
    /// the change. With an anchor, header text is inserted at the anchor section's end, and the
    /// anchor's flag is cleared if it was not already set. The new section's flag is always cleared
    /// before its Guid is returned.
    /// </summary>
    public Guid ______________x_xxx____(
      Guid? _x_x_xxx___xxxxx_xx__x_x,
      int __xxx_xxx__x_x___xx_xxxx,
      Guid? __x__xxxxxxxxx_x___x_xx = null)
    {
      _x_x_xx_x_xx__x_x_x_x_ section = new _x_x_xx_x_xx__x_x_x_x_(__xxx_xxx__x_x___xx_xxxx, __x__xxxxxxxxx_x___x_xx);
      this._x_x_xx_xxxx___x_xx__xx.Add(section.__x__xx_xx____x___xx__x, section);
      if (!_x_x_xxx___xxxxx_xx__x_x.HasValue)
      {
        this._xx_xxxxx_x_xx_x_____x__.Add(string.Format("{0}{1}", '\uF405', section.__x__xx_xx____x___xx__x));
        this._xx_xxxxx_x_xx_x_____x__.Add("");
        // Two entries are added so this list stays the same length as the line list after the two
        // lines appended above.
        this._xx_x_xxx___xxx_x_x_xx_x.Add(new __x__x_x_xx__xxxx__xxx__(_xxxxxxxxxxxx___x__x__x.___x_x____xx_x___x_x__xx, 0, 0));
        this._xx_x_xxx___xxx_x_x_xx_x.Add(new __x__x_x_xx__xxxx__xxx__(_xxxxxxxxxxxx___x__x__x.___x_x____xx_x___x_x__xx, 0, 0));
        // Count - 2 is the index of the header line just added, since the empty line follows it.
        this._x___xx__xx_x_x_xxx_x_(this._xx_xxxxx_x_xx_x_____x__.Count - 2);
        this.__xx__x_xx___xxx__xx____?.Invoke(this, new _x__xxxx_xx__xxxx___xx__(_xxxxxxx____xx_xx_xx_x__._xxxx_xx___xx___xx_xx_xx, 0, 2, true, true, __x___x____x_x___xxxx__x.___xx__x_x___xxx_x_xx__x, new _xxxxx_xx_____x__(new ___xxxxx_x____x_xxxxxxxx())));
      }
      else
      {
        // The anchor's flag is read before the insert, because the insert itself may change it.
        bool flag = this._xx__x__xx__x___x__x___(_x_x_xxx___xxxxx_xx__x_x.Value);
        _xx_x________x___xxxxx_x start;
        _xx_x________x___xxxxx_x end;
        this._______xx__xxxx_xx_xx_x_(_x_x_xxx___xxxxx_xx__x_x.Value, false, out start, out end);
        bool result1;
        bool result2;
        this._xxx__xxxxx______xx_(end, ___xx_x_xxxxx_x_xx_xx__(":", "°kiª5lùÇ\u0003\u0007¥_)") + string.Format("{0}{1}", '\uF405', section.__x__xx_xx____x___xx__x) + ___xx_x_xxxxx_x_xx_xx__("\u0012", "´Ïê¨Ð´òûèô"), new _xxxxx_xx_____x__(new ___xxxxx_x____x_xxxxxxxx()), out result1, out result2);
        if (!flag)
          this.__x_xxx__xx__xx__x_(_x_x_xxx___xxxxx_xx__x_x.Value);
      }
      section.__x__x___xxxx_x__xx_x___ = false;
      return section.__x__xx_xx____x___xx__x;
    }

    /// <summary>
    /// Returns a section's text from the line after its header to the end of its last line, passed
    /// through ___xx__xx_x__x__x___x__x.
    /// </summary>
    public string __x_xx___x__x__xx_x(Guid _x_xxxxxxxxxx__xx_x)
    {
      _xx_x________x___xxxxx_x start;
      _xx_x________x___xxxxx_x end;
      this._______xx__xxxx_xx_xx_x_(_x_xxxxxxxxxx__xx_x, false, out start, out end);
      string text = this.__x___xx_xxxxxxx____x_(start, end, true);
      return this.___xx__xx_x__x__x___x__x(text);
    }

    /// <summary>
    /// Returns the text of the matched span around the point, or a fixed fallback string when no
    /// span covers it.
    /// </summary>
    public string __x____xxx____xx___x_(_xx_x________x___xxxxx_x _x___xxxx___xx___xxx_x)
    {
      _x__xx__xx__xx_xxx__xxx_ part;
      if (this._xx__xxx_xxxx_____xxxxxx(_x___xxxx___xx___xxx_x, out part))
        return this.__x___xx_xxxxxxx____x_(part._xxxx_xx___x_x__x___xx__, part.___x_xx_x_xxxx___xxxxxxx, false);
      return ___xx_x_xxxxx_x_xx_xx__("hMGRa<*.)D\u0005\u001D\r\u00A0ááàòÇ\u0084\u009F\u0096", "Æ\n}ÖÉûÐî\u0003;Å");
    }

    public List<_xx_x________x___xxxxx_x> ___xxx_xx_xxx___xxxx___(Guid _xxxxxxx____xxxx_xxx_x_x)
    {
      List<_xx_x________x___xxxxx_x> positions = new List<_xx_x________x___xxxxx_x>();
      _xx_x________x___xxxxx_x start;
      _xx_x________x___xxxxx_x end;
      this._______xx__xxxx_xx_xx_x_(_xxxxxxx____xxxx_xxx_x_x, false, out start, out end);
      for (int line = start.____x_x___x__xxxxx_x_x_; line <= end.____x_x___x__xxxxx_x_x_; ++line)
      {
        string str = this.__xx____x_xxxxxx_x_xx_x_(line);
        int index = -1;
        while (true)
        {
          index = str.IndexOf('\uF407', index + 1);
          if (index == -1)
            break;
          positions.Add(new _xx_x________x___xxxxx_x(line, index));
          index = str.IndexOf('\uF407', index + 1);
          if (index == -1)
            throw new Exception(___xx_x_xxxxx_x_xx_xx__("ëÄÇÈ«§·÷\u009A\u0097\u0083\u0083ªmzycwJBgU&/#3\u001E\u000C\n\0\u0018ãóëç¼ÊÄ\u0091ÔÖ¨¨ô", "Õ¯EÛw\u0093") + string.Format("{0}", line));
        }
      }
      return positions;
    }

    public void _x___xx____x_xxx_x_xx__x(Guid _xxxx___x______x___xxx_x, string ___x_x_xx_xx__xxxx_xxxx_)
    {
      // The lock makes the delete, insert and component updates one unit against other callers
      // that take the same lock.
      lock (this.__x__xxxx_x_xx___x__)
      {
        if (___x_x_xx_xx__xxxx_xxxx_ == null)
          ___x_x_xx_xx__xxxx_xxxx_ = "";
        _xx_x________x___xxxxx_x start;
        _xx_x________x___xxxxx_x end;
        this._______xx__xxxx_xx_xx_x_(_xxxx___x______x___xxx_x, false, out start, out end);
        bool result1;
        // Deletes the old section body before the new text is inserted at the same start point.
        this._xxxx_x_xxx_____xxxx___x(start, end, __x___x____x_x___xxxx__x.___xx__x_x___xxx_x_xx__x, new _xxxxx_xx_____x__(new ___xxxxx_x____x_xxxxxxxx()), out result1, false);
        ___x_x_xx_xx__xxxx_xxxx_ = ___x_x_xx_xx__xxxx_xxxx_.Replace(___xx_x_xxxxx_x_xx_xx__("Ãß", "w\u00AD]L¾QK"), ___xx_x_xxxxx_x_xx_xx__("å", "\u000B\u0005#¼\u001CJµ4è·Wó"));
        bool result2;
        this._xxx__xxxxx______xx_(start, ___x_x_xx_xx__xxxx_xxxx_, new _xxxxx_xx_____x__(new ___xxxxx_x____x_xxxxxxxx()), out result1, out result2);
        this.______x__x_________xx_x_(_xxxx___x______x___xxx_x);
        this._x_x_xx_xxxx___x_xx__xx[_xxxx___x______x___xxx_x].__x__x___xxxx_x__xx_x___ = false;
        // The component is told about the old range first. The bounds are then found again,
        // because the new text may have a different number of lines.
        this._xx____xx___xx__xx_xxx._xxxxxx_xx_xx_x___x_xx__(start, end);
        _xx_x________x___xxxxx_x newStart;
        _xx_x________x___xxxxx_x newEnd;
        this._______xx__xxxx_xx_xx_x_(_xxxx___x______x___xxx_x, false, out newStart, out newEnd);
        int num = newEnd.____x_x___x__xxxxx_x_x_ - end.____x_x___x__xxxxx_x_x_;
        if (num == 0)
          return;
        this._xx____xx___xx__xx_xxx._____xx_x____xx___x__x(start, num);
      }
    }

    public _xx_x________x___xxxxx_x _x__xxxxx_x_xx__x__x_xx_(Guid _x_xxx___xx____xxx_x__xx)
    {
      _xx_x________x___xxxxx_x start;
      _xx_x________x___xxxxx_x end;
      // Passes true so the search returns as soon as the header is found and skips the scan for
      // the section end.
      this._______xx__xxxx_xx_xx_x_(_x_xxx___xx____xxx_x__xx, true, out start, out end);
      return start;
    }

    public _xx_x________x___xxxxx_x _xx__x___xxxx__x__xx_(Guid _x__xx_xx__x_xx_xx_xx_xx)
    {
      _xx_x________x___xxxxx_x start;
      _xx_x________x___xxxxx_x end;
      this._______xx__xxxx_xx_xx_x_(_x__xx_xx__x_xx_xx_xx_xx, false, out start, out end);
      return end;
    }

    /// <summary>
    /// Finds a section's bounds. The start is the line after its header at column 0. The end is the
    /// last line before the next header, or the buffer's last line, at that line's length. For
    /// example, with lines [header A, "x", header B, "y", ""], section B gives start (3,0) and end
    /// (4,0). A repeated header for the same Guid throws, and so does a missing one.
    /// </summary>
    public void _______xx__xxxx_xx_xx_x_(
      Guid _xx_x__x___x_xxxxx___x_x,
      bool _x____xx___x_x__x_x_,
      out _xx_x________x___xxxxx_x _xx_xx_____x_xx__xxxx_x,
      out _xx_x________x___xxxxx_x _xxx_xxx_x___xx__x)
    {
      int num1 = -1;
      int index1 = -1;
      _xx_xx_____x_xx__xxxx_x = _xxx_xxx_x___xx__x = _xx_x________x___xxxxx_x._x_x_____xxxxxx_xxx__xx_;
      for (int index2 = 0; index2 < this._xx_xxxxx_x_xx_x_____x__.Count; ++index2)
      {
        if (this._xx_xxxxx_x_xx_x_____x__[index2].Length == ___x_x__xxx__xx____xxxxx && this._xx_xxxxx_x_xx_x_____x__[index2][0] == 62469)
        {
          Guid guid = Guid.Parse(this._xx_xxxxx_x_xx_x_____x__[index2].Substring(1));
          if (guid == _xx_x__x___x_xxxxx___x_x)
          {
            if (num1 == -1)
            {
              num1 = index2;
              _xx_xx_____x_xx__xxxx_x = new _xx_x________x___xxxxx_x(index2 + 1, 0);
              // With the early-return flag, the end out value keeps the default it was given
              // above.
              if (_x____xx___x_x__x_x_)
                return;
            }
            else
              throw new Exception(___xx_x_xxxxx_x_xx_xx__("\u009Cª\u0096\u0081\u009D\u0098b~t8lCN@R-'p>:E", "") + string.Format("{0}", guid) + ___xx_x_xxxxx_x_xx_xx__("^äø³", "),SÕ\u0010¹\u008CÄ") + string.Format("{0}", index2));
          }
          else if (num1 != -1)
          {
            index1 = index2 - 1;
            break;
          }
        }
      }
      if (index1 == -1)
        index1 = this._xx_xxxxx_x_xx_x_____x__.Count - 1;
      if (num1 == -1)
        throw new Exception(___xx_x_xxxxx_x_xx_xx__("¹\u0094\u009Btna{<MEE\u0018Y)8:?B", "|Gè>m#ÛV\t") + string.Format("{0}", _xx_x__x___x_xxxxx___x_x));
      _xxx_xxx_x___xx__x = new _xx_x________x___xxxxx_x(index1, this._xx_xxxxx_x_xx_x_____x__[index1].Length);
    }

    /// <summary>
    /// Returns the Guid of the last header at or before the line, so a header line counts as part
    /// of its own section. A line above the first header throws, and so does a buffer with no
    /// headers.
    /// </summary>
    public Guid _x___xx_xx___xx___x__xxx(int __x_x_x_______x__xxxx)
    {
      Guid? nullable = null;
      for (int index = 0; index < this._xx_xxxxx_x_xx_x_____x__.Count; ++index)
      {
        if (this._xx_xxxxx_x_xx_x_____x__[index].Length == ___x_x__xxx__xx____xxxxx && this._xx_xxxxx_x_xx_x_____x__[index][0] == 62469)
        {
          if (__x_x_x_______x__xxxx < index)
          {
            if (!nullable.HasValue)
              throw new Exception(___xx_x_xxxxx_x_xx_xx__("", "\u0094ZV\u0089P«pF") + string.Format("{0}", __x_x_x_______x__xxxx));
            return nullable.Value;
          }
          nullable = Guid.Parse(this._xx_xxxxx_x_xx_x_____x__[index].Substring(1));
        }
      }
      if (!nullable.HasValue)
        throw new Exception(___xx_x_xxxxx_x_xx_xx__("wW4.<0|\u0007\u0005\u0012\r\u0012ããà»ÊÈÔ\u0097Ðªìº¾\u0092", "\u009F¾A\u0092%Ùõ¨y`\u0080h8"));
      return nullable.Value;
    }

    public Guid _x___xx_xx___xx___x__xxx(_xx_x________x___xxxxx_x _x_xx___x__x__xxx__x_xxx)
    {
      return this._x___xx_xx___xx___x__xxx(_x_xx___x__x__xxx__x_xxx.____x_x___x__xxxxx_x_x_);
    }

    /// <summary>
    /// The buffer must open with a header line or this throws; an empty line list makes the List
    /// indexer throw.
    /// </summary>
    public Guid _xx_xxx__xx____x___xx__
    {
      get
      {
        if (this._xx_xxxxx_x_xx_x_____x__[0].Length != ___x_x__xxx__xx____xxxxx || this._xx_xxxxx_x_xx_x_____x__[0][0] != 62469)
          throw new Exception(___xx_x_xxxxx_x_xx_xx__("", "`l^\u009DE\u0004;gÅ"));
        return Guid.Parse(this._xx_xxxxx_x_xx_x_____x__[0].Substring(1));
      }
    }

    public Guid _xx_xxx__xx_x____xxx___
    {
      get
      {
        // Scans backwards so the first header found is the last one in the buffer.
        for (int index = this._xx_xxxxx_x_xx_x_____x__.Count - 1; index >= 0; --index)
        {
          if (this._xx_xxxxx_x_xx_x_____x__[index].Length == ___x_x__xxx__xx____xxxxx && this._xx_xxxxx_x_xx_x_____x__[index][0] == 62469)
            return Guid.Parse(this._xx_xxxxx_x_xx_x_____x__[index].Substring(1));
        }
        throw new Exception(___xx_x_xxxxx_x_xx_xx__("»\u009Fuy4hGJD^Q+l:)A\u0006\0\u0002]àîôðÎÂÊ", ""));
      }
    }

    /// <summary>
    /// These accessors index the dictionary directly, so each throws KeyNotFoundException for a
    /// Guid that was never added.
    /// </summary>
    public void _x__x__xx_x_xxxx_x__x(Guid ______x_x_x__xx__x__x_xx, string _xxxx_xx__xxxx_x_xxx____)
    {
      this._x_x_xx_xxxx___x_xx__xx[______x_x_x__xx__x__x_xx].__x_xx_x_xxxxx____xx_ = _xxxx_xx__xxxx_x_xxx____;
    }

    public string ____x____x__x______xx_xx(Guid ____x_xx_xxxxx_x_xxxx)
    {
      return this._x_x_xx_xxxx___x_xx__xx[____x_xx_xxxxx_x_xxxx].__x_xx_x_xxxxx____xx_;
    }

    public void _xxxxx_____x___xxx__x_x(Guid _xxxxxxxx__xx_xx_xxx___x, bool _____x__x_x________x_xxx)
    {
      this._x_x_xx_xxxx___x_xx__xx[_xxxxxxxx__xx_xx_xxx___x]._x__x_x___xxxx_x________ = _____x__x_x________x_xxx;
    }

    public void ______xx______x_xxxxx(Guid __x______xxx_xxx_xxx_x_, bool _x_xxxxxx_x_xx__x___x__x)
    {
      this._x_x_xx_xxxx___x_xx__xx[__x______xxx_xxx_xxx_x_].__xx_xxxxxx__xxx__x___x_ = _x_xxxxxx_x_xx__x___x__x;
    }

    public bool __xxx__x_x_xxxx___x_x__(Guid _x________xx_xx_xx_x___)
    {
      return this._x_x_xx_xxxx___x_xx__xx[_x________xx_xx_xx_x___]._x__x_x___xxxx_x________;
    }
  }
}
