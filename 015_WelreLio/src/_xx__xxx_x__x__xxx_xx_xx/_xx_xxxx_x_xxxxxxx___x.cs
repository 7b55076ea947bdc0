/*
 * Builds and shows context menus from a set of static item lists, and tracks which of those menus
 * are open. Every menu comes from one factory method that gives it a fresh Guid, adds the Guid to
 * the open set when the menu opens, and removes it when the menu closes or is disposed. Each
 * removal then runs any actions that were queued while menus were open. Actions passed to the
 * deferral method run at once unless the platform check reports macOS and at least one tracked
 * menu is open. The popup methods pair the factory with one static list, optional caller-built
 * items and a position; a separate method builds such items from an organizer's word lookup and
 * returns null when none apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.ValviDex.Keyboard;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public partial class _xx_xxxx_x_xxxxxxx___x
	{
		/// <summary>
		/// Static item lists, one per kind of menu, shared by every instance and thread. Each popup
		/// method below passes exactly one of them to the same fill call, so changing a list
		/// changes every later menu of that kind.
		/// </summary>
		static List<_x___xx__x___x_x_xxxxx__> _x____xx_xx__x___xxxx__;
		static List<_x___xx__x___x_x_xxxxx__> ___x__x______x_x_____x__;
		static List<_x___xx__x___x_x_xxxxx__> ___x__xx_xx__x_xx__xxx_x;
		static List<_x___xx__x___x_x_xxxxx__> __x_x__xx______x____;
		static List<_x___xx__x___x_x_xxxxx__> ____xx__xxxxxx_xxx__x_xx;
		static List<_x___xx__x___x_x_xxxxx__> __x_____x_xx___xx_x_x_x;
		static List<_x___xx__x___x_x_xxxxx__> _x___xx__xx__x_x_xxx___;
		static List<_x___xx__x___x_x_xxxxx__> __x__xx_xxxxxx_xxx_xx;
		static List<_x___xx__x___x_x_xxxxx__> _______xx______x_x_xx;
		static List<_x___xx__x___x_x_xxxxx__> ___xx__xxxx_x_xxxxx_x__;
		static List<_x___xx__x___x_x_xxxxx__> _xx_x_xxx_xxx__x___xx_xx;
		static List<_x___xx__x___x_x_xxxxx__> __xxxxxx__xx_xxx_x_xxx__;
		static List<_x___xx__x___x_x_xxxxx__> _____x__xxxxx_xxxx_xxxxx;
		static List<_x___xx__x___x_x_xxxxx__> ___xx__x_______x_xx_____;
		static List<_x___xx__x___x_x_xxxxx__> _x_x_xx__xxxxxx__x__xx;
		static List<_x___xx__x___x_x_xxxxx__> ___xxx_____xx_xxxxx_x_x_;
		static List<_x___xx__x___x_x_xxxxx__> ___xxxxxx___xx_xxxxxx___;
		static List<_x___xx__x___x_x_xxxxx__> _xx____xx_xx___xxxx__x_;
		static List<_x___xx__x___x_x_xxxxx__> _xx_xxx_xx_x_xxx_x_xx_;
		static List<_x___xx__x___x_x_xxxxx__> __x__x_xxx___x_x______xx;
		static List<_x___xx__x___x_x_xxxxx__> ___x_xx_xx___xxxxxx__;
		static List<_x___xx__x___x_x_xxxxx__> ___xxxx__xxxx_xx__xx_x_x;
		static List<_x___xx__x___x_x_xxxxx__> ___xx_x__xx__xxxx___x_;
		static List<_x___xx__x___x_x_xxxxx__> _xx_xx_x_xxx_x___x____;
		static List<_x___xx__x___x_x_xxxxx__> ____xx_xx________x__x_x;
		static List<_x___xx__x___x_x_xxxxx__> _x__x________xxx_xx_xx__;
		static List<_x___xx__x___x_x_xxxxx__> __x__x__x_x__xxx___x_x_;
		static List<_x___xx__x___x_x_xxxxx__> _xxx____xxx____x_x_xxx_;
		static List<_x___xx__x___x_x_xxxxx__> ____x__x___x___xx__x_x__;
		static List<_x___xx__x___x_x_xxxxx__> _xx__xx__xx_x__x__xx__xx;
		static List<_x___xx__x___x_x_xxxxx__> __xx___xxx_xx_xx___xx_x_;
		static List<_x___xx__x___x_x_xxxxx__> ______xx___xx_x___x_xxx;
		static List<_x___xx__x___x_x_xxxxx__> _xx__x_xx_xxxx_x__x__x;
		static List<_x___xx__x___x_x_xxxxx__> _xx____xx_x____xxx__x_xx;
		static List<_x___xx__x___x_x_xxxxx__> __xx__xxx__xxx_x_x_x_xxx;
		static List<_x___xx__x___x_x_xxxxx__> _xx_x____x_xx___x__xxx__;
		static List<_x___xx__x___x_x_xxxxx__> __x_xxx_x_x_x___x__xx_x_;
		static List<_x___xx__x___x_x_xxxxx__> _xxxx_x___x____xx__x____;
		static List<_x___xx__x___x_x_xxxxx__> _xxx_xxx__x_xx_x_xxx;
		static List<_x___xx__x___x_x_xxxxx__> ____xx__x_____x_xx_xxxx;
		static List<_x___xx__x___x_x_xxxxx__> _x_x__x_xx_xx_x_xx______;
		static List<_x___xx__x___x_x_xxxxx__> _x_x__xxx_x_____xx_x_x_x;
		static List<_x___xx__x___x_x_xxxxx__> _xxx_____xxx__x____x_xx_;
		static List<_x___xx__x___x_x_xxxxx__> _xx__x___xx__xx__x__x_x_;
		static List<_x___xx__x___x_x_xxxxx__> ___x_xxxxx_x___x_xx____;
		static List<_x___xx__x___x_x_xxxxx__> _xx__xx__xxx___xxx_xx___;
		static List<_x___xx__x___x_x_xxxxx__> _xxx_____xx_x_xxxx_x__;
		static List<_x___xx__x___x_x_xxxxx__> __xx_xxx___xxx___xx__xxx;

		/// <summary>
		/// Public static delegate field rather than an event, so any caller can replace or clear
		/// the whole invocation list, not just add to it.
		/// </summary>
		public static EventHandler<___xxx_x____x_xx_xx__x_x> _xx_xxx___x___xx_____x__;

		public const int ___x_xxx__xxxx____x__x_ = 200;

		/// <summary>
		/// Widget last registered through the setter below; the two flag properties read it, and it
		/// stays null until the setter runs.
		/// </summary>
		static Widget _xxx__xx____xx____xx__;

		/// <summary>
		/// Replaces any earlier widget; passing null makes both flag properties return false.
		/// </summary>
		public static void _xx_____xxxxx__x__x___x_(Widget widget)
		{
			_xxx__xx____xx____xx__ = widget;
		}

		public static bool _xxxxxx__xxxx__xxxxx_xx_
		{
			get
			{
				// True only when a widget is registered and its runtime type is
				// ___x_x__xx_x___x_x__xxx_.
				return _xxx__xx____xx____xx__ != null && _xxx__xx____xx____xx__ is ___x_x__xx_x___x_x__xxx_;
			}
		}

		public static bool ___xx_x__xxxxxx___xx__x_
		{
			get
			{
				// True only when the registered widget is a
				// _x_x_x___xx__x___xxxx_x_._xxxx__xxx_x_xx__xx__ and the flag reached through its
				// nested members is false; the null test runs first, so no member is read from a
				// missing widget.
				return
					_xxx__xx____xx____xx__ != null && _xxx__xx____xx____xx__ is _x_x_x___xx__x___xxxx_x_._xxxx__xxx_x_xx__xx__ &&
					!((_x_x_x___xx__x___xxxx_x_._xxxx__xxx_x_xx__xx__)(object)_xxx__xx____xx____xx__)._xx_xx_______x___xx_xx_x.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx;
			}
		}

		/// <summary>
		/// Unlike the read-only properties below, this returns the list itself, so callers can add
		/// or remove items in place.
		/// </summary>
		public static List<_x___xx__x___x_x_xxxxx__> ______xx_xx______x__x_
		{
			get { return _xx____xx_xx___xxxx__x_; }
		}

		// How many windows (such as dialog boxes) are currently open?
		public static int ___xxxxx____x_xxxx_xxx__
		{
			// The set counted here receives the Guids of menus made by the factory below, so in
			// practice this is the number of those menus now open.
			get { return _xx_xxx_xxx_xx.Count; }
		}

		// Immediately if there are no windows open; otherwise when all have been closed
		public static void __xxxxxxxxxxxxx__x_x_xx_(Action action)
		{
			// Off macOS the action always runs immediately, whatever the count. On macOS with,
			// say, two menus open, the action is queued and runs only after the second one closes.
			if (!WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs || ___xxxxx____x_xxxx_xxx__ == 0)
			{
				action();
			}
			else
			{
				___xxx_____xxx_xx__xx_.Add(action);
			}
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> __xxx_x_xx___xxxxxxxxxx_
		{
			// AsReadOnly wraps the live list instead of copying it, so later changes to the list
			// show up through the wrapper while callers cannot change it.
			get { return ___x__x______x_x_____x__.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> _xxxx_xxx_x________xxx_x
		{
			get { return __x__xx_xxxxxx_xxx_xx.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> _xxxx_xx__x_xx__xxx_xxx_
		{
			get { return ___x__xx_xx__x_xx__xxx_x.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> __x_x_xxxx_____x__xxx__
		{
			get { return __x_x__xx______x____.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> _xx_x___x__x___xxxx__x__
		{
			get { return __x_____x_xx___xx_x_x_x.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> __xxx_xx____xx_xxx__xxx
		{
			get { return _x___xx__xx__x_x_xxx___.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> __x_x______x_____xxxxxx_
		{
			get { return __xx___xxx_xx_xx___xx_x_.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> __xx__xxxx____xxxxxx_x_
		{
			get { return _x_x__x_xx_xx_x_xx______.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> _xxxxxxxxxxx_xxxx_x_x_x
		{
			get { return ____xx__x_____x_xx_xxxx.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> __x_x_x_x__xxx_x_x___
		{
			get { return _x_x__xxx_x_____xx_x_x_x.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> _xx_xxx_x_xx_xx_x__
		{
			get { return _xxx_____xxx__x____x_xx_.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> _xx__xx____xxxxx__x__x
		{
			get { return _xx__x___xx__xx__x__x_x_.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> __x_xxxxxx_x_xx___xx___
		{
			get { return _xxx_____xx_x_xxxx_x__.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> _____x__xxxx_x_xxx__x__
		{
			get { return ____xx__xxxxxx_xxx__x_xx.AsReadOnly(); }
		}

		public static IReadOnlyCollection<_x_x_____x__________x_x_.________x__x_x_x_xx__x_> _x_____x_xx_xx_xx_xx__xx
		{
			// Unlike the wrappers above, ToList copies the values first, so the result is a
			// snapshot: entries added or removed later do not appear in it.
			get { return _x_x_x_x__x_xx_xx_xxxx_x.Values.ToList().AsReadOnly(); }
		}

		/// <summary>
		/// Runs the five steps in this fixed order; keep the order when adding another.
		/// </summary>
		public static void _x__x_xx_________xx___()
		{
			____x_xxx_x__xxx_xxx__xx();
			_x___xx___xxx__xx___x_x_();
			___x____x_xxxx___x_x_xxx();
			__xx__x__xxx_x_x_x______();
			____xxxx___xx_x__xx_x___();
		}

		static void _xx_x__x_xxxxxx_____(Guid menuId)
		{
			// The Contains guard keeps each Guid in the set at most once, even if Opening fires
			// again for a menu that is already open.
			if (!_xx_xxx_xxx_xx.Contains(menuId)) _xx_xxx_xxx_xx.Add(menuId);
		}

		static void ___xxxxxx___x______(Guid menuId)
		{
			// Closed and Disposed can both fire for one menu; the Contains guard makes the second
			// removal a no-op, but the flush below still runs each time.
			if (_xx_xxx_xxx_xx.Contains(menuId)) _xx_xxx_xxx_xx.Remove(menuId);
			_x_x_xxx___x____xxxx_x_();
		}

		/// <summary>
		/// Every menu that should count toward the open-menu total must come from here, because
		/// only these handlers add and remove its Guid.
		/// </summary>
		public static Menu __x_x_xxx_x_x__x______x_()
		{
			_____x_______xxx_xx___x_ menu = new _____x_______xxx_xx___x_();

			// A new Guid per menu keeps two open menus apart, so closing one leaves the other
			// counted.
			Guid menuId = Guid.NewGuid();

			menu.Opening += delegate { _xx_x__x_xxxxxx_____(menuId); };
			menu.Closed += delegate { ___xxxxxx___x______(menuId); };
			((System.ComponentModel.Component)menu).Disposed += delegate { ___xxxxxx___x______(menuId); };

			return menu;
		}

		// Invoke all callbacks in ___xxx_____xxx_xx__xx_ if now all windows are closed
		static void _x_x_xxx___x____xxxx_x_()
		{
			// Returns early while any tracked menu is still open, or when nothing is queued.
			if (___xxxxx____x_xxxx_xxx__ != 0 || ___xxx_____xxx_xx__xx_.Count == 0) return;

			foreach (Action action in ___xxx_____xxx_xx__xx_)
				action.Invoke();

			// The queue is cleared only after every action has run, so each queued action runs
			// once.
			___xxx_____xxx_xx__xx_.Clear();
		}

		public static void _x____xxx_xxx_xx__xx__xx()
		{
			Menu menu = __x_x_xxx_x_x__x______x_();

			// Builds the menu from the __xxxxxx__xx_xxx_x_xxx__ list against the main window with
			// both flags true, then pops it up over the widget held in _x_x_x__x_x_x_x__x.
			_xxx__x____x__xxxxxx(null, menu, __xxxxxx__xx_xxx_x_xxx__, _x__x__x___x_x__xxxx_x.MainWindow, true, true);

			menu.Popup(_x_x_x__x_x_x_x__x);
		}

		public static List<MenuItem> __xx__xxxx___x_x__x_xx(Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ range,
			Ixlerio.IIxlerioOrganizer organizer)
		{
			Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ start, end;
			List<MenuItem> items = null;

			// The lookup fills start and end for the word at the range; the replace action below
			// captures those bounds rather than the range.
			string word = organizer._x___xxxxxx_xx_xxx_x_x.____xxx__x__x_x__x_xx_(range, out start, out end);

			bool isIgnored = organizer._x___xxxxxx_xx_xxx_x_x._xx_xx_xx____x_x__xx_xx(range, range, true, false);
			Ixlerio._x_xxx__xxx___x_x._x_x__x________x_x existingItem = organizer.__x_x_____xxxxxxx_x__x(range);

			// Items are built only when the range is not ignored, has no existing item, the word
			// passes the organizer's check and the organizer's flag is false. In every other case
			// the method returns null, which the popup methods treat as no extra items and so show
			// their default items.
			if (!isIgnored && existingItem == null && organizer._x_x_xx_x_xxxx_x__x__x_x(word) && !organizer.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx)
			{
				List<string> suggestions = organizer.___xxx_xxxx_x__x_x_xx__.__x___xxx_____x_xxx_x_x(word);

				items = new List<MenuItem>();

				if (suggestions.Count > 0)
				{
					// Each iteration captures its own suggestion, so clicking an item replaces the
					// text between start and end with that item's suggestion.
					foreach (string suggestion in suggestions)
					{
						MenuItem suggestionItem = new MenuItem(suggestion);
						suggestionItem.Clicked += delegate
						{
							organizer._x__xx_x__xx__xx____xxxx(suggestion, start, end, out bool replaced, false);
						};
						items.Add(suggestionItem);
					}
				}
				else
				{
					// With no suggestions, a single item that cannot be clicked (Sensitive false)
					// takes their place, so the list is never empty here.
					MenuItem noSuggestionsItem = new MenuItem(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", "òÍ¯ö_Ê,"), 0, false)) {
						Sensitive = false
					};
					items.Add(noSuggestionsItem);
				}

				MenuItem addItem = new MenuItem(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", ""), 0, false));
				addItem.Clicked += delegate
				{
					organizer.___xxx_xxxx_x__x_x_xx__._xx_xx___x_xxxx_xx__x___(word);
					// After the word is passed to the lookup object, the check over the range's
					// member is run again, so marks on the document follow the change.
					organizer._x___xxxxxx_xx_xxx_x_x._xxxx__xxxxxxxxxx_xx__x_(range._xxx_x__x_xx_xx_x_x_x_, Ixlerio._x____xxxxxxxxxxx__x_x_x.__xxx_xx_xxx__xxx_xx__xxx_, organizer.____x__xxxxxx__x__x__xx_);
				};

				MenuItem ignoreItem = new MenuItem(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", "'\u008Cõ½8\u009A"), 0, false));
				ignoreItem.Clicked += delegate
				{
					organizer.___xxx_xxxx_x__x_x_xx__._xxxx__xx_xxxx_x_x_x_x__(word);
					organizer._x___xxxxxx_xx_xxx_x_x._xxxx__xxxxxxxxxx_xx__x_(range._xxx_x__x_xx_xx_x_x_x_, Ixlerio._x____xxxxxxxxxxx__x_x_x.__xxx_xx_xxx__xxx_xx__xxx_, organizer.____x__xxxxxx__x__x__xx_);
				};

				// The two actions always come after the suggestion items, in this order.
				items.Add(addItem);
				items.Add(ignoreItem);
			}

			return items;
		}

		static string _xx_xx____x__x_x_xx_x_xx(string text, string seed)
		{
			// The key is the sum of the seed's first four characters cast to char, so the seed
			// needs at least four characters.
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				// Because % binds tighter than ^, each character is XORed with (key + i*7) % 255.
				// For example, with a key of 100 the character at index 2 is XORed with 114.
				chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
			}

			return new string(chars);
		}

		public static Menu __xxx__xxx_x__x___x__xxx(Widget parent, double x, double y, List<MenuItem> extraItems)
		{
			Menu menu = __x_x_xxx_x_x__x______x_();
			bool useDefaultItems = true;

			// Caller items replace whatever the menu starts with, then one item from
			// _xx__x____xxxxxxx__xx_x is appended, and the default items are switched off. A null
			// or empty list leaves the menu to the defaults.
			if (extraItems != null && extraItems.Count > 0)
			{
				menu.Items.Clear();
				foreach (MenuItem item in extraItems)
				{
					menu.Items.Add(item);
				}
				menu.Items.Add(_xx__x____xxxxxxx__xx_x());
				useDefaultItems = false;
			}

			// The last argument is true only when no caller items were given, which keeps the two
			// sources from being mixed in one menu.
			_xxx__x____x__xxxxxx(null, menu, _____x__xxxxx_xxxx_xxxxx, _x__x__x___x_x__xxxx_x.MainWindow, true, useDefaultItems);

			menu.Popup(parent, x, y);

			return menu;
		}

		/// <summary>
		/// Same steps as the method above, but fills from the ___xx__x_______x_xx_____ list.
		/// </summary>
		public static Menu __x___x___x__x__x_x_xx_(Widget parent, double x, double y, List<MenuItem> extraItems)
		{
			Menu menu = __x_x_xxx_x_x__x______x_();
			bool useDefaultItems = true;

			if (extraItems != null && extraItems.Count > 0)
			{
				menu.Items.Clear();
				foreach (MenuItem item in extraItems)
				{
					menu.Items.Add(item);
				}
				menu.Items.Add(_xx__x____xxxxxxx__xx_x());
				useDefaultItems = false;
			}

			_xxx__x____x__xxxxxx(null, menu, ___xx__x_______x_xx_____, _x__x__x___x_x__xxxx_x.MainWindow, true, useDefaultItems);

			menu.Popup(parent, x, y);

			return menu;
		}

		/// <summary>
		/// Same steps again with the _x_x_xx__xxxxxx__x__xx list.
		/// </summary>
		public static Menu ______x__xxx____x__x_xx_(Widget parent, double x, double y, List<MenuItem> extraItems)
		{
			Menu menu = __x_x_xxx_x_x__x______x_();
			bool useDefaultItems = true;

			if (extraItems != null && extraItems.Count > 0)
			{
				menu.Items.Clear();
				foreach (MenuItem item in extraItems)
				{
					menu.Items.Add(item);
				}
				menu.Items.Add(_xx__x____xxxxxxx__xx_x());
				useDefaultItems = false;
			}

			_xxx__x____x__xxxxxx(null, menu, _x_x_xx__xxxxxx__x__xx, _x__x__x___x_x__xxxx_x.MainWindow, true, useDefaultItems);

			menu.Popup(parent, x, y);

			return menu;
		}

		/// <summary>
		/// No caller items here, so the menu always uses the defaults of its list, and it pops up
		/// at x, y over the parent.
		/// </summary>
		public static Menu ______x______xxxxxxxxxx(Widget parent, double x, double y)
		{
			Menu menu = __x_x_xxx_x_x__x______x_();

			_xxx__x____x__xxxxxx(null, menu, ___xxx_____xx_xxxxx_x_x_, _x__x__x___x_x__xxxx_x.MainWindow, true, true);

			menu.Popup(parent, x, y);

			return menu;
		}

		public static Menu _x_xxx__xx_x_x_xx___xx__(Widget parent, double x, double y)
		{
			Menu menu = __x_x_xxx_x_x__x______x_();

			_xxx__x____x__xxxxxx(null, menu, ___xxxxxx___xx_xxxxxx___, _x__x__x___x_x__xxxx_x.MainWindow, true, true);

			menu.Popup(parent, x, y);

			return menu;
		}

		/// <summary>
		/// Pops up over the same held widget as the earlier no-argument popup, using the
		/// _______xx______x_x_xx list.
		/// </summary>
		public static Menu ___________xxxx___x()
		{
			Menu menu = __x_x_xxx_x_x__x______x_();

			_xxx__x____x__xxxxxx(null, menu, _______xx______x_x_xx, _x__x__x___x_x__xxxx_x.MainWindow, true, true);

			menu.Popup(_x_x_x__x_x_x_x__x);

			return menu;
		}

		public static Menu _x____x__x_x_xxxxx___x_()
		{
			Menu menu = __x_x_xxx_x_x__x______x_();

			_xxx__x____x__xxxxxx(null, menu, ___xx__xxxx_x_xxxxx_x__, _x__x__x___x_x__xxxx_x.MainWindow, true, true);

			menu.Popup(_x_x_x__x_x_x_x__x);

			return menu;
		}

		public static Menu _xxx___x____xxxxx_x_()
		{
			Menu menu = __x_x_xxx_x_x__x______x_();

			_xxx__x____x__xxxxxx(null, menu, _xx_x_xxx_xxx__x___xx_xx, _x__x__x___x_x__xxxx_x.MainWindow, true, true);
			// The counter goes up once per popup and down once per close, so it counts menus of
			// this kind still open.
			menu.Closed += delegate
			{
				_x_xx_xxx__xxxx_xx_xx___--;
				// The delayed check reads the counter again when it fires. If another menu of this
				// kind opened during the delay, the counter is above zero and the property keeps
				// its value.
				_x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(50, delegate
				{
					if (_x_xx_xxx__xxxx_xx_xx___ == 0) __xxxx_x_x____x_x_x_x_x.__xx___xx_xx_x___xx_x_x = null;
					return false;
				});
			};
			// The counter is raised before Popup so the Closed handler always has a matching
			// increment to undo.
			_x_xx_xxx__xxxx_xx_xx___++;

			menu.Popup(_x__x__x___x_x__xxxx_x.MainWindow.Content);

			return menu;
		}

		public static void _xxx_xxxx_xx_x__x_(Guid id)
		{
			// Builds an entry from the id, a fixed value and None, then hands it to the call below
			// before the parameterless overload runs.
			WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____ entry = new WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(
				id,
				WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.x_x__x__x___xx___x_xxxx,
				WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.None);
			_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x__xxxx_xx__x_x_x_x__x_(entry);

			_xxx_xxxx_xx_x__x_();
		}
	}
}
