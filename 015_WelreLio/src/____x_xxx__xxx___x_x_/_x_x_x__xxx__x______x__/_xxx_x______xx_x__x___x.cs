/*
 * Sends either the selected text or the whole current note to a chat model and streams the reply
 * into the note. The availability check requires non-blank note text, and two display strings
 * change with whether a selection exists. The run method gathers the source text, awaits extra
 * context built from it, assembles a system prompt and a user prompt, picks a model and fixes an
 * insertion position. It then inserts one decoded string, appends each streamed chunk through the
 * caller's synchronization context, and inserts another decoded string at the end. Every literal
 * string is passed through DecodeString before use.
 */
using Ixlerio;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels;
using System.Threading.Tasks;
using System.Threading;
using WelreLio;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__
{
    [_xx__x_x_x___xx__x_x___("Notes.ExtractActionItems")]
    public class _xxx_x______xx_x__x___x : __x_____x_xx__xxxx__xxx_
    {
        /// <summary>
        /// The base check runs first and &amp;&amp; short-circuits, so the note text is read only
        /// when the base check passes; null, empty or whitespace-only text makes the command
        /// unavailable.
        /// </summary>
        public override bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x thoughts)
        {
            return base.___xx___x_x__x__x_xxxx(thoughts) && !string.IsNullOrWhiteSpace(____xx_xxx___x_x_xxxx__x.___x_xxxxxx_x__x_x_x__x_._xxx_x_xx_x_x_xxx_____xx(_x__x_xx_xx_xx_xx___._xxx_xxx__x___x________x.__xx_x____xx_x_x_xx__xxx));
        }

        public override string _x__x_x_xx______xx___x__(__xx____x__xx___x______x thoughts)
        {
            // Picks between two decoded strings according to the global selection state; both go
            // through GetText with 0 and false.
            if (!_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx.HasSelection)
            {
                return WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("àÅÜÕÞ¨©ú\u0095\u008D\u009D\u0095\u0084ÐCu`iCJDv]1%<4(\u001C\n\u001B\u000EÂùýôîÈÚÐ", ""), 0, false);
            }

            return WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("z/*#42\u0007D?\u0017\u000BãþºÞÚÝÂÖÝ±\u008D°®\u0088\u0087\u0081¿\u0089`a`\\SGBeX(.1-\t\u0008\0", "ÒE´l*\u0094y@ß"), 0, false);
        }

        /// <summary>
        /// Each output character is the input character XORed with (seed + i * 7) % 255, where seed
        /// is the sum of the key's first four characters. Because % binds tighter than ^, the
        /// modulo is applied before the XOR. For example, with seed 300 at index 2 the mask is 314
        /// % 255 = 59. Applying the method twice with the same key gives back the original text.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The sum is cast to char, so it wraps modulo 65536 before it is used.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public override string __x_x___xx_x____xxxx_xx_(__xx____x__xx___x______x thoughts)
        {
            // Same selection test as the other display text, but passes 1 instead of 0 as the
            // second GetText argument.
            if (!_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx.HasSelection)
            {
                return WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("", "LØú, ¥7\\\u001B¸ßâ$Z\u00A0k"), 1, false);
            }

            return WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("÷Ô¯¤±¹ºË¢\u009C\u008Egz>RfQ^RY5\t,\"4\u000B\u0005;\råêýÓîÌÇâÝÓ£®\u00A0²\u008D\u0087", "pö÷U.\u0010\ttË\n"), 1, false);
        }

        public override string _x___x__xx__x__xx_xx_
        {
            get
            {
                return DecodeString("", "«\u0014¨\u0090iR¥Ð&\u0015¬ãë");
            }
        }

        public override void __x___xx_x_____xx______(_______x__xx_x_xx______x context)
        {
            ___xxx_x__x__xxx___xx_xx(context, null, _x__xxx___x_xx__xx_xx_x_);
        }

        protected override async Task __x___x_xx_x_xxxxxx____(_______x__xx_x_xx______x context, string input, CancellationToken cancellationToken, SynchronizationContext syncContext, WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx options = null)
        {
            // The selected text is read from the two position members of this snapshot, while
            // hasSelection is read from the live context property.
            global::Ixlerio._x__xx__xx__x_x___xx_x_x.SelectionStateSnapshot selection = context._x___x____xxx__x_x__x.____x_x______xxx____x_xx;
            bool hasSelection = context._x___x____xxx__x_x__x.____x_x______xxx____x_xx.HasSelection;
            string selectedText = context._x___x____xxx__x_x__x._x__x_x____xxxx__x_xxxxx.GetText(selection._x_x__x____x_xxx__x_xx, selection.____xx_x_x__x___x__xx_x_, false);
            string noteText = context.___x_xxxxxx_x__x_x_x__x_._xxx_x_xx_x_x_xxx_____xx(context.__xx_x____xx_x_x_xx__xxx);

            // With a selection, only the selected text is sent. Otherwise the full note text is
            // sent, and that same text feeds the helper that produces extraInfo.
            string sourceText = hasSelection ? selectedText : noteText;
            string extraInfo = await _x_x_x_x____x______(sourceText);

            global::Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ id;
            // Without a selection, a context method is called first, and the position is then read
            // from the global selection state rather than from the earlier snapshot, so it
            // reflects that call.
            if (hasSelection)
            {
                id = selection.____xx_x_x__x___x__xx_x_;
            }
            else
            {
                context._x_x_xxx_xx_xxx__xx___();
                id = _x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_;
            }

            // Decoded pieces are concatenated in a fixed order, with extraInfo placed between
            // them, to form one system prompt string.
            string systemPrompt =
                DecodeString("8\u0007\u001AV\u001Cöî²øÎ\u0087ÏÆÏª¹¥¹±\u0092Í\u0080\u0093b~1pzJ]G\u001B7:5%-E\t\u000B\u000Eóéìâ½ÅÈÆÐ¯©î¼¨\u0086\u0087\u0082Øfuax<WBTQMf 5)\t\r\u001F\0\u0010¥âüîÄÛ\u008F×Ó\u00A0ë±«\u0085\u0086\u009A\u0090Üe+fv\rCA\u0015P*9%x0\u0013\u0019T\u0014ä©ùã°\u0085èü\u009A\u008F\u0087\u009Bö±\u0081\u008A\u0099Ùu`j6mVD_I4g!'|\u0004\u001F\u0018\u001C\u001AêäúþÑ\u0089Äßß±ìªµ\u0094Ï\u0099\u0093Ýgivt\u0001X]YK-/7=@\u0010\u0007\u0001\u0014£þþ¸ëÎÈ\u0094Î±¬¢ùÔ", "ð\rÐ\u0092ïò\u0084hÓ") +
                DecodeString("", "5%º\u0015Ù<í") +
                DecodeString("a]0!kx\u000B\u000E\u0008T\u000Eñìâ·éÌÀß\u009A±º\u00A0\u00A0´\u0080\u008EÒ\u0080n}/atPC\u0012J/*+u(\u0006\u0012\u0005T_çãð»ÛÆÅ\u0097É¬\u00A0¿ú\u0084\u0090\u009B\u0084\u009Cfx3{B\\FYSd\"&<\r\u0014N\u0013\u000Eìç±ì÷Ã\u008DÀÞº½ð£±Å\u008F\u009C\u0097r`|r>LBGUa)o\"2I\u000F\u001DYìîýá²\u0083øÔËÏ©£°û\u0095\u0080\u0084\u009FÞicxb\u0002]XR\u001E1#~>\u000EH\u0003\u001F\u000Eð«æñÁÓ\u008EÌÓ¶ê²ªº\u0087\u0099\u0091Ûakb}{\u0006BR]b&6w*\r\tS\u000Fòíý±î\u0084ÂÜÉµ³î¡¹\u009B\u009EÝØaqa|xJDV\u0018W#,02\u000C\u000E\u0003W\u0011÷¬òþÅÁÛßÒªª¾ù\u0083\u0088\u0080\u0081\u0099j\u007F<\u0013", "#5}_î\u009DÒÔ") +
                DecodeString("®§¼\u0092", "") +
                DecodeString("", "") +
                DecodeString("", ")ñ²ÜeFD¹\u0089\u0097Ñs\u009EÐ") +
                extraInfo +
                DecodeString("", "k9/!\u0016\"LDb") +
                DecodeString("gq\u001A:\u0001\u0004\u001A[çèóÿ¾ÉÅÝßá¿¦¢µÄ\u008AÒ\u0091xxgss\u0004M]U,(908C\u0008\u0008X\u001E¦þäúÁÌ\u009E\u0097ê\u00AD¥\u00A0ú\u0085\u008D\u0081\u0099\u0089`\u007F3{\u0001KGS^/)=!\0\u000E\0U\u0013öø±ÕþÔÆÐÔµ§ð¾³\u0095\u0080\u0096\u0097ggdvjLC]\u0014K", "") +
                DecodeString("_YÄè®ûó×\u008AÄËÚæ£¡¶\u0080\u008C\u0082\u0092\u009A&a}hVZ\u0010XLe9=5\u0013\u000C\n\u0004\u0018à«þðÓÓÝ\u009B\u009C\u009A¥¤ø²\u0087\u0094Ô\u0094mfh8jUH\u0014X*,3<<\n\u0014\u0016\t¡îàä½ÁÊÑÑà«§»¹Ã\u0083\u0085\u009Dm)\u0004", "Å>\u0014Z¹¥ä\u0010Å") +
                DecodeString("", "");

            string userPrompt = DecodeString("\u0087¿\u0099\u009CÏ\u0090\u0092w,VbUZNUI-$<cjm", "5f\u0081¶ó\u0081") + sourceText;

            float temperature = 0.7f;
            // The Medium setting maps directly to Gpt_4o; any other value is converted by the
            // client helper.
            string model = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x_x_x_x__xx_x_x_x_x_x_ == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxxx_x_xxxxxx___x__.Medium ? Models.Gpt_4o : __x__xxx_xx_____x_x___.___xxxx__xxx_x___xx_x__(___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x_x_x_x__xx_x_x_x_x_x_);

            context._x___x____xxx__x_x__x._x___xxx______xx_x_xx__x(id, id, false);
            // Inserted before streaming starts; the out flag is reused by the final insertion.
            context._x___x____xxx__x_x__x._x_xx_x_x___x___xxxx_(DecodeString("\u000F\u0006>7\u000C\"%",
                "7]\u0019Wâ]E!j"), out bool inserted, true);

            // The stream is consumed on a thread-pool thread. Each chunk is posted to syncContext,
            // so document edits run there rather than on the worker. Cancellation is checked once
            // per chunk and throws OperationCanceledException, which propagates through the
            // awaited Task.Run and skips the closing insertion.
            await Task.Run(async () =>
            {
                await foreach (string chunk in __x__xxx_xx_____x_x___._x___x_xxx_xx_xx_x_xx_(systemPrompt, userPrompt, temperature, model))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    syncContext.Post(_ =>
                    {
                        context._x___x____xxx__x_x__x._x_xx_x_x___x___xxxx_(chunk, out var chunkInserted, true);

                    }, null);

                }
            });

            // Reached only when the stream ends without cancellation or an exception.
            context._x___x____xxx__x_x__x._x_xx_x_x___x___xxxx_(DecodeString("ÖéÇÜÕ\n", "ýé¾6#p}B!´v,"), out inserted, true);
        }
    }
}
