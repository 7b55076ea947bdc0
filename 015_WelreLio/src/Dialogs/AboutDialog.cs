using Xwt;
using WelreLio.Analytics;
using WelreLio.Localizations;
using WelreLio.Logging;
using WelreLio.Services;

namespace WelreLio.Dialogs
{
    /// <summary>
    /// Diálogo informativo que, ao ser confirmado, fecha e registra a versão da aplicação.
    /// </summary>
    public class AboutDialog : DialogBase
    {
        private VersionService versionService;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="AboutDialog"/>.
        /// </summary>
        /// <param name="versionService">Serviço que fornece a versão da aplicação.</param>
        public AboutDialog(VersionService versionService)
        {
            this.versionService = versionService;
            BuildLayout();
        }

        /// <summary>
        /// Configura a interface do diálogo.
        /// </summary>
        private void BuildLayout()
        {
            Title = Localizer.GetText(DecodeText("{e·\u008A¢ÕÉÏÙÄõôãÐáâá\0", "êË}\u009EN"), 0, false);
            Width = 600;

            var messageLabel = new TextLabel(Localizer.GetText(DecodeText("{e·\u008A¢ÕÉÏÙÄõôãÐáâá\0", "êË}\u009EN"), 0, false))
                {
                    Wrap = WrapMode.Word
                };

            VBox contentBox = new VBox();
            Content = contentBox;

            contentBox.PackStart(messageLabel);

            AddAcceptButton(() =>
            {
                OnConfirm();
            });

            FinalizeButtons();
        }

        /// <summary>
        /// Fecha o diálogo e registra a versão da aplicação.
        /// </summary>
        private void OnConfirm()
        {
            versionService.GetVersion(out int major, out int minor);
            Close();
            UsageTracker.Instance.TrackEvent(
                Localizer.GetText(DecodeText("ü\u00A0¯\u009C¶\u0094\u0082\u009D·³IO{xLHI\u001Bh*>==", ""), 0, false),
                Localizer.GetText(DecodeText("v1.73", "\u0081_ÛáèÈ"), new string[]
                {
                    major.ToString(DecodeText("rs", "Åu¢^P\u0005\u00AD>ç")),
                    minor.ToString(DecodeText("¨Ý", "ÀõîA\"\u000E\u000BQ"))
                }));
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

        private static readonly ILogger Log = LogManager.GetLogger(DecodeText("U`jToEB\\\u0017\u0004\"=>(\u000C\u001A_9\u001BâÃûïÇÚòøó\u0081¥²¶\u008E\u008F", ""));
    }
}
