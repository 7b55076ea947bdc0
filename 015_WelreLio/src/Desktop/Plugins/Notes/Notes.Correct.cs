/*
 * Offers a menu action that sends either the editor's selection or the whole note to an OpenAI
 * chat model and streams the reply back in place of that text. The menu entry shows only when the
 * base plugin allows it and the active note has non-blank plain text, and its label and failure
 * text depend on whether the editor has a selection. Execute hands off to StartRequest with no
 * instruction, and the base class then calls ProcessAsync. That method gathers the source text,
 * selects the whole note when nothing is selected, builds the prompts and writes each streamed
 * chunk over the selection on the captured synchronization context.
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
    [PluginAttribute("Notes.Correct")]
    public class NotesCorrectPlugin : ChatGPTPlugin
    {
        /// <summary>
        /// Hidden when the active note's plain text is null, empty or only whitespace, so a request
        /// never starts on a blank note.
        /// </summary>
        public override bool ShouldAppearInMenu(EntityViewPanel panel)
        {
            return
                base.ShouldAppearInMenu(panel) &&
                !string.IsNullOrWhiteSpace(Context.Notes.GetPlainText(Globals.ActiveContext.Note));
        }

        public override string GetDisplayString(EntityViewPanel _)
        {
            // Chooses between two localized labels according to whether the active editor
            // currently has a selection.
            if (!Globals.ActiveEditor.Selection.HasSelection)
            {
                return Rosetta.Lookup(Unscramble("¿kf\u007FxNC\0{S7/\"v\u001C\t\u001F\u0006\u001EáýÞøêÀ", "iÅM\u0080\u001A"), 0, false);
            }
            else
            {
                return Rosetta.Lookup(Unscramble("ÌùðÉÊÜÝî\u0089¡¡¹\u0090Ä²\u0097rukvhpO]]\\2$;5", "Ðv\u0007Aö"), 0, false);
            }
        }
        public override string GetFailureReason(EntityViewPanel _)
        {
            if (!Globals.ActiveEditor.Selection.HasSelection)
            {
                return Rosetta.Lookup(Unscramble("]JA^[/,a\u00182\u0010\u000E\u0001WÃèüçùÀÞÿ×Ë£", "îÉ7."), 1, false);
            }
            return Rosetta.Lookup(Unscramble("\u0085¢¹¶\u0083\u0087\u0094Ù°iyqh\u000Cj_EL /'\t\u0004\u0004\n\u0015\tíäü", "ã\u000E¹\u001BÀ7"), 1, false);
        }
        /// <summary>
        /// Reverses the XOR applied to the embedded strings. The seed is the sum of the key's first
        /// four chars, wrapped to 16 bits by the char cast. Char i is XORed with (seed + 7i) % 255,
        /// so the mask stays in 0..254. For example, with seed 300, char 0 uses 45 and char 2 uses
        /// 59. Applying it twice with the same key gives back the input.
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

        public override string LocalizationName => Unscramble("", "");
        /// <summary>
        /// The context argument is not used; the request runs on the plugin's own Context and panel
        /// with a null instruction.
        /// </summary>
        public override void Execute(NoteContext context)
        {
            StartRequest(Context, null, PanelControl);
        }

        /// <summary>
        /// Do the actual work of the plugin.  Streams completions from OpenAI and writes them into the note as they arrive.
        /// </summary>
        protected override async System.Threading.Tasks.Task ProcessAsync(NoteContext context, string instruction, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext synchronizationContext, EntityViewPanelControl? options = null)
        {
            // The selection and note text are read before SelectAll runs, so sourceText reflects
            // what the user had selected rather than the forced whole-note selection.
            var selection = context.Editor.Selection;
            var hasSelection = context.Editor.Selection.HasSelection;
            var selectedText = context.Editor.Document.GetText(selection.Start, selection.End, false);
            var noteText = context.Notes.GetPlainText(context.Note);
            string sourceText = hasSelection ? selectedText : noteText;
            string id = await GetTextIdAsync(sourceText);
            // With no selection the whole note is selected, so the streamed chunks overwrite the
            // entire note instead of inserting at the caret.
            if (!hasSelection)
            {
                context.SelectAll();
            }
            // Only the paragraph at the selection start is checked, and if it is locked the editor
            // is switched to editable so the replacement can be written.
            if (Globals.ActiveEditor.Document.IsLocked(Globals.ActiveEditor.Selection.Start.Paragraph)) {
                Globals.ActiveEditor.SetEditMode(EditMode.Editable);
            }
            string systemMessage = Unscramble("4\u001B\u000E¢êñù¾ÆÃÁÈ¤«»ö®\u0094\u008E\u009E\u0095hfh6|JO\u0012^2&#8=\u0011J\u0006\u0010\u0016êè´öÃÀÞÃß¬¢º´\u0086È\u009B\u009E\u0098%casFAAWQd?=7\u0005G\u000F\u001B\u0018£úãýìÃßÂÒ¬®ð¶\u00ADÅ\u0081\u0086\u0099j)\u007Fq>QDV\u001A.:&14\n\n\u001EYôâöá¼ÂÙ\u0091ÈÐµ¾½¹\u008E\u008CÞ", "yOaCã\\|Ä\u000Ew");
            // The text id is placed ahead of the source text in the user message.
            string userMessage = Unscramble("", "Ù\u008B¶ÀUÉ¹®>1") + Unscramble("", "¡ê?|¼Jò«u\u0095Í\u0018") + Unscramble("", "") + id + Unscramble("", "Á+Fø©\u001F") + Unscramble(">:sM\\FR*/r6\u000E\u000B\u0017U\u000Bêþù¸ëÎÈ\u0094Ø\u00AD»¢²½\u0091\u0089\u0097Úvlhc0\u0005h\\\u001A/';v0\u0001\u0005\u0006\u0010ïé®æóÎÏÅÐÖ¨ªô·\u008B\u0082\u0095×\u009EEbfiGJDRZe86\"\u0015R\u000FV\u0014ê«ëöÕÕ\u008EÇÙ°º¾¶¬\u0083Ãþ", "Õqãç{üX'j") + Unscramble("g|uU", "Ü¢A\u0089u¾") + Unscramble("\u000C88?6\u0008\u000C\u0018[Öìèã¤¯¦", "¬ú>]c\u0007") + sourceText + Unscramble("\u0082", "") + Unscramble("", "\u0089\u0008UÉÝHi");
            float temperature = 0.7f;
            // The Gpt35Turbo setting is mapped to the 16k-context variant, and every other choice
            // is resolved through GetModelId.
            string model = OpenAIConfig.Current.Model == OpenAISettings.ModelChoice.Gpt35Turbo ? Models.Gpt_3_5_Turbo_16k : OpenAIService.GetModelId(OpenAIConfig.Current.Model);
            await Task.Run(async () =>
            {
                await foreach (var chunk in OpenAIService.StreamCompletions(systemMessage, userMessage, temperature, model))
                {
                    // Cancellation is checked before each chunk is posted. Chunks already posted
                    // still reach the editor, and the exception ends the Task.Run and propagates
                    // to the awaiting caller.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Post queues the edit on the captured context rather than touching the editor
                    // from the worker thread. The chunk is captured per iteration, so each
                    // callback writes its own piece.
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
