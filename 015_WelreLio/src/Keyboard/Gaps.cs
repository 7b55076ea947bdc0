// Gap: the search box's quick searches (Keyboard/TagQuickSearch.cs, Keyboard/LinkTypeQuickSearch.cs) derive from
// QuickSearch, and the tag search keeps a SelectTag; no file of WelreLio.KeyboardSearch declares either. Only
// TagQuickSearch compiles against them yet, and it reads none of their members.
namespace WelreLio.KeyboardSearch
{
    /// <summary>A quick search the search box opens.</summary>
    public class QuickSearch
    {
    }

    /// <summary>The tag chosen in the tag quick search.</summary>
    public class SelectTag
    {
    }
}
