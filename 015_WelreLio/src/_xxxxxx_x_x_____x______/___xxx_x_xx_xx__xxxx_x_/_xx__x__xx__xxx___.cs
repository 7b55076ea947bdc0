/*
 * Implements the "Notes.Complete" command. It is available only when the base check passes and the
 * notes text is not blank, and its two text overrides pick their wording by whether the current
 * item has a selection. When run, the async handler takes the selected text, or the whole notes
 * text when nothing is selected, and sets the item's range to one position. It then inserts a
 * decoded string there and streams tokens from an OpenAI model, posting each token back to the
 * caller's synchronization context for insertion. Every string literal passes through Decode, a
 * position-dependent XOR keyed by the first four characters of its key.
 */
using Ixlerio;
using WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x_xxx_xx__xxx;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___xxx_xx____xx_xx_x;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_
{
    [__x__x________x_x__x__x("Notes.Complete")]
    public class _xx__x__xx__xxx___ : _xx____xxxx_x_x_x_xx____
    {
        /// <summary>
        /// Both conditions must hold. The notes text is read from static instances, not from
        /// target, and must be neither null, empty nor whitespace only.
        /// </summary>
        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x target)
        {
            return base.___x_xxxx_xxx_xxxxxxx___(target) &&
                   !string.IsNullOrWhiteSpace(_xx_x_xx_____xxx___xx__x.__x__xx__x__xxx____xx._x__x_x_x__xx_x____xxx__(
                       __xx_xxx__xxx_x_xx_x_x._x__x_x_x_x___x_x__x.____xx__x_x__xx____xx__));
        }

        /// <summary>
        /// The result depends only on the selection flag of the static current item; target is not
        /// consulted. Both branches call GetText with the Undockable option and false.
        /// </summary>
        public override string _x_x__x___xxxx_x_xxx_xx_(____x__x_xx_x____xxx___x target)
        {
            if (!__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("+\0\u001B\u0010ååö·îÈÚÐÏí\u0089¾µ¯\u008A\u0088\u0080\u009EMee}", "ḀḀ"), _xx_x___x__xx______xx_____.Undockable, false);
            }
            else
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("ÖóÎÇÐÖÛè\u0083»¯\u0087\u009AÞ´\u0091k}x~VLcRR /'3\u000E\u0006", "ḀḀ"), _xx_x___x__xx______xx_____.Undockable, false);
            }
        }

        /// <summary>
        /// Same selection test as the method above, but both texts are requested with the Include
        /// option.
        /// </summary>
        public override string __xxxxxxxxxx_xxx_x__x___(____x__x_xx_x____xxx___x target)
        {
            if (!__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("LypIJ\\]n\t!!9\u0010D2\u0017\u0012öáñïÇçßÃÛ", "\u0002\u0002Ø2"), _xx_x___x__xx______xx_____.Include, false);
            }
            else
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("\uefff", "\uefff"), _xx_x___x__xx______xx_____.Include, false);
            }
        }

        public override string __xx__xx___xxxx__xx_____
        {
            // The string is decoded again on every read; nothing is cached.
            get { return Decode("j_ZS$\"7t/\u0007\u001B\u0013\u000EªÈýôÐËËÁÙ\u008D¥¥½", "\uafef"); }
        }

        public override void _x__xx_x_x__xx__xxx_x__(_xx__x_x__xxx___x_xxxxxx context)
        {
            // Execution is delegated to the inherited helper, passing null and the member
            // _x___xx__x_xx___x___xxx along with the context.
            ___xxx_xx____xx__xxx__x_(context, null, _x___xx__x_xx___x___xxx);
        }

        /// <summary>
        /// Reversible character mask. Because XOR is its own inverse, running Decode on its own
        /// output with the same key gives back the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            // The four key characters are added as ints and cast to char, so the sum wraps modulo
            // 65536. The key must have at least four characters.
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);

            char[] chars = text.ToCharArray();
            // Each character is XORed with (seed + 7·i) mod 255, so the mask stays in 0..254 and
            // shifts by 7 per index. With seed 100, index 0 uses 100, index 3 uses 121 and index
            // 23 uses 6 (261 mod 255).
            for (int i = 0; i < chars.Length; i++)
                chars[i] =
                    (char)(chars[i] ^
                           (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// The order of steps matters: pick the source text, fix the insertion position, insert the
        /// leading string, then stream the completion into the item at that position.
        /// </summary>
        protected override async System.Threading.Tasks.Task _x_x__xxxx______x____(_xx__x_x__xxx___x_xxxxxx context, string text, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext syncContext, WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx handler = null)
        {
            Ixlerio.__x__x_xx__xx___x_x__xx.__x_______xx__x___xxx___ currentItem =
                context
                    .__x____x_____x_xx__x_x._x_____xx____xxxx_xx_;
            bool hasSelection =
                context
                    .__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.___x______xx__xxx____xx_;
            // This read runs whether or not there is a selection. Its bounds are the current
            // item's two position members.
            string selectedText =
                context
                    .__x____x_____x_xx__x_x.__xx___x_xxx__x_____._xx___x_______x____x__(
                        currentItem.__xxx__x__xx_x___x___x_,
                        currentItem._x_xx__x__xxxxx_xx___x_x,
                        false);
            string notesText =
                context
                    .__x__xx__x__xxx____xx._x__x_x_x__xx_x____xxx__(
                        context.____xx__x_x__xx____xx__);
            string sourceText =
                hasSelection
                    ? selectedText
                    : notesText;
            // Only the prompt uses the prepared text. The request appends the raw sourceText
            // instead.
            string preparedText =
                await _xxxxxxxx_x__x_______x(sourceText);
            Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ position;
            if (hasSelection)
            {
                position = currentItem._x_xx__x__xxxxx_xx___x_x;
            }
            else
            {
                // This call runs before the position is read, so position reflects the item's
                // state after it. With a selection, the selection's own end member is used
                // instead.
                context._x__x_x__x___x__xxx_x__();
                position = __xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x;
            }
            // The same position is given as both ends of the range before anything is inserted, so
            // the inserts that follow start from that single point.
            context.__x____x_____x_xx__x_x.____xxx__xx__xx___x__xxx(
                position, position, false);
            context.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(
                Decode("\"%", "h\u009E>â½.æ:þ.¾"), out _, true);

            // The prompt is built from decoded fragments concatenated in a fixed order, with
            // preparedText placed between them. Reordering the pieces moves where the text sits.
            string prompt =
                Decode(" ïò®ôîÆ\u008AÐÖ\u009F§¾§²\u0091\u009D\u0091\u0099\u008A&y|zV\tXRR5?s/\u0012\r\u001D\u0005]çäÿéÌÂÚÐ\u0093¦²¡¹±\u0082Í\u009B\u0095#c\u007F{pK]X^6,p:?\u0017\u0007\u0017\u0015öæ¯øòÐÎÁ\u0097à\u0083\u0081õ\u0092¬¾Ñ\u0094efe5hKO\u0011HM) $/B\u0006\u0002W\u0019ðå÷ÿÍÁÁÓÎä¿º¸\u0094Ç\u0097\u009A\u0089#}w9BBK[\u001C38>.6\u0002\u0008\u0010[õàäÿ¾ÑÃ\u0093Î©\u00ADï£®\u0081\u0099Üó", "ú0pÝÜ\u008A")
                + Decode("ýúóï", "")
                + Decode("", "")
                + Decode("MJC\u007F", "8\u0087k5È!\u0019j¿")
                + Decode("", "·á\u001A¥ûóF÷IÙÆ")
                + Decode("´\u0080þÁÀ\u009C®¿¢¬ÿ\u0094\u0088\u0087\u008Bldu8z^NXN1 &22\u001CL\u001A\u0014¡üçó½Ä", "")
                + preparedText
                + Decode("ö½ÈÊÜÞµ¦©°òé", "·Jr\"\u0019m")
                + Decode("Q£ÉþöëÏÃÁÞâ¾¢¾ª\u008C\u0082\u0094Úuaue{\u0005X[_a<*.)D\u0007\u0017\u0018öâýµóÅÌ\u009D\u0098Ì©í\u00A0³\u0083\u009DÐ\u0083\u0096c-{iKNYY_)l'?\u0019\u001CO\u0010\u0011ëüá¹ÓÊÁÚÈ«¦¨ø¶\u0088\u0099\u009BÛzedj?CUDZ,-53~\u0011\t\u000B\u000E¯\u0082", "~Ø¹ke¾µ*e¬·Y@\n")
                + Decode("FR=ï§àúè\u0083ØÔÈÚ§¹ôº\u008C\u0090\u0084\u009F\u0097hj4oJHD\u0017_5<6;\u0013\u001BO\u001F\u0013¤ÿúü\u0080ÔÁÀÎ\u00A0¯ñ¬º\u009E\u0099Úñ", "\\»²\u00A0:\u00132¥È")
                + Decode("^W¬\u0082", "ßý\u009Fõ6?°:Wc")
                + Decode("", "¤\u00AD¤ª\u0012°\u0004<0»¨")
                + Decode("óÅ¹\u0080\u009F\"}xr>\u0006\u000CPR :.5)\u0001\u0019R\u001FïëâúëÆÎ\u0091ÚÆæ¬ô¨\u0092\u0088\u0093\u0092Þrb4\u007FGG_C[e-s\u0012\u0004\t\u000B\u001F\u0013ã§²îÈÂÜÐ\u009Càê¦·ª\u008A\u0089Ô\u0089fzc}lCC@\u001B#'pk6TR_Z¢«¯áòÑÇÖ\u0099²¢¾§¹\u0090\u008F\u009F\u008C f`5 K\u0018\u000F\u0018^()t(\rI\u001F\u0019P\u008F", "")
                + Decode("", "«hAxá¶\u009B\u0005¡·")
                + Decode("(,FiD\u0008[^Xdfr:\u0008\u0006\u001C\u0014\u001F÷ïã¸ùÉÁØÔµ¬´÷¼\u009CÌ\u0092Úqyqt{\u0005J\\Ha+'3>\u000F\t\u001D\u0001\u00A0ëçæèÐ\u0084»", "rÍ\u00904v\u0096D,")
                + Decode("\u0082\u0096è·®ò¸À\u0089\u009B\u0098\u009Eay2\u007FOKBZK&.q:&F\u000CT\u0008òèóò¾ÃÃÁ\u009A®º«³¯\u0081\u008FÒ\u0095h{{e3.", "=3~ÀË\u008B\u0013")
                + Decode("u\u007F3\u001E\u0011[öáâòû\u0085ÄÊÊ©\u00AD¡¥ýÉÆßÙgg}6|\u0004C]K)=!;(\u0002\u0006Q\n\nêèº\u0091", "Ç6pé,\u001FÐ")
                + Decode("km\u0001(\u0007I\u0004\u001F\u001B¥²³ùÉÉÝ×Þ°®\u00A0ù\u0086\u0088\u0082\u0099\u0093snv9B^\u000ET\u001C0:0;:F\u000B\u001B\t¢ëüøýÎÝÆÕµ\u00AD¼ø×", "äm\u008Cg`\u000Eä")
                + Decode("", "Û>P\\öñ\u0095\u0013")
                + Decode("", "")
                + Decode("P¤ØçëÒÈÛÛØã«ñ¯°\u0094\u0089Ô\u008Cj~y8~\u0006]UR0i?1~\u0011\u0004\u0001\u001Fä¨¥¶þÌÊÀØ£³«§¯Ã\u008C\u009E\u008A nztpJIXBZ\"m64\u000E\rP\u0003\u001Býø¿ºÒÝÌÞ\u009D¥¸òóÊÍ\u0087\u0081\u009Dhbq9AIJ\u0015^,&5ruLC~", "Û{¼i\u0095")
                + Decode("\u0005\u000FeH69=,\u000E\u0003N\u0014\\ôåãü¿ÑÄÀÓâ¨ð§¿\u008C\u009EÓ\u0095d)p7|DOXN(+$v>\u000C\n\0\u0018ãóëçï\u0083ÌÞÊ\u009F¯£¸²\u008C\u008CÐ\u0094\u0091bh8;Q\\S_\u001E$?s:\u0015\0\u0006\u0005]íø²ðÎËÇÛÙã©¾¼º\u0086Ãþ", "ÍS\u009Alð")
                + Decode("^ZÇçý¶þËÏ×\u0099¢«¡¶·\u0090ÆÑ\u0088us.atQOT\u0018_f/58\t\u001D\u0019\u0014\u0015¥ïûûÓÉÌÂØ¶¸ò¶\u008EÇ\u009A\u009D\u0099my2vWI\u000EYU-/q9=\t\u001B\u0011[öáõ·îÄÞÒÝ³©¿¾ñÄ\u009F\u009A\u009C!k`xiAEF\u00194(n&)\u0011\u0018\u001E\r\u0011â\u00ADýõ\u0082È\u0090ÔÑ¡©ó¸\u008D\u0087\u008C\u009DÝjb3nIM\u000FZT*.r;\u0005\u000B\u0001\u0002P£þùýñ\u0086ÙÜÉ§¬ðº±\u0097\u0089Ó\u009A\"kqtuQEPQa+'7/\u0005\u0008\u0006\u001Còô®úò\u0083ÞÙÝÖ´í»¬\u008CÉ\u009C\u009E\u0090c-v~NFG\u0017J-)s9\u000E\u0006\u001B\u0013\u0013ð«æö\u0080ÔÛÇÎ¬¿¿¼ÿ\u008F\u0083Ô\u009A#i~|z\u0006OXT!\"~]", "");

            string request =
                Decode("æÃÝÎ¤¦»ö»\u008B\u0099Òºne\u007FzxPB]WzMD", "×Ú®D\u009Eó\rì") + sourceText;
            float temperature = 0.7f;
            // The Gpt4o setting maps straight to the library's Gpt_4o constant. Any other setting
            // is converted by the helper method.
            string model =
                ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_xxx_x_x_x_x___ == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x.Gpt4o
                    ? OpenAI.ObjectModels.Models.Gpt_4o
                    : _x__x___x_x_x_x__xxxxx_x.__x__xxxxx_xx_x__(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_xxx_x_x_x_x___);

            // Task.Run moves the streaming loop off the caller's thread, and the UI work is sent
            // back through syncContext. The awaited task ends when the token stream is exhausted.
            await System.Threading.Tasks.Task.Run(async () =>
            {
                await foreach (var token in _x__x___x_x_x_x__xxxxx_x.___xxxx___xx______x_x_x(
                    prompt,
                    request,
                    temperature,
                    model))
                {
                    // Cancellation is checked once per received token, before it is posted. A
                    // cancel stops the loop at the next token and surfaces as
                    // OperationCanceledException from the awaited task.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Post queues the insert without waiting for it, so this method can complete
                    // before the last posted token has been inserted.
                    syncContext.Post(_ =>
                    {
                        context.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(
                            token, out _, true);
                    }, null);
                }
            });
        }
    }
}
