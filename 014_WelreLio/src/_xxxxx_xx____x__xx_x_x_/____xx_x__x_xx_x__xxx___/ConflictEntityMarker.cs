/*
 * Reads a set of entities from the sync data store for the given parameters, then walks outward
 * from them through a data context, stamping each entity it reaches with one shared UTC time and
 * saving it. MarkConflictedEntities collects the ids, opens a connection and hands both to a
 * private ConflictWalker. The walker starts from changed thoughts, then changed links, then
 * changed attachments. From each start it follows links to their two thoughts, and thoughts and
 * links to their attachments, but it only marks and passes through entities whose ids are in the
 * collected list; the marked ids are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___
{
    public sealed class ConflictEntityMarker
    {
        private readonly WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_.ISyncDataStore _syncDataStore;
        private readonly WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_.IBrainDataConnectionManager _connectionManager;
        private readonly IDataExchangeLoggerProvider _loggerProvider;

        public ConflictEntityMarker(
            WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_.ISyncDataStore syncDataStore,
            WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_.IBrainDataConnectionManager connectionManager,
            IDataExchangeLoggerProvider loggerProvider)
        {
            _syncDataStore = syncDataStore;
            _connectionManager = connectionManager;
            _loggerProvider = loggerProvider;
        }

        public HashSet<Guid> MarkConflictedEntities(
            SyncParameters parameters)
        {
            // The reader is disposed only when the method returns, so it stays open during the
            // walk below; each entity it yields contributes only its Id.
            using var reader = _syncDataStore.____x__x____xxxxxxx_____(parameters.BrainId, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x__xxx_x____x__x_xxxx_._x_x_x_x_x_xxx_x_x__x__, ______xx_xxxxx_______x.__xx_____xx_____xx_xx);
            var conflictIds = new List<Guid>();
            foreach (var entity in _x__x_x__xx__xx__x_._x____x_xxx__xx_xx__xxx_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__xxx___x_x_xx_x__x_>(reader))
            {
                conflictIds.Add(entity.Id);
            }

            // With no ids, no entity could pass ShouldVisit, so an empty set is returned without
            // opening a connection.
            if (conflictIds.Count == 0)
            {
                return new HashSet<Guid>();
            }

            // The connection serves as the walker's data context and is disposed when the method
            // exits.
            using var connection = _connectionManager.___x_x_x______xx____x__x(parameters.ConnectionInfo);
            // AsReadOnly wraps the list without copying it, so the walker checks against exactly
            // the ids collected above.
            var walker = new ConflictWalker(parameters, conflictIds.AsReadOnly(), connection, _loggerProvider);
            var markedIds = walker.Run();
            // This call runs only if Run returns normally; if Run throws, it is skipped, though
            // the using declaration still disposes the connection.
            connection._x____xxxxx__x_xx_x();
            return markedIds;
        }

        /// <summary>
        /// Holds the state for one walk; a new instance is built on each call, so visited ids and
        /// the timestamp never carry over between calls.
        /// </summary>
        private sealed class ConflictWalker
        {
            private readonly SyncParameters _parameters;
            private readonly WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x _dataContext;
            private readonly IReadOnlyList<Guid> _conflictIds;
            private readonly IDataExchangeLogger _logger;
            /// <summary>
            /// Acts both as the guard that stops a cycle such as link, thought, link from being
            /// walked twice and as the set that Run returns.
            /// </summary>
            private readonly HashSet<Guid> _visitedIds = new HashSet<Guid>();
            /// <summary>
            /// Captured once when the walker is built, so every entity marked in one walk gets the
            /// same SyncUpdateDateTime.
            /// </summary>
            private readonly DateTime _updateTime = DateTime.UtcNow;

            public ConflictWalker(
                SyncParameters parameters,
                IReadOnlyList<Guid> conflictIds,
                WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x dataContext,
                IDataExchangeLoggerProvider loggerProvider)
            {
                _parameters = parameters;
                _conflictIds = conflictIds;
                _dataContext = dataContext;
                _logger = loggerProvider.__xx__x_x_xxx_xx____x__x(Unmask("*íéÑèÀÁÁ\u0098þ«¹·÷¤\u0086\u009A\u0094¹|hzxN@K\u001Bn&9$*-\u0003\u000E\0\u0014ð§ÂòíÐÞÁß¢¼¦¹³·\u008E\u0081\u008Ahga", "\"R.Û\u0088ì\u0006¨m$Ç"));
            }

            /// <summary>
            /// Thoughts are started first, then links, then attachments; each call finishes its
            /// whole recursive walk before the next begins, and ids marked by an earlier start are
            /// skipped later.
            /// </summary>
            public HashSet<Guid> Run()
            {
                this.VisitChanged<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x>();
                this.VisitChanged<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxxxx____x_x__x__xxxxx>();
                this.VisitChanged<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__>();
                return _visitedIds;
            }

            /// <summary>
            /// Applies a character-wise XOR. The seed is the sum of the key's first four char
            /// codes, cast to char so it wraps past 65535, and character i is XORed with (seed +
            /// 7*i) % 255. For example, first codes 1, 2, 3 and 4 give seed 10, and character 2
            /// then uses mask 24. The mask is at most 254, so only the low eight bits of each char
            /// change, and applying the same key twice restores the input.
            /// </summary>
            private static string Unmask(string text, string key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = text.ToCharArray();
                for (var i = 0; i < chars.Length; i++)
                {
                    chars[i] =
                        (char)(chars[i] ^ ((seed + i * 7) % 255));
                }
                return new string(chars);
            }

            /// <summary>
            /// T is used only to fetch changed ids and to choose a visitor; a T that matches none
            /// of the three type checks fetches ids but visits nothing.
            /// </summary>
            private void VisitChanged<T>() where T : WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__, new()
            {
                // The HashSet drops duplicate ids, so each changed id is dispatched once; Contains
                // on the conflict list is a linear scan for each id.
                foreach (var id in new HashSet<Guid>(
                    _dataContext._xx_x_x__x_x__x_x_x_x__x<T>(_parameters.SyncState)))
                {
                    if (_conflictIds.Contains(id))
                    {
                        if (typeof(T) == typeof(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__))
                        {
                            VisitAttachmentById(id);
                        }
                        else if (typeof(T) == typeof(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x))
                        {
                            VisitThoughtById(id);
                        }
                        else if (typeof(T) == typeof(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxxxx____x_x__x__xxxxx))
                        {
                            VisitLinkById(id);
                        }
                    }
                }
            }

            private void VisitLinkById(Guid linkId)
            {
                var link = _dataContext.___x_xx__x_x__xx___x_x_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxxxx____x_x__x__xxxxx>(linkId);
                VisitLink(link);
            }

            private void VisitThoughtById(Guid thoughtId)
            {
                var thought = _dataContext.___x_xx__x_x__xx___x_x_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x>(thoughtId);
                VisitThought(thought);

                // The thought's links are walked even when VisitThought returned early because the
                // thought was already marked, so every link of a conflicted changed thought is
                // still checked.
                foreach (WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxxxx____x_x__x__xxxxx link in _dataContext._xxxxx_xx_xxxx_x_x_xxx__(thought.Id))
                {
                    VisitLink(link);
                }
            }

            /// <summary>
            /// The attachment is not marked here; it is marked only if VisitThought or VisitLink
            /// reaches it through its source's attachment list.
            /// </summary>
            private void VisitAttachmentById(Guid attachmentId)
            {
                var attachment = _dataContext.___x_xx__x_x__xx___x_x_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__>(attachmentId);
                var sourceId = attachment.SourceId;
                // A SourceType that matches neither branch ends the method with nothing visited.
                if (attachment.SourceType == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.__x___x__x___xx____x__xx)
                {
                    var thought = _dataContext.___x_xx__x_x__xx___x_x_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x>(sourceId);
                    if (thought != null)
                    {
                        VisitThought(thought);
                        foreach (var link in _dataContext._xxxxx_xx_xxxx_x_x_xxx__(sourceId))
                        {
                            VisitLink(link);
                        }
                    }
                    else
                    {
                        // When the source thought cannot be loaded, a warning naming the source id
                        // and the attachment id is logged, and the walk from this attachment
                        // stops.
                        _logger._xxxx_x_x_____xx__xx_xx(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x_xx_x__xx__x.Warn, _parameters,
                            Unmask("¹m||s>KCG\u001A'!!2}\u0005K\u0006\u0011ïòéýè\u0083ÌÞÊ\u009F", "®Ü;4Ì17Ë\u000Eý¯3q±®") + $"{sourceId}" + Unmask("\u00ADãóËÅÕ\u0097ß±¸¶·\u0091\u009C\u0086\u0098\u009A%x|:SM\\CO6.1-@\u0001\u0001\u0007\\âþåùüÎÀÑÕ¶é", "") + $"{attachmentId}");
                        return;
                    }
                }
                else if (attachment.SourceType == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.__xxx_xxx_x_xx__x_______)
                {
                    var link = _dataContext.___x_xx__x_x__xx___x_x_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxxxx____x_x__x__xxxxx>(sourceId);
                    if (link != null)
                    {
                        VisitLink(link);
                        return;
                    }
                    // The same warning pattern as the thought case, here for a link source that
                    // could not be loaded.
                    _logger._xxxx_x_x_____xx__xx_xx(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x_xx_x__xx__x.Warn, _parameters,
                        Unmask(",\u0019\u0008èï²÷ÏÓ\u008EÓÕ\u00AD®ñ¹ÿ²\u0085\u009B\u008Edbe8yI_\u0014", "o¿ï=g\u008E|") + $"{sourceId}" + Unmask("[õáùûû\u0085ÍÇÎ¤¥¿¢´\u008A\u008CÒ\u008Dn(\u007FdrPNQM`\u0013&:)\u0004\u0002\u0005\u000B_àâæ»îÀÞÜ\u009E", "×¢\u0085UÃ÷D´±n\u008C\u0098Fe") + $"{attachmentId}");
                }
            }

            private void VisitLink(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxxxx____x_x__x__xxxxx link)
            {
                // A link outside the conflict list ends the walk here, so its attachments and
                // thoughts are not reached through it.
                if (!ShouldVisit(link))
                {
                    return;
                }

                // Marking before following neighbours puts the id in _visitedIds, so a thought or
                // attachment that leads back to this link returns at once.
                Mark(link);

                foreach (var attachment in _dataContext.__xx_xxxx__xx____xx_xxxx(link.Id))
                {
                    VisitAttachment(attachment);
                }

                var thoughtA = _dataContext.___x_xx__x_x__xx___x_x_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x>(link.ThoughtIdA);
                var thoughtB = _dataContext.___x_xx__x_x__xx___x_x_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x>(link.ThoughtIdB);

                // A missing first thought is only logged, and the walk still goes on to the second
                // thought.
                if (thoughtA == null)
                {
                    _logger._xxxx_x_x_____xx__xx_xx(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x_xx_x__xx__x.Warn, _parameters,
                        Unmask(",\u0019\u0008èï²÷ÏÓ\u008EÓÕ\u00AD®ñ¹ÿ²\u0085\u009B\u008Edbe8yI_\u0014", "RG«*\u0016]`¤") + $"{link.ThoughtIdA}" + Unmask("[õáùûû\u0085ÍÇÎ¤¥¿¢´\u008A\u008CÒ\u008Dn(\u007FdrPNQM`\u0013&:)\u0004\u0002\u0005\u000B_àâæ»îÀÞÜ\u009E", "ptÕÀ+\u0091Æ\u009F\u001B") + $"{link.Id}");
                }
                else
                {
                    VisitThought(thoughtA);
                }

                if (thoughtB == null)
                {
                    _logger._xxxx_x_x_____xx__xx_xx(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x_xx_x__xx__x.Warn, _parameters,
                        Unmask("ø\u00AD¼¼³þ\u008B\u0083\u0087Úd`~s>D\u000CgR.=(>)D\r\u001D\u000B\u00A0", "") + $"{link.ThoughtIdB}" + Unmask("8hNDX^b($#;\u0008\u001C\u0007\u0013ïï¯âò\u0084ÛÀÖ´¢\u00AD¡ü·\u0082\u009E\u008Dgozf<EEC\u0018s/#?{", "\rIA\u0080w") + $"{link.Id}");
                    return;
                }
                VisitThought(thoughtB);
            }

            private void VisitThought(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x thought)
            {
                if (!ShouldVisit(thought))
                {
                    return;
                }

                Mark(thought);

                foreach (var attachment in _dataContext.__xx_xxxx__xx____xx_xxxx(thought.Id))
                {
                    VisitAttachment(attachment);
                }
            }

            private void VisitAttachment(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__ attachment)
            {
                if (!ShouldVisit(attachment))
                {
                    return;
                }

                Mark(attachment);
            }

            /// <summary>
            /// Both tests must pass: an id already in _visitedIds is skipped even if it is
            /// conflicted, and an unvisited id outside the conflict list is never marked, which
            /// keeps the result within the ids read in MarkConflictedEntities.
            /// </summary>
            private bool ShouldVisit(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__ entity)
            {
                if (_visitedIds.Contains(entity.Id))
                {
                    return false;
                }

                if (!_conflictIds.Contains(entity.Id))
                {
                    return false;
                }

                return true;
            }

            private void Mark(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__ entity)
            {
                // The timestamp is set on the loaded object before the object is handed back to
                // the data context with two false arguments.
                _visitedIds.Add(entity.Id);
                entity.SyncUpdateDateTime = _updateTime;
                _dataContext._xxxx__xxx_x__x_xx<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__>(entity, false, false);
            }
        }
    }
}
