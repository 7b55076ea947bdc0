/*
 * Reads and updates a brain's stored objects, either through a session or through a BrainInfo.
 * ApplyChanges walks a list of sync changes, sends each pending one to a sync method for its
 * object type, and reports percent progress. The event helpers work through the session's
 * transaction, cache and notifier, and record the event's state before and after each change. The
 * query and ForEach methods each open their own connection from _xx_x_x__x___xx_____x_x and close
 * it before they return. When streaming is unsupported, the ForEach methods copy all rows to a
 * list and close the connection before calling back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio.Core.Commands;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Results;

namespace WelreLio.Core
{
    public partial class DBLoader
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        public OperationResult ApplyChanges(BrainSession session, List<SyncChange> changes, Action<int> progress)
        {
            session.Log(DecryptString("|^SQk\n:4\u0005)\u0001\u0012/áûþøÃÂ", "Ç\u0001U\u000B¼´Í\u0008\u000Cön!U\u0098"), Array.Empty<string>());

            // total counts every change, pending or not, while done counts only pending ones, so
            // with 4 changes of which 2 are pending the callback receives 25 and then 50.
            var total = changes.Count;
            var done = 0;

            foreach (var change in changes)
            {
                // Changes in any other status are skipped and do not advance the count.
                if (change.Status == SyncChangeStatus.Pending)
                {
                    if (change.ObjectType == SyncObjectType.Thought)
                    {
                        SyncThought(session, change.ObjectId, change.Timestamp);
                    }
                    else if (change.ObjectType == SyncObjectType.FileAttachment)
                    {
                        SyncAttachment(session, change.ObjectId, AttachmentKind.File, change.Timestamp);
                    }
                    else if (change.ObjectType == SyncObjectType.UrlAttachment)
                    {
                        SyncAttachment(session, change.ObjectId, AttachmentKind.Url, change.Timestamp);
                    }
                    else if (change.ObjectType == SyncObjectType.Link)
                    {
                        SyncLink(session, change.ObjectId, change.Timestamp);
                    }
                    else if (change.ObjectType == SyncObjectType.CalendarEvent)
                    {
                        SyncEvent(session, change.ObjectId, change.Timestamp);
                    }
                    else
                    {
                        // An unknown object type ends the whole run with this exception; earlier
                        // changes in the list have already been synced and later ones are never
                        // reached.
                        throw new NotSupportedException();
                    }

                    done++;
                    // Integer division truncates, so 3 pending out of 3 reports 33, 66 and then
                    // 100. The division only runs inside the loop, so total is at least 1 here.
                    progress(done * 100 / total);
                }
            }

            return OperationResult.Create(null);
        }

        /// <summary>
        /// Deletes the event's reminders and all its occurrences, records the event in the
        /// transaction, drops it from the session cache and notifies listeners with its id.
        /// </summary>
        void RemoveEvent(BrainSession session, CalendarEvent calendarEvent)
        {
            session.Transaction.Database.Execute(EventCommands.ForReminders(calendarEvent.Id).BuildDelete());

            session.Transaction.Database.Execute(EventCommands.ForOccurrences(calendarEvent.Id).BuildDeleteAll());

            session.Transaction.RecordBefore<CalendarEvent>(calendarEvent, ChangeKind.Insert);

            session.Transaction.RecordAfter<CalendarEvent>(calendarEvent, ChangeKind.Delete);

            session.Cache.Remove<CalendarEvent>(calendarEvent);

            session.Notifier.NotifyChanged(new Guid[] { calendarEvent.Id });
        }

        /// <summary>
        /// Applies handler to one event. It looks the event up in the session cache first and falls
        /// back to Load; an id that neither finds throws, with the id appended to the message.
        /// </summary>
        void UpdateEvent(BrainSession session, Guid eventId, EventChangeHandler handler, DateTime? since = null)
        {
            bool fromCache = true;
            CalendarEvent calendarEvent = session.Cache.TryGet<CalendarEvent>(eventId);
            if (calendarEvent == null)
            {
                calendarEvent = session.Cache.Load<CalendarEvent>(eventId);
                fromCache = false;
                if (calendarEvent == null)
                {
                    throw new Exception(DecryptString("\u0094®º\u0088\u0099Ô\u0095l~1~pSCP\u001Bxi", "û\u0095*\u0016ð0¸¦Ù") + eventId.ToString());
                }
            }
            // With since null the threshold is DateTime.MinValue, so any event starting after that
            // is updated; otherwise only events starting strictly after since are touched.
            DateTime threshold =
                since ?? DateTime.MinValue;

            if (calendarEvent.StartDateTime > threshold)
            {
                session.Transaction.Database.Execute(EventCommands.ForOccurrences(eventId));
                // RecordBefore runs before the handler changes the event and RecordAfter runs
                // after it, so the transaction is given the event on both sides of the change.
                session.Transaction.RecordBefore<CalendarEvent>(calendarEvent, ChangeKind.Update);
                handler.ApplyTo(calendarEvent);
                // Only an event that came from the cache is put back into it; one obtained through
                // Load is not written to the cache here.
                if (fromCache)
                {
                    session.Cache.Put<CalendarEvent>(calendarEvent, true, false);
                }
                session.Transaction.RecordAfter<CalendarEvent>(calendarEvent, ChangeKind.Update);

                session.Notifier.NotifyChanged(new Guid[] { calendarEvent.Id });
            }
        }

        /// <summary>
        /// Runs the single-event overload for each id in list order with the same handler and
        /// threshold; a missing id throws and leaves the later ids unprocessed.
        /// </summary>
        void UpdateEvent(BrainSession session, List<Guid> eventIds, EventChangeHandler handler, DateTime? since = null)
        {
            foreach (var eventId in eventIds)
            {
                UpdateEvent(session, eventId, handler, since);
            }
        }

        /// <summary>
        /// A null source, or a nameless source that is not a Link, yields an empty string; a
        /// nameless Link gets a name built from its two thoughts.
        /// </summary>
        public Result<string> GetSourceName(BrainInfo brain, IAttachmentSource source)
        {
            if (source == null)
            {
                return Result<string>.Success("");
            }
            if (string.IsNullOrEmpty(source.Name))
            {
                if (source is Link link)
                {
                    return GetLinkName(brain, link.ThoughtIdA, link.ThoughtIdB);
                }
                return Result<string>.Success("");
            }

            return Result<string>.Success(source.Name);
        }

        /// <summary>
        /// For each side, the loaded thought's Name is used. If LoadThought gives no thought or a
        /// null Name, the name GetThoughtNameAt reports for the current UTC time is used instead.
        /// The two names are joined around a fixed separator string.
        /// </summary>
        public Result<string> GetLinkName(BrainInfo brain, Guid thoughtIdA, Guid thoughtIdB)
        {
            var thoughtA = LoadThought(brain, thoughtIdA).Thought;
            var thoughtB = LoadThought(brain, thoughtIdB).Thought;

            string nameA = thoughtA?.Name ??
                                 GetThoughtNameAt(brain, thoughtIdA, DateTime.UtcNow).Item;
            string nameB = thoughtB?.Name ??
                                 GetThoughtNameAt(brain, thoughtIdB, DateTime.UtcNow).Item;
            return Result<string>.Success(nameA + DecryptString("A⁻O", "ïÊÏÖ§F") + nameB);
        }

        public SearchResult Search(BrainInfo brain, string text, bool matchCase, bool wholeWord)
        {
            // using var keeps the connection open until the method returns, so SearchResult.From
            // finishes reading the results before the connection is disposed.
            using var connection = _xx_x_x__x___xx_____x_x.OpenConnection(brain);
            return SearchResult.From(connection.Search(text, matchCase, wholeWord));
        }

        public HashSet<Guid> GetModifiedThoughtIds(BrainInfo brain, DateTime since)
        {
            using var connection = _xx_x_x__x___xx_____x_x.OpenConnection(brain);
            // Each GetModified method opens a connection for a single query and disposes it on
            // return, giving back the ids the connection reports for that type and time.
            return connection.GetIdsModifiedSince<Thought>(since);
        }

        public HashSet<Guid> GetModifiedLinkIds(BrainInfo brain, DateTime since)
        {
            using var connection = _xx_x_x__x___xx_____x_x.OpenConnection(brain);
            return connection.GetIdsModifiedSince<Link>(since);
        }

        public HashSet<Guid> GetModifiedAttachmentIds(BrainInfo brain, DateTime since)
        {
            using var connection = _xx_x_x__x___xx_____x_x.OpenConnection(brain);
            return connection.GetIdsModifiedSince<Attachment>(since);
        }

        public HashSet<Guid> GetModifiedEventIds(BrainInfo brain, DateTime since)
        {
            using var connection = _xx_x_x__x___xx_____x_x.OpenConnection(brain);
            return connection.GetIdsModifiedSince<CalendarEvent>(since);
        }

        public HashSet<Guid> GetModifiedNoteIds(BrainInfo brain, DateTime since)
        {
            using var connection = _xx_x_x__x___xx_____x_x.OpenConnection(brain);
            return connection.GetIdsModifiedSince<Note>(since);
        }

        /// <summary>
        /// Calls action for each thought whose Kind is Tag, stopping early on cancellation.
        /// </summary>
        public void ForEachTag(BrainInfo brain, Action<Thought> action, CancellationTokenSource cancellation)
        {
            var connection = _xx_x_x__x___xx_____x_x.OpenConnection(brain);
            try
            {
                // Where is deferred, so no rows are read until tags is enumerated, either by
                // ToList below or by the foreach.
                IEnumerable<Thought> tags = connection.Query<Thought>().Where(thought => thought.Kind == ThoughtKind.Tag);

                // Cancellation returns quietly instead of throwing, and the finally block still
                // closes the connection.
                if (cancellation.IsCancellationRequested)
                    return;

                // Without streaming support, rows are copied to a list while the connection is
                // open and the connection is closed before any callback runs. Setting it to null
                // keeps finally from disposing it a second time. With streaming, the connection
                // stays open through every callback.
                if (!_xx_x_x__x___xx_____x_x.SupportsStreaming)
                {
                    tags = tags.ToList();
                    connection.Dispose();
                    connection = null;
                }

                foreach (Thought tag in tags)
                {
                    // Checked before each callback, so a cancel takes effect at the next item and
                    // the current action call is never interrupted.
                    if (cancellation.IsCancellationRequested)
                        return;
                    action(tag);
                }
            }
            finally
            {
                connection?.Dispose();
            }
        }

        /// <summary>
        /// Follows the same pattern as ForEachTag, over the thoughts Query returns for ownerId.
        /// </summary>
        public void ForEachThought(BrainInfo brain, Guid ownerId, Action<Thought> action, CancellationTokenSource cancellation)
        {
            var connection = _xx_x_x__x___xx_____x_x.OpenConnection(brain);
            try
            {
                IEnumerable<Thought> thoughts = connection.Query<Thought>(ownerId);

                if (cancellation.IsCancellationRequested)
                    return;

                if (!_xx_x_x__x___xx_____x_x.SupportsStreaming)
                {
                    thoughts = thoughts.ToList();
                    connection.Dispose();
                    connection = null;
                }

                foreach (Thought thought in thoughts)
                {
                    if (cancellation.IsCancellationRequested)
                        return;
                    action(thought);
                }
            }
            finally
            {
                connection?.Dispose();
            }
        }

        /// <summary>
        /// Follows the same pattern as ForEachTag, over the links Query returns for ownerId.
        /// </summary>
        public void ForEachLink(BrainInfo brain, Guid ownerId, Action<Link> action, CancellationTokenSource cancellation)
        {
            var connection = _xx_x_x__x___xx_____x_x.OpenConnection(brain);
            try
            {
                IEnumerable<Link> links =
                    connection.Query<Link>(ownerId);

                if (cancellation.IsCancellationRequested)
                    return;

                if (!_xx_x_x__x___xx_____x_x.SupportsStreaming)
                {
                    links = links.ToList();
                    connection.Dispose();
                    connection = null;
                }

                foreach (var link in links)
                {
                    if (cancellation.IsCancellationRequested)
                        return;

                    action(link);
                }
            }
            finally
            {
                connection?.Dispose();
            }
        }

        /// <summary>
        /// Follows the same pattern as ForEachTag, over the attachments Query returns for ownerId.
        /// </summary>
        public void ForEachAttachment(BrainInfo brain, Guid ownerId, Action<Attachment> action, CancellationTokenSource cancellation)
        {
            var connection = _xx_x_x__x___xx_____x_x.OpenConnection(brain);
            try
            {
                IEnumerable<Attachment> attachments =
                    connection.Query<Attachment>(ownerId);
                if (cancellation.IsCancellationRequested)
                    return;

                if (!_xx_x_x__x___xx_____x_x.SupportsStreaming)
                {
                    attachments = attachments.ToList();
                    connection.Dispose();
                    connection = null;
                }

                foreach (var attachment in attachments)
                {
                    if (cancellation.IsCancellationRequested)
                        return;
                    action(attachment);
                }
            }
            finally
            {
                // Runs on every exit path, including cancellation and exceptions thrown by action,
                // unless the list branch already closed the connection.
                connection?.Dispose();
            }
        }
    }
}
