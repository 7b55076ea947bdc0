/*
 * Copies the web address of the active thought to the clipboard. It is shown only when server
 * features are enabled, and usable only in the OnlyPublicData or HideData security modes. The
 * address is fetched from the brain's server sync client inside an async void handler, so the
 * try/catch is where failures surface. A result, or the lack of one, is reported as an info
 * notification, and an exception as an error notification carrying its message.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Net;
using WelreLio.Data;
using Xwt;

namespace WelreLio.Menus.Thought
{
    [Menu("Edit.CopyWebThoughtURL")]
    public class CopyWebThoughtURLMenu : BrainCommandHandlerBase
    {
        public override bool CanUse(ThoughtSelectionContext a)
        {
            // Checked first, so CurrentBrain.ServerSync is not read while the server is off.
            if (!IsServerEnabled)
                return false;
            if (CurrentBrain.ServerSync.SecurityMode == BrainSecurityMode.OnlyPublicData || CurrentBrain.ServerSync.SecurityMode == BrainSecurityMode.HideData)
                return true;
            return false;
        }

        public override bool IsVisible(ThoughtSelectionContext m)
        {
            return IsServerEnabled;
        }

        protected override async void OnExecute(ThoughtSelectionContext mdl)
        {
            try
            {
                // Captured before the await, so the request uses the thought that was active when
                // the command ran.
                var thought = ActiveThought;
                ServiceResult<string> basePathResult = await CurrentBrain.ServerSync.Client.GetBasePathAsync(CurrentBrain.BrainId, new Guid?(thought.Id), UriBasePathStyle.WebThought);
                string str;
                // A null Item means no address came back; the clipboard is left unchanged and a
                // different message is shown.
                if (basePathResult.Item != null)
                {
                    Clipboard.SetText(basePathResult.Item);
                    // The thought's name is passed as the format argument of the message.
                    str = Bundle.GetString(DecodeString("·gzcvy@\u0002v^(<a\u00152\u0014\u0012&\u0011ïòéýèæØÃ×Í", ""), new string[] { ActiveThought.Name });
                }
                else
                    str = Bundle.GetString(DecodeString("\u0008) )\0\u000F\nX8àâæ·ãÈÞÌë¦¨\u0085°°\u0093\u008A\u009C\u008FVX]^~OA", "S«2\u0014/Î\u0010"), 0, false);
                UserNotification notification = UserNotification.Create(str, CurrentBrain.BrainId, CurrentBrain.ServerSync.AccountId, UserNotification.Kind.Info, NotificationDuration.Default);
                BrainAPP.Notifications.Show(notification);
            }
            catch (Exception ex)
            {
                // The exception's message is shown as detail next to the resource text.
                BrainAPP.Notifications.ShowError(Bundle.GetString(DecodeString("·gzcvy@\u0002v^(<a\u00152\u0014\u0012&\u0011ïòéýèæØÃ×Í", ""), 0, false), ex.Message);
            }
        }

        /// <summary>
        /// Each char is XORed with (seed + 7 * index) mod 255, where seed is the sum of the first
        /// four key characters.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char) ((int) key[0] + ((int) key[1] + ((int) key[2] + (int) key[3])));
            var charArray = text.ToCharArray();
            for (var index = 0; index < charArray.Length; ++index)
                charArray[index] = (char) ((uint) charArray[index] ^ ((uint) seed + (uint) index * 7U) % (uint) byte.MaxValue);
            return new string(charArray);
        }
    }
}
