/*
 * Builds on-disk paths for brains from the configured brains folder. A brain's folder is that
 * folder joined with the brain's Id, and each resolver maps a file Id to a same-named entry inside
 * one folder.
 */
namespace WelreLio.Core.IO {
    using System;
    using System.IO;

    public sealed partial class BrainFilePathResolverFactory : IBrainFilePathResolverFactory {
        private readonly BrainStorageSettings storageSettings;

        public BrainFilePathResolverFactory(BrainStorageSettings storageSettings) {
            this.storageSettings = storageSettings;
        }

        public void RegisterBrainFolder(Guid brainId, string folderPath) {
        }

        public string GetBrainFolderPath(Brain brain) {
            return Path.Combine(storageSettings.BrainsFolderPath, brain.Id.ToString());
        }

        public BrainFilePathResolver CreateResolver(Brain brain) {
            // The brain's folder is recomputed from the settings on every lookup rather than
            // captured when the resolver is created.
            return new BrainFilePathResolver(fileId => Path.Combine(GetBrainFolderPath(brain), fileId.ToString()));
        }

        public BrainFilePathResolver CreateResolver(string folderPath) {
            return new BrainFilePathResolver(fileId => Path.Combine(folderPath, fileId.ToString()));
        }
    }
}
