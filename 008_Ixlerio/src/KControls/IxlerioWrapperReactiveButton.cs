/*
 * Reactive button wrapper that sets body-type attributes and react mode on construction, then
 * adjusts rounding and palette after the base color setup.
 */
using Ixlerio.ViewStructure;

namespace Ixlerio.KControls
{
    // Basic reactive button.
    public class IxlerioWrapperReactiveButton : BaseIxlerioWrapperReactiveButton
    {
        public IxlerioWrapperReactiveButton(IIxlerioWrapperView refView) : base(refView)
        {
            _ctrlAttributes = new ControlAttributes(GtCtrlType.Body, true);
            ReactionMode.Current = ReactionMode.React;
            // The redraw follows the attribute and mode setup, so the view draws the configured
            // state.
            refView.RequestRedraw();
        }

        public override void SetColorsAreGood(int col1, int col2)
        {
            // The base setup runs first so the rounding and palette settings below apply on top of
            // it.
            base.SetColorsAreGood(col1, col2);
            _myControl.SetBgRounding(y_bgRounding:5, x_bgRounding:15, y_bgRoundingRight:4, y_bgRoundingBottom:5);
            _myControl.Active_invisible_follow_parent = true;
            _myControl.SelectColorFromPalette(0);
        }

        public override bool really_active { get; set; }
    }
}
