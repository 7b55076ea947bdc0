// Gap: what StoragePaths (this folder: the app's storage paths under the start's data root, on the core's start settings
// and the app's description, both of which the start puts in the container) names and no file declares, and the path
// resolver it is under another name. 014 Core/Storage/Local/CoreBlobStore, which the client registration binds as the blob
// store, asks an IBrainPathResolver (Core/Storage/Local/CoreBlobStoreGaps.cs) for its cached images' and files' paths by
// key and an attachment's backup path by backup id: the three keyed paths of StoragePaths, in the same order as its
// copies (the blob store's own copy FileSystemBlobStore asks its path provider the same three, by name, name and
// attachment with version): the named file, the nested named file, and the attachment's versioned file.
namespace WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x
{
    public partial class StoragePaths : WelreLio.Core.Paths.IBrainPathResolver
    {
        string WelreLio.Core.Paths.IBrainPathResolver.GetImageCachePath(string key)
        {
            return GetNamedFilePath(key);
        }

        string WelreLio.Core.Paths.IBrainPathResolver.GetFileCachePath(string key)
        {
            return GetNestedNamedFilePath(key);
        }

        string WelreLio.Core.Paths.IBrainPathResolver.GetBackupPath(WelreLio.Core.Model.Attachment attachment, System.Guid backupId)
        {
            return GetVersionedFilePath(attachment, backupId);
        }
    }

    // The storage names class (the scrambled copies of the core registration register it as a singleton; the built one
    // registers Core.Storage.StorageManager in its place): the working file's name StoragePaths combines with the working
    // folder. The line of the scrambled client logic (010 __xx_______x_xx__x_x____.4.cs) that reads it is, in its readable
    // twin (Client/ClientLogic.SyncSettings.cs), the client's brain file extension (WelreLio.Shared.Constants.FileNames.BrainExtension,
    // which no file gives).
    public partial class FileUtils
    {
        public static string BrainExtension => WelreLio.Shared.Constants.FileNames.BrainExtension;
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    // The app description's system values StoragePaths reads to shorten a folder on Windows without long-path support:
    // the system family is the fourth value the start hands the description's factory (005 MacMain.CreateAppInfo; its
    // readable twins hand OsFamily there, 005 MacPlatformRegistration and 013 PlatformInfoProvider), held as Interface;
    // the long-path support (LongPathMode, LongPathSupport.None in the readable copies) the start hands none of: none (0).
    public static class AppDescriptionStorageNames
    {
        extension(AppDescription description)
        {
            public ____xx_xxxxx__x__xx_.__x_xx_xx_x_x__xxxxx_x_ OsFamily => description.Interface;

            public int _xx_x_x____x__x_xxx_xx_ => 0;
        }
    }
}
