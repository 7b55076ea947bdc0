// Gap: the brain file description and brain file path resolver that the path resolver factories (WelreLio.Core.Files,
// WelreLio.Core.Paths) and the data store's blob store (WelreLio.Core.DataStore) name, declared nowhere; here once, in
// WelreLio.Core, which encloses those namespaces. No caller here calls a member of them.
namespace WelreLio.Core
{
    public interface IBrainFileDescription
    {
    }

    public interface IBrainFilePathResolver
    {
    }
}
