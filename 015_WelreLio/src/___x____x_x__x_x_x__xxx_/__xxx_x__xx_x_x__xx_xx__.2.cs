/*
 * Builds and shows Xwt popup and main menus. Almost every public method gets a menu from
 * _xxxx_x____xxxx__x__xx_(), fills it from one static item list through __xxx_x_x_x___x_x_xxxxxx,
 * and then pops it up at a widget, at explicit coordinates, or at _x_xxx_xxx_x_____xx__xx_ when no
 * widget is given. Some methods first store an entry on the shared object
 * __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx. That entry is cleared 50 ms after the menu's
 * Closed event, so these calls must run in order: store, fill, show, then clean up on close. The
 * first method works out both the item list and the popup position from the current context before
 * showing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public partial class __xxx_x__xx_x_x__xx_xx__
	{
		public static void __x_x_x__x___x__xxxxxxx()
		{
			__x_x_x__x__xxx_xxxx__x
				context = __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__;
			WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx
				view = context.____x_xx___xxx____x__x__;
			WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_._x__x_xxx__x_x___x_x___
				primaryEntry = null;
			WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.____xxxx_xxx_x_x_x_xxxx_
				secondaryEntry = null;
			List<_xxx___xx_____xx>
				items = null;
			Menu
				menu = null;
			float
				x = 0f;
			float
				y = 0f;
			Widget
				anchor = null;

			// Nothing is shown unless at least one of the two context flags is set.
			if (!context.__x_xx___xx____xx_x_xx_x && !context.____x__x_xx_xx_xxx_x_x_x)
			{
				return;
			}
			// When the second flag is set it wins over the first, and this branch always returns
			// without building a menu here.
			if (context.____x__x_xx_xx_xxx_x_x_x)
			{
				SkiaSharp.SKRect
					bounds = context._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x._x_xxxx_x__x_xx_x_xx_xxx(context._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);

				// The position is horizontally centred below the rectangle. For Left 10, Right 50
				// and Bottom 25, x is 30 and y is 25, and both are passed to whichever of the two
				// calls below runs.
				x = bounds.MidX;
				y = bounds.Bottom;
				_x___x_x____x___x____x__._xx_x____x__xx___xxx__
					target =
						context._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.____x__xxxxx____x_x(context._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
				string
					text;
				_x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx
					first,
					second;
				text =
					context._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.__x___garvabex_x.__xx_xxx_xxx_xxxxxxx__x_(context._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x__x___x_xx____xx___x_, out first, out second);
				// The two-argument call is used only when no target was found and the check on the
				// text returned just above passes; every other case goes to the three-argument
				// call.
				if (target == null && context._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.____x_x__x___xxxx_xx_(text))
				{
					context._xxx_xxxxx___xx_____x_x_._xxxxx______xxxxxx_xx._xx__x_x_x_x_____xx_xxx_(x, y, context._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x__x___x_xx____xx___x_, target, (string)null);
				}
				else
				{
					context._xxx_xxxxx___xx_____x_x_.__xx_________x__xx__x___(x, y, context._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
				}
				return;
			}
			// The first view property is checked before the second, so if both are set only the
			// first one's list and position are used.
			if (view.__x_x__x_x_xxx_x_x_xx_x_.______xx__x_x_x_xx_ != null)
			{
				// The direct cast throws InvalidCastException if the property holds another type.
				// The entry returned through out supplies the popup coordinates below.
				view.__x_x__x_x_xxx_x_x_xx_x_.__x___x_x____x_xx___x_x_(((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)view.__x_x__x_x_xxx_x_x_xx_x_.______xx__x_x_x_xx_).Id, out primaryEntry, (WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x)1);
				items = _x_x_xx_xxxxx_x_x_x_x;
				x = primaryEntry._____x__xx_xxx__x_xxxx__.___x____xxxx___x__xxx_x_;
				y = primaryEntry._____x__xx_xxx__x_xxxx__.___xxx____xxx_x_x_____xx;
				anchor = context.__x___x_xx_xxx__xxx_;
			}
			else if (view.__x_x__x_x_xxx_x_x_xx_x_._x_x__x_x__x__xx_x__xx_ != null)
			{
				view.__x_x__x_x_xxx_x_x_xx_x_.____x_xxx__xxxxx____x(((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)view.__x_x__x_x_xxx_x_x_xx_x_._x_x__x_x__x__xx_x__xx_).Id, out secondaryEntry);
				items = _x_____xxx_x_xxx_x____x;
				x = secondaryEntry.___x______xx_x_xx__xx_xx.___x____xxxx___x__xxx_x_;
				y = secondaryEntry.___x______xx_x_xx__xx_xx.___xxx____xxx_x_x_____xx;
				anchor = context.__x___x_xx_xxx__xxx_;
			}
			else
			{
				// If neither view property is set there is nothing to anchor to, so the method
				// returns without a menu.
				return;
			}
			menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, items, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			// The same deferred cleanup appears in several methods below. Clearing runs 50 ms
			// after Closed instead of inside the handler, so code that runs right after the close
			// still finds the entry set.
			menu.Closed += delegate
			{
				_x_x_x__xxx__x___x_x_.TimeoutInvoke(50, () =>
				{
					if (__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx != null)
					{
						__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._____xx__xx_x_x_x__xx_(null);
					}
					// Returning false means this TimeoutInvoke callback runs once and is not
					// rescheduled.
					return false;
				});
			};
			menu.Popup(anchor, (double)x, (double)y);
		}

		/// <summary>
		/// This is the fallback anchor. It uses the Content of
		/// _x_x__x__xxx___x_x_x_x__._x_xx_xxxxxx_xx___x_x_xx when that is set, and otherwise the
		/// Content of __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.
		/// </summary>
		private static Widget _x_xxx_xxx_x_____xx__xx_
		{
			get
			{
				if (_x_x__x__xxx___x_x_x_x__._x_xx_xxxxxx_xx___x_x_xx == null)
				{
					return __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Content;
				}
				return _x_x__x__xxx___x_x_x_x__._x_xx_xxxxxx_xx___x_x_xx.Content;
			}
		}

		public static void ___x__x__x__xx_x_x__(Guid id)
		{
			WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____
				entry = new WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____(id, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___)2, unchecked((WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x)(-1)));
			__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._____xx__xx_x_x_x__xx_(entry);
			// The two nullable Guids are copied from other properties of the same shared object at
			// the moment the menu opens. They are reset together with the entry when it closes.
			__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._x_x_x_x________xx__ = __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx.___x___xx_x_x______xx__x;
			__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx.____x___xx__xx__x__xx_xx = __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._xx_____x_xx_x_xx__x__x;
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _xx_xxxxxxxx_xx___x_xx_, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Closed += delegate
			{
				_x_x_x__xxx__x___x_x_.TimeoutInvoke(50, () =>
				{
					if (__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx != null)
					{
						__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._____xx__xx_x_x_x__xx_(null);
						__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._x_x_x_x________xx__ = default(Guid?);
						__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx.____x___xx__xx__x__xx_xx = default(Guid?);
					}
					return false;
				});
			};
			// With no widget argument, this menu always opens at the fallback anchor.
			menu.Popup(_x_xxx_xxx_x_____xx__xx_);
		}

		/// <summary>
		/// This helper is shared by most builders below. A null widget falls back to the fallback
		/// anchor; any other widget goes to _x_x_x_x_x_xxx_xx_____x._x_x____xx_xx__xx___x_xx.
		/// </summary>
		private static void _x___xxxx__xxx_x_x_(Menu xwt, Widget w)
		{
			if (w == null)
			{
				xwt.Popup(_x_xxx_xxx_x_____xx__xx_);
				return;
			}
			_x_x_x_x_x_xxx_xx_____x._x_x____xx_xx__xx___x_xx(xwt, w);
		}

		/// <summary>
		/// The menu is shown before it is returned, so callers get a menu that is already open.
		/// </summary>
		public static Menu __x________xxx___xx_x_x(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _x_x_x__x_x__x_xx__xxx, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		public static Menu _x_________xxxxxxx__xx_x(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, __xxxxxx__x_x__x__x_x_x_, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		public static Menu _x__xxxx__xx_x__x_xx_xx(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _xxx___x___xx_xxx_, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		public static Menu __x_x___x__x_xxxx____xx(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _xxxxxx_xx__xx__x__x____, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		public static Menu ____xxx_x_x__x_xx_____x_(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _x___x__xx___xxxxxx_____, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		public static Menu ___xxxxx_xx_xxxx___x__x_(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, ____xx_x_xx_xx__x____x_x, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		/// <summary>
		/// This stores a kind-3 entry and then shows the menu. The Menu returned by the overload is
		/// thrown away.
		/// </summary>
		public static void _xx___xx_xxxx_xxxxxxx(Guid id)
		{
			WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____
				entry = new WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____(id, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___)3, unchecked((WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x)(-1)));
			__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._____xx__xx_x_x_x__xx_(entry);
			_xx___xx_xxxx_xxxxxxx();
		}

		/// <summary>
		/// This is also called directly, in which case no entry is stored first. On close only the
		/// entry is cleared; the nullable Guids are left as they are.
		/// </summary>
		public static Menu _xx___xx_xxxx_xxxxxxx()
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _x_____xxx_x_xxx_x____x, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Closed += delegate
			{
				_x_x_x__xxx__x___x_x_.TimeoutInvoke(50, () =>
				{
					if (__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx != null)
					{
						__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._____xx__xx_x_x_x__xx_(null);
					}
					return false;
				});
			};
			menu.Popup(_x_xxx_xxx_x_____xx__xx_);
			return menu;
		}

		/// <summary>
		/// Unlike _xx___xx_xxxx_xxxxxxx(), this one opens at the given widget, and at the fallback
		/// only when the widget is null.
		/// </summary>
		public static Menu ____x__x_x_xx__xxxx__x__(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, ___x__x_xxx_xxxxx_x_x_, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Closed += delegate
			{
				_x_x_x__xxx__x___x_x_.TimeoutInvoke(50, () =>
				{
					if (__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx != null)
					{
						__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._____xx__xx_x_x_x__xx_(null);
					}
					return false;
				});
			};
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		public static Menu __xxxxx_x_x_xxxxxx_x_x__(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _xx_xx_x_xxx_x_xxx_xx__x, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		/// <summary>
		/// This one has no return value and no Closed cleanup, and it always opens at the fallback
		/// anchor.
		/// </summary>
		public static void _xx_x__x_x____xx_xx_xxx_()
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, ___xx_xxxxx__xxx_x___x_x, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Popup(_x_xxx_xxx_x_____xx__xx_);
		}

		public static Menu __xx_x_x___x__xxxx__xxx(Widget widget, bool filtered)
		{
			Menu menu = _xxxx_x____xxxx__x__xx_();
			// With filtered set, items whose property equals the value returned by
			// _xxx_x___xxx__x__xx for those arguments are dropped, and ToList makes a new list.
			// Without it, the shared static list itself is passed.
			List<_xxx___xx_____xx> tags = filtered ? _x__x_____xx__x_xx_xxx_.Where(item => item._____xx_xx_____xxx_xx_ != _xxx_x___xxx__x__xx("", "")).ToList() : _x__x_____xx__x_xx_xxx_;
			__xxx_x_x_x___x_x_xxxxxx(null, menu, tags, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		public static void _xxx_x_xxx_x_xxx____x__(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, ___x_xxxx_xx_xxx__xx____, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			// This branch does the same as _x___xxxx__xxx_x_x_, written out inline.
			if (widget != null)
			{
				_x_x_x_x_x_xxx_xx_____x._x_x____xx_xx__xx___x_xx(menu, widget);
			}
			else
			{
				menu.Popup(_x_xxx_xxx_x_____xx__xx_);
			}
		}

		public static void __x_xx___x_x_xxxx__x___x(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, ____xx_xx___x_xx__x_xxxx, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			if (widget != null)
			{
				_x_x_x_x_x_xxx_xx_____x._x_x____xx_xx__xx___x_xx(menu, widget);
				return;
			}
			menu.Popup(_x_xxx_xxx_x_____xx__xx_);
		}

		public static Menu _x___x_____x_x_x__xxx_(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _xx__x__x_x_x__x_x_x_xx_, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		public static Menu _xx__x__x___xx__xx_xx(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, ____xx___x____xxx__x_x, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		/// <summary>
		/// When extraItems holds entries, they come first, followed by the item from
		/// _x_x_xx____x__xx__x_xx_(), and the last fill argument becomes false. For example, two
		/// extra items give a menu that starts with those two and then that item before the filled
		/// items. A null or empty list leaves the last argument true.
		/// </summary>
		public static Menu __x___x___x__xx__x____x(Widget widget, double x, double y, List<MenuItem> extraItems)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			bool val = true;
			if (extraItems != null && extraItems.Count > 0)
			{
				// Clearing first drops whatever the factory put in the menu, so only the caller's
				// items come before the filled ones.
				menu.Items.Clear();
				foreach (MenuItem value in extraItems)
				{
					menu.Items.Add(value);
				}
				menu.Items.Add(_x_x_xx____x__xx__x_xx_());
				val = false;
			}
			__xxx_x_x_x___x_x_xxxxxx(null, menu, ____xx___x____xxx__x_x, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, val);
			// Unlike most builders, this one pops up at explicit coordinates relative to the
			// widget, whatever the widget is.
			menu.Popup(widget, x, y);
			return menu;
		}

		public static Menu _____xx_xx___x__xx_x__x_(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _____x__xx____xxx__xx, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		public static Menu __x_x_xx________xx_x(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, __xxx__x____x____xx_xx_, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		public static Menu ___xx__x__xxx_____xx_(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _xxx__x___x_xxxx_xx_x_, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		/// <summary>
		/// The coordinates are used as given. A null widget is not replaced with the fallback
		/// anchor here.
		/// </summary>
		public static Menu ____x_xxx_xx_x_xx_x__xxx(Widget widget, double x, double y)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, __x_x__xx_x_xxxxx_x_xxx, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Popup(widget, x, y);
			return menu;
		}

		public static Menu _x__xxx_____x____xxx_(Widget widget, double x, double y)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, ____xx__xxxxxx_x__xxx_xx, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Popup(widget, x, y);
			return menu;
		}

		public static Menu _xx____xxxx_xx____xxxx_x(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _x__xxxx_xx_x_xx_xxxx_x, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		public static Menu _x_x___xxx___x_xxx_xx___(Widget widget)
		{
			Menu
				menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _x__xxxxx_xx_xx_x_xx___, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			_x___xxxx__xxx_x_x_(menu, widget);
			return menu;
		}

		/// <summary>
		/// The caller must handle a null result. That happens on Windows when the window's flag is
		/// set, and in that case the window's MainMenu is also cleared.
		/// </summary>
		public static Menu __x__x_xx_x_x______xx_(__x_xx_x_____xx_x_xxxx_x window)
		{
			if (window != null && window.__x_x_x_x_xxxx_x_x__xxxx && WelreLio.Common.ClientInfo.IsWindows)
			{
				window.MainMenu = null;
				return null;
			}
			Menu
				menu = new _x_x___x_xxx__x_x_x__x_x();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, __xx_xx__xxx_xxx_xx_____, window, false, true);
			// When the window is null, the filled menu is returned without being attached to
			// anything.
			if (window != null)
			{
				window.MainMenu = menu;
				// The dark-theme platform call needs window.MainMenu to be assigned already, which
				// is why it comes after the assignment above.
				if (_xxxxx_____x_xxxx___x.IsDarkTheme)
				{
					_xxxxx_____x_xxxx___x.Platform._x__x___xxxx_x___xx_x(window.MainMenu, _xxx_x___xxx__x__xx("lNDV\t$6<-\u0002\0\0", ""));
				}
				_xxxxx_____x_xxxx___x.Platform._x_xx_xxxx_xxxx__x(window);
			}
			return menu;
		}
	}
}
