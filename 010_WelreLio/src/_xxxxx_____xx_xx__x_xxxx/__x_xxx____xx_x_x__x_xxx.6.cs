/*
 * Lazily loads several cached collections from a backing store, and walks a graph of thoughts to
 * collect related ids. Each loader checks whether its cache is already loaded and, if not, fetches
 * it, times the fetch and logs it, and stores the result only when the fetch returned an item. The
 * traversal seeds a visited set, expands neighbours level by level until the depth runs out, and
 * filters out forgotten thoughts and ACType 1 thoughts according to two shared flags. Text search,
 * counting and bulk renaming are passed on to the store.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
	public partial class __x_xxx____xx_x_x__x_xxx
	{
		private void _x___xx__x_x_x_xx____()
		{
			object obj = this._xx__x_x_x___xx__x_xxx__;
			// The lock keeps two callers from loading and storing the same cache at once; the
			// loaded check runs inside it, so a second caller sees the first caller's result and
			// skips the fetch.
			lock (obj)
			{
				if (!__x__x___xxxxxxx____xxxx.__xxxxx_x__x___x_x_xx_._x__x___x_____xxxx__x)
				{
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					// The fetch returns an option, so an empty result leaves the cache unloaded
					// and the next call tries again.
					WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<WelreLio._xxx__xxx__xx__x__x_xxxx.___xxx__xx_xx___x_x___x<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x, Guid>> option = this.____xx_xxxx_x_x_x_____xx.__x_x___x_xxxxxx__xxx_x(this.__x_x_xxxx_xxx_xx__x_xx);
					// The log message puts together a value and the stopwatch's elapsed
					// milliseconds, so the message shows how long the fetch took.
					___xxx____xx_x_xxx____.___xxx__xxxx__xxx____xxx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("±jmw\u007FE\u0008[^R1,:-@\u0013\u0017\u0005\u0019£þãýú\u0086ËÛÉâ", "'\u000CïÚ\\Ð½") + string.Format("{0}", __x__x___xxxxxxx____xxxx.____x__xxxx_xxxxx_____x_._x_x__x____xx_xx__xx_xxx) + ___xx_xx_xx__xx_xxxxx_("¡áá¶", "-Õ\u007Fþ\u009B2") + string.Format("{0}", stopwatch.ElapsedMilliseconds), new object[0]), 2314);
					if (option.___x_x_x_______x_x_x_x__())
					{
						__x__x___xxxxxxx____xxxx.___xx__x__xx_xx_____xx_x(option.Item);
					}
				}
			}
		}

		/// <summary>
		/// Makes sure the cache is loaded before returning it, so callers never have to call the
		/// loader first.
		/// </summary>
		public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__xxx____xxx_xxxx_____ ______x__xxxx_x_x_x__x_()
		{
			this.__x__x___x__x___xx______();
			return __x__x___xxxxxxx____xxxx._x__xxx__xxxxx_xxxxxxx_x;
		}

		private void __x__x___x__x___xx______()
		{
			object obj = this._______xxx__x_x___xx__xx;
			lock (obj)
			{
				if (!__x__x___xxxxxxx____xxxx._x__xxx__xxxxx_xxxxxxx_x._x__x___x_____xxxx__x)
				{
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<WelreLio._xxx__xxx__xx__x__x_xxxx.___xxx__xx_xx___x_x___x<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x, Guid>> option = this.____xx_xxxx_x_x_x_____xx._xxxxx_x__xx__x___xx__(this.__x_x_xxxx_xxx_xx__x_xx);
					___xxx____xx_x_xxx____.___xxx__xxxx__xxx____xxx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("ëÁÔØ¦®ñ¬·\u0089\u0098\u0093\u0093w*eyx\u0006YF^'i68,E", "Ès74\rSS\u0093Íz>") + string.Format("{0}", __x__x___xxxxxxx____xxxx.____x__xxxx_xxxxx_____x_._x_x__x____xx_xx__xx_xxx) + ___xx_xx_xx__xx_xxxxx_("á¡¡ö", "") + string.Format("{0}", stopwatch.ElapsedMilliseconds), new object[0]), 2335);
					if (option.___x_x_x_______x_x_x_x__())
					{
						__x__x___xxxxxxx____xxxx._x___x___xxxx___x_x_x(option.Item);
					}
				}
			}
		}

		public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_._x_xx__x_x_x_xx_xxxx____ _x__xx_xxx_x___x_xx_x__x()
		{
			// Same pattern as the getter above: load if needed, then return the shared cached
			// value.
			this.__x__xxx_xxx__xx_x___x_x();
			return __x__x___xxxxxxx____xxxx.__xx__xxx_x_x__xx__xx_x;
		}

		private void __x__xxx_xxx__xx_x___x_x()
		{
			if (!__x__x___xxxxxxx____xxxx.__xx__xxx_x_x__xx__xx_x._x__x___x_____xxxx__x)
			{
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<WelreLio._xxx__xxx__xx__x__x_xxxx.___xxx__xx_xx___x_x___x<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__, Guid>> option = this.____xx_xxxx_x_x_x_____xx._____xxx_xxxx__x_x___xx(this.__x_x_xxxx_xxx_xx__x_xx);
				___xxx____xx_x_xxx____.___xxx__xxxx__xxx____xxx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("e_VZ (s6\u0008\u0006\u0004V\týû÷¹ÔÕËÐ\u009C¥¥£ø", "") + string.Format("{0}", __x__x___xxxxxxx____xxxx.____x__xxxx_xxxxx_____x_._x_x__x____xx_xx__xx_xxx) + ___xx_xx_xx__xx_xxxxx_("ªøö¿", "\u0011\u0019èw.%") + string.Format("{0}", stopwatch.ElapsedMilliseconds), new object[0]), 2353);
				if (option.___x_x_x_______x_x_x_x__())
				{
					__x__x___xxxxxxx____xxxx._x_xxx___xx_x__x__x__(option.Item);
				}
			}
		}

		/// <summary>
		/// Recursively fills indentedNames with each node's name, indented three spaces more per
		/// level, e.g. a root at indent 0 gives "A", its child "   B" and a grandchild six spaces.
		/// A repeated id overwrites the earlier entry.
		/// </summary>
		public void _x_________x_xxxx_____x(Dictionary<Guid, string> indentedNames, List<WelreLio._xxx__xxx__xx__x__x_xxxx.__xx_xxxxx_xx__x_xxx_x__<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>> nodes, int indent)
		{
			foreach (WelreLio._xxx__xxx__xx__x__x_xxxx.___xxx__xx_xx___x_x___x<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x, Guid> node in nodes)
			{
				string text = new string(' ', indent) + node._xx__xx_x___xxx_xxx__xxx.__x_x_xxx___x_x___x__x__;
				indentedNames[node._xx__xx_x___xxx_xxx__xxx.Id] = text;
				this._x_________x_xxxx_____x(indentedNames, node._x________xxxxx__xx__xxx, indent + 3);
			}
		}

		public IReadOnlyList<Guid> ___x__x_xx_x_xxxxxxxxxx
		{
			get
			{
				return _x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x;
			}
		}

		/// <summary>
		/// Collects the related ids and hands them on, replacing or adding to the current set
		/// according to replace.
		/// </summary>
		public void _____x__x__x_x__xxx(Guid thoughtId, bool includeParents, bool includeChildren, bool includeJumps, bool excludeExpandable, bool includeStart, bool includeTypes, bool includeTags, bool replace, int depth)
		{
			HashSet<Guid> thoughtIds = this.___x___x_x__x_xxx__x__xx(thoughtId, includeParents, includeChildren, includeJumps, excludeExpandable, includeStart, includeTypes, includeTags, depth);
			_x__x__xxxx__xx__xx____x.___x_xx_x_xxxxxxx_xx__xx(thoughtIds, replace);
		}

		public HashSet<Guid> ___x___x_x__x_xxx__x__xx(Guid thoughtId, bool includeParents, bool includeChildren, bool includeJumps, bool excludeExpandable, bool includeStart, bool includeTypes, bool includeTags, int depth)
		{
			// The start id is marked visited at the outset so the traversal never walks back into
			// it.
			HashSet<Guid> visited = new HashSet<Guid>();
			visited.Add(thoughtId);
			if (!includeTypes)
			{
				// Adding all type thoughts to visited before the walk blocks them as neighbours,
				// so they are never reached or expanded.
				visited.UnionWith(this.______x__xxxx_x_x_x__x_().__x__xx_x_x_x_x__xxxx_x_().Select(thought => thought.Id));
			}
			if (!includeTags)
			{
				visited.UnionWith(___x_xx_x_xxxxx_x____x_().__x__xx_x_x_x_x__xxxx_x_().Select(thought => thought.Id));
			}
			HashSet<Guid> result = this.____x____xxx___x__xx_x__(thoughtId, includeParents, includeChildren, includeJumps, excludeExpandable, depth, visited);
			// The start id is always in the traversal result, so it has to be removed here when it
			// is not wanted.
			if (!includeStart)
			{
				result.Remove(thoughtId);
			}
			return result;
		}

		/// <summary>
		/// Neighbours of one thought at a single level; an empty store result becomes an empty set,
		/// not null.
		/// </summary>
		public HashSet<Guid> ___x___x_x__x_xxx__x__xx(Guid thoughtId, bool includeParents, bool includeChildren, bool includeJumps)
		{
			WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<HashSet<Guid>> option = this.____xx_xxxx_x_x_x_____xx._xx_xx__x_xx_xxxxxxx_xxx(this._xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, thoughtId, includeParents, includeChildren, includeJumps);
			if (option.___x_x_x_______x_x_x_x__())
			{
				return option.Item;
			}
			return new HashSet<Guid>();
		}

		/// <summary>
		/// Each call returns this thought plus its unvisited neighbours, after filtering, and with
		/// depth above 1 it also returns the neighbours found by recursing from each of them. With
		/// depth 2 that is the start, its neighbours and their neighbours.
		/// </summary>
		private HashSet<Guid> ____x____xxx___x__xx_x__(Guid thoughtId, bool includeParents, bool includeChildren, bool includeJumps, bool excludeExpandable, int depth, HashSet<Guid> visited)
		{
			HashSet<Guid> found = new HashSet<Guid>();
			found.Add(thoughtId);
			found.UnionWith(this.___x___x_x__x_xxx__x__xx(thoughtId, includeParents, includeChildren, includeJumps).Where(id => !visited.Contains(id)));
			// Filtering can drop any id here, including thoughtId itself, when forgotten or ACType
			// 1 thoughts are excluded.
			this.__x____xx_x__x_xx__xxx(found);
			// An id counts as expandable when it still has unvisited children that survive
			// filtering; such ids are removed from the result.
			if (excludeExpandable)
			{
				HashSet<Guid> expandable = new HashSet<Guid>();
				foreach (Guid id in found)
				{
					if (this.__xxxx_xxx__xx___x_x(id, visited))
					{
						expandable.Add(id);
					}
				}
				found.ExceptWith(expandable);
			}
			// Visited is updated before recursing, so ids found at this level are not picked up
			// again by sibling branches or deeper levels.
			visited.UnionWith(found);
			if (depth > 1)
			{
				HashSet<Guid> deeper = new HashSet<Guid>();
				foreach (Guid id in found)
				{
					// A failure while expanding one id is logged with that id, and only that
					// branch is lost; the others still add to deeper.
					try
					{
						deeper.UnionWith(this.____x____xxx___x__xx_x__(id, includeParents, includeChildren, includeJumps, excludeExpandable, depth - 1, visited));
					}
					catch (Exception)
					{
						___xxx____xx_x_xxx____.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("", "ïAâáPo") + string.Format("{0}", id) + ___xx_xx_xx__xx_xxxxx_("$ogkIII\u0015N&)$*,\u000F\u001B\u0011[ÄàþóÌÀÀÒÎ¤¬\u009B¾²\u0091\u008C\u009A\u008Dr", ""), new object[0]), 2434);
					}
				}
				found.UnionWith(deeper);
			}
			return found;
		}

		public void __x____xx_x__x_xx__xxx(List<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x> thoughts)
		{
			// Forgotten thoughts are removed unless the flag says to include them; ACType 1
			// thoughts are removed only when the second flag is set.
			if (!__x___x__xxxx__x____x_xx)
			{
				thoughts.RemoveAll(thought => thought.ForgottenDateTime.HasValue);
			}
			if (__xxxxx_x_xx_x_x______xx)
			{
				thoughts.RemoveAll(thought => thought.ACType == 1);
			}
		}

		public void __x____xx_x__x_xx__xxx(List<Guid> thoughtIds)
		{
			// With forgotten thoughts included and the ACType filter off, nothing would be
			// removed, so the ids are left as they are.
			if (__x___x__xxxx__x____x_xx && !__xxxxx_x_xx_x_x______xx)
			{
				return;
			}
			// Reloads the thoughts for these ids, passing the forgotten flag along, and then drops
			// ACType 1 thoughts when that flag is set.
			List<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x> thoughts = __xx___x__xx_x__xxxx_xx_(thoughtIds, __x___x__xxxx__x____x_xx).Thoughts;
			thoughts.RemoveAll(thought => __xxxxx_x_xx_x_x______xx && thought.ACType == 1);
			// The list is cleared and refilled in place, so the caller's own reference sees the
			// filtered ids, now in the loaded order.
			thoughtIds.Clear();
			thoughtIds.AddRange(thoughts.Select(thought => thought.Id));
		}

		public void __x____xx_x__x_xx__xxx(HashSet<Guid> thoughtIds)
		{
			if (__x___x__xxxx__x____x_xx && !__xxxxx_x_xx_x_x______xx)
			{
				return;
			}
			List<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x> thoughts = __xx___x__xx_x__xxxx_xx_(thoughtIds.ToList(), __x___x__xxxx__x____x_xx).Thoughts;
			thoughts.RemoveAll(thought => __xxxxx_x_xx_x_x______xx && thought.ACType == 1);
			thoughtIds.Clear();
			thoughtIds.UnionWith(thoughts.Select(thought => thought.Id));
		}

		private bool __xxxx_xxx__xx___x_x(Guid thoughtId, HashSet<Guid> visited)
		{
			HashSet<Guid> hashSet = new HashSet<Guid>();
			// Only children are asked for, not parents or jumps, and only ones not yet visited
			// count.
			hashSet.UnionWith(from id in this.___x___x_x__x_xxx__x__xx(thoughtId, false, true, false)
			where !visited.Contains(id)
			select id);
			this.__x____xx_x__x_xx__xxx(hashSet);
			// True when at least one such child is left after filtering.
			return hashSet.Count<Guid>() > 0;
		}

		public int _x__xx________x_x_x___x(Guid rootId, string text)
		{
			// The number of matches under rootId is the size of the set returned by the same
			// search that the rename uses.
			return ___xx_x_xxxx__xxx__xx_x_(rootId, text, null, 1).Count;
		}

		public void _xxxx__xxxx_____xxx_x_xx(Guid rootId, string oldText, string newText)
		{
			HashSet<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x> changedThoughts = ___xx_x_xxxx__xxx__xx_x_(rootId, oldText, null, 1);
			Dictionary<Guid, string> dictionary = new Dictionary<Guid, string>();
			foreach (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x thought in changedThoughts)
			{
				string text = thought.Name;
				// Replace changes every occurrence of oldText in the name, and the matching is
				// case-sensitive.
				text = text.Replace(oldText, newText);
				dictionary.Add(thought.Id, text);
			}
			// All renamed thoughts are sent to the store together in one call, keyed by id.
			this.____xx_xxxx_x_x_x_____xx._xxxx__x_xxxxxxx_x_xxx__(this.__x_x_xxxx_xxx_xx__x_xx, dictionary);
		}

		public List<WelreLio.___xx_xxx_________xx_x__._x_xx___x__xx_x___xx_xx_> _xxxxx___x_x__xx_x___xxx(WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x_x__xx_xxx____xxxxx searchType, string searchText, string secondaryText, bool firstOption, bool secondOption)
		{
			// The store's result is returned through Item without checking whether it holds a
			// value.
			return this.____xx_xxxx_x_x_x_____xx._x_x__xxxxx_x_x__xx__(this._xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, searchType, searchText, secondaryText, firstOption, secondOption).Item;
		}
	}
}
