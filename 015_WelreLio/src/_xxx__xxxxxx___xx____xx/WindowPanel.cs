/*
 * Hosts a set of windows on a canvas: a tab bar along the top and, below it, the content widget of
 * at most one current window. AddWindow and CreateWindow register windows with the tab bar and
 * make the first one current. SetCurrentWindow swaps the visible content widget, reruns the
 * layout, moves focus and updates shared static state, while RemoveWindow picks a successor or
 * closes the owning window. UpdateLayout runs again whenever the bounds or the tab bar's
 * visibility change, so the current content fills the space below the bar.
 */
using System;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using Xwt;
namespace WelreLio._xxx__xxxxxx___xx____xx {
    public class WindowPanel : Canvas {
        private ______x_xxx____xx__xx_xx parentWindow;
        private _x__x_x__x__x_xx___xxxx_ tabBar;
        /// <summary>
        /// Current window
        /// </summary>
        private _x___xx_x_x_xxxxx_x_x__ currentWindow;
        /// <summary>
        /// Last focused window
        /// </summary>
        private _x___xx_x_x_xxxxx_x_x__ lastFocusedWindow;
        /// <summary>
        /// When true the tab bar is hidden and the current content takes the full bounds.
        /// </summary>
        private bool tabBarHidden;

        /// <summary>
        /// Parent Windows
        /// </summary>
        public ______x_xxx____xx__xx_xx OwnerWindow
        {
            get {
                return parentWindow;
            }
        }

        /// <summary>
        /// Get the area where the current window is displayed
        /// </summary>
        public Rectangle ClientArea
        {
            get {
                return __x__x_xx__x_x_xx___x_x.Platform.___xx__xxx__xx__xxxx__xx(currentWindow.__xxxx__xxx_xx_x_xx_xx_x);
            }
        }
        public int WindowCount {

            get {
                // Counts the tab bar's children minus one, so one child of the bar is not counted
                // as a window; a bar with three children reports 2.
                return tabBar.Children.Count() - 1;
            }
        }

        public _x__x_x__x__x_xx___xxxx_ TabBar {
            get {
                return tabBar;
            }
        }

        /// <summary>
        /// Hides the tab bar
        /// </summary>
        public bool TabBarHidden {
            get {
                return tabBarHidden;
            }
            set {
                // Skips the layout pass when the value does not change.
                if(tabBarHidden == value) {
                    return;
                }
                tabBarHidden = value;
                UpdateLayout();
            }
        }

        /// <summary>
        /// Occurs when the panel is empty:
        /// No windows are opened
        /// </summary>
        public event EventHandler Emptied;

        /// <summary>
        /// Occurs when the close button of a window is clicked
        /// </summary>
        public event EventHandler<WindowEventArgs> CloseRequested;

        public WindowPanel(______x_xxx____xx__xx_xx owner) {
            parentWindow = owner;

            tabBar = new _x__x_x__x__x_xx___xxxx_(this);

            // The ButtonReleased hook is wired only when running on Windows.
            if(global::WelreLio.Common.RuntimeOptions.IsWindows) {
                tabBar.ButtonReleased += delegate {
                    parentWindow.__xx_xxxx_x__x_xxxx___xx();
                };
            }

            base.AddChild(tabBar);
        }

        /// <summary> 
        /// Redimenssionnement de la fenêtre externe
        /// </summary>
        protected override void OnBoundsChanged() {
            UpdateLayout();
        }

        /// <summary>
        /// Set all subwindows bounds corectly
        /// </summary>
        public void UpdateLayout() {
            Rectangle bounds = Bounds;

            if(!tabBarHidden) {
                // The bar's height is the window type's constant plus one. bounds is first cut to
                // that height for the bar, then moved to start at the bar's bottom and run to the
                // panel's bottom for the content. For a panel spanning 0 to 500 and a constant of
                // 24, the bar gets 0 to 25 and the content 25 to 500.
                tabBar.HeightRequest = _x___xx_x_x_xxxxx_x_x__.__x___xxxx_xx_x__xx_x_ + 1;

                bounds.Height = tabBar.HeightRequest;

                __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, tabBar, bounds);
                tabBar.Visible = true;

                bounds.Top = bounds.Bottom;
                bounds.Bottom = Bounds.Bottom;

                // With no current window only the bar is placed.
                if(currentWindow != null) {
                    __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, currentWindow.__xxxx__xxx_xx_x_xx_xx_x, bounds);
                }
            } else {
                tabBar.Visible = false;

                if(currentWindow != null) {
                    __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, currentWindow.__xxxx__xxx_xx_x_xx_xx_x, bounds);
                }
            }
        }

        public _x___xx_x_x_xxxxx_x_x__ CurrentWindow {
            get {
                return currentWindow;
            }
            set {
                SetCurrentWindow(value, true);
            }
        }

        public _x___xx_x_x_xxxxx_x_x__ LastFocusedWindow {
            get {
                // Falls back to the current window until a window has been assigned here, or after
                // null is assigned.
                return lastFocusedWindow ?? currentWindow;
            }
            set {
                lastFocusedWindow = value;
            }
        }

        public bool IsSelected {
            get; set;
        }

        // Ajoute une fenêtre
        public void AddWindow(_x___xx_x_x_xxxxx_x_x__ window) {

            // Ajout d'une nouvelle fenêtre
            tabBar.____x_xxx_x_x____xx_x__(window);

            // Window is empty
            if(currentWindow == null) {
                // Only the first window added to an empty panel becomes current; later windows
                // join the tab bar without being shown.
                SetCurrentWindow(window, true);
            }
        }

        public _x___xx_x_x_xxxxx_x_x__ CreateWindow(string title, Widget content, __xxx_x___x___xxx______ kind, ______x_x_x_x_x_xxx_x options) {

            // The window is built with the tab bar as an argument and is added to the bar before
            // it can become current, in the same order as AddWindow.
            var window = new _x___xx_x_x_xxxxx_x_x__(title, tabBar, content, kind, options);

            // Ajout d'une nouvelle fenêtre
            tabBar.____x_xxx_x_x____xx_x__(window);

            // Window is empty
            if(currentWindow == null) {
                SetCurrentWindow(window, true);
            }
            return window;
        }

        public void OnEmptied(object sender, EventArgs e) {
            if(Emptied != null) {
                // Raises Emptied with this panel as sender and null arguments, whatever sender and
                // arguments this handler received.
                Emptied(this, null);
            }
        }

        public void RemoveWindow(_x___xx_x_x_xxxxx_x_x__ window, bool closeIfLast) {

            _x___xx_x_x_xxxxx_x_x__ nextWindow = null;
            // A successor is looked up only when the window's opacity is non-zero; a zero-opacity
            // window leaves nextWindow null.
            if(window.Opacity != 0) { // Pas une fenêtre supprimée
                nextWindow = tabBar._x_xxx_xx_____xxx_xxxxx(window);
            }
            bool closeParent = false;

            // The current window only changes when the removed window is the current one. With a
            // successor, the successor becomes current. With none, the panel switches to a window
            // obtained from the owner by the shared id only when the coherence check passes and
            // closeIfLast is false; otherwise the owner is marked for closing.
            if(currentWindow == window) {
                if(nextWindow == null) {
                    if(ShowTabNameIsCoherent(window)) {
                        if(!closeIfLast) {
                            SetCurrentWindow(parentWindow._xx__xxxx_xxx_x_xx___xx(__x__x_xx__x_x_xx___x_x._xxxxxx_x_xxxx____xx_xx_, false), true);
                        } else {
                            closeParent = true;
                        }
                    } else {
                        closeParent = true;
                    }
                } else {
                    SetCurrentWindow(nextWindow, true);
                }
            }

            // The window leaves the tab bar and is disposed before the owner is closed, so the
            // owner closes only after this window is cleaned up.
            tabBar._xxx_xxxx_xx___x_xx_x_(window);
            window.Dispose();

            if(closeParent) {
                parentWindow.Close();
            }
        }

        private bool ShowTabNameIsCoherent(_x___xx_x_x_xxxxx_x_x__ window) {
            // Casts the window's content object directly, so content of any other type throws
            // InvalidCastException.
            return ((__xxx__xx_x___xxx_x_x_x_)window.__x_xxxxx____x_x_x___x).__xxx__x__x_x_xx___x__;
        }

        /// <summary>
        /// The user clicked on a TitleBar
        /// </summary>
        public void OnTitleBarClicked(_x___xx_x_x_xxxxx_x_x__ window) {

            // The successor is looked up before the tab bar call below and becomes current without
            // taking focus; with no successor the current window stays as it is.
            var nextWindow = tabBar._x_xxx_xx_____xxx_xxxxx(window);

            tabBar._xxx___x___xxxx__xxx_xx(window, false);

            if(nextWindow != null) {
                SetCurrentWindow(nextWindow, false);
            }
        }
        /// <summary>
        /// The user clicked on the close button
        /// </summary>
        public void OnCloseClicked(_x___xx_x_x_xxxxx_x_x__ window) {
            // Handlers run before removal, while the window is still in the tab bar and not yet
            // disposed. closeIfLast is false, so closing the last window only closes the owner
            // when the coherence check fails.
            if(CloseRequested != null) {
                CloseRequested(this, new WindowEventArgs(window));
            }

            RemoveWindow(window, false);
        }

        // Remplacer la window qui est focus
        public void SetCurrentWindow(_x___xx_x_x_xxxxx_x_x__ window, bool focus = true) {
            // Selecting the current window again does nothing, so none of the focus, redraw or
            // quick-tip steps below run a second time.
            if(currentWindow == window) {
                return;
            }

            // Any open shared menu is closed and cleared before the switch.
            if(__x__x_xx__x_x_xx___x_x.___xx____x_x__xx____xx != null) { // Le menu est affiché
                __x__x_xx__x_x_xx___x_x.___xx____x_x__xx____xx.Close();
                __x__x_xx__x_x_xx___x_x.___xx____x_x__xx____xx = null;
            }

            _x___xx_x_x_xxxxx_x_x__ previousWindow = null;

            // The previous window is unflagged and its content is removed from the canvas and
            // hidden, so only the new content stays a child.
            if(currentWindow != null) {
                previousWindow = currentWindow;
                previousWindow._____x_xx_xxxxxxx_x_x_x_ = false;
                base.RemoveChild(previousWindow.__xxxx__xxx_xx_x_xx_xx_x);
                previousWindow.__xxxx__xxx_xx_x_xx_xx_x.Visible = false;
            }
            currentWindow = window;
            currentWindow._____x_xx_xxxxxxx_x_x_x_ = true;
            currentWindow.__xxxx__xxx_xx_x_xx_xx_x.Visible = true;

            __xxx__xx_x___xxx_x_x_x_ content = currentWindow.__x_xxxxx____x_x_x___x as __xxx__xx_x___xxx_x_x_x_;

            // When UI testing is enabled, these widgets are hidden during the switch and shown
            // again near the end, after the focus and refresh calls; otherwise the list stays
            // empty and both loops do nothing.
            var hiddenWidgets = new System.Collections.Generic.List<Widget>();

            if(global::WelreLio.Common.RuntimeOptions.UiTestingEnabled && content != null) {
                if(content._xx_x_x_x_xx__xx_xx___x != null) {
                    hiddenWidgets.Add(content._xx_x_x_x_xx__xx_xx___x.___xx__xx___x__x__xxxx__);
                    hiddenWidgets.Add(content._xx_x_x_x_xx__xx_xx___x._x___x__x_xxx_x__x_x__);
                    hiddenWidgets.Add(content._xx_x_x_x_xx__xx_xx___x.___x__x_xxx_x_x________);
                }
                if(content._x_x_x_____x_x__xx___x != null) {
                    hiddenWidgets.Add(content._x_x_x_____x_x__xx___x._x_x_____x_xx_x___xxxx_);
                }

                if(content.__xx__xx______xx_xx_xxxx != null) {
                    hiddenWidgets.Add(content.__xx__xx______xx_xx_xxxx._x___xx_____xxx_x_xx____._xxxx__x_____x_____x_x__);
                }
            }

            foreach(var widget in hiddenWidgets)
                widget.Visible = false;

            // The content is added before UpdateLayout so the layout pass can place it below the
            // tab bar.
            base.AddChild(currentWindow.__xxxx__xxx_xx_x_xx_xx_x);
            UpdateLayout();

            if(content != null) {

                if(focus) {
                    if(global::WelreLio.Common.RuntimeOptions.UiTestingEnabled) {
                        // Under UI testing focus is set twice, once right away and once from a 10
                        // ms timeout; returning false keeps the timeout from repeating.
                        Xwt.Application.TimeoutInvoke(10, () => {
                            FocusContent(content);
                            return false;
                        });
                    }

                    FocusContent(content);
                }

                var id = content.___xx___xx___xxxxxxxxx_x;

                // The shared id and the redraw are updated only when the new content's id differs
                // from the stored one, so switching between windows that share an id causes no
                // redraw.
                if(!id.Equals(__x__x_xx__x_x_xx___x_x._xxxxxx_x_xxxx____xx_xx_)) {
                    __x__x_xx__x_x_xx___x_x._xxxxxx_x_xxxx____xx_xx_ = content.___xx___xx___xxxxxxxxx_x;
                    ((______x_xxx____xx__xx_xx)ParentWindow)._x_x__x____xx__xx_xx__.QueueDraw(); // Force quit Redraw
                }

                if(global::WelreLio.Common.RuntimeOptions.IsWindows) {
                    content._xx_x_x_x_xx__xx_xx___x?.___x__x_xxx_x_x________?._______xx_x_xxxx_xxx___(true);
                }
            }

            _x_xxxxxxxxx_xxx_x_xx_x._xxx___x__x_xx__x_xxxx_(ParentWindow as ______x_xxx____xx__xx_xx);

            _x__xx_xxx___x____xx__._____x__x__x__x__xx__x();

            // The new content gets this call here, and the previous content gets the same call
            // after the hidden widgets are shown again.
            if(content != null) {
                content._xx_xxxx_____xx___xx__x();

                if(content._x_x_x_____x_x__xx___x != null) {
                    content._x_x_x_____x_x__xx___x._x_x_x____xx__x___xxxxx_._xx___x__xxx__xx_x_();
                } else if(content._xx_x_x_x_xx__xx_xx___x != null) {
                    content._xx_x_x_x_xx__xx_xx___x.____x_xxx_x__xxx_xx_____._xx___x__xxx__xx_x_();
                }
            }

            foreach(var widget in hiddenWidgets)
                widget.Visible = true;

            if(previousWindow != null) {
                // The previous window's content gets the same call as the new content above, once
                // the new window is fully set up.
                var previousContent = previousWindow.__x_xxxxx____x_x_x___x as __xxx__xx_x___xxx_x_x_x_;
                previousContent._xx_xxxx_____xx___xx__x();
            }

            // quicktips

            var quickTip = content
                ?._xx_x_x_x_xx__xx_xx___x?._xxx_xxxx_x_x_x_x_xxx___?._x_xxx_x__x_x_xxx__x____?._x___x__x_xx_xxx_xxxxxx;

            // The null-conditional chain yields null if content or any link along it is null, and
            // then no tip is scheduled.
            if(quickTip != null) {
                var tip = quickTip.Value;
                if(tip._xxx__xx___x__xxxx_x == _x_xxx__xxx_xxx__xxxxxx_.__xxxx__xx__xxx_xxxxx_x) {
                    // Passes 2000 and a callback; the callback checks IsDisposed so that a panel
                    // disposed in the meantime is left alone, and it returns false.
                    _x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(2000, () => {
                        if(!IsDisposed) {
                            content
                                ._xx_x_x_x_xx__xx_xx___x?.__x__xx__x_x____xx_xx_xx();
                        }
                        return false;
                    });
                }
            }

            _x_x_x_x__x_________x_x.___x____x_xxx___x_xxxxx_();
        }

        /// <summary>
        /// Focuses the first of the three sub-objects that is not null, in the order shown; when
        /// all three are null nothing gets focus.
        /// </summary>
        private static void FocusContent(__xxx__xx_x___xxx_x_x_x_ content) {
            if(content._xx_x_x_x_xx__xx_xx___x != null) {
                content._xx_x_x_x_xx__xx_xx___x.___xx__xx___x__x__xxxx__.SetFocus();
            } else if(content._x_x_x_____x_x__xx___x != null) {
                content._x_x_x_____x_x__xx___x._x_x_x____xx__x___xxxxx_._xxxx__x_____x_____x_x__.SetFocus();
            } else if(content.__xx__xx______xx_xx_xxxx != null) {
                content.__xx__xx______xx_xx_xxxx._x___xx_____xxx_x_xx____._xxxx__x_____x_____x_x__.SetFocus();
            }
        }
    }

    /// <summary>
    /// Carries the window that a CloseRequested handler is told about; the private setter keeps it
    /// fixed after construction.
    /// </summary>
    public class WindowEventArgs : EventArgs {
        public _x___xx_x_x_xxxxx_x_x__ Window {
            get; private set;
        }

        public WindowEventArgs(_x___xx_x_x_xxxxx_x_x__ window) {
            Window = window;
        }
    }
}
