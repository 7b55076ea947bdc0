// Gap: files of this part mark members with [UmbraPreserve] through these namespaces (or unqualified, from
// inside Ixlerio), which no file declares; the attribute is WelreLio.Umbra.UmbraPreserveAttribute (no behaviour).
using System;

namespace Ixlerio
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class UmbraPreserveAttribute : WelreLio.Umbra.UmbraPreserveAttribute
    {
    }
}

namespace WelreLio._x_x_x_xx____xx__x_xx___
{
}

namespace WelreLio._xx___x___xxxxxx_xxxxxx
{
}

namespace WelreLio.___x_xx_x___xx__x__x
{
}
