using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    public class PanelHost : Widget {
        _xxx_xx__xx__xx panel;
        public _xxx_xx__xx__xx Panel {
            get {
                return panel;
            }
        }

        public PanelHost( _xxx_xx__xx__xx panel ) {
            this.panel = panel;
        }
        public void SetContent( Widget content ) {
            if (Content == content)
                return;
            Content = content;
        }
    }
}
