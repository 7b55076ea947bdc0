/*
 * Static helpers of a partial class that build Xwt context submenus for the current selection held
 * by the object in `__x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x`, search a command
 * collection by regex, route Up and Down arrow keys, and report elapsed time. Each menu item is
 * built disabled when `_x_x__xx_x__xxx_xxx____x(true)` fails, and its click handler checks the
 * same method again with false before acting on a fresh list of the selected ids. The first
 * submenu also works out whether all selected items share one type id and hands that id on, so
 * type-specific entries are added only for a uniform selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xx_xx_x__xx______x____x;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class __xxx_x__xx_x_x__xx_xx__
    {
        /// <summary>
        /// Uses the focused item as the reference when it is non-null and its Id is among the
        /// selected ids; otherwise it uses the first selected id, so at least one selected id must
        /// exist in that case because index 0 is read. Any other selected id that cannot be
        /// resolved locally, or that resolves to a different type, resets the common type id to
        /// Guid.Empty.
        /// </summary>
        private static MenuItem ___x____x_x___xx__xxxxx_(_xxx___xx_____xx context)
        {
            MenuItem menu = new MenuItem(_x___xx__x_____x__xxxxxx.GetText(_xxx_x___xxx__x__xx("Khzn\u000CzU[[&8:5\u000F<\u0016\u0006\u0018", ""), 0, false));
            menu.SubMenu = new _x_x___x_xxx__x_x_x__x_x();
            var brain = __x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x;
            Guid commonTypeId = Guid.Empty;
            Guid referenceId;
            // If all selected items are of the same type, offer the entries specific to that type
            if (brain.__x_x__x_x_xxx_x_x_xx_x_.__xxxxx__xx__xx_xx__x__x != null && brain.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_.Contains(((__xxx__xx_xxxxxxxxx_____)brain.__x_x__x_x_xxx_x_x_xx_x_.__xxxxx__xx__xx_xx__x__x).Id))
            {
                // A null TypeId becomes Guid.Empty, which later disables the type-specific
                // entries.
                commonTypeId = brain.__x_x__x_x_xxx_x_x_xx_x_.__xxxxx__xx__xx_xx__x__x.TypeId ?? Guid.Empty;
                referenceId = ((__xxx__xx_xxxxxxxxx_____)brain.__x_x__x_x_xxx_x_x_xx_x_.__xxxxx__xx__xx_xx__x__x).Id;
            }
            else
            {
                ____x___x___xxxxxx_x_x_._x__x_xxx__x_x___x_x___ thought = null;
                // The lookup uses the Local scope. If it fails, commonTypeId stays empty.
                if (brain.__x_x__x_x_xxx_x_x_xx_x_.__x___x_x____x_xx___x_x_(brain.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_[0], out thought, ____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x.Local))
                {
                    commonTypeId = thought.__xxx_x__x__x_x_x_x_x_.TypeId ?? Guid.Empty;
                }
                // The reference id is set even when the lookup failed, so the loop below can skip
                // it.
                referenceId = brain.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_[0];
            }
            if (commonTypeId != Guid.Empty)
            {
                foreach (Guid selectedId in brain.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_)
                {
                    // The reference is skipped because its type was already taken. Example: with A
                    // as the reference of type T, a B of type T continues, while a C of type U
                    // clears the id.
                    if (selectedId != referenceId)
                    {
                        ____x___x___xxxxxx_x_x_._x__x_xxx__x_x___x_x___ otherThought = null;
                        // An id that cannot be resolved locally clears the common type, just as a
                        // different type does.
                        if (brain.__x_x__x_x_xxx_x_x_xx_x_.__x___x_x____x_xx___x_x_(selectedId, out otherThought, ____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x.Local) && otherThought.__xxx_x__x__x_x_x_x_x_.TypeId == commonTypeId){
                            continue;
                        }
                        commonTypeId = Guid.Empty;
                        break;  //breaking is superfluous, but like this does not look odd
                    }
                }
            }
            MenuItem actionItem = new MenuItem(_xxx_x___xxx__x__xx("ÓãàâÒÌÔ", "\u000EKù3´4xÁSd\u0008"));
            // This call with true only sets the visual Sensitive state. The click handler does not
            // rely on it and checks again with false.
            if (!brain._x_x__xx_x__xxx_xxx____x(true))
            {
                actionItem.Sensitive = false;
            }
            actionItem.Clicked += delegate(object sender, EventArgs e)
            {
                if (brain._x_x__xx_x__xxx_xxx____x(false))
                {
                    // ToList copies the selected ids at click time, so the call receives the
                    // selection as it is when clicked.
                    brain.__xx____xx__x_x_____x_(brain.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_.ToList());
                }
            };
            // Applies the dark-theme adjustment before the item is added.
            ___x____x_____xxx_xxx(actionItem);
            menu.SubMenu.Items.Add(actionItem);


            MenuItem dialogItem = new MenuItem(_x___xx__x_____x__xxxxxx.GetText(_xxx_x___xxx__x__xx("\u0008)=/O&\n\u0001)ýû÷", "ê\u0096çÛ¥"), 0, false));
            if (!brain._x_x__xx_x__xxx_xxx____x(true))
            {
                dialogItem.Sensitive = false;
            }
            dialogItem.Clicked += delegate(object sender, EventArgs e)
            {
                if (brain._x_x__xx_x__xxx_xxx____x(false))
                {
                    // The dialog receives a copy of the selected ids together with three static
                    // values, and is then shown by the call below.
                    ____x___x_x________xxx_ dialog = new ____x___x_x________xxx_
                        (
                            __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__,
                            brain.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_.ToList(),
                            _x___x_x__x__xxxx_x_xxx_.___x_x_x_xxxxxx__xx______,
                            _xxx_xxxxxx_x__xx_x_x_x._xx_x___x_x_x__xxxxx__x
                        );
                    dialog.__x_xx__xx__xxxxxxx_x___();
                }
            };
            ___x____x_____xxx_xxx(dialogItem);
            menu.SubMenu.Items.Add(dialogItem);
            menu.SubMenu.Items.Add(_x_x_xx____x__xx__x_xx_());
            var settings = brain._xx__xxx_xxxx___x_x__xx();
            // Passes the computed common type id, which is Guid.Empty for a mixed or unresolved
            // selection, along with level 0 and true.
            _xx_xx_xx_x__x_x___(menu, settings._x__xxx_xx_x_xx____x_xx_._xxx___xxx_xxx_x______xx, 0, commonTypeId, true);
            return menu;
        }
        /// <summary>
        /// Does nothing unless IsDarkTheme is set. Otherwise it passes the item to the platform
        /// object with a value built by `_xxx_x___xxx__x__xx`.
        /// </summary>
        public static void ___x____x_____xxx_xxx(MenuItem item)
        {
            if (_xxxxx_____x_xxxx___x.IsDarkTheme)
            {
                _xxxxx_____x_xxxx___x.Platform.___x__xx____xx___x_____x(item, _xxx_x___xxx__x__xx("", ""));
            }
        }
        /// <summary>
        /// Builds a submenu with two items that call the same brain method on the selected ids,
        /// differing only in the integer argument: 1 for the first item and 0 for the second. Both
        /// use the same guard pattern as the other menu.
        /// </summary>
        private static MenuItem ____xxx____xxxx__x_x_x_x(_xxx___xx_____xx context)
        {
            MenuItem menu = new MenuItem(_x___xx__x_____x__xxxxxx.GetText(_xxx_x___xxx__x__xx("|]Q3c\u0007>\u000E\u000C\u0013\u0003\u0017êâÃèÈÞÎÕÄ", "\u000C¦r\u000CÐx\u0010\u0017é"), 0, false)){ SubMenu = new _x_x___x_xxx__x_x_x__x_x()};
            var brain = __x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x;
            MenuItem firstItem = new MenuItem(_x___xx__x_____x__xxxxxx.GetText(_xxx_x___xxx__x__xx("\u000746*H \u0015\u0010çÙâþèÄØÖ", "\u009Aç\u000B¼Òç"), 0, false));
            if (!brain._x_x__xx_x__xxx_xxx____x(true))
            {
                firstItem.Sensitive = false;
            }
            firstItem.Clicked += delegate(object sender, EventArgs e)
            {
                if (brain._x_x__xx_x__xxx_xxx____x(false))
                {
                    brain._xxx_x_xx_x_x_x__xxx___(brain.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_.ToList(), 1);
                }
            };
            ___x____x_____xxx_xxx(firstItem);
            menu.SubMenu.Items.Add(firstItem);
            MenuItem secondItem = new MenuItem(_x___xx__x_____x__xxxxxx.GetText(_xxx_x___xxx__x__xx("s \"&t,\t\u0004\u0013-ñéþðÃ", "<¾Ùi\"\"\u0016\u001C½>l¼Á"), 0, false));
            if (!brain._x_x__xx_x__xxx_xxx____x(true))
            {
                secondItem.Sensitive = false;
            }
            secondItem.Clicked += delegate(object sender, EventArgs e)
            {
                if (brain._x_x__xx_x__xxx_xxx____x(false))
                {
                    brain._xxx_x_xx_x_x_x__xxx___(brain.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_.ToList(), 0);
                }
            };
            ___x____x_____xxx_xxx(secondItem);
            menu.SubMenu.Items.Add(secondItem);
            return menu;
        }
        /// <summary>
        /// Returns one entry per enabled command whose name matches the pattern formed from
        /// `__x__x_x__xx_x___xx__xx` followed by searchText. Matching ignores case, and a new
        /// compiled Regex is built on every call. The result is empty when nothing matches.
        /// </summary>
        public static List<_xx___xxxx_xxx_x___xx_x> __xx__xx_x__xx___x___xx(string searchText)
        {
            List<_xx___xxxx_xxx_x___xx_x> results = new List<_xx___xxxx_xxx_x___xx_x>();
            Regex regex = new Regex(__x__x_x__xx_x___xx__xx + searchText, RegexOptions.Compiled | RegexOptions.IgnoreCase);
            foreach (___x__xxx___x_x___x__x_x._xxxxxxx_x__xxxx___xx command in _____x_xxxxxxxxxx___x__x){
                // Commands whose `__xx_xx_____x_x_xxxx__x` flag is false never appear in the
                // results.
                if (!command.__xx_xx_____x_x_xxxx__x) {
                    continue;
                }
                string name = ___x_xx_x__x_xx____xx___.__x__xx_xxx_xxx_xx_x__x(command);

                if (regex.IsMatch(name)){
                    // The entry text joins the value from `_xx__xx_x_x___xxxx_xx_xx`, a short
                    // separator and the matched name. The entry also takes the command's
                    // `___x_x_______x_xxx_xxxxx` value.
                    _xx___xxxx_xxx_x___xx_x entry = _xx___xxxx_xxx_x___xx_x._xx__xx_x___x_x_____(___x_xx_x__x_xx____xx___._xx__xx_x_x___xxxx_xx_xx(command) + _xxx_x___xxx__x__xx("bwp", "") + name);
                    entry.__xx_xxxx____x___x_xxxxx = command.___x_x_______x_xxx_xxxxx;

                    _xx__xxxx_x_xxxx_x___x__ shortcut = null;
                    // Only the first binding of type `_xx__xxxx_x_xxxx_x___x__` is used. Later
                    // bindings are ignored.
                    foreach (IInputBinding binding in command.__xxxxxxxxxxx_x_x_xx_x__) {
						if ((object)binding is _xx__xxxx_x_xxxx_x___x__) {
							shortcut = (object)binding as _xx__xxxx_x_xxxx_x___x__;
							break;
						}
                    }

                    // Commands without such a binding get a null shortcut text.
                    if (shortcut != null){
						entry._xx__x_xx__xxxx__xx___x = ___x_xx_x__x_xx____xx___.___xx_xx__x______xxx__xx(shortcut);
					} else {
						entry._xx__x_xx__xxxx__xx___x = null;
					}

					results.Add(entry);
                }
            }
            return results;
        }
        /// <summary>
        /// Returns true when the key was consumed. It returns false when no target or Brain exists,
        /// and whenever the Command modifier is held, so those combinations pass on. Only Up and
        /// Down arrows are handled: the first target moves by +1 or -1, and it has priority when
        /// its check is true. Other keys fall through to the second target, if one is set.
        /// </summary>
        private static bool _xx_____xx___x__xxx_xxxx(KeyboardKey key, KeyboardKeyModifiers modifiers)
        {
			if (__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx==null||__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Brain == null){
                return false;
            }
            if ((modifiers & KeyboardKeyModifiers.Command) != KeyboardKeyModifiers.None){
                return false;
            }
            if (___xx____x__x___x__x_.__xx_x__x_x___x___x__x()){
                if (key.ConsoleKey == ConsoleKey.DownArrow){
                    ___xx____x__x___x__x_._xx_xxxx_xxxxxxx_x_xx___(1);
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.UpArrow){
                    ___xx____x__x___x__x_._xx_xxxx_xxxxxxx_x_xx___(-1);
                    return true;
                }
            }
            if (_xx___x_xx_x_x__x___x_xx._xx__xx_x_xx_xxx__xx_xx.__xxxx__xxxxxx_x______ != null){
                if (key.ConsoleKey == ConsoleKey.DownArrow){
					_xx___x_xx_x_x__x___x_xx._xx__xx_x_xx_xxx__xx_xx.__xxxx__xxxxxx_x______._xx_xxxx_xx_xx_x___x_xxx();
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.UpArrow){
					_xx___x_xx_x_x__x___x_xx._xx__xx_x_xx_xxx__xx_xx.__xxxx__xxxxxx_x______.___xxxxx_____x_x_x_xx__();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Recomputed on every read as the time since the stored UTC timestamp. It is negative if
        /// that timestamp lies in the future.
        /// </summary>
        public static TimeSpan _x__x__xx_x_x____xxx___x
        {
            get
            {
                return DateTime.UtcNow - _xx__xxxx_xx___xxxx_____;
            }
        }
    }
}
