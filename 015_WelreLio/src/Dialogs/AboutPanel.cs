using Xwt;
using WelreLio.Localizations;

namespace WelreLio.Dialogs
{
    /// <summary>
    /// Painel que exibe uma descrição centralizada e um link.
    /// </summary>
    public class AboutPanel : VBox
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="AboutPanel"/>.
        /// Configura a interface com a descrição e o link.
        /// </summary>
        /// <param name="dispatcher">Despachante de comandos usado ao clicar no link.</param>
        public AboutPanel(CommandDispatcher dispatcher)
        {
            HeightRequest = 170;
            WidthRequest = 400;

            var descriptionLabel = new TextLabel(Localizer.GetText(DecodeText("´^\té\u0018\u0004+:\u0017#a÷", "ìÍ\u000DJ"), 0, false))
            {
                Wrap = WrapMode.Word,
                TextAlignment = Alignment.Center
            };

            var linkLabel = new LinkLabel(Localizer.GetText(DecodeText("·\u0093ce\u007Fp0iCTS/f\u00039:\r\u0005", "o\u0087ô\u0008!³"), 0, false));
            linkLabel.HorizontalPlacement = WidgetPlacement.Center;
            linkLabel.MarginTop = 10;
            linkLabel.NavigateToUrl += (sender, args) =>
            {
                dispatcher.Dispatch<OpenLinkCommand>(LinkTargets.Website);
            };

            PackStart(descriptionLabel, false);
            PackStart(linkLabel, true);
        }

        private static string DecodeText(string text, string key)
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
