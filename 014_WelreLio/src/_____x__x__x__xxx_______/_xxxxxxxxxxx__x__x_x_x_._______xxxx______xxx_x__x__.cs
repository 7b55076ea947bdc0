/*
 * Builds a set of thought ids by one of several selection paths, then hands it with the context
 * id, limit, sort mode, list mode and title to the shared method _x_xx__xxxxx_x_x_x__xxx, which
 * produces the returned result. Each public method first checks a flag on brain and returns a
 * fixed result when it is false. A date filter applies only when dateMode is not its default and
 * at least one of startDate or endDate differs from DateTime.MinValue. The private helpers open a
 * session per call, dispose it through using, and return null on a caught error. The public
 * methods log the error, rethrow under an attached debugger, and otherwise return a result built
 * from a null list.
 */
using System;
using System.Collections.Generic;

using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._____x__x__x__xxx_______
{
  public partial class _x_xxx_x_x__x_xxx__x_
  {
    // Methods
    public _xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx ____xxx_____xx__x__x_xxx(__x___x_x__x_x_xx_x_x_ brain,
                                                                                      Guid contextId,
                                                                                      DateTime startDate,
                                                                                      DateTime endDate,
                                                                                      _x__xx_xxxxx_x__x_x_xxx dateMode,
                                                                                      int limit,
                                                                                      _xxxx_xxxx_____xx____ sortMode,
                                                                                      __x___xxxxxxx___xx_x_xxx listMode,
                                                                                      String title,
                                                                                      HashSet<Guid> candidates)
    {
      // When this flag on welrelio is false, a fixed result comes back before any lookup runs or
      // anything is logged.
      if (!brain.__x___xxxxxxx_x_x_x__)
      {
        // Nothing is allocated and no session is opened on this path, so callers get the same kind
        // of result whatever the other arguments are.
        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxx_xxx___x______xx_();
      }

      try
      {
        // A fresh set per call, so ids gathered for one request never carry over into another.
        HashSet<Guid> thoughtIds =
          new HashSet<Guid>();

        // Both conditions must hold for a date lookup. For example, with a non-default dateMode,
        // startDate = DateTime.MinValue and endDate set to a real day, the right side is true
        // through endDate and the date path runs. If both bounds are MinValue, the else branch
        // runs even with a non-default mode.
        if (dateMode != default(_x__xx_xxxxx_x__x_x_xxx) &&
            (DateTime.MinValue.Equals(startDate) == false ||
             DateTime.MinValue.Equals(endDate) == false))
        {
          // candidates is passed only on this path; the undated branch below ignores it and takes
          // all thoughts.
          thoughtIds =
            _x_____xxx__xx_x____xx__(brain,
                                     startDate,
                                     endDate,
                                     dateMode,
                                     _xx_____xxxx_xxxx__x_xxx.Types,
                                     candidates);
        }
        else
        {
          // Copies the ids of every thought from the source; adding to a HashSet drops any
          // repeated id.
          foreach (_xx_xxxx_x___x__x_x_xx__ thought in
            _____xx____x_x_xxx__x_xx(brain).Thoughts)
          {
            thoughtIds.Add(thought.Id);
          }
        }

        // Every public method ends in this same call, so paging, sorting and titling behave alike
        // whichever way the ids were chosen.
        return
          (_x_xx__xxxxx_x_x_x__xxx(brain, contextId, limit,
                                   sortMode, listMode, title,
                                   thoughtIds));
      }
      catch (Exception exception)
      {
        // The exception is the only format argument, and the number is this method's own; each
        // catch in this class passes a different one.
        __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_
          (__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("ï«ß", "ÝR\u0095Î¦l.\u0017"),
                                                          new object[] { exception }), 6085);

        if (System.Diagnostics.Debugger.IsAttached)
        {
          // A bare throw keeps the original stack trace, so under a debugger the failure surfaces
          // where it happened instead of being turned into a result.
          throw;
        }

        // Without a debugger the caller gets a result object rather than an exception; the cast
        // picks the List<string> overload for the null argument.
        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
      }
    }

    /// <summary>
    /// Works like the Types-based method above, except the date lookup uses the Tags selector and
    /// the undated path takes all thoughts from _x__x_xx_x_x__x_xxxx_x_(brain).
    /// </summary>
    public _xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx ___xxxx_x_______x_x_____(
      __x___x_x__x_x_xx_x_x_ brain,
      Guid contextId,
      DateTime startDate,
      DateTime endDate,
      _x__xx_xxxxx_x__x_x_xxx dateMode,
      int limit,
      _xxxx_xxxx_____xx____ sortMode,
      __x___xxxxxxx___xx_x_xxx listMode,
      string title,
      HashSet<Guid> candidates)
    {
      if (!brain.__x___xxxxxxx_x_x_x__)
      {
        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxx_xxx___x______xx_();
      }

      try
      {
        HashSet<Guid> thoughtIds = new HashSet<Guid>();

        if (dateMode != default(_x__xx_xxxxx_x__x_x_xxx) &&
            (DateTime.MinValue.Equals(startDate) == false ||
             DateTime.MinValue.Equals(endDate) == false))
        {
          // Same date helper as the other methods; only the selector differs, here Tags.
          thoughtIds =
            _x_____xxx__xx_x____xx__(brain,
                                     startDate, endDate, dateMode,
                                     _xx_____xxxx_xxxx__x_xxx.Tags, candidates);
        }
        else
        {
          // candidates is not consulted here either; every thought from this source is included.
          foreach (_xx_xxxx_x___x__x_x_xx__ thought in
            _x__x_xx_x_x__x_xxxx_x_(brain).Thoughts)
          {
            thoughtIds.Add(thought.Id);
          }
        }

        return
          (_x_xx__xxxxx_x_x_x__xxx(brain, contextId, limit,
                                   sortMode, listMode, title,
                                   thoughtIds));
      }
      catch (Exception exception)
      {
        __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_
          (__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("\u0003Oû", "DÈoûÙ\u0005d³\u0090µOi"),
                                                          new object[] { exception }), 6114);

        if (System.Diagnostics.Debugger.IsAttached)
        {
          throw;
        }

        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
      }
    }

    /// <summary>
    /// On the date path, asks the date helper with the OnlyForgotten selector. Without dates, it
    /// takes the set that _________x_x____x_xx__xx(brain) returns, which does not take candidates.
    /// </summary>
    public _xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx _xxx_x_xx__xxx_xxxxxx_x(__x___x_x__x_x_xx_x_x_ brain,
                                                                                     Guid contextId,
                                                                                     DateTime startDate,
                                                                                     DateTime endDate,
                                                                                     _x__xx_xxxxx_x__x_x_xxx dateMode,
                                                                                     int limit,
                                                                                     _xxxx_xxxx_____xx____ sortMode,
                                                                                     __x___xxxxxxx___xx_x_xxx listMode,
                                                                                     String title,
                                                                                     HashSet<Guid> candidates)
    {
      if (!brain.__x___xxxxxxx_x_x_x__)
      {
        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxx_xxx___x______xx_();
      }

      try
      {
        HashSet<Guid> thoughtIds = new HashSet<Guid>();

        if (dateMode != default(_x__xx_xxxxx_x__x_x_xxx) &&
            (DateTime.MinValue.Equals(startDate) == false ||
             DateTime.MinValue.Equals(endDate) == false))
        {
          thoughtIds =
            _x_____xxx__xx_x____xx__(brain,
                                     startDate, endDate,
                                     dateMode,
                                     _xx_____xxxx_xxxx__x_xxx.OnlyForgotten, candidates);
        }
        else
        {
          // Replaces the empty set made above with the helper's set, which is passed on to the
          // result builder as is.
          thoughtIds = _________x_x____x_xx__xx(brain);
        }

        return
          (_x_xx__xxxxx_x_x_x__xxx(brain, contextId, limit,
                                   sortMode, listMode, title,
                                   thoughtIds));
      }
      catch (Exception exception)
      {
        __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_
          (__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("\u008EÌy", "1\u0086íP#lº¦\u0007õ"),
                                                          new object[] { exception }), 6141);

        if (System.Diagnostics.Debugger.IsAttached)
        {
          throw;
        }

        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
      }
    }

    /// <summary>
    /// Returns the session's set narrowed to the dated ids from the OnlyNotForgotten selector when
    /// a date filter applies, or the session's whole set when it does not. It returns null instead
    /// of throwing when an error is caught without a debugger.
    /// </summary>
    private HashSet<Guid> _x_x_______xx_xx_x_x(__x___x_x__x_x_xx_x_x_ brain,
                                               DateTime startDate,
                                               DateTime endDate,
                                               _x__xx_xxxxx_x__x_x_xxx dateMode,
                                               HashSet<Guid> candidates)
    {
      // The using block disposes the session on every exit, including the return inside catch.
      using (__xx___x_xxx__x__x_x__ session =
        _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
      {
        try
        {
          HashSet<Guid> thoughtIds =
            session._xxx_____x__x_____xxx();

          // Same filter test as the public methods. When they call here with both bounds at
          // DateTime.MinValue, this test is false whatever dateMode is, so the session's set comes
          // back unfiltered.
          if (dateMode != default(_x__xx_xxxxx_x__x_x_xxx) &&
              (DateTime.MinValue.Equals(startDate) == false ||
               DateTime.MinValue.Equals(endDate) == false))
          {
            // candidates only narrows this dated set, so it has no effect when no date filter
            // applies.
            HashSet<Guid> datedIds =
              _x_____xxx__xx_x____xx__(brain,
                                       startDate,
                                       endDate,
                                       dateMode,
                                       _xx_____xxxx_xxxx__x_xxx.OnlyNotForgotten,
                                       candidates);

            // IntersectWith changes thoughtIds in place and keeps only the ids found in both sets.
            // For example, {A, B, C} intersected with {B, C, D} leaves {B, C}.
            thoughtIds.IntersectWith(datedIds);
          }

          return thoughtIds;
        }
        catch (Exception exception)
        {
          __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_
            (__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("ð¢ä", "bÛaë>»e"),
                                                            new object[] { exception }), 6160);

          if (System.Diagnostics.Debugger.IsAttached)
          {
            throw;
          }

          // Callers receive null here, not an empty set.
          return null;
        }
      }
    }

    /// <summary>
    /// Selects ids through _x_x_______xx_xx_x_x. With dates, the real bounds and mode are passed.
    /// Without them, both bounds are DateTime.MinValue, which makes the helper skip its
    /// intersection.
    /// </summary>
    public _xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx __x___x_x____xxx__xxx_x_(__x___x_x__x_x_xx_x_x_ brain,
                                                                                      Guid contextId,
                                                                                      DateTime startDate,
                                                                                      DateTime endDate,
                                                                                      _x__xx_xxxxx_x__x_x_xxx dateMode,
                                                                                      int limit,
                                                                                      _xxxx_xxxx_____xx____ sortMode,
                                                                                      __x___xxxxxxx___xx_x_xxx listMode,
                                                                                      string title,
                                                                                      HashSet<Guid> candidates)
    {
      if (!brain.__x___xxxxxxx_x_x_x__)
      {
        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxx_xxx___x______xx_();
      }

      try
      {
        HashSet<Guid> thoughtIds = new HashSet<Guid>();

        if (dateMode != default(_x__xx_xxxxx_x__x_x_xxx) &&
            (DateTime.MinValue.Equals(startDate) == false ||
             DateTime.MinValue.Equals(endDate) == false))
        {
          thoughtIds =
            _x_x_______xx_xx_x_x(brain,
                                 startDate,
                                 endDate,
                                 dateMode,
                                 candidates);
        }
        else
        {
          // The mode given here does not matter to the helper: with both bounds at MinValue, its
          // filter test fails and it returns the session's full set.
          thoughtIds = _x_x_______xx_xx_x_x(brain,
                                            DateTime.MinValue, DateTime.MinValue,
                                            _x__xx_xxxxx_x__x_x_xxx.__x___x___xx_xx___x_xx__,
                                            candidates);
        }

        return
          (_x_xx__xxxxx_x_x_x__xxx(brain, contextId, limit,
                                   sortMode, listMode, title,
                                   thoughtIds));
      }
      catch (Exception exception)
      {
        __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_
          (__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("\u009EÜ\u008E", "\u001EÝ~k¶äB¨"),
                                                          new object[] { exception }), 6188);

        if (System.Diagnostics.Debugger.IsAttached)
        {
          throw;
        }

        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
      }
    }

    /// <summary>
    /// Opens a session and returns the set that __x__xxxx_____xxx__x_xx_ yields for the given
    /// bounds and mode; on a caught error without a debugger it returns null.
    /// </summary>
    private HashSet<Guid> ____xxxx___xxx_xx____(__x___x_x__x_x_xx_x_x_ brain,
                                                DateTime startDate,
                                                DateTime endDate,
                                                _x__xx_xxxxx_x__x_x_xxx dateMode)
    {
      using (__xx___x_xxx__x__x_x__ session =
        _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
      {
        try
        {
          // The bounds and mode are forwarded unchanged; unlike the public methods, this helper
          // does not itself test for MinValue.
          return
            session.__x__xxxx_____xxx__x_xx_(startDate, endDate,
                                             dateMode);
        }
        catch (Exception exception)
        {
          __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_
            (__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("@r4", "\u0093Ð5¡"),
                                                            new object[] { exception }), 6202);

          if (System.Diagnostics.Debugger.IsAttached)
          {
            throw;
          }

          return null;
        }
      }
    }

    /// <summary>
    /// Opens a session and returns the set from _xx__xx_xx__xxx_xxxx__x_(), with the same
    /// null-on-error behaviour as the other private helpers.
    /// </summary>
    private HashSet<Guid> _xx___xxx___xx__x____x__(__x___x_x__x_x_xx_x_x_ brain)
    {
      using (__xx___x_xxx__x__x_x__ session =
        _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
      {
        try
        {
          return session._xx__xx_xx__xxx_xxxx__x_();
        }
        catch (Exception exception)
        {
          __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_
            (__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("\u0088Ê\u007F", "\u0014\u0094s×ãÃ"),
                                                            new object[] { exception }), 6217);

          if (System.Diagnostics.Debugger.IsAttached)
          {
            throw;
          }

          return null;
        }
      }
    }
    
    /// <summary>
    /// Takes no candidates. Both branches go through ____xxxx___xxx_xx____, and only the bounds and
    /// mode passed to it differ.
    /// </summary>
    public _xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx _xxx_x__xxx___x_xx__(__x___x_x__x_x_xx_x_x_ brain,
                                                                                  Guid contextId,
                                                                                  DateTime startDate,
                                                                                  DateTime endDate,
                                                                                  _x__xx_xxxxx_x__x_x_xxx dateMode,
                                                                                  int limit,
                                                                                  _xxxx_xxxx_____xx____ sortMode,
                                                                                  __x___xxxxxxx___xx_x_xxx listMode,
                                                                                  String title)
    {
      if (!brain.__x___xxxxxxx_x_x_x__)
      {
        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxx_xxx___x______xx_();
      }

      try
      {
        HashSet<Guid> thoughtIds = new HashSet<Guid>();

        if (dateMode != default(_x__xx_xxxxx_x__x_x_xxx) &&
            (DateTime.MinValue.Equals(startDate) == false ||
             DateTime.MinValue.Equals(endDate) == false))
        {
          thoughtIds =
            ____xxxx___xxx_xx____(brain, startDate,
                                  endDate,
                                  dateMode);
        }
        else
        {
          // With no usable dates, the session query still runs, with both bounds at
          // DateTime.MinValue and this fixed mode instead of the caller's dateMode.
          thoughtIds =
            ____xxxx___xxx_xx____(brain, DateTime.MinValue, DateTime.MinValue,
                                  _x__xx_xxxxx_x__x_x_xxx.__x___x___xx_xx___x_xx__);
        }

        return
          (_x_xx__xxxxx_x_x_x__xxx(brain, contextId, limit,
                                   sortMode, listMode, title,
                                   thoughtIds));
      }
      catch (Exception exception)
      {
        __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_
          (__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("Ñ\u0081Å", "\u008F°¸±Ö\u0007J¦"),
                                                          new object[] { exception }), 6246);

        if (System.Diagnostics.Debugger.IsAttached)
        {
          throw;
        }

        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
      }
    }

    /// <summary>
    /// Takes no dates or candidates; the ids come straight from _xx___xxx___xx__x____x__, then go
    /// through the shared result builder.
    /// </summary>
    public _xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx ___x_xxxxx__x_xxxx_x_x__(__x___x_x__x_x_xx_x_x_ brain,
                                                                                      Guid contextId,
                                                                                      int limit,
                                                                                      _xxxx_xxxx_____xx____ sortMode,
                                                                                      __x___xxxxxxx___xx_x_xxx listMode,
                                                                                      String title)
    {
      if (!brain.__x___xxxxxxx_x_x_x__)
      {
        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxx_xxx___x______xx_();
      }

      try
      {
        HashSet<Guid> thoughtIds = new HashSet<Guid>();

        // The empty set made just above is replaced at once by the helper's set, which may be null
        // if the helper caught an error.
        thoughtIds = _xx___xxx___xx__x____x__(brain);

        return
          (_x_xx__xxxxx_x_x_x__xxx(brain, contextId, limit,
                                   sortMode, listMode, title,
                                   thoughtIds));
      }
      catch (Exception exception)
      {
        __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_
          (__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("Áñµ", "µû!çÜbX³NC\u0082VÅ\u0096¹1¯"),
                                                          new object[] { exception }), 6268);

        if (System.Diagnostics.Debugger.IsAttached)
        {
          throw;
        }

        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
      }
    }
  }
}
