/*
 * Turns a snapshot of thoughts and their parent-child links into a tree, then writes it out as an
 * indented text outline or as a folder hierarchy on disk. BuildTree must run first: it fills the
 * shared _nodes list, and both GetOutline and ExportToFolder only read that list. Each node
 * records its full ancestry from a root. A thought with several parents gets one real node under a
 * chosen parent, plus link nodes under each other parent. The folder export creates real folders
 * and copies attachments first, then has the caller create links once every target folder path is
 * known.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Snapshots;
using WelreLio.Core.Storage;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Export
{
	public class FolderTreeExporter
	{
		/// <summary>
		/// Folder names are cut to this many characters after sanitising, before trailing dots and
		/// spaces are stripped.
		/// </summary>
		private const int MaxFolderNameLength = 25;

		private readonly BrainStore _store;
		private readonly BrainSnapshot _snapshot;
		/// <summary>
		/// Ordered list of tree nodes filled by BuildTree; after its final sort, every consumer
		/// walks this list in order.
		/// </summary>
		private List<TreeNode> _nodes = new List<TreeNode>();

		public FolderTreeExporter(BrainStore store, BrainSnapshot snapshot)
		{
			_store = store;
			_snapshot = snapshot;
		}

		/// <summary>
		/// Rebuilds _nodes from scratch in four passes: place the roots, place everything reachable
		/// from them, break unreached groups by promoting one thought to a root, then add link
		/// nodes for extra parents.
		/// </summary>
		public void BuildTree()
		{
			_nodes = new List<TreeNode>();

			var thoughtIds = _snapshot.Thoughts
									  .Select(thought => thought.Id)
									  .ToList();

			// Doubles as a work queue: AddChildren appends to it, so the loop below keeps going
			// until every thought reachable from a root is placed.
			var placedIds = new List<Guid>();

			var nodesById = new Dictionary<Guid, TreeNode>();

			// NOTE: We will add the root nodes to a separate list and prepend them
			//       in order to make sure the roots are processed first.
			foreach (var rootId in thoughtIds.Where(id => GetParents(id).Count == 0))
			{
				placedIds.Add(rootId);

				var rootAncestry = new List<Guid>();
				rootAncestry.Add(rootId);

				var rootNode = CreateNode(rootId, rootAncestry);

				_nodes.Add(rootNode);
				nodesById.Add(rootId, rootNode);
			}

			for (var index = 0; index < placedIds.Count; index++)
			{
				AddChildren(placedIds[index], placedIds, _nodes, nodesById);
			}

			// Thoughts left over at this point are reachable only through parents that are
			// themselves unplaced, so each pass promotes one of them to a root and expands from
			// it.
			while (_nodes.Count != thoughtIds.Count)
			{
				// NOTE: We start at a random node.  For now we will just choose
				//       the first node that is not part of the tree.
				var startId = thoughtIds.First(id => !nodesById.ContainsKey(id));

				var visitedIds = new HashSet<Guid>();

				var frontierIds = new HashSet<Guid>();
				frontierIds.Add(startId);

				var cycleId = Guid.Empty;

				while (true)
				{
					// NOTE: It is possible that a group of nodes form their own little
					//       sub-tree.  It is also possible that a group of nodes from
					//       a cycle.  Either way, we need some sort of algorithm that
					//       bounces along links choosing the first node until all
					//       branches to leaves are checked.
					var nextIds = new HashSet<Guid>();

					// Walks upward one parent level per pass; the first frontier thought with an
					// already visited parent becomes the new root.
					foreach (var frontierId in frontierIds)
					{
						var parentIds = GetParents(frontierId)
							.Select(parent => parent.Id)
							.ToList();

						if (parentIds.FirstOrDefault(parentId => visitedIds.Contains(parentId)) != Guid.Empty)
						{
							cycleId = frontierId;
							break;
						}

						foreach (var parentId in parentIds)
						{
							nextIds.Add(parentId);
						}

						visitedIds.Add(frontierId);
					}

					if (cycleId != Guid.Empty)
					{
						break;
					}

					frontierIds = nextIds;
				}

				placedIds.Add(cycleId);

				var cycleAncestry = new List<Guid>();
				cycleAncestry.Add(cycleId);

				var cycleNode = CreateNode(cycleId, cycleAncestry);

				_nodes.Add(cycleNode);
				nodesById.Add(cycleId, cycleNode);

				// Starts at the just-added root and runs on as AddChildren appends its
				// descendants, so only the new subtree is expanded.
				for (var index = placedIds.Count - 1; index < placedIds.Count; index++)
				{
					AddChildren(placedIds[index], placedIds, _nodes, nodesById);
				}
			}

			// NOTE: A thought with more than one parent is also listed as a link under each of its other parents.
			foreach (var thoughtId in thoughtIds)
			{
				var parents = GetParents(thoughtId);

				if (parents.Count != 0 &&
					nodesById.ContainsKey(thoughtId))
				{
					var ancestry = nodesById[thoughtId].Ancestry;
					// A promoted root has a one-entry ancestry, so it gets no link nodes even if
					// it has parents.
					if (ancestry.Count >= 2)
					{
						// The second-to-last ancestry entry is the parent chosen by AddChildren;
						// every other parent gets a link node.
						var treeParentId = ancestry[ancestry.Count - 2];

						foreach (var parent in parents.Where(candidate => candidate.Id != treeParentId))
						{
							var linkAncestry = new List<Guid>();

							var parentNode = nodesById[parent.Id];

							linkAncestry.AddRange(parentNode.Ancestry);
							linkAncestry.Add(thoughtId);

							var linkNode = CreateNode(thoughtId, linkAncestry);
							linkNode.IsLink = true;

							_nodes.Add(linkNode);
						}
					}
				}
			}

			// Sorts by each node's lower-cased chain of ancestor names, so nodes that share
			// ancestors share a key prefix.
			_nodes.Sort();
		}

		/// <summary>
		/// Emits one line per node, in sorted order: one indent unit per level below the root, the
		/// link marker for link nodes, then the display name. With details, real nodes are followed
		/// by their URLs and notes lines at one level deeper.
		/// </summary>
		public string GetOutline(bool includeDetails)
		{
			var builder = new StringBuilder();

			var newLine = Platform.IsWindows
				? Unscramble("®\u00A0", "")
				: Unscramble("A", "»í7j\u0006øHLÔy");

			foreach (var node in _nodes)
			{
				// NOTE: Add indentation characters to the string builder.
				var depth = node.Ancestry.Count;
				for (var level = 0; level < depth - 1; level++)
				{
					builder.Append(Unscramble("z", ""));
				}

				if (node.IsLink)
				{
					builder.Append(LinkMarker);
				}

				// NOTE: Add text to the string builder.
				builder.Append(GetThoughtName(node.ThoughtId, false) + newLine);

				if (!node.IsLink &&
					includeDetails)
				{
					var indent = "";
					for (var level = 0; level < depth; level++)
					{
						indent += Unscramble("ý", "Ø\u001D+ÓÍ\u0083");
					}

					foreach (var url in GetUrls(node.ThoughtId))
					{
						builder.Append(indent + UrlPrefix + url + newLine);
					}

					var notes = GetNotes(node.ThoughtId);

					if (!string.IsNullOrWhiteSpace(notes))
					{
						// Only the newline is split on, so any carriage returns stay at the ends
						// of the note lines.
						foreach (var line in notes.Split('\n'))
						{
							builder.Append(indent + NotesPrefix + line + newLine);
						}
					}
				}
			}

			return builder.ToString();
		}

		/// <summary>
		/// Paths are built relative to rootFolder from folder names already assigned to ancestors,
		/// so each ancestor must come before its descendants in _nodes. Cancellation is checked
		/// after each node and each link, and leaves whatever was already written.
		/// </summary>
		public void ExportToFolder(string rootFolder, ProgressInfo progress, IProgressReporter reporter, CancellationToken cancellationToken, Action<string, string> createLink, Action<NotesExport, string, string> writeNotes)
		{
			Directory.CreateDirectory(rootFolder);

			var folderNames = new Dictionary<Guid, string>();

			var folderPaths = new Dictionary<Guid, string>();

			var usedPaths = new HashSet<string>();

			var linkNodes = new List<TreeNode>();

			progress.OverallState = ProgressState.Running;
			progress.StepState = ProgressState.Idle;
			progress.Message = Localizer.GetText(Unscramble("\u008A®\u00AD\u008B\u0099\u0086½hicyz\nh@\\!3';;%\u0005\u001D\u001C\u001AôþÕõÆïÙÛÛ¶", "\u0091NÍ\"é<\u001F.|ç'NNõ°Ãã8"), 0, false);
			progress.Percent = 5;

			reporter.Report(progress);

			// Folder creation spans 5 to 98 percent: with 200 nodes, after 100 the value is 5 +
			// (int)(93 * 0.5) = 51.
			var total = _nodes.Count;
			var done = 0;

			foreach (var node in _nodes)
			{
				var parentPathBuilder = new StringBuilder();
				if (node.Ancestry.Count > 1)
				{
					for (var index = 0; index < node.Ancestry.Count - 1; index++)
					{
						parentPathBuilder.Append(folderNames[node.Ancestry[index]] + Unscramble(";", ""));
					}
				}
				var parentPath = parentPathBuilder.ToString();
				var folderName = GetUniqueFolderName(parentPath, node.ThoughtId, usedPaths);
				var relativePath = parentPath + folderName;
				// Link nodes are deferred because the folder they point to may not exist yet.
				if (!node.IsLink)
				{
					folderNames.Add(node.ThoughtId, folderName);
					folderPaths.Add(node.ThoughtId, relativePath);
					usedPaths.Add(relativePath);

					Directory.CreateDirectory(rootFolder + Unscramble("ª", "") + relativePath);
					ExportAttachments(node.ThoughtId, rootFolder + Unscramble("}", "\u001Aé\u0011=ÇÎå") + relativePath, createLink, writeNotes);
				}
				else
				{
					linkNodes.Add(node);
				}

				done++;
				progress.Percent = 5 + (int)(93.0 * ((double)done / (double)total));
				reporter.Report(progress);

				if (cancellationToken.IsCancellationRequested)
				{
					return;
				}
			}

			progress.Message = Localizer.GetText(Unscramble("", "æ\u0015µ\u0094aãc>Aññ+"), 0, false);
			progress.Percent = 98;
			progress.StepState = ProgressState.Finished;

			reporter.Report(progress);

			// By now every real thought has a folder path, so both the link location and its
			// target resolve.
			foreach (var linkNode in linkNodes)
			{
				var parentId = linkNode.Ancestry[linkNode.Ancestry.Count - 2];

				// The name is checked against usedPaths, which also holds real folders, so a link
				// cannot take the path of an existing folder.
				var linkName = GetUniqueFolderName(folderPaths[parentId], linkNode.ThoughtId, usedPaths);

				var linkPath = folderPaths[parentId] + Unscramble("·", "") + linkName;

				usedPaths.Add(linkPath);

				createLink(
					rootFolder + Unscramble("k", "Ê\u0087øø\u0012") + linkPath,
					rootFolder + Unscramble("s", "¥\u0016\u000C\u0094fþó") + folderPaths[linkNode.ThoughtId]);

				if (cancellationToken.IsCancellationRequested)
				{
					return;
				}
			}
		}

		/// <summary>
		/// Copies internal files and folders into the thought's folder, links external ones through
		/// the caller, hands Markdown notes to writeNotes, copies notes files and images, and
		/// writes one file per web link. A missing source or an existing target is logged as a
		/// warning, and the export carries on.
		/// </summary>
		private void ExportAttachments(
			Guid thoughtId,
			string folder,
			Action<string, string> createLink,
			Action<NotesExport, string, string> writeNotes)
		{
			var notesFolderName = string.Empty;

			foreach (var attachment in GetInternalAttachments(thoughtId))
			{
				var file = _store.GetAttachmentFile(attachment.Id);

				if (file.Kind == AttachmentType.InternalFile)
				{
					if (File.Exists(file.FullPath))
					{
						// An existing file is never overwritten; the copy is skipped with a
						// warning.
						var targetPath = folder + Unscramble("u", "") + file.FileName;

						if (!File.Exists(targetPath))
						{
							File.Copy(file.FullPath, targetPath);
						}
						else
						{
							Logger.Warn(LogText.Format(Unscramble("", "é\\\u0016ÅÙð£!#ß") + targetPath));
						}
					}
					else
					{
						Logger.Warn(LogText.Format(Unscramble("", "\u0014\tH<ÁÏ\u0005b") + file.FullPath));
					}
				}
				else if (file.Kind == AttachmentType.InternalFolder)
				{
					if (Directory.Exists(file.FullPath))
					{
						FileUtil.CopyDirectory(file.FullPath,
											   folder + Unscramble("g", "") + file.FileName,
											   true, true);
					}
					else
					{
						Logger.Warn(LogText.Format(Unscramble("Ee}|zT\rPT':p91\u0011L\u0016\u0002èûû¬½", "Ç\u0008ðBe×øÀÖ\u0090") + file.FullPath));
					}
				}
			}

			foreach (var attachment in GetExternalAttachments(thoughtId))
			{
				var file = _store.GetAttachmentFile(attachment.Id);

				// External attachments are not copied; the caller decides how a link to the
				// original path is made.
				createLink(folder + Unscramble("È", "»\u0015\u00A0v3\u009Fíú±µ") + file.FileName,
						   file.FullPath);
			}

			var notesExport = _store.ExportNotes(thoughtId, Attachment.NotesFormat.Markdown, false, true, false, notesFolderName);

			writeNotes(notesExport, folder, notesFolderName);

			foreach (var attachment in GetNotesAttachments(thoughtId))
			{
				var file = _store.GetAttachmentFile(attachment.Id);

				if (File.Exists(file.FullPath))
				{
					var notesFolder = folder + Unscramble("à", "\u000B\u009F\u0005 óe") + notesFolderName;

					Directory.CreateDirectory(notesFolder);

					File.Copy(
						file.FullPath,
						notesFolder + Unscramble("z", "WØ\u0001$la\u00AD*è8©") + file.FileName);
				}
				else
				{
					Logger.Warn(LogText.Format(
						Unscramble("\u0090\u008A\u0098\u0096\u0089\"hcd{Q\u000CUS--o?.D\u0006\u001B\nóîàò¼\u008E\u008AØßÑ©¿±¿ÂÁ", "") + file.FullPath + Unscramble(")", "")));
				}
			}

			foreach (var attachment in GetWebLinkAttachments(thoughtId))
			{
				var file = _store.GetAttachmentFile(attachment.Id);

				var content =
					Unscramble("or,=5%0\0\u0018 \u0012îúûõèÐö¸ì\u0092\u008Bó", "à©ÓÕ680\u0097KÊ\u0081") + file.Url;

				// new UTF8Encoding() writes no byte-order mark.
				File.WriteAllText(folder + Unscramble("i", "¯¸=\u00A0íéÜ]") +
								  ToFolderName(file.FileName) +
								  Unscramble("Tôúã", "â*Z\u0013Xû"),
								  content,
								  new UTF8Encoding());
			}
		}

		/// <summary>
		/// XORs each character with (seed + index * 7) % 255, where seed is the sum of the key's
		/// first four characters truncated to char. At index 3 the mask is therefore (seed + 21) %
		/// 255.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Sanitises the name, then cuts it to MaxFolderNameLength; the second trim removes spaces
		/// that a cut might expose.
		/// </summary>
		private string ToFolderName(string name)
		{
			name = FileUtil.ToSafeFileName(name, false, true);
			if (name.Length > MaxFolderNameLength)
			{
				name = name.Substring(0, MaxFolderNameLength).Trim();
			}
			return name.Trim();
		}

		/// <summary>
		/// Finds a name not yet used under parentPath. Trailing dots and spaces are stripped first,
		/// a fixed fallback covers a name that ends up empty, and on a clash a counter starting at
		/// 2 is appended. For example, a second "Plan" under the same parent tries the counter-2
		/// form, then 3, and so on.
		/// </summary>
		private string GetUniqueFolderName(string parentPath, Guid thoughtId, HashSet<string> usedPaths)
		{
			var name = GetThoughtName(thoughtId, false);
			name = ToFolderName(name);

			var length = name.Length;
			while (length > 0 && (name[length - 1] == '.' || name[length - 1] == ' '))
			{
				length--;
			}

			if (length == 0)
			{
				name = Unscramble("\u008F", "[D!á\u008D7\u0082«");
			}
			else
			{
				name = length == name.Length ? name : name.Remove(length);
			}

			if (!usedPaths.Contains(parentPath + name))
			{
				return name;
			}

			var counter = 2;
			while (true)
			{
				var candidate = name + Unscramble("\u0001\0", "ie\u0016<\"") + string.Format("{0}", counter) + Unscramble("/", "aõò»§x\u0019lâ");
				if (!usedPaths.Contains(parentPath + candidate))
				{
					return candidate;
				}
				counter++;
			}
		}

		/// <summary>
		/// Places each unplaced child of parentId under one of its already placed parents, copying
		/// that parent's ancestry and appending the child.
		/// </summary>
		private void AddChildren(Guid parentId, List<Guid> placedIds, List<TreeNode> nodes, Dictionary<Guid, TreeNode> nodesById)
		{
			foreach (var child in GetChildren(parentId))
			{
				if (!nodesById.ContainsKey(child.Id))
				{
					var treeParentId = Guid.Empty;
					var placedParentCount = 0;

					foreach (var parent in GetParents(child.Id))
					{
						if (placedIds.Contains(parent.Id))
						{
							placedParentCount++;
							treeParentId = parent.Id;
						}
					}

					if (placedParentCount == 0)
					{
						throw new Exception(Unscramble("Nfw~}D@\u0013_3: $}IK\u001C\u0016\u00A0÷ïçùÍÞÂ\u0098Ð¨í\u00A0³\u0087É\u0093\u0082\u008Cthzo\u0002YQE[+8s6\u0008\u001B\u001B", "AÚ8\u00AD¼[þ"));
					}

					// With several placed parents, the one with the most children wins, because
					// PreferParentWithMostChildren is true; strict comparison keeps the earlier
					// parent on a tie. Parents with 3 and 5 children choose the one with 5.
					if (placedParentCount != 1)
					{
						var fewestChildren = -1;
						var mostChildren = -1;

						foreach (var parent in GetParents(child.Id))
						{
							if (placedIds.Contains(parent.Id))
							{
								var childCount = GetChildren(parent.Id).Count;

								if (PreferParentWithMostChildren)
								{
									if (mostChildren == -1 || childCount > mostChildren)
									{
										mostChildren = childCount;
										treeParentId = parent.Id;
									}
								}
								else if (fewestChildren == -1 || childCount < fewestChildren)
								{
									fewestChildren = childCount;
									treeParentId = parent.Id;
								}
							}
						}
					}

					var ancestry = new List<Guid>();

					var parentNode = nodesById[treeParentId];
					if (parentNode != null && parentNode.Ancestry != null)
					{
						ancestry.AddRange(parentNode.Ancestry);
					}

					ancestry.Add(child.Id);

					var node = CreateNode(child.Id, ancestry);

					nodes.Add(node);
					nodesById.Add(child.Id, node);
					// Appending here feeds the caller's loop over placedIds, which then expands
					// this child in turn.
					placedIds.Add(child.Id);
				}
			}
		}

		/// <summary>
		/// Display names are used for outline and folder text; plain names are used only for sort
		/// keys.
		/// </summary>
		private string GetThoughtName(Guid thoughtId, bool useName = false)
		{
			if (useName)
			{
				return _snapshot.Thoughts.Single(thought => thought.Id == thoughtId).Name;
			}

			return _snapshot.Thoughts.Single(thought => thought.Id == thoughtId).DisplayName;
		}

		/// <summary>
		/// Only normal links with the Child relation count, with ThoughtIdA as parent and
		/// ThoughtIdB as child; results follow snapshot order, and a repeated link yields the
		/// thought once.
		/// </summary>
		private List<Thought> GetChildren(Guid parentId)
		{
			var childIds = _snapshot.Links
				.Where(link => link.Kind == LinkKind.Normal && link.Relation == LinkRelation.Child && link.ThoughtIdA == parentId)
				.Select(link => link.ThoughtIdB)
				.ToList();

			return _snapshot.Thoughts
				.Where(thought => childIds.Contains(thought.Id))
				.ToList();
		}

		private List<Thought> GetParents(Guid childId)
		{
			var parentIds = _snapshot.Links
				.Where(link => link.Kind == LinkKind.Normal && link.Relation == LinkRelation.Child && link.ThoughtIdB == childId)
				.Select(link => link.ThoughtIdA)
				.ToList();

			return _snapshot.Thoughts
				.Where(thought => parentIds.Contains(thought.Id))
				.ToList();
		}

		private List<Attachment> GetWebLinkAttachments(Guid thoughtId)
		{
			return _snapshot.Attachments
				.Where(attachment => attachment.SourceId == thoughtId && attachment.Type == AttachmentType.WebLink)
				.ToList();
		}

		private List<Attachment> GetNotesAttachments(Guid thoughtId)
		{
			return _snapshot.Attachments
				.Where(attachment => attachment.SourceId == thoughtId && (attachment.Type == AttachmentType.NotesFile || attachment.Type == AttachmentType.NotesImage))
				.ToList();
		}

		private List<Attachment> GetInternalAttachments(Guid thoughtId)
		{
			return _snapshot.Attachments
				.Where(attachment => attachment.SourceId == thoughtId && (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder))
				.ToList();
		}

		private List<Attachment> GetExternalAttachments(Guid thoughtId)
		{
			return _snapshot.Attachments
				.Where(attachment => attachment.SourceId == thoughtId && (attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.ExternalFolder))
				.ToList();
		}

		private List<string> GetUrls(Guid thoughtId)
		{
			return _snapshot.Attachments
				.Where(attachment => attachment.SourceId == thoughtId && attachment.Type == AttachmentType.WebLink)
				.Select(attachment => attachment.Location)
				.ToList();
		}

		/// <summary>
		/// Returns the text of the most recently modified notes attachment, or an empty string when
		/// there is none or it has no stream.
		/// </summary>
		private string GetNotes(Guid thoughtId)
		{
			var notes = _snapshot.Attachments
				.Where(attachment => attachment.SourceId == thoughtId && attachment.IsNotes)
				.OrderByDescending(attachment => attachment.ModificationDateTime)
				.FirstOrDefault();

			if (notes == null)
			{
				return "";
			}

			using (var content = _store.OpenAttachmentContent(notes.Id))
			{
				if (!content.HasStream)
				{
					return "";
				}

				using (var reader = new StreamReader(content.Stream))
				{
					return reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// The sort key concatenates every ancestor's name, each followed by the separator, and is
		/// lower-cased so ordering ignores case.
		/// </summary>
		private TreeNode CreateNode(Guid thoughtId, List<Guid> ancestry)
		{
			var sortKey = "";
			foreach (var ancestorId in ancestry)
			{
				sortKey = sortKey + GetThoughtName(ancestorId, true) + SortKeySeparator;
			}
			return new TreeNode(thoughtId, ancestry, sortKey.ToLower());
		}

		private static readonly ILogger Logger =
			LogManager.GetLogger(Unscramble("ÇòÄêÝ×Ôªå\u0091¶\u0092\u0082À½\u0095ayskCOWpD3%#,:\u0014", ""));

		private static readonly string SortKeySeparator = Unscramble("", "çS$Êö\u0003ni¿§¾");
		private static readonly string LinkMarker = Unscramble("os", "Ñ\nò}l\u0012&*N\u009A");
		private static readonly string NotesPrefix = Unscramble("`t", "");
		private static readonly string UrlPrefix = Unscramble("(*", "\u00012o`");
		private static readonly bool PreferParentWithMostChildren = true;

		/// <summary>
		/// CompareTo casts its argument to TreeNode and compares sort keys naturally; List.Sort
		/// relies on it.
		/// </summary>
		private class TreeNode : IComparable<object>
		{
			private string _sortKey;

			public bool IsLink { get; set; }

			public Guid ThoughtId { get; private set; }

			public List<Guid> Ancestry { get; private set; }

			public TreeNode(Guid thoughtId, List<Guid> ancestry, string sortKey)
			{
				ThoughtId = thoughtId;
				Ancestry = ancestry;
				_sortKey = sortKey;
			}

			public int CompareTo(object other)
			{
				return FileUtil.CompareNatural(_sortKey, ((TreeNode)other)._sortKey);
			}
		}
	}
}
