/*
 * Builds a fixed-size panel with centered, wrapped HTML text above a centered link. Clicking the
 * link has the shell controller run the help command for the public brains topic instead of
 * opening a URL.
 */
namespace WelreLio.Desktop
{
    using Xwt;

    public class AboutLabel : VBox
    {
        public AboutLabel(ShellController controller)
        {
            this.HeightRequest = 170;
            this.WidthRequest = 400;

            var htmlLabel = new HtmlLabel(
                WelreLio.Localizations.LocalizedStrings.GetString(Decode("", ""), 0, false)) { Wrap = WrapMode.Word, TextAlignment = Alignment.Center };
            
            // The link text is a localized string looked up under a decoded key; MarginTop sets it
            // apart from the text above.
            var linkLabel = new LinkLabel(WelreLio.Localizations.LocalizedStrings.GetString(Decode("", "û\u00078\u00ADFÒ9çHBDµÃ¢"), 0, false)) { HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10};
            linkLabel.NavigateToUrl += (sender, e) =>
                {
                    controller.Execute<OpenHelpCommand>(HelpTopic.PublicBrains);
                };

            this.PackStart(htmlLabel, false);
            // The text is packed without expand and the link with expand, so spare height goes to
            // the link row.
            this.PackStart(linkLabel, true);
        }

        /// <summary>
        /// Same scrambling as the dialog's Decode: character i is XORed with (sum of the first four
        /// password characters + 7·i) mod 255.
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
