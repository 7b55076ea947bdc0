/*
 * Flips a shared layout setting between two values and then calls each view returned for
 * Guid.Empty so it can react to the change.
 */
using System;
using WelreLio._xxxxxxxxxx_x___x___.__x____x__x___x___xx_x;
using WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_
{
    [__x__x________x_x__x__x("Notes.ToggleNotesLayout")]
    public class ToggleNotesLayoutCommand : __xx_xxx__xxx_x_xx_x_x
    {
        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
        {
            return _xxx__xx_xxxx_xx_xx_xxxx != null;
        }
        protected override void __xxx_xx__x_xx__x_____x_(____x__x_xx_x____xxx___x context)
        {
            // Right becomes Bottom, and any other value, Bottom included, becomes Right; the
            // setting is written before the loop so each view sees the new value.
            ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx____xxx___x_xxxxxx = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx____xxx___x_xxxxxx == Ixlerio.__x_x__xxx__x___x_xxxxx_.Right ? Ixlerio.__x_x__xxx__x___x_xxxxx_.Bottom : Ixlerio.__x_x__xxx__x___x_xxxxx_.Right;
            foreach (var view in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
            {
                view.__xxxxxx__xxxxx_xxxx__x();
            }
        }
    }
}
