/*
 * Runs a note-summarizing command that sends either the selected text or the whole current note to
 * a chat model and streams the reply into the editor. The other overrides supply the texts, the
 * enabled check and the startup behaviour the base class asks for. The run method picks the source
 * text and the insertion point, assembles a prompt and instructions, and writes a header text. It
 * then inserts each streamed chunk through the caller's synchronization context and ends with a
 * trailer text. Every fixed string passes through Decode before use.
 */
using _xxx_____x_____x_x______;
using _xxxxxxx___xxxxx__xx_xxx;
using Ixlerio;
using OpenAI.ObjectModels;
using System.Collections.Concurrent;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx_x__x____x___x___._x_x_x______________x;
using WelreLio.__x_x_x_x__x_x__x_x___.__xx_xx_x___xxx_xx;
using WelreLio._xxxxxx_x__x____x___x___._x_x_xxx_xxx__xx__;
using Xwt;
using static WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__;
using Task = System.Threading.Tasks.Task;
using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
using OpenAI;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
    [______xx_x_xxxxx_x_x_x_("Notes.Summarize")]
    public class SummarizeNoteCommand : _____x__xxx_xx_xx__
    {
        /// <summary>
        /// Enabled only when the base check passes and the text returned for the given reference is
        /// not null, empty or whitespace, so an empty note cannot be summarized.
        /// </summary>
        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ state)
        {
            return base._xxx__x_____xxx__xxxx__(state) && !string.IsNullOrWhiteSpace(___x____x_xxx__x_xxx_xxx._xxx__x_xxx________xx_x.__xxx_x__xxx_x__x_____(__xx____xx_x_xxxx__xx__x._xx_x__x__xxx_x_xx__xx_x.____xx_x_x__xxx____xx));
        }

        /// <summary>
        /// Picks between two texts on a flag read through a static member; the run method reads a
        /// member of the same name to decide whether a selection exists.
        /// </summary>
        public override string _xx___x_x_xxx_x_______xx(_xx_xx___x_xxxxx_xx__x__ state)
        {
            if (!__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_)
            {
                return GetText("an AI key must be configured", 0, false);
            }

            return GetText(Decode("¸lg|yqB\u0003zT6,#y\r\u0010\u0001\u001E\u001BóáõóÎÁÇ×Ú´®¡»", ""), 0, false);
        }

        /// <summary>
        /// Uses the same flag as the method above and passes index 1 to GetText instead of 0.
        /// </summary>
        public override string __x_x____x__xx___xxx_xxx(_xx_xx___x_xxxxx_xx__x__ state)
        {
            if (!__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_)
            {
                return GetText(Decode("DaxqBDU\u0016q)91(L:\u0005\u001A\u0013äþúàÄæÀÂØ", ""), 1, false);
            }

            return GetText("", 1, false);
        }

        public override string _xx___xx_x___xx__x_x_xxx { get { return Decode("àÅÜÕÞ¨©ú\u0095\u008D\u009D\u0095\u0084ÐUxyvC[YM[\u000B#'?", ""); } }

        /// <summary>
        /// Hands the context to the base helper with a null argument, together with a member of
        /// this class.
        /// </summary>
        public override void ___x__xx_x_xxx__x_xxx_xx(____xx__xx_____x_x___xxx context)
        {
            _x_x__x___xxx_x_x__xx_xx(context, null, __xx_x_x___x____xxx__x);
        }

        /// <summary>
        /// Reads the selection state, then awaits a helper on the chosen source text, which must
        /// finish before the prompt can be assembled.
        /// </summary>
        protected override async Task _x_xx_x__x__xx__xx____xx(____xx__xx_____x_x___xxx context, string argument, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext synchronizationContext, Notice progress = null)
        {
            _xx_x_x___x____xxx_x_x_ selection = context.___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx;
            bool hasSelection = context.___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_;

            string selectedText = context.___xxxxx_xxxxx_xxxx_xxx_._xx_xx_x_x___xx__x_._xxx__x___xxx__xx_x_x_(selection._x__x_x___xxx___x_x_x_x_, selection.__x__x_x__xxxx__xx__xx_, false);
            string noteText = context._xxx__x_xxx________xx_x.__xxx_x__xxx_x__x_____(context.____xx_x_x__xxx____xx);
            // With a selection only the selected text is summarized; otherwise the whole note text
            // is used.
            string sourceText = hasSelection ? selectedText : noteText;
            string sources = await __x___x__x__x_xxx__x_xx_(sourceText);
            _xxx_xx__x__xx__xxxx insertAt;
            if (hasSelection)
            {
                // With a selection the output starts at the selection's end, so the selected text
                // stays in place.
                insertAt = selection.__x__x_x__xxxx__xx__xx_;
            }
            else
            {
                // This call runs before the end position is read from the static member, so
                // insertAt reflects whatever state the call leaves behind.
                context._xx____x_x___xx___x();
                insertAt = __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_;
            }
            // The helper's result appears twice in the prompt, each time between decoded fixed
            // pieces.
            string prompt = Decode("", "") + Decode("¿´\u008D\u00AD", "tï£\u008AÒ²\u009Fë\u000Cv¡~") + Decode("µ\u0089\u009C\u009DÇ%^v{E\u0008[^Xd?7!\u0014G\u001A\u001D\u001D÷ªåðú\u0086ØÇÞ°é\u00A0¥±\u0093\u0085\u0097\u009Fq)ixk\u0005[ZN)do\"5\u0001\u0005R\tòèêàÿÆ\u008AÐ\u0098Ü©£·²\u0091\u008CÐ\u0084\u008Bk`ui[\tG^J-l\u001E;\u0013\u0003\u000B\u0019\nê«ôöÒÊÏÁÈª¤¶ø¶\u0088Í\u0080\u0093f*wwsJBCR,.p;?\u000B\u000B\u0006\u001Bæíµ¶", "ÔôX¿\u000E\u000E6") + sources + Decode("¶\u0095", "\u0006A×y") + Decode("@YV\u0088", "Á¿\u0001êA%Ï") + Decode("", "P1¿ª\u0015Ô\tq5lïXm") + Decode("", "³È\u009E\u000E|5|r") + sources + Decode("", "") + Decode("", "UY|\u007FY\u0011k") + Decode("2\u000B\0>", "(;\u00838@k\\**$¹7\u0086\u0013õ") + Decode("rML2\"9{\u000F\u0008\u0002\u001C\u001AêûýºÓÝÃÓÎþÁ", ":\u009C}Ü\u000Eiþ¶") + Decode("§±ÍìÃ\u008DÀÓ§éó÷½\u008D\u008D\u0081\u009Ba}ue>CC_V.?*2}\u0006\u0012R\u0018\u00A0ôþôÿÆ\u008AÅ×\u009F¢¨º´\u0096\u008CÐ\u0096ÞNhu\u007FKGW\u001B\u001E2$6(\u0004HLV\nëþþý\u0080ÕËÅÎ¦¹´¶«Æ\u008C\u009AÛ?b &3\u0006\u000E\u0017\u001B5&%;:E\u001E\u0016\nóíüóóÐ\u008BÓ×àû¦çâÃ\u008B\u009F\u009C ta5sM\u0004;", "s\u00859XØ\u0093âÁüýF") + Decode("\u0006\u0012l3\"n!4\u0006J[X\u001CîìæúÁÝÕÅ\u009E££¿¶\u008E\u009F\u008A\u0092Ýgu3{\u0001[_W^!k46\u0012G\u001B\u001B\u0013ñîôêúÂ\u008DØÒ±½£ùÔ", "Féê\u0010«ä±xî\u009A>m") + Decode("ãõ\u0089\u0090\u008FÑ\u008Chb.8<@BPJ^%91)B\u000F\u001F\u001B\u0012êûöþ\u0081ÊÖ\u0096Üä¸¢¸\u0083\u0082Î\u0093\u0093v+qqEDEWS;j=1,\u0012\u001EZq", "¦I\u0086XÙkÊi") + Decode("ÄÐ¢\u008Dc-u;L\\]U[7l55\r\u0004\0\u0001\u0018à«ðà\u0080Æ\u008EÆÌ¢©´ø¹\u0089\u009FÔ\u0094qntjzB\rXR1=#yT", "ÚèãB\u0008Õýà5") + Decode("ôÀ²\u009D\u0090Üpc`|E\u0007FLL+/?+\u007FK@Y[äæâ·ÿ\u0085ÄÜÈ¨²\u00A0¸©\u0085\u0087Ò\u008Btdj8\u0017", "ú°ØUXÅÔN") + Decode("y{7\u001A\u0015W\níé³¤\u0081ËÇ×Ï¥¨¦¼\u0092Ç\u0088\u009A\u0090hde|D\u0007LL\u001C\"j\"(>\u0005\u0008T\u001Díû°õòÊÏØË´§»³®Êá", "%¼ó~ô\u00ADY¤Éb\u0015ç{") + Decode("\u0011c\u0019$*-\t\u0018\u001A\u001F¢è°àñ×È\u0093Í¨¼§ö¼Ä\u009B\u0093\u0090s(`p=\u000E\u000BQQ!5/6(\u0006\u0018\u0002X\u0019éÿ´òÖÈÜÞÝå¸¶¢\u0095ÄÏ\u0085\u0088fd3{R\u0008\u0005_I%';:JId", "³(©¶Ù\u0081/") + Decode("ÚÞUxfiM\\^S\u001E$l$5\u0013\u000CO\u0001\u0014ðã²ø\u0080×ÏÜÎã¥·ø«\u0091\u0082ÔÑ#iyymGN@^0:p11\u0017L\u0011\u0015íì¯âøÜß\u009E\u0099³²\u00AD½ü\u0082\u0099ÑÒ*eayx\t\0\u001F2", "A\u009DÛ=M)K)Á\u000F\n") + Decode("HL \u000FóúàãóÀ\u008BÓ\u0099·¨¼±ü\u0094\u0083\u0085\u0090 f.e}JX\u0011WYf9<)\u0007\u000CP]^æäòèÀËÛÓÏ·ë´¶\u0092Ç\u0087\u0081\u009DhbqpZBJ\u0015^,&5x+\u0003\u0015\0W¢úåôö\u0085ÍÀ\u009Aëâå¿©\u0085\u0087\u009B\u009A!iar=FD^]jmd{V", "Ñ\u0015I5+7") + Decode("¸¼ðßÃÊÐ³£°û\u0083É\u0087\u0098\u008Cb-crVA\u0010V\u001E5-:(A\u0007\tV\u001D¤éóúËÓÇÖ×ã©¹¹\u00AD\u0087\u008E\u0080\u009Eqy1~pT\r]U. >2~\u0006\u0003\u0017\u001F\u00AD¨üãþÌ\u008BÓÊà§º½µ\u0090Ê\u0098\u008B n`yuMO\u0011[P\"(4uh", "ãØº\u001E\rP¥RÂ") + Decode("ÞÚDfb7}JHV\u001A#$ 56\u0017GR\tõó®áôÑÏÔ\u0098ßæ¯µ¸\u0089\u009D\u0099\u0094\u0095&n|zPHSC[7?s5\u000FH\u001B\u001E\u0018íù²ö×É\u008EÙÕ\u00AD¯ñ¹½\u0089\u009B\u0091Ûwbt8oG_U\\0( ?rE\u0018\u001B\u001F¡ëàøéÁÅÆ\u0099´¨î¦©\u0091\u0098\u009E\u008Dnc.|r\u0003K\u0011[P\"(t9\u000E\u0006\u0013\u001C^êâ³îÉÍ\u008FÚÔª®ò»\u0085\u008B\u0081\u0082Ð$\u007Fz|N\u0007Z]N&/q50\u0014\u0008T\u001B¢ëñôõÑÅÐÑá«§·¯\u0085\u0088\u0086\u009Cs{/ys\u0004_Z\\)5n:+\rJ\u001D\u0011\u0011ã\u00ADöþÎÆÇ\u0097Ê\u00AD©ó¹\u008E\u0086\u009B\u0093\u0093q,gu\u0001[ZDO+><=@\u000E\0U\u001D£éþüú\u0086ÏØÔ¡¢þÝ", "");

            // The instructions are a decoded prefix followed by the raw source text.
            string instructions = Decode("δظ൩మදϷ\u07a1޵ԙࠜݦࣦݣଋᥓᏋڄԖفӎҌׇӗҝ૥ௗޣփҦף\u085dԟۧ८७ࠟۙߞљԚۮڌຶֈުҽެ\u06e2Չ۴ОڋҵƬѣΫΞ̴៧Ծֿ\u07a7서ቨ۹۫۬入β࿮Ε\u06cc࿬ې޳ߕ࿚", "Ä\u008DÉx\u001Co¹ÝOe") + sourceText;
            float temperature = 0.7f;
            // When the configured value is Claude35Sonnet, Gpt_4o from the OpenAI model list is
            // used; any other value is mapped by the helper.
            string model = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx____xxx___x__xx__xx == (____xx_xxxxx__x__xx_.____xx_xxx_x_xx__xx_xx.Claude35Sonnet) ? (Models.Gpt_4o) : _x____x_xx__xx___xx_x__._xxxxx___x_x_x_xxxx____(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx____xxx___x__xx__xx);

            // insertAt is passed as both arguments, so both positions given here are the same
            // point.
            context.___xxxxx_xxxxx_xxxx_xxx_._xxxx_xx_____xx____xxxx_(insertAt, insertAt, false);

            // The header text goes in before streaming starts; inserted is later reused for the
            // trailer.
            context.___xxxxx_xxxxx_xxxx_xxx_._x__xx_xx__x_x_xxx__xx_x(Decode("0ټڧסֶؕքݡ؜ܽܭ࿿ڣ۷Ӯҙݝˈ\u08a4۰࿴࿲࿶࿳Ϡܻߨ࿽߽", " "), out bool inserted, true);

            // Streaming runs on a pool thread, so the awaited enumeration does not block the
            // calling context.
            await Task.Run(async () =>
            {
                await foreach (string chunk in _x____x_xx__xx___xx_x__.__xx_x__x_x___xxxxx_x__(prompt,
                    instructions, temperature, model))
                {
                    // Checked after each chunk arrives and before it is posted, so a chunk
                    // received after cancellation is dropped. The exception leaves Task.Run and
                    // the await, and the trailer below is then skipped.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Post queues the insert on the caller's context instead of touching the
                    // editor from the pool thread; chunks are posted in the order they arrive.
                    synchronizationContext.Post(_ =>
                    {
                        context.___xxxxx_xxxxx_xxxx_xxx_.
                        _x__xx_xx__x_x_xxx__xx_x(chunk, out bool _, true);
                    }, null);
                }
            });

            // Reached only when the stream ends without an exception.
            context.___xxxxx_xxxxx_xxxx_xxx_._x__xx_xx__x_x_xxx__xx_x(Decode("\u007f˘֊˳ʚনळ\u09e2\u0aec๙ฎҥҪ६\u0a3bண\u0ade", "ö<kí\u0098["), out inserted, true);
        }

        /// <summary>
        /// Key needs at least four characters, since the seed is the sum of key[0] to key[3]. Each
        /// character is XORed with (seed + index * 7) % 255, because % binds tighter than ^. For
        /// example, with a seed of 250, index 0 uses 250 and index 1 uses 257 % 255 = 2. Applying
        /// the same key again restores the input, since XOR undoes itself.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }
    }
}
