/*
 * Event data that bundles a search's text, scope, category inclusion flags and result list into
 * one settable object.
 */
using WelreLio._xxxxxx___xxx____xx_x__x;

namespace WelreLio.Search;

public class SearchEventArgs : EventArgs
{
    public string? SearchText { get; set; }

    public string? SearchScope { get; set; }

    /// <summary>
    /// Results has no initializer, so it stays null until something assigns a list, even though its
    /// type is not marked nullable.
    /// </summary>
    public List<__x_xx_x_xx__x__x__xx___> Results { get; set; }

    public bool IncludeForgotten { get; set; }

    public bool IncludeNotes { get; set; }

    public bool IncludeAttachments { get; set; }

    public bool IncludeLinks { get; set; }

    public bool IncludeTags { get; set; }

    public bool IsPartial { get; set; }
}
