/*
 * Turns a graph of thoughts and parent–child links into a sorted list of tree nodes, then writes
 * that list as an indented text outline or as a folder hierarchy on disk. BuildTree must run
 * first, because GetOutline and ExportToFolders only read the _nodes list it fills. Each thought
 * gets one real node under a single chosen parent. Each of its other parents gets an extra node
 * marked as a duplicate. The export makes one folder per real node, filled with its attachments,
 * notes and web links, and turns duplicates into shortcuts that point back to the real folder.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio.___x_xx_x___xx__x__x;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
	public class ThoughtTreeExporter
	{
		/// <summary>
		/// A thought's place in the exported tree; sorting a list of these compares their lowercase
		/// sort keys through the shared helper, and CompareTo casts its argument to TreeNode, so
		/// comparing with any other type throws InvalidCastException.
		/// </summary>
		class TreeNode : System.IComparable<object>
		{
			/// <summary>
			/// Set only by BuildTree's second-parent pass; duplicate nodes get no details in the
			/// outline and become shortcuts instead of folders in the export.
			/// </summary>
			public bool IsDuplicate {get; set;}
			public System.Guid ThoughtId {get; private set;}
			/// <summary>
			/// Ids from the root down to this thought, both included, so the last entry is
			/// ThoughtId, the one before it is the tree parent, and Count is the depth.
			/// </summary>
			public List<System.Guid> Path {get; private set;}
			/// <summary>
			/// Built by CreateNode from the raw names along Path, so an ancestor's key is always a
			/// prefix of its descendants' keys.
			/// </summary>
			private string _sortKey;

			public TreeNode(System.Guid thoughtId, List<System.Guid> path, string sortKey)
			{
				ThoughtId = thoughtId;
				Path = path;
				_sortKey = sortKey;
			}

			public int CompareTo(object other)
			{
				return WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x_xx__x_______x__xx_x(_sortKey, ((TreeNode)other)._sortKey);
			}
		}

		private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Unscramble("", "\"*ºXº¾\u009BK\u0089Cý\u008EB\\"));
		/// <summary>
		/// ShortenName cuts names to this many characters before trimming, so folder names, and web
		/// link file names before their suffix, never exceed 25 characters.
		/// </summary>
		private const int MaxNameLength = 25;
		private static readonly string SortKeySeparator = Unscramble("íîá¬¬¨£¡OI.!\u0002", "\u0088\"hº$xÚ±×");
		private static readonly string DuplicateMarker = Unscramble("\u008A\u0090", "S\u0089\u0019³Óôý6¢Â¼Ü");
		private static readonly string NotesLinePrefix = Unscramble("5?", "2Ç¯nO\u0092");
		private static readonly string UrlLinePrefix = Unscramble("\"0", "");
		
		/// <summary>
		/// With true, AddChildren gives a thought with several placed parents to the parent that
		/// has the most children.
		/// </summary>
		private static readonly bool PreferParentWithMostChildren = true;
		private readonly __x_x__x___xxx_x__ _repository;
		/// <summary>
		/// Replaced on every BuildTree call; it holds real and duplicate nodes in sorted order
		/// after the build.
		/// </summary>
		private List<TreeNode> _nodes = new List<TreeNode>();
		private readonly WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x _brainData;

		public ThoughtTreeExporter(__x_x__x___xxx_x__ repository, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x brainData)
		{
			_repository = repository;
			_brainData = brainData;
		}

		/// <summary>
		/// Rebuilds _nodes in three stages: place all parentless thoughts and their descendants,
		/// then place thoughts reachable only through cycles, then add duplicate nodes for extra
		/// parents, and finally sort.
		/// </summary>
		public void BuildTree()
		{
			_nodes = new List<TreeNode>();

			// The order of allIds decides the order of roots and which unplaced thought starts
			// each cycle search.
			var allIds = _brainData.___x____xxxx_xxx_xx_x__.Select(thought => ((_xx_x_x_xxxx__x_______x)thought).Id).ToList();
			var placed = new List<System.Guid>();
			var nodesById = new Dictionary<System.Guid, TreeNode>();
			// A thought with no parents becomes a root whose path holds only itself.
			foreach (var rootId in allIds.Where(id => GetParents(id).Count == 0))
			{
				placed.Add(rootId);
				var rootPath = new List<System.Guid>();
				rootPath.Add(rootId);
				var rootNode = CreateNode(rootId, rootPath);
				_nodes.Add(rootNode);
				nodesById.Add(rootId, rootNode);
			}
			// placed grows while this loop runs, because AddChildren appends to it, so the loop
			// walks the whole tree breadth-first. Example: root R with child A, and A with child
			// B: i=0 adds A, i=1 adds B, and i=2 ends the loop.
			for (int i = 0; i < placed.Count; i++)
			{
				AddChildren(placed[i], placed, _nodes, nodesById);
			}

			// Any thought still unplaced has parents but no chain up to a root, for example A and
			// B that are each other's parent; each pass makes one such thought a new root and
			// places everything it reaches.
			while (_nodes.Count != allIds.Count)
			{
				var startId = allIds.First(id => !nodesById.ContainsKey(id));
				var visited = new HashSet<System.Guid>();
				var current = new HashSet<System.Guid>();
				current.Add(startId);
				var cycleId = System.Guid.Empty;
				// Walks upward one generation at a time and stops at the first thought that has a
				// parent already walked. Example: A has parent B and B has parent A, starting at
				// A: pass one records A and moves to {B}; in pass two B's parent A is in visited,
				// so B becomes the cycle root.
				while (true)
				{
					var next = new HashSet<System.Guid>();
					foreach (var currentId in current)
					{
						var parentIds = GetParents(currentId).Select(thought => ((_xx_x_x_xxxx__x_______x)thought).Id).ToList();
						if (parentIds.FirstOrDefault(candidateId => visited.Contains(candidateId)) != System.Guid.Empty)
						{
							cycleId = currentId;
							// This break leaves only the foreach; the check below then leaves the
							// outer while.
							break;
						}
						foreach (var parentId in parentIds)
						{
							next.Add(parentId);
						}
						visited.Add(currentId);
					}
					if (cycleId != System.Guid.Empty)
						break;
					current = next;
				}

				placed.Add(cycleId);
				var cyclePath = new List<System.Guid>();
				cyclePath.Add(cycleId);
				var cycleNode = CreateNode(cycleId, cyclePath);
				_nodes.Add(cycleNode);
				nodesById.Add(cycleId, cycleNode);
				// Starts at the new cycle root's index and keeps going while AddChildren appends,
				// so the root's whole reachable subtree is placed, just as in the first loop.
				for (int i = placed.Count - 1; i < placed.Count; i++)
				{
					AddChildren(placed[i], placed, _nodes, nodesById);
				}
			}

			// Every thought has a real node by now, so each parent lookup below succeeds. Example:
			// C has parents A and B and was placed under A as [A, C]; this pass adds a duplicate
			// with path B's path plus C.
			foreach (var thoughtId in allIds)
			{
				var parents = GetParents(thoughtId);
				if (parents.Count == 0 || !nodesById.ContainsKey(thoughtId))
					continue;
				var path = nodesById[thoughtId].Path;
				// A cycle root has parents but a one-element path, so it gets no duplicate nodes.
				if (path.Count < 2)
					continue;
				var placedParentId = path[path.Count - 2];
				foreach (var parent in parents.Where(candidate => ((_xx_x_x_xxxx__x_______x)candidate).Id != placedParentId))
				{
					var duplicatePath = new List<System.Guid>();
					var parentNode = nodesById[((_xx_x_x_xxxx__x_______x)parent).Id];
					duplicatePath.AddRange(parentNode.Path);
					duplicatePath.Add(thoughtId);
					var duplicateNode = CreateNode(thoughtId, duplicatePath);
					duplicateNode.IsDuplicate = true;
					_nodes.Add(duplicateNode);
				}
			}

			// ExportToFolders looks up ancestors' folder names while it walks this list, so it
			// needs every ancestor to come before its descendants; that rests on the sort-key
			// comparison.
			_nodes.Sort();
		}

		/// <summary>
		/// Writes one line per node, indented depth minus one times, with duplicates prefixed by
		/// the marker. When details are asked for, each non-duplicate is followed by its web link
		/// URLs and then its notes, indented one level deeper than its name.
		/// </summary>
		public string GetOutline(bool includeDetails)
		{
			var outline = new System.Text.StringBuilder();
			var newLine = _______x_xx__xx_x.IsMac ? Unscramble("õ\n", "\0") : Unscramble("\u0092", "¼®Äh%\u008C³\u0094");
			foreach (var node in _nodes)
			{
				var depth = node.Path.Count;
				for (int level = 0; level < depth - 1; level++)
				{
					outline.Append(Unscramble("}", "\u008D;5vôê\u0004b"));
				}
				if (node.IsDuplicate)
				{
					outline.Append(DuplicateMarker);
				}
				outline.Append(GetThoughtName(node.ThoughtId) + newLine);
				if (!node.IsDuplicate & includeDetails)
				{
					var indent = "";
					for (int j = 0; j < depth; j++)
					{
						indent += Unscramble("\u0001", "¶·DUn¿ý");
					}

					foreach (var url in GetWebLinkUrls(node.ThoughtId))
					{
						outline.Append(indent + UrlLinePrefix + url + newLine);
					}
					var notes = GetNotesText(node.ThoughtId);
					if (!string.IsNullOrWhiteSpace(notes))
					{
						// Splits only on '\n', so any '\r' in the notes stays at the end of its
						// line.
						foreach (var line in notes.Split('\n'))
						{
							outline.Append(indent + NotesLinePrefix + line + newLine);
						}
					}
				}
			}
			return outline.ToString();
		}

		/// <summary>
		/// In the first pass, a folder is created and attachments are copied for each real node in
		/// _nodes order, while progress runs from 5 to 98. In the second pass, shortcuts for the
		/// duplicates are created once every real folder exists. Cancellation is checked after each
		/// node and each shortcut, and the method returns at once, leaving whatever was already
		/// written.
		/// </summary>
		public void ExportToFolders(string targetFolder, _xx_xx_x_x_x__x_x_xxxxx_ progress, _xx_____x_x_xxxx_x__xx__ progressReporter, System.Threading.CancellationToken cancellationToken, System.Action<string, string> createShortcut, System.Action<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____xxx___x_xx_x___x, string, string> exportNotes)
		{
			System.IO.Directory.CreateDirectory(targetFolder);
			var folderNames = new Dictionary<System.Guid, string>();
			var folderPaths = new Dictionary<System.Guid, string>();
			var usedPaths = new HashSet<string>();
			var duplicates = new List<TreeNode>();
			progress._x_x_xx_____x__x_x__xx__ = _xxxx_xx__xx_xx__xx__xx_.Running;
			progress.__xxxx_x__x_x_x____x_x_ = _xxxx_xx__xx_xx__xx__xx_.None;
			progress._xxxxxxxx_xxx_x_xx_xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Unscramble("", "ç@\u0019k±Ãèù"), 0, false);
			progress.__x____xx_xx_xx_____x_xx = 5;
			progressReporter._xx_____xx__xx_xx__xxxxx(progress);
			var total = _nodes.Count;
			var done = 0;
			foreach (var node in _nodes)
			{
				var parentPath = new System.Text.StringBuilder();
				// The prefix joins the folder names of all ancestors; an ancestor missing from
				// folderNames here throws KeyNotFoundException.
				if (node.Path.Count > 1)
				{
					for (int i = 0; i < node.Path.Count - 1; i++)
					{
						parentPath.Append(folderNames[node.Path[i]] + Unscramble("Ê", ""));
					}
				}
				var prefix = parentPath.ToString();
				// Duplicates also get a name computed here, but it is not recorded; their link
				// name is chosen again in the second pass.
				var folderName = GetUniqueFolderName(prefix, node.ThoughtId, usedPaths);
				var relativePath = prefix + folderName;
				if (!node.IsDuplicate)
				{
					folderNames.Add(node.ThoughtId, folderName);
					folderPaths.Add(node.ThoughtId, relativePath);
					usedPaths.Add(relativePath);
					System.IO.Directory.CreateDirectory(targetFolder + Unscramble("Å", "") + relativePath);
					CopyAttachments(node.ThoughtId, targetFolder + Unscramble("¨", "Û¥ºK\u0019\u008BV|^") + relativePath, createShortcut, exportNotes);
				}
				else
				{
					duplicates.Add(node);
				}
				done++;
				// Maps the first pass onto 5–98 percent. Example: 5 of 10 nodes done gives 5 +
				// (int)(93 × 0.5) = 51. With no nodes, the loop never runs, so there is no
				// division by zero.
				progress.__x____xx_xx_xx_____x_xx = 5 + (int)(93d * ((double)done / total));
				progressReporter._xx_____xx__xx_xx__xxxxx(progress);
				if (cancellationToken.IsCancellationRequested)
				{
					return;
				}
			}

			progress._xxxxxxxx_xxx_x_xx_xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Unscramble("", "+BÎ\u0081$Yï`Þ±Í\u001D§"), 0, false);
			progress.__x____xx_xx_xx_____x_xx = 98;
			progress.__xxxx_x__x_x_x____x_x_ = _xxxx_xx__xx_xx__xx__xx_.Finishing;
			progressReporter._xx_____xx__xx_xx__xxxxx(progress);
			foreach (var duplicate in duplicates)
			{
				// Duplicate paths are built as a parent's path plus the thought, so they always
				// have at least two entries.
				var parentId = duplicate.Path[duplicate.Path.Count - 2];
				var linkName = GetUniqueFolderName(folderPaths[parentId], duplicate.ThoughtId, usedPaths);
				var linkPath = folderPaths[parentId] + Unscramble("¹", "\u008EQ£\u0013Ìio¢«") + linkName;
				usedPaths.Add(linkPath);
				// The first argument is the new link location inside the parent's folder, and the
				// second is the thought's real folder.
				createShortcut(targetFolder + Unscramble("\u0095", "") + linkPath, targetFolder + Unscramble("\u000E", "") + folderPaths[duplicate.ThoughtId]);
				if (cancellationToken.IsCancellationRequested)
				{
					return;
				}
			}
		}

		/// <summary>
		/// Copies a thought's external files and folders into the destination, makes shortcuts for
		/// internal attachments, hands the HTML notes to exportNotes, copies notes images into a
		/// subfolder and writes one text file per web link. Missing sources and existing target
		/// files are logged instead of copied.
		/// </summary>
		private void CopyAttachments(System.Guid thoughtId, string destinationFolder, System.Action<string, string> createShortcut, System.Action<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____xxx___x_xx_x___x, string, string> exportNotes)
		{
			var imagesFolderName = "";
			foreach (var attachment in GetExternalAttachments(thoughtId))
			{
				// Each attachment is reloaded through the repository by its id, and its type,
				// source location and name are read from the returned info.
				var current = _repository.__x_x_xxx_xxx__xx_x_xx_(((_xx_x_x_xxxx__x_______x)attachment).Id);
				var info = _repository.____xx_x_x__x_x__x__x_x_(current);
				if (info._x__xx___xxx_xxx_x_xxxx == _xx__x_x_xx__x_x__xxx___.ExternalFile)
				{
					if (System.IO.File.Exists(info._xx_x_x_xx_x__xx____x_))
					{
						var targetPath = destinationFolder + Unscramble("\u008B", "\u008B") + info._x_x__x_x__xxxxx__xx_x_x;
						// An existing target is left untouched and logged rather than overwritten.
						if (!System.IO.File.Exists(targetPath))
						{
							System.IO.File.Copy(info._xx_x_x_xx_x__xx____x_, targetPath);
						}
						else
						{
							Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("¥\u0087\u0080\u009C`lv6~K[[\\$gf1)\u0013\u0006\u0018\u001B\u001Eòè´úÖÝÑÔÖ¨©½®Á\u009A\u008A\u0095\u0092wh3wN[[\u0016Q- 75\u0019NTU", "\u0015.¬ô\u0003P>}êÁÁ") + targetPath, System.Array.Empty<object>()), 317);
						}
					}
					else
					{
						Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("z*&4x;\t\u0008\u0007[ìæä·ûÝÅÀÎûè", "+>") + info._xx_x_x_xx_x__xx____x_, System.Array.Empty<object>()), 320);
					}
				}
				else if (info._x__xx___xxx_xxx_x_xxxx == _xx__x_x_xx__x_x__xxx___.ExternalFolder)
				{
					if (System.IO.Directory.Exists(info._xx_x_x_xx_x__xx____x_))
					{
						WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_.____xx_xx____xxx____xx_x(info._xx_x_x_xx_x__xx____x_, destinationFolder + Unscramble("E", "") + info._x_x__x_x__xxxxx__xx_x_x, true, true);
					}
					else
					{
						Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("òÔ®\u00ADµ¥þ\u0081\u0083\u0096\u0089\"g\u007Fc>@TZI5ro", "¥øÇÖŽÊÀ½«ÛÑÃÊï\x89") + info._xx_x_x_xx_x__xx____x_, System.Array.Empty<object>()), 326);
					}
				}
			}
			foreach (var attachment in GetInternalAttachments(thoughtId))
			{
				var current = _repository.__x_x_xxx_xxx__xx_x_xx_(((_xx_x_x_xxxx__x_______x)attachment).Id);
				var info = _repository.____xx_x_x__x_x__x__x_x_(current);
				createShortcut(destinationFolder + Unscramble("Õ", "5yêaîï)ò¾*Zí¬\u008B") + info._x_x__x_x__xxxxx__xx_x_x, info._xx_x_x_xx_x__xx____x_);
			}

			var notes = _repository._xxx____x__x__xxx___xx_x(thoughtId, _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Html, false, true, false, imagesFolderName);
			exportNotes(notes, destinationFolder, imagesFolderName);

			foreach (var image in GetNotesImages(thoughtId))
			{
				var current = _repository.__x_x_xxx_xxx__xx_x_xx_(((_xx_x_x_xxxx__x_______x)image).Id);
				var info = _repository.____xx_x_x__x_x__x__x_x_(current);
				if (System.IO.File.Exists(info._xx_x_x_xx_x__xx____x_))
				{
					var imagesFolder = destinationFolder + Unscramble("h", "h") + imagesFolderName;
					System.IO.Directory.CreateDirectory(imagesFolder);
					// File.Copy without the overwrite flag throws if two images share a name.
					System.IO.File.Copy(info._xx_x_x_xx_x__xx____x_, imagesFolder + Unscramble("\u0091", "\u0091") + info._x_x__x_x__xxxxx__xx_x_x);
				}
				else
				{
					Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("\u0091\u0089\u0099\u0091\u0088#kbkzR\rRR.,p>-E\u0001\u001A\tòááñ½\u0089\u008BÛÞ®¨¼°¸ÃÂ", "H±$Á2") + info._xx_x_x_xx_x__xx____x_ + Unscramble("\u00A0", "\u0001ö\u001AwL¥"), System.Array.Empty<object>()), 349);
				}
			}

			foreach (var link in GetWebLinks(thoughtId))
			{
				var current = _repository.__x_x_xxx_xxx__xx_x_xx_(((_xx_x_x_xxxx__x_______x)link).Id);
				var info = _repository.____xx_x_x__x_x__x__x_x_(current);
				var content = Unscramble("Yp\u007f\x05!``\u0086Ââhʮ{jq|~mI\u0003\x01", "ÃY\u001C\u0083qç>»") + info._x____x___x_x___xxxxxx;
				// The file name is the shortened attachment name plus a fixed suffix. new
				// UTF8Encoding() writes no byte order mark.
				System.IO.File.WriteAllText(destinationFolder + Unscramble("f", "û&§\u007F¾AÄü") + ShortenName(info._x_x__x_x__xxxxx__xx_x_x) + Unscramble("X\u0008öç", "r+nj\n6Io¦æ\u009C"), content, new System.Text.UTF8Encoding());
			}
		}

		/// <summary>
		/// The name first goes through the shared helper, then is cut to MaxNameLength characters
		/// and trimmed. Example: a 30-character name keeps its first 25 characters, minus any
		/// trailing spaces.
		/// </summary>
		private string ShortenName(string name)
		{
			name = WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x____x_____x___xx__xx(name, false, true);
			if (name.Length > MaxNameLength)
			{
				name = name.Substring(0, MaxNameLength).Trim();
			}
			return name.Trim();
		}

		/// <summary>
		/// XORs each character with (seed + 7i) % 255, where seed is the sum of the key's first
		/// four characters cast to char. Only those four key characters matter, the length is kept,
		/// and applying it twice with the same key gives back the input. Example: for seed 10,
		/// character 0 is XORed with 10 and character 1 with 17.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// Returns a shortened name with trailing dots and spaces removed, or a fixed fallback if
		/// nothing is left. If parentPath plus that name is already used, it appends a suffix with
		/// counters 2, 3, … until one is free. The caller must add the chosen path to usedPaths
		/// itself.
		/// </summary>
		private string GetUniqueFolderName(string parentPath, System.Guid thoughtId, HashSet<string> usedPaths)
		{
			var name = GetThoughtName(thoughtId);
			name = ShortenName(name);
			var length = name.Length;
			while (length > 0 && (name[length - 1] == '.' || name[length - 1] == ' '))
				length--;
			if (length == 0)
			{
				name = Unscramble("§", "¢\u0019Zto");
			}
			else
			{
				name = length == name.Length ? name : name.Remove(length);
			}

			if (!usedPaths.Contains(parentPath + name))
				return name;

			var counter = 2;
			while (true)
			{
				var candidate = name + Unscramble("Z©", "ivTFG\u001D\u0090¶R\u000Cm") + $"{counter}" + Unscramble("\u0081", "\u001c");
				if (!usedPaths.Contains(parentPath + candidate))
				{
					return candidate;
				}
				counter++;
			}
		}

		/// <summary>
		/// Places each still-unplaced child of parentId under one parent that is already placed.
		/// parentId itself is in placed, so at least one such parent is found. With several, the
		/// one with the most children wins, and ties keep the first in GetParents order because the
		/// test is strict. The new node goes into nodes, nodesById and the end of placed.
		/// </summary>
		private void AddChildren(System.Guid parentId, List<System.Guid> placed, List<TreeNode> nodes, Dictionary<System.Guid, TreeNode> nodesById)
		{
			foreach (var child in GetChildren(parentId))
			{
				if (nodesById.ContainsKey(((_xx_x_x_xxxx__x_______x)child).Id))
					continue;

				var chosenParentId = System.Guid.Empty;
				var placedParentCount = 0;
				foreach (var parent in GetParents(((_xx_x_x_xxxx__x_______x)child).Id))
				{
					if (placed.Contains(((_xx_x_x_xxxx__x_______x)parent).Id))
					{
						placedParentCount++;
						chosenParentId = ((_xx_x_x_xxxx__x_______x)parent).Id;
					}
				}
				if (placedParentCount == 0)
				{
					throw new System.Exception(Unscramble("9\u0013äãòùó\u0086ÈÆÉ\u00AD»ðúþ\u008B\u0083Ó\u008Ac{uyjV\u000C\\Ta<'3}\u0007\u001E\0\u000BåéúµìÂØÔÖËæ¡½¨\u0096", "6\u0014Aé\"]kh\u009B"));
				}

				if (placedParentCount != 1)
				{
					int fewestChildren = -1;
					int mostChildren = -1;
					foreach (var parent in GetParents(((_xx_x_x_xxxx__x_______x)child).Id))
					{
						if (placed.Contains(((_xx_x_x_xxxx__x_______x)parent).Id))
						{
							var childCount = GetChildren(((_xx_x_x_xxxx__x_______x)parent).Id).Count;
							if (PreferParentWithMostChildren)
							{
								if (mostChildren == -1 || childCount > mostChildren)
								{
									mostChildren = childCount;
									chosenParentId = ((_xx_x_x_xxxx__x_______x)parent).Id;
								}
							}
							else
							{
								if (fewestChildren == -1 || childCount < fewestChildren)
								{
									fewestChildren = childCount;
									chosenParentId = ((_xx_x_x_xxxx__x_______x)parent).Id;
								}
							}
						}
					}
				}

				var path = new List<System.Guid>();
				// The chosen parent was found in placed, and every placed id was added to
				// nodesById at the same time, so this lookup does not throw.
				var parentNode = nodesById[chosenParentId];
				if (parentNode != null)
				{
					if (parentNode.Path != null)
					{
						path.AddRange(parentNode.Path);
					}
				}

				var childId = ((_xx_x_x_xxxx__x_______x)child).Id;
				path.Add(childId);
				var node = CreateNode(childId, path);
				nodes.Add(node);
				nodesById.Add(childId, node);
				placed.Add(childId);
			}
		}

		/// <summary>
		/// Single throws unless exactly one thought has this id. CreateNode asks for the raw Name
		/// for sort keys, while the outline and folder names use the other property.
		/// </summary>
		private string GetThoughtName(System.Guid thoughtId, bool useRawName = false)
		{
			if (useRawName)
			{
				return _brainData.___x____xxxx_xxx_xx_x__.Single(thought => ((_xx_x_x_xxxx__x_______x)thought).Id == thoughtId).Name;
			}
			else
			{
				return _brainData.___x____xxxx_xxx_xx_x__.Single(thought => ((_xx_x_x_xxxx__x_______x)thought).Id == thoughtId).__x_xx_x__x_x_xx__x___x;
			}
		}

		/// <summary>
		/// Children are the B sides of Normal links with the Child relation whose A side is
		/// parentId. The result follows the order of the thought collection, and repeated links
		/// yield each thought once.
		/// </summary>
		private List<___xxx_x_____xxxxx_xxx_> GetChildren(System.Guid parentId)
		{
			var childIds = _brainData._xx___xx__x___xxx_x_xx__.Where(link => link.Kind == __x__xx__x______x__xx_xx.Normal && link.Relation == _x_x______xx_x_xxxx_xxx_.Child && link.ThoughtIdA == parentId).Select(link => link.ThoughtIdB).ToList();
			return _brainData.___x____xxxx_xxx_xx_x__.Where(thought => childIds.Contains(((_xx_x_x_xxxx__x_______x)thought).Id)).ToList();
		}

		/// <summary>
		/// The mirror of GetChildren: the A sides of matching links whose B side is childId.
		/// </summary>
		private List<___xxx_x_____xxxxx_xxx_> GetParents(System.Guid childId)
		{
			var parentIds = _brainData._xx___xx__x___xxx_x_xx__.Where(link => link.Kind == __x__xx__x______x__xx_xx.Normal && link.Relation == _x_x______xx_x_xxxx_xxx_.Child && link.ThoughtIdB == childId).Select(link => link.ThoughtIdA).ToList();
			return _brainData.___x____xxxx_xxx_xx_x__.Where(thought => parentIds.Contains(((_xx_x_x_xxxx__x_______x)thought).Id)).ToList();
		}

		private List<_xxx__x_x_xxx__x__xxx_x> GetWebLinks(System.Guid thoughtId)
		{
			return _brainData._______x__xx___xxx_x___x.Where(attachment => attachment.SourceId == thoughtId && attachment.Type == _xx__x_x_xx__x_x__xxx___.WebLink).ToList();
		}

		private List<_xxx__x_x_xxx__x__xxx_x> GetNotesImages(System.Guid thoughtId)
		{
			return _brainData._______x__xx___xxx_x___x.Where(attachment => attachment.SourceId == thoughtId && (attachment.Type == _xx__x_x_xx__x_x__xxx___.NotesImage || attachment.Type == _xx__x_x_xx__x_x__xxx___.NotesAsset)).ToList();
		}

		private List<_xxx__x_x_xxx__x__xxx_x> GetExternalAttachments(System.Guid thoughtId)
		{
			return _brainData._______x__xx___xxx_x___x.Where(attachment => attachment.SourceId == thoughtId && (attachment.Type == _xx__x_x_xx__x_x__xxx___.ExternalFile || attachment.Type == _xx__x_x_xx__x_x__xxx___.ExternalFolder)).ToList();
		}

		private List<_xxx__x_x_xxx__x__xxx_x> GetInternalAttachments(System.Guid thoughtId)
		{
			return _brainData._______x__xx___xxx_x___x.Where(attachment => attachment.SourceId == thoughtId && (attachment.Type == _xx__x_x_xx__x_x__xxx___.InternalFile || attachment.Type == _xx__x_x_xx__x_x__xxx___.InternalFolder)).ToList();
		}

		private List<_xxx__x_x_xxx__x__xxx_x> GetNotesFiles(System.Guid thoughtId)
		{
			return _brainData._______x__xx___xxx_x___x.Where(attachment => attachment.SourceId == thoughtId && attachment.Type == _xx__x_x_xx__x_x__xxx___.NotesFile).ToList();
		}

		private List<string> GetWebLinkUrls(System.Guid thoughtId)
		{
			return _brainData._______x__xx___xxx_x___x.Where(attachment => attachment.SourceId == thoughtId && attachment.Type == _xx__x_x_xx__x_x__xxx___.WebLink).Select(attachment => attachment.Location).ToList();
		}

		/// <summary>
		/// Uses the most recently modified matching attachment. It returns an empty string when
		/// there is none or when the stream's flag is false, and otherwise reads the whole stream
		/// as text and disposes it.
		/// </summary>
		private string GetNotesText(System.Guid thoughtId)
		{
			var notesAttachment = _brainData._______x__xx___xxx_x___x.Where(attachment => attachment.SourceId == thoughtId && attachment.__x_x___x_x__x_x_x__xxx).OrderByDescending(attachment => ((__x__x___x____xxxx_xxx)attachment).ModificationDateTime).FirstOrDefault();
			if (notesAttachment == null)
				return "";

			using (var notesStream = _repository._x_xxx__xx_xxxxxx__x_x_(((_xx_x_x_xxxx__x_______x)notesAttachment).Id))
			{
				if (!notesStream._xxxx__x_x__xx__xxx__x__)
					return "";

				using (var reader = new System.IO.StreamReader(notesStream.__xxx__x_xx_xxxxx___xxx))
				{
					return reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// The sort key is each path thought's raw name followed by the separator, lowercased.
		/// Example: a path of Root then Child gives the lowercase of Root, separator, Child,
		/// separator, which starts with Root's own key.
		/// </summary>
		private TreeNode CreateNode(System.Guid thoughtId, List<System.Guid> path)
		{
			string sortKey = "";
			foreach (var id in path)
			{
				sortKey = sortKey + GetThoughtName(id, true) + SortKeySeparator;
			}
			return new TreeNode(thoughtId, path, sortKey.ToLower());
		}
	}
}
