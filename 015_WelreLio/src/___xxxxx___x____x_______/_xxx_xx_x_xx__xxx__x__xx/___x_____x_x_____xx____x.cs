/*
 * Copy variant of the shared transfer action; the constructor sets transferMode to Copy and the
 * attribute supplies its identifier.
 */
using Xwt;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
    [_xx_x__xx_____x_xx_x_xxx("Attachment.CopyFileInOutBrain")]
    public class ___x_____x_x_____xx____x : ____x______x__x_xxxx_x__
    {
        public ___x_____x_x_____xx____x()
        {
            transferMode = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx____x_x__x__xx__x.Copy;
        }
    }
}
