/*
 * Builds popup menus for the notes editor. One is a sort submenu that either stores a sort mode in
 * the view settings of a brain item or sets a sort override on the selected list. The other is a
 * type submenu that sets or clears the type of the active thought or of the selection. Sort
 * choices are written to AppSettings.ViewStore and pushed to the lists and result views of every
 * open window, which are then redrawn. The type entries come from a recursive walk of the
 * service's type tree. Each menu reads MainWindow.ActiveService or MainWindow.Current when it is
 * built and again when an item is clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using DateFormatter = WelreLio.NodeModel.DateFormatter;
using PlatformInfo = WelreLio.NodeModel.PlatformInfo;
using Thought = WelreLio.NodeModel.Attachments.Thought;
using NodeSyncKind = WelreLio.NodeModel.Attachments.NodeSyncKind;
using ThoughtKind = WelreLio.NodeModel.Attachments.ThoughtKind;
using PermissionKind = WelreLio.NodeModel.Attachments.PermissionKind;
using TypeDialogMode = WelreLio.NodeModel.Attachments.TypeDialogMode;
using ThoughtTypeTree = WelreLio.NodeModel.Attachments.TypeTrees.ThoughtTypeTree;
using ThoughtNode = WelreLio.Trees.TreeNode<WelreLio.NodeModel.Attachments.Thought>;
using SortMode = WelreLio.Sorting.SortMode;
using SortModes = WelreLio.BrainHost.SortModes;
using ThoughtKey = WelreLio.BrainHost.ThoughtKey;
using ViewSettings = WelreLio.BrainHost.Views.ViewSettings;
using BrainService = WelreLio.BrainHost.BrainService;

namespace WelreLio.NotesEditor
{
    public partial class KeyHandler
    {
		/// <summary>
		/// When selectionMode is true, the menu acts on the workspace's selected list through its
		/// SortOverride. Otherwise it acts on the stored view settings for key's brain and item.
		/// </summary>
		private static MenuItem CreateSelectionMenu(ListEntry entry, ThoughtKey key, bool selectionMode)
		{
			MenuItem menuItem5 = new MenuItem(
				DateFormatter.TextStyle(
				selectionMode ? DecodeText("", "\u0008úuwì\u009E") : DecodeText("\u000677\u0015I-\0\u000F÷åüÚíÇÄÚø\u00AD¥¿¥\u00AD", "Äúð\u009AN5©±°\u0086"), 0, false));
			menuItem5.SubMenu = new PopupMenu();
			ViewSettings viewSettings = AppSettings.ViewStore.Get(key.BrainId, key.ItemId);
			// If nothing is stored yet, a fresh ViewSettings is used. It is saved only when a sort
			// mode is clicked.
			if (viewSettings == null)
			{
				viewSettings = new ViewSettings(key.BrainId);
			}
			ThoughtList selectionList = null;
			bool useDefault = false;
			if (selectionMode)
			{
				selectionList = MainWindow.Current.Workspace.SelectedList;
				CheckBoxMenuItem checkBoxMenuItem0 = new CheckBoxMenuItem(
					DateFormatter.TextStyle(DecodeText("\u009B¸\u008A\u009EÜ¬rmMd|MEqV,(<", "\u0011·r\u009B"), 0, false));
				// A null SortOverride means the list follows its default sort, so the "default"
				// check item starts checked.
				useDefault = !selectionList.SortOverride.HasValue;
				checkBoxMenuItem0.Checked = useDefault;
				menuItem5.SubMenu.Items.Add(checkBoxMenuItem0);
				checkBoxMenuItem0.Clicked += new EventHandler((sender, e) =>
				{
					selectionList.SortOverride = null;
				});
				menuItem5.SubMenu.Items.Add(new SeparatorMenuItem());
			}

			// In selection mode the highest-index sort mode is left out. With 5 modes, only
			// indices 0 to 3 are listed.
			int num2 = SortModes.Count;
			if (selectionMode)
			{
				num2--;
			}
			for (int i = 0; i < num2; i++)
			{
				MenuItem modeItem = new MenuItem();
				SortMode mode = SortModes.FromIndex(i);
				string label = DateFormatter.TextStyle(DecodeText("", "\u009Aº\u00A0ÍÄ~ª\u0016W\u0099êüG") + SortModes.GetKey(i), 0, false);
				// A missing stored sort mode counts as SortMode.Default when deciding which entry
				// to check.
				SortMode current = viewSettings.SortMode.HasValue ? viewSettings.SortMode.Value : SortMode.Default;
				// In selection mode an entry is checked only when an override exists and equals
				// this mode. Otherwise the check follows the stored mode.
				bool isChecked = selectionMode ? (!useDefault && selectionList.SortOverride == mode) : current == mode;
				LabelImage image = new LabelImage(label, navigator.GetSortIcon(mode), isChecked, 0, 16);
				modeItem.Image = image;
				AttachImage(image, modeItem);
				// mode is declared inside the loop, so each handler captures its own value rather
				// than the last one.
				modeItem.Clicked += new EventHandler((sender, e) =>
				{
					if (!selectionMode)
					{
						viewSettings.SortMode = mode;
						AppSettings.ViewStore.Set(key.BrainId, key.ItemId, viewSettings);
						foreach (MainWindow item in MainWindow.Instances)
						{
							foreach (ThoughtList list in item.Workspace.ListHost.Lists)
							{
								// Lists keyed to the same brain and item take the settings object
								// directly. Other lists whose content is a ResultsView apply it
								// through their model, if that model is set.
								if (list.Key != null && list.Key.BrainId == key.BrainId && list.Key.ItemId == key.ItemId)
								{
									list.ViewSettings = viewSettings;
								}
								else if (list.Content is ResultsView resultsView)
								{
									resultsView.Model?.ApplySettings(viewSettings, key.ItemId);
								}
							}
							// Each window's list host is redrawn after its lists are updated,
							// whether or not any of them changed.
							item.Workspace.ListHost.QueueDraw();
						}
					}
					else
					{
						selectionList.SortOverride = mode;
						selectionList.Canvas.QueueDraw();
					}
				});
				menuItem5.SubMenu.Items.Add(modeItem);
			}
			return menuItem5;
		}

		/// <summary>
		/// Returns null when there is no active service or no active thought. It also returns null
		/// when a Shared-level brain's active thought is a Tag, so callers must handle a missing
		/// item.
		/// </summary>
		private static MenuItem CreateLinkMenu(ListEntry entry)
		{
			BrainService service = MainWindow.ActiveService;
			if (service == null)
			{
				return null;
			}
            MenuItem menuItem5 = new MenuItem(
				DateFormatter.TextStyle(DecodeText("", "\u0086Oª<»\u00930öU8¯"), 0, false));
			if (service.Context.ActiveThought == null || service.Context.Brain.AccessLevel == NodeSyncKind.Level.Shared && service.Context.ActiveThought.Kind == ThoughtKind.Tag)
			{
				return null;
			}
			menuItem5.SubMenu = new PopupMenu();
			// Guid.Empty stands for "no type" here. It selects the checked "no type" entry and is
			// passed down to AddRelationItems so no tree entry matches.
			Guid typeId = service.Context.ActiveThought.TypeId.HasValue ? service.Context.ActiveThought.TypeId.Value : Guid.Empty;
			MenuItem menuItem6;
			string id = DateFormatter.TextStyle(DecodeText("\r962\n\u000B].éçúñõÐûÀÖ°¢¼¡µ\u0086\u0099ß\u00ADnsweyG", "!ÈnðC¡Oä1nq\u0087R"), 0, false);
			// This one write check on the active thought enables or disables the items built in
			// this method. AddRelationItems makes its own check.
			bool canEdit = service.CanEdit(PermissionKind.Write, service.Context.ActiveThought.Id);
			if (typeId == Guid.Empty)
            {
                menuItem6 = MenuFactory.CreateCheckItem(id, true);
                if (canEdit)
                {
                    menuItem6.Clicked += new EventHandler((sender, e) =>
                    {
                    });
                }
                else
                {
                    menuItem6.Sensitive = false;
                }
            }
			else
			{
				menuItem6 = new MenuItem(id);
				if (canEdit)
				{
					menuItem6.Clicked += new EventHandler((sender, e) =>
					{
						service.ClearType(service.Context.Brain.Id);
					});
				}
				else
				{
					menuItem6.Sensitive = false;
				}
			}
			ApplyMenuStyle(menuItem6);
			menuItem5.SubMenu.Items.Add(menuItem6);
			MenuItem menuItem7 = new MenuItem(
				DateFormatter.TextStyle(DecodeText("Àñõ×\u0087þÒÉ\u0091µ£¿", "á/¤×\u00A0û"), 0, false));
			if (canEdit)
			{
				menuItem7.Clicked += new EventHandler((sender, e) =>
				{
					// Type creation is blocked with a warning when AppSettings.CanCreateTypes is
					// false, even for users who can edit.
					if (!AppSettings.CanCreateTypes)
					{
						AppSettings.Messages.ShowWarning(DateFormatter.TextStyle(DecodeText("m@\\%\u0002*<(\n\u0005\u001FV*öêæúÆÌäØî·£", ""), 0, false), DateFormatter.TextStyle(DecodeText(")\u0004\u0018áÎöðÔÎÁÛ\u0092\u0097³¡½¬§\u0083\u0090¯bmbQqv_[", "Ö\u001F¹¿£\u0099×ôPî$ "), 0, false));
						return;
					}
					ThoughtTypeDialog dialog = new ThoughtTypeDialog(MainWindow.DialogParent, service.Context.ActiveThought.Id, TypeDialogMode.Create, ThoughtKind.Type);
					dialog.Open();
				});
			}
			else
			{
				menuItem7.Sensitive = false;
			}
			ApplyMenuStyle(menuItem7);
			menuItem5.SubMenu.Items.Add(menuItem7);
			ThoughtTypeTree typeTree = service.GetTypeTree();
			// The separator and type entries are added only for a non-empty tree. Listing starts
			// at the root's children, so the root itself never appears.
			if (typeTree.Count > 0)
			{
				menuItem5.SubMenu.Items.Add(CreateSeparator());
				AddRelationItems(menuItem5, typeTree.Root.Children, 0, typeId, false);
			}
			return menuItem5;
		}

		/// <summary>
		/// Walks the tree depth-first and adds each node followed by its descendants to the same
		/// flat submenu. Depth only sets the image indent: at depth 2 the offset is 32.
		/// </summary>
		private static void AddRelationItems(MenuItem parentItem, List<ThoughtNode> children, int depth, Guid currentTypeId, bool multiSelection)
		{
            BrainService service = MainWindow.ActiveService;
			// The permission check runs once when the menu is built. In multi-selection mode each
			// click checks again with CanEditSelection(false) before changing anything.
			bool canEdit = multiSelection ? service.CanEditSelection(true) : service.CanEdit(service.Context.Brain.AccessLevel, service.Context.Brain.Id);
			foreach (ThoughtNode node in children)
			{
				Thought thought = node.Value;
				Image image = new ThoughtTypeImage(thought, currentTypeId == thought.Id, depth * 16, 16, service);
				// On platforms that show check marks, the current type becomes a checked item.
				// Clicking it clears the type.
				if (PlatformInfo.UseCheckMarks && currentTypeId == thought.Id)
				{
					CheckBoxMenuItem checkBoxMenuItem0 = MenuFactory.CreateCheckItem("", true);
					checkBoxMenuItem0.Image = image;
					if (canEdit)
					{
						checkBoxMenuItem0.Clicked += new EventHandler((sender, e) =>
						{
							if (multiSelection)
							{
								if (service.CanEditSelection(false))
								{
									service.ClearTypes(service.Context.SelectedIds.ToList());
								}
							}
							else
							{
								service.ClearType(service.Context.ActiveThought.Id);
							}
						});
					}
					else
					{
						checkBoxMenuItem0.Sensitive = false;
					}
					parentItem.SubMenu.Items.Add(checkBoxMenuItem0);
				}
				else
				{
					MenuItem menuItem5 = new MenuItem();
					menuItem5.Image = image;
					if (canEdit)
					{
						menuItem5.Clicked += new EventHandler((sender, e) =>
						{
							// Picking the current type again clears it, and picking any other type
							// sets it. Each entry therefore toggles.
							if (currentTypeId == thought.Id)
							{
								if (multiSelection)
								{
									if (service.CanEditSelection(false))
									{
										service.ClearTypes(service.Context.SelectedIds.ToList());
									}
								}
								else
								{
									service.ClearType(service.Context.ActiveThought.Id);
								}
							}
							else if (multiSelection)
							{
								if (service.CanEditSelection(false))
								{
									service.SetTypes(service.Context.SelectedIds.ToList(), thought.Id);
								}
							}
							else
							{
								service.SetType(service.Context.ActiveThought.Id, thought.Id);
							}
						});
					}
					else
					{
						menuItem5.Sensitive = false;
					}
					AttachImage(image, menuItem5);
					parentItem.SubMenu.Items.Add(menuItem5);
				}
				// Recursing after the node is added keeps children directly below their parent in
				// the menu order.
				AddRelationItems(parentItem, node.Children, depth + 1, currentTypeId, multiSelection);
			}
		}
	}
}
