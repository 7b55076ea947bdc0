/*
 * Builds Xwt submenus that set or clear the type of the view's current entity or of the selected
 * links, and a two-item submenu over the selection; it also searches input bindings with a regex,
 * handles Up/Down keys and reports elapsed time. Each menu builder reads the shared context from
 * one static, gates its items on a permission check and passes every item through the styling
 * helper. Each builder then adds a separator and a type tree flattened into that submenu. Click
 * handlers read the view's current entity or selection when clicked, not when the menu was built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
	public partial class AppController
	{
		/// <summary>
		/// When the view has no current entity, this returns the bare top item with no submenu, so
		/// callers must not assume SubMenu is set. Otherwise the submenu holds a "no type" item, an
		/// edit item, a separator and then the type tree, with the entity's current type marked.
		/// </summary>
		private static MenuItem ___xx_x___x_x____xx_xx_x(MenuEntry source) 
		{
			___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx context = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x;
			MenuItem menu = new MenuItem(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xx__x__xx_xxx___x____x("", "?\u0012\u0087÷óZ.è"), 0, false));
			if (context.View._x_xxxx_xxxxx_x_xx__x_ == null)
			{
				return menu;
			}
			menu.SubMenu = new __x_x__x_x__x__xxxx__xx_();
			// A missing TypeId becomes Guid.Empty, which marks "no type" here and in the tree
			// builder.
			Guid typeId = context.View._x_xxxx_xxxxx_x_xx__x_.TypeId.HasValue ? context.View._x_xxxx_xxxxx_x_xx__x_.TypeId.Value : Guid.Empty;
			MenuItem noTypeItem;
			string noTypeText = _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xx__x__xx_xxx___x____x("\u0080¢³µ\u008F\u0080À¡\u0094k~uqTw\\ZL&8%1:\u0015C!\u0015öðàòú", ""), 0, false);
			// The permission is computed once per menu build; clicks on disabled items never run
			// because their Sensitive flag is cleared.
			bool canEdit = context._____xxx____x_x___xx___(_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientSearchableEntityKind.SubType, ((_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)context.View._x_xxxx_xxxxx_x_xx__x_).Id);
			// With no type set, the "no type" entry is built as a CheckBoxMenuItem to mark it as
			// current. With a type set, it becomes a plain item whose click clears the type by
			// passing Guid.Empty.
			if (typeId == Guid.Empty)
			{
				noTypeItem = _xxx______xxxx__xx_xxxx_.___xxxxx_xxxxxx_xx______(noTypeText, true);
				if (canEdit)
				{
					noTypeItem.Clicked += delegate
					{
						return;
					};
				}
				else
				{
					noTypeItem.Sensitive = false;
				}
			}
			else
			{
				noTypeItem = new MenuItem(noTypeText);
				if (canEdit)
				{
					noTypeItem.Clicked += delegate
					{
						context._____x______x__x_xxxx___(((_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)context.View._x_xxxx_xxxxx_x_xx__x_).Id, Guid.Empty);
					};
				}
				else
				{
					noTypeItem.Sensitive = false;
				}
			}
			_x__xxxxx__x___x_xxxx__(noTypeItem);
			menu.SubMenu.Items.Add(noTypeItem);
			MenuItem editItem = new MenuItem(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xx__x__xx_xxx___x____x("Gtvj\u0008cQL\u00160 2", ""), 0, false));
			if (canEdit)
			{
				editItem.Clicked += delegate
				{
					// The static flag is read at click time; when it is false, a message with two
					// texts is shown instead of opening the edit dialog.
					if (!_x_xxx____x___x__x_____x._xxx___xxxxxx_x_____xxxx)
					{
						_x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xx__x__xx_xxx___x____x("³\u008EanW}ISGZRm\u001F!?-\u0007\t\u0011/íÙâø", ""), 0, false), _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xx__x__xx_xxx___x____x("SnFOt\\V2$;5L=\t\u0007\u001BöÍýþõÉÈÅôª\u009B\u00A0¶", "ÓÛÛ\u0089=ï¾dC"), 0, false));
					}
					else
					{
						_xx__xx__xxx_x___xx__ dialog = new _xx__xx__xxx_x___xx__(_xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__, context, context.View._x_xxxx_xxxxx_x_xx__x_);
						dialog.____xxx_x_x_xxx_xxxx_x();
					}
				};
			}
			else
			{
				editItem.Sensitive = false;
			}
			_x__xxxxx__x___x_xxxx__(editItem);
			menu.SubMenu.Items.Add(editItem);
			menu.SubMenu.Items.Add(__xx_x_xxx_x_x_x__x_____());
			_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.__x_xxxx____xxxx_xx_xxx types = context._xxx__x_x_x___x___x_x__x();
			// Starts the recursion with an empty prefix so that top-level types carry no
			// indentation marker.
			____xx___x__xx____x(menu, types._xxxxxx_x_xx_xx_xx___xx._x___x___x__x_x_x_x__x, "", typeId);
			return menu;
		}

		/// <summary>
		/// Walks the type tree depth first and adds every node to the same parentMenu, so nesting
		/// shows only through the growing prefix on each name. Recursion ends at nodes whose child
		/// list is empty.
		/// </summary>
		private static void ____xx___x__xx____x(MenuItem parentMenu, List<_x_xxxx___xx_xx_xx_x_.______xx__x_xxxxxxxxx<_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink>> nodes, string prefix, Guid selectedTypeId)
		{
			___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx context = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x;
			// This permission check runs again on every recursive call, not once per menu.
			bool canEdit = context._____xxx____x_x___xx___(_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientSearchableEntityKind.SubType, ((_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)context.View._x_xxxx_xxxxx_x_xx__x_).Id);
			foreach (_x_xxxx___xx_xx_xx_x_.__xx_x_x__xx_____x_xx__x<_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink, Guid> node in nodes)
			{
				_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink type = ((_x_xxxx___xx_xx_xx_x_.______xx__x_xxxxxxxxx<_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink>)node).___x_x__xxx________x_xx;
				// The node matching selectedTypeId becomes a CheckBoxMenuItem; every other node
				// becomes a plain item.
				if (selectedTypeId == ((_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)type).Id)
				{
					CheckBoxMenuItem checkItem = _xxx______xxxx__xx_xxxx_.___xxxxx_xxxxxx_xx______(prefix + type.Name, true);
					if (canEdit)
					{
						((MenuItem)checkItem).Clicked += delegate
						{
							// Clicking the type that is already selected clears the type
							// (Guid.Empty), so the checked item works as a toggle off.
							context._____x______x__x_xxxx___(((_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)context.View._x_xxxx_xxxxx_x_xx__x_).Id, Guid.Empty);
						};
					}
					else
					{
						((MenuItem)checkItem).Sensitive = false;
					}
					_x__xxxxx__x___x_xxxx__(checkItem);
					((Collection<MenuItem>)parentMenu.SubMenu.Items).Add((MenuItem)checkItem);
				}
				else
				{
					MenuItem item = new MenuItem(prefix + type.Name);
					if (canEdit)
					{
						item.Clicked += delegate
						{
							// The type Id is captured per loop iteration, while the entity Id is
							// read from the view only when the item is clicked.
							context._____x______x__x_xxxx___(((_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)context.View._x_xxxx_xxxxx_x_xx__x_).Id, ((_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)type).Id);
						};
					}
					else
					{
						item.Sensitive = false;
					}
					_x__xxxxx__x___x_xxxx__(item);
					((Collection<MenuItem>)parentMenu.SubMenu.Items).Add(item);
				}
				// Each level appends the marker once more. For example, a root gets "", its child
				// gets one marker and a grandchild gets two, in front of the name.
				____xx___x__xx____x(parentMenu, ((_x_xxxx___xx_xx_xx_x_.______xx__x_xxxxxxxxx<_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink>)node)._x___x___x__x_x_x_x__x, prefix + __xx__x__xx_xxx___x____x("Ý%", "Â,¸V;G(v\u0092º\u00A0$8\u0082\""), selectedTypeId);
			}
		}

		/// <summary>
		/// Builds the link type submenu for the current selection. A type is marked only when every
		/// selected link resolves and shares it. Indexing SelectedThoughtIds[0] requires at least
		/// one selected id.
		/// </summary>
		private static MenuItem __x_xxxxxxxxxxx___xx_x(MenuEntry source) 
		{
			MenuItem menu = new MenuItem(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xx__x__xx_xxx___x____x("", "²nü\u0082§)\u0080Þ"), 0, false));
			menu.SubMenu = new __x_x__x_x__x__xxxx__xx_();
			___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx context = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x;
			Guid typeId = Guid.Empty;
			Guid primaryLinkId;
			MenuItem clearItem;
			MenuItem editItem;
			_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.ThoughtSnapshot linkTypes;
			// The view's primary link is used as the reference only if it is also part of the
			// selection. Otherwise the first selected id is the reference.
			if (context.View.___x__x_xx_x_x_xxx__x_xx != null && context.View.SelectedThoughtIds.Contains(((_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)context.View.___x__x_xx_x_x_xxx__x_xx).Id))
			{
				typeId = context.View.___x__x_xx_x_x_xxx__x_xx.TypeId ?? Guid.Empty;
				primaryLinkId = ((_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)context.View.___x__x_xx_x_x_xxx__x_xx).Id;
			}
			else
			{
				___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.__xx__xx_x___xx_x_xxxxxx firstLink;
				// If the first id cannot be resolved, typeId stays Guid.Empty, but that id is
				// still skipped as the reference in the loop below.
				if (context.View._x_____x____xx_____x_x_x(context.View.SelectedThoughtIds[0], out firstLink, ___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_._x___xx_x__xxx_x__xxx___.ContextMenu))
				{
					typeId = firstLink._xxxx___xx____x_xx___x_x.TypeId ?? Guid.Empty;
				}
				primaryLinkId = context.View.SelectedThoughtIds[0];
			}
			// The comparison loop runs only when a reference type exists. For example, with
			// selected types A, A and B, it reaches B, resets typeId to Empty and stops.
			if (typeId != Guid.Empty)
			{
				foreach (Guid linkId in context.View.SelectedThoughtIds)
				{
					if (!(linkId == primaryLinkId))
					{
						___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.__xx__xx_x___xx_x_xxxxxx link;
						if (context.View._x_____x____xx_____x_x_x(linkId, out link, ___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_._x___xx_x__xxx_x__xxx___.ContextMenu))
						{
							if ((link._xxxx___xx____x_xx___x_x.TypeId ?? Guid.Empty) == typeId)
							{
								continue;
							}
						}
						// Reached when a link cannot be resolved or its type differs from the
						// reference type, so a single mismatch means no type is marked.
						typeId = Guid.Empty;
						break;
					}
				}
			}
			clearItem = new MenuItem(__xx__x__xx_xxx___x____x("ÁõÖÐÀÒÚ", ""));
			// The check is made with true only to set sensitivity. The click handler checks again
			// with false before acting, so the state is evaluated again at click time.
			if (!context._xx_x_x___xxx_xxxx___xx_(true))
			{
				clearItem.Sensitive = false;
			}
			clearItem.Clicked += delegate
			{
				if (context._xx_x_x___xxx_xxxx___xx_(false))
				{
					// ToList copies the selection at click time, so later changes to the view's
					// selection do not alter the list passed on.
					context._x_x__xxxxx_xxx___x___x_(context.View.SelectedThoughtIds.ToList());
				}
			};
			_x__xxxxx__x___x_xxxx__(clearItem);
			((Collection<MenuItem>)menu.SubMenu.Items).Add(clearItem);
			editItem = new MenuItem(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xx__x__xx_xxx___x____x("/\u000C\u001E\u0002PËéäÎØØÊ", ""), 0, false));
			if (!context._xx_x_x___xxx_xxxx___xx_(true))
			{
				editItem.Sensitive = false;
			}
			editItem.Clicked += delegate
			{
				if (context._xx_x_x___xxx_xxxx___xx_(false))
				{
					// The dialog receives a copy of the selection and the two static This
					// instances.
					_xxx_xxxx__x_x_x dialog = new _xxx_xxxx__x_x_x(_xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__, context.View.SelectedThoughtIds.ToList(), _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xxx__x___x_xx__xxxxx.This, _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xxxxxx__xx_x_xx_x___.This);
					dialog.____xxx_x_x_xxx_xxxx_x();
				}
			};
			_x__xxxxx__x___x_xxxx__(editItem);
			((Collection<MenuItem>)menu.SubMenu.Items).Add(editItem);
			((Collection<MenuItem>)menu.SubMenu.Items).Add(__xx_x_xxx_x_x_x__x_____());
			linkTypes = context.GetSnapshot();
			// Passes 0 as the starting level and the common typeId (possibly Empty) so that the
			// matching type in the snapshot's tree is marked.
			__x_x___x___x_____xxxxx_(menu, linkTypes._xxxxxx_x_xx_xx_xx___xx._x___x___x__x_x_x_x__x, 0, typeId, true);
			return menu;
		}

		/// <summary>
		/// Every menu item built here passes through this helper. It chooses one of two style
		/// arguments from IsDarkMode each time it is called.
		/// </summary>
		public static void _x__xxxxx__x___x_xxxx__(MenuItem ___x___xxx_xx__xx_xx_x)
		{
			_x_xxx____x___x__x_____x.WindowManager._xxxxx_xx_xx_____x____xx(___x___xxx_xx__xx_xx_x, _x_xxx____x___x__x_____x.IsDarkMode ? __xx__x__xx_xxx___x____x("", "") : __xx__x__xx_xxx___x____x("", "!/Gû\u0010\u000E±'î¯R¶"));
		}

		/// <summary>
		/// Both items use the same gate and call the same method with a copy of the current
		/// selection. They differ only in the integer passed: 1 for the first item, 0 for the
		/// second.
		/// </summary>
		private static MenuItem __xx_x_x_x______xxxx_x__(MenuEntry source)
		{
			MenuItem menu = new MenuItem(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xx__x__xx_xxx___x____x("~_/=a\u00058\u0008\u000E\u0011\réèàÅîÊÜÐÛÆ", "Ó\u008Blg\u009Feé"), 0, false))
			{
				SubMenu = new __x_x__x_x__x__xxxx__xx_()
			};
			___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx context = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x;
			MenuItem firstItem = new MenuItem(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xx__x__xx_xxx___x____x("", ""), 0, false));
			if (!context._xx_x_x___xxx_xxxx___xx_(true))
			{
				firstItem.Sensitive = false;
			}
			firstItem.Clicked += delegate
			{
				if (context._xx_x_x___xxx_xxxx___xx_(false))
				{
					context.___xx__x_x_x_xx____xxx(context.View.SelectedThoughtIds.ToList(), 1);
				}
			};
			_x__xxxxx__x___x_xxxx__(firstItem);
			((Collection<MenuItem>)menu.SubMenu.Items).Add(firstItem);
			MenuItem secondItem = new MenuItem(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xx__x__xx_xxx___x____x("AvtT\u0006bWV!\u001B';\u000C\u000E\r", "eé©\u0013¤s+\u0084"), 0, false));
			if (!context._xx_x_x___xxx_xxxx___xx_(true))
			{
				secondItem.Sensitive = false;
			}
			secondItem.Clicked += delegate
			{
				if (context._xx_x_x___xxx_xxxx___xx_(false))
				{
					context.___xx__x_x_x_xx____xxx(context.View.SelectedThoughtIds.ToList(), 0);
				}
			};
			_x__xxxxx__x___x_xxxx__(secondItem);
			((Collection<MenuItem>)menu.SubMenu.Items).Add(secondItem);
			return menu;
		}

		/// <summary>
		/// Returns one entry per input binding whose flag is set and whose text matches the
		/// pattern, in the order the bindings are enumerated. An empty list means nothing matched.
		/// </summary>
		public static List<_xxxxxx__x_xxxxx__xxx__._x__x__xx_____xx_xxx____> _xx_x___x____x__________(string ___x_x_xxx_x__xxxx_xx__x)
		{
			List<_xxxxxx__x_xxxxx__xxx__._x__x__xx_____xx_xxx____> results = new List<_xxxxxx__x_xxxxx__xxx__._x__x__xx_____xx_xxx____>();
			// The argument is appended to a static pattern without escaping, so any regex syntax
			// in it is applied as pattern. Matching ignores case.
			Regex regex = new Regex(_x_xxxxx_x_x______x__xxx + ___x_x_xxx_x__xxxx_xx__x, RegexOptions.IgnoreCase | RegexOptions.Compiled);
			foreach (_x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x inputBinding in __x_xx_xxx__xx_xxxx_x_x_)
			{
				if (!inputBinding._x__xxxxxxx__x_xxx__xx_x)
				{
					continue;
				}
				string commandText = _x___xx_xxxx__xx_xxxxxx_.___xxxx____________x____(inputBinding);
				if (!regex.IsMatch(commandText))
				{
					continue;
				}
				// The entry's label is the binding's first text, a separator string and the
				// matched command text.
				_xxxxxx__x_xxxxx__xxx__._x__x__xx_____xx_xxx____ entry = _xxxxxx__x_xxxxx__xxx__._x__x__xx_____xx_xxx____._x_x_____x__x_x_xxxxx_(_x___xx_xxxx__xx_xxxxxx_.__x_xxx__x__x__x_____xx(inputBinding) + __xx__x__xx_xxx___x____x("\u009Büé", "\u000B¯ý\u0003þ0\u0019m") + commandText);
				entry.____x___xx_x___x__xx__xx = inputBinding.__xx_x_x___x____xxx__x;
				_x__xx_x_xx_xx__x_xx___x keyBinding = null;
				// Only the first binding of the key-binding type is used for the shortcut; other
				// bindings on the same input are ignored.
				foreach (IInputBinding binding in inputBinding._xx_x_xx_xxxx____xxx___x)
				{
					if (binding is _x__xx_x_xx_xx__x_xx___x)
					{
						keyBinding = binding as _x__xx_x_xx_xx__x_xx___x;
						break;
					}
				}
				if (keyBinding != null)
				{
					entry._x__x__x___x_x___xx__x = _x___xx_xxxx__xx_xxxxxx_.__x_x_x_xx_xx_xxxxx____(keyBinding);
				}
				else
				{
					// Null is set explicitly when no key binding exists, so the entry shows no
					// shortcut text.
					entry._x__x__x___x_x___xx__x = null;
				}
				results.Add(entry);
			}
			return results;
		}

		/// <summary>
		/// Returns true only when it consumed an Up or Down key, moving the active list by -1 or
		/// +1. It returns false when no current controller or active panel exists, when Alt is
		/// held, or for any other key.
		/// </summary>
		private static bool ______x_x___x_x_xxxxxx(KeyboardKey key, KeyboardKeyModifiers modifiers)
		{
			if (_xx_x___xxx__x_x_x_xx_x_.Current == null || _xx_x___xxx__x_x_x_xx_x_.Current.ActivePanel == null)
			{
				return false;
			}
			if ((modifiers & KeyboardKeyModifiers.Alt) != 0)
			{
				return false;
			}
			// The first list takes priority. If its condition holds and the key is neither Up nor
			// Down, control falls through to the second check.
			if (_x_x_x_x_xx_xxxxxx_____x._xx_x_xx__xxxx____x__x_())
			{
				if (key.ConsoleKey == ConsoleKey.DownArrow)
				{
					_x_x_x_x_xx_xxxxxx_____x._xx_x_xx_x_____xx_x_x_x(1);
					return true;
				}
				if (key.ConsoleKey == ConsoleKey.UpArrow)
				{
					_x_x_x_x_xx_xxxxxx_____x._xx_x_xx_x_____xx_x_x_x(-1);
					return true;
				}
			}
			if (WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x.__x__x__.__xx___x_xx_xx__xx__x_ != null)
			{
				if (key.ConsoleKey == ConsoleKey.DownArrow)
				{
					WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x.__x__x__.__xx___x_xx_xx__xx__x_._xx_x_xx_x_____xx_x_x_x(1);
					return true;
				}
				if (key.ConsoleKey == ConsoleKey.UpArrow)
				{
					WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x.__x__x__.__xx___x_xx_xx__xx__x_._xx_x_xx_x_____xx_x_x_x(-1);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Computed on every read as DateTime.UtcNow minus the stored moment, so that field must
		/// hold a UTC time for the span to be correct.
		/// </summary>
		public static TimeSpan _xxx__xx_xx__xxx_x_xxx__ => DateTime.UtcNow - ______x_x_x_____xx_x_xx;
	}
}
