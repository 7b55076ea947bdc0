/*
 * Adds a command that asks the user for a free-text prompt and streams a chat-model answer back
 * through the context. One override centers a multiline input dialog on the mouse pointer and
 * registers the callback method, which drops blank input and forwards the rest. The async query
 * override loads notes, optionally summarizes them into the instructions, picks a model from
 * settings and passes each streamed chunk back on the caller's synchronization context. All fixed
 * text comes from the private Unscramble helper. One settings flag switches both the display texts
 * and the shape of the prompt.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using CalsaVia;
using CalsaVia.__x__x_x_x_xxxxxxx_x____;
using CalsaVia._x_xxx_x_x____xxxx_____x;
using OpenAI;
using OpenAI.ObjectModels;
using OpenAI.ObjectModels.RequestModels;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x__xxx_xx__x_xx_xx;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    /// <summary>
    /// Registered under the key in the attribute; it inherits its command plumbing from the base
    /// class and overrides the text, execution and query hooks.
    /// </summary>
    [__x__x___xxx__xxxx_xx___("Notes.CustomPrompt")]
    public class __x______x_x_xxx_xxx_ : _x___x___xx_x_x___x_xxx
    {
        /// <summary>
        /// Adds no behavior of its own; the result is whatever the base class decides for the item.
        /// </summary>
        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx item)
        {
            return base._x_xx_x__xx_x__xxx___x_(item);
        }

        /// <summary>
        /// Picks between two localized texts by the same-named settings flag that the query method
        /// reads as includeNotes, so the label follows whether notes are sent to the model.
        /// </summary>
        public override string _xxx_x__________xx_xx(___xx__x__xxx_xx_xx___xx item)
        {
            if (!_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x)
            {
                return _x__x__x_xx_x__x_x.GetText(Unscramble("?ìçüùñÂ\u0083úÔ¶¬£ù\u009D\u0090\u009F\u0087\u0095oYbxsUX", "°\u0084¡¥I¯\u008EÆé¼Ä"), 0, false);
            }
            return _x__x__x_xx_x__x_x.GetText(Unscramble("¬\u0099\u0090hm}~\u000Ff@BX7e\u0011,\u0013\u0013\u0001\u0018,ñåüèëõÈØÞ¡½¹¸°", "U8H\u001AÅH{·"), 0, false);
        }

        /// <summary>
        /// Mirrors the method above with a second pair of localized texts, chosen by the same flag
        /// and requested with the other numeric argument.
        /// </summary>
        public override string ___x_xx_xx_x__xx_xxx_(___xx__x__xxx_xx_xx___xx item)
        {
            if (!_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x)
            {
                return _x__x__x_xx_x__x_x.GetText(Unscramble("\u0002'\";<\n\u000F\\7ïóëæ²àßÂÌÐ«\u009D¦´\u008F\u0099\u0084", "¹\u0081(Ý"), 1, false);
            }
            return _x__x__x_xx_x__x_x.GetText(Unscramble("\u0007$?4\u0001\t\n[2ìþôë±åØÇÏ\u00AD¤\u0080¥±\u0088\u009C\u0087©geutjLC]", "nj1:ô\u0098¾ÛºD"), 1, false);
        }

        /// <summary>
        /// Rebuilt by Unscramble on every read, so callers get a new but equal string each time.
        /// </summary>
        public override string _x___xx_xxxxxxxxx_xx____
        {
            get
            {
                return Unscramble("ÈýôÍÆÀÑ\u0092\u008D¥¥½¬È®\u0081\u0088we|HmI@DO", "\u0092\u0011¦A¬,");
            }
        }

        /// <summary>
        /// Builds the input dialog with the callback method as a method group, so whatever the user
        /// confirms is routed to that method.
        /// </summary>
        public override void _x_xx_x_xxxx_x_xxxx(_xxx_xxx_x_x_xx_x context)
        {
            var promptDialog = new _xxx_xxxx__xxx_xx_x__xx_(__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______,
                ___x_xx_xx___x_x_x__x__, Ixlerio._xxxx_x____xxx___xx.MultiLine, 16, "",
                _x__x__x_xx_x__x_x.GetText(Unscramble("ÜöÇÁÛÜì\u008A¥¤ª\u008A\u0081£\u0088md`c0u@RY$  :9\u0001\u0019", "«oñ\u008B'\u0004ù\u000CÓ'e"), 0, false), 1024);
            // Centers the dialog on the pointer by subtracting half its size; with the mouse at
            // (800, 600) and a 400 by 200 dialog, the location becomes (600, 500). The location
            // must be set before Show for the dialog to open there.
            var mouse = Desktop.MouseLocation;
            mouse.X -= promptDialog.Width / 2;
            mouse.Y -= promptDialog.Height / 2;
            promptDialog.Location = mouse;
            promptDialog.Show();
        }

        /// <summary>
        /// Derives a seed from the sum of the key's first four characters (later characters are
        /// ignored), then XORs each character with (seed + 7 * index) % 255. For a seed of 300,
        /// index 0 uses 45 and index 1 uses 52. Applying it twice with the same key returns the
        /// input.
        /// </summary>
        private static string Unscramble(string value, string key)
        {
            // The cast to char wraps the sum modulo 65536, so large keys still give a valid seed.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, the mask is reduced first and always stays in 0
                // to 254.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Receives the text confirmed in the dialog.
        /// </summary>
        public void ___x_xx_xx___x_x_x__x__(string prompt)
        {
            // Null, empty or whitespace-only input ends here, so nothing is started for a
            // cancelled or blank prompt.
            if (string.IsNullOrWhiteSpace(prompt))
            {
                return;
            }
            ____xxxxxxx____xx_x_x_xx(____xxx__x__x_xx__x_, prompt, _x__x_____xx_x__x_xx_x_);
        }

        /// <summary>
        /// Produces no return value; its output is the stream of chunks posted to the context.
        /// Cancellation surfaces as OperationCanceledException from the awaited task.
        /// </summary>
        protected async override Task _x_x_x______x_x_xxx_x_x_(_xxx_xxx_x_x_xx_x context, string query, CancellationToken cancellationToken,
            SynchronizationContext syncContext, _xx__xxx__x__x_x____x__x progress = null)
        {
            string instructions;
            string question;
            var settings = context.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx;
            var includeNotes = settings.___xx__x_x____x_xxx__x_x;
            // The notes are loaded before the branch, so they are fetched even when the flag later
            // leaves them out of the question.
            var notes = context.__xxx____x_x_xxxx_xx.____x_xx___x____xxx_x_xx._x_x__x__xxx_xx_x___xx__(settings.__xxx_x_xxxxx_x__x___xx_,
                settings.___x____x_xx__xxx__xx__, false);
            context._xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(context.__xxxx____x__xx__xxx__);
            if (includeNotes)
            {
                // The summary is awaited before the instructions are built, because it is spliced
                // into the middle of the concatenation.
                var summary = await _x__xxx_______xx__xx____(notes);
                instructions = Unscramble("BM\\\u0010VL l24A\t\u001C\u0005\u0014÷ÿó÷Ô\u0087ÚÝÝ·ê¹½³\u0096\u009EÔ\u008Epock?KLZR2<<6*\0L\u0007\u0012äáý¶ðÅÙÙÝ¯°\u00A0õ²\u008C\u009E\u0094\u008B.'JZ<mee\u0018S#,?{\u0016\u0001\u0015W\u000E÷ãþêÕ\u0088ÀÄ\u009D£¾»½\u0085\u008B\u0087\u009B\u0099w+fqAS\u000ELS6m'=\u007F\u0004\u0008\u0011\u0015¢ùâøèÌÈÖÞá¿¦¢µÄ\u009F\u009DÙu`j6hWN@\u0017J", "")
                    + Unscramble("'<5\u0015", "$Z:QÚ~¤B}%¤¦")
                    + Unscramble("\u00AD`{d,=}DG\u00197.\"9|\u0001\u000FQ\u0008\réûýÿÇÍ\u0090À×±¤ó»Á\u008B\u009A\u0085\u0089ja3jSGBFId- 6\rG\u000FU\tðïã¶¿ÿÂÁ\u009Bµ\u00A0¼»þ\u0088\u008D\u009D\u0093r||vj@\u000CGR$!=v0\u0005\u0019\u0019\u001DïðàµòÌÞÔ\u0098Þ¥®»©\u0086\u0080\u009E\u0090Þrb4oJLYE\u001E5><7\u0011\u001CCV\u001Fáâüþ\u0080ÔÛÇÙã¾¾ø¯\u0094\u0088\u0087\u009Eq|t8~HT\u0014v#;;31\u0012\u0002S\u001Cîúâ÷éÐÂÜÞîçÄ", "\u0019FÁØC\u008E\u00A0|")
                    + Unscramble("", "Èº\u0001+")
                    + Unscramble("", "âM¯\u008BR·\u007F|")
                    + Unscramble("\u0004\u0010e[6<<4\u0005H\0\u0018\u0011ý«åðÔÏ\u008EÁÔ¦ê¼¹±\u008F\u009D\u0081\u0097b~t|?RHLOb $$;\t\n]p", "¾PÕDôÔ\u0019Áà")
                    + Unscramble("\u0004\u0010sQe\"<.A\u0001\u0001\u0015\u0011ñï÷¹ÁÉ×ÁÔª¤¶øº\u008A\u009E\u0091Ûjd1apS_\u0014I': 80\u0016\t_Zòýìþ½ÅØ\u0092Ù\u0088¢¼°ü\u008A\u0099Ñ\u008Chb.x}MCAMS'91?B\u001D\u0015\u000F\n¿ì³óÏ\u0088ÖÙÈ¶ë\u00A0¼\u0093\u0097\u0081\u009B\u008Fa%\u0018", "k¯ì!É")
                    + Unscramble("", "")
                    + summary
                    + Unscramble("¥§\u009A", "\u001E²ó½ceiZ\u0093Ù")
                    + Unscramble("f\u007Ftj", "\u0007`Æ\u001DG\u00ADO")
                    + Unscramble("", "")
                    + Unscramble("Ö#_b}?REQ\u001Bai3??\u0017\r\u0010\u000Eäú¯ðòÈÇÝÎ¥£î·¥Ã\u008BÑ\u008Bpfmp<WE\u0011\\Z(\" >B\u0008P?\u001BäèúôÆ\u0084\u008FÁÕ¡¹·ùÃÇ\u0099\u009A\u0089ho2kEW\\PO&$%x>\u0008MH\u0013³·¼·½\u0086\u008CÄÕ´¤«ö¯\u0081\u009B\u0080\u009Crmab=EE\u0012\u0005(upu=\r\u000EQ\u000B\u0010¦âúµ¨", "Éu\u009C êlñ\u0083")
                    + Unscramble("\u000C\u0008zEXd?:<@MN\u0016\u0014âøðûëÃß\u0094Ý\u00AD¥¼¸©\u0080\u0088Ó\u0098{)q7mUMP_a. $}\u0011\u0005\u001D\u000Bäâüðø\u0083ÆØËËµãÞ", "ZÄ£^")
                    + Unscramble("", "Ë\u001F\u008BéO{Ü")
                    + Unscramble("Q£ßâý¿Ç\u008DÚÎ¯«µ¥þ\u0083\u0083\u009F\u0096m~us>GU\u0013[a;?7>\u0001K\u0014\u0016ò§áçøÆØÔÜ\u009Fª¤§¯\u0091Çú", "")
                    + Unscramble("Q£ßâý¿ÒÅÆÞ§é¸®®\u008D\u0089\u009D\u0089\"$=:>CCA\u001A h'9/\r\u0011\u001D\u0017ôæâµîÖÆÔ\u0096µ", "D¤\u0095ý\u00827GçAvÁ")
                    + Unscramble("LH:\u0005\u0018¤ÿúü\u0080\u0099\u008EÖÔ¢¸°»«\u0083\u009FÔ\u009Dlf}whCI\u0014Y;i1w-\u0015\r\u0010\u001F¡îàä½ÆÇÝÚ«¶»º¨\u0086\u0099ßò", "")
                    + Unscramble("\0\u0014h7;\"8+\u000B\u0008S\u001B¡ÿàäù\u0084ÜÛÍ¨ç¯õ¬\u0082\u0083\u0083Øoa.?<@BPJ^%91)\u0011I\u0016\u0018\u000C¥åçûÍÁÌ\u0096É¡³¦õÀ\u0094\u009B\u0096\u0094$ja9\nNZTP*){vU", "U%ý´\u001FÐ®\u001FµY2")
                    + Unscramble("\n\u000EfI18>-1\u0002M\u0015[õæâó¾ÒÅÇÒá©ï¦¼\u008D\u0099Ò\u0096g({ar\u0004\u0001\u0012Z(&<4?\u0017\u000F\u0003\u000B_àâæ»ÀÆÜÓ\u009E±©«®ÍÈ\u009C\u0083\u009Em,ri\u0001\u0002\u0005TR(/xsNm", "ÙSÝ\u001CÝ")
                    + Unscramble("ÃÕ¯qy`vUIJ\u0015]c=>*;F\u001A\u001D\u000Fê©ñ·îÄÅÁ\u009A®®ï¢µ\u0096\u008E\u0097Ù+(l~|VJQM%5=u:\u000C\u0018Q\u0011\u000BçáýøËÓÕÓ\u009E§£¿¾Á\u009C\u008A\u008E\u0089),`oB@\u000FWNdaxs\t\u0013\u000F\u0019\u0015àªðöû\u0086ÏÛ×¦ãúýðï", "")
                    + Unscramble("\u0089\u008BáÌ²µ¡\u00A0²\u0087Ê\u0090Øwh|q<TCEP\u001F'm$:\u000B\u001BP\u0018\u0018¥ì³øÀËÄÂÔ§\u00A0òº\u0088\u0086\u009C\u0094\u009Fpn`j\0AAG\u001C*$=11\u0003M\u0017\u0014æì¼·íÐÏÛ\u009A\u00A0»ï¶©\u008C\u0082\u0081Ùh{/\u007FsHB\\\\`$!19\u0003D{", "r\u0085æÅ~ã")
                    + Unscramble("", "\u001C\u00ADäêFí\u0002£À");
                // With notes enabled, the question is the user's query followed by the full notes
                // text, while the instructions carry only the summary.
                question = Unscramble("", "") + query + Unscramble("KB", "")
                    + Unscramble("CXQ\u0089", "\\ò'÷\u0098ÛæÉ")
                    + Unscramble("ìÚ¾¹ô½\u008D\u009BÐ\u009A\u009FhddnNHD^Q+vYP", "")
                    + notes
                    + Unscramble("¼·", "B\u0094)¶\u00AD¢WÖ");
            }
            else
            {
                // Without notes, the instructions are built from fixed pieces only, and the
                // question is a fixed prefix plus the query.
                instructions = Unscramble("¢l\u007F1ymC\rUUb(#$7\u0016\u0018\u0012\u0014õ¨øþò\u0084Ã×Õ°´î\u00A0¯\u0086\u0098\u0082Øacj5\u007FLDE]Q2m 4B\u001D\u0018\u0012\u0017÷¬þûÓÃËÙÊªë¼¶\u0094\u0082\u009DÛÜ]dg9WNBY\u001C!/q(-\t\u001B\u001D\u001Fçí°à÷ÑÄ\u0093Ûá«º¥©\u008B\u0086Ò\u0089sgbfi\u0004M@V-g/u)\u0010\u000F\u0003V_Ââ´õÍÝ\u0090ÅÛ¶¼¼´\u0085È\u0098\u009F\u0089m,rtX\\G_S#k7!\u0014\u0015\u000FY\\ðãüèóß\u008DÒÔ®¥¿\u00A0þ\u0091\u0084\u0096\u0093p)t~l@OGS.&<y-\u0016\u0004\u001F\tô©®ÑÓ\u0083äþì\u009Fª¨µ°Â\u009D\u0098\u0092Þv\u007F{vR]\u0010XLe+&3\u0005\r\u0003\u001F\u0013áø²íÈÆÚ\u0095Å¬¿ö®ºÆ\u008F\u0091\u009Em*ajpPDP^&i'>*\rL\u0007\u0015¡üçó½ÑØ×ËîÍ", "åÜ±\u00870ä\u0080")
                    + Unscramble("3\u0008\u00019", "°ß±Û\u0081qüE#4")
                    + Unscramble("HgjTHC\u0015Q\"8:<0\u0011\u0003T\t÷åõä¤¯", "S@²Ä8[-ó¶ÉÝ)")
                    + Unscramble("ÏÉ¥\u0084\u009B&y|~\u0002\n\u0010TV$>29\u0015\r\u001DV\u001Bëçþö×ÂÊ\u0095Þºê°ø¬\u0096\u008C\u0097\u009E#~~8{CC[O'i1w\u0016\0\r\u0017\u0013ïï£¶êÌÎÀÜàäî¢³\u0096\u0086\u0095Ørb~gyPO_L\u001F'#tg\nXN[^¦¯³íÎÝÃÒ\u009D¶®¢«\u0085\u0094\u008B\u009B\u0088$j|9\u001CO\u001C\u000B\u001C\"$5x,\tM\u001B\u0015¬\u0083", "\n\u000C\u0088D´£\u0015n")
                    + Unscramble("", "")
                    + Unscramble("", "")
                    + Unscramble("fr\u000C\u0013\u0002N\u0014\\íÿüúúÔ\u008DÒÔ®¥¿\u00A0»\u0081Ì\u0091\u0083\"h0dnDOV\u001A''=v2\u0016\u000F\u0017\u000Båã®ùõÐÞÂ\u0096µ", "°Ä»\u001AmÚgOÁ\u007FN\u0087Ô¥ ")
                    + Unscramble("", "ù¥\u008EÑzGà´\u00A0Áq-")
                    + Unscramble("8<vYT\u0018K.(teB\n\u0018\u0016\u000CäïçÿÓ\u0088ÉÙÑ¨¤¥¼\u0084Ç\u008C\u008CÜe+aiADK\u0015Z,8q:3\t\u000E\u001F\n÷æäòí\u008B¦", "óÛNöç\u001F{\u0012")
                    + Unscramble("", "øÕß1ÕnÉ")
                    + Unscramble("\u008B\u008DçÎ°»¿¢°\u0081Ì\u0092Úufbs>REGRa)o&<\r\u0019R\u0016æ§úâó\u0083\u0080\u0091Û×§¿µ¸\u0096\u008C\u0082\u0084Þ`bf;@F\\S\u001E1)+.MH\u001C\u0003\u001Eì«óê\u0080\u008D\u0084×Ó¯®ûòñì", "Å\\í\u0096g§R´")
                    + Unscramble("GQ+\nôÿûîÌÍ\u0090Ö\u009E²£¡¾Á\u009F\u0086\u0082\u0095%m3j@A]\u0016R\"k&1\u0012\u0002\u000BUV£éùùíÇÎÀÞ°ºð±±\u0097Ì\u009A\u008Eceytw_IW\u001A#'#2}\u0010\u000E\n\r¬§ýàÿË\u008AÐË\u009Fìçþ²\u0096\u0088\u009C\u009E\u009D&lz\u007F\u0002K_[Zofytk", "Ë\u0083BØ\u0013ö")
                    + Unscramble("ÈÌ\u00A0\u008Fp{\u007FbpA\u000CR\u001A6'=2}\u0013\u0002\u0006\u0011\u00A0æ®åýÊØ\u0091×Ùæ\u00ADô¹\u0083\u008A\u009B\u0083\u0097ef4xJHBV]1)!)A\u000E\0\u0004]íåþðÎÂ\u008EÖÓ§¯ýø¬\u0093\u008E\u009CÛby1xkNDG\u001B+:p>0\t\u0005\u001D\u001F¡ëàòøÄ\u0085¸", "G:¸«\tì\u0010")
                    + Unscramble("u\u007F \u0002\u0006[áæôò¾ÇÀÜÙª»ãö\u00AD\u0091\u009FÒ\u008Dizjs=D\u000BPX#,:<?\u0008J\u0012\u0010\u001Eôì÷ïÇÛÃ\u0097Ñ«ì§²\u0084\u0081\u009DÖ\u0092rb3vHFJ\u0016\\&$$<@\u0013\u0006\u0010\\óëãùøÔÌÄÓîé¤¿»Å\u008F\u009C\u0094vl~c>QC\u0013I4:=9(\n\u000FR\u0010î§ïµÿÌÎÔ\u0098Ýª¢·°Â\u0086\u009E×\u008Anh4wKGU\u0017\\  <-MH\u001B\u001E\u0018ê«æñÒÂË\u0095Ñ¬¸´ø¿Æ\u008F\u0095\u0098h~x{t\u0006N\\Z0(3#;\u0017\u001FS\u0015ï¨ûþøÍÙ\u0092Ö·©î¹µ\u008D\u008FÑ\u009Aekab<WBT\u0018\\)# >\u000C\u001DP\u0003\u0011¥ÿæèÓÇÚØÙä¢¼ù\u0081Ç\u008D\u009A\u0098a+puODE\u001B6", "\u0083\u000C=\u008B¹tô");
                question = Unscramble("î·£¾ª\u0095ÒÏü÷", "xÝç\u0080÷\u0084ÊZ\u00A0^") + query;
            }
            // Fixed sampling temperature for every request from this command.
            float temperature = 0.7f;
            // The Gpt4o setting maps straight to the library's model identifier; any other setting
            // goes through the helper conversion.
            var model = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_ == __x_xxxxxx_xxxx___x___.Gpt4o
                ? OpenAI.ObjectModels.Models.Gpt_4o
                : _xx_x_x__x_xxxx_x____x__._xxx_x_x__xxxx_xxx_x_x__(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_);
            // Runs only when the stored settings value passes the check, switching the referenced
            // feature to Enabled before streaming begins.
            if (_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_.____x_xx___x____xxx_x_xx.__xx_x_x_x_xx_x_x__xxxx_(_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x))
            {
                _xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_.__x__x_x_x_xxxxxxx_x____(Ixlerio.__xx__x_x_xxxx__x__x_xx_.Enabled);
            }

            // Moves the enumeration of the stream off the calling thread; awaiting the Task keeps
            // this method pending until the stream ends or throws.
            await Task.Run(async () =>
            {
                // Each iteration gets its own v, so every posted callback captures the chunk from
                // its own pass rather than a later one.
                await foreach (var v in _xx_x_x__x_xxxx_x____x__._x_xxx_x___x__x_x_xx_xx_(instructions, question, temperature, model))
                {
                    // Checked per chunk, so cancellation takes effect at the next arrival; chunks
                    // already posted are not withdrawn.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the write onto syncContext without waiting, which keeps the
                    // background loop from touching objects owned by that context directly.
                    syncContext.Post((state =>
                    {
                        context.__xxx____x_x_xxxx_xx._xxxx___xxxx__xx___xx___(v, out _, true);
                    }), null);
                }
            });
        }
    }
}
