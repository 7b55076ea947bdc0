using OpenAI;
using OpenAI.Interfaces;
using OpenAI.Managers;
using OpenAI.ObjectModels;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels.ResponseModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio;
using WelreLio.Common.Logging;
using static WelreLio.AI.BrainTypes;
using static WelreLio.AI.BrainTypes.CodeLanguage;
using static WelreLio.AI.BrainTypes.AiModel;

namespace WelreLio.AI
{
    public class OpenAIApi
    {
        private static readonly Dictionary<string, string> ErrorMessages = new Dictionary<string, string>
        {
            { Decode("", "u½fÑ(ôú\u0087=¿\u0083î"), Decode("\n$!-+F\u0019\u0011\u0003ö©ùä¾ÑÃÜ\u009A\u00AD§¡±ó", "") },
            { Decode("", "\u009E²å\u0017w"), Decode("", "\u000EÃp\u0019½~z\u00AD") },
            { Decode("", "\u001FåÌãá\\"), Decode("", "\u0082\u009EåÑ¿wÑa\u0082í-5©âw") },
            { Decode("»¼\u009C´\u0086\u0096jmaeBASQ\\%#+1", "«(<Æ\u008EÌ"), Decode("", "\u0098Ò\u0001ÓàXAµ") },
            { Decode("", "¹¯= áÁºéñq/O¨$"), Decode("UkdiFYE][f(:?\u0012\u0006\u0019\u0019\n¥ûòé\u0081ÆÀÂ\u009D¢¤§·\u0084É", "úÄ\u0084ÂR®àÉ¡v") },
            { Decode("õíê÷ÄÆÛéÏ¡º§°\u0092\u0082\u008A", "$E;à|¹"), Decode("ÎúöÍÁÁÑ\u009D\u00AD¸¡¬\u0085É", "álÞ_Ò|±Z\u001Aó") },
            { Decode("ÓÉÛÓâ¨¢¿°\u0094¸\u008B\u008D\u009Fanv|D", ""), Decode("", "aÂüéËb\u009D") },
            { Decode("ªº\u0095\u0082\u0081\u0089`oN}gNLAH6,4", "¬\u0017!ó"), Decode("", "") },
            { Decode("4.#03\u0016\u001E", "Wmx\u0003\u00A0¬ä\u008E<"), Decode(";\u0015\u0006\u000BàÿçºÕÁÂÓÙä¤§\u00ADÎ", "\u0014(Cé¿ð÷÷\u0001¹") },
            { Decode("", "½\u0088Uôc\u009E"), Decode("wIBO$;;v-\u0005\u0012\u001E\u0016áã®âýÐ\u008AÜÙÓ\u00A0¢¦¶\u0087\u008DÞ", "JC\u001Dz\u0087") },
        };
        private OpenAIService _service;
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("©miQh@AA\u0018~+97w!.-\u001A\u0012÷ïÿìÚÈÊÝÕ§", "\u0091<êE¨;Õ£¹1½°\u0092"));
        public OpenAIApi(string apiKey, HttpClient httpClient)
        {
            _service = new OpenAIService(new OpenAiOptions() { ApiKey = apiKey }, httpClient);
        }
        public async Task<string> GetCompletionAsync(string systemPrompt, string userPrompt, float temperature, string model, CancellationToken cancellationToken) 
        {
            var completionTask = _service.ChatCompletion.CreateCompletion(new ChatCompletionCreateRequest()
            {
                Messages = new List<ChatMessage>
            {
                    ChatMessage.FromSystem(systemPrompt),
                    ChatMessage.FromUser(userPrompt)
                },
                Model = model,
                Temperature = temperature
            }, null, cancellationToken);
            Logger.Info(LogFormat.Format($"{Decode("", "")}{model}{Decode("ÞÙÐ", "")}"));
            var response = await completionTask;
            if (response.Successful)
            {
                return response.Choices.First().Message.Content;
            }
            else if (response.Error == null)
            {
                Logger.Error(LogFormat.Format($"{Decode("\u001E(:\u0008,=[ðìáâûÖØ\u0093Ü\u00A0¡£³¹Ä\u009C\u009B\u008Di(zxvJDEW`\"<'3\u0011", "\u001E\u008Dæ¾K1Ï³")}"));
                throw new Exception($"{Decode("Ç÷ËÉÁÂÒã\u008F£ª°\u0094Ã", "°]ê\u0099ò*")}");
            }
            else
            {
                Logger.Error(LogFormat.Format(
                $"{Decode("ÙíÁÅóðàµ«¤©\u0086\u0099\u0085ØffgyyG\u0010\u0011", "GBÚ2²\u0092è")}{response.Error.Code}{Decode("ÀÊÎ", "")}{response.Error.Message}"));
                throw new Exception(GetErrorMessage(response.Error.Code));
            }
        }
        public async IAsyncEnumerable<string> StreamCompletionAsync(string systemPrompt, string userPrompt, float temperature, string model)
        {
            var stream = _service.ChatCompletion.CreateCompletionAsStream(new ChatCompletionCreateRequest()
            {
                Messages = new List<ChatMessage>
                    {
                    ChatMessage.FromSystem(systemPrompt),
                    ChatMessage.FromUser(userPrompt)
                    },
                Model = model,
                Temperature = temperature / 100,
                Stream = true
            });
            Logger.Info(LogFormat.Format($"{Decode("", "")}{model}{Decode("lg~", "")}"));
#pragma warning disable CS8669
            await foreach (var response in stream)
#pragma warning restore CS8669
            {
                if (response.Successful)
                {
                    var content = response.Choices.FirstOrDefault()?.Delta.Content;
                    if (!string.IsNullOrEmpty(content))
                        yield return content;
                }
                else
                {
                    if (response.Error == null)
                    {
                        Logger.Error(LogFormat.Format($"{Decode("·pb`TU\u0003XTIJ#> {\u0004\u0008\u0019\u001B\u001Bá¬äóÕÀ\u008FÃÓ¯¥½®\u008EÇ\u008B\u0087\u008Eky", "T\u0097BÊ\u0004\u00A0`")}"));
                        throw new Exception($"{Decode("", "-®s\u008FØ\u0018MÙ5")}");
                    }
                    else
                    {
                        Logger.Error(LogFormat.Format(
                        $"{Decode("\u0019-\u0001\u000530\u00A0õëäéÆÙÅ\u0098Ù§¤¸¾\u0086ÓÐ", "")}{response.Error.Code}{Decode("46\u0002", "\u001A\u009E\u00AD\u00AD¯")}{response.Error.Message}"));
                        throw new Exception(GetErrorMessage(response.Error.Code));
                    }
                }
            } 
        }
        private string GetErrorMessage(string errorCode)
        {
            if (!ErrorMessages.TryGetValue(errorCode, out var message))
            {
                return $"{Decode(":\u0018\u0016êäå÷\u0080ÂÜÇÓ±ä", "oC±\u000B\"g")}";
            }
            return message;
        }
        public string BuildPrompt(CodeLanguage language, string target, PromptMode mode, ProjectItem item, bool useReference, string reference)
        {
            if (item is null && !useReference)
            {
                switch (language)
                {
                    case CSharp:
                        if (mode == 0)
                        {
                            return $"{Decode("-\u0007\u0019âþô¸þ\u0086ÞÝÖ«¥±¥þ\u0091\u0089\u008B\u008E\"fecrLBV\u001A''=v)\u000C\u000ER\rï÷çö¼\u0081", "i\u000E\u0003óé½\u0018;½êÐEû")}{target}{Decode("\u000C\u0019\u001C!?%x(\u000F\u0019\u001C[ïæâò¾ÌØÖ×²è®¢ý\u0081\u008A\u0091\u0091!dj`xH\u000B]_`3&0|\u0017\u000F\t\u000C_éøà÷ËÇÕ\u0099´Ï", "")}";
                        }
                        return $"{Decode("ïÁß\u00A0¼ªö¼Ä\u0098\u009B\u0094hdnd=PNJM`(;!0\n\u0004\u0014X\u000Bîìà»ÎÀÃÃÍå£¦®Á\u008D\u0097\u0097\u0090u`vi\u0001GI\u0016\u001F", "")}{target}{Decode("", "\u008E^3\u007F1/@³")}";
                    case VisualBasic:
                        if (mode == 0)
                        {
                            return $"{Decode("", "\u000B¥ô½!Z'ðDò")}{target}{Decode("n}Pk", "")}";
                        }
                        return $"{Decode("ÎæþÃÝÕ\u0097ßå\u00A0º©\u0095È\u0080\u0090Ývyq7UG__^7k&1\u0001\u0013N\u0014\u000EæªôàþËÝØÞ±é¿±äÅÎ", "ßþåÈ\u0018g\u008FjÝ²")}{target}{Decode("ÇÂùð", "")}";
                    case Sql:
                        return $"{Decode("ÊÖÂÆÜà¦îàìÓÊ\u0085\u0097 ?>%<TEC\\\u001F5896\u0003\u001B\tW\u0011ë¬çòÄ\u0088ÉÙÑ¨¤¥°\u008E\u0080Î\u0081\u0093tbq9UTG[[c\u00070*4\u0002\u0002\u0003\u0015¢ïÿåóÄØÇÓ¯¯õöÿ", "\tlWÐ\u001Cz\u0091")}{target}{Decode("åàßÖ", "°\u001C7Ã\u0087G7#Ô")}";
                    default:
                        return null;
                }
            }
            if (useReference)
            {
                switch (language)
                {
                    case CSharp:
                        if (mode == 0)
                        {
                            return $"{Decode("6\u000Eæëåý¿Ç\u008DÇÒ¯\u00A0¼¶¬Å\u0098\u0096\u0082v)\u007FbjIE]_a. $}\u0010\u0003\u0017Yôèþüÿ\u0083\u0088", "")}{target}{Decode("", "ÛÝ¼5dNð\u0005Té'")}{target}{Decode("\n\u0003\u0016_1?r\u001D/G :(£ãÿûóÓÉÑ\u009B¶¡µºþ\u008C\u0082Ó\u0083m|b7l@_CU/;*l}", "@+§\u0015C\u000B,")}{reference}{Decode("¨\u0087\u009E", "5\u008F|E¶ôo")}";
                        }
                        return $"{Decode("bZJWI!k3y\u0013\u000E\u0003\u001C\u0010âø±ìúÞÙ\u0094Ô·½¼¾°\u0080Ì\u0087\u0092c}0{wVX@\u001A.=;v8\u001C\n\u001F\tìâýµóÅ\u008A\u0093", "òk¾\u0004³")}{target}{Decode("ïøû\u0080\u009C\u0084×\u0089oy|;OFBR\u001E,867\u0012H\u000E\u0002]áêññ\u0080ËËÃÙ¯ê¾¾ÿ\u0092\u0085\u0091Ûwoil?IX@W+'5y~0\u001F\u0016Zõàê¶ûËÇÞÖ·®\u00A0²ü\u0097\u0085\u0081\u0091ct.ssQ\nRWQ2(,/B\u0008\u0012\u0018\u000Bñ¬±", "Ø³\u008C´ç")}{target}{Decode("ÂËÎ\u0097\u0089p+VV\0iaa\u001C*$24*\u0002\u0008T\u000Fêìý·÷Ë\u008CÊÕ´ºï¤¸\u0097\u009B\u009D\u0097rm56", "·\u0006ã?/Df")}{reference}{Decode(")\u0004\u001F", "üE\u00940¥¶á\u0090")}";
                    case VisualBasic:
                        if (mode == 0)
                        {
                            return $"{Decode("8\u0007\u001Eçâýá¼Â\u008AßÍÒ¤¨¦û\u008D\u008FÐ\u0084\u008Bd `tR@SD\u001E##!z\u0015\0\nV\u001Bëçþö×ÎÀÒ\u009C·¥¡±¼ÜÍÖ", "")}{target}{Decode("\u0096\u0095â\u009C£²þ\u0091\u0084\u0096Údf|{qRE]]a< &4\u0007\u0018R\u001Fïõ®öóÍÞÔÀËæ¬¶´\u0097\u009DÐÕ", "¼\u001C¼\u001Fµ")}{target}{Decode("ðõÀ\u0085\u009B\u0081Ü@D2Wos\u000E\\R &$<:F\u0019\u001C\u001Eï©ùù¾ÜÃÆÈáºª¥\u00AD\u008B\u0085\u0081\u009C;(", "íg$Y\u0011æüªQ*Ó#")}{reference}{Decode("¶\u0095¬", "@\u0086*§d3û¿ú")}";
                        }
                        return $"{Decode("öÎ¦«¥½ÿ\u0087Í\u0098\u0092p~1wy\u0006^AYo=?'7\u0006\u001FS\u000Eééû¶üÖÎ\u0092Ü¸¦£¥°\u0086\u0099Ñ\u0097f=.7", "cCñ\u001D")}{target}{Decode("", "")}{target}{Decode("åâõ¾\u0096\u009EÑ¼O'@ZH\u0003C_[S3)1{\u0016\u0001\u0015\u001A^ìâ³ãÎÝÝ\u0096Ï¡¸¢¶\u008E\u0094\u008BÏÜ", "$r/\u0002Ó|¾ÙÌÙá")}{reference}{Decode("zQh", "")}";
                    case Sql:
                        return $"{Decode("", "¼\u0091¯ayÞÕ4¶")}{target}{Decode("\u007FJK'\nå§úýù\u0083ÌÞÔÓ©º½µ\u0085É\u0084\u0098\u008Eong;DFB\u0017]*\"'?\u0019\u001CO\u0001\u0015áå²þÅÉËÇÝ·£¿¿ÿ\u009F\u0082\u0081\u0089#xtkoICG^xi", "sH¯ñ§Ó\u0008½Ï\u009Eð2£")}{reference}{Decode("Zq\u0088", "")}";
                    default:
                        return null;
                }
            }
            string itemName = item.Name;
            switch (language)
            {
                case CSharp:
                    if (mode == 0)
                    {
                        return $"{Decode("", "")}{itemName}{Decode("\u000F\u0018\u001B!;56*\0L\u0012ZòáâÿñÅÙ\u0092Í¥¿ºõ³\u0096\u009E\u009D\u0091nb.ssQ\nEPZf9;+\u000B\nPU", "`Ð1Ê\u0001YFÔ9ÁD")}{target}{Decode("BKN\u0017\t÷ªæñëÎ\u008DÙÔ°¬ð¾ª\u0080\u0081\u0080Úc}0r\u007FFD\u0013V$>*:}\u000B\rR\rèâ®áùÛÞ\u0091×Ê²¡½µ\u0087Çúý", "¥ÄT¡2å")}";
                    }
                    return $"{Decode("Ññ\u0086ÙÜÞâª¿¹ª\u0080\u0094\u0087Úmo05", "k\u0095¡õXþ")}{itemName}{Decode("", "Àm:&éÓË")}{target}{Decode("\u001Djm6.\u0016I\u0007\u001E\ní¬þõÓÍ\u008FßÉ¡¦¡ù\u0081\u0093Î\u0090\u009Dgc2uEQKY\u001C,,q,7\u0003M\0\u001Eúý°øëÑÀÚÔ¤æÅÜ", "\u0081ª*èw")}";
                case VisualBasic:
                    if (mode == 0)
                    {
                        return $"{Decode("-\u0005R\rèâ®öóÍÞÔÀËæ¢²ûÀ", "")}{itemName}{Decode("Ö×#yd\u007FxC^@\u001B#i>\"3\u0007\t\u0001Zîî¯åèÆ\u0086ÆÖ°®\u00AD¦ü\u0085\u0085\u0083Øtok5zLF]WH/#3{\u0016\u0006\0\u001E\u001D¿¬±", "?\u001F®çüúÅxZ")}{target}{Decode("vuhc", "GÔÃttÇ ")}";
                    }
                    return $"{Decode("", "")}{itemName}{Decode("AFQ\u001B\rãìàþ\u0082È\u0090Û×¶¸óµ\u0087È\u009C\u0083\u009F(x|jHK\\\u0016I,*&y\u0001\u0015\u000BU\u0019ûëüèóÃÞ\u0094Ô¤óðõ", "êf\u0011\u0001Å*£xm\u000B«é¦\n\u00A0")}{target}{Decode("\u008B\u009E½´", "")}";
                case Sql:
                    return $"{Decode("¡\u0081Ö\u0089mi3yNF[SE0k=?@E", "\u0082òN%õ1")}{itemName}{Decode("", "")}{target}{Decode("ÍØ÷\u000F", "¯óÇ\u0084UÕ")}";
            }
            return null;
        }
        private static string Decode(string text, string key)
        {
            char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((keyChar + i * 7) % 255));
            }
            return new string(chars);
        }
        public string GetSystemPrompt(CodeLanguage language)
        {
            if (language == CSharp)
            {
                return $"{Decode("§õÍ«¨¤¾±\u008Bæú»f\u007FuyjP^VImh\u000E 4\u0005\u001F\u001B\u0016î\u008D\u0087\u009CÝÑÃË×Ñ§í\u0097´\u008F\u0084\u0095\u009A\u0091tl`rTL\u0010vW7l\u00155\u0013\u000B\nV0ñø÷ìÍ\u00AD§¼ÿ¢¾°´¶\u0088\u008CÔ²pfpv{\u0006\u0005\u007Fz\u0014\u0011y]Wl/\u001C\u0014âçýòø\u0084îÊÉ¥µ§°²\u0080\u008Fûñ\t@|trG\nrYQ?\":{5\u000C\u0003\u0003^\u00AD½Ô®\u0088¢¦¿ñ¥\u00A0·ù´\u0086\u0086\u009A\u0099$J{kPH\\A6JC\u001F9+\u000F\u0002\u001A\u001Aî©Ñþì\u0085ÍÝÞá\u009B¿·¾\u0081Ë¿\u008Crmz{\u0017-\"}J(,!&4C+\u0018\n_Õåûì¨\u00A0¹ãÖ\u00A0ì\u0091µ\u008F\u008D\u0096\u0097\u008Fa\u0006\u001A\u0013u\u007Fn\u0016u+?75@\u0006\u001AU2æý±ÁðÔÆ\u0093Èâ\u0083\u0096\u009Cþ¤\u0085\u0081\u008Am{d\u001D\u0017,{AS& ;v\u001F\u0016\u0004\u0006\u0011åõýµÒÂÞØ×Ñ§¡ô\u0096\u0087\u0084\u009F\u0085\u0097ga\u001E\u0012cLBXM5-0?A-\u0001\u0011\u0014êî÷ëÉÉÉ¿µÊ\u008E¸««\u0094\u0084\u0096\u008Ewou8^VHFO7;5w\r\u001C\u001F\u0007\u001Fì¨§×Ó\u008BêóèíôùüÖêã´\u0099rkw5]UCPLV)#x{#\u000C\u0002\u0018\rõíðÿ\u0081íÁÑÔª®·«\u0089\u0089\u0089ÿõ\r\u0002V|RPGAF&8q\u001F3\u000F\t\u0011\t\u0088\u0080\u0099Ñ³\u0094\u0099ö\u009A\u0092¼½¿¶\u0081Ë·\u0098fdj6jM_Z\u0019\u0001!:0.\u0001\u001F\u0003\u0016\u001Aô\u00AD²»äÅÑÅÛ¶ÆÚÓ§\u0087\u009A\u0084ÝOX ^\u0001\\ZD_+-37@\u0002\0\u0012\u0015íïâ¸øÏÛÝÕ¥é¤¿»\u008C\u009EÓ\u0098gzd78\u0005@\\O%-<\"|nb{1åõë²ï\u0083ÝÙÙËæ®»®\u008E\u008DÐ\u009F\u009Fv}qu\u0002@V\u0017_e(!5\u000F\rO\u001E\u0014ð«ó÷\u0080ÆÇÇß±«·¬ÿ\u008B\u0084\u0090Ûbcc\u0012\u0016/e[Lb\u0008p\u0015,\u0004\u0002\u0017ZÏíø¶ßËÎÛ×§çùåëÃ¢\u0090\u009C 4.PrDC_]Lf\u001E1-\u0007\u001B\u0015\u0013^Èå÷ºçÄÆÑÕ°ÁÛ\u0098\u0089\u0095\u008D\u0087\u009Db\u007F\u0018\u0010)dGCU/j\u00101-\u0005\u001F\u0015\u001Dö\u0083\u0099\u009E\u0097æÃÝÙ®º«³×íâ¿\u0090ma{wo]\u000BsP2$<4:\u0017`xqvÇ\u00A0¥«á\u0089çÖÌ±¤¼½ëáæÿ¿(>3IQA]_INB[P#\u0008\n\u0010\u0012âçô¸×ÇÛÑ\u009B\u0080¥¥²Ôìåú¹mmuy\u007FHI\u0013n +&\"}&\u0007\u0007\u001C\u008A\u008E\u0087\u009CÙ\u008E\u0098ò\u0098÷§º¿¾\u009B\u008Cúþ÷\u000FK;Z\u000F\u0018\u0008t4LEZ\u001CLY^A]ÊâõñÔÏÏÂ×ÉÃ\u0092ª¾\u0095\u0085\u0091\u0088/*PnvGY]T,CY^⁂(\u0005\u0001\u001Bâäê¶òÊ\u008BÆÑ¥ç\u0086\u00A0¸\u0090\u0085\u009F⃥\n\u000E\u0007$%\u0016\u001C\u0011\u007FM'#0{!\u0008\u001E\u000E\u0011ë¬þóÅ\u0085ÎßÏä¨½µ\u008C\u008E\u009D\u009C\u0093j\u0001\u001B\u0010\u0012\u0017\u001F\r\u001C\u000B%#1%\t\u0003T:ëû°Æª\u0095\u009C\u0093Ó¯«¦²¸\u008A\u009Føð\u0008Ifd=bYSW#\"n\u00130\n\r\u0019\u000C_²¸\u00AD«¨\u00A0¹ö×·ì\u009A´\u0085\u0081\u008EÖ»ietrU\u0008\u001E\u000E\u000FNB[\u001A\u0008\u0006\u001C\u001E\u0014êªÕùûÔÄ\u0094Ö«\u00ADý¶·\u0097Ì\u0090\u0095neydwJB93H\u000B=7.\u000CK>\u0018îãçûû\u0083ËßÜ\u009F\u0096¤¸´\u0096É\u0096\u009B\u0097c~4rL]_\u0017v$\"4;\u0013bf\u007F5áù÷¾Ó\u0087ÙÝÝ·ê²·ª\u008A\u0089Ô\u0093bza}q\u0006DR\u001B#i4%1\u000B\tS\u0012èü¯÷ó\u0084ÊÛË£µ¯³¨Ã\u0087\u0098\u009C fgg\u0016*#yWHf\u000Ct\u0019\u0010\u0008\u001E\u0013^ËéäºãÇÊßÓ£ëåé×Ç¦\u0094\u0098$82\\N@G[Y0j\u0002=)\u0003\u001F\u0011\u001F¢Äùó¾ãÀÚÝ©¼Åß\u0098\u0085\u0099\u009E\u0080!Iy\u007F|PB]WJNG\u00141\u0006\u0006\u0018\u0019_ÃìæóÃÛÄ½·Ì\u008E¶©\u0092\u0081\u008AÖ¾j`vw@F%?4\0. .\t\u0013\u0014\u0010\u000E£ÍýñûÃß¾²\u008B§¾¸¨\u0084\u0098\u009A\u0095lz<7_SERN('!\\Tm(\u001D\u0017ãèüñù©£¸±þ¯¿ô\u009D\u0090\u0088\u009E\u0094\u009B&KxrEAD\u0017\npucPhaf5\u0012êèýëÄÂ\u008EðÄ³¯£±º\u0088\u008E\u0091ñ\nC\u007FkoO_UO+&>$rE-\u0005\u0013àüæùó®¢»₥\u008D®¼´¿\u008F\u008FÑ\u0097n'z}y\u0003bD\\L)#⁉Qk`1\u001A\u001BéåòºäÉÝÞÜ¶¿ØÐé¥\u008B\u0086\u008Fmn2ZOKKX]-@XQ\u001C\u000E\u0018\u0017\u0010¢ÐõöùÀÞ¹³È\u008Cª¤ª\u008D\u009F\u0088\u009Cs(Hzt@N@3IN\n<?\u0008J#\r\u000Bçã\u009E\u0092ïÀÜÒÍ±£½¿\u0092âæÿ¿`\u007F`sD\u0008lYQ!&37jng1\u0019ñýøìåÃß\u0094ü®\u00A0´²¬ïå½\u009Bth|7_SERN('!\\Tm._KÃ§ÆôëÈÏÈÝµÏÄ\u0092ô£ÄÁÏ½\u000C\u0004BrFL_D\u0012e\r%3\0\u001C\u0006\u0019\u0013\u008E\u0082\u009Bß\u008D\u0096\u009Bð\u009C\u0090¾£±´\u0083Í±\u009Adft8hOY\\\u001B\u0003/$2,\u0007\u0019\u0001\u0014äú¯°½âÇÓË¥´ÄÜÕ¥\u0085\u0084\u008A MZ&X\u0003^DJ])+55B\u000C\u001E\u0010\u0017ëéàºÆÁÙßÓ£ë¦±\u0085\u008E\u009CÕ\u009Eaxf9\u0006\u0007BZI'/\",~ld}3çûõ°í\u0085ÛÛÛµè¬¹¨\u0088\u008FÒ\u0091`x\u007Fss\u0004BT\u0019!g*'3\r\u000FQ\u0010\u0016ò\u00ADõõ\u0082ÈÙÅÝ·\u00ADµ®Á\u0085\u0086\u0092Ýdea\u0010(!gYJd\nr\u001B\u0012\u0006\0\u0011\\Íïæ¸ÝÉÈÝÕ¥éççéÅ¤\u0092\u009E\":0RpBE]_2h\u001C3+\u0001\u0019\u0017\u001D\u00A0Êçñ¼åÆØß×²", "¬\u009B¤À®Õ")}";
            }
            if (language == VisualBasic)
            {
                return $"{Decode("ÃÐ±\u0097t~`;Q\\R\u001AJ*<:9kBO%\u0018çäüý\u0080ÔÛ×\u0091·¥¡±¼ìÇÔ¯kcc|?UXV\u00166& >=oFS<îýýâõ\u0084ØÇÛí³¡¥µ\u0080àÛØFnhat\u0003YDZ\u00122\"$2\u0001", "W\u0080Þ3©«Ò¹")}";
            }
            return null;
        }
        public string BuildDetailPrompt(CodeLanguage language, string code, string header, string details, string name)
        {
            if (language == CSharp)
            {
                return $"{Decode("î©\u00ADï°²\u0088\u0087\u009D\u008Ehfh6tW\u000BS\u0019\u0014\"6!|,\u001F\u0005\u0014\u0016èè´ôÌ\u0089ÄßÛå¸¼ª\u0088\u008BÏ\u0099\u009B%.RlHI[_R*ihSj", "")}{code}{Decode("¶É", "\u00132ã\u00937")}{header}{Decode("", "")}{name}{Decode("A\"%", "7od\u0016\u00A0")}{Decode("", "çàS%\u009C")}{details}{Decode("`ep60\u0001L\n\u0015ô¨âãîÐ\u008BÇÊ¥ç½¡½\u008D\u008E\u0090\u008Ad'zt~\u0003IYYM'. >\u0010\u001AP\u0011\u0011÷¬úôÅÍÁÂÜ°¢½·À\u0088\u0088Õ\u009Dhg2jUEZZL*)\"vUl", "ö/EÖÖâ\u0097")}{Decode("áÔ¦ê¡ª°\u0090\u0084\u0090\u009Eg*t`~K]X^b&%#2\u000C\u0002\u0016Zèû¯¢½ÈÎÄÜ¬´î±¹\u0086\u009AÝØbrz5hKO\u0011LZ>9t4\u0017\u001D\u001C\u001E\u0010à¬êõÔ\u0088ÁÓØ\u00A0ë¦¶À\u008A\u008F\u009E\u0099$fgjT\u0007LP\u001C\">q4:\u0007\u001E\0[´©üòèÀÀÀ\u009A¥\u00ADª¦óîá", "1¬\u0099>AR")}{Decode("|pf\u0003\u001B\u000FB\0\u001E\u0014\u0012ðèöºÀÆÖ\u0096Ò°£·«À\u0093\u008B\u008D\u0088$b|9YH[G\u001C1/!4&F\u0002\0\u0013çû°ãöÄÂ\u0093Î©\u00ADï¢¸\u009C\u009FÒ\u0096t|c\u007FsA\u000B[M3\"\"3rC#\u001FX\u0006éøæ»ÐÌÃÇÑ«¿¶öÁ¬\u00A0Ö³JX3hDXJWId*< @\u0008\u0008U\u0008ëï±ìðÖÄ×Èâ\u00A0¾´²\u0090\u0088\u0096\u009E\"`~7jMI\u0013J3'9?9\u0001\u000FR\u001CøæãåðÆ\u0084", "")}";
            }
            if (language == VisualBasic)
            {
                return $"{header}{Decode("$ëþà¹ÒÂÝÅÓ\u00AD¹´ø¬\u008E\u0082\u0081\u0097g*s}?@BFV#=$2:E\0\u001A\u0011ä¨ûþø\u0084ÍÝÕ¬¨¹¼²\u0084Ê\u0094\u0080aj~yy\u0019 ;", "Fï~È\u0001zV")}{code}{Decode("~q", "")}{Decode("¥k~2tUTZ\u0015N&9!71\u0002M\u0011\u0003îüãþèÀÀÊ\u009A¨¦ï¢µ\u0081Ë\u009E\u0098oozwzA\u000BR", "")}{name}{Decode("ñ\u0092\u0095", "×L#J\u00AD/\u000C\u000C\u0006äò")}{Decode("\u000F#t\"\r\u001C\u0002W\u000CàÿãõÏÛÊ\u009A\u009D¡ª±±À\u008B\u0087\u009B\u0099$fgjT\u0007LP[*$q/6\u0012\u0005T\u001A¢èããû×ÅÀÑá«§·¯\u0085\u0088\u0086\u009Cs(iyqHDE\\$g,,|\u0017\u0002\u0014X\u000Cóï¹ïÍÙÙÔ\u0099¶ì½»\u008C\u008DÁü÷", "Üµv=â\u0081¸\u0004»§")}{Decode("", "M¾ðaæ÷\u000CÒ»\u0010ª\u00ADîf_")}{Decode("", "")}";
            }
            if (language == Sql)
            {
                return $"{header}{Decode("ÆðúÈ\u008D×É§¨¤¾°\u0082Ì\u0092Ún`cc>LB\u0013N)-o%(\t\u0006\u0013\u000Bù«®àïÆ\u008AÐ\u0098ßì\u00ADô¸\u008A\u0088\u0082\u0096\u009Drhf5\u0002m_\u0017P*8s/\u0012\rO\u0002\u0015á«ò´À\u0087ÍÝÝ±«²¬º\u0094Í\u0092\u0094q*}qlR^\u001A", "")}";
            }
            return null;
        }
        public string GetLanguageHint(CodeLanguage language, string text)
        {
            if (language is VisualBasic or Sql)
            {
                return $"{Decode("", "")}{text}";
            }
            return $"{Decode("\u0094»®Â\u0088\u0082\u0092Þg-|~NYVBRe- )\u0008\u001B\u001B\u0017\u0013ð«åñÏ\u0087ÇÆ\u009C¢¤ñ½§\u0096\u0088\u0086\u008F#ke8lS@YZ0 *>0\u0002L\u0010\u0015ìøãóå\u0084ßÝÉ©¤½û", "Eæ»åV\u008B\u0003K_")}";
        }
        public string GetModelName(AiModel model)
        {
            switch (model)
            {
                case Gpt35Turbo:
                    return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo;
                case Gpt35Turbo16k:
                    return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_16k;
                case Gpt35Turbo1106:
                    return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_1106;
                case Gpt4Turbo:
                    return OpenAI.ObjectModels.Models.Gpt_4_turbo;
                case Gpt4o:
                    return OpenAI.ObjectModels.Models.Gpt_4o;
                default:
                    throw new ArgumentOutOfRangeException(nameof(model), model, null);
            }
        }
        public string StripLinePrefixes(string text)
        {
            string[] lines = text.Split('\n');
            StringBuilder builder = new StringBuilder();
            foreach (string line in lines)
            {
                if (line.StartsWith($"{Decode("ÀÑ", "Rq¬z³")}") || line.StartsWith($"{Decode("ÌÈ", "Çr,{¦»+¢¯p¿'")}"))
                {
                    builder.Append(line.Substring(2)); // Bỏ đi
                }
                else
                {
                    builder.Append(line);
                }
                builder.Append('\n');
            }
            return builder.ToString();
        }
        public string RemoveFirstLine(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text; // Trả về nguyên đầu vào nếu đầu vào là null hoặc trống
            }

            int newlineIndex = text.IndexOf('\n'); // Tìm vị trí của ký tự xuống dòng đầu tiên

            if (newlineIndex == -1)
            {
                return string.Empty; // Nếu không có ký tự xuống dòng, trả về chuỗi rỗng
            }

            return text.Substring(newlineIndex + 1); // Cắt chuỗi trả về phần sau ký tự xuống dòng đầu tiên
        }

        public string RemoveLeadingTabs(string text)
        {

            if (string.IsNullOrEmpty(text))
            {
                return text; // Trả về nguyên đầu vào nếu đầu vào là null hoặc trống
            }

            StringBuilder sb = new StringBuilder();
            string[] lines = text.Split('\n');

            foreach (string line in lines)
            {
                if (line.Length > 0 && line[0] == '\t') // Kiểm tra ký tự đầu tiên của dòng
                {
                    sb.Append(line.Substring(1) + "\n"); // Bỏ ký tự đầu tiên và thêm dòng mới vào
                }
                else
                {
                    sb.Append(line + "\n"); // Thêm dòng mới mà không cần bỏ ký tự đầu tiên
                }
            }

            return sb.ToString(); // Trả về chuỗi mới với mỗi dòng đã được xử lý ký tự đầu tiên
        }


    }
}
