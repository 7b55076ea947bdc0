namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("NotesTheme.Copy")]
    public class CopyNotesThemeCommand : NotesThemeCommand
    {
        public override void ExecuteCommand()
        {
            CurrentNotesTheme._x_x_x_x______x__xx_xxx();
        }
    }
}
