/*
 * Rebuilds and redraws the stage's graph for a graph source, choosing the graph type from the
 * current ViewMode and skipping work when nothing relevant has changed. The main builder compares
 * the new source, the layout's two dimensions, a cached layout value, ActiveThoughtRatio, the
 * computed id array and the current graph type against values stored by the previous call. It
 * stores the new values before deciding whether to rebuild, only log, or reuse the existing graph.
 * After building it updates filter, selection and focus state, then runs three follow-up passes,
 * two of which create a new object and hand it the previous one before replacing it. A scale
 * helper clamps a layout value to 8..30, and a ratio helper clamps ActiveThoughtRatio to bounds
 * reported by the list graph.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxx__x_xx_xx__x_____x;
using WelreLio.__xx____x____xxxx_____xx;
using Point = CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx;

namespace WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x;

public partial class ______xxxxx_x____xx_xx : IStageController
{
    /// <summary>
    /// Thin wrapper that hands an encoded literal and its key to EncodedStringTable.Decode; every
    /// decoded text in this file goes through it.
    /// </summary>
    private static string _x_x___x__x_x_xx__x_x__(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

	/// <summary>
	/// Multiplies the layout's current value by scale and clamps the product to the range 8 to 30.
	/// For example, 12 with scale 1.5 gives 18, while 25 with scale 2 gives 50 and is cut to 30.
	/// </summary>
	public void ___x_____x_x________xx(float scale)
	{
		float num = __xx_x___xx__xx____x__xx.__xxxxx_xxx__xx_xx___x_x;
		float num2 = num;
		num *= scale;
		if (num <= 8f)
		{
			num = 8f;
		}
		if (num >= 30f)
		{
			num = 30f;
		}
		// The setter runs only when scaling and clamping produced a different value, so scaling a
		// value already at 30 upward, or already at 8 downward, does nothing.
		if (num2 != num)
		{
			__xxx__xx__x____x__xxx_(num);
		}
	}

	public void _x_xxxx_xx__xx____x_(bool refresh = true)
	{
		_x_xxx___x_x____x__x___x listGraph = _xxxx_x___xxxxx_x_xx__x as _x_xxx___x_x____x__x___x;
		// Without a list graph there are no bounds to apply, so the ratio is left as is and the
		// redraw pair runs whatever refresh says.
		if (listGraph == null)
		{
			_x_x__x___x_________x(false, 1f);
			___x_xx_x_x__xxx_xx__();
			return;
		}
		// The two steps compute min(max(ratio, first bound), second bound); if the first bound
		// exceeds the second, the second one wins.
		_x_______xx__xxxx___x__x.ActiveThoughtRatio = Math.Max(_x_______xx__xxxx___x__x.ActiveThoughtRatio, listGraph.____xx___xx_xx_xx___x___());
		_x_______xx__xxxx___x__x.ActiveThoughtRatio = Math.Min(_x_______xx__xxxx___x__x.ActiveThoughtRatio, listGraph._x_____xxx__x_xx__xxxx__());
		// Passing refresh false lets a caller clamp the ratio now and redraw later.
		if (refresh)
		{
			_x_x__x___x_________x(false, 1f);
			___x_xx_x_x__xxx_xx__();
		}
	}

	private void _x_xx__xxxxx__x_xxxx_xx(_x_x_x_____xxxxxxxxx_xxx graphSource, ___xxxx_xxx_xxxx____x__ settings = null, bool animate = true, float animationSpeed = 1f, bool keepLayout = false)
	{
		// Nothing happens when the source or its root object is null. Settings passed here replace
		// the stored settings and stay in effect for later calls that pass null.
		if (graphSource == null || graphSource._______xxx_xx__xxx_xx_x == null)
		{
			return;
		}
		if (settings != null)
		{
			___xx_xx_x_x_xx__xx____ = settings;
		}
		// The non-empty string from settings takes precedence, then a macOS-specific value, then a
		// shared default.
		if (!string.IsNullOrEmpty(___xx_xx_x_x_xx__xx____._x_x_x___xxx_x____xxx___))
		{
			__xx_x___xx__xx____x__xx.__x___x___x___xxxxxx____ = ___xx_xx_x_x_xx__xx____._x_x_x___xxx_x____xxx___;
		}
		else if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
		{
			__xx_x___xx__xx____x__xx.__x___x___x___xxxxxx____ = _x_x___x__x_x_xx__x_x__("…˜¼‡", "®\u0082²f\u0004î\nÈ");
		}
		else
		{
			__xx_x___xx__xx____x__xx.__x___x___x___xxxxxx____ = WelreLio._xx__xx__x_x_x___x__xxx_.___xxxx_xxx_xxxx____x__.____x_xx_x__x_x_xxxxxxx_;
		}
		bool value = false;
		bool is_force_to_top = true;
		// is_force_to_top is false only when the root id equals the one stored by the previous
		// call. A new root also resets a component counter to 0 and sets value, which forces a
		// focus reset later.
		if (_x___x_x_x___x_xx_xx_ == ((___x_xx_x__xxx__x__x___)graphSource._______xxx_xx__xxx_xx_x).Id)
		{
			is_force_to_top = false;
		}
		if (graphSource._______xxx_xx__xxx_xx_x != null && is_force_to_top)
		{
			this._xx____xx_x_xxx_xx_x_x_x<__xx_xx_x_xx__x___xxxx_x>().__xx__xxx__x_x__xxx_x_x = 0;
			value = true;
		}
		_x___x_x_x___x_xx_xx_ = ((___x_xx_x__xxx__x__x___)graphSource._______xxx_xx__xxx_xx_x).Id;
		// A change in this other object's id also forces the focus reset, and its id is stored for
		// the next comparison.
		if (___xx_x_x___xx___xx__x_x != null)
		{
			if (((___x_xx_x__xxx__x__x___)___xx_x_x___xx___xx__x_x).Id != __xxx_x_xx___x_x_xxx____)
			{
				value = true;
			}
			__xxx_x_xx___x_x_xxx____ = ((___x_xx_x__xxx__x__x___)___xx_x_x___xx___xx__x_x).Id;
		}
		bool flag = false;
		Point point = new Point(__xx_x___xx__xx____x__xx.__x_x___xxx_xxx_x_______, __xx_x___xx__xx____x__xx.__x_xx_xxx_x_x_x_x_xx___);
		// flag is true only if an earlier call stored a point and both coordinates match, so the
		// first call always counts as a size change.
		if (_x___x_x___xx___x__xx__x.HasValue && point._x_xxxxx__xx__x_xx__xx_ == _x___x_x___xx___x__xx__x.Value._x_xxxxx__xx__x_xx__xx_ && point._xxx_xxxx___x_xx_xxx__x_ == _x___x_x___xx___x__xx__x.Value._xxx_xxxx___x_xx_xxx__x_)
		{
			flag = true;
		}
		bool flag2 = true;
		// flag2 stays true only when the cached layout value and ActiveThoughtRatio both equal
		// their stored copies and the component's flag is clear; that flag is cleared further down
		// once it has been read.
		if (________x_xxxxx_x____x != __xx_x___xx__xx____x__xx._x_x_x_x_xx_x______xx__)
		{
			flag2 = false;
		}
		if (_x_xx_xx________xxx_xx_ != _x_______xx__xxxx___x__x.ActiveThoughtRatio)
		{
			flag2 = false;
		}
		if (this._xx____xx_x_xxx_xx_x_x_x<____x_xxxx_xx__xx______>()._____x_xxx_x_xxxxxx_x_x_)
		{
			flag2 = false;
		}
		bool value2 = false;
		Type type = null;
		if (_xxxx_x___xxxxx_x_xx__x != null)
		{
			type = _xxxx_x___xxxxx_x_xx__x.GetType();
		}
		Type type2 = null;
		// Two view modes share the list graph type. A ViewMode not listed leaves type2 null, so
		// flag3 is then true only if there is no current graph.
		switch (_x_______xx__xxxx___x__x.ViewMode)
		{
		case _x___xxx_xx_x___x_x__xx_._xxx_xx___xx__xxx_xxxxx_:
		case _x___xxx_xx_x___x_x__xx_.__x_xxx_____x____xxx:
			type2 = typeof(_x_xxx___x_x____x__x___x);
			break;
		case _x___xxx_xx_x___x_x__xx_.__xxxxx__x__x_________x:
			type2 = typeof(__x____xx____xxx__x_x_);
			break;
		case _x___xxx_xx_x___x_x__xx_._xxx___x_xxxx_x___xxx_:
			type2 = typeof(_xx____xxxx__x_x_x_x_x);
			break;
		case _x___xxx_xx_x___x_x__xx_._xxxxxxx_____x_xxx_xxxx_:
			type2 = typeof(_xx__x_x_x_____x_xx__);
			break;
		}
		bool flag3 = type2 == type;
		________x_xxxxx_x____x = __xx_x___xx__xx____x__xx._x_x_x_x_xx_x______xx__;
		_x___x_x___xx___x__xx__x = point;
		// The id array is compared with the array kept from the last call; when there is no
		// previous array, flag4 stays false.
		int[] ids = _xxxx____x__x_x_x_x____x(_xxxx_x___xxxxx_x_xx__x as _xx________x_x__x_xx_x_, ((___x_xx_x__xxx__x__x___)graphSource._______xxx_xx__xxx_xx_x).Id);
		bool flag4 = false;
		if (____xx_____x____xxxx__x != null)
		{
			flag4 = _xxxxx___xx_x_____xx____(____xx_____x____xxxx__x, ids);
		}
		// When every input matches the previous call, the three follow-up passes run here and
		// value2 stops them from running again at the end. Whether the graph is rebuilt below
		// still depends on flag2 separately.
		if (graphSource == _xxx_x_x_____x_xxx_xxxxx && flag && flag2 && flag4 && flag3 && !___x_x___xx__xx_x__x____)
		{
			__x_x_xx_x_______x______(animate);
			___x___xx_xxxxx_xxx_x_x(animate);
			_x_xxxxx_x_x_x___x__xxx_(animate);
			value2 = true;
		}
		// A size change restarts this counter at 0 before the method call.
		if (!flag)
		{
			__x___x_xx_xxx_xxx_xxxxx = 0;
			__x_xx_x_xxx_x___xx__xxx();
		}
		this._xx____xx_x_xxx_xx_x_x_x<____x_xxxx_xx__xx______>()._____x_xxx_x_xxxxxx_x_x_ = false;
		_x_xx_xx________xxx_xx_ = _x_______xx__xxxx___x__x.ActiveThoughtRatio;
		Point panOffset = new Point(0f, 0f);
		if (_xxxx_x___xxxxx_x_xx__x != null)
		{
			panOffset = _xxxx_x___xxxxx_x_xx__x._x_x__xxxx_xx___xxxx__x;
		}
		else
		{
			panOffset = _x_______xx__xxxx___x__x.PanOffset;
		}
		// A zero cached value means no font size is set yet, so it is seeded from settings when
		// that is positive, otherwise from the default.
		if (__xx_x___xx__xx____x__xx._x_x_x_x_xx_x______xx__ == 0f)
		{
			if (_x_______xx__xxxx___x__x.FontSize > 0f)
			{
				__xx_x___xx__xx____x__xx.__xxxxx_xxx__xx_xx___x_x = _x_______xx__xxxx___x__x.FontSize;
			}
			else
			{
				__xx_x___xx__xx____x__xx.__xxxxx_xxx__xx_xx___x_x = ______x____xxxx_xx__xx_x.__xx_x_x_x_xxx__xx___xxx;
			}
		}
		____xxxxxxx_x_x_x____xx_(((___x_xx_x__xxx__x__x___)graphSource._______xxx_xx__xxx_xx_x).Id);
		___x___x_x__xx_x_x_x_x__ = 0f;
		_xxx_x_x_____x_xxx_xxxxx = graphSource;
		____xx_____x____xxxx__x = ids;
		// The new source and ids are already stored here, so after a return for a non-positive
		// dimension, the next call with the same source treats them as unchanged.
		if (__xx_x___xx__xx____x__xx.__x_x___xxx_xxx_x_______ <= 0f || __xx_x___xx__xx____x__xx.__x_xx_xxx_x_x_x_x_xx___ <= 0f)
		{
			return;
		}
		__x_x_x_xx__x____x_xx_x_ graph = null;
		// Only the second list view mode uses 2; the other graph types below receive 0 instead of
		// this value.
		int iMinScaleChange = 1;
		if (_x_______xx__xxxx___x__x.ViewMode == _x___xxx_xx_x___x_x__xx_.__x_xxx_____x____xxx)
		{
			iMinScaleChange = 2;
		}
		float fActiveThoughtRatio = _x_______xx__xxxx___x__x.ActiveThoughtRatio;
		bool hasItems = __xxx_xxx_x____x_x___._xxx_xxx_____x___xxxx_.___x_xx_x____xxxxx_x__ != null && __xxx_xxx_x____x_x___._xxx_xxx_____x___xxxx_.___x_xx_x____xxxxx_x__.Count > 0;
		bool flag5 = true;
		_xx__xxx__xx_xx____xx selection = __x_____xx___x_x_xx__x_x(__xx_x___xx__xx____x__xx, __xx_x___xx__xx____x__xx._x_x_x_x_xx_x______xx__, hasItems, flag5, _______x_x_xxxxx_xx___x != null && _______x_x_xxxxx_xx___x.Count > 0);
		// A size change always resets focus and turns animation off for the rest of the call,
		// including the follow-up passes.
		if (!flag)
		{
			_x_x__x_x___xxx_____xxxx = _x_xxx_x_x__xxxxxxxxx._xxxxx____xx_____x___x;
			value = true;
			animate = false;
		}
		// After a size change with an unchanged graph type, an existing graph whose check returns
		// false is not rebuilt. Instead a message with code 269 is logged and another method runs.
		if (!flag && type == type2 && _xxxx_x___xxxxx_x_xx__x != null && !_xxxx_x___xxxxx_x_xx__x.__x_x_xxx_x_x_xx_____xx_())
		{
			_xxxx___xxx_xxx_xxxxx_xx._x__xx_x_xxxx_x__x_x_x_x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_x_x___x__x_x_xx__x_x__("âòíÌÖÖ\u009A®«¬£¯\u0096\u008E\u0096Ù@FK6rHO~X9(;!\u0008\u001A\u001A\u0014XB»\u00ADúþÕåÑÎÑ°¸\u0087£\u0091\u008DÏ·³A,a\u007FMIVYH0k<6\u0014G\0\u0010\u0019çïõ¸ðÈ\u008DÆÞ±\u00A0ª²", "á\u0095ï)ø\u0092"), Array.Empty<object>()), 269);
			_x_xxx_xxx__x_x__xx_x_();
		}
		else if (flag2 || _xxxx_x___xxxxx_x_xx__x == null || _xxxx_x___xxxxx_x_xx__x.__x_x_xxx_x_x_xx_____xx_())
		{
			// Reached when inputs are unchanged, there is no graph yet, or the current graph's
			// check returns true; the generic factory builds the type that ViewMode selects.
			__xxxxxxxx_____x____xxx cachedFontInfo = __xxx_xxx_x____x_x___._xxx_x_x_x_x_x_____x_xxx();
			switch (_x_______xx__xxxx___x__x.ViewMode)
			{
			case _x___xxx_xx_x___x_x__xx_._xxx_xx___xx__xxx_xxxxx_:
			case _x___xxx_xx_x___x_x__xx_.__x_xxx_____x____xxx:
				graph = __x_x_x_xx__x____x_xx_x_._xxxx_xxx_x___xx_x__x__<_x_xxx___x_x____x__x___x>(this, __xx_x___xx__xx____x__xx, ids, graphSource, panOffset, iMinScaleChange, fActiveThoughtRatio, ___xx_xx_x_x_xx__xx____.____x_x___x__xx_xxx_, ______x____xxxx_xx__xx_x._xxxx__x_x____xx__xxx_, selection, is_force_to_top, ___xx_xx_x_x_xx__xx____._xxxx_x__x___xxxx_x_x_x, cachedFontInfo);
				break;
			case _x___xxx_xx_x___x_x__xx_.__xxxxx__x__x_________x:
				graph = __x_x_x_xx__x____x_xx_x_._xxxx_xxx_x___xx_x__x__<__x____xx____xxx__x_x_>(this, __xx_x___xx__xx____x__xx, ids, graphSource, panOffset, 0, fActiveThoughtRatio, ___xx_xx_x_x_xx__xx____.____x_x___x__xx_xxx_, ______x____xxxx_xx__xx_x._xxxx__x_x____xx__xxx_, selection, is_force_to_top, ___xx_xx_x_x_xx__xx____._xxxx_x__x___xxxx_x_x_x, cachedFontInfo);
				break;
			case _x___xxx_xx_x___x_x__xx_._xxx___x_xxxx_x___xxx_:
				graph = __x_x_x_xx__x____x_xx_x_._xxxx_xxx_x___xx_x__x__<_xx____xxxx__x_x_x_x_x>(this, __xx_x___xx__xx____x__xx, ids, graphSource, panOffset, 0, fActiveThoughtRatio, ___xx_xx_x_x_xx__xx____.____x_x___x__xx_xxx_, ______x____xxxx_xx__xx_x._xxxx__x_x____xx__xxx_, selection, is_force_to_top, ___xx_xx_x_x_xx__xx____._xxxx_x__x___xxxx_x_x_x, cachedFontInfo);
				break;
			case _x___xxx_xx_x___x_x__xx_._xxxxxxx_____x_xxx_xxxx_:
				graph = __x_x_x_xx__x____x_xx_x_._xxxx_xxx_x___xx_x__x__<_xx__x_x_x_____x_xx__>(this, __xx_x___xx__xx____x__xx, ids, graphSource, panOffset, 0, fActiveThoughtRatio, ___xx_xx_x_x_xx__xx____.____x_x___x__xx_xxx_, ______x____xxxx_xx__xx_x._xxxx__x_x____xx__xxx_, selection, is_force_to_top, ___xx_xx_x_x_xx__xx____._xxxx_x__x___xxxx_x_x_x, cachedFontInfo);
				break;
			}
			graph._x_xx_x__xx_x___xxxx____ = true;
			graph.__xxx_xxx_xxxxxxxx___x = keepLayout;
			// When the object stored by the last follow-up pass is missing or its count differs
			// from the current list's count, the animation runs at 40 percent of the given speed,
			// so 1 becomes 0.4.
			if (_x_x__xx__x__x___xxx_x__ == null || _x_x__xx__x__x___xxx_x__.__x_____xx_xxx_xx_x__ != __xxx_xxx_x____x_x___.___x_xxxxx__xx_xx_x_x_().Count)
			{
				animationSpeed *= 0.4f;
			}
			// A failure while applying the graph is logged with code 314 and swallowed, so the
			// filter, selection and focus steps below still run on the new graph.
			try
			{
				__x__x_xxxx_xxx__xxx__xx(graph, animate, animationSpeed);
			}
			catch (Exception ex)
			{
				_xxxx___xxx_xxx_xxxxx_xx.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(string.Concat(_x_x___x__x_x_xx__x_x__("ôÊÍ©¿ô¿\u0097\u009B\u0099\u0099\u0099&LzrOHDRr$5</\u0015\u001BO[]ÁóñüÐÓÇÚÒùÀ", "\u0011ÓgeÝ°Ü\u0091"), $"{ex}"), Array.Empty<object>()), 314);
			}
			// For these two graph types, a filter not set to All is replaced by one in Selected
			// mode built from the graph.
			if (graph is _x_xxx___x_x____x__x___x || graph is __x____xx____xxx__x_x_)
			{
				if (__x_x___x_xxx____x__xx.___x___x_x__xxx__x__x___ != _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.All)
				{
					__x_x___x_xxx____x__xx = new _xxx_xx_x_x_xxxxxxx___(graph._xx___x__x__x__x__xxx__x, _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Selected, ______x_x__xxxx_xx__x__x.__xx_xxxxxx____xx___);
				}
			}
			if (graph is _x_xxx___x_x____x__x___x)
			{
				_x_xxx_x_x__xxxxxxxxx previous = _x_x__x_x___xxx_____xxxx;
				_x_x__x_x___xxx_____xxxx = (graph as _x_xxx___x_x____x__x___x).__xxx_x____x__x___x__x_x(_x_x__x_x___xxx_____xxxx);
				// The stored property is refreshed only when the list graph returned a selection
				// different from the previous one; it becomes null if no node is found.
				if (!previous._x__xxxxx_______xxx____(_x_x__x_x___xxx_____xxxx))
				{
					_xxxx___x_xxxx_x_xxx___ node = graph.__xxx_x______x___x_x_x(graph._xxx_x___xx_x_x__x_x_xx_(_x_x__x_x___xxx_____xxxx));
					_xxxxxx_xxx______xx_xx = node?.__x___xxxxx____xx_x_x_x;
				}
			}
			// Both fields are cleared first, so they stay null when there is no focus node. The
			// node looked up from the other object's id is preferred only for that one graph type,
			// and only if it is found.
			if (value)
			{
				_x______x_xxx_xx__xx__ = _xxxxxx_xxx______xx_xx = null;
				_xxxx___x_xxxx_x_xxx___ focusNode = ____xx_x_x__xxx__x_xx_;
				if (graph is _xx____xxxx__x_x_x_x_x && __x_x_xx___x_xxxx__x__xx != null)
				{
					_xxxx___x_xxxx_x_xxx___ node2 = graph.__xxx_x______x___x_x_x(((___x_xx_x__xxx__x__x___)__x_x_xx___x_xxxx__x__xx.___xxxxx_xx_xx_x_xx__x_x).Id);
					if (node2 != null)
					{
						focusNode = node2;
					}
				}
				if (focusNode != null)
				{
					_x______x_xxx_xx__xx__ = _xxxxxx_xxx______xx_xx = focusNode.__x___xxxxx____xx_x_x_x;
				}
			}
		}
		// Runs the three passes unless they already ran in the unchanged case above.
		if (!value2)
		{
			__x_x_xx_x_______x______(animate);
			___x___xx_xxxxx_xxx_x_x(animate);
			_x_xxxxx_x_x_x___x__xxx_(animate);
		}
	}

	public void __x_x_xx_x_______x______(bool animate)
	{
		// Returns when either layout dimension is zero or negative.
		if (__xx_x___xx__xx____x__xx.__x_x___xxx_xxx_x_______ <= 0f || __xx_x___xx__xx____x__xx.__x_xx_xxx_x_x_x_x_xx___ <= 0f)
		{
			return;
		}
		// The component's counter is passed by ref into the new object and its updated value is
		// written back, so the next call continues from it.
		int num = this._xx____xx_x_xxx_xx_x_x_x<__xx_xx_x_xx__x___xxxx_x>().__xx__xxx__x_x__xxx_x_x;
		List<_xx_xx_x__x_x_xx_xx_xxx_> list = __xxx_xxx_x____x_x___.___x_x_xx_____xxxxxx_x_();
		____xxx___xx_____xxx_ = new __x_x__xxx_xxxxxx_xx__(_xxxxxx_xxx___xx_x__x_x_, this, __xx_x___xx__xx____x__xx, list, ref num);
		this._xx____xx_x_xxx_xx_x_x_x<__xx_xx_x_xx__x___xxxx_x>().__xx__xxx__x_x__xxx_x_x = num;
		// The new object receives the previous one before replacing it, and the final call is
		// skipped while the boolean field is set.
		if (_xx_x_x_x__xxx__x__xx_ != null)
		{
			____xxx___xx_____xxx_.__x_x_x____xx_x__xx_xxx_(__xx_x___xx__xx____x__xx, _xx_x_x_x__xxx__x__xx_);
		}
		_xx_x_x_x__xxx__x__xx_ = ____xxx___xx_____xxx_;
		if (!__xxx_x____x___xx___x__x)
		{
			__x__xxx__xxxxx__xx__xxx();
		}
	}

	private void ___x___xx_xxxxx_xxx_x_x(bool animate)
	{
		// Unlike the pass above, this one returns only for a negative dimension, so a zero
		// dimension still builds. Its stored result is what the builder compares counts against
		// when deciding to slow the animation.
		if (__xx_x___xx__xx____x__xx.__x_x___xxx_xxx_x_______ < 0f || __xx_x___xx__xx____x__xx.__x_xx_xxx_x_x_x_x_xx___ < 0f)
		{
			return;
		}
		___x____x____xxxx_xx___ = new __x_x__xxx_xxxxxx_xx__(_xxxxxx_xxx___xx_x__x_x_, this, __xx_x___xx__xx____x__xx, __xxx_xxx_x____x_x___.___x_xxxxx__xx_xx_x_x_());
		if (_x_x__xx__x__x___xxx_x__ != null)
		{
			___x____x____xxxx_xx___.__x_x_x____xx_x__xx_xxx_(__xx_x___xx__xx____x__xx, _x_x__xx__x__x___xxx_x__);
		}
		_x_x__xx__x__x___xxx_x__ = ___x____x____xxxx_xx___;
		if (!__xxx_x____x___xx___x__x)
		{
			__x__xxx__xxxxx__xx__xxx();
		}
	}
}
