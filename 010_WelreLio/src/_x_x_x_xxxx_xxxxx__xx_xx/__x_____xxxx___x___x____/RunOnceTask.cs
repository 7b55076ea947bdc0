/*
 * Runs a subclass's work at most once per instance: Run sets a private flag and calls OnRun, and
 * each later call sends a localized alert through the constructor's notification manager instead.
 */
namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____
{
    using WelreLio;

    public abstract class RunOnceTask
    {
        // Fields
        private bool _hasRun;
        private readonly global::WelreLio.Client.NotificationManager _reporter;

        // Properties
        public abstract string Name { get; }

        // Constructors
        public RunOnceTask(global::WelreLio.Client.NotificationManager reporter)
        {
            _reporter = reporter;
        }

        // Methods
        public void Run()
        {
            if (_hasRun)
            {
                _reporter.RaiseAlert(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString(@",»º¯¬ÖÔÁÃðû¥¸ÁíÅ\", "ºü\u00ADR"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("VxTFg[H&-#1+\u001FC5\u0018öàÿùßÉÞÖÛ¥±\u009F³¯\u0082\u0084\u0080\u0094dlKsnGY[I4.!;", "ãu1\u0087j\n\u0011/¥"), 0, false));
                return;
            }

            // Setting the flag before OnRun means a throwing OnRun still counts as run and will
            // not be retried by a later call.
            _hasRun = true;
            OnRun();
        }

        protected abstract void OnRun();

        private static string DecryptString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                // Each character is XORed with (seed + 7 * index) % 255, so a seed of 250 gives
                // masks 250, 2 and 9 for the first three characters; applying the same call twice
                // restores the text.
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
            }

            return new string(chars);
        }
    }
}
