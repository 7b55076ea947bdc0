/*
 * Runs the note-generation command. It picks the parameters to start from and shows a dialog
 * centred on the mouse so the user can edit them, then waits for the dialog to be accepted or
 * canceled. On acceptance it builds a system prompt and a user prompt from the chosen style,
 * length, topic and optional source text. It then streams a completion from CompletionService on a
 * worker thread and posts each chunk back through the caller's SynchronizationContext into the
 * editor. AIState carries the last parameters and the reuse flag between runs, and Decode turns
 * the embedded encoded strings into prompt text.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using OpenAI;
using OpenAI.ObjectModels;
using WelreLio.Client;
using Xwt;

namespace WelreLio.AI.Notes
{
    [Command("Notes.Generate")]
    public class GenerateNoteCommand : AICommand
    {
        /// <summary>
        /// Hands off to StartAsync with no argument and the command's Title, and returns without
        /// awaiting anything.
        /// </summary>
        public override void Execute(CommandContext context)
        {
            this.StartAsync(context, null, Title);
        }
        protected override async Task ExecuteAsync( CommandContext context,
            string argument, CancellationToken cancellationToken, SynchronizationContext synchronizationContext,
            NoteAnchor anchor = null)
        {
            // There are three starting points. With no earlier run, fresh parameters are built
            // from the active thought. With ReuseParameters set, the stored parameters are used
            // unchanged. Otherwise the stored parameters are used with their per-thought fields
            // reset.
            NoteGeneration.Parameters lastParams;
            if (AIState.LastParameters == null)
            {
                lastParams = new NoteGeneration.Parameters()
                {
                    Topic = App.Brain.ActiveThought.Name,
                    Thought = App.Brain.ActiveThought,
                };
            }
            else if (AIState.ReuseParameters)
            {
                lastParams = AIState.LastParameters;
            }
            else
            {
                // The other stored settings carry over, while topic, thought, source thought and
                // the include-notes choice are reset to follow the currently active thought.
                lastParams = AIState.LastParameters;
                lastParams.Topic = App.Brain.ActiveThought.Name;
                lastParams.Thought = App.Brain.ActiveThought;
                lastParams.SourceThought = null;
                lastParams.IncludeNotes = false;
            }
            var params_ = new GenerateNoteDialog(
                App.MainWindow.Screen,
                App.Session.Hash, 
                App.Options, 
                App.Brain , 
                lastParams );
            var hash = App.Session.Hash;
            // Centres the dialog on the pointer. For example, a mouse at (500, 300) and a 400×200
            // dialog give a location of (300, 200), which KeepOnScreen may then shift to fit the
            // screen.
            var pos = Xwt.Desktop.MouseLocation;
            pos.X -= params_.Width / 2;
            pos.Y -= params_.Height / 2;
            params_.Location = pos;
            params_.SetAnchorPoint(pos);
            params_.KeepOnScreen(App.MainWindow.Screen);
            params_.Show();
            // Turns the dialog's events into something ExecuteAsync can await. Both handlers
            // complete it with the event's parameters and clear ReuseParameters, so a later run
            // only reuses them if that flag is set again elsewhere.
            var completion = new TaskCompletionSource<NoteGeneration.Parameters>();
            params_.Accepted += (sender, e) =>
            {
                completion.SetResult(e);
                AIState.ReuseParameters = false;
            };
            params_.Canceled += (sender, e) =>
            {
                completion.SetResult(e);
                // Accept and cancel complete the task the same way, so this flag is the only thing
                // that tells the two outcomes apart after the await.
                WasCanceled = true;
                AIState.ReuseParameters = false;
            };
            // Cleared before awaiting, so a cancel left over from an earlier run cannot abort this
            // one.
            WasCanceled = false;
            var id = await completion.Task;
            if (WasCanceled)
            {
                // On cancel the editor's busy state is cleared and NoteWriter.Begin is never
                // called, so no text is streamed.
                context.Editor.IsBusy = false;
                return;
            }
            AIState.NoteWriter.Begin(anchor);
            string source = null;
            // IncludeNotes takes precedence over SourceThought. When it is set, the joined note
            // names of the chosen thought become the source. When neither is set, source stays
            // null and the user prompt leaves out its source section.
            if (id.IncludeNotes || id.SourceThought != null)
            {
                source = id.IncludeNotes ? this.GetNotesText((id.Thought as NoteGeneration.ThoughtItem)
                    .Id)
                    : id.SourceThought.Name;
            }
            // The system prompt is one string joined in this fixed order, with the decoded
            // fragments placed around the user's Style, the Length as text and the Topic, so
            // reordering entries changes the instructions the model receives.
            var prompt = string.Concat(new string[]
            {
                Decode("ïÒ±ë³«\u0085Ç\u008F\u009BÜexapSSO[Hc>99+F\n\u0011\u0015çûñãûÖ\u008CÞÛ³£«¹ª\u008AË\u009C\u0096um|6{KY\u0012L3\"<&|\u000C\u0004Q\u0019_õýñøËÏÙÒÚå¸¼ª\u0088\u008BÁÖ¤jy3{SM\u000FYS(2r8\u000C\u000B\u0001\u0002\u0019çªå÷¿ÕÝÑÚ©é¹¹þ\u0091\u0084\u0096Úb", ""),
                id.Style,
                Decode("a(cwsC^S^%in\u0011\u0013C$>,_êèõð\u0082ÝØÒ\u009Eµ¾¼·\u0091\u009CÏ\u0099\u008F%kfsEMC_S!8r-\u0008\u0006\u001AU\u0005ìÿ¶îú\u0086ÏÑÞ¬é\u00A0¥±\u0093\u0085\u0097\u009Ff)g~jM\u000CGUa<'3}\u0011\u0018\u0017\u000B®\u008D", "×\u0018:Ö\u0006W\u000C"),
                Decode("µ²\u008B§", ""),
                Decode("ËÇÞß\u0081â\u008A¿º®\u008A\u009F\u0096Úc)~xj@\u000CRX.=;v)\u000C\u000ER\rï÷çö¼×ÂÐÌ\u009F²¥±û\u0097\u009A\u0095\u0085Þv\u007F{mKMUD\u001E1#s#\u000E\u001DA|", "éæË\u0003Á^\u0010Ø&=èøq"),
                Decode("", ""),
                Decode("", "$\u009D³X«\u007FÆöFÀMq"),
                Decode("", ""),
                $"{id.Length}",
                Decode("Zöçýòî\u0084ÂÜ\u0099¬¢\u00A0²¨\u008BÄû", ""),
                Decode("", ""),
                id.Topic,
                Decode("Õ\u009C¢¹ñ¬·\u0083Í\u0092\u0092qye8sOCQ\u001B+'p.1\u0010\u001ES\tôåâ÷ïÝ\u0085\u0092ð´ç£\u00A0¯\u0097Ê\u0093\u009D cgszFXTVKhG", "\u0014º\u001BËm®"),
                Decode("", "1z\u0016¶\u0012ø¥³:"),
                Decode("Ó+ \u001E", " ÷}iâ0ÇJ"),
                Decode("", "ùà§\u0011~7"),
                Decode("EO#\u000Eá«æñÅ\u0087\u008D\u0095ß««£¹¼\u0092\u0088\u0086Ûee}tpQHP\u001B 0p6~\u0016\u001C\u0012\u0019ä¨ûù½ÀÎÜÖ´¢î´ü«\u008F\u0090\u009Ciii9<TBTJZfnt,\r\u001C\u001C\u0013^÷éãèÄÛÊØÉäª¼ùÜ\u008FßËÐ$(19WH[YXc84(-\u0003\u001E\u0011\u0015ö©ñù¾\u0099Ä\u0081\u0084á©¡²ý\u0097\u0084Ò\u0096o&\u0005", ""),
                Decode("", ""),
                Decode("\u0005\u000FcN!k&1\u0005GCU\u001FëëãùüÒÈÆ\u009B¤¦¼»±\u0092\u0089\u0097Ú`p0v>V\\RY$h)9/D\u0008\u001A\u001Cãììúä\u0083ÆØËËµãÞ", ""),
                Decode("¯©Åäû\u0085Í\u0093Ô´¥\u00AD³¯Ä\u008D\u009D\u0095mgxsy\u0004IK\u0019!g=%=\0\u000FQ\u001E\u0010ô\u00ADûéÆÌÂÒÚå\u00A0º©\u0095\u009BÁü", "^²®Âúfa~2¥"),
                Decode("ðÄ¾\u0081\u009C!|gdxA\u000BZ@0/+;/CG\\U_àâæ»Ã\u0089ØØÌ¬¶¼´\u0095\u0089\u0083Ö\u008Fp`v4+", "ÂU\u00905\u009ALÞÐ®,ó/"),
                Decode("OI%\u0004\u001B¥øûÿ\u0081\u0096\u008FÕÕ¥¹³º\u0094\u0082\u009CÕ\u009Akg~vWBJ\u0015^:j0x,\u0016\u000C\u0017\u001E¢ïÿå¾ÇÀÜÙª¹º¹©\u0081\u0098Üó", ""),
                Decode("·\u0081ûÚÄÏ«¾¼½À\u0086Î\u0082\u0093vo2nISF\u0015]c:01-F\u0002\u0012[¨©óÿÿ×ÍÐÎ¤º¼ö»\u008B\u0099Ò\u0090uic\u007F~\u0004_WA4kn&)\0\u0002Q\u0019\u000C¦§ýïÃÅÙÔ\u0094ëÆ", ""),
                Decode("ÊÎ¦\u0089vy}lNC\u000ET\u001C4%#<\u007F\u0011\u0004\0\u0013¢è°çÿÌÞ\u0093Õ§è»¡²ÄÁÒ\u009Aii}w~PN@J`!!'|\u0001\u0005\u001D\u001C_òèìï\u008E\u0089ÃÂÝ\u00ADì²©ÁÂÅ\u0094\u0092ih90\u000F\"", ""),
                Decode("t@4\u001B\u0007\u000Eìÿÿü¿Ç\u008DÃÔ°\u00ADð\u00A0·\u0091\u0084Ó\u009B\"yq~l\u0005CU\u001A5 =38DAR\u001Aèæüôÿ×ÏÃË\u009F\u00A0¢¦û\u008B\u009D\u0091\u009B\u0097edn~F\tRXR!l'?\u0019\u001CCV\u000Eñèú¹ÁÔ\u008E\u009F\u0096é£¥¹³\u008F\u008EÔ\u009Amn1zpJI\u001E\u0011hgZ", "£Fç\u0087Ê)\u0081DâÇ#"),
                Decode("\u000B\rgN0;?\"0\u0001L\u0012Zöçýò½ÓÂÆÑà¦î¥½\u008A\u0098Ñ\u0097f'n5~BIZLV%&t8\n\u0008\u0002\u0016\u001Dñéáé\u0081ÎÀÄ\u009D\u00AD¥¾°\u008E\u0082Î\u0096\u0093`n>9SRM]\u001C\"9q8+\u000E\u0004\u0007[ëú°þðÉÅÝßá«\u00A0²¸\u0084Åø", ""),
                Decode("\u0082\u0096û«¹òº\u008F\u0083\u008BÕ\u009EhdqrS\u000B\u000EEI7j%0-\u0003\u0008T\u001B¢ëñôõÑÅÐÑá«§·¯\u0085\u0088\u0086\u009Cs{/ys\u0004_Z\\)5n:+\rJ\u001D\u0011\u0011ã\u00ADõùÍßÕ\u0097Ê\u00AD©óª\u0080\u009A\u008E\u0091\u008Fd|{6\u0001\\GS\u001D'$<-\u0005\t\u001AU\u0008ìªâííÔÂÁÕ¦é¹¹þ\u0084Ì\u0090\u0095fl0urJOX\u001A.&o\"5\u0001K\u001E\u0010îâ®÷ùÏÅÆ\u0094\u009F²¥±µÂ\u009D\u0098\u0085\u009Bc-ytPL\u0010W\u001E'-01\u0015\u0001\u000C\u001D]çãóëÁÄÚÐÎ°ê¾¶ÿ\u0092\u0085\u0091\u0092q*~oq\u0006A]U'i222\n\u001BS\u000Eéí¯õòÊß××´çººü\u0090\u009F\u0083\u008Aor`q<JD\u0011Y\u001F%\"0>B\u000B\u001C\u0018\u001Dî¢\u0099", "")
            });
            // The user prompt always contains the topic, and the wrapped source section is added
            // only when source is non-blank.
            var userPrompt = Decode("tH^\\_yj1", "\u0095O?ûHÓ¹°") + id.Topic + Decode("×´", "Åcè¥:¨Â2\u0089]Â")
                + Decode(",%\"\u001C", "")
                + (string.IsNullOrWhiteSpace(source) ? "" : Decode("\u00113:\u000C\u0018\u001A\u0015ïéã¶ÞËÅÆÜ¸³ôõ¼", "") + source + Decode("F'", "Ãw>¬-\u0011µ\\o\u001AÀAÇ"))
                + Decode("ÚÓ+\u0007", "")
                + Decode("S}xOC\u0014B-<\"w0\n\u0018\u0016Zãíãùê\u009E", "¡?ÃlÔÞ");
            var value = id.Temperature;
            // The Default model setting maps to Gpt_4o, and any other setting is resolved to a
            // model name by CompletionService.
            var model = AIState.Settings.Model == NoteGeneration.ModelKind.Default ? Models.Gpt_4o : CompletionService.GetModelName(AIState.Settings.Model);
            // The stream is consumed on the thread pool so the UI thread stays free, and awaiting
            // it keeps ExecuteAsync pending until the stream ends.
            await Task.Run(async () =>
            {
                await foreach (var val in CompletionService.StreamCompletionAsync(
                    prompt, userPrompt, value, model))
                {
                    // Cancellation is checked once per chunk. It throws OperationCanceledException
                    // out of the loop and out of ExecuteAsync, and chunks already posted stay in
                    // the editor.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the append on the captured context without waiting for it, so
                    // the editor is only touched there while streaming continues.
                    synchronizationContext.Post((state) => {
                        context.Editor.AppendText(val, out _, true);
                    }, null);
                }
            });
        }
        /// <summary>
        /// Fetches the thought's notes with both GetNotes flags false and joins their names with a
        /// decoded separator. It throws, with the thought id in the message, when the lookup does
        /// not succeed.
        /// </summary>
        string GetNotesText( Guid thoughtId)
        {
            var l = new List<string>();
            var res = App.Brain.GetNotes(thoughtId, false, false);
            if (!res.IsSuccess())
                throw new Exception(Decode("ËàãñÀ\u008BÜÖ´ç©°¨Ã\u009E\u0099\u0097u`fa<DXPHWf+;)B\u001D\u0018\u0018\u000Bâäçº", "") + thoughtId);
            foreach (var d in res.Data.Items)
            {
                l.Add(d.Name);
            }

            return string.Join(Decode("\u008A\u008D", "¨ì\u001Fñ\u00AD4sefÒ"), l);
        }
        /// <summary>
        /// Builds a base value by adding the first four key characters and truncating the sum to a
        /// char. Each text character is then XORed with (base + 7·index) mod 255. For example, with
        /// a base of 400, index 2 uses (400 + 14) % 255 = 159. XOR undoes itself, so applying
        /// Decode again with the same key restores the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char)(chars[i] ^ ((num + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
