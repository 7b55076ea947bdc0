/*
 * Carries a search's outcome to event handlers: the query text and context, the result items, and
 * flags for completion, cancellation, partial or further results, and local or server origin.
 */
using System;
using System.Collections.Generic;
using WelreLio.SearchResults;

namespace WelreLio.Search
{
    public class SearchCompletedEventArgs : EventArgs
    {
        public string SearchText { get; set; }

        public string SearchContext { get; set; }

        public List<SearchResultItem> Results { get; set; }

        public bool IsCompleted { get; set; }

        public bool IsCancelled { get; set; }

        public bool HasMoreResults { get; set; }

        public bool IsPartial { get; set; }

        public bool IncludesLocalResults { get; set; }

        public bool IncludesServerResults { get; set; }
    }
}
