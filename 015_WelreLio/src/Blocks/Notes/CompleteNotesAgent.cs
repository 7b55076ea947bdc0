/*
 * Streams an AI-generated continuation of note text into the active editor. When the request's
 * ResolveNoteIds flag is set, the source text is the span between the request's start and end note
 * ids; otherwise it is the agent's content argument. That text is first passed through
 * GetInitialRequestQueryTextAsync, and the result is embedded in a system prompt built from
 * scrambled string pieces. The raw text, behind a fixed prefix, becomes the user message. Chat
 * chunks arrive on a background task and are posted back to the caller's synchronization context,
 * where each is inserted at the caret.
 */
using System;
using System.Linq;
using WelreLio.Search;
using System.Text;
using WelreLio.Source;
using System.Net.Http;
using SkiaSharp;
using Xwt;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio.Data;
using OpenAI;
using Xwt.Drawing;
using WelreLio.UI;
using Ixlerio.Services;
using Ixlerio.Agents;
using ValviDex;
using OpenAI.Extensions;
using OpenAI.Interfaces;
using WelreLio;
using Ixlerio;
using WelreLio.Utilities.Caching;
using OpenAI.Managers;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels.ResponseModels;
using OpenAI.ObjectModels.SharedModels;
using OpenAI.ObjectModels;

namespace WelreLio.Blocks.Notes
{
    /// <summary>
    /// The class is tagged with the agent identifier "Notes.Complete".
    /// </summary>
    [IxlerioAgent("Notes.Complete")]
    public class CompleteNotesAgent : BaseAgent
    {
        /// <summary>
        /// The agent counts as valid only when the base checks pass and the OpenAI API token
        /// setting holds something other than null, empty or whitespace.
        /// </summary>
        public override bool IsValid(IxlerioAgentContext context)
        {
            return base.IsValid(context)
                && !string.IsNullOrWhiteSpace(AppSettings.SettingsManager.GetSetting(AgentEnvironment.SettingKeys.OpenAIApiToken));
        }

        public override string GetInputMessage(IxlerioAgentContext context)
        {
            // The choice between the two localized messages follows the ResolveNoteIds flag of the
            // active editor's request, not of the context passed in.
            if (!AgentEnvironment.ActiveEditor.Request.ResolveNoteIds)
            {
                return Localizer.GetText(Unscramble("^KF_X.#`\u001B3\u0017\u000F\u0002V<éàä÷ÇÝÕùÑ±©", "LÉ\u0093s7"), 0, false);
            }
            else
            {
                return Localizer.GetText(Unscramble("WtODQYZk\u0002<.\u0004\u001BA5\u0012éûþüÔÂýÐÐ¦©¥±°\u0088", "®³\u0011\u00A0\u000EÆG&ÀÌ¾"), 0, false);
            }
        }

        public override string GetOutputMessage(IxlerioAgentContext context)
        {
            if (!AgentEnvironment.ActiveEditor.Request.ResolveNoteIds)
            {
                return Localizer.GetText(Unscramble("Chcx}MN\u001FvP2('u!\u0006\u001D\u0007\u0012àøöÔÎÜÊ", "J`ýWÖ\u007F\u0008"), 1, false);
            }
            else
            {
                return Localizer.GetText(Unscramble("ù®¥¢·³\u0080Å¼\u0096um|8^KFBU%3+\u00069\u000F\u000F\u0012\u000C\u0016éã", ""), 1, false);
            }
        }

        /// <summary>
        /// The property is expression-bodied, so the prefix is unscrambled again on every read.
        /// </summary>
        public override string BlockPrefix => Unscramble("\u0002'\";<\n\u000F\\7ïóëæ²àÅÜÈÓ£¹±\u0095\u008D\u009D\u0095", "æÇÜµüéW\u0083Ý|\u0094");

        public override void SetDefaultArguments(IxlerioAgentExecutionContext context)
        {
            // The content argument defaults to FullContentArgumentId; QueryInternalAsync later
            // reads it through context.ContentArgument when note ids are not resolved.
            AddDefaultArguments(context, null, FullContentArgumentId);
        }

        protected override async Task QueryInternalAsync(IxlerioAgentExecutionContext context, string command, CancellationToken cancellationToken, SynchronizationContext syncContext, ExecutionFlowContext executionFlowContext = null)
        {
            IxlerioAgentRequest request = context.Editor.Request;
            bool resolveNoteIds = context.Editor.Request.ResolveNoteIds;
            // The note span is always resolved, even when the argument text is the one used.
            string originalText = context.Editor.NoteResolver.ResolveText(request.StartNoteId, request.EndNoteId, false);
            string noteText = context.Arguments.GetValue(context.ContentArgument);
            var text = resolveNoteIds ? originalText : noteText;
            // The awaited result is placed into the middle of the system prompt, while the
            // untransformed text goes into the user message.
            var intermediate = await GetInitialRequestQueryTextAsync(text);
            IxlerioNoteId insertionId;
            // With resolved ids, output continues right after the request's own end note and
            // existing output is kept. Otherwise the output is cleared first and the end note id
            // is read from the active editor's request.
            if (resolveNoteIds)
            {
                insertionId = request.EndNoteId;
            }
            else
            {
                context.ClearOutput();
                insertionId = AgentEnvironment.ActiveEditor.Request.EndNoteId;
            }

            // Selecting the same id as both start and end collapses the selection to that point,
            // so the following inserts add text there instead of replacing a range.
            context.Editor.Select(insertionId, insertionId, false);
            // A fixed separator is inserted before any streamed text, so the model output starts
            // after it.
            context.Editor.InsertText(Unscramble("\u0099\u0090", "ÅolñÎ¨º£@\u0005+Øp"), out bool inserted, true);

            // The system prompt is one concatenation of unscrambled pieces, with the intermediate
            // text placed between them; the order of the pieces is the order of the final prompt.
            string prompt = Unscramble("@OR\u000ETN&j06\u007F\u0007\u001E\u0007\u0012ñýñùê\u0085ØÛÛµè§³±\u0094\u0098Ò\u008Crm}e=GD_I,\":0s\u0006\u0012\u0001\u0019\u0011â\u00ADûõ\u0082ÀÞÔÑ¨¼¿¿\u0095\u008DÏ\u009B\u009CwgwuVF\u000FXR0.!w@#!U2ÌÞ±ôúÇÆ\u0094Ïª¬ð§¬\u008A\u0081\u0083\u008E\"fb7yPEW_-!!3.D\u001F\u001A\u0018ô§÷úé\u0084ÜÔ\u0098Ý£¨ºû\u0092\u009B\u009F\u0081\u0097bhp;U@D_\u001E1#s.\t\rO\u0003\u000Eáù¼\u0093", "")
                + Unscramble("\u0097ìåÅ", "h!\u00AD\u0083u\u001B=´ôv\u001Cí")
                + Unscramble("´\u0086\u009D\u009EÆ$_z|\0R]PNc=843F\u001D\u0006\u0014ôàôò¾ÜÃÆ\u009A¶¡»¾ý\u0090\u008E\u008A\u008D!|gwi\u0004BA\u0019))-:1\u0013\u0006\u0014\u000C\u001A¦âæ»ÑÜÓÔ×«¯§ôÁ¸\u0083\u0093\u009Cvi3yNE_ZX0.r6\u0012G\u000B\r\u000Câäõ¸êÖÂÚ\u009B«½ü÷¼\u0080\u008B\u009A\u0094l`~p>RDVH$h;>8D\u001F\u0017\u0001ô§âðýÕÏÂ\u0098Ð\u00A0«øû\u0083\u009AÐ\u009E\u0098&t{n\u0005[U\u0017]*\"'3\u000F\u001D\u0006\u0018\u001A¤ÿúü\u0080ÈÜÜÛª¤°´ÿ\u0092\u0085\u009B\u008Edbe8vH\rU\u001B5()w*\r\r\u0007Zçíêúî\u0084ÈÝÑ¥µ«»¨Ã\u008B\u009F\u009C ioaiQK]\u0014\u001F1%=7\u0007I\u0003\u0003\u001Füåýý\u0081ÜÝÃØä¿½ù\u0094\u008F\u008BÕ\u0095jbfpAK\u000EVS->4 +Hg", "")
                + Unscramble("\u009F\u0094íÍ", "®:5\u0094¨")
                + Unscramble("ÙÐÅ×ß\u00AD¡¡³®Þá", "î3ºÁ\u0013øb\u001E")
                + Unscramble("üø\u0086\u0089\u0098Ô\u0096vye8mC^DT,-p2&\u0006\0\u0006\tèþêúä\u0084ÂÜ\u0099´¯«õ¼", "")
                + intermediate
                + Unscramble("", "¬ì¿\u0093ùøy\u0003\u000Cý#û\u0087")
                + Unscramble("\u0096â\u008A¿¹ª\u008C\u0082\u0086\u009F\"~b~jLBT\u001A6 *$8D\u001F\u001A\u001C\u00A0óëíè\u0083ÆÔÙÉ£¾ô´\u0084\u008FÜ×\u008Di-`sC]\u0010CV l<(\u0008\u000F\u0006\u0018\u001Cè«æüØÓ\u008EÓÐ¬½¢ø¬\u008B\u0082\u009B\u008Fkfh8vHY[\u001B;&%%~\0\u0014\u0003\u001Bïìêò½ÐÎÊÍîÍ", "")
                + Unscramble("", "")
                + Unscramble("tMJd", "\u0097£à=\u008A")
                + Unscramble("", "G÷\u0013\t\u0085w\u00ADO")
                + Unscramble("\u009B\u009D\u0091¸·ù\u0094\u008F\u008BÕß$hzxRFMAY1j773\n\u0002\u0003\u001Eæ©òî¾Ä\u008CÀÊ\u00A0«ªö©\u008BË\u0096\u009Cog{s=E\u000Bz\\!#';;OJ\u0006\u0010\u001Aôè´¸\u0082ÞßÂÒ¡ì¡¿\u0091\u009A\u008A\u0085\u0098kx3{O\u0008\u0013^\u000CzgrzCG\u0019\u001A\tïî±êúÖßÑÈ§§¤÷¿\u008BÌÏ\u0092070vpA\u000C@Ua'!xW", "\u001E`Gðq~¹E")
                + Unscramble("", "·\u001Eá\u0017ùnï")
                + Unscramble("", "øTËM¢¶")
                + Unscramble("", "")
                + Unscramble("", "½sîê=")
                + Unscramble("$0Bm@\u000CGR$hqv>\u000C\n\0\u0018ãóëç¼ÅÅÝÔÐ±¨°û\u0080\u0090Ð\u0096Þu}uxG\tVXLe.?5\u0002\u0003\u001E\u0003\u0012ðîá·ª", "hX\u0088¿ª")
                + Unscramble("EO%\u0008öùýìÎÃ\u008EÔ\u009C´¥£¼ÿ\u0091\u0084\u0080\u0093#k1h~O_\u0014T$izw=\r\r\u0001\u001Bâüêäî\u0084ÍÝËà®º´°\u008A\u0089Ñ\u008Ce\u007Fz9<P_RP\u001F'>tq\u000B\u001D\u0011\u001B\u0017æ¦½\u0090", "ôÚ\u009BüQ")
                + Unscramble(":>vYAH.=!2}\u0005K\u0005\u0016òã®âõ×Â\u0091Ù\u009F¶¬½©Â\u0086\u0096×\u008Aqb41\u0002JXVL$/'?\u0013\u001BO\u0010\u0012ö«ðöÌÃ\u008EÁÙ»¾ýø¬\u0093\u008E\u009CÛby125DBX_hc~]", "\u00AD¦Jx·1pSô\u0080\u0091")
                + Unscramble("", "Q\u008E\u008BG")
                + Unscramble("\u00A0´È×ÛÂØË«¨ó»Á\u009F\u0080\u0084\u0099%{znI\u0008N\u0016M%\" y\u000F\u0001N\u0015\\áëòóëÏÎß\u009B¡¡±¥¿\u0086\u0098\u0096\u0088q)vxl\u0005E]V(&*v>\u000B\u000F\u0017U\u00A0ôûöô\u0083ËÂ\u0098ß²¥½¨Â\u0080\u0083×\u0097ha}uG\tSXZ ,}P", "¯!Ëð×ËÀ6Æ£ÆØÎ")
                + Unscramble("vB/\u001F\u0005^æã÷ÿ\u0081ÊÃÙÞ¯¸þù\u0090\u0092\u009AÕ\u0088lyw|\0G\u000EW] !%1<\rM\u0017\u0013ãûñôêÀÞÀ\u009A®¦ï¢µ\u0081\u0082\u0080Ùn\u007Fa6qMEW\u0019!%!#9C\u001E\u0019\u001D_öìæúÅÛÑÇÖéì§²\u0084È\u008C\u0099\u0093qi}n\u0001\\@\u0016N19 6\u0015\t\nU\u0015íªð¸üÉÉÑ\u009B\u00A0¥¿´µÅ\u0083\u009DÚvau7rLBV\u001A#-#9*HK\u0006\u0011åé®áôÑÏÔ\u0098Ò©¿±û\u0082É\u0092\u0096\u009Dmy}xI\tS__7-0.\u0004\u001A\u001CV\u0012ê«æñÅÎÜ\u0095Ó´¤ñ´¶\u0088\u0088Ô\u0099ff~o?REQ\u001B!&>#;\u000B\u0018S\u000Eî¨üãïÖÄÇ×¤ç§»ü\u0082Ê\u0092\u0097db.wpLIZ\u00165", "");
            // The user message is a fixed unscrambled prefix followed by the chosen source text.
            string userMessage = Unscramble("÷Ô¬½µ¹ªÅ\u008A\u009C\u0088\"J\u007FznIIGS.&u\\W", "E[ËH#ö^íà\u008F¯:") + text;
            float temperature = 0.7f;
            // The Advanced level is pinned to Gpt_4o. Every other level is mapped through
            // AiService.GetModelCode.
            string model = AgentSettings.Current.ModelLevel == AiModels.Level.Advanced ? OpenAI.ObjectModels.Models.Gpt_4o : AiService.GetModelCode(AgentSettings.Current.ModelLevel);

            // Streaming runs on a thread-pool task, so awaiting chunks does not hold the calling
            // context; the outer await still completes only after the whole stream ends or throws.
            await Task.Run(async () =>
            {
                await foreach (string pieceOfText in AiService.StreamChatAsync(prompt, userMessage, temperature, model))
                {
                    // Cancellation is checked only when a chunk arrives. It throws
                    // OperationCanceledException, which ends the loop and surfaces through the
                    // awaited Task.Run; chunks already posted are still inserted.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post does not wait, so editor edits run on syncContext while the loop goes
                    // on reading the stream.
                    syncContext.Post(delegate
                    {
                        context.Editor.InsertText(pieceOfText, out bool pieceInserted, true);
                    }, null);
                }
            });
        }

        /// <summary>
        /// The transform is a position-dependent XOR, so running it twice with the same key returns
        /// the input. Only the first four key characters matter: their sum, cut to 16 bits by the
        /// char cast, is the seed.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // Because % binds tighter than ^, each char is XORed with (seed + 7i) mod 255. For
                // example, a seed of 300 gives masks of 45 at i = 0, 52 at i = 1 and 59 at i = 2.
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }

            return new string(array);
        }
    }
}
