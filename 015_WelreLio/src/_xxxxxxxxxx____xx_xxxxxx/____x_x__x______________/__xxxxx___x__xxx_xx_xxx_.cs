/*
 * Runs a notes command that sends either the current selection or, when nothing is selected, the
 * whole note text to a chat model, and streams the reply back into the editor. The system prompt
 * is assembled from fixed strings passed through Decode, with an id computed from the source text
 * placed in the middle. Streaming runs on a pool thread, while each chunk is posted back to the
 * supplied SynchronizationContext so that only that context touches the editor. The two text
 * properties and the availability check read the same static editor state that the execute path
 * reads from its context.
 */
using _xx__x_x__xxx__xxx_x_xxx;
using _xx__xx____x___x__xxx__._xx__xxx__x__x_x____x__x;
using Ixlerio;
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio;
using WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Notes.Organize")]
    public class __xxxxx___x__xxx_xx_xxx_ : _x___x___xx_x_x___x_xxx
    {
        /// <summary>
        /// Returns true only when the base check passes and the text read for the current note
        /// identifier is not null, empty or whitespace. This is the same lookup the execute path
        /// later uses to read the full note text.
        /// </summary>
        public override bool _x_xx_x__xx_x__xxx___x_(
            ___xx__x__xxx_xx_xx___xx context)
        {
            return base._x_xx_x__xx_x__xxx___x_(context) &&
                !string.IsNullOrWhiteSpace(____xxx__x__x_xx__x_._xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(
                    _xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___.__xxxx____x__xx__xxx__));
        }

        /// <summary>
        /// Returns one of two localized texts, chosen by the same selection flag that the execute
        /// path reads as hasSelection. The branch only changes which string is passed to GetText,
        /// always with index 0.
        /// </summary>
        public override string _xxx_x__________xx_xx(
            ___xx__x__xxx_xx_xx___xx context)
        {
            if (!_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx
                    .___xx__x_x____x_xxx__x_x)
            {
                return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x
                    .GetText(
                        Decode("RwrKLZ_l\u0007?#;\u0016B<\u0008æéáÿçÁåÝÍ¥",
                            "Zð\u0016¯ @g"), 0, false);
            }
            return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x
                .GetText(
                    Decode("ÈýôÍÆÀÑ\u0092\u008D¥¥½¬È¢\u0086\u009CbdxbzuHX^!=980",
                        "{]ÄíxJf"), 0, false);
        }

        /// <summary>
        /// Mirrors the previous member with index 1 instead of 0, so the label pair and this text
        /// pair switch together on the selection flag.
        /// </summary>
        public override string ___x_xx_xx_x__xx_xxx_(
            ___xx__x__xxx_xx_xx___xx context)
        {
            if (!_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx
                    .___xx__x_x____x_xxx__x_x)
            {
                return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x
                    .GetText(
                        Decode("\0",
                            "ºÚ\u0008¾_)_k"), 1, false);
            }
            return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x
                .GetText(
                    Decode("\0",
                        "?RèüFª,»\u0014³rÅ"), 1, false);
        }

        public override string _x___xx_xxxxxxxxx_xx____
        {
            get 
            {
                return Decode("ÀåüõþÈÉ\u009Aõ\u00AD½µ¤ðª\u009E\u0094\u009Bl`jrPJXV",
                    "}\u0014±@òë(");
            }
        }

        /// <summary>
        /// Forwards the command to the base helper with a null argument, so execution reaches the
        /// override below with argument null.
        /// </summary>
        public override void _x_xx_x_xxxx_x_xxxx(
            _xxx_xxx_x_x_xx_x command)
        {
            ____xxxxxxx____xx_x_x_xx(command, null, _x__x_____xx_x__x_xx_x_);
        }

        /// <summary>
        /// The mask is computed with % before ^, so each char is XORed with (seed + i * 7) % 255.
        /// For a key starting "ABCD", seed is 65+66+67+68 = 266, and at i = 1 the mask is (266 + 7)
        /// % 255 = 18. XOR is its own inverse, so the same call also encodes. The key must have at
        /// least four chars, because key[0] through key[3] are read directly.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); }
            return new string(chars);
        }

        /// <summary>
        /// Reads the selection once at the start, so later edits to the selection do not change
        /// which text was sent.
        /// </summary>
        protected override async Task _x_x_x______x_x_xxx_x_x_(
           _xxx_xxx_x_x_xx_x editorContext,
           string argument, CancellationToken cancellationToken,
           SynchronizationContext syncContext,
           ____xx__x__x__x__x._xx__xxx__x__x_x____x__x options = default)
        {
            Ixlerio.____x_x_xxxxxx___x_x.ContainerBox selection
               = editorContext
                 .__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx;

            bool hasSelection = editorContext.__xxx____x_x_xxxx_xx
                                        ._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x;
            // The selected text is read even when hasSelection is false. It is then discarded by
            // the ternary below in favour of noteText.
            var selectedText = editorContext.__xxx____x_x_xxxx_xx
                     .____x_xx___x____xxx_x_xx._x_x__x__xxx_xx_x___xx__(
                     selection.__xxx_x_xxxxx_x__x___xx_, selection.___x____x_xx__xxx__xx__,
                     false);
            var noteText = editorContext._xx_xx___x__x_x_x_xxxx
                     ._x_______xx_x___xxx__xx_(
                     editorContext.__xxxx____x__xx__xxx__);
            string sourceText =
                hasSelection ? selectedText : noteText;

            // The id is awaited before any prompt is built, because it is concatenated into the
            // middle of the system prompt.
            string id = await _x__xxx_______xx__xx____(sourceText);
            // This runs only when the whole note is the source. It happens before streaming
            // starts, so every posted chunk is applied after it.
            if (!hasSelection)
            {
                editorContext.__x_x__x__x_x_x_x__xxx_x();
            }

            // The view switches to Notes only when the check on the static selection start
            // succeeds. This does not depend on hasSelection.
            if (_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_.____x_xx___x____xxx_x_xx
               .__xx_x_x_x_xx_x_x__xxxx_(
                _xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_
                ._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_
                .__xxx__xxxx_xx_xxxxx_x))
            {
                _xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_
                .__x__x_x_x_xxxxxxx_x____(Ixlerio.__xx__x_x_xxxx__x__x_xx_.Notes);
            }
            // Decoded fragments are joined in order, with id inserted after the sixth fragment.
            // Reordering them would move the id within the prompt.
            string systemPrompt =
                Decode("Íô×\u0089ÑÅÛå\u00AD½ú\u0080\u009B\u009C\u009F\u008Eqm}n\u0001\\GWId#75\u0010\u0014N\0\u000Fæøâ¸íÃÞÀÉ·ª¤¢¬\u0080Ì\u0092\u0094f)brxLBV\u001A\"'!\"8\n\u001FR\u0010î§úýùÊØ\u0091ÕÞ´¦°´\u0095\u0087Ð\u0099\u0091rhg;DFB\u0017S$4:7\u0014\u0005O\u0015\u0011åùûíÙ\u008B\u008EÖÓ«¯£½±\u0085\u0088ØÛbdu8sIJ]X#%p12\n\u001B]ZØçúä½ÃÄÓÕà®½õ¨\u008CÊ\u0085\u008Aai}ssQG\u0011\\V5\';2\u000C\u001D\u0015\u0013^ìâõõÓÅÎÂÔ«¥ò°\u008E\u0093\u0081Õ\u009D$x\u007FvOSF\u0019\u001C %9=,\u000F\u001B\u0011[ìèâåÿÑÅÅßïè\u008B\u0099ýª¤¦Ùmmn}=PCW\u001905!8,\u0017J\u001E\n_áøýÿÇÅÙÙÛ¶ì§²\u0080\u009CÏ\u008F\u0092p+e\u007F\u0001JJSSd; 6\u0016\u000E\n\u0010\u0018£ýøì÷\u0086ÙÛ\u009B¶¡µ÷«\u0096\u0089\u0081Ô\u0008",
                        "ÆÊo\u0093éúe\u009CÛÍ`") +
                Decode("a~wk",
                        "") +
                Decode("ªg~\u007F!\u0002{UQW+)s.\t\rO\u0002\u0018üÿ²íÈÆÚ\u0095È«¯ñ\u00AD¬\u0083\u009FÔ\u008Bqegq{C^\u0014B-<p 7\u0011\u0004S\u000Eî¨êøõÅÅÑÜà®º¦ü\u0080\u0086\u0090\u008Aisw9<@EY]M##7>NI\u0011\u0019\u001A¥àüýÈËÎÚ\u009D¢§½®ÎÇ£\u0094\u0095j\u007FspN\u0007Z]Yc%#18\u000F\u0003\u0015\u0017¢àþññ×ÁÒÎ¨§¡ö¿\u0091\u009FÒ\u0089sm|ssP\u000B[M`. u=C\u0007\u0010\u0016\u0011ãÿ´ïÊÈÄ\u0097Ì\u00A0\u00AD·©Á\u009B\u008A\u0097\u0090ii`iMQ\u0001<",
                        ")Ak)\u0084Ëæ") +
                Decode("\'<5\u0015",
                        "\u000FÌ²{É\u0003") +
                Decode("ÕìÉÃËÙÕ\u00AD¯¢âÕ",
                        "") +
                Decode("EO/\u0012ñ«ÿìÓÓ\u008EÇÙ°º¾¶»Æ\u0088\u008C\u0098o\u007FbqiCAM\u001B+\'p#6\0L\u0013",
                        "<ib`\u0085\\c\u008F") + id +
                Decode("P\u0017R$\"4/\0\u000F\nXw",
                        "ätúÛ") +
                Decode("6\u000F\u0004:",
                        "3áz\u008B\u009DWí&¤Ð\u000F.Æï\"") +
                Decode("0", "") +

                Decode("ÞÚWzu7jMI\u0013\u0019a+\'7/\u0005\u0008\u0006\u001Cò§èúðÏÅÆÝÛæ¯\u00ADû\u0083É\u0083\u0087\u009Feh4oM\tTRP*86z\0H\'\u0013\u001Càâüþ\u008C\u0087ÙÝÙ±¯ñûÿ\u0091\u0082\u0081\u0097g*c}oTHG^,=p60EP\u001BK¿¤¯µ¾\u0084ÜÝÌ¬£î§¹\u0093\u0098\u0094\u008Beiz5}M\n\rP\rxm55\u0006I\u0003\u0018^êâ½\u0090",
                        "") +
                Decode("0", "Ï\u0096/Ñ\u008Dî") +
                Decode("íç\u009B¦¹Ã\u009E\u0099\u009D *.vtBXP[K#?t=\r\u0005\u001C\u0018\tàè³øØ\u0088Î\u0096Î´ª±¼À\u0081\u0081\u0087ÜgcwzKEAM\u001C/#\",,Hg",
                        "¤m6xXæçVm\u0080bG:") +
                Decode("\u0087\u0091íÌ£íµû\u008C\u009C\u009D\u0095\u009Bt-rtNE_@[!l1#A\tO\u0005\råè÷¹ÆÈÜ\u0095Ó±®´ªº\u0082Í\u0098\u0092p~b6\u0015",
                        "b¶ä¬i®µÀ2¡") +
                Decode("0", "¶0Îü\u000Bh[¯") +
                Decode("T\u00A0Òýð¼×ÂÔ\u0098\u0081æ®¼º\u0090\u0088\u0093\u0083\u009Bt-rtNE_@[!l1#A\tO\u0005\råè÷¹ÆÈÜ\u0095Þ¯¥²³®\u0093\u0082\u0080\u009Ep$\u001B",
                        "K|&\u008BL¾Å\u0087") +
                Decode("0", "") +
                Decode("\u0004\u0010dK7></\u000F\u000CO\u0017]óäàý\u0080ÐÇÁÔã«ñ¨¾\u008F\u009FÔ\u0094e*eop\u0006\u0007\u0014X*(\"6=\u0011\t\u0001\t¡îàä½ÆÄÞÝà³«\u00AD¨ÏÊ\u0082\u008Dco.to\u0003\0\u001BZP*)~qLc",
                        "¦w5Õ¢L¦tt\u0002f\u008CÕÉ\u0008") +
                Decode("#5OVXCWJ()t:B\u001E\u001F\u0005\u001A¥ûúîÉ\u0088Î\u0096Í¥¢\u00A0ù\u008F\u0081Î\u0081\u0094vnw9\n\u0007M]]1+2,:\u0014\u001ET\u001Díû°þêÄÀÚÙ¨²ª²ý\u0086\u0084\u009E\u009D!|jni\u0008\u000BAL#/n4/C@[R\u0016òìøòÁ\u0089ÑÙÚå®¼¶\u0085ÂÅÜÓ\u000F",
                        "UU\tZ\u0087è´\tvÀ") +
                Decode("pD8\u0007\u000Bòèûûø\u0083Ë\u0091ÏÐ´©ô¬\u008B\u009D\u0098×\u009F&}urP\t_Q\u001E%l1;\u0002\u0003\u001B\u001F\u001Eï«ññÁÕÏÖÈ¦¸¢ø¹\u0089\u009FÔ\u0092mfxvz\u0006N[_\'ep$+\u0006\u0004S\u001Bò¨ïâõÍØ\u0092Ð³ç§»°\u008A\u0084\u0094Øchjp|\r ",
                        "\u0087¾_·û+;æ") +
                Decode("0", "®2øSë\u0010RSHÔ¡ùäTÀ");

            // The user prompt is a decoded prefix followed by sourceText unchanged, so an empty
            // note sends only the prefix.
            string userPrompt = Decode("\u001B3%\u0010K\u0006\u0016\u00A0ÕëóõÍÏ\u008B²µ",
                "êû716ò÷Ö\u0013P\u0086hï") + sourceText;
            float temperature = 0.7f;
            // When the configured model setting equals Default, Gpt_4o is used. Any other setting
            // is passed through the mapping method to get the model name.
            string model =
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_
                == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.Default
                ? OpenAI.ObjectModels.Models.Gpt_4o
                : _xx_x_x__x_xxxx_x____x__._xxx_x_x__xxxx_xxx_x_x__(
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_);
            // Task.Run keeps the async enumeration off the caller's thread, and awaiting it makes
            // the command finish only after the stream ends or throws.
            await Task.Run(async () =>
            {
                var data = _xx_x_x__x_xxxx_x____x__._x_xxx_x___x__x_x_xx_xx_(
                    systemPrompt, userPrompt,
                    temperature, model);
                await foreach (var chunk in data)
                {
                    // Cancellation is checked after each chunk arrives, so the chunk in hand when
                    // cancellation occurs is never posted. Chunks posted earlier may still be
                    // applied afterwards.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the append asynchronously on the sync context, so the loop does
                    // not wait for the editor. Chunks reach the editor in arrival order. The
                    // appended result is ignored.
                    syncContext.Post(_ =>
                    {
                        editorContext.__xxx____x_x_xxxx_xx.
                        _xxxx___xxxx__xx___xx___(chunk, out bool appended, true);
                        return;
                    }, null);
                }
            });
        }
    }
}
