/*
 * Two editor commands, registered under "Notes.Complete" and "Notes.ExtractActionItems", send note
 * text to a chat model and stream the reply into the editor. Each run takes the selection or the
 * whole document as source text and awaits __xx__x_xx_x_xx_x__xxxx_ on it. It then collapses the
 * caret at an insertion point and writes a leading marker, and builds system and user prompts from
 * DecodeString pieces plus the prepared and raw text. Model chunks are enumerated on a thread-pool
 * task, and each one is posted back through the supplied SynchronizationContext for insertion.
 * Both classes read static selection and settings state, and each has its own private copy of
 * DecodeString.
 */
using Ixlerio;
using Newtonsoft.Json;
using OpenAI.ObjectModels;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels.ResponseModels;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Web;
using WelreLio;
using WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_;
using WelreLio.___xx_x__xx__.__xx_x_xx_xx_xxxxxx__x__;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using static WelreLio.___xx__x___x__xxx__xxx._____xxx_____xxxxx_;
using static WelreLio.___xx_x__xx__.__xx_x_xx_xx_xxxxxx__x____._____x___xx__xx_xxxx_;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    /// <summary>
    /// The attribute string registers this class under the "Notes.Complete" command id.
    /// </summary>
    [___x_________xxxx______x("Notes.Complete")]
    public class CompleteNoteCommand : __xx______xxxx_xx___x__x
    {
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            // The command is available only when the base check passes and the text read for
            // _x___xx_x_xx__xxx___xx_x's _x_xx__x_xx__x_xx_xx_ is not null, empty or whitespace,
            // so an empty note cannot start a request.
            return base._xx_x_xx_____xx_x__xxx_x(context) &&
                   !string.IsNullOrWhiteSpace(_xxx__x___x_xx_xxxx._x_x_xxx___x_x__.___x_x_x__x__xx_xxx_x(_x___xx_x_xx__xxx___xx_x._x_xx_x_xxx_x__xx_xx____._x_xx__x_xx__x_xx_xx_));
        }

        /// <summary>
        /// The title comes from one of two GetText lookups with index 0, chosen by the same
        /// selection flag that _xxx_x_x__xxx__xxxx__x reads as hasSelection.
        /// </summary>
        public override string ___xxxx_xx____xx_xxxxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            if (!_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx)
            {
                return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString(
                    "", "/\u0011ÜF\u0003"), 0, false);
            }
            return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString(
                "", ""), 0, false);
        }
        
        /// <summary>
        /// This works like ___xxxx_xx____xx_xxxxx_x but passes index 1 to GetText, again branching
        /// on whether a selection exists.
        /// </summary>
        public override string _xxxx__xx______xxxx___(_x__x__x__xxxx__x_x__xx context)
        {
            if (!_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx)
            {
                return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString(
                    "", "\u0011I~óÐàm³M;"), 1, false);
            }
            return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString(
                "¶\u0093ifswD\t`ZH&9\u007F\u001B0\u000B\u001D\u0018\u001EöìÃòòÀÏÇÓ®¦", ""), 1, false);
        }
        /// <summary>
        /// The transform XORs each character with a mask derived from keySource, so applying it
        /// twice with the same keySource gives back the input. keySource must hold at least four
        /// characters, and an encoded value of any length, including empty, is accepted.
        /// </summary>
        private static string DecodeString(string encoded, string keySource)
        {
            // The first four code units are summed and the sum is truncated to 16 bits by the char
            // cast. For example, "ABCD" gives 65+66+67+68 = 266.
            char c = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
            char[] cArray = encoded.ToCharArray();
            for (int i = 0; i < cArray.Length; i++)
            {
                // The mask is (c + 7i) mod 255, so it stays between 0 and 254 and shifts by 7 per
                // position. With c = 266, position 0 uses 11 and position 1 uses 18.
                cArray[i] = (char)(cArray[i] ^ ((c + (i * 7)) % 255));
            }
            return new string(cArray);
        }
        public override string _x___xxxxx_x__xxx__x => DecodeString("", "");
        /// <summary>
        /// This hands the editor view to the base helper with a null argument and the
        /// __x______x_x_xx__x_____ value, which leads to the overridden _xxx_x_x__xxx__xxxx__x
        /// below.
        /// </summary>
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x editorView)
        {
            _x__x_xxxxx__x______xx_(editorView,null , __x______x_x_xx__x_____);
        }
        
        protected override async Task _xxx_x_x__xxx__xxxx__x(_______x_xxx__xx_xxxx_x editorView, string argument, CancellationToken cancellationToken, SynchronizationContext syncContext, _xx_xx_x_x_x__x_x_xxxxx_? options = null)
        {
            var selection = editorView.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x;
            bool hasSelection = editorView.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx;
            var selectedText = editorView.__xxx_____xx__x_x___x._x_x__x_xxx___x____xxxx.____xxx___x____x______xx(selection._xx_x_xx___x_xxxxxx__xxx, selection._xx_xxxxx_x_xx__x__xxxx_, false);
            var fullText = editorView._x_x_xxx___x_x__.___x_x_x__x__xx_xxx_x(editorView._x_xx__x_xx__x_xx_xx_);
            // A selection takes priority, and the whole document is used only when nothing is
            // selected.
            string sourceText = (hasSelection) ? selectedText : fullText;
            // The prepared text is awaited before the editor is touched, so the caret and the
            // inserted text change only after this step finishes.
            var preparedText = await __xx__x_xx_x_xx_x__xxxx_(sourceText);
            Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx insertAt;
            if (hasSelection)
            {
                insertAt = selection._xx_xxxxx_x_xx__x__xxxx_;
            }
            else
            {
                // The insertion point is read from the static selection after this call, so it
                // reflects whatever position the call leaves behind.
                editorView._x_x__x__x__x___x____xx_();
                insertAt = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_;
            }

            // Setting both ends to insertAt collapses the selection, so the marker and every
            // streamed chunk are inserted at that point instead of replacing the selected text.
            editorView.__xxx_____xx__x_x___x._xx_x_x___xxx_xx____x__(insertAt, insertAt, false);
            bool inserted;
            editorView.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(DecodeString("äÿ", ""), out inserted, true);
            // The user prompt is assembled as decoded text, then preparedText, more decoded text,
            // and finally the raw sourceText, so the model receives both forms of the note.
            string systemPrompt = DecodeString("ª\u0095w)xvh@\u000CR\u001A*&.56D\r\u001D\u000B\u00A0éïáéÑËÝÔÆæ®»¶\u0092\u0085\u0095\u0083\u0097hj4zLM\u0010RF5-=>\u0008\u0006\u0008V\u0012ê«û÷ÃÈÃÅÐ¦¾´ø¼\u0089\u0083\u0080\u009Em~?", "");
            string userPrompt = DecodeString("Óïæ÷\u0099\u008AåÐÚæ«»·\u008E\u0086\u0087\u009E\u0090a-wtL]UYJe-#*\u0004\t\u001D\u0005]ðä²ûÅ\u0087ÇÛß¬§¡´º\u0092\u0088Ô\u0094q*bm|EDZX6gp\u00072\0\r\0\u001F¡ëàûíÈÎÆÜà¨¼õ¹\u009B\u009A\u0090\u0096d'{esM\nXL\u0013f/1<\u000B\u0007\u001E\u001E\u0010â¬äòÄÚÊ\u0096É¬®ò\u00AD\u0085\u009F\u009AÕ\u0090ajd|S\u0007ASZoj0+\u007F\u000F\u000BT\u0002íü·åû\u0085ÏÜÔµ¡¡£´\u008A\u008CÒ\u008Dim/yoML[W!+n!4\u000C\u001F\u0016\u0010\u000B¦äú»Ã\u0089ÇÖÇå¸»»\u0095È\u0089\u0093\u0098i\u007F3yN@JDX*?r8\u000E\u0003N\u001B\u001D÷ÿãùó\u008A\u008DÃÓ«¥µ÷\u00AD\u0091\u008D\u008A\u0093ln0clPI\u0013N.h;>8D\u0002\u001C\u0010ôîïù¼ÀÅßÌÚ¾¹úÑ", "") +
                                  DecodeString("4\r\n$", "ÂÑÉº\u0017#ýUpR\u0098û") +
                                  DecodeString("²\u0089mowuIIKF\u0006I", "") +
                                  DecodeString("eo\u000F2\u0011K\u001F\u000Cóó®çùÐÚÞÖÛæ¨¬¸\u008E\u009C\u0083\u009E\u0088cam;KG\u0010CV l3", "ú1\u0092\u0089¾CìK") + preparedText +
                                  DecodeString("", "\u0089æ\u0089wÓ½") +
                                  DecodeString("óÅ¯\u009C\u0094v`~b{\u0005[AS5!!1}\u0013\u0003\u0017\u000Bå§úýù\u0083ÞÔÀËæ¡±º\u0094\u008C\u0083×\u0091`k8;QF\u0010CV$8s.\t\rO\u0019\u000Fíìû÷ÁË\u008EÁÙ»¾ñ¾³\u0089\u009A\u0087Ûpg~wkNAM\u001B+'$8~\u001C\u0003\u0006\u0008¡í÷æüÊÏ×Ýà³«\u00AD¨Íà", "¸Âà\u0082") +
                                  DecodeString("\u0007\u0011|Pf#;/B\u001B\u0015\u0007\u001Bäø³ûÏÑÛÞÔª¬ò\u00AD\u0088\u0086\u009AÕ\u009Dt{wxRT\u000E\\Rc>9=\u007F\u0015\u0002\u0001\táì°ãûÝØ\u009D°", "") +
                                  DecodeString("", "") +
                                  DecodeString("÷Ô¬½µ¹ªÅ\u008A\u009C\u0088\"J\u007FznIIGS.&u\\W", "óñ\u00986nX¦") + sourceText;

            // The sampling temperature is fixed, and the same value is used by both commands.
            float temperature = 0.7f;
            // The Gpt4Turbo setting maps straight to the library's Gpt_4_turbo id. Any other
            // setting value is converted by __xxxxx_x__xx_xxxx_x__x.
            string model = (_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_xx_x_x______xx == _xx__xxxx_xx___x_xx_xx_.Gpt4Turbo) ? OpenAI.ObjectModels.Models.Gpt_4_turbo : _______x_x_x__x__xxx__.__xxxxx_x__xx_xxxx_x__x(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_xx_x_x______xx);

            // Enumeration runs on the thread pool so that awaiting the stream does not block
            // syncContext, and the returned task completes when the stream ends or throws.
            await Task.Run(async () =>
            {
                await foreach (var chunk in _______x_x_x__x__xxx__.___x__xxxxxx_x_______x__(systemPrompt, userPrompt, temperature,
                         model))
                {
                    // Cancellation is checked before each chunk is posted. A cancelled request
                    // therefore throws OperationCanceledException out of the awaited task, and
                    // chunks already posted stay in the editor.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Editor changes are marshalled through syncContext because this loop runs off
                    // that context. Post returns without waiting, so inserts are queued in arrival
                    // order.
                    syncContext.Post(_ =>
                    {
                        editorView.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(chunk, out var chunkInserted, true);
                    }, null);
                }
            });
        }
    }
    
    
    /// <summary>
    /// The attribute string registers this class under the "Notes.ExtractActionItems" command id.
    /// </summary>
    [___x_________xxxx______x("Notes.ExtractActionItems")]
    public class ExtractActionItemsCommand : __xx______xxxx_xx___x__x
    {
        /// <summary>
        /// The availability rule matches CompleteNoteCommand: the base check must pass and the text
        /// read for _x_xx__x_xx__x_xx_xx_ must contain non-whitespace characters.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            return base._xx_x_xx_____xx_x__xxx_x(context) &&
                   !string.IsNullOrWhiteSpace(_xxx__x___x_xx_xxxx._x_x_xxx___x_x__.___x_x_x__x__xx_xxx_x(_x___xx_x_xx__xxx___xx_x._x_xx_x_xxx_x__xx_xx____._x_xx__x_xx__x_xx_xx_));
        }

        /// <summary>
        /// The title is the GetText lookup with index 0, picking one of two decoded keys by the
        /// selection flag.
        /// </summary>
        public override string ___xxxx_xx____xx_xxxxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            if (!_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx)
            {
                return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString(
                    "\u0082§¢»¼\u008A\u008FÜ·n|je3aSFK!$:\u0014?\u0017\u0003\u001E\u00166òèùèäÛßÚðª¸¶",
                    ""), 0, false);
            }
            return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString(
                "",
                "? £Î~fK\u008DÁ7~m"), 0, false);
        }
        
        
        /// <summary>
        /// This returns the GetText lookup with index 1 and branches on the selection flag in the
        /// same way.
        /// </summary>
        public override string _xxxx__xx______xxxx___(_x__x__x__xxxx__x_x__xx context)
        {
            if (!_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx)
            {
                return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("vS.'06;H#\u001B\u000Fçú¾ÒæÑÞÒÙµ\u0089¬¢´\u008B\u0085»\u008Dde|PoKF|V4\"", "\u0090¼/¸B\u0099"), 1, false);
            }
            return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("ÇäÿôÁÉÊ\u009Bò¬¾´«ñ£\u0095\u0080\u0089bieY|RD[U\u000B=5:-#\u001E\u001C\u0017ÒíãóþÐÂÝ×", "´K¢á÷\u001Fg"), 1, false);
        }
        
        
        public override string _x___xxxxx_x__xxx__x => DecodeString("EbyvCGT\u0019p*86)O-\u0017\u0002\u000FåèæØÃÓÇÚÒ\u008A¾´µ¬\u00A0\u009F\u009B\u0096Mee}", "\u008A°&¤m¦");
        
        
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x editorView)
        {
            _x__x_xxxxx__x______xx_(editorView,null , __x______x_x_xx__x_____);
        }
        
        
        /// <summary>
        /// The flow follows CompleteNoteCommand's run. It also inserts one more decoded string
        /// after the stream has been fully enumerated.
        /// </summary>
        protected override async Task _xxx_x_x__xxx__xxxx__x(_______x_xxx__xx_xxxx_x editorView, string argument, CancellationToken cancellationToken, SynchronizationContext syncContext, _xx_xx_x_x_x__x_x_xxxxx_? options = null)
        {
            var selection = editorView.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x;
            bool hasSelection = editorView.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx;
            var selectedText = editorView.__xxx_____xx__x_x___x._x_x__x_xxx___x____xxxx.____xxx___x____x______xx(selection._xx_x_xx___x_xxxxxx__xxx, selection._xx_xxxxx_x_xx__x__xxxx_, false);
            var fullText = editorView._x_x_xxx___x_x__.___x_x_x__x__xx_xxx_x(editorView._x_xx__x_xx__x_xx_xx_);
            string sourceText = (hasSelection) ? selectedText : fullText;
            var preparedText = await __xx__x_xx_x_xx_x__xxxx_(sourceText);
            Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx insertAt;
            if (hasSelection)
            {
                insertAt = selection._xx_xxxxx_x_xx__x__xxxx_;
            }
            else
            {
                // As in the other command, the insertion point is read after this call so that it
                // reflects the call's effect on the selection.
                editorView._x_x__x__x__x___x____xx_();
                insertAt = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_;
            }

            string systemPrompt = DecodeString("",
                "K¨\u0083*#èà´\u0088");
            // The request is assembled as decoded pieces around preparedText, followed by further
            // decoded pieces, with the raw sourceText last.
            string userPrompt = DecodeString("òÌÇÐøé\u0095¯ª\u0097\u008D\u0090\u008E\"hscwJB\u0013S5-\"%}\u0002\u0019\u001D\u0014\u00A0óæð¼ÅÅÝÔÐ±¤º¼Â\u009D\u0095\u008F\u008A&k{i\u0002H\u0010cQh\u0008<z-\u0001\u001C\u0002S¤Ù÷êÐÈÀÑ\u009C´£¥°ÿ\u0089\u0083\u0098\u0082#~y}?TLC\u001B. ##rE\r\u0005\u0015èìæøú\u0084Ã×Ø¤®\u00A0²¯Ã\u0085\u0083Øacj|hJE_YSf.;5\u0016\u000C\u001E\u0003P\u008F",
                      "U.SÏ¡ð`") + DecodeString(">7\u000C\"", "ö)f\u008C`\u009Dá") +
                      DecodeString("", "\u008FØ\u000Cax#Ðú¬") +
                      DecodeString("£µÅÌß\u0091ÕÊµ¹ô©\u0087\u009A\u0080\u0098\u0090b-qcAEEDW3)?#A\u0001\u0001V\tìî²ù", "") +
                      preparedText +
                      DecodeString("\u0095Ühj|~UFIP\u0012I", "ïR\u0006\u00AD$") +
                      DecodeString("\u000F\trRY,\"s?\0\u000B\u0007V\u0011íå÷¹×ÎÚÝ\u009C¢ê¹¡¯\u008E\u0088\u009AÛee}tpQHP\u001B 0p6~\u0016\u001C\u0012\u0019ä¦¯ÂõÍØ\u0092Ý¥©¡¡¹\u0090Ê\u0090Ø`dfp\u007FHH^@_f$:{\r\u001C\u0002W3äþøþÎßÁ\u0096Ô©»¾¼\u008D\u0082\u0080\u0081\u009Dpb}w\u000E-",
                      "\u0002\u000B\u000B\nµÀT\u0002") + DecodeString(
                  "®ªÕ÷¿ÈÂÀ\u009B·ºµ÷°\u0090\u0081\u0091\u009Fplt7rL_GIa'=v(\n\u0004\0\u001Dåõëñ¼ÏÃÂÌÌèí\u008D´\u0097É\u009D\u0096\u0087&bzw[\tED[e/;?\u0002\u0003\r\u0019\u0005áø²ÿÏÕ\u008EÐÝ\u00A0¢ñ´¶\u0088\u0088Ô\u0092wo|6\u0015",
                  "Ù\u0002EbA\u0005g") + DecodeString("\0\u0019\u0016H", "V×¤Z\u00A0") +
                  DecodeString("´\u0082\u0096\u0081Übd`9e_ZG] >871\\g~", "ÀÔtÖá#") + sourceText;

            float temperature = 0.7f;
            string model =  (_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_xx_x_x______xx == _xx__xxxx_xx___x_xx_xx_.Gpt4Turbo) ? OpenAI.ObjectModels.Models.Gpt_4_turbo : _______x_x_x__x__xxx__.__xxxxx_x__xx_xxxx_x__x(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_xx_x_x______xx);

            // The selection is collapsed only after the prompts and model are ready. Because the
            // prompts are built from the earlier reads, this step does not change them.
            editorView.__xxx_____xx__x_x___x._xx_x_x___xxx_xx____x__(insertAt, insertAt, false);
            bool inserted;
            editorView.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(DecodeString("4Oa~wkb", ""), out inserted, true);

            // Chunks are consumed off-context and posted back one by one, and the cancellation
            // check happens before each post.
            await Task.Run(async () =>
            {
                await foreach (var chunk in _______x_x_x__x__xxx__.___x__xxxxxx_x_______x__(systemPrompt, userPrompt, temperature,
                         model))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    syncContext.Post(_ =>
                    {
                        editorView.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(chunk, out var chunkInserted, true);
                    }, null);
                }
            });
            // This insert runs only after the streaming task completes normally, so it is skipped
            // when cancellation or a stream error throws out of the await.
            editorView.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(DecodeString("QhD]Zt", "Mb\u0098\u0013Æ¤"), out inserted, true);
        }
        /// <summary>
        /// This copy behaves exactly like CompleteNoteCommand's DecodeString. Any change to the
        /// mask rule has to be made in both classes, or keys encoded for one will not decode in the
        /// other.
        /// </summary>
        private static string DecodeString(string encoded, string keySource)
        {
            char c = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
            char[] cArray = encoded.ToCharArray();
            for (int i = 0; i < cArray.Length; i++)
            {
                cArray[i] = (char)(cArray[i] ^ ((c + (i * 7)) % 255));
            }
            return new string(cArray);
        }
    }
    
}
