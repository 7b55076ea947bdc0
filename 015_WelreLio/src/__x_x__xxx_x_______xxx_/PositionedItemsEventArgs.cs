/*
 * Event data bundling a point, a list of items and an alternate flag, with a public Handled field
 * that starts false.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_ {
    public class PositionedItemsEventArgs: EventArgs {
        public Point Location;
        public System.Collections.Generic.List<___xx_x___x_x_xx_xx_x_x> Items;
        public bool IsAlternate;
        public bool Handled;
        public PositionedItemsEventArgs(Point location, System.Collections.Generic.List<___xx_x___x_x_xx_xx_x_x> items, bool isAlternate){
            this.Location = location;
            // The caller's list is kept by reference, not copied.
            this.Items = items;
            this.IsAlternate = isAlternate;
            this.Handled = false;
        }
    }
}
