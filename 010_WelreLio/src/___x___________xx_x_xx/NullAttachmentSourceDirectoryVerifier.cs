using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio.___x___________xx_x_xx;

public sealed class NullAttachmentSourceDirectoryVerifier
    : IAttachmentSourceDirectoryVerifier
{
    #region --- Misc ---

    public void _x___xx_xxxxxx_x____xx__(
        System.Guid downloadId,
        WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ result,
        WelreLio._xx__x_x__xx_x___x_xx_._x_x_x_____xxxxxxxxx__xx args)
    {
    }

    #endregion Misc
}
