/*
 * Routes navigation requests for thoughts and links into activation of a thought, and fetches
 * graphs, links and attachment text, preferring an in-memory cache over a remote service. Link
 * navigation resolves the link, may record history entries and flip two mode toggles, then
 * activates the thought on the far side of the link. Activation fetches the graph, updates the
 * history object, and stores the result as the current graph, which the graph fetch can also
 * replace. Graph and link fetches write successful remote results back into the cache, so later
 * lookups for the same ids can be served without a remote call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using EntityKind = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__;
using GraphResult = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxxx_x____xxx_xx_x___;
using LinksResult = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx___xxxx_xx_x__xxx;
using LinkResult = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__;
using TextResult = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<string>;
using LogMessage = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__;

namespace WelreLio._x____xx_x__x_____x__;

public abstract partial class __xx__x__xx____x__xx_x
{
    /// <summary>
    /// Decides whether an entry can be navigated to. A thought qualifies only when it resolves and
    /// is not of System kind. A link qualifies when it resolves, from the cache or remotely. Any
    /// other entity kind returns false.
    /// </summary>
    public bool _x_x_x_xx___xxx__x_x_x_x(__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x item)
    {
        if (item.__xx_x_x__________xxx_x == EntityKind.Thought)
        {
            ______x_x_x_xxxxx_x__x_x thought = __x_xxx_x_xxx___x_x_xx_(item.__xx_x_xx__x__x___x___).Thought;
            if (thought != null)
            {
                return thought.Kind != _xx_x__xx__xxxx_x_x__xxx.System;
            }
            return false;
        }
        if (item.__xx_x_x__________xxx_x == EntityKind.Link)
        {
            return _xx_x_xxxxx_xxx_xxxxxxx(item.__xx_x_xx__x__x___x___, useCache: true).Link != null;
        }
        return false;
    }

    /// <summary>
    /// Wraps the source's id and type in a new entry with a fixed third argument and hands it to
    /// the entry overload.
    /// </summary>
    public void __x_x__xx_xxxx_xxxx_x_x(IAttachmentSource source)
    {
        __x_x__xx_xxxx_xxxx_x_x(new __x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(source.Id, source._x_xx_xx_x_xx_x_____xx, __x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.___x_x__xx__x_x__xx_x_x));
    }

    /// <summary>
    /// Entities that are neither links nor thoughts are ignored silently instead of being wrapped.
    /// </summary>
    public void __x_x__xx_xxxx_xxxx_x_x(ISearchableEntity entity)
    {
        if (entity.SearchableEntityType == _x__x_____x_x_xx___xxx_x.Link || entity.SearchableEntityType == _x__x_____x_x_xx___xxx_x.Thought)
        {
            __x_x__xx_xxxx_xxxx_x_x(new __x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(entity.Id, entity.SearchableEntityType, __x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.___x_x__xx__x_x__xx_x_x));
        }
    }

    /// <summary>
    /// Thoughts are activated directly. Links are resolved first and then followed to one of their
    /// endpoints.
    /// </summary>
    public void __x_x__xx_xxxx_xxxx_x_x(__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x item)
    {
        if (item.__xx_x_x__________xxx_x == EntityKind.Thought)
        {
            __xxx__x_______x_x___xx_(item.__xx_x_xx__x__x___x___);
            return;
        }
        if (item.__xx_x_x__________xxx_x == EntityKind.Link)
        {
            ___xxxxxxx__x__xxxxxxx_x link = _xx_x_xxxxx_xxx_xxxxxxx(item.__xx_x_xx__x__x___x___, useCache: true).Link;
            if (link == null)
            {
                // An unresolvable link throws, unlike the query method above, which just returns
                // false.
                throw new _x_xx_xx___xxx___xx_x__x(item.__xx_x_xx__x__x___x___);
            }
            if (link.Kind == _xxx__x_x___xx__x_______.Disconnected)
            {
                return;
            }
            // Thought B is loaded only when one of the two mode checks below can apply, which
            // avoids a lookup in the common case.
            if (!______x__xx__xx___xx__x_ || _xx__x_x_xx__x____xx_x_x)
            {
                ______x_x_x_xxxxx_x__x_x thought = __x_xxx_x_xxx___x_x_xx_(link.ThoughtIdB).Thought;
                // When the first flag is off and thought B is forgotten, the entry is recorded and
                // the toggle is switched on before navigating.
                if (!______x__xx__xx___xx__x_ && thought.ForgottenDateTime.HasValue)
                {
                    __x_xxx_x__x_x__x_x_.___xxx__x_x__xx_xx_____(item);
                    _xx__xx_x___x_x_xx__(true);
                }
                if (_xx__x_x_xx__x____xx_x_x && thought.ACType == 1)
                {
                    __x_xxx_x__x_x__x_x_.___xxx__x_x__xx_xx_____(item);
                    __xxx_____xx_____x_xx__(false);
                }
            }
            // Contains links are followed to B; every other meaning goes to A. For example, a
            // Contains link from X to Y targets Y, while any other meaning on the same link
            // targets X.
            Guid targetId = ((link.Meaning == ___x_xx_xx__xx___x_xxxxx.Contains) ? link.ThoughtIdB : link.ThoughtIdA);
            // If the target is already the current thought, the history object is handed the entry
            // instead of reactivating.
            if (targetId == __x_xx_x________xx__x_x_.Id)
            {
                __x_xxx_x__x_x__x_x_._x_x_xxxxxx_xx___x___xx(item);
                return;
            }
            // Only non-Contains links record the link entry itself, so history shows which link
            // led back to A.
            if (link.Meaning != ___x_xx_xx__xx___x_xxxxx.Contains)
            {
                __x_xxx_x__x_x__x_x_.___xxx__x_x__xx_xx_____(item);
            }
            __xxx__x_______x_x___xx_(targetId);
        }
    }

    /// <summary>
    /// Activation stops early when the first check is true, or when the same thought is already
    /// current with a graph loaded and the cache check passes.
    /// </summary>
    public void __xxx__x_______x_x___xx_(Guid thoughtId, bool remember = true, __x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x historyEntry = null)
    {
        if (_x__xx________x_xx_x__._xx__x_x_x_x_____xx_xx())
        {
            return;
        }
        if (_xxx_x__xx_____xx_x != null && __x_xx_x________xx__x_x_ != null && __x_xx_x________xx__x_x_.Id == thoughtId && __xx_x__xxx_x__xx_xxx_x._x__xxx___xx____xxxxxx__(thoughtId, true))
        {
            return;
        }
        // noAdd is false, so the graph fetch may pass add-if-missing to the cache and service
        // whenever its own flag allows.
        GraphResult result = ______x_x_xxxx___x_x_x__(thoughtId, __x_xxx_x__x_x__x_x_.______xxxx_xxxxxxxx__xx_, noAdd: false);
        if (!result.___x__x____x__x_xxx_x___())
        {
            return;
        }
        if (__x_xxx_x__x_x__x_x_ != null)
        {
            // Callers that pass no entry get a default thought entry built from the id.
            if (historyEntry == null)
            {
                historyEntry = new __x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(thoughtId, EntityKind.Thought, __x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__._x____xxx__xx__x_xxxx___);
            }
            __x_xxx_x__x_x__x_x_.___x___x_xxxx_xxxxxxxxx(historyEntry);
            __x_xxx_x__x_x__x_x_.__x_xx__x_x__x_x__xx(thoughtId);
        }
        if (!__x_x_x_x_x_x___x_xx.__x_xxxx__x__xxx_____ && !_xx_x__xxxx______xx____._x__x__x_xx__x_x___xxx)
        {
            _xxxx___x__xxx__x_x___x_(thoughtId, EntityKind.Thought);
        }
        // The current graph is replaced only after a successful fetch, so a failed fetch leaves
        // the previous graph in place.
        _xxx_x__xx_____xx_x = result.Data;
        // These two checks mirror the ones in the link overload, so direct activation switches the
        // modes the same way.
        if (_xxx_x__xx_____xx_x.__x_xx__x___xxx__xx__xx_ != null && _xxx_x__xx_____xx_x.__x_xx__x___xxx__xx__xx_.ForgottenDateTime.HasValue && !______x__xx__xx___xx__x_)
        {
            _xx__xx_x___x_x_xx__(true);
        }
        if (_xxx_x__xx_____xx_x.__x_xx__x___xxx__xx__xx_ != null && _xxx_x__xx_____xx_x.__x_xx__x___xxx__xx__xx_.ACType == 1 && _xx__x_x_xx__x____xx_x_x)
        {
            __xxx_____xx_____x_xx__(false);
        }
        if (_xxx_x__xx_____xx_x.__x_xx__x___xxx__xx__xx_ != null & remember)
        {
            _xx_xxx__x_xx_x______._x__x__x__xx__xxxxx_x__(_xxx_x__xx_____xx_x.__x_xx__x___xxx__xx__xx_.Id);
        }
        if (__x_xxx_x__x_x__x_x_ != null)
        {
            __x_xxx_x__x_x__x_x_._xx_xx_x__xxx___xxxxx__x();
            __x_xxx_x__x_x__x_x_._xx_x_xxxx_______xx__xx_(thoughtId);
        }
        // Runs last, after history and current graph are updated, then notifies with the active
        // thought's id and the Thought type.
        ___xxxx_x_x___xxxx_x___(false);
        ___x_xxxx_x__xxxx____x(new _x_x_______xx__x__xxx__x(_xxx_x__xx_____xx_x.__x_xx__x___xxx__xx__xx_.Id, _x__x_____x_x_xx___xxx_x.Thought));
    }

    /// <summary>
    /// Any work runs only when the id differs from the last recorded one. The method at the end
    /// runs on every call.
    /// </summary>
    public void __xxx___xx____x_x__x_x_(Guid thoughtId)
    {
        Guid? lastId = ____x__xxxxxxxx__xxxx_xx._x______xxx_x_____x_xx_x();
        if (lastId != thoughtId)
        {
            // The background task stamps the current active thought with the activation time,
            // waits 1.5 s, then calls the next step with a fresh UTC time and, when the setting
            // allows, the remote service. Any exception is logged with code 2617 rather than
            // surfacing.
            Task.Run(delegate
            {
                try
                {
                    ______x_x_x_xxxxx_x__x_x activeThought = _xxx_x__xx_____xx_x?.__x_xx__x___xxx__xx__xx_;
                    if (activeThought != null)
                    {
                        activeThought.ActivationDateTime = DateTime.UtcNow;
                    }
                    Thread.Sleep(1500);
                    _x__xx__xx_xxxx___xxx__(DateTime.UtcNow, thoughtId);
                    if (__x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x.__x_x__xxx_____x___x_xx_)
                    {
                        __x__x_x____x__x__x_xx_x._xxxx__xx__x__xxx_xxx___(__xx_x__xxx_x__xx_xxx_x._xxx__x_x_x___xxx_xx_xxx.__x__xx_____xx_x___x__x_, thoughtId);
                    }
                }
                catch (Exception e)
                {
                    ___xx_xxxxx_x____xx___xx.__x_xxx______x____xxxxx_(LogMessage.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("ëÍß¦º¥±°\u0088Í\u009D\u0095#^ywjAE@}-*%$;\u0001VS", "") + e, Array.Empty<object>()), 2617);
                }
            });
            // These records run synchronously right after the task starts, so they normally finish
            // before the delayed work.
            ____x__xxxxxxxx__xxxx_xx.__x_x____x__x___xx_xxx__(thoughtId);
            __xx_x__xxx_x__xx_xxx_x._x__x_x__xx____x___x___x.__x_x____x__x___xx_xxx__(thoughtId);
            __xx_x__xxx_x__xx_xxx_x.__xx_x_x__xxx_x__x_____();
        }
        __x__xx_xxxxxxx___xxx_xx();
    }

    /// <summary>
    /// Only entries whose names collide case-insensitively get a longer label. For example, "Paris"
    /// and "paris" form a group of two, while a unique name is left alone.
    /// </summary>
    public void _xx_xxx_xx__xx______x_x(List<_xxxx___x__x_xx_x_xxx_x> entries)
    {
        foreach (IGrouping<string, _xxxx___x__x_xx_x_xxx_x> duplicates in from entry in entries
            where entry._x__xxxxxx___x___xxxx_ != null && entry._x__xxxxxx___x___xxxx_.NameForSearch != null
            group entry by entry._x__xxxxxx___x___xxxx_.NameForSearch?.ToLower() into nameGroup
            where nameGroup.Count() > 1
            select nameGroup)
        {
            // Only thought entities get a new label. The caught exception type is swallowed, so
            // that entry keeps its existing value.
            foreach (_xxxx___x__x_xx_x_xxx_x duplicate in duplicates)
            {
                if (duplicate._x__xxxxxx___x___xxxx_ is ______x_x_x_xxxxx_x__x_x thought)
                {
                    try
                    {
                        duplicate._xx__xxxxx_xxx_xx__x_xxx = _xxx___xx_x_x_x______x_x(thought);
                    }
                    catch (_xxxxx___xxxxx____xxxx_)
                    {
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a label from the thought's name, a separator and the names of related thoughts. The
    /// first related list is used if it is non-empty, otherwise the second.
    /// </summary>
    private string _xxx___xx_x_x_x______x_x(______x_x_x_xxxxx_x__x_x thought)
    {
        GraphResult result = ______x_x_xxxx___x_x_x__(thought.Id, includeLinks: false);
        List<______x_x_x_xxxxx_x__x_x> list;
        if (result.Data._xxx_xxxx_xxx__x____x_x_.Count > 0)
        {
            list = result.Data._xxx_xxxx_xxx__x____x_x_;
        }
        else
        {
            if (result.Data.__xxxxx__xxxx_xx__x___x.Count <= 0)
            {
                // With both lists empty, the plain name is returned with no separator.
                return thought._xxxxxxxx___x__x__xx___;
            }
            list = result.Data.__xxxxx__xxxx_xx__x___x;
        }
        string arg = string.Join(__x_xxxx____xxxxxx____x_(";\u0004\t", ""), list.Select((______x_x_x_xxxxx_x__x_x related) => related._xxxxxxxx___x__x__xx___));
        return thought._xxxxxxxx___x__x__xx___ + __x_xxxx____xxxxxx____x_("ÁÔÏ", "") + arg;
    }

    /// <summary>
    /// Looks in the cache first and calls the service only on a miss. Add-if-missing requires the
    /// flag to be on and noAdd to be false.
    /// </summary>
    public GraphResult ______x_x_xxxx___x_x_x__(Guid thoughtId, bool includeLinks, bool noAdd = false)
    {
        GraphResult result = null;
        bool addIfNotAvailable = _xx__x_x_xx__x____xx_x_x && !noAdd;
        // Both preparation calls run before the cache lookup on every fetch.
        _xx____xx_x_x_____x_x___();
        _xxx__xx_x_x_xx_x_x_x_xx();
        var cached = __xx_x__xxx_x__xx_xxx_x.__xx_x___x_xxxxx_x__x__(thoughtId, includeLinks, ______x__xx__xx___xx__x_, false, true, addIfNotAvailable);
        if (cached != null)
        {
            result = GraphResult._x_xxxxxx_xx_x___x_x__x_(cached);
        }
        if (result == null)
        {
            result = __x__x_x____x__x__x_xx_x._xxxxx_xx_x__x_x__x_xxx(__xx_x__xxx_x__xx_xxx_x._xxx__x_x_x___xxx_xx_xxx.__x__xx_____xx_x___x__x_, thoughtId, includeLinks, ______x__xx__xx___xx__x_, addIfNotAvailable, true);
        }
        // Failed results are returned as they are and are not cached.
        if (!result.___x__x____x__x_xxx_x___())
        {
            return result;
        }
        __xx_x__xxx_x__xx_xxx_x.__xx_________x___xxxx_xx(result.Data);
        // A links-inclusive fetch of the current thought also refreshes the current graph, so
        // callers see it without a separate activation.
        if (__x_xx_x________xx__x_x_ != null && __x_xx_x________xx__x_x_.Id == thoughtId & includeLinks)
        {
            _xxx_x__xx_____xx_x = result.Data;
        }
        return result;
    }

    /// <summary>
    /// Duplicate ids collapse in the set. Cached links are removed from it, so only missing ids go
    /// to the service. An empty input returns an empty success.
    /// </summary>
    public LinksResult _xx_xxx__xxxxxx_xxxx(IEnumerable<Guid> linkIds)
    {
        HashSet<Guid> hashSet = new HashSet<Guid>(linkIds);
        List<___xxxxxxx__x__xxxxxxx_x> list = new List<___xxxxxxx__x__xxxxxxx_x>();
        list.AddRange(__xx_x__xxx_x__xx_xxx_x.__xxx__xx__x_x__x_xx___(hashSet));
        foreach (___xxxxxxx__x__xxxxxxx_x item in list)
        {
            hashSet.Remove(item.Id);
        }
        if (hashSet.Count == 0)
        {
            return LinksResult._x__x_xxx___xx_xx_____(list);
        }
        LinksResult result = __x__x_x____x__x__x_xx_x.__x__xx___x___x___xxx__(_x_x_xxxxx_xx___x_x_____, hashSet);
        // On failure the service result is returned, and the links already found in the cache are
        // not included.
        if (!result.___x__x____x__x_xxx_x___())
        {
            return result;
        }
        __xx_x__xxx_x__xx_xxx_x.__xx_________x___xxxx_xx(result.Links);
        list.AddRange(result.Links);
        return LinksResult._x__x_xxx___xx_xx_____(list);
    }

    /// <summary>
    /// With useCache false, the cache is neither read nor written. Only successful non-null results
    /// are stored.
    /// </summary>
    public LinkResult _xx_x_xxxxx_xxx_xxxxxxx(Guid linkId, bool useCache = true)
    {
        if (useCache)
        {
            ___xxxxxxx__x__xxxxxxx_x cached = __xx_x__xxx_x__xx_xxx_x._x__xxx_xxx__xxxx____xx_(linkId);
            if (cached != null)
            {
                return LinkResult._xxxxx___x____xxxx__xxx(cached);
            }
        }
        LinkResult result = __x__x_x____x__x__x_xx_x._______xx_xxx__x_x_x__(_x_x_xxxxx_xx___x_x_____, linkId);
        if (useCache && result.___x__x____x__x_xxx_x___() && result.Link != null)
        {
            __xx_x__xxx_x__xx_xxx_x.__xx_________x___xxxx_xx(result.Link);
        }
        return result;
    }

    /// <summary>
    /// found comes straight from the service call. On failure null is returned no matter what found
    /// holds.
    /// </summary>
    public ___xxxxxxx__x__xxxxxxx_x _____x__xxx__x__x_x_xx_x(Guid thoughtIdA, Guid thoughtIdB, out bool found)
    {
        LinkResult result = __x__x_x____x__x__x_xx_x.__x___x___x__x______x(_x_x_xxxxx_xx___x_x_____, thoughtIdA, thoughtIdB, out found);
        if (!result.___x__x____x__x_xxx_x___())
        {
            return null;
        }
        return result.Link;
    }

    /// <summary>
    /// Entities other than thoughts and links pass a null source to the service call.
    /// </summary>
    public TextResult __xxx___xx_xxxxx_xxxx__x(__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x item)
    {
        IAttachmentSource source = null;
        if (item.__xx_x_x__________xxx_x == EntityKind.Thought)
        {
            source = __x_xxx_x_xxx___x_x_xx_(item.__xx_x_xx__x__x___x___).Thought;
        }
        else if (item.__xx_x_x__________xxx_x == EntityKind.Link)
        {
            source = _xx_x_xxxxx_xxx_xxxxxxx(item.__xx_x_xx__x__x___x___, useCache: true).Link;
        }
        return __x__x_x____x__x__x_xx_x.__xxxxxx_xxxxxx__xx__(_x_x_xxxxx_xx___x_x_____, source);
    }
}
