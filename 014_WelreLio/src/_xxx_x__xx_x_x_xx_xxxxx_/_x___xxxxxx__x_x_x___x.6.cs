/*
 * Runs a multi-term text search over a token index and returns the matching thoughts, links and
 * attachments as one sorted list. Each term is read from the connection page by page. Its token
 * rows go into three id sets according to their source field. The sets of later terms narrow those
 * of the first term by intersection. The collected ids are then loaded as entities, filtered by
 * the forgotten and private flags, merged, and passed with the search text to a sorting method.
 * One stopwatch times the whole search, and each stage is logged with its elapsed milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
    public partial class _x___xxxxxx__x_x_x___x
    {
        /// <summary>
        /// The three include flags choose which token source fields count as hits. includeForgotten
        /// and excludePrivate act only when entities are loaded, after the id sets are final.
        /// </summary>
        public _x__xxxx___xx_x__x__x__ _xx__xx___x___x_x_xx_x_(___xx_xxxxx__xx_x__xx_x_ context, string searchText, bool includeSecondaryMatches, bool includeForgotten, bool excludePrivate, bool includeLinks, bool includeAttachments)
        {
            // When this context flag is false, the method returns the failure result at once and
            // never opens a connection.
            if (!context._x__x____xxxx__xx__xxx_x)
            {
                return __xxxx_xx_x_x_x_xx__x__x<_x__xxxx___xx_x__x__x__>._xxxx___xx_____x____x__x();
            }
            // The search text is lowercased before splitting, so the terms are lowercase. The same
            // lowercased text goes into the logs and to the sort.
            searchText = _____x__x___x_xxxx__x__.ToLowerInvariant(searchText);
            string[] ignoredTerms;
            // The ignoredTerms output is not used after this call. Only the returned terms drive
            // the search.
            string[] terms = _xx___xx_x___xxx____x_(searchText, true, out ignoredTerms);
            // With no usable terms, the result is a success holding an empty list, not a failure.
            if (terms.Length == 0)
            {
                return _x__xxxx___xx_x__x__x__._x__x_xx__x_xx__x__x_x_(new List<ISearchableEntity>());
            }
            // Disposing the connection closes it. Every entity load below must run inside this
            // block.
            using (______x_____xxxxx_xxx___ connection = _xxx_x__xxxxx_x__xx__x_.____x_____x_x__x__xxxx(context))
            {
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                HashSet<Guid> thoughtIds = null;
                HashSet<Guid> linkIds = null;
                HashSet<Guid> attachmentIds = null;
                int matchCount = 0;
                int totalRowCount = 0;
                // The first source field is always accepted. The other fields come from the flags;
                // includeAttachments adds three fields at once.
                HashSet<SearchToken.SourceField> acceptedTypes = new HashSet<SearchToken.SourceField>();
                acceptedTypes.Add(SearchToken.SourceField.___xx____xx____x__x_x_);
                if (includeLinks)
                {
                    acceptedTypes.Add(SearchToken.SourceField.__x_xx_x_x_xx__xx__xxx__);
                }
                if (includeSecondaryMatches)
                {
                    acceptedTypes.Add(SearchToken.SourceField.__xx__x__x_x_xx__x____x_);
                }
                if (includeAttachments)
                {
                    acceptedTypes.Add(SearchToken.SourceField.____xxxxxxx___xx_xxx_xxx);
                    acceptedTypes.Add(SearchToken.SourceField._x_x_____x_xx__x__);
                    acceptedTypes.Add(SearchToken.SourceField._xx_xx_x_x___x_x_xx_xxx);
                }
                for (int termIndex = 0; termIndex < terms.Length; termIndex++)
                {
                    string term = terms[termIndex];
                    // The first term is always searched. A later term shorter than 2 characters
                    // ends the loop, and no further terms are searched.
                    if (termIndex > 0 && term.Length < 2)
                    {
                        break;
                    }
                    HashSet<Guid> termThoughtIds = new HashSet<Guid>();
                    HashSet<Guid> termLinkIds = new HashSet<Guid>();
                    HashSet<Guid> termAttachmentIds = new HashSet<Guid>();
                    int termRowCount = 0;
                    // complete goes false when paging stops because of the row limit. A term
                    // marked incomplete does not narrow the results.
                    bool complete = true;
                    int page = 0;
                    while (true)
                    {
                        int pageRowCount = 0;
                        // Rows are fetched in pages of 1000 at offset page * 1000, so page 2
                        // starts at row 2000.
                        List<SearchToken> rows = connection.___x____x___xxxx__x_xxxx(term, page * 1000, 1000);
                        int rowLimit;
                        // Rows are filtered by accepted source field before they are counted.
                        // pageRowCount therefore counts only accepted rows, which can be fewer
                        // than rows.Count.
                        foreach (SearchToken row in rows.Where(candidate => acceptedTypes.Contains(candidate.__xxx_xxx_x_x__x__x_x__x)))
                        {
                            if (row.__xxx_xxx_x_x__x__x_x__x == SearchToken.SourceField.__x_xx_x_x_xx__xx__xxx__)
                            {
                                termLinkIds.Add(row.SourceId);
                            }
                            else if (row.__xxx_xxx_x_x__x__x_x__x == SearchToken.SourceField.____xxxxxxx___xx_xxx_xxx || row.__xxx_xxx_x_x__x__x_x__x == SearchToken.SourceField._x_x_____x_xx__x__ || row.__xxx_xxx_x_x__x__x_x__x == SearchToken.SourceField._xx_xx_x_x___x_x_xx_xxx)
                            {
                                termAttachmentIds.Add(row.SourceId);
                            }
                            else
                            {
                                termThoughtIds.Add(row.SourceId);
                            }
                            pageRowCount++;
                        }
                        termRowCount += pageRowCount;
                        // A single-term search uses a fixed limit of 1000. With several terms, the
                        // predicate on the term picks one of two configured limits.
                        rowLimit = terms.Length < 2 ? 1000 : __xxxx_xx_x__xxxxx_xx_x(term) ? _xx___xxxx_xx___xxx_xxxx : _x_xxxxx_x____x____x____;
                        // A page shorter than 1000 rows is the last one. The term then stays
                        // complete even if its row count is over the limit.
                        if (rows.Count < 1000)
                        {
                            break;
                        }
                        // Example with a single term: page 0 gives 1000 rows with 800 accepted, a
                        // total of 800, so paging goes on. Page 1 gives 1000 rows with 700
                        // accepted, a total of 1500. That is over 1000, so the term is marked
                        // incomplete.
                        if (termRowCount > rowLimit)
                        {
                            complete = false;
                            break;
                        }
                        page++;
                    }
                    totalRowCount += termRowCount;
                    // The first term's sets become the result sets, even if that term was cut
                    // short. Because of this, the sets are never null after the loop.
                    if (termIndex == 0)
                    {
                        thoughtIds = termThoughtIds;
                        linkIds = termLinkIds;
                        attachmentIds = termAttachmentIds;
                    }
                    else if (complete)
                    {
                        // Only the ids found by every complete term survive. With 50 thoughts for
                        // the first term and 30 for the second, at most 30 remain.
                        thoughtIds.IntersectWith(termThoughtIds);
                        linkIds.IntersectWith(termLinkIds);
                        attachmentIds.IntersectWith(termAttachmentIds);
                    }
                    // matchCount adds up all three sets and is recomputed after each term.
                    matchCount = thoughtIds.Count + linkIds.Count + attachmentIds.Count;
                    ____xx___xx___x_xxxxx_xx._xx_xx___x__xx_x_xx_xx__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("sG^XC\n#*V", "n¤º»³y«°") + searchText + _x___xxxx_xx_x_xxxx____("Z?ïòãäÇ\u009F", "A\u009B{v\u008AÖ") + string.Format("{0}", termIndex) + _x___xxxx_xx_x_xxxx____("³°", "iCÂ\u001A") + term + _x___xxxx_xx_x_xxxx____("¥", "ò¥\u001A\u0005") + string.Format("{0}", matchCount) + _x___xxxx_xx_x_xxxx____("\u0003j\u0011", "zYÏ\u007F8RÚr\u0085Î") + string.Format("{0}", stopwatch.ElapsedMilliseconds)), 7722);
                    // When the matches fall below the configured threshold, no further terms are
                    // searched, even if some remain.
                    if (matchCount < __x___xx___xxxxx_x__x__x)
                    {
                        break;
                    }
                }
                ____xx___xx___x_xxxxx_xx._xx_xx___x__xx_x_xx_xx__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("sG^XC\n#*V", "6(\u00A0j½@ÙC") + searchText + _x___xxxx_xx_x_xxxx____("¸ö\u00A0×ÁúÃ«", "í>LÄ¼h") + string.Format("{0}", stopwatch.ElapsedMilliseconds) + _x___xxxx_xx_x_xxxx____("7", "\r\u0011Ç3\u00A0\u0004")), 7728);
                List<ISearchableEntity> results = new List<ISearchableEntity>();
                // includeForgotten is passed to the thought query. Forgotten filtering for
                // thoughts therefore happens in the connection, not here.
                List<__x_x__xx_x__xxx_x_x____> thoughts = connection.__x___x___xx_x___xx_xxxx(thoughtIds, includeForgotten);
                if (excludePrivate)
                {
                    // When excludePrivate is set, thoughts whose ACType equals 1 are dropped from
                    // the loaded list.
                    thoughts.RemoveAll(thought => thought.ACType == 1);
                }
                ____xx___xx___x_xxxxx_xx._xx_xx___x__xx_x_xx_xx__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("uGDSS\u0017.3+\u0003\u000FNR", "þÙÜk\u0015¡¹6u§ªKØp") + searchText + _x___xxxx_xx_x_xxxx____("P^âãçºõÀÀÃÚ¬¿¡ù\u00A0Ç", "½Çk\u0086Z\u0093Î{") + string.Format("{0}", stopwatch.ElapsedMilliseconds) + _x___xxxx_xx_x_xxxx____("²", "zSF\u0088bÁ]Jk»I×\u0091\u0080")), 7735);
                results.AddRange(thoughts);
                List<_______x____xxxx___x___> links = connection.__xxxx______xx_xx_xx__x_<_______x____xxxx___x___>(linkIds);
                ____xx___xx___x_xxxxx_xx._xx_xx___x__xx_x_xx_xx__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("sG^XC\n#*V", "0~OÈ49ì") + searchText + _x___xxxx_xx_x_xxxx____("Eohkx<krwx", "<<;=l\u009B\nÍ") + string.Format("{0}", stopwatch.ElapsedMilliseconds) + _x___xxxx_xx_x_xxxx____("ù", "¢é³\u0097ì")), 7739);
                // Only links of one Kind are kept before the per-link checks.
                links = links.Where(link => link.Kind == _xxx___x_xxx___xxx____.___x___xx_x___xxx_xx_x_x).ToList<_______x____xxxx___x___>();
                List<_______x____xxxx___x___> linksToRemove = new List<_______x____xxxx___x___>();
                foreach (_______x____xxxx___x___ link in links)
                {
                    // Each link loads both end thoughts through the context. This costs two
                    // lookups per remaining link.
                    __x_x__xx_x__xxx_x_x____ thoughtA = _xxxxxx__x___xx_x___x_x_(context, link.ThoughtIdA).Thought;
                    __x_x__xx_x__xxx_x_x____ thoughtB = _xxxxxx__x___xx_x___x_x_(context, link.ThoughtIdB).Thought;
                    // A link is kept only when both of these hold. First, forgotten links are
                    // allowed, or neither end is forgotten. Second, private links are allowed, or
                    // neither end is private. Any other link is queued for removal.
                    if (includeForgotten || !thoughtA.ForgottenDateTime.HasValue && !thoughtB.ForgottenDateTime.HasValue)
                    {
                        if (!excludePrivate || thoughtA.ACType != _x_x___x_xxxx__x_xx_xx_._xx_x_x_x_xx_______x_x__(__xx_xx_x__xxxx_xx__xx_x.Private) && thoughtB.ACType != _x_x___x_xxxx__x_xx_xx_._xx_x_x_x_xx_______x_x__(__xx_xx_x__xxxx_xx__xx_x.Private))
                        {
                            continue;
                        }
                    }
                    linksToRemove.Add(link);
                }
                // Removal happens after the loop, so the list is not changed while it is being
                // enumerated.
                links.RemoveAll(link => linksToRemove.Contains(link));
                results.AddRange(links);
                List<_____xx___xxx_x__xxxxx> attachments = connection._xxx_x_x_x_x_x___x__x__x(attachmentIds);
                ____xx___xx___x_xxxxx_xx._xx_xx___x__xx_x_xx_xx__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("sG^XC\n#*V", "\u001C\u0019S·sÙ") + searchText + _x___xxxx_xx_x_xxxx____("»µ\u0013.&Ö²ÐÝ", "2y\u0084Û{\u009A") + string.Format("{0}", stopwatch.ElapsedMilliseconds) + _x___xxxx_xx_x_xxxx____("\u001B", "«Ë\u00ADD\b\u0018Êî")), 7755);
                results.AddRange(attachments);
                // Thoughts, links and attachments are handed over together, in that order. The
                // sort uses the lowercased search text.
                List<ISearchableEntity> sorted = __x__x______xx_x_xx___x_(results, searchText);
                ____xx___xx___x_xxxxx_xx._xx_xx___x__xx_x_xx_xx__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("IK@WW\u0013\"/'?\u000BJV", "©(¿\u008B^®)Bú") + searchText + _x___xxxx_xx_x_xxxx____("¥©ãøìÑÉ×\u009A", "\u0086¼ÈvÒç\u0015ð") + string.Format("{0}", sorted.Count) + _x___xxxx_xx_x_xxxx____("{\u001B!p.#/sP", "¤Mn\u000C\"") + string.Format("{0}", stopwatch.ElapsedMilliseconds) + _x___xxxx_xx_x_xxxx____("o0/\u000B\u0006R", "\u00A0è¤!¨58ï") + string.Format("{0}", totalRowCount) + _x___xxxx_xx_x_xxxx____("\u0081ÜÀÝØª¸ü", "¥¾\u009A¢v,ËPË®/cÖ")), 7760);
                return _x__xxxx___xx_x__x__x__._x__x_xx__x_xx__x__x_x_(sorted);
            }
        }

        /// <summary>
        /// Returns true when any word of text starts with prefix. Null text gives false.
        /// </summary>
        public static bool _xx_xxxx_xxx__x_xxx____x(string text, string prefix)
        {
            if (text == null)
            {
                return false;
            }
            // The words come from SplitWords(false). The prefix check is case-sensitive, so
            // "Apple" does not match the prefix "app".
            return text.SplitWords(false).ToList().Count((string word) => word.StartsWith(prefix)) > 0;
        }
    }
}
