/*
 * Command that builds a verifier object and runs it. Whether the command is enabled, and which
 * object the verifier is constructed from, both hinge on the same static member being non-null, so
 * the two methods stay in step.
 */
using System.Runtime.CompilerServices;
using WelreLio.___x______xx_xx_xxx________;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Application\u002eVerifyDataIntegrity")]
    public class ApplicationVerifyDataIntegrityCommand : _x_xxxx___x_x____xxx__xx
    {
        /// <summary>
        /// A non-null static member enables the command outright; otherwise all three remaining
        /// conditions must hold, the middle one negated.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            if (_x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____ != null)
            {
                return true;
            }
            return __x_____xxxxx__xxx__x_x_ && !____x_____x___xxxxxxx_x.__xxx_x_xxxxxx___x___xx_ && ______xxx__x_xx__xx_xx__;
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            WelreLio.___xx__x___x__xxx__xxx.___xx___xx_x___x_x___xx.__x_xxxx_xx__x__xx_xx_x_ verifier;
            if (_x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____ != null)
            {
                verifier = new WelreLio.___xx__x___x__xxx__xxx.___xx___xx_x___x_x___xx.__x_xxxx_xx__x__xx_xx_x_(
                    _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____);
            }
            else
            {
                verifier = new WelreLio.___xx__x___x__xxx__xxx.___xx___xx_x___x_x___xx.__x_xxxx_xx__x__xx_xx_x_(
                    ____x_____x___xxxxxxx_x);
            }
            // Both branches end here, so the verifier runs against the same static member's value
            // whichever constructor argument was chosen.
            verifier.__xxx_xx___x_x___x_x_x_x(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
        }
    }
}
