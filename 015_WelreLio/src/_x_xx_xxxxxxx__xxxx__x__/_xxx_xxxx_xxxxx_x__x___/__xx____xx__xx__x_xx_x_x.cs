/*
 * Defines PDF zoom commands that share one base class. The base is available only when a viewer
 * can be reached through _xx____x__x___x___xx_x_. It runs the subclass hook and then calls
 * _x___xx_xx____xx_____x_ on the same object chain. Each subclass changes the viewer zoom, then
 * records a fixed mode and the viewer's __xxx___x_x__xxxx_x_ value in the static
 * ____xx__x_x_xxx__x_xx_xx.
 */
using WelreLio.Design;
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___ {
    public abstract class __xx____xx__xx__x_xx_x_x : _xxxx_xx__xx___x_xxx__x_ {
        protected abstract void __xxx_x_x_x_x_xx___xx(_xx_____x_xx_xxx____x_xx parameters);

        protected IPdfViewer __xxxxxx_xx_x_xx_x__xx__ {
            get {
                // The null-conditional chain yields null when any link is missing, and that null
                // is what the availability check tests.
                return _xx____x__x___x___xx_x_._x_x__x__x__x_xxx___xxxx?._x_____x_x_xxx__x__xxxx_?._x_xxx_xx___xxx____x____;
            }
        }

        protected ____xxx_xx___xx___x_xxx_ _x_____x__x___xx_x__x__x {
            get {
                return _xx____x__x___x___xx_x_._x_x__x__x__x_xxx___xxxx?._x_____x_x_xxx__x__xxxx_;
            }
        }

        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx parameters) {
            return __xxxxxx_xx_x_xx_x__xx__ != null;
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx parameters) {
            __xxx_x_x_x_x_xx___xx(parameters);
            // This runs after the hook and uses no null checks, so it relies on availability
            // having found the viewer.
            _xx____x__x___x___xx_x_._x_x__x__x__x_xxx___xxxx._x_____x_x_xxx__x__xxxx_._x___xx_xx____xx_____x_();
        }
    }

    [_xx_xx____xxx___xx_x_x__("Pdf.ZoomIn")]
    public class __xxx____x__xxxx_xx___ : __xx____xx__xx__x_xx_x_x {
        protected override void __xxx_x_x_x_x_xx___xx(_xx_____x_xx_xxx____x_xx parameters) {
            __xxxxxx_xx_x_xx_x__xx__._xxx_x_x_x_xxxx_x____x_();

            // These are set after the zoom call, so the stored __xx___xx_xx___xxx_xx__x holds the
            // viewer's value after zooming.
            _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xxxx_x_xx_xx__x__x_x = ____x__x__x__xxx_x_x_x.__x__x_x_x_x_x____x____x;
            _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx___xx_xx___xxx_xx__x = __xxxxxx_xx_x_xx_x__xx__.__xxx___x_x__xxxx_x_;
        }
    }

    [_xx_xx____xxx___xx_x_x__("Pdf.ZoomOut")]
    public class _xx__xx_x____x___xx__x : __xx____xx__xx__x_xx_x_x {
        protected override void __xxx_x_x_x_x_xx___xx(_xx_____x_xx_xxx____x_xx parameters) {
            __xxxxxx_xx_x_xx_x__xx__.__xx____x__xx______x__x_();

            // As with zoom in, the mode and the post-zoom viewer value are written only after
            // __xx____x__xx______x__x_ returns.
            _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xxxx_x_xx_xx__x__x_x = ____x__x__x__xxx_x_x_x.__x__x_x_x_x_x____x____x;
            _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx___xx_xx___xxx_xx__x = __xxxxxx_xx_x_xx_x__xx__.__xxx___x_x__xxxx_x_;
        }
    }
}
