/*
 * Defines an editor command tagged "Notes.Organize" that sends either the current selection or the
 * whole note text to a chat model and streams the reply back into the editor. The availability
 * check needs the base check to pass and the note text to be non-blank. The title and description
 * each pick one of two localized texts, depending on whether a selection exists. Running the
 * command forwards to a base helper, which leads to the async override: it reads the source text,
 * awaits a helper for an id that goes into the system prompt, chooses a model, and streams chunks
 * on a pool thread while posting each insertion to the caller's synchronization context.
 */
using Newtonsoft.Json;
using OpenAI;
using OpenAI.Managers;
using OpenAI.ObjectModels;
using OpenAI.ObjectModels.RequestModels;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio.__xx_____xxxxxx__x_x_.___x_x__xx_xx_xxxxx_;
using WelreLio.__xx_____xxxxxx__x_x_._x__x___xxxx_x___x_;
using WelreLio.__xx_____xxxxxx__x_x_._x___x__xxxxxx__xx_;
using WelreLio.__xx_____xxxxxx__x_x_.__x___xxxx___x___xx;
using WelreLio.__xx____x__xx_x_x_;
using WelreLio.__xx____x__xx_x_x_._x__xxxx_x____xxx__x_;
using WelreLio.__xx____x__xx_x_x_._x__x_x__x______x__xx;
using WelreLio.__x______xxxxx_xxx___;
using WelreLio.__x__xxx_xxxxxx___x__;
using WelreLio.__xxx____xx__x___xx___;
using WelreLio.__xxx_x__x_xx_____xxx_;
using WelreLio.__xxx_x__x_xx_____xxx_x;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.__xxx__xxxx_xx_xxx_xx_xx_;
using WelreLio.__xxx_x__x_xx_____xx__x;
using WelreLio.__x___xxxx_____x_xxx_xx_xx_x__x___xx__.__xx____x__xx_x_x_;
using WelreLio.__xxx_x_xx_xxx___x____x_;
using WelreLio.____xxx__xxxx______x_xx;
using WelreLio.____xxx___x____x_x_____xx;
using WelreLio.____xxx___x____x_x_____x_;
using Xwt;
namespace WelreLio.__xx____x__xx_xxxxx__x_x.____x_xx_xx_x__x___xx_
{
    [_xx__x_x___xx____x_x_x__("Notes.Organize")]
    public class _xx_x_xx_____xx_x_xx_xx_:_xxx__xxx_x_xx_x__
    {
        public override bool _xx__xx_x_x_x____xxxx_(__x_xx_xx__xxx__x__x_xxx context)
        {
            // Short-circuits, so the note text is read only when the base check already returned
            // true; the text comes from a static object, not from the context argument.
            return base._xx__xx_x_x_x____xxxx_( context ) && !string.IsNullOrWhiteSpace(_xx_xx___x_x___x_x______.___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx( _xx__x_x___xx___x____xx.__xx_xxx__xx_x_xx__x_xx._xxxx_xx___xx___xx__xx_ ));
        }

        public override string _xxx_xx_xx_xxxxx__x_xx_(__x_xx_xx__xxx__x__x_xxx context)
        {
            // Tests the same selection flag that the execution method later reads through the
            // editor, so the title and the source text used at run time depend on the same
            // condition.
            if (!_xx__x_x___xx___x____xx._x_xxxxxx_x_xxx_xxxxx_._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_)
            {
                return  WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(     Decode("", "$u³YjÚ\u001D-¤tØ"), 0, false);
            }

            // Both branches pass the same numeric and boolean arguments to GetText; only the
            // decoded key differs.
            return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(     Decode("ßÌÇÜÙÑ¢ã\u009A´\u0096\u008C\u0083Ù±tjuuKSUd[))0.\u0008\u0007\u0001", ""), 0, false);
        }

        public override string __x______xx__x__x_x__x(__x_xx_xx__xxx__x__x_xxx context)
        {
            if (!_xx__x_x___xx___x____xx._x_xxxxxx_x_xxx_xxxxx_._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_)
            {
                // The description uses a different numeric argument from the title, but within
                // this method both branches pass the same arguments.
                return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(     Decode("", "wÌ·ÙdÑ\u0006cý¼ææ®"), 1, false);

            }
            return  WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(     Decode("ÃèãøýÍÎ\u009FöÐ²¨§õ\u00AD\u009B\u0097\u0096\u0090owqHGEUTJ,#=", "ãx¿do\u009Böå\u0003'i1"), 1, false);
        }

        /// <summary>
        /// Returns a fixed value built by Decode; no state is involved.
        /// </summary>
        public override string __xxxxxxxx_xx______x____
        {
            get
            {
                return Decode("ñÖ\u00ADª¯»¸Í¤\u009E\u008Cet ZnDK_QE#\u0003;/\u0007", "\u0082¼Å\u00AD\u0007{");
            }
        }

        public override void _xxxx_x_xx_xxxxxxx___x_(_xx_xx_x_xxxx____x_x__ editor)
        {
           // Passes null as the argument string, so the async override always receives a null
           // argument when it is started from here.
           ___xx_x___x__x____xx__x( editor, null, __x__xx__xxxxxxxx_x__xx);
        }
        /// <summary>
        /// Derives a seed by adding the first four characters of key and casting the sum to char,
        /// so any total above 65535 wraps. Each character is then XORed with (seed + i * 7) % 255,
        /// because % binds tighter than ^. For example, with seed 100 the masks are 100 at i = 0,
        /// 107 at i = 1 and 6 at i = 23 (261 % 255). The mask is never above 254, so only the low
        /// eight bits change. Decoding the result again with the same key gives back the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        protected override async System.Threading.Tasks.Task __xx_xx____xxx_x_xx_x__(_xx_xx_x_xxxx____x_x__ editor, string argument, System.Threading.CancellationToken cancellationToken,System.Threading.SynchronizationContext syncContext, WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx  state = null)
        {
            Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.RemarkRange selection = editor._xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_;

            bool hasSelection = editor._xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_;
            // Extracts the text between the selection's two endpoints, using the editor's own
            // selection rather than the static one checked in the title.
            string selectedText = editor._xxxx_xx__x_x___xx_x__x._______x_____x_xx_xxx_x_._xx___xx___x_x__xxx_x_(selection._xx___xxxx__x_______x_x, selection._xx_x_xx___xxxx__xxxxx__, false);

            string noteText = editor.___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx(editor._xxxx_xx___xx___xx__xx_);
            // With no selection the whole note becomes the model input.
            string sourceText = hasSelection ? selectedText : noteText;
            // The id is awaited before any editor change and is spliced into the middle of the
            // system prompt below.
            string id = await ___xxx__xxxx_x___xxxxxx(sourceText);
            // Called only for whole-note input, before any chunk is inserted, so streamed text
            // arrives after this editor call has completed.
            if(!hasSelection)
            {
                editor.__x_x_x____x_x_xxxx_xxxx();
            }
            // Depends on the position of the static selection's start, not on the hasSelection
            // flag above.
            if (_xx__x_x___xx___x____xx._x_xxxxxx_x_xxx_xxxxx_._______x_____x_xx_xxx_x_._x_xx_xx_xxxx__xx_x__x(_xx__x_x___xx___x____xx._x_xxxxxx_x_xxx_xxxxx_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____))
            {
                 _xx__x_x___xx___x____xx._x_xxxxxx_x_xxx_xxxxx_._belretec__x_xx_(Ixlerio.___x__xx_______xx__xx_._xxxx___x___xx___xxxx_);
            }

            // Concatenates many decoded segments in a fixed order with the id between them;
            // reordering the segments changes the prompt.
            string systemPrompt = Decode("7\u001A\t£ëãý¿ÇÃ\u0094Ú±º¹¤ª\u0084\u0082\u0087Úvaqc>MI_J2h:%8\u0016\u0018R\u000BåôúçéÀÞÄÊÚæ¬º¿Â\u009B\u0095\u0091\u0097hh4xMGDRP1l:4A\u001C\u0007\u0013\u0014ö«ÿøÒÌÊÚË\u00ADê¿·«\u0083\u009EÔ\u009Dlx1u~^DYN/i3;?\u0017\u0005\u0007\u0003\u00AD¨ìùõÁÙ××£¢âõ½\u008D\u008EÑ\u0094o`gv}O\nWTP1ct\u0002\r\u001C\u0002W\u0019êíÿºÈÛ\u008FÂÒä¿\u00A0¸\u008E\u0094\u0088\u009A\u008Ei+vpSMA\\R7/5x6\u0008\u000B\u001B\tïèäþñË\u008CÚÔµ§ï·ý\u0097\u0086\u009D\u0096u`#6~KCWJ)1+u2\u0002\u0018\u0003\u0019\u000Bïûñµ\u0082íÿ\u0097ð\u008A\u0098ó¶\u0084\u0089\u0084Ö\u0089mi3jSGBFId$ y\u0007\u0012\u0007\u0011\u0019ïãÿýì\u0086ÙÜÚ¶é©¸«Â\u009A\u0096Ú`luy>U^\\L(,*2}\u0013\u0002\u0006\u0011\u00A0óáµèËÏ\u0091ÍÌ£¿úÑ", "\u00989§ôW=ì") + Decode("\u0015\u0012kG", "") + Decode("Ýñäõ\u009F\u008Cáß§¡¡³ý\u0090\u0083\u0097Ùumwb=PCSM`3&0|\u0016\u0019\u0014\n_öÿûíËÍÕÄ\u009E¼£¦ú\u0096\u0081\u009B\u009EÝqc3\u007FO@NX^!k;-\u0013G\r\u0019\u001Dñãåá³\u0086ÎÛÓ§»µ¹½\u0080ÀÓ\u009Blm0{qBEP[-h):2\u0013ER4áîàáýÊÄ\u0091Ì×£í»©\u008B\u008E\u0099\u0099\u009Fj-}uDFBZ_1%<4A\n\u001A\u0002]ôù÷êÅÉÚ\u0095Õ·ê¸¶ÿ\u0087Í\u0099\u009Amdtj?REUOb;56:\u0016L\0\u001Fàåãóî×ÇË\u0097Ê", "s+M\u009DÇé\u0083Z")  + Decode("\u0019\u0016oC", "") + Decode("", "kÒ\u0087ë¦ËnC\u0090Wì") + Decode("©«ËöÕ\u0087ÃÀÏ·ê£½¬\u0096\u0082\u009A\u009F#oi{sS^]M'%)w7\u000BL\u0007\u0012ä¨ï", "") + id + Decode("", "\u001E#ZAÚ\u001B\u000F^¶") + Decode("\u0097ìåÅ", "") + Decode("`_BLP+m9:\u0010\u0002\u0014\u0018\të¬áïÍÍÜ\u008C·", "") + Decode("<8JUH\u0014O*,pt~\u0006\u0004\u0012\u0008àëûóï\u0084ÍÝÕ¬¨¹°¸Ã\u0088\u0088Øa'}e}@O\u0011LPf)15\r\u001D\u0015W\u001F¥ÄöûÅÁÁÑ\u0091ä¼º¼\u0092\u0082ÎÖÜsdguD\u0007\\PL1/\"=1\u0012M\u0015\u0015¢µø¦\u00A0\u0089\u008C\u0090\u0099á¿\u00A0£±\u0080Ë\u0080\u009CqzjexJ_\u0012X.gr=n]J\u0010\u0016\u001B¦þû»ÍÇ\u009E½", "^×$¶ÔÏ\u001BFT") + Decode("nj\u0004+:F\u0019\u001C\u001E¢£°ôöÄÞÒÙµ\u00AD½ö»\u008B\u0087\u009E\u0096vmk6\u007F]\u000BS\u001937/69C\u000C\u001E\n_óãûéÆÌÂÒÚå\u00A0º©\u0095\u009BÁü", "[»\u0005'SuQj%Òâ") + Decode("7\u0001}\\S\u001D0#7yMG\r\u001D\u001DñëòìúÔ\u008DÒÔ®¥¿\u00A0»\u0081Ì\u0091\u0083\"h0dnDOV\u001A''=v>\u000C\u000E\u0011\u0012âèöµðÊÙÅË\u0091Ì", "") + Decode("", "2EÌÎåCb\u00AD\u008C~ã§") + Decode("~z4\u001B\nV\tìù÷ü\u0080Ï×ÅÔ¦¤¢øòËÀÔ\u009Dlx1y?NBFR8&>#?\tL\u0001\u000Fíí¡\u009C", "*y\u0013\u009Cå\tqsÈvós\u0080") + Decode("¿¹õÔË\u0095È«¯ñæÿ\u0085\u0085\u0095\u0089bie}m\u0006K[W.&'2:E\u000E\nZà¨üæüÇÎ\u0092ß¯µî·°\u008C\u0089\u009A\u0089uhzpo\r ", "Iþ\u00182KA¶\u0095") + Decode("", "") + Decode("", ")ùCÅw]%Ü") + Decode("\u00AD§ÝàîÑÅÄÖÛæ¬ô¬\u008D\u009B\u0094×\u0089oy|;C\t@VW7l<<A\u001C\u0007\u0004\u0018á«¸¹ÃÏÏÇÝ\u00A0¾´ª¬Æ\u008B\u009B\u0089#ceysON]A'-p51\t\u0008S\u000Eäðûº½×ÞÑÑà¦½õöÉÀ\u0098\u008Cakgv<BDU\u0018])!0qHC^}"  , "") + Decode("+-GnP[_BP!l2z\u0016\u0007\u001D\u0012]óâæñ\u0080Æ\u008EÅÝª¸ñ·¹Æ\u008DÔ\u0099bizlvEF\u0014X*(\"6=\u0011\t\u0001\t¡îàä½ÍÅÞÐ®¢î¶³\u0087\u008FÝØsrm}<BY\u0011XK.$'{\u000B\u001AP\u001E\u0010éåýÿ\u0081ËÀÒØ¤åØ", "üÄ¼\u0087í\u0094û") + Decode("ÛÝCca:BGKS\u001D&'=:\u000B\u0014BU\u000Cöþ±ì÷ÔÈÑ\u009B¢é²¶½\u008E\u0098\u009A\u0099i)s\u007F\u007FWMPN$:<v2\nK\u0006\u0011åîüµóÔÄ\u0091ÔÖ¨¨ôº\u0080\u0086\u0086\u0092Þreq;RHBVY7-#2MH\u001B\u001E\u0018¤èý÷ÔÂÀÁ\u009C·¥ñ«ª\u0094\u009F\u009B\u008Emn1qq\u0006L\u0014X--5w<\t\u0003\u0010\u0011¡çá¶éÌÎ\u0092Õ©©«õ¾\u0086\u0086\u009E\u008F,'z}yM\nEPM#(t6\r\u001B\u0015W\u001E¥îòùÊÜÆÕÖä¨º¸\u0092\u0086\u008D\u0081\u0099vx2vN\u0007Z]Y*8q7(\u0008M\u0018\u0012ìì°õûÉÃÄ\u009Aµ\u00A0ªö¾\u008B\u0085\u0086\u009Co|/br\u0004XGK2(;;8C\u0003\u001FX\u001E¦îûÿÇ\u0089ÒÛÑ¦§ýÐ", "{ay\u00A0Z\u001C\u0089ÝeR5");
            // The user message is a decoded prefix followed by the unmodified source text.
            string userPrompt = Decode("", "\u0006\u008CÂí¿\u009EzÜg!Û»çè£") + sourceText;

            float temperature = 0.7f;
            // The Gpt4o setting maps directly to the library's Gpt_4o constant; every other
            // setting is converted by the helper.
            string model = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_xxxx_____xxxxxxxx == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xx___x_x___x_____x___.Gpt4o ? Models.Gpt_4o : ____x_xx________x_xx_xx_._x___xxxxxx____xxxx__x(__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_xxxx_____xxxxxxxx);

            // Runs the streaming loop on a pool thread; the await keeps the command's task pending
            // until the stream ends or an exception occurs.
            await System.Threading.Tasks.Task.Run(async () =>
            {
                await foreach (string chunk in ____x_xx________x_xx_xx_.__xxxxx_____xx____x_xx(systemPrompt, userPrompt, temperature, model))
                {
                    // Cancellation is checked only after each chunk arrives, so a cancel takes
                    // effect at the next chunk and ends the task with OperationCanceledException.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Post queues the insertion on the captured context without waiting, so the
                    // loop can read the next chunk before the previous one is inserted.
                    syncContext.Post((object _) =>
                    {
                        // Each chunk is appended through the editor; the out value reporting what
                        // was added is not read.
                        editor._xxxx_xx__x_x___xx_x__x.__xx___x____x_x__xx__(chunk, out var added, true);
                    }, null);
                }
            });
        }
    }
}
