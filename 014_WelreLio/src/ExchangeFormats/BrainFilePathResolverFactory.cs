/*
 * Builds per-brain directory paths under the configured new-brains directory and hands out
 * resolvers that map an id to a file path inside a directory. The Brain overload of CreateResolver
 * routes through GetBrainDirectoryPath, while the string overload roots its paths at the directory
 * it is given.
 */
using WelreLio.Win32;

namespace WelreLio.ExchangeFormats;

public sealed class BrainFilePathResolverFactory : IBrainFilePathResolverFactory
{
    readonly Config _config;

    public BrainFilePathResolverFactory(
        Config config
        )
    {
        _config = config;
    }

    public void EnsureExists(
        Guid brainId,
        string directoryPath
        )
    {
    }

    public string GetBrainDirectoryPath(
        Brain brain
        )
    {
        return Path.Combine(_config.NewBrainsDirectoryPath, brain.Id.ToString());
    }

    public BrainFilePathResolver CreateResolver(
        Brain brain
        )
    {
        // The lambda calls GetBrainDirectoryPath each time it runs, so it reads
        // _config.NewBrainsDirectoryPath when a path is resolved, not when the resolver is
        // created. For brain id G and file id F it yields NewBrainsDirectoryPath/G/F.
        return new BrainFilePathResolver(id => Path.Combine(GetBrainDirectoryPath(brain), id.ToString()));
    }

    public BrainFilePathResolver CreateResolver(
        string directoryPath
        )
    {
        // The directory string is captured as given and is not checked or created, so a relative
        // path stays relative to the current directory.
        return new BrainFilePathResolver(id => Path.Combine(directoryPath, id.ToString()));
    }
}
