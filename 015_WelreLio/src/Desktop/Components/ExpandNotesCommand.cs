/*
 * A command that expands notes through an AI chat stream and writes the result into the editor.
 * When the editor has a text selection, the selection is the source; otherwise the active
 * thought's notes are the source, and they are cleared first so the streamed text replaces them.
 * Execute passes RunAsync to the inherited RunCommand along with StreamsToPage. RunAsync builds
 * the prompt around a source id, picks a model from the language setting, and streams chunks on a
 * worker thread, posting each chunk back to the UI context for insertion. All literal strings are
 * reversed at runtime by Unscramble.
 */
using System.Threading;
using System.Threading.Tasks;

namespace WelreLio.Desktop.Components
{
    [CommandText(defaultText: "Notes.Expand")]
    public class ExpandNotesCommand : AiNotesCommand
    {
        /// <summary>
        /// Enabling depends on the main page's active thought having non-blank notes, whatever the
        /// selection holds, so a selection alone does not enable the command.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return
                    base.CanExecute(context)
                    && !string.IsNullOrWhiteSpace(
                            Workspace.Notes.GetPlainText(
                                    App.MainPage.ActiveThought));
        }

        /// <summary>
        /// Picks between two localized entries depending on whether the active editor's selection
        /// contains text, matching the two source modes in RunAsync.
        /// </summary>
        public override string GetMenuText(CommandContext context)
        {
            if (!App.ActiveEditor.Selection.HasText)
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("o\\W,)!2s*\u0004\u0006\u001Có©ËíìÂÄÕöÐ²¨", "q\u0092ÔSoÔ"), 0, false);
            }
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("DaxqBDU\u0016q)91(L,\u0008\u0007\u001FëèÀÿÍÍÌÂÔ«¥", "\u009DÙ\u0091ý]L"), 0, false);
        }

        /// <summary>
        /// Uses the same selection test as GetMenuText but passes 1 instead of 0 to
        /// Localization.GetText.
        /// </summary>
        public override string GetToolTip(CommandContext context)
        {
            if (!App.ActiveEditor.Selection.HasText)
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÞËÆßØ®£à\u009B³\u0097\u008F\u0082ÖE\u007F~trGd^LZ", "]/ù\u0017\u00ADI\u008C"), 1, false);
            }
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "Gp¥mu4±¤"), 1, false);
        }

        public override string IconName
        {
            get
            {
                // The icon name is decoded again on every read of this property.
                return Unscramble("I~urGCP\u0015\u000C&$2-K)\u000B\nàæëØòÐÎ", "ÒÝìl\u0005Ë°Y");
            }
        }

        public override void Execute(BrainPage page)
        {
            RunCommand(page, null, StreamsToPage);
        }

        protected override async Task RunAsync(BrainPage page, string input, CancellationToken cancellationToken, SynchronizationContext uiContext, WelreLio.Common.ProgressInfo progress = null)
        {
            var selection = page.Editor.Selection;
            // The selection state is read before any await, so later selection changes do not
            // switch the source mode for this run.
            var hasSelection = page.Editor.Selection.HasText;

            // The selected range is read even when nothing is selected; that result is simply not
            // used when hasSelection is false.
            var selectedText = page.Editor.Document.GetText(selection.Start, selection.End, false);
            var notesText = page.Notes.GetPlainText(page.ActiveThought);

            var sourceText = hasSelection ? selectedText : notesText;

            // The source text is already held in a local string, so clearing the notes afterward
            // does not affect what is sent.
            var sourceId = await CreateSourceIdAsync(sourceText);

            if (!hasSelection)
            {
                // Only in notes mode are the notes cleared, so the streamed expansion takes their
                // place instead of being appended after them.
                page.ClearNotes();
            }

            // This check uses App.ActiveEditor rather than page.Editor, so the provider switch
            // follows whichever editor is active.
            if (App.ActiveEditor.Document.IsIxlerioBlock(App.ActiveEditor.Selection.Start.Block))
            {
                App.ActiveEditor.SetAiProvider(Ixlerio.AiProvider.IXLERIO);
            }

            // The system prompt is built from decoded fragments with sourceId embedded in the
            // middle. The selected or notes text is not part of it and goes in userMessage
            // instead.
            var prompt = Unscramble("ËöÕ\u0087ÏÇÙã«¿ø¾\u0095\u009E\u009D\u0088wk\u007Fl?REUOb!5;.\u0016L\u0006\täúü¶øÜÛÓ×¤ç»¥³\u008DÊ\u0085\u0090en|5qBXZ\\P1#t5\r\u001D\u0015\u0004P¥ÉÿûÃÇÝ×É¡ë½·À\u0084\u0081\u009B\u009Fmxw9TBVA\u0010c>#91\u0015\u000B\u001B\tïàþð¾ÌØ\u0093Ó¯¼\u00A0ö¹\u0081\u009F\u0093\u0090mmk6x\\[^X.&:<3\r\u0019_X;É\u00ADÚÔö\u0089ÜÒß®ì§²\u0084È\u009F\u0084\u0092h|g:NZ\u000FQH-/75\t\t\u000B\u0006\\÷âðì¿ßÂÁ\u009C´¬ðµ»\u0080\u0082Ó\u008Apff~z@H\u0013M(<'v)\u000BK\u0006\u0011å§ûæùÑ\u0084»", "") + Unscramble("wLEe", "Ò\u0017'Ií»") + Unscramble("3\u000F\u0006\u0017¹ªÅðú\u0086ØÇÞ°é§¾²\u0089Ì\u0083\u0088m\u007Fys{\u0005U\\Oa?&\"5D\u0018\u001D\u0014å§çûìÖÞ\u0091ÌÚ¾¹ôº\u008C\u008DÐ\u008E\u0091s-crNE\u0010RF5-=>A\u001D\u001F\u0019\u0013¤âæµ\u0080×ÜÚÊª®¸¶¸Æ\u008CÔ\u0096lxt8{CYUR.,4w?\u000B\u0008S\u0019îåÿäøÌÎÜÊ©±«õª\u0086\u0098\u0082\u0091oi 5KKOEPZ4m=/E\u001AP\u0016^ãéäºÒÍÁÂØª¨·ªÌÇ\u008F\u009BÜqe}kDB\\PXc&8++JM\u001B\t¢èþ·ûËØÚÈ¤è¡¹©\u0081ÇÒ\u008Bd|n\u007Fs\u0004_Z\\`(<<;\n\u0004\u0010\u0014_ãþçþÌÊÕ\u0097É\u00AD¥¿¿Á\u008D\u0083\u0097\u009Fj~rnHFH\u00187", "ó9\u001D\u001DêA") + Unscramble("Õ-*\u0004", "") + Unscramble("", "") + Unscramble("Õ ^a`<N_BL\u001F4('+\r\u0007\u0014W\u001BýïÿïÒÁÙÓÑ½ë»·À\u0093\u0086\u0090Üd", "") +
                sourceId +
                Unscramble("E\u000C_[//:7:\u0001Ex", "\u0011HôÖL") + Unscramble("ÊÃØö", "") +
                Unscramble("\u007F69%72F\0\u0015\téíÿàð\u0085ÞÆÖ¤»õÜ", "") + Unscramble("", "zò\u001BØr\u00AD") + Unscramble("ÚÞS~q;VAU\u0017\u0014e/;;\u0013\t\u000C\u0002\u0018ö«ôöÌËÁÂÙ§ê³¡ÿ\u0087Í\u0087\u008Bbit8yI_\u0014N,&\"3;\u0017\t\u0017Zíáüâî\u008A¡", "\u0007èFÁ¾ø^(ñ") + Unscramble("Ó&Xg~\u0002]XR\u001Ehl02\0\u001A\u000E\u0015\táù²ÿÏËÂÚË¦®ñº¦Æ\u008CÔ\u0088skr}?@BF\u001B!!545\u0007\u0003\u000BZíáüâî\u008A¡", "E\u0099ÈW\tÈ") + Unscramble("", "û¨í¼") +
                Unscramble("¡³ÏÒÍ\u008FÂÕ¶®·ù\u0088\u009E\u009E\u009D\u0099jx24\r\n\u000ESS1j0x7\t\u001F\u001D\u0001íçäöò\u0085ÞÆÖ¤æÅ", "»éÝ\tÕ W\u0080í0") +
                Unscramble("ùû·\u009A\u0095×\u008Anh4%\u0002JXVL$/'?\u0013H\t\u0019\u0011èäåüÄ\u0087ÌÌ\u009C¢ê¢¨¾\u0085\u0088Ô\u009Dlx1zsIN_J7&$2-Kf", "Û\u000BCª8\u0090;") + Unscramble("\u0080\u0094è·»¢¸«\u008B\u0088Ó\u009B\"~\u007Fez\u0005[ZN)h.v-\u0005\u0002\0Yïá®¿¼ÀÂÐÊÞ¥¹±©\u0091É\u0096\u0098\u008C&d`zN@S\u0017J 4'vA\u001B\u001A\u0015\u0015¤êá¹\u008AÎÚÔÐª©ûöÕ", "EJñ,ø¯xH>\u008E\u000FóL") + Unscramble("", "²ÀÅ\u0002å\u008DRO") + Unscramble("3\u0005\u007FFH3':89D\nR\u000EïõêµëÊÞÙ\u0098Þæ½µ²\u0090É\u009F\u0091Þref~G\t\u001A\u0017]--!;\u0002\u001C\n\u0004\u000E¤íýë\u0080ÎÚÔÐª©¸¢º\u0082Í\u0096\u0094on1lz^Y\u0018\u001B1<3?~\u0004\u001FSP«¢æâüÈÂÑ\u0099¡©ªõ¾\u008C\u0086\u0095Ò*- \u001F", "") + Unscramble("", "&þ\u0002'à\u0012s°") + Unscramble("\u001A\u001E\u0003#!z\u0002\u0007\u000B\u0013]æçýúËÔ\u0082\u0095Ì¶¾ñ¬·\u0094\u0088\u0091Ûc*sy|MY]X)i3??\u0017\r\u0010\u000Eäúü¶òÊ\u008BÆÑ¥®¼õ³\u0094\u0084Ñ\u0094iik5}AEG]\u001F2%1{\u0012\u0008\u0002\u0016\u0019÷íãò\u008D\u0088ÛÞØä¨½·\u0094\u0082\u0080\u0081Üpd2jUU\\ZI-.q11F\u000CT\u0018ííõ·üÉÃÐÑá§¡ö©\u008C\u008EÒ\u0095hfj6\u007FAG]Nlg:=9\rJ\u0005\u0010\rãè´öÍÛÕ\u0097Þå®²¹\u008A\u009C\u0086\u0095\u0096%o{{SILBX68r6\u000EG\u001A\u001D\u0019êø±÷èÈ\u008DØÒ¬¬ðµ»\u0089\u0083\u0084Úvau7}JBG_/<o\"2D\u0018\u0007\u000Bòèûûø\u0083Ãß\u0098Þæ®»¿\u0087É\u0092\u009B\u0091ef:\u0011", "ÂT)ö×\u0094\u0002");

            var userMessage = Unscramble("", "\u0005BqÇâUâp\u008D") + sourceText;

            var temperature = 0.7f;

            // An Arabic language setting is sent to Gpt_4o; every other language uses whatever
            // AiClient.GetModelFor returns.
            string model =
                    Settings.Current.Language == WelreLio.Common.Language.عربي ? OpenAI.ObjectModels.Models.Gpt_4o :
                    AiClient.GetModelFor(Settings.Current.Language)
                    ;

            await Task.Run(async () =>
            {
                await foreach (var completeContent in AiClient.StreamChatAsync(prompt, userMessage, temperature, model))
                {
                    // Cancellation is checked only after each chunk arrives, and the token is not
                    // given to StreamChatAsync. A chunk received after cancellation is therefore
                    // dropped, but a pending read is not interrupted.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Post queues the insertion on the UI context without waiting, so the
                    // streaming loop keeps reading while chunks are inserted in posting order.
                    uiContext.Post(_ =>
                    {
                        page.Editor.InsertText(completeContent, out _, true);

                    }, null);
                }
            });
        }

        /// <summary>
        /// Each character is XORed with (seed + 7·i) % 255, where seed is the sum of the first four
        /// key characters wrapped to a char. For example, a key sum of 300 gives 45 for index 0 and
        /// 52 for index 1. Because XOR undoes itself, applying the same key twice restores the
        /// input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
