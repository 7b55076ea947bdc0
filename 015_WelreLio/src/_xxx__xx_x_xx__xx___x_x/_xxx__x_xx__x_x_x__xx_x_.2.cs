/*
 * Builds and shows the program's popup menus, plus one method that builds a window's main menu.
 * Most public methods follow one pattern: create a menu with the shared factory, fill it from one
 * of the class's definition lists through the shared builder, then pop it up. The builder gets the
 * static instance of the window type, and both flags are true except where noted. Placement either
 * uses an explicit position or goes through a helper that falls back to a default widget when no
 * anchor is given. Several menus add a Closed handler whose deferred callback clears the selection
 * on a shared static object, so the selection set for the menu does not outlive it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public partial class _xxx__x_xx__x_x_x__xx_x_
	{
		public static void _____xxx_x_x___xxxxxxx()
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, ____x_x_x__xxxx_x___xx, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			menu.Closed += (sender, e) =>
			{
				// The deferred check clears the selection only when the shared object exists and
				// the second static field is null. The handlers further down drop that second
				// condition.
				____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(50, () =>
				{
					if (__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_ != null && ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x == null)
					{
						__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xxxx___x_x_xxx__xx_x___(null);
					}

					return false;
				});
			};

			menu.Popup(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx.Content);
		}

		/// <summary>
		/// Picks one of two routes: a text route when the text flag is set, or an item route that
		/// anchors the menu at a thought or link item. If neither flag is set, nothing is shown.
		/// </summary>
		public static void __xxx_xx_xx__x___x_x_x__()
		{
			var view = __x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x;
			var plex = view.___x_x____x___x_xxxxx_x_;
			WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx._____x_xx_x_xxx____xx__ thoughtItem = null;
			WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.____x__xxxx_x_xx__x_x_x_ linkItem = null;
			List<__x_x___xxxxx__x__xx_x> menuDefinition = null;
			Menu menu = null;
			var popupX = 0f;
			var popupY = 0f;
			Widget anchor = null;

			if (!view.__xxx_________x_x____x && !view._____xx____xx____xx_x_x_)
			{
				return;
			}

			// The text flag wins when both flags are set; the item route below runs only when this
			// flag is false.
			if (view._____xx____xx____xx_x_x_)
			{
				// The popup sits under the horizontal middle of the range's bounds. For example,
				// bounds from x 10 to 50 ending at y 80 place it at (30, 80).
				var bounds = view._xxxxx__x____x_x_xx_x___._x__x___x___xx_xx_xx_._x_x__xx____xxx___x____(view._xxxxx__x____x_x_xx_x___._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_);
				popupX = bounds.MidX;
				popupY = bounds.Bottom;
				var existingEntry = view._xxxxx__x____x_x_xx_x___._x__x___x___xx_xx_xx_._xxx__xxxxxx_x____xxxx_x(view._xxxxx__x____x_x_xx_x___._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_);
				string selectedText;
				Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x firstPosition, secondPosition;
				selectedText = view._xxxxx__x____x_x_xx_x___._x__x___x___xx_xx_xx_._xx_xxx_x_____xx___xx__.__xx_x_x__x_x_x_x___x_xx(view._xxxxx__x____x_x_xx_x___._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.__xxx__xxx___xxx_x_xxx, out firstPosition, out secondPosition);

				// A fresh range (no existing entry) whose selected text passes the check goes to
				// the first call, with a null final argument. Any other case goes to the second
				// call with only the position and range.
				if (existingEntry == null && view._xxxxx__x____x_x_xx_x___._x__x___x___xx_xx_xx_.___x__x__x____xxxxxx__x(selectedText))
				{
					view._xxxxx__x____x_x_xx_x___.__xx_x_x____xx_x___xxxxx.___x_x__x__x_x__xx_xx_x_(popupX, popupY, view._xxxxx__x____x_x_xx_x___._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.__xxx__xxx___xxx_x_xxx, existingEntry, null);
				}
				else
				{
					view._xxxxx__x____x_x_xx_x___.____x_x_xxx_xx_____x_x__(popupX, popupY, view._xxxxx__x____x_x_xx_x___._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_);
				}

				// Returning here keeps the item route from also opening a context menu.
				return;
			}

			// The first non-null item wins. Its Id is read through a cast to the shared item type
			// and then used to look up the layout item whose position places the popup.
			if (plex._xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx != null)
			{
				plex._xx_x_x_x_x__x_xxx___x__._xxxx_x__x_x_x___xxxx__x(((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)plex._xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx).Id, out thoughtItem, WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx._x_x_x__xx_x_x_x___x_.Normal);
				menuDefinition = ____x_x_x__xxxx_x___xx;
				popupX = thoughtItem._xx__xxxx_xx__xxxxxxxxx.X;
				popupY = thoughtItem._xx__xxxx_xx__xxxxxxxxx.Y;
				anchor = view.__x____x_____xxxxx__xx_;
			}
			else if (plex._xx_x_x_x_x__x_xxx___x__.____xxx_xxxxx_xxxxx__x_x != null)
			{
				plex._xx_x_x_x_x__x_xxx___x__._x_x____x_______xx_x___(((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)plex._xx_x_x_x_x__x_xxx___x__.____xxx_xxxxx_xxxxx__x_x).Id, out linkItem);
				// Link items reuse the same definition list as the parameterless overload further
				// down.
				menuDefinition = __x_x_____x___xx_x__x___;
				popupX = linkItem._x__xx_x__x_x_xx_xx_x_.X;
				popupY = linkItem._x__xx_x__x_x_xx_xx_x_.Y;
				anchor = view.__x____x_____xxxxx__xx_;
			}
			else
			{
				// With neither item set there is no position to use, so no menu is built.
				return;
			}

			menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, menuDefinition, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);

			// Unlike the first method, this handler clears the selection whenever the shared
			// object exists.
			menu.Closed += (sender, e) =>
			{
				____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(50, () =>
				{
					if (__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_ != null)
					{
						__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xxxx___x_x_xxx__xx_x___(null);
					}

					return false;
				});
			};

			// The coordinates come from the item's position and are passed together with the
			// anchor widget.
			menu.Popup(anchor, popupX, popupY);
		}

		/// <summary>
		/// Default anchor for popups without a widget: the content of the static window, unless the
		/// other static object is non-null, in which case its content is used.
		/// </summary>
		private static Widget ___x_xx_xxx_xxxx_x__x__
		{
			get
			{
				if (__xxx__xxx____x_xxx_xx_._x__x_x_____xx_x_xxxxxx_ == null)
				{
					return __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx.Content;
				}
				else
				{
					return __xxx__xxx____x_xxx_xx_._x__x_x_____xx_x_xxxxxx_.Content;
				}
			}
		}

		/// <summary>
		/// Sets a Details selection for the given thought before the menu opens. Menu actions can
		/// therefore act on that thought, and the Closed handler undoes it.
		/// </summary>
		public static void _xxx__x__xx__xx______xx_(Guid thoughtId)
		{
			var selection = new WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___(thoughtId, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Details, WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx._x_x_x__xx_x_x_x___x_.None);
			__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xxxx___x_x_xxx__xx_x___(selection);

			// The two values copied here stay in place until the Closed handler below sets both
			// targets back to null along with the selection.
			__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xxxx_x_x_x___xxx_xxxx = __x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xx_x_x_xxxxxxx__x_x_x__;
			__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_.___xx_x_xxx_xxxxx_x = __x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xx_____xxxx__x__x_x__;


			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, _x___x__xx_x____x__x___x, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);

			menu.Closed += (sender, e) =>
			{
				____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(50, () =>
				{
                    if (__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_ != null)
                    {
                        __x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xxxx___x_x_xxx__xx_x___(null);

                        __x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xxxx_x_x_x___xxx_xxxx = null;
                        __x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_.___xx_x_xxx_xxxxx_x = null;
                    }

					return false;
				});
			};

			menu.Popup(___x_xx_xxx_xxxx_x__x__);
		}

		/// <summary>
		/// Placement helper: a null anchor pops the menu at the default widget, and any other
		/// anchor is handed to the delegated positioning call.
		/// </summary>
		private static void _xx___xx__x_x_x_x__x_xxx(Menu menu, Widget anchor)
		{
			if (anchor == null)
			{
				menu.Popup(___x_xx_xxx_xxxx_x__x__);
			}
			else
			{
				_xx_xxx__x___x_x_____x._xxx_xxxxxx___x___xx___x(menu, anchor);
			}
		}

		/// <summary>
		/// The menu is returned after it is shown, so callers can keep a reference to it.
		/// </summary>
		public static Menu __xxxxxx___x__x_x__xx___(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, _x__x__xx_x_xxx__xx_x___, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		public static Menu _x_x_xx_xxx___x_x__x_xx_(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, _____x_xx___x_xxxx_xx__, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		public static Menu _xx_xx_x__x_xx__x_x__(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, __x_x_x__x__xxxx_xx___x_, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		public static Menu __xx___x__xx_x___xx__x_x(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, ___x_x_xxxxx____x_xxxx__, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		public static Menu _x__xxxxx__x_xx_x_xxx(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, _xx__x_xxx___xxx__x_x_xx, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		public static Menu _x_______xx_xx__xx_x_xx_(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, _xxxx_xxx__x_x_xxx_xx_xx, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		/// <summary>
		/// Sets an Edit selection for the thought and then shows the parameterless overload's menu.
		/// That overload's Closed handler clears the selection again.
		/// </summary>
		public static void _xx_x__xx_xx__xxxxxx_x(Guid thoughtId)
		{
			var selection = new WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___(thoughtId, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Edit, WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx._x_x_x__xx_x_x_x___x_.None);
			__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xxxx___x_x_xxx__xx_x___(selection);
			_xx_x__xx_xx__xxxxxx_x();
		}

		/// <summary>
		/// Takes no anchor and always pops up at the default widget, but still returns the menu.
		/// </summary>
		public static Menu _xx_x__xx_xx__xxxxxx_x()
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, __x_x_____x___xx_x__x___, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);

			menu.Closed += (sender, e) =>
			{
				____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(50, () =>
				{
					if (__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_ != null)
					{
						__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xxxx___x_x_xxx__xx_x___(null);
					}

					return false;
				});
			};

			menu.Popup(___x_xx_xxx_xxxx_x__x__);

			return menu;
		}

		/// <summary>
		/// Follows the anchored pattern but also clears the shared selection after close, like the
		/// context menus above.
		/// </summary>
		public static Menu __xxx__x_xx___x_xx_____x(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, _xx_____xx_xx__x_x_____x, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);

			menu.Closed += (sender, e) =>
			{
				____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(50, () =>
				{
					if (__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_ != null)
					{
						__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xxxx___x_x_xxx__xx_x___(null);
					}

					return false;
				});
			};

			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		public static Menu __xxx_xx_____x__x__x_xx(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, _____x_xxx__x___x_xxx___, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		/// <summary>
		/// Pops up at the default widget with no Closed handler and no returned menu.
		/// </summary>
		public static void _xx_x_xx_xx__xx____xx()
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, ____x_x__x_xx, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			menu.Popup(___x_xx_xxx_xxxx_x__x__);
		}

		/// <summary>
		/// When excludeEntry is true, entries whose field equals the helper's result are left out.
		/// Where and ToList build a new list, so the shared definition list itself is not changed.
		/// When false, the shared list is passed as is.
		/// </summary>
		public static Menu ____xxx_xxxxxx__xxx_xx_x(Widget anchor, bool excludeEntry)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			var definition = excludeEntry ? _xxxx__x__xx__x___x___xx.Where(entry => entry.___x______x_xxxxx___xx_x != __x__xxx_xxx_xx_x__x__("áùóûãÞÜ×\u0091ºª\u00A0´\u0081\u009C", "")).ToList() : _xxxx__x__xx__x___x___xx;
			_xx__x_x_xx_x__xx_xxxx__(null, menu, definition, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		/// <summary>
		/// Repeats the placement helper's rule inline but returns nothing to the caller.
		/// </summary>
		public static void __xxxxx________________(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, ______x____xx_xx_x_xx_x_, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);

			if (anchor != null)
			{
				_xx_xxx__x___x_x_____x._xxx_xxxxxx___x___xx___x(menu, anchor);
			}
			else
			{
				menu.Popup(___x_xx_xxx_xxxx_x__x__);
			}
		}

		/// <summary>
		/// Same inline placement as the method above, for a different definition list.
		/// </summary>
		public static void __x_______xxxx____xxx___(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, __xxx__xx_xx_x_x___x___, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			if (anchor != null)
			{
				_xx_xxx__x___x_x_____x._xxx_xxxxxx___x___xx___x(menu, anchor);
			}
			else
			{
				menu.Popup(___x_xx_xxx_xxxx_x__x__);
			}

		}

		public static Menu __________xxx_x_xx_x_(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, ____x___x_xx___x_x______, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		public static Menu _xx__x_xx___x___x_x___x_(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, _x_xx_xxxxx_x_xxx_xxxx_x, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		/// <summary>
		/// Caller-supplied items are placed first, followed by one item from the helper, and the
		/// builder's last flag is then false. For example, two extra items give those two, the
		/// helper's item, and whatever the builder adds with that flag off. A null or empty list
		/// leaves the flag true.
		/// </summary>
		public static Menu _xxxxxx________xx__x___(Widget anchor, double x, double y, List<MenuItem> extraItems)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			var appendDefaults = true;

			if (extraItems != null && extraItems.Count > 0)
			{
				menu.Items.Clear();

				foreach (var item in extraItems)
				{
					menu.Items.Add(item);
				}

				menu.Items.Add(__xx___x_x_x__x___x__x());

				appendDefaults = false;
			}

			_xx__x_x_xx_x__xx_xxxx__(null, menu, _x_xx_xxxxx_x_xxx_xxxx_x, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, appendDefaults);

			// Shown at the given coordinates relative to the anchor, without the default-widget
			// fallback.
			menu.Popup(anchor, x, y);
			return menu;
		}

		public static Menu _x_x_xxx____xx__x__x_x_x(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, __xx____xx_xxx______xx_, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		public static Menu _x__xx__xxx_xx_x_xx_xxxx(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, ________xx_x_x__xxxx__, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		public static Menu _x__x__xx_x_x_____xx__(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, __xxx__xxx_xxx__x__x_x, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}
		/// <summary>
		/// Uses explicit coordinates and skips the placement helper, so a null anchor is passed
		/// straight to Popup.
		/// </summary>
		public static Menu _x_xx_x_x__x_x_x_xxxx___(Widget anchor, double x, double y)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, __xx__x_x__xx________x__, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			menu.Popup(anchor, x, y);
			return menu;
		}

		public static Menu _x____x__xxxx__xx___xxxx(Widget anchor, double x, double y)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, _x__xx__xxx___xxxx_xxxxx, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			menu.Popup(anchor, x, y);
			return menu;
		}

		public static Menu ___x__x_xx_xx_x_(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, ___xxx_x______x_x__x___, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}

		public static Menu __x_xx_xx_x_x_xxx_xxx_x(Widget anchor)
		{
			var menu = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, menu, _xx___xxxxxx__x_xx_x, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___xx__x_x_x_x__x_xxx(menu, anchor);
			return menu;
		}
		/// <summary>
		/// Builds and attaches a window's main menu. It can return null, so callers must check the
		/// result.
		/// </summary>
		public static Menu _xx___xx__xxxx_x_xxx(__x_xx__xx__xxxx_x_x__xx window)
		{
			// On Windows, when the window's flag is set, any existing main menu is removed and no
			// menu is built.
			if (window != null && window._xx_____x_xx___xxx___xx && WelreLio.Common.ClientInfo.IsWindows)
			{
				window.MainMenu = null;
				return null;
			}

			// Constructs a specific menu subclass instead of using the shared popup factory.
			Menu mainMenu = new _x____x_x_xx_____x___xxx();

			// Unlike the popups, the given window (possibly null) goes to the builder, and the
			// first flag is false. With a null window the menu is still built and returned but
			// never attached.
			_xx__x_x_xx_x__xx_xxxx__(null, mainMenu, _xxx__xx___xxx__x___x__, window, false, true);

			if (window != null)
			{
				window.MainMenu = mainMenu;

				// This extra step runs only while the static flag is set, and it acts on the menu
				// just attached.
				if (___xx__xx__xx___xxx_x_x._x_x_xxxxx__x__xxxxx_x_x)
				{
					___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x__xx__x_x__x__x___(window.MainMenu, __x__xxx_xxx_xx_x__x__("", "\u0089ÍÕ°G{í"));
				}

				// Runs for every non-null window, after the menu has been attached.
				___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.____xxxx_xxx___x_xx__(window);
			}

			return mainMenu;
		}
	}
}
