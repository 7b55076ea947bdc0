/*
 * Builds the list of entries a user can reach from their membership records, keeps per-id caches,
 * and answers lookups by id. The list is built one membership at a time: settings are read through
 * a short-lived context, and only Active memberships go on. Cloud entry points need a successful
 * per-user response, while other entry points get settings that hold only the id. The cache fill
 * runs under a lock on the first request for an id, and each cache getter calls it before reading.
 * Memberships in a Deleting, Leaving or Removing state are gathered by one method and handed, one
 * at a time, to a handler by another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___xx_x_x_x_x__xx____x__;

namespace WelreLio._x______xxxx_x_x__x_xx_
{
    public partial class _xx__x_xx_xxxx_xx___xx
    {
        /// <summary>
        /// Returns one item per membership of userId that passes the checks, and every item shares
        /// the same userData and policy. Skipped memberships make the list shorter than the
        /// membership count, and a user with no memberships gets an empty list.
        /// </summary>
        private List<___x_x____xxx___x__xxxxx> __x_xxx__x_xx_x__xx____(Guid userId,
            __xxxxxx_xx__xx___xxx__._x____x____xxxx__xx__x_ policy)
        {
            var brains = new List<___x_x____xxx___x__xxxxx>();
            // Fetched once, before the loop, so every item gets the same object; the getter fills
            // the cache for userId first.
            var userData = _____xx_x_xx_x__x_x_xx_(userId);
            // ToArray takes a snapshot of the matching memberships before any context is opened
            // inside the loop.
            var memberships = __xxx_xx_xxx_____xxxx__x.Where(item =>
                item.__xxx_x__x_x_xxxx_____x_ == userId).ToArray();
            for (int index = 0; index < memberships.Count(); index++)
            {
                var membership = memberships[index];
                // The context is opened only to read this membership's settings and is disposed
                // before the remaining steps run.
                using (var context = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx())
                {
                    var settings = context.____x__xxxxxx___xx__x___<__xxxxx___xx___xx_xxx___.__xx__xx_x_xxxx___x___xx>(membership.__xxxxxxxxx_xxxxx___);
                    // A membership is skipped when it has no settings or when its status is
                    // anything other than Active, such as Deleting or Leaving.
                    if (settings == null || settings.___x__x_xxxxxx_xxxxxxxxx != _xxx___xx_xxx__xxxx_._xx_x__x__x__x_xxx__xxxx.Active)
                    {
                        continue;
                    }
                }

                var entryPoint = ______x_x_x_xx_x_xx_xxx(userId, membership.__xxxxxxxxx_xxxxx___, false);
                var store = __xxx_x_xx__x_x__x_x__.__xxxxxx_xx_xxxx___x__x(entryPoint);
                string brainName = _x_x__xx__x_x__x_x____x_._xxx__x_xxx__x_xx_x___(membership.__xxxxxxxxx_xxxxx___);
                _xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx.__xx_x_x_x__x_x_xx__x_ brainSettings;
                bool isCloud;
                // Only a Cloud entry point consults the per-user response; every other type falls
                // to the else branch.
                if (_xxxxx_x_x_x__x__xxx__x.___xx_xx____x_xx______(entryPoint) == _xxx___xx_xxx__xxxx_._x__xxx_xx_xxxxx__xxx_xx.Cloud)
                {
                    var response = userData._x__xx_x_xx_x_x__x_x_xx_(membership.__xxxxxxxxx_xxxxx___);
                    // The response is cast to the generic result type to test for success. On
                    // failure, the log line joins userId, the membership id and the first entry of
                    // Errors, and the membership is skipped.
                    if (!((__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x__x_xxx________x_xxxxx>)response)._x_x__xx_____x__x__x_x__())
                    {
                        ____xx_x___xxxxxx_x__._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("ÞþÏÁÑßâ½¿÷¹\u0080\u0098Ó\u0098phyy>VIGN(&(%}\u0002\u0004\0Yõôëç¦\u0083", "") + $"{userId}" + __x_x_x____x___xx__x____("Q¤éàøÉÉ\u0094\u0095", "\u001An(Ì\u000B\u0095.¬pU\u0099¶Quü") + $"{membership.__xxxxxxxxx_xxxxx___}" + __x_x_x____x___xx__x____("X]ÁùàöÒ\u009D\u008E", "L÷\u00A0\u0091&cË") + ((__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x__x_xxx________x_xxxxx>)response).Errors[0], System.Array.Empty<object>()), 1559);
                        continue;
                    }

                    // Settings are built from the membership id and response.BrainSettings, so
                    // cloud items carry the remote settings.
                    brainSettings = _xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx.__xx_x_x_x__x_x_xx__x_._xx_x_x__xxx_x_x____x_x(membership.__xxxxxxxxx_xxxxx___, response.BrainSettings);
                    isCloud = true;
                }
                else
                {
                    // A non-cloud item gets settings with only the id set.
                    brainSettings = new _xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx.__xx_x_x_x__x_x_xx__x_
                    {
                        __xx__x__x____xxx_xx_ = membership.__xxxxxxxxx_xxxxx___
                    };
                    isCloud = false;
                }

                // A stored 0 counts as unset and becomes Full. Any other value is cast through int
                // to the enum, so a stored 2 becomes the member whose value is 2.
                var accessType = membership._x__xx_xx__x___________ != 0
                    ? (__xxxx___x_x_x__xx____x)(int)membership._x__xx_xx__x___________
                    : __xxxx___x_x_x__xx____x.Full;

                // Looked up by the settings id; the result is null when no entry matches that id.
                var access = __xxxx___xx____xx___xxx_(userId, brainSettings.__xx__x__x____xxx_xx_);

                brains.Add(new ___x_x____xxx___x__xxxxx(brainSettings, userId, userData, policy, entryPoint, store,
                    accessType, isCloud, brainName, access));
            }

            return brains;
        }

        /// <summary>
        /// Builds the access value from the fields of the single entry whose id equals brainId, or
        /// returns null when none match. SingleOrDefault throws if several entries match.
        /// </summary>
        public _xxx___xx_xxx__xxxx_.__x__x_xx_xx_x__x__x____ __xxxx___xx____xx___xxx_(Guid brainId, Guid userId)
        {
            var brain = _xxx_xx_xx__xxxxxx__x.SingleOrDefault(item =>
                item._x_x__xxxxx_x__x__x___xx == brainId);
            if (brain != null)
            {
                return _xxx___xx_xxx__xxxx_.__x__x_xx_xx_x__x__x____.__xxxx__xx____x__x___x_x(userId, brain._x_x__xxxxx_x__x__x___xx,
                    brain.__x__xx__xx_x_xxx__xxxx_, brain._xxxxx_xx__xx___x_xx_, brain.____xxxx____xx_xx__x_x,
                    brain.______x________xxxxx__x, null);
            }

            return null;
        }

        /// <summary>
        /// Opens one context for the whole scan and collects memberships whose settings are in a
        /// Deleting, Leaving or Removing state.
        /// </summary>
        public List<__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x> _x___xxx_x_____xx_xx_x__()
        {
            var pending = new List<__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>();
            using (var context = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx())
            {
                foreach (var membership in context.___x__xx__x__xx__x__x_x<__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>())
                {
                    // The try sits inside the loop, so a failing membership is logged with its
                    // message and stack trace and the scan goes on to the next one.
                    try
                    {
                        var settings = context.____x__xxxxxx___xx__x___<__xxxxx___xx___xx_xxx___.__xx__xx_x_xxxx___x___xx>(membership.__xxxxxxxxx_xxxxx___);
                        if (settings != null)
                        {
                            if (settings.___x__x_xxxxxx_xxxxxxxxx == _xxx___xx_xxx__xxxx_._xx_x__x__x__x_xxx__xxxx.Deleting ||
                                settings.___x__x_xxxxxx_xxxxxxxxx == _xxx___xx_xxx__xxxx_._xx_x__x__x__x_xxx__xxxx.Leaving ||
                                settings.___x__x_xxxxxx_xxxxxxxxx == _xxx___xx_xxx__xxxx_._xx_x__x__x__x_xxx__xxxx.Removing)
                            {
                                // A membership counts when the settings field is empty or equals
                                // the membership user id as produced by Guid.ToString, which gives
                                // the lowercase hyphenated form. The comparison is an exact string
                                // match, so a value stored in another format does not count.
                                if (string.IsNullOrEmpty(settings._xxx_xx__xxx_xxx__xx___) ||
                                    settings._xxx_xx__xxx_xxx__xx___ == membership.__xxx_x__x_x_xxxx_____x_.ToString())
                                {
                                    ____xx_x___xxxxxx_x__._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("Ggzxy\u0004H]K22>!9\u0007J\u0013\n\u001Eïã´", "") + $"{settings.____xx_xx__xxx__xxx___x_}" + __x_x_x____x___xx__x____("*xv?UYUO'i", "\u00A0Ç%|£H\u001AÀ") + $"{settings.___x__x_xxxxxx_xxxxxxxxx}" + __x_x_x____x___xx__x____("\u0001", ""), System.Array.Empty<object>()), 1615);
                                    pending.Add(membership);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ____xx_x___xxxxxx_x__._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("", "k\u0018cÚ!PÂÐ\"Gû`") + ex.Message + __x_x_x____x___xx__x____("È", "êÖç\u0019ÀôþÆË\u0082ó") + ex.StackTrace, System.Array.Empty<object>()), 1621);
                    }
                }
            }

            return pending;
        }

        /// <summary>
        /// Hands each membership to _x___x_x__xxx____xx_xx_ in list order, with its entry point
        /// built the same way as in the list builder, an empty string, the handler and false.
        /// </summary>
        public void _x_____xx_x_x_xx_x___x_x(List<__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x> memberships, ___x__xxx__xxx_x_xx___x_ handler)
        {
            foreach (var membership in memberships)
            {
                _x___x_x__xxx____xx_xx_(______x_x_x_xx_x_xx_xxx(membership.__xxx_x__x_x_xxxx_____x_, membership.__xxxxxxxxx_xxxxx___, false), "", handler, false);
            }
        }

        /// <summary>
        /// The list is first built with its last flag false. Only when no item carries entryId is
        /// it rebuilt with the flag true. The result is the match, or null if it is still absent,
        /// and SingleOrDefault throws if two items share entryId.
        /// </summary>
        public ___x_x____xxx___x__xxxxx __x___x_x__xx___xx__x__x(Guid entryId, Guid userId)
        {
            List<___x_x____xxx___x__xxxxx> brains = _______xx__xxxx_x_(userId, true, true, false);
            if (brains.SingleOrDefault(brain =>
                brain._x__xxxxxx__xxxx_x__ == entryId) == null)
            {
                brains = _______xx__xxxx_x_(userId, true, true, true);
            }

            return brains.SingleOrDefault(brain =>
                brain._x__xxxxxx__xxxx_x__ == entryId);
        }

        public __xxxxxx_xx__xx___xxx__.__x__xx___x________xx
            _____xx_x_xx_x__x_x_xx_(Guid brainId)
        {
            // Ensures the cache entry exists before the indexer reads it.
            _x_xx__xx_x_____x_____x(brainId);
            return _x_xx____xx______xx_x_[brainId];
        }

        public __xxxxxx_xx__xx___xxx__._x_x__x____xxx___x _xxxx_____x_x_xx__xxxx__
                    (Guid brainId)
        {
            // The fill writes this dictionary only for ids other than the special id checked in
            // _x_xx__xx_x_____x_____x.
            _x_xx__xx_x_____x_____x(brainId);
            return _xxxxx__x____xx____xx_x_[brainId];
        }

        public __xxxxxx_xx__xx___xxx__._x____x____xxxx__xx__x_ __x____xx____xx__xx_x__(Guid brainId)
        {
            _x_xx__xx_x_____x_____x(brainId);
            // Returns null for ids whose policy was never stored, such as the special id, which
            // skips the policy step during the fill.
            if (!__xx_xx__x__xx__x_x_xxx_.ContainsKey(brainId)) return null;

            return __xx_xx__x__xx__x_x_xxx_[brainId];
        }

        /// <summary>
        /// Fills the caches at most once per id. The check and the fill sit under one lock, so two
        /// threads cannot both build the same id. brainData is stored last, so its presence marks a
        /// finished fill. If a Single call throws partway, nothing marks the id as done, and the
        /// next call tries again.
        /// </summary>
        private void _x_xx__xx_x_____x_____x(Guid brainId)
        {
            lock (__xx__x_xx___x_x______xx)
            {
                if (!_x_xx____xx______xx_x_.ContainsKey(brainId))
                {
                    var brainData = _x__xx_x_x__xx_x_xxxxxx_.___xxxxxx_x__x__x_x_x__x<__xxxxxx_xx__xx___xxx__.__x__xx___x________xx>();

                    List<Guid> parentIds;
                    // The special id gets an empty parent list and no permissions or policy entry.
                    if (brainId != __xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_)
                    {
                        // Single throws when no entry, or more than one, has brainId. The owner
                        // lookup below behaves the same way.
                        var brain = _xxx_xx_xx__xxxxxx__x.Single(item =>
                            item._x_x__xxxxx_x__x__x___xx == brainId);
                        parentIds = brain._xxx_x__x_x___xxxx_x_;

                        var owner = _x_xxx____x___x_x__xxx_x().Single(item =>
                            item.____xx_xx__xxx__xxx___x_ == brain._xx_xxx___xx_x__xxxx___x);

                        _x___xxxxxxxxx_x____xx definition = __x_x_xx_xx___xxxx_x___x._x_xxxxx__x_x____x_x__x(owner, brain);
                        var permissions = new __xxxxxx_xx__xx___xxx__._x_x__x____xxx___x(definition);
                        _xxxxx__x____xx____xx_x_[brainId] = permissions;

                        var policy = _xxx_x_______x_x_xx_x_x.__x__x____x_____xxxx_x__(definition, brainId);
                        __xx_xx__x__xx__x_x_xxx_[brainId] = policy;
                    }
                    else
                    {
                        parentIds = new List<Guid>();
                    }

                    // The stored data gets the parent ids, the Brain kind, a lambda that binds
                    // brainId for later thought lookups, and ___x_x___x_xx______x_xx_ as its rule
                    // selector.
                    brainData._x_x____x______x___xxxxx(parentIds, brainId,
                        _xxx___xx_xxx__xxxx_.___x_x_xx__x_x__xxx_x_x_.Brain,
                        ___xxx___x_x_xxxx_x(brainId),
                        thoughtId => _x_x___xx_xxx_xx__x____(brainId, thoughtId),
                        ___x_x___x_xx______x_xx_);
                    _x_xx____xx______xx_x_[brainId] = brainData;
                }
            }
        }

        /// <summary>
        /// Picks a rule from those attached to thoughtId or to any id in parentIds, taking them in
        /// the order the context yields them. A Mandatory rule wins at once. Otherwise the first
        /// match is kept, but a kept Suggested rule is replaced by a later Recommended one. For
        /// example, Suggested then Recommended gives Recommended, while Recommended then Suggested
        /// keeps Recommended.
        /// </summary>
        private _xxx___xx_xxx__xxxx_._xx_xx____x_xx__x__x_x_ ___x_x___x_xx______x_xx_(Guid brainId, Guid thoughtId, List<Guid> parentIds)
        {
            __xxxxx___xx___xx_xxx___._x_x____x_xxxx__xxxx_x__ selected = null;
            using (var context = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx())
            {
                foreach (__xxxxx___xx___xx_xxx___._x_x____x_xxxx__xxxx_x__ rule in context._x__x_x_____x___xx___x(brainId))
                {
                    if (rule._x_x__xxxx__x____xx_xx_ == thoughtId || parentIds.Contains(rule._x_x__xxxx__x____xx_xx_))
                    {
                        if (rule.____x___x__xxxxxx___xxx_ == _xxx___xx_xxx__xxxx_.____xxxx_x__xx__x__x___.Mandatory)
                        {
                            selected = rule;
                            break;
                        }

                        if (selected == null)
                        {
                            selected = rule;
                        }
                        else if ((selected.____x___x__xxxxxx___xxx_ == _xxx___xx_xxx__xxxx_.____xxxx_x__xx__x__x___.Suggested) &&
                                (rule.____x___x__xxxxxx___xxx_ == _xxx___xx_xxx__xxxx_.____xxxx_x__xx__x__x___.Recommended))
                        {
                            selected = rule;
                        }
                    }
                }
            }

            // The cast converts the rule type to the return type; when nothing matched, null is
            // returned.
            return (_xxx___xx_xxx__xxxx_._xx_xx____x_xx__x__x_x_)selected;
        }

        /// <summary>
        /// Resolves the entry by id, then its owner by the owner field. Either Single call throws
        /// on zero or several matches.
        /// </summary>
        public __xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__ _x__x___x___x___x_xxx__(Guid brainId)
        {
            var brain = _xxx_xx_xx__xxxxxx__x.Single(item =>
                item._x_x__xxxxx_x__x__x___xx == brainId);

            return _x_xxx____x___x_x__xxx_x().Single(item =>
                item.____xx_xx__xxx__xxx___x_ == brain._xx_xxx___xx_x__xxxx___x);
        }

        /// <summary>
        /// True when at least one entry has this owner's id; Count scans the whole collection even
        /// after the first match.
        /// </summary>
        public bool ______x_xx_____xxx___
                (__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__ owner) =>
                    _xxx_xx_xx__xxxxxx__x.Count(brain =>
                                brain._xx_xxx___xx_x__xxxx___x == owner.____xx_xx__xxx__xxx___x_) > 0;

        #region Query
        /// <summary>
        /// Both overloads share one core method and differ only in the leading flag. This one
        /// passes false and discards the entry point through out _.
        /// </summary>
        public bool __x_xxxx___xx____xxxx(string query, out string brainName, out string thoughtName,
                        out Guid brainId, out string remainder)
        {
            return __x_xxxx___xx____xxxx(false, query, out brainName,
                                    out thoughtName, out brainId, out remainder, out _);
        }

        public bool __x_xxxx___xx____xxxx(string query, out string brainName, out string thoughtName,
                        out Guid brainId, out string remainder, out _x___x__xxxx___xx__x___x entryPoint)
        {
            // Passes true and returns the entry point to the caller.
            return __x_xxxx___xx____xxxx(true, query, out brainName,
                                        out thoughtName, out brainId, out remainder, out entryPoint);
        }
        #endregion
    }
}
