/*
 * Renames the chosen mind through a text input dialog. CanExecute requires a mind that is not open
 * and the CanRenameBrains permission, while IsVisible requires only a mind. When a non-blank name
 * comes back, a newly resolved Brain is opened on the mind, renamed and closed.
 */
using WelreLio.Data;
using WelreLio.UI;

namespace WelreLio.Desktop.AppActions
{
    [Action("Brain.RenameBrain")]
    public class RenameBrainAppAction: BrainAppAction
    {
        public override bool CanExecute(ActionContext actionContext)
        {
            return this.HasMind
                && !this.Mind.IsOpen
                && this.CanRenameBrains;
        }

        public override bool IsVisible(ActionContext context)
        {
            // Visible for any chosen mind, even when CanExecute rejects it.
            return this.HasMind;
        }

        protected override void Execute(ActionContext context)
        {
            var mind = this.Mind;

            // Stays null unless the dialog's callback assigns it.
            string name = null;

            // The current name is passed as the initial text, and 1024 as the fourth argument. The
            // lambda copies the entered value into the local name.
            TextInputDialog textBox = new(
                Localizer.GetText(Decode("]IFBZ[m\u001846>\u000B\u00086\tãàþ¹ÊÌØßß", "!RÀäß\u0085\u0008"), 0, false),
                Localizer.GetText(Decode("PrCE_P\u0010\u0006>6;\u0015\r-\u0004\u001Cíå¼ÛÒÆÇÛò¢§´", "\u0005\u0095~úè!ëØpzÛópð"), 0, false),
                mind.Name,
                1024,
                value => name = value, false);
            textBox.Run(AppAction.ParentWindow);
            // Null, empty or whitespace-only input leaves the brain untouched.
            if (!string.IsNullOrWhiteSpace(name))
            {
                // A fresh instance is resolved and closed again after Rename. CanExecute only
                // allows this when the mind is not open elsewhere.
                var brain = Platform.Services.Resolve<Brain>();
                brain.Open(mind, (string)null, false);
                brain.Rename(name);
                brain.Close(false);
            }
        }

        /// <summary>
        /// Same routine as the other actions: each character is XORed with the sum of the key's
        /// first four characters plus 7·i, mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
