/*
 * Lists the terms the index holds for one field, keeps static strings, character sets and regular
 * expressions that are fixed once when the class is initialized, and decides whether sources,
 * attachments and calendar events need indexing. The term listing opens its own reader on the
 * shared directory for each call and closes it before returning. Each indexing check reduces its
 * input to an identifier and a modification time in ticks, then negates what HasRecentEntry
 * reports for that pair.
 */
using Lucene.Net.Index;
using Lucene.Net.Util;
using System;
using System.Collections.Generic;
using WelreLio._x_xxx__xx_xxx___.NumericPrecision;
namespace WelreLio.Search
{
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        /// <summary>
        /// Returns every term of the given field as text, or an empty list when the index has no
        /// fields or none with that name; the list is newly built on each call, so callers may
        /// change it freely.
        /// </summary>
        public List<string> GetTerms2(string fieldName)
        {
            var terms = new List<string>();
            // The reader is opened and disposed within this call, so it sees the index as of the
            // latest commit at that moment; writes not yet committed are missing, and opening
            // fails if the directory holds no index at all.
            using (var reader = DirectoryReader.Open(directory))
            {
                // MultiFields merges all segments into one view; each null-conditional step yields
                // a null enumerator instead of throwing when the index is empty or the field is
                // absent.
                var termsEnum = MultiFields.GetFields(reader)?.GetTerms(fieldName)?.GetEnumerator();

                if (termsEnum != null)
                {
                    BytesRef term = null;
                     // Next returns null once the enumeration ends; terms come in byte-sorted
                     // order, each once, and may include terms left only by deleted documents,
                     // since this view does not filter deletions.
                     while ((term = termsEnum.Next()) != null)
                     {
                        // Utf8ToString decodes the term's bytes as UTF-8 into a new string.
                        terms.Add(term.Utf8ToString());
                     }
                }
            }
            return terms;
        }

        /// <summary>
        /// Static, so one logger is shared by every instance of the searcher.
        /// </summary>
        private static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger logger = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.LogManager.GetLogger(DecodeString("\x00b4ðß¡Ü£ñÏÁ³û¸¾êÂ¼¨", "Oo©k\u0091\u0005¬&2ÏQw\u0086"));
        /// <summary>
        /// Static readonly initializers run in textual order when the type is first used; if any
        /// DecodeString call throws, the type fails to initialize and every later use of the class
        /// throws.
        /// </summary>
        private static readonly string TermFieldName = DecodeString("\u008A\u008E\u0095\u0096p|=sOK@[M(.&<", "ÓÚÁx\u008E\u008C\u0081mo}Õ[Ú");
        /// <summary>
        /// Built with the default string comparer, so lookups are ordinal and case-sensitive, and
        /// equal decoded entries collapse into one.
        /// </summary>
        private static readonly HashSet<string> stopWords = new HashSet<string>()
        {
        DecodeString("Þ", "ßr76«\u0090"),
        DecodeString("æà", "Â\u001AåÄÊÄ\"\u000B"),
        DecodeString("°¶»", "¦áð\x00a0\x00b1Ô®\x00b3"),
        DecodeString("Ð\x00c9ÎÍÛÀìã\x00e5\x00feÀÅæë", "\u00ADI>\u00AD6µ\u007Fô^CQÛ·"),
        DecodeString("¨£", "É¥¼\u009D5Ø¬"),
        DecodeString("åÿ", "é\r\u0015x×"),
        DecodeString("\\ ", "×£æÛJ\u0010\"\u0013"),
        DecodeString("VN6", "v+p\"~\u009Bl\u0094"),
        DecodeString("ùÛ", "ìù?'=Ï)¯½÷²0Øà"),
        DecodeString("\u0092\u0094q", "\x0099À?À\u00885Õïåå\x00f8äñó®Í¾"),
        DecodeString("ïë", "\t\u0090öõÙ5Cm´'\""),
        DecodeString("\t\t", "Á¾þ\x008eÙ¹éÂ³\x0084Ìñ\u009d\x0086ñË\x008bÆïêÞ"),
        DecodeString("ÌÂÇÕ", "\u0007\u0007£ó´¡"),
        DecodeString("!<", "ÙåÓ³ñÚ­ü¹¿Í"),
        DecodeString("\u0080\u0084", "Ô÷àÊ§®Ñð¹Ð¬ÁÝ¼ÕÍõ¥ä¾"),
        DecodeString("\u0082\u009C", "2,#k:C\u0085"),
        DecodeString("7\u000F\u0013", "éd\u0081\u0089`Cý"),
        DecodeString("EW", "Û²º³Ú\x00bfÙä´ý}á©"),
        DecodeString("WQ", "§\u009BÊ*TO^|ÏV\u008Adû·"),
        DecodeString("\u0092w", "nù´àî\u00ADçÐìB\u007F\u0084b"),
        DecodeString(":%46", "þ/m\u00AD'"),
        DecodeString("2ã\u001cý\x005ô\x0087\"ÙI", "¸á~Åô\u0012õ\u0011\u00ADº,"),
        DecodeString("èËÏ", "AÛ¼ÂGw0Ý\u009C`"),
        DecodeString("_Z\\)5", "ÍÈÑê¸¢·°äº³\x008e÷ÒÛ Ï"),
        DecodeString("SFPR", "\u000EuÊØ\u009B\u00A0Ê¹"),
        DecodeString("º½¹\u0091\u008F", "ÒãÈàíîÕÚ±"),
        DecodeString("ÓÆÐÏ¦", "\u0089Ä9 G¹ÕyÉ"),
        DecodeString("ÞÙÝÆ", "Îà\u0091i¿éî½u\u0098"),
        DecodeString("J-% ", "\u001CR(§Ð(Zæl\u0001"),
        DecodeString("zz", "îíÐìÕÜÕãáïö½÷"),
        DecodeString("\u0001\u001C÷", "­²Û«¾º©ÌÒÓ"),
        DecodeString("lKE\\", "e\u0015j672&æ2\u0017PS\u0086!"),
        DecodeString("!4\u0010\u0003", "Uã3éà\u009B*E\\±")
        };
        /// <summary>
        /// Holds 22 single characters that have syntactic meaning in Lucene's classic query syntax;
        /// since entries are single characters, a lookup matches '&amp;' or '|' alone as well as
        /// when doubled.
        /// </summary>
        private static readonly HashSet<char> LuceneSpecialChars = new HashSet<char>()
        {
         '+', '-', '&', '|', '!', '(', ')', '{', '}', '[', ']', '^', '~', '*', '?', ':', '"', '\\', '/', '=', '<', '>'
        };
        /// <summary>
        /// Like the stop-word set, comparison here is ordinal and case-sensitive.
        /// </summary>
        private static readonly HashSet<string> ExcludedTerms = new HashSet<string>()
        {
        DecodeString("\u0093\u0097¤", "Ããû/\u0093Á\u000F®GØp"),
        DecodeString("#!", "1Øùh\u0014\u000C\u0083ùï¿"),
        DecodeString("\u009A\u0094¶", "É\u00175¾ù©2")
        };
        /// <summary>
        /// Unlike the neighbouring pattern, this field is not readonly, so any code in the class
        /// may replace it; Compiled trades a slower first construction for faster matching.
        /// </summary>
        private static System.Text.RegularExpressions.Regex TokenPattern = new System.Text.RegularExpressions.Regex(DecodeString("\u0019m\u0015\u0013-<*$!©ÂÖ¤", "\u0016rÂùÑõ\u0088"), System.Text.RegularExpressions.RegexOptions.Compiled);
        private static readonly System.Text.RegularExpressions.Regex SplitPattern = new System.Text.RegularExpressions.Regex(DecodeString("µâÞÇÓ¶ÄÊÑÝÖÆ¥ÐÛÎÌ", "\u0093åacDoWûiûõ"), System.Text.RegularExpressions.RegexOptions.Compiled);
        private static readonly string DocumentIdField = DecodeString("\x007f¾¼Î²Ì½ªÊ¦ÄÓ¿Ø³ÄÐ¹â®°¬¶³Ää©¾¹½¸îµÉµÌ´Á", "àìÑâçãÉáÛÖÎÀîûÖëÀè¼ÝôÑ©êþ");
        private static readonly string DateFieldName = DecodeString("zmGDZM+:957\t\u0005\u0007\u0003", "ó÷û²¦å÷\x009bÇ×Î¢ò¤£Í¡Ä¼è¬¹½õ¨ÞàýÊêôê¹¯¹ÅêÏýë©úÊ¶¶92");
        private static readonly string idFieldName = DecodeString("¬¨", "¸úØ¹¸æ¡Ï\x0087Ûá·¼¾û§ÚÑ¬ÛÑïÖÎÐã\x008fÞÁÐÂè£ÎÏç£žÜ¹îð×úØá¶\x00ceë´");
        private static readonly string FieldPrefix = DecodeString("äðõú", "\u0018£þÏ¨³ýáÕ1Kò");
        private static readonly string FieldSuffix = DecodeString("ØÐÏÑ§\u00A0±", "\u0091#Ç.\u007F(Vß");
        private static readonly string DescriptionFieldName = DecodeString("\u0098\u009ChiztH\\FWQ-8?", "\u0013bO2\u000BB\u009A");
        /// <summary>
        /// The only public field in this group, so code outside the class can read it.
        /// </summary>
        public static readonly string DefaultSeparator = DecodeString("¼·\x00b5Ä»©£ªÏ\x00ac¢°r¿Ç×\x009cûÈØÕÉÓåÎâÒùß®®-à··²Ú\x00a1æÃÖ¥óÔé¯ÔÛðËýÀ³­", "\u008A\u0087Cï\n¼Z$");
        private static readonly string EscapeMarker = DecodeString("uÆÃÆÅâÍâ¥âåÎÌ¿\x007fÇÂÀÁµÅÍÒâ«ÊÐÍ¿©ÉÀÀÏÖÌÈÔíØÐÎÔÙÑÏæÌÄ®æÜÆõªÕÒÇÏé", "?v\u0008\u00887¶£");
        private static readonly string TermBoundary = DecodeString("FÄ¥ØÁãÖáöåëÕö°¦ü}ÎÉìîÉÊÊèí¨Ôô¨³Íóïó¸÷ß¸ÌÌÞÞÙ®ý²ð¥Êßòà×¬èÄõæ¢¶ù«¾éþ", "gÐ¤ÙÇð\u0019ø½");
        private static readonly string CreatedFieldName = DecodeString(",ËôáÉ\x00e3\x0095ýîëí\x00f1ßºÝÞÃåÂåÏØËÙÎ×Ôã¼ªä±«¹ÅèÇìïäÙÝÑÆÛºÊë¨½ÑÂûì³ü¬ÊÑÍÚ", "");
        private static readonly string AndOperator = DecodeString("\u009A\u0091bdrrAHD^Q+(2.\u0004", "'\t×ï\u001C");
        private static readonly string Count = DecodeString("Þå\x00f3ÖÑ¤¾ú\x00e6¹È©ÄÉÁÜÐìÐ¿Ð±Ç»¡¬·½Ê¼\x009dë¿»¿Á´©¿Ç\x00b2³\x0089«©²­©¯²Õ", "9!\u0096Ó\t\u0007Æ\u00ADàS");
        private static readonly string AuthorFieldName = DecodeString("¬Ûëç¤º\x00a4º´\x00b9¨Ôîß¨Ì\x009aË¶\x0098ÆÐ\x00aeÓ¯ÌËÖ§Ëò¡±¤÷¾ÁðÊ¼ÕïÔÎïèýýÐ²ö±", "\u001F4ÃQ°Ç6¶Gç]");
        private static readonly string PathFieldName = DecodeString("0Ë±", "\u0010H\u0080Gû¿\u000B\nßL");
        private static readonly string TypeFieldName = DecodeString("BD4.;=", "");
        private static readonly string ProximityOperator = DecodeString("¾¹·ª\u0081\u0085\u0080\u0094qfxvtHLY^", "4ÖfYfXp\u009Fc\u0015a");
        private static readonly string BoostOperator = DecodeString("ÅßÒÛÚáé¿ÝÎÚà¿Öß³êÔÚÐßÊÁêÜæÑäèÍÈäéÝàßÞ×ÑÆÚçÉÅ", "7\u001CF\u0095Bï+àî_U");
        private static readonly string GroupOpen = DecodeString("MPN88*", "\u0085\"·ÌaÌ\u0019=");
        private static readonly string GroupClose = DecodeString("¶øÐÈ±þÆñÄÀëûü²\x00b8Þÿæßäñ", "\u00ADß'\u001Eiñ");
        private static readonly string EscapeChar = DecodeString("ÝþÎÜØÉ×éüÛÆ", "~\u008DUW¢\u0095\"1vã¶#¿MÀ");
        private static readonly string QuoteChar = DecodeString("sOC_P+'4", "ËO=Æú÷w÷tPA\u0096'\u0083¡");
        private static readonly string LuceneSpecialPrefix = DecodeString("fsVXR]V\"", "ÉÈÈáô÷é¤±\x00f9æ\x00f0å\x00f8èüÀþúÄ");
        private static readonly string ReservedFieldName = DecodeString("ÁÅ³¯", ";IJæì_\u009C«^");
        private static readonly string WhitespaceToken = DecodeString("}w|GY]T,", "");
        private static readonly string ContentFieldName = DecodeString("»¡ÎÆÜÏÜÞáÝ", "\u000Eè¶¶\u000F");
        private static readonly string ExtraFieldName = DecodeString("tqKXVT5", "÷Päéù");
     
        /// <summary>
        /// Returns true whenever HasRecentEntry reports false for the source's Id and the ticks of
        /// its modification time; DateTime.Ticks ignores Kind, so local and UTC values with the
        /// same clock reading give equal ticks.
        /// </summary>
        private bool NeedsIndexing(IAttachmentSource source) => !HasRecentEntry(source.Id, source.ModificationDateTime.Ticks);
        /// <summary>
        /// A null attachment casts to null and then throws NullReferenceException on the Id access,
        /// before HasRecentEntry is reached.
        /// </summary>
        private bool AttachmentNeedsIndexing(Attachment attachment) => !HasRecentEntry(((IdentifiedEntity)attachment).Id, ((BrainEntity)attachment).ModificationDateTime.Ticks);
        /// <summary>
        /// Follows the same Id and modification-ticks reduction as the attachment check, so both
        /// kinds of entity are judged by one rule.
        /// </summary>
        private bool EventNeedsIndexing(CalendarEvent calendarEvent) => !HasRecentEntry(((IdentifiedEntity)calendarEvent).Id, ((BrainEntity)calendarEvent).ModificationDateTime.Ticks);
	}
}
