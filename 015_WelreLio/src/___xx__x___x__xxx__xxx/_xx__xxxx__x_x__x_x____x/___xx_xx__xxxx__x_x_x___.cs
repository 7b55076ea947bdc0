namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{ 
    [___x_________xxxx______x("Notes.Print")]
    public class ___xx_xx__xxxx__x_x_x___ : __x____xxxxx_xxx__xx__xx
    {     
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x notesPanel)
        {
            notesPanel._x_x___x_xxxxx_x_xx_x_xx();
        }
    }
}
