/*
 * Adds an editor action that streams a text model's reply into the current note. The static
 * members on this class only report availability, two labels and a decoded constant, using a local
 * string decoder. Running the action follows a fixed order: read the selection or the whole note,
 * detect its language, move the caret, insert a decoded opening string, build prompts with the
 * language and source text inside, then stream model chunks into the editor. Each chunk is posted
 * back through the supplied SynchronizationContext, so edits leave the background task through
 * that context.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using OpenAI.ObjectModels;
using OpenAI.ObjectModels.RequestModels;
using WelreLio._xxx_x_x_____xx____x__x.___x_xxxx_xx__x_xx__xx;
using WelreLio.Search;
using WelreLio.Sys;

namespace WelreLio._xxx_x_x_____xx____x__x.___x_xxxx_xx__x_xx__xx
{
    [_xx_x____xxxxxx__x_xxx__("Notes.Complete")]
    public class NotesCompleteAction : __xxx__x_xxxxxx___
    {
        /// <summary>
        /// The action is offered only when the base check passes and the text fetched for the
        /// static object's current item is not null, empty or only whitespace, so an empty note
        /// never reaches the model.
        /// </summary>
        public override bool ___xx_x_x___x___x__xxx_x(_xx___xx_xxxx____x_x context)
        {
            return base.___xx_x_x___x___x__xxx_x(context) &&
                   !String.IsNullOrWhiteSpace(_x___x___x__xxxx_x_x__._x__x___xxx_x__x____x_._xx_xxx_xxxxx_xx___x__xx(
                       _____x__xx_xx__xxxxx.___x_x_xx_x_x__x_xx_xx__.___xx_xxx_xx_x____xxx_));
        }

        /// <summary>
        /// Picks one of two decoded labels using the same flag that the run method reads as
        /// hasSelection. Both go through the same formatter with acceptable: false, so only the
        /// text differs.
        /// </summary>
        public override string __x_x_x__xx_x___xxx_x_x(_xx___xx_xxxx____x_x context)
        {
            if (!_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x)
                return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                    DecodeString("ºnebws@\u0005|V4\"={\u001F\u000C\u0007\u0001\u0014\u001AòèÚôÖÌ", "ÌÃ\u0094Ô\u0005"),
                    acceptable: false);
            return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                DecodeString("x-$=60\u0001B=\u0015õíü¸ÞËÆÂÕ¥³«\u0086¹\u008F\u008F\u0092\u008Cih`", "±×\u00810\r\u0008¶ýJÑG"),
                acceptable: false);
        }

        /// <summary>
        /// Works like the label above but passes an extra 1 to the formatter. The selection flag
        /// again chooses between two decoded strings.
        /// </summary>
        public override string __xxx_x____x__xx_xx__x_(_xx___xx_xxxx____x_x context)
        {
            if (!_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x)
            {
                return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                    DecodeString("ûÐ«\u00A0µµ\u0086Ç¾\u0098\u008Ac~:XMD@[[1)\u001D5\u0015\r", ""),
                    1, acceptable: false);
            }
            return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                DecodeString("ò×Ò«¬º¿Ì§\u009F\u0083\u009Bu#WtOY\\RJ \u001F66\u0004\u000B\u001B\u001F\u0012ê", ""),
                1, acceptable: false);
        }

        /// <summary>
        /// Returns a fixed decoded string each time it is read; nothing is cached.
        /// </summary>
        public override string _xxx____xxxxx__x__xxx_x
        {
            get
            {
                return DecodeString("x-$=60\u0001B=\u0015õíü¸ÞËÆÂÕ¥³«\u009B³\u0097\u008F",
                    "M\u0010\u0081\\ð");
            }
        }

        /// <summary>
        /// Hands the editor to the base helper with a null second argument and this class's member,
        /// and adds no logic of its own.
        /// </summary>
        public override void _xx___xxx_xxx_xx_x__x_xx(__x____xx__xxxx___xxx_x_ editor)
        {
            _____x_xxxxx_xx_x_xx___x(editor, null, ____xx_xxx_x_______xxxxx);
        }


        /// <summary>
        /// Applies a reversible XOR: each character is XORed with a mask built from the key and its
        /// index. Running the method again with the same key restores the input. The mask is always
        /// below 255, so only the low eight bits of each character can change.
        /// </summary>
        static String DecodeString(string text, string key)
        {
            // Only the first four key characters are read. Their codes are summed, and the char
            // cast wraps that sum modulo 65536.
            char seed = (char) (key[0] + key[1] +
                                key[2] + key[3]);
            char[] chars = text.ToCharArray();
            // The mask is (seed + 7·index) % 255. For a seed of 300, indexes 0, 1 and 2 give masks
            // 45, 52 and 59.
            for (int index = 0; index < chars.Length;
                 index++)
                chars[index] =
                    (char) (chars[index] ^
                            (seed + index * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Runs the completion. Selection state, source text and language are all read before the
        /// editor is changed. Streaming happens inside Task.Run, and each chunk's insert is posted
        /// to syncContext. If cancellation is requested, an OperationCanceledException reaches the
        /// caller, but chunks already posted may still be inserted.
        /// </summary>
        protected override async Task __xxx_xx_x_____xxxxx_x(__x____xx__xxxx___xxx_x_ editor,
            String input, CancellationToken cancellationToken,
            SynchronizationContext syncContext,
            WelreLio.garvabex.____xx_x_x___xx___xx_ state = null)
        {
            Ixlerio._x_x_xxxx______xx___x__x._xx___x__x___x_xxx_xx_ noteInfo =
                editor._xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx;
            Boolean hasSelection =
                editor._xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x;
            String selectedText =
                editor._xx_x_x_x__x_xxx__x__.___xxx__x_x___xx_xx__x.______x__x_x__xx_xx_____(
                    noteInfo._xxx__x_x_xxxxx_x_____xx,
                    noteInfo._x__xx_xxxxxx__x_x_x_xxx, override_value: false);
            String noteText =
                editor._x__x___xxx_x__x____x_._xx_xxx_xxxxx_xx___x__xx(
                    editor.___xx_xxx_xx_x____xxx_);
            String sourceText =
                hasSelection ? selectedText : noteText;
            // Language detection runs on the exact text that is sent later. Its result is placed
            // in the middle of the user prompt.
            String language = await _____xx_xx__________xx(sourceText);

            Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx targetId;
            // With a selection, output goes at the selection's end id. Without one, an editor
            // method runs first and the id is then read from the static info object.
            if (hasSelection)
            {
                targetId = noteInfo._x__xx_xxxxxx__x_x_x_xxx;
            }
            else
            {
                editor.__xx_xxx_x_x__xxxx_x_xx_();
                targetId =
                    _____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx;
            }

            // Both range ends are set to the same id, which collapses the range to an insertion
            // point at the target.
            editor._xx_x_x_x__x_xxx__x__._xxx__x___xxx_xxx_xxx_x_(targetId,
                targetId, add_stream: false);
            bool inserted;
            // Inserts a decoded opening string before any model output, using the same stream flag
            // as the chunks. The inserted result is not read afterwards.
            editor._xx_x_x_x__x_xxx__x__._xx_x_x_______xxxxxx_xx_(DecodeString("¸³",
                "mÅ\u0002}\u000420"), out inserted, add_stream: true);

            // Builds the system prompt from a single decoded constant.
            String systemPrompt = DecodeString(
                "\u008D´\u0097É\u0098\u0096\u0088c-u;IGQTUe*<(A\u0006\u000E\u0002\u0008öêþõÙ\u0087ÍÚÑ³¦´¬¶\u0088\u008AÔ\u009Amn1}gVLZ_+'7w1\u000BL\u001A\u0014âçâæñÁß×\u0099£¨\u00A0¡¹\u008D\u009Eß",
                "\u0014\u001D¾ä\u00A09ª¡");
            // Builds the user prompt as decoded fixed parts with the detected language in the
            // middle and the source text always last.
            String userPrompt = DecodeString(
                                    ")åøù£\u0080óÆÐ\u009C¥¥½´°\u0091\u0084\u009A\u009C#i~vkCC@\u001B#9 2?\u0017\u001FS\u000Eî¨íó½ÍÅÑÖ\u00AD·¢°¨\u0086Ê\u009E\u008A t{v\u007FJDRL\u0011f\u001D8>\u0003\u001A\u0015W\u001DêáãöÄÜÊ\u0096Ò¶ë·¡\u0090\u0086\u0080\u0091Üq{}w\0NZ\u0019\u001C!/611\u0008\u0004\u001A\u001C¢þøòìÀ\u008CÇÒ¤è»³¥\u0090Ë\u009E\u009C`~je=KMT\u0015`&=u5\u0005J\u0008\u0017\n¡ÿñ»ÁÆÞÃ×«¹º´\u0086È\u009B\u009E\u0098%casFAAWQd?:6\u0015\0\u0006\u0001\\êä±ù¿ÑÌÍ\u009B¶¡±£þ\u0083\u0089\u0096\u0096q)sxv@^VT5h.89D\u0005\u0013\rõõïù°\u0083ÝÙÑÓ£í§¯\u0083\u0090\u0099\u0099\u0099&yfnG\tDX\u001E1$6z\u0008\u0006\u0006\u0002\u0014åç²úÏÉÚÐÄ·äÛ",
                                    "Èä\u008AE[¦ê")
                                + DecodeString("", "c¾^-yp¤@+»")
                                + DecodeString("Byz~DDFXX7qX", "\u000Cd7]\u0080\u0089}Ó^")
                                + DecodeString(
                                    "rF4\u001B\u000E¢äåäê\u0085ÞÖÉ±§¡²ý\u0081\u0093\u0091\u0095t{f`xHR\u0012P.g:=9C\n",
                                    "ÃãLkBô")
                                + language
                                + DecodeString("\u000CS\u0016àæèãüÃÎ\u009C³", "")
                                + DecodeString(
                                    ")+QvNSG[I&j&*6\u0012\u0004\u001A\u001C¢þøòìÀ\u008CÇÒ¤è»³¥\u0090Ë\u009E\u009C`~je=KMT\u0015`4!u(\u000B\u000B\u0005X\u000Bîè´ôÐÀ×ÞÐ¤\u00A0ó®\u0084\u0090\u009BÖ\u009Bicdi\u0001[BYR0#> @\u000E\0\u0001\u0013£óþíí\u0086ÈÌË£§´²ºÅ\u0098\u0096\u0082v'\u001A",
                                    "1\u0088/\u001BS\u0084©")
                                + DecodeString(
                                    "5?bB\u0014U-=p%;\u0015\t\u0012\u000E¡éáïéÌÂÜÞà³¦´¨Ã\u008B\u0081\u0088ef|f<JD\u0011LW#m'4\u0017\u001B\u0013\u0012^ñéëî\u008F¢",
                                    "õ\u008Ak,")
                                + DecodeString("", "ùêþ¿ºúv\u0002MÍ")
                                + DecodeString("¹mgdrpQ\u000CUU3h\u000C90\u0014\u0007\u0017\réèà¯\u0096©",
                                    "ÀÍ\u001EN0¿Púô½dvË")
                                + sourceText;
            float temperature = 0.7f;
            // When the setting equals enum value 1, the model is fixed to Models.Gpt_4. Any other
            // value is mapped through the lookup method.
            String model =
                __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__xx____xxx_x_xx_xxx__x ==
                (WelreLio.garvabex._x____x___x__x__xx_xx__._x__xxx__x_x_xxx_x_x_x_x)1
                    ? Models.Gpt_4
                    : ___xxx_xx__xxxxxxxxxxxx_._xxx___xxx_x_____xx_x_(__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.
                        __xx____xxx_x_xx_xxx__x);

            // The streaming loop runs off the calling context. Editor changes are sent back
            // through syncContext.Post rather than made directly.
            await Task.Run((async () =>
            {
                await foreach (var chunk in ___xxx_xx__xxxxxxxxxxxx_._x__xxxx_xx__xxxxx__xxxx(
                                   systemPrompt, userPrompt,
                                   temperature,
                                   model))
                {
                    // Cancellation is checked once per received chunk, so a stream that has
                    // stalled is not interrupted until its next chunk arrives.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post is asynchronous: the loop does not wait for a chunk's insert to finish
                    // before taking the next chunk.
                    syncContext.Post((_ =>
                    {
                        editor._xx_x_x_x__x_xxx__x__._xx_x_x_______xxxxxx_xx_(
                            chunk, out _, add_stream: true);
                    }), null);
                }
            }));
        }
    }
}
