/*
 * Searches for thoughts and turns raw search hits into usable results, and manages the file
 * attachments stored at the item's primary and secondary locations. SearchThoughts runs the search
 * and keeps thought-category hits, then hands them to ResolveSearchResults. That method
 * bulk-fetches the hit ids as thoughts, looks up any id still missing as a link, and drops
 * forgotten or filtered entries according to two instance flags. SetAttachment either imports a
 * new file or streams over an existing one, depending on whether the location already has a path.
 * FetchItem and FetchItems run their fetch inside a disposable scope.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxx____x__x_x__xxx;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio.____x_xx_xxx_xxxx__xx_;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using Ixlerio;

namespace WelreLio.__xxx_x__xxx_x____x_x___
{
    public abstract partial class _xx_x___xx_xx____xx_xxx_
    {
        /// <summary>
        /// Passes a text and key pair to EncodedStringTable.Decode; every log and exception message
        /// in this class is produced through it.
        /// </summary>
        private static string __x_x_xxxx__x_xx_xxxx_xx(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Result order follows the search output, minus any entries ResolveSearchResults drops.
        /// </summary>
        public List<_x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> SearchThoughts(string query, bool prepareQuery, bool includeUnresolved, int maxResults = 100)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            // With prepareQuery true the query goes through the same preparation helper that
            // CountThoughtsNamed applies to names; otherwise it is searched as given.
            string searchText = prepareQuery ? __x_xxxx__x__x_x_x_x_x_x.__xxxx__xxx__x_x_x_x(query) : query;
            // Reading Result blocks the calling thread until the search task completes; the search
            // uses the Default match mode and a count argument of 100.
            List<_x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> results = __x_xxxx__x__x_x_x_x_x_x._xxx_x__x___x_xxxxxxx_x_(searchText, 100, this, null, null, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x_x__x_xxx__x_______x_.Default, null).Result._xxxxx__xxxxx_xx_x___xx;
            // Only hits whose category equals Thought go on to resolution.
            results = results.Where(result => result.___xxx_xxx____xx_xx__x__ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Thought).ToList();
            // Both timing logs read the same stopwatch, so the second figure (tag 1402) includes
            // the search time logged here (tag 1398) plus resolution.
            _xxxx___x___x___xx_.____xx___x_x__xxxx__xx_x(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_x_xxxx__x_xx_xxxx_xx("è>âþï|", "ë7?úq") + stopwatch.ElapsedMilliseconds.ToString()), 1398);
            List<_x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> resolved = ResolveSearchResults(results, includeUnresolved);
            _xxxx___x___x___xx_.____xx___x_x__xxxx__xx_x(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_x_xxxx__x_xx_xxxx_xx("ÞÇ0\u0005Jz", "·ãàWÜFY\u009A3Ôð") + stopwatch.ElapsedMilliseconds.ToString()), 1402);
            return resolved;
        }
        /// <summary>
        /// Runs an ExactName search on the prepared name and counts matches; with no hits the
        /// result is 0.
        /// </summary>
        public int CountThoughtsNamed(string name, int maxResults = 100)
        {
            int count = 0;
            foreach (_x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_ result in __x_xxxx__x__x_x_x_x_x_x._xxx_x__x___x_xxxxxxx_x_(__x_xxxx__x__x_x_x_x_x_x.__xxxx__xxx__x_x_x_x(name), 100, this, null, null, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x_x__x_xxx__x_______x_.ExactName, null).Result._xxxxx__xxxxx_xx_x___xx)
            {
                // A hit counts only when it already carries a thought entity whose name equals the
                // argument after ToLower on both sides, so "Plan" and "plan" both match; hits
                // without an attached entity are never counted, since nothing here resolves them.
                if (result._x__xx_xx__xx_x__x__xx_x == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.____xxxxxx_____x__xx__x.Thought && result.______xxx___x____xxxxx__ != null && result.______xxx___x____xxxxx__ is _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x && ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x)result.______xxx___x____xxxxx__).__xxxxx_____x_x_x_x__x_.ToLower() == name.ToLower())
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// Fills in each result's entity, then filters. An entry is kept when its entity resolves
        /// and passes the forgotten and type filters, or when it stays unresolved but is flagged or
        /// includeUnresolved is true.
        /// </summary>
        public List<_x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> ResolveSearchResults(List<_x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> results, bool includeUnresolved)
        {
            Dictionary<Guid, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.ISearchableEntity> entities = new Dictionary<Guid, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.ISearchableEntity>();
            // Flagged results are left out of the fetch, and Distinct keeps the bulk request from
            // asking for an id twice.
            List<Guid> entityIds = results.Where(result => result.___xxx_xxx____xx_xx__x__ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Thought && !result._x________xx_xx__x_____x).Select(result => result._x___xx__x_x__xx_xxxxxx_).Distinct().ToList();
            _xxx_x__xxx___x__x_xx._x____xx_xxx_____xxx__x thoughtsResult = _xxx___x_xx_xx____x_xx_x(entityIds, true);
            // A failed bulk fetch discards every result, including ones that already had an entity
            // or were flagged.
            if (!thoughtsResult.___xxx_xxxxx___x_xxx_xxx())
            {
                return new List<_x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_>();
            }
            foreach (_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thought in thoughtsResult.Thoughts)
            {
                // Indexer assignment lets a repeated id overwrite instead of throwing, as Add
                // would.
                entities[thought.Id] = thought;
            }
            // Any id the thought fetch did not return is retried one at a time as a link id; a
            // null Link is stored as null, so that result later counts as unresolved.
            foreach (Guid entityId in entityIds)
            {
                if (!entities.ContainsKey(entityId))
                {
                    _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx link = _x_x__xxx____x_x_xxxx_xx(entityId, true).Link;
                    entities[entityId] = link;
                }
            }
            List<_x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> resolved = new List<_x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_>();
            foreach (_x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_ result in results)
            {
                // An entity already set on a result is kept, and the dictionary is consulted only
                // for empty ones.
                if (result.______xxx___x____xxxxx__ == null)
                {
                    result.______xxx___x____xxxxx__ = entities.TryGetValue(result._x___xx__x_x__xx_xxxxxx_, out var found) ? found : null;
                }
                if (result.______xxx___x____xxxxx__ != null)
                {
                    _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.ISearchableEntity entity = result.______xxx___x____xxxxx__;
                    if (entity is _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thought)
                    {
                        // Unless the instance flag allows them, thoughts with a forgotten
                        // timestamp are skipped without being logged.
                        if (!_x_x___xx__xx_xxx___xxx && thought.ForgottenDateTime.HasValue)
                        {
                            continue;
                        }
                        // When the other instance flag is set, thoughts whose ACType equals the
                        // mapped value for the Thought type are left out.
                        if (_xxxxx__x_____x_ && thought.ACType == _xxxx_xxx___x_x_xx_____x._xx_xx__x____xxxx__x_x_x(_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xx__x________xx_xxxx__.Thought))
                        {
                            continue;
                        }
                    }
                    else if (entity is _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx link)
                    {
                        // Each link result loads both endpoint thoughts individually, so ten link
                        // hits cost twenty lookups.
                        _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thoughtA = __xxx__x____x__xx_xx___x(link.ThoughtIdA).Thought;
                        _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thoughtB = __xxx__x____x__xx_xx___x(link.ThoughtIdB).Thought;
                        // A link is hidden when either endpoint is forgotten, and filtered when
                        // either endpoint has the excluded ACType.
                        if (!_x_x___xx__xx_xxx___xxx && (thoughtA.ForgottenDateTime.HasValue || thoughtB.ForgottenDateTime.HasValue))
                        {
                            continue;
                        }
                        if (_xxxxx__x_____x_ && (thoughtA.ACType == _xxxx_xxx___x_x_xx_____x._xx_xx__x____xxxx__x_x_x(_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xx__x________xx_xxxx__.Thought) || thoughtB.ACType == _xxxx_xxx___x_x_xx_____x._xx_xx__x____xxxx__x_x_x(_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xx__x________xx_xxxx__.Thought)))
                        {
                            continue;
                        }
                        // An unnamed link gets a label made of the first endpoint's name, a
                        // decoded separator and the second endpoint's name; a named link uses its
                        // own name.
                        if (string.IsNullOrEmpty(link.__xxxxx_____x_x_x_x__x_))
                        {
                            result.___x_x__x____x_x___x_xx = thoughtA.__xxxxx_____x_x_x_x__x_ + __x_x_xxxx__x_xx_xxxx_xx("<\u001D\n", "«ÍeJ¢´") + thoughtB.__xxxxx_____x_x_x_x__x_;
                        }
                        else
                        {
                            result.___x_x__x____x_x___x_xx = link.__xxxxx_____x_x_x_x__x_;
                        }
                    }
                    // Resolved entries skip the unresolved handling below.
                    resolved.Add(result);
                    continue;
                }
                // Entries with no entity survive only if their flag is set or the caller asked for
                // unresolved results.
                if (result._x________xx_xx__x_____x || includeUnresolved)
                {
                    resolved.Add(result);
                    continue;
                }
                // Dropped unresolved entries are logged with their id under tag 1484.
                _xxxx___x___x___xx_._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_x_xxxx__x_xx_xxxx_xx("§\u0090jzaqqA\rG^#;3?~\u0017\t\0\u000Fíü¯", "p2$.@\u000CôÎ") + $"{result._x___xx__x_x__xx_xxxxxx_}" + __x_x_xxxx__x_xx_xxxx_xx("<AORYJ5(t5\rI\u0011\u0004\rêïúûÕÍË\u0096É¬¤§¾\u0088\u0093Î\u009A\u008E$g{wK\u0007KMU0>\"v", "3½ÑY\u0098Ê`ÙkÔ9¥N©")), 1484);
            }
            return resolved;
        }
        /// <summary>
        /// A non-null cached attachment is returned only when useCached is true. Otherwise
        /// FindAttachment runs each time and its result is not stored in the cache. fromCache is
        /// assigned first so the out parameter is set on both paths.
        /// </summary>
        public _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_ GetPrimaryAttachment(bool useCached, out bool fromCache)
        {
            fromCache = false;
            if (useCached && _xx__x__xx___x_x_______ != null)
            {
                fromCache = true;
                return _xx__x__xx___x_x_______;
            }
            return FindAttachment(_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_.__xx_xxxxxx__________x_x);
        }
        public void ClearPrimaryAttachment()
        {
            _x__x___x_x__xx__x_xxx__(_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_.__xx_xxxxxx__________x_x);
        }
        public void SetPrimaryAttachment(string filePath)
        {
            SetAttachment(filePath, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_.__xx_xxxxxx__________x_x);
        }
        /// <summary>
        /// Nothing happens when the apply call fails. On success, a non-empty returned string goes
        /// to the same handler RefreshFile uses for paths, and then the follow-up call runs with
        /// true.
        /// </summary>
        public void ApplyItem(Guid itemId, string value)
        {
            _xxx_x__xxx___x__x_xx._x_xx_x_x_xx___xx___x_ applyResult = _x__xx______x____xx__x__._xx_xx__x__x___xx_xx_xx_(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, itemId, value);
            if (applyResult.___xxx_xxxxx___x_xxx_xxx())
            {
                if (!string.IsNullOrEmpty(applyResult.String))
                {
                    _xx__x__xxxxxxxx___xx.___xxx_x________xxxxxx_._xx__xx_xxxxx_x__x___xxx(applyResult.String);
                }
                ___x__xxxx_xxxxxx__xx_x_(true);
            }
        }
        public void ClearSecondaryAttachment()
        {
            // Unlike the primary methods, both secondary methods send a message with the item id
            // and false after the change.
            _x__x___x_x__xx__x_xxx__(_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_.__xxxxxx__x__x_xxxxx__x_);
            _x_xx__xx_____xxx___x__x._x_xxx_xx__xx_x__x____x._xx_x_x__x_xx_xx_xx_x_x_(new _x_xx__xx_____xxx___x__x.__xxxx_x_x__x_xxx__x__(____x_x___x__x_xx___x_xx.___x__x___x_xxxxxx_x__x_._x___xx_x_x___xx_x__x_x_, _xx__x___x__x__xx____x_, false));
        }
        public void SetSecondaryAttachment(string filePath)
        {
            SetAttachment(filePath, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_.__xxxxxx__x__x_xxxxx__x_);
            _x_xx__xx_____xxx___x__x._x_xxx_xx__xx_x__x____x._xx_x_x__x_xx_xx_xx_x_x_(new _x_xx__xx_____xxx___x__x.__xxxx_x_x__x_xxx__x__(____x_x___x__x_xx___x_xx.___x__x___x_xxxxxx_x__x_._x___xx_x_x___xx_x__x_x_, _xx__x___x__x__xx____x_, false));
        }
        /// <summary>
        /// Returns null when the context flag is set, when the attachment request fails, or when no
        /// attachment's Location equals location exactly; string equality here is ordinal and
        /// case-sensitive.
        /// </summary>
        protected _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_ FindAttachment(string location)
        {
            if (!____x_x___x__x_xx___x_xx._______x_____xxxx_x_xx_)
            {
                _xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_ attachmentsResult = _x__xx______x____xx__x__._xxxxxxxxxx_x_x_x___xx_(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, ____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Thought);
                if (attachmentsResult.___xxx_xxxxx___x_xxx_xxx())
                {
                    return attachmentsResult.Data.Attachments.FirstOrDefault(attachment => attachment.Location == location);
                }
            }
            return null;
        }
        public string GetSecondaryAttachmentPath()
        {
            return _xx__xxxxxxx_x___x_xxxxx(_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_.__xxxxxx__x__x_xxxxx__x_);
        }
        /// <summary>
        /// When the location has no path yet, the file is imported as a new attachment; otherwise
        /// its contents are streamed over the existing one.
        /// </summary>
        private void SetAttachment(string filePath, string location)
        {
            string existingPath = _xx__xxxxxxx_x___x_xxxxx(location);
            if (string.IsNullOrEmpty(existingPath))
            {
                // The import job takes the single file path, a thought category for its item, and
                // the File source kind.
                __xxx__x_xx__xxxxx__xx import = new __xxx__x_xx__xxxxx__xx(new string[] { filePath }, _x____x_x__xxx__(_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxxx_x_____x_xxx.File, new string[] { filePath }), _x____x__xxx_x__xx__x_x_._x_x__xx_____xxxx____x_, _xx_xx___xxx____xxxxx__x, ____xx_x_x____xxx_______, () => new _xx__xxxx______xxxx_x___(_xx__x___x__x__xx____x_, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Thought), _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x_x__xx______xx_xx_xx_x.File, null, false);
                import._xxxx_x___x________x_x_x.Single().___x__xx____xx_xxx__x = location;
                import._xxxx_x___x________x_x_x.Single()._xxx_x_x_xxxx____x__x = location;
                // Single on the import's entry list throws unless it holds exactly one entry,
                // which the one-path array above provides.
                ______x_x_xxx_x__xxx_xx(import);
                return;
            }
            // The using block closes the file stream on every exit, including the exception for an
            // unknown location.
            using (FileStream fileStream = System.IO.File.OpenRead(filePath))
            {
                // Only the primary location refreshes the existing path after upload; the
                // secondary upload returns without a refresh. A location matching neither throws,
                // while the import branch above accepts any location.
                if (location == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_.__xx_xxxxxx__________x_x)
                {
                    _x__xx______x____xx__x__.__xx__x__xx_x_x__xxxxxx_(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, fileStream);
                    RefreshFile(existingPath);
                    return;
                }
                if (location == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_.__xxxxxx__x__x_xxxxx__x_)
                {
                    _x__xx______x____xx__x__.__xx_____x_xx_______xxxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, fileStream);
                    return;
                }
                throw new Exception(__x_x_xxxx__x_xx_xxxx_xx("ì®¢¶¥¹\u0080\u009E\u0094\u009C agyyhOH", "¨*éü\u0087r³?\u0001§"));
            }
        }
        /// <summary>
        /// A null path is ignored. Otherwise the path goes to the change handler and then to a
        /// second call with null as its other argument.
        /// </summary>
        protected void RefreshFile(string filePath)
        {
            if (filePath == null)
            {
                return;
            }
            _xx__x__xxxxxxxx___xx.___xxx_x________xxxxxx_._xx__xx_xxxxx_x__x___xxx(filePath);
            Ixlerio._xx_xxxxxxxx__xxxx___xx._xx__x___xxxxxxx___x__xx._xxxxxxx_xxxxxxx_x__x_._x_xxxxxxxxxxxx_xx___x_x(filePath, null);
        }
        /// <summary>
        /// On failure, callers get a result built from an empty list instead of the failed one, so
        /// they can iterate it without a check.
        /// </summary>
        protected _xxx_x__xxx___x__x_xx.____xx_xxx_xx__x___x____ LoadListOrEmpty()
        {
            _xxx_x__xxx___x__x_xx.____xx_xxx_xx__x___x____ listResult = _x__xx______x____xx__x__._xx__x______x_xx_xx_____(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_);
            if (!listResult.___xxx_xxxxx___x_xxx_xxx())
            {
                return _xxx_x__xxx___x__x_xx.____xx_xxx_xx__x___x____.__x_xxx_x__x_xx_x____x__(new List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx__xxxx___x_xxx_xxx_x_>());
            }
            return listResult;
        }
        public _xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_ FetchItem(Guid itemId, bool includeDetails)
        {
            // The scope opened with null is disposed after the fetch returns or throws.
            using (_xxxxxx_x___xxx_xxx_x_._x__x_xx_x__x_x__x_xxx__(null))
            {
                return _x__xx______x____xx__x__._x__xxx_x_xx_xxxxxxxx_xx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, itemId, includeDetails);
            }
        }
        /// <summary>
        /// The progress callback is passed through unchanged to the batch fetch.
        /// </summary>
        public _xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_ FetchItems(List<Guid> itemIds, bool includeDetails, Action<int> progress)
        {
            using (_xxxxxx_x___xxx_xxx_x_._x__x_xx_x__x_x__x_xxx__(null))
            {
                return _x__xx______x____xx__x__._xx___xxxxx___x__x__xxxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, itemIds, includeDetails, progress);
            }
        }
    }
}
