/*
 * Builds, fills and shows popup menus, and builds the menu bar of a __x__xxx______x_x_x_____
 * window. Nearly every method runs the same steps: get a fresh menu from _xx_xx_xxxx_x___xx_xx__x,
 * fill it by passing one of the class's row lists to _x_____xxx_x__x___ together with the static
 * _xxxxx__xxx_xx___x___x_ window, then pop it up at a given widget, at coordinates, or at
 * DefaultPopupAnchor. Several menus first store an action object through
 * __x___xxxxx_x__x______x.__xx_xxxx_xxxxxxx_xxx__ and, once the menu closes, schedule a callback
 * with 50 that stores null again. The rows can read that action while the menu is open, so it must
 * be set before the menu is filled and shown, and cleared only after it has closed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using WelreLio;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio.___x___________xx_x_xx;
using Xwt;
using Ixlerio;
using SkiaSharp;
using Xwt.Drawing;
using System.Collections.Concurrent;
using Ixlerio._xx_x_x_xx_xxx_xx_;
using WelreLioServer;
using Ixlerio.__x__x_x_xx___xx__xxx_x.__x_xxx______xx_xxx_x_xx;
using Ixlerio.____xxxx_xx_xx__x_x_x__;
using WelreLio.___x______x_xxxxx__x__x;
using WelreLio.___xx_x_xxxxx__xx____;
using WelreLioServer._xx__x_x__x_x____x_x_.__x__xx_x__x_x__xxx__;
using WelreLio._xx__x_x__xx_x___x_xx_._x____xxx__x____xxx_x;
using WelreLio.___x___________xx_x_xx._x___xxx_xxxxxxx__x_;
using WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_;
using Xwt.Backends;
using WelreLio.___xx_x_xxxxx__xx____.______x__x_x_x__xx__xx_x;
using WelreLio.___x___________xx_x_xx._x___xxxx_x_xxx____xx__;
using WelreLio._xxx_xx_xx___x____x__x;
using WelreLioServer._xx__x_x__xx_x___x_xx_.__xx_x_x_xxxx___xx____;
using Ixlerio.__x__x_x_xx___xx__xxx_x;
using WelreLio.___x______x_xxxxx__x__x._x_x__x__xxx__x_x___x.____xxx___x_xx_x__x__xx;
using Ixlerio._xx_x_x_xx__xxxxx__xxx;
using Ixlerio.____x_x_x_xx_xx_x_xxx;
using Ixlerio._x_x___xxx__xxx__x_xx_;
using WelreLioServer._xx__x_x__x_x____x_x_;
using Ixlerio._xxxx___xxx_xxx_x_;
using WelreLioServer._xx_x__x_xxx_x__x___x;
using Ixlerio.__x__x_x_xx___xx__xxx_x._x_xxx_xxxx___x____x__;
using ___x_xx_____x_x_x___x___;
using ___x_x_x__xxxxx_xx___x_;
using Ixlerio.____xxxxx_xx_xx__x_x_x__;
using System.Runtime.CompilerServices;
using WelreLio.___x___________xx_x_xx.__x___xx_x_x__x_x__x;
using System.Dynamic;
using WelreLio.___x___xxxxxxxx_x___x_x__;
using Ixlerio.__x__x_x_xx___xx__xxx_x.__x_xxx______xx_xxx_x_xx.__xxxxx__x_x______x___;
using WelreLio.___x______x_xxxxx__x__x._xx_xxxxxx___xxx_;
using WelreLioServer.__x__x_x_xx___xx__xxx_x_;
using WelreLio.___x______x_xxxxx__x__x.__x__x_xxxxx__xxx_xx_x;
using WelreLio._xxx_xx_xx___x____x__x.__xx_x_x_x__x__x___x;
using WelreLio.___x___xxxxxxxx_x___x_x__._xx_xx_xx_______xx__x___x_;
using WelreLio.___x______x_xxxxx__x__x.____xxxxxx_x___x___x_;
using WelreLioServer.__x__x_x_xx___xx__xxx_x.__x___xx_x_x__x_x__x;
using WelreLio.___x___xxxxxxxx_x___x_x__._xxxxxx_x_x__xx___xx;
using Ixlerio.__x__x_x_xx___xx__xxx_x.__x_xxx______xx_xxx_x_xx.__xxxxx__x_x______x___.__x_xxx__x_______xxxx;
using WelreLio.___x______x_xxxxx__x__x.__x___xxx_xx_x__x___x__x;
using Ixlerio.__x__x_x_xx___xx__xxx_x.__x_xxx______xx_xxx_x_xx.__xxxxx__x_x______x___.__x_xxx__x_______xxxx.__xx_xxxx_x_x_xx__;
using WelreLio.___x___________xx_x_xx._x___xxx_xxxxxxx__x_.____xx_xx____x___xxx;
using WelreLio.___x___xxxxxxxx_x___x_x__._____x_x_xxxxxxxx____xx___;
using WelreLioServer._xx__x_x__x_x____x_x_.__x__xx_x__x_x__xxx__.__xxxx_x_xx______;
using WelreLio.___xx_x_xxxxx__xx____.______x__x_x_x__xx__xx_x._______x_x_x_x_x_____;
using WelreLioSharedClasses;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public partial class __xxx_x______xx_x__x____
	{
		/// <summary>
		/// Shows the _xx_x_xx_xx_xxxxx_xxx_ rows over the content of _xxxxx__xxx_xx___x___x_. When
		/// the menu closes, the stored action is cleared only if
		/// _x_xxx_____xxxxxxx____x.___x_x___x_x_xxx_x__xx_x is null. This differs from the other
		/// close handlers in this class, which clear whenever __x___xxxxx_x__x______x exists.
		/// </summary>
		public static void _x_xxx__xx___xx__x__xxxx()
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, _xx_x_xx_xx_xxxxx_xxx_, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			menu.Closed += (sender, e) =>
			{
				// The clear is not done inside Closed itself but handed to
				// _xxxx_x_xxx_x_x_x____x__ with 50; the callback returns false.
				_x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(50, () =>
				{
					if (__x__xxx______x_x_x_____.__x___xxxxx_x__x______x != null && _x_xxx_____xxxxxxx____x.___x_x___x_x_xxx_x__xx_x == null)
					{
						__x__xxx______x_x_x_____.__x___xxxxx_x__x______x.__xx_xxxx_xxxxxxx_xxx__(null);
					}

					return false;
				});
			};

			menu.Popup(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_.Content);
		}

		/// <summary>
		/// Shows a context menu for whatever is active in ___x_______x_x_x_xx_x__: the text being
		/// edited, a selected link, or a selected thought. Each case picks its own row list and
		/// popup point. Text editing is checked first, so it takes precedence over any selection,
		/// and a link takes precedence over a thought.
		/// </summary>
		public static void _xxx_xx_x_x_xxx_x_x_xx_x()
		{
			var state = __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__;
			var selection = state.__xxx_xxxx_________x_;
			WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_.___xx_xx_x__x_x_x_x_xx_ link = null;
			WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_._x__x_x_xx_xxx_____ thought = null;
			List<__xx_x_x_xxx_xxx_xx_> rows = null;
			float x = 0f;
			float y = 0f;
			Xwt.Widget anchor = null;

			// If neither state flag is set, no menu is shown.
			if (state._xxxxxxx___x__xxxxx_x__x == false && state._x___xxx_xx__xxxx_xxx__ == false) return;

			if (state._x___xxx_xx__xxxx_xxx__)
			{
				var editor = state._xxx_____x__xx___xxxx__;
				var layout = editor.____x__x_xxxx______x_xxx;

				// The popup point is the bottom centre of the rectangle returned for
				// _xx__xx____x_x__x__x___. For example, a rectangle with left 10, right 30 and
				// bottom 50 gives x = 20 and y = 50.
				SKRect bounds = layout._x__xx__xxx_xxxx__x___(layout._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___);
				x = bounds.MidX;
				y = bounds.Bottom;

				var textLink = layout._x_x_x___xxxx__xx__x(layout._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___);
				// start and end are returned here but not read afterwards; only text is used by
				// the check below.
				string text = layout.___xxx__xx_xx_x__xx_xx.__x__xx___x_x__xxxx____(layout._x_x_xx__x_x_x_xxxx____.__x___x_x_x_x__x_xxxx_xx, out var start, out var end);

				// When there is no link at this position and _xxxx_xx_xx_xx_x_xx_ accepts text,
				// the popup of ____xxxx___x_x_x___x_x_x opens instead of the editor's own menu.
				// textLink is always null on that path. Both text paths return, so the code below
				// this branch runs only for selections.
				if (textLink == null && layout._xxxx_xx_xx_xx_x_xx_(text))
				{
					editor.____xxxx___x_x_x___x_x_x.____x_x_xxxxx__xx____xx_(x, y, layout._x_x_xx__x_x_x_xxxx____.__x___x_x_x_x__x_xxxx_xx, textLink, null);
					return;
				}

				editor._xxx__xx_xxxx_xx_x__x_(x, y, layout._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___);
				return;
			}

			if (selection.______xxxxxx_x_xx_x_x_x_._xx__x_x_xxx_x__xxx____x != null)
			{
				// The cast needs the selected object to be a ____xx__x_x_x_x__xxxxx_; any other
				// type throws InvalidCastException. Its Id is used to look up the link through the
				// out parameter.
				selection.______xxxxxx_x_xx_x_x_x_.____xx______xxxxx_xxx_(((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)selection.______xxxxxx_x_xx_x_x_x_._xx__x_x_xxx_x__xxx____x).Id, out link, WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_._xx_xx___x_xx____x__xx.Basic);

				rows = _xx_x_xx_xx_xxxxx_xxx_;
				// The link's own coordinates become the popup point, taken relative to the
				// _____xx_x__xxxx_xx_xxxx widget.
				x = link.__x_xx___x___x_x___xx___._xx__x__x_xxxxxxxxxxxxx;
				y = link.__x_xx___x___x_x___xx___._xxxxxx_x___x___x__x_x__;
				anchor = state._____xx_x__xxxx_xx_xxxx;
			}
			else if (selection.______xxxxxx_x_xx_x_x_x_.___xx_xxx____x__xxxxxx_ != null)
			{
				// Same lookup as the link case, here through _x_x_x____xx_x_xx__, and the menu
				// uses the ______x__x____xxxxx__xx_ rows.
				selection.______xxxxxx_x_xx_x_x_x_._x_x_x____xx_x_xx__(((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)selection.______xxxxxx_x_xx_x_x_x_.___xx_xxx____x__xxxxxx_).Id, out thought);

				rows = ______x__x____xxxxx__xx_;
				x = thought._x_________x_xx____x_x._xx__x__x_xxxxxxxxxxxxx;
				y = thought._x_________x_xx____x_x._xxxxxx_x___x___x__x_x__;
				anchor = state._____xx_x__xxxx_xx_xxxx;
			}
			else
			{
				// With no link or thought selected, no menu is built.
				return;
			}

			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, rows, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			// Here the stored action is cleared unconditionally once the menu closes.
			menu.Closed += (sender, e) =>
			{
				_x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(50, () =>
				{
					if (__x__xxx______x_x_x_____.__x___xxxxx_x__x______x != null)
					{
						__x__xxx______x_x_x_____.__x___xxxxx_x__x______x.__xx_xxxx_xxxxxxx_xxx__(null);
					}

					return false;
				});
			};

			menu.Popup(anchor, x, y);
		}

		/// <summary>
		/// Uses the content of __x__xx__xxx__x_x___.__xxx_x__x__x_x____x___x when that value is
		/// set; otherwise it falls back to the content of _xxxxx__xxx_xx___x___x_.
		/// </summary>
		static Xwt.Widget DefaultPopupAnchor
		{
			get
			{
				return (__x__xx__xxx__x_x___.__xxx_x__x__x_x____x___x == null) ? __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_.Content : __x__xx__xxx__x_x___.__xxx_x__x__x_x____x___x.Content;
			}
		}

		/// <summary>
		/// Stores an action for id, using the __xx_x_x_x__xxx__ kind with scope All, and copies two
		/// values on __x___xxxxx_x__x______x into two other properties. Only then are the
		/// _xxx_xxxx_x__xxxxx____x rows built, so while the menu is open they see the action and
		/// the copied values. When the menu closes, all three are reset to null together.
		/// </summary>
		public static void _x_xxx_xx_xx__xx(Guid id)
		{
			var action = new WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_._x__xxx______xx__x_xxx__(id, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.__xx_x_x_x__xxx__, WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_._xx_xx___x_xx____x__xx.All);
			__x__xxx______x_x_x_____.__x___xxxxx_x__x______x.__xx_xxxx_xxxxxxx_xxx__(action);
			__x__xxx______x_x_x_____.__x___xxxxx_x__x______x._xxx_xxx__xx_x__x__xxxx_ = __x__xxx______x_x_x_____.__x___xxxxx_x__x______x.__x__x_x_xxx_x___xx_;
			__x__xxx______x_x_x_____.__x___xxxxx_x__x______x.___x_______x_x___x_x___ = __x__xxx______x_x_x_____.__x___xxxxx_x__x______x._xxx__x__x__x_x__x;

			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, _xxx_xxxx_x__xxxxx____x, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			menu.Closed += (sender, e) =>
			{
				_x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(50, () =>
				{
					if (__x__xxx______x_x_x_____.__x___xxxxx_x__x______x != null)
					{
						__x__xxx______x_x_x_____.__x___xxxxx_x__x______x.__xx_xxxx_xxxxxxx_xxx__(null);
						__x__xxx______x_x_x_____.__x___xxxxx_x__x______x._xxx_xxx__xx_x__x__xxxx_ = null;
						__x__xxx______x_x_x_____.__x___xxxxx_x__x______x.___x_______x_x___x_x___ = null;
					}

					return false;
				});
			};

			menu.Popup(DefaultPopupAnchor);
		}

		/// <summary>
		/// A null anchor pops the menu up at DefaultPopupAnchor. Any other anchor goes through
		/// _x___x__xx_xx_xxx_x_xx__.___x___xx_x__xx___xx__.
		/// </summary>
		static void ShowMenu(Xwt.Menu menu, Xwt.Widget anchor)
		{
			if (anchor == null)
			{
				menu.Popup(DefaultPopupAnchor);
			}
			else
			{
				_x___x__xx_xx_xxx_x_xx__.___x___xx_x__xx___xx__(menu, anchor);
			}
		}

		/// <summary>
		/// This method and the similar ones below differ only in the row list they pass. None of
		/// them stores an action or adds a close handler, and each returns the menu to the caller.
		/// </summary>
		public static Xwt.Menu __x___xxxx_xx__x_xx__(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, _xxx__xx_xx___x_x_x____x, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		public static Xwt.Menu __x___x_xx__xxx_x_xx____(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, __xxx_x____xxxxx__x_x_, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		public static Xwt.Menu __xxxx_____xx__xxxx___(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, __xx__x_xxx____x__x__x_x, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		public static Xwt.Menu _______x_xx_x_xx_(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, _xxx_x_xxx_xxxxxxx____x_, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		public static Xwt.Menu _x____xxx_x_xx__xx__xxxx(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, ___xx__xx_x_x_x_xxx, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		public static Xwt.Menu _xx_xx_xx___x_xx__xxxx_x(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, _xx__xx______xx_xxx_x__x, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		/// <summary>
		/// Stores an action of the __xx_x_x_x__xxx_x__ kind with scope All for id, then reuses the
		/// overload below. That overload shows the same ______x__x____xxxxx__xx_ rows as the
		/// thought case and clears the action once the menu closes.
		/// </summary>
		public static void _xx_x_x_xxxx__xx_x_xx_(Guid id)
		{
			var action = new WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_._x__xxx______xx__x_xxx__(id, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.__xx_x_x_x__xxx_x__, WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_._xx_xx___x_xx____x__xx.All);
			__x__xxx______x_x_x_____.__x___xxxxx_x__x______x.__xx_xxxx_xxxxxxx_xxx__(action);

			_xx_x_x_xxxx__xx_x_xx_();
		}

		/// <summary>
		/// Always pops up at DefaultPopupAnchor and clears any stored action on close, including
		/// one set by a caller other than the overload above.
		/// </summary>
		public static Xwt.Menu _xx_x_x_xxxx__xx_x_xx_()
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, ______x__x____xxxxx__xx_, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			menu.Closed += (sender, e) =>
			{
				_x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(50, () =>
				{
					if (__x__xxx______x_x_x_____.__x___xxxxx_x__x______x != null)
					{
						__x__xxx______x_x_x_____.__x___xxxxx_x__x______x.__xx_xxxx_xxxxxxx_xxx__(null);
					}

					return false;
				});
			};

			menu.Popup(DefaultPopupAnchor);
			return menu;
		}

		/// <summary>
		/// Has the same close handler as above but places the menu through ShowMenu, so a given
		/// anchor is honoured.
		/// </summary>
		public static Xwt.Menu _x__x_x_xx___x__x___x__(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, ___x_xx___x___x__x__xxx_, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			menu.Closed += (sender, e) =>
			{
				_x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(50, () =>
				{
					if (__x__xxx______x_x_x_____.__x___xxxxx_x__x______x != null)
					{
						__x__xxx______x_x_x_____.__x___xxxxx_x__x______x.__xx_xxxx_xxxxxxx_xxx__(null);
					}

					return false;
				});
			};

			ShowMenu(menu, anchor);

			return menu;
		}

		public static Xwt.Menu __xxxxx_xx_x_____xxx_x(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, _x__x__xxx_x_x_x____xxx, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		/// <summary>
		/// Fire-and-forget: it returns nothing, has no close handler and always uses
		/// DefaultPopupAnchor.
		/// </summary>
		public static void ___x_x____xx_x_xxx_x_x_x()
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();
			_x_____xxx_x__x___(null, menu, _x_xx_xx_xxxxxxxxxx___, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);

			menu.Popup(DefaultPopupAnchor);
		}

		public static Xwt.Menu _xxx___x__x___x__x__x_x(Xwt.Widget anchor, bool excludeItem)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();
			// With excludeItem set, ToList builds a new list without the rows whose _xxxxxx_x__xxx
			// equals the value from __x_xxxxxx_x_xxx_xx___, so the shared _xx__xx__x__xx__x_x_x_
			// list is left unchanged. Otherwise the shared list is passed as is.
			List<__xx_x_x_xxx_xxx_xx_> rows = excludeItem ? _xx__xx__x__xx__x_x_x_.Where(row => row._xxxxxx_x__xxx != __x_xxxxxx_x_xxx_xx___("\u009F\u0097bhRiMD`E[3%6-", "éÓ`Ù\u0087\u001Aâ9")).ToList() : _xx__xx__x__xx__x_x_x_;
			_x_____xxx_x__x___(null, menu, rows, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);

			ShowMenu(menu, anchor);

			return menu;
		}

		/// <summary>
		/// Places the menu with the same null check as ShowMenu but does not return it.
		/// </summary>
		public static void _x__x_x__x_xx__x__xx__xx(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();
			_x_____xxx_x__x___(null, menu, __x___xxx_xxxx_xx_x_x__x, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);

			if (anchor != null)
				_x___x__xx_xx_xxx_x_xx__.___x___xx_x__xx___xx__(menu, anchor);
			else
				menu.Popup(DefaultPopupAnchor);
		}


		/// <summary>
		/// Same placement as the method above, using the __xx__x_x__xxxx____x_x rows.
		/// </summary>
		public static void _xx___xx__xxx_xx__xxx_(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();
			_x_____xxx_x__x___(null, menu, __xx__x_x__xxxx____x_x, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);

			if (anchor != null)
				_x___x__xx_xx_xxx_x_xx__.___x___xx_x__xx___xx__(menu, anchor);
			else
				menu.Popup(DefaultPopupAnchor);
		}

		public static Xwt.Menu _xxx___x__xxx_xxxx_x_x_(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();
			_x_____xxx_x__x___(null, menu, _x__x_xxxx____xxx__xxx, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		public static Xwt.Menu _xx_x___x_x__xx_x__xx__x(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();
			_x_____xxx_x__x___(null, menu, _xx__xx_xxx_xxxxxx_xxxxx, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		/// <summary>
		/// Shows the _xx__xx_xxx_xxxxxx_xxxxx rows at x, y relative to anchor, optionally after
		/// caller-supplied items.
		/// </summary>
		public static Xwt.Menu ___xx__xx_xxx_x_x_x_x(Xwt.Widget anchor, double x, double y, List<Xwt.MenuItem> extraItems)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			bool addDefaultItems = true;

			// With extra items, the menu is cleared and gets those items plus the item from
			// __x_xx___xxx_x_x___x_x__. For example, two extra items leave three items before
			// _x_____xxx_x__x___ runs. The last argument then becomes false. A null or empty list
			// keeps it true.
			if (extraItems != null && extraItems.Count > 0)
			{
				menu.Items.Clear();
				foreach (var item in extraItems)
				{
					menu.Items.Add(item);
				}

				menu.Items.Add(__x_xx___xxx_x_x___x_x__());
				addDefaultItems = false;
			}

			_x_____xxx_x__x___(null, menu, _xx__xx_xxx_xxxxxx_xxxxx, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, addDefaultItems);

			menu.Popup(anchor, x, y);

			return menu;
		}

		public static Xwt.Menu _x_xxx_x__xx_xx_xx_x_x_x(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, ___xxx_xx________xx___, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);
			return menu;
		}

		public static Xwt.Menu __x_x_xxxxx____x__xx_(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, _______x_x_xx___x__xx, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);

			ShowMenu(menu, anchor);

			return menu;
		}

		public static Xwt.Menu __xx__x_xx_xx_____x_xxxx(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, _xx_xx_x_xx_xxxxxxxx_xx_, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		/// <summary>
		/// Unlike ShowMenu-based methods, this one and the next always pop up at explicit
		/// coordinates relative to anchor.
		/// </summary>
		public static Xwt.Menu ___xxxxx____x____x_xx__x(Xwt.Widget anchor, double x, double y)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, _____x__xxxxxxxxx_xxxx_, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);

			menu.Popup(anchor, x, y);

			return menu;
		}

		public static Xwt.Menu _x_x__xx_xx_xx__xxx___xx(Xwt.Widget anchor, double x, double y)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, _x_xx__x__x____x_x______, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);

			menu.Popup(anchor, x, y);
			return menu;
		}

		public static Xwt.Menu ____xx_xxxxx_xx_xxxx__x_(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, __xxx_x___xxxxx__xx_, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		public static Xwt.Menu __xxxxxx_____________x_(Xwt.Widget anchor)
		{
			var menu = _xx_xx_xxxx_x___xx_xx__x();

			_x_____xxx_x__x___(null, menu, _x_x_xx_x_xx__x__xxx_x_, __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_, true, true);
			ShowMenu(menu, anchor);

			return menu;
		}

		/// <summary>
		/// Builds the menu bar for window from the _x___xxxx_x_xxx__x__x_x_ rows. It passes window
		/// instead of the static window, and false as the fourth argument where every other call
		/// here passes true.
		/// </summary>
		public static Xwt.Menu _xxxxxx_x_xx___x_____xx(__x__xxx______x_x_x_____ window)
		{
			// When window has ___xx__xxx_xxxxxxxx__x_ set and the client runs on Windows, any
			// existing menu bar is removed and null is returned without building a menu.
			if (window != null && window.___xx__xxx_xxxxxxxx__x_ == true && WelreLio.Core.ClientInfo.IsWindows == true)
			{
				window.MainMenu = null;
				return null;
			}

			Xwt.Menu menu = new _xxxxx_x____x__xx__x__x_();

			// A menu is still built and returned when window is null; it is just not attached to
			// any window.
			_x_____xxx_x__x___(null, menu, _x___xxxx_x_xxx__x__x_x_, window, false, true);

			if (window != null)
			{
				window.MainMenu = menu;

				// The menu is attached first, so window.MainMenu is the new menu here. Which of
				// the two strings is passed depends on _x__xx_x_xxx_x_xxxxxxx_x. Only after that
				// is __x_xxx_x_xxxxxx_ called with the window.
				_xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx__x_xxxxxx___x___x(window.MainMenu, _xxxxxxxx_xx__x___xx_x__._x__xx_x_xxx_x_xxxxxxx_x ? __x_xxxxxx_x_xxx_xx___("TvlNa\\^$\u0005*8(", "") : __x_xxxxxx_x_xxx_xx___("a]\\*=\u001D8:\0!\u0016\u0014ô", "ÏY±R}\u0007\u008CÅ"));
				_xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.__x_xxx_x_xxxxxx_(window);
			}
			return menu;
		}
	}
}
