using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.___x___________xx_x_xx;
using WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;
using WelreLio.___x___________xx_x_xx.__x__x_x_x___xxx_xxx__;
namespace WelreLio.___x___________xx_x_xx
{
    public abstract partial class _x____x_xx_____xx_xx_x_
    {
        /// <summary>
        /// Data entities can be activated only when the thought lookup finds a thought whose Kind
        /// is not System. Link entities can be activated only when GetLink, with the cache allowed,
        /// returns a link. Every other entity type gives false.
        /// </summary>
        public bool CanActivate(_x__xxx______xx__x_xxx__ entity)
        {
            if (entity._xxx_x_x______x__x_x___x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Data)
            {
                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thought = ___xx_xxx___xx_______xxx(entity.___xx__xx_xx__xxx_xxx_).Thought;
                return thought != null && thought.Kind != WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.System;
            }
            return entity._xxx_x_x______x__x_x___x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Link && GetLink(entity.___xx__xx_xx__xxx_xxx_, true).Link != null;
        }
        /// <summary>
        /// Wraps the source's Id and type in a new entity and hands it to the general Activate
        /// overload, so both follow the same Data or Link path.
        /// </summary>
        public void Activate(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.IAttachmentSource source)
        {
            Activate(new _x__xxx______xx__x_xxx__(source.Id, source.____x______xxxxxxx_xxx_, _xx_xx___x_xx____x__xx._______xx_xxxx___x_x__x_));
        }
        public void Activate(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.ISearchableEntity searchable)
        {
            // Only Data and Link searchable types are forwarded; any other type is ignored without
            // an error.
            if (searchable.SearchableEntityType == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xxxxx_xxxxxxxxxx__.Data || searchable.SearchableEntityType == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xxxxx_xxxxxxxxxx__.Link)
            {
                Activate(new _x__xxx______xx__x_xxx__(searchable.Id, searchable.SearchableEntityType, _xx_xx___x_xx____x__xx._______xx_xxxx___x_x__x_));
            }
        }
        /// <summary>
        /// Data entities go straight to ActivateThought. Link entities are resolved to the thought
        /// at one end of the link, and that thought is then activated.
        /// </summary>
        public void Activate(_x__xxx______xx__x_xxx__ entity)
        {
            if (entity._xxx_x_x______x__x_x___x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Data)
            {
                ActivateThought(entity.___xx__xx_xx__xxx_xxx_, true);
            }
            else if (entity._xxx_x_x______x__x_x___x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Link)
            {
                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx link = GetLink(entity.___xx__xx_xx__xxx_xxx_, true).Link;
                if (link == null)
                {
                    // Unlike CanActivate, which answers false when the link is missing, this path
                    // throws with the link id, so callers that cannot be sure should check
                    // CanActivate first.
                    throw new _xxx_x__xxx_x__xxxxxx_(entity.___xx__xx_xx__xxx_xxx_);
                }
                // Links of Kind Group end activation here, with no navigation and no entity
                // bookkeeping.
                if (link.Kind == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx_x_xxx__x__xx__x_x.Group)
                {
                    return;
                }
                Guid nextThoughtId;
                // The target thought (ThoughtIdB) is looked up only when at least one of the two
                // flag checks below can use it.
                if (!____xx__xx___x_xx_xxxx || ___xxx_x_x_xxxxxxx_x)
                {
                    WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ targetThought = ___xx_xxx___xx_______xxx(link.ThoughtIdB).Thought;
                    if (!____xx__xx___x_xx_xxxx)
                    {
                        if (targetThought.ForgottenDateTime.HasValue)
                        {
                            ______xxxxxx_x_xx_x_x_x_._xx_xxxxxx__xx_x__x(entity);
                            _x__xx_xxx____x__x_xx_(true);
                        }
                    }
                    if (___xxx_x_x_xxxxxxx_x && targetThought.ACType == 1)
                    {
                        ______xxxxxx_x_xx_x_x_x_._xx_xxxxxx__xx_x__x(entity);
                        _xx__xx__x_xx__x_xxxxx(false);
                    }
                }
                // A link whose Meaning is Group leads to ThoughtIdB and any other link leads to
                // ThoughtIdA. For a link with A = X and B = Y, Group meaning activates Y and every
                // other meaning activates X.
                nextThoughtId = ((link.Meaning == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_.Group) ? link.ThoughtIdB : link.ThoughtIdA);
                // When the next thought is already the current one, the entity gets a different
                // call and ActivateThought is skipped, so the graph is not reloaded.
                if (nextThoughtId == _____x_xx_xxxxx__xx___x_.Id)
                {
                    ______xxxxxx_x_xx_x_x_x_.__xxx_xx_xx_xx_xx__xx___(entity);
                    return;
                }
                // Only non-Group links pass the entity to this method before navigating.
                if (link.Meaning != WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_.Group)
                {
                    ______xxxxxx_x_xx_x_x_x_._xx_xxxxxx__xx_x__x(entity);
                }
                // A null origin makes ActivateThought build its own default Data origin for the
                // thought.
                ActivateThought(nextThoughtId, true, null);
            }
        }
        /// <summary>
        /// Loads the thought's graph and makes it the held graph. It records the origin and the
        /// visit, then runs the follow-up calls at the end. It can stop early in three places: the
        /// first check, an unchanged current thought that the cache confirms, or a failed graph
        /// response.
        /// </summary>
        public void ActivateThought(Guid thoughtId, bool trackVisit = true, _x__xxx______xx__x_xxx__ origin = null)
        {
            if (_xx_x__xx_x_x_xxxxx.__xxx_x__xxx__xx_____x_())
            {
                return;
            }
            // Skips the reload when a graph is already held, the requested id is the current
            // thought, and the cache check returns true for that id.
            if (_xxxxxxx__x_x_x_x____x_x != null && _____x_xx_xxxxx__xx___x_ != null && _____x_xx_xxxxx__xx___x_.Id == thoughtId && __xx_xx_x__xxx_x___x._xxxxxx__x_x__x_x__xx_xx(thoughtId, true))
            {
                return;
            }
            __xxx_xx_xxx__xx_x___x response = GetThoughtGraph(thoughtId, ______xxxxxx_x_xx_x_x_x_._xxx___xx___x__x_x__, false);
            // On a failed response the method returns without updating the held graph or recording
            // anything.
            if (!response._x___x_x__x___xxxxx_x())
            {
                return;
            }
            if (______xxxxxx_x_xx_x_x_x_ != null)
            {
                if (origin == null)
                {
                    // The default origin points at the thought itself as a Data entity. Its third
                    // argument differs from the one the Activate overloads pass.
                    origin = new _x__xxx______xx__x_xxx__(thoughtId, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Data, _xx_xx___x_xx____x__xx.__xx_xx______x_x_x___x);
                }
                ______xxxxxx_x_xx_x_x_x_._x___x_xxxxxx____x__x__x(origin);
                ______xxxxxx_x_xx_x_x_x_._xxxxx__xxx_x_xxx__x__x_(thoughtId);
            }
            // This call runs only when both flags are false.
            if (!_x__x_x__x___x_______x_x._xx____xx___x_xxxxx_____ && !__xxx_xx_______xx_x_x_xx._x_____xx_xx_x__xx_x____)
            {
                ____xx__xxx_____xxx_x__x(thoughtId, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Data);
            }
            // The graph must be stored before the checks below, because they read its root thought
            // through this field.
            _xxxxxxx__x_x_x_x____x_x = response.Data;
            // These two checks repeat the forgotten-date and ACType checks of the link path, this
            // time on the thought that was just loaded.
            if (_xxxxxxx__x_x_x_x____x_x.____x_x__xxx___xx__xx___ != null && _xxxxxxx__x_x_x_x____x_x.____x_x__xxx___xx__xx___.ForgottenDateTime.HasValue && !____xx__xx___x_xx_xxxx)
            {
                _x__xx_xxx____x__x_xx_(true);
            }
            if (_xxxxxxx__x_x_x_x____x_x.____x_x__xxx___xx__xx___ != null && _xxxxxxx__x_x_x_x____x_x.____x_x__xxx___xx__xx___.ACType == 1 && ___xxx_x_x_xxxxxxx_x)
            {
                _xx__xx__x_xx__x_xxxxx(false);
            }
            // The visit is recorded only when trackVisit is true and the graph has a root thought.
            if (_xxxxxxx__x_x_x_x____x_x.____x_x__xxx___xx__xx___ != null && trackVisit)
            {
                _x_xxxx__x____xxx__xxx._xxxx__xxx__x_____xxx_xx(_xxxxxxx__x_x_x_x____x_x.____x_x__xxx___xx__xx___.Id);
            }
            if (______xxxxxx_x_xx_x_x_x_ != null)
            {
                ______xxxxxx_x_xx_x_x_x_._xx_x_xxxx_____x_xxxx___();
                ______xxxxxx_x_xx_x_x_x_._xxxx__xx_x_x_xx_x___x_x(thoughtId);
            }
            ___xxx_xxxxx__x_xx__x__(false);
            // The follow-up object carries the loaded root thought's Id with the Data type.
            _x_x_xx_xx__x_x__xx___xx(new _xxxx_xx___x_x_x_x__xxx_(_xxxxxxx__x_x_x_x____x_x.____x_x__xxx___xx__xx___.Id, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xxxxx_xxxxxxxxxx__.Data));
        }
    }
}
namespace WelreLio.___x___________xx_x_xx
{
    public abstract partial class _x____x_xx_____xx_xx_x_
    {
        /// <summary>
        /// Records a visit only when thoughtId differs from the last one returned by the tracker.
        /// The slow part runs on a background task, while the tracker and cache updates happen at
        /// once on the calling thread. The final call at the end runs in every case.
        /// </summary>
        public void RecordThoughtVisit(Guid thoughtId)
        {
            Guid? lastThoughtId = _x_xxxxxxxx_xxxx_x_x___x._x_xxxxx_xxx___xxx__xxx_();
            Guid visitedThoughtId = thoughtId;
            // Example: if the last id is X, visiting X again skips the block and visiting Y enters
            // it. No last id at all also enters it.
            if (!lastThoughtId.HasValue || lastThoughtId.GetValueOrDefault() != visitedThoughtId)
            {
                // The task is started and not awaited, so this method returns before the delay
                // below ends.
                Task.Run(delegate
                {
                    try
                    {
                        // The root thought is read from the held graph when the task runs. It may
                        // belong to a different thought than thoughtId if the graph changed in the
                        // meantime.
                        WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ currentThought = _xxxxxxx__x_x_x_x____x_x?.____x_x__xxx___xx__xx___;
                        if (currentThought != null)
                        {
                            currentThought.ActivationDateTime = DateTime.UtcNow;
                        }
                        // The 1.5-second sleep makes the timestamp passed next at least 1.5
                        // seconds later than the ActivationDateTime set above.
                        Thread.Sleep(1500);
                        ____x_xx__xx____x(DateTime.UtcNow, thoughtId);
                        if (_x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_.____x_xx___xxx___x_x__xx)
                        {
                            _xxx_xx_x_____x_xx____._x_x____x_x_x_xxxxxxxxxx(__xx_xx_x__xxx_x___x.__xx_xx_x_x__x_x_xxx_x_.__xx_x_xxxx_x_xxx_x_x__x, thoughtId);
                        }
                    }
                    catch (Exception ex)
                    {
                        WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger logger = WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_.__xxxxx_xx_xx_xx__x_xxxx;
                        string message = __xx_x_xxx__x_x__xx__x_("]DÁ aO™Hß", "L\u0088ï\u0081Xzá4Jê") + ex;
                        Exception error = ex;
                        string details = ((error == null) ? null : error.ToString());
                        logger._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(message + details, Array.Empty<object>()), 2626);
                    }
                });
                // The last id is updated right away, before the task finishes, so a quick repeat
                // call for the same thought is filtered out by the check above.
                _x_xxxxxxxx_xxxx_x_x___x.____x__x_x_x__x_xx__x_(thoughtId);
                __xx_xx_x__xxx_x___x._xx_xx_x_x___x_____xx___.____x__x_x_x__x_xx__x_(thoughtId);
                __xx_xx_x__xxx_x___x._x_x_xx_x_x_x_x____xxxx_();
            }
            ___x__x_x_xxx___x_x__xxx();
        }

        /// <summary>
        /// Only results whose item and NameForSearch are both set take part; they are grouped by
        /// lower-cased name, and only groups of two or more are changed. For example, a thought
        /// named "Paris" and another named "paris" both get a disambiguated name, while a lone
        /// "Rome" keeps none. Results in a group whose item is not a thought are left untouched.
        /// </summary>
        public void DisambiguateSearchResults(List<___x__xxx_xx___xx_xx_x> results)
        {
            foreach (var group in results.Where(result => result._______xxx_x__x______x_x != null && result._______xxx_x__x______x_x.NameForSearch != null).GroupBy(result => (result._______xxx_x__x______x_x.NameForSearch == null) ? null : result._______xxx_x__x______x_x.NameForSearch.ToLower()).Where(sameNameGroup => sameNameGroup.Count() > 1))
            {
                foreach (var result in group)
                {
                    if (result._______xxx_x__x______x_x is WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thought)
                    {
                        try
                        {
                            // If this exception type is thrown, it is swallowed and the result
                            // keeps its earlier value.
                            result.__xx____xx_xxxxx___x__x = GetDisambiguatedName(thought);
                        }
                        catch (_xx_xxxxx__x_x__x_xx_x_x)
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds a label from the thought's own name and the names of related thoughts in its
        /// graph. The graph is loaded without becoming current, with filtering left to the flag.
        /// </summary>
        private string GetDisambiguatedName(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thought)
        {
            __xxx_xx_xxx__xx_x___x graph = GetThoughtGraph(thought.Id, false, false);
            List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_> relatives;
            // The first relative list is used when it is not empty. Otherwise the second list is
            // used. When both are empty, the plain name is returned.
            if (graph.Data.__x_x__x__x_xx___xxxx_.Count > 0)
            {
                relatives = graph.Data.__x_x__x__x_xx___xxxx_;
            }
            else
            {
                if (graph.Data._xxxx_xxxxx___xxx__xx.Count <= 0)
                {
                    return thought.__x_xx__x____xx_xxx__x_;
                }
                relatives = graph.Data._xxxx_xxxxx___xxx__xx;
            }
            string relativeNames = string.Join(__xx_x_xxx__x_x__xx__x_("\u0098\u0099æ", "´¼Ñu\u009F·4U\u008C"), relatives.Select((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ relative) => relative.__x_xx__x____xx_xxx__x_));
            return thought.__x_xx__x____xx_xxx__x_ + __xx_x_xxx__x_x__xx__x_("2%\0", "Ô\u0088Ìçn") + relativeNames;
        }
        /// <summary>
        /// The cache is tried first and the remote call is made only on a miss. A failed response
        /// is returned as-is, with no cache write and no change to the held graph.
        /// </summary>
        public __xxx_xx_xxx__xx_x___x GetThoughtGraph(Guid thoughtId, bool setAsCurrent, bool ignoreFilter = false)
        {
            __xxx_xx_xxx__xx_x___x graph = null;
            // Filtering applies only when the flag is on and the caller did not ask to ignore it;
            // for example, a true flag with ignoreFilter true gives no filter.
            bool applyFilter = ___xxx_x_x_xxxxxxx_x && !ignoreFilter;
            ___x_x_x_xx__x__x_xx____();
            __x_____xx_x_x_xx_x_xx_();
            __x_x__xxx_x_____xx_x_ cachedGraph = __xx_xx_x__xxx_x___x.____x_xx_xx_xx_x__xx____(thoughtId, setAsCurrent, ____xx__xx___x_xx_xxxx, false, true, applyFilter);
            if (cachedGraph != null)
            {
                graph = __xxx_xx_xxx__xx_x___x.____xx__x_x_x__xx____xxx(cachedGraph);
            }
            if (graph == null)
            {
                graph = _xxx_xx_x_____x_xx____.__xx_x_xx_xxx_xx_____xx_(__xx_xx_x__xxx_x___x.__xx_xx_x_x__x_x_xxx_x_.__xx_x_xxxx_x_xxx_x_x__x, thoughtId, setAsCurrent, ____xx__xx___x_xx_xxxx, applyFilter, true);
            }
            if (!graph._x___x_x__x___xxxxx_x())
            {
                return graph;
            }
            // Successful data is written back to the cache, whether it came from the cache or from
            // the remote call.
            __xx_xx_x__xxx_x___x.__xx___x_xxx__xxx_xxx__(graph.Data);
            // The held graph is replaced only when setAsCurrent is true and thoughtId is already
            // the current thought's id.
            if (_____x_xx_xxxxx__xx___x_ != null && _____x_xx_xxxxx__xx___x_.Id == thoughtId && setAsCurrent)
            {
                _xxxxxxx__x_x_x_x____x_x = graph.Data;
            }
            return graph;
        }
        /// <summary>
        /// Serves as many links as it can from the cache and requests only the rest. The HashSet
        /// drops duplicate ids, so each id is looked up once.
        /// </summary>
        public _xx____x_xx___x_x___xx GetLinks(IEnumerable<Guid> linkIds)
        {
            HashSet<Guid> missingIds = new HashSet<Guid>(linkIds);
            List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx> links = new List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx>();
            links.AddRange(__xx_xx_x__xxx_x___x.__xxx__x___xx_x_xxx__xxx(missingIds));
            foreach (WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx cachedLink in links)
            {
                // Example: for ids {a, b, c} with a and c in the cache, only {b} is left to
                // request.
                missingIds.Remove(cachedLink.Id);
            }
            if (missingIds.Count == 0)
            {
                return _xx____x_xx___x_x___xx.___xxx_x__xx___xx_xx_x_(links);
            }
            _xx____x_xx___x_x___xx response = _xxx_xx_x_____x_xx____.____xx___x____xxxxxxxxx(__x__xxx__xx_x_xx____, missingIds);
            if (response._x___x_x__x___xxxxx_x())
            {
                __xx_xx_x__xxx_x___x.__xx___x_xxx__xxx_xxx__(response.Links);
                links.AddRange(response.Links);
                return _xx____x_xx___x_x___xx.___xxx_x__xx___xx_xx_x_(links);
            }
            // On a failed request, the failure response is returned and the links already found in
            // the cache are dropped.
            return response;
        }
        /// <summary>
        /// When useCache is false, the cache is neither read nor written. When it is true, only a
        /// successful response with a non-null link is cached.
        /// </summary>
        public _x_x___x___x_xxxx___x__ GetLink(Guid linkId, bool useCache = true)
        {
            WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx cachedLink = null;
            if (useCache)
            {
                cachedLink = __xx_xx_x__xxx_x___x.__x____xxxx__xx_xx_x_(linkId);
                if (cachedLink != null)
                {
                    return _x_x___x___x_xxxx___x__.__x____xx_xxx____xxx_xx_(cachedLink);
                }
            }
            _x_x___x___x_xxxx___x__ response = _xxx_xx_x_____x_xx____._xxx_x_x__x_x__x_xx___x_(__x__xxx__xx_x_xx____, linkId);
            if (useCache && response._x___x_x__x___xxxxx_x() && response.Link != null)
            {
                __xx_xx_x__xxx_x___x.__xx___x_xxx__xxx_xxx__(response.Link);
            }
            return response;
        }
        /// <summary>
        /// Returns null when the request fails, and may also return null on success if no link
        /// exists; wasFound is set by the remote call either way.
        /// </summary>
        public WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx FindLinkBetween(Guid thoughtIdA, Guid thoughtIdB, out bool wasFound)
        {
            _x_x___x___x_xxxx___x__ response = _xxx_xx_x_____x_xx____.__x______x_xx_x_x__xxx_(__x__xxx__xx_x_xx____, thoughtIdA, thoughtIdB, out wasFound);
            if (!response._x___x_x__x___xxxxx_x())
            {
                return null;
            }
            return response.Link;
        }
        /// <summary>
        /// The source is the thought for Data entities and the link for Link entities. For any
        /// other type it stays null and is passed on as null.
        /// </summary>
        public _xxxx_xx_x_xxxx_xx_xx<string> GetAttachmentInfo(_x__xxx______xx__x_xxx__ entity)
        {
            IAttachmentSource source = null;
            if (entity._xxx_x_x______x__x_x___x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Data)
            {
                source = ___xx_xxx___xx_______xxx(entity.___xx__xx_xx__xxx_xxx_).Thought;
            }
            else if (entity._xxx_x_x______x__x_x___x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Link)
            {
                source = GetLink(entity.___xx__xx_xx__xxx_xxx_, true).Link;
            }
            return _xxx_xx_x_____x_xx____._xxx_xxx_x_xxxxx_xx___x(__x__xxx__xx_x_xx____, source);
        }
    }
}
