/*
 * Turns a list of user-typed words into one query string, and copies the files of a snapshotted
 * index commit into a backup directory. BuildQueryString walks the words in order and keeps quote
 * and group state from one word to the next, so each word's handling depends on the words before
 * it. It also swaps reference tokens for stored queries keyed by Guid, and sends plain words to
 * AnalyzeTerm, which runs them through the analyzer and may add a trailing wildcard.
 * CreateSnapshot holds an index commit while it copies, sets the ___x_x_x__xx_xx___xxx_ flag for
 * that time, and clears both in its finally block. GetFieldTerms and the outdated checks read
 * index contents and stored modification times.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Index;
using Lucene.Net.Util;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio.___xx_xxxx__x_____x_x__.___x_xxx__x_xx_____x___x;

public partial class ___x_x__________x_x____ : ISearcher, IDisposable
{
    /// <summary>
    /// One logger shared by every instance; CreateSnapshot's catch block writes to it.
    /// </summary>
    private static readonly ILogger Logger = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger(__xx_x_xx_x__xx____x_x__("ÚýùáØÐÑÑè\u009E±º\u0090\u008A\u0098Ù²snquG\u0007|B] \"6\t\u0004\t\u001D\u0015\u0015áù", "\u008Bå\u00A0|ÄµF"));

    /// <summary>
    /// Each word is appended with a separator suffix, and the joined text is trimmed at the end, so
    /// an empty words array yields an empty string. The referenceQueries dictionary is only read
    /// here, never changed.
    /// </summary>
    private string BuildQueryString(string[] words, Dictionary<Guid, string> referenceQueries, bool analyze, bool appendWildcard)
    {
        StringBuilder builder = new StringBuilder();
        // These two flags carry over between iterations, so a word is handled differently when an
        // earlier word opened a quote or a group.
        bool inQuotes = false;
        bool inGroup = false;
        for (int i = 0; i < words.Length; i++)
        {
            string word = words[i];
            Match referenceMatch = ReferenceTokenRegex.Match(word);
            // Words in VerbatimTerms, or ending with the given suffix, are copied as typed: they
            // are neither analyzed nor given a wildcard, and this check comes before the reference
            // check.
            if (word.EndsWith(__xx_x_xx_x__xx____x_x__("g", "L¤¶¥áZ6")) || VerbatimTerms.Contains(word))
            {
                builder.Append(word + __xx_x_xx_x__xx____x_x__("h", "Ûp\u0005ö«\u008E"));
            }
            else if (referenceMatch.Success)
            {
                Match guidMatch = GuidRegex.Match(word);
                // A reference word with no GUID in it is looked up as Guid.Empty, so it resolves
                // only if the dictionary holds that key.
                Guid id = guidMatch.Success ? new Guid(guidMatch.Value) : Guid.Empty;
                // When the key is missing, TryGetValue leaves referenceQuery null, and the code
                // falls through to append the raw word.
                referenceQueries.TryGetValue(id, out string? referenceQuery);
                if (referenceQuery != null)
                {
                    // The field name is the text before the first colon of the stored query.
                    string fieldName = referenceQuery.Remove(referenceQuery.IndexOf(':'));
                    // Stored queries whose field name is in this set are not substituted; the raw
                    // reference word is appended instead.
                    if (!__xxx_xxx__xx___x_x____.Contains(fieldName))
                    {
                        // A stored query that already ends in a syntax character is used as is,
                        // because analyzing it would strip that operator. The continue skips the
                        // raw-word append below.
                        builder.Append(QuerySyntaxChars.Any(c => referenceQuery.EndsWith(c))
                            ? referenceQuery
                            : AnalyzeTerm(referenceQuery, analyze, appendWildcard));
                        continue;
                    }
                }
                builder.Append(word + __xx_x_xx_x__xx____x_x__("\u009F", "XÏ\u0087\u0010ÛÝ"));
            }
            else if (QuerySyntaxChars.Any(c => word.Contains(c)))
            {
                // The states before this word are saved, so the wildcard decision can look at both
                // the state this word entered with and the state it leaves.
                bool wasInQuotes = inQuotes;
                bool wasInGroup = inGroup;
                // An odd count of double quotes flips the quote state. An opening quote in the
                // last word is ignored, since no word follows it to close it. For example, with
                // ["\"foo", "bar\""], the first word sets inQuotes and the second clears it.
                if (word.Count(c => c == '"') % 2 == 1)
                {
                    if (inQuotes || i != words.Length - 1)
                    {
                        inQuotes = !inQuotes;
                    }
                }
                // The group-start check runs before the group-end check, so a word that both opens
                // and closes a group leaves inGroup false.
                if (word.StartsWith(__xx_x_xx_x__xx____x_x__("X", "a¶bõeæ7»/\u001A")) || word.StartsWith(__xx_x_xx_x__xx____x_x__("V", "")) || word.StartsWith(__xx_x_xx_x__xx____x_x__("!", "")))
                {
                    inGroup = true;
                }
                if (word.EndsWith(__xx_x_xx_x__xx____x_x__("Ô", "")) || word.EndsWith(__xx_x_xx_x__xx____x_x__("ð", "·¯\"$*½\u009F[=\u008A¬¼@?T")) || word.EndsWith(__xx_x_xx_x__xx____x_x__("ç", "*M\u00A0\u0082q3ú\u001F")))
                {
                    inGroup = false;
                }
                // A word is treated as excluded if it starts with ! or -, or if the word before it
                // equals the given string.
                bool isExcluded = word.StartsWith('!') || word.StartsWith('-') || (i != 0 && words[i - 1] == __xx_x_xx_x__xx____x_x__("ÅÝÍ", "p\u001Bâ\u001DRV6U÷\u0094Õ)Y"));
                bool isPhrase = (word.StartsWith('"') && word.EndsWith('"')) || (word.StartsWith(__xx_x_xx_x__xx____x_x__("´Í", "¾dÍ÷½1Ü\u009E\u000B")) && word.EndsWith(__xx_x_xx_x__xx____x_x__("\u009Aï", "'Î\u000EÂ ã")));
                // This is true only if the last character is a syntax character and the one before
                // it is not a backslash. For "ab*" it is true, and for "a\*" it is false. A
                // one-character word fails the length test and gives false.
                bool endsWithOperator = QuerySyntaxChars.Any(c => word.EndsWith(c) && word.Length - 2 >= 0 && word[word.Length - 2] != '\\');
                // A word matching either of these patterns is never given a wildcard.
                bool matchesFirstPattern = new Regex(__xx_x_xx_x__xx____x_x__("Rb7\u007Ftm\\\u0014b", ""), RegexOptions.Compiled).IsMatch(word);
                bool matchesSecondPattern = new Regex(__xx_x_xx_x__xx____x_x__("²\u0082×XuN}\u000B\u0003", ""), RegexOptions.Compiled).IsMatch(word);
                // A wildcard is added only if the caller asked for one and none of the quote,
                // group, exclusion, phrase, operator or pattern conditions apply.
                bool useWildcard = appendWildcard && !wasInQuotes && !inQuotes && !wasInGroup && !inGroup && !isExcluded && !isPhrase && !endsWithOperator && !matchesFirstPattern && !matchesSecondPattern;
                string term = AnalyzeTerm(word, analyze, useWildcard) + __xx_x_xx_x__xx____x_x__("¢", "");
                builder.Append(term);
            }
            else if (!inQuotes && !inGroup)
            {
                builder.Append(AnalyzeTerm(word, analyze, appendWildcard) + __xx_x_xx_x__xx____x_x__("Á", "PÌÁ\u0003Ã©\u008D3"));
            }
            else
            {
                builder.Append(word + __xx_x_xx_x__xx____x_x__("}", "Î+30tOe\u0088\u0010â"));
            }
        }
        // Trim strips white space from both ends of the joined result.
        return builder.ToString().Trim();
    }

    /// <summary>
    /// When analyze is set, the text is tokenized with the analyzer for AnalyzedFieldName and the
    /// tokens are joined with single spaces. Reset, IncrementToken and End follow the order that
    /// Lucene's TokenStream requires. If the analyzer yields foo and bar with a wildcard requested,
    /// the result is "foo bar*", so only the last token carries the star.
    /// </summary>
    private string AnalyzeTerm(string text, bool analyze, bool appendWildcard)
    {
        string result = text;
        if (analyze)
        {
            StringBuilder builder = new StringBuilder();
            using (TokenStream stream = ___xxxxx_x_x__x_x___x_x_.GetTokenStream(AnalyzedFieldName, new StringReader(text)))
            {
                ICharTermAttribute termAttribute = stream.AddAttribute<ICharTermAttribute>();
                stream.Reset();
                while (stream.IncrementToken())
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(' ');
                    }
                    builder.Append(termAttribute.ToString());
                }
                stream.End();
            }
            result = builder.ToString();
        }
        // If analysis produced no tokens, the empty result gets no bare "*", so an empty string is
        // returned.
        if (appendWildcard && result.Length > 0)
        {
            result += "*";
        }
        return result;
    }

    /// <summary>
    /// Instance entry point that forwards to the static builder.
    /// </summary>
    public List<string> GetQueryVariants(string query)
    {
        return CreateQueryVariants(query);
    }

    /// <summary>
    /// Query must not be null, because Trim is called on it first. A blank query gives an empty
    /// list. At most one variant is returned: the parts joined by ___x____x___xxx_x__xx_xx, and
    /// only when that differs from the trimmed query.
    /// </summary>
    public static List<string> CreateQueryVariants(string query)
    {
        string trimmedQuery = query.Trim();
        if (string.IsNullOrEmpty(trimmedQuery))
        {
            return new List<string>();
        }
        // RemoveEmptyEntries drops empty pieces, so repeated separators do not produce empty
        // parts.
        string[] parts = trimmedQuery.Split(__xx_x_xx_x__xx____x_x__("+", "WâÍ\u0003\u0088"), StringSplitOptions.RemoveEmptyEntries);
        List<string> variants = new List<string>();
        if (parts.Length > 1)
        {
            string variant = ___x____x___xxx_x__xx_xx(parts, __xx_x_xx_x__xx____x_x__("úî", ""), true);
            if (variant != trimmedQuery)
            {
                variants.Add(variant);
            }
        }
        return variants;
    }

    /// <summary>
    /// Name of an empty marker file that exists in the backup directory only while CreateSnapshot
    /// is copying.
    /// </summary>
    private static readonly string SnapshotMarkerFileName = __xx_x_xx_x__xx____x_x__("hp{tS]\u001AR,*?:.\t\t\u0007\u001F", "©õÜ\u008DíÎb\u009A°");

    private static readonly string Key01 = __xx_x_xx_x__xx____x_x__("\u0018óéæøôÀ", "");

    private static readonly string Key03 = __xx_x_xx_x__xx____x_x__("Ô\u00A0", "\u0006âsa\u000BaAþ");

    private static readonly string AnalyzedFieldName = __xx_x_xx_x__xx____x_x__("km~\u007F", "EO;5\u008CÖ9\u009C");

    private static readonly string Key04 =
        __xx_x_xx_x__xx____x_x__("£«Ç®¬¯ÿÜé\u00ad¯¡»°\u0088Ò", "J\u009Få©\u009C")
    ;

    private static readonly string Key05 = __xx_x_xx_x__xx____x_x__("", "");

    /// <summary>
    /// The index commit is pinned by Snapshot until Release in the finally block, so its files stay
    /// on disk while they are copied. The method returns false on abort or on any exception, and
    /// true otherwise. The flag and the marker are cleared on every path that passes through the
    /// finally block.
    /// </summary>
    public async Task<bool> CreateSnapshot(string? backupDirectory = null, bool abort = false)
    {
        // With no directory given, one is derived from the current UTC time.
        backupDirectory ??= _______xxxxxxxxx__x_x__(DateTime.UtcNow);
        ___x_x_x__xx_xx___xxx_ = true;
        string markerPath = Path.Combine(backupDirectory, SnapshotMarkerFileName);
        IndexCommit commit = ___xxxx____xx____x_____.Snapshot();
        try
        {
            ICollection<string> fileNames = commit.FileNames;
            System.IO.Directory.CreateDirectory(backupDirectory);
            // Abort returns after the directory is created but before the marker exists.
            // File.Delete in finally does not throw when the file is absent.
            if (abort)
            {
                return false;
            }
            // The marker is created and closed at once; only its presence matters.
            await File.Create(markerPath).DisposeAsync();
            foreach (string fileName in fileNames)
            {
                // Files with this name are never copied.
                if (!string.Equals(fileName, __xx_x_xx_x__xx____x_x__("ôøøìú\u0088ÁÛØ©", "1\u0007èb\u0099"), StringComparison.InvariantCultureIgnoreCase))
                {
                    // Path.GetFileName flattens any subdirectory into the backup directory.
                    string targetPath = Path.Combine(backupDirectory, Path.GetFileName(fileName));
                    // Files already in the target are skipped, so a repeat snapshot into the same
                    // directory copies only new files. The one named file is always copied again.
                    if (string.Equals(fileName, __xx_x_xx_x__xx____x_x__("", "ÅHo;UÙ\u001F"), StringComparison.InvariantCultureIgnoreCase) || !File.Exists(targetPath))
                    {
                        string sourcePath = Path.Combine(_x__x__xx__xx_xxx____x_, fileName);
                        // The source is opened with FileShare.Read so other readers are not
                        // blocked. FileMode.Create on the target overwrites any existing file.
                        await using (FileStream source = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.Asynchronous))
                        {
                            await using (FileStream target = new FileStream(targetPath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, FileOptions.Asynchronous))
                            {
                                await source.CopyToAsync(target);
                            }
                        }
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // The exception text is appended to the message. The method then returns false, and
            // the finally block still releases the commit.
            Logger.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(__xx_x_xx_x__xx____x_x__("\u0091\u0099¤®øø¯·ûñ¹¥­£¨ýýóß¿½¾\u008Aëóð¬\u0090Ò\u0090ó×\u0090æ\u008Fæõ©ï¥¦±²\u00906¦ôù¤³óî«Ë\u008Dé÷¥³Í´Ú½ý¹\u00AD\u008E¤½¦£§\u00ADó×\u0091ñâàîìê\u0090åÙØÙÑ×", "") + exception));
            return false;
        }
        finally
        {
            ___xxxx____xx____x_____.Release(commit);
            ___x_x_x__xx_xx___xxx_ = false;
            File.Delete(markerPath);
        }
        return true;
    }

    /// <summary>
    /// A new DirectoryReader is opened on each call and disposed afterwards, so the list reflects
    /// the index as of that call. MultiFields gives one view across all segments. A missing field
    /// yields an empty list, and terms come out in the index's sorted order, decoded from UTF-8.
    /// </summary>
    public List<string> GetFieldTerms(string fieldName)
    {
        List<string> terms = new List<string>();
        using (DirectoryReader reader = DirectoryReader.Open(_x__xxx_x______xxxx_xx_))
        {
            TermsEnum? termsEnum = MultiFields.GetFields(reader).GetTerms(fieldName)?.GetEnumerator();
            if (termsEnum is not null)
            {
                BytesRef? term;
                while ((term = termsEnum.Next()) is not null)
                {
                    terms.Add(term.Utf8ToString());
                }
            }
        }
        return terms;
    }

    private static readonly HashSet<string> ReservedWords = new HashSet<string>
    {
        __xx_x_xx_x__xx____x_x__("õ", ""),
        __xx_x_xx_x__xx____x_x__("YQ", ""),
        __xx_x_xx_x__xx____x_x__("", "\u009E|ó`\u0002=¿Ëgº"),
        __xx_x_xx_x__xx____x_x__("j`|", ""),
        __xx_x_xx_x__xx____x_x__("\0\u001B", "ÌF~ÏÑ\u008ErÉ"),
        __xx_x_xx_x__xx____x_x__("6*", ""),
        __xx_x_xx_x__xx____x_x__("ýÃ", ""),
        __xx_x_xx_x__xx____x_x__(";\u0015\u0013", ""),
        __xx_x_xx_x__xx____x_x__("\u0098{", "JWkí\u000CN"),
        __xx_x_xx_x__xx____x_x__("&(<", "¸z<ÐÁùB-\u0007ñEV#]\u0080XÓà"),
        __xx_x_xx_x__xx____x_x__("½½", ""),
        __xx_x_xx_x__xx____x_x__("xv", "öAÈ\u0010ÊK\u0006"),
        __xx_x_xx_x__xx____x_x__("KGDX", "bÕ'ÂíÑ¹-"),
        __xx_x_xx_x__xx____x_x__("ÍØ", "Q\u0082\"®ÕòådG¢hû\u0088\u0015P¨ee"),
        __xx_x_xx_x__xx____x_x__("üè", ""),
        __xx_x_xx_x__xx____x_x__("5\r", "é§ëÝTð\u0093K\n:SË;É"),
        __xx_x_xx_x__xx____x_x__("òÌÞ", "èÜ\u0010ÆU'Ns÷J"),
        __xx_x_xx_x__xx____x_x__("âò", ""),
        __xx_x_xx_x__xx____x_x__("ZR", "ö\u0098f?øX"),
        __xx_x_xx_x__xx____x_x__("AG", "UÙ¼BÉ"),
        __xx_x_xx_x__xx____x_x__("", "ñyH:/N9Y"),
        __xx_x_xx_x__xx____x_x__("Î©©»", "ñêrk.¸¡¡"),
        __xx_x_xx_x__xx____x_x__("", ""),
        __xx_x_xx_x__xx____x_x__("", "C0&Ñ\u009BµXï¢"),
        __xx_x_xx_x__xx____x_x__("REQU", "/\u0093Ù\u0089ý)_Uï?\u000CÉ¹\u0001"),
        __xx_x_xx_x__xx____x_x__("úýùÑÏ", "Þ¹\u0008íÓ×\u0099Q"),
        __xx_x_xx_x__xx____x_x__("pcwjE", "\u0083ôÎ¼ø\u0006«¸"),
        __xx_x_xx_x__xx____x_x__("¹¼¾\u009B", ""),
        __xx_x_xx_x__xx____x_x__(" 3\u000B\u001A", "ëïÓ¤IYïÊÝÅ"),
        __xx_x_xx_x__xx____x_x__("âò", "\u001A\u00ADYuc\u0084À2"),
        __xx_x_xx_x__xx____x_x__("ÝÐË", "\u008FÕè\\=<Áµ\u009C"),
        __xx_x_xx_x__xx____x_x__("", "a£9¬\u001D\u007FÉ¸s¸"),
        __xx_x_xx_x__xx____x_x__("\u0007\u001E\ní", "")
    };

    /// <summary>
    /// BuildQueryString uses these characters to decide whether a word carries query syntax and
    /// whether it ends with an operator.
    /// </summary>
    private static readonly HashSet<char> QuerySyntaxChars = new HashSet<char> { '+', '-', '&', '|', '!', '(', ')', '{', '}', '[', ']', '^', '~', '*', '?', ':', '"', '\\', '/', '=', '<', '>' };

    /// <summary>
    /// Words in this set are appended unchanged by BuildQueryString. The default string comparer
    /// makes this lookup case-sensitive.
    /// </summary>
    private static readonly HashSet<string> VerbatimTerms = new HashSet<string>
    {
        __xx_x_xx_x__xx____x_x__("", "B 8)¨G\u0093Ýæi"),
        __xx_x_xx_x__xx____x_x__("LX", ""),
        __xx_x_xx_x__xx____x_x__("82Ð", "eì\u0083\u00A0õ")
    };

    /// <summary>
    /// Always reports true, and the task completes synchronously.
    /// </summary>
    public async Task<bool> IsSnapshotFresh()
    {
        return true;
    }

    /// <summary>
    /// A match here sends a word down the reference branch, and GuidRegex then pulls the Guid used
    /// as the dictionary key.
    /// </summary>
    private static Regex ReferenceTokenRegex = new Regex(__xx_x_xx_x__xx____x_x__("\u008Bÿ£¥¿®G[L:Wa\u0011", ""), RegexOptions.Compiled);
    private static readonly Regex GuidRegex =
        new Regex(__xx_x_xx_x__xx____x_x__("\u0092\u0093\u0086 ª\u0098¼¨¾ÒÄâá", "ho\u0084\u0081$£Óµ"), RegexOptions.Compiled)
    ;

    /// <summary>
    /// The only public key string in this group.
    /// </summary>
    public static readonly string Key06 =
        __xx_x_xx_x__xx____x_x__(
            "\u00a2\u00a5\u00ab£­£§\u00aa©",
            "É\u00BC\u00A0\u00ABûòíþãê"
        )
    ;

    private static readonly string Key02 = __xx_x_xx_x__xx____x_x__("æ×à×Þôæ÷",
    "");

    private static readonly string Key07 =
        __xx_x_xx_x__xx____x_x__(
            "i}nH\\VBD4.",
            "W2é\u00981\u0081\n"
        )
    ;

    private static readonly string Key12 =
        __xx_x_xx_x__xx____x_x__(
            "Ð¢¨´´",
            "\u00807AÃ\u001Eåèüîï¾\u0013ç"
        )
    ;

    private static readonly string Key14 =
        __xx_x_xx_x__xx____x_x__("±µ£¿\u0088\u008C", "")
    ;

    private static readonly string Key08 = __xx_x_xx_x__xx____x_x__("", "");
    private static readonly string Key09 = __xx_x_xx_x__xx____x_x__("ëýóüÐÂÝ×¤¦º°", "\u0011[¾]Ü");
    private static readonly string Key10 = __xx_x_xx_x__xx____x_x__("\u009F\u0096eai\u007F~E_[V.#/!9", "");
    private static readonly string Key11 = __xx_x_xx_x__xx____x_x__("e}~DPKWI!", "(û}jÐr");
    private static readonly string Key13 = __xx_x_xx_x__xx____x_x__("", "");
    private static readonly string Key15 = __xx_x_xx_x__xx____x_x__("âõËÞÕÑ´¨¼¹µ\u008D\u0081\u009F\u0099mb", "~·\u00AD²\u0088\"8(Yw;\u0083");
    private static readonly string Key16 = __xx_x_xx_x__xx____x_x__("\u0015\0\0\u0003\u001AìÿýëÌÎÀÞÒ¢§´", "û\u0085¢=.B|ß\u0085©");
    private static readonly string Key17 = __xx_x_xx_x__xx____x_x__("?\u0006\u0018\n\nä", "");
    private static readonly string Key18 = __xx_x_xx_x__xx____x_x__("×ËÖÑÛµ", "íäÝòqUm)à\u0097\u0089À");
    private static readonly string Key19 = __xx_x_xx_x__xx____x_x__("", "(wÈA½UÌ");
    private static readonly string Key20 = __xx_x_xx_x__xx____x_x__("çû÷ËÌÇÛØ", "äÞÕñ[\u001D=-¤£m\u0098\u008E");
    private static readonly string Key21 = __xx_x_xx_x__xx____x_x__("", "");
    private static readonly string Key22 = __xx_x_xx_x__xx____x_x__("", "º0C:\u0096í#U");
    private static readonly string Key23 = __xx_x_xx_x__xx____x_x__("\u009D\u0097cfz|sM", "õFæÎ\u0095ºüª5");
    private static readonly string Key24 = __xx_x_xx_x__xx____x_x__("", "ß\u009CbYÉZ)rÔ!s\u0014óäÇúÁ");
    private static readonly string Key25 = __xx_x_xx_x__xx____x_x__("öóÍÞÔÖË", "");

    /// <summary>
    /// Treated as outdated when _x__xxx__x_x_x__x_xxxx_ returns false for the attachment's Id and
    /// its modification time in ticks.
    /// </summary>
    private bool IsAttachmentOutdated(IAttachmentSource attachmentSource) => !_x__xxx__x_x_x__x_xxxx_(attachmentSource.Id, attachmentSource.ModificationDateTime.Ticks);

    /// <summary>
    /// The record is cast to two interfaces to read Id and ModificationDateTime; a record
    /// implementing neither fails the cast with InvalidCastException.
    /// </summary>
    private bool IsRecordOutdated(_xxx__x_x_xxx__x__xxx_x record) => !_x__xxx__x_x_x__x_xxxx_(((_xx_x_x_xxxx__x_______x)record).Id, ((__x__x___x____xxxx_xxx)record).ModificationDateTime.Ticks);

    /// <summary>
    /// Same check as for records, applied to an entry through the same two interface casts.
    /// </summary>
    private bool IsEntryOutdated(__x_xxxx_____x_xxx__xx__ entry) => !_x__xxx__x_x_x__x_xxxx_(((_xx_x_x_xxxx__x_______x)entry).Id, ((__x__x___x____xxxx_xxx)entry).ModificationDateTime.Ticks);
}
