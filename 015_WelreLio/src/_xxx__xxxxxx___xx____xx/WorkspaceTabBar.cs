/*
 * Lays out a horizontal row of tab widgets on an Xwt canvas, followed by an add button, and draws
 * an underline beneath the selected tab. LayoutTabs does the placement: it walks Tabs in order,
 * skips zero-opacity tabs, puts each at a running x offset using TabWidth, then places the add
 * button and raises LayoutChanged. TabWidth shares state with the mouse handlers, so the width
 * stays frozen while the pointer is inside the bar and is recomputed once it leaves. Dragging
 * moves a tab's bounds directly and reorders Tabs when the tab crosses a slot midpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using WelreLio.___xxxx___xx_xxx_x_x________._xx_xxx_x__xxxxx___x_x__xx___;
using WelreLio._x____x__xx_xx__xxxxxx_.__x__xxx__xx__xxx__xx_x_;
using WelreLio.____xxx__xxx_x___x.___xxx___xx___x_x_x_xx__;
using WelreLio.Core._x_x_x___xxx_xx_xxxxx__xxx.__x__xx_xx__x_;
using WelreLio.____x___x____x_____x_xx__x._xx_xxx__x_x___xx.__xxxxxx____x__x___;
using WelreLio.___xxx_x_xxx_xxxx_xxx_x_.__x__xxx__xx__xxx__xx_x_;
using WelreLio._x_xxx__xx_xxx___;
using WelreLioClient.LocalPlatformServices;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx;

public class WorkspaceTabBar : Canvas
{
    private __xx___x__x_xxx_xx__x_x_
        _owner;

    public __xx___x__x_xxx_xx__x_x_
        Owner => _owner;

    public List<_x___xx_x_x_xxxxx_x_x__> Tabs { get; private set; }
    public ButtonEventDelegate ButtonPressedHandler { get; set; }
    private _xx_xxx_xxxx______x___x _addButton;
    private const int AddButtonWidth = 30;
    private const int AddButtonHeight = 20;
    private const int TabSpacing = -4;
    private const int MaxTabWidth = 325;
    private const int MinTabWidth = 60;
    private bool _mouseInside;
    private double _mouseX;
    private double _mouseY;
    private double _frozenTabWidth;
    private double _computedTabWidth;
    public event EventHandler LayoutChanged;

    /// <summary>
    /// On Windows this is 54 + 10 + 4 = 68 pixels, or 14 when the parent window is full screen. The
    /// 54 also applies when there is no parent window. Other platforms get 0.
    /// </summary>
    public int LeftInset
    {
        get
        {
            if (global::WelreLio.Common.RuntimeOptions.IsWindows)
            {
                return (ParentWindow == null
                           ? 54
                           : (ParentWindow.WindowState == WindowState.FullScreen
                                  ? 0
                                  : 54)) +
                       10 + 4;
            }

            return 0;
        }
    }

    /// <summary>
    /// TabWidth subtracts this margin from the width that tabs may fill.
    /// </summary>
    public int
        RightInset =>
        _owner._x__xxx_xxx_xx___x_____.__xxx__xx_x__xx + 25;

    protected override void OnButtonPressed(ButtonEventArgs args)
    {
        base.OnButtonPressed(args);
        // The handler runs after base handling and receives this bar as the sender.
        ButtonPressedHandler?.Invoke(args, this);
    }

    public WorkspaceTabBar(__xx___x__x_xxx_xx__x_x_
        owner)
    {
        _owner = owner;
        Tabs = new List<_x___xx_x_x_xxxxx_x_x__>();
        _addButton =
            new _xx_xxx_xxxx______x___x(Decode(
                "öÁÕõÌ¤¥½ô¥\u008D\u009C\u009D\u0089j|=SLIHSNj\n6=4\u0006\u000C[\u000Cíí",
                "i°â¥AÙIÕ"), ButtonStyle.AlwaysBorderless, true)
            {
                CanGetFocus = false
            };
        // A click builds a request and passes it to a service looked up by type.
        _addButton._xx_x_xxx_xxxxxxxx_x__ += delegate
        {
            _x_xxxx_xxxx_xx_xxxx__xx request =
                new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x
                    ._x__xx___x____xxx___xx_);
            _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_
                    .__x__xxx__xx__xxx__xx_x_>()
                ._xxxx__x__xx_xxxx(request);
        };
        AddChild(_addButton);
        // The first layout gives the add button bounds before any tab exists. BoundsChanged then
        // lays the tabs out again on every resize.
        LayoutTabs();
        BoundsChanged += delegate
        {
            LayoutTabs();
        };
        __x__x_xx__x_x_xx___x_x.Platform._x____xx____x_x____x___x(this);
        MouseEntered += delegate { _mouseInside = true; };
        MouseExited += delegate
        {
            _mouseInside = false;
            // While the pointer was inside, tabs kept the frozen width. On exit they are laid out
            // again only if that width is now stale.
            if (_frozenTabWidth != _computedTabWidth)
                LayoutTabs();
        };
        // The stored pointer position is used by LayoutTabs to decide which tab is hovered.
        MouseMoved += delegate(object _, MouseMovedEventArgs args)
        {
            _mouseX = args.X;
            _mouseY = args.Y;
        };

        if (global::WelreLio.Common.RuntimeOptions.IsWindows)
        {
            // The closure captures this value, so it persists across presses. Presses are marked
            // handled.
            long lastClickTicks = 0;
            ButtonPressed += delegate(object _, ButtonEventArgs args)
            {
                args.Handled = true;

                if (lastClickTicks > 0)
                {
                    // Two presses within the threshold call a method on the parent window if it
                    // has that type. Otherwise nothing happens.
                    if ((DateTime.UtcNow.Ticks - lastClickTicks) <=
                        _____________x__x_x_x___.__x_xx______x_x_xxxx_)
                    {
                        (ParentWindow as ______x_xxx____xx__xx_xx)
                            ?.__xx__x__x_______x____();
                    }
                }

                // The value is updated on every press, so a third quick press pairs with the
                // second.
                lastClickTicks = DateTime.UtcNow.Ticks;
            };
        }
    }

    private _x___xx_x_x_xxxxx_x_x__ SelectedTab =>
        Tabs.FirstOrDefault(tab =>
            tab._____x_xx_xxxxxxx_x_x_x_);

    protected override void OnDraw(Context context,
        Rectangle dirtyRect)
    {
        // The 4-pixel strip starts 2 pixels above the bottom edge, so only its upper half falls
        // inside the bar.
        context.Rectangle(new Rectangle(Bounds.X,
            Bounds.Bottom - 2, Bounds.Width, 4));
        context.SetColor(_x_xxx_x_xxx_xx_xx__x_x_
            ._x_xx__xx_xx__xx__);
        context.Fill();

        if (SelectedTab != null)
        {
            Rectangle tabBounds = SelectedTab.ParentBounds;
            Color lineColor = SelectedTab
                ._xx_x___xxxx__x___xx_;
            var lineWidth = 1d;
            var inset = SelectedTab
                ._______x__x_x____x__x ? 3 : 1;

            // Each segment runs from just inside the tab's edge to 10 pixels beyond it. For a tab
            // at X=68 with width 100 and inset 1, the segments span 69→58 and 167→178. The 0.5
            // offset centres the 1-pixel stroke on a pixel row.
            var leftStart =
                new Point(tabBounds.X + inset,
                    Bounds.Bottom - lineWidth / 2d);
            var rightStart = new Point(
                tabBounds.Right - inset,
                Bounds.Bottom - lineWidth / 2d);
            var leftEnd = new Point(tabBounds.X - 10,
                Bounds.Bottom - lineWidth / 2d);
            var rightEnd = new Point(tabBounds.Right + 10,
                Bounds.Bottom - lineWidth / 2d);

            __x__x___x_xx_x__xxx__x_
                ._____x_x_x__xx__x_x_xxxx(context, leftStart,
                    leftEnd, lineColor, lineWidth, 5);
            __x__x___x_xx_x__xxx__x_
                ._____x_x_x__xx__x_x_xxxx(context, rightStart,
                    rightEnd, lineColor, lineWidth, 5);
        }
    }

    public void AddTab(_x___xx_x_x_xxxxx_x_x__
        tab)
    {
        AddChild(tab);
        Tabs.Add(tab);
        tab._xx__xx______xx_x_x__xxx = this;
        // Freezing after the add refreshes the frozen width to the new count, even while the
        // pointer is inside the bar.
        FreezeTabWidth();
        LayoutTabs();
        _x_x_x_x__x_________x_x.___x____x_xxx___x_xxxxx_();
    }

    /// <summary>
    /// The seed is the sum of the key's first four chars, so the key needs at least four. Each char
    /// is XORed with (seed + i*7) % 255, and applying Decode again with the same key restores the
    /// input.
    /// </summary>
    private static string Decode(string text,
        string key)
    {
        var seed = (char)(key[0] +
                       key[1] +
                       key[2] +
                       key[3]);

        var chars = text.ToCharArray();

        for (var i = 0; i < chars.Length; i++)
            chars[i] =
                (char)(chars[i] ^ (seed + i * 7) % 0xFF);

        return new string(chars);
    }

    private void FreezeTabWidth()
    {
        // The getter runs only for its side effect of refreshing _computedTabWidth.
        _ = TabWidth;
        _frozenTabWidth = _computedTabWidth;
    }

    public void DragTab(_x___xx_x_x_xxxxx_x_x__
        tab, double screenX)
    {
        // Converts the screen x to local coordinates. Only X changes, and the tab keeps its Y and
        // size.
        var originX = __x__x_xx__x_x_xx___x_x.Platform.__x__x___x_x_x__x__x__x_(this).X;
        var localX = screenX - originX;

        var bounds = GetChildBounds(tab);
        bounds.X = localX;

        __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, tab,
            bounds);
        // Reordering lays out the other tabs but skips this one, so it stays under the pointer.
        ReorderDraggedTab(tab, bounds.X);
        QueueDraw();
    }

    public void AddOverlay(Widget widget)
    {
        // Puts the widget at canvas position (500, 0).
        AddChild(widget, 500, 0);
    }

    public void RemoveTab(_x___xx_x_x_xxxxx_x_x__
        tab)
    {
        // The frozen width is not refreshed here, so while the pointer is inside, the remaining
        // tabs keep their width.
        RemoveChild(tab);
        Tabs.Remove(tab);
        LayoutTabs();
    }

    public void HideTab(_x___xx_x_x_xxxxx_x_x__
            tab,
        bool updateHover = true)
    {
        // Zero opacity acts as the hidden flag that LayoutTabs and VisibleTabCount check.
        tab.Opacity = 0;
        LayoutTabs(null, updateHover);
    }

    public void BringTabToFront(_x___xx_x_x_xxxxx_x_x__
        tab)
    {
        _ = tab.Bounds;
        // Re-adding the tab makes it the last child. Layout then runs without touching hover
        // state.
        RemoveChild(tab);
        AddChild(tab);
        LayoutTabs(null, false);
    }

    public _x___xx_x_x_xxxxx_x_x__
        GetTab(int index)
    {
        return Tabs[index];
    }

    public _x___xx_x_x_xxxxx_x_x__
        GetNeighbourTab(_x___xx_x_x_xxxxx_x_x__ tab)
    {
        // Returns the tab after the given one, or else the last tab before it. For [A,B,C], B
        // gives C and C gives B. The result is null if no other tab exists.
        _x___xx_x_x_xxxxx_x_x__ neighbour = null;
        var found = false;

        foreach (var other in Tabs)
        {
            if (other != tab)
            {
                neighbour = other;
                if (found) break;
            }
            else
            {
                found = true;
            }
        }

        return neighbour;
    }

    public int TabCount => Tabs.Count;

    private int VisibleTabCount
    {
        get
        {
            var count = Tabs.Count;

            foreach (var tab in Tabs)
                if (tab.Opacity == 0)
                    count--;

            return count;
        }
    }

    public void LayoutTabs(_x___xx_x_x_xxxxx_x_x__ skippedTab = null,
        bool updateHover = true)
    {
        // A skipped tab is not moved but still advances x, so its slot stays reserved.
        var x = LeftInset;
        foreach (var tab in Tabs)
            if (tab.Opacity != 0)
            {
                if (tab != skippedTab)
                {
                    var tabBounds = new Rectangle(x, 0,
                        TabWidth, _x___xx_x_x_xxxxx_x_x__
                            .__x___xxxx_xx_x__xx_x_);
                    __x__x___x_xx_x__xxx__x_
                        .__xx__x_x_xxx_xxxx_x(this, tab, tabBounds);
                    if (updateHover)
                    {
                        if (_mouseInside && tabBounds.Contains(
                                _mouseX,
                                _mouseY))
                            tab._xxx__x_x__xx__x__x_x__x(this, null);
                        else
                            tab._x__xx__x_xxx__xxx_x_x_x(this, null);
                    }
                }

                // Subtracting the negative spacing adds 4 pixels. With width 100, tabs start at
                // 68, 172, 276.
                x += (int)TabWidth -
                     TabSpacing;
            }

        // The button sits 3 pixels left of the next slot and is centred vertically in the tab
        // height.
        __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, _addButton,
            new Rectangle(x + -3,
                (_x___xx_x_x_xxxxx_x_x__.__x___xxxx_xx_x__xx_x_ - AddButtonHeight) / 2,
                AddButtonWidth, AddButtonHeight));
        LayoutChanged?.Invoke(this, EventArgs.Empty);
        QueueDraw();
    }

    private int IndexOfTab(_x___xx_x_x_xxxxx_x_x__ tab)
    {
        // Returns -1 when the tab is absent.
        var index = 0;
        var found = false;

        foreach (var other in Tabs)
        {
            if (other == tab)
            {
                found = true;
                break;
            }

            index++;
        }

        if (!found)
            return -1;

        return index;
    }

    private void ReorderDraggedTab(_x___xx_x_x_xxxxx_x_x__ tab,
        double tabX)
    {
        var currentIndex = IndexOfTab(tab);
        // newIndex counts the slot midpoints left of tabX. With LeftInset 68 and width 100, tabX
        // 200 passes 118 and stops at 222, giving index 1. The result is then clamped to the last
        // index.
        var position = LeftInset;
        var newIndex = 0;
        foreach (var item in Tabs)
        {
            if (tabX < position + TabWidth / 2d) break;
            position += (int)TabWidth - TabSpacing;
            newIndex++;
        }

        if (newIndex >= Tabs.Count - 1)
            newIndex = Tabs.Count - 1;

        if (newIndex != currentIndex)
        {
            MoveTab(currentIndex, newIndex);
            LayoutTabs(tab);
        }
    }

    private void MoveTab(int fromIndex,
        int toIndex)
    {
        // Removing first shifts later items, and the insert then lands at toIndex in the shortened
        // list.
        var tab = Tabs[fromIndex];
        Tabs.Remove(tab);
        Tabs.Insert(toIndex, tab);
    }

    public double TabWidth
    {
        get
        {
            // The usable width is Bounds.Width minus (LeftInset + RightInset - 8), split among
            // visible tabs, less 4, and clamped to 60–325. For width 1000, insets 68 and 100, and
            // 4 tabs: 840 / 4 - 4 = 206.
            _computedTabWidth = Math.Min(MaxTabWidth,
                VisibleTabCount > 0
                    ? (Bounds.Width - (LeftInset +
                                       RightInset -
                                       8)) / VisibleTabCount -
                      4
                    : MaxTabWidth);
            _computedTabWidth = Math.Max(_computedTabWidth,
                MinTabWidth);

            // The computed width is taken when nothing is frozen yet or the pointer is outside.
            // Otherwise the frozen width holds so tabs don't shift under the cursor.
            if (Math.Abs(_frozenTabWidth - 0) < double.Epsilon ||
                !_mouseInside)
            {
                _frozenTabWidth = _computedTabWidth;
                return _computedTabWidth;
            }

            return _frozenTabWidth;
        }
    }

    public delegate void ButtonEventDelegate(ButtonEventArgs args,
        Widget sender);
}
