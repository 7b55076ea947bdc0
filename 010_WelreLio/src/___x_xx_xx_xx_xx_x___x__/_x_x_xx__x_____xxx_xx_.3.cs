/*
 * Operations on thoughts, links and the current selection, mostly forwarding to a data-access
 * member and to lookup helpers defined elsewhere in the class. Loading a thought can redirect an
 * empty id to the current thought. For text notes, loading normalizes the note body, optionally
 * splits it, and stores it back on the result. Path finding runs a two-sided breadth-first search
 * between exactly two selected thoughts and reports the distance through message helpers. Other
 * members read streams, attachments, name or path lookups and shared reachable sets, and convert
 * entities into results in input order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxx_____xx_x_x_xx__x;

using __xx___xx_x_x_x____x = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using __xxx_xx_x____x_xxxx__x_ = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using __xx__x_x_xx_x____x__x__ = WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__;

public abstract partial class _x_x_xx__x_____xxx_xx_
{
    /// <summary>
    /// Loads a thought and its notes of the given content type; an empty thoughtId means the
    /// current thought, read as MarkersAndComments. The notes are normalized, optionally split and
    /// written back only when the load succeeds and the note type is TEXT or RefParsed, so other
    /// note types are returned unchanged.
    /// </summary>
    public __xx___xx_x_x_x____x._xx____x_xxxx_xxx__xx_x _x___x_x_xx_x____x_____x(Guid thoughtId, __xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x contentType, bool asChild, bool isFinal, bool split, string searchString)
    {
        // ACTIVATION :)
        if (thoughtId == Guid.Empty)
        {
            // Both fields must be set before falling back; otherwise a failure result carrying the
            // message is returned and nothing is loaded.
            if (___x_xxxx_x__x_x_xx__xx == null || _x_xxx__xx_x_xx__xx__x__ == null)
            {
                return __xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<__xx___xx_x_x_x____x._xx____x_xxxx_xxx__xx_x>.__x____x__x__xx__xx_xxx_
                (
                    new[] { "The thoughts position is not defined by user or client..." }
                );
            }

            // The id comes from the second field through its EntityBase Id, and the requested
            // contentType is overridden regardless of what was passed.
            thoughtId = ((__xxx_xx_x____x_xxxx__x_.EntityBase)_x_xxx__xx_x_xx__xx__x__).Id;
            contentType = __xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.MarkersAndComments;
        }

        var thought = this.__xxxxxxx____x___xxx.___xxx__xx_x__x_xx_x_
        (
            __x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtId, contentType
        );

        if (thought._xxx___x_x__x_x__x_x__x_())
        {
            if (thought.NoteType == __xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.TEXT || thought.NoteType == __xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.RefParsed)
            {
                // Converting "\r" to nothing because SQLITE uses Environment.NewLine when storing...
                string tempNotes = _x____xxx_______x_xx_x__.____xx_x_x_x_x_x____x__x(thought.Notes);

                // Splitting runs only when split is requested and the static flag is false.
                if (split && !(__x__x_xxxxxx___xxx___x.____x__x__xx_x____x__x_x))
                {
                    // When noteType == Async, wait until the final "true" call happens to continue...
                    isFinal = !(_x_x_x__xx_x_x___x__x_xx._xxx_xx_x____xx_xx___x__) & isFinal;

                    // tempNotes is passed by ref, so the split step may rewrite it; a true return
                    // triggers the follow-up call with the rewritten text and the thought's note
                    // type.
                    if (_xxx_x_xxx_x___xxx_xx___(thoughtId, contentType, ref tempNotes, asChild, isFinal, searchString))
                    {
                        ____x_xx_xx_xx__x__xxxx(thoughtId, contentType, tempNotes, asChild, thought.NoteType);
                    }
                }

                // This should be set no matter what, since text was changed to split Thoughts...
                thought._xx__xx__x_xx___xx_x_x_x(tempNotes);
            }
        }

        // The result is returned even when the load failed, so callers must check it themselves.
        return thought;
    }

    /// <summary>
    /// Reads the stream for an id that may name either a thought or a link, then rewrites
    /// references to files in that id's directory. The thought lookup is tried first, so an id
    /// resolving as both is read as MarkersAndComments. A link is read as Content, and an id
    /// matching neither throws with the id in the message.
    /// </summary>
    public string __x_xx____xx__x_x__x___(Guid thoughtOrLinkId)
    {
        var stream = "";

        if (__x___xx_x_xxx_xx_x_xx(thoughtOrLinkId).Thought != null)
        {
            stream = _x_x_xxx______xxx_x_x__x(thoughtOrLinkId, __xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.MarkersAndComments, out _, out _, true);
        }
        else if (___x____xxxxx_x__x_xxxxx(thoughtOrLinkId, true).Link != null)
        {
            stream = _x_x_xxx______xxx_x_x__x(thoughtOrLinkId, __xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Content, out _, out _, true);
        }
        else
        {
            throw new Exception(___xx_x_xxx_xx__xx______("áÕ£«¼²þ\u0091\u0083Ó\u009Ckgt7jMCF])<o9/D\u0007\u001B\u0017ë§ùüèË\u008AÂ×Ê´®±\u0092\u0086ÓÐ", "") + $"{thoughtOrLinkId}" + ___xx_x_xxx_xx__xx______("¬", "%ht\u0080"));
        }

        // ToList snapshots the file list before the loop. Each replacement keeps the file name and
        // only swaps the text in front of it; with no files, the stream is returned as read.
        foreach (var reachableThoughtPath in Directory.EnumerateFiles(____xxxx___x___x___x___x(thoughtOrLinkId)).ToList())
        {
            stream = stream.Replace(___xx_x_xxx_xx__xx______("", "öE$ïÄcJ") + Path.GetFileName(reachableThoughtPath), ___xx_x_xxx_xx__xx______("?A", "q$\u0087EAäÓäs") + __xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x + ___xx_x_xxx_xx__xx______("\u001C", "Ï\u0085lq\u009Báõ") + __xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_ + ___xx_x_xxx_xx__xx______("i", "") + Path.GetFileName(reachableThoughtPath));
        }

        return stream;
    }

    /// <summary>
    /// Issues a read command for ATTACHMENT entities; if the command's predicate holds, the command
    /// itself is converted into the result type, otherwise the attachments from its data are
    /// wrapped as the result.
    /// </summary>
    protected __xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<List<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>> __xx___xxxx__xxxxx__x__()
    {
        var command = __xxxxxxx____x___xxx._x_xxxxx_xx_x__xxx__x_xx(__x_xxx__xxx_xx_x__x___, __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.Read, __xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xx_x__x_xxxx_x__xxxx__(__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.ATTACHMENT));

        return command.__xxx______x_x__xxx_x() ? command.__xxx_x_xxx_x__x___x__<__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<List<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>>>() : __xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<List<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>>._x_x_xx__x__xx__x_____xx(command.Data.Attachments);
    }

    /// <summary>
    /// Searches by name and returns the first thought result whose name equals name exactly
    /// (ordinal string equality), or null. maxResults is passed to the search, so a match outside
    /// those results is not found.
    /// </summary>
    public __xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ _xxx____x__xx_____xx_xx_(string name, int maxResults = 100)
    {
        List<__xxx_xxxxx______xxxx_x_> results = null;

        // Running the async search on the thread pool and blocking on it makes the method
        // synchronous, and the awaits inside do not resume on the caller's synchronization
        // context.
        Task.Run(async () =>
        {
            var searchResult = await _xx_x_x_x_x_xxx_xxx_xxx_.___x____x_xx_x_x_xxx_x_(_xx_x_x_x_x_xxx_xxx_xxx_._xx_x____xx___x___xx__x(name), maxResults, this, null, null, __xxx_xx_x____x_xxxx__x_._xx_x_xx____xx__x__xx__x.Name, null);
            results = searchResult.__x___xxxxx____x_xx_x;
        }).GetAwaiter().GetResult();

        foreach (var result in results)
        {
            // Only entries typed as Thought whose payload really is that type are compared.
            if (result._xxxx_x_xx__xx_xxxx__x__ == __xxx_xx_x____x_xxxx__x_._x_xxxxxx__xxxx_x__x_xx_.Thought && result.___xx__x__x_xx_xx_xxxx_x is __xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ thought)
            {
                if (thought.____x_xxxxxx_x__x_xx_xxx == name)
                {
                    return thought;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Resolves a thought by path, returning null instead of the failure result when the lookup
    /// predicate is false.
    /// </summary>
    public __xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ __xxxx_xx____xx____x___x(string path)
    {
        var result = __xxxxxxx____x___xxx._xxx_x__xxxx_xx_x__xxx__(__x_xxx__xxx_xx_x__x___, path, __x_x___xxx_xx__x__xx___, __x____x__xx_x__x_x__x);

        if (result._xxx___x_x__x_x__x_x__x_())
        {
            return result.Thought;
        }

        return null;
    }

    /// <summary>
    /// Runs path finding only when exactly two thoughts are in the selection; any other count shows
    /// a message and stops.
    /// </summary>
    public void _x__x_xx_xx_xxx_x_x__xx_()
    {
        if (_xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.Count != 2)
        {
            _xxxxxxxxx_xx_xx_x_xx__x._x_xxx_xx__x__x____x___x(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("", "ÝÃ9æø#x")));

            return;
        }

        // The limit 8 caps the search. FindNeuralPath returns an empty list when the two sides
        // never met, which selects the not-found message below, formatted with the same limit.
        var neuralPath = FindNeuralPath(_xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.ElementAt(0), _xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.ElementAt(1), 8, out var found);

        if (neuralPath.Count == 0)
        {
            var questionNeuron = _x____x_____x_x___xxx_._x___x__x_xx_xx______(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("ÑìüòýÑüÒÎ©\u008Aª¢ª\u0081\u008E\u009C×Og_wiLm]L.#\u0019<(\u000B\u0003\u001F;\u0013ïîÿè", ""), new[] { 8.ToString(___xx_x_xxx_xx__xx______(">G", "ór,Ý.\u0007\r]¨")) }), ____x__x_xx___x_xx__x_x_, _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Neuron, default(_x__xx_xxxx___x_x_xx____));
            ___x__x_x___x__xxx_x._xx____x______x_xx_xxxxx(questionNeuron);
        }
        else
        {
            var neuron = _x____x_____x_x___xxx_._x___x__x_xx_xx______(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("¢\u009DlbmaLB^YzZ2:1>\u000CG \u0016\níÊüïÏÌâÓÎ·ªµ¼", "r%R\u0008"), new[] { found.ToString(___xx_x_xxx_xx__xx______(" E", "")) }), ____x__x_xx___x_xx__x_x_, _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Neuron, default(_x__xx_xxxx___x_x_xx____));
            ___x__x_x___x__xxx_x._xx____x______x_xx_xxxxx(neuron);

            // On success, the collected ids are passed on together with true; they are not ordered
            // as a path.
            _xx_x_x___x_xxxx__xxx__._x_xx__x__xxx_x____xxx__(neuralPath, true);
        }
    }

    /// <summary>
    /// Bidirectional breadth-first search: left grows from fromId and right from toId, one step per
    /// side per round, skipping visited and excluded ids, until the visited sets meet or found
    /// exceeds maxDistance. With maxDistance 8, found reaches 10 after five rounds and the loop
    /// ends. The list holds meeting ids, then ids from recursive searches toward each meeting id,
    /// then fromId and toId, and may contain duplicates. distance is -1 when nothing met.
    /// </summary>
    private List<Guid> FindNeuralPath(Guid fromId, Guid toId, int maxDistance, out int distance)
    {
        var neuralPath = new List<Guid>(); // * THIS is the path of all nodes in path that matched!

        var left = new List<Guid>(); // "Left"
        var right = new List<Guid>(); // "Right"

        var leftVisited = new List<Guid>();
        var rightVisited = new List<Guid>();

        var common = new List<Guid>();

        var excluded = new HashSet<Guid>();
        // Ids from these two collections are never expanded into, though fromId and toId are
        // seeded before this filter applies.
        excluded.UnionWith(___x__xxxxxx__xxx__x___().___x________xx_x_xxxx_x_().Select(thought => ((__xxx_xx_x____x_xxxx__x_.EntityBase)thought).Id));
        excluded.UnionWith(__x_xx____x__xxx___x_xx().___x________xx_x_xxxx_x_().Select(thought => ((__xxx_xx_x____x_xxxx__x_.EntityBase)thought).Id));

        var found = 0;
        var finalFound = false;
        var finalReversedFound = false;

        left.Add(fromId);
        right.Add(toId);

        while (true)
        {
            leftVisited.AddRange(left);
            rightVisited.AddRange(right);

            // Every visited id seen from both sides is a meeting point; because the loop exits in
            // that same round, common is filled only once.
            foreach (var id in rightVisited)
            {
                if (leftVisited.Contains(id))
                {
                    finalFound = true;

                    common.Add(id);
                }
            }

            if (finalFound)
            {
                // A meeting id that is in the current left frontier but not the right one means
                // the sides crossed a single edge rather than meeting at a shared middle node, so
                // the distance is odd.
                foreach (var id in rightVisited)
                {
                    if (left.Contains(id) && !right.Contains(id))
                    {
                        finalReversedFound = true;
                        break;
                    }
                }
            }

            if (finalFound || found > maxDistance)
            {
                break;
            }

            // Each round adds one step per side, so found counts the total steps covered.
            found += 2;

            // Expansion asks for outputs, inputs and siblings alike. Visited and excluded ids are
            // dropped, so a frontier can empty out, after which rounds continue only until the
            // limit.
            left = __x_xx_x__xx_xxxx___x__x(left, true, true, true).ToList();
            left = left.Except(leftVisited).ToList();
            left = left.Except(excluded).ToList();

            right = __x_xx_x__xx_xxxx___x__x(right, true, true, true).ToList();
            right = right.Except(rightVisited).ToList();
            right = right.Except(excluded).ToList();
        }

        neuralPath.AddRange(common);

        // For longer paths, each meeting id is searched again from both ends with two fewer steps,
        // to add intermediate nodes. At found 2 the ends are neighbors or share one neighbor, so
        // no recursion happens.
        if (found > 2)
        {
            foreach (var commonRoot in common)
            {
                // Add between option for possible longer path found...
                neuralPath.AddRange(FindNeuralPath(fromId, commonRoot, maxDistance - 2, out _));
                neuralPath.AddRange(FindNeuralPath(toId, commonRoot, maxDistance - 2, out _));
            }
        }

        if (finalFound)
        {
            neuralPath.Add(fromId);
            neuralPath.Add(toId);

            // Trace: for A linked directly to B, round two has found 2 with B in the left frontier
            // but not the right, giving 1. For A-C-B, C is in both frontiers, giving 2.
            distance = finalReversedFound
                ? found - 1
                : found;
        }
        else
        {
            distance = -1;
        }

        return neuralPath;
    }

    /// <summary>
    /// Takes the set union of each id's neighbors from the single-id overload, so ids reached from
    /// several inputs appear once.
    /// </summary>
    private HashSet<Guid> __x_xx_x__xx_xxxx___x__x(IEnumerable<Guid> ids, bool includeOutputs, bool includeInputs, bool includeSiblings)
    {
        // Left or right, that are matching, exactly, or matching other side partially...
        var found = new HashSet<Guid>();

        foreach (var id in ids)
        {
            found.UnionWith(__x_xx_x__xx_xxxx___x__x(id, includeOutputs, includeInputs, includeSiblings));
        }

        return found;
    }

    /// <summary>
    /// Returns the ids reachable within depth from every selected thought: the first thought's set
    /// seeds common, and each later set is intersected with it. A fresh visited set per thought
    /// keeps the searches independent. The loop stops early once the intersection is empty, and an
    /// empty selection yields an empty set.
    /// </summary>
    public HashSet<Guid> _xx_xx___xxxx____xxx_xxx(int depth)
    {
        var currentThoughts = _xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_;

        var common = new HashSet<Guid>();

        if (currentThoughts.Count > 0)
        {
            var dims = 0;

            foreach (var id in currentThoughts)
            {
                var visited = new HashSet<Guid>();

                var outgoing = _xxxx_xx___xx___xxxxxxx(id, true, false, false, false, depth, visited);

                if (dims == 0)
                {
                    common.UnionWith(outgoing);
                }
                else
                {
                    // intersection of sets then...
                    var setIntersections = new HashSet<Guid>();
                    setIntersections.UnionWith(common.Intersect(outgoing));
                    common = setIntersections;
                }

                if (common.Count == 0)
                {
                    break;
                }

                dims++;
            }
        }

        return common;
    }

    /// <summary>
    /// Converts thoughts and gets back associated neurons...
    /// </summary>
    public List<__xxx_xxxxx______xxxx_x_> _x__x___x_x_x__xx_xxx_x_(string searchText, List<__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_> thoughts)
    {
        // List<T> is invariant, so the thoughts are copied into a list of the interface type
        // before conversion.
        var entities = new List<__xxx_xx_x____x_xxxx__x_.ISearchableEntity>();

        entities.AddRange(thoughts);

        return ToNeurons(searchText, entities);
    }

    /// <summary>
    /// Converts each entity in order, giving one result per entity. ATTACHMENT entities are first
    /// passed to a method on a static member, cast to its generic type, and then converted like the
    /// rest.
    /// </summary>
    private List<__xxx_xxxxx______xxxx_x_> ToNeurons(string searchText, List<__xxx_xx_x____x_xxxx__x_.ISearchableEntity> entities)
    {
        var neurons = new List<__xxx_xxxxx______xxxx_x_>();

        for (int i = 0; i < entities.Count; i++)
        {
            var ese = entities[i];

            if (ese.SearchableEntityType == __xxx_xx_x____x_xxxx__x_._xx_x__x___x__x_x__x__x.ATTACHMENT)
            {
                ((__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__xxx_x_xxxx_x_xx__xxx_x<__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>)_x_x_xxx__xx__xx__x_xxx_.__xxxxx_x_xxx______x_xxx).____x_x_xxx_xx__x__xx_x((__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx)ese);
            }

            neurons.Add(__xxx_xxxxx______xxxx_x_._xx___x_x__x_xxxx_xx__xx(ese));
        }

        return neurons;
    }
}
