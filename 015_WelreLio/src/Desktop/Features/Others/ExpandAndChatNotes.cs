/*
 * Implements the "Notes.Expand" command, which sends the active note's text to an OpenAI chat
 * model and streams the reply into the sheet's edit box. DoCanExecute enables the command only
 * when the note has non-blank text, and DoExecute and DoUndo pick their translated labels by
 * whether the current sheet is already expanded. DoExec starts the asynchronous question, and
 * AsyncExec picks the input text, caches it, and builds a rules prompt that carries the cache id.
 * It then streams the model's answer chunk by chunk onto the caller's synchronization context.
 * Every literal string goes through the private Decode helper before use.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CalsaVia;
using CalsaVia.Base.Data.Logic;
using Ixlerio.SkiaPlus;
using Ixlerio.Xwt;
using Ixlerio.Xwt.BasicXwt;
using Ixlerio.Xwt.Drawing;
using OpenAI.ObjectModels;
using WelreLio.AI;
using WelreLio.Core;
using WelreLio.Data.Commands;
using WelreLio.Data.Logic;
using WelreLio.DataExchange.Converters;
using WelreLio.Desktop.Base.Data.Logic;
using WelreLio.Desktop.UserInterface.InputE;
using WelreLio.Settings;
using WelreLio.Sys;

namespace WelreLio.Desktop.Features.Others
{
    [Command("Notes.Expand")]
    public partial class ExpandAndChatNotes : BasicUserInput
    {

        #region Can/Exec/Undo

        /// <summary>
        /// Combines the base check with a non-whitespace test on the active window's cached or main
        /// note text, so an empty or blank note leaves the command disabled.
        /// </summary>
        public override bool DoCanExecute(ExecContext context)
        {
            return base.DoCanExecute(context) && !string.IsNullOrWhiteSpace(NoteProvider.Source.GetCachedOrMainText(ActiveWindow.Input.Settings));
        }

        /// <summary>
        /// Returns one of two translated labels, chosen by whether the current sheet is already
        /// expanded; DoUndo makes the same choice with 1 in place of 0 as the second argument.
        /// </summary>
        public override string DoExecute(ExecContext context)
        {
            if (!ActiveWindow.Sheets.Current.IsExpanded)
            {
                return PassiveTranslator.Translate(Decode("", "ù¥cQr\u0098é÷µ\u0007"), 0, false);
            }
            return PassiveTranslator.Translate(Decode("", "ý¦\u0082¬ÚC¶"), 0, false);
        }

        public override string DoUndo(ExecContext context)
        {
            if (!ActiveWindow.Sheets.Current.IsExpanded)
            {
                return PassiveTranslator.Translate(Decode("", "$.Ø |=\u001CÐ<"), 1, false);
            }
            return PassiveTranslator.Translate(Decode("¸lg|yqB\u0003zT6,#y\u001B\u001D\u001C\u0012\u0014åÛêúøÇßÛÖ®", "%ÜJ¯E\u000EÛ\"kú?ç\u0097±"), 1, false);
        }

        public override string Description => Decode("ZOJCTR'd\u001F7+\u0003\u001EZ>úùñùúëÃÇß", "¿Íç£\u0090D.%");

        #endregion

        /// <summary>
        /// Passes no options and the command's LocalizedTitle to the asynchronous question flow,
        /// which leads on to AsyncExec.
        /// </summary>
        public override void DoExec(UserInputState asked)
        {
            DoAsyncQuestion(asked, null, LocalizedTitle);
        }

        /// <summary>
        /// Works on the sheet and settings captured in previousAnswer, and runs its UI updates
        /// through syncContext.
        /// </summary>
        protected override async Task AsyncExec(UserInputState previousAnswer, string localizedDescription, CancellationToken cancellationToken, SynchronizationContext syncContext, QuestionOptions options = null)
        {
            DataSheet expSheet = previousAnswer.Sheet.Current;
            // If the sheet is already expanded, this is a refresh: the exported expanded content
            // becomes the input instead of the note text.
            bool refresh = previousAnswer.Sheet.Current.IsExpanded;
            string after = previousAnswer.Sheet.Exporter.GetExpandedContent(expSheet.settings, expSheet.globalSettings, false);
            string askAI = previousAnswer.Source.GetCachedOrMainText(previousAnswer.Settings);
            string text = (refresh ? after : askAI);
            // The cache id must be known before the rules string is built, because it is spliced
            // into the middle of that string.
            string cacheId = await CacheTextAsync(text);
            if (!refresh)
            {
                // Only a first expansion backs up the note; a refresh leaves the existing backup
                // in place.
                previousAnswer.BackupNote();
            }
            // The sheet switches to Expanded mode only when the exporter supports the current
            // sheet's format; otherwise the mode stays as it was while the reply is still
            // streamed.
            if (ActiveWindow.Sheets.Exporter.Supports(ActiveWindow.Sheets.Current.settings.Format))
            {
                ActiveWindow.Sheets.SetMode(Ixlerio.SheetMode.Expanded);
            }
            // System-prompt text for the model, built from several decoded pieces with cacheId
            // inserted between them.
            string rules = Decode("±\u0080\u0083Ýd~v:@F\u000FWN7\"!-\u0001\t\u001AU\u0008ëëå¸÷ÃÁÄÈâ¼£²¬\u0096Ì\u0096\u0082rh~s>P\\\\Ta<'34\u0016K\u001F\u0018òìêúëÍ\u008Aß×Ë£¾úû§\u0085\u0091\u0095\u0091tl`~\u0002F^\u0017]*\"03\u0012\rO\u0002\u0018üÿ¾¹ÔÕÏÛÏ¥¥£µ¶\u0088\u008AÔ\u0092w*xvkI\rP^6(9;;\u0001L\u0016\u0002ñäîøüÐÂÝ×³éî\u0091\u0093Ã¤¾¬ kktw\u0003^Y]\u001F6?;6\u0012\u001DP\u0018\u000C¥ëæóÅÍÃßÓ¡¸ò\u00AD\u0088\u0086\u009AÕ\u0085k~5oE\u0007LPY-j!*0\u0010\u0004\u0010\u001Eæ©çþêÍ\u008CÇÕá¼§³ý\u0091\u0098\u0097\u008B/\u0002", "§¢OOâñ»\u001E3^")
                + Decode("f\u007Ftj", "X\u0093øf\u0005þû£î")
                + Decode("\u008C¾\u0095\u0086ÎÛWbt8jUHF\u001B5 <;~\u0015\u001E\u001C\u000Cèìê¶äËÞ\u0092Î©³¦õ¯\u008C\u0087\u0094Øii~`h\u0003^T@Kf,:?B\u0010\u001F\u0002^òåÿö\u0081Í×ÆÜª¯ò¬\u0090\u0088\u0080Õ\u0095p'2iRHX\\X*$6x>F\0\u001B\tç©ôòêÄÅßß¥è®¸¹Ä\u0088\u009D\u0094qzj~xJX[O%g80.\u0010\u0003\u001E\u0016Q¦ÚüþÖÁÕÅ\u009E¬¸ô©Á\u0089Ï\u0090\u0098r,`\u007FO\\JX^!8~y\u0001\tN\0\u0012ìøõýíÃÉ\u0094×«º¤ûþ\u008A\u009EÓ\u009Bl)uyjL^V\u001A/';3qD\u0019\u0017\ráîàµèËÏ\u0091×Í¯ª½µ\u0083\u0085Ð\u0092\u008DuhzxG\tG_W))s?\r\t\r\u0019\u000Fåÿû÷Ç\u0089¤", "")
                + Decode("øñÎà", "\u0098ÚI\u0019dmÒp²ï")
                + Decode("", "ó®ÅÌ\t)¬©¬:)»\u0012[´@")
                + Decode("sE5\u001C\u000F¡åúåé\u0084Ù×Ê°¨\u00A0±ü\u0086\u0092\u0092\u0094utgcyOS\u0011QQf9<>B\t", "\u0018\u00045\r\u0098'Tv¥Ý×Ñ+ì)\u008Dè")
                + cacheId
                + Decode("Ä\u008BÞØ®\u00A0»´»\u0086Äû", "Çµ@æí")
                + Decode("1\u000E\u0007;", "")
                + Decode("ìÃÎ°¤¿ù\u008D\u0086\u009C\u009E\u0098k||9RRBPOy@", "")
                + Decode("\u001C\u0018j5(t/\n\u000CPT^æäòèÀËÛÓÏä\u00AD½µ\u008C\u0088\u0099\u0090\u0098$ik9A\u0007]E] /q,0F\t\u0011\u0015íýõ·ÿ\u0085äÖÛ¥¡¡±ñÄ\u009C\u009A\u009Csm/5=SDGU$g<0,\u0011\u000F\u0002\u001D\u0011ò\u00ADõõ\u0082\u0095Ø\u0086\u0080éìðùÁ\u009F\u0080\u0083\u0091a,a\u007FQZJEX*?r8\u000EGR\u001DN½ªðöû\u0086ÞÛ\u009B\u00AD§þÝ", "z^K\r\u007FpÚ\u0087")
                + Decode("", "")
                + Decode("pD>\u0001\u001C\u00A0óæð¼\u008E\u008AÒÐÞ´¬·¯\u0087\u009BÐ\u0091\u0091ja{lGM\u0010UGe-s)\u0011\t\u000C\u0013]âäà¹ÃÏËÖ×¡¥©ø³\u008F\u009E\u0080\u0088-\0", "U©ñl¢A¤h\u0088:\u009D")
                + Decode("ÃÕ©wn2x\0I[X^&8q>0\n\u0001\u001B\u000Cçí°õç\u0085Í\u0093É±©¬³ý\u0082\u0084\u0080ÙnzksoAO\u0012U)4:&ri", "4ëÂ\u000CüÇçqô")
                + Decode("\u0019\u001B\u0017:5w*\r\u001E\u0016\u001F¡àöæõÁÅÁ\u0099íêãõº\u008C\u0098Ñ\u0099 oaguYE_L^*m&.\u000E\u000C^}", "")
                + Decode("¿¹õÔË\u0095È«¯ñæÿ\u0085\u0085\u0095\u0089bie}m\u0006K[W.&'2:E\u000E\nZà¨üæüÇÎ\u0092ß¯µî·°\u008C\u0089\u009A\u0089uhzpo\r ", "cL\u001EÄ+\u0011Ð")
                + Decode("", "z\u008E\n?¦Ìe")
                + Decode("FR*õõüúéÍÎ\u0091Ù\u009F±¢¦¿Â\u009E\u0099\u0083\u0096&l4kC@B\u0017Q#l'-\u000EHEV\u001EìêàøÃÓËÇÏã¬¾ªÿ\u0084\u0082\u0098\u009F#~t`k\n\rGN!!p6-EFY\u0018îäë¼·\u008A¡", "")
                + Decode("ùû±\u009C\u0082\u0085\u0091scp;C\tGXL!l$3\u0015\0O\u0017]ôêûë\u0080ÈÈ\u0095È«¸´½ÿÌÍ\u0097\u0093bxp{kC_G\u001B$&\"w7\u0011\r\u001F\u0013âáõóù\u0084ÉÝÕ¤çº°¤\u0097ÆÑ\u008Budf5}P\n\u001B\u0012\u0015/957\u000B\nP\u0016\u0010á¬ñõÍÌ\u0085\u009C\u0097êÁ", "î\u000EùÝ\nv")
                + Decode("", "")
                + Decode("6\u0002o_E\u001E&#7?A\n\u0003\u0019\u001Eïø¾¹ÐÒÚ\u0095È«¸´½ÿ\u0086Í\u0096\u009A`aeq|M\rWS#;14*\0\u001E\0Zîæ¯âõÁÂÀ\u0099¯°\u00A0õ°\u008A\u0084\u0094Øaeacy\u0003^Y]\u001F6,&:\u0005\u001B\u0011\u0007\u0016©¬çòÄ\u0088ÌÙÓ°®¼\u00ADÀ\u0093\u0081Õ\u008Fqy`vUIJ\u0015U-j0x<\t\t\u0011[àåÿôõ\u0085ÃÝ\u009Aµ\u00A0ªö±\u008D\u0085\u0097Ùcmcyj\u0008\u000BFQ%)n!4\u0011\u000F\u0014X\u0012éÿñ»Â\u0089ÒÖÝ®¸º¹\u008AÈ\u008C\u009E\u009CwmpnDZ\\\u0016R*k&1\u0005\u000E\u001CU\u0013ôä±ôöÈÈ\u0094Ù§¥¿\u00A0þ\u0091\u0084\u0096Úaf~c{KX\u0013N.h<#/\u0016\u0004\u0007\u0017ä§çû¼Â\u008AÒ×Û£í¶·\u008D\u008A\u009BÙô", "");
            // The user message is the text chosen above, placed behind a fixed decoded prefix.
            string question = Decode("", "") + text;
            // A fixed sampling temperature of 0.7 is used for every request.
            float temperature = 0.7f;
            string temp;
            // The Gpt4o setting maps directly to the Models.Gpt_4o constant, and every other enum
            // value is resolved through AIHelper.GetAIModelFromEnum.
            if (UserSettings.Current.AIModel == AIModels.AIModelEnum.Gpt4o) temp = Models.Gpt_4o;
            else temp = AIHelper.GetAIModelFromEnum(UserSettings.Current.AIModel);
            // The streaming loop runs on a worker thread, so the caller is not blocked while it
            // waits for chunks.
            await Task.Run(async delegate
            {
                await foreach (string current in AIHelper.AskOpenAI_Streaming_Stream(rules, question, temperature, temp))
                {
                    // Cancellation is checked once per received chunk, so it takes effect between
                    // chunks by throwing OperationCanceledException; chunks already posted still
                    // reach the edit box.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Each chunk is posted to the captured context, so the edit box is only
                    // touched on that context and never from the worker thread.
                    syncContext.Post(delegate
                    {
                        previousAnswer.Sheet.WriteBoxToEditBox(current, out _, true);
                    }, null);
                }
            });
        }

        /// <summary>
        /// Builds a key character from the first four characters of s, then XORs each character of
        /// c with a mask that grows by 7 per position. Applying it twice with the same s gives back
        /// the original c.
        /// </summary>
        private static string Decode(string c, string s)
        {
            // The sum is cast to char, so it wraps modulo 65536 before use as the key.
            char l = (char)(s[0] + s[1] + s[2] + s[3]);
            char[] bs = c.ToCharArray();
            for (int i = 0; i < bs.Length; i++)
            {
                // The mask is always between 0 and 254, so only the low eight bits of each
                // character change. For example, a key value of 300 at i = 2 gives (300 + 14) %
                // 255 = 59.
                bs[i] = (char)(bs[i] ^ ((l + i * 7) % 255));
            }

            return new string(bs);
        }
    }
}
