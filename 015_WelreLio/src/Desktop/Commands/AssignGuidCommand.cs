/*
 * Gives the current brain a new GUID. It saves all storage first and refuses while any session has
 * the brain open, then asks for confirmation in a dialog. The reassignment runs on a background
 * task inside an activity with sync suspended. A progress notification tracks it: the BrainManager
 * callback updates it and it is marked finished at the end. The first reported error picks the
 * message shown, and display strings are built at runtime by the local Decode helper before going
 * through the Localizer.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core;
using Brain = WelreLio.Model.Brain;
using WelreLio.Model;
using WelreLio.Sys;

namespace WelreLio.Desktop.Commands
{
    [CommandId("Brain.AssignGuid")]
    public class AssignGuidCommand : BrainCommand
    {
        protected override void Execute(CommandContext context)
        {
            Brain brain = CurrentBrain;
            // Pending data is saved before the open-session check and the reassignment.
            App.Storage.SaveAll();
            if (App.Sessions.GetOpenSessions(brain.Info).Count() > 0)
            {
                App.Notifications.ShowMessage(brain.Name, Localizer.GetText(Decode("æ×Ê³¦©°ò¡\u0098\u0090\u0091nN`@oF", "\u008B\u0085§òø\\xË"), 0, false));
                return;
            }
            AssignGuidDialog dialog = new AssignGuidDialog(CurrentBrain.Name, CurrentBrain.StorageType == BrainStorageType.Shared);
            // Only a dialog result equal to the localized confirm text starts the work; any other
            // result ends the command.
            if (dialog.Run(AppCommand.MainWindow) == Localizer.GetText(Decode("", "¯nè¡*+%"), 0, false))
            {
                // The task is not awaited, so EnableExceptionLogging is what reports failures
                // thrown inside it.
                TaskLogging.EnableExceptionLogging(Task.Run(delegate
                {
                    Guid activity = App.Activity.Begin(Localizer.GetText(Decode("", "mÇÝ\u0097GvæÇ["), 0, false));
                    // The suspension handle is disposed at the end of the using block, including
                    // when an exception leaves it.
                    using (App.Services.Get<SyncService>().SuspendSync(null))
                    {
                        NotificationCenter notifications = App.Notifications;
                        Notification notification = Notification.Create(Localizer.GetText(Decode("SwD@\\]o\t<%4\u0003\u00050\u000BáîàÒéÊÎ\u009FùÌµ¤³µ\u008B\u0087\u0097", "JÜA®\\"), new string[] { brain.Name }), Notification.ProgressState.Running, NotificationKind.Progress);
                        notifications.Post(notification);
                        // Each progress value is written into the same notification object, which
                        // is then posted again.
                        var result = App.BrainManager.AssignNewGuid(brain.Info, delegate(int progress)
                        {
                            notification.Progress = progress;
                            App.Notifications.Post(notification);
                        });
                        notification.State = Notification.ProgressState.Finished;
                        notifications.Post(notification);
                        if (result.HasErrors())
                        {
                            string message = Decode("", "rX\\êÚ\u0089¦");
                            // Only Errors[0] decides the text: NotConnected and AccessDenied get
                            // their own messages, and any other error keeps the generic one set
                            // above.
                            if (result.Errors[0] == BrainErrors.NotConnected)
                            {
                                message = Decode("©\u009D\u009Aoev6^U^]\\,\u000B\"67\u000B+\u0006\u0013å¦ÁùéåÏßÐ®", "pI\u009E\u0095\u00AD®e");
                            }
                            else if (result.Errors[0] == BrainErrors.AccessDenied)
                            {
                                message = Decode("z,-?5\u0006F.\u0005\u000EíìüÛÒÆÇÛû¶£µö\u0099\u008F\u0081\u0091²m_b}", "\u001AÜº\u008CO«");
                            }
                            App.Notifications.ShowMessage(brain.Name, Localizer.GetText(message, 0, false));
                        }
                    }
                    // The activity ends only after the sync suspension handle has been disposed.
                    App.Activity.End(activity);
                }));
            }
        }

        public override bool CanExecute(CommandContext context)
        {
            // Beyond an owned, writable brain, only the Primary and Shared storage types qualify.
            return HasBrain && CanEdit && (CurrentBrain.StorageType == BrainStorageType.Primary || CurrentBrain.StorageType == BrainStorageType.Shared);
        }

        /// <summary>
        /// IsUndoable and IsRecordable both return false for this command.
        /// </summary>
        public override bool IsUndoable
        {
            get
            {
                return false;
            }
        }

        public override bool IsRecordable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each character is XORed with (sum of the key's first four chars + 7*i) mod 255, so
        /// running it again with the same key restores the input. The key needs at least four
        /// characters or indexing throws. With a key sum of 300, positions 0, 1 and 2 use masks 45,
        /// 52 and 59.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (num + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
