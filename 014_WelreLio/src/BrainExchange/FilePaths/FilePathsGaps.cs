// Gap of BrainFilePathResolverFactory.cs, declared nowhere: the factory interface it implements in this namespace
// (nothing calls the factory through it, so it has no member yet).
namespace WelreLio.BrainExchange.FilePaths
{
    public interface IBrainFilePathResolverFactory
    {
    }
}
