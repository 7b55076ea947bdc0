/*
 * Builds sets of thought ids for a brain and passes them to ___xxxx__xx_x_xxx____x__, which
 * receives the origin, count, sort settings and request key along with the set. SearchThoughts
 * starts from explicit ids, then narrows by include/exclude ids and then by a visit window.
 * SearchThoughtsByText starts from a text match and applies the same visit narrowing. Each helper
 * opens its own connection from the brain and disposes it through using. Most helpers log a
 * failure and return null, an empty set or an error response, and rethrow instead when a debugger
 * is attached. ReplaceIdsInStream rewrites id text inside a UTF-8 stream and can convert its
 * content from one type id to another.
 */
using Newtonsoft.Json;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__xx____xx______xxx_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio.___x_xxx_x__x_x_____xxx;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public partial class __xxxx_x_x_xx_x_xx_x___
    {
        /// <summary>
        /// Decodes the whole stream as UTF-8 text and substitutes each pair's old id with its new
        /// id. Only pairs whose new item has one of the two checked Type values are used. When the
        /// two type ids differ, it then runs the converter. The result is a new stream, and this
        /// method does not dispose source.
        /// </summary>
        private Stream ReplaceIdsInStream(Stream source, IGrouping<Guid, Tuple<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______, __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>> idPairs, Guid sourceTypeId, Guid targetTypeId, __xx_xxxxx___xxxx_x__x_._x_x_x___x__x___x__x_xx conversionContext)
        {
            // The buffer is sized from Length, so source must be a stream that supports Length.
            var length = source.Length;
            var buffer = new byte[length];
            source.Read(buffer, 0, (int)length);

            var content = Encoding.UTF8.GetString(buffer);

            foreach (var pair in idPairs)
            {
                var newItem = pair.Item1;
                var oldItem = pair.Item2;
                if (newItem.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__xxxx_xx_xx___x__xx_xxx ||
                    newItem.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x__x__x_x_____xx_xx_x__)
                {
                    // string.Replace is ordinal and replaces every occurrence. Guid.ToString()
                    // yields the hyphenated lowercase "D" form, so only ids written that way in
                    // the content are matched. Pairs run in group order, so if one pair's new id
                    // equals a later pair's old id, the later pair rewrites the earlier
                    // substitution as well.
                    content = content.Replace(oldItem.Id.ToString(), newItem.Id.ToString());
                }
            }

            //タイプ変更
            if (sourceTypeId != targetTypeId)
            {
                var converter = new __x___xx____xxxx_x___x_x(sourceTypeId, targetTypeId);
                // The converter is built from the same two type ids, and the context is passed
                // through. The returned text replaces content for re-encoding.
                content = __x____x_x___xx_x_xx__xx._xx_xxxx___xxx_x__xx_x__(content, converter, sourceTypeId, targetTypeId, conversionContext);
            }

            // The text is re-encoded as UTF-8, and the new MemoryStream starts at position 0.
            return new MemoryStream(Encoding.UTF8.GetBytes(content));
        }

        /// <summary>
        /// Recursive: it takes the set that __x_x_x____x__xx__x___xx returns for thoughtId and
        /// loads those thoughts. A thought whose Kind is Type is expanded by recursing into it
        /// rather than being added itself. Every other thought's id is added, and the HashSet
        /// collapses ids reached through more than one path.
        /// </summary>
        private HashSet<Guid> CollectDocumentThoughtIds(_x_x______x_x__xx_xxx__ brain, Guid thoughtId)
        {
            var resultIds = new HashSet<Guid>();
            var linkedResult = __x_x_x____x__xx__x___xx(brain, thoughtId, true, false, false);
            var thoughtsResult = ___x_x__x___xxxxxx_xxxx_(brain, linkedResult.Item, false);
            foreach (var thought in thoughtsResult.Thoughts)
            {
                if (thought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Type)
                {
                    // The Type thought's own id is not added here, only the ids found beneath it.
                    resultIds.UnionWith(CollectDocumentThoughtIds(brain, thought.Id));
                }
                else
                {
                    resultIds.Add(thought.Id);
                }
            }
            return resultIds;
        }

        /// <summary>
        /// Returns the connection's full id set. On failure it returns null, not an empty set.
        /// </summary>
        private HashSet<Guid> GetAllThoughtIds(_x_x______x_x__xx_xxx__ brain)
        {
            using (var connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
            {
                try
                {
                    return connection._xxxxx__x_x____xx_______();
                }
                catch (Exception ex)
                {
                    _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(_x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x(Slang("0EC67C17", "8163F7AB"), Slang("4AAAC6E8")),
                        ex), 5816);
                    // With a debugger attached, the exception propagates to the caller. Otherwise
                    // it is swallowed after logging.
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                    return null;
                }
            }
        }

        /// <summary>
        /// Adds both ends of every link the connection returns for thoughtId, so which end holds
        /// thoughtId does not matter. If there are no links, the set is empty. This method has no
        /// catch, so failures reach SearchThoughts' handler.
        /// </summary>
        private HashSet<Guid> GetLinkedThoughtIds(_x_x______x_x__xx_xxx__ brain, Guid thoughtId)
        {
            var resultIds = new HashSet<Guid>();

            using (var connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
            {
                foreach (var link in connection._x______x_x__x__xxx_xxxx(thoughtId))
                {
                    resultIds.Add(link.ThoughtIdA);
                    resultIds.Add(link.ThoughtIdB);
                }

                return resultIds;
            }
        }

        /// <summary>
        /// Intersects the sets for all include ids, subtracts the sets for each exclude id, then
        /// drops forgotten thoughts.
        /// </summary>
        private HashSet<Guid> GetFilteredThoughtIds(_x_x______x_x__xx_xxx__ brain, List<Guid> includeIds, List<Guid> excludeIds)
        {
            // With no include ids, the work is handed to GetUnitedThoughtIds with excludeIds, and
            // none of the steps below run.
            if (includeIds.Count == 0)
            {
                return GetUnitedThoughtIds(brain, excludeIds);
            }

            HashSet<Guid> resultIds = null;

            foreach (var includeId in includeIds)
            {
                var linkedIds = __x_x_x____x__xx__x___xx(brain, includeId, true, false, false).Item;
                if (resultIds == null)
                {
                    // The first include id's set object is adopted as the result, so later
                    // intersections change that set directly.
                    resultIds = linkedIds;
                }
                else
                {
                    // For example, if the sets for A and B are {1,2,3} and {2,3,4}, the result is
                    // {2,3}.
                    resultIds.IntersectWith(linkedIds); //and
                }
            }
            foreach (var excludeId in excludeIds)
            {

                if (resultIds == null)
                {
                    break;
                }
                // Once the result is empty, nothing is left to subtract, so the remaining exclude
                // lookups are skipped.
                if (resultIds.Count == 0)
                {
                    break;
                }

                var excludedIds = __x_x_x____x__xx__x___xx(brain, excludeId, true, false, false).Item;
                resultIds.ExceptWith(excludedIds);
            }

            //忘れていたら 除外
            var forgottenIds = new HashSet<Guid>();
            var thoughtsResult = ___x_x__x___xxxxxx_xxxx_(brain, resultIds, true);
            foreach (var thought in thoughtsResult.Thoughts)
            {
                // A thought with any ForgottenDateTime value is treated as forgotten. Ids are
                // gathered first and then removed in one ExceptWith.
                if (thought.ForgottenDateTime != null)
                {
                    forgottenIds.Add(thought.Id);
                }
            }
            resultIds.ExceptWith(forgottenIds);

            return resultIds;
        }

        /// <summary>
        /// Unions the sets for every given id and passes the union to ResolveThoughtIds. For
        /// example, {1,2} and {2,5} give {1,2,5}.
        /// </summary>
        private HashSet<Guid> GetUnitedThoughtIds(_x_x______x_x__xx_xxx__ brain, List<Guid> thoughtIds)
        {
            HashSet<Guid> resultIds = null;
            //もれなく
            foreach (var thoughtId in thoughtIds)
            {
                var linkedIds = __x_x_x____x__xx__x___xx(brain, thoughtId, true, false, false).Item;
                if (resultIds == null)
                {
                    resultIds = linkedIds;
                }
                else
                {
                    resultIds.UnionWith(linkedIds); //or
                }
            }
            if (resultIds == null)
            {
                // An empty id list still reaches ResolveThoughtIds, with an empty set.
                resultIds = new HashSet<Guid>();
            }

            return ResolveThoughtIds(brain, resultIds);
        }

        /// <summary>
        /// The connection does the resolving. On failure an empty set is returned, not null, so
        /// callers can keep intersecting or uniting with it.
        /// </summary>
        private HashSet<Guid> ResolveThoughtIds(_x_x______x_x__xx_xxx__ brain, HashSet<Guid> thoughtIds)
        {
            using (var connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
            {
                try
                {
                    return connection._xx_x_xxx__xxxxx____xx_(thoughtIds);
                }
                catch (Exception ex) 
                {
                    _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(_x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x(Slang("694C758B", "313D2A93"), Slang("C89F4BCC", "3E230F3D")),
                        ex), 5900);
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                    return new HashSet<Guid>();
                }
            }
        }

        /// <summary>
        /// Chooses the connection query by visitKind, passing the same window and forgotten filter
        /// to each. The first kind unions two queries. The third kind adds extraIds to its query
        /// result.
        /// </summary>
        private HashSet<Guid> GetVisitedThoughtIds(
            _x_x______x_x__xx_xxx__ brain
            , DateTime visitedFrom
            , DateTime visitedTo
            , __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x visitKind
            , __xx_xxxxx___xxxx_x__x_.____xx__xx_x____xxx___x forgottenFilter
            , HashSet<Guid> extraIds
            )
        {
            using (var connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
            {
                try
                {
                    HashSet<Guid> visitedIds = null;
                    if (visitKind == __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.__x__x_xx_x_x______x_x)
                    {
                        visitedIds = connection._x_____xx_xxx__xx__xx___(visitedFrom, visitedTo, forgottenFilter);

                        var additionalIds = connection._xx_x__x_x_xxx_x_x_xxx_x(visitedFrom, visitedTo, forgottenFilter);
                        visitedIds.UnionWith(additionalIds);
                    }
                    else if (visitKind == __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.______xxx_xxxxxxx_x_x__x)
                    {
                        visitedIds = connection._x___xx__x_x_xxx_xx___xx(visitedFrom, visitedTo, forgottenFilter);
                    }
                    else if (visitKind == __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x._____xx__x__xx_xxx_x__)
                    {
                        visitedIds = connection._xxx__x_____xxxx___x___x(visitedFrom, visitedTo, forgottenFilter);
                        // If extraIds is null, UnionWith throws ArgumentNullException, which the
                        // catch below logs before returning null.
                        visitedIds.UnionWith(extraIds);
                    }
                    else
                    {
                        // Any other kind throws here. The catch below logs it, so the caller
                        // receives null unless a debugger is attached.
                        throw new Exception(___x___x____xxx_xxxxx__x(Slang("CD3B75DE"), Slang("25D6EE23")) + visitKind.ToString());
                    }

                    return visitedIds;
                }
                catch (Exception ex)
                {
                    _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(_x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x(Slang("C409CA57", "E0BDA567", "988B7750"), Slang("B332DE31")),
                        ex), 5928);
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                    return null;
                }
            }
        }

        /// <summary>
        /// Narrows the id set in stages. Explicit thoughtIds come first, then include/exclude ids,
        /// then the visit window. Each stage replaces the set when no earlier stage applied and
        /// intersects with it otherwise. If no stage applies, ResolveThoughtIds supplies the set.
        /// </summary>
        public ___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_ SearchThoughts(
            _x_x______x_x__xx_xxx__ brain,
            Guid originId, 
            List<Guid> thoughtIds, 
            List<Guid> includeIds, 
            List<Guid> excludeIds, 
            DateTime visitedFrom, 
            DateTime visitedTo, 
            __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x visitKind, 
            int maxCount, 
            __xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x sortKind, 
            __xx_xxxxx___xxxx_x__x_._x_x__x___xx_______x_x_x sortOption,
            string requestKey, HashSet<Guid> extraIds)
        {
            // When this flag on the brain is false, a success response is returned without any
            // query.
            if (!brain._x_x_x______xx_xx___x_x)
            {
                return ___xxx_x__xx__xxxx__x__x.LogicResponse<___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_>.CreateSuccessResponse();
            }

            try
            {
                var resultIds = new HashSet<Guid>();

                //指定ThoughtId

                foreach (var thoughtId in thoughtIds)
                {
                    // This marker id selects every id from GetAllThoughtIds. If that returns null,
                    // UnionWith throws and the outer catch returns an error response.
                    if (thoughtId == _xxxx___xx_xxx__x__xx_x_) //全部
                    {
                        var allIds = GetAllThoughtIds(brain);
                        resultIds.UnionWith(allIds);
                    }
                    else
                    {
                        //thoughtのTypeの種類を考慮するため
                        var thoughtResult = _x_x_x_x____x__x_xxxxx_(brain, thoughtId);
                        // A thought that loads is expanded through CollectDocumentThoughtIds. An
                        // id that cannot be loaded as a thought is expanded through its links
                        // instead.
                        if (thoughtResult.Succeeded() && thoughtResult.Thought != null)
                        {
                            //ドキュメントであれば全部
                            var documentIds = CollectDocumentThoughtIds(brain, thoughtId);
                            resultIds.UnionWith(documentIds);
                        }
                        else
                        {
                            var linkedIds = GetLinkedThoughtIds(brain, thoughtId);
                            resultIds.UnionWith(linkedIds);
                        }
                    }
                }

                //ドキュメント条件、リンクあり
                if (includeIds.Count > 0 || excludeIds.Count > 0)
                {
                    //InTheDocuments
                    if (includeIds.Contains(__x________xxxx__xxx))
                    {
                        //_inTheDocumentsがあると他の者が無視されるので確かめ
                        var documentsResult = _______xx__xx_xx_xx__xx_(brain);
                        // If the thought listing fails, only its first error is logged, and the
                        // search stops with an error response.
                        if (!documentsResult.Succeeded())
                        {
                            _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(_x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x(
                                    Slang("5C065F06", "D3597CCD", "CC110997", "88438D0F", "FABB03EF", "68C20999", "6B0DCFF7", "CE7E3E9C"), Slang("A7E6A496")), documentsResult.Errors[0]), 5971);
                            return ___xxx_x__xx__xxxx__x__x.LogicResponse<___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_>.CreateErrorResponse((List<string>)null);
                        }

                        // On this path all other include ids and every exclude id are ignored. The
                        // set is the union for the listed thoughts' ids.
                        List<Guid> documentThoughtIds = documentsResult.Thoughts.Select(thought => thought.Id).ToList();
                        var documentIds = GetUnitedThoughtIds(brain, documentThoughtIds);

                        // resultIds is still the initial empty set when thoughtIds is empty, and
                        // intersecting would always yield nothing. So the new set replaces it.
                        if (thoughtIds.Count == 0)
                        {
                            resultIds = documentIds;
                        }
                        else
                        {
                            resultIds.IntersectWith(documentIds);
                        }
                    }
                    else
                    {
                        var filteredIds = GetFilteredThoughtIds(brain, includeIds, excludeIds);
                        //すでに条件があってintersectする
                        if (thoughtIds.Count == 0)
                        {
                            resultIds = filteredIds;
                        }
                        else
                        {
                            resultIds.IntersectWith(filteredIds);
                        }
                    }
                }

                var visitedFiltered = false;

                //visitedでフィルタリング
                if (!visitKind.Equals(__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.All))
                {
                    // The window applies only when at least one bound differs from
                    // DateTime.MinValue. Forgotten thoughts are always excluded from the visit
                    // set.
                    if (!visitedFrom.Equals(DateTime.MinValue) ||
                        !visitedTo.Equals(DateTime.MinValue))
                    {
                        //visited情報を作成
                        var visitedIds = GetVisitedThoughtIds(brain, visitedFrom, visitedTo, visitKind, __xx_xxxxx___xxxx_x__x_.____xx__xx_x____xxx___x.OnlyNotForgotten, extraIds);
                        if (thoughtIds.Count == 0 && includeIds.Count == 0 && excludeIds.Count == 0)
                        {
                            // For example, if thoughtIds holds t, the earlier result is {a,c} and
                            // the visit set is {a,b}, the intersection leaves {a}. With no earlier
                            // criteria, the visit set is taken as is.
                            resultIds = visitedIds;
                        }
                        else
                        {
                            //visitedの条件があるのでintersectする
                            resultIds.IntersectWith(visitedIds);
                        }
                        visitedFiltered = true;
                    }
                }

                // If no filter was applied at all, ResolveThoughtIds is called with an empty set,
                // the same call GetUnitedThoughtIds makes for an empty list.
                if (!visitedFiltered && thoughtIds.Count == 0 && includeIds.Count == 0 && excludeIds.Count == 0)
                {
                    resultIds = ResolveThoughtIds(brain, new HashSet<Guid>());
                }

                // The final set and the sort and limit arguments go to ___xxxx__xx_x_xxx____x__,
                // and its response is returned unchanged.
                return ___xxxx__xx_x_xxx____x__(
                    brain,
                    originId,
                    maxCount,
                    sortKind,
                    sortOption,
                    requestKey,
                    resultIds);
            }
            catch (Exception ex)
            {
                _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(_x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x(Slang("1A7A3932", "E5BF8C56", "C88A45FB", "E017B848", "87C04C74"), Slang("86197E59")),
                    ex), 6011);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                // Any exception during the stages ends the search with an error response carrying
                // a null error list.
                return ___xxx_x__xx__xxxx__x__x.LogicResponse<___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_>.CreateErrorResponse((List<string>)null);
            }
        }

        /// <summary>
        /// Follows the same pattern as GetAllThoughtIds: it returns the connection's set, or null
        /// after logging a failure.
        /// </summary>
        private HashSet<Guid> GetStoredThoughtIds(_x_x______x_x__xx_xxx__ brain)
        {
            using (var connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
            {
                try
                {
                    return connection._xxxxx_xx_______x();
                }
                catch (Exception ex)
                {
                    _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(_x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x(Slang("BD542396", "073B8BD9"), Slang("B332DE31")),
                        ex), 6025);
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                    return null;
                }
            }
        }

        /// <summary>
        /// Starts from the connection's text match, using matchKind and textLimit. It then
        /// intersects with the visit set under the same two conditions as SearchThoughts, checked
        /// in the opposite order.
        /// </summary>
        public ___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_ SearchThoughtsByText(
            _x_x______x_x__xx_xxx__ brain,
            Guid originId,
            __xx_xxxxx___xxxx_x__x_._x_x_x______xx_x___xx matchKind,
            string text,
            int textLimit,
            DateTime visitedFrom,
            DateTime visitedTo,
            __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x visitKind,
            int maxCount,
            __xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x sortKind,
            __xx_xxxxx___xxxx_x__x_._x_x__x___xx_______x_x_x sortOption, 
            string requestKey, HashSet<Guid> extraIds)
        {
            if (!brain._x_x_x______xx_xx___x_x)
            {
                return ___xxx_x__xx__xxxx__x__x.LogicResponse<___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_>.CreateSuccessResponse();
            }

            try
            {
                // This empty set is always replaced by the text-match result below.
                var resultIds = new HashSet<Guid>();

                using (var connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
                {
                    // The connection is disposed before the visit filter runs, and
                    // GetVisitedThoughtIds opens its own connection.
                    resultIds = connection.__xxx_x_x__x_x__xx_x__x(matchKind, text, textLimit);
                }

                //visitedでフィルタリング
                if (!visitedFrom.Equals(DateTime.MinValue) ||
                    !visitedTo.Equals(DateTime.MinValue))
                {
                    if (visitKind != __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.All)
                    {
                        //visited情報を作成
                        var visitedIds = GetVisitedThoughtIds(brain, visitedFrom, visitedTo, visitKind, __xx_xxxxx___xxxx_x__x_.____xx__xx_x____xxx___x.OnlyNotForgotten, extraIds);

                        // The text match is always a criterion here, so the visit set is always
                        // intersected and never used to replace the result.
                        resultIds.IntersectWith(visitedIds);

                    }
                }

                return ___xxxx__xx_x_xxx____x__(brain,
                    originId,
                    maxCount,
                    sortKind,
                    sortOption,
                    requestKey,
                    resultIds);
            }
            catch (Exception ex)
            {
                _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(_x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x(Slang("EFE2009C", "F00A17DA", "8009CBC0", "5C92E94F", "20F01A36"), Slang("152993D2")),
                    ex), 6056);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                // As in SearchThoughts, a failure returns an error response with a null error
                // list.
                return ___xxx_x__xx__xxxx__x__x.LogicResponse<___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_>.CreateErrorResponse((List<string>)null);
            }
        }
    }
}
