/*
 * Serves a brain stored on the local disk, resolving attachment and note paths through the loaded
 * brain's FilePathResolver and reading and writing those files next to the Database calls
 * inherited from BrainDataManager. Saving an HTML note copies note images it references from other
 * attachments under fresh GUIDs, rewrites the references and removes note files the note no longer
 * mentions. Conversion, export and import of attachments run inside ChangeBatch scopes and, when a
 * name clashes, resolve it by replacing, keeping both under a unique path, or skipping. Deleting
 * thoughts first clears read-only flags and checks the existing internal files, and nothing is
 * deleted unless every check passes. Literal texts such as messages, prefixes and the logger name
 * are produced at run time by DecodeString.
 */
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.Client.Import;
using WelreLio.Client.Monitoring;
using WelreLio.Client.Sync;
using WelreLio.Common.IO;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Indexing;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Sync;
using WelreLio.Search;

namespace WelreLio.Client;

/// <summary>
/// Local-disk form of BrainDataManager; most members turn the base class's attachment records into
/// full file paths and then act on those files directly.
/// </summary>
public class LocalBrainDataManager : BrainDataManager
{
    /// <summary>
    /// Used only by NotifyAttachmentsChanged; the constructor hands every other dependency to the
    /// base class and keeps just this one.
    /// </summary>
    private readonly AttachmentWatcher _attachmentWatcher;

    /// <summary>
    /// Reads the resolver from the current Brain on each access, so it follows a reloaded brain;
    /// with no brain loaded it yields null, and any caller that dereferences it throws.
    /// </summary>
    private BrainFilePathResolver FilePathResolver
    {
        get => Brain?.FilePathResolver!;
    }

    /// <summary>
    /// The three-byte UTF-8 byte order mark; AddByteOrderMarks compares only its first byte but
    /// writes all three.
    /// </summary>
    private readonly byte[] _utf8Bom = { 0xEF, 0xBB, 0xBF };

    public LocalBrainDataManager(DialogService dialogService,
        BrainRepository repository, IClientLogic clientLogic,
        ISyncDataStore syncDataStore, AttachmentFileStore attachmentFileStore,
        ThoughtCache thoughtCache, SyncScheduler syncScheduler,
        FolderMonitor folderMonitor, AttachmentWatcher attachmentWatcher,
        FileOperationQueue fileOperationQueue, ThumbnailGenerator thumbnailGenerator,
        IBrainFilePathResolverFactory filePathResolverFactory, ISearcher searcher,
        IndexingService indexingService, BackgroundTaskRunner backgroundTaskRunner,
        IActivationPreventer activationPreventer)
        : base(dialogService, repository, clientLogic, syncDataStore, attachmentFileStore,
            thoughtCache, syncScheduler, folderMonitor, thumbnailGenerator, indexingService,
            backgroundTaskRunner, fileOperationQueue, filePathResolverFactory, searcher, activationPreventer)
    {
        _attachmentWatcher = attachmentWatcher;
    }

    protected override void LoadBrain(BrainInfo brainInfo,
        string? password = null, bool isReload = false)
    {
        // History, the recent-thought list and the caches are rebuilt first, so those of a
        // previously loaded brain are not carried into this one.
        History = new NavigationHistory();
        RecentThoughts = new RecentThoughtList(this);
        InitializeCaches();
        // Logs the provider name, brain id and storage description through a format string
        // produced by DecodeString.
        Log.Info(LogMessage.Format(
            DecodeString(
                "ñÑ¯¹½º\u008E\u0080\u008A\u009E\u0090a-ViC@^tQ+86\"\u0015@\u0014F\0\u00AD«ÐëÁÎÀüØë±à¥öÆ¸\u0087\u009AdoRwqRHLOj2b*w",
                "\u009FÓùK\u008Cc"),
            new object[] { ProviderName, brainInfo.Id, StorageDescription }), 53);
        Preferences = PreferencesLoader.Load(brainInfo);
        // Both the brain setting and a stored startup thought are required before the startup
        // thought is applied.
        if (brainInfo.Settings.OpenStartupThought && brainInfo.StartupThought != null)
        {
            ApplyStartupThought(brainInfo.StartupThought);
        }

        // The view is told last, after preferences and the startup thought are in place, and
        // receives isReload unchanged.
        View?.OnBrainLoaded(this, isReload);
    }

    /// <summary>
    /// Wraps every attachment of one source in an AttachmentInfo with its resolved path; when the
    /// base lookup fails its errors are passed on, converted to the list result type.
    /// </summary>
    public Result<List<AttachmentInfo>> GetAttachmentInfos(Guid sourceId,
        Attachment.SourceKind sourceType)
    {
        var attachments = GetAttachments(sourceId, sourceType, true);
        if (attachments.HasErrors())
        {
            return attachments.ConvertErrors<Result<List<AttachmentInfo>>>();
        }

        return Result<List<AttachmentInfo>>.Success(ToAttachmentInfos(attachments.Item));
    }

    /// <summary>
    /// Lists one thought's attachments whose resolved paths lie below folderPath, sorted by
    /// Position and then Name; a failed thought lookup gives an empty list instead of an error.
    /// </summary>
    public List<AttachmentInfo> GetChildAttachments(Guid thoughtId,
        Attachment.SourceKind sourceType,
        string folderPath)
    {
        var thought = Database.GetThought(BrainId, thoughtId, sourceType);
        if (thought.HasErrors())
        {
            return new List<AttachmentInfo>();
        }

        var items = thought.Data.Attachments
            .OrderBy(x => x.Position).ThenBy(x => x.Name)
            .ToList();
        // StartsWith here is culture-sensitive and case-sensitive, and the inequality drops the
        // folder's own entry: for folderPath "C:\A" an entry at "C:\A\b.txt" is kept and one at
        // "C:\A" is left out.
        return ToAttachmentInfos(items)
            .Where(x =>
                x.FullPath.StartsWith(folderPath) &&
                x.FullPath != folderPath).ToList();
    }

    /// <summary>
    /// A null attachment gives null rather than an info with an empty path.
    /// </summary>
    public AttachmentInfo? ToAttachmentInfo(Attachment? attachment)
    {
        if (attachment == null)
        {
            return null;
        }

        // Cloud-only brains and attachments without a Location get an empty path, so the resolver
        // is never asked for them.
        var path = Brain.IsCloudOnly ||
                   attachment.Location == null
            ? ""
            : FilePathResolver.GetAttachmentPath(attachment);
        return new AttachmentInfo(attachment, path);
    }

    /// <summary>
    /// Applies the same path rule as ToAttachmentInfo to each item, keeping input order; an empty
    /// input yields an empty list.
    /// </summary>
    public List<AttachmentInfo> ToAttachmentInfos(List<Attachment> attachments)
    {
        var items = new List<AttachmentInfo>();

        foreach (var item in attachments)
        {
            var path = Brain.IsCloudOnly || item.Location == null
                ? ""
                : FilePathResolver.GetAttachmentPath(item);
            var wrapper = new AttachmentInfo(item, path);
            items.Add(wrapper);
        }

        return items;
    }

    /// <summary>
    /// Runs a regular expression produced by DecodeString over the note HTML and collects capture
    /// group 1 of each match; the set drops duplicates, so a name referenced several times is
    /// returned once.
    /// </summary>
    private HashSet<string> GetReferencedFileNames(string html)
    {
        var identifiers = new HashSet<string>();
        var regex = new Regex(
            DecodeString(
                "æéæ«·©\u0085·Ý\u0094e%f{|CNAeoo\u0015eqZ+\\>\u001E«ëÉà\u009AÔ\u009Dì\u008Eèõ\u0092÷§\u0089Â\u0090\u00A0~8n7z\u0018\u0002\u000F|i\r3t\u0006:\u0015A\u0001®Ñ¡µ¦ç\u0080òÚï¯\u008D¬ê\u0098Á¨Ê/0Q:XD\u0001Ug:y}+\u0001JC\u0002\u0017çûùðþÓÖÛÈØº¾¢¼\u009E\u008E\u0099\u0091×/#>G\u000B",
                "\u000Cò%\u0096\u0017¬¯q"), RegexOptions.None);
        var matches = regex.Matches(html);
        foreach (Match match in matches)
        {
            var id = match.Groups[1].Value;
            identifiers.Add(id);
        }

        return identifiers;
    }

    /// <summary>
    /// Brings files an HTML note references into the thought's notes folder when they are missing
    /// there, and returns a map from each copied file's old GUID to the GUID of its copy; SaveNote
    /// uses the map to rewrite the references.
    /// </summary>
    private Dictionary<Guid, Guid> CopyReferencedNoteFiles(
        Guid thoughtId, Attachment.SourceKind sourceType,
        string html)
    {
        var idMap = new Dictionary<Guid, Guid>(); // old id -> new id

        var identifiers = GetReferencedFileNames(html);
        // Each captured name is looked up relative to this thought's notes folder.
        var dir = FilePathResolver.GetNotesFolder(thoughtId);
        foreach (var identifier in identifiers)
        {
            var filePath = Path.Combine(dir, identifier);
            // only missing files whose names are valid guids
            if (File.Exists(filePath) || !Guid.TryParse(Path.GetFileNameWithoutExtension(filePath), out var id))
            {
                continue;
            }

            // skip files that are already attached to this note
            if (Database.FindAttachment(BrainId, thoughtId, sourceType, filePath, id,
                    AttachmentType.NoteImage).IsSuccess())
            {
                continue;
            }

            // try to find an entry that has a attachment with the guid as location
            var attachment = GetAttachmentById(id);
            // The GUID from the file name is used as an attachment id; a copy is made only when
            // that attachment exists and its resolved file is on disk, otherwise the reference is
            // left untouched.
            var entry = ToAttachmentInfo(attachment);
            if (entry != null && File.Exists(entry.FullPath))
            {
                var newGuid = Guid.NewGuid();
                idMap.Add(id, newGuid);
                // The copy keeps the source extension: an old "<old>.png" becomes "<new>.png" with
                // a fresh GUID, and the pair old to new goes into idMap.
                var newName = newGuid.ToString() + Path.GetExtension(entry.FullPath);
                var newLocation = Path.Combine(dir, newName);
                // The notes folder may not exist yet; CreateDirectory creates it and does nothing
                // when it already exists.
                Directory.CreateDirectory(dir);
                File.Copy(entry.FullPath, newLocation);
                // The copy is registered as a file of this thought and source type, so it is known
                // before the note is saved.
                RegisterNewFile(newLocation, thoughtId, sourceType);
            }
        }

        return idMap;
    }

    /// <summary>
    /// The thought folder comes straight from the path resolver.
    /// </summary>
    protected override string GetThoughtFolder(Guid thoughtId)
    {
        return FilePathResolver.GetThoughtFolder(thoughtId);
    }

    /// <summary>
    /// Returns normalized keys for files directly inside the thought folder, leaving out names that
    /// begin with a DecodeString prefix or with the Markdown note file name, both compared ignoring
    /// case; subfolders are not searched and a missing folder gives an empty set.
    /// </summary>
    protected override HashSet<string> GetThoughtFiles(Guid thoughtId)
    {
        var files = new HashSet<string>();

        var dir = FilePathResolver.GetThoughtFolder(thoughtId);
        if (!Directory.Exists(dir))
        {
            return files;
        }

        foreach (var file in Directory.GetFiles(dir))
        {
            var filename = Path.GetFileName(file);
            if (!filename.StartsWith(
                    DecodeString("Í", "ìÄ'\u000B\" \u0094´9\u0098çÄ"),
                    StringComparison.InvariantCultureIgnoreCase) &&
                !filename.StartsWith(FileHelper.GetNoteFileName(NoteFormat.Markdown),
                    StringComparison.InvariantCultureIgnoreCase))
            {
                files.Add(NormalizeFileKey(file));
            }
        }

        return files;
    }

    /// <summary>
    /// Prepares the note text by format and then stores it with Database.SaveNote: Markdown is
    /// passed through FixNoteReferences and indexed, HTML goes through reference copying and
    /// cleanup before wrapping, and other formats are saved unchanged.
    /// </summary>
    public override OperationResult SaveNote(
        Guid thoughtId,
        Attachment.SourceKind sourceType,
        string text, bool isImported,
        NoteFormat format)
    {
        if (format == NoteFormat.Markdown)
        {
            var dir = GetThoughtFolder(thoughtId);
            text = FixNoteReferences(text, dir, isImported);
            // Indexing receives the text after FixNoteReferences, so what is indexed matches what
            // is saved.
            IndexNoteText(thoughtId, text);
        }

        if (format == NoteFormat.Html)
        {
            text = PrepareHtmlNote(thoughtId, sourceType, text, DecodeString("\u000F';3.", ":Ê·\u0084"));
            // Collects non-generated internal file attachments whose location ends with a
            // DecodeString suffix; their contents count as part of the note when deciding which
            // note files are referenced.
            var linkedFiles = Database.GetThought(Brain.Id, thoughtId, sourceType).Data.Attachments
                .Where(x => x.Type == AttachmentType.InternalFile &&
                            x.Location.EndsWith(DecodeString("\u0001[Y", "åïý[\u0085\u008A¾"),
                                StringComparison.InvariantCultureIgnoreCase) &&
                            !x.IsGenerated);
            string allText;
            if (linkedFiles.Any())
            {
                // allText is the note followed by each linked file's content and a separator; only
                // text is rewritten and saved, while allText feeds just the reference handling.
                var builder = new StringBuilder();
                builder.Append(text);
                foreach (var linkedFile in linkedFiles)
                {
                    var stream = OpenAttachmentStream(linkedFile.Id);
                    string content;
                    // StreamReader reads as UTF-8 unless a byte order mark says otherwise, and
                    // disposing the reader closes the attachment stream.
                    using (var reader = new StreamReader(stream.Stream))
                    {
                        content = reader.ReadToEnd();
                    }

                    builder.Append(content);
                    builder.Append(DecodeString(">", "fÎï\u000FõßÎ#þnÁ"));
                }

                allText = builder.ToString();
            }
            else
            {
                allText = text;
            }

            // References are gathered from allText, so images used only inside linked files are
            // copied too.
            var idMap = CopyReferencedNoteFiles(thoughtId, sourceType, allText);
            // Replacement is plain text in the default GUID format; both strings are updated so
            // the following cleanup sees the new names and keeps the copied files.
            foreach (var oldId in idMap.Keys)
            {
                text = text.Replace(oldId.ToString(), idMap[oldId].ToString());
                allText = allText.Replace(oldId.ToString(), idMap[oldId].ToString());
            }

            // Runs after copying, so newly copied files count as referenced; note files named
            // neither by the note nor by a linked file lose their attachment records.
            RemoveUnreferencedNoteFiles(thoughtId, allText);
            // Wrapping happens last, after all GUID replacement has been applied to the body.
            text = WrapHtml(text);
        }

        return Database.SaveNote(Brain.Id, thoughtId, sourceType, text, format);
    }

    /// <summary>
    /// Reversible XOR transform: the seed is the sum of the first four key characters and character
    /// i is XORed with (seed + 7*i) mod 255, so applying it twice restores the input. Only those
    /// four key characters affect the result. Example: a seed of 100 gives masks 100, 107 and 114
    /// at positions 0 to 2, and (100 + 154) mod 255 = 254 at position 22.
    /// </summary>
    private static string DecodeString(string value, string key)
    {
        // The sum is cast to char, so it wraps at 65536 before the per-position modulus is taken.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            // Masks stay between 0 and 254, so only the low eight bits of each character can
            // change.
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }

        return new string(chars);
    }

    /// <summary>
    /// Removes attachment records for note files the text no longer names. A file counts as
    /// referenced when its name without extension appears anywhere in the text, after
    /// NormalizeFileKey is applied to the text so it takes the same form as the keys from
    /// GetNoteFiles.
    /// </summary>
    private void RemoveUnreferencedNoteFiles(Guid thoughtId, string text)
    {
        var files = GetNoteFiles(thoughtId);
        var referenced = new HashSet<string>();
        text = NormalizeFileKey(text);
        foreach (var file in files)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            if (text.Contains(name))
            {
                referenced.Add(file);
            }
        }

        // After ExceptWith, files holds only the unreferenced entries.
        files.ExceptWith(referenced);
        foreach (var file in files)
        {
            // A file named by a GUID has an attachment with that id, which is removed; any other
            // name is only logged.
            if (Guid.TryParse(Path.GetFileNameWithoutExtension(file), out var id))
            {
                Database.RemoveAttachment(BrainId, id);
            }
            else
            {
                Log.Warn(LogMessage.Format(
                    DecodeString(
                        "¢\u0090cud~A]US\u001E#%??A\r\u0001\u0015\u0012ñåæüÒÂÊ\u0095Õ\u00ADê\u0095½³\u0083\u0099\u0091®m\u007Fb}{kLFP&&'9\u0010\n\u0018\u0016\tÈåîñø×êÆÍ¡¤¦¸¹\u008D\u009E\u0082Øwnby<AO\u0011QX(\"&>\u0006SP",
                        "zé\u0010\u0083ïføè+çP®ãs") + file, Array.Empty<object>()), 269);
            }
        }
    }

    /// <summary>
    /// Works like GetThoughtFiles but on the notes folder, skipping names that begin with a
    /// DecodeString prefix ignoring case; a missing folder gives an empty set.
    /// </summary>
    private HashSet<string> GetNoteFiles(Guid thoughtId)
    {
        var files = new HashSet<string>();
        var dir = FilePathResolver.GetNotesFolder(thoughtId);
        if (!Directory.Exists(dir))
        {
            return files;
        }

        foreach (var file in Directory.GetFiles(dir))
        {
            if (!Path.GetFileName(file).StartsWith(DecodeString("\u0095", "rØ\u0095ÚË\u0015©"),
                    StringComparison.InvariantCultureIgnoreCase))
            {
                files.Add(NormalizeFileKey(file));
            }
        }

        return files;
    }

    /// <summary>
    /// New attachment files go directly into the thought folder, with a DecodeString prefix placed
    /// before the given file name.
    /// </summary>
    protected override void GetAttachmentTarget(Guid thoughtId, string fileName, out string folder,
        out string targetName)
    {
        folder = FilePathResolver.GetThoughtFolder(thoughtId);
        targetName = DecodeString("4mEE]Li", "") + fileName;
    }

    /// <summary>
    /// Goes over every attachment of the brain and prepends a UTF-8 byte order mark to each
    /// existing file whose first byte is not 0xEF. totalCount is the number of attachment records,
    /// files missing or not; fixedCount counts rewritten files. When the attachment list cannot be
    /// read both stay zero.
    /// </summary>
    public void AddByteOrderMarks(out int totalCount, out int fixedCount)
    {
        totalCount = 0;
        fixedCount = 0;
        var attachments = GetAllAttachments();
        if (attachments.HasErrors())
        {
            return;
        }

        var infos = ToAttachmentInfos(attachments.Item);
        totalCount = infos.Count;
        foreach (var info in infos)
        {
            var path = info.FullPath;
            if (!File.Exists(path))
            {
                continue;
            }

            try
            {
                // Reading one byte first avoids loading whole files that already begin with 0xEF;
                // an empty file makes ReadByte return -1, which differs, so it receives the mark
                // and grows to three bytes.
                var firstByte = 0;
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    firstByte = stream.ReadByte();
                }

                if (firstByte != _utf8Bom[0])
                {
                    // The content is read completely before the file is reopened, because writing
                    // starts at offset 0 and overwrites the old bytes.
                    var content = File.ReadAllBytes(path);
                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
                    {
                        // The new data is three bytes longer than the old, so it covers the old
                        // content completely: a 10-byte file ends up 13 bytes long with nothing
                        // left over.
                        stream.Write(_utf8Bom, 0, _utf8Bom.Length);
                        stream.Write(content, 0, content.Length);
                    }

                    fixedCount = fixedCount + 1;
                    var fileInfo = new FileInfo(path);
                    // The stored write time and length are refreshed from disk so the record
                    // matches the rewritten file.
                    Database.UpdateAttachmentFileInfo(BrainId, info.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length);
                }
            }
            catch (Exception ex)
            {
                // A failure on one file is logged with its path and message, and the loop goes on
                // with the next file.
                Log.Error(LogMessage.Format(
                    DecodeString("åËØÔÚ¢í\u00A0´Â\u0088\u0094\u0093ÞDBY;VF\u0010QW))s;\u0015H", "4vÛ\u001DÜ\u0006æ") + path +
                    DecodeString("\u008EÑÉ¦ê¥·ÿ", "g6\u000C\u0005£â@vh5¡%4£U") + ex.Message, Array.Empty<object>()), 327);
            }
        }
    }

    /// <summary>
    /// Refreshes the attachment watcher for one source with the current brain settings; the
    /// conversion and export paths call it after folder attachments move.
    /// </summary>
    public override void NotifyAttachmentsChanged(Guid sourceId, Attachment.SourceKind sourceType)
    {
        _attachmentWatcher.Refresh(sourceId, sourceType, Brain.Settings);
    }

    /// <summary>
    /// Returns null when no attachment has this location; otherwise the resolved path of the one
    /// found.
    /// </summary>
    protected override string? GetAttachmentPathByLocation(string location)
    {
        var attachment = FindAttachmentByLocation(location);
        if (attachment == null)
        {
            return null;
        }

        return FilePathResolver.GetAttachmentPath(attachment);
    }

    /// <summary>
    /// Turns an external file or folder attachment into an internal one by transferring it with the
    /// given mode into its source's data folder, and returns the new path. A missing source, a
    /// failed check or validation, or a sibling lookup error ends in a failure; a cancelled name
    /// clash ends in success with an empty string.
    /// </summary>
    public Result<string> ConvertToInternal(Attachment attachment, TransferMode mode)
    {
        // The location must exist on disk as a file or a directory; otherwise the user sees a
        // message and a failure is returned.
        if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
        {
            Dialogs.ShowMessage(Strings.Translate(DecodeString("", "5\u0097×úBºX¼æxN"), 0, false),
                Strings.Translate(DecodeString("", "eå\u0086Pn\u000FË¶F"), 1, false));
            return Result<string>.Failure(new[]
                { Strings.Translate(DecodeString("", "\u0004bj½ }¶M<}"), 0, false) });
        }

        // Internal attachments have their resolved file checked first; any result other than Ok
        // returns a failure with a null error list.
        if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
        {
            var path = FilePathResolver.GetAttachmentPath(attachment);
            if (CheckFile(path, true, true) != FileCheckResult.Ok)
            {
                return Result<string>.Failure((List<string>)null);
            }
        }

        var sourcePath = attachment.Location;
        if (!ValidateExternalLocation(attachment.Type, sourcePath, out var error))
        {
            return Result<string>.Failure(new[] { error });
        }

        // Both branches take the last path segment: for "D:\docs\report.pdf" the name becomes
        // "report.pdf".
        var name = attachment.Type == AttachmentType.ExternalFolder
            ? Path.GetFileName(sourcePath)
            : new DirectoryInfo(sourcePath).Name;
        var attachments = GetAttachments(attachment.SourceId, attachment.SourceType, false);
        if (attachments.HasErrors())
        {
            return Result<string>.Failure(attachments.Errors);
        }

        // A clash is an internal sibling whose name equals this attachment's name ignoring case;
        // SingleOrDefault throws if more than one sibling matches.
        var existing = ToAttachmentInfos(attachments.Item).SingleOrDefault(x =>
            (x.Type == AttachmentType.InternalFile || x.Type == AttachmentType.InternalFolder) &&
            x.Name.ToLower() == attachment.Name.ToLower());
        if (existing != null)
        {
            var title = Strings.Translate(
                DecodeString("ÄîïùóÄ\u0084÷ÑÓ£\u0088¬²\u0091\u009D³\u0098\u0090`a}xV\u0007d^J))", "ú5ãl~W"), 0, false);
            var message = Strings.Translate(
                DecodeString("PrCE_P\u0010\u0003%??$\u0010\u0006\u0005\tÇäüÿÌÎÍÁ\u0092\u0097¯©¬", "áÖ\u0093ÇÀç"),
                new[] { attachment.Name });
            var replaceOption = Strings.Translate(DecodeString("", ""), 0, false);
            var cancelOption = Strings.Translate(
                DecodeString(")\u001D\u001Aîæ÷¹ØÌÀÖÿ¹¡¼¢\u009E\u008B\u0085\u0094\u0095hk{8NPDB", "Î>\u0099Æ¿%"), 0, false);
            var keepBothOption = Strings.Translate(
                DecodeString("ó×¤\u00A0¼½Ï®\u0086\u009A\u0098@tziUk@X[(\"1-N,\u000B\u0010\u000CÁååð", "2£Þ\u0003Fâº\u0018"),
                0, false);
            // Any answer other than replace or keep both, cancel included, leaves everything
            // untouched and returns an empty success.
            var answer = Dialogs.AskQuestion(title, message,
                new[] { cancelOption, keepBothOption, replaceOption });
            if (answer == replaceOption)
            {
                // Replace deletes the existing internal attachment first, so the target name is
                // free for the transfer.
                var deleted = DeleteAttachment(existing.Id, true);
                if (deleted.HasErrors())
                {
                    return Result<string>.Failure(deleted.Errors);
                }
            }
            else if (answer == keepBothOption)
            {
                // Keep both takes the file name of a unique path next to the existing file, so the
                // existing attachment stays and the new one gets a different name.
                name = Path.GetFileName(PathHelper.GetUniquePath(existing.FullPath));
            }
            else
            {
                return Result<string>.Success("");
            }
        }

        string? newPath = null;
        // Folder creation and the transfer share one change batch, which ends when the using block
        // is left, including the early failure return.
        using (ChangeBatch.Begin(null))
        {
            var dataFolder = Brain.FilePathResolver.GetDataFolder(attachment.SourceId);
            // The data folder may not exist for this source yet; CreateDirectory is harmless when
            // it does.
            Directory.CreateDirectory(dataFolder);
            if (attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.ExternalFolder)
            {
                newPath = Path.Combine(dataFolder, name);
                // The database call transfers the file and updates the record; only folders need
                // the watcher refreshed afterwards.
                var moved = Database.MoveAttachmentFile(BrainId, attachment.Id, sourcePath, newPath, mode);
                if (moved.IsSuccess())
                {
                    if (attachment.Type == AttachmentType.ExternalFolder)
                    {
                        NotifyAttachmentsChanged(attachment.SourceId, attachment.SourceType);
                    }
                }
                else if (moved.HasErrors())
                {
                    // A transfer error is shown to the user with its first error text.
                    Dialogs.ShowMessage(Strings.Translate(DecodeString("", "\t,ï7#LÆ"), 0, false), moved.Errors[0],
                        new[]
                        {
                            Strings.Translate(DecodeString("SmkRBZ\u0015\r\u0002", "n1e\u000C´\u0083©òkYw"), 0, false)
                        });
                }
            }
            else
            {
                // Types other than external file or external folder are refused with their type
                // name appended to the message.
                return Result<string>.Failure(new[]
                    { DecodeString("", "ÅþCwiî\u008D÷ÍT") + $"{attachment.Type}" });
            }
        }

        return Result<string>.Success(newPath);
    }

    /// <summary>
    /// Batch form of ConvertToInternal without dialogs: each attachment is validated, a name clash
    /// is settled by keeping both, and only valid items go to one TransferAttachments call.
    /// Validation errors accumulate while the other items proceed; a sibling lookup failure aborts
    /// the whole call before anything is transferred.
    /// </summary>
    public Result<string> ConvertAllToInternal(List<Attachment> attachments, TransferMode mode,
        Action<int> progress)
    {
        var result = new Result<string>();
        var ids = new List<Guid>();
        var names = new Dictionary<Guid, string>();
        var paths = new Dictionary<Guid, string>();

        foreach (var attachment in attachments)
        {
            var valid = true;
            if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
            {
                result.Errors.AddRange(Result<int>.Failure(new[]
                    { Strings.Translate(DecodeString("", "9\u00A0]Â\u0097o]"), 0, false) }).Errors);
                valid = false;
            }

            // In Move mode the resolved attachment path must also pass CheckFile, or the item is
            // marked invalid.
            if (mode == TransferMode.Move)
            {
                var path = FilePathResolver.GetAttachmentPath(attachment);
                if (CheckFile(path, true, false) != FileCheckResult.Ok)
                {
                    result.Errors.AddRange(Result<int>.Failure((List<string>)null).Errors);
                    valid = false;
                }
            }

            var sourcePath = attachment.Location;
            if (!ValidateExternalLocation(attachment.Type, sourcePath, out var error))
            {
                result.Errors.Add(error);
                valid = false;
            }

            // The name is worked out even for invalid items, but only valid ones use it.
            var name = attachment.Type == AttachmentType.ExternalFolder
                ? Path.GetFileName(sourcePath)
                : new DirectoryInfo(sourcePath).Name;
            var siblings = GetAttachments(attachment.SourceId, attachment.SourceType, false);
            if (siblings.HasErrors())
            {
                return Result<string>.Failure(siblings.Errors);
            }

            var existing = ToAttachmentInfos(siblings.Item).SingleOrDefault(x =>
                (x.Type == AttachmentType.InternalFile || x.Type == AttachmentType.InternalFolder) &&
                x.Name.ToLower() == attachment.Name.ToLower());
            // Clashes are settled silently with a unique name beside the existing file; this
            // method has no replace or skip.
            if (existing != null)
            {
                name = Path.GetFileName(PathHelper.GetUniquePath(existing.FullPath));
            }

            // An item is queued only after every check passed, so ids, names and paths hold the
            // same keys.
            if (valid)
            {
                ids.Add(attachment.Id);
                names.Add(attachment.Id, name);
                paths.Add(attachment.Id, sourcePath);
            }
        }

        using (ChangeBatch.Begin(null))
        {
            // Here names maps ids to bare file names; SaveAttachmentsTo passes full destination
            // paths instead.
            var transferred = Database.TransferAttachments(BrainId, ids, names, paths, mode, false, progress);
            if (transferred.HasErrors())
            {
                // Only the first transfer error is formatted into the result.
                result.Errors.AddRange(Result<int>.Failure(new[]
                {
                    string.Format(Strings.Translate(DecodeString("", ""), 0, false), transferred.Errors[0])
                }).Errors);
            }
        }

        // Callers read success or failure from the collected errors; no value is set.
        return result;
    }

    /// <summary>
    /// Exports one internal file or folder attachment to destination with the given mode, asking
    /// the user on a clash. The returned path differs from the argument when keep both is chosen;
    /// cancel returns an empty success.
    /// </summary>
    public Result<string> SaveAttachmentTo(Attachment attachment, string destination, TransferMode mode)
    {
        // The whole export, dialog included, runs inside one change batch.
        using (ChangeBatch.Begin(null))
        {
            if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
            {
                var path = FilePathResolver.GetAttachmentPath(attachment);
                if (CheckFile(path, true, true) != FileCheckResult.Ok)
                {
                    return Result<string>.Failure((List<string>)null);
                }
            }

            if (File.Exists(destination) || Directory.Exists(destination))
            {
                var title = Strings.Translate(
                    DecodeString("ª\u009C\u009Dhdu7fNBPy;#\",\u001C\t\u0003\u0012\u0017ëêä¹ÊÌØßß", "±'¬i\u0097\u00A0"), 0,
                    false);
                var message = Strings.Translate(DecodeString("", "x°¿ù}mU\u0002\u001Fu"),
                    new[] { attachment.Name });
                var replaceOption = Strings.Translate(DecodeString("", "gBîýW\u0081'~"), 0, false);
                var cancelOption = Strings.Translate(DecodeString("", "·;ï}ë6^»½"), 0, false);
                var keepBothOption = Strings.Translate(DecodeString("", "ßæ®\u001F\u008CB\u00AD"), 0, false);
                var answer = Dialogs.AskQuestion(title, message,
                    new[] { cancelOption, keepBothOption, replaceOption });
                if (answer == replaceOption)
                {
                    // Replace removes what is at destination, recursively for folders, choosing by
                    // the attachment's type; if removal fails the export stops with an error
                    // naming the path.
                    var deleted = attachment.Type == AttachmentType.InternalFile
                        ? FileHelper.TryDeleteFile(destination)
                        : FileHelper.TryDeleteDirectory(destination, true);
                    if (!deleted)
                    {
                        return Result<string>.Failure(new[]
                        {
                            DecodeString(
                                "Ipv8R\rF^2%14;E\t\u000B\u0013òüæøú\u0084ÊÆÍ¡¤¦¸¹\u008D\u009EÑ",
                                "") + destination + DecodeString("²", "")
                        });
                    }
                }
                else if (answer == keepBothOption)
                {
                    // Keep both moves the export to a unique path beside the occupied one.
                    destination = PathHelper.GetUniquePath(destination);
                }
                else
                {
                    return Result<string>.Success("");
                }
            }

            // The attachment's current path inside the brain is the source of the transfer.
            var sourcePath = Brain.FilePathResolver.GetAttachmentPath(attachment);
            if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
            {
                Database.MoveAttachmentFile(BrainId, attachment.Id, sourcePath, destination, mode);
                // Folders also refresh the attachment watcher once they are moved.
                if (attachment.Type == AttachmentType.InternalFolder)
                {
                    NotifyAttachmentsChanged(attachment.SourceId, attachment.SourceType);
                }
            }
            else
            {
                // Types other than internal file or internal folder are refused with their type
                // name.
                return Result<string>.Failure(new[]
                {
                    DecodeString("¤\u009A\u008Dbfx|?GY@Z!!=20\u0011L\u0007\u0003ñí¯", "êxç¢V)L\u001B") +
                    $"{attachment.Type}"
                });
            }

            return Result<string>.Success(destination);
        }
    }

    /// <summary>
    /// Exports several attachments into folder through one TransferAttachments call. Each one
    /// targets folder plus its own name; clashes are asked about one at a time, and a failed
    /// replace or a cancel skips only that item. Internal folders in the input have their watcher
    /// refreshed afterwards.
    /// </summary>
    public Result<string> SaveAttachmentsTo(
        List<Attachment> attachments, string folder, TransferMode mode, Action<int> progress)
    {
        var result = new Result<string>();
        var ids = new List<Guid>();
        var names = new Dictionary<Guid, string>();
        var paths = new Dictionary<Guid, string>();

        foreach (var attachment in attachments)
        {
            var destination = Path.Combine(folder, attachment.Name);
            var valid = true;
            if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
            {
                var path = FilePathResolver.GetAttachmentPath(attachment);
                // A failed check records an error with the path and marks the item invalid, but
                // the clash dialog below still runs for it.
                if (CheckFile(path, true, true) != FileCheckResult.Ok)
                {
                    result.Errors.Add(DecodeString("èÜÐ¦ê¸«ÿ\u008F\u0083Ô\u008Epo1", "ZÅ\u0013{\u009Bâ}ù\"") + path);
                    valid = false;
                }
            }

            if (File.Exists(destination) || Directory.Exists(destination))
            {
                var title = Strings.Translate(DecodeString("", "]Bí\u009C`"), 0, false);
                var message = Strings.Translate(
                    DecodeString(
                        "K\u007F|HDU\u0017\u0006.\"0\u0019\u001B\u0003\u0002\u000C<éãò÷ËÊÄ\u0099ê\u00A0´§",
                        "ø\u001D\u009C\\âe2·-Ç¸âU"), new[] { attachment.Name });
                var replaceOption = Strings.Translate(
                    DecodeString("bDUW-.~\u00117\t\t6\u0002èûûÕòÊÍÞÐ£³à\u0087¹\u0093\u0086\u0090\u009Be", ""), 0, false);
                var cancelOption = Strings.Translate(
                    DecodeString("\u0095±¾\u008A\u0082\u0093ÕEc}}Z^DGO\u0001&>12\u000C\u000F\u0007TÒãææ", ""), 0, false);
                var keepBothOption = Strings.Translate(DecodeString("", "ÌÍzUÏØrIÔ\u008FU8"), 0, false);
                var answer = Dialogs.AskQuestion(title, message,
                    new[] { cancelOption, keepBothOption, replaceOption });
                if (answer == replaceOption)
                {
                    var deleted = attachment.Type == AttachmentType.InternalFile
                        ? FileHelper.TryDeleteFile(destination)
                        : FileHelper.TryDeleteDirectory(destination, true);
                    // When the existing destination cannot be removed the failure is logged and
                    // this item is skipped.
                    if (!deleted)
                    {
                        Log.Error(LogMessage.Format(
                            DecodeString(
                                "\u009C\u0087\u0083Ó\u008F#xthsGNQ\u001B'19$*\u000C\u0002\u0014Zàüû÷þÌÆ××´ç",
                                "#µé\u001D\u0083üyW") + destination +
                            DecodeString("$", "\u009A¡\u008BBZ,"), Array.Empty<object>()), 584);
                        continue;
                    }
                }
                else if (answer == keepBothOption)
                {
                    // Keep both moves this item's destination to a unique path.
                    destination = PathHelper.GetUniquePath(destination);
                }
                else
                {
                    // Cancel skips this item only; the loop continues with the rest.
                    continue;
                }
            }

            // Types other than internal file or internal folder only add an error and are never
            // queued.
            if (attachment.Type != AttachmentType.InternalFile && attachment.Type != AttachmentType.InternalFolder)
            {
                result.Errors.Add(
                    DecodeString("3ïþîúôÀ\u008BÓÍ´¦\u00AD½±\u0086\u0084\u0085Øt~~p&\u0003", "C\\àùÙ\u0017Êå0´Û") +
                    $"{attachment.Type}");
            }
            else if (valid)
            {
                ids.Add(attachment.Id);
                // Unlike ConvertAllToInternal, names holds the full destination path, which may
                // have been made unique above.
                names.Add(attachment.Id, destination);
                // paths holds each attachment's current location inside the brain.
                paths.Add(attachment.Id, Brain.FilePathResolver.GetAttachmentPath(attachment));
            }
        }

        using (ChangeBatch.Begin(null))
        {
            var transferred = Database.TransferAttachments(BrainId, ids, names, paths, mode, true, progress);
            if (transferred.HasErrors())
            {
                result.Errors.AddRange(Result<string>.Failure(new[]
                {
                    string.Format(
                        Strings.Translate(DecodeString(">ðûÿå°ðÂÖÂ±\u00AD¬¢¸\u0080®\u0080\u008Bnz", "jz=YH5"), 0, false),
                        transferred.Errors[0])
                }).Errors);
            }

            // The watcher refresh runs for every internal folder in the input, whether it was
            // queued or not.
            foreach (var attachment in attachments)
            {
                if (attachment.Type == AttachmentType.InternalFolder)
                {
                    NotifyAttachmentsChanged(attachment.SourceId, attachment.SourceType);
                }
            }

            return Result<string>.Success(folder);
        }
    }

    public string GetDataFolder(Guid id)
    {
        return FilePathResolver.GetDataFolder(id);
    }

    /// <summary>
    /// Parent directory of this brain's data folder; the null-forgiving operator assumes that
    /// folder is not a root.
    /// </summary>
    public string GetBrainsRootFolder()
    {
        return Directory
            .GetParent(FilePathResolver.GetDataFolder(Brain.Id))!.FullName;
    }

    /// <summary>
    /// Resolves the background attachment chosen by the base class to a file path, passing
    /// includeDefault through; null when there is none.
    /// </summary>
    public override string? GetBackgroundImagePath(bool includeDefault = false)
    {
        var attachment = GetBackgroundAttachment(includeDefault, out var isDefault);

        if (attachment != null)
        {
            return FilePathResolver.GetAttachmentPath(attachment);
        }
        return null;
    }

    /// <summary>
    /// Handles a removed file by deleting every brain-level attachment (source kind Brain, id equal
    /// to the brain id) whose location matches exactly, and dropping the file watcher on its
    /// resolved path; thought-level attachments are not searched.
    /// </summary>
    protected override void OnAttachmentFileRemoved(string location)
    {
        var brainThought = Database.GetThought(Brain.Id, Brain.Id, Attachment.SourceKind.Brain);
        if (brainThought.IsSuccess())
        {
            var attachments = brainThought.Data.Attachments.Where(
                x => x.Location == location);

            foreach (var attachment in attachments)
            {
                DeleteAttachment(attachment.Id, true);
                // The path is resolved from the in-memory attachment object, which is still at
                // hand after its record is deleted.
                var path = FilePathResolver.GetAttachmentPath(attachment);
                RemoveFileWatcher(path);
            }
        }
    }

    /// <summary>
    /// After a rename event, deletes the first attachment of the changed thought whose location
    /// equals oldLocation ignoring case, then stops; with no match or a failed lookup nothing
    /// changes.
    /// </summary>
    protected override void OnAttachmentRenamed(
        ThoughtChangeEvent change, string oldLocation,
        Attachment.SourceKind sourceType)
    {
        var attachments = GetAttachmentInfos(change.Data.ThoughtId.Value, sourceType);
        if (!attachments.IsSuccess())
        {
            return;
        }

        foreach (var item in attachments.Item)
        {
            if (item.Location.Equals(oldLocation, StringComparison.InvariantCultureIgnoreCase))
            {
                DeleteAttachment(item.Id, true);
                return;
            }
        }
    }

    /// <summary>
    /// Imports dropped files, folders or links as attachments of the drop target. Links pointing
    /// back at the target are dropped first; the rest go to ImportAttachments with the Folder
    /// origin when sourceFolder is given and Files otherwise.
    /// </summary>
    public override ThoughtResult ImportFiles(string? sourceFolder, DropTarget target,
        Dictionary<string, ImportAction> actions, ConflictPolicy conflictPolicy, bool isCopy,
        params string[] items)
    {
        // With attachments disabled, a target that already holds an attachment accepts no more:
        // the user is warned and the import fails.
        if (!Brain.Settings.AttachmentsEnabled &&
            GetAttachments(target.Id, target.SourceType, false).Item.Any())
        {
            Dialogs.ShowWarning(AttachmentWarning.AttachmentLimit);
            return ThoughtResult.Failure(new[] { DecodeString("", "") });
        }

        var itemsToImport = new List<string>();
        foreach (var item in items)
        {
            // a link to the target itself is not imported
            if (!BrainLink.TryParse(item, out var brainKey, out var address, out var id, out var kind) ||
                target.Id != id ||
                BrainLink.GetBrainKey(Brain.Key) != brainKey ||
                BrainLink.GetAddress(Brain.Key, BrainId) != address)
            {
                // An item is kept when it is not a brain link or when its id, brain key or address
                // differs from the target's; only an exact match on all three is left out.
                itemsToImport.Add(item);
            }
        }

        var origin = sourceFolder != null ? ImportContext.Origin.Folder : ImportContext.Origin.Files;
        // The request bundles the filtered items with FileOperations, Dialogs and a callback that
        // produces the destination for the target's id and source type.
        return ImportAttachments(new ImportRequest(itemsToImport, actions, conflictPolicy, FileOperations, Dialogs,
            () => new AttachmentDestination(target.Id, target.SourceType), origin, sourceFolder, isCopy));
    }

    /// <summary>
    /// Core import loop: checks permission and file readability, reports the request's warnings,
    /// then imports each non-skipped item in one change batch, adding links directly and files or
    /// folders after resolving name clashes. A failure returns at once; on success the change event
    /// and AttachmentsImported fire.
    /// </summary>
    protected override ThoughtResult ImportAttachments(ImportRequest request)
    {
        List<Attachment> added;
        var settings = Brain.Settings;
        if (!settings.AttachmentsEnabled)
        {
            // Disabled attachments still allow a request whose single item targets the brain
            // itself, or one with no files or folders; anything else is refused with a warning.
            var onlyBrainTarget = request.Items.Count == 1 &&
                                  request.Items.Single().Target.SourceType == Attachment.SourceKind.Brain;
            if (!onlyBrainTarget &&
                request.Items.Any(x => x.Kind == ImportItemKind.File || x.Kind == ImportItemKind.Folder))
            {
                Dialogs.ShowWarning(AttachmentWarning.FileAttachmentsNotAllowed);
                return ThoughtResult.Failure(new[] { DecodeString("", "²\u0010KHKÄ\u0013í") });
            }
        }

        foreach (var item in request.Items.Where(x => x.Kind == ImportItemKind.File))
        {
            try
            {
                if (item.SourceExists)
                {
                    // Opening and closing each existing source file finds files that cannot be
                    // read, reported as IOException, before anything is imported; the first one
                    // stops the import.
                    File.OpenRead(item.Path).Dispose();
                }
            }
            catch (IOException)
            {
                Dialogs.ShowMessage(
                    Strings.Translate(DecodeString("z4?;)L,\u0002\u0005\u0011÷ÍðùÄÛÜßÓ£\u008D»µ\u0085", "EØg¹\u0089"), 0,
                        false),
                    Strings.Translate(DecodeString("", ""), 1, false),
                    new[] { Strings.Translate(DecodeString("0\u000Côóáû²ìá", "K}>kÓÇ"), 0, false) });
                Log.Warn(LogMessage.Format(
                    DecodeString("\u0016)M1\u0003áìàã÷ÊÂ\u0093Í©¡£³ý\u0090\u0099\u008B\u0090oo/br\u0004YWX$g('3\u000EJ", "") +
                    item.Path, Array.Empty<object>()), 713);
                return ThoughtResult.Failure(new[] { DecodeString("", "O¹=ÝDÍG]½ÚìÁO") + item.Path });
            }
        }

        added = new List<Attachment>();
        using (ChangeBatch.Begin(null))
        {
            // A storage-limit warning shows a message when the request cannot proceed and only a
            // notification when it can.
            if (request.Warnings.Contains(ImportWarning.StorageLimit))
            {
                if (!request.CanProceed)
                {
                    Dialogs.ShowMessage(Strings.Translate(DecodeString("", ""), 0, false),
                        Strings.Translate(
                            DecodeString("Û×ÞÜÈï\u008E¦º¸¡\u0093\u0091\u009CdljrPES~\\. :=", "ü%8D~À½w"), 0, false));
                }
                else
                {
                    var notification = Notification.Create(
                        Strings.Translate(DecodeString("", "î\u0094ÐE?¾9vÐî&::P%\u009CS"), 0, false),
                        ProviderName, Notification.Kind.Warning, NotificationPriority.Normal);
                    Dialogs.ShowNotification(notification);
                }
            }

            if (request.Warnings.Contains(ImportWarning.UnsupportedItems))
            {
                Dialogs.ShowMessage(Strings.Translate(DecodeString("", "d¼0sÇB\u0015ï\u0093Ô¯"), 0, false),
                    Strings.Translate(DecodeString("g[BXLk\t!(\u000E\u001A.\u0015\u001EáøáðÎÀèÜÐ¦", "ð#\u009Br#EÊ"), 1,
                        false));
            }

            // Lists every file or folder item whose source is missing, each followed by a
            // separator, and passes 150 as the format argument of the message.
            if (request.Warnings.Contains(ImportWarning.PathTooLong))
            {
                var names = new StringBuilder();
                foreach (var item in request.Items.Where(x =>
                             x.Kind == ImportItemKind.File || x.Kind == ImportItemKind.Folder))
                {
                    if (!item.SourceExists)
                    {
                        names.Append(item.RelativePath + DecodeString("T", "ú¯\u0005®\u00929~GZl¬"));
                    }
                }

                var maxLength = 150;
                Dialogs.ShowMessage(
                    Strings.Translate(DecodeString("z4?;)L,\u0002\u0005\u0011÷ØúîÍÍ", "Ê\u009BA\u0097"), 0, false),
                    Strings.Translate(
                        DecodeString("LbeqW\u0002uS--\t91\0\u000E\07áêëæÙÛÉÔÝÛ\u008B¬¬", "\u0092ÅR^\u008DË"), 0,
                        new[] { maxLength.ToString() }) + DecodeString("3J", "") + names.ToString());
            }

            // Checked after all warning messages are shown, so the user sees every reason before
            // the import stops.
            if (!request.CanProceed)
            {
                return ThoughtResult.Failure(new[]
                {
                    DecodeString("ÂÄÞ°¨¤¾±\u008B«\u0081\u0095wy>T\u007FKo\\T5!!#8D\u001C\u0013\n\u00A0áïùïÆ", "2s¤c\u0007")
                });
            }

            // top level folders first
            foreach (var item in request.Items.OrderByDescending(x =>
                         !x.IsNested && x.Kind == ImportItemKind.Folder))
            {
                // The sort key is true for top-level folders only and descending order puts true
                // first; OrderByDescending is stable, so other items keep request order and a
                // folder's clash handling can rename or skip its children before they are reached.
                if (item.Skipped)
                {
                    continue;
                }

                ImportAction action;
                // The action is looked up by the item's path, then by the path with one separator
                // swapped for another; when neither key exists the import throws, naming the path
                // and the first available key.
                if (request.Actions.ContainsKey(item.Path))
                {
                    action = request.Actions[item.Path];
                }
                else
                {
                    var alternativePath = item.Path.Replace(DecodeString("\u001A", ""), DecodeString("", "/«Rü3eÓ"));
                    if (request.Actions.ContainsKey(alternativePath))
                    {
                        action = request.Actions[alternativePath];
                    }
                    else
                    {
                        throw new Exception(
                            DecodeString(
                                "\u001B\u0015\u001C\u000E\u0015\u0015éîüíäÎÝÅÓ°£¥±°\u0088©\u009D\u0098w*xk?KDGH+'7w5\0\u0015S\u001A",
                                "ÙYÃcä£") + item.Path +
                            DecodeString("µüÎÊ\u0097\u0091rtz5wFS\u0011QLf-", "Ö\nã\u0011\u0090oÁR") +
                            request.Actions.Keys.FirstOrDefault() + DecodeString("Z", "éÜtþÑ}ðª"));
                    }
                }

                // Web links, and any item whose action is Link, become link attachments; a new
                // target thought is addressed by its new id.
                if (item.Kind == ImportItemKind.WebLink || action == ImportAction.Link)
                {
                    var thoughtId = item.Target.IsNew ? item.Target.NewThoughtId : item.Target.SourceId;
                    var linkResult = CreateLinkAttachment(item.Name, item.Path, item.Target.SourceType, thoughtId,
                        item.Kind, item.Target.IsNew, request.Options, item.Tag);
                    if (linkResult.IsSuccess())
                    {
                        // The linked thought is pushed onto history and recent thoughts, then the
                        // thought that was current before is pushed again so it ends up last.
                        var current = History.GetCurrent();
                        added.AddRange(linkResult.Data.Attachments);
                        History.Add(linkResult.Data.Attachments[0].SourceId);
                        RecentThoughts.Add(linkResult.Data.Attachments[0].SourceId);
                        if (current.HasValue)
                        {
                            History.Add(current.Value);
                            RecentThoughts.Add(current.Value);
                        }

                        View.Refresh(true);
                    }
                    else
                    {
                        // A failed link only marks the item skipped; the loop goes on and no
                        // failure is reported.
                        item.Skipped = true;
                    }

                    continue;
                }

                // Only top-level items going into an existing thought are checked for clashes;
                // nested items follow their folder's outcome.
                if (!item.IsNested && !item.Target.IsNew && action != ImportAction.Link)
                {
                    Guid existingId;
                    string? existingPath = null;
                    var siblings = GetAttachments(item.Target.SourceId, item.Target.SourceType, false);
                    if (siblings.HasErrors())
                    {
                        return ThoughtResult.Failure(siblings.Errors);
                    }

                    // The existing sibling is matched ignoring case among internal files and
                    // folders; SingleOrDefault throws if several match.
                    var existing = siblings.Item.SingleOrDefault(x =>
                        (x.Type == AttachmentType.InternalFile || x.Type == AttachmentType.InternalFolder) &&
                        x.Name.ToLower() == item.AttachmentName.ToLower());
                    if (existing != null)
                    {
                        existingId = existing.Id;
                        existingPath = FilePathResolver.GetAttachmentPath(existing);
                    }
                    else
                    {
                        existingId = Guid.Empty;
                    }

                    if (!string.IsNullOrEmpty(existingPath))
                    {
                        var policy = request.ConflictPolicy;
                        // Ask is turned into Replace, KeepBoth or Skip for this item, with cancel
                        // mapping to Skip; other policies on the request apply without a dialog.
                        if (policy == ConflictPolicy.Ask)
                        {
                            var title = Strings.Translate(
                                DecodeString("vP!+!2r%\u0003\u001D\u001D:þäçïáÆÞÑÒ¬¯§ôµ\u0081\u009B\u009A\u0098",
                                    "G\u0080\u00A0É:\u0007\u000B"), 0, false);
                            var message = Strings.Translate(
                                DecodeString("áÅÒÖ®¯á\u0090´\u0088\u008E·\u0081h{{UrJM^P#3`\u00019\u001B\u001E",
                                    "|äóPðdäç\u007F=Y\u009A"), new[] { item.Name });
                            var replaceOption = Strings.Translate(
                                DecodeString("\u008A¼½\u008F\u0085\u0096ÖFnbpY[CBL|)#27\u000B\n\u0004Y,àüÿûÂÍ",
                                    "þkñr½\u007Fç¯"), 0, false);
                            var cancelOption = Strings.Translate(DecodeString("", ""), 0, false);
                            var keepBothOption = Strings.Translate(DecodeString("", "h=Ã&\u001Fb_$ÈÆÅm"), 0, false);
                            var answer = Dialogs.AskQuestion(title, message,
                                new[] { cancelOption, keepBothOption, replaceOption });
                            if (answer == replaceOption)
                            {
                                policy = ConflictPolicy.Replace;
                            }
                            else if (answer == keepBothOption)
                            {
                                policy = ConflictPolicy.KeepBoth;
                            }
                            else
                            {
                                policy = ConflictPolicy.Skip;
                            }
                        }

                        // Replace deletes the existing attachment before this item is added.
                        if (policy == ConflictPolicy.Replace)
                        {
                            var deleted = DeleteAttachment(existingId, true);
                            if (deleted.HasErrors())
                            {
                                return ThoughtResult.Failure(deleted.Errors);
                            }
                        }
                        else if (policy == ConflictPolicy.KeepBoth)
                        {
                            var uniqueName = Path.GetFileName(PathHelper.GetUniquePath(existingPath));
                            if (item.Kind == ImportItemKind.Folder)
                            {
                                // Children of a renamed folder take the new name as their path
                                // prefix: with RelativePath "Photos", unique name U and a child
                                // "Photos/a.jpg", the child becomes U + "/a.jpg". Children are
                                // found by StartsWith on RelativePath.
                                foreach (var child in request.Items.Where(x =>
                                             x.IsNested && x.RelativePath.StartsWith(item.RelativePath)))
                                {
                                    child.RelativePath = uniqueName +
                                                         child.RelativePath.Substring(item.RelativePath.Length);
                                }
                            }

                            item.RelativePath = uniqueName;
                            item.Name = uniqueName;
                        }
                        else
                        {
                            // Skip marks the folder and every nested item under its relative path,
                            // so the loop passes over them later.
                            if (item.Kind == ImportItemKind.Folder)
                            {
                                foreach (var child in request.Items.Where(x =>
                                             x.IsNested && x.RelativePath.StartsWith(item.RelativePath)))
                                {
                                    child.Skipped = true;
                                }
                            }

                            item.Skipped = true;
                            continue;
                        }
                    }
                }

                // Prepare runs after clash handling, on the possibly renamed item; a false result
                // fails the import.
                if (!item.Prepare(this, PrepareMode.Import))
                {
                    return ThoughtResult.Failure(new[]
                        { DecodeString("ÐõëåýÑÏõÝÌ²¤ºº\u0096\u0080\u009F\u0099Þ`l}wGM", "vf({à") });
                }

                AttachmentType type;
                // Nested items get nested types, top-level ones internal types; links never reach
                // this point.
                if (item.Kind == ImportItemKind.File)
                {
                    type = item.IsNested ? AttachmentType.NestedFile : AttachmentType.InternalFile;
                }
                else
                {
                    type = item.IsNested ? AttachmentType.NestedFolder : AttachmentType.InternalFolder;
                }

                // The new attachment goes one below the smallest existing position so it sorts
                // first: with a minimum of 0 it gets -1.
                var position = Database.GetMinAttachmentPosition(Brain.Id, item.Target.SourceId,
                    item.Target.SourceType).Item - 1d;
                var attachment = new Attachment(Brain.Id, item.Target.SourceId, item.Target.SourceType,
                    item.AttachmentName, item.RelativePath, item.Note, item.Modified, type, position);
                ThoughtResult addResult;
                if (item.Kind == ImportItemKind.File)
                {
                    // The source file is streamed into AddAttachment, and the stream is closed
                    // before any move cleanup touches the source.
                    using (var stream = File.OpenRead(item.Path))
                    {
                        addResult = Database.AddAttachment(Brain.Id, attachment, true, action, stream, item.Path);
                    }

                    if (addResult.IsSuccess() && action == ImportAction.Move)
                    {
                        var newPath = FilePathResolver.GetAttachmentPath(attachment);
                        // Creation, write and access times are copied from the source before it is
                        // deleted, so the moved file keeps them.
                        File.SetCreationTime(newPath, File.GetCreationTime(item.Path));
                        File.SetLastWriteTime(newPath, File.GetLastWriteTime(item.Path));
                        File.SetLastAccessTime(newPath, File.GetLastAccessTime(item.Path));
                        try
                        {
                            // A source that cannot be deleted leaves the import successful; the
                            // user is told only if the file still exists, and the error is logged
                            // either way.
                            File.Delete(item.Path);
                        }
                        catch (Exception ex)
                        {
                            if (File.Exists(item.Path))
                            {
                                Dialogs.ShowMessage(Strings.Translate(DecodeString("", ""), 0, false),
                                    Strings.Translate(
                                        DecodeString(
                                            "\u0015%,\n\u001E]9îøæóùíÅÁÍ¥¦ª\u009Aº®\u0085\u0087\u009DdAgyynKHZZ\n\"70\u0007\r",
                                            ""), 0, false));
                            }

                            Log.Error(LogMessage.Format(string.Concat(DecodeString("", "ÒÜUÕÅÝF"), item.Path,
                                DecodeString("\u000B\u0018", ""), $"{ex}"), Array.Empty<object>()), 909);
                        }

                        // Thumbnails of the receiving thought are invalidated when a view with
                        // thumbnails exists.
                        if (View != null && View.Thumbnails != null)
                        {
                            var changedThoughts = new HashSet<Guid>();
                            changedThoughts.Add(attachment.SourceId);
                            View.Thumbnails.Invalidate(false, changedThoughts);
                        }
                    }
                }
                else
                {
                    // Folders pass no stream; AddAttachment gets only the source path.
                    addResult = Database.AddAttachment(Brain.Id, attachment, true, action, null, item.Path);
                }

                if (addResult.IsSuccess())
                {
                    added.AddRange(addResult.Data.Attachments);
                }
                else
                {
                    // The first failed add ends the import with its result; later items are not
                    // tried.
                    return addResult;
                }
            }

            // Once every item is handled, each top-level folder imported with Move and not skipped
            // is deleted recursively at its source.
            foreach (var movedFolder in request.Items.Where(x =>
                         x.Kind == ImportItemKind.Folder && !x.IsNested && !x.Skipped &&
                         request.Actions[x.Path] == ImportAction.Move))
            {
                Directory.Delete(movedFolder.Path, true);
            }
        }

        if (request.Items.Any())
        {
            // Only the first item's target is checked; when it is new, each distinct thought that
            // received an attachment is refreshed.
            if (request.Items.First().Target.IsNew)
            {
                foreach (var thoughtId in added.Select(x => x.SourceId).Distinct())
                {
                    RefreshThought(thoughtId);
                }
            }

            // One Added change carries every attachment from this request, links included.
            RaiseChange(new AttachmentChangeEventArgs
                { Kind = AttachmentChangeKind.Added, Attachments = added });
        }

        // Fires after the batch is closed whenever this point is reached, even with an empty added
        // list.
        AttachmentsImported?.Invoke(this, request);
        return ThoughtResult.FromAttachments(added);
    }

    /// <summary>
    /// Deletes one thought after checking its internal attachment files: each existing one loses
    /// its read-only flag and must pass CheckFile, and one failure aborts with nothing deleted.
    /// </summary>
    public override OperationResult DeleteThought(Guid thoughtId)
    {
        using (ChangeBatch.Begin(null))
        {
            var thought = Database.GetThought(Brain.Id, thoughtId, Attachment.SourceKind.Thought);
            if (thought.HasErrors())
            {
                return OperationResult.Failure((List<string>)null);
            }

            foreach (var attachment in thought.Data.Attachments.Where(
                         a => a.Type is AttachmentType.InternalFile
                             or AttachmentType.ExternalFile
                             or AttachmentType.InternalFolder
                             or AttachmentType.ExternalFolder).ToList())
            {
                if (attachment.Type is AttachmentType.InternalFile or AttachmentType.InternalFolder)
                {
                    var path = FilePathResolver.GetAttachmentPath(attachment);
                    if (File.Exists(path))
                    {
                        var fileInfo = new FileInfo(path);
                        // The flag is cleared before the check and is not restored if the deletion
                        // is later aborted.
                        fileInfo.IsReadOnly = false;
                        if (CheckFile(path, false, true) != FileCheckResult.Ok)
                        {
                            return OperationResult.Failure((List<string>)null);
                        }
                    }
                }
            }

            // The single thought goes through the same list-based call that DeleteThoughts uses.
            return Database.DeleteThoughts(Brain.Id, new List<Guid> { thoughtId });
        }
    }

    /// <summary>
    /// Runs DeleteThought's checks over all thoughts first; a missing thought or a failed file
    /// check aborts before any deletion, then all are removed in one Database call.
    /// </summary>
    public override OperationResult DeleteThoughts(List<Guid> thoughtIds)
    {
        using (ChangeBatch.Begin(null))
        {
            foreach (var thoughtId in thoughtIds)
            {
                var thought = Database.GetThought(Brain.Id, thoughtId, Attachment.SourceKind.Thought);
                if (thought.HasErrors())
                {
                    return OperationResult.Failure((List<string>)null);
                }

                foreach (var attachment in thought.Data.Attachments.Where(
                             a => a.Type is AttachmentType.InternalFile
                                 or AttachmentType.ExternalFile
                                 or AttachmentType.InternalFolder
                                 or AttachmentType.ExternalFolder).ToList())
                {
                    if (attachment.Type is AttachmentType.InternalFile or AttachmentType.InternalFolder)
                    {
                        var path = FilePathResolver.GetAttachmentPath(attachment);
                        if (File.Exists(path))
                        {
                            var fileInfo = new FileInfo(path);
                            fileInfo.IsReadOnly = false;
                            if (CheckFile(path, false, true) != FileCheckResult.Ok)
                            {
                                return OperationResult.Failure((List<string>)null);
                            }
                        }
                    }
                }
            }

            return Database.DeleteThoughts(Brain.Id, thoughtIds);
        }
    }

    /// <summary>
    /// Finds the current thought's background among its attachments by a name prefix, and updates
    /// CurrentBackground and the view when it changes or force is set; the image of the replaced
    /// background is then released from the view.
    /// </summary>
    protected override void UpdateBackground(bool force)
    {
        Attachment? previous = null;
        Attachment? background = null;
        // With no current thought the background counts as absent.
        if (Navigation.CurrentThoughtId.HasValue)
        {
            var thought = Database.LoadThought(Brain.Id, Navigation.CurrentThoughtId.Value,
                Attachment.SourceKind.Thought);
            if (thought.IsSuccess())
            {
                // Attachments with a null name are passed over by the ?? false fallback; the first
                // match in list order wins.
                background = thought.Data.Attachments.FirstOrDefault(x =>
                    x.Name?.StartsWith(DecodeString("poypSKA]Mh", "")) ?? false);
            }
        }

        if (background != null)
        {
            // Comparison is by reference, so an equal but distinct object also counts as a change.
            if (!ReferenceEquals(background, CurrentBackground) || force)
            {
                // When no background was current, the one returned by
                // GetBackgroundAttachment(false, ...) is treated as the previous one, so its image
                // is released.
                previous = CurrentBackground ?? GetBackgroundAttachment(false, out var isDefault);
                CurrentBackground = background;
                View.InvalidateBackground(false);
            }
        }
        else if (CurrentBackground != null)
        {
            // Losing the background clears it and invalidates the view.
            previous = CurrentBackground;
            CurrentBackground = null;
            View.InvalidateBackground(false);
        }

        // previous is set only when the background changed or force was given, so images are
        // released only then.
        if (previous != null)
        {
            View.ReleaseImage(FilePathResolver.GetAttachmentPath(previous));
        }
    }

    protected override string GetCacheFolder(Guid id)
    {
        return FilePathResolver.GetCacheFolder(id);
    }

    /// <summary>
    /// Searches attachments across the brain by handing this manager to AttachmentSearch; partial
    /// results go to onPartialResults, the token source allows cancelling, and only the result list
    /// is returned.
    /// </summary>
    public async Task<List<SearchResult>> SearchAsync(string text, int maxResults,
        SearchOptions options, Action<List<SearchResult>> onPartialResults,
        CancellationTokenSource cancellationTokenSource)
    {
        return (await AttachmentSearch.SearchAsync(text, maxResults, this, onPartialResults,
            cancellationTokenSource, options, null)).Results;
    }

    /// <summary>
    /// Like SearchAsync but limited to thoughtIds and addressed by the brain key rather than by
    /// this manager.
    /// </summary>
    public async Task<List<SearchResult>> SearchInThoughtsAsync(string text, int maxResults,
        List<Guid> thoughtIds, SearchOptions options, Action<List<SearchResult>> onPartialResults,
        CancellationTokenSource cancellationTokenSource)
    {
        return (await AttachmentSearch.SearchInThoughtsAsync(text, maxResults, Brain.Key, thoughtIds,
            onPartialResults, cancellationTokenSource, options, null)).Results;
    }

    /// <summary>
    /// Static logger named with a DecodeString result, so every instance logs under the same name.
    /// </summary>
    protected static readonly ILogger Log =
        LogManager.GetLogger(
            DecodeString(
                "Ôïë×îÂÃß\u0096üª¤±µ\u0096Ç´\u0092\u008Dmy{k`[Q^P\u0006#=.\u0004\u0010\u001B",
                "\u0010ôd\u0017m·"));
}
