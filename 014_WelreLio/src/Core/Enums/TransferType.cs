using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    /// <summary>
    /// enum value is the type of transfer
    /// </summary>
    public enum TransferType
    {
        /// <summary>
        /// ClientUpload is 0, so an unset transfer reads as an upload.
        /// </summary>
        [UmbraPreserve]
        ClientUpload = 0,

        [UmbraPreserve]
        ClientDownload = 1,

        [UmbraPreserve]
        Delta = 2
    }
}
