/*
 * Builds storage paths for a brain's files under the configured base folder, giving each brain a
 * folder named by its Id; the resolvers it creates turn a file id into a path inside a brain's
 * folder or any given folder.
 */
using System;
using System.IO;

namespace WelreLio.Core.Storage;

/// <summary>
/// Resolves file paths relative to the configured base path for file-based brain storage.
/// </summary>
public sealed class FileBrainFilePathResolverFactory : IBrainFilePathResolverFactory
{
    private readonly FileStorageOptions _storageOptions;

    public FileBrainFilePathResolverFactory(FileStorageOptions storageOptions)
    {
        _storageOptions = storageOptions;
    }

    public void Initialize(Guid brainId, string path)
    {
    }

    public string GetBrainFolderPath(Brain brain)
    {
        var brainFolderPath = Path.Combine(_storageOptions.BasePath, brain.Id.ToString());
        return brainFolderPath;
    }

    public FilePathResolver CreateResolver(Brain brain)
    {
        // The folder path is worked out again on each resolver call, so it reads BasePath as it is
        // at that moment.
        return new FilePathResolver(fileId => Path.Combine(GetBrainFolderPath(brain), fileId.ToString()));
    }

    public FilePathResolver CreateResolverForFolder(string folderPath)
    {
        return new FilePathResolver(fileId => Path.Combine(folderPath, fileId.ToString()));
    }
}
