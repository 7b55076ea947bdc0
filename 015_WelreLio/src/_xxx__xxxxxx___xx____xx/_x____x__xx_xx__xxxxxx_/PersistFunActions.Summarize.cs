/*
 * Sends a note's text, or only the selected part of it, to a chat model and streams the reply into
 * the editor at a chosen position. The availability check passes only when the base check passes
 * and the current note holds non-blank text. The display text methods pick their resource key from
 * the selection flag. The run method reads the source text, derives content from it, builds both
 * prompts, places the caret, writes an opening marker, streams each reply chunk onto the caller's
 * synchronization context, and writes a closing marker. Display strings and prompt pieces are
 * stored encoded and pass through Decode.
 */
using System;
using System.Threading;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using OpenAI.ObjectModels;
using WelreLio._x_xxx__xx_xxx___;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_
{
    [__xxx_xx_x__x______x_("Notes.Summarize")]
    public class _____xxx__x_xx___x_xx : _x__x__xx_xx___xxxxxxxx
    {
        /// <summary>
        /// Short-circuits on the base check, so the note text is read only when that check passes;
        /// a note holding only whitespace disables the action.
        /// </summary>
        public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            return !base.__x_xxx_____xx__xx_xx(context)
                ? false
                : !string.IsNullOrWhiteSpace(
                    _x_xxxxx___xx_xxx_xx_._xxx__xxx____xx__xxxxxxx._xx_xx____xx_x_______x(
                        _x_x_x__xx__xxx___x_xx__._x___xx_x_x_xx_xxxx__x__.____xxx__xx__xx___xx__x));
        }

        public override string ___xxx__xx__(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            // Reads the same static selection flag that the run method uses, so the shown text
            // matches the branch the run will take.
            if (!_x_x_x__xx__xxx___x_xx__
                    ._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xxx_x_x__xxxxx___xx__)
            {
                // Both branches look up their key with index 0 and false; only the encoded key
                // differs.
                return _xx___x_xx__x__xx_xxxxx_
                    .GetText(
                        Decode(
                            "ÕòÉÆÓ×¤é\u0080º¨\u0086\u0099ß«ujctnJPTvP2(",
                            "zfFoG\u0003-#"), 0, false);
            }

            return _xx___x_xx__x__xx_xxxxx_
                .GetText(
                    Decode(
                        "",
                        "J0F*$\u0001"), 0, false);
        }

        public override string __xx_x__x__xxxx___xx___(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            if (!_x_x_x__xx__xxx___x_xx__
                    ._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xxx_x_x__xxxxx___xx__)
            {
                // Same selection test as above, but the lookup uses index 1 rather than 0.
                return _xx___x_xx__x__xx_xxxxx_
                    .GetText(
                        Decode(
                            "XMD]VP!b\u001D5\u0015\r\u001CX.ñæÿøÒÎÔÐò¬¾´",
                            "N\u009D7÷?b"), 1, false);
            }

            return _xx___x_xx__x__xx_xxxxx_
                .GetText(
                    Decode(
                        "Af}z\u007FKH\u001Dt.<*%s7\u001E\u001F\u0014áõçïùðÏÝÝÜ²¤»µ",
                        "üù~\u008C9Ìou^\u001A"), 1, false);
        }

        public override string _xx_xxx__x_xxx__xxx_xxxx
        {
            get { return Decode("ÈýôÍÆÀÑ\u0092\u008D¥¥½¬È¾\u0081\u0096nkcqeCc[O'", ""); }
        }

        /// <summary>
        /// Reverses a position-dependent XOR: the seed is the sum of the key's first four
        /// characters, so the key needs at least four characters. Each character is XORed with
        /// (seed + 7*i) % 255, computed before the XOR because % binds tighter than ^. For example,
        /// with a seed of 300, the character at index 2 is XORed with (300 + 14) % 255 = 59.
        /// Applying the same key again restores the input.
        /// </summary>
        private static string Decode(string value,
            string key)
        {
            // The sum is cast to char, so it wraps at 65536 before the modulo is taken.
            var seed = (char)(key[0] + key[1] + key[2] +
                              key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public override void _x_x_xx_xxx_xx_x__x__(_x_xxx__x_x_xx_x____x__x context)
        {
            // Passes the context, a null input and this class's stored value on to the inherited
            // helper.
            _xxxxxxxx_x_xx_xxx(context, null, ________xx_x_x_xxx____xx);
        }

        protected override async System.Threading.Tasks.Task _____x_xx_____x_xxx__x(
            _x_xxx__x_x_xx_x____x__x context, string input,
            CancellationToken cancellationToken, SynchronizationContext synchronizationContext,
            _xxx__x_x_x__x_xx__x_x_x callback = null)
        {
            // The selection and the flag are read once, before any await, so later edits to the
            // editor do not change which text is sent.
            __x_x_xxxx___x_xx____xxx selection = context._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x;
            bool hasSelection = context._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xxx_x_x__xxxxx___xx__;
            // Extracts the text between the selection's two positions; it is computed even when
            // hasSelection is false, but then it is not used.
            string selectedText = context._xxx___x_x____x____x_xx_.___x_x_x_x_x_xxx__xxx_xx.__xxxx_xxx___x____xx_x(selection._xx_x_x_xx_xx_x___xx_, selection._x_xxx__xx___xxxx__x__x, false);
            string noteText = context._xxx__xxx____xx__xxxxxxx._xx_xx____xx_x_______x(context.____xxx__xx__xx___xx__x);
            // With a selection, only the selected text is sent and used for the derived content;
            // otherwise the whole current note is.
            string sourceText = hasSelection ? selectedText : noteText;
            var content = await _xx__x__x___x_xx_xx_xxx(sourceText);

            __xx_x____xxxxxx_xx___x_ targetId;
            if (hasSelection)
            {
                targetId = selection._x_xxx__xx___xxxx__x__x;
            }
            else
            {
                // Runs before the target is read, so the position taken on the next line reflects
                // the state this call leaves.
                context._xxx_xx_xxx__x_xxxxxxx();
                // Without a selection, the target is the second position of the selection read
                // through the static accessor, not the one captured from the context earlier.
                targetId = _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x;
            }

            // The system prompt joins many decoded pieces in a fixed order, with the derived
            // content inserted twice between them; reordering the pieces changes the prompt text.
            string systemPrompt = Decode("\u001E! |\u0002\u0018\u0014X\u001Eè\u00ADõèÑÀÃÃß«¸ó®\u0089\u0089\u009BÖ\u0095``ci\u0001]\\SO7k!,\r\n\u000F\u0007\u0015ùï±ì÷ÃÄÆ\u009B¯¨¢¼º\u008A\u009B\u009DÚlfdrm\u000B\u000Cwua\u0006\0\u0002}\u0008\u000E\u0013\u0012\u00A0óæð¼ÓØÞÕÏ²í»©Â\u008E\u0085\u009E\u009Aca}uGZ\u0010CV$8s#\u000E\u001DH\0\u0018¤é÷üÎ\u0087ÞÇÓµ£µ½»Æ\u009A\u009D\u008Fk*ew?REQ\u001B7:5%po",
                "±ï*{!¿Ç?\u0015±") + Decode("", "àEL8\u008F") + Decode(
                "|NEV~k\0<\u0001\u0003N\u0001\u0014æªåýçÒ\u008DÀÓ£½ð£¶\u0080Ì\u0086\u0089g{0glJZZ^$;o/2\u0011K\u0005\u0010ôï¢µèËÏß\u0098Ï´¢°®\u0081\u008CÐ\u0096ÞebzxKZU\u0017M0!>;\u0013\u0011O\u0001\u0014ðã²ÔÁÕÅÑÓ´¤ñ¾°\u0094\u0080\u0095\u008Fwc\u007F\u007F?OC\u0014O*,p11\t\0\u001C\rèæè¶ñÅÅÕÌ¡\u00A0«ïü",
                "\r\u0095R3\u0090Y") + content + Decode("ëÆ", "$\u000Ej)X\u001C´") + Decode(
                "", "ØÛÖ\u009D´sØ\u0093êËôÝ") + Decode("", "\u0096â{Xô\u0002÷l÷") +
                                  Decode("", "ö\u009Bò;Øl'ì^µ") + content +
                                  Decode("\u0098 ko{{VKV]\u0011L", "") + Decode(
                                      "",
                                      "`Èú\u009C×u") +
                                  Decode("", "") + Decode(
                                      "\0?\",0\u000BM\u0019\u001AðâôøéË\u008CÁÏ\u00AD\u00AD¼ì×",
                                      "\u00037ë\u001D¥'Qy-T·yöu") + Decode(
                                      "ÏÉ¥\u0084\u009B&y|~\u0002\n\u0010TV$>29\u0015\r\u001DV\u001Bëçþö×ÂÊ\u0095Þºê°ø¬\u0096\u008C\u0097\u009E#~~8{CC[O'i1w\u0016\0\r\u0017\u0013ïï£¶êÌÎÀÜàäî¢³\u0096\u0086\u0095Ørb~gyPO_L\u001F'#tg\nXN[^¦¯³íÎÝÃÒ\u009D¶®¢«\u0085\u0094\u008B\u009B\u0088$j|9\u001CO\u001C\u000B\u001C\"$5x,\tM\u001B\u0015¬\u0083",
                                      "") + Decode("", "bI6çMÑ\\èÂ") + Decode(
                                      "ÆÒ¬rm/buA\u000B\u001F\u0019#//'=\0\u001E\u0014\n_àâø÷ÍÞÕÓ\u009E§µó»Á\u009B\u009F\u0097\u009E`,uuS\u0008L^X' 06\u0018G\u0002\u001C\u000F÷ù¿\u0092",
                                      "®0h¤Ê1¶¼") + Decode("", "¸PI¹\n¨&m\u0001ï\u00AD²H\u009B") +
                                  Decode(
                                      "fr\u000C\u0013\u0002N\u0001\u0014ñïô¸÷ßÝÜÞ¬ºðúóÈÌ\u0095\u0095p)q7vJ^Z@.&;71D\u0019\u0007\u0015å©\u0084",
                                      "vQt\u000F\u0080éw\tø§") + Decode(
                                      "3\u0005y@_a<'3}ZK\u0011\u0011áõïöèÆØ\u0091ÞÐª¡»¬\u0087\u008DÐ\u0095\u0087&l4hRHSR\u001E##!z\u0003\u0004\0\u0015\u0016õþýíÅÔ\u0080¿",
                                      "0üO¡WptNÒÕèx") + Decode(
                                      "$0DkW^\\O/,o7}\u0013\u0004\0\u001D\u00A0ðçáô\u0083Ë\u0091ÈÞ¯¿ô´\u0084ÉÚ×\u009DnlfzA]UEMe*<(A\u0001\u001B\u0017\u0011íè²íÅßÚ\u0099\u009C°¿²°ÿ\u0087\u009EÔÑj~ptvE\u0007\u001A1",
                                      "\u000CP>n¡÷Ø9") + Decode(
                                      "?9sR\\GS6$5x>F\u001A\u001B\tæ©çþêÍ\u008CÒ\u009A±©¦¤ý\u008B\u008DÒ\u008Dvg/<=GCSK!$:0.\u0010J\u0017\u0017\r¦ïû÷Æ\u0089ÄÒÆ±àó©\u0094\u008B\u0087Ö\u009Cv,90CGCR\u0017neX",
                                      "") + Decode(
                                      "pD8\u0007\u000Bòèûûø\u0083Ë\u0091ÏÐ´©ô¬\u008B\u009D\u0098×\u009F&}urP\t_Q\u001E1$!?\u0004HEV\u001EìêàøÃÓËÇÏã¬¾ªÿ\u008F\u0099\u0095\u0097jixbzB\rVT.-p#;\u001D\u0018_Zòýìþ½ÅØ\u0092\u0093êí§¡½\u008F\u0083\u0092Øaij5~LFU\u0012\u0015lc^",
                                      "sq~ù\u0091Ö\u0098A") + Decode(
                                      "vB:\u0005\u0005\u000Cêùýþ\u0081É\u008FÁÒ¶¯ò®\u0089\u0093\u0086Õ\u009D${spR\u0007AS\u001C#j39<\r\u0019\u001D\u0018é©óÿÿ×ÍÐÎ¤º¼ö»\u008B\u0099Ò\u0090odfxx\u0004H]]%kn&)\0\u0002Q\u0019\u000C¦íàóËÚ\u0090ÞÍå¥½¶\u0088\u0086\u008AÖ\u009Ejhvz\u000F\"",
                                      "ÕF[ãDº©nlÅ") + Decode(
                                      "U_Àâæ»ÁÆÔÒ\u009E§\u00A0¼¹\u008A\u009BÃÖ\u008Dpx3nIZJS\u001D$k08\u0003\u000C\u001A\u001C\u001FèªòðþÔÌ×Ï§»£÷±\u008BÌ\u0087\u0092g`b7qRB\u0013V(&*v<\u0006\u0004\u0004\u001C\u00A0óæð¼ÓËÃÙØ´¬¤³ÎÉ\u0084\u009F\u009B&n{uVL^C\u001E1#s)\u0014\u001A\u001D\u0019\u0008êï²ðÎ\u0087Ï\u0095ß¬®´ø½\u008A\u0082\u0097\u0090#e\u007F8kNH\u0014W+'5w<\0\0\u001C\r\u00AD¨ûþøÊ\u008BÆÑ²¢«õ±\u008C\u0098\u0094Ø`'lt\u007FH^X[Tf.<:\u0010\u0008\u0013\u0003\u001B÷ÿ³õÏ\u0088ÛÞØ\u00AD¹ò¶\u0097\u0089Î\u0099\u0095jn2{EKAB\u001C7\"4x<\t\u0003\0\u001Eìý°ãñ\u0085ßÆÈ³§º¸¹Ä\u0082\u009CÙ`(lyyA\u000BPU/$%{V",
                                      "xL<wºgf[ë");

            // The user prompt is a decoded prefix followed by the same source text that produced
            // the content.
            var userPrompt = Decode("", "ø/ ;ð\u0095ô¾$") + sourceText;

            // The sampling temperature is fixed at 0.7 and is not read from configuration.
            float temperature = 0.7f;
            // When the configured provider equals the OpenAI value, the GPT-4o model from the
            // OpenAI object model is used; for any other provider, the helper maps the provider
            // value to a model name.
            var model =
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x____xx_x_xxx___x_x_ ==
                _xxx_x_x_xxx_xxxxxxxx_x_.__xxx____x__x_xxxxx__x_x.OpenAI
                    ? Models.Gpt_4o
                    : _x_x_xx_x_xx_x__x_xx_x_x._xx_xx____x__x___xx_xx__(__x__x_xx__x_x_xx___x_x
                        ._x_x_xxxx_xx_____xx___._x____xx_x_xxx___x_x_);

            // Passes targetId as both arguments, so the following insertions start at that one
            // position.
            context._xxx___x_x____x____x_xx_._x_xxx__xxx__xx__xxxx_x(targetId, targetId, false);
            bool inserted;

            // Writes an opening marker before streaming starts; its result flag is kept in
            // inserted.
            context._xxx___x_x____x____x_xx_._x__x_xxx_x__x___x_x_x_x(Decode("ÑèÄÝÚô\u000C", "Oy÷\u001B,§u\u0093\u0019g"), out inserted, true);

            // Enumerates the stream on a thread-pool thread so the caller is not blocked, while
            // every edit is marshalled back through synchronizationContext.
            await System.Threading.Tasks.Task.Run(async () =>
            {
                await foreach (var chunk in _x_x_xx_x_xx_x__x_xx_x_x._x_x_x___xx_____x_xx_x_x(
                                   systemPrompt,
                                   userPrompt, temperature, model))
                {
                    // Cancellation is checked once per received chunk; the exception leaves the
                    // Task.Run and the outer await, so the closing marker is then not written.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the insertion without waiting for it, and each chunk is inserted
                    // in its own callback; the discard drops that call's result flag.
                    synchronizationContext.Post(_ =>
                    {
                        context._xxx___x_x____x____x_xx_._x__x_xxx_x__x___x_x_x_x(chunk, out _, true);
                    }, null);
                }
            });

            // Writes the closing marker after the whole stream has been read; it reuses inserted
            // and overwrites the opening call's value.
            context._xxx___x_x____x____x_xx_._x__x_xxx_x__x___x_x_x_x(Decode("Ü×ÉÆßó", ""), out inserted, true);
        }

        public _____xxx__x_xx___x_xx()
        {
        }
    }
}
