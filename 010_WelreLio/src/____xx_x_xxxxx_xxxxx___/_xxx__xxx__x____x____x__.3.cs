/*
 * Holds entity-level operations of an abstract partial class: loading a note and running link
 * processing on it, rewriting attachment file references in entity content, looking up thoughts by
 * name, and graph queries over the current selection. The path search expands from both selected
 * items at once, one step on each side per round, and recurses through the points where the two
 * sides meet to collect ids to select. The common-relation query intersects one traversal per
 * selected item. Failed service responses come back as null, an error response or a user message,
 * while the content rewrite throws when neither lookup finds the id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x;
using WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__;

namespace WelreLio.____xx_x_xxxxx_xxxxx___;

public abstract partial class _xxx__xxx__x____x____x__
{
    /// <summary>
    /// An empty id falls back to the Id of a current object, and the type becomes 2. Only type 1
    /// and 2 notes get their text converted and link-processed, and the converted text is written
    /// back into the returned note. A failed lookup returns the failed note unchanged.
    /// </summary>
    public ___xx_xx____xxxx_xx_xxx_ _x_xxx_x_x_x_xxxx_x___(Guid entityId, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x entityType, bool persistChanges, bool allowRemote, bool processLinks, string context)
    {
        if (entityId == default(Guid))
        {
            // Both fields must be set before the fallback can be used. Otherwise the method
            // returns an error response instead of looking up a note for an empty id.
            if (_x____x_x___x_x____x_x__ is null || ___xx_xxxxxxxx_xx__x__ is null)
            {
                return ResponseBase<___xx_xx____xxxx_xx_xxx_>.CreateError(new[] { _xx__x_xxxxx_x_x_____x_x("{^R1,:-@\t\u0001\u0001\\ñïðüæ", "") });
            }
            entityId = ((_xx___x_xxx_______x_x__)___xx_xxxxxxxx_xx__x__).Id;
            entityType = (__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x)2;
        }
        ___xx_xx____xxxx_xx_xxx_ note = ____x_x___x___xx___x____.___x_xxxx__x_xx_xx____xx(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, entityId, entityType);
        if (((ResponseBase<___xx_xx____xxxx_xx_xxx_>)note).Succeeded())
        {
            if (note.NoteType == (____x____xx_xxxxxx____)1 || note.NoteType == (____x____xx_xxxxxx____)2)
            {
                string text = _x_xx_x_xx_x_x_xx_xxx_x_.___xx__x__xxxxx_x__x__(note.Notes);
                // The link pass runs only when the caller asks for it and the shown flag is off.
                // It rewrites text through the ref argument, and its result decides whether the
                // text is stored again.
                if (processLinks && !_xxxxxx_x__xxxxxxxx_xxx_._x____x_x__x__xx_x_x__x)
                {
                    // Remote access stays allowed only if the caller allowed it and the shown flag
                    // is false. Both sides of & are always evaluated.
                    allowRemote = !___xx_xxxxxxxx_x_x____x.__xxx_xx__x___x__xx__x_ & allowRemote;
                    if (___x__x_x_x_x_xx_xxxxx__(entityId, entityType, ref text, persistChanges, allowRemote, context))
                    {
                        _xx_x_xx_x__x__x_____x_(entityId, entityType, text, persistChanges, note.NoteType);
                    }
                }
                note.___xxxxx___xx_xx_x___x(text);
            }
        }
        return note;
    }

    /// <summary>
    /// The thought lookup is tried first, then the link lookup, and the entity type passed on is 2
    /// or 3 to match. The author and modified outputs are discarded, and an id matching neither
    /// lookup throws.
    /// </summary>
    public string ___x_x_x__x_xxxx__x___x(Guid entityId)
    {
        string content = "";
        string author;
        DateTime modified;
        if (_xx_xxxx_xx__x__x_xx_xx_(entityId).Thought is not null)
        {
            content = ____x____x_x_____x_x_xx_(entityId, (__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x)2, out author, out modified, true);
        }
        else if (_xxxxxx__xxxx___x__x_xx(entityId, true).Link is not null)
        {
            content = ____x____x_x_____x_x_xx_(entityId, (__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x)3, out author, out modified, true);
        }
        else
        {
            throw new Exception(_xx__x_xxxxx_x_x_____x_x("¡\u0095bh}}?RB\u0014]+'4w*\r\u0003\u0006\u001Déü¯ùï\u0084ÇÛ×«ç¹¼¨\u008BÊ\u0082\u0097uumpUG\u0010\u0011", "\u009DêpûÖÙ") + $"{entityId}" + _xx__x_xxxxx_x_x_____x_x("¢", ""));
        }
        // Each file in the entity's directory has its file-name reference in the content replaced
        // by a path built from two shared values and the same file name. ToList collects the
        // directory listing before any replacement is made.
        foreach (string file in Directory.EnumerateFiles(_x_x__x_x__xx_x_x_xxx___(entityId)).ToList())
        {
            content = content.Replace(_xx__x_xxxxx_x_x_____x_x("}\u000F`ZH&9~", "") + Path.GetFileName(file), _xx__x_xxxxx_x_x_____x_x("dh", "s\u0013BpµE") + ___x_____x__x__xxxxx__xx._xxxxxxx_xx__xx___x__x_ + _xx__x_xxxxx_x_x_____x_x("\u0016", "ÎÉ¡þ0") + ___x_____x__x__xxxxx__xx._xx_xx____xx_xxxx__xxxx_ + _xx__x_xxxxx_x_x_____x_x("h", "8F:\u008E\u0014c%Z4»") + Path.GetFileName(file));
        }
        return content;
    }

    /// <summary>
    /// A failed query is converted into a failed response of the list type, so callers check one
    /// response kind. On success only the Attachments of the response data are returned.
    /// </summary>
    protected _____xx_xxx__x__x_xx_x<List<__xx___xxxx__xx__xxxxxx>> _x__x_x_x___xxxx___xx_x()
    {
        ___xxx_xx_x__xxx_____x_ response = ____x_x___x___xx___x____.__x___xx_xx_x__xxx__x(__xx_xx_xxxxx___xx_xxx__, (__x___x__xx_x_xx_xx_xxxx)1, ___x_____x__x__xxxxx__xx._xx__x_x_x_x_xx___x__xx(____x____xx_xxxxxx____.Resources));
        if (((ResponseBase<___xxx_xx_x__xxx_____x_>)response).Failed())
        {
            return ((ResponseBase<___xxx_xx_x__xxx_____x_>)response)._xx__x____x__x___xx___<_____xx_xxx__x__x_xx_x<List<__xx___xxxx__xx__xxxxxx>>>();
        }
        return _____xx_xxx__x__x_xx_x<List<__xx___xxxx__xx__xxxxxx>>._xx__x__x_____xx_xx__xx_(response.Data.Attachments);
    }

    /// <summary>
    /// The search waits synchronously inside Task.Run, so the awaited continuation runs on the
    /// thread pool and not on the caller's synchronization context. Only a result of kind 1 that
    /// holds a thought whose compared string equals name with ordinal == is returned. The first
    /// match wins, and null means there was no exact match.
    /// </summary>
    public _xxxx_____xx____xxx _xx___xx_xxx___xxxxxx_x(string name, int maxResults = 100)
    {
        List<__x_xx_x_xx__x__x__xx___> results = null;
        Task.Run(async () =>
        {
            var found = await _xx_xxx_xxxx_xx__xxxx_xx.__xxx__xxxx_xx_xx_x_x__x(_xx_xxx_xxxx_xx__xxxx_xx.___xx_x_x_x__xxxxxx_xxx_(name), 100, this, null, null, (____xx_x_x_x__xx_xxx___)1, default(bool?));
            results = found.__x_x__xx_xxx_x_x_xx__;
        }).GetAwaiter().GetResult();
        foreach (__x_xx_x_xx__x__x__xx___ result in results)
        {
            if (result.___x___x__xx_xxx_xx_xxx == (__xxx___x__xx__xxx___x)1 && result.___xx__x_____xxx_x__xxx != null && result.___xx__x_____xxx_x__xxx is _xxxx_____xx____xxx)
            {
                _xxxx_____xx____xxx thought = result.___xx__x_____xxx_x__xxx as _xxxx_____xx____xxx;
                if (thought.___x__xx____xxxxx_xxxx == name)
                {
                    return thought;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// This is a direct lookup by name. It yields the response's thought on success and null on any
    /// failure.
    /// </summary>
    public _xxxx_____xx____xxx _xxxx_x_x__x____x___x__x(string name)
    {
        _x_x____x__xxxxx_xx___x_ response = ____x_x___x___xx___x____._xx_x___x_x_xx___xx_xxx_(__xx_xx_xxxxx___xx_xxx__, name, _xxx____x_xx_x___xx__xx_, _____xxxxxx__xxx____x__);
        if (((ResponseBase<_x_x____x__xxxxx_xx___x_>)response).Succeeded())
        {
            return response.Thought;
        }
        return null;
    }

    public void __x_x_x__xxxxx____x____()
    {
        // The command needs exactly two selected items. Any other count shows a message with code
        // 1208 and stops.
        if (___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.Count != 2)
        {
            _xxx___x___x____x_xx_x__.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("", "°\u001EØ³¡"), Array.Empty<object>()), 1208);
            return;
        }
        int distance;
        // Search depth is capped at 8, which is also the number shown in the not-found message.
        // FindConnectingPath returns an empty list only when the two sides never met, because a
        // meeting always adds the start and end ids.
        List<Guid> path = FindConnectingPath(___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.ElementAt(0), ___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.ElementAt(1), 8, out distance);
        if (path.Count == 0)
        {
            ______x______xx_x_____xx notFoundMessage = ______x______xx_x_____xx.__x_x__x______x_x_xxxxxx(__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("i$$*5)4\n\u0006\u0011ÂâúâùÆÄ\u009FöÐ\u0096¬\u00A0³¤\u0086\u0085\u0099\u009AQd`sKGs[W&' ", "ÔµÍáÔR\u0014²\u0010v"), new[] { 8.ToString(_xx__x_xxxxx_x_x_____x_x("ã\u0084", "tÚ\u0080Ý@øh\u0007")) }), ____x_xx___xx_xxx_xxxx_, (______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx)4, (___xxxx_xxx__x_xxx_x_xx)0);
            _x__xxx___xxx_x__x__x_.__x__xx___xx______xx_x(notFoundMessage);
            return;
        }
        ______x______xx_x_____xx foundMessage = ______x______xx_x_____xx.__x_x__x______x_x_xxxxxx(__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("zU[[&8\u0003;\u0015\0-\u0013\tóî÷÷\u008E÷ÏÁÔ\u0085¥¤¶»«\u0088\u0087\u0088bmt", "¤¶D\u0089ï"), new[] { distance.ToString(_xx__x_xxxxx_x_x_____x_x("©Þ", "")) }), ____x_xx___xx_xxx_xxxx_, (______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx)4, (___xxxx_xxx__x_xxx_x_xx)0);
        _x__xxx___xxx_x__x__x_.__x__xx___xx______xx_x(foundMessage);
        // The returned ids are a set of nodes to select, not an ordered route, and may contain
        // repeats.
        ___x__x_x__x_x_x_x__x_._xxxx___x_xxxx___xxxx__x(path, true);
    }

    /// <summary>
    /// This is a two-sided breadth-first search. Each round adds both frontiers to their visited
    /// lists and checks for any shared id, then widens each frontier by parents, children and
    /// jumps. Ids already visited and the ids of two excluded thought collections are removed.
    /// depth grows by 2 per round because both sides step once. Since the cap is tested after the
    /// meeting check, maxDepth 8 still checks depths 0 through 10.
    /// </summary>
    private List<Guid> FindConnectingPath(Guid startId, Guid endId, int maxDepth, out int distance)
    {
        List<Guid> result = new List<Guid>();
        List<Guid> startFrontier = new List<Guid>();
        List<Guid> endFrontier = new List<Guid>();
        List<Guid> startVisited = new List<Guid>();
        List<Guid> endVisited = new List<Guid>();
        List<Guid> meetingPoints = new List<Guid>();
        HashSet<Guid> excluded = new HashSet<Guid>();
        excluded.UnionWith(((_x_xxxx___x_xxx_xx__xx_<_xxxx_____xx____xxx>)_____xx___x____xx____())._x__x_x_xxx_xxx____xx___().Select(thought => ((_xx___x_xxx_______x_x__)thought).Id));
        excluded.UnionWith(((_x_xxxx___x_xxx_xx__xx_<_xxxx_____xx____xxx>)__xxxxx_x_xx__x__xx_xx())._x__x_x_xxx_xxx____xx___().Select(thought => ((_xx___x_xxx_______x_x__)thought).Id));
        int depth = 0;
        bool met = false;
        bool overlapped = false;
        startFrontier.Add(startId);
        endFrontier.Add(endId);
        while (true)
        {
            startVisited.AddRange(startFrontier);
            endVisited.AddRange(endFrontier);
            foreach (Guid id in endVisited)
            {
                if (startVisited.Contains(id))
                {
                    met = true;
                    meetingPoints.Add(id);
                }
            }
            // overlapped means an end-visited id already sits in the newest start frontier but not
            // in the end frontier, so the sides crossed on one edge. For adjacent items s and e,
            // the round at depth 2 finds e in startFrontier only, and the distance becomes 2 - 1 =
            // 1. For s-m-e, m is in both frontiers, so the distance stays 2.
            if (met)
            {
                foreach (Guid id in endVisited)
                {
                    if (startFrontier.Contains(id) && !endFrontier.Contains(id))
                    {
                        overlapped = true;
                        break;
                    }
                }
            }
            if (met || depth > maxDepth)
            {
                break;
            }
            depth += 2;
            startFrontier = __xxx__xxx_x_xx_____x(startFrontier, true, true, true).ToList();
            startFrontier = startFrontier.Except(startVisited).ToList();
            startFrontier = startFrontier.Except(excluded).ToList();
            endFrontier = __xxx__xxx_x_xx_____x(endFrontier, true, true, true).ToList();
            endFrontier = endFrontier.Except(endVisited).ToList();
            endFrontier = endFrontier.Except(excluded).ToList();
        }
        result.AddRange(meetingPoints);
        // When the meeting came at depth 4 or more, each meeting point is joined back to both ends
        // by recursive searches with maxDepth reduced by 2. Their nodes are added and their
        // distances ignored. No meeting means an empty meetingPoints list, so nothing recurses.
        if (depth > 2)
        {
            foreach (Guid meetingId in meetingPoints)
            {
                int innerDistance;
                result.AddRange(FindConnectingPath(startId, meetingId, maxDepth - 2, out innerDistance));
                result.AddRange(FindConnectingPath(endId, meetingId, maxDepth - 2, out innerDistance));
            }
        }
        if (met)
        {
            result.Add(startId);
            result.Add(endId);
            // A start equal to the end meets at depth 0 with no overlap, so the distance is 0. A
            // distance of -1 marks no meeting.
            distance = overlapped ? depth - 1 : depth;
        }
        else
        {
            distance = -1;
        }
        return result;
    }

    /// <summary>
    /// Merges the single-id neighbour sets of all the given ids, and the HashSet drops duplicates.
    /// </summary>
    private HashSet<Guid> __xxx__xxx_x_xx_____x(IEnumerable<Guid> ids, bool includeParents, bool includeChildren, bool includeJumps)
    {
        HashSet<Guid> neighbours = new HashSet<Guid>();
        foreach (Guid id in ids)
        {
            neighbours.UnionWith(__xxx__xxx_x_xx_____x(id, includeParents, includeChildren, includeJumps));
        }
        return neighbours;
    }

    /// <summary>
    /// Keeps only ids reached from every selected item, using a fresh visited set for each item so
    /// traversals share no state. For example, related sets {1,2,3} and {2,3,4} leave {2,3}. The
    /// loop stops early once the intersection is empty, and an empty selection returns an empty
    /// set.
    /// </summary>
    public HashSet<Guid> __xx___xxx_xx_xx___xxx(int depth)
    {
        IReadOnlyList<Guid> selected = ___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx;
        HashSet<Guid> common = new HashSet<Guid>();
        if (selected.Count > 0)
        {
            int index = 0;
            foreach (Guid id in selected)
            {
                HashSet<Guid> visited = new HashSet<Guid>();
                HashSet<Guid> related = _xx__xx_____x__x_xx__xx(id, true, false, false, false, depth, visited);
                if (index == 0)
                {
                    common.UnionWith(related);
                }
                else
                {
                    HashSet<Guid> intersection = new HashSet<Guid>();
                    intersection.UnionWith(common.Intersect(related));
                    common = intersection;
                }
                if (common.Count == 0)
                {
                    break;
                }
                index++;
            }
        }
        return common;
    }

    public List<__x_xx_x_xx__x__x__xx___> __xx__x__xxxx__xx_xx_xx_(string query, List<_xxxx_____xx____xxx> thoughts)
    {
        List<ISearchableEntity> entities = new List<ISearchableEntity>();
        entities.AddRange(thoughts);
        // Thoughts are widened to the searchable interface so they share CreateSearchResults.
        return CreateSearchResults(query, entities);
    }

    private List<__x_xx_x_xx__x__x__xx___> CreateSearchResults(string query, List<ISearchableEntity> entities)
    {
        List<__x_xx_x_xx__x__x__xx___> results = new List<__x_xx_x_xx__x__x__xx___>();
        for (int i = 0; i < entities.Count; i++)
        {
            ISearchableEntity entity = entities[i];
            // Entities of searchable type 3 are also passed to a shared collection before their
            // result is made. Results keep the input order, with one result per entity.
            if (entity.SearchableEntityType == (__xxx_x__x__xx_xxxx_x__x)3)
            {
                ((_x_xxxx___x_xxx_xx__xx_<___xx_xxxx_xxxx___x_>)_x_x____xxxx__xx__xxx_x._x_x___x_xxxxx_x__xx_).__x_xxx_x_____xx____xx_((___xx_xxxx_xxxx___x_)entity);
            }
            results.Add(__x_xx_x_xx__x__x__xx___.____xxxxxx_x___xxx__x_x(entity));
        }
        return results;
    }
}
