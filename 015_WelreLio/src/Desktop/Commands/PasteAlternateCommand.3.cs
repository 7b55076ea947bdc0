/*
 * Pastes alternate text into the topic being edited, routing the paste to an open alternate-text
 * window if there is one and to the application controller otherwise. Its label and work ID are
 * built at runtime by DecodeString.
 */
namespace WelreLio.Desktop.Commands
{
    [SystemCommand("Edit.PasteAlternate")]
    public class PasteAlternateCommand : CommandBase
    {
        public override bool IsVisible(CommandParameters parameters)
        {
            if (ActiveEditor == null) return false;
            return ActiveEditor.IsEditingTopic;
        }

        public override bool IsEnabled(CommandParameters parameters)
        {
            // Building on IsVisible means the command is never enabled while hidden.
            return IsVisible(parameters) &&
                HasAlternateText &&
                !TopicEditor.IsEditingAlternateText;
        }

        public override string Label => DecodeString("{P+ 55\u0006G5\u0013\u0017ñ¢ÃûÒÜÊ÷Ñ°®\u00A0·\u0081\u0093\u008B", "Ø§eRE\u000B£à");

        public override string WorkId
        {
            get
            {
                if (DesktopApp.Current.UsesAlternateWorkId) return DecodeString(
                        "ú\u0083|\u008a\ufdd5\ufe83\ufbae\ufef2\ufcaf\ufa40\ufef8\ufd04", "Î´Ä\"5pºl6A\n");
                else return DecodeString(
                    "ûý\u0081«ë\ub87d\ufa7a\ufc83\ud11c\u0b7d\u001f\ue783>.:", "ED1¶µ5æ");
            }
        }

        protected override void Run(CommandParameters parameters)
        {
            AlternateTextWindow? window = ActiveAlternateTextWindow;
            // A closed or missing window falls back to the controller.
            if (window != null && window.IsOpen)
            {
                window.PasteFromClipboard();
            }
            else DesktopApp.Controller.PasteAlternate();
        }

        private static string DecodeString(
    string s, string p)
        {
            // The seed is the sum of p's first four characters, so p needs at least four, and the
            // cast wraps the sum to 16 bits.
            char fStart = (char)(p[0] + p[1] + p[2] + p[3]);
            char[] c = s.ToCharArray();
            for(int i = 0; i < c.Length; i++)
            {
                // Each character is XORed with (seed + 7i) mod 255. For example, seed 10 at i = 2
                // gives key 24.
                c[i] = (char)(c[i] ^ ((fStart + (i * 7)) % 255));
            }
            return new string(c);
        }
    }
}
