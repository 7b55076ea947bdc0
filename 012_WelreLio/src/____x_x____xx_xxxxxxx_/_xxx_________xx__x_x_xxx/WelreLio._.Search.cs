/*
 * Lists every indexed term of one Lucene field by opening a fresh reader over the class's index
 * directory, and holds static lookup tables (a character set, word sets, two compiled regexes and
 * string constants), each built once when the type initializes. Every string table entry and
 * constant comes from the same two-argument helper call. The three NeedsIndexing predicates share
 * one pattern: each passes the object's Id and its modification time in ticks to a single check
 * and returns the negation, so an object needs indexing exactly when that check returns false.
 */
using Lucene.Net.Index;
using Lucene.Net.Util;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio.____x_x____xx_xxxxxxx_._xxx_________xx__x_x_xxx
{
    public partial class ___x_x__xxx_xxxxxx : ISearcher, IDisposable
    {
        /// <summary>
        /// Returns the distinct terms in the enumerator's order, which Lucene keeps sorted by term
        /// bytes; the list is empty when the index has no fields or lacks the named field.
        /// </summary>
        public List<string> __xx_x____xxxx__xx__xx_x(string field)
        {
            var dd = new List<string>();
            // Each call opens and disposes its own reader, so the result reflects the index as
            // last committed, at the cost of one open per call.
            using (var reader = DirectoryReader.Open(_xx__x__xxxx___x_x_x__x))
            {
                // MultiFields gives one merged view over all segments, so a term stored in several
                // segments is still returned once.
                var fields = MultiFields.GetFields(reader);
                // The null-conditional calls turn a missing field list or missing field into a
                // null enumerator, handled below as an empty result rather than an exception.
                var terms = fields?.GetTerms(field);
                var termsEnum = terms?.GetEnumerator();

                if (termsEnum != null)
                {
                    BytesRef term;
                    while ((term = termsEnum.Next()) != null)
                    {
                        // Converting on every step is needed because the enumerator may reuse the
                        // same BytesRef for the next term; the bytes are decoded as UTF-8.
                        dd.Add(term.Utf8ToString());
                    }
                }
            }
            return dd;
        }

        /// <summary>
        /// One logger is shared by all instances because the field is static.
        /// </summary>
        static readonly ILogger Log = _x__xx_xx_x_xx___x_x_x_.GetLogger(_xxxxx_x_xxxxx_x___xx__("\u000B\u000E\u00086\tãàþ¹ÍÀÍÁÙ©æ\u0083£¾\u0081\u0085\u0097×M}lssAxWX2$&0.", ""));
        static readonly string Key01 = _xxxxx_x_xxxxx_x___xx__("dlwpWY\u001E^P&#>*\r\r\u001B\u0013", "&©Bó\u0081e\u0082\u000Câ\u0011YÍ=ÆÜÏ");
        /// <summary>
        /// Two entries are built from two empty arguments; since a HashSet drops repeats, any
        /// entries that produce equal strings take up one slot.
        /// </summary>
        static readonly HashSet<string> StopWords = new HashSet<string>{_xxxxx_x_xxxxx_x___xx__("\n", "\t®Do\u0017@çM(\u008AÝÝÝ§"), _xxxxx_x_xxxxx_x___xx__("\u0098o", "\u001DåÉ-ùÒ"), _xxxxx_x_xxxxx_x___xx__("zLM", "óÒ¦\u00AD:;e"), _xxxxx_x_xxxxx_x___xx__("", "¬d_z¯\tB"), _xxxxx_x_xxxxx_x___xx__("\u001Añ", "\u0097\u009EGýCv^úái"), _xxxxx_x_xxxxx_x___xx__("\u0015\u000F", "×¤k\u008C\u000CôTY×±×"), _xxxxx_x_xxxxx_x___xx__("\u0014\u0018", "ØT\u001D,uÝ"), _xxxxx_x_xxxxx_x___xx__("ß±¿", ";}-×æBS\u001D¼~ø"), _xxxxx_x_xxxxx_x___xx__("\u0092\u008E", ""), _xxxxx_x_xxxxx_x___xx__("PR6", "\r£;J|åÝl\u009D7"), _xxxxx_x_xxxxx_x___xx__("âô", "*ÐÍÂ[Á©Ò"), _xxxxx_x_xxxxx_x___xx__("óÏ", ""), _xxxxx_x_xxxxx_x___xx__("ZT5'", ""), _xxxxx_x_xxxxx_x___xx__("\u0081\u009C", "Oá$\u0093ò"), _xxxxx_x_xxxxx_x___xx__("¹£", " ï\u0085;"), _xxxxx_x_xxxxx_x___xx__("tN", "zMàq"), _xxxxx_x_xxxxx_x___xx__(";3\u0017", ""), _xxxxx_x_xxxxx_x___xx__("\u00A0°", "Fà\u0086\"-]"), _xxxxx_x_xxxxx_x___xx__("\u0094m", "¹§¯ê\u009F\u008Cn\u0086\u001BÈ!b¢(Ú"), _xxxxx_x_xxxxx_x___xx__("wm", "\u000B\u0017Ð%"), _xxxxx_x_xxxxx_x___xx__("", ""), _xxxxx_x_xxxxx_x___xx__("VAQC", ""), _xxxxx_x_xxxxx_x___xx__("cv@", "6u°º"), _xxxxx_x_xxxxx_x___xx__("epzO_", "\u0010²¾\u008Fû"), _xxxxx_x_xxxxx_x___xx__("ÄßÛ«", "Ìm¡Ô©Ü"), _xxxxx_x_xxxxx_x___xx__(")\u000C\u000E\0\u001C", "?eBvå\u0018"), _xxxxx_x_xxxxx_x___xx__("", ""), _xxxxx_x_xxxxx_x___xx__("wbta", "2\u008Bæ^Éyo\u008Eý³\u0096\u00ADúX"), _xxxxx_x_xxxxx_x___xx__(".\t\u0001\u001C", "øINÉ\u0004\u009F?`"), _xxxxx_x_xxxxx_x___xx__("\u000Fí", ""), _xxxxx_x_xxxxx_x___xx__("ÂÝ°", "´\u0013\u0016×o°|zVpÆ"), _xxxxx_x_xxxxx_x___xx__("RE_V", "ª{]¡¦jä8\"É"), _xxxxx_x_xxxxx_x___xx__("\u007Ffbu", "\nC>|\u0097»÷") };
        /// <summary>
        /// These characters match the syntax characters of Lucene's classic query parser, kept in a
        /// set for constant-time lookup of single characters.
        /// </summary>
        static readonly HashSet<char> SpecialCharacters = new HashSet<char> { '+', '-', '&', '|', '!', '(', ')', '{', '}', '[', ']', '^', '~', '*', '?', ':', '"', '\\', '/', '=', '<', '>' };
        static readonly HashSet<string> ReservedWords = new HashSet<string>{_xxxxx_x_xxxxx_x___xx__("\u0010\u0016\u001B", "\u000EÊ\u001FYü"), _xxxxx_x_xxxxx_x___xx__("zn", "[_\u0019aìg¨\u008F"), _xxxxx_x_xxxxx_x___xx__("G_C", "'ç9À\u009C#e¶ú33") };
        /// <summary>
        /// Unlike SecondaryRegex, this field is not readonly, so any code in the class can replace
        /// the pattern at run time.
        /// </summary>
        static Regex PrimaryRegex = new Regex(_xxxxx_x_xxxxx_x___xx__("\u0086À®¦º©@^O7hl\u0012", "ªd¨#@\u0012_F\u0085Kð"), RegexOptions.Compiled);
        /// <summary>
        /// RegexOptions.Compiled makes the first use slower and every later match faster, which
        /// suits a pattern kept for the life of the process.
        /// </summary>
        static readonly Regex SecondaryRegex = new Regex(_xxxxx_x_xxxxx_x___xx__("½\u008CÙ\u009DB'WD{{V\u000CFoaom\u0005\u0004A\u0015;¬ÎÓòÀß\u009FÏ\u0094é¼ý¨\u0087\u0082Ç\u0097¹-ARqAX\u001B\u0003E", ""), RegexOptions.Compiled);
        static readonly string Key02 = _xxxxx_x_xxxxx_x___xx__("æùóðÎÎÊ", "");
        static readonly string Key03 = _xxxxx_x_xxxxx_x___xx__("*=74\n\u001D\u001B\néåçùõ×Ó", "\u0001o¬+\u001AäÁ");
        static readonly string Key04 = _xxxxx_x_xxxxx_x___xx__("¿¹", "\u0095ÛÆ\u009EÐ²Ìà");
        static readonly string Key05 = _xxxxx_x_xxxxx_x___xx__("Q' 1", "ðµÏÈnØ\u0015");
        static readonly string Key06 = _xxxxx_x_xxxxx_x___xx__("", "\u0085ëÞ\u0091F]Ã");
        static readonly string Key07 = _xxxxx_x_xxxxx_x___xx__("", "");
        /// <summary>
        /// This constant is public and static, so code outside the class can read it without an
        /// instance.
        /// </summary>
        public static readonly string __xx__x_xxx__x_x____x = _xxxxx_x_xxxxx_x___xx__("", "Ú¥*<å\u001C");
        static readonly string Key08 = _xxxxx_x_xxxxx_x___xx__("\u0016\u0014õáûïéÝÛ×", "\u0087w\u0005oC");
        static readonly string Key09 = _xxxxx_x_xxxxx_x___xx__("", "");
        static readonly string Key10 = _xxxxx_x_xxxxx_x___xx__("öîÆËÅÑÐ¨©µ¯\u0087", "");
        static readonly string Key11 = _xxxxx_x_xxxxx_x___xx__("\u0086\u009D\u009Dhnfu|PB]W$&:0", "½Ð¥·HÑ£ù\u008E");
        static readonly string Key12 = _xxxxx_x_xxxxx_x___xx__("", "p\u0004\rr\u000EÆZ°x°ÏÍ");
        static readonly string Key13 = _xxxxx_x_xxxxx_x___xx__("t~DHX", "");
        static readonly string Key14 = _xxxxx_x_xxxxx_x___xx__("1\u0005\t\u0017\u0015ééçáõÂÆØËÒ", "");
        static readonly string Key15 = _xxxxx_x_xxxxx_x___xx__("É½»·°\u0084", "~§ÓÃ½3\u0087");
        static readonly string Key16 = _xxxxx_x_xxxxx_x___xx__("¤¿±\u0090\u008B\u009B\u008Em{|~pNBRW$", "d`á*@µJ\u00ADUö\u008D\u0002");
        static readonly string Key17 = _xxxxx_x_xxxxx_x___xx__("}xxkBDGU3$&86\u0016\n\u0005\u0017áêë", "?\u0086+\u0018B(ÔÅP");
        static readonly string Key18 = _xxxxx_x_xxxxx_x___xx__("", "É\u0082±ñKp");
        static readonly string Key19 = _xxxxx_x_xxxxx_x___xx__("", "½ã\u008D±/\u0092\n");
        static readonly string Key20 = _xxxxx_x_xxxxx_x___xx__("mHH[RT7!86;", "");
        static readonly string Key21 = _xxxxx_x_xxxxx_x___xx__("ùõÍÁÚÑÑ¢", "G|Úö¿hH°´");
        static readonly string Key22 = _xxxxx_x_xxxxx_x___xx__("áöÕÕÍÐÕ§", "vª:7©´cå");
        static readonly string Key23 = _xxxxx_x_xxxxx_x___xx__("24$>", "");
        static readonly string Key24 = _xxxxx_x_xxxxx_x___xx__("", "8¶\rç\u00AD\u0012Pa°+");
        static readonly string Key25 = _xxxxx_x_xxxxx_x___xx__("", "%vêK\u0017«");
        static readonly string Key26 = _xxxxx_x_xxxxx_x___xx__("AF^C[+8", "");

        /// <summary>
        /// For example, an attachment whose Id and modification ticks make the check return true is
        /// skipped; changing its modification time changes the ticks passed in, which can make the
        /// check return false and the attachment need indexing again.
        /// </summary>
        bool AttachmentNeedsIndexing(IAttachmentSource attachment)
        {
            return !_x_x_x__x_xx_x___x_xxx_x(attachment.Id, attachment.ModificationDateTime.Ticks);
        }

        /// <summary>
        /// Uses the same Id and ticks rule as the attachment predicate, so all three kinds of
        /// object follow one change test.
        /// </summary>
        bool ItemNeedsIndexing(_xxx_x_x_xx___xxx____ item)
        {
            return !_x_x_x__x_xx_x___x_xxx_x(item.Id, item.ModificationDateTime.Ticks);
        }

        /// <summary>
        /// As with the other two predicates, only the Id and the modification time in ticks reach
        /// the check; no other property of the entry affects the result.
        /// </summary>
        bool EntryNeedsIndexing(_x__xxx____xx_xxx_x_x___ entry)
        {
            return !_x_x_x__x_xx_x___x_xxx_x(entry.Id, entry.ModificationDateTime.Ticks);
        }
    }
}
