/*
 * Asks an AI model to summarize markdown notes and streams the reply into a thought's notes.
 * CanExecute enables the command only when the notes editor holds non-whitespace markdown.
 * ExecuteAsync takes its source text from the selected thought's stored notes, or from the editor
 * when no thought is selected. It builds a prompt around that text, opens the target thought's
 * notes and appends each streamed chunk through the supplied synchronization context. Titles,
 * descriptions, the icon name and the prompt pieces are all produced at run time by the private
 * Decrypt helper.
 */
namespace WelreLio.Desktop.Commands
{
    using WelreLio.Shared;
    using Ixlerio.Model;
    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using OpenAI;
    using OpenAI.Managers;
    using OpenAI.ObjectModels;
    using OpenAI.ObjectModels.RequestModels;
    using WelreLio.Ai;
    using Xwt;
    using Xwt.Drawing;

    [Command("Notes.Summarize")]
    public class SummarizeNotesCommand : AiNotesCommand
    {
        /// <summary>
        /// The base check runs first, and because of short-circuiting the editor's markdown is read
        /// only when that check passes.
        /// </summary>
        public override bool CanExecute(CommandTarget target)
        {
            return base.CanExecute(target) && !string.IsNullOrWhiteSpace(NotesEditorHost.Editor.GetMarkdown(DesktopApp.NotesPane.NotesDocument));
        }

        public override string GetTitle(CommandTarget target)
        {
            // The two branches return different localized titles depending on whether the active
            // thought is selected; both pass 0 as the second argument, while the descriptions
            // below pass 1.
            if (!DesktopApp.CurrentBrain.ActiveThought.IsSelected) return Localizer.GetText(Decrypt("\u0001&=:?\u000B\u0008]4îüêå³÷ÞßÔ¡µ§¯¹\u00AD\u0085\u0085\u009D", ""), 0, false);
            return Localizer.GetText(Decrypt("YNEBWS e\u001C6\u0014\u0002\u001D[/öçüùíÏ×Ñè§¥µ´ª\u008C\u0083\u009D", "\u0017ºÅ\u0082"), 0, false);
        }

        public override string GetDescription(CommandTarget target)
        {
            // Like the title, the description depends on whether the active thought is selected,
            // so the command's text changes with the selection.
            if (!DesktopApp.CurrentBrain.ActiveThought.IsSelected) return Localizer.GetText(Decrypt("uR)&37\u0004I \u001A\u0008æù¿ËêËÀÕÉ«³µ\u0099±\u0091\u0089", "T\u007Fýdå/Ëô"), 1, false);
            return Localizer.GetText("Tóm tắt tài liệu Markdown một cách triệt để và cung cấp cho tôi các đoạn văn có tiêu đề phù hợp. Chuyển đổi tài liệu Markdown thành biểu đồ dấu chấm tốt nghiệp. Chỉ cung cấp kết quả mà không có bất kỳ giải thích hay bất kỳ văn bản bổ sung nào khác. Tài liệu Markdown: ", 1, false);
        }

        public override string IconName => Decrypt("4*/", "\u0011OW");

        /// <summary>
        /// Starts the command with a null argument and the inherited default options.
        /// </summary>
        public override void Execute(NotesCommandContext context)
        {
            RunCommand(context, null, DefaultOptions);
        }

        protected override async Task ExecuteAsync(NotesCommandContext context, string argument, CancellationToken cancellationToken, SynchronizationContext syncContext, ProgressInfo progress = default(ProgressInfo))
        {
            // Both the thought's stored notes and the editor markdown are read every time, but
            // only one of them becomes the source text.
            Thought activeThought = context.Brain.ActiveThought;
            bool hasActiveThought = context.Brain.ActiveThought.IsSelected;
            string thoughtNotes = context.Brain.NotesStore.ReadNotes(activeThought.BrainId, activeThought.Id, false);
            string editorText = context.Editor.GetMarkdown(context.NotesDocument);
            string sourceText = (hasActiveThought ? thoughtNotes : editorText);
            // The prepared text is the one placed in the user prompt, while the system prompt
            // below uses the unprepared source text.
            string preparedText = await this.PrepareTextAsync(sourceText);
            ThoughtId targetId;
            if (hasActiveThought)
            {
                targetId = activeThought.Id;
            }
            else
            {
                // With no selected thought, the editor content is saved first. The target id is
                // then read from the app's current brain rather than from the context's brain.
                context.SaveNotes();
                targetId = DesktopApp.CurrentBrain.ActiveThought.Id;
            }
            // The user prompt is a concatenation of decoded fragments, with the prepared text
            // inserted at two separate places.
            string prompt = Decrypt("ïÒ±ë³«\u0085Ç\u008F\u009BÜexapSSO[Hc>99+F\u0005\u0011\u0017òú°âíÀÞÀ\u009A²½¢»¼\u0096\u0082\u0088\u009C!|gstV\u000B_X2,*:+\rJ\u001F\u0017\u000Bãþº»ææ\u0090ùñ\u0091ì¿¿\u0080\u0083Ï\u0082\u0095`,chNE_B\u001D+9r>\u0015\u000E\n\u0010\u0010êäôë¿ÒÅÕÏâ°¿¢ù\u0093\u0089Ó\u0098gl~7nWCES%-+v*\r\u001F\u001AYôè®áôÆ\u008AÄËÚ´ãÞ",
                                    "\u009AÈÝu4þê"
                                   ) + Decrypt("\\UR\u008C",
                                               ""
                                              )
                            + Decrypt("\u0092¬§°ØÉ¢\u0092\u009Fb-`sG\tDRF1l'2\0\u001CO\u0002\u0015á«çêÅÕ\u008EÅÎ¬¼¸¼º\u0095Í\u008D\u0094v*fqkN\u0001\u0014O*,>w.\u0017\u0003\u0017\u000Fâí¯÷½ÇÄÜÚ©´«õ¯\u0096\u0087\u009C\u0099r~.buWB\u0011u^4&04\u0015\u0007P\u0011\u0011÷áòîÕÁÁÑ\u009D\u00AD¥ò\u00AD\u0088\u0082Î\u0093\u0093hg}nIII\u0015P\"$6->\u0001\u0008N[",
                                      "*.X\u0016Ý\u008Dö%ðF-±\u0010"
                                     ) + preparedText
                            + Decrypt("\u007FR", "Üù><\u008E\u000F")
                            + Decrypt("2\u000B\0>", "zg×e\u009A\u008A")
                            + Decrypt("", "¬1\u0096`ú£¬")
                            + Decrypt("wA1\0\u0003]éþáí\u0080ÕËÆÌ¬¤µøº\u009E\u008E\u0098\u008Epcg}s_\r]Ub=82~\u0005", "êû\u001AY/`")
                            + preparedText
                            + Decrypt("\u001C£æðöøÓÌÓÞìÃ", "\u000CY·_\u0015?Xf=\u00104")
                            + Decrypt("Ö#^y}?THGK-'#2~\u0016\u0004\u001C\u000Fíì¯ôø\u0084Ê\u0092Ê¨¨¼¡ü\u0082\u0084\u0095Øch`vuPO\u0011KJ+ 5)\u001BI\u001F\u0011^ñäöºÒÇÚÄÞ¡ë¦¼\u0098\u0093Àÿ", "\u000B®gÚD\u0082lï!f¥&\u0013&¶")
                            + Decrypt("YV¯\u0083", "\u0089\u00131¦ÌééLÊÛÖ")
                            + Decrypt("¸vyewr\u0006@UI)-? 0E\u001E\u0006\u0016äûµ\u009C", "¼\u0099µïSRª")
                            + Decrypt("~z4\u001B\nV\tìî²º\u0080ÄÆÔÎ¢©¥½\u00ADÆ\u008B\u009B\u0097oef}{\u0006OM\u001B#i#'?\u0006\tS\u000Eî¨ëóóËß×\u0099¡ç\u0086°½\u0087\u0083\u009F\u009F,'y}yQO\u0011\u001B\u001F1\"!7\u0006I\u0002\u0012\u000E÷éàÿÏÜ\u008F×Óä÷ºèÞËÎÖß$|}lLC\u000EGY384+:\u0008\u0019T\u001Aì©¬ÿ¬\u009B\u008CÒÔ¥è¼¹ý\u008B\u0085Üó", "")
                            + Decrypt("", "")
                            + Decrypt("", "g\u001F\u009B<õQo=Ä")
                            + Decrypt("ñÃ¿\u0082\u009D f.{iNHTJ\u001F \"87\r\u001E\u0015\u0013^çõ³û\u0081Ûß×Þ¡ë´¶\u0092Ç\u0081\u0087\u0098ayw}\0KGFH0d[", "\u008B{óáìW\u009AöÎ=D")
                            + Decrypt("", "0,Úz©ºuQÄË")
                            + Decrypt("ÿùµ\u0094\u008BÕ\u0088ln2'\0DFTN\")%=-F\u000B\u001B\u0017îæçòú\u0085ÎÊ\u009A\u00A0è¼¦¼\u0087\u008EÒ\u009Fnz/tqKHYH5(:0/M`", "")
                            + Decrypt("\u0015\u001F\u00158&)\r\u001C\u001E\u0013^ä¬äõÓÌ\u008FÁÔ°£ò¸À\u0097\u008F\u009C\u008E$dt9\n\u0007M]]1+2,:\u0014\u001ET\u001Díû°þêÄÀÚÙá¼ª®©ÈË\u0081\u008Cb`/wn\u0004\u0001[M!+'6vM`", "Ï\u00AD¢\u00182")
                            + Decrypt("FR*õõüúéÍÎ\u0091Ù\u009F±¢¦¿Â\u009E\u0099\u0083\u0096&l4kC@B\u0017Q#l'-\u000EHEV\u001EìêàøÃÓËÇÏã¬¾ªÿ\u0084\u0082\u0098\u009F#~t`k\n\rGN!!p6-EFY\u0018îäë¼·\u008A¡", "þå\u001Dil\u0013÷=")
                            + Decrypt("¢¶ÎÑÙÀÖµ©ªõ½Ã\u009D\u009E\u008Ad'y|hK\nP\u0018O'$&{\r\u000FP\u0003\u0016÷éöº\u008B\u0088ÌÞÜ¶ª±\u00AD\u0085\u0095\u009DÕ\u009Aky2pTFB\\_*04<\u007F\u0004\u0002\u0018\u001F¢ýõïê\u0089\u008CÀÏ¢\u00A0ï·®ÄÁØÓh|nztG\u000BSW$g,:0\u0007@[RQ\u008C", "â\u0007»é¬")
                            + Decrypt("\u00AD§ÝàîÑÅÄÖÛæ¬ô¬\u008D\u009B\u0094×\u0089oy|;C\t@VW7l<<A\u0008O\u0014\u001CçàæðÃÌ\u008EÖÔ¢¸°»«\u0083\u009F\u0087Ûeec8vHA]U'i38:\0@S\tôëç¶ü×\u008BÒÍ¨®½õµ\u0090Ê\u0098\u0096ln`p<@EU]_hG", "/-è;z\u001A\u000C\têæ\u0095¢À>\u0084")
                            + Decrypt("AS<îú¯õòÀÎ\u0092Û¬¨\u00AD¾¯ÏÊ\u0081\u008Dt'z}nFO\u0011X\u001F$,70\u0016\0\u0013\u001C^æäòèÀËÛÓÏ·ë½·À\u0093\u0086\u0090\u0095v+}nN\u0007B\\R&j0:0\u0010\u0008T\u000Fêì°çÿ×ÍÔÈ\u00A0¸§úý\u0090\u0083\u0097ÙbgabxJ_\u0012M/g= .\u0011\u0005\u0004\u0016\u001B¦äú»Ã\u0089ÓØÚ\u00A0ì±¶\u008E\u008B\u0084Ö\u0092k,grD\u0008C_S!k0<\u000C\u0008\u0019Y\\÷âôö¿ÒÅÆÞ§é½¸¬\u0080Ì\u0093Ú`hs|jLOX\u001A\" .$<\u0007\u001F\u0017\u000Bó§áû¼×ÂÔÑÍæ¢£µÂ\u0085\u0099\u0099\u009B&oqwM^\u0010CV l05\u000F\u001C\n\u0018\t¤ÿý¹ÓÒÜÇÓ¶¤µø¶\u0088Í\u0095Û`eu}?DA[X)gZ", "n\u0092</i\u0081");
            // The raw source text is appended after a decoded prefix, so the model receives the
            // notes in both the system prompt and the user prompt.
            string systemPrompt = Decrypt("tBVA\u001C7%q\u000B*\u000B\0\u0015\tëóõ\u00AD\u0094¯", "") + sourceText;
            float temperature = 0.7f;
            // Gpt4o maps to the library's Models.Gpt_4o constant; every other setting is resolved
            // through AiClient.GetModelName.
            string model = AppSettings.Current.AiModel == AiModelKind.Gpt4o ? Models.Gpt_4o : AiClient.GetModelName(AppSettings.Current.AiModel);
            // AppendNotes takes no thought id, so this call decides which notes receive every
            // later append.
            context.Brain.OpenNotes(targetId, targetId, false);
            bool appended;
            // A decoded leading text is appended before streaming starts; the appended flag is not
            // read afterwards.
            context.Brain.AppendNotes(Decrypt("", ""), out appended, true);
            // Streaming runs on a thread-pool task. The UI-bound appends are posted back to
            // syncContext instead of running on the task's thread.
            await Task.Run(async () =>
                           {
                               // The enumerator gets a default token, so cancellation is noticed
                               // only between chunks. A cancel therefore takes effect after the
                               // next chunk arrives and before it is appended.
                               global::System.Collections.Generic.IAsyncEnumerator<string> stream = AiClient.StreamCompletionAsync(prompt, systemPrompt, temperature, model).GetAsyncEnumerator(default(CancellationToken));
                               try
                               {
                                   while (await stream.MoveNextAsync())
                                   {
                                       var chunk = stream.Current;
                                       {
                                           // Throwing here leaves the loop and runs the finally
                                           // block that disposes the stream. The exception also
                                           // propagates out of the awaited task, so the closing
                                           // append below is skipped.
                                           cancellationToken.ThrowIfCancellationRequested();
                                           // The chunk variable is declared inside the loop, so
                                           // each posted callback appends its own text rather than
                                           // the latest one.
                                           syncContext.Post((object _) =>
                                                            {
                                                                bool chunkAppended;
                                                                context.Brain.AppendNotes(chunk, out chunkAppended, true);
                                                            }, null);
                                       }
                                   }
                               }
                               finally
                               {
                                   if (stream != null)
                                   {
                                       // Disposing the stream asynchronously releases the
                                       // completion stream whether the loop ended normally, by
                                       // cancellation or by an exception.
                                       await stream.DisposeAsync();
                                   }
                               }
                           }
                          );
            // The closing text is appended only after the whole stream has been consumed without
            // an exception.
            context.Brain.AppendNotes(Decrypt("ÖéÇÜÕ\n", "nrø\u0003½à«\u0088"), out appended, true);
        }

        /// <summary>
        /// Each character is XORed with a mask of (seed + 7 * i) % 255. Because % binds tighter
        /// than ^, the mask stays in the range 0 to 254. For example, with a seed of 300 the first
        /// character uses mask 45 and the second uses 52. Applying the function twice with the same
        /// key returns the input, and an empty cipher text yields an empty string.
        /// </summary>
        private static string Decrypt(string cipherText, string key)
        {
            // Only the first four key characters matter; their sum is cast to char, so it wraps at
            // 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = cipherText.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
