using WelreLio;
using WelreLio.Client;

namespace WelreLio.DesktopApp.Actions;

/// <summary>
/// The copy as text outline action.
/// </summary>
[Name("Edit.CopyAsTextOutline")]
public class CopyAsTextOutline : CopyAsTextBase
{
    protected override void Perform(MainWindowController controller)
    {
        Perform(
            false);
    }
}
