/*
 * Defines an editor command that sends the selection, or the whole document when nothing is
 * selected, to a language model with two prompts and streams the answer into the editor. It
 * follows the same flow as its sibling command: a static enablement check, two flag-driven label
 * strings, and a run method that captures the source text, derives an id, builds the prompts and
 * posts each streamed piece to the captured synchronization context. Its prompts differ from the
 * sibling's, and it picks GPT-4 where the sibling picks GPT-3.5 Turbo 16k. All literals pass
 * through a private XOR routine at runtime.
 */
namespace WelreLio._xxx_x_x_____xx____x__x.___x_xxxx_xx__x_xx__xx {
    [_xx_x____xxxxxx__x_xxx__("Notes.Organize")]
    public class OrganizeCommand : __xxx__x_xxxxxx___ {
        /// <summary>
        /// Passes only if the base check succeeds and the static text source holds non-whitespace
        /// text; the second lookup runs only after the first succeeds.
        /// </summary>
        public override bool ___xx_x_x___x___x__xxx_x(_xx___xx_xxxx____x_x context) {
            return base.___xx_x_x___x___x__xxx_x(context) && !string.IsNullOrWhiteSpace(_x___x___x__xxxx_x_x__._x__x___xxx_x__x____x_._xx_xxx_xxxxx_xx___x__xx(_____x__xx_xx__xxxxx.___x_x_xx_x_x__x_xx_xx__.___xx_xxx_xx_x____xxx_));
        }

        /// <summary>
        /// Returns one of two formatted strings, chosen by the static selection flag, with 0 and
        /// false as the formatter's other arguments.
        /// </summary>
        public override string __x_x_x__xx_x___xxx_x_x(_xx___xx_xxxx____x_x context) {
            if (!_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x)
            {
                return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("Gd\u007FtAIJ\u001Br,>4+q)\u001F\u0013\u001AìàêòÐÊØÖ", ""), 0, false);
            }

            return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("¯\u009C\u0097oh~s0kCG_2f\0$:\u0005\u0005\u001B\u0003åÔëùùÀÞØ×Ñ", "UÙ/\u008Eo«\u001E"), 0, false);
        }

        /// <summary>
        /// Same selection-driven choice, but the formatter is given 1.
        /// </summary>
        public override string __xxx_x____x__xx_xx__x_(_xx___xx_xxxx____x_x context) {
            if (!_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x)
            {
                return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("ÊÿúóÄÂ×\u0094\u008F§»³®Ê¤\u0080\u009E`fflxjDF\\", ""), 1, false);
            }


            return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("J\u007FzsDBW\u0014\u000F';3.J$\0\u001EáéçïùðÏÝÝÜ²¤»µ", ""), 1, false);
        }


        /// <summary>
        /// Each character i is XORed with (seed + 7i) % 255, where seed is the 16-bit sum of key[0]
        /// to key[3]. Example: a seed of 510 gives masks 0, 7 and 14 for the first three
        /// characters, so the first character comes back unchanged. The same call both scrambles
        /// and restores a string.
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


        public override string _xxx____xxxxx__x__xxx_x
        {
            get
            {
                return Decode("", "DàåÝ\u0095\u001A>");
            }
        }
        /// <summary>
        /// Passes the context, null and an inherited member straight to a base helper.
        /// </summary>
        public override void _xx___xxx_xxx_xx_x__x_xx(__x____xx__xxxx___xxx_x_ context)
        {
            _____x_xxxxx_xx_x_xx___x(context, null, ____xx_xxx_x_______xxxxx);
        }
        protected override async System.Threading.Tasks.Task __xxx_xx_x_____xxxxx_x(__x____xx__xxxx___xxx_x_ context, string argument, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext syncContext, WelreLio.garvabex.____xx_x_x___xx___xx_ options = null)
        {
            Ixlerio._x_x_xxxx______xx___x__x._xx___x__x___x_xxx_xx_ aiSettings = context._xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx;
            bool hasSelection = context._xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x;
            // Both the selection and the full text are read up front; hasSelection then decides
            // which one becomes sourceText.
            string selectedText = context._xx_x_x_x__x_xxx__x__.___xxx__x_x___xx_xx__x.______x__x_x__xx_xx_____(aiSettings._xxx__x_x_xxxxx_x_____xx, aiSettings._x__xx_xxxxxx__x_x_x_xxx, false);

            string allText = context._x__x___xxx_x__x____x_._xx_xxx_xxxxx_xx___x__xx(context.___xx_xxx_xx_x____xxx_);

            string sourceText = (hasSelection ? selectedText : allText);
            // The id is awaited from the captured source text before any editor change, so the
            // call below cannot alter it.
            string id = await _____xx_xx__________xx(sourceText);
            if (!hasSelection)
            {
                // Runs only when nothing was selected, after the text has already been read.
                context.__xx_xxx_x_x__xxxx_x_xx_();
            }
            // If the static settings value satisfies this check, shared state receives enum value
            // 1 before the request is sent.
            if (_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___xxx__x_x___xx_xx__x._xxxx__xxx_xxxxxx_x___x(_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx))
            {
                _____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.______x_x__xx___x___((Ixlerio._xxxxx____x__xxxx_x__)1);
            }
            string systemPrompt = Decode("\u0084\u008B\u009E\u0080Ùdp\u007FsoPBA\\`+'0/C\u0003\u001FX\rãþàé×ÊÄÂÌ¬¢´ú\u0080\u0086\u008BÖ\u008F`jztHFH\u0016^+%&<\u000E\u0013N\u0013\u0013ñªüùçÏÀÁÖâª¼¶¬\u008C\u0098\u008AÖ\"j\u007F\u007F{WI]Y$do73\0K\u001E\u0016çîíôð\u0083ÌÝ×Èèí\u008D´\u0097\u009BÐ\u0090\u0091ga4rQ\tDX\u001E1>24\u0012\u000E\0\u0004\u0010¤ïûêÊÈÇÛÈ¦®ñ±±\u0080\u0082\u0086\u0096b~xwq\u0006DZO-i1w-\u0008\u0003\u001C\u000Eé¤¯õòÌÎÁÐ¶¢î»½\u0091\u0098\u0090\u008Ciqk", "");
			// The prompt pieces are concatenated in a fixed order, with the id in the middle and
			// the source text always last.
			string userPrompt = Decode("\u0083¿\u0096\u0087ÉÚPlv~p@\u000CGR$h)91\u0008\u0004\u0005\u0010îà®áùÛÞ\u0091ÌÐæ¨º³\u0083\u0087\u0093\u0092Þoyg;AEQEW15\u007Fz\u0002\u0007\u0007\u0013\u000Fáåñü\u008C\u0087ÏÛØã¦¾¿¶\u0085\u008C\u0098Ûef~o1\u0006`UR,=1>0E\u0018\u001B\u001F¡çýÿúÍÅÓÕà®\u00A0³³\u0091\u0087\u0090\u008Cih`5~V^\u0011HM#>15\u0016I\u0019\u0003^ìâ³û\u0081ÅÎØÓ¡¹ò\u00AD\u0088\u0086\u009AÕ\u008Eajvj\0TKTQ//\"+3\u001FC~", "U\u0016\u0085æ") + Decode("áó\u0083\u008E\u009DÏ\u009B\u0088vx3hD[_YS k7!\u0003\u000B\u001B\u0006\u0015õïýá¿ÏÃ\u0094Ïª¬ð·", "") + id + Decode("ä«þøÎÀÛÔÛ¦äÛ", "") + Decode("´\u008D\u008A¤", "8¥gTgg\nu") + Decode("6\u000C\u0008\u0003^ñã³ÈÄÎÆØØþÁØ", "\"q&¨[¼íz\u001E\u0084þå4") + sourceText;
			float temperature = 0.7f;
			// Enum value 1 selects GPT-4 here; any other value is turned into a model name by the
			// helper.
			string model = ((__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__xx____xxx_x_xx_xxx__x == (WelreLio.garvabex._x____x___x__x__xx_xx__._x__xxx__x_x_xxx_x_x_x_x)1) ? OpenAI.ObjectModels.Models.Gpt_4 : ___xxx_xx__xxxxxxxxxxxx_._xxx___xxx_x_____xx_x_(__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__xx____xxx_x_xx_xxx__x));
			// Enumerating the stream inside Task.Run keeps the awaiting caller from being blocked,
			// and the returned task ends when the stream ends or cancellation throws.
			await System.Threading.Tasks.Task.Run(async () => {
				await foreach (string item in ___xxx_xx__xxxxxxxxxxxx_._x__xxxx_xx__xxxxx__xxxx(systemPrompt, userPrompt, temperature, model))
				{
					// The token is checked for each item before that item is posted, so cancelling
					// stops later items but not those already queued.
					cancellationToken.ThrowIfCancellationRequested();
					// Each insert goes to the captured context through Post and does not wait; the
					// true flag is passed unchanged to the editor call.
					syncContext.Post(delegate(object _)
					{
						context._xx_x_x_x__x_xxx__x__._xx_x_x_______xxxxxx_xx_(item, out bool result, true);
					}, (object)null);
				}
			});
        }
    }
}
