using WelreLio.Umbra;

namespace WelreLio.Core.Enums;

/// <summary>
/// Right is 0 and is therefore the default. The values carry no [UmbraPreserve], unlike most of the
/// enums here.
/// </summary>
public enum ThoughtOrdering
{
    /// <summary>
    /// Thoughts are logically ordered with the main thought at the left
    /// </summary>
    Right = 0,
	/// <summary>
	/// Thoughts are logically ordered with the main thought at the right
	/// </summary>
	Left = 1,
	/// <summary>
	/// Thoughts are logically ordered with the main thought at the center
	/// </summary>
	Center = 2,
}
