/*
 * Adds a delayed preview window to a base container for items the pointer hovers or that take
 * focus. The item hook installs delegates that, when previews are enabled, remember the item and
 * signal a debouncer built with HoverDelay. The debouncer's callback switches to the application
 * thread and hides any earlier preview. For qualifying items it then lazily builds a 500 by 500
 * window, fills it through ShowPreviewFor and places it beside the item. ShowPreviewFor chooses a
 * display mode from the item's payload type and kind, then applies the text of the assigned search
 * box. Layout changes inside the preview re-center the selection, and the bounds property includes
 * the preview while it is visible.
 */
using Ixlerio;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using System;
using System.Collections.Generic;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._xxx__xxxxxx___xx____xx;
using WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class __xx___xxx___xxx___ : _xxx___x_xxx_xxxx___x
	{
		public __xx___xxx___xxx___(Widget anchor, _x_xxx__x_x_xx_x____x__x hostView, bool enableHoverPreview, Rectangle bounds, WindowFrame ownerFrame, _xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ context, Widget content, bool option = true)
			: base(anchor, bounds, ownerFrame, context, content, option)
		{
			_hostView = hostView;
			_context = context;
			// Previews run only if the caller asks for them and the static platform flag also
			// allows them. The field is readonly, so the item delegates see one fixed value.
			__xx_x_xx__xxx__x_x_x_xx = enableHoverPreview && __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xx_____x___x__xxxxx_x;
			_hoverDebouncer = new __xx___xxx_x_x_xxx___x<string>(HoverDelay, OnHoverElapsed, false);
		}

		private _xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ _context;
		private _x_xxx__x_x_xx_x____x__x _hostView;
		private _x___xx_x__xxxxxxxxx_x__ _previewWindow;
		private _x_x_x_x___xx_x__xx_x___ _previewWidget;
		protected static readonly ILogger _x_x__xx___xx_xx__xxx_ = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Decode("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÕGobskI]\u001Ai'*59*&\u0004\u0012\u0014æíüÆòÔÄÄÜ²", ""));
		private const int PreviewWidth = 500;
		private const int PreviewHeight = 500;
		private static readonly string HoverKey = Decode("ëûô", "Ó\u008B^Ï[W\u001E\u008A ín=ì¹");
		private static readonly string HoverArgument = Decode("kqe", "}{8×\t&B30*w'");
		private const int HoverDelay = 250;
		private __xx___xxx_x_x_xxx___x<string> _hoverDebouncer;
		private __xx__xxxxxx_x_xx_xxx_x _hoveredItem;

		public _____xxxxx__x_xx__xx____ ____x___x__x_xx__x___x
		{
			get;
			set;
		}

		public readonly bool __xx_x_xx__xxx__x_x_x_xx;

		/// <summary>
		/// Yields the base rectangle first and adds the preview's screen bounds only when the
		/// preview exists and is visible, so callers get one or two rectangles.
		/// </summary>
		public override IEnumerable<Rectangle> _xxx_x_xx_xxxxx__xx__x_x
		{
			get
			{
				yield return ____x___x_x__x_xx___xx_;
				if (_previewWindow != null && _previewWindow.Visible)
				{
					yield return _previewWindow.ScreenBounds;
				}
			}
		}

		/// <summary>
		/// Builds the window and widget only once; later calls return at once, and Dispose relies
		/// on both being created together.
		/// </summary>
		private void EnsurePreviewWindow()
		{
			if (_previewWindow != null)
			{
				return;
			}

			_previewWindow = new _x___xx_x__xxxxxxxxx_x__(Content, PreviewWidth, PreviewHeight);
			_previewWidget = new _x_x_x_x___xx_x__xx_x___(_context, __xx_x____xxx_xxxxx_x__._xx____x_x______xxxx___x);
			// Takes 80% of the host view's value and truncates it to int, so 15 becomes 12.
			_previewWidget.__xx_x____x__xxx_x_x___x._xxx___x_x____x____x_xx_._x_____x___x____x_xx_x = (int)(_hostView._xxx___x_x____x____x_xx_._x_____x___x____x_xx_x * 0.8);
			_previewWidget.__xx_x____x__xxx_x_x___x.__x_x______xx_x_xx__x_x();
			var styles = _previewWidget.__xx_x____x__xxx_x_x___x._xxx___x_x____x____x_xx_.
				__xxx____x______x___x__x.__xx___x___x__xx__xxx_();
			// Both style fields are given the third field's value, and the result is applied to
			// the viewer without the second flag.
			styles.__xx____xxxxx_x_x_xx_xx_ = styles.__xx__xx_xx_____xx_xxxxx;
			styles._____xx__xx____x_x__x__x = styles.__xx__xx_xx_____xx_xxxxx;
			_previewWidget.__xx_x____x__xxx_x_x___x._xxx___x_x____x____x_xx_.__xxxxxxx___x_xx__xx_xxx(styles, false);
			_previewWidget.__xx_x____x__xxx_x_x___x._xxx___x_x____x____x_xx_._xx_xx_x_______x___xx_xx = false;
			_previewWidget.__xx_x____x__xxx_x_x___x._xxx___x_x____x____x_xx_._xxxxxxx_x___x__xx__x_ = null;
			// After any relayout of the preview, the selection is re-centered in it.
			_previewWidget.__xx_x____x__xxx_x_x___x.____x__x_xx__________x_ += OnPreviewLayoutChanged;
			_previewWindow.Content = new FrameBox(_previewWidget)
			{
				BorderWidth = 1,
				BorderColor = _x_xxx_x_xxx_xx_xx__x_x_.__x_x___xxxx____xx_xx
			};
		}

		private void OnPreviewLayoutChanged(object sender, _xx__xxxxxx__xxxxxx____ e)
		{
			CenterPreviewOnSelection();
		}

		protected override void Dispose(bool disposing)
		{
			// The preview window and widget are disposed only if they were created; the null check
			// on the window covers both.
			base.Dispose(disposing);
			if (_previewWindow != null)
			{
				_previewWindow.Dispose();
				_previewWidget.Dispose();
				_previewWindow = null;
			}
		}

		private static string Decode(string encoded, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for(int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		private void OnHoverElapsed(string key)
		{
			// The debouncer callback may arrive off the UI thread, so all window work is
			// marshalled onto the application thread.
			Application.ExecuteOnApplicationThread(() => {
				if (this._previewWindow != null)
				{
					// An existing preview is hidden first, so it disappears even when the checks
					// below show nothing new.
					this._previewWindow.Hide();
				}

				if (Content.ParentWindow == null
					|| !__x__x___x_xx_x__xxx__x_._x__xx_xx_xx_xx_xxx__x__(Content))
				{
					return;
				}

				// Only items that are not of the excluded type and that carry a payload get a
				// preview.
				if (!(_hoveredItem is __xxxxx_x_x_xxxx__x__x__) && _hoveredItem.___x_xxx_xx_x_xx___xxxx != null)
				{
					EnsurePreviewWindow();
					Rectangle itemBounds = __x__x_xx__x_x_xx___x_x.Platform._xx____x__x_x___x___xx__(_hoveredItem);
					Point location = itemBounds.Location;
					// Moves the preview left by its own width so its right edge meets the item's
					// left edge; an item at X 800 with a 500-wide window puts the preview at 300.
					location.X -= _previewWindow.Width;

					// The content is filled before the window is moved and shown.
					ShowPreviewFor((_xxxxx____x_x_x_x_x_x__x)_hoveredItem);

					_previewWindow.Location = location;
					_previewWindow.Show();
				}
			}, true);
		}

		protected override void _x__xxxxxxx__xx_x_x____(__xx__xxxxxx_x_xx_xxx_x item)
		{
			// Both delegates act only on entering (isOver or isFocused true), and neither hides
			// the preview on leaving. They pass the same key and argument to the debouncer.
			item.__xx_x_xxx_x_x_____xxxx = delegate (__xx__xxxxxx_x_xx_xxx_x source, bool isOver)
			{
				if (!__xx_x_xx__xxx__x_x_x_xx)
				{
					return;
				}

				if (isOver)
				{
					_hoveredItem = item;
					_hoverDebouncer.__xxxxxxxx_xx_x__x_x_x(HoverKey, HoverArgument);
				}
			};

			item.___xx_xxxxxxxx_xxxx_x_xx = delegate (__xx__xxxxxx_x_xx_xxx_x source, bool isFocused)
			{
				if (!__xx_x_xx__xxx__x_x_x_xx)
				{
					return;
				}

				if (isFocused)
				{
					_hoveredItem = item;
					_hoverDebouncer.__xxxxxxxx_xx_x__x_x_x(HoverKey, HoverArgument);
				}
			};
		}

		private void ShowPreviewFor(_xxxxx____x_x_x_x_x_x__x item)
		{
			// This mode is kept when no branch below replaces it, and then the text handling at
			// the end does nothing.
			_x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__ mode = _x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__.
				_x________x__x_x__x_xxxxx_;
			// An attachment source is loaded directly, and its kind picks the mode. A calendar
			// event clears the attachment and shows the current version fetched by Id. Any other
			// payload just clears the widget.
			if (item.___x_xxx_xx_x_xx___xxxx is _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource)
			{
				_previewWidget._xxxxx_x__x_x__x___x____((_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource)
					item.___x_xxx_xx_x_xx___xxxx, false, false);
				if (item.__x__x__x_xxxx_x_xxxxx__ == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x._xxxx___x)
				{
					mode = _x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__._______x__x;
				}
				else if (item.__x__x__x_xxxx_x_xxxxx__ == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x.
					_x__xx_____x_xxx_____x)
				{
					mode = _previewWidget._x_x_x___x__xx_x__x_x___(
						item._x____xxxx_xx____xxxxx);
				}
			}
			else if (item.___x_xxx_xx_x_xx___xxxx is _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
				_x___xx_x_xx_xx_x____x_x calendarEvent)
			{
				_previewWidget._xxxxx_x__x_x__x___x____(null, false, false);
				// The cast throws InvalidCastException if _context is not that type.
				var current = ((_xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_context).
					_x___xxxx_xxx_xxx_x_xx_x(((_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)calendarEvent).Id).CalendarEvent;
				_previewWidget.__xx_x____x__xxx_x_x___x._xx_xx_x__xxxxxxx__x____(__x_xxx_xx_xx____xxx_xx.__x___xxxx_xx_x_x___xx(current));
			}
			else
			{
				_previewWidget._xxxxx_x__x_x__x___x____(null, false, false);
			}

			// A null or blank search text skips highlighting entirely. In the first two modes the
			// viewer searches the text and navigates only if the count it reports is above zero;
			// the third mode passes the text to another component.
			if (!String.IsNullOrWhiteSpace(____x___x__x_xx__x___x.____xx_xx_xx_xx_x_xx__))
			{
				if (mode == _x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__.
					_______x__x || mode == _x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__.
						__xxx_xx_x__x_xxxx_xx_)
				{
					_previewWidget.__xx_x____x__xxx_x_x___x._xxx___x_x____x____x_xx_._xx__x_xx_xxx_xxx__x_xx_(
						____x___x__x_xx__x___x.____xx_xx_xx_xx_x_xx__, false, false, false);
					if (_previewWidget.__xx_x____x__xxx_x_x___x._xxx___x_x____x____x_xx_._____xxx_x_x__xx_x_xx___ > 0)
					{
						_previewWidget.__xx_x____x__xxx_x_x___x._xxx___x_x____x____x_xx_.___x__xx__xx_xxx_xxx___x(
							__x_xxx_x___xxx_xx_xx_xx._xxxx_x_x__xx_xx_xxx_x);
					}
				}
				else if (mode == _x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__.
					__xxxxxxx_x__xx__xxx___)
				{
					_previewWidget._x__xxxx__x_xx_x___xx_x._x_____x___xx_x__x___xxx(
						____x___x__x_xx__x___x.____xx_xx_xx_xx_x_xx__);
					_previewWidget._x__xxxx__x_xx_x___xx_x._____xxx_x___xxx_xx_xxxx(true);
				}
			}
		}

		private void CenterPreviewOnSelection()
		{
			// Works only when the viewer's flag is set and the check on the viewer succeeds.
			if (_previewWidget.__xx_x____x__xxx_x_x___x._xxx___x_x____x____x_xx_.
				___x_xxxx__xx_xx_xxx_x._xxx_x_x__xxxxx___xx__ && __x__x___x_xx_x__xxx__x_.
					_x__xx_xx_xx_xx_xxx__x__(_previewWidget.__xx_x____x__xxx_x_x___x.
						_xxxxx__x_x_x__x_xxxx_x_))
			{
				var bounds = _previewWidget.__xx_x____x__xxx_x_x___x.
					_xxx___x_x____x____x_xx_._x_______xxx_xxxx_xx_x_(_previewWidget.__xx_x____x__xxx_x_x___x.
						_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_);
				var height = (float)_previewWidget.__xx_x____x__xxx_x_x___x._xxxxx__x_x_x__x_xxxx_x_.
					ScreenBounds.Height;

				// Centers a rectangle as tall as the viewer on the selection's middle: MidY 300
				// with height 200 gives Top 200 and Bottom 400.
				bounds.Top = bounds.MidY - height / 2.0f;
				bounds.Bottom = bounds.Top + height;
				_previewWidget.__xx_x____x__xxx_x_x___x.__x_xxxx__x_x_x_x__x_x.
					_xx__x__x_xx__x__x__x___(bounds);
			}
		}

		public void _x__x_x_x__x_xxx__xxx_(int direction)
		{
			// Only 1 and -1 are accepted; any other value throws before the flag below is set.
			if (direction == 1)
			{
				__x_xxxx___x____x_xx__x_();
			}
			else if (direction == -1)
			{
				__x____x_x__x__x_x_x_x__();
			}
			else
			{
				throw new ArgumentException(Decode("", "\u0005ßÜý-Íö"));
			}

			_xx___xxx_x___x_xxxx_xx_ = true;
		}
	}
}
