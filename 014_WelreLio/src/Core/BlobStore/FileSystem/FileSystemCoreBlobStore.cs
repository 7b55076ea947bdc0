/*
 * Implements a blob store on the local disk: attachments, per-brain assets, snapshots and markers
 * are each mapped to a file or folder path and then read, written, copied, moved or deleted there.
 * Attachment paths come from a per-brain resolver obtained from the factory, while assets,
 * snapshots, markers and trash locations come from StoragePaths. Reads go through the two ReadFile
 * helpers, which return an open shared-read stream or NotFound. Writes copy the caller's stream
 * fully, and attachment writes go through a side file that replaces the target. Moves that can hit
 * locked files go through MoveWithRetry.
 */
using WelreLio.Core.Localization;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;
using WelreLio.Sys.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace WelreLio.Core.BlobStore.FileSystem;

/// <summary>
/// IsLocal is always true, so callers can assume every path here is on the local file system.
/// </summary>
public sealed class FileSystemCoreBlobStore : ICoreBlobStore
{
    /// <summary>
    /// Source of full paths for brain assets, snapshots, markers and trash entries, as opposed to
    /// attachment paths.
    /// </summary>
    private readonly StoragePaths                       _storagePaths;
    /// <summary>
    /// Gives a path resolver per BrainKey for attachment and thought-folder paths, and the brain
    /// root folder for DeleteBrain.
    /// </summary>
    private readonly IBrainFilePathResolverFactory      _filePathResolverFactory;
    public FileSystemCoreBlobStore(StoragePaths storagePaths, IBrainFilePathResolverFactory filePathResolverFactory)
    {
        _storagePaths = storagePaths;
        _filePathResolverFactory = filePathResolverFactory;
    }
    /// <summary>
    /// Reads key[0] through key[3] to build a seed, then XORs each character with (seed + i*7) %
    /// 255; % binds tighter than ^, so only the mask is reduced. For a seed of 300 at index 2 the
    /// mask is (300+14)%255 = 59.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char    seed    =       (char)(key[0] + key[1] + key[2] + key[3]);
        char[]  chars   =       text.ToCharArray();
        for (int i=0; i<chars.Length; i++)
        {
            chars[i]    =       (char)(chars[i] ^ (seed + (i * 7)) % 255);
        }
        return                  new string(chars);
    }
    public bool                         IsLocal => true;
    /// <summary>
    /// Returns NotFound for a missing file and a failure result when the file exists but cannot be
    /// opened. Anything thrown by the existence check itself is logged and rethrown.
    /// </summary>
    private BlobReadResult     ReadFile(string path)
    {
        try
        {
            System.IO.FileInfo      info            =       new System.IO.FileInfo(path);
            if ( info.Exists )
            {
                try
                {
                    // The returned stream stays open and belongs to the result, so the caller must
                    // dispose it. Sharing write and delete lets other writers replace the file
                    // while it is being read.
                    return          BlobReadResult.FromStream(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete), info.LastWriteTimeUtc);
                }
                catch ( Exception   openError )
                {
                    // Open errors are turned into a failure result holding the path and exception
                    // text, not thrown.
                    return          ResultFactory<BlobReadResult>.Failure(    $"{Decode("", "/CO/ú\u0082\u0087nn")}"             +
                                                                                path                                       +
                                                                                $"{Decode("", "\rÓ)Ò\u0080\u0095\"")}"     +
                                                                                $"{openError}");
                }
            }
            return                  BlobReadResult.NotFound();
        }
        catch ( Exception    error )
        {
            _logger.Error( LogMessage.Format(    $"{Decode("", "Ý¶ÂèÑ2")}"             +
                                                    path                                  +
                                                    $"{Decode("9QR", "!½¢â\u0099ßíè")}"   +
                                                    $"{error}"));
            // Rethrows with the original stack after logging, so callers still see the exception.
            throw;
        }
    }
    /// <summary>
    /// Overwrites any existing file in place, with no side file and no read-only handling, and
    /// creates the parent folder first. The length is the output position after the copy, meaning
    /// the number of bytes written.
    /// </summary>
    private BlobWriteResult WriteFile(Stream source, string path)
    {
        long                length  =               -1;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using ( Stream output = File.Open(path, FileMode.Create) )
        {
            source.CopyTo(output);
            length          =               output.Position;
        }
        return                  BlobWriteResult.Success(length);
    }
    /// <summary>
    /// The resolver maps the attachment to its full file path before the shared read helper runs.
    /// </summary>
    public BlobReadResult ReadAttachment(BrainKey brainKey, Attachment attachment)
    {
        string path = _filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment);
        return ReadFile(path);
    }
    /// <summary>
    /// Lets a caller read an attachment without an Attachment object. Location is joined onto the
    /// thought folder, so a rooted location would replace the folder entirely under Path.Combine.
    /// </summary>
    public BlobReadResult ReadAttachment(BrainKey brainKey, Guid thoughtId, AttachmentType type, string location)
    {
        string path = Path.Combine(_filePathResolverFactory.GetResolver(brainKey).GetThoughtFolderPath(thoughtId), location);
        return ReadFile(path);
    }
    /// <summary>
    /// A missing file is reported as a successful length of 0, so callers cannot tell it apart from
    /// an empty file by this result.
    /// </summary>
    public ValueResult<long> GetAttachmentLength(BrainKey brainKey, Attachment attachment)
    {
        string path = _filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment);
        if ( !File.Exists(path) )
        {
            return              ValueResult<long>.Success(0);
        }
        return                  ValueResult<long>.Success(new FileInfo(path).Length);
    }
    /// <summary>
    /// Writes to a side file next to the target, stamps its modification time, and then swaps it in
    /// place of any existing file. The target's read-only flag is cleared for the swap and set
    /// again afterwards.
    /// </summary>
    public BlobWriteResult WriteAttachment(BrainKey brainKey, Attachment attachment, Stream data, bool overwrite)
    {
        long length = -1;
        string path = _filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment);
        // With overwrite false an existing file is never touched and a failure is returned before
        // anything is written.
        if ( !overwrite && File.Exists(path) )
        {
            return              ResultFactory<BlobWriteResult>.Failure( Localizer.GetText(Decode("\u0008&)\r\u001B^1\u0017ééÒöÓÍÎÒÄ\u0081³»ª\u0094\u0094", ""),    path));
        }
        string      folder      =       Path.GetDirectoryName(path);
        Directory.CreateDirectory(folder);
        // The side file sits in the same folder so the later File.Move stays on one volume.
        string      tempPath    =       Path.Combine(folder, Path.GetFileName(path) + Decode("PÌëýõÓÍ", ""));
        // Stays null unless the existing file's attribute is read successfully, and null means the
        // read-only flag is left alone on both sides of the swap.
        bool?       wasReadOnly;
        using ( Stream output = File.Open(tempPath, FileMode.Create) )
        {
            data.CopyTo(output);
            length          =               output.Position;
        }
        {
            // Copies the attachment's recorded modification time onto the new file so it does not
            // show the write time.
            DateTime?   modified    =               attachment.FileModificationDateTime;
            if ( modified.HasValue )
            {
                File.SetLastWriteTimeUtc(tempPath, modified.Value);
            }
            wasReadOnly             =               default;
            if ( File.Exists(path) )
            {
                try
                {
                    FileInfo        existing    =               new FileInfo(path);
                    wasReadOnly     =               existing.IsReadOnly;
                }
                catch ( Exception   readError )
                {
                    _logger.Warning(LogMessage.Format(    $"{Decode("\"\u0016\u0016\u0019óþø÷ñ\u0086ÊÑÏ¶\u00A0¾°þ\u0097\u0089\u0092\u009E/f~{g\u0005_G[5-o9;D", "×\"©Ãå")}"           +
                                                            path                                    +
                                                            $"{Decode("~k", "©\u000Eú\u0091f;\u0089ÂLÙõØ¿²")}"         +
                                                            $"{readError}"));
                }
            }
            {
                bool?           readOnly    =               wasReadOnly;
                // True only when wasReadOnly has a value and that value is true. A failed clear is
                // only logged, and File.Delete may then throw on the read-only file.
                if ( bool.Equals(readOnly.GetValueOrDefault(), true) & readOnly.HasValue )
                {
                    try
                    {
                        FileInfo    target      =               new FileInfo(path);
                        target.IsReadOnly = false;
                    }
                    catch ( Exception   clearError )
                    {
                        _logger.Warning(LogMessage.Format(    $"{Decode("\u0013%\u0007\u000E\u0002\réèàµøÊÙÐÚÓ¯£³û\u0090\u008C\u0091\u0093Óicxb\u0002ZDVJ l<<A", "fÛ`³NT\u0083\u009B×ô²þ¸od")}"   +
                                                                path                                    +
                                                                $"{Decode("dE", "\u00AD4°Ëµ÷\u0012iê¤p")}"           +
                                                                $"{clearError}"));
                    }
                }
                // File.Delete does not throw when the path is missing, so the first write of an
                // attachment reaches File.Move the same way.
                File.Delete(path);
                File.Move(tempPath, path);
                readOnly                =               wasReadOnly;
                // Sets the read-only flag again only on a file that had it before, so a replaced
                // read-only attachment keeps it.
                if ( bool.Equals(readOnly.GetValueOrDefault(), true) & readOnly.HasValue )
                {
                    try
                    {
                        FileInfo    target      =               new FileInfo(path);
                        target.IsReadOnly = true;
                    }
                    catch ( Exception   setError )
                    {
                        _logger.Warning(LogMessage.Format(    $"{Decode("", "\u0087øØo\u0002É^Kìãª¤")}"           +
                                                                path                                    +
                                                                $"{Decode("->", "ýj.\u0080>*")}"          +
                                                                $"{setError}"));
                    }
                }
                return              BlobWriteResult.Success(length);
            }
        }
    }
    /// <summary>
    /// Deletes each attachment's file if present and skips missing ones. Any delete error
    /// propagates and stops the loop, leaving later attachments in place.
    /// </summary>
    public OperationResult DeleteAttachments(         BrainKey brainKey, HashSet<Attachment> attachments)
    {
        foreach ( Attachment attachment in attachments )
        {
            string      path    =       _filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment);
            if ( File.Exists(path) )
            {
                File.Delete(path);
            }
        }
        return                  OperationResult.FromErrors(null);
    }
    /// <summary>
    /// Removes the whole brain folder tree. The true argument is passed straight to the helper.
    /// </summary>
    public OperationResult DeleteBrain(BrainKey brainKey)
    {
        FileSystemHelper.DeleteDirectory(_filePathResolverFactory.GetBrainFolderPath(brainKey), true);
        return                  OperationResult.FromErrors(null);
    }
    /// <summary>
    /// Builds the asset's path relative to storage from the brain id, with alternate picking one of
    /// two fixed suffixes. Read, write, delete and time lookup all share this, so they always agree
    /// on the file.
    /// </summary>
    private string              GetBrainAssetRelativePath(         Guid brainId, bool alternate)
    {
        return                  $"{Decode("", " Ì¹6\u001E>e²\u0080x|\u00163")}"                     +
                                brainId                                                            +
                                $"{Decode("Z", "aëý)Ëe*kÍ\u001F\u0005")}"                +
                                ( alternate ? $"{Decode("jAIB", "ñé1\u0010³")}"          : $"{Decode("=:<", "ª\u0096®]c\u00A0@8\u0092ó")}");
    }
    public BlobReadResult ReadBrainAsset(Guid brainId, bool alternate)
    {
        string      path    =       _storagePaths.GetFullPath(GetBrainAssetRelativePath(brainId, alternate));
        return                  ReadFile(path);
    }
    /// <summary>
    /// Uses the plain WriteFile path, so an existing asset is truncated in place rather than
    /// swapped in.
    /// </summary>
    public BlobWriteResult WriteBrainAsset(Guid brainId, Stream data, bool alternate)
    {
        string      path    =       _storagePaths.GetFullPath(GetBrainAssetRelativePath(brainId, alternate));
        return                  WriteFile(                                        data,                                        path);
    }
    public void DeleteBrainAsset(Guid brainId, bool alternate)
    {
        string      path    =       _storagePaths.GetFullPath(GetBrainAssetRelativePath(brainId, alternate));
        if ( File.Exists(path) )
        {
            File.Delete(path);
        }
    }
    /// <summary>
    /// Unlike GetAttachmentLength, a missing asset is a failure here, not a default value. The time
    /// is returned in UTC.
    /// </summary>
    public ValueResult<DateTime> GetBrainAssetModificationTime(                        Guid brainId, bool alternate)
    {
        string      path    =       _storagePaths.GetFullPath(GetBrainAssetRelativePath(brainId, alternate));
        if ( !File.Exists(path) )
        {
            return              ResultFactory<ValueResult<DateTime>>.Failure( $"{Decode("{-'7y\u0004\u0008\u000B\u0006\\íåå¸úÞÄÇÏ", "")}");
        }
        FileInfo    info    =       new FileInfo(path);
        return                  ValueResult<DateTime>.Success(info.LastWriteTimeUtc);
    }
    /// <summary>
    /// Succeeds only when more than 100 bytes were written. Shorter output or any exception during
    /// the write is swallowed, the partial file is deleted, and a failure with a null error list is
    /// returned.
    /// </summary>
    public BlobWriteResult WriteSnapshot(Stream data, string name)
    {
        string      path    =       _storagePaths.GetSnapshotPath(name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        long        length  =               -1;
        try
        {
            using ( Stream output = File.Open(path, FileMode.Create) )
            {
                data.CopyTo(output);
                length      =               output.Position;
            }
            if ( length > 100 )
            {
                return          BlobWriteResult.Success(length);
            }
        }
        catch ( Exception )
        {
        }
        if ( File.Exists(path) )
        {
            File.Delete(path);
        }
        return                  ResultFactory<BlobWriteResult>.Failure((List<string>)null);
    }
    /// <summary>
    /// Creates an empty marker file, or truncates an existing one, and closes the handle at once.
    /// Only the file's existence and timestamp carry meaning.
    /// </summary>
    public OperationResult CreateMarker(string name)
    {
        string      path    =       _storagePaths.GetMarkerPath(name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.Create(path).Close();
        return                  OperationResult.FromErrors(null);
    }
    /// <summary>
    /// Uses the FileInfo overload, which does not log or turn open errors into a result, so they
    /// reach the caller as exceptions.
    /// </summary>
    public BlobReadResult ReadSnapshot(string name)
    {
        string      path    =       _storagePaths.GetSnapshotPath(name);
        return                  ReadFile(new FileInfo(path));
    }
    public BlobReadResult ReadMarker(string name)
    {
        string      path    =       _storagePaths.GetMarkerPath(name);
        return                  ReadFile(new FileInfo(path));
    }
    /// <summary>
    /// Checks existence once through FileInfo, so a file deleted between the check and the open
    /// makes File.Open throw.
    /// </summary>
    private BlobReadResult ReadFile(FileInfo file)
    {
        return                  file.Exists ? BlobReadResult.FromStream(File.Open(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete), file.LastWriteTimeUtc) : BlobReadResult.NotFound();
    }
    /// <summary>
    /// Handles either a file or a folder at sourcePath and does nothing when neither exists.
    /// File.Copy without overwrite throws if the destination file already exists.
    /// </summary>
    public void Copy(string sourcePath, string destinationPath)
    {
        if ( File.Exists(sourcePath) )
        {
            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
            File.Copy(sourcePath, destinationPath);
        }
        else if ( Directory.Exists(sourcePath) )
        {
            FileSystemHelper.CopyDirectory(sourcePath, destinationPath, false, false, false);
        }
    }
    /// <summary>
    /// Moves a file or folder, retrying on IOException such as a sharing violation. After 8 failed
    /// attempts with 500 ms sleeps, about 4 seconds, one last unguarded attempt lets the real
    /// exception reach the caller.
    /// </summary>
    private static void MoveWithRetry(string sourcePath, string destinationPath)
    {
        bool        isFile          =               false;
        if ( File.Exists(sourcePath) )
        {
            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
            isFile      =               true;
        }
        // Deletes an existing destination file first because File.Move here does not overwrite.
        // Folder moves get no such cleanup and no parent creation.
        if ( isFile && File.Exists(destinationPath) )
        {
            File.Delete(destinationPath);
        }
        bool        moved           =               false;
        int         maxAttempts     =               8;
        int         attempts        =               0;
        while ( !moved && attempts < maxAttempts )
        {
            attempts++;
            try
            {
                if ( isFile )
                {
                    File.Move(sourcePath, destinationPath);
                }
                else
                {
                    Directory.Move(sourcePath, destinationPath);
                }
                moved       =               true;
            }
            catch ( IOException )
            {
                // Only IOException is retried. Other exceptions, for example access denied, leave
                // the loop at once.
                Thread.Sleep(500);
            }
        }
        if ( !moved )
        {
            if ( isFile )
            {
                File.Move(sourcePath, destinationPath);
            }
            else
            {
                Directory.Move(sourcePath, destinationPath);
            }
        }
    }
    /// <summary>
    /// Sends an attachment to its trash location under trashId. Folders are copied and left in
    /// place, single files are moved, and a missing source is only logged, so the result is always
    /// success.
    /// </summary>
    public OperationResult MoveAttachmentToTrash(        BrainKey brainKey, Attachment attachment, Guid trashId)
    {
        string      path        =       _filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment);
        string      trashPath   =       _storagePaths.GetTrashPath(attachment, trashId);
        if ( attachment.Type == AttachmentType.Folder || attachment.Type == AttachmentType.FolderBundle )
        {
            if ( Directory.Exists(path) )
            {
                Directory.CreateDirectory(Path.GetDirectoryName(trashPath));
                // Folder attachments are copied into trash, not moved. The helper flags are passed
                // as they stand.
                FileSystemHelper.CopyDirectory(path, trashPath, true, false, false);
            }
            else
            {
                _logger.Warning(LogMessage.Format($"{Decode("", "\u0001á=¯3Y")}", path));
            }
        }
        else if ( File.Exists(path) )
        {
            MoveWithRetry(path, trashPath);
            if ( attachment.IsInContentFolder )
            {
                DirectoryInfo       parent  =               Directory.GetParent(path);
                // Removes the content folder once its last file has gone. Only files are counted,
                // so subfolders do not stop the Directory.Delete attempt.
                if ( parent.Name == FileSystemHelper.ContentFolderName && parent.GetFiles().Length == 0 )
                {
                    Directory.Delete(parent.FullName);
                }
            }
        }
        else
        {
            _logger.Warning(LogMessage.Format($"{Decode("8ìàöºÕÇ\u008FÔØä¿\u00A0¸\u0093\u008F\u008B\u0091Ü`bv9NHZ\u0015Y;#\",qF=\u0015\u000Fê³°ì®Ø", "Ø\u008F#ò\u0083zP=")}", path));
        }
        return                  OperationResult.FromErrors(null);
    }
    /// <summary>
    /// Rebuilds an Attachment from loose fields and copies its trashed file back into the brain. It
    /// reads the real length and modification time from the copy, and the trash file is kept.
    /// </summary>
    public ValueResult<Attachment> RestoreAttachment(        BrainKey brainKey, Guid sourceId, Attachment.SourceKind sourceType, Guid attachmentId, AttachmentType type, string location)
    {
        // Only internal files and assets can be restored this way, and any other type throws
        // before anything on disk changes.
        if ( !(type == AttachmentType.InternalFile || type == AttachmentType.InternalAsset) )
        {
            throw new Exception($"{Decode("", "Í¡îøé")}"          +
                                $"{type}");
        }
        IBrainFilePathResolver resolver    =               _filePathResolverFactory.GetResolver(brainKey);
        string      fileName    =       Path.GetFileName(location);
        double      weight      =               0;
        // The file name of location is used for both name arguments, with length 0 and weight 0.
        // These placeholders are replaced after the copy for length and modification time.
        Attachment  attachment  =               new Attachment(brainKey.BrainId, sourceId, sourceType, fileName, fileName, 0, default, type, weight)
        {
            Id               =               attachmentId
        };
        string      path        =       resolver.GetAttachmentPath(attachment);
        // attachmentId doubles as the trash id here, so this works only for items trashed under
        // their own id.
        string      trashPath   =       _storagePaths.GetTrashPath(attachment, attachmentId);
        if ( !File.Exists(trashPath) )
        {
            _logger.Error(LogMessage.Format($"{Decode("ÆíýôÎÜ\u008FÄØ·¿½«\u0085Ç\u008F\u0081\u0088ehztEIZ\u0015Z1%<x+\u0014\u000C\u0007\u0013¸©ë§ã", "´tE\u00173X\u0010®2e")}", trashPath));
            return              ResultFactory<ValueResult<Attachment>>.Failure( Localizer.GetText(Decode("ØÖÙÝËî\u0086º¡½\u0080\u0082\u009C\u009DnsGfQJYBQQ!\u000B&4\u000F=\u0002\u0016\rí", "Ü\u009D+÷ö³MrîÛ"), 0, false));
        }
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // File.Copy without overwrite throws if an attachment already exists at the target path.
        File.Copy(trashPath, path);
        FileInfo    info        =               new FileInfo(path);
        attachment.DataLength   =               info.Length;
        attachment.FileModificationDateTime = info.LastWriteTimeUtc;
        return                  ValueResult<Attachment>.Success(attachment);
    }
    /// <summary>
    /// Reverses MoveAttachmentToTrash: folders are copied back, with the trash copy kept, and files
    /// are moved back. A missing trash entry is logged and returned as a failure.
    /// </summary>
    public OperationResult RestoreAttachment(        BrainKey brainKey, Attachment attachment, Guid trashId)
    {
        string      path        =               _filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment);
        string      trashPath   =               _storagePaths.GetTrashPath(attachment, trashId);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        if ( attachment.Type == AttachmentType.Folder || attachment.Type == AttachmentType.FolderBundle )
        {
            if ( !Directory.Exists(trashPath) )
            {
                _logger.Error(LogMessage.Format($"{Decode("¾db}uU\u0008]SN0$ <@\n\u0007\u0006\u000Fêäö¸þÒÙÕØª¤µ¹ªÅ\u008A\u0081\u0095o)de\u007FVD\t\u001A:x2", "9l}Ú@ö5\u0082®\u000EeIg")}", trashPath));
                return              ResultFactory<OperationResult>.Failure( Localizer.GetText(Decode("¹vy}k\u000EfZA] \"<=1\u0012$\u00076ëúãþðÂêÁÕ¬\u009C½·®\u008C", ""), 0, false));
            }
            FileSystemHelper.CopyDirectory(trashPath, path, true, false, false);
        }
        else
        {
            if ( !File.Exists(trashPath) )
            {
                _logger.Error(LogMessage.Format($"{Decode("", "\u0082ÎëkØ")}", trashPath));
                return              ResultFactory<OperationResult>.Failure( Localizer.GetText(Decode("8öùýë\u008EæÚÁÝ\u00A0¢¼½±\u0092¤\u0087¶jybqqAkFT/\u001D\"6-\r", "+J\u008A}Mërµ^Ü±ÂÆû7;\\"), 0, false));
            }
            // Plain File.Move with no retry and no overwrite, so a locked or existing target file
            // throws.
            File.Move(trashPath, path);
        }
        return                  OperationResult.FromErrors(null);
    }
    /// <summary>
    /// Always reports success, and a missing source is silently ignored by Copy.
    /// </summary>
    public OperationResult CopyAttachmentTo(BrainKey brainKey, Attachment attachment, string destinationPath)
    {
        string      path        =               _filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment);
        Copy(path, destinationPath);
        return                  OperationResult.FromErrors(null);
    }
    /// <summary>
    /// Moves the attachment out of the brain with retries and leaves no copy behind.
    /// </summary>
    public OperationResult MoveAttachmentTo(        BrainKey brainKey, Attachment attachment, string destinationPath)
    {
        MoveWithRetry(                                 _filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment),                                 destinationPath);
        return                  OperationResult.FromErrors(null);
    }
    /// <summary>
    /// Moves the source file into the attachment's resolved path, replacing any existing file
    /// there.
    /// </summary>
    public OperationResult ImportAttachmentFile(BrainKey brainKey, Attachment attachment, string sourcePath)
    {
        string      path        =               _filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment);
        MoveWithRetry(sourcePath, path);
        return                  OperationResult.FromErrors(null);
    }
    /// <summary>
    /// Checks for a file only, so folder attachments always report false here.
    /// </summary>
    public bool AttachmentExists(         BrainKey brainKey, Attachment attachment)
    {
        return                  File.Exists(_filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment));
    }
    public void DeleteThoughtFolder(         BrainKey brainKey, Guid thoughtId)
    {
        FileSystemHelper.DeleteDirectory(_filePathResolverFactory.GetResolver(brainKey).GetThoughtFolderPath(thoughtId), true);
    }
    /// <summary>
    /// Renames within the same folder. File.Move throws if a file with newName already exists.
    /// </summary>
    public void RenameAttachmentFile(        BrainKey brainKey, Attachment attachment, string newName)
    {
        string      path        =               _filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment);
        string      folder      =               Path.GetDirectoryName(path);
        File.Move(path, Path.Combine(folder, newName));
    }
    public void RenameAttachmentFolder(         BrainKey brainKey, Attachment attachment, string newName)
    {
        string      path        =               _filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment);
        string      parent      =               Path.GetDirectoryName(path);
        string      newPath     =               Path.Combine(parent, newName);
        // Skips the move when the name is unchanged, since Directory.Move throws when source and
        // target are the same.
        if ( path != newPath )
        {
            Directory.Move(path, Path.Combine(parent, newName));
        }
    }
    /// <summary>
    /// Directory.CreateDirectory succeeds when the folder already exists, so calling this twice is
    /// harmless.
    /// </summary>
    public OperationResult CreateAttachmentFolder(         BrainKey brainKey, Attachment attachment)
    {
        Directory.CreateDirectory(_filePathResolverFactory.GetResolver(brainKey).GetAttachmentPath(attachment));
        return                  OperationResult.FromErrors(null);
    }
    /// <summary>
    /// Moves a thought's content folder from a fixed subfolder up to the thought folder itself.
    /// </summary>
    public void MigrateContentFolder(         BrainKey brainKey, Attachment attachment)
    {
        string      thoughtFolder   =               _filePathResolverFactory.GetResolver(brainKey).GetThoughtFolderPath(attachment.SourceId);
        string      oldPath         =               Path.Combine(thoughtFolder, $"{Decode("9zDXR", "")}",         FileSystemHelper.ContentFolderName);
        string      newPath         =               Path.Combine(thoughtFolder,                         FileSystemHelper.ContentFolderName);
        // Runs only when the old folder exists and the new one does not, so it is a no-op on
        // repeat and never merges into an existing folder.
        if ( !Directory.Exists(oldPath) || Directory.Exists(newPath) )
        {
            return;
        }
        try
        {
            // A failed move is logged with both paths and the message and not rethrown, leaving
            // the old layout in place.
            Directory.Move(oldPath, newPath);
        }
        catch ( Exception error )
        {
            _logger.Error(LogMessage.Format($"{Decode("¶\u0090&hlxGYD^Q+l$;\u0012H\u001B\u001E\u000Fëüü¹×ÏÇÙÙã«¥¬º\u008B\u009D\u0080\u0092mm1lp\u0006@]\\0($2~\u000B\u0003\u0007\u001Fò¨ìùóÐÊÛ×¥µî³®\u008C\u0087Ñ£{7sH<WE\u0011cDw0\tuB,\u0008\u0014\u001BõøúõÏ\u0092\u008FÍ\u008F¹", "")}",                  oldPath,                  newPath,                  error.Message));
        }
    }
    /// <summary>
    /// Static and initialised before any member of the class is used, so both instance and static
    /// methods can log through it.
    /// </summary>
    private static readonly ILogger _logger = LogManager.GetLogger(Decode("Ì÷ÃïÆÚ«§þ\u0094±\u0097\u0089Ý¾c}q9WH\\__,-!\"<\u0010\u0002\u001D\u0017®ÁçùùðÓÂÌÚ«\u008E»©\u0087«\u009C\u0098\u009CUy{iG", "½\r×õ¥Ìó0\u0090"));
}
