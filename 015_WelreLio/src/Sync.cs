/*
 * Menu action that forwards to the static SyncActiveBrain, which first hides menus and then stops
 * with a warning notification if a non-local brain has no signed-in account. It then decides by
 * storage type whether to sync: Dropbox proceeds directly, while Local and File ask a question
 * first. If the brain's account is already registered, the sync starts at once. Otherwise the user
 * is either told that no enabled account exists or picks one in a dialog, and that account is
 * assigned before the sync starts.
 */
using System;
using System.Linq;
using System.Text;
using CalsaVia.IxlerioHelper;
using DataSyncing;
using Ixlerio.Localization;
using WelreLio.BrainHelper;
using Transmission;
using Xwt;

namespace WelreLio
{
    [IxlerioProductAction("Brain.Sync")]
    public class Sync : BrainMenuAction
    {
        protected override void OnPerformTodoAction(TodoEntry todo)
        {
            Sync.SyncActiveBrain(WelreLioGui.Instance.ActiveBrain);
        }

        public override bool IsEnabledForTodo(TodoEntry todo)
        {
            return Ixlerio.Instance.IsStandalone && !WelreLioGui.Instance.ActiveBrain.IsIndexingOrBuildingOrProcessing();
        }

        #region Static methods

        public static void SyncActiveBrain(Brain caller)
        {
            Ixlerio.HideMenus(false);
            bool wantToSync = false;

            // This check comes before any question, so a non-local brain without a sign-in never
            // reaches the storage-type branches.
            if (caller.Type != StorageType.Local && !BrainAccount.IsSignedIn)
            {
                string message = TranslationX.GetString(",ÿã÷µçÛÂØÌë\u009C¡µ²\u008D\u009D\u0080\u0094fi`HDYZ_O!/", 0, false);
                Guid brainId = caller.Id;
                SyncSide side = caller.SyncSide;
                Notification notification = Notification.Create(message, brainId, side.Name, Notification.NotificationKind.Warning, NotificationPriority.Normal);
                MessageWrapper.ShowNotification(notification);
                return;
            }

            // A storage type not handled in these branches leaves wantToSync false, so the method
            // returns at the check below without syncing.
            if (caller.Type == StorageType.Dropbox)
            {
                wantToSync = true;
            }
            else if (caller.Type == StorageType.Local)
            {
                string title = TranslationX.GetString("", 0, false);
                string text = TranslationX.GetString("", 1, false);
                string[] buttons = new string[]
                {
                    TranslationX.GetString("ý³¹\u00A0´\u008CÇ´\u0098\u0089ha{zF", 0, false),
                    TranslationX.GetString("", 0, false)
                };
                // Only a returned answer equal to this translated string counts as consent; any
                // other button, or closing the question, leaves wantToSync false.
                wantToSync = MessageWrapper.AskQuestion(title, text, buttons) == TranslationX.GetString("_Q_FV.i\n:+\r\u0006\u001E\u0019\u001B", 0, false);
            }
            else if (caller.Type == StorageType.File)
            {
                string title = TranslationX.GetString("\u000B?<\u0008\u0004\u0015WÓþàö²ïÅÒÙÓ\u0084¿µ²\u008C", 0, false);
                string text = TranslationX.GetString("ÞÈÉÃÙÚê\u0098«·\u0083É¢\u009A\u009FegPkAN@", 1, false);
                string[] buttons = new string[]
                {
                    TranslationX.GetString("¹v~ewq\u0008xDW-(4", 0, false),
                    TranslationX.GetString("¿pxguO\u0006lWS'.>", 0, false)
                };
                wantToSync = MessageWrapper.AskQuestion(title, text, buttons) == TranslationX.GetString("", 0, false);
            }

            if (!wantToSync)
            {
                return;
            }

            // SingleOrDefault throws if more than one registered account has the brain's
            // AccountId, and it returns null when none match.
            if (DataSyncing.Sync.Instance.Accounts.SingleOrDefault(account => account.Id == caller.AccountId) != null)
            {
                caller.StartSync(false, false, null);
                return;
            }

            // Being reached here means the brain has no matching account, and with zero enabled
            // accounts there is nothing for the dialog to offer.
            if (DataSyncing.Sync.Instance.Accounts.Count(account => account.IsEnabled) == 0)
            {
                MessageWrapper.ShowMessage(TranslationX.GetString("", 0, false), TranslationX.GetString("ÝÉÆÂÚÛí\u0099¨¶¼È£\u009Bº`i~mqRlBZ+%152\0", 1, false));
                return;
            }

            SelectAccountDialog dialog = new SelectAccountDialog(caller.Id);
            dialog.Run(WelreLioGui.Instance.MainWindowX);
            // A dialog closed without a choice leaves SelectedAccount null, so nothing is assigned
            // or started.
            if (dialog.SelectedAccount != null)
            {
                DataSyncing.Sync.Instance.AssignAccount(caller.SyncSide, dialog.SelectedAccount);
                // In standalone mode the brain list records the new account, and caller is
                // replaced by LastChangedBrain, so StartSync runs on the updated brain object.
                if (Ixlerio.Instance.IsStandalone)
                {
                    WelreLioGui.Instance.BrainList.ChangeAccount(caller.Id, dialog.SelectedAccount.Id);
                    caller = WelreLioGui.Instance.BrainList.LastChangedBrain;
                }
                caller.StartSync(false, false, null);
            }
        }
        #endregion
    }
}
