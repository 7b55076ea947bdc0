/*
 * Adds a command that translates note or thought text with a streamed AI request, using a prompt
 * the user types. Execute shows a prompt popup centred on the mouse, and OnPromptEntered hands any
 * non-blank input to StartRequest, which leads to ProcessAsync. ProcessAsync picks the source
 * text, builds the instruction and content strings, and prepares the editor. It then streams the
 * AI response, inserting each chunk through the supplied synchronization context. Nearly every
 * literal passes through the private Decrypt helper before use.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using OpenAI.ObjectModels;
using WelreLio.Common;
using Xwt;

namespace WelreLio.Workspace.Commands
{
    [CommandName("Notes.Translate")]
    public class OpenAndTranslateCommand : AiCommandBase
    {
        /// <summary>
        /// Adds one condition to the base check: the active thought's name must be non-blank.
        /// </summary>
        public override bool ShouldBeVisible(CommandContext e)
        {
            return base.ShouldBeVisible(e) &&
                   !string.IsNullOrWhiteSpace(View.Thoughts.GetName(App.ActiveView.ActiveThought));
        }

        public override string GetDescription(CommandContext e)
        {
            // Chooses between two localized texts depending on whether the current note is active.
            if (!App.Editor.CurrentNote.IsActive)
            {
                return Localizer.GetText(Decrypt("`E\\U^()z\u0015\r\u001D\u0015\u0004PÑþòôÒÄÎÂØ\u008A¤¦¼", "JF²ßNÊ\u001D"), 0, false);
            }
            return Localizer.GetText(Decrypt("DaxqBDU\u0016q)91(L=\u0002\u0016\u0010öàòîÄûÊÚØ§¿»¶\u008E", "¢<h¿\u008Dée"), 0, false);
        }

        /// <summary>
        /// Sums the first four characters of key into one char, which wraps to 16 bits. Each
        /// character of text is then XORed with (sum + i * 7) % 255. For example, a sum of 300
        /// gives masks 45, 52, 59… at positions 0, 1, 2. The mask depends only on position, so
        /// applying the method twice with the same key returns the input.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char stringKey = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] ^= (char)((stringKey + i * 7) % 255);
            return new string(chars);
        }

        public override string GetHint(CommandContext e)
        {
            // Uses the same active-note split as GetDescription, but passes 1 instead of 0 to
            // GetText.
            if (!App.Editor.CurrentNote.IsActive)
            {
                return Localizer.GetText(Decrypt("ÌùðÉÊÜÝî\u0089¡¡¹\u0090Ä¥\u008Aai}y}WO\u007FWK#", ""), 1, false);
            }
            return Localizer.GetText(Decrypt("^KF_X.#`\u001B3\u0017\u000F\u0002V+ôìúèÎÈÄÒí\u00A0\u00A0¶¹\u0095\u0081\u0080\u0098", "Ûò¿\u008E\u0096"), 1, false);
        }

        public override string IconName => Decrypt("translate", "\nÙ]\ti\u009F\u0006");

        public override void Execute(BrainView view)
        {
            // OnPromptEntered is the popup's callback, so the request starts only once the user
            // submits text.
            var popup = new PromptPopup(AppWindow.Canvas, OnPromptEntered, PopupAnchor.Top, 16.0, string.Empty,
                Localizer.GetText(Decrypt("´\u009E\u009Fjbs5v[QYM)-'?/\u0007\u001B\u0013SÔçóúÅÏÁÙØ¦¸", "\u0005szýu®ò\u0019öÃ"), 0, false), 1024);

            // Centres the popup on the cursor by shifting it back half its size. For example, a
            // mouse at (500, 300) and a 400×100 popup give a location of (300, 250).
            var mouseLocation = Desktop.MouseLocation;
            mouseLocation.X -= popup.Width / 2.0;
            mouseLocation.Y -= popup.Height / 2.0;

            popup.Location = mouseLocation;
            popup.Show();
        }

        public void OnPromptEntered(string trueInput)
        {
            // Blank or whitespace-only input is dropped without starting a request.
            if (string.IsNullOrWhiteSpace(trueInput)) return;

            StartRequest(View, trueInput, RequestOptions);
        }

        protected override async Task ProcessAsync(BrainView t, string customPrompt, CancellationToken cancellationToken,
            SynchronizationContext syncContext, AiRequestState state = null)
        {
            // Both the plain-text note document and the thought name are read up front. isActive
            // decides which one becomes the text sent for translation.
            var n = t.Editor.CurrentNote;
            var isActive = t.Editor.CurrentNote.IsActive;
            var originalTitle = t.Editor.Converter.ToPlainText(n.Document, n.Format, false);
            var thoughtName = t.Thoughts.GetName(t.ActiveThought);
            var targetedTitle = isActive ? originalTitle : thoughtName;

            // The instruction is joined from fixed pieces, with the user's customPrompt placed
            // between them. Some pieces are transformed from empty strings.
            var finalInstruction =
                Decrypt("MtW\tQE[e-=z\0\u001B\u001C\u001F\u000Eðêüí\u0080ÓÆÔÈã¢´´¯\u0095Í\u0081\u0088fxb8kTLZH.($2~\u0011\u0004\u0016\u0013ó¨â÷ïÏÏÝÎ®ç\u00A0º¨\u0086\u0099Ñ\u0091nsa5}MEEPZ4m8:\u000C\u000E\u0005\u0016\u0019à¬äòÈÄÊ\u0096Í¶®¡¼\u0092\u0091\u0087\u009B\u009B$fskKCABRc,>*2\u0007\u0019\0\u0012ìî¾·Úê\u008Cýõ\u0095è£³¼\u008FË\u0086\u0091d(\u007FdrI[F\u0019/5n2)\n\u000E\u0014\u0014\u0016èèç»ÖÁÑÃ\u009E¼£¦ý\u0097\u008DÏ\u0094\u0098`b3jSGY_Y!/r.\t\u0013\u0006U\u0008ìªåðú\u0086ØÇÞ°çÚ", "Ï\u00063\u000B\"\u0091 B'\\Q#") +
                Decrypt("$=:\u0014", "") +
                Decrypt("'\u001Bòãµ¶ÉÌÎ\u0092Ì³¢¼õ«\u008A\u0086\u009DØpuacuGO\u0011AP3m#2\u0016\u0001P\u0004\u0011èé³îÄÐÛ\u0096Üª¯ò\u00A0\u008F\u0092Î\u0082\u0095hg2mRF@FP\">4x6\u0012M\u001D\u0015öæ°ãöÀ\u008C", "Yµ³°pÄ\n]Þó¥") +
                customPrompt +
                Decrypt("\"", "") +
                Decrypt("V¯¤\u009A", "Þ·\u0081cEé\u0095Å") +
                Decrypt("", "j¢´\u001Dþ¶\u009D/¬ûÇÊQ") +
                Decrypt("", "\u0011Wôê\\\u0086-u'ù") +
                Decrypt("gq\u001C0F\u0003\u001B\u000F¢àþôòÐÈÖ\u009A\u00A0è§³¼\u0080\u0082\u009C\u009E!df}x\u0004Kz\\2\"n</C\u001E\u0019\u001D_òÿõõÑÅÑÃÛ¡ì§¿\u0099\u009CÕ\u0096Ýlb3cN]]\u0016O!8\"6\u000E\u0014\u000B[v", "") +
                Decrypt("ËÀÙñ", "") +
                Decrypt("", "-Ò$wd\u0010ò|<Ms4") +
                Decrypt("\u0099\u009B\u0097ºµ÷ª\u008D\u0089ÓÙ\"jxvlDOG_3h)91\u0008\u0004\u0005\u001Cä§ìì¼Â\u008AÂÈÞ¥¨ô¯\u008DÉ\u0094\u0092\u0090iyq;C\txR_!%==MH\u0018\u001E\u0018öî²º\u0080ÐÁÀÐ§ê£½¯\u0094\u0088\u0087\u009Em~1yq\u0006\u0011\\\n|ept}E\u001B\u001C\u000Fíì¯äøÔÙ×Ê¥©ºõ½\u008DÊÍ\u009029.trG\nBW\u001F)#zQ", "9ò\u0004\u0084þ") +
                Decrypt("ik\u0007*\u0005G\u001A\u001D\u0019£\u00A0±û÷ÇßÕØ¶¬¢÷¸\u008A\u0080\u009F\u0095ult7|\\\u000CR\u001A28.58D\r\u001D\u000B\u00A0òàúîÇÏÃÝÛæ¡½¨\u0096\u009AÞý", "") +
                Decrypt("\u0098\u009C\u0096¹´ø«\u008E\u0088ÔÖ#iyymGN@^0i682\t\u0003\u0004\u001Få¨íï½Å\u008BÁÉ¡¤«õº\u008C\u0098Ñ\u009Bhbm~~LR\u0011TV59'uh", "9Üy&^<î\u0092") +
                Decrypt("¨¬ÆéÄ\u0088Î\u0096Ó±¦°¼\u0092Ç\u0088\u009A\u0090hde|D\u0007LL\u001C\"j\"(>\u0005\u0008T\u001Díû°øìÁÉÁß¥è£¿®\u0090\u0098Üó", "") +
                Decrypt("êî\u0080¯\u0086Ê\u0085\u0090rbk5tZZY]Q5myvOI\u0016\u0018\u000C¥í³òÎÚÆÌÒª¿³µÀ\u0095\u009B\u0099\u0099*\u0001", "f\u0084\u000EÎ\r") +
                Decrypt("\u0081\u0093ï²\u00ADï¢µ\u0081ËÌÙb`nd|G_WK`!!90\u000C\u001D\u0014\u001C_äô´ú\u0082ÚÀÖÝ\u00A0ìµµ\u0093È\u008D\u009A\u0092fgboN\\JE\u0013N", "") +
                Decrypt("", "ÉÄÆ\u0086") +
                Decrypt("\u0002\u0016n19 6\u0015\t\nU\u001D£ýþêû\u0086ÚÝÏªé±÷®\u0084\u0085\u0081Úmo0ciJ\u000C\u0019\u001A\" .$<\u0007\u001F\u0017\u000Bó§èúî\u0083ÈÞÔÛæ¹±£\u0096ÅÐ\u0084\u008Bee4zQ\t\u001A\u001D\\* 7pKFe", "") +
                Decrypt("", "") +
                Decrypt("«\u00ADÇîÐÛßÂÐ¡ì²ú\u0096\u0087\u009D\u0092Ýregr\u0001I\u000FF\\-9r6\u0006G\u000EU\u001EâéúìöÅÆ\u0094Øª¨¢¶½\u0091\u0089\u0081\u0089\"o\u007Fe>LB_S/-o52\0\u000E^Yóòíý¼ÂÙ\u0091ØË®¤§û\u008B\u009AÐ\u009E\u0090jdz~\u0002J_S[%bY", "\u0092t\u0006yâ6bÄë¿¿Y\u001C") +
                Decrypt("\u0098\u009C\u0085¥£ø¼\u0089\u0089\u0091Ûaf~{tU\u0001\u0014K7=p#6\u0017\t\u0016Zá¨í÷þÏßÛÚ«ç\u00AD½½\u0091\u008B\u0092\u008Ceu}5sM\nEPZ/?t4\u0015\u0007P\u001B\u0017ëé³ûÃÇÙÓ\u009D°£·ù\u0090\u0086\u009C\u0094\u009Bvjbq\u000C\u0007Z]Yc)>6+\u0003\u0003\0[öæ°äë×ÞÜÏ¯¬ï¿³Ä\u008AÒ\u009Anlj6\u007FHDQR`( u(\u000B\u000FQ\u0014\u0016èè´ùÇÅßÀ\u0092å¸»¿\u008FÈ\u009B\u009E\u008F`i3wNZJ\u0016]d)3:\u000B\u0013\u0007\u0016\u0017£éùùíÇÎÀÞ°ºð¸°Å\u0098\u009B\u009Fk{0xiK\u000C_S/-o48\u0008\u0004\u0005YôïëµÿÌÄÅÝÑ²í\u00A0´Â\u009A\u0085\u0085\u008Cixz\u007F\u0002@^\u0017_e/<>\u0004H\r\u001A\u0012çà¼\u0093", "'Û\u0083/\u0004ú'Ò");

            // Wraps targetedTitle between two transformed literals to form the content sent
            // alongside the instruction.
            var content = Decrypt("{\"Title\": \"", "ßepæT×@ÃQî") + targetedTitle + Decrypt("\u00AD¤", "%YHà¯,|ì±\u0093Ç®Ï\u0090");
            var temperature = 0.7f;
            // The Gpt4o setting maps directly to Models.Gpt_4o, and every other setting goes
            // through AiClient.AsOpenAi.
            var model = AppSettings.Current.AiModel == AiModelKind.Gpt4o ? Models.Gpt_4o : AiClient.AsOpenAi(AppSettings.Current.AiModel);
            
            // When the note was not active, notes are opened first so that the streamed text has
            // an editor document to go into.
            if (isActive == false)
            {
                t.OpenNotes();
            }
            
            // If the document already has content, it is all selected before streaming starts, so
            // the inserted chunks apply with the whole document selected.
            if (App.Editor.Converter.HasContent(App.Editor.CurrentNote.Document.Text))
            {
                App.Editor.Select(SelectionScope.All);
            }

            // The stream is read on a thread-pool task, while each chunk is inserted through
            // syncContext.Post so that the editor is changed on the captured context.
            await Task.Run(async () =>
            {
                await foreach (var o in AiClient.AiRequestStreamed(finalInstruction, content, temperature,
                                   model))
                {
                    // Checks for cancellation once per received chunk. It throws
                    // OperationCanceledException out of the awaited task and posts no further
                    // inserts.
                    cancellationToken.ThrowIfCancellationRequested();
                    syncContext.Post(callbackState =>
                    {
                        t.Editor.InsertText(o, out _, true);
                    }, null);
                }
            });
        }
    }
}
