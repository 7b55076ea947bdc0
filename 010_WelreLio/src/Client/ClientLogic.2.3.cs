/*
 * Extends the client logic with attachment handling for the loaded brain. It maps stored
 * attachment records to local paths through the brain's path resolver, imports files, folders and
 * links into sources, and exports them to disk. It also deletes attachments together with thoughts
 * and keeps notes and block-notes metadata in step with the files in a source's container. Most
 * methods first ask DataStore for a source's attachments, convert them with ToAttachments, then
 * act on the file system and report back through DataStore, asking the user through
 * UserInterface.Ask when a name clashes. PathResolver is read through CurrentBrain, so a brain
 * must be loaded before these methods are called.
 */
using System.Linq;
using WelreLio.Client.Attachments;
using WelreLio.Client.Common;
using WelreLio.Client.Startup;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Operations;
using WelreLio.Core.Results;
using WelreLio.Core.Sync;
using WelreLio.Search;
using WelreLio.Sys.IO;
using WelreLio.Sys.Logging;

namespace WelreLio.Client {
    //
    // Summary:
    //     Implements logic behavoir of the client (responsible for keeping the state of
    //     the client consistent with WelreLio server state).
    public partial class ClientLogic : ClientLogicBase {
        //
        // Summary:
        //     Refreshes the attachments of a source.
        private readonly AttachmentRefresher _attachmentRefresher;
        //
        // Summary:
        //     Path resolver of the currently loaded brain.
        private BrainFilePathResolver PathResolver {
            get {
                // Null-conditional access: with no brain loaded this yields null, and every caller
                // below that dereferences PathResolver then throws, so CurrentBrain must be set
                // first.
                return CurrentBrain?.PathResolver;
            }
        }
        //
        // Summary:
        //     UTF-8 byte order mark that is written to the start of attachment files that
        //     do not begin with it.
        private readonly byte[] _byteOrderMark = new byte[] {
                    239,
                    187,
                    191};
        //
        // Summary:
        //     Creates an instance of the client logic.
        public ClientLogic(UserInterface userInterface, ClientEnvironment environment, IClientLogic owner, ISyncDataStore syncDataStore, DataProcessor dataProcessor, PathCombiner pathCombiner, ThreadingConfig threadingConfig, BrainFileLink brainFileLink, AttachmentRefresher attachmentRefresher, DirectoryManager directoryManager, LocalPasswordOperator localPasswordOperator, IBrainFilePathResolverFactory pathResolverFactory, ISearcher searcher, DataStoreOperation dataStoreOperation, CommunicationConfig communicationConfig, IActivationPreventer activationPreventer)
            : base(userInterface, environment, owner, syncDataStore, dataProcessor, pathCombiner, threadingConfig, brainFileLink, localPasswordOperator, dataStoreOperation, communicationConfig, directoryManager, pathResolverFactory, searcher, activationPreventer) {
            // Only the refresher is kept in this part of the class; RefreshAttachments delegates
            // to it, and every other dependency is handed to ClientLogicBase.
            this._attachmentRefresher = attachmentRefresher;
        }
        /// <summary>
        /// Replaces selection history and navigation with new objects before calling ResetState, so
        /// nothing from a previously loaded brain is carried over. It then logs the application
        /// name, brain id and session id, recomputes capabilities for the brain and restores the
        /// last selection when the settings ask for it. The view is told last, with isReload, so it
        /// sees the final selection and capabilities.
        /// </summary>
        protected override void OnBrainLoaded(Brain brain, string password = null, bool isReload = false) {
            Selection = new SelectionHistory();
            Navigation = new NavigationTracker(this);
            ResetState();
            Log.Info(LogEntry.Create(DecodeString("ÖÈÄÀÒ£¥¹\u00AD·\u008B\u008BÓ¸phyy]JBG_9<g-m\u0019BR;òæçûÕÇ\u0082Ê\u0089Âïí\u0081¨\u0083\u008E\u0095´\u0091hyqcV\u0001K\u0005Cl", "5@Í\\"), new object[]{
                        ApplicationName,
                        brain.Id,
                        SessionId}), 53);
            // Capabilities are derived per brain, so they must be recomputed on every load or
            // reload rather than kept from the previous brain.
            Capabilities = CapabilitiesProvider.For(brain);
            // Restoring needs both the setting and a stored selection; a null LastSelection leaves
            // the selection history exactly as it was created above.
            if (brain.Settings.RememberSelection && brain.LastSelection is not null) {
                Select(brain.LastSelection);
            }
            // View is optional here; with no view attached the notification is simply skipped.
            View?.BrainLoaded(this, isReload);
        }
        /// <summary>
        /// Wraps GetDataAttachments, passing true as its third argument, and converts the records
        /// into Attachment objects that carry local paths.
        /// </summary>
        public Result<System.Collections.Generic.List<Attachment>> GetAttachments(System.Guid sourceId, DataAttachment.SourceKind sourceKind)
        {
            Result<System.Collections.Generic.List<DataAttachment>> maybeAttachments = GetDataAttachments(sourceId, sourceKind, true);

            // On errors nothing is converted; the errors are carried over into a result of the new
            // item type.
            if (maybeAttachments.HasErrors())
            {
                return maybeAttachments.ConvertErrors<Result<System.Collections.Generic.List<Attachment>>>();
            }

            return Result<System.Collections.Generic.List<Attachment>>.Success(ToAttachments(maybeAttachments.Item));
        }
        /// <summary>
        /// Returns the attachments of a source whose local path lies strictly beneath pathPrefix. A
        /// failure to read the source yields an empty list rather than an error, so callers cannot
        /// tell "no attachments" from "lookup failed".
        /// </summary>
        public System.Collections.Generic.List<Attachment> GetAttachmentsUnderPath(System.Guid sourceId, DataAttachment.SourceKind sourceKind, string pathPrefix)
        {
            ContainerResult maybeSource = DataStore.GetSourceAttachments(BrainId, sourceId, sourceKind);

            if (maybeSource.HasErrors())
            {
                return new System.Collections.Generic.List<Attachment>();
            }

            // Sorting happens before conversion so the returned list is in display order: lower
            // Position first, ties broken by Name.
            System.Collections.Generic.List<DataAttachment> attachments = maybeSource.Data.Attachments.OrderBy((DataAttachment positioned) => positioned.Position).ThenBy((DataAttachment named) => named.Name)
                .ToList()
                ;

            // The prefix itself is excluded by the inequality test. The check is a plain string
            // prefix test, so a prefix "C:\a" also matches "C:\ab\x" unless the prefix ends with a
            // separator.
            return ToAttachments(attachments).Where((Attachment candidate) => candidate.LocalPath.StartsWith(pathPrefix) && candidate.LocalPath != pathPrefix).ToList();
        }
        /// <summary>
        /// Null in gives null out, which lets lookups that find nothing pass straight through to a
        /// null check by the caller.
        /// </summary>
        public Attachment ToAttachment(DataAttachment dataAttachment)
        {
            if (dataAttachment is null)
            {
                return null;
            }

            // Web-only brains and records without a Location get an empty local path and never
            // reach PathResolver, so no resolver call is made for them.
            string destinationPath = CurrentBrain.IsWebOnly || dataAttachment.Location is null ? "" : PathResolver.GetLocalPath(dataAttachment);
            return new Attachment(dataAttachment, destinationPath);
        }
        /// <summary>
        /// Applies the same path rule as ToAttachment to each record and keeps the input order;
        /// dataAttachments must not be null or the foreach throws.
        /// </summary>
        public System.Collections.Generic.List<Attachment> ToAttachments(System.Collections.Generic.List<DataAttachment> dataAttachments)
        {
            System.Collections.Generic.List<Attachment> attachments = new System.Collections.Generic.List<Attachment>();
            foreach (DataAttachment dataAttachment in dataAttachments)
            {
                string destinationPath = CurrentBrain.IsWebOnly || dataAttachment.Location is null ? "" : PathResolver.GetLocalPath(dataAttachment);
                Attachment attachment = new Attachment(dataAttachment, destinationPath);
                attachments.Add(attachment);
            }
            return attachments;
        }
        /// <summary>
        /// Collects the first capture group of every match of a fixed regular expression over
        /// metadata into a set, so a path referenced several times appears once. The pattern text
        /// comes from DecodeString. A null metadata makes Regex.Matches throw
        /// ArgumentNullException.
        /// </summary>
        private System.Collections.Generic.HashSet<string> GetReferencedPaths(string metadata)
        {
            System.Collections.Generic.HashSet<string> referencedPaths = new System.Collections.Generic.HashSet<string>();
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(DecodeString("Y$=~@\\Nj\u0012)/\u007F0\r\u0006\t\u0010\u000Fß¥¹Ã¯\u008B\u0094õ\u0096\u0084¨ý±\u0083\u009EÔ\u008E×Y9=._\u0008jR\u0017'\u00154b I0BT¹Æ£Óý\u008EÌìÃ\u008B»à\u008FëÏÐ±Ú¸g rFY\u001DM\u001Aeuaj\u001BL.\u000E[\u001BÙð£«Ýû\u0080\u009DÌ\u00AD\u00AD\u00AD¯º\u0084\u009D\u0088\u0091smmkiAQSR$`yyt9E", ""), System.Text.RegularExpressions.RegexOptions.None);
            foreach (System.Text.RegularExpressions.Match match in regex.Matches(metadata))
            {
                string referencedPath = match.Groups[1].Value;
                referencedPaths.Add(referencedPath);
            }
            return referencedPaths;
        }
        /// <summary>
        /// Tries to bring back each file referenced by metadata that is missing from the source's
        /// container. When a missing file's name is a Guid and registering it in place fails, the
        /// record with that id is looked up, and its file, if present on disk, is copied into the
        /// container under a new Guid name. The returned map from old id to new id lets the caller
        /// rewrite the references. Example: a missing "1111….png" whose record still points at an
        /// existing file is copied as "&lt;new guid&gt;.png", giving the entry 1111… → new guid.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Guid, System.Guid> RestoreMissingReferences(System.Guid sourceId, DataAttachment.SourceKind sourceKind, string metadata)
        {
            System.Collections.Generic.Dictionary<System.Guid, System.Guid> updatedIds = new System.Collections.Generic.Dictionary<System.Guid, System.Guid>();
            System.Collections.Generic.HashSet<string> referencedPaths = GetReferencedPaths(metadata);
            string containerPath = PathResolver.GetContainerPath(sourceId);
            foreach (string referencedPath in referencedPaths)
            {
                // Path.Combine returns referencedPath unchanged when it is rooted, so absolute
                // references are checked at their own location instead of inside the container.
                string subPath = System.IO.Path.Combine(containerPath, referencedPath);
                // The conditions short-circuit in order. An existing file or a name that is not a
                // Guid skips the entry before DataStore is touched. RegisterAttachment is
                // attempted only for missing Guid-named files, and the copy branch runs only when
                // that registration is not successful.
                if (!System.IO.File.Exists(subPath) && System.Guid.TryParse(System.IO.Path.GetFileNameWithoutExtension(subPath), out System.Guid id) && !DataStore.RegisterAttachment(BrainId, sourceId, sourceKind, subPath, id, AttachmentType.FileSystemEntry).IsSuccessful())
                {
                    DataAttachment dataAttachment = FindDataAttachment(id);
                    Attachment attachment = ToAttachment(dataAttachment);
                    // The copy needs a source file on disk. A record that cannot be found
                    // (ToAttachment turns null into null) or whose file is gone is left alone and
                    // gets no map entry.
                    if (attachment is not null && System.IO.File.Exists(attachment.LocalPath))
                    {
                        System.Guid newId = System.Guid.NewGuid();
                        updatedIds.Add(id, newId);
                        string extension = System.IO.Path.GetExtension(attachment.LocalPath);
                        string updatedSubPath = System.IO.Path.Combine(containerPath, newId.ToString() + extension);
                        // CreateDirectory does nothing when the container already exists, but must
                        // run before File.Copy, which does not create folders. File.Copy without
                        // the overwrite flag throws if the target exists; the freshly generated
                        // Guid name keeps the target distinct.
                        System.IO.Directory.CreateDirectory(containerPath);
                        System.IO.File.Copy(attachment.LocalPath, updatedSubPath);
                        // The copy is registered under its new name, so the map entry and the
                        // container entry agree on the new id.
                        AddFileToContainer(updatedSubPath, sourceId, sourceKind);
                    }
                }
            }
            return updatedIds;
        }
        /// <summary>
        /// Delegates to the resolver's notes directory for the source; UpdateMetadata uses this
        /// folder as the destination when it processes notes metadata.
        /// </summary>
        protected override string GetNotesFolder(System.Guid sourceId)
        {
            return PathResolver.GetNotesDirectory(sourceId);
        }
        /// <summary>
        /// Lists the files (not subfolders) directly in the source's notes directory. Names that
        /// start, case-insensitively, with a fixed prefix or with the notes metadata prefix from
        /// FileSystemHelper are left out. A missing directory gives an empty set.
        /// </summary>
        protected override System.Collections.Generic.HashSet<string> GetNotesEntries(System.Guid sourceId)
        {
            System.Collections.Generic.HashSet<string> entries = new System.Collections.Generic.HashSet<string>();
            string containerPath = PathResolver.GetNotesDirectory(sourceId);
            if (!System.IO.Directory.Exists(containerPath))
            {
                return entries;
            }
            foreach (string path in System.IO.Directory.GetFiles(containerPath))
            {
                string fileName = System.IO.Path.GetFileName(path);
                if (!fileName.StartsWith(DecodeString("Ô", ""), System.StringComparison.InvariantCultureIgnoreCase) && !fileName.StartsWith(FileSystemHelper.GetPrefix(MetadataKind.Notes), System.StringComparison.InvariantCultureIgnoreCase))
                {
                    // Entries are stored in the NormalizePath form, so any comparison against this
                    // set must use normalized paths too.
                    _ = entries.Add(ClientLogicBase.NormalizePath(path));
                }
            }
            return entries;
        }
        /// <summary>
        /// Applies a per-character XOR. The first four characters of key are summed into one char,
        /// and the character at index i is XORed with (sum + 7·i) mod 255. The same text and key
        /// always give the same output, and applying it twice restores the input. Example: key
        /// characters summing to 300 give index 2 the mask (300 + 14) mod 255 = 59.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The sum is truncated to 16 bits by the char cast, so large key values wrap around
            // instead of overflowing.
            char storageDecryptionKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int charIndex = 0; charIndex < chars.Length; charIndex++)
            {
                // The mask is always below 255, so only the low eight bits of each character
                // change, and each character is handled independently of its neighbours.
                chars[charIndex] = (char)(chars[charIndex] ^ ((storageDecryptionKey + charIndex * 7) % 255));
            }
            return new string(chars);
        }
        /// <summary>
        /// Prepares metadata and then saves it with DataStore.SaveMetadata. For notes, references
        /// are processed against the notes folder and unused notes files are removed. For block
        /// notes, links are rewritten and the contents of matching file attachments are appended to
        /// form a combined reference text. Missing referenced files are then restored under new
        /// ids, the id changes are applied, container files not named in the combined text are
        /// dropped, and the metadata is normalized. Any other kind is saved unchanged.
        /// </summary>
        public override OperationResult UpdateMetadata(System.Guid sourceId, DataAttachment.SourceKind sourceKind, string metadata, bool keepReferences, MetadataKind metadataKind)
        {
            if (metadataKind == MetadataKind.Notes)
            {
                string destinationPath = GetNotesFolder(sourceId);
                // keepReferences is only consulted for notes; the processed text replaces metadata
                // before RemoveUnusedNotesFiles compares it with the files on disk.
                metadata = ClientLogicBase.ProcessNotesMetadata(metadata, destinationPath, keepReferences);
                RemoveUnusedNotesFiles(sourceId, metadata);
            }
            else if (metadataKind == MetadataKind.BlockNotes)
            {
                // ReplaceLinks runs first so that every later step, including the saved text,
                // works on the rewritten links.
                metadata = ReplaceLinks(sourceId, sourceKind, metadata, DecodeString("", "èF\u001F\u0087GW"));
                // Selects non-deleted File attachments whose Location ends, ignoring case, with a
                // fixed suffix. The Where query is lazy, so it is evaluated again at Any() and at
                // the foreach.
                System.Collections.Generic.IEnumerable<DataAttachment> attachments = DataStore.GetSourceAttachments(CurrentBrain.Id, sourceId, sourceKind).Data.Attachments
                    .Where((DataAttachment candidate) => candidate.Type == AttachmentType.File
                        && candidate.Location.EndsWith(DecodeString("\u0096Ò¢", ""), System.StringComparison.InvariantCultureIgnoreCase)
                        && !candidate.IsDeleted
                    );
                // Despite its name, destinationPath here holds the combined text used for the
                // reference checks: the metadata followed by each selected attachment's content
                // and a fixed separator.
                string destinationPath = "";
                if (attachments.Any())
                {
                    System.Text.StringBuilder mblockMetadataBuilder = new System.Text.StringBuilder();
                    mblockMetadataBuilder.Append(metadata);
                    foreach (DataAttachment attachment in attachments)
                    {
                        // OpenAttachment supplies the stored content. Disposing the StreamReader
                        // also disposes ContentStream, because that is the reader's default
                        // behaviour.
                        AttachmentContent content = OpenAttachment(((Entity)attachment).Id);
                        string mblockMetadata = "";
                        using (System.IO.StreamReader stream = new System.IO.StreamReader(content.ContentStream))
                        {
                            mblockMetadata = stream.ReadToEnd();
                        }
                        _ = mblockMetadataBuilder.Append(mblockMetadata);
                        _ = mblockMetadataBuilder.Append(DecodeString("¶", ""));
                    }
                    destinationPath = mblockMetadataBuilder.ToString();
                }
                else
                {
                    destinationPath = metadata;
                }
                // Restoring runs over the combined text, so references that appear only inside the
                // appended attachment contents are restored too.
                System.Collections.Generic.Dictionary<System.Guid, System.Guid> updatedIds = RestoreMissingReferences(sourceId, sourceKind, destinationPath);
                // Each restored id is swapped in both strings: metadata is what gets saved, and
                // the combined text must name the new files so that RemoveUnreferencedEntries
                // keeps the copies. Replace is ordinal and uses the Guid's default hyphenated
                // lowercase form.
                foreach (System.Guid key in updatedIds.Keys)
                {
                    metadata = metadata.Replace(key.ToString(), updatedIds[key].ToString());
                    destinationPath = destinationPath.Replace(key.ToString(), updatedIds[key].ToString());
                }
                // Cleanup must come after the id rewrite. Running it earlier would find the
                // freshly copied files unnamed in the text and delete their attachments.
                RemoveUnreferencedEntries(sourceId, destinationPath);
                metadata = NormalizeMetadata(metadata);
            }
            // Every metadata kind reaches this save; only notes and block notes are transformed
            // first.
            return DataStore.SaveMetadata(CurrentBrain.Id, sourceId, sourceKind, metadata, metadataKind);
        }
        /// <summary>
        /// Deletes the attachment records of container files whose name, without extension, occurs
        /// nowhere in the metadata text. Files named by a Guid are deleted through DataStore by
        /// that id; any other unreferenced file is only logged with its path.
        /// </summary>
        private void RemoveUnreferencedEntries(System.Guid sourceId, string metadata)
        {
            System.Collections.Generic.HashSet<string> containerPaths = GetContainerEntries(sourceId);
            System.Collections.Generic.HashSet<string> referencedPaths = new System.Collections.Generic.HashSet<string>();
            // The text is passed through the same NormalizePath that GetContainerEntries applies
            // to the file paths, so both sides use one form before the search.
            metadata = ClientLogicBase.NormalizePath(metadata);
            foreach (string containerPath in containerPaths)
            {
                string fileName = System.IO.Path.GetFileNameWithoutExtension(containerPath);
                // Contains is an ordinal, case-sensitive substring test: the name must appear with
                // the same casing, and a name that happens to occur inside other text counts as
                // referenced.
                if (metadata.Contains(fileName))
                {
                    _ = referencedPaths.Add(containerPath);
                }
            }
            // After ExceptWith only the container files with no reference are left for deletion.
            containerPaths.ExceptWith(referencedPaths);
            foreach (string containerPath in containerPaths)
            {
                if (System.Guid.TryParse(System.IO.Path.GetFileNameWithoutExtension(containerPath), out System.Guid id))
                {
                    DataStore.DeleteAttachment(BrainId, id);
                }
                else
                {
                    Log.Warning(LogEntry.Create(DecodeString("7\u0007\u0015\u000F\u000EàïçÿÅ\u0088ÉßÑ¡ë··\u0083\u0088\u009B\u009B\u0088ayw}\0N@\u0015x&&4,:3\u0003\u0001\u0008çíÝöìÎÈÜÍ¯\u0086\u00A0¢¸\u0097¢\u009F\u0098fm|WiPJQQ-\" !/C\u001D\u0018\u0014\u0013¦ïñ»ËÎÞØÌ\u00A0¨éú", "pfU6¢\u0001^ÜÇ\u0013óN") + containerPath, System.Array.Empty<object>()), 269);
                }
            }
        }
        /// <summary>
        /// Returns the normalized paths of files directly inside the source's container directory,
        /// leaving out names that start, case-insensitively, with a fixed prefix. Subfolders are
        /// not listed, and a missing directory yields an empty set.
        /// </summary>
        private System.Collections.Generic.HashSet<string> GetContainerEntries(System.Guid sourceId)
        {
            System.Collections.Generic.HashSet<string> containerPathsInDirectory = new System.Collections.Generic.HashSet<string>();
            string containerPath = PathResolver.GetContainerPath(sourceId);
            if (!System.IO.Directory.Exists(containerPath))
            {
                return containerPathsInDirectory;
            }
            foreach (string directory in System.IO.Directory.GetFiles(containerPath))
            {
                if (!System.IO.Path.GetFileName(directory).StartsWith(DecodeString("T", ""), System.StringComparison.InvariantCultureIgnoreCase))
                {
                    _ = containerPathsInDirectory.Add(ClientLogicBase.NormalizePath(directory));
                }
            }
            return containerPathsInDirectory;
        }
        /// <summary>
        /// Builds the notes file name as a fixed prefix followed by name, inside the source's notes
        /// directory; nothing is created on disk here.
        /// </summary>
        protected override void GetNotesFileLocation(System.Guid sourceId, string name, out string directory, out string fileName)
        {
            directory = PathResolver.GetNotesDirectory(sourceId);
            fileName = DecodeString("\u000Ce]M%4a", "") + name;
        }
        /// <summary>
        /// Goes through every attachment of the brain, checking each existing local file. When a
        /// file's first byte differs from the first byte of the UTF-8 byte order mark, the file is
        /// rewritten as the three-byte mark followed by its old contents, and the new write time
        /// and length are reported to DataStore. If listing attachments fails, both counts stay
        /// zero. Failures on single files are logged and the loop goes on.
        /// </summary>
        public void EnsureByteOrderMarks(out int checkedCount, out int updatedCount)
        {
            checkedCount = 0;
            updatedCount = 0;
            Result<System.Collections.Generic.List<DataAttachment>> maybeAttachments = GetAllDataAttachments();
            if (maybeAttachments.HasErrors())
            {
                return;
            }
            System.Collections.Generic.List<Attachment> attachments = ToAttachments(maybeAttachments.Item);
            // checkedCount counts every converted attachment, including those whose file does not
            // exist and is therefore never opened.
            checkedCount = attachments.Count;
            foreach (Attachment attachment in attachments)
            {
                string filePath = attachment.LocalPath;
                if (System.IO.File.Exists(filePath))
                {
                    try
                    {
                        int check = 0;
                        using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            // ReadByte returns -1 for an empty file, which differs from 239, so an
                            // empty file is rewritten to just the three mark bytes.
                            check = fs.ReadByte();
                        }
                        // Only the first byte is compared: a file starting with 239 counts as
                        // already marked, whatever its next two bytes are.
                        if (check != this._byteOrderMark[0])
                        {
                            // The whole file is read into memory first, because the following
                            // stream writes from offset zero and would overwrite bytes not yet
                            // read. The new content is three bytes longer than the old, so no
                            // stale bytes remain at the end.
                            byte[] fileBytes = System.IO.File.ReadAllBytes(filePath);
                            System.IO.FileInfo fileInfo;
                            using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
                            {
                                fs.Write(this._byteOrderMark, 0, this._byteOrderMark.Length);
                                fs.Write(fileBytes, 0, fileBytes.Length);
                            }
                            updatedCount = updatedCount + 1;
                            // FileInfo is created after the stream has been closed, so
                            // LastWriteTimeUtc and Length describe the rewritten file.
                            fileInfo = new System.IO.FileInfo(filePath);
                            DataStore.UpdateFileInfo(BrainId, attachment.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length);
                        }
                    }
                    catch (System.Exception exc)
                    {
                        // Any exception on this file is logged with its path and message, and the
                        // loop moves on to the next attachment.
                        Log.Error(LogEntry.Create(DecodeString("ÔøÉËËÑ\u009C·¥ñ¹»\u0082Í¶´N*ew?@DX^b($w", "+n\u009C\\yÞ \u0014Ä³P") + filePath + DecodeString("W\u001Aðé³îÎ\u0088", "") + exc.Message, System.Array.Empty<object>()), 327);
                    }
                }
            }
        }
        /// <summary>
        /// Delegates to the AttachmentRefresher with the current brain's settings; CurrentBrain
        /// must be set.
        /// </summary>
        public override void RefreshAttachments(System.Guid sourceId, DataAttachment.SourceKind sourceKind)
        {
            this._attachmentRefresher.Refresh(sourceId, sourceKind, CurrentBrain.Settings);
        }
        /// <summary>
        /// Maps an attachment key to its local path. An unknown key yields null rather than
        /// throwing.
        /// </summary>
        protected override string ResolveLocalPath(string key)
        {
            DataAttachment dataAttachment = FindDataAttachmentByKey(key);
            return dataAttachment is null ? null : PathResolver.GetLocalPath(dataAttachment);
        }
        /// <summary>
        /// Imports one linked file or folder into the source's directory. The link target must
        /// exist, the source must validate, and File and Folder records must also pass an access
        /// check. A clash with an existing File or Folder attachment of the same name is settled by
        /// asking the user. DataStore.TransferAttachment then moves the data into the source
        /// directory under the chosen name. The result is the destination path, an empty string
        /// when the user cancels, or a failure with messages.
        /// </summary>
        public Result<string> AddLinkedAttachment(DataAttachment attachment, TransferMode transferMode)
        {
            if (!System.IO.File.Exists(attachment.Location) && !System.IO.Directory.Exists(attachment.Location))
            {
                // A missing target is both shown to the user and returned as a failure carrying a
                // localized text.
                UserInterface.ShowMessage(Localizer.GetText(DecodeString("\u0085ª¥®\u0085\u008C\u0097×@|{w~LFWW4i\u0008<0\u0006$\u001E\u000C9éøúÿ", ",Z\u0003?¡"), 0, false), Localizer.GetText(DecodeString("Olcd\u007FBI\u001D{5<.55\t\u000E\u001C\r®ÄïûòÌÞþÈÚ¨\u0080½¨\u0091\u0080\u009E\u0090¸oaq", "p±D\u009BÝúU"), 1, false));
                return ResultBase<Result<string>>.Failure(new string[] { Localizer.GetText(DecodeString("\u008A¤¯\u008B\u0099Ü¿hdjXrPm]L.#", "à\råû\u0014J\u0019±"), 0, false) });
            }
            string destinationContainerPath;
            Result<System.Collections.Generic.List<DataAttachment>> alikeAlreadyExists;
            Attachment maybeAttachment;
            string attachmentName;
            // For File and Folder types the local copy must be accessible before anything else
            // happens; a failed check returns a failure with a null error list.
            if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Folder)
            {
                string sourcePath = PathResolver.GetLocalPath(attachment);

                if (CheckFileAccess(sourcePath, true, true) != FileAccessResult.Successful)
                {
                    return ResultBase<Result<string>>.Failure((System.Collections.Generic.List<string>)null);
                }
            }
            string sourcePath2 = attachment.Location;
            if (!ClientLogicBase.ValidateSource(attachment.Type, sourcePath2, out string validationError))
            {
                return ResultBase<Result<string>>.Failure(new string[] { validationError });
            }
            attachmentName = "";
            // A LinkedFile takes its file name; every other type takes the last folder name that
            // DirectoryInfo reports for the location.
            attachmentName = attachment.Type == AttachmentType.LinkedFile ? System.IO.Path.GetFileName(sourcePath2) : new System.IO.DirectoryInfo(sourcePath2).Name;
            alikeAlreadyExists = GetDataAttachments(attachment.SourceId, attachment.SourceType, false);
            if (alikeAlreadyExists.HasErrors())
            {
                return ResultBase<Result<string>>.Failure(alikeAlreadyExists.Errors);
            }
            // The clash test compares attachment.Name, the record's own name, with existing File
            // and Folder names using current-culture ToLower. SingleOrDefault throws if more than
            // one existing attachment matches.
            maybeAttachment = ToAttachments(alikeAlreadyExists.Item).SingleOrDefault((Attachment existing) => (existing.Type == AttachmentType.File || existing.Type == AttachmentType.Folder) && existing.Name.ToLower() == attachment.Name.ToLower());
            if (maybeAttachment is not null)
            {
                string title = Localizer.GetText(DecodeString("QuBF^_\u0011\0$8>'\u0011\u0019\u0004\nÆãýüÍÁÌÂ\u0093\u0090¢¦µ\u0085", ""), 0, false);
                string message = Localizer.GetText(DecodeString("BduwMN\u001EqW))\u0016\"\u0008\u001B\u001B5\u0012êíþðÃÓ\u0080áÙ»¾", "P7»Âãè-"), new string[] { attachment.Name });
                string replaceOption = Localizer.GetText(DecodeString("", ""), 0, false);
                string cancelOption = Localizer.GetText(DecodeString("]IFBZ[m\u000C84:#\u0015\u001D\u0008öÊÿùøÉÅÐÎï\u009B»¹\u00AD", "¯;\u009E\u008F:"), 0, false);
                string keepBothOption = Localizer.GetText(DecodeString("\u0001%26\u000E\u000FA0\u0014èî×áÉÔÚöÓ\u00AD¬½±¼\u0092Ã¿\u009EfzSwkN", "ð¾Ü¸àÍà"), 0, false);
                // The options are offered in the order cancel, keep both, replace. Any answer
                // other than replace or keep both, including a dismissed dialog, takes the cancel
                // branch.
                string selectedOption = UserInterface.Ask(title, message, new string[] { cancelOption, keepBothOption, replaceOption });
                if (selectedOption == replaceOption)
                {
                    // Replace removes the clashing attachment first and returns its errors, before
                    // any transfer, if that removal fails.
                    ContainerResult result = RemoveAttachment(maybeAttachment.Id, true);

                    if (result.HasErrors())
                        return ResultBase<Result<string>>.Failure(result.Errors);
                }
                else if (selectedOption == keepBothOption)
                {
                    // Keep both leaves the existing attachment alone and uses the file name of a
                    // unique path that PathHelper derives from the existing attachment's local
                    // path.
                    attachmentName = System.IO.Path.GetFileName(PathHelper.GetUniquePath(maybeAttachment.LocalPath));
                }
                else
                {
                    // Cancel is reported as success with an empty path, not as a failure.
                    return Result<string>.Success("");
                }
            }
            destinationContainerPath = null;
            // The using statement disposes the operation scope on every way out of the block,
            // including the failure return for unsupported types.
            using (OperationScope.Enter(null))
            {
                string sourceDirectory = CurrentBrain.PathResolver.GetSourceDirectory(attachment.SourceId);
                // The source directory is created up front, doing nothing if it already exists, so
                // the transfer has a folder to write into.
                System.IO.Directory.CreateDirectory(sourceDirectory);
                if (attachment.Type == AttachmentType.LinkedFolder || attachment.Type == AttachmentType.LinkedFile)
                {
                    destinationContainerPath = System.IO.Path.Combine(sourceDirectory, attachmentName);
                    // The destination is the source directory combined with the name chosen above,
                    // so a keep-both choice lands under the unique name.
                    ContainerResult attachmentUploadResult = DataStore.TransferAttachment(BrainId, ((Entity)attachment).Id, sourcePath2, destinationContainerPath, transferMode);
                    if (attachmentUploadResult.IsSuccessful())
                    {
                        // After a successful transfer only linked files trigger a refresh of the
                        // source's attachments; linked folders do not.
                        if (attachment.Type == AttachmentType.LinkedFile)
                        {
                            RefreshAttachments(attachment.SourceId, attachment.SourceType);
                        }
                    }
                    else if (attachmentUploadResult.HasErrors())
                    {
                        // Only the first error of the transfer result is shown, in a message with
                        // a single button.
                        UserInterface.ShowMessage(Localizer.GetText(DecodeString("`^AU3f\u001A88\u001C\u001B\u0017\u001AôâêÐîÑÅÃ", "TBì¡.ç"), 0, false), attachmentUploadResult.Errors[0], new string[] {
                                Localizer.GetText(DecodeString("´\u0088qx|t\u000Fgd", "\u000C\nóìIÆ\u007FÞ\u008D<ÏúE"), 0, false) });
                    }
                }
                else
                {
                    // Types other than LinkedFile and LinkedFolder fail here, with a message that
                    // ends in the type name, after the clash handling above has already run.
                    return ResultBase<Result<string>>.Failure(new string[] {
                            string.Concat(DecodeString("", ""), $"{attachment.Type}")
                        });
                }
            }
            return Result<string>.Success(destinationContainerPath);
        }
        /// <summary>
        /// Batch form of AddLinkedAttachment without dialogs. Each link is checked for an existing
        /// target, for file access in MainData mode and for a valid source. A name that clashes
        /// with an existing File or Folder is replaced silently by a unique one. Links that pass
        /// every check go into one DataStore.TransferAttachments call, and progress is handed to
        /// DataStore for that call. Problems are collected in result.Errors without stopping the
        /// batch, except a failure to read existing attachments, which returns at once.
        /// </summary>
        public Result<string> AddLinkedAttachments(System.Collections.Generic.List<DataAttachment> attachments, TransferMode transferMode, System.Action<int> progress)
        {
            Result<string> result = new Result<string>();
            System.Collections.Generic.List<System.Guid> updatedEntriesIds = new System.Collections.Generic.List<System.Guid>();
            System.Collections.Generic.Dictionary<System.Guid, string> updatedEntries = new System.Collections.Generic.Dictionary<System.Guid, string>();
            System.Collections.Generic.Dictionary<System.Guid, string> updatedEntriesPaths = new System.Collections.Generic.Dictionary<System.Guid, string>();
            foreach (DataAttachment attachment in attachments)
            {
                bool canRetry = true;
                // canRetry becomes false on any failed check. The item still goes through the
                // later steps but is left out of the transfer lists.
                if (!System.IO.File.Exists(attachment.Location) && !System.IO.Directory.Exists(attachment.Location))
                {
                    result.Errors.AddRange(ResultBase<Result<int>>.Failure(new string[] { Localizer.GetText(DecodeString("áÙÀÖ²é\u0088¼°\u0086¤\u009E\u008CFh{{x", "q+Ë<9sü'"), 0, false) }).Errors);
                    canRetry = false;
                }
                // The access check is made only for MainData transfers, and with false as its
                // third argument where the single-item path passes true.
                if (transferMode == TransferMode.MainData)
                {
                    string sourcePath = PathResolver.GetLocalPath(attachment);

                    if (CheckFileAccess(sourcePath, true, false) != FileAccessResult.Successful)
                    {
                        result.Errors.AddRange(ResultBase<Result<int>>.Failure((System.Collections.Generic.List<string>)null).Errors);
                        canRetry = false;
                    }
                }
                // Here destinationContainerPath holds the link's target location. It is validated,
                // used to derive the name, and stored as the item's path for the transfer.
                string destinationContainerPath = attachment.Location;
                if (!ClientLogicBase.ValidateSource(attachment.Type, destinationContainerPath, out string validationError))
                {
                    result.Errors.Add(validationError);
                    canRetry = false;
                }
                string attachmentName = "";
                attachmentName = attachment.Type == AttachmentType.LinkedFile ? System.IO.Path.GetFileName(destinationContainerPath) : new System.IO.DirectoryInfo(destinationContainerPath).Name;
                Result<System.Collections.Generic.List<DataAttachment>> alikeAlreadyExists = GetDataAttachments(attachment.SourceId, attachment.SourceType, false);
                if (alikeAlreadyExists.HasErrors())
                {
                    return ResultBase<Result<string>>.Failure(alikeAlreadyExists.Errors);
                }
                // As in AddLinkedAttachment, SingleOrDefault throws if two existing attachments
                // share the name. A clash is resolved here as keep both, without asking.
                Attachment maybeAttachment = ToAttachments(alikeAlreadyExists.Item).SingleOrDefault((Attachment existing) => (existing.Type == AttachmentType.File || existing.Type == AttachmentType.Folder) && existing.Name.ToLower() == attachment.Name.ToLower());
                if (maybeAttachment is not null)
                {
                    attachmentName = System.IO.Path.GetFileName(PathHelper.GetUniquePath(maybeAttachment.LocalPath));
                }
                // The three collections are filled together and keyed by attachment id, so a
                // duplicate id in attachments makes Dictionary.Add throw.
                if (canRetry)
                {
                    updatedEntriesIds.Add(((Entity)attachment).Id);
                    updatedEntries.Add(((Entity)attachment).Id, attachmentName);
                    updatedEntriesPaths.Add(((Entity)attachment).Id, destinationContainerPath);
                }
            }
            using (OperationScope.Enter(null))
            {
                // The transfer runs even when no link passed, in which case the lists are empty.
                // Only the first transfer error is formatted into the localized message added to
                // the result.
                ContainerResult attachmentsUploadResult = DataStore.TransferAttachments(BrainId, updatedEntriesIds, updatedEntries, updatedEntriesPaths, transferMode, false, progress);
                if (attachmentsUploadResult.HasErrors())
                {
                    result.Errors.AddRange(ResultBase<Result<int>>.Failure(new string[] { string.Format(Localizer.GetText(DecodeString("²\u008Ctbf5wGUON /'?\u0005-\u001D\u0004\u0012ö", ""), 0, false), attachmentsUploadResult.Errors[0]) }).Errors);
                }
            }
            return result;
        }
        /// <summary>
        /// Exports one File or Folder attachment to destinationPath inside an operation scope. The
        /// local copy must pass an access check. An existing target leads to a cancel, keep-both or
        /// overwrite question, and overwrite deletes what is there first.
        /// DataStore.TransferAttachment then moves the data from the local path to the target.
        /// Folder exports refresh the source's attachments afterwards. The result is the final
        /// target path, an empty string on cancel, or a failure.
        /// </summary>
        public Result<string> ExportAttachment(DataAttachment attachment, string destinationPath, TransferMode transferMode)
        {
            using (OperationScope.Enter(null))
            {
                if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Folder)
                {
                    string sourcePath = PathResolver.GetLocalPath(attachment);

                    if (CheckFileAccess(sourcePath, true, true) != FileAccessResult.Successful)
                    {
                        return ResultBase<Result<string>>.Failure((System.Collections.Generic.List<string>)null);
                    }
                }
                if (System.IO.File.Exists(destinationPath) || System.IO.Directory.Exists(destinationPath))
                {
                    string title = Localizer.GetText(DecodeString("", "ài]\u0002"), 0, false);
                    string message = Localizer.GetText(DecodeString("1\u0015âæþÿ±àÄØÞ\u0087±¹¤ª¦\u0083\u009D\u009Cn`sc0qIKN", "4gßù\u001C¥\u008B"), new string[] { attachment.Name });
                    string overwriteOption = Localizer.GetText(DecodeString("¾kh|xy\u000BjZV$\r7?.\u0010(\u001D\u0017æëçöè\u008DøÔÈÓ§®±", ""), 0, false);
                    string cancelOption = Localizer.GetText(DecodeString("ãÇÔÐ¬\u00ADÿ\u009E¶\u008A\u0088±\u0083jye[pHKXR!=~\u0004*\n\u001C", "%4ëbÚ["), 0, false);
                    string keepBothOption = Localizer.GetText(DecodeString("", "Ù\u009D)´P¹L\u0019ûûOp"), 0, false);
                    string selectedOption = UserInterface.Ask(title, message, new string[] { cancelOption, keepBothOption, overwriteOption });
                    if (selectedOption == overwriteOption)
                    {
                        // Overwrite chooses file or directory deletion by the attachment's type,
                        // not by what exists at the target, and deletes a directory recursively.
                        // If deletion fails, a failure naming the path is returned and nothing is
                        // transferred.
                        if (!(attachment.Type == AttachmentType.File ? FileSystemHelper.TryDeleteFile(destinationPath) : FileSystemHelper.TryDeleteDirectory(destinationPath, true)))
                        {
                            return ResultBase<Result<string>>.Failure(new string[] { DecodeString("\u000C73C\u001FR\u000Bå÷âôÿÆ\u008AÔÀÖµ¹½µ\u0085É\u0091\u0083\u008Agn|vGGD\u0017", "¹Qè[\u0095\r£P") + destinationPath + DecodeString("9", "") });
                        }
                    }
                    else if (selectedOption == keepBothOption)
                    {
                        // Keep both exports under a unique path derived from the requested one,
                        // and that path is what the method returns.
                        destinationPath = PathHelper.GetUniquePath(destinationPath);
                    }
                    else
                    {
                        return Result<string>.Success("");
                    }
                }
                // The local path comes from CurrentBrain.PathResolver, the same resolver that the
                // PathResolver property returns.
                string localPath = CurrentBrain.PathResolver.GetLocalPath(attachment);
                if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Folder)
                {
                    DataStore.TransferAttachment(BrainId, ((Entity)attachment).Id, localPath, destinationPath, transferMode);
                    // Only folder exports refresh the source's attachments after the transfer.
                    if (attachment.Type == AttachmentType.Folder)
                    {
                        RefreshAttachments(attachment.SourceId, attachment.SourceType);
                    }
                }
                else
                {
                    // Types other than File and Folder reach this failure only after the target
                    // conflict has been handled.
                    return ResultBase<Result<string>>.Failure(new string[] {
                            string.Concat(DecodeString("5íüðôöÂ\u008DÕÏ¶¨³¿³\u0080\u0082\u0087Úvp`r>", ""), $"{attachment.Type}")
                        });
                }
                return Result<string>.Success(destinationPath);
            }
        }
        /// <summary>
        /// Batch export into destinationFolder, each attachment going to destinationFolder combined
        /// with its Name. Conflicts are asked about per item with skip, keep-both and overwrite
        /// options. Skipped items and failed overwrites are dropped, the latter with a log entry.
        /// Items of other types add an error, and items failing the access check add a message with
        /// their source path. Everything else goes into one DataStore.TransferAttachments call,
        /// after which every Folder attachment in the input has its source refreshed.
        /// </summary>
        public Result<string> ExportAttachments(System.Collections.Generic.List<DataAttachment> attachments, string destinationFolder, TransferMode transferMode, System.Action<int> progress)
        {
            Result<string> result = new Result<string>();
            System.Collections.Generic.List<System.Guid> updatedEntriesIds = new System.Collections.Generic.List<System.Guid>();
            System.Collections.Generic.Dictionary<System.Guid, string> updatedEntries = new System.Collections.Generic.Dictionary<System.Guid, string>();
            System.Collections.Generic.Dictionary<System.Guid, string> updatedEntriesPaths = new System.Collections.Generic.Dictionary<System.Guid, string>();
            foreach (DataAttachment attachment in attachments)
            {
                string destinationContainerPath = System.IO.Path.Combine(destinationFolder, attachment.Name);
                bool canRetry = true;
                if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Folder)
                {
                    string sourcePath = PathResolver.GetLocalPath(attachment);

                    if (CheckFileAccess(sourcePath, true, true) != FileAccessResult.Successful)
                    {
                        // A failed access check records an error naming the source path, yet the
                        // conflict question below still runs for that item.
                        result.Errors.Add(DecodeString("", "´¸\\Ð\u0084¶±ày") + sourcePath);
                        canRetry = false;
                    }
                }
                if (System.IO.File.Exists(destinationContainerPath) || System.IO.Directory.Exists(destinationContainerPath))
                {
                    string title = Localizer.GetText(DecodeString("\u00151>\n\u0002\u0013UÄàüòÛÝÅÀÎ\u0082§¡°±\u008D\u0088\u0086×Ua{zx", "y¡5\u0001äC$¢"), 0, false);
                    string message = Localizer.GetText(DecodeString("LfwqKL\u001C\u007F)++\u0010$\n\u0019\u0005;\u0010èëøòÁÝ\u009EãÛ½¸", "ú\nu\u008Dø(ØýáWIË"), new string[] { attachment.Name });
                    string overwriteOption = Localizer.GetText(DecodeString("})&\":;M,\u0018\u0014\u001AÃõýèÖêßÙØ©¥°®Ïº\u008A\u0086\u0091dov", "OÁ3ôçHè\u009B"), 0, false);
                    string skipOption = Localizer.GetText(DecodeString("", "\u000B\u0099\u0093q/GZ"), 0, false);
                    string keepBothOption = Localizer.GetText(DecodeString("[OLXT%g\u0016>2\0)\u000B\u0013òüÌùóÂÇÛÚ´é\u0085°¹\u0093¨\u009E\u008Ch", ""), 0, false);
                    string selectedOption = UserInterface.Ask(title, message, new string[] { skipOption, keepBothOption, overwriteOption });
                    if (selectedOption == overwriteOption)
                    {
                        // A failed deletion is logged and the item skipped with continue; the loop
                        // carries on with the next attachment.
                        if (!(attachment.Type == AttachmentType.File ? FileSystemHelper.TryDeleteFile(destinationContainerPath) : FileSystemHelper.TryDeleteDirectory(destinationContainerPath, true)))
                        {
                            Log.Error(LogEntry.Create(DecodeString("\u0093¶°Â\u0098Ó\u0088gy|v}@\u000CVB(;;?3\u0003K\u0013\rôæíýñÆÄÅ\u0098", "1>\u001EC¸HËÙ1") + destinationContainerPath + DecodeString("Ï", "V\u0012\u0019`Ñ"), System.Array.Empty<object>()), 584);
                            continue;
                        }
                    }
                    else if (selectedOption == keepBothOption)
                    {
                        destinationContainerPath = PathHelper.GetUniquePath(destinationContainerPath);
                    }
                    else
                    {
                        // Skip, or any answer other than overwrite or keep both, drops the item
                        // without an error entry.
                        continue;
                    }
                }
                // The type check comes after the conflict question, so an unsupported item can
                // still raise a dialog before it is reported.
                if (attachment.Type != AttachmentType.File && attachment.Type != AttachmentType.Folder)
                {
                    result.Errors.Add(string.Concat(DecodeString("t*=35\t\u0003N\u0014\u0008÷ëòðòÃÃÀ\u009B¶°\u00A0²äÅ", "Aäï'óBka"), $"{attachment.Type}"));
                }
                else if (canRetry)
                {
                    updatedEntriesIds.Add(((Entity)attachment).Id);
                    // updatedEntries maps each id to its export target path, and
                    // updatedEntriesPaths maps it to its local path inside the brain.
                    updatedEntries.Add(((Entity)attachment).Id, destinationContainerPath);
                    updatedEntriesPaths.Add(((Entity)attachment).Id, CurrentBrain.PathResolver.GetLocalPath(attachment));
                }
            }
            using (OperationScope.Enter(null))
            {
                // true is passed here where the import batch passes false. Only the first transfer
                // error is formatted into the localized message.
                ContainerResult attachmentsUploadResult = DataStore.TransferAttachments(BrainId, updatedEntriesIds, updatedEntries, updatedEntriesPaths, transferMode, true, progress);
                if (attachmentsUploadResult.HasErrors())
                {
                    result.Errors.AddRange(ResultBase<Result<string>>.Failure(new string[] { string.Format(Localizer.GetText(DecodeString("", "$-(ðõ¿÷z\u009AÅúôyA\u0094\u0005"), 0, false), attachmentsUploadResult.Errors[0]) }).Errors);
                }
                // The refresh loop covers every Folder attachment passed in, including ones that
                // were skipped or failed above.
                foreach (DataAttachment attachment in attachments)
                {
                    if (attachment.Type == AttachmentType.Folder)
                    {
                        RefreshAttachments(attachment.SourceId, attachment.SourceType);
                    }
                }
                return Result<string>.Success(destinationFolder);
            }
        }
        public string GetSourceDirectory(System.Guid sourceId)
        {
            return PathResolver.GetSourceDirectory(sourceId);
        }
        /// <summary>
        /// Takes the parent of the source directory that the resolver gives for the brain's own id;
        /// for example, if the resolver returns D:\b\x for that id, the result is D:\b.
        /// </summary>
        public string GetBrainDirectory()
        {
            return System.IO.Directory.GetParent(PathResolver.GetSourceDirectory(CurrentBrain.Id)).FullName;
        }
        /// <summary>
        /// Resolves the local path of the active attachment, or returns null when there is none;
        /// includeHidden is passed on to GetActiveDataAttachment.
        /// </summary>
        public override string GetActiveAttachmentPath(bool includeHidden = false)
        {
            DataAttachment maybeAttachment = GetActiveDataAttachment(includeHidden, out bool maybeFileNotFromConfig);
            if (maybeAttachment is not null)
            {
                return PathResolver.GetLocalPath(maybeAttachment);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Looks only at attachments of the brain's own data container, whose source id is the
        /// brain id. Each one whose Location equals location exactly, case included, is removed and
        /// its local file released. The path is resolved from the record object still in hand after
        /// the removal.
        /// </summary>
        protected override void RemoveAttachmentsAtLocation(string location)
        {
            ContainerResult maybeSource = DataStore.GetSourceAttachments(CurrentBrain.Id, CurrentBrain.Id, DataAttachment.SourceKind.DataContainer);

            if (maybeSource.IsSuccessful())
            {
                foreach (DataAttachment attachment in maybeSource.Data.Attachments.Where((DataAttachment candidate) => candidate.Location == location))
                {
                    RemoveAttachment(((Entity)attachment).Id, true);
                    string path = PathResolver.GetLocalPath(attachment);
                    ReleaseFile(path);
                }
            }
        }
        /// <summary>
        /// Removes the first attachment of the changed container whose SourcePath equals sourcePath
        /// ignoring case, then stops. change.Data.ContainerId must have a value; a failed lookup
        /// does nothing.
        /// </summary>
        protected override void RemoveAttachmentBySource(ContainerChange change, string sourcePath, DataAttachment.SourceKind sourceKind)
        {
            Result<System.Collections.Generic.List<Attachment>> attachments = GetAttachments(change.Data.ContainerId.Value, sourceKind);
            if (!attachments.IsSuccessful())
            {
                return;
            }
            foreach (Attachment attachment in attachments.Item)
            {
                if (attachment.SourcePath.Equals(sourcePath, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    RemoveAttachment(attachment.Id, true);
                    break;
                }
            }
        }
        /// <summary>
        /// Queues paths for upload to a target. When the brain allows only one attachment and the
        /// target already has one, the error is reported and a failure returned. A path that is a
        /// brain link pointing at this same target, server and brain is dropped, and every other
        /// path is queued. The origin is Web when sourceUrl is given and FileSystem otherwise, and
        /// the work goes to ProcessUploadRequest with a destination factory for the target.
        /// </summary>
        public override ContainerResult AddAttachments(string sourceUrl, AttachmentTarget target, System.Collections.Generic.Dictionary<string, ImportAction> importActions, ConflictMode conflictMode, bool interactive, params string[] attachmentPaths)
        {
            // This check runs before any path is examined, so a single-attachment brain rejects
            // the whole call, whatever the paths are.
            if (!CurrentBrain.Settings.AllowMultipleAttachments && GetDataAttachments(target.Id, target.SourceType, false).Item.Any())
            {
                UserInterface.ReportError(ErrorKind.AttachmentAlreadyExists);
                return ResultBase<ContainerResult>.Failure(new string[] { DecodeString("ãÅßßá©»¢¼\u0087\u0083\u009F\u009Co||6|VN\u0012])4/70\u0006\u000E", "K4eÀ@,\u0012;(v") });
            }
            System.Collections.Generic.List<string> pathsToAdd = new System.Collections.Generic.List<string>();
            UploadOptions.Origin origin;
            foreach (string attachmentPath in attachmentPaths)
            {
                // A path is kept unless all four conditions hold: it parses as a brain link, its
                // source id is the target's id, and both its server key and its brain key match
                // the current brain.
                if (!BrainLinkParser.TryParse(attachmentPath, out string serverKey, out string brainKey, out System.Guid attachmentSourceId, out string attachmentSourceLocation) ||
                    !(target.Id == attachmentSourceId) ||
                    !(BrainLinkParser.GetServerKey(CurrentBrain.ServerInfo) == serverKey) ||
                    !(BrainLinkParser.GetBrainKey(CurrentBrain.ServerInfo, BrainId) == brainKey))
                {
                    pathsToAdd.Add(attachmentPath);
                }
            }
            origin = sourceUrl != null ? UploadOptions.Origin.Web : UploadOptions.Origin.FileSystem;
            return ProcessUploadRequest(new AttachmentUploadRequest(pathsToAdd, importActions, conflictMode, FileDialogs, UserInterface, () => new ThoughtAttachmentDestination(target.Id, target.SourceType), origin, sourceUrl, interactive));
        }
        /// <summary>
        /// Carries out an upload request in stages. It enforces the single-attachment setting,
        /// confirms that every file item with a valid path opens for reading, reports skipped,
        /// unsupported and too-long items, and stops if the request cannot continue. Items are then
        /// processed with top-level folders first. URL items and CreateEntry actions create a new
        /// entry carrying the attachment. Other items are checked against same-named attachments by
        /// the conflict mode, validated and added through DataStore. Finally moved folders are
        /// deleted, new entries refreshed and listeners told.
        /// </summary>
        protected override ContainerResult ProcessUploadRequest(AttachmentUploadRequest request)
        {
            System.Collections.Generic.List<DataAttachment> uploadedAttachments;
            BrainSettings settings = CurrentBrain.Settings;
            if (!settings.AllowMultipleAttachments)
            {
                // The single-attachment rule is waived only for exactly one item aimed at a data
                // container. Otherwise any file or folder item fails the request, while a request
                // made only of URL items passes.
                if (!(request.Items.Count == 1 && request.Items.Single().Destination.SourceType == DataAttachment.SourceKind.DataContainer))
                {
                    if (request.Items.Any((UploadItem candidate) => candidate.Kind == UploadItemKind.File || candidate.Kind == UploadItemKind.Folder))
                    {
                        UserInterface.ReportError(ErrorKind.MultipleAttachmentsNotAllowed);
                        return ResultBase<ContainerResult>.Failure(new string[] { DecodeString("TpLB\u000ETH7+202\u0003\u0003\0\u0008¢èâò¾ÁÅÀÛ£¤ª²", "\u001Efá«ÍQÃ«¡\u008CÇ") });
                    }
                }
            }
            foreach (UploadItem fileItem in request.Items.Where((UploadItem candidate) => candidate.Kind == UploadItemKind.File))
            {
                try
                {
                    if (fileItem.HasValidPath)
                    {
                        // Opening and immediately disposing tests readability. Only IOException,
                        // such as a sharing violation, is caught; it shows a message, logs a
                        // warning and fails the whole request.
                        System.IO.File.OpenRead(fileItem.Path).Dispose();
                    }
                }
                catch (System.IO.IOException)
                {
                    UserInterface.ShowMessage(Localizer.GetText(DecodeString("»t\u007F{i\u000ClBEQ7\r09\u0004\u001B\u001C\u001F\u0013ãÍûõÅ", "\ra\u009AõÃêàrf¸"), 0, false), Localizer.GetText(DecodeString("", "#ìW`ÈÝ"), 1, false), new string[] { Localizer.GetText(DecodeString("", ""), 0, false) });
                    Log.Warning(LogEntry.Create(DecodeString("ºµ\"Lht{UXZU/h8>4\u0008\u000ER\ròþçûû\u0083ÞÞ\u0098Í£¬°û\u0084\u009B\u009F\u009AÞ", "IÊüâºÒâ¸wS") + fileItem.Path, System.Array.Empty<object>()), 713);
                    return ResultBase<ContainerResult>.Failure(new string[] { DecodeString("~qe\t+9\u0004\u0018\u001B\u001F\u0012ê«åñÉËË\u0095È±³¸¶¸Æ\u0099\u009BÛqop|?@_[Vb", "p\u0087Sëûuä\u001F") + fileItem.Path });
                }
            }
            uploadedAttachments = new System.Collections.Generic.List<DataAttachment>();
            using (OperationScope.Enter(null))
            {
                // Skipped items produce a modal message when the request cannot continue, and only
                // a notification when it can.
                if (request.Issues.Contains(UploadIssue.Skipped))
                {
                    if (!request.CanContinue)
                    {
                        UserInterface.ShowMessage(Localizer.GetText(DecodeString("", ""), 0, false), Localizer.GetText(DecodeString("¸w~|h\u000FnFZX\u000131<\u0005\u0003\u000B\u00111âòÝýñÁÙÜ", ""), 0, false));
                    }
                    else
                    {
                        Notification notification = Notification.Create(Localizer.GetText(DecodeString("", "³rOOý\u0096k¦é"), 0, false), ApplicationName, Notification.NotificationKind.Warning, NotificationPriority.Normal);
                        UserInterface.ShowNotification(notification);
                    }
                }
                if (request.Issues.Contains(UploadIssue.Unsupported))
                {
                    UserInterface.ShowMessage(Localizer.GetText(DecodeString("ëÇÎ¬¸ÿ\u009D\u00AD\u0094\u0082\u0086º`itklOCS}+%5", "Q\u0007\u009Bºu{Ô"), 0, false), Localizer.GetText(DecodeString("", "~elK7}\u0098J\u008F£"), 1, false));
                }
                // Lists the relative path of every file or folder item without a valid path, each
                // followed by a fixed separator, under a message that is given 150 as the path
                // length limit.
                if (request.Issues.Contains(UploadIssue.PathTooLong))
                {
                    System.Text.StringBuilder invalidPaths = new System.Text.StringBuilder();
                    foreach (UploadItem invalidItem in request.Items.Where((UploadItem candidate) => candidate.Kind == UploadItemKind.File || candidate.Kind == UploadItemKind.Folder))
                    {
                        if (!invalidItem.HasValidPath)
                        {
                            invalidPaths.Append(invalidItem.RelativePath + DecodeString("\u0083", "ô8/-SH"));
                        }
                    }
                    string title = Localizer.GetText(DecodeString("±\u0089qec6ZT_[I\u0016 $;;", "ó?\u008A7ä'\u0011à"), 0, false);
                    string messageFormat = DecodeString("", "3ßLPC");
                    int maxPathLength = 150;
                    UserInterface.ShowMessage(title, Localizer.GetText(messageFormat, 0, new string[] { maxPathLength.ToString() }) + DecodeString("¯¦", "lâ)-ã\u0086") + invalidPaths.ToString());
                }
                // The issues are reported before this check, so the user sees them even when the
                // request then fails here.
                if (!request.CanContinue)
                {
                    return ResultBase<ContainerResult>.Failure(new string[] { DecodeString("", "7\u0099ïD\u009A±^\u001B") });
                }
                // OrderByDescending on a bool puts top-level folders (true) first, and the stable
                // sort keeps the other items in order. Folders must come first so that a keep-both
                // rename of a folder rewrites its children's relative paths before those children
                // are added.
                foreach (UploadItem item in request.Items.OrderByDescending((UploadItem candidate) => !candidate.IsChild && candidate.Kind == UploadItemKind.Folder))
                {
                    if (item.IsSkipped)
                    {
                        continue;
                    }
                    ImportAction importAction;
                    // The action is looked up by the exact path, then by the path with one fixed
                    // substring replaced by another. If neither key exists, the request aborts
                    // with an exception naming the path and the first key in Actions.
                    if (request.Actions.ContainsKey(item.Path))
                    {
                        importAction = request.Actions[item.Path];
                    }
                    else
                    {
                        string alternativePath = item.Path.Replace(DecodeString("ª", ""), DecodeString("\u0099ñú", "0ùð¡Ê£KI"));
                        if (request.Actions.ContainsKey(alternativePath))
                        {
                            importAction = request.Actions[alternativePath];
                        }
                        else
                        {
                            throw new System.Exception(DecodeString("\u008B¥¬¾\u0085\u0085\u0099\u009Em~UqlVBGR6 ?9\u001A\u000C\u000F\u0007Zèû¯ûô×ØÛ×§ç¥°¥Ã\u008A", "") + item.Path + DecodeString("", "Âí[\u001D\u0001") + request.Actions.Keys.FirstOrDefault() + DecodeString("Y", "\u0015È?\u001C7ôuj´Qã\u009BÌ"));
                        }
                    }
                    // URL items and CreateEntry actions go through CreateEntryWithAttachment. A
                    // new-entry destination supplies its ParentId as the parent; otherwise the
                    // destination source itself is the parent.
                    if (item.Kind == UploadItemKind.Url || importAction == ImportAction.CreateEntry)
                    {
                        System.Guid parentId = item.Destination.IsNewEntry ? item.Destination.ParentId : item.Destination.SourceId;
                        ContainerResult entryResult = CreateEntryWithAttachment(item.DisplayName, item.Path, item.Destination.SourceType, parentId, item.Kind, item.Destination.IsNewEntry, request.DestinationFactory, item.Metadata);
                        if (entryResult.IsSuccessful())
                        {
                            // The selection is pushed to the new entry and then back to the
                            // previously current id, if there was one. The new entry thus enters
                            // history and navigation while the last pushed id stays the earlier
                            // one. Attachments[0] requires the successful result to carry at least
                            // one attachment. A failed entry marks the item skipped instead of
                            // failing the request.
                            System.Guid? previousId = Selection.Current();
                            uploadedAttachments.AddRange(entryResult.Data.Attachments);
                            Selection.Push(entryResult.Data.Attachments[0].SourceId);
                            Navigation.Visit(entryResult.Data.Attachments[0].SourceId);
                            if (previousId.HasValue)
                            {
                                Selection.Push(previousId.Value);
                                Navigation.Visit(previousId.Value);
                            }
                            View.UpdateView(true);
                        }
                        else
                        {
                            item.IsSkipped = true;
                        }
                    }
                    else
                    {
                        // Conflict handling applies only to top-level items going into an existing
                        // entry; children and new-entry destinations skip straight to validation.
                        if (!item.IsChild && !item.Destination.IsNewEntry && importAction != ImportAction.CreateEntry)
                        {
                            System.Guid existingId;
                            string existingPath = null;
                            Result<System.Collections.Generic.List<DataAttachment>> existingAttachments = GetDataAttachments(item.Destination.SourceId, item.Destination.SourceType, false);
                            if (existingAttachments.HasErrors())
                            {
                                return ResultBase<ContainerResult>.Failure(existingAttachments.Errors);
                            }
                            // An existing File or Folder attachment of the destination whose name
                            // matches the item's attachment name, ignoring case, counts as a
                            // conflict; SingleOrDefault throws if several match.
                            DataAttachment existingAttachment = existingAttachments.Item.SingleOrDefault((DataAttachment candidate) => (candidate.Type == AttachmentType.File || candidate.Type == AttachmentType.Folder) && candidate.Name.ToLower() == item.AttachmentName.ToLower());
                            if (existingAttachment is not null)
                            {
                                existingId = ((Entity)existingAttachment).Id;
                                existingPath = PathResolver.GetLocalPath(existingAttachment);
                            }
                            else
                            {
                                existingId = System.Guid.Empty;
                            }
                            // existingPath is set only when a clash was found, so a null or empty
                            // path means no conflict and the item is added as it is.
                            if (!string.IsNullOrEmpty(existingPath))
                            {
                                ConflictMode conflictMode = request.ConflictMode;
                                // Ask is resolved per item into one concrete mode, and any answer
                                // other than replace or keep both becomes Skip. The request's own
                                // ConflictMode is left unchanged, so the next conflict asks again.
                                if (conflictMode == ConflictMode.Ask)
                                {
                                    string title = Localizer.GetText(DecodeString("ÙÍÊÞÖ§é\u0088¼°\u0086¯\u0089\u0091ssMzrEFX[Kh\u0019=/\u000E\u000C", ""), 0, false);
                                    string message = Localizer.GetText(DecodeString("?ëèüøù\u008BêÚÖ¤\u008D·¿®\u0090¨\u009D\u0097gdfui\n\u007FWA4", "Ö\u009D5ÑHÃD/ ½r"), new string[] { item.DisplayName });
                                    string replaceOption = Localizer.GetText(DecodeString("", "ÁÍ\u0097¼\u0086ÄÕ."), 0, false);
                                    string skipOption = Localizer.GetText(DecodeString("_KH\\XYk\n:6\u0004-\u0017\u001F\u000EðÈý÷ÆËÇÖÈí\u0099¥·¯", ""), 0, false);
                                    string keepBothOption = Localizer.GetText(DecodeString("\t=:\u000E\u0006\u0017Y8ìàößÙÁÜÂþ«¥´µ\u0089\u0084\u009AÛ·anb[OSF", ""), 0, false);
                                    string selectedOption = UserInterface.Ask(title, message, new string[] { skipOption, keepBothOption, replaceOption });
                                    if (selectedOption == replaceOption)
                                    {
                                        conflictMode = ConflictMode.Replace;
                                    }
                                    else if (selectedOption == keepBothOption)
                                    {
                                        conflictMode = ConflictMode.KeepBoth;
                                    }
                                    else
                                    {
                                        conflictMode = ConflictMode.Skip;
                                    }
                                }
                                if (conflictMode == ConflictMode.Replace)
                                {
                                    // Replace removes the existing attachment before the new one
                                    // is added, and fails the whole request if the removal reports
                                    // errors.
                                    ContainerResult removeResult = RemoveAttachment(existingId, true);
                                    if (removeResult.HasErrors())
                                    {
                                        return ResultBase<ContainerResult>.Failure(removeResult.Errors);
                                    }
                                }
                                else if (conflictMode == ConflictMode.KeepBoth)
                                {
                                    // Keep both renames the item to the file name of a unique path
                                    // beside the existing one. For a folder, every child whose
                                    // relative path starts with the folder's relative path gets
                                    // the new name as its leading part. For example, "docs/a.txt"
                                    // under folder "docs" renamed to "U" becomes "U/a.txt".
                                    string uniqueName = System.IO.Path.GetFileName(PathHelper.GetUniquePath(existingPath));
                                    if (item.Kind == UploadItemKind.Folder)
                                    {
                                        foreach (UploadItem child in request.Items.Where((UploadItem nested) => nested.IsChild && nested.RelativePath.StartsWith(item.RelativePath)))
                                        {
                                            child.RelativePath = uniqueName + child.RelativePath.Substring(item.RelativePath.Length);
                                        }
                                    }
                                    item.RelativePath = uniqueName;
                                    item.DisplayName = uniqueName;
                                }
                                else
                                {
                                    // Skip marks the folder and all its children as skipped, so
                                    // the main loop passes over them when it reaches them.
                                    if (item.Kind == UploadItemKind.Folder)
                                    {
                                        foreach (UploadItem child in request.Items.Where((UploadItem nested) => nested.IsChild && nested.RelativePath.StartsWith(item.RelativePath)))
                                        {
                                            child.IsSkipped = true;
                                        }
                                    }
                                    item.IsSkipped = true;
                                    continue;
                                }
                            }
                        }
                        // Validation runs after any rename, so it sees the final relative path; a
                        // failed validation aborts the whole request.
                        if (!item.Validate(this, ValidationScope.Upload))
                        {
                            return ResultBase<ContainerResult>.Failure(new string[] { DecodeString("àÅÛµ\u00AD¡¿¥\u008D\u009C\u0082\u0094kmgsNF\u000FP\\-'7=", "ÍZR6") });
                        }
                        AttachmentType attachmentType;
                        // Children are given the nested types, and top-level items the plain File
                        // or Folder type.
                        if (item.Kind == UploadItemKind.File)
                        {
                            attachmentType = item.IsChild ? AttachmentType.NestedFile : AttachmentType.File;
                        }
                        else
                        {
                            attachmentType = item.IsChild ? AttachmentType.NestedFolder : AttachmentType.Folder;
                        }
                        // Each new attachment is placed one below the current minimum position, so
                        // it sorts ahead of the existing ones in position order; for example, a
                        // minimum of 3 gives 2.
                        double position = DataStore.GetMinPosition(CurrentBrain.Id, item.Destination.SourceId, item.Destination.SourceType).Item - 1d;
                        DataAttachment dataAttachment = new DataAttachment(CurrentBrain.Id, item.Destination.SourceId, item.Destination.SourceType, item.AttachmentName, item.RelativePath, item.Length, item.LastModified, attachmentType, position);
                        ContainerResult addResult;
                        if (item.Kind == UploadItemKind.File)
                        {
                            // File content is streamed from the original path, and the stream is
                            // closed before any move handling touches that file. Folders pass a
                            // null stream and only their path.
                            using (System.IO.FileStream stream = System.IO.File.OpenRead(item.Path))
                            {
                                addResult = DataStore.AddAttachment(CurrentBrain.Id, dataAttachment, true, importAction, stream, item.Path);
                            }
                            // For a successful Move, the stored copy takes over the original's
                            // creation, write and access times before the original is deleted. If
                            // deletion throws and the file remains, the user is told. The
                            // exception is logged in either case, and the add still counts as
                            // successful.
                            if (addResult.IsSuccessful() && importAction == ImportAction.Move)
                            {
                                string localPath = PathResolver.GetLocalPath(dataAttachment);
                                System.IO.File.SetCreationTime(localPath, System.IO.File.GetCreationTime(item.Path));
                                System.IO.File.SetLastWriteTime(localPath, System.IO.File.GetLastWriteTime(item.Path));
                                System.IO.File.SetLastAccessTime(localPath, System.IO.File.GetLastAccessTime(item.Path));
                                try
                                {
                                    System.IO.File.Delete(item.Path);
                                }
                                catch (System.Exception exc)
                                {
                                    if (System.IO.File.Exists(item.Path))
                                    {
                                        UserInterface.ShowMessage(Localizer.GetText(DecodeString("´\u008Arh|;KBX_QQ!\u0019=/\u000E\u000C", ""), 0, false), Localizer.GetText(DecodeString("", "Úå]º0£ç"), 0, false));
                                    }
                                    Log.Error(LogEntry.Create(string.Concat(DecodeString("", "%×ïè\u001C\u00938Ç4Æ"), item.Path, DecodeString("ðñ", "&\u00A0AÂ^ÌT&¤Ô^æ"), $"{exc}"), System.Array.Empty<object>()), 909);
                                }
                                // When a thought tree is shown, it is refreshed for this source
                                // after a moved file.
                                if (View != null && View.ThoughtTree != null)
                                {
                                    System.Collections.Generic.HashSet<System.Guid> changedSourceIds = new System.Collections.Generic.HashSet<System.Guid>();
                                    changedSourceIds.Add(dataAttachment.SourceId);
                                    View.ThoughtTree.Refresh(false, changedSourceIds);
                                }
                            }
                        }
                        else
                        {
                            addResult = DataStore.AddAttachment(CurrentBrain.Id, dataAttachment, true, importAction, null, item.Path);
                        }
                        if (addResult.IsSuccessful())
                        {
                            uploadedAttachments.AddRange(addResult.Data.Attachments);
                        }
                        else
                        {
                            // A failed add returns that result at once. Attachments added earlier
                            // in the loop are not rolled back here, and no change event is raised.
                            return addResult;
                        }
                    }
                }
                // Moved top-level folders are deleted recursively from their original location
                // only after all items have been processed, because their children were read from
                // there.
                foreach (UploadItem movedFolder in request.Items.Where((UploadItem candidate) => candidate.Kind == UploadItemKind.Folder && !candidate.IsChild && !candidate.IsSkipped && request.Actions[candidate.Path] == ImportAction.Move))
                {
                    System.IO.Directory.Delete(movedFolder.Path, true);
                }
            }
            // Refreshing and the change event happen only for non-empty requests. Whether to
            // refresh is decided by the first item's destination, and the refresh runs once per
            // distinct source id.
            if (request.Items.Any())
            {
                if (request.Items.First().Destination.IsNewEntry)
                {
                    foreach (System.Guid sourceId in uploadedAttachments.Select((DataAttachment uploaded) => uploaded.SourceId).Distinct())
                    {
                        RefreshThought(sourceId);
                    }
                }
                RaiseAttachmentsChanged(new AttachmentsChangedEventArgs() { ChangeType = AttachmentChangeType.Added, Attachments = uploadedAttachments });
            }
            // The static AttachmentsUploaded event fires for every request that reaches this
            // point, even an empty one.
            ClientLogicBase.AttachmentsUploaded?.Invoke(this, request);
            return ContainerResult.FromAttachments(uploadedAttachments);
        }
        /// <summary>
        /// Checks the thought's attachments and then asks DataStore to delete all of them. Each
        /// File or Folder attachment whose local path is an existing file has its read-only flag
        /// cleared and must pass an access check, and any failure stops the deletion. Linked files
        /// and folders are selected but not checked. A folder is checked only when its path is a
        /// file, because File.Exists is false for directories.
        /// </summary>
        public override OperationResult DeleteThoughtAttachments(System.Guid thoughtId)
        {
            using (OperationScope.Enter(null))
            {
                ContainerResult maybeSelectedAttachmentData = DataStore.GetSourceAttachments(CurrentBrain.Id, thoughtId, DataAttachment.SourceKind.Thought);

                if (maybeSelectedAttachmentData.HasErrors())
                {
                    return ResultBase<OperationResult>.Failure((System.Collections.Generic.List<string>)null);
                }
                foreach (DataAttachment toBeDeletedAttachment in maybeSelectedAttachmentData.Data.Attachments.Where((DataAttachment candidate) => candidate.Type == AttachmentType.File || candidate.Type == AttachmentType.LinkedFolder || candidate.Type == AttachmentType.Folder || candidate.Type == AttachmentType.LinkedFile).ToList())
                {
                    if (toBeDeletedAttachment.Type == AttachmentType.File || toBeDeletedAttachment.Type == AttachmentType.Folder)
                    {
                        string deletionPath = PathResolver.GetLocalPath(toBeDeletedAttachment);
                        if (System.IO.File.Exists(deletionPath))
                        {
                            System.IO.FileInfo deletionAttachment = new System.IO.FileInfo(deletionPath);
                            // Read-only is cleared before the access check, so the flag alone does
                            // not block deletion; the flag stays cleared even if the check then
                            // fails.
                            deletionAttachment.IsReadOnly = false;
                            if (CheckFileAccess(deletionPath, false, true) != FileAccessResult.Successful)
                            {
                                return ResultBase<OperationResult>.Failure((System.Collections.Generic.List<string>)null);
                            }
                        }
                    }
                }
                return DataStore.DeleteAttachments(CurrentBrain.Id, new System.Collections.Generic.List<System.Guid>() { thoughtId });
            }
        }
        /// <summary>
        /// Runs the same checks as DeleteThoughtAttachments for several thoughts. The first thought
        /// that cannot be read, or that has a file failing the check, aborts before anything is
        /// deleted. Otherwise all the thoughts are deleted in one DataStore call.
        /// </summary>
        public override OperationResult DeleteThoughtsAttachments(System.Collections.Generic.List<System.Guid> thoughtIds)
        {
            using (OperationScope.Enter(null))
            {
                foreach (System.Guid id in thoughtIds)
                {
                    ContainerResult maybeSelectedAttachmentData = DataStore.GetSourceAttachments(CurrentBrain.Id, id, DataAttachment.SourceKind.Thought);
                    if (maybeSelectedAttachmentData.HasErrors())
                    {
                        return ResultBase<OperationResult>.Failure((System.Collections.Generic.List<string>)null);
                    }
                    foreach (DataAttachment toBeDeletedAttachment in maybeSelectedAttachmentData.Data.Attachments.Where((DataAttachment candidate) => candidate.Type == AttachmentType.File || candidate.Type == AttachmentType.LinkedFolder || candidate.Type == AttachmentType.Folder || candidate.Type == AttachmentType.LinkedFile).ToList())
                    {
                        if (toBeDeletedAttachment.Type == AttachmentType.File || toBeDeletedAttachment.Type == AttachmentType.Folder)
                        {
                            string deletionPath = PathResolver.GetLocalPath(toBeDeletedAttachment);
                            if (System.IO.File.Exists(deletionPath))
                            {
                                System.IO.FileInfo deletionAttachment = new System.IO.FileInfo(deletionPath);
                                deletionAttachment.IsReadOnly = false;
                                if (CheckFileAccess(deletionPath, false, true) != FileAccessResult.Successful)
                                {
                                    return ResultBase<OperationResult>.Failure((System.Collections.Generic.List<string>)null);
                                }
                            }
                        }
                    }
                }
                return DataStore.DeleteAttachments(CurrentBrain.Id, thoughtIds);
            }
        }
        /// <summary>
        /// Finds, for the selected thought, the first attachment whose name starts with a fixed
        /// prefix and makes it the active attachment. When it differs by reference from the current
        /// one, or force is set, the previous one is noted as removed and the view's selection is
        /// refreshed. With no match, any current active attachment is cleared. The file of a
        /// removed entry is closed in the view. Because the comparison is by reference, a
        /// re-fetched record for the same attachment still counts as a change.
        /// </summary>
        protected override void UpdateActiveAttachment(bool force)
        {
            DataAttachment removedEntry = null, addedEntry = null;
            if (CurrentSelection.ThoughtId.HasValue)
            {
                ContainerResult maybeSource = DataStore.FindSourceAttachments(CurrentBrain.Id, CurrentSelection.ThoughtId.Value, DataAttachment.SourceKind.Thought);

                if (maybeSource.IsSuccessful())
                {
                    addedEntry = maybeSource.Data.Attachments.FirstOrDefault((DataAttachment candidate) => candidate.Name?.StartsWith(DecodeString("ãúÎÅÀÖÎ\u00A0¾ý", "Ã/¸èÂùÓ³_\n ")) ?? false);
                }
            }
            if (addedEntry is not null)
            {
                // The non-short-circuit | evaluates both operands, but the result equals ||: force
                // alone is enough to re-apply the same attachment.
                if (!ReferenceEquals(addedEntry, ActiveAttachment) | force)
                {
                    bool isFromConfig;
                    // When ActiveAttachment is null, the attachment reported by
                    // GetActiveDataAttachment is treated as the one being replaced, so its file is
                    // still closed below.
                    removedEntry = ActiveAttachment ?? GetActiveDataAttachment(false, out isFromConfig);
                    ActiveAttachment = addedEntry;
                    View.RefreshSelection(false);
                }
            }
            else if (ActiveAttachment is not null)
            {
                removedEntry = ActiveAttachment;
                ActiveAttachment = null;
                View.RefreshSelection(false);
            }
            if (removedEntry is not null)
            {
                View.CloseFile(PathResolver.GetLocalPath(removedEntry));
            }
        }
        protected override string GetThoughtCacheDirectory(System.Guid thoughtId)
        {
            return PathResolver.GetCacheDirectory(thoughtId);
        }
        //
        // Summary:
        //     Updates the current object with the container from the server that is identified
        //     by id. Asynchronously
        //
        // Parameters:
        //   containerId:
        //     The container id.
        //
        //   revision:
        //     Revision number.
        //
        //   cacheOptions:
        //     Cache options.
        //
        //   onElements:
        //     Element respond callback.
        //
        //   cancellation:
        //     Cancellation token source.
        //
        // Returns:
        //     Updates the current object with the container from the server that is identified
        //     by id.
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<ServerElement>> FetchContainerAsync(string containerId, int revision, CacheOptions cacheOptions, System.Action<System.Collections.Generic.List<ServerElement>> onElements, System.Threading.CancellationTokenSource cancellation)
        {
            // default(bool?) passes null for the final flag, and this client is passed as the
            // fetch context. Only the Elements of the fetch result are returned to the caller.
            var result = await ServerFetcher.FetchContainerAsync(containerId,
                revision, this, onElements, cancellation, cacheOptions, default(bool?));
            return result.Elements;
        }
        //
        // Summary:
        //     Updates the current object with the container from the server that is identified
        //     by id and one or more attachments from asynchronously
        //
        // Parameters:
        //   containerId:
        //     Container identifier.
        //
        //   revision:
        //     Revision.
        //
        //   attachmentIds:
        //     Identifiers of the attachments to fetch.
        //
        //   cacheOptions:
        //     Cache options.
        //
        //   onElements:
        //     Callback.
        //
        //   cancellation:
        //     Cancellation token source.
        //
        // Returns:
        //     Updates the current object with the container from the server that is identified
        //     by id and one or more attachments from.
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<ServerElement>> FetchAttachmentsAsync(string containerId, int revision, System.Collections.Generic.List<System.Guid> attachmentIds, CacheOptions cacheOptions, System.Action<System.Collections.Generic.List<ServerElement>> onElements, System.Threading.CancellationTokenSource cancellation)
        {
            // Unlike FetchContainerAsync, this passes the current brain's server info instead of
            // this client, so CurrentBrain must be set.
            var result = await ServerFetcher.FetchAttachmentsAsync(containerId, revision,
                CurrentBrain.ServerInfo, attachmentIds, onElements, cancellation,
                cacheOptions, default(bool?));
            return result.Elements;
        }

        /// <summary>
        /// A static readonly logger shared by every instance of the class; its name is built by the
        /// static DecodeString when the class is initialized.
        /// </summary>
        protected static readonly ILogger Log = LogManager.GetLogger(DecodeString("\t\u000C\u000E0\u000Báîà»ßÏÃÔÖËè\u0089±¨\u0089\u009D\u009F\u0087¼tl}uaF^C[=8", ""));
    }
}
