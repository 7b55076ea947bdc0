/*
 * Adds a note-editor command that asks the user for a free-form prompt and streams an AI chat
 * reply into the active note. Execute opens a prompt window near the mouse; OnPromptEntered drops
 * blank input and hands the text to the base class's StartRun, which leads to RunAsync. RunAsync
 * builds a system and user prompt, with a selection-aware pair when text is selected and a plain
 * pair otherwise. It then streams the reply on a worker thread and posts each chunk back to the UI
 * context for insertion. Every literal passes through Decode, which has to run before any text
 * reaches localization, the icon lookup or the model.
 */
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using WelreLio.Common;
using Xwt;

namespace WelreLio.Desktop.NoteAi
{
    /// <summary>
    /// Registers the command under this identifier, so whatever dispatches commands by id can find
    /// this class.
    /// </summary>
    [CommandId("Notes.CustomPrompt")]
    public class CustomPromptCommand : NoteAiCommandBase
    {
        /// <summary>
        /// Adds no condition of its own and defers entirely to the base class check.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return base.CanExecute(context);
        }

        /// <summary>
        /// Picks one of two localization keys by whether the active editor has a selection, so the
        /// menu title can differ between acting on selected text and acting on the whole note.
        /// </summary>
        public override string GetTitle(CommandContext context)
        {

            if (!Workspace.ActiveEditor.Selection.HasSelection)
            {
                return Localization.GetText(Decode("i^UR'#0u,\u0006\u0004\u0012\r«ÏæéÕÇÂæÏ«¦¢\u00AD", "M\u000EØõß×\u0086àë"), 0, false);
            }

            return Localization.GetText(Decode("h]T-& 1r-\u0005\u0005\u001D\u000C¨ÎáèÖÆÝçÌª¡£®²\u008D\u0083\u0093\u009Eqe|t", ""), 0, false);
        }

        /// <summary>
        /// Follows the same selection test as GetTitle, but passes 1 rather than 0 as the second
        /// argument to GetText.
        /// </summary>
        public override string GetDescription(CommandContext context)
        {

            if (!Workspace.ActiveEditor.Selection.HasSelection)
            {
                return Localization.GetText(Decode("", ""), 1, false);
            }

            return Localization.GetText(Decode("", "é´àÜ\u001CeÝÒ\u009F¸«"), 1, false);
        }

        /// <summary>
        /// Decoded on every read, because the property has an expression body and nothing caches
        /// the result.
        /// </summary>
        public override string IconKey => Decode("¤\u0081\u0098\u0091eev7nHZPOm\t$++\t\0$\tíäàã", "£\u001Ds³ªÐF\u0097UÖo7¨ÃÚ");

        public override void Execute(NoteAiSession session)
        {
            // The window calls OnPromptEntered with the text the user enters; the numeric
            // arguments are passed through unchanged.
            PromptInputWindow w = new PromptInputWindow(
                DesktopShell.MainWidget,
                OnPromptEntered,
                TextInputStyle.Multiline,
                16,
                "",
                Localization.GetText(Decode("", "\u009ET\u0098³¦\nã"), 0, false),
                1024
            );
            // Centres the window on the mouse pointer by moving it back half its width and height.
            // For example, a pointer at (800, 500) and a 400 by 200 window give a top-left corner
            // at (600, 400). Width and Height are read before Show, so they must already hold the
            // window's size at this point.
            var loc = Desktop.MouseLocation;
            loc.X -= w.Width / 2;
            loc.Y -= w.Height / 2;
            w.Location = loc;
            w.Show();
        }

        /// <summary>
        /// Callback from the prompt window; runs once the user submits text.
        /// </summary>
        public void OnPromptEntered(string prompt)
        {
            // Empty or whitespace-only prompts return without starting a run, so nothing is marked
            // in history and no request is sent.
            if (string.IsNullOrWhiteSpace(prompt))
            {
                return;
            }

            // Hands the prompt to the base class with the command's current session and UI
            // context; RunAsync later receives that context as uiContext.
            StartRun(CurrentSession, prompt, UiContext);
        }

        protected override async Task RunAsync(
            NoteAiSession session,
            string prompt,
            CancellationToken cancellationToken,
            SynchronizationContext uiContext,
            ProgressInfo progress = null
        )
        {
            string systemPrompt;
            string userPrompt;
            // Reads the selected range even when there is no selection; selectedText is only used
            // in the selection branch.
            var selection = session.Editor.Selection;
            bool hasSelection = session.Editor.Selection.HasSelection;
            string selectedText = session.Editor.Document.GetText(selection.Start, selection.End, false);
            // Marks the note's history before any streamed text is inserted, so the whole AI
            // insertion comes after this mark.
            session.History.Mark(session.NoteId);

            // With a selection, the selected text is sent twice: once through GetContextTextAsync,
            // whose result is built into the system prompt, and once verbatim inside the user
            // prompt.
            if (hasSelection)
            {
                string contextText = await GetContextTextAsync(selectedText);
                systemPrompt =
                    Decode("iXKe-!?A\t\u0001V\u001C÷øûêÔÆÀÁ\u009C·¢°¬ÿ\u008E\u0088\u0098\u008Bp*dkzT^\u0014V#'9'+\t\r\u0007\u001F¡üçóôÖ\u008BßØ²¬ªº«\u008DÊ\u009F\u0097tb};<ge\u0011vp\u0012m8>\u0003\u0002P\u0003\u0016à¬ãèÎÅßÂ\u009D«¹ò¾\u0095\u008E\u008A\u0090\u0090mewj\0SFTHc3>-x\u0010\u0008T\u0019çìþ·î×ÃÅÓ¥\u00AD«öª\u008D\u009F\u009AÙug/buA\u000BGJ%5`_", "-ÀÛfw\rxº¼L<Øë") +
                    Decode("", "ß\u0016çÇ©HPy)") +
                    Decode("\u009B·®\u008FÑÒ\u00A0n}/atHG\u0012[%g>'3\u0015\u0003\u0015\u001D\u001B¦úýïÊ\u0089Ñ\u0097Ý°¿§µ\u008CÈ\u009F\u0084\u0092h|g:GZ@[\u001D%k'*\u0005\u0015@U%ìÿ±ïöÊÁ\u0094Ö£§¹§«\u0089\u008D\u0087\u009F\"}xrwW\u000C^[3#+9*\nK\u001C\u0016ôâ®ôÿÀÅÃÜÖ¨ªô¯\u008DÉ\u0084\u009F\u009Bo\u007F4kPF]GJil1?\u0008\u0006\u0008V\u000Eñù÷¹ÔÈ\u008EÅÎ¦¹´ª©\u0083Í\u0095\u0095z*\\ymMI[L,i68,\u0008\r\u0007\u000Eèæè¸½®", "") +
                    Decode("", "É\u00968\u0091P?¾0-jè\nòu") +
                    Decode("=ôáëóñÍÅ×ÊúÍ", "") +
                    Decode("<8MC^DT,-p80\t\u0015S\rèüç¶éÌÎ\u0092Ô¡©§¥©\u008F\u008B\u0085\u009Dd'zpdW\nXLL#!2uh", "r3->!Øµ|tÃ¢\u0001\rï¶") +
                    Decode("Y[Ææ°ùñÑ\u008CÚÔ¢¤º²¸Ä\u008A\u009C\u0080u`fxz\u0004N^J%g';|\u001A\u0005\u0004\n_ôèçëÍÇÃÒ\u0092å¿¦¹\u0089È\u008E\u0085ÝeDvhD\u0008FE\u001D0#7y\r\u0006\0\u001C\u000CöæðìúÂ\u008DÀÞº½ê·þ\u008C\u0082Ó\u0083m|b7l@_CU/;*xW", "¶8ÄÀ¼mº<\u0089_") +
                    Decode("", "ÔDÝÞ\u0093\u0094+}Ëfª§l\u009A") +
                    contextText +
                    Decode("\u009CìÃ", "²¢\n\\BqÓ") +
                    Decode("k`yQ", "\u00A0s\u0087ªüûo7") +
                    Decode("ÅøçïÍÄ\u0090Úß·§·µ\u0096\u0086Ï\u0084\u0088ii` +", "þ@\u0005B") +
                    Decode("ª®ÀïÆ\u008AÅÐÚæîô¸\u008A\u0088\u0082\u0096\u009Drhf;DF\\[Q2)7z\u0003\u0011O\u0017]÷ûóúÅ\u0087ÚÚ\u009C§¯¿·«\u0083Í\u0095ÛKop|vHJ\u0018\u001B5!5%;EOS\rîýãò½ÖÎÂË¥´«»¨Ã\u008B\u009FØ<o?+0\u0003\t\u0012\u0018H)88?B\u001B\u0015\u0007\u000CàÿöôÕ\u0088ÎØ\u009Dø£àçÀ\u0086\u0080\u0091Üwd2vN\t$", "ÛcrÕoÚ\u000E{Õ") +
                    Decode("wA=\u001C\u0013]ðã÷¹\u008A\u0087ÍÝÝ±«²¬º\u0094Í\u0092\u0094of~ozB\rVBb(p$.\u0004\u000F\u0016Zççý¶èÊÄÀÝ¥µ«±ü\u008F\u0083\u0082\u008Cs)\u0004", "\u0004yýÞÔp:#õ\u001419\u0007Eü") +
                    Decode("ÿùµ\u0094\u008BÕ\u0088ln24\0DFTN\")%=-F\u000B\u001B\u0017îæçòú\u0085ÎÊ\u009A\u00A0è¼¦¼\u0087\u008EÒ\u009Fnz/uuAHY[/?n95\u0010\u001E\u0002Vu", "") +
                    Decode("üø\u008A\u0095\u0088Ô\u009A#ddu}C_\u0014]-%<8)\0\u0008S\u0018ø¨î¶îÔÊÑÜà¡¡§ü\u008C\u0098\u0095\u009Drbj5pJYEK\u0011L", "Õ5Üé\u00A0\u00A0Ñ¬3") +
                    Decode("ÇÑ\u00ADsb.atQOT\u0018W?=<>\u000C\u001APZS¨¬õõÓ\u0088Î\u0096Õ«¹»£\u008F\u0089\u009A\u0094\u0090$yguE\t$", ")Ã´I") +
                    Decode("´\u0080òÝÐ\u009C·¢´øáÆ\u008E\u009C\u009AqkrlzT\rRT.%? ;\u0001L\u0011\u0003¡é¯åíÅÈ×\u0099¦¨¼õ¾\u008F\u0085\u0092\u0093qraayP\u0004;", "\u0005÷ÏÌ»¡RSð\u0094\u00AD\u000B)èÜ") +
                    Decode("", "") +
                    Decode("", "e°Ð¼\u0007\u008B|á") +
                    Decode("ÎÊ¢\u008Drua`rG\nP\u0018H)?0{\u0015\0\u0004\u001F^ä¬ãûÈÚ\u008FÙÛä¿º«\u0085\u0082ÎßÜgcskADZPN0j77-F\u0004\0\u001AîàóþäÀÈ\u0093Ø®¤«ö©\u0081\u0093\u0086Õ!{zuu\u0004JA\u0019jmd<(\u0002\u0006\u0018\u001B_çãð»ÀÆÜÓ\u0094ïæýÐ", "\u0086Åf1\u0001") +
                    Decode("", "Þ@ÄÑ°i\u001A4") +
                    Decode("vB/\u001F\u0005^æã÷ÿ\u0081ÊÃÙÞ¯¸þù\u0090\u0092\u009AÕ\u0088lyw|\0G\u000EW] !%1<\rM\u0017\u0013ãûñôêÀÞÀ\u009A®¦ï¢µ\u0081\u0082\u0080Ùn\u007Fa6qMEW\u0019!%!#9C\u001E\u0019\u001D_öìæúÅÛÑÇÖéì§²\u0084È\u008C\u0099\u0093qi}n\u0001\\@\u0016N19 6\u0015\t\nU\u0015íªð¸üÉÉÑ\u009B\u00A0¥¿´µÅ\u0083\u009DÚvau7rLBV\u001A#-#9*HK\u0006\u0011åé®áôÑÏÔ\u0098Ò©¿±û\u0082É\u0092\u0096\u009Dmy}xI\tS__7-0.\u0004\u001A\u001CV\u0012ê«æñÅÎÜ\u0095Ó´¤ñ´¶\u0088\u0088Ô\u0099ff~o?REQ\u001B!&>#;\u000B\u0018S\u000Eî¨üãïÖÄÇ×¤ç§»ü\u0082Ê\u0092\u0097db.wpLIZ\u00165", "");

                // User prompt for the selection case: a decoded prefix, the user's prompt, decoded
                // separators, then the raw selected text and a closing decoded piece.
                userPrompt = Decode(
                    "qL33!8|3\u0018\u001E\u0015\u000Fò\u00ADòéÍÄ\u0090âÍ\u00A0¾éÐë", ""
                ) +
                prompt +
                Decode("{r", "Ð;§½\u0086òá") +
                Decode("ÜÕ-\r", "ËN«,¢ó\u0091") +
                Decode("\u0097¯©¬ÿ\u0080\u0082\u0086Ûnk\u007FqoSAUO+&>mTo", "") +
                selectedText +
                Decode("Vi", "");
            }
            else
            {
                // Without a selection there is no context lookup; the system prompt is made only
                // of decoded literals.
                systemPrompt = Decode(
                        "KvU\u0007OGYc+?x>\u0015\u001E\u001D\u0008öèþã¾ÒÄÜ\u009A©\u00AD£¦®Ä\u009E\u0081\u009Cs{/wy@\u000BQV.3+;(C\u001E\u001EX\u000Bîèýé\u0082ÄÑÅÕ¡£¤´Á\u0086\u0080\u0082\u0098v\"3CN]\u000FAT('r;\u0005G\u001E\u0007\u0013õãõýû\u0086ÚÝÏªé±÷½\u0090\u009F\u0087\u0095o)`eqH\\G\u001A': ;}\u0005K\u0007\nåõ\u00A0µØÌ\u008Aß×Ëæ¿±¨\u0092\u0086\u009E\u0093Þqd`s\u0002H^NJ-%==A\r\u0017\u0002\u000Få§²êÉÊÞÙÅã¬¾´³\u0089\u009AÔ\u008Fkoxj?BDF^!=980\u0016C\u0003\u0008îåÿâ³\u0084ïý\u0099\u008E\u0088\u009Aõ°\u0086\u008B\u009AØtok5lQE\\HKf\"&{\u0005\u001C\u0019\u0013\u001BéåýÿÒ\u0088ÛÞÜ°ë«¶\u0095À\u0098\u0090Üfnww\0W\\ZJ*.4<\u007F\u0011\u0004\0\u0013¢ýÿ·êÍÉ\u0093Ï²\u00AD½ø×",
                        "I\u0082Qô^#"
                    ) +
                    Decode("NG\\r", "\u0011ÇÖ³Ý\u0087~}A$") +
                    Decode("ÂýüâòÉ\u008BßØ²¬ªº«\u008DÊ\u0083\u008Dlb}/\u0016", "k£í\u00844A>A'g\u0018Y") +
                    Decode("\u009D\u0097ë¶©ó®\u0089\u008DÏÕÝfdrh@K[SOd-=5\u000C\u0008\u0019\u0010\u0018£èè¸þ\u0086ÞÄÚ¡¬ð£±Å\u0088\u0096\u0094m}u7\u007F\u0005dV[%!!1qD\u001C\u001A\u001Còâ®¶¼ÔÅÄÔÛæ¿±«\u0090\u008C\u0083\u0092\u0090r-uu\u0002\u0015X\u0006\0ilpyA\u001F\0\u0003\u0011à«àüÐÕËÆÙ\u00AD¾ñ¹±ÆÑ\u009CÉ=*pv{\u0006^[\u001B-'~]", "ßª5ððå~0") +
                    Decode("£µÉÐÏ\u0091Ì×£íþû\u0081\u0081\u0091\u0085\u009Feyqi\u0002O_[R*;6>A\n\u0016V\u001C¤øâøÃÂ\u008EÓÓ±ê¤¶°\u0094\u0089\u0091\u0089fn1tvUYG\u0015H", "|©\u009AÍu)\u000Cm") +
                    Decode("«\u00ADÁèÇ\u0089ÄßÛåáó¹\u0089\u0089\u009D\u0097\u009Eqia:GGCZR3.6y\u0002\u001EN\u0014\\ðúðûú\u0086ËÛÉâª¸²½\u008E\u008E\u009C\u0082\"eydjV\u00029", "") +
                    Decode("DP\"\rà¬òºÏÝÂÔØ¶ë´¶\u008C\u008B\u0081\u0082\u0099`+p`\0F\u000EFL\")4x9\t\u001FT\u0014ðíõåûÁ\u008CßÓ²¼¼ø×", "") +
                    Decode("AS/òí¯âõÖÎ×\u0099¨¾¾½¹\u008D\u0099ÑÕ-*.ssQ\nP\u0018W)?=!\r\u0007\u0004\u0016\u0012¥þæöÄ\u0086¥", "o:\u0080B~G") +
                    Decode("6\u0002|CR\u001E1$6z_H\u000C\u001E\u001CöêñíÅÕ\u008EÓÓ¯¦¾¯º\u0082Í\u0096\u0082#k1koGNQ\u001B$&\"w<\t\u0003\u0010\u0011ðýàâø×\u0085¸", "cn\u00A0¨ç\u0004wØK\u0097E") +
                    Decode("\u0086\u0092êµµ¼º©\u008D\u008EÑ\u0099 pagx\u0003]XLWf,t+\u0003\0\u0002W\u0011ã¬¹ºÂÀÎÄÜ§¿·«\u0093Ç\u0088\u009A\u008E$bfxLNM\u0015H&2%t\u007F\u0015\u0018\u0017\u0013¢èã·´ÌØÒÖ¨«åø×", "I\u0091ª&;ó$\u009D") +
                    Decode("\n\u000EfI18>-1\u0002M\u0015[õæâó¾ÒÅÇÒá©ï¦¼\u008D\u0099Ò\u0096g({ar\u0004\u0001\u0012Z(&<4?\u0017\u000F\u0003\u000B_àâæ»ÀÆÜÓ\u009E±©«®ÍÈ\u009C\u0083\u009Em,ri\u0001\u0002\u0005TR(/xsNm", "") +
                    Decode("AS)ôúýùèÊÏ\u0092Øà°¡§¸Ã\u009D\u0098\u008Ch'o5lBCC\u0018P m 3\u0010\u000C\u0015WT¥ïûûÓÉÌÂØ¶¸ò¿\u008F\u0095Î\u009C\u0088eg{zI]KQ\u001C!%=<\u007F\u0012\u0008\u000C\u000F®©ãâýÍ\u008CÒÉáâåü´\u0090\u008A\u009E\u0090b(nxy\u0004I]U$md\u007Fri", "$¸FI´»\u001E¹ \u0083q") +
                    Decode("", "ÊQ\u0085*8²M´\u001A") +
                    Decode("]W8êþ³ùÎÌÊ\u0096ß¨¤±²\u0093ËÎ\u0085\u0089p+fqRBK\u0015\\c(0;4\u0012\u0004\u0017\u0010¢êøöìÄÏÇß³»ï¹³Ä\u009F\u009A\u009Chz/yjJ\u000B^P.\"n4>\u000C\u001C\u0014X\u000Bîè´ëÃÛÑÐÌ¤¼»öÁ\u009C\u0087\u0093Ýfc}nDF[\u0016I+k!,\u0012\u0015\u0001\0\u0012çªøö¿Ç\u008D×Ô¦¬ðµ²\u008A\u008F\u0098Úmg0cv@\u000C_S/-o48\u0008\u0004\u0005U\u00A0óæðò\u0083ÞÙÊÚ£í¹´\u0090\u008CÐ\u0097ÞdlwpV@S\\\u001E&$2(\0\u000B\u001B\u0013\u000F÷«ý÷\u0080ÓÆÐÕ±ê¾¯±Æ\u0081\u009D\u0095f*s}sIZ\u0014O*,p41\u000B\u0018\u0016\u0014õ¨ûù½×ÞÀË¯²\u00A0±ü\u008A\u0084Ñ\u0099 daqy\u0003H]W\\-c^", "ù\u0083\u00ADE\\");

                // Without a selection, the user prompt is a decoded prefix followed directly by
                // the user's text.
                userPrompt = Decode("ÌÑÅÜÈËüíÞÑ", "?&èNY") + prompt;
            }

            // Every run of this command uses the same fixed sampling temperature.
            float temperature = 0.7f;
            // The Gpt4o setting maps to the OpenAI library's model-name constant; every other
            // setting is resolved through AiClient.GetModelName.
            string model =
                AppSettings.Current.AiModel == AiModelKind.Gpt4o
                    ? OpenAI.ObjectModels.Models.Gpt_4o
                    : AiClient.GetModelName(AppSettings.Current.AiModel);
            // If the selection start offset lies within a line, the caret moves to the end of that
            // line before streaming. Streamed text then starts there instead of splitting the line
            // at the caret.
            if (Workspace.ActiveEditor.Document.IsWithinLine(Workspace.ActiveEditor.Selection.Start.Offset))
            {
                Workspace.ActiveEditor.MoveCaret(CaretMovement.LineEnd);
            }

            // Streaming runs on a thread-pool thread so the awaits on network chunks do not occupy
            // the UI thread; the outer await completes only after the stream ends or throws.
            await Task.Run(
                async () =>
                {
                    await foreach (
                        string text in AiClient.StreamChatAsync(
                            systemPrompt,
                            userPrompt,
                            temperature,
                            model
                        )
                    )
                    {
                        // Checked once per received chunk, so cancellation takes effect at the
                        // next chunk. The resulting exception leaves Task.Run and surfaces to
                        // whoever awaits RunAsync, and chunks already posted are still inserted.
                        cancellationToken
                            .ThrowIfCancellationRequested();

                        // Post queues the insertion on the UI context without waiting for it, so
                        // the worker can read the next chunk while the editor catches up. Each
                        // lambda captures its own chunk, because the foreach variable is scoped
                        // per iteration.
                        uiContext.Post(
                            _ =>
                            {
                                // Inserts into the session's editor at its current caret, so each
                                // chunk lands after the text inserted before it.
                                session.Editor.InsertText(text, out _, true);
                            },
                            null
                        );
                    }
                }
            );
        }

        /// <summary>
        /// Reverses the encoding of every literal in this class by XOR-ing each character with a
        /// mask that depends on the key and the character's position. Because XOR undoes itself,
        /// the same routine would also encode.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, so key is indexed at positions
            // 0 to 3. The cast to char keeps the sum within 16 bits. For example, keys whose first
            // four characters sum to 300 give a seed of 300.
            var seed = (char)(key[0] + key[1] +
                              key[2]
                              + key[3]);

            var chars = text.ToCharArray();
            for (int j = 0; j < chars.Length; j++)
            {
                // The mask steps by 7 per position and is reduced modulo 255, so it always stays
                // between 0 and 254. With a seed of 300, position 0 uses 300 % 255 = 45, and
                // position 2 uses 314 % 255 = 59. Position 0 keeps only the low part of the seed,
                // so two seeds that differ by a multiple of 255 give the same masks.
                chars[j] ^= (char)((seed + j * 7) % 255);
            }

            // Returns a new string and leaves the caller's text unchanged; an empty text yields an
            // empty result after the key has been read.
            return new string(chars);
        }
    }
}
