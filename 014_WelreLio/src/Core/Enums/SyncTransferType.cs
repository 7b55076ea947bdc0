/*
 * Transfer kinds numbered 0 to 2; ClientUpload is zero and so is the default.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum SyncTransferType
    {
        [UmbraPreserve]
        ClientUpload = 0,
        [UmbraPreserve]
        ClientDownload = 1,
        [UmbraPreserve]
        Delta = 2,
    }
}
