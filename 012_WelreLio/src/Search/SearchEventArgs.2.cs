/*
 * Event data for a search: its text and the original text, the list of matches, whether it
 * completed or was cancelled, and flags for including notes, attachments, tags and archived items.
 */
namespace WelreLio.Search;

public class SearchEventArgs : EventArgs
{
    public string SearchText { get; set; }
    public string OriginalText { get; set; }
    public List<SearchResults.SearchMatch> Matches { get; set; }
    public bool IsComplete { get; set; }
    public bool IsCancelled { get; set; }
    public bool IncludeNotes { get; set; }
    public bool IncludeAttachments { get; set; }
    public bool IncludeTags { get; set; }
    public bool IncludeArchived { get; set; }
}
