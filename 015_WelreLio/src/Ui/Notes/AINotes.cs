/*
 * Runs the note-generation command: it picks starting options, shows a dialog at the mouse, and
 * waits for the user to accept or cancel. When the user accepts, it builds a system prompt and a
 * user prompt from the chosen options and streams the model's reply into the notes editor. Options
 * carry over between runs through AIState.LastNoteOptions and the ReuseNoteOptions flag.
 * Unscramble turns every fixed text piece into its usable form before use.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using OpenAI.ObjectModels;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Model;
using WelreLio.Data;
using WelreLio.UI.AI;

namespace WelreLio.UI.Notes
{
    /// <summary>
    /// Command bound to the "Notes.Generate" id; the base class supplies Attach, IsCanceled and the
    /// execution entry point that ExecuteAsync overrides.
    /// </summary>
    [CommandId("Notes.Generate")]
    public class AINotes : AICommandBase
    {
        public override void Register(CommandContext context)
        {
            // Hands OnInvoke to the context as the handler, with a null second argument.
            Attach(context, null, OnInvoke);
        }
            
        /// <summary>
        /// Flow: choose options, show the dialog and await its result, then stream the reply.
        /// uiContext is needed because the streaming loop runs on a pool thread but must touch the
        /// editor on the UI thread.
        /// </summary>
        protected async override Task ExecuteAsync(CommandContext context,
                                         string argument,
                                         CancellationToken cancellationToken,
                                         SynchronizationContext uiContext,
                                         UsageInfo usage = null)
        {
            NoteGenerationOptions options;
            // Three cases: a first run gets fresh options for the active thought; a flagged reuse
            // keeps the last options untouched; otherwise the last options are kept but pointed at
            // the active thought.
            if (AIState.LastNoteOptions == null)
            {
                options = new NoteGenerationOptions()
                {
                    ThoughtName = ((Brain)App.ActiveBrain).ActiveThought.Name,
                    Thought = ((Brain)App.ActiveBrain).ActiveThought
                };
            }
            else if (AIState.ReuseNoteOptions)
            {
                options = AIState.LastNoteOptions;
            }
            else
            {
                // This is the same object stored in AIState.LastNoteOptions, so the retargeting
                // below also changes the stored options. The source thought and related-thought
                // flag are cleared because they belonged to the previous thought.
                options = AIState.LastNoteOptions;
                options.ThoughtName = ((Brain)App.ActiveBrain).ActiveThought.Name;
                options.Thought = ((Brain)App.ActiveBrain).ActiveThought;
                options.SourceThought = null;
                options.IncludeRelatedThoughts = false;
            }
            var dialog = new AINotesDialog(
    App.MainWindow.Screen,
    App.Settings.AI,
    App.Theme,
    App.ActiveBrain,
    options);
            // Centers the dialog on the pointer, for example mouse (800,600) with a 400x300 dialog
            // gives (600,450). FitToScreen then moves it back inside the screen if that position
            // overflows.
            var location = Xwt.Desktop.MouseLocation;
            location.X -= dialog.Width / 2;
            location.Y -= dialog.Height / 2;
            dialog.Location = location;

            dialog.SetAnchor(location);
            dialog.FitToScreen(App.MainWindow.Screen);
            dialog.Show();

            // Wait for user action
            var completion = new TaskCompletionSource<NoteGenerationOptions>();
            // Both handlers reset ReuseNoteOptions, so a later run retargets the options again
            // unless something sets the flag anew.
            dialog.Accepted += (sender, e) =>
            {
                completion.SetResult(e);
                AIState.ReuseNoteOptions = false;
            };
            dialog.Canceled += (sender, e) =>
            {
                completion.SetResult(e);
                IsCanceled = true;
                AIState.ReuseNoteOptions = false;
            };

            // Cleared before awaiting so a cancel from an earlier run cannot cut this one short.
            IsCanceled = false;
            var result = await completion.Task;
            
            // On cancel the editor's busy state is released and nothing is recorded or requested.
            if (IsCanceled)
            {
                context.NotesEditor.IsBusy = false;
                return;
            }
            AIState.Usage.Record(usage);
            
            string relatedText = null;
            // With IncludeRelatedThoughts the context is the joined names from the thought graph;
            // otherwise it is only the source thought's name. When neither applies, relatedText
            // stays null.
            if (result.IncludeRelatedThoughts || result.SourceThought != null)
            {
                relatedText = result.IncludeRelatedThoughts ?
                                                       GetRelatedThoughtNames(((Thought)result.Thought).Id) : result.SourceThought.Name;
            }

            // The fixed pieces are joined in order with the dialog's language, length (formatted
            // as text) and thought name placed between them, so reordering the array changes the
            // prompt.
            string systemPrompt = string.Concat(new string[]
            {
                Unscramble("þÁÀ\u009C¢¸´ø¾\u0088Í\u0095\u0088pcbl~HY\u0014O*($w9\0\u0002\u0016\u0008àüêå½ÉÊÀÒ¤¨¹»ü\u008D\u0085\u0085\u009Ds'hzn\u0003_B]M5m;5B\u0008P\u0004\u000EàïúüÈÍË\u0096É«»»ºÎÇ·\u009A\u0089$j`|\0H@YEc+=40\u0011\u0008\u0010[öæ°äîÀÍØ\u009A¨¦ï¢µ\u0081Ë\u0092", "ÏÕ\u0005ü"),
                result.Language,
                Unscramble("", "C_\u000B;\u001E"),
                Unscramble("52\u000B'", "¥Îõ\u00AD\u009C¾í"),
                Unscramble(".àûä¬½çÄßÉ¯´«õ½Ã\u0084\u009E\u008Ce'owsV^\u0011LW#m 4\u0012\0\u0013W\nííçºÕÀÊ\u0096È·®\u00A0ù\u0090\u0095\u0081\u0083\u0095`na9TH\u000ELS6d[", ""),
                Unscramble("qNG{", "\u0088ºÊN!\u0082/°"),
                Unscramble("", "þ\u000B\u009F@òÇë"),
                Unscramble("", "5a\u009B¥\u0007Ù'P"),
                $"{result.Length}",
                Unscramble("Ê\u0086\u0097rc}5uM\n]]Q!9<uh", ""),
                Unscramble("", ""),
                result.ThoughtName,
                Unscramble("\u0082É\u0091\u0084Þreq;D@BDJe :4\u0004H\u0006\u0018]ýäçë\u0080ÔÛØÑ¢¸¨öÿ¯\u0099Ô\u0096vye8}C\rPR$/5%;\u000B\u0018]p", ""),
                Unscramble("lh\u001A%8D&\u0013\u000Bëãáâò\u0083ÌÞÊÒ§¹\u00A0²\u008C\u008EÐ\u0091\u0091t-|~CMYYY6l'5A\0\n\u001A\r¤ù÷øÄÆÌÜÐª¾¨öÕ", ""),
                Unscramble(",%\"\u001C", ""),
                Unscramble("a\\CCQ(l>;\u0013\u0003\u000B\u0019\nê«àìÌÂÝ\u008F¶", "Å\u0018«\u0098Îó"),
                Unscramble("fr\u000C\u0013\u0002N\u0001\u0014æª²¸üÎÌÆÚ¡½µ¥þ\u0083\u0083\u009F\u0096m~us>GU\u0013[a;?7>\u0001K\u0006\u0016\u00A0ãëûó×Ï\u0091Ù\u009F\u008E¨µ¿\u008B\u0087\u0097ÛÞqeqiG\t\u0013\u0017I*9?>A\u001A\n\u0006\u000Fáø÷÷Ô\u0087ÏÛ\u009Cÿ¢àæóÆÎ×Ûtedt{\u0006_QK0,#20\u0011L\u0012\u0014¡´ç¤£\u0084ÊÜÝà´¡õ³\u008DÄû", "¶\u0085Ø6õ\u000Còï\u000F"),
                Unscramble("\u0098\u009C\u0096¹´ø«\u008E\u0088ÔÑ#iyymGN@^0i682\t\u0003\u0004\u001Få¨íï½Å\u008BÁÉ¡¤«õº\u008C\u0098Ñ\u008Dnh|qyQOU\u0018S/> (Lc", "bxF\u0094v\u0091îJ\u00A0"),
                Unscramble("km\u0001(\u0007I\u0004\u001F\u001B¥¡³ùÉÉÝ×Þ°®\u00A0ù\u0086\u0088\u0082\u0099\u0093snv9B^\u000ET\u001C0:0;:F\u000B\u001B\t¢êøòýÎÎÜÂá¤¦¥©\u0097Åø", "L!kmXdd"),
                Unscramble("", "pKüÞµWS"),
                Unscramble("ØÜQxw9TO\\PYc\"((7\u0003\u0003\u0007[¯¤½·øÊÞ\u0093Ûá\u00A0\u00A0¤´\u009E\u0084\u009C\u008D`d/dhHN\u001C3", ""),
                Unscramble("\u009A\u009E\u0090¿¶ú\u0095\u0080\u008AÖÃ%o{{SILBX6k46\u000C\u000B\u0001\u0002\u0019çªóá¿Ç\u008DÇË£ªµ÷¸\u008A\u009EÓ\u0098nfs|oPCG_2fE", "VJ\u009Czë\u0080ÖCi(c"),
                Unscramble("DP$\u000B÷þüïÏÌ\u008F×\u009D³¤\u00A0½À\u0090\u0087\u0081\u0094$j2iAN\\\u0015S%j{x<\u000E\u000C\u0006\u001Aáýõåí\u0085ÊÜÈá¡»·±\u008D\u0088Ò\u008Ddp{:=W^QQ`&=uv\n\u001E\u0010\u0014\u0016å§º\u0091", ""),
                Unscramble("4\0t[GN,??<\u007F\u0007M\u0003\u0014ðí°à÷ÑÄ\u0093Ûá¸®¿¯Ä\u0084\u0094Ùu\u007F`67\u0004HZX2&-!9\u0011\u0019Q\u001E\u0010ô\u00ADöôÎÍ\u0090ÃÛ½¸ÿú\u0092\u009D\u008C\u009EÝd\u007F30\u000BJ@ZYna|S", "9^x\t\u0081Ö'\u0085\""),
                Unscramble("\n\u000EfI18>-1\u0002M\u0015[õæâó¾ÒÅÇÒá©ï¦¼\u008D\u0099Ò\u0096g({~oAN\u0012\u0013`$&4.\u0002\t\u0005\u001D\rõ\u00ADòôÐ\u0089ÙÃß©¥°³\u009B\u008D\u008BÖ\u009Fj`w:UMWB\u0011d8':\u0008G\u000F\u0006\\©\u00A0»ñëÇÁÝØâ¨¾³þ\u0087\u0083\u009F\u009E(#:9\u0014", ""),
                Unscramble("\u0089\u008BáÌ²µ¡\u00A0²\u0087Ê\u0090Øwh|q<TCEP\u001F'm$:\u000B\u001BP\u0018\u0018¥ì³øÀËÄÂÔ§\u00A0òº\u0088\u0086\u009C\u0094\u009Fpn`j\0AAG\u001C*$=11\u0003M\u0017\u0014æì¼·íÐÏÛ\u009A\u00A0»ï¶©\u008C\u0082\u0081Ùh{/\u007FsHB\\\\`$!19\u0003D{", "5kÖ-Y½,"),
                Unscramble("àô\u009D\u008D\u009BÐ\u0094\u0091bh4yNFS\\Mil#/\u0015H\u001B\u001E\u000Fáî²ù\u0080ÅÏÖ×·£²³ÿ\u0085\u0085\u0095\u0089bie}mU\r[Ub=827\u0017L\u001C\rï¨ãÿóÁ\u008BÓÛ¯±«õ¨\u008B\u008FÑ\u0088auornBZY\u0014\u001F2%1{\u0001\u0006\u001E\u0003\u001Bëø³îÎ\u0088ÜÃÏ¶¤§·\u0084Ç\u0087\u009BÜe+qvDB\u000EWP,):x0\u0008M\0\u0013ç©üþðÀ\u008CÑß\u00AD§¸úý\u0090\u0083\u0097\u0097!|gdxA\u000B_V2\"n5|\u0001\u000B\u0012\u0013\u000Bïîÿ»ÁÁÑÅß¦¸¶¨\u0092È\u0080\u0098ÝqdvsS\u0008@ASd';7\u0005G\u000C\u0010\u0010ìý±ì÷Ã\u008D×Ô¬½µ¹ªÅ\u0098\u009CÚq|beqPBW\u001A(&o7}\u0007\u0004\u0016\u001C\u00A0åâúÿÈ\u0084»", "zJP¸óq\u008D«\u000CzÍ\u0005")
            });

            // The related-thought section, with its surrounding text, is added only when
            // relatedText has visible content, so an empty joined name list leaves it out
            // entirely.
            string userPrompt = Unscramble("", "Èe'\u0086RópÉ") + result.ThoughtName +
                                Unscramble("\u0014q", "") +
                                Unscramble("±\u008E\u0087»", "bú\"\u001Dûª¦>\u0089\u0004©DÂ") +
                                (string.IsNullOrWhiteSpace(relatedText) ? "" :
                                 Unscramble("!\u0003\n\u001C\u0008êåÿùó\u0086îÛÕ¶¬¨£äÅ\u008C", "×\ni\u0015Þ«ª") + relatedText + Unscramble("`\r", "ó8N\u0085E°Õë\rj\u0083¤ñº")) +
                                Unscramble("\u0015\u0012kG", "") +
                                Unscramble("\u0082¢©¼²Ã\u0093\u009E\u008Dr'`zhF\nS]S):n", "E.Óy\u008B.ð");

            float temperature = result.Temperature;
            // Gpt4o maps straight to the library's model constant; any other setting is resolved
            // through AIClient.GetModelId.
            string model = AIState.Settings.Model == AIModel.Gpt4o ? Models.Gpt_4o : AIClient.GetModelId(AIState.Settings.Model);

            // 使用 Task.Run 包装异步调用
            await Task.Run(async () => {
                // Each streamed chunk is handled as it arrives rather than after the whole reply.
                await foreach (var chunk in AIClient.StreamChatAsync(systemPrompt,
                                                             userPrompt,
                                                             temperature,
                                                             model))
                {
                    // Throws OperationCanceledException, which ends the stream loop and propagates
                    // out of ExecuteAsync; chunks already posted stay in the editor.
                    cancellationToken.ThrowIfCancellationRequested();
                    
                    // Post queues the append on the UI context without waiting, so the stream
                    // keeps reading while the editor updates.
                    uiContext.Post(_ =>
                    {
                        bool handled;
                        context.NotesEditor.AppendText(chunk, out handled, true);
                    }, null);
                }
            });
        }

        /// <summary>
        /// Loads the graph for the given thought and joins the names of its Thoughts in the order
        /// the response lists them.
        /// </summary>
        private string GetRelatedThoughtNames(Guid thoughtId)
        {
            var a = new List<string>();
            var response = ((Brain)App.ActiveBrain).GetThoughtGraph(thoughtId, false, false);

            // A failed lookup throws with the thought id appended, so the caller's run stops
            // before any request is sent.
            if (!response.IsSuccess())
            {
                throw new Exception(Unscramble("去", ";Ë_r\u008F") + $"{thoughtId}");
            }
            
            foreach (var thought in response.Data.Thoughts)
            {
                a.Add(thought.Name);
            }
            
            return string.Join(Unscramble("º½", "Â¹ü\u001D\u0086>"), a);
        }

        /// <summary>
        /// XORs each character with a mask built from the first four key characters. Their sum,
        /// truncated to a char, is the seed, and the mask at index i is (seed + 7*i) % 255, so only
        /// the low byte changes. For example, with seed 100, index 3 uses 121 and index 23 uses 261
        /// % 255 = 6. Running the result through again with the same key restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
