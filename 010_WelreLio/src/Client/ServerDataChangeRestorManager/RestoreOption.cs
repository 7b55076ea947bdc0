/*
 * Base for a restore action that subclasses define through Title and OnExecute. Execute runs
 * OnExecute at most once per instance, and any later call raises a localized alert through the
 * NotificationManager instead.
 */
using WelreLio.Core;

namespace WelreLio.Client.ServerDataChangeRestorManager
{
    public abstract class RestoreOption
    {
        private bool executed;
        private readonly NotificationManager messenger;
        public abstract string Title { get; }

        protected abstract void OnExecute();

        public RestoreOption(NotificationManager messenger)
        {
            this.messenger = messenger;
        }

        public void Execute()
        {
            if (executed)
            {
                messenger.RaiseAlert(Localization.GetText(Unscramble("", "¹ÞtE\u0084å|p"), 0, false), Localization.GetText(Unscramble("7\u001BõéÆøéÁÌÀÐ´¾à\u0094¿\u0097\u0083\u009E\u0096Ak|p}GSa]M \"&6\u0007\r4\u0012\ræþúêÕÁÀØ", "Îï\u001D\u0097ÅÇ²,cR"), 0, false));
                return;
            }
            // The flag is set before OnExecute runs, so an exception thrown from it still blocks
            // later attempts.
            executed = true;
            OnExecute();
        }

        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            return new string(chars);
        }
    }
}
