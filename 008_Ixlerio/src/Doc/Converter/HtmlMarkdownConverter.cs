/*
 * Converts an HTML fragment to Markdown in three stages: DOM cleanup with HtmlAgilityPack, string
 * rewrites that plant or swap marker tokens, then ReverseMarkdown conversion with custom tag
 * converters, followed by regex and line-by-line post-processing. HtmlToMarkdown is the entry
 * point and calls the private helpers in a fixed order. ProcessLine reshapes single lines and
 * calls back into HtmlToMarkdown for table cells that look like HTML. Every marker and pattern
 * string field is built by Decode during type initialization and shared by the helpers. Markers
 * planted early are consumed or restored by later steps, so reordering steps can leave markers in
 * the output.
 */
using System.Text;
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using ReverseMarkdown;
using ReverseMarkdown.Converters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Ixlerio.Markdown;
using WelreLio;
using WelreLio.Logging;
using CustomTableConverter = Ixlerio.Converters.ClassAwareStrongConverter;
using CustomImgConverter = Ixlerio.Converters.ClassAwareBlockQouteConverter;
using CustomPreConverter = Ixlerio.Converters.ClassAwarePreConverter;
using IndentedBlockConverter = Ixlerio.Converters.ClassAwareCodeConverterIxlerio;
using FlatBlockConverter = Ixlerio.Converters.ClassAwareCodeConverter;
using CustomSpanConverter = Ixlerio.Converters.ClassAwareDivConverter;
using CustomTagConverter = Ixlerio.Converters.ClassAwareLinkConverter;
using NestedConverter = Ixlerio.Converters.PandocStyleTableConverter;


namespace Ixlerio.Doc.Converter {
    /// <summary>
    /// Stateless static converter; its only state is the readonly markers and compiled regexes, so
    /// concurrent calls share no mutable data.
    /// </summary>
    public static class HtmlMarkdownConverter {

        // 文件 ID
        private static readonly string FileIdMarker = Decode("㸶\u17d6\u9e6b\u8f5e萁", "â\u007F`rê\u008F4");

        // 第一个 html 之前是普通文本
        private static readonly string PlainTextBeforeMarker = Decode("&-U8êìóüüÊÔðÒ¤«¤³¹©\u008A\u0080\u0092dz.V]", "࣡举㍃⅞ἀᄭⲜ᝱㵄䰂⽗⚔㻑㰱ㄷ\u2e49᳎⢘");

        // 第一个 html 之后是普通文本
        private static readonly string PlainTextAfterMarker = Decode("V]\u0005hZ\\#,,:$6\u0004\u0012\u0010\u001AåæñÿïÈÂÜÛ·í\u0093\u009A", "堔\u1ed8㛌厫摎\u2fd8\u0e8c橮閠轔綌扆\ud984鄶䪘ฐ沈䦴떜Ӽ覶");

        // 在md中，禁用空行
        internal static readonly string NoEmptyLineMarker = Decode("ÄË³ÔÁÉÛÔÐ\u0080¢´»´\u0084\u0082\u008C¸korszB`UI),\"v\u001E%", "\u008E2\u0007¼¿EQ¼CY\u0006Sï");

        // 在md中，禁止加粗
        internal static readonly string NoBoldMarker = Decode("\u00A0§Ï¸\u009Dj~sucOKVW!%)\r1\u0005\u0005\u0011\u0018éìôÚÿ×ÇÖÈà\u0088\u008F", "偔㯵릀\u3499콬㕌\uf26c礇䥳劺䟅揇᳛騀䊤屍㗆ㄸ脲");

        // 在md中，超链接和图片一律不处理
        private static readonly string NoLinkMarker = Decode("\u000F\u0016|!\u0013\u0006\u000BáÉëâðÊÄÔõÞ´¦±©Ã©°", "%\u009EO<\u0012AÈ");

        /// <summary>把 带转义的换行，和文件ID，从 markdown 中移除掉</summary>
        public static readonly string EscapedNewLineMarker = Decode("=ÄªÆøÇãÏÆÔâ\u008A\u0091", "\u0018ùlþI´G");

        /// <summary>Base64 图片中的换行</summary>
        public static readonly string Base64NewLineMarker = Decode("᩿䕅\ue0e5礚缅鏬䔦䅬㑗ኔ⻋썜", "hK¨øG\u0007-\u0010Î=");

        /// <summary>Markdown 换行</summary>
        private static readonly string LineBreakPattern = Decode("ჼꡂᠾ胊\u2fd9\u12f7酇槼憅䳋쐫", "\"Àõ¯\u009C)î\u0013@");

        /// <summary>
        /// Multiline makes ^ and $ match at each line boundary of the whole converted document,
        /// which FixLineBreaks relies on when it rewrites matches across the final output.
        /// </summary>
        private static readonly Regex LineBreakRegex = new(LineBreakPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
        
        /// <summary>
        /// Static initializers run in textual order, so each pattern string is declared before the
        /// Regex that consumes it; moving a Regex field above its pattern would pass null to the
        /// Regex constructor.
        /// </summary>
        private static readonly string CodeWrapperPattern = Decode("椾˹⭯硓㛩㩞솆▗ꦪ䣾ᣝ\u1d71쮂쭞汰ɯ巶奆ⳛ⍬\u19d2嫭ᐦ六쟩돫筹\u0d75ꂕ\u0386㦋蘿筶\u1dffꎍ愿ꔛ棾ᰉ悳닄㍕蹗釟\u2e62\ue5c1半᡹ⱸ\udd76二쁢㝥\uf3b3멬ᢇْ唊炕㞌籶谩\u0b8400ꭎ欤첳㕕䦩籩\u23feᤍ\u08d7槛\u3489\ue0ebᘤℼૌ恩긬瑷ᢓݜ퍠鸔ᵮ旋뚨෋ُ㕱㣻奬矯ꥃ童\udd62쫔﬎鲕鏝毰\ud8c6₷\udfae쒝哇\uecccὒꗵ惢\u08dc몂畗Ꙗꩾ줷偙⌧纽畢昊⮳\u0cf1툰﹈\ue41d儗忪Ουꠋ\uf9f1爗랠ྩᓡ㶩닑井\ude2f启㑕膡\u000c\udfbf\udfc0㍭鑡૞㋹᎕㭞\ue08a츀幣\u1942렠堺赞秺ꚮ\u2bc9턕暧姽\ude3f㙖ꐯ몯畠㍗ῦ㋺О纪몞꡵㵦ጝ巴挞錙걾澝絶蔞듐㰲歓廤\u2fd6\u0fd4萹\u0dd5脙獽曣㗙蚲贄ѩ雚튚\u19d6懨縏靭㕤왗鉲޴⤆顉쒙桂㢝쟴듌荝瞴긹蕹\u2e59\ue4c4˗譏䘪暔뎎䎬勵㖖㦃열芐㣦⣁Ἴ탃嬠稷導쳟偲㩥\ufec2Ⲝꌊ炓蚤ᵙ㷼厓䕼ᤑ\u2e5a胵\u08d2⍈퍨麻৶ᇅꪆ倁琑داᝓ읙匄痕撊㸫걏埀寳\u0890쎜廙\u1ae8ꥭஊꪙ,쁎ᰗّ榋识蘙⦤钱殭铈❾⑟嶚嚰㎸ᆂ媙콗\u31ce㐝咆롪䎞丽\u09ca륈忯翿叨\ue927恝∄㿀渴顴⣵ഭ岽\u1936㦾쮈㫔嵯ꁫ苮幫ɤ偡胈颼썃菪錠챎㓌\u00adᶜ릺妑禮溾Ⓚ☥㯟ഘ䋃ઈ반쬭鶲猅\uf535ꌋ衛\u0ec1ピ瞯纙츮썉ᚿ늳杓顨硐∿\ud89d珶\u1ce0ᘼ䑩반Ⓝ㚊\uebd4鞑窱僘䳣\ude4d㱅燷骇佌세ᵡ﯎㹄嫂᫬晦ꛙᣳ㙯૲첩㦾셓膊蘏劯ꡥ辵礰ㇳѩ㼉궘㐛哠쯘挘\ud94d疪皮㦚淓ㇾ逾⡥햛㥱쪝㜈㜡哽䲰汿戢㘷燍掻䈖偢˳ꄪ吨樭겦皸゚䁤塻\u0cfe輣骨鎣䴻ꠄὃ欱⿅譄빆뻕檽쐿患褼塘륑퇥뀾☡勫\udd46넕ད飃\u0571\u0015\uec7f郋⠱雰慿䘲贓瀑\u0d5d醓읹꧜ֶ嚿╻த僿꾺㻼啅절嶑⴩Ἠ䯇궔覩曃㣪熠㺣敧꣸鞎경꼁⁚윜惕㡊횣䯆啣ᎏᇤᘤؤ㬸㛔柍㢖㚣텻ು㨛뛰ᗌ㩋드軥슈㒨㣗搿族㗿筦梂䚮\ud9caᾓ㞾봴⪙⤡哕橣㊣鶡\udf35ꗐ挼஠㒸숍٥燪勞緲鵬㟱딤꼇鏝毰晑ɨਧㅂ笛㴙䥂䰙㾽⯞㳩⁐股茰敹ߐ匀쏼漰્漮ⴀ\ufeef䭘\u07bd\u2e56醮檂쒂蚅\uf57c瓱鐺橠թ됨遜㲷ᾄ뵤梀卣⸑㼄ꅛゼ霖쳖媻᳇炬蚤掜䢤䭰臙㢛䰟淳襭䏷⮔㹓旐ᚈ\ude69撸Ⅸೝ㖚먈ᳫ㚇땱醋㺭ฎ㊑簹㱌飡静틉綪⣐䉂붛Ϯᆝ欑들谼没䥣㦺둄ꓲὕ롳廯⻯⧖岔ᠨ紊㿸爘৚ᙡ뉓Ṋ栶揸蝌帠߅偛딹Ꜭ붐궍ත %㬎䍾몤鿢ᆼ暱얚瘝φ得钜㰌쮭곐璪燡﮽㻘愼눺陊捘镯ਓꂧ궂ꙡ鉑\u0eed꧴࿖⒨뵍钋礠☜৻傄굫㇡驟弞읺戡筠쿅㴡涃⅓樐턎㷤仛䘗Ḻ핯桐偏鵴讎㆕\uf5e7聅ᵔ糳䣮잠䙣齪뿙\ue62f꽵ᰛ뤾媥臹骩骥ꇠ㣏넒ᮯ鏳⻪塗ұᯩ洼\u28e5㦕騊堢塲羀橸翸䉼嗲⡜웯򉛝㕃빡懁듫⾼仡崇⥘랳敯昨꼩ꄿ㽊ฃ㼗廁\ue19f峝屹蟼繵掦玳ؤ킳㗡枫콃㆔ᬪ롦䲉觗섨۵ੳ锟\u08de쮾_鳘퍰ݡ랗ꃾὝ゗㚁㯆끝戨朗얧⓫\u11fb篯ᵢ趖\ud8d6붳웘䨸欴范\uec9f㿓瘐趜䯼䩔㢰쎨ᒁ噺䦥蒇돊饰㕒諙俺盅\u0ec2操荄㫶\uf68d\u0b4c澢㪡丆ㅯ\ue446堄ૣ\ue07d늜囑짉⪔椐㷺\u08bc秡荀㹷錉潧佴᢮怵稽䕖瀏齍✞耲穟峗⇛瀋䲵੝\u0cf0ၻῨ퍭崟輆➯\uf8a9秓\u116b缢瀰᎐螘溧➕绩嘇l煲嬄翭䭦\udcc7侜굽瓈覾缚윕畏匯燻荁裥柱歺硆荭禠腷샏궮ఠ鹜郃䂆₅忶臄縷䏬⤖ᅥᅰៜ水䐏풒㑫䛿窂秊빯仮໱츶ざ㏏合滒㍈䉽槳佶䷻᫼聊Ꞿ겮퉏", "Ù\u001CàûWl");
        /// <summary>
        /// Used by StripCodeWrapper on non-table lines inside ProcessLine.
        /// </summary>
        private static readonly Regex CodeWrapperRegex = new(CodeWrapperPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Applied by WrapMatches to the raw HTML before any other string rewrite.
        /// </summary>
        private static readonly string WrapPattern = Decode("\u009EõÃ\u009Då\u0099»òùÅÍÉÑ×.P<'\u001EvpVF86,t=LFJFß¤ÊÄè\u0087\u008E\u0090\u009Eäîúü\u0082ÊÑÌ¤]ikkc[\u0001n\u0011hb\u000F~b^0.\u000EÝ¯±¯ÇÿÝ\u009Cå\u0095\u009D\u0091£\u0086ËÖ¬Ù×-VHl\u007F\u0001\u000F\re\u0019;~\u0007K33\u0001 \u00AD×á³\u009E\u0098", "F.\u001D\u0011~&¿\u000BêÁ");
        private static readonly Regex WrapRegex = new(WrapPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Its matches are measured against NoLinkMarker.Length in ReplaceEmptyLinkMarks, so this
        /// pattern and that marker must stay in step.
        /// </summary>
        private static readonly string EmptyLinkPattern = Decode("ᥧ㕑첣憩栁۞둹ﰘ溾롚鳧㨖뢕㣽泸", "î~êNðË9Ô");
        private static readonly Regex EmptyLinkRegex = new(EmptyLinkPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Group 1 and group 2 of this pattern are read by EscapeBlockContent; changing the group
        /// layout breaks that rebuild.
        /// </summary>
        private static readonly string BlockPattern = Decode("þò\u0098ìà\u0099¢\u008F\u0087¼ÂÐß¡XP;2zvsXam\u0016xfI;G", "鎾嘀鶖鄻㰌칀蚉\u2bdf㻓拣啣뎉⠡");
        private static readonly Regex BlockRegex = new(BlockPattern, RegexOptions.Compiled);
        
        /// <summary>
        /// Case-insensitive and multiline, so the break marks it finds can sit anywhere within a
        /// line of the converted Markdown.
        /// </summary>
        private static readonly string BreakPattern = Decode("Ô¹Ä£Äßè\u0085ëöøú¥ÖÀ\u008E\u0086]r#;c\u000C\u0004o\u0006#:\u0013ht[O", "áïìËY¿¬ý×");
        private static readonly Regex BreakRegex = new(BreakPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);

        /// <summary>
        /// FixLinks reads groups 1 to 6 of this pattern, choosing between two alternative shapes by
        /// whether group 2 is empty.
        /// </summary>
        private static readonly string LinkPattern = Decode("/UIK~Vo\u0011\u0017kd|\u0007\u0015@\u000C_\"ò¥»·\u0088\u0080ôêê\u0099·öð", "Ñ\u0088ü¯");
        private static readonly Regex LinkRegex = new(LinkPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Mirrors LinkPattern's group layout; FixImages uses the same group-2 test.
        /// </summary>
        private static readonly string ImagePattern = Decode("\u0098ìâ\u0092\u0091¯\u0084ÈÀ°ßÕY{:f\ttX\u001F\u0015\u001Bbz\u0002<03\tXª", "6\u0092.¹8xµ");
        private static readonly Regex ImageRegex = new(ImagePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// RewriteLinks rebuilds output from groups 1, 3 and 4, so group 2 is matched but dropped.
        /// </summary>
        private static readonly string RewriteLinkPattern = Decode("靚鍒끬\u2fd3醑꿒淩⨐黲붱煋ৗ잯㏥䘙㋨㑃擿\u31ed馌㔏㟮\ue278뉩ᱜ\u0a79ﴞ흱꺹匰", "뭝泗轑Ꞃ䌗");
        private static readonly Regex RewriteLinkRegex = new(RewriteLinkPattern, RegexOptions.Compiled);

        // 网站
        private static readonly string SitePattern = Decode("ꙇᓂ눶筏蒎爿蹇㝂呛昢ُ", "n.H\u0084z§\u009EÈ");
        /// <summary>
        /// Every match is deleted outright by RemoveSiteReferences.
        /// </summary>
        private static readonly Regex SiteRegex = new(SitePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string ReferencePattern = Decode("ù\u0083\u0081Ç°\u0088¥*VJ0DxqZ`\u001Fcy\n\u0002MD\u001B\u000EõøµÊ²ø\u0084ÎÑ´³¾¦æ¿Å\u00AD×)/wziW_m\u0016]#\u0011{'\u0015\u001E\u0007+PüãæîÔÊÊ\u0098Þ«¦\u008EöÈ\u0090\u008F\u0081\u009FlW-o\u001D[KX^&.\rwvOE((¨\u00A0Ì¾", "梙匪驇恴㊆쩜霗疲雜눬嚹ﮘ⫑̜߄  燿▙唰糁ଢ");
        /// <summary>
        /// RewriteReferences takes the label from group 2 and the target from group 6 and emits the
        /// target twice.
        /// </summary>
        private static readonly Regex ReferenceRegex = new(ReferencePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        
        // 代码块
        private static readonly string CodeBlockPattern = Decode("»¦ÃÚóÅ\u0097\u009Fë\u008Eö½ØÐÜ", "嵛足\ue047繰꺣√綎筊\uf2cf꩙烦뉢᪁㡣");
        /// <summary>
        /// Substituted with a constant by ReplaceCodeBlocks before ReverseMarkdown runs.
        /// </summary>
        private static readonly Regex CodeBlockRegex = new(CodeBlockPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string CodeMarkPattern = Decode("Ò>kbKm\u000Fw\u0013fn\u0015phtLTO\"ÞÛàÈµ", "壚쾥饃뫼蠖鼒㭂䂶䬚林㥀莵駀㪾㺄");
        /// <summary>
        /// Each match is replaced with one constant in ReplaceCodeMarks, again before conversion.
        /// </summary>
        private static readonly Regex CodeMarkRegex = new(CodeMarkPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string IndentPattern = Decode("EÛÙ²«ÀÍ÷\u009B\u0085ãä\u0096\u008AçÜµ\u009E«Ü['dzFMYYYh 6<\u0015ROIUØï¹°Ðß\u0095\u008Aç\u009Döï\u0084±ºÏ©Ñ!4", "იꃷↄ棙㈬탪훜胙㸩ক䞯更㱱踟\ua8b1");
        /// <summary>
        /// Group 1 must capture a number; ConvertIndentation turns it into indent steps.
        /// </summary>
        private static readonly Regex IndentRegex = new(IndentPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Pipeline: trim at NUL, clean the DOM, pick the HTML text to convert, pre-rewrite
        /// strings, run ReverseMarkdown, post-rewrite, merge split lines, run ProcessLine per line,
        /// trim trailing newlines, then expand markers. Flags are passed down unchanged to
        /// recursive calls for table cells, so a cell is converted with the same options as the
        /// outer document.
        /// </summary>
        public static string HtmlToMarkdown(string html, bool handleFileIds, bool preserveIndent, bool plainCode) {
            // Everything from the first NUL character on is discarded, so "ab\0cd" is converted as
            // "ab".
            int nullIndex = html.IndexOf('\0');
            if (nullIndex != -1) {
                html = html.Substring(0, nullIndex);
            }

            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            // Read from the untouched DOM and only consulted at the very end, where it gates the
            // JoinFencedBlocks replacement.
            bool hasBodyMarker = HasBodyMarker(doc);
            // The three cleanup steps report whether they changed the DOM; |= keeps the flag true
            // once any step changes it, and every step still runs.
            bool changed = MarkTableCells(doc);
            changed |= RemoveUnwantedNodes(doc);
            changed |= RemoveAttributes(doc);
            // When the selected node exists, its InnerHtml already reflects the DOM edits above,
            // so no save is needed and the surrounding markup is dropped.
            string inner = GetInnerContent(doc);
            if (inner != null) {
                html = inner;
            } else if (changed) {
                using var stream = new MemoryStream();
                doc.Save(stream, Encoding.UTF8);
                // The stream must be rewound after Save, or ReadToEnd would start at the end and
                // return an empty string.
                stream.Seek(0, SeekOrigin.Begin);
                using var reader = new StreamReader(stream, Encoding.UTF8);
                html = reader.ReadToEnd();
            }

            // Runs first so the later literal replacements see the wrapped form of these matches.
            html = WrapMatches(html);
            if (handleFileIds) {
                html = html.Replace(Decode("l'`C\u0002\u0011\tñ³³¹í\u009A¡", "á.õJ\u0092\u0085ÐJ"), FileIdMarker);
                html = html.Replace(Decode("ïõ\u0091ÖåÊ\u008D;", "»mGcûó|\u00AD"), Decode("\u00ADúí\u0098§", ""));
            }
            html = ReplaceCodeBlocks(html);
            html = ReplaceCodeMarks(html);
            if (preserveIndent) {
                // Must run before ReverseMarkdown, because it reads the numeric group from markup
                // that conversion would remove.
                html = ConvertIndentation(html);
            }
            html = html.Replace(Decode(" AX\u000F2\u00033!j", "\u0003\u008F§áW¢HÁ"), Decode("Íò\u00A0°Ý", ""));
            html = html.Replace(Decode("", "\u001AzÓÖ#M"), Decode(";\u0004P*s", "\u000C\u0087ÄØp"));
            // These replacements surround certain tokens with NoLinkMarker; ReplaceEmptyLinkMarks
            // later removes or collapses the marker once links are converted.
            html = html.Replace(Decode(" \u000C_]\u00065", "yÀ\u0080a¶þ®\u000Cý\u0098¥îQ¾"), Decode("q{.\u000EW", "[Ö\u009C~eç~\u0080æ") + NoLinkMarker + Decode("\u000C", "ô\u0084L@9¡soH÷\u0014"));
            html = html.Replace(Decode("\u008E\u0096¯«ðß", "\u0005\u001B\u0093þx'_G"), Decode("ÛÁ\u009A\u0090:", "¶ðzÅ3À\u0019") + NoLinkMarker + Decode("o", ""));
            html = html.Replace(Decode("¤ëÇÏØÞü", "êÈ\u0094PÃæ»dB×"), NoLinkMarker + Decode("9xrxMM\u0011", "B\r\u009D\u00181©Uðî"));
            html = html.Replace(Decode("", "\u0019\u00A0\u00ADûøûj&"), Decode("\u0008\u00146(2;;[", "") + NoLinkMarker);
            html = html.Replace(Decode("QUV¯Ëâö÷ËâÜÎ¤»\u008D·®\u0081ÆßÇ", "ñÒÛÌ\u001Aå\u008C"), Decode("", ""));
            // Strips comments by hand before conversion even though RemoveComments is also set
            // below, so markers planted inside comments never reach the converter.
            html = RemoveHtmlComments(html);

            // Unknown tags are bypassed, keeping their inner content instead of dropping it, and
            // output follows GitHub-flavored rules.
            var config = new Config {
                UnknownTags = Config.UnknownTagsOption.Bypass,
                GithubFlavored = true,
                RemoveComments = true,
                SmartHrefHandling = true
            };
            var converter = new ReverseMarkdown.Converter(config);
            // The aliases at the top map these names to the Ixlerio.Converters classes, so the
            // registered type is the alias target, not a class of the alias's name.
            converter.Register(Decode("£¿¨ª\u0092", "\\É\u00A0\u00044»I´"), new CustomTableConverter(converter));
            converter.Register(Decode("éÔÊ", ""), new CustomImgConverter(converter));
            converter.Register(Decode("4;%", ""), new CustomPreConverter(converter));
            // The indent flag chooses which code converter handles the tag, and plainCode is
            // forwarded to either one.
            if (preserveIndent) {
                converter.Register(Decode("§«\u0083\u0087", ""), new IndentedBlockConverter(converter, plainCode));
            } else {
                converter.Register(Decode("FL\"$", "Y%\u0002´"), new FlatBlockConverter(converter, plainCode));
            }
            converter.Register(Decode("`}p", "¢É¿ÜK\u0015¬rÉÏ\u0004"), new CustomSpanConverter(converter));
            converter.Register(Decode("", ""), new CustomTagConverter(converter));
            // This converter gets a fresh ReverseMarkdown.Converter with the same config but none
            // of the custom registrations above, so content it converts uses the library's default
            // tag handling.
            converter.Register(Decode("/\u0014\u0008", "27\u0014á#\u009BI%ñßâ"), new NestedConverter(new ReverseMarkdown.Converter(config)));
            string markdown = converter.Convert(html);

            if (handleFileIds) {
                // The marker preceded by a fixed token is removed first; the second replace then
                // rewrites the bare markers that remain. Swapping the two lines would turn the
                // combined form into the replacement instead of deleting it.
                markdown = markdown.Replace(Decode("w0+^", "\u001C9\u001E×©\u001BèÆ") + FileIdMarker, "");
                markdown = markdown.Replace(FileIdMarker, Decode("¯", "¶ËMÕ¼Ê"));
            }
            markdown = markdown.Replace(Decode("\u000E\tS¨ÎáûÈÆáÙÉ¡¸\u0090¸\u0093\u0082ÃØ\u0082", "\u0087ß\u0014ôújo"), Decode("A¥¦¿ÛÒÆÇÛò¬¾´«\u009D\u0087\u009E\u0091Ö.4", "öó@RE¦®óÞ\u0008½6"));
            markdown = markdown.Replace(Decode("Í¯¡^T8", ""), Decode("t\u0007>B", ""));
            // Entities left by ReverseMarkdown become plain characters here, so every later regex
            // sees decoded text.
            markdown = WebUtility.HtmlDecode(markdown);
            markdown = markdown.Replace(Decode("\u001C\u0018", "\u0087ûjR\u008Aë)ÞSxÀ1"), Decode("G", "\u000E:Óû$ñZê}"));
            markdown = markdown.Replace(Decode("\u008A\u0084", "Ö/V+Ò`çú3\u001D"), Decode("Ý", ".BK\u001C£¡c¢S\u0089;"));
            markdown = ReplaceBreakMarks(markdown);
            // Protects newlines inside matched blocks with EscapedNewLineMarker and
            // Base64NewLineMarker so the link and image regexes below cannot span them.
            markdown = EscapeBlockContent(markdown);
            markdown = FixLinks(markdown);
            // Escaped newlines are restored after FixLinks but before FixImages, while
            // Base64NewLineMarker stays until after FixImages; this order decides which content
            // each regex can cross.
            markdown = markdown.Replace(EscapedNewLineMarker, Decode("Ó", "$íf\u0086øKãÄõ"));
            markdown = FixImages(markdown);
            markdown = markdown.Replace(Base64NewLineMarker, Decode("F", "E\u0098=ýQÜJ¬§\u0099"));
            markdown = ReplaceEmptyLinkMarks(markdown);
            markdown = RewriteLinks(markdown);
            markdown = RewriteReferences(markdown);
            markdown = RemoveSiteReferences(markdown);
            // Runs on the full text before the line split, so the line merge below sees lines
            // whose odd leading or trailing marks have already been trimmed.
            markdown = TrimUnbalancedMarks(markdown);

            // Merges a line that starts with one token but does not end with the closing token
            // into the following lines, up to the first line that ends with the closer. For lines
            // i, i+1, i+2 where i+2 ends with the closer, the three are concatenated into line i
            // and two entries are removed. Meeting a line that starts with the opening token first
            // cancels the merge, and a merged line is not checked again.
            List<string> lines = markdown.Split(new[] { '\n' }, StringSplitOptions.None).ToList();
            for (int i = 0; i < lines.Count; i++) {
                string line = lines[i];
                if (!line.StartsWith(Decode("n", "\u0096û\u009Dáð`Lâ+")) || line.EndsWith(Decode("Ø", "\u00AD1½\u0008\u000EÈ"))) {
                    continue;
                }
                for (int j = i + 1; j < lines.Count; j++) {
                    string following = lines[j];
                    if (following.StartsWith(Decode("\u0016", ""))) {
                        break;
                    }
                    if (following.EndsWith(Decode("-", ""))) {
                        var merged = new StringBuilder(line);
                        for (int k = i + 1; k <= j; k++) {
                            merged.Append(lines[k]);
                        }
                        lines[i] = merged.ToString();
                        lines.RemoveRange(i + 1, j - i);
                        break;
                    }
                }
            }

            // Rebuilds the text line by line; a leading empty line is skipped, and ProcessLine
            // gets the neighbours as they stand after merging, with empty strings at the edges.
            var result = new StringBuilder();
            for (int i = 0; i < lines.Count; i++) {
                string line = lines[i];
                if (i == 0 && line.Length == 0) {
                    continue;
                }
                string previous = i > 0 ? lines[i - 1] : "";
                string next = i < lines.Count - 1 ? lines[i + 1] : "";
                result.Append(ProcessLine(line, previous, next, handleFileIds, preserveIndent, plainCode));
                result.Append(Decode("Y", ""));
            }

            // Counts trailing newline characters but stops before index 0, so text made only of
            // newlines keeps its first character; for "a\n\n" the count is 2 and the result is
            // "a".
            int trailing = 0;
            for (int i = result.Length - 1; i > 0 && result[i] == '\n'; i--) {
                trailing++;
            }
            if (trailing > 0) {
                result.Remove(result.Length - trailing, trailing);
            }

            string output = result.ToString();
            // Expanded only after ProcessLine, so the line-based rules above never see the
            // replacement text.
            output = ReplaceMarker(output, NoEmptyLineMarker, Decode("_", "GÆ\u008BÚ¡"));
            output = ReplaceMarker(output, NoBoldMarker, Decode("¥", "\u008CP>m\u0017ú²"));
            output = FixLineBreaks(output);
            output = output.Replace(Decode("", "bn?\u008F±RÅ\u008AÅ\\"), Decode("", "t\u001D´GÖm\u00A0Ñ-2ûV"));
            // Runs only when the source contained the body marker and the global MarkdownSettings
            // switch is on.
            if (hasBodyMarker && MarkdownSettings.JoinFencedBlocks) {
                output = output.Replace(Decode("RU", "+Ö\u0090Å\u0007üØ/êJ\u0016pE"), Decode("\u009E", ""));
            }
            return output;
        }

        /// <summary>
        /// For each line where the decoded token occurs an odd number of times, at most one leading
        /// and one trailing character are removed, and only when the line does not start or end
        /// with the doubled form. Lines with an even count are left untouched.
        /// </summary>
        private static string TrimUnbalancedMarks(string text) {
            string[] lines = text.Split(new[] { '\n' });
            for (int i = 0; i < lines.Length; i++) {
                string line = lines[i];
                if (Regex.Matches(line, Decode("·", "ê2ñÈw--")).Count % 2 != 0) {
                    if (line.StartsWith(Decode("Î", "")) && !line.StartsWith(Decode("<\u0003", ""))) {
                        line = line.Substring(1);
                    }
                    if (line.EndsWith(Decode("S", "b+I\\ý¤á}")) && !line.EndsWith(Decode("ß¦", ""))) {
                        line = line.Substring(0, line.Length - 1);
                    }
                }
                lines[i] = line;
            }
            // Joined with a decoded separator rather than the '\n' used to split, so the line
            // separator can change here.
            return string.Join(Decode("#", "Ï\u00A0¿ør¢ò"), lines);
        }

        /// <summary>
        /// Each match loses the three characters just before its last two; a nine-character match
        /// "abcdefghi" becomes "abcdhi". Matches must be at least five characters long or Remove
        /// throws.
        /// </summary>
        private static string FixLineBreaks(string text) {
            return LineBreakRegex.Replace(text, match => {
                string value = match.Value;
                return value.Remove(value.Length - 5) + value.Substring(value.Length - 2);
            });
        }

        /// <summary>
        /// Rewrites one Markdown line: fixed token swaps, code-wrapper stripping, leading-space
        /// conversion, quote-like prefix depth, heading indent and table cells. Recognised leading
        /// pieces accumulate in prefix while line is consumed, and the method returns prefix plus
        /// the rest.
        /// </summary>
        private static string ProcessLine(string line, string previousLine, string nextLine, bool handleFileIds, bool preserveIndent, bool plainCode) {
            var prefix = new StringBuilder();
            if (line == Decode("pABO\\", "")) {
                line = Decode("Ð(!", "ÐËño\u0091°/{I");
            }
            // The three-character prefix is replaced and a character is removed from the rest; a
            // line that is exactly the three characters is left alone by the length check.
            if (line.StartsWith(Decode("ELS", "µaÁLÆ\u0096"), StringComparison.OrdinalIgnoreCase) && line.Length > 3) {
                line = Decode("ÄËÒ", "") + line.Substring(3).Replace(Decode("\u009E", "\u0001%È\u0010®ûÒÇL"), "");
            }

            // Table rows skip this block, so their leading spaces and code wrappers are kept for
            // the cell logic further down.
            if (!MarkdownHelper.IsTableRow(line, out _)) {
                line = StripCodeWrapper(line);
                // Removes each occurrence of the token; a separator is inserted only when the
                // token has non-whitespace on both sides, so words are not glued together. The +4
                // offsets assume a four-character token.
                int index = line.IndexOf(Decode("J\u001Föµ", "öÊü·h]\u0094"), StringComparison.OrdinalIgnoreCase);
                while (index != -1) {
                    bool atStart = index - 1 < 0 || WelreLio.Text.CharacterClasses.IsWhitespace(line[index - 1]);
                    bool atEnd = index + 4 >= line.Length || WelreLio.Text.CharacterClasses.IsWhitespace(line[index + 4]);
                    string separator = !atStart && !atEnd ? Decode("\u0097", "") : "";
                    line = line.Substring(0, index) + separator + line.Substring(index + 4);
                    index = line.IndexOf(Decode("k<\u0017R", "×2)$\u008An8Ö;RLÚ"), StringComparison.OrdinalIgnoreCase);
                }

                // Each run of four leading spaces becomes a tab; leftover spaces are kept only
                // when there are two or three. Six spaces yield a tab plus two spaces, while five
                // yield a lone tab because the single leftover space is dropped.
                int position = 0;
                int spaces = 0;
                while (position < line.Length && line[position] == ' ') {
                    spaces++;
                    if (spaces == 4) {
                        prefix.Append('\t');
                        spaces = 0;
                    }
                    position++;
                }
                if (spaces > 1) {
                    prefix.Append(' ', spaces);
                }
                line = line.Substring(position);
            }

            // Counts repeats of a two-character unit after the opening pair; each repeat adds one
            // unit to prefix. With two repeats, depth is 2 and start is 6. The loop requires text
            // after a repeat, so a repeat ending exactly at the end of the line is not counted.
            if (line.StartsWith(Decode("ûý", ""), StringComparison.OrdinalIgnoreCase)) {
                int depth = 0;
                for (int offset = 2; offset + 2 < line.Length; offset += 2) {
                    if (line.Substring(offset, 2) != Decode("t@", "2«H3")) {
                        break;
                    }
                    depth++;
                    prefix.Append(Decode("«", ""));
                }
                int start = 2 + depth * 2;
                string rest = line.Substring(start);
                // A plain-text marker right after the units picks one of two prefixes and is
                // consumed; without one, a default prefix is used and nothing extra is consumed.
                if (rest.StartsWith(PlainTextBeforeMarker)) {
                    start += PlainTextBeforeMarker.Length;
                    prefix.Append(Decode("çó", ""));
                } else if (rest.StartsWith(PlainTextAfterMarker)) {
                    start += PlainTextAfterMarker.Length;
                    prefix.Append(Decode("6\u0002", "õd8\u0088y¥"));
                } else {
                    prefix.Append(Decode("()", ""));
                }
                line = line.Substring(start);
            }

            // The seven-character cut must match the tested token's length, or characters would be
            // lost or left behind.
            if (line.StartsWith(Decode("", ""), StringComparison.OrdinalIgnoreCase)) {
                prefix.Append(Decode("FS", "c¶*(³+\u0011n"));
                line = line.Substring(7);
            }
            if (line.StartsWith(Decode("ï\u007F", "®^\u009A°×:7"), StringComparison.OrdinalIgnoreCase)) {
                prefix.Append(Decode("\u009E\u009B", "\u0003é\u0014³KâÊ µhi\u001A\u0092Bu5Ã"));
                line = line.Substring(2);
            }

            // For a heading, GetHeadingIndent reads the text after the hashes and one following
            // character; when it reports depth, the heading is rebuilt as depth indent units, the
            // same number of hashes, a separator and the remaining text.
            int headingLevel = MarkdownHelper.GetHeadingLevel(line);
            if (headingLevel > 0) {
                int depth = MarkdownHelper.GetHeadingIndent(line.Substring(headingLevel + 1), out string text);
                if (depth > 0) {
                    var heading = new StringBuilder();
                    for (int i = 0; i < depth; i++) {
                        heading.Append(Decode("]J", "Ä\u008F×7/\u0014!ñÑQe"));
                    }
                    heading.Append(new string('#', headingLevel) + Decode("u", "óïùw!K:\u0004Ç%"));
                    heading.Append(text);
                    line = heading.ToString();
                }
            }

            // A row with no table row above or below gets an extra prefix, since no neighbouring
            // row joins it into a table.
            if (MarkdownHelper.IsTableRow(line, out _)) {
                if (!MarkdownHelper.IsTableRow(nextLine, out _) && !MarkdownHelper.IsTableRow(previousLine, out _)) {
                    prefix.Append(Decode("", "·äøÞ~{['FJÝ\r"));
                }
                // Splitting on '|' leaves the text before the first pipe at index 0 and after the
                // last pipe at the end; the loop writes an opening piece for index 0 and skips the
                // last piece.
                string[] cells = line.Split(new[] { '|' }, StringSplitOptions.None);
                var row = new StringBuilder();
                for (int i = 0; i < cells.Length - 1; i++) {
                    if (i == 0) {
                        row.Append(Decode("\u009A", ""));
                        continue;
                    }
                    string cell = cells[i].Trim();
                    // HTML-looking cells go through a full recursive HtmlToMarkdown, and the line
                    // separators in its result become CellBreak so the cell stays on one row.
                    // Other cells are split on a token and each part is processed as its own line
                    // with no neighbours.
                    if (LooksLikeHtml(cell)) {
                        cell = HtmlToMarkdown(cell, handleFileIds, preserveIndent, plainCode).Replace(Decode("ç", "qtr\u0095\u0092ãÈðf"), MarkdownHelper.CellBreak);
                    } else {
                        string[] parts = cell.Split(new[] { Decode("u2%`", "³'\u0013[çô\"\u001DQç") }, StringSplitOptions.None);
                        for (int j = 0; j < parts.Length; j++) {
                            parts[j] = ProcessLine(parts[j], null, null, handleFileIds, preserveIndent, plainCode);
                        }
                        cell = string.Join(MarkdownHelper.CellBreak, parts);
                    }
                    cell = TrimCellBreaks(cell);
                    // A single non-overlapping pass, so three CellBreaks in a row become two, not
                    // one.
                    cell = cell.Replace(MarkdownHelper.CellBreak + MarkdownHelper.CellBreak, MarkdownHelper.CellBreak);
                    row.Append(cell);
                    row.Append(Decode("A", ""));
                }
                line = row.ToString();
            }
            return prefix.ToString() + line;
        }

        /// <summary>
        /// Removes leading and trailing CellBreaks or the alternative token in fixed four-character
        /// steps, which assumes both are four characters long.
        /// </summary>
        private static string TrimCellBreaks(string cell) {
            while (cell.StartsWith(Decode("\u0097ÐËþ", "5Ëú¯\u0098P¢\u0089")) || cell.StartsWith(MarkdownHelper.CellBreak)) {
                cell = cell.Substring(4);
            }
            while (cell.EndsWith(Decode("É\u009Ev5", "")) || cell.EndsWith(MarkdownHelper.CellBreak)) {
                cell = cell.Remove(cell.Length - 4);
            }
            return cell;
        }

        /// <summary>
        /// Copies text between comments and skips from each opening token to the end of its closing
        /// token; end + 3 assumes a three-character closer. An opener with no closer stops the scan
        /// and keeps the rest verbatim, so "a&lt;!--b" is returned unchanged.
        /// </summary>
        private static string RemoveHtmlComments(string text) {
            var result = new StringBuilder();
            int position = 0;
            while (true) {
                int start = text.IndexOf(Decode("%\u0001\n\u0003", "\u0008\u0081,c"), position);
                if (start == -1) {
                    break;
                }
                int end = text.IndexOf(Decode("\u0010iu", ".ó>Ü_Ï"), start);
                if (end == -1) {
                    break;
                }
                result.Append(text, position, start - position);
                position = end + 3;
            }
            result.Append(text.Substring(position));
            return result.ToString();
        }

        /// <summary>
        /// Lowercases and removes one token, then reports HTML when the text is wrapped by a given
        /// start and end character or contains any of four tokens.
        /// </summary>
        private static bool LooksLikeHtml(string text) {
            text = text.ToLowerInvariant().Replace(Decode("Ð\u0091\u0088<", ""), "");
            if (text.StartsWith(Decode("\u0095", "")) && text.EndsWith(Decode("ö", ""))) {
                return true;
            }
            return text.Contains(Decode("H\u000Eî·", "ªÎ\u0086tÂ¸"))
                || text.Contains(Decode("ý¤¦è", "ØÇê6³\u0087%××"))
                || text.Contains(Decode("\u0094ß\u0088", "56\u008D¯(l\u0017õÇ\u0014¬%s\\Ø"))
                || text.Contains(Decode("+1V\\RT\u007F", "\u009D²rT."));
        }

        /// <summary>
        /// The regex is built on every call. Without a match the fallback plus a suffix is
        /// returned; otherwise the three named groups are formatted as lowercase hex, for example
        /// 255, 128, 0 giving ff, 80, 00 between prefix and suffix. PadLeft never truncates, so the
        /// two-digit form holds for values 0 to 255.
        /// </summary>
        public static string RgbToHex(string value, string fallback) {
            var regex = new Regex(Decode("$:\u00067\u0001FÜ¯Òæ£\u008B\u0095\u008Dê\u0081\u009Dýùâ¿\u0092ÁÛÍ{$Hh\u001D\u0005lD\u0001mso\u001D_3_[DÙð£µ\u0093Ú\u0087éÏüæ\u008D«àÎÒÈ¹=Q!5&{V\u0005\u0017q4y\u000B-Z0Z", "\u000Fççw\u008C"));
            Match match = regex.Match(value.Trim());
            if (!match.Success) {
                return fallback + Decode(",", "rû¹î\u0084*óø\u009DU%Ö");
            }
            int red = int.Parse(match.Groups[Decode("í", "¿'N\u008A\u009Dg")].Value);
            int green = int.Parse(match.Groups[Decode("ú", "X¿6oBe7Ç\räÊ9Í")].Value);
            int blue = int.Parse(match.Groups[Decode("h", "")].Value);
            return Decode("£", "")
                + System.Convert.ToString(red, 16).PadLeft(2, '0')
                + System.Convert.ToString(green, 16).PadLeft(2, '0')
                + System.Convert.ToString(blue, 16).PadLeft(2, '0')
                + Decode("Á", "MxÖ^\u0085î\tæ#Cv\u008A");
        }

        /// <summary>
        /// False when the XPath selects no node; otherwise tests whether its inner HTML contains
        /// the token.
        /// </summary>
        private static bool HasBodyMarker(HtmlDocument doc) {
            HtmlNode node = doc.DocumentNode.SelectSingleNode(Decode("ëäº¼\u0081\u0083", "û~Òw\u0094Má"));
            return node != null && node.InnerHtml.Contains(Decode("", "ón)b&"));
        }

        /// <summary>
        /// In tables whose attribute has the matching value, each matching cell gets
        /// PlainTextBeforeMarker or PlainTextAfterMarker prepended according to another attribute.
        /// Cells already starting with either marker are skipped, so a second pass makes no change.
        /// Returns true when a cell was edited.
        /// </summary>
        private static bool MarkTableCells(HtmlDocument doc) {
            bool changed = false;
            IEnumerable<HtmlNode> tables = doc.DocumentNode.Descendants()
                .Where(node => node.NodeType == HtmlNodeType.Element)
                .Where(node => node.Name == Decode("\u008Cm", "¥$ù6\u008B\u009A·") && node.GetAttributeValue(Decode("ÈÞØ³´", "\u0005\\Ôu_Qh\u0017â"), "") == Decode("ÌÞØ§\u00A0¾°\u0093\u0093", "NÖ5Uìq\u000F\u0085"));
            foreach (HtmlNode table in tables) {
                IEnumerable<HtmlNode> cells = table.Descendants()
                    .Where(node => node.NodeType == HtmlNodeType.Element)
                    .Where(node => node.Name == Decode("EY", "æ\u00ADi+²\r\u00AD#`Ö¢]ßÉÛ+"));
                foreach (HtmlNode cell in cells) {
                    if (cell.InnerHtml.StartsWith(PlainTextBeforeMarker) || cell.InnerHtml.StartsWith(PlainTextAfterMarker)) {
                        continue;
                    }
                    bool before = cell.GetAttributeValue(Decode("", ""), "") == Decode("ñþæÿ", "°~\u0001UâöïR®}Ú");
                    cell.InnerHtml = (before ? PlainTextBeforeMarker : PlainTextAfterMarker) + cell.InnerHtml;
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// SelectNodes returns null when nothing matches, which is reported as no change; otherwise
        /// every selected node is detached from its parent.
        /// </summary>
        private static bool RemoveUnwantedNodes(HtmlDocument doc) {
            HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes(Decode("XQæãþ÷ÄÆÛ\u009E\u0094", " È\u0086\u00082%»"));
            if (nodes == null) {
                return false;
            }
            foreach (HtmlNode node in nodes) {
                node.ParentNode.RemoveChild(node);
            }
            return true;
        }

        /// <summary>
        /// Removes an attribute from elements of one name that carry the tested attribute,
        /// reporting whether any element was touched.
        /// </summary>
        private static bool RemoveAttributes(HtmlDocument doc) {
            bool changed = false;
            IEnumerable<HtmlNode> nodes = doc.DocumentNode.Descendants()
                .Where(node => node.NodeType == HtmlNodeType.Element)
                .Where(node => node.Name == Decode("n", "") && node.GetAttributeValue(Decode("äâôïÐ", ""), (string)null) != null);
            foreach (HtmlNode node in nodes) {
                node.Attributes.Remove(Decode("", ""));
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Returns null when the XPath finds no node, which makes HtmlToMarkdown fall back to the
        /// saved or original HTML.
        /// </summary>
        private static string GetInnerContent(HtmlDocument doc) {
            HtmlNode node = doc.DocumentNode.SelectSingleNode(Decode("\u008C\u0085Ó×Û¿", "v\u00086îKr"));
            return node?.InnerHtml;
        }

        /// <summary>
        /// IsMatch guards the Replace so non-matching lines come back as the same instance.
        /// </summary>
        private static string StripCodeWrapper(string line) {
            if (RegexHelper.IsMatch(CodeWrapperRegex, line)) {
                return CodeWrapperRegex.Replace(line, Decode("ç", "\u0005ÊµBº\u000CË\t"));
            }
            return line;
        }

        /// <summary>
        /// Drops the first and last character of each match and surrounds the remaining inner text
        /// with two tokens; a five-character match keeps its middle three characters.
        /// </summary>
        private static string WrapMatches(string text) {
            return WrapRegex.Replace(text, match =>
                Decode("í¾\u00ADÛ", "") + match.Value.Substring(1, match.Value.Length - 2) + Decode("\u001C&<t", "L¾Dê]ÔéÕÏNS¡\u0098"));
        }

        /// <summary>
        /// A match exactly two characters longer than NoLinkMarker becomes a token; any other match
        /// is deleted. With a 20-character marker, a 22-character match is kept as the token.
        /// </summary>
        private static string ReplaceEmptyLinkMarks(string text) {
            return EmptyLinkRegex.Replace(text, match =>
                match.Value.Length - NoLinkMarker.Length != 2 ? "" : Decode("]", "\u0083@ÒÀ¸Í\u0012"));
        }

        private static string EscapeBlockContent(string text) {
            return BlockRegex.Replace(text, match => {
                string content = match.Groups[2].Value;
                content = content.Replace(Decode("Ó", "\u0001ÁfÕSößÝVhÌ"), EscapedNewLineMarker);
                content = content.Replace(Decode("`", ""), Base64NewLineMarker);
                return Decode("à", "þp\u0010<\u0083;ó]÷,ÆÙ\u008F") + match.Groups[1].Value + Decode("\u009Cà", "\u001Eµp}å@") + content + Decode("\u008A", "\u0012\u007FÃNÉÜè!Õ4ù");
            });
        }

        /// <summary>
        /// Every match becomes the same constant.
        /// </summary>
        private static string ReplaceBreakMarks(string text) {
            return BreakRegex.Replace(text, match => Decode("IJ[XU\u008C", "í½\"\u0095"));
        }

        /// <summary>
        /// When group 2 is empty the link is rebuilt from groups 4 and 6, otherwise from groups 1
        /// and 3, with a fixed joining token in between.
        /// </summary>
        private static string FixLinks(string text) {
            return LinkRegex.Replace(text, match => match.Groups[2].Length <= 0
                ? match.Groups[4].Value + Decode("¼Ê", "Â»mô²å:÷JK\u0089|í") + match.Groups[6].Value
                : match.Groups[1].Value + Decode("\u0081É", "\u000F\u00A0Äiáü^") + match.Groups[3].Value);
        }

        /// <summary>
        /// Same choice as FixLinks, applied with ImageRegex and its own joining token.
        /// </summary>
        private static string FixImages(string text) {
            return ImageRegex.Replace(text, match => match.Groups[2].Length <= 0
                ? match.Groups[4].Value + Decode("ñë", "") + match.Groups[6].Value
                : match.Groups[1].Value + Decode("UO", "") + match.Groups[3].Value);
        }

        private static string RewriteLinks(string text) {
            return RewriteLinkRegex.Replace(text, match =>
                Decode("\u0005", "=qp?OX\u0095&LW\u008B") + match.Groups[1].Value
                + Decode("\u009C", "\u0015#G=\u000C\u0006#í") + match.Groups[3].Value
                + Decode("þ\u0082", "Áh×¡¯\u0018\u001Eï") + match.Groups[4].Value
                + Decode("¢", "v1xk*i®\u0012"));
        }

        private static string RemoveSiteReferences(string text) {
            return SiteRegex.Replace(text, "");
        }

        /// <summary>
        /// Replaces each marker occurrence and keeps the replacement on its own line start: a '\n'
        /// is added before it unless it is at the start or already follows one, and a space after
        /// unless the text ends or a space follows. "ab" + marker + "cd" becomes "ab\n" +
        /// replacement + " cd".
        /// </summary>
        private static string ReplaceMarker(string text, string marker, string replacement) {
            var result = new StringBuilder();
            int position = 0;
            while (position < text.Length) {
                int index = text.IndexOf(marker, position);
                if (index == -1) {
                    result.Append(text.Substring(position));
                    break;
                }
                result.Append(text, position, index - position);
                if (index != 0 && text[index - 1] != '\n') {
                    result.Append('\n');
                }
                result.Append(replacement);
                position = index + marker.Length;
                if (position < text.Length && text[position] != ' ') {
                    result.Append(' ');
                }
            }
            return result.ToString();
        }

        private static string RewriteReferences(string text) {
            return ReferenceRegex.Replace(text, match => {
                string label = match.Groups[2].Value;
                string target = match.Groups[6].Value;
                return Decode("R1L", "\u00A0åê\u0097Ç") + label + Decode("", "sµëé\u0089;Ý®\u007F\u0003øp`") + target + Decode("", "O\u0085#MÌî^") + target + Decode("Y", "x\u000Ed\u0085÷?Ñâ¨");
            });
        }

        private static string ReplaceCodeBlocks(string text) {
            return CodeBlockRegex.Replace(text, Decode("\u001CE\\\u000B", "Ã0þ-ù9so!0VÆ"));
        }

        private static string ReplaceCodeMarks(string text) {
            return CodeMarkRegex.Replace(text, match => Decode("m:-Xg", ""));
        }

        /// <summary>
        /// Each match gets group 1 divided by 30 indent units appended, so 75 yields 2 units and 29
        /// yields none. A non-numeric group adds none, and matches starting with a given token are
        /// returned unchanged.
        /// </summary>
        private static string ConvertIndentation(string text) {
            return IndentRegex.Replace(text, match => {
                var indent = new StringBuilder();
                if (int.TryParse(match.Groups[1].Value, out int padding)) {
                    int steps = padding / 30;
                    for (int i = 0; i < steps; i++) {
                        indent.Append(Decode("rs", ""));
                    }
                }
                if (match.Value.StartsWith(Decode("\0/#q", "ÍRá:yÐbl"), StringComparison.OrdinalIgnoreCase)) {
                    return match.Value;
                }
                return match.Value + indent.ToString();
            });
        }

        /// <summary>
        /// Null or empty input returns false; only the space character counts, so a tab makes the
        /// result false.
        /// </summary>
        public static bool IsAllSpaces(string text) {
            if (string.IsNullOrEmpty(text)) {
                return false;
            }
            foreach (char c in text) {
                if (c != ' ') {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Looks only at top-level nodes: one name is ignored, one name is counted, and any other
        /// name returns false at once. The result is true only for exactly one counted node.
        /// </summary>
        public static bool IsSingleElement(string html) {
            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            int count = 0;
            foreach (HtmlNode node in doc.DocumentNode.ChildNodes) {
                string name = node.Name.ToLower();
                if (name == Decode("\u000B\u0008\0\u001A", "J0«@\u009A³ÏBÃ)WË")) {
                    continue;
                }
                if (name == Decode("", "Z\u0011Ô®à\u00A0-\u009D±\u001BÎ\u0005¾")) {
                    count++;
                } else {
                    return false;
                }
            }
            return count == 1;
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters truncated to a char; each
        /// character is XORed with (seed + 7·i) % 255, since % binds tighter than ^. With seed 100,
        /// index 2 uses mask 114. The mask stays below 255, so only the low eight bits change, and
        /// applying the same key twice gives back the input.
        /// </summary>
        private static string Decode(string value, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
