/*
 * Event arguments that carry a single Guid, set by the code that raises the event.
 */
using System;

namespace WelreLio.___x_x____xxx_x_____xx__.__x_xx_____x_xx_xxx__x_x {
    public class __x__xxx_x_xxxxxx_xx__x : EventArgs {
        public Guid __x__x____x____xx____ {
            get;
            set;
        }
    }
}
