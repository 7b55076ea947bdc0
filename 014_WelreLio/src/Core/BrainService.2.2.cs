/*
 * Provides calendar-event reads and writes, plus a two-phase find-and-replace over a brain's names
 * and labels. Read methods check brain.CanRead and open a connection through
 * _xxxxxxx__x_x_xxxxxx_x_x.GetConnection. Any exception they hit is logged and returned as a
 * Failed result instead of being thrown. Write methods work inside a BrainContext: they open an
 * undo step, record undo and redo entries on context.Transaction, mark affected cache keys, change
 * context.Database and notify listeners. GetReplacePreview builds status-tagged ReplaceListItem
 * objects, and ApplyReplace acts only on the items marked Ok, so callers preview first and then
 * pass that list on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Core.Caching;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Core
{
  public partial class BrainService
  {
    // Called in this class and defined nowhere: joined to the project decoder.
    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

    public CalendarEventsResult
      GetCalendarEvents(Brain brain, DateTime start, DateTime end)
    {
      // A brain that cannot be read gives an Unavailable result before any connection is opened.
      if (!brain.CanRead)
        return ResultFactory<CalendarEventsResult>.Unavailable();

      try
      {
        // The using block disposes the connection on both the normal return and the exception
        // path.
        using (var connection = _xxxxxxx__x_x_xxxxxx_x_x.GetConnection(brain))
          return CalendarEventsResult.FromEvents(connection.GetCalendarEvents(start, end));
      }
      catch (Exception ex)
      {
        // The caught exception's full text is logged with a fixed numeric code and also sent back
        // to the caller in the Failed result.
        __x__xx_xxx__xx__xx_x__.LogError(LogFormatter.Format(DecodeString("", "ÒT\n\u0086Á") + $"{ex.ToString()}"), 8333);
        return ResultFactory<CalendarEventsResult>.Failed(ex.ToString());
      }
    }

    public CalendarEventsResult
      GetThoughtCalendarEvents(Brain brain, Guid thoughtId, bool includeLinked = true)
    {
      if (!brain.CanRead)
        return ResultFactory<CalendarEventsResult>.Unavailable();

      try
      {
        using (var connection = _xxxxxxx__x_x_xxxxxx_x_x.GetConnection(brain))
          return CalendarEventsResult.FromEvents(connection.GetThoughtCalendarEvents(thoughtId, includeLinked).ToList());
      }
      catch (Exception ex)
      {
        __x__xx_xxx__xx__xx_x__.LogError(LogFormatter.Format(DecodeString("", "\u00ADs°\u000Cì¼l@Ø") + $"{ex.ToString()}"), 8352);
        return ResultFactory<CalendarEventsResult>.Failed(ex.ToString());
      }
    }

    public ValueResult<List<Guid>>
      GetCalendarEventThoughtIds(Brain brain, Guid calendarEventId)
    {
      if (!brain.CanRead)
        return ResultFactory<ValueResult<List<Guid>>>.Unavailable();

      try
      {
        using (var connection = _xxxxxxx__x_x_xxxxxx_x_x.GetConnection(brain))
          return ValueResult<List<Guid>>.Success(connection.GetCalendarEventThoughtIds(calendarEventId));
      }
      catch (Exception ex)
      {
        __x__xx_xxx__xx__xx_x__.LogError(LogFormatter.Format(DecodeString("", "3\u001Fb¼¦Èµ\u0012¹$") + $"{ex.ToString()}"), 8368);
        return ResultFactory<ValueResult<List<Guid>>>.Failed(ex.ToString());
      }
    }

    public CalendarEventsResult
      GetAllCalendarEvents(Brain brain)
    {
      if (!brain.CanRead)
        return ResultFactory<CalendarEventsResult>.Unavailable();

      try
      {
        using (var connection = _xxxxxxx__x_x_xxxxxx_x_x.GetConnection(brain))
          return CalendarEventsResult.FromEvents(connection.GetAllCalendarEvents());
      }
      catch (Exception ex)
      {
        __x__xx_xxx__xx__xx_x__.LogError(LogFormatter.Format(DecodeString("\u0084¯¥\u008Aº\u0085\u0098\u0086\u0089jdv[~JHZ_#;\u0015!;\u000B\u0018\0ZäðìóíÐÂÝ×à", "") + $"{ex.ToString()}"), 8384);
        return ResultFactory<CalendarEventsResult>.Failed(ex.ToString());
      }
    }

    public CalendarEventResult
      CreateCalendarEvent(BrainContext context, CalendarEvent calendarEvent)
    {
      // Unlike the getters, this has no try/catch, so an exception from the insert or the history
      // entry reaches the caller.
      if (!context.Brain.CanWrite)
        return ResultFactory<CalendarEventResult>.Unavailable();

      context.BeginUndoStep(DecodeString("\u00ADnca;_QOPLZ\u0005,8>\u000C\r\u0011\u0005;óéýî", "_icÌµ"));
      InsertCalendarEvent(context, calendarEvent);
      // The history entry has no previous value and takes the event's Summary as the new value.
      AddHistoryEntry(context, calendarEvent, HistoryEntry.EntryTypes.CreatedCalendarEvent, null, calendarEvent.Summary);
      return CalendarEventResult.FromEvent(calendarEvent);
    }

    public ValueResult<List<ReplaceListItem>>
      GetReplacePreview(BrainContext context, ReplaceTargetTypes targetType, string find, string replacement, bool ignoreCase, bool useRegex)
    {
      var items = new List<ReplaceListItem>();
      // Each match pairs an item id (Item1) with its current text (Item2); the set is filled
      // before the connection is disposed, and the loop below reads only this set.
      HashSet<Tuple<Guid, string>> matches;
      using (var connection = _xxxxxxx__x_x_xxxxxx_x_x.GetConnection(context.Brain))
      {
        switch (targetType)
        {
          case ReplaceTargetTypes.ThoughtNames:
            matches = connection.FindInThoughtNames(find, ignoreCase, useRegex);
            break;
          case ReplaceTargetTypes.ThoughtLabels:
            matches = connection.FindInThoughtLabels(find, ignoreCase, useRegex);
            break;
          case ReplaceTargetTypes.LinkLabels:
            matches = connection.FindInLinkLabels(find, ignoreCase, useRegex);
            break;
          case ReplaceTargetTypes.TypeNames:
            matches = connection.FindInSpecialThoughtNames(find, ignoreCase, useRegex, SpecialThoughtKinds.Type);
            break;
          case ReplaceTargetTypes.TagNames:
            matches = connection.FindInSpecialThoughtNames(find, ignoreCase, useRegex, SpecialThoughtKinds.Tag);
            break;
          default:
            throw new ArgumentOutOfRangeException(nameof(targetType));
        }
      }
      foreach (var match in matches)
      {
        // When regex mode is off, find is escaped so it matches literally; case-insensitivity
        // comes only from ignoreCase.
        var replaced = Regex.Replace(match.Item2, useRegex ? find : Regex.Escape(find), replacement, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        // The result has one fixed sequence swapped for another and is then trimmed, so
        // surrounding whitespace never reaches the stored text.
        replaced = replaced.Replace(DecodeString("îõ", "<}$ð4Ôò"), DecodeString("Ï", "\u0096=WÄ«\u0081")).Trim();
        var status = ReplaceStatus.Ok;
        // Every target type currently uses the same 1024-character limit; the separate branches
        // allow the limits to differ per type.
        switch (targetType)
        {
          case ReplaceTargetTypes.ThoughtNames:
          case ReplaceTargetTypes.LinkLabels:
            if (replaced.Length > 1024)
              status = ReplaceStatus.TooLong;
            break;
          case ReplaceTargetTypes.TagNames:
          case ReplaceTargetTypes.TypeNames:
            if (replaced.Length > 1024)
              status = ReplaceStatus.TooLong;
            break;
          case ReplaceTargetTypes.ThoughtLabels:
            if (replaced.Length > 1024)
              status = ReplaceStatus.TooLong;
            break;
        }
        // Only names can become Empty. For example, replacing all of "Foo" with "" marks a thought
        // name Empty, while a thought label or link label stays Ok and may be cleared.
        if (status == ReplaceStatus.Ok && replaced.Length == 0 && targetType != ReplaceTargetTypes.ThoughtLabels && targetType != ReplaceTargetTypes.LinkLabels)
          status = ReplaceStatus.Empty;
        var item = new ReplaceListItem(targetType, match.Item1, match.Item2, replaced, status);
        items.Add(item);
      }
      return ValueResult<List<ReplaceListItem>>.Success(items);
    }

    public OperationResult
      ApplyReplace(BrainContext context, List<ReplaceListItem> items, Action<int> progress)
    {
      // One undo step covers the whole batch, so undoing it reverts every rename and label change
      // made below.
      context.BeginUndoStep(DecodeString("", ""));
      var total = items.Count;
      var done = 0;
      foreach (var item in items)
      {
        // Items with TooLong or Empty status are skipped and do not advance progress.
        if (item.Status == ReplaceStatus.Ok)
        {
          switch (item.TargetType)
          {
            case ReplaceTargetTypes.ThoughtNames:
              RenameThought(context, item.Id, item.ReplacedText);
              break;
            case ReplaceTargetTypes.TagNames:
              RenameSpecialThought(context, item.Id, SpecialThoughtKinds.Tag, item.ReplacedText);
              break;
            case ReplaceTargetTypes.TypeNames:
              RenameSpecialThought(context, item.Id, SpecialThoughtKinds.Type, item.ReplacedText);
              break;
            case ReplaceTargetTypes.ThoughtLabels:
              SetThoughtLabel(context, item.Id, item.ReplacedText);
              break;
            case ReplaceTargetTypes.LinkLabels:
              SetLinkLabel(context, item.Id, item.ReplacedText);
              break;
            default:
              // An unknown target type throws only after earlier items have already been applied
              // within this undo step.
              throw new ArgumentOutOfRangeException(nameof(items));
          }
          done++;
          // The percentage divides by all items, including skipped ones. With 4 items of which 3
          // are Ok, it reports 25, 50 and 75. With an empty list the loop never runs, so no
          // division by zero occurs.
          progress.Invoke(done * 100 / total);
        }
      }
      return OperationResult.Complete(null);
    }

    private void InsertCalendarEvent(BrainContext context, CalendarEvent calendarEvent)
    {
      // Marks the event's link list and parent cache keys as affected so cached data for them is
      // invalidated.
      context.Transaction.AffectedKeys.Add(CacheKeys.CalendarEventLinks(calendarEvent.Id).ToListKey());
      context.Transaction.AffectedKeys.Add(CacheKeys.CalendarEvent(calendarEvent.Id).ToParentKey());
      // Undo is recorded as a Delete and redo as an Insert, so undoing removes the new event and
      // redoing adds it back.
      context.Transaction.AddUndo<CalendarEvent>(calendarEvent, ChangeTypes.Delete);
      context.Transaction.AddRedo<CalendarEvent>(calendarEvent, ChangeTypes.Insert);
      context.Database.Insert<CalendarEvent>(calendarEvent);
      context.Notifier.NotifyChanged(new[] { calendarEvent.Id });
    }

    private void UpdateCalendarEvent(BrainContext context, Guid calendarEventId, ICalendarEventUpdate update, DateTime? startsAfter = null)
    {
      bool id_ownsCalConn = true;
      // Looks in committed data first and then in pending data; the flag records which source the
      // event came from.
      CalendarEvent calendarEvent = context.Database.Find<CalendarEvent>(calendarEventId);
      Guid id;
      if (calendarEvent == null)
      {
        calendarEvent = context.Database.FindPending<CalendarEvent>(calendarEventId);
        id_ownsCalConn = false;
        if (calendarEvent == null)
        {
          var message = DecodeString("\u0093«\u0081\u0085\u0086Ùog{6{K^\\]`}n", "Ú6©\u001C!qû");
          id = calendarEventId;
          // The error message ends with the missing event id.
          throw new Exception(message + id.ToString());
        }
      }
      // With no startsAfter given, any event starting after DateTime.MinValue is updated. The
      // comparison is strict, so an event starting exactly at startsAfter is left unchanged.
      startsAfter = startsAfter ?? DateTime.MinValue;
      if (calendarEvent.StartDateTime > startsAfter.Value)
      {
        context.Transaction.AffectedKeys.Add(CacheKeys.CalendarEvent(calendarEventId));
        // AddUndo is called before update.Apply and AddRedo after it, so the two records see the
        // event before and after the change.
        context.Transaction.AddUndo<CalendarEvent>(calendarEvent, ChangeTypes.Update);
        update.Apply(calendarEvent);
        // Only an event found by Find is written back through Database.Update; a pending event
        // just has the update applied to the object FindPending returned.
        if (id_ownsCalConn)
          context.Database.Update<CalendarEvent>(calendarEvent, true, true, false);
        context.Transaction.AddRedo<CalendarEvent>(calendarEvent, ChangeTypes.Update);
        context.Notifier.NotifyChanged(new[] { calendarEvent.Id });
      }
    }
  }
}
