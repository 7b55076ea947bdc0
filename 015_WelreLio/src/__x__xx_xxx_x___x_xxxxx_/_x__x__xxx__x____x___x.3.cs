/*
 * Builds a context-menu section for the current selection: a root item holding a Show entry and,
 * when related items exist, a separator, an optional overflow notice and an indented tree of
 * related items. The root builder first works out which child ids the selected items share. It
 * then passes those ids to the recursive tree builder as the set to show as selected. The tree
 * builder walks nodes depth-first, stops once the submenu reaches the item limit, and wires each
 * entry's click to a brain operation chosen by selection state and mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___x_x_x_xxx_xxxxxx__x;
using WelreLio.__x__x_xx_x_x_xxxx__;
using WelreLio.__xx_xxxxx_xx__xx___;
using WelreLio._x____xx_x__x_____x__;
using WelreLio._x_xx__x_xxx__xxxxx_x;
using WelreLio._x_xx_xxxx___x_x_x__x;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___;
using MenuItem = Xwt.MenuItem;
using Point = Xwt.Point;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
	public partial class _x__x__xxx__x____x___x
	{
		/// <summary>
		/// Adds one entry per node and then recurses into that node's children with depth + 1, so
		/// entries appear in pre-order and indent 16 pixels per level (depth 2 gives a 32-pixel
		/// offset). A node equal to excludedId is skipped together with its whole subtree. In
		/// single mode parentId must have a value, because the edit check and the click handlers
		/// read parentId.Value; multi mode never reads it.
		/// </summary>
		private static void _x___xx_x_xx_xxxxxxxx___(MenuItem menuItem, List<_x_x____xx_x_xx_x__xxx__<______x_x_x_xxxxx_x__x_x>> nodes, int depth,
			List<Guid> selectedIds, Guid? parentId, Guid? excludedId, bool multiSelection)
		{
			var brain = _x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____;
			var canEdit = multiSelection ? brain.___xx__xx__x_____x___xx_(true)
				: brain.__xx__xx__x________x(_x__x_____x_x_xx___xxx_x.Show, parentId.Value);

			foreach (var node in nodes)
			{
				// The limit counts every item already in the submenu, including Show and the
				// separator. A return here ends only this level, but outer levels return at their
				// next check.
				if (menuItem.SubMenu.Items.Count >= _x___x_____x_xx_xx__xx__)
				{
					return;
				}

				var thought = node._xxx___x_x_xxxxx_x_xx__x;
				bool isSelected;
				Image image;
				if (thought.Id != excludedId)
				{
					isSelected = selectedIds.Contains(thought.Id);
					image = new ___xx_____x_x_____xx__x_(thought, isSelected, depth * 16, 16, brain);

					// Checked entries are used only when this static flag is set; otherwise a
					// selected node gets a plain item and its selection state is handled inside
					// the click handler.
					if (_xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___ && isSelected)
					{
						var on = _x_xxxx_xxx__x__xx_x_x_x.___x___xx_x___x_xx____("", false);
						on.Image = image;
						on.Checked = true;

						if (canEdit)
						{
							on.Clicked += (sender, e) =>
							{
								if (multiSelection)
								{
									// The edit check is repeated at click time with false, and the
									// action receives a copy of the selection list taken when the
									// click happens.
									if (brain.___xx__xx__x_____x___xx_(false))
									{
										brain._xxx____x___x_xx____x___(brain.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.ToList(), thought.Id);
									}
								}
								else
								{
									brain._x____xxxxx_____xx_xxxxx(parentId.Value, thought.Id);
								}
							};
						}
						else
						{
							on.Sensitive = false;
						}

						menuItem.SubMenu.Items.Add(on);
					}
					else
					{
						var @or = new MenuItem();
						@or.Image = image;
						if (canEdit)
						{
							@or.Clicked += (sender, e) =>
							{
								if (isSelected)
								{
									if (multiSelection)
									{
										if (brain.___xx__xx__x_____x___xx_(false))
										{
											brain._xxx____x___x_xx____x___(brain.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.ToList(), thought.Id);
										}
									}
									else
									{
										brain._x____xxxxx_____xx_xxxxx(parentId.Value, thought.Id);
									}
								}
								else if (multiSelection)
								{
									if (brain.___xx__xx__x_____x___xx_(false))
									{
										brain.___x___x_xxxxxxx__xxx__(new List<Guid>(brain.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_), thought.Id);
									}
								}
								else
								{
									// Picking an unselected node in single mode applies it under
									// parentId and, when an excluded id was given, also calls on
									// that id the method that selected nodes call on click.
									brain.___x_xxx____xx___x____x_(parentId.Value, thought.Id);
									if (excludedId != null)
									{
										brain._x____xxxxx_____xx_xxxxx(parentId.Value, excludedId.Value);
									}
								}
							};
						}
						else
						{
							@or.Sensitive = false;
						}

						// Only plain items get the padding label; checked items keep the empty
						// label given by the factory.
						_xx_x_xxxxxx_xxx__x_(image, @or);
						menuItem.SubMenu.Items.Add(@or);
					}


					_x___xx_x_xx_xxxxxxxx___(menuItem, node.__xxxxx_xxxxxx_x_xx__xx_, depth + 1, selectedIds,
						parentId,
						excludedId,
						multiSelection);
				}
			}
		}

		private static void _xx_x_xxxxxx_xxx__x_(Image image, MenuItem item)
		{
			if (_xx__xx_____xx___xxxx_.__xxxxx_xx___xx___xxxxxx)
			{
				var windows10spacing = 3.25;
				var magic = 35;
				// For example, an image 100 wide gives (100 - 35) / 3.25 = 20 spaces, truncated
				// toward zero by the int cast.
				var spaces = (int)((image.Width - magic) / windows10spacing);
				item.Label = new string(' ', spaces);
			}
		}

		private static MenuItem ____x_xxxx__x_x___x_x__(__xx__x__xxxx__x____xx owner)
		{
			var rootItem = new MenuItem(___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("\u009A»\u008B\u0099Ý©geutjLC]n /<", "y¢1\u008A"), 0, false));
			rootItem.SubMenu = new ______x__xxx_xx_x__x_x_();
			var brain = _x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____;
			List<Guid> commonChildIds = new List<Guid>();
			Guid primaryId;
			MenuItem showItem;

			// The common set starts from the referenced item's branch only when that item is set,
			// is part of the selection and its branch exists. Otherwise it starts from the first
			// selected id's branch, which needs a non-empty selection list.
			if (brain.__x_xxx_x__x_x__x_x_._xx_xxx_x__x_x__x_x_x__ != null
				&& brain.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.Contains(brain.__x_xxx_x__x_x__x_x_._xx_xxx_x__x_x__x_x_x__.Id)
				&& brain.__x_xxx_x__x_x__x_x_.___x_xxxx__xxxx___x____ != null)
			{
				commonChildIds = brain.__x_xxx_x__x_x__x_x_.___x_xxxx__xxxx___x____.__xxxxx__x__x__x_.Select(child => child.Id).ToList();
				primaryId = brain.__x_xxx_x__x_x__x_x_._xx_xxx_x__x_x__x_x_x__.Id;
			}
			else
			{
				__x__xxxx_x_xx__x_xxxxx_._____xxxxx__xxx_x_x_xx_ myBranch;
				// If this lookup fails, commonChildIds stays empty and the narrowing loop below is
				// skipped.
				if (brain.__x_xxx_x__x_x__x_x_._xx__x__x_xxx___xx_x__x(brain.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_[0], out myBranch,
					    __x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.Children))
				{
					commonChildIds = myBranch.__xxxxx__x__x__x_.Select(child => child.Id).ToList();
				}

				primaryId = brain.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_[0];
			}

			if (commonChildIds.Count > 0)
			{
				// Each further selected id narrows the set to the children it shares, so children
				// {A,B,C} and {B,C,D} leave {B,C}. Ids whose branch lookup fails leave the set
				// unchanged, and the loop stops once the set is empty.
				foreach (var selectedId in brain.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_)
				{
					if (selectedId == primaryId)
					{
						continue;
					}

					__x__xxxx_x_xx__x_xxxxx_._____xxxxx__xxx_x_x_xx_ branch;
					if (brain.__x_xxx_x__x_x__x_x_._xx__x__x_xxx___xx_x__x(selectedId, out branch,
						    __x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.Children))
					{
						commonChildIds = branch.__xxxxx__x__x__x_.Select(child => child.Id).Intersect(commonChildIds).ToList();
					}

					if (commonChildIds == null || commonChildIds.Count <= 0)
					{
						break;
					}
				}
			}

			showItem = new MenuItem(___x__xx_x___xxx_x__xxx_.GetText("Show", 0, false));

			// Show is greyed out when the edit check fails, but its handler is still attached.
			if (!brain.___xx__xx__x_____x___xx_(true))
			{
				showItem.Sensitive = false;
			}

			showItem.Clicked += (sender, e) =>
			{
				var dialog = new ___x__x_xx_x__x_xxxx_(_x_x_x__xxxx_x_xxxx_x__x.____x_x______x_xx__x_x_x, brain.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.ToList(),
					_x_x_______xxx_xx_____.Selected, _xx_x__xx__xxxx_x_x__xxx.Related);
				dialog._xxxxxx_xxxxx_____x_x__x();
			};

			__x_x_x_x___xxxx_xx__x_x(showItem);

			rootItem.SubMenu.Items.Add(showItem);

			// RELATED SUBMENU
			////////////////////////////////////////////////////////////////////////

			var related = brain.___x_xx_x___x_xx___x___x();
			if (related._x_xx_x___x__x____xx___x > 0)
			{
				rootItem.SubMenu.Items.Add(__xxx_xx__xxxxx_x__x_x__());
				// When related items exceed the limit, a disabled notice formatted with the limit
				// and the total is added above the tree.
				if (related._x_xx_x___x__x____xx___x > _x___x_____x_xx_xx__xx__)
				{
					MenuItem add = new();
					add.Sensitive = false;
					add.Label = string.Format(___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("\u000C-<%<\u0003\u000E\\=éôþùýÚÃßßò§µ\u0095¶\u008D\u009C\u009E\u0083±`Yu|Q", ""), 0, false),
						_x___x_____x_xx_xx__xx__, related._x_xx_x___x__x____xx___x);
					rootItem.SubMenu.Items.Add(add);
				}

				// Related nodes start at depth 0 in multi mode with no parent or excluded id, and
				// are shown as selected when they are in the common child set.
				_x___xx_x_xx_xxxxxxxx___(rootItem, related._x__x_xx___xx___xx____x_.__xxxxx_xxxxxx_x_xx__xx_, 0, commonChildIds, null, null, true);
			}

			return rootItem;
		}

		/// <summary>
		/// Creates a separator and applies one of two styling strings to it, chosen by a static
		/// flag.
		/// </summary>
		public static MenuItem __xxx_xx__xxxxx_x__x_x__()
		{
			var separatorMenu = new Xwt.SeparatorMenuItem();
			_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._x_x_xxx_x_xxx_xx_(separatorMenu, _xx_xxx__x_xx__x__x__x__.____x_x_x_x__xx_xxx_xxxx
				? __x_x_xxx_xxxx_x_x__x_xx("öØ²¬\u0083º¸\u0086§\u0094\u0096uTke}QKEWM", "")
				: __x_x_xxx_xxxx_x_x__x_xx("oCVPK\u000B\"0>/\u000C\u001E\u0002-àüòèÀÜÀÄ", "þÛlÛ,Ún´h"));
			return separatorMenu;
		}
	}
}
