// Gap: [UmbraPreserve] marks members kept by the obfuscator (1000+ uses); defined nowhere. It has no behaviour.
using System;

namespace WelreLio.Umbra
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class UmbraPreserveAttribute : Attribute
    {
    }
}

namespace WelreLio
{
    // The files that name it without importing WelreLio.Umbra.
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class UmbraPreserveAttribute : Umbra.UmbraPreserveAttribute
    {
    }
}

namespace WelreLio.Attributes
{
    // The files that import it as WelreLio.Attributes.
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class UmbraPreserveAttribute : Umbra.UmbraPreserveAttribute
    {
    }
}
