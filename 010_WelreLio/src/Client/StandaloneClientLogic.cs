/*
 * Manages a locally stored brain's attachments: it opens a brain session, then lists, creates,
 * removes and imports attachments through AttachmentRepository, using Ui for prompts and messages.
 * Imports start in ImportAttachments, which checks the brain's single-attachment rule and builds
 * an ImportRequest. Import then checks that files can be read, reports the request's warnings,
 * resolves name clashes, and writes every item inside one change batch. Afterwards it refreshes
 * the affected thoughts and raises the change events. The link path of Import uses the History and
 * VisitedThoughts objects that Initialize creates, so Initialize has to run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Client.Importing;
using WelreLio.Client.Navigation;
using WelreLio.Client.Plugins;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Files;
using WelreLio.Core.Licensing;
using WelreLio.Core.Results;
using WelreLio.Core.Sync;
using WelreLio.Search;

namespace WelreLio.Client;

public class StandaloneClientLogic : ClientLogicBase
{
    public StandaloneClientLogic(UserInterface userInterface, ClientSettings settings, IClientLogic clientLogic, ISyncDataStore syncDataStore, BrainFileManager fileManager, BrainStore brainStore, ThoughtNavigator navigator, PluginHost pluginHost, ThoughtIndex thoughtIndex, LicenseManager licenseManager, UndoManager undoManager, IFileSystemEventProcessor fileSystemEventProcessor, IBrainFilePathResolverFactory pathResolverFactory, ISearcher searcher, IActivationPreventer activationPreventer)
        : base(userInterface, settings, clientLogic, syncDataStore, fileManager, brainStore, navigator, pluginHost, thoughtIndex, licenseManager, undoManager, fileSystemEventProcessor, pathResolverFactory, searcher, activationPreventer)
    {
    }

    protected override void Initialize(BrainInfo brain, string brainsFolder = null, bool isNew = false)
    {
        // History and the visited tracker are replaced before ResetState runs, and BrainsFolder is
        // set before it, so the reset and every later call see the new brain's objects and not the
        // previous brain's.
        History = new ThoughtHistory();
        VisitedThoughts = new VisitedThoughtTracker(this);
        BrainsFolder = brainsFolder;
        ResetState();
        Log.Info(LogEntry.Create(Unscramble("", ""), new object[] { ApplicationName, brain.Id, ClientVersion }), 41);
        Session = BrainSession.Create(brain);
        // An owner is set only when the brain is shared and actually carries an owner; a private
        // brain keeps whatever ResetState left.
        if (brain.Settings.IsShared && brain.Owner != null)
        {
            SetOwner(brain.Owner);
        }
        // The observer is told last, so listeners see the session, owner and history already in
        // place; a missing observer is allowed.
        Observer?.BrainOpened(this, isNew);
    }

    /// <summary>
    /// Returns the attachments whose Location starts with the given prefix but is not equal to it,
    /// i.e. those stored below that location. They are sorted by Position, then Name. A failed
    /// lookup gives an empty list rather than an error. Example: with location "A", "A/x" and "A/y"
    /// are kept and "A" itself is dropped.
    /// </summary>
    public List<Attachment> GetAttachmentsUnder(Guid thoughtId, Attachment.SourceKind ownerType, string location)
    {
        var result = AttachmentRepository.GetAttachments(CurrentBrainId, thoughtId, ownerType);
        if (result.Failed())
        {
            return new List<Attachment>();
        }
        return result.Data.Attachments
            .OrderBy(a => a.Position)
            .ThenBy(a => a.Name)
            .ToList()
            .Where(a => a.Location.StartsWith(location) && a.Location != location)
            .ToList();
    }

    public override OperationResult CreateAttachment(Guid thoughtId, Attachment.SourceKind ownerType, string name, bool isFolder, NewAttachmentType type)
    {
        // Only document attachments can be created here; any other NewAttachmentType throws, with
        // the type appended to the message.
        if (type != NewAttachmentType.Document)
        {
            throw new Exception(Unscramble("", "C?\u0093Ä/Z\u001Dê") + $"{type}");
        }
        // The name is made unique among the owner's attachments before the repository creates it.
        name = GetUniqueName(thoughtId, ownerType, name, Unscramble("", ""));
        return AttachmentRepository.CreateAttachment(Brain.Id, thoughtId, ownerType, name, type);
    }

    protected override void GetAttachmentFolder(Guid thoughtId, string fileName, out string folderPath, out string relativePath)
    {
        // folderPath is the absolute attachments directory under BrainsFolder; relativePath is
        // built from the same two folder names plus fileName, joined by fixed string pieces.
        folderPath = Path.Combine(BrainsFolder, BrainFolders.DataFolder, BrainFolders.AttachmentsFolder);
        relativePath = Unscramble("ì", "jS·O~#%\u0015Í\u00ADÚ\u001F") + BrainFolders.DataFolder + Unscramble("\u0099", "îÍ&ÓªêOà") + BrainFolders.AttachmentsFolder + Unscramble("|", "ÐÁ¡\u001F'^") + fileName;
    }

    /// <summary>
    /// Opening an attachment needs no extra bookkeeping in this client, so the override does
    /// nothing.
    /// </summary>
    public override void OnAttachmentOpened(Guid attachmentId, Attachment.SourceKind ownerType)
    {
    }

    protected override void RemoveBrainAttachment(string location)
    {
        // Brain-level attachments are stored with the brain's own id as the owner id.
        var result = AttachmentRepository.GetAttachments(Brain.Id, Brain.Id, Attachment.SourceKind.Brain);
        if (result.Succeeded())
        {
            // Every brain attachment whose Location equals location exactly (ordinal,
            // case-sensitive) is deleted; if the lookup fails, nothing is removed.
            foreach (Attachment attachment in result.Data.Attachments.Where(a => a.Location == location))
            {
                DeleteAttachment(attachment.Id, true);
            }
        }
    }

    protected override void RemoveAttachmentByLocation(ThoughtResult thought, string location, Attachment.SourceKind ownerType)
    {
        var result = AttachmentRepository.GetAttachmentsForOwner(CurrentBrainId, thought.Data.ThoughtId.Value, ownerType);
        if (!result.Succeeded())
        {
            return;
        }
        // The loop walks a list copied before any delete runs. The Location match ignores case,
        // and only the first match is deleted before returning.
        foreach (Attachment attachment in result.Data.Attachments.ToList())
        {
            if (attachment.Location.Equals(location, StringComparison.InvariantCultureIgnoreCase))
            {
                DeleteAttachment(attachment.Id, true);
                return;
            }
        }
    }

    public override AttachmentsResult ImportAttachments(string sourceFolder, ThoughtTarget target, Dictionary<string, ImportMode> modes, ConflictResolution conflictResolution, bool isDrop, params string[] paths)
    {
        // When the brain allows just one attachment per thought, a target that already has one
        // blocks the import before any request is built.
        if (!Brain.Settings.AllowsMultipleAttachments && GetThoughtAttachments(target.BrainId, target.ThoughtId, false).Item.Any())
        {
            Ui.ShowImportBlocked(ImportBlockReason.ThoughtHasAttachment);
            return AttachmentsResult.Fail(Unscramble("Nfzx\u0004JFM!$&89\r\u001E\u0002X\u001Eôè´ÿËÚÑÕÒ\u00A0¨", "õOPr.Rù2±u°\u001E\u0006Ì"));
        }
        var pathList = new List<string>();
        pathList = paths.ToList();
        // A non-null sourceFolder marks the import as coming from a folder; otherwise the paths
        // are treated as separate files.
        ImportSource.Origin origin = sourceFolder != null ? ImportSource.Origin.Folder : ImportSource.Origin.Files;
        // The destination is passed as a factory, so every item resolves to the target brain and
        // thought.
        return Import(new ImportRequest(pathList, modes, conflictResolution, ImportOptions, Ui, () => new ThoughtDestination(target.BrainId, target.ThoughtId), origin, sourceFolder, isDrop));
    }

    protected override AttachmentsResult Import(ImportRequest request)
    {
        List<Attachment> imported;
        BrainSettings settings = Brain.Settings;
        // In single-attachment mode the only file or folder import allowed is a request of exactly
        // one item aimed at the brain itself; any other request containing a file or folder is
        // refused.
        if (!settings.AllowsMultipleAttachments)
        {
            if (!(request.Items.Count == 1 && request.Items.Single().Destination.OwnerType == Attachment.SourceKind.Brain))
            {
                if (request.Items.Any(i => i.Kind == ImportItemKind.File || i.Kind == ImportItemKind.Folder))
                {
                    Ui.ShowImportBlocked(ImportBlockReason.FilesNotAllowed);
                    return AttachmentsResult.Fail(Unscramble("", "kÓýüol©j\u008B¢¦TÍ\\"));
                }
            }
        }

        // Each file with a valid path is opened for reading and closed at once. An IOException
        // stops the whole import before anything is written, so a locked file cannot leave a
        // partial import behind.
        foreach (ImportItem item in request.Items.Where(i => i.Kind == ImportItemKind.File))
        {
            try
            {
                if (item.IsPathValid)
                {
                    File.OpenRead(item.FullPath).Dispose();
                }
            }
            catch (IOException)
            {
                Ui.ShowMessage(Localization.GetText(Unscramble("\u0004:=9/J.\0\u000BïõÏöÿÆÙÂÑÑ¡\u008B½·\u0087", "\u0004,!ï£_ï"), 0, false), Localization.GetText(Unscramble("", "»ÉrúF\u0004]\u0098"), 1, false), new[] { Localization.GetText(Unscramble("UkQX\\To\u0007\u0004", ""), 0, false) });
                Log.Error(LogEntry.Create(Unscramble("", "©\u0087«mb[\u00A0Æêz¸¨\rÁ") + item.FullPath, Array.Empty<object>()), 173);
                return AttachmentsResult.Fail(Unscramble("HG/SeGNBM)( u+\u000B\u0003\u001D\u001D_òÿíòÌÎ\u0090ÃÑå¾¶»\u0085È\u0089\u0084\u0092h,", "v\u0008\u009Fâ32") + item.FullPath);
            }
        }

        imported = new List<Attachment>();
        // All writes below happen inside one change batch, which ends when the using block exits,
        // including on the early returns.
        using (ChangeBatch.Start(null))
        {
            // With unsupported items, a blocking message is shown when nothing importable is left;
            // otherwise a non-blocking warning notification is shown and the import goes on.
            if (request.Warnings.Contains(ImportWarning.UnsupportedItems))
            {
                if (!request.HasItems)
                {
                    Ui.ShowMessage(Localization.GetText(Unscramble("", "Cp±Ir\u0003õ@"), 0, false), Localization.GetText(Unscramble("÷Ë²¨¼û\u009A\u008A\u0086\u0094½xdkpxFN|YG\n(:<\u0016\u0001", "\u009A:êò\u0011QÖU\u001B;¶©'E"), 0, false));
                }
                else
                {
                    Notification notification = Notification.Create(Localization.GetText(Unscramble("", "\u0019ÏV\u0015l"), 0, false), ApplicationName, Notification.Style.Warning, NotificationPriority.Normal);
                    Ui.ShowNotification(notification);
                }
            }
            if (request.Warnings.Contains(ImportWarning.AccessDenied))
            {
                Ui.ShowMessage(Localization.GetText(Unscramble("êÄÏ«¹ü\u009C\u0092\u0095\u0081\u0087½ghwjSN@Rz*&4", ""), 0, false), Localization.GetText(Unscramble("", "wíåÄ"), 1, false));
            }
            // For a too-long path, the relative paths of every invalid file or folder are
            // collected and appended after the message, with 150 passed as its format argument.
            if (request.Warnings.Contains(ImportWarning.PathTooLong))
            {
                var invalidPaths = new StringBuilder();
                foreach (ImportItem item in request.Items.Where(i => i.Kind == ImportItemKind.File || i.Kind == ImportItemKind.Folder))
                {
                    if (!item.IsPathValid)
                    {
                        invalidPaths.Append(item.RelativePath + Unscramble("û", "oîþ\u0094Rbý"));
                    }
                }
                Ui.ShowMessage(Localization.GetText(Unscramble("", "Ed\u0005®² \u0011©bI"), 0, false), Localization.GetText(Unscramble("", "Ó¢he"), 0, new[] { 150.ToString() }) + Unscramble("²µ", "") + invalidPaths.ToString());
            }
            // The warnings above are shown first; a request with no usable items then fails here.
            if (!request.HasItems)
            {
                return AttachmentsResult.Fail(Unscramble("", "6©!ë¾Â\\\u000F\u0001w]Ö"));
            }

            // Sorting on a bool in descending order puts top-level folders first. Their Keep Both
            // renaming or Skip choice can then rewrite or mark their nested items before those are
            // reached. Example: folder "Docs" renamed before its child "Docs/a.txt" is processed.
            foreach (ImportItem item in request.Items.OrderByDescending(i => !i.IsNested && i.Kind == ImportItemKind.Folder))
            {
                if (item.Skipped)
                {
                    continue;
                }
                // Link-kind items bypass the Modes lookup; every other item's FullPath must be a
                // key in request.Modes, or the indexer throws.
                if (item.Kind == ImportItemKind.Link || request.Modes[item.FullPath] == ImportMode.Link)
                {
                    // When the destination creates a new thought, the link hangs under the parent
                    // thought; otherwise it goes on the owner directly.
                    Guid parentId = item.Destination.CreatesThought ? item.Destination.ParentThoughtId : item.Destination.OwnerId;
                    AttachmentsResult linkResult = AddLinkAttachment(item.DisplayName, item.FullPath, item.Destination.OwnerType, parentId, item.Kind, item.Destination.CreatesThought, request.Origin, item.LinkTarget);
                    if (linkResult.Succeeded())
                    {
                        // The new attachment's owner is added to history and visited first. The
                        // thought that was current is then added again after it.
                        Guid? previous = History.GetCurrent();
                        imported.AddRange(linkResult.Data.Attachments);
                        History.Add(linkResult.Data.Attachments[0].SourceId);
                        VisitedThoughts.Visit(linkResult.Data.Attachments[0].SourceId);
                        if (previous.HasValue)
                        {
                            History.Add(previous.Value);
                            VisitedThoughts.Visit(previous.Value);
                        }
                        Observer.Refresh(true);
                    }
                    else
                    {
                        // A failed link does not end the import; the item is only marked skipped.
                        item.Skipped = true;
                    }
                }
                else
                {
                    AttachmentType type;
                    double position;
                    Attachment attachment;
                    AttachmentsResult result;
                    // Name clashes are checked only for top-level items added to an existing
                    // owner; nested items and items that create thoughts are never compared.
                    if (!item.IsNested && !item.Destination.CreatesThought && request.Modes[item.FullPath] != ImportMode.Link)
                    {
                        Guid existingId;
                        string existingLocation = null;
                        var existing = AttachmentRepository.GetAttachments(Brain.Id, item.Destination.OwnerId, item.Destination.OwnerType);
                        if (existing.Failed())
                        {
                            return AttachmentsResult.Fail(existing.Errors);
                        }
                        // Only file and folder attachments count as a clash, and names are
                        // compared case-insensitively.
                        Attachment match = existing.Data.Attachments.SingleOrDefault(a => (a.Type == AttachmentType.File || a.Type == AttachmentType.Folder) && a.Name.ToLower() == item.Name.ToLower());
                        if (match != null)
                        {
                            existingId = match.Id;
                            existingLocation = match.Location;
                        }
                        else
                        {
                            existingId = Guid.Empty;
                        }
                        // A match with an empty location is not treated as a clash.
                        if (!string.IsNullOrEmpty(existingLocation))
                        {
                            ConflictResolution resolution = request.ConflictResolution;
                            // Ask turns into one of three choices; any answer other than Replace
                            // or Keep Both, such as a dismissed dialog, counts as Skip.
                            if (resolution == ConflictResolution.Ask)
                            {
                                string title = Localization.GetText(Unscramble(":ìíÿõÆ\u0086éßÑ¡\u008Eª°\u0093\u0093\u00AD\u009A\u0092bg{zT\tz\\H//", "§ü3¦i$B"), 0, false);
                                string message = Localization.GetText(Unscramble("áÅÒÖ®¯á\u0090´\u0088\u008E·\u0081h{{UrJM^P#3`\u00019\u001B\u001E", "âO\u0083ïÜMÍô\u008E"), new[] { item.DisplayName });
                                string replaceText = Localization.GetText(Unscramble("", "\u00A0¦Ë\u0098dü"), 0, false);
                                string skipText = Localization.GetText(Unscramble("\u0083§´°\u008C\u008Dß¾ikkPdJYE{P(+82\u0001\u001D^$\nêü", "ëÜ×'¥è\u0091ß¡\u0013:"), 0, false);
                                string keepBothText = Localization.GetText(Unscramble("BduwMN\u001EqW))\u0016\"\u0008\u001B\u001B5\u0012êíþðÃÓ\u0080þÙ¦º\u0093·«\u008E", "iþUH6ZÑw\u0093"), 0, false);
                                string choice = Ui.AskChoice(title, message, new[] { skipText, keepBothText, replaceText });
                                if (choice == replaceText)
                                {
                                    resolution = ConflictResolution.Replace;
                                }
                                else if (choice == keepBothText)
                                {
                                    resolution = ConflictResolution.KeepBoth;
                                }
                                else
                                {
                                    resolution = ConflictResolution.Skip;
                                }
                            }
                            if (resolution == ConflictResolution.Replace)
                            {
                                // Replace deletes the existing attachment before adding the new
                                // one; if the delete fails, the import ends with its errors.
                                AttachmentsResult deleteResult = DeleteAttachment(existingId, true);
                                if (deleteResult.Failed())
                                {
                                    return AttachmentsResult.Fail(deleteResult.Errors);
                                }
                            }
                            else if (resolution == ConflictResolution.KeepBoth)
                            {
                                // Keep Both takes the file name of a unique path derived from the
                                // existing location. For a folder it rewrites each nested item's
                                // path prefix: with item path "Docs" and new name "N",
                                // "Docs/a.txt" becomes "N/a.txt" through Substring(4).
                                string newName = Path.GetFileName(PathUtility.GetUniquePath(existingLocation));
                                if (item.Kind == ImportItemKind.Folder)
                                {
                                    foreach (ImportItem child in request.Items.Where(i => i.IsNested && i.RelativePath.StartsWith(item.RelativePath)))
                                    {
                                        child.RelativePath = newName + child.RelativePath.Substring(item.RelativePath.Length);
                                    }
                                }
                                item.RelativePath = newName;
                                item.DisplayName = newName;
                            }
                            else
                            {
                                // Skip also skips every nested item under the folder, so none of
                                // its contents are added later.
                                if (item.Kind == ImportItemKind.Folder)
                                {
                                    foreach (ImportItem child in request.Items.Where(i => i.IsNested && i.RelativePath.StartsWith(item.RelativePath)))
                                    {
                                        child.Skipped = true;
                                    }
                                }
                                item.Skipped = true;
                                continue;
                            }
                        }
                    }
                    // A missing permission ends the import at this item; items already added in
                    // this loop are not rolled back here.
                    if (!item.CheckPermission(this, Permissions.AddAttachment))
                    {
                        return AttachmentsResult.Fail(Unscramble("", "Â¢#á>öo?(\u009A\u0005"));
                    }
                    if (item.Kind == ImportItemKind.File)
                    {
                        type = item.IsNested ? AttachmentType.NestedFile : AttachmentType.File;
                    }
                    else
                    {
                        type = item.IsNested ? AttachmentType.NestedFolder : AttachmentType.Folder;
                    }
                    // The new attachment gets a position one below the owner's current minimum, so
                    // it sorts ahead of the others: a minimum of 3 gives 2.
                    position = AttachmentRepository.GetMinPosition(Brain.Id, item.Destination.OwnerId, item.Destination.OwnerType).Item - 1d;
                    attachment = new Attachment(Brain.Id, item.Destination.OwnerId, item.Destination.OwnerType, item.Name, item.RelativePath, item.Size, new DateTime?(item.ModifiedTime), type, position);
                    if (item.Kind == ImportItemKind.File)
                    {
                        // The file content is streamed into the repository, and the stream is
                        // closed before any move-delete.
                        using (FileStream stream = File.OpenRead(item.FullPath))
                        {
                            result = AttachmentRepository.AddAttachment(Brain.Id, attachment, true, request.Modes[item.FullPath], stream, item.FullPath);
                        }
                        // In Move mode the source file is deleted only after a successful add; if
                        // that delete fails, it is only logged and the attachment is kept.
                        if (result.Succeeded() && request.Modes[item.FullPath] == ImportMode.Move)
                        {
                            try
                            {
                                File.Delete(item.FullPath);
                            }
                            catch (Exception ex)
                            {
                                Log.Error(LogEntry.Create(Unscramble("¡\u0095fra}|RHP\u001B'132.\u0011\u0005\u001C\u0014¡ÿçÿñÁ\u008BÖÜ¬¢º¼²\u0084Ê", "^!ýw\u0016ï¦") + item.FullPath + Unscramble("¥\u0086", "êßÛørÃ") + $"{ex}", Array.Empty<object>()), 345);
                            }
                        }
                    }
                    else
                    {
                        // Folders are added without a content stream.
                        result = AttachmentRepository.AddAttachment(Brain.Id, attachment, true, request.Modes[item.FullPath], null, item.FullPath);
                    }
                    if (result.Succeeded())
                    {
                        imported.AddRange(result.Data.Attachments);
                    }
                    else
                    {
                        // The first failed add is returned as it is, and the items after it are
                        // not processed.
                        return result;
                    }
                }
            }

            // Source folders in Move mode are deleted recursively only after the loop, and only if
            // they are top-level and not skipped.
            foreach (ImportItem folder in request.Items.Where(i => i.Kind == ImportItemKind.Folder && !i.IsNested && !i.Skipped && request.Modes[i.FullPath] == ImportMode.Move))
            {
                Directory.Delete(folder.FullPath, true);
            }
        }

        if (request.Items.Any())
        {
            // Whether thoughts were created is judged from the first item alone. Each distinct
            // owning thought of the added attachments is then refreshed once.
            if (request.Items.First().Destination.CreatesThought)
            {
                foreach (Guid thoughtId in imported.Select(a => a.SourceId).Distinct())
                {
                    RefreshThought(thoughtId);
                }
            }
            // The change event is raised whenever the request had items, even if nothing was
            // added.
            RaiseAttachmentsChanged(new AttachmentsChangedEventArgs { Change = AttachmentChange.Added, Attachments = imported });
        }
        // The static completion event fires for every import that reaches this point.
        ClientLogicBase.ImportCompleted?.Invoke(this, request);
        return AttachmentsResult.Success(imported);
    }

    /// <summary>
    /// Reversible character mask: the seed is the sum of the key's first four characters, wrapped
    /// to char. Each character is XORed with (seed + 7i) % 255, a value from 0 to 254. Example:
    /// seed 300 gives masks 45, 52 and 59 for the first three characters. Running it again with the
    /// same key restores the input.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }
        return new string(chars);
    }

    public override OperationResult RemoveAttachment(Guid attachmentId)
    {
        // A single id is wrapped in a list so both removal overloads share the repository's batch
        // delete.
        return AttachmentRepository.DeleteAttachments(Brain.Id, new List<Guid> { attachmentId });
    }

    public override OperationResult RemoveAttachments(List<Guid> attachmentIds)
    {
        return AttachmentRepository.DeleteAttachments(Brain.Id, attachmentIds);
    }

    protected override string GetLocationForName(string name)
    {
        // Returns null when no attachment has that name.
        return FindAttachment(name)?.Location;
    }

    public override string GetDefaultAttachmentLocation(bool create = false)
    {
        bool created;
        // The created flag is discarded; callers get only the location, or null.
        return GetDefaultAttachment(create, out created)?.Location;
    }

    protected override void UpdateTemplateAttachment(bool force)
    {
        Attachment found = null;
        // With no template thought set, found stays null, which clears any cached template
        // attachment below.
        if (Preferences.TemplateThoughtId.HasValue)
        {
            var result = AttachmentRepository.GetAttachmentsForOwner(Brain.Id, Preferences.TemplateThoughtId.Value, Attachment.SourceKind.Thought);
            if (result.Succeeded())
            {
                // The template is the single attachment on the template thought whose name starts
                // with a fixed prefix.
                found = result.Data.Attachments.SingleOrDefault(a => a.Name.StartsWith(Unscramble("", "\u009Cs+\t¼\u0007W")));
            }
        }
        if (found != null)
        {
            // The cached template is replaced when a different instance is found or when force is
            // set. The non-short-circuit | evaluates both operands.
            if (!ReferenceEquals(found, TemplateAttachment) | force)
            {
                TemplateAttachment = found;
                return;
            }
        }
        else if (TemplateAttachment != null)
        {
            TemplateAttachment = null;
        }
    }

    protected override string GetThoughtAttachmentLocation(Guid thoughtId)
    {
        // Returns the main attachment's location, or null when the thought has none.
        return GetMainAttachment(thoughtId)?.Location;
    }

    public AttachmentsResult AddUrlAttachment(string url, Guid thoughtId)
    {
        // Forwards to the three-argument overload with true as the last argument.
        return AddUrlAttachment(url, thoughtId, true);
    }

    /// <summary>
    /// One logger is shared by all instances and created when the type initializes.
    /// </summary>
    protected static readonly ILogger Log = LogManager.GetLogger(Unscramble("Pcw[RFG[\u0012\0&8=1\u0012C\"\u000EîêñùÜ×ÍÚÔ\u0082§¡¢¸\u009C\u009F", "·¯à»\nl¥\u0015²(f\u000Cu¢*ì"));
}
