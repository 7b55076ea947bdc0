/*
 * Defines an editor command that sends either the selected text or the whole current note to a
 * chat-completion model and streams the reply into the editor. The availability check and the two
 * text properties read the shared editor selection, and the text choice depends on whether a
 * selection exists. Execution collapses the caret to an insertion point, inserts a separator,
 * builds the prompts and then streams the reply. Chunks are produced on a worker thread and posted
 * back to the caller's synchronization context one by one. Each literal string goes through
 * DecodeString at run time.
 */
using System;
using WelreLio._x_xx_x___xxx_x_xx__.______xx__x__x_x____xxxxx_;
using WelreLio._x_xx_x___xxx_x_xx__.___xx______x____x_x__x__;
using WelreLio.__x__x___xxx_x_x_x_xxx_.__x_xx_____x_x__x_x____._x_x_x_x_x_xxxxxx___x_x;
using __x__x___xxx_x_x_x_xxx_._xxxx_____x___x__xx_x;
using WelreLio;
using WelreLio.Data;
using Ixlerio._x__xxxxxx__x__x_xxxx__;
using Ixlerio._xx__x_xxx_x____.__xx_x_xxx_xx______x;
using WelreLio._x_xx_x___xxx_x_xx__;
using Xwt;
using WelreLio.__x__x___xxx_x_x_x_xxx_;
using WelreLio.__x___x__xx_xxx_x_;
using CalsaVia;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    /// <summary>
    /// Registers the command under the identifier "Notes.Complete".
    /// </summary>
    [____xx___xx_xx_xx_x_xxx_("Notes.Complete")]
    public class ___xxxx_xxx_x____x__xx : __x__x___xxx_x_x_x_xxx_
    {
        public override bool _x____xxx_xx___x__xx___x(__x_xxx____xxx_xx_xx_xx_ context)
        {
            // The command is offered only when the base check passes and the text looked up for
            // the current item is not null, empty or whitespace only.
            return base._x____xxx_xx___x__xx___x(context) && !string.IsNullOrWhiteSpace(_xx__xxx___x__x____x___x.__xx______x_xxxx___x___.__x_xxxx_x_xx__x___x__xx(_xxxxxx______x_x_xxxxx__._x__x__xxxxxx_xx__xxx_xx._x____xx__x_x____xx_x__x));
        }

        public override string _x_x__xxx______x_x_xx__x(__x_xxx____xxx_xx_xx_xx_ context)
        {
            // Both text properties pick between two localized strings depending on whether the
            // shared editor currently has a selection.
            if (!_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____._xxx______xxxxxx___x_xxx)
            {
                return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", "\u00A0Q\u009C\\¾"), 0, false);
            }
            return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", "Å\u0018ÊÉ\u0096¦"), 0, false);
        }

        public override string _xx__xx_________xxx___x_(__x_xxx____xxx_xx_xx_xx_ context)
        {
            if (!_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____._xxx______xxxxxx___x_xxx)
            {
                return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("ãÈÃØÝ\u00AD®ÿ\u0096°\u0092\u0088\u0087Õ@e|hsCYQu-=5", ""), 1, false);
            }
            return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", ""), 1, false);
        }

        public override string _x_xx______x____xx_x___
        {
            get
            {
                return DecodeString("\u0083¨£¸½\u008D\u008Eß¶oskf2`E\\HS#91\u0015\r\u001D\u0015", "");
            }
        }

        public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ host)
        {
            // Execution is handed to an inherited helper with a null input, so the input text is
            // gathered inside the async body below.
            _x____xx_xxx__xx_xxxx_x(host, null, _x_xxx_xx__x___xx_xx__xx);
        }

        protected async override System.Threading.Tasks.Task ___x_x_xx_xxx___x_x_x_(__xx__xx_xxx__xx__ host, string input, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext synchronizationContext, WelreLio._xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__ progress = null)
        {
            Ixlerio._x__xxxxxx__x__x_xxxx__.__x_x____x__x___xx_x__ selection = host.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____;
            bool hasSelection = host.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____._xxx______xxxxxx___x_xxx;

                // Both texts are read up front even though only one is used, so the choice below
                // is a plain conditional.
                string selectedText = host.____x___xx_xx_x_xxxx__._xxxxx_x__x__xxx__x___x_._xxx_xx____x_xx__x____(selection.__xxxx_xxxxx__xx_xx___x, selection._x_x_x__xx__x_x_x___x__x, false);
                string noteText = host.__xx______x_xxxx___x___.__x_xxxx_x_xx__x___x__xx(host._x____xx__x_x____xx_x__x);

                // A selection wins over the whole note; an empty note with no selection still
                // proceeds.
                string sourceText = hasSelection ? selectedText : noteText;
                // The chosen text is awaited through a helper, and its result is spliced into the
                // system prompt while the raw source text goes into the user prompt.
                string content = await ___x____xx_xx_______xx_x(sourceText);
                Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx position;
                // With a selection, the reply goes right after it; otherwise the host action runs
                // first and the end of the shared selection, read after that call, becomes the
                // insertion point.
                if (hasSelection)
                {
                    position = selection._x_x_x__xx__x_x_x___x__x;
                }
                else
                {
                    host._xx_____x___x_xxxxx__x__();
                    position = _xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____._x_x_x__xx__x_x_x___x__x;
                }
                // Passing the same position as start and end collapses the selection, so the
                // following insertions add text instead of replacing the selected text.
                host.____x___xx_xx_x_xxxx__.____x_xx_xx_x_x__x_xxx_(position, position, false);

                bool inserted;
                // A short decoded separator is written before the streamed reply; the success flag
                // is not checked.
                host.____x___xx_xx_x_xxxx__._xx_x_x__xxxxxx_xx_x___x(DecodeString("¡¸", ""), out inserted, true);

                // The system prompt is a fixed concatenation of decoded fragments with the
                // processed content in the middle; the order of the pieces defines the final text.
                string systemPrompt = DecodeString("nQ0l2(\u0004H\u000E\u0018]åøáðÓÓÏÛÈã¾¹¹«Æ\u0085\u0091\u0097sy1mlC_G\u001B!&='2\0\u0018\u0016Uäðÿ÷óÀ\u008BÝ×à®\u00A0¶³\u008E\u009A\u009D\u009Dtb.x}QAUWH(m:4\u0016\u000C\u0003Y^ÁÃ³Ôîü\u008FÚØ¥\u00A0ò\u00AD\u0088\u0082Î\u0085\u008Ekfbm\0H\\\u0015[6#5=3\u000F\u0003\u0011\u0008¢ýøöê\u0085ÕÜÏæ¾ªö¿\u0081\u008E\u009CÙqz``t@NV\u00197.:=|\u0017\u0005Q\u000C\u0017ã\u00ADáèÇÛ\u009E½", "\nÃ÷qK")
+ DecodeString("2\u000B\0>", "úó\u007F°Ò\u0001,õX;")
+ DecodeString("\u009A´¯\u0088ÐÑ¬hb.`oFX\u0011OV*!t+\u0010\u0006\u0006\u001E\u001Aà¬êõÔ\u0088ØßÉ¬ë¦¼\u0098\u0093Î\u0081\u0094e\u007F2pS\u0007G[_,'!4:\u0012\u0008T\u0014ð©ãâýÆÅÝÙµæï\u0086±\u0081\u008A\u0081\u009C!k`{mHNF\\`(<u9\u001B\u001A\u0010\u0016\u001B¦øäôÌ\u0089ÙÃ\u0092å®¶½\u0088\u0086\u0081\u009F\u0093b,drDZJ\u0016I,.r-\u0005\u001F\u001AU\u0010æëçýì\u0086ÂÒÝîé±¤þ\u008C\u008AÓ\u0083m|7e{\u0005O\\T5!!#4\n\u000CR\rèâ®úîÊÍØÖÞªí\u00A0³\u008D\u009C\u0097\u009F\u008A&dz;C\tGVGe8;;\u0015H\t\u0013\u0018èø²úÏÏËÇÙ\u00AD¾ñ¹±\u0082Í\u009A\u009Aw\u007Fcys\n\rCS+%5w-\u0011\r\n\u0013ïï¯âïÑÎ\u0092Í¯çº½¹Ã\u0083\u009F\u0091tnoy<@E_LZ>9zQ", "")
+ DecodeString("®§¼\u0092", "ù¹\u008DBÁ{H<¥A\u00025£")
+ DecodeString("mDQ[#!=5\u0007\u001AJ}", "")
+ DecodeString("", "ävjÁÇ\r")
+ content
+ DecodeString("", "")
+ DecodeString("ØÜGd|mII[P\u001C488,6\u0008\nT\u000Cêìâò¾ÑÄÖ\u009Aµ\u00AD·¢ý\u0088\u008E\u0093\u008Fd{/y{B\u0007\u0012J/g:==\u0017J\u0005\u0010\u001A¦âæòÅÀÞÖÒå¸¶¢\u0095È\u0089\u009A\u0092r\u007F3iLG@BU(2r0\u000E\u0013\u0001U\u0005ìÿã¸úÞÝÕÕ¦¬´÷ª\u0080\u0094\u0087Ô\u0008", "xï\u001CqêI ðÜûÄ")
+ DecodeString("\u000F\ttX\u001E+#'z\u0013\r\u001F\u0013\u001Cð«ó÷ÙÓÆÜÒ¤ê¥°¾\u0092Í\u0095\u008Bsopjl\u0006DZ\u001B6!5w-\n\u0019\u0001\u0019ä¨ûóåÐ\u0085¸", "l\u0015ÆÙùt")
+ DecodeString("K@Yq", "A§\u0088ô\u009A")
+ DecodeString("\u008A¥¤ª\u008A\u0081Ó\u0097c{{sqRB\u0013H4$*%gn", ")¶|m´³|¯&\u0095ó")
+ DecodeString("", "")
+ DecodeString("", "")
+ DecodeString("´\u0080òÝÐ\u009C·¢´øòÆ\u008E\u009C\u009AqkrlzT\rRT.%? ;\u0001L\u0011\u0003¡é¯åíÅÈ×\u0099¦¨¼õ¿\u008B\u008F\u0092\u0093bhv5pJYEK\u0011L", "")
+ DecodeString("Ô!]|s=E\u000B\\L-%+'|\u0005\u0005\u001D\u0014\u0010ñèð»ÀÐ\u0090Ö\u009E¶¼²¹\u0084È\u0089\u0099\u008F%ca~DZJR\u001D(\"!-\u0013Id", "")
+ DecodeString("çñ\u008D¬\u0083Í\u0080\u0093qot8w_]\\^,:pzsHL\u0015\u0015ó¨î¶õËÙÛÃ¯©º´°Ã\u0098\u0084\u0094e)\u0004", "Àëö'\u001B\u000Fv6#")
+ DecodeString("\u009B\u009D\u0091¸·ù\u0094\u008F\u008BÕÂ$hzxRFMAY1j773\n\u0002\u0003\u001Eæ©òî¾Ä\u008CÀÊ\u00A0«ªö»\u008B\u0099Ò\u009Bmgl}lQDF\\3iD", "$ÏøÉhó\u007Fé(")
+ DecodeString("", "ÇØjG\u0019Ë.\u0001ä¸")
+ DecodeString("", "VX~\u000C<\u008E¸¨\u0018")
+ DecodeString("BV.ñùàöÕÉÊ\u0095Ýã½¾ª»Æ\u009A\u009D\u008Fk*p8oGDF\u001B-/p#6\u0017\t\u0016Z«¨ìþüÖÊÑÍ¥µ½õº\u008C\u0098Ñ\u0091tfb|\u007FJPT\\\u001F$\"8?B\u001D\u0015\u000F\n©¬àïÂÀ\u008F×Îäáøó\u0089\u0093\u008F\u0099\u0095g+swD\u0007LZP'`{rql", "\u0018\u0093wLº¤")
+ DecodeString("", "fW>m-ø\u0016\u0097\t9ô")
+ DecodeString("HL5\u0015ó¨ìùùÁ\u008BÐÕ¯¤¥¦ðÃ\u009A\u0084\u008C sfgyF\nQ\u0018]'.?/\u000B\n\u001BW\u001DííáûÂÜÊÄÎä¤¼ù\u0094\u008F\u008B\u009C\u008E$dew\0KG[Yc+37)\u0003M\0\u0013ç©àöìÄËÁÛ±\u00A0ãö©\u008C\u008EÒ\u009Anf{ssP\u000BFV`4;'.\u000C\u001F\u001F\u001C_ïã´ú\u0082ÊßÓÛå®¿µ\u0082\u0083Ï\u0099\u0093%x{\u007F\u0001DFXXd)75\u000F\u0010BU\u0008ëïÿ¸ëÎßÑÞâ¤¿¥»Å\u008CÓ\u0098cj{cwFG\u0013Y))=7>\u0010\u000E\0\n\u00A0èàµèËÏØÊ\u009F©ººû\u008E\u0080\u009E\u0092ÞdhxtU\tD_[e/<4\u0015\r\u0001\u0002]ðä²êÕÕÜÚÉ\u00AD®ñ±±Æ\u008CÔ\u0098lnt8}JBWPlC", "");

                string userPrompt = DecodeString("", "/ö\u0004µü\u001Eþ*|ÁÉ") + sourceText;

                Single temperature = 0.7f;
                // When the model setting equals the Default value, Gpt_4o is used; any other value
                // is converted by a helper into a model name.
                var model = (_xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._xx__x_x_xxx_xxx_x_x__xx == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x_xx_xx_x___x_.Default) ? OpenAI.ObjectModels.Models.Gpt_4o : _x_xx___xxxx_x__x___xx_.__xx______xxx___x_xxx__x(_xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._xx__x_x_xxx_xxx_x_x__xx);
                // The stream is consumed on the thread pool so the calling context stays free,
                // which is why editor writes must go back through the synchronization context.
                await System.Threading.Tasks.Task.Run(async () =>
                {
                    // The completion is an async stream, so nothing is requested until the await
                    // foreach starts enumerating it.
                    var completion = _x_xx___xxxx_x__x___xx_._xx__xxxx_x___x___xxx_xx(systemPrompt, userPrompt, temperature, model);
                    await foreach (var chunk in completion)
                    {
                        // Cancellation is checked once per chunk; the thrown
                        // OperationCanceledException ends the Task.Run task and surfaces from this
                        // method's await.
                        cancellationToken.ThrowIfCancellationRequested();
                        // Post does not wait, so the loop can move on before a chunk is appended,
                        // and chunks already posted can still arrive after cancellation. Each
                        // iteration has its own chunk variable, so every posted callback appends
                        // its own chunk.
                        synchronizationContext.Post(
                            (state) => { bool appended; host.____x___xx_xx_x_xxxx__._xx_x_x__xxxxxx_xx_x___x(chunk, out appended, true); return; }
, null);
                    }
                });
        }
        /// <summary>
        /// Each character is XORed with a mask built from the key and its index, so applying the
        /// same key to the output gives back the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, truncated to 16 bits by the
            // Char cast.
            Char seed = (Char)(key[0] +
                     key[1] +
                     key[2] +
                     key[3]);

            char[] characters = encoded.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                // The remainder is taken before the XOR; for example, with a seed of 100, index 2
                // gives (100 + 14) % 255 = 114. The modulus is 255, so the mask stays in 0 to 254
                // and only the low eight bits of a character can change.
                characters[index] = (char)(characters[index] ^ ((int)seed + index * 7) % Byte.MaxValue);
            }

            return new string(characters);
        }
    }
}
