/*
 * Builds the tags submenu for the currently selected thoughts. CreateTagsMenu first finds the tag
 * IDs that every selected thought carries, then adds an item that opens a tag picker dialog, and,
 * when the brain's tree search has results, a separator, an optional limit notice and the tag
 * tree. AddTreeItems flattens that tree into indented items, marking the shared tags. Clicking an
 * item removes a marked tag or adds an unmarked one, either across the whole selection or on one
 * context thought.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Brains;
using WelreLio.Collections;
using WelreLio.Common;
using WelreLio.Common.Model;

namespace WelreLio.Desktop {

	public partial class ThoughtMenus {

		private static void AddTreeItems(

			MenuItem parentItem

			, List<TreeNode<Thought>> nodes

			, int depth

			, List<System.Guid> checkedIds

			, System.Guid? contextId

			, System.Guid? excludedId

			, bool forSelection) {
		
			BrainSession brain = App.CurrentBrain;
			// Computed once per call, so every recursion level repeats it; in context mode
			// contextId must have a value.
			bool canEdit = forSelection ? brain.CanEditSelection(true) : brain.HasPermission(Permission.Edit, contextId.Value);

			foreach(TreeNode<Thought> node in nodes) {
				// The count covers every item already in the submenu, including the chooser,
				// separator and limit notice; once the cap is hit, each enclosing recursion level
				// also returns at its next check.
				if(parentItem.SubMenu.Items.Count >= _x__x_xxxxx_xx___xxxxx__) {
					return;
				}
				Thought thought = node.Value;
				System.Guid id = thought.Id;
				bool isChecked;
				Image image;
				// The recursive call sits inside this branch, so an excluded node's whole subtree
				// is left out too.
				if(!id.Equals(excludedId)) {

					isChecked = checkedIds.Contains(thought.Id);

					// Indentation grows by 16 per level, e.g. depth 2 gives an offset of 32.
					image = new ThoughtMenuImage(thought, isChecked, depth * 16, 16, brain);

					// Only marked tags become checkbox items when the setting is on; unmarked tags
					// always use plain items.
					if(Settings.UseCheckBoxMenuItems & isChecked) {
						CheckBoxMenuItem checkItem = MenuItems.CreateCheckBoxMenuItem("", false);
						checkItem.Image = image;
						checkItem.Checked = true;
						if(canEdit) {
							checkItem.Clicked += delegate(object sender, System.EventArgs e) {
								if(forSelection) {
									// Edit rights are checked again at click time, because the
									// selection can change after the menu is built.
									if(brain.CanEditSelection(false)) {
										brain.RemoveTagFromThoughts(brain.State.SelectedThoughtIds.ToList(), thought.Id);
									}
								} else {
									brain.RemoveTag(contextId.Value, thought.Id);
								}
							};
						} else {
							checkItem.Sensitive = false;
						}
						parentItem.SubMenu.Items.Add(checkItem);
					} else {
						MenuItem item = new MenuItem();
						item.Image = image;
						if(canEdit) {
							item.Clicked += delegate(object sender, System.EventArgs e) {
								// isChecked is captured when the menu is built, so the click acts
								// on the state at that moment.
								if(isChecked) {
									if(forSelection) {
										if(brain.CanEditSelection(false)) {
											brain.RemoveTagFromThoughts(brain.State.SelectedThoughtIds.ToList(), thought.Id);
										}
									} else {
										brain.RemoveTag(contextId.Value, thought.Id);
									}
								} else if(forSelection) {
									if(brain.CanEditSelection(false)) {
										brain.AddTagToThoughts(
																							new List<System.Guid>(brain.State.SelectedThoughtIds)
																							, thought.Id);
									}
								} else {
									brain.AddTag(contextId.Value, thought.Id);
									// In context mode, adding the chosen tag also removes the
									// excluded one, so the click swaps one tag for the other.
									if(excludedId != null) {
									   brain.RemoveTag(contextId.Value, excludedId.Value);
									}
								}
							};
						} else {
							item.Sensitive = false;
						}
						PadLabelForImage(image, item);
						parentItem.SubMenu.Items.Add(item);
					}
				   // Children go into the same flat submenu, one indentation level deeper.
				   AddTreeItems(parentItem, node.Children, depth+1, checkedIds, contextId, excludedId, forSelection);
				}
			}
		}

		private static void PadLabelForImage(

			Image image

			, MenuItem item) {
			if(Settings.PadImageMenuLabels) {
				double charWidth = 3.25;
				double imageOffset = 35.0;
				// Example: an image 100 wide gives (100 - 35) / 3.25 = 20 spaces.
				int spaceCount = (int)(
										(image.Width - imageOffset) 
										/ charWidth);
				item.Label = (new string( ' ', spaceCount) );
			}
		}

		private static MenuItem CreateTagsMenu(

			MenuContext context) {

			MenuItem tagsItem = new MenuItem(Localization.GetText(Unscramble("UzHX\u001Ah'%54*\u000C\u0003\u001D.àïü", "{2V\u0014"), 0, false));

			tagsItem.SubMenu = new ScrollableMenu();

			BrainSession brain = App.CurrentBrain;

			List<System.Guid> sharedIds = new List<System.Guid>();
			System.Guid firstId;
			// The active thought's tags seed the shared set only when it is part of the selection
			// and its details are loaded; otherwise the first selected thought is used, so at
			// least one thought must be selected.
			if(brain.State.ActiveThought != null
				&& brain.State.SelectedThoughtIds.Contains(brain.State.ActiveThought.Id)
				&& brain.State.ActiveThoughtDetails != null) {

				sharedIds = 
					brain.State.ActiveThoughtDetails.Tags
						.Select<Thought, System.Guid>(tag => tag.Id).ToList();
				firstId = brain.State.ActiveThought.Id;
			} else {
				BrainState.ThoughtDetails details;
				if(brain.State.TryGetThoughtDetails(
					brain.State.SelectedThoughtIds[0]
					, out details
					, BrainState.DetailLevel.Tags)) {
					sharedIds = 
						 details.Tags
							.Select<Thought, System.Guid>(tag => tag.Id).ToList();
				}
				firstId = brain.State.SelectedThoughtIds[0];
			}
			if(sharedIds.Count > 0) {
				// Each further thought narrows the set by intersection; a thought whose tag
				// details can't be fetched is skipped rather than emptying the set.
				foreach(System.Guid selectedId in brain.State.SelectedThoughtIds) {

					if(!selectedId.Equals(firstId)) {
						BrainState.ThoughtDetails details;
						if(brain.State.TryGetThoughtDetails(selectedId, out details, BrainState.DetailLevel.Tags)) {
							sharedIds = 
								details.Tags
									.Select<Thought, System.Guid>(tag => tag.Id)
									.Intersect(sharedIds)
											.ToList();
						}
					   if(sharedIds == null) {
							break;
					   }
					   // Stops early, since an empty intersection can't grow again.
					   if(sharedIds.Count == 0) {
							break;
					   }
					}
				}
			}

			MenuItem chooseItem = new MenuItem(Localization.GetText(Unscramble("¶fdd6QCZ`Z%", ""), 0, false));
			if(!brain.CanEditSelection(true)) {
				chooseItem.Sensitive = false;
			}
			chooseItem.Clicked += delegate(object sender, System.EventArgs e) {
	 
				ThoughtPickerDialog dialog = 
					new ThoughtPickerDialog(
						App.MainWindow, 
						 brain.State.SelectedThoughtIds.ToList()
						 , PickerKind.Tag, 
						 PickerMode.Assign);

				dialog.Open();
			};

			StyleMenuItem(chooseItem);

			tagsItem.SubMenu.Items.Add(chooseItem);

			Search.TreeSearchModel treeModel = 
				brain.CreateTreeSearchModel();

			if(treeModel.ResultCount > 0) {

				tagsItem.SubMenu.Items.Add(CreateSeparator());

				// The notice appears only when the results exceed the cap that AddTreeItems
				// enforces.
				if(treeModel.ResultCount > _x__x_xxxxx_xx___xxxxx__) {

					MenuItem limitItem = new MenuItem();
					limitItem.Sensitive = false;
					limitItem.Label = string.Format(Localization.GetText(Unscramble("", ""), 0, false), _x__x_xxxxx_xx___xxxxx__, treeModel.ResultCount);
					tagsItem.SubMenu.Items.Add(limitItem);
				}

				// No context or excluded thought is passed, so clicks act on the whole selection.
				AddTreeItems(tagsItem, ((TreeNode<Thought>)treeModel.Root).Children, 0, sharedIds, null, null, true);
			}

			return tagsItem;
		}

		public static MenuItem CreateSeparator() {
			MenuItem separator = new SeparatorMenuItem();
			Theme.Styler.SetStyle(separator,
				(Theme.IsDark ? 
					Unscramble("S\u007FWG~U%-\u000233\u00118\u0017\táõïáóÑ", "Ò#Á_6 °\u00A0") 
					: Unscramble("", "ôÉz8\u0084W»")));
			return separator;
		}
	}
}
