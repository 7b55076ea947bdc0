/*
 * Keeps one ItemState per model item, in the same order, and tracks which items are expanded and
 * how many expanded entries above each item currently show it. Expanding walks the deeper items
 * after an entry and raises their show counters, and collapsing lowers them. Each change in
 * visibility is either refreshed at once or queued with a delay measured in 33 ms frames. The
 * wrapper view's tick drains that queue, while model events insert, remove or reset states so the
 * list stays index-aligned with the model.
 */
using System;
using System.Collections.Generic;
using Ixlerio.__x_x__x__x_____xx_____;

namespace Ixlerio.____x_xx____xxxxxx___x;

public class ___x_x_xx___x__xxx___x_
{
	#region Local Declarations

	private class ItemState
	{
		public bool IsExpanded = false;
		public int ShowCount = 0;
		public DateTime RefreshAt = new();
	}

	/// <summary>
	/// Indexed exactly like the model's items; handlers and methods use the same index for both.
	/// </summary>
	private readonly List<ItemState> _items = new();
	/// <summary>
	/// Indices of items whose delayed refresh has not run yet.
	/// </summary>
	private readonly HashSet<int> _pendingRefreshes = new();
	private __________x____x__xx__x _model;
	private IIxlerioWrapperView _wrapperView;
	private const float ScaleFactor = 0.6f;

	#endregion

	#region Objective Methods [] Callbacks

	private void SubscribeToTick() =>
		_wrapperView.____xxxxx__x_x__x_x_xxxx(OnTick);

	/// <summary>
	///     Run at interval by the wrapper view.
	/// </summary>
	private void OnTick(object sender, EventArgs e)
	{
		if (_pendingRefreshes.Count == 0)
			return;
        
		var dueIndices = new List<int>();
        
		foreach (var index in _pendingRefreshes)
			if (_items[index].RefreshAt < System.DateTime.UtcNow)
			{
				dueIndices.Add(index);
				RefreshItem(index);
			}
		// Due indices are removed only after the loop, because removing from a HashSet while
		// enumerating it throws InvalidOperationException.
		foreach (var dueIndex in dueIndices) _pendingRefreshes.Remove(dueIndex);
	}

	private void OnItemsInserted(object sender, __x_xx___x___x_x__xxx__x e)
	{
		var index = e.____x__x_x___x_x_xxxx_x_;

		// Inserting repeatedly at the same index pushes earlier inserts to the right, so the new
		// states end up as one contiguous block starting at index.
		for (var i = 0; i < e.____x______xxxxx__xxxx; i++) { _items.Insert(index, new ItemState()); }
	}

	private void OnItemActivated(object sender, __x_xx___x___x_x__xxx__x e)
	{
		var index = e.____x__x_x___x_x_xxxx_x_;

		if (!__xxxxx__xx_x__xx_x_xx(index, false)) return;

		// Reached only for a shown item. It walks backwards to the nearest earlier item that is
		// expanded but hidden itself, collapses that item without staggering, and stops.
		for (var i = index - 1; i >= 0; i--)
		{
			if (_x__x_x___x_xxx___x_x_x(i) && !__xxxxx__xx_x__xx_x_xx(i, false))
			{
				_____xxxxx_xxxx___xxx_x_(i, false);
				return;
			}
		}
	}

	private void OnItemsRemoved(object sender, __x_xx___x___x_x__xxx__x e)
	{
		// Removal shifts later indices, so queued indices would point at the wrong items or past
		// the end; the queue is dropped rather than remapped.
		_pendingRefreshes.Clear();
		_items.RemoveRange(e.____x__x_x___x_x_xxxx_x_, e.____x______xxxxx__xxxx);
	}

	private void OnItemChanged(object sender, __x_xx___x___x_x__xxx__x e)
	{
		var index = e.____x__x_x___x_x_xxxx_x_;
		// The bounds check keeps the last item from reading past the list. An item counts as
		// having shown children when the very next item is visible.
		var hasShownChildren = index < _items.Count - 1 && _items[index + 1].ShowCount > 0;

		if (_items[index].IsExpanded)
		{
			if (!_model._xx_xx_xx_x_xx_x__x_xxx(index) || !hasShownChildren) _____xxxxx_xxxx___xxx_x_(index, false);
		}
	}
	#endregion

	#region Super Methods

	private void ScheduleRefresh(int index, int delay)
	{
		if (delay == 0)
		{
			_items[index].RefreshAt = DateTime.MinValue;
			RefreshItem(index);
            
			// A zero delay refreshes now and also cancels any earlier queued refresh for the same
			// item.
			if (_pendingRefreshes.Contains(index)) { _pendingRefreshes.Remove(index); _items[index].RefreshAt = default; }

			return;
		}
        
		// For example, stagger delay 3 maps to 3 frames, so the refresh is due 99 ms from now.
		var frameCount = GetFrameCount(delay);
		_items[index].RefreshAt =
			System.DateTime.UtcNow.Add(System.TimeSpan.FromMilliseconds(33 * frameCount));

		if (!_pendingRefreshes.Contains(index)) _pendingRefreshes.Add(index);
	}

	/// <summary>
	/// Each bound doubles the previous one, so the frame count grows roughly with log2 of the
	/// delay. A delay of 1 gives 1 frame, 2 gives 2, and 154 or more is capped at 9 frames (297
	/// ms).
	/// </summary>
	private int GetFrameCount(int delay)
	{
		if (delay < 1.2f) return 1;
		if (delay < 2.4f) return 2;
		if (delay < 4.8f) return 3;
		if (delay < 9.6f) return 4;
		if (delay < 19.2f) return 5;
		if (delay < 38.4f) return 6;
		if (delay < 76.8f) return 7;
		if (delay < 153.6f) return 8;
		return 9;
	}

	~___x_x_xx___x__xxx___x_() { _wrapperView._xxx_xxx____x__x___x_x_x(OnTick); }
	#endregion

	#region Constructor Methods

	public ___x_x_xx___x__xxx___x_(__________x____x__xx__x model, IIxlerioWrapperView wrapperView)
	{
		_model = model;
		_wrapperView = wrapperView;
		_model._____xxx___x___xxx____xx += OnItemsInserted;
		_model._xx___x_xxxxxxxxxx___x += OnItemActivated;
		_model.__xx_xx_xx_x____xxx_x_x += OnItemsRemoved;
		_model._xxx____xxx_x___x____x_ += OnItemChanged;

		// The state list is built before the tick subscription, because OnTick indexes into it.
		_x_x__xxxxxx_xxxxx_x____();
		SubscribeToTick();
	}

	/// <summary>
	/// Rebuilds every state from scratch: all items collapsed and hidden, with nothing pending.
	/// </summary>
	public void _x_x__xxxxxx_xxxxx_x____()
	{
		_items.Clear();
		_pendingRefreshes.Clear();

		for (var i = 0; i < _model._x_x_xx_x_x__x__x_xx_x; i++) { _items.Add(new ItemState()); }
	}

	public void _xx______x__x_xx_x___x_()
	{
		var count = 0;

		foreach (var item in _items)
		{
			_ = item.ShowCount;
			count++;
		}
	}

	private void RefreshItem(int index)
	{
		// Indices at or beyond the model's current count are skipped.
		if (index < _model._x_x_xx_x_x__x__x_xx_x) _model._x_xx_xx____xx_x_x_x_(index, DocumentChangeSource._xxxxxx____x_x_x___xxxxx, new __x____x_x__x__x_xxx_x__(new __xx__xx__x__xxxx__x____()));
	}

	public void __x_xx___x_x_x_x_xxx_x__(int index, bool staggered)
	{
		if (_model._xx_xx_xx_x_xx_x__x_xxx(index))
		{
			// An item that is already expanded returns early, so one entry never raises its
			// descendants' counters twice.
			if (_items[index].IsExpanded) return;
            
			_items[index].IsExpanded = true;
            
			RefreshItem(index);

			var level = _model._____x_x_____xx_xx_xxx__(index);
			var staggerCounter = 0;
			// Visits every deeper item after index, not only direct children, up to the first item
			// at the same or a shallower level. Nested expansions stack, so an item under two
			// expanded entries has a count of 2.
			for (var i = index + 1;
				 i < _model._x_x_xx_x_x__x__x_xx_x; i++)
			{
				if (_model._____x_x_____xx_xx_xxx__(i) <= level) break;

				_items[i].ShowCount++;
				// Only the change from 0 to 1 makes an item newly visible, so only then is a
				// refresh scheduled; with staggering, successive items get delays 0, 1, 2 and so
				// on.
				if (_items[i].ShowCount == 1)
				{
					var childIndex = i;
					var delay = 0;
					if (staggered)
					{
						delay = staggerCounter;
						++staggerCounter;
					}

					ScheduleRefresh(childIndex, delay);
				}
			}
		}
	}

	public void _____xxxxx_xxxx___xxx_x_(int index, bool staggered)
	{
		_items[index].IsExpanded =
			false;
		RefreshItem(index);
		var staggerCounter = 0;
		var level = _model._____x_x_____xx_xx_xxx__(index);
        
		for (var i = index + 1;
			 i < _items.Count;
			 i++)
		{
			// Stops at the first hidden item as well as at the end of the subtree, which keeps
			// counters from dropping below zero.
			if (_items[i].ShowCount == 0 || _model._____x_x_____xx_xx_xxx__(i) <= level) break;

			_items[i].ShowCount--;
			// An item becomes hidden, and is refreshed, only when the last expanded entry showing
			// it collapses.
			if (_items[i].ShowCount == 0)
			{
				var childIndex = i;
				var delay = 0;
				if (staggered)
				{
					delay = staggerCounter;
					++staggerCounter;
				}

				ScheduleRefresh(childIndex, delay);
			}
		}
	}

	public bool _x__x_x___x_xxx___x_x_x(int index)
	{
		// Indices past the end report not expanded instead of throwing.
		if (index >= _items.Count) return false;

		return _items[index].IsExpanded;
	}

	public int __x_x_xx_x__x_x_x__x_x__(int index)
	{
		var lastShownIndex = index;
        
		// For index 4, with items 5 and 6 shown and 7 hidden, this returns 6; it returns index
		// itself when the next item is hidden.
		for (var i = index + 1;
			 i < _items.Count;
			 i++)
		{
			if (_items[i].ShowCount == 0) break;

			lastShownIndex = i;
		}

		return lastShownIndex;
	}

	public bool __xxxxx__xx_x__xx_x_xx(int index, bool invertWhilePending)
	{
		if (index >= _items.Count) return false;
        
		var isShown = _items[index].ShowCount > 0;
		// With invertWhilePending set, an item whose refresh is still in the future reports the
		// opposite state, which is the visibility it had before the change was scheduled.
		if (invertWhilePending && _items[index].RefreshAt >
			System.DateTime.UtcNow)
			isShown =
					!isShown;
		return isShown;
	}

	/// <summary>
	/// Returns true as soon as any item in the subtree under index falls within the inclusive range
	/// from firstIndex to lastIndex.
	/// </summary>
	internal bool _x____xxx__xxx_xxx__(int index, int firstIndex, int lastIndex)
	{
		var level = _model._____x_x_____xx_xx_xxx__(index);

		for (var i = index + 1; i < _model._x_x_xx_x_x__x__x_xx_x; i++)
		{
			if (_model._____x_x_____xx_xx_xxx__(i) <= level) break;

			if (i >= firstIndex && i <= lastIndex) return true;
		}

		return false;
	}
	#endregion
}
