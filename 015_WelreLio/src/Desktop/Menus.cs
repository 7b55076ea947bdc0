/*
 * Builds the context-menu entries that set link types, thought types and thought states for the
 * active brain view, plus the command-palette search, arrow-key navigation for search popups and
 * an elapsed-time readout. Each menu builder reads the current selection from
 * App.ActiveBrainView.State, adds submenu items that are disabled when editing is not permitted,
 * and wires click handlers that call back into the brain view. Every item passes through
 * styleMenuItem so it picks up the dark or light style. Type lists come from type trees and are
 * flattened recursively into one submenu, with a growing prefix to show depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Desktop.Commands;
using WelreLio.Views;
using Xwt;

namespace WelreLio.Desktop
{
public partial class Menus
{
	/// <summary>
	/// Returns a bare menu item with no submenu when no link is active; otherwise it fills the
	/// submenu with a no-type entry, an edit entry, a separator, and then every link type in the
	/// tree.
	/// </summary>
	private static MenuItem getLinkTypeMenuItem(MenuContext context)
	{
		BrainView brainView = App.ActiveBrainView;
		MenuItem TYPES = new MenuItem(Localizer.GetText(DecryptString("T_emplates", "T_emplates"), 0, false));

		if (brainView.State.ActiveLink == null)
		{
			return TYPES;
		}

		TYPES.SubMenu = new StyledMenu();

		// A null TypeId is mapped to Guid.Empty, so "no type" and "type not set" are handled as
		// the same case below.
		Guid currentTypeId = brainView.State.ActiveLink.TypeId.HasValue ? brainView.State.ActiveLink.TypeId.Value : Guid.Empty;

		MenuItem noType;
		string noTypeText = Localizer.GetText(DecryptString("\u0004./93\u0004D%\u0010\u0010óêüïòÛßÇÛ·¸º¿\u0092Æº\u0098\u0089||v~", "¡!3J]ûï"), 0, false);
		// The edit permission is checked once for the active link and reused to enable or disable
		// every item in this submenu.
		bool canEdit = brainView.HasPermission(Permission.Edit, brainView.State.ActiveLink.Id);

		// When the link has no type, the no-type entry appears checked; otherwise it is a plain
		// item whose click clears the type.
		if (currentTypeId == Guid.Empty)
		{
			noType = MenuFactory.CreateCheckItem(noTypeText, true);
			if (canEdit)
			{
				noType.Clicked += delegate { };
			}
			else
			{
				noType.Sensitive = false;
			}
		}
		else
		{
			noType = new MenuItem(noTypeText);
			if (canEdit)
			{
				noType.Clicked +=
					delegate { brainView.SetLinkType(brainView.State.ActiveLink.Id, Guid.Empty); };
			}
			else
			{
				noType.Sensitive = false;
			}
		}
		styleMenuItem(noType);
		TYPES.SubMenu.Items.Add(noType);

		MenuItem editTypes = new MenuItem(Localizer.GetText(DecryptString("Edit Field", "¥â\u0089¤\u0085"), 0, false));

		if (canEdit)
		{
			editTypes.Clicked +=
				delegate
				{
					// Outside the full edition the click only shows a message and returns before
					// the dialog is created.
					if (!UiServices.IsFullEdition)
					{
						UiServices.Dialogs.ShowMessage(
							Localizer.GetText(DecryptString("Ql@Iv^(<&93J>\u0002\u001EòæêðÈÌúÃ×", "`7)V"), 0, false),
							Localizer.GetText(DecryptString("n]SX\u0001/;-\t\u0008\0[(úúôëÞÈÉàÚ¥º\u0099¹\u008E\u0097\u0083", "ï\u009Dó¦Å£ê]="), 0, false));
						return;
					}

					LinkTypeDialog dialog = new LinkTypeDialog(App.MainWindow, brainView, brainView.State.ActiveLink);
					dialog.Run();
				};
		}
		else
		{
			editTypes.Sensitive = false;
		}
		styleMenuItem(editTypes);
		TYPES.SubMenu.Items.Add(editTypes);

		TYPES.SubMenu.Items.Add(CreateSeparator());
		TypeTrees.LinkTypeTree linkTypes = brainView.GetLinkTypes();
		// Starts the recursion with an empty prefix, so top-level types show their plain names.
		addDropDown(TYPES, linkTypes.Root.Children, "", currentTypeId);

		return TYPES;
	}

	/// <summary>
	/// Appends every node of the type tree to the parent's single submenu in depth-first order, so
	/// the tree appears as one flat, indented list. For example, a grandchild is shown with the
	/// prefix added twice.
	/// </summary>
	private static void addDropDown(MenuItem parent, List<TreeNode<LinkType>> options, string prefix, Guid currentTypeId)
	{
		BrainView brainView = App.ActiveBrainView;
		bool canEdit = brainView.HasPermission(Permission.Edit, brainView.State.ActiveLink.Id);

		// The foreach casts each element to KeyedTreeNode, so a node of any other runtime type
		// would throw InvalidCastException.
		foreach (KeyedTreeNode<LinkType, Guid> option in options)
		{
			LinkType linkType = option.Value;

			// The current type is shown checked, and clicking it sets the type to Guid.Empty, so
			// selecting the checked type again clears it.
			if (currentTypeId == linkType.Id)
			{
				CheckBoxMenuItem selected = MenuFactory.CreateCheckItem(prefix + linkType.Name, true);

				if (canEdit)
				{
					selected.Clicked +=
						delegate { brainView.SetLinkType(brainView.State.ActiveLink.Id, Guid.Empty); };
				}
				else
				{
					selected.Sensitive = false;
				}

				styleMenuItem(selected);
				parent.SubMenu.Items.Add(selected);
			}
			else
			{
				MenuItem other = new MenuItem(prefix + linkType.Name);

				if (canEdit)
				{
					// Each pass of the foreach gets its own linkType variable, so each handler
					// sets the type it was built for.
					other.Clicked +=
						delegate { brainView.SetLinkType(brainView.State.ActiveLink.Id, linkType.Id); };
				}
				else
				{
					other.Sensitive = false;
				}

				styleMenuItem(other);
				parent.SubMenu.Items.Add(other);
			}
			// Recurses into the children after adding the node itself, which keeps parents listed
			// above their descendants.
			addDropDown(parent, option.Children, prefix + DecryptString("êñ", ""), currentTypeId);
		}
	}

	/// <summary>
	/// Builds the thought-type submenu for the current selection and works out a type shared by all
	/// selected thoughts, if any, to pass to the item builder.
	/// </summary>
	private static MenuItem getThoughtTypeMenuItem(MenuContext context)
	{
		MenuItem typeMenu = new MenuItem(Localizer.GetText(DecryptString("\u0096\u0087\u0087\u0085Ù\u00ADcaqxV@_Yj<<6", "ÃHÐþüô©¡îÂ"), 0, false));
		typeMenu.SubMenu = new StyledMenu();

		BrainView brainView = App.ActiveBrainView;
		Guid commonTypeId = Guid.Empty;
		Guid primaryId;

		// The active thought is the reference only while it is part of the selection; otherwise
		// the first selected id is used, which requires at least one selected thought.
		if (brainView.State.ActiveThought != null && brainView.State.SelectedThoughtIds.Contains(brainView.State.ActiveThought.Id))
		{
			commonTypeId = brainView.State.ActiveThought.TypeId.HasValue ? brainView.State.ActiveThought.TypeId.Value : Guid.Empty;
			primaryId = brainView.State.ActiveThought.Id;
		}
		else
		{
			ThoughtStore.Record record;
			if (brainView.State.TryGetThought(brainView.State.SelectedThoughtIds[0], out record, ThoughtStore.Lookup.Cached))
			{
				commonTypeId = record.Thought.TypeId.HasValue ? record.Thought.TypeId.Value : Guid.Empty;
			}
			primaryId = brainView.State.SelectedThoughtIds[0];
		}

		// Any selected thought that is missing from the cache, or has a different type, resets
		// commonTypeId to Guid.Empty and stops the scan. For example, two thoughts of type A plus
		// one untyped thought give Guid.Empty.
		if (commonTypeId != Guid.Empty)
		{
			foreach (Guid thoughtId in brainView.State.SelectedThoughtIds)
			{
				if (thoughtId == primaryId)
				{
					continue;
				}

				ThoughtStore.Record other;
				if (brainView.State.TryGetThought(thoughtId, out other, ThoughtStore.Lookup.Cached))
				{
					if (other.Thought.TypeId == commonTypeId)
					{
						continue;
					}
				}
				commonTypeId = Guid.Empty;
				break;
			}
		}

		MenuItem clearType = new MenuItem(DecryptString("Empty", "o\u0096ìê:"));

		// CanEdit(true) decides at build time whether the item is enabled; the handler checks
		// CanEdit(false) again, so the action runs only if editing is allowed when the item is
		// clicked.
		if (!brainView.CanEdit(true))
		{
			clearType.Sensitive = false;
		}

		clearType.Clicked += delegate
			{
				if (brainView.CanEdit(false))
				{
					// The selection is copied with ToList, so the call gets a snapshot rather than
					// the live selection list.
					brainView.ResetThoughtTypes(brainView.State.SelectedThoughtIds.ToList());
				}
			};

		styleMenuItem(clearType);
		typeMenu.SubMenu.Items.Add(clearType);

		MenuItem chooseType = new MenuItem(Localizer.GetText(DecryptString("6ççå¹ÐÀÛçÃ±\u00AD", ""), 0, false));

		if (!brainView.CanEdit(true))
		{
			chooseType.Sensitive = false;
		}

		chooseType.Clicked += delegate
			{
				if (brainView.CanEdit(false))
				{
					ThoughtTypeDialog dialog =
						new ThoughtTypeDialog(App.MainWindow, brainView.State.SelectedThoughtIds.ToList(), TypeDialogKind.Thought, TypeDialogMode.Assign);
					dialog.Run();
				}
			};

		styleMenuItem(chooseType);
		typeMenu.SubMenu.Items.Add(chooseType);
		typeMenu.SubMenu.Items.Add(CreateSeparator());

		TypeTrees.ThoughtTypeTree thoughtTypes = brainView.GetThoughtTypes();

		// Thought types start at depth 0, with the shared type id passed along; it stays
		// Guid.Empty when the selection has mixed or unknown types.
		addThoughtTypeItems(typeMenu, thoughtTypes.Root.Children, 0, commonTypeId, true);

		return typeMenu;
	}

	/// <summary>
	/// Picks one of two style keys depending on UiServices.IsDarkTheme.
	/// </summary>
	public static void styleMenuItem(MenuItem item)
	{
		UiServices.Styles.Apply(item, UiServices.IsDarkTheme ? DecryptString("", "ÙðSò\u0018Ñ") : DecryptString("ÊäóóÖäßÓÛ\u0088©½¯¨\u009C\u008A\u009B", "\u008A\u00968-Kq25æí"));
	}

	/// <summary>
	/// Adds two items that call SetThoughtsState on a snapshot of the selection, passing the value
	/// 1 for one item and 0 for the other; both use the same build-time and click-time edit checks
	/// as the thought-type items.
	/// </summary>
	private static MenuItem getStateMenuItem(MenuContext context)
	{
		MenuItem stateMenu = new MenuItem(Localizer.GetText(DecryptString("\u0005*8(J8\u0017\u0015åäúüóÍúÃÑÉ§®\u00AD", "x\u0014\u008D.Ç"), 0, false)) { SubMenu = new StyledMenu() };
		BrainView brainView = App.ActiveBrainView;

		MenuItem setState = new MenuItem(Localizer.GetText(DecryptString("Next", "\u0019+\u0014Â"), 0, false));
		if (!brainView.CanEdit(true))
		{
			setState.Sensitive = false;
		}
		setState.Clicked += delegate
			{
				if (brainView.CanEdit(false))
				{
					brainView.SetThoughtsState(brainView.State.SelectedThoughtIds.ToList(), 1);
				}
			};
		styleMenuItem(setState);
		stateMenu.SubMenu.Items.Add(setState);

		MenuItem resetState = new MenuItem(Localizer.GetText(DecryptString("3àâæ´ìÉÄÓí±©¾°\u0083", "|\rq\u0083øÅ\u00A0\u0094ô"), 0, false));
		if (!brainView.CanEdit(true))
		{
			resetState.Sensitive = false;
		}
		resetState.Clicked += delegate
			{
				if (brainView.CanEdit(false))
				{
					brainView.SetThoughtsState(brainView.State.SelectedThoughtIds.ToList(), 0);
				}
			};
		styleMenuItem(resetState);
		stateMenu.SubMenu.Items.Add(resetState);

		return stateMenu;
	}

	/// <summary>
	/// Scans every command that is shown in the palette and keeps those whose name matches the
	/// filter, ignoring case, after it is prefixed by the stored pattern field. Each entry's text
	/// joins the category and the name.
	/// </summary>
	public static List<CommandEntry> findCommands(string filter)
	{
		List<CommandEntry> entries = new List<CommandEntry>();
		Regex pattern = new Regex(_x_x_x_x__x___x_____xx + filter, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		foreach (AppCommand command in __x__x_xxxxx__x_x_x_x)
		{
			if (command.ShowInPalette)
			{
				string name = CommandText.GetName(command);
				if (pattern.IsMatch(name))
				{
					CommandEntry entry = CommandEntry.FromText(CommandText.GetCategory(command) + DecryptString("6#\u0004", "[\u009FÚ@N$\u0095Ýß") + name);
					entry.Icon = command.Icon;

					KeyInputBinding keyBinding = null;
					// Only the first key binding is used for the shortcut label; commands without
					// one get a null shortcut.
					foreach (IInputBinding binding in command.InputBindings)
					{
						if (binding is KeyInputBinding)
						{
							keyBinding = binding as KeyInputBinding;
							break;
						}
					}

					if (keyBinding != null)
					{
						entry.Shortcut = CommandText.FormatShortcut(keyBinding);
					}
					else
					{
						entry.Shortcut = null;
					}
					entries.Add(entry);
				}
			}
		}
		return entries;
	}

	/// <summary>
	/// Returns true only when an Up or Down arrow press was used to move a popup selection; in
	/// every other case it returns false so that the caller handles the key.
	/// </summary>
	private static bool handleNavigationKey(Xwt.KeyboardKey key, Xwt.KeyboardKeyModifiers modifiers)
	{
		if (App.SearchPanel == null || App.SearchPanel.SearchBox == null) { return false; }
		// Arrow presses with Alt held are never taken here.
		if ((modifiers & Xwt.KeyboardKeyModifiers.Alt) != 0) { return false; }
		// The autocomplete popup is checked first, so it gets arrow keys ahead of the search
		// results popup when both are present.
		if (AutoCompletePopup.IsOpen())
		{
			if (key.ConsoleKey == System.ConsoleKey.DownArrow)
			{
				AutoCompletePopup.MoveSelection(1);
				return true;
			}
			if (key.ConsoleKey == System.ConsoleKey.UpArrow)
			{
				AutoCompletePopup.MoveSelection(-1);
				return true;
			}
		}
		if (WelreLio.Desktop.Search.SearchResultsPopup.Current != null)
		{
			if (key.ConsoleKey == System.ConsoleKey.DownArrow)
			{
				WelreLio.Desktop.Search.SearchResultsPopup.Current.MoveSelection(1);
				return true;
			}
			if (key.ConsoleKey == System.ConsoleKey.UpArrow)
			{
				WelreLio.Desktop.Search.SearchResultsPopup.Current.MoveSelection(-1);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Gives the current UTC time minus the stored field; the result is negative if that field
	/// holds a later time.
	/// </summary>
	public static TimeSpan ElapsedTime
	{
		get { return DateTime.UtcNow - _____x___xx___x_x__xxxx; }
	}
}
}
