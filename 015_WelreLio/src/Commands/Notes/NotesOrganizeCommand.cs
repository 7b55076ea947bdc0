/*
 * Menu command that sends either the selected notes text or the whole notes of the active thought
 * to a chat model and streams the reply back into the notes editor. CanExecute, GetText and
 * GetTooltip drive the menu entry, and the labels change with whether the editor has a selection.
 * Execute starts the work through the base class's RunInBackground, and RunAsync is the override
 * that does it: it gathers the source text, detects its language, builds the prompts and inserts
 * each streamed chunk on the captured synchronization context. The fixed label and prompt strings
 * are all produced at run time by Unscramble.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio;
using WelreLio.Common;
using WelreLio.Desktop;
using WelreLio.Desktop.Logic;
using WelreLio.Services;

namespace WelreLio.Commands.Notes
{
    /// <summary>
    /// Menu command with the name given in the attribute; it builds on AiNotesCommand for the base
    /// availability check and for background execution.
    /// </summary>
    [Command("Notes.Organize")]
    public class NotesOrganizeCommand : AiNotesCommand
    {
        public override bool CanExecute(MenuContext menuContext)
        {
            // Enabled only when the base check passes and the active thought's notes hold
            // something other than whitespace, so a null, empty or blank note disables the
            // command.
            return base.CanExecute(menuContext)
                   && !string.IsNullOrWhiteSpace(BrainSession.Brain.GetNotes(DesktopApp.ActiveThought.Id));
        }

        public override string GetText(MenuContext menuContext)
        {
            // The label depends on whether there is a selection, matching RunAsync, which works on
            // the selection if there is one and otherwise on all notes.
            if (!DesktopApp.NotesEditor.Selection.HasSelection)
            {
                return Localization.GetText
                (
                    Unscramble("", ""),
                    0, false
                );
            }

            return Localization.GetText
            (
                Unscramble
                (
                    "Ïü÷ÌÉÁÒ\u0093\u008A¤¦¼\u0093É¡\u0087\u009Bee{cEtKYY >871",
                    "O£$uYÌÆlæ4JwÅ"
                ),
                0, false
            );
        }

        public override string GetTooltip(MenuContext menuContext)
        {
            // Same selection split as GetText, but passes 1 instead of 0 as the second
            // Localization argument.
            if (!DesktopApp.NotesEditor.Selection.HasSelection)
            {
                return Localization.GetText
                (
                    Unscramble("", "\u000F®7\u0083"), 1,
                    false
                );
            }

            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Unscramble(
                    "System.Security.Cryptography.Algorithms",
                    "Mªñè\u0003\u009BÝ"
                ), 1, false);
        }

        /// <summary>
        /// XORs each character of scrambled with a mask derived from key and its position. XOR is
        /// its own inverse, so applying it again with the same key restores the input. An empty
        /// scrambled string gives an empty result.
        /// </summary>
        static string Unscramble(
            string scrambled,
            string key
        )
        {
            // Reads key[0] through key[3] and adds them as ints; the cast back to char keeps the
            // low 16 bits of the sum.
            char seed = (char)(
                key[0] + key[1]
                       + key[2] + key[3]);
            char[] characters = scrambled.ToCharArray();
            for (int index = 0;
                 index < characters.Length;
                 index++)
            {
                // The mask grows by 7 per position and is reduced modulo 255, so it stays in
                // 0..254. For example, with seed 100 the character at index 2 is XORed with (100 +
                // 14) % 255 = 114.
                characters[index] = (char)(
                    characters[index]
                    ^ (seed + index * 7) % 255);
            }

            return new string(characters);
        }

        public override string Title
        {
            get
            {
                return Unscramble
                (
                    "",
                    ""
                );
            }
        }

        public override void Execute(NotesContext context)
        {
            RunInBackground(context, null, BackgroundTitle);
        }

        protected override async Task RunAsync(
            NotesContext context,
            string argument,
            CancellationToken cancellationToken,
            SynchronizationContext syncContext,
            WelreLio.Common.ProgressReporter progress = default
        )
        {
            Ixlerio.Editing.TextSelection selection = context.Editor.Selection;
            bool hasSelection =
                context.Editor.Selection.
                    HasSelection;
            // The selected range is read even when nothing is selected; that value is only used
            // when hasSelection is true.
            string selectedText = context.Editor.
                             Document.
                             GetText(
                                 selection.Start,
                                 selection.End,
                                 false
                             );
            string notesText = context.Brain.GetNotes(
                context.Id
            );
            string sourceText = hasSelection ? selectedText : notesText;
            // Language is detected from whichever text will be sent, before SelectAllNotes changes
            // the selection.
            string language = await DetectLanguageAsync(sourceText);
            if (!hasSelection)
            {
                // With no selection the whole notes are selected, matching the text that was sent,
                // before any output is inserted.
                context.SelectAllNotes();
            }

            // If the line at the selection start is read-only, the editor is switched to editing
            // mode before any chunk is inserted.
            if (DesktopApp.NotesEditor.Document.IsReadOnly(
                    DesktopApp.NotesEditor.Selection.Start.Line
                ))
            {
                DesktopApp.NotesEditor.SetMode(
                    Ixlerio.EditorMode.Editing
                );
            }

            // The system prompt is a chain of decoded pieces with the detected language placed
            // between them; reordering the pieces changes the prompt text.
            string systemPrompt =
                Unscramble("\u0097º©Ã\u008B\u0083\u009D f`5}PYXKK'# {\u0016\u0001\u0011\u0003^íéÿêÒ\u0088ÚÅØ¶¸ò«\u0085\u0094\u009A\u0087\u0089g\u007FgkE\u0007O[Xc84>6\u0008\u0008T\u0018íçäòðÑ\u008CÚÔá¼§³´\u0096Ë\u009F\u0098sckyjJ\u000B\\V4\"=u:\u000C\u0018Q\u0015\u001EþäùîÏ\u0089ÓÛß·¥§£ÍÈ\u008C\u0099\u0095`~vtBM\u0003\u0016\\*/r5\u000F\0\u0007\u0016\u001Dïª÷ôðÑ\u0083\u0094â\u00AD¼¢÷¹\u008A\u008D\u009FÚkz0cq\u0005XA[/;)9/\tK\u0016\u0010óíáüò×ÏÕ\u0098Ö¨«»©\u008F\u0088\u0084\u009E\u0091h-}uVF\u0010V\u001E6!<5\u0015\0CV\u001Eëã÷êÉÑË\u0095Ò¢¸£¹«\u008F\u009B\u0091Õ#N^8Qiy\u0014W'(;w*\r\tS\nóçâæé\u0084ÄÀ\u0099§²§±¹\u008F\u0083\u009F\u009Ds'z}}W\nHWJa;1{\0\u000C\u0015\u0019^õþüìÈÌÊÒ\u009D³¢¦±À\u0093\u0081Õ\u0088ln2lSB\\\u001B6", "\u0083d¾(\u009Aù")
                + Unscramble("", "£\u0087\u0005|%êÅ%")
                + Unscramble("", "")
                + Unscramble("g|uU", "")
                + Unscramble("", "(\t\u00ADûÆY[ã¤µ")
                + Unscramble("4\0~A@\u001C.?\",\u007F\u0014\u0008\u0007\u000Bíçô·ûÝÏßÏ²¡¹³±\u009DË\u009B\u0097!|gs=D", "")
                + language
                + Unscramble("Ç\u008EÙÝ\u00AD\u00AD¤¹¸\u0083Ãþ", "")
                + Unscramble("", "\"êÔ¾Û")
                + Unscramble("", "ä¶Ø¨ÄA")
                + Unscramble("Õ R}p<WBT\u0018\u001Cf.<:\u0010\u0008\u0013\u0003\u001B÷¬õõÍÄÀÁØ\u00A0ë°\u00A0À\u0086Î\u0086\u008Cehw9TH\u000EQY-%%=\u007F\u0007M<\u001Eãíùùù\u0089\u008CÄÒ¤ºªöþÄ\u009C\u009D\u008Cml/dxTYWJ%):u=\rJM\u0010N¸¡´¸\u0081\u0089ÇØË©¨ó¨\u0084\u0098\u009D\u0093\u008E`bg:@F\u000F\nUvur8\u000E\u0003N\u0006\u0013£åÿ¶\u0095", "!ÞÌ,øëó")
                + Unscramble("\u0081\u0093ï²\u00ADï¢µ\u0081ËØÙb`nd|G_WK`!!90\u000C\u001D\u0014\u001C_äô´ú\u0082ÚÀÖÝ\u00A0ìµµ\u0093È\u009A\u0098\u0092whvhDL\u000FZT7?!wj", "")
                + Unscramble(".*Dkz\u0006Y\\^bdp46\u0004\u001E\u0012\u0019õíý¶ûËÇÞÖ·¢ªõ¾\u009AÊ\u0090Øswovy\u0003L^J\u001F%%18\t\u000B\u001F\u000F^éåàîÒ\u0086¥", "\u000E,Ïø\\\u001B§9M")
                + Unscramble("", "")
                + Unscramble("", "Ú\u009CFß;\u008Aæß")
                + Unscramble("", "d§êo/\u0090ÕðyÈ")
                + Unscramble("©«ÁìÒÕÁÀÒ§ê°ø¨\u0089\u009F\u0090Ûtcep?G\rDZ+;p88EFS\u0019ééý÷þÐÎÀÊà¡¡§ü\u008A\u009E\u0090\u0094id.ay[^\u001D\u0018L3.<{\u0003\u001AP]\u0017ñíÿóÂ\u0082\u0081¼", "Ñþ§\u000C¯1E7G\u0002\u0090Ì\u00AD\u0091")
                + Unscramble("²\u0086þÁÉ°¦¥¹ºÅ\u008DÓ\u008Dm{t7iLX[\u001A h?74\u0016K\u001D\u001F\u00A0óùú¼\u0089\u008AÒÐÞ´¬·¯\u0087\u009B\u0083×\u0098i\u007F4yMET\u0017J 4'vA\u001B\u001A\u0015\u0015¤êá¹\u008A\u008DÌÚÐ§àûöÕ", "IÎ¥ác\u001A\u0087Ôb(G\u0090ð")
                + Unscramble("°\u0084øÇË²¨»»¸Ã\u008BÑ\u008Fouj5kJ^Y\u0018^f=52\u0010I\u001F\u0011^ñäáÿÄ\u0088\u0085\u0096Þ¬ª\u00A0¸\u0083\u0093\u008B\u0087\u008F$m}k\0NZTP*)8\":\u0002M\u0016\u0014îí°ãûÝØ\u009F\u009A²½¬¾ý\u0085\u0098ÒÓ+\"fb|HBQ\u0019!)*u>\u000C\u0006\u0015RU¬£\u009E", "ó\u0008ØÈ'3ÙA\u0006\"")
                + Unscramble("2\u0006~AI0&%9:E\rS\rîúë¶êÍßÚ\u0099¡ç¾´µ\u0091Ê\u009E\u009E g.w}@AEQ\\-m73\u0003\u001B\u0011\u0014\nàþàºÇÇÝ\u0096Ôª§»·\u0085Ç\u008D\u009A\u0098a'2jUDF\u0015]0j1,7\u000F\u001ET\u0012ñ©ùùòÌÂÖ\u009A¢§«³½Êá", "\u0007¾\u008AÎ«ì[pÜ")
                + Unscramble("km\u00124\u0010I\u0013\u0018\u001Aà¬ñöÎËÄÅ\u0091ä»§\u00ADÀ\u0093\u0086\u0087\u0099a+r9BFM^H*):x<\u000E\u000C\u0006\u001Aáýõåí\u0085ÃÝ\u009Aµ\u00A0ª¿¯Ä\u0084\u0085\u0097!dfxx\u0004JPV6\"n!4\u0006J\u0001\u0019\rçêæúÒÁ\u009C\u0097Ê\u00AD©ó¹\u008E\u0086\u009B\u0093\u0093q,gu\u0001[ZDO+><=@\u000E\0U\u001D£éþüú\u0086ÏØÔ¡¢ð¸°Å\u0098\u009B\u009F\"eyy{\u0005NVV.?cv)\u000C\u000E\u001CYôïüðù\u0083ÇÞÊÚæ\u00ADô¹\u0083\u008A\u009B\u0083\u0097ef4xJHBV]1)!)A\u0007\u0001V\tìîûë\u0080ÈÙÛ\u009C¯£¿½ÿ\u0084\u0088\u0098\u0094t*epz\u0006N[U6,>#~\u0011\u0003S\tôúýùèÊÏ\u0092Ð®ç¯õ¿\u008C\u008E\u0094Øbkavw\r ", "");

            // The user prompt is a fixed decoded prefix followed by the chosen source text.
            string userPrompt = Unscramble
            (
                "n$0;v)\u000BK \u001Cæîàð¦©\u00A0",
                "yÚÌ\u0019Ï\u00A0E\u0093"
            ) + sourceText;

            float temperature = 0.7f;

            // Gpt4o maps to the library's model constant; every other setting is turned into a
            // name by AiChat.GetModelName.
            string model = AiSettings.Current.Model == AiModel.Gpt4o
                ? OpenAI.ObjectModels.Models.Gpt_4o
                : AiChat.GetModelName(
                    AiSettings.Current.Model);

            // The stream is consumed on a thread-pool thread, and each chunk is handed back to
            // syncContext for insertion into the editor.
            await Task.Run(async () =>
            {
                await foreach (string chunk in AiChat.StreamChatAsync(
                                   systemPrompt, userPrompt,
                                   temperature,
                                   model
                               ))
                {
                    // Cancellation is checked only after a chunk arrives, because the token is not
                    // passed to StreamChatAsync. A stalled stream is therefore not interrupted
                    // here, and a cancel raises OperationCanceledException out of the loop.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Post queues the insertion without waiting, so the loop can read ahead of the
                    // editor. Each delegate captures its own chunk because foreach gives a fresh
                    // variable per iteration.
                    syncContext.Post(
                        delegate(object _)
                        {
                            context.Editor.InsertText(
                                chunk,
                                out bool _,
                                true
                            );
                        },
                        null
                    );
                }
            });
        }
    }
}
