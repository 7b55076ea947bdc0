/*
 * Runs the upgrade prompt, which is shown and available only while the app is not Pro-licensed. It
 * derives from the note-generation base, but its run only posts a localized status message. Its
 * GenerateNoteAsync does nothing, so no note content is produced.
 */
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Actions;
using WelreLio.Desktop;
using WelreLio.Services;
namespace WelreLio.Desktop.ActionDeclarations
{
    [Id("Notes.UpgradeToPro")]
    public class ActionDeclarationNotesUpgradeToPro : NoteGenerationActionDeclaration
    {
        /// <summary>
        /// Replaces the base check completely, so none of the notes-pane, AI or generation
        /// conditions apply to this action.
        /// </summary>
        public override bool IsAvailable(VisualMode visualMode)
        {
            return !AppHost.IsProLicensed;
        }

        public override bool IsShown(VisualMode visualMode)
        {
            return !AppHost.IsProLicensed;
        }

        protected override void RunInMode(VisualMode visualMode)
        {
            // Both parts of the message are localized texts looked up from encoded keys, with
            // indices 0 and 1.
            AppHost.StatusCenter.ShowMessage(Localizer.GetText(Decode("¿smjSyM_[V.i\u001B%;\u0011\u000B\u0015\u001D+éÝæô", "¬2\u0005\u0016át^3_"), 0, false), Localizer.GetText(Decode("UrIFSW$i\0:(\u0006\u0019_-\u000FáÿõÿÇýßçÌª", "a~äQ\n55x"), 1, false));
        }

        /// <summary>
        /// The empty body completes at once, so nothing is generated if this method is reached.
        /// </summary>
        protected override async Task GenerateNoteAsync(ActionArgument argument, string prompt, CancellationToken cancellationToken, SynchronizationContext context, StatusNotification notification = null)
        {
        }

        /// <summary>
        /// Uses the same routine as the other actions: it XORs each character with (sum of the
        /// key's first four characters + 7i) mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            int num = key[0] + key[1] + key[2] + key[3];
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((uint)(num + i * 7) % 255u));
            }
            return new string(array);
        }
    }
}
