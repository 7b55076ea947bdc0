/*
 * Wraps a chat-completion client so callers can send one system message and one user message and
 * get back either the whole reply or its text pieces as they arrive. Failed responses become
 * exceptions whose text comes from a fixed code-to-message table. The class also assembles prompt
 * text from a prompt kind, a format, an optional subject and an optional instruction, maps a model
 * enum to the library's model-name constants, and trims replies line by line. Its fixed strings,
 * including the logger category and the table's keys and values, are produced at run time by the
 * private Unscramble routine, so the static fields depend on it during type initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using OpenAI;
using OpenAI.Managers;
using OpenAI.ObjectModels;
using OpenAI.ObjectModels.RequestModels;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using PromptKind = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxxx_x__xx__xxxx__x__xx;
using PromptFormat = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_xxx__xxxx_xxxxx_xx_;
using PromptSubject = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x;
using ChatModel = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x_xx_xx_x___x_;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    /// <summary>
    /// Instances differ only in the OpenAI client they hold; every other member is static or works
    /// purely on its arguments and static data.
    /// </summary>
    public class AiChatService
    {
        /// <summary>
        /// Created once for the type from a factory call whose category text comes from Unscramble;
        /// GetCompletion and StreamCompletion log each request and each failure through it.
        /// </summary>
        private static readonly ILogger Logger = _xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Unscramble("[~xfYSP.i\r:.\u0006D01<éãàþÌÝõÙÙ¬¢¶", "rón:Þ7\u009DP^ÄÆ/6"));

        /// <summary>
        /// Maps the error code of a failed response to the exception text thrown by both completion
        /// methods; GetErrorMessage falls back to a fixed text for codes that are absent. The
        /// collection initializer calls Add, so if two entries ever produced the same key, the
        /// static initializer would throw and the whole type would become unusable.
        /// </summary>
        private static readonly Dictionary<string, string> ErrorMessages = new Dictionary<string, string>
        {
            { Unscramble("", "J×Ij\u0011§\u0001"), Unscramble("", "\u001EÇ\u008FíQ") },
            { Unscramble("", "\u001AuIú»á¢"), Unscramble("", "ô!\u000FjVµ") },
            { Unscramble("\u000C\u0007\u000B\u0013\u0011ÛåýíÿÁÁÀÒ§", "\u0006\r¼\u0091-_ "), Unscramble("SK\u000BSZ#\"=&|\u0017\u0005Q\u000B\u001Aêè÷ïÇÍ\u0090ÚÑ¡©¿ô", "\r\u009D³¾)®") },
            { Unscramble("", "\u009Fý)8fõ¬\r"), Unscramble("\u0091¯¢¨°\u0088\u009E\u0091Ûfrr}zBHP\u001B/((w*\n\u0007\u0016\u0014¡äæûôÐ\u0085", "") },
            { Unscramble("\u007FwkyK[N,-", "¿\u008AuQÔ.=ïºcMu"), Unscramble("", "ën\u0086t¤\u0004ÙøÚ") },
            { Unscramble("", ""), Unscramble("ÈøôóÏÃÓ\u009B«º£¢»Ë", "") },
            { Unscramble("", "¾¢é@y$Òªa\u0099ï"), Unscramble("", "") },
            { Unscramble("", "#jÞ\u0019Y2p±1\u0092"), Unscramble("", "") },
            { Unscramble("éÍÆ×Öµ³", ""), Unscramble("[ufk@_G\u001A5!\"39D\u0004\u0007\r®", "Õ\u009C{\u001BÓ\u0082") },
            { Unscramble("", "wù\u0080\u00157©°"), Unscramble("", "5ïõ\u0098L0t") }
        };

        /// <summary>
        /// The single client used by both completion methods; it is assigned only in the
        /// constructor.
        /// </summary>
        private OpenAIService _openAiService;

        /// <summary>
        /// Requests from this instance use the given API key and go through the HttpClient passed
        /// in.
        /// </summary>
        public AiChatService(string apiKey, HttpClient httpClient)
        {
            _openAiService = new OpenAIService(new OpenAiOptions { ApiKey = apiKey }, httpClient);
        }

        /// <summary>
        /// Sends one system and one user message and returns the text of the first choice;
        /// temperature goes into the request unchanged, whereas StreamCompletion divides it by 100.
        /// An unsuccessful response always ends in an exception: a fixed message when it carries no
        /// error object, otherwise the text GetErrorMessage picks for its code.
        /// </summary>
        public async Task<string> GetCompletion(string systemPrompt, string userPrompt, float temperature, string model, CancellationToken cancellationToken)
        {
            // The request task is created before the log line and awaited only after it; the
            // cancellation token is handed to the library call.
            var completionTask = _openAiService.ChatCompletion.CreateCompletion(new ChatCompletionCreateRequest
            {
                Messages = new List<ChatMessage>
                {
                    ChatMessage.FromSystem(systemPrompt),
                    ChatMessage.FromUser(userPrompt)
                },
                Model = model,
                Temperature = temperature
            }, cancellationToken: cancellationToken);
            Logger._x____xxx__xxxxxxxx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("¸\u0086\u0098s|fxz\u0004jbp`$/90C\u001E\u001EX0öèúÚë\u0089ÇÞÊ\u00ADì¾µ\u0085\u008D\u0083Ö", "µ³ã\u009Eò ñåê¬2\u0015") + model + Unscramble("", "}\u0096%l¤~\u00A0\u0005"), Array.Empty<object>()), 38);
            var response = await completionTask;
            if (response.Successful)
            {
                // First needs at least one choice and throws if a successful response has an empty
                // Choices list.
                return response.Choices.First().Message.Content;
            }
            // Without an error object there is no code to look up, so this branch logs and throws
            // a fixed message instead of calling GetErrorMessage.
            if (response.Error == null)
            {
                Logger.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("=\tåéÏÜ¼ÑÏÀÍÚµ¹ô½\u0083\u0080\u009C\u0092\u009A&z}oJ\tEYU+#$4A\r\u001D\u0004\u0012ö", "\u0005×DQpÂ\u008A"), Array.Empty<object>()), 47);
                throw new Exception(Unscramble("", "Y§Òø³P\u0014®º"));
            }
            // The log keeps the raw code and the service's own message, while the thrown exception
            // carries only the mapped text, so callers see the table's wording and the details
            // stay in the log.
            Logger.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("q5)=\u001B(H\u001D\u0013\u000Cñîáí\u0080ÁÏÜÐ¦®ëø", "-N]e5Èi0\t") + response.Error.Code + Unscramble("«¿¹", "p,0¾¹\u0006Ý") + response.Error.Message, Array.Empty<object>()), 51);
            throw new Exception(GetErrorMessage(response.Error.Code));
        }

        /// <summary>
        /// Yields reply text piece by piece as streamed chunks arrive. Because this is an async
        /// iterator, none of this body runs, including the log line, until the caller starts
        /// enumerating. No cancellation token is taken here, so a consumer ends the stream by
        /// leaving its await foreach loop.
        /// </summary>
        public async IAsyncEnumerable<string> StreamCompletion(string systemPrompt, string userPrompt, float temperature, string model)
        {
            // Temperature is divided by 100 before it goes into the request, so a caller value of
            // 70 becomes 0.7.
            var responses = _openAiService.ChatCompletion.CreateCompletionAsStream(new ChatCompletionCreateRequest
            {
                Messages = new List<ChatMessage>
                {
                    ChatMessage.FromSystem(systemPrompt),
                    ChatMessage.FromUser(userPrompt)
                },
                Model = model,
                Temperature = temperature / 100f,
                Stream = true
            });
            Logger._x____xxx__xxxxxxxx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("}A]1>868F,$2¢êñûò\u0085ØÜ\u009A\u008E¸ª¸\u009C\u00ADË\u0085\u0090u`/{r@N^\u0019", ">M¦ûàÜ\t") + model + Unscramble("ÆÁØ", "\u001E=~\u000Fe"), Array.Empty<object>()), 69);
            // Each chunk is checked on its own, and pieces already yielded stay delivered even if
            // a later chunk fails and the loop throws.
            await foreach (var response in responses)
            {
                if (response.Successful)
                {
                    // A chunk with no choices gives null through FirstOrDefault and the
                    // null-conditional, and empty delta text is skipped too, so the consumer
                    // receives only non-empty strings.
                    var content = response.Choices.FirstOrDefault()?.Delta.Content;
                    if (!string.IsNullOrEmpty(content))
                    {
                        yield return content;
                    }
                    // Successful chunks never reach the error handling below.
                    continue;
                }
                // Failures are handled as in GetCompletion: a fixed message without an error
                // object, otherwise the code and message are logged and the mapped text is thrown.
                if (response.Error == null)
                {
                    Logger.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("xN \"\u0012\u0013A\u001A\n\u0007\u0008áøæ¹ÆÆÇÙÙ§ê¦±«\u008EÍ\u0081\u0095hd~oq\u0006HFI-;", "éMÍ2(uºÊ\u0001"), Array.Empty<object>()), 83);
                    throw new Exception(Unscramble("½\u0081\u009D\u0093j{}:dZ]YOj", ""));
                }
                Logger.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("\u000E8*8\u001C-K\0\u001Cñòëæè\u0083ÌÐÑÓ£©îû", "²\u0083\u0015õ") + response.Error.Code + Unscramble("aeo", "@\u0002\tõ®ÇâaÏ") + response.Error.Message, Array.Empty<object>()), 87);
                throw new Exception(GetErrorMessage(response.Error.Code));
            }
        }

        /// <summary>
        /// Returns a string as long as text, made by XOR-ing each character with a mask that starts
        /// from a seed taken from key and grows by 7 per position. Only the first four characters
        /// of key are read, so key needs at least four or the indexing throws
        /// IndexOutOfRangeException. Example: key characters with codes 1, 2, 3 and 4 give seed 10,
        /// so position 0 uses mask 10, position 1 uses 17, and position 40 uses (10 + 280) % 255 =
        /// 35.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The sum is cast to char, so it wraps modulo 65536 before it becomes the seed.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The remainder operator binds tighter than XOR, so the mask is (seed + i * 7) %
                // 255 and lies between 0 and 254; applying the same key a second time restores the
                // input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Looks up the user-facing text for an error code and returns a fixed fallback for any
        /// code missing from ErrorMessages. A null code is not treated as missing:
        /// Dictionary.TryGetValue throws ArgumentNullException for it.
        /// </summary>
        private string GetErrorMessage(string errorCode)
        {
            if (!ErrorMessages.TryGetValue(errorCode, out var message))
            {
                return Unscramble("TfdxrSE\u0012\\25!'r", "\u009Fízø5\nÒª\u00ADÓ");
            }
            return message;
        }

        /// <summary>
        /// Chooses one of three template families: no subject and no instruction, instruction
        /// requested, or subject given. Within each family the prompt kind picks the template, and
        /// for the first two kinds the format chooses between the default-format text and one
        /// shared alternative. Kinds without a case return null.
        /// </summary>
        public string BuildPrompt(
            PromptKind promptKind,
            string content,
            PromptFormat format,
            PromptSubject subject,
            bool includeInstruction,
            string instruction)
        {
            // This test runs first, and when includeInstruction is true the next branch wins
            // whether or not a subject is given.
            if (subject == null && !includeInstruction)
            {
                switch (promptKind)
                {
                    case PromptKind.___x_xxxx__x_xx_x__xxx_x:
                        // Format is compared only with its default value, so every non-default
                        // format falls through to the same alternative template below.
                        if (format == default)
                        {
                            return Unscramble("", "") + content + Unscramble("WP£èäì¿ÑÄÀÓâ¤¿¥»Å\u0085\u0087\u009Foz0vj\u0005IRY)h#3+\u0001\u0007R\u0016æ§úýù\u0083ÞÔÀËæ¢¡¯\u008E\u0080\u009E\u0092Ð\u000C\u0007", "C«!eúùìJ6ï¦ù¦¯");
                        }
                        return Unscramble("öÎ¦«¥½ÿ\u0087Í\u0087\u0092nc}ym\u0006YQC6i?\"*\t\u0005\u001D\u001F¡üç÷é\u0084ÇÛÊ´´îº©\u0097Ê\u0094\u0080aj~yyP\n^^\u001Fd", "\u009A\u0082KM:+?ê A") + content + Unscramble("", "*\u0001ó\u0012^\nê)__±ä\u0092");
                    case PromptKind._x____x___x__xx_x_xx__:
                        if (format == default)
                        {
                            return Unscramble("SriryP^\u0011Y\u001F(899\u0007\u001BP\u0018\u0018¥ÿæø\u008CÜÀÆÔ§¸ò¿\u008F\u0095Î\u0081\u0094a+tvLKABU--q,0\u0016\u0004\u0017A¢«", ">+\u009Bú?ïe¢\u007FÎ8ünÎ6w") + content + Unscramble("<\u000B&9", "");
                        }
                        return Unscramble("$\u001C\u0010\u001D÷ï±ù¿ÊÄÇÏâ¦¶÷\u00AD\u0090\u008EÞ\u008Emyytm\u0005X[[5h.$8D\u000E\n\u0018í÷âðï\u0083Å×\u0082\u009Fä", "Ë\u009Eï\r\u0091") + content + Unscramble("ÉÜó\u000B", "¶¥ô\u009AÒþé");
                    case PromptKind._xx____x_x__x__x_xx_x_xx:
                        // In this family the third kind ignores format and wraps content in a
                        // single template.
                        return Unscramble("", "Ù(Ê\u0006\u0012+£oç") + content + Unscramble("\u000C\u001B6I", "");
                    default:
                        return null;
                }
            }

            // The instruction text is used only in this family; the templates for the first two
            // kinds embed content twice and place the instruction after it.
            if (includeInstruction)
            {
                switch (promptKind)
                {
                    case PromptKind.___x_xxxx__x_xx_x__xxx_x:
                        if (format == default)
                        {
                            return Unscramble("Jbr\u007FQI\u0013[a;&;4\u0008\n\0Yôâöá¼ÌßÅÔÖ¨¨ô½\u008D\u009BÐ\u0083\u0096c-`tR@S\u0017\u001C", "\u00811på5#\u001A¹") + content + Unscramble("èýø½\u0093\u0099Ô\u008Cj~y8rI_Q\u001B+=5:-E\r\u0007Zäéìþ½ÈÎÄÜ¬ç¡³ü\u0097\u0082\u0094Øtbva<L_ETV((z{7\u001A\u0015W\níé³üÎÄÃÙÊ\u00AD¥µù\u0094\u0088\u009E\u009C\u009Fw+tvR\u0007MZR7/),\u007F\u0007\u000F\u001B\u000Eö©²", "\u009E³H0Ss\u0098") + content + Unscramble("", "E\u0080\u0084¬Ã") + instruction + Unscramble("hG^", ".u&|y\u009Fq_\u001Dj");
                        }
                        return Unscramble("·\u0089fke}?G\rGR/ <6,E\u0018\u0016\u0002õ¨àãéÈÂÜÜà³¦´¨Ã\u0086\u0098\u008Btt.ziW\nT@^+=8>\u0011I\u001F\u0011^§", "`ÔíÑ+:¡Õ»") + content + Unscramble("ÕÒ&oao\u0002^YCVe!<(\u0004H\u0006\u0002\u0018éø²øÔ\u0087ËÔß«ê½½©\u0083\u0081Ô\u0094e*epz\u0006YQC6i?\"*\t\u0005\u001D\u001F¯¨Úåø\u0084ßÚÜà¡¡¹°\u008C\u009D\u0098\u0096g'zzlJIB\u0018Y)?t8\r\u0007\u0004\u0012\u0006ñ¬òøÎÝÛ\u0096\u009F", "¾bµ!B¦5") + content + Unscramble("\u0097\u0090ã¨¤¬ÿ¢¢ÔµL^1qqEAA_'i$?;\u0008L\u001A\u0014¡ñàãï\u0084Ù×Ê°¨\u00A0¦¹ÙÊ", "\u009AU#¢\u009D-½A~") + instruction + Unscramble("\u0093ÎÁ", "Ý^µËÕ§Ì3");
                    case PromptKind._x____x___x__xx_x_xx__:
                        if (format == default)
                        {
                            return Unscramble("\\czCNAM`&n;)\u000E\u0008\u0014\n_éë´è×Ë\u009DÃÑµ¥°©Á\u008E\u0080\u0084Ýqdv:GGCZR3\"<>@\u0013\u0001\u0005\u0015à°±º", "jÊ3¦\u0083") + content + Unscramble("´³\u0084þÁÜà³¦°ü\u0085\u0085\u009D\u0094opg{{\u0003^^HV%>t=\r\u001BP\u0014\u0011ëøöâÕ\u0088ÎÔÒ±¿òû", "") + content + Unscramble("ÅÂÕ\u009Eq\u007F2]o\u0007`zhc#?;3\u0013\t\u0011[öáõú¾ÌÂ\u0093Ã®½½ö¯\u0081\u0098\u0082\u0096o{j,=", "") + instruction + Unscramble("Ó\u000F\u0006", "\u0092\u0015þWq\u001B");
                        }
                        return Unscramble("", "SN¨\"±'?Ú3§\u0003\u008A") + content + Unscramble("9\u000C\teD[e8;?A\u000E\0\u001A\u0011ëüû÷Ç\u0087ÚÚÌª©¢ø¹\u0089\u009FÔ\u0098lde}gR\rUY-<$w|", "\u00194üÐ\u0006OXêU\u001E¤BO<¤º") + content + Unscramble("", "Ýºuø)ñ") + instruction + Unscramble("°¯¦", "");
                    case PromptKind._xx____x_x__x__x_xx_x_xx:
                        return Unscramble("", "õ¨9\u0092") + content + Unscramble("", "üô~¨üð") + instruction + Unscramble("vUl", "vú|j¢ ");
                    default:
                        return null;
                }
            }

            // Both earlier branches return for every kind, so reaching this line means
            // includeInstruction is false and subject is non-null, which keeps subject.Name from
            // dereferencing null.
            string subjectName = subject.Name;
            switch (promptKind)
            {
                case PromptKind.___x_xxxx__x_xx_x__xxx_x:
                    if (format == default)
                    {
                        return Unscramble("", "") + subjectName + Unscramble("8\r\u0008LDX%?7y\u0001G\u001D\u001C\u0011êæðê¿ÒÈÌÏâ¦¥£²\u008C\u0082\u0096Údfb7jMI\u0013N.8&5}F", "ÊqD\u0099yãOb\u0094") + content + Unscramble("¿\u0088\u008BÐÌ´ç¹¼¨\u008BÊ\u009C\u0097rb.|hFGB\u0018^2m1:\u0001\u0001P\u001B\u001BóéÿºÎÎ\u008FÂÕ¡ë¦¼\u0098\u0093Î\u009A\u0089pg{wE\t$?", "ìä\u0007ÄV$2\u0015wWáóâë=Uò");
                    }
                    return Unscramble("Àþ·êÍÉ\u0093Ù®¦»³¥\u0090Ë\u009D\u009F!*", "ýÕëÉ\u0089ë") + subjectName + Unscramble("¢«®öîÆËÅÝ\u009F§í§²\u008F\u0080\u009C\u0096\u008C&yqcV\t_BJ)%=?A\u001C\u0007\u0017\t¤çûêÔÔ\u008EÚÉ·ê´\u00A0¾\u008B\u009D\u0098\u009Ep*~~?\u0004", "-\u0098\t±&R\\áÑ\u0007\u000C=6") + content + Unscramble("", "\u000C /.\u008Fé¸");
                case PromptKind._x____x___x__xx_x_xx__:
                    if (format == default)
                    {
                        return Unscramble(")\tN\u0001\u0014æªò÷ñÒÈÌÏâ¦¶÷ü", "t&\u008A;aG") + subjectName + Unscramble("EBU\u000FöíöýìÒ\u008DÕ\u009B¬¼½µ»\u0097Ì\u009C\u009C\"zeu3QCCS\";o02\u0016K\u0006\u0011å§èúðÏÅÆÑÑ¡í\u00A0´\u0092\u0080\u0093ÍÞ$", "3,\tþÃ£Å,ß") + content + Unscramble("\u0011\u0014KB", "");
                    }
                    return Unscramble("", "") + subjectName + Unscramble("", "I\u008Fjm©ßÖ\u009Ad¸") + content + Unscramble("ÔÓ\u000F\u0006", "");
                case PromptKind._xx____x_x__x__x_xx_x_xx:
                    return Unscramble("Ii.atF\nRWQ2(,/B\u0006\u0016W\\", "VJ:%ÐËùÁ\u008CgKk,=") + subjectName + Unscramble("\u0016\u0017b>\">*\0L\u0012Z´¸¿¶éË\u008B\u008A\u0089ðç¹º®\u0087Ê\u0082\u008Dmjoge\u0003E_\u0018K.(t=\r\u0005\u001C\u0018\tìâôºÕÇßßÞä¾¡°\u008E\u0080Î¸\u009Dv`vvWI\u000ESS1'0,+\u000F\u0003\u0013A¢«", "U\u0095ÖrÎq¨î\u0090") + content + Unscramble("{Nmd", "");
            }
            // Reached only for kinds without a case above, matching the null default of the other
            // two families.
            return null;
        }

        /// <summary>
        /// Returns a fixed instruction text for the first two prompt kinds and null for any other
        /// kind; the first kind's text is far longer than the second's.
        /// </summary>
        public string GetInstructions(PromptKind promptKind)
        {
            if (promptKind == PromptKind.___x_xxxx__x_xx_x__xxx_x)
            {
                return Unscramble("Q#\u001F\u0019\u0016\nìãý\u0090¨éËÀØª¿§«\u0085\u0094ÂÕ½rbsmIH@?5J\u000B#1%\t\u0003\u0015[ÁæýúûÈÃÁÛµ¡¹³ý¥\u0082\u0080ÙGg}ux\u0004fGJ%2#_Uj)\u0010\u000C\u001Eêäúú\u0082àÃÛß«¨óòª©¹®Ô\u000F\u0005\u001AYNFLYO .r\u001C\u0018\u0017\u000B\u0007\u0015æäòý\u0095¯¤óÉ£§´÷\u009D\u0084\u0082\u008A\u0095l)GrmQ\u000C\u001B\u000B\u0006|f\\Tm'\u0013\u0012å§ÚôôÌÏ\u0091ùÖ´½»©\u0096ãùþ°gy}tLH\\\u0017\u007F,>s;\u000F\u000CO%\råè÷¹íÒÝÐÉ®ÀØÑ\u0090\u0095\u0085\u009F\u0094pb1YvT\rgS->Z^W1\u0004\u0016ZÃçáóäÅÙÖ³ÉÎ\u009A\u0082\u009DÃ¢\u009E\u008Cek.th\u0003dTO\u001F\u001F\"&0E\u001AP=8Î¬ÒóÓØÀÄÉÎÂÛ\u008E\u0092\u008E\u0089\u009D\u0088$I`vTOKGOc\u00040,6\t\u0003\u0015\u0017¢Äõúñ×ÅÒÖËÁ\u008E³¯\u008B\u0098\u0082\u0098bm/SsCB\\\\%5';;icx<\u0016õùæòÀÜÄÒÚå\u008D£¿\u0093\u009C\u009A\u0084\u0098%_jiUMB\u0016\u0015\u0005\u0005}\u0018!6CFKª\u0080\u0098\u0091ÚÇßØÂâ\u0088¦¾¿\u0091\u0085\u009C\u0094.)QrlJ_C[\"-o\u00133\u0003\u0002\u001C\u001Cåõçûû©£¸±û£¿£²\u0096\u0093\u0095\u0085ÞAa}\u007FG[:>7\u0003abo$H<\u0002\u000Fíà÷¹åÆÉÙÙã½¸¬·Æ¬\u0092\u008FfxsmmHHF\u001Bdi\u0016;?\u0017\t\0p\u0088\u0081ÉùèÖ\u008Bøíó\u0083î¡©\u0091\u0088\u009E\u009Eai.prDC_]Lf*=-\u000B\u0007\u0017W\níéúè\u0081ÊÊÅÉäíòµ\u008F\u0092\u008A\u0090\u008Fp*\u0018\u0010)oKGYd9q/7\u0007\u0019T\u0018íüüó¾ÍÍÃÊ¤¦ï¿»Ä\u008AÒ\u009Dsgas=LBF\u0019!)n45\u0011\t\u0003\u0019\u0019ò\u00ADùòÆ\u0089ÑÞÌÏÅÚ\u0092\u008E\u009FÏ·ÝG~rtE\u0008aSJd\t=<\t\t\tUK³½±ÐþÂ\u008D\u0087\u009B\u0087§·¾°\u0080\u009FÓ©g\u007Fue{A\u000C~S%h\t:4\u0003\u0003\u0006s\u0089ÆççÿÑË×ÌµÏÄ\u0097²\u0094\u0080\u009C×¿o\u007FwiCOD=7LE\u00105\u000F\u000B\0\u0004\u0019á\u0081\u009B\u0090íÎÂÜÈ¢¸¨ø\u009E\u008F\u009F\u0097\u0089ble\u0012\u0016/$u\u0016sy\u0013w\t\u0004\u001E\u0007\u0012îï\u0085\u009F\u0094\u00ADé\u009F\u008Bà\u0094¾¼®\u008A\u009Eûñ\t\u000EMzxFDPUZf\u00055-\u0007I2\u001B\u000Bà\u0086\u009A\u0093¨ëÀÒØªª¿¼À³\u008F\u0096\u0095p+PuUB$<5J\u000F|j\u001CF%\u0015\u000Céìéò\u0094¬¥ºüî\u0089âçå§áûð\u0008N\"',\u0013\u000B|P'/:==\u0014\u0001{q<ôìçóÇÚ\u009C\u0097ÿ³¥²®\u0088\u0087\u0081üô\u000C‐^sSILZXd$<y\u0014\u000F\u000BU4öîâ÷ñ₻§½²óðåáþ¢\u009E\u0092\u0094f)Svp\\C]\u001A,!+{<\r\u0019R\u001AïëâüïÊÅß²¶ÏÿäêÚÉ¸\u0098\u008Cow{u\u0002hYE\u001E\u0014xcjA\u0001\u0001\u0015\u0014àîüíª®§ôÕ±ê\u0097ª¾\u0088\u008E\u0091ÛEfx\u007FwR\r\0\u000E{yZ^W$\u0005\u0001ZÈæëÿü\u0084íÞÐ§¯ºõíÛØûñ\tDftnHBX\u0018{')&2B\u0004\u0019\u0013SäåáºÂÇÃÚÔ·¢½·êîç¶\u008Eexz9lF@QU--q91\u0002M$\u0012îæä·øÉÅÖÉá¡¡¢²Ä£\u0093\u0097fi}\u001C\u0014-cWK%`=u+\u000B\u000B\u0005X\u001Céøøÿ\u0082ÁÑÇÎ\u00A0¢ó³\u0087È\u008EÖ\u0099wc}\u007F\u0001@FB\u001D%%r8\t\u0015\r\u0007\u001Dåþ±õöÂ\u008DÕÒ°ÃÙÞ\u0096\u008A\u009BÓ»\"KbvpA\u000C}_6h\r98\r\u0005\u0015Y··¹µÔÂÎ\u0091\u008B\u009F\u0083£³²\u008C\u008C\u0083×\u00ADc{qiGM\u0010zW!l\u00156\u0008\u000F\u0007\u0002w\u008DÎóëÌÞ\u008EôÊª«¥±°\u0088çýòBgttvG\rqZ0!1%*oez8äûüÿø\u0084èÝÕ¥ª¯»Öêãµ\u009DrpgafFX\u0011\u007FS/)1)h`9\u0019\u0010êúòîÈÇÁÅ\u0091ä\u008A¤°\u0081\u0093\u0087\u009A\u0092\u000E\u0002\u001BZOIMZN'/[QVo,\u001D\t¢ÏâöðÆÉ\u0093ü\u00AD¡¨¾©ÄßÇÀ1\u0002\u0006\u001F\u0014gD\\Z/5*0|&\u0012\u0001\u001D\rïèúøÇ£¹þÐ¶¼º¨\u0080\u009C\u0086\u0099\u0093v 3[WANBT+%XPi⁻#\u001C\u000Eâéýý¿ÉÃ\u0094Ïª¬ð\u009F«\u0081\u009F\u009C\u0094‟\u0003\u0019\u001E_HI_S h\n7/\u000C\n\0\r\u008A\u008E\u0087×ùÐÙØÝ\u009F\u0085¢¸¾\u008F\u0088\u009Eý÷\u000FN|nAB\u0010n[$+6(kaf2\u0018öüûíÚÂÜ\u0095û¯£µ½\u00ADìäý¿jiz8MSYUUH@\u001D>2\0\u001F\u0007\u0015ïíü\u009C\u0094\u00ADé×Ê³®«õ\u009F\u008C\u0086\u0094\u0095ai\u0004\u001C\u0015gOCOV271)B.\u001C\u001E\u001Aàþ\u0099\u0093ïÉÙ×Ñä\u008A¤°\u0081\u0093\u0087\u009A\u0092\u000E\u0002\u001B\\\r\u0015m\u0015t\"=:=&\u0003g}rÄ¦Ñº¯\u009Dï¹³\u0097¡«³²\u0097ÇÒ¸wanbtKE80I\u0001cdi&J\"\u000C\rïæñ»çÈ×ÛÛå»º®\u0089È®\u0090\u0089`~qoSFJD\u001Dbk\u00145\u0001\u0015\u000B\u0006v\u008A\u0083×÷êÔ\u008Dþïñ\u008Dð£«\u0097\u008E\u009C\u009Ccg0rpBE]_2h(?+\r\u0005\u0015Yôïëüî\u0083ÈÔËËæëô·\u008D\u009C\u0094\u0092\u008Dr,\u001E\u0012+aUE[b?s-\t\t\u001BV\u001Eëþþý\u0080ÏÏÅÌ¦¤ñ±¹Æ\u008CÔ\u009Fqe\u007F}?ND@\u001B#'p67\u0017\u000F\u0001\u001Bçü¯ûôÀ\u008BÓÐ²ÍÇÜ\u0094\u008C\u009DÑ¹ E|trG\n\u007F]Hf\u000F;>\u000B\u0007\u0017WIµ»³ÒÀÌ\u008F\u0085\u009D\u0081¥µ°\u008E\u0082\u009DÕ¯a}wkEC\u000ExU'j\u001746\u0001\u0005\0", "F\u009E<:!¯ Ø");
            }
            if (promptKind == PromptKind._x____x___x__xx_x_xx__)
            {
                return Unscramble("", "ÑõE\t\u0082BÕBw}è");
            }
            return null;
        }

        /// <summary>
        /// Joins the caller's texts with fixed connecting fragments, in an order set by the kind.
        /// The first kind places firstText, secondText, fourthText and then thirdText before a
        /// closing block. The second kind starts with secondText, then firstText, then fourthText.
        /// The third kind follows secondText with one fixed block. Other kinds give null.
        /// </summary>
        public string ComposePrompt(PromptKind promptKind, string firstText, string secondText, string thirdText, string fourthText)
        {
            if (promptKind == PromptKind.___x_xxxx__x_xx_x__xxx_x)
            {
                return Unscramble("Y|~\u0002O_[R*;:4\u0006H\u0006\u0005]å«ÆüØÓ\u008EúÉ·¦¸¶ºÆ\u0082\u009AÛwbt8kI]]Xb&6w|$\u001A\u001A\u001Bõáàø¿\u009E¡¸", "¼zÙû¼Ûâ") + firstText + Unscramble("ÿö", "È¥@GA\u000FÏ\u0099") + secondText + Unscramble("^a`<N_BL\u001F4('+\r\u0007\u0014W\u001BýàæéÈÞÊÚÄä¢¼ù\u0094\u008F\u008BÕ\u0090eeulA@K\u0015\\", "gõÃåêòu¹") + fourthText + Unscramble("ú«¢", "\u00873\u008CSM^¦²") + Unscramble("Wbt8yO_GOb%99;E\u0005\u001DZõàê¶òÑßÞÐ®¢î¦´\u008C\u009F\u009D\u009C ek5>", "T\u0095ü\u001C±Y") + thirdText + Unscramble("", ";\u00924ú$\u008F\u0011Aê4*pü<") + Unscramble("", "nÍ\n$m\u0016ù\u009F>") + Unscramble("ÃÁµÒìþ\u0091ÑÑ¥¡¡¿\u0087É\u0091\u0099\u0087&b`sG[\u0010C[=8s3\u000FH\u0016\u0019\u0008ö«àüÐË×\u0095Ó·¢´ªÿ\u0092\u0085\u0095\u0095#~y}?RHLOb&%#2\u000C\u0002\u0016ZèüüóñÂ\u0085\u0092ð®ç·º©\u0091Ê\u0083\u009Dswa{oF\u0006\u0011|pf\u0003\u001B\u000FB\u001B\u0015\u0007\u001Bäø³ûÏÑ\u008FÙÛä¿º¼À\u0093\u0081\u0085\u0095gx2pNDB@X&.q11F\u0019\u001C\u001E¢ùâøèÌÈÖÞá\u00AD··°\u0094\u0087\u0097×", "\u0086b9e7\u0093ÓYÜy");
            }
            if (promptKind == PromptKind._x____x___x__xx_x_xx__)
            {
                return secondText + Unscramble("", "") + firstText + Unscramble("ÝÔ", "") + Unscramble("", "¹;àô>Ô") + fourthText + Unscramble("\u0007d\u007F", "") + Unscramble("", "¯ìd\u008C\u008FLltÕ") + Unscramble("", "") + Unscramble("", "í#\u008F~nxA£\u0087ú¿øv\u007F|ù");
            }
            if (promptKind == PromptKind._xx____x_x__x__x_xx_x_xx)
            {
                return secondText + Unscramble("÷ÏËÛ\u009C\u00A0¸´¹«\u008F\u0083\u0093Ûb*}qlR\r]Ub=82~\u0016\u0019\u001E\u0017àúöº½ÑØ×\u0099¡ç®ÿ¼Ã\u0089\u0099\u0099rfmayQ\u0004\u0011|Pf#;/B\u001C\u0003\u0012^ñäöºÁ\u0085Ï\u0096Þ¬ª\u00A0¸\u0083\u0093\u008B\u0087Übd`9LN]AOm", "L.\u0097\u008EÑ\"");
            }
            return null;
        }

        /// <summary>
        /// Only the second and third kinds end with the caller's text; every other kind, including
        /// the first, gets a fixed suffix that does not contain it.
        /// </summary>
        public string BuildSuffix(PromptKind promptKind, string text)
        {
            bool appendText = promptKind == PromptKind._x____x___x__xx_x_xx__ || promptKind == PromptKind._xx____x_x__x__x_xx_x_xx;
            if (appendText)
            {
                return Unscramble("\u001C#&z\u000C\u001D\u001C\u0002]öîáéÏÉÊ\u0095Ù»©½\u00AD¬\u008F\u009B\u0091\u0097z*xv?REQ\u001B$&<;1\u0012\u0005\u001D\u001D¡äîøúÑÊÕÜúç", "ç7\u0095\u0090") + text;
            }
            return Unscramble("Wzi\u0003KC]\u001F'm<>\u000E\u0019\u0016\u0002\u0012¥íàéÈÛÛ×Ó°ë¥±\u008FÇ\u0087\u0086Üee2|XWKGHc+%x,\u0013\0\u0019\u001AðàêþðÂ\u008CÐÕ¬¸£³¥Ä\u009F\u009D\u0089hk|8", "");
        }

        /// <summary>
        /// Translates the model enum into the model-name string constants of the OpenAI library's
        /// Models class, which is the form GetCompletion and StreamCompletion put into their
        /// requests. Five enum values are mapped.
        /// </summary>
        public string GetModelName(ChatModel model)
        {
            switch (model)
            {
                case ChatModel.___xxxx___xxx__xxxxxx_xx:
                    return Models.Gpt_3_5_Turbo;
                case ChatModel._xxxx__xx___x_x_x__x__x:
                    return Models.Gpt_3_5_Turbo_16k;
                case ChatModel._xx_xx_x_xxxxxx_xx_x_x__:
                    return Models.Gpt_3_5_Turbo_1106;
                case ChatModel._____xxx_____xx__x_xxx:
                    return Models.Gpt_4_turbo;
                case ChatModel._x____xx__xxxx__xx__x_:
                    return Models.Gpt_4o;
                default:
                    // Any value without a case, including one cast from an unlisted integer,
                    // throws here instead of producing an unknown model name.
                    throw new ArgumentOutOfRangeException(nameof(model), model, null);
            }
        }

        /// <summary>
        /// Removes a two-character marker from the start of each line that begins with either of
        /// two fixed markers and leaves other lines unchanged. Every line, the last included, is
        /// followed by '\n', so the result gains a trailing newline: "ab\ncd" becomes "ab\ncd\n".
        /// </summary>
        public string StripLinePrefixes(string text)
        {
            // Splitting only on '\n' leaves a '\r' at the end of lines from CRLF text, and the
            // marker check at the start of such lines still works.
            string[] lines = text.Split('\n');
            StringBuilder builder = new StringBuilder();
            foreach (string line in lines)
            {
                if (line.StartsWith(Unscramble("\u0012\u001F", "S\u0091oã\tßÆ")) || line.StartsWith(Unscramble("ðÄ", "")))
                {
                    // Both markers are two characters long, which is why exactly two characters
                    // are dropped.
                    builder.Append(line.Substring(2));
                }
                else
                {
                    builder.Append(line);
                }
                builder.Append('\n');
            }
            return builder.ToString();
        }

        /// <summary>
        /// Drops everything up to and including the first '\n', so "a\nb\nc" gives "b\nc". Text
        /// without a newline gives an empty string, and null or empty input comes back unchanged.
        /// </summary>
        public string RemoveFirstLine(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            int newLineIndex = text.IndexOf('\n');
            if (newLineIndex == -1)
            {
                return string.Empty;
            }
            // When the only newline is the last character, as in "a\n", the result is an empty
            // string.
            return text.Substring(newLineIndex + 1);
        }

        /// <summary>
        /// Removes at most one leading tab per line, so "\t\tx" becomes "\tx\n". Like
        /// StripLinePrefixes, it adds '\n' after every line, the last included, while null or empty
        /// input is returned as it is.
        /// </summary>
        public string RemoveLeadingTabs(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            StringBuilder builder = new StringBuilder();
            foreach (string line in text.Split('\n'))
            {
                if (line.Length > 0 && line[0] == '\t')
                {
                    builder.Append(line.Substring(1) + "\n");
                }
                else
                {
                    builder.Append(line + "\n");
                }
            }
            return builder.ToString();
        }
    }
}
