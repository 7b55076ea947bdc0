/*
 * Builds context-menu entries for choosing a link's line style and a thought's type. The
 * line-style menu either edits the stored default style for a link type or sets a per-item
 * override on the active map item. Editing the default saves it and restyles matching items in
 * every open window. The type menu offers a clear entry, a create-new entry, and then the brain's
 * type tree, which AddTypeItems walks recursively, indenting each level. Click handlers use the
 * brain or item captured when the menu is built, but read selection ids again when clicked.
 */
using System.Linq;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Data.Trees;
using WelreLio.Drawing;
using WelreLio.Model;
using WelreLio.Model.Links;

namespace WelreLio.Menus {
	public partial class ContextMenus {
		/// <summary>
		/// When forCurrentView is true, the menu acts on the active map item's own override;
		/// otherwise it edits the default for the link type, shared by all windows.
		/// </summary>
		private static Xwt.MenuItem CreateLineStyleMenu (MenuTarget target, LinkTypeKey linkKey, bool forCurrentView) {
			Xwt.MenuItem result = new Xwt.MenuItem (Localization.GetText (
				forCurrentView
					? DecryptString ("", "Çî²\u008EEìü*hÍ\u008B¥")
					: DecryptString ("\015\u0017G3\u0002\rñãþØÓÉÆØþ«§½«\u0093", "\u2BE5"),
				0,
				false
			));
			result.SubMenu = new AppMenu ();
			LinkTypeStyle linkStyle = Services.LinkStyleStore.Load (
				linkKey.BrainId,
				linkKey.LinkTypeId
			);
			// If no style is stored for this brain and link type, a fresh LinkTypeStyle is used
			// instead, so later code never sees null.
			if (linkStyle == null) {
				linkStyle = new LinkTypeStyle (linkKey.BrainId);
			}
			MapItem activeItem = null;
			bool usesDefault = false;
			if (forCurrentView) {
				activeItem = MainWindow.Active.Plex.ActiveItem;
				Xwt.CheckBoxMenuItem defaultItem = new Xwt.CheckBoxMenuItem (
					Localization.GetText (
						DecryptString ("", ""),
						0,
						false
					)
				);
				// A null override means the item follows the link type's default; the check item
				// reflects that, and clicking it clears the override.
				usesDefault = !activeItem.LineStyleOverride.HasValue;
				defaultItem.Checked = usesDefault;
				result.SubMenu.Items.Add (defaultItem);
				defaultItem.Clicked +=
					(object sender, System.EventArgs e) => {
						activeItem.LineStyleOverride = null;
					};
				result.SubMenu.Items.Add (new Xwt.SeparatorMenuItem ());
			}
			// In per-item mode the last entry of LineStyles is left out: with 5 styles, only
			// indices 0 to 3 are offered, while default mode lists all 5.
			int styleCount = LineStyles.Count;
			if (forCurrentView) {
				styleCount--;
			}
			for (int i = 0; i < styleCount; i++) {
				Xwt.MenuItem styleItem = new Xwt.MenuItem ();
				LineStyle lineStyle = LineStyles.Get (i);
				string label = Localization.GetText (
					DecryptString ("", "\u0091|yM³bÁ") +
					LineStyles.GetName (i),
					0,
					false
				);
				// When the link type has no saved default, the style is compared against
				// LineStyle.Default, so in default mode the effective style is the one checked.
				LineStyle defaultStyle =
					linkStyle.DefaultLineStyle ??
						LineStyle.Default;
				bool isChecked;
				if (forCurrentView) {
					// In override mode nothing is checked while the item uses the default, even if
					// the effective style matches an entry.
					isChecked = !usesDefault && activeItem.LineStyleOverride == lineStyle;
				} else {
					isChecked = defaultStyle == lineStyle;
				}
				// The sample image combines the label, a painted preview of the style and the
				// check state; AttachImage then ties the image to the menu item.
				MenuSampleImage sampleImage = new MenuSampleImage (
					label,
					LineStylePainter.CreateSample (lineStyle),
					isChecked,
					0,
					16
				);
				styleItem.Image = sampleImage;
				AttachImage (sampleImage, styleItem);
				styleItem.Clicked +=
				(object sender, System.EventArgs e) => {
					// Default mode saves first, then walks every item on every open window's
					// canvas. Items with the same brain and link type get the new style object.
					// Other items that host a LinkPresenter with a line are asked to update from
					// it with this link type id. Each canvas is then redrawn.
					if (!forCurrentView) {
						linkStyle.DefaultLineStyle = lineStyle;
						Services.LinkStyleStore.Save (
							linkKey.BrainId,
							linkKey.LinkTypeId,
							linkStyle
						);
						foreach (MainWindow window in MainWindow.All) {
							foreach (MapItem item in window.Plex.Canvas.Items) {
								if (item.LinkKey != null && item.LinkKey.BrainId == linkKey.BrainId && item.LinkKey.LinkTypeId == linkKey.LinkTypeId) {
									item.LinkStyle = linkStyle;
								} else {
									LinkPresenter presenter = item.Content as LinkPresenter;
									if (presenter != null && presenter.Line != null) {
										presenter.Line.UpdateStyle (linkStyle, linkKey.LinkTypeId);
									}
								}
							}
							window.Plex.Canvas.QueueDraw ();
						}
					} else {
						// Override mode changes only the captured item and redraws just its
						// widget.
						activeItem.LineStyleOverride = lineStyle;
						activeItem.Widget.QueueDraw ();
					}
				};
				result.SubMenu.Items.Add (styleItem);
			}
			return result;
		}

		private static Xwt.MenuItem CreateThoughtTypeMenu (MenuTarget target) {
			// Returning null means no type entry is added when no brain is active.
			var brain = MainWindow.ActiveBrain;
			if (brain == null) {
				return null;
			}
			var typeMenu = new Xwt.MenuItem (
				Localization.GetText (
					DecryptString ("ØùÍß\u009FìÆ¶¨", "\u0085BüÐý"),
					0,
					false
				)
			);
			// The menu is also skipped when nothing is selected, or when the active thought is
			// shared and the selected thought is a tag.
			if (brain.Selection.SelectedThought == null ||
					brain.Selection.ActiveThought.Scope ==
						EntityInfo.Scope.Shared &&
					brain.Selection.SelectedThought.Kind ==
						ThoughtKind.Tag) {
				return null;
			}
			typeMenu.SubMenu = new AppMenu ();
			// Guid.Empty stands for "no type"; it is later compared against tree ids to decide
			// which entry is checked.
			var currentTypeId = brain.Selection.SelectedThought.TypeId.
				HasValue ? brain
					.Selection.SelectedThought.TypeId.Value : System.Guid.Empty;
			Xwt.MenuItem noTypeItem;
			var noTypeLabel = Localization.GetText (
				DecryptString ("1\u0015âæþÿ±òÅÛÎ¥¡¤\u0087¬\u008A\u009C\u0096\u0088v`ud0pBGC1-+",
					"$Ývü6\u0091ºÞÌ\u0007íf"),
				0,
				false
			);
			// Edit privilege on the selected thought decides whether each entry is clickable or
			// shown disabled.
			bool canEdit = brain.HasPrivilege (Privilege.Edit, brain.Selection.SelectedThought.Id);
			// With no type set, the clear entry appears checked; otherwise it is a plain item
			// whose click clears the active thought's type.
			if (currentTypeId == System.Guid.Empty) {
				noTypeItem = MenuFactory.CreateCheckItem (
					noTypeLabel,
					true
				);
				if (canEdit) {
					noTypeItem.Clicked +=
					(object sender, System.EventArgs e) => {
					};
				}else {
					noTypeItem.Sensitive = false;
				}
			}else {
				noTypeItem = new Xwt.MenuItem (noTypeLabel);
				if (canEdit) {
					noTypeItem.Clicked +=
					(object sender, System.EventArgs e) => {
						brain.ClearThoughtType (
								brain
									.Selection.ActiveThought.Id
							);
					};
				}else {
					noTypeItem.Sensitive = false;
				}
			}
			PrepareItem (noTypeItem);
			typeMenu.SubMenu.Items.Add (noTypeItem);
			var newTypeItem = new Xwt.MenuItem (
				Localization.GetText (
					DecryptString ("Ïìþâ°ëÉÄî¸¸ª", "Úà·v{Û"),
					0,
					false
				)
			);
			if (canEdit) {
				newTypeItem.Clicked +=
				(object sender, System.EventArgs e) => {
					// Creating a type needs the online service; when offline, a message is shown
					// and no dialog opens.
					if (!Services.IsOnline)
					{
						Services.Dialogs.ShowMessage (
							Localization.GetText (
								DecryptString ("ZQOT}[/9=4\u000CG%\u0007\u0019÷í÷ÿõÇÿÄÒ", "®tÏ)TàÔ!"),
								0,
								false
							),
							Localization.GetText (
								DecryptString ("ÙêæïÓýáÉäìÈî", "\n\u0095ÕDïåj"),
								0,
								false
							)
						);
						return;
					}
					// The selected thought becomes the parent of the new thought, whose kind is
					// Type.
					var newThoughtDialog = new NewThoughtDialog (
						MainWindow.Main,
						brain.Selection.SelectedThought.Id,
						ThoughtRelation.Parent,
						ThoughtKind.Type
					);
					newThoughtDialog.Open ();
				};
			}else {
				newTypeItem.Sensitive = false;
			}
			PrepareItem (newTypeItem);
			typeMenu.SubMenu.Items.Add (newTypeItem);
			var typeTree = brain.GetTypeTree ();
			// The separator and type list appear only when the tree has nodes; the root itself is
			// skipped, and its children start at depth 0.
			if (typeTree.NodeCount > 0) {
				typeMenu.SubMenu.Items.Add (CreateSeparator ());
				AddTypeItems (
					typeMenu,
					typeTree.Root.Children,
					0,
					currentTypeId,
					false
				);
			}
			return typeMenu;
		}

		/// <summary>
		/// Adds one entry per node, then recurses into its children with depth + 1, so a grandchild
		/// of the root is indented 16 pixels. All entries go into the same flat submenu, so nesting
		/// shows only as indentation.
		/// </summary>
		private static void AddTypeItems (
			Xwt.MenuItem parentItem,
			System.Collections.Generic.List<TreeNode<ThoughtTypeInfo>> nodes,
			int depth,
			System.Guid currentTypeId,
			bool forMultipleThoughts
		) {
			var brain = MainWindow.ActiveBrain;
			// For several thoughts, editability is checked across the whole selection; otherwise
			// the active thought's scope and id decide.
			bool canEdit = forMultipleThoughts ? brain.CheckSelectionEditable
						 (true) :
					brain.HasPrivilege (
						brain.Selection.ActiveThought.Scope,
						brain.Selection.ActiveThought.Id
					);
			foreach (TreeNode<ThoughtTypeInfo> node
						in nodes) {
				var typeInfo = node.Value;
				Xwt.Drawing.Image typeImage = new TypeMenuImage (
					typeInfo,
					currentTypeId == typeInfo.Id,
					depth * 16,
					16,
					brain
				);
				// On platforms that use check items, the current type gets a checked item whose
				// click clears the type.
				if (PlatformInfo.UsesCheckMenuItems &&
						currentTypeId == typeInfo.Id) {
					var checkItem =
						MenuFactory.CreateCheckItem ("", true);
					checkItem.Image = typeImage;
					if (canEdit) {
						checkItem.Clicked +=
						(object sender, System.EventArgs e) => {
							if (forMultipleThoughts) {
								if (brain.CheckSelectionEditable (false)) {
									brain.ClearThoughtTypes (
										brain
											.Selection.SelectedIds
											.ToList ()
									);
									return;
								}
							}else {
								brain.ClearThoughtType (
									brain.Selection.SelectedThought.Id);
							}
						};
					}else {
						checkItem.Sensitive = false;
					}
					parentItem.SubMenu.Items.Add (checkItem);
				}else {
					var typeItem = new Xwt.MenuItem ();
					typeItem.Image = typeImage;
					if (canEdit) {
						typeItem.Clicked +=
						(object sender, System.EventArgs e) => {
							// Clicking the current type clears it, and clicking any other type
							// assigns it. With forMultipleThoughts this applies to every selected
							// id, after the selection is checked as editable again at click time.
							if (currentTypeId ==
									typeInfo.Id) {
								if (forMultipleThoughts) {
									if (brain.CheckSelectionEditable (false)) {
										brain.ClearThoughtTypes (
											brain
												.Selection.SelectedIds
												.ToList ()
										);
										return;
									}
								}else {
									brain.ClearThoughtType (
										brain.Selection.SelectedThought.Id);
									return;
								}
							}else if (forMultipleThoughts) {
								if (brain.CheckSelectionEditable (false)) {
									brain.SetThoughtTypes (
										brain
											.Selection.SelectedIds
											.ToList (),
										typeInfo.Id
									);
									return;
								}
							}else {
								brain.SetThoughtType (
									brain.Selection.SelectedThought.Id,
									typeInfo.Id
								);
								return;
							}
						};
					}else {
						typeItem.Sensitive = false;
					}
					AttachImage (typeImage, typeItem);
					parentItem.SubMenu.Items.Add (typeItem);
				}
				AddTypeItems (
					parentItem,
					node.Children,
					depth + 1,
					currentTypeId,
					forMultipleThoughts
				);
			}
		}
	}
}
