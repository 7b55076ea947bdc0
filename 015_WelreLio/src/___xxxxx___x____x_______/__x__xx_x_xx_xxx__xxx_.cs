/*
 * Filters raw search results down to the ones the current brain may see, and fills in their
 * display names, permissions and kinds. The public filter first builds permission and name lookups
 * for each distinct source brain. It then walks the results in order, skips brains that have
 * reached the per-brain cap, and sends the results it allows through ApplyFilters. ApplyFilters
 * borrows a helper from the brain helper cache, resolves the parent thought, link, note or event,
 * and rejects forgotten items. The caller's per-brain count dictionary is updated in place, so
 * repeated calls share one running cap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio.____x_xx_xxx_xxxx__xx_;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;

namespace WelreLio.___xxxxx___x____x_______
{
    public class __x__xx_x_xx_xxx__xxx_ : ISearchResultAccessControlFilter
    {
        /// <summary>
        /// Supplies the brain access list that decides which source brains are visible.
        /// </summary>
        private readonly IClientLogic _clientLogic;
        /// <summary>
        /// Hands out per-brain helpers that resolve thoughts, links, notes and events; ApplyFilters
        /// hands a helper back after a successful or caught lookup.
        /// </summary>
        private readonly _x_x__x__xx____x_x__xx__ _brainHelperCache;

        public __x__xx_x_xx_xxx__xxx_(IClientLogic clientLogic, _x_x__x__xx____x_x__xx__ brainHelperCache)
        {
            _clientLogic = clientLogic;
            _brainHelperCache = brainHelperCache;
        }

        /// <summary>
        /// Returns at most maxResults results in input order. Only results that pass both the
        /// permission check and ApplyFilters are counted. maxResults of 0 returns an empty list at
        /// once, and a negative value never matches idx, so it sets no total cap.
        /// resultCountsPerBrain is ref and is updated for each accepted result, so a caller can
        /// pass it across several batches.
        /// </summary>
        public List<__x_xx____x_x_xxxx___> __xxxx_x__x_x__xxx___(Guid currentBrainId, List<__x_xx____x_x_xxxx___> searchResults, ref Dictionary<Guid, int> resultCountsPerBrain, int maxResults, CancellationTokenSource? cancellationTokenSource, bool? includeForgotten = null)
        {
            var brainAccess = _clientLogic._xxxx__xxx_xxx_x__xxxx_(currentBrainId, true, true, false);
            var brainPermissions = new Dictionary<Guid, _xxx_x__xxxxx____x_x>();
            var brainNames = new Dictionary<Guid, string>();
            // Each brain is looked up once here rather than once per result. Brains that are
            // already capped or missing from brainAccess get no entry, and the second loop then
            // treats them as having no access.
            foreach (var brainId in searchResults.Select(x => x._x_xx_x_x________xxx_x__).Distinct())
            {
                // After cancellation the lookups are left partly filled, but the second loop
                // checks the same token first and stops before it uses them.
                if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested) break;
                if (resultCountsPerBrain.ContainsKey(brainId) && resultCountsPerBrain[brainId] >= _x__x__xx_______x_xxxxx.___x__xxxx_xxxx_x_x_xx_x) continue;
                var brain = brainAccess.FirstOrDefault(x => x.___x__x_xxx__xx_x__xxxx_ == brainId);
                if (brain != null)
                {
                    brainPermissions[brainId] = brain.___x__x___x_xxxxxx_x__x_._x_xx_x__xx_x_x__xxx__x_;
                    brainNames[brainId] = brain.__x_xxxxxx_x__xx_x_xxxxx;
                }
            }
            var filteredResults = new List<__x_xx____x_x_xxxx___>();
            int idx = 0;
            foreach (var x in searchResults)
            {
                // idx counts only accepted results, so rejected results do not use up the
                // maxResults budget.
                if (idx == maxResults) break;
                if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested) break;
                if (resultCountsPerBrain.ContainsKey(x._x_xx_x_x________xxx_x__) && resultCountsPerBrain[x._x_xx_x_x________xxx_x__] >= _x__x__xx_______x_xxxxx.___x__xxxx_xxxx_x_x_xx_x) continue;
                var filteredResult = x;
                // brain is null only when the brain was not found, and then brainName is "" as
                // well. Both branches below need a non-empty name, so ApplyFilters never receives
                // a null brain.
                var brain = brainAccess.FirstOrDefault(a => a.___x__x_xxx__xx_x__xxxx_ == filteredResult._x_xx_x_x________xxx_x__);
                // A brain with no entry falls back to this default permission. Its empty name
                // still sends it to the final else.
                var permission = brainPermissions.ContainsKey(filteredResult._x_xx_x_x________xxx_x__) ? brainPermissions[filteredResult._x_xx_x_x________xxx_x__] : _xxx_x__xxxxx____x_x._xx__xx_x___x_x__x__xx;
                var brainName = brainNames.ContainsKey(filteredResult._x_xx_x_x________xxx_x__) ? brainNames[filteredResult._x_xx_x_x________xxx_x__] : "";
                // Three permission values give direct access; the shared-access value is handled
                // in the next branch.
                if (((permission == _xxx_x__xxxxx____x_x._____x__xx___x_x_x___x) || (permission == _xxx_x__xxxxx____x_x.______x__xx_) || (permission == _xxx_x__xxxxx____x_x._x_x____x_x__x___xx)) && !string.IsNullOrEmpty(brainName))
                {
                    var filteredResult2 = ApplyFilters(filteredResult, brain, out var legitResult, includeForgotten);
                    if (!legitResult) continue;
                    filteredResults.Add(filteredResult2);
                    idx += 1;
                }
                else if (permission == _xxx_x__xxxxx____x_x.____xx___x_xx_x___x__ && !string.IsNullOrEmpty(brainName) && IsSharedAccessAllowed(currentBrainId, filteredResult._x_xx_x_x________xxx_x__, filteredResult.__xx__xxxxxx__xxx_x_xxx, filteredResult._x______x_x__x____x_x))
                {
                    var filteredResult2 = ApplyFilters(filteredResult, brain, out var legitResult, includeForgotten);
                    if (!legitResult) continue;
                    filteredResults.Add(filteredResult2);
                    idx += 1;
                }
                else
                    continue;
                if (resultCountsPerBrain.ContainsKey(filteredResult._x_xx_x_x________xxx_x__))
                    resultCountsPerBrain[filteredResult._x_xx_x_x________xxx_x__] += 1;
                else
                    resultCountsPerBrain.Add(filteredResult._x_xx_x_x________xxx_x__, 1);
            }
            return filteredResults;
        }

        /// <summary>
        /// Applies filters to both thought search results and attachment search results. 
        /// </summary>
        private __x_xx____x_x_xxxx___ ApplyFilters(__x_xx____x_x_xxxx___ searchResult, __xxx_x__xxx_x____x_x___._xx__xxx__xx_____xxxxx brainAccessInfo, out bool isLegit, bool? includeForgotten = null)
        {
            // When no helper is available, the result is logged and rejected without being
            // changed.
            var brainHelper = _brainHelperCache._____xx______xxxx_xx__(brainAccessInfo);
            if (brainHelper == null)
            {
                _logger.____xx___x_x__xxxx__xx_x(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(string.Concat(Unscramble("xÚªÀß·§nÛü°«¸å", "WëØ\u00ADÜ"), $"{searchResult._x_xx_x_x________xxx_x__}", Unscramble("ç¹½µ\u008F\u008FÑ\u009Fesz|rD\nT@K#?::\u000EI\u0003\u0012\u001F÷ïûºÈÆÉÙ\u0093", "tò\u000CTaU"))));
                isLegit = false;
                return searchResult;
            }
            // An explicit includeForgotten overrides the helper's own setting. For example, true
            // makes isBrainFiltered false and keeps forgotten items; null defers to the helper.
            var isBrainFiltered = !(includeForgotten
                ?? ((_xx_x___xx_xx____xx_xxx_)brainHelper)._x_x___xx__xx_xxx___xxx);
            try
            {
                // Each kind sets fields on the passed instance and returns that same instance. The
                // forgotten checks return before those fields are set.
                switch (searchResult._x__x_xx__xxxx__x_x__x_x)
                {
                    case __xxxxxxxxx_x_x_x_xx__x.______xx_x_______xxxxxx:
                        // ensure that it's not forgotten 
                        var thought = ((_xx_x___xx_xx____xx_xxx_)brainHelper).__xxx__x____x__xx_xx___x(searchResult.__xx__xxxxxx__xxx_x_xxx).Thought
                                    ?? throw new NoParentException(searchResult);
                        if (isBrainFiltered && thought.ForgottenDateTime.HasValue)
                        {
                            isLegit = false; return searchResult;
                        }
                        searchResult._x____x__x_xxxx_xxx__x__ = thought.NameForSearch;
                        searchResult.__x_x_xxxxxx___x________ = ____xxxxxx_____x__xx__x.Item;
                        break;
                    case __xxxxxxxxx_x_x_x_xx__x.___x___xx________x__xx__:
                        // A link is rejected only if an endpoint thought exists and is forgotten.
                        // A missing endpoint does not reject it.
                        var link = ((_xx_x___xx_xx____xx_xxx_)brainHelper)._x_x__xxx____x_x_xxxx_xx(searchResult.__xx__xxxxxx__xxx_x_xxx, true).Link
                                   ?? throw new NoParentException(searchResult);
                        if (isBrainFiltered)
                        {
                            var thoughtA = ((_xx_x___xx_xx____xx_xxx_)brainHelper).__xxx__x____x__xx_xx___x(link.ThoughtIdA).Thought;
                            if (thoughtA != null && thoughtA.ForgottenDateTime.HasValue) { isLegit = false; return searchResult; }
                            var thoughtB = ((_xx_x___xx_xx____xx_xxx_)brainHelper).__xxx__x____x__xx_xx___x(link.ThoughtIdB).Thought;
                            if (thoughtB != null && thoughtB.ForgottenDateTime.HasValue) { isLegit = false; return searchResult; }
                        }
                        searchResult._x____x__x_xxxx_xxx__x__ = link.NameForSearch;
                        searchResult.__x_x_xxxxxx___x________ = ____xxxxxx_____x__xx__x.Item;
                        break;
                    case __xxxxxxxxx_x_x_x_xx__x.__x_x____xx__xx__xx___:
                        // ensure that it's not forgotten 
                        var note = ((_xx_x___xx_xx____xx_xxx_)brainHelper).____xx_x__x_xxx_xx_xxx_(searchResult.__x_xx_xxxxx___x___x____) ?? throw new NoParentException(searchResult);
                        IAttachmentSource? noteAttachSource = null; ;
                        if (note.SourceType == __x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.__x_xx__x__x_x_xx___x)
                        {
                            noteAttachSource = ((_xx_x___xx_xx____xx_xxx_)brainHelper)._x_x__xxx____x_x_xxxx_xx(note.SourceId, false).Link;
                        }
                        else if (note.SourceType == __x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x._xx__x__xxx_xx__xxxxxx)
                        {
                            noteAttachSource = ((_xx_x___xx_xx____xx_xxx_)brainHelper).__xxx__x____x__xx_xx___x(note.SourceId).Thought;

                        }
                        if (noteAttachSource == null) throw new NoParentException(searchResult);
                        // The forgotten check applies only when the source is of the type that
                        // carries ForgottenDateTime.
                        if (isBrainFiltered
                            && noteAttachSource is _xxx_xxx__xxx___xx_x___x
                            && ((_xxx_xxx__xxx___xx_x___x)noteAttachSource).ForgottenDateTime.HasValue)
                        {
                            isLegit = false; return searchResult;
                        }
                        searchResult._x____x__x_xxxx_xxx__x__ = noteAttachSource.__xxxxx_____x_x_x_x__x_;
                        searchResult._x_xxx_xxxx_xxxx___xx_ = note.Name;
                        // An empty note name gives one result kind and a non-empty name gives the
                        // other.
                        searchResult.__x_x_xxxxxx___x________ = searchResult._x_xxx_xxxx_xxxx___xx_ == ""
                            ? ____xxxxxx_____x__xx__x.____xx_____x_x_xxx______xx
                            : ____xxxxxx_____x__xx__x._______x___x___x_x_xxx_;
                        break;
                    case __xxxxxxxxx_x_x_x_xx__x.____x_xx____xx___xxx_xx__:
                        var eventDetail = ((_xx_x___xx_xx____xx_xxx_)brainHelper)._x_x__xxx_x___x____x_x(searchResult.__xx__xxxxxx__xxx_x_xxx).CalendarEvent
                                          ?? throw new NoParentException(searchResult);
                        IAttachmentSource? eventAttachSource = null;
                        if (eventDetail.SourceId != null)
                        {
                            if (eventDetail.SourceType == ______xxxxx_xxx__x___x_x._xxx_xxxx_xxxxx____xx___.____x_xx__x_x_______xx___)
                                eventAttachSource = ((_xx_x___xx_xx____xx_xxx_)brainHelper)._x_x__xxx____x_x_xxxx_xx(eventDetail.SourceId.Value, false).Link;
                            else if (eventDetail.SourceType == ______xxxxx_xxx__x___x_x._xxx_xxxx_xxxxx____xx___._xx__x__xxx_xx__xxxxxx)
                                eventAttachSource = ((_xx_x___xx_xx____xx_xxx_)brainHelper).__xxx__x____x__xx_xx___x(eventDetail.SourceId.Value).Thought;
                        }
                        if (isBrainFiltered
                            && eventAttachSource is _xxx_xxx__xxx___xx_x___x
                            && ((_xxx_xxx__xxx___xx_x___x)eventAttachSource).ForgottenDateTime.HasValue)
                        {
                            isLegit = false; return searchResult;
                        }
                        searchResult._x____x__x_xxxx_xxx__x__ = eventAttachSource?.__xxxxx_____x_x_x_x__x_;
                        searchResult._x_xxx_xxxx_xxxx___xx_ = eventDetail.NameForSearch;
                        searchResult.__x_x_xxxxxx___x________ = ____xxxxxx_____x__xx__x.___x_xxxxx_x_xxx__x_;
                        break;
                    default:
                        // The generic Exception is not caught by the NoParentException handler
                        // below, so an unknown kind propagates to the caller.
                        throw new Exception(Unscramble("}d?³\u0019Í±ÅÓõ\u0018ãö", "@t=ä²¢ÖH\u0093l,<ÔÝ") + $"{searchResult._x__x_xx__xxxx__x_x__x_x}");
                }
            }
            catch (NoParentException ex)
            {
                // A missing parent is logged with the result's kind and ids, and the result is
                // rejected instead of failing the whole search.
                _logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(Unscramble("e[69?.A\u000E\u001D\u0019\u0010¤âüýÅß\u008EÑÓ¦¹ñ¶°\u0092Í\u0091\u0083jye8vH\rPZ6(26-\0L^ZóíæøùÁÓÛ×§ç£´¥Ã\u0088\u0094ØnbkqyG\u0004\u0011", "\u0092¢\u0015ìFÝÈí") + $"{searchResult.__x_x_xxxxxx___x________}" + Unscramble("®×¦", "ÑÆr\u0083s\u0083±$¹") + $"{searchResult._x_xx_x_x________xxx_x__}" + Unscramble("É£Í", "S·8¨z\u0080)aÝ") + $"{searchResult.__xx__xxxxxx__xxx_x_xxx}" + Unscramble("Ë³Ã", "k¶+\u009E\u0082xeê") + $"{searchResult.__x_xx_xxxxx___x___x____}"));
                isLegit = false;
                _brainHelperCache.__xx_x__x_____x_xxx_x(brainHelper);
                return searchResult;
            }
            // The permission and name come from the brain's access entry, not from the helper, and
            // are set only on accepted results.
            searchResult.__xxx_____xxxxx_xx_xxx_x = brainAccessInfo.___x__x___x_xxxxxx_x__x_._x_xx_x__xx_x_x__xxx__x_;
            searchResult._x_x______x_xx___x__ = brainAccessInfo.__x_xxxxxx_x__xx_x_xxxxx;

            isLegit = true;
            _brainHelperCache.__xx_x__x_____x_xxx_x(brainHelper);
            return searchResult;
        }

        private bool IsSharedAccessAllowed(Guid brainId, Guid sourceBrainId, Guid sourceId, __x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x sourceType)
        {
            return false;
        }

        /// <summary>
        /// Signals that a result's parent entity could not be resolved. It carries the offending
        /// result.
        /// </summary>
        private class NoParentException : Exception
        {
            public __x_xx____x_x_xxxx___ SearchResult;

            public NoParentException(__x_xx____x_x_xxxx___ searchResult)
            {
                SearchResult = searchResult;
            }
        }

        /// <summary>
        /// Created once per type, with its name restored by Unscramble during static
        /// initialization.
        /// </summary>
        private static readonly WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger _logger =
            WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(Unscramble("Ôïë×îÂÃß\u0096ì£¬¦¸\u008AÇ´\u0092\u008Dmy{kqLQE]-\u001E6)\u0014\u0004\u001B7\u001EçîáêãÈÀÁÎ¬¦\u0097±³\u0092\u0088\u0086", "\u000C÷T(\"db:k8"));

        /// <summary>
        /// Reverses a character-wise XOR. XOR is its own inverse, so the same call both scrambles
        /// and restores text for a given key.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // Only the first four key characters are used, so a key shorter than four throws
            // IndexOutOfRangeException. The sum wraps at 16 bits when cast to char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + i * 7) % 255, because % binds tighter than
                // ^. For example, a seed of 10 gives masks 10, 17 and 24 for the first three
                // characters. The mask stays within 0 to 254, so only the low eight bits change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
