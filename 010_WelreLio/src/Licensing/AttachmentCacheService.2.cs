/*
 * Keeps brain-session records and an in-memory subscription list in step, and registers
 * data-exchange jobs before their attachment is loaded. Each method opens its own session from
 * connectionManager and saves before the session is disposed. Subscription changes are written to
 * the session first and only then applied to the in-memory list, which HasSubscription reads.
 * ProcessExchangeJob writes its records in one save, then loads the attachment and notifies
 * listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;
using WelreLio.ThoughtNode.DataExchange;

namespace WelreLio.Licensing {
    public partial class AttachmentCacheService : IClientLogic {
        private static string DecryptString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);


        /// <summary>
        /// Records the client id as an access-token item and saves at once.
        /// </summary>
        public void DeleteClient(Guid clientId) {
            using WelreLio.Licensing.IBrainConnectionManager.DataSession session = connectionManager.OpenBrainSession();
            session.AddItem<Brains.AccessToken>(clientId);
            session.SaveChanges();
        }

        /// <summary>
        /// Returns null when no entry collection exists for the brain and entry pair.
        /// </summary>
        public List<Guid> GetConnectedIds(Guid brainId, Guid entryId) {
            using WelreLio.Licensing.IBrainConnectionManager.DataSession session = connectionManager.OpenBrainSession();
            var entries = session.FindEntryCollection(brainId, entryId);
            return entries?.ConnectedIds;
        }

        public void SetConnectedIds(Guid brainId, Guid entryId, List<Guid> connectedIds) {
            using WelreLio.Licensing.IBrainConnectionManager.DataSession session = connectionManager.OpenBrainSession();
            session.SetEntryCollection(brainId, entryId, connectedIds);
            session.SaveChanges();
        }

        /// <summary>
        /// The list is only updated after SaveChanges returns, so a failed save leaves the
        /// in-memory list unchanged.
        /// </summary>
        public void AddSubscription(ThoughtNode.AttachmentSource source) {
            using (WelreLio.Licensing.IBrainConnectionManager.DataSession session = connectionManager.OpenBrainSession()) {
                session.AddSubscriptionRecord(source.BrainGuidValue, source.brainPath);
                session.SaveChanges();
            }
            subscriptions.Add(source);
        }

        public void RemoveSubscription(ThoughtNode.AttachmentSource source) {
            using (WelreLio.Licensing.IBrainConnectionManager.DataSession session = connectionManager.OpenBrainSession()) {
                session.RemoveSubscriptionRecord(source.BrainGuidValue, source.brainPath);
                session.SaveChanges();
            }
            // Matches by brain id and path rather than by reference, and removes every duplicate.
            subscriptions.RemoveAll(existing => existing.BrainGuidValue == source.BrainGuidValue
            && existing.brainPath == source.brainPath);
        }

        /// <summary>
        /// Throws if this brain already has a record for the job's exchange id. Records, link and
        /// status share one SaveChanges, and the attachment is only loaded after that save.
        /// </summary>
        public void ProcessExchangeJob(IDataExchangeJob job) {
            using (WelreLio.Licensing.IBrainConnectionManager.DataSession session = connectionManager.OpenBrainSession()) {
                List<Brains.BrainRecord> records = session.GetAll<Brains.BrainRecord>();
                if (records.Any(existing => (existing.BrainId == ((IDataExchangeLoggable)job).BrainId && existing.ExchangeId == job.ExchangeId)))
                    throw new Exception(DecryptString("\u008B£¿¸\u008A\u009F°\u008B`aa6|HYWX$>n0$\n\u0019\u0005\u000B", ""));
                Brains.BrainRecord record = Brains.BrainRecord.Create(((IDataExchangeLoggable)job).BrainId, job.ExchangeId);
                // The new sequence starts at one past the highest stored sequence, or at 1 when
                // there are no records.
                record.Sequence = 1;
                if (records.Count > 0)
                    record.Sequence = records.Max(existing => existing.Sequence) + 1;

                // Sequence is raised before every attempt, so with a stored maximum of 4 the first
                // insert tries 6, then 7, and so on until one succeeds.
                while (true)
                {
                    record.Sequence++;
                    Exception insertError = session.TryInsert<Brains.BrainRecord>(record);
                    if (insertError == null)
                        break;
                    // Only a SqliteException with error code 19 whose message contains the
                    // expected text leads to a retry. Any other insert error is rethrown.
                    if (!(insertError.InnerException is SqliteException sqliteError)
                        || sqliteError.SqliteErrorCode != 19
                        || !sqliteError.Message.Contains(DecryptString("", "rP:PZô\u0001à")))
                        throw insertError;
                }

                // The link lookup goes through clientDataContext, not this session. A new link is
                // inserted, and an existing one is updated only when its revision differs.
                Brains.BrainAttachmentLink link = clientDataContext.FindAttachmentLink(((IDataExchangeLoggable)job).BrainId, job.Attachment.brainPath);
                if (link == null)
                {
                    link = new Brains.BrainAttachmentLink(((IDataExchangeLoggable)job).BrainId, job.Attachment.brainPath, job.Attachment.Revision);
                    session.Insert<Brains.BrainAttachmentLink>(link);
                }
                else if (link.Revision != job.Attachment.Revision)
                {
                    link.Revision = job.Attachment.Revision;
                    session.Update<Brains.BrainAttachmentLink>(link);
                }

                // A status row set to Pending is created only when the brain has none. An existing
                // status is left as it is.
                Brains.BrainRecord2 status = FindBrainStatus(session, ((IDataExchangeLoggable)job).BrainId, null, false);
                if (status == null)
                {
                    status = new Brains.BrainRecord2() { BrainParentId = ((IDataExchangeLoggable)job).BrainId, Status = ThoughtNode.ConnectionStatus.ExchangeStatus.Pending };
                    session.Insert<Brains.BrainRecord2>(status);
                }
                session.SaveChanges();
            }
            // Waits for the load to finish and throws if it reports failure, so the notification
            // below is skipped.
            if (!((ThoughtNode.Maybe.AsyncLoadHandle<ThoughtNode.Maybe.ThoughtResult>)coreBlobStore.LoadAttachment(job.Attachment)).WaitForCompletion())
                throw new Exception(DecryptString("ÓïÖÄÀ\u0099¤¢¢°¨\u008A\u0084\u0096Øokj5^QKXV\u001F $8>\u0011", "Ì\\?.Õ\u0018Ö¸Ó¬R\u0005\u0018"));
            brainConnectionManager.NotifyAttachmentChanged(job.Attachment);
        }

        /// <summary>
        /// Checks only the in-memory list, comparing brain id and path.
        /// </summary>
        public bool HasSubscription(ThoughtNode.AttachmentSource source)
        {
            return subscriptions.Any(existing => existing.BrainGuidValue == source.BrainGuidValue
            && existing.brainPath == source.brainPath);
        }
    }
}
