/*
 * Holds one search's hits and messages; both lists are stored as passed to the constructor and
 * can't be replaced afterwards.
 */
using System.Collections.Generic;

namespace WelreLio.Searching
{
    public class SearchResult
    {
        public List<WelreLio.Indexing.SearchHit> Hits { get; private set; }

        public List<string> Messages { get; private set; }

        public SearchResult(List<WelreLio.Indexing.SearchHit> hits, List<string> messages)
        {
            Hits = hits;
            Messages = messages;
        }
    }
}
