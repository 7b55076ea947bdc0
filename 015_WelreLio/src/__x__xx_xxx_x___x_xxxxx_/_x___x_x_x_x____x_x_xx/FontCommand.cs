/*
 * Command tagged "Notes.Font" that calls _x__x_xx___x__x_x_____ on the context's
 * _xxxx__x___xx_x_x___ with _xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx and a handler;
 * whenever that handler runs, it forwards the args' __x_x_xx____x__x_x_ to
 * ________x___x__x_xxxxxx_ on the same object.
 */
using System;
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.Font")]
    public class FontCommand : ____x_x___x____x__x___xx {
        public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ context) {
            context._xxxx__x___xx_x_x___._x__x_xx___x__x_x_____(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx, new EventHandler<_____x____xx_x_xxxxx_x>((object sender, _____x____xx_x_xxxxx_x args) => {
                _xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.________x___x__x_xxxxxx_(args.__x_x_xx____x__x_x_);
            }));
        }
    }
}
