/*
 * Holds the static setup of a Lucene-based searcher and a set of checks that decide whether an
 * item must be indexed again. Static initializers run once, in textual order, when the type is
 * first used, and build a logger, field-name strings, a stop-word set, a set of special
 * characters, a set of query operators and two compiled regular expressions. Each string is
 * produced by DecryptString at that point, so an exception there surfaces as a
 * TypeInitializationException and leaves the type unusable. Each NeedsIndexing overload reduces
 * its input to an id and a tick count and returns the negation of IsIndexUpToDate for that pair.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.En;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Analysis.Synonym;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using WelreLio.___x__xx_x_x____x_x___x.___xxxx_x__x____xxx__;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using Directory = Lucene.Net.Store.Directory;
using Version = Lucene.Net.Util.LuceneVersion;

namespace WelreLio._xxx_x_x_x_xx___xx___xx.__x___xxx__x_xxxxx_x____;

public partial class BrainSearcher : ISearcher, IDisposable
{
	/// <summary>
	/// The logger is the first static initializer, so it already exists when any later initializer
	/// runs.
	/// </summary>
	private static readonly ILogger Logger = __x__x__x_xxx_xxxx_x_x__.GetLogger(DecryptString("h+/\u0013*>\u000F\u0003Z(çèâôö\u008BàÆÙ¤¦ªø\u0091\u0091\u0088\u0097\u0097d[jwoGCWK", "\u0013Î\u00AD¬(\u001D"));

	private static readonly string FieldName00 = DecryptString("", "OO\u009AF«ø");

	/// <summary>
	/// Each entry is built by DecryptString at type initialization. The set uses the default
	/// ordinal, case-sensitive string comparer, so two entries that yield the same string collapse
	/// into one.
	/// </summary>
	private static readonly HashSet<string> StopWords = new HashSet<string> { DecryptString("`", "K½<»\u0002\u001D"), DecryptString("& ", "w¸)í|Æë\u0094"), DecryptString("¶°\u0081", "<EpåGFWEfØ"), DecryptString("ïçù", "F\u009Ds7QûÈZ¯±ø\u000F3ºÄ"), DecryptString("áô", "àÚàãÁ¬"), DecryptString("mg", "ã\u0013ò\"\u0017W"), DecryptString("JJ", ""), DecryptString("", "|#èÜ°ä\u0086\u0012Ù³|"), DecryptString("ûÙ", ""), DecryptString("UU3", "jµÅM¹[Û"),
		DecryptString("\u0085\u0095", ""), DecryptString("\u0012ì", "±y¤«d§©c\u0011\n>q\u001Cw"), DecryptString("IIZZ", "]WÛ\u008F "), DecryptString("òÑ", "\r\u0010Ê³\u0081/\t"), DecryptString("êþ", "¸be\u0003¯^á,\u0096"), DecryptString("¤¾", ""), DecryptString("ayi", "-n¼¶Q£"), DecryptString("ÚÚ", ""), DecryptString("ÂÚ", ""), DecryptString("\u0012ö", "Õ2\u0015`\t\\|\u0081"),
		DecryptString("\u000Föéù", "ýÑ¹ò!\u000F\u008B¼Â¿\u0096Ï¾"), DecryptString("çòÀÜ", ""), DecryptString("»¾¸", "§Áª»\u008BJ\u0094@"), DecryptString("", "(päq\u00AD\u009Eù\u0082è½"), DecryptString("õàêø", ""), DecryptString("", "E~\u0092\u009A%Øä¼"), DecryptString("ñäöéÄ", "dZmY÷_\u001Fn*"), DecryptString("ÚÝÙº", "|l®\u0017\u001F¨E\\"), DecryptString("Ì×¯¾", "\u0092\u008E£ó"), DecryptString(",0", "o¢¢£O\u001AÔGpg^"),
		DecryptString("§¶\u00AD", ""), DecryptString("à÷ÉÀ", ""), DecryptString("\"5\u0017\u0002", "")
	};

	/// <summary>
	/// Most of these, such as +, -, parentheses, brackets, ^, ~, *, ? and :, carry meaning in the
	/// classic Lucene query syntax that the QueryParsers.Classic import brings in.
	/// </summary>
	private static readonly HashSet<char> SpecialCharacters = new HashSet<char> { '+', '-', '&', '|', '!', '(', ')', '{', '}', '[', ']', '^', '~', '*', '?', ':',
		'"', '\\', '/', '=', '<', '>'
	};

	/// <summary>
	/// Lookups use the default ordinal, case-sensitive comparison, so a value in another letter
	/// case does not match.
	/// </summary>
	private static readonly HashSet<string> QueryOperators = new HashSet<string> { DecryptString("\u009B¯¬", "\u0002tsð?\u0014]Ö"), DecryptString("'=", "\u0017 @ð\u001Døú"), DecryptString("VPr", "") };

	/// <summary>
	/// RegexOptions.Compiled builds the matcher once, when the type is initialized. This makes
	/// startup slower and later matches faster, and one Regex instance can serve matches on several
	/// threads.
	/// </summary>
	private static Regex QueryPatternRegex = new Regex(DecryptString("\u0093÷\u009B\u00AD§¦¼ST\"_Y\u0019", ""), RegexOptions.Compiled);

	private static readonly Regex TokenPatternRegex = new Regex(DecryptString("", "i2æ-L\u009D\u0007l"), RegexOptions.Compiled);

	private static readonly string FieldName01 = DecryptString("ìçýÊÄØÜ", "");

	private static readonly string FieldName02 = DecryptString("", "");

	private static readonly string FieldName03 = DecryptString("\u000C\u0008", "e\u0086ï\u0089âã");

	private static readonly string FieldName04 = DecryptString("|xMB", "\u0010ö´V\u001D²¨ø");

	private static readonly string FieldName05 = DecryptString("", "úx\u0084[q}\u00A0ìN\u0083\u0090Ñ4q");

	private static readonly string FieldName06 = DecryptString("{}NOXVV2$57\u000B\u001A\u001D", "");

	/// <summary>
	/// Public, unlike the other field names, so other types can read the same name.
	/// </summary>
	public static readonly string SharedFieldName = DecryptString("\u0017áêëæóÑÞ", "T;,½");

	private static readonly string FieldName07 = DecryptString("~L]YCG15#?", "g\u009E´``vì");

	private static readonly string FieldName08 = DecryptString("RGZD^!?+)\u0005", "Ì\u0087\u009B1p¸g\u00A0~ß\u000B·");

	private static readonly string FieldName09 = DecryptString("", "");

	private static readonly string FieldName10 = DecryptString("rII]]+*1#7\n\u0002\u0017\u001Bõí", "wá\u0089<Ï\t-m®ð");

	private static readonly string FieldName11 = DecryptString("ocp~ZMQC[", "YÆf\u007FÃÂl\"/\u001D\\Áù");

	private static readonly string FieldName12 = DecryptString("ÇÓÛ¥«", "");

	private static readonly string FieldName13 = DecryptString("1\u0005\t\u0017\u0015ééçáõÂÆØËÒ", "");

	private static readonly string FieldName14 = DecryptString("ÆÀ°¢§±", "aGâ'\u008EÔÎ^]\u0099B");

	private static readonly string FieldName15 = DecryptString("Î©§º±µ\u0090\u0084\u0080\u0095hfdx|IN", "(¼kjäðsh\u0005@\u0085 m");

	private static readonly string FieldName16 = DecryptString("", "æl¶\u0011S\u00A0\u007F\u0010ªRy+iâ");

	private static readonly string FieldName17 = DecryptString("'. \"\u0012\u000C", ";&zjX?\u007F");

	private static readonly string FieldName18 = DecryptString("<.14\0\u0018", "");

	private static readonly string FieldName19 = DecryptString("", "YNEu:Ó\u008BfßýÅö«3è");

	private static readonly string FieldName20 = DecryptString("ÆØÖÔ\u00AD¤º¿", "enau\u000C£ø");

	private static readonly string FieldName21 = DecryptString("ÖÃÆÈ¢\u00AD¦²", "XÐB:tq)êÉG\u0002");

	private static readonly string FieldName22 = DecryptString("Ë¿½±", "\u0085\u00A0ªîÏ");

	private static readonly string FieldName23 = DecryptString("", "\u001E`\u008C¶ü");

	private static readonly string FieldName24 = DecryptString("", "@\u0083i?^§");

	private static readonly string FieldName25 = DecryptString("", "M\u008A\"êz\u0094{");

	/// <summary>
	/// Uses only the attachment's Id and the Ticks of ModificationDateTime. Ticks carry no
	/// DateTimeKind, so a local and a UTC value showing the same clock time give the same number,
	/// and comparing them treats them as equal.
	/// </summary>
	private bool NeedsIndexing(IAttachmentSource attachment)
	{
		return !IsIndexUpToDate(attachment.Id, attachment.ModificationDateTime.Ticks);
	}

	/// <summary>
	/// The item is cast to two separate types to read Id and ModificationDateTime. A cast throws
	/// InvalidCastException if the item's runtime type does not implement that type.
	/// </summary>
	private bool NeedsIndexing(__xx___xxxx__xx__xxxxxx item)
	{
		return !IsIndexUpToDate(((_xx___x_xxx_______x_x__)item).Id, ((_xx_xx_x_x_xxx_xx_x_x___)item).ModificationDateTime.Ticks);
	}

	/// <summary>
	/// Same check as the previous overload, with the same two casts and the same
	/// InvalidCastException on a type that does not match.
	/// </summary>
	private bool NeedsIndexing(____x_xxx__x_xx_x___x__ item)
	{
		return !IsIndexUpToDate(((_xx___x_xxx_______x_x__)item).Id, ((_xx_xx_x_x_xxx_xx_x_x___)item).ModificationDateTime.Ticks);
	}
}
