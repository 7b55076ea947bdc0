/*
 * Deletes the selected brain's local copy after checks and a confirmation. Execute stops sync and
 * refuses, with a warning, while any store for the brain is open. It then requires the
 * confirmation dialog to return the localized confirm text. Deletion runs on a background task
 * under a progress entry. The task removes the brain file if present and then removes the brain
 * from the manager while holding the brain lock. The command applies only to local-only or
 * downloaded brains and is hidden from the toolbar and context menu.
 */
using System.Linq;
using System.Threading.Tasks;

using WelreLio.Brains;
using WelreLio.Common;

using WelreLio.Core.Localization;

namespace WelreLio.Desktop.Commands
{
    [Export("Brain.DeleteLocalBrain")]
    public class DeleteLocalBrain : BrainListCommand
    {
        protected override void Execute(CommandContext context)
        {
            BrainEntry brain = SelectedBrain;
            // Sync stops before the checks, so it stays stopped even when the command returns
            // early.
            Services.Sync.Stop();
            if (Services.OpenStores.FindByBrain(brain.Id).Count() > 0)
            {
                Services.Dialogs.ShowWarning(Localizer.GetText(Decrypt("¯\u009B\u0098mgh8YAGWM%\u0005<45\rD%\u0011\u000Bêè", "¨\u00ADù\u009B\u0099à"), 0, false), Localizer.GetText(Decrypt("", "Îpvú"), 0, false));
                return;
            }
            DeleteBrainConfirmation confirmation = new DeleteBrainConfirmation(brain.Name, useNewSubject: false);
            // Compares the dialog's result with the localized confirm label; any other result,
            // including cancel, aborts.
            if (confirmation.Run(BaseWelreLioCommand.ActiveWindow) != Localizer.GetText(Decrypt("", "í;\u0002¥+w0º"), 0, false))
            {
                return;
            }
            TaskLogging.EnableExceptionLogging(Task.Run(delegate
            {
                System.Guid progressId = Services.Progress.Start(Localizer.GetText(Decrypt("rT%'=>N#\u000B\u0019\u0019÷ïÓêþÏÃ\u009Aï«½¼²", "ç#ÕU3cÄ'¹\u0001"), 0, false));
                // A missing file is skipped rather than treated as an error.
                string path = Services.Paths.GetBrainFilePath(brain.FileName, pathIsDatabaseExportFile: false);
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                BrainLockManager lockManager = Services.Locator.Get<BrainLockManager>();
                // The lock is held only for RemoveBrain and is released when the using block
                // disposes it.
                using (lockManager.Acquire((System.Tuple<System.Guid, System.Guid>)null))
                {
                    Services.BrainManager.RemoveBrain(brain.Id, brain.Name, lockManager, preserveHiddenStates: true);
                }
                Services.Progress.Finish(progressId);
            }));
        }

        /// <summary>
        /// True only when a brain is selected and its location is LocalOnly or Downloaded.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if (HasSelection)
            {
                if (SelectedBrain.Location != BrainLocation.LocalOnly && SelectedBrain.Location != BrainLocation.Downloaded)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public override bool IsShownInToolbar
        {
            get
            {
                return false;
            }
        }

        public override bool IsShownInContextMenu
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Same decoder as in CreateBrainWithHelp: XOR with (sum of first four key chars + 7·i) %
        /// 255.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char b = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((b + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
