using System;
using Ixlerio.Styles;

namespace Ixlerio.Themes {
    public class StandardTheme : ThemeBase {

        public StandardTheme
            ( IIxlerioWrapperView wrapperView )
            : base ( wrapperView ) {
            Style = new ThemeStyle ( ThemeStyleKind.Default , true );
            // Resets the shared ThemeSettings mode to its default, so constructing this theme
            // replaces any mode chosen earlier.
            ThemeSettings.CurrentMode = ThemeSettings.DefaultMode;
            wrapperView.InvalidateLayout ( );
        }


        public override void UpdateLayout ( int width, int height ) {
            // The base layout runs first; the toolbar padding, compact flag and first-item
            // selection below are then reapplied on every layout pass.
            base.UpdateLayout ( width, height );
            Toolbar.SetPadding ( 5, 15, 4, 5 );
            Toolbar.IsCompact = true;
            Toolbar.SelectIndex ( 0 );
        }

        public override Boolean HasCustomLayout { get; set; }
    }
}
