/*
 * Draws and redraws one thought on a canvas and keeps the text size and the active-thought ratio
 * within limits. The main drawing method compares the thought reference, canvas size, a layout
 * value, the active ratio, a dirty flag, a filter key and the subcontroller type with values saved
 * from the previous call. When all of them match, it only re-runs three follow-up passes.
 * Otherwise it builds a blender for the current view mode, applies it, and updates hover and focus
 * fields before running those passes. Each of the two passes shown builds a new object,
 * transitions it from the one kept from the last call, and then keeps the new one.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx
{
	public partial class _x____xxxx__xx_xx__xx :
		WelreLio._x___x___xxx_xxxxx.IStageController
	{
		/// <summary>
		/// Multiplies the current font size by factor and clamps it, first to at least 8 and then
		/// to at most the maximum field. For example, 12 × 1.25 gives 15, and 9 × 0.5 gives 4.5,
		/// which is raised to 8. If the maximum were below 8, the upper clamp would win because it
		/// runs second.
		/// </summary>
		public void ___x_xx_x____xxxx______x(float factor)
		{
			// acquire
			// read
			float fontSize = ___xx____x__xx_x__x_xx__._xxx__x_xxxx_xxxxx__xx__;

			// modify
			float previousFontSize = fontSize;
			fontSize *= factor;
			if (fontSize <= 8) fontSize = 8;
			if (fontSize >= __x_xx_xxx_x__x_x_xx_xx) fontSize = __x_xx_xxx_x__x_x_xx_xx;
			// write
			if (previousFontSize == fontSize) return; // Don't cause a redraw needlessly
			__x__xx_xx_xx_x___xx_xx(fontSize);
		}

		/// <summary>
		/// Reversible character XOR. The seed is the sum of the first four key characters, wrapped
		/// into a char. Each character is XORed with (seed + index × 7) % 255, because % binds
		/// tighter than ^. So index 0 uses seed % 255 and index 1 uses (seed + 7) % 255. Running
		/// the result through again with the same key restores the input. A key shorter than four
		/// characters throws IndexOutOfRangeException.
		/// </summary>
		static string _x_x_xx_x_x_x___x_x___x_(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// When no attribute-view subcontroller is active, this redraws and returns even if redraw
		/// is false. Otherwise it clamps ActiveThoughtRatio between the subcontroller's two bounds.
		/// </summary>
		public void ___xx____x____x__xxx_xxx(bool redraw = true)
		{
			if (_x____xxx_xx__x_xx_x_x_x is not WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x__x___xxxx___xx__xx_xx attributeView)
			{
				__xxx__xxx___x_xxxxx___(false, 1f);
				_xx___xx________x_x___x();
				return;
			}
			// Max and then Min keep the ratio inside the lower and upper bounds. If the lower
			// bound were above the upper one, the upper bound would win.
			__x_x__xxx_xx_x__xx_xx_x.ActiveThoughtRatio = Math.Max(__x_x__xxx_xx_x__xx_xx_x.ActiveThoughtRatio, attributeView._x_x_x_x_xx___x_xxx___x());
			__x_x__xxx_xx_x__xx_xx_x.ActiveThoughtRatio = Math.Min(__x_x__xxx_xx_x__xx_xx_x.ActiveThoughtRatio, attributeView._xxx___xxxx_x_x_x_x_x__());

			if (redraw)
			{
				__xxx__xxx___x_xxxxx___(false, 1f);
				_xx___xx________x_x___x();
			}
		}

		/// <summary>
		/// Main draw entry. It saves the values it compares into fields, so the next call can
		/// detect what changed.
		/// </summary>
		private void ___x_xx____x_x_xxx_xxx(
			WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__xx___xxx_____x__x_ thought,
			WelreLio._xxx_____xx_x_x_xx__x.___xxxxx__x___xxx_xxx_x_ state = null,
			bool animate = true,
			float animationRatio = 1f,
			bool quickDraw = false
		)
		{
			// With no thought, or no inner object to take an Id from, nothing is drawn and no
			// saved state changes.
			if (thought is null) return;
			if (thought._x___xxx__xx___x_x__xx__ is null) return;

			if (state is not null)
			{
				// A state passed in replaces the stored one, and later calls without a state keep
				// using it.
				_xxx_x_xx_xxx_xxxx_xx_ = state;
			}

			// Chooses the string in this order: the state's own non-empty value, then a constant
			// decoded by the XOR helper when the static flag is set, then the static default.
			if (!string.IsNullOrEmpty(_xxx_x_xx_xxx_xxxx_xx_.__x_x___xx_xxx_xx_x_xx))
				___xx____x__xx_x__x_xx__._xx_x___xxx__xxxxx_x_xx = _xxx_x_xx_xxx_xxxx_xx_.__x_x___xx_xxx_xx_x_xx;
			else if (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx)
				___xx____x__xx_x__x_xx__._xx_x___xxx__xxxxx_x_xx = _x_x_xx_x_x_x___x_x___x_("", "ë\néú%V\u0005îê3ìý5");
			else
				___xx____x__xx_x__x_xx__._xx_x___xxx__xxxxx_x_xx = WelreLio._xxx_____xx_x_x_xx__x.___xxxxx__x___xxx_xxx_x_._xx___xxx__x_xxxxxx;

			bool recenter = false, thoughtChanged = true;
			// Comparing Ids instead of references means a new object with the same Id still counts
			// as the same thought.
			if (__x_x____x_xx__x_x__ == thought._x___xxx__xx___x_x__xx__.Id)
			{
				thoughtChanged = false;
			}
			// A different thought resets the stored duration to 0 and asks for recentering.
			if (thought._x___xxx__xx___x_x__xx__ is not null && thoughtChanged)
			{
				this._xxx_xxxx_x_xx___xx_x__x<WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._xx___xxx_xxx__x_xxxxx__.__x__xx__x___x_xx_xx_xx_>().__x__xxxx_xx_xx_xx_xx = 0;
				recenter = true;
			}
			__x_x____x_xx__x_x__ = thought._x___xxx__xx___x_x__xx__.Id;
			// A change in this other object's Id also forces recentering, and its Id is saved for
			// the next comparison.
			if (_xx_____x_xx_____xx_xx__ is not null)
			{
				if (_xx_____x_xx_____xx_xx__.Id != _xx__xx_x_xxx__xx___x__x)
				{
					recenter = true;
				}
				_xx__xx_x_xxx__xx___x__x = _xx_____x_xx_____xx_xx__.Id;
			}

			// Canvas size
			bool sizeUnchanged = false;
			PointF canvasSize = new PointF(___xx____x__xx_x__x_xx__.___x_x__xx__x__xxxxxxxx_, ___xx____x__xx_x__x_xx__._xx______xxx___x_x____x_);
			// On the first call no size has been saved, so sizeUnchanged stays false and the full
			// rebuild path runs.
			if (_xx__x__xx__x___xx_xxx_x.HasValue)
			{
				if (canvasSize.X == _xx__x__xx__x___xx_xxx_x.Value.X)
				{
					if (canvasSize.Y == _xx__x__xx__x___xx_xxx_x.Value.Y)
					{
						sizeUnchanged = true;
					}
				}
			}

			// Any of these three checks marks the layout as changed: a different layout value, a
			// different ratio, or the dirty flag being set.
			bool layoutUnchanged = true;
			if (__xxxxxxx_x_xxxxx_xx_xxx != ___xx____x__xx_x__x_xx__.__xxx_______x_xx___x_)
			{
				layoutUnchanged = false;
			}

			if (_xxx____xxx______x_x__ != __x_x__xxx_xx_x__xx_xx_x.ActiveThoughtRatio)
			{
				layoutUnchanged = false;
			}

			if (this._xxx_xxxx_x_xx___xx_x__x<WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._xx___xxx_xxx__x_xxxxx__.__x__x_x_x__xx__xx___x_>().__xxx_xxxxx____x_x____xx)
			{
				layoutUnchanged = false;
			}

			bool refreshed = false;

			// The subcontroller in use must match the one the view mode demands
			Type currentSubcontrollerType = null;
			if (_x____xxx_xx__x_xx_x_x_x != null)
			{
				currentSubcontrollerType = _x____xxx_xx__x_xx_x_x_x.GetType();
			}
			Type requiredSubcontrollerType = null;
			// Maps each view mode to the subcontroller type it needs. The first two modes share
			// the attribute-view type. An unlisted mode leaves the type null, which matches only
			// when there is no subcontroller.
			switch (__x_x__xxx_xx_x__xx_xx_x.ViewMode)
			{
				case _x___x___xxx____x_xxx_x._xx_xxx_xx__x__x__xxxxxx:
				case _x___x___xxx____x_xxx_x._xx_xx__xx_x___xx____:
				{
					requiredSubcontrollerType = typeof(WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x__x___xxxx___xx__xx_xx);
					break;
				}
				case _x___x___xxx____x_xxx_x._xx__xx___xx__x_x__x___x:
				{
					requiredSubcontrollerType = typeof(WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._xxxx_____xxxxxx__xx_xx);
					break;
				}
				case _x___x___xxx____x_xxx_x.__x__xx__xx_x_xxxx___xx_:
				{
					requiredSubcontrollerType = typeof(WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_.__xx__xx_xxxxx_xx___xx__);
					break;
				}
				case _x___x___xxx____x_xxx_x.__xxx__x__xx_x_x___x____:
				{
					requiredSubcontrollerType = typeof(WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x_xx_x____x__xxx____xxx);
					break;
				}
			}
			bool subcontrollerMatches = requiredSubcontrollerType == currentSubcontrollerType;

			// These saved values are overwritten only after the comparisons above have read the
			// old ones.
			__xxxxxxx_x_xxxxx_xx_xxx = ___xx____x__xx_x__x_xx__.__xxx_______x_xx___x_;
			_xx__x__xx__x___xx_xxx_x = canvasSize;
			// The filter key comes from the subcontroller (null if it isn't that type) and the
			// thought Id. With no saved key, filterUnchanged stays false.
			int[] filterKey = _x_xxx_x__xx_x_x_xx_xx_(
				_x____xxx_xx__x_xx_x_x_x as WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_.__xxxxx__xxxxxxx
				, thought._x___xxx__xx___x_x__xx__.Id
			);
			bool filterUnchanged = false;
			if (_xxx_xx_x_x____x______x_ != null)
			{
				filterUnchanged = _x__x___x_x___x__xx___x_(_xxx_xx_x_x____x______x_, filterKey);
			}

			// Fast path when nothing relevant changed. Setting refreshed stops the same three
			// passes from running again at the end. The method does not return here.
			if (ReferenceEquals(thought, __x____xx_xx___x_xxxx__x)
				&& sizeUnchanged
				&& layoutUnchanged
				&& filterUnchanged
				&& subcontrollerMatches
				&& !_xxx_xx______xxxxx_x_x_x
				)
			{
				_xx__x_x_x__x_xxx_x___x_(animate);
				_xx__x_x___xx__x_x_x__x_(animate);
				_xx_x_xx_x_x_x_xx__x__x_(animate);
				refreshed = true;
			}

			// A resize resets this counter to 0 before the rebuild.
			if (!sizeUnchanged)
			{
				_xx_xx_x_xxxxx__x______ = 0;
				___xxx___x__xx__xx__x_x_();
			}

			// The dirty flag is cleared only after the layout check above has read it.
			this._xxx_xxxx_x_xx___xx_x__x<WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._xx___xxx_xxx__x_xxxxx__.__x__x_x_x__xx__xx___x_>().__xxx_xxxxx____x_x____xx = false;

			_xxx____xxx______x_x__ = __x_x__xxx_xx_x__xx_xx_x.ActiveThoughtRatio;

			// The subcontroller's pan offset takes priority. The stored state's offset is used
			// only when there is no subcontroller.
			PointF panOffset = new PointF(0, 0);
			if (_x____xxx_xx__x_xx_x_x_x != null)
				panOffset = _x____xxx_xx__x_xx_x_x_x._x__x_x__xx__xxx____x_x_;
			else
				panOffset = __x_x__xxx_xx_x__xx_xx_x.PanOffset;

			// When the layout value is 0, the font size is taken from the state if it is positive,
			// otherwise from the static default.
			if (___xx____x__xx_x__x_xx__.__xxx_______x_xx___x_ == 0)
			{
				if (__x_x__xxx_xx_x__xx_xx_x.FontSize > 0)
					___xx____x__xx_x__x_xx__._xxx__x_xxxx_xxxxx__xx__ = __x_x__xxx_xx_x__xx_xx_x.FontSize;
				else
					___xx____x__xx_x__x_xx__._xxx__x_xxxx_xxxxx__xx__ = ___xx_x_xx_xxxxx___xxx_x._xxx__x_x_xxx_x_x_x_x___;
			}
			_xx_x____x_xx_xxxx_x_xxx(thought._x___xxx__xx___x_x__xx__.Id);

			____xxx_x_xxxxx___x_xx_ = 0f;
			__x____xx_xx___x_xxxx__x = thought;
			_xxx_xx_x_x____x______x_ = filterKey;
			// Returns for a zero or negative canvas size. The saved comparison values have already
			// been updated, so the next call compares against this call's input.
			if (___xx____x__xx_x__x_xx__.___x_x__xx__x__xxxxxxxx_ <= 0f || ___xx____x__xx_x__x_xx__._xx______xxx___x_x____x_ <= 0f) return; // Nothing to draw

			WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x_xxxxx___xxxxx__xxxxx blender = null;

			// Only the second attribute mode passes 2. The other blender factories below receive
			// 0.
			int viewKind = 1;
			if (__x_x__xxx_xx_x__xx_xx_x.ViewMode == _x___x___xxx____x_xxx_x._xx_xx__xx_x___xx____)
				viewKind = 2;

			float activeThoughtRatio = __x_x__xxx_xx_x__xx_xx_x.ActiveThoughtRatio;
			bool hasSelection = __xxx_x_xx____xxxxxxx_._x_x_xxx__xx__xx__x_xxx_._x__x_____xxx__x_xxx___ != null && __xxx_x_xx____xxxxxxx_._x_x_xxx__xx__xx__x_xxx_._x__x_____xxx__x_xxx___.Count > 0;
			bool useDefaults = true;

			RectangleF rect_paint_node_field = ___x__xxx__x_x_x___xxx__(
				___xx____x__xx_x__x_xx__
				, ___xx____x__xx_x__x_xx__.__xxx_______x_xx___x_
				, hasSelection
				, useDefaults
				, ___x_x__x__x____x__xx__x != null && ___x_x__x__x____x__xx__x.Count > 0
			);

			// A resize resets the mouse value, forces recentering and turns animation off for this
			// draw.
			if (!sizeUnchanged)
			{
				__x_x_x__x__x__xxx__x_x_ = ____xxx_x_x_x__xxx_xxxx._xx_xx_xxxxx___xx___x_xx;
				recenter = true;
				animate = false;
			}

			// For a resize while the matching subcontroller exists and its check returns false, no
			// blender is built. Instead, a string decoded by the XOR helper, along with 279, is
			// passed to a static member and the method below is called.
			if (!sizeUnchanged
				&& currentSubcontrollerType == requiredSubcontrollerType
				&& _x____xxx_xx__x_xx_x_x_x != null
				&& !_x____xxx_xx__x_xx_x_x_x.___xx_x___x____x___xxxx()
				)
			{
				__x_xxxxxxx_x____x_x_.___x_x__x_xx__x_xx_____x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(_x_x_xx_x_x_x___x_x___x_("", "¡F\u001BM4\u0085¡\u0001"), Array.Empty<object>()), 279);
				_xxxxxx_x___xxx_x_x__();
			}
			else if (layoutUnchanged
					 || _x____xxx_xx__x_xx_x_x_x == null
					 || _x____xxx_xx__x_xx_x_x_x.___xx_x___x____x___xxxx()
					 )
			{
				WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__x___x_x____x_x___xx__x snapshot = __xxx_x_xx____xxxxxxx_.__x_xx____x__xxx___x_xx();
				// The same generic factory is called with the subcontroller type for the view
				// mode. The calls differ only in that type and in viewKind.
				switch (__x_x__xxx_xx_x__xx_xx_x.ViewMode)
				{
					case _x___x___xxx____x_xxx_x._xx_xxx_xx__x__x__xxxxxx:
					case _x___x___xxx____x_xxx_x._xx_xx__xx_x___xx____:
					{
						blender = WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x_xxxxx___xxxxx__xxxxx._x__xx_xx_xx_x__xxxxxx_x<WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x__x___xxxx___xx__xx_xx>(this
							, ___xx____x__xx_x__x_xx__
							, filterKey
							, thought
							, panOffset
							, viewKind
							, activeThoughtRatio
							, _xxx_x_xx_xxx_xxxx_xx_.____xxxxx_xxx_x_____x_x_
							, ___xx_x_xx_xxxxx___xxx_x.__xxx__x___x_____x______
							, rect_paint_node_field
							, thoughtChanged
							, _xxx_x_xx_xxx_xxxx_xx_._x____x_xx__xxxx_x______
							, snapshot
						);
						break;
					}
					case _x___x___xxx____x_xxx_x._xx__xx___xx__x_x__x___x:
					{
						blender = WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x_xxxxx___xxxxx__xxxxx._x__xx_xx_xx_x__xxxxxx_x<WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._xxxx_____xxxxxx__xx_xx>(this
							, ___xx____x__xx_x__x_xx__
							, filterKey
							, thought
							, panOffset
							, 0
							, activeThoughtRatio
							, _xxx_x_xx_xxx_xxxx_xx_.____xxxxx_xxx_x_____x_x_
							, ___xx_x_xx_xxxxx___xxx_x.__xxx__x___x_____x______
							, rect_paint_node_field
							, thoughtChanged
							, _xxx_x_xx_xxx_xxxx_xx_._x____x_xx__xxxx_x______
							, snapshot
						);
						break;
					}
					case _x___x___xxx____x_xxx_x.__x__xx__xx_x_xxxx___xx_:
					{
						blender = WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x_xxxxx___xxxxx__xxxxx._x__xx_xx_xx_x__xxxxxx_x<WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_.__xx__xx_xxxxx_xx___xx__>(this
							, ___xx____x__xx_x__x_xx__
							, filterKey
							, thought
							, panOffset
							, 0
							, activeThoughtRatio
							, _xxx_x_xx_xxx_xxxx_xx_.____xxxxx_xxx_x_____x_x_
							, ___xx_x_xx_xxxxx___xxx_x.__xxx__x___x_____x______
							, rect_paint_node_field
							, thoughtChanged
							, _xxx_x_xx_xxx_xxxx_xx_._x____x_xx__xxxx_x______
							, snapshot
						);
						break;
					}
					case _x___x___xxx____x_xxx_x.__xxx__x__xx_x_x___x____:
					{
						blender = WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x_xxxxx___xxxxx__xxxxx._x__xx_xx_xx_x__xxxxxx_x<WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x_xx_x____x__xxx____xxx>(this
							, ___xx____x__xx_x__x_xx__
							, filterKey
							, thought
							, panOffset
							, 0
							, activeThoughtRatio
							, _xxx_x_xx_xxx_xxxx_xx_.____xxxxx_xxx_x_____x_x_
							, ___xx_x_xx_xxxxx___xxx_x.__xxx__x___x_____x______
							, rect_paint_node_field
							, thoughtChanged
							, _xxx_x_xx_xxx_xxxx_xx_._x____x_xx__xxxx_x______
							, snapshot
						);
						break;
					}
				}

				blender._x___xxx______xxx_x_x_x_ = true;
				blender.__xxx_xx__x___xxx___xx_ = quickDraw;

				// Fades faster when there was no previous object or its count differs from the
				// current count. For example, an animationRatio of 1 becomes 0.4.
				if (__xx__xx__x_x___x_x_xxx == null || __xx__xx__x_x___x_x_xxx._x__xx___x_xx_xx___x != __xxx_x_xx____xxxxxxx_.__xx_xx_xx_x_____x___x_x().Count)
				{
					// Many nodes were created or discarded, so fade faster
					animationRatio *= 0.4f;
				}

				_xx____xx_xx___xxx(blender, animate, animationRatio);

				if (blender is WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x__x___xxxx___xx__xx_xx
					|| blender is WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._xxxx_____xxxxxx__xx_xx
				)
				{
					// For the two attribute-related blenders, the field is replaced with a new
					// Z0_Z1 object unless it already holds Z0_Z1_Z2_Z3.
					if (___xxxxxx__x____x____x__.__xxx_xxx____x__x_x_x__ != WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Z0_Z1_Z2_Z3
					)
						___xxxxxx__x____x____x__ = new _xxxxx____xx______x__x(blender._x_xx_________x__x___xx, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Z0_Z1
							,
							______xxxx__x_x_x_xxx__._xxxx__xx_xx_x_x__x_x
						);
				}

				// The attribute view may move the mouse value. Only when it changes is the wave
				// under that position looked up, and its member is stored, or null when there is
				// no wave.
				if (blender is WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_._x__x___xxxx___xx__xx_xx asAttribute)
				{
					____xxx_x_x_x__xxx_xxxx previousMouse = __x_x_x__x__x__xxx__x_x_;
					__x_x_x__x__x__xxx__x_x_ = asAttribute.____xxxx_x_xx____x__xxx(__x_x_x__x__x__xxx__x_x_);
					if (!previousMouse._x_xx_xx_x_xxx_xx_xx__x(__x_x_x__x__x__xxx__x_x_))
					{
						__x__x__xxxxxx__xx_ hoveredWave = blender._x__x_xx_xx_x____x(blender._______x_xx___xx_xx_x_(__x_x_x__x__x__xxx__x_x_));
						if (hoveredWave == null)
						{
							___x_xxxx__xxx__x__x_x_x = null;
						}
						else
						{
							___x_xxxx__xxx__x__x_x_x = hoveredWave._x_x__xxxxx__x_x_x_x____;
						}
					}
				}

				// Recentering clears both fields and then sets them to the same wave's member. By
				// default that is the stored wave, but for the third blender type, a wave matching
				// the active object's Id wins when one exists.
				if (recenter)
				{
					____x_x_xxxxxxx__x_xx__ = null;
					___x_xxxx__xxx__x__x_x_x = null;
					__x__x__xxxxxx__xx_ focusWave = _x_xxxx_x_x_x_x_xxxx__xx;
					if (blender is WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_.__xx__xx_xxxxx_xx___xx__ && __xx_____xx__xxx___x_x != null)
					{
						__x__x__xxxxxx__xx_ activeWave = blender._x__x_xx_xx_x____x(__xx_____xx__xxx___x_x.__x___xxxx___xxxxx___xx_.Id);
						if (activeWave != null)
						{
							focusWave = activeWave;
						}
					}
					if (focusWave != null)
					{
						____x_x_xxxxxxx__x_xx__ = focusWave._x_x__xxxxx__x_x_x_x____;
						___x_xxxx__xxx__x__x_x_x = focusWave._x_x__xxxxx__x_x_x_x____;
					}
				}
			}

			// Runs the three passes unless the fast path already ran them.
			if (!refreshed)
			{
				_xx__x_x_x__x_xxx_x___x_(animate);
				_xx__x_x___xx__x_x_x__x_(animate);
				_xx_x_xx_x_x_x_xx__x__x_(animate);
			}
		}

		/// <summary>
		/// Returns for a zero or negative canvas. maxDuration is passed by ref so the constructor
		/// can change it, and the result is written back to the stored duration.
		/// </summary>
		public void _xx__x_x_x__x_xxx_x___x_(bool animate)
		{
			if (___xx____x__xx_x__x_xx__.___x_x__xx__x__xxxxxxxx_ <= 0f || ___xx____x__xx_x__x_xx__._xx______xxx___x_x____x_ <= 0f) return;

			int maxDuration = this._xxx_xxxx_x_xx___xx_x__x<WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._xx___xxx_xxx__x_xxxxx__.__x__xx__x___x_xx_xx_xx_>().__x__xxxx_xx_xx_xx_xx;
			List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_> waveStylesForAutomove = __xxx_x_xx____xxxxxxx_.__x_xx_xxx__xxxxx_xxx_();

			_xxxx___x____xx____x__x = new WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_.__xxx___x___x_xxx__x(_xx__x_____xxxx__xxxx
				, this
				, ___xx____x__xx_x__x_xx__
				, waveStylesForAutomove
				, ref maxDuration
			);
			this._xxx_xxxx_x_xx___xx_x__x<WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._xx___xxx_xxx__x_xxxxx__.__x__xx__x___x_xx_xx_xx_>().__x__xxxx_xx_xx_xx_xx = maxDuration;

			// The new object transitions from the one kept last time, then becomes the kept one.
			// The flag check decides whether the trailing call runs.
			if (___x_xxxxxxxx_x_xx____ != null)
			{
				_xxxx___x____xx____x__x.___xxxxxxxxx___x_x_x_x__(___xx____x__xx_x__x_xx__, ___x_xxxxxxxx_x_xx____);
			}
			___x_xxxxxxxx_x_xx____ = _xxxx___x____xx____x__x;

			if (!_x_xxxx_x__x___xx_x__x_x)
			{
				_x___xx_xxxx__x__x_x___();
			}
		}

		/// <summary>
		/// Same pattern as the pass above, but the size check uses &lt; 0, so a zero width or
		/// height does not return here.
		/// </summary>
		private void _xx__x_x___xx__x_x_x__x_(bool animate)
		{
			if (___xx____x__xx_x__x_xx__.___x_x__xx__x__xxxxxxxx_ < 0f || ___xx____x__xx_x__x_xx__._xx______xxx___x_x____x_ < 0f) return;
			__x____xx__xx____x_x_xxx = new WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.____x____xxx__xxxxx_x_x_.__xxx___x___x_xxx__x(_xx__x_____xxxx__xxxx
				, this
				, ___xx____x__xx_x__x_xx__
				, __xxx_x_xx____xxxxxxx_.__xx_xx_xx_x_____x___x_x()
			);

			if (__xx__xx__x_x___x_x_xxx != null)
			{
				__x____xx__xx____x_x_xxx.___xxxxxxxxx___x_x_x_x__(___xx____x__xx_x__x_xx__, __xx__xx__x_x___x_x_xxx);
			}
			__xx__xx__x_x___x_x_xxx = __x____xx__xx____x_x_xxx;

			if (!_x_xxxx_x__x___xx_x__x_x)
			{
				_x___xx_xxxx__x__x_x___();
			}
		}
	}
}
