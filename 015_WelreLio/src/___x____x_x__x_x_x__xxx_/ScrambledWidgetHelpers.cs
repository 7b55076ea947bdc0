// Join: the widget helpers _x_x_x_x_x_xxx_xx_____x (23 files of this folder call them, declared nowhere) are the built
// Ui/WidgetExtensions: their users, set against the readable twins, pair _x_x____xx_xx__xx___x_xx with PopupBelow
// (12 places) and IsVisibleOnScreen with IsShownOnScreen / IsRealized (12 places). Their other members have no
// readable member of a built class at their places and stay unwritten. CalendarCanvas.cs writes its day numbers and names
// with ____xxxx____x_x_x_x_xxxx(context, canvas, bounds, text, fontSize), WidgetExtensions.DrawCenteredText's form.
// RoundedPopupWindow.cs draws its outline with __x__xxxxxxxxx_x_x_x___(context, rect, radius, side, 12, 0.5) where its
// twin AlertDialog.cs draws a rounded box with an arrow: WidgetExtensions.CalloutRectangle(context, rect, radius, arrowSide,
// arrowSize, arrowPosition = 0.5), whose ArrowSide the nested ____xx___xx_xx__x__xx stands for (its default
// ___x_x__xxxx__xxx_x_xx__ is None; ColorPickerPopup.cs casts 1 and 4, Top and Bottom, for a popup opening down or up).
// C# cannot alias a nested type, so the enum carries ArrowSide's values and the call casts it back.
using WelreLio.Ui;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public static class _x_x_x_x_x_xxx_xx_____x
    {
        public static bool IsVisibleOnScreen(Xwt.Widget widget) => WidgetExtensions.IsVisibleOnScreen(widget);
        public static void ____xxxx____x_x_x_x_xxxx(Xwt.Drawing.Context context, Xwt.Canvas canvas, Xwt.Rectangle bounds, string text, double fontSize) =>
            context.DrawCenteredText(canvas, bounds, text, fontSize);

        public enum ____xx___xx_xx__x__xx
        {
            ___x_x__xxxx__xxx_x_xx__ = WidgetExtensions.ArrowSide.None,
        }

        public static void __x__xxxxxxxxx_x_x_x___(Xwt.Drawing.Context context, Xwt.Rectangle rect, double radius, ____xx___xx_xx__x__xx side, double arrowSize, double arrowPosition) =>
            context.CalloutRectangle(rect, radius, (WidgetExtensions.ArrowSide)side, arrowSize, arrowPosition);
    }
}
