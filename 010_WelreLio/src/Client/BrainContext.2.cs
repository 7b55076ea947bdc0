using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.Core;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Response;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	public partial class BrainContext
	{
		/// <summary>
		/// Gets the text to persist, then does the asset housekeeping for the given note type. HTML
		/// notes are cleaned first, so the unused-asset check runs against the text that is
		/// actually saved. Markdown notes get their old Notes/ image links moved into md-images,
		/// get missing images restored, and then lose any md-images attachments that nothing
		/// references. Only the notes text, possibly with rewritten image ids, is sent to
		/// BrainLogicConnector.SaveNotes; the text from other markdown attachments is used only for
		/// the reference check.
		/// </summary>
		public BasicResponse SaveNotes(Guid sourceId, Attachment.SourceKind sourceType, string notes, bool useInternalProtocol, NoteType noteType)
		{
			var notesFolderPath = GetNotesDirectory(sourceId);

			if (noteType == NoteType.HTML)
			{
				notes = GetCleanedUpNotesContent(notes, notesFolderPath, useInternalProtocol);
				DeleteUnusedHtmlNotesAssetAttachments(sourceId, notes);
			}

			if (noteType == NoteType.Markdown)
			{
				// Runs before the restore and delete steps, so the freshly copied md-images files
				// are already referenced in the notes when the unused-image cleanup scans them.
				notes = CopyNotesAssetAttachmentsToMarkdownImages(sourceId, sourceType, notes);

				// Get text of all markdown notes attachments, so the image references in those are kept as well.
				// As the markdown notes are only links and are not loaded while the markdown editor is open, we go through the files directly.
				var markdownNotesAttachmentsForThisThought = GetAttachments(sourceId, sourceType, true, false).Item.Where(a =>
					a.Type == AttachmentType.InternalFile && a.Location.EndsWith(".md", StringComparison.InvariantCultureIgnoreCase) && !a.IsNote);
				// Combined text of the notes plus every non-note .md attachment of this source,
				// used only to decide which md-images files are still referenced.
				var notesWithMarkdownNotesAttachmentsText = "";
				if (markdownNotesAttachmentsForThisThought.Any())
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(notes);
					foreach (var markdownNotesAttachment in markdownNotesAttachmentsForThisThought)
					{
						// The reader owns the returned stream and disposes it when the using block
						// ends.
						var guidAttachmentFilePath = ReadAttachmentFile(markdownNotesAttachment.Id);
						string markdownNotesText = "";
						using (StreamReader reader = new StreamReader(guidAttachmentFilePath.Stream))
						{
							markdownNotesText = reader.ReadToEnd();
						}
						sb.Append(markdownNotesText);
						// The newline keeps the end of one file's text from running into the start
						// of the next.
						sb.Append("\n");
					}

					notesWithMarkdownNotesAttachmentsText = sb.ToString();
				}
				else
				{
					// With no markdown attachments, the reference check uses the notes alone.
					notesWithMarkdownNotesAttachmentsText = notes;
				}

				// restore mark down notes assets attachments that may have gone missing
				var changedIdDictionary = RestoreMissingMarkdownImages(sourceId, sourceType, notesWithMarkdownNotesAttachmentsText);
				// Images re-created under a new id must be relinked in both texts. If image A was
				// copied back as B, every A in the notes becomes B, and the combined text is
				// updated too, so the cleanup below sees B as referenced and does not delete it.
				foreach (var guid in changedIdDictionary.Keys)
				{
					notes = notes.Replace(guid.ToString(), changedIdDictionary[guid].ToString());
					notesWithMarkdownNotesAttachmentsText = notesWithMarkdownNotesAttachmentsText.Replace(guid.ToString(), changedIdDictionary[guid].ToString());
				}

				// Passing the combined text keeps images that only another markdown attachment
				// links to.
				DeleteUnusedMarkdownNotesImagesAttachments(sourceId, notesWithMarkdownNotesAttachmentsText);
			}

			return BrainLogicConnector.SaveNotes(Brain.Id, sourceId, sourceType, notes, noteType);
		}

		/// <summary>
		/// Checks each md-images file the text links to and acts only on those missing from disk
		/// whose name parses as a Guid. It first asks the connector to restore the attachment under
		/// its old id; in that case the link stays valid and nothing is recorded. If that fails and
		/// the old attachment's local file still exists, the file is copied in under a new Guid
		/// name and attached, and the old-to-new id pair is added to the returned map. An empty map
		/// means no link needs rewriting.
		/// </summary>
		private Dictionary<Guid, Guid> RestoreMissingMarkdownImages(Guid sourceId, Attachment.SourceKind sourceType, string notes)
		{
			var result = new Dictionary<Guid, Guid>();
			HashSet<string> imagePaths = GetLocalImagePathsFromMarkdown(notes);

			foreach (var imagePath in imagePaths)
			{
				// The captured name is relative to this source's md-images directory, so the
				// on-disk path is that directory plus the name.
				string markdownInternalImagePath = Path.Combine(BrainGraph.BrainFilePathResolver.ResolveMarkdownImagesDirectory(sourceId), imagePath);
				if (!File.Exists(markdownInternalImagePath))
				{
					// It looks like this only works for Guid based filename.
					if (Guid.TryParse(Path.GetFileNameWithoutExtension(markdownInternalImagePath), out var restoredGuid))
					{
						var restoreResult = BrainLogicConnector.RestoreAttachment(BrainId, sourceId, sourceType, markdownInternalImagePath,
							restoredGuid, AttachmentType.MarkdownImage);
						if (!restoreResult.IsSuccess())
						{
							// It didn't restore, so we can just copy the file back in as a guid.
							ResolvedAttachment pastAttachment = GetAttachment(restoredGuid);
							if (pastAttachment != null && File.Exists(pastAttachment.LocalFilePath))
							{
								var newAttachmentId = Guid.NewGuid();
								result.Add(restoredGuid, newAttachmentId);
								// The new file keeps the old file's extension. For example, an old
								// .png copied as new id N becomes "N.png".
								string newNotesImageItemName = newAttachmentId.ToString() + Path.GetExtension(pastAttachment.LocalFilePath);
								string newNotesImageItemPath = Path.Combine(BrainGraph.BrainFilePathResolver.ResolveMarkdownImagesDirectory(sourceId), newNotesImageItemName);
								// Directory.CreateDirectory does nothing when the folder already
								// exists, so this is harmless on repeat.
								Directory.CreateDirectory(BrainGraph.BrainFilePathResolver.ResolveMarkdownImagesDirectory(sourceId));
								File.Copy(pastAttachment.LocalFilePath, newNotesImageItemPath);
								AttachMarkdownImage(newNotesImageItemPath, sourceId, sourceType);
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Collects the image file names from markdown links that point into .data/md-images. Only
		/// Guid-shaped names with a png, webp, jpg, svg or gif extension are matched. The regex is
		/// case-sensitive, so the extension must be lower case.
		/// </summary>
		private HashSet<string> GetLocalImagePathsFromMarkdown(string notes)
		{
			HashSet<string> imagePaths = new HashSet<string>();

			// Looking for the text that contains the saved image for markdown images:
			// ![17ecdb25-35c0-46bd-9fd4-97606ba6b9ec.png](.data/md-images/17ecdb25-35c0-46bd-9fd4-97606ba6b9ec.png)
			var regex = new Regex(@"\(.data\/md-images\/([0-9A-Fa-f]{8}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{12}\.(png|webp|jpg|svg|gif)).*\)");
			foreach (Match match in regex.Matches(notes))
			{
				// Group 1 is the file name with its extension, without the folder prefix. In the
				// example above it is "17ecdb25-35c0-46bd-9fd4-97606ba6b9ec.png".
				string imagePath = match.Groups[1].Value;
				// The set drops repeats when the same image is linked more than once.
				imagePaths.Add(imagePath);
			}

			return imagePaths;
		}

		/// <summary>
		/// Moves markdown image links from the Notes folder into md-images. Each Guid-named image
		/// that exists in the notes folder is copied, not moved, to md-images under a fresh Guid
		/// and attached as a MarkdownImage. The link prefix "(Notes/name" is then rewritten to
		/// "(.data/md-images/newname". Links whose source file is missing are left as they are.
		/// </summary>
		private string CopyNotesAssetAttachmentsToMarkdownImages(Guid sourceId, Attachment.SourceKind sourceType, string notes)
		{
			var imageFilenames = GetNotesAssetFilenamesFromMarkdown(notes);
			foreach (var imageFilename in imageFilenames)
			{
				var notesFolder = BrainGraph.BrainFilePathResolver.ResolveNotesDirectory(sourceId);
				var mdFolder = BrainGraph.BrainFilePathResolver.ResolveMarkdownImagesDirectory(sourceId);
				var imageOldFilePath = Path.Combine(notesFolder, imageFilename);
				var oldExtension = Path.GetExtension(imageOldFilePath);
				var newFilename = Guid.NewGuid().ToString() + oldExtension;
				var imageNewFilePath = Path.Combine(mdFolder, newFilename);

				if (File.Exists(imageOldFilePath))
				{
					Directory.CreateDirectory(mdFolder);
					File.Copy(imageOldFilePath, imageNewFilePath);
					AttachGuidBasedAttachment(imageNewFilePath, sourceId, sourceType, AttachmentType.MarkdownImage);
					// Replace changes every occurrence of that link, so repeated references all
					// point to the same single copy.
					notes = notes.Replace("(Notes/" + imageFilename, "(.data/md-images/" + newFilename);
				}
			}

			return notes;
		}

		private HashSet<string> GetNotesAssetFilenamesFromMarkdown(string notes)
		{
			HashSet<string> imagePaths = new HashSet<string>();

			// Same shape as the md-images pattern, but for links that start with "Notes/". Group 1
			// is again the bare file name.
			var regex = new Regex(@"\(Notes\/([0-9A-Fa-f]{8}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{12}\.(png|webp|jpg|svg|gif)).*\)");
			foreach (Match match in regex.Matches(notes))
			{
				string imagePath = match.Groups[1].Value;
				imagePaths.Add(imagePath);
			}

			return imagePaths;
		}

		/// <summary>
		/// Only thoughts carry a notes indicator; for any other entity type the call does nothing.
		/// </summary>
		public void ClearNotesIndicator(Guid sourceId, WelreLio.Core.Model.EntityType entityType)
		{
			if (entityType == WelreLio.Core.Model.EntityType.Thought)
			{
				BrainLogicConnector.SetThoughtNotesIndicator(Brain.Id, sourceId, false);
			}
		}

		public void SetThoughtEventCount(Guid sourceId, int eventCount)
		{
			BrainLogicConnector.SetThoughtEventCount(Brain.Id, sourceId, eventCount);
		}

		/// <summary>
		/// Lists this source's md-images files in normalized form and skips names that start with a
		/// dot. A missing folder gives an empty set instead of an error.
		/// </summary>
		private HashSet<string> GetPathsToFilesInMarkdownImagesFolder(Guid sourceId)
		{
			var result = new HashSet<string>();
			string markdownImageFolderPath = BrainGraph.BrainFilePathResolver.ResolveMarkdownImagesDirectory(sourceId);
			if (!Directory.Exists(markdownImageFolderPath))
			{
				return result;
			}

			foreach (var filePath in Directory.GetFiles(markdownImageFolderPath))
			{
				var fileName = Path.GetFileName(filePath);
				if (fileName.StartsWith(".", StringComparison.InvariantCultureIgnoreCase))
				{
					continue;
				}
				result.Add(NormalizePathForNotesAttachment(filePath));
			}

			return result;
		}

		/// <summary>
		/// Lists the files in the notes folder that could be notes assets. Dot-files are skipped,
		/// and so are files whose name starts with the HTML notes file name, so the notes document
		/// itself is never treated as an unused asset. Paths are normalized for set comparison.
		/// </summary>
		private HashSet<string> GetPathsToFilesInNotesFolder(Guid sourceId)
		{
			HashSet<string> result = new HashSet<string>();
			var notesFolder = BrainGraph.BrainFilePathResolver.ResolveNotesDirectory(sourceId);
			if (!Directory.Exists(notesFolder))
			{
				return result;
			}

			foreach (var filePath in Directory.GetFiles(notesFolder))
			{
				var fileName = Path.GetFileName(filePath);
				if (fileName.StartsWith(".", StringComparison.InvariantCultureIgnoreCase)
					|| fileName.StartsWith(FileManager.GetNotesFileName(NoteType.HTML), StringComparison.InvariantCultureIgnoreCase))
				{
					continue;
				}

				result.Add(NormalizePathForNotesAttachment(filePath));
			}

			return result;
		}

		/// <summary>
		/// Every path that takes part in a set comparison or a Contains check must go through here;
		/// otherwise ExceptWith and Contains miss matches. For example, "C:\Brain\Notes\A.PNG"
		/// becomes "c:/brain/notes/a.png".
		/// </summary>
		private string NormalizePathForNotesAttachment(string path)
		{
			// unify paths because attachment paths use a system specific combination of '/' and '\'
			path = path.Replace('\\', '/');
			return path.ToLowerInvariant();
		}

		public WelreLio.Core.Model.BrainUser GetBrainUser(Guid userId)
		{
			var response = BrainLogicConnector.GetBrainUser(BrainId, userId);
			// Failure is reported as null, not as an error response, so callers must check for
			// null.
			if (response.IsSuccess()) { return response.Item; }
			else return null;
		}

		public void SaveBrainUser(WelreLio.Core.Model.BrainUser user)
		{
			BrainLogicConnector.SaveBrainUser(user);
		}

		/// <summary>
		/// While URL processing is pending, the notes still contain processing markers; unused attachments
		/// must not be removed until the processing has completed.
		/// </summary>
		private bool HtmlHasPendingUrlProcessingTasks(string notes)
		{
			// Checks for both single- and double-quoted forms of the marker class.
			return (notes.IndexOf("class='brain-processing'") > -1 || notes.IndexOf("class=\"brain-processing\"") > -1);
		}

		/// <summary>
		/// Gets all the paths from "src" attributes in the notes.
		/// </summary>
		private HashSet<string> GetSrcParameterPathsFromHtml(string notes, string notesFolder)
		{
			// Returns normalized absolute paths, so the result can be compared directly with the
			// GetPathsToFilesInNotesFolder listing.
			var parameterPaths = new HashSet<string>();

			// Turning the file protocol into the internal one first means a single removal below
			// strips either prefix.
			notes = notes.Replace(FILE_PROTOCOL, INTERNAL_FILE_PROTOCOL);

			var regex = new Regex("(src=\"(.*?)\")|(src='(.*?)')", RegexOptions.IgnoreCase);
			MatchCollection matches = regex.Matches(notes);
			foreach (Match match in matches)
			{
				foreach (Group group in match.Groups)
				{
					// Matches
					//		The 0 is the whole match, and
					//		The 1,3 is src="" or src='' including quotes
					//		The 2,4 is just the link itself
					if (group.Length >= 4)
					{
						var token = group.Value;
						token = token.Replace("src=\"", "");
						token = token.Replace("src='", "");
						token = token.Replace("'", "");
						token = token.Replace("\"", "");
						token = token.Replace(INTERNAL_FILE_PROTOCOL, "");

						// Replacing the base marker with the notes folder turns relative asset
						// links into full paths. For example, "<!--BrainNotesBase-->/x.png"
						// becomes the notes folder followed by "/x.png".
						token = token.Replace("<!--BrainNotesBase-->", notesFolder);

						parameterPaths.Add(NormalizePathForNotesAttachment(token));
					}
				}
			}

			return parameterPaths;
		}

		/// <summary>
		/// When attachments from the md-images folder are no longer
		/// referenced in the notes, they are removed when the notes are saved.
		/// </summary>
		private void DeleteUnusedMarkdownNotesImagesAttachments(Guid sourceId, string notes)
		{
			var pathsToFilesInMarkdownImagesFolder = GetPathsToFilesInMarkdownImagesFolder(sourceId);

			// Find the ones that are contained in the markdown notes
			var matchedValues = new HashSet<string>();
			// The file paths are lowercased, so the notes must be lowercased too. Otherwise a Guid
			// written in upper case in the notes would not match and its image would be deleted.
			notes = NormalizePathForNotesAttachment(notes);
			foreach (var path in pathsToFilesInMarkdownImagesFolder)
			{
				var guid = Path.GetFileNameWithoutExtension(path);
				// An image counts as referenced if its Guid appears anywhere in the text; the
				// extension and folder are not checked.
				if (notes.Contains(guid))
				{
					matchedValues.Add(path);
				}
			}

			// Remove the ones that matched
			pathsToFilesInMarkdownImagesFolder.ExceptWith(matchedValues);

			// Remove the ones that remain
			foreach (var path in pathsToFilesInMarkdownImagesFolder)
			{
				// Attachments are removed by their Guid file name. Files without a Guid name have
				// no attachment id, so they are only logged.
				if (Guid.TryParse(Path.GetFileNameWithoutExtension(path), out var aid))
				{
					BrainLogicConnector.RemoveNotesAssetAttachment(BrainId, aid);
				}
				else
				{
					logger.Warn(LogMessage.Create("Unexpected file encountered in DeleteUnusedMarkdownNotesImagesAttachments will be ignored: " + path));
				}
			}
		}

		/// <summary>
		/// Remove all attachments in the notes asset folder when the file is not referenced in
		/// the notes.
		/// </summary>
		private void DeleteUnusedHtmlNotesAssetAttachments(Guid sourceId, string notes)
		{
			// Cleanup is skipped entirely while URL processing is pending, so assets are never
			// removed mid-processing.
			if (HtmlHasPendingUrlProcessingTasks(notes))
			{
				return;
			}

			var pathsToFilesInNotesFolder = GetPathsToFilesInNotesFolder(sourceId);
			var parameterPaths = GetSrcParameterPathsFromHtml(notes, GetNotesDirectory(sourceId));

			// Deleting things from Notes we don't use 
			pathsToFilesInNotesFolder.ExceptWith(parameterPaths);

			foreach (var path in pathsToFilesInNotesFolder)
			{
				if (Guid.TryParse(Path.GetFileNameWithoutExtension(path), out var aid))
				{
					BrainLogicConnector.RemoveNotesAssetAttachment(BrainId, aid);
				}
				else
				{
					logger.Warn(LogMessage.Create("Unexpected file encountered in DeleteUnusedNotesAssetAttachments will be ignored: " + path));
				}
			}
		}

		public string GetNotesDirectory(Guid id)
		{
			return BrainGraph.BrainFilePathResolver.ResolveNotesDirectory(id);
		}

		/// <summary>
		/// Restores any missing notes assets referenced in the notes.
		/// 
		/// It also takes stock of already existing files in the asset folder so we don't go through the work of restoring files
		/// already in the right place.
		/// </summary>
		public bool RestoreMissingNotesAssetAttachmentsAndMakeNotesReady(Guid sourceId, Attachment.SourceKind sourceType,
			ref string notes, bool useInternalProtocol, bool embedVideos, string notesAssetFolder)
		{
			// Process:
			// 1) Collect all the locations of notes assets
			// 2) See if any are missing
			// 3) If missing, restore. If the file exists, ignore.

			bool result = false;
			// Candidates are the linked src paths that are not already present in the notes
			// folder. Files already in place are subtracted first, so they are never restored or
			// copied again.
			var notesFolder = GetNotesDirectory(sourceId);
			var pathsToFilesInNotesFolder = GetSrcParameterPathsFromHtml(notes, notesFolder);

			var pathsToFilesInNotesFolderAfterReadCopy = GetPathsToFilesInNotesFolder(sourceId);
			pathsToFilesInNotesFolder.ExceptWith(pathsToFilesInNotesFolderAfterReadCopy);

			notesFolder = NormalizePathForNotesAttachment(notesFolder);

			foreach (var pathToFileInNotesFolder in pathsToFilesInNotesFolder)
			{
				var path = pathToFileInNotesFolder;
				// Paths are lowercased by normalization, so these lowercase scheme checks catch
				// "HTTP:" links as well.
				if (path.StartsWith("http:") || path.StartsWith("https:"))
				{
					// External URL path starts with http:// or https:// - nothing to do here because it can't be an attachment
					continue;
				}

				// Checked before any rewrite. It decides below between restoring from trash (file
				// missing) and copying into the notes folder (file present elsewhere).
				bool fileExistsLocally = File.Exists(path);

				// Ensure filename is OK
				string pathFilename = null;
				try
				{
					pathFilename = Path.GetFileNameWithoutExtension(path);
				}
				catch (ArgumentException)
				{
					// Invalid characters in path
					continue;
				}

				Guid pathFilenameGuid;
				// Only Guid-named files can be attachments. For any other name, this method
				// changes nothing in the notes.
				if (Guid.TryParse(pathFilename, out pathFilenameGuid))
				{
					// The first occurrence of the Guid is taken as the link. The nearest preceding
					// internal-protocol, file-protocol or base-marker prefix marks where the
					// link's path starts.
					int indexOfFilename = notes.IndexOf(pathFilename);
					// find the nearest preceding prefix of the link
					int indexOfUrlPrefix =
						Math.Max(
							Math.Max(
								notes.LastIndexOf(INTERNAL_FILE_PROTOCOL, indexOfFilename),
								notes.LastIndexOf(FILE_PROTOCOL, indexOfFilename)
							),
							notes.LastIndexOf("<!--BrainNotesBase-->", indexOfFilename)
						);
					if (indexOfUrlPrefix >= 0)
					{
						// The notes are split around the path's folder part: the text before the
						// prefix, and the text from the file name on. A rewrite joins these two
						// pieces with the base marker and a slash in between, which drops the old
						// folder.
						string originalNotesBeforeAttempt = notes.Substring(0, indexOfUrlPrefix);
						string originalNotesAfterAttempt = notes.Substring(indexOfFilename);

						string notesBetweenPrefixAndFilename = notes.Substring(indexOfUrlPrefix, (indexOfFilename - indexOfUrlPrefix));
						// A span longer than 260 characters, or one containing a newline or quote,
						// means the prefix found belongs to some other text, so this link is
						// skipped.
						if (notesBetweenPrefixAndFilename.Length > 260
							|| notesBetweenPrefixAndFilename.Contains('\n')
							|| notesBetweenPrefixAndFilename.Contains('"')
							|| notesBetweenPrefixAndFilename.Contains('\''))
						{
							// Filter out bad results of the above, extremely long filenames or
							// notes text included inside the link.
							logger.Warn(LogMessage.Create("RestoreMissingNotesAssetAttachments ignoring \"" + path + "\" in notes for " + sourceId));
							continue;
						}

						if (!fileExistsLocally)
						{
							// The link already points inside the notes folder, so a successful
							// restore puts the file where the link expects it and the notes stay
							// unchanged.
							if (path.StartsWith(notesFolder))
							{
								logger.Debug(LogMessage.Create("RestoreMissingNotesAssetAttachments #1 Restoring from trash: " + path));
								var r = BrainLogicConnector.RestoreAttachment(BrainId, sourceId, sourceType, path, new Guid(pathFilename), AttachmentType.NotesAsset);
							}
							else
							{
								logger.Debug(LogMessage.Create("RestoreMissingNotesAssetAttachments #2 Restoring from trash: " + path));
								if (BrainLogicConnector.RestoreAttachment(BrainId, sourceId, sourceType, path, new Guid(pathFilename), AttachmentType.NotesAsset).IsSuccess())
								{
									// The restored file lands in the notes folder, so the link is
									// rebased onto the base marker, and true tells the caller the
									// notes text changed.
									notes = originalNotesBeforeAttempt + "<!--BrainNotesBase-->/" + originalNotesAfterAttempt;
									result = true;
								}
							}
						}
						else
						{
							if (!path.StartsWith(notesFolder))
							{
								// We copy the files, not move them, so that we don't lose the source records.
								logger.Debug(LogMessage.Create("RestoreMissingNotesAssetAttachments #3 Copying from: " + path));
								var replacementGuid = Guid.NewGuid();  // Replace existing guid-based filename with a new one
								// The file name keeps its extension and only the Guid part is
								// swapped. For example, "g.png" becomes "n.png" when n is the new
								// id.
								var destinationPath = Path.Combine(GetNotesDirectory(sourceId), Path.GetFileName(path).Replace(pathFilename, replacementGuid.ToString()));

								File.Copy(path, destinationPath);
								AttachNotesAsset(destinationPath, sourceId, sourceType);
								// The Replace applies to the whole remaining text, so later links
								// to the same file also point to the new copy.
								notes = originalNotesBeforeAttempt + "<!--BrainNotesBase-->/" + originalNotesAfterAttempt.Replace(pathFilename, replacementGuid.ToString());
								result = true;
							}
							else
							{
								// The file sits inside the notes folder but was not in the folder
								// listing, so it is logged and left alone.
								logger.Warn(LogMessage.Create("RestoreMissingNotesAssetAttachments #4 File exists without attachment record : " + path));
							}
						}
					}
				}
			}

			// A caller-supplied asset folder takes precedence; null falls back to the notes
			// directory's base URL.
			string notesAssetPath = notesAssetFolder == null ? GetNotesBaseUrl(GetNotesDirectory(sourceId), useInternalProtocol) : notesAssetFolder;

			// Update links
			notes = MakeNotesReadyWithBaseUrl(notes, notesAssetPath, useInternalProtocol, embedVideos);

			return result;
		}

		public bool IsCurrentThought(Guid brainId, Guid thoughtId)
		{
			// Both the brain id and the active thought must match; a null active thought gives
			// false.
			return Brain.Id == brainId && IsCurrentThought(thoughtId);
		}

		public bool IsCurrentThought(Guid thoughtId)
		{
			return ActiveThought != null
				&& ActiveThought.Id == thoughtId;
		}

		public AttachmentsResponse SetAttachmentName(string title, Guid attachmentId)
		{
			logger.Debug(LogMessage.Create("Set Attachment Name to {0} for attachment ID {1}", title, attachmentId));
			// The file system event processor is paused for the duration of the connector call and
			// released when the using block ends, including when the call throws.
			using (fileSystemEventProcessor.GetPauseHandle())
			{
				var result = BrainLogicConnector.SetAttachmentName(Brain.Id, attachmentId, title);
				return result;
			}
		}

		public void SetAttachmentIndex(int newIndex, Guid attachmentGuid)
		{
			// Wraps the single attachment in a list and uses the multi-attachment overload.
			ResolvedAttachment attachment = GetAttachment(attachmentGuid);
			var attachmentToMove = new List<ResolvedAttachment>();
			attachmentToMove.Add(attachment);
			SetAttachmentIndex(newIndex, attachmentToMove);
		}

		/// <summary>
		/// Reorders attachments by giving the moved ones fractional Position values between their
		/// new neighbours. The list must be non-empty, and all items are treated as belonging to
		/// the source of the first one. newIndex is an index into the current ordered list, which
		/// still includes the items being moved.
		/// </summary>
		public void SetAttachmentIndex(int newIndex, List<ResolvedAttachment> attachmentsToMove)
		{
			var currentAttachments = GetAttachments(attachmentsToMove[0].SourceId, attachmentsToMove[0].SourceType, false, false).Item;
			var currentAttachmentIds = currentAttachments.Select(a => a.Id).ToList();
			var attachmentIdsToMove = attachmentsToMove.Select(a => a.Id).ToList();

			var preexistingStartPosition = currentAttachmentIds.IndexOf(attachmentsToMove[0].Id);
			bool isAlreadyContiguous = true;
			var lastMovedPosition = preexistingStartPosition;
			// Checks that the moved items already sit next to each other, in list order.
			for (int i = 1; i < attachmentsToMove.Count; i++)
			{
				var curId = currentAttachmentIds.IndexOf(attachmentsToMove[i].Id);
				if (curId != lastMovedPosition + 1)
				{
					isAlreadyContiguous = false;
					break;
				}
				lastMovedPosition = curId;
			}

			// A contiguous block dropped at any index from its start to just past its end keeps
			// the same order. For example, with start 2 and two items, newIndex 2, 3 or 4 needs no
			// update.
			if (isAlreadyContiguous && newIndex >= preexistingStartPosition && newIndex <= preexistingStartPosition + attachmentsToMove.Count)
			{
				// nothing changed since the moved set is still contiguous and nothing else would need to be compensated
				return;
			}

			ResolvedAttachment attachmentBefore = null;
			ResolvedAttachment attachmentAfter  = null;
			// Moved items are ignored here. The last other item before newIndex becomes the left
			// neighbour, and the first other item at or after newIndex becomes the right
			// neighbour.
			for (int i = 0; i < currentAttachments.Count; i++)
			{
				if (attachmentIdsToMove.Contains(currentAttachments[i].Id))
				{
					continue;
				}

				if (i >= newIndex)
				{
					attachmentAfter = currentAttachments[i];
					break;
				}
				else
				{
					attachmentBefore = currentAttachments[i];
				}
			}

			double startPosition, endPosition;
			// At either end of the list, a range of width 2 is made past the single neighbour. For
			// example, after Position 5 the range is 5 to 7, and before Position 1 it is -1 to 1.
			if (attachmentAfter == null)
			{
				if (attachmentBefore == null)
				{
					// There was only one attachment to start with, no-op
					return;
				}

				startPosition = attachmentBefore.Position;
				endPosition = attachmentBefore.Position + 2;
			}
			else if (attachmentBefore == null)
			{
				startPosition = attachmentAfter.Position - 2;
				endPosition = attachmentAfter.Position;
			}
			else
			{
				startPosition = attachmentBefore.Position;
				endPosition = attachmentAfter.Position;
			}

			// evenly space everything in the target range
			var step = (endPosition - startPosition) / (attachmentsToMove.Count + 1);
			for (int i = 0; i < attachmentsToMove.Count; i++)
			{
				SetAttachmentPosition(startPosition + (i + 1) * step, attachmentsToMove[i].Attachment.Id);
			}
		}

		public AttachmentsResponse SetAttachmentPosition(double position, Guid attachmentId)
		{
			logger.Debug(LogMessage.Create("Set Attachment Position to {0} for attachment ID {1}", position, attachmentId));
			var result = BrainLogicConnector.SetAttachmentPosition(Brain.Id, attachmentId, position);
			// Only the first returned attachment is merged into the in-memory graph, and only on
			// success.
			if (result.IsSuccess() && result.Data.Attachments != null && result.Data.Attachments.Count > 0)
			{
				// Update in memory model as well
				BrainGraph.Coalesce(result.Data.Attachments.FirstOrDefault());
			}

			return result;
		}

		public BasicResponse SetAttachmentLocation(string location, AttachmentType attachmentType, Guid attachmentId)
		{
			logger.Debug(LogMessage.Create("Set Attachment Location to {0} for attachment ID {1}", location, attachmentId));
			// The file system event processor is paused around the location change in the same way
			// as the rename.
			using (fileSystemEventProcessor.GetPauseHandle())
			{
				return BrainLogicConnector.SetAttachmentLocation(Brain.Id, attachmentId, attachmentType, location);
			}
		}

		/// <summary>
		/// Move a file or folder into welrelio's .data folder.
		/// </summary>
		/// <param name="attachment">The Attachment to move.</param>
		/// <param name="operation">Move or copy</param>
		/// <returns>The new path to the attachment</returns>
		public GenericResponse<string> MoveAttachmentIntoBrain(Attachment attachment, InOutBrainOperation operation)
		{
			// A source that is neither an existing file nor an existing directory alerts the user
			// and ends with a file-not-found error.
			if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
			{
				notificationManager.RaiseAlert(
					Localization.GetText("Message.Attachment.FileNotFound"),
					Localization.GetText("Message.Attachment.CannotOpenMissingFile", 1));
				return Response<GenericResponse<string>>.CreateError(Localization.GetText("Error.FileNotFound"));
			}

			if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalDirectory)
			{
				// Validate operations that would affect files that are already inside welrelio.
				string attachmentFullPath = BrainGraph.BrainFilePathResolver.ResolveFullAttachmentLocation(attachment);
				// Attachments already inside the brain are first checked for whether their full
				// resolved path may be moved. A refusal returns an error with no messages.
				if (CheckPathMoveOrDeleteState(attachmentFullPath) != MoveOrDeleteState.Allowed)
				{
					return Response<GenericResponse<string>>.CreateError((List<string>)null);
				}
			}

			string originalPath = attachment.Location;

			string targetNameError;
			if (!VerifyAttachmentNameLength(attachment.Type, originalPath, out targetNameError))
			{
				return Response<GenericResponse<string>>.CreateError(targetNameError);
			}

			string targetFileName = "";
			// External directories take the last path segment from Path.GetFileName; other types
			// take the Name of a DirectoryInfo built from the path.
			if (attachment.Type == AttachmentType.ExternalDirectory)
			{
				targetFileName = System.IO.Path.GetFileName(originalPath);
			}
			else
			{
				var originalDir = new DirectoryInfo(originalPath);
				targetFileName = originalDir.Name;
			}

			// File exist conflict
			var existingAttachmentsResponse = GetAttachments(attachment.SourceId, attachment.SourceType,
				restrictToCurrentThought: false, loadVersions: false);
			if (existingAttachmentsResponse.HasErrors())
			{
				return Response<GenericResponse<string>>.CreateError(existingAttachmentsResponse.Errors);
			}

			// The name clash check is case-insensitive and looks only at internal file and
			// directory attachments of the same source.
			var existingAttachment = existingAttachmentsResponse.Item.SingleOrDefault(a =>
				(a.Type == AttachmentType.InternalFile || a.Type == AttachmentType.InternalDirectory)
				&& a.Name.ToLower() == attachment.Name.ToLower());

			if (existingAttachment != null)
			{
				// How to handle?
				// 1. Replace
				// 2. Cancel
				// 3. Append Name
				var dialogTitle =
					Localization.GetText("Dialog.FileExistConflict.Title");
				var dialogText =
					Localization.GetText("Dialog.FileExistConflict.Text");

				var replaceText = Localization.GetText("Dialog.FileExistConflict.Replace");
				var stopText = Localization.GetText("Dialog.FileExistConflict.Stop");
				var keepBothText = Localization.GetText("Dialog.FileExistConflict.KeepBoth");

				var result = notificationManager.RaiseAlertForResult(dialogTitle, dialogText,
					stopText, keepBothText, replaceText);

				// Replace removes the existing attachment before the move. Keep both derives a
				// free name from the existing file's path. Any other answer cancels, and
				// cancelling returns success with an empty path.
				if (result == replaceText)
				{
					var attachmentRemovalResult = RemoveAttachment(existingAttachment.Id, true);
					if (attachmentRemovalResult.HasErrors())
					{
						return Response<GenericResponse<string>>.CreateError(attachmentRemovalResult.Errors);
					}
				}
				else if (result == keepBothText)
				{
					targetFileName = Path.GetFileName(FileManager.GetNewPathIfDuplicateNameExists(existingAttachment.LocalFilePath));
				}
				else
				{
					return GenericResponse<string>.CreateSuccess("");
				}
			}

			// Actual file move
			string targetFilePath = null;
			// The move is done with the file system event processor paused.
			using (fileSystemEventProcessor.GetPauseHandle())
			{
				var attachmentsFolderPath = Brain.BrainFilePathResolver.ResolveAttachmentsDirectory(attachment.SourceId);
				Directory.CreateDirectory(attachmentsFolderPath);

				// Only external files and directories are moved. Internal types pass the checks
				// above but end here with an error.
				if (attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.ExternalDirectory)
				{
					targetFilePath = Path.Combine(attachmentsFolderPath, targetFileName);

					var moveResult = BrainLogicConnector.MoveAttachmentInOrOutOfBrain(BrainId, attachment.Id, originalPath, targetFilePath, operation);
					if (moveResult.IsSuccess())
					{
						if (attachment.Type == AttachmentType.ExternalDirectory)
						{
							// A moved directory can bring in many files, so the source's
							// attachments are refreshed from the folder.
							UpdateAttachmentsBasedOnFolder(attachment.SourceId, attachment.SourceType);
						}
					}
					else if (moveResult.HasErrors())
					{
						notificationManager.RaiseAlert(Localization.GetText("Error.UnexpectedError"), moveResult.Errors[0], Localization.GetText("Button.OK"));
						return Response<GenericResponse<string>>.CreateError(moveResult.Errors);
					}
				}
				else
				{
					return Response<GenericResponse<string>>.CreateError($"Invalid attachment type {attachment.Type}");
				}
			}

			// The returned path is the target inside the source's attachments directory.
			return GenericResponse<string>.CreateSuccess(targetFilePath);
		}
	}
}
