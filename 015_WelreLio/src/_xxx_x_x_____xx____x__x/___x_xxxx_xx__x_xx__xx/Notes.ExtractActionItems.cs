/*
 * Adds an editor action that asks a text model to pull action items from a selection or the whole
 * note and streams the answer into the editor. It follows the same pattern as the note completion
 * action: availability and labels use a local XOR string decoder, and the run method reads the
 * source text, detects its language, builds prompts, moves the caret and inserts a decoded opening
 * string. Chunks stream in on a background task and are posted through the SynchronizationContext.
 * Unlike completion, a decoded closing string is inserted once streaming finishes.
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
    [_xx_x____xxxxxx__x_xxx__("Notes.ExtractActionItems")]
    public class NotesExtractActionItemsAction : __xxx__x_xxxxxx___
    {
        /// <summary>
        /// Available only when the base check passes and the text fetched for the static object's
        /// current item is not null, empty or only whitespace.
        /// </summary>
        public override bool ___xx_x_x___x___x__xxx_x(_xx___xx_xxxx____x_x context)
        {
            return base.___xx_x_x___x___x__xxx_x(context) &&
                   !String.IsNullOrWhiteSpace(_x___x___x__xxxx_x_x__._x__x___xxx_x__x____x_._xx_xxx_xxxxx_xx___x__xx(
                       _____x__xx_xx__xxxxx.___x_x_xx_x_x__x_xx_xx__.___xx_xxx_xx_x____xxx_));
        }

        /// <summary>
        /// The selection flag on the static info object chooses which decoded label is shown. Both
        /// are formatted with acceptable: false.
        /// </summary>
        public override string __x_x_x__xx_x___xxx_x_x(_xx___xx_xxxx____x_x context)
        {
            if (!_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x)
                return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                    DecodeString("¾ja~{OL\u0001xR0.!w%\u001F\u001A\u0007\u001DàþÐûëÏÂÚò¶¬½¤\u0098\u0097\u0083\u009E´m}u",
                        "j|HÎ).}\u008Dµ"), acceptable: false);
            return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                DecodeString("", "\u0017ÆKª(ddà?:ï\u0082"),
                acceptable: false);
        }

        /// <summary>
        /// Works like the label above but passes an extra 1 to the formatter.
        /// </summary>
        public override string __xxx_x____x__xx_xx__x_(_xx___xx_xxxx____x_x context)
        {
            if (!_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x)
                return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                    DecodeString("", "&àÃ\u0088=!%Ë\u00AD"), 1, acceptable: false);
            return WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                DecodeString("ÈýôÍÆÀÑ\u0092\u008D¥¥½¬È¨\u008C\u008Fqkrl^EY]T,\0$23\u0016*\u0001\u0015ìÛêúøÇßÛÖ®",
                    ""), 1, acceptable: false);
        }

        /// <summary>
        /// XORs each character with (seed + 7·index) % 255, where seed is the sum of the first four
        /// key characters wrapped to a char. With a seed of 510 the first masks are 0, 7 and 14.
        /// The same call with the same key reverses it.
        /// </summary>
        static String DecodeString(string text, string key)
        {
            char seed = (char) (key[0] + key[1] +
                                key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length;
                 index++)
                chars[index] =
                    (char) (chars[index] ^
                            (seed + index * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Returns a decoded constant each time it is read.
        /// </summary>
        public override string _xxx____xxxxx__x__xxx_x
        {
            get
            {
                return DecodeString("", "\u0095Wã÷\u00A0³");
            }
        }

        /// <summary>
        /// Forwards the editor, a null and this class's member to the base helper.
        /// </summary>
        public override void _xx___xxx_xxx_xx_x__x_xx(__x____xx__xxxx___xxx_x_ editor)
        {
            _____x_xxxxx_xx_x_xx___x(editor, null, ____xx_xxx_x_______xxxxx);
        }

        /// <summary>
        /// Prompts are built before the caret moves. Output is then bracketed by an opening insert
        /// and a closing insert, with streamed chunks in between. If cancellation or a streaming
        /// error throws, the closing insert is skipped.
        /// </summary>
        protected override async Task __xxx_xx_x_____xxxxx_x(__x____xx__xxxx___xxx_x_ editor, string input,
            CancellationToken cancellationToken, SynchronizationContext syncContext,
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
            // A selection takes priority over the whole note as the text to analyse.
            String sourceText =
                hasSelection ? selectedText : noteText;
            String language = await _____xx_xx__________xx(sourceText);

            Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx targetId;
            // A selection sends output to its end id. Otherwise an editor method runs first and
            // the id comes from the static info object.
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

            // The system prompt is a single decoded constant.
            String systemPrompt = DecodeString(
                "ÁðÓ\u008AÆÞâ¨´²®\u0091Ì\u0092\u008E\"`trpQEUC(&(v<\n\u000FR\u0015éôúüòÄ\u008AÐÛË¯¢ºº\u0080\u0085\u0095×\u008Ag~\u007Fh\u000C",
                "");
            // The user prompt is decoded fixed parts with the detected language between them and
            // the source text appended last.
            String userPrompt = DecodeString(
                                    "¹\u0095\u0088h01]gR_UX6i14*\u000C\u0003\u001DZèüêûî\u0084ÍÀÖ\u00ADçº½¹Ã\u008C\u009E\u0094lhy|rD\nE]G2m24\u0010I\u0011W*ê¡×õ\u0081äÆÅÉêë\u0080¼\u0093\u0097\u0081\u009B\u0098$|{mH\u0007A[P:j%0:F\u001F\u0015\u000C¢åùäê\u0089\u008CÒÌ®¡«¿³\u0083Ë\u009A\u009C`lfxzW\u000B]K`&*15\u0017\u0003\u001E\u0016\u001Eê\u00AD÷ôÌÝÕÙÊëÆ",
                                    "")
                                + DecodeString("¢»°®", "`Ù),÷ä¯)")
                                + DecodeString("c^[]%+';9\u0010P{", "\u009F3Uû »÷ì")
                                + DecodeString(
                                    "\u0080\u0094â\u00AD¼ðº«\u0096\u0098Ó\u0088gz`xpA\u000CVB\"$:%4\u0012\u000E\u001E\0\u00A0îàµèËÏ\u0091Ø",
                                    "8!ó`\u00A0")
                                + language
                                + DecodeString("", "j®\u0014¨2òö")
                                + DecodeString(
                                    "BV?áìû÷\u0080ÂÏÖÔã¦¸¶ºÆ\u009A\u009D\u008Fk*p8w_]\\^,i682\t\u0003\u0004\u001Få¨íï½Å\u008BÁÉ¡¤«ûü·\u0082\u0098\u008B ck{sWOB\u0018^f-73\u0007\n\u001B\u0015\u0011ýì³óÏ\u0088ÀÃÏä\u0086³«\u008B\u0083\u0081\u0082\u0092$b\u007FiLBCPR7+%10\u0008C~",
                                    "T\u0081\u001B~¥9Ü")
                                + DecodeString(
                                    "_YÄè®ûó×\u008AÄËÚæ£¡¶\u0080\u008C\u0082\u0092\u009A&a}hVZ\u0010XLe9=5\u0013\u000C\n\u0004\u0018à«þðÓÓÝ\u009B\u009C\u009A¥¤ø²\u0087\u0094Ô\u0094mfh8jUH\u0014X*,3<<\n\u0014\u0016\t¡îàä½ÁÊÑÑà«§»¹Ã\u0083\u0085\u009Dm)\u0004",
                                    "dGËúT{â")
                                + DecodeString("òËÀþ", "")
                                + DecodeString("¶\u008C\u0088\u0083Þ`bf;gQDE_&8:5\u000FRe|", "")
                                + sourceText;
            float temperature = 0.7f;
            // Setting value 1 forces Models.Gpt_4. Every other value goes through the lookup
            // method.
            String model =
                __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__xx____xxx_x_xx_xxx__x ==
                (WelreLio.garvabex._x____x___x__x__xx_xx__._x__xxx__x_x_xxx_x_x_x_x)1
                    ? Models.Gpt_4
                    : ___xxx_xx__xxxxxxxxxxxx_._xxx___xxx_x_____xx_x_(__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.
                        __xx____xxx_x_xx_xxx__x);

            // Collapses the range to the target so that the inserts below land at one point.
            editor._xx_x_x_x__x_xxx__x__._xxx__x___xxx_xxx_xxx_x_(targetId,
                targetId, add_stream: false);
            bool inserted;
            // The opening string goes in before any chunk arrives. The out flag is overwritten
            // again by the closing insert.
            editor._xx_x_x_x__x_xxx__x__._xx_x_x_______xxxxxx_xx_(DecodeString(",'\u0019\u0016oCZ",
                "\u0014fì¾Ò#eqû©ô|m"), out inserted, add_stream: true);

            // The stream runs on a background task and is awaited, so the closing insert waits
            // until the loop ends.
            await Task.Run((async () =>
            {
                await foreach (var chunk in ___xxx_xx__xxxxxxxxxxxx_._x__xxxx_xx__xxxxx__xxxx(
                                   systemPrompt, userPrompt,
                                   temperature,
                                   model))
                {
                    // Cancellation is checked once per chunk, not while waiting for the next one.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Each chunk's insert is queued on syncContext rather than done on the
                    // background thread.
                    syncContext.Post((_ =>
                    {
                        editor._xx_x_x_x__x_xxx__x__._xx_x_x_______xxxxxx_xx_(
                            chunk, out _, add_stream: true);
                    }), null);
                }
            }));

            // Runs only after the stream finishes without throwing. It is called directly on the
            // editor, not posted through syncContext.
            editor._xx_x_x_x__x_xxx__x__._xx_x_x_______xxxxxx_xx_(DecodeString("NA\u007FtMm",
                "Þ#mÔzìó!"), out inserted, add_stream: true);
        }

    }
}
