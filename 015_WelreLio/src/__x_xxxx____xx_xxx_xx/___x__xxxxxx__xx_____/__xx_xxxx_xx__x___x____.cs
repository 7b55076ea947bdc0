/*
 * Implements a note-expansion command registered as "Notes.Expand" that sends either the editor
 * selection or the whole current note to a language model and streams the reply back into the
 * editor. Its display texts and prompt are stored as scrambled literals and restored at run time
 * by the local XOR routine. Execution starts at the inherited entry point, which hands off to the
 * async override. That override reads the source text, awaits related context for it, and builds a
 * system prompt around that context. It then picks a model from the configured provider and
 * inserts each streamed chunk through the caller's synchronization context.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.__x_xxxx____xx_xxx_xx;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____
{
    [___xx__xxxxx_xxxx_x___xx("Notes.Expand")]
    public class __xx_xxxx_xx__x___x____ : __x_xxx_x_xx_____
    {
        public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x context)
        {
            // The command is only available when the base check passes and the current note has
            // text other than whitespace, so an empty note never reaches the model.
            return base.____xx__x_x_xxxxx_xxxx(context) && !string.IsNullOrWhiteSpace(__xxxx____xx_x__xxx__x__._x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(_xxx_xx___xxxx___x_x__x.__x___xxx_xx_______xx__x.________________xx_x_x_));
        }

        public override string __x_x_xx_x__x___xx_x(____x______x__xx__x__x context)
        {
            // The label depends on selection state, so one command reads differently when it acts
            // on a selection and when it acts on the whole note; the trailing 0 passed to GetText
            // matches the index used by this label pair.
            if (!_xxx_xx___xxxx___x_x__x._xxx___x__xx___x_xx_x_._x_x__xx_x__xxxx_xxx___x.__xx____x_x_x__xxxx____)
            {
                return WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                    Unscramble("¹md}vpA\u0002}U5-<x\u0018\u001C\u001B\u0013\u0017äÉááù", "F\u0084Cì¼¨IpTpî"),
                0, false);
            }
            return WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                Unscramble("", "\u0019H1Ç±´'Ê"),
            0, false);
        }
        /// <summary>
        /// XOR is its own inverse, so the same routine both scrambles and restores a string when
        /// given the same input and key.
        /// </summary>
        private static string Unscramble(string input, string key)
        {
            // Only the first four key characters count; their sum, as an int cast to char, is the
            // base value k, and any extra key characters are ignored.
            char k = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each position uses its own mask (k + 7·i) % 255, which stays in 0..254 and so
                // only flips the low eight bits. For example, if k = 400, position 0 uses 145 and
                // position 1 uses 407 % 255 = 152.
                chars[i] = (char)(chars[i] ^ ((k + i * 7) % 255));
            }
            return new string(chars);
        }
        public override string _x___x_x__x_x_xx_____x_x(____x______x__xx__x__x context)
        {
            // This text follows the same selection test as the label above but passes index 1,
            // keeping the two text pairs separate.
            if (!_xxx_xx___xxxx___x_x__x._xxx___x__xx___x_xx_x_._x_x__xx_x__xxxx_xxx___x.__xx____x_x_x__xxxx____)
            {
                return WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                    Unscramble("", "²h\u0087/8³\u0081`À"),
                1, false);
            }
            return WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                Unscramble("y.%\"73\0E<\u0016ôâý»ÙÛÚÐÖÛ\u0095¨¸¾\u0081\u009D\u0099\u0098\u0090", "9Ö\u00AD|Á\u009BÈPÛ"),
            1, false);
        }

        public override string _x_xx_x__xx_x__x__xxxx_x
        {
            get {
                return Unscramble("", "");
            }
        }

        public override void __x_______x_xxxxxx____xx(_x___xxx_xxxx_xxx_x_x__x brainContext)
        {
            // Passes a null argument, so the execution path gets its text from the editor state
            // rather than from a caller-supplied value.
            this._____x___x_x_xx_x__x__x_(brainContext, null, _____xx_xxxxx____x___);
        }

        protected override async Task _xxxxxxx_x_xx__x_x(_x___xxx_xxxx_xxx_x_x__x brainContext, string argument, CancellationToken cancellationToken, SynchronizationContext synchronizationContext, WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ options = null)
        {
            // The selection is captured once, so its two positions and its flag describe the same
            // state even while later awaits run.
            Ixlerio._x_xxxx___x____x__xx_x__.__x___x____xx______x_x_ selection = brainContext.___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x;
            bool hasSelection = brainContext.___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x.__xx____x_x_x__xxxx____;
            string selectedText = brainContext.___xxx_xxx_xxx_x_xx_x_x_.____x_x__xxxxxx__xx_x._______x__x_x_xxx__x_xxx(
                selection._x___xxx_xx_xxx__xxxx__, selection.__x_x___xxxxxxxx_xx___x, false
            );
            string noteText = brainContext._x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(
                brainContext.________________xx_x_x_
            );
            // A non-empty selection takes priority; otherwise the whole note text is what gets
            // expanded.
            string sourceText = hasSelection ? selectedText : noteText;
            // Related context is fetched for the chosen source text before the prompt is built,
            // because the prompt embeds it midway.
            string relatedContext = await ___xx__x___xxxxx_x_xxx_x(sourceText);
            // This brainContext call runs only when the whole note is the source, never when a
            // selection is being expanded.
            if (!hasSelection)
            {
                brainContext.__xxxxxx_xxxxxxxxx__x___();
            }

            // The status is switched to AccessingGemini only when this check on the selection
            // start passes; in other cases the status is left unchanged.
            if (_xxx_xx___xxxx___x_x__x._xxx___x__xx___x_xx_x_.____x_x__xxxxxx__xx_x._x_x___x__xxxx__xxx__x_(_xxx_xx___xxxx___x_x__x._xxx___x__xx___x_xx_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__._x_x_x___xx___xx_x__x__x))
            {
                _xxx_xx___xxxx___x_x__x._xxx___x__xx___x_xx_x_._xxx___xxxx_x__xxx_x__x_(Ixlerio._x_xxxx_x_x__x___xx_xx.AccessingGemini);
            }

            // The system prompt joins many scrambled segments in a fixed order with relatedContext
            // spliced in the middle, so reordering these terms changes the instructions the model
            // receives.
            string prompt = Unscramble(
                "Q`c=EYW\u0019!)n4/\u0010\u0003\u0002\u000C\u001Eèù´ïÊÈÄ\u0097Ö\u00A0\u00A0£©Á\u009D\u009C\u0093\u008Fv,vbQIAR\u001D1;=7@\u0013\u0006\u0010\u0015ñªüùíÍÉÛÌ¬é¾¸ª\u0080\u009FÝÚGequqWMG_a'!v>\u000B\u0005\u0011\u0010óâ®áùÛÞ\u009D\u0098Ë´¬º¨\u0084\u0086\u0082\u009A\u0097hj4rV\tYYJ*l7?\u0015\t\u0006\u001A\u0018à«÷áÐËÏÛÝ·£¾¶¬ÈÍ°´#D^L?JHUPb=82~\u0015\u001E\u001C\u0017ñü¯ùï\u0084ÌÇÐ¤¢¢¼²\u0086\u0099Ñ\u008Chfz5eL_\u0016NZf/1>\u000CI\0\u0005\u0011óå÷ÿÅ\u0088ØßÉ¬ë¦¶À\u0093\u0086\u0090Üqxwk\u000E-",
                "ï\u009BÄ·O]\u009D&"
            ) +
            Unscramble("", "") +
            Unscramble(
                "Õéüý§\u0084ÿÚÜà²½°®Ã\u009D\u0098\u0094l'~gsUCU]\u001F?\"!{\u0015\0\u0004\u001F^öãþÿ\u0081ÁÁÆÈ°ë¦¼\u0098\u0093Î\u0094\u0092`+kvU\u0007Y\\P/j4 /\u0007\u0003\u0010[÷ùÿù¾ÌØ\u009F\u009A±º\u00A0\u00A0´\u0080\u0082\u009C\u009E!i/{rVN\u0012]%3/<0\u0006\u000EQ\u0019\u0011â\u00AD÷ôÏÙÂÒÖ\u00A0¢\u00A0³\u0097\u008DÏ\u0080\u0098w\u007FzuO\u0006\u000FaU!?:<\u0012G\u0007\u0001[ðªð¸ùÃÚ\u0094È§§¤²°\u0086\u0089\u0080Ö\"h~7kKCA^$:*2}\u0008\u0002\u0001\r¬§áç¼ÂÄ\u0091ÝÑ²¤¦¾Â\u0087\u009F\u0083\u009B*-f~VHYY\u001E1$6z\u000E\u001A\u0006\u0011\u0014êêþ¹ÅÔÝÐÒ\u00A0¯ñ¯·\u008F\u0081\u0091ÛffpzpTL@R,.~]",
                "ép\u008A\u009CD¥)`\u000C×"
            ) +
            Unscramble("úóÈæ", "") +
            Unscramble("?\nïéñ÷ËÇÕÄ\u0084Ï", "") +
            Unscramble(
                "dp\u000E1\u0010L\u001E\u000Fòü¯äø×ÛÝ×¤ç«\u00AD¿\u008F\u009F\u0082\u0091vbbl<JD\u0011LW#m4",
                "ññä\u0080À«\u00A0"
            ) +
            relatedContext +
            Unscramble("i0{\u007FKKF[&-a\\", "") +
            Unscramble("«\u00A0¹\u0091", "È\u001D\u000B\u0095y§") +
            Unscramble(">ñøæöÍ\u0087ÃÔÎ¨®¾¯±Æ\u009F\u0081\u0097fy+\u0012", "") +
            Unscramble(
                "Ð%Y`\u007F\u0001\\GS\u001Dgk11\u0001\u0015\u000F\u0016\u0008æø±þðÊÁÛÌ§\u00ADðµ§Å\u008DÓ\u0089rhsr>QC\u0013^$& \"8D\nR1åæêüòÄ\u0086\u0091Ï×£¿±ûÁÉ\u0087\u0098\u008Bji4iGYBRM \"'z\0\u0006OJ\u0015µµ¾¹\u0083\u0084\u008EÂÓ¶¦µø\u00AD\u0083\u009D\u0086\u009Epo\u007Fl?GC\u0014\u0007*{nw?\u000B\u0008S\tî¨àø³®",
                ""
            ) +
            Unscramble(
                "V¢Üãò¾ÑÄÖ\u009Aëè¬¾¼\u0096\u008A\u0091\u008Ddz/prHG]N%#n7%C\u000BQ\u000B\u000Fçîñ»ÄÆÂ\u0097Ë«£¡¾\u0084\u009A\u008A\u0092Ýie`nR\u0006%",
                "Y6Á*íC\u0080üù\u009E"
            ) +
            Unscramble(
                "ãõ\u0089\u0090\u008FÑ\u008Chb.8<@BPJ^%91)B\u000F\u001F\u001B\u0012êûöþ\u0081ÊÖ\u0096Üä¸¢¸\u0083\u0082Î\u0093\u0093v+qqEDEWS;j=1,\u0012\u001EZq",
                "ãl\u0015iCw[I\u0095r"
            ) +
            Unscramble(
                "ïé\u0085¤»Å\u008DÓ\u0094wdrrl\u0005J\\V-'839D\t\u000BYá§ýåýÀÏ\u0091ÞÐ´í»©\u0086\u008C\u0082\u0092\u009A&a}hVZ\u001E=",
                "÷Æ~\u0085ö ôõÏ{O"
            ) +
            Unscramble(
                "ÙÛVyt8kN_Q^b!)'6\0\u0002\0Z¬¥¢¶ûËÙ\u0092Øà¯¡§µ\u0099\u0085\u009F\u008Cak.giOO\u001F2",
                "ZLWöiÓª$Â\u0082Géß"
            ) +
            Unscramble("", "") +
            Unscramble("", "è\u001C³\nä") +
            Unscramble(
                "0\u0004xGK2(;;8C\u000BQ\u000F\u0010ôé´ìËÝØ\u0097ßå¼²³\u0093È\u0080\u0090Ýq{|:\u000B\u0008L^\\6*1-\u0005\u0015\u001DU\u001Aìø±úðÊÉ\u0094Ï§±¤ûþ\u0096\u0099\u0090\u0092\"hc74\u000FN\\V%bexW",
                "VÙ\rß"
            ) +
            Unscramble(
                "\u00A0´È×ÛÂØË«¨ó»Á\u009F\u0080\u0084\u0099%{znI\u0008N\u0016M%\" y\u000F\u0001N\u0001\u0014ñïô¸µ\u0086ÎÜÚ°¨³£»\u0097\u009FÓ\u009Cm{0~jD@ZY(2*2}\u0006\u0004\u001E\u001D\u00A0óëíè\u008F\u008AÂÍÜ®íµ¨ÂÃÚÝ\u0097rlxrA\tQYZe.<6\u0005BE\\S\u008E",
                "\u00ADÑ\u0096wïª"
            ) +
            Unscramble(
                "\u0087\u0091ëÊ´¿»®\u008C\u008DÐ\u0096Þqbf\u007F\u0002^YCVe-s*\0\u0001\u001DV\u0012â«ò¹ÂÆÍÞÈª©ºø¼\u008E\u008C\u0086\u009A`~tjl\u0006K[Ib >;7\u000B\tS\u0019îìêº½×ÞÑÑà¦½õ¼\u0097\u0082\u0098\u008B n}5uMFXVZf.;?\u0007\t^}",
                "ª\rÌ&}É-=Ê\u0004"
            ) +
            Unscramble(
                "OI6\u0018\u000C¥ïüþÄ\u0088ÍÚÒ§\u00A0¡õÀ\u0097\u009B\u0081Üpc`|E\u0007N\u0015^\"):,6\u0005\u0006T\u0018êèâöýÑÉÁÉá§¡ö©\u008C\u008E\u009B\u008B!gxx=HB\\\\`&,:*\u0006J\u0005\u0010\u001A¦ýõéÃÎÂÖÎ\u00ADàó®\u0089\u008DÏ\u0095\u0092kxvtU\u0008[Y\u001D7> +\u000F\u0012\0\u0011\\êä±ù¿ÅÂÐÞâ«¼¸½\u008EÌ\u009C\u0094\"}xr>IE]_a**:2\u0013GR\rèâàµèËØÔÝ\u009F«¢¦¾Â\u0089Ð\u0095\u009Fef`rAB\u0010TV$>29\u0015\r\u001D\u0005]ëå²íÈÂÇÇ\u009C¬½¿ø³\u008F\u0083\u0091Ûao}wh\u0006Y\\^b*?9*\0\u0002\u0007Zõç¯åèÖÙÝÌ®£î¼²Ã\u008BÑ\u009Bock5~OERS\u0011L",
                ""
            );

            // The user message is a restored fixed prefix followed directly by the source text,
            // keeping instructions in the system prompt and content in the user turn.
            string userMessage = Unscramble(
                "7\u000F\t\u000C_àâæ»çÅÑÕÑ·\u00AD§³\u008E\u0086Õü÷",
                "\u0096l\u0086Ù£@5"
            ) + sourceText;

            // A fixed temperature of 0.7 applies to every provider.
            float temperature = 0.7f;
            // The OpenAI provider is pinned to Gpt_4o; any other provider has its model name
            // looked up by the same helper class that later streams the reply.
            string model = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x__xxxxxx___x_x__x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__x___xxx________x_x__x.OpenAI
                ? OpenAI.ObjectModels.Models.Gpt_4o
                : _x__x_xxxxxxxxx____x__xx.___x___xx_______x_xxx_x_(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x__xxxxxx___x_x__x__x);

            // The stream is consumed off the calling thread, so the caller stays responsive while
            // chunks arrive.
            await Task.Run(async () =>
            {
                await foreach (string chunk in _x__x_xxxxxxxxx____x__xx.__xxx__xxx___x_x__xx_x_x(prompt, userMessage, temperature, model))
                {
                    // Cancellation is checked once per received chunk, so a cancel takes effect at
                    // the next chunk and text already posted stays in the editor.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Editor writes are posted to the captured context rather than run on the
                    // worker thread. Post does not wait, so chunks are queued in arrival order.
                    synchronizationContext.Post(_ =>
                    {
                        // Each chunk is inserted with the true flag and the out result is
                        // discarded, so the insert's success is not checked.
                        brainContext.___xxx_xxx_xxx_x_xx_x_x_._xxxx____xx_x_x_x_x_xxxx(chunk, out bool _, true);
                    }, null);
                }
            });
        }
    }
}
