/*
 * Registers a command that builds a verifier from one of two objects and runs it. It prefers a
 * static object when that is non-null and otherwise uses an inherited member. Enablement follows
 * the same choice: it is always on when the static object exists, and otherwise depends on three
 * conditions.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Application.VerifyDataIntegrity")]
    public class VerifyDataIntegrityCommand: ___x_x__xxxx____xx__xxx_
    {
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ parameter)
        {
            // The cast to `object` compares the reference itself with null, bypassing any
            // overloaded `==` on the static's type.
            if ((object)__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null)
            {
                return true;
            }
            else
            {
                // Without the static object, the command needs the first flag set, a property of
                // the inherited member false, and the last flag set.
                return _x__xx_xx__x_x_x___x_x_ && !_xx_x__x__x____x____x__.___x_x___xxx_x_xx_____x_ && _x_xx_x___xx____x_x_xxx;
            }
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ parameter)
        {
            WelreLio.___x____x_x__x_x_x__xxx_._xxx____x___xxxxxx_xx_x_._____xx_xx_x_x___x___x_ verifier;
            // The constructor argument mirrors the enablement check, so the verifier runs against
            // whichever object made the command enabled.
            if ((object)__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null)
            {
                verifier = new WelreLio.___x____x_x__x_x_x__xxx_._xxx____x___xxxxxx_xx_x_._____xx_xx_x_x___x___x_(__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__);
            }
            else
            {
                verifier = new WelreLio.___x____x_x__x_x_x__xxx_._xxx____x___xxxxxx_xx_x_._____xx_xx_x_x___x___x_(_xx_x__x__x____x____x__);
            }
            // The static value passed here is the same one the window commands use as their
            // placement mode.
            verifier.__xxx_x_xx_xxx_x____x___(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);
        }
    }
}
