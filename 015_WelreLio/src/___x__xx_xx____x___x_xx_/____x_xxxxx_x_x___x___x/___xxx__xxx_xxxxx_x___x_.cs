/*
 * A command that sends the current note, or only the selected text, to a chat-completion service
 * and streams the reply into the editor at one position. Availability depends on the base check
 * plus the note having non-blank text, and the two display strings change with whether the editor
 * has a selection. Running it reads the source text, converts it, and collapses the caret to a
 * single point. It then inserts a decoded marker there and builds the prompt and message. The
 * streamed reply is posted chunk by chunk to the caller's synchronization context so that each
 * editor change happens there. Every literal goes through the private XOR routine at the bottom.
 */
using OpenAI.Extensions;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels.ResponseModels;
using OpenAI.ObjectModels.SharedModels;
using System;
using WelreLio;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Threading.Tasks;
using WelreLioClient.Model;
using WelreLioCore.Structures;
using Xwt;
using System.Threading;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Http.Headers;
using Newtonsoft.Json.Serialization;
using static OpenAI.ObjectModels.StaticValues;
using System.Text.Json;
using OpenAI.Builders;
using OpenAI.Managers;

namespace WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x
{
    /// <summary>
    /// Registered under the command name "Notes.Complete"; the members below override the base
    /// command's availability check, display strings, identifier property and execution hooks.
    /// </summary>
    [___x_x_x__x_xxx__xxxxxx_("Notes.Complete")]
    public class ___xxx__xxx_xxxxx_x___x_ : _x__xx___x__x_x_xxx_____
    {
        /// <summary>
        /// Enabled only when the base check passes and the note text read through the static
        /// accessor is not null, empty or whitespace, so an empty note never starts a request.
        /// </summary>
        public override bool ______x_xx____xx__x__xx_(______x____x___xxx_x_ context)
        {
            return base.______x_xx____xx__x__xx_(context)
                && !string.IsNullOrWhiteSpace(_xxxxx_xx_x___x__x__xxx_._x_x__xx__xxxxxxx_xx_xx._x_____xxx_xx_xx__xx_x(__x_xx__xx_x_xx_x_x__xx.__x__xxxxx___x_xxxxx__.___xx_x___xx__xxxxxx____));
        }

        /// <summary>
        /// Picks one of two localized strings depending on whether the static editor reports a
        /// selection; the second argument 0 is passed to the localization lookup alongside the key.
        /// </summary>
        public override string ___xx_x__xx_xxxx_xx_(______x____x___xxx_x_ context)
        {
            if (!__x_xx__xx_x_xx_x_x__xx._x__x___x_______x_x_xxx._x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x)
            {
                return WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false);
            }

            return WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ñÖ\u00ADª¯»¸Í¤\u009E\u008Cet VsNZ]]K#\u001E17\u0007\n\u0004\u001E\u0011ë", "×E±ã\u009Aº"), 0, false);
        }

        /// <summary>
        /// Same selection-based choice as above, but with lookup argument 1, so the two methods
        /// pair up as two different texts for the same state.
        /// </summary>
        public override string ___x__x_____xxx_x___x__x(______x____x___xxx_x_ context)
        {
            if (!__x_xx__xx_x_xx_x_x__xx._x__x___x_______x_x_xxx._x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x)
            {
                return WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("cHCX]-.\u007F\u00160\u0012\u0008\u0007UÁæýçòÀØÖô®¼ª", "¬ä/_µ®\u0086"), 1, false);
            }

            return WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 1, false);
        }

        /// <summary>
        /// Returns a fixed identifier decoded at each access rather than stored.
        /// </summary>
        public override string _x__xx_x_x_x__xxxx___x
        {
            get
            {
                return Decode("", "ÇE\u008D=lzw");
            }
        }

        /// <summary>
        /// Hands execution to the base helper with no argument and a member of this type, which is
        /// expected to end up in the asynchronous override below.
        /// </summary>
        public override void _x__xx___x_xx_x_xxxx_xxx(_x_xx_xx____x_xxx_xx_xxx context)
        {
            _x_xxxx__xxxx__x_xxx_x_(context, null, __x__xxx_x___xx_xxx_xx);
        }

        protected override async Task ____x_x_x__x___xxx_xx__(_x_xx_xx____x_xxx_xx_xxx context, string argument, CancellationToken cancellationToken, SynchronizationContext synchronizationContext, WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx options = null)
        {
            Ixlerio.____x_xx____xxxxxx___x.__x____x_x__x__x_xxx_x__ editor = context.____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____;
            // The selection flag decides everything that follows: the source text, where the caret
            // is placed, and which text goes into the message.
            var hasSelection = context.____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x;
            var selectedText = context.____x__x_xxxx______x_xxx.___xxx__xx_xx_x__xx_xx._xxxxx_xxxxx_xx___xx_xx_(editor._xx__xx____x_x__x__x___, editor.__xx__xx___x_x_xx__xx_x_, false);
            var noteText = context._x_x__xx__xxxxxxx_xx_xx._x_____xxx_xx_xx__xx_x(context.___xx_x___xx__xxxxxx____);
            var sourceText = hasSelection ? selectedText : noteText;

            // The conversion runs on the source text before it is spliced into the prompt, while
            // the raw source text is what the message carries.
            var convertedText = await _xxxxxxxxx_xxxxx_____x__(sourceText);

            Ixlerio.____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ id;
            // With a selection, the caret goes to the second of the two positions used to read it.
            // Without one, the context call runs first and the position then comes from the static
            // editor, so that call must precede reading it.
            if (hasSelection)
            {
                id = editor.__xx__xx___x_x_xx__xx_x_;
            }
            else
            {
                context._x_x___x_x__xxx_xx___xxx();
                id = __x_xx__xx_x_xx_x_x__xx._x__x___x_______x_x_xxx._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_;
            }
            // Passing the same position as both ends collapses any selection, so the inserted text
            // lands after the source rather than replacing it.
            context.____x__x_xxxx______x_xxx._x__x__x___x___xxx_xx__x(id, id, false);
            // Inserts a decoded marker at the caret before streaming starts; the returned value is
            // discarded.
            context.____x__x_xxxx______x_xxx.__x__x_xxx___x_xx___x_xx(Decode("\u0010+", "Pl4)X\u0019ù\u0006Á¬JB"), out var _, true);

            // The system prompt is a concatenation of decoded fragments with the converted text
            // placed in the middle; reordering the pieces changes what the model is told.
            var prompt = Decode("", "\u0081¶Ç[·(ÊàM½^kî")
                + Decode("", "g\u0086Fx")
                + Decode("N@[D\u000C\u001D\u0010#7y\u0015\u0014\u000B\u0007\\ôãýô¿ÖßÛÍ«\u00ADµ÷§\u008A\u0099Ó\u008Dk}x7j@TG\u001A5 .\"}\r\u0018R\u0010îäáøìÏÏÅÝ\u009F©¿ô¨\u0097\u008A\u0093\u009E\u0090ey:;rEUVM l05\u000C\u0018\u0003\u0013\tá«ýë\u0080ÂÖÅÝ\u00AD®ñ\u00AD¯\u0089\u0083Ô\u0092w&1zzADZU+'7w)\r\t\u0001\u001F¡üçó½ÐÎÊÍà««´ª\u0086\u0099Ñ\u0097fa\"5}P\nX^\u001F?\"!|\u0010\u000CP\u0014\u0011ëøúôÔÁÁÑ\u009D°£·ù\u008F\u0095\u0087\u0092\u0095jj~9TOA@[+>q11F\u000CT\u000Cãð°ãöÄØ\u0093Ü¤\u00AD£¥ý\u0087\u0084\u009A\u009Csmab=EEV\u0019.&: .\u0002\u0006]X\u0008îäøþ\u0082ÚÄÖÇ¬¢´ú\u0095\u009A\u009A\u0093Ýqc3nIM\u000F_S-?;8\u000CG\r\u001A\u0012÷ïéì±¬", "Ì\u0082¬\u001EÑ0=öAT\u008ASøZ")
                + Decode("", "rdmæ\u0093\u0006%øå")
                + Decode("gRGQY/#?=,\\g", "Ô\u000C¨\u0096\u0087Dß\u000B&³")
                + Decode("", "$!»0]\u001DU\u008A")
                + convertedText
                + Decode("", "µÒ,ùÓ\u0006")
                + Decode("¼¸ÜÉÃÀÒ¬¼µ÷©\u0097\u0085\u0087\u0093ln0`v@^V\u001A5 *v)\u0001\u0013\u0006YìâïãùÐ\u008AÞÞÙêí§´Â\u009D\u0098\u0096\u008A&y|~\u0002FB^Y,\"26A\u001C\n\u000E\t¤íþö×Ô\u008EÆÑ¬¥¥°³\u009FÍ\u009D\u0095we1apS_\u0014^:919:\0\u0008S\u000Eäðû¸\u0097", "")
                + Decode("", "")
                + Decode("\t\u0006\u001F3", "")
                + Decode("", "")
                + Decode("AS/òí¯âõÁ\u008B\u0091\u0099£¯¯§½\u0080\u009E\u0094\u008A aaypL]T\\\u001F$4t:B\u001A\0\u0016\u001Dà¬çõ\u0081ÌÊØÒ°®ò¸À¯\u008B\u0094\u0098meu5\0PFPN&jrx(\t\u0018\u0018\u001F¢ûõçìÀßÖÔµè®¸ýØ\u0083ÃÇ-(,5=SDGU$g<0,\u0011\u000F\u0002\u001D\u0011ò\u00ADõõ\u0082\u0095Ø\u0085\u0080å\u00AD½¾Á\u009B\u0080Ö\u0092k\"\u0019", "\u0087[HA")
                + Decode("", "}\u009DdÞøm[Üç¦zBC")
                + Decode("6\u0002|CR\u001E1$6zLH\u000C\u001E\u001CöêñíÅÕ\u008EÓÓ¯¦¾¯º\u0082Í\u0096\u0082#k1koGNQ\u001B$&\"w=\r\t\u0010\u0011ãç÷¶ñÍØÆÊîÍ", "²ø³»¯\u0094b5Xá(·")
                + Decode("\u001A\u001E\u0010?6z\0H\u0001\u0003\u0010æîà¹ÆÈÂÙÓ´¯µø½\u009FÍ\u0095Ûpzp{z\u0006K[Ib&\"3;\u0017\t\u0017Zíáüâî\u008A¡", "\u0003\u008AWRj.5Ýz\u001CÅ'À\n")
                + Decode("", "\u0017)öÚ<|Æ")
                + Decode("", "")
                + Decode("\u0085\u008FåÈ¶¹½¬\u008E\u0083Î\u0094Üsd`}\0PGATc+q(>\u000F\u001FT\u0014ä©º·ýÍÍÁÛ¢¼ª¤®Ä\u008D\u009D\u008B!a{wqMH\u0012M%?:y|\u0010\u001F\u0012\u0010_çþ´±ËÝÑÛ×¦æýÐ", "3ï\u0007~¶!")
                + Decode("", "")
                + Decode("OI#\u0002\u000C÷ãæôÅ\u0088Î\u0096Ê«¹¶ù\u0097\u008E\u009A\u009DÜe+bxIU\u000EZZc>9*:\u0003M^[ááñåÿÆØÖÈ²è©¹¯Ä\u0082\u0086\u0098mal\u007FgAO\u0012[/+*u(\u0006\u0012\u0005T_õø÷ó\u0082ÈÃ\u0097\u0094ïæº®\u0080\u0084\u0086\u0095Ýdbw:CGCR\u0017na|S", "Ï@\u0008JØbÁ\u00A0Ûä")
                + Decode("V¢ÚååìÊÙÝÞá©ï¡²\u0096\u008FÒ\u008Eh|g6|\u0004[SP2g!3|\u0003J\u0013\u0019\u001CíùýøÉ\u0089Óßß·\u00AD°®\u0084\u009A\u009CÖ\u009Bj~3sODFXXd(==\u0005KN\u0006\tàâ±ùì\u0086ÍÀÓ«ºð¾\u00ADÅ\u0085\u009D\u0096kgu7}JHVZoB", "ÂÈ#Ì\u00A0Ø9è\u0099>\u008B®ó")
                + Decode("öÂ¯\u009F\u0085Þebp~\u0002K\\X].?\u007Fz\u0011\u001D\u001BV\tìù÷ü\u0080Ç\u008E×Ý\u00A0¡¥±¼\u008DÍ\u0097\u0093bxp{kC_G\u001B-'p#6\0\u0005\u0001Zîÿá¶ñÍÅ×\u0099¡¥¡£¹Ã\u009E\u0099\u009D wog}DXPHWjm 3\u0007I\u0013\u0018\u0010ñéýî\u0081ÜÀ\u0096Î±¹\u00A0¶\u0095\u0089\u008AÕ\u0095j+s9CHJP\u001C!&>;4F\u0002\u001A[öáõ·òÌÂÖ\u009A£\u00AD£¹ªÈË\u0086\u0091df/buVNW\u0019-(<0|\u0003J\u0013\u0019\u001CíùýøÉ\u0089Óßß·\u00AD°®\u0084\u009A\u009CÖ\u0092k,grDA]\u0016R3%r5\t\t\u000BU\u001Eææþï¿ÒÅÑ\u009B¡¦¾£»\u008B\u0098Ó\u008Em)cblWCFT%h&8}\u0005K\u0011\u0016äâ®÷ðÌÉÚ\u0096µ", " rrÖÈ(\u0015");
            // The user message is a decoded prefix followed by the unconverted source text.
            var message = Decode("ÔñËØÖÔµè©¹¯Ä¨\u009D\u0094qdjbtKE\u00083J", "T£>a?X÷wõ") + sourceText;
            // Fixed sampling temperature for every request made by this command.
            var temperature = 0.7f;
            // When the configured provider is the OpenAI enum value, the model is fixed to Gpt_4o;
            // any other provider gets its model name from the service helper.
            var model = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_______xxxx_x_xxx___x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xxxx__x__xx_xx___x_x_.OpenAI
                ? OpenAI.ObjectModels.Models.Gpt_4o
                : ___x__x_x_x_x_xxx_xxxx_x.__xxx___x_xx_xx_xxx__x__(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_______xxxx_x_xxx___x);


            // The stream is consumed on a pool thread so the awaiting caller is not blocked while
            // chunks arrive.
            await Task.Run(async () =>
            {
                await foreach (var chunk in ___x__x_x_x_x_xxx_xxxx_x.__x__________x_xxxx__x_(prompt, message, temperature, model))
                {
                    // Cancellation is checked once per received chunk, so a stop takes effect at
                    // the next chunk boundary and nothing further is posted.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Post queues each insertion asynchronously on the captured context; chunks
                    // are queued in arrival order and each is inserted at the current caret.
                    synchronizationContext.Post(_ =>
                    {
                        context.____x__x_xxxx______x_xxx.__x__x_xxx___x_xx___x_xx(chunk, out _, true);
                    }, null);
                }
            });
        }

        /// <summary>
        /// Symmetric XOR transform: applying it twice with the same key returns the input, and the
        /// output always has the same length as the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four characters truncated to a char, so the
            // key must have at least four characters; only those four affect the result.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            // Each character is XORed with (seed + 7·i) mod 255, a mask in 0..254. For example,
            // with a seed of 100 the character at index 3 is XORed with 121.
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }


    }
}
