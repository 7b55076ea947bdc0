/*
 * Wraps a DockedPanel reference in a widget whose content can be swapped, and SetContent does
 * nothing if the same widget is already set.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    public class PanelHost : Widget {
        DockedPanel panel;
        public DockedPanel Panel {
            get {
                return panel;
            }
        }

        public PanelHost( DockedPanel panel ) {
            this.panel = panel;
        }
        public void SetContent( Widget content ) {
            if (Content == content)
                return;
            Content = content;
        }
    }
}
