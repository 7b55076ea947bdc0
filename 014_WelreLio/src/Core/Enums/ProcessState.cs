/*
 * Names process run states; Idle is zero and so the default.
 */
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

public enum ProcessState
{
    Idle = 0,
    Running = 1,
    Paused = 2,
    Stopped = 3,
}
