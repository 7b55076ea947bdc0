using WelreLio._xxx__xxxxx___x___x_x___x.__xx_x___x__x__x____xx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Notes.InsertImage")]
    public class InsertImage : __x__x_xx___xxx___
    {
        public override void ___xx_xxx_xx_x_x_x__xx_x(___x_x__xx_x___x_x__xxx_ editor)
        {
            editor._xxx___xx__xxxxx___x__xx();
        }

        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x context)
        {
            ___xx_xxx_xx_x_x_x__xx_x(_x___xxxx_x___xx_xxxx__x);
        }
    }
}
