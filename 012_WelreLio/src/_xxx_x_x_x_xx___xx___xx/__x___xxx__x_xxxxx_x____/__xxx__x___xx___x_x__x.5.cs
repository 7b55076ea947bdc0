/*
 * Runs searches against a Lucene.Net index and supports them with query rewriting, index backup
 * and term listing. The search entry point checks a flag, a blocked key and an already active
 * search for the same key, can cancel and wait out that earlier search, then registers the key and
 * runs the prepared state's worker on the thread pool. Query text is rewritten in three steps:
 * matching spans are swapped for placeholders, the remaining words are analysed and may gain
 * wildcards, and the placeholders are put back. Backup copies the files of a snapshot commit into
 * a directory while a flag and a lock file mark the copy in progress.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Util;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxx_x_x_x_xx___xx___xx.__x___xxx__x_xxxxx_x____._x____xx__xx_xxxxx_xx__x____;

namespace WelreLio._xxx_x_x_x_xx___xx___xx.__x___xxx__x_xxxxx_x____
{
    public partial class __xxx__x___xx___x_x__x : ISearcher, IDisposable
    {
        /// <summary>
        /// Starts a search for the request's key and completes only when the worker started on the
        /// last line returns; every early exit reports through the error callback except the flag
        /// check, which returns before any search id exists.
        /// </summary>
        public async Task ______x_x__x_x_xx_x_x_x(_xxx__xxx__x____x____x__ __xx__x_x___x_xx______x, Guid @as, Action<Guid> _xxxx__x_x_x_x_xx__xx_, Action<Guid, Int32, Int32, Int32> _xx___________x_xx_x_x__, Action<Guid, Int32, Int32, Int32> ____xxxx__xxx_xx__x_xxx_, Action<Guid, string> __x__xxx__x___xxxx__xx_x, bool ____x_xx__x__x___x_____ = false)
        {
            // The state object carries every callback and this instance so that the worker run by
            // Task.Run can reach them.
            var state = new x();
            state._xxxx__x_x_x_x_xx__xx_ = _xxxx__x_x_x_x_xx__xx_;
            state.hc = this;
            state.__xx__x_x___x_xx______x = __xx__x_x___x_xx______x;
            state.____xxxx__xxx_xx__x_xxx_ = ____xxxx__xxx_xx__x_xxx_;
            state._xx___________x_xx_x_x__ = _xx___________x_xx_x_x__;
            state.__x__xxx__x___xxxx__xx_x = __x__xxx__x___xxxx__xx_x;

            // Returns silently, before a search id is created, when this flag is set.
            if (__xx_xx__x___xxx_xx_xx__) { return; }

            // This id identifies the search in callbacks and is the value stored for the key once
            // the search is registered.
            state._xxxxx_x_xxxxx___xx___x_ = Guid.NewGuid();

            // A key found in this collection is refused: the message is logged under code 2335 and
            // sent to the error callback with the new id.
            if (__xxx___xxx_____x____xx.Contains(state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__))
            {
                string message = $"{__x_x_____xx______x_xxx._xxxxx__xxx___xxxxx____x}" + _x___xx__x_xx_xxx____x_x("0UlDE]\0a", "") + $"{state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__}";

                _xxx____xx__xxx_xxxx__xx.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(message, new object[] { }), 2335);
                state.__x__xxx__x___xxxx__xx_x?.Invoke(state._xxxxx_x_xxxxx___xx___x_, message);

                return;
            }

            state._xx___x__xx_xxx____xxx_x = _x___xxxx__x_xxxx___xx_._xx__x_x_x__xx_______x_x(__xxx__x_x_____xx______._xx_x_____x__xxx_x_xx_x_(state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__));

            // True when at least one of the three Guids is set; a forced run and a failed check
            // below both clear it and replace the loaded data with a fresh empty object.
            state._x_x_x_x__x__x_x__xxx = state._xx___x__xx_xxx____xxx_x.__xx______x_xxx_xxx_xxxx != Guid.Empty || state._xx___x__xx_xxx____xxx_x._____xx_xx__xx_x_____x__ != Guid.Empty || state._xx___x__xx_xxx____xxx_x._x_x_x_x_x__x_x_xxxx_x != Guid.Empty;

            // A forced run discards the loaded data and, when the key is already active, stops the
            // earlier run before continuing.
            if (____x_xx__x__x___x_____)
            {
                state._x_x_x_x__x__x_x__xxx = false;
                state._xx___x__xx_xxx____xxx_x = new _x___xxxx__x_xxxx___xx_();

                if (________x__xx_x_x__xx_x_.Contains(state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__))
                {
                    // An earlier run with a cancellation source is cancelled and its source
                    // removed, so a later forced run does not cancel it again.
                    if (_x_x__xxx__xx_____x_x_x.TryGetValue(state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__, out CancellationTokenSource cancellation))
                    {
                        cancellation.Cancel();
                        __________x__x__xx_x_xxx.__xxx_xxx_xxxxxxxx___x_(_x_x__xxx__xx_____x_x_x, state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__);
                    }

                    // Without a stored running id the code only waits; with one, that earlier id
                    // receives the error callback and its entry is removed first. Either way it
                    // polls every 500 ms until the key leaves the active collection.
                    if (!_x_x____xx____xx_x_xxx_x.TryGetValue(state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__, out Guid runningId))
                    {
                        while (________x__xx_x_x__xx_x_.Contains(state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__))
                        {
                            await Task.Delay(500);
                        }
                    }
                    else
                    {
                        string message = $"{__x_x_____xx______x_xxx._xxx___x_x_xxx__xx_xx_x_}" + _x___xx__x_xx_xxx____x_x("8]TL]Uxi", "") + $"{state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__}";

                        _xxx____xx__xxx_xxxx__xx.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(message, new object[] { }), 2356);

                        state.__x__xxx__x___xxxx__xx_x?.Invoke(runningId, message);
                        __________x__x__xx_x_xxx.__xxx_xxx_xxxxxxxx___x_(_x_x____xx____xx_x_xxx_x, state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__);

                        while (________x__xx_x_x__xx_x_.Contains(state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__))
                        {
                            await Task.Delay(500);
                        }
                    }
                }
            }
            else if (________x__xx_x_x__xx_x_.Contains(state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__))
            {
                // Without forcing, a key that is already active is refused and reported instead of
                // waited for.
                string message = $"{__x_x_____xx______x_xxx.________x_xx__x_____xxx}" + _x___xx__x_xx_xxx____x_x("-ViC@^\r\u001E", "\u0015«þMQ¥Z\u0010¨Òi\u0082D") + $"{state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__}";

                _xxx____xx__xxx_xxxx__xx.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(message, new object[] { }), 2369);

                state.__x__xxx__x___xxxx__xx_x?.Invoke(state._xxxxx_x_xxxxx___xx___x_, message);

                return;
            }

            // The loaded data is kept only if this asynchronous check for the key returns true;
            // otherwise the search starts from an empty object.
            if (state._x_x_x_x__x__x_x__xxx)
            {
                if (!await _______xx_xx__xxx_xx___(state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__))
                {
                    state._x_x_x_x__x__x_x__xxx = false;
                    state._xx___x__xx_xxx____xxx_x = new _x___xxxx__x_xxxx___xx_();
                }
            }

            // Registering the key before the worker runs makes later calls for the same key take
            // the refusal or forced-wait paths above.
            ________x__xx_x_x__xx_x_.__xx_xxxx_xx__xxx____x__(state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__);
            // TryAdd keeps an existing entry, so the stored id changes only once the earlier entry
            // has been removed.
            _x_x____xx____xx_x_xxx_x.TryAdd(state.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__, state._xxxxx_x_xxxxx___xx___x_);

            // Awaiting Task.Run keeps the worker off the caller's thread while the returned task
            // still completes only when the worker does.
            await Task.Run(state.hd);
        }

        /// <summary>
        /// Reports progress: stamps the current UTC time for the search id, forwards the three
        /// values to the callback under the callback id when one is given, and restarts the
        /// stopwatch so its elapsed time counts from this report.
        /// </summary>
        private void ___xxx__xxxx__xxxx__xxx_(Guid searchId, Action<Guid, int, int, int> progressCallback, Guid callbackId, int value1, int value2, int value3, ref Stopwatch stopwatch)
        {
            // The update lambda ignores the old value, so the entry always holds the latest report
            // time.
            _xxx_____xx_x_xx_xx_x_x_.AddOrUpdate(searchId, DateTime.UtcNow, (_, _) => DateTime.UtcNow);

            if (progressCallback != null)
            {
                progressCallback(callbackId, value1, value2, value3);
            }
            stopwatch.Restart();
        }

        /// <summary>
        /// Builds the placeholder for one protected span: a fixed prefix followed by the Guid in
        /// its default hyphenated form.
        /// </summary>
        private static string __x___xx___x_xxx____x___(Guid id) { return $"{_x___xx__x_xx_xxx____x_x("¤ÊÚÖõíý\u009Bô\u0080ö", "")}{id}"; }

        /// <summary>
        /// Replaces each match of the request type's static regex with a placeholder and returns
        /// the id-to-original map that restoring needs.
        /// </summary>
        private string __xxxxxx_____x_xxx_xxx_x(string query, out Dictionary<Guid, string> replacements)
        {
            MatchCollection matches = _xxx__xxx__x____x____x__.__x__x_x__x____xx__xx_xx.Matches(query);

            replacements = new Dictionary<Guid, string>();

            var result = query;

            // Matches are replaced from last to first so the indexes of earlier matches still
            // point into unchanged text; for 'a k:v b' with one match at index 2 of length 3, the
            // result is 'a ' plus the placeholder plus ' b'.
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                Match match = matches[i];
                var id = Guid.NewGuid();

                replacements.Add(id, match.Value);

                // Remove(index) keeps only the text before the match, and the text after the match
                // is appended unchanged.
                result = string.Concat(result.Remove(match.Index), __x___xx___x_xxx____x___(id), result.AsSpan(match.Index + match.Length));
            }

            return result;
        }

        /// <summary>
        /// Restores placeholders word by word: the text before the marker, the original span and
        /// any text after the Guid are joined, and every word gets the same trailing separator
        /// before the final Trim.
        /// </summary>
        private static string _xxx___x_xx______xx__x__(string query, Dictionary<Guid, string> replacements)
        {
            string[] words = query.Split(' ', StringSplitOptions.RemoveEmptyEntries);

            var builder = new StringBuilder();

            foreach (var word in words)
            {
                Match marker = _xx________xxxx___xxx__.Match(word);

                if (!marker.Success)
                {
                    builder.Append(word + _x___xx__x_xx_xxx____x_x("u", ""));
                }
                else
                {
                    Match idMatch = __x_x_xxxxxx___xx___x__.Match(word);

                    // A word whose Guid cannot be found maps to Guid.Empty, which no key made by
                    // NewGuid equals, so the word is kept as it is.
                    Guid id = idMatch.Success ? new Guid(idMatch.Value) : Guid.Empty;

                    replacements.TryGetValue(id, out string original);

                    string restored = original == null ? word : word.Remove(marker.Index) + original + word.Substring(idMatch.Index + idMatch.Length);

                    builder.Append(restored + _x___xx__x_xx_xxx____x_x("\u0086", "ï»s\u0087ÍaGáò\u0017"));
                }
            }

            return builder.ToString().Trim();
        }

        /// <summary>
        /// Joins words for an alternative query: words in one set are dropped, '*' can be trimmed
        /// from both ends, and the given separator goes only between two neighbours that are both
        /// outside a second set, compared lowercased.
        /// </summary>
        private static string ___x_xx_x__xxx___xx_x_xx(string[] words, string separator, bool trimWildcards = false)
        {
            var list = words.ToList();

            list.RemoveAll(w => __x__x____xxxxx___xx_x_x.Contains(w));

            if (trimWildcards)
            {
                list = list.Select(w => w.Trim('*')).ToList();
            }

            var builder = new StringBuilder();

            for (int i = 0; i < list.Count; i++)
            {
                var word = list[i];

                // The last word never gets the separator, so none trails at the end; three
                // ordinary words w1, w2, w3 become w1, separator, w2, separator, w3, with the
                // fixed strings around each separator.
                if (i != list.Count - 1 &&
                    !_xxx__x_xxxxxx_xxxx.Contains(word.ToLowerInvariant()) &&
                    !_xxx__x_xxxxxx_xxxx.Contains(list[i + 1].ToLowerInvariant()))
                {
                    builder.Append(word + _x___xx__x_xx_xxx____x_x("\u0083", "Z^3·\n¤7\u0085nåY") + separator + _x___xx__x_xx_xxx____x_x("\u0097", "uCj\u0094øn"));
                }
                else
                {
                    builder.Append(word + _x___xx__x_xx_xxx____x_x("ò", ""));
                }
            }

            return builder.ToString().Trim();
        }

        /// <summary>
        /// Rewrites a query: protected spans become placeholders, the words are processed, then
        /// placeholders are restored, so the same map must flow from the first step to the last.
        /// </summary>
        private string __xx_xx__x_xx_xx__x__x_x(string query, bool analyze, bool addWildcard)
        {
            string[] words = __xxxxxx_____x_xxx_xxx_x(query, out Dictionary<Guid, string> replacements).Split(' ', StringSplitOptions.RemoveEmptyEntries);

            // Placeholders whose field passes the check are already expanded here; only those
            // still present in the output are put back by the restore step.
            string processed = _xx_______x_xx_x__xxxx__(words, replacements, analyze, addWildcard);

            return _xxx___x_xx______xx__x__(processed, replacements);
        }

        /// <summary>
        /// Processes words left to right, tracking whether the current word lies inside a quoted
        /// phrase or a group, because words there are copied verbatim and never given a wildcard.
        /// </summary>
        private string _xx_______x_xx_x__xxxx__(string[] words, Dictionary<Guid, string> replacements, bool analyze, bool addWildcard)
        {
            var builder = new StringBuilder();
            var inPhrase = false;
            var inGroup = false;

            for (int i = 0; i < words.Length; i++)
            {
                var word = words[i];
                Match marker = _xx________xxxx___xxx__.Match(word);

                // Words with this ending or in this set are copied as they are.
                if (word.EndsWith(_x___xx__x_xx_xxx____x_x("5", "°èµÏ[\u008AÉ]")) || __x__x____xxxxx___xx_x_x.Contains(word))
                {
                    builder.Append(word + _x___xx__x_xx_xxx____x_x("\u0086", "\u009AUcSèg@â\u009BÖ"));
                }
                else if (marker.Success)
                {
                    Match idMatch = __x_x_xxxxxx___xx___x__.Match(word);

                    Guid id = idMatch.Success ? new Guid(idMatch.Value) : Guid.Empty;

                    replacements.TryGetValue(id, out string original);

                    if (original != null)
                    {
                        // The field name is everything before the first ':' of the original span.
                        string field = original.Remove(original.IndexOf(':'));

                        // For a field outside the set, the original is emitted whole when it ends
                        // with a special character, otherwise it goes through term processing;
                        // either way it is added without the separator the other branches append.
                        if (!__xx____xxx__xx____.Contains(field))
                        {
                            builder.Append(_x_________xxx__xxxxx_.Any(c => original.EndsWith(c))
                                ? original
                                : __xx__x_xxx_x_x_x_xxxx_x(original, analyze, addWildcard));

                            continue;
                        }
                    }

                    // A placeholder with no original or with a listed field stays as the
                    // placeholder, to be restored after processing.
                    builder.Append(word + _x___xx__x_xx_xxx____x_x("\n", "\u0096¥ñûTßh&"));
                }
                else if (_x_________xxx__xxxxx_.Any(c => word.Contains(c)))
                {
                    // The state before this word is kept so that a word which opens or closes a
                    // phrase or group also gets no wildcard.
                    var wasInPhrase = inPhrase;
                    var wasInGroup = inGroup;

                    // An odd number of double quotes toggles the phrase state, except that an
                    // unclosed quote on the last word does not open a phrase; a last word '"red'
                    // outside a phrase leaves inPhrase false.
                    if (word.Count(c => c == '"') % 2 == 1)
                    {
                        if (inPhrase || i != words.Length - 1)
                        {
                            inPhrase = !inPhrase;
                        }
                    }

                    if (word.StartsWith(_x___xx__x_xx_xxx____x_x("§", "")) || word.StartsWith(_x___xx__x_xx_xxx____x_x("`", "\u008F5\nl")) || word.StartsWith(_x___xx__x_xx_xxx____x_x("¢", "¶Û\t>Lv\u0084lDÌÂ,c")))
                    {
                        inGroup = true;
                    }

                    if (word.EndsWith(_x___xx__x_xx_xxx____x_x("\u000F", "")) || word.EndsWith(_x___xx__x_xx_xxx____x_x("t", "òM\u0097QH3 ×\\ÔWnë4¦ýø ")) || word.EndsWith(_x___xx__x_xx_xxx____x_x("\u001D", "ñÊÇÛÒÄi°¢e")))
                    {
                        inGroup = false;
                    }

                    // A word counts as negated when it starts with '!' or '-', or when the word
                    // before it equals this string.
                    var isNegated = word.StartsWith('!') || word.StartsWith('-') || (i != 0 && words[i - 1] == _x___xx__x_xx_xxx____x_x("\u0001\u0019\t", "éÉÊÐÛ\u008D<E"));
                    var isQuoted = (word.StartsWith('"') && word.EndsWith('"')) || (word.StartsWith(_x___xx__x_xx_xxx____x_x("\u009Cå", "")) && word.EndsWith(_x___xx__x_xx_xxx____x_x("m\u001A", "\u001B+ Ê©J\u000C²")));

                    // A special character at the end counts only when the character before it is
                    // not a backslash; a one-character word never counts, because Length - 2 is
                    // then negative.
                    bool endsWithSpecial = _x_________xxx__xxxxx_.Any(c =>
                    {
                        if (word.EndsWith(c) && word.Length - 2 >= 0)
                        {
                            var w = word;
                            return w[w.Length - 2] != '\\';
                        }
                        return false;
                    });

                    bool matchesFirst = new Regex(_x___xx__x_xx_xxx____x_x("", "°ÒIcÚ§R'ò"), RegexOptions.Compiled).IsMatch(word);
                    bool matchesSecond = new Regex(_x___xx__x_xx_xxx____x_x("", ""), RegexOptions.Compiled).IsMatch(word);
                    // A wildcard is added only when every condition allows it, including the
                    // phrase and group state both before and after the word.
                    var wildcard = addWildcard && !wasInPhrase && !inPhrase && !wasInGroup && !inGroup && !isNegated && !isQuoted && !endsWithSpecial && !matchesFirst && !matchesSecond;

                    var term = __xx__x_xxx_x_x_x_xxxx_x(word, analyze, wildcard) + _x___xx__x_xx_xxx____x_x("a", "Î{\u0098^¥");

                    builder.Append(term);
                }
                else if (!inPhrase && !inGroup) { builder.Append(__xx__x_xxx_x_x_x_xxxx_x(word, analyze, addWildcard) + _x___xx__x_xx_xxx____x_x("\u0088", "µ\u0094\u0001]ë¬¬Ó")); }
                else { builder.Append(word + _x___xx__x_xx_xxx____x_x("ª", "Ù\u008A«zó7ã\"tR»")); }
            }

            return builder.ToString().Trim();
        }

        /// <summary>
        /// Optionally analyses a term with the analyzer for a fixed field, joining the produced
        /// tokens with spaces, and then optionally appends '*'.
        /// </summary>
        private string __xx__x_xxx_x_x_x_xxxx_x(string term, bool analyze, bool addWildcard)
        {
            string result = term;

            if (analyze)
            {
                var builder = new StringBuilder();

                using (TokenStream stream = _x_x_xx__x____x_xxx__x_x.GetTokenStream(_x___x_x_x__x____x_x, new StringReader(term)))
                {
                    ICharTermAttribute termAttribute = stream.AddAttribute<ICharTermAttribute>();
                    // Reset before the first IncrementToken and End after the last follow the
                    // TokenStream usage contract; the using block then closes the stream.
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

            // The length check stops an input that analyses to no tokens from becoming a bare '*'.
            if (addWildcard && result.Length > 0) { result += "*"; }

            return result;
        }

        public List<string> __x___xx________xx_xxx__(string ___x_xxx___x__x_xx_xx___) { return _xxx__xx__xx_xx___xxx_(___x_xxx___x__x_xx_xx___); }

        /// <summary>
        /// Returns at most one alternative form of the input: when splitting gives more than one
        /// part, the parts are rejoined with another separator and wildcards trimmed, and the
        /// result is kept only if it differs from the trimmed input; blank or single-part input
        /// gives an empty list.
        /// </summary>
        public static List<string> _xxx__xx__xx_xx___xxx_(string _xx_xx_xx_x_x_xx__x__x_x)
        {
            string trimmed = _xx_xx_xx_x_x_xx__x__x_x.Trim();

            if (string.IsNullOrEmpty(trimmed)) { return new List<string>(); }

            string[] parts = trimmed.Split(_x___xx__x_xx_xxx____x_x("\u0010", "³\u0016oöÆ¨ÍÊ@"), StringSplitOptions.RemoveEmptyEntries);
            List<string> alternatives = new List<string>();

            if (parts.Length > 1)
            {
                string joined = ___x_xx_x__xxx___xx_x_xx(parts, _x___xx__x_xx_xxx____x_x("j~", ""), true);

                if (joined != trimmed) { alternatives.Add(joined); }
            }

            return alternatives;
        }

        /// <summary>
        /// Completes with true without doing any work.
        /// </summary>
        public async Task<bool> __x_x_xxxx__xx_xxxx_xx__()
        {
            return true;
        }

        /// <summary>
        /// Copies the files of a snapshot commit into a backup directory, named from the current
        /// UTC time when none is given, and returns whether the copy finished.
        /// </summary>
        public async Task<bool> _xxxxx__x__xx_x_x___xx_x(string __xx__xxx_xx__xxxx___xx = null, bool ___x_xx_x_xxx___xx__x__ = false)
        {
            if (__xx__xxx_xx__xxxx___xx == null) { __xx__xxx_xx__xxxx___xx = ____xxx_x_x___x__x___xxx(DateTime.UtcNow); }

            // The flag marks a backup in progress and is cleared in finally on every exit,
            // together with deleting the lock file and releasing the snapshot.
            _xx_x_____x_xx_xxxxx_xx = true;

            string lockFile = Path.Combine(__xx__xxx_xx__xxxx___xx, _xxx______x_x__xxx__xx__);

            // The snapshot is taken before the try block and released in finally on every path.
            IndexCommit commit = _x__x__xx____x__x__x_x_x.Snapshot();

            try
            {
                ICollection<string> fileNames = commit.FileNames;

                Directory.CreateDirectory(__xx__xxx_xx__xxxx___xx);

                // Returning here still runs finally; File.Delete does not throw for the lock file,
                // which does not exist yet.
                if (___x_xx_x_xxx___xx__x__) { return false; }

                // An empty lock file in the target directory marks it while the copy is running.
                await File.Create(lockFile).DisposeAsync();

                foreach (string fileName in fileNames)
                {
                    // One file name is never copied; another is always copied over, and every
                    // other file is copied only when the target lacks it, so repeating a backup
                    // into the same directory copies only new files.
                    if (!string.Equals(fileName, _x___xx__x_xx_xxx____x_x("XÎì've", "\u0002&\u000F¦ßå"), StringComparison.InvariantCultureIgnoreCase))
                    {
                        string target = Path.Combine(__xx__xxx_xx__xxxx___xx, Path.GetFileName(fileName));

                        if (string.Equals(fileName, _x___xx__x_xx_xxx____x_x("RMH[X*?!w\u0007\u0002\0", "c\u008D6ùÛÑ9\u0085"), StringComparison.InvariantCultureIgnoreCase) || !File.Exists(target))
                        {
                            // The source path joins the index directory with the name as listed,
                            // while the target uses only its file-name part.
                            string source = Path.Combine(__x_xxx_xx_x_xx_xx____x_, fileName);

                            await using (FileStream input = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
                            await using (FileStream output = new FileStream(target, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true))
                            {
                                await input.CopyToAsync(output);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged under code 2881 and reported as false instead of being
                // thrown.
                _xxx____xx__xxx_xxxx__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("\u00AD\u009D\u0084\u0092w,q{BCFXZd>\"y\t\t\n\u0010\u0004\u00ADª\u009BÝçÅÈÄÏ«¦¾íþ", "£7`\u00AD¬Ë¡¦_\u0089^") + $"{ex}", new object[] { }), 2881);

                return false;
            }
            finally
            {
                _x__x__xx____x__x__x_x_x.Release(commit);

                _xx_x_____x_xx_xxxxx_xx = false;

                File.Delete(lockFile);
            }
        }

        /// <summary>
        /// Lists the subdirectories of a configured directory, newest first by creation time unless
        /// ordering is turned off; a missing directory gives an empty list.
        /// </summary>
        public async Task<List<string>> _x__xx_x_xx_xxx_xx_xx__x(bool __x__xxx_xx_xx_x__xx__x = true)
        {
            List<string> result = new List<string>();

            if (Directory.Exists(______xxx____x__x__xxx_))
            {
                List<string> directories = Directory.GetDirectories(______xxx____x__x__xxx_).ToList();

                if (__x__xxx_xx_xx_x__xx__x) { directories = directories.OrderByDescending(d => new DirectoryInfo(d).CreationTimeUtc).ToList(); }

                result.AddRange(directories);
            }

            return result;
        }

        /// <summary>
        /// Opens a new reader on the index directory, reads every term of the given field in the
        /// index's term order as UTF-8 text, and disposes the reader; a field without terms gives
        /// an empty list.
        /// </summary>
        public List<string> _xxxxx_x__x____x_x__xxxx(string _x_xxxxx_x_______xx_x)
        {
            List<string> terms = new List<string>();

            using (DirectoryReader reader = DirectoryReader.Open(_xx_x_xxxx___x_xxx_xxxx_))
            {
                var termsEnum = MultiFields.GetFields(reader).GetTerms(_x_xxxxx_x_______xx_x)?.GetEnumerator();

                if (termsEnum != null)
                {
                    BytesRef term;

                    while ((term = termsEnum.Next()) != null) { terms.Add(term.Utf8ToString()); }
                }
            }

            return terms;
        }
    }
}
