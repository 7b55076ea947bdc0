/*
 * Builds lists of Xwt menu items for back and forward history, open windows, the main window's
 * tabs, a sorted entry list and a submenu filled by a separate helper. Each builder reads shared
 * static state when it runs, such as the manager, the main window or the window collection. Its
 * Clicked handlers act on that same state later, so a menu shows the state at build time, not at
 * click time. When the manager or main window is missing, several builders return a lone fallback
 * item, an empty list or null instead of a menu.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.ValviDex.Keyboard;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public partial class _xx_xxxx_x_xxxxxxx___x
	{
		/// <summary>
		/// Builds the back history menu when back is true and the forward menu otherwise. The
		/// result always has exactly one element: either the fallback item or a submenu.
		/// </summary>
		static List<MenuItem> ____xxx___xxx_xxx_x__x__(
			_x___xx__x___x_x_xxxxx__ owner, bool back)
		{
			var items = new List<MenuItem>();

			// Without a manager there is no history, so the menu gets only the fallback item from
			// the helper.
			var manager = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
			if (manager == null)
			{
				items.Add(_x_xx_xx_xx__x___x_x__xx(owner));
				return items;
			}

			var history = manager.__x__x_xx___xxxx_xxxx_();
			if (back == true)
			{
				var entries = history._x_xx_x__xxxx_xx__xx_xxx;
				// Reverse is called before steps are assigned, so the order the list has afterward
				// decides which entry gets -1, -2 and so on.
				entries.Reverse();
				
				var historyItems = new List<MenuItem>();
				// Back steps are negative: the entry at index i gets -(i + 1), so three entries
				// get -1, -2 and -3.
				var offset = -1;
				for (int i = 0; i < entries.Count; i++)
				{
					var entry = entries[i];
					// Copying offset into a per-iteration local matters, because a handler that
					// captured offset would see its final value after the loop.
					var steps = offset;

					var name = entry.___x__xx____xx_x_xx_xxxx;
					var add = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(
						_xx_xx____x__x_x_xx_x_xx("\u001272\u000B\u000C\u001A\u001F¬Ìôþê\u008BùÝÞ®", "Ê\u0015©Ç\u0012Ä\rþc"), new[] { name }));
					add.Clicked += (sender, args) =>
					{
						manager._xxx_x____xxx_xxxx_x(steps);

						// For one step the status text uses the entry's name; for more it uses the
						// step count made positive plus a suffix. For example, steps -3 gives "3"
						// followed by the suffix.
						var status = _x__xx_x_xx_x__xx_x__xx._xx____xxxxx_x_x__xx(_x_xxxx____xxx_x__x_x__x.GetText(
							_xx_xx____x__x_x_xx_x_xx("xY090?:H(\u0010\u0012ö§ÅùúÊ", "ê\u0012\u00044Êù¤"), new[] { steps == -1 ? name : (-steps).ToString() + _xx_xx____x__x_x_xx_x_xx("", "ñÝþp\u0014°¾ÞB/") }), _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x.__xxx____x_xx___x_xx_xx_, _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x.___x__x______x_____xx___.____x__xxxxxxx_xxxxx___x, _x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.____xxxxx_x__xxx____x_x, _xxxx__xxx__x__xxxx_xxxx.________x__xxxx_xxxx__x
						);

						__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(status);
					};
					historyItems.Add(add);

					offset--;
				};

				// With zero or one entry only the fallback item is shown; the single history item
				// built above is discarded.
				if (historyItems.Count <= 1)
				{
					var item = _x_xx_xx_xx__x___x_x__xx(owner);
					items.Add(item);
				}
				else
				{
					var submenu = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", ""), 0, false));
					items.Add(submenu);
					submenu.SubMenu = new _____x_______xxx_xx___x_();

					// Index 0 of historyItems is replaced by the fallback item, and the loop below
					// starts at 1. With three entries the submenu holds the fallback item and the
					// items for steps -2 and -3.
					var first = _x_xx_xx_xx__x___x_x__xx(owner);
					submenu.SubMenu.Items.Add(first);

					for (int i = 1; i < historyItems.Count; i++)
					{
						submenu.SubMenu.Items.Add(historyItems[i]);
					}
				}
			}
			else
			{
				var entries = history.__x_x___x_xx__x__xxx_xxx;

				var historyItems = new List<MenuItem>();
				// Forward steps are positive and rise from 1: the entry at index i gets i + 1.
				// This list is used in its given order, with no reversal.
				var offset = 1;
				for (int i = 0; i < entries.Count; i++)
				{
					var entry = entries[i];
					var name = entry.___x__xx____xx_x_xx_xxxx;

					var add = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(
						_xx_xx____x__x_x_xx_x_xx("uR)&37\u0004I+\u0011\u0015÷¤ÃýûÉ", "µÞy(B6h}.#T\u001A"), new[] { name }));
					var steps = offset;
					add.Clicked += (sender, args) =>
					{
						manager._xxx_x____xxx_xxxx_x(steps);

						// Mirrors the back case: steps 1 shows the name, and for example steps 4
						// shows "4" plus a suffix.
						var status = _x__xx_x_xx_x__xx_x__xx._xx____xxxxx_x_x__xx(_x_xxxx____xxx_x__x_x__x.GetText(
							_xx_xx____x__x_x_xx_x_xx("<\u001D\u000Cõìóþ\u008CìÔÞÊë\u009E¶¾\u008E", "\u0098ê~o=þuÌ¦ôt\u0015\u001BPà"), new[] { steps == 1 ? name : steps.ToString() + _xx_xx____x__x_x_xx_x_xx("\u0092Ø£³§º²\u0090", "V\u00057 @ãu-\u0007 \u000C") }), _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x.__xxx____x_xx___x_xx_xx_, _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x.___x__x______x_____xx___.____x__xxxxxxx_xxxxx___x, _x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.____xxxxx_x__xxx____x_x, _xxxx__xxx__x__xxxx_xxxx.________x__xxxx_xxxx__x);

						__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(status);
					};
					historyItems.Add(add);

					offset++;
				};

				// Same layout as the back branch: the fallback item takes the first slot, and
				// history items are added from index 1 on.
				if (historyItems.Count <= 1)
				{
					var item = _x_xx_xx_xx__x___x_x__xx(owner);
					items.Add(item);
				}
				else
				{
					var submenu = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", "\u0011\u000C8g\u0096\u000BÚ´"), 0, false));
					items.Add(submenu);
					submenu.SubMenu = new _____x_______xxx_xx___x_();

					var first = _x_xx_xx_xx__x___x_x__xx(owner);
					submenu.SubMenu.Items.Add(first);

					for (int i = 1; i < historyItems.Count; i++)
					{
						submenu.SubMenu.Items.Add(historyItems[i]);
					}
				}
			}

			return items;
		}
		
		/// <summary>
		/// One item per window in the shared collection, labelled from the window's current tab.
		/// The item for MainWindow is checked, and clicking an item brings its window to the front.
		/// </summary>
		static List<MenuItem> _x__x_x_______xxx_xx_()
		{
			var items = new List<MenuItem>();
			foreach (var window in _x__x__x___x_x__xxxx_x._____xxx_x__xx_x_xx_)
			{
				var item = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(window._xx__xx___x_xx_xx_x_x___._x__xx__xxxx___x_x___xxx.__x_xx_x_x__x__xxxxx_xx_, false);
				item.Clicked += (sender, args) =>
				{
					window.Present();
				};
				item.Checked = window == _x__x__x___x_x__xxxx_x.MainWindow;
				items.Add(item);
			}
			return items;
		}

		/// <summary>
		/// One item per tab of the main window; clicking an item makes that tab current. Without a
		/// main window the list is empty.
		/// </summary>
		static List<MenuItem> ____x___x_x____xx_x_x__x()
		{
			var items = new List<MenuItem>();
			
			if (_x__x__x___x_x__xxxx_x.MainWindow == null) return items;

			var window = _x__x__x___x_x__xxxx_x.MainWindow;
			var tabs = window._xx__xx___x_xx_xx_x_x___.___xx___xx_xxx_xx_x_x__x._xxxx_xx___xxx___xxx__xx;
			foreach (var tab in tabs)
			{
				var item = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(tab.__x_xx_x_x__x__xxxxx_xx_, false);
				item.Clicked += (sender, args) =>
				{
					window._xx__xx___x_xx_xx_x_x___._x__xx__xxxx___x_x___xxx = tab;
				};
				// The check mark is set once, from the tab that is current at build time.
				item.Checked = tab == window._xx__xx___x_xx_xx_x_x___._x__xx__xxxx___x_x___xxx;

				items.Add(item);
			}
			return items;
		}

		/// <summary>
		/// Builds a submenu of entries sorted by the same property that gives their labels. The
		/// entry matching the current one's id is checked, and clicking an entry passes it on.
		/// </summary>
		static MenuItem _xx__xxxxx_xx___x_xx___x(_x___xx__x___x_x_xxxxx__ owner)
		{
			var manager = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
			var menuItem = new MenuItem(
				_x_xxxx____xxx_x__x_x__x.GetText(
					_xx_xx____x__x_x_xx_x_xx("»\u0098ky=I@^JRo!;=+\u0014\u0014", ""), 0, false));

			// The item is built before this check, but null is returned, so callers must handle a
			// missing item.
			if (manager == null) return null;

			menuItem.SubMenu = new _____x_______xxx_xx___x_();
			// While this static flag is set, the item is returned with an empty submenu.
			if (_xxx_xx__x________xxx._xxxxx_xx__x_x_xx___xx) return menuItem;

			var entries = manager._x_x_x____x_x_xx_x______();
			// Orders by the value used as each entry's label, so the submenu reads in label order.
			entries = (from entry in entries orderby entry._x___xxxxxx_xx_xxxx_x___ select entry).ToArray();

			// An empty result still yields a submenu, holding one disabled placeholder item.
			if (entries.Length == 0)
			{
				var emptyItem = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", "\u0085ä4Û\u0087° ±ÐÏã"), 0, false));
				emptyItem.Sensitive = false;
				menuItem.SubMenu.Items.Add(emptyItem);
			}
			else
			{
				foreach (var entry in entries)
				{
					var entryItem = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(entry._x___xxxxxx_xx_xxxx_x___, false);
					// The check needs a non-null current value; its id is compared with each
					// entry's id.
					if (_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._xx__x___x__xx_xxx_xx__x.____xx_____xx_x_xxx_xxx_ != null &&
						entry._xx_xx___x_xx___xx___x_x == _x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._xx__x___x__xx_xxx_xx__x.____xx_____xx_x_xxx_xxx_._xx_xx___x_xx___xx___x_x)
					{
						entryItem.Checked = true;
					}

					entryItem.Clicked += (sender, args) =>
					{
						_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._xx__x___x__xx_xxx_xx__x.____x__xx_x__xx__xx__xxx(entry);
					};
					menuItem.SubMenu.Items.Add(entryItem);
				}
			}
			return menuItem;
		}

		/// <summary>
		/// Builds a submenu for either the other kind or the default kind, filled by the helper
		/// below. The default kind also gets an add item, excludes already linked ids and roots the
		/// tree at a different id.
		/// </summary>
		static MenuItem _x_x_x__xxxxx___x_______(_x___xx__x___x_x_xxxxx__ owner, _x_x_xxx___x_x_xxx_xxxx kind)
		{
			var manager = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
			var isOther = kind == _x_x_xxx___x_x_xxx_xxxx.______xxx_x_xxxxx__xx_xx;
			var menuItem = new MenuItem(
				_x_xxxx____xxx_x__x_x__x.GetText(
					isOther
						? _xx_xx____x__x_x_xx_x_xx("ïÜ×¬©¡²ó°\u0083\u009D\u008Cf`{8OA[^X#\"\u001A4;", "¼:Bs\u0097d¼\u0097eÞ/")
						: _xx_xx____x__x_x_xx_x_xx("Ïìþâ°ñÍÔÉ", "«Xø\u0085Ðï2°\u0011#4"), 0, false));

			// Returns null, not an empty item, when the manager or its nested value is missing.
			if (manager == null || manager.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x == null) return null;

			menuItem.SubMenu = new _____x_______xxx_xx___x_();
			if (_xxx_xx__x________xxx._xxxxx_xx__x_x_xx___xx) return menuItem;

			// The other kind excludes nothing; the default kind excludes the ids of the links
			// fetched for the current id.
			var excludedIds = isOther
				? new List<System.Guid>()
				: (from link in manager._x_x__xx_x___xx__x_xx_x_(_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__.___x_xxxx__x__x_xx_x_x.Id, false, true).Data.___x_xx___x_xxxx__x_x_ select link.Id).ToList();

			var canAdd = manager.__xx__xx___x_xx____x_xxx(
				WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx_xx__x_x_xx___xx_xxxx.Idea, 
				_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__.___x_xxxx__x__x_xx_x_x.Id
				);
			var result = manager._xx___xxxxxx__x_x__x_x();
			if (!isOther)
			{
				var addItem = new MenuItem(
					_x_xxxx____xxx_x__x_x__x.GetText(
						_xx_xx____x__x_x_xx_x_xx("", "W\u008Aú\\IäYX"), 0, false));
				if (canAdd)
				{
					addItem.Clicked += (sender, args) =>
					{
						// When this static flag is false, clicking shows a message with two texts
						// and returns without opening the dialog.
						if (!__x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______)
						{
							__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(
								_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", ""), 0, false),
								_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("n]SX\u0001/;-\t\u0008\0[(úúôëÞÈÉàÚ¥º\u0099¹\u008E\u0097\u0083", "z©Nµ1hÌÞ8"), 0, false));
							return;
						}

						var dialog = new _____x__x__xxxx__x_xxxx(
							_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx, 
							manager.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x.Id,
							WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x__xxxx__x_x_.Child,
							WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Tag
							);
						dialog._x_x_x_x_x_x___xxxx__x_x();
					};
				}
				else
				{
					// When canAdd is false, the add item stays visible but disabled, with no click
					// handler.
					addItem.Sensitive = false;
				}
				menuItem.SubMenu.Items.Add(addItem);

				// An item from the helper follows the add item only when the result has at least
				// one element.
				if (result.__xx_xxxxxxx_xxxx____x_ > 0)
				{
					menuItem.SubMenu.Items.Add(_xx__x____xxxxxxx__xx_x());
				}
			}

			// A disabled note, formatted with the limit and the actual count, is added only when
			// the count is above the limit field. A count equal to the limit adds nothing.
			if (result.__xx_xxxxxxx_xxxx____x_ > ___x_xxx__xxxx____x__x_)
			{
				var limitItem = new MenuItem();
				limitItem.Sensitive = false;
				limitItem.Label = string.Format(
					_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("³c~gzEL\u001EsW6<?;\u0018\u0001\u0001\u00110åóÓôÏÒÀÁó¥\u009E°¿¬", ""), 0, false), ___x_xxx__xxxx____x__x_, result.__xx_xxxxxxx_xxxx____x_);
				menuItem.SubMenu.Items.Add(limitItem);
			}

			// Chooses where the tree starts: the other kind uses a stored id, and the default kind
			// uses the Id of another object. Only the other kind passes a focus id; the default
			// kind passes null.
			var rootId = isOther ? manager.___xxxx_xx_xxx__x__xx_x_.___x_x_xxx______xxxx___ : manager.___xxxx_xx_xxx__x__xx_x_._xx___x__x__x____x_xx.Id;

			var focusId = isOther 
				? manager.___xxxx_xx_xxx__x__xx_x_._xxxx__x_x__xx_x___x_xxx
				: null;
			// Fills the submenu from the result's items, starting at level 0, skipping
			// excludedIds, from rootId and with focusId.
			__x__x_____xx_xxxx_xxx_x(menuItem, result.__xxxx_xxx__xx_x__x_._xxx_xxxx____xxx__x_xx_, 0,
				excludedIds, rootId, focusId, false
				);

			return menuItem;
		}
	}
}
