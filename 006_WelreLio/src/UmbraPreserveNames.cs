// Gap: the attachment web view of the Windows front end names the obfuscator's keep-marker [UmbraPreserve] through
// this namespace, which only Windows files use and no file declares; it hands on to WelreLio.Umbra.UmbraPreserveAttribute.
using System;

namespace WelreLio._____x__x__x_xx___x_x_
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class UmbraPreserveAttribute : WelreLio.Umbra.UmbraPreserveAttribute
    {
    }
}
