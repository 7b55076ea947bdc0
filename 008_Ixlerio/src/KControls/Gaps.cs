// Types that the KControls files name and no file declares (no twin under a readable name), with only
// what their callers use.
namespace Ixlerio.KControls
{
    /// <summary>How the reactive buttons react; constructing one switches the shared mode.</summary>
    public static class ReactionMode
    {
        public const string React = nameof(React);

        public static string Current { get; set; }
    }

    /// <summary>
    /// A reactive button hosted in a wrapper view: its control attributes and its control (made when its
    /// colours are first set).
    /// </summary>
    public abstract class BaseIxlerioWrapperReactiveButton
    {
        protected readonly IIxlerioWrapperView RefView;
        protected Ixlerio.ViewStructure.ControlAttributes _ctrlAttributes;
        protected ReactiveControl _myControl;

        protected BaseIxlerioWrapperReactiveButton(IIxlerioWrapperView refView)
        {
            RefView = refView;
        }

        public abstract bool really_active { get; set; }

        public virtual void SetColorsAreGood(int col1, int col2)
        {
            if (_myControl == null) _myControl = new ReactiveControl();
        }
    }

    /// <summary>A reactive button's control: its background rounding, whether it follows its parent's visibility, and its palette colour.</summary>
    public class ReactiveControl
    {
        public bool Active_invisible_follow_parent { get; set; }
        public int PaletteIndex { get; private set; } = -1;
        public (int Y, int X, int YRight, int YBottom) BgRounding { get; private set; }

        public void SetBgRounding(int y_bgRounding, int x_bgRounding, int y_bgRoundingRight, int y_bgRoundingBottom)
        {
            BgRounding = (y_bgRounding, x_bgRounding, y_bgRoundingRight, y_bgRoundingBottom);
        }

        public void SelectColorFromPalette(int index)
        {
            PaletteIndex = index;
        }
    }
}

namespace Ixlerio.ViewStructure
{
    /// <summary>The kinds of control a control's attributes name.</summary>
    public enum GtCtrlType
    {
        Body
    }

    /// <summary>A control's attributes: its kind and the option the control passes with it.</summary>
    public class ControlAttributes
    {
        public readonly GtCtrlType Type;
        public readonly bool Option;

        public ControlAttributes(GtCtrlType type, bool option)
        {
            Type = type;
            Option = option;
        }
    }
}
