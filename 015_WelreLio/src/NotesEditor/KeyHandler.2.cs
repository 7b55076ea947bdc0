/*
 * Builds and shows the editor's context menus and the main menu bar. Each entry point creates a
 * menu with CreateMenu and fills it through FillMenu from one of the class's shared item lists. It
 * then pops the menu up at given coordinates, below a widget, or on the active window's content.
 * Several entry points first store a change request on MainWindow.Brain so a chosen command has a
 * target, and clear it shortly after the menu closes. BuildMainMenu instead installs the filled
 * bar on a window and registers it, unless a global menu is in use.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio.NotesEditor
{
	public partial class KeyHandler
	{
		/// <summary>
		/// Shows the notes item list on the main window's content. After close, the pending request
		/// is cleared only when no EditSession is current, so a request tied to an open edit
		/// session outlives the menu.
		/// </summary>
		public static void ShowMainPopup()
		{
			var menu = CreateMenu();
			FillMenu(null, menu, notes, MainWindow.Current, true, true);

			menu.Closed += (sender, e) =>
			{
				// Clearing is deferred by 50 rather than done inside Closed, so the pending
				// request is still set for work that runs right after the menu closes.
				navigator.RunAfter(50, () =>
				{
					if (MainWindow.Brain is not null && EditSession.Current is null)
					{
						MainWindow.Brain.SetPendingRequest(null);
					}

					return false;
				});
			};
			menu.Popup(MainWindow.Current.Content);
		}

		/// <summary>
		/// Picks a menu for the current focus. While text is being edited, it hands off to the
		/// editor's spelling or context menu at the caret. Otherwise it shows notes items for a
		/// selected note, or attachment items for a selected attachment, anchored at that item's
		/// view. Nothing is shown with no selection and no text editing, or when neither a note nor
		/// an attachment is selected.
		/// </summary>
		public static void ShowPositionedPopup()
		{
			var state = MainWindow.ActiveState;
			var service = state.Service;
			List<ListEntry> items = null;
			Menu menu = null;
			float x = 0;
			float y = 0;
			Widget anchorWidget = null;

			if (!state.HasSelection && !state.IsTextEditing)
				return;

			if (state.IsTextEditing)
			{
				// The caret rectangle's horizontal middle and bottom edge place the menu just
				// below the caret.
				var caretRect = state.TextEditor.Document.GetCaretRect(state.TextEditor.Document.Selection.Caret);
				x = caretRect.MidX;
				y = caretRect.Bottom;
				var link = state.TextEditor.Document.GetLinkAt(state.TextEditor.Document.Selection.Caret);
				// wordStart and wordEnd are not used; only the word at the selection start is
				// checked.
				var word = state.TextEditor.Document.Text.GetWordAt(state.TextEditor.Document.Selection.Start, out var wordStart, out var wordEnd);
				// Spelling suggestions are shown only for a misspelled word outside a link; a link
				// or a correctly spelled word gets the ordinary text context menu.
				if (link is null && state.TextEditor.Document.IsMisspelled(word))
				{
					state.TextEditor.Spelling.ShowSuggestions(x, y, state.TextEditor.Document.Selection.Start, link, null);
					return;
				}
				else
				{
					state.TextEditor.ShowContextMenu(x, y, state.TextEditor.Document.Selection.Caret);
					return;
				}
			}

			// A selected note is checked before a selected attachment, so with both set the note
			// menu is shown.
			if (service.NotesPanel.SelectedNote is not null)
			{
				// The found view's anchor gives the popup coordinates inside NotesWidget.
				service.NotesPanel.FindNoteView(((NodeModel.Attachments.Note)service.NotesPanel.SelectedNote).Id, out var noteView, BrainHost.Changes.RequestFlags.Focus);
				items = notes;
				x = noteView.Anchor.AnchorX;
				y = noteView.Anchor.AnchorY;
				anchorWidget = state.NotesWidget;
			}
			else if (service.NotesPanel.SelectedAttachment is not null)
			{
				service.NotesPanel.FindAttachmentView(
					((NodeModel.Attachments.Note)service.NotesPanel.SelectedAttachment).Id,
					out var attachmentView);
				items = attachmentItems;
				x = attachmentView.Anchor.AnchorX;
				y = attachmentView.Anchor.AnchorY;
				anchorWidget = state.NotesWidget;
			}
			else
			{
				return;
			}

			menu = CreateMenu();
			FillMenu(null, menu, items, MainWindow.Current, true, true);

			menu.Closed += (sender, e) =>
			{
				navigator.RunAfter(50, () =>
				{
					// Unlike ShowMainPopup, this clears the request without checking EditSession.
					if (MainWindow.Brain is not null)
					{
						MainWindow.Brain.SetPendingRequest(null);
					}

					return false;
				});
			};
			menu.Popup(anchorWidget, x, y);
		}

		/// <summary>
		/// Unanchored popups go to the active detached window's content when one exists, otherwise
		/// to the main window's content.
		/// </summary>
		private static Widget ActiveWidget => DetachedWindow.Active is null
			? MainWindow.Current.Content
			: DetachedWindow.Active.Content;

		/// <summary>
		/// Targets a thought by id. The request with all flags is set before the menu opens, and
		/// the brain's ActiveId and HomeId are saved with it. After close, the request and both
		/// saved ids are reset together.
		/// </summary>
		public static void ShowForItem(Guid itemId)
		{
			var request = new BrainHost.Changes.ChangeRequest(itemId, NodeModel.Attachments.NodeSyncKind.EntryKind.Thought, BrainHost.Changes.RequestFlags.All);
			MainWindow.Brain.SetPendingRequest(request);
			MainWindow.Brain.SavedActiveId = MainWindow.Brain.ActiveId;
			MainWindow.Brain.SavedHomeId = MainWindow.Brain.HomeId;

			var menu = CreateMenu();
			FillMenu(null, menu, thoughtItems, MainWindow.Current, true, true);

			menu.Closed += (sender, e) =>
			{
				navigator.RunAfter(50, () =>
				{
					if (MainWindow.Brain is not null)
					{
						MainWindow.Brain.SetPendingRequest(null);
						MainWindow.Brain.SavedActiveId = null;
						MainWindow.Brain.SavedHomeId = null;
					}

					return false;
				});
			};
			menu.Popup(ActiveWidget);
		}


		/// <summary>
		/// A null widget pops the menu on ActiveWidget; otherwise the menu is placed below the
		/// widget.
		/// </summary>
		private static void PopupOrAttach(Menu menu, Widget widget)
		{
			if (widget == null)
				menu.Popup(ActiveWidget);
			else
				WidgetLayout.PopupBelow(menu, widget);
		}
		/// <summary>
		/// Like the other widget-taking Create methods, this fills a fresh menu from one shared
		/// list and shows it at once, so the caller receives a menu that is already popped up.
		/// </summary>
		public static Menu CreateMenuFor(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, genericItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}

		public static Menu CreateWidgetMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, widgetItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}
		public static Menu CreateDetachedMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, detachedItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}
		public static Menu CreateSidebarMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, sidebarItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}
		public static Menu CreateTabMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, tabItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}
		public static Menu CreateToolbarMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, toolbarItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}
		/// <summary>
		/// Sets an attachment-kind request for the id, then shows the menu through the
		/// parameterless overload, whose close handler clears that request.
		/// </summary>
		public static void ShowAttachmentMenu(Guid attachmentId)
		{
			var request = new BrainHost.Changes.ChangeRequest(attachmentId, NodeModel.Attachments.NodeSyncKind.EntryKind.Attachment, BrainHost.Changes.RequestFlags.All);
			MainWindow.Brain.SetPendingRequest(request);
			ShowAttachmentMenu();
		}
		/// <summary>
		/// Can be called without setting a request first; on close it clears whatever request is
		/// pending.
		/// </summary>
		public static Menu ShowAttachmentMenu()
		{
			var menu = CreateMenu();
			FillMenu(null, menu, attachmentItems, MainWindow.Current, true, true);
			menu.Closed += (sender, e) =>
			{
				navigator.RunAfter(50, () =>
				{
					if (MainWindow.Brain != null)
					{
						MainWindow.Brain.SetPendingRequest(null);
					}

					return false;
				});
			};
			menu.Popup(ActiveWidget);

			return menu;
		}
		/// <summary>
		/// Among the widget-taking Create methods here, this is the only one that also clears the
		/// pending request after close.
		/// </summary>
		public static Menu CreateLinkMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, linkItems, MainWindow.Current, true, true);
			menu.Closed += (sender, e) =>
			{
				navigator.RunAfter(50, () =>
				{
					if (MainWindow.Brain != null)
					{
						MainWindow.Brain.SetPendingRequest(null);
					}

					return false;
				});
			};
			PopupOrAttach(menu, widget);
			return menu;
		}
		public static Menu CreateTextMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, textItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}
		/// <summary>
		/// There is no Closed handler, so any pending request is left as it is, and the menu is not
		/// returned.
		/// </summary>
		public static void ShowQuickMenu()
		{
			var menu = CreateMenu();
			FillMenu(null, menu, quickItems, MainWindow.Current, true, true);
			menu.Popup(ActiveWidget);
		}
		/// <summary>
		/// With filter true, a new list is built without the entries whose Command equals the
		/// DecodeText result. With false, the shared filterableItems list itself is passed.
		/// </summary>
		public static Menu CreateFilteredMenu(Widget widget, bool filter)
		{
			var menu = CreateMenu();
			var items = filter ?
				filterableItems.Where(entry => entry.Command != DecodeText("", "")).ToList() :
				filterableItems;

			FillMenu(null, menu, items, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}
		/// <summary>
		/// Uses the same placement as PopupOrAttach, written inline, for positionItems, and returns
		/// nothing.
		/// </summary>
		public static void ShowMenuAt(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, positionItems, MainWindow.Current, true, true);
			if (widget != null)
			{
				WidgetLayout.PopupBelow(menu, widget);
			}
			else
			{
				menu.Popup(ActiveWidget);
			}
		}

		public static void ShowMenuOrDefault(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, defaultItems, MainWindow.Current, true, true);
			if (widget != null)
			{
				WidgetLayout.PopupBelow(menu, widget);
			}
			else
			{
				menu.Popup(ActiveWidget);
			}
		}

		public static Menu CreateSelectionMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, selectionItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}

		public static Menu CreateHoverMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, hoverItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}

		/// <summary>
		/// When extra items are given, they come first, followed by a separator and then
		/// hoverItems.
		/// </summary>
		public static Menu CreateItemsMenu(Widget widget, double x, double y, List<MenuItem> extraItems)
		{
			var menu = CreateMenu();

			var clearItems = true;
			if (extraItems != null && extraItems.Count > 0)
			{
				// Empties the new menu before the extras are added.
				menu.Items.Clear();
				foreach (var item in extraItems)
				{
					menu.Items.Add(item);
				}
				menu.Items.Add(CreateSeparator());
				clearItems = false;
			}

			// The last FillMenu argument is false only when extras were added; every other
			// FillMenu call here passes true.
			FillMenu(null, menu, hoverItems, MainWindow.Current, true, clearItems);
			menu.Popup(widget, x, y);
			return menu;
		}

		public static Menu CreateCommandMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, commandItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}

		public static Menu CreateNotesMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, notesMenuItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}

		public static Menu CreateFormMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, formItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}

		/// <summary>
		/// Shows popupItems at x, y relative to widget, with no close handling.
		/// </summary>
		public static Menu PopupMenuAt(Widget widget, double x, double y)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, popupItems, MainWindow.Current, true, true);
			menu.Popup(widget, x, y);
			return menu;
		}

		public static Menu ShowMenuAtPoint(Widget widget, double x, double y)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, pointItems, MainWindow.Current, true, true);
			menu.Popup(widget, x, y);
			return menu;
		}

		public static Menu CreateTreeMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, treeItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}
		public static Menu CreateListMenu(Widget widget)
		{
			var menu = CreateMenu();
			FillMenu(null, menu, listItems, MainWindow.Current, true, true);
			PopupOrAttach(menu, widget);
			return menu;
		}
		/// <summary>
		/// Returns null and clears window.MainMenu when the window wants a global menu and the
		/// system has one. Otherwise it builds a MainMenuBar, passing false as the fourth FillMenu
		/// argument, unlike every popup. A null window still gets a built menu, but nothing is
		/// attached or registered.
		/// </summary>
		public static Menu BuildMainMenu(MainWindow window)
		{
			if (window != null && window.UseGlobalMenu && NodeModel.SystemInfo.HasGlobalMenu)
			{
				window.MainMenu = null;
				return null;
			}
			Menu menu = new MainMenuBar();
			FillMenu(null, menu, mainMenuItems, window, false, true);
			if (window != null)
			{
				window.MainMenu = menu;
				// The registration key depends on AppSettings.UseAlternateMenu, and Attach runs
				// with the window only after Register.
				AppSettings.MenuRegistry.Register(window.MainMenu, AppSettings.UseAlternateMenu ? DecodeText("", "ý0\u0085þ\u0001D,¾") : DecodeText("", ""));
				AppSettings.MenuRegistry.Attach(window);
			}
			return menu;
		}
	}
}
