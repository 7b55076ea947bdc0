/*
 * A clickable sidebar entry tied to one SidebarMenu that turns pointer events into sidebar
 * animations and menu activation. Mouse down, mouse up and held drags all go through
 * OpenInSidebar, which writes shared state on the owning MenuSidebar (active menu, start bounds,
 * animation clock) and starts its frame animation before the MenuController activates the menu. A
 * click closes the sidebar and opens the menu at its anchor. A context click shows a context menu,
 * with the menu set as drop target only for that call. Buttons compare equal when their menus'
 * owner ids match.
 */
using CoreFx.System.Drawing;
using System;

namespace WelreLio.Client.Interface.Sidebar
{
  public class MenuButton : Clickable
  {
    /// <summary>
    /// Minimum gap in seconds between sidebar openings; OpenInSidebar drops events arriving within
    /// 0.2 s of sidebar.LastToggle, so a down quickly followed by an up opens only once.
    /// </summary>
    const float ToggleDelay = 0.2f;
    MenuSidebar sidebar;

    public SidebarMenu Menu;

    public Guid MenuId
    {
      // Returns the id of the ThoughtEntity owning the menu, or Guid.Empty when there is no menu
      // or owner; the cast throws if the owner is some other type.
      get
      {
        if (Menu != null && Menu.Owner != null)
        {
          var entity = (WelreLio.Model.Entities.ThoughtEntity)Menu.Owner;
          return entity.Id;
        }
        return Guid.Empty;
      }
    }

    /// <summary>
    /// Equality is by MenuId alone, so buttons whose menus both lack an owner both yield Guid.Empty
    /// and compare equal.
    /// </summary>
    public override bool Equals(object other)
    {
      if (other == (object)this)
        return true;
      MenuButton button = other as MenuButton;
      if (button == null)
        return false;
      if (MenuId != button.MenuId)
        return false;
      return true;
    }

    public MenuButton(MenuSidebar owner, SidebarMenu menu)
    {
      sidebar = owner;
      Menu = menu;
    }

    /// <summary>
    /// Opens the sidebar on the event target's menu by resetting the sidebar's animation state and
    /// starting its frame callback. It returns early for a left-button press, while a menu is
    /// already active, or within ToggleDelay of the last toggle.
    /// </summary>
    void OpenInSidebar(WelreLio.Graphics.PointerEvent e)
    {
      if (e.State == WelreLio.Graphics.ButtonState.Pressed && e.Button == WelreLio.Graphics.MouseButton.Left)
        return;

      if (sidebar.ActiveMenu != null)
        return;
      if (DateTime.UtcNow.Subtract(sidebar.LastToggle).TotalSeconds <= ToggleDelay)
        return;
      sidebar.IsOpen = false;

      // The toggle time is stamped before animating so that repeated events within ToggleDelay are
      // dropped.
      sidebar.LastToggle = DateTime.UtcNow;

      var button = e.Target as MenuButton;
      var context = sidebar.View.Context;
      sidebar.View.IsAnimating = true;
      sidebar.IsClosing = false;
      sidebar.Progress = 0f;
      sidebar.IsFlat = false;
      sidebar.View.ResetLayout();
      sidebar.View.BeginAnimation();
      sidebar.StartAnimation(context);

      // Setting ActiveMenu also derives the sidebar's BarColor from the owner's color; the frame
      // callback installed just above reads ActiveMenu, StartBounds and AnimationStart on later
      // frames.
      sidebar.ActiveMenu = button.Menu;
      sidebar.StartBounds = sidebar.ActiveMenu.Bounds;
      sidebar.AnimationStart = DateTime.UtcNow;

      if (sidebar.View.Colors.IsSet(sidebar.BarColor) == false)
        sidebar.View.Colors.Initialize(sidebar.BarColor);
    }

    void InvalidateIfFading()
    {
      if (sidebar.IsFading)
        sidebar.View.Invalidate();
    }

    public override void OnMouseDown(WelreLio.Graphics.PointerEvent e)
    {
      InvalidateIfFading();

      // Nothing happens while the view is dragging; otherwise the menu of e.PressedTarget is
      // opened and activated.
      if (sidebar.View.IsDragging)
        return;

      OpenInSidebar(e);

      var button = e.PressedTarget as MenuButton;
      sidebar.View.GetService<MenuController>().Activate(button.Menu, false, WelreLio.Model.Entities.ActivationMode.Default);
    }

    public override void OnMouseUp(WelreLio.Graphics.PointerEvent e)
    {
      InvalidateIfFading();

      if (sidebar.View.IsDragging)
        return;

      OpenInSidebar(e);

      var button = e.Target as MenuButton;

      // Records a selection of the owner's id and the anchor's position in the view on the
      // sidebar.
      sidebar.PendingSelection = new MenuSelection(((WelreLio.Model.Entities.ThoughtEntity)button.Menu.Owner).Id, WelreLio.Model.Entities.EntityRef.Kind.Menu, sidebar.View.GetPosition(button.Menu.Anchor));
      sidebar.View.GetService<MenuController>().Activate(button.Menu, false, WelreLio.Model.Entities.ActivationMode.Default);
    }

    public override void OnMouseMove(WelreLio.Graphics.PointerEvent e)
    {
      if (e.IsInside)
      {
        var button = e.Target as MenuButton;

        // Only a held press inside the button opens and activates; plain hovering does nothing.
        if (e.State == WelreLio.Graphics.ButtonState.Pressed && e.IsHeld)
        {
          OpenInSidebar(e);
          sidebar.View.GetService<MenuController>().Activate(button.Menu, false, WelreLio.Model.Entities.ActivationMode.Default);
          return;
        }
      }
    }

    public override void OnContextClick(WelreLio.Graphics.PointerEvent e)
    {
      if (e.IsInside)
      {
        var button = e.Target as MenuButton;

        if (button != null)
        {
          // The menu is the drop target only while the context menu is shown; afterwards it is
          // cleared with a null selection.
          sidebar.View.SetDropTarget(button.Menu);
          sidebar.View.ShowContextMenu(button.Menu.Anchor, button.Menu.Owner);
          sidebar.View.SetDropTarget((MenuSelection)null);
        }
      }
    }

    public override void OnClick(WelreLio.Graphics.PointerEvent e)
    {
      var button = e.Target as MenuButton;

      if (e.IsInside == false || button == null)
        return;
      // Close starts the sidebar's closing animation before the menu opens at its anchor.
      sidebar.Close();
      sidebar.View.SetDropTarget(button.Menu);
      sidebar.View.OpenMenu(button.Menu.Anchor, button.Menu.Owner);
    }

    public override void OnDoubleClick(WelreLio.Graphics.PointerEvent e)
    {
      // A double click inside goes to the controller's handler; outside, the target's menu is
      // activated instead.
      if (e.IsInside)
      {
        sidebar.View.GetService<MenuController>().HandleDoubleClick(e);
        return;
      }

      var button = e.Target as MenuButton;
      if (button == null)
        return;
      sidebar.View.GetService<MenuController>().Activate(button.Menu, false, WelreLio.Model.Entities.ActivationMode.Default);
    }
  }
}
