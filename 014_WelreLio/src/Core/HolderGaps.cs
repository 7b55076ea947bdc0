// Gap: the item kinds that the core's static holders keep one shared container of (Caches: caches of
// Entities.Alpha..Zeta; Channels: message channels of Messages.Alpha..Zeta), and the cache they keep; no file declares
// them, and no caller names a member of them.
namespace WelreLio.Core.Entities
{
    public class Alpha { }
    public class Beta { }
    public class Gamma { }
    public class Delta { }
    public class Epsilon { }
    public class Zeta { }
}

namespace WelreLio.Core.Messages
{
    public class Alpha { }
    public class Beta { }
    public class Gamma { }
    public class Delta { }
    public class Epsilon { }
    public class Zeta { }
}

namespace WelreLio.Caching
{
    public class Cache<T>
    {
    }
}
