/*
 * Operating systems that ParseLines tells apart when it decides whether to strip mnemonic markers.
 */
namespace WelreLio.Localizations.Types
{
    public enum Platform
    {
        Windows,

        Linux,

        OSX,
    }
}
