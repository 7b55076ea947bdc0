/*
 * Lays out a horizontal strip of tab widgets with a trailing add button, and draws a two-tone line
 * along its bottom edge. Every visible tab gets the same width, which is recomputed from the bar's
 * width whenever the tab list or bounds change. The pointer-tracking fields feed that width: while
 * the pointer is over the bar, the width stays locked at its last value, and it is recomputed once
 * the pointer leaves. Dragging goes through MoveTab, which converts a screen X into a list
 * position and then relays out every tab except the one being dragged.
 */
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class MainWindowTabBar : Canvas
    {
        public delegate void ButtonEventDelegate( ButtonEventArgs args, Widget widget );

        private MainWindowTabSelector _owner;

        private TabsDropDownButton _addButton;

        private const int AddButtonWidth = 30;

        private const int AddButtonHeight = 20;

        private const int TabSpacing = -4;

        private const int MaxTabWidth = 325;

        private const int MinTabWidth = 60;

        private bool _isMouseOver;

        private double _mouseX;

        private double _mouseY;

        private double _lockedTabWidth;

        private double _computedTabWidth;

        public MainWindowTabSelector TabSelector
        {
            get
            {
                return _owner;
            }
        }

        public List<TabItem> Tabs
        {
            get;
            private set;
        }

        public ButtonEventDelegate OnButtonPress
        {
            get;
            set;
        }

        public event System.EventHandler LayoutChanged;

        public int TabStartX
        {
            get
            {
                // On Mac, the start is 54 + 10 + 4 = 68 when there is no parent window or it isn't
                // maximized, and 10 + 4 = 14 when it is maximized. Other platforms use 8.
                if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
                {
                    return ((ParentWindow == null || ParentWindow.WindowState != WindowState.Maximized) ? 54 : 0) + 10 + 4;
                }
                return 8;
            }
        }

        public int TabEndX
        {
            get
            {
                return _owner.__xx_xx_xxxx_x___xxx__xx.__x__x__x____xxxxxxxxxx + 25;
            }
        }

        protected override void OnButtonPressed( ButtonEventArgs args )
        {
            // The base handler runs first, and then the press is forwarded to the assigned
            // delegate together with this bar.
            base.OnButtonPressed( args );

            if ( OnButtonPress != null )
            {
                OnButtonPress( args, this );
            }
        }

        public MainWindowTabBar( MainWindowTabSelector owner )
        {
            _owner = owner;
            // 23 matches the fixed tab height used in UpdateTabsLayout.
            HeightRequest = 23.0;
            Tabs = new List<TabItem>();
            #region xwt
            _addButton = new TabsDropDownButton( DecodeString( "", "UB\u00ca&\u00ea\u001a\u00b2E\u00e7FD\u001b\u0081" ), ButtonStyle.AlwaysBorderless )
            {
                CanGetFocus = false
            };
            _addButton.___xx___xx__xxx______x += delegate
            {
                // Builds a request from the Mouse value and hands it to the command fetched from
                // MainMenu.
                ___________x_xxxxx_xx_x request = new ___________x_xxxxx_xx_x( __xxxxxxxx__xx___xx_____.Mouse );
                MainMenu.Get<global::WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.NewTabCommand>()._xx____x___x___xxxx( request );
            };
            #endregion

            AddChild( _addButton );

            // Laying out once here places the add button before any tab exists, and the
            // BoundsChanged handler keeps the layout in step with resizes.
            UpdateTabsLayout();
            BoundsChanged += delegate
            {
                UpdateTabsLayout();
            };

            _x_xx__xx__x_xxx___x_xx_.Platform.Register( this );

            MouseEntered += delegate
            {
                _isMouseOver = true;
            };
            MouseExited += delegate
            {
                _isMouseOver = false;
                // Relayout is needed only when the width locked during hover differs from the
                // freshly computed one.
                if ( _lockedTabWidth != _computedTabWidth )
                {
                    UpdateTabsLayout();
                }
            };
            MouseMoved += delegate( object sender, MouseMovedEventArgs e )
            {
                _mouseX = e.X;
                _mouseY = e.Y;
            };

            if ( WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac )
            {
                // The last click time is captured by the handler, and zero means no earlier click.
                // A press within DoubleClickTicks of the previous one counts as a title-bar
                // double-click. Because the time is updated on every press, a third quick press
                // triggers again.
                long lastClickTicks = 0L;
                ButtonPressed += delegate( object sender, ButtonEventArgs e )
                {
                    e.Handled = true;
                    if ( lastClickTicks > 0L && System.DateTime.UtcNow.Ticks - lastClickTicks <= DesktopConstants.DoubleClickTicks )
                    {
                        ( ParentWindow as DesktopMainWindow )?.OnTitleBarDoubleClick();
                    }
                    lastClickTicks = System.DateTime.UtcNow.Ticks;
                };
            }
        }

        protected override void OnDraw( Context context, Rectangle dirtyRect )
        {
            // The 0.5 offsets centre each 1-pixel stroke on a pixel row: a half-transparent line
            // one row above a full-colour bottom line.
            context.MoveTo( 0.0, base.Bounds.Height - 1.5 );
            context.LineTo( base.Bounds.Width, base.Bounds.Height - 1.5 );
            context.SetColor( GuiColors.__xxxx_xx_xxxxx____x_x__.WithAlpha( 0.5 ) );
            context.Stroke();
            context.MoveTo( 0.0, base.Bounds.Height - 0.5 );
            context.LineTo( base.Bounds.Width, base.Bounds.Height - 0.5 );
            context.SetColor( GuiColors.__xxxx_xx_xxxxx____x_x__ );
            context.Stroke();
        }

        private static string DecodeString( string text, string key )
        {
            // The seed is the sum of the first four key chars, so a key shorter than four chars
            // throws. Each char is XORed with (seed + i*7) % 255, because % binds tighter than ^.
            // For example, with seed 100 and i = 2, the mask is 114.
            char seed = (char)( key[0] + key[1] + key[2] + key[3] );
            char[] chars = text.ToCharArray();
            for ( int i = 0; i < chars.Length; i++ )
            {
                chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
            }
            return new string( chars );
        }

        public void AddTab( TabItem tab )
        {
            AddChild( tab );
            Tabs.Add( tab );
            tab.TabBar = this;
            // Forces the locked width to the new computed width, so the added tab changes the
            // sizing even while the pointer is over the bar.
            ResetTabWidth();
            UpdateTabsLayout();
            WindowSession.ScheduleSave();
        }

        private void ResetTabWidth()
        {
            // Reading the width property recomputes _computedTabWidth as a side effect. The
            // assignment then overrides any lock that hovering kept.
            _ = _xx__xxxxx_x__x_xxxx__x_;
            _lockedTabWidth = _computedTabWidth;
        }

        public void MoveTab( TabItem tab, double screenX )
        {
            double originX = _x_xx__xx__x_xxx___x_xx_.Platform._xxx_xx__x_____x_xx_xx( this ).X;
            // Subtracts this bar's X from the platform call to get a bar-local X.
            double localX = screenX - originX;
            Rectangle childBounds = GetChildBounds( tab );
            childBounds.X = localX;
            SetChildBounds( tab, childBounds );
            // The tab's bounds are set to the drag position before reordering. ReorderTab then
            // relays out the others and excludes this tab, so it stays where it was dragged.
            ReorderTab( tab, childBounds.X );
        }

        public void AddWidget( Widget widget )
        {
            // Extra widgets are placed at a fixed X of 500 and are not part of Tabs, so the tab
            // layout never moves them.
            base.AddChild( widget, 500.0, 0.0 );
        }

        public void RemoveTab( TabItem tab )
        {
            base.RemoveChild( tab );
            Tabs.Remove( tab );
            UpdateTabsLayout();
        }

        public void _x_x_x_x__xx_x_x_xx_x_x( TabItem tab, bool updateHover = true )
        {
            // Zero opacity removes the tab from VisibleTabCount and from UpdateTabsLayout, so it
            // takes no space.
            tab.Opacity = 0.0;
            UpdateTabsLayout( null, updateHover );
        }

        public void _x__x_x_x___x_xxx__x_xx( TabItem tab )
        {
            global::Xwt.Rectangle bounds = tab.Bounds;
            // Removing and re-adding the child keeps its place in Tabs. Relayout then skips hover
            // updates.
            base.RemoveChild( tab );
            base.AddChild( tab );
            UpdateTabsLayout( null, false );
        }

        public TabItem GetTab( int index )
        {
            return Tabs[index];
        }

        /// <summary>
        /// Returns the tab after the given one, or the one before it if it is last. For [A,B,C]: B
        /// gives C, and C gives B. A lone tab gives null, and a tab not in the list gives the last
        /// tab.
        /// </summary>
        public TabItem GetNextTab( TabItem tab )
        {
            TabItem result = null;
            bool foundTab = false;
            foreach ( TabItem current in Tabs )
            {
                if ( current != tab )
                {
                    result = current;
                    if ( foundTab )
                    {
                        break;
                    }
                }
                else
                {
                    foundTab = true;
                }
            }
            return result;
        }

        public int TabsCount
        {
            get
            {
                return Tabs.Count;
            }
        }

        private int VisibleTabCount
        {
            get
            {
                int count = Tabs.Count;
                foreach ( Xwt.Widget current in Tabs )
                {
                    // Only an exact opacity of 0.0 counts as hidden.
                    if ( current.Opacity == 0.0 )
                    {
                        count--;
                    }
                }
                return count;
            }
        }

        public void UpdateTabsLayout( TabItem excludedTab = null, bool updateHover = true )
        {
            // Each visible tab is placed at x with height 23, and x then advances by the truncated
            // width plus 4. For example, starting at 8 with a width of 296, tabs sit at 8, 308 and
            // 608, and the add button goes at 908 - 3 = 905.
            int x = this.TabStartX;
            foreach ( TabItem current in Tabs )
            {
                if ( current.Opacity != 0.0 )
                {
                    // The excluded tab still reserves its slot but keeps its own bounds.
                    if ( current != excludedTab )
                    {
                        Rectangle rectangle = new Rectangle( x, 0.0, (double)_xx__xxxxx_x__x_xxxx__x_, 23.0 );
                        SetChildBounds( current, rectangle );
                        if ( updateHover )
                        {
                            // The first tab method is called when the pointer is off the bar or
                            // outside this tab's rectangle, and the second when the pointer is
                            // inside it.
                            if ( ! _isMouseOver || ! rectangle.Contains( _mouseX, _mouseY ) )
                            {
                                current._x__x_xx__xx__xxxxx_xx__( this, null );
                            }
                            else
                            {
                                current._x____xx_xx_xx_xx__xxxx( this, null );
                            }
                        }
                    }
                    x += (int)_xx__xxxxx_x__x_xxxx__x_ + 4;
                }
            }
            SetChildBounds( _addButton, new Rectangle( x - 3.0, 0.0, 30.0, 20.0 ) );
            if ( LayoutChanged != null )
            {
                LayoutChanged( this, System.EventArgs.Empty );
            }
        }

        private int IndexOfTab( TabItem tab )
        {
            int index = 0;
            bool found = false;
            foreach ( TabItem current in Tabs )
            {
                if ( current == tab )
                {
                    found = true;
                    break;
                }
                index++;
            }
            if ( !found )
            {
                return -1;
            }
            return index;
        }

        private void ReorderTab( TabItem tab, double tabX )
        {
            // Counts the slots whose midpoint lies at or left of tabX. With a start of 8 and a
            // width of 296, the midpoints are 156, 456 and 756, so tabX = 500 gives index 2. The
            // result is clamped to the last index.
            int oldIndex = IndexOfTab( tab );
            int x = TabStartX;
            int i = 0;
            foreach ( TabItem current in Tabs )
            {
                if ( tabX < x + _xx__xxxxx_x__x_xxxx__x_ / 2.0 )
                {
                    break;
                }
                x += (int)_xx__xxxxx_x__x_xxxx__x_ + 4;
                i++;
            }
            if ( i >= Tabs.Count - 1 )
            {
                i = Tabs.Count - 1;
            }
            if ( i != oldIndex )
            {
                MoveTab( oldIndex, i );
                UpdateTabsLayout( tab );
            }
        }

        private void MoveTab( int fromIndex, int toIndex )
        {
            // toIndex applies to the list after removal. Moving 0 to 2 in [A,B,C] gives [B,C,A].
            TabItem item = Tabs[fromIndex];
            Tabs.Remove( item );
            Tabs.Insert( toIndex, item );
        }

        public double _xx__xxxxx_x__x_xxxx__x_
        {
            get
            {
                // Width = (bar width − (TabStartX + TabEndX − 8)) / visible tabs − 4, clamped to
                // 60..325. For example, with a bar width of 1000, a TabStartX of 8, a TabEndX of
                // 100 and 3 tabs: 900/3 − 4 = 296.
                _computedTabWidth = System.Math.Min( 325.0, (VisibleTabCount > 0) ? ((base.Bounds.Width - (TabStartX + (double)TabEndX + -8.0)) / VisibleTabCount + -4.0) : 325.0 );
                _computedTabWidth = System.Math.Max( _computedTabWidth, 60.0 );
                // When nothing is locked yet, or the pointer is outside the bar, the lock follows
                // the computed width. While the pointer hovers, the earlier width is returned
                // instead.
                if ( _lockedTabWidth == 0.0 || ! _isMouseOver )
                {
                    _lockedTabWidth = _computedTabWidth;
                    return _computedTabWidth;
                }
                return _lockedTabWidth;
            }
        }
    }
}
