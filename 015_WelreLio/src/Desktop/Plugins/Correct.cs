/*
 * Corrects note text by sending either the editor's selection or the whole note of the active
 * thought to a streaming chat-completion service and writing the streamed reply back into the
 * notes editor. IsActive offers the command only when the active thought has non-blank notes, and
 * the two status texts are chosen by whether the editor has a selection. Execute reads the text,
 * detects its language, prepares the editor, builds a system prompt with that language spliced in
 * and streams the answer. Every chunk is posted to the supplied UI synchronization context,
 * because the streaming loop runs on a pool thread. All literal text is kept scrambled and
 * restored at run time by Unscramble.
 */
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Common;

namespace WelreLio.Desktop.Plugins
{
    [PlugIn("Notes.Correct")]
    public class Correct : AIPlugin
    {
        public override bool IsActive(Thought thought)
        {
            // The base check must pass, and the notes come from the active thought of
            // BrainApp.CurrentWindow, not from the thought argument, so whitespace-only notes
            // disable the command.
            return base.IsActive(thought) && !string.IsNullOrWhiteSpace(MainWindow.NotesStore.GetNotes(BrainApp.CurrentWindow.ActiveThought));
        }

        public override string FunctionExecuting(Thought currentThought)
        {
            // Both status messages branch on the same selection test that Execute uses, so the
            // text shown matches what will be sent.
            if (!BrainApp.CurrentNotesPanel.Editor.HasSelection)
            {
                return Localization.GetText(
                    Unscramble("aF]Z_+(}\u0014\u000E\u001C\n\u0005SÇäàëÅÄÚûÓ·¯", ""),
                    0,
                    false);
            }
            return Localization.GetText(
                Unscramble("ÊÿúóÄÂ×\u0094\u008F§»³®Ê¨\u009D\u008BsmlbNAGWZ4.!;", "\u0096e±Û\u0090G·è801"),
                0,
                false);
        }

        public override string FunctionExecuted(Thought currentThought)
        {
            if (!BrainApp.CurrentNotesPanel.Editor.HasSelection)
            {
                return Localization.GetText(
                    Unscramble("xxxxéþÎä¦×é÷ÿÐ\u0088yÒ¢ê\u008cá¿ÞâÉÈÑæ¯¡®¿ÀÅÂ¢\u009c£®²ÆÊÉ", "í\u001Dº\u0013´.ç_"),
                    1,
                    false);
            }
            return Localization.GetText(
                Unscramble("ÕòÉÆÓ×¤é\u0080º¨\u0086\u0099ß»ou|p\u007FWyTTZ%9=4\u000C", "ÁÉì\u001EØ\u0012ÌV"),
                1,
                false);
        }

        public override string Title
        {
            get
            {
                return Unscramble("¹md}vpA\u0002}U5-<x\u001E\u000B\u0019\0\u001CãóÀúèÆ", "");
            }
        }

        public override void Invoke(BrainWindow window)
        {
            // The window argument is not used; the launch always targets MainWindow, with a null
            // argument and the plugin's LaunchContext.
            Launch(MainWindow, null, LaunchContext);
        }

        protected override async Task Execute(BrainWindow win, string argument, CancellationToken cancellationToken, SynchronizationContext uiContext, PluginContext context = null)
        {
            var editor = win.NotesPanel.Editor;
            bool hasSelection = win.NotesPanel.Editor.HasSelection;
            // The selection is converted to markup so its formatting reaches the model; this runs
            // even without a selection, but the result is then discarded on the next lines.
            string selectedText = win.NotesPanel.Formatter.ToMarkup(editor.Document, editor.Selection, false);
            string notes = win.NotesStore.GetNotes(win.ActiveThought);
            string text = hasSelection ? selectedText : notes;
            // The detected language is awaited before any editor change, because it is inserted
            // into the system prompt below.
            string language = await DetectLanguageAsync(text);

            if (!hasSelection)
            {
                // Without a selection the whole note was sent, so selecting all makes the editor's
                // selection cover that same text before the reply is inserted.
                win.SelectAllNotes();
            }

            // This check and the mode switch act on BrainApp.CurrentNotesPanel rather than on
            // win's panel; leaving preview mode lets the streamed text go into an editable
            // document.
            if (BrainApp.CurrentNotesPanel.Formatter.IsPreview(BrainApp.CurrentNotesPanel.Editor.Document.ViewMode))
            {
                BrainApp.CurrentNotesPanel.SetViewMode(Ixlerio.ViewMode.Edit);
            }

            // The system prompt is joined from many scrambled fragments in a fixed order, with the
            // detected language placed between them, so reordering the pieces changes the prompt.
            string sysprompt =
                Unscramble("'êù³ûÓÍ\u008F×Óäª¡ª\u0089\u0094\u009A\u0094\u0092p+fqAS\u000E]Y/:\"x*\u0015\u0008\u0006\u0008¢êÿåìÀÏÇ\u009A²¸ªº±\u008D\u0085\u0095Ù`fk6zVJ_T!5n<2C\u001E\u0019\u001D\u0016ô\u00ADùúÐÂÔØÉ«ì½µ\u0095\u008D\u009CØÝ%H\\:og{\u0016Q!*9y\u0014\u000F\u000BU\u000Cñåüèë\u0086ÂÆ\u009B¥¼¹³»\u0089\u0085\u009D\u009Fq)d\u007F\u007FQ\u000CJU4o93}\u0006\u000E\u0017\u0017\u00A0÷üúêÊÎÔÜ\u009F±¤\u00A0³Â\u009D\u009F×\u008Anh4nQLB\u00194", "ÀþOoq_R \u0099\u00916") +
                Unscramble("T\u00ADª\u0084", "") +
                Unscramble("¦\u0098rc56ILN\u0012L3\"<u+\n\u0006\u001DX\u000FôââòÆÌ\u0090ÎÑ°ì¤³\u0095\u0080Ï\u0085\u0092hi3nDP[\u001A\u001D%%6y\u0019\u0008\u001BU\u000Bêæý¸üÉßÆÞ¡½ÿ¾³\u0095\u009E\u009C\u008Cg)d\u007F{\u0005_C_-$&8:D\n\u001C\u001D\u00A0àüôñÎËÃ\u0098Ö¨í½¯Ìã", "") +
                Unscramble("¥¢»\u0097", "ë\u009D)ÕÕ£»×è") +
                Unscramble("ÃþûýÅËÇÛÙ°ðÛ", "PÛßxA\u0083\u008Bz}") +
                Unscramble("«\u00ADÍô×\u0089ÝÂÍ±ì¡¿\u0092\u0098\u0080\u0098\u0099%ikyM]\\_K!'+y\t\tN\u0001\u0014æªñ", "wæGàòcö\u001EÂ") +
                language +
                Unscramble("", "\u00AD]\u0081@*x\u0097") +
                Unscramble("\u008E\u008AãÝÌ¶¢º¿Â\u0086\u009E\u009B\u0087&z}oJ\tD_[e/<(\u0013\r\u000C\u0002\u0018à«æüØÓ\u0080\u0095ø¬ê¿·«Æ\u0080\u0091\u0095wc~v?UBY^6!999E\0\u001A\u0011ä¨ïÕòÖÙ×Ú´¢ªõ¨\u0086\u0092\u0085Â`'g{<ZEDJ\u001F4('+\r\u0007\u0003\u0012P\u008F", "\u007Fa\u0002ÀmbØ6\t¥") +
                Unscramble("R«\u00A0\u009E", "") +
                Unscramble("", "") +
                Unscramble("\u008B\u008DáÈ§é¤¿»ÅÏÓ\u0099jhbv}QIA\u001A''#:2\u0013\u000E\u0016Yâþ®ô¼ÐÚÐÛÚæ¹»û\u0086\u008C\u009E\u0098\u008Ac-u;jLQSW++\u007Fz\u0016\0\n\u0004\u0018¤¨²îÏÒÂÑ\u009C±¯¡ªº\u0095\u0088\u009A\u008F#k\u007F8#N\u001C\n\u0017bjsw)\n\u0019\u001F\u001E¡úêæïÁØ××´ç¯»üß\u0082ÃÆ f`q<PE\u0011WQhG", "É|fùÀJ¯ú`ùó«\u000EXâ") +
                Unscramble("\u0006\u0012l3\"n!4\u0006J[X\u001CîìæúÁÝÕÅ\u009E££¿¶\u008E\u009F\u008A\u0092Ýgu3{\u0001[_W^!k46\u0012G\u001B\u001B\u0013ñîôêúÂ\u008DØÒ±½£ùÔ", "¢8ßpÙ3\u008Cc,") +
                Unscramble("¨¬ÆéÄ\u0088ÛÞØäæòº\u0088\u0086\u009C\u0094\u009Fpn`9FHBYS4/5x=\u001FM\u0015[ñùñôû\u0085ÊÜÈá«§³¾\u008F\u0089\u009D\u0081!dfeiW\u00058", "l~\n\u0090ç\u00062Ò3]@U") +
                Unscramble("½·ËÖÉ\u0093Ûá¦º»¿\u0081\u0099Ò\u009FndcyjAO\u0012[9g/u/\u0013\u000B\u0012\u001D_àâæ»ÍÛÔÒÌ\u00A0¨ó¶\u0088\u009B\u009B\u0085Ó\u000F", "^6Ñ*\u0004") +
                Unscramble("", "\u0015k\u009FnÃ'Ýe\u000CõÈ") +
                Unscramble("\0\u0014n1,p#6\0LMZâàîäüÇß×Ëà¡¡¹°\u008C\u009D\u0094\u009C ew5}\u0003YAY\\#m24\u0010I\u0012\u001B\u0011æçâïÎÜÊÅ\u0093Î", "") +
                Unscramble("ËÍ§\u008Eqx~mqB\rU\u001B5&\"3~\u0012\u0005\u0007\u0012¡é¯æüÍÙ\u0092Ö¦çäõ¿\u008B\u008B\u0083\u0099cskgo\u0003L^J\u001F/957\u000B\nP\u0003\u001Býø¿ºÒÝÌÞ\u009D¥¸òó\u0089\u0093\u008F\u0099\u0095g!<\u0013", "Á¢@B·V]ô\u00A05\u0099JÌï7N\u0086") +
                Unscramble("", "§cúGYÑ") +
                Unscramble("", "") +
                Unscramble("dp\u0004+\u0017\u001E\u001C\u000Fïì¯÷½ÓÄÀÝà°§¡´Ã\u008BÑ\u0088an|5sE\nQ\u0018]'.?/\u000B\n\u001BW\u001DííáûÂÜÊÄÎä\u00AD½«À\u008E\u0080\u0099\u0095jn2zOCK\u0019\u001C0?20\u007F\u0007\u001ET\u001Böáùä¾Ìß\u0093Ó¯¤¦¸¸Ä\u0088\u009D\u009Ddh!\u001C", ":\u00821[\u0008)¹í³+k\u0010S×?") +
                Unscramble("CU:ìø±ûðÂÈ\u0094Ù®¦³¼\u00ADÉÌ\u0083\u008Fv)d\u007Fl@I\u0013Za*.56\u0010\u0002\u0011\u0012\u00A0äæôîÂÉÅÝÍµí»µÂ\u009D\u0098\u0092\u0097t-{lL\t\\^P l28\u000E\u001E\nV\tìî²éÁÕÏÒÎ¢º¹ôÿ\u0092\u0085\u0091Û`e\u007FlzHY\u0014O-i#\",\u0017\u0003\u0006\u0014å¨æø½Å\u008BÑÖ¤¢î·°\u008C\u0089\u009AØoi.atF\n]QQ#m6>\u000E\u0006\u0007[^ñäöô\u0081ÜÇÄØ¡ë¿¶\u0092\u0082Î\u0095ÜfjqrTNM^\u001C \"0*>\u0005\u0019\u0011\tñ©ÿù¾ÑÄÖÓ³è\u00A0¡³Ä\u0087\u009B\u0097d(msqK\\\u0012M(\"n63\r\u001E\u0014\u0016\u000B¦ùû»ÑÜÂÅÑ°¢·ú\u0088\u0086Ï\u0097Ýfcw\u007F\u0001JCY^/eX", "Ê\u0081;æòxléQDm\u001D");

            // The text to correct is wrapped between two scrambled fragments to form the user
            // message.
            string content = Unscramble("n$0;v)\u000BK\u0011\u0016òõëöè\u0099\u00A0»", "nîï§\u0083\u0015O¤p{Ü#ÆÐ") + text + Unscramble(
                        "¤",
                        "êî\u0083Qéé1Á§}0ö"
                    );

            float temperature = 0.7f;

            // The Default setting maps to the OpenAI library's Gpt_4o model name; any other
            // setting is translated by AIService.GetModelName.
            string model = AppSettings.Instance.Model == AIModel.Default ? OpenAI.ObjectModels.Models.Gpt_4o : AIService.GetModelName(AppSettings.Instance.Model);
            // The loop runs on a pool thread so that waiting on the stream never blocks the
            // calling context; the outer await ends only after the stream is exhausted or an
            // exception escapes.
            await Task.Run(async () =>
            {
                await foreach (string chunk in AIService.StreamChatCompletion(
                    sysprompt,
                    content,
                    temperature,
                    model
                )) {
                    // Cancellation is checked once per received chunk, so a chunk that arrives
                    // after cancellation is never inserted, and the OperationCanceledException
                    // ends both the loop and Execute.
                    cancellationToken.ThrowIfCancellationRequested();
                    uiContext.Post(
                        delegate
                        {
                            // Editor changes must happen on the UI thread, so each chunk is
                            // inserted through the posted delegate; the out value from InsertText
                            // is discarded.
                            win.NotesPanel.InsertText(chunk, out _, true);
                        },
                        null
                    );
                }
            });
        }

        /// <summary>
        /// XOR is its own inverse, so the same routine both scrambles and restores a string. The
        /// key must hold at least four characters, or indexing it throws IndexOutOfRangeException,
        /// and characters past the fourth are ignored.
        /// </summary>
        private static string Unscramble(string encoded, string key)
        {
            // The sum of four chars is an int, and the cast to char keeps only its low 16 bits.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each char is XORed with (seed + 7*i) % 255. For
                // example, with seed 100 the third char (i = 2) is XORed with 114, and once the
                // sum reaches 255 the mask wraps back to small values.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
