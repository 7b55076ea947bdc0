// Gap: types that files of WelreLio.Core name and no file declares; their callers use no member of them.
namespace WelreLio.Core
{
    public class ErrorInfo
    {
    }
}

namespace WelreLio.Core.Hosting
{
    public enum RunMode
    {
    }
}

namespace WelreLio.Core.Brains.Common
{
    public class LayoutItem
    {
    }
}

namespace WelreLio.Core.DataStore
{
    public interface IQueueWorkItem
    {
    }
}
