/*
 * Searches for thought entries and joins each search hit with its loaded entity, dropping hits
 * whose entity is forgotten or of the file-or-folder type when class flags say so. The query
 * method optionally normalizes the text, runs a suggest search, keeps only thought-type hits and
 * hands them to the join, which bulk-loads thoughts by id and looks up links for ids with no
 * thought. Other members read, write or remove attachments at two fixed locations. A write either
 * queues a copy operation when no file exists yet, or streams the file over the existing one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio._x____xx_x__x_____x__._xxxx_________x_x__x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;

namespace WelreLio._x____xx_x__x_____x__
{
    public abstract partial class __xx__x__xx____x__xx_x
    {
        /// <summary>
        /// Blocks on the search task's Result, so the call is synchronous even though the search
        /// itself is asynchronous.
        /// </summary>
        public List<_xxxx___x__x_xx_x_xxx_x> ___x____x___xxxxx__xx(string query, bool normalizeQuery, bool keepMissing, int maxResults = 100)
        {
            var stopwatch = Stopwatch.StartNew();
            var searchText = normalizeQuery ? _x_xxxxxxxx___x__xxx__.___xxx___xx_x__xx_xx_xx(query) : query;
            var results = _x_xxxxxxxx___x__xxx__._x_x_x__xxxxx___x_xx____(searchText, 100, this, null, null, ___x_xx_xx_xxxx_x_xx__xx.Suggest).Result._xx_x_xxxxxxx_x_xx___xx;
            // Only entries typed THOUGHT pass this filter, so relation entries never reach the
            // join from this method.
            results = results.Where(result => result.__x__xxx_x_x_xx_xx__x_xx == _x__x_____x_x_xx___xxx_x.THOUGHT).ToList();
            ___xx_xxxxx_x____xx___xx._x____xxx__xxxxxxxx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("", "Fg¡õ\t\"") + stopwatch.ElapsedMilliseconds.ToString()));
            var joinedResults = _xx___xxxxx_xx__x___x_(results, keepMissing);
            // The stopwatch is not restarted, so this logged value is the total of search plus
            // join, not the join time alone.
            ___xx_xxxxx_x____xx___xx._x____xxx__xxxxxxxx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("ÓíÔÆÍÝÑ¦¤¥\u008Bº\u0087\u009F\u0097\u0093#iy}|M][R,=pd~%L", "»ÚØ#ÕE\u008E×&ê\u0018u") + stopwatch.ElapsedMilliseconds.ToString()));
            return joinedResults;
        }

        /// <summary>
        /// Counts autocomplete hits whose entity is a thought with the same name, compared
        /// case-insensitively through ToLower. For example, for "Alpha", a thought named "alpha"
        /// counts but "Alpha 2" does not.
        /// </summary>
        public int _xx__xx_xxx____x__xxx___(string name, int maxResults = 100)
        {
            var count = 0;
            var results = _x_xxxxxxxx___x__xxx__._x_x_x__xxxxx___x_xx____(_x_xxxxxxxx___x__xxx__.___xxx___xx_x__xx_xx_xx(name), 100, this, null, null, ___x_xx_xx_xxxx_x_xx__xx.Autocomplete).Result._xx_x_xxxxxxx_x_xx___xx;
            foreach (var result in results)
            {
                // Hits are checked against a different type field and enum than the one used in
                // the query method.
                if (result._xxx_x_xx__xx__xx___x_xx == _x_xx_x_xxxx_xxxxx__.THOUGHT)
                {
                    if (result._x__xxxxxx___x___xxxx_ != null && result._x__xxxxxx___x___xxxx_ is ______x_x_x_xxxxx_x__x_x)
                    {
                        var thought = result._x__xxxxxx___x___xxxx_ as ______x_x_x_xxxxx_x__x_x;
                        if (thought._xxxxxxxx___x__x__xx___.ToLower() == name.ToLower())
                            count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Fills in each hit's entity and filters the hits. The result keeps the input order, minus
        /// every hit that is dropped.
        /// </summary>
        public List<_xxxx___x__x_xx_x_xxx_x> _xx___xxxxx_xx__x___x_(
            List<_xxxx___x__x_xx_x_xxx_x> results,
            bool keepMissing)
        {
            var entitiesById = new Dictionary<Guid, ISearchableEntity>();
            // Only THOUGHT hits without the flag are fetched. Distinct makes each id load once
            // even when several hits share it.
            var thoughtIds = results
                .Where(result => result.__x__xxx_x_x_xx_xx__x_xx == _x__x_____x_x_xx___xxx_x.THOUGHT && !result._xx_x_x____xx_xxxxxx_xxx)
                .Select(result => result.____x_xxxxx_xx___xx_xxxx)
                .Distinct()
                .ToList();

            // If the bulk load fails, the whole join returns an empty list, including hits that
            // already carried an entity.
            var thoughtsResponse = __xxx_xxxx__x_x_x__x__xx(thoughtIds, true);
            if (!thoughtsResponse.___x__x____x__x_xxx_x___())
                return new List<_xxxx___x__x_xx_x_xxx_x>();

            // Thought ids returned by the bulk load are indexed first, so the link lookup below
            // only runs for ids it did not resolve.
            foreach (var thought in thoughtsResponse.Thoughts)
            {
                entitiesById[thought.Id] = thought;
            }

            foreach (var id in thoughtIds)
            {
                if (!entitiesById.ContainsKey(id))
                {
                    // Whatever Link holds is stored for the id. If it is null, hits with that id
                    // later fall into the missing branch.
                    var link = _xx_x_xxxxx_xxx_xxxxxxx(id, true).Link;
                    entitiesById[id] = link;
                }
            }

            var joined = new List<_xxxx___x__x_xx_x_xxx_x>();

            foreach (var result in results)
            {
                // An entity already set on a hit is kept. Only empty hits take the looked-up
                // value, or null when the id is not in the dictionary.
                if (result._x__xxxxxx___x___xxxx_ == null)
                {
                    result._x__xxxxxx___x___xxxx_ = entitiesById.TryGetValue(result.____x_xxxxx_xx___xx_xxxx, out ISearchableEntity found) ? found : null;
                }
                if (result._x__xxxxxx___x___xxxx_ != null)
                {
                    var entity = result._x__xxxxxx___x___xxxx_;
                    if (entity is ______x_x_x_xxxxx_x__x_x thought)
                    {
                        // Unless this flag is set, thoughts with a forgotten timestamp are skipped
                        // and never added to the result.
                        if (!______x__xx__xx___xx__x_)
                        {
                            if (thought.ForgottenDateTime.HasValue)
                            {
                                continue;
                            }
                        }
                        // When this flag is set, thoughts whose type equals the converted
                        // FILE_OR_FOLDER value are skipped.
                        if (_xx__x_x_xx__x____xx_x_x && thought.ACType == _xxxxxxxx__x_xxxx_x__xx_.__x_xxx__x___x__x____xxx(_x__x_xxx_x__xxx____x__x.FILE_OR_FOLDER))
                        {
                            continue;
                        }
                    }

                    // Both endpoint thoughts are loaded one at a time for every relation hit. A
                    // relation is dropped if either end is forgotten, or is file-or-folder under
                    // the flag.
                    if (entity is ___xxxxxxx__x__xxxxxxx_x relation)
                    {
                        var thoughtA = __x_xxx_x_xxx___x_x_xx_(relation.ThoughtIdA).Thought;
                        var thoughtB = __x_xxx_x_xxx___x_x_xx_(relation.ThoughtIdB).Thought;
                        if (!______x__xx__xx___xx__x_)
                        {
                            if (thoughtA.ForgottenDateTime.HasValue || thoughtB.ForgottenDateTime.HasValue)
                            {
                                continue;
                            }
                        }
                        if (_xx__x_x_xx__x____xx_x_x && (thoughtA.ACType == _xxxxxxxx__x_xxxx_x__xx_.__x_xxx__x___x__x____xxx(_x__x_xxx_x__xxx____x__x.FILE_OR_FOLDER)
                            || thoughtB.ACType == _xxxxxxxx__x_xxxx_x__xx_.__x_xxx__x___x__x____xxx(_x__x_xxx_x__xxx____x__x.FILE_OR_FOLDER)))
                        {
                            continue;
                        }
                        // A relation with an empty name gets display text built from both endpoint
                        // names around a fixed separator. Otherwise the relation's own name is
                        // used.
                        if (string.IsNullOrEmpty(relation._xxxxxxxx___x__x__xx___))
                        {
                            result._xx__xxxxx_xxx_xx__x_xxx = thoughtA._xxxxxxxx___x__x__xx___ + __x_xxxx____xxxxxx____x_("gpu", "ÕØ\u008D\u000BÒý\u00134") + thoughtB._xxxxxxxx___x__x__xx___;
                        }
                        else
                        {
                            result._xx__xxxxx_xxx_xx__x_xxx = relation._xxxxxxxx___x__x__xx___;
                        }
                    }
                    joined.Add(result);
                }
                else
                {
                    // A hit with no entity is kept if its flag is set or keepMissing is true.
                    // Otherwise its id is logged and the hit is dropped.
                    if (result._xx_x_x____xx_xxxxxx_xxx || keepMissing)
                    {
                        joined.Add(result);
                    }
                    else
                    {
                        ___xx_xxxxx_x____xx___xx._x_x__xxx_x_xxx_____xxxx(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("ê«®¾¥µ\u008D\u008DÑ\u008Bef|vt\u0003XTKJ*9t", "") + $"{result.____x_xxxxx_xx___xx_xxxx}" + __x_xxxx____xxxxxx____x_("×\u009CcnunQL\u0010YQe- )\u000E\u000B\u0006\u0017\táï²íÈÈÛÒÔ·ê¾ªÿ\u008A\u0084\u009A\u0090#oiqlR^\u001A", "'h|ë\u008C\u00A0")));
                    }
                }
            }
            return joined;
        }

        /// <summary>
        /// Returns the cached attachment when useCached is true and the cache is non-null, and sets
        /// fromCache. Otherwise it looks up the first location, and this method does not store that
        /// result in the cache.
        /// </summary>
        public __x__xx___xx_xx_x_x_____ ____x_xxx_x___x__x_x_(bool useCached, out bool fromCache)
        {
            fromCache = false;
            if (useCached && _x__x_xx_x_xxx__xx__x__ != null)
            {
                fromCache = true;
                return _x__x_xx_x_xxx__xx__x__;
            }
            return _xx__x__x_x_x_x__xx__xx_(__x__xx___xx_xx_x_x_____._____xx__x__xxxx_x___x);
        }

        public void ___x_____x_x_xxxxxxx____()
        {
            _x____xx_x_xxxxx___xxxx(__x__xx___xx_xx_x_x_____._____xx__x__xxxx_x___x);
        }

        public void _x_xx_x_xx_x__x_x_x_x_xx(string filePath)
        {
            _xx_________x_____x___xx(filePath, __x__xx___xx_xx_x_x_____._____xx__x__xxxx_x___x);
        }

        /// <summary>
        /// Only a successful response has further effect: a non-empty returned string is passed to
        /// the handler, and then the call with true follows. A failed response is ignored.
        /// </summary>
        public void _x___xx___xxx_xx_x_x_x(Guid id, string text)
        {
            var response = __x__x_x____x__x__x_xx_x.___x_x____xx___x__xxxxx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, id, text);
            if (response.___x__x____x__x_xxx_x___())
            {
                if (!string.IsNullOrEmpty(response.String))
                {
                    __x_xxx_x__x_x__x_x_.____xxxx_x_x__xx__._x_x_xx_xx_x____x___x(response.String);
                }
                ___xxxx_x_x___xxxx_x___(true);
            }
        }

        /// <summary>
        /// After handling the second location, it posts a new message object built with the class
        /// field and false.
        /// </summary>
        public void ___x__xx_xx__xxx______xx()
        {
            _x____xx_x_xxxxx___xxxx(__x__xx___xx_xx_x_x_____.__xxx__x_xx_x_x_xxxx_x_x);
            _xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new ___xx_xx___xx_xxxxx_xx_x(__x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x._x__xx_xxxx__x_xx__x___, _x_x_xxxxx_xx___x_x_____, false));
        }

        public void _x_xx_x__xxx___xx___(string filePath)
        {
            _xx_________x_____x___xx(filePath, __x__xx___xx_xx_x_x_____.__xxx__x_xx_x_x_xxxx_x_x);
            _xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new ___xx_xx___xx_xxxxx_xx_x(__x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x._x__xx_xxxx__x_xx__x___, _x_x_xxxxx_xx___x_x_____, false));
        }

        /// <summary>
        /// Returns null when the static flag is set or the request fails. Otherwise it returns the
        /// first attachment whose Location equals the argument by ordinal string equality, or null
        /// if none matches.
        /// </summary>
        protected __x__xx___xx_xx_x_x_____ _xx__x__x_x_x_x__xx__xx_(string location)
        {
            if (!__x_x_x_x_x_x___x_xx.__x_xxxx__x__xxx_____)
            {
                var response = __x__x_x____x__x__x_xx_x.____x_xx__x_x_x__xxx___(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, __x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.BRAIN);
                if (response.___x__x____x__x_xxx_x___())
                {
                    return response.Data.Attachments.FirstOrDefault(attachment => attachment.Location == location);
                }
            }
            return null;
        }

        public string _xxxxx_xx__x__x_xx__x_xx() => ____x_x_x_xx_xx_____x__(__x__xx___xx_xx_x_x_____.__xxx__x_xx_x_x_xxxx_x_x);

        /// <summary>
        /// Dispatches on whether a path already exists for the location. Only the two fixed
        /// locations are supported for overwriting, and any other value with an existing path
        /// throws.
        /// </summary>
        private void _xx_________x_____x___xx(string filePath, string location)
        {
            var existingPath = ____x_x_x_xx_xx_____x__(location);
            if (string.IsNullOrEmpty(existingPath))
            {
                // The copy operation is built for the single file. Single() throws unless the
                // operation holds exactly one item, and both target fields on that item are set to
                // the location.
                var operation = new __x__x__x____x____x__x_(
                    new[] { filePath },
                    ____xxxxxxxxxxxx_x_x_xx(_xxxxxxxx___xxxxx_xx_x_.FILE, new[] { filePath }),
                    _x__x___xx_x_xxxxxx__xx._______xx_xxxxx_xxx_____,
                    ____x__x_x___x_xx_xxx_xx,
                    __xx___xxxx_x__x___xxx,
                    () => new _xx_xxxxx_xxx___xxx(_x_x_xxxxx_xx___x_x_____, __x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.BRAIN),
                    _xxx_xxxxx__xxx__xxxx___.__x_x_xx_x__x___xx__xx.COPY,
                    null,
                    false);
                operation.__xx_x_x__xxx_xx_x_x_xx.Single().__x__xx__x__xx_______x_x = location;
                operation.__xx_x_x__xxx_xx_x_x_xx.Single()._xxxx__x____xx_xx___xx__ = location;
                _x__xxx_____x_xx__xxxx(operation);
                return;
            }
            // The read stream stays open while the overwrite call consumes it, and the using block
            // disposes it on return or on throw.
            using (var stream = File.OpenRead(filePath))
            {
                if (location == __x__xx___xx_xx_x_x_____._____xx__x__xxxx_x___x)
                {
                    __x__x_x____x__x__x_xx_x._____xxx_____x_xxx_xx__x(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, stream);
                    // For the first location only, the existing path is also passed on after the
                    // stream is written. The second location skips this step.
                    ___x_xx_x_x__x______x___(existingPath);
                    return;
                }
                if (location == __x__xx___xx_xx_x_x_____.__xxx__x_xx_x_x_xxxx_x_x)
                {
                    __x__x_x____x__x__x_xx_x.___xx_x____xx__x_x____x_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, stream);
                    return;
                }
                throw new Exception(__x_xxxx____xxxxxx____x_("", "9´1¹óOÈo©\u009E\u0085ñL^"));
            }
        }

        /// <summary>
        /// A null path returns at once. Otherwise the same path goes to both handlers in this
        /// order.
        /// </summary>
        protected void ___x_xx_x_x__x______x___(string path)
        {
            if (path == null)
            {
                return;
            }
            __x_xxx_x__x_x__x_x_.____xxxx_x_x__xx__._x_x_xx_xx_x____x___x(path);
            Ixlerio._x__xxxxxx__x__x_xxxx__._xx_x_x_xx___x__xx_x_x_._xx_____xxx____xx_xxx_xx._xxx_xx_xxx_x__xxxx_x__x(path, (string)null);
        }

        /// <summary>
        /// On failure it returns a response wrapping an empty list instead of the failed response,
        /// so callers can iterate without checking for success.
        /// </summary>
        protected _xx_xx__xx_xx__xx_x__x_ ______xxx_x_x_x__xx__x_()
        {
            var response = __x__x_x____x__x__x_xx_x._xxx___x_xx____xx___xx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_);
            if (!response.___x__x____x__x_xxx_x___())
            {
                return _xx_xx__xx_xx__xx_x__x_.____xx_x__x_xxx_xx_x_(new List<__________x____xx___x___>());
            }
            return response;
        }

        /// <summary>
        /// The scope created with null is disposed only after the fetch returns, so the fetch runs
        /// entirely inside it.
        /// </summary>
        public __xx____xx__xxxxx_x___xx __x__x__xx_xxx_x_xxxxx_x(Guid id, bool includeChildren)
        {
            using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
            {
                return __x__x_x____x__x__x_xx_x._xx___x_xxxxx__x_x_x(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, id, includeChildren);
            }
        }

        /// <summary>
        /// Same as the single-id fetch, for a list of ids. The progress callback is passed straight
        /// to the fetch, which decides when to call it.
        /// </summary>
        public __xx____xx__xxxxx_x___xx ____xxxxx_x__x_x_xx_x__x(List<Guid> ids, bool includeChildren, Action<int> progress)
        {
            using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
            {
                return __x__x_x____x__x__x_xx_x._xxxx___xx_xx__xx_xxxxx_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, ids, includeChildren, progress);
            }
        }
    }
}
