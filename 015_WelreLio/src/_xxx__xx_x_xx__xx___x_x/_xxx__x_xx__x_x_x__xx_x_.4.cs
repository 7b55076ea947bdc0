/*
 * Builds the tag and type context submenus from a shared static brain object. The tag submenu gets
 * a fixed dialog entry and then a tag tree. A recursive walk turns that tree into a flat list of
 * items that shows nesting only through icon indent. It marks the tags that every selected item
 * shares and wires each click to the brain's tag calls. A cap on the submenu's item count cuts the
 * list short. The type submenu gets an entry for the current type and a dialog entry, then hands
 * the type tree to a separate builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public partial class _xxx__x_xx__x_x_x__xx_x_
	{
		/// <summary>
		/// Adds one flat item per tag node to parentItem's submenu and recurses into children with
		/// depth + 1, so nesting shows only as a 16-pixel indent per level in the icon (depth 2
		/// gives 32). The tag whose Id equals replacedTagId is skipped together with its whole
		/// subtree. When forSelection is false, thoughtId must have a value.
		/// </summary>
		private static void _x_xxxx_x__xx_x_xx_x_xxx(MenuItem parentItem, List<_xxx______xxxxx_xx__xxx_.__xx_xx__xxx_xx_xxxx__<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>> nodes, int depth, List<Guid> taggedIds, Guid? thoughtId, Guid? replacedTagId, bool forSelection)
		{
			_x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx brain = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x;
			// In selection mode the edit right comes from the selection check, and thoughtId is
			// never read; otherwise the right is checked for this one thought.
			bool canEdit = forSelection ? brain._____xx_xxxxx_x__xxx__(true) : brain.__x_x_xx______xxx___x_x_(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxx___x___x_x___xx___x.TAG, thoughtId.Value);
			foreach (_xxx______xxxxx_xx__xxx_.__xx_xx__xxx_xx_xxxx__<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> node in nodes)
			{
				bool isTagged;
				// The cap counts every item already in the submenu, including entries the caller
				// added first. All levels share parentItem, so once the cap is reached this level
				// returns and each caller's loop returns at its next step.
				if (parentItem.SubMenu.Items.Count >= _x_x_xxxx__xxx__xxx___)
				{
					return;
				}
				_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ tag = node._xx_xxx__xxxx___xx_xx_xx;
				Image icon;
				if (tag.Id != replacedTagId)
				{
					isTagged = taggedIds.Contains(tag.Id);
					icon = new _x_xxx_xx_x__x______xx_x(tag, isTagged, depth * 16, 16, brain);
					// On macOS a tagged tag becomes a checked check-box item with an empty label,
					// and the image carries the tag.
					if (WelreLio.Common.ClientInfo.IsMacOS & isTagged)
					{
						CheckBoxMenuItem checkItem = _xx_xxxx__x_x__x_xx____.__xxx____xxx__x_x___xxxx("", false);
						checkItem.Image = icon;
						checkItem.Checked = true;
						if (canEdit)
						{
							// Runs the same calls as a tagged plain item. For a selection, the
							// check is repeated with false at click time before the call over all
							// selected ids.
							checkItem.Clicked += delegate(object sender, EventArgs e)
							{
								if (forSelection)
								{
									if (brain._____xx_xxxxx_x__xxx__(false))
									{
										brain.__x_x____xxx_xxx_x_x____(brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.ToList<Guid>(), tag.Id);
										return;
									}
								}
								else
								{
									brain.______x__xx___xx_x_xx___(thoughtId.Value, tag.Id);
								}
							};
						}
						else
						{
							checkItem.Sensitive = false;
						}
						parentItem.SubMenu.Items.Add(checkItem);
					}
					else
					{
						MenuItem tagItem = new MenuItem();
						tagItem.Image = icon;
						if (canEdit)
						{
							// tag and isTagged are locals of this iteration, so each handler keeps
							// its own values.
							tagItem.Clicked += delegate(object sender, EventArgs e)
							{
								if (isTagged)
								{
									if (forSelection)
									{
										if (brain._____xx_xxxxx_x__xxx__(false))
										{
											brain.__x_x____xxx_xxx_x_x____(brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.ToList<Guid>(), tag.Id);
											return;
										}
									}
									else
									{
										brain.______x__xx___xx_x_xx___(thoughtId.Value, tag.Id);
										return;
									}
								}
								else if (forSelection)
								{
									if (brain._____xx_xxxxx_x__xxx__(false))
									{
										brain.__xx_x_xx_xx__x___x__xxx(new List<Guid>(brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__), tag.Id);
										return;
									}
								}
								else
								{
									// For one thought, the clicked tag goes through one call. When
									// a replaced tag was given, that tag then goes through the
									// call that tagged items make on click, for the same thought.
									brain._x__x__xxx_xx_x____x(thoughtId.Value, tag.Id);
									if (replacedTagId.HasValue)
									{
										brain.______x__xx___xx_x_xx___(thoughtId.Value, replacedTagId.Value);
									}
								}
							};
						}
						else
						{
							tagItem.Sensitive = false;
						}
						___xxx__x___x__xxxxxxx_(icon, tagItem);
						parentItem.SubMenu.Items.Add(tagItem);
					}
					// Children are added right after their parent, into the same submenu.
					_x_xxxx_x__xx_x_xx_x_xxx(parentItem, node._x_x_x__xx_x__x_x__xxxx_, depth + 1, taggedIds, thoughtId, replacedTagId, forSelection);
				}
			}
		}

		/// <summary>
		/// On Windows, fills the label with spaces so its width follows the image: (width − 35) /
		/// 3.25, truncated. A 67-pixel image gives 32 / 3.25 = 9.8, so 9 spaces. On other platforms
		/// the label is left unchanged.
		/// </summary>
		private static void ___xxx__x___x__xxxxxxx_(Image image, MenuItem item)
		{
			if (WelreLio.Common.ClientInfo.IsWindows)
			{
				double spaceWidth = 3.25;
				double offset = 35.0;
				int spaceCount = (int)((image.Width - offset) / spaceWidth);
				item.Label = new string(' ', spaceCount);
			}
		}

		private static MenuItem __xx__xx__xxx__xxxx__(__x_x___xxxxx__x__xx_x context)
		{
			MenuItem tagsItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("", ""), 0, false));
			tagsItem.SubMenu = new _x____x_x_xx_____x___xxx();
			_x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx brain = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x;
			List<Guid> commonTagIds = new List<Guid>();
			Guid firstId;
			// The seed list comes from the _x_x___xxxxxxxxx___x_x object's tag data when that
			// object is non-null, is in the selection and has that data. Otherwise it comes from a
			// TAB lookup of the first selected id, and it stays empty if that lookup fails.
			if (brain._xx_x_x_x_x__x_xxx___x__._x_x___xxxxxxxxx___x_x != null && brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.Contains(brain._xx_x_x_x_x__x_xxx___x__._x_x___xxxxxxxxx___x_x.Id) && brain._xx_x_x_x_x__x_xxx___x__.__xx___x____xxxx__x_x___ != null)
			{
				commonTagIds = (from tag in brain._xx_x_x_x_x__x_xxx___x__.__xx___x____xxxx__x_x___._xx__xxxx_xx_xx_xxx_x__
				select tag.Id).ToList<Guid>();
				firstId = brain._xx_x_x_x_x__x_xxx___x__._x_x___xxxxxxxxx___x_x.Id;
			}
			else
			{
				_x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx._____x_xx_x_xxx____xx__ firstData;
				if (brain._xx_x_x_x_x__x_xxx___x__._xxxx_x__x_x_x___xxxx__x(brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__[0], out firstData, _x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx._x_x_x__xx_x_x_x___x_.TAB))
				{
					commonTagIds = (from tag in firstData._xx__xxxx_xx_xx_xxx_x__
					select tag.Id).ToList<Guid>();
				}
				firstId = brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__[0];
			}
			// Intersects the seed with each other selected item's tags: {A,B,C}, {B,C} and {C}
			// leave {C}. An item whose lookup fails is skipped rather than treated as empty. The
			// loop stops once nothing is left, and an empty seed skips it entirely.
			if (commonTagIds.Count > 0)
			{
				foreach (Guid selectedId in brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__)
				{
					if (selectedId != firstId)
					{
						_x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx._____x_xx_x_xxx____xx__ otherData;
						if (brain._xx_x_x_x_x__x_xxx___x__._xxxx_x__x_x_x___xxxx__x(selectedId, out otherData, _x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx._x_x_x__xx_x_x_x___x_.TAB))
						{
							commonTagIds = (from tag in otherData._xx__xxxx_xx_xx_xxx_x__
							select tag.Id).Intersect(commonTagIds).ToList<Guid>();
						}
						if (commonTagIds == null)
						{
							break;
						}
						if (commonTagIds.Count == 0)
						{
							break;
						}
					}
				}
			}
			MenuItem menuItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("4åéû»ÒÆÝåÙØ", "âæZUÆ"), 0, false));
			// The entry is greyed out when the selection check fails, but its click handler is
			// still attached.
			if (!brain._____xx_xxxxx_x__xxx__(true))
			{
				menuItem.Sensitive = false;
			}
			menuItem.Clicked += delegate(object sender, EventArgs e)
			{
				// Opens the dialog over a copy of all selected ids in GRAPH_TO_DICTIONARY kind.
				_xxx_xxxx____xxx_xxxxx_ dialog = new _xxx_xxxx____xxx_xxxxx_(__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x, brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.ToList<Guid>(), _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xxx__xxx_xx__xxxxx_.REALTIVE_LINKS, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.GRAPH_TO_DICTIONARY);
				dialog._x_xx___xxx_____x__x_x();
			};
			_________xx_x_x____x_x(menuItem);
			tagsItem.SubMenu.Items.Add(menuItem);
			_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx.__xxx_x__x____x_x_xxxxx tagTree = brain._xx___xxx__x_x__x_xxx__();
			// The separator and the limit note are added before the walk, so they count toward the
			// cap.
			if (tagTree._x_xx_xx____x_x__x_____x > 0)
			{
				tagsItem.SubMenu.Items.Add(__xx___x_x_x__x___x__x());
				if (tagTree._x_xx_xx____x_x__x_____x > _x_x_xxxx__xxx__xxx___)
				{
					MenuItem limitItem = new MenuItem();
					limitItem.Sensitive = false;
					// The note's text is formatted with the cap and the tree's total count as its
					// two arguments.
					limitItem.Label = string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("_|STORYm\u000E8+/\n\u000C\r\u0012ìîÝöæäÁÜÏ¯¼\u0080°\u0089\u0085\u008C\u0081", "RnÖzc\u0011ç"), 0, false), _x_x_xxxx__xxx__xxx___, tagTree._x_xx_xx____x_x__x_____x);
					tagsItem.SubMenu.Items.Add(limitItem);
				}
				// The common tags become the tagged set, with no thought and no replaced tag, in
				// selection mode.
				_x_xxxx_x__xx_x_xx_x_xxx(tagsItem, tagTree.___xx_x_xx_x_xx_xxx__xx_._x_x_x__xx_x__x_x__xxxx_, 0, commonTagIds, null, null, true);
			}
			return tagsItem;
		}

		public static MenuItem __xx___x_x_x__x___x__x()
		{
			MenuItem separator = new SeparatorMenuItem();
			// When the static flag is set, the separator and a string are passed to a helper
			// before the separator is returned.
			if (___xx__xx__xx___xxx_x_x._x_x_xxxxx__x__xxxxx_x_x)
			{
				___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x_x___x_xxx_xx_x_x_xxx_(separator, __x__xxx_xxx_xx_x__x__("", "úô¤\u0008/Î,³"));
			}
			return separator;
		}

		private static MenuItem _____xx_xxx__xx_x___x_(__x_x___xxxxx__x__xx_x context)
		{
			_x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx brain = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x;
			if (brain == null)
			{
				return null;
			}
			MenuItem typeItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("UzHX\u001Ao;95", ""), 0, false));
			// Returns null when there is no ___x___x_xxxx___x_xx__xx object, or when the mode is
			// ALL_OBJECTS_IN_BRAIN__GET_RELATIONSHIP_DATA_IN_DEFAULT_DRAW_MODE_ and that object's
			// Kind is GRAPH_TO_DICTIONARY. Because && binds tighter than ||, the null test
			// short-circuits before Kind is read.
			if (brain._xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx == null || brain._xx_x_x_x_x__x_xxx___x__._x_xx_xx__xxxx_xxx__x.___xxx_xxx___x__xxx_x__x == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.ALL_OBJECTS_IN_BRAIN__GET_RELATIONSHIP_DATA_IN_DEFAULT_DRAW_MODE_ && brain._xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx.Kind == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.GRAPH_TO_DICTIONARY)
			{
				return null;
			}
			typeItem.SubMenu = new _x____x_x_xx_____x___xxx();
			// Guid.Empty stands for no type set and selects the check-box form of the first entry
			// below.
			Guid typeId = (brain._xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx.TypeId != null) ? brain._xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx.TypeId.Value : Guid.Empty;
			string label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("", "Þð\u0099;\u0019O-U"), 0, false);
			// One edit check on the object's Id sets the enabled state of both entries.
			bool canEdit = brain.__x_x_xx______xxx___x_x_(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxx___x___x_x___xx___x.TAG, brain._xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx.Id);
			MenuItem menuItem;
			if (typeId == Guid.Empty)
			{
				menuItem = _xx_xxxx__x_x__x_xx____.__xxx____xxx__x_x___xxxx(label, true);
				if (canEdit)
				{
					menuItem.Clicked += delegate(object sender, EventArgs e)
					{
					};
				}
				else
				{
					menuItem.Sensitive = false;
				}
			}
			else
			{
				menuItem = new MenuItem(label);
				if (canEdit)
				{
					menuItem.Clicked += delegate(object sender, EventArgs e)
					{
						// The click passes the Id of _x_xx_xx__xxxx_xxx__x, a different member
						// from the object whose Id was checked for editing.
						brain._x___x_x_xxx_xx_____x_xx(brain._xx_x_x_x_x__x_xxx___x__._x_xx_xx__xxxx_xxx__x.Id);
					};
				}
				else
				{
					menuItem.Sensitive = false;
				}
			}
			_________xx_x_x____x_x(menuItem);
			typeItem.SubMenu.Items.Add(menuItem);
			MenuItem menuItem2 = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("", "÷ß\\æ"), 0, false));
			if (canEdit)
			{
				menuItem2.Clicked += delegate(object sender, EventArgs e)
				{
					// Without the flag, a message with a localized title and text is shown, and no
					// dialog opens.
					if (!___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x)
					{
						___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("", "\u008CT\u000Boi¬´"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("\0?1>'\r\u0019\u0003\u0017êâ½ÎØØÊÅüª¯\u0086¸\u0087\u0094§\u009B¬vd", ""), 0, false));
						return;
					}
					// Opens the dialog for the single object's Id in TYPE kind, while the tag
					// submenu passes the whole selection.
					_xxx_xxxx____xxx_xxxxx_ dialog = new _xxx_xxxx____xxx_xxxxx_(__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x, brain._xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx.Id, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xxx__xxx_xx__xxxxx_.REALTIVE_LINKS, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.TYPE);
					dialog._x_xx___xxx_____x__x_x();
				};
			}
			else
			{
				menuItem2.Sensitive = false;
			}
			_________xx_x_x____x_x(menuItem2);
			typeItem.SubMenu.Items.Add(menuItem2);
			_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._xx_x__xx__x_xx_xx___x typeTree = brain.____xxxx__xxxxx_xx_x_xx_();
			// The type tree is added after a separator only when it has entries, starting at depth
			// 0 with the current typeId.
			if (typeTree._x_xx_xx____x_x__x_____x > 0)
			{
				typeItem.SubMenu.Items.Add(__xx___x_x_x__x___x__x());
				_x__xxx___xxxxxxx____x(typeItem, typeTree.___xx_x_xx_x_xx_xxx__xx_._x_x_x__xx_x__x_x__xxxx_, 0, typeId, false);
			}
			return typeItem;
		}
	}
}
