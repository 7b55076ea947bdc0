/*
 * Offers a menu action that rewrites the selection, or the whole note, according to a free-text
 * instruction the user types into a prompt window. Execute opens that window centred on the mouse,
 * and OnInstructionEntered ignores a blank entry and otherwise calls StartRequest with the
 * instruction. The base class then calls ProcessAsync, which follows the same path as the
 * correction plugin. It reads the source text, selects everything when nothing is selected,
 * unlocks a locked starting paragraph and streams the model's reply over the selection on the
 * captured synchronization context. It differs in embedding the instruction in the user message
 * and in appending the text id after the source text.
 */
using Ixlerio;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Desktop.Controls;
using Xwt;

namespace WelreLio.Desktop.Plugins.Notes
{
    [PluginAttribute("Notes.Rewrite")]
    public class NotesRewritePlugin : ChatGPTPlugin
    {
        /// <summary>
        /// Requires the base check and non-blank plain text in the active note.
        /// </summary>
        public override bool ShouldAppearInMenu(EntityViewPanel panel)
        {
            return 
                base.ShouldAppearInMenu(panel) &&
                !string.IsNullOrWhiteSpace(Context.Notes.GetPlainText(Globals.ActiveContext.Note));
        }

        public override string GetDisplayString(EntityViewPanel _)
        {
            // Chooses between two localized labels according to whether the active editor has a
            // selection.
            if (!Globals.ActiveEditor.Selection.HasSelection)
            {
                return Rosetta.Lookup(Unscramble("¿kf\u007FxNC\0{S7/\"v\r\u0003\u001A\u0006\u0012öìÞøêÀ", "ª±u+À+ù"), 0, false);
            }
            else
            {
                return Rosetta.Lookup(Unscramble("mZQ.+?<q(\u0002\0\u001Eñ§Âòé×ÅÇß\u0092\u00AD£³¾\u0090\u0082\u009D\u0097", "G\u00ADOé!¯ð;äþ¡ø\u009CQ\u008C\u0097\\"), 0, false);
            }
        }
        public override string GetFailureReason(EntityViewPanel _)
        {
            if (!Globals.ActiveEditor.Selection.HasSelection)
            {
                return Rosetta.Lookup(Unscramble("", ""), 1, false);
            }
            return Rosetta.Lookup(Unscramble("k@[P%%6w.\u0008\u001A\u0010\u000F\u00ADØôïíÏÙÑè§¥µ´ª\u008C\u0083\u009D", "®Jv¸\u0086·\u0013ô>a"), 1, false);
        }
        /// <summary>
        /// Uses the same XOR scheme as the correction plugin: a seed equal to the sum of the key's
        /// first four chars, and a per-char mask of (seed + 7i) % 255.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public override string LocalizationName => Unscramble("]JA^[/,a\u00182\u0010\u000E\u0001WÒâùçõ×Ïÿ×Ë£", "íã»\u0090aè\u0083¤b£");
        public override void Execute(NoteContext context)
        {
            // Opens a multi-line prompt whose callback is OnInstructionEntered, so the request
            // starts only after the user submits text.
            TextPromptWindow prompt = new TextPromptWindow(App.MainView, OnInstructionEntered, PromptKind.MultiLine, 16d, "", Rosetta.Lookup(Unscramble("\u009B\u008F\u008C\u0098\u0094d$C}hTD@^\u000C&$2p5\0\u0012\u0019äààúùÁÙ", ""), 0, false), 1024);
            // Subtracting half the window's size puts its centre at the pointer. For example, with
            // the mouse at (500, 300) and a 400×200 window, the window's top-left corner goes to
            // (300, 200).
            Point location = Xwt.Desktop.MouseLocation;
            location.X -= prompt.Width / 2d;
            location.Y -= prompt.Height / 2d;
            prompt.Location = location;
            prompt.Show();
        }
        public void OnInstructionEntered(string instruction)
        {
            // A null, empty or whitespace-only instruction quietly cancels the action and sends no
            // request.
            if (string.IsNullOrWhiteSpace(instruction))
            {
                return;
            }
            StartRequest(Context, instruction, PanelControl);
        }

        /// <summary>
        /// Do the actual work of the plugin.  Streams completions from OpenAI and writes them into the note as they arrive.
        /// </summary>
        protected override async System.Threading.Tasks.Task ProcessAsync(NoteContext context, string instruction, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext synchronizationContext, EntityViewPanelControl? options = null)
        {
            // The selection and note text are captured before any SelectAll call, so the original
            // selection decides which text is sent.
            var selection = context.Editor.Selection;
            var hasSelection = context.Editor.Selection.HasSelection;
            var selectedText = context.Editor.Document.GetText(selection.Start, selection.End, false);
            var noteText = context.Notes.GetPlainText(context.Note);
            string sourceText = hasSelection ? selectedText : noteText;
            string id = await GetTextIdAsync(sourceText);
            // With no selection the whole note is selected, so ReplaceSelection overwrites the
            // entire note.
            if (!hasSelection)
            {
                context.SelectAll();
            }
            // Only the paragraph at the selection start is checked for a lock before the streamed
            // text is written.
            if (Globals.ActiveEditor.Document.IsLocked(Globals.ActiveEditor.Selection.Start.Paragraph)) {
                Globals.ActiveEditor.SetEditMode(EditMode.Editable);
            }
            string systemMessage = Unscramble("xGZ\u0016U%=7y\u0014\u000F\u000BU\tíãàíú\u0086ÌÖÒ®\u00A0¤®þ\u0091\u0083Ó\u0088g~b~j@\u000CG_9<o?3D\u001D\u0013\u000Béèûæ¼ÐÞÈÔÚµí£³\u008B\u0085\u0095×\u008Ethg~P_YYYe\u00012(\n\u000C\0\u0001\u0013¤íýëÍÆÚÁÕ\u00AD\u00ADÿ",
            "");
            // The user's instruction comes first and the text id comes last, after the source
            // text.
            string userMessage = Unscramble("_gcMM\u000FBRd\n\")\u000C\u001ETU^", "Ðs\u0088?-lµ*yu½û\u000B#") + instruction + Unscramble("º\u0095", "") + Unscramble(" 96(", "Z{Ú\\âm¥AD\u000C\u000Cñ\u008F·Ë") + Unscramble("", "VÜC¹\u0081¹wU`\u0081") + sourceText + Unscramble("\u0016", "èµW&S\u0013Èm·\u0019ó\u008DÓ") + Unscramble("3\u0008\u00019", "HP~\u0007\u000BÛÀ\u0097hu") + Unscramble(">\u0019\u0019âùô¸íÃÚÆÒ¶¬ð£¶\u0080Ì\u0080\u0095w{sr>QIKNa!!v)\u000C\u000ER\nðâíüúÊÏÕ\u0098Ì²´¸¾Â\u009E\u0098\u009E\u0092c-diGZUEH,\"4z\0\u0006\u0016V0åùùýÏÐÀ\u0095Ú¬¸¼¹«\u0092\u0084\u009A\u009C-*Hwj\u0006@AH6i\"2-\u0015\u0003\u001D\u001E¡í÷õñÑØÛÏ¥«·õµ\u008DÊ\u0085\u0090e'hzpOEFQQ!m8:\u000C\u000E\u0005\u0016\u0019à¶³", "") + id;
            float temperature = 0.7f;
            // The Gpt35Turbo setting maps to the 16k-context model id, and other settings resolve
            // through GetModelId.
            string model = OpenAIConfig.Current.Model == OpenAISettings.ModelChoice.Gpt35Turbo ? Models.Gpt_3_5_Turbo_16k : OpenAIService.GetModelId(OpenAIConfig.Current.Model);
            await Task.Run(async () =>
            {
                await foreach (var chunk in OpenAIService.StreamCompletions(systemMessage, userMessage, temperature, model))
                {
                    // The cancellation check runs once per received chunk. Edits already posted
                    // still apply, and the exception ends the background task.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Editor changes are marshalled through the captured synchronization context
                    // instead of being made on the thread-pool thread that reads the stream.
                    synchronizationContext.Post(
                       state =>
               {
                   context.Editor.ReplaceSelection(chunk, out _, true);
               }, null);
                }
            });
        }
    }
}
