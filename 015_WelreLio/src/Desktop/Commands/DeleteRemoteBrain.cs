/*
 * Deletes a remote brain after the user confirms, but only for a user who has admin rights or whom
 * the server lists as the brain's owner. Admins go straight to the confirmation dialog. Other
 * users start a background lookup of the brain's accessor list, and the result is posted back to
 * the UI thread, which either opens the dialog or shows a translated refusal message. Deletion
 * goes through the web client for the brain's user, and a successful delete refreshes the brain
 * launcher.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio.Brains;
using WelreLio.Client;
using WelreLio.Client.Models;
using WelreLio.Client.Models.Accessors;
using WelreLio.Client.WebApi;

namespace WelreLio.Desktop.Commands
{
    [CommandDescriptor("Brain.DeleteRemoteBrain")]
    public class DeleteRemoteBrain : CommandBase
    {

        protected override void RunInternal(BrainScreen brainScreen)
        {
            // Copied into a local so the admin path, the background task and the UI callback all
            // act on this one value instead of reading Brain again.
            var parentBrain = Brain;
            if (HasAdminRights)
            {
                DeleteInternal(parentBrain);
                return;
            }
            Task.Run(() =>
            {
                // Runs on a pool thread because the check waits on a web request; false covers
                // both a failed request and a non-owner.
                var deleteAllowed = VerifyDeleteAccessValidityAsync(parentBrain);
                // Dialogs must run on the UI thread, so the outcome is handled there.
                Xwt.Application.ExecuteOnApplicationThread(() =>
                {
                    if (deleteAllowed)
                    {
                        DeleteInternal(parentBrain);
                        return;
                    }
                    App.Dialogs.ShowMessage(Translation.Get(Unscramble("ÞÈÉÃÙÚê\u008F·µ\u0085\u0093\u008B·\u008Eeb|7tNZYY\u0011/<7+\u0003", "p\u0089¨÷epÔ}18"), 0, false), Translation.Get(Unscramble("\u00AD\u0099\u0096\u0092ij:_GEUC[\u0007>23\u000FF.\u0012\u0010íåûêÔÕÏÁÓ±\u008B²»º\u0095\u009E¦\u009Er\u007FxjzBy[\u007F'%5#;7\t\u001E\u0015õíÍäüÍÅ", "É¹\u0018NéÝ"), 0, false));
                }, true);
            });
        }

        private bool VerifyDeleteAccessValidityAsync(BrainInfo parentBrain)
        {
            // .Result blocks the calling thread until the accessor list arrives.
            var result = App.Sessions.GetWebClient(parentBrain.UserId).GetBrainAccessors(parentBrain.BrainId).Result;
            if (result.HasFailed())
            {
                return false;
            }
            // Round-trips through JSON to turn the response's accessors into a
            // List<BrainAccessor>.
            var list = JsonConvert.DeserializeObject<List<BrainAccessor>>(JsonConvert.SerializeObject(result.BrainAccessors));
            // Yields null when the user is not listed, and throws if the user is listed more than
            // once.
            var userAccessor = list.SingleOrDefault((BrainAccessor x) =>
            {
                return x.AccessorId == parentBrain.UserId;
            });
            // Only Owner access passes; ReadWrite or any other type returns false.
            return userAccessor != null && userAccessor.AccessType == AccessorType.Owner;
        }

        private void DeleteInternal(BrainInfo parentBrain)
        {
            var deleteBrain = new DeleteBrainDialog(parentBrain.BrainSummary, true);
            // Deletes only when the dialog returns the translated label it is compared against;
            // any other result does nothing.
            if (deleteBrain.Run(MenuCommand.MainWindow) == Translation.Get(Unscramble("#\u001D\u001B\u0002\u0012ê¥ÖüÌÂÚÐ", ""), 0, false))
            {
                var deleteBrainResponse = App.Sessions.GetWebClient(parentBrain.UserId).DeleteBrain(parentBrain.BrainId);
                if (deleteBrainResponse.Succeeded())
                {
                    BrainsOpener.Launcher.Refresh(false);
                    return;
                }
                // Only the first error string is used as the message's format argument.
                App.Dialogs.ShowMessage(Translation.Get(Unscramble("EanzrC\u0005v\\,\":0\u001E\u0011\u000B\u0018\u0016QÒäà÷ÇûÕÚÑ±©", "÷\u0098\u0012^D"), 0, false), Translation.Get(Unscramble("", "AªVç½\u0085,ø"), new string[]
                {
                    deleteBrainResponse.Errors[0]
                }));
            }
        }

        public override bool IsEnabledInternal(BrainScreen brainScreen)
        {
            // Owners qualify, and ReadWrite users qualify only with admin rights; ReadOnly users
            // never qualify.
            return RemoteBrainAccess && (Brain.AccessType == BrainAccessType.Owner || (Brain.AccessType == BrainAccessType.ReadWrite && HasAdminRights));
        }

        public override bool HideMenuCommand
        {
            get
            {
                return false;
            }
        }

        public override bool CommandAlwaysAvailable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// XORs each char with (seed + 7i) mod 255, where the seed is the sum of the key's first
        /// four chars, so applying it twice with the same key restores the text; a seed of 100
        /// gives masks 100, 107 and 114 for the first three chars.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
