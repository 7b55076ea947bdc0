/*
 * Translates the active note, or only its selected text, into a language the user types, by
 * streaming an AI chat completion into the notes editor. Execute opens a single-line input popup
 * centred on the mouse pointer, and OnLanguageEntered passes any non-blank answer to StartCommand
 * together with the language. RunAsync then builds the prompts around that language, picks a
 * model, and selects the whole note when nothing was selected. It streams the reply on a
 * background task, and each chunk is posted back to the captured synchronization context for
 * insertion. Titles, the tooltip, the icon name and the prompt text are all produced through
 * Unscramble.
 */
namespace WelreLio.Commands.AI {
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using WelreLio.Shared;
    using Ixlerio.Text;
    using Xwt;
    using System.Threading;
    [Command("Notes.Translate")]
    public class TranslateNoteCommand : AiCommandBase {
        /// <summary>
        /// The command is enabled only when the base check passes and the active thought's plain
        /// text has at least one non-whitespace character, so an empty or blank note disables it.
        /// </summary>
        public override bool IsEnabled(CommandContext context) {
            return base.IsEnabled(context) && !string.IsNullOrWhiteSpace(BrainView.NotesStore.GetPlainText(App.Brain.ActiveThought));
        }
        public override string GetTitle(CommandContext context) {
            // The title and tooltip use different texts for the selection and no-selection cases,
            // so the menu can show what will be translated.
            if (!App.NotesEditor.Selection.HasSelection) {
                return Localizer.GetText(Unscramble("]JA^[/,a\u00182\u0010\u000E\u0001WÔõïûïÏËÅÝñ©¹±", "55s@\u000F×"), 0, false);
            }
            return Localizer.GetText(Unscramble(".\u001B\u0016ïèþó°ëÃÇß²æ\u009B¤¼\u008A\u0098\u009E\u0098um\\sqAHFP/)", ""), 0, false);
        }
        public override string GetTooltip(CommandContext context) {
            if (!App.NotesEditor.Selection.HasSelection) {
                return Localizer.GetText(Unscramble("", "íT \u007F½&\u001EÐ¤"), 1, false);
            }
            return Localizer.GetText(Unscramble("ËàûðÅÅÖ\u0097\u008E¨º°¯Í¾\u0083\u0099ntbthFyTTZ%9=4\u000C", ""), 1, false);
        }
        public override string IconName {
            get {
                return Unscramble("µ\u0092hartE\u0006aYI!8|\r\u0012\u0006\0\u0006\u0010âþôÖðÒÈ", "\u0087ûö|@Ñ\u009DZ");
            }
        }
        public override void Execute(BrainView view) {
            // The popup is parented to the main widget, and its callback is OnLanguageEntered, so
            // the translation starts only after the user submits a value.
            TextInputPopup popup = new TextInputPopup((Widget)DesktopApp.MainWidget, new System.Action<string>(OnLanguageEntered), Ixlerio.InputKind.SingleLine, 16d, "", Localizer.GetText(Unscramble("", ""), 0, false), 1024);
            Point location = Desktop.MouseLocation;
            // Subtracting half the size centres the popup on the pointer; for example, a popup 200
            // wide at pointer X 500 is placed at X 400.
            location.X -= popup.Width / 2d;
            location.Y -= popup.Height / 2d;
            popup.Location = location;
            popup.Show();
        }
        public void OnLanguageEntered(string language) {
            // Blank or whitespace-only input returns silently, and no command is started.
            if (string.IsNullOrWhiteSpace(language)) {
                return;
            }
            // This uses the BrainView and Progress properties, not the view argument given to
            // Execute.
            StartCommand(BrainView, language, Progress);
        }
        protected override async Task RunAsync(BrainView view, string language, CancellationToken cancellationToken, SynchronizationContext syncContext, CommandProgress progress = null) {
            // The selection is read before SelectAllNotes runs further down, because that call
            // would replace it. The selected text is fetched even when nothing is selected but is
            // then ignored.
            TextSelection selection = view.NotesEditor.Selection;
            bool hasSelection = view.NotesEditor.Selection.HasSelection;
            string selectedText = view.NotesEditor.Document.GetText(selection.Start, selection.End, false);
            string noteText = view.NotesStore.GetPlainText(view.ActiveThought);
            string sourceText = hasSelection ? selectedText : noteText;
            // The system prompt is assembled by concatenation, with the user's language string
            // inserted verbatim between the fixed pieces.
            string systemPrompt = Unscramble("f)8t:\u0010\u000CP\u0016\u0010¥íàéÈÛÛ×Ó°ë¦±\u0081\u0093Î\u009D\u0099h{a9UTKGOc>#91\u0015\u0001\u0015\u000Fç©äÿûÌÞ\u0093×\u00A0º¤²²\u0093\u0085Ò\u0097n|je=MEFV`& :(\u000B\u000F\u0003X\u0013çãóîÃÎÕ\u0097É\u00AD¥¿¿Á\u0098\u009D\u0093\u008E`~esOO\u000F[\\6 66\u0017\tN\u0013\u0013ñçðìëÏÃÓ\u0095â\u008D\u009F÷\u0090ª¸Ó\u0096gh{7jMI\u0013J3'\"&)D\u0004\0YçòçñùÏÃßÝÌæ¹¼º\u0096É\u0089\u0098\u008B!{q;@LUY\u001E5><,\u0008\u000C\n\u0012]óâæñ\u0080ÓÁ\u0095È«¯ñ\u00AD¬\u0083\u009FÚñ", "")
                + Unscramble("¾·\u008C¢", "")
                + Unscramble("\u009E°«´ÜÍ\u00A0\u0093f*dkzT\rCR.%p',\n\u001A\u001A\u001Eä¨öùè\u0084ÜÛÍ¨ç½º±\u0086Ê\u0085\u009Dxs.trG\nHWJf:=7\u000EI\u0004\u0005\u001FëÿÿûÕÍ\u008FßÉä¢¼\u00AD\u008FÇ\u009A\u009D\u0099$", "")
                + language
                + Unscramble("'btrDKDYX#m#3\u000B\u0005\u0015W\u000CàøòóÏÁÁÑ\u009D¥¥«ù\u00AD\u0086\u009C\u009E\u0098k||9FH\\X]7>868Hg", "")
                + Unscramble("&?4*", "i¯[\u0096")
                + Unscramble("ØÓÄÐÞ®\u00A0¾²\u00ADßæ", "")
                + Unscramble("&2KET^ZR'j>63\u001FM\u0003\u0012öá°ãöÀ\u008CÇÈ\u00A0¦¼º¼\u0090\u008E\u0096Ùumwb=M_A\\,!`_", "ú¿')_³;\u008BCä")
                + Unscramble("ÞÚFf0yqQ\u000CZT\"$:28D\nR\u0011åæêüòÄ\u008AÝÑÔ£í´\u0093\u0087\u009B\u0095×\u0097u-`sG\tDE_+??;\u0015\r\u000BV\táóæ£À\u0087ÇÛ\u009Cº¥¤ªÿ\u0094\u0088\u0087\u008Bldb}1,", "\u0008%×î\u0015")
                + Unscramble("+ 9\u0011", "")
                + Unscramble("", "i~[\u0088ÊÓft'g6«\u001B")
                + Unscramble("", "")
                + Unscramble("\u000F\teD[e8;?ABO\u0015\u0015åùóúÔÂÜ\u0095Ú¬¦½·¨\u0083\u0089Ô\u0099z*p8lVLW^b/?%~\u0010\u0002\u001C\u0008åíýóù\u0084ÇÛÊ´´àß", "")
                + Unscramble("\u0087\u0091íÌ£í\u00A0³\u0087ÉÝ×\u009DnlfzA]UE\u001E##?6\u000E\u001F\n\u0012]æò²ø\u0080ÔÞÔß¦ê··\u00ADÆ\u008E\u009C\u009E`aswg\u0006A]H6:~]", "\u0010\u0017¾Ä0ÉÆ8")
                + Unscramble("ÂÖ¨vi3{\u0001FZ[_!9r?\u000F\u000B\u0002\u001A\u000Bæî±úæ\u0086Ì\u0094È²¨³²þ\u0083\u0083\u0081Úm{trl@H\u0013V(;;%sn", "@íùÇ2\u0011¢¤]Îtá'Å")
                + Unscramble("º¾ðßÖ\u009Aµ\u00A0½³¸Ä\u0083\u008B\u0089imae=\t\u0006\u001F\u0019&(<u=C\u0002\u001E\n\u0016üâúïÃÅ\u0090ÅË©©ýÐ", "U³·ÖTkjÄâ4Qn~,«N")
                + Unscramble("\u0008\u000CfI$h;>8DUR\u001Aèæüôÿ×ÏÃ\u0098Ù©¡¸´\u0095\u008C\u0094×\u009C\u007F-u;QYQT[e*<(A\n\u0003\u0019\u001EïúçöÔÂÝ\u009B¶", "×«Áß§3\u009F")
                + Unscramble("\u008C\u0088üÃÏ¶¤§·\u0084Ç\u008FÕ\u008Bkyv9WNZ]\u001C\"j!96\u0014M\u001B\u001D¢£°ôöÄÞÒÙµ\u00AD½¥ý\u0082\u0084\u0080Ùh|nztG\u000BF\\83bu/\u0016\t\u0019X\u001Eõ\u00AD¾òÖÈÜÞÝïâÙ", "R\u000B\u0001CN\u008A")
                + Unscramble("º¾öÙÁÈ®½¡²ý\u0085Ë\u0085\u0096sl/atPC\u0012X`7/<.C\u0005\u0017X\u000Bñâ´±\u0082ÊØÖÌ¤¯§¿\u0093\u009BÏ\u0090\u0092w,quML\u000FBX<?~y\u0013\u0012\r\u001D\\âù±²µÄÂØßèãþÝ", "M[\u001CÒw>\u0095\u000Cí?ýÄ\u009Bº»")
                + Unscramble("", "(\u009C^5q]#")
                + Unscramble("\u000E\nbMM4\"!5\u0006I\u0011W\têþ÷ºÖÁÛÞ\u009D¥ë¢¸\u0089\u0095Î\u009A\u009A$k2{ADEAU !q;7\u0007\u001F\u0015\u0018öìâä¾ÃÃÁ\u009A¨¦£¿³\u0081Ë\u0091\u0096em#6nQHZ\u0019!4n5(\u000B\u0003\u0002X\u0016õ\u00ADýõÎÀÞÒ\u009E¦£·¿\u0081Æå", "M\u001CKn\u0012¡Ìê¼þ")
                + Unscramble("\u001D\u0017x*>s9\u000E\u000C\nV\u001FèäñòÓ\u008B\u008EÅÉ·ê¥°\u00AD\u0083\u0088Ô\u009B#hp{tRDWPb*86,\u0004\u000F\u0007\u001Fóû¯ùó\u0084ßÚÜ©µîº«\u008DÊ\u009D\u0091nb.t~L\\T\u0018K.(t+\u0003\u001B\u0011\u0010\u000Cäüû¶\u0081ÜÇÓ\u009D§¤¼\u00AD\u0085\u0089\u009AÕ\u0088k+alRUA@R'j86\u007F\u0007M\u0017\u0014æì°õòÊÏØ\u009A®¦ï¢µ\u0081Ë\u009E\u0090om/txHDE\u0015`3&02C\u001E\u0019\n\u001Aã\u00ADùôÐÌ\u0090×\u009E§\u00AD°±\u0095\u0081\u008C\u009DÝfdrh@K[SO7k=7@\u0013\u0006\u0010\u0015ñªþïñ\u0086ÁÝÕ§é²²²\u008A\u009BÓ\u008Ejl0tqKXVT5h;9}\u0017\u001E\0\u000Bïòàñ¼ÊÄ\u0091Ù\u009F¥¢°¾Â\u008B\u009C\u0098\u009Dm#\u001E", "â \u000C!\u0005.·WÔ×<");
            // Only the chosen source text, wrapped by fixed pieces, is sent as the user prompt.
            string userPrompt = Unscramble("", "") + sourceText + Unscramble("×î", "");
            float temperature = 0.7f;
            // With AiModel.Default the model is Gpt_4o. Any other setting is mapped through
            // AiClient.GetModelId.
            string model = AppSettings.Current.AiModel == AiModel.Default ? OpenAI.ObjectModels.Models.Gpt_4o : AiClient.GetModelId(AppSettings.Current.AiModel);
            // Selecting the whole note happens only after both texts were captured, so the prompt
            // still holds the note text.
            if (!hasSelection) {
                view.SelectAllNotes();
            }
            // When the selection starts on an empty paragraph, one forward delete runs before
            // streaming begins.
            if (App.NotesEditor.Document.IsEmptyParagraph(App.NotesEditor.Selection.Start.Paragraph)) {
                App.NotesEditor.Delete(Ixlerio.DeleteDirection.Forward);
            }
            // The stream is started with a default token, so cancellation is checked only after
            // each chunk arrives. A chunk received after cancellation is dropped, and the
            // resulting exception leaves Task.Run and reaches the awaiting caller.
            await Task.Run(async () => {
                IAsyncEnumerator<string> enumerator = AiClient.StreamCompletion(systemPrompt, userPrompt, temperature, model).GetAsyncEnumerator(default(CancellationToken));
                try {
                    while (await enumerator.MoveNextAsync()) {
                        string chunk = enumerator.Current;
                        cancellationToken.ThrowIfCancellationRequested();
                        // Post queues each insertion on the captured context without waiting.
                        // Chunks are queued in arrival order, and because chunk is declared inside
                        // the loop, each callback keeps its own chunk.
                        syncContext.Post(new SendOrPostCallback((object _) => {
                            bool inserted;
                            view.NotesEditor.InsertText(chunk, out inserted, true);
                        }), (object)null);
                    }
                } finally {
                    // The finally block disposes the enumerator on normal completion, on
                    // cancellation and on a failed stream.
                    if (enumerator != null) {
                        await enumerator.DisposeAsync();
                    }
                }
            });
        }
        /// <summary>
        /// The seed is the sum of the first four key characters, truncated to a char. Each data
        /// character is XORed with (seed + i * 7) % 255, because % binds tighter than ^. For seed
        /// 10, positions 0, 1 and 2 use 10, 17 and 24, while for seed 250 position 1 uses 257 % 255
        /// = 2. Applying the method twice with the same key gives back the input.
        /// </summary>
        private static string Unscramble(string data, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
