/*
 * Forwards item-id requests to one object, passing the same fixed field value on every call and
 * wrapping single ids into one-element lists. It also loads three collections on demand and caches
 * them, timing and logging each load and storing the result only when the load reports success.
 * Because of that, a failed load is retried on the next access. The rest gathers related item ids:
 * it seeds a visited set, walks neighbors level by level while skipping visited ids, then returns
 * the set or hands it on. A recursive helper turns a node tree into indented labels keyed by id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
	public partial class _xx__x_xx__xx_x_____xx
	{
		public _x__x_____x__x_xx__xxxxx __xxx_xx____xx_x___x_xx(Guid itemId)
		{
			return __xxx_x___xx___xxxx_xx_x.________xxx________xx__x(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, itemId);
		}

		/// <summary>
		/// The single-id overload wraps the id in a one-element list, so it and the list overload
		/// share one forwarding call.
		/// </summary>
		public _x_x___x__x_xxxx____xx_x _x__x__xxx_xx_x____x(Guid itemId, Guid otherId)
		{
			return __xxx_x___xx___xxxx_xx_x._x___xx_xxxxxx_xx_x___xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, new List<Guid> { itemId }, otherId);
		}

		public _x_x___x__x_xxxx____xx_x __xx_x_xx_xx__x___x__xxx(List<Guid> itemIds, Guid otherId)
		{
			return __xxx_x___xx___xxxx_xx_x._x___xx_xxxxxx_xx_x___xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, itemIds, otherId);
		}

		public _x_x___x__x_xxxx____xx_x _x__x__xxx_xx_x____x(Guid itemId, string text, bool option)
		{
			List<Guid> itemIds = new List<Guid>();
			// Guid.Empty is treated as "no item": the call then goes out with an empty list rather
			// than a list holding the empty id.
			if (itemId != Guid.Empty)
			{
				itemIds.Add(itemId);
			}
			return __xxx_x___xx___xxxx_xx_x._x___xx_xxxxxx_xx_x___xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, itemIds, text, option);
		}

		public _x_x___x__x_xxxx____xx_x __xx_x_xx_xx__x___x__xxx(List<Guid> itemIds, string text, bool option)
		{
			return __xxx_x___xx___xxxx_xx_x._x___xx_xxxxxx_xx_x___xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, itemIds, text, option);
		}

		public _x__x_____x__x_xx__xxxxx ______x__xx___xx_x_xx___(Guid itemId, Guid otherId)
		{
			return __xxx_x___xx___xxxx_xx_x.___x_xxx_xx____xx_x___(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, new List<Guid> { itemId }, otherId);
		}

		public _x__x_____x__x_xx__xxxxx __x_x____xxx_xxx_x_x____(List<Guid> itemIds, Guid otherId)
		{
			return __xxx_x___xx___xxxx_xx_x.___x_xxx_xx____xx_x___(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, itemIds, otherId);
		}

		public _x_x___x__x_xxxx____xx_x __x__xxxxxx__x_xxx_x___x(List<Guid> itemIds, Guid otherId)
		{
			return __xxx_x___xx___xxxx_xx_x._xx____xx_____x______xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, itemIds, otherId);
		}

		public _x_x___x__x_xxxx____xx_x _xx_x____xx__xx_xxxx__x(Guid itemId, Guid otherId)
		{
			return __xxx_x___xx___xxxx_xx_x._xx____xx_____x______xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, new List<Guid> { itemId }, otherId);
		}

		public _x_x___x__x_xxxx____xx_x _xx_x____xx__xx_xxxx__x(Guid itemId, string text, bool option)
		{
			// Same rule as the other text overload: an empty id becomes an empty list, so only the
			// text and option shape the request.
			if (itemId == Guid.Empty)
			{
				return __xxx_x___xx___xxxx_xx_x._xx____xx_____x______xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, new List<Guid>(), text, option);
			}
			return __xxx_x___xx___xxxx_xx_x._xx____xx_____x______xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, new List<Guid> { itemId }, text, option);
		}

		public _x_x___x__x_xxxx____xx_x __x__xxxxxx__x_xxx_x___x(List<Guid> itemIds, string text, bool option)
		{
			return __xxx_x___xx___xxxx_xx_x._xx____xx_____x______xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, itemIds, text, option);
		}

		public _x__x_____x__x_xx__xxxxx _x___x_x_xxx_xx_____x_xx(Guid itemId)
		{
			return __xxx_x___xx___xxxx_xx_x._x_x___xx_xx_x_xxxx_xxx_(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, new List<Guid> { itemId });
		}

		public _x__x_____x__x_xx__xxxxx _xx_xx__xxxxxxx_x___x___(List<Guid> itemIds)
		{
			return __xxx_x___xx___xxxx_xx_x._x_x___xx_xx_x_xxxx_xxx_(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, itemIds);
		}

		/// <summary>
		/// Ensures the collection is loaded before returning the cached instance, so callers never
		/// see it before the first load attempt.
		/// </summary>
		public _xx_x__xx__x_xx_xx___x ____xxxx__xxxxx_xx_x_xx_()
		{
			_x__xx__xx___x_xx_xx___();
			return _x____x_xx____xx_____x.__x_x__x__x__x__xxx_xx;
		}

		private void _x__xx__xx___x_xx_xx___()
		{
			// The flag check sits inside the lock, so two threads arriving together cannot both
			// run the load; the second sees the flag already set.
			lock (__xxx__x__x_x_x_x___xxxx)
			{
				if (!_x____x_xx____xx_____x.__x_x__x__x__x__xxx_xx.__x__xx_x_xxxxxx___xxx_)
				{
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					// The stopwatch covers only this load call, and the logged message ends with
					// its elapsed milliseconds.
					_xx_xx____x_xx_x_xxx___x<_xxx_x_xx____x_x_xx_<__x_x__xx_x__xxx_x_x____, Guid>> result = __xxx_x___xx___xxxx_xx_x.__xx__xx__xxx_______xx(___x_x______x_x__x);
					____x___x___x__x_xx_xx._xx_xx___x__xx_x_xx_xx__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x__x__xxx__x__x__xxx_xx("", "R\u000Fum") + _x____x_xx____xx_____x.____xx_x_x_x__x_x_xx_._x__xxx__x_x_xxxxx_x__xx + _x__x__xxx__x__x__xxx_xx("\u0085ÅÝ\u009A", "J\u00922\u0096ç") + stopwatch.ElapsedMilliseconds, Array.Empty<object>()), 2314);
					// On failure nothing is stored and the flag stays unset, so the next access
					// repeats the load.
					if (result._x_xx__x_x__x_xx____x())
					{
						_x____x_xx____xx_____x._x_xx__x_xx_x_xx__xx_x(result.Item);
					}
				}
			}
		}

		/// <summary>
		/// Same lazy pattern as the collection above, but with its own lock object and load call.
		/// </summary>
		public __xxx_x__x____x_x_xxxxx _xx___xxx__x_x__x_xxx__()
		{
			___x____xx___x_____();
			return _x____x_xx____xx_____x._xx___xxxxx_xx__x__x;
		}

		private void ___x____xx___x_____()
		{
			lock (_xxxxxx__xxx__x_xxx__x_x)
			{
				if (!_x____x_xx____xx_____x._xx___xxxxx_xx__x__x.__x__xx_x_xxxxxx___xxx_)
				{
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					_xx_xx____x_xx_x_xxx___x<_xxx_x_xx____x_x_xx_<__x_x__xx_x__xxx_x_x____, Guid>> result = __xxx_x___xx___xxxx_xx_x._x_x__xx_x__x___xxxx_xxx(___x_x______x_x__x);
					____x___x___x__x_xx_xx._xx_xx___x__xx_x_xx_xx__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x__x__xxx__x__x__xxx_xx("", "¸.hõ\u0006]Örw¶°") + _x____x_xx____xx_____x.____xx_x_x_x__x_x_xx_._x__xxx__x_x_xxxxx_x__xx + _x__x__xxx__x__x__xxx_xx("3sO\u0008", "¦ºXYÂÞ") + stopwatch.ElapsedMilliseconds, Array.Empty<object>()), 2335);
					if (result._x_xx__x_x__x_xx____x())
					{
						_x____x_xx____xx_____x._x__xx__x_xx___x_xx___x_(result.Item);
					}
				}
			}
		}

		/// <summary>
		/// Same lazy pattern again, with a different load call and element type.
		/// </summary>
		public _x__x__xxxx__x___x_x__x _xx_xxxxx_x_x__xxxxx__xx()
		{
			___x__xx_x___xxxx_xxx_x();
			return _x____x_xx____xx_____x.___xx______xx_x__xx_xxx;
		}

		private void ___x__xx_x___xxxx_xxx_x()
		{
			if (!_x____x_xx____xx_____x.___xx______xx_x__xx_xxx.__x__xx_x_xxxxxx___xxx_)
			{
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				_xx_xx____x_xx_x_xxx___x<_xxx_x_xx____x_x_xx_<_______x____xxxx___x___, Guid>> result = __xxx_x___xx___xxxx_xx_x._x_xxx___x_x___xxxx_x(___x_x______x_x__x);
				____x___x___x__x_xx_xx._xx_xx___x__xx_x_xx_xx__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x__x__xxx__x__x__xxx_xx("ÐÌËÕÝÛæ¡½µ\u0089É\u0084\u008E\u008Ec-`iGL\u0010QQ7l", "\u009DµH\u0001#H") + _x____x_xx____xx_____x.____xx_x_x_x__x_x_xx_._x__xxx__x_x_xxxxx_x__xx + _x__x__xxx__x__x__xxx_xx("×\u0097h-", "*\u008FwÆ\ti(") + stopwatch.ElapsedMilliseconds, Array.Empty<object>()), 2353);
				if (result._x_xx__x_x__x_xx____x())
				{
					_x____x_xx____xx_____x.__x_xx_xx_xx___xxxxxxx_(result.Item);
				}
			}
		}

		/// <summary>
		/// Depth-first walk that writes one label per node into labels, keyed by the node's Id; a
		/// repeated Id overwrites the earlier label.
		/// </summary>
		public void __x_x_____x__xxxx_x___x(Dictionary<Guid, string> labels, List<__xx_xx__xxx_xx_xxxx__<__x_x__xx_x__xxx_x_x____>> nodes, int indent)
		{
			foreach (__xx_xx__xxx_xx_xxxx__<__x_x__xx_x__xxx_x_x____> node in nodes)
			{
				// The indent grows by three per level: a root at indent 0 gets no padding, its
				// child three spaces and a grandchild six.
				string label = new string(' ', indent) + node._xx_xxx__xxxx___xx_xx_xx.___x_xxx_x_xx__x__x_x;
				labels[((_x___x___xx_xxxxx__x__x_)node._xx_xxx__xxxx___xx_xx_xx).Id] = label;
				// Recursion ends naturally at nodes whose child list is empty.
				__x_x_____x__xxxx_x___x(labels, node._x_x_x__xx_x__x_x__xxxx_, indent + 3);
			}
		}

		public IReadOnlyList<Guid> _xxx_x_xx_____xxxx__x_x
		{
			get
			{
				return _xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__;
			}
		}

		/// <summary>
		/// Computes the related-id set with the same flags and depth, then passes it with
		/// applyOption to another object.
		/// </summary>
		public void ____xx__x_xxxxxxx__xx_x(Guid rootId, bool firstFlag, bool secondFlag, bool thirdFlag, bool filterRelated, bool includeRoot, bool skipSecondary, bool skipPrimary, bool applyOption, int depth)
		{
			HashSet<Guid> relatedIds = _x_xx_x___x_x_xxxx_x__(rootId, firstFlag, secondFlag, thirdFlag, filterRelated, includeRoot, skipSecondary, skipPrimary, depth);
			_xx_x_x_x_x__x_xxx___x__._xx___x__xx_xx_xx__x_xx(relatedIds, applyOption);
		}

		/// <summary>
		/// Builds the visited set that blocks the traversal, then runs it from rootId.
		/// </summary>
		public HashSet<Guid> _x_xx_x___x_x_xxxx_x__(Guid rootId, bool firstFlag, bool secondFlag, bool thirdFlag, bool filterRelated, bool includeRoot, bool skipSecondary, bool skipPrimary, int depth)
		{
			HashSet<Guid> visited = new HashSet<Guid>();
			// The root is marked visited up front so no neighbor can lead back to it; it still
			// ends up in the result because the traversal adds its starting id explicitly.
			visited.Add(rootId);
			// Unless skipped, every id in each cached collection is pre-marked visited, so those
			// items are excluded from the result. Reading the collections here also triggers their
			// lazy load.
			if (!skipSecondary)
			{
				visited.UnionWith(from item in _xx___xxx__x_x__x_xxx__().__x__x___x_x__xxxx_x_()
				select ((_x___x___xx_xxxxx__x__x_)item).Id);
			}
			if (!skipPrimary)
			{
				visited.UnionWith(from item in ____xxxx__xxxxx_xx_x_xx_().__x__x___x_x__xxxx_x_()
				select ((_x___x___xx_xxxxx__x__x_)item).Id);
			}
			HashSet<Guid> result = ___xxx_x______x_x_x___(rootId, firstFlag, secondFlag, thirdFlag, filterRelated, depth, visited);
			// includeRoot only decides whether the root is removed at the end; it has no effect on
			// the walk.
			if (!includeRoot)
			{
				result.Remove(rootId);
			}
			return result;
		}

		/// <summary>
		/// Fetches the direct neighbors of one item. A failed call yields an empty set rather than
		/// an exception, which ends expansion at that item.
		/// </summary>
		public HashSet<Guid> _x_xx_x___x_x_xxxx_x__(Guid itemId, bool firstFlag, bool secondFlag, bool thirdFlag)
		{
			_xx_xx____x_xx_x_xxx___x<HashSet<Guid>> result = __xxx_x___xx___xxxx_xx_x.__xxxx__x____x_xx______x(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, itemId, firstFlag, secondFlag, thirdFlag);
			if (result._x_xx__x_x__x_xx____x())
			{
				return result.Item;
			}
			return new HashSet<Guid>();
		}

		/// <summary>
		/// Depth-limited breadth expansion that shares visited across every recursive call and
		/// sibling. Each id found here is added to visited before going deeper, so the same id is
		/// never returned twice down different branches. Any depth of 1 or less still returns the
		/// item plus its direct neighbors.
		/// </summary>
		private HashSet<Guid> ___xxx_x______x_x_x___(Guid itemId, bool firstFlag, bool secondFlag, bool thirdFlag, bool filterRelated, int depth, HashSet<Guid> visited)
		{
			HashSet<Guid> result = new HashSet<Guid>();
			result.Add(itemId);
			// Only neighbors not yet visited are kept, so ids claimed by earlier levels or
			// siblings are dropped.
			result.UnionWith(from relatedId in _x_xx_x___x_x_xxxx_x__(itemId, firstFlag, secondFlag, thirdFlag)
			where !visited.Contains(relatedId)
			select relatedId);
			_x_xxx_x___xxxx_xx____x_(result);
			if (filterRelated)
			{
				// Matches are collected first and removed afterward, because changing a HashSet
				// while enumerating it throws.
				HashSet<Guid> excluded = new HashSet<Guid>();
				foreach (Guid id in result)
				{
					if (__xx_xx____x___x___x___(id, visited))
					{
						excluded.Add(id);
					}
				}
				result.ExceptWith(excluded);
			}
			// Marking this level visited before recursing stops deeper calls from re-adding these
			// ids. For example, with depth 2, A's neighbors B and C are marked, so expanding B
			// cannot return C again.
			visited.UnionWith(result);
			if (depth > 1)
			{
				HashSet<Guid> deeper = new HashSet<Guid>();
				foreach (Guid id in result)
				{
					// A failure while expanding one id is logged and that branch is skipped; the
					// ids already gathered and the other branches are kept.
					try
					{
						deeper.UnionWith(___xxx_x______x_x_x___(id, firstFlag, secondFlag, thirdFlag, filterRelated, depth - 1, visited));
					}
					catch (Exception)
					{
						____x___x___x__x_xx_xx.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x__x__xxx__x__x__xxx_xx("VvwIIW\u001A5'o:2\u0005\u000FR\rèèûòô×\u008A", "|hÍ]z\u0006^\u0094Ùt") + id + _x__x__xxx__x__x__xxx_xx("", "5VÁq³"), Array.Empty<object>()), 2434);
					}
				}
				// Deeper results are merged only after the loop, so result is not modified while
				// it is being enumerated.
				result.UnionWith(deeper);
			}
			return result;
		}
	}
}
