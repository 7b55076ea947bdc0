/*
 * Keeps the user's key bindings in step with the defaults, and turns command-bearing items into
 * Xwt menu items. _____xxxxxxxxx__xxxx__ reads both binding files with ___xx_x___x___x__xxx__x_,
 * adds each default shortcut whose command has no binding in the settings, and saves only if
 * something was added. Binding text goes through _x_x_xxx__x_x____xxx___x, which accepts only the
 * keyboard device and passes the key part to ___xxx__x___xxx__x__xx to split into modifiers and a
 * final key. _x_x____xx__xx__xx__xx_x chooses by an item's kind how many menu items it yields. It
 * uses _xx___x___x____xx__x___x for a single command item and _x_xx_x__x__________x_xx for history
 * lists, which fold extra entries into a submenu.
 */
using Xwt;

using WelreLio.____xxxxx_______x_x_xx._xx_xxx_xx___x_x__;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using System.IO;
using WelreLio._x_x__xxx_x____xxx_x_xx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public partial class _xx__xx_x__x___xx__xxx
	{
		/// <summary>
		/// Does nothing unless the settings file exists, so no settings file is created from the
		/// defaults here.
		/// </summary>
		public static void _____xxxxxxxxx__xxxx__()
        {
            if (File.Exists(_xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._xx_x_x__x_xx_x__xxx_xx_()))
            {
                var settingsPath = _xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._xx_x_x__x_xx_x__xxx_xx_();
                var defaultsPath = _xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._xxxx_xxxxx__xxxxxx_x__x();
                // Both files go through the same reader. The resulting dictionaries are keyed by
                // command objects, whose binding collections are changed further down.
                var defaultBindings = ___xx_x___x___x__xxx__x_(defaultsPath);
                var currentBindings = ___xx_x___x___x__xxx__x_(settingsPath);
                var changed = false;
                // A default counts as present when any current binding has the same key and the
                // same modifier flags, whichever command owns it. For example, a default Ctrl+S is
                // skipped when any command in the settings already uses Ctrl+S.
                foreach (var defaultBinding in defaultBindings.Values)
                {
                    var defaultShortcut = defaultBinding as _x____xxxx_xxx_x_xx_x___;
                    var found = false;
                    foreach (var binding in currentBindings.Values)
                    {
                        if (defaultShortcut._x__xx_____xx_x_x_____ == (binding as _x____xxxx_xxx_x_xx_x___)._x__xx_____xx_x_x_____ && defaultShortcut.__xx_x__x_____xxxx__x_x == (binding as _x____xxxx_xxx_x_xx_x___).__xx_x__x_____xxxx__x_x)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        // The defaults dictionary is searched by value to find the command that
                        // owns this binding. If several keys hold an equal value, the first one
                        // wins; if none does, the binding is skipped.
                        var command = defaultBindings.Keys.FirstOrDefault(key => defaultBindings[key] == defaultBinding);
                        if (command != null)
                        {
                            // Only commands that have no entry at all in the settings get the
                            // default. A command that the user rebound to another shortcut keeps
                            // that choice.
                            if (!currentBindings.Keys.Contains(command))
                            {
                                // The shortcut is added to the command's own binding collection.
                                // The command's __x__x__xxx___xxxxxx_x__ is appended to a
                                // formatted string and passed, with 1314, to
                                // ___x_x__x____xxxxxxx___x.
                                command.____x__xxxx__xx_x___x_x.Add(defaultBinding as _x____xxxx_xxx_x_xx_x___);
                                ___x_x__x____xxxxxxx___x._x_x__xxx_xx_xx_xx__x_x(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__xxxx__x___x___x_______("ºgnt|?MHMY-(\"3~\u000C\u0002\u0003\u000Fõ¨íÿóÀÂÜÞà¡¡§ü", "") + command.__x__x__xxx___xxxxxx_x__, System.Array.Empty<object>()), 1314);
                                changed = true;
                            }
                        }
                    }
                }

                // Saving happens once, after the loop, and only if at least one default was added.
                // _x___x_x_xx__x___xxxx_ runs first, then the result is written back to the path
                // it was read from.
                if (changed)
                {
                    _x___x_x_xx__x___xxxx_();
                    _x_xx_x__xx_xx_x_______x(settingsPath);
                }
            }
        }

		/// <summary>
		/// Splits the text into device and key groups with _x___x_x_xxxxxxx_xxxxxx. If the text
		/// ends with a given suffix, one substring is swapped before matching and another is
		/// swapped in the key group afterwards. Only the device "Keyboard" yields a binding; any
		/// other device is passed with 1348 to ___x_x__x____xxxxxxx___x, and null is returned.
		/// </summary>
		static IInputBinding _x_x_xxx__x_x____xxx___x(string bindingText)
		{
			bool hasSuffix = false;
			if (bindingText.EndsWith(__xxxx__x___x___x_______("Ì³¨", ""), System.StringComparison.InvariantCulture))
			{
				hasSuffix = true;
				bindingText = bindingText.Replace(__xxxx__x___x___x_______("^!Þ", ""), __xxxx__x___x___x_______("\u0001Me", ""));
			}
			var match = _x___x_x_xxxxxxx_xxxxxx.Match(bindingText);
			var device = match.Groups[__xxxx__x___x___x_______("wSA]", "\\\u0015T]\u009FTCE")].Value;
			var keys = match.Groups[__xxxx__x___x___x_______("¯`dzs", "\u0012\u000Fk@e\u0010\u0006 %n")].Value;
			if (hasSuffix)
			{
				keys = keys.Replace(__xxxx__x___x___x_______("¿ç", ""), __xxxx__x___x___x_______("\u0010\u001F", "«nÀ`9{#"));
			}

			// The comparison is ordinal and case-sensitive, so "keyboard" or "KEYBOARD" takes the
			// else branch and gives null.
			if (device == "Keyboard")
			{
				return ___xxx__x___xxx__x__xx(keys);
			}
			else
			{
				___x_x__x____xxxxxxx___x._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__xxxx__x___x___x_______("\u00199y-u~\u000C\u001FS\u0014îü¯÷½ÒÊÞÐ¤ç¬¼²\u0087\u0083\u009F\u009F swey", "\u0010+L³íyA"), new object[] { device }), 1348);
				return null;
			}
		}
		/// <summary>
		/// Splits on '+' and drops empty pieces. The last piece is the key and every earlier piece
		/// is a modifier. For example, "Ctrl+Shift+F5" gives Ctrl, Shift and F5: the key whose
		/// ConfigurationString is "F5" is looked up, then Control and Shift are OR-ed into the
		/// flags.
		/// </summary>
		static _x____xxxx_xxx_x_xx_x___ ___xxx__x___xxx__x__xx(string shortcutText)
		{
			var shortcut = new _x____xxxx_xxx_x_xx_x___();
			string[] parts = shortcutText.Split(new char[] { '+' }, System.StringSplitOptions.RemoveEmptyEntries);
			// An empty string, or one made only of '+' such as "++", leaves no pieces. The problem
			// is passed on with 1359 and null is returned.
			if (parts.Length == 0)
			{
				___x_x__x____xxxxxxx___x.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__xxxx__x___x___x_______("ìü¹·Ë¸ÚÆ^^p%qb.қϦԬ˦ʹ@Î", "Vvõ!V³ø\u0080\u0014þbmã»[v²g8"), System.Array.Empty<object>()), 1359);
				return null;
			}
			string keyName = parts[parts.Length - 1];

			// SingleOrDefault throws if two keys share a configuration string. With no match the
			// result is null, which is handled below.
			shortcut._x__xx_____xx_x_x_____ = Xwt.KeyboardKey.AllKeys.SingleOrDefault(key =>key.ConfigurationString == keyName);

            if (shortcut._x__xx_____xx_x_x_____ == null)
            {
                ___x_x__x____xxxxxxx___x._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__xxxx__x___x___x_______("\u009E¸ú¬úÿ\u008F\u009EÔ\u0095l~1y?PLXR&i;2'E\u0005\u0017\u001FïüæðôÁÙ", "á$tB@&È0U~\u0016["), new object[] { keyName }), 1367);
                return null;
            }
            if (parts.Length > 1)
            {
                // The switch is case-sensitive. Unknown names such as "ctrl" or "Win" fall through
                // and are ignored, and a repeated name changes nothing because the flags are
                // OR-ed.
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    switch (parts[i])
                    {
                        case "Cmd":
                            shortcut.__xx_x__x_____xxxx__x_x |= Xwt.KeyboardKeyModifiers.Command;
                            break;
                        case "Ctrl":
                            shortcut.__xx_x__x_____xxxx__x_x |= Xwt.KeyboardKeyModifiers.Control;
                            break;
                        case "Alt":
                            shortcut.__xx_x__x_____xxxx__x_x |= Xwt.KeyboardKeyModifiers.Alt;
                            break;
                        case "Shift":
                            shortcut.__xx_x__x_____xxxx__x_x |= Xwt.KeyboardKeyModifiers.Shift;
                            break;
                    }
                }
            }
            return shortcut;
        }

        /// <summary>
        /// Appends one fixed piece per set flag, in the order Alt, Shift, Command, Control,
        /// whatever order the flags were set in. With no flags the result is empty.
        /// </summary>
        static string __xx_xx_xxxxxxx________(Xwt.KeyboardKeyModifiers modifiers)
        {
            var text = "";
            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Alt))
            {
                text += __xxxx__x___x___x_______("=ïþº", "<\u0096ËÝ¸o");
            }
            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Shift))
            {
                text += __xxxx__x___x___x_______("55[:3", "\u0010\u000B_åi");
            }
            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Command))
            {
                text += __xxxx__x___x___x_______("Adt<", "\tç\u0006\u000BÎùX\u009Ao");
            }
            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Control))
            {
                text += __xxxx__x___x___x_______("WoPE\u001B", "ràîÑÜ;");
            }
            return text;
        }

        /// <summary>
        /// Builds one menu item, with the command checked in a new _x_xx_x___x____x___x___ context.
        /// When _xxxx_xx_xx___x________ holds, the item comes from _x_x__xx__x_xxx__x_x_x_x and is
        /// cast to CheckBoxMenuItem to be checked. That factory must return a check box item here,
        /// or the cast gives null before Checked is set.
        /// </summary>
        static Xwt.MenuItem _xx___x___x____xx__x___x(____x_x_x_x_xxxxx___x_x_ item)
        {
            var menuContext = new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.____x_xx_x____x_______);
            Xwt.MenuItem menuItem;
            if (item.__xxx____xxx_xxx______._xxxx_xx_xx___x________(menuContext))
            {
                menuItem = _x_x__xx__x_xxx__x_x_x_x._xx_xxx__xxxxx___x___x(item.__x____xxxxxx__xxx_____x(menuContext), false);
                ((menuItem as Xwt.CheckBoxMenuItem)).Checked = true;
            }
            else
            {
			    menuItem = new Xwt.MenuItem(item.__x____xxxxxx__xxx_____x(menuContext));
            }
            // The command's state is checked once, when the menu is built, not at click time. A
            // command that cannot run still appears, but disabled. The click handler reuses the
            // same context object.
            if (item.__xxx____xxx_xxx______._xx______xx____x___xxxxx(menuContext))
            {
                menuItem.Clicked += (sender, e) =>
                {
                item.__xxx____xxx_xxx______._____xx_____x_____x_x__x(menuContext);
                };
            }
            else
            {
                menuItem.Sensitive = false;
            }

            // The tooltip is set only when it differs from the label, so a tooltip that just
            // repeats the label is not shown.
            var tooltip = item.__xxx____xxx_xxx______._xxxxxxx__xxx_x___xxxx__(menuContext);
            if (tooltip != menuItem.Label)
            {
                menuItem.ToolTip = tooltip;
            }

            // OfType keeps only keyboard shortcuts, and only the first of those is shown on the
            // item; any further shortcuts are ignored.
            var shortcut = item.__xxx____xxx_xxx______.____x__xxxx__xx_x___x_x.OfType<_x____xxxx_xxx_x_xx_x___>().FirstOrDefault();
            if (shortcut != null)
            {
                Xwt.KeyShortcut keyShortcut = new Xwt.KeyShortcut(shortcut._x__xx_____xx_x_x_____, shortcut.__xx_x__x_____xxxx__x_x);
                menuItem.Shortcut = keyShortcut;
            }
            return menuItem;
        }

        /// <summary>
        /// Returns the menu items one item contributes: none when an optional builder gives null,
        /// one, or several from the history builders. A kind that matches no case gives an empty
        /// list. controller is used only for submenus.
        /// </summary>
        static List<Xwt.MenuItem> _x_x____xx__xx__xx__xx_x(__x___x_x__xxxx_xx_x___x controller, ____x_x_x_x_xxxxx___x_x_ item)
        {
            var items = new List<Xwt.MenuItem>();
            var menuContext = new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.____x_xx_x____x_______);
            Xwt.MenuItem menuItem;
            switch (item._x_xxxxx_x_xx_x__x_xxxxx)
            {
                case _xxx__x_x_xxxx__x___x___._x_x_xxxxxxx___xxxxx_x:
                    // Two specific command names go to the history builder, one with backward true
                    // and one with false. Every other command becomes a single plain item.
                    if (item.__xxx____xxx_xxx______.__x__x__xxx___xxxxxx_x__ == __xxxx__x___x___x_______("^F@D\u0019k+(<", "ÑÓ,IFÝ¯Ã\u009B\u0007¦"))
                    {
                        items.AddRange(_x_xx_x__x__________x_xx(item, true));
                    }
                    else if (item.__xxx____xxx_xxx______.__x__x__xxx___xxxxxx_x__ == __xxxx__x___x___x_______("âäóàúÎâÆíÆÓ", "|&\u009A\u0095«"))
                    {
                        items.AddRange(_x_xx_x__x__________x_xx(item, false));
                    }
                    else
                    {
                        menuItem = _xx___x___x____xx__x___x(item);
                        items.Add(menuItem);
                    }
                    break;
                case _xxx__x_x_xxxx__x___x___._xxx_xx____xx_x__x__x__:
                    menuItem = _xx_x__xxx_xx__xx_xx_x_x();
                    items.Add(menuItem);
                    break;
                case _xxx__x_x_xxxx__x___x___.___x__xxx__x____x_xxx:
                    items.AddRange(_x_x_xxx_xxxxx__xx_xxxxx());
                    break;
                case _xxx__x_x_xxxx__x___x___.__x_xx__xxx_xx___x__x_:
                    items.AddRange(______xxxxx_x__x_x_x___x());
                    break;
                case _xxx__x_x_xxxx__x___x___._x____xxx_x_xx_x__x_xx:
                    menuItem = new Xwt.MenuItem(__xxxx__x___x___x_______("Wa\u007F\u0002\r\u0001\u0002}&930ÎÔ®ÙÕðþÌ", "\u0008\u0097*b\u0089ò8J]û78R"));
                    items.Add(menuItem);
                    break;
                case _xxx__x_x_xxxx__x___x___.__xx_xxx_x_____xxx__xxxx:
                    // These two kinds share __x__x_xx_x_xx___x_x and pass the item's kind along. A
                    // null result adds nothing.
                    Xwt.MenuItem firstItem = __x__x_xx_x_xx___x_x(item, item._x_xxxxx_x_xx_x__x_xxxxx);
                    if (firstItem != null)
                    {
                        items.Add(firstItem);
                    }
                    break;
                case _xxx__x_x_xxxx__x___x___.___xxx__xx___xx_xx__x___:
                    var secondItem = __x__x_xx_x_xx___x_x(item, item._x_xxxxx_x_xx_x__x_xxxxx);
                    if (secondItem != null)
                    {
                        items.Add(secondItem);
                    }
                    break;
                case _xxx__x_x_xxxx__x___x___._xxxx_x_xx_xx_xxx__x_x_x:
                    var optionalItem = ____xx_xx___xxxxx___x_x(item);
                    if (optionalItem != null)
                    {
                        items.Add(optionalItem);
                    }
                    break;
                case _xxx__x_x_xxxx__x___x___.__xxx_xxxx_x_x___xx_x:
                    items.Add(____x__xxx__x_x_x__x_xx_(item));
                    break;
                case _xxx__x_x_xxxx__x___x___.__xx_xxx___x_xxxx__xxxx:
                    items.Add(_xxx_xx__xxxxx_xx_xxx__x(item));
                    break;
                case _xxx__x_x_xxxx__x___x___._x______x_xx___x_x_x____:
                    items.Add(_xx__x_xxx__x____x___xxx(item));
                    break;
                case _xxx__x_x_xxxx__x___x___._x_x______xx_x__x__x_x__:
                    var extraItem = ___x_x_x___x______xx(item);
                    if (extraItem != null)
                    {
                        items.Add(extraItem);
                    }
                    break;
                case _xxx__x_x_xxxx__x___x___._____x_xxxx_x___x_x__x__:
                    items.Add(____xxxx_x_x_______xxxxx(item));
                    break;
                // The submenu is filled when opened. It starts with one item from
                // _xx_x__xxx_xx__xx_xx_x_x, so it has an entry before it is first opened. Each
                // Opening calls ____xxx_xx_x__xx__xxx___ with the item's children and the
                // controller.
                case _xxx__x_x_xxxx__x___x___._x___x_xxxx____x__x__x:
                    menuItem = new Xwt.MenuItem(item.__x____xxxxxx__xxx_____x(menuContext));
                    menuItem.SubMenu = new ___x__xx__x____x_x__xxx_();
                    // A new Guid per submenu instance links each ____xxxxx___x_xx____x_x call to
                    // the matching _xx_xxxxx___xx_x_xxxxxx calls.
                    var menuId = System.Guid.NewGuid();

                    {
                        menuItem.SubMenu.Opening += (sender, e) =>
                        {
                            ____xxxxx___x_xx____x_x(menuId);
                            // On Windows, a repeating callback with interval 250 checks
                            // IsSubMenuOpen. Once the submenu is shut, it calls
                            // _xx_xxxxx___xx_x_xxxxxx and returns false; while the submenu is open
                            // it returns true.
                            if (___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows)
                            {
                                __x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(250, () =>
                                {
                                    if (!menuItem.IsSubMenuOpen)
                                    {
                                        _xx_xxxxx___xx_x_xxxxxx(menuId);
                                        return false;
                                    }
                                    return true;
                                });
                            }
                        };
                        // Closed and Disposed both call the same handler with the same id. For one
                        // opening it may therefore run more than once, and on Windows the timer
                        // can add another call.
                        menuItem.SubMenu.Closed += (sender, e) =>
                        {
                            _xx_xxxxx___xx_x_xxxxxx(menuId);
                        };
                        menuItem.SubMenu.Disposed += (sender, e) =>
                        {
                            _xx_xxxxx___xx_x_xxxxxx(menuId);
                        };
                    }

                    menuItem.SubMenu.Items.Add(_xx_x__xxx_xx__xx_xx_x_x());
                    // Handlers run in the order they were added, so on each opening
                    // ____xxxxx___x_xx____x_x runs before the children are rebuilt.
                    menuItem.SubMenu.Opening += (sender, e) =>
                    {
                        ____xxx_xx_x__xx__xxx___(item, menuItem.SubMenu, item._xxxxxxx_x__x_x__xx_x_, controller, true, true);
                    };
                    items.Add(menuItem);
                    break;

            }
            return items;
        }

        /// <summary>
        /// Builds entries from a history snapshot in one direction. Backward entries are reversed
        /// and get offsets -1, -2 and so on, so the snapshot's last entry gets -1. Forward entries
        /// keep their order and get 1, 2 and so on. A click passes the offset to
        /// history._x__xxxx__x_xx_xxx____, then hands a message to ____xx_x__xx__x_xxxxx___.
        /// </summary>
        static List<Xwt.MenuItem> _x_xx_x__x__________x_xx(____x_x_x_x_xxxxx___x_x_ item, bool backward)
        {
            var items = new List<Xwt.MenuItem>();
            var history = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx;
            if (history != null)
            {
                var snapshot = history._xx_xxx_xxxx___x_xx_x__x();
                if (backward)
                {
                    var entries = snapshot._xx_x_x_x_x_x__x_x_xxxxx;
                    entries.Reverse();

                    var entryItems = new List<Xwt.MenuItem>();
                    int offset = -1;
                    for (int i = 0; i < entries.Count; i++)
                    {
                        // offset is copied into a new local on each pass, so each handler keeps
                        // its own step. If the handlers captured offset itself, they would all see
                        // its final value.
                        int captured = offset;
                        var name = entries[i].____xxx____xx_x___xx_xx_;
                        var entryItem = new Xwt.MenuItem(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("\u0005\"96\u0003\u0007\u0014Y;áåç´ôÆËÙ", ""), name));
                        entryItem.Clicked += (sender, args) =>
                        {
                            history._x__xxxx__x_xx_xxx____(captured);

                            // One step (-1) shows the entry's name. Otherwise the step count, made
                            // positive, is followed by a fixed text. For example, the third entry
                            // has captured -3 and shows "3" plus that text.
                            var message = ___xx_xxx_________xx_x__._xxx_x___________x__x__x._x___x_x_xxx__x__xx___(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("£õþÿÿíâÇÚÍôÎÃÏë©ì§çºÊòú³ ", "uQÁY_jû\u0092üÂ"), captured == -1 ? name : (-captured).ToString() + __xxxx__x___x___x_______("!s\u007Ft", "½q^+\u0007RÐ\u0086úâÓ\u001AÏ7}\\Êq")), __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx.__x_x_xxxx_xxx_xx__x_xx, __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx._xxx_x_____xxxx_x__xx_xx.__x___x_xx_x_x__xxxxx__, ___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx.___x_xx_x_x____xx_x, default(___xx_xxx_________xx_x__._____xxxx_x_x_xx__xxx));
                            _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(message);
                        };
                        entryItems.Add(entryItem);
                        offset--;
                    }
                    // With zero or one entries, only the plain item is returned. Otherwise the
                    // result is a parent item whose submenu starts with the plain item and lists
                    // entries from the second one on. The first entry is never added, and the
                    // plain item takes its place at the top.
                    if (entryItems.Count <= 1)
                    {
                        var defaultItem = _xx___x___x____xx__x___x(item);
                        items.Add(defaultItem);
                    }
                    else
                    {
                        var parentItem = new Xwt.MenuItem(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("(\t\u001D\u000F¯Ýáòò", "\u0093B\u0082\r"), 0, false));
                        items.Add(parentItem);
                        parentItem.SubMenu = new ___x__xx__x____x_x__xxx_();
                        var defaultItem = _xx___x___x____xx__x___x(item);
                        parentItem.SubMenu.Items.Add(defaultItem);
                        for (int j = 1; j < entryItems.Count; j++)
                        {
                            parentItem.SubMenu.Items.Add(entryItems[j]);
                        }
                    }
                }
                else
                {

                    var entries = snapshot._xxx_x__xxxx_x_xxxx___x_;
                    var entryItems = new List<Xwt.MenuItem>();
                    // Forward offsets start at 1 and count up, and the entries are not reversed.
                    int offset = 1;
                    for (int i = 0; i < entries.Count; i++)
                    {
                        var name = entries[i].____xxx____xx_x___xx_xx_;
                        Xwt.MenuItem entryItem = new Xwt.MenuItem(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("ýª¡¾»\u008F\u008CÁ³\u0099lx=HDL@", "â\u0096¤\u00A0\u001B\u0083"), name));

                        // Copied per pass for the same closure reason as in the backward branch.
                        int captured = offset;
                        entryItem.Clicked += (sender, args) =>
                        {
                            history._x__xxxx__x_xx_xxx____(captured);
                            // Here one step is 1 and shows the entry's name. For example, the
                            // entry at index 2 has captured 3 and shows "3" plus a fixed text.
                            var message = ___xx_xxx_________xx_x__._xxx_x___________x__x__x._x___x_x_xxx__x__xx___(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("òË¨­£ÌÈÉ", "أ¤ØÇë¤"), captured == 1 ? name : captured.ToString() + __xxxx__x___x___x_______("!ilbtKEA", "P½\u001FÓ4ðú")), __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx.__x_x_xxxx_xxx_xx__x_xx, __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx._xxx_x_____xxxx_x__xx_xx.__x___x_xx_x_x__xxxxx__, ___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx.___x_xx_x_x____xx_x, default(___xx_xxx_________xx_x__._____xxxx_x_x_xx__xxx));
                            _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(message);
                        };
                        entryItems.Add(entryItem);
                        offset++;
                    }
                    // Folded the same way as the backward branch: a parent item is used only with
                    // two or more entries.
                    if (entryItems.Count <= 1)
                    {
                        var defaultItem = _xx___x___x____xx__x___x(item);
                        items.Add(defaultItem);
                    }
                    else
                    {
                        var parentItem = new Xwt.MenuItem(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("Ìíáã³öÎÖÖ", "H>-Í¢×Tð,"), 0, false));
                        items.Add(parentItem);
                        parentItem.SubMenu = new ___x__xx__x____x_x__xxx_();
                        var defaultItem = _xx___x___x____xx__x___x(item);
                        parentItem.SubMenu.Items.Add(defaultItem);
                        for (int j = 1; j < entryItems.Count; j++)
                        {
                            parentItem.SubMenu.Items.Add(entryItems[j]);
                        }
                    }
                }
            }
            else
            {
                // Without a history object, no entries are built and only the plain item is
                // returned.
                items.Add(_xx___x___x____xx__x___x(item));
            }
            return items;
        }
    }
}
