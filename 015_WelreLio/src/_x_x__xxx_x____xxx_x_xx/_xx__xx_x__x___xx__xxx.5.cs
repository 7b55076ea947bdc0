/*
 * Builds the context-menu items and helpers for this window. One submenu assigns a type to the
 * current object from a recursive type tree. Another marks the type shared by the whole selection,
 * and a third passes 1 or 0 for the selection. Every builder reads the static context
 * `__x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx`, and each item goes through
 * `_x_x__x__xxxxxxxx_x_` before it is added. The file also holds a regex search over actions, an
 * Up/Down arrow key router and an elapsed-time property.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__.Nucleus;
using WelreLio.Client.___xx_x___x_xx__x_;
using WelreLio.Core;
using WelreLio._xceptionreport__;
using WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__;
using WelreLio._xxxxx_____xx_xx__x_xxxx.Utils;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._x_x_xxxx_xx__x_x___x;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public partial class _xx__xx_x__x___xx__xxx
	{
		/// <summary>
		/// Builds the type submenu for the current object. It holds a "none" item, a remove item,
		/// the item from `_xx_x__xxx_xx__xx_xx_x_x`, and then the flattened type tree. Every item
		/// is clickable only when the ManageNuclei check passes; otherwise it is made insensitive.
		/// </summary>
		private static MenuItem ____x__xxx__x_x_x__x_xx_(____x_x_x_x_xxxxx___x_x_ target)
		{
			var context = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx;
			var menu = new MenuItem(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("]rpP\u0002gC1-", "ÌÏj\tý\"*\u0004"), 0, false));

			// With no current object the item is returned with no SubMenu, so the code below may
			// dereference the current object freely.
			if (context._x__x__xxxx__xx__xx____x.__x_xxxx_x__x_x___x_x__ == null)
			{
				return menu;
			}

			menu.SubMenu = new ___x__xx__x____x_x__xxx_();
			// A null TypeId is treated as Guid.Empty, meaning no type. The tree walk compares this
			// value against each type Id to find the one to mark.
			var typeId = context._x__x__xxxx__xx__xx____x.__x_xxxx_x__x_x___x_x__.TypeId ?? Guid.Empty;

			MenuItem typeItem;
			var label = _x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("", ""), 0, false);

			// Computed once here; every item below either gets a click handler or has Sensitive
			// set to false, depending on this value.
			var canEdit = context.__x_____xx__x____x___(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_x_xxx____x__x_x__x_.ManageNuclei, context._x__x__xxxx__xx__xx____x.__x_xxxx_x__x_x___x_x__.Id);

			if (typeId == Guid.Empty)
			{
				typeItem = _x_x__xx__x_xxx__x_x_x_x._xx_xxx__xxxxx___x___x(label, true);

				if (canEdit)
				{
					typeItem.Clicked += (sender, e) =>
					{
					};
				}
				else
				{
					typeItem.Sensitive = false;
				}
			}
			else
			{
				typeItem = new MenuItem(label);
				if (canEdit)
				{
					typeItem.Clicked += (sender, e) =>
					{
						// Passing Guid.Empty with the current Id clears the type. Tree items make
						// the same call with their own type Id.
						context.______x___x____xxx__xx_x(context._x__x__xxxx__xx__xx____x.__x_xxxx_x__x_x___x_x__.Id, Guid.Empty);
					};
				}
				else
				{
					typeItem.Sensitive = false;
				}
			}

			_x_x__x__xxxxxxxx_x_(typeItem);
			menu.SubMenu.Items.Add(typeItem);

			var removeItem = new MenuItem(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("", "l¢^lFØ"), 0, false));
			if (canEdit)
			{
				removeItem.Clicked += (sender, e) =>
				{
					// When this flag is false, a message is shown with two localized texts and the
					// dialog is not opened.
					if (!_xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____)
					{
						_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xx_x____xxxx_x_x____xx(
							_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("ÝÐÌÕòÚ¬¸ºµ\u008FÆº\u0086\u009Awmw\u007FuG\u007FDR", ""), 0, false),
							_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("4", "uäÐ\u0014g{GìÉ3\u0018Ï8K"), 0, false));

						return;
					}

					// The dialog gets the window reference, the context and the current object,
					// and is then shown through `___xx_xx_xx___x__xx__x_x`.
					var dialog = new _x_x____xxxx___x_xx___(
						__x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x,
						context, context._x__x__xxxx__xx__xx____x.__x_xxxx_x__x_x___x_x__);
					dialog.___xx_xx_xx___x__xx__x_x();
				};
			}
			else
			{
				removeItem.Sensitive = false;
			}

			_x_x__x__xxxxxxxx_x_(removeItem);
			menu.SubMenu.Items.Add(removeItem);

			menu.SubMenu.Items.Add(_xx_x__xxx_xx__xx_xx_x_x());
			var typeTree = context._x__xx_xxx_x___x_xx_x__x();

			// The walk starts with an empty prefix, so root types show their bare names.
			___xxxx___xxxx_x____xx(menu, typeTree._x_xx_x__xx___x__x_x_x._x________xxxxx__xx__xxx, "", typeId);

			return menu;
		}

		/// <summary>
		/// Walks the tree depth-first and adds every node to the same parent.SubMenu, so nesting is
		/// shown only by a growing name prefix. Each child is added right after its parent.
		/// Example: root A, child B, grandchild C gives the items A, p+B, p+p+C, where p is the
		/// fixed prefix added per level.
		/// </summary>
		private static void ___xxxx___xxxx_x____xx(MenuItem parent, List<__xx_xxxxx_xx__x_xxx_x__<___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__>> nodes, string prefix, Guid selectedTypeId)
		{
			var context = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx;
			var canEdit = context.__x_____xx__x____x___(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_x_xxx____x__x_x__x_.ManageNuclei, context._x__x__xxxx__xx__xx____x.__x_xxxx_x__x_x___x_x__.Id);

			foreach (___xxx__xx_xx___x_x___x<___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__, Guid> node in nodes)
			{
				var type = node._xx__xx_x___xxx_xxx__xxx;

				// The matching type gets a marked item. Clicking it sends Guid.Empty, so choosing
				// the selected type again clears it.
				if (selectedTypeId == type.Id)
				{
					var checkItem = _x_x__xx__x_xxx__x_x_x_x._xx_xxx__xxxxx___x___x(prefix + type.Name, true);
					if (canEdit)
					{
						checkItem.Clicked += (sender, e) =>
						{
							context.______x___x____xxx__xx_x(context._x__x__xxxx__xx__xx____x.__x_xxxx_x__x_x___x_x__.Id, Guid.Empty);
						};
					}
					else
					{
						checkItem.Sensitive = false;
					}
					_x_x__x__xxxxxxxx_x_(checkItem);
					parent.SubMenu.Items.Add(checkItem);
				}
				else
				{
					var typeItem = new MenuItem(prefix + type.Name);

					if (canEdit)
					{
						typeItem.Clicked += (sender, e) =>
						{
							// `type` is the foreach variable. C# gives each iteration its own
							// copy, so each handler applies its own node's Id.
							context.______x___x____xxx__xx_x(context._x__x__xxxx__xx__xx____x.__x_xxxx_x__x_x___x_x__.Id, type.Id);
						};
					}
					else
					{
						typeItem.Sensitive = false;
					}
					_x_x__x__xxxxxxxx_x_(typeItem);
					parent.SubMenu.Items.Add(typeItem);
				}

				___xxxx___xxxx_x____xx(parent, node._x________xxxxx__xx__xxx, prefix + __xxxx__x___x___x_______("\u00AD´", ""), selectedTypeId);
			}
		}

		/// <summary>
		/// Builds the selection submenu. The type passed to the tree is the one shared by every
		/// selected Id, or Guid.Empty when the selection is mixed.
		/// </summary>
		private static MenuItem _xx__x_xxx__x____x___xxx(____x_x_x_x_xxxxx___x_x_ target)
		{
			var menu = new MenuItem(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("¾\u009Fl|>D{IIPN('!\u0002$\u0014\u000E", "B|zº\u0016¼D"), 0, false))
			{
				SubMenu = new ___x__xx__x____x_x__xxx_()
			};

			var context = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx;
			var typeId = Guid.Empty;
			Guid referenceId;

			// The reference item is `_x_xx_x_xxxxxx_x__x_xxx_` if it is part of the selection;
			// otherwise the first selected Id is used.
			if (context._x__x__xxxx__xx__xx____x._x_xx_x_xxxxxx_x__x_xxx_ != null
				&& context._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.Contains(context._x__x__xxxx__xx__xx____x._x_xx_x_xxxxxx_x__x_xxx_.Id))
			{
				typeId = context._x__x__xxxx__xx__xx____x._x_xx_x_xxxxxx_x__x_xxx_.TypeId ?? Guid.Empty;
				referenceId = context._x__x__xxxx__xx__xx____x._x_xx_x_xxxxxx_x__x_xxx_.Id;
			}
			else
			{
				// Indexes [0] of the selection, so at least one selected Id is required. If the
				// lookup fails, typeId stays Guid.Empty.
				if (context._x__x__xxxx__xx__xx____x._xx_xx__xx_xxxx__xx___x(context._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x[0], out var firstInfo,
					_xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.__x_x___x_xx_xx_x_xx_x.SingleSelect))
				{
					typeId = firstInfo.___x___xx_x___xxx_x_xxxx.TypeId ?? Guid.Empty;
				}
				referenceId = context._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x[0];
			}

			// Example: A and B have type T and C has type U, with A as the reference. B matches, C
			// does not, so typeId becomes Guid.Empty and the loop stops. An Id that cannot be
			// resolved also resets it.
			if (typeId != Guid.Empty)
			{
				foreach (var selectedId in context._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x)
				{
					if (selectedId == referenceId)
					{
						continue;
					}

					if (context._x__x__xxxx__xx__xx____x._xx_xx__xx_xxxx__xx___x(selectedId, out var info,
						_xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.__x_x___x_xx_xx_x_xx_x.SingleSelect)
						&& info.___x___xx_x___xxx_x_xxxx.TypeId == typeId)
					{
						continue;
					}

					typeId = Guid.Empty;
					break;
				}
			}

			var firstActionItem = new MenuItem(__xxxx__x___x___x_______("ÎÌÝÉÇÛ¡", "ó½ôô_/"));
			// The check with true sets sensitivity when the menu is built. The click re-checks
			// with false before acting, and passes a ToList copy of the selection.
			if (!context._x__xx______xx_x_x_x_x__(true))
			{
				firstActionItem.Sensitive = false;
			}
			firstActionItem.Clicked += (sender, e) =>
			{
				if (context._x__xx______xx_x_x_x_x__(false))
				{
					context.___x__xx___x_x__xx_xx___(context._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.ToList());
				}
			};
			_x_x__x__xxxxxxxx_x_(firstActionItem);
			menu.SubMenu.Items.Add(firstActionItem);

			var dialogItem = new MenuItem(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("", "\u008C\u009D°xÓ"), 0, false));
			if (!context._x__xx______xx_x_x_x_x__(true))
			{
				dialogItem.Sensitive = false;
			}
			dialogItem.Clicked += (sender, e) =>
			{
				if (context._x__xx______xx_x_x_x_x__(false))
				{
					// The dialog receives its own copy of the selection plus the Multiple and
					// Selection values.
					var dialog = new ___x_x__x_xx_____x_x__(
						__x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x,
						context._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.ToList(),
						___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x.Multiple,
						___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Selection);
					dialog.___xx_xx_xx___x__xx__x_x();
				}
			};
			_x_x__x__xxxxxxxx_x_(dialogItem);
			menu.SubMenu.Items.Add(dialogItem);

			menu.SubMenu.Items.Add(_xx_x__xxx_xx__xx_xx_x_x());
			var typeTree = context.___x_xx_x_xxxxx_x____x_();
			// Passes a start value of 0, the shared type (Guid.Empty when mixed) and true.
			________x___x_x_x_xx__xx(menu, typeTree._x_xx_x__xx___x__x_x_x._x________xxxxx__xx__xxx, 0, typeId, true);

			return menu;
		}

		/// <summary>
		/// Changes the item only when `_xx_____x_xxx___xxxxxxx` is set; otherwise the item is left
		/// as built.
		/// </summary>
		public static void _x_x__x__xxxxxxxx_x_(MenuItem item)
		{
			if (_xxx_x__x__x__xxxx__xx__._xx_____x_xxx___xxxxxxx)
			{
				_xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x_x__xxxx__xxxxx__x_x_(item, __xxxx__x___x___x_______("", ""));
			}
		}

		/// <summary>
		/// Two items call `__x_x_x__x_xxx_xxxx__xx_` on a copy of the selection, one with 1 and one
		/// with 0. They use the same build-time and click-time checks as the selection submenu.
		/// </summary>
		private static MenuItem ____xxxx_x_x_______xxxxx(____x_x_x_x_xxxxx___x_x_ target)
		{
			var menu = new MenuItem(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("Êëûé\u008DùÔÔÚ¥¹½´\u008C¹\u0082\u009E\u0088gnm", "ú¦O\u0096zV;_U\u0016Ý="), 0, false))
			{
				SubMenu = new ___x__xx__x____x_x__xxx_()
			};

			var context = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx;

			var onItem = new MenuItem(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("°`bf4lIDSm6\"$8\u0014\u0002", "*ç\u008Aaz"), 0, false));
			if (!context._x__xx______xx_x_x_x_x__(true))
			{
				onItem.Sensitive = false;
			}
			onItem.Clicked += (sender, e) =>
			{
				if (context._x__xx______xx_x_x_x_x__(false))
				{
					context.__x_x_x__x_xxx_xxxx__xx_(context._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.ToList(), 1);
				}
			};
			_x_x__x__xxxxxxxx_x_(onItem);
			menu.SubMenu.Items.Add(onItem);

			var offItem = new MenuItem(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("", "\u0013ªý\u0080çY"), 0, false));
			if (!context._x__xx______xx_x_x_x_x__(true))
			{
				offItem.Sensitive = false;
			}
			offItem.Clicked += (sender, e) =>
			{
				if (context._x__xx______xx_x_x_x_x__(false))
				{
					context.__x_x_x__x_xxx_xxxx__xx_(context._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.ToList(), 0);
				}
			};
			_x_x__x__xxxxxxxx_x_(offItem);
			menu.SubMenu.Items.Add(offItem);

			return menu;
		}

		/// <summary>
		/// Returns entries, in the order of `_xxx___x____x_xx_xxx_x_x`, for the flagged actions
		/// whose title matches. It returns an empty list when none match.
		/// </summary>
		public static List<___xx_xxx_________xx_x__.__xxxx_x__x__x__x__x_xx_> __x_xx___xxx_xxxxxxx___x(string pattern)
		{
			var results = new List<___xx_xxx_________xx_x__.__xxxx_x__x__x__x__x_xx_>();
			// `pattern` is appended to `_____x_xx____x_xx____x__` as regex syntax, not literal
			// text. Matching ignores case.
			var regex = new Regex(_____x_xx____x_xx____x__ + pattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

			foreach (var action in _xxx___x____x_xx_xxx_x_x)
			{
				if (action.___x__x__x_xx_xxxx_xxx)
				{
					var title = _x_____x_x_x_x_x_xxx__xx._xx_x_xx___xxx_xx_xx___x(action);
					if (regex.IsMatch(title))
					{
						var entry = ___xx_xxx_________xx_x__.__xxxx_x__x__x__x__x_xx_.__x__x_x_xx__xxx_x_x__(
							_x_____x_x_x_x_x_xxx__xx._x_xx_xxx_x_xx____xx_xxx(action) + __xxxx__x___x___x_______("nk|", "Ý½\u00802!ë") + title);
						entry.__xx_x__x___x__xxxxxx_x_ = action.__x__x__xxx___xxxxxx_x__;

						_x____xxxx_xxx_x_xx_x___ keyBinding = null;
						// Only the first binding of type `_x____xxxx_xxx_x_xx_x___` is used; other
						// binding types are skipped.
						foreach (IInputBinding binding in action.____x__xxxx__xx_x___x_x)
						{
							if (binding is _x____xxxx_xxx_x_xx_x___)
							{
								keyBinding = binding as _x____xxxx_xxx_x_xx_x___;
								break;
							}
						}

						if (keyBinding != null)
						{
							entry.__x__x___xx_________x_x_ = _x_____x_x_x_x_x_xxx__xx.__x____xx___xx__xxxx_x__(keyBinding);
						}
						else
						{
							// Set explicitly to null when the action has no such binding.
							entry.__x__x___xx_________x_x_ = null;
						}

						results.Add(entry);
					}
				}
			}

			return results;
		}

		/// <summary>
		/// Returns true when it handles Up or Down. It returns false with no current context or
		/// Brain, when Alt is held, and for any other key.
		/// </summary>
		private static bool __xxxxxxxx_x__xxx___x___(KeyboardKey key, KeyboardKeyModifiers modifiers)
		{
			if (__x___x_x__xxxx_xx_x___x.Current == null || __x___x_x__xxxx_xx_x___x.Current.Brain == null)
			{
				return false;
			}

			if ((modifiers & KeyboardKeyModifiers.Alt) != 0)
			{
				return false;
			}

			// `____xxxxx__xxx_x_x_xxx_` takes priority: Down moves by +1 and Up by -1. The object
			// below is tried only when this check is false.
			if (____xxxxx__xxx_x_x_xxx_._x____xxxxx_xx__xxxx())
			{
				if (key.ConsoleKey == ConsoleKey.DownArrow)
				{
					____xxxxx__xxx_x_x_xxx_._xx__x_xx_x___x_xxxx__(1);
					return true;
				}
				if (key.ConsoleKey == ConsoleKey.UpArrow)
				{
					____xxxxx__xxx_x_x_xxx_._xx__x_xx_x___x_xxxx__(-1);
					return true;
				}
			}

			// Otherwise the arrows go to `__x__xx__x_x_x____x____` when it is non-null, with
			// separate methods for Down and Up.
			if (_xx_xxx__x_x_x_x_x_x__x_.______xxxx_xxxxxx__x_xxx.__x__xx__x_x_x____x____ != null)
			{
				if (key.ConsoleKey == ConsoleKey.DownArrow)
				{
					_xx_xxx__x_x_x_x_x_x__x_.______xxxx_xxxxxx__x_xxx.__x__xx__x_x_x____x____.__xxxxx_x_x____x__x____x();
					return true;
				}
				if (key.ConsoleKey == ConsoleKey.UpArrow)
				{
					_xx_xxx__x_x_x_x_x_x__x_.______xxxx_xxxxxx__x_xxx.__x__xx__x_x_x____x____._xx_x__xx_x___x_x__xxx__();
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Subtracts from UtcNow, so the result is meaningful only if `__x____________xx_x_xx`
		/// holds a UTC time. A later value gives a negative span.
		/// </summary>
		public static TimeSpan _x_x__xxxx_x_______ => DateTime.UtcNow - __x____________xx_x_xx;
	}
}
