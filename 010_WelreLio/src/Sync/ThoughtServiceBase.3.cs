/*
 * Gives a thought service lookup, attachment and path-walking helpers, most of which hand their
 * arguments to Repository under Context.RootId or OwnerId. CollectLinkedItems walks links
 * recursively, carrying one visited set through every call. ListDescendants filters its ids
 * against a snapshot and pending changes, then releases those caches after the query. Attachment
 * reads go to the Tab cache first and fall back to Repository, storing what they load.
 * CollectPaths expands files and folders breadth-first into a path-to-state map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio._xx_xx_xx_x_x_xx_x___xxx;

namespace WelreLio.Sync {
	public abstract partial class ThoughtServiceBase {
		/// <summary>
		/// Returns every Normal item reachable through links whose comma-separated labels contain
		/// any of the given labels, recursing into each match. The visited set is shared by all
		/// recursive calls so that no item is returned or expanded twice.
		/// </summary>
		private HashSet<BrainModels.Item> CollectLinkedItems(Guid thoughtId, string labels, HashSet<BrainModels.Item> visited = null, int depth = 1) {
			if (visited == null) {
				visited = new HashSet<BrainModels.Item>();
			}
			Result.LinkResult link = GetBelleRen(thoughtId, false, false);
			HashSet<BrainModels.Item> found = new HashSet<BrainModels.Item>();
			HashSet<BrainModels.Item> nested;
			// Labels are split on commas and trimmed, so "a, ,b" yields "a", "" and "b", and the
			// empty entry is skipped. An item is tested against each label in turn, and the found
			// check keeps it from being added twice.
			foreach (string label in labels.Split(',').Select((string part) => part.Trim()).ToList()) {
				if (label.Length <= 0) {
					continue;
				}
				foreach (BrainModels.Item item in link.Data.Links) {
					if (!visited.Contains(item) && !found.Contains(item) && ((BrainModels.Thought)item).Id != thoughtId && item.Kind == BrainModels.ItemKind.Normal) {
						if (item.Labels.Split(',').Select((string part) => part.Trim()).ToList().Contains(label)) {
							found.Add(item);
						}
					}
				}
			}
			// Every link of this thought is marked visited, not only the matches, so deeper calls
			// skip siblings that have already been checked here.
			foreach (BrainModels.Item item in link.Data.Links) {
				visited.Add(item);
			}
			nested = new HashSet<BrainModels.Item>();
			// Recursion happens only after this level is fully scanned and marked. The results go
			// into a separate set so that found is not changed while it is being enumerated.
			foreach (BrainModels.Item item in found) {
				nested.UnionWith(CollectLinkedItems(((BrainModels.Thought)item).Id, labels, visited, depth + 1));
			}
			found.UnionWith(nested);
			return found;
		}

		public Result.ThoughtRecord FindByName(string name, Guid brainId) {
			return Repository.GetThoughtByName(Context.RootId, brainId, name);
		}

		public Result.BrainRecord FindByPath(string path, Guid brainId) {
			return Repository.GetBrainByPath(Context.RootId, brainId, path);
		}

		public Result.ThoughtRecord FindByDate(DateTime date, Guid brainId) {
			return Repository.GetThoughtByDate(Context.RootId, brainId, date);
		}

		public Result.ThoughtRecord FindByFileName(string fileName, Guid brainId) {
			return Repository.GetThoughtByFileName(Context.RootId, brainId, fileName);
		}

		public Result.ThoughtRecord FindByKind(Guid brainId, ThoughtKind? kind, bool strict) {
			return Repository.GetThoughtByKind(Context.RootId, brainId, kind, strict);
		}

		public Result.ThoughtResult FindByIds(List<Guid> ids) {
			return Repository.GetThoughtsByIds(Context.RootId, ids);
		}

		public Result.ThoughtResult ListAttachments(Guid brainId, List<Guid> ids, ThoughtKind? fromKind, ThoughtKind? toKind) {
			return Repository.ListAttachments(brainId, ids, fromKind, toKind);
		}

		public Result.ThoughtResult ListDescendants(List<Guid> ids, int depth) {
			BrainModels.Cache.Snapshot snapshot;
			BrainModels.Cache.PendingChanges pending;
			// With depth 0 the ids go to the repository unfiltered. Otherwise the home id and any
			// id already in the snapshot or pending changes are dropped first.
			if (depth != 0) {
				snapshot = GetSnapshot();
				pending = GetPendingChanges();
				ids = (from id in ids
							  where id != Context.HomeId && !snapshot.Contains(id) && !pending.Contains(id)
							  select id).ToList();
			}
			Result.ThoughtResult result = Repository.GetDescendants(Context.RootId, ids, depth);
			// Runs after the repository call on both paths, once the snapshot and pending changes
			// are no longer needed.
			ReleaseCaches();
			return result;
		}

		public Result.ThoughtRecord GetNodesOfKind(BrainModels.ItemKind kind, Guid brainId) {
			return Repository.GetThoughtsOfKind(Context.RootId, brainId, kind);
		}

		private Result.BrainRecord BuildFromPath(string path, Guid thoughtId, BrainModels.Attachment.CalendarQuery query) {
			return CreateAttachment(path, thoughtId, query, BrainModels.EventType.InternalFile);
		}

		public Result.BrainRecord BuildFromPathWithKind(string path, Guid thoughtId, BrainModels.Attachment.CalendarQuery query) {
			return CreateAttachment(path, thoughtId, query, BrainModels.EventType.ExternalFile);
		}

		protected Result.BrainRecord CreateAttachment(Stream content, DateTime modified, string fileName, Guid thoughtId, BrainModels.Attachment.CalendarQuery query, BrainModels.EventType type) {
			switch (type) {
			case BrainModels.EventType.InternalFile:
			case BrainModels.EventType.ExternalFile:
				// The attachment id comes from the file name without its extension, so "3f2a….bin"
				// must have a GUID stem or Guid.Parse throws a FormatException. The size comes
				// from the stream length, and the stream is passed on to the repository.
				Guid id = Guid.Parse(Path.GetFileNameWithoutExtension(fileName));
				BrainModels.Attachment attachment = new BrainModels.Attachment(OwnerId, thoughtId, query, fileName, fileName, content.Length, modified, type, 0d) {
					Id = id
				};
				return Repository.AddAttachment(Context.RootId, attachment, false, BrainModels.ChangeState.Changed, content, "");
			default:
				throw new Exception(DecodeText("", "tè£\u0094{\u001BÑó") + $"{type}");
			}
		}

		/// <summary>
		/// Builds the attachment from a file on disk, taking its size and last write time in UTC
		/// from FileInfo. The file must exist for FileInfo.Length to succeed. The repository
		/// receives null content here, unlike the stream overload.
		/// </summary>
		private Result.BrainRecord CreateAttachment(string path, Guid thoughtId, BrainModels.Attachment.CalendarQuery query, BrainModels.EventType type) {
			switch (type) {
			case BrainModels.EventType.InternalFile:
			case BrainModels.EventType.ExternalFile:
				string fileName = Path.GetFileName(path);
				Guid id = Guid.Parse(Path.GetFileNameWithoutExtension(path));
				FileInfo info = new FileInfo(path);
				BrainModels.Attachment attachment = new BrainModels.Attachment(OwnerId, thoughtId, query, fileName, fileName, info.Length, info.LastWriteTimeUtc, type, 0d) {
					Id = id
				};
				return Repository.AddAttachment(Context.RootId, attachment, false, BrainModels.ChangeState.Changed, null, "");
			default:
				throw new Exception(DecodeText("Õûÿùù\u0085ÍÇÎ\u00A0«§»¸\u008A\u009FÒ\u008Dxxj6", "") + $"{type}");
			}
		}

		/// <summary>
		/// Breadth-first walk in which each given path, every file and folder beneath it is
		/// recorded with the same state. Paths that do not exist are still recorded, but they are
		/// not expanded.
		/// </summary>
		public static Dictionary<string, BrainModels.ChangeState> CollectPaths(BrainModels.ChangeState state, params string[] paths) {
			Dictionary<string, BrainModels.ChangeState> result = new Dictionary<string, BrainModels.ChangeState>();
			List<string> queue = paths.ToList();
			while (queue.Count > 0) {
				string path = queue[0];
				queue.RemoveAt(0);
				// When the path matches the prefix, its first seven characters are removed. On
				// Windows, one more leading character may be removed and a substring replaced
				// before the path is used.
				if (path.StartsWith(DecodeText("", "íËµqP"), StringComparison.InvariantCultureIgnoreCase)) {
					path = path.Substring(7);
					if (AppSettings.IsWindows) {
						if (path.StartsWith(DecodeText("\u0012", ""), StringComparison.InvariantCultureIgnoreCase)) {
							path = path.Substring(1);
						}
						path = path.Replace(DecodeText("\n", ""), DecodeText("!", "ø\u009A®;,"));
					}
				}
				// Paths already in the result are skipped, which keeps a path that is reached
				// twice from being added or expanded again.
				if (result.ContainsKey(path)) {
					continue;
				}
				result.Add(path, state);
				if (!Directory.Exists(path)) {
					continue;
				}
				string[] files = Directory.GetFiles(path);
				string[] directories = Directory.GetDirectories(path);
				string[] array = files;
				// Files are queued before subdirectories, and entries already waiting in the queue
				// are not added again.
				foreach (string file in array) {
					if (!queue.Contains(file)) {
						queue.Add(file);
					}
				}
				string[] array2 = directories;
				foreach (string directory in array2) {
					if (!queue.Contains(directory)) {
						queue.Add(directory);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// On a cache miss, the first attachment from the repository record is added to Tab. The
		/// result is then always read back from Tab, so it is null when the lookup failed or stored
		/// nothing under this id.
		/// </summary>
		public BrainModels.Attachment GetAttachment(Guid attachmentId) {
			BrainModels.Attachment attachment = null;
			attachment = Tab.Find(attachmentId);
			if (attachment != null) {
				return attachment;
			}
			Result.BrainRecord record = Repository.GetAttachmentRecord(OwnerId, attachmentId);
			if (record.IsSuccess() && record.Data.Attachments != null && record.Data.Attachments.Count > 0) {
				Tab.Add(record.Data.Attachments.FirstOrDefault());
			}
			return Tab.Find(attachmentId);
		}

		public Result.Box<List<BrainModels.Attachment>> GetAttachments(Guid thoughtId, BrainModels.Attachment.CalendarQuery query, bool includeHidden) {
			List<BrainModels.Attachment> attachments = null;
			Tab.TryGetAttachments(thoughtId, out attachments);
			// A miss is loaded from the repository and cached per thought. A failed load returns
			// its errors and caches nothing.
			if (attachments == null) {
				Result.BrainRecord record = Repository.GetAttachmentRecords(OwnerId, thoughtId, query);
				if (record.HasErrors()) {
					return Result.Checked<Result.Box<List<BrainModels.Attachment>>>.Failure(record.Errors);
				}
				attachments = record.Data.Attachments;
				Tab.SetAttachments(thoughtId, attachments);
			}
			if (!includeHidden) {
				RemoveHiddenEvents(attachments);
			}
			// Returns a new list ordered by Position and then by Name.
			return Result.Box<List<BrainModels.Attachment>>.Success(attachments.OrderBy((BrainModels.Attachment attachment) => attachment.Position).ThenBy((BrainModels.Attachment attachment) => attachment.Name).ToList());
		}
	}
}
