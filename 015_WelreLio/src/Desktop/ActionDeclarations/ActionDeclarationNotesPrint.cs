/*
 * Hands printing of the current document to the action argument, with no enabled check or
 * link-access check of its own.
 */
using WelreLio.Actions;
using WelreLio.Desktop;
namespace WelreLio.Desktop.ActionDeclarations
{
    [Id("Notes.Print")]
    public class ActionDeclarationNotesPrint : GenericActionDeclaration
    {
        public override void Run(ActionArgument argument)
        {
            argument.PrintDocument();
        }
    }
}
