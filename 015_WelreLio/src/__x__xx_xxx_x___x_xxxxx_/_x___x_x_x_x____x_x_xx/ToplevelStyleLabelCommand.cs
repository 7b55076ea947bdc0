/*
 * Command tagged "Notes.ToplevelStyleLabel" whose execute method is empty and whose
 * ____xxx__xxxxxx___x_xx_x and __________x_x__x__xx____ properties always return false.
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.ToplevelStyleLabel")]
    public class ToplevelStyleLabelCommand : ___xx_xxxxx___x___x___x_ {
        public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ context) {
        }
        public override bool ____xxx__xxxxxx___x_xx_x { get {
            return false;
        }
        }

        public override bool __________x_x__x__xx____ { get {
            return false;
        }
        }
    }
}
