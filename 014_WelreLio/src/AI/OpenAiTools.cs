/*
 * Wraps an OpenAI chat service to send a system prompt and a user prompt to a chosen model, and
 * returns the reply either whole or as a stream of text pieces. The prompt builders choose stored
 * texts by action type, output language, thought type and whether context is present, and join
 * them with the caller's values. Every stored text, log message and error message is passed
 * through Decrypt first. Errors from the service are logged and rethrown as exceptions whose
 * message comes from the ErrorMessages table or a default. The three text helpers at the end clean
 * up returned text line by line.
 */
using OpenAI;
using OpenAI.Managers;
using OpenAI.ObjectModels;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels.ResponseModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WelreLio.AI
{
    public class OpenAiTools
    {
        /// <summary>
        /// Created once in the constructor and shared by both completion methods, so every request
        /// from one instance uses the same key and HttpClient.
        /// </summary>
        readonly OpenAIService _openAiService;
        public OpenAiTools(string apiKey, HttpClient httpClient)
        {
            // The key and the caller's HttpClient go straight into the service options; nothing
            // here checks them, so a bad key shows up only as a failed response later.
            _openAiService = new(new OpenAiOptions() { ApiKey = apiKey }, httpClient);
        }
        public async Task<string> GetCompletionAsync(string systemPrompt, string userPrompt, float temperature, string model, CancellationToken cancellationToken)
        {
            // The request starts here but is not awaited yet, so the log line below runs while the
            // call is in flight. The temperature is sent as given, unlike GetCompletionStream,
            // which divides it by 100.
            Task<ChatCompletionCreateResponse> completionTask = _openAiService.ChatCompletion.CreateCompletion(new ChatCompletionCreateRequest
            {
                Messages = new List<ChatMessage>
        {
            ChatMessage.FromSystem(systemPrompt),
            ChatMessage.FromUser(userPrompt)
        },
                Model = model,
                Temperature = temperature,
            }, null, cancellationToken);
            Logger.Info(WelreLio.Sys.Logging.LogMessage.Format(Decrypt("ï·«£¬¶\u0088\u008AÔºSC1{~JA\u0014O-i\u001F';\u000B-:Zöáûþ½ÉÄÖÜ¬ç", "¨ú#õ.Hk") + model + Decrypt("YP«", "O+-Ïp$T5ó\u00058Ø"), Array.Empty<object>()), 38);
            // Awaiting here surfaces any cancellation through the token passed above.
            ChatCompletionCreateResponse response = await completionTask;
            if (response.Successful)
            {
                // First() throws InvalidOperationException if a successful response has no
                // choices; only the first choice's content is returned and any others are ignored.
                return response.Choices.First().Message.Content;
            }
            else
            {
                // A failed response can come without an error object, so that case gets its own
                // log line and a fixed exception message instead of a lookup by code.
                if (response.Error == null)
                {
                    Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decrypt("ÄâüÎæç\u0095Î¦»¤½¬\u0092Í\u0092\u009Ajft|?QD@Sb<><0\n\u001B\u001DZäúýùï", ";\u008D\u0081Aæ"), Array.Empty<object>()), 47);
                    throw new Exception(Decrypt(";\u001B\u0017íåæö¿ãßÆÔ°ç", "\r\u008Efl¬#ì\u00A0«"));
                }
                else
                {
                    // The raw code and message go to the log, while the exception below carries
                    // only the table text chosen by code.
                    Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decrypt("", "Ëè\u0086x\u0085k#$¬") + response.Error.Code + Decrypt("æàô", "ý\u009A|±Âjb\"\u0006©ôO-B0þ") + response.Error.Message, Array.Empty<object>()), 51);
                    // GetErrorMessage turns the code into the message the caller sees, falling
                    // back to a default text for unknown codes.
                    throw new Exception(GetErrorMessage(response.Error.Code));
                }
            }
        }

        /// <summary>
        /// Each character of text is XORed with a mask that depends on the key and on the
        /// character's position, so the output has the same length as the input and applying it
        /// twice with the same key returns the input.
        /// </summary>
        static string Decrypt(string text, string key)
        {
            // The first four key characters are summed as numbers and cast to char, so the seed
            // wraps modulo 65536; only those four characters matter.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds tighter than ^, so the mask is (seed + 7 * i) % 255, always in 0 to
                // 254. With seed 100, position 0 uses mask 100, position 1 uses 107, and position
                // 40 uses (100 + 280) % 255 = 125.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// No cancellation token is taken, so a caller stops the stream only by ending its own
        /// enumeration; the await using below still disposes the enumerator then.
        /// </summary>
        public async IAsyncEnumerable<string> GetCompletionStream(string systemPrompt, string userPrompt, float temperature, string model)
        {
            var enumerable = _openAiService.ChatCompletion.CreateCompletionAsStream(new ChatCompletionCreateRequest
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
            Logger.Info(WelreLio.Sys.Logging.LogMessage.Format(Decrypt("¢\u008Cauz|rD\nphvf.57\u000EI\u0004\u0018^Êüöôàá\u008FÁÔ°£ò´\u008F\u0083\u008B\u0099Ü", "1Éf\u0090Y\u009D") + model + Decrypt("AXS", ""), Array.Empty<object>()), 79);
            // await using disposes the enumerator when the loop ends, when an exception is thrown
            // below, or when the consumer stops pulling items early.
            await using IAsyncEnumerator<OpenAI.ObjectModels.ResponseModels.ChatCompletionCreateResponse> enumerator = enumerable.GetAsyncEnumerator();
            while (await enumerator.MoveNextAsync())
            {
                var completion = enumerator.Current;
                if (completion.Successful)
                {
                    // A chunk may have no choices or an empty delta; the null-conditional gives
                    // null then, and the check below skips it, so consumers only ever receive
                    // non-empty pieces.
                    var completionText = completion.Choices.FirstOrDefault()?.Delta.Content;
                    if (!string.IsNullOrEmpty(completionText))
                    {
                        yield return completionText;
                    }
                }
                else
                {
                    // The first failed chunk ends the stream with an exception; pieces already
                    // yielded stay with the consumer and nothing after the failure is read.
                    if (completion.Error == null)
                    {
                        Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decrypt("ÄâüÎæç\u0095Î¦»¤½¬\u0092Í\u0092\u009Ajft|?QD@Sb<><0\n\u001B\u001DZäúýùï", "b\u0006d¾6"), Array.Empty<object>()), 93);
                        throw new Exception(Decrypt("ÁõÉÇßÀÐå\u0089¡¨\u008E\u009AÁ", ""));
                    }
                    else
                    {
                        Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decrypt("", "åá\u0019\u0010µ`{+") + completion.Error.Code + Decrypt("äæò", "") + completion.Error.Message, Array.Empty<object>()), 97);
                        // Error handling matches GetCompletionAsync: the raw code goes to the log
                        // and the code is mapped to the exception message.
                        throw new Exception(GetErrorMessage(completion.Error.Code));
                    }
                }
            }
        }

        /// <summary>
        /// Lookup is by exact string match with the dictionary's default comparer, so a code that
        /// differs in case or spacing gets the default text.
        /// </summary>
        string GetErrorMessage(string errorCode) {
            if (!ErrorMessages.TryGetValue(errorCode, out var message))
            {
                return Decrypt("!\u0015éçÿàð\u0085ÉÁÈ®ºá", "\"r«4\u0092PÂÌ¸ø");
            }
            return message;
        }

        /// <summary>
        /// Returns one of three groups of prompts: no thought type and no context, context present,
        /// or a thought type without context. Within each group the action type picks the wording
        /// and, for Primary and Secondary, the language picks English or the other text. Unmatched
        /// action types give null.
        /// </summary>
        public string BuildUserPrompt(AiDefinitions.AiActionType actionType, string thoughtName, AiDefinitions.OutputLanguage language, AiDefinitions.ThoughtType thoughtType, bool hasContext, string context) 
        {
            // Tested first, so a null thoughtType with no context never reaches thoughtType.Name
            // below.
            if (thoughtType == null && !hasContext)
            {
                switch (actionType)
                {
                    case AiDefinitions.AiActionType.Primary:
                        if (language == AiDefinitions.OutputLanguage.English)
                        { return Decrypt("", "") + thoughtName + Decrypt("", ""); }
                        else
                        { return Decrypt("\u001C\u0014\u0008\u0015\u000Fç©ñ·íÌÁÚÖ\u00A0ºï¢¸\u009C\u009FÒ\u0096t|c\u007FsA\u000BFQ!3n95\u0010\u001E\u0002X\u0010óù´þÚÈÝÇÒ\u00A0¿óµ\u0087ÈÍ", "[\r\u0016à(%H") + thoughtName + Decrypt(">\u000F\nSMKf:=/\nI\u001D\u0018\u000Cà¬úîÄÅÜ\u0096Ü°ë·¸\u0083\u008FÎ\u0099\u0099rn~9OA\u000EAT&j%='\u0012M\u001B\u000Eöåùùû\u008B¦¹", ""); }
                    case AiDefinitions.AiActionType.Secondary:
                        if (language == AiDefinitions.OutputLanguage.English)
                        { return Decrypt("\u0019$?8\u0003\u001E\0[ã©þâóÇÉÁ\u009A®®ï¥¨\u0086Æ\u0086\u0096qale=BD@\u00194/+u:\u000C\u0006\u001D\u0017\u0008ïãó»ÖÆÀÞÝÿìñ", "\u008E»\u008CsPHí") + thoughtName + Decrypt("\\«\u0086\u0099", "\u000CÔ¯íSÝ"); }
                        else
                        { return Decrypt("ìÄØ¥¿·ù\u0081Ç\u0082\u009C\u008Fp+}\u007F\0T[W\u00117%!1<\u0015M\0\u0013ãý°öìÀ\u008CÖÂ\u00A0¥¿º¸\u0097Ë\u009D\u009F;(-", "") + thoughtName + Decrypt("qtkb", ""); }
                    // Tertiary has one wording regardless of language.
                    case AiDefinitions.AiActionType.Tertiary:
                        return Decrypt("", "") + thoughtName + Decrypt("h\u007FRU", "s¬ù0*~&");
                    default:
                        return null;
                }
            }
            else if (hasContext)
            {
                switch (actionType)
                {
                    case AiDefinitions.AiActionType.Primary:
                        // In the context prompts thoughtName is inserted twice between fixed
                        // texts, and the context goes near the end.
                        if (language == AiDefinitions.OutputLanguage.English)
                        { return Decrypt("£\u0095\u008B\u0094\u0088a+s9SNC\\P\"8q,:\u001E\u0019T\u0014÷ýüþðÀ\u008CÕÕ³è»¾¸Ä\u009F\u009D\u0089hk/4", "ÆËK\u0003\u001A\"p3¾ð") + thoughtName + Decrypt("ÄÁÔ\u0099v~1ovRE\u0014V-;5w7\u0011\t\u001E\t¡éû¶øÅÈÚ\u0099¬¢¸°°Ã\u0085\u0097Øtok5hFRE\u0018P3982\u000C\u000C^W+öé³îÉÍ\u008FÐÒ¨§½®\u0089\u0089\u0089Õ\u0088k{{zS\u0007HZNc)>6+\u0003\u0015\0[ãëÿâê\u0085\u008E", "") + thoughtName + Decrypt("", "") + context + Decrypt("\u0099´Ï", ""); }
                        else
                        { return Decrypt("öÎ¦«¥½ÿ\u0087Í\u0087\u0092nc}ym\u0006YQC6i?\"*\t\u0005\u001D\u001F¡üç÷é\u0084ÇÛÊ´´îº©\u0097Ê\u0094\u0080aj~yyP\n^^\u001Fd", "") + thoughtName + Decrypt(")>9BRZ\u0015K*>9x2\t\u001F\u0011[ëýõúí\u0085ÍÇ\u009A¤©¬¾ý\u0088\u008E\u0084\u009Cm(`p=PCW\u00194\"6!|\u000C\u001F\u0005\u0014\u0016èèº»÷ÚÕ\u0097Ê\u00AD©ó¼\u008E\u0084\u0083\u0099\u008Albt:UG__^7k46\u0012G\r\u001A\u0012÷ïéì¿ÇÏÛÎ¶éò", "") + thoughtName + Decrypt("\u0003\u0004\u000FTH0k\u0016\u0016@)!!\\êäòôêÂÈ\u0094Ïª¬½÷·\u008BÌ\u008A\u0095w{0e{V\\\\T2-uv", "") + context + Decrypt("\u0004;2", ""); }
                    case AiDefinitions.AiActionType.Secondary:
                        if (language == AiDefinitions.OutputLanguage.English)
                        { return Decrypt("", "&6/·b\u0006É\u0013ß\u001Bà\u0013T") + thoughtName + Decrypt("", "\u009Aq\u0016³J[?+") + thoughtName + Decrypt("ÀÅÐ\u0095\u008Br-PT\u0002g\u007Fc\u001E,\"06\u0014\u000C\nV\tìîÿ¹ÉÉ\u008EÌÓ¶¸ñªº\u0095\u009D\u009B\u0095po+8", "·`æãXö4") + context + Decrypt("\u000583", "Ks\u0016VÈ¸"); }
                        else
                        { return Decrypt("", "o\u001BkaMÎsbÁ\u00A0ï") + thoughtName + Decrypt("36?s^Q\u001B6!5w8\n\0\u001F\u0015öááñ½ÐÄÂÐ£´î³³\u0091Ê\u0092\u0097nskmh\u0003KSWJ2mv", "\u008Fmw\u009CôæG") + thoughtName + Decrypt("\u008D\u009A\u009D¦¾¦ù¤¨Î»³P+{wCK[QYc>9=2F\u0004\u001A[ûæåå¾×ÉÀÊ®¦¼³çÄ", "sÚ=$\u0083Å") + context + Decrypt("\u008E\u00AD¤", "i\u0085çÉÌµÈa\u0006ï;Í"); }
                    case AiDefinitions.AiActionType.Tertiary:
                        // The Tertiary context prompt uses thoughtName once and the context, again
                        // without regard to language.
                        return Decrypt("ÁïÍß×\u0099¡çûåìÃ\u009E\u009EØ87>5kLXU\u0018L3 9:\u0010\u0010P\u0018\u0010¥øûÿ\u0081ÎÀÚÑ«¼»·\u0087Ç\u009A\u009A\u008Cmh2lSN@R\u001C\u000E+#3;\t\u001A\u001A[äæâúÿÑØÚÔ¦òïô", "ëÀ\u001CÍ¡ýPK^Ü4CU") + thoughtName + Decrypt("/:;wZU\u0017J-)s<\u000E\u0004\u0003\u0019\níåõ¹ÔÈÞÜß°ê··\u00ADÆ\u008E\u009B\u0095woil?QEQUb.59;\u0017\r\u0007\u0013ïï¯ïòÑÙ\u0092Ë¥´¾º²\u0090\u008FËØ", "óþ¡xP^ÓhA\u0018") + context + Decrypt("Obe", "");
                    default:
                        return null;
                }
            }
            // Reached only when thoughtType is not null and hasContext is false, because both
            // other cases returned above; the type's name is joined into the prompt ahead of
            // thoughtName.
            string typeName = thoughtType.Name;
            switch (actionType)
            {
                case AiDefinitions.AiActionType.Primary:
                    if (language == AiDefinitions.OutputLanguage.English)
                    { return Decrypt("'\u001B\\÷âô¸üÉÃÀÞº½ð¸¸ÅÎ", "Cì\u0090\u00AD÷+I") + typeName + Decrypt("EBU\u001Fñïðìú\u0086Ì\u0094È«¤¹»¿\u0097Ì\u0087\u009Fz}0xkQ@ZT$h)9/D\u001F\u001A\u001C\u00A0óáåõÀ\u008A\u0093", "dt,b") + thoughtName + Decrypt("", "Ü$\u0088.yw£8"); }
                    else
                    { return Decrypt("", "ÝXÁ>e(^æ¬CT|n¾") + typeName + Decrypt("æçòº\u0092\u0082\u008F\u0081\u0099$j2jIJGY]1j%='\u0012M\u001B\u000Eöåùùû\u0085ØÛÛµè£¿®\u0090\u0098Ò\u0096t|/seEFBU%4n::CH", "Ü)\u0015©é\u0094¬âÅ") + thoughtName + Decrypt("", "W\u009B\u0092/~"); }
                case AiDefinitions.AiActionType.Secondary:
                    if (language == AiDefinitions.OutputLanguage.English)
                    { return Decrypt("", "jÉ§Ô]Ãµ\r\n8*@") + typeName + Decrypt("", "") + thoughtName + Decrypt("ÀÇúý", ""); }
                    else
                    { return Decrypt("", "ïs'\u00A0Ã^`_\u0013") + typeName + Decrypt("+<7}WIRN$h.v1\r\u0018\u0006Yïá®æéÁ\u0087Å×Ï¯®§û\u0096\u0081\u0091\u0083Þg\u007Fq;GQQZN)) z\u000E\u000EUV_", "") + thoughtName + Decrypt("ýÈçþ", "z\u0092\u009B7©"); }
                case AiDefinitions.AiActionType.Tertiary:
                    return Decrypt("1\u0011¦ùüþ\u0082ÊßÙÊ\u00A0´§ú\u008E\u008EÏÔ", "") + typeName + Decrypt("Ù/*fjvRH\u0014Zb|`g~\u0011\u0003SB±¸¯áòÖÏ\u0092Êµª£´®\u009AÊ\u009E\u0096 sfp<EE]TP1$:<B\u001D\u001F\u0007\u0017æ¬æéÈÆÈ\u0096ð¥¹¹½\u008F\u0090\u0080Õ\u009Aky\u007FxTSG[[yjs", "^Æ÷Þ$PG§J") + thoughtName + Decrypt("% \u001F\u0016", "0XÈµvæE");
            }
            // Reached only for an action type that matches no case above.
            return null;
        }

        /// <summary>
        /// Only Primary and Secondary have a system prompt; any other action type gets null, which
        /// the caller must handle before passing it to a completion method.
        /// </summary>
        public string GetSystemPrompt(AiDefinitions.AiActionType actionType)
        {
            if (actionType == AiDefinitions.AiActionType.Primary)
            {
                return Decrypt("é«\u0087\u0091asgzr)#p\\I## .\u0010\u000C\u0003[^ÄúúûÕÁÀØ·ÍÂ\u0093«\u0089\u009D\u0081\u009B\u009D$H}tMBCZN\">8.:F,\u001D\t¢ÏÿåýÀ\u008CþÏ²\u00ADº»×íâ±\u0098uic\u007FsE\u000B{J,& 1|K!0.'¯\u0087\u009D\u0092áÆÞÔÑ·¨¶ú¤\u0090\u009F\u0093\u008Fli}yD\"&?z6*<=@$\u000F\u001B\u0005ìä±ÏúÕÙ\u0094\u0093ó\u008EäþÔìå¿\u009Bil0C\u007FMCV\u001A\0!=&2\u0016\u001Fxp\u0089ÉïáõÌÄÐÔ\u009F\u0087¤¦û\u0083\u0087\u0094×\u00ADvlw~\u0002dED[0!YSh'\u001C\u001E\u0016ëøú¹áÎÜ\u0095ï«¥¦ÒÖï¹\u009C\u009E#H~vz_LF_H@Y\u0003\t$L;\u0015õíã¶üÐ\u008BüÜ·ç\u0097º®\u0088Í\u0082ØJAE5]JXAWM2G]R5\u001B\u0019\u0010\u0016ñ¬ÑèÎÜÇÓÏ·ë\u009C¸\u0094\u008E\u0081\u009B\u009Dh+_|MH\\\\]/@X\u0019:\u0014\u0002\u0007\u000Bãêõ·ÛËËÚÔ¤\u00AD½¿³\u0083áûðEa|boMIGM%#n\u0014,\u0006\u0018\u0005\r\rã\u00ADÇâÑÝÕÚ\u009Eí\u008D\u009Dõ\u00A0©¾ÛÎ2%\u0019\u0013(mNDQ=k\u0013/\t\u0006\u001A\u001C\u0013í¦±ÙúÔÂÇË£ªµ÷\u009B\u008B\u008B\u009A\u0094glb~pB&:3H\u000C*$*\r\u001F\u0008\u001Cò§ÉùõÇÏÃ²¶Ï\u008Bùê×¬Ð¤\u008Atd\u007F~\u0002lQPR l$3\u0015\0O7\u001BðîàûÕÕÀÐÎãìñ\u009E³\u0087\u009F\u0091\u0088\t\u0003\u0018^pS_\u0014q\u0016z\u0014w*\u0010\u001E\u0011\u0015çéá¶øÊÌÛ×¥´î²µ\u0095\u0083\u009F\u009F sfpuQ\nS]L2mr{\u000E\u0006\u0005\u0013\u001Böø²\u0090¨¡çÓÏ¡ì¡ù\u0097\u008F\u008F\u0081ÜgdguD\u0007FTL3/?x6\0M\u0015[æûÿùû\u0085ÄÚÎá©¡ö¼\u008D\u0099\u0091\u008B`n{6pMO\u0012X)5D\\U+\u0005\u0006X>¦ÏæúÌÍ\u0090ùÛ²ì\u0091µ\u0084\u0081\u0081\u0091Ý2<$:iIK\u0016\u000Ed\u000E<>\t\t\u000B\u0006\\ÐïçýíÃÉ\u0094ö«\u00ADð\u0091²\u008C\u008B\u009B\u008E\u0008\0Q~lF^R\\5BF_\u001E\r\u001D\u001B\u0015\u00A0ÆççÿÑË×ÌµÏÄÝ\u0098\u008D\u0087\u0093\u0098\u008Cbh\u001E\u0012+dY[W1-!#A)\u0006\u0004\u001Eöêôíª®§¼ýîûá\u009Bÿ±\u008C\u0086\u008Fkev\u0012\u0016/$v\u0016pi\u0003'7\u0017\u0005\u0007p\u0088\u0081\u0086ÕòÀÎÜØ\u00AD¢î\u009D½\u0095\u008FÑºlrk\u001F\u0015*#rW[##56\u0007I$\u0016\u001Dìø³ØÍÝÊ¼´ÍÂ\u0097ôÒ¤Î½\u009Ds`w`E-'<5\u0005e\u0010un^.~r\u008B\u0080Öº¯\u0094\u009B\u0093ô¨¯§¢µ\u0085\u009C\u0099ó\u0008K}wnLNA\u0015`\u00068<=\u0017\u0003\u001E\u0016u\u008F\u0084₈ÖËÛÑÔÒ\u00A0ì¼´Á\u009C\u0087\u0093ÝMywiNF′<4MzklVG)\u0007\u001Díî±ÛþÈÔÛÕâ¤¹³ó\u0084\u0085\u0081Úaf|{wVE\\TKAFdmUSR1ïõçïóÍ\u008AðÑÍæ\u009CàëÒÉ\u0099\u0099\u009DoiquV#9>\u007F,>s\u001C\u0013\t\u0001\u0015\u0018¤ÍþðÇÏÚ\u0095\u0088öóáÒÖï¬\u009D\u0089#C\u007F|vG\rrW+.8#~TTAp\u0088\u0081ÌþüÖÀÚÐà\u0083¯±®\u008AÊ\u009C\u0091d*o|n\u0003I^TS/>=4\u000Ccy~=÷íàò\u0081äÎØÙ\u00AD¥µù\u0081\u0089\u008AÕ¬mg}m\0AB\\Y0j86+\tM<\u001Aìîñå\u0094¬¥ûß³\u00ADè¥ý\u0093\u0083\u0093\u008D!k`cq@\u000BZX07+;|\n\u000CQ\u0019_âÿûõÇ\u0089ØÞÊå\u00AD½ú\u0080\u0081\u009D\u0095\u008Fdjg:LAK\u0016\\-9XPi/\u0001\u0002\\ÂªÓêþÈÉ\u0094õ§¾ð\u0095±\u0080\u0085\u009D\u009D\">  >mMW\u001Arh\n8:\r\u0005\u0017\n\u00A0ÔëãùÑÏÕ\u0098ò¯©ô\u009D\u008E\u0080\u0097\u009F\u008A\u000C\u0004QzPEI\u0017\u007F3%2.\u0008\u0007\u0001|t\u008DÊÿüÌÎÏ\u0095ù¢¸¹¹\u00AD\u0092çýòAobkvC\rwT.,=60oez>äúøÿéÞÎÀ\u0099\u0087«§±¹\u0091àø±niac}WC^VLjm\u0015-\u000B\u0008\u0004\u001E\u0011ë\u0086\u009A\u0093âÇÁÕÒ¶¯·Óéîç´\u0095v+TkAIMP\u001C\u0005&8?7\u0012M@N»¹\u009A\u009E\u0097¬ïÜÔ¢§½²¸Ä®\u008A\u0089dzfssGN80\t)=%5\u0011\u000B\u0005\u0011\u0010èþ¸»ãßÙÖÊ¬£½Ðèá\u20F3»\u0094wmpvD\u0008@X\u001D0#7y(\u0012\n\u0006\u0013íₗ\u009B\u0091\u0096çÀÑ×«¨ð\u0092¿\u0097\u0084\u0092\u0088v\u0003\u0019\u001E\\@_@S$h\u000C91\u0001\u0006\u0013\u0017\u008A\u008E\u0087ÖôÖÉÚ\u0098æ£¬³¾\u0090ãùþºc\u007FcrVSUE\u001E\u0002 :>\u0004\u001Ae\u007FtÀâñò\u0080õÛÁÝ\u00ADÀØ\u0095¶\u008A\u0088\u0087\u008Fldtk\u0015/$v^1:92~&\u0003\u001F\u001Fìéá\u009C\u0094\u00ADï×Ë·®º¯¹\u0091Ê¶\u0094ickg\u0016*dPN^*m\u0015-\u000B\u0008\u0004\u001E\u0011ë\u0086\u009A\u0093ä\u0085\u009Dõ\u009D\u008Cª¥²\u0085\u009E\u008Bÿõ\rM=X\r\u0016\u0016v6J\u001C8<:\t\u001EX[ÃÿùöêÌÃÝ°ÈÁ\u0089ûìÑ®Òªuzf}x\u0004nS^,\"n\"5\u0017\u0002Q9\u0019òèæù×ÛÞÒÌåêó\u009C\u008D\u0089\u009D\u0093\u008E\u000F\u0005\u001A\\N]]\u0016w\u0010x\u0016y\u0014\u0012\u001C\u0017\u0013åëÿ¸úÈÊÝÕ§ºð°·\u0093\u0085\u009D\u009D\"}xrwW\u000CQ_2<op}\u0008\u0004\u0007\u001Dåôú´\u0096ª£ùÝÍ£ê§û\u0095\u0081\u0091\u0083ÞebawF\tXVN5)=z\u0008\u000EO\u0017]àùý÷Å\u0087ÆÜÈã«¿ø¾\u008F\u009F\u0097\u0089ble8rOI\u0014Z+;Z^W-\u0003\u0004ZÀ¨ÍäüÊÏ\u0092÷¥°î\u0097³\u0086\u0083\u009F\u009F 0>\"<kKU\u0018\u000Cf\u0008:<\u000B\u0007\u0015\u0004^ÖéåÿÓÍË\u0096ð\u00AD¯ò\u009F\u008C\u008E\u0089\u009D\u0088", "Ëüh²[+\u0093");
            }
            else if (actionType == AiDefinitions.AiActionType.Secondary)
            {
                return Decrypt("[X9ïÿçï\u0082ÚÅÕ\u0093±££³\u0082âÅÖ®`o|tE\u0008\\C_i?=)\t\u0004d_\\×âøêû\u0086ÞÁÙï½¿§·\u0086æÙÚDfeejM\u000C@O#e;9-\r\u0008xS\u00A0ÁçóèË\u008AÂÍÝë¹»«\u008B\u008A", "");
            }

            return null;
        }

        /// <summary>
        /// Builds the prompt used when context is supplied. Primary uses thoughtName, contextText,
        /// detailText and extraText; Secondary starts with contextText and uses thoughtName and
        /// detailText but not extraText; Tertiary uses contextText only. Other action types get
        /// null.
        /// </summary>
        public string BuildContextPrompt(AiDefinitions.AiActionType actionType, string thoughtName, string contextText, string extraText, string detailText)
        {
            if (actionType == AiDefinitions.AiActionType.Primary)
            {
                // The pieces are joined in a fixed order: thoughtName, contextText, detailText,
                // then extraText, each framed by stored text, ending with several instruction
                // texts.
                return Decrypt("h+/q>0\n\u0001\u001B\u000Cëç÷·÷Ö\u008CÒ\u009A\u0095\u00AD·¢ý«\u009E\u0086\u0095hfj6rJ\u000BFQ%g::,\n\tQ\u0017\u0019¦¯ÕíËÈÄÞÑ«îéÐë", "") + thoughtName + Decrypt("Ü×", "»7qrlûc¡h]qA") + contextText + Decrypt("Õüï\u0081ÅÚÅÉä¹·ª\u0090\u0088\u0080\u0091Üas~lSNXPP:j86\u007F\u0012\u0005\u0011[îèþðëÄËÖ\u009A¡", "") + detailText + Decrypt("I:=", "L?0m z\u0094Ø\u001Fýßîæ") + Decrypt(")ìî²ÿÉÕÝÁ\u009C¯£¿½ÿ\u008F\u0083Ô\u008Fko1wjRA]U'i#?1\u0010\0\u0017Zãí¯´", "K!8Ø\u0096") + extraText + Decrypt("' 3{OL\u000FOR1k?,\u0013\u0013N\0\u000FæªâìþÈÉÕÉ¦é¤¶¼Å\u008F\u009B\u009Bphsc{W_\u0013\\.:o?3\0\u000E\u001C\ráóçúò\u0083Å×\u0098Þª¡ô¨\u0097\u008B\u0084\u0098\u008Eong5(#", "äõ.û)A\u0099¸") + Decrypt(" \u0013ç©àåñÓÅ×ß¥èª®¼\u0089\u009B\u009E\u009C!gzbqMEW\u0019)4na|\u000F\u000F\u0007\u001D\u0013õ\u00ADðþÇÙ\u009C\u0097Ü°¸ó®\u0089\u008DÏ\u0082\u0098}x3uT\\C_S!k+6\u0015G\0\u0010\u0019çªå÷¿ËÌßÞâ¤¥¤ªÅ\u008E\u0096Úc}0{{D_G\u001Awh#3+\u0001\u0007\u0001Yäâëå²©\u00A0", "\u001C|xc\"Ó§§/\u0010h\u0013R") + Decrypt("\u0018,J?7+¦äúøÎÜÔÒ\u009E¤¢ªú\u008E\u009C\u0087\u0093\u008F%xvbU\u0008FX\u001D=$'+@\u0015\u000B\u0005\u0010úªþì÷Ãß\u0094Ïª¨¾÷ª\u008D\u0089Ó\u008Egqd7qPX_S/-o?)\u0017\u000E\u001E\u001F®§Çû¼ÚÅÄÊ\u009F´¨§«\u008D\u0087\u0083\u0092Ò&I[;lfd\u0017L <6;\u0015H\u000E\u0018\u0004¤äô¹ÔÏË\u0095È¬º¸»¬Æ\u0084\u009A\u0098o\u007Fu}{\u0006DZ\u001B6!5w.\u0017\u0003\u0005\u0013åíë¶øÜÊßÉ¬¢à", "0õkÊ\u008F2}î¥");
            }
            else if (actionType == AiDefinitions.AiActionType.Secondary)
            {
                // contextText comes first here, so the stored instructions follow the caller's
                // context rather than lead it.
                return contextText + Decrypt("øÇÚÄ\u009D¶®¡©\u008F\u0089\u009D\u0090Üwc}lLC\u000EWYc,>*2\u0007\u0019\0\u001Eæ©üþõÀ\u008CÇÒ¤è©¹±\u0088\u0084\u0085\u0090oo/seEFBU%}D_", "\u0008eéJlët¸d\u0005µS\u000F\n") + thoughtName + Decrypt("²µ", "") + Decrypt("nQ0l>/\u0012\u001CO\u0004\u0018÷ûý÷Ä\u0087ËÍÐ¶¹¸®º\u008A\u0094Ô\u0092m*epz\u0006AUU%<10;E\u000C", "\u0017æ!\u0018.¿") + detailText + Decrypt(":kb", "\u009ABÁ»:º1î'") + Decrypt(",\u0002S\u0003îýý¶ïÁØÂÖ®´«ùü\u0086\u008B\u0092\u0090 kg{y\u0003GDKKf/1<\u000B\u0007P\0\u0017ñä³û\u0081ÉÜÂØ¶¢¡²À\u0084\u0086\u0094\u008Eehf|R\u0007HZP/%&=;F\u000F\r[öáõ·íÐÎ\u009EÎ®¸¦µú\u0097Ë\u009C\u0098lm!\u001C\u0017", "J\tÓ>Û") + Decrypt("çÈÓß\u009E¶¹±÷\u0095\u0087\u009F\u009F\u009E\"\u007F3t@EJ\u0016N,$'5\u0004G\u000C\u0010\\ðâþêë\u0086ÌÚßâº¥´½\u008C\u0082\u0090\u008E.)~xj\u0005A\\H$h;><\nKEY÷èüñï\u008D\u00A0»", "O±ëµUÐ\u00AD\\&\u0081") + Decrypt("ûÞØ¶®ò´\u0095\u0094\u009AÕ\u009Ea+sm\0KKTO7jfx,\u0013\u000F\0\u0014òàóä¾ÌÂ\u0093Î©\u00ADï°´\u008A\u0082\u0081\u0091dl/yhPG[W%kn7)\u0017J\u001F\u0017\u000B¦àûéÇ\u0089Äßß«ìáïÏ", "Õa*N");
            }
            else if (actionType == AiDefinitions.AiActionType.Tertiary)
            {
                return contextText + Decrypt("\u0017/+;|\0\u0018\u0014\u0019\u000Bïãó»Ã\u0089ÜÞÍ±ìº´Á\u009C\u0087\u0093Ývy~w@ZV\u001A\u001D187y\u0001G\u000E_\u001C£éùùíÇÎÀÞ°çð\u0093±Å\u0082\u009C\u008E\"|cr>QDV\u001A!e/v>\u000C\n\0\u0018ãóëç¼ÅÅÃ\u0098Ó¯¾\u00A0¨Ì", "7:|RíI\u00AD\u000B\u0008\u00A0\u0088Â"); }

            return null;
        }

        /// <summary>
        /// Primary and Secondary put a fixed lead-in before the caller's text; any other action
        /// type returns a fixed text and ignores text entirely.
        /// </summary>
        public string BuildFollowUpPrompt(AiDefinitions.AiActionType actionType, string text)
        {
            if (actionType == AiDefinitions.AiActionType.Primary || actionType == AiDefinitions.AiActionType.Secondary)
            {
                return Decrypt("", "ù\u000FõG¿¹*´1.\u0081Moã·\u008CU\u0001ã") + text;
            }
            else
            {
                return Decrypt("\u007FBA\u001B#;5w?E\u0004\u0016\u0016ñîúú½ÅØÁÐ³³¯»¨Ã\u009D\u0099\u0097 n}5}M\nT@O#? {\u0003\u001DP\u0004\u000BèáòèÈÒÆØÚä¨½´\u0090\u008B\u008B\u008DÜpdbpCT\0", "â\\Ë\u001B{\u0081Ù¶\u000E");
            }
        }

        /// <summary>
        /// Maps each supported model value to the library's model id string, which is what the
        /// completion methods expect in their model argument.
        /// </summary>
        public string GetModelName(AiDefinitions.AiModel model)
        {
            switch (model)
            {
                case AiDefinitions.AiModel.Gpt35Turbo:
                    return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo;
                case AiDefinitions.AiModel.Gpt35Turbo16k:
                    return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_16k;
                case AiDefinitions.AiModel.Gpt35Turbo1106:
                    return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_1106;
                case AiDefinitions.AiModel.Gpt4Turbo:
                    return OpenAI.ObjectModels.Models.Gpt_4_turbo;
                case AiDefinitions.AiModel.Gpt4o:
                    return OpenAI.ObjectModels.Models.Gpt_4o;
                default:
                    // Any value without a case, including a new enum member, throws instead of
                    // sending an unknown model id.
                    throw new ArgumentOutOfRangeException(nameof(model), model, null);
            }
        }

        /// <summary>
        /// Static fields start in textual order, so Logger exists before ErrorMessages; both rely
        /// only on the static Decrypt.
        /// </summary>
        private static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Decrypt("", "\u0016ìHôA"));

        /// <summary>
        /// Maps API error codes to the messages placed in thrown exceptions; codes not listed here
        /// get the default text in GetErrorMessage.
        /// </summary>
        private static readonly Dictionary<string, string> ErrorMessages = new Dictionary<string, string>
        {
            { Decrypt("", ""), Decrypt("C\u007FhjR\r@^:=p>-E\u0018\u001C\u0015¡äàøú\u008A", "îWôÎýÑð3Ùk®") },
            { Decrypt("\u009E\u0090plxrFvQGW\u001A'6#", "=Çç\u000B\u00A0Ô}ÇÑ"), Decrypt("", "ñË<Í\u0092ø¤\u0083\u000BÚ") },
            { Decrypt("\u0001\u001C\u001EääÐøòÐôÔÖµ©ª", ""), Decrypt("", "") },
            { Decrypt("ðÅÓíÍ¯¬«»¯¼\u008F\u0089\u009Bebjpx", ""), Decrypt("e[6<<4\u0012\rO\u0013\u0005çî÷ýÅÃ\u008EØÝ»ê¥·´\u0083\u0083Ô\u0097jgxl1", "\u0089Ö-©PìÆ©V\u0003¯A") },
            { Decrypt("", "4\u0018h®3,Úöú¤ÊF\u0011"), Decrypt("i'8%2-\u0011\t\u0017ZäæëæòÍÅÆ\u0099·¦½õ²\u008C\u009EÑ\u009Eor`q2", "") },
            { Decrypt("", "</@å.Þ\u008B¥.\u0014"), Decrypt("BnbyuMM\u0011QL581u", "") },
            { Decrypt("J^2(\u000B7\u000B\u0004\u0019\u0003!àôðÿÄÌÊÒ", ""), Decrypt("", "") },
            { Decrypt("\n\u001AõâáéÁÌïÒÆ\u00AD\u00AD¦©\u0095\u008D\u008B", ""), Decrypt("", "") },
            { Decrypt("I-&76\u0015\u0013", ";~BA¾\u001FËY\u0089«"), Decrypt("Óíþãø×ß\u0092Í©ª«±ü\u008C\u009F\u0085Ö", "") },
            { Decrypt("", ""), Decrypt("ÄøÕÞ×Ê´ç¾´¥\u008F\u0085\u0090\u009C pof<NK]^P4 1?L", "Vò!,hÖ") },
        };

        /// <summary>
        /// Splits on '\n' and removes a two-character prefix from each line that starts with either
        /// stored prefix. Decrypt keeps lengths, so each prefix is two characters and Substring(2)
        /// removes exactly the prefix. A newline follows every line, so "a\nb" becomes "a\nb\n".
        /// </summary>
        public string StripPrefixes(string text)
        {
            string[] lines = text.Split('\n');
            var sb = new StringBuilder();

            foreach (var line in lines)
            {
                // string.StartsWith(string) compares using the current culture; each line loses at
                // most one prefix, even if it repeats.
                if (line.StartsWith(Decrypt("\u0082\u008F", ">=ÛQ£")) || line.StartsWith(Decrypt("æò", "ø³\u009D\u0081¦Î")))
                {
                    sb.Append(line.Substring(2));
                }
                else
                {
                    sb.Append(line);
                }
                // Added after the last piece too, so the result always ends with '\n', and input
                // already ending in '\n' comes back with one more.
                sb.Append('\n');
            }

            return sb.ToString();
        }

        /// <summary>
        /// Drops everything up to and including the first '\n'; for example "a\nb\nc" gives "b\nc".
        /// </summary>
        public string RemoveFirstLine(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            int index = text.IndexOf('\n');
            // Text with no newline is one line in all, so removing it leaves an empty string
            // rather than returning the input.
            if (index == -1)
                return string.Empty;

            return text.Substring(index + 1); // '+ 1' to skip the '\n' character itself
        }

        /// <summary>
        /// Only one tab is removed from the start of each line, so "\t\tx" becomes "\tx\n"; lines
        /// are split on '\n' only, so any '\r' stays, and null or empty input is returned
        /// unchanged.
        /// </summary>
        public string RemoveLeadingTabs(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            var sb = new System.Text.StringBuilder();

            // Split the string by lines
            var lines = text.Split('\n');

            foreach (var line in lines)
            {
                // The length check keeps line[0] from throwing on empty lines, which occur between
                // consecutive newlines and after a trailing newline.
                if (line.Length > 0 && line[0] == '\t')
                {
                    // Remove the tab character and append to the StringBuilder
                    sb.Append(line.Substring(1) + "\n");
                }
                else
                {
                    // Append the line as is to the StringBuilder
                    sb.Append(line + "\n");
                }
            }

            // Return the result as a string
            return sb.ToString();
        }
    }
}
