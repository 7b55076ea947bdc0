using System;
using WelreLio.___x_xx_xx_xx_xx_x___x__;

namespace WelreLio._xxxxx_x__xx_xx_xx_____
{
    /// <summary>
    /// Holds a last-run time with no logic of its own.
    /// </summary>
    public class ConnectionLastRun
    {
        /// <summary>
        /// An unset DateTime below stays DateTime.MinValue.
        /// </summary>
        public ___xx_xxxxx__x____xx_xx _x_x__x__x__x_xxxx_x___ { get; set; }
        /// <summary>
        /// When was the run last time
        /// </summary>
        public DateTime __xx__x__xx__xxx__xxx___ { get; set; }
    }
}
