/*
 * Builds a borderless, fixed-width dialog whose content is a settings widget, created with the
 * given settings id and a height fitted to a window frame. When that widget raises
 * _xx_xxxx__x__xxx____x__x, the dialog calls __xxxxxx__x__xx_x___x_x(false).
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
    /// <summary>
    /// Settings dialog.
    /// </summary>
    public class SettingsDialog : _x___xx__x___xx_xx__ {

        Guid id;

        /// <summary>
        /// Content.
        /// </summary>
        public _xx___x__xx_xxxxx_x__x_x._xx_x__xx__x___x_xxxxxx SettingsContent { get; private set;}

        /// <summary>
        /// Window width.
        /// </summary>
        const int WindowWidth = 475;

        /// <summary>
        /// Max height.
        /// </summary>
        const int MaxHeight = 800;

        /// <summary>
        /// Space for titlebar etc.
        /// </summary>
        const int TitlebarSpace = 120;

        public SettingsDialog(Widget parent, Guid settingsId): base(parent) {

            id = settingsId;


            Decorated = false;
            Resizable = false;
            ShowInTaskbar = false;
            Padding = 0;



            Width = WindowWidth;

            // Caps the height at 800 and leaves 120 for the title bar. A frame 900 high gives
            // min(800, 780) = 780, and one 1080 high gives 800.
            int contentHeight = (int) Math.Min(MaxHeight, ((WindowFrame)______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_).Height - TitlebarSpace);



            SettingsContent = new _xx___x__xx_xxxxx_x__x_x._xx_x__xx__x___x_xxxxxx(contentHeight, true, true, settingsId);

            Content = SettingsContent;

            SettingsContent._xx_xxxx__x__xxx____x__x += (sender, e) => {
              __xxxxxx__x__xx_x___x_x (false);
              
            };

        }
    }
}
