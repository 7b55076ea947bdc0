namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Notes.OpenInBrowser")] 

    public class __x_xxxxx_x__xx__x_: __xx_xxxx_x_xx__xxx_x___
    {        
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x notesPanel)
        {
            notesPanel.__xxxxx_x_xxx__x_x_x_x_(false);
            notesPanel._xx_xx_xx_x_xx_xx__x___();
        }


    }
}
