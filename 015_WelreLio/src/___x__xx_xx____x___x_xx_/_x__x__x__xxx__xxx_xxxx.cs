/*
 * Routes canvas pointer presses and releases through static events, carrying positions in two
 * EventArgs classes. OnPointerPressed may first call ___xxx___xx_x__x_x_____(false) on selected
 * items when the press lands outside them, and then always raises PointerPressed.
 * RaisePointerPressed stores the press position. RaisePointerReleased passes that position to
 * release handlers and then resets it to -1. As a result, a release reports the most recent press,
 * or -1 if none has happened since the last release. IsContextMenuClick classifies a button event
 * as a context-menu click.
 */
#nullable disable
using System;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    /// <summary>
    /// 指针按下事件的参数
    /// </summary>
    public class PointerPressedEventArgs : EventArgs
    {
        /// <summary>
        /// Handled starts false and is a public field that handlers can set. Nothing shown here
        /// reads it.
        /// </summary>
        public double X;
        public double Y;
        public int Button;
        public bool Handled;

        public PointerPressedEventArgs(double x, double y, int button)
        {
            X = x;
            Y = y;
            Button = button;
            Handled = false;
        }
    }

    /// <summary>
    /// 指针松开事件的参数
    /// </summary>
    public class PointerReleasedEventArgs : PointerPressedEventArgs
    {
        public double PressX;
        public double PressY;

        /// <summary>
        /// The base constructor already sets X, Y and Button. PressX and PressY carry the stored
        /// press position, which is -1 when no press was recorded.
        /// </summary>
        public PointerReleasedEventArgs(double x, double y, double pressX, double pressY, int button) : base(x, y, button)
        {
            X = x;
            Y = y;
            PressX = pressX;
            PressY = pressY;
        }
    }

    /// <summary>
    /// 画布指针操作的静态类
    /// </summary>
    public static class CanvasPointerInput
    {
        ///<summary>
        /// 指针按下事件
        ///</summary>
        public static event EventHandler<PointerPressedEventArgs> PointerPressed;

        ///<summary>
        /// 指针松开事件
        ///</summary>
        public static event EventHandler<PointerReleasedEventArgs> PointerReleased;

        /// <summary>
        /// 指针按下
        /// </summary>
        /// <param name="position">按下的位置</param>
        /// <param name="checkSelection">是否检查当前选择</param>
        public static void OnPointerPressed(Point position, bool checkSelection)
        {
            // Selection checks run only when checkSelection is true and the static flag is set.
            // Otherwise control goes straight to the final raise.
            if (checkSelection && _xx_x_xxxx_xx_x_x___._x_xxx_xx_xxxx_____xx_x)
            {
                var selectedItems = _xx_x_xxxx_xx_x_x___.__xx_x________xxx___x__x();
                // Two-item case: it acts only when the second item is one of two listed types and
                // the first is a third type. If the position is outside both items' bounds, both
                // get ___xxx___xx_x__x_x_____(false) and the event is raised early. Otherwise
                // control falls through to the single-item check on selectedItems[0].
                if (selectedItems.Count >= 2)
                {
                    var firstItem = selectedItems[0];
                    var secondItem = selectedItems[1];
                    if (secondItem is ___xxx_x_xxxx_x__x_xxx_x or _x_x__x___x_xxxxxxxx__)
                    {
                        if (firstItem is _xx_x_x_xxxx_xx_xx___x__)
                        {
                            var itemBounds = firstItem._______xx____xx_xx_;
                            if (!itemBounds.Contains(position))
                            {
                                itemBounds = secondItem._______xx____xx_xx_;
                                if (!itemBounds.Contains(position))
                                {
                                    firstItem.___xxx___xx_x__x_x_____(false);
                                    secondItem.___xxx___xx_x__x_x_____(false);
                                    RaisePointerPressed(position);
                                    return;
                                }
                            }
                        }
                    }
                }

                // Example: a press outside the first item's bounds but inside one of its
                // rectangles raises the event and leaves the item untouched. A press outside all
                // of them calls the item's method with false, calls the static member's method if
                // that member is set, and then raises the event at the end.
                if (selectedItems.Count > 0)
                {
                    var selectedItem = selectedItems[0];
                    var bounds = selectedItem._______xx____xx_xx_;
                    if (!bounds.Contains(position) && selectedItem.___xx___x_____x_xx_xx)
                    {
                        foreach (var rectangle in selectedItem._____xxxxxxx__xx_xxx_x_)
                        {
                            if (rectangle.Contains(position))
                            {
                                RaisePointerPressed(position);
                                return;
                            }
                        }

                        selectedItem.___xxx___xx_x__x_x_____(false);
                        if (__x__xxx______x_x_x_____.___x_______x_x_x_xx_x__ != null)
                        {
                            __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__.___x__xx__x_xx_x_x__x_x_();
                        }
                    }
                }
            }

            // Every path either returns after raising or reaches this line, so each call raises
            // PointerPressed exactly once.
            RaisePointerPressed(position);
        }

        /// <summary>
        /// 指针松开
        /// </summary>
        /// <param name="position">松开的位置</param>
        /// <param name="checkSelection">是否检查当前选择</param>
        public static void OnPointerReleased(Point position, bool checkSelection)
        {
            // checkSelection is not used here; a release is always raised.
            RaisePointerReleased(position);
        }

        /// <summary>
        /// 记录按下的位置并触发按下事件
        /// </summary>
        private static void RaisePointerPressed(Point position)
        {
            // The position is stored even when no handler is subscribed, so a later release can
            // still report it.
            lastPressX = position.X;
            lastPressY = position.Y;
            if (PointerPressed != null)
            {
                // Button is always 0 and the sender is null.
                var args = new PointerPressedEventArgs(position.X, position.Y, 0);
                PointerPressed(null, args);
            }
        }

        /// <summary>
        /// 触发松开事件并清除按下的位置
        /// </summary>
        private static void RaisePointerReleased(Point position)
        {
            if (PointerReleased != null)
            {
                var args = new PointerReleasedEventArgs(position.X, position.Y, lastPressX, lastPressY, 0);
                PointerReleased(null, args);
            }

            // The reset happens after the handlers run. If two releases come in a row, the second
            // reports -1, -1 as the press position.
            lastPressX = -1;
            lastPressY = -1;
        }

        /// <summary>
        /// 是否为打开菜单的点击
        /// </summary>
        /// <param name="args">按键事件的参数</param>
        /// <returns>右键，或在设定下按住 Ctrl 的左键时为 true</returns>
        public static bool IsContextMenuClick(ButtonEventArgs args)
        {
            // A right click always counts. On macOS a left click with Control held also counts,
            // read from the current keyboard state rather than from args. Any other case returns
            // false.
            if (args.Button == PointerButton.Right)
            {
                return true;
            }

            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                if (args.Button == PointerButton.Left && ((Keyboard.CurrentModifiers & ModifierKeys.Control) != 0))
                {
                    return true;
                }
            }

            return false;
        }
        #region 变量

        /// <summary>
        /// 画布最后一次按下的位置 X
        /// </summary>
        private static double lastPressX = -1;

        /// <summary>
        /// 画布最后一次按下的位置 Y
        /// </summary>
        private static double lastPressY = -1;

        #endregion
    }
}
