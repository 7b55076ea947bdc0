/*
 * Carries a search request's text, context, filter list and option flags as event data, each held
 * in a publicly settable property.
 */
using System;

namespace WelreLio.Search
{
    public class SearchRequestedEventArgs : System.EventArgs
    {      
        public string SearchText { get; set; }
        public string SearchContext { get; set; }
        /// <summary>
        /// Filters has no initializer, so it stays null until a caller assigns a list.
        /// </summary>
        public System.Collections.Generic.List<WelreLio.Model.SearchFilter> Filters { get; set; }
        public bool IncludeNotes { get; set; }
        public bool IncludeAttachments { get; set; }
        public bool IncludeLinks { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool IncludeArchived { get; set; }
    }
}
