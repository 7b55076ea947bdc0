using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._x__xx________xx___x___x;

namespace WelreLio._xx_x_____x___x
{
	/// <summary>
	/// Holds injected services plus three pieces of state that persist across scans: the registered
	/// deleted paths, the sources already warned about long paths, and the scan buffer.
	/// </summary>
	public sealed class _x_xx__xxx__xxxxx_xx
	{
		/// <summary>
		/// The scan buffer is given ScanSourceFolder as the action it invokes with each queued
		/// request tuple.
		/// </summary>
		public _x_xx__xxx__xxxxx_xx(IBrainDataConnectionManager dataConnectionManager, IBrainFilePathResolverFactory filePathResolverFactory, __x__x_xx__xx_x___x__x sessionFactory, _x_xxx_x_x__x_xxx__x_ attachmentService, _xxxxx_x____xxxx_xxxx__x changeNotifier, ___x____xx_____x_____x_x userInterface, IGraphicsManager graphicsManager)
		{
			this.dataConnectionManager = dataConnectionManager;
			this.filePathResolverFactory = filePathResolverFactory;
			this.sessionFactory = sessionFactory;
			this.attachmentService = attachmentService;
			this.changeNotifier = changeNotifier;
			this.userInterface = userInterface;
			this.graphicsManager = graphicsManager;
			this.scanBuffer = new _xxxxx_x__xx__xx_x_x__x<Tuple<Guid, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_, __x___x_x__x_x_xx_x_x_>>(1000, new Action<Tuple<Guid, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_, __x___x_x__x_x_xx_x_x_>>(this.ScanSourceFolder), false);
		}

		internal void ____xxx____xxxxxxxxx__x(string path)
		{
			object obj = this.syncLock;
			lock (obj)
			{
				// Taken under syncLock because ScanSourceFolder reads and removes entries from the
				// same set.
				this.deletedPaths.Add(path.Normalize().ToLower());
			}
		}

		public void _xxxx____x_x____x__xx__x(Guid sourceId, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ sourceType, __x___x_x__x_x_xx_x_x_ brain)
		{
			// The key joins the brain's value and the source id, so two requests for the same
			// brain and source hand the buffer the same key.
			string item = brain.___xxx__xx_xx__x__x___x_.ToString() + sourceId.ToString();
			this.scanBuffer.__xxx_xx_xx_______x__x_(item, new Tuple<Guid, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_, __x___x_x__x_x_xx_x_x_>(sourceId, sourceType, brain));
		}

		private void ScanSourceFolder(Tuple<Guid, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_, __x___x_x__x_x_xx_x_x_> request)
		{
			Guid sourceId = request.Item1;
			___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ sourceType = request.Item2;
			__x___x_x__x_x_xx_x_x_ brain = request.Item3;
			// The resolver is per brain and maps the source and each attachment to paths on disk;
			// every path comparison below goes through it.
			_____x__xxxx____x_xxx_xx filePathResolver = this.filePathResolverFactory._x_xx_xx_x___x___xx_____(brain);
			string folderPath;
			try
			{
				// If the folder path cannot be resolved, the scan ends here with no changes and no
				// message.
				folderPath = filePathResolver.__xx___x__xx__x__x___x_(sourceId);
			}
			catch (Exception)
			{
				return;
			}
			List<string> files = new List<string>();
			List<string> folders = new List<string>();
			filePathResolver._x__x_xx___xxx__xx____xx(sourceId).ToLower();
			// Breadth-first walk: the root is only enqueued when it exists, so a missing folder
			// leaves files and folders empty and every tracked attachment later counts as missing.
			Queue<string> queue = new Queue<string>();
			if (null != folderPath && Directory.Exists(folderPath))
			{
				queue.Enqueue(folderPath);
			}
			while (queue.Count > 0)
			{
				string currentFolder = queue.Dequeue();
				// Depth guard measured on the part below the root: with a root of length 6 and a
				// subfolder path of length 157, the excess is 151, over 150, so the whole scan
				// stops and nothing is reconciled for this source.
				if (currentFolder.Length - folderPath.Length > 150)
				{
					if (folders.Contains(currentFolder))
					{
						folders.Remove(currentFolder);
					}
					// The warning appears at most once per source for the lifetime of this
					// instance, since longPathWarnedSources is only ever added to.
					if (!this.longPathWarnedSources.Contains(sourceId))
					{
						this.userInterface.ShowMessage(__xx__x___x__x__x_x____x.GetText(Decode("r#>':\u0005\u000C^1\u001FìàöþõÇîÒÙ\u0085¿¦¸\u0083\u008F\u0083\u0090\u0092pEstEsAZp,$6", "\u0003Þgõ\u0095 ®û"), 0, false), __xx__x___x__x__x_x____x.GetText(Decode("®\u0080\u008Bnz!PtHNtV,#+'\u0012\u0002\u0007\u0014\u000B:þîñþÆäÑÏ", "í½á^\u0094¥cþ"), new string[] { 150.ToString(Decode("Ã¤", "3\u00A0Wb{&\u0085\u0089[Df")) }) + Decode("¬", "x") + currentFolder);
						this.longPathWarnedSources.Add(sourceId);
					}
					return;
				}
				foreach (string filePath in Directory.EnumerateFiles(currentFolder))
				{
					string fileName = Path.GetFileName(filePath);
					// Names starting with '.', '~' or '$', or ending with a fixed decoded suffix,
					// are skipped and never become attachments.
					if (!string.IsNullOrEmpty(fileName) && fileName[0] != '.' && fileName[0] != '~' && fileName[0] != '$' && !fileName.EndsWith(Decode("\u009Dó¦¦\u00A0¤¸", "«ô©i")))
					{
						files.Add(filePath);
					}
				}
				foreach (string subFolder in Directory.EnumerateDirectories(currentFolder))
				{
					// A subfolder starting with '.' is skipped together with everything inside it,
					// because it is never enqueued.
					if (Path.GetFileName(subFolder)[0] != '.')
					{
						folders.Add(subFolder);
						queue.Enqueue(subFolder);
					}
				}
			}
			double position = 0.0;
			IEnumerable<___x_____xxx__x_x_______> trackedAttachments;
			bool hasNotes;
			using (__xx___x_xxx__x__x_x__ connection = this.dataConnectionManager._xxxxxx____xxx__x_xx_xxx(brain))
			{
				List<___x_____xxx__x_x_______> attachments = connection.___x_xx__xx____xxx_x___x(sourceId);
				if (attachments.Count > 0)
				{
					position = attachments.Select((___x_____xxx__x_x_______ attachment) => attachment.Position).Min();
				}
				trackedAttachments = from attachment in attachments
				where attachment.Type == _xxxx_x_x__xxx___xx___.InternalFile || attachment.Type == _xxxx_x_x__xxx___xx___.InternalFolder || attachment.Type == _xxxx_x_x__xxx___xx___.NestedFile || attachment.Type == _xxxx_x_x__xxx___xx___.NestedFolder
				select attachment;
				hasNotes = attachments.Any((___x_____xxx__x_x_______ attachment) => attachment.Type == _xxxx_x_x__xxx___xx___.Notes);
			}
			position -= 1.0;
			List<___x_____xxx__x_x_______> missing = new List<___x_____xxx__x_x_______>();
			List<___x_____xxx__x_x_______> toDelete = new List<___x_____xxx__x_x_______>();
			List<___x_____xxx__x_x_______> added = new List<___x_____xxx__x_x_______>();
			List<___x_____xxx__x_x_______> modified = new List<___x_____xxx__x_x_______>();
			foreach (___x_____xxx__x_x_______ attachment in trackedAttachments)
			{
				string attachmentPath = filePathResolver._xx_x_xxxx_xx____x______(attachment);
				string normalizedPath = filePathResolver._xx_x_xxxx_xx____x______(attachment).Normalize().ToLower();
				if (attachment.Type == _xxxx_x_x__xxx___xx___.InternalFile || attachment.Type == _xxxx_x_x__xxx___xx___.NestedFile)
				{
					// Matched paths are removed from files, so after this loop files holds only
					// untracked files; zero removals means the stored file is missing from disk.
					if (files.RemoveAll((string path) => path.Normalize().ToLower() == normalizedPath) == 0)
					{
						missing.Add(attachment);
					}
					else if (brain._xx___x______xxx_x_xx__x && (!attachment.FileModificationDateTime.HasValue || (new FileInfo(attachmentPath).LastWriteTimeUtc - attachment.FileModificationDateTime.Value).TotalSeconds > 1.0 || new FileInfo(attachmentPath).Length != attachment.DataLength))
					{
						modified.Add(attachment);
					}
				}
				else if (attachment.Type == _xxxx_x_x__xxx___xx___.InternalFolder || attachment.Type == _xxxx_x_x__xxx___xx___.NestedFolder)
				{
					// Folders follow the same rule as files, except that they are never marked
					// modified.
					if (folders.RemoveAll((string path) => path.Normalize().ToLower() == normalizedPath) == 0)
					{
						missing.Add(attachment);
					}
				}
			}
			// Every remaining entry is an untracked file. Unlike the folder case, a long path here
			// only warns and the file is still processed.
			foreach (string filePath in files)
			{
				if (filePath.Length - folderPath.Length > 150 && !this.longPathWarnedSources.Contains(sourceId))
				{
					this.userInterface.ShowMessage(__xx__x___x__x__x_x____x.GetText(Decode("\u007F\\34/29M,\u0010\u0011\u0013ãéÀôãÍÔöÊ±\u00AD°²\u008C\u008D\u0081\u0082³davNNGcYS#", "l¤ÒN\u000E¨F½"), 0, false), __xx__x___x__x__x_x____x.GetText(Decode("çÛÂØÌë\u008Aº¶\u0084®\u0080\u009A\u0099`~]{LM\\sE'.7=-\u0006\u0016", "Øôëèáb@"), new string[] { 150.ToString(Decode("\u0006\u007F", "")) }) + Decode("\u008A", "ÅõØëÖb\u001A") + filePath);
					this.longPathWarnedSources.Add(sourceId);
				}
				// The root length plus one strips the root and its separator, leaving a path
				// relative to the source folder.
				string relativePath = filePath.Substring(folderPath.Length + 1);
				FileInfo fileInfo = new FileInfo(filePath);
				string location = relativePath;
				_xxxx_x_x__xxx___xx___ attachmentType = _xxxx_x_x__xxx___xx___.InternalFile;
				string name = fileInfo.Name;
				string sanitizedName = _xxxx_xxxxxxxx______x___.___x_xx__x_x_x_x______(fileInfo.Name, false, true);
				// A name that differs from the relative path means the file sits in a subfolder,
				// so it becomes nested, and its location uses '/' as separator on every platform.
				if (fileInfo.Name != relativePath)
				{
					if (Path.DirectorySeparatorChar == '\\')
					{
						location = location.Replace('\\', '/');
					}
					attachmentType = _xxxx_x_x__xxx___xx___.NestedFile;
					// Files under the special folder are skipped, except one: when the source has
					// no notes yet and the path is exactly that folder plus the markdown notes
					// file name, it becomes a Notes attachment whose location is just that file
					// name.
					if (location.StartsWith(_xxx__xx_xxxxx__xxx_x_._x______xxx_x_xx__xx____ + Decode("Ó", "êáåJíP"), StringComparison.InvariantCultureIgnoreCase))
					{
						if (hasNotes || !location.Equals(_xxx__xx_xxxxx__xxx_x_._x______xxx_x_xx__xx____ + Decode("þ", "") + _xxx__xx_xxxxx__xxx_x_.____x____x__xx_____x__(_x___x_xx___xxxx__xx__.Markdown), StringComparison.InvariantCultureIgnoreCase))
						{
							continue;
						}
						attachmentType = _xxxx_x_x__xxx___xx___.Notes;
						location = _xxx__xx_xxxxx__xxx_x_.____x____x__xx_____x__(_x___x_xx___xxxx__xx__.Markdown);
					}
				}
				else if (sanitizedName != fileInfo.Name)
				{
					string sanitizedLocation = location.Replace(fileInfo.Name, sanitizedName);
					string oldPath = Path.Combine(folderPath, location);
					string newPath = Path.Combine(folderPath, sanitizedLocation);
					Log.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("þÞ\u0098Þ°¢½¿Â\u009C\u009E\u0084\u009F`h4xJHBV]1)!)A\u0001\u0001V\u001Bíç÷÷ÁÊË\u0099\u009C\u0097¢´\u009A\u00AD\u0087\u0084\u009AÛtc}t?GY@^/9$w*\nL\u001E\u0015÷í¯ðôÈÎ\u0092\u009E", "ä¶i¥È\u000B\u0015L«\u008F") + oldPath + Decode("èö©\u008BËÕ", "Ã7ïä\u0093*Mû\u009C?æW") + newPath + Decode("PP", "ä\u001D\u0095ßÃ4ó¸³å"), Array.Empty<object>()), 227);
					try
					{
						File.Move(oldPath, newPath);
						continue;
					}
					catch (IOException)
					{
						Log.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode(".\u000E\u001F\u0011áï²íÏ\u0087ÃÚÊ¦ê·±³\u0083ÍÓ", "£\u0092cÎkg;!|") + oldPath + Decode("8\u0006Y[\u001Be", "ð\u008A'|~") + newPath + Decode("hx", "Eø$ì±¾oN"), Array.Empty<object>()), 231);
						continue;
					}
					finally
					{
						// Runs whether the move succeeded or failed, so the user is always told
						// about the sanitized name.
						this.userInterface.ShowNotification(__xx__x_x__x_xxx_x____x_._xx_xx___x_x_xx__xxxxx__(__xx__x___x__x__x_x____x.GetText(Decode("ÈòîÀáÁÂØ£¹»\u00AD\u0099É¯\u0083\u0093moGwSFHP\u007F++#9<\u0012\u0008\u0006\u0008", "¼\u007FuÚ3$ë\u001E"), new string[] { sanitizedName }), __xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.Warning, NotificationPriority.None));
					}
				}
				___x_____xxx__x_x_______ newAttachment = new ___x_____xxx__x_x_______(brain.__xx_xxx__xx_xxx__xxx_, sourceId, sourceType, name, location, fileInfo.Length, new DateTime?(fileInfo.LastWriteTimeUtc), attachmentType, position);
				if (attachmentType == _xxxx_x_x__xxx___xx___.Notes)
				{
					newAttachment.NoteType = _x___x_xx___xxxx__xx__.Standard;
				}
				added.Add(newAttachment);
			}
			// Remaining folders are untracked. Only the special folder itself is skipped by exact
			// relative match; folders inside it are still added.
			foreach (string subFolderPath in folders)
			{
				string relativePath = subFolderPath.Substring(folderPath.Length + 1);
				if (!relativePath.Equals(_xxx__xx_xxxxx__xxx_x_._x______xxx_x_xx__xx____, StringComparison.InvariantCultureIgnoreCase))
				{
					DirectoryInfo directoryInfo = new DirectoryInfo(subFolderPath);
					string location = relativePath;
					_xxxx_x_x__xxx___xx___ folderType;
					// Same top-level versus nested rule as for files, with '/' separators for
					// nested locations.
					if (directoryInfo.Name == relativePath)
					{
						folderType = _xxxx_x_x__xxx___xx___.InternalFolder;
					}
					else
					{
						folderType = _xxxx_x_x__xxx___xx___.NestedFolder;
						if (Path.DirectorySeparatorChar == '\\')
						{
							location = location.Replace('\\', '/');
						}
					}
					___x_____xxx__x_x_______ folderAttachment = new ___x_____xxx__x_x_______(brain.__xx_xxx__xx_xxx__xxx_, sourceId, sourceType, directoryInfo.Name, location, 0L, null, folderType, position);
					added.Add(folderAttachment);
				}
			}
			// An Unknown source type is resolved by two lookups in order, and the first success
			// wins: Thought, then Link.
			if (added.Count > 0 && sourceType == ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Unknown)
			{
				___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ resolvedSourceType;
				if (this.attachmentService._xx_x__xx_x___xx_xxxx__x(brain, sourceId).IsSuccess())
				{
					resolvedSourceType = ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Thought;
				}
				else if (this.attachmentService.__xxxxxx_xx__xxxx__x___x(brain, sourceId).IsSuccess())
				{
					resolvedSourceType = ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Link;
				}
				else
				{
					Log.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("ìÙÈ¨¯ò·\u008F\u0093Î\u0099\u0093gjf|\0F\u000EAT,?60+F\u0002\u0006[îàþü¾ÒÅÇÒá¡«ö¦Ô\u0096ÜÙ`|{w~LFWW44\u001A:\u001D\u0007\u000E_;\u0010óãà¡\u0082Ò\u0081Ê\u0090å\u008Aº¨\u0092\u009CÏ\u0097\u0089qmprLMAB\u0007d0a$@'N\u000ENþ¤", ""), new object[]
					{
						sourceId,
						added.Count,
						added[0].Location,
						added[0].Name
					}), 296);
					// When neither lookup succeeds, the scan logs and returns before any deletion,
					// addition or update, so the whole pass is discarded.
					return;
				}
				foreach (___x_____xxx__x_x_______ attachment in added)
				{
					attachment.SourceType = resolvedSourceType;
				}
			}
			object obj = this.syncLock;
			lock (obj)
			{
				// Drops missing entries that lie inside a missing folder before deciding what to
				// delete.
				this.RemoveItemsInsideMissingFolders(filePathResolver, missing);
				foreach (___x_____xxx__x_x_______ attachment in missing)
				{
					string normalizedPath = filePathResolver._xx_x_xxxx_xx____x______(attachment).Normalize().ToLower();
					// A registered path deletes its attachment and consumes the registration.
					// Otherwise, only folders created under a minute ago are deleted: one created
					// 30 s ago is deleted, one created 5 minutes ago is kept. Missing files
					// without a registration are left as they are.
					if (this.deletedPaths.Contains(normalizedPath))
					{
						this.deletedPaths.Remove(normalizedPath);
						toDelete.Add(attachment);
					}
					else if (attachment.Type == _xxxx_x_x__xxx___xx___.InternalFolder || attachment.Type == _xxxx_x_x__xxx___xx___.NestedFolder)
					{
						TimeSpan timeSpan = DateTime.UtcNow - attachment.CreationDateTime;
						if (timeSpan.TotalMinutes < 1.0)
						{
							toDelete.Add(attachment);
						}
					}
				}
			}
			using (_xx_xx_xxxxxx_x_x_x_x_x session = this.sessionFactory._x_x_____x_x__x__x_x___(brain))
			{
				foreach (___x_____xxx__x_x_______ attachment in toDelete)
				{
					// The change notifier and the message fire only when the deletion reports
					// success.
					if (this.attachmentService.__x__xxxxxxxxxx____xx_x_(session, attachment.Id, false).__x_x__xxxx___x_xx_____x())
					{
						this.changeNotifier._x__x________x________x(brain.___xxx__xx_xx__x__x___x_, brain.__xx_xxx__xx_xxx__xxx_, attachment.Id);
						string attachmentPath = filePathResolver._xx_x_xxxx_xx____x______(attachment);
						this.userInterface.ShowMessage(__xx__x___x__x__x_x____x.GetText(Decode("®\u008F\u0082\u008Ba`k;IMKDLW)?=!\u0007\r6\u001E\u0012àÈööÄÜÊ", "ð5öÆë"), 0, false), __xx__x___x__x__x_x____x.GetText(Decode("", "4\u00A0Ý\u0013\u0007"), 1, new string[] { attachmentPath }));
					}
				}
				// When the brain flag is not set, nothing is stored: added files are passed to
				// MoveFileToDesktop, added folders to RelocateFolder, and one message covers them
				// all.
				if (!brain._xx_x___xxxxx_x_xxxx___x && added.Count > 0)
				{
					foreach (___x_____xxx__x_x_______ attachment in added)
					{
						string attachmentPath = filePathResolver._xx_x_xxxx_xx____x______(attachment);
						if (attachment.Type == _xxxx_x_x__xxx___xx___.InternalFile || attachment.Type == _xxxx_x_x__xxx___xx___.NestedFile)
						{
							this.MoveFileToDesktop(attachmentPath);
						}
						else if (attachment.Type == _xxxx_x_x__xxx___xx___.InternalFolder || attachment.Type == _xxxx_x_x__xxx___xx___.NestedFolder)
						{
							this.RelocateFolder(attachmentPath);
						}
					}
					this.userInterface.ShowMessage(__xx__x___x__x__x_x____x.GetText(Decode("íÀÜ¥\u0082ª¼¨\u008A\u0085\u009FÖUwig}GOeWo4\"", ""), 0, false), __xx__x___x__x__x_x____x.GetText(Decode("oBR[\0(:.\u0008\u0007\u0001X;íç÷ØÔÓÏÖÔ®¯¿¬¬¢\u0084\u0087\u009Aaft|", "KìùöGà"), 0, false) + Decode("\u0090", "½zÆ±\u001AMÅrW") + __xx__x___x__x__x_x____x.GetText(Decode("", "\u009Ab.\u00ADCù@\u0092¨v"), 0, false));
				}
				else
				{
					foreach (___x_____xxx__x_x_______ attachment in added)
					{
						// Each added attachment is stored separately, so one failure does not stop
						// the rest.
						___xx__x_xx___x__x_xx___ addResult = this.attachmentService._x__x____xx_x__x___xxxx_(session, attachment, false, null, true, "");
						if (addResult.__x_x__xxxx___x_xx_____x())
						{
							string attachmentPath = filePathResolver._xx_x_xxxx_xx____x______(attachment);
							this.userInterface.ShowMessage(__xx__x___x__x__x_x____x.GetText(Decode("", "¤Ý¢¯Ò\u0092ð"), 0, false), __xx__x___x__x__x_x____x.GetText(Decode("", "\u0084Þ×aÁö\t"), 1, new string[] { attachmentPath }));
							if (attachment.Type == _xxxx_x_x__xxx___xx___.InternalFile || attachment.Type == _xxxx_x_x__xxx___xx___.NestedFile)
							{
								this.MoveFileToDesktop(attachmentPath);
							}
							else if (attachment.Type == _xxxx_x_x__xxx___xx___.InternalFolder || attachment.Type == _xxxx_x_x__xxx___xx___.NestedFolder)
							{
								this.RelocateFolder(attachmentPath);
							}
						}
						else if (addResult._x_xx_x______xxxxx__x___())
						{
							string attachmentPath = filePathResolver._xx_x_xxxx_xx____x______(attachment);
							if (attachment.Name.Length > 150)
							{
								string[] buttons = new string[]
								{
									__xx__x___x__x__x_x____x.GetText(Decode("\u0008$,+\t\u0003Z/ðüþôÿÑÉ", ""), 0, false),
									__xx__x___x__x__x_x____x.GetText(Decode("a_ELP(c\u00104,\u0006\u00046\nñíðò", ""), 0, false)
								};
								string title = __xx__x___x__x__x_x____x.GetText(Decode("\u00074+,\u0007\n\u0011UÄèùûûÁøÜû¥¬\u008E¢©\u0085\u0088\u009A\u0094df{X|INfV/\u000B!;;", "¸TÙc\u00A0I\u001AîÓoÆ\u0008ª\r"), 0, false);
								string message = __xx__x___x__x__x_x____x.GetText(Decode(">\u001Fòûîñø\u008AíÓÐ¬¢ª\u0081³¢\u008E\u0095¹tsovtNO_Lq' 1\u000F\r\u0006<\u0018\u0010â", ""), 1, new string[] { attachment.Name, 150.ToString(Decode("2³", "çdèG\u008A>(\u0004")) });
								if (this.userInterface.Ask(title, message, buttons) == buttons[0])
								{
									string extension = Path.GetExtension(attachmentPath);
									string directoryName = Path.GetDirectoryName(attachmentPath);
									string shortName;
									if (extension != null && extension.Length > 0)
									{
										// Keeps the extension while truncating to 150 characters:
										// a 160-character name with ".pdf" keeps its first 146
										// characters plus ".pdf".
										shortName = attachment.Name.Substring(0, 150 - extension.Length) + extension;
									}
									else
									{
										shortName = attachment.Name.Substring(0, 150);
									}
									// The shortened item stays in the same directory; whichever of
									// file or directory exists at the old path is moved.
									string shortPath = Path.Combine(directoryName, shortName);
									if (File.Exists(attachmentPath))
									{
										File.Move(attachmentPath, shortPath);
									}
									else if (Directory.Exists(attachmentPath))
									{
										Directory.Move(attachmentPath, shortPath);
									}
								}
							}
							else
							{
								Log.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("0\u001Cíç÷ý\u0080ÓÁ\u0095Ý·¾°»·Æ", "\u001Dí»¯]`¹ø\u008Có") + attachmentPath + Decode("ÿ¹vy}k\u001A\u0007", "Ä\\øÛ£") + addResult.Errors[0], Array.Empty<object>()), 399);
								this.userInterface.ShowMessage(__xx__x___x__x__x_x____x.GetText(Decode("", "=Ã°\u0010¢9\"¢¢"), 0, false), __xx__x___x__x__x_x____x.GetText(Decode("", "Ö/®#:l\u0091Ë®çE"), 1, new string[] { attachment.Name, addResult.Errors[0] }));
							}
						}
					}
				}
				foreach (___x_____xxx__x_x_______ attachment in modified)
				{
					string attachmentPath = filePathResolver._xx_x_xxxx_xx____x______(attachment);
					FileInfo fileInfo = new FileInfo(attachmentPath);
					// The update stores the current disk time and length, so the next scan no
					// longer sees this attachment as modified unless the file changes again.
					if (this.attachmentService._____xxx_x__x_xxxx_xx_x_(session, attachment.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length).__x_x__xxxx___x_xx_____x())
					{
						this.changeNotifier._x__x________x________x(brain.___xxx__xx_xx__x__x___x_, brain.__xx_xxx__xx_xxx__xxx_, attachment.Id);
						string newLocation = null;
						if (attachment.Type == _xxxx_x_x__xxx___xx___.InternalFile || attachment.Type == _xxxx_x_x__xxx___xx___.NestedFile)
						{
							newLocation = this.MoveFileToDesktop(attachmentPath);
						}
						else if (attachment.Type == _xxxx_x_x__xxx___xx___.InternalFolder || attachment.Type == _xxxx_x_x__xxx___xx___.NestedFolder)
						{
							newLocation = this.RelocateFolder(attachmentPath);
						}
						if (null != newLocation)
						{
							// A new location is recorded only when the move helper returned a
							// path; a null result leaves the stored location as it was.
							this.attachmentService.___xxx_x___x_xxx______x(session, attachment.Id, newLocation);
						}
						this.userInterface.ShowMessage(__xx__x___x__x__x_x____x.GetText(Decode("r#>':\u0005\u000C^\"\u0010äùçòÎÚÆÌØ\u00A0\u008D»µ\u0085¤\u0086\u0094\u0092cn", ""), 0, false), __xx__x___x__x__x_x____x.GetText(Decode("", "N9jY,G¼"), 1, new string[] { attachmentPath }));
					}
					else
					{
						string extension = Path.GetExtension(attachmentPath).ToLower();
						// When the update fails, files whose lower-cased extension is in the
						// attachment service's set, and whose type is InternalFile or
						// ExternalFile, are passed to two further handlers by path.
						if (_x_xxx_x_x__x_xxx__x_.__xx_x_xx___xx____x_x__x.Contains(extension))
						{
							if (attachment.Type == _xxxx_x_x__xxx___xx___.InternalFile || attachment.Type == _xxxx_x_x__xxx___xx___.ExternalFile)
							{
								this.graphicsManager.___xxx_xxx_x_xxx_xxx_xx._x_x__x_x_xx_x_x_xxxxxx_(attachmentPath);
								global::Ixlerio.______x__xx___xxx______.__x___x____x_xx_x._x__x__xx_xxx_xxxxx_xx.__xx_xxxxx_x___x__xxxxxx(attachmentPath, (string)null);
							}
						}
					}
				}
				session.__xx_xxxx_x___xxxx__xx();
			}
		}

		private string RelocateFolder(string folderPath)
		{
			return null;
		}

		/// <summary>
		/// Moves the file onto the desktop under its own name. An existing file of that name sends
		/// the target through a helper first. Returns the new path, or null after showing the
		/// exception message when the move fails.
		/// </summary>
		private string MoveFileToDesktop(string filePath)
		{
			string fileName = Path.GetFileName(filePath);
			string text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
			if (File.Exists(text))
			{
				text = _xxx__xx_xxxxx__xxx_x_.__xx___x___xxxx_xxxxx__(text);
			}
			try
			{
				File.Move(filePath, text);
				return text;
			}
			catch (Exception ex)
			{
				this.userInterface.ShowMessage(__xx__x___x__x__x_x____x.GetText(Decode("áÙÀÖ²é\u008A°¯\u0088\u009E\u009E\u0088WugayfXCWM", "QWg\u0094º\\4E\u0006¢"), 0, false), ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Fewer than two missing entries cannot include a parent and a child, so nothing is done.
		/// </summary>
		private void RemoveItemsInsideMissingFolders(_____x__xxxx____x_xxx_xx filePathResolver, List<___x_____xxx__x_x_______> missing)
		{
			if (missing.Count <= 1)
			{
				return;
			}
			List<Tuple<string, ___x_____xxx__x_x_______>> list = new List<Tuple<string, ___x_____xxx__x_x_______>>();
			List<___x_____xxx__x_x_______> list2 = new List<___x_____xxx__x_x_______>();
			foreach (___x_____xxx__x_x_______ attachment in missing)
			{
				string item = filePathResolver._xx_x_xxxx_xx____x______(attachment).Normalize().ToLower();
				// The trailing separator stops a folder from matching siblings that share a
				// prefix: "…\docs\" does not prefix "…\docs2\".
				list.Add(new Tuple<string, ___x_____xxx__x_x_______>(item + Path.DirectorySeparatorChar.ToString(), attachment));
			}
			// Sorting places each folder's entries directly after it: "…\docs\" then
			// "…\docs\a.txt\". The inner loop collects that run and moves i past it.
			list.Sort((Tuple<string, ___x_____xxx__x_x_______> first, Tuple<string, ___x_____xxx__x_x_______> second) => first.Item1.CompareTo(second.Item1));
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].Item2.Type == _xxxx_x_x__xxx___xx___.InternalFolder || list[i].Item2.Type == _xxxx_x_x__xxx___xx___.NestedFolder)
				{
					Tuple<string, ___x_____xxx__x_x_______> tuple = list[i];
					int num = i + 1;
					while (num < list.Count && list[num].Item1.StartsWith(tuple.Item1))
					{
						list2.Add(list[num].Item2);
						num++;
					}
					i = num - 1;
				}
			}
			missing.RemoveAll((___x_____xxx__x_x_______ attachment) => list2.Contains(attachment));
		}

		/// <summary>
		/// Builds a seed from the sum of the key's first four characters, then XORs each character
		/// with (seed + 7 × index) mod 255; applying it again with the same key restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private static readonly ILogger Log = __x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("\u001F:<\"\u0015\u000F\u001C\u0012\u00ADÉýñúÈÙ\u009Aú¶½±´¶\u0088\u0089\u009D\u008EQfee}@hZH$+;9/\u001D=\u0017\u000Béáçðî", "{c®½\u009FÉ"));

		private readonly IBrainDataConnectionManager dataConnectionManager;

		private readonly IBrainFilePathResolverFactory filePathResolverFactory;

		private readonly __x__x_xx__xx_x___x__x sessionFactory;

		private readonly _x_xxx_x_x__x_xxx__x_ attachmentService;

		private readonly _xxxxx_x____xxxx_xxxx__x changeNotifier;

		private readonly ___x____xx_____x_____x_x userInterface;

		private readonly IGraphicsManager graphicsManager;

		private readonly HashSet<string> deletedPaths = new HashSet<string>();

		private readonly object syncLock = new object();

		/// <summary>
		/// Sources already warned about long paths. The set is never cleared here, so each source
		/// is warned at most once per instance.
		/// </summary>
		private readonly HashSet<Guid> longPathWarnedSources = new HashSet<Guid>();

		private readonly _xxxxx_x__xx__xx_x_x__x<Tuple<Guid, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_, __x___x_x__x_x_xx_x_x_>> scanBuffer;
	}
}
