/*
 * Shows a fixed-width, undecorated popup window built around one content widget created for a
 * given item id. The constructor sizes that widget and installs it as the window content. It also
 * wires the widget's event so that raising it closes the popup, which makes the content
 * responsible for dismissing its own window.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_ {

    public class ItemContentPopup : __xx_x___xxxxxxxx_x_x_x {
        #region Fields

        System.Guid itemId;

        #endregion
        #region Constructor

        public ItemContentPopup (
            Xwt.Widget owner,
            System.Guid id
        )
            : base (owner)
        {
            itemId = id;

            Decorated = false;
            Resizable = false;
            ShowInTaskbar = false;
            Padding = 0;

            Width = PopupWidth;

            // The content height is the smaller of MaxPopupHeight and the static Height minus
            // ScreenMargin. For example, a height of 1080 gives min(800, 960) = 800, and 768 gives
            // 648.
            var contentHeight = (int) System.Math.Min (
                MaxPopupHeight,
                __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Height - ScreenMargin
            );

            PopupContent = new _xx___x_xx_x_x__x___x_xx.__xx___x_xx__x___x____xx (
                contentHeight,
                true,
                true,
                id
            );

            Content = PopupContent;

            // Whenever the content raises this event, the window calls the base ClosePopup with
            // false.
            PopupContent.____xxxxxxx_x__x_____x_ += delegate {
                ClosePopup(false);
            };
        }
        #endregion

        #region Properties

        public _xx___x_xx_x_x__x___x_xx.__xx___x_xx__x___x____xx PopupContent {
            get;
            private set;
        }

        const int PopupWidth = 475;

        const int MaxPopupHeight = 800;
        const int ScreenMargin = 120;

        #endregion

    }
}
