/*
 * Sends either the editor's selected text or a thought's whole notes to a chat model and streams
 * the reply back into the notes editor as Markdown. CanExecute enables the command only when the
 * notes are not blank, and the title and description change with whether the active editor has a
 * selection. Execute starts the command through the base class with no instructions. The
 * ExecuteCoreAsync override captures the source text, adjusts the editor selection, builds the
 * prompts around the detected language, then streams chunks on a worker task and posts each
 * insertion back to the UI context. All the string literals go through DecodeString at run time.
 */
namespace WelreLio.Desktop.AiCommands
{
    [AiCommand("Notes.Organize")]
    public class OrganizeNotesCommand : AiCommandBase
    {
        public override bool CanExecute(CommandTarget target)
        {
            // The base check must pass, and the active pane's thought must have notes containing
            // at least one non-whitespace character.
            return base.CanExecute(target) && !string.IsNullOrWhiteSpace(BrainSession.NotesStore.GetNotesText(NotesPanel.ActivePane.Thought));
        }
        public override string GetTitle(CommandTarget target)
        {
            // The title depends on the active editor's selection: one text when nothing is
            // selected, another when some text is.
            if (!NotesPanel.ActiveEditor.Selection.HasText)
            {
                return WelreLio.AI.AiText.Format(DecodeString(">ëæÿøÎÃ\u0080ûÓ·¯¢ö\u0090\u0094\u008A\u0095\u0095jptVpRH", "F`ñä\u0091óUsKúm$âÄ"), 0, false);
            }
            return WelreLio.AI.AiText.Format(DecodeString("ÞËÆßØ®£à\u009B³\u0097\u008F\u0082ÖOuitrJPTkZ*(7/\u000B\u0006\u001E", "{àÃ}`\u0095fÐ×"), 0, false);
        }
        public override string GetDescription(CommandTarget target)
        {
            // This uses the same selection test as GetTitle, so the title and description always
            // switch together.
            if (!NotesPanel.ActiveEditor.Selection.HasText)
            {
                return WelreLio.AI.AiText.Format(DecodeString("¹md}vpA\u0002}U5-<x\u0012\u0016\u000C\u0013\u0017éýëÛó×Ï", "\u0090ý±º6#\u0005+ñ"), 1, false);
            }
            return WelreLio.AI.AiText.Format(DecodeString("", "\u0098»\u0003ìúË¢ØS"), 1, false);
        }
        public override string IconName
        {
            get
            {
                return DecodeString("ÎûöÏÈÞÓ\u0090\u008B£§¿\u0092Æ\u00A0\u0084\u009Adbz`Df@BX", "J\u008A\u0011§]â×U7");
            }
        }
        public override void Execute(NotesPane pane)
        {
            // The instructions argument is passed as null.
            StartCommand(pane, null, ProgressMessage);
        }
        protected override async System.Threading.Tasks.Task ExecuteCoreAsync(NotesPane pane, string instructions, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext uiContext, WelreLio.AI.AiProgress progress = null)
        {
            Ixlerio.Editing.TextSelection selection = pane.Editor.Selection;
            bool hasSelection = pane.Editor.Selection.HasText;
            // The selected text is read whether or not a selection exists, but it is used only
            // when hasSelection is true.
            string selectedText = pane.Editor.Document.GetText(selection.Start, selection.End, false);
            string notesText = pane.NotesStore.GetNotesText(pane.Thought);
            // The source is captured here, before the selection changes below, so the user's own
            // selection is what gets sent.
            string sourceText = hasSelection ? selectedText : notesText;
            // The detected language is spliced into the middle of the system prompt further down.
            string language = await DetectLanguageAsync(sourceText);
            if (!hasSelection)
            {
                // With no selection, the whole notes become the editor selection that the streamed
                // chunks are inserted at.
                pane.SelectAllNotes();
            }
            // When the selection starts on an empty line, its paragraph style is reset to Normal
            // before any text arrives.
            if (NotesPanel.ActiveEditor.Document.IsEmptyLine(NotesPanel.ActiveEditor.Selection.Start.Line))
            {
                NotesPanel.ActiveEditor.SetParagraphStyle(Ixlerio.ParagraphStyle.Normal);
            }
            string systemPrompt = DecodeString("©\u0098\u008B&lf~\u0002H^\u0017_6?:)\u0015\t\u0001\u0002]ðãóí\u0080ÏËÙÌ°ê¤«º\u0094\u009EÔ\u0089fyejjEYAI'i19:E\u001E\u0016\u001Cèæê¶þËÅÆÜ®³î¼²Ã\u009E\u0099\u009Diu.x}QAUWH(m:4\u0016\u000C\u0003W\u0018êþ³÷ÀÐÆÛÈ©ë±µ\u0081\u0095\u0087\u0081\u0085(+qvHB\\PR /}x>\u0008\tT\u0017íîùôÿÉ\u008CÕÖ®¿áö\u0084\u008B\u009E\u0080Ùfgnz=MX\u0012M/g:'=\r\u0019\u0017\u0017\rë\u00ADðòÑÃßÞÐ±©·ú\u0088\u0086\u0089\u0099\u008FhmgsNF\u000F_S0$r8@\u0014\u0003\u001A\u0013÷â½¸üÉÅÑÈ«¿µ÷°\u0084\u009E\u0081\u009Bv`fr0\u0005h|\u001A\u000F\u0007\u001Bv1\u0001\n\u0019YôïëµìÑÅÜÈËæ¢¦û\u0085\u009C\u0099\u0093\u009Bjdz~Q\tD__1l*5\u0014O\u0019\u0013]æî÷÷\u0080×ÜÚÊª®´¼ÿ\u0091\u0084\u0080\u0093#~~8kNH\u0014N1,\"yT", "\u000F|\u000BZ%Ç") + DecodeString("úóÈæ", "v°ö¹\u0095G\u0092-þ") + DecodeString("\\nev\u001E\u000B`\\&. 0|\u0017\u0002\u0014X\u000Bãõà»ÖÁÑÃ\u009E±¤¶ú\u0094\u009B\u008A\u0084Ýu~|lHLJE\u001D=$'y\u0017\u000E\u001A\u001D\\÷å±ýñÎÌÚØ§é¹£\u00ADÅ\u008F\u009F\u009Bp`dn2\u0005O\\R$:*8>\u0001GR\u0018îã®ùóÄÃÒÙÓæ«¸´\u0095ÇÐº\u009Foc`zKG\u0010CV l<(\u0008\u000F\u0006\u0018\u001Cè«û÷ÆÈÜØÝ·£¾¶ÿ\u0084\u0098\u0080ÛsxtkzHY\u0014R6i99~\u0004L\u001E\u001Bïæêä½ÐÃÓÍàµ«´¸\u0090Ê\u0082\u009DajbpoPFH\u00165", "") + DecodeString("\u001A\u0013hF", "ßpéü\u000C~/<¬\u0091p'") + DecodeString("", "") + DecodeString("", "¾JÑzxÃÕ\u009A·[o\r") + language + DecodeString("w>IM]]4)(3sn", "¶\u001DiÙ\u000C0¦") + DecodeString("b{pn", "~÷Ýú\u0092ÙÜ\u0081®") + DecodeString("", "") + DecodeString("æò\u008C\u0093\u0082Î\u0081\u0094a+19COOG] >4*\u007F\0\u0002\u0018\u0017íþõó¾ÇÕ\u0093Ûá»¿·¾\u0081Ë\u0086\u0096!ljxrPN\u0012X`\u000F+48\n\u0004\u0016T_ñåñéÇ\u0089\u0093\u0097Éª¹¿¾Á\u009A\u008A\u0086\u008F`\u007FvtU\u0008NX\u001Dx#cgLGMV\\ôåäôû\u0086ßÑË°¬£²°\u0091Ì\u0092\u0094\"5x% \u0005M]^a; v2\nEx", "") + DecodeString("+-AhG\tD_[efs9\t\t\u001D\u0017\u001Eðîà¹ÆÈÂÙÓ´¯µø½\u009FÍ\u0095Ûpzp{z\u0006K[Ib<>8,\u0001\t\u0001\u001Få¨ãÿîÐØ\u009C³", "") + DecodeString("«\u00ADÁèÇ\u0089ÄßÛåáó¹\u0089\u0089\u009D\u0097\u009Eqia:GGCZR3.6y\u0002\u001EN\u0014\\ðúðûú\u0086ËÛÉâª¸²½\u008E\u008E\u009C\u0082\"eydjV\u00029", ":´FQ(Ì°â") + DecodeString("¦²ÌÓÂ\u008EÔ\u009C\u00AD¿¼ºº\u0094Í\u0092\u0094of~ozB\rVBb(p$.\u0004\u000F\u0016Zççý¶òÖÏ×Ë¥£î¹µ\u0090\u009E\u0082Ö\n", "å\u0080!\u0004E") + DecodeString("", "huü¤\u0015æ") + DecodeString("¾ºôÛÊ\u0096É¬®òçÀ\u0084\u0086\u0094\u008Eehf|R\u0007HZP/%&=;F\u000F\r[ã©ãçÿÆÉ\u0093Ü®ºï´±\u008B\u0088\u0099\u0088tg{sn\n!", "]1¢b;ôõ") + DecodeString("S¥ßæèÓÇÚØÙäªò®\u008F\u0095\u008AÕ\u008Bm\u007Fz9A\u0007^TU1j>>\u007FLM\u0017\u0013ãûñôêÀÞÀ\u009A§§½ö´\u0090\u008A\u009E\u0090b({seP\u0007\u0012J5$&u=\u0010J[\u0011\u000Bçáýø\u0088\u0087º", "¢\u0011\tÁ") + DecodeString("ÃÕ¯qy`vUIJ\u0015]c=>*;F\u001A\u001D\u000Fê©ñ·îÄÅÁ\u009A®®ï¢ª\u008BËØÙb`nd|G_WK3g(:.C\u0008\u001E\u0014\u001B¦ùñãÖ\u0085\u0090ÄË¦¤ó»\u0092ÈÅÜ\u009Fj`w0\u000B\u0006%", "") + DecodeString("Z^ÖùáèÎÝÁÒ\u009D¥ë¥¶\u0092\u0083Î\u0082\u0095pc2x\0WO\\Nc%7x+\u000E\u001F\u0011\u001E¢£°ôöÄÞÒÙµ\u00AD½¥ý\u0082\u0084\u0080Ùh|nztGBH\\$g,:0\u0007J\u0005\u001D\u0007ò¡´è×ÊØ\u0097ß¶ìùðË\u0081\u009B\u0097\u0091lo3{OL\u000FTR(/xsJId", "") + DecodeString("MG=\0\u000Eñåäöû\u0086Ì\u0094Ì\u00AD»´÷©\u008C\u0098\u009BÚc)`vwW\u000C\\\\a(o4<\u0007\0\u0006\u0010ãì®öôÂØÐÛË£¿§û\u0084\u0086\u0082×\u0097ha}uG\tSXZ `s)\u0014\u000B\u0007V\u001C÷«òíÈÎÝ\u0095Õ°ê¸¶³\u008F\u0083\u0091Û`eu}\u007F\u0008'", "~èm\u008B¬") + DecodeString("<8YI_\u0014X--5w<\t\u0003\u0010\u0011ò¤¯æèÐ\u008BÆÑ²¢«õ¼Ã\u0088\u0090\u009Bksgvw\u0003IYYM'. >\u0010\u001AP\u0018\u0010¥øûÿÈÚ\u008FÙÊªë¾°\u008E\u0082Î\u0094\u009Ek}w9TOK\u0015L\"80?-\u0007\u001D\u001CW¢ýøò¾ÆÃÝÎ¤¦»ö©\u008BË\u0081\u008Csz`cs@\u000B[W`&n63\u0007\u000FQ\u001A\u0013éîÿ»ÍÇ\u0090ÃÖ\u00A0ì¿³\u008F\u008DÏ\u0094\u0098icd6\u0001\\GSSd?:+\u0005\u0002N\u0018\u0013ñï±ø¿ÄÌ×Ð¶\u00A0³¼þ\u0086\u0084\u0092\u0088cjdrlV\u000C\\Ta<'34\u0016K\u001D\u000Eî§âüòÆ\u008AÓÝÓ©ºô¯\u008A\u008CÐ\u0094\u0091hyquV\tDX\u001E69!(\u000E\u001D\u0001\u0012]íå²ø\u0080ÄÁÑÙã¨½·¼\u008DÃþ", "à\u0019¹]õ/Nc");
            // The user prompt is a fixed prefix followed by the unchanged source text.
            string userPrompt = DecodeString("f\\83n!3C8\u0014\u001E\u0016èè®\u0091¨", "ßx6£»\u0016<Çà»") + sourceText;
            float temperature = 0.7f;
            // The Gpt4o setting maps to the library's model constant, and every other choice is
            // resolved by name through OpenAiClient.GetModelName.
            string model = UserPreferences.Current.AiModel == WelreLio.AI.AiSettings.ModelChoice.Gpt4o ? OpenAI.ObjectModels.Models.Gpt_4o : OpenAiClient.GetModelName(UserPreferences.Current.AiModel);
            // Streaming runs on a thread-pool task, so the UI thread stays free, and every editor
            // change is marshalled back through uiContext.
            await System.Threading.Tasks.Task.Run(new System.Func<System.Threading.Tasks.Task>(async () =>
            {
                // The enumerator gets a default token, so cancellation is observed only by the
                // check after each chunk arrives.
                System.Collections.Generic.IAsyncEnumerator<string> chunks = OpenAiClient.StreamChatAsync(systemPrompt, userPrompt, temperature, model).GetAsyncEnumerator(default(System.Threading.CancellationToken));
                try
                {
                    while (await chunks.MoveNextAsync())
                    {
                        {
                            string chunk = chunks.Current;
                            // Cancelling throws OperationCanceledException out of the loop, so no
                            // later chunks are posted. A chunk that was already posted still
                            // inserts.
                            cancellationToken.ThrowIfCancellationRequested();
                            // Post queues the insertion without waiting, so the worker keeps
                            // reading the stream while the UI applies earlier chunks.
                            uiContext.Post(new System.Threading.SendOrPostCallback((object _) =>
                            {
                                bool inserted;
                                pane.Editor.InsertMarkdown(chunk, out inserted, true);
                                return;
                            }), (object)null);
                        }
                    }
                }
                finally
                {
                    // The finally block disposes the enumerator whether the loop ends normally, is
                    // cancelled or throws.
                    if (chunks != null)
                    {
                        await chunks.DisposeAsync();
                    }
                }
                return;
            }));
        }
        /// <summary>
        /// Each character is XORed with a mask built from a seed, where the seed is the sum of the
        /// first four characters of key, truncated to 16 bits. Only those four key characters
        /// affect the result.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is (seed + 7i) mod 255, so it is always between 0 and 254, and only the
                // low byte of each character changes. For example, with seed 100 the character at
                // i = 2 is XORed with 114. Applying the same key again restores the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
