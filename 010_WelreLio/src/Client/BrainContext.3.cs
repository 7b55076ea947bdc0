using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CalsaVia;
using WelreLio.Client.Connectors;
using WelreLio.Core;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Messaging;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    /// <summary>
    /// Brain Context is a container to store and manage brain data. It encompasses the data and business logic core library in order to render and interact with a given brain. Other non-persistent data required for Plex function is also stored in this context. You can openmany contexts at once (ie open many brains at once). Every plex should only have a single context, (have a look at PlexContext for this and the context of the plex). This context interacts with the core library via Connectors @see BrainLogicConnector
    /// </summary>
    public partial class BrainContext
    {
        /// <summary>Move all the given attachments into this brain from outside of this brain</summary>
        /// <param name="attachments">The list of attachments to move</param>
        /// <param name="operation">Whether this operation should move or copy the files</param>
        public GenericResponse<int> MoveAttachmentsIntoBrain(List<Attachment> attachments, InOutBrainOperation operation, Action<int> updateProgress)
        {
            var response = new GenericResponse<int>();
            var attachmentIds = new List<Guid>();

            Dictionary<Guid, string> newAttachmentFileNames = new Dictionary<Guid, string>();
            Dictionary<Guid, string> originalExternalPaths = new Dictionary<Guid, string>();

            foreach (var att in attachments)
            {
                var isVerified = true;
                // A missing source is recorded as an error and the attachment is skipped. The loop
                // still goes on, so the other attachments are checked too.
                if (!File.Exists(att.Location) && !Directory.Exists(att.Location))
                {
                    response.Errors.AddRange(GenericResponse<int>.CreateError(Localization.GetText("Error.FileNotFound")).Errors);
                    isVerified = false;
                }

                if (operation == InOutBrainOperation.Move)
                {
                    // Get source file path
                    string oldPath = BrainGraph.BrainFilePathResolver.ResolveFullAttachmentLocation(att);
                    
                    // In a move the original must be removable afterwards. If the check fails,
                    // CreateError adds a generic error and this attachment is skipped.
                    if (CheckPathMoveOrDeleteState(oldPath, true, false) != MoveOrDeleteState.Ok)
                    {
                        response.Errors.AddRange(GenericResponse<int>.CreateError().Errors);
                        isVerified = false;
                    }
                }

                // make sure path is correct & length doesn't exceed max file name length
                string originalExternalPath = att.Location;
                if (!VerifyAttachmentNameLength(att.Type, originalExternalPath, out string error))
                {
                    response.Errors.Add(error);
                    isVerified = false;
                }

                // generate a new file name (and verify that it doesn't interfere with another attachments)
                string newAttachmentFileName = "";
                if (att.Type == AttachmentType.Folder)
                {
                    newAttachmentFileName = Path.GetFileName(originalExternalPath);
                }
                else
                    newAttachmentFileName = new DirectoryInfo(originalExternalPath).Name;

                // are there any duplicates within the same file/folder names within the same source
                var duplicateAttachment = GetAttachments(att.SourceId, att.SourceType, false, false).Item
                    .SingleOrDefault(a =>
                        (a.Type == AttachmentType.File || a.Type == AttachmentType.LinkedFile) &&
                        a.Name.ToLower() == att.Name.ToLower());
                if (duplicateAttachment != default)
                {
                    // The new name is taken from the existing duplicate's local path, so it does
                    // not clash with the file already inside welrelio.
                    newAttachmentFileName = Path.GetFileName(FileManager.GetNewPathIfDuplicateNameExists(duplicateAttachment.LocalFilePath));
                }

                // Attachments that failed verification are left out, but the verified ones are
                // still moved. The response can therefore carry errors even though some files were
                // moved.
                if (isVerified)
                {
                    attachmentIds.Add(att.Id);
                    newAttachmentFileNames.Add(att.Id, newAttachmentFileName);
                    originalExternalPaths.Add(att.Id, originalExternalPath);
                }
            }

            // File-system events are paused while the core moves files, so the watcher does not
            // react to changes the move itself makes.
            using (fileSystemEventProcessor.GetPauseHandle())
            {
                var moveAttachmentResponse = BrainLogicConnector.MoveAttachmentsIntoBrain(BrainId, attachmentIds, newAttachmentFileNames, originalExternalPaths, operation, updateProgress);

                if (moveAttachmentResponse.HasErrors())
                {
                    // Only the first core error is passed on, wrapped in the unexpected-error
                    // text.
                    response.Errors.AddRange(GenericResponse<int>.CreateError(string.Format(Localization.GetText("Error.UnexpectedError"), moveAttachmentResponse.Errors[0])).Errors);
                }
            }

            return response;
        }

        /// <summary>
        /// verifies file/folder names to make sure they are the right length (150 chars max)
        /// </summary>
        private bool VerifyAttachmentNameLength(AttachmentType attachmentType, string originalExternalPath, out string error)
        {
            if (attachmentType == AttachmentType.Folder)
            {
                // make sure all files/folders are within the correct length
                const int MAX_FILE_FOLDER_NAMES = 10;
                const int MAX_LENGTH = 150;

                var folderName = new DirectoryInfo(originalExternalPath).Name;
                // diffPathToName is the length of the parent part of the path. Subtracting it
                // measures each name relative to the parent of the root folder. Example: for
                // "C:\a\Docs", 5 characters are removed, so "C:\a\Docs\x.txt" counts as 9.
                var diffPathToName = originalExternalPath.Length - folderName.Length;

                var names = new List<string>();
                var longNames = new List<string>();

                // BFS
                names.Add(originalExternalPath);
                // Breadth-first walk over the folder tree. A folder whose own relative path is
                // already too long is reported without being opened, because everything below it
                // is too long as well.
                while (names.Count > 0)
                {
                    var n = names.ElementAt(0);
                    names.Remove(n);

                    if (n.Length - diffPathToName > MAX_LENGTH)
                    {
                        longNames.Add(n);
                    }
                    else if (Directory.Exists(n))
                    {
                        foreach (var file in Directory.GetFiles(n))
                        {
                            if (file.Length - diffPathToName > MAX_LENGTH)
                            {
                                longNames.Add(file);
                                // Collection stops after MAX_FILE_FOLDER_NAMES + 1 long names,
                                // which keeps the error message short and avoids walking huge
                                // trees.
                                if (longNames.Count > MAX_FILE_FOLDER_NAMES)
                                    break;
                            }
                        }
                        foreach (var dir in Directory.GetDirectories(n))
                        {
                            names.Add(dir);
                        }
                    }

                    if (longNames.Count > MAX_FILE_FOLDER_NAMES)
                        break;
                }

                if (longNames.Count > 0)
                {
                    var nameBuilder = new StringBuilder();

                    foreach (var name in longNames)
                    {
                        // only show the relative paths of the files from the target root folder, not the full path as this won't be so useful to the user
                        nameBuilder.Append(name.Substring(diffPathToName) + "\n");
                    }

                    error = $"{Localization.GetText("Error.FileFolderNamesExceedMax", 0, MAX_LENGTH.ToString())}\n\n{nameBuilder.ToString()}";
                    return false;
                }
            }
            else
            {
                var fileName = Path.GetFileName(originalExternalPath);
                // For files only the name itself is limited to 150 characters. The directory part
                // is not counted.
                if (fileName.Length > 150)
                {
                    error = $"{Localization.GetText("Error.FileFolderNamesExceedMax", 0, 150.ToString())}\n\n{fileName}";
                    return false;
                }
            }

            error = null;
            return true;
        }

        /// <summary>
        ///     Causes attachments in a folder to be reconciled with the file system.
        /// </summary>
        /// <param name="sourceId">The source id</param>
        /// <param name="entityType">The source type</param>
        public void UpdateAttachmentsBasedOnFolder(Guid sourceId, Attachment.SourceKind entityType)
        {
            attachmentSourceDirectoryVerifier.AddWork(sourceId, entityType, Brain.AccessContext);
        }

        /// <summary>
        /// Move an attachment out of welrelio. This also removes the attachment from disk and the database
        /// </summary>
        /// <param name="attachment">Attachment to move out of welrelio folder</param>
        /// <returns>The operation response containing the new attachment filename</returns>
        public GenericResponse<string> MoveAttachmentOutOfBrain(Attachment attachment, string newPath, InOutBrainOperation operation)
        {
            using (fileSystemEventProcessor.GetPauseHandle())
            {
                // make sure the source file can be moved or deleted
                if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.LinkedFile)
                {
                    // Get source file path
                    string oldPath = BrainGraph.BrainFilePathResolver.ResolveFullAttachmentLocation(attachment);
                    // Only file and linked-file attachments are checked here. Any other type is
                    // rejected further down with an error.
                    if (CheckPathMoveOrDeleteState(oldPath, true, true) != MoveOrDeleteState.Ok)
                    {
                        return GenericResponse<string>.CreateError();
                    }
                }

                // does a file with the same name exist
                if (File.Exists(newPath) || Directory.Exists(newPath))
                {
                    string dupTitle = Localization.GetText("Dialog.FileExistConflict.Title");
                    string dupMessage = Localization.GetText("Dialog.FileExistConflict.Text");
                    string dupButtonReplace = Localization.GetText("Dialog.FileExistConflict.Replace");
                    string dupButtonStop = Localization.GetText("Dialog.FileExistConflict.Stop");
                    string dupButtonKeepBoth = Localization.GetText("Dialog.FileExistConflict.KeepBoth");
                    var dupBtnResult = notificationManager.RaiseAlertForResult(dupTitle, dupMessage, new[]
                        {
                            dupButtonStop, dupButtonKeepBoth, dupButtonReplace
                        });

                    // Replace deletes whatever is at newPath first. DeleteFile is used when a file
                    // is there, and DeleteDirectory when a folder is there.
                    if (dupBtnResult == dupButtonReplace)
                    {
                        //make sure the old file/folder at the location is deleted (as we don't use these apis)
                        var deleteResult = File.Exists(newPath) ? FileManager.DeleteFile(newPath) : FileManager.DeleteDirectory(newPath);
                        if (!deleteResult)
                            return GenericResponse<string>.CreateError($"Can't replace exisisting attachment {newPath}.");
                    }
                    else if (dupBtnResult == dupButtonKeepBoth)
                    {
                        newPath = FileManager.GetNewPathIfDuplicateNameExists(newPath);
                    }
                    else
                    {
                        // Stop, or closing the dialog, counts as success with an empty path, so
                        // callers must treat "" as cancelled rather than as an error.
                        return GenericResponse<string>.CreateSuccess("");
                    }
                }

                var fromPath = Brain.BrainFilePathResolver.ResolveFullAttachmentLocation(attachment);
                // Move or copy the file out of welrelio
                if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.LinkedFile)
                {
                    BrainLogicConnector.MoveAttachmentInOrOutOfBrain(BrainId, attachment.Id, fromPath, newPath, operation);

                    if (attachment.Type == AttachmentType.LinkedFile)
                    {
                        // update the folder
                        UpdateAttachmentsBasedOnFolder(attachment.SourceId, attachment.SourceType);
                    }
                }
                else
                {
                    return GenericResponse<string>.CreateError($"Invalid attachment type {attachment.Type}");
                }

                return GenericResponse<string>.CreateSuccess(newPath);
            }
        }

        /// <summary>
        /// Make the notes ready for presentation by filling in the BrainNotesBase and optionally embedding videos
        /// </summary>
        public static string MakeNotesReadyWithBaseUrl(string notes, string notesBaseUrl, bool useInternalProtocol, bool embedVideos)
        {
            // The placeholder is replaced with the base URL before URLs are turned into iframes,
            // so the embedding step works on final links.
            notes = notes.Replace("<!--BrainNotesBase-->", notesBaseUrl);

            if (embedVideos)
            {
                notes = HtmlUtility.ReplaceUrlsWithIframes(notes);
            }
            return notes;
        }

        /// <summary>
        /// select one or more Thoughts based on the a thought or link entity
        /// </summary>
        public void ToggleThoughtOrLinkSelection(ISearchableEntity source)
        {
            if (source.SearchableEntityType == EntityType.Thought)
            {
                Plex.ToggleThoughts(new[] { source.Id });
            }
            else if (source.SearchableEntityType == EntityType.Link)
            {
                // The link's two end thoughts are toggled together. A missing link is logged and
                // nothing changes.
                var link = GetLink(source.Id).Link;
                if (link != null)
                    Plex.ToggleThoughts(new[] { link.ThoughtIdA, link.ThoughtIdB });
                else
                    logger.Warn($"Attempting to select link that is null: {source.Id}");
            }
        }

        /// <summary>
        /// Add a UTF-8 byte order mark to all Markdown notes
        /// </summary>
        /// <param name="notesTotal">The total number of Markdown notes in welrelio</param>
        /// <param name="notesModified">The number of notes with a modified file with the BOM added</param>
        public void AddNotesBOM(out int notesTotal, out int notesModified)
        {
            notesTotal = 0;
            notesModified = 0;

            var attachmentsResponse = GetMarkdownNotesAttachments();
            if (attachmentsResponse.IsSuccess())
            {
                notesTotal = attachmentsResponse.Item.Count;

                // Check all files for the BOM, add it if not present instead of just assuming that it's not in there
                foreach (var resolvedAttachment in attachmentsResponse.Item)
                {
                    // Get source file path
                    var path = resolvedAttachment.LocalFilePath;

                    if (File.Exists(path))
                    {
                        try
                        {
                            // If the BOM isn't there, add it
                            var firstByte = 0;
                            // Only the first byte is compared with notesBOM[0]. A file that starts
                            // with that byte is taken to have the mark already. An empty file
                            // returns -1 from ReadByte and so gets the mark.
                            using (var inputFileStream = new FileStream(path, FileMode.Open))
                            {
                                firstByte = inputFileStream.ReadByte();
                            }
                            if (firstByte != notesBOM[0])
                            {
                                byte[] inputFileBytes = File.ReadAllBytes(path);

                                // FileMode.Open writes over the file from offset 0. The output is
                                // longer than the input by the BOM length, so the old content is
                                // fully rewritten and nothing is truncated.
                                using (var outputFileStream = new FileStream(path, FileMode.Open))
                                {
                                    outputFileStream.Write(notesBOM, 0, notesBOM.Length);
                                    outputFileStream.Write(inputFileBytes, 0, inputFileBytes.Length);
                                }

                                notesModified++;

                                // Update the timestamps in the database to reflect the file being changed
                                var fileInfo = new FileInfo(path);
                                // The stored timestamp and size are refreshed so the changed file
                                // is not seen as modified outside the app.
                                BrainLogicConnector.SetAttachmentFileInfo(BrainId, resolvedAttachment.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Failed to add BOM to file at " + path + " due to " + ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Query the core receiving a list of all note attachments in welrelio
        /// </summary>
        public GenericResponse<List<ResolvedAttachment>> GetMarkdownNotesAttachments()
        {
            var attachmentsResponse = BrainLogicConnector.GetAttachmentsByLocation(BrainId, AttachmentType.File, FileManager.GetNotesFileName(NoteType.Markdown));
            return ConvertAttachmentsResponseToResolvedAttachmentList(attachmentsResponse);
        }

        /// <summary>
        /// Get the notes attachment for the given source/source type. This entity is separate to the actual notes themselves
        /// </summary>
        public Attachment GetNotesAttachment(Guid sourceId, Attachment.SourceKind sourceType)
        {
            var attachmentsResponse = GetAttachments(sourceId, sourceType, true, false);

            if (attachmentsResponse.IsSuccess())
            {
                // When several notes attachments exist, the most recently modified one is used.
                var notes = attachmentsResponse.Item.FindAll(a => a.IsNote).OrderByDescending(a => a.Attachment.ModificationDateTime).ToList();

                if (notes.Count > 0)
                    return notes[0].Attachment;
            }

            return null;
        }

        /// <summary>
        /// Get Notes from the system (core library).
        /// </summary>
        /// <param name="sourceId">Reference id of the notes i.e. the thought or link id</param>
        /// <param name="sourceType">The type of notes being requested i.e. Thought or Link</param>
        /// <param name="useInternalProtocol">Whether to use the internal protocol</param>
        /// <param name="attemptAttachmentRestore">Flag indicating if attempting to restore missing note assets attachments should be made.</param>
        public NotesResponse GetNotes(Guid sourceId, Attachment.SourceKind sourceType, bool useInternalProtocol, bool embedVids, bool attemptAttachmentRestore, string notesAssetFolder)
        {
            // A default id means the active thought. If no graph or active thought is available,
            // an error is returned instead.
            if (sourceId == default)
            {
                if (CurrentThoughtGraph == null || ActiveThought == null)
                {
                    return NotesResponse.CreateError("Thought not ready");
                }
                sourceId = ActiveThought.Id;
                sourceType = Attachment.SourceKind.Thought;
            }

            var response = BrainLogicConnector.GetNotes(Brain.Id, sourceId, sourceType);

            if (response.IsSuccess())
            {
                if (response.NoteType == NoteType.PlainText || response.NoteType == NoteType.RichText)
                {
                    var notes = CoreUtilities.UpdateNotesFormat(response.Notes);

                    // attempt to restore any missing attachments associated with note assets
                    if (attemptAttachmentRestore && !Brain.IsRemoteOnly)
                    {
                        // Video embedding is always turned off on mobile for the restore path.
                        embedVids &= !platformInfo.IsMobileOs;
                        if (RestoreMissingNotesAssetAttachmentsAndMakeNotesReady(sourceId, sourceType, ref notes,
                            useInternalProtocol, embedVids, notesAssetFolder))
                        {
                            // Notes are saved only when the restore step reports that it changed
                            // them.
                            SaveNotes(sourceId, sourceType, notes, useInternalProtocol, response.NoteType);
                        }
                    }

                    response.PostProcess(notes);
                }
            }

            return response;
        }

        /// <summary>
        /// Get the Markdown for the notes, along with the file name and last modified
        /// date to be used when rendering and editing the notes
        /// </summary>
        public string GetMarkdownForNotes(Guid contentSourceId, Attachment.SourceKind contentSourceType, out string notesFileName, out DateTime lastModified, bool attemptAttachmentRestore)
        {
            var notesAttachment = GetNotesAttachment(contentSourceId, contentSourceType);
            string notesMarkdown = "";
            lastModified = DateTime.MinValue;

            if (notesAttachment != null)
            {
                // Retrieve the notes in their original text format for editing
                if (notesAttachment.FileModificationDateTime != null)
                {
                    lastModified = (DateTime)notesAttachment.FileModificationDateTime;
                }

                var notesResponse = GetNotes(contentSourceId, contentSourceType, false, false, attemptAttachmentRestore, "Notes");
                if (notesResponse.IsSuccess())
                {
                    if (notesResponse.Notes != "")
                    {
                        var notesType = notesResponse.NoteType;
                        // A None type is treated as rich text, so HTML notes with no type are
                        // still converted.
                        if (notesType == NoteType.None)
                            notesType = NoteType.RichText;
                        if (notesType == NoteType.PlainText || notesType == NoteType.RichText)
                            notesMarkdown = HtmlConverter.ConvertToMarkdown(notesResponse.Notes, notesType == NoteType.PlainText, true, false);
                        else if (notesType == NoteType.Markdown)
                            notesMarkdown = notesResponse.Notes;
                        else if (notesType == NoteType.PlainTextOld)
                        {
                            throw new Exception("Plaintext notes are not supported");
                        }
                        else
                            throw new Exception($"Unexpected note type: {notesType}");
                    }
                }
            }

            // Without a notes attachment, the default Markdown notes file name is returned with
            // empty Markdown and lastModified set to DateTime.MinValue.
            notesFileName = notesAttachment != null ? notesAttachment.Location : FileManager.GetNotesFileName(NoteType.Markdown);
            return notesMarkdown;
        }

        /// <summary>
        /// gets a thought from the thought tree based on the name
        /// </summary>
        public Thought GetThoughtByNameOrNull(string thoughtName)
        {
            var searchResults = TokenSearch(thoughtName, SearchKinds.All);
            foreach (var searchResult in searchResults)
            {
                if (searchResult.SearchResultType == SearchResultType.Thought && searchResult.Source != null && searchResult.Source is Thought)
                {
                    var t = searchResult.Source as Thought;
                    // The match is exact and case-sensitive on the cleaned-up name, unlike
                    // MentionStringThoughtNameCount, which ignores case.
                    if (t.CleanedUpName == thoughtName)
                    {
                        return t;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// counts the number of occurances where the phrase appears as a thought name
        /// </summary>
        public int MentionStringThoughtNameCount(string phrase)
        {
            var searchResults = TokenSearch(phrase, SearchKinds.All);
            var count = 0;
            foreach (var searchResult in searchResults)
            {
                if (searchResult.SearchResultType == SearchResultType.Thought && searchResult.Source != null && searchResult.Source is Thought && (searchResult.Source as Thought).CleanedUpName.ToLower() == phrase.ToLower())
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// execute a search against the search engine. This looks for strings matching query in thought names, notes of all or some thoughts. This is done via text search.
        /// </summary>
        /// <param name="query">the search string</param>
        public List<SearchResult> TokenSearch(string query, SearchKinds searchKinds)
        {
            List<SearchResult> searchResults;

            // Type and tag searches filter the local trees with a case-insensitive substring
            // match. All other kinds go to the core search.
            if (searchKinds == SearchKinds.ThoughtsTypes)
            {
                var thoughtTypes = GetThoughtTypeTree().GetItems().FindAll(t => t.CleanedUpName.ToLower().Contains(query.ToLower()));
                searchResults = ConvertThoughtsToSearchResults(query, thoughtTypes);
            }
            else if (searchKinds == SearchKinds.Tags)
            {
                var tags = GetThoughtTagTree().GetItems().FindAll(t => t.CleanedUpName.ToLower().Contains(query.ToLower()));
                searchResults = ConvertThoughtsToSearchResults(query, tags);
            }
            else
            {
                // The last two flags are true only for SearchKinds.All.
                var searchResponse = BrainLogicConnector.TokenSearch(BrainId, query, true, IncludeForgottenThoughts, ShouldHidePrivateThoughts, searchKinds == SearchKinds.All, searchKinds == SearchKinds.All);
                searchResults = ConvertSearchableEntitiesToSearchResults(query, searchResponse.SearchableEntities);
            }
            // Disambiguation runs on every result list, whichever branch built it.
            DisambiguateSearchResults(searchResults);
            return searchResults;
        }

        /// <summary>Return the first thought starting with the query</summary>
        public Thought GetFirstThoughtStartingWith(string query)
        {
            var thoughtResponse = BrainLogicConnector.GetFirstThoughtStartingWith(BrainId, query, IncludeForgottenThoughts, ShouldHidePrivateThoughts);
            if (thoughtResponse.IsSuccess())
            {
                return thoughtResponse.Thought;
            }

            return null;
        }


        /// <summary>
        /// Find shortest path to make connections between two selected thoughts (within 8 clicks).
        /// </summary>
        public void SelectPathBetweenSelection()
        {
            // The search needs exactly one source and one destination, so any other selection
            // count is logged and ignored.
            if (Plex.SelectedThoughtIds.Count != 2)
            {
                logger.Error("A path can only be selected between 2 thoughts");
                return;
            }

            const int maxDistance = 8;
            // ElementAt(0) and ElementAt(1) take the two selected ids in the set's enumeration
            // order. The path is the same whichever way round they are.
            var allDisplayed = GetShortestConnection(Plex.SelectedThoughtIds.ElementAt(0), Plex.SelectedThoughtIds.ElementAt(1), maxDistance, out int actualDistance);

            // An empty result means no crossing was found within maxDistance. On success the
            // result holds src and dest at least.
            if (allDisplayed.Count == 0)
            {
                // no path was found

                // broadcast the findings
                var message = Localization.GetText("SelectPathBetween.NoPathFoundWithinClicks", maxDistance.ToString("N0"));
                var notification = Notification.CreateBrainContextNotification(message, ContextId, Notification.DurationType.ExtraLong);
                notificationManager.BroadcastNotification(notification);
            }
            else
            {
                // broadcast the findings
                var message = Localization.GetText("SelectPathBetween.PathFoundMessage", actualDistance.ToString("N0"));
                var notification = Notification.CreateBrainContextNotification(message, ContextId, Notification.DurationType.ExtraLong);
                notificationManager.BroadcastNotification(notification);

                // select the path
                Plex.ChangeSelection(allDisplayed, populationMethodClearsNeighbors: true);
            }
        }

        /// <summary>
        /// Bidirectional search: each round grows the source and destination frontiers by the
        /// thoughts related to them and stops once the two explored sets share a thought or the
        /// distance passes maxDistance. Returns the thoughts to select, or an empty list when no
        /// crossing is found, with finalDistance set to -1.
        /// </summary>
        private List<Guid> GetShortestConnection(Guid src, Guid dest, int maxDistance, out int finalDistance)
        {
            var allDisplayed = new List<Guid>();
            var srcHop = new List<Guid>(); // current hop neighbours in dir of src
            var destHop = new List<Guid>(); // current hop neighbours in dir of dest
            var srcExplored = new List<Guid>(); // accumulated hop-1 or hop-2 thoughts that we have already centered our search on
            var destExplored = new List<Guid>(); // above in the other direction
            var crossovers = new List<Guid>(); // thoughts that are the same found from both directions
            var taggedTypedThoughts = new HashSet<Guid>();


            taggedTypedThoughts.UnionWith(GetThoughtTagTree().GetItems().Select(t => t.Id));
            taggedTypedThoughts.UnionWith(GetThoughtTypeTree().GetItems().Select(t => t.Id));

            var hopDist = 0;
            // the crossing lies in the newest source hop but not in the newest destination hop, so the path is one step shorter
            var shortest = false;
            // path if found is both paths in except the potential shortest node where they intersect
            var intersectionFound = false;

            // src and dest in same hop
            srcHop.Add(src);
            destHop.Add(dest);

            while (true)
            {
                srcExplored.AddRange(srcHop);
                destExplored.AddRange(destHop);

                // This checks every explored thought, not only the newest frontier, so crossovers
                // can hold several thoughts from the same round.
                foreach (var id in destExplored)
                {
                    if (srcExplored.Contains(id))
                    {
                        intersectionFound = true;
                        crossovers.Add(id);
                    }
                }

                // if path found
                if (intersectionFound)
                {
                    // see if the crossing is only reached by the newest source hop
                    foreach (var id in destExplored)
                    {
                        if (srcHop.Contains(id))
                        {
                            if (!destHop.Contains(id))
                            {
                                shortest = true;
                                break;
                            }
                        }
                    }
                }

                // The check runs before hopDist grows, so the loop can run one more round after
                // hopDist reaches maxDistance. With maxDistance 8 it stops once hopDist is 10.
                if (intersectionFound || hopDist > maxDistance)
                {
                    break;
                }

                // Each round counts as two hops because GetRelatedThoughtIds is called with child,
                // parent and jump all set. Example: a crossing found after the first expansion
                // gives hopDist 2, or 1 when shortest is set.
                hopDist += 2;

                // search up to jump level using selected thoughts in path
                // this step is essentially two hops in each direction simultaneously (nodes with no children included)
                srcHop = GetRelatedThoughtIds(srcHop, true, true, true).ToList();
                // Removing thoughts already explored keeps the frontier to new thoughts only, so a
                // thought is never expanded twice from the same side.
                srcHop = srcHop.Except(srcExplored).ToList(); // remove existing search paths
                // Tag and type thoughts are left out of the frontiers so the path never passes
                // through them. Many thoughts relate to them, and routing through them would give
                // misleading short paths.
                srcHop = srcHop.Except(taggedTypedThoughts).ToList();
                destHop = GetRelatedThoughtIds(destHop, true, true, true).ToList();
                destHop = destHop.Except(destExplored).ToList(); // remove existing search paths
                destHop = destHop.Except(taggedTypedThoughts).ToList();
            }

            // all the crossovers is the path we want to take
            allDisplayed.AddRange(crossovers);

            // if path found that includes all hop1 goto a hop2 thought, continue search from crossovers
            if (hopDist > 2)
            {
                foreach (var crossover in crossovers)
                {
                    // only need to find the shortest path in dir of src to crossover or crossover to dest since
                    // if a shortest path existed through hop only it would have been navigated previously
                    allDisplayed.AddRange(GetShortestConnection(src, crossover, maxDistance - 2, out _));
                    allDisplayed.AddRange(GetShortestConnection(dest, crossover, maxDistance - 2, out _));
                }
            }

            if (intersectionFound)
            {
                allDisplayed.Add(src);
                allDisplayed.Add(dest);
                // Here shortest takes one hop off the even distance counted by hopDist.
                finalDistance = shortest ? hopDist - 1 : hopDist;
            }
            else
            {
                // -1 means no path was found within the limit. Callers check for an empty list,
                // not this value.
                finalDistance = -1;
            }

            return allDisplayed;
        }

        private HashSet<Guid> GetRelatedThoughtIds(IEnumerable<Guid> inputIds, bool child, bool parent, bool jump)
        {
            var searchedNames = new HashSet<Guid>();
            foreach (var id in inputIds)
            {
                searchedNames.UnionWith(GetRelatedThoughtIds(id, child, parent, jump));
            }
            return searchedNames;
        }

        /// <summary>
        /// Finds common children of the selected thoughts within number of jumps specified in distance param
        /// </summary>
        /// <param name="distance">Jumps between parents and children. 1 would be direct parent/child relationship. 2 would be grandchild, and so on</param>
        public HashSet<Guid> GetCommonChildrenOfSelection(int distance)
        {
            var relatedIds = Plex.SelectedThoughtIds;
            var commonRelatives = new HashSet<Guid>();
            if (relatedIds.Count > 0)
            {
                // k marks the first selected thought: its descendants are the starting set, and
                // each later thought's set is intersected with it.
                int k = 0;
                foreach (var relatedId in relatedIds)
                {
                    var histories = new HashSet<Guid>();
                    HashSet<Guid> foundRelatives = FindRelatedThoughts(relatedId, true, false, false, false, distance, histories);
                    if (k == 0)
                    {
                        commonRelatives.UnionWith(foundRelatives);
                    }
                    else
                    {
                        HashSet<Guid> intersectingRelatives = new HashSet<Guid>();
                        intersectingRelatives.UnionWith(commonRelatives.Intersect(foundRelatives));
                        commonRelatives = intersectingRelatives;
                    }

                    // Once the intersection is empty it can never grow again, so the loop stops
                    // early.
                    if (commonRelatives.Count == 0) break;
                    ++k;
                }
            }

            return commonRelatives;
        }

        /// <summary>
        /// convert a list of thoughts (Thought instances) to SearchResults collection
        /// </summary>
        public List<SearchResult> ConvertThoughtsToSearchResults(string query, List<Thought> thoughts)
        {
            var searchableEntities = new List<ISearchableEntity>();
            searchableEntities.AddRange(thoughts);

            return ConvertSearchableEntitiesToSearchResults(query, searchableEntities);
        }

    }
}
