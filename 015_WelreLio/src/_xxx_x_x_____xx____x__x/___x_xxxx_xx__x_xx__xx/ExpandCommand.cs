/*
 * Defines an editor command that sends either the selected text or the whole document, with two
 * prompts, to a language model picked from OpenAI model names, and streams the reply back into the
 * editor. The enablement check and the two label methods read shared static state. The run method
 * takes its inputs from the context it receives. Every literal is stored scrambled and passes
 * through the private Decode routine at runtime. Reply pieces arrive on a thread-pool thread and
 * are posted one at a time to the captured synchronization context, which applies them.
 */
namespace WelreLio._xxx_x_x_____xx____x__x.___x_xxxx_xx__x_xx__xx {
    [_xx_x____xxxxxx__x_xxx__("Notes.Expand")]
    public class ExpandCommand : __xxx__x_xxxxxx___ {
        /// <summary>
        /// Enabled only when the base check passes and the static text source returns something
        /// other than null, empty or whitespace for the shared key. The &amp;&amp; short-circuits,
        /// so the text lookup is skipped when the base check fails.
        /// </summary>
        public override bool ___xx_x_x___x___x__xxx_x(_xx___xx_xxxx____x_x context) {
            return base.___xx_x_x___x___x__xxx_x(context) && !string.IsNullOrWhiteSpace(_x___x___x__xxxx_x_x__._x__x___xxx_x__x____x_._xx_xxx_xxxxx_xx___x__xx(_____x__xx_xx__xxxxx.___x_x_xx_x_x__x_xx_xx__.___xx_xxx_xx_x____xxx_));
        }

        /// <summary>
        /// Chooses one of two scrambled strings by the static selection flag and passes it to the
        /// shared formatter with 0 and false.
        /// </summary>
        public override string __x_x_x__xx_x___xxx_x_x(_xx___xx_xxxx____x_x context) {
            if (!_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x)
            {
                return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("", ""), 0, false);
            }

            return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("RwrKLZ_l\u0007?#;\u0016B6\u0002ñéáòÎÁÇ×Ú´®¡»", "}ºéî3\u009F&m"), 0, false);
        }

        /// <summary>
        /// Uses the same flag-driven choice as the method above, but the formatter receives 1
        /// instead of 0.
        /// </summary>
        public override string __xxx_x____x__xx_xx__x_(_xx___xx_xxxx____x_x context) {
            if (!_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x)
            {
                return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("", "\u001Dd<¡\u0095Ñ"), 1, false);
            }


            return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("éÞÕÒ§£°õ¬\u0086\u0084\u0092\u008D(HlkCGTd[))0.\u0008\u0007\u0001", "«º\u00104)ÏÛ\u0017K±ê"), 1, false);
        }

        public override string _xxx____xxxxx__x__xxx_x
        {
            get
            {
                return Decode("h]T-& 1r-\u0005\u0005\u001D\u000C¨ÈìëÃÇÔùÑ±©", "\u0085ÕXw¹\u0018DÔ");
            }
        }


        /// <summary>
        /// Forwards the context, a null and an inherited member to a base helper and adds no logic
        /// of its own.
        /// </summary>
        public override void _xx___xxx_xxx_xx_x__x_xx(__x____xx__xxxx___xxx_x_ context)
        {
            _____x_xxxxx_xx_x_xx___x(context, null, ____xx_xxx_x_______xxxxx);
        }



        /// <summary>
        /// XOR routine. The seed is the sum of the first four key characters, cut to 16 bits by the
        /// char cast. Character i is XORed with (seed + 7i) % 255, so every mask lies in 0..254,
        /// and applying the routine twice with the same key restores the input. Example: with a
        /// seed of 300, the masks for i = 0, 1 and 2 are 45, 52 and 59.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }



        protected override async System.Threading.Tasks.Task __xxx_xx_x_____xxxxx_x(__x____xx__xxxx___xxx_x_ context, string argument, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext syncContext, WelreLio.garvabex.____xx_x_x___xx___xx_ options = null)
        {

            Ixlerio._x_x_xxxx______xx___x__x._xx___x__x___x_xxx_xx_ aiSettings = context._xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx;
            bool hasSelection = context._xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x;
            // The selection text is fetched using two settings values even when hasSelection is
            // false; in that case allText is used instead.
            string selectedText = context._xx_x_x_x__x_xxx__x__.___xxx__x_x___xx_xx__x.______x__x_x__xx_xx_____(aiSettings._xxx__x_x_xxxxx_x_____xx, aiSettings._x__xx_xxxxxx__x_x_x_xxx, false);

            string allText = context._x__x___xxx_x__x____x_._xx_xxx_xxxxx_xx___x__xx(context.___xx_xxx_xx_x____xxx_);

            string sourceText = (hasSelection ? selectedText : allText);
            // sourceText is already a captured string, so the context call below cannot change
            // what the id and the prompt are built from.
            string id = await _____xx_xx__________xx(sourceText);
            if (!hasSelection)
            {
                context.__xx_xxx_x_x__xxxx_x_xx_();
            }
            // When the static settings value passes this check, the shared state is set to enum
            // value 1 before streaming begins.
            if (_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___xxx__x_x___xx_xx__x._xxxx__xxx_xxxxxx_x___x(_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx))
            {
                _____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.______x_x__xx___x___((Ixlerio._xxxxx____x__xxxx_x__)1);
            }
            string systemPrompt = Decode("çª¹ó¿\u0099\u008B\u008A\u009AÝdx3\u007FMIMYO%?;7\u0007G\u0001\u001B\\àåÿûöÕÈ\u0094Ò¬¹¥£\u00ADÉÌ\u0087\u0088cgcqqWAZT&h;>8\tK\u001B\u0017ôè®ñù×ËØÔÚ¢í±£\u0092\u0085\u0091\u0099\u009Frd{uQ\u0007", "");
			// The user prompt joins decoded fragments in a fixed order. The id is spliced in after
			// the second fragment, and the source text is always appended last.
			string userPrompt = Decode("!\u001Dðá«¸ÚÞÝÕÕ¦é¥§±\u008BÌ\u0087\u0092g)vxrICDS//o52\n\u001F\u0017\u0017ô«®åîÌÜØÜÖ¨ªôºÂ\u0084\u009F\u0085\u009B&iqoC@\\RZe-=>A\u000B\0\u001B\röîúüÎÔÇÃÙã¼´ª¬\u008F\u0082\u009AÕ#]y}kNHF\u001B+=w$~\u0004L\u0015\u001Fö¨üóóÐÎÜÚ¥´îº®Ã\u008B\u009FØuiagxFXT\\\u001F*$'/NI\u0002\u0012\näåýºÕÀÊ\u0096Ò¶¢µ°\u008E\u0086\u0082Õ\u0099wxwwCB\u000EBT*&4x:\n\u000C\u0016\u0014ðèäþðÂ\u0082¹", "2ì\u0016@ÎÔt©\u0004¾Ð?ä\u0096Ý") + Decode("¢¶ÄËÞ\u0092Ôµ´ºõ®\u0086\u0099\u0081\u0097nc.pd@FDKV0(8\"B\0\u001EW\níé³ú", "4Ì`.Õò`*\u009F\u0094") + id + Decode("Â\u0089ÜÖÐ¢¹²½\u0084Æå", "\u009FàßB»d#À\u0080!0") + Decode("\u0094íêÄ", "") + Decode("ØÍÇÄÒÐ±ìµµ\u0093Èª\u009A\u009Cgca{UA@X\u0007NA", " \u0016Ò\u00921\u000C1õtQe,a¸ªH\n") + sourceText;
			float temperature = 0.7f;
			// A configured value equal to enum value 1 selects GPT-3.5 Turbo 16k. Any other value
			// is mapped to a model name by the helper.
			string model = ((__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__xx____xxx_x_xx_xxx__x == (WelreLio.garvabex._x____x___x__x__xx_xx__._x__xxx__x_x_xxx_x_x_x_x)1) ? OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_16k : ___xxx_xx__xxxxxxxxxxxx_._xxx___xxx_x_____xx_x_(__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__xx____xxx_x_xx_xxx__x));
			// Task.Run moves the stream enumeration onto the thread pool. The method completes
			// only when the stream ends or the cancellation check throws.
			await System.Threading.Tasks.Task.Run(async () => {
				await foreach (string item in ___xxx_xx__xxxxxxxxxxxx_._x__xxxx_xx__xxxxx__xxxx(systemPrompt, userPrompt, temperature, model))
				{
					// Cancellation is checked once for each received item, before that item is
					// posted. Pieces already posted are still applied, and a stalled stream is not
					// interrupted by this check.
					cancellationToken.ThrowIfCancellationRequested();
					// Post queues the insert and returns without waiting, so the editor call runs
					// on the captured context's thread rather than on the worker.
					syncContext.Post(delegate(object _)
					{
						context._xx_x_x_x__x_xxx__x__._xx_x_x_______xxxxxx_xx_(item, out bool result, true);
					}, (object)null);
				}
			});
        }
    }
}
