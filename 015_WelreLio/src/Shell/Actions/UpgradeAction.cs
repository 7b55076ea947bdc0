/*
 * Starts an upgrade through the updater and relabels the action when one is available. DisplayName
 * then returns a text built by Unscramble from two constants, and otherwise the base name. Execute
 * calls Updater.StartUpgrade with no CanExecute override here.
 */
using System;
using WelreLio.Core;
using WelreLio.Client.Actions;
using WelreLio.Utilities;

namespace WelreLio.Shell.Actions
{
    [Action("Application.Upgrade")]
    public class UpgradeAction : BrainAction
    {
        /// <summary>
        /// Evaluated on every read, so the label follows AppState.IsUpgradeAvailable as it changes.
        /// </summary>
        public override string DisplayName =>
            AppState.IsUpgradeAvailable ?
            Unscramble("*\u001F\u001A\u0013äâ÷´àØßÚÔ§ª¦°\u008F\u0089À\u00A0\u008Ccys}EtKGJ*)4+", "î\u0089ì\u0004Î8s5B\u0010±ÀH@7D\u0013±")
            :
            base.DisplayName;

        protected override void Execute(ActionContext context)
        {
            Updater.StartUpgrade();
        }

        private static string Unscramble(string text, string key)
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
