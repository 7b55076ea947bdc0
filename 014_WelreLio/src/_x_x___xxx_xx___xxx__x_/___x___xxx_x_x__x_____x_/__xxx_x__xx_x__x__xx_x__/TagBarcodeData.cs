using System;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__
{

    /// <summary>
    /// Contains the information embedded into a 2D barcode image.
    /// </summary>
    public class TagBarcodeData
    {
        /// <summary>
        /// A tag's unique identifier.
        /// </summary>
        public Guid TagId { get; set; }

        /// <summary>
        /// Welrelio's unique identifier to which the tag belongs.
        /// </summary>
        public Guid BrainId { get; set; }

        /// <summary>
        /// A WelreLio URI
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// Encapsulates the origin of the barcode and the payload.
        /// </summary>
        public BarcodeOrigin Origin { get; set; }
    }
}
