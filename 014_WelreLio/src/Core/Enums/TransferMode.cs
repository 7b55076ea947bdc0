/*
 * Move is zero and so is the default; Copy is 1.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum TransferMode
    {
        [UmbraPreserve]
        Move = 0,
        [UmbraPreserve]
        Copy = 1,
    }
}
