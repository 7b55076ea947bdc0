/*
 * Handles three edits to a stored Content record inside a Session: renaming it, changing its
 * location, and updating its file date and length. Each method returns a NotEnabled result when
 * session.Settings.Enabled is false. Otherwise it loads the Content by id, changes it, saves it
 * with SaveNotifyDB, logs the change through RecordChange, and then refreshes the session pool
 * entries for the content's Source. Renaming can also rename and relabel the parent Source.
 * Exceptions are logged and turned into error results, but are rethrown when a debugger is
 * attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core.Commands;
using WelreLio.Core.Contents;
using WelreLio.Core.Results;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
#pragma warning disable CS8625

namespace WelreLio.Core
{
    public partial class ArchiveContentRetriever
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string Decrypt(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Runs synchronously and wraps its result in Task.FromResult; the returned list holds only
        /// the renamed content, not the Source it may also change.
        /// </summary>
        public Task<SourcesResult> RenameContentAsync(Session session, Guid contentId, string name)
        {
            if (!session.Settings.Enabled) return Task.FromResult(ResultFactory<SourcesResult>.NotEnabled());

            try
            {
                session.Trace(Decrypt("\u0083³\u0080\u0084Üªd|NbiEHZT%):\u001B=\u000E\u000F", "'ÈC£\u0098`ª¶¾3¶z"), Array.Empty<string>());

                var t = session.Data.GetDataObj<Content>(contentId);
                session.Changes.BeginUpdate(t, Fields.Update);

                // The stored name is the URI-decoded form, so the saved name and the logged new
                // value never hold escape sequences.
                name = UX.DecodeUri(name);

                // The previous value is kept before assignment so RecordChange receives both the
                // old and the new name.
                var w = t.Name;
                t.Name = name;

                session.Data.SaveNotifyDB(t, true, false);

                RecordChange(session, t, ContentChange.ChangeType.ChangedName, w, t.Name);

                session.Changes.EndUpdate(t, Fields.Update);

                // The index for the source is rebuilt before the Source is loaded, so the later
                // checks and edits act on the same SourceId as the content.
                session.Pool.CreateIndexSourcesContents(t.SourceId, false);
                var l = session.Data.GetDataObj<Source>(t.SourceId);

                // When GetChanges with a count of 20 already yields a ChangedName entry, the
                // Source is left as it is and only an info line with its name is logged; otherwise
                // the Source is renamed as well.
                if (session.Data.GetChanges(l.Id, 20, false).FirstOrDefault(x => x.ModType == ContentChange.ChangeType.ChangedName) != null)
                {
                    ___x___x____xxxxxx__x__x.Info(Log.Format(Decrypt("¸\u0092q,a\u007FOIB_S#k", "") + l.Name + Decrypt("", "Å$L<\u00935:=\u0006\u00127¿å"), Array.Empty<object>()), 4122);
                }
                else
                {
                    // The source command is queued before BeginUpdate, so it is in place ahead of
                    // the Source's update bracket.
                    session.Changes.Queue.Enqueue(SourceCommands.Create(l.Id));
                    session.Changes.BeginUpdate(l, Fields.Update);

                    // A non-empty search query derived from the name becomes the Source's Label,
                    // and name is replaced with its free-text sentence form; the Source then gets
                    // that form while the content keeps the decoded name saved earlier.
                    var i = StringExt.Get_SearchEngineQuery(name);
                    if (i.Length > 0)
                    {
                        name = StringExt.Get_FreeTextSentence(name);

                        var o = l.Label;
                        l.Label = i;

                        RecordChange(session, l, ContentChange.ChangeType.ChangedLabel, o, l.Label);
                    }

                    var e = l.Name;
                    l.Name = name;

                    session.Data.SaveNotifyDB(l, true, false);

                    RecordChange(session, l, ContentChange.ChangeType.ChangedName, e, l.Name);

                    session.Changes.EndUpdate(l, Fields.Update);

                    session.Pool.AddToScope(new[] { l.Id });
                }

                return Task.FromResult(SourcesResult.Success(new List<Content> { t }));

            }
            catch (Exception ex)
            {
                ___x___x____xxxxxx__x__x.Error(Log.Format(Decrypt("/k\u001F", ""), new object[] { ex }), 4147);

                // Rethrowing under a debugger keeps the original stack; in normal runs the caller
                // gets only the exception message.
                if (Debugger.IsAttached) throw;
                return Task.FromResult(ResultFactory<SourcesResult>.Error(ex.Message));
            }
        }

        /// <summary>
        /// Both length checks run before the Enabled check, so an overlong location is rejected
        /// even when the session is disabled; for example, a 1025-character location fails the
        /// first check whatever its type.
        /// </summary>
        public OperationResult ChangeLocation(Session session, Guid contentId, ContentType contentType, string location)
        {
            if (location.Length > 1024)
                return ResultFactory<OperationResult>.Error(Decrypt("\u0080¼»·¾\u008C\u0086\u0097\u0097u(cy~E_[V.g+-?\u0006\u000F\u0015\u001D\u001B¦àõã\u0082ÅÕÙÙ±¤ýÐë", "") + location);

            if (location.Length > _xx_xxx__xx_x____x__xxxx)
            {
                // Locations longer than _xx_xxx__xx_x____x__xxxx but at most 1024 characters are
                // rejected only for Plain and Binary_Unknown content; other types pass.
                if (contentType == ContentType.Plain || contentType == ContentType.Binary_Unknown)
                    return ResultFactory<OperationResult>.Error(string.Concat(
                            Decrypt("/\u0001\u0008âéùõúÈÙ\u0094Þºªµ²º\u0080\u0088Ó\u0097cq0~pQIAT $o8<\t\u000ER\u0015åééáô\u0083Å×\u0098", "nU-}p¥ìØ\t"),
                            $"{_xx_xxx__xx_x____x__xxxx}",
                            Decrypt("-\0\u001B", "4röeL{'¦8\u008Dò"),
                            location));
            }

            if (!session.Settings.Enabled) return ResultFactory<OperationResult>.NotEnabled();

            try
            {
                var s = session.Data.GetDataObj<Content>(contentId);

                session.Trace(Decrypt("\u0011%66N4\u000B\u0001=÷þðû÷ËÈÚÏ\u008E¦³¶ª\u008C\u0083\u009D", ""), Array.Empty<string>());

                // Reset clears any commands already pending, so the queue afterwards holds just
                // the reindex command for this content.
                session.Changes.Queue.Reset();
                session.Changes.Queue.Add(new ReindexCommand(contentId));

                session.Changes.BeginUpdate(s, Fields.Update);

                var c = s.Location;
                s.Location = location;

                session.Data.SaveNotifyDB(s, true, false);

                RecordChange(session, s, ContentChange.ChangeType.ChangedLocation, c, s.Location);

                session.Changes.EndUpdate(s, Fields.Update);

                // After the save, the Source is invalidated, added to scope and re-indexed, and
                // only then is the content's own pool entry deleted.
                InvalidateSource(session, s.SourceId, true);

                session.Pool.AddToScope(new[] { s.SourceId });
                session.Pool.CreateIndexSourcesContents(s.SourceId, false);
                session.Pool.Delete(new[] { s.Id });

                return OperationResult.Success(null);
            }
            catch (Exception e)
            {
                ___x___x____xxxxxx__x__x.Error(Log.Format(Decrypt("\u0096Ä\u0086", ""), new object[] { e }), 4194);

                if (Debugger.IsAttached) throw;
                return ResultFactory<OperationResult>.Error(e.Message);
            }
        }

        public OperationResult UpdateFileInfo(Session session, Guid contentId, DateTime modified, long length)
        {
            if (!session.Settings.Enabled) return ResultFactory<OperationResult>.NotEnabled();

            try
            {
                // Unlike the other two methods, this one changes fields without BeginUpdate and
                // EndUpdate.
                var g = session.Data.GetDataObj<Content>(contentId);
                g.FileModificationDateTime = modified;
                g.DataLength = length;

                session.Data.SaveNotifyDB(g, true, false);
                // No old or new values are passed; the change type comes from Get_ModType,
                // starting from ChangedContent.
                RecordChange(session, g, Get_ModType(g, ContentChange.ChangeType.ChangedContent), null, null);

                session.Pool.CreateIndexSourcesContents(g.SourceId, false);
                session.Pool.Delete(new[] { g.Id });

                return OperationResult.Success(null);
            }
            catch (Exception e)
            {
                ___x___x____xxxxxx__x__x.Error(Log.Format(Decrypt("Dv0", ""), new object[] { e }), 4228);

                if (Debugger.IsAttached) throw;
                return ResultFactory<OperationResult>.Error(e.Message);
            }
        }
    }
}
