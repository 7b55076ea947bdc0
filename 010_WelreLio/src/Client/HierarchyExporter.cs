using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using WelreLio.Core;
using WelreLio.Core.Engine;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using System.Linq;
using WelreLio.Core.Model.Search;

namespace WelreLio.Client
{
	public class HierarchyExporter
	{
		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.HierarchyExporter");

		private static readonly bool FAVOR_LARGE_GROUPS = true;  //if a child has two parents that are not in line with each other (farther in the hierarchy, such as parent's parent), then we need to choose one of them to steer the exported folder and file structure

		private const int MAX_FILENAME_LENGTH = 25;
		private const string PATH_SEPARATOR = " ::NEXT_ID:: ";

		private const string REFERENCE_PREFIX = "# ";
		private const string NOTE_PREFIX = "- ";
		private const string LINK_PREFIX = "+ ";

		private readonly BrainContext brainContext;
		private readonly ThoughtClipboardBundle bundle;
		private List<ThoughtIdWithPath> processedThoughts = new List<ThoughtIdWithPath>();

		public HierarchyExporter(BrainContext brainContext, ThoughtClipboardBundle bundle)
		{
			this.brainContext = brainContext;
			this.bundle = bundle;
		}

		public void Process()
		{
			processedThoughts = new List<ThoughtIdWithPath>();

			var ids = bundle.NormalThoughts.Select(t => t.Id).ToList();

			var currentParents = new List<Guid>();

			var idToThoughtIdWithPath = new Dictionary<Guid, ThoughtIdWithPath>();

			//first add root nodes (thoughts with no parents)
			foreach (var rootNodeId in ids.Where(i => GetParents(i).Count == 0))
			{
				currentParents.Add(rootNodeId);

				var pathIds = new List<Guid>();
				pathIds.Add(rootNodeId);

				var thoughtIdWithPath = GetThoughtIdWithPath(rootNodeId, pathIds);

				processedThoughts.Add(thoughtIdWithPath);
				idToThoughtIdWithPath.Add(rootNodeId, thoughtIdWithPath);
			}

			//add remaining children of root nodes (we have to do this for each parent in sequence - root children first, next level after all root children, etc.)
			for (int i = 0; i < currentParents.Count; i++)
			{
				ProccessChildren(currentParents[i], currentParents, processedThoughts, idToThoughtIdWithPath);
			}

			//now add any disconnected hierarchies (disconnected from root node parents)
			while (processedThoughts.Count != ids.Count)
			{
				var firstUnprocessedId = ids.First(id => !idToThoughtIdWithPath.ContainsKey(id));

				var traversed = new HashSet<Guid>();
				var currentChildren = new HashSet<Guid>();
				currentChildren.Add(firstUnprocessedId);

				var nextParentId = Guid.Empty;

				//now traverse up the hierarchy until we reach a node we have already processed
				while (true)
				{
					var stageChildren = new HashSet<Guid>();

					foreach (var childId in currentChildren)
					{
						var myparentIds = GetParents(childId).Select(t => t.Id).ToList();

						//if we hit a node that has already been traversed or processed, we can stop
						if (myparentIds.FirstOrDefault(id => traversed.Contains(id)) != Guid.Empty)
						{
							nextParentId = childId;
							break;
						}

						//go one step further up the hierarchy
						foreach (var parentId in myparentIds)
							stageChildren.Add(parentId);

						traversed.Add(childId);
					}

					if (nextParentId != Guid.Empty)
						break;

					// If no child has any parent, stageChildren is empty and this loop never ends.
					// A thought with no parents is a root, though, and was placed in the first
					// pass.
					currentChildren = stageChildren;
				}


				//now add the found parent and all direct children (recursively)

				currentParents.Add(nextParentId);

				var pathIds2 = new List<Guid>(); 
				pathIds2.Add(nextParentId);

				var thoughtIdWithPath2 = GetThoughtIdWithPath(nextParentId, pathIds2);

				processedThoughts.Add(thoughtIdWithPath2);
				idToThoughtIdWithPath.Add(nextParentId, thoughtIdWithPath2);

				// This runs only over the entry just added and whatever ProccessChildren appends
				// after it. Earlier parents were already expanded, and their unplaced children
				// belong to this new group.
				for (int i = currentParents.Count - 1; i < currentParents.Count; i++)
				{
					ProccessChildren(currentParents[i], currentParents, processedThoughts, idToThoughtIdWithPath);
				}
			}

			//reconnect multi-parent children into their original parents

			foreach (var id in ids)
			{
				var parents = GetParents(id);
				if (parents.Count == 0)
					continue;

				//this can happen when multiple roots are selected and the exported hiearchy merges them into a single one (such as cyclical loop with a root)
				if (!idToThoughtIdWithPath.ContainsKey(id))
					continue;

				//remove the actual folder parent (last id is the id itself)
				var pathIds = idToThoughtIdWithPath[id].PathIds;
				if (pathIds.Count < 2)
					continue;

				// The second-to-last entry of the path is the parent used as the folder. Every
				// other real parent gets an extra reference entry under its own path.
				var officialParentId = pathIds[pathIds.Count - 2];

				//for each folder parent which is also a real parent, re-connect it now as a child (they will be listed after the folder structure and marked as references with special character)
				foreach (var parent in parents.Where(p => p.Id != officialParentId))
				{
					var refPathIds = new List<Guid>();

					// This assumes every parent of a placed thought was placed too. A parent
					// missing from the map throws KeyNotFoundException.
					var parentPathWithPath = idToThoughtIdWithPath[parent.Id];
					refPathIds.AddRange(parentPathWithPath.PathIds);
					refPathIds.Add(id);

					var refThoughtIdWithPath = GetThoughtIdWithPath(id, refPathIds);
					refThoughtIdWithPath.IsReference = true;

					processedThoughts.Add(refThoughtIdWithPath);
				}
			}

			//sort the lines to make the groups work properly (ensure that parents are preceding children both in text and folder structure)
			processedThoughts.Sort();
		}

		public string GetHierarchyAsString(bool includeNotes)
		{
			var stringBuilder = new StringBuilder();

			var lf = PlatformInfo.IsWindows ? "\r\n" : "\n";

			foreach (var thoughtIdWithPath in processedThoughts)
			{
				// Path length is the depth, so a root gets no tabs and its notes and links get
				// one. Notes and links are always one level deeper than their thought.
				var level = thoughtIdWithPath.PathIds.Count;

				for (var i = 0; i < level - 1; i++)
					stringBuilder.Append("\t");

				if (thoughtIdWithPath.IsReference)
					stringBuilder.Append(REFERENCE_PREFIX);

				stringBuilder.Append(GetThoughtName(thoughtIdWithPath.Id) + lf);

				//make sure we don't try to export notes for child replicas - it will copy the parent (instead of adjacent) content which does not make sense
				if (!thoughtIdWithPath.IsReference && includeNotes)
				{
					var prefix = "";

					for (var i = 0; i < level; ++i)
						prefix += "\t";

					var urlAddresses = GetUrlAddresses(thoughtIdWithPath.Id);
					foreach (var url in urlAddresses)
						stringBuilder.Append(prefix + LINK_PREFIX + url + lf);

					var notesContent = GetNotesContent(thoughtIdWithPath.Id);

					if (!string.IsNullOrWhiteSpace(notesContent))
					{
						// A note with "\r\n" line endings keeps the "\r" at the end of each line.
						var lines = notesContent.Split('\n');

						foreach (var line in lines)
							stringBuilder.Append(prefix + NOTE_PREFIX + line + lf);
					}
				}
			}

			return stringBuilder.ToString();
		}

		public void OutputAsFolders(string basePath, Notification notification, NotificationManager notificationManager, CancellationToken cancellationToken, Action<string, string> createSymbolicLinkDelegate, Action<NotesResponse, string, string> writeNotesToFileDelegate)
		{
			Directory.CreateDirectory(basePath);

			var idToFileNameMapping = new Dictionary<Guid, string>();
			var idToFullPathMapping = new Dictionary<Guid, string>();
			var fullPaths = new HashSet<string>();

			var links = new List<ThoughtIdWithPath>();

			notification.ProgressIndicator = NotificationProgressIndicator.ValueAndMessage;
			notification.SubProgressIndicator = NotificationProgressIndicator.None; //we don't have a sub-progress yet
			notification.Message = Localization.GetText("ExportDialog.CreatingFoldersAndFiles");
			notification.Progress = 5;
			notificationManager.BroadcastNotification(notification);

			var count = processedThoughts.Count;

			int progress = 0;

			//go over the folders and files structure and create the actual files and folders (first one root level, then the nested ones, and so on)
			foreach (var thoughtIdWithPath in processedThoughts)
			{
				var parentPath = new StringBuilder();

				// This relies on the sorted order: every ancestor already has its folder name in
				// idToFileNameMapping.
				if (thoughtIdWithPath.PathIds.Count > 1)
					for (var i = 0; i < thoughtIdWithPath.PathIds.Count - 1; ++i)
						parentPath.Append(idToFileNameMapping[thoughtIdWithPath.PathIds[i]] + "/");

				var parent = parentPath.ToString();
				// A reference entry also gets a name here, but it is not added to fullPaths. The
				// name is worked out again in the link pass under the real parent path.
				var name = GetFolderName(parent, thoughtIdWithPath.Id, fullPaths);
				var fullName = parent + name;

				if (!thoughtIdWithPath.IsReference)
				{
					idToFileNameMapping.Add(thoughtIdWithPath.Id, name);

					idToFullPathMapping.Add(thoughtIdWithPath.Id, fullName);

					fullPaths.Add(fullName);

					Directory.CreateDirectory(basePath + "/" + fullName);

					CopyAttachmentsToPath(thoughtIdWithPath.Id, basePath + "/" + fullName, createSymbolicLinkDelegate, writeNotesToFileDelegate);
				}
				else
				{
					//needed for after we create all folder-thoughts, so that we can create file system links to these folders
					links.Add(thoughtIdWithPath);
				}

				progress++;

				// Folder creation covers 5 to 98 percent. For example, 10 of 40 items gives 5 +
				// (int)(93 * 0.25) = 28.
				notification.Progress = 5 + (int) (93 * ((double)progress / (double)count));
				notificationManager.BroadcastNotification(notification);

				if (cancellationToken.IsCancellationRequested)
					return;
			}

			//now create all links (since now we have created all the thought folders and can create links to them)

			notification.Message = Localization.GetText("ExportDialog.CreatingFolderLinks");
			notification.Progress = 98; //we consider creating the links the last 2%
			notification.SubProgressIndicator = NotificationProgressIndicator.ProgressAndValue; //we now have sub-progress
			notificationManager.BroadcastNotification(notification);

			foreach (var link in links)
			{
				//to get the real parent - since what we have is the structure of all the replicas now
				var realParentId = link.PathIds[link.PathIds.Count - 2]; 

				// The unique-name check compares against fullPaths, whose entries have a "/"
				// between parent and name, so the parent path is passed with a trailing slash.
				var name = GetFolderName(idToFullPathMapping[realParentId] + "/", link.Id, fullPaths);
				var fullName = idToFullPathMapping[realParentId] + "/" + name;

				fullPaths.Add(fullName);

				// The target folder exists already, since every non-reference entry was created in
				// the first loop.
				createSymbolicLinkDelegate(basePath + "/" + fullName,  basePath + "/" + idToFullPathMapping[link.Id]);

				if (cancellationToken.IsCancellationRequested)
					return;
			}
		}

		private void CopyAttachmentsToPath(Guid id, string path, Action<string, string> createSymbolicLinkDelegate, Action<NotesResponse, string, string> writeNotesToFileDelegate)
		{
			const string hiddenNotesDir = ".notes-assets";

			var internalFileAttachments = GetInternalFileAttachments(id);

			foreach (var file in internalFileAttachments)
			{
				var attachment = brainContext.GetAttachment(file.Id);

				if (attachment.Type == AttachmentType.File)
				{
					if (File.Exists(attachment.LocalFilePath))
					{
						var toLocalPath = path + "/" + attachment.Name;
						// Two attachments with the same Name on one thought would collide. The
						// first copy wins and later ones are only logged.
						if (!File.Exists(toLocalPath))
							File.Copy(attachment.LocalFilePath,toLocalPath );
						else
							logger.Warn(LogMessage.Create("Already copied (duplicate attachment record most likely): " + toLocalPath));
					}
					else
					{
						logger.Warn(LogMessage.Create("File does not exist: " + attachment.LocalFilePath));
					}
				}
				else if (attachment.Type == AttachmentType.Directory)
				{
					if (Directory.Exists(attachment.LocalFilePath))
						Utils.CopyDirectory(attachment.LocalFilePath, path + "/" + attachment.Name, true, true);
					else
					{
						logger.Warn(LogMessage.Create("Folder does not exist: " + attachment.LocalFilePath)); 
					}
				}
			}

			var externalFileAttachments = GetExternalFileAttachments(id);

			foreach (var file in externalFileAttachments)
			{
				var attachment = brainContext.GetAttachment(file.Id);

				createSymbolicLinkDelegate(path + "/" + attachment.Name, attachment.LocalFilePath);
			}

			var notes = brainContext.GetNotes(id, Attachment.SourceKind.Thought, false, true, false, hiddenNotesDir);

			writeNotesToFileDelegate(notes, path, hiddenNotesDir);

			var notesAssetAttachments = GetNotesAssetAttachments(id);

			foreach (var notesAsset in notesAssetAttachments)
			{
				var att = brainContext.GetAttachment(notesAsset.Id);

				if (File.Exists(att.LocalFilePath))
				{
					var toLocalPath = path + "/" + hiddenNotesDir;
					System.IO.Directory.CreateDirectory(toLocalPath);
					// File.Copy throws if two notes assets share a name.
					File.Copy(att.LocalFilePath, toLocalPath + "/" + att.Name);
				}
				else
				{
					logger.Warn(LogMessage.Create("Notes asset file is missing - ignored (" + att.LocalFilePath + ")"));
				}
			}

			//for URLs, we need to first take the name AND then truncate it to the standard max length
			var urlAttachments = GetUrlAttachments(id);

			foreach (var url in urlAttachments)
			{
				var att = brainContext.GetAttachment(url.Id);
				// Plain "\n" content in the INI-style .url shortcut format. The name is filtered
				// and truncated before ".url" is added, so the extension is never cut off.
				var content = "[InternetShortcut]\nURL=" + att.Location;

				File.WriteAllText(path + "/" + GetFilteredAndTruncatedName(att.Name) + ".url", content, new UTF8Encoding());
			}
		}

		private string GetFilteredAndTruncatedName(string name)
		{
			name = Utils.FilterIllegalFilenameCharacters(name, false, true);

			if (name.Length > MAX_FILENAME_LENGTH)
				name = name.Substring(0, MAX_FILENAME_LENGTH).Trim();

			return name.Trim();
		}

		private string GetFolderName(string parentPath, Guid thoughtId, HashSet<string> existingPaths)
		{
			var name = GetThoughtName(thoughtId);
			
			name = GetFilteredAndTruncatedName(name);

			//make sure we don't end with a dot or a space
			var lastLetterIndex = name.Length;

			// Trailing dots and spaces are removed because Windows does not allow them at the end
			// of folder names. A name made only of them, or an empty one, becomes "-".
			while (lastLetterIndex > 0 && (name[lastLetterIndex - 1] == '.' || name[lastLetterIndex - 1] == ' '))
				lastLetterIndex--;

			if (lastLetterIndex == 0)
				name = "-";
			else
				name = lastLetterIndex == name.Length ? name : name.Remove(lastLetterIndex);

			if (!existingPaths.Contains(parentPath + name))
				return name;
			
			//keep trying to add little bit at the end until you find a unique path
			var index = 2;

			while (true)
			{
				// Duplicates get " (2)", " (3)" and so on, counting from 2 until the parent path
				// plus the name is free.
				var attemptName = string.Format("{0} ({1})", name, index); 

				if (!existingPaths.Contains(parentPath + attemptName))
					return attemptName;
				
				index++;
			}
		}

		private void ProccessChildren(Guid currentParentId, List<Guid> currentParents, List<ThoughtIdWithPath> processedThoughts, Dictionary<Guid, ThoughtIdWithPath> idToThoughtIdWithPath)
		{
			var children = GetChildren(currentParentId);

			foreach (var child in children)
			{
				//skip it if already processed
				if (idToThoughtIdWithPath.ContainsKey(child.Id))
					continue;

				var selectedParentId = Guid.Empty;

				var matchCount = 0;

				//figure out which parent this item should follow (if more than once, it can only live in one place - the other parent's replicas will be created using links)
				foreach (var cp in GetParents(child.Id))
				{
					//see if the parent has been processed (is in the list of folders)
					if (currentParents.Contains(cp.Id))
					{
						matchCount++;
						
						selectedParentId = cp.Id;
					}
				}

				if (matchCount == 0)
					throw new Exception("Logical error - no parents on the current parent list");

				// Several placed parents: pick the one with the most children (or the fewest, when
				// FAVOR_LARGE_GROUPS is off). The first one wins a tie. Without this step
				// selectedParentId would be the last match found.
				if (matchCount > 1)
				{
					var smallestGroupSize = -1;
					var biggestGroupSize = -1;

					foreach (var cp in GetParents(child.Id))
					{
						//see if the parent has been processed (is in the list of folders)
						if (currentParents.Contains(cp.Id))
						{
							var parentsChildrenGroupSize = GetChildren(cp.Id).Count;

							if (FAVOR_LARGE_GROUPS)
							{
								if (biggestGroupSize == -1 || parentsChildrenGroupSize > biggestGroupSize)
								{
									biggestGroupSize = parentsChildrenGroupSize;

									selectedParentId = cp.Id;
								}
							}
							else
							{
								if (smallestGroupSize == -1 || parentsChildrenGroupSize < smallestGroupSize)
								{
									smallestGroupSize = parentsChildrenGroupSize;

									selectedParentId = cp.Id;
								}
							}
						}
					}
				}

				//process this child
				var parentPath = new List<Guid>();
				var parentPathWithPath = idToThoughtIdWithPath[selectedParentId];
				if (parentPathWithPath != null && parentPathWithPath.PathIds != null)
					parentPath.AddRange(parentPathWithPath.PathIds);

				var gainingId = child.Id;
				parentPath.Add(gainingId);

				var thoughtIdWithPath = GetThoughtIdWithPath(gainingId, parentPath);

				processedThoughts.Add(thoughtIdWithPath);
				idToThoughtIdWithPath.Add(gainingId, thoughtIdWithPath);

				currentParents.Add(gainingId);
			}
		}

		private string GetThoughtName(Guid thoughtId, bool includeHiddenPrefixes = false)
		{
			if (includeHiddenPrefixes)
				return bundle.NormalThoughts.Single(t => t.Id == thoughtId).Name;
			else
				return bundle.NormalThoughts.Single(t => t.Id == thoughtId).CleanedUpName;
		}

		private List<Thought> GetChildren(Guid thoughtId)
		{
			var childIds = bundle.Links.Where(l => l.Kind == LinkKind.Child &&  l.Relation == LinkRelation.Child && l.ThoughtIdA == thoughtId).Select(l => l.ThoughtIdB).ToList();

			return bundle.NormalThoughts.Where(t => childIds.Contains(t.Id)).ToList();
		}

		private List<Thought> GetParents(Guid thoughtId)
		{
			var parentIds = bundle.Links.Where(l => l.Kind == LinkKind.Child && l.Relation == LinkRelation.Child && l.ThoughtIdB == thoughtId).Select(m => m.ThoughtIdA).ToList();

			//this allows parent links to sibling links to be ignored, for example (may not be all parents are thoughts, for example, there is link world and other kinds)
			return bundle.NormalThoughts.Where(t => parentIds.Contains(t.Id)).ToList();
		}

		private List<Attachment> GetUrlAttachments(Guid thoughtId)
		{
			return bundle.Attachments.Where(a => a.SourceId == thoughtId && a.Type == AttachmentType.Url).ToList();
		}

		private List<Attachment> GetNotesAssetAttachments(Guid thoughtId)
		{
			return bundle.Attachments.Where(a => a.SourceId == thoughtId && (a.Type == AttachmentType.NotesImage || a.Type == AttachmentType.NotesFile)).ToList();
		}

		private List<Attachment> GetInternalFileAttachments(Guid thoughtId)
		{
			return bundle.Attachments.Where(a => a.SourceId == thoughtId && (a.Type == AttachmentType.File || a.Type == AttachmentType.Directory)).ToList();
		}

		private List<Attachment> GetExternalFileAttachments(Guid thoughtId)
		{
			return bundle.Attachments.Where(a => a.SourceId == thoughtId && (a.Type == AttachmentType.FileLink || a.Type == AttachmentType.DirectoryLink)).ToList();
		}

		private List<Attachment> GetIconAttachments(Guid thoughtId)
		{
			return bundle.Attachments.Where(a => a.SourceId == thoughtId && a.Type == AttachmentType.Icon).ToList();
		}

		private List<string> GetUrlAddresses(Guid thoughtId)
		{
			return bundle.Attachments.Where(a => a.SourceId == thoughtId && a.Type == AttachmentType.Url).Select(a => a.Location).ToList();
		}

		private string GetNotesContent(Guid thoughtId)
		{
			// Only the most recently modified note attachment is read. If there is none, or its
			// blob is missing, the result is "".
			var notesAttachments = bundle.Attachments.Where(a => a.SourceId == thoughtId && a.IsNote).OrderByDescending(a => a.ModificationDateTime).ToList();

			var notesAttachment = notesAttachments.FirstOrDefault();

			if (notesAttachment == null)
				return "";

			using (var resp = brainContext.ReadAttachmentFile(notesAttachment.Id))
			{
				if (!resp.BlobExists)
					return "";

				using (var reader = new StreamReader(resp.Stream))
				{
					return reader.ReadToEnd();
				}
			}
		}

		private class ThoughtIdWithPath : IComparable<object>
		{
			private string path;

			public bool IsReference { get; set; }

			public Guid Id { get; private set; }
			public List<Guid> PathIds { get; private set; }

			public ThoughtIdWithPath(Guid id, List<Guid> pathIds, string path)
			{
				Id = id;
				PathIds = pathIds;

				this.path = path;
			}

			public int CompareTo(object other)
			{
				// The comparison works on the path text, so thoughts whose name paths are equal in
				// lowercase sort in no fixed order.
				return Utils.NumberCompareString(this.path, ((ThoughtIdWithPath) other).path);
			}
		}

		private ThoughtIdWithPath GetThoughtIdWithPath(Guid thoughtId, List<Guid> pathIds)
		{
			var path = "";

			foreach (var pathThoughtId in pathIds)
				path += GetThoughtName(pathThoughtId, true) + PATH_SEPARATOR;

			return new ThoughtIdWithPath(thoughtId, pathIds, path.ToLower());
		}
	}
}
