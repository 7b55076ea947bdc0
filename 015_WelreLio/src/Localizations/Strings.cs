// Gap: ~88 files (confirmation dialogs, commands, preferences ...) read their texts with Strings.Get(key),
// Strings.Get(key, 0, false) or Strings.Get(key, args), with `using WelreLio.Localizations;`; no Strings is
// declared. The localization class of the tree is WelreLio.___xx_xxx_________xx_x__.Localization, whose
// GetText overloads take the same arguments (the unbuilt twin Localizer.2.cs names them Get).
namespace WelreLio.Localizations
{
    public static class Strings
    {
        public static string Get(string key, int index = 0, bool useFallback = false) => Localization.GetText(key, index, useFallback);

        public static string Get(string key, params string[] args) => Localization.GetText(key, args);

        public static string Get(string key, int index, params string[] args) => Localization.GetText(key, index, args);
    }
}
