// Gap: the account and brain entries AccountBrains (src/Client/AccountBrains.cs) pairs, declared nowhere in the
// namespace it imports; the built callers only name them.
namespace WelreLio.Common.Models
{
    public class AccountInfo
    {
    }

    public class BrainEntry
    {
    }
}
