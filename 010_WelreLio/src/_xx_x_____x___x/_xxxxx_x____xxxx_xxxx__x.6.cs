/*
 * Lazily builds and caches, per server id, a logic object, a server logic object and a connector,
 * then uses them to assemble brain entries from subscriptions, resolve a user's access to a brain
 * and pick the strongest matching permission entry. The lock-guarded loader must run before any of
 * the per-server dictionaries are read, and the public accessors call it first. The brain list
 * keeps only subscriptions whose brain record is Ready, and marks each brain loaded or unloaded
 * depending on whether its path resolver reports Available. A separate scan collects subscriptions
 * whose brain record ended up Deleted, Unsubscribed or Failed so they can be cleaned up one by
 * one.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio.___xxxxxx_x_xx__x__x__;
using WelreLio.__x______x____xxxx_xx_;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx;
using WelreLio._xx_x_____x___x;
using WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__;
using WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x;
using WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x;

namespace WelreLio._xx_x_____x___x
{
    public partial class _xxxxx_x____xxxx_xxxx__x
    {
        private List<__x_xxxxx_x_x____x_xxxx_> __x___x__x_x__xxx_x___x(Guid serverId, __xxxxxxxx_xx_x____xx__x serverConnector)
        {
            var result = new List<__x_xxxxx_x_x____x_xxxx_>();
            // Going through the accessor triggers the lazy per-server load, so the cached logic
            // exists before any settings are read from it.
            var logic = ___x_xx_x___xxx_____x_(serverId);
            // Filters the in-memory subscriptions to this server and snapshots them into an array,
            // so indexing in the loop sees a fixed set.
            var subscriptions = _____xx_xx___x_____xx_xx.Where((candidate) =>
            {
                return candidate.___x___x_xx_x__x__xxxx_ == serverId;
            }).ToArray();
            for (var i = 0; i < subscriptions.Count(); i++)
            {
                var subscription = subscriptions[i];
                __x___x_x__x_x_xx_x_x_ pathResolver;
                _____x__xxxx____x_xxx_xx fileLogic;
                string brainName;
                _x___x____x__xx___xxxxx brainInfo;
                bool isLoaded;
                BrainAvailability syncMode;
                ___x_xx___xxxx__x_x_x_ access;
                // The context is opened only for the readiness check; a missing record or any
                // status other than Ready skips the subscription, and continue still disposes the
                // context.
                using (var context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
                {
                    var brainRecord = context.__xx_xxx_xxxxxxxxxxx___x<_xxx__x___xx___x_xxxx_xx>(subscription._xxx___x___xxxxxxx___xxx);
                    if (brainRecord == null || brainRecord._xxx_x_xxx__x____xxxx_xx != __xxxxx_xxx__x__x___x_.Ready)
                    {
                        continue;
                    }
                }
                pathResolver = _x____xxx_x_x_xxxxxxx__(serverId, subscription._xxx___x___xxxxxxx___xxx, false);
                fileLogic = __xx_xxx_x_xx__xxx_x_x._x_xx_xx_x___x___xx_____(pathResolver);
                brainName = __xx_x__x_x_xxx_x_xxx_x_.__xxx____x_xx_xxxx_(subscription._xxx___x___xxxxxxx___xxx);
                // When the resolver reports Available, settings are loaded; otherwise a
                // placeholder entry carrying only the brain id is added with isLoaded false.
                if (_xx_x__xxx__x_x_xxx__.__xxxx_x_x_____xxx_xxx(pathResolver) == _xxxxx_xx__xx__x__x_x_x_.Available)
                {
                    var settingsResult = logic._________x_xxxxx______(subscription._xxx___x___xxxxxxx___xxx);
                    // A failed settings load logs the first error and drops the subscription
                    // entirely, unlike the unavailable case, which still adds an entry.
                    if (!((ServiceResult<_x_x___xx_xx_x_x___xxx>)settingsResult).IsSuccess())
                    {
                        _x__xx_xxx___xxx__x___x_.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("dHY[[!l'5A\u000F\n\u0002]æùóðÎ\u0087ÝÐÈ·£¿¿¬Æ\u008B\u009B\u0089#\u007Fb}m\u001C\r", "") + string.Format("{0}", serverId) + _xxx__xx__xxx__xx_xx_x("ÇÒ\u009Bsifx'\u0004", "ó¤K\u0008t¥;GÃâlß") + string.Format("{0}", subscription._xxx___x___xxxxxxx___xxx) + _xxx__xx__xxx__xx_xx_x("óÄ®\u0080\u008Bnz56", "2B\u009CÌN-") + ((ServiceResult<_x_x___xx_xx_x_x___xxx>)settingsResult).Errors[0]));
                        continue;
                    }
                    brainInfo = _x___x____x__xx___xxxxx._xx_x__xx___xx___(subscription._xxx___x___xxxxxxx___xxx, settingsResult.BrainSettings);
                    isLoaded = true;
                }
                else
                {
                    brainInfo = new _x___x____x__xx___xxxxx()
                    {
                        _____x_x__xxx_x_xx__x__x = subscription._xxx___x___xxxxxxx___xxx
                    };
                    isLoaded = false;
                }
                // A zero sync mode means unset and falls back to Default; for example 0 becomes
                // Default, while any nonzero value is kept as stored.
                syncMode = subscription._xxxx___xxxxx___xxxxx__ != 0 ? subscription._xxxx___xxxxx___xxxxx__ : BrainAvailability.Default;
                // May yield null when no server record matches this server id, and the entry is
                // then built with a null access value.
                access = ____x__x____x__xxx_x_xxx(serverId, brainInfo._____x_x__xxx_x_xx__x__x);
                result.Add(new __x_xxxxx_x_x____x_xxxx_(brainInfo, serverId, logic, serverConnector, pathResolver, fileLogic, syncMode, isLoaded, brainName, access));
            }

            return result;
        }


        /// <summary>
        /// Returns null when no server record has this id; SingleOrDefault throws if more than one
        /// record matches.
        /// </summary>
        public ___x_xx___xxxx__x_x_x_ ____x__x____x__xxx_x_xxx(Guid serverId, Guid brainId)
        {
            var server = __xx___x_xxx_x_x_x__x_x_.SingleOrDefault((candidate) => { return candidate.UserId == serverId; });
            if (server != null)
            {
                return ___x_xx___xxxx__x_x_x_.___x_x____x__x____xxx_x(brainId,
                    server.UserId, server._x_xxx____x_xxxx_x_xx_x, server.__x____xxx___xxx_x_xxxx_, server._x__x__xx_x_x___xx_x_x, server.____x__x___xxxxxxx_xxxx);
            }
            return null;
        }

        /// <summary>
        /// Scans every stored subscription and returns those whose brain record is Deleted,
        /// Unsubscribed or Failed and belongs to the subscription's server or has no owner
        /// recorded. A subscription without a brain record is not returned.
        /// </summary>
        public List<____xx_x_____x_x_xx__x__> ____x_x__x__xx_xx_x_xxx()
        {
            List<____xx_x_____x_x_xx__x__> result = new List<____xx_x_____x_x_xx__x__>();

            using (var context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                foreach (var subscription in context.__xx_xx_x_x_xxx_xx_x_xxx<____xx_x_____x_x_xx__x__>())
                {
                    // Errors are caught per subscription, logged with message and stack trace, and
                    // the scan continues with the next one.
                    try
                    {
                        var brainRecord = context.__xx_xxx_xxxxxxxxxxx___x<_xxx__x___xx___x_xxxx_xx>(subscription._xxx___x___xxxxxxx___xxx);
                        if (brainRecord != null && (brainRecord._xxx_x_xxx__x____xxxx_xx == __xxxxx_xxx__x__x___x_.Deleted
                            || brainRecord._xxx_x_xxx__x____xxxx_xx == __xxxxx_xxx__x__x___x_.Unsubscribed
                            || brainRecord._xxx_x_xxx__x____xxxx_xx == __xxxxx_xxx__x__x___x_.Failed))
                        {
                            // The owner field is compared as a string against the Guid's default
                            // ToString form (lowercase, hyphenated), using a case-sensitive
                            // comparison; an empty or null owner also counts as a match.
                            if (string.IsNullOrEmpty(brainRecord.___x___xx__xxx_xxxxxx_xx) || brainRecord.___x___xx__xxx_xxxxxx_xx == subscription.___x___x_xx_x__x__xxxx_.ToString())
                            {
                                _x__xx_xxx___xxx__x___x_.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("", "®`\u001D.ØÊN\u0088Ãéó") + string.Format("{0}", brainRecord.___xxx_x___x_xx____x_) + _xxx__xx__xxx__xx_xx_x("\u008EÜÒã¹¥¹«\u0083Í", "Ü¹JÍ¾E{iÐ7GPgE\u0081kZ") + string.Format("{0}", brainRecord._xxx_x_xxx__x____xxxx_xx) + _xxx__xx__xxx__xx_xx_x("a", "")));
                                result.Add(subscription);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _x__xx_xxx___xxx__x___x_.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("\u0086²²½¯\u0092\u0084\u009B\u0095#}yqsC\rUO6,='*\u000C\u0002\u0014Zõç¯ñøÐ\u008BÑÖ²µ»¥¨\u0086\u008EÑ\u009Arfg{o\u0019\n", "\u00958\u008Ff\u0013erÚ=põ¥!") + ex.Message + _xxx__xx__xxx__xx_xx_x("\u0005", "dä\u001C©\r\u0006o") + ex.StackTrace));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Processes the given subscriptions one after another, building a resolver from each
        /// subscription's server and brain ids and passing the same progress object to every call.
        /// </summary>
        public void _xx___x_____x_xx_xx___x(List<____xx_x_____x_x_xx__x__> subscriptions, ____x_x___x___xxxxx__x__ progress)
        {
            foreach (var subscription in subscriptions)
            {
                _x__xx_x_x_x__xx_____(_x____xxx_x_x_xxxxxxx__(subscription.___x___x_xx_x__x__xxxx_, subscription._xxx___x___xxxxxxx___xxx, false), "", progress, false);
            }
        }

        /// <summary>
        /// Looks up the brain with one flag combination first and only rebuilds the list with the
        /// last flag set to true when the first pass finds nothing; returns null if neither pass
        /// finds it.
        /// </summary>
        public __x_xxxxx_x_x____x_xxxx_ _xx_xxxx_xx_xxxxx_xxxx_x(Guid brainId, Guid serverId)
        {
            var brains = _xx_x_xxx__xx_xxxx__xx_(serverId, true, true, false);
            if (brains.SingleOrDefault((brain) => { return brain.____xxx______x_xx______x == brainId; }) == null)
            {
                brains = _xx_x_xxx__xx_xxxx__xx_(serverId, true, true, true);
            }

            return brains.SingleOrDefault((brain) => { return brain.____xxx______x_xx______x == brainId; });
        }

        /// <summary>
        /// The load call guarantees an entry exists for this server id before the indexer reads it.
        /// </summary>
        public _xxxx_xx_x_x_xx__x___x__ ___x_xx_x___xxx_____x_(Guid serverId)
        {
            _xx_xx_xx___x__xxxx___x_(serverId);

            return __xxx_x__xx___x____x_x__[serverId];
        }

        public ___x____x_x____________ _xx_xx_x_x__x_xx_x___xxx(Guid serverId)
        {
            _xx_xx_xx___x__xxxx___x_(serverId);

            return _x_x_xxxx_x__xx_xxxx__x_[serverId];
        }

        /// <summary>
        /// Unlike the other accessors, this returns null when no connector is stored, which is the
        /// case for the guest id because the loader stores no connector for it.
        /// </summary>
        public __xxxxxxxx_xx_x____xx__x _x_xxxxx_x_xx__xxx__xxxx(Guid serverId)
        {
            _xx_xx_xx___x__xxxx___x_(serverId);

            if (!_x_x_xx__x_xx_xxxx_xx__x.ContainsKey(serverId))
            {
                return null;
            }

            return _x_x_xx__x_xx_xxxx_xx__x[serverId];
        }

        /// <summary>
        /// Checking the key inside the lock means concurrent callers create at most one set of
        /// objects per server id. The logic object is stored last, so if an earlier step throws,
        /// the key stays absent and the next call retries the whole load.
        /// </summary>
        private void _xx_xx_xx___x__xxxx___x_(Guid serverId)
        {
            // This method will load the logic interface if it is not already loaded.

            lock (_x_xxx___x_xxx___xxxx__x)
            {
                if (!__xxx_x__xx___x____x_x__.ContainsKey(serverId))
                {
                    var logic = _x__x_x__x_x_x__xx_x_xx.____x_x_xx__xxxxxx_x__xx<_xxxx_xx_x_x_xx__x___x__>();

                    List<Guid> groupIds;
                    // The guest id gets an empty group list and no connection, server logic or
                    // connector; every other id must have a server record.
                    if (serverId != _xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx.GuestUserId)
                    {
                        // Single throws if there is no server record for this id or if there is
                        // more than one.
                        var server = __xx___x_xxx_x_x_x__x_x_.Single((candidate) => { return candidate.UserId == serverId; });
                        groupIds = server._x_xxxxxxxx__x___xxx__x_;

                        // The account is matched to the server record by id; Single throws when no
                        // account or several accounts match.
                        var account = GetServers().Single((candidate) => { return candidate.___xxx_x___x_xx____x_ == server._________x_xxxxxx__x____; });
                        var connection = _x____x_xxx_xx_x___xx.___xx_x__x__xx__xx_x_x__(account, server);
                        var serverLogic = new ___x____x_x____________(connection);
                        _x_x_xxxx_x__xx_xxxx__x_[serverId] = serverLogic;
                        var connector = _xxxxx__x____xxxxx__xx.__x__xxxxx_x___x____xxx(connection, serverId);
                        _x_x_xx__x_xx_xxxx_xx__x[serverId] = connector;
                    }
                    else
                    {
                        groupIds = new List<Guid>();
                    }

                    // Initializes the logic with the server's group ids, Client mode, a per-brain
                    // callback bound to this server id, and the permission selector below as a
                    // delegate.
                    logic._xxxx__x__xxx__x_x____x_(groupIds, serverId, __xxxx___x_x_x_xxxx__x.Client, __xx_x_xx___xxx_x__xxxx(serverId),
                        (brainId) =>
                        {
                            return _xx_x_x__x_x_____xx_x_xx(serverId, brainId);
                        }, __xxxxx__x_xxxxx____xxx);

                    __xxx_x__xx___x____x_x__[serverId] = logic;
                }
            }
        }

        /// <summary>
        /// Picks the strongest entry for the brain that belongs to the user or one of their groups.
        /// An Owner entry wins at once and ends the scan. Otherwise the first match is kept and is
        /// replaced only when it is ReadOnly and a later match is ReadWrite. For example, entries
        /// ReadOnly, then ReadWrite, then Owner end with Owner. When nothing matches, null is
        /// returned.
        /// </summary>
        private _xx__xxx_x__xxxx__x_x __xxxxx__x_xxxxx____xxx(Guid brainId, Guid userId, List<Guid> groupIds)
        {
            ____xxx__x_xxxxx___x_xxx best = null;
            using (var context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                foreach (var entry in context.__xx__xx_x_xxx_x__xxx(brainId))
                {
                    if (entry._xx_xxxxx_x_x_xxx__x_xx == userId || groupIds.Contains(entry._xx_xxxxx_x_x_xxx__x_xx))
                    {
                        if (entry._xx_xxx__x__x_x_x_x__x__ == _x_xxxxxxx__x_x_x___xxx_.Owner)
                        {
                            best = entry;
                            break;
                        }
                        else if (best == null)
                        {
                            best = entry;
                        }
                        else if (best._xx_xxx__x__x_x_x_x__x__ == _x_xxxxxxx__x_x_x___xxx_.ReadOnly && entry._xx_xxx__x__x_x_x_x__x__ == _x_xxxxxxx__x_x_x___xxx_.ReadWrite)
                        {
                            best = entry;
                        }
                    }
                }
            }

            return (_xx__xxx_x__xxxx__x_x)best;
        }

        public _xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__ ______xx___xx_x_xxx_x(Guid serverId)
        {
            // Single throws when no server record, or more than one, has this id, and again when
            // the account lookup does not match exactly one account.
            var server = __xx___x_xxx_x_x_x__x_x_.Single((candidate) => { return candidate.UserId == serverId; });
            return GetServers().Single((candidate) => { return candidate.___xxx_x___x_xx____x_ == server._________x_xxxxxx__x____; });
        }

        public bool _x_xxxx_x_x__xxx_______x(_xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__ account)
        {
            // True when at least one server record references the account's id.
            return __xx___x_xxx_x_x_x__x_x_.Count((candidate) => { return candidate._________x_xxxxxx__x____ == account.___xxx_x___x_xx____x_; }) > 0;
        }

        public bool __xxxxxx__x__xx___xx__(string link, out string serverAddress, out string userName, out Guid brainId, out string brainName)
        {
            __x___x_x__x_x_xx_x_x_ pathResolver;
            // The resolver output is discarded; the false flag is passed where the overload below
            // passes true.
            return __xxxxxx__x__xx___xx__(false, link, out serverAddress, out userName, out brainId, out brainName, out pathResolver);
        }

        public bool __xxxxxx__x__xx___xx__(string link, out string serverAddress, out string userName, out Guid brainId, out string brainName, out __x___x_x__x_x_xx_x_x_ pathResolver)
        {
            return __xxxxxx__x__xx___xx__(true, link, out serverAddress, out userName, out brainId, out brainName, out pathResolver);
        }
    }
}
