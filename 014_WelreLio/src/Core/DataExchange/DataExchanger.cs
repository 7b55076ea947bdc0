/*
 * Marks the local thoughts, links and attachments named in a link-updates file as synced.
 * ImportLinkUpdates reads the ids from the file, opens a database connection and passes both to a
 * LinkUpdateProcessor. The processor walks from each matching entity to its attachments, links and
 * end thoughts, and stamps each eligible entity with one shared timestamp. One HashSet in the
 * processor records the handled ids, so each entity is stamped at most once per run. The
 * connection is saved only after the whole walk, and the stamped ids are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Storage;

namespace WelreLio.Core.DataExchange
{
    public sealed class DataExchanger
    {
        private readonly BrainPaths _paths;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly IDataExchangeLoggerProvider _loggerProvider;

        public DataExchanger(BrainPaths paths, IBrainDataConnectionManager connectionManager, IDataExchangeLoggerProvider loggerProvider)
        {
            _paths = paths;
            _connectionManager = connectionManager;
            _loggerProvider = loggerProvider;
        }

        /// <summary>
        /// Loads all the new remote items and returns all the items
        /// that got synced successfully.
        /// </summary>
        public HashSet<Guid> ImportLinkUpdates(SyncContext context)
        {
            // The update file is read from a directory chosen per brain.
            string linksDirPath = _paths.GetLinkUpdatesDirectory(context.BrainId); 
            // This list keeps the ids in file order and may hold duplicates. Duplicates do no
            // harm, because ShouldUpdated skips an id once it has been marked.
            List<Guid> linkIds = new List<Guid>();
            // Assigned inside the using block and returned after it, once the connection has been
            // disposed.
            HashSet<Guid> synced;

            // Collect the ids of all the link updates from the link updates file..
            foreach (LinkUpdateEntry newLinks in DataExchangeFile.ReadEntries<LinkUpdateEntry>(Path.Combine(linksDirPath, DataExchangeFileNames.LinkUpdates)))
                linkIds.Add(newLinks.Id);

            // Return an empty HashSet if there isn't any updates..
            if (linkIds.Count == 0) 
                return new HashSet<Guid>();

            // Open a database connection..
            using (BrainDataConnection linkDatabase = _connectionManager.Open(context.Database))
            {
                // Then initiate a sync.
                LinkUpdateProcessor e = new LinkUpdateProcessor(context, linkIds.AsReadOnly(), linkDatabase, _loggerProvider);
                // Process only queues updates on the connection, so SaveChanges must follow it. If
                // Process throws, the using block disposes the connection and SaveChanges is never
                // reached.
                synced = e.Process();
                // Commit..
                linkDatabase.SaveChanges();
            }
            // The set can still be empty when none of the ids in the file match a local entity of
            // the three types.
            return synced;
        }

        /// <summary>
        /// Loads and syncs the link updates.
        /// </summary>
        private sealed class LinkUpdateProcessor
        {
            private readonly SyncContext _context;
            private readonly BrainDataConnection _connection;
            /// <summary>
            /// Every Contains check on this list scans it from the start.
            /// </summary>
            private readonly IReadOnlyList<Guid> _updatedIds;
            // Logging..
            private readonly IDataExchangeLogger _logger;

            /// <summary>
            /// This set is both the result and the visited set for the walk. It ends link, thought
            /// and attachment cycles, because a marked id is never handled again.
            /// </summary>
            private readonly HashSet<Guid> _syncedIds = new HashSet<Guid>();
            /// <summary>
            /// Read once when the processor is built, so every entity it marks gets the same
            /// timestamp.
            /// </summary>
            private readonly DateTime now = DateTime.UtcNow;
            
            /// <summary>
            /// The logger name is built with DecodeText when the processor is constructed.
            /// </summary>
            public LinkUpdateProcessor(SyncContext context, IReadOnlyList<Guid> linkIds, BrainDataConnection connection, IDataExchangeLoggerProvider loggingProvider)
            {
                _context = context;
                _updatedIds = linkIds;
                _connection = connection;
                // Setup logging
                _logger = loggingProvider.CreateLogger(DecodeText("óÆÐþ±«¸¶ñ¥\u0082\u0086\u009E-Npl~cUWS#'72p7\t\0\u000FóúêõéËÙ\u009Cë¥´»§®\u0086\u0089\u0085\u0091oi]poPC^V", "\x57\x2f\x48\xbc\xf4\x08"));
            }

            /// <summary>
            /// Thoughts are handled first, then links, then attachments. An entity already reached
            /// in an earlier pass is in _syncedIds and is skipped later.
            /// </summary>
            public HashSet<Guid> Process()
            {
                this.ProcessUpdated<Thought>();
                this.ProcessUpdated<Link>();
                this.ProcessUpdated<Attachment>();

                return _syncedIds;
            }

            /// <summary>
            /// Lists the brain's ids of type T, keeps only those in the update list and picks a
            /// handler by checking T at run time. A T other than these three types does nothing.
            /// </summary>
            private void ProcessUpdated<T>() where T : SyncEntity, new()
            {
                HashSet<Guid> knownIds =
                        new HashSet<Guid>(_connection.GetIds<T>(_context.Brain));

                foreach (Guid id in knownIds) 
                    // Only handle the ids that are part of the link updates..
                    if (_updatedIds.Contains(id))
                    {
                        if (typeof(T) == typeof(Attachment))
                            UpdateAttachmentById(id);
                        else if (typeof(T) == typeof(Thought))
                            UpdateThoughtById(id);
                        else if (typeof(T) == typeof(Link))
                            UpdateLinkById(id);
                    }               
            }

            private void UpdateLinkById(Guid linkId)
            {
                Link link = _connection.Find<Link>(linkId);
                UpdateLink(link);
            }

            /// <summary>
            /// The thought's links are walked even when UpdateThought returns early, for example
            /// when the thought was marked during an earlier pass.
            /// </summary>
            private void UpdateThoughtById(Guid thoughtId)
            {
                Thought thought = _connection.Find<Thought>(thoughtId);
                UpdateThought(thought);

                // Collecting and updating all links for thought..
                foreach (Link link in _connection.GetLinks(thought.Id))
                    UpdateLink(link);
            }

            /// <summary>
            /// This method does not mark the attachment itself; it updates the attachment's source.
            /// A source kind that is neither Thought nor Link does nothing.
            /// </summary>
            private void UpdateAttachmentById(Guid attachmentId)
            {
                Attachment attachment = _connection.Find<Attachment>(attachmentId);

                Guid sourceId = attachment.SourceId;
                if (attachment.SourceType == Attachment.SourceKind.Thought) // The attachment is from a Thought..
                {
                    Thought thought = _connection.Find<Thought>(sourceId); // Load the thought..
                    if (thought != null)
                    {
                        UpdateThought(thought);
                        foreach (Link link in _connection.GetLinks(sourceId))
                            UpdateLink(link);
                    }
                    else
                    {
                        // The fixed number is passed as lineNumber, so the caller line is not
                        // filled in.
                        _logger.Log(DataExchangeLogLevel.Warn, _context, DecodeText("ÍúéÏÎ\u0091ÖÐ²í²²\u008C\u008DÐ\u0096Þre{nEAD\u0017X*>s", "\u0095Ð3ô5\u0014") + $"{sourceId}" +
                            DecodeText("\u0084ÜÚÐ¬¢î´¨\u0097\u008F\u009C\u0088tn`r<WE\u0011JZ58&)\u0007\n\u0004W\u0018êþ³ûÕÜÎÕÕ©®¼\u00ADÀ", "t\u007FÐßx\u00ADc\u000Eþ") + $"{attachmentId}", 157);
                        return;
                    }
                }
                else if (attachment.SourceType == Attachment.SourceKind.Link) // The attachment is from a Link..
                {
                    Link link = _connection.Find<Link>(sourceId); // Load the Link..
                    if (link != null)
                    {
                        UpdateLink(link);
                        // Returns here so the warning below is written only when the source link
                        // is missing.
                        return;
                    }
                    _logger.Log(DataExchangeLogLevel.Warn, _context, DecodeText("rWJ*)t5\r\u001DP\u0011\u0017ëè³û\u0081ÄÆØÖä\u00AD½«À", "{h\u008F½\u0090óò_") + $"{sourceId}" + 
                        DecodeText("", "iAà-S\u001D") + $"{attachmentId}", 171);
                }
            }

            /// <summary>
            /// Trace: link L is in the update list and its end thought A is not. L is marked and
            /// its attachments are visited, then A is found but ShouldUpdated rejects it. A's
            /// attachments are therefore never visited through this link.
            /// </summary>
            private void UpdateLink(Link link)
            {
                // Only modify the link if it hasn't been handled yet and is a part of the updated links set..
                if (!ShouldUpdated(link)) 
                    return;

                // Save link.. (Overwrite..)
                MarkForExport(link);

                // Collect and update all attachments of the link..
                foreach (Attachment att in _connection.GetAttachments(link.Id))
                    UpdateAttachment(att);

                // Load the thoughts the link connects..
                Thought a =
                    _connection.Find<Thought>(link.ThoughtIdA);
                // A missing end thought only causes a warning, and the other end is still
                // processed.
                Thought b =
                    _connection.Find<Thought>(link.ThoughtIdB);

                // Update source logic..
                if (a == null)
                    _logger.Log(DataExchangeLogLevel.Warn, _context, DecodeText("Ch{yx\u0003D^L\u001F $:?B\u0008P#\u0016êùôòÕ\u0088ÉÙÏä", ":HÌ°KØÄÍ|·Õ") + $"{link.ThoughtIdA}" + 
                        DecodeText("7iME__a);\"8\t\u001B\u0006\u0010îà®áó\u0083ÚÃ×Ë£®\u00A0û¶\u0081\u009F\u0082\u0099nyg;DFB\u0017r,\"8z", "KY R¡Ì(") + $"{link.Id}", 198);
                else
                    UpdateThought(a);

                // Update destination logic..
                if (b == null)
                    _logger.Log(DataExchangeLogLevel.Warn, _context, DecodeText("ºn}cr=JDF\u0019&. 1|\u0002J%\u0010\u0010óêüï\u0082ÏßÅ\u009E", "$#»öÇ,") + $"{link.ThoughtIdB}" + 
                        DecodeText("", "") + $"{link.Id}", 208);
                else
                    UpdateThought(b);
            }

            /// <summary>
            /// Only the thought's attachments are followed here; links from the thought are walked
            /// by the callers that need them.
            /// </summary>
            private void UpdateThought(Thought thought)
            {
                if (!ShouldUpdated(thought))
                    return;

                MarkForExport(thought);

                // Collect and update all attachments of the thought..
                foreach (Attachment att in _connection.GetAttachments(thought.Id))
                    UpdateAttachment(att);
            }

            // Called every time an attachment is updated..
            private void UpdateAttachment(Attachment att)
            {
                if (!ShouldUpdated(att)) return;
                
                MarkForExport(att);
            }

            private static string DecodeText(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] result = text.ToCharArray();

                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = (char)(result[i] ^ (seed + i * 7) % 255);
                }
                return new string(result);
            }

            /// <summary>
            /// Returns true only for an id that is in the update list and not yet marked. An entity
            /// outside the update list is never stamped, and the walk does not pass through it.
            /// </summary>
            private bool ShouldUpdated(SyncEntity entity)
            {
                if (_syncedIds.Contains(entity.Id))
                    return false;

                if (!_updatedIds.Contains(entity.Id))
                    return false;

                return true;
            }

            private void MarkForExport(SyncEntity entity)
            {
                _syncedIds.Add(entity.Id);
                // Changes the entity in memory first; the connection receives it in the next step.
                entity.SyncUpdateDateTime = now;

                // Queued on the connection and written only by the SaveChanges call in
                // ImportLinkUpdates.
                _connection.Update(entity, false, false, false);
            }
        }
    }
}
