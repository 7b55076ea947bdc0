namespace WelreLio.Localization.Types
{
    public enum Platform
    {
        Windows,

        Linux,

        OSX,
    }
}
