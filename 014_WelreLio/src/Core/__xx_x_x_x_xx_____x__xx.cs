/*
 * Deletes thoughts along with the data hanging off them, and imports an archive or backup stream
 * into an internal attachment. DeleteThoughts checks the session, resolves the ids through
 * GetThoughts and logs once. It then removes every thought from the lookup before deleting any of
 * them. After that it works through each thought in turn, deleting its links, attachments and
 * calendar events, then the stored record, and finally queuing sync changes. ImportArchive and
 * ImportBackup share one path: find the internal attachment by its fixed name, write the stream
 * into it, then call Refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.Caching;
using WelreLio.Core.Model;
using WelreLio.Core.Responses;
using WelreLio.Sys.Logging;

namespace WelreLio.Core
{
    public partial class __xx_x_x_x_xx_____x__xx
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Stops at the first failing step and returns that failure. Thoughts already handled
        /// earlier in the loop are not restored.
        /// </summary>
        public Response DeleteThoughts(CoreContext context, List<Guid> thoughtIds)
        {
            Session session = context.Session;
            if (!session.IsAuthenticated)
                return Responses<Response>.NotAuthenticated();
            // Building a HashSet drops duplicate ids, so a thought listed twice is fetched and
            // deleted once.
            ThoughtsResponse idIndex = GetThoughts(context.Session, new HashSet<Guid>(thoughtIds), true);
            if (!idIndex.IsSuccess())
                return Responses<Response>.Failure(idIndex.Errors);
            List<Thought> thoughts = idIndex.Thoughts;
            // A single thought is logged with its name. Any other count, including zero, uses the
            // general message with no arguments. For zero, both loops do nothing and the call
            // returns success.
            if (thoughts.Count == 1)
            {
                context.Log(DecodeString("\u00059:\nB7\u001Fííûó\u00C9\u00CC\u00C4\u00C7\u00DE¨³", "7\u0010b¦YJp\u0017"), new string[] { thoughts[0].Name });
            }
            else
            {
                context.Log(DecodeString("\u009F¿¼°\u00C8©\u0091\u0097f~tKzJHWO+&>", ""), Array.Empty<string>());
            }
            // All thoughts leave the lookup before the second loop starts. A failure on the second
            // thought therefore still leaves the third missing from the lookup, though it stays
            // stored.
            foreach (Thought thought in thoughts)
            {
                context.Lookup.Remove(new Guid[] { thought.Id });
            }
            foreach (Thought thought in thoughts)
            {
                List<Link> linksToDelete = context.Store.GetLinks(thought.Id);
                Response res = DeleteLinks(context, linksToDelete.Select(link => link.Id).ToList());
                if (!res.IsSuccess())
                    return res;
                foreach (Attachment attachment in context.Store.GetAttachments(thought.Id))
                {
                    // Url and ExternalFile attachments are skipped and left in place. Every other
                    // attachment type goes through DeleteAttachment.
                    if (attachment.Type != AttachmentType.Url && attachment.Type != AttachmentType.ExternalFile)
                    {
                        AttachmentResponse attachmentResponse = DeleteAttachment(context, attachment.Id, true);
                        if (!attachmentResponse.IsSuccess())
                            return Responses<Response>.Failure(attachmentResponse.Errors);
                    }
                }
                List<CalendarEvent> calendarEvents = GetThoughtDetails(context.Session, thought.Id, false).CalendarEvents;
                DeleteCalendarEvents(context, calendarEvents, null);
                __xxx____xxx___xxx__x_xx.Delete(context.Session, thought.Id);
                try
                {
                    context.Store.Delete<Thought>(thought);
                    AddHistory(context, thought, HistoryEntry.ActionType.Deleted, thought.Name, null);
                    LinkSet linkSet = LinkSet.FromThought(thought);
                    context.Store.Remove<LinkSet>(linkSet);
                    context.Sync.Cache.Remove(CacheKey.ForThought(thought.Id).ToKeyString());
                    // Any queued delete of the link set and insert of the thought are withdrawn
                    // first. The link set is then queued as an insert and the thought as a delete.
                    context.Sync.CancelChange<LinkSet>(linkSet, ChangeType.Delete);
                    context.Sync.CancelChange<Thought>(thought, ChangeType.Insert);
                    context.Sync.QueueChange<LinkSet>(linkSet, ChangeType.Insert);
                    context.Sync.QueueChange<Thought>(thought, ChangeType.Delete);
                }
                catch (Exception ex)
                {
                    // Any exception from the store, history or sync steps is logged with code
                    // 4828. The method then returns a failure with no errors. Links, attachments
                    // and events already removed for this thought stay removed.
                    ___x_xxxx_x___x_xxxxxxx.Error(Messages.Format(ex.Message, Array.Empty<object>()), 4828);
                    return Responses<Response>.Failure(null);
                }
                // Deleting a type or tag thought reloads that list in the lookup and invalidates
                // its cached copy.
                if (thought.Kind == ThoughtKind.Type)
                {
                    context.Lookup.ReloadTypes();
                    context.Sync.Cache.InvalidateTypes();
                }
                if (thought.Kind == ThoughtKind.Tag)
                {
                    context.Lookup.ReloadTags();
                    context.Sync.Cache.InvalidateTags();
                }
            }
            return Response.Success(null);
        }

        public Response ImportArchive(CoreContext context, FileStream stream)
        {
            if (!context.Session.IsAuthenticated)
                return Responses<Response>.NotAuthenticated();
            context.Log(
                DecodeString("\u00176\u0019qÅy\bq¿¨\u0084À5Qîµ*\b­#\u001f5\u0093Km­\u0018g\u000e´ïì¡\u0085Ùíà\u0081©ú¦\u0002}¯", "\u00DC\u00C5L«5ôè\n\u0095\u00C2V\u0081¥"),
                Array.Empty<string>());
            // The cache is cleared before the write, so it stays cleared even if the write fails.
            // ImportBackup does not clear it.
            context.Sync.Cache.Clear();
            // The call blocks on the async result and uses the first attachment found under the
            // archive name.
            Attachment attachment = FindAttachmentsAsync(context.Session, context.User,
                Attachment.Origin.Internal, Attachment.ArchiveName).Result.Data.Attachments[0];
            Response response = WriteAttachment(context, attachment, stream);
            if (response.IsFailure())
                return response;
            // Refresh runs only after a successful write.
            Refresh(context);
            return Response.Success(null);
        }

        public Response ImportBackup(CoreContext context, FileStream stream)
        {
            if (!context.Session.IsAuthenticated)
                return Responses<Response>.NotAuthenticated();
            context.Log(
                DecodeString("ê¨©»õ¡\u0081\u0091\u0099\u0099cOfzKGyTQ+", ""),
                Array.Empty<string>());
            // Same lookup as the archive import, but under the backup name.
            Attachment attachment = FindAttachmentsAsync(context.Session, context.User,
                Attachment.Origin.Internal, Attachment.BackupName).Result.Data.Attachments[0];
            Response response = WriteAttachment(context, attachment, stream);
            if (response.IsFailure())
                return response;
            Refresh(context);
            return Response.Success(null);
        }
    }
}
