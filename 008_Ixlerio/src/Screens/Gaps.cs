// Types that the Screens files name and no file declares (no twin under a readable name), with only
// what their callers use.
namespace Ixlerio.Screens
{
    /// <summary>The mode the screens run in; a screen records its own before the view refreshes.</summary>
    public static class ScreenSettings
    {
        public const string MainMode = nameof(MainMode);

        public static string CurrentMode { get; set; }
    }

    /// <summary>A screen hosted in a wrapper view: its style and its layout (made on the first resize).</summary>
    public abstract class ScreenBase
    {
        protected readonly IIxlerioWrapperView View;

        protected ScreenBase(IIxlerioWrapperView view)
        {
            View = view;
        }

        public Ixlerio.Styling.ScreenStyle Style { get; protected set; }

        public ScreenLayout Layout { get; private set; }

        public abstract bool IsMainScreen { get; set; }

        public virtual void OnResize(int width, int height)
        {
            if (Layout == null) Layout = new ScreenLayout();
        }
    }

    /// <summary>A screen's layout: its margins, whether it sizes itself, and the item it is arranged from.</summary>
    public class ScreenLayout
    {
        public bool AutoSize { get; set; }
        public int ArrangedFrom { get; private set; } = -1;
        public (int Left, int Top, int Right, int Bottom) Margins { get; private set; }

        public void SetMargins(int left, int top, int right, int bottom)
        {
            Margins = (left, top, right, bottom);
        }

        public void Arrange(int index)
        {
            ArrangedFrom = index;
        }
    }
}

namespace Ixlerio.Styling
{
    /// <summary>The kinds of screen style.</summary>
    public enum StyleKind
    {
        Default
    }

    /// <summary>A screen's style: its kind and the option the screen passes with it.</summary>
    public class ScreenStyle
    {
        public readonly StyleKind Kind;
        public readonly bool Option;

        public ScreenStyle(StyleKind kind, bool option)
        {
            Kind = kind;
            Option = option;
        }
    }
}
