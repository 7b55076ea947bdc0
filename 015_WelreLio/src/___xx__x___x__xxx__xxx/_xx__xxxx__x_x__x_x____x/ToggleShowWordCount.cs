namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [WelreLio.Command("Notes.ToggleShowWordCount")] 

    public class ToggleShowWordCount: WelreLio.CoreUi.TextAssistantCommandBase
    {        
        public override void Run(WelreLio.CoreUi.TextAssistant notesPanel)
        {
            notesPanel.textBuffer.ToggleShowWordCount();
        }


        public override bool IsChecked(WelreLio.CoreUi.MenuWindow context)
        {
            return WelreLio.CoreUi.AssemblyState.Preferences.ShowWordCount;
        }

    }
}
