// Gaps of AccessControl/: types its records carry that no file declares. ActivityRecord.Target holds a
// WelreLio._x____xx_x__x_____x__.RemoteItem; SearchRequestEventArgs.SelectedNodes a list of
// WelreLio._xx_xx_x___xxx_x_xx__.BackupRecord. Their callers read no member of them.
namespace WelreLio._x____xx_x__x_____x__
{
    public class RemoteItem
    {
    }
}

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public class BackupRecord
    {
    }
}
