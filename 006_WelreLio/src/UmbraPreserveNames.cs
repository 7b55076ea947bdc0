// Gap: the attachment web view and the desktop utilities of the Windows front end name the obfuscator's keep-marker
// [UmbraPreserve] through these namespaces, where no file declares it; it hands on to WelreLio.Umbra.UmbraPreserveAttribute.
using System;

namespace WelreLio._____x__x__x_xx___x_x_
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class UmbraPreserveAttribute : WelreLio.Umbra.UmbraPreserveAttribute
    {
    }
}

namespace WelreLio.___x_xx_x___xx__x__x
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class UmbraPreserveAttribute : WelreLio.Umbra.UmbraPreserveAttribute
    {
    }
}
