/*
 * Runs an AI summary of the active thought's notes, or of just the selected part, and streams the
 * answer into the notes editor. The title and description depend on whether the editor has a
 * selection. Execute hands off to the base class's StartRequest, which leads to RunRequestAsync.
 * That method picks the source text and detects its language. It then builds a system prompt with
 * the language spliced in, chooses where the answer goes and streams the model's reply there piece
 * by piece. Every literal string is stored encoded and turned back into text by Decode at run
 * time.
 */
using Ixlerio;
using Ixlerio.Text;
using SkiaSharp;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Ai;
using WelreLio.Common;
using WelreLio.Desktop;
using WelreLio.Desktop.Notes;
namespace WelreLio.Desktop.Commands
{
    [CommandId("Notes.Summarize")]
    public class SummarizeNotesCommand : AiCommand
    {
        /// <summary>
        /// The command is offered only when the base check passes and the active thought's notes
        /// contain something other than whitespace.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            return base.IsEnabled(context)
                && !string.IsNullOrWhiteSpace(Services.Notes.GetNotesText(DesktopApp.ActiveView.ActiveThought));
        }

        /// <summary>
        /// The title is picked by whether the active notes editor has a selection, not from
        /// anything in the context argument.
        /// </summary>
        public override string GetTitle(CommandContext context)
        {
            if (!DesktopApp.ActiveNotesEditor.Selection.HasSelection)
            {
                return Strings.Localize(Decode("Æãþ÷ÀÆË\u0098ó«¿·ªÎ´\u009B\u0098\u0091ey{cEiAAY", ""), 0, false);
            }

            return Strings.Localize(Decode("J\u007FzsDBW\u0014\u000F';3.J8\u0007\u0014íæüüæÆùÔÔÚ¥¹½´\u008C", ""), 0, false);
        }

        /// <summary>
        /// This follows the same selection test as GetTitle, but passes 1 instead of 0 as the
        /// second argument to Localize.
        /// </summary>
        public override string GetDescription(CommandContext context)
        {
            if (!DesktopApp.ActiveNotesEditor.Selection.HasSelection)
            {
                return Strings.Localize(Decode("±\u0096lenxy\ne]M%4`\u0006)\u000E\u0007\u0010\n\u0016üèÚôÖÌ", "ï\tõ\u0004Tè¡X"), 1, false);
            }

            return Strings.Localize(Decode("", ""), 1, false);
        }

        public override string Hint
        {
            get
            {
                return Decode("", "");
            }
        }

        /// <summary>
        /// A null prompt is passed because RunRequestAsync ignores its prompt parameter and builds
        /// its own prompts from the notes.
        /// </summary>
        public override void Execute(BrainView view)
        {
            StartRequest(view, null, RequestOptions);
        }

        protected override async Task RunRequestAsync(
            BrainView view,
            string prompt,
            CancellationToken cancellationToken,
            SynchronizationContext uiContext,
            AiProgress progress = null
        )
        {
            TextSelection selection = view.NotesEditor.Selection;

            bool hasSelection = view.NotesEditor.Selection.HasSelection;
            string selectedText = view.NotesEditor.Document.GetText(selection.Start, selection.End, false);
            string notesText = view.Notes.GetNotesText(view.ActiveThought);
            // With a selection only the selected text is summarized; otherwise the whole of the
            // thought's notes is used.
            string sourceText = hasSelection ? selectedText : notesText;

            // The detected language is inserted twice into the system prompt below.
            string language = await GetLanguageAsync(sourceText);

            TextPosition insertPosition;
            // The answer goes right after the selection, or, with no selection, at the end of the
            // notes. In that case the position is read back from the caret after moving it there.
            if (hasSelection)
            {
                insertPosition = selection.End;
            }
            else
            {
                view.MoveCaretToNotesEnd();
                insertPosition = DesktopApp.ActiveNotesEditor.Selection.End;
            }

            // The system prompt is built by joining decoded fragments, with the detected language
            // placed between them.
            string systemPrompt = Decode("Ôûî\u0082ÈÂÒ\u009E¤¢ó»\u0092\u009B\u0086\u0085\u0089dbg:U@NB\u001D,.>)\u0013G\u001B\u0006\u0019ñù±ëêËÀÕÉ«³µ÷ª\u008D\u0089\u009A\u0088\"dqeuACDTa& \"8\u0017ER=Ï§ÀÚÈ\u0083ÆÔÙÔæ¹¼¾Â\u0099\u0082\u0098\u0093vy4tP\tWBW!)?3\u000F\r\u001CV\tìêæ¹ÙÈÛ\u0092Ê¦ê³½º\u0088Í\u0084\u0089l|x|zB\rCR6!p#1E\u0018\u001B\u001F¡ýüóï\u008A¡", "\u0010Ô/y³\\")
                + Decode("xqN`", "")
                + Decode("³\u008F\u0086\u0097>+@|AC\u000EAT&j%='\u0012M\0\u0013ãý°ãöÀ\u008CÆÉ¤ºï¦¯\u008B\u009D\u009B\u009Dd{/orQ\u000BEP4/bu(\u000B\u000F\u001FX\u000FôâðîÁÌ\u0090Ö\u009E¦£½¹\u0088\u009B\u008AÖ\u008Epa~{SQ\u000FAT0#r\u0014\u0001\u0015\u0005\u0011\u0013ôä±þðÔÀÕÏ¶\u00A0¾°þ\u008C\u0082Ó\u008Ejl0qqI@\\M(&(v1\u0005\u0005\u0015\u000Cáàë¯¼", "Ôz8`.<\u00928\u001F")
                + language
                + Decode("Nm", "")
                + Decode("¾·\u008C¢", "")
                + Decode("", "")
                + Decode("", "")
                + language
                + Decode("", "³îAÛmd[")
                + Decode("øü·\u0082\u0094Ørb}esMYT\u0018L.\"!7\u0006I\u0012\u0012^ä¬àòÎÚÛ\u0096Üª¯òº\u008F\u0089\u008D\u009C\u008Fa+alMJOGEc%7x+\u000E\u0008T\u0008íüâôû\u0085ØÖÂµæÅ", "cz$Óbç\u001Ee\u00A0")
                + Decode("íêãß", "öz\u0003L´")
                + Decode("z54::1C\u0007\u0010\n\u0014ââãõ\u0082ÛÅÛÛ¶öÙ", "\u0011T[xrt(")
                + Decode("", "L\u0089Z©ò×¯")
                + Decode("¼¸ÊÕÈ\u0094Ïª¬ðýþ\u0086\u0084\u0092\u0088cjdrl\u0005J\\V-'839D\t\u000BYá§ýåýÀÏ\u0091ÞÐ´í¡µ\u008D\u009B\u0094\u0092\u008Cci4wKZDD\u0010O", "-}\u0018Î\u0090É")
                + Decode("¾ºôÛÊ\u0096É¬®òôÀ\u0084\u0086\u0094\u008Eehf|R\u0007HZP/%&=;F\u000F\r[ã©ãçÿÆÉ\u0093Ü®ºïµµ\u0081\u0088\u0099\u009Bnp/ztW_A\u0017J", "Â~\u0087Ê¼±Ùä¢@m")
                + Decode("\u001B\u001D\u001187y\u0001G\0\0\u0011áïã¸ùÉÁØÔµ¬´÷¼\u009CÌ\u0092Úqyqt{\u0005J\\Ha'=28\u0016\u000E\u0016Yìîýáï\u008D\u00A0", "s÷Õô")
                + Decode("DP\"\rà¬çòÓÍÊ\u0096Õ½»º¼\u008E\u0094ÎØÑ)+tvR\u0007O\u0015T,88\"0\u0008\u0019\u0015\u0017¢ûåûû\u008B¦", "pßâ69ü\u0015éø")
                + Decode("\u0095\u009F\u0093¾±û\u0096\u0081\u0095×À&n|zPHSC[7l55\r\u0004\0\u0001\u0018à«ðà\u0080Æ\u008EÆÌ¢©´ø¹\u0089\u009FÔ\u0099oersnSB@^1gZ", "\u0095°÷zU*j")
                + Decode("¹»ñÜÂÅÑ°¢·ú\u0080È\u0098\u0099\u008Fa,dsU@\u000FW\u001D4*;+@\u0008\u0008UV£éùùíÇÎÀÞ°ºð±±\u0097Ì\u009A\u008Eceyt>QIKNmh<#>\u000CK\u0013\n\u00A0\u00ADçáýÏÃÒ\u0092\u0091Ì", "Ôô.\u009C¼\u00AD")
                + Decode("ª®ÆéÑØÞÍÑ¢íµû\u0095\u0086\u0082\u0093Þqd`s\u0002H\u0010G_,>s5\u0007H\u001B\u0001\u0012¤¡²úÈÆÜÔß·¯£«ÿ\u0080\u0082\u0086Ûae}|?RHLOni#\"=\rL\u0012\t¡¢¥ôòÈÏ\u0098\u0093îÍ", ".éæ\u0088ýK2\u009AË¹ÇNÁM\n+[\u0002")
                + Decode("\u0008\u000C`O3: #3\0K\u0013Y÷èüñ¼ÔÃÅÐ\u009F§í¤º\u008B\u009BÐ\u0098\u0098&y|iGL\u0010\u001D\u001E&$2(\0\u000B\u001B\u0013\u000F÷«ôöÒ\u0087ÇÁÝ¯£²±¥\u0083\u0089Ô\u0099lfu8kCU@\u0017b:%46E\r\0Z«¢¥ÿéÅÇÛÚà¦\u00A0±ü\u0081\u0085\u009D\u009C*-$;\u0016", "")
                + Decode("", "*ù¥ò`\u0018")
                + Decode("", "÷e$Bê\u001A¢9d\u008FÍ");

            // The user message is a decoded prefix followed by the source text.
            string userPrompt = Decode("", "ôé\u0002'Ó\u0087\n¦V\u00A0ñ") + sourceText;

            float temperature = 0.7f;
            // With the OpenAI provider the model is fixed to the library's Gpt_4o constant; for
            // any other provider the name comes from AiClient.
            string model =
                AppSettings.Ai.Provider == AiSettings.AiProvider.OpenAI
                    ? OpenAI.ObjectModels.Models.Gpt_4o
                    : AiClient.GetModelName(AppSettings.Ai.Provider);


            // Collapses the selection to an empty range at the insertion point, where the leading
            // text and then the streamed chunks are typed.
            view.NotesEditor.Select(insertPosition, insertPosition, false);

            bool handled;
            view.NotesEditor.InsertText(Decode("^QOD]}t", "xX\u0094î§\u009C\n¨Pµ"), out handled, true);

            // Streaming runs on a thread-pool thread so the caller's thread is not held while
            // waiting for chunks. Each chunk is posted to uiContext, so every edit to the editor
            // happens on that context, queued in arrival order.
            await System.Threading.Tasks.Task.Run(async () =>
            {
                await foreach (
                    string chunk in AiClient.StreamChatAsync(
                        systemPrompt,
                        userPrompt,
                        temperature,
                        model
                    )
                )
                {
                    // Cancellation is checked after each chunk arrives. The exception leaves this
                    // method through the awaited Task.Run, so the closing text below is not
                    // inserted.
                    cancellationToken.ThrowIfCancellationRequested();

                    uiContext.Post(
                        _ =>
                        {
                            view.NotesEditor.InsertText(chunk, out bool chunkHandled, true);
                        },
                        null
                    );
                }
            });

            // Once the stream has ended, a decoded trailing string is inserted after the streamed
            // answer.
            view.NotesEditor.InsertText(Decode("åüÐ(!\u0019", ""), out handled, true);
        }

        /// <summary>
        /// XOR is its own inverse, so the same text and key both encode and decode a string.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Character i is XORed with (seed + 7·i) mod 255, since % binds tighter than ^.
                // For example, with a seed of 400, index 2 uses (400 + 14) % 255 = 159.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
