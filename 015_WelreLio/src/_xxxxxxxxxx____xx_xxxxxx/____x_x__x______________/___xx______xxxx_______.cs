/*
 * Defines a note command that takes either the current selection or the whole note's text, sends
 * it to a chat model and streams the reply back into the editor. Whether it can execute depends on
 * the base check plus a non-blank note, and two string overrides choose between texts according to
 * the selection flag. The run method gathers the text, awaits a language value, builds system and
 * user prompts, picks the model from settings and streams reply chunks on a worker task. Each
 * chunk's insertion is posted to the supplied synchronization context. The encoded literals all
 * pass through the private Unscramble routine.
 */
using WelreLio.____xx__x__x__x__x;
using System.Threading.Tasks;
using Xwt;
using Ixlerio;
using WelreLio;
using OpenAI;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Notes.Correct")]
    public class ___xx______xxxx_______ : _x___x___xx_x_x___x_xxx
    {

        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx target)
        {
            // Both conditions must hold: the base rule, and the text read for this command's note
            // reference must contain a non-whitespace character, so an empty or blank note
            // disables the command.
            return base._x_xx_x__xx_x__xxx___x_(target) && !string.IsNullOrWhiteSpace(____xxx__x__x_xx__x_._xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(_xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___.__xxxx____x__xx__xxx__));
        }
        public override string _xxx_x__________xx_xx(___xx__x__xxx_xx_xx___xx target)
        {
            // This is the same flag that the run method reads as hasSelection, so the text
            // returned here matches the branch the run method takes.
            if (!_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x)
            {
                return _x__x__x_xx_x__x_x.GetText(Unscramble("O|wLIAR\u0013\n$&<\u0013I-\u001A\u000EñïòìÑÉÙÑ", "\u0096ú#WÇzã"), 0, false);
            }
            return _x__x__x_xx_x__x_x.GetText(Unscramble("MzqNK_\\\u0011\u0008\" >\u0011G3\u0018\u000C÷éðîòÍÃÓÞ°¢½·", "\u0001æFß5\u0094'Ì"), 0, false);
        }

        public override string ___x_xx_xx_x__xx_xxx_(___xx__x__xxx_xx_xx___xx target)
        {
            // Chooses between two texts on the same selection flag, passing 1 instead of 0 as the
            // second GetText argument.
            if (!_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x)
            {
                return _x__x__x_xx_x__x_x.GetText(Unscramble("XMD]VP!b\u001D5\u0015\r\u001CX>ëùàüÃÓàÚÈ¦", "\u0003²á\u0083"), 1, false);
            }

            return _x__x__x_xx_x__x_x.GetText(Unscramble("ÀåüõþÈÉ\u009Aõ\u00AD½µ¤ð¦\u0083\u0081\u0088gjdD{IIPN('!", ""), 1, false);
        }

        public override string _x___xx_xxxxxxxxx_xx____
        {
            get
            {
                return Unscramble("wT/$19:K\"\u001C\u000Eäû¡ÕòÖÙ×Ú´\u0089¡¡¹", "");
            }
        }

        public override void _x_xx_x_xxxx_x_xxxx(_xxx_xxx_x_x_xx_x context)
        {
            // Hands the note reference and a field on to the inherited helper, with null as the
            // middle argument.
            ____xxxxxxx____xx_x_x_xx(____xxx__x__x_xx__x_, null, _x__x_____xx_x__x_xx_x_);
        }

        protected override async Task _x_x_x______x_x_xxx_x_x_(_xxx_xxx_x_x_xx_x context, string argument, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext synchronizationContext, WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x options = null)
        {
            // The text comes from the selection range when one exists, otherwise from the whole
            // note, and the awaited language value is spliced into the middle of the system
            // prompt. The extra context call runs only when there is no selection. The Paragraph
            // call depends on a check of the selection's start position. The system prompt is
            // built by concatenating decoded pieces in a fixed order, so reordering them changes
            // the prompt.
            var selection = context.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx; bool hasSelection = context.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x; string selectedText = context.__xxx____x_x_xxxx_xx.____x_xx___x____xxx_x_xx._x_x__x__xxx_xx_x___xx__(selection.__xxx_x_xxxxx_x__x___xx_, selection.___x____x_xx__xxx__xx__, false); string noteText = context._xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(context.__xxxx____x__xx__xxx__); string text = hasSelection ? selectedText : noteText; string language = await _x__xxx_______xx__xx____(text); if (!hasSelection) { context.__x_x__x__x_x_x_x__xxx_x(); } if (_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_.____x_xx___x____xxx_x_xx.__xx_x_x_x_xx_x_x__xxxx_(_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x)) _xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_.__x__x_x_x_xxxxxxx_x____(__xx__x_x_xxxx__x__x_xx_.Paragraph); string systemPrompt = Unscramble("â\u00AD¼ð¶¬\u0080Ì\u0092\u0094\"hcdwVXRT5h;><\u0010K\u001A\u001Cì÷ýµéÐÏÃË\u009F¥¢¦©\u0087\u008A\u0084×\u008DvhxwKGW\u0017_+(s=\u0013\t\u0002\u001B\u001Cö«û÷\u0080ÓÆÐÕ±ê¼¹\u00AD\u008D\u0089\u009B\u008Cm*\u007FwkC^\u001A\u001Bb\r\u001Fw\u0010*8S\u0016äéä¶éÌÎ\u0092É²¨£¥¨Ã\u0085\u0083ØgrgqyOC_]Lf9<:\u0016I\t\u0018\u000B¢úöºÃÍÊØ\u009D´¹½¯\u0089\u0083\u008B\u0091Üsbfq\0SA\u0015H+/q-,\u0003\u001FZq", "\u009AçqÇqËÜÀÞ\u0006") + Unscramble("¼µ²¬", "\u008Dqì¥ý¢\u0012Ç") + Unscramble("#\u001Föç©ºõÀÊ\u0096È·®\u00A0ù\u0097\u008E\u0082\u0099Üty}oICK\u0015E,?q/6\u0012\u0005T\u0008íäõ·êÀÔÇ\u0096á©¡²ý\u009D\u0084\u0087Ùvacz=GD@K%$:z5\u000E\u001A\u0003\u0017\tã\u00ADàóÇ\u0089ÃÇÛ©\u00A0º´\u0086È\u008E\u0098\u0099%ka{LEND\u001D-%r0\u0014Id", "") + Unscramble("÷ÌÅå", "") + Unscramble("ZQBV\\,. 0/Y`", "") + Unscramble("Q£Óþí¿ËØÇÏâ»µ¤®\u008A\u0082\u0097Úgqs{kVEE_-1o?3D\u001F\u001A\u001C\u00A0ç", "æ¢M¥ÈÕ~º\u00AD") + language + Unscramble("t;NH^PK$+6tk", "  øÚè®\u00A0ê\u000FNÂ\u0097I") + Unscramble("8<qOBHP()t4\u000C\u0005\tW\tìøûºÕÀÊ\u0096Þ«¹\u00A0¼\u0083\u0093\u008B\u0091Üpnjm\u000E\u0007jZ\u001C-%%x2\u0003\u0003\0\u0012íç°äñÈÉÇÒ¨¦¨ö±\u008D\u0080\u0097ÙaK`doAHF\\$g:0$\u0017P\u0011X\u0016è\u00ADíô×Û\u0090ÅÛ¶¼¼´\u0092\u008DÁü", "Á+`Ç¹Ä") + Unscramble("~wLb", "UÅæQã×·\u008B") + Unscramble("d[FH,'q5>\u0014\u0006\u0010\u0014õç°åëÉÉÀ\u0080Ë", "\u007Fë^]â¾»³9") + Unscramble("\u001A\u001E\u0010?6z\u0015\0\nV^¤èúøÒÆÍÁÙ±ê··³\u008A\u0082\u0083\u009Eg*sa?G\rGK#*5w*\nL\u0017\u001Fïçûó½Å\u008BúÜ¡£§»»ÏÊ\u0086\u0090euk5?\u0003]^MS\"m&>\u0012\u001B\u0015\u0004\u001Bëø³ûÏ\u0088\u0093Þ\u008CúçòúÃÇ\u0099\u009A\u0089ho2kEW\\PO&$%x>\u0008MH\u0013°·°öðÁ\u008CÀÕá§¡ø×", "") + Unscramble("BV(÷î²íÈÂ\u008E\u009F\u009C\u00A0¢°ª¾\u0085\u0099\u0091\u0089#l~tsIZQ_b+)w?E\u001F\u0003\u001Bâí¯ðòÖ\u008BÇ×¯µª°®\u0086\u008EÑ\u0094itzf2)", "") + Unscramble("°\u0084þÁÜà³¦°üÎÊ\u0092\u0090auovhFX\u0011^P*!;,\u0007\rP\u0015\u0007¥í³éÑÉÌÓ\u009D¢¤\u00A0ù\u0083\u008F\u008B\u0096\u0097fdj9LN]AOm@", "õ¨\u0012ìw;T\u009D`T\u0098ètÞ") + Unscramble("oi\u0005$;E\rS\u0014ôåíóï\u0084ÍÝÕ¬¨¹°¸Ã\u0088\u0088Øa'}e}@O\u0011^P4m;)\u0006\u000C\u0002\u0012\u001A¥àúéÕÛ\u0081¼", "3ô*ïY\u0095ôæ") + Unscramble("", "Çå×¸·ä") + Unscramble("\u0010d\u001E!<@\u0013\u0006\u0010\\½ªòðþÔÌ×Ï§»ð±±\u0089\u0080\u009C\u008Dgm0ug\u0005M\u0013I1),3}\u0002\u0004\0Yâëáö÷ÒßÞÌÚµãÞ", "/Ù\u00040Ðç\u0095") + Unscramble("\u0017a\u001B:$/\u000B\u001E\u001C\u001D\u00A0æ®âóÑÎ\u0091ÏÖ²¥ôºÂ\u0099\u0091\u009E\u008C&br;\u0008\tS__7-0.\u0004\u001A\u001CV\u001Bëù²ðÔÆÂÜßã¾´\u00A0«ÊÍ\u0087\u008E`b1yl\u0006\u0007]O#%94tKf", "D\royµ\u008F") + Unscramble("", "\u001B\u00ADP\u0019J3\u008C^") + Unscramble("", "¼Ú\u0012\u00AD;®K¡{\u0016z!ß") + Unscramble("¡³ÉÔÚÝÙÈª¯ò¸À\u0090\u0081\u0087\u0098$|{mH\u0007O\u0015L\"##x0\0M\u0014[àèóüêÌÏØ\u009A¢\u00A0®¤¼\u0087\u009F\u0097\u008Br(iyo\u0004B\\U))+u?\u000C\u000E\u0014T_õø÷ó\u0082ÈÃ\u0097Þ±¤º©Á\u0081\u009CÖ\u0094k`ztD\u0008LYY!+|S", "") + Unscramble("wA.\0\u0004]çäöü\u0080ÅÂÚß¨¹ýø¯\u0093\u0099Ô\u008Fkxt}?F\rVZ!\"$>=\u000EL\u0010\u0012àúîõéÁÙÁ\u0099¯©î¡´\u0086\u0083\u0083Øop`5pJDT\u0018^$\"\">B\u001D\u0018\u0012^õíáûÆÚÎÆÕèë¦±\u0085Ç\u008D\u009A\u0092pn|m\0SA\u0015O68#7*\u0008\tT\u0012ì©ñ·ýÊÈÖ\u009A£¤\u00A0µ¶Ä\u0084\u009CÙu`j6qMEW\u0019\"\"\":+OJ\u0005\u0010\u001Aè\u00ADàóÐÌÕ\u0097Óª¾¶ú\u0081È\u008D\u0097\u009EnxzyJ\u0008L^\\6*1-\u0005\u0015\u001DU\u0013íªåðúÏß\u0094Ôµ§ð»·\u008B\u0089Ó\u0098ge\u007F`>QDV\u001A\"'!\"8\n\u001FR\rï§ýàîÑÅÄÖÛæ¤ºû\u0083É\u0093\u0098\u009Ac-vwMJ[\u00194", "xGLNºæ");
            // The user prompt is the chosen text framed by two decoded pieces.
            string userPrompt = Unscramble("", "") + text + Unscramble("a", "\u0013lùñÐ¼\u0003GCî¬<R");

            // Passed unchanged to the streaming call.
            float temperature = 0.7f;

            // The Gpt4o setting maps directly to the OpenAI library's Gpt_4o name. Any other
            // setting goes through the helper, which receives the raw setting value.
            string model = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_ == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxxx_xx_xxx__x___x_x__.Gpt4o ? OpenAI.ObjectModels.Models.Gpt_4o : _xx_x_x__x_xxxx_x____x__._xxx_x_x__xxxx_xxx_x_x__(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_);

            // Task.Run moves the streaming loop off the calling thread, and awaiting it makes the
            // method finish only when the stream ends or throws.
            await Task.Run(async () =>
                {
                    await foreach (var chunk in _xx_x_x__x_xxxx_x____x__._x_xxx_x___x__x_x_xx_xx_(systemPrompt, userPrompt, temperature, model))
                    {
                        // Cancellation is checked after each chunk arrives and before it is
                        // posted. It throws out of the loop and through the await, so chunks
                        // already posted stay in the editor.
                        cancellationToken.ThrowIfCancellationRequested();
                        // Post queues the insertion on the captured context without waiting, so
                        // the loop can keep reading while editor changes happen on that context's
                        // thread.
                        synchronizationContext.Post(_ =>
                        {
                            // The inserted result is discarded.
                            context.__xxx____x_x_xxxx_xx.
            _xxxx___xxxx__xx___xx___(chunk, out var inserted, true);
                        }, null);
                    }
                }
                );
        }

        /// <summary>
        /// Applies a position-dependent XOR to each character. Because XOR undoes itself, running
        /// the output through again with the same key gives the input back.
        /// </summary>
        private static string Unscramble(string value, string key)
        {
            // The seed is the sum of the key's first four character codes, cast to char. For
            // example, codes 10, 20, 30 and 40 give a seed of 100.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, the mask is (seed + i * 7) % 255. With seed 100
                // at index 2 that is 114, and at index 30 it is 310 % 255 = 55.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
