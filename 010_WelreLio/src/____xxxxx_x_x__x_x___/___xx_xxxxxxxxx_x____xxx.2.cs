/*
 * Builds and caches per-client objects and turns stored entries into descriptor lists, all keyed
 * by client Guid. _xxx__x___x___xx__xxx___ lazily creates a file provider, plus a cache and a
 * connector for ids other than one special value, under a lock; the public getters call it first
 * and then read the dictionaries it fills. The entry scans open a fresh context, look up each
 * entry's record info, and keep only entries whose record type fits. Server and account lookups
 * match the server collection by id and accounts by the server's account id. The two link-parsing
 * overloads call one shared method, with a flag saying whether the location is wanted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___;
using WelreLio.____xxxxx_x_x__x_x___.__x_x_x_x_xx_xxx_x____x_;
using WelreLio.____xxxxx_x_x__x_x___.__x_x_xxxx__x_xxxxx_xxx_;
using WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_;

namespace WelreLio.____xxxxx_x_x__x_x___
{
    public partial class ___xx_xxxxxxxxx_x____xxx : IClientLogic
    {
        /// <summary>
        /// Returns one descriptor for every entry of this client whose record info is a
        /// NetworkClient, built from brain settings or from the entry id alone depending on where
        /// the entry's location classifies.
        /// </summary>
        private List<_xxxx____x_xx__xx____x> _xxxx__xx___xxx__xx_x__(Guid clientId,
            _xxx_x_x___xxx___xxxxxx connector)
        {
            var result = new List<_xxxx____x_xx__xx____x>();
            var fileProvider = ____xx____xx_x_x_x_xx__x(clientId);
            // The ToArray snapshot keeps the indexed loop stable, since entries is read by
            // position below.
            var entries = __xx_____xx_xx_x_xxx_x_x.Where(entry =>
                entry._xxxxx______xxxxx______x == clientId).ToArray();

            for (var i = 0; i < entries.Count(); i++)
            {
                var entry = entries[i];
                // A new context per entry is disposed before the rest of the iteration; entries
                // without info or with any other record type are skipped.
                using (var context = ____xxxxx__xx__xx_x___xx._x_x___x_x_x__xxx_xxxxx())
                {
                    var info = context.____x___x_xxxxxx_xxx__x_<__xxx_xxx_x_xx_______x>(entry
                        ._xxx_xx_x_xxxx__x____xx);
                    if (info == null || info.__x___x__xxxxx_x_xxxx_x != __x___x__x__xxx_xxx__x.NetworkClient)
                        continue;
                }

                var location =
                    _x_xx_xxx_xx_xxxxxx_xx_(clientId, entry._xxx_xx_x_xxxx__x____xx, false);
                var pathResolver = _xxx___x_xxxxx___x__xx_x._x_xx_x___x_xx_xx_____xx(location);
                var name = __x___xx_xxx___x___x_xx_.__xxxxx_x___x_xxx____xx(entry._xxx_xx_x_xxxx__x____xx, false);
                var settings = default(_x___xx_x___x__xx__x_x_x);
                var isBrain = false;
                // Only locations classified as Brain load settings from the client's file
                // provider; all other locations take the else branch.
                if (_x_x_x_x_xx___x_xx______._x_xxx_xx____x_x_x___(location) == _xx_x___xx_xx_xxx__x__x.Brain)
                {
                    var loadResult = fileProvider.__xx_x_x__x_x_xxx___x_(entry._xxx_xx_x_xxxx__x____xx);
                    // When the load check fails, the client id, the entry id and the first error
                    // text are logged and the entry produces no descriptor.
                    if (!((_xx__x__xx_xx__xxxxxx_<_xxxxx___xxxx___xx_xxxx_>)loadResult).___xxx___xxx__xx______x())
                    {
                        __x__x_x___x_xxx__x_x.____xx____x____xx_______(
                            _xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                                __x_xxxxx___xx_x_x___x("0\u001Cíç÷ý\u0080ÓÁ\u0095Û¦¾ñº\u00AD\u0087\u0084\u009AÛpoelvHJG\u001B$&\"w+\u0016\t\u0001@¡", "") +
                                $"{clientId}" +
                                __x_xxxxx___xx_x_x___x("\u0013f/&:\u000B\u0007JW", "JpÖ\u00AD«t×") +
                                $"{entry._xxx_xx_x_xxxx__x____xx}" +
                                __x_xxxxx___xx_x_x___x("\u001F\u0018z4?;)XI", "Ïc»B{KÄ\u0081?\u000E¬A") +
                                (loadResult as _xx__x__xx_xx__xxxxxx_<_xxxxx___xxxx___xx_xxxx_>).Errors[0]));
                        continue;
                    }

                    // Settings combine the entry id with the loaded BrainSettings, and the
                    // descriptor is marked as a brain.
                    settings = _x___xx_x___x__xx__x_x_x._xxxxx____x_x____x___xx(entry._xxx_xx_x_xxxx__x____xx,
                        loadResult.BrainSettings);
                    isBrain = true;
                }
                else
                {
                    // Outside Brain locations the settings carry only the entry id and isBrain
                    // stays false.
                    settings = new _x___xx_x___x__xx__x_x_x
                    {
                        __x_xxxx____x_xxxxxxx = entry
                            ._xxx_xx_x_xxxx__x____xx
                    };
                }

                // A zero mode value is replaced by 3; any other value passes through, so 0 becomes
                // 3 and 2 stays 2.
                var mode = (__x_xxxx______x___xxx_x)((int)entry._xxxxx___xxx__x___xx___ != 0
                    ? (int)entry._xxxxx___xxx__x___xx___
                    : 3);
                // The client id is used as the server id and the settings id as the brain id; this
                // is null when no server has that id.
                var serverInfo = __x__x_x_xx__x_______x__(clientId,
                    settings.__x_xxxx____x_xxxxxxx);
                result.Add(new _xxxx____x_xx__xx____x(settings, clientId, fileProvider,
                    connector, location, pathResolver, mode, isBrain, name, serverInfo, true));
            }

            return result;
        }

        /// <summary>
        /// Returns null when no server has serverId, otherwise a value built from brainId, five
        /// server fields and a trailing null. SingleOrDefault throws if two servers share the id.
        /// </summary>
        public ____xxxx_xx_x__xx_xx_ __x__x_x_xx__x_______x__(Guid serverId,
            Guid brainId)
        {
            var server = ____x_xx_x_xx_x_xx__x.SingleOrDefault(candidate =>
                candidate.__xxx_x___xx__xxxxx_x_xx == serverId);
            return server == null
                ? null
                : ____xxxx_xx_x__xx_xx_.___xxxxxxxx____xx___xx_x(brainId,
                    server.__xxx_x___xx__xxxxx_x_xx, server._xx_xxxxxx__x___xx_x_x_, server.__x_xxx_xx__x___xxx_x_xx,
                    server.___xxx_xxxx__xx_x_x___x, server._x____x____xxx_x__x_x_x, null);
        }

        /// <summary>
        /// Collects entries whose record info is Brain, FileProvider or GapiCodesStorage and whose
        /// owner string is empty or equals the entry's client id, logging each match.
        /// </summary>
        public List<___xxx_xx_x_______> _____xxx__x__x__x_x__x__()
        {
            var result = new List<___xxx_xx_x_______>();
            using (var context = ____xxxxx__xx__xx_x___xx._x_x___x_x_x__xxx_xxxxx())
            {
                foreach (var entry in context.__xx__x___xx_xx_____xx_x<___xxx_xx_x_______>())
                    try
                    {
                        var info = context.____x___x_xxxxxx_xxx__x_<__xxx_xxx_x_xx_______x>(entry
                            ._xxx_xx_x_xxxx__x____xx);
                        if (info != null && (info.__x___x__xxxxx_x_xxxx_x ==
                            __x___x__x__xxx_xxx__x.Brain || info.__x___x__xxxxx_x_xxxx_x ==
                            __x___x__x__xxx_xxx__x.FileProvider || info.__x___x__xxxxx_x_xxxx_x ==
                            __x___x__x__xxx_xxx__x.GapiCodesStorage) &&
                            (string.IsNullOrEmpty(info._x_xxxxx_x__x____xxxx_) ||
                            info._x_xxxxx_x__x____xxxx_ == entry._xxxxx______xxxxx______x.ToString()))
                        {
                            __x__x_x___x_xxx__x_x._xxxx_x_x__xx_xx_x__x_(
                                _xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                                    __x_xxxxx___xx_x_x___x("ßÏÒÀÑ\u009C\u00A0¥£ªª\u0096\u0099\u0091\u009F#hcyvH\r", "®û\u000EàùÈû\u009F3ÅÖ<#") +
                                    $"{info.__x____xxx_x__x____x_xxx}" +
                                    __x_xxxxx___xx_x_x___x("\u008DÝÕâº¤¶ª\u0080Ì", "¬\u0091\u001FPØLå·cV~\u008Añ") +
                                    $"{info.__x___x__xxxxx_x_xxxx_x}" +
                                    __x_xxxxx___xx_x_x___x("Å", "")));
                            result.Add(entry);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception for one entry is logged with message and stack trace, and
                        // the loop goes on with the next entry.
                        __x__x_x___x_xxx__x_x.____xx____x____xx_______(
                            _xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                                __x_xxxxx___xx_x_x___x("iKY$8;?2\nK\u0005\u0011éëëµý×ÞÔÕÏ²¤º¼Â\u009D\u009F×\u0099cy4xM[BBN1)7z\u0003\u001A\u000E\u001F\u0013÷±²", "oiQ\u0002O") + ex.Message +
                                __x_xxxxx___xx_x_x___x("K", "\u009BBeýg") + ex.StackTrace));
                    }
            }

            return result;
        }

        /// <summary>
        /// For each entry, resolves its location from client id and entry id and passes it with an
        /// empty string, the options and false.
        /// </summary>
        public void __xxx_______xxx__xx_xx_(List<___xxx_xx_x_______> entries,
            _x_xx_x_x__xxxx_xx_x_xx options)
        {
            foreach (var entry in entries)
                __x_x___x__x___xxxxxx_x_(_x_xx_xxx_xx_xxxxxx_xx_(entry._xxxxx______xxxxx______x,
                    entry._xxx_xx_x_xxxx__x____xx, false), "", options, false);
        }

        /// <summary>
        /// Searches first with the last flag false and, only if brainId is not found, again with it
        /// true; returns null when neither call has the brain.
        /// </summary>
        public _xxxx____x_xx__xx____x _xx__xx_____x_x_xxxxxx_x(Guid brainId,
            Guid clientId)
        {
            var brains = ___x___xx__x_____xx_x_x(clientId, true, true, false);
            if (brains.SingleOrDefault(brain =>
                    brain.___xxx____xxx___xx__x___ == brainId) == null)
                brains = ___x___xx__x_____xx_x_x(clientId, true, true, true);
            return brains.SingleOrDefault(brain =>
                brain.___xxx____xxx___xx__x___ == brainId);
        }

        /// <summary>
        /// Makes sure the client's objects exist, then returns its file provider.
        /// </summary>
        public _xxxxx_xxx_xx__x______xx ____xx____xx_x_x_x_xx__x(Guid clientId)
        {
            _xxx__x___x___xx__xxx___(clientId);
            return _x_x__xxx__xxx___xx__[clientId];
        }

        /// <summary>
        /// The cache dictionary is filled only for ids other than the special value checked during
        /// initialization, so that id has no cache entry here.
        /// </summary>
        public _x_______xxxxx______x_ _x_xx__xxxxx___xxxx_x__(Guid clientId)
        {
            _xxx__x___x___xx__xxx___(clientId);
            return __xxxx___xx_xx______xxx_[clientId];
        }

        public _xxx_x_x___xxx___xxxxxx _x_xxxxx___xxxx_x_____(Guid clientId)
        {
            _xxx__x___x___xx__xxx___(clientId);
            // Returns null instead of indexing for clients without a connector, such as the
            // special id.
            if (!_x_x__xx_xxx_x_x____xxxx.ContainsKey(clientId))
                return null;
            return _x_x__xx_xxx_x_x____xxxx[clientId];
        }

        /// <summary>
        /// The file provider is stored last, so its key marks finished initialization; if an
        /// earlier step throws, nothing is stored for it and the next call tries again, overwriting
        /// any cache or connector already written.
        /// </summary>
        private void _xxx__x___x___xx__xxx___(Guid clientId)
        {
            lock (_xxx__x_x_xxx__xx_x__)
            {
                if (!_x_x__xxx__xxx___xx__.ContainsKey(clientId))
                {
                    var fileProvider = _xxx_x__xxxx__x__xx_x__._x_xx___x_xxx___x_x_xx<_xxxxx_xxx_xx__x______xx>();
                    List<Guid> brainIds;
                    // The special id skips the server, account and connection setup and gets an
                    // empty brain id list.
                    if (clientId != _____x__x_________x__xxx._x___xxxxx__x__xx__xx__x)
                    {
                        // Single requires exactly one server with this id and throws otherwise;
                        // the same holds for the account lookup below.
                        var server =
                            ____x_xx_x_xx_x_xx__x.Single(candidate =>
                                candidate.__xxx_x___xx__xxxxx_x_xx == clientId);
                        brainIds = server._x_x___x_x___x_x__x_xx_x;

                        var account = _xxx_xx____x____xx______().Single(candidate =>
                            candidate.__x____xxx_x__x____x_xxx == server.____x_____xxx_xxx___x);

                        var connection = _xxx_x__xxxx__x__xx_x__._x_xx___x_xxx___x_x_xx<_xx_xx_x_xxxxxx_xxx_____>()
                            .__xxx___xxx_x___x_xxx(account, server);
                        // The cache and the connector both wrap the same connection built from the
                        // account and server.
                        var cache = new _x_______xxxxx______x_(connection);
                        __xxxx___xx_xx______xxx_[clientId] = cache;

                        var connector = _xxx_x__xxxx__x__xx_x__._x_xx___x_xxx___x_x_xx<IServerLogicConnectorFactory>()
                            .__x_xxxx__xx_x___x_xx_x(connection, clientId);
                        _x_x__xx_xxx_x_x____xxxx[clientId] = connector;
                    }
                    else
                    {
                        brainIds = new List<Guid>();
                    }

                    // The provider receives the brain ids, the client id, the FileProvider kind, a
                    // value derived from the client id, a per-brain callback bound to this client,
                    // and the method below.
                    fileProvider.__x__x___x_x__x_x__x__x(brainIds, clientId,
                        _xx_xx____xxx__xxxxx_.FileProvider, _x_x__xxx_xxxxx__x___xxx(clientId),
                        brainId => _x__x___xx_x__x_xx_____(clientId, brainId), _x_xxx_xx_x_____x_xx___x);
                    _x_x__xxx__xxx___xx__[clientId] = fileProvider;
                }
            }
        }

        private ______xxxxxxx_xxx_x___xx _x_xxx_xx_x_____x_xx___x(Guid clientId,
            Guid brainId, List<Guid> brainIds)
        {
            // The static call's result is cast to the return type; the cast throws if the object
            // is of another type.
            return (______xxxxxxx_xxx_x___xx)___xxx_xxx_x__xxx__x_xxx.__x__x__x____x_x_xx___x(
                clientId,
                brainId, brainIds);
        }

        /// <summary>
        /// Finds the server by id, then the one account whose id matches the server's account id;
        /// both Single calls throw on zero or several matches.
        /// </summary>
        public __xxx__x_xx_xxx__x_xxxx _x_xxxxxx__xx_x_xxxx_x_(Guid serverId)
        {
            var server = ____x_xx_x_xx_x_xx__x.Single(candidate =>
                candidate.__xxx_x___xx__xxxxx_x_xx == serverId);
            return _xxx_xx____x____xx______().Single(account =>
                account.__x____xxx_x__x____x_xxx == server.____x_____xxx_xxx___x);
        }

        public bool ____x_xx___xx_xxxxx_x_x(__xxx__x_xx_xxx__x_xxxx account)
        {
            // True when at least one server references the account's id.
            return ____x_xx_x_xx_x_xx__x.Count(server =>
                server.____x_____xxx_xxx___x == account.__x____xxx_x__x____x_xxx) >
                   0;
        }

        public bool _x____xxxxx__xxxxxx_____(string link, out string host,
            out string name, out Guid id, out string extra)
        {
            // Passes false and discards the location output.
            return _x____xxxxx__xxxxxx_____(false, link, out host,
                out name, out id, out extra,
                out _);
        }

        public bool _x____xxxxx__xxxxxx_____(string link, out string host,
            out string name, out Guid id, out string extra,
            out _xx_x___xx__xx___x__ location)
        {
            // Passes true so the shared method also fills the location.
            return _x____xxxxx__xxxxxx_____(true, link, out host,
                out name, out id, out extra,
                out location);
        }
    }
}
