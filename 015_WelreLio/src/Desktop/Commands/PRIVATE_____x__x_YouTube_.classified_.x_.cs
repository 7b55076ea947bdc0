/*
 * Expands a note with a streamed chat-model reply. The source text is the editor selection if
 * there is one, and otherwise the active thought's note text. RunAsync creates a note from that
 * text and builds a system prompt that embeds the new note's id. It then streams the model's reply
 * chunk by chunk into the editor. Every prompt, icon and label string is first rebuilt from its
 * encoded form by Unscramble.
 */
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using WelreLio.UI;

namespace WelreLio.Desktop.Commands {
    [Command("Notes.Expand")]
    public class ExpandNoteCommand : AiCommand {
        
        /// <summary>
        /// Enablement checks only the active thought's note text, not the selection, so a note that
        /// is blank or all whitespace disables the command even when text is selected.
        /// </summary>
        public override bool IsEnabled(CommandContext context) {
            return base.IsEnabled(context) && 
                !string.IsNullOrWhiteSpace(Workspace.NoteStore.GetNoteText(App.Session.ActiveThought));
        }
        
        /// <summary>
        /// XORs each character with a mask that depends on the key and the position, so applying it
        /// twice with the same key gives back the input. With salt s, index 0 uses mask s % 255 and
        /// index 1 uses (s + 7) % 255.
        /// </summary>
        static string Unscramble(string data, string key)
        {
             // Only the first four key characters count, and their summed codes are narrowed to a
             // char, so any later key characters have no effect.
             var salt = (char)(key[0] + key[1] + key[2] + key[3]);
             var array = data.ToCharArray();
             for (int i = 0; i < array.Length; i++)
             {
                 // % binds tighter than ^, so the mask is reduced modulo 255 before the XOR and
                 // always stays in 0..254.
                 array[i] = (char)(array[i] ^ (salt + i * 7) % 255);
             }
             return new string(array);
        }
        

        /// <summary>
        /// The icon name depends only on whether the editor has a selection, and each branch
        /// decodes a different string before passing it to Strings.Get with index 0.
        /// </summary>
        public override string GetIconName(CommandContext context) {
            if (!App.Editor.Selection.HasSelection)
            {
                 return Strings.Get(Unscramble("",
                     "³ÔèU\u001E^"
                 ), 0, false);
            }
            return Strings.Get(Unscramble("@e|u~HI\u001Au-=5$p \u0014\u0003\u001BïìÜóñÁÈÆÐ¯©",
                 "\u001A+IGÌÄª#ßàüwS\u001D"
            ), 0, false);
        }
        
        /// <summary>
        /// The menu text follows the same selection split as the icon but passes index 1 to
        /// Strings.Get.
        /// </summary>
        public override string GetMenuText(CommandContext context) {
            if (!App.Editor.Selection.HasSelection)
            {
                return Strings.Get(Unscramble("bGB[\\*/|\u0017\u000F\u0013\u000B\u0006RÆòáùñÂãÛÏ§", 
                 "?ÕJÁ,ÜÞo<"
                ), 1, false);
            }
            return Strings.Get(Unscramble("", 
             "\u001A+IGÌÄª#ßàüwS\u001D"
             ), 1, false);
        }

        /// <summary>
        /// The display name is decoded again on every read rather than cached.
        /// </summary>
        public override string DisplayName { get=>Unscramble("", 
                 "u=\u00ADí»¡(Á"
             );}

        /// <summary>
        /// Passes null input, so RunAsync reads its text from the editor and note store instead of
        /// from its input parameter.
        /// </summary>
        public override void Execute(CommandRunner runner) {
            Start(runner, null, ExecutionMode);
        }

        protected override async Task RunAsync(CommandRunner runner, string input, CancellationToken cancellationToken, SynchronizationContext syncContext, CommandOptions options = null) {
            var selection = runner.Editor.Selection;
            var hasSelection = runner.Editor.Selection.HasSelection;
            // The selected range is read even when nothing is selected; in that case the result is
            // discarded on the next step.
            var selectedText = runner.Editor.Document.GetText(selection.Start, selection.End, false);
            var noteText = runner.NoteStore.GetNoteText(runner.ActiveThought);

            var text = hasSelection ? selectedText : noteText;
            
            // The note is created before any prompt is built because its id is spliced into the
            // system message below.
            var id = await CreateNoteAsync(text);

            // The active note's text is cleared only when it, rather than a selection, was the
            // source text.
            if (!hasSelection) {
                runner.ClearNoteText();
            }

            // Switches to editing mode only if the line at the selection start is still in the
            // document.
            if (App.Editor.Document.Contains(App.Editor.Selection.Start.Line)) {
                App.Editor.SetMode(EditorMode.Editing);
            }

            // The system prompt is the concatenation of many decoded pieces, with the new note's
            // id inserted between them.
            string systemMessage = Unscramble("\u009C£¦ú\u0080\u009A\u008AÖ\u009Ck,riRA\\B\\*?r-\u0008\u0006\u001AU\u0014ææáë¿ÓÞÑÉ±éµ¯®\u0084\u0082\u0097Úwy\u007Fy>QDVS3h\"7/\u000F\u000F\u001D\u000Eî§àúèÆÙ\u009F\u0098úª¬¶´\u0090\u0088\u0084\u0092Þic4xMGS^M l'?\u0019\u001CCV\töêüêÆÈÜØÕ\u00AD\u00ADñ±«Æ\u0084\u009A\u008Fl*u}kGDX^&i5/.\t\r\u001D\u001Bõáàøî\u008A\u008Bööà\u0089\u0081\u0081ü\u008F\u008F\u0090\u0093 sfp<SX^UO2m;)B\u000E\u0005\u001E\u001AààúôÄÛ\u008FÂÕ¥¿ò\u00A0\u008F\u0092É\u0083\u0099$iw|N\u0007^GS5#5=;F\u001A\u001D\u000Fê©äø¾ÑÄÖ\u009A´»ª¤óî", 
                "Ö¡\r@\u0080¯gN"
                ) + Unscramble("]ZS\u008F", 
                    "\tý`\t"
                ) + Unscramble("", 
                    "r¼X¦¨;h"
                ) + Unscramble("rK@~", "")
                + Unscramble("", "")
                + Unscramble("", 
                    "ms?\u008Fî¹X=S"
                ) + id
                + Unscramble("C\n]YQ!85<\u0007Gz", "")
                + Unscramble(";0\t!", 
                    "a3p/0.a09:j"
                ) + Unscramble("x7:$83E\u0001\u0012\u0008êìàáó\u0084ÙÇÕ¥´ôß", 
                    "G¬dâäuÐ\u00100§\u00A0\u0094"
                ) + Unscramble("\u001D\u0017k6)s.\t\rOU]çãóëÁÄÚÐÎã¬¾´³\u0089\u009A\u0091\u009F#hh8~\u0006^DZ!,p#1E\u0008\u0016\u0014îüê¶ü\u0084ã×Ø¤®\u00A0²ðÃ\u009D\u0099\u009Drb.6<TEDT[f?1+\u0010\u000C\u0003\u0012\u0010ñ¬òô\u0081\u0094Ç\u0087\u0083èëñúÀ\u0090\u0081\u0080\u0090`+`|PUKFY->q91FQ\u001CI¼©ñùú\u0085ßÜ\u009A®¦áÜ", "")
                + Unscramble("", 
                    "çº\u001F¦Me"
                ) + Unscramble("±\u0083ÿÂÝ\u009F²¥±ûÏÉ\u0093\u009F\u009FtlwoG[\u0010QQ) <-\u0004\u000CO\u0014\u0004¤ê²êÐÆÍÐ\u009C¥¥£ø¼\u008E\u0088\u0097\u0090aei8sO^@HlC", "")
                + Unscramble("", 
                    "¨½\u009B#jf}\u0006"
                ) + Unscramble("S¥Ùàÿ\u0081ÜÇÄØ¡ëº\u00A0\u0090\u008F\u008B\u009B\u008F$&?4\0AAG\u001C\"j97-\u000F\u0017\u001B\u0015öèü·ìÐÀÖ\u0094Ë", 
                    "ÅØ\u000CÓ\u009D\u0003Ì\u00A0áM\t"
                ) + Unscramble("pD>\u0001\u001C\u00A0óæð¼\u009D\u008AÒÐÞ´¬·¯\u0087\u009BÐ\u0091\u0091ja{lGM\u0010UGe-s)\u0011\t\u000C\u0013]âäà¹ÂËÁÖ×²¿¾¬º\u0095Ãþ", "")
                + Unscramble("", "")
                + Unscramble("\u0003\u0015o68#7*\u0008\tT\u001A¢þÿåú\u0085ÛÚÎ©è®ö\u00AD\u0085\u0082\u0080Ùnn/bjK\u000B\u0018\u0019#//'=\0\u001E\u0014\n\u000C¦ëûé\u0082ËßÛÚå¸¶¢\u0095ÄÏ\u0085\u0088fd3{R\u0008\u0005\u001C_+'6sJId", 
                    ")I\u00892Ìy"
                ) + Unscramble(":>vYAH.=!2}\u0005K\u0005\u0016òã®âõ×Â\u0091Ù\u009F¶¬½©Â\u0086\u0096×\u008An\u007Fq~\u0002\u0003\u0010TV$>29\u0015\r\u001D\u0005]âäà¹ÉÓÏÙÕ\u00A0£«½»Æ\u008F\u009B\u0097g*e}gR\u0001\u0014H7*8w?\u0016LYP«áû÷ñÍÈ\u0092Ø®£î·³\u008F\u008EÛÒ*)\u0004", "")
                + Unscramble("", 
                    "Y.äÌó\u0019¿Ïp&/_"
                ) + Unscramble("", 
                    "ÎªÍ}f\u0001\u0003«)8"
                );

            // The user message is a decoded prefix followed by the chosen source text.
            string userMessage = Unscramble("\u001C*.)D\r\u001D\u000B\u00A0ÂâôþÌØÐÌÖ©£îÑè", 
                "ªÓ³\u0016¹@O>¤Dû|\u0085"
            ) + text;

            float temperature = 0.7f;
            // The Dedicated setting maps to the library's GPT-4o model constant; every other
            // setting is resolved through ChatClient.GetModelName.
            var model = Preferences
                .Ai.Model == AiSettings.ModelKind.Dedicated
                    ? OpenAI.ObjectModels.Models.Gpt_4o
                    : ChatClient.GetModelName(Preferences.Ai.Model);

            // Streaming runs on a pool thread, while each chunk is posted back to syncContext so
            // that editor edits happen on that context; Post returns without waiting for the
            // insert.
            await Task.Run(async () => {
                // execute our model endpoint query
                await foreach (var chunk in ChatClient.StreamChatAsync(
                    systemMessage, userMessage, temperature, model)) {
                    // Cancellation is checked only after a chunk arrives, so a chunk received
                    // after cancellation is dropped rather than inserted.
                    cancellationToken.ThrowIfCancellationRequested();
                    
                    // enable iterative output with successive calls of queue
                    syncContext.Post(delegate(object state) {
                        runner.Editor.InsertText(chunk, out _, true);
                        return;
                    }, null);
                }
            });
        }
        
        
    }
}
