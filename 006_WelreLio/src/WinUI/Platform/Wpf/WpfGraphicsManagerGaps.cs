// Gap: the host services the WPF graphics manager (WpfGraphicsManager.cs beside this file) takes and hands to each stage's
// WPF platform graphics, declared nowhere (010 Client/ClientInitializer.cs, not built, resolves it for its Services). No
// caller reads a member of it.
namespace WelreLio.Hosting
{
    public class HostServices
    {
    }
}
