/*
 * Runs an AI command that sends either the selected notes text or all notes of the active thought
 * to a chat model and streams the reply into the notes editor. CanExecute, GetTitle and
 * GetDescription gate and label the command from the current selection and notes content. Execute
 * hands off to the base class's RunCommand, while RunAsync picks the source text, detects its
 * language, and builds the prompts. Streamed chunks are produced off the UI thread and posted back
 * through the supplied synchronization context for insertion. Every literal string comes from
 * DecodeString.
 */
using Ixlerio.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Commands;
using WelreLio.Common;

namespace WelreLio.AiAssistant.NotesCommands {
    [CommandName("Notes.Expand")]
    public class ExpandNotesCommand : AiCommandBase {

        /// <summary>
        /// The command is offered only when the base checks pass and the active thought's notes
        /// contain something other than whitespace, so an empty or blank notes page disables it.
        /// </summary>
        public override bool CanExecute(CommandTarget target) {
            return base.CanExecute(target) &&
                  !string.IsNullOrWhiteSpace(Session.Notes.GetPlainText(Desktop.Context.ActiveThought));
        }

        /// <summary>
        /// Chooses between two localized titles depending on whether the notes editor has a
        /// selection.
        /// </summary>
        public override string GetTitle(CommandTarget target) {
            if (!Desktop.NotesEditor.Selection.HasSelection)
                return Localizer.Translate(DecodeString("bGB[\\*/|\u0017\u000F\u0013\u000B\u0006RÆòáùñÂãÛÏ§", "C$L."), 0, false);
            return Localizer.Translate(DecodeString("¬\u0099\u0090hm}~\u000Ff@BX7e\u0017!\u0010\u0006\0\u0011/ææôûëÏÂÚ", "Xh×æ"), 0, false);
        }

        /// <summary>
        /// Mirrors GetTitle, picking one of two localized descriptions from the same selection
        /// check.
        /// </summary>
        public override string GetDescription(CommandTarget target) {
            if (!Desktop.NotesEditor.Selection.HasSelection)
                return Localizer.Translate(DecodeString("^KF_X.#`\u001B3\u0017\u000F\u0002V:þýõõÆçßÃÛ", "Ônßù"), 1, false);
            return Localizer.Translate(DecodeString("¦§\u0090\u009A½Å«¿Ü¤\u0093¤¤\u00AD\u0089´õ³»ð÷°è¦Æ¾¤µµ\u009DÅ²Ã¶\u00AD¬µÂ9:<\u001B1-4\u000B,Q", "\u0085/:á6ñæÐ\u0013"), 1, false);
        }

        public override string IconKey {
            get { return DecodeString("«¡\u009E\u0096½©§¥?%îØí", "Ï9fÛsçÙ\u0082("); }
        }

        /// <summary>
        /// RunCommand is given no input text and OnCommandFinished as its completion callback.
        /// </summary>
        public override void Execute(CommandContext context) {
            RunCommand(context, null, OnCommandFinished);
        }

        protected override async Task RunAsync(
            CommandContext context,
            string input,
            CancellationToken cancellationToken,
            SynchronizationContext syncContext,
            ProgressReporter progress = null) {

            var selection = context.Editor.Selection;
            // The selection state is captured before SelectAllNotes below alters the selection, so
            // the choice of source text reflects what the user had selected.
            var hasSelection = context.Editor.Selection.HasSelection;
            var selectedText = context.Editor.Document.GetText(selection.Start, selection.End, false);
            var notesText = context.Notes.GetPlainText(context.ActiveThought);

            var sourceText = hasSelection ? selectedText : notesText;

            // Language detection runs on the same text that will be sent, before the selection is
            // widened.
            var language = await DetectLanguageAsync(sourceText);

            // With no user selection, everything is selected so the streamed reply takes the place
            // of the whole notes text.
            if (!hasSelection)
                context.SelectAllNotes();

            // When the selection starts on a list line, the block is first switched to paragraph
            // style.
            if (Desktop.NotesEditor.Document.IsListLine(Desktop.NotesEditor.Selection.Start.Line)) {
                Desktop.SetBlockStyle(Ixlerio.BlockStyle.Paragraph);
            }

            // The system prompt is a concatenation of decoded fragments, with the detected
            // language spliced in among them.
            var systemPrompt = DecodeString("ª\u0095w)qe{\u0005M]\u001A ;<?.\u0010\n\u001C\r\u00A0óæôè\u0083ÂÔÔÏµí¡¨\u0087\u009B\u0083×\u009B~}uuF\tEGQ+l'2\u0004\u0001\u001DV\u0010åùùýÏÐÀ\u0095Ò¬¾´«ñÆ¨\u0098\u009AaecykC\r[Ub*?9=\u000C\u001F\u0016Zõí÷â±\u0084ßÀØ®´¨º®\u008E\u0083\u009F\u009F nz5uM^^\u0018[#952\u000E\u000C\u0014W\u001BýüÿûÏÉÛßÒª¸üù¤¨Î»³P+~|AL\u000EAT&j!*0\u000B\u001D\0[íû°ðëÌÈÖÖ¨¦ª¥ý\u0090\u0083\u0093\u008D!q`c:RN\u0012[%\" u,\u0011\u0005\u0007\u0011\u001Bãé´ìËÝØ\u0097Êªì§²\u0084È\u009A\u0085\u0098w\"\u0019", "\u0084ä<N\u0083·H¬Ð")
                + DecodeString("", "")
                + DecodeString("m!4%o|7\u0002\u0014X\nõèæ»ÕÀÜÛ\u009Eµ¾¼¬\u0088\u008C\u008AÖ\u0084jy3mH\\G\u0016N+&7y\t\t\u001E\0\u0008£þôàë\u0086ÌÚßâ°¿¢þ\u0092\u0085\u009F\u0096\"lhg\u007FKH\u0013O1'!v4\u0010GR\tòèøüøÊÄÖ\u0098Þæ\u00A0»©\u0087É\u0094\u0092\u008Agdx~F\tQYZe/<7\u0011\u001A\n\u001E\u0018êøûïÅ\u0087ØÐÎ°£¾¶ñÆº\u009C\u009Ewbtj?OY\u0013Hb(p1;\u0012L\0\u001FïüêøþÁØ\u009E\u0099¡©î\u00A0²\u008C\u0098\u0095\u009Drbj5pJYE\u0014\u001F)?t:\u000CI\u0015\u0019\nìþöºÏÇÛÓ\u0091ä¹·\u00AD\u0081\u008E\u0080Õ\u0088ln2vRNI\\R\"&q=,\u0015\u0008\u001A\u0018ç©çÿ÷ÉÉ\u0093ß\u00AD©\u00AD¹¯\u0085\u009F\u009B\u0097f&\u0005", "am\u0002h")
                + DecodeString("T\u00ADª\u0084", ";gK\u008B\u0002ãúÒC¸Ä5\u0016")
                + DecodeString("", "")
                + DecodeString("", "")
                + language
                + DecodeString("", "")
                + DecodeString("àùöè", "")
                + DecodeString("\n%$*\n\u0001S\u0017àúäòòÓÅ\u0092Ëµ««¦æé", "4Òæ[Ö³ßÒ\u0092÷-")
                + DecodeString("z~0\u001F\u0016Zõàê¶¾\u0084ÈÚØ²¦\u00AD¡¹\u0091Ê\u0097\u0097lkabyG\nSA\u001F'm'+\u0003\n\u0015W\nê¬÷ÿÏÇÛÓ\u009D¥ë\u009A¼\u0081\u0083\u0087\u009B\u009B(+eqEUK\u0015\u001Fc=>-3\u0002M\u0006\u001EòûõäûËØ\u0093Û¯èó¾ìÚÇÒÚ\"(xyhHO\u0012K%7<0/\u0006\u0004\u0005X\u001Eè\u00AD¨ó\u0090\u0097\u0090ÖÐ¡ì\u00A0µÁ\u0087\u0081Ø÷", "zÌ7ØÔ\u0098r")
                + DecodeString("", "<\u009BELwü÷Lo\u0080")
                + DecodeString("ñÃ¿\u0082\u009D sfp<\u000E\nRP^4,7/\u0007\u001BP\u0011\u0011éàüíÄÌ\u008FÔÄäªòª\u0090\u0086\u008D\u0090Übd`9COKVW!%)x3\u000F\u001E\0\u0008¬\u0083", "")
                + DecodeString("", "\u008BÞ|_5\u0015\rXruk")
                + DecodeString("pD>\u0001\u001C\u00A0óæçùÆ\u008AÙÁÏ®¨º¨ÂÄÝÚÞ`bf;C\tXXL,6<4\u0015\t\u0003V\u000Fñç÷·ª", "*\u0096ù¢4")
                + DecodeString("üø\u008A\u0095\u0088Ô\u008Fko1&?EEUI#*$2,E\n\u001C\u0016íçøóù\u0084ÉË\u0099¡ç½¥½\u0080\u008FÑ\u009Eou.wpLIZIJ)91(Lc", "b¯úÄ`\u00ADi\u007F«pèÉ")
                + DecodeString("", "")
                + DecodeString("pD8\u0007\u000Bòèûûø\u0083Ë\u0091ÏÐ´©ô¬\u008B\u009D\u0098×\u009F&}urP\t_Q\u001E1;<zKH\u000C\u001E\u001CöêñíÅÕÝ\u0095Ú¬¸ñº°\u008A\u0089Ô\u008Ffre4?UXWSb(#wtO\u000E\u001C\u0016å¢¥¸\u0097", "")
                + DecodeString("Õ T{gnL__\\\u001F'm#4\u0010\rP\0\u0017ñä³û\u0081ØÎßÏä¤´ù\u0094\u008F\u009C\u0090\u0099$!2zHF\\T_7/#+\u007F\0\u0002\u0006[ëýñû÷ÆÅÉß¥è\u00AD¹±\u0080Ë\u0086\u009Cy|#6nQHZ\u0019!4n\u007FvI\u0003\u0005\u0019\u0013ïî´úÌÍ\u0090ÕÑ©¨ùðËÆå", "\u0091¹àÌñ")
                + DecodeString("", "\u008Dßó\u0007F¸")
                + DecodeString("u\u007F \u0002\u0006[áæôò¾ÇÀÜÙª»ãö\u00AD\u0091\u009FÒ\u008Dizjs=D\u000BPX#,:<?\u0008J\u0012\u0010\u001Eôì÷ïÇÛÃ\u0097Ñ«ì§²\u0084\u0081\u009DÖ\u0092rb3vHFJ\u0016\\&$$<@\u0013\u0006\u0010\\óëãùøÔÌÄÓîé¤¿»Å\u008F\u009C\u0094vl~c>QC\u0013I4:=9(\n\u000FR\u0010î§ïµÿÌÎÔ\u0098Ýª¢·°Â\u0086\u009E×\u008Anh4wKGU\u0017\\  <-MH\u001B\u001E\u0018ê«æñÒÂË\u0095Ñ¬¸´ø¿Æ\u008F\u0095\u0098h~x{t\u0006N\\Z0(3#;\u0017\u001FS\u0015ï¨ûþøÍÙ\u0092Ö·©î¹µ\u008D\u008FÑ\u009Aekab<WBT\u0018\\)# >\u000C\u001DP\u0003\u0011¥ÿæèÓÇÚØÙä¢¼ù\u0081Ç\u008D\u009A\u0098a+puODE\u001B6", "wÑ+ãZ]&)\u008E}Íà");
            // The user message is a decoded prefix followed directly by the chosen source text.
            var userPrompt = DecodeString("sKMHc,>*\u007F#\u0001\u0015\u0019íûñã÷ÊÂ\u0089°Ë", "åÒ¶Ü") + sourceText;
            var temperature = 0.7f;

            // Define model parameters
            var model = Preferences.Ai.ChatModel == AiOptions.ChatModel.Gpt4o
                         ? OpenAI.ObjectModels.Models.Gpt_4o
                         : OpenAiService.GetModelId(Preferences.Ai.ChatModel);

            // Streaming runs on a thread-pool task, so the loop never blocks the UI thread.
            await Task.Run(async () => {
                await foreach (var chunk in OpenAiService.StreamChatAsync(systemPrompt,
                                   userPrompt, temperature,
                                   model))
                {
                    // Cancellation is checked after each chunk arrives, so a chunk received once
                    // cancellation is requested is discarded and the task ends with
                    // OperationCanceledException.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the insert on the captured context without waiting, which keeps
                    // editor access on that context. Chunks are applied in the order they are
                    // posted.
                    syncContext.Post(_ => {
                        context.Editor.InsertText(chunk, out _, true);
                    }, null);
                }
            });
        }

        /// <summary>
        /// Returns a string of the same length in which each char is XORed with a mask from the
        /// key. The seed is the sum of the key's first four chars, wrapped to a char. Because %
        /// binds tighter than ^, the mask for position i is (seed + 7*i) % 255. For seed 100 the
        /// masks run 100, 107, 114, and so on. Each mask stays between 0 and 254, so only the low
        /// eight bits of each char change. Applying the function twice with the same key restores
        /// the input.
        /// </summary>
        private static string DecodeString(string encoded, string key) {
            var seed = (char)(key[0] + key[1] +
                                                 key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
