/*
 * Places child nodes in a ring around a node, draws an arc-shaped scrollbar when there are more
 * related thoughts than shown children, and rebuilds that child set from a neighborhood of
 * thoughts and links. The refresh method `_x____xx_xxxx_xx_xx_xx_` gathers thoughts from the
 * current children and the neighborhood. It sorts the children by angle and the thoughts by the
 * brain's order, creates new children while there are fewer than 15, and reassigns visible slots
 * shifted by the scroll offset. It then wires up link nodes. Scroll state is shared among the
 * hidden-count property, the scroll offset field and `totalChildCount`. Any removal or
 * reassignment sets the hidden count to -1, and the next refresh recomputes it from the thought
 * count. Drawing and hit positions go from model to screen coordinates by scaling with the
 * renderer's size divided by 16 and then adding an offset; `_xx___xxxx__xxxx_x_x_xx_` inverts that
 * mapping.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.__xx____x____xxxx_____xx;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_.___xxxx_xxx_xxxx____x__;

namespace WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x
{
	public class __xxx__xxxxx_x_xx_____ : _xxxx___x_xxxx_x_xxx___
	{
		/// <summary>
		/// Multiplier applied to the label distance and to the label box height in the label layout
		/// methods below.
		/// </summary>
		public const float _xx____x___xxx____x_xxxx = 1.3f;

		public const float _x_xx__xxx____x__x___x_ = -950f;

		public float __x_x__xx_xxxx___x_x_xx;

		/// <summary>
		/// Reference node for the angular child sort built in `__x_x_xx_xx___x_xxxxx___`; whenever
		/// it is set, it takes precedence over the parent node.
		/// </summary>
		public __xxx__xxxxx_x_xx_____ ___xx___x______x_x_xxx;

		/// <summary>
		/// Lower hue bound: it is added to every child's hue in the refresh, and together with the
		/// upper bound it also scales the hue range.
		/// </summary>
		public float __x_xxx__x______xx___x;

		/// <summary>
		/// Upper hue bound; the refresh computes its hue range as this value minus the lower bound
		/// times count/(count+1).
		/// </summary>
		public float _x____x_x__xx___x_x__xx_;

		/// <summary>
		/// Scroll offset: the number of sorted thoughts that come before the first child slot.
		/// `______x___xx__xx__xxxx__` and the refresh keep it within 0..hidden count.
		/// </summary>
		public int _x__xx__xx_xxx___xxx____;

		/// <summary>
		/// Stored by `_xxx__x_xx_xx_xx____x_` for only two state values and reset by
		/// `__xxx__x__xxx___xx___xxx`.
		/// </summary>
		public _xxxx___x_xxxx_x_xxx___._x_x_xx____xx_xx__x__x__ _xx_x_x_x_x_x_x_xx_x_x;

		/// <summary>
		/// Link ids queued by `__xxx__xx__x_x_xx_x_x__x`. The parent's refresh hands them to its
		/// link-node pass when this child's slot is reassigned, then clears them.
		/// </summary>
		private HashSet<Guid> pendingLinkIds;

		/// <summary>
		/// Created lazily, so null and empty both mean no children. The refresh creates new entries
		/// only while there are fewer than 15, but `___xxxxx_x__xxxx__xx_` adds without that limit.
		/// </summary>
		private List<__xxx__xxxxx_x_xx_____> children;

		/// <summary>
		/// Second position, set together with the main position in the constructor and in
		/// `_xx___xxxx__xxxx_x_x_xx_`, and shifted by the nudge methods at the end of the class.
		/// </summary>
		public _xxxx____x_xxx___xx_xxxx _x_xxx_xxx____x__xxx___;

		/// <summary>
		/// Last screen point given to `_xx___xxxx__xxxx_x_x_xx_`, stored without scaling.
		/// </summary>
		public _xxxx____x_xxx___xx_xxxx ___x_____x__xx_xxx_x_x_;

		/// <summary>
		/// Parent ring node, assigned by `CreateChild`. It sets the label direction in
		/// `__xx___x_____x____x_xx_` and is the default reference for the angular sort.
		/// </summary>
		public __xxx__xxxxx_x_xx_____ __xx__x___x_x__x__x_xx_;

		/// <summary>
		/// Each scale factor in this class is this renderer's size divided by 16, so a size of 32
		/// doubles every length.
		/// </summary>
		private __xxx_xxx_xxx__xx___xxxx renderer;

		public bool ____x_x__x_xx____xx__xx;

		/// <summary>
		/// `CreateChild` sets this flag on every node it makes. Such nodes skip the refresh
		/// entirely and report 65% of the renderer size.
		/// </summary>
		public bool __x____xx_x_xx__x_x_x;

		/// <summary>
		/// When true, `__xxx_x_x___xx_xxx_xx_x_` leaves this node's position untouched.
		/// </summary>
		public bool _xx_____x________x__;

		public float __x________xx__xxxx_xx
		{
			get
			{
				return 150f;
			}
		}

		/// <summary>
		/// Switched by the two methods below. It only changes the scrollbar colors and opacity.
		/// </summary>
		private bool isHighlighted;

		/// <summary>
		/// Each link is registered under both of its endpoint thought ids, so it can be found from
		/// either end and appears in two lists.
		/// </summary>
		private Dictionary<Guid, List<_xx__x____x__xx_xxxx___x>> linksByThought;

		public void _xxxxxx_xx_x__xxx_()
		{
			isHighlighted = true;
		}

		public void __x_____x___xx__x__x__x()
		{
			isHighlighted = false;
		}

		/// <summary>
		/// Draws a ring segment of the given thickness centered on `radius`, with its ends pulled
		/// in by a cap angle. Both angles are first brought into [0, 2π), and then the end is
		/// raised above the start, so the segment always runs toward increasing angle.
		/// </summary>
		private void DrawArcBar(int layer, _xxxx____x_xxx___xx_xxxx center, float radius, double startAngle, double endAngle, float thickness, float capLength, object tag, ___xxxxxx_x_x_x_ hitShape)
		{
			if (startAngle < 0.0)
			{
				startAngle += Math.PI * 2.0;
			}
			if (endAngle < 0.0)
			{
				endAngle += Math.PI * 2.0;
			}
			if (endAngle < startAngle)
			{
				endAngle += Math.PI * 2.0;
			}
			// The band spans radius ± thickness/2. With radius 40 and thickness 10, the inner
			// radius is 35 and the outer radius is 45.
			double innerRadius = (double)radius - (double)thickness / 2.0;
			double outerRadius = (double)radius + (double)thickness / 2.0;
			// Turns the cap length into an angle (arc length / radius) scaled by 2.1. With cap
			// 3.5, inner radius 35 gives 0.21 rad and outer radius 45 gives about 0.163 rad, so
			// the inner edge is pulled in further.
			double innerCapAngle = 2.1 * (double)capLength / innerRadius;
			double innerStart = startAngle + innerCapAngle;
			double innerEnd = endAngle - innerCapAngle;
			double outerCapAngle = 2.1 * (double)capLength / outerRadius;
			double outerStart = startAngle + outerCapAngle;
			double outerEnd = endAngle - outerCapAngle;
			double innerStartX = center._x_xxxxx__xx__x_xx__xx_ + innerRadius * Math.Cos(startAngle);
			double innerStartY = center._xxx_xxxx___x_xx_xxx__x_ + innerRadius * Math.Sin(startAngle);
			double outerStartX = center._x_xxxxx__xx__x_xx__xx_ + outerRadius * Math.Cos(startAngle);
			double outerStartY = center._xxx_xxxx___x_xx_xxx__x_ + outerRadius * Math.Sin(startAngle);
			double innerCapX = center._x_xxxxx__xx__x_xx__xx_ + innerRadius * Math.Cos(startAngle + innerCapAngle);
			double innerCapY = center._xxx_xxxx___x_xx_xxx__x_ + innerRadius * Math.Sin(startAngle + innerCapAngle);
			double outerCapX = center._x_xxxxx__xx__x_xx__xx_ + outerRadius * Math.Cos(startAngle + outerCapAngle);
			double outerCapY = center._xxx_xxxx___x_xx_xxx__x_ + outerRadius * Math.Sin(startAngle + outerCapAngle);
			// Midpoint between the inner and outer start-cap points; it is used only as the center
			// of the dot drawn below.
			double midCapX = innerCapX * 0.5 + outerCapX * 0.5;
			double midCapY = innerCapY * 0.5 + outerCapY * 0.5;
			double outerEndX = center._x_xxxxx__xx__x_xx__xx_ + outerRadius * Math.Cos(endAngle);
			double outerEndY = center._xxx_xxxx___x_xx_xxx__x_ + outerRadius * Math.Sin(endAngle);
			double innerEndX = center._x_xxxxx__xx__x_xx__xx_ + innerRadius * Math.Cos(endAngle);
			double innerEndY = center._xxx_xxxx___x_xx_xxx__x_ + innerRadius * Math.Sin(endAngle);
			double innerEndCapX = center._x_xxxxx__xx__x_xx__xx_ + innerRadius * Math.Cos(endAngle - innerCapAngle);
			double innerEndCapY = center._xxx_xxxx___x_xx_xxx__x_ + innerRadius * Math.Sin(endAngle - innerCapAngle);
			// If the sweep is shorter than two cap angles, the caps overlap. A sweep of 0.3 rad
			// with an inner cap angle of 0.21 gives innerStart > innerEnd. In that case a full
			// circle of diameter `thickness` is also drawn at the start cap.
			if (innerStart > innerEnd || outerStart > outerEnd)
			{
				renderer._____x_x_xx_xx__xx__x_x_(__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__().__x___xx_xxx_x_x__x_x__x((float)midCapX, (float)midCapY, thickness / 2f, 0f, (float)Math.PI * 2f, false).__xx_xx__xx_x_x_x_x__x_())._x_x___xx_x_x__x____x__x(hitShape)._xx__xxx____x__x__xxxx_(tag)._xxx_xxx___xx_xxx_xx__(layer);
			}
			// A single closed path starts at the inner start cap and runs through the start
			// corners to the outer cap. It follows the outer arc forward, passes the end corners,
			// and comes back along the inner arc from innerEnd to innerStart with the opposite
			// direction flag. Every path gets the same hit shape, tag and layer.
			renderer._____x_x_xx_xx__xx__x_x_(__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__().____x_xx_x_x__x____x_xx_((float)innerCapX, (float)innerCapY)._xxxx__xxx_xxxxx_x_xxxx((float)innerStartX, (float)innerStartY, (float)outerStartX, (float)outerStartY, (float)outerCapX, (float)outerCapY).__x___xx_xxx_x_x__x_x__x(center._x_xxxxx__xx__x_xx__xx_, center._xxx_xxxx___x_xx_xxx__x_, (float)outerRadius, (float)outerStart, (float)outerEnd, false)._xxxx__xxx_xxxxx_x_xxxx((float)outerEndX, (float)outerEndY, (float)innerEndX, (float)innerEndY, (float)innerEndCapX, (float)innerEndCapY).__x___xx_xxx_x_x__x_x__x(center._x_xxxxx__xx__x_xx__xx_, center._xxx_xxxx___x_xx_xxx__x_, (float)innerRadius, (float)innerEnd, (float)innerStart, true).__xx_xx__xx_x_x_x_x__x_())._x_x___xx_x_x__x____x__x(hitShape)._xx__xxx____x__x__xxxx_(tag)._xxx_xxx___xx_xxx_xx__(layer);
		}

		/// <summary>
		/// Angle between neighboring child slots. With fewer than 3 children (or none) it is a
		/// fixed π/7.5 (24°); otherwise it divides the full circle, so 8 children give π/4.
		/// </summary>
		private float GetChildAngleStep()
		{
			if (children == null || children.Count < 3)
			{
				return (float)Math.PI / 7.5f;
			}
			return (float)Math.PI * 2f / (float)children.Count;
		}

		/// <summary>
		/// Direction from this node to the first child, as given by `Math.Atan2`, in (-π, π]. With
		/// fewer than 3 children it falls back to -π/4.
		/// </summary>
		private float GetFirstChildAngle()
		{
			if (children == null || children.Count < 3)
			{
				return (float)(-Math.PI / 4.0);
			}
			_xxxx____x_xxx___xx_xxxx origin = _xxxx_x__x_xxx____xxxxx;
			_xxxx____x_xxx___xx_xxxx first = children[0]._xxxx_x__x_xxx____xxxxx;
			return (float)Math.Atan2(first._xxx_xxxx___x_xx_xxx__x_ - origin._xxx_xxxx___x_xx_xxx__x_, first._x_xxxxx__xx__x_xx__xx_ - origin._x_xxxxx__xx__x_xx__xx_);
		}

		/// <summary>
		/// Direction to the last child, or π/2 with fewer than 3 children. Together with the method
		/// above it defines the span of the scrollbar arc.
		/// </summary>
		private float GetLastChildAngle()
		{
			if (children == null || children.Count < 3)
			{
				return (float)Math.PI / 2f;
			}
			_xxxx____x_xxx___xx_xxxx origin = _xxxx_x__x_xxx____xxxxx;
			_xxxx____x_xxx___xx_xxxx last = children[children.Count - 1]._xxxx_x__x_xxx____xxxxx;
			return (float)Math.Atan2(last._xxx_xxxx___x_xx_xxx__x_ - origin._xxx_xxxx___x_xx_xxx__x_, last._x_xxxxx__xx__x_xx__xx_ - origin._x_xxxxx__xx__x_xx__xx_);
		}

		/// <summary>
		/// Returns {start, end, sweep}. Only start and sweep are adjusted; end is the raw
		/// last-child angle. The sweep is widened to at least π around the middle of the span and
		/// narrowed to at most 11π/6. Then it is trimmed by a quarter step, with an eighth step
		/// taken off each side. With fewer than 3 children the span is -π/4 to π/2 (3π/4). It
		/// widens to π, so start becomes -3π/8, and the 24° step then gives start -3π/8 + π/60 and
		/// sweep π - π/30.
		/// </summary>
		public float[] _x__xx_xx___xxxx_x_____()
		{
			float startAngle = GetFirstChildAngle();
			float endAngle = GetLastChildAngle();
			float sweep = endAngle - startAngle;
			// A negative difference means the last child lies past the ±π wrap, so one full turn
			// is added. For example, first 0 and last -π/3 give 5π/3.
			if (sweep < 0f)
			{
				sweep += (float)Math.PI * 2f;
			}
			if (sweep < (float)Math.PI)
			{
				float previousSweep = sweep;
				sweep = (float)Math.PI;
				float growth = sweep - previousSweep;
				startAngle -= growth / 2f;
			}
			if (sweep > (float)Math.PI * 11f / 6f)
			{
				float previousSweep2 = sweep;
				sweep = (float)Math.PI * 11f / 6f;
				float shrink = previousSweep2 - sweep;
				startAngle += shrink / 2f;
			}
			float step = GetChildAngleStep();
			startAngle += step / 8f;
			sweep -= step / 4f;
			return new float[3] { startAngle, endAngle, sweep };
		}

		/// <summary>
		/// Draws the scrollbar track and thumb around this node. Nothing is drawn while the hidden
		/// count is 0, or -1 while it awaits recomputation. The thumb covers the visible share of
		/// all thoughts. With 20 thoughts, 5 hidden and scroll 2, it starts at 0.1, has size 0.75
		/// and ends at 0.85.
		/// </summary>
		public void _xxx_x____xx___xx___xxx_(float radius, __xxx_xxx_xxx__xx___xxxx canvas, _xxxx____x_xxx___xx_xxxx offset, _xxx_xxxxx_x_x__x_xx___ theme)
		{
			if (______xxxx_xxxxxxx__xx_x <= 0)
			{
				return;
			}
			float total = ((totalChildCount < 1) ? 1 : totalChildCount);
			float hidden = ______xxxx_xxxxxxx__xx_x;
			float scrolled = _x__xx__xx_xxx___xxx____;
			float visible = total - hidden;
			float thumbStart = scrolled / total;
			float thumbSize = visible / total;
			float thumbEnd = thumbStart + thumbSize;
			// Small thumbs are raised to 4% of the bar and centered on their old start, then
			// clamped to [0, 1]. With 100 thoughts, 98 hidden and scroll 50, the thumb goes from
			// size 0.02 to the range 0.48–0.52.
			if (thumbSize < 0.04f)
			{
				thumbSize = 0.04f;
				thumbStart -= thumbSize / 2f;
				thumbEnd = thumbStart + thumbSize;
				if (thumbStart < 0f)
				{
					thumbStart = 0f;
				}
				if (thumbEnd > 1f)
				{
					thumbEnd = 1f;
				}
			}
			// At renderer size 16 the scale is 1: cap length 3.5, inset 1.5 and track thickness
			// 10.5. All of these grow linearly with the renderer size.
			float scale = renderer._x_x_x_x_xx_x______xx__ / 16f;
			float capLength = 3.5f * scale;
			float inset = 1.5f * scale;
			radius *= scale;
			float[] angles = _x__xx_xx___xxxx_x_____();
			float startAngle = angles[0];
			float sweep = angles[2];
			float arcLength = radius * sweep;
			float trackThickness = 3f * capLength;
			float length = arcLength;
			// Each thumb end is pulled inward by 0.65 cap lengths, expressed as a fraction of the
			// arc length at the unreduced radius. This keeps the thumb's caps inside the track.
			float thumbStartFraction = thumbStart + 0.65f * capLength / length;
			float thumbEndFraction = thumbEnd - 0.65f * capLength / length;
			canvas._xx_xxx_x__x_xxxxx__x_ = 1f * scale;
			canvas._____x__xx_xx__xxx = __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
			__x_x__x_x_xx__xx_xxx_x_ trackColor = theme.____xxx_xxxx__x_x______;
			__x_x__x_x_xx__xx_xxx_x_ thumbColor = theme.__xx_x__x__xxx__xxxxxx_;
			__x_x__x_x_xx__xx_xxx_x_ highlightColor = theme.___x_xx_x__xx_x_xxx_xxx;
			_xxxx____x_xxx___xx_xxxx center = _____x_xx_______xx_xxxx_(offset);
			float barStart = startAngle;
			float barSweep = sweep;
			float thumbAngle = startAngle + thumbStartFraction * sweep;
			float thumbSweep = thumbEndFraction * sweep - thumbStartFraction * sweep;
			// Track color at alpha 120 while highlighted and 60 otherwise. The next assignment
			// picks the highlight color at full alpha, or the thumb color at alpha 120.
			canvas._x_x_xx____x__x__xx____x = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(isHighlighted ? 120 : 60, (int)trackColor.___xxx__xx_xx___x___xxx, (int)trackColor.___xx_xx_______x_____xxx, (int)trackColor._xxxxx_x_x_x_____x_x___);
			canvas._____x__xx_xx__xxx = (isHighlighted ? __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(255, (int)highlightColor.___xxx__xx_xx___x___xxx, (int)highlightColor.___xx_xx_______x_____xxx, (int)highlightColor._xxxxx_x_x_x_____x_x___) : __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(120, (int)thumbColor.___xxx__xx_xx___x___xxx, (int)thumbColor.___xx_xx_______x_____xxx, (int)thumbColor._xxxxx_x_x_x_____x_x___));
			// The track sits 2.5 cap lengths inside the scaled radius. Its tag carries `true` plus
			// both the bar and thumb ranges and the screen center. Its hit shape is a ring sector
			// over the whole sweep.
			DrawArcBar(18, center, radius - capLength * 2.5f, startAngle, startAngle + sweep, trackThickness, capLength, _x_x__xx__x__xx__x_xxx_x.___xxx_______x_x__xxx___<WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxx__x_xx_xx__x_____x.__xxx_x_xx_x_xx__xxxxx__>().___xxx__x_x_xx___x_xx__(_x_x__xx__x__xx__x_xxx_x as _xx__x_x_x_____x_xx__, this, true, barStart, barSweep, thumbAngle, thumbSweep, center), new _x_xx_xx_xx___xx_x_xx_xx(center, radius - capLength * 2.5f - trackThickness / 2f, radius - capLength * 2.5f + trackThickness / 2f, startAngle, sweep, _x_xxx_x_____x___xx_x__.Ring));
			canvas._x_x_xx____x__x__xx____x = (isHighlighted ? __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(255, (int)thumbColor.___xxx__xx_xx___x___xxx, (int)thumbColor.___xx_xx_______x_____xxx, (int)thumbColor._xxxxx_x_x_x_____x_x___) : __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(110, (int)thumbColor.___xxx__xx_xx___x___xxx, (int)thumbColor.___xx_xx_______x_____xxx, (int)thumbColor._xxxxx_x_x_x_____x_x___));
			// At scale 1 the thumb is 10.5 − 4.5 = 6 thick, so it is drawn inside the track. Its
			// tag carries `false`, and its hit sector still spans the full track thickness but
			// only the thumb's angular range.
			float thumbThickness = trackThickness - 3f * inset;
			DrawArcBar(18, center, radius - capLength * 2.5f, startAngle + thumbStartFraction * sweep, startAngle + thumbEndFraction * sweep, thumbThickness, capLength, _x_x__xx__x__xx__x_xxx_x.___xxx_______x_x__xxx___<WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxx__x_xx_xx__x_____x.__xxx_x_xx_x_xx__xxxxx__>().___xxx__x_x_xx___x_xx__(_x_x__xx__x__xx__x_xxx_x as _xx__x_x_x_____x_xx__, this, false, barStart, barSweep, thumbAngle, thumbSweep, center), new _x_xx_xx_xx___xx_x_xx_xx(center, radius - capLength * 2.5f - trackThickness / 2f, radius - capLength * 2.5f + trackThickness / 2f, startAngle + thumbStartFraction * sweep, thumbSweep, _x_xxx_x_____x___xx_x__.Ring));
		}

		/// <summary>
		/// Model-to-screen mapping: point × (size/16) + offset. At size 32, point (10, 5) with
		/// offset (100, 0) becomes (120, 10).
		/// </summary>
		public static _xxxx____x_xxx___xx_xxxx _x__x_x_xx____xx_xx_x_x_(_xxxx____x_xxx___xx_xxxx point, __xxx_xxx_xxx__xx___xxxx pointRenderer, _xxxx____x_xxx___xx_xxxx offset)
		{
			float scale = pointRenderer._x_x_x_x_xx_x______xx__ / 16f;
			return new _xxxx____x_xxx___xx_xxxx(point._x_xxxxx__xx__x_xx__xx_ * scale + offset._x_xxxxx__xx__x_xx__xx_, point._xxx_xxxx___x_xx_xxx__x_ * scale + offset._xxx_xxxx___x_xx_xxx__x_);
		}

		/// <summary>
		/// This node's position on screen, using its own renderer's scale.
		/// </summary>
		public _xxxx____x_xxx___xx_xxxx _____x_xx_______xx_xxxx_(_xxxx____x_xxx___xx_xxxx offset)
		{
			return _x__x_x_xx____xx_xx_x_x_(_xxxx_x__x_xxx____xxxxx, renderer, offset);
		}

		/// <summary>
		/// Number of thoughts that have no child slot. The constructor and every removal or
		/// reassignment set it to -1, and the refresh then recomputes it as thoughts minus
		/// children, floored at 0.
		/// </summary>
		public int ______xxxx_xxxxxxx__xx_x { get; private set; }


		/// <summary>
		/// Any positive delta scrolls forward by exactly one step, and zero or negative scrolls
		/// back one, whatever the magnitude. The result is clamped to [0, hidden count]; while the
		/// count is -1 this lands on 0.
		/// </summary>
		public void ______x___xx__xx__xxxx__(float delta)
		{
			if (delta > 0f)
			{
				_x__xx__xx_xxx___xxx____++;
			}
			else if (delta <= 0f)
			{
				_x__xx__xx_xxx___xxx____--;
			}
			if (_x__xx__xx_xxx___xxx____ > ______xxxx_xxxxxxx__xx_x)
			{
				_x__xx__xx_xxx___xxx____ = ______xxxx_xxxxxxx__xx_x;
			}
			if (_x__xx__xx_xxx___xxx____ < 0)
			{
				_x__xx__xx_xxx___xxx____ = 0;
			}
		}

		/// <summary>
		/// Removing a known child marks the hidden count for recomputation; an unknown child or a
		/// null list changes nothing.
		/// </summary>
		public void __x_xx_x______x___xx(__xxx__xxxxx_x_xx_____ child)
		{
			if (children != null && children.Contains(child))
			{
				children.Remove(child);
				______xxxx_xxxxxxx__xx_x = -1;
			}
		}

		public int _xx_xxxxxx____xxxxxxx_x_ => children?.Count ?? 0;

		/// <summary>
		/// Yields nothing while the list is null. Because it enumerates the live list, changing the
		/// children during iteration makes the `List&lt;T&gt;` enumerator throw.
		/// </summary>
		public IEnumerable<__xxx__xxxxx_x_xx_____> __xxx_x__x_x___x__xx_xxx
		{
			get
			{
				if (children == null)
				{
					yield break;
				}
				foreach (__xxx__xxxxx_x_xx_____ item in children)
				{
					yield return item;
				}
			}
		}

		/// <summary>
		/// Creates the index and the per-id list on first use. Adding the same link twice leaves
		/// two entries.
		/// </summary>
		public void ___x__xxxxxxxx_x_x____x(Guid thoughtId, _xx__x____x__xx_xxxx___x link)
		{
			if (linksByThought == null)
			{
				linksByThought = new Dictionary<Guid, List<_xx__x____x__xx_xxxx___x>>();
			}
			if (!linksByThought.ContainsKey(thoughtId))
			{
				linksByThought[thoughtId] = new List<_xx__x____x__xx_xxxx___x>();
			}
			linksByThought[thoughtId].Add(link);
		}

		/// <summary>
		/// Matches direction exactly: ThoughtIdA must equal the first argument and ThoughtIdB the
		/// second. It searches the list under A, then the list under B, and returns the first
		/// match, or null when nothing matches or no index exists.
		/// </summary>
		private _xx__x____x__xx_xxxx___x FindLink(Guid thoughtIdA, Guid thoughtIdB)
		{
			if (linksByThought == null)
			{
				return null;
			}
			if (linksByThought.ContainsKey(thoughtIdA))
			{
				foreach (_xx__x____x__xx_xxxx___x item in linksByThought[thoughtIdA])
				{
					if (item.ThoughtIdA == thoughtIdA && item.ThoughtIdB == thoughtIdB)
					{
						return item;
					}
				}
			}
			if (linksByThought.ContainsKey(thoughtIdB))
			{
				foreach (_xx__x____x__xx_xxxx___x item2 in linksByThought[thoughtIdB])
				{
					if (item2.ThoughtIdA == thoughtIdA && item2.ThoughtIdB == thoughtIdB)
					{
						return item2;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The new child starts at this node's position with angle 0. It shares this node's
		/// renderer and takes a font size derived from `childRenderer`'s size. It is marked as a
		/// child of this node and set from the thought's layout entry before its color is assigned
		/// again.
		/// </summary>
		private __xxx__xxxxx_x_xx_____ CreateChild(_xx_xx_x__x_x_xx_xx_xxx_ thought, __xxx_xxx_xxx__xx___xxxx childRenderer, ______xxxxx_x____xx_xx layout, _xx__x_x_x_____x_xx__ brain)
		{
			__xxx__xxxxx_x_xx_____ obj = new __xxx__xxxxx_x_xx_____(_xxxx_x__x_xxx____xxxxx, 0f, __x_x__x_x_xx__xx_xxx_x_._xxx___x__x____x___x____, renderer, ___xx___x____xxxxxxxxxxx._xxx_xx_x_xxxxxxx_x__xx_(childRenderer._x_x_x_x_xx_x______xx__), thought, _x_x__xx__x__xx__x_xxx_x, 1f, brain._xx__x__xx_xxxxx___xx__x)
			{
				__xx__x___x_x__x__x_xx_ = this,
				__x____xx_x_xx__x_x_x = true,
				____x_x__x_xx____xx__xx = true
			};
			obj._x_x_xxxxxxx_x_xx__x_x(thought, _x_x__xx__x__xx__x_xxx_x, layout.__x_x_____x__xxxx__x__x(((___x_xx_x__xxx__x__x___)thought).Id), -1f);
			obj.____xxx__xxxxx__x_xxxx = __x_x__x_x_xx__xx_xxx_x_._xxx___x__x____x___x____;
			obj._xxxxx___xxxx__xx____xx();
			return obj;
		}

		/// <summary>
		/// Rebuilds the ring for the current scroll offset. Steps run in order: remove, collect,
		/// sort, create and reassign, recount, then fix links. The slot assignment depends on the
		/// sorts, and the recount depends on the hidden count being set to -1 during assignment.
		/// </summary>
		public void _x____xx_xxxx_xx_xx_xx_(______xxxxx_x____xx_xx layout, _xx__x_x_x_____x_xx__ brain, __x_xx_x___xx_______x_._x_x_x_____xxxxxxxxx_xxx neighborhood)
		{
			// Child-flagged nodes never build a ring of their own.
			if (__x____xx_x_xx__x_x_x)
			{
				return;
			}
			if (children == null)
			{
				children = new List<__xxx__xxxxx_x_xx_____>();
			}
			// The link index is built from the neighborhood only on the first refresh. Later calls
			// reuse it even if a different neighborhood is passed.
			if (linksByThought == null)
			{
				linksByThought = new Dictionary<Guid, List<_xx__x____x__xx_xxxx___x>>();
				if (neighborhood != null)
				{
					foreach (_xx__x____x__xx_xxxx___x link in neighborhood.___x___x__x_x_xxxxx_x_x)
					{
						___x__xxxxxxxx_x_x____x(link.ThoughtIdA, link);
						___x__xxxxxxxx_x_x____x(link.ThoughtIdB, link);
					}
				}
			}
			// Children whose thoughts welrelio reports are removed first, so they are neither
			// counted nor reused below.
			List<__xxx__xxxxx_x_xx_____> removed = new List<__xxx__xxxxx_x_xx_____>();
			foreach (__xxx__xxxxx_x_xx_____ item in children)
			{
				if (brain.__xxx_xx____x__x__xxx___(((___x_xx_x__xxx__x__x___)item.___xxxxx_xx_xx_x_xx__x_x).Id))
				{
					removed.Add(item);
				}
			}
			foreach (__xxx__xxxxx_x_xx_____ item2 in removed)
			{
				children.Remove(item2);
				______xxxx_xxxxxxx__xx_x = -1;
			}
			// Thoughts already shown by children come first, deduplicated by equality. Each
			// carries that child's pending link ids.
			List<_xx_xx_x__x_x_xx_xx_xxx_> thoughts = new List<_xx_xx_x__x_x_xx_xx_xxx_>();
			HashSet<_xx_xx_x__x_x_xx_xx_xxx_> seen = new HashSet<_xx_xx_x__x_x_xx_xx_xxx_>();
			List<KeyValuePair<_xx_xx_x__x_x_xx_xx_xxx_, HashSet<Guid>>> pairs = new List<KeyValuePair<_xx_xx_x__x_x_xx_xx_xxx_, HashSet<Guid>>>();
			foreach (__xxx__xxxxx_x_xx_____ item3 in children)
			{
				if (!seen.Contains(item3.___xxxxx_xx_xx_x_xx__x_x))
				{
					thoughts.Add(item3.___xxxxx_xx_xx_x_xx__x_x);
					seen.Add(item3.___xxxxx_xx_xx_x_xx__x_x);
					pairs.Add(new KeyValuePair<_xx_xx_x__x_x_xx_xx_xxx_, HashSet<Guid>>(item3.___xxxxx_xx_xx_x_xx__x_x, item3.pendingLinkIds));
				}
			}
			// Neighborhood thoughts are added with no pending ids; with a null neighborhood only
			// the existing children's thoughts remain.
			if (neighborhood != null)
			{
				foreach (_xx_xx_x__x_x_xx_xx_xxx_ item4 in neighborhood._x____xxxx__xx_xx__xx__)
				{
					if (!seen.Contains(item4))
					{
						_xxxx___x_xxxx_x_xxx___ existing;
						if (brain.___x_x_x_xxx__x_x_x_x___(((___x_xx_x__xxx__x__x___)item4).Id, out existing))
						{
							__xxx__xxxxx_x_xx_____ existingChild = existing as __xxx__xxxxx_x_xx_____;
							// Skip a thought welrelio already shows as another node, unless that
							// node is a child of this node that is still usable.
							if ((existingChild == null && existing != null) || existingChild.__xx__x___x_x__x__x_xx_ != this || !existingChild.__x____xx_x_xx__x_x_x || existingChild.__xxx_xx_xxxxxx__x____x_ || brain.__xxx_xx____x__x__xxx___(((___x_xx_x__xxx__x__x___)item4).Id))
							{
								continue;
							}
						}
						thoughts.Add(item4);
						seen.Add(item4);
						pairs.Add(new KeyValuePair<_xx_xx_x__x_x_xx_xx_xxx_, HashSet<Guid>>(item4, null));
					}
				}
			}
			Comparison<__xxx__xxxxx_x_xx_____> comparison = __x_x_xx_xx___x_xxxxx___(this);
			// The children are ordered by angle around this node, and the thoughts and pairs by
			// welrelio's order. Slot i of the thoughts then lines up with child i minus the scroll
			// offset.
			children.Sort(comparison);
			Comparison<_xx_xx_x__x_x_xx_xx_xxx_> comparison2 = brain._x_x_x_xxxx_xx_xxxx___();
			Comparison<KeyValuePair<_xx_xx_x__x_x_xx_xx_xxx_, HashSet<Guid>>> comparison3 = brain.__x_xxxxxxx___x_x____x_x<HashSet<Guid>>();
			thoughts.Sort(comparison2);
			pairs.Sort(comparison3);
			HashSet<_xx_xx_x__x_x_xx_xx_xxx_> placed = new HashSet<_xx_xx_x__x_x_xx_xx_xxx_>();
			// With count thoughts there are count+1 hue slots. With bounds 0.1 and 0.9 and 3
			// thoughts, hueRange = 0.9 − 0.1·3/4 = 0.825. Thought 0 gets hue 0.1 and thought 2
			// gets 0.825·0.5 + 0.1 = 0.5125.
			int count = thoughts.Count;
			HashSet<Guid> linkIds = new HashSet<Guid>();
			float slots = (float)count + 1f;
			float hueRange = _x____x_x__xx___x_x__xx_ - __x_xxx__x______xx___x * (float)count / slots;
			for (int i = 0; i < count; i++)
			{
				_xx_xx_x__x_x_xx_xx_xxx_ thought = thoughts[i];
				// Thought i maps to child slot i minus the scroll offset. With offset 2, thought 5
				// uses child 3, and thoughts 0 and 1 get no slot.
				int slot = i - _x__xx__xx_xxx___xxx____;
				__xxx__xxxxx_x_xx_____ created = null;
				// A child is created only while there are fewer than 15 children and fewer
				// children than thoughts, and when neither brain check on the thought id passes.
				// It is registered under that id and linked to this node. The link is looked up
				// child→this first, then this→child, and the argument order follows the direction
				// found.
				if (children.Count < 15 && children.Count < thoughts.Count && !brain.__xxx_xx____x__x__xxx___(((___x_xx_x__xxx__x__x___)thought).Id) && !brain.__xx_____x__x_xx_xx_x(((___x_xx_x__xxx__x__x___)thought).Id))
				{
					created = CreateChild(thought, renderer, layout, brain);
					children.Add(created);
					brain.__x__xxxx_xx_xx__xx_x__(((___x_xx_x__xxx__x__x___)thought).Id, created);
					_xx__x____x__xx_xxxx___x link = FindLink(((___x_xx_x__xxx__x__x___)created.___xxxxx_xx_xx_x_xx__x_x).Id, ((___x_xx_x__xxx__x__x___)___xxxxx_xx_xx_x_xx__x_x).Id);
					if (link != null)
					{
						brain.___x__x__x__x__x_xxxx_(link, created, this, created.__xx_xxxx_xxx__xxx_x___x, false);
					}
					else
					{
						link = FindLink(((___x_xx_x__xxx__x__x___)___xxxxx_xx_xx_x_xx__x_x).Id, ((___x_xx_x__xxx__x__x___)created.___xxxxx_xx_xx_x_xx__x_x).Id);
						brain.___x__x__x__x__x_xxxx_(link, this, created, created.__xx_xxxx_xxx__xxx_x___x, false);
					}
				}
				// New children are appended at the end, so the slot may hold a different child. A
				// slotted child is reassigned when its thought differs or a child was created in
				// this iteration. Reassignment consumes the pair at index i, which stays aligned
				// because thoughts and pairs are built and sorted together.
				if (slot >= 0 && slot < children.Count)
				{
					__xxx__xxxxx_x_xx_____ child = children[slot];
					if (!brain.__xxx_xx____x__x__xxx___(((___x_xx_x__xxx__x__x___)child.___xxxxx_xx_xx_x_xx__x_x).Id))
					{
						if (((___x_xx_x__xxx__x__x___)child.___xxxxx_xx_xx_x_xx__x_x).Id != ((___x_xx_x__xxx__x__x___)thought).Id || created != null)
						{
							______xxxx_xxxxxxx__xx_x = -1;
							placed.Add(thought);
							child._x_x_xxxxxxx_x_xx__x_x(thought, _x_x__xx__x__xx__x_xxx_x, layout.__x_x_____x__xxxx__x__x(((___x_xx_x__xxx__x__x___)thought).Id), -1f);
							child.__xx_xxx_xx_xx_xx_xxxx();
							float hue = hueRange * ((float)i / slots) + __x_xxx__x______xx___x;
							child.____xxx__xxxxx__x_xxxx = _xx_x_x_x_x_x__xxx______(hue);
							// pairs is indexed by i, like thoughts. Both lists are sorted in
							// welrelio's order.
							KeyValuePair<_xx_xx_x__x_x_xx_xx_xxx_, HashSet<Guid>> keyValuePair = pairs[i];
							HashSet<Guid> value = keyValuePair.Value;
							if (value != null)
							{
								foreach (Guid item5 in value)
								{
									if (item5 != Guid.Empty)
									{
										linkIds.Add(item5);
									}
								}
								value.Clear();
							}
							brain._xxx__xx_xx_xxx_x___x__();
							brain.__x__xxxx_xx_xx__xx_x__(((___x_xx_x__xxx__x__x___)thought).Id, child);
						}
					}
				}
			}
			// Runs only when something marked the count. For example, 20 thoughts and 15 children
			// give 5 hidden, and a scroll offset of 7 is clamped to 5.
			if (______xxxx_xxxxxxx__xx_x < 0)
			{
				______xxxx_xxxxxxx__xx_x = 0;
				totalChildCount = thoughts.Count;
				if (children.Count < totalChildCount)
				{
					______xxxx_xxxxxxx__xx_x = totalChildCount - children.Count;
				}
				if (_x__xx__xx_xxx___xxx____ > ______xxxx_xxxxxxx__xx_x)
				{
					_x__xx__xx_xxx___xxx____ = ______xxxx_xxxxxxx__xx_x;
				}
			}
			// For every pending link id that the brain has as a link node, each endpoint node the
			// brain can find is passed to that link node.
			foreach (Guid item6 in linkIds)
			{
				____xx__x__xxx_x__xxx__x element = null;
				if (brain._x__xx_xx__x_xx_xx___(item6, out element) && element is ___xx___x____xxxxxxxxxxx linkNode)
				{
					_xxxx___x_xxxx_x_xxx___ nodeA;
					if (brain.___x_x_x_xxx__x_x_x_x___(linkNode._x_x_xxx__x__x__xxxx__x_, out nodeA))
					{
						linkNode._xx____x__x__x_x_x___xx_(nodeA);
					}
					_xxxx___x_xxxx_x_xxx___ nodeB;
					if (brain.___x_x_x_xxx__x_x_x_x___(linkNode._xxxxxx__x_____xxxxxxxxx, out nodeB))
					{
						linkNode._xx____x__x__x_x_x___xx_(nodeB);
					}
				}
			}
			// Gathers every indexed link that touches a reassigned thought. The set drops the
			// duplicates caused by two-sided registration.
			HashSet<_xx__x____x__xx_xxxx___x> placedLinks = new HashSet<_xx__x____x__xx_xxxx___x>();
			foreach (_xx_xx_x__x_x_xx_xx_xxx_ item7 in placed)
			{
				if (!linksByThought.ContainsKey(((___x_xx_x__xxx__x__x___)item7).Id))
				{
					continue;
				}
				foreach (_xx__x____x__xx_xxxx___x item8 in linksByThought[((___x_xx_x__xxx__x__x___)item7).Id])
				{
					placedLinks.Add(item8);
				}
			}
			// Links that have no element yet and whose two endpoint thoughts both pass the brain
			// check get a connection between their nodes. The last flag is false when one end is
			// this node and the other is a child-flagged node.
			foreach (_xx__x____x__xx_xxxx___x item9 in placedLinks)
			{
				if (!brain._xxxx_xx_xx_x_xx_xxxxx_x(((___x_xx_x__xxx__x__x___)item9).Id) && brain.__xx_____x__x_xx_xx_x(item9.ThoughtIdA) && brain.__xx_____x__x_xx_xx_x(item9.ThoughtIdB))
				{
					brain._x__x_x_xxxx_xx_xxxx__x(item9.ThoughtIdA, out __xxx__xxxxx_x_xx_____ childA);
					brain._x__x_x_xxxx_xx_xxxx__x(item9.ThoughtIdB, out __xxx__xxxxx_x_xx_____ childB);
					if (childA != null && childB != null)
					{
						bool flag = true;
						if ((childA == this && childB.__x____xx_x_xx__x_x_x) || (childB == this && childA.__x____xx_x_xx__x_x_x))
						{
							flag = false;
						}
						brain.___x__x__x__x__x_xxxx_(item9, childA, childB, __xx_xxxx_xxx__xxx_x___x, flag);
					}
				}
			}
			// Counts, for each child, the links between this node's thought and the child's
			// thought that already have a link node and whose flag is not set. A link node
			// attached to neither end at this child has its two endpoint nodes passed to it again.
			foreach (__xxx__xxxxx_x_xx_____ item10 in children)
			{
				Guid id = ((___x_xx_x__xxx__x__x___)item10.___xxxxx_xx_xx_x_xx__x_x).Id;
				if (!linksByThought.ContainsKey(id))
				{
					continue;
				}
				int visibleLinks = 0;
				foreach (_xx__x____x__xx_xxxx___x item11 in linksByThought[id])
				{
					Guid guid = Guid.Empty;
					if (item11.ThoughtIdA == ((___x_xx_x__xxx__x__x___)___xxxxx_xx_xx_x_xx__x_x).Id)
					{
						guid = item11.ThoughtIdB;
					}
					if (item11.ThoughtIdB == ((___x_xx_x__xxx__x__x___)___xxxxx_xx_xx_x_xx__x_x).Id)
					{
						guid = item11.ThoughtIdA;
					}
					if (!(guid == id) || brain._xxxx_xx_xx_x_xx_xxxxx_x(((___x_xx_x__xxx__x__x___)item11).Id))
					{
						if (guid == id && brain._xxxx_xx_xx_x_xx_xxxxx_x(((___x_xx_x__xxx__x__x___)item11).Id))
						{
							___xx___x____xxxxxxxxxxx linkNode2;
							brain._x_x______xxxxx___xxx__(((___x_xx_x__xxx__x__x___)item11).Id, out linkNode2);
							if (!linkNode2.___xx__x__xx___x__xxx__x)
							{
								visibleLinks++;
							}
							if (((___x_xx_x__xxx__x__x___)linkNode2.__xxxx_xx_xx____x_x__x_.___xxxxx_xx_xx_x_xx__x_x).Id != id && ((___x_xx_x__xxx__x__x___)linkNode2._xxxx__x____x_xx____xx.___xxxxx_xx_xx_x_xx__x_x).Id != id)
							{
								_xxxx___x_xxxx_x_xxx___ endA;
								brain.___x_x_x_xxx__x_x_x_x___(linkNode2._x_x_xxx__x__x__xxxx__x_, out endA);
								_xxxx___x_xxxx_x_xxx___ endB;
								brain.___x_x_x_xxx__x_x_x_x___(linkNode2._xxxxxx__x_____xxxxxxxxx, out endB);
								linkNode2._xx____x__x__x_x_x___xx_(endA);
								linkNode2._xx____x__x__x_x_x___xx_(endB);
							}
						}
					}
				}
				// When a child has no visible link to this node, welrelio is told once for that
				// child. The loop stops at the first matching link.
				if (visibleLinks >= 1)
				{
					continue;
				}
				foreach (_xx__x____x__xx_xxxx___x item12 in linksByThought[id])
				{
					Guid guid2 = Guid.Empty;
					if (item12.ThoughtIdA == ((___x_xx_x__xxx__x__x___)___xxxxx_xx_xx_x_xx__x_x).Id)
					{
						guid2 = item12.ThoughtIdB;
					}
					if (item12.ThoughtIdB == ((___x_xx_x__xxx__x__x___)___xxxxx_xx_xx_x_xx__x_x).Id)
					{
						guid2 = item12.ThoughtIdA;
					}
					if (guid2 == id && brain.__xx_____x__x_xx_xx_x(id))
					{
						brain._x_x__xx______xx_xx_xx__(id);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Assigns positions by enumeration index. Skipped nodes still consume an index, so with
		/// nodes [a, b(skipped), c] a gets p0 and c gets p2. Nodes beyond the list's length keep
		/// their position.
		/// </summary>
		public static void __xxx_x_x___xx_xxx_xx_x_(IEnumerable<__xxx__xxxxx_x_xx_____> nodes, List<_xxxx____x_xxx___xx_xxxx> positions)
		{
			int index = 0;
			foreach (__xxx__xxxxx_x_xx_____ item in nodes)
			{
				if (!item._xx_____x________x__ && index < positions.Count)
				{
					item._xxxx_x__x_xxx____xxxxx = positions[index];
				}
				index++;
			}
		}

		/// <summary>
		/// Does nothing when the node's nullable value is empty. Otherwise the position becomes the
		/// converted value; the zero shift leaves it unchanged.
		/// </summary>
		public void _xxx__x___xxx___xxx_xxx(_xxxx___x_xxxx_x_xxx___ node)
		{
			if (!node.__x_xxx__xxxxxx__x_xxxxx.HasValue)
			{
				return;
			}
			_xxxx_x__x_xxx____xxxxx = _x____xxx___x__x___xxx._x__xx___xx_x__x_x_x_x__(node.__x_xxx__xxxxxx__x_xxxxx.Value);
			_xxxx____x_xxx___xx_xxxx shift = new _xxxx____x_xxx___xx_xxxx(0f, 0f);
			_xxxx_x__x_xxx____xxxxx = new _xxxx____x_xxx___xx_xxxx(_xxxx_x__x_xxx____xxxxx._x_xxxxx__xx__x_xx__xx_ + shift._x_xxxxx__xx__x_xx__xx_, _xxxx_x__x_xxx____xxxxx._xxx_xxxx___x_xx_xxx__x_ + shift._xxx_xxxx___x_xx_xxx__x_);
		}

		/// <summary>
		/// Inverse of the static mapping above: (screen − origin) / scale. At size 32, (120, 10)
		/// with origin (100, 0) gives back (10, 5).
		/// </summary>
		public void _xx___xxxx__xxxx_x_x_xx_(_xxxx____x_xxx___xx_xxxx screenPoint, __xxx_xxx_xxx__xx___xxxx pointRenderer, _xxxx____x_xxx___xx_xxxx origin)
		{
			float scale = pointRenderer._x_x_x_x_xx_x______xx__ / 16f;
			_xxxx_x__x_xxx____xxxxx = new _xxxx____x_xxx___xx_xxxx((screenPoint._x_xxxxx__xx__x_xx__xx_ - origin._x_xxxxx__xx__x_xx__xx_) / scale, (screenPoint._xxx_xxxx___x_xx_xxx__x_ - origin._xxx_xxxx___x_xx_xxx__x_) / scale);
			___x_____x__xx_xxx_x_x_ = screenPoint;
			_x_xxx_xxx____x__xxx___ = new _xxxx____x_xxx___xx_xxxx((screenPoint._x_xxxxx__xx__x_xx__xx_ - origin._x_xxxxx__xx__x_xx__xx_) / scale, (screenPoint._xxx_xxxx___x_xx_xxx__x_ - origin._xxx_xxxx___x_xx_xxx__x_) / scale);
		}

		public void _x___x_x_________xxxxxx(float hue)
		{
			____xxx__xxxxx__x_xxxx = _xx_x_x_x_x_x__xxx______(hue);
		}

		/// <summary>
		/// Takes the hue as a fraction of a full turn, so hue 0 and hue 1 give the same color. The
		/// converter receives a fixed first value of 120 and two components of length 0.55·255 ≈
		/// 140 rotated by that angle. The result is fully opaque.
		/// </summary>
		public static __x_x__x_x_xx__xx_xxx_x_ _xx_x_x_x_x_x__xxx______(float hue)
		{
			float angle = hue * 2f * (float)Math.PI;
			float chroma = 0.55f;
			__x_x__x_x_xx__xx_xxx_x_ color = _xxxxxx__xxxx_____xxxx.__x__x_xx__x__x__xxxx_x(0.6f * 200f, 255.0 * ((double)chroma * Math.Cos(angle)), 255.0 * ((double)chroma * Math.Sin(angle)));
			return __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(255, color);
		}

		/// <summary>
		/// Builds a value from the first two bytes of `Guid.ToByteArray()` in big-endian order and
		/// divides by 65536, giving a fraction in [0, 1). Bytes 0x80, 0x00 give 32768 / 65536 =
		/// 0.5.
		/// </summary>
		public static float _xxxxx___xxx___xx___xxx_(Guid id)
		{
			Guid guid = id;
			int value = 0;
			byte[] array = guid.ToByteArray();
			for (int i = 0; i < 2; i++)
			{
				byte b = array[i];
				value <<= 8;
				value += b;
			}
			return (float)value / 65536f;
		}

		/// <summary>
		/// Orders nodes by their id fraction rotated so that `startFraction` comes first. With
		/// start 0.5, a node at 0.6 maps to 0.1 and one at 0.2 maps to 0.7, so 0.6 sorts first.
		/// </summary>
		public static Comparison<__xxx__xxxxx_x_xx_____> __xx_____x__xxxxxx__(float startFraction)
		{
			return delegate(__xxx__xxxxx_x_xx_____ left, __xxx__xxxxx_x_xx_____ right)
			{
				float leftFraction = _xxxxx___xxx___xx___xxx_(((___x_xx_x__xxx__x__x___)left.___xxxxx_xx_xx_x_xx__x_x).Id) - startFraction;
				if (leftFraction < 0f)
				{
					leftFraction += 1f;
				}
				float rightFraction = _xxxxx___xxx___xx___xxx_(((___x_xx_x__xxx__x__x___)right.___xxxxx_xx_xx_x_xx__x_x).Id) - startFraction;
				if (rightFraction < 0f)
				{
					rightFraction += 1f;
				}
				return leftFraction.CompareTo(rightFraction);
			};
		}

		/// <summary>
		/// Midpoint of the two hue bounds.
		/// </summary>
		public float __x_____xx_xxxx__x_x_x_x => (__x_xxx__x______xx___x + _x____x_x__xx___x_x__xx_) / 2f;

		/// <summary>
		/// Orders children by their direction from `node`, counted from a start angle and wrapped
		/// into [0, 2π). Without a reference node the start angle is -π/2 plus the child step times
		/// the base-class value. With a reference node it is the direction to that reference, so
		/// the reference's direction sorts first.
		/// </summary>
		public static Comparison<__xxx__xxxxx_x_xx_____> __x_x_xx_xx___x_xxxxx___(__xxx__xxxxx_x_xx_____ node)
		{
			double startAngle = -(float)Math.PI / 2f + node.GetChildAngleStep() * node._x_xxxx___xxxxxx__x_____;
			__xxx__xxxxx_x_xx_____ reference = node.__xx__x___x_x__x__x_xx_;
			if (reference == null || (reference == node.__xx__x___x_x__x__x_xx_ && node.___xx___x______x_x_xxx != null))
			{
				reference = node.___xx___x______x_x_xxx;
			}
			if (reference != null && reference != node)
			{
				startAngle = __xx___xx_xxxx____xxxx_(node, reference);
			}
			return delegate(__xxx__xxxxx_x_xx_____ left, __xxx__xxxxx_x_xx_____ right)
			{
				double rightAngle = __xx___xx_xxxx____xxxx_(node, right) - startAngle;
				if (rightAngle < 0.0)
				{
					rightAngle += Math.PI * 2.0;
				}
				double leftAngle = __xx___xx_xxxx____xxxx_(node, left) - startAngle;
				if (leftAngle < 0.0)
				{
					leftAngle += Math.PI * 2.0;
				}
				return leftAngle.CompareTo(rightAngle);
			};
		}

		/// <summary>
		/// Direction from `from` to `to` in (-π, π], using `Math.Atan2(dy, dx)`.
		/// </summary>
		public static double __xx___xx_xxxx____xxxx_(__xxx__xxxxx_x_xx_____ from, __xxx__xxxxx_x_xx_____ to)
		{
			double dx = to._xxxx_x__x_xxx____xxxxx._x_xxxxx__xx__x_xx__xx_ - from._xxxx_x__x_xxx____xxxxx._x_xxxxx__xx__x_xx__xx_;
			return Math.Atan2(to._xxxx_x__x_xxx____xxxxx._xxx_xxxx___x_xx_xxx__x_ - from._xxxx_x__x_xxx____xxxxx._xxx_xxxx___x_xx_xxx__x_, dx);
		}

		public bool _xx_x_xxx_xxxxx_x_x__x__ { get; private set; }

		/// <summary>
		/// Sets the flag when the brain reports this node's thought as removed. A default state is
		/// ignored past that point. The first named state is stored only when the base flag holds,
		/// and the second is always stored.
		/// </summary>
		public void _xxx__x_xx_xx_xx____x_(_xx__x_x_x_____x_xx__ brain, _xxxx___x_xxxx_x_xxx___._x_x_xx____xx_xx__x__x__ state)
		{
			if (brain != null && brain.__xxx_xx____x__x__xxx___(((___x_xx_x__xxx__x__x___)___xxxxx_xx_xx_x_xx__x_x).Id))
			{
				_xx_x_xxx_xxxxx_x_x__x__ = true;
			}
			if (state == default(_xxxx___x_xxxx_x_xxx___._x_x_xx____xx_xx__x__x__))
			{
				return;
			}
			if (state == _xxxx___x_xxxx_x_xxx___._x_x_xx____xx_xx__x__x__.__x_x_xxxx_xxxxx_xxxxx && _xx__x_x_xxx_xx_xxx_____)
			{
				_xx_x_x_x_x_x_x_xx_x_x = state;
			}
			if (state == _xxxx___x_xxxx_x_xxx___._x_x_xx____xx_xx__x__x__._x__xxxx____xx_xx_xxxx_)
			{
				_xx_x_x_x_x_x_x_xx_x_x = state;
			}
		}

		/// <summary>
		/// Clears the removal flag and resets the stored state; `brain` is not used.
		/// </summary>
		public void __xxx__x__xxx___xx___xxx(_xx__x_x_x_____x_xx__ brain)
		{
			_xx_x_xxx_xxxxx_x_x__x__ = false;
			_xx_x_x_x_x_x_x_xx_x_x = _xxxx___x_xxxx_x_xxx___._x_x_xx____xx_xx__x__x__.___x_xxxxx_x__x___xxxxxx;
		}

		public void __xxx__xx__x_x_xx_x_x__x(Guid linkId)
		{
			if (pendingLinkIds == null)
			{
				pendingLinkIds = new HashSet<Guid>();
			}
			pendingLinkIds.Add(linkId);
		}

		/// <summary>
		/// Skips a child whose thought id is already present, and does not touch the hidden count.
		/// </summary>
		public void ___xxxxx_x__xxxx__xx_(__xxx__xxxxx_x_xx_____ child)
		{
			if (children == null)
			{
				children = new List<__xxx__xxxxx_x_xx_____>();
			}
			foreach (__xxx__xxxxx_x_xx_____ item in children)
			{
				if (((___x_xx_x__xxx__x__x___)child.___xxxxx_xx_xx_x_xx__x_x).Id == ((___x_xx_x__xxx__x__x___)item.___xxxxx_xx_xx_x_xx__x_x).Id)
				{
					return;
				}
			}
			children.Add(child);
		}

		/// <summary>
		/// False both when the list is null and when it is empty, because `null &gt; 0` is false.
		/// </summary>
		public bool _xx_xx_xx___x_xxx___xx_x => children?.Count > 0;

		public float _x_xxxxxx__x__xxxxxx__ { get; set; }

		/// <summary>
		/// The float and double nudges move only the second position field. The double overloads
		/// add in double and then narrow the result to float.
		/// </summary>
		public void ___xx_x_x_xx__x__xx_x_x(float dx)
		{
			_x_xxx_xxx____x__xxx___ = new _xxxx____x_xxx___xx_xxxx(_x_xxx_xxx____x__xxx___._x_xxxxx__xx__x_xx__xx_ + dx, _x_xxx_xxx____x__xxx___._xxx_xxxx___x_xx_xxx__x_);
		}

		public void _x_x_xx_x_x_xxx_x_x__xxx(float dy)
		{
			_x_xxx_xxx____x__xxx___ = new _xxxx____x_xxx___xx_xxxx(_x_xxx_xxx____x__xxx___._x_xxxxx__xx__x_xx__xx_, _x_xxx_xxx____x__xxx___._xxx_xxxx___x_xx_xxx__x_ + dy);
		}

		public void ___xx_x_x_xx__x__xx_x_x(double dx)
		{
			_x_xxx_xxx____x__xxx___ = new _xxxx____x_xxx___xx_xxxx((float)((double)_x_xxx_xxx____x__xxx___._x_xxxxx__xx__x_xx__xx_ + dx), _x_xxx_xxx____x__xxx___._xxx_xxxx___x_xx_xxx__x_);
		}

		public void _x_x_xx_x_x_xxx_x_x__xxx(double dy)
		{
			_x_xxx_xxx____x__xxx___ = new _xxxx____x_xxx___xx_xxxx(_x_xxx_xxx____x__xxx___._x_xxxxx__xx__x_xx__xx_, (float)((double)_x_xxx_xxx____x__xxx___._xxx_xxxx___x_xx_xxx__x_ + dy));
		}

		public float _x___xx__xxxx_x_x_xxxxx => _______x_x__x__xx___ * 1.5f;

		/// <summary>
		/// -1 until the first recount. The scrollbar treats any value below 1 as 1.
		/// </summary>
		private int totalChildCount = -1;

		public float __x__x____xxxx__xxx__x_x = -150f;

		public __xxx__xxxxx_x_xx_____(_xxxx___x_xxxx_x_xxx___ source)
			: base(source)
		{
		}

		/// <summary>
		/// The hidden count starts at -1 so the first refresh computes it. All three positions
		/// start equal. The label size is measured from the graph's text for the thought id, or
		/// from the thought's own property when that text is null.
		/// </summary>
		public __xxx__xxxxx_x_xx_____(_xxxx____x_xxx___xx_xxxx position, float angle, __x_x__x_x_xx__xx_xxx_x_ color, __xxx_xxx_xxx__xx___xxxx nodeRenderer, float fontSize, _xx_xx_x__x_x_xx_xx_xxx_ thought, __x_x_x_xx__x____x_xx_x_ graph, float scale, _xxx_xxxxx_x_x__x_xx___ theme, bool optionA = false, bool optionB = false, bool optionC = false, bool optionD = false)
			: base(thought, default(_xx_xxxxx__xxx_xx_x_xx_x), theme, graph, nodeRenderer.__x___x___x___xxxxxx____, nodeRenderer._x_x_x_x_xx_x______xx__ * scale, optionA, optionB, optionC, optionD)
		{
			______xxxx_xxxxxxx__xx_x = -1;
			_xxxx_x__x_xxx____xxxxx = position;
			_x_xxx_xxx____x__xxx___ = position;
			___x_____x__xx_xxx_x_x_ = position;
			____xxx__xxxxx__x_xxxx = color;
			_x_xxxxxx__x__xxxxxx__ = angle;
			renderer = nodeRenderer;
			_xxx______xx__x_xxx__xx labelSize = nodeRenderer.______xxxxx__xxxxxx_xxx_.___x___xxx__xx_xxxxx__xx(graph._xxxx____xx_xx___x__xx(((___x_xx_x__xxx__x__x___)thought).Id) ?? thought._______xx______xx_______, nodeRenderer.__x___x___x___xxxxxx____, _______x_x__x__xx___);
			_xxxx_xx_x____xx___xxxx_ = labelSize._xx_xx_xx_xxxxxx_x__x__x;
			_x___x___x___xx__x_x__x_ = labelSize._x___x_xx_x_xx____x__xx_;
		}

		/// <summary>
		/// The label box is the text width plus one size plus icon space (1.2 sizes when the
		/// thought has an icon), by 1.5 × 1.3 sizes in height. At size 10 with text width 50 and an
		/// icon, that gives 72 × 19.5.
		/// </summary>
		public void _x_x_x_x__x_x_x___xx_(_xxxx____x_xxx___xx_xxxx offset)
		{
			float iconSize = 0f;
			if (___xxxxx_xx_xx_x_xx__x_x.__xxxx_x_x_xxx__x__x___())
			{
				iconSize = _______x_x__x__xx___;
			}
			float iconSpace = ((iconSize > 0f) ? (iconSize + _______x_x__x__xx___ * 0.2f) : 0f);
			_xxx______xx__x_xxx__xx labelBox = new _xxx______xx__x_xxx__xx((_xxxx_xx_x____xx___xxxx_ + _______x_x__x__xx___ + iconSpace) * 1f, _x___xx__xxxx_x_x_xxxxx * _xx____x___xxx____x_xxxx);
			_xxx______xx__x_xxx__xx textSize = new _xxx______xx__x_xxx__xx(_xxxx_xx_x____xx___xxxx_, _x___x___x___xx__x_x__x_);
			_xxxx____x_xxx___xx_xxxx labelPosition = __xx___x_____x____x_xx_(textSize, renderer, __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_, 0, offset, labelBox);
			_xx__xxx__xx_xx____xx labelRect = new _xx__xxx__xx_xx____xx(labelPosition, labelBox);
			_xxxxxxxx__xx_x__xxxxxx_ = labelRect;
			__x_xxx__xxxxxx__x_xxxxx = labelRect;
			__x_x__x__xxx_xx__xx__xx = _xxxxxxxx__xx_x__xxxxxx_;
		}

		/// <summary>
		/// The label box is laid out before the base drawing runs, so the base drawing sees the
		/// current label rectangle.
		/// </summary>
		public override void _x___xx_x__xxxx_xxxxx_xx(__x_x_x_xx__x____x_xx_x_ graph, ______xxxxx_x____xx_xx layout, _xx_xx_x__x_x_xx_xx_xxx_ thought, __xxx_xxx_xxx__xx___xxxx nodeRenderer, float zoom, _xxxx____x_xxx___xx_xxxx offset, int layers = 4, int depth = 0)
		{
			_xx_x_x_xxx_x__xx__xx_x_(nodeRenderer);
			_x_x_x_x__x_x_x___xx_(offset);
			base._x___xx_x__xxxx_xxxxx_xx(graph, layout, thought, nodeRenderer, zoom, offset, layers, depth);
		}

		/// <summary>
		/// Places the label along the direction from the parent. The angle is 2π − atan2(dy, dx),
		/// normalized into (0, 2π], so it uses screen orientation with y pointing down. Angles in
		/// [π/2, 3π/2] are turned by π and marked as flipped, so the text runs rightward. For
		/// example, a child directly left of its parent gives π, which is flipped to 2π.
		/// </summary>
		public _xxxx____x_xxx___xx_xxxx __xx___x_____x____x_xx_(_xxx______xx__x_xxx__xx textSize, __xxx_xxx_xxx__xx___xxxx labelRenderer, __x_x__x_x_xx__xx_xxx_x_ textColor, int index, _xxxx____x_xxx___xx_xxxx offset, _xxx______xx__x_xxx__xx? labelBox = null)
		{
			labelRenderer._x_x_xx____x__x__xx____x = textColor;
			bool flipped = false;
			bool autoAngle = true;
			float angle = 0f;
			float iconSize = 0f;
			if (___xxxxx_xx_xx_x_xx__x_x.__xxxx_x_x_xxx__x__x___())
			{
				iconSize = _______x_x__x__xx___;
			}
			float iconSpace = ((iconSize > 0f) ? (iconSize + _______x_x__x__xx___ * 0.2f) : 0f);
			if (labelBox.HasValue)
			{
				iconSpace = 0f;
			}
			// The distance from the node is 1.4 renderer sizes plus icon space, and the icon space
			// is dropped when a label box is given. At size 16 without an icon it is 22.4.
			float distance = labelRenderer._x_x_x_x_xx_x______xx__ * 1.4f + iconSpace;
			_xxxx____x_xxx___xx_xxxx position = _____x_xx_______xx_xxxx_(offset);
			if (__xx__x___x_x__x__x_xx_ != null)
			{
				float dx = _xxxx_x__x_xxx____xxxxx._x_xxxxx__xx__x_xx__xx_ - __xx__x___x_x__x__x_xx_._xxxx_x__x_xxx____xxxxx._x_xxxxx__xx__x_xx__xx_;
				float dy = _xxxx_x__x_xxx____xxxxx._xxx_xxxx___x_xx_xxx__x_ - __xx__x___x_x__x__x_xx_._xxxx_x__x_xxx____xxxxx._xxx_xxxx___x_xx_xxx__x_;
				if (autoAngle)
				{
					angle = (float)Math.PI * 2f + (float)(0.0 - Math.Atan2(dy, dx));
					if (angle > (float)Math.PI * 2f)
					{
						angle -= (float)Math.PI * 2f;
					}
				}
			}
			if (!(angle > (float)Math.PI * 3f / 2f) && !(angle < (float)Math.PI / 2f))
			{
				flipped = true;
				if (autoAngle)
				{
					angle += (float)Math.PI;
					if (angle > (float)Math.PI * 2f)
					{
						angle -= (float)Math.PI * 2f;
					}
				}
			}
			if (autoAngle)
			{
				_x_xxxxxx__x__xxxxxx__ = angle;
				_xx_xxxxxx_xx_x_xx_x_x_(flipped);
			}
			else
			{
				angle = _x_xxxxxx__x__xxxxxx__;
			}
			// With the base flag set, the anchor moves backward along the angle by the text width
			// plus the scaled distance, so the far end of the text sits near the node. Otherwise
			// it moves forward by the scaled distance alone. Both use screen y, which is why sine
			// is subtracted.
			if (_xxx_xx_xxx_____xxx_x___)
			{
				_xxx______xx__x_xxx__xx size = textSize;
				float reach = size._xx_xx_xx_xxxxxx_x__x__x + distance * _xx____x___xxx____x_xxxx;
				if (labelBox.HasValue)
				{
					reach = labelBox.Value._xx_xx_xx_xxxxxx_x__x__x + distance;
				}
				position = new _xxxx____x_xxx___xx_xxxx(position._x_xxxxx__xx__x_xx__xx_ - reach * (float)Math.Cos(angle), position._xxx_xxxx___x_xx_xxx__x_ + reach * (float)Math.Sin(angle));
			}
			else
			{
				float reach2 = distance * _xx____x___xxx____x_xxxx;
				if (labelBox.HasValue)
				{
					reach2 = distance;
				}
				position = new _xxxx____x_xxx___xx_xxxx(position._x_xxxxx__xx__x_xx__xx_ + reach2 * (float)Math.Cos(angle), position._xxx_xxxx___x_xx_xxx__x_ - reach2 * (float)Math.Sin(angle));
			}
			// Finally the anchor shifts by half the text (or box) height along the normal to the
			// angle, centering the text on that line.
			float normal = angle + (float)Math.PI / 2f;
			float halfHeight = labelRenderer._x_x_x_x_xx_x______xx__ * 0.5f;
			if (labelBox.HasValue)
			{
				halfHeight = labelBox.Value._x___x_xx_x_xx____x__xx_ * 0.5f;
			}
			position = new _xxxx____x_xxx___xx_xxxx(position._x_xxxxx__xx__x_xx__xx_ + halfHeight * (float)Math.Cos(normal), position._xxx_xxxx___x_xx_xxx__x_ - halfHeight * (float)Math.Sin(normal));
			return position;
		}

		/// <summary>
		/// Non-child nodes, and nodes with the base flag set, report the full renderer size;
		/// children report 65%, so size 16 gives 10.4.
		/// </summary>
		public float __xxx__xx_x_xx____x_xx
		{
			get
			{
				if (!__x____xx_x_xx__x_x_x || __xxx_xx_xxxxxx__x____x_)
				{
					return renderer._x_x_x_x_xx_x______xx__;
				}
				return renderer._x_x_x_x_xx_x______xx__ * 0.65f;
			}
		}

		/// <summary>
		/// Square of the size above: 10.4 gives 108.16.
		/// </summary>
		public float _xx__x_xxx__x___x_xx_xx
		{
			get
			{
				float size = __xxx__xx_x_xx____x_xx;
				return size * size;
			}
		}

		public override _xxxx____x_xxx___xx_xxxx _xx_xxx_x____xxx__xxxxx => _xxxx_x__x_xxx____xxxxx;
	}
}
