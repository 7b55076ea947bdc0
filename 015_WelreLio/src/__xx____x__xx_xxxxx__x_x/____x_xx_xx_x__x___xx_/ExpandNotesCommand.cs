/*
 * Runs a notes command that streams AI-generated text into the editor. The command is available
 * only when the current note has non-blank text, and its two labels change with whether the editor
 * has a selection. When it runs, it takes the selected text, or the whole note if nothing is
 * selected, and builds a system prompt around an id derived from that text. It then streams the
 * model's reply chunk by chunk and posts each chunk back to the caller's synchronization context
 * for insertion. Every literal string is stored XOR-masked and unmasked at runtime by
 * DecodeString.
 */
using _xx__x_x___xx___x____xx;
using Ixlerio;
using OpenAI;
using OpenAI.ObjectModels;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio.__xx____x__xx______x;
using WelreLio.__xxx_x_xx_x_xxx__x___;
using WelreLio.__xxx______x_xxx______;
using WelreLio.____x_x___x_x_x__x__x_;
using WelreLio.Core;
using WelreLio.Mobile;
using WelreLio.Search;
using static WelreLio.____x_xx________x_xx_xx_;
using static WelreLio._xxxxx_xx____x__xx_x_x_._x_x_____x_____x___x__xx;
using static WelreLio.____x_xx_xx_x__x___xx_._xx___xx_xxx_____.__xxx_x___xxx_xxx__xxx;
namespace WelreLio.__xx____x__xx_xxxxx__x_x.____x_xx_xx_x__x___xx_
{
    /// <summary>
    /// Registered under the command name "Notes.Expand"; the overrides below supply its
    /// availability check, two labels, a fixed string property and the asynchronous body that
    /// streams the reply.
    /// </summary>
    [_xx__x_x___xx____x_x_x__("Notes.Expand")]
    public class ExpandNotesCommand : _xxx__xxx_x_xx_x__
    {
        /// <summary>
        /// Availability needs the base check to pass and the current note's text to be non-null and
        /// not whitespace, so a blank note disables the command even when the base allows it.
        /// </summary>
        public override bool _xx__xx_x_x_x____xxxx_(__x_xx_xx__xxx__x__x_xxx context)
        {
            return base._xx__xx_x_x_x____xxxx_(context) && !string.IsNullOrWhiteSpace(_xx_xx___x_x___x_x______.___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx(_xx__x_x___xx___x____xx.__xx_xxx__xx_x_xx__x_xx._xxxx_xx___xx___xx__xx_));
        }
        /// <summary>
        /// Chooses between two texts using the same selection flag that the run method reads as
        /// hasSelection; both lookups pass index 0 to GetText.
        /// </summary>
        public override string _xxx_xx_xx_xxxxx__x_xx_(__x_xx_xx__xxx__x__x_xxx context)
        {
            if (!_xx__x_x___xx___x____xx._x_xxxxxx_x_xxx_xxxxx_._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_)
            {
                return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("©°Ü´è±¯ãÊÇ¾\u0089Û×¾\u0080¸Ëc]w`[BNTph!; N\nS-", "\u008A~G\u00A0\u0081¢$\u000C{"), 0, false);
            }
            return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("\u0095ÔÇ", "ª¦&øQ¸"), 0, false);
        }
        /// <summary>
        /// Mirrors the previous method with index 1: one text when the selection flag is false, the
        /// other when it is true.
        /// </summary>
        public override string __x______xx__x__x_x__x(__x_xx_xx__xxx__x__x_xxx context)
        {
            if (!_xx__x_x___xx___x____xx._x_xxxxxx_x_xxx_xxxxx_._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_)
            {
                return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("\\I@YZ,-~\u00191\u0011\t\0TÄðÿ÷óÀåÝÍ¥", "\u000C\u007F;X±¤\u0095"), 1, false);
            }
            return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("ÝÊÁÞÛ¯¬á\u0098²\u0090\u008E\u0081×Dp\u007Fws@xWU%$:<3\r", "º\u00AD=øóÄÐØwÕ"), 1, false);
        }
        /// <summary>
        /// Decoded again on every read, because DecodeString builds a new string each call.
        /// </summary>
        public override string __xxxxxxxx_xx______x____ => DecodeString("O|wLIAR\u0013\n$&<\u0013I+\r\u000CâäõÖðÒÈ", "²\u0011åbÇ\u009F");
        /// <summary>
        /// Hands the editor, a null argument and another member to an inherited helper; the
        /// argument therefore reaches the run method as null on this path.
        /// </summary>
        public override void _xxxx_x_xx_xxxxxxx___x_(_xx_xx_x_xxxx____x_x__ editor)
        {
            ___xx_x___x__x____xx__x(editor, null, __x__xx__xxxxxxxx_x__xx);
        }
        protected async override Task __xx_xx____xxx_x_xx_x__(_xx_xx_x_xxxx____x_x__ editor, string argument, CancellationToken cancellationToken, SynchronizationContext syncContext, WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx options = null)
        {
            // The selection and the flag are read before the first await, so later changes to the
            // editor do not alter which text is sent.
            Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.RemarkRange selection = editor._xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_;
            bool hasSelection = editor._xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_;
            string selectedText = editor._xxxx_xx__x_x___xx_x__x._______x_____x_xx_xxx_x_._xx___xx___x_x__xxx_x_(selection._xx___xxxx__x_______x_x, selection._xx_x_xx___xxxx__xxxxx__, false);
            string noteText = editor.___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx(editor._xxxx_xx___xx___xx__xx_);
            // Example: if the user selected one paragraph, only that paragraph is sent; with no
            // selection the whole note text is used.
            string sourceText = hasSelection ? selectedText : noteText;
            // The awaited id is spliced into the middle of the system prompt below, so it must be
            // ready before the prompt is built.
            string id = await ___xxx__xxxx_x___xxxxxx(sourceText);
            // This editor call runs only in the no-selection case, after the source text has
            // already been captured, so it cannot change what is sent.
            if (!hasSelection)
            {
                editor.__x_x_x____x_x_xxxx_xxxx();
            }
            // Depending on a check against the selection's start value, a state value is set to 1
            // before streaming begins.
            if (_xx__x_x___xx___x____xx._x_xxxxxx_x_xxx_xxxxx_._______x_____x_xx_xxx_x_._x_xx_xx_xxxx__xx_x__x(_xx__x_x___xx___x____xx._x_xxxxxx_x_xxx_xxxxx_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____))
            {
                _xx__x_x___xx___x____xx._x_xxxxxx_x_xxx_xxxxx_._belretec__x_xx_((___x__xx_______xx__xx_)1);
            }
            // The system prompt is built by joining decoded segments in a fixed order, with the
            // computed id inserted between them; changing the order of the segments moves the id
            // within the prompt.
            string systemPrompt = DecodeString("ÊõÔ\u0088ÎÄØäª¼ù\u0081\u0094\u009D\u009C\u008Fpj|m\0SFTHc\"44/\u0015M\u0001\u0008çûã·ûÝÜÒÔ¥èº¦²\u008AË\u0086\u0091da}6pEYY]/0 u2\u000C\u001E\u0014\u000BQ¦ÈøúÀÆÂÖÊ\u00A0ì¼´Á\u008B\u0080\u0098\u009El\u007Fv:UMWB\u0011d? 8\u000E\u0014\u0008\u001A\u000Eîãÿÿ¿ÏÙ\u0094Ò¬½¿÷º\u0080\u0098\u0092\u0093nlt7{]\\_[/);?2\n\u0018\\YÄÈ®ÛÓ÷\u008AÝÝÞ\u00ADí\u00A0³\u0087É\u0080\u0085\u0091k}`;M[\u0010PK,(66\u0008\u0006\n\u0005]ðãóí\u0080ÞÁÀ\u009Bµ¯ñºº\u0083\u0083Ô\u008Bqegq{CI\u0014L+=8w*\nL\u0007\u0012ä¨úåøÖ\u0085¸", "Âfóv\u0098\u00887")
                + DecodeString("S¨¡\u0099", "GrpTä\u0081L\u008F:Ô")
                + DecodeString("!\u001Dðá«¸ËÎÈ\u0094Î±¬¢÷©\u008C\u0080\u009FÚr{\u007FawAI\u0013C.=o!4\u0010\u0003R\nïêëµõÍÚÄÌ\u009F²¨¬¯Â\u0088\u009E\u0093Þ\u007Fba;U@\\[\u001E 4#;\u000F\u000CO\u0003\rëå²ðÔ\u008B\u008EÅÎ¬¼¸¼¶\u0088\u008AÔ\u009A#g~jz\u0006IQO# <2:E\r\u001D\u001E¡ëàûíÖÎÚÜ®´§£¹Ã\u009C\u0094\u008Asna{2\u0003}Y]K.(&{\u000B\u001DW\u0004^ä¬õÿÖ\u0088ÜÓÓ°®¼º\u0085\u0094ÂÕ\u009Dj+gwOUJPN&.q46\u0015\u0019X[íû°öð\u0085ÉÝÎ¨ºªö³\u008B\u009F\u0097Õ!zjb|ME\u0012M(\"n:.\n\r\u0018\u0016\u001Eê\u00ADñèÑÌÞÔÛå»»³\u008D\u008DÏ\u0093\u0091dn|h@\\FXZjA", "dGÖòñ\u0014<È\u008D¾")
                + DecodeString("âûðî", "\u0091b9¢\u00ADXß")
                + DecodeString("", "")
                + DecodeString("T\u00A0Þáà¼ÎßÂÌ\u009F´¨§«\u008D\u0087\u0094×\u009B~nxnQ@FRR<l:4A\u001C\u0007\u0013]ä", "Ã*IB¿ðÆW\u0012")
                + id
                + DecodeString("", "F\u001FÓû\u00815N¸")
                + DecodeString("çüõÕ", "h<Âcó\u0097$vb")
                + DecodeString("", "\u009Dª}³\u0087ª")
                + DecodeString("y{7\u001A\u0015W\níé³¹\u0081ËÇ×Ï¥¨¦¼\u0092Ç\u0088\u009A\u0090hde|D\u0007LL\u001C\"j\"(>\u0005\u0008T\u000Fí©ôòðÊØÖ\u009A\u00A0è\u0087³¼\u0080\u0082\u009C\u009E-(x~xVN\u0012\u001A`0! 0\u0007J\u0003\u001D\u000FôèçþÌÝ\u0090ÖÐåð»ëßÄÏÕÞ%{|oML\u000FDX497*\u0005\t\u001AU\u001Díª\u00ADð\u00AD\u0098\u008DÕÕ¦é£¸þ\u008A\u0082Ýð", "UíØ8")
                + DecodeString("(,FiD\u0008[^Xdar:\u0008\u0006\u001C\u0014\u001F÷ïã¸ùÉÁØÔµ¬´÷¼\u009CÌ\u0092Úqyqt{\u0005J\\Ha=!9/\0\u000E\0\u001Cä§âüï×Ù\u009F²", "K\u00A0\u0080\u0098¢BA")
                + DecodeString("t@2\u001D\u0010\\÷âô¸²\u0086ÎÜÚ°¨³£»\u0097Ì\u0095\u0095ne\u007F`{A\u000CQCa)o%-\u0005\u0008\u0017YæèüµÿËÏÒÓÝ©µô·\u008B\u009A\u0084\u0084Ð\u000C", "b:a[\u001Cð")
                + DecodeString("MG;\u0006\u0019£ë±öêËÏÑÉâ¯¿»²\u008A\u009B\u0096\u009E\"ki7\u007F\u0005_C[\"-o02\u0016K\u001D\u000Bäâüðø\u0083ÆØËËµãÞ", "\u0013B\rýUè¥òÅ")
                + DecodeString("x|6\u0019\u0014X\u000Bîÿñþ\u0082ÁÉÇÖ\u00A0¢\u00A0úÌÅÂÖ\u009Bj~3{\u0001@@DT>$<-\u0001\u000BN\u0007\tïï¿\u0092", "|ê\u009CQ\u0080þÂ")
                + DecodeString("\u008A\u008EàÏ¦ê¥°ºÆÓÔ\u0098kkcy|RHF\u001B$&<;1\u0012\t\u0017Zãñ¯÷½×ÛÓÚ¥ç¨º®Ã\u0088\u009D\u0097cl\u007F`sWOB\u00165", "Á·cÊ4]I>ËÐ{")
                + DecodeString("©«ÁìÒÕÁÀÒ§ê°ø¨\u0089\u009F\u0090Ûtcep?G\rDZ+;p88EFS\u0019ééý÷þÐÎÀÊà¡¡§ü\u008A\u009E\u0090\u0094id.ay[^\u001D\u0018L3.<{\u0003\u001AP]\u0017ñíÿóÂ\u0082\u0081¼", "")
                + DecodeString("-']`nQEDV[f,t,\r\u001B\u0014W\tìøûºÀ\u0088ß×Ô¶ë½¿À\u0093\u0099\u009AÜ.+qqAUOVH&8\"x9\t\u001FT\u0019íåô·êÀÔÇ\u0096á»ºµµÄ\u008A\u0081Ù+\"myq@\u0001\u0018\u0017J", "")
                + DecodeString("#5OVXCWJ()t:B\u001E\u001F\u0005\u001A¥ûúîÉ\u0088Î\u0096Í¥¢\u00A0ù\u008F\u0081Î\u0081\u0094vnw9\n\u0007M]]1+2,:\u0014\u001ET\u001Díû°þêÄÀÚÙ¨²ª²ý\u0086\u0084\u009E\u009D!|jni\u0008\u000BAL#/n4/C@[R\u0016òìøòÁ\u0089ÑÙÚå®¼¶\u0085ÂÅÜÓ\u000F", "")
                + DecodeString("ÙÛP\u007FcjpSCP\u001B#i'8,\u0001L\u0004\u0013õà¯÷½ÔÊÛËà¨¨õ¼Ã\u0088\u0090\u009Bksgvw\u0003IYYM'. >\u0010\u001AP\u0011\u0011÷¬úôÍÁÁÓ\u009D§¤¶¼ÌÇ\u009D\u0080\u009Fl+sj\0GZ]U0j8+\u007F\u000F\u0003\u0018\u0012ìì°ôñÁÉÓ\u0094Ë", "®ØI$")
                + DecodeString("ôÀ¡\u0081\u0087Ügdv|\0EBZ_(9}x/\u0013\u0019T\u000Fêûõò¾Å\u008CÑÛ¢£»¿¾\u008FË\u0091\u0091`znuiAYA\u0019/)n!4\u0006\u0003\u0003X\u0010ñã´÷ËÇÕ\u0097ß§£¥¿Á\u009C\u0087\u0093Ýuma{FZNFUhk&1\u0005G\r\u001A\u0012÷ïÿì¿ÒÂ\u0094È·»¢¸«\u008B\u0088Ó\u0093l)q7}JHV\u001A#$ 56D\u0004\u001CYôïëµðÊÄÔ\u0098Ý£¡»¬ÎÉ\u0084\u009F\u009Bh-`sPLU\u0017S*>6z\u0001H\r\u0017\u001EïÿûúË\u0087ÍÝÝ±«²¬º\u0094\u009EÔ\u0094m*epzO_\u0014T5'p;7\u000B\tS\u0018ääàá½ÐÃ×\u0099£¨\u00A0¡¹\u008D\u009EÑ\u008Co'}`nQEDV[f$:{\u0003I\u0013\u0018\u001Aà¬ñöÎËÄ\u0098·", "v39ö\u0082Ä:\u001Aj");
            // The user message is a decoded prefix followed directly by the source text, with
            // nothing added between them.
            string userPrompt = DecodeString("E}gR\rRT0i\u0015;?\u0007\u0003\u0001\u001Bõáàø§®¡", "A\u008ETìê½5#Õ") + sourceText;
            float temperature = 0.7f;
            // When the configured setting equals LocalBert, Gpt_4o is used directly; any other
            // setting is mapped to a model by a helper.
            string model = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_xxxx_____xxxxxxxx == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xx___x_x___x_____x___.LocalBert ? Models.Gpt_4o : ____x_xx________x_xx_xx_._x___xxxxxx____xxxx__x(__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_xxxx_____xxxxxxxx);
            // The streaming loop runs on the thread pool, and the outer await finishes only when
            // the stream ends or throws.
            await Task.Run(async () => {
                // await using disposes the enumerator asynchronously on normal completion, on
                // cancellation and on any exception from the stream.
                await using IAsyncEnumerator<string> enumerator = ____x_xx________x_xx_xx_.__xxxxx_____xx____x_xx(systemPrompt, userPrompt, temperature, model).GetAsyncEnumerator();
                while (await enumerator.MoveNextAsync())
                {
                    string chunk = enumerator.Current;
                    // Cancellation is checked after each chunk arrives but before it is posted, so
                    // a chunk that arrives after cancellation is dropped; the exception reaches
                    // the caller through the awaited Task.Run.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the editor update on the captured context and returns without
                    // waiting. chunk is declared inside the loop, so each queued delegate captures
                    // its own value.
                    syncContext.Post(delegate (object _)
                    {
                        // The out result of the insertion is discarded; a true flag is passed with
                        // every chunk.
                        editor._xxxx_xx__x_x___xx_x__x.__xx___x____x_x__xx__(chunk, out var _, true);
                    }, null);
                }
            });
        }
        /// <summary>
        /// Unmasks a string with a XOR stream seeded by the sum of the key's first four characters;
        /// only those four affect the result. Character i is XORed with (seed + 7*i) % 255, which
        /// always lies between 0 and 254. Example: with seed 100, the masks are 100 at i=0, 107 at
        /// i=1 and (100+280)%255 = 125 at i=40. Because XOR undoes itself, applying the same key
        /// twice restores the input, and an empty value returns an empty string.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
