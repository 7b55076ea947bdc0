/*
 * Assigns a new GUID to the current brain. The command refuses while any database is open on the
 * brain's connection and asks for confirmation in a dialog. It then runs the assignment on a
 * background task, with a busy indicator, sync suspended and a progress task fed by the manager's
 * callback. Failures end in a message chosen by the first error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using WelreLio.Diagnostics;
using WelreLio.Common;
using WelreLio.Model;

namespace WelreLio.Desktop.BrainCommands
{
    [BrainMenuId("Brain.AssignGuid")]
    public class AssignGuidCommand : ABrainExplorerMenuCommand
    {
        protected override void Execute(BrainMenuCommandContext context)
        {
            WelreLio.Model.Brain brain = CurrentBrain;
            // Any open database on this connection blocks the operation: the user gets a message
            // titled with the brain name, and nothing else runs.
            if (App.DatabaseRegistry.GetOpenDatabases(brain.Connection).Count() > 0)
            {
                App.TaskCenter.ShowMessage(
                brain.Name,
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÿÜ³´¯²¹Í¨\u0083\u0099iiG{IPO", ""), 0, false));
                return;
            }
            // The second argument tells the dialog whether the brain is stored in the cloud.
            var assignGuidDialog = new AssignGuidDialog(brain.Name, brain.Location == Model.BrainLocation.Cloud);
             // Proceeds only when the dialog's result equals the localized confirm text; any other
             // result does nothing.
             if (assignGuidDialog.Run(ABrainMenuCommand.MainWindow) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("GcptpA\u0003uH1 79\u001C\u0017\r\u001A\u0014Æýæò³åØÁÐ§©", "[þ§\u0001-\u0007Ñ-\u000B"), 0, false))
             {
            // Task.Run puts the work on the thread pool, so Execute returns before the assignment
            // finishes.
            WelreLio.Diagnostics.TaskExtensions.EnableExceptionLogging(Task.Run(() => {
                    Guid busyId = App.BusyIndicator.Begin(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(":ìíÿõÆ\u0086îÅÎ\u00AD¬¼\u009B\u0092\u0086\u0087\u009B»qbv7aT]\\[-#??", "~rþ\u008E\të\u001AØ2"), 0, false));
                    // Brain sync stays suspended until this using block ends, which covers the
                    // whole assignment and its progress reporting.
                    using (App.Services.Resolve<WelreLio.Model.BrainSyncService>().Suspend(null))
                    {
                        var taskCenter = App.TaskCenter;
                        var progressTask = WelreLio.Common.ProgressTask.Create(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\n\nâæP\u0003¬º*\u0018"), new string[] { brain.Name }),
                        WelreLio.Common.ProgressTask.TaskState.Running,
                        WelreLio.Common.ProgressTask.TaskOptions.ShowProgress);

                        taskCenter.Update(progressTask);

                        // The callback sets the progress value and pushes the same task object to
                        // the task center on every call.
                        Common.OperationResults.IResult<Common.OperationResults.AssignGuidResult> result = App.BrainManager.AssignGuid(brain.Connection, (progress) =>
                        {
                            progressTask.Progress = progress;
                            taskCenter.Update(progressTask);
                        });

                        // The task is marked finished whether or not errors came back; errors are
                        // reported separately below.
                        progressTask.State = WelreLio.Common.ProgressTask.TaskState.Finished;

                        taskCenter.Update(progressTask);

                        if (result.HasErrors())
                        {
                            var message = Decode(")\u001D\u001Aîæ÷¹ßÖßÚÝ¯\u008A½·´\u008A¬\u0087\u0090e&ZxvJDEW\u00055<:.", "");
                            // Only the first error picks the message: server-unavailable and
                            // access-denied each get their own text, and any other error keeps the
                            // generic one.
                            if (result.Errors[0] == Model.BrainErrors.ServerUnavailable)
                            {
                                message = Decode("", "\u0094Ö\u0092¢l");
                            }
                            else if (result.Errors[0] == Model.BrainErrors.AccessDenied)
                            {
                                message = Decode("øª«½·¸È¬\u0087\u0088jm\u007FZmGDZ|7 4y\u0018\u000C\0\u00163ïÝüó", "");
                            }
                        App.TaskCenter.ShowMessage(
                        brain.Name,
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(message, 0, false));
                        }
                    }
                     // The busy indicator ends after the sync suspension has been released.
                     App.BusyIndicator.End(busyId);
                    return;
                    }));
            }
        }

        /// <summary>
        /// Requires a writable brain on a local connection whose location is Local or Cloud; any
        /// other location disables the command.
        /// </summary>
        public override bool IsEnabled(BrainMenuCommandContext context)
        {
            return HasBrain && IsLocalEditableBrain &&
            (CurrentBrain.Location == Model.BrainLocation.Local ||
            CurrentBrain.Location == Model.BrainLocation.Cloud);
        }

        /// <summary>
        /// Both menu flags return false, which keeps the command out of the main and context menus.
        /// </summary>
        public override bool ShowInMainMenu
        {
            get
            {
                return false;
            }
        }

        public override bool ShowInContextMenu
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each char is XOR-ed with (seed + 7 × index) mod 255, where seed is the sum of the key's
        /// first four chars cast to char; for example, seed 100 at index 2 uses 114. Running it
        /// twice with the same key restores the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            char[] chars = text.ToCharArray();
            char seed = (char)(key[0] + key[1] + key[2] + key[3]); ;
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

    }
}
