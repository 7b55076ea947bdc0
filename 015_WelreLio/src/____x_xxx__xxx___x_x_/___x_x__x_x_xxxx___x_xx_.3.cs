/*
 * Builds Xwt menu items that set or clear a type on the current entry or on every selected entry
 * and reorder the selection, and also matches commands against search text, routes arrow keys to
 * an open list, and reports elapsed time. The menu builders read shared state through the static
 * ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x controller, and each item goes through
 * __xx___xxxx_xxx__x__xxx before it is added. Type trees are walked depth first with a growing
 * indent. Clicks call back into the controller, which does the actual change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using WelreLio;
using WelreLio.Data;
using WelreLio.Data.Extensions;
using WelreLio.Search;
using WelreLio.Text;
using WelreLio.Search.Queries;
using WelreLio.ProgramData;

using ValviDex._xxx___xxxx_xx__x_;

using Xwt;
using Xwt.Drawing;

using Process = System.Diagnostics.Process;
using ValviDex;
using WelreLio._xxx____xxx_x_x__x____;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio.____xx_x_xxxxx_xxxxx___;

namespace WelreLio.____x_xxx__xxx___x_x_ {
	public partial class ___x_x__x_x_xxxx___x_xx_ {

		/// <summary>
		/// Returns a bare item with no submenu when there is no current entry. Otherwise the
		/// submenu holds, in order, a "no type" item, a chooser item, a separator and then the
		/// indented type tree. An unset TypeId is mapped to Guid.Empty, which is what marks the "no
		/// type" item as checked.
		/// </summary>
		private static MenuItem __xxx_xxx_xxx_x_x_x_xxx_(__x_xxx__x_x_x__x_x_x__x menuContext) {
			var controller = ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x;

			var typeMenu = new MenuItem(__x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("", ""), 0, false));
			if (controller.___x__x_x__x_x_x_x__x_._x_x_x__xxxx_x_xxx___x_ == null) {
				return typeMenu;
			}
			typeMenu.SubMenu = new __xx__x_x___x__xxx_xx_();

			var currentTypeId = (controller.___x__x_x__x_x_x_x__x_._x_x_x__xxxx_x_xxx___x_.TypeId.HasValue ? controller.___x__x_x__x_x_x_x__x_._x_x_x__xxxx_x_xxx___x_.TypeId.Value : Guid.Empty);
			
			MenuItem noTypeItem;
			var noTypeLabel = __x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("", "þ¬6ºøg\u0091M@"), 0, false);
			// Computed once for the Modify permission on the current entry; when false, the items
			// are still shown but made insensitive rather than left out.
			var canEdit = controller._____xx_x___x________x(_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.Modify, controller.___x__x_x__x_x_x_x__x_._x_x_x__xxxx_x_xxx___x_.Id);
			if (currentTypeId == Guid.Empty) {
				// With no type set, this item is already checked, so its click handler is empty
				// and clicking changes nothing.
				noTypeItem = _xx______xx___xx_x__x_._xx___x__x_xx_____x___(noTypeLabel, true);
				if (canEdit) {
					noTypeItem.Clicked += delegate {
					};
				} else {
					noTypeItem.Sensitive = false;
				}
			} else {
				noTypeItem = new MenuItem(noTypeLabel);
				if (canEdit) {
					noTypeItem.Clicked += delegate {
						// Passing Guid.Empty as the new type clears the entry's type.
						controller._x__x_xx_xx_xx__xxx__xx_(controller.___x__x_x__x_x_x_x__x_._x_x_x__xxxx_x_xxx___x_.Id, Guid.Empty);
					};
				} else {
					noTypeItem.Sensitive = false;
				}
			}
			__xx___xxxx_xxx__x__xxx(noTypeItem);
			typeMenu.SubMenu.Items.Add(noTypeItem);
			
			MenuItem chooseItem = new MenuItem(__x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_(".\u000F\u001F\rQÈèãÏÛÙÕ", "£\u009Cg»å»Ï\u0005«Å"), 0, false));
			if (canEdit) {
				chooseItem.Clicked += delegate {
					// When this flag is false, a message is shown instead and the dialog is never
					// built.
					if (!___xx__x_x__x_______x.____xxxxx_x__x_x_xx_xxx_) {
						___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(__x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("", ""), 0, false), __x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("?òâëÐøÊÞØ×Ñè\u0099\u00AD«\u0087\u009A±\u0099\u009ARlshkG`EQ", "ºí¡/íÍ"), 0, false));
						return;
					}
					var dialog = new _xx___x_xxxx_xx__xx_xx(___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__, controller, controller.___x__x_x__x_x_x_x__x_._x_x_x__xxxx_x_xxx___x_);
					dialog._xxx____x_x_x_xxx_____x();
				};
			} else {
				chooseItem.Sensitive = false;
			}
			__xx___xxxx_xxx__x__xxx(chooseItem);
			typeMenu.SubMenu.Items.Add(chooseItem);
			
			typeMenu.SubMenu.Items.Add(_xxx_xxx__xx_x__xxx_xx__());
			
			var typeTree = controller.__x_xxxx____x___xx_x___x();
			// The walk starts with an empty indent; each deeper level adds a fixed prefix in the
			// recursive helper.
			___x__x_xx_x_x__xxx__x__(typeMenu, typeTree._x___xxxx_x__xx________x.__xxx_xxx_xxxx_________x, "", currentTypeId);
			
			return typeMenu;
		}
		
		/// <summary>
		/// Adds every node to one flat submenu, depth first: a node's item comes before its
		/// children, which come before its next sibling. For example, root A with child B and
		/// sibling C gives A, then the prefix plus B, then C. canEdit is checked again on every
		/// recursive call.
		/// </summary>
		private static void ___x__x_xx_x_x__xxx__x__(MenuItem parentItem, List<_xx_x__x__x_x__x_x_xx._x____xx______xx__x___x<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_>> typeNodes, string indent, Guid currentTypeId) {
			var controller = ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x;

			var canEdit = controller._____xx_x___x________x(_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.Modify, controller.___x__x_x__x_x_x_x__x_._x_x_x__xxxx_x_xxx___x_.Id);
			foreach (_xx_x__x__x_x__x_x_xx.__xx_xx_xxx___x_xx___xxx<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_, Guid> typeNode in typeNodes) {
				
				var type = typeNode.___x____xxx_x__x_x____xx;
				if (currentTypeId == type.Id) {
					var checkedItem = _xx______xx___xx_x__x_._xx___x__x_xx_____x___(indent + type.Name, true);
					if (canEdit) {
						// Clicking the type that is already checked clears it by setting
						// Guid.Empty, so the checked item works as a toggle.
						checkedItem.Clicked += delegate(object sender, EventArgs args) {
							controller._x__x_xx_xx_xx__xxx__xx_(controller.___x__x_x__x_x_x_x__x_._x_x_x__xxxx_x_xxx___x_.Id, Guid.Empty);
						};
					} else {
						checkedItem.Sensitive = false;
					}
					__xx___xxxx_xxx__x__xxx(checkedItem);
					parentItem.SubMenu.Items.Add(checkedItem);
				} else {
					var typeItem = new MenuItem(indent + type.Name);
					if (canEdit) {
						typeItem.Clicked += delegate(object sender, EventArgs args) {
							// type is declared inside the loop body, so each handler captures its
							// own node's Id rather than the last one in the loop.
							controller._x__x_xx_xx_xx__xxx__xx_(controller.___x__x_x__x_x_x_x__x_._x_x_x__xxxx_x_xxx___x_.Id, type.Id);
						};
					} else {
						typeItem.Sensitive = false;
					}
					__xx___xxxx_xxx__x__xxx(typeItem);
					parentItem.SubMenu.Items.Add(typeItem);
				}
				___x__x_xx_x_x__xxx__x__(parentItem, typeNode.__xxx_xxx_xxxx_________x, indent + _____xx_x____xxx_xxxxxx_("\u0011\u0018", ""), currentTypeId);
			}
		}

		/// <summary>
		/// Works out the one type shared by all selected entries, or Guid.Empty when they differ or
		/// it cannot be found, and checks that type in the tree. The primary entry is the current
		/// entry if it is in the selection; otherwise it is selection[0], so the selection must not
		/// be empty here.
		/// </summary>
		private static MenuItem __xx_xx_x____xx_x_x_x_x_(__x_xxx__x_x_x__x_x_x__x menuContext) {
			var typeMenu = new MenuItem(__x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("", "OS>²%"), 0, false));
			
			typeMenu.SubMenu = new __xx__x_x___x__xxx_xx_();
			
			var controller = ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x;
			var commonTypeId = Guid.Empty;
			Guid primaryId;
			MenuItem clearItem;
			if (controller.___x__x_x__x_x_x_x__x_.____xx___xxxx_xxx_x_x___ != null && controller.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.Contains(controller.___x__x_x__x_x_x_x__x_.____xx___xxxx_xxx_x_x___.Id)) {
				commonTypeId = (controller.___x__x_x__x_x_x_x__x_.____xx___xxxx_xxx_x_x___.TypeId ?? Guid.Empty);
				
				primaryId = controller.___x__x_x__x_x_x_x__x_.____xx___xxxx_xxx_x_x___.Id;
			} else {
				____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.____x____xxx__x_xx__ firstEntry;
				// If the lookup fails, commonTypeId stays Guid.Empty and the comparison loop below
				// is skipped.
				if (controller.___x__x_x__x_x_x_x__x_._____x_xxx__x_xxx__xxx_(controller.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx[0], out firstEntry, ____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_.Thought)) {
					commonTypeId = (firstEntry.__x_xxxxx_x__xx_xxx__xxx.TypeId ?? Guid.Empty);
				}
				primaryId = controller.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx[0];
			}
			
			// Each non-primary entry must be found and must have the same TypeId. The first one
			// that is missing or differs resets the result to Guid.Empty and ends the loop.
			// Example: the primary has T, a has T and b has U, so the result becomes Empty when b
			// is reached. An entry with a null TypeId also resets it.
			if (commonTypeId != Guid.Empty) {
				foreach (var selectedId in controller.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx) {
					if (!(selectedId == primaryId)) {
						____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.____x____xxx__x_xx__ entry;
						if (controller.___x__x_x__x_x_x_x__x_._____x_xxx__x_xxx__xxx_(selectedId, out entry, ____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_.Thought) && entry.__x_xxxxx_x__xx_xxx__xxx.TypeId == commonTypeId) {
							continue;
						}
						commonTypeId = Guid.Empty;
						break;
					}
				}
			}
			clearItem = new MenuItem(_____xx_x____xxx_xxxxxx_("¯l}ig{A", "Ó3\u000Bè3\nùs"));
			// The same check is called with true while the menu is built and again with false
			// inside the click handler, so the state is checked again when the item is actually
			// used.
			if (!controller.__xxxx_____xx_xxx_x__xx_(true)) {
				clearItem.Sensitive = false;
			}
			clearItem.Clicked += delegate {
				if (controller.__xxxx_____xx_xxx_x__xx_(false)) {
					// ToList takes a copy of the selection when clicked, so later changes to the
					// selection do not affect the list that was passed.
					controller._xx_x_xxx__x___xxx_xx__(controller.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.ToList());
				}
			};
			__xx___xxxx_xxx__x__xxx(clearItem);
			typeMenu.SubMenu.Items.Add(clearItem);
			
			var chooseItem = new MenuItem(__x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("", "\u000E¯#oç$w,µ¤\u0080\u0098Ù"), 0, false));
			if (!controller.__xxxx_____xx_xxx_x__xx_(true)) {
				chooseItem.Sensitive = false;
			}
			chooseItem.Clicked += delegate {
				if (controller.__xxxx_____xx_xxx_x__xx_(false)) {
					var dialog = new __xxx_xxxxxxxx____x_xxx(___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__, controller.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.ToList(), _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Type, _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type);
					dialog._xxx____x_x_x_xxx_____x();
				}
			};
			__xx___xxxx_xxx__x__xxx(chooseItem);
			typeMenu.SubMenu.Items.Add(chooseItem);
			
			typeMenu.SubMenu.Items.Add(_xxx_xxx__xx_x__xxx_xx__());
			
			var typeTree = controller.__xxxxx_x_xx__x__xx_xx();
			// Depth starts at 0, and the checked type is the common one found above.
			__xx___xxxxx___xxxx_x(typeMenu, typeTree._x___xxxx_x__xx________x.__xxx_xxx_xxxx_________x, 0, commonTypeId, true);
			
			return typeMenu;
		}

		/// <summary>
		/// Applies one of two strings to the item based on a static flag; every menu builder here
		/// calls it on each item before adding it.
		/// </summary>
		public static void __xx___xxxx_xxx__x__xxx(MenuItem item) {
			___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x___xxxxx_xx__xx_x_(item, ___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____ ? _____xx_x____xxx_xxxxxx_("\u00A0\u008A\u0080\u0092LgksPAEGp4\"#", "B\u0006GU\u00A0") : _____xx_x____xxx_xxxxxx_("\u001D18\u000E\u00199\u0014æìÝòðÐåÇß¬", "\u0019Ê\"K"));
		}

		/// <summary>
		/// Both items pass a copy of the selection to the same controller method; they differ only
		/// in the integer argument, 1 or 0. Each is checked again when clicked, as in the type
		/// menu.
		/// </summary>
		private static MenuItem _x____x____x_xx___x_(__x_xxx__x_x_x__x_x_x__x menuContext) {
			var orderMenu = new MenuItem(__x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("p!%'w3\u0002\u0002\u0010\u001F÷ãþöÏÔÄÂÚ¡°", "28¨*Ð"), 0, false)) {
				SubMenu = new __xx__x_x___x__xxx_xx_()
			};
			var controller = ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x;

			var firstItem = new MenuItem(__x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("", "xH²Eâbo\u0084þ"), 0, false));
			if (!controller.__xxxx_____xx_xxx_x__xx_(true)) {
				firstItem.Sensitive = false;
			}
			firstItem.Clicked += delegate {
				if (controller.__xxxx_____xx_xxx_x__xx_(false)) {
					controller.___x_x__xxx_x___x__xxxx_(controller.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.ToList<Guid>(), 1);
				}
			};
			__xx___xxxx_xxx__x__xxx(firstItem);
			orderMenu.SubMenu.Items.Add(firstItem);
			
			var secondItem = new MenuItem(__x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("", "ôµ\u0098\u0097"), 0, false));
			if (!controller.__xxxx_____xx_xxx_x__xx_(true)) {
				secondItem.Sensitive = false;
			}
			secondItem.Clicked += delegate {
				if (controller.__xxxx_____xx_xxx_x__xx_(false)) {
					controller.___x_x__xxx_x___x__xxxx_(controller.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.ToList<Guid>(), 0);
				}
			};
			__xx___xxxx_xxx__x__xxx(secondItem);
			orderMenu.SubMenu.Items.Add(secondItem);
			
			return orderMenu;
		}
		
		/// <summary>
		/// The pattern is a fixed prefix followed by the raw search text, so any regex syntax in
		/// the search text is used as a pattern, and an invalid pattern makes the Regex constructor
		/// throw. Only commands whose flag is set are tested. A match gives a result made of two
		/// strings joined by a separator.
		/// </summary>
		public static List<__x_xx_x_xx__x__x__xx___> _x__x____xxx__x_xx_____x(string searchText) {

			var results = new List<__x_xx_x_xx__x__x__xx___>();
			var matcher = new Regex(_x__x_xx__x_____x__xxxxx + searchText, RegexOptions.IgnoreCase | RegexOptions.Compiled);
			foreach (_x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___ command in _x_x_x__xxxx__x_x__xx_) {
				if (command._xx___x_xxx__x_xx____x__) {
					var title = _x__xxx__xxx_xxxx_xx_x._x___xx__xxxxxx_____x_(command);
					if (matcher.IsMatch(title)) {
						var result = __x_xx_x_xx__x__x__xx___.___x_x__x__xxxxx_x__xx__(_x__xxx__xxx_xxxx_xx_x.___xxxxx_x______xx__xx_(command) + _____xx_x____xxx_xxxxxx_("ERS", "\u0093/[G\u008CË)Á_") + title);
						result.__xx__xxx_x____x_xxx__ = command._x__xxx___x_xx__xx_xx_x_;
						__xx_xxxx__x_xx__x_____ keyBinding = null;
						// Only the first binding of the keyboard binding type is used for the
						// shortcut text; a command with none gets null.
						foreach (IInputBinding binding in command.___xxxxxxx_x_x__xx_xx_) {
							if (binding is __xx_xxxx__x_xx__x_____) {
								keyBinding = binding as __xx_xxxx__x_xx__x_____;
								break;
							}
						}
						if (keyBinding != null) {
							result.____x_xxxx__x_xx_xx__x_x = _x__xxx__xxx_xxxx_xx_x._xx_x_xxx____x_xxxx__x_(keyBinding);
						} else {
							result.____x_xxxx__x_xx_xx__x_x = null;
						}
						results.Add(result);
					}
				}
			}
			return results;
		}
		
		/// <summary>
		/// Returns true only when an arrow key was used. If the static object or its member is
		/// null, or Alt is held, it returns false. The first list is given the key before the
		/// second; Down moves by +1 and Up by -1. Because each case returns, at most one list
		/// moves.
		/// </summary>
		private static bool ___x__xxx___x__x___x_(KeyboardKey key, KeyboardKeyModifiers modifiers) {
			if (___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_ == null || ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x == null) {
				return false;
			}
			if ((modifiers & KeyboardKeyModifiers.Alt) != KeyboardKeyModifiers.None) {
				return false;
			}
			if (____x_xx_x_x_x_____xxxx.______xx_x__xx____xx___()) {
				if (key.ConsoleKey == ConsoleKey.DownArrow) {
					____x_xx_x_x_x_____xxxx._x_xxxxx__x_x__x_xxx_x(1);
					return true;
				}
				if (key.ConsoleKey == ConsoleKey.UpArrow) {
					____x_xx_x_x_x_____xxxx._x_xxxxx__x_x__x_xxx_x(-1);
					return true;
				}
			}
			if (___xxx_x___xx__x__x__x__._xxxx__x___xx____xxx__xx.__x_x_x_x____x____x___ != null) {
				if (key.ConsoleKey == ConsoleKey.DownArrow) {
					___xxx_x___xx__x__x__x__._xxxx__x___xx____xxx__xx.__x_x_x_x____x____x___._x_xxxxx__x_x__x_xxx_x(1);
					return true;
				}
				if (key.ConsoleKey == ConsoleKey.UpArrow) {
					___xxx_x___xx__x__x__x__._xxxx__x___xx____xxx__xx.__x_x_x_x____x____x___._x_xxxxx__x_x__x_xxx_x(-1);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Subtracts the stored start time from DateTime.UtcNow, so that field must hold a UTC time
		/// for the result to be correct.
		/// </summary>
		public static TimeSpan _xx_xxx__x__xxxxx__x__xx {
			get {
				return DateTime.UtcNow - __xxx__x_x_xx__x__x_xx;
			}
		}
	}
}
