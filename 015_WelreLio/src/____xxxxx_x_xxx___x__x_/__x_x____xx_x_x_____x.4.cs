/*
 * Builds Xwt menu items for two submenus: a theme submenu and a type submenu for the brain
 * session's active item. The theme builder reads the stored ThemeSetting for a ViewKey and adds
 * one image item per theme. A click on a theme item either sets a theme override on the current
 * view, or saves the setting and pushes it to the views of every stack. The type builder adds two
 * fixed entries and then the TypeTree, which a recursive helper lays out as an indented flat list,
 * and its click handlers call BrainSession to set or reapply a type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ViewKey = WelreLio._______x____xxxxx_x_xxxx._xx___x_xxx_x_x_x_x_xxx;
using ThemeSetting = WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__._xxxxx_x__x_x___x__x_xxx;
using ThemeKind = WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx;
using Themes = WelreLio._______x____xxxxx_x_xxxx.__xx_xx__xx_xx_xx__;
using Strings = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__;
using BrainSession = WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x;
using ItemBase = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__;
using TypeEntry = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___;
using TypeTree = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x._x__xxx___xx_xxx_x_xx__;
using TypeTreeBase = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__xx_x_x__xxxx_xx_x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>;
using TypeNode = WelreLio.__xxx_xxxxx_xxxx__xxx_._x_xx__x__x____x_xx__x<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>;
using KeyedTypeNode = WelreLio.__xxx_xxxxx_xxxx__xxx_._x_x_x_xx_xx_x<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___, System.Guid>;
using BrainKind = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_;
using ItemKind = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x;
using PermissionKind = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___xxx_____x___x_xx;
using NoteKind = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__;

namespace WelreLio.____xxxxx_x_xxx___x__x_ {

	public partial class __x_x____xx_x_x_____x
	{
		/// <summary>
		/// Returns a theme submenu. When forCurrentView is true it edits only the current view's
		/// nullable theme override; otherwise it edits and saves the ThemeSetting stored under both
		/// parts of viewKey.
		/// </summary>
		private static global::Xwt.MenuItem __x_xxxxx__x_x_x__x_xx(__xxx_x___xx___xxxxxxx__ owner, ViewKey viewKey, bool forCurrentView)
		{
			global::Xwt.MenuItem themeMenu = new global::Xwt.MenuItem(Strings.GetText(forCurrentView ? ______xxxx__xxx_x___xx("VGGE\u0019}0?'5\u000C<\u000E\u0014>ëçýëÓ", "") : ______xxxx__xxx_x___xx("", "=+¦W\u0017:\u000C±"), 0, false));
			themeMenu.SubMenu = new _xx_____x_x_xxxx__xxx_();
			// The lookup uses both key parts. When nothing is stored, a new ThemeSetting built
			// from the first part alone is used, so the click handlers always have an object to
			// write into and save.
			ThemeSetting themeSetting = ___x__x___xxx__xxxx_____._x_____x__xx__x_x_x_xx_x.___x_x__xx__xxx_x__(viewKey._x_x_xx______xxxx_xxx_x, viewKey._xx_______x____x_xxx__xx);
			if ((object)themeSetting == null)
			{
				themeSetting = new ThemeSetting(viewKey._x_x_xx______xxxx_xxx_x);
			}
			// These stay null and false unless forCurrentView is true, and only the current-view
			// branches of the closures read them.
			___x_x____x_x_xxxx_xxx currentView = null;
			bool useDefault = false;
			if (forCurrentView)
			{
				currentView = _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__._____x_xx_xxxx_xxxx_x__x.__xx_xxx_xx_x__xx_xx__xx;
				// The default entry is checked when the view has no override (null), and clicking
				// it clears the override back to null.
				global::Xwt.CheckBoxMenuItem defaultItem = new global::Xwt.CheckBoxMenuItem(Strings.GetText(______xxxx__xxx_x___xx(",\r\u0001\u0003SÑø÷ÛÒÆÇÛÿ¬¦¾ª", ""), 0, false));
				ThemeKind? viewTheme = currentView._xx__x_x__x___xx_x_x;
				useDefault = !viewTheme.HasValue;
				defaultItem.Checked = useDefault;
				themeMenu.SubMenu.Items.Add(defaultItem);
				defaultItem.Clicked += delegate(object sender, EventArgs e)
				{
					currentView._xx__x_x__x___xx_x_x = null;
				};
				themeMenu.SubMenu.Items.Add(new global::Xwt.SeparatorMenuItem());
			}
			// In current-view mode the last theme index is left out. For example, a count of 5
			// lists indices 0 to 3.
			int themeCount = Themes._x_x_x__xxx_x___xxxx_xx_;
			if (forCurrentView)
			{
				themeCount--;
			}
			for (int i = 0; i < themeCount; i++)
			{
				global::Xwt.MenuItem themeItem = new global::Xwt.MenuItem();
				ThemeKind theme = Themes._x___xx___xx_x_x___xx_x(i);
				// The localized label key is a fixed prefix concatenated with the per-index value
				// from Themes.
				string label = Strings.GetText(______xxxx__xxx_x___xx("RwsI_zZ/,#y", "9Ð\u009Cjv\\Rb\u001F&þ") + Themes._xxxx_x_x_x_x_xxx_xx_xx_(i), 0, false);
				ThemeKind? storedTheme = themeSetting._x__xxxx_x_x_xx_xx____x;
				ThemeKind settingTheme;
				// A null stored theme counts as a fixed fallback kind, so in key mode the fallback
				// entry shows as selected.
				if (!storedTheme.HasValue)
				{
					settingTheme = ThemeKind.__xx_xxx__x________xx;
				}
				else
				{
					settingTheme = storedTheme.Value;
				}
				// In view mode an item is selected only when an override exists and equals this
				// theme. In key mode it is compared with the stored or fallback theme.
				bool isSelected = forCurrentView ? (!useDefault && currentView._xx__x_x__x___xx_x_x == theme) : settingTheme == theme;
				_x________xx____x___x__ themeImage = new _x________xx____x___x__(label, _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(theme), isSelected, 0, 16);
				themeItem.Image = themeImage;
				_xx_x_xxx__xx_xx_x_x___(themeImage, themeItem);
				// The handler captures theme, which is declared inside the loop, so each item
				// keeps its own theme rather than the last one.
				themeItem.Clicked += delegate(object sender, EventArgs e)
				{
					if (!forCurrentView)
					{
						// The theme is written into the same ThemeSetting instance, which is then
						// saved under both key parts.
						themeSetting._x__xxxx_x_x_xx_xx____x = theme;
						___x__x___xxx__xxxx_____._x_____x__xx__x_x_x_xx_x.___xx__xx_xx_x__x_x_x(viewKey._x_x_xx______xxxx_xxx_x, viewKey._xx_______x____x_xxx__xx, themeSetting);
						foreach (_xx__x_xx_x_____x_x_xxx stack in _xx__x_xx_x_____x_x_xxx._xxx_x__x_xx_xx_xx_x_x_x)
						{
							foreach (___x_x____x_x_xxxx_xxx view in stack._____x_xx_xxxx_xxxx_x__x._xx_x___xxx__x_x__xx___x._xxx_______xx___xx___x_x)
							{
								// A view matches only when its key is non-null and both parts are
								// equal, and matching views receive the setting object itself.
								// Other views get the setting and the second key part through
								// their renderer, but only when the renderer has that type and a
								// non-null inner object.
								if (view.____x__x__xxxx_xxxxxx_x != null && view.____x__x__xxxx_xxxxxx_x._x_x_xx______xxxx_xxx_x == viewKey._x_x_xx______xxxx_xxx_x && view.____x__x__xxxx_xxxxxx_x._xx_______x____x_xxx__xx == viewKey._xx_______x____x_xxx__xx)
								{
									view._xxxx____xx_x__x__x__x_ = themeSetting;
								}
								else
								{
									__x_____xxxxxx_xxxx_x__ renderer = view._x______xxxx_x__xx__x_xx as __x_____xxxxxx_xxxx_x__;
									if (renderer != null && renderer._x__xxxxx__xxxxxx______ != null)
									{
										renderer._x__xxxxx__xxxxxx______._x_x_xx__xxx__x__xx_x__(themeSetting, viewKey._xx_______x____x_xxx__xx);
									}
								}
							}
							// Each stack's container is redrawn once, after all of its views have
							// been updated.
							stack._____x_xx_xxxx_xxxx_x__x._xx_x___xxx__x_x__xx___x.QueueDraw();
						}
					}
					else
					{
						// View mode changes only this view's override and redraws its control;
						// nothing is saved.
						currentView._xx__x_x__x___xx_x_x = theme;
						currentView._xx__x_x__x__x_xx__x.QueueDraw();
					}
				};
				themeMenu.SubMenu.Items.Add(themeItem);
			}
			return themeMenu;
		}

		/// <summary>
		/// Returns null when there is no session, no active item, or an Announcement session whose
		/// active item is Undefined, so callers must skip a null result.
		/// </summary>
		private static global::Xwt.MenuItem _xx_x___xxx__x_xx_x__xx(__xxx_x___xx___xxxxxxx__ owner)
		{
			BrainSession brain = _xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__;
			if ((object)brain == null)
			{
				return null;
			}
			global::Xwt.MenuItem typeMenu = new global::Xwt.MenuItem(Strings.GetText(______xxxx__xxx_x___xx("", "àtS\u008C\u00958"), 0, false));
			// Because && binds tighter than ||, this reads as: active item is null, or (kind is
			// Announcement and item kind is Undefined).
			if (brain.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x == null || brain.__x__xx___x___x__x__x_x_._______xx__x_x_xxx_xx__._xx_x____xx__xx_xxxx__x == BrainKind.Announcement && brain.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x.Kind == ItemKind.Undefined)
			{
				return null;
			}
			typeMenu.SubMenu = new _xx_____x_x_xxxx__xxx_();
			// A missing TypeId becomes Guid.Empty, which means no type. The same value is later
			// passed to the tree walk, so no entry there is marked unless its Id is Guid.Empty.
			Guid typeId = brain.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x.TypeId.HasValue ? brain.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x.TypeId.Value : Guid.Empty;
			global::Xwt.MenuItem typeItem;
			string typeLabel = Strings.GetText(______xxxx__xxx_x___xx("", "ëâ\u009Eô7\u0011a+«"), 0, false);
			// Checks PermissionKind.All on the active item's Id. The result decides all the
			// handlers below: without permission the items are shown but disabled, not hidden.
			bool canEdit = brain.______xxxx__xxxx__xx___(PermissionKind.All, ((ItemBase)brain.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x).Id);
			if (typeId == Guid.Empty)
			{
				// With no type, the first entry is built by the same helper the tree walk uses for
				// a selected entry.
				typeItem = ___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__(typeLabel, true);
				if (canEdit)
				{
					typeItem.Clicked += delegate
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
				typeItem = new global::Xwt.MenuItem(typeLabel);
				if (canEdit)
				{
					typeItem.Clicked += delegate
					{
						// Passes the Id of the session object whose kind was compared with
						// BrainKind.Announcement, not the active item's Id.
						brain._xxxx_xxxxxx___xxx_xxxx_(brain.__x__xx___x___x__x__x_x_._______xx__x_x_xxx_xx__.Id);
					};
				}
				else
				{
					typeItem.Sensitive = false;
				}
			}
			___xxx_x_______xx_x___x_(typeItem);
			typeMenu.SubMenu.Items.Add(typeItem);
			global::Xwt.MenuItem editItem = new global::Xwt.MenuItem(Strings.GetText(______xxxx__xxx_x___xx("Mb``2mOFlF6(", ""), 0, false));
			if (canEdit)
			{
				editItem.Clicked += delegate
				{
					// If the static flag is set, a dialog opens for the active item's Id with
					// associatedNote and OpenTV. Otherwise a message is shown, built from two
					// localized strings.
					if (___x__x___xxx__xxxx_____._x__x_xxxx__xxx_xx_x_x_)
					{
						_xxx_x_x__xxxxx_x___x___ dialog = new _xxx_x_x__xxxxx_x___x___(_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_, ((ItemBase)brain.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x).Id, NoteKind.associatedNote, ItemKind.OpenTV);
						dialog.__xxx_xxx_xxx_x__x__x_x_();
					}
					else
					{
						___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(Strings.GetText(______xxxx__xxx_x___xx("HgyFoUQK/\":u7\u0019\u0017\u0005\u001FáéÇõñÚÀ", "àÖ\"4\u001Cõ"), 0, false), Strings.GetText(______xxxx__xxx_x___xx("", "â\u0097H\u008A÷æZT"), 0, false));
					}
				};
			}
			else
			{
				editItem.Sensitive = false;
			}
			___xxx_x_______xx_x___x_(editItem);
			typeMenu.SubMenu.Items.Add(editItem);
			TypeTree typeTree = brain._xx__xxx_xx_xx___xxx_x__();
			// The separator and tree are added only when the count is positive, starting from the
			// root's children at depth 0 with multi-select off.
			if (((TypeTreeBase)typeTree)._______xxx_x_x_xxxx_xx__ > 0)
			{
				typeMenu.SubMenu.Items.Add(__xxxx____xxx_x_____xx__());
				_xx__x_xx_xxx_x__x__xx_(typeMenu, ((TypeNode)((TypeTreeBase)typeTree).____x____x_x___xx_____x_).___x__xxxxx_xxxxx_x_x, 0, typeId, false);
			}
			return typeMenu;
		}

		/// <summary>
		/// Adds one item per node and then recurses into that node's children at depth + 1.
		/// Children therefore appear right after their parent, indented by depth * 16 (depth 2
		/// gives 32).
		/// </summary>
		private static void _xx__x_xx_xxx_x__x__xx_(global::Xwt.MenuItem parentItem, List<TypeNode> nodes, int depth, Guid selectedTypeId, bool multiSelect)
		{
			BrainSession brain = _xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__;
			// Computed again on every recursion level. Multi-select asks the session check with
			// true; single-select tests permission using the kind and Id of the session object.
			bool canChange = multiSelect ? brain.__x_____x__xxx_xxx_xx_xx(true) : brain.______xxxx__xxxx__xx___(brain.__x__xx___x___x__x__x_x_._______xx__x_x_xxx_xx__._xx_x____xx__xx_xxxx__x, brain.__x__xx___x___x__x__x_x_._______xx__x_x_xxx_xx__.Id);
			// Each element is cast to KeyedTypeNode by foreach, which throws InvalidCastException
			// for any node of another type.
			foreach (KeyedTypeNode node in nodes)
			{
				TypeEntry entry = ((TypeNode)node)._xx__x__x__x____x_x_xx_x;
				global::Xwt.Drawing.Image image = new __xxx___x_x__________xx(entry, selectedTypeId == ((ItemBase)entry).Id, depth * 16, 16, brain);
				// A check box is used only when the static flag is on and the entry is the
				// selected type. Otherwise even the selected entry is a plain item, with the
				// selection shown only through the image's flag.
				if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ && selectedTypeId == ((ItemBase)entry).Id)
				{
					global::Xwt.CheckBoxMenuItem checkBoxMenuItem = ___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__("", true);
					checkBoxMenuItem.Image = image;
					if (canChange)
					{
						checkBoxMenuItem.Clicked += delegate
						{
							if (multiSelect)
							{
								// Multi-select goes ahead only if the session check with false
								// passes, and passes a ToList copy of the selection, so later
								// changes to the collection don't affect the call.
								if (brain.__x_____x__xxx_xxx_xx_xx(false))
								{
									brain._x_xxx_xxxxx_xxxxxx___xx(brain.__x__xx___x___x__x__x_x_._xxx_x___x_____xxx_xx__x.ToList());
								}
							}
							else
							{
								// Single-select reapplies using the active item's Id alone.
								brain._xxxx_xxxxxx___xxx_xxxx_(((ItemBase)brain.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x).Id);
							}
						};
					}
					else
					{
						checkBoxMenuItem.Sensitive = false;
					}
					parentItem.SubMenu.Items.Add(checkBoxMenuItem);
				}
				else
				{
					global::Xwt.MenuItem menuItem = new global::Xwt.MenuItem();
					menuItem.Image = image;
					if (canChange)
					{
						menuItem.Clicked += delegate
						{
							// Clicking a plain item for the selected type, which happens when the
							// flag is off, behaves exactly like the check box.
							if (selectedTypeId == ((ItemBase)entry).Id)
							{
								if (multiSelect)
								{
									if (brain.__x_____x__xxx_xxx_xx_xx(false))
									{
										brain._x_xxx_xxxxx_xxxxxx___xx(brain.__x__xx___x___x__x__x_x_._xxx_x___x_____xxx_xx__x.ToList());
									}
								}
								else
								{
									brain._xxxx_xxxxxx___xxx_xxxx_(((ItemBase)brain.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x).Id);
								}
							}
							else if (multiSelect)
							{
								if (brain.__x_____x__xxx_xxx_xx_xx(false))
								{
									// For another type, multi-select passes the selection copy and
									// the entry Id; single-select below passes the active item's
									// Id and the entry Id.
									brain._x____x___x__x__xxxxxx(brain.__x__xx___x___x__x__x_x_._xxx_x___x_____xxx_xx__x.ToList(), ((ItemBase)entry).Id);
								}
							}
							else
							{
								brain._xxxx_x__x_x_xx______(((ItemBase)brain.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x).Id, ((ItemBase)entry).Id);
							}
						};
					}
					else
					{
						menuItem.Sensitive = false;
					}
					// The shared helper is called for plain items only, never for the check box.
					_xx_x_xxx__xx_xx_x_x___(image, menuItem);
					parentItem.SubMenu.Items.Add(menuItem);
				}
				// Recursion ends on a node whose child list is empty.
				_xx__x_xx_xxx_x__x__xx_(parentItem, ((TypeNode)node).___x__xxxxx_xxxxx_x_x, depth + 1, selectedTypeId, multiSelect);
			}
		}
	}
}
