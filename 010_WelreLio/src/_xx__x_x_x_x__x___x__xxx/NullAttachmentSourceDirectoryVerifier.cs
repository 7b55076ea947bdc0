using System;
using WelreLio._xxxxx_xx____x__xx_x_x_;

namespace WelreLio._xx__x_x_x_x__x___x__xxx;

public sealed class NullAttachmentSourceDirectoryVerifier : IAttachmentSourceDirectoryVerifier
{
    public void _xx_xxx____x_x___xxx_xx_(Guid id, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x kind, WelreLio._xxxxx_xx____x__xx_x_x_.__x____xx__xxx_x____xxxx source)
    {
    }
}
