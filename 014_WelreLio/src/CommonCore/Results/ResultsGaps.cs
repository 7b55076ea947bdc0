// Gap: the results of xx_x_xx_xxx_x__xx___.cs (another version of the built results of Core/Responses, which have no
// sync preparation or metadata result) carry these, declared nowhere; no caller reads a member of them.
namespace WelreLio.CommonCore.Model
{
    public enum SyncKind
    {
    }

    public enum SyncScope
    {
    }

    public class SyncSession
    {
    }

    public static class Metadata
    {
        public class MetadataInfo
        {
        }
    }
}
