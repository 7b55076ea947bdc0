namespace Ixlerio
{
    /// <summary>
    /// The one-argument string-protection call of the Markdown converters (Obfuscated.Create), defined
    /// nowhere. The calls carry no key, so it hands the literal to the project's decoder, which returns
    /// a literal without a key as given.
    /// </summary>
    public static class Obfuscated
    {
        public static string Create(string text) => WelreLio.EncodedStringTable.Decode(text, "");
    }
}
