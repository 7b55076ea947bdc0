/*
 * Lays out a tree of items around a root. The root is centred on a start point. Two extra lists
 * sit in two-column grids above and below the root. The root's children are split into two groups,
 * one placed to its right and one to its left. The layout entry point resets the per-id width
 * table and the measured set, then builds and places the root. A measuring pass then records each
 * subtree's vertical extent in the width table, and two placing passes read it back to centre each
 * item on its span. Every placement registers the item by id and links it to its parent.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__;

public class ___x_x__x__x_______x__ : __x__x_xxx__xx_xx_xxxxx
{
	#region Fields
	#region Constants
	private const float _x__x_x__xx___xx = 1f;
	/// <summary>
	/// Factor applied to the horizontal gap between the root and the side groups, and to the height
	/// reduction given to grid items.
	/// </summary>
	private const float _xx_x_x__xx____x__x__x = 0.9f;
	#endregion

	/// <summary>
	/// Ids already measured by the measuring pass, so an item reached twice is counted once. It is
	/// recreated at the start of every layout.
	/// </summary>
	private HashSet<Guid> __x_x__x_xxx_x___xxx_x;
	/// <summary>
	/// Vertical extent per id, written by the measuring pass and read by the split and the placing
	/// passes. Ids with no entry fall back to the single row height.
	/// </summary>
	private Dictionary<Guid, float> _x_x_x____x_x____xx___x;
	#endregion

	public ___x_x__x__x_______x__()
	{
		__xx__xx_x__x___x____x_x();
	}

	public override void _x______x_xx__x__x___xx_(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x __x_x_xx___xxx_x_xx__xx,
		float ______xx__x__x___x_xxxx)
	{
		base._x______x_xx__x__x___xx_(__x_x_xx___xxx_x_xx__xx, ______xx__x__x___x_xxxx);
		____xx__xxx_____xxx__xxx();
	}

	public override void __xx_xxxxxxxx_x__x______(_x_x___x__xxxx____xxxx _x__xxx_x__xxxxx__xxx_xx,
		bool __xxxxx__xx_____xx_x__x, bool _x_xx__xxxx_x__x_x_x__x_)
	{
		// The event is treated as an item unless its id matches that member's id, in which case
		// the parent path below runs instead.
		var isItem =
			_x__xxx_x__xxxxx__xxx_xx.___xxx_xx_x_x_xxx_xxxxxx.Id !=
			_xx__xx_xxx_xxx___x__._x___x___x_x_x_xxx_x____.Id;
		// Evaluated before the call on the next line, so it reflects the state before that call
		// runs.
		var changeParent =
			_xx__xx_xxx_xxx___x__.___x_xx__xxx_xxx_x_x__x(_x__xxx_x__xxxxx__xxx_xx
				.___xxx_xx_x_x_xxx_xxxxxx.Id);
		_xx__xx_xxx_xxx___x__._______x_x_x__x_xxx_(_x__xxx_x__xxxxx__xxx_xx.___xxx_xx_x_x_xxx_xxxxxx.Id);
		if (isItem)
		{
			_xx__xx_xxx_xxx___x__.__x_xx__x__xx__xxx_xxx__(_x__xxx_x__xxxxx__xxx_xx.___xxx_xx_x_x_xxx_xxxxxx);
			_xx__xx_xxx_xxx___x__._xxx__x_x_xxxxx__x_____x();
			_xx__xx_xxx_xxx___x__.__x__x_xx_x_x_x_xxxx_xxx(_x__xxx_x__xxxxx__xxx_xx.___xxx_xx_x_x_xxx_xxxxxx);
			return;
		}

		_xx__xx_xxx_xxx___x__._xxx__x_x_xxxxx__x_____x();
		if (changeParent)
			_xx__xx_xxx_xxx___x__._______xxx____x___x_xxxx(_x_xx__xxxx_x__x_x_x__x_);
	}

	public override bool ___x_xxx__x_xxx_xxx_x__x()
	{
		return true;
	}

	private void __x___xxx_xxx_x__xx__x_x(Guid _x__x__x_x_x_xxxxxx__x_, _x_x___x__xxxx____xxxx __xx_xx__x__xxx_______x_,
		PointF _x__xx_______x__x_x___, bool _xxx_xxx_xxx__x__x_xx_x, float __xx_x_xxxxxx_xxxxx_x = 1f)
	{
		// Height chain: with _xx__xx__xxx_xx_x_xxx = 2, the step is 20 and this default is 14. A
		// flagged item gets -1, and the root overrides both with 20 * 1.3 = 26.
		var height = __xxxx_x___x_xx_xx__x_x_;
		if (_xxx_xxx_xxx__x__x_xx_x) height = -1;
		if (___x_xx_xx_xx____xx__xx._x_x__x__xxxxx__xxxxxxxx.Id ==
			__xx_xx__x__xxx_______x_.___xxx_xx_x_x_xxx_xxxxxx.Id)
			height = _xx_xx_x___xxx__xx__x___ * 1.3f;
		__xx_xx__x__xxx_______x_.__xxx__xx_xx_xxx__xx_x(this, _xxxxxx_x__xx_x_x__xx_x,
			__x__x_xxx__xx_xx_xxxxx._x_x_____xxxxx_xxxxx__, __x__x_xxx__xx_xx_xxxxx.___x_____xxx_x_xx____xxx,
			_x__xx_______x__x_x___, __xx_x_xxxxxx_xxxxx_x, height, false);
		// The first registration of an id wins, and later placements of the same id do not replace
		// it.
		if (!_______xx__x__x_____xx_x.ContainsKey(
				__xx_xx__x__xxx_______x_.___xxx_xx_x_x_xxx_xxxxxx.Id))
			_______xx__x__x_____xx_x[__xx_xx__x__xxx_______x_.___xxx_xx_x_x_xxx_xxxxxx.Id] =
				__xx_xx__x__xxx_______x_;
		// Guid.Empty means no parent link, as used for the root and the side groups.
		if (_x__x__x_x_x_xxxxxx__x_ != Guid.Empty)
			__x_x__xx_xx__x_xx_xx_xx(_x__x__x_x_x_xxxxxx__x_,
				__xx_xx__x__xxx_______x_.___xxx_xx_x_x_xxx_xxxxxx.Id);
	}

	private float _x__x_x_x_____x_x______(_x_x___x__xxxx____xxxx _x_xx_xx___x___xx_____x_,
		PointF _xx__x_______x_x_x__xx__)
	{
		// Created lazily here, but the measuring pass calls Contains on it first, so the layout
		// entry must create it beforehand.
		__x_x__x_xxx_x___xxx_x ??= new HashSet<Guid>();
		__x_x__x_xxx_x___xxx_x.Add(_x_xx_xx___x___xx_____x_.___xxx_xx_x_x_xxx_xxxxxx.Id);
		// Every item gets the same row height; the point argument does not affect the result.
		return __x___xxx___xx__xxx_x;
	}

	/// <summary>
	/// Row height is (1.15 + base value) times (the static measurement plus spacing), shared by
	/// measuring, placing and the grids.
	/// </summary>
	private float __x___xxx___xx__xxx_x =>
		(1.15f + __x__x_xxx__xx_xx_xxxxx._x_xx_xx___xx__xxx__x__x) *
		(_x_x___x__xxxx____xxxx._x__x_x_x__xxxxx______x(_xxxxxx_x__xx_x_x__xx_x,
			__x__x_xxx__xx_xx_xxxxx.___x_____xxx_x_xx____xxx) + _xx_xx______x___x_xxx___);

	private float _xx_xx_x___xxx__xx__x___ => _xx__xx__xxx_xx_x_xxx * 10;
	/// <summary>
	/// The 0.7 ratio makes the default item height 70% of the horizontal step.
	/// </summary>
	private float __xxxx_x___x_xx_xx__x_x_ => _xx_xx_x___xxx__xx__x___ * 0.7f;

	private void ____xx_xx___x_xxxxxxxx_x(int _xxxx___xx__x___xx__xx, Guid _xxx____xxxx_x_xx,
		List<_x_x___x__xxxx____xxxx> _xxxxx_x__x_x_xxxxx, float _xxxxx_xx___x__xxx____, ref float _x_x_x_xx_xx_xx__xx_x_x)
	{
		// A null child list records -17 for the parent instead of a measured span.
		if (_xxxxx_x__x_x_xxxxx == null)
		{
			_x_x_x____x_x____xx___x[_xxx____xxxx_x_xx] = -17;
			return;
		}

		// The ref value is a running vertical cursor, and its growth over the loop is the span of
		// this level.
		var oldSubTreeWidth = _x_x_x_xx_xx_xx__xx_x_x;
		foreach (var irdItem in _xxxxx_x__x_x_xxxxx)
		{
			// Skipped items add nothing to the span and keep whatever width they had recorded
			// earlier.
			if (__x_x__x_xxx_x___xxx_x.Contains(irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id)) continue;
			var point = new PointF(_xxxxx_xx___x__xxx____, _x_x_x_xx_xx_xx__xx_x_x);
			var itemWidth = _x__x_x_x_____x_x______(irdItem, point);
			irdItem._xx_______xx_xx______xxx = true;
			___x__xx__x__xxxxxx_x_x = Math.Max(___x__xx__x__xxxxxx_x_x,
				_xxxx___xx__x___xx__xx);
			_x_x_x_xx_xx_xx__xx_x_x = _x_x_x_xx_xx_xx__xx_x_x + itemWidth;
			if (irdItem._x_xxxxxxx__xxxxx__xxxx_ != null && irdItem._x_xxxxxxx__xxxxx__xxxx_.Count > 0)
			{
				// For a parent, its own row is swapped for 8 spacings plus the children's span.
				// With spacing 2 and two leaf children of height 10, the cursor grows by 16 + 20 =
				// 36.
				_x_x_x_xx_xx_xx__xx_x_x = _x_x_x_xx_xx_xx__xx_x_x - itemWidth;
				_x_x_x_xx_xx_xx__xx_x_x = _x_x_x_xx_xx_xx__xx_x_x + _xx_xx______x___x_xxx___ * 8;
				____xx_xx___x_xxxxxxxx_x(_xxxx___xx__x___xx__xx + 1, irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id,
					irdItem._x_xxxxxxx__xxxxx__xxxx_,
					_xxxxx_xx___x__xxx____ + _xx_xx_x___xxx__xx__x___,
					ref _x_x_x_xx_xx_xx__xx_x_x);
			}
			else
			{
				_x_x_x____x_x____xx___x[irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id] = __x___xxx___xx__xxx_x;
			}
		}

		// Example: cursor 50 at entry and 86 after the loop records 36 for the parent id.
		var result = _x_x_x_xx_xx_xx__xx_x_x - oldSubTreeWidth;
		_x_x_x____x_x____xx___x[_xxx____xxxx_x_xx] = result;
	}

	private float _xxx_____xxx__xxxx_____x(int _x_xxx___xxxx________x, Guid _x_x_xxx____xxxx_x____x_,
		List<_x_x___x__xxxx____xxxx> ___xxx__xx_x_x_xxxxx__x, float __xx__x_____x_x_xxxxxxxx, float _xxx_x_x___x___x_x_xxx__,
		ref float __x_xx___xx___x___x_x_xx)
	{
		// A null list leaves the cursor unchanged.
		if (___xxx__xx_x_x_xxxxx__x == null) return _xxx_x_x___x___x_x_xxx__;
		foreach (var irdItem in ___xxx__xx_x_x_xxxxx__x)
		{
			// Items for which that check returns true are neither placed nor advance the cursor.
			if (_xx_xx___xx_x_xxx_xx__x_(irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id)) continue;

			var subTreeWidth = _x_x_x____x_x____xx___x.ContainsKey(irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id)
				? _x_x_x____x_x____xx___x[irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id]
				: __x___xxx___xx__xxx_x;
			// Tracks the furthest column reached, one step right of the current x.
			__x_xx___xx___x___x_x_xx = Math.Max(__x_xx___xx___x___x_x_xx, __xx__x_____x_x_xxxxxxxx + _xx_xx_x___xxx__xx__x___);
			var first = true;
			if (irdItem._x_xxxxxxx__xxxxx__xxxx_ != null && irdItem._x_xxxxxxx__xxxxx__xxxx_.Count > 0)
			{
				// Children are placed first, 1.2 steps further right, and the parent is positioned
				// only after the cursor has moved past them.
				_xxx_x_x___x___x_x_xxx__ = _xxx_____xxx__xxxx_____x(_x_xxx___xxxx________x + 1, irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id,
					irdItem._x_xxxxxxx__xxxxx__xxxx_, __xx__x_____x_x_xxxxxxxx + _xx_xx_x___xxx__xx__x___ * 1.2f,
					_xxx_x_x___x___x_x_xxx__, ref __x_xx___xx___x___x_x_xx);
				_xxx_x_x___x___x_x_xxx__ += _xx_xx______x___x_xxx___ * 4;
				first = false;
			}
			else
			{
				// For a leaf with recorded width 10 and cursor 100, the cursor becomes 110 and the
				// item is placed at y 105.
				_xxx_x_x___x___x_x_xxx__ += subTreeWidth;
			}

			// Subtracting half the span centres the item on the span just consumed.
			var position = new PointF(__xx__x_____x_x_xxxxxxxx, _xxx_x_x___x___x_x_xxx__ - subTreeWidth / 2);
			// The flag is true only for leaves, so leaves get height -1 unless they are the root.
			__x___xxx_xxx_x__xx__x_x(_x_x_xxx____xxxx_x____x_, irdItem, position, first);
			// Marks right-side items, which the style adjustment later reads.
			irdItem.___x_x_x__xxx__xx_x_xx = true;
			// Parents are lifted by half a row height after placement.
			if (irdItem._x_xxxxxxx__xxxxx__xxxx_ != null && irdItem._x_xxxxxxx__xxxxx__xxxx_.Count > 0)
				irdItem._x____xxxxx_xxxxx__xx(0, -__x___xxx___xx__xxx_x / 2);
		}

		return _xxx_x_x___x___x_x_xxx__;
	}

	private float _x___xxx_x___xxxx__x_xxx(int _xx__xx______xx_xxx_xx_x, Guid _xx___xxxx_xxx__x_xx___x,
		List<_x_x___x__xxxx____xxxx> _x__xxx_xxxxx__x_____xxx, float _xx_____xx___x_x__xx__x, float _xxxxx__xxx_x__xx__xx_x, ref float _x__x__xxx_xx_x__x_x__x_)
	{
		// Mirror of the right-side pass: x moves left by 1.2 steps per level, and the ref maximum
		// is only passed through.
		if (_x__xxx_xxxxx__x_____xxx == null) return _xxxxx__xxx_x__xx__xx_x;
		foreach (var irdItem in _x__xxx_xxxxx__x_____xxx)
		{
			if (_xx_xx___xx_x_xxx_xx__x_(irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id)) continue;

			var subTreeWidth = _x_x_x____x_x____xx___x.ContainsKey(irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id)
				? _x_x_x____x_x____xx___x[irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id]
				: __x___xxx___xx__xxx_x;
			var first = true;
			if (irdItem._x_xxxxxxx__xxxxx__xxxx_ != null && irdItem._x_xxxxxxx__xxxxx__xxxx_.Count > 0)
			{
				_xxxxx__xxx_x__xx__xx_x = _x___xxx_x___xxxx__x_xxx(_xx__xx______xx_xxx_xx_x + 1, irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id,
					irdItem._x_xxxxxxx__xxxxx__xxxx_,
					_xx_____xx___x_x__xx__x - _xx_xx_x___xxx__xx__x___ * 1.2f, _xxxxx__xxx_x__xx__xx_x,
					ref _x__x__xxx_xx_x__x_x__x_);
				_xxxxx__xxx_x__xx__xx_x += _xx_xx______x___x_xxx___ * 4;
				first = false;
			}
			else
			{
				_xxxxx__xxx_x__xx__xx_x += subTreeWidth;
			}

			var position = new PointF(_xx_____xx___x_x__xx__x, _xxxxx__xxx_x__xx__xx_x - subTreeWidth / 2);
			__x___xxx_xxx_x__xx__x_x(_xx___xxxx_xxx__x_xx___x, irdItem, position, first);
			// Marks left-side items with a different flag than the right-side pass uses.
			irdItem._xxx_xx______x____xxxxx_ = true;
			if (irdItem._x_xxxxxxx__xxxxx__xxxx_ != null && irdItem._x_xxxxxxx__xxxxx__xxxx_.Count > 0)
				irdItem._x____xxxxx_xxxxx__xx(0, -__x___xxx___xx__xxx_x / 2);
			// Shifts each item left by its own width plus a margin, so its right edge ends short
			// of the anchor x.
			irdItem._x____xxxxx_xxxxx__xx(-irdItem.__xx_x__xx_xx_xx___x___x.Width - ____x_xx___x_x__x__x_xx,
				0);
		}

		return _xxxxx__xxx_x__xx__xx_x;
	}

	private void ____x_x____x_xxxx_xxx___(
		ref __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx __x__x______xxx_xx_xxxx,
		__x_xx____x_xx__x_xx_ _x_x___xx_xxxxx___xx__x, _x_x___x__xxxx____xxxx __xxx____xxx_xx_x__xx__x)
	{
		// Only that kind is changed. Right-placed items get the alternate value, and all others
		// keep what the base method produced.
		if (_x_x___xx_xxxxx___xx__x == __x_xx____x_xx__x_xx_.__x__x_x___xx_x__xx_x_xx)
		{
			__x__x______xxx_xx_xxxx =
				__xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x__x_x___xx_x__xx_x_xx;
			if (__xxx____xxx_xx_x__xx__x.___x_x_x__xxx__xx_x_xx)
				__x__x______xxx_xx_xxxx =
					__xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x_xx__xx___xxx_x_xxxxx;
		}
	}

	public override void __xxxx_x___x___x____x_x_(_x_x___x__xxxx____xxxx _xxx_x_x_xxxx_x__x__xx__,
		_x_x___x__xxxx____xxxx __x___xx_____x_xxxx_x_x, __x_xx____x_xx__x_xx_ _x_x____xxxx_xxxxx___x__,
		out __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx _x__xxxx_xxxxx_x____x,
		out __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx _xxx_x___xx___x__x_xx_xx)
	{
		// The base method fills both outputs first; each is then adjusted by its own item.
		base.__xxxx_x___x___x____x_x_(_xxx_x_x_xxxx_x__x__xx__, __x___xx_____x_xxxx_x_x, _x_x____xxxx_xxxxx___x__,
			out _x__xxxx_xxxxx_x____x,
			out _xxx_x___xx___x__x_xx_xx);

		____x_x____x_xxxx_xxx___(ref _x__xxxx_xxxxx_x____x, _x_x____xxxx_xxxxx___x__, _xxx_x_x_xxxx_x__x__xx__);
		____x_x____x_xxxx_xxx___(ref _xxx_x___xx___x__x_xx_xx, _x_x____xxxx_xxxxx___x__, __x___xx_____x_xxxx_x_x);

		// When either item's id matches _xx_____x_x_x__x_x__x__, both outputs are forced to the
		// same value, overriding the adjustment above.
		if (_x_x____xxxx_xxxxx___x__ == __x_xx____x_xx__x_xx_.__x__x_x___xx_x__xx_x_xx)
			if (_xx_____x_x_x__x_x__x__ == _xxx_x_x_xxxx_x__x__xx__.___xxx_xx_x_x_xxx_xxxxxx.Id ||
				_xx_____x_x_x__x_x__x__ == __x___xx_____x_xxxx_x_x.___xxx_xx_x_x_xxx_xxxxxx.Id)
			{
				_x__xxxx_xxxxx_x____x =
					__xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x__x_x___xx_x__xx_x_xx;
				_xxx_x___xx___x__x_xx_xx =
					__xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x__x_x___xx_x__xx_x_xx;
			}
	}

	public override void _xxxxx__xx__x_xx__xx__xx()
	{
		base._xxxxx__xx__x_xx__xx__xx();
		_x__x_______xxx__x___x_x();
	}

	public void __x___x_xx__x__xxxxxx__(Guid _xx___xx_xxx_x_xx___x_x_,
		List<___xxxxx_x_xx___xx__xx_> _x__xx_x__xx__x__xxx__x, RectangleF __xx_xxx_x___x__xxx_xx_, float _x__x___x_x_x_x________x)
	{
		// Grid column width is 3.6 times the default item height, and the second column starts
		// half a column width in.
		var __xxxxx__x__xxx__xx_x_xx = __xxxx_x___x_xx_xx__x_x_ * 2 * 1.2f * 1.5f;
		var ___xx_x__xx_x_xx__xxx_xx = __xxxxx__x__xxx__xx_x_xx / 2;
		var _xx___x__xx___x_xxx_xx = _x__xx_x__xx__x__xxx__x.Count;
		// With fewer than two entries the width is halved, and that halved value is what each item
		// receives as its width.
		if (_xx___x__xx___x_xxx_xx < 2)
		{
			__xxxxx__x__xxx__xx_x_xx /= 2;
			___xx_x__xx_x_xx__xxx_xx = __xxxxx__x__xxx__xx_x_xx;
		}

		// An odd count is rounded up, so the first column takes the extra entry. For 5 entries the
		// count becomes 6, entries 0–2 go in column one and 3–4 in column two.
		if (_xx___x__xx___x_xxx_xx % 2 == 1) _xx___x__xx___x_xxx_xx++;

		var _x__x_xx__x_xx__xx_x__x = __x___xxx___xx__xxx_x * 1;
		// A negative direction anchors to the rectangle's top; zero or positive anchors to its
		// bottom.
		var _x__x_x__xx_x___xx__x_xx = _x__x___x_x_x_x________x < 0
			? __xx_xxx_x___x__xxx_xx_.Top
			: __xx_xxx_x___x__xxx_xx_.Bottom;
		// Above: with direction -1 and a rounded count of 6, the grid starts 5 rows above the top.
		// Below: it starts 2 rows beneath the bottom.
		var ________x_x__x_x___xx__x_ = _x__x___x_x_x_x________x * _x__x_xx__x_xx__xx_x__x * ((_x__x___x_x_x_x________x < 0f ? _xx___x__xx___x_xxx_xx / 2 : 0) + 2);
		var _xx__x________x_x__xx__xx = new PointF(_x__x_xxxxx__xxx_xx.__x_____x_x_xx_xx__x__xx.___x_xxx____xx__xx__xxx(__xx_xxx_x___x__xxx_xx_).X - __xxxxx__x__xxx__xx_x_xx / 2,
			_x__x_x__xx_x___xx__x_xx + ________x_x__x_x___xx__x_);
		var __xxxxx_x_x_x_x___x__x_xxx = 0;
		foreach (var pos in _x__xx_x__xx__x__xxx__x)
		{
			// The index never reaches the count inside a foreach over the same list, so this break
			// does not trigger.
			if (__xxxxx_x_x_x_x___x__x_xxx >= _x__xx_x__xx__x__xxx__x.Count) break;

			float _xxxxxx_x__xx_x_x__xx_xx = 0;
			var yOffset = __xxxxx_x_x_x_x___x__x_xxx * _x__x_xx__x_xx__xx_x__x;
			// From the midpoint on, entries move to the second column and restart their row
			// numbering at zero.
			if (__xxxxx_x_x_x_x___x__x_xxx >= _xx___x__xx___x_xxx_xx / 2)
			{
				_xxxxxx_x__xx_x_x__xx_xx = ___xx_x__xx_x_xx__xxx_xx;
				yOffset = (__xxxxx_x_x_x_x___x__x_xxx - _xx___x__xx___x_xxx_xx / 2) * _x__x_xx__x_xx__xx_x__x;
			}

			// A positive direction gets the first kind; zero or negative gets the second.
			var item = new _x_x___x__xxxx____xxxx(pos,
				_x__x___x_x_x_x________x > 0f ? __x_xx____x_xx__x_xx_.__x__x_x___xx_x__xx_x_xx : __x_xx____x_xx__x_xx_.__xxx_x__xx_x__x,
				_xx__xx_xxx_xxx___x__.__xx_x_xxx___x_xxx_xx__x()._x_x_xxx_x_xx_x_xxxxx_x_,
				this, _xxxxxx_x__xx_x_x__xx_x.__x__xxxx_xx__x_xx__xxxx, _xxxxxx_x__xx_x_x__xx_x._xxxxxxx_x__x__xx_xx_xx * 1,
				false, false, false, false);
			__xx_____xx___x_xx__xx_(_xx___xx_xxx_x_xx___x_x_, item,
				new PointF(_xx__x________x_x__xx__xx.X + _xxxxxx_x__xx_x_x__xx_xx,
					_xx__x________x_x__xx__xx.Y + yOffset), ___xx_x__xx_x_xx__xxx_xx);
			__xxxxx_x_x_x_x___x__x_xxx++;
		}
	}

	private void __xx_____xx___x_xx__xx_(Guid ____x_x_xx__xxxxx_____xx,
		_x_x___x__xxxx____xxxx ________x__x__xx_x__xx, PointF ____x___xx__x_x_x__x,
		float _x_____x_xx__xxx_xxxxx__)
	{
		// Grid items are always placed at scale 1 with the flag set. Their height is the given
		// width minus 0.9 times the base value.
		________x__x__xx_x__xx.__xxx__xx_xx_xxx__xx_x(this, _xxxxxx_x__xx_x_x__xx_x,
			__x__x_xxx__xx_xx_xxxxx._x_x_____xxxxx_xxxxx__, __x__x_xxx__xx_xx_xxxxx.___x_____xxx_x_xx____xxx, ____x___xx__x_x_x__x, 1,
			_x_____x_xx__xxx_xxxxx__ - _xxxxxx_x__xx_x_x__xx_x._xxxxxxx_x__x__xx_xx_xx * _xx_x_x__xx____x__x__x, true);
		if (!_______xx__x__x_____xx_x.ContainsKey(
				________x__x__xx_x__xx.___xxx_xx_x_x_xxx_xxxxxx.Id))
			_______xx__x__x_____xx_x[________x__x__xx_x__xx.___xxx_xx_x_x_xxx_xxxxxx.Id] =
				________x__x__xx_x__xx;
		if (____x_x_xx__xxxxx_____xx != Guid.Empty)
			__x_x__xx_xx__x_xx_xx_xx(____x_x_xx__xxxxx_____xx,
				________x__x__xx_x__xx.___xxx_xx_x_x_xxx_xxxxxx.Id);
	}

	public override void __x__xx__x_xxxx_xx___x(int[] ___x_x__xxx_xxx__xx___x_,
		int __xx___xx__x__x_x_x__xx, bool ____x__xx_x_xxxxx__xxxxx)
	{
		// Both tables are rebuilt, so nothing from a previous layout carries over.
		_x_x_x____x_x____xx___x = new Dictionary<Guid, float>();
		__x_x__x_xxx_x___xxx_x = new HashSet<Guid>();

		var spreadSheets = ___x_xx_xx_xx____xx__xx._x_x__x__xxxxx__xxxxxxxx;
		var root = new _x_x___x__xxxx____xxxx(spreadSheets, __x_xx____x_xx__x_xx_.None,
			_xx__xx_xxx_xxx___x__.__xx_x_xxx___x_xxx_xx__x()._x_x_xxx_x_xx_x_xxxxx_x_,
			this, _xxxxxx_x__xx_x_x__xx_x.__x__xxxx_xx__x_xx__xxxx, _xxxxxx_x__xx_x_x__xx_x._xxxxxxx_x__x__xx_xx_xx,
			false, true, false, false)
		{
			_x_xxxxxxx__xxxxx__xxxx_ = new List<_x_x___x__xxxx____xxxx>(),
			___xx__xx___x________xx = new List<_x_x___x__xxxx____xxxx>(),
			_x_xx__x____x_x_x_xx_x_ = new List<_x_x___x__xxxx____xxxx>()
		};
		// The root is registered before anything else, so later placements of its id do not
		// replace it.
		_______xx__x__x_____xx_x[spreadSheets.Id] = root;
		foreach (var layout in ___x_xx_xx_xx____xx__xx.___x_x__xxxx___xxx__xx_x)
			___xxxx_xx__x_x_xxxx____.Add(layout);
		var struirdLayout = _xx__xx_xxx_xxx___x__.__x_x_xxx_xxxx__x_xx_(spreadSheets);
		// Without this layout object, the root is registered but never placed.
		if (struirdLayout == null) return;
		struirdLayout.__xx_x_xxxxx__xxx____x(_xx__xx_xxx_xxx___x__._x_xxx_xx__xxx_xx_x___, this, 0,
			_xx__xx_xxx_xxx___x__.___x_xxx___x_xx_xx_x_xxx);
		var ird2 = _x__xxx_x_xxx_x___xx____();
		// All three lists share one comparer, so grid and tree order follow the same ordering.
		struirdLayout._xxxx_xx__xxxx__xxx___x.Sort(ird2);
		struirdLayout.__x_xx_xx_x___xxxxxxxxxx.Sort(ird2);
		struirdLayout._x_xxxxxx__xxx_xxxx_xx_x.Sort(ird2);
		_x_x__x____x_xx___x___xx(root, struirdLayout._xxxx_xx__xxxx__xxx___x, __x_xx____x_xx__x_xx_.Child,
			0);

		// Reset before the measuring pass raises it to the deepest level reached.
		___x__xx__x__xxxxxx_x_x = 0;
		var loc = new PointF(_xxxxxx_x__xx_x_x__xx_x._x___xxxxxx_xxx_xx__x_xx / 2,
			_xxxxxx_x__xx_x_x__xx_x._xxxx_x__xx___x_x__x_xx_ / 2);
		root._x_xxx_x_x_x__x_x__x_x__();
		// The root is placed with scale 1.2 and no parent, then shifted by half its bounds so it
		// is centred on the start point.
		__x___xxx_xxx_x__xx__x_x(Guid.Empty, root, loc, false, 1.2f);
		{
			root._x____xxxxx_xxxxx__xx(-root.__xx_x__xx_xx_xx___x___x.Width / 2,
				-root.__xx_x__xx_xx_xx___x___x.Height / 2);
			__x___x_xx__x__xxxxxx__(struirdLayout._x_x__x__xxxxx__xxxxxxxx.Id, struirdLayout.__x_xx_xx_x___xxxxxxxxxx,
				root.__xx_x__xx_xx_xx___x___x, -1);
			__x___x_xx__x__xxxxxx__(struirdLayout._x_x__x__xxxxx__xxxxxxxx.Id, struirdLayout._x_xxxxxx__xxx_xxxx_xx_x,
				root.__xx_x__xx_xx_xx___x___x, 1);
			var subTreeLeftWidth = _xx_xx_x___xxx__xx__x___;
			var leftmostTopItemLoc = new PointF(root._xxxxx_x_x_xxx__x__x_x_x.X + subTreeLeftWidth,
				root._xxxxx_x_x_xxx__x__x_x_x.Y + ____x__xx___x__x_x_x_x_);
			float oldSubTreeWidth = 0;
			var leftmostTopItemY = leftmostTopItemLoc.Y;
			// Measures the whole child tree, starting one step right of the root and one offset
			// below its location.
			____xx_xx___x_xxxxxxxx_x(1, root.___xxx_xx_x_x_xxx_xxxxxx.Id, root._x_xxxxxxx__xxxxx__xxxx_,
				leftmostTopItemLoc.X, ref leftmostTopItemY);
			var topItemsSubTreeLeftWidth = 0f;
			var topItems = new List<_x_x___x__xxxx____xxxx>();
			// Children without a recorded width, such as ones skipped as duplicates, are left out
			// of the split.
			foreach (var iItem in root._x_xxxxxxx__xxxxx__xxxx_)
				if (_x_x_x____x_x____xx___x.ContainsKey(iItem.___xxx_xx_x_x_xxx_xxxxxx.Id))
				{
					var subTreeWidth = _x_x_x____x_x____xx___x[iItem.___xxx_xx_x_x_xxx_xxxxxx.Id];
					topItems.Add(iItem);
					topItemsSubTreeLeftWidth += subTreeWidth;
				}

			// Finds where the running sum comes closest to half the total. Widths 30, 20, 50 give
			// half 50, and sums of 30, 50 and 100 pick index 1. On a tie the earlier index is
			// kept.
			var halfDelta = topItemsSubTreeLeftWidth / 2;
			var min = float.MaxValue;
			var iMin = -1;
			var iterative = 0f;
			var i = 0;
			// The index counts every root child, including those with no recorded width.
			foreach (var iItem in root._x_xxxxxxx__xxxxx__xxxx_)
			{
				if (_x_x_x____x_x____xx___x.ContainsKey(iItem.___xxx_xx_x_x_xxx_xxxxxx.Id))
				{
					var subTreeWidth = _x_x_x____x_x____xx___x[iItem.___xxx_xx_x_x_xxx_xxxxxx.Id];
					iterative += subTreeWidth;
					var d = Math.Abs(iterative - halfDelta);
					if (d < min)
					{
						min = d;
						iMin = i;
					}
				}

				i++;
			}

			var topItemsAfter = new List<_x_x___x__xxxx____xxxx>();
			float max = 0;
			var topItemsBefore = new List<_x_x___x__xxxx____xxxx>();
			float topItemsBeforeSubtreeWidth = 0;
			for (var iRemoveItem = 0; iRemoveItem < topItems.Count; iRemoveItem++)
			{
				var irdItem = topItems[iRemoveItem];
				var subTreeWidth = _x_x_x____x_x____xx___x[irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id];
				// Items up to the split go to the after list and the rest to the before list. Both
				// are linked to the root.
				if (iRemoveItem <= iMin)
				{
					topItemsAfter.Add(irdItem);
					max += subTreeWidth;
					__x_x__xx_xx__x_xx_xx_xx(root.___xxx_xx_x_x_xxx_xxxxxx.Id,
						irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id);
				}
				else
				{
					topItemsBefore.Add(irdItem);
					topItemsBeforeSubtreeWidth += subTreeWidth;
					__x_x__xx_xx__x_xx_xx_xx(root.___xxx_xx_x_x_xxx_xxxxxx.Id,
						irdItem.___xxx_xx_x_x_xxx_xxxxxx.Id);
				}
			}

			// If nothing falls past the split, the whole set moves to the before list so it is
			// placed on the right side.
			if (topItemsBefore.Count == 0)
			{
				topItemsBefore = topItemsAfter;
				topItemsBeforeSubtreeWidth = max;
				topItemsAfter = new List<_x_x___x__xxxx____xxxx>();
			}

			float afterDistance = _xx_x_x__xx____x__x__x * __xxxx_x___x_xx_xx__x_x_;
			// The right group starts one step plus the gap right of the root. It is raised by half
			// its span and three quarters of a row so it sits centred on the root's level.
			leftmostTopItemLoc = new PointF(root._xxxxx_x_x_xxx__x__x_x_x.X + _xx_xx_x___xxx__xx__x___ + afterDistance,
				root._xxxxx_x_x_xxx__x__x_x_x.Y + ____x__xx___x__x_x_x_x_ - topItemsBeforeSubtreeWidth / 2 -
				__x___xxx___xx__xxx_x * 0.75f);

			// The right pass's maximum x is collected into oldSubTreeWidth.
			_xxx_____xxx__xxxx_____x(1, Guid.Empty, topItemsBefore, leftmostTopItemLoc.X, leftmostTopItemLoc.Y,
				ref oldSubTreeWidth);
			// The left group uses the same offsets mirrored to the left and is centred by its own
			// span.
			leftmostTopItemLoc = new PointF(root._xxxxx_x_x_xxx__x__x_x_x.X - _xx_xx_x___xxx__xx__x___ - afterDistance,
				root._xxxxx_x_x_xxx__x__x_x_x.Y + ____x__xx___x__x_x_x_x_ - max / 2 - __x___xxx___xx__xxx_x * 0.75f);
			var oldLeftSubTreeWidth = 0f;
			_x___xxx_x___xxxx__x_xxx(1, Guid.Empty, topItemsAfter, leftmostTopItemLoc.X, leftmostTopItemLoc.Y,
				ref oldLeftSubTreeWidth);

			float minX = float.MaxValue,
				maxX = float.MinValue,
				minY = float.MaxValue,
				maxY = float.MinValue;
			// Bounds are gathered over every item in that collection, and a collection with no
			// items leaves them at their starting extremes.
			foreach (var irdItem in ___xxx__xx_xx_xx__x___x_)
			{
				minX = Math.Min(minX, irdItem.__xx_x__xx_xx_xx___x___x.Left);
				maxX = Math.Max(maxX, irdItem.__xx_x__xx_xx_xx___x___x.Right);
				minY = Math.Min(minY, irdItem.__xx_x__xx_xx_xx___x___x.Top);
				maxY = Math.Max(maxY, irdItem.__xx_x__xx_xx_xx___x___x.Bottom);
			}

			var left = -minX + _xxxxxx_x__xx_x_x__xx_x._x___xxxxxx_xxx_xx__x_xx;
			var leftOffset = -maxX + _xxxxxx_x__xx_x_x__xx_x._x___xxxxxx_xxx_xx__x_xx / 2;
			// The resulting width is maxX - minX. For minX -100 and maxX 300 it is 400, starting
			// at -300 plus half the base width.
			var right = left - _xxxxxx_x__xx_x_x__xx_x._x___xxxxxx_xxx_xx__x_xx / 2;
			var top = -minY + _xxxxxx_x__xx_x_x__xx_x._xxxx_x__xx___x_x__x_xx_;
			var topOffset = -maxY + ____x__xx___x__x_x_x_x_ * 2;
			// The resulting height is maxY - minY plus the base height, minus four paddings.
			var bottom = top - ____x__xx___x__x_x_x_x_ * 2;
			__xx_xxx____xxxxx_xx_ = new RectangleF(leftOffset, topOffset, right - leftOffset, bottom - topOffset);
		}
	}
}
