using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio.____x_xxx_x__x_x__;
using WelreLio.___;
using WelreLio.__x_________xxxx___x__x;
using WelreLio._xxx_x__xxxx_xx__x__;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._xxx_x_xxx__x_x__x_;
using WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____;
using WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____._xxx__xx_xx__x_xxxxxxx_;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___;
using WelreLio._____x__x__x_xx___x_x_._xx_x_xxxx___x___xx_x;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.x;
using WelreLio._____x__x__x_xx___x_x_._xx_xxxxxxxxxx_xxx_x_;
using WelreLio._____x__x__x_xx___x_x_._x_x__xxxx__xxx__xx;
using WelreLio._____x__x__x_xx___x_x_._x_x___x____x___xxx_xx;
using WelreLio._____x__x__x_xx___x_x_._x_x___xx__xx_x_xx_x_x;
using WelreLio._____x__x__x_xx___x_x_._x_x___xx__xx_x_xx_x_x._x_x___xxx___x__x_xx;
using WelreLio._____x__x__x_xx___x_x_._x_x___xx_x_x__xxxx_x;
using WelreLio._x_____x_x_x__xx__xx;
using WelreLio._x_x________x_x_x__xxx;
using WelreLio.___x____x__xxx___x__xx;

namespace WelreLio._xx_x_____x___x {
	public class _x___x___x_xx_xx_xx_x_xx {
		/// <summary>
		/// Length limit applied by TruncateFileName; a longer name keeps only this many leading
		/// characters, then is trimmed.
		/// </summary>
		private const int MaxFileNameLength = 25;
		/// <summary>
		/// Looks up entries by attachment id, opens note content and produces the exported note
		/// object used during export.
		/// </summary>
		private readonly _xx_xx_x_xxx_xxxxxxxxxx _store;
		/// <summary>
		/// Source of thoughts, links and attachments; every query in this class filters one of its
		/// collections.
		/// </summary>
		private readonly WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x _graph;
		/// <summary>
		/// Flat list with one primary node per thought plus one jump node per extra parent, sorted
		/// at the end of each build and read by both output methods.
		/// </summary>
		private List<_x___x___x_xx_xx_xx_x_xx.TreeNode> _nodes = new List<_x___x___x_xx_xx_xx_x_xx.TreeNode>();
		public _x___x___x_xx_xx_xx_x_xx(_xx_xx_x_xxx_xxxxxxxxxx store, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x graph) {
			_store = store;
			_graph = graph;
		}

		/// <summary>
		/// Replaces _nodes in three passes: roots and their descendants, then roots found by
		/// walking up cycles, then jump nodes for extra parents.
		/// </summary>
		public void _________xx_xxxxx_x_____() {
			_nodes = new List<_x___x___x_xx_xx_xx_x_xx.TreeNode>();
			// The order of allIds decides the order of roots and which missing thought starts each
			// cycle search.
			List<Guid> allIds = _graph.__x___x_xx_xxxx_____x.Select((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought) => ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id).ToList();
			// visited also serves as the breadth-first queue: AddChildren appends to it while the
			// index loops below walk it, so appended children get expanded too.
			List<Guid> visited = new List<Guid>();
			Dictionary<Guid, _x___x___x_xx_xx_xx_x_xx.TreeNode> nodeMap = new Dictionary<Guid, _x___x___x_xx_xx_xx_x_xx.TreeNode>();
			// A root is a thought with no parent links; its path holds only itself.
			foreach(Guid rootId in allIds.Where((Guid candidateId) => GetParents(candidateId).Count == 0)) {
				visited.Add(rootId);
				List<Guid> rootPath = new List<Guid>();
				rootPath.Add(rootId);
				_x___x___x_xx_xx_xx_x_xx.TreeNode rootNode = CreateNode(rootId, rootPath);
				_nodes.Add(rootNode);
				nodeMap.Add(rootId, rootNode);
			}
			// visited.Count is read again on each pass, so this runs until no new child is
			// appended and covers everything reachable from the roots.
			for(int i = 0; i < visited.Count; i++) {
				AddChildren(visited[i], visited, _nodes, nodeMap);
			}

			// Thoughts still without a node sit where every thought has a parent, so they are
			// reachable only through a cycle. The count check works because only primary nodes are
			// in _nodes at this point.
			while(_nodes.Count != allIds.Count) {
				Guid startId = allIds.First((Guid candidateId) => !nodeMap.ContainsKey(candidateId));
				HashSet<Guid> seen = new HashSet<Guid>();
				HashSet<Guid> frontier = new HashSet<Guid>();
				frontier.Add(startId);
				Guid cycleRootId = Guid.Empty;
				// Walks upward one level of parents at a time, and takes the first thought with a
				// parent already in seen as the cycle root. Example with links A→B, B→C, C→A,
				// starting at B: frontier {B} gives next {A}, then frontier {A} gives next {C},
				// and C's parent B is in seen, so C becomes the root.
				while(true) {
					HashSet<Guid> nextFrontier = new HashSet<Guid>();
					foreach(Guid current in frontier) {
						List<Guid> parentIds = GetParents(current).Select((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought) => ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id).ToList();
						if(parentIds.FirstOrDefault((Guid candidateId) => seen.Contains(candidateId)) != Guid.Empty) {
							cycleRootId = current;
							break;
						}
						foreach(Guid parentId in parentIds) {
							nextFrontier.Add(parentId);
						}
						seen.Add(current);
					}
					if(cycleRootId != Guid.Empty) {
						break;
					}
					frontier = nextFrontier;
				}
				// The cycle root goes into visited, nodeMap and _nodes together, which keeps every
				// visited id resolvable in nodeMap for AddChildren.
				visited.Add(cycleRootId);
				List<Guid> cycleRootPath = new List<Guid>();
				cycleRootPath.Add(cycleRootId);
				_x___x___x_xx_xx_xx_x_xx.TreeNode cycleRootNode = CreateNode(cycleRootId, cycleRootPath);
				_nodes.Add(cycleRootNode);
				nodeMap.Add(cycleRootId, cycleRootNode);
				// Starts at the new root's index; AddChildren grows visited during the loop, so
				// the whole part reachable from the root is expanded breadth-first.
				for(int i = visited.Count - 1; i < visited.Count; i++) {
					AddChildren(visited[i], visited, _nodes, nodeMap);
				}
			}
			// For each parent other than the one in a thought's primary path, adds a jump node
			// whose path is that parent's path plus the thought. Example: X with primary path [R,
			// P] and another parent Q at [R, Q] gets a jump node [R, Q, X].
			foreach(Guid thoughtId in allIds) {
				List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> parents = GetParents(thoughtId);
				if(parents.Count != 0 && nodeMap.ContainsKey(thoughtId)) {
					List<Guid> path = nodeMap[thoughtId].Path;
					// Cycle roots have parents but a one-element path, so they get no jump nodes
					// here.
					if(path.Count >= 2) {
						Guid primaryParentId = path[path.Count - 2];
						foreach(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ parent in parents.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ candidate) => ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)candidate).Id != primaryParentId)) {
							List<Guid> jumpPath = new List<Guid>();
							_x___x___x_xx_xx_xx_x_xx.TreeNode parentNode = nodeMap[((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)parent).Id];
							jumpPath.AddRange(parentNode.Path);
							jumpPath.Add(thoughtId);
							_x___x___x_xx_xx_xx_x_xx.TreeNode jumpNode = CreateNode(thoughtId, jumpPath);
							jumpNode.IsJump = true;
							_nodes.Add(jumpNode);
						}
					}
				}
			}
			// Orders by TreeNode.CompareTo on the name key, and every node's key starts with the
			// key of the node before it in its path.
			_nodes.Sort();
		}

		/// <summary>
		/// XORs each character with (seed + 7·i) mod 255, with seed the character sum of the first
		/// four key characters. Applying it twice with the same key gives back the input.
		/// </summary>
		private static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		/// <summary>
		/// Writes one line per node, indented one step per ancestor and prefixed with a marker for
		/// jump nodes. When includeDetails is set, each primary node is followed by its URL lines
		/// and note lines, indented one step deeper.
		/// </summary>
		public string _x_x_xx_xxxx__xxx_x__x_x(bool includeDetails) {
			StringBuilder stringBuilder = new StringBuilder();
			string lineEnd = WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows ? Decode("³Ï", "ù\u0014}3tH") : Decode("\u0084", "");
			foreach(_x___x___x_xx_xx_xx_x_xx.TreeNode node in _nodes) {
				// Depth is the path length, so a root gets no indent and each level adds one
				// indent unit.
				int depth = node.Path.Count;
				for(int i = 0; i < depth - 1; i++) {
					stringBuilder.Append(Decode("Ö", ""));
				}
				if(node.IsJump) {
					stringBuilder.Append(JumpMarker);
				}
				stringBuilder.Append(GetThoughtName(node.ThoughtId, false) + lineEnd);
				// Jump nodes never print details, so a thought's URLs and notes appear only under
				// its primary node.
				if(!node.IsJump & includeDetails) {
					string indent = "";
					for(int j = 0; j < depth; j++) {
						indent += Decode("s", "Á.Ø±6\u008F¢T\tÈ\u0010\t");
					}
					foreach(string url in GetUrlLocations(node.ThoughtId)) {
						stringBuilder.Append(indent + UrlLinePrefix + url + lineEnd);
					}
					string notes = ReadNotesText(node.ThoughtId);
					if(!string.IsNullOrWhiteSpace(notes)) {
						// Splits on '\n' only, so a '\r' before each newline stays at the end of
						// the line it ends.
						string[] lines = notes.Split(new char[]{'\n'});
						for(int j = 0; j < lines.Length; j++) {
							string line = lines[j];
							stringBuilder.Append(indent + NoteLinePrefix + line + lineEnd);
						}
					}
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The first pass creates a folder for each primary node, named by the path of its
		/// ancestors' folder names, and copies the node's attachments into it; jump nodes are set
		/// aside. The second pass calls createLink for each jump node once all folders exist.
		/// Cancellation is checked after each node or link and returns at once, leaving any output
		/// already written.
		/// </summary>
		public void _x__x_x____xx_xxxxxx__x(string targetFolder, WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ progress, WelreLio._____x__x__x__xxx_______.___x____xx_____x_____x_x progressReporter, CancellationToken cancellationToken, Action<string, string> createLink, Action<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x______xx___xxx_x____x, string, string> exportNote) {
			Directory.CreateDirectory(targetFolder);
			Dictionary<Guid, string> folderNames = new Dictionary<Guid, string>();
			Dictionary<Guid, string> folderPaths = new Dictionary<Guid, string>();
			HashSet<string> usedPaths = new HashSet<string>();
			List<_x___x___x_xx_xx_xx_x_xx.TreeNode> jumpNodes = new List<_x___x___x_xx_xx_xx_x_xx.TreeNode>();
			progress._x_____x_xx__xxx__xxxxx_ = (WelreLio._____x__x__x__xxx_______.NotificationPriority)1;
			progress.____x____x__x_x_x_x_x_x = (WelreLio._____x__x__x__xxx_______.NotificationPriority)0;
			progress.__xx__x_xxx_x_x_xx___x__ = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "Ô\u001DkúËúa.ã\u0003"), 0, false);
			progress.__xxxx___x_x__xx_____x_x = 5;
			progressReporter.ShowNotification(progress);
			int count = _nodes.Count;
			int done = 0;
			foreach(_x___x___x_xx_xx_xx_x_xx.TreeNode n in _nodes) {
				StringBuilder stringBuilder = new StringBuilder();
				if(n.Path.Count > 1) {
					for(int j = 0; j < n.Path.Count - 1; j++) {
						stringBuilder.Append(folderNames[n.Path[j]] + Decode("\u009B", ""));
					}
				}
				string prefix = stringBuilder.ToString();
				// The uniqueness check uses the full relative path, so equal names get distinct
				// suffixes only when they share a parent folder.
				string folderName = GetUniqueFolderName(prefix, n.ThoughtId, usedPaths);
				string folderPath = prefix + folderName;
				// Only primary nodes record folder names and paths; the link targets in the second
				// pass are looked up from these records.
				if(!n.IsJump) {
					folderNames.Add(n.ThoughtId, folderName);
					folderPaths.Add(n.ThoughtId, folderPath);
					usedPaths.Add(folderPath);
					Directory.CreateDirectory(targetFolder + Decode("Ù", "") + folderPath);
					ExportAttachments(n.ThoughtId, targetFolder + Decode("\u008E", "¾ß\u00ADU\u008BÅ££:æ®ß") + folderPath, createLink, exportNote);
				} else {
					jumpNodes.Add(n);
				}
				done++;
				// Maps progress onto 5–98: with 50 of 200 done, 93 × 0.25 = 23.25 truncates to 23,
				// giving 28.
				progress.__xxxx___x_x__xx_____x_x = 5 + (int)(93.0 * ((double)done / (double)count));
				progressReporter.ShowNotification(progress);
				if(cancellationToken.IsCancellationRequested) {
					return;
				}
			}
			progress.__xx__x_xxx_x_x_xx___x__ = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false);
			progress.__xxxx___x_x__xx_____x_x = 98;
			progress.____x____x__x_x_x_x_x_x = (WelreLio._____x__x__x__xxx_______.NotificationPriority)2;
			progressReporter.ShowNotification(progress);
			foreach(_x___x___x_xx_xx_xx_x_xx.TreeNode jumpNode in jumpNodes) {
				// The second-to-last path entry is the extra parent this jump node was made for,
				// so the link goes inside that parent's folder.
				Guid parentId = jumpNode.Path[jumpNode.Path.Count - 2];
				string linkName = GetUniqueFolderName(folderPaths[parentId], jumpNode.ThoughtId, usedPaths);
				string linkPath = folderPaths[parentId] + Decode("×", "\u0098ãI3`7") + linkName;
				// Recording the link path keeps later links under the same parent from taking the
				// same name.
				usedPaths.Add(linkPath);
				createLink.Invoke(targetFolder + Decode("\u0014", "\u000BÛ±¢ú^þ&üý") + linkPath, targetFolder + Decode("m", "") + folderNames[jumpNode.ThoughtId]);
				if(cancellationToken.IsCancellationRequested) {
					return;
				}
			}
		}

		/// <summary>
		/// Copies a thought's attachments into its folder. Type 1 entries are treated as files and
		/// type 7 as directories, and both are copied. Types 2 and 8 become links through
		/// createLink. The thought's note is exported through exportNote. Types 6 and 12 are copied
		/// into a subfolder named after the note, and type 3 entries are written as small UTF-8
		/// text files. Sources that are missing are logged and skipped.
		/// </summary>
		private void ExportAttachments(Guid thoughtId, string folder, Action<string, string> createLink, Action<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x______xx___xxx_x____x, string, string> exportNote) {
			string noteName = Decode("", "qÌÕ\u0090IÕå°©Ý\u0008VÈ7/");
			foreach(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment in GetFileAndFolderAttachments(thoughtId)) {
				WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ entry = _store.____x_xxx_x_xx_x_xxxxx_x(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)attachment).Id);
				if(entry._x_xxxxxx_xxx_xxxx_xxxxx == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)1) {
					if(File.Exists(entry._xxx__x__x_xxx___x_x__xx)) {
						string destination = folder + Decode("z", "ûº®ï@P") + entry._x_xx_x_x___x_xxx;
						// An existing destination file is never overwritten; the clash is logged
						// instead.
						if(!File.Exists(destination)) {
							File.Copy(entry._xxx__x__x_xxx___x_x__xx, destination);
						} else {
							Logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "n\u008Dêë_]\u0010²Z\u0003kì9") + destination, new object[0]), 326);
						}
					} else {
						Logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("\u0002\"><@\u0003\u0001\u0010\u000F£äþì¿ÃÕÝÈ¶óð", "") + entry._xxx__x__x_xxx___x_x__xx, new object[0]), 329);
					}
				} else if(entry._x_xxxxxx_xxx_xxxx_xxxxx == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)7) {
					if(Directory.Exists(entry._xxx__x__x_xxx___x_x__xx)) {
						WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___.____x____x__x_xx___xx_x(entry._xxx__x__x_xxx___x_x__xx, folder + Decode("þ", "") + entry._x_xx_x_x___x_xxx, true, true);
					} else {
						Logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("o_[Z >s>\u000E\r\u001CV\u0013ëÿ²üØÎÝÁ\u0086ã", "x¥\u0014öm\u000B$üy®ç±Á@") + entry._xxx__x__x_xxx___x_x__xx, new object[0]), 335);
					}
				}
			}
			foreach(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ linkAttachment in GetLinkAttachments(thoughtId)) {
				WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ linkEntry = _store.____x_xxx_x_xx_x_xxxxx_x(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)linkAttachment).Id);
				createLink.Invoke(folder + Decode("7", "¿p ÇsÅl\u009Aqì®Â yÂ") + linkEntry._x_xx_x_x___x_xxx, linkEntry._xxx__x__x_xxx___x_x__xx);
			}
			// The store builds the note object, and exportNote receives it with the folder and the
			// same note name that names the note subfolder below.
			WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x______xx___xxx_x____x exportedNote = _store.__x_xxx_x__xx_xxx__x_xxx(thoughtId, (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_)2, false, true, false, noteName);
			exportNote.Invoke(exportedNote, folder, noteName);
			foreach(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ noteFile in GetNoteFileAttachments(thoughtId)) {
				WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ noteEntry = _store.____x_xxx_x_xx_x_xxxxx_x(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)noteFile).Id);
				if(File.Exists(noteEntry._xxx__x__x_xxx___x_x__xx)) {
					string noteFolder = folder + Decode("µ", "") + noteName;
					Directory.CreateDirectory(noteFolder);
					// File.Copy without an overwrite flag throws IOException if a file of that
					// name is already in the note folder.
					File.Copy(noteEntry._xxx__x__x_xxx___x_x__xx, noteFolder + Decode("Æ", "") + noteEntry._x_xx_x_x___x_xxx);
				} else {
					Logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("ÙñÑÉÀ\u009A\u00A0»¼³©Ä\u008D\u009B\u0095d(fe=IBAJ)))uqC\u0003\u0016\u0016\u0010ôèð»\u008A", "À7§÷Á`?}") + noteEntry._xxx__x__x_xxx___x_x__xx + Decode("b", "\u0098üjK¾æýO)vH¤\u0086!«g\u0095J"), new object[0]), 356);
				}
			}
			foreach(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ urlAttachment in GetUrlAttachments(thoughtId)) {
				WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ urlEntry = _store.____x_xxx_x_xx_x_xxxxx_x(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)urlAttachment).Id);
				// The file body is a fixed prefix followed by the entry's value. The file name is
				// the truncated entry name plus a fixed suffix. new UTF8Encoding() writes no byte
				// order mark.
				string contents = Decode("*1\u0011òèæõÇÝãßÑ·¸°¯\u0095µå£¯I1", "8\u008A|2òÓ\u00A0´") + urlEntry._x_xx__x______x__x__x_;
				File.WriteAllText(folder + Decode("Â", "") + TruncateFileName(urlEntry._x_xx_x_x___x_xxx) + Decode("", "RS¡\u001F7{3¾"), contents, new UTF8Encoding());
			}
		}

		/// <summary>
		/// Passes the name through a helper with the flags shown, then keeps at most 25 characters
		/// and trims both ends. For example, a 30-character name keeps its first 25 characters
		/// without surrounding spaces.
		/// </summary>
		private string TruncateFileName(string name) {
			name = WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___.___x_xx__x_x_x_x______(name, false, true);
			if(name.Length > MaxFileNameLength) {
				name = name.Substring(0, MaxFileNameLength).Trim();
			}
			return name.Trim();
		}
		/// <summary>
		/// Builds a folder name from the thought's display name. It truncates the name, strips
		/// trailing dots and spaces, and falls back to a fixed name if nothing is left. While
		/// prefix plus name is in usedPaths, it tries a numbered variant starting at 2. The result
		/// is not added to usedPaths; callers do that.
		/// </summary>
		private string GetUniqueFolderName(string prefix, Guid thoughtId, HashSet<string> usedPaths) {
			string text = GetThoughtName(thoughtId, false);
			text = TruncateFileName(text);
			int length = text.Length;
			// Counts back over trailing '.' and ' ' characters: "Plan. ." stops at length 4 and
			// becomes "Plan".
			for(; length > 0 && (text[length - 1] == '.' || text[length - 1] == ' '); length--) {
			}
			if(length == 0) {
				text = Decode("\u0018", "ÇBJà\u0007© ");
			} else {
				text = ((length == text.Length) ? text : text.Remove(length));
			}
			if(!usedPaths.Contains(prefix + text)) {
				return text;
			}
			int suffix = 2;

			// Tries suffix 2, 3, 4 and so on until prefix plus candidate is free; the loop ends
			// because usedPaths is finite.
			while(true) {
				string candidate = text + Decode("äã", "Ä&:\u009Fj") + string.Format("{0}", suffix) + Decode("ñ", "ë8Gm\u001E\rm");
				if(!usedPaths.Contains(prefix + candidate)) {
					return candidate;
				}
				suffix++;
			}
		}
		/// <summary>
		/// For each child of parentId that has no node yet, picks one visited parent and gives the
		/// child a path extending that parent's path. It then appends the child to visited, which
		/// extends the breadth-first queue of the caller.
		/// </summary>
		private void AddChildren(Guid parentId, List<Guid> visited, List<_x___x___x_xx_xx_xx_x_xx.TreeNode> nodes, Dictionary<Guid, _x___x___x_xx_xx_xx_x_xx.TreeNode> nodeMap) {
			foreach(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ child in GetChildren(parentId)) {
				if(!nodeMap.ContainsKey(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)child).Id)) {
					Guid chosenParentId = Guid.Empty;
					int visitedParentCount = 0;
					foreach(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ parent in GetParents(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)child).Id)) {
						if(visited.Contains(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)parent).Id)) {
							visitedParentCount++;
							chosenParentId = ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)parent).Id;
						}
					}
					if(visitedParentCount == 0) {
						throw new Exception(Decode("", ""));
					}
					// With several visited parents, the one with the most children wins, because
					// PreferMostChildren is true. A strict comparison keeps the first one in
					// GetParents order on a tie.
					if(visitedParentCount != 1) {
						int fewestChildren = -1;
						int mostChildren = -1;
						foreach(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ candidate in GetParents(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)child).Id)) {
							if(visited.Contains(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)candidate).Id)) {
								int childCount = GetChildren(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)candidate).Id).Count;
								if(PreferMostChildren) {
									if(mostChildren == -1 || childCount > mostChildren) {
										mostChildren = childCount;
										chosenParentId = ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)candidate).Id;
									}
								} else if(fewestChildren == -1 || childCount < fewestChildren) {
									fewestChildren = childCount;
									chosenParentId = ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)candidate).Id;
								}
							}
						}
					}
					List<Guid> path = new List<Guid>();
					// Each id in visited was added to nodeMap at the same time, so this lookup
					// finds the chosen parent.
					_x___x___x_xx_xx_xx_x_xx.TreeNode parentNode = nodeMap[chosenParentId];
					if(parentNode != null && parentNode.Path != null) {
						path.AddRange(parentNode.Path);
					}
					Guid childId = ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)child).Id;
					path.Add(childId);
					_x___x___x_xx_xx_xx_x_xx.TreeNode childNode = CreateNode(childId, path);
					nodes.Add(childNode);
					nodeMap.Add(childId, childNode);
					visited.Add(childId);
				}
			}
		}

		/// <summary>
		/// The raw name feeds sort keys; the other property feeds display lines and folder names.
		/// Single throws unless exactly one thought has the id.
		/// </summary>
		private string GetThoughtName(Guid thoughtId, bool useRawName = false) {
			if(useRawName) {
				return _graph.__x___x_xx_xxxx_____x.Single((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought) => ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id == thoughtId).Name;
			}
			return _graph.__x___x_xx_xxxx_____x.Single((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought) => ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id == thoughtId)._xx__xxxxxx__x______xx;
		}
		/// <summary>
		/// Children are the B sides of links with Kind 1 and Relation 1 whose A side is this
		/// thought, returned in the graph's thought order. Each call scans all links and all
		/// thoughts, so building grows quickly with graph size.
		/// </summary>
		private List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> GetChildren(Guid thoughtId) {
			List<Guid> childIds = _graph.___x_xxxxxxx___x_x_xx.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink link) => link.Kind == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._____xx__xxx__xxxx__xxxx)1 && link.Relation == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__)1 && link.ThoughtIdA == thoughtId).Select((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink link) => link.ThoughtIdB).ToList<Guid>();
			return _graph.__x___x_xx_xxxx_____x.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought) => childIds.Contains(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id)).ToList<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>();
		}
		/// <summary>
		/// Mirror of GetChildren: the A sides of the same kind of link whose B side is this
		/// thought.
		/// </summary>
		private List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> GetParents(Guid thoughtId) {
			List<Guid> parentIds = _graph.___x_xxxxxxx___x_x_xx.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink link) => link.Kind == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._____xx__xxx__xxxx__xxxx)1 && link.Relation == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__)1 && link.ThoughtIdB == thoughtId).Select((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink link) => link.ThoughtIdA).ToList<Guid>();
			return _graph.__x___x_xx_xxxx_____x.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought) => parentIds.Contains(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id)).ToList<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>();
		}
		private List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> GetUrlAttachments(Guid thoughtId) {
			return _graph.__xx_x___xxx_xxx______.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => attachment.SourceId == thoughtId && attachment.Type == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)3).ToList<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>();
		}
		private List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> GetNoteFileAttachments(Guid thoughtId) {
			return _graph.__xx_x___xxx_xxx______.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => attachment.SourceId == thoughtId && (attachment.Type == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)6 || attachment.Type == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)12)).ToList<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>();
		}
		private List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> GetFileAndFolderAttachments(Guid thoughtId) {
			return _graph.__xx_x___xxx_xxx______.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => attachment.SourceId == thoughtId && (attachment.Type == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)1 || attachment.Type == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)7)).ToList<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>();
		}
		private List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> GetLinkAttachments(Guid thoughtId) {
			return _graph.__xx_x___xxx_xxx______.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => attachment.SourceId == thoughtId && (attachment.Type == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)2 || attachment.Type == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)8)).ToList<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>();
		}
		private List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> GetTypeFiveAttachments(Guid thoughtId) {
			return _graph.__xx_x___xxx_xxx______.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => attachment.SourceId == thoughtId && attachment.Type == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)5).ToList<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>();
		}
		/// <summary>
		/// Returns only the Location of each type 3 attachment, in graph order; the text output
		/// lists these under a node.
		/// </summary>
		private List<string> GetUrlLocations(Guid thoughtId) {
			return _graph.__xx_x___xxx_xxx______.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => attachment.SourceId == thoughtId && attachment.Type == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)3).Select((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => attachment.Location).ToList<string>();
		}
		/// <summary>
		/// Picks the newest flagged attachment by ModificationDateTime and reads its whole stream
		/// as text. It returns an empty string when there is no such attachment or when the
		/// content's flag is false. Both the content and the reader are disposed.
		/// </summary>
		private string ReadNotesText(Guid thoughtId) {
			WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ notesAttachment = _graph.__xx_x___xxx_xxx______.Where((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => attachment.SourceId == thoughtId && attachment._x_xxx_x_xx__x__xxx__x).OrderByDescending((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)attachment).ModificationDateTime).FirstOrDefault<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>();
			if(notesAttachment == null) {
				return "";
			}
			using(WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__xx_x_xxxx___x___xx_x content = _store.___xxxxxx_xxxxxx__x__xx_(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)notesAttachment).Id)) {
				if(!content._x_x_xxxx_____xx___xx__) {
					return "";
				}
				using(StreamReader streamReader = new StreamReader(content._x_xxxxx_xxx_x__xxx_x_)) {
					return streamReader.ReadToEnd();
				}
			}
		}
		/// <summary>
		/// The key joins the raw names along the path, each followed by the separator, and is
		/// lowercased. For example, path [R, P] named "Root" and "Plan" gives "root", separator,
		/// "plan", separator.
		/// </summary>
		private _x___x___x_xx_xx_xx_x_xx.TreeNode CreateNode(Guid thoughtId, List<Guid> path) {
			string sortKey = "";
			foreach(Guid current in path) {
				sortKey = sortKey + GetThoughtName(current, true) + SortKeySeparator;
			}
			return new _x___x___x_xx_xx_xx_x_xx.TreeNode(thoughtId, path, sortKey.ToLower());
		}
		private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("àÓ§\u008B¢¶·\u008BÂ°\u0095pl>_w@^RH\" 6\u0013%\u0014\u0004\0\råõ", "\u0096¨o\u0006Ïê"));
		private static readonly string SortKeySeparator = Decode("ñâå¨¨¬¯\\CU\"%\u0006", "ß\u008E\u008DÕ¨ÒÀ");
		private static readonly string JumpMarker = Decode("^¤", "\u0013kX¦BMú");
		private static readonly string NoteLinePrefix = Decode("Ö#", "#józÎ³=·");
		private static readonly string UrlLinePrefix = Decode("2\0", "{Ly×\u0013óöÝÝ\u0087å\u0094\u001B");
		/// <summary>
		/// Being true, this makes AddChildren prefer the visited parent with the most children.
		/// </summary>
		private static readonly bool PreferMostChildren = true;
		/// <summary>
		/// CompareTo casts its argument to TreeNode and throws InvalidCastException for any other
		/// type; comparison goes only by the stored sort key.
		/// </summary>
		private class TreeNode : IComparable<object> {
			private string _sortKey;
			/// <summary>
			/// Set after construction, only for extra-parent copies; these are skipped for details
			/// and become links on export.
			/// </summary>
			public bool IsJump {
				get;
				set;
			}
			public Guid ThoughtId {
				get;
				private set;
			}
			/// <summary>
			/// Runs from a root to this thought inclusive, so the last entry is ThoughtId and Count
			/// is the depth used for indenting.
			/// </summary>
			public List<Guid> Path {
				get;
				private set;
			}
			public TreeNode(Guid thoughtId, List<Guid> path, string sortKey) {
				ThoughtId = thoughtId;
				Path = path;
				_sortKey = sortKey;
			}
			public int CompareTo(object other) {
				return WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___._xx___x_____xx_xxx__xxxx(_sortKey, ((_x___x___x_xx_xx_xx_x_xx.TreeNode)other)._sortKey);
			}
		}
	}
}
