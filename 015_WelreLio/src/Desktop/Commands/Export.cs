/*
 * Opens the export dialog for the current brain, enabled only for online remote brains and users
 * with admin rights. It reuses the shared export/import context when one exists, and otherwise
 * creates its own context bound to this brain.
 */
using System;
using WelreLio.Brains;

namespace WelreLio.Desktop.Commands
{
    [CommandDescriptor("Brain.Export")]
    public class Export : CommandBase
    {
        public override bool IsEnabledInternal(BrainScreen brainScreen)
        {
            return RemoteBrainAccess && !Brain.IsOffline && HasAdminRights;
        }

        protected override void RunInternal(BrainScreen brainScreen)
        {
            bool flag;
            CommandContext commandContext;
            // flag marks whether this command created the context: only a context created here is
            // ended when the dialog closes, so a shared one stays active.
            if (BrainsOpener.ExportImportContext != null)
            {
                flag = false;
                commandContext = BrainsOpener.ExportImportContext;
            }
            else
            {
                flag = true;
                commandContext = App.Factory.Create<CommandContext>();
                commandContext.SetContextBrain(Brain);
            }
            ExportBrainDialog exportBrainDialog = new ExportBrainDialog(commandContext);
            exportBrainDialog.Closed += delegate(object _, EventArgs ____)
            {
                if (flag)
                {
                    commandContext.RequestClientImpactEnd(false);
                }
            };
            exportBrainDialog.Run(MenuCommand.MainWindow);
        }
    }
}
