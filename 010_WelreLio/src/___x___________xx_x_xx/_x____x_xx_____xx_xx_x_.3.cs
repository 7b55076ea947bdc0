/*
 * Loads two held collections lazily, each under its own lock, and walks thought relations to a
 * given depth to build sets of related ids that can replace or extend the current selection. The
 * walk shares one visited set across the whole recursion, so each id is expanded at most once. At
 * every level it applies the same flag-driven filter, which drops forgotten thoughts or Input
 * thoughts, and the leaf test uses that filter too. The remaining methods build indented name
 * maps, count or rename thoughts containing a text, and pass searches and entry lists to the
 * data-access object, restricting a search to the selection when asked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;


#nullable enable
namespace WelreLio.___x___________xx_x_xx
{
    public abstract partial class _x____x_xx_____xx_xx_x_ 
    {
        /// <summary>
        /// Loads the first collection once. The check runs inside the lock, so concurrent callers
        /// cannot both load. Elapsed time is logged whether or not the load succeeded, and the
        /// holder is updated only on success, so a failed load is tried again on the next call.
        /// </summary>
        private void ____xxx_____xxx__x___()
        {
            lock (_xxx___xx_x__xx___xx)
            {
                if (!__xx_xx_x__xxx_x___x.__xxxxx__x__x__x_x__xx_x._xx___x_xx_xx__x___xx_x)
                {
                    Stopwatch stopwatch = Stopwatch.StartNew();
                    _xxxx_xx_x_xxxx_xx_xx<__xxxxx__x___xx____xxxxx<____x_xxx_x_xxxxxx_x_x_, Guid>> result = _xxx_xx_x_____x_xx____._xx_xxx_x_x_x___xxx____x(__x__xxx__xx_x_xx____);
                    __xxxxx_xx_xx_xx__x_xxxx._x__xx_x_xx__xxx_x___(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x($"{__xx_x_xxx__x_x__xx__x_("ÔðÇÉÑßâ½¸¸«\u0082\u0084\u0087Úvhw7jWIV\u001A''=v", "")}{__xx_xx_x__xxx_x___x.__xx_xx_x_x__x_x_xxx_x_.__xx_x_xxxx_x_xxx_x_x__x}{__xx_x_xxx__x_x__xx__x_("^ìâ³", "\u0099åÂ<=à¤ã9@\u007F")}{stopwatch.ElapsedMilliseconds}"));
                    if (result._x___x_x__x___xxxxx_x()) __xx_xx_x__xxx_x___x._xx_x_x______xxxxxx_xxx(result.Item);
                }
            }
        }

        /// <summary>
        /// Makes sure the second collection is loaded before returning it; if the load failed,
        /// whatever the holder already had is returned.
        /// </summary>
        public WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x____x_xxxx_xxxxx__xx_ ___xx_x_xx_xxxxx_xxx_x_()
        {
            __x_____xx_x_x_xx_x_xx_();
            return __xx_xx_x__xxx_x___x.__xxx_x_xx_x_x__x_xxx_x_;
        }

        /// <summary>
        /// Follows the same pattern as the first loader but uses a separate lock, so the two loads
        /// never block each other.
        /// </summary>
        private void __x_____xx_x_x_xx_x_xx_()
        {
            lock (_x___x__xx_xx_x_xx_x____)
            {
                if (!__xx_xx_x__xxx_x___x.__xxx_x_xx_x_x__x_xxx_x_._xx___x_xx_xx__x___xx_x)
                {
                    Stopwatch stopwatch = Stopwatch.StartNew();
                    _xxxx_xx_x_xxxx_xx_xx<__xxxxx__x___xx____xxxxx<__xx_x_x__xx_xxxx__xxx, Guid>> result = _xxx_xx_x_____x_xx____._____xx_x_x__x__xx__xx_(__x__xxx__xx_x_xx____);
                    __xxxxx_xx_xx_xx__x_xxxx._x__xx_x_xx__xxx_x___(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x($"{__xx_x_xxx__x_x__xx__x_("", "+¹È¡\u001D;$\u0001Qi")}{__xx_xx_x__xxx_x___x.__xx_xx_x_x__x_x_xxx_x_.__xx_x_xxxx_x_xxx_x_x__x}{__xx_x_xxx__x_x__xx__x_("V\u0014ê«", "")}{stopwatch.ElapsedMilliseconds}"));
                    if (result._x___x_x__x___xxxxx_x()) __xx_xx_x__xxx_x___x._x__xx__xx_x_xx_xxx_x__(result.Item);
                }
            }
        }

        /// <summary>  
        /// Fills a dictionary with the indented names of a tree of Thoughts.  
        /// </summary>  
        /// <param name="names">A Dictionary to store the results in, where the key is the ID and the value is the Name.</param>  
        /// <param name="nodes">The list of nodes to add.</param>  
        /// <param name="indent">The nesting level.</param>  
        public void _xx_xx_____xxx__xxx_x(Dictionary<Guid, string> names, List<___xx____x_x___x_xx_____<____x_xxx_x_xxxxxx_x_x_>> nodes, int indent)
        {
            // Walks depth-first and adds three spaces per level, so a root gets 0 spaces, its
            // child 3 and a grandchild 6. An id reached twice keeps the name from its last visit.
            foreach (___xx____x_x___x_xx_____<____x_xxx_x_xxxxxx_x_x_> node in nodes)
            {
                string name = new string(' ', indent) + node._xxxxxx_xxxxx_____xx__.__x_xx__x____xx_xxx__x_;
                names[node._xxxxxx_xxxxx_____xx__.Id] = name;
                _xx_xx_____xxx__xxx_x(names, node.___x___x_xx_x_xx__x_x__x, indent + 3);
            }
        }

        /// <summary>
        /// Gets the current list of selected node ids.
        /// </summary>
        public IReadOnlyList<Guid> __xxxx__xx_xxxx_x___x => ______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_;

        /// <summary>
        /// Uses additive to decide whether the found ids extend the selection or replace it.
        /// </summary>
        public void ___xx___x___xxx_xxxxxxx_(Guid thoughtId, bool relationFlag1, bool relationFlag2, bool relationFlag3, bool leavesOnly, bool includeStart, bool keepFirstGroup, bool keepSecondGroup, bool additive, int depth)
        {
            HashSet<Guid> related = _xx__x___x_x_xxx___xx_x(thoughtId, relationFlag1, relationFlag2, relationFlag3, leavesOnly, includeStart, keepFirstGroup, keepSecondGroup, depth);
            ______xxxxxx_x_xx_x_x_x_._xxxxxx__x_x__x______(related, additive);
        }

        public HashSet<Guid> _xx__x___x_x_xxx___xx_x(Guid thoughtId, bool relationFlag1, bool relationFlag2, bool relationFlag3, bool leavesOnly, bool includeStart, bool keepFirstGroup, bool keepSecondGroup, int depth)
        {
            // Seeding visited with the start and, for each group that is not kept, with all of
            // that group's ids makes the walk treat those ids as already seen, so they are never
            // added or expanded.
            HashSet<Guid> visited = new()
            {
                thoughtId
            };
            if (!keepFirstGroup) visited.UnionWith(___x_x_________x__x_xx__().__x__x___xx__x____xxxxxx().Select(thought => thought.Id));
            if (!keepSecondGroup) visited.UnionWith(___x_x_x__xxxxx_x___x__().__x__x___xx__x____xxxxxx().Select(thought => thought.Id));
            HashSet<Guid> related = __xxxxx_x__xx_____xx_xx(thoughtId, relationFlag1, relationFlag2, relationFlag3, leavesOnly, depth, visited);
            // The recursion puts the start into its result unless the filter removed it, so it is
            // taken out here when not wanted.
            if (!includeStart) related.Remove(thoughtId);
            return related;
        }

        /// <summary>
        /// Returns direct relations only; a failed lookup gives an empty set instead of an error.
        /// </summary>
        private HashSet<Guid> _xx__x___x_x_xxx___xx_x(Guid thoughtId, bool relationFlag1, bool relationFlag2, bool relationFlag3)
        {
            _xxxx_xx_x_xxxx_xx_xx<HashSet<Guid>> result = _xxx_xx_x_____x_xx____.____xx_x_xxx_x___xx_x_x_(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtId, relationFlag1, relationFlag2, relationFlag3);
            return result._x___x_x__x___xxxxx_x() ? result.Item : new HashSet<Guid>();
        }

        /// <summary>
        /// Gets the ids related to a Thought, following the relations recursively.
        /// </summary>
        /// <param name="thoughtId">The UUID of the Thought to start from.</param>
        /// <param name="visited">A HashSet of the already processed ids to avoid cycles.</param>
        /// <returns>A HashSet of the related ids.</returns>
        private HashSet<Guid> __xxxxx_x__xx_____xx_xx(Guid thoughtId, bool relationFlag1, bool relationFlag2, bool relationFlag3, bool leavesOnly, int depth, HashSet<Guid> visited)
        {
            HashSet<Guid> related = new()
            {
                thoughtId
            };
            // Adds direct relations that are not yet visited, then drops forgotten or Input
            // thoughts as the flags say; this filter can also drop the start itself.
            related.UnionWith(_xx__x___x_x_xxx___xx_x(thoughtId, relationFlag1, relationFlag2, relationFlag3).Where(id => !visited.Contains(id)));
            ___x__x_x__x_xx_xxx_x_(related);
            // In leaves-only mode, any id that still has an unvisited relation of the second kind
            // is removed. Because the loop below iterates related after this step, removed ids are
            // never descended into.
            if (leavesOnly)
            {
                HashSet<Guid> expandable = new();
                foreach (var id in related)
                {
                    if (__xxx_x_xxxxxxxx_xxxxxxx(id, visited)) expandable.Add(id);
                }
                related.ExceptWith(expandable);
            }
            // Marking this level visited before recursing stops siblings and cycles from being
            // expanded again; the set is shared by reference with every nested call.
            visited.UnionWith(related);
            // Depth counts levels: depth 1 gives only direct relations, and depth 2 adds their
            // relations. Every id left in related is recursed, including the start, which is
            // already visited and so contributes only itself.
            if (depth > 1)
            {
                HashSet<Guid> deeper = new();
                foreach (var id in related)
                {
                    // If expanding one id fails, that id is logged and skipped, and the other ids
                    // still contribute.
                    try { deeper.UnionWith(__xxxxx_x__xx_____xx_xx(id, relationFlag1, relationFlag2, relationFlag3, leavesOnly, depth - 1, visited)); }
                    catch (Exception)
                    {
                        __xxxxx_xx_xx_xx__x_xxxx.___x_____xx_x__x____xx__(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x($"{__xx_x_xxx__x_x__xx__x_("þÞ¯¡±¿Â\u009D\u009F×\u0092ilp;VA_BY-8s", "]³K\\\u00AD\u000C¶\tÆ\u00A0!¹z")}{id}{__xx_x_xxx__x_x__xx__x_("Õ\u0098qy{wG\u0007\\P_68\"1)\u0003M2\u0012ìíÂòòÄØÖÞ\u0095\u00A0\u00A0£º\u008C\u009F\u0081", "")}"));
                    }
                }
                related.UnionWith(deeper);
            }
            return related;
        }

        private void ___x__x_x__x_xx_xxx_x_(List<____x_xxx_x_xxxxxx_x_x_> thoughts)
        {
            // Keeps forgotten thoughts only when the first flag allows them, and drops Input
            // thoughts when the second flag is set.
            if (!____xx__xx___x_xx_xxxx) thoughts.RemoveAll(thought => thought.ForgottenDateTime.HasValue);
            if (___xxx_x_x_xxxxxxx_x) thoughts.RemoveAll(thought => thought.ACType == __xxx__xxxxxx_x__x_x_x_xx.Input);
        }

        public void ___x__x_x__x_xx_xxx_x_(List<Guid> ids)
        {
            // When forgotten thoughts are allowed and Input is not hidden, there is nothing to
            // filter, so the list is left unchanged.
            if (____xx__xx___x_xx_xxxx && !___xxx_x_x_xxxxxxx_x) return;
            // Rebuilds ids from the thoughts the lookup returns, so the order follows that result
            // and any id the lookup does not return is dropped.
            List<____x_xxx_x_xxxxxx_x_x_> thoughts = _x_xxx_x_____x_xxxx____x(ids, ____xx__xx___x_xx_xxxx).Thoughts;
            thoughts.RemoveAll(thought => ___xxx_x_x_xxxxxxx_x && thought.ACType == __xxx__xxxxxx_x__x_x_x_xx.Input);
            ids.Clear();
            ids.AddRange(thoughts.Select(thought => thought.Id));
        }

        private void ___x__x_x__x_xx_xxx_x_(HashSet<Guid> ids)
        {
            // Works the same way as the list version, but fills the set in place.
            if (____xx__xx___x_xx_xxxx && !___xxx_x_x_xxxxxxx_x) return;
            List<____x_xxx_x_xxxxxx_x_x_> thoughts = _x_xxx_x_____x_xxxx____x(ids.ToList(), ____xx__xx___x_xx_xxxx).Thoughts;
            thoughts.RemoveAll(thought => ___xxx_x_x_xxxxxxx_x && thought.ACType == __xxx__xxxxxx_x__x_x_x_xx.Input);
            ids.Clear();
            ids.UnionWith(thoughts.Select(thought => thought.Id));
        }

        /// <summary>
        /// Counts only relations of the second kind, and only those still unvisited after the same
        /// filter. For example, a thought whose only unvisited relation is a forgotten one counts
        /// as a leaf when forgotten thoughts are hidden.
        /// </summary>
        private bool __xxx_x_xxxxxxxx_xxxxxxx(Guid thoughtId, HashSet<Guid> visited)
        {
            HashSet<Guid> related = new();
            related.UnionWith(_xx__x___x_x_xxx___xx_x(thoughtId, false, true, false).Where(id => !visited.Contains(id)));
            ___x__x_x__x_xx_xxx_x_(related);
            return related.Count() > 0;
        }

        /// <summary>
        /// Counts the matching thoughts under the given thought, with null and 1 as fixed extra
        /// arguments.
        /// </summary>
        public int __x_x__xx___x____x__x__(Guid thoughtId, string text) { return _____x_____x_x_xx_xxx_x(thoughtId, text, null, 1).Count; }

        public void _x_____x_x___xx_x_xx_xxx(Guid thoughtId, string oldValue, string newValue)
        {
            HashSet<____x_xxx_x_xxxxxx_x_x_> thoughts = _____x_____x_x_xx_xxx_x(thoughtId, oldValue, null, 1);
            Dictionary<Guid, string> renamed = new();
            foreach (____x_xxx_x_xxxxxx_x_x_ thought in thoughts)
            {
                string name = thought.Name;
                // String.Replace swaps every ordinal occurrence, so renaming "a" to "b" turns
                // "banana" into "bbnbnb".
                name = name.Replace(oldValue, newValue);
                // Dictionary.Add throws if two matched thoughts share an Id.
                renamed.Add(thought.Id, name);
            }
            // Sends all new names in one call rather than one call per thought.
            _xxx_xx_x_____x_xx____.__x____x__x___xx_x_xx__x(__x__xxx__xx_x_xx____, renamed);
        }

        /// <summary>
        /// Passes the selected ids only when selectedOnly is set, otherwise null. The
        /// null-forgiving Item assumes the search returned a value.
        /// </summary>
        public List<_xx___xxxxxxx_xxx___xxx> _x__x_xx___x__x__xx_xxx_(_x_xxxx_x__x___x_x_x__x_ mode, string firstText, string secondText, bool firstFlag, bool secondFlag, bool selectedOnly) => _xxx_xx_x_____x_xx____.__x_x_xx_x_xx___xxx_x_xx(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, mode, firstText, secondText, firstFlag, secondFlag, selectedOnly ? ______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_ : null).Item!;

        /// <summary>
        /// Forwards the entries and the int callback to the data-access object unchanged.
        /// </summary>
        public void _xx__________xxxx_xx__x(List<_xx___xxxxxxx_xxx___xxx> entries, Action<int> callback) => _xxx_xx_x_____x_xx____.___x__x_xxxx___x___x_x_(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, entries, callback);
    }
}
