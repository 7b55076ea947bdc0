/*
 * Builds context menus and the main menu bar for the sheet views and shows them. Most Show methods
 * create a menu with CreateMenu, fill it from one static item list through Call against the main
 * sheet view, then show it below an anchor widget, at given coordinates, or in a fallback
 * container. The Guid overloads first select a link or edge in the current sheet view, and then
 * show the menu. Several menus clear the selection 50 ms after they close, so a selection made for
 * a menu lasts only while it is open. BuildMainMenu builds the menu bar and attaches it to a sheet
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.Model;
using WelreLio.Model.Things;
using WelreLio.Views;
using WelreLio.Views.Selection;

namespace WelreLio.Menus
{
	public partial class MenuBag
	{
		/// <summary>
		/// Selects the link with this id as the only selection, then defers to the parameterless
		/// overload.
		/// </summary>
		public static void ShowGoldOptions(Guid uid)
		{
			var link = new ThingSelection(uid, ThingInfo.ThingKind.Link, LinkPart.None);
			ExtendedSheetView.CurrentSheetView.SelectOneThing(link);
			ShowGoldOptions();
		}

		public static void ShowGoldOptions()
		{
			Menu menu = CreateMenu();
			Call(null, menu, LinkContextMenuItems, ExtendedSheetView.MainSheetView, true, true);
			// The deselect is deferred 50 ms after closing rather than done inside the Closed
			// handler.
			menu.Closed += delegate
			{
				Timeout.Run(50, () =>
				{
					// Unlike the other close handlers, this one clears the selection only while
					// CurrentObjects.Thing is null, so a selection that is still the current
					// object survives.
					if (ExtendedSheetView.CurrentSheetView != null && CurrentObjects.Thing == null)
					{
						ExtendedSheetView.CurrentSheetView.SelectOneThing((ThingSelection)null);
					}
					return false;
				});
			};
			menu.Popup(ExtendedSheetView.MainSheetView.Content);
		}

		/// <summary>
		/// Chooses a menu from the active window's mouse-over state, checking node first, then
		/// link, then edge, and does nothing when the pointer is over none of them.
		/// </summary>
		public static void HandleMainViewClick()
		{
			var window = ExtendedSheetView.ActiveWindow;
			SheetView currentView = window.CurrentView;
			List<MenuEntry> items;
			float menuX;
			float menuY;
			Widget anchor;

			if (!window.MouseOverALink && !window.MouseOverANode)
			{
				return;
			}

			if (window.MouseOverANode)
			{
				// The menu anchor point is the horizontal middle and bottom edge of the node's
				// area; for example, an area spanning x 100 to 200 with bottom 80 gives (150, 80).
				var layout = window.Sheet.Layout;
				var mouseOverArea = layout.GetAreaForNode(layout.MouseState.NodeId);
				menuX = mouseOverArea.MidX;
				menuY = mouseOverArea.Bottom;
				var hit = layout.HitTest(layout.MouseState.NodeId);
				// Only the resolved name is used here; the two out values are discarded.
				string localeName = layout.Locator.Resolve(layout.MouseState.Location, out _, out _);
				// With no hit and an empty-area locale, the click is passed to the controller as
				// an empty-area click instead of opening the node menu.
				if (hit == null && layout.IsEmptyArea(localeName))
				{
					window.Sheet.Controller.ClickOnEmptyArea(menuX, menuY, layout.MouseState.Location, hit, null);
					return;
				}
				window.Sheet.ShowNodeMenu(menuX, menuY, layout.MouseState.NodeId);
				return;
			}

			// A link under the pointer takes precedence over an edge.
			if (currentView.MouseOver.Link != null)
			{
				// The link's label position becomes the menu location, relative to the window's
				// content widget.
				currentView.MouseOver.GetLinkGeometry(((Thing)currentView.MouseOver.Link).Id, out var linkGeometry, LinkPart.Label);
				items = LinkContextMenuItems;
				menuX = linkGeometry.LabelPosition.X;
				menuY = linkGeometry.LabelPosition.Y;
				anchor = window.ContentWidget;
			}
			else if (currentView.MouseOver.Edge != null)
			{
				// For an edge the menu opens at the geometric center of the edge.
				currentView.MouseOver.GetEdgeGeometry(((Thing)currentView.MouseOver.Edge).Id, out var edgeGeometry);
				items = EdgeMenuItems;
				menuX = edgeGeometry.Center.X;
				menuY = edgeGeometry.Center.Y;
				anchor = window.ContentWidget;
			}
			else
			{
				// MouseOverALink was set but neither MouseOver.Link nor MouseOver.Edge is present,
				// so no menu is shown.
				return;
			}

			var menu = CreateMenu();
			Call(null, menu, items, ExtendedSheetView.MainSheetView, true, true);
			menu.Closed += delegate
			{
				Timeout.Run(50, () =>
				{
					if (ExtendedSheetView.CurrentSheetView != null)
					{
						ExtendedSheetView.CurrentSheetView.SelectOneThing((ThingSelection)null);
					}
					return false;
				});
			};
			// The close handler registered above clears the selection whichever of the link or
			// edge lists was used.
			menu.Popup(anchor, menuX, menuY);
		}

		/// <summary>
		/// Fallback host for menus with no anchor: the current MenuHostWindow's content when one
		/// exists, otherwise the main sheet view's content.
		/// </summary>
		private static Widget MenuControlContainerWidget
		{
			get
			{
				if (MenuHostWindow.Current == null)
				{
					return ExtendedSheetView.MainSheetView.Content;
				}
				return MenuHostWindow.Current.Content;
			}
		}

		public static void ShowLinkEndsMenu(Guid uid)
		{
			var link = new ThingSelection(uid, ThingInfo.ThingKind.Link, LinkPart.None);
			ExtendedSheetView.CurrentSheetView.SelectOneThing(link);
			// The link's current source and target ids are copied into the menu fields at opening
			// time; the close handler resets both to default along with the selection.
			ExtendedSheetView.CurrentSheetView.MenuLinkSourceId = ExtendedSheetView.CurrentSheetView.LinkSourceId;
			ExtendedSheetView.CurrentSheetView.MenuLinkTargetId = ExtendedSheetView.CurrentSheetView.LinkTargetId;
			var menu = CreateMenu();
			Call(null, menu, LinkEndsMenuItems, ExtendedSheetView.MainSheetView, true, true);
			menu.Closed += delegate
			{
				Timeout.Run(50, () =>
				{
					if (ExtendedSheetView.CurrentSheetView != null)
					{
						ExtendedSheetView.CurrentSheetView.SelectOneThing((ThingSelection)null);
						ExtendedSheetView.CurrentSheetView.MenuLinkSourceId = default;
						ExtendedSheetView.CurrentSheetView.MenuLinkTargetId = default;
					}
					return false;
				});
			};
			menu.Popup(MenuControlContainerWidget);
		}

		/// <summary>
		/// A null anchor shows the menu in the fallback container; otherwise it opens below the
		/// anchor. ShowEmptyAreaStartMenu and ShowThingEditMenu repeat this logic inline.
		/// </summary>
		private static void PopupMenu(Menu menu, Widget anchor)
		{
			if (anchor == null)
			{
				menu.Popup(MenuControlContainerWidget);
			}
			else
			{
				MenuPopup.ShowBelow(menu, anchor);
			}
		}

		/// <summary>
		/// The start menu variants below differ only in the item list passed to Call; none of them
		/// registers a close handler, so they leave the selection unchanged.
		/// </summary>
		public static Menu ShowStartMenuAlphabetical(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, StartMenuItemsAlphabetical, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		public static Menu ShowStartMenuGrouped(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, StartMenuItemsGrouped, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		public static Menu ShowStartMenuProjectFirst(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, StartMenuItemsProjectFirst, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		public static Menu ShowStartMenuLastViewed(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, StartMenuItemsLastViewed, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		public static Menu ShowStartMenuLastChanged(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, StartMenuItemsLastChanged, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		public static Menu ShowStartMenuOpen(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, StartMenuItemsOpen, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		/// <summary>
		/// Selects the edge as the only selection; the menu returned by the overload is discarded
		/// here.
		/// </summary>
		public static void ShowEdgeMenu(Guid uid)
		{
			var link = new ThingSelection(uid, ThingInfo.ThingKind.Edge, LinkPart.None);
			ExtendedSheetView.CurrentSheetView.SelectOneThing(link);
			ShowEdgeMenu();
		}

		public static Menu ShowEdgeMenu()
		{
			var menu = CreateMenu();
			Call(null, menu, EdgeMenuItems, ExtendedSheetView.MainSheetView, true, true);
			menu.Closed += delegate
			{
				Timeout.Run(50, () =>
				{
					if (ExtendedSheetView.CurrentSheetView != null)
					{
						ExtendedSheetView.CurrentSheetView.SelectOneThing((ThingSelection)null);
					}
					return false;
				});
			};
			// Edge menus always open in the fallback container and never at the pointer.
			menu.Popup(MenuControlContainerWidget);
			return menu;
		}

		public static Menu ShowSelectionMenu(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, SelectionMenuItems, ExtendedSheetView.MainSheetView, true, true);
			// The selection menu clears the selection once it closes, like the link and edge
			// menus.
			menu.Closed += delegate
			{
				Timeout.Run(50, () =>
				{
					if (ExtendedSheetView.CurrentSheetView != null)
					{
						ExtendedSheetView.CurrentSheetView.SelectOneThing((ThingSelection)null);
					}
					return false;
				});
			};
			PopupMenu(menu, anchor);
			return menu;
		}

		public static Menu ShowInsertMenu(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, ReplaceInsertAboveMenuItems, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		/// <summary>
		/// No close handler is attached, and the menu is not returned to the caller.
		/// </summary>
		public static void ShowEmptyAreaExtraMenu()
		{
			var menu = CreateMenu();
			Call(null, menu, EmptyAreaExtraMenuItems, ExtendedSheetView.MainSheetView, true, true);
			menu.Popup(MenuControlContainerWidget);
		}

		/// <summary>
		/// When filterItems is false, the shared StartMenuItemsDefaults list is passed to Call as
		/// is.
		/// </summary>
		public static Menu ShowStartMenu(Widget anchor, bool filterItems)
		{
			var menu = CreateMenu();
			List<MenuEntry> items = StartMenuItemsDefaults;
			if (filterItems)
			{
				// Where builds a new list that leaves out every entry whose label equals the
				// string DecodeString returns; StartMenuItemsDefaults itself is not changed.
				items = StartMenuItemsDefaults.Where(entry => entry.Label != DecodeString("´\u008A\u008E\u0094¾rhcEnF\\X]H", "AaLí\u0085\u009A:")).ToList();
			}
			Call(null, menu, items, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		public static void ShowEmptyAreaStartMenu(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, EmptyAreaStartMenuItems, ExtendedSheetView.MainSheetView, true, true);
			if (anchor != null)
			{
				MenuPopup.ShowBelow(menu, anchor);
			}
			else
			{
				menu.Popup(MenuControlContainerWidget);
			}
		}

		public static void ShowThingEditMenu(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, ThingEditMenuItems, ExtendedSheetView.MainSheetView, true, true);
			if (anchor != null)
			{
				MenuPopup.ShowBelow(menu, anchor);
			}
			else
			{
				menu.Popup(MenuControlContainerWidget);
			}
		}

		public static Menu ShowSplitMenu(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, SplitMixerMenuItems, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		public static Menu ShowNavigateMenu(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, NavigateMenuItems, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		/// <summary>
		/// When extraItems holds at least one item, the menu is cleared, filled with those items
		/// plus a separator, and Call is told not to handle the default lists; with null or empty
		/// extras this behaves like the other overload, except that the menu opens at (x, y).
		/// </summary>
		public static Menu ShowNavigateMenu(Widget anchor, double x, double y, List<MenuItem> extraItems)
		{
			var menu = CreateMenu();
			bool handleDefaultLists = true;
			if (extraItems != null && extraItems.Count > 0)
			{
				// Clearing first means the extras come before anything Call adds.
				menu.Items.Clear();
				foreach (var item in extraItems)
				{
					menu.Items.Add(item);
				}
				menu.Items.Add(CreateSeparator());
				handleDefaultLists = false;
			}
			Call(null, menu, NavigateMenuItems, ExtendedSheetView.MainSheetView, true, handleDefaultLists);
			menu.Popup(anchor, x, y);
			return menu;
		}

		public static Menu ShowLinkItemsMenu(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, LinkMenuItems, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		public static Menu ShowNoteMenu(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, NoteMenuItems, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		public static Menu ShowLinkTypeMenu(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, LinkTypeItems, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		/// <summary>
		/// Filter and sort menus open at explicit coordinates relative to the anchor, so a null
		/// anchor gets no fallback container here.
		/// </summary>
		public static Menu ShowFilterMenu(Widget anchor, double x, double y)
		{
			var menu = CreateMenu();
			Call(null, menu, FilterMenuItems, ExtendedSheetView.MainSheetView, true, true);
			menu.Popup(anchor, x, y);
			return menu;
		}

		public static Menu ShowSortMenu(Widget anchor, double x, double y)
		{
			var menu = CreateMenu();
			Call(null, menu, SortMenuItems, ExtendedSheetView.MainSheetView, true, true);
			menu.Popup(anchor, x, y);
			return menu;
		}

		public static Menu ShowUndoMenu(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, ViewUndoMenuItems, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		public static Menu ShowRedoMenu(Widget anchor)
		{
			var menu = CreateMenu();
			Call(null, menu, ViewRedoMenuItems, ExtendedSheetView.MainSheetView, true, true);
			PopupMenu(menu, anchor);
			return menu;
		}

		/// <summary>
		/// While a business edition sheet view is still loading, no menu bar is built: MainMenu is
		/// set to null and null is returned.
		/// </summary>
		public static Menu BuildMainMenu(ExtendedSheetView sheetView)
		{
			if (sheetView != null && sheetView.StartsLoading && AppEdition.IsBusiness)
			{
				sheetView.MainMenu = null;
				return null;
			}
			// Unlike the popup menus, the bar is a MainMenuBar, and Call receives the given sheet
			// view with false as its fourth argument.
			Menu menu = new MainMenuBar();
			Call(null, menu, MainMenuItems, sheetView, false, true);
			// With a null sheet view the bar is built and returned but not attached or passed to
			// MainMenuManager.
			if (sheetView != null)
			{
				sheetView.MainMenu = menu;
				// The name passed to Apply depends on MainMenuManager.InteractionLogTestMode; both
				// names come from DecodeString.
				MainMenuManager.Instance.Apply(sheetView.MainMenu, MainMenuManager.InteractionLogTestMode ? DecodeString("ÒüÖÀÿÖ¤¢\u0083°²\u0096", "\u001AßÈÓCrµ") : DecodeString("", "ûyºq¾ÔX¨"));
				// The extra menu handlers are enabled only after the bar has been stored on the
				// sheet view and applied.
				MainMenuManager.Instance.EnableExtraMenuHandlers(sheetView);
			}
			return menu;
		}
	}
}
