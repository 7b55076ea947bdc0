/*
 * Applies a caller's changes to a calendar event in one of three scopes: the event itself, its
 * whole series, or the event and the occurrences after it. The last scope either updates the
 * instances in place or cuts the master's rule at the day before the event and starts a new series
 * from it. Each successful run records the change type against the loaded event and then updates
 * any linked source by its SourceType. Two static helpers stand apart from that flow: one splits a
 * text into terms and prefixed phrases, and one tests for strings of four characters or fewer.
 */
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
  using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;

  public partial class __xxxx_x_x_xx_x_xx_x___
  {
    /// <summary>
    /// Returns success without doing anything when the context flag is off; otherwise any exception
    /// is logged and turned into an error response rather than thrown.
    /// </summary>
    public LogicBasicResponse ____x_x_xx_xxxx_xxx_xx_(
      __xx____xxx___x_x__x_x_ _______xx_____xx__xx__, Guid _____xx___x__xxxxx_x___x, DateTime? __xx_____x__xx__x_x_xx, 
      ___x____xx__xxx__x__x_ _____x_x_x____xx_x_x_x_, _xx__xx______x_x__xx_x ______xxxx_xx_x___x_x_xx)
    {
      if (!_______xx_____xx__xx__.___xxxx__xx___xx_____x_x._xxx__xx_xxxxxxx_x_x__x_)
      {
        return LogicResponse<LogicBasicResponse>.CreateSuccessResponse();
      }

      try
      {
        _______xx_____xx__xx__._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("", "ð\u0004oýñ"));
        _x__xx_x_x__xx_xxxx calendarEvent = _______xx_____xx__xx__.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<_x__xx_x_x__xx_xxxx>(_____xx___x__xxxxx_x___x);
        if (__xx_____x__xx__x_x_xx.HasValue)
        {
          // When a date is given, the loaded event is replaced by what _x___x_x__xxxxxxx__ builds
          // from it for that date, so every later step, including the record at the end, works on
          // that result.
          calendarEvent = _x__xx_x_x__xx_xxxx._x___x_x__xxxxxxx__(calendarEvent, __xx_____x__xx__x_x_xx.Value, null);
        }

        // This default is kept only if no switch case matches; each case casts one of the numeric
        // codes, chosen by a flag on the changes object.
        __x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_ changeType = __x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ModifiedCalendarEvent;

        _x__xx_x_x__xx_xxxx seriesEvent, instance, master;

        ____x__x_xxx_x____x__x_x recurrence;
        int occurrenceIndex;
        DateTime dayBefore, cutoff;
        List<Guid> instanceIds;
        _x__xx_x_x__xx_xxxx newSeries;
        string recurrenceData;

        switch (______xxxx_xx_x___x_x_xx)
        {
          case _xx__xx______x_x__xx_x._x__x_____x__xx_x______:

            changeType = (__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_)(_____x_x_x____xx_x_x_x_._xx_xx__x__x___x_xxx_xx ? 903 : 901);

            if (calendarEvent.IsVirtual)
            {
              // The ?? keeps any existing OriginalStartDateTime and fills it from StartDateTime
              // only when it is null, before the virtual event is passed on and the changes are
              // applied to its Id.
              calendarEvent.OriginalStartDateTime = calendarEvent.OriginalStartDateTime ?? calendarEvent.StartDateTime;
              _____x___xx_xxx___x__x(_______xx_____xx__xx__, calendarEvent);
            }

            _____x_xxxx_xxx__xx____x(
              _______xx_____xx__xx__, calendarEvent.Id, _____x_x_x____xx_x_x_x_);
            break;

          case _xx__xx______x_x__xx_x.____xx___xxxxxx_x__x___x:

            changeType = (__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_)(_____x_x_x____xx_x_x_x_._xx_xx__x__x___x_xxx_xx ? 902 : 901);
            // A recurring instance is resolved to its master through RecurringEventId, which
            // throws InvalidOperationException if that id is null; any other event is its own
            // series.
            seriesEvent = calendarEvent.IsRecurringInstance ?
              _______xx_____xx__xx__.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<_x__xx_x_x__xx_xxxx>(calendarEvent.RecurringEventId.Value) : calendarEvent;
            _____x_xxxx_xxx__xx____x(_______xx_____xx__xx__, seriesEvent.Id, _____x_x_x____xx_x_x_x_);
            if (seriesEvent.HasRecurrence)
            {
              // Besides the series itself, every id listed for the series gets the same changes.
              _____x_xxxx_xxx__xx____x(
                _______xx_____xx__xx__, ____x___xxxxx_xxxxx_x_(_______xx_____xx__xx__.___xxxx__xx___xx_____x_x, seriesEvent.Id).Item, _____x_x_x____xx_x_x_x_);
            }

            break;

          case _xx__xx______x_x__xx_x._xxx__xx__x_x__xx___xxx:

            changeType = (__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_)(_____x_x_x____xx_x_x_x_._xx_xx__x__x___x_xxx_xx ? 903 : 901);

            if (!calendarEvent.HasRecurrence)
            {
              _____x_xxxx_xxx__xx____x(
                _______xx_____xx__xx__, calendarEvent.Id, _____x_x_x____xx_x_x_x_);
            }
            else
            {
              instance = calendarEvent;
              master = _______xx_____xx__xx__.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<_x__xx_x_x__xx_xxxx>(instance.RecurringEventId.Value);
              // The rule is parsed from the master, not from the instance, because it is the
              // master's rule that gets cut.
              recurrence = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.____x__x_xxx_x____x__x_x.___xx_x______xx__xx__xx(master.RecurrenceData);
              if (recurrence.__xxx___xx___xxxx_x__x_ == WelreLio.___x_xxx_x__x_x_____xxx.__xx___xxx_xx__x_x_x_.ContentFormat.None)
              {
                throw new Exception(___x___x____xxx_xxxxx__x("?âä¶ì¿ËÂÐÒ¤°ð±±\u0089\u0080\u009C\u008Dkgw7wK_G[/+*%}\u0002\u0004\0Yåñëûè\u0083\u0090\u0091", "\u0008ÖÈÔT%Ð^\u000E") + master.Id.ToString());
              }

              occurrenceIndex = instance._xx_x___xxx__xxx_x_xxxx(master);
              dayBefore = instance.StartDateTime - TimeSpan.FromDays(1d);
              // An instance starting at 09:00 on a given day gives a cutoff of 23:59:59 on the
              // previous day in local time, converted to UTC, so the start's time of day plays no
              // part.
              cutoff = new DateTime(dayBefore.Year, dayBefore.Month, dayBefore.Day, 23, 59, 59, DateTimeKind.Local).ToUniversalTime();

              // If the cutoff is earlier than the master's start, or the index is below 1, no
              // earlier occurrence would remain, and the master gets the static
              // ____x____xxx_x____xx__ changes instead of a shortened rule.
              if (cutoff < master.StartDateTime || occurrenceIndex < 1)
              {
                _____x_xxxx_xxx__xx____x(_______xx_____xx__xx__, master.Id, ___x____xx__xxx__x__x_.____x____xxx_x____xx__);
              }
              else
              {
                // One rule kind keeps its kind and takes occurrenceIndex; any other kind is
                // switched to __x_________x_xx_____x_x, with the cutoff as its limit.
                if (recurrence._x__x_________x___x____x == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xx_x_____x___xxxxxx._xxx__xx_xxx_x_xx_x_x___) 
                {
                  recurrence._xx___x_x_x_xx_x__xx____ = occurrenceIndex;
                }
                else
                {
                  recurrence._x__x_________x___x____x = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xx_x_____x___xxxxxx.__x_________x_xx_____x_x;
                  recurrence.__x_xx_____x_____xx___ = cutoff;
                }

                // Only RecurrenceData is set here, so the master receives just the rewritten rule
                // and none of the caller's changes.
                ___x____xx__xxx__x__x_ changes = new WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___x____xx__xxx__x__x_();
                changes.__xx____x_xx_xxx__x___x(__xxx_x_x_x_x____xxx_x.RecurrenceData, recurrence.____xxx_x__xxx_x_xxxx__x());
                _____x_xxxx_xxx__xx____x(
                  _______xx_____xx__xx__, master.Id, changes);
              }

              instanceIds = ____x___xxxxx_xxxxx_x_(_______xx_____xx__xx__.___xxxx__xx___xx_____x_x, master.Id).Item;
              if (_____x_x_x____xx_x_x_x_._xx_xx__x__x___x_xxx_xx)
              {
                // Updates the existing instances in place; the cutoff is passed along, so which
                // ids are touched is decided inside that overload.
                _____x_xxxx_xxx__xx____x(_______xx_____xx__xx__, instanceIds,
                  _____x_x_x____xx_x_x_x_, cutoff);
              }
              else
              {
                if (!instance.IsVirtual) 
                {
                  // A stored instance is rebuilt from the master at its original start converted
                  // to local time; .Value throws if OriginalStartDateTime is null.
                  instance = _x__xx_x_x__xx_xxxx._x___x_x__xxxxxxx__(master, instance.OriginalStartDateTime.Value.ToLocalTime(), null);
                }

                newSeries = _x__xx_x_x__xx_xxxx.___xx_x_xx__xx_xx____x_x(instance, Guid.NewGuid());

                // The caller's changes go onto the new series object before its rule is adjusted
                // from occurrenceIndex and before it is passed to _____x___xx_xxx___x__x.
                _____x_x_x____xx_x_x_x_.___xxxx____x_xx_xx_x____(newSeries);

                ____x__x_xxx_x____x__x_x newRecurrence = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.____x__x_xxx_x____x__x_x.___xx_x______xx__xx__xx(newSeries.RecurrenceData);
                newRecurrence._xx__xx__xx_xx_xx__x_x(occurrenceIndex);
                recurrenceData = newRecurrence.____xxx_x__xxx_x_xxxx__x();
                newSeries.RecurrenceData = recurrenceData;
                _____x___xx_xxx___x__x(_______xx_____xx__xx__, newSeries);

                if (_____x_x_x____xx_x_x_x_._xx_xx___x_xxx_x__x__x)
                {
                  _____x_xxxx_xxx__xx____x(_______xx_____xx__xx__, instanceIds,
                    ___x____xx__xxx__x__x_.____x____xxx_x____xx__, cutoff);
                }
                else
                {
                  foreach (Guid instanceId in instanceIds)
                  {
                    _x__xx_x_x__xx_xxxx existing = _______xx_____xx__xx__.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<_x__xx_x_x__xx_xxxx>(instanceId);
                    // Only instances starting strictly after the cutoff move, and each is loaded
                    // separately, so a long list costs one fetch per id.
                    if (existing.StartDateTime > cutoff)
                    {
                      // Each moved instance becomes a copy tied to newSeries, with the caller's
                      // changes and the new rule; the old instance then gets
                      // ____x____xxx_x____xx__.
                      _x__xx_x_x__xx_xxxx copy = _x__xx_x_x__xx_xxxx._x_x_xx____x______x_x___(existing, newSeries);
                      _____x_x_x____xx_x_x_x_.___xxxx____x_xx_xx_x____(copy);
                      copy.RecurrenceData = recurrenceData;
                      _____x___xx_xxx___x__x(_______xx_____xx__xx__, copy);
                      _____x_xxxx_xxx__xx____x(_______xx_____xx__xx__, existing.Id, 
                        ___x____xx__xxx__x__x_.____x____xxx_x____xx__);
                    }
                  }
                }
              }
            }

            break;
        }

        // The record uses calendarEvent even in the series case, so it names the requested event
        // (or its date-based replacement) rather than seriesEvent or master.
        __xxxxx______xx_x_(_______xx_____xx__xx__, (__x_x_x_xx___x__xxx_xx)calendarEvent, changeType, calendarEvent.Summary, (string)null);

        // A source id matters only for the two SourceType values below; any other type is ignored.
        if (calendarEvent.SourceId.HasValue && 
          calendarEvent.SourceType == _x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.__xxx_xx____x__x_xx__xxx)
        {
          ___xxx_xx_x_x_x___xxx_x(_______xx_____xx__xx__, calendarEvent.SourceId.Value, true);
          _______xx_____xx__xx__._xx_xxx__xx_x____xx_xxx_._xx_x_xx___x___xx____xx(new Guid[] { calendarEvent.SourceId.Value });
        }
        else if (calendarEvent.SourceId.HasValue && 
          calendarEvent.SourceType == _x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_._x__xx___xxx_____xxxx)
        {
          _______xx_____xx__xx__._xx_xxx__xx_x____xx_xxx_._xxxxx__xxxxxxxxx__xx___(new Guid[] { calendarEvent.SourceId.Value });
        }

        return LogicBasicResponse.CreateSuccessWithData(null);
      }
      catch (Exception ex)
      {
        // After logging the message under code 7585, control falls through to the error response.
        _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(
          WelreLio.___x_xxx_x__x_x_____xxx.
          _x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
            ex.Message), 7585);
      }

      // Reached only after an exception, because every successful path returns earlier.
      return LogicResponse<LogicBasicResponse>.CreateErrorResponse((List<string>)null);
    }

    /// <summary>
    /// Splits a text into terms and puts prefixed hyphenated terms into the out array; when the
    /// flag is set, both arrays are ordered longest first.
    /// </summary>
    public static string[] ___xx_x__x_xx__x___x___x(string _x___x___xx__x_x__x_x_x,
      bool __x_x_______xxxxx__xxx__, out string[] _xx_xx__xxx___x___xx__)
    {
      List<string> terms = _x_x_x__x_x__x_____xx__x.____x_xx_xxxxxx__xx_x_(_x___x___xx__x_x__x_x_x, false).ToList();
      List<string> hyphenated = terms.Where(term => term.IndexOf('-') > -1).ToList();
      List<string> phrases = new List<string>();
      foreach (string term in hyphenated)
      {
        // Remove drops one equal entry each time, so a hyphenated term that appears twice is
        // removed twice.
        terms.Remove(term);
        // Substring(1) drops exactly one leading character, and a term made of that character
        // alone yields no phrase.
        if (term.StartsWith(___x___x____xxx_xxxxx__x("\u008D", "Áâ\u0092i\u0019hG_ðpK")))
        {
          if (term.Length > 1)
          {
            phrases.Add(term.Substring(1));
          }
        }
        else
        {
          // Split keeps empty entries, so "a--b" adds "a", an empty string and "b" to the end of
          // the terms.
          foreach (string part in term.Split(new char[] { '-', }))
          {
            terms.Add(part);
          }
        }
      }

      // The extra term comes from the raw input, not from the split terms, and it is appended only
      // when it is not null.
      string extra = _x_x_x__x_x__x_____xx__x.___x_x_____x_x_xxxxx___(_x___x___xx__x_x__x_x_x);
      if (extra != null)
      {
        terms.Add(extra);
      }

      string[] result = terms.ToArray();
      _xx_xx__xxx___x___xx__ = phrases.ToArray();
      if (__x_x_______xxxxx__xxx__)
      {
        // Array.Sort is not stable, so terms of equal length may come out in any order.
        Array.Sort(result, (first, second) => second.Length.CompareTo(first.Length));
        Array.Sort(_xx_xx__xxx___x___xx__, (first, second) => second.Length.CompareTo(first.Length));
      }

      return result;
    }

    /// <summary>
    /// True for strings of zero to four characters; a null argument throws NullReferenceException.
    /// </summary>
    private static bool _____x___xxxxx_____x__x_(string _x_x_xx__xxx_x___xxxxxx_)
    {
      return _x_x_xx__xxx_x___xxxxxx_.Length <= 4;
    }
  }
}
