/*
 * Keeps a brain's attachments in step with disk. Stored Attachment records are mapped to full file
 * paths through the brain's path resolver. Details and notes content are saved while the notes
 * folder's image files are kept matched to what the notes reference. Files and folders are copied
 * or moved into and out of the brain, dropped or pasted items are imported, and file access is
 * checked before thoughts are deleted. Most operations follow one pattern: read a source's
 * attachments from the sync store, resolve paths with PathResolver, act on the file system, then
 * record the change back in the store. A cancel / keep both / replace dialog recurs across the
 * copy, export and import paths, and fixed texts for logs, dialogs and patterns are produced at
 * run time by the private Unscramble helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Features.Logging;
using WelreLio.Core;

namespace WelreLio.Client.Features.SyncHelper;
/// <summary>
/// Brain, Store, Dialogs, Navigation and the caches are not declared here and come from BaseSyncer;
/// this class adds the file-system side of attachment handling.
/// </summary>
public class JsonSyncer : BaseSyncer
{
    /// <summary>
    /// Used only by NotifyFolderChanged; every other service the constructor receives goes to the
    /// base class.
    /// </summary>
    private readonly IAttachmentChangeNotifier ChangeNotifier;
    /// <summary>
    /// Read again on every access, so it follows whichever brain is current; it is null while Brain
    /// is null, and callers that dereference it would then throw NullReferenceException.
    /// </summary>
    private BrainFilePathResolver PathResolver => Brain?.PathResolver;
    /// <summary>
    /// The three-byte UTF-8 byte order mark that FixMissingByteOrderMarks writes; only its first
    /// byte is compared when a file is checked.
    /// </summary>
    private readonly byte[] BOM = new byte[] { 0xEF, 0xBB, 0xBF };
    /// <summary>
    /// Passes every service except the change notifier to BaseSyncer, in the base constructor's own
    /// parameter order, which differs from the order used here.
    /// </summary>
    public JsonSyncer(IDialogService dialogs,
        IAppSettings appSettings,
        IClientLogic logic,
        ISyncDataStore syncStore,
        IThumbnailCache thumbnailCache,
        IProgressService progress,
        IAttachmentImporter importer,
        IClipboardService clipboard,
        IAttachmentChangeNotifier changeNotifier,
        IUserSettingService userSettingService,
        ILineDataSnapshotCacheService syncCacheService,
        IBrainFilePathResolverFactory pathResolverFactory,
        ISearcher searcher,
        ILocalizationService localization,
        IFileWatcher fileWatcher,
        IActivationPreventer activationPreventer) : base(dialogs, appSettings, logic, syncStore, thumbnailCache, progress, importer, clipboard, syncCacheService, localization, fileWatcher, userSettingService, pathResolverFactory, searcher, activationPreventer)
    {
        ChangeNotifier = changeNotifier;
    }

    /// <summary>
    /// Resets per-brain state before anything reads it. Navigation and history are replaced, caches
    /// are cleared and capabilities are recomputed from brainInfo; only then is the home thought
    /// opened and the view attached. The argument parameter is not used here, and reload is
    /// forwarded to View.Attach.
    /// </summary>
    protected override void Initialize(BrainInfo brainInfo,
        string argument = null,
        bool reload = false)
    {
        Navigation = new NavigationState();
        History = new NavigationHistory(this);
        ResetCaches();
        Log.Info(LogMessage.Format(Unscramble("|R*>893\u000F\u0017\u001D\u0015å©ÒåÿÌÂðÕ¯¼ª®©Ì\u0090Â\u0084((Md|ME{]h<\u007F(uC?\u0002\u0019\u0018ãÎûõÖÌÈÃ\u0096¾þ®ó", "Í1¤\u0091ú\u001E/ëAÕ«`º"), new object[] { AppName, brainInfo.Id, AppVersion }));
        Capabilities = BrainCapabilities.For(brainInfo);
        // The home thought is opened only when the brain's settings ask for it and a home thought
        // is set; otherwise navigation starts empty.
        if (brainInfo.Settings.OpenOnStart && brainInfo.HomeThought != null)
        {
            GoToThought(brainInfo.HomeThought);
        }
        // A null View skips attaching.
        View?.Attach(this, reload);
    }

    /// <summary>
    /// Applies a per-character XOR to text. The seed is the sum of the first four key characters
    /// truncated to a char, and character i is XORed with (seed + 7·i) mod 255, so only its low
    /// eight bits can change. Because XOR undoes itself, running the result through again with the
    /// same key gives back the input.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // Worked example: with a seed of 300, position 0 uses mask 300 mod 255 = 45, position
            // 1 uses 307 mod 255 = 52, and each later position adds 7 before the modulo.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// A failed lookup is passed on as a failure of the list result type; on success each
    /// attachment becomes an AttachmentInfo carrying its resolved path.
    /// </summary>
    public Result<List<AttachmentInfo>> GetAttachmentInfos(Guid sourceId, Attachment.OwnerType sourceType)
    {
        var attachments = GetAttachments(sourceId, sourceType, true);
        if (attachments.HasFailed())
        {
            return attachments.AsFailure<Result<List<AttachmentInfo>>>();
        }
        return Result<List<AttachmentInfo>>.Success(ToAttachmentInfos(attachments.Item));
    }

    /// <summary>
    /// Reads the source's attachments straight from the store, orders them by Position and then
    /// Name, and keeps those whose full path starts with folder, excluding folder itself. A store
    /// failure yields an empty list rather than an error.
    /// </summary>
    public List<AttachmentInfo> GetAttachmentsUnder(Guid sourceId, Attachment.OwnerType sourceType, string folder)
    {
        var result = Store.GetAttachments(CurrentBrainId, sourceId, sourceType);
        if (result.HasFailed())
        {
            return new List<AttachmentInfo>();
        }
        List<Attachment> ordered = result.Data.Attachments.OrderBy(x => x.Position).ThenBy(x => x.Name).ToList();
        // The prefix test uses the default StartsWith, which is culture-sensitive and
        // case-sensitive.
        return ToAttachmentInfos(ordered).Where(x => x.FullPath.StartsWith(folder) && x.FullPath != folder).ToList();
    }

    /// <summary>
    /// A null attachment gives null. Remote brains and attachments without a Location get an empty
    /// path, since there is no local file to resolve.
    /// </summary>
    public AttachmentInfo ToAttachmentInfo(Attachment attachment)
    {
        if (attachment == null)
        {
            return null;
        }
        string path = Brain.IsRemote || attachment.Location == null ? "" : PathResolver.GetFullPath(attachment);
        return new AttachmentInfo(attachment, path);
    }

    /// <summary>
    /// Same mapping as ToAttachmentInfo for each item, keeping the input order; here a null element
    /// is not skipped and would throw when its Location is read.
    /// </summary>
    public List<AttachmentInfo> ToAttachmentInfos(List<Attachment> attachments)
    {
        List<AttachmentInfo> result = new List<AttachmentInfo>();
        foreach (Attachment attachment in attachments)
        {
            string path = Brain.IsRemote || attachment.Location == null ? "" : PathResolver.GetFullPath(attachment);
            AttachmentInfo info = new AttachmentInfo(attachment, path);
            result.Add(info);
        }
        return result;
    }

    /// <summary>
    /// Collects capture group 1 of every match of the pattern in content. The set drops repeats, so
    /// CopyMissingReferencedFiles handles each referenced name once, and names are compared
    /// case-sensitively.
    /// </summary>
    private HashSet<string> GetReferencedFileNames(string content)
    {
        HashSet<string> result = new HashSet<string>();
        Regex regex = new Regex(Unscramble(" «¤õùëÇñ\u009BÖ¦ä¹º¿\u0082\u0089\u0080¦-!K'3\u001Cm\u001E| e)\u000B&\\\u0016_\"°ª·Ô±åË\u009CÞâ½ù©ö¹ÙÝÎ¿+Ku6DtK\u0003Ch\u0017cwX)B0\u001C©íÏâ\u0094Ú\u0083î\u008Cîó\u0090õ\u0099\u0087À\u0092¦x;#eC\u0008\u0005DU%5'2<\u0015\u0010\u0019\næôüàúØÌÛßéîàÿ\u0080Ê", "Ã\u0013ÑÓÜmã¡A³"), RegexOptions.None);
        foreach (Match match in regex.Matches(content))
        {
            string fileName = match.Groups[1].Value;
            result.Add(fileName);
        }
        return result;
    }

    /// <summary>
    /// Handles each file name the notes reference that is absent from the source's notes folder. It
    /// first tries to register the file again under its id. If that fails, it copies the original
    /// attachment's file under a fresh Guid name. It returns the old-to-new id map so the caller
    /// can rewrite the references.
    /// </summary>
    private Dictionary<Guid, Guid> CopyMissingReferencedFiles(Guid sourceId, Attachment.OwnerType sourceType, string content)
    {
        Dictionary<Guid, Guid> replacements = new Dictionary<Guid, Guid>();
        HashSet<string> fileNames = GetReferencedFileNames(content);
        string notesFolder = PathResolver.GetNotesFolder(sourceId);
        foreach (string fileName in fileNames)
        {
            string path = Path.Combine(notesFolder, fileName);
            // The conditions short-circuit in order: AddExistingAttachment runs only when the file
            // is missing and its name without extension parses as a Guid, and a copy is made only
            // when that registration fails. Example: a reference to <id>.png that is absent
            // locally and cannot be registered is copied from attachment <id> to <newId>.png.
            if (!File.Exists(path) && Guid.TryParse(Path.GetFileNameWithoutExtension(path), out Guid id) && !Store.AddExistingAttachment(CurrentBrainId, sourceId, sourceType, path, id, AttachmentType.NoteImage).Succeeded())
            {
                Attachment original = GetAttachment(id);
                AttachmentInfo info = ToAttachmentInfo(original);
                // When the id matches no attachment, or that attachment's file is missing, nothing
                // is copied and the reference stays as it is.
                if (info != null && File.Exists(info.FullPath))
                {
                    Guid newId = Guid.NewGuid();
                    // Names come from a set, but two names that differ only in extension parse to
                    // the same Guid, and the second Add would then throw ArgumentException.
                    replacements.Add(id, newId);
                    string newName = newId.ToString() + Path.GetExtension(info.FullPath);
                    string newPath = Path.Combine(notesFolder, newName);
                    // The notes folder is created only when a copy is actually made.
                    Directory.CreateDirectory(notesFolder);
                    File.Copy(info.FullPath, newPath);
                    RegisterNotesImage(newPath, sourceId, sourceType);
                }
            }
        }
        return replacements;
    }

    /// <summary>
    /// The thought folder of the id is used as the file location.
    /// </summary>
    protected override string GetFilePathByTypeId(Guid id)
    {
        return PathResolver.GetThoughtFolder(id);
    }

    /// <summary>
    /// Lists the thought folder's files as normalized full paths, leaving out names that start with
    /// either of two prefixes, one of them the details file name, compared case-insensitively. A
    /// missing folder yields an empty set.
    /// </summary>
    protected override HashSet<string> GetFileNamesByTypeId(Guid id)
    {
        HashSet<string> result = new HashSet<string>();
        string Location = PathResolver.GetThoughtFolder(id);
        if (!Directory.Exists(Location))
        {
            return result;
        }
        var files = Directory.GetFiles(Location);
        foreach (var filePath in files)
        {
            var fileName = Path.GetFileName(filePath);
            if (!fileName.StartsWith(Unscramble("A", ""), System.StringComparison.InvariantCultureIgnoreCase) && !fileName.StartsWith(AttachmentFileHelper.GetFileName(ContentKind.Details), System.StringComparison.InvariantCultureIgnoreCase))
            {
                result.Add(SyncPath.Normalize(filePath));
            }
        }
        return result;
    }

    /// <summary>
    /// Details content has its links converted against the thought folder and is written to the
    /// details file. Notes content is prepared, checked against the notes folder's images and
    /// finalized. Content of every kind is then saved to the store, whether or not it was changed
    /// above.
    /// </summary>
    public override ChangeResult SaveContent(Guid sourceId, Attachment.OwnerType sourceType, string content, bool keepLinks, ContentKind kind)
    {
        if (kind == ContentKind.Details)
        {
            string folder = GetFilePathByTypeId(sourceId);
            content = SyncPath.ConvertLinks(content, folder, keepLinks);
            SaveDetailsFile(sourceId, content);
        }
        if (kind == ContentKind.Notes)
        {
            content = PrepareNotesContent(sourceId, sourceType, content, Unscramble("\u000F';3.", "Û°x<\rIù\u0098\u0086ï?\rõ"));
            // Text attachments are the non-deleted internal files whose location ends with a fixed
            // suffix, compared case-insensitively; their text counts as notes content when
            // deciding which images are still referenced.
            IEnumerable<Attachment> textAttachments = Store.GetAttachments(Brain.Id, sourceId, sourceType).Data.Attachments
                .Where(x => x.Type == AttachmentType.InternalFile && x.Location.EndsWith(Unscramble("s\t\u000F", ""), StringComparison.InvariantCultureIgnoreCase) && !x.IsDeleted);
            string fullContent = "";
            Dictionary<Guid, Guid> replacements;
            // Each text attachment's content is appended after the notes content, followed by a
            // separator, so references inside those files also keep their images on disk.
            if (textAttachments.Any())
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(content);
                foreach (Attachment attachment in textAttachments)
                {
                    // The reader disposes the attachment stream when done, and StreamReader reads
                    // the text as UTF-8 unless a byte order mark says otherwise.
                    AttachmentStream file = OpenAttachmentStream(attachment.Id);
                    string text = "";
                    using (StreamReader reader = new StreamReader(file.Stream))
                    {
                        text = reader.ReadToEnd();
                    }
                    builder.Append(text);
                    builder.Append(Unscramble("\u0081", ""));
                }
                fullContent = builder.ToString();
            }
            else
            {
                fullContent = content;
            }
            // Missing images are restored before the deletion pass below, so a restored copy is
            // already on disk under its new name when references are checked.
            replacements = CopyMissingReferencedFiles(sourceId, sourceType, fullContent);
            // Ids are rewritten in both strings: content is what gets saved, while fullContent is
            // what the deletion pass reads, and both must name the new files.
            foreach (Guid oldId in replacements.Keys)
            {
                content = content.Replace(oldId.ToString(), replacements[oldId].ToString());
                fullContent = fullContent.Replace(oldId.ToString(), replacements[oldId].ToString());
            }
            // Must run after the replacements. Checked against the old ids, the freshly copied
            // files would count as unreferenced and be deleted.
            DeleteUnreferencedNotesFiles(sourceId, fullContent);
            content = FinalizeNotes(content);
        }
        return Store.SaveContent(Brain.Id, sourceId, sourceType, content, kind);
    }

    /// <summary>
    /// Removes notes-folder files whose name without extension appears nowhere in content. A match
    /// is a plain substring test on normalized content, so any occurrence, even inside other text,
    /// keeps a file.
    /// </summary>
    private void DeleteUnreferencedNotesFiles(Guid sourceId, string content)
    {
        HashSet<string> files = GetNotesFiles(sourceId);
        HashSet<string> referenced = new HashSet<string>();
        content = SyncPath.Normalize(content);
        foreach (string file in files)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (content.Contains(name))
            {
                referenced.Add(file);
            }
        }
        // After ExceptWith, files holds only the unreferenced paths.
        files.ExceptWith(referenced);
        foreach (string file in files)
        {
            // Only Guid-named files can be mapped to attachment ids and deleted through the store;
            // any other name is logged as a warning and left on disk.
            if (Guid.TryParse(Path.GetFileNameWithoutExtension(file), out Guid id))
            {
                Store.DeleteAttachment(CurrentBrainId, id);
            }
            else
            {
                Log.Warn(LogMessage.Format(Unscramble("¯llhg{FXV^a.&:8D\u000E\u001C\u001AïòàáùÑÏÕ\u0098Ö¨í\u0090¾\u008E\u008C\u0084\u0092«hxg~FdQEU!#$4/\u0007\u001B\u0013\u000EÍæóþÅÔïÁÈ¢©¹µº\u0088\u0099\u0087Ûtc}t?DH\u0014R%'?%;\u0001VS", "") + file));
            }
        }
    }

    /// <summary>
    /// Lists the notes folder as normalized full paths, skipping names that start with a fixed
    /// prefix, compared case-insensitively; a missing folder gives an empty set.
    /// </summary>
    private HashSet<string> GetNotesFiles(Guid sourceId)
    {
        HashSet<string> result = new HashSet<string>();
        string folder = PathResolver.GetNotesFolder(sourceId);
        if (!Directory.Exists(folder))
        {
            return result;
        }
        foreach (string file in Directory.GetFiles(folder))
        {
            if (!Path.GetFileName(file).StartsWith(Unscramble("ã", "^õ¤Ô\u0099"), StringComparison.InvariantCultureIgnoreCase))
            {
                result.Add(SyncPath.Normalize(file));
            }
        }
        return result;
    }

    /// <summary>
    /// Files are stored in the thought folder, under a relative path made of a fixed prefix
    /// followed by name.
    /// </summary>
    protected override void GetStorageLocation(Guid id, string name, out string folder, out string relativePath)
    {
        folder = PathResolver.GetThoughtFolder(id);
        relativePath = Unscramble("", "¾\u000Cì\u0013ë") + name;
    }

    /// <summary>
    /// Runs over every attachment of the brain. checkedCount is the number of attachments
    /// considered, whether or not their file exists, and fixedCount counts the files that received
    /// the mark. A failure to list attachments leaves both at zero.
    /// </summary>
    public void FixMissingByteOrderMarks(out int checkedCount, out int fixedCount)
    {
        checkedCount = 0;
        fixedCount = 0;
        var attachments = GetAllAttachments();
        if (attachments.HasFailed())
        {
            return;
        }
        List<AttachmentInfo> infos = ToAttachmentInfos(attachments.Item);
        checkedCount = infos.Count;
        foreach (AttachmentInfo info in infos)
        {
            string path = info.FullPath;
            if (File.Exists(path))
            {
                try
                {
                    int firstByte = 0;
                    using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        firstByte = stream.ReadByte();
                    }
                    // Only the first byte is compared. A file that starts with 0xEF but lacks the
                    // rest of the mark is left alone, and an empty file, where ReadByte returns
                    // -1, gets the mark.
                    if (firstByte != BOM[0])
                    {
                        // The whole file is read before it is reopened, because writing the mark
                        // at offset 0 overwrites the original start. The content is then written
                        // after the mark, so the file grows by three bytes.
                        byte[] content = File.ReadAllBytes(path);
                        using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
                        {
                            file.Write(BOM, 0, BOM.Length);
                            file.Write(content, 0, content.Length);
                        }
                        fixedCount = fixedCount + 1;
                        FileInfo fileInfo = new FileInfo(path);
                        // The store is given the file's new write time and length after the
                        // rewrite.
                        Store.UpdateFileInfo(CurrentBrainId, info.AttachmentId, fileInfo.LastWriteTimeUtc, fileInfo.Length);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(LogMessage.Format(Unscramble("rZ+%53~\u0011\u0003S\u001Båì¯ÔÒé\u008BÆÖà¡§¹¹Ã\u008B\u0085Ø", "Y\u001B^a\u0099ùl)") + path + Unscramble("Ó\u009Ewl0cq\u0005", "»*¸Ug") + ex.Message));
                }
            }
        }
    }

    /// <summary>
    /// Forwards the source and the current brain's settings to the change notifier.
    /// </summary>
    public override void NotifyFolderChanged(Guid sourceId, Attachment.OwnerType sourceType)
    {
        ChangeNotifier.Notify(sourceId, sourceType, Brain.Settings);
    }

    /// <summary>
    /// Returns null when no attachment matches key; otherwise returns that attachment's full path.
    /// </summary>
    protected override string GetAttachmentPath(string key)
    {
        Attachment attachment = FindAttachment(key);
        if (attachment == null)
        {
            return null;
        }
        return PathResolver.GetFullPath(attachment);
    }

    /// <summary>
    /// Copies or moves one external file or folder into the source's attachments folder. The checks
    /// run in this order: the location must exist, internal items must be accessible, and the
    /// location must pass validation. A name clash with an internal item then triggers the cancel /
    /// keep both / replace choice. An empty success string means the user cancelled.
    /// </summary>
    public Result<string> CopyIntoBrain(Attachment attachment, TransferMode mode)
    {
        if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
        {
            Dialogs.ShowMessage(Localization.Get(Unscramble("", ",\rz«i"), 0, false), Localization.Get(Unscramble("", ""), 1, false));
            return Result<string>.Failure(new string[] { Localization.Get(Unscramble("", "\u0012\\jA÷=\u0006ÇÞ"), 0, false) });
        }
        if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
        {
            string path = PathResolver.GetFullPath(attachment);
            if (CheckFileAccess(path, true, true) != FileAccessState.Available)
            {
                return Result<string>.Failure((List<string>)null);
            }
        }
        string location = attachment.Location;
        if (!SyncPath.ValidateLocation(attachment.Type, location, out string error))
        {
            return Result<string>.Failure(new string[] { error });
        }
        // Both branches take the last path segment of location as the target name.
        string name = attachment.Type == AttachmentType.ExternalFolder ? Path.GetFileName(location) : new DirectoryInfo(location).Name;
        var existing = GetAttachments(attachment.SourceId, attachment.SourceType, false);
        if (existing.HasFailed())
        {
            return Result<string>.Failure(existing.Errors);
        }
        // Clashes are matched case-insensitively against attachment.Name among internal files and
        // folders; SingleOrDefault throws InvalidOperationException if more than one matches.
        AttachmentInfo duplicate = ToAttachmentInfos(existing.Item).SingleOrDefault(x => (x.Type == AttachmentType.InternalFile || x.Type == AttachmentType.InternalFolder) && x.Name.ToLower() == attachment.Name.ToLower());
        if (duplicate != null)
        {
            string title = Localization.Get(Unscramble("êÜÝ¯¥¶ö\u0099\u008F\u0081\u0091¾{cbl\\ICRW+*$y\n\u000C\u0018\u001F\u001F", " '·¯¬¨d)\r\u009F"), 0, false);
            string message = Localization.Get(Unscramble("ßËÈÜØÙë\u008Aº¶\u0084\u00AD\u0097\u009F\u008EqO|tGDFUIj\u001F7!\u0014", ""), new string[] { attachment.Name });
            string replace = Localization.Get(Unscramble("¶\u0090`d`q3bB^\\\u0005?'&( \u0005\u001F\u001E\u0013ïîàµðÌÀÛß¦©", "NÙ«\u001F\u001BòlªÂ"), 0, false);
            string cancel = Localization.Get(Unscramble("sW$ <=O.\u0006\u001A\u0018ÁóûêÔäÁÛÚ¯£²¬ñµ\u0099\u009B\u008B", "¶A\u001B$\u001D\u001CN"), 0, false);
            string keepBoth = Localization.Get(Unscramble("?ëèüøù\u008BêÚÖ¤\u008D·¿®\u0090¨\u009D\u0097gdfui\n`W\\0\u0005!!4", "\u007F:SnÑB\u0093\u0088smq*Ê"), 0, false);
            string answer = Dialogs.AskChoice(title, message, new string[] { cancel, keepBoth, replace });
            // Replace removes the existing attachment first, and keep both switches to a unique
            // name beside it. Any other answer, including cancel, ends with an empty success.
            if (answer == replace)
            {
                var deleted = DeleteAttachment(duplicate.AttachmentId, true);
                if (deleted.HasFailed())
                {
                    return Result<string>.Failure(deleted.Errors);
                }
            }
            else if (answer == keepBoth)
            {
                name = Path.GetFileName(PathHelper.GetUniquePath(duplicate.FullPath));
            }
            else
            {
                return Result<string>.Success("");
            }
        }
        string targetPath = null;
        using (BusyScope.Begin(null))
        {
            // The attachments folder is created before the type check below, so it exists even
            // when the copy is then refused.
            string folder = Brain.PathResolver.GetAttachmentsFolder(attachment.SourceId);
            Directory.CreateDirectory(folder);
            // Only external files and folders can be copied in; any other type fails with its type
            // name appended to the message.
            if (attachment.Type != AttachmentType.ExternalFile && attachment.Type != AttachmentType.ExternalFolder)
            {
                return Result<string>.Failure(new string[] { Unscramble("»\u0097wic\u007Fy\u0004JFM!$&89\r\u001EQ\u000C\u0006öè´", "") + $"{attachment.Type}" });
            }
            targetPath = Path.Combine(folder, name);
            var copied = Store.CopyAttachmentFile(CurrentBrainId, attachment.Id, location, targetPath, mode);
            // Only a copied external folder raises a folder-change notification. A failed copy
            // shows its first error in a dialog, and the method still returns targetPath.
            if (copied.Succeeded())
            {
                if (attachment.Type == AttachmentType.ExternalFolder)
                {
                    NotifyFolderChanged(attachment.SourceId, attachment.SourceType);
                }
            }
            else if (copied.HasFailed())
            {
                Dialogs.ShowMessage(Localization.Get(Unscramble("\u0008&)\r\u001B^\"\u0010àôãÿÂÜÊÒø¶¹½«", "\u0090\u009BTÌÖÑk'Ù¤"), 0, false), copied.Errors[0], new string[] { Localization.Get(Unscramble(".\u0006\u000Eõçá¸Òï", ""), 0, false) });
            }
        }
        return Result<string>.Success(targetPath);
    }

    /// <summary>
    /// Batch form of CopyIntoBrain without prompts. Each attachment is checked, problems are
    /// collected in result.Errors and the faulty item is left out, and name clashes always get a
    /// unique name. The valid items go to the store in a single CopyAttachmentFiles call that
    /// reports through progress.
    /// </summary>
    public Result<string> CopyAttachmentsIntoBrain(List<Attachment> attachments, TransferMode mode, Action<int> progress)
    {
        Result<string> result = new Result<string>();
        List<Guid> ids = new List<Guid>();
        Dictionary<Guid, string> names = new Dictionary<Guid, string>();
        Dictionary<Guid, string> sources = new Dictionary<Guid, string>();
        foreach (Attachment attachment in attachments)
        {
            bool valid = true;
            if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
            {
                result.Errors.AddRange(Result<int>.Failure(new string[] { Localization.Get(Unscramble("", ""), 0, false) }).Errors);
                valid = false;
            }
            // The access check is made only for moves, and it uses the path the brain resolves for
            // the attachment rather than its Location.
            if (mode == TransferMode.Move)
            {
                string path = PathResolver.GetFullPath(attachment);
                if (CheckFileAccess(path, true, false) != FileAccessState.Available)
                {
                    result.Errors.AddRange(Result<int>.Failure((List<string>)null).Errors);
                    valid = false;
                }
            }
            string location = attachment.Location;
            if (!SyncPath.ValidateLocation(attachment.Type, location, out string error))
            {
                result.Errors.Add(error);
                valid = false;
            }
            string name = attachment.Type == AttachmentType.ExternalFolder ? Path.GetFileName(location) : new DirectoryInfo(location).Name;
            var existing = GetAttachments(attachment.SourceId, attachment.SourceType, false);
            // A failed lookup aborts the whole batch, and the returned failure carries only the
            // lookup's errors.
            if (existing.HasFailed())
            {
                return Result<string>.Failure(existing.Errors);
            }
            AttachmentInfo duplicate = ToAttachmentInfos(existing.Item).SingleOrDefault(x => (x.Type == AttachmentType.InternalFile || x.Type == AttachmentType.InternalFolder) && x.Name.ToLower() == attachment.Name.ToLower());
            if (duplicate != null)
            {
                name = Path.GetFileName(PathHelper.GetUniquePath(duplicate.FullPath));
            }
            if (valid)
            {
                // An id listed twice in attachments would make Dictionary.Add throw
                // ArgumentException.
                ids.Add(attachment.Id);
                names.Add(attachment.Id, name);
                sources.Add(attachment.Id, location);
            }
        }
        using (BusyScope.Begin(null))
        {
            var copied = Store.CopyAttachmentFiles(CurrentBrainId, ids, names, sources, mode, false, progress);
            if (copied.HasFailed())
            {
                // Only the store's first error is formatted into the localized message.
                result.Errors.AddRange(Result<int>.Failure(new string[] { string.Format(Localization.Get(Unscramble("Û×ÞÜÈï\u009D¡³¥\u0094\u008E\u0091\u008DdlJdoKY", "'\u009E-«yã\u0010P/"), 0, false), copied.Errors[0]) }).Errors);
            }
        }
        return result;
    }

    /// <summary>
    /// Copies or moves one internal file or folder out to targetPath, all inside a busy scope. An
    /// inaccessible source fails without a message. An existing target triggers the cancel / keep
    /// both / replace choice, where cancel returns an empty success.
    /// </summary>
    public Result<string> ExportAttachment(Attachment attachment, string targetPath, TransferMode mode)
    {
        using (BusyScope.Begin(null))
        {
            string source;
            if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
            {
                string path = PathResolver.GetFullPath(attachment);
                if (CheckFileAccess(path, true, true) != FileAccessState.Available)
                {
                    return Result<string>.Failure((List<string>)null);
                }
            }
            if (File.Exists(targetPath) || Directory.Exists(targetPath))
            {
                string title = Localization.Get(Unscramble("öÐ¡«¡²ò¥\u0083\u009D\u009DE\u007Fgfh`E_^S/. u6\0\u0004\u001B\u001B", ""), 0, false);
                string message = Localization.Get(Unscramble("\u000B?<\u0008\u0004\u0015WÆîâðÙÛÃÂÌü©£²·\u008B\u008A\u0084Ùªcu`", "·º¬0ývRxÀ"), new string[] { attachment.Name });
                string replace = Localization.Get(Unscramble("NxysIJ\u001A}+%5\u0012&\u000C\u001F\u00079îæéúôÇß\u009Cë¥·¢´¿\u0086", ""), 0, false);
                string cancel = Localization.Get(Unscramble("ÙÍÊÞÖ§é\u0088¼°\u0086¯\u0089\u0091ssMzrEFX[Kh\u001E 4\u0012", "ýðHf7a"), 0, false);
                string keepBoth = Localization.Get(Unscramble("", "&`àn\u0087e\u0015?"), 0, false);
                string answer = Dialogs.AskChoice(title, message, new string[] { cancel, keepBoth, replace });
                if (answer == replace)
                {
                    // Replace deletes the existing target first, as a file for internal files and
                    // as a directory tree otherwise; if that fails, the export stops with an error
                    // naming the path.
                    if (!(attachment.Type == AttachmentType.InternalFile ? AttachmentFileHelper.TryDeleteFile(targetPath) : AttachmentFileHelper.TryDeleteDirectory(targetPath, true)))
                    {
                        return Result<string>.Failure(new string[] { Unscramble("", "ÆÌ\u0001÷Ê!Ôµ¶") + targetPath + Unscramble("\u0093", "ü\u0018¯ø¯*\\Ï") });
                    }
                }
                else if (answer == keepBoth)
                {
                    targetPath = PathHelper.GetUniquePath(targetPath);
                }
                else
                {
                    return Result<string>.Success("");
                }
            }
            source = Brain.PathResolver.GetFullPath(attachment);
            // Only internal items are exported; other types fail, and they reach this point after
            // any conflict prompt has already been shown.
            if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
            {
                Store.CopyAttachmentFile(CurrentBrainId, attachment.Id, source, targetPath, mode);
                if (attachment.Type == AttachmentType.InternalFolder)
                {
                    // An exported internal folder raises a folder-change notification for its
                    // source.
                    NotifyFolderChanged(attachment.SourceId, attachment.SourceType);
                }
            }
            else
            {
                return Result<string>.Failure(new string[] { Unscramble("", "") + $"{attachment.Type}" });
            }
            return Result<string>.Success(targetPath);
        }
    }

    /// <summary>
    /// Batch export into targetFolder, each item keeping its own name. For each item, an
    /// inaccessible internal source is recorded as an error and left out, and an existing target
    /// prompts for cancel / keep both / replace. Non-internal types are recorded as errors. The
    /// remaining items go to the store in one CopyAttachmentFiles call.
    /// </summary>
    public Result<string> ExportAttachments(List<Attachment> attachments, string targetFolder, TransferMode mode, Action<int> progress)
    {
        Result<string> result = new Result<string>();
        List<Guid> ids = new List<Guid>();
        Dictionary<Guid, string> targets = new Dictionary<Guid, string>();
        Dictionary<Guid, string> sources = new Dictionary<Guid, string>();
        foreach (Attachment attachment in attachments)
        {
            string target = Path.Combine(targetFolder, attachment.Name);
            bool valid = true;
            if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
            {
                string path = PathResolver.GetFullPath(attachment);
                if (CheckFileAccess(path, true, true) != FileAccessState.Available)
                {
                    result.Errors.Add(Unscramble("Áçùù\u0083ÃÂ\u0098Ö¨í¡¨\u0087É", "ÙlwÉ\u009Aå\u000C\u0007Ø") + path);
                    valid = false;
                }
            }
            // The conflict prompt is shown even for items the access check already marked invalid.
            if (File.Exists(target) || Directory.Exists(target))
            {
                string title = Localization.Get(Unscramble("\u0008:;\r\u0007\u0008X;íç÷ÜØÎÝÁÿ¬¤·´¶\u0085\u0099Ú¯j~}}", "×Ýä±¤)\u0013"), 0, false);
                string message = Localization.Get(Unscramble("ßËÈÜØÙë\u008Aº¶\u0084\u00AD\u0097\u009F\u008EqO|tGDFUIj\u001F7!\u0014", "ØöáéC·ð<\u000Bbà"), new string[] { attachment.Name });
                string replace = Localization.Get(Unscramble("", "Æ-¡hÑ´\u0099"), 0, false);
                string cancel = Localization.Get(Unscramble("¯\u009B\u0098mgh8[MGW|8.=!\u001F\u000C\u0004\u0017\u0014\u0016åùºÈÉÀÀ", "\nIï¨Ø\u0081Ó²]Q·Ø"), 0, false);
                string keepBoth = Localization.Get(Unscramble("\u000B?<\u0008\u0004\u0015WÆîâðÙÛÃÂÌü©£²·\u008B\u008A\u0084ÙµchdYM]X", "³`\"\u0019´Ü"), 0, false);
                string answer = Dialogs.AskChoice(title, message, new string[] { cancel, keepBoth, replace });
                if (answer == replace)
                {
                    if (!(attachment.Type == AttachmentType.InternalFile ? AttachmentFileHelper.TryDeleteFile(target) : AttachmentFileHelper.TryDeleteDirectory(target, true)))
                    {
                        Log.Error(LogMessage.Format(Unscramble("\u0095¼\u008AÌ\u0086Ùsm\u007Fz|GN\u0012\\8.=!5\r\rQ\u0019\u000Bòì÷óÏÌÞÃ\u009E", "Í)\u001CÃÇQ") + target + Unscramble("\u0007", "\u0087|ð4qÌ\u0008")));
                        // A target that cannot be deleted is logged and its item skipped; the rest
                        // of the batch continues.
                        continue;
                    }
                }
                else if (answer == keepBoth)
                {
                    target = PathHelper.GetUniquePath(target);
                }
                else
                {
                    // Cancel skips only this item.
                    continue;
                }
            }
            if (attachment.Type != AttachmentType.InternalFile && attachment.Type != AttachmentType.InternalFolder)
            {
                result.Errors.Add(Unscramble(">\u0010óíÿóÅ\u0088ÎÂÉ¥¨º´\u0085\u0089\u009AÕ\u0088}{w#\0", "K~?nÍ\u0088Þ") + $"{attachment.Type}");
            }
            else if (valid)
            {
                ids.Add(attachment.Id);
                targets.Add(attachment.Id, target);
                sources.Add(attachment.Id, Brain.PathResolver.GetFullPath(attachment));
            }
        }
        using (BusyScope.Begin(null))
        {
            var copied = Store.CopyAttachmentFiles(CurrentBrainId, ids, targets, sources, mode, true, progress);
            if (copied.HasFailed())
            {
                result.Errors.AddRange(Result<string>.Failure(new string[] { string.Format(Localization.Get(Unscramble("", "Äy\"}¬ã¢s³"), 0, false), copied.Errors[0]) }).Errors);
            }
            // Every internal folder in the input raises a notification, including items skipped
            // above.
            foreach (Attachment attachment in attachments)
            {
                if (attachment.Type == AttachmentType.InternalFolder)
                {
                    NotifyFolderChanged(attachment.SourceId, attachment.SourceType);
                }
            }
            return Result<string>.Success(targetFolder);
        }
    }

    public string GetAttachmentsFolder(Guid sourceId)
    {
        return PathResolver.GetAttachmentsFolder(sourceId);
    }

    /// <summary>
    /// The brain folder is taken as the parent of the attachments folder resolved for Brain.Id
    /// itself.
    /// </summary>
    public string GetBrainFolder()
    {
        return Directory.GetParent(PathResolver.GetAttachmentsFolder(Brain.Id)).FullName;
    }

    /// <summary>
    /// GetBackgroundAttachment deals with useDefault and isDefault; this method returns only the
    /// resolved path, or null when there is no background attachment.
    /// </summary>
    public override string GetBackgroundImagePath(bool useDefault = false)
    {
        Attachment attachment;
        bool isDefault;
        attachment = GetBackgroundAttachment(useDefault, out isDefault);
        if (attachment != null)
        {
            return PathResolver.GetFullPath(attachment);
        }
        return null;
    }

    /// <summary>
    /// Deletes every brain-level attachment whose Location equals location by ordinal,
    /// case-sensitive comparison, and then deletes its local file. The path is resolved from the
    /// in-memory attachment after its store entry is gone. A failed lookup does nothing.
    /// </summary>
    protected override void RemoveBrainAttachment(string location)
    {
        var result = Store.GetAttachments(Brain.Id, Brain.Id, Attachment.OwnerType.Brain);
        if (result.Succeeded())
        {
            foreach (Attachment attachment in result.Data.Attachments.Where(x => x.Location == location))
            {
                DeleteAttachment(attachment.Id, true);
                string path = PathResolver.GetFullPath(attachment);
                DeleteLocalFile(path);
            }
        }
    }

    /// <summary>
    /// Deletes only the first attachment of the thought whose Location matches, ignoring case; a
    /// failed lookup or no match does nothing.
    /// </summary>
    protected override void RemoveAttachmentByLocation(ThoughtResult thought, string location, Attachment.OwnerType sourceType)
    {
        var infos = GetAttachmentInfos(thought.Data.ThoughtId.Value, sourceType);
        if (!infos.Succeeded())
        {
            return;
        }
        foreach (AttachmentInfo info in infos.Item)
        {
            if (info.Location.Equals(location, StringComparison.InvariantCultureIgnoreCase))
            {
                DeleteAttachment(info.AttachmentId, true);
                return;
            }
        }
    }

    /// <summary>
    /// Entry point for dropped or pasted paths. In single-attachment mode, a source that already
    /// has attachments refuses the import with a hint. Paths that parse as internal links to this
    /// same source in this brain are dropped before ImportItems. A non-null targetPath marks the
    /// import as a drop, otherwise a paste.
    /// </summary>
    public override StoreResult ImportFiles(string targetPath, AttachmentTarget target, Dictionary<string, ImportMode> modes, ConflictChoice conflictChoice, bool selectImported, params string[] paths)
    {
        if (!Brain.Settings.AllowMultipleAttachments && GetAttachments(target.Id, target.OwnerType, false).Item.Any())
        {
            Dialogs.ShowHint(HintType.OneAttachmentPerThought);
            return StoreResult.Failure(new string[] { Unscramble("&\u000E\u0002\u0010\\âþåùüÎÀÑÕ¶ºð¶¬\u0080Ì\u0097\u0093qhr{{A", "") });
        }
        List<string> externalPaths = new List<string>();
        ImportSettings.Origin origin;
        foreach (string path in paths)
        {
            // A path is kept unless it parses and its source id, host and brain key all match the
            // target and the current brain. Example: a link back to the target thought itself is
            // dropped, while a link to a different thought is kept as a path.
            if (!InternalLink.TryParse(path, out string host, out string brainKey, out Guid sourceId, out string rest) || !(target.Id == sourceId) || !(InternalLink.GetHost(Brain.Location) == host) || !(InternalLink.GetBrainKey(Brain.Location, CurrentBrainId) == brainKey))
            {
                externalPaths.Add(path);
            }
        }
        origin = targetPath != null ? ImportSettings.Origin.Drop : ImportSettings.Origin.Paste;
        // The destination is given as a delegate that builds a new AttachmentDestination for the
        // target each time it is called.
        return ImportItems(new ImportRequest(externalPaths, modes, conflictChoice, FileOperations, Dialogs, () => new AttachmentDestination(target.Id, target.OwnerType), origin, targetPath, selectImported));
    }

    /// <summary>
    /// Runs an import request. It enforces single-attachment mode, probes local files and reports
    /// the request's warnings. Each item is then imported as a new thought or as an attachment,
    /// moved source folders are deleted, and the change events are raised. A failing item stops the
    /// loop and returns that failure, and items imported before it stay in place.
    /// </summary>
    protected override StoreResult ImportItems(ImportRequest request)
    {
        List<Attachment> imported;
        BrainSettings settings = Brain.Settings;
        if (!settings.AllowMultipleAttachments)
        {
            // With multiple attachments disallowed, only a single item aimed at the brain itself
            // may pass; otherwise any file or folder item fails the import.
            if (!(request.Items.Count == 1 && request.Items.Single().Target.OwnerType == Attachment.OwnerType.Brain))
            {
                if (request.Items.Any(x => x.Kind == ImportItemKind.File || x.Kind == ImportItemKind.Folder))
                {
                    Dialogs.ShowHint(HintType.OnlyOneFileAllowed);
                    return StoreResult.Failure(new string[] { Unscramble("Gacs=E_FX#/#02\u0017\u0019Q\u0019\rã\u00ADðòÑÈÒÛÛ¡", "k×ãÙSæÀ\u0012") });
                }
            }
        }
        // Each local file is opened and closed once to find one that cannot be read; only
        // IOException becomes a message and a failure, and other exceptions propagate.
        foreach (ImportItem item in request.Items.Where(x => x.Kind == ImportItemKind.File))
        {
            try
            {
                if (item.IsLocal)
                {
                    File.OpenRead(item.SourcePath).Dispose();
                }
            }
            catch (IOException)
            {
                Dialogs.ShowMessage(Localization.Get(Unscramble("sO6$ w%\u0015\u001C\u001A\u000EÂéòýìÕÄÚÜ\u0084\u00A0¼²", ""), 0, false), Localization.Get(Unscramble("rL7#!t$\u001A\u001D\u0019\u000FÅèñüÓÔÇÛÛ\u0085£½½", "êy®$ãg¬õè{"), 1, false), new string[] { Localization.Get(Unscramble("âÒÚÁÓ\u00ADä\u009E\u0093", ""), 0, false) });
                Log.Warn(LogMessage.Format(Unscramble("", "\u0003g>¦ñ\u0012i") + item.SourcePath));
                return StoreResult.Failure(new string[] { Unscramble("\u008B\u0086ð\u0092¦\u0086\u0089\u0083\u008Ekf~7iME__a<=/4\n\u000CR\rï§üðýÇ\u008A×ÊÐ«í", "") + item.SourcePath });
            }
        }
        imported = new List<Attachment>();
        using (BusyScope.Begin(null))
        {
            // Linked files are reported as a blocking message when the request cannot proceed, and
            // as a warning notification when it can.
            if (request.Warnings.Contains(ImportWarning.LinkedFiles))
            {
                if (!request.CanProceed)
                {
                    Dialogs.ShowMessage(Localization.Get(Unscramble("\u0087»¢¸¬Ë©\u0081\u0088m{D~jII", "ü,ÌÌWÚ§"), 0, false), Localization.Get(Unscramble("", "Kx¡j\rÕ8÷"), 0, false));
                }
                else
                {
                    Notification notification = Notification.Create(Localization.Get(Unscramble("âÜÇÓ±ä\u0084ª³£\u0095\u0097\u009Efnt|RGUx^,.$?", "1\u001FC\u0014ËT"), 0, false), AppName, Notification.Severity.Warning, NotificationArea.Default);
                    Dialogs.ShowNotification(notification);
                }
            }
            if (request.Warnings.Contains(ImportWarning.UnsupportedItems))
            {
                Dialogs.ShowMessage(Localization.Get(Unscramble("aY@V2i\u000B'.\u000C\u00180\u001B\u001CãþçòÌÎöÞÒ\u00A0", "Çu\u00A0FÓ!"), 0, false), Localization.Get(Unscramble("", "nå\u0088v-ç£ J6"), 1, false));
            }
            // Lists the relative path of each non-local file or folder, each followed by a
            // separator, after a message that takes 150 as its format argument.
            if (request.Warnings.Contains(ImportWarning.PathTooLong))
            {
                StringBuilder builder = new StringBuilder();
                foreach (ImportItem item in request.Items.Where(x => x.Kind == ImportItemKind.File || x.Kind == ImportItemKind.Folder))
                {
                    if (!item.IsLocal)
                    {
                        builder.Append(item.RelativePath + Unscramble("J", "ÍûËªÆ×ÉÊ\u0007Ö"));
                    }
                }
                int maxLength = 150;
                Dialogs.ShowMessage(Localization.Get(Unscramble("", ""), 0, false), Localization.Get(Unscramble("'\u001B\u0002\u0018\u000C«ÊúöÄîÀÚÙ¡¹\u009C¸\u008D\u0082\u009D°\u0084gnw}mFV", "óøG.\u0093L"), 0, new string[] { maxLength.ToString() }) + Unscramble("/&", "") + builder.ToString());
            }
            // The warnings above are shown first, so the user has seen them before the request
            // stops here.
            if (!request.CanProceed)
            {
                return StoreResult.Failure(new string[] { Unscramble("V0\"<4(\n\u0005\u001F?\réøäµáÈÞôÑ«¸º´\u0094\u008DÏ\u0081\u009Cv,u{M[J", "") });
            }
            // Sorting by a bool in descending order brings top-level folders first, and
            // OrderByDescending is stable, so everything else keeps its original order after them;
            // a folder is therefore created before its nested items.
            foreach (ImportItem item in request.Items.OrderByDescending(x => !x.IsNested && x.Kind == ImportItemKind.Folder))
            {
                if (item.IsSkipped)
                {
                    continue;
                }
                ImportMode mode;
                // The mode is looked up by source path, then by the path with one fixed substring
                // replaced by another; with neither key present the import throws.
                if (request.Modes.ContainsKey(item.SourcePath))
                {
                    mode = request.Modes[item.SourcePath];
                }
                else
                {
                    string alternativePath = item.SourcePath.Replace(Unscramble("\u000E", "Á`~\u008D\u0015eµí\u00AD"), Unscramble("pnS", "ð³´û³\u0011Ù"));
                    if (request.Modes.ContainsKey(alternativePath))
                    {
                        mode = request.Modes[alternativePath];
                    }
                    else
                    {
                        throw new Exception(Unscramble("UoVHS_S \"'\u001E\u0008\u001B\u001F\u0019\u000EíÿûöÎãÇÖÈã£¢ø²\u008F\u009E\u0087\u0092mm1sz_\rT", "îM´#¼ÑÈ*") + item.SourcePath + Unscramble("", "") + request.Modes.Keys.FirstOrDefault() + Unscramble("g", "Ø}\u0005«5\u009D"));
                    }
                }
                // Thought items, and any item imported in NewThought mode, become a new thought.
                // Its parent is the target's parent when the target is a new thought, and the
                // target source otherwise.
                if (item.Kind == ImportItemKind.Thought || mode == ImportMode.NewThought)
                {
                    Guid parentId = item.Target.IsNewThought ? item.Target.ParentId : item.Target.SourceId;
                    StoreResult created = CreateThoughtFromItem(item.Name, item.SourcePath, item.Target.OwnerType, parentId, item.Kind, item.Target.IsNewThought, request.TargetPath, item.Tag);
                    if (created.Succeeded())
                    {
                        // The new thought is activated and added to history. The previously
                        // current thought, if there was one, is then activated and recorded again,
                        // so navigation ends where it started while the new thought is in history.
                        Guid? previousThoughtId = Navigation.GetCurrentThoughtId();
                        imported.AddRange(created.Data.Attachments);
                        Navigation.Activate(created.Data.Attachments[0].SourceId);
                        History.Add(created.Data.Attachments[0].SourceId);
                        if (previousThoughtId.HasValue)
                        {
                            Navigation.Activate(previousThoughtId.Value);
                            History.Add(previousThoughtId.Value);
                        }
                        View.Refresh(true);
                    }
                    else
                    {
                        // A thought that could not be created is marked skipped, and the loop
                        // continues.
                        item.IsSkipped = true;
                    }
                }
                else
                {
                    AttachmentType type;
                    double position;
                    Attachment attachment;
                    StoreResult stored;
                    // Clash checks apply only to top-level items going into an existing source;
                    // nested items follow their folder's decision.
                    if (!item.IsNested && !item.Target.IsNewThought && mode != ImportMode.NewThought)
                    {
                        Guid existingId;
                        string existingPath = null;
                        var existing = GetAttachments(item.Target.SourceId, item.Target.OwnerType, false);
                        if (existing.HasFailed())
                        {
                            return StoreResult.Failure(existing.Errors);
                        }
                        // As in the copy paths, the clash is found case-insensitively among
                        // internal files and folders, and SingleOrDefault throws if more than one
                        // matches.
                        Attachment duplicate = existing.Item.SingleOrDefault(x => (x.Type == AttachmentType.InternalFile || x.Type == AttachmentType.InternalFolder) && x.Name.ToLower() == item.FileName.ToLower());
                        if (duplicate != null)
                        {
                            existingId = duplicate.Id;
                            existingPath = PathResolver.GetFullPath(duplicate);
                        }
                        else
                        {
                            existingId = Guid.Empty;
                        }
                        if (!string.IsNullOrEmpty(existingPath))
                        {
                            ConflictChoice choice = request.ConflictChoice;
                            // The request's choice applies directly unless it is Ask, in which
                            // case a dialog decides for this item only.
                            if (choice == ConflictChoice.Ask)
                            {
                                string title = Localization.Get(Unscramble("¿jk}wx\u0008k]W'\u000C(>-\u0011/\u001C\u0014çäæõé\u008AÿÛÍ¬¢", "h¨\u0099Q2=\u00A0$"), 0, false);
                                string message = Localization.Get(Unscramble("¿jk}wx\u0008k]W'\u000C(>-\u0011/\u001C\u0014çäæõé\u008Aÿ×Á´", ""), new string[] { item.Name });
                                string replace = Localization.Get(Unscramble("", "µçK,^Su³ò×& ¥ð"), 0, false);
                                string cancel = Localization.Get(Unscramble("]IFBZ[m\u000C84:#\u0015\u001D\u0008öÊÿùøÉÅÐÎï\u009B»¹\u00AD", "v¥¡[lÂÞ\u0086"), 0, false);
                                string keepBoth = Localization.Get(Unscramble("=éæâúû\u008DìØÔÚ\u0083µ½¨\u0096ª\u009F\u0099\u0098jdwo\u000CbURN\u0007#'2", ""), 0, false);
                                string answer = Dialogs.AskChoice(title, message, new string[] { cancel, keepBoth, replace });
                                if (answer == replace)
                                {
                                    choice = ConflictChoice.Replace;
                                }
                                else if (answer == keepBoth)
                                {
                                    choice = ConflictChoice.KeepBoth;
                                }
                                else
                                {
                                    choice = ConflictChoice.Skip;
                                }
                            }
                            if (choice == ConflictChoice.Replace)
                            {
                                var deleted = DeleteAttachment(existingId, true);
                                if (deleted.HasFailed())
                                {
                                    return StoreResult.Failure(deleted.Errors);
                                }
                            }
                            else if (choice == ConflictChoice.KeepBoth)
                            {
                                // Keep both renames the item and rewrites the prefix of its nested
                                // items. Example: if item path Photos gets the unique name
                                // NewName, a child at Photos/a.jpg becomes NewName/a.jpg.
                                string newName = Path.GetFileName(PathHelper.GetUniquePath(existingPath));
                                if (item.Kind == ImportItemKind.Folder)
                                {
                                    foreach (ImportItem child in request.Items.Where(x => x.IsNested && x.RelativePath.StartsWith(item.RelativePath)))
                                    {
                                        child.RelativePath = newName + child.RelativePath.Substring(item.RelativePath.Length);
                                    }
                                }
                                item.RelativePath = newName;
                                item.Name = newName;
                            }
                            else
                            {
                                // Skip marks the item, and for a folder every nested item under
                                // its path, so none of them is imported.
                                if (item.Kind == ImportItemKind.Folder)
                                {
                                    foreach (ImportItem child in request.Items.Where(x => x.IsNested && x.RelativePath.StartsWith(item.RelativePath)))
                                    {
                                        child.IsSkipped = true;
                                    }
                                }
                                item.IsSkipped = true;
                                continue;
                            }
                        }
                    }
                    // An item that fails validation aborts the whole import.
                    if (!item.Validate(this, PathValidation.Default))
                    {
                        return StoreResult.Failure(new string[] { Unscramble("ûÀÜ°¦¼°\u0098\u0086\u0099\u0085\u0091nfz|sM\nWYV*(0", "×YH28DÂY×¡Ù") });
                    }
                    if (item.Kind == ImportItemKind.File)
                    {
                        type = item.IsNested ? AttachmentType.NestedFile : AttachmentType.InternalFile;
                    }
                    else
                    {
                        type = item.IsNested ? AttachmentType.NestedFolder : AttachmentType.InternalFolder;
                    }
                    // One below the current minimum, so the new attachment sorts before the
                    // existing ones when ordered by Position. Example: a minimum of 0 gives
                    // position -1.
                    position = Store.GetMinPosition(Brain.Id, item.Target.SourceId, item.Target.OwnerType).Item - 1d;
                    attachment = new Attachment(Brain.Id, item.Target.SourceId, item.Target.OwnerType, item.FileName, item.RelativePath, item.Length, new DateTime?(item.LastWriteTime), type, position);
                    if (item.Kind == ImportItemKind.File)
                    {
                        // The source stream is closed before the move clean-up below touches the
                        // source file.
                        using (FileStream stream = File.OpenRead(item.SourcePath))
                        {
                            stored = Store.CreateAttachment(Brain.Id, attachment, true, mode, stream, item.SourcePath);
                        }
                        // For moves, the source's creation, write and access times are copied onto
                        // the new file before the source is deleted. If deletion fails, a message
                        // is shown only while the source still exists, and the error is always
                        // logged.
                        if (stored.Succeeded() && mode == ImportMode.Move)
                        {
                            string newPath = PathResolver.GetFullPath(attachment);
                            File.SetCreationTime(newPath, File.GetCreationTime(item.SourcePath));
                            File.SetLastWriteTime(newPath, File.GetLastWriteTime(item.SourcePath));
                            File.SetLastAccessTime(newPath, File.GetLastAccessTime(item.SourcePath));
                            try
                            {
                                File.Delete(item.SourcePath);
                            }
                            catch (Exception ex)
                            {
                                if (File.Exists(item.SourcePath))
                                {
                                    Dialogs.ShowMessage(Localization.Get(Unscramble("tJM)?z\u000C\u0003\u001B\u001E\u001E\u0010âØúîÍÍ", "\u00A0ê«ùâç\u0001ÛÝ"), 0, false), Localization.Get(Unscramble("ª\u0084\u008Fj~=YNXFSY\r%!-\u0005\u0006\n:\u001AÎåçýûàÄØÞ\u008F¨©µ»©\u0083\u0090\u0091gm", "(7c-V¬*]\u0012\"·\u0085"), 0, false));
                                }
                                Log.Error(LogMessage.Format(Unscramble("cS!3\"<\u0003\u0013\u000B\u0011\\æòòýïÒÄÛÕâ¾¸¾²\u0080Ì\u0097\u009Fnld~pB\u000C", "MÀäC\u0091\tê\u008F") + item.SourcePath + Unscramble("±²", "ÛÙ+ª½Ù\nä.òâ\u0017¥5Î¡") + $"{ex}"));
                            }
                            // The source thought is invalidated in the view's cache only when a
                            // view and its cache exist.
                            if (View != null && View.ThoughtCache != null)
                            {
                                HashSet<Guid> changedThoughts = new HashSet<Guid>();
                                changedThoughts.Add(attachment.SourceId);
                                View.ThoughtCache.Invalidate(false, changedThoughts);
                            }
                        }
                    }
                    else
                    {
                        // Folders are created without a stream.
                        stored = Store.CreateAttachment(Brain.Id, attachment, true, mode, null, item.SourcePath);
                    }
                    if (stored.Succeeded())
                    {
                        imported.AddRange(stored.Data.Attachments);
                    }
                    else
                    {
                        // A failed attachment creation is returned at once.
                        return stored;
                    }
                }
            }
            // Moved top-level folders are deleted recursively after their contents are imported;
            // skipped folders are kept.
            foreach (ImportItem item in request.Items.Where(x => x.Kind == ImportItemKind.Folder && !x.IsNested && !x.IsSkipped && request.Modes[x.SourcePath] == ImportMode.Move))
            {
                Directory.Delete(item.SourcePath, true);
            }
        }
        // Icons are updated only when the first item targets a new thought, once per distinct
        // source of the imported attachments. The change event is raised whenever the request had
        // items, even if none was imported.
        if (request.Items.Any())
        {
            if (request.Items.First().Target.IsNewThought)
            {
                foreach (Guid sourceId in imported.Select(x => x.SourceId).Distinct())
                {
                    UpdateThoughtIcon(sourceId);
                }
            }
            RaiseAttachmentsChanged(new AttachmentsChangedArgs() { ChangeType = AttachmentChangeType.Added, Attachments = imported });
        }
        // The static event fires on every call that gets this far, even when nothing was imported.
        SyncPath.AttachmentsImported?.Invoke(this, request);
        return StoreResult.FromAttachments(imported);
    }

    /// <summary>
    /// Before deleting, each internal file of the thought that exists on disk has its read-only
    /// flag cleared and must pass the access check. One failure aborts with nothing deleted from
    /// the store. External files and folders pass the filter but get no check.
    /// </summary>
    public override ChangeResult DeleteThought(Guid thoughtId)
    {
        using (BusyScope.Begin(null))
        {
            var result = Store.GetAttachments(Brain.Id, thoughtId, Attachment.OwnerType.Thought);
            if (result.HasFailed())
            {
                return ChangeResult.Failure((List<string>)null);
            }
            foreach (Attachment attachment in result.Data.Attachments.Where(x => x.Type == AttachmentType.InternalFile || x.Type == AttachmentType.ExternalFile || x.Type == AttachmentType.InternalFolder || x.Type == AttachmentType.ExternalFolder).ToList())
            {
                if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
                {
                    string path = PathResolver.GetFullPath(attachment);
                    if (File.Exists(path))
                    {
                        FileInfo fileInfo = new FileInfo(path);
                        fileInfo.IsReadOnly = false;
                        // Read-only is cleared before the check, and files already processed stay
                        // writable if a later check fails.
                        if (CheckFileAccess(path, false, true) != FileAccessState.Available)
                        {
                            return ChangeResult.Failure((List<string>)null);
                        }
                    }
                }
            }
            return Store.DeleteThoughts(Brain.Id, new List<Guid>() { thoughtId });
        }
    }

    /// <summary>
    /// Checks every thought before deleting any, so one failed lookup or inaccessible file stops
    /// the whole batch; all ids are then deleted in one store call.
    /// </summary>
    public override ChangeResult DeleteThoughts(List<Guid> thoughtIds)
    {
        using (BusyScope.Begin(null))
        {
            foreach (Guid thoughtId in thoughtIds)
            {
                var result = Store.GetAttachments(Brain.Id, thoughtId, Attachment.OwnerType.Thought);
                if (result.HasFailed())
                {
                    return ChangeResult.Failure((List<string>)null);
                }
                foreach (Attachment attachment in result.Data.Attachments.Where(x => x.Type == AttachmentType.InternalFile || x.Type == AttachmentType.ExternalFile || x.Type == AttachmentType.InternalFolder || x.Type == AttachmentType.ExternalFolder).ToList())
                {
                    if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
                    {
                        string path = PathResolver.GetFullPath(attachment);
                        if (File.Exists(path))
                        {
                            FileInfo fileInfo = new FileInfo(path);
                            fileInfo.IsReadOnly = false;
                            if (CheckFileAccess(path, false, true) != FileAccessState.Available)
                            {
                                return ChangeResult.Failure((List<string>)null);
                            }
                        }
                    }
                }
            }
            return Store.DeleteThoughts(Brain.Id, thoughtIds);
        }
    }

    /// <summary>
    /// Uses the active thought's first attachment whose name has a fixed prefix as the background.
    /// A different attachment, compared by reference rather than by id, replaces the current one,
    /// and so does force; no match clears it. The image of the replaced background is released from
    /// the view afterwards.
    /// </summary>
    protected override void UpdateThoughtBackground(bool force)
    {
        Attachment previous = null;
        Attachment current = null;
        if (Selection.ActiveThoughtId.HasValue)
        {
            var result = Store.FindAttachments(Brain.Id, Selection.ActiveThoughtId.Value, Attachment.OwnerType.Thought);
            if (result.Succeeded())
            {
                current = result.Data.Attachments.FirstOrDefault(x => x.Name?.StartsWith(Unscramble("", "")) ?? false);
            }
        }
        if (current != null)
        {
            if (!ReferenceEquals(current, BackgroundAttachment) || force)
            {
                bool isDefault;
                // When no background was set, the one GetBackgroundAttachment returns counts as
                // the previous image to release.
                previous = BackgroundAttachment ?? GetBackgroundAttachment(false, out isDefault);
                BackgroundAttachment = current;
                View.InvalidateBackground(false);
            }
        }
        else if (BackgroundAttachment != null)
        {
            previous = BackgroundAttachment;
            BackgroundAttachment = null;
            View.InvalidateBackground(false);
        }
        if (previous != null)
        {
            View.ReleaseImage(PathResolver.GetFullPath(previous));
        }
    }

    protected override string GetIconPath(Guid thoughtId)
    {
        return PathResolver.GetIconPath(thoughtId);
    }

    /// <summary>
    /// Searches with this syncer as context and returns only the hits; onResults and cancellation
    /// are handed on to the searcher.
    /// </summary>
    public async Task<List<SearchHit>> Search(string query, int limit, SearchScope scope, Action<List<SearchHit>> onResults, CancellationTokenSource cancellation)
    {
        return (await Searcher.Search(query, limit, this, onResults, cancellation, scope, null)).Hits;
    }

    /// <summary>
    /// Limits the search to thoughtIds under the brain's location and returns only the hits.
    /// </summary>
    public async Task<List<SearchHit>> SearchThoughts(string query, int limit, List<Guid> thoughtIds, SearchScope scope, Action<List<SearchHit>> onResults, CancellationTokenSource cancellation)
    {
        return (await Searcher.SearchThoughts(query, limit, Brain.Location, thoughtIds, onResults, cancellation, scope, null)).Hits;
    }

    /// <summary>
    /// The logger name is computed through Unscramble when the type's static fields are
    /// initialized, before the first use of the type.
    /// </summary>
    protected static readonly ILogger Log = LogManager.GetLogger(Unscramble("óÆÐþ±«¸¶ñ¥\u0081\u009D\u009Em~?\\zUF@T2\u000B\"67\u000B/\u001C\u0014õí÷â", "¢í¥q4½\n"));
}
