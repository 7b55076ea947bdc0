/*
 * Gathers a selection of notes (thoughts) with the links, tags, types, link types and attachments
 * that reach from them, and splits the selection into linked groups. A breadth-first walk runs
 * over the selected ids. Each note's details supply its links, tags and type. Tag, type and
 * link-type trees and the tag and type link lists are loaded lazily and shared across the walk. A
 * second pass fetches attachments for every collected object, and the groups are then copied into
 * the result.
 */
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
    using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
    using System;
    using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx;
    using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
    using WelreLio.___x_xxx_x__x_x_____xxx;
    using System.Collections.Generic;
    using System.Linq;

    public partial class __xxxx_x_x_xx_x_xx_x___
    {
        /// <summary>
        /// The first argument is the context for every lookup and is stored on the result, along
        /// with the given id list. A null list makes the method compute the selection from the
        /// context. An empty list selects nothing: the walk never runs and an empty success is
        /// returned. The bool limits which links are followed. A failed attachment lookup ends the
        /// method with an error response instead of the partial result.
        /// </summary>
        public LogicGenericResponse<_xx_xx__xxxx________xxxx> _x__xxx__x_x_x_xx__xxxx(_x_x______x_x__xx_xxx__ ___x_x__xxx___x_x_xx___, Guid __x_xx_x_x_x___x_x_, List<Guid> _x__xx_x__xxxx__x__x_xxx, bool _x_x_____x________x_xx)
        {
            _xx_xx__xxxx________xxxx result = new _xx_xx__xxxx________xxxx();
            result.___xx_x_xx__xxxxx___x = _x__xx_x__xxxx__x__x_xxx;
            result._x__x_x_____x_xx_xxx_x = ___x_x__xxx___x_x_xx___;
            HashSet<Guid> selectedIds = null;
            if (_x__xx_x__xxxx__x__x_xxx != null)
            {
                // Copying into a set makes duplicate ids count once and keeps the membership
                // checks used when queueing neighbours cheap.
                selectedIds = new HashSet<Guid>(_x__xx_x__xxxx__x__x_xxx);
            }
            if (selectedIds == null)
            {
                // The selection comes from two helper calls on the context, with the inner call's
                // result passed to the outer one.
                selectedIds = this.__xx___x__xx_xx__xxx_x__(___x_x__xxx___x_x_xx___, this._x____x_x_x_x__xxx_xx(___x_x__xxx___x_x_xx___));
            }
            // remainingIds shrinks as ids are visited. selectedIds stays whole because it bounds
            // which neighbours may join a group and which archived items survive the final filter.
            HashSet<Guid> remainingIds = new HashSet<Guid>(selectedIds);
            List<__x_xxxx__x_xx_x_xx___x> tagLinks = null;
            _xx____x____x_xxxx_x_xx<__xx_xxxxxxxxx_xxxx_xxxx, Guid> tagTree = null;
            List<__x_xxxx__x_xx_x_xx___x> typeLinks = null;
            _xx____x____x_xxxx_x_xx<__xx_xxxxxxxxx_xxxx_xxxx, Guid> typeTree = null;
            _xx____x____x_xxxx_x_xx<__x_xxxx__x_xx_x_xx___x, Guid> linkTypeTree = null;
            // Each group is keyed by a fresh Guid and maps note id to note.
            Dictionary<Guid, Dictionary<Guid, __xx_xxxxxxxxx_xxxx_xxxx>> clusters = new Dictionary<Guid, Dictionary<Guid, __xx_xxxxxxxxx_xxxx_xxxx>>();
            Queue<Guid> queue = new Queue<Guid>();
            // All selected notes are loaded in one call and checked with Succeeded before use.
            __x_xx__xx_xxx____x___ thoughtsResult = this.___x_x__x___xxxxxx_xxxx_(___x_x__xxx___x_x_xx___, selectedIds, true);
            thoughtsResult.Succeeded();
            // These are the seeds for new groups: unarchived notes, newest update first, so each
            // group starts at its most recently updated member. Archived notes never seed a group
            // but can still be reached through links.
            List<__xx_xxxxxxxxx_xxxx_xxxx> candidates = (from x in thoughtsResult.Thoughts
                where x.Archived == null
                orderby x.UpdatingDateTime descending
                select x).ToList<__xx_xxxxxxxxx_xxxx_xxxx>();
            // empty holds the key of the group being filled. Guid.Empty is replaced before first
            // use, because the first pass always finds the queue empty and opens a group.
            Guid empty = Guid.Empty;
            // With selected A, B and C, where only A and B are linked, A seeds a group and queues
            // B. When the queue runs dry, C seeds a second group, giving {A, B} and {C}.
            while ((queue.Count > 0) || (remainingIds.Count > 0))
            {
                Guid currentId;
                _x_x____xxx_xxx__x__x_x details;
                HashSet<Guid> linkTypeIds;
                __xx_xxxxx_x___x_xx__x__ attachmentsResult;
                if (queue.Count > 0)
                {
                    currentId = queue.Dequeue();
                }
                else
                {
                    // If no unarchived remaining note exists, for example only archived or
                    // unloaded ids are left, an arbitrary remaining id is taken so the loop still
                    // drains remainingIds.
                    __xx_xxxxxxxxx_xxxx_xxxx candidate = candidates.FirstOrDefault<__xx_xxxxxxxxx_xxxx_xxxx>(x => remainingIds.Contains(x.Id));
                    if (candidate == null)
                    {
                        currentId = remainingIds.First<Guid>();
                    }
                    else
                    {
                        currentId = candidate.Id;
                    }
                    // Each new group gets its own random key, so keys never clash.
                    empty = Guid.NewGuid();
                    clusters.Add(empty, new Dictionary<Guid, __xx_xxxxxxxxx_xxxx_xxxx>());
                }
                // An id with no loaded note is still removed from remainingIds but adds nothing,
                // which keeps the loop finite.
                __xx_xxxxxxxxx_xxxx_xxxx currentThought = thoughtsResult.Thoughts.SingleOrDefault<__xx_xxxxxxxxx_xxxx_xxxx>(x => x.Id == currentId);
                remainingIds.Remove(currentId);
                if (currentThought != null)
                {
                    // Adding the note to its group before following links stops its neighbours
                    // from queueing it again.
                    clusters[empty].Add(currentId, currentThought);
                    // Of the four flags only the second is set; the details supply this note's
                    // links, tags and type.
                    _x__xx_x___xx___xxxx___ detailsResult = this._x__xxxxx__xx_____xx____(___x_x__xxx___x_x_xx___, currentThought.Id, false, true, false, false);
                    detailsResult.Succeeded();
                    details = detailsResult.Data;
                    linkTypeIds = new HashSet<Guid>();
                    // A link counts whichever end the note sits on.
                    foreach (__x_xxxx__x_xx_x_xx___x item in details._x_xxx_x_x_xx__xxxxx_.Where(x => (x.ThoughtIdA == currentThought.Id) || (x.ThoughtIdB == currentThought.Id)))
                    {
                        // When the bool is false every link passes. When it is true only the four
                        // listed meanings pass, and only those links can pull neighbours into the
                        // group.
                        if (!_x_x_____x________x_xx || (item.Meaning == __xx_x_xxx___xxx___xx_._x_xxx__x_xxx__xxxx) || (item.Meaning == __xx_x_xxx___xxx___xx_.__xx_x__xxx_x_xxx_x) || (item.Meaning == __xx_x_xxx___xxx___xx_._x_x_xxxxx_x_xx__xxx___x) || (item.Meaning == __xx_x_xxx___xxx___xx_._xx____x____xxxxx_xx_xx))
                        {
                            // A link may already have been collected through a tag or type chain,
                            // so it is still followed and counted for link types. The cluster and
                            // queue checks stop a neighbour from being queued twice.
                            result.__x__x____x____x_x_xx__.Add(item);
                            // Only selected neighbours are queued, so links to unselected notes
                            // are recorded but never widen a group.
                            if ((item.ThoughtIdA == currentThought.Id) && selectedIds.Contains(item.ThoughtIdB) && !clusters[empty].ContainsKey(item.ThoughtIdB) && !queue.Contains(item.ThoughtIdB))
                            {
                                queue.Enqueue(item.ThoughtIdB);
                            }
                            else if ((item.ThoughtIdB == currentThought.Id) && selectedIds.Contains(item.ThoughtIdA) && !clusters[empty].ContainsKey(item.ThoughtIdA) && !queue.Contains(item.ThoughtIdA))
                            {
                                queue.Enqueue(item.ThoughtIdA);
                            }
                            // A link with no type, or with an empty type id, contributes no link
                            // type.
                            if (item.TypeId.HasValue && (item.TypeId.Value != Guid.Empty))
                            {
                                linkTypeIds.Add(item.TypeId.Value);
                            }
                        }
                    }
                    foreach (__xx_xxxxxxxxx_xxxx_xxxx tag in details._x__xxxxx___xxx__xxxxx_)
                    {
                        result.__xx_x__x____x__xx_____.Add(tag);
                        // The trees and link lists are fetched at most once, on first need, and
                        // reused for every later note.
                        if (tagTree == null)
                        {
                            LogicGenericResponse<_xx____x____x_xxxx_x_xx<__xx_xxxxxxxxx_xxxx_xxxx, Guid>> tagTreeResult = this.__xxx_x_xxxxx____x_x_xxx(___x_x__xxx___x_x_xx___, _xxx_xxxxxx_x__xx_x_x_x.Tag);
                            tagTreeResult.Succeeded();
                            tagTree = tagTreeResult.Item;
                        }
                        if (tagLinks == null)
                        {
                            // The connection is opened only to read all links of the tag meaning
                            // and is disposed right after.
                            using (__xx_xxxxxx__xx_x_x____ connection = this._x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(___x_x__xxx___x_x_xx___))
                            {
                                tagLinks = connection.___xxx__x_x_xx_xx_x_x_xx(__xx_x_xxx___xxx___xx_.__xx_x__xxx_x_xxx_x);
                            }
                        }
                        // For each node the tree returns for this tag, links of the tag meaning
                        // that touch the node's note are added, and so is the note itself.
                        foreach (_xx____x____x_xxxx_x_xx<__xx_xxxxxxxxx_xxxx_xxxx, Guid> node in tagTree._xxxxxx__xxxxxx_x_x__x(tag.Id).__xx__xxxxx__x_____xx__x())
                        {
                            foreach (__x_xxxx__x_xx_x_xx___x item in tagLinks.FindAll(x => (x.ThoughtIdA == node.__x___x_x_xxxx___xxx_xx.Id) || (x.ThoughtIdB == node.__x___x_x_xxxx___xxx_xx.Id)))
                            {
                                result.__x__x____x____x_x_xx__.Add(item);
                            }
                            result.__xx_x__x____x__xx_____.Add(node.__x___x_x_xxxx___xxx_xx);
                        }
                    }
                    // The type branch repeats the tag steps with the type tree and links of the
                    // type meaning, for the one type the details report.
                    if (details.____x____xx____xxx_xx_x != null)
                    {
                        result.__xx_x__x____x__xx_____.Add(details.____x____xx____xxx_xx_x);
                        if (typeTree == null)
                        {
                            LogicGenericResponse<_xx____x____x_xxxx_x_xx<__xx_xxxxxxxxx_xxxx_xxxx, Guid>> typeTreeResult = this.__xxx_x_xxxxx____x_x_xxx(___x_x__xxx___x_x_xx___, _xxx_xxxxxx_x__xx_x_x_x.Type);
                            typeTreeResult.Succeeded();
                            typeTree = typeTreeResult.Item;
                        }
                        if (typeLinks == null)
                        {
                            using (__xx_xxxxxx__xx_x_x____ connection = this._x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(___x_x__xxx___x_x_xx___))
                            {
                                typeLinks = connection.___xxx__x_x_xx_xx_x_x_xx(__xx_x_xxx___xxx___xx_._xx____x____xxxxx_xx_xx);
                            }
                        }
                        foreach (_xx____x____x_xxxx_x_xx<__xx_xxxxxxxxx_xxxx_xxxx, Guid> node in typeTree._xxxxxx__xxxxxx_x_x__x(details.____x____xx____xxx_xx_x.Id).__xx__xxxxx__x_____xx__x())
                        {
                            foreach (__x_xxxx__x_xx_x_xx___x item in typeLinks.FindAll(x => (x.ThoughtIdA == node.__x___x_x_xxxx___xxx_xx.Id) || (x.ThoughtIdB == node.__x___x_x_xxxx___xxx_xx.Id)))
                            {
                                result.__x__x____x____x_x_xx__.Add(item);
                            }
                            result.__xx_x__x____x__xx_____.Add(node.__x___x_x_xxxx___xxx_xx);
                        }
                    }
                    // Only link types of this note's own links are resolved here.
                    if (linkTypeIds.Count > 0)
                    {
                        if (linkTypeTree == null)
                        {
                            // The link-type tree is loaded only once some note actually has typed
                            // links.
                            LogicGenericResponse<_xx____x____x_xxxx_x_xx<__x_xxxx__x_xx_x_xx___x, Guid>> linkTypeTreeResult = this.___x_xxxx_xx_xxx_x_xx(___x_x__xxx___x_x_xx___);
                            linkTypeTreeResult.Succeeded();
                            linkTypeTree = linkTypeTreeResult.Item;
                        }
                        foreach (Guid guid in linkTypeIds)
                        {
                            _xx____x____x_xxxx_x_xx<__x_xxxx__x_xx_x_xx___x, Guid> linkTypeNode = linkTypeTree._xxxxxx__xxxxxx_x_x__x(guid);
                            // Type ids missing from the tree are skipped.
                            if (linkTypeNode != null)
                            {
                                result._x_x_x_x__xxxxxx___xx.Add(linkTypeNode.__x___x_x_xxxx___xxx_xx);
                                foreach (_xx____x____x_xxxx_x_xx<__x_xxxx__x_xx_x_xx___x, Guid> item in linkTypeNode.__xx__xxxxx__x_____xx__x())
                                {
                                    result._x_x_x_x__xxxxxx___xx.Add(item.__x___x_x_xxxx___xxx_xx);
                                }
                            }
                        }
                    }
                    // These are the current note's own attachments; the objects collected for it
                    // are handled after the walk.
                    attachmentsResult = this._xxxx__x__x_xxxx_xx__x_x(___x_x__xxx___x_x_xx___, currentThought.Id, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.__xxx_xx____x__x_xx__xxx);
                    // Any error aborts the whole call, dropping everything gathered so far.
                    if (attachmentsResult.HasAnyErrors())
                    {
                        return LogicResponse<LogicGenericResponse<_xx_xx__xxxx________xxxx>>.CreateErrorResponse(attachmentsResult.Errors);
                    }
                    foreach (_x__xx_x_x_x_xxx_x______ item in attachmentsResult.Data.Attachments)
                    {
                        result.__xx_xxx_xxxx________.Add(item);
                    }
                }
            }
            // Archived items picked up through tags, types or links are dropped unless they were
            // selected themselves.
            result.__xx_x__x____x__xx_____.RemoveWhere(x => (x.Archived != null) && !selectedIds.Contains(x.Id));
            HashSet<Guid> thoughtIds = new HashSet<Guid>();
            HashSet<Guid> objectIds = new HashSet<Guid>();
            // thoughtIds is taken after the filter, so attachments are fetched only for the notes
            // that were kept.
            thoughtIds.UnionWith(from x in result.__xx_x__x____x__xx_____ select x.Id);
            objectIds.UnionWith(thoughtIds);
            objectIds.UnionWith(from x in result.__x__x____x____x_x_xx__ select x.Id);
            objectIds.UnionWith(from x in result._x_x_x_x__xxxxxx___xx select x.Id);
            foreach (Guid guid in objectIds)
            {
                // Notes are queried with the Whole meaning; links and link types are queried with
                // the Attachment meaning.
                _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ meaning = thoughtIds.Contains(guid) ? _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Whole : _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Attachment;
                __xx_xxxxx_x___x_xx__x__ objectAttachments = this._xxxx__x__x_xxxx_xx__x_x(___x_x__xxx___x_x_xx___, guid, meaning);
                // As in the walk, one failed lookup returns an error response instead of the
                // result.
                if (objectAttachments.HasAnyErrors())
                {
                    return LogicResponse<LogicGenericResponse<_xx_xx__xxxx________xxxx>>.CreateErrorResponse(objectAttachments.Errors);
                }
                foreach (_x__xx_x_x_x_xxx_x______ item in objectAttachments.Data.Attachments)
                {
                    result.__xx_xxx_xxxx________.Add(item);
                }
            }
            // A group opened for an id with no loaded note stays empty and is still added as an
            // empty set.
            foreach (KeyValuePair<Guid, Dictionary<Guid, __xx_xxxxxxxxx_xxxx_xxxx>> cluster in clusters)
            {
                HashSet<__xx_xxxxxxxxx_xxxx_xxxx> clusterThoughts = new HashSet<__xx_xxxxxxxxx_xxxx_xxxx>();
                foreach (KeyValuePair<Guid, __xx_xxxxxxxxx_xxxx_xxxx> entry in cluster.Value)
                {
                    clusterThoughts.Add(entry.Value);
                }
                result.__xx__x_______x_xxx____.Add(clusterThoughts);
            }
            // The result returned here holds the collected objects, attachments and groups.
            return LogicGenericResponse<_xx_xx__xxxx________xxxx>.CreateSuccessWithItem(result);
        }
    }
}
