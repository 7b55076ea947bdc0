/*
 * Chooses move or copy for a transfer; Move is the zero default.
 */
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

public enum TransferMode
{
    [UmbraPreserve]
    Move = 0,
    [UmbraPreserve]
    Copy = 1,
}
