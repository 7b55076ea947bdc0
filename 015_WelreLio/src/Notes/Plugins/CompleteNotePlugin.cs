/*
 * Adds a note command that sends either the selected text or the whole note to an OpenAI chat
 * model and streams the reply into the editor right after that text. The command is offered only
 * when an API key is stored, and its title and description depend on whether the editor has a
 * selection. Execute hands off to RunWithProgress, and ExecuteAsync detects the source language,
 * builds a system prompt around it, and inserts each streamed token through the supplied
 * synchronization context. The fixed strings are produced at run time by DecodeString.
 */
namespace WelreLio.Notes.Plugins
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Ixlerio.Text;
    using WelreLio.Desktop;
    using WelreLio.Desktop.AI;
    using WelreLio.Plugins;

    [PluginInfo("Notes.Complete")]
    public class CompleteNotePlugin : NotePluginBase
    {
        /// <summary>
        /// Needs both the base check and a stored OpenAI key that is not blank or whitespace, so
        /// without a key the command is disabled rather than failing at request time.
        /// </summary>
        public override bool IsEnabled(PluginContext context) => base.IsEnabled(context) && !string.IsNullOrWhiteSpace(SecureStore.Instance.GetValue(App.SettingKeys.OpenAiApiKey));

        /// <summary>
        /// The selection state is read from App.ActiveEditor at call time, so the title can differ
        /// between two calls if the selection changes.
        /// </summary>
        public override string GetTitle(PluginContext context) => !App.ActiveEditor.Selection.HasSelection ? Localizer.GetText(DecodeString("èÝÔ\u00AD¦\u00A0±ò\u00AD\u0085\u0085\u009Ds)MzqSFTLZ\u0008\" >", ""), 0, false) : Localizer.GetText(DecodeString("", "ÚÈ)^ù\u008D\\"), 0, false);

        public override string GetDescription(PluginContext context) => !App.ActiveEditor.Selection.HasSelection ? Localizer.GetText(DecodeString("", "§Äõs$ùX\u008F\r"), 1, false) : Localizer.GetText(DecodeString("O|wLIAR\u0013\n$&<\u0013I-\u001A\u0011óæôìúõÈØÞ¡½¹¸°", ""), 1, false);

        public override string IconName
        {
            get
            {
                return DecodeString("Æãþ÷ÀÆË\u0098ó«¿·ªÎ¤\u0081\u0098\u008Chnf|nHZP", "¼\u0015¬\u0007Hmi");
            }
        }

        public override void Execute(NoteEditorContext context)
        {
            // Passes a null argument, so ExecuteAsync does not use its argument parameter for this
            // command.
            RunWithProgress(context, null, DefaultRunOptions);
        }

        protected override async Task ExecuteAsync(NoteEditorContext context, string argument, CancellationToken cancellationToken, SynchronizationContext syncContext, ProgressReporter progress = null)
        {
            // The selection and both texts are captured before SelectAll or any insertion changes
            // the editor, so the prompt reflects the content as it was when the command started.
            TextRange selection = context.Editor.Selection;
            bool hasSelection = context.Editor.Selection.HasSelection;

            string selectedText = context.Editor.Document.GetText(selection.Start, selection.End, false);
            string noteText = context.Notes.GetText(context.ThoughtId);
            // With a selection only that range is sent; otherwise the whole stored note text for
            // context.ThoughtId is sent, even though selectedText was also read.
            string sourceText = hasSelection ? selectedText : noteText;
            string language = await DetectLanguageAsync(sourceText);
            TextPosition insertAt;
            if (hasSelection)
            {
                insertAt = selection.End;
            }
            else
            {
                // With no selection, the whole document is selected so that the end of that
                // selection becomes the insertion point after all existing text.
                context.SelectAll();
                insertAt = App.ActiveEditor.Selection.End;
            }

            // Collapsing the selection to a caret at insertAt keeps the inserted separator and
            // tokens from replacing the selected text.
            context.Editor.Select(insertAt, insertAt, false);
            // Writes a fixed separator before the reply, so the streamed tokens start after it
            // rather than directly against the source text.
            context.Editor.InsertText(DecodeString("«¢", "ù(\u0084úÍ\u0010G"), out _, true);

            // The system prompt is assembled from fixed pieces with the detected language spliced
            // into the middle, so the model is told which language to answer in.
            string systemPrompt = DecodeString("\u00010\u0013M\u0015\tç©ñù¾ÄßÀÓ²¼®¸©Ä\u009F\u009A\u0098u(gsqTX\u0012L3\"<&|\0\u0005\u001C\u0008\u0013ãùñ´ÇÑÀÖÐ¡ì¼´Á\u0081\u0081\u0095\u0092h|\u007F\u007FUM\u000F[\\6 66\u0017\tN\u001B\u0013÷ïâ¶¿ââ\u0094õ\u008D\u009Dð»»\u0084\u0087Ó\u008Ejl0glJACNa'=v:\u0011\u0002\u0016\u001Cìîàðï\u0083ÞÙÙËæ´»®Å\u009F\u0095×\u009Cchz;R[_AW!)7z\u0016\u0001\u001B\u001E]ðä²íÈÂ\u008EÀÏ¦¸ÿÒ", "CLÑö¯\u0002\u001B")
                + DecodeString("#81)", "")
                + DecodeString("óÏÆ×ùê\u0085°ºÆ\u0098\u0087\u009Eq*fqsJ\rDI-?93;E\u0015\u001C\u000F¡ÿæâõ\u0084ß×Á´çº½½\u0097Ê\u0098\u008B n`vsNZ]]K#m;)B\u001A\u0005\u0014\u001Dìâðî\u008F\u0088ÿÚØ¥¸·ù\u0083\u0088\u0083\u0085\u0090a\u007Fw9OU\u000EPD3+?<\u007F\u0013\u001D\u001B\u0015¢àä»¾ÇÉÔÓ¯¦¦¸ºÄ\u009C\u009A\u009Csm/buA\u000BF\\83n99\u0002\u001C\u0014\u000B_éëò·\u0082ÈÃ\u0097×£ìªµ\u0094Ï\u009D\u0093Ýfc}nHFZ_S#k&1\u0005G\u0001\u0007\u0015äãÿùó\u0086ÙÜÔ·®¸£þ\u008C\u0082Ó\u009B\"~qn>QDRNa.*31\u0017K\u0011\u0016èâüðò×\u008AÐÖÛæ£µ¯\u0097\u009B\u0091\u009BÒ&z|rNL\u0010DJ$5:4\u0006H\u001B\u0004\u0008á«æö\u0080ÓÆÐ\u009Cª¤¸¬¶\u0087\u0081Ô\u0098lde}gR\u0003>", "R)²ygT,\u0010R")
                + DecodeString("\u001A\u0013hF", "©XÈlm\u008F\u00A0\u0087£")
                + DecodeString("", "")
                + DecodeString("+-MtW\t]BM1l!?\u0012\u0018\0\u0018\u0019¤îêúÌÒÝÜÊ¦¦¨ø¶\u0088Í\u0080\u0093f*q", "")
                + language
                + DecodeString(")p;?\u000B\u000B\u0006\u001Bæí¡\u009C", "ª¨\u0083rÇ6¨¦Èg")
                + DecodeString("\u000B\rwT,=99+\0L\u0004\u0008èüæøú\u0084ÜÚÜ²¢î¡´\u0086Ê\u0085\u009Dxs.yyB\\TK\u001F)+2wB\u001A\u001FW\nííçºÕÀÊ\u0096Ò¶¢µ°\u008E\u0086\u0082Õ\u0088asf9FKABOc9<70\u0012\u0005\u0018\u0002¢àþãñ\u0085ÕÜÏ³èª®\u00AD\u0085\u0085\u0096\u009Ce({seP\u00058", "ÛN¶E\u0019Ô")
                + DecodeString("AS>î¨áùé\u0084Ù×É¥¦ºõ½\u008D\u0093\u0085\u0090iii5hKKE\u0018^6=1:\u0010\u001AP\u001E\u0010¥øûÿ\u0081ÛÀÃÏ§®ò\u00AD\u0085\u009F\u009AÛö", "û\u000Fkõ\\ 3\u0090)")
                + DecodeString("çüõÕ", "IêHNlb")
                + DecodeString("", "")
                + DecodeString("ÛÝP\u007Fv:U@J\u0016\u001Ed(:8\u0012\u0006\r\u0001\u0019ñª÷÷óÊÂÃÞ¦é²®þ\u0084Ì\u0080\u008Acju7jJ\u000CW_/';3}\u0005K:\u001Cáãçûû\u008F\u008AÆÐÚ´¨ôøÂ\u009E\u009F\u0082\u0092b-f~R[UD[+8s;\u000FHS\u001ELº§²º\u0083\u0087ÙÚÉ¯®ñªº\u0096\u009F\u0091\u0088fde8~H\r\u0008Spwp60\u0001L\0\u0015¡çá¸\u0097", "®¼FE9Eg")
                + DecodeString("¼¸ÊÕÈ\u0094Ïª¬ðýþ\u0086\u0084\u0092\u0088cjdrl\u0005J\\V-'839D\t\u000BYá§ýåýÀÏ\u0091ÞÐ´í¡µ\u008D\u009B\u0094\u0092\u008Cci4wKZDD\u0010O", "8î¹°å\u009B")
                + DecodeString("", "v4\u008BJ%©")
                + DecodeString("GQ-\u000Cã\u00ADõ»ÌÜÝÕÛ·ìµµ\u008D\u0084\u0080\u0081\u0098a,qc\u0001I\u000FEM%(7y\u0006\u0008\u001CU\u0013ñîôêúÂ\u008DØÒ±½£ùÔ", "")
                + DecodeString("", "\u009Em\u0093`nAñâ*f34")
                + DecodeString("øü¶\u0099\u0094Øtok5\"\u0003IYYM'. >\u0010I\u0016\u0018\u0012éãäÿÅ\u0088ÍÏ\u009D¥ë¡©\u0081\u0084\u008BÕ\u009Aky2{LHM^M6%%=,Hg", "")
                + DecodeString("", "\u0094enè${¿")
                + DecodeString("ÇÑ«uu|ziMN\u0011Y\u001F1\"&?B\u001E\u0019\u0003\u0016¥í³êÀÁÝ\u0096Ò¢ë¦®\u008FÇÄÕ\u009Flj`xCSKGOc,>*\u007F\u0004\u0002\u0018\u001F¢ýõïê\u0089\u008CÀÏ¢\u00A0ï·®ÄÁØ\u009Bndk<7\n!", "iÈ4\u0084t`l\u000B\u009CN'")
                + DecodeString("\n\u000EfI18>-1\u0002M\u0015[õæâó¾ÒÅÇÒá©ï¦¼\u008D\u0099Ò\u0096g({~oAN\u0012\u0013`$&4.\u0002\t\u0005\u001D\rõ\u00ADòôÐ\u0089ÙÃß©¥°³\u009B\u008D\u008BÖ\u009Fj`w:UMWB\u0011d8':\u0008G\u000F\u0006\\©\u00A0»ñëÇÁÝØâ¨¾³þ\u0087\u0083\u009F\u009E(#:9\u0014", "ÌÓ¡äµk+")
                + DecodeString("©«ÁìÒÕÁÀÒ§ê°ø¨\u0089\u009F\u0090Ûtcep?G\rDZ+;p88E\u000CS\u0018àëäâôÇÀ\u0092Ú¨¦¼´¿\u0097\u008F\u0083\u008B aag<JD]QQ#m74\u0006\u000C\\W\rðïûºÀÛ\u008FÖÉ¬¢¡ù\u0089\u0094Î\u009C\u0092hb||\0DAQY#d[", ";±·ß½â\u0087Oâ\u0099")
                + DecodeString("ÅÏ°\u0092w,puEM\u000FTQ+(9*LG\u001E\0\u0008£þùêúÃ\u008DÔ\u009B\u00A0¨³¼ª\u008C\u008F\u0098Úaaqe\u007FFXVH2h 8}\u0010\u0003\u0017\u0010ò§áâò\u0083ÆØÖÚæ¬¶´\u0094\u008CÐ\u0083\u0096c-dzPHWE_5$\u007Fz\u0015\0\nV\u001EëåæüÎÓ\u008EÁÓã¹¤ª\u00AD\u0089\u0098\u009A\u009F#c\u007F8~\u0006N[_'i2;1\u0006\u0007S\u0015ï¨ûþø\u0084ÇÛ×¥ç¬°°\u008C\u009DÝØtok{<WBC]Zf ;)\u0007I\u0010W\u001CäïøîÈËÄ\u0096Þ¬ª\u00A0¸\u0083\u0093\u008B\u0087\u008F$d|9TOK\\Nc%&6\u007F\n\u0004\u001A\u001E¢ëõûñÒ\u008CÇÒ¤è¬¹³\u0090\u008E\u009C\u008D!|`6nQY@V5)*u5\rJ\u0010X\u001Cééñ»ÀÅßÔÕëÆ", "ªw&\u00A0ª´4\u008C4a÷ñm\u0097");
            string userMessage = DecodeString("", "") + sourceText;

            // A temperature of 0.7 is passed unchanged to the streaming call for every request.
            float temperature = 0.7f;

            // Gpt4o maps to the OpenAI library constant; every other setting goes through
            // OpenAiChat.GetModelName.
            string model = AiSettings.Instance.Model == AiModel.Gpt4o ? OpenAI.ObjectModels.Models.Gpt_4o : OpenAiChat.GetModelName(AiSettings.Instance.Model);
            // Streaming runs on a thread-pool task, so awaiting network tokens does not happen on
            // the caller's context; only the editor inserts are sent back.
            await Task.Run(async () =>
            {
                // The enumerator is obtained with a default token, so the request itself is not
                // cancelled; cancellation is observed only between tokens.
                IAsyncEnumerator<string> tokens = OpenAiChat.StreamCompletionAsync(systemPrompt, userMessage, temperature, model).GetAsyncEnumerator(default(CancellationToken));
                try
                {
                    while (await tokens.MoveNextAsync())
                    {
                        string token = tokens.Current;
                        // Checked after each token arrives and before it is posted, so a token
                        // received after cancellation is dropped and an OperationCanceledException
                        // ends the loop.
                        cancellationToken.ThrowIfCancellationRequested();
                        // Each iteration captures its own token local, so every posted callback
                        // inserts the right text; inserting advances the caret, so the tokens are
                        // written in sequence after the separator.
                        syncContext.Post(_ => context.Editor.InsertText(token, out _, true), null);
                    }
                }
                finally
                {
                    if (tokens != null)
                    {
                        // Runs on normal completion, on cancellation and on errors from the
                        // stream, so the enumerator is disposed in every case.
                        await tokens.DisposeAsync();
                    }
                }
            });
        }

        /// <summary>
        /// Returns a string of the same length as text, each character changed by an XOR mask that
        /// depends only on the key and the position.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The seed is the sum of the first four key characters, truncated to 16 bits by the
            // char cast; later key characters have no effect.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
            {
                // The % binds before ^, so the mask is (seed + index * 7) % 255, always 0 to 254;
                // for example, seed 300 at index 3 gives (300 + 21) % 255 = 66, and that character
                // is XORed with 66. Applying the same call to the output restores the input.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
