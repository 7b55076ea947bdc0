/*
 * Part of a partial class that opens a starting view on a thought and answers lookups for
 * thoughts, links and their attached items. The startup method picks the first thought from a
 * saved state or from a history list fetched from the data layer. It prefers an active thought
 * that still exists, then falls back through a default id and the history ids, navigates, and
 * finally sets focus on a thought or a link. Attachment lists come from a cache keyed by item id,
 * which is filled from the data layer on a miss, and are then filtered and ordered. Most remaining
 * methods forward to a static data-access class, passing an id from a shared context object as the
 * first argument.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__;
using WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx_xx_x_xxxxx_xxx_x;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
  public partial class __x_xxx____xx_x_x__x_xxx
  {
    /// <summary>
    /// When a saved state is passed, its PastThoughtIds list serves as history; otherwise history
    /// is loaded from the data layer using two values from the shared context. The thought to open
    /// must resolve before navigation and the focus calls at the end, or the method throws.
    /// </summary>
    public void __xxx__xx__x_xxx_x_x_x_x(_x____x_x_x_x_x_xxxx__ _xx___x_xx__x_x_xx_x__xx)
    {
      // Default start; it is replaced by a history entry that exists and, later, by a valid active
      // thought.
      Guid thoughtId = _xxx_x_____xxxx_x__xx_xx.__xxx___x__xx__xx___xx_x;
      List<Guid> _xxx__xx_xxx___x = _xx___x_xx__x_x_xx_x__xx != null ? _xx___x_xx__x_x_xx_x__xx.PastThoughtIds : _xxx____x__xxxxx_xx_x_x_.__xx_xx_x_xxx_x_x__x_xx_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, _xxx_x_____xxxx_x__xx_xx.__x___x_xx_x_x__xxxxx__);
      if (_xxx__xx_xxx___x != null && _xxx__xx_xxx___x.Count > 0)
      {
        // Fetches the past thoughts as one group, so each history id can be matched in memory
        // below.
        __xx_x__x__x__xx__x___ pastThoughts = __xx___x__xx_x__xxxx_xx_(_xxx__xx_xxx___x, true);
        // Walks the history from the last index to the first and skips ids missing from the group.
        // Each hit overwrites thoughtId, so the lowest-index existing entry wins. Example: ids [A,
        // B, C] with B missing handles C, then A, and thoughtId ends as A.
        for (int _xx____x__xxxx_xxxxxxxx = _xxx__xx_xxx___x.Count - 1; _xx____x__xxxx_xxxxxxxx >= 0; _xx____x__xxxx_xxxxxxxx--)
        {
          _xxx_x__x_x_x_____xx__x pastThought = pastThoughts.Thoughts.FirstOrDefault(_xxx____xxxxx_xx___x_ => _xxx____xxxxx_xx___x_.Id == _xxx__xx_xxx___x[_xx____x__xxxx_xxxxxxxx]);
          if (pastThought != null)
          {
            thoughtId = pastThought.Id;
            _x_x_xxxxx__x_x_x_xx___._xx__xx__x_xxxxx_x____xx(pastThought.Id);
          }
        }
      }

      // Active and focused items only come from a saved state; without one both stay null, and
      // focus defaults to the starting thought.
      Guid? activeThoughtId = null;
      IAttachmentSource focusedSource = null;
      if (_xx___x_xx__x_x_xx_x__xx != null)
      {
        // Hands the saved state to the same object that later receives the focus calls.
        _x__x__xxxx__xx__xx____x.__xx_x__x__x___xx___xx__(_xx___x_xx__x_x_xx_x__xx);
        if (_xx___x_xx__x_x_xx_x__xx.ActiveThoughtId.HasValue && _xx___x_xx__x_x_xx_x__xx.ActiveThoughtId.Value != Guid.Empty)
        {
          // The active id is kept only when the lookup returns a result whose Thought is not null.
          // An empty Guid or an unresolved id leaves it null, so the history-derived id is used.
          activeThoughtId = _xx__x_xxxxx___x_x_x(_xx___x_xx__x_x_xx_x__xx.ActiveThoughtId.Value) == null ? null : _xx___x_xx__x_x_xx_x__xx.ActiveThoughtId;
          if (activeThoughtId.HasValue && _xx__x_xxxxx___x_x_x(activeThoughtId.Value).Thought == null)
          {
            activeThoughtId = null;
          }
        }

        // FocusedItemId.Value is read without a HasValue check, so a state whose focus type is
        // Thought or Link is expected to carry an id.
        if (_xx___x_xx__x_x_xx_x__xx.FocusedItemType == _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Thought)
        {
          // This can still be null when no thought matches, which sends focus to the starting
          // thought below.
          focusedSource = _xx__x_xxxxx___x_x_x(_xx___x_xx__x_x_xx_x__xx.FocusedItemId.Value).Thought;
        }
        else if (_xx___x_xx__x_x_xx_x__xx.FocusedItemType == _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Link)
        {
          focusedSource = _xx____xx_x__x_x_____x_x(_xx___x_xx__x_x_xx_x__xx.FocusedItemId.Value).Link;
        }
      }

      // An existing active thought takes precedence over the history result.
      thoughtId = activeThoughtId ?? thoughtId;
      _xxx_x__x_x_x_____xx__x initialThought = _xx__x_xxxxx___x_x_x(thoughtId).Thought;
      // If the chosen id does not resolve, tries the default id first and then each history id in
      // list order, keeping the first that exists.
      if (initialThought == null)
      {
        List<Guid> candidateIds = new List<Guid>();
        candidateIds.Add(_xxx_x_____xxxx_x__xx_xx.__xxx___x__xx__xx___xx_x);
        if (_xxx__xx_xxx___x != null && _xxx__xx_xxx___x.Count > 0)
        {
          candidateIds.AddRange(_xxx__xx_xxx___x);
        }

        foreach (Guid candidateId in candidateIds)
        {
          initialThought = _xx__x_xxxxx___x_x_x(candidateId).Thought;
          if (initialThought != null)
          {
            break;
          }
        }
      }

      // No candidate resolved; the exception message is followed by the context id.
      if (initialThought == null)
      {
        throw new Exception(___xx_xx_xx__xx_xxxxx_("\u0085¬ºµ\u008D\u009DÐ\u0091\u0097hi4zL\tYYW1%26A\u001C\u0007\u0019\u0008ããæ¹ÆÈÜ\u0095þ±«¸¶ÿ", "\u0002êôäfW\u0013") + _xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx.ToString());
      }

      // A starting thought with a ForgottenDateTime triggers the call below with true before
      // navigation.
      if (initialThought.ForgottenDateTime.HasValue)
      {
        ___xx_x_xxx__x__x_xxxx(true);
      }

      // Navigation runs before any focus is applied.
      __x__xxx___x____x____(thoughtId, true, null);
      // With no focus source, focus goes to thoughtId. A thought source uses one focus call and
      // any other source type uses a different call, all with the same mode constant.
      if (focusedSource == null)
      {
        _x__x__xxxx__xx__xx____x._x_x___xxx___xxxxx_x___x(new ___xxxx__xx_______xxxx_(thoughtId, _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Thought, __x_x___x_xx_xx_x_xx_x._xxx_x_x_x_x_xx_x_x_x_));
      }
      else if (focusedSource.__xx___x______x_xxx___x == _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Thought)
      {
        _x__x__xxxx__xx__xx____x._x_x___xxx___xxxxx_x___x(new ___xxxx__xx_______xxxx_(focusedSource.Id, focusedSource.__xx___x______x_xxx___x, __x_x___x_xx_xx_x_xx_x._xxx_x_x_x_x_xx_x_x_x_));
      }
      else
      {
        _x__x__xxxx__xx__xx____x.__xx_xxx_xxx_xxxxxxx_x_x(new ___xxxx__xx_______xxxx_(focusedSource.Id, focusedSource.__xx___x______x_xxx___x, __x_x___x_xx_xx_x_xx_x._xxx_x_x_x_x_xx_x_x_x_));
      }

      // Runs last, after both navigation and focus.
      _x__x__xxxx__xx__xx____x.____x___xx_x__xxxxx__x_();
    }

    /// <summary>
    /// Forwards the context id to the data layer and returns its boolean answer.
    /// </summary>
    public bool __x___x_xx_xx_xxx_x__xx_()
    {
      return ____xx_xxxx_x_x_x_____xx._xx_x_xxx__xxxx______x(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx);
    }

    /// <summary>
    /// Forwards the callback, which takes two ints and a string, together with the context id.
    /// </summary>
    public void _x____x_xx_______x_(Action<int, int, string> _x___xxxx__xxxxx_xx_)
    {
      ____xx_xxxx_x_x_x_____xx._x__x_x_x_xxx_x_xxx____(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, _x___xxxx__xxxxx_xx_);
    }

    /// <summary>
    /// Gets the cached or loaded list with true, so the removal filter is skipped, and false, so no
    /// calendar entry is added. It then keeps entries whose type is in the static type set and
    /// whose exclusion flag is false, ordered by Position.
    /// </summary>
    public List<_xx_x___xx____x_x_x_x> _xxxxxxxx_____x_x_xx__x(Guid _xx_x_____x_x___xxxx____, _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ _xxxx_x____xxx_xxxx_____)
    {
      return _xxxxx__xxxx_x_x_xx_x_x(_xx_x_____x_x___xxxx____, _xxxx_x____xxx_xxxx_____, true, false).Item
        .Where(___xx_xxxxxxxxxxx__xx => _xx__x_xx__xxxx_x_xxxxxx.Contains(___xx_xxxxxxxxxxx__xx.___x_xxx_xx_xxx_xx____xx) && !___xx_xxxxxxxxxxx__xx._xxxxx__x_xxx_xxx___x_x_)
        .OrderBy(___xx_xxxxxxxxxxx__xx => ___xx_xxxxxxxxxxx__xx.___xx__xxx_xxx______xx_.Position)
        .ToList();
    }

    /// <summary>
    /// Always queries the data layer, bypassing the cache used by the method below.
    /// </summary>
    public ____xx_x_x_xxxx___xxx<List<_xx_x___xx____x_x_x_x>> _xxxx_xxx___x__xx_x___xx(Guid _x___x_x_xx_xxxx__x_, _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ _xxxx_x_x__xx_xxxxx__x__)
    {
      __x_x____xxx_x______xxx result = ____xx_xxxx_x_x_x_____xx._xx___xxx__x_xxxx_xx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, _x___x_x_xx_xxxx__x_, _xxxx_x_x__xx_xxxxx__x__);
      return _xxx_xx__x__x___xxxx_xxx(result);
    }

    /// <summary>
    /// On failure, returns the error converted to the list result type without building any items;
    /// otherwise it wraps each attachment in data order.
    /// </summary>
    private ____xx_x_x_xxxx___xxx<List<_xx_x___xx____x_x_x_x>> _xxx_xx__x__x___xxxx_xxx(__x_x____xxx_x______xxx _x_x__xx_xxxxxxx_xxxx__x)
    {
      List<_xx_x___xx____x_x_x_x> briefThoughts = new List<_xx_x___xx____x_x_x_x>();
      if (_x_x__xx_xxxxxxx_xxxx__x._xxx____xxx_xxx_xx___xx_())
      {
        return _x_x__xx_xxxxxxx_xxxx__x.__xx_x_x_xxx__xxxxx__x_<____xx_x_x_xxxx___xxx<List<_xx_x___xx____x_x_x_x>>>();
      }

      foreach (_x____x____x_xx_x___x_xx briefItem in _x_x__xx_xxxxxxx_xxxx__x.Data.Attachments)
      {
        string viewerImageName;
        // When the context flag is set, every item gets an empty image name instead of one looked
        // up from storage.
        if (_xxx_x_____xxxx_x__xx_xx.__x_x_x__x_x__xxx_x___x_)
        {
          viewerImageName = "";
        }
        else
        {
          viewerImageName = __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._xxxx__x_x__x_x_x____x_x(briefItem);
        }

        _xx_x___xx____x_x_x_x item = new _xx_x___xx____x_x_x_x(briefItem, viewerImageName);
        briefThoughts.Add(item);
      }

      return ____xx_x_x_xxxx___xxx<List<_xx_x___xx____x_x_x_x>>.__x_xx_x____xx_xx____xxx(briefThoughts);
    }

    /// <summary>
    /// Checks the cache first. On a miss it loads from the data layer and stores the list under the
    /// id; a failed load is returned as is, before anything is cached. Unless the keep flag is
    /// true, the list is filtered in place before sorting.
    /// </summary>
    public ____xx_x_x_xxxx___xxx<List<_xx_x___xx____x_x_x_x>> _xxxxx__xxxx_x_x_xx_x_x(Guid __x__xxxxx____x__x__x_xx, _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ _xxx_____xx______x__xx, bool _x_xxxxx_x_xxxx__xx__x__, bool _x_xx_xx_x_x_x_x_____x = false)
    {
      List<_xx_x___xx____x_x_x_x> briefItems = null;
      __x__x___xxxxxxx____xxxx._____xx__xxxx__x_xxxx__(__x__xxxxx____x__x__x_xx, out briefItems);
      List<_xx_x___xx____x_x_x_x> sortedItems;
      if (briefItems == null)
      {
        ____xx_x_x_xxxx___xxx<List<_xx_x___xx____x_x_x_x>> loaded = _xxxx_xxx___x__xx_x___xx(__x__xxxxx____x__x__x_xx, _xxx_____xx______x__xx);
        if (loaded._xxx____xxx_xxx_xx___xx_())
        {
          return loaded;
        }

        briefItems = loaded.Item;
        __x__x___xxxxxxx____xxxx.__x__x____x____xxx___xx(__x__xxxxx____x__x__x_xx, briefItems);
      }

      if (!_x_xxxxx_x_xxxx__xx__x__)
      {
        __x_xx__xx___xx____xx_(briefItems);
      }

      // Sorts by two keys into a new list, so the insert below does not change briefItems.
      sortedItems = briefItems.OrderBy(_x_xxxxxx__xxx_xx__x____ => _x_xxxxxx__xxx_xx__x____.___xxx_xx_xxxxx___x__xx).ThenBy(_x__xxxx_x_x_xxxx___x_xx => _x__xxxx_x_x_xxxx___x_xx._xx___x_x_xx_xx_xx__x_).ToList();
      if (_x_xx_xx_x_x_x_x_____x)
      {
        // If events exist for the id, one item wrapping all of them is inserted at index 0, ahead
        // of the sorted items.
        __xx_xxx___xxxx____x calendarEventStruct = __xxxxxxxxx____x__xx_x(__x__xxxxx____x__x__x_xx);
        if (calendarEventStruct.CalendarEvents != null && calendarEventStruct.CalendarEvents.Count > 0)
        {
          _xx_x___xx____x_x_x_x item2 = new _xx_x___xx____x_x_x_x(calendarEventStruct.CalendarEvents);
          sortedItems.Insert(0, item2);
        }
      }

      return ____xx_x_x_xxxx___xxx<List<_xx_x___xx____x_x_x_x>>.__x_xx_x____xx_xx____xxx(sortedItems);
    }

    public static void __x_xx__xx___xx____xx_(List<_xx_x___xx____x_x_x_x> ____x_x_xx_x_xx__x___x_)
    {
      // Removes entries in place when the exclusion flag is set or the type is File, Notification,
      // ImpliedFile or ImpliedNotification.
      ____x_x_xx_x_xx__x___x_.RemoveAll(_x__xxxx_x_x_xxxx___x_xx => _x__xxxx_x_x_xxxx___x_xx._xxxxx__x_xxx_xxx___x_x_ || _x__xxxx_x_x_xxxx___x_xx.___x_xxx_xx_xxx_xx____xx == _x__xxxxx___x____x___xxx.File || _x__xxxx_x_x_xxxx___x_xx.___x_xxx_xx_xxx_xx____xx == _x__xxxxx___x____x___xxx.Notification || _x__xxxx_x_x_xxxx___x_xx.___x_xxx_xx_xxx_xx____xx == _x__xxxxx___x____x___xxx.ImpliedFile || _x__xxxx_x_x_xxxx___x_xx.___x_xxx_xx_xxx_xx____xx == _x__xxxxx___x____x___xxx.ImpliedNotification);
    }

    /// <summary>
    /// Query by item id with a count and a flag, forwarded with the context id.
    /// </summary>
    public ____xx_x_x_xxxx___xxx<List<_xx__x_x_xxx___xx_xx_x__>> __x_x__xxx__xx___x_xxx(Guid _x__xxx_____x_x_xxxx__, int _xx_xx___x_xxxx_x_xxx__, bool _xxxx______x_xx_x_x___x)
    {
      return ____xx_xxxx_x_x_x_____xx._xx_xx_xxx__xxx____xxx_x(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, _x__xxx_____x_x_xxxx__, _xx_xx___x_xxxx_x_xxx__, _xxxx______x_xx_x_x___x);
    }

    /// <summary>
    /// Overload querying a date range with a count, forwarded with the context id.
    /// </summary>
    public ____xx_x_x_xxxx___xxx<List<_xx__x_x_xxx___xx_xx_x__>> __x_x__xxx__xx___x_xxx(DateTime ___xx__x___x___x_xx_x, DateTime __x__xxxx_xxx_x_xx_xxx__, int _xx_xx___x_xxxx_x_xxx__)
    {
      return ____xx_xxxx_x_x_x_____xx._xx_xx_xxx__xxx____xxx_x(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, ___xx__x___x___x_xx_x, __x__xxxx_xxx_x_xx_xxx__, _xx_xx___x_xxxx_x_xxx__);
    }

    /// <summary>
    /// Any exception is logged with code 536 and turned into a failed result with a null message
    /// list. While a debugger is attached, it is rethrown instead.
    /// </summary>
    public __x_x_____xx__xxx__x_xx _____xx_xxxxxx___x_x_x__(Guid __xx_xx___xx_xx___xx_xxx)
    {
      try
      {
        return _x_x___xxx_xx___x_x___xx(__xx_xx___xx_xx___xx_xxx, false, false);
      }
      catch (Exception exception)
      {
        ___xxx____xx_x_xxx____._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("2`*", ""), new object[] { exception }), 536);
        if (Debugger.IsAttached)
        {
          throw;
        }

        return _____xx_xxxxxxx__x__xx<__x_x_____xx__xxx__x_xx>.__xx_xx_xx___x_x_xx_x_((List<string>)null);
      }
    }

    /// <summary>
    /// Returns a result constructed with true when the storage field is null or the lookup returns
    /// null, so callers never receive null. Passing true as the last flag forces the final lookup
    /// argument to false regardless of the shared field.
    /// </summary>
    public _x_x_xxx__xx__xxx____x_._xxx_x______xxx__xx__xx_ ___xxxx___x___xxx___xx_x(Guid __xxxx_____x__xxx_x_xx_, bool _x_x_x_xx____xx_x___xx__ = true, bool _xxx____xx_xxx_xxxxx = false)
    {
      _x__x__x_xxx_x_x_xx_xxx_ storage = __x__x___xxxxxxx____xxxx;
      if (storage == null)
      {
        return new _x_x_xxx__xx__xxx____x_._xxx_x______xxx__xx__xx_(true);
      }

      _x_x_xxx__xx__xxx____x_._xxx_x______xxx__xx__xx_ result = storage._x____x__x___xx__x_x_x(__xxxx_____x__xxx_x_xx_, false, __x___x__xxxx__x____x_xx, _x_x_x_xx____xx_x___xx__, false, !_xxx____xx_xxx_xxxxx && __xxxxx_x_xx_x_x______xx);
      if (result == null)
      {
        return new _x_x_xxx__xx__xxx____x_._xxx_x______xxx__xx__xx_(true);
      }

      return result;
    }

    public ____xx_x_x_xxxx___xxx<string> _x__x_xxxxxxxxx_xx_x_xx_(Guid ___xxx_xxxxxxxxxx_xx___x, DateTime _______x_x__xx__x_x_xxx_)
    {
      return ____xx_xxxx_x_x_x_____xx._x__x_xx____xx_x__xxx___(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, ___xxx_xxxxxxxxxx_xx___x, _______x_x__xx__x_x_xxx_);
    }

    public ____xx_x_x_xxxx___xxx<DateTime?> _x__xx____x____xx_x_x_xx(Guid _x_x___xx_xxx_xx__xxxx_x)
    {
      return ____xx_xxxx_x_x_x_____xx.____x_x___x_xxx__x_xx_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, _x_x___xx_xxx_xx__xxxx_x);
    }

    /// <summary>
    /// Callers test the returned object's Thought property for null to decide whether a thought
    /// exists.
    /// </summary>
    public _x_x_______xx_xxx_____x _xx__x_xxxxx___x_x_x(Guid _xx_xxxxx_x__xxxx__x___x)
    {
      return ____xx_xxxx_x_x_x_____xx.___xxx__x__xxx_x__x_xx_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, _xx_xxxxx_x__xxxx__x___x);
    }

    /// <summary>
    /// Dispatches on the reference's type: Thought and Link are looked up by id through different
    /// data calls, and any other type throws with the type appended to the message.
    /// </summary>
    public IAttachmentSource __x___x___xxxxx_xxxxx__x(___xxxx__xx_______xxxx_ _x____xxx___x_xx_xx_xx__)
    {
      if (_x____xxx___x_xx_xx_xx__.______xx__xxx_xx___xx_ == _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Thought)
      {
        return ____xx_xxxx_x_x_x_____xx.___xxx__x__xxx_x__x_xx_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, _x____xxx___x_xx_xx_xx__._xxx___xxxx__x_x____xxx).Thought;
      }

      if (_x____xxx___x_xx_xx_xx__.______xx__xxx_xx___xx_ == _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Link)
      {
        return ____xx_xxxx_x_x_x_____xx._xxx_x___xx____x_x__xx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, _x____xxx___x_xx_xx_xx__._xxx___xxxx__x_x____xxx).Link;
      }

      throw new Exception(___xx_xx_xx__xx_xxxxx_("¾{zt{kCI\u0014O*&%06\u0011L\u001C\u0008¡äæøö\u0084ÉÇÍà\u00A0¡¡ü", "Óñ\u007F¶Êçx \tY²j{\u0086Iò") + string.Format("{0}", _x____xxx___x_xx_xx_xx__.______xx__xxx_xx___xx_));
    }

    /// <summary>
    /// Tries the id as a thought first and then as a link, returning the link lookup's Thought-free
    /// result when no thought matches.
    /// </summary>
    public IAttachmentSource __x___x___xxxxx_xxxxx__x(Guid _x_xxxxxx___xx_x_x_x_xxx)
    {
      IAttachmentSource source = ____xx_xxxx_x_x_x_____xx.___xxx__x__xxx_x__x_xx_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, _x_xxxxxx___xx_x_x_x_xxx).Thought;
      if (source != null)
      {
        return source;
      }

      source = ____xx_xxxx_x_x_x_____xx._xxx_x___xx____x_x__xx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, _x_xxxxxx___xx_x_x_x_xxx).Link;
      return source;
    }
  }
}
