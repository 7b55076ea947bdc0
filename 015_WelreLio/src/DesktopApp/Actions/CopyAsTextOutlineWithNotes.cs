using WelreLio;
using WelreLio.Client;

namespace WelreLio.DesktopApp.Actions;

/// <summary>
/// The copy as text outline with notes action.
/// </summary>
[Name("Edit.CopyAsTextOutlineWithNotes")]
public class CopyAsTextOutlineWithNotes : CopyAsTextBase
{
    protected override void Perform(MainWindowController controller)
    {
        Perform(
            true);
    }
}
