namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Thought.RemoveDynamicWallpaper")]
    public class _xx__xx__xxx__xxxx___x : _xxx__xx___x_xxxxxxx_xx
    {
        public override bool _x_xx__xxxx___xxxx_xxxxx(___xxxxx____x_____xxx__x context) =>
            base._x_xx__xxxx___xxxx_xxxxx(context) && HasDynamicWallpaper();

        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x context)
        {
            ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.___xxx____x_x______xx(________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id, (string)null);
        }
    }
}
