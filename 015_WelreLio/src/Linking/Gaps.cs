// Gap: the linking preference BrainLinkingDialog reads (whether its option starts turned off), declared nowhere. No
// stored value stands in the tree: it stays false until the program sets it.
namespace WelreLio.Linking
{
    public static class LinkingPreferences
    {
        public static bool DisabledByDefault { get; set; }
    }
}
