// Gap: BrainSettings.2.cs calls DecodeString, whose copies (BrainSettings.4/.5/.6) are not built yet; it forwards to the
// project's decoder. Drop this file when one of those partials is built.
namespace WelreLio.Core
{
    public partial class BrainSettings
    {
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    }
}
