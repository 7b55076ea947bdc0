using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    /// <summary>
    /// Used for both attachments and files to determine whether the file is moved or copied.
    /// </summary>
    public enum FileTransferMode
    {
        /// <summary>
        /// Move is 0, so a transfer mode left unset moves the file instead of copying it.
        /// </summary>
        [UmbraPreserve]
        Move = 0,

        [UmbraPreserve]
        Copy = 1
    }
}
