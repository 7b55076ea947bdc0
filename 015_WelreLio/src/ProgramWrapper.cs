/*
 * Builds and shows the application's menus. Each public method creates a menu with CreateMenu,
 * fills it from one static command list through AddToMenu, and then shows it in one of three ways:
 * at given coordinates, against a parent widget through MenuManager, or over the content of the
 * focused window. Several methods set a menu context on MainWindow.Controller before showing the
 * menu. Their Closed handlers clear that context after a 50 ms UiTimer delay, so the clearing runs
 * after the Closed event has returned. CreateMainMenu builds the window's application menu bar and
 * hands it to the desktop services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using WelreLio.Common;
using WelreLio.Common.Model;
using WelreLio.Graph.Items;
using Xwt;

namespace WelreLio
{
	public partial class ProgramWrapper
	{
		/// <summary>
		/// The menu pops up over the main window content with no anchor point. On close, the
		/// context is cleared only when DialogTracker reports no open dialog, so a dialog still
		/// open at that moment keeps the context.
		/// </summary>
		public static void ShowThoughtMenu()
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, _xxxxx_xx_x___xxx, MainWindow.Instance, true, true);
			mnu.Closed += (_, _) => UiTimer.Schedule(50, () =>
			{
				if (MainWindow.Controller != null && DialogTracker.OpenDialog == null)
				{
					MainWindow.Controller.SetMenuContext(null);
				}
				return false;
			});
			mnu.Popup(MainWindow.Instance.Content);
		}

		/// <summary>
		/// Editor focus is checked before graph focus. The editor path hands off to NotesPanel
		/// popups and returns without building a menu here. On the graph, a selected thought wins
		/// over a selected link. If neither panel is focused, or nothing is selected, no menu
		/// appears.
		/// </summary>
		public static void ShowContextMenu()
		{
			var browser = MainWindow.BrainView;
			var graph = browser.GraphView;
			List<MenuCommand> commands = null;
			Widget widgetToFocus = null;
			float x2 = 0;
			float y2 = 0;
			if (!browser.IsGraphFocused && !browser.IsEditorFocused)
			{
				return;
			}
			if (browser.IsEditorFocused)
			{
				var editor = browser.NotesPanel.Editor;
				// The anchor is the bottom centre of the selection bounds. For bounds from (10,20)
				// to (50,36) this gives x2 = 30 and y2 = 36, so the popup opens just below the
				// selection.
				SKRect res = editor.GetBounds(editor.Selection.Range);
				x2 = res.MidX;
				y2 = res.Bottom;
				var ele = editor.GetElementAt(editor.Selection.Range);
				var word = editor.Document.GetWordAt(editor.Selection.Start, out _, out _);
				// The insert popup is used only when no element sits at the selection and the word
				// at the cursor start counts as blank by editor.IsBlank. Every other case gets the
				// selection menu.
				if (ele == null && editor.IsBlank(word))
				{
					browser.NotesPanel.InsertPopup.Show(x2, y2, editor.Selection.Start, ele, null);
					return;
				}
				browser.NotesPanel.ShowSelectionMenu(x2, y2, editor.Selection.Range);
				return;
			}
			if (graph.Layout.SelectedThought != null)
			{
				// The thought is looked up in its Active role, and that item's Location becomes
				// the popup anchor on GraphWidget.
				graph.Layout.TryGetThoughtItem(((Entity)graph.Layout.SelectedThought).Id, out var thoughtItem, ItemRole.Active);
				commands = _xxxxx_xx_x___xxx;
				x2 = thoughtItem.Location.X;
				y2 = thoughtItem.Location.Y;
				widgetToFocus = browser.GraphWidget;
			}
			else if (graph.Layout.SelectedLink != null)
			{
				// A link is anchored at its MidPoint rather than at an endpoint.
				graph.Layout.TryGetLinkItem(((Entity)graph.Layout.SelectedLink).Id, out var linkItem);
				commands = _xxx_x_xxxx_______xx_xx;
				x2 = linkItem.MidPoint.X;
				y2 = linkItem.MidPoint.Y;
				widgetToFocus = browser.GraphWidget;
			}
			else
			{
				return;
			}
			var mnu = CreateMenu();
			AddToMenu(null, mnu, commands, MainWindow.Instance, true, true);
			// Unlike ShowThoughtMenu, this handler clears the context whether or not a dialog is
			// open.
			mnu.Closed += (_, _) => UiTimer.Schedule(50, () =>
			{
				if (MainWindow.Controller != null)
				{
					MainWindow.Controller.SetMenuContext(null);
				}
				return false;
			});
			mnu.Popup(widgetToFocus, x2, y2);
		}

		/// <summary>
		/// Targets the active detached window's content when one exists, and the main window's
		/// content otherwise.
		/// </summary>
		private static Widget GetFocusedControlForMenus =>
			DetachedWindow.Active == null ? MainWindow.Instance.Content : DetachedWindow.Active.Content;

		public static void ShowChunkSettings(Guid chunkId)
		{
			// The chunk becomes the context as an Item with role None, and the current focus and
			// selection ids are copied aside. The Closed handler resets all three values together.
			var settings = new MenuContext(chunkId, EntityInfo.Kind.Item, ItemRole.None);
			MainWindow.Controller.SetMenuContext(settings);
			MainWindow.Controller.SavedFocusId = MainWindow.Controller.FocusId;
			MainWindow.Controller.SavedSelectionId = MainWindow.Controller.SelectionId;
			var mnu = CreateMenu();
			AddToMenu(null, mnu, ______x__x__xx__x_xx____, MainWindow.Instance, true, true);
			mnu.Closed += (_, _) => UiTimer.Schedule(50, () =>
			{
				if (MainWindow.Controller != null)
				{
					MainWindow.Controller.SetMenuContext(null);
					MainWindow.Controller.SavedFocusId = null;
					MainWindow.Controller.SavedSelectionId = null;
				}
				return false;
			});
			mnu.Popup(GetFocusedControlForMenus);
		}

		/// <summary>
		/// With no parent, the menu pops up over the focused control. With a parent,
		/// MenuManager.ShowMenu places it against that widget.
		/// </summary>
		private static void AddShowType(Widget parent, Menu mnu)
		{
			if (parent == null)
			{
				mnu.Popup(GetFocusedControlForMenus);
				return;
			}
			MenuManager.ShowMenu(mnu, parent);
		}

		/// <summary>
		/// This method and the similar single-parameter Show*Menu methods below follow the same
		/// steps: fill, show through AddShowType, return the shown menu. They attach no Closed
		/// handler, so they leave the menu context as it is.
		/// </summary>
		public static Menu ShowFileMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, _xxxx_x_x__xx__x___x__xx, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		public static Menu ShowViewMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, _xxxx__xxx__xx_xxx__, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		public static Menu ShowMindMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, _xxxx_x__x_x_x_x__x_xx, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		public static Menu ShowRegionMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, _x_xxx_xxxxx__xxxxx_xxx_, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		public static Menu ShowInsertMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, __x___x_x__x___xx_xxx___, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		public static Menu ShowEditMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, ________x_xxx_x_xx__xxx, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		/// <summary>
		/// Sets a link context and then reuses the parameterless overload, which clears the context
		/// on close. The Menu that overload returns is discarded here.
		/// </summary>
		public static void ShowLinkMenu(Guid linkId)
		{
			var context = new MenuContext(linkId, EntityInfo.Kind.Link, ItemRole.None);
			MainWindow.Controller.SetMenuContext(context);
			ShowLinkMenu();
		}

		/// <summary>
		/// Uses whatever context is already set, which may be one the caller supplied or none.
		/// </summary>
		public static Menu ShowLinkMenu()
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, _xxx_x_xxxx_______xx_xx, MainWindow.Instance, true, true);
			mnu.Closed += (_, _) => UiTimer.Schedule(50, () =>
			{
				if (MainWindow.Controller != null)
				{
					MainWindow.Controller.SetMenuContext(null);
				}
				return false;
			});
			mnu.Popup(GetFocusedControlForMenus);
			return mnu;
		}

		/// <summary>
		/// Clears the context on close even though this method never sets one.
		/// </summary>
		public static Menu ShowNewMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, ___x__x___xx_x__x____x_x, MainWindow.Instance, true, true);
			mnu.Closed += (_, _) => UiTimer.Schedule(50, () =>
			{
				if (MainWindow.Controller != null)
				{
					MainWindow.Controller.SetMenuContext(null);
				}
				return false;
			});
			AddShowType(parent, mnu);
			return mnu;
		}

		public static Menu ShowSearchMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, _x_xx_xx___xx__xx_xxxxx_, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		/// <summary>
		/// Pops up over the focused control with no Closed handler, so the menu context is left
		/// untouched.
		/// </summary>
		public static void ShowNoteMenu()
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, _____x_xxx_xxxxx___xxxx_, MainWindow.Instance, true, true);
			mnu.Popup(GetFocusedControlForMenus);
		}

		public static Menu ShowToolsMenu(Widget parent, bool filtered)
		{
			var mnu = CreateMenu();
			// When filtered, a new list is built that omits every entry whose Key equals the
			// DecodeString result. When not filtered, the shared list itself is passed on.
			var commands = filtered
				? _xxxxx_x_x__xxx__xx___x_.Where(item => item.Key != DecodeString("", "¥t\u009Bõî\u00AD'´º\u0017")).ToList()
				: _xxxxx_x_x__xxx__xx___x_;
			AddToMenu(null, mnu, commands, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		/// <summary>
		/// Repeats the parent check from AddShowType inline, and returns nothing.
		/// </summary>
		public static void ShowQueueMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, __x__xx_x_x_x_xxx_xxx_x, MainWindow.Instance, true, true);
			if (parent != null)
			{
				MenuManager.ShowMenu(mnu, parent);
				return;
			}
			mnu.Popup(GetFocusedControlForMenus);
		}

		public static void ShowNoQueueMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, _xxxxxxx__xxx_xx__xx_, MainWindow.Instance, true, true);
			if (parent != null)
			{
				MenuManager.ShowMenu(mnu, parent);
				return;
			}
			mnu.Popup(GetFocusedControlForMenus);
		}

		public static Menu ShowTasksMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, __xxx__x_x_x__xxx___x_, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		public static Menu ShowChunkMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, _xx_____xxx__x_xxx_xxx__, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		/// <summary>
		/// With a non-empty additionalItems list, the menu is cleared, the given items are added in
		/// order followed by GetExtraMenuItem's item, and AddToMenu's last argument becomes false.
		/// For example, two items give a menu of those two plus the extra item before AddToMenu
		/// runs.
		/// </summary>
		public static Menu ShowChunkMenu(Widget parent, double x, double y, List<MenuItem> additionalItems)
		{
			var mnu = CreateMenu();
			var forceAdd = true;
			// The property pattern fails for null, so a null list is handled like an empty one and
			// forceAdd stays true.
			if (additionalItems is { Count: > 0 })
			{
				mnu.Items.Clear();
				foreach (var additionalItem in additionalItems)
				{
					mnu.Items.Add(additionalItem);
				}
				mnu.Items.Add(GetExtraMenuItem());
				forceAdd = false;
			}
			AddToMenu(null, mnu, _xx_____xxx__x_xxx_xxx__, MainWindow.Instance, true, forceAdd);
			mnu.Popup(parent, x, y);
			return mnu;
		}

		public static Menu ShowGoMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, __xx_xxx____xxxx_xxxxx_, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		public static Menu ShowEncryptionMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, ____xx__xx_xxx________, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		public static Menu ShowModeMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, __x____x_x_x___x_xxxx__x, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		/// <summary>
		/// Album and episode menus open at caller-given coordinates relative to parent and never
		/// touch the menu context.
		/// </summary>
		public static Menu ShowAlbumMenu(Widget parent, double x, double y)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, __x__xx__xx__x___x_xxx_, MainWindow.Instance, true, true);
			mnu.Popup(parent, x, y);
			return mnu;
		}

		public static Menu ShowEpisodeMenu(Widget parent, double x, double y)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, _xxxxx_xx___xx_xxxx_x, MainWindow.Instance, true, true);
			mnu.Popup(parent, x, y);
			return mnu;
		}

		public static Menu ShowHelpMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, __xx___x_x_x_x_x_____xx, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		public static Menu ShowDebugMenu(Widget parent)
		{
			var mnu = CreateMenu();
			AddToMenu(null, mnu, ___xxx_xx_x_______x_xx_, MainWindow.Instance, true, true);
			AddShowType(parent, mnu);
			return mnu;
		}

		/// <summary>
		/// When the window is closing and the app is shutting down, the window's MainMenu is
		/// cleared and null is returned. A null window still gets a menu built, but it is neither
		/// attached nor registered. Unlike the popup menus, this one is an AppMenu and passes false
		/// as AddToMenu's fourth argument.
		/// </summary>
		public static Menu CreateMainMenu(MainWindow window)
		{
			if (window != null && window.IsClosing && AppRuntime.IsShuttingDown)
			{
				window.MainMenu = null;
				return null;
			}
			Menu mnu = new AppMenu();
			AddToMenu(null, mnu, _xx_x____xx__xxxxxxxx_xx, window, false, true);
			if (window != null)
			{
				// MainMenu is assigned before the title and ApplyMainMenu calls, because the title
				// call reads it back from the window. On Mac the title comes from a different
				// DecodeString call than on other platforms.
				window.MainMenu = mnu;
				Desktop.Services.SetApplicationMenuTitle(window.MainMenu,
					Desktop.IsMac ? DecodeString("", "|Ö$=+¹éå\u000Cô`\u0081\u0011>¸") : DecodeString("", ""));
				Desktop.Services.ApplyMainMenu(window);
			}
			return mnu;
		}
	}
}
