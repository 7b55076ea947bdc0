using System;
using System.Collections.Generic;
using System.Diagnostics;

using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Messages;
using WelreLio.Logging;

namespace WelreLio.Core
{
    public partial class FileWriter
    {
        /// <summary>
        /// Maps a generic ChangedContent, Deleted or Created operation to the type-specific variant
        /// for the asset, so a Note being deleted yields DeletedNote. Any other incoming operation
        /// is rejected by the exception at the end rather than passed through.
        /// </summary>
        private MindAssetEvent.Operation ActiveRecord(MindAsset file, MindAssetEvent.Operation operation)
        {
            // The three branches share one pattern: Icon, Note, NoteAsset, MarkdownImage and
            // DynamicWallpaperImage each get their own variant, and every other type falls to the
            // default case.
            if (operation == MindAssetEvent.Operation.ChangedContent)
            {
                switch (file.Type)
                {

                    case MindAssetType.Icon:
                        return MindAssetEvent.Operation.ChangedIcon;

                    case MindAssetType.Note:
                        return MindAssetEvent.Operation.ChangedNote;

                    case MindAssetType.NoteAsset:
                        return MindAssetEvent.Operation.ChangedNoteAsset;

                    case MindAssetType.MarkdownImage:
                        return MindAssetEvent.Operation.ChangedMarkdownImage;

                    case MindAssetType.DynamicWallpaperImage:
                        return MindAssetEvent.Operation.ChangedDynamicWallpaperImage;

                    // An asset whose Type is not one of the listed ones but has a note extension
                    // is still reported as a note; otherwise the generic operation comes back
                    // unchanged.
                    default:
                        if (file.HasNoteExtension)
                            return MindAssetEvent.Operation.ChangedNote;
                        return MindAssetEvent.Operation.ChangedContent;
                }
            }
            else if (operation == MindAssetEvent.Operation.Deleted)
            {
                switch (file.Type)
                {

                    case MindAssetType.Icon:
                        return MindAssetEvent.Operation.DeletedIcon;

                    case MindAssetType.Note:
                        return MindAssetEvent.Operation.DeletedNote;

                    case MindAssetType.NoteAsset:
                        return MindAssetEvent.Operation.DeletedNoteAsset;

                    case MindAssetType.MarkdownImage:
                        return MindAssetEvent.Operation.DeletedMarkdownImage;

                    case MindAssetType.DynamicWallpaperImage:
                        return MindAssetEvent.Operation.DeletedDynamicWallpaperImage;

                    default:
                        if (file.HasNoteExtension)
                            return MindAssetEvent.Operation.DeletedNote;
                        return MindAssetEvent.Operation.Deleted;
                }
            }
            else if (operation == MindAssetEvent.Operation.Created)
            {
                switch (file.Type)
                {

                    case MindAssetType.Icon:
                        return MindAssetEvent.Operation.CreatedIcon;

                    case MindAssetType.Note:
                        return MindAssetEvent.Operation.CreatedNote;

                    case MindAssetType.NoteAsset:
                        return MindAssetEvent.Operation.CreatedNoteAsset;

                    case MindAssetType.MarkdownImage:
                        return MindAssetEvent.Operation.CreatedMarkdownImage;

                    case MindAssetType.DynamicWallpaperImage:
                        return MindAssetEvent.Operation.CreatedDynamicWallpaperImage;

                    default:
                        if (file.HasNoteExtension)
                            return MindAssetEvent.Operation.CreatedNote;
                        return MindAssetEvent.Operation.Created;
                }
            }
            // Reached for any operation other than the three handled above, including operations
            // that are already type-specific, so callers must pass only the generic ones.
            throw new Exception(L("JqzcULanecTrCa3PFhfioOqJio5yse/itrvrvqPstq15Zbl6y4En3rbeMorLWhMqG", "lIqE+dWAqSM=") + $"{operation}");
        }

        /// <summary>
        /// Points an existing asset at a remote URL and queues its download; fails without changes
        /// when the file store is unavailable.
        /// </summary>
        public EmptyResult AddFileFromUrl(
            MindBrain mindBrain, Guid currentParentId, string url)
        {
            if (!mindBrain.FileStore.IsAvailable)
                return ResultFactory<EmptyResult>.FromError();

            try
            {
                // The asset under currentParentId is converted in place rather than a new child
                // being created.
                var selectedThought = mindBrain.Mind.Get<MindAsset>(currentParentId);
                // Only DynamicWallpaper (becomes Image) and Dynamic (becomes DynamicImage) are
                // accepted; any other type returns an error before Location is touched.
                if (selectedThought.Type == MindAssetType.DynamicWallpaper)
                {
                    selectedThought.Type = MindAssetType.Image;
                }
                else if (selectedThought.Type == MindAssetType.Dynamic)
                {
                    selectedThought.Type = MindAssetType.DynamicImage;
                }
                else
                {
                    return ResultFactory<EmptyResult>.FromError(new[] { L("ö¨»µ·\u008B\u008DÐ\u0096\u008ArlwsOL^C\u001E15#?", "RP±kþü,Çu\u0004") });
                }
                // Location and the new Type are saved in one Update before Download is requested,
                // so the sync step works with the stored URL and type.
                selectedThought.Location = url;
                mindBrain.Mind.Update(selectedThought, false, false, false);
                mindBrain.Sync.Download(new[] { selectedThought.Id });
                return EmptyResult.FromSuccess(null);

            }
            catch (Exception e)
            {
                Logs.LogError(LogMessage.Format(L("¸ú¬", ""), new object[] { e }), 4223);
                // With a debugger attached the exception is rethrown for inspection; otherwise it
                // is turned into an error result carrying its message.
                if (Debugger.IsAttached)
                    throw;
                return ResultFactory<EmptyResult>.FromError(new[] { e.Message });
            }
        }

        /// <summary>
        /// Changes the file's OriginalText and pushes the change through Mind.Update and
        /// Sync.Upload; an unknown or invalid file yields an error with no messages.
        /// </summary>
        public EmptyResult RenameFile(
            MindBrain mindBrain, Guid fileId, string newFileName)
        {
            var file = GetFile(mindBrain.FileStore, fileId);
            if (!file.IsValid())
                return ResultFactory<EmptyResult>.FromError((List<string>)null);

            var currentFile = file.Thought;
            // Renaming to the same text succeeds immediately, skipping both the store update and
            // the upload.
            if (currentFile.Data.OriginalText == newFileName)
                return EmptyResult.FromSuccess(null);

            // Data is read into a local, changed and assigned back, so the new value goes through
            // the Data setter instead of being edited through the getter.
            var data = currentFile.Data;
            data.OriginalText = newFileName;
            currentFile.Data = data;

            try
            {
                // The local update comes before the upload; if either throws, the catch returns an
                // error, although the in-memory Data already holds the new name.
                mindBrain.Mind.Update(currentFile, true, false, false);
                mindBrain.Sync.Upload(new[] { currentFile.Id });
            }
            catch (Exception exception)
            {
                Logs.LogError(LogMessage.Format(L("W\u0003G", ""), new object[] { exception }), 4255);
                if (Debugger.IsAttached)
                    throw;
                return ResultFactory<EmptyResult>.FromError((List<string>)null);
            }
            return EmptyResult.FromSuccess(null);
        }

        /// <summary>
        /// Same flow as RenameFile, but for Data.Position: an unchanged position returns success
        /// without saving or uploading.
        /// </summary>
        public EmptyResult MoveFile(
            MindBrain mindBrain, Guid fileId, int newPosition)
        {
            var file = GetFile(mindBrain.FileStore, fileId);
            if (!file.IsValid())
            {
                return ResultFactory<EmptyResult>.FromError((List<string>)null);
            }
            var currentFile = file.Thought;
            if (currentFile.Data.Position == newPosition)
            {
                return EmptyResult.FromSuccess(null);
            }
            var data = currentFile.Data;
            data.Position = newPosition;
            currentFile.Data = data;

            try
            {
                mindBrain.Mind.Update(currentFile, true, false, false);
                mindBrain.Sync.Upload(new[] { currentFile.Id });
            }
            catch (Exception exception)
            {
                Logs.LogError(LogMessage.Format(L("\u008FË~", "¼é\tE\u009A{"), new object[] { exception }), 4288);
                if (Debugger.IsAttached)
                    throw;
                return ResultFactory<EmptyResult>.FromError((List<string>)null);
            }
            return EmptyResult.FromSuccess(null);
        }

        /// <summary>
        /// Recomputes a file's data through the NeoThought overload and persists it only if its
        /// content hash changed, returning the data the file ends up with.
        /// </summary>
        public Result<ThoughtData.FileCreateParams> UpdateFile(
            MindBrain mindBrain, Guid fileId, bool callSuperClass = true)
        {
            if (!mindBrain.FileStore.IsAvailable)
                return ResultFactory<Result<ThoughtData.FileCreateParams>>.FromError();

            // Get is tried first and Load is the fallback; the error path runs only when both
            // return null, and its message ends with the id.
            var file = mindBrain.Mind.Get<NeoThought>(fileId);
            if (file == null)
                file = mindBrain.Mind.Load<NeoThought>(fileId);

            Result<ThoughtData.FileCreateParams> result;
            ThoughtData.FileCreateParams currentFile;

            if (file == null)
            {
                string text = L("<çãúôÖ\u0089ÓÖÒ°\u00A0²®\u0084È\u0086\u0095\u0092k,uuS\u0008B_N7\"<>@\u0013\u0006\u001A\täâå¶¿òÅÛÎ¥¡¤\u009EºßÌ", "Z2t~ß§") + $"{fileId}";
                Logs.LogError(LogMessage.Format(text, Array.Empty<object>()), 4314);
                return ResultFactory<Result<ThoughtData.FileCreateParams>>.FromError(new[] { text });
            }

            // Errors from the overload are passed through unchanged, and the stored file is not
            // touched.
            result = UpdateFile(mindBrain, file);
            if (!result.IsValid())
            {
                return ResultFactory<Result<ThoughtData.FileCreateParams>>.FromError(result.Errors);
            }
            currentFile = result.Item;
            // Comparing hashes means a recomputation that produces identical content causes no
            // hooks, message or upload.
            if (file.Data.GetContentHash() != currentFile.GetContentHash())
            {
                try
                {
                    // Hooks are optional, so FileUpdating, FileUpdated and the FileChangedMessage
                    // are all skipped when Hooks is null, while the store update and upload still
                    // run.
                    if (mindBrain.Hooks != null)
                    {
                        mindBrain.Hooks.FileUpdating(file, ThoughtOperation.Update);
                    }
                    // FileUpdating is called before Data is replaced and FileUpdated after
                    // Mind.Update, so handlers see the file before and after the change.
                    file.Data = currentFile;
                    mindBrain.Mind.Update(file, callSuperClass, false, true);
                    if (mindBrain.Hooks != null)
                    {
                        mindBrain.Hooks.FileUpdated(file, ThoughtOperation.Update);
                        mindBrain.Hooks.Messenger.Send(FileChangedMessage.Create(file.Id));
                    }
                    // Upload runs last, after the local store and any hooks are up to date.
                    mindBrain.Sync.Upload(new[] { file.Id });
                }
                catch (Exception e)
                {
                    Logs.LogError(LogMessage.Format(L("\u0088Ê\u007F", "6S·²)"), new object[] { e }), 4346);
                    if (Debugger.IsAttached)
                        throw;
                    return ResultFactory<Result<ThoughtData.FileCreateParams>>.FromError((List<string>)null);
                }
            }
            // When the hash matched, this returns the file's existing Data rather than the
            // recomputed item; otherwise Data already equals the recomputed item.
            return Result<ThoughtData.FileCreateParams>.FromSuccess(file.Data);
        }
    }
}
