namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Notes.ToggleShowWordCount")] 

    public class _xx___x__x_x_xx__xx__: __x____xxxxx_xxx__xx__xx
    {        
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x notesPanel)
        {
            notesPanel.__xx_xx_x____x___x____x_.__x___x____x____x_____x_();
        }


        public override bool _x_x_xx__xxx__xxx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            return _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_xx_x_______x_x___x;
        }

    }
}
