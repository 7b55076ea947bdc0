/*
 * Decides when the popup may close, and lets Enter in the text fields close it, which also saves
 * the event.
 */
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;
using Key = Xwt.Key;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class _x_x_xxxx_x__x___xxx_x_x : RoundedPopupWindow, CancellableDialog
    {
        /// <summary>
        /// Closing is refused while the color picker cannot close, while blockClose is set, or
        /// while the reminder drop-down is open.
        /// </summary>
        public override bool CanClose => (colorPicker == null || colorPicker.CanClose) && !blockClose && !reminderCombo.IsDropDownOpen;
        public bool _____xxxxx____xxxxx__xx_ => sourceView._x_x_xx__xx____xxx_xxxxx != null;
        private void OnFieldKeyPressed(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                // When the description's flag is set, Enter stays in that field; otherwise
                // ClosePopup runs and saves the event.
                if (!description.____x____x_xxx_x__x____)
                {
                    ClosePopup(false);
                }
            }
        }
        protected override void OnContentMadeVisible() => summary?.SetFocus();
    }
}
