/*
 * Runs an AI completion over either the selected text or, when nothing is selected, the whole
 * notes converted to plain text, and streams the reply into the notes editor. CanExecute and the
 * title and tooltip getters decide how the command is offered, and Execute hands off to the base
 * class's Run. ExecuteAsync builds a system prompt around the prepared source text, picks where
 * the output goes, writes a leading string, and streams chunks back through the given
 * SynchronizationContext before writing a trailing string. Every literal string is stored
 * scrambled and restored by Unscramble when the method runs.
 */
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Common;

namespace WelreLio.Assistant.Commands
{
    [Command("Notes.ExtractActionItems")]
    public class ExtractActionItemsCommand : AiCommand
    {
        /// <summary>
        /// Requires both the base check and non-blank plain text from the active editor's notes, so
        /// whole-notes content decides availability even when a selection exists.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return
                base.CanExecute(context) &&
                !string.IsNullOrWhiteSpace(
                    NoteFormats.Converter.ToPlainText(BrainApp.ActiveNotesEditor.Notes));
        }

        public override string GetTitle(CommandContext context)
        {
            // Title and tooltip pick one of two localized strings by whether the active text
            // editor has a selection, which mirrors the source choice made in ExecuteAsync.
            if (!BrainApp.ActiveTextEditor.Selection.HasText)
            {
                return Localizer.GetText(Unscramble("Ïó÷á±", ")o¦\u0099ºIÃ"), 0, false);
            }
            else
            {
                return Localizer.GetText(Unscramble("¯\u009C\u0097oh~s0kCG_2f\n.)\u0016\n\u0011\rÁäúüóÍãÅÝÒµ\u008B¦´\u008Fº\u0095\u009B\u009Bey}tL", "¬\u009C¥ò\u008FÌ¿Ò"), 0, false);
            }
        }

        public override string GetToolTip(CommandContext context)
        {
            if (!BrainApp.ActiveTextEditor.Selection.HasText)
            {
                return Localizer.GetText(Unscramble("÷Ô¯¤±¹ºË¢\u009C\u008Egz>RfQ^RY5\t,\"4\u000B\u0005;\råêýÓîÌÇÿ×Ë£", "Ò¥Î\u0081¸Å\u009F¸Ú·Ê"), 1, false);
            }
            else
            {
                return Localizer.GetText(Unscramble("ÅÒãÅù\u0098ûð\u009Fú\u0090¯ÍÑÞÑ°Ë¨¥\u008C\u0088\u0087óë\u0092å\u0097\u0081¸¢\u0083\u0085¸ÑÆ¸¹¹\u0093ÛÌÇºÇ³Ô¨«\u008BÔÛÎ¡ÖÎ¨ß\u0082¼·Î¥Öä×Ê®È¼Ñ³\u008Fí¼\u0096¥ïà¨", "Ê'7 ³Úïr\u008AF"), 1, false);
            }
        }

        public override string IconName
        {
            get
            {
                return Unscramble("", "");
            }
        }

        public override void Execute(NotesEditor editor)
        {
            // Passes a null input and DefaultOptions to the base Run.
            Run(editor, null, DefaultOptions);
        }

        protected override async Task ExecuteAsync(NotesEditor editor, string input, CancellationToken cancellationToken, SynchronizationContext syncContext, AiCommandOptions options = null)
        {
            Ixlerio.Editing.TextSelection selection = editor.TextEditor.Selection;
            bool useSelection = editor.TextEditor.Selection.HasText;
            string selectedText = editor.TextEditor.Document.GetText(selection.Start, selection.End, false);
            string notesText = editor.Converter.ToPlainText(editor.Notes);
            // With a selection, only the selected range is sent; otherwise the full notes text is
            // sent.
            string sourceText = useSelection ? selectedText : notesText;

            // The prepared form goes into the system prompt, while the user prompt at the end
            // appends the unprepared sourceText.
            string preparedText = await PrepareInputAsync(sourceText);

            Ixlerio.Editing.TextPosition insertPosition;
            // Output goes right after the selection end, or, with no selection, at the document
            // end after the caret is moved there and the resulting position is read back from the
            // active editor.
            if (useSelection)
            {
                insertPosition = selection.End;
            }
            else
            {
                editor.MoveCaretToEnd();
                insertPosition = BrainApp.ActiveTextEditor.Selection.End;
            }

            string systemPrompt = Unscramble("\u001B&%w?\u0017\tS\u001Bï¨îåîÍØÆØ®³î¡´\u0082\u009EÑ\u0090ek~f<VYTJLf(,/\u0010\u0008\u0013\u0003^äïçóÎÆ\u008FßÉ¡¦¡ù\u0086\u0095\u0081\u0098ÜpcwpR\u0007CTN(.>/1F\u0003\u001B\u000Fçú°öðÁ\u008CÐÈ¤©»³ý\u0085Ë\u0086\u0096,l`6qMXF\u0019/2:u3\u0005J\u0018\u000CQ¦ÉÛ»ìæä\u0097Ò\u00A0\u00AD¸ú\u0095\u0080\u008AÖ\u008Dwc~jU\u0008@D\u001D#>;=\u0005\u000B\u0007\u001B\u0019ðªåðþÒ\u008DÍÔ·î¦²þ\u0087\u0089\u0096\u0094\"ybxhLHV^a?&\"5D\u001F\u001DYôïëµéÐÏÃ\u0096µ", "\u008AC\u009BØBSÑ\u00AD")
                + Unscramble("", "")
                + Unscramble("pJARzg\u001A=9C\u001F\u0002\u001D\r¦úý÷Î\u0089ÀÅÑ³¥·¿Á\u0091\u0080\u0083Ýregr\u0001[@[Xd?7!\u0014KN\u0014\u0012çªè÷ê\u0086ÚÝ×®éµ¯ª\u0097\u008D\u0090\u008E\"hscwJB\u0013S5-\"%}\u0002\u0019\u001D\u0014\u00A0óæð¼×ÏÉÌ\u009F²¢ô¸\u008D\u0084\u0080\u009E\u0092c-}uVF\u0010V\u001E1#~>\u000EH\u0003\u001F\u000Eð¥²ËÅÔÞÚÒ§ê¦±«\u008EÍ\u009B\u0095os1lwC\r@To-?w2\u000C\u001F\u0007Zõàîâ½ÝÄÇ\u0099£µ«´¨\u0086Ê\u0093\u0099sbj5sEL\u0011WYf9<>B\u001C\u0003\u0012\u000C¢ÿ³óÏØÚÂ\u009D°®ª\u00ADÌÇ\u008F\u0083\u0093mo{wG\u0007FP]'#??,F\u0002\u0006[ãíôþêÌÃÝÛ\u00ADè¬¹³\u0090\u008E\u009C\u008D/\u0002", "")
                + Unscramble("OD]}", "ïsN°¼ã\n")
                + Unscramble("=ôáëóñÍÅ×ÊúÍ", "yuæ¤")
                + Unscramble("", "ÁÉ{¸ÚNÇª")
                + preparedText
                + Unscramble("", "")
                + Unscramble("8<aOVQQf(58\nI\u001C\u001E\u0010à¬äóÕÀ\u008F×\u009D¬²¢±\u0085\u0089Î\u0093\u0093hg}nEC\u000EWEc+q+/\u0007\u000E\u0011U¢Ýøþí\u0085ÈÖÔ®¼ª¥ý\u0085Ë\u0091\u0091dkdtr\\K[W`(;'|.\u000B\u0003\u0013\u001Béúú»ËÄÀÛÛ¨©½®\u0080\u009C\u0086\u0099\u0093+\u0006", "")
                + Unscramble("\u0088\u008C÷Õá¦\u00A0¢ý\u0091\u0098\u0097Ùo}btxVNV\u0019,.=!/C\u0005\u0003X\nèâæÿÇÛÕÓ\u009E©¥\u00A0®\u0092ÆÏ¯\u0092p,~{X\u0008@XQ=k'*\u0005G\r\u001D\u0019àáó÷çÃÞ\u0094Ý\u00AD»ð²¿\u0086\u0084Ó\u0096kgu7wQI^\u0014K", "")
                + Unscramble("¨¡¾\u0090", "ØVëjRå\u0085%æ*JMR");
            string userPrompt = Unscramble("ñÉËÎá®\u00A0¤ý¡\u0093\u0086\u008B`k{\u007FrJ\u001183", "5\u0095\u001B¿;ìö") + sourceText;
            float temperature = 0.7f;
            // The Default choice maps to the OpenAI library's GPT-4o name; any other setting is
            // resolved through AiClient.
            string model = UserSettings.Current.AiModel == AiModelChoice.Default
                ? OpenAI.ObjectModels.Models.Gpt_4o
                : AiClient.GetModelName(UserSettings.Current.AiModel);

            // Collapses the selection to an empty range at insertPosition before any text is
            // written.
            editor.TextEditor.SetSelection(insertPosition, insertPosition, false);
            bool inserted;
            editor.TextEditor.InsertText(Unscramble("¥¼\u0090éæØÓ", ""), out inserted, true);

            // The stream is consumed on the thread pool, and each chunk is posted to syncContext
            // so edits run on that context, in the order they were posted. Cancellation is checked
            // once per received chunk and ends the loop by throwing.
            await Task.Run(async () =>
            {
                await foreach (string chunk in AiClient.StreamCompletionAsync(systemPrompt, userPrompt, temperature, model))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    syncContext.Post(_ =>
                    {
                        bool chunkInserted;
                        editor.TextEditor.InsertText(chunk, out chunkInserted, true);
                    }, null);
                }
            });

            editor.TextEditor.InsertText(Unscramble("ö\u000E&?4*", ""), out inserted, true);
        }

        private static string Unscramble(string value, string seed)
        {
            // The four seed characters are added as numbers and the sum is cast to char, so the
            // seed needs at least four characters.
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (key + 7·i) % 255. For example, a key of 300 gives
                // 45 at index 0 and 52 at index 1. Because XOR undoes itself, running the same
                // call again on the result restores the input.
                chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
