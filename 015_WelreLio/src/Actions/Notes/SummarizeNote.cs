/*
 * Asks an AI model for a summary of the selected text, or of the whole note when nothing is
 * selected, and streams it into the notes editor. CanExecute enables the action only when the
 * active thought has note text, and the title and tooltip change with the selection. RunAsync
 * detects the text's language and chooses where to insert. It builds the prompt and writes an
 * opening piece of text, then the streamed parts on the UI thread, then a closing piece.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Text;
using OpenAI.ObjectModels;
using WelreLio.Actions;
using WelreLio.Ai;
using WelreLio.Ai.Chat;
using WelreLio.Controls;
using WelreLio.Css;
using WelreLio.Helpers;
using WelreLio.Source;
using Xwt;
using Xwt.Drawing;
using static Xwt.Desktop;

namespace WelreLio.Actions.Notes
{
    [ClassName("Notes.Summarize")]
    public class SummarizeNote : AiAction
    {
        #region Methods
        /// <summary>
        /// Needs non-blank note text for the active thought, even when a selection exists.
        /// </summary>
        public override bool CanExecute(ActionState state)
        {
            return base.CanExecute(state) &&
                !string.IsNullOrWhiteSpace(
                    Workspace.Notes.GetNoteText(
                        App.CurrentContext.ActiveThoughtId));
        }

        /// <summary>
        /// Chooses between two decoded text keys depending on whether there is a selection. Index 0
        /// is passed here and index 1 for the tooltip.
        /// </summary>
        public override string GetTitle(ActionState state)
        {
            return App.NotesEditor.Selection.HasSelection ?
                AiText.Get(Decrypt("²\u0097mjo{x\rd^LZ5c\u0007.\u000F\u0004\u0011\u0005\u0017ÿéÀÿÍÍÌÂÔ«¥", "\u00A0%\u009C\u008FÛR¢CÕvNå"), 0, false)
                :
                AiText.Get(Decrypt("", "¿ØÍàú{\u0016ïO\u0004"), 0, false);
        }

        public override string IconName 
            => Decrypt("", "");

        public override string GetTooltip(
            ActionState state)
        {
            return App.NotesEditor.Selection.HasSelection ?
                AiText.Get(Decrypt("³\u0098\u0093klz\u007F\u000Cg_C[6b\0/\u000C\u0005\u000E\u0004\u0014þîÁüÌÂÍÁÕ¬¤", "$Ú\u008Ce)Ê"), 1, false)
                :
                AiText.Get(Decrypt("", ""), 1, false);
        }

        public override void Execute(ActionContext context)
        {
            Start(context,
                null,
                CurrentConversation);
        }

        protected override async Task RunAsync(ActionContext context, string argument, CancellationToken cancellationToken,
            SynchronizationContext uiContext,
            Conversation? conversation = null)
        {
            #region Define our prompt
            var selection = context.NotesEditor.Selection;
            var hasSelection = context.NotesEditor.Selection.HasSelection;
            var selectedText = context.NotesEditor.Document.GetText(selection.Start, selection.End, false);
            var noteText = context.Notes.GetNoteText(context.ActiveThoughtId);
            var text = hasSelection ?
                selectedText : noteText;
            // The language is detected from the same text being summarized and is put into the
            // prompt twice.
            var language = await DetectLanguageAsync(text);

            // With a selection, the summary goes after it. Otherwise PrepareNotes runs first and
            // the insertion point is read from the editor's selection afterwards, so this order
            // must be kept.
            TextPosition insertAt;
            if (hasSelection)
            {
                insertAt = selection.End;
            }
            else
            {
                context.PrepareNotes();
                insertAt = App.NotesEditor.Selection.End;
            }

            var instructions = Decrypt("", "aG¼ö[ú×");
            // The prompt is made of decoded fixed pieces and the detected language, with the text
            // to summarize placed last.
            var userInput = Decrypt("wKBS\u0005f\u001F1:\u0006I\u0004\u001F\u001B¥êüöÍÇØßÓ£ë¦¼\u0098\u0093ÂÕ\u009Djo2mHB@\u0015L1%5-<\u0003M\u0015[áæþô÷ÖÉ\u0093É´¥¢·¯\u009DË\u009B\u0097!Endv@DEW`!!'1\u0002\u001EQ\u0011\u0011¦ùüþ\u0082ÏßÛÒª»º´\u0086È\u0083\u0097\u0093byr}D\u0012\u000F", "/\"\u0019¸22XÚ")
                + language
                + Decrypt("5(", "höMnÆ\u000B\u0097Í]x\u0013,")
                + Decrypt("JCXv", "bNø½¶r?wÃ\u001CM\u0092.")
                + Decrypt("", "_ý5× r\u0012\u0012")
                + Decrypt("", "\u0093¹3\"\u009CÀ80")
                + language
                + Decrypt("\u0093Únh~pkDKV\u0014K", "")
                + Decrypt("?9tOK\u0015N&9!71\u0015\u0008T\u0008êæåûú\u0085ÎÖ\u009A\u00A0è¼¾²\u0096\u009FÒ\u0098ol/urJH[J%g= 1\u000E\u000B\u0003\u0001_éë´ïÊÌ\u0090ÄÑ°¾°¿Á\u009C\u008A\u008E\u0089+\u0006", "ééåXf\u001DÝê\u0012V")
                + Decrypt("\0\u0014}-;p\"0\n\u001E\u0017\u001Fóíë¶ñÍØÆÊìç»¦¹Ã\u009E\u0099\u009D g$u<@BPJ^%91)B\u000F\u001F\u001B\u0012êûöþ\u0081ÊÖ\u0096Üä¸¢¸\u0083\u0082ÀÕ¸k+|vT\u0007[FYc>9=\u007F\u0006@\u0014[ááñåÿÆØÖÈá®\u00A0¤ý\u0088\u0082\u0081\u008Dr&\u0005", "\\¬?äüúP¬\u00AD")
                + Decrypt("HA^p", "\u00867I^f\u001C")
                + Decrypt("\u00019\u001B\u001EQ\u000C\u0010¦ÞáöÏÈÂÞÄ\u00A0öÙÐ", "´)u\u0002n%²5ÃÊI")
                + text;

            // Fixed temperature, unlike note generation, which takes it from the prompt window.
            var temperature = 0.7f;
            var model = AiState.Options.Model == ChatModel.GPT 
                ? Models.Gpt_3_5_Turbo_16k
                : OpenAiClient.GetModelName(AiState.Options.Model);

            #endregion

            // Collapses the selection to insertAt, so the inserts that follow start from that
            // point instead of acting on the old selection.
            context.NotesEditor.Select(insertAt, insertAt, false);
            context.NotesEditor.InsertText(Decrypt("_VNG\\ru", ""), out var inserted, true);

            #region Call and insert response
            // Reads the stream in the background and posts each part to the UI thread.
            // Cancellation throws at the next part, which also skips the closing insert below.
            await Task.Run(async () =>
                {
                    await foreach (var kPart in
                        OpenAiClient.StreamChatAsync(
                            instructions, userInput, temperature, model))
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        uiContext.Post(o =>
                        {
                            // update response
                            context.NotesEditor.InsertText(kPart, out var _, true);
                        }, null);
                    }
                });
            #endregion

            // Runs only after the stream ends without an exception, so a cancelled or failed run
            // gets no closing text.
            context.NotesEditor.InsertText(Decrypt("¯¦\u009E\u0097ìÂ", "\u0091\r5ÑgWÄ"), out inserted, true);
        }

        /// <summary>
        /// Same character transform as in GenerateNote: (seed + 7·i) % 255 XORed into character i,
        /// with the seed taken from the key's first four characters.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        #endregion
    }
}
