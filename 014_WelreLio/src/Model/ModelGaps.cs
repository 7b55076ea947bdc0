// Gap: BrainModelBuilderExtensions keeps a type token for each of these model kinds; no file declares them.
namespace WelreLio.Model
{
    public static class ModelTypes
    {
        public class KindA { }
        public class KindB { }
        public class KindC { }
        public class KindD { }
        public class KindE { }
        public class KindF { }
    }
}

namespace WelreLio.Model
{
    // Gap: MemberInfo.IsOwnAccount asks whether the member's account is the member itself; declared nowhere.
    public static class IdentityHelper
    {
        public static bool IsSameAccount(System.Guid accountId, System.Guid id) => accountId == id;
    }
}
