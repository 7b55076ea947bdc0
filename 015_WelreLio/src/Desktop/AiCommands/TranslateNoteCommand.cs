/*
 * Translates a note, or its selected text, by streaming an AI completion back into the editor.
 * CanExecute enables the command only when a translation-language setting is filled in. Execute
 * opens a multi-line input dialog centred on the mouse, and OnTextEntered passes any non-blank
 * entry to the base class's RunAiCommand. ProcessAsync builds the request, selects the whole note
 * when nothing is selected, and inserts each streamed chunk on the UI thread through the given
 * SynchronizationContext. Every literal string is stored encoded and decoded by Unscramble when it
 * is used.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OpenAI.ObjectModels;
using WelreLio.Common;
using Xwt;

namespace WelreLio.Desktop.AiCommands
{
    [Command("Notes.Translate")]
    public class TranslateNoteCommand : AiNoteCommandBase
    {
        /// <summary>
        /// Requires both the base class's own conditions and a non-blank language setting, so the
        /// command stays disabled until a target language has been chosen.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return base.CanExecute(context) && !string.IsNullOrWhiteSpace(Pane.Settings.GetString(AppState.SettingKeys.TranslateLanguage));
        }

        /// <summary>
        /// Returns one of two localized titles, depending on whether the active editor currently
        /// has a selection.
        /// </summary>
        public override string GetTitle(CommandContext context)
        {
            if (!AppState.ActiveEditor.Selection.HasSelection)
                return Localizer.GetText(Unscramble("\u0002'\";<\n\u000F\\7ïóëæ²÷ØÐÖÌª¬\u00A0¾¬\u0086\u0084\u0092", "\u00126#Õ$ú\u007Fw"), 0, false);
            else
                return Localizer.GetText(Unscramble("@e|u~HI\u001Au-=5$p1\u001E\u0012\u0014òäîâø÷ÎÞÜ£³§º²", "À\tnÊÆ×\u0004°´Ö\u0083¬"), 0, false);
        }

        /// <summary>
        /// Like GetTitle, picks one of two localized descriptions from the active editor's
        /// selection state.
        /// </summary>
        public override string GetDescription(CommandContext context)
        {
            if (!AppState.ActiveEditor.Selection.HasSelection)
                return Localizer.GetText(Unscramble("", "uÅÅÌ\u0098£)«O"), 1, false);
            else
                return Localizer.GetText(Unscramble("", "9\u008FÁÓ°9"), 1, false);
        }

        public override string IconKey
        {
            get
            {
                // The icon key is decoded again on every read, because nothing caches it.
                return Unscramble("bGB[\\*/|\u0017\u000F\u0013\u000B\u0006R×øðöìÊÌÀÞ\u008C¦¤²", "õ\u000FÕFÈ>");
            }
        }

        public override void Execute(NotesPane pane)
        {
            // OnTextEntered is the dialog's callback, so the request is sent only after the user
            // confirms some text.
            TextInputDialog dialog = new TextInputDialog((Widget) MainWindow.Root, new Action<string>(OnTextEntered), Ixlerio.InputDialogStyle.MultiLine, 16.0, "", Localizer.GetText(Unscramble("", "ýÝ\u0088ÅØ }¯3y"), 0, false), 1024);
            // Centres the dialog on the cursor by moving its top-left corner up and left by half
            // its size. For example, a mouse at (500, 400) and a 300×200 dialog give a location of
            // (350, 300).
            Point point = Desktop.MouseLocation;
            point.X -= dialog.Width / 2.0;
            point.Y -= dialog.Height / 2.0;
            dialog.Location = point;
            dialog.Show();
        }

        public void OnTextEntered(string text)
        {
            // Blank or whitespace-only entries are dropped, so no request is sent.
            if (string.IsNullOrWhiteSpace(text))
                return;
            RunAiCommand(Pane, text, Progress);
        }

        protected override async Task ProcessAsync(NotesPane pane, string input, CancellationToken cancellationToken, SynchronizationContext syncContext, AiRequestOptions options = null)
        {
            Ixlerio.Editing.TextSelection selection = pane.Editor.Selection;
            bool hasSelection = pane.Editor.Selection.HasSelection;
            // Reads the text between the selection bounds before any reselection happens, so it
            // holds only what the user had selected.
            string text = pane.Editor.Document.GetText(selection.Start, selection.End, false);
            string toLang = pane.Settings.GetString(pane.TranslateLanguageKey);
            // The message carries the selected text when there is a selection, and otherwise the
            // configured language value.
            string subject = hasSelection ? text : toLang;
            // The prompt joins fixed fragments with the user's entered instructions placed between
            // them.
            string prompt = Unscramble("\u00169(D\n\0\u001C\u00A0æàµýÐÙØËË§£\u00A0û\u0096\u0081\u0091\u0083ÞnhxkQ\tED[7?s.\u0013\t\u0001\u0005\u0011åÿ÷¹ÔÏËÜÎã§°ª´\u0082\u0082\u0083\u0095#d~lzU\r]U6&p60\n\u0018\u001B\u001Fó¨ã÷óÃÞÓÞ¥ç¹½µ\u008F\u008FÑ\u0088rb}pnUC__\u001F+,&0\u0006\u0006\u0007\u0019^ããá÷ÀÜÛßÓ£åò\u009D¯Ç\u00A0º¨$gwxK\u0007Z]Yc:#72\u0016\u0019T\u0014ð©÷â÷ÁÉßÓ¯\u00AD¼ö©\u008C\u008A\u0086Ùxgz1kA\u000BP\\%)n%.\u000C\u001C\u0018\u001C\u001Aâ\u00ADãòÖÁ\u0090ÃÑå¸»¿Á\u009D\u009C\u0093\u008F+\u0006", "")
                            + Unscramble("", "")
                            + Unscramble("øÒÉªòï\u0082µ\u0081Ë\u0087\u008Adz/atHG\u0012I2(8<8\u0006J\u0008\u0017\n¦úýïÊ\u0089ÃØÓ\u00A0ì§¿\u0099\u009CÏ\u0097\u0093a,juT\u0008X_Q(k&+\u0001\t\u001D\u0019\u001D÷ï±ñë\u0086ÄÚÏ\u00ADé¤¿»Å", "")
                            + input + Unscramble("", "_ü<'\u0006(Ï\u008E") + Unscramble("¿´\u008D\u00AD", "\u0002&Ó\u0096|cë")
                            + Unscramble("", "")
                            + Unscramble("}w\u000C\0\u001F\u0003\u0015ïì¯ùóÈÒ\u0092Î©³¦õ¨\u008B\u008FÑ\u008Crf`fpB^T\\\u001F2(,/B\0\u0004\u0004\u001Béê½\u0090", "dµ>÷uA;\u0008èa\u0085w")
                            + Unscramble("pD/\u001DYîèúµõÍÉÝÍÛ£íµû\u008A\u008C\u0091\u0093\u0097hj4wKBU\u0017^\r)!?A\u0001\u001CV\tìî²íÒÆÀÆÐ¢¾´¼ÿ\u0092\u0088\u008C\u008F9j1qq\u0006T[N0i\"2-\u0015\u0003\u001D\tä¦\u0085", "\u0016÷´\u009Am`}²")
                            + Unscramble("96\u000F#", "Pa|åÁý") + Unscramble("", "ÊpmÊ9áäû\u001A!d") + Unscramble("km\u0001(\u0007I\u0004\u001F\u001B¥¯³ùÉÉÝ×Þ°®\u00A0ù\u0086\u0088\u0082\u0099\u0093snv9B^\u000ET\u001C0:0;:F\u0019\u001B[æìþøêÀ\u008CÒ\u009A\u0089\u00AD®²´\u008A\u008CÞÙv`jdx\u0004\u0008\u0012N/2\"1|\u0011\u000F\u0001\n\u001Aõèúï\u0082ÈÞ\u0097\u0082\u00ADýíöÁËÌÖ\u008Ajy\u007F~\u0001ZJFO!877\u0014G\u000F\u001B\\¿â£¦¿ÇÃÐ\u009B±¦ð¸°Ëæ", "")
                            + Unscramble("§±ÍìÃ\u008DÀÓ§éú÷½\u008D\u008D\u0081\u009Ba}ue>CC_V.?*2}\u0006\u0012R\u0018\u00A0ôþôÿÆ\u008A××Íæ¸º´\u0090\u008D\u0095\u0085\u009Bb-xrQ]C\u00194", "ß¤¹L10")
                            + Unscramble("\u008C\u0088úÅØä¿º¼ÀÊÎ\u0096\u0094eyszTB\\\u0015Z,&=7(\u0003\tT\u0019û©ñ·íÕÍÐßá®\u00A0¤ý\u0087\u0083\u0097\u009Ajj`n=HBAM3iD", "ûøRZâÞ\u0095Ñ\u0086ÊÐ")
                            + Unscramble("jn\0/\u0006J\u0010X\u0011óàöþÐ\u0089ÖØÒ©£¤¿\u0085È\u008D\u008FÝd,`j@KJ\u0016[+9r6\u0012\u0003\u000B\u0007\u0019çªýñìÒÞ\u009A±", "")
                            + Unscramble("bv\u0008\u0017\u000ER\rèõëð¼ËÓÁÐÚ¨¾ôöÏÄÐ\u0091\u0091t-u;JFB^D*\"';\rH\u001D\u0003\u0011á¥\u0098", "ª\\\u0094³LÉ¡#õ") + Unscramble("`t\u000E\u0011\u000CP\u0003\u0016à¬\u00ADºÂÀÎÄÜ§¿·«À\u0081\u0081\u0099\u0090k|w}\0EW\u0015]c9!9<\u0003M\u0012\u0014ð©òûñÆÇÂÏ®¼ª¥óî", "\u000E´£æóø")
                            + Unscramble(":>vYAH.=!2}\u0005K\u0005\u0016òã®âõ×Â\u0091Ù\u009F¶¬½©Â\u0086\u0096×Ô&n|zPHSC[7?s<\u000E\u001AO\u001F\tåçûú\u0080ÓËÍÈïê¢\u00AD¼\u008EÍ\u0095\u0088# xl~JDW\u0011lC", "q\u0015\"n\u0013SL«jl")
                            + Unscramble("Ñ$XgkRH[[Xc+q/0\u0014\tT\u000Cëýø·ÿ\u0085ÜÒÓ³è\u00A0°ý\u0090\u009C\u009DÙ+(l~|VJQM%5=u:\u000C\u0018Q\u001A\u0010êé´ïÇÑÄ\u009B\u009E¶¹°²Á\u0089\u009CÖ×/n|vE\u0002\u0005\u00187", "")
                            + Unscramble("\u008D\u0087ýÀÎ±¥¤¶»Æ\u008CÔ\u008Clxu8hOY\\\u001B#i 67\u0017L\u001C\u001C¡üçäøÁ\u008B\u0098\u0099£¯¯§½\u0080\u009E\u0094\u008As'hzn\u0003CEYS/.=!\u0007\rP\u0015\u0011éè³îÄÐÛ\u009A\u009D·¾±±À\u0086\u009DÕÖ.!{mAKGV\u001C\"$5x=\t\u0001\u0010Q¨£¾\u009D", "")
                            + Unscramble("òÆ¾\u0081\u0089qedv{\u0006L\u0014L-;4w)\u000C\u0018\u001BZà¨ÿ÷ôÖ\u008BÝßà§î·½\u0080\u0081\u0085\u0091cl.vtBXP[K#?'{\u0004\u0006\u0002W\u0017ëàúôÄ\u0088ÌÙÙ¡çòª\u0095\u0084\u0086Õ\u009Dw+rmHN]\u0015U0j863\u000F\u0003\u0011[áæôòþ\u008B¦", "")
                            + Unscramble("Ñ$M}k\0DAQYc(=7<\r\u001EX[òüä·êÍÞÖßá¨ï´¼\u0087\u0080\u0086\u0090bc/uuEYSZ4\"<&|\u000C\u0004Q\u000C\u0017ãäæ»ÍÞÞ\u0097Ò¬¢¶ú\u0080\u008A\u0080\u0080\u0098%x{\u007F\u0001XND\\#93)\u0008KN\u0001\u0014æªò÷ñÒÈÚÏâ½¿÷\u00AD\u0090\u009E\u0081\u0095wgt7wK\u000CR\u001A\"'+3}\u0006\u0007\u001D\u001Aë§áû¼×ÂÔ\u0098Ó¯£±û\u0080\u008C\u009C\u0098\u0089*-`sGG\u0010CV7)6z\u000C\u0007\u001D\u0013]ä«ðøÃÌÚÜß¨ê²°¾\u0094\u008C\u0097\u008Ffxb8pH\r@S' \"w1\u0012\u0002S\u0016èæê¶ÿÁÇÝÎà³¦°ü\u0080\u0085\u009F\u008Ceiz5hL\nBMM4\"!5\u0006I\u0019\u0019^ä¬ðõÅÍ\u008FÔÑ«¨¹÷ê", "\u0085\u0085Gª");
            // Wraps the chosen subject between a fixed leading fragment and a fixed trailing
            // fragment.
            string message = Unscramble("\u009Cª®©Ä\u008D\u009D\u008B!\\}wsWGSM)( oVi", "QH6ø÷F%¦wéð") + subject + Unscramble("\u0085\u009C", "&I=âß×M\u0087");
            float temperature = 0.7f;
            // The Default preference maps to Gpt_4o. Any other choice is turned into a model name
            // by OpenAiClient.
            string model = UserPreferences.Current.AiModel == AiModelOption.Default ? Models.Gpt_4o : OpenAiClient.GetModelName(UserPreferences.Current.AiModel);
            // With no selection the whole note is selected before streaming starts, so the
            // selection the chunks are inserted at covers the entire note.
            if (!hasSelection)
                pane.SelectAllText();
            // This check runs after any select-all, so it tests the position where the streamed
            // text will go.
            if (AppState.ActiveEditor.Document.RequiresWebApi(AppState.ActiveEditor.Selection.Start))
                AppState.ActiveEditor.SetAiProvider(Ixlerio.AiProvider.OpenAIWebApi);
            // Task.Run moves the streaming loop off the calling thread. The editor itself is only
            // touched inside the posted callbacks.
            await Task.Run(async () =>
            {
                await foreach (string p in OpenAiClient.StreamCompletionAsync(prompt, message, temperature, model))
                {
                    // Cancellation is checked once per received chunk. Chunks that were already
                    // posted are still inserted.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the insertion on the editor's context without waiting for it, so
                    // receiving the stream never blocks on the UI.
                    syncContext.Post((_) =>
                    {
                        pane.Editor.InsertText(p, out bool _, true);
                    }, null);
                }
            });
        }

        /// <summary>
        /// Reverses the encoding of a stored string. Because XOR is its own inverse, running the
        /// same transform again with the same key restores the encoded form.
        /// </summary>
        private static string Unscramble(
          string scrambled,
          string key)
        {
            // The first four key characters are summed into one seed, wrapping modulo 65536 by the
            // char cast. The key must hold at least four characters, or the indexing throws.
            char ch = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
            char[] charArray = scrambled.ToCharArray();
            for (int index = 0; index < charArray.Length; ++index)
                charArray[index] = (char) (charArray[index] ^ (ch + index * 7) % byte.MaxValue);
            return new string(charArray);
        }
    }
}
