/*
 * Rewrites the notes of the active thought, or only the selected part, with an AI model following
 * a typed instruction. Execute opens a balloon prompt at the mouse, and its submit callback passes
 * the instruction to BeginRun. RunAsync, overridden from AiNotesCommand, gathers the source text,
 * builds the system and user prompts and streams the reply into the editor chunk by chunk on the
 * UI context. Title and tooltip switch on whether the editor holds a range selection, and their
 * texts, like the prompt pieces, come from Decode.
 */
namespace WelreLio.Desktop.Commands {
    [CommandId("Notes.Rewrite")]
    public class RewriteNotesCommand : AiNotesCommand {
        /// <summary>
        /// Enabled only when the base conditions hold and the active notes view's thought has notes
        /// text that is not empty or whitespace, so there is always something to rewrite.
        /// </summary>
        public override bool CanExecute(CommandContext context) {
            return base.CanExecute(context) && !string.IsNullOrWhiteSpace(TargetView.Store.GetNotesText(App.ActiveNotesView.Thought));
        }

        public override string GetTitle(CommandContext context) {
            // A caret without a range means the whole notes will be rewritten, so a different
            // localized title is shown than for a selection.
            if (!App.ActiveEditor.Selection.IsRange) {
                return Localizer.GetText (Decode ("ðÕ¬¥®¸¹Ê¥\u009D\u008Dd{!DxSY[M%\t!!9", "È\u0090Q\t\u00A0V½Åí\u0016Ü:"), 0, false);
            }
            return Localizer.GetText (Decode ("O|wLIAR\u0013\n$&<\u0013I<\u0010\u000BñãåýÌÃÁÑØ¶\u00A0¿¹", "\u0017?Rc©µ^Õn"), 0, false);
        }

        public override string GetToolTip(CommandContext context) {
            // Uses the same selection test as GetTitle, so the tooltip and title always describe
            // the same target.
            if (!App.ActiveEditor.Selection.IsRange) {
                return Localizer.GetText (Decode ("n[V/(>3p+\u0003\u0007\u001Fò¦ÝóêÖÂÆÜ\u008E¨º°", "K\u0003\"¼µsq"), 1, false);
            }
            return Localizer.GetText (Decode ("¥\u0082\u0099\u0096bdu6QIYQHl\u001B5 ,\u000C\u0018\u0016)ääêõéÍÄÜ", "~ö\u0092ÞÍP*1ã"), 1, false);
        }

        public override string IconName => Decode ("", "");

        public override void Execute (NotesView view) {
            // OnPromptSubmitted is the callback the window invokes with the typed instruction.
            PromptWindow promptWindow = new PromptWindow (MainWindow.RootWidget, OnPromptSubmitted, Ixlerio.PopupStyle.Balloon, 16d, "", Localizer.GetText (Decode ("\u008E¸¹³\u0089\u008AÚ©f}cqkCc[O'g\0;?\u0006\t\u001B\u0015íìêä", "Bh´kìûØ"), 0, false), 1024);
            Xwt.Point location = Xwt.Desktop.MouseLocation;
            // Subtracting half the size centres the window on the pointer: for a width of 300 at
            // mouse X 500, the left edge lands at 350.
            location.X -= promptWindow.Width / 2d;
            location.Y -= promptWindow.Height / 2d;
            promptWindow.Location = location;
            promptWindow.Show ();
        }

        public void OnPromptSubmitted(string instruction) {
            // Blank input cancels silently, without starting a run.
            if (string.IsNullOrWhiteSpace (instruction)) return;
            BeginRun (TargetView, instruction, Progress);
        }

        protected override async System.Threading.Tasks.Task RunAsync (NotesView view, string instruction, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext uiContext, WelreLio.Common.IProgressReporter progress = null) {
            Ixlerio.Editing.TextSelection selection = view.Editor.Selection;
            // Selection state is captured before any await, so later changes in the editor do not
            // alter which text is sent.
            bool hasSelection = view.Editor.Selection.IsRange;
            string selectedText = view.Editor.Document.GetText(selection.Start, selection.End, false);
            string notesText = view.Store.GetNotesText(view.Thought);
            // With a range, only the selected text is the source; otherwise the whole notes text
            // of the thought is used.
            string sourceText = hasSelection ? selectedText : notesText;
            // Only the prepared text goes into the system prompt, while the user prompt further
            // down uses the raw source text.
            string preparedText = await PrepareInputAsync (sourceText);
            // Without a selection, everything is selected so the streamed output goes in over the
            // whole notes, matching the text that was sent.
            if (!hasSelection) {
                view.SelectAll ();
            }
            // Clears list formatting at the start block before insertion, so the rewritten text is
            // not added as list items.
            if (App.ActiveEditor.Document.IsInList (App.ActiveEditor.Selection.Start.Block) ) {
                App.ActiveEditor.SetListType (Ixlerio.ListType.None);
            }
            // Built from many decoded pieces joined in order, with the prepared source text
            // embedded in the middle.
            string systemPrompt = Decode ("©\u0098\u008B&lf~\u0002H^\u0017_6?:)\u0015\t\u0001\u0002]ðãóí\u0080ÏËÙÌ°ê¤«º\u0094\u009EÔ\u0089f}cqkC\r@S' \"w3\u0004\u001E\u0018\u001Eîÿá¶óËß×Êà®\u00A0õ½Ã\u008E\u0098\u009Efb|prW\nBLF*({/\r\u0007\u0015Y^ÁÃ³Ôîü\u008FÚØ¥\u00A0ò\u00AD\u0088\u0082Î\u0085\u008Ekfbm\0H\\\u0015[6#5=3\u000F\u0003\u0011\u0008¢ýøöê\u0085ÕÜÏæ¾ªö¿\u0081\u008E\u009CÙqz``t@NV\u00197.:=|\u0017\u0005Q\u000C\u0017ã\u00ADáèÇÛ\u009E½", "") + Decode ("OD]}", "¯\u0016ç´\u008B'ÁJ¸") + Decode ("ªg~\u007F!\u0002}XR\u001E0?6(A\u001F\u0006\u001A\u0011¤ûàöÖÎÊÐ\u009Cº¥¤ø¨\u008F\u0099\u009CÛb*blfJH\u0014O-i\"2)\u0017\u0005\u0007\u001F¡üçóôÖ\u008BÆÜ¸³î¼²ÍÊ£\u009Dwugay\u0003^Y]\u001F2(,/B\0\u001EW\níé³éÑÍÌßÛ\u00AD®¶ù\u0093\u0093\u0097\u0099\u0099$|zpLB\u000EEN&94*)\u000F\u0003\u0013[ãçé·ÓÄÞØÞ®¿¡ö»\u008B\u0099\u009F\u0098u|fxz\n!", "") + Decode (":3\u0008&", "Fð&¹ü¼\u008E") + Decode ("", "\u0010\u0015ø&F¿") + Decode ("²\u0086ôÛÎâ¤¥¤ªÅ\u009E\u0096\u0089rf~s>@TPV4;& 8\u0008\u0012R\u0010î§úýù\u0083Ê", "Ã³Ë\\ú\u0089<") + preparedText + Decode ("\u008EÕ\u0090eeulA@K\u001B6", "\u0008'µ\nÌ[³") + Decode ("KM$\tçúõåèÀ\u008CÒÔ¸è¢·¯\u008F\u008F\u009D\u008Eo(iyoIJFM)))u(\u000B\u000B\u0005X\u001EêÿñúÆÐ\u0090ÒÆ¬¿§©Á\u0081\u0081Ö\u0089mi3nDP[\u00187", "¨\u00021\u008A öáø¡Öi") + Decode ("ãøñé", ":îé»º?ò\u0099") + Decode ("", "\u00A0\u00AD¬¯\u00187\u008CV") + Decode ("GQ-\u000Cã\u00ADàóÇ\u0089\u0093\u0097Ý\u00AD\u00AD¡»\u0082\u009C\u008A\u0084Ýcc\u007FvN_JR\u001D&2r8@\u0014\u001E\u0014\u001Fæªå÷¿ÂÈÚÔ¶¬ð¶þ\u00AD\u0089\u0092\u009Ekgw;>RDVH$hlv*\u000B\u001E\u001E\u001D\u00A0õëåîÆÙÔÖËæ¬ºûÞ\u0081ÁÉÒ&.7;UFE[Ze>6*\u0013\r\u001C\u0013\u0013ð«ó÷\u0080\u009BÆ\u0087\u0082ã«¿¼ÿ\u0095\u0082Ô\u0094m$\u001B", "Nm°ý\u009FÐ$(") + Decode ("pD>\u0001\u001C\u00A0óæð¼\u0089\u008AÒÐÞ´¬·¯\u0087\u009BÐ\u0091\u0091ja{lGM\u0010UGe-s)\u0011\t\u000C\u0013]âäà¹ÕÉÁÇØ¦¸´¼ÿ\u008A\u0084\u0087\u008Fp$\u001B", "") + Decode ("'1MlC\r@S'i}w=\r\r\u0001\u001Bâüêä½ÂÄÞÕ¯°«±ü\u0081\u0093Ñ\u0099 t~t\u007FF\nWWMf.<>\u0001\u0002\u0012\u0018\u0006¥àúéÕÛ\u0081¼", "3KS8\u0086¹GIØl'\u0003") + Decode ("KM!\u0008ç©ñ·ðÐÁÑß³è©¹±\u0088\u0084\u0085\u009Ce(mo=E\u000BAI!$+u:\u000C\u0018Q\u0017\râèæþÆ\u0089ÜÞÍ±¿ýÐ", "") + Decode ("", "\t\re\u000B¼½~\"º\u0014\u001Dy4\u0018L¡") + Decode ("6\u0002|CR\u001E1$6z_H\u000C\u001E\u001CöêñíÅÕ\u008EÓÓ¯¦¾¯º\u0082Í\u0096\u0082#k1koGNQ\u001B$&\"w<\t\u0003\u0010\u0011ðýàâø×\u0085¸", "\u0012NhR(") + Decode ("\u0003\u0015o68#7*\u0008\tT\u001A¢þÿåú\u0085ÛÚÎ©è®ö\u00AD\u0085\u0082\u0080Ùnn/<=GCSK!$:0.\u0010J\u0017\u0017\r¦äàúÎÀÓ\u0097Ê\u00A0´§öÁ\u009B\u009A\u0095\u0095%m`:\u000BA[WQ-(xwj", "Ì×g\"ÜhK\u0085÷\u0080") + Decode ("\u00A0´È×ÛÂØË«¨ó»Á\u009F\u0080\u0084\u0099%{znI\u0008N\u0016M%\" y\u000F\u0001N\u0001\u000Bìª»¸üÎÌÆÚ¡½µ¥\u00ADÅ\u008A\u009C\u0088\"k\u007F{z\u0005XVB5do%(\u0007\u0003R\u0018ó§¤¿þÌÆÕ\u0092\u0095èÇ", "") + Decode ("", "U+ãS") + Decode ("\u0089\u008BáÌ²µ¡\u00A0²\u0087Ê\u0090Øwh|q<TCEP\u001F'm$:\u000B\u001BP\u0018\u0018¥ì³øÀËÄÂÔ§\u00A0òº\u0088\u0086\u009C\u0094\u009Fpn`j\0AAG\u001C*$=11\u0003M\u0017\u0014æì¼·íÐÏÛ\u009A\u00A0»ï¶©\u008C\u0082\u0081Ùh{/\u007FsHB\\\\`$!19\u0003D{", "") + Decode ("'1^pT\rWT&,p52\n\u000F\u0018\t\u00AD¨ÿãé\u0084ßÚË¥¢îµü\u0081\u008B\u0092\u0093tnm~<@BPJ^%91)\u0011I\u001F\u0019^ñäöóÓ\u0088ÀÁÓä§»·\u0085Ç\u008F\u0097\u0093rn2mHB\u000EE]1+6*>\u0016\u0005X[öáõ·ýÊÂÇß¯¼ï¢²Ä\u0098\u0087\u008Bsgzxy\u0004B\\\u0019!g-:8\u0006J\u0013\u0014\u0010åæ´ôÌ\u0089ÄßÛå\u00A0º´\u0084È\u008D\u0093\u0091j{?:U@JX\u001D0# <\u0005G\u0003\u001A\u000Eæªñ¸ýÇÎßÏ«ª»÷½\u008D\u008D\u0081\u009Ba}uem\u0005C]\u001A5 *?/D\u0004\u0005\u0017\u00A0ëçûù\u0083ÈÔÔÐ±í\u00A0³\u0087É\u0093\u0098\u0090rhzo\u0002]_\u0017M0>!5\u0014\u0006\u000BV\u0014ê«ó¹ÃÈÊÐ\u009C¡¦¾»´Èç", "\u0013eo\"0w/*@¾");
            // Wraps the instruction and the unprepared source text.
            string userPrompt = Decode ("", "_V(øi$w'!û/") + instruction + Decode ("Sr", "2uþÊ+®") + Decode ("zsHf", "") + Decode ("", "ÖÄyÌ\u007F\u00AD") + sourceText + Decode ("y", "");
            float temperature = 0.7f;
            // The OpenAI provider is pinned to Gpt_4o; any other provider gets its model from
            // AiService.GetModel.
            string model = UserSettings.Current.AiProvider == WelreLio.Common.AiOptions.Provider.OpenAI ? OpenAI.ObjectModels.Models.Gpt_4o : AiService.GetModel(UserSettings.Current.AiProvider);
            // Streaming runs on a worker thread, so the UI thread stays free to apply the posted
            // inserts.
            await System.Threading.Tasks.Task.Run (async delegate {
                await foreach (string chunk in AiService.StreamCompletionAsync (systemPrompt, userPrompt, temperature, model)) {
                    // Cancellation is checked once per chunk; it throws and ends the stream, and
                    // chunks already posted still get inserted.
                    cancellationToken.ThrowIfCancellationRequested ();
                    // Post queues each insert on the UI context without waiting, so chunks land in
                    // arrival order while reading goes on.
                    uiContext.Post (delegate {
                        bool inserted;
                        view.Editor.InsertText (chunk, out inserted, true);
                    }, null);
                }
            });
        }
        /// <summary>
        /// The key's first four characters are summed into a seed, and each text character is XORed
        /// with a value that steps by 7 per position.
        /// </summary>
        static string Decode (string text, string key) {
            // The sum is cast to char, so a total above 65535 wraps around.
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char [] chars = text.ToCharArray ();
            // Modulo binds tighter than XOR: with a seed of 100, index 2 is XORed with (100 + 14)
            // % 255 = 114.
            for (int i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ (seed + i * 7) % 255);
            return new string (chars);
        }
    }
}
