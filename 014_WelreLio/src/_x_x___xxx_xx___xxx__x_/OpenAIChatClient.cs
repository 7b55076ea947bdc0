/*
 * Sends chat requests to the OpenAI chat completion API, either as one awaited reply or as a
 * stream of text pieces, and builds the prompt texts that go into those requests. The constructor
 * must run first, because both request methods use the service instance it creates. Each call
 * sends one system and one user message. A failed reply is logged and becomes an exception whose
 * message comes from a static lookup table keyed by error code. Every fixed text, including table
 * entries, log texts and prompt templates, is produced at run time by the private XOR routine at
 * the end of the class. The remaining public methods are string helpers that pick templates by
 * mode or clean up reply lines.
 */
using System;
using OpenAI;
using OpenAI.Interfaces;
using OpenAI.Managers;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels.ResponseModels;
using OpenAI.ObjectModels;
using Humanizer;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using System.Buffers;
using System.Net.Sockets;

namespace WelreLio._x_x___xxx_xx___xxx__x_ {
    /// <summary>
    /// Holds one service instance per object; the static error table and logger are shared by all
    /// instances.
    /// </summary>
    public class OpenAIChatClient {
        /// <summary>
        /// Maps error codes reported by the service to the message used for the thrown exception;
        /// GetErrorMessage is its only reader. Keys and values are built by Decrypt once, during
        /// type initialization. Lookups use the default string comparer, so a code must match a key
        /// exactly, including case.
        /// </summary>
        private static readonly Dictionary<string, string> ErrorMessages = new()
        {
            { Decrypt("", "²dl%\u008FØ@||\u0019\u009B]t"), Decrypt("2ìùåã¾ÑÉËÎá¡¼ö©\u008B\u0084Ò\u0095nfh8", "Ë2E8ªô5\u0093û\u0095") },
            { Decrypt("U-<046\u00022\u0015\u000BëÖûòç", "ïÌ;D\u001C¨$"), Decrypt("r,?1;7\u0001L2*È¨Äóä\u008A", "Ó;ë@8Lª") },
            { Decrypt("&==\u0005\u000B1\u001B\u0013÷Õ÷÷êÈÉ", ""), Decrypt("", "\u001B\u0006¼\u0091Æ~ûð\u000CËs\u001C qDä;;") },
            { Decrypt("'0 \0\u0012\u0002\u001F\u001EìúÏòæÆÉÖÞ¤¬", "Ï\u008C%È¬\u0006"), Decrypt("@|SWA[O&j4 <\u0003\u0008\u0010\u001Eæ©ýöæ\u0085ØÜÑ¤¦ïº´\u0089\u0082\u0086×", "P¡ºeÛÙ") },
            { Decrypt("", ""), Decrypt("´\u0088\u0085\u008Efye}{\u0006HZ_2&99*E\u001B\u0012\t¡æàâ½ÂÄÇ×¤é", "ðK¦\u0004Jì\u009AW") },
            { Decrypt("\u001D\u0015\u0002ïìþãÁ×ÉÂÏ¨ºª²", "99%ÕH¹c"), Decrypt("ÛÉËÂÜÒ¤ê¸«¬\u0093\u0088Ú", "") },
            { Decrypt("oE_Wf,.#<(<\u000F\t\u001B\u001Aãéñÿ", ",¼\u0012\"³Ô]üÍ\u0019ê;"), Decrypt("", "\u0090¡\u0013JT") },
            { Decrypt("Ï¡¸½¬\u0092\u0084\u008Bª\u0099|cslSSKQ", "\u00932G°\u000C\u0007õß$"), Decrypt("\u0097¯\u0083\u0083µ²#ytjiC_G\u001B#;5w*\n\u0003S\u0018ôûö¸", "QN\u00054!Ë\u0089=") },
            { Decrypt("uabsrQ_", "i¸\u0008Öäjf\u0002î¯ÁÕ\u0089)"), Decrypt("1\u000F\0\r\u001Aõù´ïËÄÕÓ\u009Eª¹§ô", "") },
            { Decrypt("", "p[¾\t\u0097\u0088íÜ"), Decrypt("¼\u0090\u008Dqnam\0WOLP,+5x(\u0007\u001ET\u0016ãåöøìÈÉ×\u0094", "ë©'2ík÷\u000C¶") }
        };

        /// <summary>
        /// Declared nullable but always assigned in the constructor, which is what the
        /// null-forgiving operators in the request methods rely on.
        /// </summary>
        private OpenAIService? _openAiService = null;
        /// <summary>
        /// Shared by every instance and named with a text produced by Decrypt.
        /// </summary>
        private static readonly ILogger Logger = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decrypt("TokWnBC_\u0016|)?1u# 3\u0018\u0010ñéýîäÆÈßÓ¡", ""));

        /// <summary>
        /// The caller's HttpClient is handed straight to the service, so timeouts, headers and
        /// handlers configured on it apply to every request this object sends.
        /// </summary>
        public OpenAIChatClient(string apiKey, [NotNull] HttpClient httpClient)
        {
            _openAiService = new OpenAIService(new OpenAiOptions() { ApiKey = apiKey }, httpClient);
        }


        /// <summary>
        /// Passes temperature to the request unchanged, unlike StreamChatAsync. Returns the text of
        /// the first choice on success; any failure surfaces as an exception rather than a null or
        /// empty result.
        /// </summary>
        public async Task<string> CompleteChatAsync(string systemPrompt, string userPrompt
            , float temperature, string model, CancellationToken cancellationToken)
        {
            // The request is started here and awaited only after the log entry is written, so the
            // log line is emitted while the call is already in flight.
            var task = _openAiService!.ChatCompletion.CreateCompletion(new ChatCompletionCreateRequest
            {
                    Messages = new List<ChatMessage>
                        {
                                ChatMessage.FromSystem(systemPrompt),
                                ChatMessage.FromUser(userPrompt)
                        },
                    Model = model,
                    Temperature = temperature
            }, cancellationToken: cancellationToken);
            // The model name is concatenated between two fixed texts before being passed through
            // the formatting call and logged.
            Logger._xx_x__xxxx_xx___x____xx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decrypt("\u0092¼®¤©\u008D\u0085\u0095Ù@XF6~EG^\u00194(n\u001A,\u0006\u000401_ñäàó\u0082ÄßÓÛ©ì", "\u008A%£n£") + model + Decrypt("®©\u00A0", "")));
            // Cancellation through the token ends here, with the exception the library raises,
            // before any success check runs.
            var s = await task;
            // Successful is the library's flag for a reply without an error object.
            if (s.Successful)
            {
                // First() throws if a successful reply carries no choices; only the first choice
                // is read and any others are ignored.
                return s.Choices.First().Message.Content;
            }
            else
            {
                // Covers a failed reply that carries no error details; it is logged and rethrown
                // with a fixed message, skipping the code lookup.
                if (s.Error == null)
                {
                    Logger.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decrypt("\u0090\u0096\u0088\u009AºJ*c}nSHGOb/1>2\0\u0008S\rèüç¶èÊÀÜÖ·©î°®\u0091\u0085\u0083", "Aý(x®âÕª")));
                    throw new Exception(Decrypt("¬ocayjJ\u000BwK2(<{", "/Ù\u0015Û\u009C¢"));
                }
                // Logs the raw code and message from the service, while the exception thrown next
                // carries only the mapped text from the table.
                Logger.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decrypt("", "") + s.Error.Code + Decrypt("swA", "\u0099ø``3") + s.Error.Message));
                throw new Exception(GetErrorMessage(s.Error.Code));
            }
        }

        /// <summary>
        /// Returns the table entry for the code, or a fixed fallback text for any code that is not
        /// in the table.
        /// </summary>
        private string GetErrorMessage(string code)
        {
            // TryGetValue keeps an unknown code from throwing KeyNotFoundException.
            if (!ErrorMessages.TryGetValue(code, out var s))
            {
                return Decrypt("\r1\r\u0003\u001B\u000Cì©õåìÊÞ\u009D", "1ä\u0098©~");
            }
            return s;
        }

        /// <summary>
        /// Yields reply text piece by piece as the service streams it. This method takes no
        /// cancellation token, so only the consumer stopping enumeration ends the stream early. The
        /// temperature is divided by 100, so a caller passing 70 sends 0.7; this method expects a 0
        /// to 100 scale.
        /// </summary>
        public async IAsyncEnumerable<string> StreamChatAsync(string systemPrompt
            , string userPrompt, float temperature, string model)
        {
            // Nothing is sent until the consumer starts enumerating; the stream is lazy.
            var stream = _openAiService!.ChatCompletion.CreateCompletionAsStream(new ChatCompletionCreateRequest()
            {
                    Messages = new List<ChatMessage>
                    {
                ChatMessage.FromSystem(systemPrompt),
                ChatMessage.FromUser(userPrompt)
                    },
                    Model = model,
                    Temperature = temperature / 100,
                    // 流式传输
                    Stream = true
            });
            // Logged on first enumeration, before the first chunk is awaited.
            Logger._xx_x__xxxx_xx___x____xx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decrypt("", "") + model + Decrypt("uLG", "8z°÷f$³,\u0016&")));
            // Each chunk is checked on its own, so a failure partway through throws after earlier
            // pieces have already reached the consumer.
            await foreach (var s in stream)
            {
                if (s.Successful)
                {
                    // FirstOrDefault with ?. lets a chunk without choices give null instead of
                    // throwing.
                    var content = s.Choices.FirstOrDefault()?.Delta.Content;
                    // Chunks with null or empty content, such as role-only or final chunks, are
                    // skipped so the consumer receives only non-empty text.
                    if (string.IsNullOrEmpty(content))
                        continue;
                    yield return content;
                }
                else
                {
                    // A failed chunk without an error object ends the stream with a fixed message,
                    // as in CompleteChatAsync.
                    if (s.Error == null)
                    {
                        Logger.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decrypt("ÒÔÎÜø\u0089ç¼°\u00AD\u0096\u008F\u0082\u008C ao|pFN\u0011OV2%t.\u000C\u0002\u001E\u0018\të¬öèÓÇÝ", "Ìn»¦3_-ö¹\u001B\u0084í\u0007e")));
                        throw new Exception(Decrypt("", "«'Å´\u009Añ_J"));
                    }
                    // Same logging and mapping path as the non-streaming method: raw code and
                    // message are logged, and the table text is thrown.
                    Logger.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decrypt("ò´®¼\u0098©Ç\u009C\u0090\u008Dqnam\0AO\\P&.kx", "o:\u0017ü\u0019ã¬s")
                            + s.Error.Code + Decrypt("¯»½", "©Hû¡cíU\u0088") + s.Error.Message));
                    throw new Exception(GetErrorMessage(s.Error.Code));
                }

            }
        }

        /// <summary>
        /// Builds the user message by joining fixed templates with the caller's values. A true
        /// useReference takes priority, and category is then ignored. A non-null category is used
        /// only when useReference is false. With neither, plain templates are used. Each branch
        /// picks by mode, and any mode outside the three handled cases returns null.
        /// </summary>
        public string BuildUserPrompt(___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_ mode, string text
            , ___x___xxx_x_x__x_____x_._______xx_xx_x__x____x_x style, ___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ category
            , bool useReference, string reference)
        {
            // Here category must be null and no reference is used, so only text and style shape
            // the prompt.
            if (category == null && !useReference)
            {
                // The first two mode cases choose between two templates by style; the third always
                // uses one template.
                switch (mode)
                {
                    case ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_._x___x___x_xxx___xx:
                        // When style equals its default value, the first template is used; any
                        // other value selects the alternative.
                        if (style == default)
                            return Decrypt("\u00035+4(\u0006J\u0010X\u000Cïàý÷ÃÛ\u0090ÃÛ½¸óµ\u0094\u009C\u0083\u009F\u0093`,uuS\u0008[^Xd?=)\t\u0004NW", "JSê·\rQ") + text + Decrypt("\u000F\u0018\u001B <$w)\u000C\u0018\u001BZìçýó½Íß×Ô³ç¯¡ü\u0086\u008B\u0092\u0090 kkcyO\n^^\u001F2%1{\u0016\u000C\u0008\u0003^êùçöÈÆÊ\u0098·Î", "");
                        return Decrypt("lDX%?7y\u0001G\u001D\u001C\u0011êæðê¿ÒÈÌÏâ¦¥£²\u008C\u0082\u0096Úvaqc>IE@N2h #)D\u000E\n\u0018í÷âðï\u0083Å×\u0098\u009D", "$ûî \u0006\u0085³ùõ") + text + Decrypt("i~y\u0002\u0012\u001AU\u000Bêþù¸òÉßÑ\u009B«½µº\u00ADÅ\u008D\u0087Úghs\u007F>IIE_-h 0}\u0010\u0003\u0017Yôâöá¼ÌßÅÔÖ¨¨úÑè", "");
                    case ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_._xxxx_x_x__x_xxxxxxxxxx_:
                        if (style == default)
                            return Decrypt("°\u009F\u0096\u009Fetz5}\u0003DDU]#?t4\u0004I\u0003\u0002\u001C¨øüêÈËÜ\u0096Û«¹ò\u00AD\u0088\u0082Î\u0093\u0093hg}nIII\u0015H,:8;eFO", "3]¾\u0094å]\u0083c\n\"Û2\u000B~È") + text + Decrypt("µ°¯¦", "½Iã¬ºN[\u0007ß{4µ");
                        return Decrypt("", "ç ª Ã£w\u000EX\n") + text + Decrypt("\u0001\u0004;2", "É;MÐ\u009D¨\u001C");
                    case ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_.____xxxx_x___xx__x___:
                        return Decrypt("", "úÓ\u0005\u0084l%") + text + Decrypt("üËæù", "");
                    default:
                        return null;

                }
            }
            else if (useReference)
            {
                // In this branch reference is always appended last, after the text, whatever the
                // mode.
                switch (mode)
                {
                    case ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_._x___x___x_xxx___xx:
                        // These templates insert text twice, followed by the reference.
                        if (style == default)
                            return Decrypt("9óíîâø\u0084Ê\u0092Ê©ª§¹½\u0091Ê\u0085\u009Dxs.ziWFXVZf+;)B\u001D\u0018\u0012^ñããóÂ\u0088\u008D", "") + text + Decrypt("üÉÌ\u0091\u008Fv)g~jM\u000C^U3-o?)\u0001\u0006\u0001Yáó®ðýÀÂ\u0091ÔÚ°¨¸û\u008D\u008FÐ\u0083\u0096c-`~Z]\u0010XK1 :4\u0004FO#\u000Eá«æñÅ\u0087ÈÚÐ¯¥¦±±\u0081Í\u0080\u0094scrk?@BF\u001B!&>#;\u001D\u0018S\u001Bãçúâ½\u0086", "Dø\u0008\u0099)") + text + Decrypt("\u0012\u001B\u001E'9'z%'O82Ð«û÷ÃËÛÑÙã¾¹½²Æ\u0084\u009AÛzedj?THGK-'#2dE", "»²\u0013®V\u0011") + reference + Decrypt("çÚÝ", "È³F\u0007ÌÄ");
                        return Decrypt(">öîóíÅ\u0087Ï\u0095Ïª§¸´¾\u0094Í\u0080\u009E{~1wjRA]U'i$??\u0011L\u001F\u0013òüü¶òÑß\u0092Ü¸¦£¥°\u0086\u0099Ñ\u0097f',", "yñ\u0006\u000CG(µ\u0011\tH×>") + text + Decrypt("ÎßÚ`|d7iLX[\u001A,'=3}\r\u001F\u0017\u0014ó§ïá¼ÆËÒÐ\u009Fª¨¢¾\u008EÉ\u009F\u0091Þreq;VLHC\u001E*9'6\u0008\u0006\nX]Ñø÷¹ÔÏË\u0095Ú¬¦½·¨\u008F\u0083\u0093Ûweaq|U\rRT0i380\u0011\t\u000B\u000E¡éíùèÐ\u008B\u0090", "\u0086\u009EK|$Ý\\\u0091³ÔâÏ0Õ") + text + Decrypt("", "M\u0086OÎvÄßÔô\n\u0019") + reference + Decrypt("fE\\", "");
                    case ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_._xxxx_x_x__x_xxxxxxxxxx_:
                        // As in the first case, text appears twice before the reference; the style
                        // check again chooses between two template sets.
                        if (style == default)
                            return Decrypt("", "") + text + Decrypt("07\0r]P\u001C7\"4x9\t\u0001\u0018\u0014õàþð¾ÑÃÃÓ¢»ï°²\u0096Ë\u0091\u0096o|jni\u0004JPV53nw", "") + text + Decrypt("¶·\u0082ËÅÃ\u009E\u0081\u0083ó\u0094®¼Ï\u009F\u0093f`f~D\u0008[^X)k;7@\u001E\u0001\0\u000E£øôëïÉÃÇÞøé", "d\u001FAÏ") + reference + Decrypt("M`{", "");
                        return Decrypt("", "$®q\u0004eî©û") + text + Decrypt("âéî\u0080¯\u0086Ê\u0085\u0090e'hzpOEFQQ!m 4\u0012\0\u0013\u0004^ããáºÂÇÁÂØ¼¿ò¸\u0082\u0088\u009B\u0081Ü&", "\u008890ÎUSJë\u000C7\u00867\u001Ey") + text + Decrypt("", "") + reference + Decrypt("êÁØ", "");
                    // The third mode ignores style and uses one template with the text and the
                    // reference.
                    case ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_.____xxxx_x___xx__x___:
                        return Decrypt("ËÑÃÅÝ\u009F§íáëÒÉ\u0084\u0098Þ>=$;UFBS\u001E69>7\0\u001A\u0016V\u0012ê«æñÅ\u0087ÈÚÐ¯¥¦±±\u0081Í\u0080\u0094scr8jUDZ\\b\u00041%5\u0001\u0003\u0004\u0014¡îàäðÅßÆÐ®\u00A0ôõþ", "·Ø×4\u0003r") + text + Decrypt("", "") + reference + Decrypt("<\u0013*", "");
                    // Unhandled modes return null even when a reference was supplied.
                    default:
                        return null;

                }

            }
            else
            {
                // Reaching here means category is non-null and useReference is false, so reading
                // Name cannot hit a null category.
                var s = category.Name;
                // Same mode and style selection as the other branches, with the category name
                // placed before the text.
                switch (mode)
                {
                    case ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_._x___x___x_xxx___xx:
                        if (style == default)
                            return Decrypt("u-j%0:F\u000E\u001B\u0015öìèã¾ÊÊ\u0093\u0098", "") + s + Decrypt("vwB\n\u0002\u0012\u001Fñé³û\u0081ÛÆÛÔ¨ª\u00A0ù\u0094\u0082\u0096\u0081Ük~fuIIK\u0015Z,8q,7\u0003M\0\u0014òàó·¼", "") + text + Decrypt("", "ü5©¤\u0007");
                        return Decrypt("", "8S×=ÆMz> ¨") + s + Decrypt("\u0080\u0085\u0090ÔÌ\u00A0\u00AD§¿Á\u0089Ï\u0085\u0094he\u007F{S\u0008[SE0k=,\u0014\u000B\u0007\u001B\u0019£þùùë\u0086ÁÝÈ¶ºð¸«\u0091Ì\u0096\u0082cd`{{V\u000C\\\\aj", "") + text + Decrypt("", "¼\u000C\u0098\u001EO");
                    case ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_._xxxx_x_x__x_xxxxxxxxxx_:
                        if (style == default)
                            return Decrypt("Ii.atF\nRWQ2(,/B\u0006\u0016W\\", "") + s + Decrypt("", "víxÅ-\u00143") + text + Decrypt("\u0010\u0017JM", "ê§©õÙÁ/Í");
                        return Decrypt("!\u0001V\tìî²úÏÉÚÐÄ·ê¾¾ÿÄ", "©\u008DBîC") + s + Decrypt("", "©Okä\u0080îÁHf<") + text + Decrypt("Èßò\n", "");
                    // The third mode again ignores style.
                    case ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_.____xxxx_x___xx__x___:
                        return Decrypt("", "\u00A0\u0080ç®\u0017Ý^5Þ;") + s + Decrypt("\\©¬äèÈÜÊ\u0096ÜäþâéÀ\u0093\u0081ÕÄ4;2nOUJ\u0015O6'<9-\u001FM\u001B\u0015¢ýøò¾ÃÃßÖ®¿¦¸ºÄ\u009F\u009D\u0089hk/cnMEU\u0019\r&<>8\u000C\u001D\u001FX\u0019éÿùúÖÝÙÙÙÿìñ", "Ìpº\u0086\u001B XÎ\u008E=äý") + text + Decrypt("ÄÃþñ", "");
                    default:
                        return null;

                }
            }

        }

        /// <summary>
        /// Returns a fixed system message for the first two modes and null for any other mode,
        /// including the third.
        /// </summary>
        public string GetSystemPrompt(___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_ mode)
        {
            // The mode is compared with == rather than switched on, so each check falls through to
            // the next.
            if (mode == ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_._x___x___x_xxx___xx)
            {
                return Decrypt("í¯\u0083\u0095e\u007F{vN-'tX5/?,*\u0014\u0008\u0007W¢ÈæþÿÑÅÜÔËÁÆ\u0097¯\u008D\u0091\u009D\u0097`(LypIN_V2&:<*\u0006J0\u0011\r¦ËûéÁÌ\u0090úË¶©¦·ëáæµ\u009Cqm\u007FsOI\u000F\u007FN(*<=@O%4*Û£\u009B\u0091\u0096åÂÚØ\u00AD»´²þ\u00A0\u0094\u0083\u009Fp`uy}@&:3\u0006:.89D(\u0013\u0017ùèàµËÆÙÅ\u0098\u0097÷\u008Aàòèàù»\u009Fmh4OCA_R\u001E\u0004%!*\u000E\u001A\u001B|t\u008DÅóíÉÈÀÔÐã\u008B¸ªÿ\u0087\u0083\u0090ÛPzp{z\u0006`AH'<=]Wl#\0\u0012êçüþ½åÂÀ\u0099\u0093¯¡¢Öêã¥\u0090e'LzrFSPJ[LD]\u000F5(P?\u0011ñéÿºÀÜ\u008FøØ³ë\u008B¶\u0092\u008CÉ\u0086ÜNMY9aN\\ES1>[QV1\u001F\u001D\u001Cêý°ÕìÊØÛß³»ï\u0098¼\u0090\u0082\u009D\u0097`d/[xID@P!+D\\\u001D\u0006\u0018\u001E\u000B\u000Fçîñ»çÇ×ÞÐ\u00A0©¡³\u008F\u008FåÿôAe`nSAMCI!/r\u0018\u0010\u0002\u001C\u0001\tñï±ËæÕÙÑÖâá\u0091\u0099ñ¤\u00AD¢×1>9\u001D\u0017,iRH-1o\u0017+\r\n\u0006\u0010ïé¢µÝÆØÞËÏ§®±û§\u0087\u0097\u009E\u0090chfrLN:>7L\u00086(\u0016\u0001\u001B\u000C\u0018ö«ÕõÉÃËÇ¶ÊÃ\u0097õîÓ¨Ô¨wxxsz\u0006hU\\.,p 7\u0011\u0004S;çüêäÿÑÙÜÜ²çèõ\u009A\u008F\u008B\u0083\u009Ds\r\u0007\u001CZL_C\u0018u\u0012~\u0010{\u0016\u001C\u0002\u0015\u0011ãíýºÄÆÈßÓ¡¸ò¾\u0089\u0091\u0087\u009B\u009B$\u007Fz|IU\u000EWY0>q~\u007F\n\u0002\u0001\u001Fçúä¶\u0094¬¥ûß³\u00ADè¥ý\u0093\u0083\u0093\u008D!k`cq@\u000BZX07+;|\n\u000CQ\u0019_âÿûõÇ\u0089ØÞÊå\u00AD½ú\u0080\u0081\u009D\u0095\u008Fdjg:LAK\u0016\\-9XPi/\u0001\u0002\\ÂªÓêþÈÉ\u0094õ§¾ð\u0095±\u0080\u0085\u009D\u009D\">  >mMW\u001Arh\n8:\r\u0005\u0017\n\u00A0ÔëãùÑÏÕ\u0098ò¯©ô\u009D\u008E\u0080\u0097\u009F\u008A\u000C\u0004UrPJBVX1FZS\"\u0001\u0019\u001F\u0011¤ÊûëÃÕÏÓÈÉÃØÑ\u009C\u0089\u0083\u0097\u0094qnt\u0012\u0016/`]W+=1%'E-\u001A\u0008âúîðé®¢»°\u0081êÿå\u009FÃ½\u0090\u008Atoar\u0016*#8z\u0012tm\u0007+\u000B\u001B\u0019\u0003t\u008C\u0085\u009AÙÎÌÊØÜ©®ò\u0091\u0081\u0091\u008BÕ¾h~w\u0013).'vS'/?92\u0003M \u001Aáàä·ÜÉÙÖ°ÈÁÆ\u0093ðÖ¨Ò±`\u007FdsdA!;0I\u0001a\u0014qRR2rv\u008F\u0084Ò¶\u0093\u0098\u0087\u0097ð¬«»®\u0089\u0089\u0098\u009D÷\u000COa{R@JE\u0011d\n$0\u0001\u0013\u0007\u001A\u0012\u0089\u0083\u0098₄ÒÏßÕØ®¬ð¸°Å\u0098\u009B\u009F\"AesmJB\u202E0HA~ohRK5\u000BáéêµßÂÄÈ×Ñæ\u00A0½¿Ï\u0088\u0099\u0085ÞebxwKZYXPOEZhQYWV5ëùûãÏÉ\u008EôÕ±ê\u0080ìïÖÍ\u009D\u0095`cu}qR'=2\u0003 \"w\u0018\u0017\r\u001D\u0019ä¨ÉúôÃÃÆ\u0099ôò÷åÖêã°\u0091r'G{xJK\u0011~S/*</BXHEt\u008C\u0085ÐòÀÚÄÞÔä\u008F³½\u0092\u008EÎ\u0098\u0095`&spR\u0007MZP/#\"10\u0008g}rÁûñäö\u0085àÒÔ¥¡¡±ý\u0085\u0085\u0096ÙQacyi\u0004M^P%4n<2\u0017\u0005Q0\u001Eèêõé¨\u00A0¹ÿÛ·©ô©Á\u009F\u0087\u0097\u0089%o|oML\u000F^\\4;77@\u000E\u0008U\u001D£îã÷ñÃ\u008DÜÒ¶é±¹þ\u0084\u0085\u0081\u0099phvc>HEW\u001A !=\\Tm#\u001D\u000E\u00A0Æ®×îÂÄÕ\u0098ñ£ºô\u0099\u008D\u008C\u0099\u0099\u0099&:$,\u0002aQS\u001Evl\u00164\u0006\u0001\u0001\u0013\u000E¤Ø÷ïÅÕËÑ\u009C\u008E£µø\u0099\u008A\u0084\u0093\u0093w\0\u0018]~TAM\u001B\u0003?96*\u000C\u0003\u001Dp\u0088\u0081ÎûøÈÂÓ\u0099\u0085¦¼½½\u0091\u009Eûñ\tEkfoJO\u0011{P*(9:\u000Ccy~:àþäóÕÒÊÄ\u009D\u0083§»½\u0085\u0095äüµje}oASGZR0fq\u0019)\u000F\u000C\0\u0012íç\u009A\u009E\u0097æÃÝÙ®º«³×íâû¸hz/PoEEQ\\`\u0001\"<;\u000B\u001EQLJ¿½\u009E\u0092«\u00A0óØÐ¦£¡¾\u0084Èª\u008E\u008D`~z\u007FOKJ<4\r%!)\t\u0015\u000F\u0001\u0015ìäâ´¿çÛÝÚ¶\u00A0¿¹Ôìå⃯·k{qtr@\u000C\\Ta<'3},\u001E\u0016\nïéₓ\u009F\u0095ªëÜÝÓ¯¬ô\u009E\u0083\u009B\u0098\u0096\u008Cr\u0007\u001D\u0012`LCDW l\u00105\r\r\u0002\u0017\u0013\u008E\u0082\u009BÚÈÒÍÞ\u009C\u009A¯°¿º\u0094çýòGocovRWQIb\u000E<>:\0\u001Eys\u0088Ìæõö\u0084ùÇÍ¡©ÄÜ\u0091\u008A\u0086\u0094\u008Bth`po)#8zZ5>=>B*\u001F\u001B\u001Bèíý\u0090¨¡ëÓÏ³¢¦£\u0085\u0095Î²\u0090mowk*.`TJ\"&q\u0019)\u000F\u000C\0\u0012íç\u009A\u009E\u0097à\u0081\u0081ùá\u0080®¡¶\u0081\u0092\u0097ó\u0008\u0001I9\\\t\u001A\nzJN\u0018<8\u0006\u0005\u0002T_ÇûýúÖÀßÙ´ÌÅ\u0095÷ÐÝªÖ®q~zqD\u0008jWZ(.r.\t\u0013\u0006U=åþôêýÓßÚÞ°éö÷\u0098\u0089\u008D\u0081\u009Fq\u0003\u0019\u001EXJYA\u001A\u000B\u001C|\u0012}\u0010\u001E\0\u001Bïáïû¼ÆÄÖÑÑ£¾ô¼\u008B\u009F\u0099\u0099\u0099&y|~K[\u0010U[68s|A\u0004\0\u0003\u0019áøæ¸ª®§ýÙ±¯ö«ÿ\u0091\u0085\u0095\u008F#i~msB\r\\Z2959~\u000C\nS\u001B¡ìýùóÁ\u008BÚÐ´ç¯»ü\u0082\u0083\u0083\u009Brfha<NCU\u0018^/?^Rk!\u001F\0^Ä¬ÑèÀÆË\u0096ó¡¼ò\u009B\u008F\u0082\u0087\u009B\u009B$<\".\0oOQ\u001Cpj\u001468\u000F\u0003\u0011\u0008¢Úõáû×É×\u009A\u008C¡«ö\u009B\u0088\u0082\u0095\u0091u", "");
            }
            else if (mode == ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_._xxxx_x_x__x_xxxxxxxxxx_)
            {
                // The second mode's system text is much shorter than the first mode's.
                return Decrypt("¸¹æÎÜÆÈã¹¤ºò\u0092\u0082\u0084\u0092`\0;8LCN[U&i#\"<H\u0018\u001C\nèë\u0085¼½ðÃÛË¤ç½\u00A0¾Î\u009E\u009E\u0088id\u0004?<eEDJK.m'.\0D\u0004\u0018\u000Eìï\u0099°\u0081îÆÐÉ¬ë¡¬\u0082Ê\u009A\u009A\u008Cmh", "bêgÝ@Tu\u008EZÒ\u0002");
            }
            else
            {
                // A null result here still reaches ChatMessage.FromSystem if passed to the request
                // methods unchecked.
                return null;
            }

        }

        /// <summary>
        /// Joins the four caller strings with fixed texts according to mode. Only the first mode
        /// uses all four. The second uses first, second and fourth. The third uses only second. Any
        /// other mode returns null.
        /// </summary>
        public string BuildContextPrompt(___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_ mode, string first
            , string second, string third, string fourth)
        {
            // Order for the first mode is first, second, fourth, then third, each followed by its
            // own fixed separator, with three fixed texts at the end.
            if (mode == ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_._x___x___x_xxx___xx)
            {
                return Decrypt("", "") + first + Decrypt("«¢", "»\u000E©.Z1c´n+z") + second + Decrypt("", "uN?f\u0011æ\u001A") + fourth + Decrypt("e\u0006\u0019", "") + Decrypt("&\u0011å§èüîÐÞ\u0091ÔÖ¨¨ô²\u008CÉ\u0084\u009F\u009B&baoN@^R\u001E6$</\r\u000CO\u0014\u0018¤©", "~YQIHëÌ") + third + Decrypt("JCV\u001Cêï²àÏÒ\u008EØÉ°¾ñ\u00AD¬\u0083Í\u0087\u008FbduymB\r@Z i3??\u0017\r\u0010\u000Eäúü¶ûËÙ\u0092Ð®£«»¨\u0082\u009E\u0098\u0097n'as<BF]\u0018L3/ 4\u0012\0\u0013\u0004P\u008F\u0086", "*\u0083|>¢øý$¬ëB`ô\u0001") + Decrypt("¡\u0094a+bkOQGQY'j4 >\u000B\u001D\u0018\u001E¢æåãòÌÂÖ\u009A¨»ïâý\u0088\u008E\u0084\u009Cm{/rxA[\u001E\u0019\"2:u(\u000B\u000FQ\u000C\u001Aþù´ô×ÝÜÞÐ\u00A0ìªµ\u0094È\u0081\u0093\u0098a,gu\u0001EN]Xd&'*\u0014G\u000C\u0010\\âþ±ôúÇÞÀ\u009Bôé¼²¨\u0080\u0080\u0080Úflug0/&", "") + Decrypt("Íß·Ðêø\u0093Ó¯«££¹\u0081Ë\u0093\u0097x(`buAY\u0012M%?:u5\rJ\u0008\u0017\nô\u00ADæþÒÅÉ\u0097Ñ±¤¶¨Á\u009C\u0087\u0097\u0093%x{\u007F\u0001\\JNId$'-\u000C\u000E\0\u0010\\êþâýóÀ\u0083\u0094ò¬é©¸«\u0097Ì\u0081\u009Fqy\u007Fym@\0\u0013~\u000Eh\u0001\u0019\tD\u0019\u0017\tåæúµýÍÓ\u0091×Ùæ¹¼¾Â\u009D\u009F\u0087\u0097e~4rLJ\\BZ (s3\u000FH\u001B\u001E\u0018¤ûàöÖÎÊÐØã¯©¹²\u0096\u0081\u0091Õ", "");
            }
            else if (mode == ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_._xxxx_x_x__x_xxxxxxxxxx_)
            {
                // Here second comes before first, and fourth comes last among the caller values,
                // followed by three fixed texts.
                return second + Decrypt("±\u0080\u0083\u008F%~viQGAEXd8:6\u0015\u000B\nU\u001Eæª÷÷íËÌÀÏ§\u00ADð»·\u008E\u0089Ó\u008Ejl0qqI@\\M(&(v8\u001C\n\u001F\tìâ´\u009F\u0096", "") + first + Decrypt("Pk", "\u0087qwéæ") + Decrypt("c.=o;(\u0017\u001FR\u000BåôþúòÇ\u008AÔÀÓ³¾½\u00AD\u0087\u0085\u0089×\u0097h-`sG\t\\VP\"92=\u0004H\u000F", "\u0001\"IÍ9\u0089%") + fourth + Decrypt("ë\u0098\u0093", "MÐu÷\u0001") + Decrypt("úÔá±\u00A0£¯Ä\u0099\u0097\u008Aqgaex\u0008\u000BWX#/n95\r\u000FQ\u0015\nõù´ùÇÎÙÙ\u009E²¥§²Á\u0089Ï\u0097\u008EqiasRC\u000FUU%93:\u0014\u0002\u001CU\u001Aìæý÷èÃÉ\u0094Ù»é¤¿»Å\u009F\u0086\u0098/}\u007FgwF\u000B@\u001A/)\"3sna", "å,~#sÔv") + Decrypt("", "în¤ÑÚG") + Decrypt("Õàêäø\u0084ÆÇÊ´ç¬°ü\u0082\u009EÑ\u0094ef}a<\u0014\nBM]2\"$2\u0001\u001AP\u001E\u0010¥øûÿ\u0081ÎÆØÔ·£·½À\u0088\u009B\u0081\u0090mew5\0E[A\u001C-%%x2\t\u001F\u0011[öáñù¾\u0097\u0099\u009D", "I9W§Ùl$");
            }
            else if (mode == ___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_.____xxxx_x___xx__x___)
            {
                // The third mode returns second followed by one fixed text.
                return second + Decrypt("", "ª\u009945oøü\u0091G;");
            }
            // Reached for any mode other than the three handled above.
            return null;
        }

        /// <summary>
        /// Returns a fixed suffix, with text appended only for the modes whose numeric values are 1
        /// or 2.
        /// </summary>
        public string GetPromptSuffix(___x___xxx_x_x__x_____x_.__x_x__xxxxx_x__xxx__xx_ mode
            , string text)
        {
            // The enum is cast to int, so the test depends on the underlying numbers rather than
            // the member names; renumbering the enum would change which modes get the text.
            if ((int)mode is 1 or 2)
            {
                return Decrypt("¿\u0082\u0081Ûn\u007Fbl?THGK-'4w;\u001D\u000F\u001F\u000FòáùóñÝ\u008BÛ×à³¦°ü\u0085\u0085\u009D\u0094opg{{\u0003FPVX3,3>XI", "Ð¹\u008DÎ`À$") + text;
            }
            // For other modes the text argument is ignored.
            return Decrypt("", "Í;\u0012X3¾bèÏ/'");
        }

        /// <summary>
        /// Maps each of four model enum values to a model name constant from the OpenAI library's
        /// Models class.
        /// </summary>
        public string GetModelName(___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_ modelType)
        {
            switch (modelType)
            {
                case ___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_._x_x_x_x__xx_x_x_x__xx:
                    return Models.Gpt_3_5_Turbo;
                case ___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_.__x_xxx_xxxxxx_x_xx_xx_x:
                    return Models.Gpt_3_5_Turbo_16k;
                case ___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_.__x__xxxx___xxx_xx_x_x_x:
                    return Models.Gpt_3_5_Turbo_1106;
                case ___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_.__xx_x_xx_____xx__xxxx__:
                    return Models.Gpt_4_turbo;
                default:
                    // Any other value, including an undefined cast number, throws instead of
                    // falling back to a default model.
                    throw new ArgumentOutOfRangeException(nameof(modelType), modelType, null);
            }
        }

        /// <summary>
        /// 替换回复消息时相关文字
        /// </summary>
        public string StripLinePrefixes(string reply)
        {
            // Splits on '\n' only, so a '\r' from CRLF input stays at the end of each line.
            var by = reply.Split('\n');
            var e = new StringBuilder();
            foreach (var s in by)
            {
                // Decrypt keeps the input length, so both prefixes are two characters long, which
                // matches the Substring(2) that removes them. A line matching either prefix loses
                // those two characters.
                if (s.StartsWith(Decrypt("\u00A0±", "´²&üÉÂ\u009187Ú")) || s.StartsWith(Decrypt("oi", "\u0094(ö\u008E²")))
                    e.Append(s.Substring(2));
                else
                    e.Append(s);
                // A '\n' is added after every line, including the last, so "ab\ncd" becomes
                // "ab\ncd\n" and the output always ends with a newline.
                e.Append('\n');
            }
            return e.ToString();
        }

        /// <summary>
        /// 去掉第一行
        /// </summary>
        public string RemoveFirstLine(string text)
        {
            // Null and empty input are returned unchanged rather than turned into an empty string.
            if (string.IsNullOrEmpty(text))
                return text;
            int e = text.IndexOf('\n');
            // Text with no newline is a single line, so removing it leaves an empty string.
            if (e == -1)
                return string.Empty;
            // Keeps everything after the first '\n'; for example, "a\nb\nc" becomes "b\nc". A
            // leading '\r' on the second line remains.
            return text.Substring(e + 1);
        }

        /// <summary>
        /// 去掉开头的 \t
        /// </summary>
        public string RemoveLeadingTabs(string text)
        {
            // Null and empty input are returned unchanged; any other input gains a trailing
            // newline from the loop below.
            if (string.IsNullOrEmpty(text))
                return text;

            var s = text.Split('\n');
            var result = new StringBuilder();

            foreach (var line in s)
            {
                // The Length check guards line[0] for empty lines, such as the one produced when
                // the text ends with '\n'.
                if (line.Length > 0 && line[0] == '\t')
                {
                    // Only one tab is removed per line, so "\t\tx" becomes "\tx\n".
                    result.Append(line.Substring(1) + "\n");
                }
                else
                {
                    result.Append(line + "\n");
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Reverses a character-wise XOR, and because XOR undoes itself, the same routine also
        /// produces the stored form. The output always has the same length as data.
        /// </summary>
        private static string Decrypt(string data, string key)
        {
            // Only the first four key characters are read and summed, and the int sum is narrowed
            // to char. For example, characters summing to 300 give a seed of 300.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] ^= (char)((seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
