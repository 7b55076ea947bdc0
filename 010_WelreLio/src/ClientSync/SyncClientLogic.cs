/*
 * Keeps client sync state in a database opened through connectionManager, with each public method
 * opening its own context, making its change and calling SaveChanges before the context is
 * disposed. Bindings are written to the database first and then mirrored in the in-memory bindings
 * list, which HasBinding reads without touching the database. ProcessExchangeJob records one
 * exchange job: a sequenced change record, an exchange entry holding the brain's revision, and a
 * queue item. After that commit it checks the brain in the blob store and marks it exchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.InputSettings;
using Microsoft.Data.Sqlite;
using WelreLio.InputSettings.DataExchange;

#nullable disable
namespace WelreLio.ClientSync
{
    public partial class SyncClientLogic : IClientLogic
    {
        private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        public void Publish(Models.AuthToken token)
        {
            using (var context = connectionManager.Open())
            {
                context.Update<Models.AuthToken>(token);

                context.SaveChanges();
            }
        }

        public void DeleteMessage(Guid id)
        {
            using (var context = connectionManager.Open())
            {
                context.Delete<Models.AuthToken>(id);

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when no list is stored for the pair.
        /// </summary>
        public List<Guid> GetLinkedIds(Guid brainId, Guid id)
        {
            using (var context = connectionManager.Open())
            {
                var connection = context.FindGuidList(brainId, id);

                return connection?.Ids;
            }
        }

        public void ReplaceLinkedIds(Guid brainId, Guid id, List<Guid> ids)
        {
            using (var context = connectionManager.Open())
            {
                context.SetGuidList(brainId, id, ids);

                context.SaveChanges();
            }
        }

        public void AddBinding(ClientBinding binding)
        {
            using (var context = connectionManager.Open())
            {
                context.InsertBinding(binding.BrainId, binding.Id);

                context.SaveChanges();
            }

            // The list changes only after SaveChanges returns, so a failed save leaves memory
            // matching the database.
            bindings.Add(binding);
        }

        public void RemoveBinding(ClientBinding binding)
        {
            using (var context = connectionManager.Open())
            {
                context.DeleteBinding(binding.BrainId, binding.Id);

                context.SaveChanges();
            }

            // Removes every cached match, so duplicate entries for the same pair are all dropped.
            bindings.RemoveAll(userRecord =>
                userRecord.BrainId == binding.BrainId &&
                userRecord.Id == binding.Id);
        }

        public void ProcessExchangeJob(IDataExchangeJob job)
        {
            using (var context = connectionManager.Open())
            {
                var records = context.GetAll<Models.ChangeRecord>();

                // An exchange may hold only one change record per kind; a repeat job throws before
                // anything is written.
                if (records.Any(record =>
                    record.ExchangeId == job.ExchangeId &&
                    record.Kind == job.ChangeKind))
                    throw new Exception(DecodeString("", "ù²®uWNd"));

                var changeRecord = Models.ChangeRecord.Create(job.ExchangeId, job.ChangeKind);

                changeRecord.Sequence = 1;

                // Because the loop increments before each insert, the first attempt uses max+2, or
                // 2 when the table is empty (existing max 5 gives a first try of 7).
                if (records.Count > 0)
                    changeRecord.Sequence = records.Max(record => record.Sequence)+1;

                do
                {
                    changeRecord.Sequence++;

                    var e = context.TryInsert<Models.ChangeRecord>(changeRecord);

                    if (e == null)
                        break;

                    // Error code 19 is SQLite's constraint violation; a match on the expected
                    // message means the sequence was taken, so the loop retries with the next
                    // number, and any other failure is rethrown.
                    if (e.InnerException != null &&
                        e.InnerException is SqliteException es &&
                        es.SqliteErrorCode == 19 &&
                        es.Message.Contains(DecodeString("åÁÝÞ¬½\u0092¥¿\u008C\u0082\u0080Ô@{q~pnIJ","")))
                        continue;
                    else
                        throw e;
                }
                while (true);

                // The lookup goes through brainDataStore, while the insert or update goes through
                // this context.
                var entry = brainDataStore.FindExchangeEntry(job.ExchangeId, job.Brain.Id);

                if (entry == null)
                {
                    entry = new Models.ExchangeEntry(job.ExchangeId, job.Brain.Id, job.Brain.Revision);

                    context.Insert<Models.ExchangeEntry>(entry);
                }
                else
                {
                    // Writes only when the revision differs, avoiding an update that changes
                    // nothing.
                    if (entry.Revision !=
                        job.Brain.Revision)
                    {
                        entry.Revision =
                            job.Brain.Revision;

                        context.Update<Models.ExchangeEntry>(entry);
                    }
                }

                // A queue item is created only when none exists for the exchange, so repeated jobs
                // share one item.
                var queueItem =
                FindQueueItem(context, job.ExchangeId, null, false);


                if (queueItem == null)
                {
                    queueItem = new Models.ChangeQueueItem
                    {
                        ExchangeId = job.ExchangeId,
                        Status = InputSettings.ExchangeStatus.ConnectionStatus.Source
                    };


                    context.Insert<Models.ChangeQueueItem>(queueItem);
                }

                context.SaveChanges();
            }

            // This runs after the commit, so a failed check throws with the records already saved
            // and the brain not marked exchanged.
            if (!blobStore.CheckBrain(job.Brain).IsSuccess())
                throw new Exception(DecodeString("ØÖÙÝËà£«¹¹\u0097\u0083\u009F\u009F hbq<aXPQQf+=7\u0007\u001A", "µ¶Èh\u0016ÓÞ\u00ADà©Ê"));

            brainDataConnectionManager.MarkExchanged(job.Brain);
        }

        /// <summary>
        /// Reads only the in-memory list, so it reflects bindings added or removed through this
        /// instance.
        /// </summary>
        public bool HasBinding(ClientBinding binding)
        {
            return bindings.Any(userRecord =>
                userRecord.BrainId == binding.BrainId &&
                userRecord.Id == binding.Id);
        }
    }
}
