/*
 * Builds Xwt submenus from the shared session. One lists the entries of a hierarchy that can be
 * assigned to the session's current object, one holds backup actions and one holds restore
 * actions. Every item passes through one styling helper. Items the session does not allow are
 * disabled rather than removed. The class also filters registered command items by a regular
 * expression, moves a selection with the Up and Down arrow keys, and reports the time elapsed
 * since a stored timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelreLio.___xxxxx___x____x_______;
public partial class ___x_xx_xxx_x_x____x_x_x
{
	private static Xwt.MenuItem _____xx____xxxx_x_xxx_xx(_x_x________xx_xx_xxxx_ widget)
	{
		// The session is read from a static property, so every method here works on the same
		// shared session.
		WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ session = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
		Xwt.MenuItem connectMenuItem = new Xwt.MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("ïÌÞÂ\u0090\u0091µ£¿", "Á\u0085N\rC\u0095öè©"), 0, false));
		// With no current object there is nothing to connect, so the top item comes back without a
		// submenu.
		if (session._xx__x__xxxxxxxx___xx._____x____x_xxxxx_xx_x__ == null)
		{
			return connectMenuItem;
		}
		connectMenuItem.SubMenu = new _xx_x_xxx_xx_x_x____();
		// A null TypeId is treated as Guid.Empty, which this menu treats as nothing assigned. The
		// value is also used to decide which tree entry gets a check mark.
		Guid brainTypeId = session._xx__x__xxxxxxxx___xx._____x____x_xxxxx_xx_x__.TypeId ?? Guid.Empty;
		Xwt.MenuItem currentBrainItem;
		string currentBrainLabel = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("wS $ 1s0\u0003\u001D\u000CçïúÅîÌÚÔÊË¯¨§õ·\u0087\u0084\u008E\u008Eci", ""), 0, false);
		// The permission is checked once, and each item gets either a click handler or Sensitive =
		// false from this result.
		bool canEdit = session._xx_xx_______x_x_xxx__x_(WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Self1, session._xx__x__xxxxxxxx___xx._____x____x_xxxxx_xx_x__.Id);
		if (brainTypeId == Guid.Empty)
		{
			// When nothing is assigned, this label item is shown as a checked check box so it
			// reads as the active choice.
			currentBrainItem = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(currentBrainLabel, true);
			if (canEdit)
			{
				currentBrainItem.Clicked += delegate
				{
				};
			}
			else
			{
				currentBrainItem.Sensitive = false;
			}
		}
		else
		{
			currentBrainItem = new Xwt.MenuItem(currentBrainLabel);
			if (canEdit)
			{
				currentBrainItem.Clicked += delegate
				{
					// Passing Guid.Empty clears the assignment for the current object, which
					// returns the menu to the checked state above the next time it is built.
					session._______x__x_xxx___x__x__(session._xx__x__xxxxxxxx___xx._____x____x_xxxxx_xx_x__.Id, Guid.Empty);
				};
			}
			else
			{
				currentBrainItem.Sensitive = false;
			}
		}
		___xxx__xxxx_xxxx_x__x_x(currentBrainItem);
		connectMenuItem.SubMenu.Items.Add(currentBrainItem);
		Xwt.MenuItem syncItem = new Xwt.MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("8\u0019íÿ¿ÖúÑùÍË§", "Ý÷\u0013\u008C\u00ADk\u00A0"), 0, false));
		if (canEdit)
		{
			syncItem.Clicked += delegate
			{
				// If this static flag is false, a message with two localized texts is shown and no
				// dialog opens.
				if (!_xx__xx__x_x_xxx_xx_x_x_._x__x_xxx___xx_x___xxxx)
				{
					_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("", ""), 0, false), WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("±\u008CchQ\u007FK]YXPk\u0018**\u0004\u001B.\u0018\u0019ÐêõêéÉþÇÓ", ""), 0, false));
				}
				else
				{
					_x_x_xx__x_x__x_x_xxxxx syncDialog = new _x_x_xx__x_x__x_x_xxxxx(__xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x, session, session._xx__x__xxxxxxxx___xx._____x____x_xxxxx_xx_x__);
					syncDialog._xx_x_x_x__xx_xxx__x_xx_();
				}
			};
		}
		else
		{
			syncItem.Sensitive = false;
		}
		___xxx__xxxx_xxxx_x__x_x(syncItem);
		connectMenuItem.SubMenu.Items.Add(syncItem);
		connectMenuItem.SubMenu.Items.Add(_x__xx_xxx_xx_____xx__());
		WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_.__x___xxx__x_x__xx_x hierarchy = session._xxx__xx__xxx___x____x_();
		// The entry list starts at the hierarchy root's children with an empty prefix. The check
		// mark goes to the entry whose Id equals the current TypeId.
		_x__x_xx_x_x_xxx_x__xx_(connectMenuItem, hierarchy._xx_x___xx_xxxxx_xx.__xxx____x____xxxx_x__x_, "", brainTypeId);
		return connectMenuItem;
	}

	/// <summary>
	/// Adds one item per node in depth-first pre-order: a parent comes first, then its whole
	/// subtree. All items go flat into parentMenuItem's submenu, and nesting is shown only by the
	/// growing prefix. The method reads the session's current object without a null check, so
	/// callers must ensure it exists. The permission is recomputed at every level of recursion.
	/// </summary>
	private static void _x__x_xx_x_x_xxx_x__xx_(Xwt.MenuItem parentMenuItem, List<WelreLio.__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>> nodes, string prefix, Guid selectedBrainId)
	{
		WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ session = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
		bool canEdit = session._xx_xx_______x_x_xxx__x_(WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Self1, session._xx__x__xxxxxxxx___xx._____x____x_xxxxx_xx_x__.Id);
		foreach (WelreLio.__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx> node in nodes)
		{
			WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx brain = node.__xxxxxxxx__x___x__x_x__;
			// Example: if selectedBrainId is X, only the node whose Id is X becomes a checked
			// check box, and every other node becomes a plain item.
			if (selectedBrainId == brain.Id)
			{
				Xwt.CheckBoxMenuItem checkBoxMenuItem = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(prefix + brain.Name, true);
				if (canEdit)
				{
					checkBoxMenuItem.Clicked += delegate
					{
						// Clicking the already checked entry clears the assignment instead of
						// reselecting the same entry.
						session._______x__x_xxx___x__x__(session._xx__x__xxxxxxxx___xx._____x____x_xxxxx_xx_x__.Id, Guid.Empty);
					};
				}
				else
				{
					checkBoxMenuItem.Sensitive = false;
				}
				___xxx__xxxx_xxxx_x__x_x(checkBoxMenuItem);
				parentMenuItem.SubMenu.Items.Add(checkBoxMenuItem);
			}
			else
			{
				Xwt.MenuItem menuItem = new Xwt.MenuItem(prefix + brain.Name);
				if (canEdit)
				{
					menuItem.Clicked += delegate
					{
						// The handler captures this node's Id, so each item assigns its own entry.
						session._______x__x_xxx___x__x__(session._xx__x__xxxxxxxx___xx._____x____x_xxxxx_xx_x__.Id, brain.Id);
					};
				}
				else
				{
					menuItem.Sensitive = false;
				}
				___xxx__xxxx_xxxx_x__x_x(menuItem);
				parentMenuItem.SubMenu.Items.Add(menuItem);
			}
			// Each level adds the same fixed suffix to the prefix, so an item two levels deep
			// carries the suffix twice.
			_x__x_xx_x_x_xxx_x__xx_(parentMenuItem, node.__xxx____x____xxxx_x__x_, prefix + _xxxxxx__xx_x__xxxx_xx("gn", ".û\u0006\u0017¡3V"), selectedBrainId);
		}
	}

	private static Xwt.MenuItem __xxx______x_xxxx__xxx__(_x_x________xx_xx_xxxx_ widget)
	{
		Xwt.MenuItem backupMenuItem = new Xwt.MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("", "sæßL"), 0, false));
		backupMenuItem.SubMenu = new _xx_x_xxx_xx_x_x____();
		WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ session = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
		Guid brainTypeId = Guid.Empty;
		Guid firstBrainId;
		// The session's selected object is used only if its Id appears in the list of ids.
		// Otherwise the first id in the list stands in, and its TypeId is looked up locally.
		if (session._xx__x__xxxxxxxx___xx.____xx__x_x___xx_xxxxxx != null && session._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.Contains(session._xx__x__xxxxxxxx___xx.____xx__x_x___xx_xxxxxx.Id))
		{
			brainTypeId = session._xx__x__xxxxxxxx___xx.____xx__x_x___xx_xxxxxx.TypeId ?? Guid.Empty;
			firstBrainId = session._xx__x__xxxxxxxx___xx.____xx__x_x___xx_xxxxxx.Id;
		}
		else
		{
			if (session._xx__x__xxxxxxxx___xx._xxx___x_x__xxxxx___xx__(session._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_[0], out WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.__x____xxx____x_x__xx__ firstBrainInfo, WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xxxxxx____xx_____x.Local))
			{
				brainTypeId = firstBrainInfo._x__x_xx_x_x____x_xxxxx_.TypeId ?? Guid.Empty;
			}
			firstBrainId = session._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_[0];
		}
		// A shared TypeId survives only if every other id resolves locally to the same TypeId.
		// Example: with ids A, B, C having types T, T, U, C fails the test, the value becomes
		// Empty and the loop stops.
		if (brainTypeId != Guid.Empty)
		{
			foreach (Guid brainId in session._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_)
			{
				if (brainId == firstBrainId)
				{
					continue;
				}
				if (session._xx__x__xxxxxxxx___xx._xxx___x_x__xxxxx___xx__(brainId, out WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.__x____xxx____x_x__xx__ brainInfo, WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xxxxxx____xx_____x.Local) && brainInfo._x__x_xx_x_x____x_xxxxx_.TypeId == brainTypeId)
				{
					continue;
				}
				brainTypeId = Guid.Empty;
				break;
			}
		}
		Xwt.MenuItem item = new Xwt.MenuItem(_xxxxxx__xx_x__xxxx_xx("4\u0006\u001B\u000F\ráï", ""));
		// Whether the item is enabled is fixed when the menu is built. The click handler re-checks
		// with false because the state can change while the menu is open.
		if (!session._____x__xx_____x____(true))
		{
			item.Sensitive = false;
		}
		item.Clicked += delegate
		{
			if (session._____x__xx_____x____(false))
			{
				// ToList hands the session a new list rather than the live collection.
				session._x___xx__x_____xx__xxx__(session._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.ToList());
			}
		};
		___xxx__xxxx_xxxx_x__x_x(item);
		backupMenuItem.SubMenu.Items.Add(item);
		Xwt.MenuItem item2 = new Xwt.MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("r##!u,\u000C\u0007#\u0007õé", "5\u0099Õ\u009A¢ïkÝ\u000BUA¨®\u0012d="), 0, false));
		if (!session._____x__xx_____x____(true))
		{
			item2.Sensitive = false;
		}
		item2.Clicked += delegate
		{
			if (session._____x__xx_____x____(false))
			{
				// The dialog receives its own copy of the ids together with the Push and Backup
				// enum values.
				___x_xxxxxxx___xxxx_x_xx backupDialog = new ___x_xxxxxxx___xxxx_x_xx(__xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x, session._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.ToList(), WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_x__x___x__x_x___x_x.Push, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Backup);
				backupDialog._xx_x_x_x__xx_xxx__x_xx_();
			}
		};
		___xxx__xxxx_xxxx_x__x_x(item2);
		backupMenuItem.SubMenu.Items.Add(item2);
		backupMenuItem.SubMenu.Items.Add(_x__xx_xxx_xx_____xx__());
		WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._xx_xx____xxxxxxx__x__x hierarchy = session._x__xx__xxxxx______x__x_();
		// Fills the backup submenu from a second hierarchy, starting at depth 0 with the common
		// TypeId worked out above. Empty means the ids do not share one.
		_x_xxx_x__x_x_xxx_xx_xxx(backupMenuItem, hierarchy._xx_x___xx_xxxxx_xx.__xxx____x____xxxx_x__x_, 0, brainTypeId, true);
		return backupMenuItem;
	}

	public static void ___xxx__xxxx_xxxx_x__x_x(Xwt.MenuItem menuItem)
	{
		// The value applied to the item depends on whether accessibility is active, so items built
		// before and after that setting changes get different values.
		_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.__x_xx_xx_xx_x___xx_xxx_(menuItem, PlatformServices.UiPlatform.IsAccessibilityActive ? _xxxxxx__xx_x__xxxx_xx("", "çvj@V") : _xxxxxx__xx_x__xxxx_xx("çÛÞ¨³\u0083º¸\u0086§\u0094\u0096uNzpq", "3\u0014;)ÖBl"));
	}

	private static Xwt.MenuItem _x__x_x__xxx_x_xxx__xx__(_x_x________xx_xx_xxxx_ widget)
	{
		Xwt.MenuItem restoreMenuItem = new Xwt.MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("Hi}o\u000F{JZX'?;6\u000E7\u001C\u001C\nâéè", "®sÐ\u0012\u001C2"), 0, false))
		{
			SubMenu = new _xx_x_xxx_xx_x_x____()
		};
		WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ session = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
		Xwt.MenuItem firstItem = new Xwt.MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("", ""), 0, false));
		// Both restore items follow the same rule: enabled state is set at build time and checked
		// again on click.
		if (!session._____x__xx_____x____(true))
		{
			firstItem.Sensitive = false;
		}
		firstItem.Clicked += delegate
		{
			if (session._____x__xx_____x____(false))
			{
				// The two restore items differ only in the integer passed with the id list, 1 here
				// and 0 in the second item.
				session.__x_____xxxx_____x__x(session._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.ToList(), 1);
			}
		};
		___xxx__xxxx_xxxx_x__x_x(firstItem);
		restoreMenuItem.SubMenu.Items.Add(firstItem);
		Xwt.MenuItem secondItem = new Xwt.MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("\r\"  r.\u000B\u001A\u001D/óïøòÁ", "øâügp"), 0, false));
		if (!session._____x__xx_____x____(true))
		{
			secondItem.Sensitive = false;
		}
		secondItem.Clicked += delegate
		{
			if (session._____x__xx_____x____(false))
			{
				session.__x_____xxxx_____x__x(session._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.ToList(), 0);
			}
		};
		___xxx__xxxx_xxxx_x__x_x(secondItem);
		restoreMenuItem.SubMenu.Items.Add(secondItem);
		return restoreMenuItem;
	}

	/// <summary>
	/// Returns one result for each enabled command whose text matches. If nothing matches, the list
	/// is empty.
	/// </summary>
	public static List<WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> _xxx_x__xxx____xx___xx(string pattern)
	{
		List<WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> list = new List<WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_>();
		// The pattern is appended to a static prefix and used as a raw regular expression,
		// case-insensitive. An invalid pattern makes the Regex constructor throw.
		Regex regex = new Regex(____x__x__xx_x___x_x_x_x + pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
		foreach (WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx.__x_x_xx_x___x__xxxxxx item in _xx__x___x____x_xx_xxxx_)
		{
			// Commands whose flag is false are skipped before their text is produced.
			if (item._xxxxx_x__xxx_____xx____)
			{
				string text = _xxxxx_x__x_x___x_xx_xx_._x__xx____xx___xx___xxxx(item);
				if (regex.IsMatch(text))
				{
					// The result's label joins another text for the item, a fixed separator and
					// the matched text.
					WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_ item2 = WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_.___xx_x_____x____xxx__x_(_xxxxx_x__x_x___x_xx_xx_.__xx__x__xxx__x____x__(item) + _xxxxxx__xx_x__xxxx_xx("ÖÃ%", "") + text);
					item2._x_x_____xx______x_xxxx = item._____x_x__x____x_xxx__x;
					____x______x_x_x__x_x__x keyBinding = null;
					// Only the first binding of the key-binding type is used. When there is none,
					// the shortcut field is set to null explicitly.
					foreach (IInputBinding binding in item._xxxx_xxxx__xx_______x_x)
					{
						if (binding is ____x______x_x_x__x_x__x)
						{
							keyBinding = binding as ____x______x_x_x__x_x__x;
							break;
						}
					}
					if (keyBinding != null)
					{
						item2._____x_xxx_xxxxx_x_xxx = _xxxxx_x__x_x___x_xx_xx_._xxx__x____x_xxxxxx__(keyBinding);
					}
					else
					{
						item2._____x_xxx_xxxxx_x_xxx = null;
					}
					list.Add(item2);
				}
			}
		}
		return list;
	}

	private static bool __xxxx__x_x__x___xxxx__(Xwt.KeyboardKey key, Xwt.KeyboardKeyModifiers modifiers)
	{
		// Returns false, meaning the key was not handled, when the static object or its member is
		// missing.
		if (__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___ == null || __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___._x___x_x___x_xxx_x__ == null)
		{
			return false;
		}
		// Any combination that includes Shift is left to other handlers.
		if ((modifiers & Xwt.KeyboardKeyModifiers.Shift) != 0)
		{
			return false;
		}
		// This target takes precedence. If its condition holds but the key is neither Up nor Down,
		// control falls through to the second target.
		if (_xx___xxxx____xx__xxx_xx.______x_x_xx___xxx_x_xx_())
		{
			if (key.ConsoleKey == ConsoleKey.DownArrow)
			{
				// Down moves by +1 and Up by -1. Returning true marks the key as handled.
				_xx___xxxx____xx__xxx_xx.____x_xx_xx_xxx_xxx_xxx(1);
				return true;
			}
			if (key.ConsoleKey == ConsoleKey.UpArrow)
			{
				_xx___xxxx____xx__xxx_xx.____x_xx_xx_xxx_xxx_xxx(-1);
				return true;
			}
		}
		// The second target gets the same arrow handling whenever its static instance exists.
		if (WelreLio.___xxxxx___x____x_______.______xx___xxx__xx__xx.__xxxx_x___xx__xx____xx_._x___xx__x__x_xx__xxxx__ != null)
		{
			if (key.ConsoleKey == ConsoleKey.DownArrow)
			{
				WelreLio.___xxxxx___x____x_______.______xx___xxx__xx__xx.__xxxx_x___xx__xx____xx_._x___xx__x__x_xx__xxxx__.____x_xx_xx_xxx_xxx_xxx(1);
				return true;
			}
			if (key.ConsoleKey == ConsoleKey.UpArrow)
			{
				WelreLio.___xxxxx___x____x_______.______xx___xxx__xx__xx.__xxxx_x___xx__xx____xx_._x___xx__x__x_xx__xxxx__.____x_xx_xx_xxx_xxx_xxx(-1);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Recomputed on every read from DateTime.UtcNow, so the stored timestamp must also be in UTC
	/// for the difference to be correct.
	/// </summary>
	public static TimeSpan _xxxxx_xx_xx__x___xxxxxx => DateTime.UtcNow - __xx______xx__xx__xx; 
}
