using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Thought.ShowTagProperties")]
    public class ShowTagPropertiesCommand : ________x__x_x_x_xx__x_
    {
        public override bool ______xxxxxx_xx__x_xx__(___xxxxx____x_____xxx__x context)
        {
            return ________x__x_x_x_xx__x_._xxx_x_xxx______xxx_.HasValue;
        }

        public override bool _x__x_xxxxx_x__x_xx_xx_x => false;

        public override bool __xxxx___x____x__xxxx_ => false;

        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x context)
        {
            if (___xx_xxxx_x_x_x__xxxxx.___xxx_xxx_x__x_x__xx_xx != null)
            {
                return;
            }
            ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_._xx_______xx___xxxxxx_x_
            (
                ________x__x_x_x_xx__x_._xxx_x_xxx______xxx_.Value,
                true,
                null
            );
            ___xx_xxxx_x_x_x__xxxxx tagProperties = new ___xx_xxxx_x_x_x__xxxxx
            (
                ________x__x_x_x_xx__x_._xxx___xxx_x_x____xx_xxx,
                ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_,
                ________x__x_x_x_xx__x_._xxx_x_xxx______xxx_.Value,
                false
            );
            tagProperties._x_xxx_xx_xx__x__xxxxx__();
            tagProperties._x__xx_xx_xx__xxxxx_x_xx(((WindowFrame)________x__x_x_x_xx__x_.__xxx___xx__x__x_xx_____).Screen);
            ((WindowFrame)tagProperties).Show();
        }
    }
}
