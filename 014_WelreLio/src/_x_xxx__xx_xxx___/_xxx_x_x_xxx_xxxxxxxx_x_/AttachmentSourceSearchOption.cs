/*
 * Sets how widely attachment sources are searched; None is zero, the default.
 */
using WelreLio.Umbra;

namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum AttachmentSourceSearchOption
    {
        [UmbraPreserve]
        None = 0,
        [UmbraPreserve]
        NotesOnly = 1,
        [UmbraPreserve]
        All = 2
    }
}
