/*
 * Groups services into eight categories numbered 1 to 8; zero matches none.
 */
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

public enum ServiceCategory
{
    Notifications = 1,
    Sync = 2,
    Vault = 3,
    Update = 4,
    Pool = 5,
    Subscription = 6,
    Click = 7,
    License = 8,
}
