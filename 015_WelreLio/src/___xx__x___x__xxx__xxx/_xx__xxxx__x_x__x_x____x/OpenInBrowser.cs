namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [WelreLio.Command("Notes.OpenInBrowser")] 

    public class OpenInBrowser: WelreLio.CoreUi.PropertyBrowserCommand
    {        
        public override void Run(WelreLio.CoreUi.TextAssistant notesPanel)
        {
            notesPanel.OpenInPropertyBrowser(false);
            notesPanel.OpenInExternalBrowser();
        }


    }
}
