/*
 * Sends the selected text, or the whole current note when nothing is selected, to an OpenAI chat
 * model and streams the reply into the editor at the end of the selection. Availability and the
 * two display strings read the same shared selection and note text that the run uses. The run
 * method collapses the selection to one insertion point, inserts a fixed string, builds the
 * prompts, then inserts each streamed chunk through the captured synchronization context. String
 * literals are stored encoded and restored at run time by the XOR routine at the end.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
    [_xxxxx__xx_x_xx__x_____("Notes.Complete")]
    public class CompleteNoteCommand : _x_xxxx_xx_x_x_xx_x_xx
    {
        /// <summary>
        /// Adds one requirement to the base availability check: the text for the current note must
        /// not be null, empty or whitespace. Both the note id and the note text come from shared
        /// static state, not from the passed context.
        /// </summary>
        public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
        {
            return base.__x___xxxxxxx_xxx___(context) && !string.IsNullOrWhiteSpace(_____x____xx_x_xx__xxxx._x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x._xx_x_xxx_x_xx____x____));
        }

        /// <summary>
        /// Returns one of two localized strings: the first when the shared selection is empty, the
        /// second otherwise. The result can change as the user selects text.
        /// </summary>
        public override string ____xx___x_xxx_xx__x_(_xxxx_xx_xx_xx___x_x context)
        {
            if (!_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
            {
                return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("bGB[\\*/|\u0017\u000F\u0013\u000B\u0006RÀåüèóÃÙÑõ\u00AD½µ", "Þ\u0081\u008E2dÂ"), 0, false);
            }

            return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("\u0017", "Zøâ\u0010®||@·d"), 0, false);
        }

        /// <summary>
        /// Uses the same selection test as the method above but reads its strings with index 1
        /// instead of 0.
        /// </summary>
        public override string _x___xxx____x_xx___xxx_x(_xxxx_xx_xx_xx___x_x context)
        {
            if (!_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
            {
                return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("uR)&37\u0004I \u001A\u0008æù¿ÛðËÝØÞ¶¬\u009E¸ª\u0080", "õU\u001FË¦æj"), 1, false);
            }
            return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ÅâùöÃÇÔ\u0099ðª¸¶©Ï«\u0080\u009B\u008Diig\u007FrMCS^0\"=7", "Z\u0002ÐY\u0091\u000B"), 1, false);
        }

        public override string _x_xxxx_x___x_x____x_xx
        {
            get
            {
                return DecodeString("", "");
            }
        }

        /// <summary>
        /// Hands the context to the shared runner with no text. The run method below never reads
        /// its text parameter and builds its input from the editor instead.
        /// </summary>
        public override void __xx_xxx__x_____xx_x___(_x____xxxxx__xxx____xxx context)
        {
            _xx_xx__x_x_x_xxxx_x__x(context, null, __xxx_xxx___xxxx_x_x__x);
        }

        /// <summary>
        /// Neither text nor options is read here. A cancellation of the token surfaces as an
        /// OperationCanceledException from the awaited task below.
        /// </summary>
        protected override async Task _x__x_xxxx_xx____x___xx(_x____xxxxx__xxx____xxx context, string text, CancellationToken cancellationToken, SynchronizationContext synchronizationContext, _xxxx______xxxxxx_x options = null)
        {
            var selection = context.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_;
            var hasSelection = context.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x;
            // Reads the selected range even when it is empty. The result is only used when
            // hasSelection is true.
            var selectedText = context.__xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__.__x_xx_xxxx_x_xxxxx_____(selection._____xx_xxxxx__x_xxx, selection._xxx_x______x_x__x_x__, false);
            var noteText = context._x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(context._xx_x_xxx_x_xx____x____);
            // A selection wins over the note: with text selected, only that text is sent,
            // otherwise the full note text is sent.
            var sourceText = hasSelection ? selectedText : noteText;

            // The transformed text feeds only the system prompt. The user prompt below still
            // carries the raw sourceText.
            var preparedText = await __x_x_x_xx_x__xxx____xx_(sourceText);

            Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx insertPosition;

            // With a selection, the reply goes right after it, at the second bound of the range.
            if (hasSelection)
            {
                insertPosition = selection._xxx_x______x_x__x_x__;
            }
            else
            {
                // This context call runs before the position is read from the shared selection, so
                // the position reflects any change the call makes.
                context.___xxx___x__x___xxxx__();
                insertPosition = _xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__;
            }
            // Collapsing the selection to a single point keeps the insertions below from replacing
            // the selected text.
            context.__xx__xxxxx_x__xx___xxx_._x__xxxx_xx_x_xxx_x_xxxx(insertPosition, insertPosition, false);

            bool inserted;
            // This decoded constant is inserted first, so every streamed chunk lands after it.
            context.__xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx(DecodeString("ÃÚ", "Ð@Uc¤\\êéãø"), out inserted, true);

            string systemPrompt = DecodeString("¡or.tnF\nPV\u001F'>'2\u0011\u001D\u0011\u0019\n¥øûûÕ\u0088ÇÓÑ´¸ò¬\u0093\u0082\u009C\u0086Ügd\u007FiLBZP\u0013&2!91\u0002M\u001B\u0015¢àþôñÈÜßßµ\u00ADï»¼\u0096\u0080\u0096\u0096vf/xrPNA\u0017`\u0003\u0001u\u0012,>Q\u0014\u001Açæ´ïÊÌ\u0090ÇÌª¡£®Á\u0087\u009DÖ\u009Apew\u007FMAASNd?:8\u0014G\u0017\u001A\t¤üô¸ýÃÈÚ\u009B²»¿¡·\u0081\u0089\u0097Úu`d\u007F>QC\u0013N)-o#.\u0001\u0019\\s", "E\u008dÑCw") + DecodeString("¢¬∑¶¨Ã¨˛ƒ†ÅÔÁ‘“‹Ò«", "b´ç+\u009BÓ¾\u0095\u001Ej×±Ò]F85\u008F8") + DecodeString("G{RC\u0015\u0016i,.r,\u0013\u0002\u001CU\u000Bêæý¸ïÔÂÂÒ¦¬ð®±\u0090Ì\u0084\u0093va0c{]X\u0013N));v4\u0017K\u001B\u0017ãèãåðÆÞÔ\u0098Ð´í§®\u0081\u008A\u0099\u0099\u009Dr#4KNLQD[e/<7\u0011\u0004\n\u0002\u0018¤äà¹ÅßÞÔÒ§ê¤¨°\u0088Í\u009D\u008F/*s}xOCZR,.p 6\0\u001E\u0016Zõàê¶éÁÓÆ\u0099¬¢¯£¹\u0090Ê\u009E\u009Ef+.to\u0003CW\u0018F)8s)\u0007I\u0013\u0018\u0010ñåýïÈÆÈ\u0096É¬®ò¶\u0092\u008E\u0089\u009C\u0092eg2mHH[RT7j86\u007F\u0007M\u0003\u001Aû©äÿÿÑ\u008CÕß¤¤¼ö¾\u008B\u0083\u0097\u008Bdf{6|JO\u0012W!3;'=\u000FFQ\u000F\u0017ïáñ»ÑÝÑÎ×««ó®\u0093\u009D\u008AÖ\u0089j,grD\u0008FXT0\"35@\u0004\u0001\u001B\u0008æòå¶\u0095", "\u00ADÑ\u0015~") + DecodeString("¦¿´ª", "¼\u0005\tÀåzV#sI\u0087") + DecodeString("Whswu{nu¬Ñ", "\u001D>úíM}") + DecodeString("ÁÓ£m|0zkVX\u0013H$;?93\0K\u0017\u0001ãëûæõÕÏÝÁ\u009F¯£ô¯\u008A\u008CÐ\u0097", ":\f8\u0018.#\u0013]Z\u001f\u000e$+5\u001a\u001dW9HZK:SOOS\u0093ﬁﬂàïãªﬁǡÒßò") + preparedText + DecodeString("é°ûÿËËÆÛ¦\u00ADáÜ", "Ù9zû\u00ADPS") + DecodeString("\u008A\u008EöÓ\u00AD¾¸¶ª\u0083Í\u0083\u0089j~xvx\u0006Z\\^0,p#6\0L\u0007\u001Fùü¯úøÅÝ×Êà¨¨³ðÃ\u0099\u009EØtooa<WBT\u0018P4$32\u000C\u0008\u001CW\nàôçºÇÄÀÁÎä¸¿¶\u008F\u0093\u0086\u0099\u0085$b|mO\u0007WZI1j4 /\u0007\u0003\u0010\u001Eæ©äòæÑ\u0082¹", "ª&`v7Ë\u001B") + DecodeString("", "÷\u0080¬Ú²\u0096") + DecodeString("xqN`", "\u0088]£ËÙ\u0093ùKY") + DecodeString("", "") + DecodeString("±\u0083ÿÂÝ\u009F²¥±ûÁÉ\u0093\u009F\u009FtlwoG[\u0010QQ) <-\u0004\u000CO\u0014\u0004¤ê²êÐÆÍÐ\u009C·¥ñ¼º\u0088\u0082\u0080\u009E#k1PzGI]U%ep 6\0\u001E\u0016Z¢¨øùèÈÏ\u0092Ë¥·¼°¯\u0086\u0084\u0085Øai.)t\u0012\u0014\u001D\u0018\u001Cem#4\u0017\u0005\u0014W\u000CàüáÿÒÍÁÂ\u009D¥¥òå\u0088ÕÐÕ\u009Djo2jO\u0007A[\u0012I", "´=ÞËå\u0003") + DecodeString("", "") + DecodeString("¸¼öÙÔ\u0098Ë®¨ôöÂ\u008A\u0098\u0096\u008Cgn`~P\tVXR)#$?\u0005H\r\u000F]å«áéÁÄË\u0095Ú¬¸ñ»·\u0083\u008E\u009F\u0099lr1tvUYG\u0015H", "åù\u0011¤jó\u0086O") + DecodeString("S¥Ùàÿ\u0081É\u008FØÈ©©·«À\u0081\u0081\u0099\u0090k|w}\0EW\u0015]c9!9<\u0003M\u0012\u0014ð©ÿåúÀÞÖÞá¤¦¥©\u0097Åø", "") + DecodeString("OI%\u0004\u001B¥øûèÄÍ\u008FÞÄ´£··\u0093ÇÃØÑ$m}k\0F\u000E]S1#+71\u0012\u000C\u0018[ðüüò°¯", "õù\u0098Ù¢þDÙ") + DecodeString("", "") + DecodeString("^ZÒýýäòÑÅÖ\u0099¡ç¹º®\u0087Ê\u0086\u0091to.t<SKXJ\u001F)+tqB\n\u0018\u0016\u000CäïçÿÓÛ\u008FÐÒ¶ë»\u00AD\u0081\u008B\u0087\u0096Üpnjm\u000C\u0007]@_+j0+\u007FL\u0004\0\u001Aîàó½°¯", "Ó\nV?\u008FÔ") + DecodeString("", "") + DecodeString("", "") + DecodeString("", "\u001A\u008D@Öy") + DecodeString("¦²ßÏÕ\u008EÖÓ§¯ñº³\u0089\u008E\u009F\u0088/*amk\u0006Y\\I',p7~\u0007\r\u0010\u0011õáìý½ÇÃÓË¡¤º°®\u0090Ê\u009E\u0096 sfpuQ\n^OQf!=5\u0007I\u0011\u0015\u0011óé³îÉÍ\u008FÆÜ¶ªµ«\u0081\u0097\u0086ÙÜpcw9CH@AY->q,0F\u001E\u0001\tðæåùú\u0085ÅÝ\u009A\u00A0è¬¹¹\u0081Ë\u0090\u0095nkd6rJ\u000BFQ%g\"<2\u0006J\u0013\u001D\u0013éú¸»ÖÁÕÙ\u009E±¤¡¿\u0084È\u0082\u0099\u008F`,s:CIL]I-(9y\u0003\u000F\u000F\u0007\u001Dàþôêì\u0086ÂÚ\u009B¶¡µ¾¬Å\u0083\u0084\u0094\"eyy{\u0005NVV.?o\"5\u0001K\u0011\u0016îóëûè\u0083ÞÞ\u0098Ì³¿¦´\u0097\u0087\u0094×\u0097h-u;AFTR\u001E' <9\nFe", "=Ó\u001D]J");
            // The user prompt is a decoded prefix followed by the unmodified source text.
            string userPrompt = DecodeString("_PS~±Ô깵+6mDbH@'\u0015", "k\u0091Ù¨&F\u008E") + sourceText;
            // The same fixed sampling temperature of 0.7 is sent with every request.
            var temperature = 0.7f;

            // The Gpt4o setting maps straight to the library's Gpt_4o id. Any other setting is
            // translated by the helper.
            var model =
                ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x____xx_x___x_x___ == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__xx_x___xx____x_x_x_.Gpt4o
                ? OpenAI.ObjectModels.Models.Gpt_4o : _xxxx__xx_x_x__xxx_____x.__xx__x_x_xxx__xx_xxx_(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x____xx_x___x_x___);

            // Streaming runs on a thread-pool task. Each chunk is handed back to the captured
            // synchronization context, so editor changes happen there and not on the worker
            // thread.
            await Task.Run(async () =>
            {
                await foreach (var chunk in _xxxx__xx_x_x__xxx_____x.___x_____xxxx___x__x_xx_(systemPrompt, userPrompt, temperature, model))
                {
                    // Cancellation is checked after each chunk arrives. A chunk received after
                    // cancellation is dropped, and the exception ends the loop.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the insertion and returns at once, so some insertions may run
                    // after this method has already completed.
                    synchronizationContext.Post(_ =>
                    {
                        context.__xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx(chunk, out var chunkInserted, true);
                    }, null);
                }
            });
        }

        /// <summary>
        /// Restores a literal. The first four key characters are summed into a char seed. Because %
        /// binds tighter than ^, each character is then XORed with (seed + 7·i) mod 255. For
        /// example, with a seed of 300, the character at index 2 is XORed with (300 + 14) % 255 =
        /// 59. Applying the same step a second time gives back the input.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] result = encoded.ToCharArray();
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (char)(result[i] ^ (seed + i * 7) % 255);
            }
            return new string(result);
        }
    }
}
