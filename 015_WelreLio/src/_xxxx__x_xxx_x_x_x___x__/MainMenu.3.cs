/*
 * Builds the desktop main menu's items and merges keyboard bindings into commands. The merge
 * routine loads a default bindings file and the user's bindings file into command-to-binding maps,
 * gives each command missing from the user map any default key binding the user map lacks, then
 * saves when anything was added. Binding text is split by a regex into a device kind and a key
 * string, and the key string is split on '+' into a key name plus modifier flags. Menu building
 * dispatches on each item's kind to helpers that create plain or checkbox items, wire clicks to
 * the item's command, attach its first key binding as a shortcut, or build submenus that fill
 * themselves when opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	using __x__x____x__x___x___x = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x;
	using ____xx___x__x__xxxxxxx__ = WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.____xx___x__x__xxxxxxx__;

	public partial class MainMenu
	{
		/// <summary>
		/// Nothing happens unless the user bindings file exists. Each default binding is searched
		/// for among all user bindings by key and modifiers. If no match is found and the user map
		/// has no entry for the owning command, the binding is appended to that command's list and
		/// logged, so a command listed in the user file keeps only the user's bindings.
		/// </summary>
		public static void __xx__xxxx__x_x_x__xxx()
		{
			if (System.IO.File.Exists(_x_xx__xx__x_xxx___x_xx_._x____xxx_x__xxxxxx___._____x___x_x_xx___xx_())) {
				string userBindingsPath = _x_xx__xx__x_xxx___x_xx_._x____xxx_x__xxxxxx___._____x___x_x_xx___xx_();
				string defaultBindingsPath = _x_xx__xx__x_xxx___x_xx_._x____xxx_x__xxxxxx___.__xx___xxxxxx_x_xx__xx_x();

				// Both files go through the same loader, so defaults and user choices come back in
				// the same command-keyed shape.
				Dictionary<____xx___x__x__xxxxxxx__, IInputBinding> defaultBindings = _xxx_x___xxxx__xx_____x_(defaultBindingsPath);
				Dictionary<____xx___x__x__xxxxxxx__, IInputBinding> userBindings = _xxx_x___xxxx__xx_____x_(userBindingsPath);

				bool changed = false;
				foreach (IInputBinding defaultBinding in defaultBindings.Values) {
					_xx__x__xx_x____x_xxxx_x defaultKeyBinding = defaultBinding as _xx__x__xx_x____x_xxxx_x;

					bool found = false;
					foreach (IInputBinding value in userBindings.Values) {
						// A match needs both the key and the full modifier set to be equal: Ctrl+S
						// in the defaults matches a user Ctrl+S but not Ctrl+Shift+S.
						if (defaultKeyBinding._valleren_xx_x____ == (value as _xx__x__xx_x____x_xxxx_x)._valleren_xx_x____ && defaultKeyBinding._____xx_x_xxxx_x______x == (value as _xx__x__xx_x____x_xxxx_x)._____xx_x_xxxx_x______x) {
							found = true;
							break;
						}
					}

					if (found == false) {
						// The reverse lookup compares values by reference, so it finds the command
						// whose entry is this exact binding object from the default map.
						____xx___x__x__xxxxxxx__ command = defaultBindings.Keys.FirstOrDefault((key) => defaultBindings[key] == defaultBinding);
						// A command already present in the user map is skipped even when its user
						// bindings differ, so a user's remapping is not overridden.
						if (command != null && !userBindings.Keys.Contains(command)) {
							command.__xxx_x_xx__x____xx__x_x.Add((IInputBinding) (defaultBinding as _xx__x__xx_x____x_xxxx_x));
							____x___x_____xxx_xx__._____x_x___x_xxxxx_x_x_x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(__xx_x______xx__xx__x_xx("", "À-\u008Bi¿\\°b×ý@8jÀÅ") + command._x__xx_____x_____xx_x_x, new object[0]), 1314);
							changed = true;
						}
					}
				}

				// Both calls run only after at least one binding was added; the second one writes
				// to the user bindings path.
				if (changed) {
					_x___x_xx_xxxx_x____x_();
					_xx__xx__xx___xxx_x_x___(userBindingsPath);
				}
			}
		}

		/// <summary>
		/// replaced records whether the substitution before matching ran, so the second
		/// substitution on the extracted key string runs only in that case.
		/// </summary>
		private static IInputBinding _xxxx___xxxxxx__x__xx_xx(string bindingText)
		{
			bool replaced = false;
			if (bindingText.EndsWith(__xx_x______xx__xx__x_xx("", ";á-î¯¯1J\u0006\u000F"), StringComparison.InvariantCulture))
			{
				replaced = true;
				bindingText = bindingText.Replace(__xx_x______xx__xx__x_xx(",SH", "\tÏbË;la"), __xx_x______xx__xx__x_xx("w\u001F7", "ÏïÊÑÉüµ2G"));
			}

			// If the regex does not match, the named groups are unsuccessful and their Value is an
			// empty string, so rawKeys is empty and the text falls through to the logged null
			// return.
			Match m = _xxxxx__xxx___x_xxx_x_x.Match(bindingText);
			string rawKeys = m.Groups[__xx_x______xx__xx__x_xx("|VFX", "¯Ut®)Û")].Value;
			string keyString = m.Groups[__xx_x______xx__xx__x_xx("qOYI&", "\u000FTC\u0080")].Value;
			if (replaced)
			{
				keyString = keyString.Replace(__xx_x______xx__xx__x_xx("õ\u0099", "ÉÒùHí$j\u000B'\u008D¶"), __xx_x______xx__xx__x_xx("8G", ""));
			}

			// Only the "Keyboard" device kind is parsed, using a case-sensitive comparison; any
			// other kind is logged with its name and yields null.
			if (rawKeys == "Keyboard")
			{
				return _x_x_xx___xx_x_____x__xx(keyString);
			}

			____x___x_____xxx_xx__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(__xx_x______xx__xx__x_xx("Yù¹íµ¾Ìß\u0093Ô®¼ï·ý\u0092\u008A\u009E\u0090e(m\u007Fs@B\\^`37%9", "É»J«zjÂ"), new object[] { rawKeys }), 1348);
			return null;
		}

		/// <summary>
		/// Example: "Ctrl+Alt+Delete" splits into ["Ctrl", "Alt", "Delete"]; "Delete" is looked up
		/// as the key and Control and Alt are OR'd into the modifiers. Because empty entries are
		/// dropped, "Ctrl++" splits to just ["Ctrl"], and "Ctrl" is then looked up as the key name.
		/// </summary>
		private static _xx__x__xx_x____x_xxxx_x _x_x_xx___xx_x_____x__xx(string keyText)
		{
			_xx__x__xx_x____x_xxxx_x keyBinding = new _xx__x__xx_x____x_xxxx_x();

			string[] parts = keyText.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);

			if (parts.Length == 0)
			{
				____x___x_____xxx_xx__.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(__xx_x______xx__xx__x_xx("", "C\u0084\u0081~×l"), new object[0]), 1359);
				return null;
			}

			// The last part is the KeyboardKey name.
			string keyName = parts[parts.Length - 1];

			// SingleOrDefault returns null when no key has this configuration string and throws
			// InvalidOperationException if two keys share it.
			keyBinding._valleren_xx_x____ = KeyboardKey.AllKeys.SingleOrDefault((key) =>
			{
				return key.ConfigurationString == keyName;
			});

			if (keyBinding._valleren_xx_x____ == null)
			{
				____x___x_____xxx_xx__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(__xx_x______xx__xx__x_xx("K\u000BG\u0003§¬úé\u0081ÆÀÂ\u009D¥ë¤¸\u008C\u008E\u008AÕ\u0097ar2pDB@AU%#4*", "ÇãÄøÄr\u009A(%4¹#ñ\u0081\u001BY"), new object[] { keyName }), 1367);
				return null;
			}

			if (parts.Length > 1)
			{
				// Every part except the last is treated as a modifier. Flags are OR'd, so order
				// and repeats make no difference, and unknown names fall to the default branch and
				// are ignored.
				for (int mod = 0; mod < parts.Length - 1; ++mod)
				{
					switch (parts[mod])
					{
						case "Cmd":
							keyBinding._____xx_x_xxxx_x______x |= KeyboardKeyModifiers.Command;
							break;
						case "Ctrl":
							keyBinding._____xx_x_xxxx_x______x |= KeyboardKeyModifiers.Control;
							break;
						case "Alt":
							keyBinding._____xx_x_xxxx_x______x |= KeyboardKeyModifiers.Alt;
							break;
						case "Shift":
							keyBinding._____xx_x_xxxx_x______x |= KeyboardKeyModifiers.Shift;
							break;
						default:
							break;
					}
				}
			}
			return keyBinding;
		}

		/// <summary>
		/// Text is built in a fixed order (Alt, Shift, Command, Control) whatever order the flags
		/// were parsed in; no flags gives an empty string.
		/// </summary>
		private static string _xx_xx__xx___xxx_xxxxxx(KeyboardKeyModifiers modifiers)
		{
			string text = "";

			if (modifiers.HasFlag(KeyboardKeyModifiers.Alt)) 
				text += __xx_x______xx__xx__x_xx("\u008Eº©Ï", "îÅà:7\u009A¾Üø9\u00AD");
			if (modifiers.HasFlag(KeyboardKeyModifiers.Shift))
				text += __xx_x______xx__xx__x_xx("¤\u0096ok`0", "ûq)a;±\u007F)");
			if (modifiers.HasFlag(KeyboardKeyModifiers.Command)) 
				text += __xx_x______xx__xx__x_xx("\u0006!7q", "-_ëÌaÍ");
			if (modifiers.HasFlag(KeyboardKeyModifiers.Control)) 
				text += __xx_x______xx__xx__x_xx("\u0088¦«\u008CÌ", "\u0006ØÝ\u000F\t");

			return text;
		}

		/// <summary>
		/// Make a MenuItem for the given item
		/// and possibly add a menu shortcut.
		/// </summary>
		private static MenuItem _x_________x__xx__xx___x(__x___xx___x__x_xxxxx___ item)
		{
			// A single context tagged as the main menu is passed to every command query below, so
			// the checkbox, label, enabled, tooltip and click calls all see the same source.
			___________x_xxxxx_xx_x context = new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.MainMenu);

			bool createCheckbox = item.__x___x____x_x____xx_xx_.__x_x_____xxxxxx__xxxx__(context);
			MenuItem menu;
			if (createCheckbox)
			{
				menu = _x__xxxxx____x_xxx_x___x.______x___xxx_x_x___x___(item.__xx___x______xx_xx_xx_x(context), false);
				(menu as CheckBoxMenuItem).Checked = true;
			}
			else
			{
				menu = new MenuItem(item.__xx___x______xx_xx_xx_x(context));
			}

			// The enabled state is read once, at build time. An item that is disabled then gets no
			// click handler and stays insensitive until the menu is rebuilt.
			if (item.__x___x____x_x____xx_xx_._xxx____xxx__x_xxx_xxxx_(context))
			{
				menu.Clicked += (object sender, EventArgs e) =>
					{ item.__x___x____x_x____xx_xx_._xx____x___x___xxxx(context); };
			}
			else
			{
				menu.Sensitive = false;
			}
			string menuToolTip = item.__x___x____x_x____xx_xx_._xxxx____xxxxxxxx__x_x_(context);

			// The tooltip is set only when it adds text beyond the label.
			if (menuToolTip != menu.Label)
				menu.ToolTip = menuToolTip;

			// Only the first keyboard binding becomes the shortcut; OfType skips bindings of other
			// types, and a command with none gets no shortcut.
			_xx__x__xx_x____x_xxxx_x keyBinding = item.__x___x____x_x____xx_xx_.__xxx_x_xx__x____xx__x_x.OfType<_xx__x__xx_x____x_xxxx_x>().FirstOrDefault();
			if (keyBinding != null)
			{
				KeyShortcut shortcut = new KeyShortcut(keyBinding._valleren_xx_x____, keyBinding._____xx_x_xxxx_x______x);
				menu.Shortcut = shortcut;
			}

			return menu;
		}

		/// <summary>
		/// Returns a list because some kinds expand into several items, such as history entries or
		/// generated lists. A kind not handled by the switch gives an empty list, and helpers that
		/// return null add nothing.
		/// </summary>
		private static List<MenuItem> ___x_xxx_xx_xxxxx___xxx_(DesktopMainWindow owner, __x___xx___x__x_xxxxx___ item)
		{
			List<MenuItem> items = new List<MenuItem>();
			___________x_xxxxx_xx_x context = new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.MainMenu);
			switch (item.__x_xxx__x_x_x___xx_x)
			{
				case ____x_x__x___x___xx__x__._xxx_x__x_x__x_____x____:
					// These two command names are routed to the history builder, backward for the
					// first and forward for the second; every other command becomes a single item.
					if (item.__x___x____x_x____xx_xx_._x__xx_____x_____xx_x_x == __xx_x______xx__xx__x_xx("|$.:{\t\r\u000E\u001E", ""))
					{
						items.AddRange(__xx__xx___x_xxx__xxx(item, true));
					}
					else if (item.__x___x____x_x____xx_xx_._x__xx_____x_____xx_x_x == __xx_x______xx__xx__x_xx("", "²P#Ãø-r\"õÙ"))
					{
						items.AddRange(__xx__xx___x_xxx__xxx(item, false));
					}
					else
					{
						MenuItem menu = _x_________x__xx__xx___x(item);
						items.Add(menu);
					}
					break;	
				case ____x_x__x___x___xx__x__.__x_xxx__x_____x_x_x____:
					MenuItem notSetMenu = _xxxx_____x_x____x__xx_();
					items.Add(notSetMenu);
					break;
				case ____x_x__x___x___xx__x__._xx____x__x_xx_x___xx_x_:
					items.AddRange(__xx___xx__xx_xx_x_x_xxx());
					break;
				case ____x_x__x___x___xx__x__._____xx_xxxx___xxx___x_:
					items.AddRange(__x_x__xx_xxxxx__xx_xx_x());
					break;
				case ____x_x__x___x___xx__x__.___xx___x__xxxx____x__:
					MenuItem menu2 = new MenuItem(__xx_x______xx__xx__x_xx("", ""));
					items.Add(menu2);
					break;
				case ____x_x__x___x___xx__x__._x_x____x___x_xxxx____:
					MenuItem menu3 = __x_xxxxx____xx___x__x__(item, item.__x_xxx__x_x_x___xx_x);
					if (menu3 != null)
						items.Add(menu3);
					break;
				case ____x_x__x___x___xx__x__.__xx___xxxx_________x___:
					MenuItem menu4 = __x_xxxxx____xx___x__x__(item, item.__x_xxx__x_x_x___xx_x);
					if (menu4 != null)
						items.Add(menu4);
					break;
				case ____x_x__x___x___xx__x__._x_____x_xxx_xxx____xxx:
					MenuItem menu5 = _xxx_xxxxx_x_xxxxxx_x___(item);
					if (menu5 != null)
						items.Add(menu5);
					break;
				case ____x_x__x___x___xx__x__.___xx__x_x_xxx_x__x_x_x_:
					items.Add(__x_x_x_x_xxx_xx_xx___x_(item));
					break;
				case ____x_x__x___x___xx__x__.__xxx__x_xxxx__xxx_x_x_x:
					items.Add(__xxx_xx__xxxx__x____xxx(item));
					break;
				case ____x_x__x___x___xx__x__._xx_x_xx_x_x_xxxx___x:
					items.Add(______xxxx_x___x_xx___x_(item));
					break;
				case ____x_x__x___x___xx__x__._xxx_x__xx_x__x_xx__x:
					MenuItem menu6 = ______x___xx__xxx__xxxx_(item);
					if (menu6 != null)
						items.Add(menu6);
					break;
				case ____x_x__x___x___xx__x__.__x_xxxx_x_x__x__xxx_x_x:
					items.Add(_xx__x__x____x__xx__x__x(item));
					break;
				case ____x_x__x___x___xx__x__.__xxxx______x__x_xxx_x__:
					MenuItem menu7 = new MenuItem(item.__xx___x______xx_xx_xx_x(context))
					{
						SubMenu = new _x_xxx_xxxxx_x_xxx__()
					};

					// The GUID pairs each open registration with its close call. The close helper
					// can be reached from the Windows poll, from Closed and from Disposed, so it
					// may run more than once for one opening.
					Guid subMenuCloseGuid = Guid.NewGuid();
					menu7.SubMenu.Opening += (object sender, EventArgs e) =>
						{
							_xx______x_x__xx_x___x__(subMenuCloseGuid);
							if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
							{
								// On Windows a 250 ms timer polls IsSubMenuOpen. Returning false
								// stops it once the submenu is closed; returning true keeps it
								// polling.
								_xx_x_x______x____xx__.TimeoutInvoke(250, () =>
									{
										if (!menu7.IsSubMenuOpen)
										{
											__x__x_xx_x__xxx_xxxx_xx(subMenuCloseGuid);
											return false;
										}
										return true;
									});
							}
						};
					menu7.SubMenu.Closed += (object sender, EventArgs e) =>
						{
							__x__x_xx_x__xxx_xxxx_xx(subMenuCloseGuid);
						};
					menu7.SubMenu.Disposed += (object sender, EventArgs e) =>
						{
							__x__x_xx_x__xxx_xxxx_xx(subMenuCloseGuid);
						};

					// A placeholder item gives the submenu content before its first opening. The
					// filling handler is subscribed after the registration handler, so the items
					// are rebuilt with the owner window on each opening.
					menu7.SubMenu.Items.Add(_xxxx_____x_x____x__xx_());
					menu7.SubMenu.Opening += (object sender, EventArgs e) =>
						{
							_xx_xxxx_xx_____xxx_xx_(item, menu7.SubMenu, item.__xx__x__xxx__x___xx____, owner, true, true);
						};

					items.Add(menu7);
					break;
			}
			return items;
		}

		/// <summary>
		/// Backward entries get indices -1, -2, … in reversed list order, and forward entries get
		/// 1, 2, …. A click passes that index to the history manager and shows a notification whose
		/// text uses the entry name for index ±1 and otherwise the distance, for example "3" plus a
		/// suffix for index -3.
		/// </summary>
		private static List<MenuItem> __xx__xx___x_xxx__xxx(__x___xx___x__x_xxxxx___ item, bool backward)
		{
			List<MenuItem> items = new List<MenuItem>();
			// With no current instance there is no history, so the command's plain item is
			// returned.
			WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx historyManager = DesktopMainWindow.CurrentBrain;
			if (historyManager != null)
			{
				WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_._x_x____xxxxx__xx_xx__xx fileHistory = historyManager._xx_x___x___xxx__x_xx__();
				if (backward)
				{
					List<WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_.__x_x____x_x___xx_x__x> history = fileHistory._xxx_x_____x__x_x____x_;
					history.Reverse();
					List<MenuItem> mis = new List<MenuItem>();
					int count = -1;
					for (int i = 0; i < history.Count; ++i)
					{
						// The index is copied into a per-iteration local so each click handler
						// captures its own value; capturing count would give every handler the
						// value left after the loop.
						int index = count;
						string name = history[i].____x_xxxx_x__x___xxx__x;
						MenuItem mi = new MenuItem(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("|) 9:\u000C\r^2\u001Aìø½ÏÏÌÀ", "ÓÏRI\u0017<;KDðùj½ut"), new string[] { name }));
						mi.Clicked += (object sender, EventArgs args) =>
							{
								historyManager._xx___x___x_xx_x_x_x_x__(index);
								WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ reference = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.___xxxx_x_xx_xx_____x_x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx(":\u001BöÿòýÄ\u0086êÒÔ°å\u0087·\u0084\u0088", "$a,Åirc\u000E\u0098ü®"), new string[] { index == -1 ? name : (-index).ToString() + __xx_x______xx__xx__x_xx("L\u0012\u0019õáàøî", "") }), DesktopMainWindow.CurrentBrain.___x__x_xxxx__x__xxx__x_, DesktopMainWindow.CurrentBrain._xx_x_xx___xx____xxxxx.UserId, (WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x)3, (WelreLio._____x__x__x__xxx_______.NotificationPriority)0);

								_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(reference);
							};
						mis.Add(mi);
						count--;
					}
					// With zero or one entry only the command's own item is shown. Otherwise a
					// submenu starts with the command item in place of the first entry, followed
					// by entries from position 1 on.
					if (mis.Count <= 1)
					{
						MenuItem menu = _x_________x__xx__xx___x(item);
						items.Add(menu);
					}
					else
					{
						MenuItem menu = new MenuItem(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("", "ðó\u001FFª"), 0, false))
						{
							SubMenu = new _x_xxx_xxxxx_x_xxx__()
						};
						items.Add(menu);
						MenuItem moreRecentMenu = _x_________x__xx__xx___x(item);
						menu.SubMenu.Items.Add(moreRecentMenu);

						for (int cmw = 1; cmw < mis.Count; ++cmw)
						{
							menu.SubMenu.Items.Add(mis[cmw]);
						}
					}
				}
				else
				{
					List<WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_.__x_x____x_x___xx_x__x> history = fileHistory._____x_x_xxx_x_x_x_x_x__;
					List<MenuItem> mis = new List<MenuItem>();
					int count = 1;
					for (int i = 0; i < history.Count; ++i)
					{
						string name = history[i].____x_xxxx_x__x___xxx__x;
						MenuItem mi = new MenuItem(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("¶\u0093ifswD\tkQU7d\u0003=;\t", ""), new string[] { name }));
						// Copied per iteration for the same closure reason as in the backward
						// branch.
						int index = count;
						mi.Clicked += (object sender, EventArgs args) =>
							{
								historyManager._xx___x___x_xx_x_x_x_x__(index);
								WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ reference = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.___xxxx_x_xx_xx_____x_x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("", "È3»ÇWÀ\n¹\u009E-ue¥\tb\u001Bþ\u0004"), new string[] { index == 1 ? name : index.ToString() + __xx_x______xx__xx__x_xx(":@K[_R*8", "") }), DesktopMainWindow.CurrentBrain.___x__x_xxxx__x__xxx__x_, DesktopMainWindow.CurrentBrain._xx_x_xx___xx____xxxxx.UserId, (WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x)3, (WelreLio._____x__x__x__xxx_______.NotificationPriority)0);

								_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(reference);
							};
						mis.Add(mi);
						count++;
					}
					// Same layout rule as the backward branch: the first forward entry is
					// represented by the command item itself.
					if (mis.Count <= 1)
					{
						MenuItem menu = _x_________x__xx__xx___x(item);
						items.Add(menu);
					}
					else
					{
						MenuItem menu = new MenuItem(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("7äæú¸ÏÁÏÝ", "¼ü!\u009Fì\u001DL~§"), 0, false))
						{
							SubMenu = new _x_xxx_xxxxx_x_xxx__()
						};
						items.Add(menu);
						MenuItem moreRecentMenu = _x_________x__xx__xx___x(item);
						menu.SubMenu.Items.Add(moreRecentMenu);

						for (int cmw = 1; cmw < mis.Count; ++cmw)
						{
							menu.SubMenu.Items.Add(mis[cmw]);
						}
					}
				}
			}
			else
			{
				items.Add(_x_________x__xx__xx___x(item));
			}
			return items;
		}
	}
}
