/*
 * Builds a batch of pending attachments from a list of paths, using a per-path transfer mode for
 * each. The constructor first checks the paths marked Move. A file that fails the access check, or
 * a folder the checker blocks, triggers a warning and a downgrade of that path to Copy, and
 * checking stops after the first downgrade. Each path then becomes one item with its own
 * destination from the factory. Embedded folders are walked breadth-first, and every file and
 * subfolder whose name does not start with a dot is added as a nested item, with a relative path
 * rooted at the folder's parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace WelreLio._xx_x_____x___x._xxxxxxxxx_____x__x__xxx
{
	public sealed class AttachmentBatch
	{
		private static readonly ILogger Log = LogManager.GetLogger(DecodeString("", "Ø:\u001F«\u0093"));

		private readonly List<PendingAttachment> items;

		public IReadOnlyCollection<PendingAttachment> Items => this.items.AsReadOnly();

		public Dictionary<string, AttachmentTransferMode> TransferModes { get; private set; }

		public OrganizerSortMode SortMode { get; private set; }

		public bool IsAutomatic { get; private set; }

		/// <summary>
		/// Counts items that are not embedded, so an empty batch also reports true.
		/// </summary>
		public bool AllEmbedded => this.items.Count(item => !item.IsEmbedded) == 0;

		public IEnumerable<AttachmentIssue> Issues => this.items.SelectMany(item => item.Issues);

		public AttachmentStorage Storage { get; private set; }

		public AttachmentBatch(IEnumerable<string> paths, Dictionary<string, AttachmentTransferMode> transferModes, OrganizerSortMode sortMode, AttachmentOptions options, IMessageService messageService, Func<IAttachmentDestination> destinationFactory, AttachmentStorage storage = AttachmentStorage.Internal, string comment = null, bool isAutomatic = false)
		{
			this.items = new List<PendingAttachment>();
			this.TransferModes = transferModes;
			this.SortMode = sortMode;
			this.Storage = storage;
			this.IsAutomatic = isAutomatic;

			string blockingFile = null;
			// ToList takes a snapshot of the Move keys, so TransferModes can be written inside the
			// loop without breaking the enumeration.
			foreach (string path in this.TransferModes.Where(entry => entry.Value == AttachmentTransferMode.Move).Select(entry => entry.Key).ToList())
			{
				if (File.Exists(path))
				{
					RemoveReadOnlyAttribute(path);
					// An accessible file keeps Move and the loop moves on. Otherwise the warning,
					// the downgrade to Copy and the break end the check for all remaining Move
					// entries.
					if (FileAccessChecker.CheckFile(path) == AccessCheckResult.Allowed)
					{
						continue;
					}

					messageService.ShowWarning(Localizer.GetText(DecodeString("", "¼\u0099Vì\u001A9\u001B"), 0, false), Localizer.GetText(DecodeString("", "Aº*4XIEª\u0001\u0082"), 0, false));
					this.TransferModes[path] = AttachmentTransferMode.Copy;
					Log.Warn(LogMessage.Format(DecodeString("", "") + path + DecodeString("", "¨HYÝâ¡1YÒ\u0012")));
					break;
				}

				// A folder is checked as a whole. blockingFile receives whatever path the checker
				// writes, and that path is what gets logged.
				if (Directory.Exists(path) && FileAccessChecker.CheckFolder(path, ref blockingFile) != AccessCheckResult.Allowed)
				{
					messageService.ShowWarning(Localizer.GetText(DecodeString("\u0003?&4\u0010G'\u0016\u000CëåýýõÁÛÚØ", ""), 0, false), Localizer.GetText(DecodeString("\u008F£ª°\u0094Ã·\u0094sct|VH^@^#-\u001F1\u0013\n\u001A\u0016\u001EÇáãóÐÅÒÐÜ\u008C¨\u00AD¾¹\u0087", ""), 0, false));
					this.TransferModes[path] = AttachmentTransferMode.Copy;
					Log.Warn(LogMessage.Format(DecodeString("9\u001D\u001FùøêõéÁÏ\u0092Ü¸¤«¥¨\u008A\u0085\u009FØwogyy\u0003NTTZ2$:<B", "\u008EV\u0018oÈ-Ií.A") + blockingFile + DecodeString("", "")));
					break;
				}
			}

			foreach (string entry in paths)
			{
				string path = entry;
				// A seven-character prefix is compared case-insensitively and stripped. On Windows
				// one more leading character may be dropped and a character replacement applied.
				if (path.StartsWith(DecodeString("\u0013\u0015ïï«·°", ""), StringComparison.InvariantCultureIgnoreCase))
				{
					path = path.Substring(7);
					if (Platform.IsWindows)
					{
						if (path.StartsWith(DecodeString("·", ""), StringComparison.InvariantCultureIgnoreCase))
						{
							path = path.Substring(1);
						}

						path = path.Replace(DecodeString("É", ""), DecodeString("è", "ó3±Û¯ÛjÐB±1"));
					}
				}

				// Each top-level path gets a fresh destination from the factory, and all nested
				// items under a folder share that same destination.
				IAttachmentDestination destination = destinationFactory();
				// Every resulting path must be a key in TransferModes, or the indexer throws
				// KeyNotFoundException. The second argument is true for every mode except Link.
				PendingAttachment attachment = new PendingAttachment(path, this.TransferModes[path] != AttachmentTransferMode.Link, storage, comment);
				attachment.Destination = destination;
				this.items.Add(attachment);
				// Only embedded, non-Link folder items are expanded, so a linked folder stays a
				// single entry.
				if (attachment.IsEmbedded && this.TransferModes[path] != AttachmentTransferMode.Link && attachment.Kind == AttachmentKind.Folder)
				{
					this.AddFolderContents(path, storage, comment, destination);
				}
			}
		}

		private void AddFolderContents(string folder, AttachmentStorage storage, string comment, IAttachmentDestination destination)
		{
			// Relative paths are measured from the parent, so they begin with the added folder's
			// own name.
			string parentFolder = new DirectoryInfo(folder).Parent.FullName;
			Queue<string> pending = new Queue<string>();
			pending.Enqueue(folder);
			while (pending.Count > 0)
			{
				string current = pending.Dequeue();
				// A folder missing at processing time is logged and skipped, and the walk
				// continues with the rest of the queue.
				if (!Directory.Exists(current))
				{
					Log.Error(LogMessage.Format(DecodeString("", "\u009BÞº÷\\\u0088Ý&·Ú\u0013,k") + current));
					continue;
				}

				foreach (string file in Directory.EnumerateFiles(current))
				{
					// Names starting with a dot are skipped, and a skipped subfolder is never
					// descended into.
					if (Path.GetFileName(file)[0] != '.')
					{
						this.items.Add(CreateNestedItem(file, parentFolder, storage, comment, destination));
					}
				}

				// Subfolders are added as items and also queued, which gives breadth-first order:
				// a folder's files come before its subfolders, and shallower levels come first.
				foreach (string subfolder in Directory.EnumerateDirectories(current))
				{
					if (Path.GetFileName(subfolder)[0] != '.')
					{
						this.items.Add(CreateNestedItem(subfolder, parentFolder, storage, comment, destination));
						pending.Enqueue(subfolder);
					}
				}
			}
		}

		private static PendingAttachment CreateNestedItem(string fullPath, string parentFolder, AttachmentStorage storage, string comment, IAttachmentDestination destination)
		{
			string separator = Path.DirectorySeparatorChar.ToString();
			// Skips the parent plus one separator unless the parent already ends with one.
			// Example: parent C:\a with file C:\a\docs\x.txt skips 5 characters, giving
			// docs\x.txt, which becomes docs/x.txt below.
			string relativePath = fullPath.Substring(parentFolder.EndsWith(separator) ? parentFolder.Length : parentFolder.Length + 1);
			// Backslashes become forward slashes, so relative paths use '/' on every platform.
			if (Path.DirectorySeparatorChar == '\\')
			{
				relativePath = relativePath.Replace('\\', '/');
			}

			PendingAttachment item = new PendingAttachment(fullPath, true, storage, comment);
			item.RelativePath = relativePath;
			item.IsNestedItem = true;
			item.Destination = destination;
			// A relative path longer than 150 characters is flagged but still added to the batch.
			if (relativePath.Length > 150)
			{
				item.MarkPathTooLong();
			}

			return item;
		}

		/// <summary>
		/// XORs each character with (seed + 7*i) % 255, where seed is the sum of the key's first
		/// four characters. Running it again with the same key restores the input.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		/// <summary>
		/// Clears only the ReadOnly bit and writes the other attributes back unchanged. Nothing is
		/// written when the bit is not set.
		/// </summary>
		private static void RemoveReadOnlyAttribute(string path)
		{
			FileAttributes attributes = File.GetAttributes(path);
			if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				attributes &= ~FileAttributes.ReadOnly;
				File.SetAttributes(path, attributes);
			}
		}
	}
}
