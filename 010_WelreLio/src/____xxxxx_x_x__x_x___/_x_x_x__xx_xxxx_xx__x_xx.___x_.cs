/*
 * Runs searches, keeps only thought-reference results, and passes them to a shared filter that
 * resolves each result's entity, drops forgotten or excluded ones and builds display names for
 * links from their endpoints. The attachment methods route a file by location. When no existing
 * path is known for that location, they build and submit a new attachment request. Otherwise they
 * stream the file to the server under one of two known locations. Attachment lookups can return a
 * cached value or query the server for the first attachment whose location matches, and the client
 * calls wrap server requests in a disposable scope.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Attachments = WelreLio.____xxxxx_x_x__x_x___._xxxx_xx_xxx__xxx_______;
using Entities = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using Logging = WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using Models = WelreLio._x__xx_xxx___x_xxxxx__xx;
using Responses = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;

namespace WelreLio.____xxxxx_x_x__x_x___
{
    public abstract partial class _x_x_x__xx_xxxx_xx__x_xx
    {
        #region Search

        /// <summary>
        /// Gets its result in three steps: it searches for the query, keeps results of the
        /// thought-reference kind, then hands them to the shared filter. It logs the elapsed time
        /// after the search and again after the filter.
        /// </summary>
        public List<Models.__xx__x_xxx_xx_xxx_xxxx> _x___x__xx_x_xxxxx_xx___(string query,
            bool normalizeQuery,
            bool includeUnresolved,
            int maxResults = 100)
        {
            var stopwatch = Stopwatch.StartNew();
            // Normalization applies only when requested; otherwise the query text is searched
            // exactly as given.
            var searchText = normalizeQuery ? _x_______xx_x_x_xx__x___._x___x_x__x__x_xxxxxx__(query) : query;

            // The result count passed to the search is the literal 100, not maxResults, so callers
            // get at most what this call returns regardless of the argument.
            var results = _x_______xx_x_x_xx__x___.____xx__xxxx_______x____(searchText, 100, this, null, null,
                Entities.__x_____xxx_xxxxxx__x.Default, null).Result._x__x__x_x__xxxx__x__xx_;
            // Narrowing happens before filtering, so the filter's batch load only ever sees
            // thought-reference results from this path.
            results = results
                .Where(result => result.__xxxxx__xx_xxxxxx______ == Entities.__x_x____x_xxxx__xx___x_.ThoughtReference)
                .ToList();
            _xxx___x_xxx_x__x_x_x_._x__x_xx_x_xxx__x_xx_xxx(Logging.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                _x_x_xxxxxx_xxxxxx__xxx_("ÓíÔÆÍÝÑ¦¤¥\u008Bº\u0087\u009F\u0097\u0093#iy}|M][R,=pf~%L", "") + stopwatch.ElapsedMilliseconds.ToString()));

            var filteredResults = __xxx_x__xxx_x_xx_x_x_x_(results, includeUnresolved);
            // The stopwatch is not restarted, so this second timing is cumulative. For example, 40
            // ms of search plus 15 ms of filtering logs 55 here.
            _xxx___x_xxx_x__x_x_x_._x__x_xx_x_xxx__x_xx_xxx(Logging.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                _x_x_xxxxxx_xxxxxx__xxx_("¶\u008ArlwsOL^Cm -!9\tH\u000C\u001E\u0018çàâöÉÉÚ\u0095\u008Fã\u008Añ", "") + stopwatch.ElapsedMilliseconds.ToString()));

            return filteredResults;
        }

        /// <summary>
        /// Counts exact-match search results whose entity is a thought whose name equals the term,
        /// ignoring case; maxResults is not used.
        /// </summary>
        public int _xxxx_xxx___x_x__xx_xxxx(string term, int maxResults = 100)
        {
            var cnt = 0;

            // Exhaust all results on the matched term
            var results = _x_______xx_x_x_xx__x___.____xx__xxxx_______x____(_x_______xx_x_x_xx__x___._x___x_x__x__x_xxxxxx__(term), 100, this, null, null,
                Entities.__x_____xxx_xxxxxx__x.ExactMatch, null).Result._x__x__x_x__xxxx__x__xx_;
            foreach (var result in results)
            {
                // A result counts only if all of these hold: it has the thought-reference type, it
                // has an entity, that entity is a thought, and the names match. A result that
                // fails any check is skipped silently.
                if (result._x_x_x_xxxx_____xxxxx_xx == Entities._xxxx_x___xxx_x__x_xx__.ThoughtReference)
                {
                    if (result.__xx_xx_x_xxx__x_x_xxx_x != null)
                    {
                        if (result.__xx_xx_x_xxx__x_x_xxx_x is Entities._xx_xxx_x_xxxxxxx__x_x_ thoughtInfo)
                        {
                            if (thoughtInfo._x__xx_xxxxxx____xxxxx_x.ToLower() == term.ToLower())
                            {
                                cnt++;
                            }
                        }
                    }
                }
            }

            return cnt;
        }

        /// <summary>
        /// Mutates the passed result objects by filling in missing entities and link names, and
        /// returns a new list holding the survivors. Results arrive in their original order.
        /// </summary>
        public List<Models.__xx__x_xxx_xx_xxx_xxxx> __xxx_x__xxx_x_xx_x_x_x_(List<Models.__xx__x_xxx_xx_xxx_xxxx> results, bool includeUnresolved)
        {
            var entitiesById = new Dictionary<Guid, Entities.ISearchableEntity>();

            // Get the thoughts that we need (avoid checking items that have been discovered)
            var thoughtIds = results
                .Where(result => result.__xxxxx__xx_xxxxxx______ == Entities.__x_x____x_xxxx__xx___x_.ThoughtReference && !result._x_xxxxxxxx_____x_xx_xx)
                .Select(result => result._xxx__xx___xxxx__x_x____)
                .Distinct()
                .ToList();

            // Take advantage of that small query and fully load the specified thoughts so that we can use that data
            var testThing = __xx_x_xx__xx_____xx(thoughtIds, true);
            if (!testThing.___xxx___xxx__xx______x())
            {
                return new();
            }
            var thoughtInfos = testThing.Thoughts;
            foreach (var thoughtInfo in thoughtInfos)
            {
                // Keying by Id means a thought returned twice by the batch simply overwrites
                // itself.
                entitiesById[((Entities.___x___xxx__xx___x__xx_)thoughtInfo).Id] = thoughtInfo;
            }

            // Get rest of the stuff that we need right now (if any)
            foreach (var thoughtId in thoughtIds)
            {
                if (!entitiesById.ContainsKey(thoughtId))
                {
                    // Any id the batch did not return is fetched one at a time, and the Link
                    // property of that response is stored. It may be null, which leaves the result
                    // unresolved below.
                    entitiesById[thoughtId] = _x_x_x__xx__xx___xxx__x_(thoughtId, true).Link;
                }
            }

            List<Models.__xx__x_xxx_xx_xxx_xxxx> filteredResults = new();
            // Update information for search results
            foreach (var result in results)
            {
                if (result.__xx_xx_x_xxx__x_x_xxx_x == null)
                {
                    // Only results without an entity are filled in. A result that already has one
                    // keeps it, even if the dictionary holds a different entry.
                    result.__xx_xx_x_xxx__x_x_xxx_x = entitiesById.TryGetValue(result._xxx__xx___xxxx__x_x____,
                        out var foundEntity) ? foundEntity : null;
                }

                if (result.__xx_xx_x_xxx__x_x_xxx_x != null)
                {
                    var entity = result.__xx_xx_x_xxx__x_x_xxx_x;
                    if (entity is Entities._xx_xxx_x_xxxxxxx__x_x_ thought)
                    {
                        // Forgotten thoughts are dropped only while this field is false; when it
                        // is true they pass through.
                        if (!___xx_xxx____xx___xxx_x_)
                        {
                            if (thought.ForgottenDateTime.HasValue)
                            {
                                // Do not send thought if forgotten
                                continue;
                            }
                        }

                        // When this field is set, thoughts whose ACType equals the converted
                        // thought-reference value are excluded.
                        if (_______x____x___xxxxxx_x && thought.ACType == Logging._xx_x_x__x___x_x_xxx__x_._xxxxxxx__xxx_xxxxx____x(Entities._x_x___xx__xxxx_x____.ThoughtReference))
                        {
                            continue;
                        }
                    }
                    else if (entity is Entities._x______x__x_x_xx_x_xxx_ link)
                    {
                        // Both endpoints are fetched for every link result, one request each. The
                        // checks that follow use their forgotten dates and ACType.
                        var thoughtA = __x_x____xxx___xxx_x_xxx(link.ThoughtIdA).Thought;
                        var thoughtB = __x_x____xxx___xxx_x_xxx(link.ThoughtIdB).Thought;
                        if (!___xx_xxx____xx___xxx_x_)
                        {
                            // A link is dropped if either endpoint is forgotten, under the same
                            // field as single thoughts.
                            if (thoughtA.ForgottenDateTime.HasValue)
                            {
                                // Do not send thought if forgotten
                                continue;
                            }

                            if (thoughtB.ForgottenDateTime.HasValue)
                            {
                                // Do not send thought if forgotten
                                continue;
                            }
                        }

                        if (_______x____x___xxxxxx_x)
                        {
                            // A link is excluded when either endpoint has the thought-reference
                            // ACType, mirroring the single-thought rule.
                            if (thoughtA.ACType == Logging._xx_x_x__x___x_x_xxx__x_._xxxxxxx__xxx_xxxxx____x(Entities._x_x___xx__xxxx_x____.ThoughtReference) ||
                                thoughtB.ACType == Logging._xx_x_x__x___x_x_xxx__x_._xxxxxxx__xxx_xxxxx____x(Entities._x_x___xx__xxxx_x____.ThoughtReference))
                            {
                                continue;
                            }
                        }

                        // A link with no name of its own is shown as its two endpoint names joined
                        // by a separator. A named link uses its own name instead.
                        if (string.IsNullOrEmpty(link._x__xx_xxxxxx____xxxxx_x))
                        {
                            // Add possible existing thoughts to the link
                            result._x__x__xxxx_x_x__xxx__xx = thoughtA._x__xx_xxxxxx____xxxxx_x + _x_x_xxxxxx_xxxxxx__xxx_("_¸\u00AD", "»â=£\u001Dñª\u0013") + thoughtB._x__xx_xxxxxx____xxxxx_x;
                        }
                        else
                        {
                            // Add possible defined name over the link
                            result._x__x__xxxx_x_x__xxx__xx = link._x__xx_xxxxxx____xxxxx_x;
                        }
                    }

                    // Send thought anyway
                    filteredResults.Add(result);
                }
                else
                {
                    // An unresolved result is kept only if it carries the flag also used to skip
                    // ids in the batch load, or if the caller asked for unresolved results.
                    // Otherwise it is logged with its id and dropped.
                    if (result._x_xxxxxxxx_____x_xx_xx || includeUnresolved)
                    {
                        filteredResults.Add(result);
                    }
                    else
                    {
                        _xxx___x_xxx_x__x_x_x_._xxxx_x_x__xx_xx_x__x_(Logging.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                            _x_x_xxxxxx_xxxxxx__xxx_("LMDDK+'7w-\0\r\u0001\u0019é¨ýóîÑÇÆ\u0099", "") + $"{result._xxx__xx___xxxx__x_x____}" + _x_x_xxxxxx_xxxxxx__xxx_("", "")));
                    }
                }
            }

            return filteredResults;
        }

        #endregion Search

        #region Things

        /// <summary>
        /// fromCache is always assigned. It is true only when the cache was requested and the field
        /// was non-null; otherwise the value comes from a server lookup, which may return null.
        /// </summary>
        public Entities._x_x__xx____xxxx___x__x ___x__x__xx_x____x_xx__(bool useCached, out bool fromCache)
        {
            fromCache = false;
            if (useCached && _xx_x_x_xx____x______x != null)
            {
                fromCache = true;
                return _xx_x_x_xx____x______x;
            }

            // We need to get stuff now
            return __x_xxxx____xx___x___xx(Entities._x_x__xx____xxxx___x__x.__x_x_x_xx__xxxx__xx_);
        }
        #endregion Things

        #region MainHost
        public void ___x__xxxx_x_xxx_x_x__()
        {
            _x__x___xx_xx_xx__xxx_(Entities._x_x__xx____xxxx___x__x.__x_x_x_xx__xxxx__xx_);
        }

        /// <summary>
        /// Stores the file under the first known location, through the shared create-or-update
        /// routine.
        /// </summary>
        public void __xx_x______x___xx_xxx_(string filePath)
        {
            _xxx__x__x____xx_xxx____(filePath, Entities._x_x__xx____xxxx___x__x.__x_x_x_xx__xxxx__xx_);
        }

        /// <summary>
        /// Sends the id and value to the server. Only on success does it process the returned
        /// string, if it has one, and then call the follow-up method with true. A failed response
        /// does nothing.
        /// </summary>
        public void ___xx____xx_xx____x__x_(Guid id, string value)
        {
            var response = __x____x__xx_xxx__xxxx__._xxx_xx_xxxx__x__xx__x_x(
                __x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, id, value);

            if (response.___xxx___xxx__xx______x())
            {
                if (!string.IsNullOrEmpty(response.String))
                {
                    ___xx_x_xx____xxxx__x__x.__xx___x__xxx__x_xx_x_.____xx_xxxxxxxx___xx__xx(response.String);
                }

                _x__xx_xxx_x__x__x_x_x_x(true);
            }
        }

        public void __xx_x____xxx_x__xx_xxx()
        {
            // Runs the same call as the first location's method, but for the second location, then
            // raises a notification carrying the current value of _xxxx____x__xx____x_x_x and
            // false.
            _x__x___xx_xx_xx__xxx_(Entities._x_x__xx____xxxx___x__x._xx______xx_x__x__xx___x);
            Models._xxxxxx_xx_xxx___x_xx__x.___x_x_xx_x__x_x_xxxx_(new Models.___xx____x_x_xx_(__x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_._x_x___xx__x__________x,
                _xxxx____x__xx____x_x_x,
                false));
        }

        public void _x_xx__xx__xx__x_x___x__(string filePath)
        {
            // Uploads to the second location, then raises the same notification as the method
            // above.
            _xxx__x__x____xx_xxx____(filePath, Entities._x_x__xx____xxxx___x__x._xx______xx_x__x__xx___x);
            Models._xxxxxx_xx_xxx___x_xx__x.___x_x_xx_x__x_x_xxxx_(new Models.___xx____x_x_xx_(__x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_._x_x___xx__x__________x,
                _xxxx____x__xx____x_x_x,
                false));
        }
        #endregion MainHost

        #region Server
        /// <summary>
        /// Returns null in three cases: when the static flag is set, when the request fails, or
        /// when no attachment has a Location equal to the given one. If several match, the first
        /// wins.
        /// </summary>
        protected Entities._x_x__xx____xxxx___x__x __x_xxxx____xx___x___xx(string location)
        {
            if (!__x_x_xx_xxxx_____x_xx__.___xxx__xx__xx_x_x_x)
            {
                var response = __x____x__xx_xxx__xxxx__._x_x____xx__xx_x_xx_xx_x(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___,
                    __x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___,
                    Entities._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.File);

                if (response.___xxx___xxx__xx______x())
                {
                    return response.Data.Attachments.FirstOrDefault(attachment => attachment.Location == location);
                }
            }

            return null;
        }

        public string _x_x_x__x___xx__xx__x()
        {
            return ____x__x_x___x_xx_xx___x(Entities._x_x__xx____xxxx___x__x._xx______xx_x__x__xx___x);
        }

        /// <summary>
        /// Chooses between creating and updating by whether an existing path is found for the
        /// location. Creation ignores which location is used, but updating supports only the two
        /// known locations.
        /// </summary>
        private void _xxx__x__x____xx_xxx____(string filePath, string location)
        {
            var existingPath = ____x__x_x___x_xx_xx___x(location);

            if (string.IsNullOrEmpty(existingPath))
            {
                // We must create new file
                var request = new Attachments._x_x_xx__________x_xx_(
                    new string[] { filePath },
                    _x____x_xxx_x_x___xx__x(Entities._x___x_xx_x___xxxx__x__x.New, new string[] { filePath }),
                    __xxx__x__xx_xxxx___xx_._xx_x___xx_x_x____xx_x_x,
                    ___xx_____x_xx_x_x___,
                    _x_xxx_x_xx___x_x__xxxx,
                    () =>
                    {
                        return new Attachments._xxxx_x_xxxxx____xxx____(
                            _xxxx____x__xx____x_x_x, Entities._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.File);
                    },
                    Entities._x_xx_x_xx___x_xx_x__x_.___x__xx____xx_xxxxxx__.Copy,
                    null, false);

                // Single throws unless the request holds exactly one item. Both of that item's
                // properties are set to the location so that the later lookup by location can find
                // it.
                request.___x_xx__x_x___x_x____x.Single()._____x_xxxxx__xxx___x_ = location;
                request.___x_xx__x_x___x_x____x.Single()._x____xx_x_xx_xxxx_xx__x = location;

                ___x_x__x___xxxx_xx__(request);
                return;
            }


            // We read/write to existing file

            // Prepare source file
            using var sourceStream = System.IO.File.OpenRead(filePath);

            if (location == Entities._x_x__xx____xxxx___x__x.__x_x_x_xx__xxxx__xx_)
            {
                __x____x__xx_xxx__xxxx__._x_xxx_x_x_x_x___xxx__xx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, sourceStream);
                // For the first location, the stream is sent first and the existing path is
                // processed afterward. Reversing this order would act on the path before the new
                // content is stored.
                _x_x_xx_x__x_x_xxx_xxx(existingPath);
                return;
            }

            if (location == Entities._x_x__xx____xxxx___x__x._xx______xx_x__x__xx___x)
            {
                __x____x__xx_xxx__xxxx__._xxx_xx_xxx__x__xxxxx_x_(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, sourceStream);
                return;
            }

            // Unsupported type
            throw new Exception(_x_x_xxxxxx_xxxxxx__xxx_("þÜÜ¸·«¶¨\u0086\u008EÑ\u009Eikk^yZ", ""));
        }

        /// <summary>
        /// A null path is ignored. Any other path, including an empty one, is passed to both calls
        /// in order.
        /// </summary>
        protected void _x_x_xx_x__x_x_xxx_xxx(string filePath)
        {
            if (filePath == null)
            {
                return;
            }
            ___xx_x_xx____xxxx__x__x.__xx___x__xxx__x_xx_x_.____xx_xxxxxxxx___xx__xx(filePath);
            Ixlerio.__x__x_xx__xx___x_x__xx.___x_x_xxx__xx__x__xxxx_._x__xx__xxx_xx_______x__.__x_xxxxxx_x_xxxx_xx__x_(filePath, null);
        }

        /// <summary>
        /// Callers never see a failed answer, because a failure is replaced by a response built
        /// from an empty list.
        /// </summary>
        protected Responses._x___xx_xxx_x_xx_xxxx_x_ __x_xxx__x__xx___x__x_xx()
        {
            var answer = __x____x__xx_xxx__xxxx__.__xxx_x_x_xxx_xx___xx_xx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___);
            if (!answer.___xxx___xxx__xx______x())
            {
                return Responses._x___xx_xxx_x_xx_xxxx_x_.__x_____x___xx_x___xx(new List<Entities.__xx__x_x__x_xxx_x_>());
            }
            return answer;
        }
        #endregion Server


        #region Client

        public Responses._x_xx____xxx__xx_xxxxxx __x___x___xx___xxx_xxxx_(Guid thoughtId, bool flag)
        {
            // The scope is disposed when the call returns or throws, so it covers exactly one
            // server request.
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                return __x____x__xx_xxx__xxxx__._x___x__xx___xxx_xx__x_(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, thoughtId, flag);
            }
        }

        /// <summary>
        /// The progress callback goes straight to the server call, and the thought ids are sent as
        /// given, without removing duplicates.
        /// </summary>
        public Responses._x_xx____xxx__xx_xxxxxx _x__x_x_xx__xx___x_x___(List<Guid> thoughtIds, bool flag, Action<int> progress)
        {
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                return __x____x__xx_xxx__xxxx__._xx_xxxx___x__x_x_x_xx(
                    __x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, thoughtIds, flag, progress);
            }
        }
        #endregion Client
    }
}
