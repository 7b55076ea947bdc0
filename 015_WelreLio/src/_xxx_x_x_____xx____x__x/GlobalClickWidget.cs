using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x {
    public class GlobalClickWidget : _x_x_xx___x_xxxx_x__xx__ {
        public event System.EventHandler<_____x__x__x___x_xx_x> ___x_x___xxx__x_x_xx_x__;
        public GlobalClickWidget() {
            __x_xx__xx___xxxx__x_._xx__xxxxxxx_x___x___x += _xxx_x______xxxx_x_;
            this.BackgroundColor = _x_xx____xxxxxxxx_xx__._x_x_x_xxx_____x_xx_x_x_;
            this.TextColor = _x_xx____xxxxxxxx_xx__.__xx_xxx_xxx___x____x__;
        }
        public void _xxx_x______xxxx_x_(object sender,
            _____x__x__x___x_xx_x args){
            if (!_________x__xxxx______x._x_xxxxxx__xxxxxx_xx_(this)) return;

            foreach (var window in _____xxx_xx_____xxxx_xxx
                ._xx__x____xxx_x___x___()){
                if (window.ScreenBounds.Contains(
                    args._xxxxxx___xxx__xxx_x_x,
                    args._xx_xxxx___x____x_x_xxx)) return;
            }

            var screenBounds = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_
                .___xx___x___xx_____xxx_x(this);

            if (screenBounds.Contains(
                args._xxxxxx___xxx__xxx_x_x,
                args._xx_xxxx___x____x_x_xxx)){
                ___x_x___xxx__x_x_xx_x__?.Invoke(null, args);
            }
        }
        protected override void Dispose(bool disposing) {
            __x_xx__xx___xxxx__x_._xx__xxxxxxx_x___x___x -=
              _xxx_x______xxxx_x_;
            base.Dispose(disposing);
        }
    }
}
