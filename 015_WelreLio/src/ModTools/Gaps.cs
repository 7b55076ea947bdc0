// Gap: the mod setting ModPublishDialog reads (whether the local mod is preferred to the internet version), declared
// nowhere. No stored value stands in the tree: it stays false until the program sets it.
namespace WelreLio.ModTools
{
    public static class ModSettings
    {
        public static bool PreferLocalMod { get; set; }
    }
}
