using System;
using System.Collections.Generic;
using Xwt;
using Ixlerio;
using Ixlerio.Model;
using Ixlerio.Views;
using WelreLio.Common;
using WelreLio.Common.ToDo;
using WelreLio.Sys;
using WelreLio.Sys.Tasks;

namespace WelreLio.Desktop;

public class ToDoListControl : Canvas, IToDoListControl
{
    /// <summary>
    /// Owns the item model, sort mode, folder set and parent thought; created with this control so
    /// it can call back into it.
    /// </summary>
    private ToDoListController controller;
    private IOrganizerTransitionContext transitionContext;
    private HBox toolbar;
    private Widget organizerWidget;
    private ComboBox sortCombo;
    private IconButton optionsButton;
    private IconButton connectButton;
    private IconButton foldersButton;
    private FoldersPopup foldersPopup;
    private ConnectPopup connectPopup;
    /// <summary>
    /// Height of the toolbar strip; the organizer is placed below it and loses the same amount of
    /// height.
    /// </summary>
    private const int ToolbarHeight = 30;
    private IIxlerioWrapperView wrapperView;
    /// <summary>
    /// Backing value for EditMode; Organizer.CanEdit and the read-only hint are derived from it and
    /// from the current brain's rights.
    /// </summary>
    private bool editMode;

    public IBrainHost Host { get; private set; }
    /// <summary>
    /// Reads the current brain on every access rather than holding the one present at construction.
    /// </summary>
    public IBrainSession Session => BrainApp.CurrentBrain;

    public ToDoListControl(IBrainHost host, IOrganizerTransitionContext transitionContext)
    {
        Host = host;
        this.transitionContext = transitionContext;
        // The controller must exist before BuildLayout, which reads its sort order and wires its
        // model and drop handlers.
        controller = new ToDoListController(this);
        BuildLayout();

        ((BrainHost)Host).Theme.Changed += OnStyleChanged;
        ScheduleInitialRefresh();
    }

    /// <summary>
    /// Waits 500 before the first styling and reload, so the organizer is built and this control is
    /// fully constructed when they run.
    /// </summary>
    private void ScheduleInitialRefresh()
    {
        AppServices.RunAfter(500, () =>
        {
            OnStyleChanged(this, EventArgs.Empty);
            controller.Reload();
            return false;
        });
    }

    public void UpdateButtonStates()
    {
        // Each button is highlighted while its filter is in effect: a parent thought is chosen, or
        // at least one folder is selected.
        connectButton.IsActive = controller.ParentThoughtId.HasValue;
        foldersButton.IsActive = controller.FolderIds.Count > 0;
    }

    public void OnStyleChanged(object sender, EventArgs e)
    {
        // Hover and selection colors are set equal to the background, so hovering or selecting an
        // item shows no colored highlight.
        OrganizerStyle style = transitionContext.Styles.CreateDefault();
        style.HoverColor = style.BackgroundColor;
        style.SelectionColor = style.BackgroundColor;

        Organizer.ApplyStyle(style, false);
    }

    internal void SelectVisible(bool select)
    {
        // The ids come from the controller, and the inverse of select is passed as the second
        // argument to Selection.Select.
        List<Guid> ids = controller.GetVisibleThoughtIds();
        ((BrainHost)Host).Selection.Select(ids, !select, false);
    }

    public void ExpandAll() => controller.ExpandAll();

    public void CollapseAll() => controller.CollapseAll();

    public void ScrollToThought(Guid thoughtId) => controller.ScrollToThought(thoughtId);

    public void SelectThought(Guid thoughtId) => controller.SelectThought(thoughtId);

    public IIxlerioWrapperView WrapperView => wrapperView;

    /// <summary>
    /// Only usable after BuildLayout has filled wrapperView.
    /// </summary>
    private IIxlerioOrganizer Organizer => wrapperView.Organizer;

    private void BuildLayout()
    {
        BackgroundColor = ThemeColors.PanelBackground;

        toolbar = new HBox
        {
            Spacing = 0
        };

        connectButton = new IconButton(Decode("", "$\u008F;ù\u0019u"), null)
        {
            VerticalPlacement = WidgetPlacement.Center,
            MinWidth = 24,
            MinHeight = 24,
            MarginLeft = 2
        };

        if (SystemInfo.IsWindows)
        {
            connectButton.MarginTop = 4;
            connectButton.MarginBottom = 4;
        }

        // On Windows each toolbar button gets 4 extra top and bottom margin.
        connectButton.Clicked += (sender, e) => OnConnectClicked(sender, e);

        toolbar.PackStart(connectButton);

        foldersButton = new IconButton(Decode("", ""), null)
        {
            VerticalPlacement = WidgetPlacement.Center,
            MinWidth = 24,
            MinHeight = 24
        };

        if (SystemInfo.IsWindows)
        {
            foldersButton.MarginTop = 4;
            foldersButton.MarginBottom = 4;
        }

        foldersButton.Clicked += (sender, e) => OnFoldersClicked(sender, e);

        toolbar.PackStart(foldersButton);

        sortCombo = new FlatComboBox
        {
            MarginRight = 5,
            MarginTop = 4,
            MarginBottom = 4,
        };

        if (SystemInfo.IsWindows)
        {
            sortCombo.WidthRequest = 130;
        }

        sortCombo.Items.Add(Strings.Localize(Decode("qOAWM2c\u001A:\u000F\u000C", ""), 0, false));
        sortCombo.Items.Add(Strings.Localize(Decode("\u0094¨¤´\u0090\u009DÞ³\u009FrhYtF@V^[!", " Áçü°\u0010àqö\u000B\u0007\u0089."), 0, false));

        // The combo index is the sort mode minus one; a sort mode with value 1 shows the first of
        // the two items, and OnSortChanged adds the one back.
        sortCombo.SelectedIndex = (int)controller.SortOrder - 1;
        sortCombo.SelectionChanged += (sender, e) => OnSortChanged(sender, e);

        toolbar.PackStart(new IconLabel(Strings.Localize(Decode("", "\u008DªàÐ\u0018¦¥Ø"), 0, false) + Decode("^", ")$4âS\u0097T"))
        {
            MarginLeft = 5,
            MarginRight = 5
        });
        toolbar.PackStart(sortCombo);

        optionsButton = new IconButton(Decode("Z}yaXPQQh\t1(\t\u001D\u001F\u0007PÌáòýÄÛ\u0081õÒ©¦³·\u0084¥\u009B\u0081\u0088ke<xCSGZR0d!68", "¹oÃ!£hí±©\u0018"), null)
        {
            IsActive = false,
            VerticalPlacement = WidgetPlacement.Center,
            MinWidth = 24,
            MinHeight = 24,
            ShowsMenuArrow = true
        };

        if (SystemInfo.IsWindows)
        {
            optionsButton.MarginTop = 4;
            optionsButton.MarginBottom = 4;
        }

        optionsButton.Clicked += (sender, e) => 
        {
            Menu menu = ToDoMenus.ShowOptionsMenu(optionsButton);

            // On Mac the button stays highlighted while its menu is open and is reset when the
            // menu closes.
            if (SystemInfo.IsMac)
            {
                optionsButton.IsActive = true;
                menu.Closed += (menuSender, menuArgs) => optionsButton.IsActive = false;
            }
        };

        toolbar.PackStart(optionsButton);

        AddChild(toolbar);

        // The factory returns the widget to place and, through the out parameter, the wrapper that
        // Organizer reads, so nothing may touch Organizer before this call.
        organizerWidget = BrainApp.ViewFactory.CreateOrganizerView(
            ViewPlacement.Bottom, true, out wrapperView);

        OrganizerSettings.Apply(Organizer);

        Organizer.Layout.PanelDock = DockPosition.Right;
        Organizer.Layout.IsEditable = !((BrainHost)Host).IsReadOnly();
        Organizer.ColumnWidth = 90;

        Organizer.ApplyStyle(
            transitionContext.Styles.Current.Style, false);

        Organizer.SetPadding(15, 5, 10, 10);

        // Set only after the organizer exists, because the EditMode setter writes to Organizer.
        EditMode = true;
        // After a layout change, EditMode follows the layout's editable flag and the layout is
        // saved; a reset turns edit mode back on.
        Organizer.LayoutChanged += (sender, e) =>
        {
            EditMode = Organizer.Layout.IsEditable;
            ToDoMenus.SaveLayout(this);
        };
        Organizer.LayoutReset += (sender, e) => EditMode = true;

        wrapperView.LinkClicked += OnLinkClicked;
        wrapperView.ItemsDropped += controller.OnItemsDropped;
        controller.Model.ItemMoved += controller.OnItemMoved;

        wrapperView.ContextMenuHandler = OnOrganizerContextMenu;
        AddChild(organizerWidget);

        LayoutChildren();
    }


    /// <summary>
    /// Reads the first four characters of key and adds them into a seed. Because % binds tighter
    /// than ^, each character i is XORed with (seed + 7·i) mod 255; with a seed of 10 the first
    /// three characters are XORed with 10, 17 and 24.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    public bool EditMode
    {
        get => editMode;
        set
        {
            editMode = value;

            // Owners can always edit. Other users need write access and edit mode; without write
            // access editing stays off whatever editMode is.
            if (BrainApp.CurrentBrain.IsOwner)
            {
                //  Always enabled.
                Organizer.CanEdit = true;
            }
            else
            {
                Organizer.CanEdit = BrainApp.CurrentBrain.CanWrite ? editMode : false;
            }

            // The hint appears only for a shared brain while edit mode is off.
            Organizer.ShowReadOnlyHint = !editMode && BrainApp.CurrentBrain.IsShared;
        }
    }

    public void SetSortIndex(int index) => sortCombo.SelectedIndex = index;

    public void OnOrganizerContextMenu(float x, float y, OrganizerItem item)
    {
        // The menu point is given in organizer coordinates and is moved into the parent's space.
        // With the organizer at Y 30, y 100 and a scroll offset of 40, the menu opens at y 90.
        Rectangle bounds = organizerWidget.ParentBounds;
        x += (float)bounds.X;
        y += (float)bounds.Y;
        y -= wrapperView.ScrollOffset;

        List<MenuItem> items = ToDoMenus.BuildContextMenuItems(item, Organizer);

        ToDoMenus.ShowContextMenu(
            organizerWidget.Parent,
            x,
            y,
            items);
    }

    protected override void OnBoundsChanged()
    {
        base.OnBoundsChanged();
        LayoutChildren();
    }

    public void ShowIntroduction()
    {
        // The import's completion callback shows the tip under the same key that the import used.
        string tipKey = BrainApp.Tips.GetKey(Decode("\u001Díû½çìÌÂÇ\u0094±¬©", "±\u000CøÄj\u0092XäóÐ\u001C¤\u008Bó"));
        string title = Strings.Localize(Decode("Jo|rtC_\\P1c\04&\u0006<\u001E\rñ", "`iÍoO\u000F"), 0, false);

        ServiceContext context = ServiceContexts.Create(BrainApp.CurrentBrain.BrainId, BrainApp.CurrentBrain.UserId);

        RunImport(title, tipKey, true, () => wrapperView.ShowTip(tipKey, context));
    }

    /// <summary>
    /// Copies the organizer's color scheme and style onto the runner, then shows a progress popup
    /// that the runner's callbacks keep updating.
    /// </summary>
    internal void RunImport(string title, string key, bool flippable, Action? onComplete)
    {
        ImportRunner runner = ImportRunner.Create(controller.Model);
        runner.ColorScheme = Organizer.ColorScheme;
        runner.ApplyStyle(Organizer.Style, flippable);

        StatusPopup statusPopup = StatusPopup.Create(Strings.Localize(Decode("", ""), 0, false), ((BrainHost)Host).ResourceProvider, StatusPopup.PopupState.Active, PopupKind.Progress);
        BrainApp.Popups.Update(statusPopup);

        ServiceContext context = ServiceContexts.Create(BrainApp.CurrentBrain.BrainId, BrainApp.CurrentBrain.UserId);

        runner.Run(key, title, TransferMode.Default, context, 75, false,
        (count, progress) =>
        {
            // Progress arrives as a fraction; 0.42 becomes 42 in the popup.
            statusPopup.Progress = (int)(progress * 100f);
            BrainApp.Popups.Update(statusPopup);
            Console.WriteLine(Decode("ex\u0005j4 /\t\u001F\0\u001Eæ©", "") + $"{count}" + Decode("3j@OJE\u001Dl", "") + (progress * 100f).ToString(Decode("®Ö", "")) + Decode("iz", "R èð\u001CE^"));
        },
        () =>
        {
            // The popup is marked done before onComplete runs, and onComplete may be null.
            statusPopup.State = StatusPopup.PopupState.Done;
            BrainApp.Popups.Update(statusPopup);
            onComplete?.Invoke();
        });
    }

    private void LayoutChildren()
    {
        // For a height of 500 the toolbar covers rows 0 to 30, and the organizer starts at 30 with
        // a height of 470.
        Rectangle bounds = Bounds;
        Rectangle toolbarBounds = bounds;
        toolbarBounds.Height = ToolbarHeight;
        Rectangle organizerBounds = bounds;
        organizerBounds.Top = ToolbarHeight;
        organizerBounds.Height -= ToolbarHeight;

        CanvasLayout.SetChildBounds(this, toolbar, toolbarBounds);
        CanvasLayout.SetChildBounds(this, organizerWidget, organizerBounds);
    }

    public void ReturnToBrain() => transitionContext.ReturnToPrevious();

    private void OnLinkClicked(object sender, LinkClickedEventArgs e)
    {
        AppServices.OpenLink(e.Url, true);
        // Marking the event handled stops the view from acting on the link again after it has been
        // opened here.
        e.Handled = true;
    }

    public void ClosePopups()
    {
        // Popups already disposed are skipped, so calling this again after a popup closes itself
        // does nothing more.
        if (foldersPopup != null && !foldersPopup.IsDisposed)
        {
            foldersPopup.Hide();
            foldersPopup.Dispose();
        }

        if (connectPopup != null && !connectPopup.IsDisposed)
        {
            connectPopup.Hide();
            connectPopup.Dispose();
        }
    }

    public void ShowFoldersPopup()
    {
        // Any open popup is closed first, so at most one stays open; the new one is anchored at
        // the button's screen position and is 300 wide.
        ClosePopups();
        Rectangle bounds = WidgetHelper.GetScreenBounds(foldersButton);
        bounds.Width = 300;

        foldersPopup = new FoldersPopup(transitionContext, bounds, ((Widget)foldersButton).ParentWindow, Host,
            controller.FolderIds, true, false, null);

        foldersPopup.ResultSelected += (sender, e) =>
        {
            // A checked folder is added to the filter and an unchecked one removed. The popup
            // stays open, so several folders can be toggled, each followed by a refresh.
            if (e.ResultCode > 0)
            {
                if (e.Item.IsChecked)
                {
                    controller.FolderIds.Add(e.Item.Thought.Id);
                }
                else
                {
                    controller.FolderIds.Remove(e.Item.Thought.Id);
                }

                controller.RefreshItems();
            }
        };

        foldersPopup.OnCancel = () => foldersPopup.Dispose();
    }

    public void ShowConnectPopup()
    {
        ClosePopups();
        Rectangle bounds = WidgetHelper.GetScreenBounds(connectButton);
        bounds.Width = 300;

        connectPopup = new ConnectPopup(transitionContext, bounds, ((Widget)connectButton).ParentWindow, Host,
            controller.ParentThoughtId, true, false, null);

        connectPopup.ResultSelected += (sender, e) =>
        {
            if (e.ResultCode > 0)
            {
                // An item with the empty Guid clears the parent filter. Any other item becomes the
                // parent, and the popup closes before the refresh.
                if (e.Item.Thought.Id != Guid.Empty)
                {
                    controller.ParentThoughtId = e.Item.Thought.Id;
                }
                else
                {
                    controller.ParentThoughtId = null;
                }

                connectPopup.Dispose();
                controller.RefreshItems();
            }
        };

        connectPopup.OnCancel = () => connectPopup.Dispose();
    }

    protected override void Dispose(bool disposing)
    {
        // Removes the handler that the constructor added, so theme changes stop calling
        // OnStyleChanged on a disposed control.
        base.Dispose(disposing);
        ((BrainHost)Host).Theme.Changed -= OnStyleChanged;
    }

    private void OnConnectClicked(object sender, EventArgs e) => ShowConnectPopup();

    private void OnFoldersClicked(object sender, EventArgs e) => ShowFoldersPopup();

    private void OnSortChanged(object sender, EventArgs e)
    {
        // Turns the combo index back into a sort mode by adding one, then reapplies the sort.
        controller.SortOrder = (ToDoSortMode)(sortCombo.SelectedIndex + 1);
        controller.ApplySort();
    }
}
