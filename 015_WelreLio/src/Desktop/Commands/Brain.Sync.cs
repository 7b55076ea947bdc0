/*
 * Starts syncing a brain from a menu command that is enabled while a brain is open and not already
 * syncing. Synchronize works in a fixed order. It closes popups, then warns and stops when a brain
 * in any mode other than NotSynced is offline. It asks for confirmation for unsynced or paused
 * brains. Last, it syncs against an already linked cloud brain, or lets the user pick one, links
 * it and then syncs. Synchronize is public and static and takes the brain as a parameter.
 */
using System;
using System.Linq;
using WelreLio.Common;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands
{
    [CommandDescription("Brain.Sync")]
    public class SyncCommand : CommandBase
    {
        protected override void Execute(CommandContext context)
        {
            Synchronize(CommandBase.BrainWindow.Brain);
        }

        public override bool IsEnabled(CommandContext context)
        {
            return CommandBase.HasOpenBrain && !App.SyncManager.IsSyncing(CommandBase.BrainWindow.Brain);
        }

        public static void Synchronize(Brain brain)
        {
            MainUi.ClosePopups(false);
            // An offline NotSynced brain is not stopped here and goes on to the confirmation;
            // brains in other modes get a warning notification that carries the brain id and its
            // server id.
            if (brain.CollaborationMode != CollaborationMode.NotSynced && !App.IsOnline)
            {
                string message = Localization.GetText(Decode("\u00AD\u007Fcw5g[BXLk\u001C!52\r\u001D\0\u0014çîáËÅÖÛÜÎ¦®", "WøÁì¥Õ3"), 0, false);
                Guid brainId = brain.Id;
                SyncInfo syncInfo = brain.SyncInfo;
                Notification notification = Notification.Create(message, brainId, syncInfo.ServerId, Notification.NotificationType.Warning, NotificationPriority.Normal);
                App.Dialogs.ShowNotification(notification);
                return;
            }

            // Synced brains go ahead without asking. NotSynced and SyncPaused brains go ahead only
            // when the returned choice equals the localized confirmation label. Any other mode
            // leaves proceed false and ends the method.
            bool proceed = false;
            if (brain.CollaborationMode == CollaborationMode.Synced) proceed = true;
            else if (brain.CollaborationMode == CollaborationMode.NotSynced) proceed = App.Dialogs.AskChoice(Localization.GetText(Decode("\u000F;8\u000C\u0008\t[/úäò¶ÍÃÀÛÏ§\u008B¢¶·\u008B", "âmI±?ªÄ"), 0, false), Localization.GetText(Decode("", "\u0083V\u0006¢Ì\u0082ývùGÜ\u001B4î"), 1, false), new[] { Localization.GetText(Decode("\u000C (\u0017\u0005\u001FV;éúú÷ÍÈÔ", ""), 0, false), Localization.GetText(Decode("sMK2\":u!\u0008\u001E\u0014\u001Bé", "_\nQv\u00A0ºÈ"), 0, false) }) == Localization.GetText(Decode("", "¿ý¾(Á"), 0, false);
            else if (brain.CollaborationMode == CollaborationMode.SyncPaused) proceed = App.Dialogs.AskChoice(Localization.GetText(Decode("âÄÕ×\u00AD®þ\u0084§\u008B\u008FÝ¶mjq{\\WMZT", "@L´eK"), 0, false), Localization.GetText(Decode("", "ïøY.¸è<²?+>\u0088"), 1, false), new[] { Localization.GetText(Decode("", "hj\tÑ8Dñ"), 0, false), Localization.GetText(Decode("", "¼$¬B\u0017r×\t¹¨m5mè"), 0, false) }) == Localization.GetText(Decode("YW]DXPk\u0019#6\u000E\t\u000B", "¤]?ÙAíÀLs"), 0, false);
            if (!proceed) return;
            // SingleOrDefault throws InvalidOperationException if more than one cloud brain has
            // the same CloudId; exactly one match starts the sync directly, with no picker.
            if (!(App.SyncSettings.CloudBrains.SingleOrDefault((cloudBrain) => cloudBrain.CloudId == brain.CloudBrainId) is null))
            {
                App.SyncManager.StartSync(brain, false, false, null);
                return;
            }

            // When no cloud brain accepts sync, the user gets a message and the picker is never
            // shown.
            if (App.SyncSettings.CloudBrains.Count((cloudBrain) => cloudBrain.CanSyncTo) == 0)
            {
                App.Dialogs.ShowMessage(Localization.GetText(Decode("\t=:\u000E\u0006\u0017Y-üâð´ïÇîÕÞ«¾¼\u00AD¡\u0091\u008F\u009C\u0090ei~|", "ú½\u009EõÐ\u000E^"), 0, false), Localization.GetText(Decode("ÒôÅÇÝÞî\u0094·»¿Í¤\u009E¹cda`rWkGYV*,67\u0007", ""), 1, false));
                return;
            }

            var picker = new CloudBrainPickerDialog(brain.Id);
            picker.ShowModal(CommandBase.ParentWindow);
            if (!(picker.SelectedBrain is null))
            {
                App.SyncSettings.Associate(brain.SyncInfo, picker.SelectedBrain);
                // With a brain open, the window cache is rebound to the chosen cloud id and brain
                // is replaced by the cache's brain, so the sync runs on that object; otherwise the
                // original brain is synced.
                if (CommandBase.HasOpenBrain)
                {
                    CommandBase.BrainWindow.Cache.Rebind(brain.Id, picker.SelectedBrain.CloudId);
                    brain = CommandBase.BrainWindow.Cache.Brain;
                }

                App.SyncManager.StartSync(brain, false, false, null);
            }
        }

        /// <summary>
        /// seed is the 16-bit sum of key[0] to key[3], and character i is XORed with (seed + 7 * i)
        /// % 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
