/*
 * Runs the document-creation action: it checks link access, then opens the document-creation
 * dialog over the app's dialog owner for the thought in the argument.
 */
using System;
using System.Collections.Generic;
using WelreLio.Actions;
using WelreLio.Desktop;
namespace WelreLio.Desktop.ActionDeclarations
{
    [Id("Notes.CreateDocument")]
    public class ActionDeclarationNotesCreateDocument : GenericActionDeclaration
    {
        public override void Run(ActionArgument argument)
        {
            argument.VerifyLinkAccess(false);
            // The dialog takes a list of thought ids, and this action always passes exactly one:
            // the argument's own thought.
            List<Guid> thoughtIds = new List<Guid>();
            thoughtIds.Add(argument.ThoughtId);

            CreateDocumentDialog dialog = new CreateDocumentDialog(BrainApp.MainWindow, thoughtIds, BrainApp.CurrentBrain.GetDocumentOptions());
            dialog.ShowDialog(BrainApp.DialogOwner);
        }
    }
}
