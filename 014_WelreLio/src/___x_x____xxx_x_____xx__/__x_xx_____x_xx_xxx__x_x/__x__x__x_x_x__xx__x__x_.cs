/*
 * Value type that groups a size, a Guid, one further settable value and an object whose flag it
 * exposes read-only; the static field offers a ready instance where every property holds its
 * default.
 */
namespace WelreLio.___x_x____xxx_x_____xx__.__x_xx_____x_xx_xxx__x_x {
    public struct __x__x__x_x_x__xx__x__x_ {
        public static readonly __x__x__x_x_x__xx__x__x_ ______x__xx__x_x__xxxxx = new __x__x__x_x_x__xx__x__x_();

        public bool _x_x_xx___x___xxxx_xx___ {
            get {
                // The flag is not stored here: each read goes through the object currently
                // assigned to the property below.
                return this._xxxx_xx___xx_xxx___._xx__x_x__xxxx_x__xxx_x_;
            }
        }

        public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xx_x_x_____xxx___x_ _xxxx_xx___xx_xxx___ {
            get;
            set;
        }

        public CoreFx.System.Drawing._xx_x_x___x_x_xx_xxx_x_x __x__xxxxxxx_xx_xx_x___ {
            get;
            set;
        }

        public System.Guid ______xx_xx____xx___xx_ {
            get;
            set;
        }

        public _xx_x_x_xxxxxx___x_x__x_ __xxx_x_x_x_x_xx__x__x_x {
            get;
            set;
        }
    }
}
