using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

/// <summary>
/// Members are listed from most to least severe, but values still rise with severity (1, 2, 4), so
/// numeric comparison ranks them. 3 and 0 are unused.
/// </summary>
public enum StartupIssueSeverity
{
    /// <summary>
    /// Local startup has failed and the app will exit
    /// </summary>
    CriticalError = 4,
    /// <summary>
    /// Local startup can be repaired
    /// </summary>
    MinorError = 2,
    /// <summary>
    /// Exiting the app due to the specified reason
    /// </summary>
    Informational = 1,
}
