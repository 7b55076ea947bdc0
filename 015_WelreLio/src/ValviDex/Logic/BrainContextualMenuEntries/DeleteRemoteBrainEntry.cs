/*
 * Offers a menu command that deletes a remote brain after the user confirms in a dialog. When the
 * current user can edit, the dialog opens at once. Otherwise a background task fetches the brain
 * from its remote client and checks whether the brain's accessor is listed as owner. It then
 * returns to the application thread to either open the dialog or show an error. The brain is
 * deleted only if the dialog returns one specific localized result, and a successful delete
 * reloads the brain list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.BrainModel;
using WelreLio.Core;
using WelreLio.Core.Remote;
using WelreLio.Core.Sharing;
using WelreLio.Core.Sharing.Models;
using ValviDex.Brains;
using Xwt;

namespace ValviDex.Logic.BrainContextualMenuEntries
{
    [BrainContextualMenuEntryMetadata("Brain.DeleteRemoteBrain")]
    public class DeleteRemoteBrainEntry : BrainContextualMenuEntry
    {
        protected override void Execute(MenuEntryContext context)
        {
            // Captured in a local so the background task and the callback on the application
            // thread both act on the same brain, even if Brain changes in the meantime.
            var brainItem = Brain;

            if (CanEdit)
            {
                DeleteBrain(brainItem);
                return;
            }

            // The ownership check waits on a remote call, so it runs off the application thread to
            // keep the UI responsive.
            Task.Run(() =>
            {
                bool hasAccess = IsOwner(brainItem);

                // Dialogs must be shown on the application thread, so the ownership result is
                // passed back here before anything is displayed.
                Application.ExecuteOnApplicationThread(() =>
                {
                    if (hasAccess)
                    {
                        DeleteBrain(brainItem);
                        return;
                    }

                    Services.Dialogs.ShowError(Localizer.GetText(DecodeString("", "/Ç\t´5!×®\u0082V\u0007"), 0, false), Localizer.GetText(DecodeString("8êëý÷ø\u0088éÑ×§½µ\u0095¬\u0084\u0085\u009DÔCm}~pL_GH < $\u001C\u0007\u0008\u0017\nóÕëäéÊØÔÜë©\u0089±·\u0087\u009D\u0095¥\u009Bkb`~`[Q^P", ""), 0, false));
                }, true);
            });
        }

        /// <summary>
        /// Returns true only when the remote fetch succeeds and exactly one accessor entry has this
        /// brain's AccessorId with Owner access; a failed fetch or no matching entry gives false.
        /// It blocks on .Result, so it must be called off the application thread.
        /// </summary>
        private bool IsOwner(BrainInfo brain)
        {
            var accessorId = brain.AccessorId;

            var remoteBrain = Services.BrainServices.GetRemoteClient(brain.AccessorId).GetBrainAsync(brain.BrainId).Result;
            if (((ResultOrException<RemoteBrain>)remoteBrain).HasFailed())
            {
                return false;
            }

            // The accessors are serialized and read back as RemoteBrainUser objects so they can be
            // searched by AccessorId. SingleOrDefault throws if two entries share the same id.
            var accessor = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RemoteBrainUser>>(Newtonsoft.Json.JsonConvert.SerializeObject(remoteBrain.BrainAccessors))
                .SingleOrDefault(user =>
                {
                    return user.AccessorId == accessorId;
                });

            return accessor != null && accessor.AccessType == RemoteBrainUserAccessType.Owner;
        }

        private void DeleteBrain(BrainInfo brain)
        {
            DeleteBrainDialog
                request = new DeleteBrainDialog(brain.Name, true);

            // Deletion goes ahead only when the dialog result equals this localized text; any
            // other result, such as closing the dialog, leaves the brain untouched.
            if (request.Run(ContextualMenuEntry.MainWindow) == Localizer.GetText(DecodeString("C}{brJ\u0005v\\,\":0", "=rkåÚsD"), 0, false))
            {
                var result = Services.BrainServices.GetRemoteClient(brain.AccessorId).DeleteBrain(brain.BrainId);
                // On success the brain list is reloaded so the deleted brain disappears. On
                // failure only the first entry of result.Errors is shown to the user.
                if (((ResultOrException<DeleteBrainResult>)result).IsSuccessful())
                {
                    DesktopApp.Current.ReloadBrains(false);

                    return;
                }

                Services.Dialogs.ShowError(Localizer.GetText(DecodeString("ÆàñûñÂ\u0082÷ß\u00AD\u00AD»³\u009F\u0096\u008A\u009B\u0097/\\fbqAyWT/3+", ""), 0, false), Localizer.GetText(DecodeString("ÅáîúòÃ\u0085öÜ¬¢º°\u009E\u0091\u008B\u0098\u0096.Ao|pFNeW{#!1/\u0007;\u0015\u001A\u0011ñéÑèÀÁÁ", "¤ÉRÀ\u000FsJÍ;6Ã\rò\u0089\u0010å"), result.Errors[0]));
            }
        }

        public override bool IsVisible(MenuEntryContext context)
        {
            // Visible for remote brains, and for synced brains only when they can be edited; local
            // brains never show this entry.
            return HasBrain && (Brain.Location == BrainLocation.Remote || Brain.Location == BrainLocation.Synced && CanEdit);
        }

        public override bool SupportsMultiSelection
        {
            get
            {
                return false;
            }
        }

        public override bool ShowsInToolbar
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Sums the first four characters of key into one value, then XORs the character at index i
        /// with (sum + 7*i) % 255. For example, a sum of 300 gives 45 at index 0 and 52 at index 1.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (num + i * 7) % 255);
            }

            return new string(array);
        }
    }
}
