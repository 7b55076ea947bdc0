/*
 * Menu entry that is shown and available only while the product is not Pro. Choosing it shows a
 * message whose title and body are localized from text decoded by Unscramble. It derives from
 * GenerateSectionCommand but is driven by RunFromMenu rather than by the generation flow.
 */
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.CoreUi;

namespace WelreLio.Commands.Notes
{
    [Command("Notes.UpgradeToPro")]
    public class UpgradeToPro : GenerateSectionCommand
    {
        /// <summary>
        /// Replaces the base check entirely, so none of the AI or editor conditions apply and only
        /// the Pro flag decides.
        /// </summary>
        public override bool IsAvailable(MenuWindow window)
        {
            return !AssemblyState.IsPro;
        }

        public override bool ShowForSpecificMenu(MenuWindow window)
        {
            return !AssemblyState.IsPro;
        }

        protected override void RunFromMenu(MenuWindow window)
        {
            AssemblyState.Nb.ShowMessage(
                Localizer.GetText(Unscramble("", ">ë´hL\u0013¼¤\u0002¾(¨·"), 0, false),
                Localizer.GetText(Unscramble("ÜÉÀÙÚ¬\u00ADþ\u0099±\u0091\u0089\u0080ÔWywe\u007FAIgU\u0011: ", ""), 1, false)
            );
        }

        protected override async Task GenerateSection(TextAssistant parent, string prompt, CancellationToken cancellationToken, SynchronizationContext ui, OpenOperation? operation = null)
        {
        }

        /// <summary>
        /// A private copy of the XOR transform also found in GenerateSectionCommand and
        /// MarkdownReference.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char num = unchecked((char)(key[0] + key[1] + key[2] + key[3]));
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((num) + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
