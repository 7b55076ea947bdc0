namespace Ixlerio
{
    /// <summary>
    /// The string-protection helper that some files call for a hidden string (a resource name, an
    /// error text). The calls carry no encoded literal, so it hands the empty literal to the
    /// project's decoder.
    /// </summary>
    public static class SENCRYPT
    {
        public static string ProtectionObject() => WelreLio.EncodedStringTable.Decode("", "");
    }
}
