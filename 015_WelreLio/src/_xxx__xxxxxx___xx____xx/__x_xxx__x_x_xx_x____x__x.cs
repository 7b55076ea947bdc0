/*
 * Saves and restores a scroll snapshot for each Guid key, drives a zoom factor that sets text size
 * and padding, exposes flags computed from the current selection, and acts on a clicked position.
 * Snapshots are written into a keyed collection on the application thread. Restoring reads the
 * snapshot for the current key, picks a top offset, restores the saved selection when a check
 * allows it, and then scrolls on the application thread. The zoom setter clamps the value, stores
 * it in two places and reapplies layout. A click is classified first and then dispatched as a
 * resource open, a link follow, a fold toggle or a warning notice.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Text.RegularExpressions;
using Ixlerio;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using SkiaSharp;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public partial class _x_xxx__x_x_xx_x____x__x : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Skipped in three cases: less than one second has passed since the stored timestamp, the
		/// guard field is non-null, or the key is Guid.Empty. Otherwise the snapshot replaces any
		/// earlier entry under the same key.
		/// </summary>
		private void __xx_xx_xx__x__xx___x_x()
		{
			if ((DateTime.UtcNow - _x_____xx_xx_xxxxxx_x___).TotalSeconds < 1d || _xx___xxxxx_xx__x_xx___x != null || ___xxx_x_xxx_x_x___xxx__ == Guid.Empty)
			{
				return;
			}
			Application.ExecuteOnApplicationThread(() =>
			{
				// The snapshot records the current view width, which restoring later compares
				// against the live width to decide whether the saved pixel offset can still be
				// used.
				var scrollState = new ____xx__x_x__x_xxx___x(_xxx___x_x____x____x_xx_.__xx_x______xxxx_xxx____, ______xx_x__x_xx_xxxxx._xx__x_x_xx_x_xxxxxx_x, ______xx_x__x_xx_xxxxx._xxx_x_xxx_xx__x___().Width, _xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x);
				____x___x__x_xxxxxxxxx[___xxx_x_xxx_x_x___xxx__] = scrollState;
			}, true);
		}

		private void ___xx____x_xx_x___x()
		{
			// Both selection ends come from the same lookup on the same field, so the result is an
			// empty selection at one point.
			_xxx___x_x____x____x_xx_._x_xxx__xxx__xx__xxxx_x(_xxx__xxx____xx__xxxxxxx._xx_x__xxx_xxxxx_xx_x_xx(____xxx__xx__xx___xx__x), _xxx__xxx____xx__xxxxxxx._xx_x__xxx_xxxxx_xx_x_xx(____xxx__xx__xx___xx__x), false);
		}

		public void _xxx__xx_xxx_xx_x___xx_(bool force = false)
		{
			float top;
			// && binds tighter than ||, so force only overrides the setting flag. A non-null guard
			// field still leads to a reset with top 0.
			if (_xx___xxxxx_xx__x_xx___x != null || !__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x_x_xx_x_xx___x_x_xxx_x && !force)
			{
				___xx____x_xx_x___x();
				top = 0f;
			}
			else
			{
				SKRect viewBounds = ______xx_x__x_xx_xxxxx._xxx_x_xxx_xx__x___();
				if (____x___x__x_xxxxxxxxx.ContainsKey(___xxx_x_xxx_x_x___xxx__))
				{
					____xx__x_x__x_xxx___x scrollState = ____x___x__x_xxxxxxxxx[___xxx_x_xxx_x_x___xxx__];
					// This is an exact float comparison. An unchanged width keeps the same layout,
					// so the saved pixel top is reused as is.
					if (viewBounds.Width == scrollState.___xx_xx_x____x___x_____)
					{
						top = scrollState.___x____x__x__xxx___xxxx;
					}
					else if (scrollState._x____xxxx_x___xx_xx__ == 0)
					{
						top = 0f;
					}
					else
					{
						// When the width has changed, wrapping may differ, so the top is
						// re-derived from the current bounds of the saved line at column 0.
						SKRect lineBounds = _xxx___x_x____x____x_xx_._____x_xxx_xx_xxx_xx(new __xx_x____xxxxxx_xx___x_(scrollState._x____xxxx_x___xx_xx__, 0));
						// An empty rectangle means the line could not be measured, so the
						// selection is reset and the view starts at the top.
						if (lineBounds == SKRect.Empty)
						{
							___xx____x_xx_x___x();
							top = 0f;
						}
						else
						{
							top = lineBounds.Top;
						}
					}
					// The saved selection is restored only when this check on its start and end
					// returns false. Otherwise the selection is reset, but the chosen top is kept.
					if (!_xxx__xxx____xx__xxxxxxx._xx__xx___xxxx__x_xx_x(scrollState._xx___xxx_x____x__x__x_x._xx_x_x_xx_xx_x___xx_, scrollState._xx___xxx_x____x__x__x_x._x_xxx__xx___xxxx__x__x, false, false))
					{
						_xxx___x_x____x____x_xx_.____x__x_x______xx__x__(scrollState._xx___xxx_x____x__x__x_x, false);
					}
					else
					{
						___xx____x_xx_x___x();
					}
				}
				else
				{
					___xx____x_xx_x___x();
					top = 0f;
				}
			}
			Application.ExecuteOnApplicationThread(() =>
			{
				if (__x__x___x_xx_x__xxx__x_._x__xx_xx_xx_xx_xxx__x__(_xxxxx__x_x_x__x_xxxx_x_))
				{
					_xxx___x_x____x____x_xx_._x_____x____x_____x_ = true;
					// The requested rectangle is 1 unit wide and as tall as the widget's screen
					// height, starting at top. For example, top 120 with height 600 gives (0, 120,
					// 1, 720).
					______xx_x__x_xx_xxxxx._xx__x__x_xx__x__x__x___(new SKRect(0f, top, 1f, top + (float)_xxxxx__x_x_x__x_xxxx_x_.ScreenBounds.Height));
				}
			}, true);
		}

		internal void __x_x_xx__x__x_____xxx__(int value)
		{
			_xxx___x_x____x____x_xx_.___x____x_xx_x____xx_x__(value);
		}

		/// <summary>
		/// A single popup variable is captured for each anchor, so a repeated event is ignored
		/// while the existing popup's flag is true. The slider shows the zoom minus 0.5 and writes
		/// back the value plus 0.5. For example, zoom 1.0 appears as 0.5, and slider 0 maps to zoom
		/// 0.5.
		/// </summary>
		public static void __x__x__x_x____x_xxxxxxx(_x__x_x__xxxxxxx_xx___x anchor)
		{
			SliderPopup popup = null;
			anchor._xx_x_xxx_xxxxxxxx_x__ += (sender, e) =>
			{
				if (popup != null && popup._____x__xx_xxx_x___x_xx_)
				{
					return;
				}
				_x_xxx__x_x_xx_x____x__x editor = _x_x___x__xxxxx_x__xx_x(anchor);
				if (editor == null)
				{
					return;
				}
				popup = new SliderPopup(editor, editor._xx_xx___x__x_xxx__x__ - 0.5, value =>
				{
					editor._xx_xx___x__x_xxx__x__ = value + 0.5;
				});
				Point location = __x__x_xx__x_x_xx___x_x.Platform.__x__x___x_x_x__x__x__x_(anchor);
				// The popup is placed directly below the anchor by adding the anchor's height to
				// its screen Y.
				location.Y += anchor.ScreenBounds.Height;
				popup.Location = location;
				popup.Show();
			};
		}

		private static _x_xxx__x_x_xx_x____x__x _x_x___x__xxxxx_x__xx_x(_x__x_x__xxxxxxx_xx___x anchor)
		{
			// The editor is taken from exactly three Parent levels up. The as cast yields null for
			// any other type, but a missing Parent throws before the cast.
			return anchor.Parent.Parent.Parent as _x_xxx__x_x_xx_x____x__x;
		}

		public double _xx_xx___x__x_xxx__x__
		{
			get
			{
				// A zero stored value counts as unset, so the getter falls back to the global
				// setting.
				if (_x__x___xxx__x__x____x_ != null && _x__x___xxx__x__x____x_._x__x_xxxx__x_xx_xx_x_ != 0d)
				{
					return _x__x___xxx__x__x____x_._x__x_xxxx__x_xx_xx_x_;
				}
				return __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxxxx_xxx____xx__xxxx;
			}
			set
			{
				if (_x__x___xxx__x__x____x_ != null)
				{
					// The value is clamped to 0.5 through 1.5, for example 2.0 becomes 1.5 and 0.3
					// becomes 0.5, and is then written to both stores. With no object present
					// nothing is stored, but layout is still reapplied.
					double scale = value;
					if (scale < 0.5)
					{
						scale = 0.5;
					}
					if (scale > 1.5)
					{
						scale = 1.5;
					}
					_x__x___xxx__x__x____x_._x__x_xxxx__x_xx_xx_x_ = scale;
					__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxxxx_xxx____xx__xxxx = scale;
				}
				_x_x_____x_x_xx_______x();
			}
		}

		public bool _xx__xx__xxx_xxxxxx_x___
		{
			get
			{
				var range = _xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x;
				// The bounds are inclusive, so a single-line selection checks exactly one line.
				for (int line = range._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____; line <= range._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____; line++)
				{
					if (_xxx__xxx____xx__xxxxxxx.____x_xxxxxxx___x____x__(line))
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool _x____xxxxx___xx_x_____x
		{
			get
			{
				return _xxx__xxx____xx__xxxxxxx._x__xx_x__x_xx_x_xx___xx(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_) == __x_xxx_xxx__x___xxx__;
			}
		}

		public bool __x_xxx_xxx___x__x_xx___
		{
			get
			{
				return _xxx__xxx____xx__xxxxxxx._x__xx_x__x_xx_x_xx___xx(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_) == _x____xxx____xxx___xxxx_;
			}
		}

		public bool ___xxxxxxx___xxxx_x_x__
		{
			get
			{
				return _xxx__xxx____xx__xxxxxxx._xx__xx___xxxx__x_xx_x(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, _xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x, false, false);
			}
		}

		public bool ____x_xxx____x_xxx
		{
			get
			{
				var range = _xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x;
				// Only the first line that passes the check decides the result; later lines are
				// not examined.
				for (int line = range._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____; line <= range._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____; line++)
				{
					if (_xxx__xxx____xx__xxxxxxx._____xx____x______x__x_x(line))
					{
						if (_xxx__xxx____xx__xxxxxxx._x__xx_x_x_xx__xx_xx__x(range._xx_x_x_xx_xx_x___xx_, range._x_xxx__xx___xxxx__x__x))
						{
							return false;
						}
						// Returns true unless both the range flag and the editor check on the
						// range are true.
						return !range._xxx_x_x__xxxxx___xx__ || !_xxx___x_x____x____x_xx_._x__x__xx__xx_xx_x__xx(range);
					}
				}
				return false;
			}
		}

		public bool ___x____x__x___x__x_xx__
		{
			get
			{
				var range = _xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x;
				string startText = _xxx__xxx____xx__xxxxxxx.____x_xx_x____xxx__xxxx_(range._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____);
				string endText = _xxx__xxx____xx__xxxxxxx.____x_xx_x____xxx__xxxx_(range._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____);
				_xxxxx_x___xx___xx_____x.__xx_x___xx_xxxx______x_ startInfo = _xxxxx_x___xx___xx_____x._xx_x_xxxx_xx__x_____xx(startText);
				_xxxxx_x___xx___xx_____x.__xx_x___xx_xxxx______x_ endInfo = _xxxxx_x___xx___xx_____x._xx_x_xxxx_xx__x_____xx(endText);
				// Each end needs two neighbouring columns to pass the check: the start column and
				// the one before it, or the end column and the one after it.
				bool atStart = startInfo._xxxx_x_xxx__xxxx___xx_(range._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____) && startInfo._xxxx_x_xxx__xxxx___xx_(range._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____ - 1);
				bool atEnd = endInfo._xxxx_x_xxx__xxxx___xx_(range._x_xxx__xx___xxxx__x__x._xx___x__x___x__x_x_____) && endInfo._xxxx_x_xxx__xxxx___xx_(range._x_xxx__xx___xxxx__x__x._xx___x__x___x__x_x_____ + 1);
				return atStart | atEnd;
			}
		}

		public bool _x_xx___xxxx__x_xx__x_
		{
			get
			{
				var range = _xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x;
				_xx_____xxxx_xx__x_x__ found;
				if (_xxx__xxx____xx__xxxxxxx._xxx____x___x_____xxxx(range._xx_x_x_xx_xx_x___xx_, out found) || _xxx__xxx____xx__xxxxxxx._xxx____x___x_____xxxx(range._x_xxx__xx___xxxx__x__x, out found))
				{
					return true;
				}
				// After both endpoints, the start of each regex match in the selected text is
				// checked as a column offset from the selection start.
				string text = _xxx__xxx____xx__xxxxxxx.__xxxx_xxx___x____xx_x(range._xx_x_x_xx_xx_x___xx_, range._x_xxx__xx___xxxx__x__x, false);
				foreach (Match match in _xxxxx_x___xx___xx_____x.___xx___x_xx_xx_x__x__x.Matches(text))
				{
					if (_xxx__xxx____xx__xxxxxxx._xxx____x___x_____xxxx(new __xx_x____xxxxxx_xx___x_(range._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____, range._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____ + match.Index), out found))
					{
						return true;
					}
				}
				return false;
			}
		}

		private void _x_x_____x_x_xx_______x()
		{
			// Text size is (zoom - 0.25) * 200, truncated. Zoom 0.5 gives 50, 1.0 gives 150 and
			// 1.5 gives 250.
			_xxx___x_x____x____x_xx_._x_____x___x____x_xx_x = (int)((_xx_xx___x__x_xxx__x__ - 0.25) * 200d);
			int padding = ___x_xxx__xxx_xxx__x_xxx;
			_xxx___x_x____x____x_xx_._x_xxx__x_x_x__x___x(padding, padding, padding, padding);
		}

		private int ___x_xxx__xxx_xxx__x_xxx
		{
			get
			{
				// Padding is zoom * 40, truncated, so zoom 1.0 gives 40 on all four sides.
				return (int)(_xx_xx___x__x_xxx__x__ * 40d);
			}
		}

		public __x_xx_xx_x_x__x_xxx_x _x__x__xx__x_xxxxxx_x_ { get; internal set; }

		internal ___xx_xxx_xx___x_x____x _xxxx___xx______xxxxxxx(__xx_x____xxxxxx_xx___x_ position)
		{
			// A click's kind is decided in order: fold prefix, resource, link, then the default
			// kind.
			bool hasResource = __xx_xxxxxx_____xx_xx_xx(position, out _);
			bool isFoldable = __xx_xxx______x___x___x(position);
			bool hasLink = _xxx___x_x____x____x_xx_.___xx_x_xxx___x_xx_x_(position) != null;
			bool inPrefix = false;
			if (isFoldable)
			{
				int prefixLength = _xxxxx_x___xx___xx_____x._____xxx_xxx___x_xxxx_(_xxx__xxx____xx__xxxxxxx.____x_xx_x____xxx__xxxx_(position.__xx__xxx___x__x_x_____), out _, out _);
				// The comparison is inclusive, so a click on the column just after the prefix
				// still counts as inside it. The prefix length is computed only for foldable
				// lines.
				inPrefix = position._xx___x__x___x__x_x_____ <= prefixLength;
			}
			// A foldable line counts as a fold click without a prefix hit only when it holds
			// neither a resource nor a link.
			if (inPrefix || isFoldable && !hasResource && !hasLink)
			{
				return ___xx_xxx_xx___x_x____x._xxxxxxx_xx_xxxx_x_x_x;
			}
			if (hasResource)
			{
				return ___xx_xxx_xx___x_x____x.______xx__x___x__xx___;
			}
			if (hasLink)
			{
				return ___xx_xxx_xx___x_x____x._x___x_xx_xx____xxxx__x;
			}
			return ___xx_xxx_xx___x_x____x.__xx__x____x_xx_xx___x_;
		}

		internal bool __xx_xxxxxx_____xx_xx_xx(__xx_x____xxxxxx_xx___x_ position, out __xx_x____xxxxxx_xx___x_ resourceStart)
		{
			_xxx___x_x____x____x_xx_.___x___xx___xx_xxx____xx(position, out string _, out string resourcePath, out resourceStart, out __xx_x____xxxxxx_xx___x_ _, out bool _);
			// Only the resource path output decides the result; the other outputs are discarded.
			return resourcePath != null;
		}

		internal bool _xx__xx__x___xxx_x_x_(__xx_x____xxxxxx_xx___x_ position)
		{
			_xxx___x_x____x____x_xx_.___x___xx___xx_xxx____xx(position, out string _, out string resourcePath, out __xx_x____xxxxxx_xx___x_ _, out __xx_x____xxxxxx_xx___x_ _, out bool _);
			// The prefix match ignores case, and a null path gives false.
			return resourcePath != null && resourcePath.StartsWith(_xx__xx_xxx__x__xxx__xx.__xxxxx_xx__x_xx__x_xxxx, StringComparison.OrdinalIgnoreCase);
		}

		internal bool __xx_xxx______x___x___x(__xx_x____xxxxxx_xx___x_ position)
		{
			// A zero-width range at the position is queried for fold information.
			var request = new __x_x_xxxx___x_xx____xxx(new _xx___xx_xxx____x___
			{
				_x___xx_x_xx_xx__x_x____ = position,
				_xxx___xxx__x___x_x____ = position,
				__x___x_x_x_x_xx____x_ = position
			});
			_xxx___x_x____x____x_xx_._x_xx__x_xx__xx_x_xx_xx_.__x_xxxx_xx_x_x_x__x_x_(request, out _xx______x_x__xx_xx_x__ result, out _xxxx___x__x___xx_x_____ _);
			return result._x_xxx_______xxxxxxxx_x;
		}

		internal void _xxxx___xx____x__x_x__x()
		{
			___xxx__xxx_x_x___xxx_(____xx__x_x_____x__xx__x);
		}

		internal void __x_xx_xx____x_xxx_____(__xx_x____xxxxxx_xx___x_ __x_x__x___xxxx_x_x__xx_)
		{
			___xx_xxx_xx___x_x____x kind = _xxxx___xx______xxxxxxx(__x_x__x___xxxx_x_x__xx_);
			switch (kind)
			{
				case ___xx_xxx_xx___x_x____x.______xx__x___x__xx___:
					_xxx___x_x____x____x_xx_.___x___xx___xx_xxx____xx(__x_x__x___xxxx_x_x__xx_, out string _, out string resourcePath, out __xx_x____xxxxxx_xx___x_ _, out __xx_x____xxxxxx_xx___x_ _, out bool _);
					// The resource object is built from the path with zero sizes and a false flag
					// before being passed on.
					var resourceObject = new _x__x__x___x_xxxxxx__xxx(resourcePath, 0f, 0f, __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x, false);
					__x_x__xxx__xxx_x____x__(this, resourceObject);
					return;
				case ___xx_xxx_xx___x_x____x._x___x_xx_xx____xxxx__x:
					_xxx___x_x____x____x_xx_.___xx_x_xxx___x_xx_x_(__x_x__x___xxxx_x_x__xx_);
					__xx__x___x_xxxxxxxx_x__(targetId =>
					{
						// The callback opens the target with a true flag and a null third
						// argument.
						_x__x___xxx__x__x____x_._xxxx____xxxxx_xx_xxxxx(targetId, true, null);
					});
					return;
				case ___xx_xxx_xx___x_x____x._xxxxxxx_xx_xxxx_x_x_x:
					var request = new __x_x_xxxx___x_xx____xxx(new _xx___xx_xxx____x___
					{
						_x___xx_x_xx_xx__x_x____ = __x_x__x___xxxx_x_x__xx_,
						_xxx___xxx__x___x_x____ = __x_x__x___xxxx_x_x__xx_,
						__x___x_x_x_x_xx____x_ = __x_x__x___xxxx_x_x__xx_
					});
					_xxx___x_x____x____x_xx_._x_xx__x_xx__xx_x_xx_xx_.__x_xxxx_xx_x_x_x__x_x_(request, out _xx______x_x__xx_xx_x__ result, out _xxxx___x__x___xx_x_____ _);
					// The fold state is read again at the click, and the section is toggled: a
					// collapsed section expands, and any other state collapses.
					if (result._x_x___x__x_x_x_xx__x == _xx___xxx_xxx_xxxxxx___.Collapsed)
					{
						_xxx___x_x____x____x_xx_._x_xxx__xx__x_x_x_xxx_x_(_x_xxxxx__x_x__x_xx_x__x.ExpandSection);
						return;
					}
					_xxx___x_x____x____x_xx_._x_xxx__xx__x_x_x_xxx_x_(_x_xxxxx__x_x__x_xx_x__x.CollapseSection);
					return;
				case ___xx_xxx_xx___x_x____x.__xx__x____x_xx_xx___x_:
				default:
					// Plain text with no resource, link or fold produces a warning notice.
					_xxx__x_x_x__x_xx__x_x_x notice = _xxx__x_x_x__x_xx__x_x_x._x___x_x_x_xxxxxx__x_x(_xx___x_xx__x__xx_xxxxx_.GetText(_x___x_x_xx_____xx__xx_("", "Üo\u0096ÔÈ]Ï"), 0, false), _x__x___xxx__x__x____x_.__x___x__x_xxxx_xx_x_x_x, _xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Warning, __x_______x__xxx_x__xxxx.Normal);
					__x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__.__xxxxx__xxxx____xx_x___(notice);
					return;
			}
		}
	}
}
