using System;

namespace WelreLio.Core.Paths
{
    public interface IBrainFilePathResolverFactory
    {
        /// <summary>
        /// Sets welrelio id and root path that later path resolution depends on.
        /// </summary>
        void Initialize(Guid brainId, string rootPath);

        string GetContainerName(IBrainFileDescription fileDescription);

        IBrainFilePathResolver AzureBrainFilePathResolver(IBrainFileDescription fileDescription);

        /// <summary>
        /// Builds a resolver straight from a connection string, with no file description.
        /// </summary>
        IBrainFilePathResolver CreateAzureBrainFilePathResolver(string connectionString);
    }
}
