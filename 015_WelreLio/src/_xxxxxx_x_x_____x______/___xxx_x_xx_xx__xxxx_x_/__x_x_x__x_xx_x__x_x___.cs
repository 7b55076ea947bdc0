/*
 * Implements a text-generation action whose label and description switch on a shared flag, and
 * which is offered only when the item's linked text is not blank. When run, it takes source text
 * from the current context or from the linked text, depending on that same flag. It awaits a
 * helper on that text and embeds the helper's result inside a system prompt. It then streams the
 * model's reply chunk by chunk. Each chunk is marshalled through the supplied synchronization
 * context into the editor, bracketed by a decoded opening and closing insertion.
 */
using Ixlerio.xx_x___x_xxx_____x____xx___xx.xxx___x___xx___x.xxx___xxx____xx___xx_x__.xxx________x_x__x__x;
using Ixlerio.__x__x_xx__xx___x_x__xx;
using Ixlerio.Localization;
using OpenAI.ObjectModels;
using OpenAI.ObjectModels.RequestModels;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Sys;

#pragma warning disable CS1591

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_
{
    [__x__x________x_x__x__x("Notes.ExtractActionItems")]
    public class __x_x_x__x_xx_x__x_x___ : _xx____xxxx_x_x_x_xx____
    {
        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x item)
        {
            // Both conditions must hold: the base check and a non-whitespace result from the
            // linked-text lookup. An empty or whitespace-only lookup therefore hides the action
            // even when the base allows it.
            return
                base.___x_xxxx_xxx_xxxxxxx___(item) &&
                !string.IsNullOrWhiteSpace(_xx_x_xx_____xxx___xx__x.__x__xx__x__xxx____xx._x__x_x_x__xx_x____xxx__(__xx_xxx__xxx_x_xx_x_x._x__x_x_x_x___x_x__x.____xx__x_x__xx____xx__));
        }

        public override string _x_x__x___xxxx_x_xxx_xx_(____x__x_xx_x____xxx___x item)
        {
            // When the shared flag is false the first decoded text is used; otherwise the second.
            // Index 0 is passed to GetText for this label, while the description below passes 1.
            if (!__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("Linked notes with additional linked notes, automatically generate action items in the form of a checklist on the parent note.", "Note with Action Items checklist"), 0, false);
            }

            return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("õÒ©¦³·\u0084É\u00A0\u009A\u0088ax<\\XS\\T_7\u000B2,6\t\u0003=\u000FçäãÑìÊÁàß\u00AD\u00AD¬¢´\u008B\u0085", "×&Seþ\u000BÎ»\u0083Ç"), 0, false);
        }

        public override string __xxxxxxxxxx_xxx_x__x___(____x__x_xx_x____xxx___x item)
        {
            // This uses the same flag test as the label, so the label and description always
            // switch together.
            if (!__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("Linked notes with additional linked notes, AI will automatically generate action items.", "ÖÜÏã\u0092H´\u008D\u000BQòp"), 1, false);
            }

            return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("|) 9:\u000C\r^9\u0011ñéà´äÐÛÄÜ§¿\u0093º\u0094\u008E\u0081\u009Bµpn\u007FjfUAXo&&4;+\u000F\u0002\u001A", "Generate action items & additional instruction"), 1, false);
        }

        public override string __xx__xx___xxxx__xx_____
        {
            get
            {
                return Decode("ÁæýúÿËÈ\u009Dô®¼ª¥ó¡\u0093\u0086\u008B`k{W~PB]W\t3+8/%\u0018\u001E\u00151éùñ", "\n®ed!î¯è\u0082\n|");
            }
        }

        public override void _x__xx_x_x__xx__xxx_x__(_xx__x_x__xxx___x_xxxxxx action)
        {
            // Passes null as the middle argument, so no parameter reaches the run method through
            // this path.
            ___xxx_xx____xx__xxx__x_(action, null, _x___xx__x_xx___x___xxx);
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four characters, truncated to a char. For the
            // key "ABCD" that is 65+66+67+68 = 266.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7i) mod
                // 255, which always lies between 0 and 254. With seed 266 the masks are 11 at i=0
                // and 18 at i=1. Applying the same key twice restores the input.
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }

        protected override async Task _x_x__xxxx______x____(_xx__x_x__xxx___x_xxxxxx action, string parameter, CancellationToken cancellationToken, SynchronizationContext syncContext, WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx options = null)
        {
            __x_______xx__x___xxx___ context = action.__x____x_____x_xx__x_x._x_____xx____xxxx_xx_;
            // This flag decides both the source text and the insertion target, so the two always
            // come from the same place.
            bool fromContext = action.__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.___x______xx__xxx____xx_;
            string contextText = action.__x____x_____x_xx__x_x.__xx___x_xxx__x_____._xx___x_______x____x__(context.__xxx__x__xx_x___x___x_, context._x_xx__x__xxxxx_xx___x_x, false);
            string linkedText = action.__x__xx__x__xxx____xx._x__x_x_x__xx_x____xxx__(action.____xx__x_x__xx____xx__);
            string sourceText = (fromContext ? contextText : linkedText);
            // The helper's result is not used directly; it is spliced into the middle of the
            // system prompt below.
            string instructions = await _xxxxxxxx_x__x_______x(sourceText);
            _xxxx__xxxx_x_xxx_xxx___ targetId;
            if (fromContext)
            {
                targetId = context._x_xx__x__xxxxx_xx___x_x;
            }
            else
            {
                // This call runs before the target id is read from shared state, so the id
                // reflects any change the call makes.
                action._x__x_x__x___x__xxx_x__();
                targetId = __xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x;
            }

            // The prompt is the fixed decoded fragments joined in this exact order, with the
            // helper's instructions between the sixth and seventh fragments.
            string systemPrompt = Decode("\u0082\u008D\u009CÐ\u0096\u008Cc-uu\u0002HCDW6824\u0015H\u001B\u001E\u001Cð«úüÌ×Ý\u0095É°¯£«ÿ\u0083\u0095\u0080\u0089bie8~EY]T,i9#;\u0008\u001FS\u001Cóçâ¶éÌÎÛËàª¯§·\u0087\u0085\u0086\u0096 iaayP\nPV[f.&>\u0003\u001D\u0015W\u001F¥øü·ÅÇ\u008FÚÔ·¿ò¶\u0095\u0093Î\u009A\u009A$bf7\0ca\u0015r\u000C\u001Eq4:\u0007\u0006T\u000Fêì°çìÊÁÃÎá§½öº\u0091\u0082\u0096\u009Cmaasn\u0004_ZX4g7:)D\u001C\u0014X\u001Dãèú»ÒÛßÁ×¡©·ú\u0096\u0081\u009B\u009EÝqc3nIM\u000FCN!9|S", "\\nÅK@%\u008C$") + Decode("¼µ²¬", "<þI\r²") + Decode("Vhc|$\u0005x[_a=<3/D\u001C\u001B\u0015ì§þçóÕÃÕÝ\u009F¿¢¡û\u0095\u0080\u0084\u009FÞuby~\u0002]UOJil24\u0005H\u0016\u0019\u0008¤üûõÌ\u0087ËÍÈ±«²¬ÿ\u0087\u008E\u0080\u0092ld1qkC@G\u001B$;?:~\u0011\u0004\u0016Zõí÷â½ÐÄ\u0092Ú¯ª¾¼°\u0086Ê\u0098\u0096th.t<WE\u001C\\Pf!=(\u0016GP%\u001BöüüôÅ\u0088ØßÉ¬ë½·\u008C\u009EÎ\u0081\u0094a+fv\rCA\u0015P*9%x+\u000E\u000C\0[ûæå·ý×ÉÒÎ¤è\u00AD·®\u0081\u008FÒ\u0096gn/y{\u0004_Z\\`2=0.D\u0019Q\u0011\u0011öøà»ÖÌÈÃ\u0092å\u00AD¥µ\u0088\u008C\u0086\u0098\u009A%dv{EAAQNd$ y\u0001\u0003\n\u001C\u0008êåÿùó\u0086ÎÛÕ¶¬¾£ðï", "[|áH\u001ElO¼gl·ò?ö") + Decode("ÌÅÂü", "_") + Decode("JNIGQAPYDK__VWYVUMTORBBFABOHPAQIH__URLSZLTFIRIT", "tQ(õ\u0008Ó\u00954ûùÌ") + Decode("LPPEAKUBRKCDIDCI_TLGIXDCV__BFTODG_SIHKFFHOXFECS_RRKYLQNIKUDXFNCKTHRFFTTLBQLZ_KBSN__YOCEIZRIMSYIXSNAUGVCLZZGVBMHQVASGTYWXUDRYW__OBNCO_ZV_WHYWL", "\u0019([!`ê<\u009A") + instructions + Decode("UOYSEJAPLBDLDZCLQFCKILRVKDHTJTACARNZSVDENWXSL_OVKQPQSLHIEHVEWRIZ", "Ã·iY\u0090Ù") + Decode("ESSAXR_FXOEYVXMCEGLHGNCGQOQSALLICOFFCACEAZCXJXELMRTWYMCIKO_OJRUEAFJK_OQSQJFMYTGUOGXXYCFW__MUUKVGY_FB_YSZD", "Ät¯&Y¶°±") + Decode("\u0002\u0016y+k<6\u0014G\u001B\u0006\u0019£ääõýÃßÑßâ¥¹¤ª\u0096Ì\u009C\u0088\"|~xlAIA_%h#?.\u0010\u0018\\YÙèûµñÂÓ\u0091×Ñª´ô®\u0091\u008CÐ\u0094\u0096cn\u007FyMQUD\u001E##!z\u0004\t\u000C\u001E]èâüü\u0080ÎÚÐÑíÀ", "_") + Decode("ïäýÝ", "Íf\u009BòåQ\u001BïÕ");
            // The user prompt carries the raw source text after a decoded prefix, so the model
            // receives the source text here as well as the derived instructions inside the system
            // prompt.
            string userPrompt = Decode("OO_QCPEW__MPGTM_IVYQ__WLOJNKABQRU_KMUGLRNSKEWACNTI__SI", "¥PLOtæ") + sourceText;
            float temperature = 0.7f;
            // If the setting equals Default, the fixed Gpt_4o model is used. Any other value is
            // mapped through the helper.
            string model = (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_xxx_x_x_x_x___ == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x.Default ? Models.Gpt_4o : _x__x___x_x_x_x__xxxxx_x.__x__xxxxx_xx_x__(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_xxx_x_x_x_x___));

            // The same target id is passed twice before any text is inserted, so the opening
            // marker and streamed chunks land at that target.
            action.__x____x_____x_xx__x_x.____xxx__xx__xx___x__xxx(targetId, targetId, false);
            action.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(Decode("'>\u0016odZ]", "\u0018ÊÑx½\u009C<ý"), out bool started, true);

            // Stream the response
            await Task.Run(async () =>
            {
                // Enumeration runs on a thread-pool thread, so the streaming helper's awaits do
                // not occupy the caller's context.
                await foreach (string chunk in _x__x___x_x_x_x__xxxxx_x.___xxxx___xx______x_x_x(systemPrompt, userPrompt, temperature, model))
                {
                    // Cancellation is checked only when a chunk arrives. A stalled stream is not
                    // interrupted until its next chunk or its end.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Edits are posted rather than applied here, so every editor change happens on
                    // the captured context and never on the pool thread.
                    syncContext.Post(_ =>
                    {
                        action.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(chunk, out bool appended, true);
                    }, null);
                }
            });

            // This runs only after the whole stream has been consumed, closing the inserted block
            // with a decoded trailer.
            action.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(Decode("hc]ZS\u008F", "¬ßÄ\u00112ú"), out bool finished, true);
        }
    }
}
