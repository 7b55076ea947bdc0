/*
 * Lays out and redraws a stage for a given view. The main method compares the view, size,
 * settings, layout type and visible id list with values stored on the previous call. It then
 * builds a new layout whose type follows the view mode, or reuses the current one, before
 * redrawing. Those stored values are shared state between calls and are overwritten on every call
 * that passes the null checks, so each call is compared with the one before it. Three redraw
 * helpers each build a fresh element set, hand it the previous set, replace the field and then
 * call a shared refresh routine unless a flag field is set.
 */
namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____
{
	public partial class _xxx_xx_x__xxxx_xxx_xx : WelreLio._x__x_xxxxx__xxx_xx.IStageController
	{
		/// <summary>
		/// Derives a seed as the sum of the first four key characters, wrapping as a char, and XORs
		/// character i with (seed + 7*i) % 255, since % binds tighter than ^. With a seed of 100,
		/// index 0 uses 100, index 22 uses 254 and index 23 wraps to 6. The key needs at least four
		/// characters or indexing throws. Because XOR undoes itself, running the result through
		/// again with the same key gives back the input.
		/// </summary>
		private static string _______xxxxx__x_____xx(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Returns early when the view or its inner entity is null, and in that case no state is
		/// stored. A non-null settings argument replaces the stored settings for this call and
		/// later ones; animate, duration and layoutFlag affect only this call.
		/// </summary>
		private void _xxx____x__x__xx___xxx(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xx_xx____xx___x_x view, WelreLio._x_xxx__xx_xxx___.___x_xx_x_x_x___x_____xx settings = null, bool animate = true, float duration = 1f, bool layoutFlag = false)
		{
			if ((object)view == null)
			{
				return;
			}
			if ((object)view._x_x__x__xxxxx__xxxxxxxx == null)
			{
				return;
			}
			if ((object)settings != null)
			{
				__xxxx__x_xx__xxx__x___ = settings;
			}
			// Picks the stage string in a fixed order: the settings value if it is not empty, else
			// a decoded constant when the static flag is set, else a static default.
			if (!string.IsNullOrEmpty(__xxxx__x_xx__xxx__x___._xxx__x_x_x_x__x_xx___x))
			{
				_xxx__xx_xxxx_xxxx__x__x.__x__xxxx_xx__x_xx__xxxx = __xxxx__x_xx__xxx__x___._xxx__x_x_x_x__x_xx___x;
			}
			else if (WelreLio._x_xxx__xx_xxx___.___x___xx_xx___x______x.___xxxxxxx_x__x__xx_x__)
			{
				_xxx__xx_xxxx_xxxx__x__x.__x__xxxx_xx__x_xx__xxxx = _______xxxxx__x_____xx("ÎèøíÇÝÙÔßå\u0082¶¯\u0084", "úÕ¾öQ(¥\u008DþoPº(`");
			}
			else
			{
				_xxx__xx_xxxx_xxxx__x__x.__x__xxxx_xx__x_xx__xxxx = WelreLio._x_xxx__xx_xxx___.___x_xx_x_x_x___x_____xx._xx_______xxxx_x___xxxxx;
			}
			bool focusChanged = false;
			bool isNewActive = true;
			// The view counts as new unless its entity Id equals the Id stored by the previous
			// call. A new view resets the component index to 0, and that index is read and
			// advanced by the first redraw helper.
			if (__xxx_xxxxx_x_xxxx_xx__ == ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)view._x_x__x__xxxxx__xxxxxxxx).Id)
			{
				isNewActive = false;
			}
			if ((object)view._x_x__x__xxxxx__xxxxxxxx != null & isNewActive)
			{
				this._x__xxxx__xx______xx____<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx._x__xx_xx_x__x_____xx>()._x_xxx_xxxxxx___xxx____x = 0;
				focusChanged = true;
			}
			__xxx_xxxxx_x_xxxx_xx__ = ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)view._x_x__x__xxxxx__xxxxxxxx).Id;
			// A change in the Id of this second tracked entity also forces a refocus, even when
			// the view itself is unchanged.
			if ((object)_x___x___x_x_x_xxx_x____ != null)
			{
				if (((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)_x___x___x_x_x_xxx_x____).Id != _xx__x__x_x_xx__x_xxxx__)
				{
					focusChanged = true;
				}
				_xx__x__x_x_xx__x_xxxx__ = ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)_x___x___x_x_x_xxx_x____).Id;
			}
			// Sizes are compared with exact float equality. On the first call no size is stored,
			// so sameSize stays false.
			bool sameSize = false;
			CoreFx.System.Drawing.PointF size = new CoreFx.System.Drawing.PointF(_xxx__xx_xxxx_xxxx__x__x._x___xxxxxx_xxx_xx__x_xx, _xxx__xx_xxxx_xxxx__x__x._xxxx_x__xx___x_x__x_xx_);
			if (__x_x_xx_xxxx_____x_x_x.HasValue)
			{
				if (size.X == __x_x_xx_xxxx_____x_x_x.Value.X)
				{
					if (size.Y == __x_x_xx_xxxx_____x_x_x.Value.Y)
					{
						sameSize = true;
					}
				}
			}
			// Any of three checks clears sameSettings: the stored stage value differs, the ratio
			// changed, or the component's dirty flag is set. That flag is cleared again further
			// down after it has been read.
			bool sameSettings = true;
			if (____x___xx_xx___xxxx_xx_ != _xxx__xx_xxxx_xxxx__x__x._xxxxxxx_x__x__xx_xx_xx)
			{
				sameSettings = false;
			}
			if (_x____x________xx_x_x__ != _xx__x_x__xxxx___x______.ActiveThoughtRatio)
			{
				sameSettings = false;
			}
			if (this._x__xxxx__xx______xx____<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx._x_x_xx_x___xxxxxxx__>().___xx_x_x_xx_xxxx__x_)
			{
				sameSettings = false;
			}
			bool alreadyRendered = false;
			System.Type currentLayoutType = null;
			if (_x__x_xxx_xxx_xxx___x_x != null)
			{
				currentLayoutType = _x__x_xxx_xxx_xxx___x_x.GetType();
			}
			System.Type requiredLayoutType = null;
			// Maps the view mode to the layout type it needs, and two modes share the first type.
			// For a mode not listed, the required type stays null, which matches only when there
			// is no current layout.
			switch (_xx__x_x__xxxx___x______.ViewMode)
			{
			case __xx_x_xxx_x__xxx__xxxxx.___xx_x_xx_xxxxxxxxxxxx_:
			case __xx_x_xxx_x__xxx__xxxxx.___x_xxx__xx_____xxx_:
				requiredLayoutType = typeof(WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xxx_xxxxx____x___xxx);
				break;
			case __xx_x_xxx_x__xxx__xxxxx._____x_x___xx___x__x__x:
				requiredLayoutType = typeof(WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.MindMapLayout);
				break;
			case __xx_x_xxx_x__xxx__xxxxx._xxxx__xx__xxx___xx___x:
				requiredLayoutType = typeof(WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.___x_x__x__x_______x__);
				break;
			case __xx_x_xxx_x__xxx__xxxxx._xx_xxxxx__xxx___xx_xx_:
				requiredLayoutType = typeof(WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x__xx___x__xxxx___x__xx);
				break;
			}
			bool sameLayoutType = requiredLayoutType == currentLayoutType;
			// The new values are stored before they are used below, so the next call compares
			// against this call even if this one returns early.
			____x___xx_xx___xxxx_xx_ = _xxx__xx_xxxx_xxxx__x__x._xxxxxxx_x__x__xx_xx_xx;
			__x_x_xx_xxxx_____x_x_x = new System.Nullable<CoreFx.System.Drawing.PointF>(size);
			// The visible ids are computed against the current layout, which is null unless it has
			// the cast type. On the first call no list is stored, so sameIds stays false.
			int[] visibleIds = ___x_x__xxx_____x___x_((object)_x__x_xxx_xxx_xxx___x_x as WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xx___x_xxx_xx_xx_xx_, ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)view._x_x__x__xxxxx__xxxxxxxx).Id);
			bool sameIds = false;
			if (_x_x_xxxxx_x_xxxxxx__x_x != null)
			{
				sameIds = _xxxx_x__x__x_x________x(_x_x_xxxxx_x_xxxxxx__x_x, visibleIds);
			}
			// When everything matches, the three sets are redrawn here. alreadyRendered only stops
			// the final redraw; the layout branch below can still run because sameSettings is
			// true.
			if ((object)view == (object)___x_xxxx__xx__xxxxxx__x & sameSize & sameSettings & sameIds & sameLayoutType && !__xxxxxxx_x_x_x_x_x____)
			{
				_x_xxxxxxxxxxxxx_xx____(animate);
				_x_x__xx____xxxx__xxxx(animate);
				____x__x___xx__xx__x_xx(animate);
				alreadyRendered = true;
			}
			// A size change resets the counter that the third redraw helper passes to its
			// constructor, then calls a helper.
			if (!sameSize)
			{
				_x_____xxxxx__xxxx_xxxx_ = 0;
				_x____x_x___x___x_xxx___();
			}
			this._x__xxxx__xx______xx____<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx._x_x_xx_x___xxxxxxx__>().___xx_x_x_xx_xxxx__x_ = false;
			_x____x________xx_x_x__ = _xx__x_x__xxxx___x______.ActiveThoughtRatio;
			// The pan offset comes from the live layout when there is one, so a rebuild keeps the
			// current position; otherwise the offset stored on the data object is used.
			CoreFx.System.Drawing.PointF panOffset = new CoreFx.System.Drawing.PointF(0f, 0f);
			if (_x__x_xxx_xxx_xxx___x_x != null)
			{
				panOffset = _x__x_xxx_xxx_xxx___x_x._xx_x___x_xxx____xx_;
			}
			else
			{
				panOffset = _xx__x_x__xxxx___x______.PanOffset;
			}
			// Only when the stage value is exactly 0 is a font size filled in: the data's FontSize
			// if it is positive, otherwise a static default.
			if (_xxx__xx_xxxx_xxxx__x__x._xxxxxxx_x__x__xx_xx_xx == 0f)
			{
				if (_xx__x_x__xxxx___x______.FontSize > 0f)
				{
					_xxx__xx_xxxx_xxxx__x__x.__x__xxxxxx_x_x_x_x___x_ = _xx__x_x__xxxx___x______.FontSize;
				}
				else
				{
					_xxx__xx_xxxx_xxxx__x__x.__x__xxxxxx_x_x_x_x___x_ = ___x____xxxx_x__x_xx_x.___xxx___x_x_xxx__xxx___;
				}
			}
			_______x_x_x__x_xxx_(((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)view._x_x__x__xxxxx__xxxxxxxx).Id);
			___x___xxxx_x____xx = 0f;
			___x_xxxx__xx__xxxxxx__x = view;
			_x_x_xxxxx_x_xxxxxx__x_x = visibleIds;
			// With a zero or negative width or height nothing is laid out or drawn, but all the
			// comparison state above is already saved.
			if (_xxx__xx_xxxx_xxxx__x__x._x___xxxxxx_xxx_xx__x_xx <= 0f || _xxx__xx_xxxx_xxxx__x__x._xxxx_x__xx___x_x__x_xx_ <= 0f)
			{
				return;
			}
			WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx layout = null;
			// The depth is 2 only for this one mode. The other layout types are given 0 below,
			// whatever this variable holds.
			int levels = 1;
			if (_xx__x_x__xxxx___x______.ViewMode == __xx_x_xxx_x__xxx__xxxxx.___x_xxx__xx_____xxx_)
			{
				levels = 2;
			}
			float ratio = _xx__x_x__xxxx___x______.ActiveThoughtRatio;
			bool hasExtraItems = _xxx_xx__x__xx__xxxx_x_x.___x_x_xx__x___x_______x.__xx__xxxxxx___xxx_x_ != null && _xxx_xx__x__xx__xxxx_x_x.___x_x_xx__x___x_______x.__xx__xxxxxx___xxx_x_.Count > 0;
			bool includeMargins = true;
			// The last argument is true only when the list used by the third redraw helper has
			// entries.
			CoreFx.System.Drawing.RectangleF bounds = ____x_x___xx_xxx_x__xxxx(_xxx__xx_xxxx_xxxx__x__x, _xxx__xx_xxxx_xxxx__x__x._xxxxxxx_x__x__xx_xx_xx, hasExtraItems, includeMargins, ___xx_xxx_x_xxxx_xx__x_ != null && ___xx_xxx_x_xxxx_xx__x_.Count > 0);
			// A resize resets the anchor to a static value, forces a refocus and turns animation
			// off, so the new geometry appears at once.
			if (!sameSize)
			{
				_x__x___x_____x____x____ = ____xxxx_xxx_x___xx____x.__xxxx___xxx__xxxx__xxx_;
				focusChanged = true;
				animate = false;
			}
			// When only the size changed and an existing layout of the right type returns false
			// from its check, a message is logged at code 270 and a helper is called instead of
			// building a new layout.
			if (!sameSize && currentLayoutType == requiredLayoutType && _x__x_xxx_xxx_xxx___x_x != null && !_x__x_xxx_xxx_xxx___x_x.___x_xxx__x_xxx_xxx_x__x())
			{
				___x__x__xx__xxx_x__x_x.__xxx___x_x_x_xxxxx__xxx(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_______xxxxx__x_____xx("äø×ÂÈÜà¨\u00AD¶©\u0091\u0098\u0094\u009C F@Q<LFUt^?\"!/6\u0010\0\u0012^¸±³ôÄßã×Ä«¾¦\u008D\u0099\u0097\u008BÕ½JO2kEKOLS6>q60\u0012M\u001A\u001Eçíõó¾ÊÂ\u0093È¤»¦¬¸", "\u008D³gíJ\u0015ynhGa22"), System.Array.Empty<object>()), 270);
				_x_x_____xxxx_x______();
			}
			else if (sameSettings || _x__x_xxx_xxx_xxx___x_x == null || _x__x_xxx_xxx_xxx___x_x.___x_xxx__x_xxx_xxx_x__x())
			{
				WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___x_x_x_xxxx____x__x_x_ displayOptions = _xxx_xx__x__xx__xxxx_x_x.__x_x_x_xx_xx_xxx__x___x();
				switch (_xx__x_x__xxxx___x______.ViewMode)
				{
				case __xx_x_xxx_x__xxx__xxxxx.___xx_x_xx_xxxxxxxxxxxx_:
				case __xx_x_xxx_x__xxx__xxxxx.___x_xxx__xx_____xxx_:
					// The same generic factory is called for each layout type with identical
					// arguments. Only the type argument and the depth differ.
					layout = WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx.__x___xx_x_xx_x_____xx_<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xxx_xxxxx____x___xxx>(this, _xxx__xx_xxxx_xxxx__x__x, visibleIds, view, panOffset, levels, ratio, __xxxx__x_xx__xxx__x___._x_x_xxx_x_xx_x_xxxxx_x_, ___x____xxxx_x__x_xx_x._x_x__xxxxx_xx_x___x__x_, bounds, isNewActive, __xxxx__x_xx__xxx__x___.___x_____xx_xx___x_x___, displayOptions);
					break;
				case __xx_x_xxx_x__xxx__xxxxx._____x_x___xx___x__x__x:
					layout = WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx.__x___xx_x_xx_x_____xx_<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.MindMapLayout>(this, _xxx__xx_xxxx_xxxx__x__x, visibleIds, view, panOffset, 0, ratio, __xxxx__x_xx__xxx__x___._x_x_xxx_x_xx_x_xxxxx_x_, ___x____xxxx_x__x_xx_x._x_x__xxxxx_xx_x___x__x_, bounds, isNewActive, __xxxx__x_xx__xxx__x___.___x_____xx_xx___x_x___, displayOptions);
					break;
				case __xx_x_xxx_x__xxx__xxxxx._xxxx__xx__xxx___xx___x:
					layout = WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx.__x___xx_x_xx_x_____xx_<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.___x_x__x__x_______x__>(this, _xxx__xx_xxxx_xxxx__x__x, visibleIds, view, panOffset, 0, ratio, __xxxx__x_xx__xxx__x___._x_x_xxx_x_xx_x_xxxxx_x_, ___x____xxxx_x__x_xx_x._x_x__xxxxx_xx_x___x__x_, bounds, isNewActive, __xxxx__x_xx__xxx__x___.___x_____xx_xx___x_x___, displayOptions);
					break;
				case __xx_x_xxx_x__xxx__xxxxx._xx_xxxxx__xxx___xx_xx_:
					layout = WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx.__x___xx_x_xx_x_____xx_<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x__xx___x__xxxx___x__xx>(this, _xxx__xx_xxxx_xxxx__x__x, visibleIds, view, panOffset, 0, ratio, __xxxx__x_xx__xxx__x___._x_x_xxx_x_xx_x_xxxxx_x_, ___x____xxxx_x__x_xx_x._x_x__xxxxx_xx_x___x__x_, bounds, isNewActive, __xxxx__x_xx__xxx__x___.___x_____xx_xx___x_x___, displayOptions);
					break;
				}
				layout._x_x_xx__xx__x_xx_x__x_x = true;
				layout.__x___x_x_x_x_xx_x__xx = layoutFlag;
				// The duration shrinks to 40% (1 becomes 0.4) when the second element set is
				// missing or its count differs from the current count in the data.
				if (_x__x___xxxx__x_xxxx_xxx == null || _x__x___xxxx__x_xxxx_xxx.__xxxx_____x_xxxxxxxx__ != _xxx_xx__x__xx__xxxx_x_x.______x____x________x__x().Count)
				{
					duration *= 0.4f;
				}
				// Exceptions from applying the layout are logged at code 315 and swallowed, so the
				// anchor, focus and redraw steps below still run.
				try
				{
					__xx_x_xx__x__x_xx____xx(layout, animate, duration);
				}
				catch (System.Exception ex)
				{
					___x__x__xx__xxx_x__x_x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(_______xxxxx__x_____xx("ëÇÎ¬¸ñ¼ª\u0094\u0084\u009A\u009C#K\u007FqrGYQw#0?\"*\u0016L^ZÄðìóíÐÂÝ×úÍ", "\u0089Ï\u0018=£"), $"{ex}"), System.Array.Empty<object>()), 315);
				}
				// For the first layout type and the mind-map type, the field is rebuilt from the
				// layout in mode 2 unless its current mode is 3.
				if ((object)layout is WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xxx_xxxxx____x___xxx || (object)layout is WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.MindMapLayout)
				{
					if (_x____xx_xxx_xxx_xx_x_x_.___________________xxx_ != (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_)3)
					{
						_x____xx_xxx_xxx_xx_x_x_ = new __x__x_xxx_x_x_xx__x___x(layout._xx_____x_x_x__x_x__x__, (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_)2, __xxxx___xxxxxxx_x__x_.___x_xx__x_x__x___xxx__x);
					}
				}
				if ((object)layout is WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xxx_xxxxx____x___xxx)
				{
					// The layout recomputes the anchor from the previous one. Only when the anchor
					// changes is the stored point moved to the anchor item's position, or cleared
					// if that item is not found.
					____xxxx_xxx_x___xx____x previousAnchor = _x__x___x_____x____x____;
					_x__x___x_____x____x____ = ((object)layout as WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xxx_xxxxx____x___xxx)._x_x_xxxxx__xxxx___(_x__x___x_____x____x____);
					if (!previousAnchor.___x__xx____xxx___x__x_x(_x__x___x_____x____x____))
					{
						_x_x___x__xxxx____xxxx anchorItem = layout.___xxxx__x______x___xxx_(layout._xxxx__x_x____xx_xx_xxx_(_x__x___x_____x____x____));
						if (anchorItem == null)
						{
							_____x_x_x_xxx____xxxx__ = default(System.Nullable<CoreFx.System.Drawing.PointF>);
						}
						else
						{
							_____x_x_x_xxx____xxxx__ = new System.Nullable<CoreFx.System.Drawing.PointF>(anchorItem.______xxxx_x_xxxxx_xx_xx);
						}
					}
				}
				// Both stored points are cleared first, so they stay null when no focus item
				// exists. The focus item defaults to a stored item, but the third layout type
				// prefers its item for the active entity when one is found.
				if (focusChanged)
				{
					_xxx_xx_x__xxxx_xxx_xx self = this;
					_xxx_xx_x__xxxx_xxx_xx owner = this;
					_x_x___x__xxxx____xxxx focusItem;
					System.Nullable<CoreFx.System.Drawing.PointF> point;
					point = default(System.Nullable<CoreFx.System.Drawing.PointF>);
					owner.____xx_xxx__x_xxxxxx_x = point = point;
					self._____x_x_x_xxx____xxxx__ = point;
					focusItem = __xxxxxx_x__xxxxx______x;
					if ((object)layout is WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.___x_x__x__x_______x__ && __x___xx__x___xxx__x_x__ != null)
					{
						_x_x___x__xxxx____xxxx activeItem = layout.___xxxx__x______x___xxx_(((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)__x___xx__x___xxx__x_x__.___xxx_xx_x_x_xxx_xxxxxx).Id);
						if (activeItem != null)
						{
							focusItem = activeItem;
						}
					}
					// Both point fields receive the same position, taken from the chosen item.
					if (focusItem != null)
					{
						_xxx_xx_x__xxxx_xxx_xx target = this;
						_xxx_xx_x__xxxx_xxx_xx holder = this;
						System.Nullable<CoreFx.System.Drawing.PointF> focusPoint = new System.Nullable<CoreFx.System.Drawing.PointF>(focusItem.______xxxx_x_xxxxx_xx_xx);
						point = focusPoint;
						holder.____xx_xxx__x_xxxxxx_x = focusPoint;
						target._____x_x_x_xxx____xxxx__ = point;
					}
				}
			}
			// Skipped only when the early path above has already drawn this call.
			if (!alreadyRendered)
			{
				_x_xxxxxxxxxxxxx_xx____(animate);
				_x_x__xx____xxxx__xxxx(animate);
				____x__x___xx__xx__x_xx(animate);
			}
		}

		/// <summary>
		/// Rebuilds the first element set. The component index is passed by ref and written back,
		/// so whatever the constructor advances it to carries over to the next call until a new
		/// view resets it to 0.
		/// </summary>
		public void _x_xxxxxxxxxxxxx_xx____(bool animate)
		{
			if (_xxx__xx_xxxx_xxxx__x__x._x___xxxxxx_xxx_xx__x_xx <= 0f || _xxx__xx_xxxx_xxxx__x__x._xxxx_x__xx___x_x__x_xx_ <= 0f)
			{
				return;
			}
			int index = this._x__xxxx__xx______xx____<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx._x__xx_xx_x__x_____xx>()._x_xxx_xxxxxx___xxx____x;
			System.Collections.Generic.List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> items = _xxx_xx__x__xx__xxxx_x_x.__x_xx_xxxx_xxx_x_xx_x();
			_xx_xx__xx__xxx__x___ = new WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xx_x_xxxx_xxxx______(_xxx_xx___x__xxxxxxx_x, this, _xxx__xx_xxxx_xxxx__x__x, items, ref index);
			this._x__xxxx__xx______xx____<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx._x__xx_xx_x__x_____xx>()._x_xxx_xxxxxx___xxx____x = index;
			// The previous set is given to the new one before it is replaced, so the new set can
			// work from the old state.
			if (_xx__xx__x_xx_xxx_x__xx_ != null)
			{
				_xx_xx__xx__xxx__x___._xxxxxx_x__xx_xx_x__x_x(_xxx__xx_xxxx_xxxx__x__x, _xx__xx__x_xx_xxx_x__xx_);
			}
			_xx__xx__x_xx_xxx_x__xx_ = _xx_xx__xx__xxx__x___;
			// The shared refresh runs unless the flag field is set.
			if (!_xxx_xx_x_xxx_x__xx_x_)
			{
				_xxx_x__xx_x_xxx__xxxxxx();
			}
		}

		/// <summary>
		/// Rebuilds the second element set from the data's current list. This guard returns only on
		/// negative sizes, so a zero size still builds the set, unlike the first helper.
		/// </summary>
		private void _x_x__xx____xxxx__xxxx(bool animate)
		{
			if (_xxx__xx_xxxx_xxxx__x__x._x___xxxxxx_xxx_xx__x_xx < 0f || _xxx__xx_xxxx_xxxx__x__x._xxxx_x__xx___x_x__x_xx_ < 0f)
			{
				return;
			}
			_xx_xx____x_x_xx_xxxx_xx = new WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xx_x_xxxx_xxxx______(_xxx_xx___x__xxxxxxx_x, this, _xxx__xx_xxxx_xxxx__x__x, _xxx_xx__x__xx__xxxx_x_x.______x____x________x__x());
			// On the first call there is no previous set, so nothing is handed over.
			if (_x__x___xxxx__x_xxxx_xxx != null)
			{
				_xx_xx____x_x_xx_xxxx_xx._xxxxxx_x__xx_xx_x__x_x(_xxx__xx_xxxx_xxxx__x__x, _x__x___xxxx__x_xxxx_xxx);
			}
			_x__x___xxxx__x_xxxx_xxx = _xx_xx____x_x_xx_xxxx_xx;
			if (!_xxx_xx_x_xxx_x__xx_x_)
			{
				_xxx_x__xx_x_xxx__xxxxxx();
			}
		}

		/// <summary>
		/// Rebuilds the third element set. It does nothing when the list field is empty.
		/// </summary>
		private void ____x__x___xx__xx__x_xx(bool animate)
		{
			if (___xx_xxx_x_xxxx_xx__x_.Count == 0)
			{
				return;
			}
			if (_xxx__xx_xxxx_xxxx__x__x._x___xxxxxx_xxx_xx__x_xx < 0f || _xxx__xx_xxxx_xxxx__x__x._xxxx_x__xx___x_x__x_xx_ < 0f)
			{
				return;
			}
			// The width is scaled by a factor and truncated to a whole number; for example, 801.5
			// times 0.25 gives 200.375, which becomes 200. The height is used unscaled.
			CoreFx.System.Drawing.RectangleF bounds = new CoreFx.System.Drawing.RectangleF(0f, 0f, (float)(int)(_xxx__xx_xxxx_xxxx__x__x._x___xxxxxx_xxx_xx__x_xx * ___x___x_x__xxx_xxx__x_x), _xxx__xx_xxxx_xxxx__x__x._xxxx_x__xx___x_x__x_xx_);
			_xx_xxx___x_x___ = new WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__xx_x_x_x_x_xxxx__x_xx_(this, bounds, _xxx__xx_xxxx_xxxx__x__x, ___xx_xxx_x_xxxx_xx__x_, WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_______xxxxx__x_____xx("", "\u008Eup¨Gëi"), 0, false), __xxxx__x_xx__xxx__x___._x_x_xxx_x_xx_x_xxxxx_x_, _x_____xxxxx__xxxx_xxxx_, new System.Func<System.Collections.Generic.List<System.Guid>, System.Collections.Generic.List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>>((System.Collections.Generic.List<System.Guid> ids) =>
			{
				// Items are looked up by id on demand, with the flag set to true, and only the
				// Thoughts list of the result is returned.
				return _xxx_xx__x__xx__xxxx_x_x._x_xx_x_______x___xx_x_(ids, true).Thoughts;
			}
			));
			if (___x___xx_xx_xxx__x_x_x != null)
			{
				_xx_xxx___x_x___._xxxxxx_x__xx_xx_x__x_x(_xxx__xx_xxxx_xxxx__x__x, ___x___xx_xx_xxx__x_x_x);
				// Without animation, each item of the new set is finished at once. The second call
				// runs only for items whose property is true.
				if (!animate)
				{
					foreach (_x_x___x__xxxx____xxxx item in _xx_xxx___x_x___.___xxx__xx_xx_xx__x___x_)
					{
						item._________xxxx_xxx_x_xxx();
						if (item.__x___x_xx__xx__x__xx_x)
						{
							item.__x__xx_xx_x____x_x___x_();
						}
					}
				}
			}
			// The new set replaces the old one only after the handover above.
			___x___xx_xx_xxx__x_x_x = _xx_xxx___x_x___;
			if (!_xxx_xx_x_xxx_x__xx_x_)
			{
				_xxx_x__xx_x_xxx__xxxxxx();
			}
		}

		/// <summary>
		/// Stores the value as a nullable, so any call, even with 0, makes it HasValue.
		/// </summary>
		public void _xxxxx_x___xxx__xxxx_x(float value)
		{
			__xx_x_____x__x__x_xxx_x = new System.Nullable<float>(value);
		}
	}
}
