/*
 * Builds the dynamic parts of the desktop menus: back and forward history entries, one checkable
 * item per open window, one per tab of the active window, the sorted category list, and the links
 * submenu for the current thought. Each builder reads the current brain or window state when it is
 * called, so the items show state as of menu construction. Click handlers capture loop values, and
 * the history handlers navigate and then record an undoable navigation command through
 * AppServices. The category and link builders return null when there is no brain, and return an
 * empty submenu while the application is locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Models;
using Xwt;

namespace WelreLio.Desktop
{
	public partial class MenuBuilder
	{
		/// <summary>
		/// Returns either the default item alone or one submenu item that holds the default item
		/// followed by the history entries from the second one on; with no current brain only the
		/// default item is returned.
		/// </summary>
		private static List<MenuItem> CreateHistoryItems(MenuHost window, bool isBack)
		{
			var items = new List<MenuItem>();
			var brain = BrainWindow.CurrentBrain;
			if (brain != null)
			{
				var history = brain.GetHistory();
				if (isBack)
				{
					var entries = history.BackEntries;
					// After the reverse, the first entry gets offset -1, the next -2, and so on,
					// matching the countdown in miSortOrder.
					entries.Reverse();
					var historyItems = new List<MenuItem>();
					var miSortOrder = -1;
					for (var nn = 0; nn < entries.Count; ++nn)
					{
						// The counter is declared outside the loop, so it is copied into a
						// per-iteration local; without the copy every handler would capture the
						// final decremented value.
						var iReverseIndex = miSortOrder;
						var schemeLabel = entries[nn].Name;
						var miEntry = new MenuItem(Localization.GetText(DecodeString("éÞÕÒ§£°õ§\u008D\u0099\u0083ÐScpt", "]e=ª6ß\u0099o"), new[] { schemeLabel }));
						miEntry.Clicked += (sender, args) =>
						{
							brain.GoToHistory(iReverseIndex);
							// The label argument is the entry name for offset -1; any other offset
							// is shown as a positive step count plus a suffix, so offset -3
							// becomes "3" followed by the suffix.
							var wCommand = UndoableCommand.Create(Localization.GetText(DecodeString("´d{|wzA\u0005w])3`\02\u0007\u0005", "\u0093Rw\u009CJ-"), new[] { iReverseIndex == -1 ? schemeLabel : (-iReverseIndex).ToString() + DecodeString("\u008BÓÚ´®¡»¯", "") }), BrainWindow.CurrentBrain.CommandContext, BrainWindow.CurrentBrain.Navigator.Position, UndoableCommand.CommandKind.Navigation, CommandFlags.None);
							AppServices.Instance.ExecuteCommand(wCommand);
						};
						historyItems.Add(miEntry);
						--miSortOrder;
					}
					// With zero or one entries only the default item appears. Otherwise entry 0 is
					// replaced by the default item, so three back entries yield the default item
					// plus the entries at offsets -2 and -3.
					if (historyItems.Count <= 1)
					{
						var miMask = CreateDefaultItem(window);
						items.Add(miMask);
					}
					else
					{
						var miCategories = new MenuItem(Localization.GetText(DecodeString("\\}qS\u0003aU&&", ""), 0, false));
						items.Add(miCategories);
						miCategories.SubMenu = new AppMenu();
						var miDefault = CreateDefaultItem(window);
						miCategories.SubMenu.Items.Add(miDefault);
						for (var nn = 1; nn < historyItems.Count; ++nn)
						{
							miCategories.SubMenu.Items.Add(historyItems[nn]);
						}
					}
				}
				else
				{
					var entries = history.ForwardEntries;
					var historyItems = new List<MenuItem>();
					// Forward offsets count up from 1, one per entry, in the list's own order with
					// no reversal.
					var miSortOrder = 1;
					for (var nn = 0; nn < entries.Count; ++nn)
					{
						var schemeLabel = entries[nn].Name;
						var miEntry = new MenuItem(Localization.GetText(DecodeString("bGB[\\*/|\u001C\u0004\u000E\u001A[.æîþ", ""), new[] { schemeLabel }));
						// Per-iteration copy so each handler keeps its own offset.
						var iReverseIndex = miSortOrder;
						miEntry.Clicked += (sender, args) =>
						{
							brain.GoToHistory(iReverseIndex);
							// Offset 1 is labelled with the entry name; larger offsets use the
							// number plus a suffix.
							var wCommand = UndoableCommand.Create(Localization.GetText(DecodeString("ô¥´½´»\u0086Ä´\u009Cis GyGE", ""), new[] { iReverseIndex == 1 ? schemeLabel : iReverseIndex.ToString() + DecodeString("¢èóã÷ÊÂÀ", "") }), BrainWindow.CurrentBrain.CommandContext, BrainWindow.CurrentBrain.Navigator.Position, UndoableCommand.CommandKind.Navigation, CommandFlags.None);
							AppServices.Instance.ExecuteCommand(wCommand);
						};
						historyItems.Add(miEntry);
						++miSortOrder;
					}
					// Same layout as the back branch: the default item replaces entry 0.
					if (historyItems.Count <= 1)
					{
						var miMask = CreateDefaultItem(window);
						items.Add(miMask);
					}
					else
					{
						var miCategories = new MenuItem(Localization.GetText(DecodeString("ÃðòÖ\u0084ãÝÛ©", "\u001FÖ¶áíu¶22/"), 0, false));
						items.Add(miCategories);
						miCategories.SubMenu = new AppMenu();
						var miDefault = CreateDefaultItem(window);
						miCategories.SubMenu.Items.Add(miDefault);
						for (var nn = 1; nn < historyItems.Count; ++nn)
						{
							miCategories.SubMenu.Items.Add(historyItems[nn]);
						}
					}
				}
			}
			else
			{
				items.Add(CreateDefaultItem(window));
			}
			return items;
		}

		/// <summary>
		/// Each window is labelled by the title of its selected tab, and only the active window is
		/// checked; clicking brings that window to the front.
		/// </summary>
		private static List<MenuItem> CreateWindowItems()
		{
			var items = new List<MenuItem>();
			foreach (var window in BrainWindow.AllWindows)
			{
				var item = CheckMenuItem.Create(window.TabHost.SelectedTab.Title, false);
				item.Clicked += (sender, args) =>
								{
									window.Present();
								};
				item.Checked = window == BrainWindow.ActiveWindow;
				items.Add(item);
			}
			return items;
		}
		/// <summary>
		/// Returns an empty list when no window is active.
		/// </summary>
		private static List<MenuItem> CreateTabItems()
		{
			var items = new List<MenuItem>();
			if(BrainWindow.ActiveWindow == null)
			{
				return items;
			}
			// Captured once so the handlers switch tabs in this window even if another window
			// becomes active later.
			var activeWindow = BrainWindow.ActiveWindow;
			foreach (var tab in activeWindow.TabHost.Strip.Tabs)
			{
				var item = CheckMenuItem.Create(tab.Title, false);
				item.Clicked += (sender, args) =>
								{
									activeWindow.TabHost.SelectedTab = tab;
								};
				item.Checked = tab == activeWindow.TabHost.SelectedTab;
				items.Add(item);
			}
			return items;
		}
		private static MenuItem CreateCategoriesMenu(MenuHost window)
		{
			var brain = BrainWindow.CurrentBrain;
			// The item is built before the null check and is simply dropped when there is no
			// brain.
			var miCategories = new MenuItem(Localization.GetText(DecodeString("", ""), 0, false));
			if (brain == null)
			{
				return null;
			}
			miCategories.SubMenu = new AppMenu();

			if(AppState.IsLocked)
			{
				return miCategories;
			}

			var categories = brain.GetCategories();
			categories = categories.OrderBy(n => n.Name).ToArray();
			// An empty category list produces a single disabled placeholder instead of an empty
			// submenu.
			if (categories.Length == 0)
			{
				var miEmpty = new MenuItem(Localization.GetText(DecodeString("äØ´¤\u00A0\u00ADÎ©\u0081¦\u009DrnvKEWAGH0", ".5À\u0092^°"), 0, false));
				miEmpty.Sensitive = false;
				miCategories.SubMenu.Items.Add(miEmpty);
			}
			else
			{
				foreach (var entry in categories)
				{
					var item = CheckMenuItem.Create(entry.Name, false);
					// Only the category whose Id matches the view's current category is checked;
					// with no current category, none is checked.
					if(BrainWindow.MainInstance.CategoryView.CurrentCategory != null && entry.Id == BrainWindow.MainInstance.CategoryView.CurrentCategory.CategoryId)
					{
						item.Checked = true;
					}
					item.Clicked += (sender, args) =>
										{
											// Opens the category through the brain and shows the
											// result in the main window's category view.
											var wMenuClick = brain.OpenCategory(entry);
											BrainWindow.MainInstance.CategoryView.ShowCategory(wMenuClick);
										};
					miCategories.SubMenu.Items.Add(item);
				}
			}
			return miCategories;
		}

		private static MenuItem CreateLinksMenu(MenuHost window, LinkMenuMode mode)
		{
			var brain = BrainWindow.CurrentBrain;
			var isNotepad = mode == LinkMenuMode.Notepad;
			var miLinks = new MenuItem(Localization.GetText(isNotepad ? DecodeString(":ïêãôòÇ\u0084åÐÐ³ª¼¯Ì»\u0095\u0087\u0092gnqOCN", "\u001Eòê}Olí\u0089H") : DecodeString("<\u001D\u0011ó£ÀúÅÚ", ""), 0, false));
			// No link menu is offered without a brain and an active thought.
			if (brain == null || brain.State.ActiveThought == null)
			{
				return null;
			}
			miLinks.SubMenu = new AppMenu();

			if (AppState.IsLocked)
			{
				return miLinks;
			}
			// In notepad mode no Ids are treated as already linked; otherwise they are the Ids of
			// the targets linked from the selection's active thought.
			var linkedIds = isNotepad ? new List<Guid>() : brain.GetLinks(BrainWindow.Selection.ActiveThought.Id, false, true).Data.Targets.Select(target => target.Id).ToList();
			// Permission is checked once, when the menu is built, and decides whether the create
			// item is enabled.
			var canCreateLinks = brain.IsAllowed(ActionKind.BrainStorming, BrainWindow.Selection.ActiveThought.Id);
			var scanResult = brain.ScanLinks();
			if (!isNotepad)
			{
				var miCreate = new MenuItem(Localization.GetText(DecodeString("", "GâÀÕÚE\u0093Wð"), 0, false));
				if (canCreateLinks)
				{
					miCreate.Clicked += (sender, args) =>
													{
														// Availability is checked again at click time; if it
														// is missing, a message is shown and no dialog
														// opens.
														if (!AppServices.IsLinkCreationAvailable)
														{
															AppServices.Instance.ShowMessage(Localization.GetText(DecodeString("", ""), 0, false), Localization.GetText(DecodeString("XWIV\u007F%!;?2\nE&\0ðâýÔòÇþÐßÌ\u008F£\u0084©\u008D", "¨;¥\u0094Îù°"), 0, false));
															return;
														}
														var wContent = new LinkCreationDialog(BrainWindow.MainInstance, brain.State.ActiveThought.Id, LinkCreationScheme.CreateLinkOutRep, NotepadLinkType.OutRepLinkToExistingNote);
														wContent.Show();
													};
				}
				else
				{
					miCreate.Sensitive = false;
				}
				miLinks.SubMenu.Items.Add(miCreate);
				// The separator is added only when the scan found links to list beneath it.
				if (scanResult.TotalCount > 0)
				{
					miLinks.SubMenu.Items.Add(CreateSeparator());
				}
			}
			// When the scan exceeds MaxLinkCount, a disabled line formatted with the limit and the
			// actual total is shown above the entries.
			if (scanResult.TotalCount > MaxLinkCount)
			{
				var miWarning = new MenuItem();
				miWarning.Sensitive = false;
				miWarning.Label = string.Format(Localization.GetText(DecodeString("", "¹¬I¬\u001Bö^\u0099"), 0, false), MaxLinkCount, scanResult.TotalCount);
				miLinks.SubMenu.Items.Add(miWarning);
			}
			// The topic comes from State.TopicId in notepad mode and from the active topic
			// otherwise; a parent topic is passed only in notepad mode.
			var topicId = isNotepad ? brain.State.TopicId : brain.State.ActiveTopic.Id;
			var parentTopicId = isNotepad ? brain.State.ParentTopicId : null;
			AddSchemeItems(miLinks, scanResult.Items.Entries, 0, linkedIds, topicId, parentTopicId, false);
			return miLinks;
		}
	}
}
