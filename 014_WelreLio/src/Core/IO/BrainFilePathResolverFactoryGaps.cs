// Gaps of BrainFilePathResolverFactory.cs (registered by the start's client registration as WelreLio.Core.IO's
// IBrainFilePathResolverFactory), declared nowhere: the storage settings it reads the brains folder from, and the resolver
// it hands out (a brain file's path from its id, as every copy of the factory builds it). The built interface asks the
// brain folder for the data layer's brain descriptor (GetBrainFolder, as SqliteBrainDataConnectionManager calls it): the
// same folder GetBrainFolderPath gives, one folder per brain id under the brains folder.
namespace WelreLio.Core.IO {
    using System;
    using System.IO;

    public sealed partial class BrainFilePathResolverFactory {
        public string GetBrainFolder(WelreLio.Data.Sqlite.BrainDescriptor brain) {
            return Path.Combine(storageSettings.BrainsFolderPath, brain.Id.ToString());
        }
    }

    public class BrainStorageSettings {
        public string BrainsFolderPath { get; set; }

        // The short root folder under which BrainStorage (WelreLio.Core.Brains) keeps a chunked file's folder, as the
        // core's start settings hold it beside the data folder (_xxxxxx__x_xxxxx__xxx__/CoreStartNames.cs).
        public string ShortRootFolderPath { get; set; }
    }

    public sealed partial class BrainFilePathResolver {
        private readonly Func<Guid, string> resolve;

        public BrainFilePathResolver(Func<Guid, string> resolve) {
            this.resolve = resolve;
        }
    }
}

// Gaps of CoreBlobStore (Core/Storage/Local), which takes this factory as the client registration binds it: the resolver
// made for a brain (Create, as CreateResolver) gives a thought's folder (the brain file path of its id) and an attachment's
// path (an internal one under its thought's data folder, an external one where its location points); the brain's marker
// file lies in the brain's folder; the data folder's name and the touch and copy of files and folders are the file utility's (BrainFileUtility,
// which the not built Core/IO/FileUtilities.cs, named by CoreBlobStore, is another version of).
namespace WelreLio.Core.IO {
    using System;
    using System.IO;
    using WelreLio.Core.Model;

    public partial interface IBrainFilePathResolverFactory {
        BrainFilePathResolver Create(Brain brain);

        string GetBrainMarkerPath(Brain brain);
    }

    public sealed partial class BrainFilePathResolverFactory {
        public BrainFilePathResolver Create(Brain brain) {
            return CreateResolver(brain);
        }

        public string GetBrainMarkerPath(Brain brain) {
            return Path.Combine(GetBrainFolderPath(brain), BrainMarkerFileName);
        }

        public static readonly string BrainMarkerFileName = "brain.marker";
    }

    public sealed partial class BrainFilePathResolver {
        public string GetSourceFolderPath(Guid sourceId) {
            return resolve(sourceId);
        }

        public string GetAttachmentPath(Attachment attachment) {
            if (!attachment.IsStoredInSubfolder) {
                return attachment.Location;
            }

            return Path.Combine(resolve(attachment.SourceId), WelreLio.Core.Files.BrainFileUtility.DataFolderName, attachment.Location);
        }
    }
}

namespace WelreLio.Core.Model {
    // An internal attachment (file or folder) is kept in its thought's data folder; an external one stays where it is.
    // (The internal folder and the files and folders imported inside a folder, which the brain client makes, are internal too.)
    public static class AttachmentStorageExtensions {
        extension(Attachment attachment) {
            public bool IsStoredInSubfolder => attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalDirectory ||
                attachment.Type == AttachmentType.InternalFolder || attachment.Type == AttachmentType.InternalSubFile ||
                attachment.Type == AttachmentType.InternalSubFolder;
        }
    }
}

namespace WelreLio.Core.Files {
    using System;
    using System.IO;

    public partial class BrainFileUtility {
        public static readonly string DataFolderName = "data";

        public static void Touch(string path, bool create) {
            if (File.Exists(path)) {
                File.SetLastWriteTimeUtc(path, DateTime.UtcNow);
            } else if (Directory.Exists(path)) {
                Directory.SetLastWriteTimeUtc(path, DateTime.UtcNow);
            } else if (create) {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.Create(path).Close();
            }
        }

        public static void CopyDirectory(string sourcePath, string destinationPath, bool overwrite, bool clearReadOnly, bool skipHidden) {
            Directory.CreateDirectory(destinationPath);
            foreach (string file in Directory.GetFiles(sourcePath)) {
                File.Copy(file, Path.Combine(destinationPath, Path.GetFileName(file)), overwrite);
            }

            foreach (string directory in Directory.GetDirectories(sourcePath)) {
                CopyDirectory(directory, Path.Combine(destinationPath, Path.GetFileName(directory)), overwrite, clearReadOnly, skipHidden);
            }
        }
    }
}
