/*
 * Builds the tag menu for the selected thoughts as one flat submenu. The entry method works out
 * which tag ids every selected thought shares and adds an edit entry and, when the tag tree has
 * entries, a separator. It then fills the tag tree depth-first, indenting each tag's image by its
 * depth. Each tag item's click handler makes a brain call chosen by whether the tag is checked,
 * and by whether the menu serves the whole selection or a single thought. A shared item limit caps
 * how many entries the submenu can hold.
 */
using CalsaVia.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio.___xxxxx___x____x_______._xxx_xx_xxx__x___x_xx;
using WelreLio.Client;
using WelreLio.Client.Mobile;
using WelreLio.Client.Service;
using WelreLio.Esperanto.PredefinedRules;
using WelreLio.Resources;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.___xxxxx___x____x_______
{
	public partial class ___x_xx_xxx_x_x____x_x_x
	{
		/// <summary>
		/// Adds tagNodes and their descendants depth-first into parentMenuItem's one submenu, so
		/// nesting shows only as image indentation (depth 2 gives a 32-pixel offset). When
		/// forSelection is false, thoughtId must have a value, because it is dereferenced here and
		/// in the click handlers.
		/// </summary>
		private static void _x__xxxx__x_x_xx_xxxxxx_(MenuItem parentMenuItem, List<__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>> tagNodes, int depth, List<Guid> checkedTagIds, Guid? thoughtId, Guid? replacedTagId, bool forSelection)
		{
			__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ brain = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
			// canEdit is fixed when the menu is built, and it decides whether click handlers are
			// attached at all.
			bool canEdit = forSelection ? brain._____x__xx_____x____(true) : brain._xx_xx_______x_x_xxx__x_(_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Edit, thoughtId.Value);
			foreach (__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x> tagNode in tagNodes)
			{
				// The count covers every item already in the submenu, including the edit entry,
				// separator and limit label, so those use up part of the limit; the recursive
				// calls share this check.
				if (parentMenuItem.SubMenu.Items.Count >= ___x_xx_xxx_x_x____x_x_x._xx_xxx_xxx__xx_x_x_x_)
				{
					break;
				}
				_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x tag = tagNode.__xxxxxxxx__x___x__x_x__;
				Xwt.Drawing.Image tagImage;
				bool isChecked;
				// The replaced tag is left out, and since the recursion sits inside this branch,
				// so are all its descendants.
				if (tag.Id != replacedTagId)
				{
					isChecked = checkedTagIds.Contains(tag.Id);
					tagImage = new _x__x_x__xx_xx_xx_x__xx(tag, isChecked, depth * 16, 16, brain);
					// On GTK a checked tag becomes a real check item with an empty label; on other
					// platforms the checked state reaches the user only through the image built
					// above.
					if (WelreLio.Common.PlatformInfo.IsGtk && isChecked)
					{
						CheckBoxMenuItem checkedMenuItem = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x("", false);
						checkedMenuItem.Image = tagImage;
						checkedMenuItem.Checked = true;
						if (canEdit)
						{
							checkedMenuItem.Clicked += delegate(object sender, EventArgs e)
							{
								if (forSelection)
								{
									// Permission is checked again with false when the click
									// happens, apart from the canEdit value taken at build time.
									if (brain._____x__xx_____x____(false))
									{
										brain._x__xxxxxxx_x__x_x_x_xx_(brain._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.ToList(), tag.Id);
									}
								}
								else
								{
									brain.__x__xx__xx_x__x__x____x(thoughtId.Value, tag.Id);
								}
							};
						}
						else
						{
							checkedMenuItem.Sensitive = false;
						}
						parentMenuItem.SubMenu.Items.Add(checkedMenuItem);
					}
					else
					{
						MenuItem tagMenuItem = new MenuItem();
						tagMenuItem.Image = tagImage;
						if (canEdit)
						{
							tagMenuItem.Clicked += delegate(object sender, EventArgs e)
							{
								// isChecked is captured per item, so each handler acts on the
								// state the menu showed when it was built.
								if (isChecked)
								{
									if (forSelection)
									{
										if (brain._____x__xx_____x____(false))
										{
											brain._x__xxxxxxx_x__x_x_x_xx_(brain._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.ToList(), tag.Id);
										}
									}
									else
									{
										brain.__x__xx__xx_x__x__x____x(thoughtId.Value, tag.Id);
									}
								}
								else if (forSelection)
								{
									if (brain._____x__xx_____x____(false))
									{
										brain.__x_xxxxxx_xx_xxx_xx___(new List<Guid>(brain._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_), tag.Id);
									}
								}
								else
								{
									// After the call for the chosen tag, the call used for checked
									// tags is applied to the replaced tag, so a single click swaps
									// one tag for another.
									brain._xxxxx_x_x_xxx_xxxx____(thoughtId.Value, tag.Id);
									if (replacedTagId.HasValue)
									{
										brain.__x__xx__xx_x__x__x____x(thoughtId.Value, replacedTagId.Value);
									}
								}
							};
						}
						else
						{
							tagMenuItem.Sensitive = false;
						}
						___x_xx_xxx_x_x____x_x_x._xxxxx__x___x____xxx___(tagImage, tagMenuItem);
						parentMenuItem.SubMenu.Items.Add(tagMenuItem);
					}
					___x_xx_xxx_x_x____x_x_x._x__xxxx__x_x_xx_xxxxxx_(parentMenuItem, tagNode.__xxx____x____xxxx_x__x_, depth + 1, checkedTagIds, thoughtId, replacedTagId, forSelection);
				}
			}
		}

		/// <summary>
		/// With accessible text on, fills the label with spaces to span the image width. For a
		/// 100-pixel image, (100 - 35) / 3.25 gives 20 spaces.
		/// </summary>
		private static void _xxxxx__x___x____xxx___(Xwt.Drawing.Image image, MenuItem menuItem)
		{
			if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
			{
				double spaceWidth = 3.25;
				double imageMargin = 35.0;
				int spaceCount = (int)(((double)image.Width - imageMargin) / spaceWidth);
				menuItem.Label = new string(' ', spaceCount);
			}
		}

		/// <summary>
		/// Reading index 0 requires at least one selected thought.
		/// </summary>
		private static MenuItem ____x_xxx__xx____xx___(_x_x________xx_xx_xxxx_ owner)
		{
			MenuItem tagsMenuItem = new MenuItem(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("cPR6d\u0002=3\u0003\u000E\0\u0012íçÄöùÖ", "\u001F(?§Ã\t£j&")));
			tagsMenuItem.SubMenu = new _xx_x_xxx_xx_x_x____();
			__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ brain = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
			List<Guid> commonTagIds = new List<Guid>();
			Guid firstThoughtId;
			// The tags already held for one thought are used only when that thought is part of the
			// selection and its info object is present; otherwise they are fetched for the first
			// selected id.
			if (brain._xx__x__xxxxxxxx___xx.____xx__x_x___xx_xxxxxx != null && brain._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.Contains(brain._xx__x__xxxxxxxx___xx.____xx__x_x___xx_xxxxxx.Id) && brain._xx__x__xxxxxxxx___xx._x__x_____x____xx___x_xx != null)
			{
				commonTagIds = brain._xx__x__xxxxxxxx___xx._x__x_____x____xx___x_xx.__xxx__xx__xx__x__xx__.Select(tag => tag.Id).ToList();
				firstThoughtId = brain._xx__x__xxxxxxxx___xx.____xx__x_x___xx_xxxxxx.Id;
			}
			else
			{
				__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.__x____xxx____x_x__xx__ firstThoughtInfo;
				// If the lookup fails, commonTagIds stays empty, so the intersection loop below is
				// skipped and no tag shows as checked.
				if (brain._xxx___x_x__xxxxx___xx__(brain._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_[0], out firstThoughtInfo, __xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xxxxxx____xx_____x.Tags))
				{
					commonTagIds = firstThoughtInfo.__xxx__xx__xx__x__xx__.Select(tag => tag.Id).ToList();
				}
				firstThoughtId = brain._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_[0];
			}
			if (commonTagIds.Count > 0)
			{
				// Intersects with each other thought's tags. For example, {1,2,3}, {2,3} and {3}
				// leave {3}. A thought whose lookup fails leaves the set unchanged, and the loop
				// stops once the set is empty.
				foreach (Guid guid in brain._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_)
				{
					if (guid != firstThoughtId)
					{
						__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.__x____xxx____x_x__xx__ thoughtInfo;
						if (brain._xxx___x_x__xxxxx___xx__(guid, out thoughtInfo, __xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xxxxxx____xx_____x.Tags))
						{
							commonTagIds = thoughtInfo.__xxx__xx__xx__x__xx__.Select(tag => tag.Id).Intersect(commonTagIds).ToList();
						}
						if (commonTagIds.Count == 0)
						{
							break;
						}
					}
				}
			}
			MenuItem editTagsMenuItem = new MenuItem(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("", "BQe¶Øì\u001Eåá22¸")));
			// The edit entry is disabled, not removed, when the permission check with true fails.
			if (!brain._____x__xx_____x____(true))
			{
				editTagsMenuItem.Sensitive = false;
			}
			editTagsMenuItem.Clicked += delegate(object sender, EventArgs e)
			{
				new ___x_xxxxxxx___xxxx_x_xx(__xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x, brain._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.ToList(), _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_x__x___x__x_x___x_x.Tags, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tags)._xx_x_x_x__xx_xxx__x_xx_();
			};
			___x_xx_xxx_x_x____x_x_x.___xxx__xxxx_xxxx_x__x_x(editTagsMenuItem);
			tagsMenuItem.SubMenu.Items.Add(editTagsMenuItem);
			_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_ tagTree = brain._____x_x__x___xxx____x__();
			if (tagTree._x_x___x__x_x____x_x_ > 0)
			{
				tagsMenuItem.SubMenu.Items.Add(___x_xx_xxx_x_x____x_x_x._x__xx_xxx_xx_____xx__());
				// If the tree holds more tags than the limit, a disabled label formatted with the
				// limit and the total count warns that the list is cut short.
				if (tagTree._x_x___x__x_x____x_x_ > ___x_xx_xxx_x_x____x_x_x._xx_xxx_xxx__xx_x_x_x_)
				{
					MenuItem limitMenuItem = new MenuItem();
					limitMenuItem.Sensitive = false;
					limitMenuItem.Label = string.Format(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("ÕúÕÞÕÜ§ç\u0094¾\u00AD\u0095\u0080\u0092\u0083kgwZ\u007F]m^U4&;\u0019;0\n\u0015\n", "\u009Bêgª\u008A\u008C÷DiaJÕt")), _xx_xxx_xxx__xx_x_x_x_, tagTree._x_x___x__x_x____x_x_);
					tagsMenuItem.SubMenu.Items.Add(limitMenuItem);
				}
				// Fills the menu from the root's children at depth 0 in selection mode, with no
				// thought or replaced tag, and marks the shared tags as checked.
				___x_xx_xxx_x_x____x_x_x._x__xxxx__x_x_xx_xxxxxx_(tagsMenuItem, tagTree._xx_x___xx_xxxxx_xx.__xxx____x____xxxx_x__x_, 0, commonTagIds, null, null, true);
			}
			return tagsMenuItem;
		}

		public static MenuItem _x__xx_xxx_xx_____xx__()
		{
			Xwt.SeparatorMenuItem separatorMenuItem = new Xwt.SeparatorMenuItem();
			// The separator's accessible text depends on whether accessibility is active on the UI
			// platform.
			_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.__x_xx_xx_xx_x___xx_xxx_(separatorMenuItem, PlatformServices.UiPlatform.IsAccessibilityActive ? _xxxxxx__xx_x__xxxx_xx("\u008C®¤¶©\u0084\u0096\u009CLmacNA[SK!3!'", "(Ò>\u008F\\ù1M+s]Ñ") : _xxxxxx__xx_x__xxxx_xx("WKNXCs*(6\u0017\u0004\u0006\u001A%\u0018ôêàøÔÈÜ", "$\u0006¦J-¶xZKD\u0002²"));
			return separatorMenuItem;
		}
	}
}
