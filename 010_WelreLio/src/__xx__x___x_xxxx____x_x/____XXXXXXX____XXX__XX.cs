/*
 * Turns a snapshot of thoughts, parent-child links and attachments into an ordered list of tree
 * entries. It then writes that list out either as indented text or as a folder hierarchy on disk.
 * The build method must run first, because both outputs only read the _entries list it fills. A
 * thought with several parents appears once as a primary entry and again as an extra-link entry
 * under each other parent. Extra-link entries become marked lines in the text output and
 * caller-made links in the folder export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;

namespace WelreLio.__xx__x___x_xxxx____x_x {
	public class ____xxxxxxx____xxx__xx {
		/// <summary>
		/// Longest name ToSafeName keeps: longer names are cut to this many characters and then
		/// trimmed.
		/// </summary>
		private const int MaxNameLength = 25;

		/// <summary>
		/// One line of the tree: a thought placed under a particular chain of ancestors.
		/// </summary>
		private class TreeEntry : IComparable<object> {
			/// <summary>
			/// Lowercase concatenation of the names along Lineage, each followed by
			/// SortKeySeparator, built by CreateEntry.
			/// </summary>
			private string _sortKey;

			/// <summary>
			/// True for a copy placed under a non-primary parent. Such entries get no notes in text
			/// output and become links, not folders, on export.
			/// </summary>
			public bool IsExtraLink { get; set; }

			public Guid ThoughtId { get; private set; }

			/// <summary>
			/// Ids from the top-level entry down to this thought, so the last element is ThoughtId
			/// and the one before it is the parent it sits under.
			/// </summary>
			public List<Guid> Lineage { get; private set; }

			public TreeEntry(Guid thoughtId, List<Guid> lineage, string sortKey) {
				ThoughtId = thoughtId;
				Lineage = lineage;
				_sortKey = sortKey;
			}

			/// <summary>
			/// Orders entries by sort key through an external string comparison. The argument is
			/// cast to TreeEntry, so comparing with any other type throws InvalidCastException.
			/// </summary>
			public int CompareTo(object other) {
				return WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._xx_xxxx__xxx_x_x___xx_x(_sortKey, ((TreeEntry)other)._sortKey);
			}
		}

		private static readonly ILogger Log = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(DecodeString("o*,\u0012%?\u000C\u0002]9îúê¸ÕÍÎÀØ²¤¦¬\u0099\u009B\u009A\u009E\u008Atb|", "}ºý\u0005Pqâ"));

		/// <summary>
		/// Appended after each name when CreateEntry builds a sort key.
		/// </summary>
		private static readonly string SortKeySeparator = DecodeString("ÒÃ;FJNI{bv\u0003zg", "ºË~í");

		/// <summary>
		/// Put before an extra-link entry's name in text output.
		/// </summary>
		private static readonly string ExtraLinkMarker = DecodeString("\u009Cæ", "YéÃ¸ï\u0001Ë\u0083T}");

		/// <summary>
		/// Put before each note line in text output.
		/// </summary>
		private static readonly string NotesLinePrefix = DecodeString("\u000F\t", "");

		/// <summary>
		/// Put before each URL line in text output.
		/// </summary>
		private static readonly string UrlLinePrefix = DecodeString("\u001D\u001D", "6\u008F\u00A0Ï");

		/// <summary>
		/// When a child has several already-placed parents, AddChildEntries picks the one with the
		/// most children if true, and the fewest if false.
		/// </summary>
		private static readonly bool PreferParentWithMostChildren = true;

		/// <summary>
		/// Source of attachment details, rendered notes and attachment streams.
		/// </summary>
		private readonly _xxxx_x__x_xx___x_xx____ _brainAccess;

		/// <summary>
		/// Holds the thoughts, links and attachments that every lookup below filters.
		/// </summary>
		private readonly WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._____x__x___x_x__xx__x_x _snapshot;

		/// <summary>
		/// Empty until the build method runs, so both outputs produce nothing before that.
		/// </summary>
		private List<TreeEntry> _entries = new List<TreeEntry>();

		public ____xxxxxxx____xxx__xx(_xxxx_x__x_xx___x_xx____ _x_xx___x___x___x______, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._____x__x___x_x__xx__x_x _xxx_x_xxx__xx_xx__x__xx) {
			_brainAccess = _x_xx___x___x___x______;
			_snapshot = _xxx_x_xxx__xx_xx__x__xx;
		}

		/// <summary>
		/// Rebuilds _entries in order: parentless thoughts as roots, breadth-first placement of
		/// their descendants, promotion of still-unplaced cycle members to roots, extra-link
		/// entries for secondary parents, then a sort by lineage names.
		/// </summary>
		public void __x__x_xx______x__x__x_x() {
			_entries = new List<TreeEntry>();
			// Snapshot order; it decides which unplaced thought starts each cycle search below.
			List<Guid> allIds = _snapshot.______xx_x____xxx_xx_.Select((thought) => ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)thought).Id).ToList();
			List<Guid> placed = new List<Guid>();
			Dictionary<Guid, TreeEntry> entriesById = new Dictionary<Guid, TreeEntry>();
			// Thoughts with no parent through a normal child link become top-level entries.
			foreach (Guid rootId in allIds.Where((Guid id) => GetParents(id).Count == 0)) {
				placed.Add(rootId);
				List<Guid> lineage = new List<Guid>();
				lineage.Add(rootId);
				TreeEntry entry = CreateEntry(rootId, lineage);
				_entries.Add(entry);
				entriesById.Add(rootId, entry);
			}
			// placed grows while this loop runs, because AddChildEntries appends each child it
			// places, so the loop walks everything reachable from the roots level by level.
			for (int i = 0; i < placed.Count; i++) {
				AddChildEntries(placed[i], placed, _entries, entriesById);
			}
			// Every child of a placed thought was placed above, so a thought still unplaced has
			// only unplaced parents and lies on or below a parent cycle. _entries holds only
			// primary entries here, so its count reaches allIds.Count once all are placed.
			while (_entries.Count != allIds.Count) {
				Guid startId = allIds.First((Guid id) => !entriesById.ContainsKey(id));
				HashSet<Guid> visited = new HashSet<Guid>();
				HashSet<Guid> frontier = new HashSet<Guid>();
				frontier.Add(startId);
				Guid cycleRootId = Guid.Empty;
				List<Guid> lineage;
				TreeEntry entry;
				// Climbs one parent level per pass, and the first frontier thought with an already
				// visited parent becomes the new root. Example with parent→child links A→B, B→C,
				// C→A, starting at B: B is visited, then A, then C's parent B is visited, so C is
				// chosen.
				while (true) {
					HashSet<Guid> nextFrontier = new HashSet<Guid>();
					foreach (Guid currentId in frontier) {
						List<Guid> parentIds = GetParents(currentId).Select((thought) => ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)thought).Id).ToList();
						if (parentIds.FirstOrDefault((Guid id) => visited.Contains(id)) != Guid.Empty) {
							cycleRootId = currentId;
							// Leaves only the foreach; the check below then ends the climb.
							break;
						}
						foreach (Guid parentId in parentIds) {
							nextFrontier.Add(parentId);
						}
						visited.Add(currentId);
					}
					if (cycleRootId != Guid.Empty) {
						break;
					}
					frontier = nextFrontier;
				}
				// The chosen thought becomes top-level even though it has parents. Its one-element
				// lineage also keeps it out of the extra-link pass below.
				placed.Add(cycleRootId);
				lineage = new List<Guid>();
				lineage.Add(cycleRootId);
				entry = CreateEntry(cycleRootId, lineage);
				_entries.Add(entry);
				entriesById.Add(cycleRootId, entry);
				// Starts at the new root's index and keeps going while AddChildEntries appends, so
				// only the descendants newly reachable from this root get placed.
				for (int i = placed.Count - 1; i < placed.Count; i++) {
					AddChildEntries(placed[i], placed, _entries, entriesById);
				}
			}
			// Adds an extra-link entry for each parent other than the one the thought was placed
			// under.
			foreach (Guid thoughtId in allIds) {
				List<__x_____x_x__xx_x___> parents = GetParents(thoughtId);
				if (parents.Count != 0 && entriesById.ContainsKey(thoughtId)) {
					List<Guid> primaryLineage = entriesById[thoughtId].Lineage;
					// Top-level entries, including promoted cycle roots, have a one-element
					// lineage and get no extra links.
					if (primaryLineage.Count >= 2) {
						Guid primaryParentId = primaryLineage[primaryLineage.Count - 2];
						foreach (__x_____x_x__xx_x___ parent in parents.Where((__x_____x_x__xx_x___ candidate) => ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)candidate).Id != primaryParentId)) {
							List<Guid> extraLineage = new List<Guid>();
							// entriesById holds only primary entries, so the extra entry hangs off
							// the parent's primary position. Example: C placed as [A, C] that is
							// also a child of B, placed as [R, B], gets an extra entry [R, B, C].
							TreeEntry parentEntry = entriesById[((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)parent).Id];
							extraLineage.AddRange(parentEntry.Lineage);
							extraLineage.Add(thoughtId);
							TreeEntry extraEntry = CreateEntry(thoughtId, extraLineage);
							extraEntry.IsExtraLink = true;
							_entries.Add(extraEntry);
						}
					}
				}
			}
			// A child's sort key starts with its parent's full key, so entries sort by their
			// lineage path of names.
			_entries.Sort();
		}

		/// <summary>
		/// Renders the sorted entries one name per line. When the flag is true, primary entries
		/// also get their URL and note lines, indented one unit deeper than the name.
		/// </summary>
		public string _x_xx_xxx__x_xxxx__x___(bool _xxxxx_x_xx__xx_x___x___) {
			StringBuilder builder = new StringBuilder();
			// The line ending depends on the platform and is appended to every emitted line.
			string lineEnd = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows ? DecodeString("\u0011)", "\u000CÛÊiä\u009E«\u000C") : DecodeString("¡", "Cð«Ëëz\u0005¡");
			foreach (TreeEntry entry in _entries) {
				// Depth is the lineage length, and the name line gets depth - 1 indent units, so
				// top-level names have none. Example: a lineage of three gives two units on the
				// name line and three on its URL and note lines.
				int depth = entry.Lineage.Count;
				for (int i = 0; i < depth - 1; i++) {
					builder.Append(DecodeString("y", "\u008DÉæ2NhÇ\u0090ß"));
				}
				if (entry.IsExtraLink) {
					builder.Append(ExtraLinkMarker);
				}
				builder.Append(GetThoughtName(entry.ThoughtId, false) + lineEnd);
				if (!entry.IsExtraLink & _xxxxx_x_xx__xx_x___x___) {
					string indent = "";
					string notes;
					for (int i = 0; i < depth; i++) {
						indent += DecodeString("¸", "#ÊtO\u001Cê\u001Bù3þê");
					}
					foreach (string url in GetUrls(entry.ThoughtId)) {
						builder.Append(indent + UrlLinePrefix + url + lineEnd);
					}
					notes = ReadNotes(entry.ThoughtId);
					if (!string.IsNullOrWhiteSpace(notes)) {
						// Notes are split on '\n' only, and each piece becomes its own prefixed
						// line.
						string[] lines = notes.Split(new char[1]
						{
						'\n'
						});
						foreach (string line in lines) {
							builder.Append(indent + NotesLinePrefix + line + lineEnd);
						}
					}
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Writes the tree as folders under the given root: one folder per primary entry, named
		/// from the thought and unique among its siblings, with attachments and notes inside.
		/// Extra-link entries are collected and linked only after all folders exist, because an
		/// extra entry's target folder may come later in the order. Progress runs from 5 to 98
		/// percent.
		/// </summary>
		public void _xx_xx_x__xx___xxx_xxx_x(string _xxx_xx__xxxx_xx_x_x, WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx __x_x__x_xx_x__x__x_x__, WelreLio.____x___xxxxx_x_xx_xxxx._xxx_x_xxxxx_xx_xx__x__ _x____x__xxx_xxx___xxxx, CancellationToken __xxxxxxx____xxxx__xx_x_, Action<string, string> ____xxxx___xx__xx_xxx__x, Action<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._________xxxxxxx_xxx_xx_, string, string> _x_x_x_xxx_xx_x__xxxx__x) {
			Directory.CreateDirectory(_xxx_xx__xxxx_xx_x_x);
			Dictionary<Guid, string> folderNames = new Dictionary<Guid, string>();
			Dictionary<Guid, string> folderPaths = new Dictionary<Guid, string>();
			HashSet<string> usedPaths = new HashSet<string>();
			List<TreeEntry> extraEntries = new List<TreeEntry>();
			// Initial progress state: running, at 5 percent, with a message text, pushed to the
			// reporter before any folder is made.
			__x_x__x_xx_x__x__x_x__.___xx__x_x__x__x___xxxx = WelreLio.____x___xxxxx_x_xx_xxxx._xxxx__xxx__x__xxxx_xxxx.Running;
			__x_x__x_xx_x__x__x_x__.__xxx__xxxx_xx_x_xx__xxx = WelreLio.____x___xxxxx_x_xx_xxxx._xxxx__xxx__x__xxxx_xxxx.None;
			__x_x__x_xx_x__x__x_x__.__xxxx_x_x___x_xx___x___ = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "Fæ]æ/vÇr"), 0, false);
			__x_x__x_xx_x__x__x_x__.__x_xxx_xx__x__xxxx_ = 5;
			_x____x__xxx_xxx___xxxx._xx_xx_xx_____xxxxx_x___(__x_x__x_xx_x__x__x_x__);
			int total = _entries.Count;
			int done = 0;
			// Every lineage id except the last must already be in folderNames, so this relies on
			// the sort listing each ancestor before its descendants. A missing ancestor throws
			// KeyNotFoundException.
			foreach (TreeEntry entry in _entries) {
				StringBuilder parentPath = new StringBuilder();
				if (entry.Lineage.Count > 1) {
					for (int i = 0; i < entry.Lineage.Count - 1; i++) {
						parentPath.Append(folderNames[entry.Lineage[i]] + DecodeString("Õ", "g.Ö\u008E·"));
					}
				}
				string parentPrefix = parentPath.ToString();
				// usedPaths holds full relative paths, so a name only has to be unique among
				// folders under the same parent prefix.
				string folderName = GetUniqueFolderName(parentPrefix, entry.ThoughtId, usedPaths);
				string relativePath = parentPrefix + folderName;
				// Only primary entries are recorded, so descendants' paths and link targets follow
				// each thought's primary folder.
				if (!entry.IsExtraLink) {
					folderNames.Add(entry.ThoughtId, folderName);
					folderPaths.Add(entry.ThoughtId, relativePath);
					usedPaths.Add(relativePath);
					Directory.CreateDirectory(_xxx_xx__xxxx_xx_x_x + DecodeString("h", "B\u00A0G\u001Dð)Ú_Ø") + relativePath);
					ExportAttachments(entry.ThoughtId, _xxx_xx__xxxx_xx_x_x + DecodeString("|", "û&áOÏ\u0017\u009EüqE") + relativePath, ____xxxx___xx__xx_xxx__x, _x_x_x_xxx_xx_x__xxxx__x);
				}
				else {
					extraEntries.Add(entry);
				}
				done++;
				// Maps entry progress onto 5 to 98 percent. Example: 1 of 4 done gives 5 +
				// (int)(93 × 0.25) = 5 + 23 = 28.
				__x_x__x_xx_x__x__x_x__.__x_xxx_xx__x__xxxx_ = 5 + (int)(93.0 * ((double)done / (double)total));
				_x____x__xxx_xxx___xxxx._xx_xx_xx_____xxxxx_x___(__x_x__x_xx_x__x__x_x__);
				// Cancellation returns at once, leaving created folders in place and making no
				// links.
				if (__xxxxxxx____xxxx__xx_x_.IsCancellationRequested) {
					return;
				}
			}
			__x_x__x_xx_x__x__x_x__.__xxxx_x_x___x_xx___x___ = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "À\u0096$±¢\u0010"), 0, false);
			__x_x__x_xx_x__x__x_x__.__x_xxx_xx__x__xxxx_ = 98;
			__x_x__x_xx_x__x__x_x__.__xxx__xxxx_xx_x_xx__xxx = WelreLio.____x___xxxxx_x_xx_xxxx._xxxx__xxx__x__xxxx_xxxx.Finishing;
			_x____x__xxx_xxx___xxxx._xx_xx_xx_____xxxxx_x___(__x_x__x_xx_x__x__x_x__);
			foreach (TreeEntry extraEntry in extraEntries) {
				// The parent the extra entry sits under; the link goes inside that parent's
				// primary folder.
				Guid parentId = extraEntry.Lineage[extraEntry.Lineage.Count - 2];
				string linkName = GetUniqueFolderName(folderPaths[parentId], extraEntry.ThoughtId, usedPaths);
				string linkPath = folderPaths[parentId] + DecodeString("\u0082", "") + linkName;
				usedPaths.Add(linkPath);
				// The callback gets the link path first and the target, the thought's primary
				// folder, second.
				____xxxx___xx__xx_xxx__x(_xxx_xx__xxxx_xx_x_x + DecodeString("Å", "") + linkPath, _xxx_xx__xxxx_xx_x_x + DecodeString("¨", "") + folderPaths[extraEntry.ThoughtId]);
				if (__xxxxxxx____xxxx__xx_x_.IsCancellationRequested) {
					break;
				}
			}
		}

		/// <summary>
		/// Fills one thought's folder. It copies internal files and directories, makes links for
		/// external attachments through createLink and passes rendered notes to writeNotes. It also
		/// copies notes assets into a subfolder and writes one file per URL attachment. Missing
		/// sources are logged and skipped.
		/// </summary>
		private void ExportAttachments(Guid thoughtId, string folderPath, Action<string, string> createLink, Action<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._________xxxxxxx_xxx_xx_, string, string> writeNotes) {
			// The same subfolder name goes to the notes rendering call, the writeNotes callback
			// and the asset copy below.
			string notesAssetsFolder = DecodeString("(c{oGZ\u001DVM6)')", "¾\u0002ÊzhZåò");
			foreach (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x attachment in GetInternalAttachments(thoughtId)) {
				WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ details = _brainAccess._x_x_____xxx___x___x___(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)attachment).Id);
				if (details._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.InternalFile) {
					if (File.Exists(details.___x__x_________x___x_x_)) {
						string targetPath = folderPath + DecodeString("\u009C", "4\u008Eb\u008EDé@´ï+©") + details._x___xxxxxx_xx_xxxx_x___;
						// An existing file is kept and a message is logged instead of overwriting
						// it.
						if (!File.Exists(targetPath)) {
							File.Copy(details.___x__x_________x___x_x_, targetPath);
						}
						else {
							Log.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("ðÔÍ£¬°¢Â\u008A\u009F\u0087\u0097ci43F\\@[W&-'?A\t\u001B\u0002\u001CçãÿüÎÓ\u008EÇÙ\u00A0¥£¼ÿ\u008B\u0082\u0087\u008F#fxszJT\u001D\u0001b", "") + targetPath));
						}
					}
					else {
						Log.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("", "Å\n·M! G{") + details.___x__x_________x___x_x_));
					}
				}
				else if (details._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.InternalDirectory) {
					if (Directory.Exists(details.___x__x_________x___x_x_)) {
						// Copies the whole directory through a shared helper.
						WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x.__xx__xx__xx__x_x____xxx(details.___x__x_________x___x_x_, folderPath + DecodeString("ê", "") + details._x___xxxxxx_xx_xxxx_x___, true, true);
					}
					else {
						Log.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("}-%42,E\u0008\u001C\u001Fò¨áùé\u0084ÎÊÐ³³ôõ", "Í$Ðx£à\rw\u0085\u009Ax") + details.___x__x_________x___x_x_));
					}
				}
			}
			foreach (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x attachment in GetExternalAttachments(thoughtId)) {
				WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ details = _brainAccess._x_x_____xxx___x___x___(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)attachment).Id);
				// The link is created inside the folder under the attachment's name and points at
				// its stored location.
				createLink(folderPath + DecodeString("\u0017", "\u000E8.Ã&") + details._x___xxxxxx_xx_xxxx_x___, details.___x__x_________x___x_x_);
			}
			// Requests the thought's notes as Markdown, passing the assets folder name.
			WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._________xxxxxxx_xxx_xx_ notes = _brainAccess.__xx___x_xx_____xx_x____(thoughtId, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Markdown, false, true, false, notesAssetsFolder);
			writeNotes(notes, folderPath, notesAssetsFolder);
			foreach (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x asset in GetNotesAssets(thoughtId)) {
				WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ details = _brainAccess._x_x_____xxx___x___x___(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)asset).Id);
				if (File.Exists(details.___x__x_________x___x_x_)) {
					// The assets folder is created only when there is an asset to copy;
					// CreateDirectory does nothing if the folder already exists.
					string assetsPath = folderPath + DecodeString("5", "") + notesAssetsFolder;
					Directory.CreateDirectory(assetsPath);
					File.Copy(details.___x__x_________x___x_x_, assetsPath + DecodeString("F", "õ²=\u0083¨îñYAZ<Ý\u000Ed") + details._x___xxxxxx_xx_xxxx_x___);
				}
				else {
					Log.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("\t!!9\u0010J\u0010\u000B\u000Cãù´ýËÅÕ\u0097×¶ì¾³\u0092\u009B\u0086\u0098\u009A%!3sFF@DX kz", "²hbÉÞ¯\u0006#r{,\u0094Çõâ\u009E\u0085ì") + details.___x__x_________x___x_x_ + DecodeString("m", "(\u009F\tsµ")));
				}
			}
			foreach (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x urlAttachment in GetUrlAttachments(thoughtId)) {
				WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ details = _brainAccess._x_x_____xxx___x___x___(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)urlAttachment).Id);
				string content = DecodeString("", "¤ë¾\u007F") + details._x____x_xxxxxxxxxxx__x_;
				// The file name is the sanitized attachment name plus a fixed suffix; new
				// UTF8Encoding() writes without a byte order mark.
				File.WriteAllText(folderPath + DecodeString("È", "\u001C_Ü\u008F") + ToSafeName(details._x___xxxxxx_xx_xxxx_x___) + DecodeString("\r_CT", ""), content, new UTF8Encoding());
			}
		}

		/// <summary>
		/// Applies a per-character XOR mask. The seed is the sum of the key's first four
		/// characters, cut to 16 bits by the char cast, and character i is XORed with (seed + 7i) %
		/// 255, so masks lie in 0..254. Example: seed 300 gives mask 45 at index 0 and 59 at index
		/// 2. XOR is its own inverse, so the same key both encodes and decodes.
		/// </summary>
		private static string DecodeString(string encoded, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// Sanitizes through a shared helper, then caps the length. Example: a 30-character result
		/// keeps its first 25 characters, trimmed; the final Trim covers names that were not cut.
		/// </summary>
		private string ToSafeName(string name) {
			name = WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._xxxxx___xxx_x_xx____(name, false, true);
			if (name.Length > MaxNameLength) {
				name = name.Substring(0, MaxNameLength).Trim();
			}
			return name.Trim();
		}

		/// <summary>
		/// Uses the display name (GetThoughtName without the sort flag), so folder names can differ
		/// from the names in the sort key.
		/// </summary>
		private string GetUniqueFolderName(string parentPrefix, Guid thoughtId, HashSet<string> usedPaths) {
			string name = GetThoughtName(thoughtId);
			name = ToSafeName(name);
			int length = name.Length;
			// Trailing dots and spaces are dropped, since Windows path handling strips them. A
			// name made only of them falls back to a fixed name.
			while (length > 0 && (name[length - 1] == '.' || name[length - 1] == ' ')) {
				length--;
			}
			name = ((length != 0) ? ((length == name.Length) ? name : name.Remove(length)) : DecodeString(";", "©z{v a`\u0086\u0089i³³\u000FÂÃ"));
			// HashSet<string> with the default comparer is case-sensitive, so names that differ
			// only in case count as distinct.
			if (!usedPaths.Contains(parentPrefix + name)) {
				return name;
			}
			// Adds a counter, starting at 2 and wrapped in fixed text, until the path is free.
			// Example: if the base name and the 2 variant are both taken, the 3 variant is
			// returned.
			int counter = 2;
			while (true) {
				string candidate = name + DecodeString("¾\u008D", "ú4\u0003lÙþ¥\u001B>\r") + string.Format("{0}", counter) + DecodeString("W", "ñòAXü³t");
				if (!usedPaths.Contains(parentPrefix + candidate)) {
					return candidate;
				}
				counter++;
			}
		}

		/// <summary>
		/// Places every not-yet-placed child of parentId under one of its placed parents, adding it
		/// to entries, entriesById and placed. The append to placed is what lets the caller's
		/// growing loop visit the child's own children later.
		/// </summary>
		private void AddChildEntries(Guid parentId, List<Guid> placed, List<TreeEntry> entries, Dictionary<Guid, TreeEntry> entriesById) {
			foreach (__x_____x_x__xx_x___ child in GetChildren(parentId)) {
				// A child already placed keeps its first position; its other parents show up later
				// as extra links.
				if (entriesById.ContainsKey(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)child).Id)) {
					continue;
				}
				Guid chosenParentId = Guid.Empty;
				int placedParentCount = 0;
				foreach (__x_____x_x__xx_x___ parent in GetParents(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)child).Id)) {
					if (placed.Contains(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)parent).Id)) {
						placedParentCount++;
						chosenParentId = ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)parent).Id;
					}
				}
				// A child with no placed parent cannot be attached, so this throws and aborts the
				// build.
				if (placedParentCount == 0) {
					throw new Exception(DecodeString("\u0013\t\n\u001D\u0018ãå°òì×ÃÁ\u009Aìè¡¹ý\u0094\u008A\u0080\u009Co||6rJ\u000BFQ%g- .\u0011\u000F\u001F\u000C_öìæþÌÝ\u0090Û×¶¸", ""));
				}
				// With several placed parents the choice follows PreferParentWithMostChildren.
				// Ties keep the first parent in snapshot order because the comparison is strict.
				// Example: placed parents P with 3 children and Q with 5 give Q.
				if (placedParentCount != 1) {
					int fewestChildren = -1;
					int mostChildren = -1;
					foreach (__x_____x_x__xx_x___ candidate in GetParents(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)child).Id)) {
						if (placed.Contains(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)candidate).Id)) {
							int childCount = GetChildren(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)candidate).Id).Count;
							if (PreferParentWithMostChildren) {
								if (mostChildren == -1 || childCount > mostChildren) {
									mostChildren = childCount;
									chosenParentId = ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)candidate).Id;
								}
							}
							else if (fewestChildren == -1 || childCount < fewestChildren) {
								fewestChildren = childCount;
								chosenParentId = ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)candidate).Id;
							}
						}
					}
				}
				List<Guid> lineage = new List<Guid>();
				// Indexing throws KeyNotFoundException if the chosen parent has no entry; the null
				// checks only guard a stored null.
				TreeEntry parentEntry = entriesById[chosenParentId];
				if (parentEntry != null && parentEntry.Lineage != null) {
					lineage.AddRange(parentEntry.Lineage);
				}
				Guid childId = ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)child).Id;
				lineage.Add(childId);
				TreeEntry entry = CreateEntry(childId, lineage);
				entries.Add(entry);
				entriesById.Add(childId, entry);
				placed.Add(childId);
			}
		}

		/// <summary>
		/// Sort keys use Name; display text and folder names use the other property. Single throws
		/// if the id matches no thought or more than one.
		/// </summary>
		private string GetThoughtName(Guid thoughtId, bool forSortKey = false) {
			if (forSortKey) {
				return _snapshot.______xx_x____xxx_xx_.Single((thought) => ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)thought).Id == thoughtId).Name;
			}
			return _snapshot.______xx_x____xxx_xx_.Single((thought) => ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)thought).Id == thoughtId)._x_x___xx__x_xxxxx_x_x_;
		}

		private List<__x_____x_x__xx_x___> GetChildren(Guid thoughtId) {
			// Children are the B side of normal Child links whose A side is thoughtId; GetParents
			// reads the same links the other way.
			List<Guid> childIds = _snapshot._x_x__x__x_xx_x_xx__x_x_.Where((_x_xxx___xxxxx_xxxx___x_ link) => link.Kind == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x___x___x_x_xxx__xx.Normal && link.Relation == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x__xxxx__x_x_.Child && link.ThoughtIdA == thoughtId).Select((_x_xxx___xxxxx_xxxx___x_ link) => link.ThoughtIdB).ToList();
			// The result follows snapshot thought order, drops ids with no matching thought and
			// lists each thought once even if it is linked twice.
			return _snapshot.______xx_x____xxx_xx_.Where((thought) => childIds.Contains(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)thought).Id)).ToList();
		}

		private List<__x_____x_x__xx_x___> GetParents(Guid thoughtId) {
			List<Guid> parentIds = _snapshot._x_x__x__x_xx_x_xx__x_x_.Where((_x_xxx___xxxxx_xxxx___x_ link) => link.Kind == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x___x___x_x_xxx__xx.Normal && link.Relation == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x__xxxx__x_x_.Child && link.ThoughtIdB == thoughtId).Select((_x_xxx___xxxxx_xxxx___x_ link) => link.ThoughtIdA).ToList();
			return _snapshot.______xx_x____xxx_xx_.Where((thought) => parentIds.Contains(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)thought).Id)).ToList();
		}

		/// <summary>
		/// Same filter as GetUrls, but returns the attachments so the export can read their names
		/// and details.
		/// </summary>
		private List<_xx____xxx_x___x______x> GetUrlAttachments(Guid thoughtId) {
			return _snapshot._x__xxx_xxx__xxxx_xx_xx.Where((_xx____xxx_x___x______x attachment) => attachment.SourceId == thoughtId && attachment.Type == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.ExternalUrl).ToList();
		}

		private List<_xx____xxx_x___x______x> GetNotesAssets(Guid thoughtId) {
			return _snapshot._x__xxx_xxx__xxxx_xx_xx.Where((_xx____xxx_x___x______x attachment) => attachment.SourceId == thoughtId && (attachment.Type == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.NotesAsset || attachment.Type == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.ContentEmbed)).ToList();
		}

		private List<_xx____xxx_x___x______x> GetInternalAttachments(Guid thoughtId) {
			return _snapshot._x__xxx_xxx__xxxx_xx_xx.Where((_xx____xxx_x___x______x attachment) => attachment.SourceId == thoughtId && (attachment.Type == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.InternalFile || attachment.Type == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.InternalDirectory)).ToList();
		}

		private List<_xx____xxx_x___x______x> GetExternalAttachments(Guid thoughtId) {
			return _snapshot._x__xxx_xxx__xxxx_xx_xx.Where((_xx____xxx_x___x______x attachment) => attachment.SourceId == thoughtId && (attachment.Type == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.ExternalFile || attachment.Type == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.ExternalDirectory)).ToList();
		}

		private List<_xx____xxx_x___x______x> GetIconAttachments(Guid thoughtId) {
			return _snapshot._x__xxx_xxx__xxxx_xx_xx.Where((_xx____xxx_x___x______x attachment) => attachment.SourceId == thoughtId && attachment.Type == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.Icon).ToList();
		}

		/// <summary>
		/// Locations of URL attachments, used for the text output's URL lines.
		/// </summary>
		private List<string> GetUrls(Guid thoughtId) {
			return _snapshot._x__xxx_xxx__xxxx_xx_xx.Where((_xx____xxx_x___x______x attachment) => attachment.SourceId == thoughtId && attachment.Type == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.ExternalUrl).Select((_xx____xxx_x___x______x attachment) => attachment.Location).ToList();
		}

		private string ReadNotes(Guid thoughtId) {
			// Picks the most recently modified attachment of the thought that has the tested flag
			// set; returns an empty string if there is none.
			_xx____xxx_x___x______x notesAttachment = _snapshot._x__xxx_xxx__xxxx_xx_xx.Where((_xx____xxx_x___x______x attachment) => attachment.SourceId == thoughtId && attachment._x_xx_x____x_x____x__x__).OrderByDescending((_xx____xxx_x___x______x attachment) => ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___x_xxxxxx__xxxxx)attachment).ModificationDateTime).FirstOrDefault();
			if (notesAttachment == null) {
				return "";
			}
			using (WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xxxx_xx__x_xxxxxxx_x stream = _brainAccess.______x_xxx_x__x_____xxx(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)notesAttachment).Id))
			{
				// A stream whose flag is false also yields an empty string.
				if (!stream.____x__xx_xxxxxxxx__x_) {
					return "";
				}
				using (StreamReader reader = new StreamReader(stream.__x_xxx_xx_xx_xx_xx_x_xx)) {
					// StreamReader honours a byte order mark and otherwise reads UTF-8.
					return reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Example: a lineage whose names are Projects then Alpha gives "projects" + separator +
		/// "alpha" + separator, with ToLower using the current culture. Each ancestor costs one
		/// Single lookup over all thoughts.
		/// </summary>
		private TreeEntry CreateEntry(Guid thoughtId, List<Guid> lineage) {
			string sortKey = "";
			foreach (Guid id in lineage) {
				sortKey = sortKey + GetThoughtName(id, true) + SortKeySeparator;
			}
			return new TreeEntry(thoughtId, lineage, sortKey.ToLower());
		}
	}
}
