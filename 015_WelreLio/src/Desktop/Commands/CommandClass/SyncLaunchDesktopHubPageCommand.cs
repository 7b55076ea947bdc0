/*
 * Takes a brain toward synchronization and reopens it against a server brain. ExecuteCommand
 * passes the current brain's info to Launch2, which is public and static, so any BrainInfo can go
 * through the same flow. Launch2 hides popups and handles a user who is not signed in. It then
 * asks for confirmation in pending and local modes. Finally it reopens the brain if the catalog
 * already has its server id, shows an error if no entry is available, or lets the user pick a
 * target, assigns it and reopens.
 */
using System;
using System.Linq;
using WelreLio.Common;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands.CommandClass
{
    [CommandRelation("Brain.Sync")]
    public class SyncLaunchDesktopHubPageCommand : NavigationGenericCommand
    {
        protected override void ExecuteCommand(CommandArgumentZoneArray args)
        {
            Launch2(((Brain)CurrentBrain).Info);
        }

        public override bool MatchesArguments(CommandArgumentZoneArray sourceArguments)
        {
            // The command is offered only while a brain is open and the launcher does not report
            // its info as executable.
            return IsBrainOpen && !BrainGlobal.Launcher.IsExecutable(((Brain)CurrentBrain).Info);
        }

        public static void Launch2(BrainInfo info)
        {
            DesktopWindow.HidePopups(false);

            // A pending brain skips this sign-in check. Any other mode without sign-in only
            // records a change and returns, with no prompt.
            if (info.SyncMode != SynchronizationMode.PENDING && !BrainGlobal.IsSignedIn)
            {
                string description = Localization.GetText(Decrypt("ÄçËÏ\u009Dÿ³º\u00A0¤ó´\u0099\u009Dªdzy\u007F~AX`\\12''9\u0007", "¤èg¢\u009Ed#"), 0, false);
                var change = ChangeTransaction.CreateChange(description, info.Id, info.Account.AccountId,
                    ChangeTransaction.OperationType.CREATE, ChangeScope.Default);
                BrainGlobal.Services.AddChange(change);
                return;
            }

            // Because confirmed starts false, a mode other than SYNCED, PENDING or LOCAL reaches
            // the return below without any prompt.
            bool confirmed = false;
            if (info.SyncMode == SynchronizationMode.SYNCED)
            {
                confirmed = true;
            }
            else if (info.SyncMode == SynchronizationMode.PENDING)
            {
                // The answer counts only when the returned button text equals the localized text
                // on the right side of the comparison. Any other choice, including dismissing the
                // dialog, leaves confirmed false.
                confirmed = BrainGlobal.Services.AskQuestion(
                    Localization.GetText(Decrypt("äÎÏÙÓ¤ä\u0082¡±\u0085Ã¦\u009Enee}]TL]U", "êY½\u009E\u0013"), 0, false),
                    Localization.GetText(Decrypt("sW$ <=O;\u0016\u0018\u001EªÙ÷ôÏÓË÷Î¢£¿", ""), 1, false),
                    new string[]
                    {
                        Localization.GetText(Decrypt("ÀüäãñË\u0082÷Õ¶¦£¹¼\u0080", "acíÏsâ\u00976"), 0, false),
                        Localization.GetText(Decrypt("ÄøàïÍÇ\u009Eôß«¯¶¶", "¸\u0082\u001C/dÏæ"), 0, false)
                    }) == Localization.GetText(Decrypt("x4<;93J/\u001D\u000Eîëáôø", "Ú¢àÛ\u0084qãèg"), 0, false);
            }
            else if (info.SyncMode == SynchronizationMode.LOCAL)
            {
                // A local brain uses the same question-and-compare pattern, with its own title,
                // message and button texts.
                confirmed = BrainGlobal.Services.AskQuestion(
                    Localization.GetText(Decrypt("\u0014>?\t\u0003\u0014TÒñáõ³èÄÑØ¬\u0085¼´µ\u008D", ""), 0, false),
                    Localization.GetText(Decrypt("¿jk}wx\u0008~MU!g\u001C8=\u0004\01\u0008àáá", "¨\u001D»zg÷·"), 1, false),
                    new string[]
                    {
                        Localization.GetText(Decrypt("2\u0002\nñãý´ôØÃÙÜ\u00A0", "y°ÕpB\u0003í"), 0, false),
                        Localization.GetText(Decrypt("", "ã\u00902\u0080ûúO"), 0, false)
                    }) == Localization.GetText(Decrypt("ºuszzr\r\u007FATP')", ""), 0, false);
            }

            if (!confirmed)
                return;

            // SingleOrDefault throws if two catalog entries share the server id. With exactly one
            // match, the brain is reopened directly and target selection is skipped.
            if (BrainGlobal.BrainCatalog.Entries.SingleOrDefault(e => e.ServerId == info.ServerId) != null)
            {
                BrainGlobal.Launcher.OpenBrain(info, false, false, null);
                return;
            }

            // Reached only when no entry matches the server id. If no entry is available there is
            // nothing to choose from, so an error is shown instead of the dialog.
            if (BrainGlobal.BrainCatalog.Entries.Count(e => e.IsAvailable) == 0)
            {
                BrainGlobal.Services.ShowError(
                    Localization.GetText(Decrypt(";ïìøôÅ\u0087ãÎÐ¦â\u009Dµ\u00A0\u008B\u008C\u0099\u0088kxRl@ACW_(.", "\u00A0By#ö#v~Ý©"), 0, false),
                    Localization.GetText(Decrypt("¬\u0086\u0097\u0091jk=IXFL\u0018s+\n1:\u000F\u0012\0\u0001=õëøôþÄÁÑ", ""), 1, false));
                return;
            }

            // After Run returns, a null SelectedEntry means nothing was chosen, and the method
            // ends without opening anything.
            var dialog = new SyncTargetDialog(info.Id);
            dialog.Run(ParentWindow);
            if (dialog.SelectedEntry != null)
            {
                BrainGlobal.BrainCatalog.Assign(info.Account, dialog.SelectedEntry);
                // When a brain is open, its sync state is attached to the chosen server id. info
                // is then replaced by the sync state's BrainInfo, so OpenBrain receives the
                // updated record.
                if (IsBrainOpen)
                {
                    ((Brain)CurrentBrain).SyncState.Attach(info.Id, dialog.SelectedEntry.ServerId);
                    info = ((Brain)CurrentBrain).SyncState.BrainInfo;
                }
                BrainGlobal.Launcher.OpenBrain(info, false, false, null);
            }
        }

        /// <summary>
        /// Applies the same per-character XOR mask, (seed + 7i) % 255, where the seed comes from
        /// the first four key characters.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
