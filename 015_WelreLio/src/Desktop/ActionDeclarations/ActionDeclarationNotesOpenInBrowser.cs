/*
 * Runs an action that checks link access and then has the argument open its item in the web
 * browser; it derives from CompleteActionFromResult.
 */
using WelreLio.Actions;
using WelreLio.Desktop;
namespace WelreLio.Desktop.ActionDeclarations
{
    [Id("Notes.OpenInBrowser")]
    public class ActionDeclarationNotesOpenInBrowser : CompleteActionFromResult
    {
        public override void Run(ActionArgument argument)
        {
            argument.VerifyLinkAccess(false);
            argument.OpenInBrowser();
        }
    }
}
