namespace Ixlerio
{
    /// <summary>The display mode Defaults.Mode1 starts in (named there, declared nowhere).</summary>
    public enum DisplayMode
    {
        Standard
    }
}
