/*
 * Registers a notes command whose main method sends either the editor's selected text or its whole
 * note text to an OpenAI chat model and streams the reply back into the editor. Availability is
 * checked first by the override that requires non-blank text, and a flag in the editor settings
 * chooses both the source text and the two text labels. The main method reads the source text,
 * awaits a context string built from it, assembles a system prompt around that context, and picks
 * a model from a setting. Reply chunks are read on a worker task and posted one at a time to the
 * given synchronization context, where the editor handles them.
 */
using Ixlerio;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using OpenAI.Interfaces;
using Xwt;
using OpenAI;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{

    [_xxxxx__xx_x_xx__x_____("Notes.Organize")]
    public class ___xx___x_x__x___x__x___ : _x_xxxx_xx_x_x_xx_x_xx
    {
        /// <summary>
        /// Available only when the base check passes and the text read from the current note is not
        /// null, empty or whitespace, so the command cannot run on an empty note.
        /// </summary>
        public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
        {
            return base.__x___xxxxxxx_xxx___(context) && !string.IsNullOrWhiteSpace(_____x____xx_x_xx__xxxx._x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x._xx_x_xxx_x_xx____x____));
        }

        /// <summary>
        /// Returns one of two texts from GetText with index 0, chosen by the same settings flag
        /// that decides whether the command works on the selection only.
        /// </summary>
        public override string ____xx___x_xxx_xx__x_(Ixlerio._xxxx_xx_xx_xx___x_x context)
        {
            if (!_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
            {
                return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ãÈÃØÝ\u00AD®ÿ\u0096°\u0092\u0088\u0087ÕLxvyqOWQu-=5", ""), 0, false);
            }
            else
            {
                return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("\u0084¡¸±\u0082\u0084\u0095ÖNhzpo\reC_^($.>1\u000C\u001C\u0012\u001Dñåüô", ""), 0, false);
            }
        }

        /// <summary>
        /// Same choice as the previous method, but with index 1 passed to GetText, so the two
        /// methods switch together when the flag changes.
        /// </summary>
        public override string _x___xxx____x_xx___xxx_x(Ixlerio._xxxx_xx_xx_xx___x_x context)
        {
            if (!_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
            {
                return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("\u0082§¢»¼\u008A\u008FÜ·n|je3kYUX..40\u0012\u000C\u001E\u0014", ""), 1, false);
            }
            else
            {
                return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("vS.'06;H#\u001B\u000Fçú¾ØìÂÍÝÓ»\u00AD\u009C³±\u0081\u0088\u0086\u0090nf", "\u001Eq\u0003¢|°ÉÌòâ"), 1, false);
            }
        }

        /// <summary>
        /// Reverses a repeating XOR mask; because XOR is its own inverse, the same routine both
        /// encodes and decodes.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, cast to char so the sum wraps
            // at 65536; the key must hold at least four characters or indexing throws.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();

            // Opération XOR avec la clé
            for (int i = 0;
                 i < chars.Length;
                 i++)
            {
                // The % binds tighter than ^, so each character is XORed with (seed + 7i) mod 255
                // and the mask stays within 0 to 254. For a seed of 300, position 0 uses 45,
                // position 1 uses 52 and position 2 uses 59.
                chars[i] =
                    (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public override string _x_xxxx_x___x_x____x_xx { get { return DecodeString("", ""); } }

        public override void __xx_xxx__x_____xx_x___(_x____xxxxx__xxx____xxx editor)
        {
            _xx_xx__x_x_x_xxxx_x__x(editor, null, __xxx_xxx___xxxx_x_x__x);
        }

        /// <summary>
        /// Options is not read here; the command string is not used in the prompt, and the
        /// cancellation token is checked only between reply chunks.
        /// </summary>
        protected override async Task _x__x_xxxx_xx____x___xx(_x____xxxxx__xxx____xxx editor,
                         string command, CancellationToken cancellationToken,
                          SynchronizationContext syncContext, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x options = null)
        {
            var settings = editor.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_;
            bool selectionOnly = editor.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x;

            // The selection is read on every run, even when the whole note is used, so both texts
            // are available before the flag picks one.
            string selectedText = editor.__xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__.__x_xx_xxxx_x_xxxxx_____(
                settings._____xx_xxxxx__x_xxx, settings._xxx_x______x_x__x_x__, false);

            string noteText = editor._x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(editor._xx_x_xxx_x_xx____x____);

            // When the flag is set only the selection is sent; otherwise the full note text is
            // sent and the selection is ignored.
            string sourceText = selectionOnly ? selectedText : noteText;

            // The context is built from the same source text that later forms the user message,
            // and it is awaited before any change is made to the editor.
            string contextText =
            await __x_x_x_xx_x__xxx____xx_(sourceText);

            // This editor call runs only in whole-note mode, and only after the note text has been
            // captured, so the text sent to the model is the text as it stood before the call.
            if (!selectionOnly)
            {
                editor.___xxx___x__x___xxxx__();
            }

            if (_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx.____xx___xx_x_xxx___xx__.__xx_x___xxx_____x___xx(_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___))
            {
                _xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx.__xxxxxx___x_xx__x_x((Ixlerio.____xx_x_xxxx_x_xxx__x_)1);
            }

            // The fixed pieces are concatenated in order with the context text placed between
            // them, so reordering the terms changes where the context lands in the prompt.
            string systemPrompt =
                DecodeString("\u008D´\u0097É\u0091\u0085\u009B&lz;CZC^M1-=.A\u001C\u0007\u0017\t¤ã÷õÐÔ\u008EÀÏ¦¸¢ø\u00AD\u0083\u009E\u0080\u0089viemmC\rUU&i\"28\u000C\u0002\u0016ZâçáâøÊß\u0092Ð®çº½¹\u008A\u0098Ñ\u0095aueqsTD\u0011VP2('{\u0004\u0006\u0002W\u0013äôú÷ÔÅ\u008FÕÑ¥¹»\u00AD\u0099ËÎ\u0096\u0093ln`|NDK\u0019\u001C\"$5x3\t\n\u001D\u0018ãå°ñòÊÛ\u009D\u009A\u0098§º¤ý\u0083\u0084\u0093\u0095!a|6iK\u000BFK!)=33\u0011\u0007Q\u001C\u0016õçûòÌÝÕÓ\u009E¬¢µµ\u0093\u0085\u008E\u0082\u0094jb3sO\\@\u0016\\d8?6\u000F\u0013\u0006Y\\àåùýìÏÛÑ\u009B¬¨¢¥¿\u0091\u0085\u0085\u009F,)TX>kcg\u001A--.=}\u0010\u0003\u0017Yðõáøì×\u008AÞÊ\u009F¡¸½¿\u0087\u0085\u0099\u0099\u009Bu-`sC]\u0010NQ0k%?A\n\n\u0013\u0013¤ûàöÖÎÊÐØã½¸¬·Æ\u0099\u009BÛwbt8jUHF\u0015H", "")
                + DecodeString("Q®§\u009B", "")
                + DecodeString(",\u001Eõæ®»ðÌÖÞÐ\u00A0ì§²\u0084È\u009B\u0093\u0085q,gr@\\\u000FBU!k'*\u0005\u0015N\u0005\u000EìüøüúÕ\u008DÍÔ·é§¾ª\u008DÌ\u0087\u0095\"l~\u007F\u007FKOV\u001A(<<v>\u0008\n\0\u0010ôþ¢µÿÌÂÔÊÚ¨®±÷Â\u0088\u009E\u0093ÞjbsrAH\\\u0017X)#$tA%\u000E\u001F\u0013ðêû÷\u0080ÓÆÐ\u009C¬¸¸¿¶\u0088\u008C\u0098ÛjdwwmKL@R-'p5+\u0011L\u0003\u0008äûêøé\u0084ÂÆ\u0099©©î´ü\u008E\u008B\u009F\u0096eu.atB^\u0011JZ')'{\u0011\u000C\u0011\u001A\u0012àÿàöØ\u0086¥", "aè\u008A£(*WÇ®")
                + DecodeString("", "ÝÓ5»Eq¬")
                + DecodeString("åÜÙÓÛ©¥½¿\u0092Òå", "")
                + DecodeString("", "Òfþé")
                + contextText
                + DecodeString("", "fKã.")
                + DecodeString("çüõÕ", "")
                + DecodeString("", "")
                + DecodeString("\u0018\u001C\u001694x+\u000E\u0008TX¢êøöìÄÏÇß³è©¹±\u0088\u0084\u0085\u009Ce(mo=E\u000BAI!$+u(\u000CJ\u0015\u001D\u0011éùñ»Ã\u0089øÒß¡¥½½ÍÈ\u0098\u009E\u0098wi39\u0001_@CQ k <\u0010\u0015\u000B\u0006\u0019íþ±ùñ\u0086\u0091Ü\u008AüåðôýÅ\u009B\u009C\u008Fnm0e{U^VI$&;v<\nKN\u0011²¹®ôòÇ\u008AÂ×\u009F©£úÑ", "Wt´´\u009Ch©\u009Dê[")
                + DecodeString("ÇÑ\u00ADsb.atF\n\u001B\u0018\\.,&:\u0001\u001D\u0015\u0005^ããÿöÎßÊÒ\u009D¦²ò¸À\u0094\u009E\u0094\u009Fa+tvR\u0007[[S1.4*:\u0002M\u0018\u0012ñýã¹\u0094", "R\\\u00075Ì")
                + DecodeString("", "2t|¾û~ùD\u0012C\u00ADk")
                + DecodeString("", "\u0015\u0007i/")
                + DecodeString("ìè\u009A¥¸Ä\u009F\u009A\u008Bdm/~dTCWW3gcxqC\u000C\u001E\n_ç\u00ADüôÐÀÊØÐ±\u00AD¿ú\u0093\u009D\u0083\u0093Ó\u000F", "Û\u0011Ð\u0004¼À*Hqb¹/")
                + DecodeString("\u0084\u0090âÍ\u00A0ì§²\u0084ÈÑÖ\u009Emma{B\\JD\u001D\"$>5\u000F\u0010\u000B\u0011\\áó±ù¿ÕÝÕØ§é¶¸¬Å\u008E\u009F\u0095ababqQI@\u0014K", "¯\u00A0Ñ\u0087\u000B")
                + DecodeString("\\X,óÿæô×ÇÔ\u0097ßå»¼¨\u0085È\u0098\u009F\u0089m,r:QIFD\u001D+-rs@\u0004\u0006\u0014\u000EâéåýíÕ\u008DÒÔ°é¹£¿\u0089\u0085\u0090Úvlhc2\u0005_FY)h.%}N\u0002\u0006\u0018ìîí¿²©", "8®\u0002\u0088ì4Ö!å")
                + DecodeString("eo\u0005(\u0016\u0019\u001D\u000Cîã®ô¼ÔÅÃÜ\u009F±¤\u00A0³Â\u0088Ð\u0087\u009Fo\u007F4tD\tD@Qefs9\t\t\u001D\u0017\u001Eðîàê\u0080ÁÁÇ\u009C¡¥½¼ÿ\u0092\u0088\u008C\u008F/*bm|N\rUHbcz51\t\u0008YP¯\u0082", "!)\u00ADP\u0099×Y\u009D")
                + DecodeString("t@4\u001B\u0007\u000Eìÿÿü¿Ç\u008DÃÔ°\u00ADð\u00A0·\u0091\u0084Ó\u009B\"yq~l\u0005CU\u001A5 =38DAR\u001Aèæüôÿ×ÏÃË\u009F\u00A0¢¦û\u008B\u009D\u0091\u009B\u0097edn~F\tRXR!l'?\u0019\u001CCV\u000Eñèú¹ÁÔ\u008E\u009F\u0096é£¥¹³\u008F\u008EÔ\u009Amn1zpJI\u001E\u0011hgZ", "")
                + DecodeString("\"6NQY@V5)*u=C\u001D\u001E\n\u001B¦úýïÊ\u0089Ñ\u0097Î¤¥¡ú\u008E\u008EÏ\u0096ÝgmpqUAL]\u001D'#3+\u0001\u0004\u001A\u0010\u000Eðª÷÷í\u0086ÄÚ×«§µ÷½\u008A\u0088\u0096Ö\"zetv\u0005M@\u001A!<'?.D\u0002\u0001YééâüòÆ\u008AÒ×Û£\u00ADúÑ", "-ñ\u000Eá")
                + DecodeString("\u0015\u001F\0\"&{\u0001\u0006\u0014\u0012^çàüùÊÛ\u0083\u0096Í±¿ò\u00AD\u0088\u0095\u008B\u0090Üd+pxCLZ\\_(j20>\u0014\u000C\u0017\u000Fçûã·ñË\u008CÇÒ¤¡½ö²\u0093\u0085Ò\u0095hfj6|FDD\\`3&0|\u0013\u000B\u0003\u0019\u0018ôìäó\u008E\u0089ÄßÛå¯¼´\u0095\u008D\u0081\u0082Ýqc3iTZ]YH*/r0\u000EG\u000FU\u001Fìîô¸ýÊÂ×Ðâ¦¾÷ª\u008D\u0089Ó\u0096kgu7|@@\\Mmh;>8\nK\u0006\u0011òâëµñÌØÔ\u0098ßæ¯µ¸\u0089\u009D\u0099\u0094\u0095&n|zPHSC[7?s5\u000FH\u001B\u001E\u0018íù²ö×É\u008EÙÕ\u00AD¯ñºº\u008A\u0082\u0083Ûwbt8|IC@^,=p#1E\u001F\u0006\u0008óçúøù\u0084ÂÜ\u0099¡ç\u00ADº¸\u0086Ê\u0093\u0094ode;\u0016", "");

            // The user message is a fixed prefix followed by the raw source text.
            string userMessage = DecodeString("", "=\u009Cæ\u000CäV\u001F3â") + sourceText;
            // A fixed temperature of 0.7 is sent with every request; the user settings do not
            // change it.
            float temperature = 0.7f;

            // When the setting equals enum value 1 the library's Gpt_4o constant is used; any
            // other value is passed to a helper that returns the model name.
            string model
            = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x____xx_x___x_x___ == (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__xx_x___xx____x_x_x_)1
            ? OpenAI.ObjectModels.Models.Gpt_4o
            : _xxxx__xx_x_x__xxx_____x.__xx__x_x_xxx__xx_xxx_(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x____xx_x___x_x___);

            // Streaming runs on a thread-pool task so the awaited enumeration does not occupy the
            // caller's context; the outer await finishes once every chunk has been read and
            // posted.
            await Task.Run(async () =>
            {
                await foreach (var chunk in _xxxx__xx_x_x__xxx_____x.___x_____xxxx___x__x_xx_(systemPrompt, userMessage, temperature, model))
                {
                    // A chunk that arrives after cancellation is dropped and the exception leaves
                    // the loop; chunks posted earlier stay in the editor.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Post queues work without waiting, so editor updates run on the captured
                    // context in the order the chunks arrived, possibly after the task has already
                    // completed.
                    syncContext.Post(_ =>
                    {
                        // The handled result is discarded; each chunk is passed with true and
                        // nothing later depends on whether the editor accepted it.
                        editor.__xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx(chunk, out bool handled, true);
                    }, null);
                }
            });
        }
    }
}
