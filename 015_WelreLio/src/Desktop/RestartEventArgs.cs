using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Event args for the restart event
    /// </summary>
    public class RestartEventArgs : EventArgs
    {
        /// <summary>
        /// The dialog's center
        /// </summary>
        public Point DialogCenter;


        public List<_____x__x__x__xxx_______._xxxx__x_x____xx_____>
            Changes;

        /// <summary>
        /// Whether “Open in same window” setting was changed
        /// </summary>
        public bool SameWindowChanged;


        /// <summary>
        /// Whether the restart should be a soft restart only
        /// </summary>
        public bool SoftRestart;

        public RestartEventArgs(Point center,
            List<_____x__x__x__xxx_______._xxxx__x_x____xx_____> changes,
            bool sameWindowChanged)
        {
            DialogCenter = center;
            Changes = changes;
            SameWindowChanged = sameWindowChanged;
            SoftRestart = false;
        }
    }
}
