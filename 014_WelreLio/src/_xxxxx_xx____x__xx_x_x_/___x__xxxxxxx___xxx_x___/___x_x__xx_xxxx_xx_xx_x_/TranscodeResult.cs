using System;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_
{
    public class TranscodeResult
    {
        #region Properties
        /// <summary>
        /// GUID of transcode request
        /// </summary>
        public Guid ___x___x_xx_xxx___x_xxx_ { get; set; }

        /// <summary>
        /// GUID of source request
        /// </summary>
        public Guid _xxxxxxx___x__ { get; set; }

        /// <summary>
        /// Transcoded file path
        /// </summary>
        public string _x_____xx__xxxxx__xxx_x { get; set; }

        /// <summary>
        /// File V2 type and extension
        /// </summary>
        public __x_x__xxxx_x____x_x___ _x__x_xx__x__xx__xxx_x__ { get; set; }
        #endregion Properties
    }
}
