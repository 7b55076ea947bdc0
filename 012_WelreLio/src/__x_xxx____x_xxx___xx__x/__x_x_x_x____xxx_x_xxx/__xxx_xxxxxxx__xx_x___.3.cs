/*
 * Implements part of an index-backed searcher: text clean-up and escaping, existence checks
 * against a Lucene index, a text status report, and a search that collects documents and then
 * ranks them. The clean-up and escape methods share the character set _xxxxx__x_x_xxx__xx_x_,
 * which must be static because the static escape method reads it. Every index query acquires a
 * searcher from _xx_xx_x__x__xx__xxx__x_ and releases it in a finally block. While
 * _xxx__xx_xxxx_x___x___x_ is set, the lookups return false or an empty list without touching the
 * index.
 */
using System.Diagnostics;
using System.Text;
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using Lucene.Net.Index;
using Lucene.Net.Search;

namespace WelreLio.__x_xxx____x_xxx___xx__x.__x_x_x_x____xxx_x_xxx;

public partial class __xxx_xxxxxxx__xx_x___ : ISearcher, IDisposable
{
    /// <summary>
    /// Turns every character in _xxxxx__x_x_xxx__xx_x_ into a word break and drops words found in
    /// _x____xx____xxxxx__x_x_. Each kept word is followed by the text from
    /// __xxx_xxx_x_xx_xxx_x_x__, and only leading and trailing whitespace is trimmed at the end.
    /// </summary>
    private string _x________x__x__x___x__(string text)
    {
        // Each listed character is replaced everywhere, so a word joined to its neighbour by such
        // a character splits into two words.
        foreach (var character in _xxxxx__x_x_xxx__xx_x_)
            text = text.Replace(character, ' ');
        // RemoveEmptyEntries drops the empty pieces left by runs of spaces, so "a   b" yields
        // exactly two words.
        var words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        var builder = new StringBuilder();
        foreach (var word in words)
            if (!_x____xx____xxxxx__x_x_.Contains(word)) builder.Append(word + __xxx_xxx_x_xx_xxx_x_x__("²", "S\u0088¨\u000E³"));
        return builder.ToString().Trim();
    }

    /// <summary>
    /// Public form of the escape that always asks for the wrapped result.
    /// </summary>
    public string __xxx_xx____xxxxxx__x__x(string __x__x_xxx____x__xx_x_x) => _x_x_xxx______x_xxx_____(__x__x_xxx____x__xx_x_x, true);

    /// <summary>
    /// Puts a backslash before each character that appears in _xxxxx__x_x_xxx__xx_x_ and copies
    /// every other character unchanged. If '+' is in the set, "a+b" becomes "a\+b".
    /// </summary>
    public static string _x_x_xxx______x_xxx_____(string _x__xxxxxxxx_xxxx_x_xxx, bool ___x__x___x_xx____xxx_xx)
    {
        var escaped = new StringBuilder();

        var source = _x__xxxxxxxx_xxxx_x_xxx;
        for (var index = 0; index < source.Length; index++)
        {
            var character = source[index];
            if (_xxxxx__x_x_xxx__xx_x_.Contains(character))
                escaped.Append('\\');

            escaped.Append(character);
        }
        // With the flag set, the escaped text is placed between two pieces of text from
        // __xxx_xxx_x_xx_xxx_x_x__. An empty input then returns just those two pieces joined
        // together.
        return ___x__x___x_xx____xxx_xx ? __xxx_xxx_x_xx_xxx_x_x__("\u00A0", "") + escaped + __xxx_xxx_x_xx_xxx_x_x__("=", "³#ðWh\u0098ßU²ï\u009E") : escaped.ToString();
    }

    /// <summary>
    /// Builds a multi-line report on a thread-pool task and awaits it. An exception inside the task
    /// is logged with code 1404 and appended as the last line, so the caller gets the lines written
    /// before the failure rather than an exception.
    /// </summary>
    public async Task<string> _x_xxx_xx_xx_xxx___x()
    {
        var semanticContextCache = new StringBuilder();
        await Task.Run(() =>
        {
            try
            {
                if (_xxx__xxx__xx__x_____x__ != null)
                {
                    semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("", "\u0088ÃæÛöO"));
                    semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("´khvb\u0001K@DO1;&0\u000F\tN\u0010\u0004àïáìöÉÃ\u008E±", "~´\u00919¡\u0019I]øpéùý\t<<") + $"{_xxx__xxx__xx__x_____x__}");
                    semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("", "þJOî¥Ë\u001EÇ\u0014"));
                }
                if (___xx__x____xx__x_xxxx_x != null)
                {
                    semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("", "éV\u0092Íê\u00893\u0018Pá\r-³"));
                    semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("ßöûÓËÇÓÏä\u0086³·\u0081\u0080\u008B\u0087ÜGywxTB\u000EpD /!,6\t\u0003Nq", "N;¢`hs´´d\u0010¯Ã") + $"{___xx__x____xx__x_xxxx_x}");
                    semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("", "\u009DM;q)MÐ°O«#\u001E"));
                }
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("¯\u008B\u0082\u008C TzthVY\u0011{W#.?aB", "?\u001DP7=¼") + $"{__x_xxxx__x____x_____xx}");
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("Im`n\u0001{JQP!%&y#\u0008\u001B\u001B\u0008¹ª", "4nmôµu4\u001Dëä") + $"{___xxxx_xx____xx___xx_}");
                // DateTime.MinValue counts as "not set", so a generated text is written instead of
                // the date.
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("ÔþÕÙ\u0094ý\u00AD»³²þ¨\u0089\u0081\u009Dg30", "") + (____xxxxxx_xxx__xxx__ == DateTime.MinValue ? __xxx_xxx_x_xx_xxx_x_x__("", "") : ____xxxxxx_xxx__xxx__.ToString()) + __xxx_xxx_x_xx_xxx_x_x__("\u0018\u0012f", "ëüÂ\u008CÐjÃ~3") + $"{___x___xx___xx__xx____x_}");
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("¯aj`zHB]\u0015l&877-\u000B\u0008\u0010A¢", "@°å&") + $"{_xxxxx__x_x___x_______x_:N0}");
                // Divides as doubles and formats with N0, so the result is rounded to a whole
                // number: 4500 / 3 prints as 1,500 in an English culture. A zero divisor gives
                // infinity or NaN text instead of throwing.
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("\u000680.\u0002\r\u0014X6èùñéÌÈÜ\u0097í\u00A0\u00AD¡¹\u0089È»\u009F\u0090`63", "ñ¤\u008A&<\u0089") + $"{(double)___xx__x_x_x_xxxx__x_x__ / (double)_xxxxx__x_x___x_______x_:N0}" + __xxx_xxx_x_xx_xxx_x_x__("\n\\K", "Xö[\u007F÷"));
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("", "\u001Agr`dñÂqà") + $"{__x_x_xx_xx___xxxx_x}");
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("", "") + $"{__xxxxx_x____x__x_xx__x_.Count}");
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("<÷íúôÒ\u0088æØÙ¡³·½ÚÇ", "A®1]økA") + $"{____xx____xx_____xx__x_}");
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("", "Ô´Ä\u0093]ð\u008CcP¤") + $"{_x_xxx__x_x__xxx_xx_xx_x}" + __xxx_xxx_x_xx_xxx_x_x__("", "[¹9\u0081.¿_G\u0094SÑc"));
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__(".\0\u0011\u0019ûªÔêíÉßÇ\u0081â", "È/\u0019VëM\u0015") + $"{___xx_____x_x_x_x_xxxxxx.Count}");
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("B|}E_\u000EvS18$(+\\M", "@\u0018\u0091!Å") + $"{_x____x__x__xx_xxx_x_xxx}");
                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("ÇûøÆÒ\u0091ùÉ§¤¸º\u0080\u0085\u0095ÍÞ", "\u0005»r[í4\u000BÍñ(§ÊÒ®") + $"{__xxxxx___x____xxxx___xx}");
                // Pending ids are written one per line, and only when there is at least one.
                if (__x__xxxx____x_x_x_xx_x_.Count > 0)
                {
                    semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("", "Y¥\u0017¸þ\rÞ\u0093à\"\u000FCÂ"));
                    foreach (var pendingId in __x__xxxx____x_x_x_xx_x_)
                        semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("Ô", "") + pendingId + __xxx_xxx_x_xx_xxx_x_x__("À", ""));
                }

                var fileNames = ___x___xx_xx_____x_x__xx.ListAll();
                long totalBytes = 0;
                foreach (var fileName in fileNames)
                    totalBytes += ___x___xx_xx_____x_x__xx.FileLength(fileName);

                semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("·\u0082\u0088\u009C!gi6TJOWAzg", "Ð\u0003Õ;0") + $"{totalBytes / 1000000.0:N2}" + __xxx_xxx_x_xx_xxx_x_x__("\u001D\t\t", "1!|n\u008DaêôöÆ°w`U.\u009B"));

                // A fresh reader opened on the directory shows the committed index state and is
                // disposed by the using block. NumDocs excludes deleted documents, while
                // NumDeletedDocs counts deletions not yet merged away.
                using (var reader = DirectoryReader.Open(___x___xx_xx_____x_x__xx))
                {
                    var documentCount = reader.NumDocs;
                    semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("j^_[%5n::C.\u001E\u001B\nëèúïÑ\u0093\u0090", ";G\r\u0094àæ!µ\\¨NJ´C") + $"{documentCount:N0}");

                    var deletedCount = reader.NumDeletedDocs;
                    semanticContextCache.AppendLine(__xxx_xxx_x_xx_xxx_x_x__("º\u008Enhtj?IK\u0014\u007F'%5#;\u0001L7\u0015âýâóóÐØ\u0088\u0099", "") + $"{deletedCount:N0}");
                }
            }
            catch (Exception ex)
            {
                var message = __xxx_xxx_x_xx_xxx_x_x__("", " /L.\u0081¾<@I") + ex.Message;
                _x_xx_x__xxxx______x_x_._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(message), 1404);
                semanticContextCache.AppendLine(message);
            }
        });
        return semanticContextCache.ToString();
    }

    /// <summary>
    /// Returns true when a document has this id in _xxxx_x_xx_xx_xx_x and a tick value in
    /// _x_xx_____xxx__x__x_x_xx from sinceTicks up to the current UTC ticks, both ends inclusive.
    /// Only one hit is requested because only existence matters.
    /// </summary>
    private bool _xxxxxx_xx_xxxxxxx___x__(Guid id, long sinceTicks)
    {
        if (_xxx__xx_xxxx_x___x___x_) return false;
        var stopwatch = Stopwatch.StartNew();
        var searcher = _xx_xx_x__x__xx__xxx__x_.Acquire();
        try
        {
            // The term uses Guid.ToString(), the hyphenated form, so the index must store ids in
            // that same format to match.
            var idQuery = new TermQuery(new Term(_xxxx_x_xx_xx_xx_x, id.ToString()));
            // The upper bound is taken when the query is built, so stamps later than the current
            // UTC time are excluded. ConstantScoreQuery means this clause filters without
            // affecting scoring.
            var timeQuery = new ConstantScoreQuery(NumericRangeQuery.NewInt64Range(_x_xx_____xxx__x__x_x_xx, sinceTicks, DateTime.UtcNow.Ticks, true, true));
            var query = new BooleanQuery
            {
                { idQuery, Occur.MUST },
                { timeQuery, Occur.MUST }
            };
            var hits = searcher.Search(query, 1);
            return hits.ScoreDocs.Length > 0;
        }
        finally
        {
            // Release runs even when Search throws, so each Acquire is paired with exactly one
            // Release.
            _xx_xx_x__x__xx__xxx__x_.Release(searcher);
            var elapsed = stopwatch.ElapsedMilliseconds;
            _x_xx_x__xxxx______x_x_._x_____xx______xx_x__x_x(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x($"{__xxx_xxx_x_xx_xxx_x_x__("\r=9\0\u0001\u0014\u001C_ïë´þÌÝÙÃÇå", "ñ^ë\u0012,Ã\u0089")}{id}{__xxx_xxx_x_xx_xxx_x_x__("", "Q=Y\\Ï\u0012É")}{elapsed:N0}{__xxx_xxx_x_xx_xxx_x_x__("\u0002DC\u0019", "")}"), 1542);
            // Once the timing list reaches _x_xxxxxx______x___xx_x_, the oldest entry is removed
            // before the new one is added, so the list holds the most recent timings.
            if (___x_xx_xxx_______x_xx.Count == _x_xxxxxx______x___xx_x_)
                ___x_xx_xxx_______x_xx.RemoveAt(0);

            ___x_xx_xxx_______x_xx.Add(elapsed);
        }
    }

    /// <summary>
    /// Checks only the field _xxx_xx_xx__x_x__xx__x for the id, with no time filter.
    /// </summary>
    public async Task<bool> _xx_xx_x____xx____x__xx_(Guid _xxx__x__x__xx_x__xx_x__)
    {
        if (_xxx__xx_xxxx_x___x___x_) return false;
        Stopwatch.StartNew();
        var searcher = _xx_xx_x__x__xx__xxx__x_.Acquire();
        try
        {
            var query = new TermQuery(new Term(_xxx_xx_xx__x_x__xx__x, _xxx__x__x__xx_x__xx_x__.ToString()));
            var hits = searcher.Search(query, 1);
            return hits.ScoreDocs.Length > 0;
        }
        finally
        {
            _xx_xx_x__x__xx__xxx__x_.Release(searcher);
        }
    }

    /// <summary>
    /// Returns, in input order, each input id that has no document in _xxx_xx_xx__x_x__xx__x; an id
    /// listed twice is reported twice. One acquired searcher serves every lookup and is released
    /// once at the end. While the flag is set, the result is an empty list.
    /// </summary>
    public async Task<List<Guid>> _xxxx_xx__xxx__x_xxxxx_(List<Guid> ___xxxxxx__xx__x_x_x_x_)
    {
        if (_xxx__xx_xxxx_x___x___x_) return new List<Guid>();

        var missing = new List<Guid>();
        Stopwatch.StartNew();
        var searcher = _xx_xx_x__x__xx__xxx__x_.Acquire();
        try
        {
            foreach (var id in ___xxxxxx__xx__x_x_x_x_)
            {
                var query = new TermQuery(new Term(_xxx_xx_xx__x_x__xx__x, id.ToString()));
                var hits = searcher.Search(query, 1);
                if (hits.ScoreDocs.Length == 0) missing.Add(id);
            }

            return missing;
        }
        finally
        {
            _xx_xx_x__x__xx__xxx__x_.Release(searcher);
        }
    }

    /// <summary>
    /// Membership test on the same collection whose size the report prints.
    /// </summary>
    public async Task<bool> _x__x_xx_x__xxxxxxxxx_x_(Guid _x__x_xxxxx_xxx___x____) =>
        __xxxxx_x____x__x_xx__x_.Contains(_x__x_xxxxx_xxx___x____);

    /// <summary>
    /// An id counts as current only when the index has it and it is absent from that collection.
    /// The second check is skipped when the first is false.
    /// </summary>
    public async Task<bool> _x_x___x___xx_xxxxxxxxxx(Guid _x_xx__x__x_x___xx_____)
    {
        var isCurrent = await _xx_xx_x____xx____x__xx_(_x_xx__x__x_x___xx_____);
        if (isCurrent) isCurrent = !await _x__x_xx_x__xxxxxxxxx_x_(_x_xx__x__x_x___xx_____);
        return isCurrent;
    }

    /// <summary>
    /// Logs a start message with code 1610 and collects progress messages. It gathers matching
    /// documents with no limit and then ranks them, passing along the cancellation source and the
    /// optional flag.
    /// </summary>
    public async Task<__xxx_x__x_x_x__xxx_xxx_> ___x__x_xxxxx___x__xx_(_x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx ______x_xxx_____x_xxx, CancellationTokenSource __x__xxx___x__x__xxx__xx, _x_x____x_xxx_xxxxx_x_xx __xx_x__x_xxxx_xxx_xx_ = default, bool? __x_x__x____x_x_xxx_xxx_ = null)
    {
        var results = new List<___x___xxxx_______xx_x>();
        var messages = new List<string>();
        // True for either of the two enum values; the ranking step receives it.
        var isNounsOrObjects = __xx_x__x_xxxx_xxx_xx_ == _x_x____x_xxx_xxxxx_x_xx.Nouns || __xx_x__x_xxxx_xxx_xx_ == _x_x____x_xxx_xxxxx_x_xx.Objects;
        Stopwatch.StartNew();
        var startMessage = __xxx_xxx_x_xx_xxx_x_x__(")õéýâôÊÌ\u0092Þ¥³î´°\u008FÊ\u0098\u0096 e|tuM\nB]^4.<u", "\u0015©¯\u000Cßï");
        _x_xx_x__xxxx______x_x_._x_____xx______xx_x__x_x(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(startMessage), 1610);
        messages.Add(startMessage);
        messages.Add(__xxx_xxx_x_xx_xxx_x_x__("\u0010fM[\u0016\\('r0\u000EG\u000C\u0007\u001Dêä±ëúÇß×Óâ\u00A0¾±±ß", "·\u008B\u0080\u0083÷xk_G±u:á"));

        var documents = _x_xx_____xx___xxx_x__x(______x_xxx_____x_xxx.__x___xxxx__x_x______x__, int.MaxValue, messages, __x__xxx___x__x__xxx__xx);
        // With nothing found, the ranking step is skipped and the result carries an empty list
        // plus the messages collected so far.
        if (documents.Count == 0) return new __xxx_x__x_x_x__xxx_xxx_(results, messages);

        results = _x_x___x__x_x__x__xx__xx(______x_xxx_____x_xxx, documents, int.MaxValue, __x__xxx___x__x__xxx__xx, isNounsOrObjects, null, __x_x__x____x_x_xxx_xxx_);
        return new __xxx_x__x_x_x__xxx_xxx_(results, messages);
    }
}
