/*
 * Finds which stored thoughts, thought links and attachments belong to a sync job and stamps each
 * of them with one shared UTC time. The public method reads the ids listed in a file under the
 * brain's thought path, opens a connection for the job and passes the ids to a private SyncWork
 * instance. SyncWork walks thoughts, then links, then attachments, and follows links and
 * attachment sources to their neighbours. It marks only entities whose ids came from the file.
 * Each marked entity gets the timestamp and is handed to the connection. The marked ids are
 * returned after one more call on the connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using WelreLio._____x__x__x__xxx_______.______x___x_________x;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    public sealed class ___xxx_x__xx___x_x
    {
        private readonly ___x_____xx_x_x_xxxx___._x_____x_xx___xxx__x____ brainPathProvider;
        private readonly IBrainDataConnectionManager connectionManager;
        private readonly IDataExchangeLoggerProvider loggerProvider;

        public ___xxx_x__xx___x_x(___x_____xx_x_x_xxxx___._x_____x_xx___xxx__x____ brainPathProvider, IBrainDataConnectionManager connectionManager,
            IDataExchangeLoggerProvider loggerProvider)
        {
            this.brainPathProvider = brainPathProvider;
            this.connectionManager = connectionManager;
            this.loggerProvider = loggerProvider;
        }

        /// <summary>
        /// Processes the synchronization job by adding related thoughts and attachments.
        /// </summary>
        /// <param name="syncJob">The synchronization job.</param>
        /// <returns>The sink thoughts.</returns>
        public HashSet<Guid> _xxx_xxxxxx_xxx__xx____(SyncContext syncJob)
        {
            var thoughtPath = brainPathProvider.__xx____xxxxxxxx__xx__xx(syncJob._xx_xx___xx___x___x_____);
            var rootThoughtToVisitIds = new List<Guid>();

            // Select the already synchronized thoughts and attachments.
            foreach (var _ in _x_x__xx_xx_xxxxxxx_x_xx.__xx____xx_x_x___x_xx_x<__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______>(Path.Combine(thoughtPath, ____xx_xxx____x__xxxxx__.__x_xxx___x__xx_xxx_xx__)))
            {
                // Ids are kept in file order, and duplicates stay in the list.
                rootThoughtToVisitIds.Add(_.Id);
            }

            // With no listed ids the method returns an empty set before any connection is opened.
            if (rootThoughtToVisitIds.Count == 0)
            {
                return new HashSet<Guid>();
            }

            // The using block disposes the connection even if the walk throws. In that case the
            // call on the connection after Execute is skipped.
            using (var work = connectionManager._xxxxxx____xxx__x_xx_xxx(syncJob.____xx_x_x_x___x_xx_xx))
            {
                // AsReadOnly wraps the list, so SyncWork can read the ids but cannot add or remove
                // any.
                var sinkWork = new SyncWork(syncJob, rootThoughtToVisitIds.AsReadOnly(), work, loggerProvider);
                var sinkThoughts = sinkWork.Execute();

                work.____x_x_x__x_x_x_xx_xxx();

                return sinkThoughts;
            }
        }

        /// <summary>
        /// Performs the work.
        /// </summary>
        private sealed class SyncWork
        {
            private readonly SyncContext syncJob;
            private readonly _x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection;
            private readonly System.Collections.Generic.IReadOnlyList<Guid> idsToVisit;
            private readonly IDataExchangeLogger logger;
            /// <summary>
            /// Serves both as the guard against visiting an entity twice and as the set that
            /// Execute returns.
            /// </summary>
            private readonly System.Collections.Generic.HashSet<Guid> visitedIds = new System.Collections.Generic.HashSet<Guid>();
            /// <summary>
            /// Captured once, when SyncWork is constructed, so every entity marked in one run gets
            /// the same timestamp.
            /// </summary>
            private readonly System.DateTime syncDateTime = System.DateTime.UtcNow;

            public SyncWork(SyncContext syncJob, System.Collections.Generic.IReadOnlyList<Guid> idsToVisit,
                _x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection, IDataExchangeLoggerProvider loggerProvider)
            {
                this.syncJob = syncJob;
                this.idsToVisit = idsToVisit;
                this.connection = connection;
                // The logger name is produced at run time by DecodeString.
                logger = loggerProvider._xx___xxxxxxxx_xx_xx___x(DecodeString("æñ\u0097Ñ<\u008E¤", "\tæñ\u0097Ñ<\u008E¤"));
            }

            /// <summary>
            /// Executes the import algorithm.
            /// </summary>
            /// <returns>The sink thoughts.</returns>
            public System.Collections.Generic.HashSet<Guid> Execute()
            {
                // The three passes share visitedIds, so an entity already marked through an
                // earlier pass (for example, a link reached from a thought) is skipped when its
                // own pass reaches it.
                this.VisitAll<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>();
                this.VisitAll<__xxxx___x_xx___x_xx_xx_.ThoughtLink>();
                this.VisitAll<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>();
                return visitedIds;
            }

            /// <summary>
            /// Asks the connection for the keys of type T for this job and copies them into a
            /// HashSet, so a repeated key is dispatched once. Only keys that also appear in the
            /// file list are visited. If T matches none of the three branches, nothing happens.
            /// </summary>
            private void VisitAll<T>() where T : __xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x, new()
            {
                foreach (Guid keyOfThoughtOrAttachmentToVisit in new HashSet<Guid>(connection._xxxxx__xxxxx___x__xxxx<T>(syncJob._xxxxx____xxxx_xxxx_x_x)))
                {
                    // This is a linear scan over the read-only id list for each key.
                    if (idsToVisit.Contains(keyOfThoughtOrAttachmentToVisit))
                    {
                        if (typeof(T) == typeof(__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______))
                        {
                            VisitAttachmentById(keyOfThoughtOrAttachmentToVisit);
                        }
                        else if (typeof(T) == typeof(__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__))
                        {
                            VisitThoughtById(keyOfThoughtOrAttachmentToVisit);
                        }
                        else if (typeof(T) == typeof(__xxxx___x_xx___x_xx_xx_.ThoughtLink))
                        {
                            VisitPathDetailById(keyOfThoughtOrAttachmentToVisit);
                        }
                    }
                }
            }

            private void VisitPathDetailById(Guid pathDetailId)
            {
                var visitedThoughtPathDetail = connection.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(pathDetailId);

                VisitPathDetail(visitedThoughtPathDetail);
            }

            /// <summary>
            /// Unlike VisitThought, this also follows the thought's links. The link loop runs even
            /// if the thought was already marked, and each link is filtered separately by
            /// ShouldVisit.
            /// </summary>
            private void VisitThoughtById(Guid thoughtId)
            {
                var visitedThought = connection.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(thoughtId);

                // Visit thought.
                VisitThought(visitedThought);

                // Visit thought path details.
                foreach (var _ in connection.__x_x_x_xxxxx_x_xxxx_xx_(visitedThought.Id))
                {
                    VisitPathDetail(_);
                }
            }

            /// <summary>
            /// Marks whatever the attachment points at, which is either a thought together with its
            /// links, or a single link. The attachment itself is marked only when it shows up in
            /// the attachment loop of a visited thought or link. A source type that matches neither
            /// branch does nothing.
            /// </summary>
            private void VisitAttachmentById(Guid attachmentId)
            {
                var attachment = connection.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(attachmentId);
                var sinkId = attachment.SourceId;

                if (attachment.SourceType == __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x__xxx_x____x__xx_____x)
                {
                    var sinkThought = connection.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(sinkId);

                    // If the source thought is missing, a warning is logged that includes both the
                    // sink id and the attachment id, and nothing is marked.
                    if (sinkThought != null)
                    {
                        // Visit thought.
                        VisitThought(sinkThought);

                        foreach (var _ in connection.__x_x_x_xxxxx_x_xxxx_xx_(sinkId))
                        {
                            VisitPathDetail(_);
                        }
                    }
                    else
                    {
                        logger._x____xx_xxx__x_x__x_x_(__xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_.Warn, syncJob, DecodeString("ÛðÓÁÐ\u009B¬¦¤÷¸\u008C\u0082\u0097Úc)d\u007FqPK[Na. $}", "") + string.Format("{0}", sinkId) + DecodeString("", "") + string.Format("{0}", attachmentId));
                    }
                }
                else if (attachment.SourceType == __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x_x__x_xx__xx_x_xxxxxx_)
                {
                    var sinkPath = connection.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(sinkId);

                    // If the source link is missing, a warning is logged that includes both ids,
                    // and nothing is marked.
                    if (sinkPath != null)
                    {
                        VisitPathDetail(sinkPath);
                    }
                    else
                    {
                        logger._x____xx_xxx__x_x__x_x_(__xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_.Warn, syncJob, DecodeString("", "²o\u00993Eo©Yù1Ô") + string.Format("{0}", sinkId) + DecodeString("%{{sMM\u000FWI0.?)\u0014\u000E\0\u0012\\÷å±êúÕØÆÉ§ª¤÷¸\u008A\u009EÓ\u009Bv}qtvHI]Na", "´\rgÛ\u0018\u009Ds") + string.Format("{0}", attachmentId));
                    }
                }
            }
            /// <summary>
            /// Builds one mask character from the sum of the first four key characters. Each value
            /// character at index i is XORed with (mask + 7·i) % 255. For example, index 3 adds 21
            /// to the mask before the modulo is taken. Because XOR undoes itself, running the
            /// result through again with the same key restores the input.
            /// </summary>
            private static string DecodeString(string value, string key)
            {
                var keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = value.ToCharArray();
                for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((keyChar + i * 7) % 255));
                return new string(chars);
            }

            /// <summary>
            /// Marks the link, then its attachments, then both of its endpoint thoughts. A missing
            /// endpoint only logs a warning, and the other endpoint is still visited.
            /// </summary>
            private void VisitPathDetail(__xxxx___x_xx___x_xx_xx_.ThoughtLink pathDetail)
            {
                // Returning here also stops the walk to the link's attachments and endpoints.
                // Thoughts reached through a link are therefore only those of links that are
                // themselves listed and not yet marked.
                if (!ShouldVisit(pathDetail))
                {
                    return;
                }

                MarkVisited(pathDetail);

                // Visit attachments.
                foreach (var _ in connection.___x_xx__xx____xxx_x___x(pathDetail.Id))
                {
                    VisitAttachment(_);
                }

                // Visit thoughts.
                var visitedThoughtA = connection.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(pathDetail.ThoughtIdA);
                // Both endpoints are loaded before either one is visited. Visiting A can therefore
                // not change which object is fetched for B.
                var visitedThoughtB = connection.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(pathDetail.ThoughtIdB);

                if (visitedThoughtA == null)
                {
                    logger._x____xx_xxx__x_x__x_x_(__xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_.Warn, syncJob, DecodeString("æÃÆÖ¥è¡¹©Ä\u008D\u009B\u0097e(n6ILDG^(3n33\u0011J", "ó\u00ADø\u000B\u00AD") + string.Format("{0}", pathDetail.ThoughtIdA) + DecodeString("¥ûûóÍÍ\u008F×É°®¿©\u0094\u008E\u0080\u0092Üpd2iRHZP_7j\u000500\u0013\n\u001C\u000Fñ©öøì\u0085àÚÔªè", "") + string.Format("{0}", pathDetail.Id));
                }
                else
                {
                    // Visit thought.
                    VisitThought(visitedThoughtA);
                }

                if (visitedThoughtB == null)
                {
                    logger._x____xx_xxx__x_x__x_x_(__xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_.Warn, syncJob, DecodeString("", "ìñ\u0082^\u008Dà[ÎvX°BxÚ") + string.Format("{0}", pathDetail.ThoughtIdB) + DecodeString("", "éHÅ¹õ\u0017¤") + string.Format("{0}", pathDetail.Id));
                }
                else
                {
                    // Visit thought.
                    VisitThought(visitedThoughtB);
                }
            }

            /// <summary>
            /// Marks the thought and its listed attachments but does not follow its links. Only
            /// VisitThoughtById and the attachment path do that.
            /// </summary>
            private void VisitThought(__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought)
            {
                if (!ShouldVisit(thought))
                {
                    return;
                }

                // Alter sync data before importing.
                MarkVisited(thought);

                // Visit attachments.
                foreach (var _ in connection.___x_xx__xx____xxx_x___x(thought.Id))
                {
                    VisitAttachment(_);
                }
            }

            /// <summary>
            /// Attachments are leaves, so marking one leads to no further traversal.
            /// </summary>
            private void VisitAttachment(__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment)
            {
                if (!ShouldVisit(attachment))
                {
                    return;
                }

                MarkVisited(attachment);
            }

            /// <summary>
            /// An entity is visited only once per run, and only if its id came from the file list.
            /// Any entity outside that list is never marked, even when it is reachable from a
            /// listed one.
            /// </summary>
            private bool ShouldVisit(__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x entity)
            {
                // Already synchronized.
                if (visitedIds.Contains(entity.Id))
                {
                    return false;
                }

                if (!idsToVisit.Contains(entity.Id))
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// The id is added to visitedIds before the entity is handed to the connection, so a
            /// re-entrant walk reaching the same entity stops at ShouldVisit. The entity object
            /// itself is changed by setting its timestamp.
            /// </summary>
            private void MarkVisited(__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x entity)
            {
                visitedIds.Add(entity.Id);
                entity.SyncUpdateDateTime = syncDateTime;

                // We need to add the entity to the context so it can be saved.
                connection.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x>(entity, false, false, false);
            }
        }
    }
}
