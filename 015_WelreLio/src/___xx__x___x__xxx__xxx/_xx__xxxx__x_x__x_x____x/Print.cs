namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{ 
    [WelreLio.Command("Notes.Print")]
    public class Print : WelreLio.CoreUi.TextAssistantCommandBase
    {     
        public override void Run(WelreLio.CoreUi.TextAssistant notesPanel)
        {
            notesPanel.Print();
        }
    }
}
