/*
 * Adds a command that translates either the selected notes text or the whole note of the active
 * thought into a language the user types in, streaming the model's reply into the notes editor.
 * Execute opens a text popup. Its callback, OnLanguageEntered, starts the base class's AI task,
 * which calls RunAsync with the language. RunAsync builds the prompts, picks the model, and posts
 * each streamed chunk back to the UI thread for insertion. Decode turns the stored string literals
 * into the texts used for titles, the icon name and the prompts.
 */
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Common;

namespace WelreLio.Commands.Notes
{
    [Command("Notes.Translate")]
    public class TranslateNotesCommand : AiTextCommand
    {
        public override bool CanExecute(CommandTarget target)
        {
            // Besides the base checks, the command is only offered when the active thought's notes
            // hold more than whitespace. An empty note leaves nothing to translate even when there
            // is no selection.
            return base.CanExecute(target) && !string.IsNullOrWhiteSpace(Context.NotesStore.GetNotesText(Workspace.Context.ActiveThought));
        }

        public override string GetTitle(CommandTarget target)
        {
            // The title, and the description below, each have one wording for a selection and
            // another for the whole note, so the menu reflects what RunAsync will read.
            if (!Workspace.NotesEditor.Selection.HasSelection)
            {
                return Localizer.GetText(Decode("\0%<5>\u0008\tZ5íýõä°ñÞÒÔ²¤®¢¸ª\u0084\u0086\u009C", "iÉÕ:uñ\u001C"), 0, false);
            }
            return Localizer.GetText(Decode("ÁæýúÿËÈ\u009Dô®¼ª¥ó°\u0099\u0093\u0097rdnbxwN^\\#3':2", "_Ë\tNN¨+"), 0, false);
        }

        public override string GetDescription(CommandTarget target)
        {
            if (!Workspace.NotesEditor.Selection.HasSelection)
            {
                return Localizer.GetText(Decode("©\u009E\u0095mf`q2mEE]Lh\u0019&:\u000C\u001A\u001C\u0016\nàÂüîÄ", "îFèÌ\u0013#6"), 1, false);
            }
            return Localizer.GetText(Decode("", "sÑAÞðåt\u0014v¾I"), 1, false);
        }

        public override string IconName
        {
            get
            {
                return Decode(">ëæÿøÎÃ\u0080ûÓ·¯¢ö\u008B\u0094\u008C\u009A\u0088oke}QIYQ", "Mâ¯\u009D\u009E16n");
            }
        }

        public override void Execute(BrainContext context)
        {
            // The popup passes the typed text to OnLanguageEntered. It allows multi-line input
            // capped at 1024 characters.
            var popup = new TextInputPopup(DesktopShell.MainWidget, OnLanguageEntered, Ixlerio.InputMode.MultiLine, 16d, "", Localizer.GetText(Decode("", "ÚÒ±ÕÊè$\n¤!|"), 0, false), 1024);
            Xwt.Point location = Xwt.Desktop.MouseLocation;
            // Shifting by half the popup's size centres it on the mouse pointer rather than
            // putting its corner there.
            location.X -= popup.Width / 2d;
            location.Y -= popup.Height / 2d;
            popup.Location = location;
            popup.Show();
        }

        private static string Decode(string data, string key)
        {
            // The seed is the sum of the first four key characters, so the key must have at least
            // four characters. The cast to char wraps the sum modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7·i) mod
                // 255, a mask from 0 to 254 that changes with position. For example, if the key
                // characters sum to 300, index 0 uses mask 45 and index 1 uses mask 52. XOR undoes
                // itself, so applying the same key twice gives back the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void OnLanguageEntered(string language)
        {
            // A blank or cancelled entry just returns without starting a task.
            if (string.IsNullOrWhiteSpace(language))
            {
                return;
            }
            StartAiTask(Context, language, ProgressTitle);
        }

        protected override async Task RunAsync(BrainContext context, string language, CancellationToken cancellationToken, SynchronizationContext uiContext, ProgressReporter progress = null)
        {
            var selection = context.NotesEditor.Selection;
            bool hasSelection = selection.HasSelection;
            // The selected range is read even when nothing is selected. The next lines use it only
            // when hasSelection is true.
            string selectedText = context.NotesEditor.Document.GetText(selection.Start, selection.End, false);
            string notesText = context.NotesStore.GetNotesText(context.ActiveThought);
            // A selection takes priority. Otherwise the whole stored note of the active thought is
            // translated.
            string sourceText = hasSelection ? selectedText : notesText;

            // The target language is spliced into the middle of the system prompt, so whatever the
            // user typed reaches the model as part of its instructions.
            string systemPrompt =
                Decode("´\u009B\u008E#kc}?GC\u0014Z1:9$*\u0004\u0002\u0007Zõàîâ½ÌÎÞÉ³ç»¦¹\u0091\u0099Ñ\u008Crf`fpB^T\u0018K.(=)B\u0004\u0011\u0005\u0015áãäô\u0081ÆÀÂØ·ë»·\u0094\u0088Î\u0094\u0092k\u007Fz|R\u0007BTR$?0?:F\u001A\u001C\u0012îì°çìÀßÖÈ·¡¡±ý\u0089\u008A\u0080\u0092egxx=BD@T!3:<2\u0004DQ<0¦ÃÛÏ\u0082ÅÕÖÕå¸»¿Á\u0098\u009D\u0099\u0090ux3uS\u0008HCT .>0\u000E\u0002\u001DU\u0008ëëå¸æÉØ\u0093Í§é²²»\u008BÌ\u0083\u0088m\u007Fys{A\u000CDS5 o\"2D\u001F\u001A\u001C\u00A0òýðî\u008D\u00A0", "\u0011íö÷½J\u0084XNßM")
                + Decode("", "")
                + Decode("MATE\u000F\u001C\u0017\"4x*\u0015\u0008\u0006[õàüû¾ÕÞÜÌ¨¬ªö¤\u008B\u009EÒ\u008Eh|g6nKFW\u00194\"6!|\u0002\u0004\u0015X\u0006éø´ìËÅÜ\u0097Ê·\u00AD½©\u008D\u0089\u009B\u0093Ýlx3sO\\@\u0016I,.r", "\"÷¥YÀØ\u0086·N")
                + language
                + Decode("", "")
                + Decode("", "3î\u007F\u0005ª")
                + Decode("ØÓÄÐÞ®\u00A0¾²\u00ADßæ", "×zÝoÌAÁóà")
                + Decode("½·ÌÀßÃÕ¯¬ï¹³\u0088\u0092Ò\u008Eh|g6iLN\u0012M2& &0\u0002\u001E\u0014\u001C_òèìï\u0082ÀÄÄÛ©ªýÐ", "")
                + Decode("\u008A\u008EñÓã¤¾¬ÿ\u008F\u0083\u0097\u0097vnt8~\u0006EQZ& >0~\t\u0005\u0018\u001F¡èÇóïÁ\u008BÛÊà³¦°ü\u0097\u0098\u0090\u0096skoayG\nE]G2w4{\u000B\u0007P\u000E\u0011ðþ³èÄÛßÙÓ·®üÓ", "áwC\u000B\u009Fnù*")
                + Decode("\u0002\u001B\u0010N", "âø+(Þ'8YG£l")
                + Decode("\u0080¿¢¬°\u008BÍ\u0099\u009AqauwhH\rFN.,#mT", "ÌÕg¹â`k ")
                + Decode("¾ºôÛÊ\u0096É¬®òúÀ\u0084\u0086\u0094\u008Eehf|R\u0007HZP/%&=;F\u000F\r[ã©ãçÿÆÉ\u0093Î®è«³³\u008B\u009F\u0097Ù`(Gs|@B\\^lg9=9\u0011\u000FQ[_ñâá÷Æ\u0089ÂÒÎ·©\u00A0¿\u008F\u009CÏ\u0097\u0093%0{+\u001F\u0004\u000F\u0015\u001Ed<=,\u000C\u0003N\u0007\u0019óøôëúÈÙ\u0094Ú¬éì¿ìÛÌ\u0092\u0094f)cx>JB\u001D0", "\u0003\u0014Ø£`°")
                + Decode("\u0081\u0093ï²\u00ADï¢µ\u0081ËØÙb`nd|G_WK`!!90\u000C\u001D\u0014\u001C_äô´ú\u0082ÚÀÖÝ\u00A0ìµµ\u0093È\u009A\u0098\u0092whvhDL\u000FZT7?!wj", "\u001A4±¬8")
                + Decode("\u0090ä\u009E¡¼À\u0093\u0086\u0090Ü)+qqAUOVH&8q>0\n\u0001\u001B\u000Cçí°õç\u0085Í\u0093É±©¬³ý\u0082\u0084\u0080Ùb`juvFDJ\u0019,.=!/M`", "\u0095ôRà\u008D;]æ")
                + Decode("", "\u0092÷ ò*>õþ")
                + Decode("", "3\u0013Hªö")
                + Decode("=7KVI\u0013N)-oh}\u0007\u0003\u0013\u000Báäúðî\u0083ÌÞÔÓ©º±¿Â\u008B\u0089×\u009F&~dzAL\u0010QQ7l16\u000E\u000B\u0004\u0007\u0008ëÿ÷ê\u008E\u00AD", "")
                + Decode("", "Vú\u0081\u000FE§»Ñ$¤o\\{jQã")
                + Decode("\u0085\u008FåÈ¶¹½¬\u008E\u0083Î\u0094Üsd`}\0PGATc+q(>\u000F\u001FT\u0014ä©äàñ\u0085\u0086\u0093Ù©©½·¾\u0090\u008E\u0080\u008A!n`d=FD^]`3+-(OJ\u0002\r\u001Cî\u00ADõè\u0082\u0083\u009AÕÑ©¨ùðÏâ", "")
                + Decode("", "")
                + Decode("\u008D\u0087ýÀÎ±¥¤¶»Æ\u008CÔ\u008Clxu8hOY\\\u001B#i 67\u0017L\u001C\u001C¡è¯ôüÇÀÆÐ£¬î¶´\u0082\u0098\u0090\u009Btb|f<EEC\u0018V(!=5\u0007I\u0013\u0018\u001Aà\u00A0³éÔËÇ\u0096Ü·ë²\u00AD\u0088\u008E\u009DÕ\u0095w+{wLN@P\u001C %5=?Hg", "»jý|Ò\u009DÙnï\u0003")
                + Decode("<8YI_\u0014X--5w<\t\u0003\u0010\u0011ò¤¯æèÐ\u008BÆÑ²¢«õ¼Ã\u0088\u0090\u009Bksgvw\u0003IYYM'. >\u0010\u001AP\u0018\u0010¥øûÿÈÚ\u008FÙÊªë¾°\u008E\u0082Î\u0094\u009Ek}w9TOK\u0015L\"80?-\u0007\u001D\u001CW¢ýøò¾ÆÃÝÎ¤¦»ö©\u008BË\u0081\u008Csz`cs@\u000B[W`&n63\u0007\u000FQ\u001A\u0013éîÿ»ÍÇ\u0090ÃÖ\u00A0ì¿³\u008F\u008DÏ\u0094\u0098icd6\u0001\\GSSd?:+\u0005\u0002N\u0018\u0013ñï±ø¿ÄÌ×Ð¶\u00A0³¼þ\u0086\u0084\u0092\u0088cjdrlV\u000C\\Ta<'34\u0016K\u001D\u000Eî§âüòÆ\u008AÓÝÓ©ºô¯\u008A\u008CÐ\u0094\u0091hyquV\tDX\u001E69!(\u000E\u001D\u0001\u0012]íå²ø\u0080ÄÁÑÙã¨½·¼\u008DÃþ", "ðCfv]\u0087\u009Bh§o´");

            // The source text is wrapped between a fixed prefix and suffix to form the single user
            // message.
            string userPrompt = Decode("\u0094¢¶¡ü\u0085\u0085\u0083ØTuo{oOKEQP(w^Q", "\u0093ÛÆ\u008AX") + sourceText + Decode("0K", "»é\u000E\u0086eJo~");
            float temperature = 0.7f;
            // GPT-4o is mapped to the OpenAI library's model constant. Every other preference is
            // resolved through AiClient.GetModelId.
            string model = Preferences.Current.AiModel == AiModelKind.Gpt4o
                ? OpenAI.ObjectModels.Models.Gpt_4o
                : AiClient.GetModelId(Preferences.Current.AiModel);

            // Output preparation runs only for whole-note translation. With a selection, the text
            // is inserted at the existing caret position.
            if (!hasSelection)
            {
                context.PrepareOutput();
            }
            // If the caret's line is empty, the caret first moves down one line before the
            // streamed text is inserted.
            if (Workspace.NotesEditor.Document.IsLineEmpty(Workspace.NotesEditor.Selection.Start.Line))
            {
                Workspace.NotesEditor.MoveCaret(Ixlerio.CaretMovement.NextLine);
            }

            // Streaming runs on a thread-pool thread so the UI stays responsive. Cancellation is
            // checked once per chunk, so a chunk already received is dropped rather than inserted
            // after cancellation.
            await Task.Run(async () =>
            {
                await foreach (string chunk in AiClient.StreamChatAsync(systemPrompt, userPrompt, temperature, model))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // Editor changes must happen on the UI thread, so each chunk is posted to
                    // uiContext. Post does not wait, so insertions may still be pending when
                    // RunAsync finishes.
                    uiContext.Post(state => context.NotesEditor.InsertText(chunk, out _, true), null);
                }
            });
        }
    }
}
