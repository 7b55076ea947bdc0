using System;
using System.Collections.Generic;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio.___x_xx_xx_xx_xx_x___x__;

namespace WelreLio._xxxxx_x__xx_xx_xx_____
{
    /// <summary>
    /// Event args: Get Brain element (document) by text
    /// </summary>
    public class ElementByTextEventArgs : EventArgs
    {
        /// <summary>
        /// Specifies the name of the UUID property storedin <b>Properties</b> of the returned Brain element.
        /// </summary>
        public string _x_____xx__xx_xx___x__xx
        { get; set; }


        /// <summary>
        /// Defaults to null when the caller leaves it unset.
        /// </summary>
        public string _x_____xx__x___x__x_xxxx{ get; set; }

        /// <summary>
        /// No initializer, so this list stays null until a caller assigns it; readers should check
        /// for null before iterating.
        /// </summary>
        public List<__xxx_xxxxx______xxxx_x_> __xxxx___x_x_x___xxx_xx{ get; set; }

        /// <summary>
        /// If true, also include unmodified document (not updated yet), otherwise just updated documents
        /// </summary>
        public bool __xxxx_x_xx_x____xxx__x_ { get; set; }

        /// <summary>
        /// Like the other flags here, this defaults to false when not set, so handlers see every
        /// option off unless the caller turns it on.
        /// </summary>
        public bool _x_xx__________xx_x_x__ { get; set; }

        public bool _xx__xxxx_x_xxx_x_xx__ { get; set; }

        public bool __xx___xxxxx_x____xx__x_ { get; set; }

        public bool _x______x___xx_x___xxx_ { get; set; }

        public bool _xxxx__x__xxxx_x_x_xxxx_ { get; set; }
    }
}
