/*
 * Offers an AI text completion for the active thought's notes and streams the model's reply into
 * the notes editor. CanExecute allows it only when the base check passes and the notes are not
 * blank. The menu title and description switch on whether the notes editor has a selection.
 * Execute starts the workflow, and RunAsync later gets a cancellation token and the UI
 * synchronization context. RunAsync takes the selection, or all the notes, as source text and
 * moves the insertion point. It then builds the prompts and posts each streamed chunk back to the
 * UI thread to insert it. Every fixed string comes from Unscramble.
 */
namespace WelreLio.BusinessLogic.WorkflowRunners {
    [WorkflowRunner("Notes.Complete")]
    public class NotesCompleteRunner : AiWorkflowRunner {
        /// <summary>
        /// Notes are read for AppState's active thought, not from the target argument.
        /// </summary>
        public override bool CanExecute(WorkflowTarget target) {
            return base.CanExecute(target) && !string.IsNullOrWhiteSpace(NotesServices.NotesProvider.GetNotesText(AppState.CurrentContext.ActiveThought));
        }

        /// <summary>
        /// Both branches pass 0 as the second argument, while GetDescription passes 1, so only that
        /// number and the key differ between title and description lookups.
        /// </summary>
        public override string GetMenuTitle(WorkflowTarget target)
        {
            if (!AppState.NotesEditor.Selection.HasSelection)
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "HQ\u009DA\u0016 }gs,Rå\u0085m\u00944âÑ"), 0, false);
            }

            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false);
        }

        public override string GetDescription(WorkflowTarget target)
        {
            if (!AppState.NotesEditor.Selection.HasSelection)
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 1, false);
            }

            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¡\u0086\u009D\u009A\u009Fhi:UM]UD\u0010\u0006#>*\r\r\u001B\u0013.áç÷úÔÎÁÛ", "åîºSIþ"), 1, false);
        }

        /// <summary>
        /// The getter decodes again on every access; nothing is cached.
        /// </summary>
        public override string HelpText { get => Unscramble("\0%<5>\u0008\tZ5íýõä°æÃÞÊ\u00AD\u00AD»³\u0093\u008B\u009F\u0097", ""); }

        /// <summary>
        /// The argument is null, and RunAsync never reads its argument parameter.
        /// </summary>
        public override void Execute(WorkflowContext context)
        {
            StartWorkflow(context, null, RunOptions);
        }

        protected override async System.Threading.Tasks.Task RunAsync(WorkflowContext context, string argument, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext uiContext, WelreLio.Common.ProgressReporter progress = null) {
            // The selected text is fetched even without a selection, but it is used only when
            // hasSelection is true.
            Ixlerio.Text.TextRange selection = context.Editor.Selection;
            bool hasSelection = context.Editor.Selection.HasSelection;
            string selectedText = context.Editor.Document.GetText(selection.Start, selection.End, false);
            string notesText = context.NotesProvider.GetNotesText(context.ActiveThought);
            string sourceText = hasSelection ? selectedText : notesText;
            // Prompt context comes from the source text before the editor is changed below.
            string promptContext = await GetPromptContextAsync(sourceText);
            Ixlerio.TextModel.TextPosition position;
            // With a selection, output lands right after it; otherwise the caret goes to the end
            // of the notes, and the position is read back from AppState.NotesEditor rather than
            // context.Editor.
            if (hasSelection) {
                position = selection.End;
            } else {
                context.MoveCaretToEnd();
                position = AppState.NotesEditor.Selection.End;
            }
            // Collapsing the selection to one point keeps the inserted text from replacing what
            // the user selected.
            context.Editor.Select(position, position, false);
            bool inserted;
            // A fixed separator goes in before any model output, and the inserted flag is not
            // checked.
            context.Editor.InsertText(Unscramble("\u0088\u0083", "Ó\u001E©æ,ß¾"), out inserted, true);
            // The system prompt joins many decoded pieces, with promptContext spliced in near the
            // middle, so the order of the pieces matters.
            string systemPrompt = Unscramble("zED\u0018^4(t:\u000CI\u0011\u0004\rìÿçûÏÜ\u008FÂÕ¥¿ò±\u0085\u008B\u009E\u0086ÜqxwkS\u0007MZQ3&4,:I\u0008\u000C\u000Bãçô·ñË\u008CÚÔ¢§¢¦±\u0081\u009F\u0097Ùli}}yK\\\\\u0019.(:0/MJ57_ÈÂÀ»ÎÌÑÜ\u009E±¤¶ú\u0091\u009A\u0080\u009B\u008Dq,|h\u0001OZ_Y!';7\u0005\u0014N\u0001\u0014âþ±áðÓ\u008AÂÞâ«µ²°Å\u009C\u0081\u0095t`trz\u0005[ZN)h;9}\u0010\u0003\u0017Yõôëç²©", "û\u0093j)\u000FÓæ") + Unscramble("", "Ô/N[à") + Unscramble("\u0007;\u0012\u0003UV)ìî²ìÓÂÜ\u0095Ëª¦½ø¯\u0094\u0082\u0082\u0092go1apS\rCR6!p#;\u001D\u0018S\u000Eééû¶ô×\u008BÛ×£¨£¥°\u0086\u009E\u0094Øou.fi@IXV\\2ct\u000B\u000E\u000C\u0011\u0004\u001B¥ïü÷ÑÄÊÂØä¤\u00A0ù\u0085\u009F\u009E\u0094\u0092`+giOI\u000E\\Hoj3=8\u000F\u0003\u001A\u0012ìî°àöÀÞÖ\u009Aµ\u00A0ªö©\u0081\u0093\u0086Ùmmn`xW\u000B]_&kn4/C\u0003\u0017X\u0006éø³éÇ\u0089ÓØÐ±¥½¯\u0088\u0086\u0088Ö\u0089mi3uSAH_S%'r-\u0008\u0008\u001B\u0012\u0014÷ªøö¿Ç\u008DÃÚ»é¤¿¿\u0091Ì\u0095\u009Fgec7}JDVH$&;v<\n\u000FR\u0017áóûçýÏ\u0086\u0091Ï×¯¡±û\u0091\u009D\u0091\u008E\u0097hj4oP\\U\u0017J*l'2\u0004H\u0006\u0018\u0014ðâóõ\u0080ÄÁÛÈ¦²¥öÕ", "\u0087µb³bt¤aç[O") + Unscramble("vODz", "C3²22") + Unscramble("ºpew\u007FMAASN~A", "÷4ôÜ-h»o4h") + Unscramble("[]Ýäç¹ÍÒÝÁ\u009C±¯¢¨°\u0088\u0089Ô\u009E{i}mlO[QW;i99~\u0011\u0004\u0016Zá", "6\u0016n»\u0099") + promptContext + Unscramble("\u000CS\u0016àæèãüÃÎ\u009C³", "?b\u0080JxÏ\u0084") + Unscramble("", "\u00A07J*Ùq") + Unscramble("ôÀ£\u0081Õ\u0092k\u007F2kEWKTHc+?!+\u000E\u0004\u001A\u001C¢ýøöê\u0085ÍÃÊ¤©½¥ý\u008D\u0085Ò\u008Dim/erQYQ\\`3+-(M`", "±\u001F/Ù*Î/") + Unscramble("öÏÄú", "s\u0080(¿U\u00A0\u008Ee\u00AD2") + Unscramble("UhW_]T`*/'7\u0007\u0005\u0006\u0016_ôøøþÑ\u0093º", "\u000E\u0012\rè0FÇ¡.¿0") + Unscramble("|x\n\u0015\u0008T\u000Fêì°´¾ÆÄÒÈ\u00A0«»³¯Ä\u008D\u009D\u0095mgxsy\u0004IK\u0019!g=%=\0\u000FQ\u000C\u0010¦éñõÍÝÕ\u0097ßå\u0084¶»\u0085\u0081\u0081\u0091Ñ%{{\u007FSM\u000F\u0015\u001D3$'5\u0004G\u001C\u0010\u000CñïâýñÒ\u008DÕÕâõ¸æàÉÌÐÙ\"~\u007FbrA\u000CA_1:*%8\n\u001FR\u0018î§²ý®\u009D\u008AÐÖÛæ¾»û\u008D\u0087Þý", "\u008FªÐF\t§DXpÇ\u001CÒê") + Unscramble("\u0083\u0095é°¯ñ¬·\u0083ÍÞÛ`bpj~EYQIb/?;2\n\u001B\u0016\u001E¡êö¶ü\u0084ØÂØ£¢î³³\u0091Ê\u0084\u0096oujpnFN\u0011TV59'uh", "\u00AD\n§Oµ\u008B\u0088>") + Unscramble("\u0015\u001F\u0013>1{\u0016\u0001\u0015WS¥ïûûÓÉÌÂØ¶ë´¶\u008C\u008B\u0081\u0082\u0099`+p`\0F\u000EFL\")4x9\t\u001FT\u0018êìóüüÊÔ\u0093Ö¨»»¥óî", "Z¾§w½¶ð\u0014çìÖùKý") + Unscramble("ÅÏ£\u008E`,r:O]BTX6k46\u000C\u000B\u0001\u0002\u0019çªóá¿Ç\u008DÇË£ªµ÷¸\u008A\u009EÓ\u0095pmue{A\u000C_S2<<xW", "vs\u0001ý©c0~t") + Unscramble("", "\u0091Á\rX±æÜøÊp±|Ï") + Unscramble("", "v\u009BFÀþñÂ") + Unscramble("t@4\u001B\u0007\u000Eìÿÿü¿Ç\u008DÃÔ°\u00ADð\u00A0·\u0091\u0084Ó\u009B\"yq~l\u0005CU\u001Akh,><\u0016\n\u0011\råõýµúÌØ\u0091ÑË§¡½¸Â\u009D\u0095\u008F\u008A*-gnAA\u0010VMef:.\0\u0004\u0006\u0015Wª\u0081", "") + Unscramble("3\u0005\u007FFH3':89D\nR\u000EïõêµëÊÞÙ\u0098Þæ½µ²\u0090É\u009F\u0091Þrz{;\u0008\tS__7-0.\u0004\u001A\u001CV\u001Bëù²ûÏËÊ\u0095È¦²¥ôÿ\u0095\u0098\u0097\u0093#kb85\u000CO[W&czyT", "]íW{Qäg§\u0087\u001EÞ") + Unscramble("\u0003\u0015o68#7*\u0008\tT\u001A¢þÿåú\u0085ÛÚÎ©è®ö\u00AD\u0085\u0082\u0080Ùnn/buVNW\u0019jg-==\u0011\u000B\u0012\u000C\u001Aôþ´ýÍÛ\u0090ÞÊ¤\u00A0º¹\u0088\u0092\u008A\u0092Ýgc\u007F~\u0001\\JNIhk!,\u0003\u000FN\u0014\u000F£\u00A0»²öÒÌØÒ¡é±¹ºÅ\u008E\u009C\u0096f#:=0/", ";\u000B´3À\u0006E") + Unscramble("Z^ÖùáèÎÝÁÒ\u009D¥ë¥¶\u0092\u0083Î\u0082\u0095pc2x\0WO\\Nc%7x?F\u000F\u0015\u0018éýùôõ\u0085ÏÛÛ³©¬¢¸\u0096\u0098Ò\u009Fnz/\u007FsHB\\\\`$!19OJ\u0002\r\u001Cî\u00ADõè\u0082ÉÄß×¶ìº©Á\u0081\u0081\u009A\u0094ki3yNLJV\u0013N", "Â\\\u0004Tè\u00ADíì") + Unscramble("ý÷\u0098\u008A\u009EÓ\u0099mmu7|ICPQ2do&(\u0010K\u0006\u0011òâëµü\u0083ÈÐÛÔ²¤·°Â\u008A\u0098\u0096\u008Cgn`~PZ\u0010XPe8;?\u0008\u001AO\u0019\nê«þðÎÂ\u008EÔÞ¬¼´ø«\u008E\u0088Ô\u008Bbxp\u007FmG]\\\u0017b=82~\u0006\u0003\u001D\u000Eäæû¶éË\u008BÁÌ²µ¡\u00A0²\u0087Ê\u0098\u0096 f.vsGO\u0011ZS).?{\r\u0007P\u0003\u0016à¬ÿóÏÍ\u008FÔØ¨¤¥õÀ\u0093\u0086\u0090\u0092$\u007FzkEB\u000EXS1/q8\u007F\u0004\u000C\u0017\u0010öàóü¾ÆÄÒÈ\u00A0«»³¯\u0097Ë\u009D\u0097!|gstV\u000B]N.g\"<2\u0006J\u0013\u001D\u0013éú´ïÊÌ\u0090ÔÑ«¸¶´\u0095È\u009B\u0099ÝvyahN]AR\u001D-%r8@\u0004\u0001\u0011\u0019£èý÷üÍ\u0083¾", "");
            // The user prompt is a decoded prefix followed by the raw source text.
            string userPrompt = Unscramble("", "µb\u0012µ©_ñ") + sourceText;
            float temperature = 0.7f;
            // OpenAI is pinned to the GPT-4o model constant, and every other provider uses
            // AiClient's default for that provider.
            string model = AiSettings.Current.Provider == WelreLio.Common.AiOptions.ProviderKind.OpenAI ? OpenAI.ObjectModels.Models.Gpt_4o : AiClient.GetDefaultModel(AiSettings.Current.Provider);
            // Streaming runs on a thread-pool task so the UI thread stays free. Before each chunk
            // is posted, cancellation is checked, which throws and stops later chunks, though
            // chunks already posted still get inserted. Post does not wait, so editor changes
            // happen on the UI context after the loop has moved on.
            await System.Threading.Tasks.Task.Run(async () => { await foreach (string chunk in AiClient.StreamCompletionAsync(systemPrompt, userPrompt, temperature, model)) { cancellationToken.ThrowIfCancellationRequested(); uiContext.Post((object _) => { context.Editor.InsertText(chunk, out _, true); }, null); } });
        }

        /// <summary>
        /// Each char is XORed with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four chars cast to char. Key chars past the fourth are ignored, and running the same
        /// call on the output gives the input back. With a seed of 100, the masks are 100 at index
        /// 0, 107 at index 1, 254 at index 22, and 261 % 255 = 6 at index 23.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
