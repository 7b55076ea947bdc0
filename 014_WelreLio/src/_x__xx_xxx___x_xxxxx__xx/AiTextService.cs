/*
 * Wraps an OpenAI chat client: text is sent as one system message plus one user message, and the
 * reply comes back either whole or as a stream of fragments. Failed responses are logged and
 * turned into exceptions whose text comes from a static table keyed by error code. Helper methods
 * build system and user prompts and instructions by switching on a kind enum, map a model enum to
 * a library model name, and tidy reply text line by line. Every fixed string is stored in encoded
 * form and restored at run time by Unscramble. The single client built in the constructor is the
 * only instance state.
 */
using System.Text;
using OpenAI;
using OpenAI.Managers;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

public class AiTextService
{
    /// <summary>
    /// Created once in the constructor and used by both completion methods, so every request goes
    /// through the same HttpClient.
    /// </summary>
    private readonly OpenAIService _service;

    /// <summary>
    /// Static, so the logger name is decoded once, when the type first initializes.
    /// </summary>
    private static readonly ILogger Log = __x__x____x_x__x__x_xx_x.GetLogger(Unscramble("ÃöÀîÁÛ¨¦á\u0095²\u0096\u008EÜ¸HK`xiAEF|. ';9", ""));

    /// <summary>
    /// Maps an error code to the message used in thrown exceptions. Both keys and values are
    /// decoded during type initialization. The collection initializer calls Add, so two entries
    /// that decode to the same key would throw an ArgumentException there, and the type could not
    /// be used.
    /// </summary>
    private static readonly Dictionary<string, string> ErrorMessages = new()
    {
        { Unscramble("Ù®¦»³¥\u0090´\u009E\u009Coo{~BASQ\\%#+1", "!a\"\u0016v\u0099>"), Unscramble("æØÍ±¿ò\u00AD\u0085\u009F\u009AÕ\u0095w+fvO\u0007BZR$d", "&\u00978¹0\\È") },
        { Unscramble("", ""), Unscramble("", "") },
        { Unscramble("\u009A\u0091bhxDLFDhX*9=>", "ºàÐ\u008Bº\t"), Unscramble("xRd*1:\u0005\u0014\u001DU\u0008ìªâýóÃÎÀÞ¦é½¸º\u0080\u0080Ý", "I¤\u0089¾ß8vL") },
        { Unscramble("", "\t®Pá \u0002"), Unscramble("", "tÏñ3Ý\u0086(%") },
        { Unscramble("\u0003\u001B\u000FÝïÿâðÁ", "Ð:¿¢d?ÑDõ"), Unscramble("o!:'<\u0013\u0013\u000B\u0011\\æäõèðÏÃÀ\u009Bµ¨£÷°\u008A\u0098Ó\u009Cm|~s0", "Ã4«\u0099T£c") },
        { Unscramble("", "'0)R\u001D£\u00A0\u009B¦ÛL"), Unscramble("1\u0013íäæøú\u0084ÂÁÊµ¢à", "") },
        { Unscramble("", "ø²!/®^i"), Unscramble("\u009B±£»Å\u0080\u009A\u0097k}0rfFIV^$,a", "U\u0011Ê\u0098") },
        { Unscramble("", ""), Unscramble("", "[D\u0081\u0094Ü'Ã") },
        { Unscramble("ûÿðÁÄÇÍ", ""), Unscramble("", "e\u0097;ªOw") },
        { Unscramble("", "]Ý\n|Î\u009B\n¢ì\u008F"), Unscramble("", "") }
    };

    /// <summary>
    /// Looks up the message for a failed response's code. Any code not in the table gets one shared
    /// fallback text, so callers always receive a string to put in the exception.
    /// </summary>
    private string GetErrorMessage(string code)
    {
        return !ErrorMessages.TryGetValue(code, out var s) ? Unscramble("", "") : s;
    }

    /// <summary>
    /// Requests go through the HttpClient the caller supplies, so its handlers, timeout and
    /// lifetime stay under the caller's control.
    /// </summary>
    public AiTextService(string apiKey, HttpClient httpClient)
    {
        _service = new OpenAIService(new OpenAiOptions() 
        {
            ApiKey = apiKey
        }, httpClient);
    }

    /// <summary>
    /// Sends a single request and returns the content of the first choice. Unlike
    /// StreamCompletionAsync, this method passes temperature through unscaled, and the cancellation
    /// token reaches the HTTP call. On failure it logs, then throws a plain Exception rather than
    /// returning null.
    /// </summary>
    public async Task<string> GetCompletionAsync(string systemPrompt, string userPrompt, float temperature, string model, CancellationToken cancellationToken)
    {
        // The request task is created here but awaited only after the log line below, so the call
        // may already be in flight while logging runs.
        var request = _service.ChatCompletion.CreateCompletion(new() {
            Messages = new List<OpenAI.ObjectModels.RequestModels.ChatMessage>
            {
                OpenAI.ObjectModels.RequestModels.ChatMessage.FromSystem(systemPrompt),
                OpenAI.ObjectModels.RequestModels.ChatMessage.FromUser(userPrompt)
            },
            Model = model,
            Temperature = temperature
        }, cancellationToken: cancellationToken);

        Log._x__x_xx_x_xxx__x_xx_xxx(___xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("¥\u0089d~gsOO\u000Fwm\rk18\u000C\u000BN\u0001\u0013£Åáýñçä\u0094Ì«½¸÷³\u008A\u0088\u0096\u0096\"", "Ð\u009C\u008EúQ>UånR")
            + model + Unscramble("\u000B\u0002\u001D", "D\\£à")));
        // Cancellation or transport failures surface from this await. They do not pass through the
        // Successful check below.
        var response = await request;
        if (response.Successful)
        {
            // First() throws InvalidOperationException if a successful response carries no
            // choices. Content is returned as is and may be null.
            return response.Choices.First().Message.Content;
        }

        // A failed response that has no Error object gets its own log entry and fixed exception
        // text, because there is no code to look up.
        if (response.Error == null)
        {
            Log.____xx____x____xx_______(___xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("4òìþÖ×\u0085ÞÖË´\u00AD¼¢ý\u0082\u008A\u009B\u0095dl/atPC\u0012L., :+\rJ\u0014\n\réÿ", "")));
            throw new Exception(Unscramble("+ëçýõÖÆ\u008FóÏ¶¤\u00A0÷", ""));
        }
        // The raw code and provider message go only to the log. The exception below carries the
        // mapped text instead.
        Log.____xx____x____xx_______(___xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("", "\u008F#:p\u0085") + response.Error.Code
            + Unscramble("ÆÀÔ", "ô¾5ýX³ùxø") + response.Error.Message));
        throw new Exception(GetErrorMessage(response.Error.Code));
    }

    /// <summary>
    /// An async iterator: nothing is sent until the caller starts enumerating, and no cancellation
    /// token is accepted. Temperature is divided by 100, so callers pass it on a hundredfold scale:
    /// 70 becomes 0.7 in the request.
    /// </summary>
    public async IAsyncEnumerable<string> StreamCompletionAsync(string systemPrompt, string userPrompt, 
        float temperature, string model)
    {
        // Stream = true asks the server to send partial deltas. Each delta becomes one element of
        // the sequence enumerated below.
        var stream = _service.ChatCompletion.CreateCompletionAsStream(new()
        {
            Messages = new List<OpenAI.ObjectModels.RequestModels.ChatMessage>
            {
                OpenAI.ObjectModels.RequestModels.ChatMessage.FromSystem(systemPrompt),
                OpenAI.ObjectModels.RequestModels.ChatMessage.FromUser(userPrompt)
            },
            Model = model,
            Temperature = temperature / 100,
            Stream = true
        });

        // Logged after the stream object exists and before the first chunk is read.
        Log._x__x_xx_x_xxx__x_xx_xxx(___xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("h6(\"#7\u000B\u000BS;ÑÁ¯õüÈÇ\u0092Í¯ç\u0081¥¹\u008D«¸Øwnz}<NEU]Sf", "vãÐ\u0010\u0084þn\rUÜ") 
            + model + Unscramble("\u0099\u0090ë", "")));

        // An error chunk throws partway through, so a consumer may already hold fragments yielded
        // earlier and must treat the text gathered so far as incomplete.
        await foreach (var response in stream)
        {
            if (response.Successful)
            {
                // FirstOrDefault with ?. lets chunks with no choices pass as a null fragment
                // instead of throwing.
                var fragment = response.Choices.FirstOrDefault()?.Delta.Content;
                // Null and empty deltas, such as role-only or final chunks, are dropped, so the
                // consumer sees only non-empty text.
                if (!string.IsNullOrEmpty(fragment))
                    yield return fragment;
            }
            else
            {
                if (response.Error == null)
                {
                    Log.____xx____x____xx_______(___xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("", "")));
                    throw new Exception(Unscramble("", ":r&w#+\u008B\u0001|"));
                }
                Log.____xx____x____xx_______(___xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("aEY-\u000B\u0018x-\u0003\u001C\u0001\u001Eñý°ñÿÌÀÖÞûè", "¹çæ¥%\u009AéÙ%\t")
                    + response.Error.Code + Unscramble("NX\\", "\"þ\u00185Ã\u0018jj") + response.Error.Message));
                // Same mapping as the single-request path, so callers get identical messages from
                // both methods.
                throw new Exception(GetErrorMessage(response.Error.Code));
            }
        }
    }

    /// <summary>
    /// Picks a template by three ordered tests. First: no thought and no extra. Second: withExtra
    /// is true, and then any thought is ignored. Third: only a thought. In each case the kind
    /// selects the wording, and mode == default chooses between two variants for the first two
    /// kinds. A kind outside the three handled members returns null, so callers must check.
    /// </summary>
    public string BuildPrompt(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x kind, string text,
        WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx___xxxxx_x______x mode,
        WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought, bool withExtra, string extra)
    {
        // This test runs first, so extra is ignored whenever withExtra is false, even if it holds
        // text.
        if (thought == null && !withExtra)
        {
            return kind switch
            {
                WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._x_x_xx__x_xxx______ => mode == default
                    ? Unscramble("", "\u0011\u0003¦Ì") + text + Unscramble("\u009Bìç¬\u00A0¨Ã\u009D\u0098\u008Ch'cznF\nXLZ+>t:\u0016I\u0015\u0016\u001Dí¬ÿÿ×ÍÃ\u0096Ò¢ë¦±\u0085Ç\u009A\u0090\u0084p+}lTKG[Ym@[", "")
                    : Unscramble(";\rãìàþ\u0082È\u0090Ä×¨¥¿»\u0093È\u009B\u0093\u0085q,|oUDFXXd?:8\u0014G\u0002\u001C\u000F÷ù±÷êÒ\u008DÑÃ£¤\u00A0»»\u0096Ì\u009C\u009C\"+", "áî\u0016\u0091¿") + text + Unscramble("", "?8Ëmí«æ\u0003s"),
                WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._xxxx_____x___xxx___x_ => mode == default
                    ? Unscramble("", "\u000C8\u0098ÖK¡[Ñ§9i") + text + Unscramble("®½\u0090«", "¬9\u0017\u008F<I,FÕMS")
                    : Unscramble("", "9\u001A~ðæ§\u008F%") + text + Unscramble("Ú.\r\u0004", "É\nï59Þl"),
                WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._x__x__xxxx__xx______xxx =>
                    Unscramble("", "l8YåûÒê\u008F<") + text + Unscramble("\u0080\u0087º½", ""),
                _ => null
            };
        }

        // Tested before thought is read, so a non-null thought never shapes a withExtra prompt.
        if (withExtra)
        {
            // For the first two kinds, the text is placed into the template twice, with the extra
            // after it. The third kind uses the text once, followed by the extra.
            return kind switch
            {
                WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._x_x_xx__x_xxx______ => mode == default
                    ? Unscramble("±\u008Bdi{s=E\u000BAP-.\"4.C\u001E\u0014\0\u000B¦âáïÎÀÞÒ\u009E££¡ú\u0095\u0080\u008AÖ\u0089j|zy\u0001\n", "") + text
                        + Unscramble("{LG\u000C\0\u0008£ýøì÷\u0086ÀÛÉ§é¹£»\u0088\u009FÓ\u009Bv)uv}M\u000C__7-#v2\u0002K\u0006\u0011å§úðä×\u008AÞÍËª¤º¾ÌÉ¥\u0084\u009B&y|~\u0002O_[R*;:4\u0006H\u001B\u0019\ríèá¹ÆÈÜ\u0095ß¬¤¥½§\u0092Í\u0095\u0099l\u007Fe8=", "") + text
                        + Unscramble(";\u000C\u0007L@Hc\u000E\u001Ex\u0011)9T\u0012ìêüâúÀ\u008CÇÒ¤¥ï¿³Ä\u0092\u009D\u008Cs(}snTD\\J%}n", "") + extra
                        + Unscramble("\u0093ÎÁ", "")
                    : Unscramble("ïÁß\u00A0¼ªö¼Ä\u0098\u009B\u0094hdnd=PNJM`(;!0\n\u0004\u0014X\u000Bîìà»ÎÀÃÃÍå£¦®Á\u008D\u0097\u0097\u0090u`vi\u0001GI\u0016\u001F", "\u0007Û|M¿=\u0095") + text
                        + Unscramble("\u0002\u000B\u000EWI7j&1+\u000EM\u0019\u0014ðì°þêÀÁÀ\u009A\u00A0¼ï³¼\u0087\u0083Ò\u0095d~jz=KM\u0012M(\"n!9\u001B\u001EQ\u0017\nòáýõÇ\u0087\u0090âÍ\u00A0ì§²\u0084È\u0089\u0099\u0091icdsOO\u000FBR4\"1*@\u0001\u0001\u0007\\àåÿìúÞÙ\u0094Ú\u00A0¦¥£þÇ", "\u001EÅPërö") + text
                        + Unscramble("41\u0004IGM`\u0003\u0001u\u0012,>Q\u0011\u0011åááÿÇ\u0089ÄßÛ¨ìº´Á\u0091\u0080\u0083\u008F%~viQGAEX~k", "") + extra
                        + Unscramble("Ãþñ", ""),
                WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._xxxx_____x___xxx___x_ => mode == default
                    ? Unscramble("¼\u0083\u009Abi`n\u0001I\u000FXH))7+@\u0008\u0008U\u000Föè¼ìðÖÄ×Èâ¯¿¥þ\u0091\u0084\u0096Údf|{qRE]]a< &4\u0007QR[", "") + text
                        + Unscramble("\u0019li\u0005$;E\u0018\u001B\u001F¡îàúñËÜÛ×§çºº¬\u008A\u0089\u0082Øfh|5\u007FLDE]G2m59\r\u001C\u0004W\\", "Ä\u0083Y\u0099j'uêi×") + text
                        + Unscramble("", "§VÙô\u0087üç'") + extra
                        + Unscramble("jAX", "®Äp`J")
                    : Unscramble("ÁûõöêÀ\u008CÒ\u009A\u00AD¡¼¢ý\u008B\u008DÒ\u008Atj\"brTBQJ`3&4(C\u000B\u0003\u001D_ãõõöÒÅÕÄ\u009EªªéúÃ", "IÙäz>è:") + text
                        + Unscramble("", "2Ö\u00869") + text
                        + Unscramble("", "ðQÊÝìEþ") + extra
                        + Unscramble("kFY", ""),
                WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._x__x__xxxx__xx______xxx =>
                    Unscramble("", "p$ùÎfe\"\rm") + text
                        + Unscramble("Ü(-AhG\tD_[e*<6\r\u0007\u0018\u001F\u0013ã«æöÐÎÍÆ\u009C¥¥£ø¼\u0089\u0083\u0080\u009E{~1owCC\u0014\\''5%?\u0011\u0005\u001D\u001D¡ñàãï\u0084Ù×Ê°¨\u00A0¦¹ÙÊ", "ó\u008Fè\u0092y®¥") + extra
                        + Unscramble("!\u001C\u0017", "r¯«A\u0017øXýò%"),
                _ => null
            };
        }

        // Safe to dereference here: the two earlier returns cover every case where thought is
        // null.
        var name = thought.Name;
        // Each template places the thought's name before the text. The third kind again ignores
        // mode.
        return kind switch
        {
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._x_x_xx__x_xxx______ => mode == default
                ? Unscramble("", "\u0089\u000BÀWý\u009C:õ\u000CÄ") + name
                    + Unscramble("67\u0002JBR_1)s;A\u001B\u0006\u001B\u0014èêà¹ÔÂÖÁ\u009C¬¿¥´¶\u0088\u0088Ô\u009Dlx1lwC\r@T2 3w|", "@¬KÛ\u0017ìæm\\üpW") + text
                    + Unscramble("", "GÂú²\u000855")
                : Unscramble("Ëç°ãöÀ\u008CÐÕ¯¼ª®©Ä\u0084\u0094Ù#", "\u0018Éh8?W\u000F¸¼") + name
                    + Unscramble("\u0099îé³¥»\u0084\u0098\u0096Úc)c~sL@RHa<*.)D\u0004\u0007\rìîàð¼×ÂÐÌ\u009Fª¤§¯\u0091É\u009F\u0082\u008A&hlzOY\\RMe#5zC", "\u0018®w}¼") + text
                    + Unscramble("àåðµ«\u0091Ì\u0084\u0093va0zqWI\u0013S5-\"%}\u0005\u001FR\u001CáäæµðÆÜÔÔ\u009F©«ô¯\u008A\u008CÐ\u0083\u009B~y4tW]\\^P bYP", ""),
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._xxxx_____x___xxx___x_ => mode == default
                ? Unscramble("", "") + name
                    + Unscramble("Y®©ãâùÂÉÀÎá©ï¸¨\u0089\u0089\u0097\u008B!gi6nQI\u001FM/7'6/C\u000C\u001E\n_òåñ»ÄÆÜÛÑ²¥½½Á\u009C\u0080\u0086\u0094f638", "") + text
                    + Unscramble("³¶\u0095¬", "(§Åû!nj«£d¶\u00172")
                : Unscramble("", "\u00AD{Ä§I¾!V") + name
                    + Unscramble("", "Å\u0015wä¯|ÅÕÖ·çê") + text
                    + Unscramble("ÌÛö\u000E", ""),
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._x__x__xxxx__xx______xxx =>
                Unscramble("¬\u0082Ó\u008Ejl0tqKXVB5h 0}F", "+¶\u0001\u00031ÕÓ-") + name
                    + Unscramble("¥¢µëÑÃÅÝ\u009F§íáëÒÉ\u0084\u0098Þ>=$;UFBS\u001E69>7\0\u001A\u0016V\u0012ê«æñÅ\u0087ÈÚÐ¯¥¦±±\u0081Í\u0080\u0094scr8jUDZ\\b\u00041%5\u0001\u0003\u0004\u0014¡îàäðÅßÆÐ®\u00A0ôõþ", "") + text
                    + Unscramble("¶µ¨£", ""),
            _ => null
        };
    }

    /// <summary>
    /// Returns a fixed system prompt for the first two kinds only. Every other kind, including the
    /// third handled by BuildPrompt, gets null, which the caller must handle before sending a
    /// request.
    /// </summary>
    public string GetSystemPrompt(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x kind)
    {
        return kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._x_x_xx__x_xxx______ ?
            Unscramble("ý¿pduoKF^=7\u0004(%?\u000F\u001C\u001A\u0004\u0018÷§²ØÖÎÏÁÕ¬¤ÛÑÖ§\u009F\u009D\u0081ldp8\\I@Y^/&\"6*\u000C\u001A\u0016ZÀáý¶ÛËÙÑÜà\u008A»¦¹\u0096\u0087ûñ\tDoa}OC_Y\u001F\u000F>8:\u000C\rP_5ÄÚË³«¡¦õÒª¨½«\u0084\u0082Î°\u0084tn`pEIMP6JC\u0016*>\u0008\tT8ãçéøð\u0085ûÖÉµèçç\u009AÐÂøð\u0008Dn}x\u0004\u007FSQ/\"n\u00145\u0011\u001A\u001E\n\u000B\u008C\u0084\u009DÕÃÝÙØÐ¤\u00A0ó\u009B\u0088\u009AÏ\u0097\u0093a,@j@KJ\u0016p187,\rmg|3ðâú÷ìÎ\u008DõÒ°é\u0083¿±\u0092æúóVau7\\JBVC :+\\Tm?%8\u00A0ÏááùÏ\u008AÐÌ\u009F\u0088¨£û»\u0086\u0082\u009CÙu-^]i\tq^L5#!.kaf!\u000Fíìúí\u0080åÜÚÈ«¯£«ÿ¨\u008C\u0080\u0092ldpt?kHYT0 1;Tl-\u0016\u0008îûÿ÷þÁ\u008B÷×§®\u00A0°¹\u0091\u0083\u009F\u009F\n\u000E\u0007QuP^CQ]391?B(\0\u0012\u000Cñùáÿ\u0081ûÖÅÉ¡¦òñ¡©Á´½U&!.\t-'<y\"8=!\u007F'\u001B\u001D\u001Aöàÿù²\u0085íÖÈ®»¿·¾\u0081Ë·\u0097faasxVB\\^JNG\\\u0018\u0006\u0018\u0006\u0011\u000Büèæ»åÅÙÓÛ·ÆÚÓ§ÅÞÃ¸%_ghHCJ\u0016x%,><@\u0010\u0007\u0001\u0014£Ë÷ìúÔÏÁÉ¬¬¢÷øÅª\u009F\u009Bplc\u001D\u0017,j\\O3h\u0005\u0002n K\u0006\u000CòåáóýÍ\u008AÔÖØ¯£±¨Â\u008E\u0099\u0081\u0097hj4oJLYE\u001E') .ANO\u001A\u0012ñï÷êÔ\u0086¤¼µ\u008B¯£½ø\u0095Í\u0083\u0093b~1{pSAP\u001B*( ';\u000BL\u001A\u001C¡é¯òïËÅ×\u0099¨®ºõ½\u008DÊ\u0090\u0091rd|tzW\n\\Q[f,=)h`y?\u0011ò¬ÒºãÚÎØÙä\u0085·®À¥\u0081\u0090\u0095jl2.\u0010\u0010\u000E}]'jbx\u001A\u0008\n\u001D\u0015çú°ÄûÓÉÁß¥è\u0082¿¹Ä\u00AD\u009E\u0090f`{\u001C\u0014eB@Z2&(!Vjc2\u0011\tïá´ÚËÛÓÅß£¸ÙÓèá¬\u0099\u0093fca~D\"&?p-';-\u0001\u0015\u0017U=êøòêþÀÙ¾²ËÀ\u0091úïÕ¯Ó\u00ADc{d\u007FqB&:3H\nbd}7\u001B\u001B\u000Béó\u0084\u009C\u0095ªéÞÜÚ¨¬¹¾Â¡\u0091\u0081\u009B&OxnG#9>7\u0006#7?\u000F\t\u0002\u0013]ÐêñðÔ\u0087ìÙÉ¦ÀØÑÖ£ÀÆ¸#BpotCTQ1K@Y\u0011q$ABBÂ\u0082\u0086\u009F\u0094â\u0086\u0083\u0088÷ç\u0080¼»\u008B\u009E\u0099\u0099wl\u0004\u001C_QKBPZ5at\u001A\u0014\0\u0011\u0003\u0017êâ\u0099\u0093¨₴âßÏ¥¨¾¼À\u0088\u0080Õ\u0088ln2QUC]ZR⁞@XQn_XB[Åûñùú\u0085ïÒÔ¸§¡ö°\u008D\u008Fß\u0098hz/urHG[J)( _UjXAIG¦ÅûéËÓßÙ\u009E\u0084¥¡ú°ÜßÆÝlbpsEMAB7MB\u00130\u0012G(\u0007\u001Díéô¸ÙÊÄÓÓ¶éäâçÕæúóC`b7WKHZ[a\u000E#?:\u000C\u001FRH¸µ\u0084\u009C\u0095àÂÐÊÔ®¤ô\u009F\u0083\u008D\u0082\u009EÞkdp6C@B\u0017]* ?3\u0012\u0001\0\u0018w\u008D\u0082ÑëÁÔÆ\u0095ð¢¤µ±±\u0081Í\u0095\u0095g*AqsIY\u0014]. 5$~\u000C\u0002\u0007\u0015¡ÀîøúÅÙ¸°É\u008F«§¹Ä\u0099Ñ\u008Fhfz5\u007FL_]\\\u001F.,$+\u0007\u0007P\u001E\u0018¥í³þÓÇÁÓ\u009D¬¢¦ù\u0081\u0089Î\u0094\u0095vh`xFS\u000EXU'j01-ld}3íþ°Ö¾çÞÒÔ¥è\u0081³ªÄ©\u009D\u009Chfh6*\u0014\u001C\u0012q!#nf|&\u0004\u0016\u0011\u0011ãþ´ÈÇßÕÅÛ¡ì\u009E³\u0085È©\u009A\u0094bdg\u0010(mNDQ=k\u0013/\t\u0006\u001A\u001C\u0013í\u0080\u0098\u0091ÞËÈØÒ£é\u0095¶¬\u008D\u008D\u0081\u008E\u0008\0\u0019U{V_Z_a\u000B :8\t\n\u001Cs\u0089\u008EÊðîÔÃÅÂÚ´í\u0093·\u008B\u008D\u0095\u0085ô\u000FDzuM_QCW*\" vA)\u0019\u001F\u001Cðâý÷ª®§öÓ\u00AD©¾ª»\u0083çýò\nKxj?`_UU!,p\u00112\u000C\u000B\u001B\u000E¡¼º¯\u00AD®¢»°\u0083¨\u00A0¶³\u0091\u008E\u0094ØE\u007F~pnJO_[ZLD\u001D5\u0011\u0019\u0019\u0005\u001FñåüôÒ\u0084\u008F÷Ë\u00ADª¦°\u008F\u0089äüõ‘F{kADBP\u001C,$q,7\u0003M<\u000Eæúÿù₃¯¥ºû¬\u00AD£¿¼Ä®\u0093\u008Bii}b\u0017-\"p\\34'0| \u0005\u001D\u001D\u0012çã\u009E\u0092«êØÂÝ®ì\u008A¿\u0080\u008F\u008A\u0084÷\u000C\u0005W\u007FS_FBG!9r\u001E\u000C\u000E\n\u0010\u000E\u0089\u0083\u0098ÜöÅÆ\u0094é·½±¹Ôì¡\u009A\u0096gzdxp@_93H\n*%.\r\u000ER:ïëëøýÍ\u00A0¸±û£¿£²\u0096\u0093\u0095\u0085ÞAa}\u007FG[:>p$:26A)\u0019\u001F\u001Cðâý÷ª®§ð\u0091ñ\u0089ñ\u0090¾\u0091\u0086\u0091\u0082f\0\u0018\u0011Y\tl\u0019\nz\nZ^\u0008\u000C\u0008\u0016\u0015ò¤¯×ëÍÊÆÐ¯©ÄÜÕ¥ÇÀÍE']anJAT\u0018z'*8>B\u001E\u0019\u0003\u0016¥ÍõîÄÚÍÃÏª®\u00A0ùÆÇ¨\u0099\u009Dvna\u0013).hZI1j\u001B\u000Cl\"M\0\u000EðëÿñÿË\u008CÖÔ¦¡¡³®Ä\u008C\u009B\u008Fhfh6iLN[K`%+&(CLQ\u0014\u0010óéñèÖ\u0088º¾·\u008D©¡¿Æ\u009BÏ\u0081\u0095dx3yN]CR\u001D,*\")\u0005\tN\u001C\u001A£ë±üíÉÃÑ\u009Bª\u00A0¤÷¿\u008BÌ\u0092\u0093pjbvxQ\u000C^S%h.?/nb{1ïð®Ô¼áØÐÖÛæ\u0083±¬Â«\u009F\u0092\u0097hj4,\u0012\u001E\u0010\u007F_!l`z$\u0006\u0008\u001F\u0013áø²ÊÅÑËÇÙ§ê\u009C±»Æ«\u0098\u0092dbe", "äôÆW\u001EÒCÕõØ¹\u0012À")
            : kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._xxxx_____x___xxx___x_ ?
            Unscramble("ÝÞ@dfhV\tCB\\h8<*\u0008\u000Be\\]×îñöÎÃ\u008EÆÉ¡ç¥·¯\u008F\u008EþÑ#^yqmB\rGN d$8.\u000C\u000FyP¡ÎàãïÐÃ\u0092Êµ¥ã¡³\u0093\u0083\u0092ò*'H|zWB\u0011KJ$` 4\u0012\0\u0013", "V¦w\u0083\u0005") : null;
    }

    /// <summary>
    /// Joins the parts in an order that depends on kind. The first kind uses first, second and
    /// fourth parts, then the third part with closing instructions after it. The second kind starts
    /// with secondPart, follows with firstPart and fourthPart, and ignores thirdPart. The third
    /// kind uses only secondPart plus a suffix. Any other kind returns null.
    /// </summary>
    public string GetUserPrompt(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x kind, string firstPart, string secondPart, string thirdPart, string fourthPart)
    {
        return kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._x_x_xx__x_xxx______ ?
            Unscramble("§\u0092g)vxrICDS//o?.D\nR-åÿúµÓÖÞÝÑÑ£í»µÂ\u009D\u0098\u0092ÞrbdrA\t_Q\u001Eg\r%3\0\u001C\u0006\u0019\u0013¦±\u0098\u0093", "³/OÁ") + firstPart
                + Unscramble("%<", "fo®ª²U\u0085\u0083") + secondPart
                + Unscramble("", "\u0094`zá®0ð\u0018") + fourthPart
                + Unscramble("\u000F|w", "\u0085\u000Bñìp")
                + Unscramble("\u00061\u0005G\u0008\u001C\u000Eðþ±ôöÈÈ\u0094Ò¬é¤¿»Å\u0083\u0086\u008En`~r>VD\\O-,o48DI", "\u0011ñ\u0011>\ne#©")
                + thirdPart
                + Unscramble("52\u0005M]^a1 #}\t\u001E\u0001\r\u00A0òýð¼ÐÞÐÖÛ§¿°û\u0096\u0088\u0092×\u009DnlfzA]UEMe*<(A\u0001\u0001\u0012\u0018êÿóíÉÈÀ\u0095Ó¥ê°´³Æ\u009E\u0081\u0099weaq|U\u0003>1", "\u000E`¯ø")
                + Unscramble("ðÃ×\u0099°µ¡£µ\u0087\u008F\u0095Øe\u007FoxlOO\u0011WJ2!=5\u0007I\u0019\u0004^±¬ÿÿ×ÍÃÅ\u009D\u00A0®·©ÌÇ\u008C\u0080\u0088$\u007Fz|\0SKMHc%$,3\u000F\u0003\u0011[ûæå·ðÀÉ×\u009Aµ§ï»¼\u008F\u008EÒ\u0094t{{6\u007FA\u000BSM`++4/\u0017JGX\u0013ãûñ÷Ñ\u0089ÔÒÛµâÙÐ", "\u008F¡\u0010c")
                + Unscramble("\u0088\u009Cú¯§»Ö\u0094ko\u007FoEM\u000FWS=k=-\u0008\u0002\u001CU\u0008æòå¸öÈ\u008DÍÔ·»ð¥»\u0095\u0080\u008AÚm}xrl\u0005X[[/h;>8D\u001F\u0017\u0001ô§áàèÏÃßÝ\u009F¯¹§¾\u008E\u008FÞ×·h-mtW[\u0010E[6<<4\u0012\rCV9Ë«ÜÖô\u0087ÜÐÌ¦«¥ø¾\u0088\u0094Ô\u0094e*epz\u0006Y[K+*#w7\u000B\u000F\u001F\u000Fåíë¶ôÊ\u008BÆÑ¥ç¾§³\u0095\u0083\u0095\u009Dd'km}NZ]]\u0011", "\u008A²¯ß<A.\u009Bì")
            : kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._xxxx_____x___xxx___x_ ?
            secondPart + Unscramble("", "") + firstPart 
                + Unscramble("\u00AD¤", "") + Unscramble("", "{Y\u0082oÝ¶õÇ|ËÛ")
                + fourthPart + Unscramble("", "ó\u001EþlXÎç¯")
                + Unscramble("\u0082¼ù\u0099\u0088\u009B\u0087ÜvnaiOI]P\u0010c/0;7F\u0001\u001D\u0015ç©ýâíÑ\u008CÑß¦¡¡öª\u008D\u009F\u009AÙ`(neiAY[J+g-==\u0011\u000B\u0012\u000C\u001Aô\u00ADòôÎÅßÀÛ¡ì±£Á\u009C\u0087\u0093Ývyq7UG__^c8r7\u0001\n\u000B[v\u0089", "\u008Då\u0089Î\u0010J!Ðåì/1çO")
                + Unscramble("lQTVe?&8L\u001C\0\u0006\u0014ç¬á¹ÎÆÃÐ\u009C°¢¾\u00AD³\u0082Í\u0096\u009E#yywmR\rUU&i#\"=\u0006\u0005\u001D\u0019õ¤¯øòÐ\u008BßÖ²¢î¡´\u0082\u0084ÑÏ pagxP\u0004;2", "+\u0013Q\u0099ù")
                + Unscramble("¹\u009C\u009Eqo1ujUY\u0014Y'i1#~\t\t\u0012\tõ¨¸¶îÑÉÆÖ°®\u00AD¦ü\u008A\u0084Ñ\u008Chb.suMCBPZ\"m;.\u0016\u0005\u0019\u0019\u001B©¬ñïÕ\u0088ÁÙÉä¦½«\u0085Ç\u009A\u009D\u009Dj+ ,\u000E", "")
                : kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x._x__x__xxxx__xx______xxx ?
            secondPart + Unscramble("", "ã-\u0098÷\u0006ß") : null;
    }

    public string GetInstruction(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xxx___xxxxxx___x_x kind, string text)
    {
        // Tests the enum's underlying integer rather than named members. Values 1 and 2 get a
        // template followed by text. Every other value gets a fixed sentence, and the text
        // argument is discarded.
        return (int)kind is 
                        1 or 2
                        ? Unscramble("ÄËÞ\u0092Ôµ´ºõ®\u0086\u0099\u0081\u0097nc.pd@FDKV0(8\"B\0\u001EW\níé³üÎÄÃÙÊ\u00AD¥µù\u008C\u0086\u0080\u0092\u0089elw#\0", "µ8ö¸G") + text 
                        : Unscramble("f)8t:\u0010\u000CP\u0016^íéÿêÇÝÃ\u0096Ü·¸»ª\u0094\u0086\u0080\u0081Üsc}9IT\u000ETRc/)(:\u0014\u0019T\u001Aö©ãâóÈÍÁÓ»¡¡±ý\u0087\u0084\u009F\u0089mmw6iK[[Z3i", "¨½(°6\u0019");
    }

    /// <summary>
    /// Translates the app's model enum into the library's model-name constants for the request's
    /// Model field. An unlisted value throws ArgumentOutOfRangeException with the value attached,
    /// rather than falling back to a default model.
    /// </summary>
    public string GetModelName(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x model)
    {
        return model switch
        {
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x.__xx_xxx_xx_xx_xxxxx_x_ => OpenAI.ObjectModels.Models.Gpt_3_5_Turbo,
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x.__xxx_xxx_xx__xx__x_x_x => OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_16k,
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x.__x__xx__xx__x_x_xxxxx_x => OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_1106,
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x._x__xxx_x___xxx____xxx => OpenAI.ObjectModels.Models.Gpt_4_turbo,
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x.__xx_x_x_x_xx__xx_____xx => OpenAI.ObjectModels.Models.Gpt_4o,
            _ => throw new ArgumentOutOfRangeException(nameof(model), model, null)
        };
    }

    /// <summary>
    /// Removes one of two known two-character prefixes from the start of each line. Splitting is on
    /// '\n' only, so a '\r' stays at the end of its line. text must not be null.
    /// </summary>
    public string StripLinePrefixes(string text)
    {
        var lines = text.Split('\n');
        var sb = new StringBuilder();

        foreach (var line in lines)
        {
            // Both prefixes decode to two characters, because Unscramble keeps length, so the
            // slice below removes exactly the prefix.
            if (line.StartsWith(Unscramble("\\]", "")) || line.StartsWith(Unscramble("úþ", "\u000Bê:§ì©ú\\Ë*|S\u0006Ê½g²O")))
            {
                // Only one prefix is removed per line. A line that repeats the prefix keeps its
                // second copy.
                sb.Append(line[2..]);
            }
            else
            {
                sb.Append(line);
            }
            // Appended after every line, including the last, so the output gains a trailing
            // newline: "a\nb" becomes "a\nb\n".
            sb.Append('\n');
        }

        return sb.ToString();
    }

    /// <summary>
    /// Drops everything up to and including the first '\n'. Null and empty input come back
    /// unchanged.
    /// </summary>
    public string RemoveFirstLine(string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;

        // Find the index of the first newline
        var index = text.IndexOf('\n');

        // With no newline the whole input counts as the first line, so the result is empty. For
        // "a\nb", index is 1 and the result is "b". For "a\n" the result is "".
        return index == -1 ? string.Empty : text[(index + 1)..];
    }

    /// <summary>
    /// Removes at most one leading tab per line: "\t\tx" becomes "\tx". Null and empty input are
    /// returned unchanged.
    /// </summary>
    public string RemoveLeadingTabs(string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;

        var s = new StringBuilder();
        var lines = text.Split('\n');

        foreach (var line in lines)
        {
            // The length check keeps empty lines from blank runs or a trailing '\n' from indexing
            // past the end.
            if (line.Length > 0 && line[0] == '\t')
            {
                s.Append(line[1..] + "\n");
            }
            else
            {
                // As in StripLinePrefixes, every line gets a newline, so "x" becomes "x\n" and
                // "a\n" becomes "a\n\n".
                s.Append(line + "\n");
            }
        }

        return s.ToString();
    }

    /// <summary>
    /// Restores a stored string by XOR, so applying it twice with the same key returns the input.
    /// Only the key's first four characters count, and the key must have at least four. Output
    /// length always equals input length.
    /// </summary>
    private static string Unscramble(string value, string key)
    {
        // The int sum is cast to char, so it wraps modulo 65536. The four characters' order does
        // not matter, only their total.
        var k = (char)(key[0] + key[1] + key[2] + key[3]);
        var c = value.ToCharArray();
        for (var i = 0; i < c.Length; i++)
            c[i] = (char)(c[i] ^ ((k + (i * 7)) % 255));

        return new string(c);
    }
}
