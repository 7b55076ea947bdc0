/*
 * Stamps a sync timestamp on brain entities whose ids are listed in a brain's forced sync file.
 * MarkForSync reads the ids and opens a connection for the job's location. It hands both to a
 * one-shot MarkingRun, then saves. The run walks the thoughts, links and attachments that pass the
 * job filter and spreads marking across related entities: a thought pulls in its links and
 * attachments, and a link pulls in its attachments and both end thoughts. Only requested ids are
 * ever stamped, each at most once, and all get the same UTC time.
 */
namespace WelreLio.DataExchange.Data
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public sealed class ForcedSyncMarker
    {
        private readonly WelreLio.DataExchange.Storage.BrainFolders folders;

        private readonly WelreLio.DataExchange.Data.IBrainDataConnectionManager connectionManager;

        private readonly IDataExchangeLoggerProvider loggerProvider;

        public ForcedSyncMarker(WelreLio.DataExchange.Storage.BrainFolders folders, WelreLio.DataExchange.Data.IBrainDataConnectionManager connectionManager, IDataExchangeLoggerProvider loggerProvider)
        {
            this.folders = folders;
            this.connectionManager = connectionManager;
            this.loggerProvider = loggerProvider;
        }

        /// <summary>
        /// Returns the ids actually stamped, which can be fewer than the file lists: ids that fail
        /// the filter or are never reached through a handler are left out.
        /// </summary>
        public HashSet<Guid> MarkForSync(SyncJobContext context)
        {
            string path = this.folders.GetBrainFolder(context.BrainId);
            List<Guid> list = new List<Guid>();
            foreach (WelreLio.DataExchange.Model.ForcedSyncItem item in JsonFileReader.ReadItems<WelreLio.DataExchange.Model.ForcedSyncItem>(Path.Combine(path, DataExchangeFiles.ForcedSyncFileName)))
            {
                list.Add(item.Id);
            }
            // An empty id list returns early, so no connection is opened and nothing is saved.
            if (list.Count == 0)
            {
                return new HashSet<Guid>();
            }
            HashSet<Guid> result;
            // Every Update made during the run goes through this one connection, which the using
            // block disposes after SaveChanges.
            using (WelreLio.DataExchange.Data.BrainDataConnection connection = this.connectionManager.OpenConnection(context.Location))
            {
                ForcedSyncMarker.MarkingRun run = new ForcedSyncMarker.MarkingRun(context, list.AsReadOnly(), connection, this.loggerProvider);
                result = run.Run();
                // SaveChanges runs only after Run returns; if Run throws, the using block disposes
                // the connection without saving.
                connection.SaveChanges();
            }
            return result;
        }

        /// <summary>
        /// Holds the state for one marking pass; markedIds and syncTime are set at construction and
        /// never reset, so each MarkForSync call builds a fresh instance.
        /// </summary>
        private sealed class MarkingRun
        {
            public MarkingRun(SyncJobContext context, IReadOnlyList<Guid> requestedIds, WelreLio.DataExchange.Data.BrainDataConnection connection, IDataExchangeLoggerProvider loggerProvider)
            {
                this.context = context;
                this.requestedIds = requestedIds;
                this.connection = connection;
                this.logger = loggerProvider.CreateLogger(Decode("ßúüâÕÏÜÒí\u0089¾ªºÈ©\u0095\u008FbOi{wGCS^l\u001B5$+\u0017\u001E\u0016\u0019õçý¸ÏÁØÇË²¢\u00AD¡µ\u008C\u0084¢\u009Dstgzr", "ß\u001F\u0094÷^"));
            }

            /// <summary>
            /// Type order only decides which path reaches an entity first, because ShouldMark skips
            /// anything already stamped. Example: requested {T1, L1}, where L1 joins T1 and T2. The
            /// thought pass stamps T1, then L1 via GetLinks(T1), skipping T1 again and skipping T2
            /// as unrequested. The link pass finds L1 already stamped. The result is {T1, L1}.
            /// </summary>
            public HashSet<Guid> Run()
            {
                this.MarkEntitiesOfType<WelreLio.DataExchange.Model.Thought>();
                this.MarkEntitiesOfType<WelreLio.DataExchange.Model.Link>();
                this.MarkEntitiesOfType<WelreLio.DataExchange.Model.Attachment>();
                return this.markedIds;
            }

            /// <summary>
            /// Fetches the ids of T that pass the job filter and copies them into a HashSet to drop
            /// duplicates. Only the ids found in the requested list are dispatched to the handler
            /// for T's type.
            /// </summary>
            private void MarkEntitiesOfType<T>() where T : WelreLio.DataExchange.Model.BrainEntity, new()
            {
                foreach (Guid id in new HashSet<Guid>(this.connection.GetIds<T>(this.context.Filter)))
                {
                    if (this.requestedIds.Contains(id))
                    {
                        // The type checks pick the handler; any T other than these three falls
                        // through and marks nothing.
                        if (typeof(T) == typeof(WelreLio.DataExchange.Model.Attachment))
                        {
                            this.MarkAttachmentSourceById(id);
                        }
                        else if (typeof(T) == typeof(WelreLio.DataExchange.Model.Thought))
                        {
                            this.MarkThoughtWithLinksById(id);
                        }
                        else if (typeof(T) == typeof(WelreLio.DataExchange.Model.Link))
                        {
                            this.MarkLinkById(id);
                        }
                    }
                }
            }

            private void MarkLinkById(Guid id)
            {
                WelreLio.DataExchange.Model.Link link = this.connection.Find<WelreLio.DataExchange.Model.Link>(id);
                this.MarkLink(link);
            }

            /// <summary>
            /// Stamps the thought, then each link touching it; each link may in turn stamp its
            /// attachments and its other end thought.
            /// </summary>
            private void MarkThoughtWithLinksById(Guid thoughtId)
            {
                WelreLio.DataExchange.Model.Thought thought = this.connection.Find<WelreLio.DataExchange.Model.Thought>(thoughtId);
                this.MarkThought(thought);
                foreach (WelreLio.DataExchange.Model.Link link in this.connection.GetLinks(thought.Id))
                {
                    this.MarkLink(link);
                }
            }

            /// <summary>
            /// Marks the attachment's source rather than the attachment itself. The attachment is
            /// stamped only if it appears among that source's attachments and passes ShouldMark. A
            /// missing source only logs a warning, and a source kind other than thought or link
            /// does nothing.
            /// </summary>
            private void MarkAttachmentSourceById(Guid attachmentId)
            {
                WelreLio.DataExchange.Model.Attachment attachment = this.connection.Find<WelreLio.DataExchange.Model.Attachment>(attachmentId);
                Guid sourceId = attachment.SourceId;
                if (attachment.SourceType == WelreLio.DataExchange.Model.Attachment.SourceKind.Thought)
                {
                    WelreLio.DataExchange.Model.Thought sourceThought = this.connection.Find<WelreLio.DataExchange.Model.Thought>(sourceId);
                    // A thought source also pulls in its links, in the same way as
                    // MarkThoughtWithLinksById; null means Find did not return the source.
                    if (sourceThought != null)
                    {
                        this.MarkThought(sourceThought);
                        foreach (WelreLio.DataExchange.Model.Link link in this.connection.GetLinks(sourceId))
                        {
                            this.MarkLink(link);
                        }
                        return;
                    }
                    this.logger.Log(WelreLio.DataExchange.Model.LogSeverity.Warn, this.context, Decode("TqP@W\u001A/';v;\r\u0005\u0016Yá§úýóÖÍÙÌ\u009F\u00A0¢¦û", "\u008C§ª8Ü\u001BK\u001Cü") + string.Format("{0}", sourceId) + Decode("\u001B5!9;;E\r\u0007\u000EäåÿâôÊÌ\u0092Í¯ç¼°¯\u0096\u0098\u0083\u009Dcs.ssQ\nPLK'.<6\u0007\u0007\u0004W", "") + string.Format("{0}", attachmentId), 157);
                    return;
                }
                else if (attachment.SourceType == WelreLio.DataExchange.Model.Attachment.SourceKind.Link)
                {
                    WelreLio.DataExchange.Model.Link sourceLink = this.connection.Find<WelreLio.DataExchange.Model.Link>(sourceId);
                    if (sourceLink != null)
                    {
                        this.MarkLink(sourceLink);
                        return;
                    }
                    this.logger.Log(WelreLio.DataExchange.Model.LogSeverity.Warn, this.context, Decode(".\u001B\u000Eîí°ùñÑ\u008CÕÓ¯¬ï·ý\u0088\u0082\u009C\u0092!n`d=", "ÛÆrX[?Bóô") + string.Format("{0}", sourceId) + Decode("ÿ\u0091\u0085\u009D\u0097f*plkC@DO+'7w*\nL\u0001\u001FòýýäøÇß\u0092ß¯µî´¨\u0097\u008B\u0092\u0090mb`a<", "") + string.Format("{0}", attachmentId), 171);
                    return;
                }
            }

            /// <summary>
            /// Stamps a requested link that is not yet stamped, then its attachments, then each end
            /// thought. A missing end thought only logs a warning, and the other end is still
            /// handled because the A-side check does not return.
            /// </summary>
            private void MarkLink(WelreLio.DataExchange.Model.Link link)
            {
                if (!this.ShouldMark(link))
                {
                    return;
                }
                this.MarkEntity(link);
                foreach (WelreLio.DataExchange.Model.Attachment attachment in this.connection.GetAttachments(link.Id))
                {
                    this.MarkAttachment(attachment);
                }
                WelreLio.DataExchange.Model.Thought thoughtA = this.connection.Find<WelreLio.DataExchange.Model.Thought>(link.ThoughtIdA);
                WelreLio.DataExchange.Model.Thought thoughtB = this.connection.Find<WelreLio.DataExchange.Model.Thought>(link.ThoughtIdB);
                if (thoughtA == null)
                {
                    this.logger.Log(WelreLio.DataExchange.Model.LogSeverity.Warn, this.context, Decode("", "") + string.Format("{0}", link.ThoughtIdA) + Decode("\u0007Y]U//q9+\u0012\u0008\u0019\u000Böàþð¾ÑÃ\u0093Ê³§»³¾\u0090Ë¦\u0091n}h~iW\u000BTV2g\u0002<2\u0008J", "8ò\u0096eu[\u001FÑb\"") + string.Format("{0}", link.Id), 198);
                }
                else
                {
                    this.MarkThought(thoughtA);
                }
                if (thoughtB == null)
                {
                    this.logger.Log(WelreLio.DataExchange.Model.LogSeverity.Warn, this.context, Decode("", "\u0006íÕúJ£ô") + string.Format("{0}", link.ThoughtIdB) + Decode("", "Èuôýgy") + string.Format("{0}", link.Id), 208);
                    return;
                }
                this.MarkThought(thoughtB);
            }

            /// <summary>
            /// Does not follow the thought's links, so a thought reached from a link stops there;
            /// only its requested attachments are stamped.
            /// </summary>
            private void MarkThought(WelreLio.DataExchange.Model.Thought thought)
            {
                if (!this.ShouldMark(thought))
                {
                    return;
                }
                this.MarkEntity(thought);
                foreach (WelreLio.DataExchange.Model.Attachment attachment in this.connection.GetAttachments(thought.Id))
                {
                    this.MarkAttachment(attachment);
                }
            }

            /// <summary>
            /// XORs each char with a mask. The seed is the sum of the key's first four chars, and
            /// char i is XORed with (seed + 7i) mod 255. For example, with seed 100, index 0 uses
            /// 100 and index 3 uses 121.
            /// </summary>
            private static string Decode(string encoded, string key)
            {
                char c = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] array = encoded.ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
                }
                return new string(array);
            }

            private void MarkAttachment(WelreLio.DataExchange.Model.Attachment attachment)
            {
                if (!this.ShouldMark(attachment))
                {
                    return;
                }
                this.MarkEntity(attachment);
            }

            /// <summary>
            /// True only for requested entities this run has not stamped yet; this limits stamping
            /// to requested ids and keeps any entity from being updated twice.
            /// </summary>
            private bool ShouldMark(WelreLio.DataExchange.Model.BrainEntity entity)
            {
                return !this.markedIds.Contains(entity.Id) && this.requestedIds.Contains(entity.Id);
            }

            /// <summary>
            /// The id is recorded before the update, so any later path to the same entity sees it
            /// as done.
            /// </summary>
            private void MarkEntity(WelreLio.DataExchange.Model.BrainEntity entity)
            {
                this.markedIds.Add(entity.Id);
                // Every entity stamped in one run gets the same syncTime.
                entity.SyncUpdateDateTime = new DateTime?(this.syncTime);
                this.connection.Update<WelreLio.DataExchange.Model.BrainEntity>(entity, false, false, false);
            }

            private readonly SyncJobContext context;

            private readonly IReadOnlyList<Guid> requestedIds;

            private readonly WelreLio.DataExchange.Data.BrainDataConnection connection;

            private readonly IDataExchangeLogger logger;

            /// <summary>
            /// Ids stamped so far, returned by Run as the result.
            /// </summary>
            private readonly HashSet<Guid> markedIds = new HashSet<Guid>();

            /// <summary>
            /// Captured once, when the run is created.
            /// </summary>
            private readonly DateTime syncTime = DateTime.UtcNow;
        }
    }
}
