/*
 * Builds and shows the application's context menus from a set of static item lists, and offers
 * spelling-suggestion items for a text position. Every menu comes from one factory that gives it a
 * new Guid and adds that id to a shared set while it is open and removes it on close or dispose.
 * Work passed to the deferral method on macOS waits in a queue while any such menu is open. The
 * queue is run when the last id leaves the set. One stored widget, set from outside, drives two
 * flag properties, and two popups clear shared selection state shortly after they close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xwt;
using _x___x_x____x___x____x__ = Ixlerio._x___x_x____x___x____x__;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public partial class __xxx_x__xx_x_x__xx_xx__
	{
		/// <summary>
		/// Item lists, one per menu. The public methods below each pass one of them to the shared
		/// fill routine, and some are also exposed as read-only views.
		/// </summary>
		private static List<_xxx___xx_____xx> __xx_xx__xxx_xxx_xx_____;

		private static List<_xxx___xx_____xx> _xxx__xxxxxx_x__xx_xx_;

		private static List<_xxx___xx_____xx> __xxxx__xx_x___x_____xx_;

		private static List<_xxx___xx_____xx> __xxx__x__x_x__xxxx__x_;

		private static List<_xxx___xx_____xx> _x_____xx_x_x_x___x_;

		private static List<_xxx___xx_____xx> _xxx_xxx__x_xxx__xx___x_;

		private static List<_xxx___xx_____xx> __xxxxx__xx__x_xxxx_;

		private static List<_xxx___xx_____xx> ___xx___x__xxxxxx___xx;

		private static List<_xxx___xx_____xx> __xxxx_xxxxx_xxxxxxx_xx_;

		private static List<_xxx___xx_____xx> __xx___xxx__xx___x_xxx__;

		private static List<_xxx___xx_____xx> _x______xx__xxxxx__xx;

		private static List<_xxx___xx_____xx> _xx_xx_x__xx_xxx_x__xxxx;

		private static List<_xxx___xx_____xx> _x_x___xxx___x_x_xxx_xx_;

		private static List<_xxx___xx_____xx> _x__xxxxx__xxxxxxxxx__x_;

		private static List<_xxx___xx_____xx> ___x_____x___xxx_x_____x;

		private static List<_xxx___xx_____xx> _xx_x___x_xx_xx____xx_xx;

		private static List<_xxx___xx_____xx> _xx_x__x_x___xxxxx_x_xxx;

		private static List<_xxx___xx_____xx> _x_x_xx_xxxxx_x_x_x_x;

		private static List<_xxx___xx_____xx> _x_x_x__x_x__x_xx__xxx;

		private static List<_xxx___xx_____xx> _xxxxxx_xx__xx__x__x____;

		private static List<_xxx___xx_____xx> _x___x__xx___xxxxxx_____;

		private static List<_xxx___xx_____xx> ____xx_x_xx_xx__x____x_x;

		private static List<_xxx___xx_____xx> _x_____xxx_x_xxx_x____x;

		private static List<_xxx___xx_____xx> ___x__x_xxx_xxxxx_x_x_;

		private static List<_xxx___xx_____xx> _xx_xx_x_xxx_x_xxx_xx__x;

		private static List<_xxx___xx_____xx> _xx_xxxxxxxx_xx___x_xx_;

		private static List<_xxx___xx_____xx> ___xx_xxxxx__xxx_x___x_x;

		private static List<_xxx___xx_____xx> _x__x_____xx__x_xx_xxx_;

		private static List<_xxx___xx_____xx> ___x_xxxx_xx_xxx__xx____;

		private static List<_xxx___xx_____xx> ____xx_xx___x_xx__x_xxxx;

		private static List<_xxx___xx_____xx> __x_xx______xxxxxxxxx;

		private static List<_xxx___xx_____xx> _xx__x__x_x_x__x_x_x_xx_;

		private static List<_xxx___xx_____xx> ____xx___x____xxx__x_x;

		private static List<_xxx___xx_____xx> _____x__xx____xxx__xx;

		private static List<_xxx___xx_____xx> __xxx__x____x____xx_xx_;

		private static List<_xxx___xx_____xx> __x_x__xx_x_xxxxx_x_xxx;

		private static List<_xxx___xx_____xx> ____xx__xxxxxx_x__xxx_xx;

		private static List<_xxx___xx_____xx> _x__xxxx_xx_x_xx_xxxx_x;

		private static List<_xxx___xx_____xx> _x__xxxxx_xx_xx_x_xx___;

		private static List<_xxx___xx_____xx> _____x_x_____x_x_xx__xxx;

		private static List<_xxx___xx_____xx> __x___xxxxx__xx_x__xxx;

		private static List<_xxx___xx_____xx> ___x__x_x_xxxxxxx__x__;

		private static List<_xxx___xx_____xx> __x_x___x__xx__x__xx___;

		private static List<_xxx___xx_____xx> _xxxx_xxx__xxxxx____xxxx;

		private static List<_xxx___xx_____xx> __xxxxxx__x_x__x__x_x_x_;

		private static List<_xxx___xx_____xx> _xxx___x___xx_xxx_;

		private static List<_xxx___xx_____xx> ___xxx_xxxx_xxxxxx_x____;

		private static List<_xxx___xx_____xx> _xxx__x___x_xxxx_xx_x_;

		/// <summary>
		/// Public static delegate field, so any caller can assign or combine handlers on it
		/// directly.
		/// </summary>
		public static EventHandler<_x_______xx_xx_____x_xxx> _x___xxxx______x_x__xxx;

		public const int ___xxx__xxxxxxx__x_xx_x_ = 200;

		/// <summary>
		/// Widget stored by the setter below and read by the two flag properties. It stays null
		/// until that setter is called.
		/// </summary>
		private static Widget ____x_x__xx_xx__xx___x_x;

		public static void _xxx_x__xx__x____xxx_x(Widget widget)
		{
			____x_x__xx_xx__xx___x_x = widget;
		}

		/// <summary>
		/// True only when a widget has been stored and it is of type _xxxx_xx____x_xx__xx. When
		/// nothing is stored it is false.
		/// </summary>
		public static bool _____x_xxx__xx__xx___x__
		{
			get
			{
				if (____x_x__xx_xx__xx___x_x != null)
				{
					return ____x_x__xx_xx__xx___x_x is _xxxx_xx____x_xx__xx;
				}
				return false;
			}
		}

		/// <summary>
		/// Builds a string by XOR-ing each character of text with a mask taken from key. The key
		/// must have at least four characters, because its first four are summed into c, and that
		/// sum wraps to 16 bits on the cast to char. For position num the mask is (c + num * 7) %
		/// 255. With a sum of 400, position 0 uses 145 and position 1 uses 407 % 255 = 152. Since
		/// XOR undoes itself, running the result through again with the same key gives back the
		/// input.
		/// </summary>
		private static string _xxx_x___xxx__x__xx(string text, string key)
		{
			char c = (char)(((key[0] + key[1]) + key[2]) + key[3]);
			char[] array = text.ToCharArray();
			int num = 0;
			while (num < array.Length)
			{
				array[num] = (char)((int)array[num] ^ ((int)(c + num * 7) % 255));
				num++;
			}
			return new string(array);
		}

		/// <summary>
		/// True only when the stored widget is the _xx__xx_x_xx_xxx__xx_xx type and the nested flag
		/// reached through it is false. Any other widget, or none, gives false.
		/// </summary>
		public static bool _x_x__xxxx_xx_x__xx
		{
			get
			{
				if (____x_x__xx_xx__xx___x_x != null && ____x_x__xx_xx__xx___x_x is _xx___x_xx_x_x__x___x_xx._xx__xx_x_xx_xxx__xx_xx)
				{
					return !((_xx___x_xx_x_x__x___x_xx._xx__xx_x_xx_xxx__xx_xx)____x_x__xx_xx__xx___x_x).__xxx________xx_xx_x___x.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_;
				}
				return false;
			}
		}

		public static List<_xxx___xx_____xx> _x__x_xxxx_x_xxx_x___xx
		{
			get
			{
				return _x_x_xx_xxxxx_x_x_x_x;
			}
		}

		/// <summary>
		/// Number of menus now open, counted as distinct Guids in the open-menu set.
		/// </summary>
		public static int _xx_x_x__x_xx_xx_xx_x_x_
		{
			get
			{
				return ___x_x_x___x_xx__x__x__x.Count;
			}
		}

		/// <summary>
		/// Off macOS, or when no menu is open, the action runs at once on the caller's thread.
		/// Otherwise it is queued and runs later from the flush, after the last open menu closes or
		/// is disposed.
		/// </summary>
		public static void _x_xx_x___x_x__x__xx___(Action action)
		{
			if (!WelreLio.Common.ClientInfo.IsMacOS || _xx_x_x__x_xx_xx_xx_x_x_ == 0)
			{
				action();
			}
			else
			{
				____xx_xx__x__xxx_x____.Add(action);
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> __x_x_____x__x____xx_x_
		{
			get
			{
				return _xxx__xxxxxx_x__xx_xx_.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> __x__x___xx_x_x_x____xx_
		{
			get
			{
				return ___xx___x__xxxxxx___xx.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> _xx___x__x_x_x__xx___
		{
			get
			{
				return __xxxx__xx_x___x_____xx_.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> _xxx_xxx__xxx_x______x__
		{
			get
			{
				return __xxx__x__x_x__xxxx__x_.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> ___x___xxx_xxx_x_xxx_xx
		{
			get
			{
				return _xxx_xxx__x_xxx__xx___x_.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> _______x___x_x__x_xxxx_x
		{
			get
			{
				return __xxxxx__xx__x_xxxx_.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> ____xxx_xx_xx____xxx_x_x
		{
			get
			{
				return __x_xx______xxxxxxxxx.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> __xx__xxx_x__xxx_xxxx___
		{
			get
			{
				return __x___xxxxx__xx_x__xxx.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> __x___x_xx_xxx_xxxxx__xx
		{
			get
			{
				return _____x_x_____x_x_xx__xxx.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> _xx_x__x___xx_xxxxx_x
		{
			get
			{
				return ___x__x_x_xxxxxxx__x__.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> _xx_xx___x_xxx__xx_xxx_
		{
			get
			{
				return __x_x___x__xx__x__xx___.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> ___xx_x__x____x____x_xx_
		{
			get
			{
				return _xxxx_xxx__xxxxx____xxxx.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> _xx___xxx___x___x__xxxxx
		{
			get
			{
				return ___xxx_xxxx_xxxxxx_x____.AsReadOnly();
			}
		}

		public static IReadOnlyCollection<_xxx___xx_____xx> _x__x______x_xxx_x_xx___
		{
			get
			{
				return _x_____xx_x_x_x___x_.AsReadOnly();
			}
		}

		/// <summary>
		/// Copies the dictionary's values into a new list first, so the returned view does not
		/// change when the dictionary changes later.
		/// </summary>
		public static IReadOnlyCollection<___x__xxx___x_x___x__x_x._xxxxxxx_x__xxxx___xx> _____x_xxxxxxxxxx___x__x
		{
			get
			{
				return __x_____x_x__xxxxxx___x_.Values.ToList().AsReadOnly();
			}
		}

		/// <summary>
		/// Runs the five setup steps in this fixed order. Callers that rely on any of them must
		/// call this first.
		/// </summary>
		public static void ___xx__x__x__xxxxx_x__x_()
		{
			_x_x__________xx_xx__x_x();
			_xxxx_________x_x__x_x__();
			__x__x___xx_x_xx_x__x_x_();
			____xx___xx___xxx__x_x_();
			_x_xxxx___x__xxx____x();
		}

		/// <summary>
		/// The Contains check keeps the id from being added twice if Opening fires more than once,
		/// so the count stays one per menu.
		/// </summary>
		private static void _____x_x____xx___xxx_(Guid menuId)
		{
			if (!___x_x_x___x_xx__x__x__x.Contains(menuId))
			{
				___x_x_x___x_xx__x__x__x.Add(menuId);
			}
		}

		/// <summary>
		/// Closed and Disposed both land here for the same menu, and the Contains check makes the
		/// second call harmless. The flush runs after every removal, but it acts only once the set
		/// is empty.
		/// </summary>
		private static void __xx__x____xx___xxxx__xx(Guid menuId)
		{
			if (___x_x_x___x_xx__x__x__x.Contains(menuId))
			{
				___x_x_x___x_xx__x__x__x.Remove(menuId);
			}
			__x___xx_x_x_xxxx_x_xx__();
		}

		/// <summary>
		/// Each menu gets its own Guid, which the three handlers capture. Opening adds it to the
		/// open set, while Closed and Disposed remove it, so the count follows what is actually on
		/// screen.
		/// </summary>
		public static Menu _xxxx_x____xxxx__x__xx_()
		{
			_x_x___x_xxx__x_x_x__x_x menu = new _x_x___x_xxx__x_x_x__x_x();
			Guid menuId = Guid.NewGuid();
			menu.Opening += delegate(object sender, EventArgs e)
			{
				_____x_x____xx___xxx_(menuId);
			};
			menu.Closed += delegate(object sender, EventArgs e)
			{
				__xx__x____xx___xxxx__xx(menuId);
			};
			((Component)menu).Disposed += delegate(object sender, EventArgs e)
			{
				__xx__x____xx___xxxx__xx(menuId);
			};
			return menu;
		}

		/// <summary>
		/// Runs nothing while a menu is still open or when the queue is empty. Otherwise it runs
		/// the queued actions in the order they were added, then empties the queue.
		/// </summary>
		private static void __x___xx_x_x_xxxx_x_xx__()
		{
			if (_xx_x_x__x_xx_xx_xx_x_x_ != 0 || ____xx_xx__x__xxx_x____.Count == 0)
			{
				return;
			}
			foreach (Action current in ____xx_xx__x__xxx_x____)
			{
				current();
			}
			____xx_xx__x__xxx_x____.Clear();
		}

		/// <summary>
		/// Fills a fresh menu from its item list through the shared fill routine and pops it up
		/// over _x_x_xxx_xxx_x_____xx__xx_ rather than at a given point.
		/// </summary>
		public static void _x_______xxx_xx_xxxx____()
		{
			Menu menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _xx_xx_x__xx_xxx_x__xxxx, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Popup(_x_xxx_xxx_x_____xx__xx_);
		}

		/// <summary>
		/// Returns null, meaning no extra items, unless all four checks pass: the range check is
		/// false, nothing is found at position, the organizer accepts the word, and the organizer
		/// flag is off. Otherwise it returns the suggestions, then an ignore item and a learn item.
		/// The word and its start and end bounds are read once here and captured by the click
		/// handlers.
		/// </summary>
		public static List<MenuItem> ___x_x_xx_x__x_xx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position, _x___x_x____x___x____x__.IIxlerioOrganizer organizer)
		{
			Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start;
			Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx end;
			List<MenuItem> list = null;
			string text = organizer.__x___garvabex_x.__xx_xxx_xxx_xxxxxxx__x_(position, out start, out end);
			bool flag = organizer.__x___garvabex_x._____x_xx_xx__xx_xxxxx__(position, position, true, false);
			Ixlerio._x___x_x____x___x____x__._xx_x____x__xx___xxx__ found = organizer.____x__xxxxx____x_x(position);
			if (!flag && found == null && organizer.____x_x__x___xxxx_xx_(text) && !organizer.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_)
			{
				// Each suggestion's handler replaces the text between the captured start and end
				// with that suggestion.
				List<string> list2 = organizer._xxxx__xx_x__xxx_xxx__x.GetGuesses(text);
				list = new List<MenuItem>();
				if (list2.Count > 0)
				{
					foreach (string suggestion in list2)
					{
						MenuItem menuItem = new MenuItem(suggestion);
						menuItem.Clicked += delegate
						{
							organizer._xx__xxxx___xx_xxx_x_x(suggestion, start, end, out bool _, false);
						};
						list.Add(menuItem);
					}
				}
				else
				{
					// With no guesses, a single disabled item takes the suggestions' place, so the
					// list never starts straight with the ignore and learn items.
					MenuItem menuItem = new MenuItem(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xxx_x___xxx__x__xx("ÌæäòíàÈÚÎ®ºá\u0085\u00AD\u0081\u0087\u009E\u009Aiml}3jDaL' +&(\n\u0005\u001F\u000B", "Â1ÊÃ\u0012\u00A0"), 0, false));
					menuItem.Sensitive = false;
					list.Add(menuItem);
				}
				MenuItem menuItem2 = new MenuItem(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xxx_x___xxx__x__xx("", ""), 0, false));
				menuItem2.Clicked += delegate
				{
					organizer._xxxx__xx_x__xxx_xxx__x.IgnoreWord(text);
					// After the word is ignored, the organizer is called again at the position's
					// member so the change takes effect.
					organizer.__x___garvabex_x._x_____xx_x_xxxxxx_xxx(position.__x_x_xxx_x_xxxxx__x_xx, Ixlerio.__x_xxxx_____xx_xx__xxxx._xx_x__xx_xx_x_xxx__x__, organizer.__x__xx_xx_xx________xx);
				};
				MenuItem menuItem3 = new MenuItem(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xxx_x___xxx__x__xx("éÁÁÙ°\u008Fµ±«\u0089\u009FÚ¨so}t|NHWPl\u000843\n\n(\u001A\u0019õáàøüÖÒ", "/ú0M\u0081\u0086Kõ\u0087FÌêc5#àç"), 0, false));
				menuItem3.Clicked += delegate
				{
					organizer._xxxx__xx_x__xxx_xxx__x.LearnWord(text);
					// Does the same refresh as the ignore item, after the word is learned.
					organizer.__x___garvabex_x._x_____xx_x_xxxxxx_xxx(position.__x_x_xxx_x_xxxxx__x_xx, Ixlerio.__x_xxxx_____xx_xx__xxxx._xx_x__xx_xx_x_xxx__x__, organizer.__x__xx_xx_xx________xx);
				};
				list.Add(menuItem2);
				list.Add(menuItem3);
			}
			return list;
		}

		/// <summary>
		/// Any extra items, such as the suggestion list from above, go before the menu's own items,
		/// with an extra item from _x_x_xx____x__xx__x_xx_ between them. forceShowTools is turned
		/// off in that case. A null or empty list leaves it on. The menu is returned after it pops
		/// up, so the caller can keep or dispose it.
		/// </summary>
		public static Menu _____xxx__x_xxx__x__x_(Widget widget, double x, double y, List<MenuItem> extraItems)
		{
			Menu menu = _xxxx_x____xxxx__x__xx_();
			bool forceShowTools = true;
			if (extraItems != null && extraItems.Count > 0)
			{
				menu.Items.Clear();
				foreach (MenuItem item in extraItems)
				{
					menu.Items.Add(item);
				}
				menu.Items.Add(_x_x_xx____x__xx__x_xx_());
				forceShowTools = false;
			}
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _x_x___xxx___x_x_xxx_xx_, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, forceShowTools);
			menu.Popup(widget, x, y);
			return menu;
		}

		/// <summary>
		/// Same extra-item handling as the method above, filled from a different item list.
		/// </summary>
		public static Menu ___xx_x_x___x_x_xxx_xx__(Widget widget, double x, double y, List<MenuItem> extraItems)
		{
			Menu menu = _xxxx_x____xxxx__x__xx_();
			bool forceShowTools = true;
			if (extraItems != null && extraItems.Count > 0)
			{
				menu.Items.Clear();
				foreach (MenuItem item in extraItems)
				{
					menu.Items.Add(item);
				}
				menu.Items.Add(_x_x_xx____x__xx__x_xx_());
				forceShowTools = false;
			}
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _x__xxxxx__xxxxxxxxx__x_, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, forceShowTools);
			menu.Popup(widget, x, y);
			return menu;
		}

		/// <summary>
		/// Same extra-item handling again, with a third item list.
		/// </summary>
		public static Menu _xxxxx_xxx_x_x_x_xx_xxx_(Widget widget, double x, double y, List<MenuItem> extraItems)
		{
			Menu menu = _xxxx_x____xxxx__x__xx_();
			bool forceShowTools = true;
			if (extraItems != null && extraItems.Count > 0)
			{
				menu.Items.Clear();
				foreach (MenuItem item in extraItems)
				{
					menu.Items.Add(item);
				}
				menu.Items.Add(_x_x_xx____x__xx__x_xx_());
				forceShowTools = false;
			}
			__xxx_x_x_x___x_x_xxxxxx(null, menu, ___x_____x___xxx_x_____x, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, forceShowTools);
			menu.Popup(widget, x, y);
			return menu;
		}

		/// <summary>
		/// Shows a menu with no extra items, so forceShowTools is always true here.
		/// </summary>
		public static Menu _xx__xx__x_xxx_x__xx_xx_(Widget widget, double x, double y)
		{
			Menu menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _xx_x___x_xx_xx____xx_xx, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Popup(widget, x, y);
			return menu;
		}

		public static Menu _xxxx_x_xx_xxxx_x_x_xxxx(Widget widget, double x, double y)
		{
			Menu menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _xx_x__x_x___xxxxx_x_xxx, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Popup(widget, x, y);
			return menu;
		}

		public static Menu _x_x___xx__x_____xx_x_()
		{
			Menu menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, __xxxx_xxxxx_xxxxxxx_xx_, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Popup(_x_xxx_xxx_x_____xx__xx_);
			return menu;
		}

		public static Menu _xx____x_x__xxxxxxx____x()
		{
			Menu menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, __xx___xxx__xx___x_xxx__, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Popup(_x_xxx_xxx_x_____xx__xx_);
			return menu;
		}

		/// <summary>
		/// The counter goes up before the popup and down when the menu closes. The null reset is
		/// delayed by 50 ms and happens only if the counter is then zero. If another menu of this
		/// kind opens in that gap, the counter goes from 0 back to 1 before the timer fires, and
		/// the value stays set.
		/// </summary>
		public static Menu ____x_xx_xx__x_xxx_xxx_()
		{
			Menu menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _x______xx__xxxxx__xx, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Closed += delegate
			{
				_xx__xxxx_x_xxxx__xx___x--;
				_x_x_x__xxx__x___x_x_.TimeoutInvoke(50, delegate
				{
					if (_xx__xxxx_x_xxxx__xx___x == 0)
					{
						_xxxxx___xxx_____xx__x_.___x_x_xx_x_xx___xxx_x_ = null;
					}
					return false;
				});
			};
			_xx__xxxx_x_xxxx__xx___x++;
			menu.Popup(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Content);
			return menu;
		}

		/// <summary>
		/// Sets a selection built from id and two fixed enum values before showing the menu, so the
		/// menu is filled while that selection is current.
		/// </summary>
		public static void _xx_x__xx__xx__x_xxx_xx_(Guid id)
		{
			WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____ selection = new WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____(id, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___)2, unchecked((WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x)(-1)));
			__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._____xx__xx_x_x_x__xx_(selection);
			_xx_x__xx__xx__x_xxx_xx_();
		}

		/// <summary>
		/// Fifty milliseconds after the menu closes, the selection is reset to null, but only if
		/// its owner still exists and the other property is null, so a selection made in the
		/// meantime is kept.
		/// </summary>
		public static void _xx_x__xx__xx__x_xxx_xx_()
		{
			Menu menu = _xxxx_x____xxxx__x__xx_();
			__xxx_x_x_x___x_x_xxxxxx(null, menu, _x_x_xx_xxxxx_x_x_x_x, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Closed += delegate
			{
				_x_x_x__xxx__x___x_x_.TimeoutInvoke(50, delegate
				{
					if (__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx != null && _x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_ == null)
					{
						__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._____xx__xx_x_x_x__xx_(null);
					}
					return false;
				});
			};
			menu.Popup(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Content);
		}
	}
}
