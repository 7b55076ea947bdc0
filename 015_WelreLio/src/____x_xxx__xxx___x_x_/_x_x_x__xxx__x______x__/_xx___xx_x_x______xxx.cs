/*
 * Implements a notes command that sends either the selected text or the whole notes document to a
 * chat model and streams the reply back into the editor. The availability check, the two GetText
 * overrides and the string property are short overrides. The async execute override does the main
 * work: it derives an info value from the text, builds a system prompt with that value spliced in,
 * then runs the streaming request on a worker thread. Each streamed chunk is posted back through
 * the caller's synchronization context. Every literal used for prompts, GetText keys and the
 * property passes through DecodeString first.
 */
using Ixlerio;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels.ResponseModels;
using OpenAI.ObjectModels;
using System;
using System.Threading.Tasks;
using WelreLio;
using WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__;
using __xx____x__xx___x______x = WelreLio._xxxxxx___xxx____xx_x__x._______x__._x__x_x____x_xx_xxx__xx.SelectionStateSnapshot;
using WelreLio._xxxxxx___xxx____xx_x__x;
using OpenAI;

using __x_____x_xx__xxxx__xxx_ = OpenAI._x__xxx___x_xx__xx_xx_x_._xx__x____x__x_x___xxx.__x_____x_xx__xxxx__xxx_;

namespace WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__
{
    [_xx__x_x_x___xx__x_x___("Notes.Organize")]
    public class _xx___xx_x_x______xxx : __x_____x_xx__xxxx__xxx_
    {

        override public bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x context)
        {
            // The command is available only when the base condition holds and the notes text has
            // something other than whitespace. An empty or whitespace-only notes document disables
            // it even when text is selected, because the selection is not checked here.
            return base.___xx___x_x__x__x_xxxx(context) && !string.IsNullOrWhiteSpace(____xx_xxx___x_x_xxxx__x.___x_xxxxxx_x__x_x_x__x_._xxx_x_xx_x_x_xxx_____xx(_x__x_xx_xx_xx_xx___._xxx_xxx__x___x________x.__xx_x____xx_x_x_xx__xxx));
        }

        override public string _x__x_x_xx______xx___x__(__xx____x__xx___x______x context)
        {
            // Picks one of two GetText lookups depending on whether the editor currently has a
            // selection. Both pass 0 here, while the similar override below passes 1.
            if (_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx.HasSelection)
                return __x____x____x___xxx__x_x.GetText(DecodeString("\u0094\u00AA\u00A0\u00E5\u00B4\u00A7\u0093", "t7NEMVXrg6dWaehj7KI0zw=="), 0, false);
            else
                return __x____x____x___xxx__x_x.GetText(DecodeString("", "\u0091aU£Ðµ\u009A¤"), 0, false);
        }

        /// <summary>
        /// Undoes a per-character XOR. The sum of the first four key characters is the seed, and
        /// character i is XORed with (seed + 7*i) % 255. For example, if those four characters sum
        /// to 250, character 0 is XORed with 250, character 1 with 257 % 255 = 2, and character 2
        /// with 9. XOR is its own inverse, so running the output through again with the same key
        /// gives back the input. Key characters after the fourth have no effect.
        /// </summary>
        static private string DecodeString(string encoded, string key)
        {
            char unqique = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] symbolsArray = encoded.ToCharArray();
            for (var i = 0; i < symbolsArray.Length; ++i)
            {
                // The % 255 keeps every mask between 0 and 254, so only the low byte of each
                // character can change.
                symbolsArray[i] = (char)(symbolsArray[i] ^ ((unqique + (i * 7)) % 255));
            }
            return new string(symbolsArray);
        }

        override public string __x_x___xx_x____xxxx_xx_(__xx____x__xx___x______x context)
        {
            // Same selection-based choice as the override above, but with 1 as the second GetText
            // argument.
            if (_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx.HasSelection)
                return __x____x____x___xxx__x_x.GetText(DecodeString("RwrKLZ_l\u0007?#;\u0016B<\u0008æéáÿçÁø×Õ¥¤º¼³\u008D", "û\u0011¡bØ\u0083\u0002½ãÅ9o\u00195'-bC"), 1, false);
            else
                return __x____x____x___xxx__x_x.GetText(DecodeString("\u0092\u0096\u0096\u00AD\u008A\u00A7\u0086\u009D\u008F\u00B1\u009F\u00B5\u0090\u00A5\u00A3\u0096\u00B5\u0092\u00AE\u00A9\u00A5", "¾nvFnç¦\u001F\u001Aï"), 1, false);
        }

        override public string _x___x__xx__x__xx_xx_
        {
            get
            {
                // Decoded again on every read; nothing is cached.
                return DecodeString("n[V/(>3p+\u0003\u0007\u001Fò¦ÀäúÅÅÛÃ¥\u0089¡¡¹", "b1xBBsgp9m3C5GIYgPieMQ==");
            }
        }

        override public void __x___xx_x_____xx______(_______x__xx_x_xx______x brain)
        {
            // Passes the brain, a null argument and the member _x__xxx___x_xx__xx_xx_x_ to a
            // base-class method.
            ___xxx_x__x__xxx___xx_xx(brain, null, _x__xxx___x_xx__xx_xx_x_);
        }

        protected override async Task __x___x_xx_x_xxxxxx____(_______x__xx_x_xx______x brain, string argument, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext syncContext, WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx source = null)
        {
            // The selection is read once at the start, so the text that is sent stays fixed even
            // if the selection changes while the reply streams.
            var selection = brain._x___x____xxx__x_x__x.____x_x______xxx____x_xx;
            var hasSelection = selection.HasSelection;
            // Fetches the text between the selection's two positions. This runs even with no
            // selection, but the result is used only when hasSelection is true.
            var selectedText = brain._x___x____xxx__x_x__x._x__x_x____xxxx__x_xxxxx.GetText(selection._x_x__x____x_xxx__x_xx, selection.____xx_x_x__x___x__xx_x_, false);

            var notesText = brain.___x_xxxxxx_x__x_x_x__x_._xxx_x_xx_x_x_xxx_____xx(brain.__xx_x____xx_x_x_xx__xxx);
            // With a selection, only the selected text is processed; otherwise the whole notes
            // document is.
            var text = hasSelection ? selectedText : notesText;

            // The prompt cannot be built until this completes, because the awaited result goes
            // into the middle of the system prompt.
            var info = await _x_x_x_x____x______(text);

            // Runs only in the whole-document case, and only after the info step has finished.
            if (!hasSelection)
                brain._x_x_xxx_xx_xxx__xx___();

            // When the check on the selection start's line succeeds, that line's type is set to
            // Notes before streaming begins.
            if (_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx._x__x_x____xxxx__x_xxxxx._xx____x_xxxx____x_x_x_(_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line))
            {
                _x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.___xx_x_xxx___x_____(LineType.Notes);
            }

            // The pieces are joined in this fixed order, with info placed after the sixth piece.
            // Moving or dropping a piece changes the prompt the model receives.
            string systemPrompt = DecodeString("\u008Aµ\u0094È\u008E\u0084\u0098%m}:@[\\_N0*<-@\u0013\u0006\u0014\u0008£âôôïÕ\u008DÁÈ§»£÷¬\u0080\u009F\u0087\u0088wjdbl@\u000CRT%h=3;\r\u0005\u0017YãèàáùÍÞ\u0091ÑÑæ¹¼¾\u008B\u009BÐ\u009A\u009FtfptUG\u0010YQ1) z\u0007\u0007\u001DV\u0010åóûôÕÊ\u008EÖÐ¢¸¸¬¦ÊÍ\u0097\u0094koc}qEH\u0018\u001B#'4w2\n\u000B\u001A\u0019àä¯ðñËÜ\u009C\u0099\u0099¨»§ü\u0084\u0085\u0090\u0094 n}5hL\nEJ^(>24\u0010\u0004P\u0013\u0017öæüóÏÜÊÒ\u009D\u00AD¥´¶\u0092\u008A\u008F\u0081\u0095ke2pNSA\u0015]c9<70\u0012\u0005X[áæøòíÌÚÖ\u009A¯©½¤¼\u0090\u0082\u0084\u009C/(KY=jdf\u0019,\"/>|\u0017\u0002\u0014X\u000FôâùëÖ\u0089ßÅ\u009E¢¹º¾\u0084\u0084\u0086\u0098\u0098v,gr@\\\u000FOR1l$<@\u0005\u000B\u0010\u0012£úã÷éÏÉÑßâ¾¹£¶Å\u0098\u009CÚvau7kVIA\u0014K", "°K\u0090G")
                + DecodeString("öÏÄú", "©\nÍZT\u008Fh\u0019<l")
                + DecodeString("3\u000F\u0006\u0017¹ªÃýùÏÃÑ\u009B¶¡µ÷ª\u0080\u0094\u0087Úvaqc>QDV\u001A4;*$}\u0014\u0019\u001D\u000Féãëæ¼ÚÅÄ\u0098È¯¹¼û\u0096\u0086Ð\u0092\u0090nlzxG\tYCMe/?;\u0013\u0001\u001B\u000FQ¤èýñÅÕËÛß¦æñ¹±\u0082Í\u0098\u0094dcrys\u0006KXT5gp\u001A?\u000C\u0002\u0007\u001Bèæ¯âõÁ\u008BÝË©\u00A0§»½\u008FÊ\u0098\u0096fh|x}WC^V\u001F$8 {\u0012\u001B\u0015\u0004\u001Bëø³óÕ\u0088ÆØ\u009D¥ë¿¸\u008E\u0089\u008B\u0087Üpcsm\0UKTX0j\"=>\u000B\u0001\u0011\u0008ñåé¹\u0094", "")
                + DecodeString("B[P\u008E", "Ç½½,mVÅ7")
                + DecodeString("2\têîôôöÈÈÇ\u0081È", "")
                + DecodeString("îê\u0088·ªÆ\u0080\u0081\u0088w*c}lVBZ_b,(42\u0010\u001F\u001A\u000Cääö¶ôÊ\u008BÆÑ¥ç®", "¿vÃÉ;\u008F³ï\u0091@")
                + info
                + DecodeString("", ",\u0014*ñùðI\u0082,OL1ü")
                + DecodeString("\u000C\u0005\u0002<", "÷Ìçt_")
                + DecodeString("", "G·²´\u0012K\u008Aå±qÒ§)\r")
                + DecodeString("6\u0002|CR\u001E1$6zBH\u000C\u001E\u001CöêñíÅÕ\u008EÓÓ¯¦¾¯º\u0082Í\u0096\u0082#k1koGNQ\u001B6&p3;\u000B\u0003\u0007\u001F¡é¯ÞøÅÏÛ×§ëî¢´\u0086\u0098\u0094Ø#'yziON\u0011JZ6?1(\u0007\u0007\u0004W\u001Fë¬¯ò\u0090\u0096\u0083\u0096\u009Eçë¥¶\u0095\u008B\u008AÕ\u008Ea{`|SB@A\u001C\"$qd7TST\u001Aìí°äñ\u0085ÃÝ\u0094Ë", "Óî\u0001Wþcè\u0085÷")
                + DecodeString("-'[fy\u0003^Y]\u001Flm73\u0003\u001B\u0011\u0014\nàþ³üÎÄÃÙÊ¡¯ò»\u0099Ç\u008FÕ\u008Ftjq|\0AAG\u001C6$>*;\u0003\u001F\u0011\u001F¢åùäêÖ\u0082¹", "ÀÒQ\u001BÏ\u0080]Ê")
                + DecodeString("6\u0002|CR\u001E1$6zLH\u000C\u001E\u001CöêñíÅÕ\u008EÓÓ¯¦¾¯º\u0082Í\u0096\u0082#k1koGNQ\u001B$&\"w=\r\t\u0010\u0011ãç÷¶ñÍØÆÊîÍ", "AËü\u0011MCË~")
                + DecodeString("\r\u0007{FYc+q6*\u000B\u000F\u0011\t¢ïÿûòÊÛÖÞáª¶ö¼Ä\u0098\u0082\u0098bm/prV\u000B]K$\"<08C\u0006\u0018\u000B\u000Bõ£\u009E", "")
                + DecodeString("", "RYO¨\u008E\u0014 ¥")
                + DecodeString("÷Á½\u009C\u0093Ýqdv:\u001F\u0008L^\\6*1-\u0005\u0015N\u0013\u0013ïæþïúÂ\u008DÖÂâ¨ð¤®\u0084\u008F\u0096Údfb7|ICPQ0= \"8\u0017Ex", "\u0013qób8A\u008449?")
                + DecodeString("", "¼\u0098`\u001Bç\u008B×WÂ")
                + DecodeString("", "\u0007\u0089àd.[H")
                + DecodeString("%/EhVY]L.#n4|\u0014\u0005\u0003\u001C_ñäàó\u0082È\u0090Çß¬¾óµ\u0087È\u009B\u009E\u008F`i30\u0001KGWO%(&<\u0012\u0014N\u0013\u0013ñªøìþÊÄ×Ò¸¬´÷¼\u008A\u0080\u0097Úvlhc2\u0005_FY)h.%}NAX\u0010ôæâüÿ\u0083ËßÜ\u009F¤¢¸¿ÈÃÚÙô", "")
                + DecodeString("", "t±o\u009F ")
                + DecodeString("¯©Öøì\u0085ÏÜÞ¤è\u00ADº²\u0087\u0080\u0081Õ!xzb=PC@\\%g.u>\u0002\t\u001A\u000C\u0016åæ´øÊÈÂÖÝ±©¡©Á\u0087\u0081Ö\u0089mizh\u0001GXX\u001D(\"<<@\u0006\u000C\u001A\næªåðú\u0086ÝÕÉ£®¢¶®\u008DÀÓ\u008Ejl0tqKXVT5h;9}\u0017\u001E\0\u000Bïòàñ¼ÊÄ\u0091Ù\u009F¥¢°¾Â\u008B\u009C\u0098\u009Dm-{u\u0002]XR\u001E)%=?A\n\n\u001A\u0012ó§²íÈÂÀ\u0095È«¸´½ÿ\u008B\u0082\u0086\u009E#j1z~EF@R!\"p46\u0004\u001E\u0012\u0019õíýå½ËÅ\u0092Í¨¢§§ü\u008C\u009D\u009FØln`p<AO]WHf9<>B\n\u001F\u0019\nàâçºÕÇ\u008FÅÈ¶¹½¬\u008E\u0083Î\u009C\u0092$j2zOCK\u0015^/%23ql", "V@æ\u0005o\u0002àÙ");

            // The user message is a decoded prefix followed by the chosen text, unchanged.
            string userPrompt = DecodeString("\u008B\u0083\u0095\u0080Ûwe1Jz@DZ^xCZ", "sü\u0006i;B3Ü`(â\u0019Ffa)t") + text;

            float temperature = 0.7f;
            // If the configured model setting equals Default, the request uses GPT-4o. Any other
            // setting is mapped to a model by the same object that later streams the reply.
            var model = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x_x_x_x__xx_x_x_x_x_x_ == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxxx_x_xxxxxx___x__.Default ? OpenAI.ObjectModels.Models.Gpt_4o : __x__xxx_xx_____x_x___.___xxxx__xxx_x___xx_x__(___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x_x_x_x__xx_x_x_x_x_x_);

            // Task.Run keeps the enumeration off the calling context. The outer await still
            // finishes only when the stream ends, and rethrows if the stream or the cancellation
            // check throws.
            await Task.Run(async () =>
            {
                await foreach (var chunk in __x__xxx_xx_____x_x___._x___x_xxx_xx_xx_x_xx_(systemPrompt, userPrompt, temperature, model))
                {
                    // Cancellation is checked after each chunk arrives, not while the loop waits
                    // for one. It therefore takes effect at the next chunk and surfaces as
                    // OperationCanceledException from the awaited task.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the insertion without waiting for it. Chunks are queued in
                    // arrival order, and the method can return before the last queued chunk has
                    // been applied.
                    syncContext.Post((_) =>
                    {
                        // The out value is not used afterwards; every chunk is passed with the
                        // flag set to true.
                        brain._x___x____xxx__x_x__x._x_xx_x_x___x___xxxx_(chunk, out var suggestionSetAccepted, true);
                    }, null);
                }
            });
        }
    }
}
