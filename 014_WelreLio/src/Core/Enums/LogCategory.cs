/*
 * Groups log entries by area, from startup and version to sync, numbered 0 to 6.
 */
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

public enum LogCategory
{
    Startup = 0,
    Version = 1,
    UserInteraction = 2,
    Authentication = 3,

    CloudServices = 4,
    DataAccess = 5,
    Sync = 6,
}
