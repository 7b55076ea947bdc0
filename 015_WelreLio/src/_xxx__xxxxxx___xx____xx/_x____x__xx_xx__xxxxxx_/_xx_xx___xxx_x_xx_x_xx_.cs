/*
 * Registers an editor command that sends note text to a chat model and streams the reply into the
 * note. The base availability check is combined with a test for note text, and the menu label and
 * tooltip change depending on whether there is a selection. When run, the selected text is used if
 * there is one; otherwise the whole note is used. That text is converted and put into the prompts.
 * Model chunks are read on a worker task and posted back to the captured synchronization context.
 * Each chunk is inserted at a caret collapsed where the selection ended.
 */
using System;
using _x__x_x_x___.___x_x_;
using _x_xx_x_x_x_xx__x__xx;
using _x___x_x___xxxxxx__;
using _x_xx_xx_x_x_x___x;
using System.Threading;
using System.Threading.Tasks;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_
{
    [__xxx_xx_x__x______x_("Notes.ExtractActionItems")]
    public class _xx_xx___xxx_x_xx_x_xx_ : _x__x__xx_xx___xxxxxxxx
    {
        /// <summary>
        /// Available only when the base check passes and the note's text is neither null, empty nor
        /// whitespace, so an empty note disables the command.
        /// </summary>
        public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx target)
        {
            return base.__x_xxx_____xx__xx_xx(target) && !string.IsNullOrWhiteSpace(_x_xxxxx___xx_xxx_xx_._xxx__xxx____xx__xxxxxxx._xx_xx____xx_x_______x(_x_x_x__xx__xxx___x_xx__._x___xx_x_x_xx_xxxx__x__.____xxx__xx__xx___xx__x));
        }

        /// <summary>
        /// Picks between two display texts depending on whether the shared selection state reports
        /// a selection; both are looked up with index 0.
        /// </summary>
        public override string ___xxx__xx__(_x_xxxx_xxxx_xx_xxxx__xx target)
        {
            if (!_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xxx_x_x__xxxxx___xx__)
            {
                return WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("", "öF\u00ADª2#|,\u0003í¼?"), 0, false);
            }

            return WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("ãÈÃØÝ\u00AD®ÿ\u0096°\u0092\u0088\u0087ÕFrej~EYuX6 ?9\u0017\u0011\t\u001E\tÇúàûÎÁÇ×Ú´®¡»", ""), 0, false);
        }

        /// <summary>
        /// Mirrors the method above with the same selection test, but looks up its texts with index
        /// 1.
        /// </summary>
        public override string __xx_x__x__xxxx___xx___(_x_xxxx_xxxx_xx_xxxx__xx target)
        {
            if (!_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xxx_x_x__xxxxx___xx__)
            {
                return WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("÷Ô¯¤±¹ºË¢\u009C\u008Egz>RfQ^RY5\t,\"4\u000B\u0005;\råêýÓîÌÇÿ×Ë£", "üOÀ§\u0089W\u0093A"), 1, false);
            }

            return WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("x-$=60\u0001B=\u0015õíü¸ØÜßÀØ£³\u008F¶¨\u008A\u0085\u009F±tbcfZQE\\kZ*(7/\u000B\u0006\u001E", ""), 1, false);
        }

        public override string _xx_xxx__x_xxx__xxx_xxxx
        {
            get
            {
                return DecodeString("sXS(-=>O&\0\u0002\u0018÷¥×áÔÕÏÖÈ\u0082©¥±°\u0088¤\u0080\u009EnyWjpKc[O'", "\u008AtaÏ×û\u0090");
            }
        }

        /// <summary>
        /// Entry point: forwards the context with a null argument and this class's member to the
        /// shared run helper, which in turn reaches the async method below.
        /// </summary>
        public override void _x_x_xx_xxx_xx_x__x__(_x_xxx__x_x_xx_x____x__x context)
        {
            _xxxxxxxx_x_xx_xxx(context, null, ________xx_x_x_xxx____xx);
        }

        protected override async Task _____x_xx_____x_xxx__x(_x_xxx__x_x_xx_x____x__x context, string argument, CancellationToken cancellationToken, SynchronizationContext synchronizationContext, WelreLio._x_xxx__xx_xxx___._xxx__x_x_x__x_xx__x_x_x options = null)
        {
            Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx selection = context._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x;
            bool hasSelection = context._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xxx_x_x__xxxxx___xx__;
            string selectedText = context._xxx___x_x____x____x_xx_.___x_x_x_x_x_xxx__xxx_xx.__xxxx_xxx___x____xx_x(selection._xx_x_x_xx_xx_x___xx_, selection._x_xxx__xx___xxxx__x__x, false);
            string noteText = context._xxx__xxx____xx__xxxxxxx._xx_xx____xx_x_______x(context.____xxx__xx__xx___xx__x);
            // A selection takes priority, so only the selected text is processed when one exists.
            string sourceText = hasSelection ? selectedText : noteText;
            // Only the converted form goes into the system prompt, while the user prompt carries
            // the raw source text.
            string convertedText = await _xx__x__x___x_xx_xx_xxx(sourceText);
            Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ insertPosition;
            if (hasSelection)
            {
                insertPosition = selection._x_xxx__xx___xxxx__x__x;
            }
            else
            {
                // Called before the fallback position is read, so the position comes from the
                // shared selection state after this call.
                context._xxx_xx_xxx__x_xxxxxxx();
                insertPosition = _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x;
            }

            string systemPrompt = DecodeString("\u0012=,@\u0006\u001C\u0010\\âä±ùìÕÄÇÏ£§¤÷ª\u008D\u008D\u0087Újl|gm\u0005Y@_3;o3%\u0010\u0019\u0013\u001Aô§ïöèÊÅß\u0098Ö²¨¹¨Â\u008F\u0082\u0098\u0093&y|~K[\u0010Z_7'75\u0016\u0006O\u0018\u0012ðîá¹ÁÉÊ\u0095ß±¯°¬ºÆ\u008CÔ\u008Fl'uw?JDGOb&%#~\n\nS\u0013õ¦¯ÒÒ\u0084åýíà««´·Ã\u009E\u0099\u009D w|zqS^\u0011WMf*!2\u0006\u000C\u001C\u001E\u0010àÿ³îÉÉÛ\u0096Ä«¾õ¯\u0085Ç\u008C\u0090\u0099j+bkOQGQY'j&1+\u000EM\0\u0014¢ýøò¾ÐßÖÈïÂ", "") + DecodeString("vODz", "å,\u00AD\u009B6|¿~pT½~") + DecodeString("Ui|}'\u0004\u007FZ\\`2=0.C\u001D\u0018\u0014\u0013¦ýæôÔÀÔÒ\u009E¼£¦ú\u0096\u0081\u009B\u009EÝvc~\u007F\u0001\\JNIhk37\u0004G\u0017\u001A\t£ýøôó\u0086ÈÌÏ°¨³£þ\u0084\u008F\u0087\u0093mg0~j@A@\u001A': ;}\u0010\u0003\u0017Yôâöá¼×Å\u0091ÛÐ«½½·\u0087É\u0099\u0099\u008Ai-u;VF\u001DSQe :)\u0015FO$\u0018÷ûý÷Ä\u0087ÙÜÈ«ê¾¶³\u009FÍ\u0080\u0093f*ew2BB\u0014W+:$w*\r\r\u0007Zøçú¶þÖÎÓÍ¥ç¬´¯\u0086\u008EÑ\u0097fa.zz\u0003^Y]\u001F3>1)E\u001AP\u001E\u0010õùçºÕÍ×Â\u0091äª¤¶\u0089\u0083\u0087\u009B\u009B$cwxDN@ROc%#x>\u0002\t\u001D\u000Fëæþöò\u0085ÏÜÔµ\u00AD¡¢óî", "¯ñ9&®AþÖ¹") + DecodeString("7\u000C\u0005%", "") + DecodeString("", ";\u00AD\u0001ñÚ\u0006=") + DecodeString("hl\n5\u0014H\u0002\u0003\u000Eð«àüÓ×ÁÛØã¯©»³\u0093\u009E\u009D\u008Dffh8vH\r@S'i0", "\u0008\u0081ÈòH!¨¼´.¨K") + convertedText + DecodeString("@\u0007BTR$?0?:Hg", "") + DecodeString("ÿù¢\u0082\u0089\u009C\u0092$nszH\u0007B\\R&j&1+\u000EM\u0015[êðàÿûË\u008CÕÕ\u00AD¤\u00A0¡¸\u0080Ë\u0090\u0080!i/emEHW\u0017`\u0013&</C\u000E\u0014\u0016\u0010òèç»Ã\u0089ÓßÛ¦§±µ\u0099\u0088\u0086\u0098Ýjya:lI]]Y+<<y\t\n\u001E\u0019\u0019îïÿìþÒÄÛÕìÃ", "Ã¸Ñ\u0084ài¶ÍÓ7\u000E\u00AD") + DecodeString("\u009D\u0097úªì½µ\u0095È\u009A\u0085\u0098%bfwCM]SYd';*\u0014\u0014N\u001A\u000E£ÿÿ÷íÂÈÆÞ¦é¼¾\u00AD\u0091\u009FÝÚ[fe7sDU\u0013U/$6v(\u0017\u000ER\u001AèâíþþÌÒÔË\u009F\u00A0¢¦û\u0087\u0088\u0093\u009FÞjdz~\u0002@DRSkF", "é\tKr¥¤¹Î¹z\u0086u") + DecodeString("", "");
            string userPrompt = DecodeString("6\u000C\u0008\u0003^ããáºäÐÛÄÜ§¿»¶\u008EÝäÿ", "f>ùÃÞ\u00997±µÙ\u0092íÍO_ý") + sourceText;
            float temperature = 0.7f;
            // A Default setting maps to Gpt_4o; any other setting is passed through the mapping
            // helper.
            string model = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x____xx_x_xxx___x_x_ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx____x__x_xxxxx__x_x.Default ? OpenAI.ObjectModels.Models.Gpt_4o : _x_x_xx_x_xx_x__x_xx_x_x._xx_xx____x__x___xx_xx__(__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x____xx_x_xxx___x_x_);
            // Passing the same position as both ends collapses the selection into a caret, so
            // streamed text is inserted rather than replacing the selection.
            context._xxx___x_x____x____x_xx_._x_xxx__xxx__xx__xxxx_x(insertPosition, insertPosition, false);
            bool inserted;
            // Text inserted before any model output arrives.
            context._xxx___x_x____x____x_xx_._x__x_xxx_x__x___x_x_x_x(DecodeString("i`\\UR\u008C\u0087", "\u009D;DF]v=i³\u0002"), out inserted, true);
            await Task.Run(async () =>
            {
                // Runs on a thread-pool task so that reading the stream does not block the calling
                // context.
                await foreach (string chunk in _x_x_xx_x_xx_x__x_xx_x_x._x_x_x___xx_____x_xx_x_x(systemPrompt, userPrompt, temperature, model))
                {
                    // Cancellation is checked once per received chunk, so a cancel stops further
                    // inserts at the next chunk and faults the awaited task.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Each insert is marshalled to the captured context instead of touching the
                    // editor from the worker thread; Post does not wait for the insert to finish.
                    synchronizationContext.Post(_ =>
                    {
                        context._xxx___x_x____x____x_xx_._x__x_xxx_x__x___x_x_x_x(chunk, out bool chunkInserted, true);
                    }, null);
                }
            });
            // Closing text inserted after the streaming task has completed.
            context._xxx___x_x____x____x_xx_._x__x_xxx_x__x___x_x_x_x(DecodeString("£º\u009A\u0093èÆ", "ÃÂDÞ\u001Eö$}!ÔN"), out inserted, true);
        }

        /// <summary>
        /// XORs each character with a value derived from the key, so a second pass with the same
        /// key restores the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            // The seed is the char sum of the key's first four characters; char addition wraps
            // modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is (seed + 7i) modulo 255, since % binds tighter than ^; for example,
                // with seed 100, index 2 uses (100 + 14) % 255 = 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
