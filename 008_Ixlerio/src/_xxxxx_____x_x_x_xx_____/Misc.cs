/*
 * Tracks collapse and expand state for a hierarchical list and staggers the redraw of each item
 * whose visibility changes. The main class keeps one ItemState per list item, kept aligned with
 * the list through its insert, remove, change and focus events. Collapsing or expanding walks the
 * run of following items whose ___xxx__x____xxxxxxx value exceeds the parent's, and schedules
 * every item whose visibility flips. Scheduled indices wait in _pending until the view's tick sees
 * their end time pass, and are then redrawn. A separate class keeps signed per-key counts.
 */
using Ixlerio._x_xx_x____x_x_x_xx__xx;
using SkiaSharp;
using System;
using System.Collections.Generic;
using WelreLio._I_________x____x_xxx.xxxx;

namespace Ixlerio._xxxxx_____x_x_x_xx_____
{
	public partial class _x__xx_______x_x______xx
	{
		private partial class _x_x___xx__x_xxxxxxxx__
		{
			public _x_x___xx__x_xxxxxxxx__(_x__xx_______x_x______xx._x_xxxxx_x__x______xx_x kind, int first, int second)
			{
				_x___xx__xx__x_____x_x_ = kind;
				______xx___xxx__x__xxx__ = first;
				____xx_xx__x_x__xx__x_x = second;
			}
		}

		private sealed class ca
		{
			public int _x__x_x__x_x_____x_xx___;

			public ca()
			{
			}
		}

		private sealed class cb
		{
			public int _________xx_x_x___x_xx_;

			public ca kx;

			public cb()
			{
			}

			/// <summary>
			/// True only when the item's value is strictly above kx's field and at most this
			/// object's field, so with 5 and 10 the values 6 through 10 pass.
			/// </summary>
			internal bool ky(_x_x_xx_x______xx____xxx item)
			{
				return item.__x__xx_x__x___xxx_xx__x > kx._x__x_x__x_x_____x_xx___ && !(item.__x__xx_x__x___xxx_xx__x > _________xx_x_x___x_xx_);
			}
		}

		private enum __x__x_xx___x_xx__x_x_x
		{
			__xx_xxx_____x___xxxxx_x,
			__xx_____xxxx______x_xx_,
			___x_x_xx_xx___xxx__xxx_,
			_xxxxx__xx__xxxxxxxxxx
		}

		private enum __x_x_x___xxx____x__xx
		{
			_xxxx_x____xx_x__xx_xx__,
			___xxx_x___x__xxxx_xxx__,
			_xxx___x_x__xxx_xxx_____,
			_x_xx_____x__xxx_xx_x_x,
			__xxx_xx_xxxx__xx_____
		}

		private enum _x__x_x______x_x__x_xx_
		{
			__x_x_xx_x_xx______,
			___xxxx__xx__x_xxxx____,
			_x_xxxxx____x__xxxx____x,
			__xx___x__xxx__xx__x__x,
			___xx__xxxxxxx___x__xxxx
		}

		private enum _x_xxxxx_x__x______xx_x
		{
			___xx_x__xx___x____xx__x,
			__xx__xx_x_x_x___x_xxx,
			___xxxxxx__xx__x_xx____x,
			_x_xx____x____xx_____x_,
			_xxx_xxxxx_xxxx_x_xxx__,
			_xxxx_x___xx__xx_xxxxx_
		}
	}

	public class _xxxxxx_x___xxx____xx_x_
	{
		private _x__xx_______x_x______xx _list;

		private IIxlerioWrapperView _view;

		private const float AnimationScale = 0.6f;

		private void SubscribeToTick()
		{
			_view._____xxxxxx_x_xx_x_xx__x(OnTick);
		}

		/// <summary>
		/// Matches are collected first and removed afterwards, because removing from a HashSet
		/// while enumerating it throws.
		/// </summary>
		private void OnTick(object sender, EventArgs e)
		{
			if (_pending.Count == 0)
			{
				return;
			}
			List<int> finished = new List<int>();
			foreach (int index in _pending)
			{
				if (_items[index].AnimationEnd < DateTime.UtcNow)
				{
					finished.Add(index);
					InvalidateItem(index);
				}
			}
			foreach (int index in finished)
			{
				_pending.Remove(index);
			}
		}

		/// <summary>
		/// Order 0 means redraw now: the end time is put in the past and the index leaves _pending
		/// so the tick will not redraw it again.
		/// </summary>
		private void ScheduleItem(int index, int order)
		{
			if (order == 0)
			{
				_items[index].AnimationEnd = DateTime.MinValue;
				InvalidateItem(index);
				if (_pending.Contains(index))
				{
					_pending.Remove(index);
					_items[index].AnimationEnd = default(DateTime);
				}
			}
			else
			{
				int steps = GetDelaySteps(order);
				// Each step is 33 ms, so the delay ranges from 33 ms to 297 ms.
				_items[index].AnimationEnd = DateTime.UtcNow + TimeSpan.FromMilliseconds(33 * steps);
				if (!_pending.Contains(index))
				{
					_pending.Add(index);
				}
			}
		}

		/// <summary>
		/// Thresholds double from 1.2, so order 1 gives 1 step, 2 gives 2, 3 to 4 give 3, 5 to 9
		/// give 4, and anything from 154 up gives 9.
		/// </summary>
		private int GetDelaySteps(int order)
		{
			if (order < 1.2f)
			{
				return 1;
			}
			if (order < 2.4f)
			{
				return 2;
			}
			if (order < 4.8f)
			{
				return 3;
			}
			if (order < 9.6f)
			{
				return 4;
			}
			if (order < 19.2f)
			{
				return 5;
			}
			if (order < 38.4f)
			{
				return 6;
			}
			if (order < 76.8f)
			{
				return 7;
			}
			if (order < 153.6f)
			{
				return 8;
			}
			return 9;
		}

		/// <summary>
		/// Detaches the tick handler that the constructor attached to the view.
		/// </summary>
		~_xxxxxx_x___xxx____xx_x_()
		{
			_view.__xx_xx_xxxxx__x___x_xx_(OnTick);
		}

		private class ItemState
		{
			public bool Collapsed;

			/// <summary>
			/// Number of collapsed ancestors currently hiding the item, so nested collapses stack
			/// and only the move between 0 and 1 changes visibility.
			/// </summary>
			public int HiddenCount;

			public DateTime AnimationEnd;
		}

		private List<ItemState> _items = new List<ItemState>();

		private HashSet<int> _pending = new HashSet<int>();

		/// <summary>
		/// The state list is built before the tick subscription, so OnTick never sees indices
		/// without state.
		/// </summary>
		public _xxxxxx_x___xxx____xx_x_(_x__xx_______x_x______xx list, IIxlerioWrapperView view)
		{
			_list = list;
			_view = view;
			_list._xxx_x__x__xx_x_xxxxx__x += OnItemsInserted;
			_list.___xxxx_x___xxx__x_x__ += OnItemFocused;
			_list.___x_xx__x_x_xxx_xxxxxxx += OnItemsRemoved;
			_list._xxxxxxxxx_xx__x__xx_x += OnItemChanged;
			_xxx__x_x_xxxx_xx_xxxx_();
			SubscribeToTick();
		}

		public void _xxx__x_x_xxxx_xx_xxxx_()
		{
			_items.Clear();
			_pending.Clear();
			for (int i = 0; i < _list.__x_x_x_xxxx_x_______; i++)
			{
				_items.Add(new ItemState());
			}
		}

		/// <summary>
		/// Writes a console line ending with the index for each item whose HiddenCount is positive.
		/// </summary>
		public void ____x_x__xx__xxxx_x_xxx_()
		{
			int index = 0;
			foreach (ItemState state in _items)
			{
				if (state.HiddenCount > 0)
				{
					Console.WriteLine(Decode("w/)0>\u000CSP", "") + string.Format("{0}", index));
				}
				index++;
			}
		}

		private void InvalidateItem(int index)
		{
			if (index < _list.__x_x_x_xxxx_x_______)
			{
				_list.__x_x__x__xx__________x_(index, __xx_x___xxxxxxxxxxx___._xxxxxxx_xx____x__xxx__, new _xx__xx_x__x__xx_xx___xx(new _____xx__xx_xx__xx_x__x_()));
			}
		}

		/// <summary>
		/// Runs only when the list's check on index passes, and returns early if the item is
		/// already collapsed, so counts are never raised twice by the same parent.
		/// </summary>
		public void _xx__xx__xxxx__xx___xxxx(int index, bool animate)
		{
			if (_list.__x_x_x___xxx__x_x____x(index))
			{
				if (_items[index].Collapsed)
				{
					return;
				}
				_items[index].Collapsed = true;
				InvalidateItem(index);
				int parentDepth = _list.___xxx__x____xxxxxxx(index);
				int order = 0;
				// The walk stops at the first item whose value is at or below parentDepth, which
				// ends the parent's run of descendants.
				for (int i = index + 1; i < _list.__x_x_x_xxxx_x_______; i++)
				{
					if (_list.___xxx__x____xxxxxxx(i) <= parentDepth)
					{
						break;
					}
					_items[i].HiddenCount++;
					if (_items[i].HiddenCount == 1)
					{
						int itemIndex = i;
						int delay;
						if (!animate)
						{
							delay = 0;
						}
						else
						{
							// Each newly hidden item gets the next order, so with animation three
							// children get orders 0, 1 and 2 and redraw at once, after 33 ms and
							// after 66 ms.
							delay = order;
							order = delay + 1;
						}
						ScheduleItem(itemIndex, delay);
					}
				}
			}
		}

		/// <summary>
		/// Unlike collapse, this runs without checking the current flag or the list's check.
		/// </summary>
		public void __xx_x_xxxxxx__xx_x_xxx_(int index, bool animate)
		{
			_items[index].Collapsed = false;
			InvalidateItem(index);
			int order = 0;
			int parentDepth = _list.___xxx__x____xxxxxxx(index);
			for (int j = index + 1; j < _items.Count; j++)
			{
				// Stops at the first item that is not hidden, as well as at the end of the
				// parent's run.
				if (_items[j].HiddenCount == 0 || _list.___xxx__x____xxxxxxx(j) <= parentDepth)
				{
					break;
				}
				_items[j].HiddenCount--;
				if (_items[j].HiddenCount == 0)
				{
					int i = j;
					int delay;
					if (!animate)
					{
						delay = 0;
					}
					else
					{
						delay = order;
						order = delay + 1;
					}
					ScheduleItem(i, delay);
				}
			}
		}

		public bool _x_xx_____x_xx___x_xx___(int index)
		{
			if (index >= _items.Count)
			{
				return false;
			}
			return _items[index].Collapsed;
		}

		public bool ___x_x_xx_x_x__x_x____(int index, bool includeAnimating)
		{
			if (index >= _items.Count)
			{
				return false;
			}
			// While an item is still animating, the answer is inverted so it reports its previous
			// visibility; a newly hidden item with 66 ms left returns false until then.
			bool hidden = _items[index].HiddenCount > 0;
			if (includeAnimating && _items[index].AnimationEnd > DateTime.UtcNow)
			{
				hidden = !hidden;
			}
			return hidden;
		}

		private void OnItemsInserted(object sender, _xx_xxxx___xxx_x__x____ e)
		{
			int index = e.___x_x_x_xx___xx__xx____;
			for (int i = 0; i < e.___x___x______x_x_xxx_x; i++)
			{
				// New states start visible and uncollapsed, even when inserted inside a collapsed
				// parent.
				_items.Insert(index, new ItemState());
			}
		}

		/// <summary>
		/// When the focused item is hidden, the nearest preceding item that is collapsed but itself
		/// visible is expanded without animation, revealing one level.
		/// </summary>
		private void OnItemFocused(object sender, _xx_xxxx___xxx_x__x____ e)
		{
			int index = e.___x_x_x_xx___xx__xx____;
			if (___x_x_xx_x_x__x_x____(index, false))
			{
				for (int i = index - 1; i >= 0; i--)
				{
					if (_x_xx_____x_xx___x_xx___(i) && !___x_x_xx_x_x__x_x____(i, false))
					{
						__xx_x_xxxxxx__xx_x_xxx_(i, false);
						break;
					}
				}
			}
		}

		private void OnItemsRemoved(object sender, _xx_xxxx___xxx_x__x____ e)
		{
			// All pending redraws are dropped because removal shifts the indices they refer to.
			_pending.Clear();
			_items.RemoveRange(e.___x_x_x_xx___xx__xx____, e.___x___x______x_x_xxx_x);
		}

		private void OnItemChanged(object sender, _xx_xxxx___xxx_x__x____ e)
		{
			// Expands a collapsed item at once when the list's check now fails or its next item is
			// not hidden.
			bool nextHidden = e.___x_x_x_xx___xx__xx____ < _items.Count - 1 && _items[e.___x_x_x_xx___xx__xx____ + 1].HiddenCount > 0;
			if (_items[e.___x_x_x_xx___xx__xx____].Collapsed && (!_list.__x_x_x___xxx__x_x____x(e.___x_x_x_xx___xx__xx____) || !nextHidden))
			{
				__xx_x_xxxxxx__xx_x_xxx_(e.___x_x_x_xx___xx__xx____, false);
			}
		}

		/// <summary>
		/// True when any index from firstIndex to lastIndex, inclusive, falls inside the run of
		/// descendants after parentIndex.
		/// </summary>
		internal bool ___x__xxxxx__xx_xx__x_xx(int parentIndex, int firstIndex, int lastIndex)
		{
			int parentDepth = _list.___xxx__x____xxxxxxx(parentIndex);
			for (int i = parentIndex + 1; i < _list.__x_x_x_xxxx_x_______; i++)
			{
				if (_list.___xxx__x____xxxxxxx(i) <= parentDepth)
				{
					break;
				}
				if (i >= firstIndex && i <= lastIndex)
				{
					return true;
				}
			}
			return false;
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Each char is XORed with the sum of the first four key chars plus 7 times its
				// position, taken modulo 255; modulo binds tighter than XOR.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	public class _xxx__x_xx____xxxx_xx___
	{
		private Dictionary<___xxx_xx_xxxxxx__x_xxx, int> _counts = new Dictionary<___xxx_xx_xxxxxx__x_xxx, int>();

		public _xxx__x_xx____xxxx_xx___()
		{
		}

		/// <summary>
		/// A key seen for the first time starts at 0, then gains 1 or loses 1 depending on the
		/// item's flag, so counts can go negative.
		/// </summary>
		public void _x___x_x__x__x_xx_xxx_x(_x_x_xx_x______xx____xxx item)
		{
			if (!_counts.ContainsKey(item.__xxx__xx_x_x_xx_x___x_))
			{
				_counts[item.__xxx__xx_x_x_xx_x___x_] = 0;
			}
			Dictionary<___xxx_xx_xxxxxx__x_xxx, int> counts = _counts;
			___xxx_xx_xxxxxx__x_xxx key = item.__xxx__xx_x_x_xx_x___x_;
			counts[key] = counts[key] + ((item._xxxxxx_x__xx_x__xx_x__) ? 1 : (-1));
		}

		/// <summary>
		/// Reports true only for keys whose count is strictly positive.
		/// </summary>
		public bool __xx____xx_x_x__xx____xx(___xxx_xx_xxxxxx__x_xxx key)
		{
			return _counts.ContainsKey(key) && _counts[key] > 0;
		}

		public void _xxx__x___x__xxx__xx__x()
		{
			_counts.Clear();
		}
	}
}
