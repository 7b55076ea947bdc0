/*
 * Shows a 600-wide dialog with wrapped, localized HTML text and a confirm button. Confirming reads
 * the host and local brain counts from the view model, closes the dialog and records an analytics
 * event that carries both counts. Every resource key and format string is stored scrambled and
 * unscrambled by Decode where it is used.
 */
namespace WelreLio.Desktop
{
    using Xwt;
    using ILogger = WelreLio.EventsPortable.Debug.ILogger;

    using WelreLio.EventsPortable;

    public class AboutDialog : BasicDialog
    {
        private readonly WelreLio.ViewModels.PublicBrainPageViewModel _viewModel;

        public AboutDialog(WelreLio.ViewModels.PublicBrainPageViewModel viewModel)
        {
            // The view model is assigned before InitComponent because the OK handler built there
            // reads it.
            this._viewModel = viewModel;

            this.InitComponent();
        }

        private void InitComponent()
        {
            this.Title = WelreLio.Localizations.LocalizedStrings.GetString(
                Decode("\0,+\u00182\u0010\u000E\u0001;ÏÊÊüýÏÅÖ\u0096ë¯¹¸¾", "\u001A³´¾`,dt"),
                0,
                false);
            this.Width = 600;

            var label = new HtmlLabel(
                WelreLio.Localizations.LocalizedStrings.GetString(
                    Decode(",\u0010\u001FÌæäòíçãþþ¨©£¹ºÊ¯\u0097\u008AbzffiMD\\", "»\u0017\u008D\r©åýÁp`6°"), 
                    0,
                    false)) { Wrap = WrapMode.Word };

            var vbox = new VBox();
            this.Content = vbox;
            vbox.PackStart(label);

            // The lambda given here is the only path into OkClicked.
            this.DecisionButtons(
                () =>
                    {
                        this.OkClicked();
                    });

            this.SetupEvents();
        }

        private void OkClicked()
        {
            int hostBrainCount, localBrainCount;
            // Both counts are read into locals before Close, so the event uses values taken while
            // the dialog was still open.
            this._viewModel.GetBrainCount(out hostBrainCount, out localBrainCount);

            this.Close();

            // The first argument is the localized event name; the second is a localized string
            // filled with the two counts, each formatted with its own decoded format string.
            Analytics.Instance.Record(
                WelreLio.Localizations.LocalizedStrings.GetString(
                    Decode("þ¢©\u009A´\u0096\u008C\u0083µ±KI}zNFW\u0019j,8??", ""), 
                    0,
                    false),
                WelreLio.Localizations.LocalizedStrings.GetString(
                    Decode("", "*:8/ýSïæU\u0004"), 
                    new [] { hostBrainCount.ToString(Decode("\\)", "]öJs¬AV\u0011n")), localBrainCount.ToString(Decode("\u001Fh", "×\u0018á\u007F\u0010SH²Ù´ôZ;P")) })); 
        }

        private static readonly ILogger _logger = WelreLio.EventsPortable.Debug.LoggerFactory.CreateLogger(
            Decode("\u0089\u008C\u008E°\u008B`aa8YAXYM/7`\u00148\u0007$\u001E\u000C\u001AõÏÛÖæÀÑÛÑ¢", "ÉñËVHÔ\u000En§ç"));

        /// <summary>
        /// XOR unscrambling: the base is the sum of the first four password characters, and
        /// character i is XORed with (base + 7·i) mod 255, so applying it twice returns the input.
        /// For a base of 250, index 0 uses 250, index 1 uses 2 and index 2 uses 9.
        /// </summary>
        private static string Decode(string encoded, string password)
        {
            char[] key = password.ToCharArray() ;
            char xorValue = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] tmp = encoded.ToCharArray();
            for (int i = 0; i < tmp.Length; i++)
            {
                tmp[i] = (char)(tmp[i] ^ (char)((xorValue + i * 7)% 255));
            }
            return new string(tmp);
        }
    }
}
