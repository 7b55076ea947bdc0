// Types that the Themes files name and no file declares (no twin under a readable name), with only
// what their callers use.
namespace Ixlerio.Themes
{
    /// <summary>The kinds of theme style.</summary>
    public enum ThemeStyleKind
    {
        Default
    }

    /// <summary>A theme's style: its kind and the option the theme passes with it.</summary>
    public class ThemeStyle
    {
        public readonly ThemeStyleKind Kind;
        public readonly bool Option;

        public ThemeStyle(ThemeStyleKind kind, bool option)
        {
            Kind = kind;
            Option = option;
        }
    }

    /// <summary>The display mode the views read, shared by every theme; a theme sets it when it is made.</summary>
    public static class ThemeSettings
    {
        public const string DefaultMode = nameof(DefaultMode);

        public static string CurrentMode { get; set; }
    }

    /// <summary>A theme hosted in a wrapper view: its style and its toolbar (the main page's, made on the first layout pass).</summary>
    public abstract class ThemeBase
    {
        protected readonly IIxlerioWrapperView WrapperView;

        protected ThemeBase(IIxlerioWrapperView wrapperView)
        {
            WrapperView = wrapperView;
        }

        public ThemeStyle Style { get; protected set; }

        public Ixlerio.Desktop.PrismToolbar Toolbar { get; private set; }

        public abstract bool HasCustomLayout { get; set; }

        public virtual void UpdateLayout(int width, int height)
        {
            if (Toolbar == null) Toolbar = new Ixlerio.Desktop.PrismToolbar();
        }
    }
}
