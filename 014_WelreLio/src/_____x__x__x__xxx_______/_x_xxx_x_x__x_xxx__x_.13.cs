/*
 * Builds sets of ids for location, tag, date and history filters, and rewrites a serialized stream
 * so that ids swapped during an import are restored. The public filter method unions ids from each
 * location, narrows them by included and excluded tags, then by an optional date range, and passes
 * the final set with count, sort, result-kind and text options to `_x_xx__xxxxx_x_x_x__xxx`; the
 * history method does the same after a connection search. Helpers that query a connection open
 * their own from the brain and dispose it before returning. Those with a try block log a failure
 * and return null or an empty set, rethrowing only while a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        /// <summary>
        /// Decodes the whole stream as one UTF-8 string, swaps new ids back to old ids for the
        /// matching pairs, optionally passes the text to `_x__xx__xx___xx__xxxx_x` with a new entry
        /// for the source and target, and returns the result in a new stream.
        /// </summary>
        private Stream RestoreOriginalIds(Stream stream, IGrouping<Guid, Tuple<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______, __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>> idPairs, Guid sourceId, Guid targetId, __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__ culture)
        {
            // Reads `Length` bytes from the stream's current position with a single `Read` call,
            // so the count is cast to `int`.
            long length = stream.Length;
            byte[] buffer = new byte[length];
            stream.Read(buffer, 0, (int)length);
            var text = Encoding.UTF8.GetString(buffer);
            foreach (var tuple in idPairs)
            {
                var oldThoughtOrLink = tuple.Item1;
                var newThoughtOrLink = tuple.Item2;
                // Only pairs whose old item has one of these two `Type` values are swapped back;
                // other pairs are skipped.
                if (Equals(oldThoughtOrLink.Type, __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x___x_xx____x_x_x_x_xx_) ||
                    Equals(oldThoughtOrLink.Type, __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.____x__xxx___x_xx__x_x_x))
                {
                    // The replacement is plain text, so every occurrence of the new id's default
                    // `Guid` string anywhere in the text becomes the old id, e.g. each "…-new"
                    // becomes "…-old".
                    text = text.Replace(
                        newThoughtOrLink.Id.ToString(),
                        oldThoughtOrLink.Id.ToString());
                }
            }

            // Runs after all id swaps, so `_x__xx__xx___xx__xxxx_x` receives text that already
            // holds the restored ids; equal source and target skip it.
            if (sourceId != targetId)
            {
                var newEntry = new _x____x_x_x_xx_xxx___x__(sourceId, targetId);

                text = _x__xx__xx___xx__xxxx_x._xxx_xxxx____x__xx_x_x__(
                        text,
                        newEntry,
                        sourceId,
                        targetId,
                        culture);
            }

            // The returned `MemoryStream` is new and starts at position 0; the input stream is not
            // disposed here.
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// Walks the children returned for `thoughtId` and collects their ids, descending
        /// recursively into each child whose `Kind` equals `__xxx_xx_x______x____x__.Type` instead
        /// of adding that child itself.
        /// </summary>
        private HashSet<Guid> CollectInstanceIds(__x___x_x__x_x_xx_x_x_ brain, Guid thoughtId)
        {
            var ids = new HashSet<Guid>();
            HashSet<Guid> childIds = _xxx___xxx_xx__xx__xxx(brain, thoughtId, true, false, false).Item;
            foreach (var child in _x_x_xx_x___xxxxxx__x__x(brain, childIds, false).Thoughts)
            {
                if (child.Kind.Equals(__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type))
                {
                    // A child of that kind contributes only the ids found beneath it, so for a
                    // child T with children {a, b}, the set gains {a, b} but not T.
                    ids.UnionWith(CollectInstanceIds(brain, child.Id));
                    continue;
                }

                ids.Add(child.Id);
            }

            return ids;
        }

        /// <summary>
        /// Returns the tag id set from the connection, or null on failure when no debugger is
        /// attached.
        /// </summary>
        private HashSet<Guid> GetTagIds(__x___x_x__x_x_xx_x_x_ brain)
        {
            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
            {
                try
                {
                    return connection._xx_x___xx_x_x_xxx__x_();
                }
                catch (Exception e)
                {
                    __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(__x__x____x__x___x___x.UNABLE_TO_RETRIEVE_TAGS, e), 5816);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Adds both ends of every link returned for `id`; with no links the set is empty, and
        /// duplicates collapse in the `HashSet`.
        /// </summary>
        private HashSet<Guid> GetLinkedThoughtIds(__x___x_x__x_x_xx_x_x_ brain, Guid id)
        {
            var ids = new HashSet<Guid>();
            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
            {
                foreach (__xxxx___x_xx___x_xx_xx_.ThoughtLink link in connection._x_x_x_x_x_xxxx__xxxx__x(id))
                {
                    ids.Add(link.ThoughtIdA);
                    ids.Add(link.ThoughtIdB);
                }
            }

            return ids;
        }

        /// <summary>
        /// Intersects the sets of all included tags, removes every excluded tag's set, then drops
        /// forgotten ids. For example, included A={1,2,3}, B={2,3,4}, excluded C={3}: intersection
        /// {2,3}, after exclusion {2}, and {2} is kept only if its `ForgottenDateTime` has no
        /// value.
        /// </summary>
        private HashSet<Guid> GetIdsInAllTags(__x___x_x__x_x_xx_x_x_ brain, List<Guid> includedTagIds, List<Guid> excludedTagIds)
        {
            // With no included tags there is nothing to intersect, so the result is delegated to
            // `GetIdsOutsideTags` with the excluded tags.
            if (includedTagIds.Count == 0)
            {
                return GetIdsOutsideTags(brain, excludedTagIds);
            }

            HashSet<Guid> ids = null;
            foreach (var tagId in includedTagIds)
            {
                HashSet<Guid> taggedIds = _xxx___xxx_xx__xx__xxx(brain, tagId, true, false, false).Item;
                // The first included tag's set seeds `ids`; each later tag can only shrink it.
                if (ids == null)
                {
                    ids = taggedIds;
                    continue;
                }

                ids.IntersectWith(taggedIds);
            }

            foreach (var tagId in excludedTagIds)
            {
                if (ids == null)
                {
                    break;
                }

                // Once the set is empty, further exclusions cannot change it, so the loop stops
                // early.
                if (ids.Count == 0)
                {
                    break;
                }

                HashSet<Guid> excludedIds = _xxx___xxx_xx__xx__xxx(brain, tagId, true, false, false).Item;
                ids.ExceptWith(excludedIds);
            }


            // Forgotten ids are gathered in a separate set and removed after the loop, because a
            // `HashSet` cannot be changed while it is being enumerated.
            HashSet<Guid> forgottenIds = new HashSet<Guid>();
            foreach (__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought in _x_x_xx_x___xxxxxx__x__x(brain, ids, true).Thoughts)
            {
                if (thought.ForgottenDateTime.HasValue)
                {
                    forgottenIds.Add(thought.Id);
                }
            }

            ids.ExceptWith(forgottenIds);

            return ids;
        }

        /// <summary>
        /// Unions the sets of all given tags and passes the union to `GetOtherThoughtIds` as the
        /// set to exclude.
        /// </summary>
        private HashSet<Guid> GetIdsOutsideTags(__x___x_x__x_x_xx_x_x_ brain, List<Guid> tagIds)
        {
            HashSet<Guid> ids = null;
            foreach (Guid tagId in tagIds)
            {
                HashSet<Guid> taggedIds = _xxx___xxx_xx__xx__xxx(brain, tagId, true, false, false).Item;
                if (ids == null)
                {
                    ids = taggedIds;
                    continue;
                }
                ids.UnionWith(taggedIds);
            }

            // With an empty tag list, no set was assigned, so an empty exclusion set is passed
            // instead of null.
            if (ids == null)
            {
                ids = new HashSet<Guid>();
            }

            return GetOtherThoughtIds(brain, ids);
        }

        /// <summary>
        /// Passes `excludedIds` to the connection query; on failure it returns an empty set rather
        /// than null, unless a debugger is attached.
        /// </summary>
        private HashSet<Guid> GetOtherThoughtIds(__x___x_x__x_x_xx_x_x_ brain, HashSet<Guid> excludedIds)
        {
            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
            {
                try
                {
                    return connection._xxx_x__xxxxx_x__xx_xxx(excludedIds);
                }
                catch (Exception e)
                {
                    __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(__x__x____x__x___x___x.UNABLE_TO_RETRIEVE_FORGOTTEN_IDS, e), 5900);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    return new HashSet<Guid>();
                }
            }
        }

        /// <summary>
        /// Selects the connection query by `dateFilterType`, always passing the same range and
        /// forgotten filter.
        /// </summary>
        private HashSet<Guid> GetIdsInDateRange(__x___x_x__x_x_xx_x_x_ brain, DateTime fromDate, DateTime toDate, __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx dateFilterType, __xxxx___x_xx___x_xx_xx_._xx_____xxxx_xxxx__x_xxx forgottenFilter, HashSet<Guid> additionalCreatedIds)
        {
            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
            {
                try
                {
                    HashSet<Guid> ids = null;
                    if (dateFilterType == __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.LastSaved)
                    {
                        // For `LastSaved`, the result is the union of two queries over the same
                        // range.
                        ids = connection._x____xxx___x__x_xxx_x(fromDate, toDate, forgottenFilter);
                        HashSet<Guid> sameTimeIds = connection._x_x__x__x___x_x_xxxxx_x(fromDate, toDate, forgottenFilter);
                        ids.UnionWith(sameTimeIds);
                    }
                    else if (dateFilterType == __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.LastModified)
                    {
                        ids = connection.__xxx_x_x___x_x_x__(fromDate, toDate, forgottenFilter);
                    }
                    else if (dateFilterType == __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.Creation)
                    {
                        ids = connection._x__x_x_x_xxxx_xx___x_xx(fromDate, toDate, forgottenFilter);
                        // For `Creation`, the caller's `additionalCreatedIds` are added to the
                        // queried set.
                        ids.UnionWith(additionalCreatedIds);
                    }
                    else
                    {
                        // Any other filter type throws inside the try block, so it is logged and
                        // ends with null, or is rethrown under a debugger.
                        throw new Exception(__x__x____x__x___x___x.UNEXPECTED_DATE_FILTER_TYPE + dateFilterType.ToString());
                    }

                    return ids;
                }
                catch (Exception e)
                {
                    __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(__x__x____x__x___x___x.__xxxx_x_x__x___x_xx_x_x, e), 5928);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Combines location, tag and date filters into one id set. Each filter that is present
        /// either replaces the set, when no earlier filter applied, or intersects with it.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx __x__xx__xx_x_x__x_xx_xx(__x___x_x__x_x_xx_x_x_ brain, Guid requestId, List<Guid> locationIds, List<Guid> includedTagIds, List<Guid> excludedTagIds, DateTime fromDate, DateTime toDate, __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx dateFilterType, int maxCount, __xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ sortKind, __xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx resultKind, string filterText, HashSet<Guid> additionalCreatedIds)
        {
            // When this brain flag is false, the method returns the result from
            // `__xxx_xxx___x______xx_` without querying anything.
            if (!brain.__x___xxxxxxx_x_x_x__)
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxx_xxx___x______xx_();
            }
            try
            {
                HashSet<Guid> ids = new HashSet<Guid>();
                foreach (Guid locationId in locationIds)
                {
                    // This special location id stands for the tag ids themselves rather than for
                    // one item.
                    if (locationId == ___xx_xxx__xxx_x_x_xxx_x)
                    {
                        HashSet<Guid> tagIds = GetTagIds(brain);
                        ids.UnionWith(tagIds);
                        continue;
                    }

                    _xxxxxxxxxxx__x__x_x_x_._x__x___x_x_x___xx_x__x thoughtResponse = _xx_x__xx_x___xx_xxxx__x(brain, locationId);
                    // A location that resolves to an item contributes its collected children; any
                    // other location contributes the ends of its links.
                    if (thoughtResponse.IsSuccess() && thoughtResponse.Thought != null)
                    {
                        var instanceIds = CollectInstanceIds(brain, locationId);
                        ids.UnionWith(instanceIds);
                        continue;
                    }

                    HashSet<Guid> linkedIds = GetLinkedThoughtIds(brain, locationId);
                    ids.UnionWith(linkedIds);
                }

                if (includedTagIds.Count > 0 || excludedTagIds.Count > 0)
                {
                    // When this special id is among the included tags, the result is the ids
                    // outside every existing tag, and `excludedTagIds` and the other included tags
                    // are not used.
                    if (includedTagIds.Contains(__x__x___xx_xxx__xxxx))
                    {
                        _xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____ tagsResponse = _x__x_xx_x_x__x_xxxx_x_(brain);
                        if (!tagsResponse.IsSuccess())
                        {
                            __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(__x__x____x__x___x___x.UNABLE_TO_RETRIEVE_LINKS, tagsResponse.Errors[0]), 5971);
                            // Failure to list the tags ends the whole call with a failure result
                            // built from a null error list.
                            return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxxx_xx_xxxxx_xx_x__(default(List<string>));
                        }

                        List<Guid> allTagIds = (from thought in tagsResponse.Thoughts
                                                select thought.Id).ToList();
                        HashSet<Guid> untaggedIds = GetIdsOutsideTags(brain, allTagIds);
                        // With no locations, the tag result becomes the set; otherwise it narrows
                        // the location ids. For example, locations {1,2,5} and tag ids {2,5,7}
                        // give {2,5}.
                        if (locationIds.Count == 0)
                        {
                            ids = untaggedIds;
                        }
                        else
                        {
                            ids.IntersectWith(untaggedIds);
                        }
                    }
                    else
                    {
                        HashSet<Guid> taggedIds = GetIdsInAllTags(brain, includedTagIds, excludedTagIds);
                        if (locationIds.Count == 0)
                        {
                            ids = taggedIds;
                        }
                        else
                        {
                            ids.IntersectWith(taggedIds);
                        }
                    }
                }

                // The date filter applies only when a non-default type is given and at least one
                // bound differs from `DateTime.MinValue`, so a single bound is enough to enable
                // it.
                if (dateFilterType != default(__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx) && (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
                {
                    var datedIds = GetIdsInDateRange(brain, fromDate, toDate, dateFilterType, __xxxx___x_xx___x_xx_xx_._xx_____xxxx_xxxx__x_xxx.OnlyNotForgotten, additionalCreatedIds);
                    // The dated ids replace the set only when no location or tag filter applied;
                    // otherwise they intersect with it.
                    if (locationIds.Count == 0 && includedTagIds.Count == 0 && excludedTagIds.Count == 0)
                    {
                        ids = datedIds;
                    }
                    else
                    {
                        ids.IntersectWith(datedIds);
                    }
                }
                else if (locationIds.Count == 0 && includedTagIds.Count == 0 && excludedTagIds.Count == 0)
                {
                    // With no filters at all, an empty exclusion set is passed, so the result is
                    // whatever `GetOtherThoughtIds` returns for that set.
                    ids = GetOtherThoughtIds(brain, new HashSet<Guid>());
                }

                // All branches meet here; the id set is handed to the shared builder together with
                // count, sort, result-kind and text options.
                return _x_xx__xxxxx_x_x_x__xxx(brain, requestId, maxCount, sortKind, resultKind, filterText, ids);
            }
            catch (Exception e)
            {
                // Any exception escaping the steps above ends in a failure result built from a
                // null error list, unless a debugger is attached.
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(__x__x____x__x___x___x.UNABLE_TO_RETRIEVE_LOCATIONS, e), 6011);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxxx_xx_xxxxx_xx_x__(default(List<string>));
            }
        }

        /// <summary>
        /// Returns the connection's id set, or null on failure when no debugger is attached.
        /// </summary>
        private HashSet<Guid> GetForgottenLinkIds(__x___x_x__x_x_xx_x_x_ brain)
        {
            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
            {
                try
                {
                    return connection._xx___x_xx_xxx___x_xx__x();
                }
                catch (Exception e)
                {
                    __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(__x__x____x__x___x___x.UNABLE_TO_RETRIEVE_FORGOTTEN_LINKS, e), 6025);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Starts from the connection's search by history kind, text and limit, optionally
        /// intersects the result with the date range, and passes the set to the same builder as the
        /// location filter.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx _____x_xx_xxxx_x_xx____(__x___x_x__x_x_xx_x_x_ brain, Guid requestId, __xxxx___x_xx___x_xx_xx_._xxx_x__x_x_xx___x_xx_xx historyKind, string searchText, int searchLimit, DateTime fromDate, DateTime toDate, __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx dateFilterType, int maxCount, __xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ sortKind, __xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx resultKind, string filterText, HashSet<Guid> additionalCreatedIds)
        {
            if (!brain.__x___xxxxxxx_x_x_x__)
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxx_xxx___x______xx_();
            }

            try
            {
                HashSet<Guid> ids = new HashSet<Guid>();
                using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
                {
                    ids = connection.__xx_xxx_x_x_xx_xxx____(historyKind, searchText, searchLimit);
                }

                // Uses the same date test as the location filter, but always intersects, because
                // the search result is the starting set.
                if (dateFilterType != default(__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx) && (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
                {
                    var datedIds = GetIdsInDateRange(brain, fromDate, toDate, dateFilterType, __xxxx___x_xx___x_xx_xx_._xx_____xxxx_xxxx__x_xxx.OnlyNotForgotten, additionalCreatedIds);
                    ids.IntersectWith(datedIds);
                }

                return _x_xx__xxxxx_x_x_x__xxx(brain, requestId, maxCount, sortKind, resultKind, filterText, ids);
            }
            catch (Exception e)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(__x__x____x__x___x___x.UNABLE_TO_RETRIEVE_THOUGHTS, e), 6056);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx>.__xxxx_xx_xxxxx_xx_x__(default(List<string>));
            }
        }
    }
}
