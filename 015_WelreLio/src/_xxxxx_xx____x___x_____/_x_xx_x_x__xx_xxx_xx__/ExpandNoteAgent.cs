/*
 * Expands a note by sending text to a chat model and streaming the reply back into the editor
 * session. The entry override hands the session to a base routine. The async override picks a
 * subject: the current selection, or a looked-up name when nothing is selected. It awaits an
 * identifier for that subject, builds fixed instructions around the identifier, and reads the
 * model output chunk by chunk. Each chunk is posted to the UI context before it touches the
 * session, so the session is only edited from that context.
 */
using WelreLio;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using Ixlerio._xxx_x_x__x_______x;
using Ixlerio;
using Newtonsoft.Json;
using OpenAI;
using OpenAI.ObjectModels.RequestModels;
using SkiaSharp;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using WelreLio.UI;
using Xwt;
using OpenAI.ObjectModels.ResponseModels.ImageResponseModel;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._x____xxx___x_x_x_xx_x._x_xxx_xx_______x_xx.UI;
using WelreLio._x____xxx___x_x_x_xx_x._x_xxx_xx_______x_xx.UI.Commands;
using WelreLio.Core.DataExchange;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Document;
using WelreLio.DocumentEditor;
using WelreLio.Server.TransactionApis;
using WelreLio.UI.Controls;
using WelreLio.UI.SharedData;
using WelreLio.UI.Tools;
using WelreLio.Cli;
using WelreLio.UI.Commands;
using WelreLio.UI.Converters;
using WelreLio.UI.Dialogs;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
    /// <summary>
    /// Registered under the key "Notes.Expand" through the attribute. The overrides below give the
    /// base class an availability check, two display texts, a fixed string and the run logic.
    /// </summary>
    [______xx_x_xxxxx_x_x_x_("Notes.Expand")]
    public class ExpandNoteAgent : _____x__xxx_xx_xx__
    {
        /// <summary>
        /// Both conditions must hold: the base check must pass, and the lookup on the shared state
        /// must return a string with at least one non-whitespace character. Null, empty or blank
        /// results all give false. The &amp;&amp; evaluates the base check first and skips the
        /// lookup when it is false.
        /// </summary>
        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context)
        {
            return base._xxx__x_____xxx__xxxx__(context) && string.IsNullOrWhiteSpace(___x____x_xxx__x_xxx_xxx._xxx__x_xxx________xx_x.__xxx_x__xxx_x__x_____(__xx____xx_x_xxxx__xx__x._xx_x__x__xxx_x_xx__xx_x.____xx_x_x__xxx____xx)) == false;
        }
        /// <summary>
        /// Returns one of two text entries, chosen by whether the shared selection flag is set.
        /// Each key is decoded through Unscramble before the lookup, which is passed 0 here and 1
        /// in the override below.
        /// </summary>
        public override string _xx___x_x_xxx_x_______xx(_xx_xx___x_xxxxx_xx__x__ context)
        {
            if (!__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_)
                return _x___x_xx____xxx_x_xxx__.GetText(Unscramble("bGB[\\*/|\u0017\u000F\u0013\u000B\u0006RÆòáùñÂãÛÏ§", "ÕÅ§ÝáÐ*\u0086"), 0, false);
            else
                return _x___x_xx____xxx_x_xxx__.GetText(Unscramble("?ìçüùñÂ\u0083úÔ¶¬£ù\u009B\u009D\u009C\u0092\u0094fZu{{FXZU/", "ïÄ2\u0095\u0092*ê"), 0, false);
        }
        /// <summary>
        /// Reverses a per-character XOR, and only the first four key characters matter. The seed is
        /// their sum, cut to 16 bits by the char cast. Because % binds tighter than ^, each
        /// character i is XORed with (seed + 7i) mod 255. Example: a seed of 300 gives mask 45 at
        /// index 0 and 52 at index 1. Applying the method twice with the same key restores the
        /// input, and the output length always equals the input length.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is always below 255, so only the low byte of each character can change
                // and the high byte is kept.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Makes the same selection-dependent choice as the override above, but passes 1 instead of
        /// 0 to the lookup.
        /// </summary>
        public override string __x_x____x__xx___xxx_xxx(_xx_xx___x_xxxxx_xx__x__ context)
        {
            if (!__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_)
                return _x___x_xx____xxx_x_xxx__.GetText(Unscramble("x-$=60\u0001B=\u0015õíü¸ØÜÛÓ×¤\u0089¡¡¹", ""), 1, false);
            else
                return _x___x_xx____xxx_x_xxx__.GetText(Unscramble("YNEBWS e\u001C6\u0014\u0002\u001D[9ûúðöûõÈØÞ¡½¹¸°", "¿W+×|¡»k"), 1, false);
        }
        /// <summary>
        /// The fixed string is decoded again on every access rather than stored.
        /// </summary>
        public override string _xx___xx_x___xx__x_x_xxx => Unscramble("ÈýôÍÆÀÑ\u0092\u008D¥¥½¬È¨\u008C\u008BbduVpRH", "");
        /// <summary>
        /// Hands the session to a base routine with a null input and a member of this class; what
        /// the routine does with them is up to the base.
        /// </summary>
        public override void ___x__xx_x_xxx__x_xxx_xx(____xx__xx_____x_x___xxx session)
        {
            _x_x__x___xxx_x_x__xx_xx(session, null, __xx_x_x___x____xxx__x);
        }
        protected override async System.Threading.Tasks.Task _x_xx_x__x__xx__xx____xx(____xx__xx_____x_x___xxx session, string input, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext uiContext, WelreLio._xxxxxx__x_xxxxx__xxx__.Notice progress = null)
        {
            var selection = session.___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx;
            bool hasSelection = session.___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_;
            string selectedText = session.___xxxxx_xxxxx_xxxx_xxx_._xx_xx_x_x___xx__x_._xxx__x___xxx__xx_x_x_(selection._x__x_x___xxx___x_x_x_x_, selection.__x__x_x__xxxx__xx__xx_, false);
            string thoughtName = session._xxx__x_xxx________xx_x.__xxx_x__xxx_x__x_____(session.____xx_x_x__xxx____xx);
            // With a selection, the selected text becomes the subject; without one, the looked-up
            // name does.
            string subject = hasSelection ? selectedText : thoughtName;
            // The identifier is awaited before the session is changed, and is later spliced into
            // the middle of the instructions.
            var id = await __x___x__x__x_xxx__x_xx_(subject);
            // This session call runs only when nothing is selected; a selection is left as it is.
            if (!hasSelection)
            {
                session._xx____x_x___xx___x();
            }
            // The Expanded update depends only on a check against a member of the shared
            // selection. It runs before the model is called, so it stays in effect even if
            // streaming later fails or is cancelled.
            if (__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx_xx_x_x___xx__x_._xx_xx_x_x____xx_______(__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_))
            {
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._x__x__xxxxx_x__xx___x__(Ixlerio._xxx_x__xxx_____x_xx__.Expanded);
            }
            // The prompt is the decoded fragments joined in the order written, with the identifier
            // placed between them, so reordering the pieces changes the text the model receives.
            var instructions = Unscramble("(\u0017\n¦ìæþ\u0082ÈÞ\u0097ß¶¿º©\u0095\u0089\u0081\u0082Ýqdrn\u0001@JZM7k'*\u0005\u0015\u001DU\u0019ûúðöû\u0086ØÄÔ¬é¤¿»\u008C\u009EÓ\u0097c{{sqRB\u0013T.<*%sD.\u001E\u0018âèüôèÆ\u008AÞÖ\u009F¥¢º¸\u008B\u009A\u0095×\u008Acu`7\u0002]BVP6*<(\u000C\u0001\u0001\u0011]íÿ²ðÎÓÁ\u0095Ø¦¾°±³\u0083\u0089Ô\u009E{z}yqGY]T,:~w\u001A*L=5Õ¨ãóüÏ\u008BÆÑ¥ç¾§³\u008E\u009A\u0085Øou.riJNTTV(('{\u0016\u0001\u0011\u0003^üãæ½×Í\u008FÔØ¡¥ò©\u0092\u0088\u0098\u009C\u0098ao2nISF\u0015H,j%0:F\u0018\u0007\u001Eð§\u009A", "*}H\u0081ü")
                + Unscramble("/$=\u001D", "")
                + Unscramble("ªg~\u007F!\u0002}XR\u001E0?6(A\u001F\u0006\u001A\u0011¤ûàöÖÎÊÐ\u009Cº¥¤ø¨\u008F\u0099\u009CÛpe|}?OCDN6i$2&\u0011L\u0012\u0014å¨öùè\u0084ÜÛÕ¬ç«\u00AD¬\u0082\u0084\u0095Øuwa{<J^\u001D\u0018O4\"\"2\u0006\0\u001E\u0010^ä¬þõÓÍ\u008FÒØ°ª»µ\u0085\u0083Î\u0094\u0092`+qvMW\\PT&$\"1)\u0003M\u0002\u001Eðúùøð\u008B\u008CäÒ¤¼§³¯Ä\u0082\u0086Þr(n6{A\\\u0012J%):02\0\u000F\u0002T_çã´îÌÆÂÓÛ·©·ú\u008D\u0081\u009C\u0082Ñ%ca:@F\u000FSS0\" <@\t\u0001\u0001\u0019¯ªãýëÇÄÚ\u009B¶¡µ÷±\u0097\u0085\u0094\u0093lh|7{V_VT\"-o!5\r\u0007\u0017Yåëï÷óÑËÅÑÑ¡ãÞ", "")
                + Unscramble("¥¢»\u0097", "¥d²Ë\u00AD)9")
                + Unscramble("ïÚßÙ¡§»·\u0085\u0094Ôÿ", "z\u0094PIF\u0092ao¼v")
                + Unscramble("", "AÅ'-êû±aði")
                + id
                + Unscramble("{\u0002EQYY0-4?Ob", "¼9NÖ\u0093¹>\u008F")
                + Unscramble("", "")
                + Unscramble("ÄûæèÌÇ\u0091ÕÞ´¦°´\u0095\u0087Ð\u0085\u008Bjhg!(", "o9_\u007F¹!±¼f")
                + Unscramble("ÙÛVyt8kNH\u0014\u0018b*86,\u0004\u000F\u0007\u001Fó¨éùñÈÄÅÜ¤ç¬¬ü\u0082Ê\u0082\u0088adk5hL\nU]Q)91{\u0003I8\u0012\u001Fáåýý\u008D\u0088ØÞØ¶®òúÀ\u0090\u0081\u0080\u0090`+`|PUKFY->q91FQ\u001CJ¼¥°´½\u0085ÛÜÏ\u00AD¬ï¤¸\u0094\u0099\u0097\u008Adf{6|J\u000B\u000EQryn42\u0007J\u0002\u0017_éãº\u0091", "")
                + Unscramble("\n\u000E`O&j%0:FGT\u0018êèâöýÑÉÁ\u009A§§£º²\u0093\u008E\u0096Ùcq/w=W[SZ%g(:.C\u001F\u001F\u0017\râèæþÆ\u0089ÜÞÍ±¿ýÐ", "")
                + Unscramble("ùû·\u009A\u0095×\u008Anh46\u0002JXVL$/'?\u0013H\t\u0019\u0011èäåüÄ\u0087ÌÌ\u009C¢ê¢¨¾\u0085\u0088Ô\u009Dlx1{wCN_Y-1p;7\u0016\u0018\0T\u008B", "àb7Z\u0090^\u0095")
                + Unscramble("P¤Þáü\u0080Æ\u008EÛÉ®¨´ªÿ\u0080\u0082\u0098\u0097l}t|?DT\u0014Zb: 6=\0L\u0015\u0015ó¨àäùÁÙ×Ýà«§¦¨\u0090Äû", "à¹\u0006Ü¿¢@¢oÅÆ")
                + Unscramble("òÆ¸\u0087\u009E#~yjzC\r\\B2!59-EA^W¡îàä½Å\u008BÚÖ²®´º²\u0097\u008B\u009DØrrbp2)", "")
                + Unscramble("ØÜQxw9TOK\u0015\u0002c)99-\u0007\u000E\0\u001Eð©öøòÉÃÄß¥è\u00AD¯ý\u0085Ë\u0081\u0089`kj6{KY\u0012[,(->-\u0016\u0005\u0005\u001D\u000C¨\u0087", "\u000EÅÖK½\u0007}\\$f")
                + Unscramble("", "æ3~·¤\u008C\rÙ\u008D")
                + Unscramble("JN&\tñøþíñÂ\u008DÕ\u009Bµ¦¢³þ\u0092\u0085\u0087\u0092\"h0g\u007FL^\u0013U'h;!2DAR\u001Aèæüôÿ×ÏÃË\u009F\u00A0¢¦û\u0080\u0086\u009C\u0093Þrhlo\u000E\tCB]-l2)ABE\u0014\u0012èï¸³\u008E\u00AD", "")
                + Unscramble("", "Oøôûbd")
                + Unscramble("ÅÏ¥\u0088w~|oOL\u000FW\u001D3$ =@\u0010\u0007\u0001\u0014£ë±èþÏß\u0094Ô¤é°÷¼\u0084\u008F\u0098\u008Ekj{7}MMA[\"<*$.D\r\u001D\u000B\u00A0îàùõÍÏ\u0091ÛÐ¢¨øû\u0091\u009C\u0093\u009FÞg~4{VAYD\u001E,?s3\u000F\u0004\u0006\u0018\u0018¤èýýÅÇ\u0080¿", "\u0082!ÚjeÈõ\u0090»È$")
                + Unscramble("ÀÔ½lx1{pBH\u0014Y.&3<-IL\u0003\u000Fõ¨ûþïÁÎ\u0092Ùà¥¯¶·\u0097\u0083\u0092\u0093 dftnBIE]M5m;5B\u001D\u0018\u0012\u0017÷¬üíÏ\u0088ÃßÓ¡ë³»\u008F\u0091\u008BÕ\u0088ln2iAUORN\":9t\u007F\u0012\u0005\u0011[áæþãûËØ\u0093Î®è¼£¯\u0096\u0084\u0087\u0097e(fx=E\u000BQV$\"n70\u000C\t\u001AX\u0010è\u00ADàóÇ\u0089ÜÞÐ\u00A0ì±¿\u008D\u0087\u0098ÚÝqdvt\u0001\\GDX!k?6\u0012\u0002N\u0015\\áëòóëÏÎß\u009B¡¡±¥¿\u0086\u0098\u0096\u0088q)\u007Fy>QDVS3h !3D\u0007\u001B\u0017å§ìððÌÝ\u0091Ì×£í·´\u008C\u009D\u0095\u0099\u008A&y{;Q\\BEQ0\"7z\u0008\u0006O\u0017]çäöü\u0080ÅÂÚß¨äÛ", "\u0001ºjÇ´Ct");
            // The user message is a fixed decoded prefix followed directly by the subject.
            var request = Unscramble("\u0017/),\u007F\0\u0002\u0006[Çåñõñ×ÍÇÓ®¦õÜ×", "\u001Cb«\u0019V\n") + subject;
            var temperature = 0.7f;
            // The Advanced setting forces Gpt_4o; any other setting is mapped to a model through
            // the helper.
            var model = (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx____xxx___x__xx__xx == ____xx_xxxxx__x__xx_.____xx_xxx_x_xx__xx_xx.Advanced) ? OpenAI.ObjectModels.Models.Gpt_4o : _x____x_xx__xx___xx_x__._xxxxx___x_x_x_xxxx____(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx____xxx___x__xx__xx);
            // The stream is read inside Task.Run and awaited there, so this method finishes only
            // after the stream ends or an exception, including a cancellation, propagates.
            await Task.Run(async () =>
            {
                await foreach (var chunk in _x____x_xx__xx___xx_x__.__xx_x__x_x___xxxxx_x__(instructions, request, temperature, model))
                {
                    // Cancellation is checked only once a chunk has arrived and before it is
                    // posted. A stream that stalls between chunks is not interrupted here, and
                    // chunks that were already posted stay in the session.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the insertion without waiting, so the loop keeps reading while
                    // earlier chunks are applied. The foreach variable is fresh on each iteration,
                    // so each callback inserts its own chunk.
                    uiContext.Post(_ =>
                    {
                        session.___xxxxx_xxxxx_xxxx_xxx_._x__xx_xx__x_x_xxx__xx_x(chunk, out _, true);
                    }, null);
                }
            });
        }
    }
}
