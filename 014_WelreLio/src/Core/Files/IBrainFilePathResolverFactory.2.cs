/*
 * Contract that records a file path for each brain id and builds path resolvers either from a
 * resource manager or directly from a path string.
 */
using System;

namespace WelreLio.Core.Files {
    public interface IBrainFilePathResolverFactory {
        void RegisterPath(Guid brainId, string brainFilePath);

        string GetBrainFilePath(BrainResourceManager brainResourceManager);

        BrainFilePathResolver CreateResolver(BrainResourceManager brainResourceManager);

        BrainFilePathResolver CreateResolver(string brainFilePath);
    }
}
