/*
 * Yields one rectangle for each of the four date and time pickers that currently reports one, in
 * the order start date, end date, start time, end time, and skips pickers that report null. The
 * base popup reads these through the DoNotDismissInsideRects override.
 */
using System.Collections.Generic;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class _x_x_xxxx_x__x___xxx_x_x : RoundedPopupWindow, CancellableDialog
    {
        public override IEnumerable<Rectangle> DoNotDismissInsideRects
        {
            get
            {
                if (startDate.___xxxx_xx__x_x__x___x_ != null)
                    yield return (startDate.___xxxx_xx__x_x__x___x_.Value);
                if (endDate.___xxxx_xx__x_x__x___x_ != null)
                    yield return (endDate.___xxxx_xx__x_x__x___x_.Value);
                if (startTime.__xxx_xxx_xxxxx_xx__xxx != null)
                    yield return (startTime.__xxx_xxx_xxxxx_xx__xxx.Value);
                if (endTime.__xxx_xxx_xxxxx_xx__xxx != null)
                    yield return (endTime.__xxx_xxx_xxxxx_xx__xxx.Value);
            }
        }
    }
}
