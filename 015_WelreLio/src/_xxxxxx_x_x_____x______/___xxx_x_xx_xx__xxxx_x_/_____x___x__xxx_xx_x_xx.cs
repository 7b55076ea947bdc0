/*
 * Defines a command tagged "Notes.Correct" that sends chosen text to a language model and streams
 * the reply back through the command context. Its availability needs the base check plus a
 * non-blank text lookup, and its two display strings switch on whether the current state's active
 * flag is set. On execution it picks either the selected range or the whole note text, awaits a
 * value that is spliced into a system prompt assembled from decoded fragments, and chooses a
 * model. The reply is then read chunk by chunk on a worker thread, and each chunk is posted back
 * to the caller's synchronization context for insertion.
 */
using System.Threading;
using System.Threading.Tasks;
using OpenAI.ObjectModels;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_
{
    [__x__x________x_x__x__x("Notes.Correct")]
    public class _____x___x__xxx_xx_x_xx : _xx____xxxx_x_x_x_xx____
    {
        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
        {
            // Both conditions must hold: the base check first, then the text returned by the
            // lookup must contain something other than whitespace, so empty or blank text disables
            // the command.
            return base.___x_xxxx_xxx_xxxxxxx___(context) && !string.IsNullOrWhiteSpace(_xx_x_xx_____xxx___xx__x.__x__xx__x__xxx____xx._x__x_x_x__xx_x____xxx__(__xx_xxx__xxx_x_xx_x_x._x__x_x_x_x___x_x__x.____xx__x_x__xx____xx__));
        }

        public override string _x_x__x___xxxx_x_xxx_xx_(____x__x_xx_x____xxx___x context)
        {
            // The active flag read here is the same one the async method checks, so the wording
            // shown tracks whether a selection range will be used; GetText receives index 0 in
            // both branches.
            if (!__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("½i`yzLM\u001EyQ1) t\"\u0007\u001D\u0004\u0018çÿÜöÔÂ", ""), 0, false);
            }

            return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("ÖóÎÇÐÖÛè\u0083»¯\u0087\u009AÞ´\u0091t\u007FqxVzU[[&8:5\u000F", "÷ñ\u001E\u008D·Ã"), 0, false);
        }

        /// <summary>
        /// Mirrors the method above with index 1, giving a second string that switches on the same
        /// flag.
        /// </summary>
        public override string __xxxxxxxxxx_xxx_x__x___(____x__x_xx_x____xxx___x context)
        {
            if (!__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("íÚÑ®«¿¼ñ¨\u0082\u0080\u009Ep$RwmTHWO\u000C&$2", ""), 1, false);
            }

            return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("", "$\"k\u0005O\u0098µè"), 1, false);
        }

        /// <summary>
        /// Decoded again on every access, so each read runs the XOR loop.
        /// </summary>
        public override string __xx__xx___xxxx__xx_____ { get { return Decode("J\u007FzsDBW\u0014\u000F';3.J(\u001D\u000BòâíáÒÌÞÔ", "[\u0097v\u009F\t"); } }

        public override void _x__xx_x_x__xx__xxx_x__(_xx__x_x__xxx___x_xxxxxx context)
        {
            // Passes null as the middle argument; the other two are members inherited from the
            // base type.
            ___xxx_xx____xx__xxx__x_(_xx_x_xx_____xxx___xx__x, null, _x___xx__x_xx___x___xxx);
        }

        /// <summary>
        /// Reverses the XOR encoding used for every literal in this class; because XOR is its own
        /// inverse, one call with the same key restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Adding four chars yields an int, and the cast back to char keeps only the low 16
            // bits, so large sums wrap.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The modulo binds before the XOR, so the mask stays in 0–254. For example, with
                // seed 300 and i = 1 the mask is 307 % 255 = 52.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        protected override async Task _x_x__xxxx______x____(_xx__x_x__xxx___x_xxxxxx context, string text, CancellationToken cancellationToken, SynchronizationContext syncContext, WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx options = null)
        {
            Ixlerio.__x__x_xx__xx___x_x__xx.__x_______xx__x___xxx___ current = context.__x____x_____x_xx__x_x._x_____xx____xxxx_xx_;
            // Both candidate texts are read before the flag is used, so the lookups run whichever
            // branch is taken.
            var isActive = context.__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.___x______xx__xxx____xx_;
            var selectedText = context.__x____x_____x_xx__x_x.__xx___x_xxx__x_____._xx___x_______x____x__(current.__xxx__x__xx_x___x___x_, current._x_xx__x__xxxxx_xx___x_x, false);
            var noteText = context.__x__xx__x__xxx____xx._x__x_x_x__xx_x____xxx__(context.____xx__x_x__xx____xx__);
            // When the flag is true, the text between the two positions read above is used; when
            // it is false, the full text from the lookup is used.
            var sourceText = isActive ? selectedText : noteText;
            // Awaited before any state changes, so the value is derived from the exact text that
            // later goes into the user prompt.
            var id = await _xxxxxxxx_x__x_______x(sourceText);
            if (!isActive)
            {
                // Runs only in the inactive case, after both texts were captured.
                context._x__x_x__x___x__xxx_x__();
            }

            // Reads the state through the static accessor rather than the context, then switches
            // to Notes when the check passes.
            if (__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx.__xx___x_xxx__x_____._xx_x__xx___x_________xx(__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx))
            {
                __xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._xxx_xxx_xxxx__x____x_(Ixlerio._x__xx__xxx___x_xx__xx_x.Notes);
            }

            // Concatenation order matters: the awaited value is inserted right after the sixth
            // fragment, with the remaining fragments following it.
            string systemPrompt = Decode("", "")
                + Decode("§¼µ\u0095", "É\"TJî2ñBÑgÉ")
                + Decode("xRI*ro\u00025\u0001K\u0007\nåõ®âõÏÆ\u0091ÈÍ©»½¿\u0087É\u0089\u0098\u008B&z}oJ\tCXS l'?\u0019\u001CCV\u001Cêï²àÏÒ\u008EÂÕ¯¦ñ»°\u0094\u009F\u0091\u0098w%xuoTBB^b=82~\u0016\u001C\u0016\u0016íááñ½ÅÅÖ\u0099§µ¯¸±\u0082\u0098Ñ\u0091n'ga2)", ",®Zö}*àÓj")
                + Decode("\u009A\u0093èÆ", "^r0¶_\u0015/\"\u000C")
                + Decode("", "")
                + Decode("ÜØYh{5qVYE\u0018M#>$4\u000C\rP\u0012\u0006æàæéÈÞÊÚÄä¢¼ù\u0094\u008F\u008BÕ\u009C", "¨Ê'Wq\u008AÓï")
                + id
                + Decode("\u007F\u0006AUU%<10;Kf", "Zn$2G²-\u009DZ\u0007")
                + Decode("W¡ÚêåíËÅÖ\u0099¯©¢¬ü\u0094\u0083\u0085\u0090 sfp<@ECJZ%91?B\u001D\u0015\u000F\n«¬×õ\u0081ÆÀÂ\u009D©®¼\u00AD\u0089\u0088\u0080Õ\u008FkfwmHN@R\u001C/#:=\u007F\u0006.\u001B\tðìóãûÁ\u008CÇß¹¼õ¶ý\u008D\u0085Ò\u0080n}}6oAXBV.4+{V", "h`Paí>U")
                + Decode("ÌÅÂü", "\u0012¤\u001B\u0010s¶a")
                + Decode("ÉäëëÉÀ\u0094Ö£»»³±\u0092\u0082Ó\u0088weud$/", "½\u008EbÛ\r\u0004ø_")
                + Decode("»½ñØ×\u0099´¯«õÿÃ\u0089\u0099\u0099rfmayQ\nWWS*\"#>\u0006I\u0012\u000E^ä¬àêÀËÊ\u0096É«ë¶¼\u008E\u0088\u009A\u0090Üe+Z|ACG[[oj&0:\u0014\u0008TX¢þÿâòÁ\u008CÁß±ºª¥¸\u008A\u009FÒ\u0098o(3~,\u001A\u0007\u0012\u001Acg9:)\u000F\u000EQ\n\u001AöÿñèÇÇÄ\u0097ß«ìï²ÓÖÏ\u0097\u0093a,`u\u0001GA\u00187", "5='üÀ>Ûã~")
                + Decode("³\u0085ùÀßá¼§³ýÎË\u0091\u0091`znuiAY\u0012_/+\":+\u0006\u000EQ\u001A\u0006¦ì´èÒÈÓÒ\u009E££¡ú\u0094\u0086\u0080\u0084\u0099`~v~\u0001DFEI7eX", "")
                + Decode("\u0098\u009C\u0096¹´ø«\u008E\u0088ÔÖ#iyymGN@^0i682\t\u0003\u0004\u001Få¨íï½Å\u008BÁÉ¡¤«õº\u008C\u0098Ñ\u009Bhbm~~LR\u0011TV59'uh", "2¢Ø\u0008E")
                + Decode("3\u0005y@_a)o8(\t\t\u0017\u000B\u00A0ááùðÌÝÔÜ\u009F¤´ôºÂ\u009A\u0080\u0096\u009Dc-rtP\t_EZ >6>A\u0004\u0006\u0005\t÷¥\u0098", "dÏ{nÔBá\u0013£ò")
                + Decode("çñ\u008D¬\u0083Í\u0080\u0093qot8w_]\\^,:pzsHL\u0015\u0015ó¨î¶õËÙÛÃ¯©º´°Ã\u0098\u0084\u0094e)\u0004", "F\u0092\u0002ï}ËÕ")
                + Decode("ãõ\u0089\u0090\u008FÑ\u008Chb.+<@BPJ^%91)B\u000F\u001F\u001B\u0012êûöþ\u0081ÊÖ\u0096Üä¸¢¸\u0083\u0082Î\u0093\u0093v+puODEDI,>4+ql", "")
                + Decode("\u000B\rgN0;?\"0\u0001L\u0012Zöçýò½ÓÂÆÑà¦î¥½\u008A\u0098Ñ\u0097f'$5\u007FKKCY\\2(&(B\u000F\u001F\u0005^ìøòöÈË\u008FÂØ¼¿þù\u0093\u0092\u008D\u009DÜex23ISOYU `\u007FR", "C§ÃwjUWµÚñK")
                + Decode("", "´mÛ¼\u000C$º[4±\u009E±")
                + Decode("4\0t[GN,??<\u007F\u0007M\u0003\u0014ðí°à÷ÑÄ\u0093Ûá¸®¿¯Ä\u0084\u0094Ùu`}sx\u0004\u0001\u0012Z(&<4?\u0017\u000F\u0003\u000B_àâæ»ËÝÑÛ×¦¥©¿\u0085È\u008D\u0099\u0091a,g\u007FY\\\u0003\u0016N1(:y\u0001\u0014N_V©ãåùóÏÎ\u0094Ú¬\u00ADðµ±\u0089\u0088ÙÐ('\u001A", "í@\u0013×Æ)÷¼")
                + Decode("øü°\u009F\u0083\u008Aor`q<B\nFWM\"m#2\u0016\u0001P\u0016^õíúè\u0081ÇÉ\u0096Ýä©³º\u008B\u0093\u0087\u0096\u0097$hzxRFMAY19q>0\u0014M\u001D\u0015îàþò¾ÆÃ×ßíè¼£¾\u008CË\u0093\u008A!h{~tW\u000B[J`. 95\r\u000FQ\u001B\u0010âèôµ¨", "G$zïLæ`ï¯%")
                + Decode("ÂÖ»j~3yNLJ\u0016_($12\u0013KN\u0005\t÷ªåðíÃÈ\u0094Ûâ«±´µ\u0091\u0085\u0090\u0091\"jxvlDOG_3;o93D\u001F\u001A\u001Céõ®úëÍ\u008AÝÑÑ£íµ¹\u008D\u009F\u0095×\u008Anh4kC[QPL$<;vA\u001C\u0007\u0013]çäüíÅÉÚ\u0095È¬ê¢\u00AD\u00AD\u0094\u0082\u0081\u0095g*xv?G\rWT&,p52\n\u000F\u0018Zîæ¯âõÁ\u008BÞÐ®¢î·¹\u008F\u0085\u0086Ô sfpr\u0003^YJZ#m94\u0010\u000CP\u0017^çíðñÕÁÌÝ\u009D§£³«\u0081\u0084\u009A\u0090\u008Ew+}w\0SFPU1j>/1F\u0001\u001D\u0015ç©òòòÊÛ\u0093Î©\u00ADïµ²\u008A\u009F\u0097\u0097u({y=W^@K/2 1|\n\u0004Q\u0019_åâðþ\u0082ËÜØÝ®âÙ", "");
            // The source text is wrapped between a decoded prefix and a decoded suffix.
            string userPrompt = Decode("»\u0093\u0085q,gu\u0001K@DO!(&cjm", "") + sourceText + Decode("ý", ",@·Ó\u0088W]");
            float temperature = 0.7f;
            // The Default setting maps to Models.Gpt_4o; any other setting is translated by a
            // helper into a model name.
            string model = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_xxx_x_x_x_x___ == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x.Default
                ? Models.Gpt_4o
                : _x__x___x_x_x_x__xxxxx_x.__x__xxxxx_xx_x__(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_xxx_x_x_x_x___);

            // Work on another thread.
            await Task.Run(
                async () =>
                {
                    // Task.Run moves the whole streaming loop off the calling thread, so the
                    // awaits inside it do not resume on the synchronization context.
                    await foreach (string chunk in _x__x___x_x_x_x__xxxxx_x.___xxxx___xx______x_x_x(systemPrompt, userPrompt, temperature, model))
                    {
                        // Cancellation is checked only between chunks. A request stops the loop at
                        // the next chunk with OperationCanceledException, which then surfaces from
                        // this method's await.
                        cancellationToken.ThrowIfCancellationRequested();

                        // We still use the original context for notification of the text
                        syncContext.Post(_ =>
                        {
                            bool r;
                            // The out flag is discarded, so the outcome of each insertion is not
                            // checked.
                            context.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(chunk, out r, true);
                        }, null);
                    }
                });
        }

        /// <summary>
        /// No initialization; everything the command needs arrives through the context passed to
        /// each override.
        /// </summary>
        public _____x___x__xxx_xx_x_xx()
        {
        }
    }
}
