using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;

namespace WelreLio._xx_xx_x__xx______x____x
{
	/// <summary>
	/// Class that can export data of a thought map to text files.
	/// </summary>
	public class _x__x_x_x___x____xxx
	{
		#region Constants

		/// <summary>
		/// Number of characters of the title of each exported note.
		/// If the title has more, then the title is shorted for the name of the file.
		/// </summary>
		private const int MaxTitleLength=25;
		#endregion

		#region Fields

		/// <summary>
		/// Access to the attachments and notes of the thoughts.
		/// </summary>
		private readonly __x_xx____x_xxx__xx_x_xx _brain;

		/// <summary>
		/// Thoughts, links and attachments to export.
		/// </summary>
		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xx_xx__xxxx________xxxx _content;

		/// <summary>
		/// List of child-parent relations.
		/// </summary>
		private List<_x__x_x_x___x____xxx.PathEntry> _paths = new List<_x__x_x_x___x____xxx.PathEntry>();
		#endregion

		#region Constructors
		public _x__x_x_x___x____xxx(__x_xx____x_xxx__xx_x_xx brain, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xx_xx__xxxx________xxxx content)
		{
			_brain = brain;
			_content = content;
		}
		#endregion

		#region Methods

		public void _xx_x__x__xxx_xx_x__x_()
		{
			// Make a list of all relations.
			_paths = new List<_x__x_x_x___x____xxx.PathEntry>();
			List<Guid> thoughtIds = _content.___xxxxxx___x_xxxx_xxx_.Select(thought => ((__xxx__xx_xxxxxxxxx_____)thought).Id).ToList();
			// The IDs of all thoughts (ordered upper thoughts first, then lower thoughts).
			List<Guid> ordered = new List<Guid>();
			// Dictionary to keep track of the path entry of each placed thought.
			Dictionary<Guid, _x__x_x_x___x____xxx.PathEntry> pathById = new Dictionary<Guid, PathEntry>();

			// Note: First add root nodes (parents).
			foreach (Guid rootId in thoughtIds.Where(id => GetParents(id).Count==0))
			{
				ordered.Add(rootId);
				// Path from the root down to this thought.
				List<Guid> rootPath = new List<Guid>();
				rootPath.Add(rootId);
				_x__x_x_x___x____xxx.PathEntry rootEntry = CreatePath(rootId, rootPath);
				_paths.Add(rootEntry);
				pathById.Add(rootId, rootEntry);
			}

			// Note: Now add child nodes (children), breadth first.
			// Note: A for loop is used, because the ordered list grows while it is walked.
			for (int index = 0; index < ordered.Count; index++)
			{
				AddChildren(ordered[index], ordered, _paths, pathById);
			}

			// Thoughts that cannot be reached from a root still need to be exported.
			// Their parents lead into a cycle.
			while(_paths.Count != thoughtIds.Count)
			{
				Guid startId = thoughtIds.First(id => !pathById.ContainsKey(id));
				// Thoughts whose parents have already been walked.
				HashSet<Guid> visited = new HashSet<Guid>();
				// What remains to be checked.
				HashSet<Guid> frontier = new HashSet<Guid>();
				frontier.Add(startId);
				Guid found = Guid.Empty;
				while(true)
				{
					HashSet<Guid> next = new HashSet<Guid>();
					foreach(Guid candidate in frontier)
					{
						var parentIds = GetParents(candidate).Select(thought => ((__xxx__xx_xxxxxxxxx_____)thought).Id).ToList();

						if(parentIds.FirstOrDefault(id => visited.Contains(id))!=Guid.Empty)
						{
							found = candidate;
							// Found it
							break;
						}
						foreach(Guid parentId in parentIds)
						{
							next.Add(parentId);
						}
						visited.Add(candidate);
					}
					if(found!=Guid.Empty)
					{
						break;
					}
					frontier = next;
				}

				ordered.Add(found);
				List<Guid> foundPath = new List<Guid>();
				foundPath.Add(found);
				_x__x_x_x___x____xxx.PathEntry foundEntry = CreatePath(found, foundPath);
				_paths.Add(foundEntry);
				pathById.Add(found, foundEntry);
				for(int index = ordered.Count-1; index<ordered.Count; index++)
				{
					AddChildren(ordered[index], ordered, _paths, pathById);
				}
			}


			// Note: Thoughts with several parents get an extra entry below each other parent.
			foreach(Guid thoughtId in thoughtIds)
			{
				// Skip thoughts with no parents.
				var parents = GetParents(thoughtId);
				if(parents.Count==0)
					continue;

				// Skip unknown thought IDs.
				if(!pathById.ContainsKey(thoughtId))
					continue;

				// Skip root thoughts.
				List<Guid> path = pathById[thoughtId].Path;
				if(path.Count<2)
					continue;

				// Ignore the parent the thought is already placed under.
				Guid placedParentId = path[path.Count-2];

				foreach(__xx_xxxxxxxxx_xxxx_xxxx parent in parents.Where(thought => ((__xxx__xx_xxxxxxxxx_____)thought).Id != placedParentId))
				{
					List<Guid> duplicatePath = new List<Guid>();
					_x__x_x_x___x____xxx.PathEntry parentEntry = pathById[((__xxx__xx_xxxxxxxxx_____)parent).Id];
					duplicatePath.AddRange(parentEntry.Path); // Add existing, root to child location path.
					duplicatePath.Add(thoughtId); // Add the new node path.
					_x__x_x_x___x____xxx.PathEntry duplicate = CreatePath(thoughtId, duplicatePath);
					duplicate.IsDuplicate = true; // Indicates that no files/subfolders should be done after this.
					_paths.Add(duplicate);
				}
			}

			// Note: All the child/parent relations are ordered with parents coming before children.
			_paths.Sort();
		}

		/// <summary>
		/// Creates a diagram of the folder structure, note titles/file names, and local links.
		/// </summary>
		public string _x____xxxxxx__x__x_x__xx(bool includeDetails)
		{
			// Notes are ordered by Parent first, Child Last.
			StringBuilder text = new StringBuilder();
			string newLine=_____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx ? Decode("ÚÔ", "") : Decode(".", "V±)òø");
			foreach (_x__x_x_x___x____xxx.PathEntry entry in _paths)
			{
				int depth = entry.Path.Count;

				// Note: Indent by depth.
				for (int level = 0; level < depth-1; level++)
				{
					text.Append(Decode("W", "_þ5Ê~Ò£\u007Fk\u0088"));
				}
				if (entry.IsDuplicate)
				{
					text.Append(DuplicateMarker);
				}

				text.Append(GetThoughtName(entry.ThoughtId, false) + newLine);

				// Note: Add links and note text, but only for entries that are not duplicates.
				if (!entry.IsDuplicate & includeDetails)
				{
					string indent = "";
					for(int level = 0;level<depth;level++)
					{
						indent += Decode("9", "");
					}

					// Note: Print URLs.
					foreach (string url in GetUrls(entry.ThoughtId))
					{
						text.Append(indent + UrlPrefix + url + newLine);
					}

					// Note: Print note text.
					string note = GetNoteText(entry.ThoughtId);
					if (!string.IsNullOrWhiteSpace(note))
					{
						foreach (string line in note.Split('\n'))
						{
							text.Append(indent + NotePrefix + line + newLine);
						}
					}
				}

			}
			return text.ToString();
		}


		public void __xxxxx_xxx____x_xx_(string exportFolder, _x__x_xx___xx_xxx_xx__xx progress, _xxx_xxx_x____x___x_x_xx reporter, CancellationToken cancellationToken, Action<string, string> createLink, Action<_x__x_x__xxx_x_xxxxx__x_, string, string> writeNote)
		{
			Directory.CreateDirectory(exportFolder);

			// Dictionary that contains mapping from original thought ID to value. The value is the corrected name of the file.
			Dictionary<Guid, string> folderNames = new Dictionary<Guid, string>();
			// Mapping from thought ID to its folder path below the export folder.
			Dictionary<Guid, string> folderPaths = new Dictionary<Guid, string>();
			HashSet<string> usedPaths = new HashSet<string>();

			List<PathEntry> duplicates = new List<PathEntry>();
			progress._x___x_____x___x_____x__ = (_x_x___xxxx__xx____xx_x_)1;
			progress._x_xxx___x__xx___xxx___ = (_x_x___xxxx__xx____xx_x_)0;
			progress._x_x_x_xxxxx_xxxx__xx__x = _x___xx__x_____x__xxxxxx.GetText(Decode("", "%x\\\u0082ú"), 0, false);
			progress.___xx___x__xxx_x___xx_x = 5;
			reporter._xxx______xxx_____xxxxx_(progress);
			int total = _paths.Count;
			int done = 0;
			// Ordered from highest to lowest in the parent-child hierarchy.
			foreach (_x__x_x_x___x____xxx.PathEntry entry in _paths)
			{
				StringBuilder parentFolder = new StringBuilder();
				if (entry.Path.Count > 1)
				{
					for (int level = 0; level < entry.Path.Count-1; level++)
					{
						// Add parent location to create folder location
						parentFolder.Append(folderNames[entry.Path[level]] + Decode("J", "I\u0014\\«E]×\u0016ûòï"));
					}
				}
				string parentPath = parentFolder.ToString();

				// Note: Generate file name which is unique.
				string name = GetUniqueFileName(parentPath, entry.ThoughtId, usedPaths);
				string relativePath = parentPath + name;

				// Note: Entries that are not duplicates get their own folder.
				if (!entry.IsDuplicate)
				{
					folderNames.Add(entry.ThoughtId, name);
					folderPaths.Add(entry.ThoughtId, relativePath);
					usedPaths.Add(relativePath);

					// Note: Generate subfolder with the note, attachments and URLs of this thought.
					Directory.CreateDirectory(exportFolder + Decode("Í", "\u0003ÕºOÐ\u0018£") + relativePath);
					ExportThoughtContent(entry.ThoughtId, exportFolder + Decode("»", "Dð? N\u008E)") + relativePath, createLink, writeNote);
				}
				else
				{
					// Duplicates only get a link to the thought's folder (handled later).
					duplicates.Add(entry);
				}

				done++;
				progress.___xx___x__xxx_x___xx_x = 5 + (int)(93*((double)done/(double)total));
				reporter._xxx______xxx_____xxxxx_(progress);
				if (cancellationToken.IsCancellationRequested)
					return;
			}


			progress._x_x_x_xxxxx_xxxx__xx__x = _x___xx__x_____x__xxxxxx.GetText(Decode("]gVBFO\u0006 1;1\u0002B0\u0008äéûÿóÃíÝÕ¤¢¼\u0099µ\u008D\u0081\u0082", "?üÕ\u0006\u008C"), 0, false);
			progress.___xx___x__xxx_x___xx_x = 98; // 0 to 100 range
			progress._x_xxx___x__xx___xxx___ = (_x_x___xxxx__xx____xx_x_)2;
			reporter._xxx______xxx_____xxxxx_(progress);
			foreach(PathEntry duplicate in duplicates)
			{
				Guid parentId = duplicate.Path[duplicate.Path.Count-2];
				string linkName = GetUniqueFileName(folderPaths[parentId], duplicate.ThoughtId, usedPaths);
				string linkPath = folderPaths[parentId] + Decode(":", "VBn\u000EÝ\t¾") + linkName;
				usedPaths.Add(linkPath);
				createLink(exportFolder + Decode("\u0089", "g<P²Ýwí") + linkPath, exportFolder + Decode("\u009A", "¶ïä*À+½J\u0004") + folderPaths[duplicate.ThoughtId]);

				if (cancellationToken.IsCancellationRequested)
					return;
			}
		}

		/// <summary>
		/// Export notes, attachments, and URLs.
		/// </summary>
		private void ExportThoughtContent(Guid thoughtId, string folder, Action<string, string> copyFile, Action<_x__x_x__xxx_x_xxxxx__x_, string, string> writeNote)
		{
			string attachmentFolderName = Decode("", "UZ|\u0018Äs\u00ADòj6\u009Aî\\");
			_x__x_x__xxx_x_xxxxx__x_ note;

			// Copy the files and folders the thought points to.
			foreach (_x__xx_x_x_x_xxx_x______ attachment in GetExternalAttachments(thoughtId))
			{
				_xxxxxx_xx_xxx_xx___x_xx info = _brain._x_x__x_x_xx___x_xx__x__(((__xxx__xx_xxxxxxxxx_____)attachment).Id);
				if (info._xxxx_x____xxxx__x___xx == (_x_xx__x___x_x_x_x____x_)1)
				{
					if (File.Exists(info.__xxxxx__xxxxxxxxxxx__x_))
					{
						string target = folder + Decode("v", "éöÀ·¡»Ê\u0081é\u0087è¡") + info._xx_x_x____xx__x_x__x;
						if (!File.Exists(target))
						{
							File.Copy(info.__xxxxx__xxxxxxxxxxx__x_, target);
						}
						else
						{
							Logger.__x_xx____xx__xx____x_xx(___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("-\u001F\u0008äéëï½ÇÄÂÐ¥£îý¸\u0096\u009A\u009D\u0091cfzp<B^EY\\. 15\u0016I\u0002\u0012\u001Dêþ÷ºÌÇÜÂ\u009D¨¢¹¼\u008C\u009EÇÏÜ", "\u000B\u009EÖëã\u000C\u0003b9") + target));
						}
					}
					else
					{
						Logger.__x_xx____xx__xx____x_xx(___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("\u0087¡£³ý\u0080\u0084\u0097\u008A!f`b=AS[J4}n", "^y$Å\u0093²Þ\r") + info.__xxxxx__xxxxxxxxxxx__x_));
					}
				}
				else if (info._xxxx_x____xxxx__x___xx == (_x_xx__x___x_x_x_x____x_)7)
				{
					if (Directory.Exists(info.__xxxxx__xxxxxxxxxxx__x_))
					{
						___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x_xxx_xxx______x__xx__(info.__xxxxx__xxxxxxxxxxx__x_, folder + Decode("Ù", "+^·µ\u000Cu\u0092)\u0082*[¶C") + info._xx_x_x____xx__x_x__x, true, true);
					}
					else
					{
						Logger.__x_xx____xx__xx____x_xx(___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("", "TÁ\u0086h\u0098]P\n\u00A0s±æ'") + info.__xxxxx__xxxxxxxxxxx__x_));
					}
				}
			}

			// Hand these attachments to the copy callback.
			foreach (_x__xx_x_x_x_xxx_x______ attachment in GetCopiedAttachments(thoughtId))
			{
				_xxxxxx_xx_xxx_xx___x_xx info = _brain._x_x__x_x_xx___x_xx__x__(((__xxx__xx_xxxxxxxxx_____)attachment).Id);
				copyFile(folder + Decode("¯", "\u001B_¬Yéæ") + info._xx_x_x____xx__x_x__x, info.__xxxxx__xxxxxxxxxxx__x_);
			}

			// Generate the note of the thought.
			note = _brain.__xx__x____xxxxx__x___(thoughtId, (_x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___)2, false, true, false, attachmentFolderName);
			writeNote(note, folder, attachmentFolderName);

			// Stored attachments are kept flat inside a sub-folder of the thought's folder.
			foreach (_x__xx_x_x_x_xxx_x______ attachment in GetStoredAttachments(thoughtId))
			{
				_xxxxxx_xx_xxx_xx___x_xx info = _brain._x_x__x_x_xx___x_xx__x__(((__xxx__xx_xxxxxxxxx_____)attachment).Id);
				if (File.Exists(info.__xxxxx__xxxxxxxxxxx__x_))
				{
					string attachmentFolder=folder + Decode("´", "") + attachmentFolderName;
					Directory.CreateDirectory(attachmentFolder);
					File.Copy(info.__xxxxx__xxxxxxxxxxx__x_, attachmentFolder + Decode("ê", "") + info._xx_x_x____xx__x_x__x);
				}
				else
				{
					Logger.__x_xx____xx__xx____x_xx(___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("¸\u0092qi`:@[\\SId-;5\u0005G\u0007\u0006\\îãâëöÈÊ\u0094\u0096â\u00A0·¹±\u0097\u0089\u0097Ú*", "") + info.__xxxxx__xxxxxxxxxxx__x_ + Decode("\u0015", "\u0091\u008EÞ=:-¯")));
				}
			}

			// Note: Each URL is written to a small text file of its own.
			foreach (_x__xx_x_x_x_xxx_x______ attachment in GetUrlAttachments(thoughtId))
			{
				_xxxxxx_xx_xxx_xx___x_xx info = _brain._x_x__x_x_xx___x_xx__x__(((__xxx__xx_xxxxxxxxx_____)attachment).Id);
				string content = Decode("", "") + info._x______x____x__xxx__xx_;
				File.WriteAllText(folder + Decode("\u008C", "\u00AD\r\\\u008C\u009E") + CleanTitle(info._xx_x_x____xx__x_x__x) + Decode("]\u000Fóä", "\u001F\u001ETáJù"), content, new UTF8Encoding());
			}
		}

		/// <summary>
		/// Cleanup the title of a per-note txt file.
		/// </summary>
		private string CleanTitle(string title)
		{
			title = ___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x__xxxx_x_xx____xxxx_x_(title, false, true);
			if (title.Length > MaxTitleLength)
			{
				// Truncate based on set max length for a title.
				title = title.Substring(0, MaxTitleLength).Trim();
			}
			// Trim additional whitespace that the above method leaves.
			return title.Trim();
		}

		/// <summary>
		/// Performs a bitwise exclusive OR operation on each character.
		/// </summary>
		private static string Decode(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for(int i = 0;i < chars.Length;i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i*7) % 255);
			}
			return new string(chars);
		}


		/// <summary>
		/// Generate a unique file name for a note.
		/// </summary>
		private string GetUniqueFileName(string parentPath, Guid thoughtId, HashSet<string> usedPaths)
		{
			string name = GetThoughtName(thoughtId, false);
			name = CleanTitle(name);

			// Remove trailing dots and spaces.
			int length = name.Length;
			while(length > 0 && (name[length-1]=='.' || name[length-1]==' '))
			{
				length--;
			}
			// Title is only dots and spaces.
			if(length==0)
			{
				name = Decode("¡", "$\u001Aál{gæ1÷I");
			}
			else
			{
				name = length == name.Length ? name : name.Substring(0, length);
			}

			if(!usedPaths.Contains(parentPath + name))
			{
				return name;
			}

			// Note: Start at 2 for the naming, since it looks a little best (i.e., " 2").
			int number = 2;
			while(true)
			{
				string candidate = name + Decode("\u009Cë", "") + string.Format("{0}", number) + Decode("©", "/±á½");
				if(!usedPaths.Contains(parentPath + candidate))
				{
					return candidate;
				}
				number++;
			}
		}


		/// <summary>
		/// Adds a path entry for each child of a thought that has none yet.
		/// A child with several already ordered parents is placed under one of them.
		/// </summary>
		private void AddChildren(Guid parentId, List<Guid> ordered, List<PathEntry> paths, Dictionary<Guid, PathEntry> pathById)
		{
			foreach (__xx_xxxxxxxxx_xxxx_xxxx child in GetChildren(parentId))
			{
				if (!pathById.ContainsKey(((__xxx__xx_xxxxxxxxx_____)child).Id))
				{
					Guid chosenParentId = Guid.Empty;
					int orderedParents = 0;
					foreach (__xx_xxxxxxxxx_xxxx_xxxx parent in GetParents(((__xxx__xx_xxxxxxxxx_____)child).Id))
					{
						// Checks if parent is already ordered
						if (ordered.Contains(((__xxx__xx_xxxxxxxxx_____)parent).Id))
						{
							orderedParents += 1;
							chosenParentId = ((__xxx__xx_xxxxxxxxx_____)parent).Id;
						}
					}
					if (orderedParents == 0)
					{
						throw new Exception(Decode("", "Ì\u0081Ú\u0092Ï\u001Bñxß"));
					}
					if (orderedParents != 1)
					{
						// Note: Choose the parent by its number of children.
						int fewestChildren = -1;
						int mostChildren = -1;
						foreach (__xx_xxxxxxxxx_xxxx_xxxx parent in GetParents(((__xxx__xx_xxxxxxxxx_____)child).Id))
						{
							// Checks if parent is already ordered
							if (ordered.Contains(((__xxx__xx_xxxxxxxxx_____)parent).Id))
							{
								int childCount = GetChildren(((__xxx__xx_xxxxxxxxx_____)parent).Id).Count;
								if (PreferParentWithMostChildren)
								{
									if (mostChildren == -1 || childCount > mostChildren)
									{
										mostChildren = childCount;
										chosenParentId = ((__xxx__xx_xxxxxxxxx_____)parent).Id;
									}
								}
								else
								{
									if (fewestChildren == -1 || childCount < fewestChildren)
									{
										fewestChildren = childCount;
										chosenParentId = ((__xxx__xx_xxxxxxxxx_____)parent).Id;
									}
								}
							}
						}
					}
					List<Guid> path = new List<Guid>();
					PathEntry parentEntry = pathById[chosenParentId];
					if (parentEntry != null && parentEntry.Path!=null)
					{
						path.AddRange(parentEntry.Path);
					}
					Guid childId = ((__xxx__xx_xxxxxxxxx_____)child).Id;
					path.Add(childId);
					PathEntry entry = CreatePath(childId, path);
					paths.Add(entry);
					pathById.Add(childId, entry);
					ordered.Add(childId);
				}
			}
		}

		/// <summary>
		/// Returns the name of a thought when useName is set, otherwise its title.
		/// </summary>
		private string GetThoughtName(Guid thoughtId, bool useName = false)
		{
			if (useName)
			{
				return _content.___xxxxxx___x_xxxx_xxx_.Single(thought => ((__xxx__xx_xxxxxxxxx_____)thought).Id == thoughtId).Name;
			}
			return _content.___xxxxxx___x_xxxx_xxx_.Single(thought => ((__xxx__xx_xxxxxxxxx_____)thought).Id == thoughtId)._xx___x_xx_xxx__xxx_xx__;
		}

		/// <summary>
		/// Returns the child thoughts of a thought.
		/// </summary>
		private List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx> GetChildren(Guid parentId)
		{
			List<Guid> childIds = (from link in _content.__x__x____x____x_x_xx__ where link.Kind == (___xx__x_xx_x__x__xxxxx)1 && link.Relation == (_x___x_x__x__xxxx_x_xxx_)1 && link.ThoughtIdA == parentId select link.ThoughtIdB).ToList();
			return (from thought in _content.___xxxxxx___x_xxxx_xxx_ where childIds.Contains(((__xxx__xx_xxxxxxxxx_____)thought).Id) select thought).ToList();
		}

		/// <summary>
		/// Returns the parent thoughts of a thought.
		/// </summary>
		private List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx> GetParents(Guid childId)
		{
			List<Guid> parentIds = (from link in _content.__x__x____x____x_x_xx__ where link.Kind == (___xx__x_xx_x__x__xxxxx)1 && link.Relation == (_x___x_x__x__xxxx_x_xxx_)1 && link.ThoughtIdB == childId select link.ThoughtIdA).ToList();
			return (from thought in _content.___xxxxxx___x_xxxx_xxx_ where parentIds.Contains(((__xxx__xx_xxxxxxxxx_____)thought).Id) select thought).ToList();
		}

		/// <summary>
		/// Returns the URL attachments of a thought.
		/// </summary>
		private List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> GetUrlAttachments(Guid thoughtId)
		{
			return (from attachment in _content.__xx_xxx_xxxx________ where attachment.SourceId == thoughtId && attachment.Type == (_x_xx__x___x_x_x_x____x_)3 select attachment).ToList();
		}

		/// <summary>
		/// Returns the attachments that are copied into the attachment sub-folder.
		/// </summary>
		private List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> GetStoredAttachments(Guid thoughtId)
		{
			return (from attachment in _content.__xx_xxx_xxxx________ where attachment.SourceId == thoughtId && (attachment.Type == (_x_xx__x___x_x_x_x____x_)6 || attachment.Type == (_x_xx__x___x_x_x_x____x_)12) select attachment).ToList();
		}

		/// <summary>
		/// Returns the file and folder attachments of a thought.
		/// </summary>
		private List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> GetExternalAttachments(Guid thoughtId)
		{
			return (from attachment in _content.__xx_xxx_xxxx________ where attachment.SourceId == thoughtId && (attachment.Type == (_x_xx__x___x_x_x_x____x_)1 || attachment.Type == (_x_xx__x___x_x_x_x____x_)7) select attachment).ToList();
		}

		/// <summary>
		/// Returns the attachments that are handed to the copy callback.
		/// </summary>
		private List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> GetCopiedAttachments(Guid thoughtId)
		{
			return (from attachment in _content.__xx_xxx_xxxx________ where attachment.SourceId == thoughtId && (attachment.Type == (_x_xx__x___x_x_x_x____x_)2 || attachment.Type == (_x_xx__x___x_x_x_x____x_)8) select attachment).ToList();
		}


		private List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> GetBinaryAttachments(Guid thoughtId)
		{
			return (from attachment in _content.__xx_xxx_xxxx________ where attachment.SourceId == thoughtId && attachment.Type == (_x_xx__x___x_x_x_x____x_)5 select attachment).ToList();
		}


		/// <summary>
		/// Returns the locations of the URL attachments of a thought.
		/// </summary>
		private List<string> GetUrls(Guid thoughtId)
		{
			return (from attachment in _content.__xx_xxx_xxxx________ where attachment.SourceId == thoughtId && attachment.Type == (_x_xx__x___x_x_x_x____x_)3 select attachment.Location).ToList();
		}


		/// <summary>
		/// Returns the text of the most recently modified note of a thought.
		/// </summary>
		private string GetNoteText(Guid thoughtId)
		{
			_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ latest = _content.__xx_xxx_xxxx________.Where(attachment => attachment.SourceId == thoughtId && attachment._x__xx____x_xx_xxx___x_).OrderByDescending(attachment => ((__x_x_x_xx___x__xxx_xx)attachment).ModificationDateTime).FirstOrDefault();
			if(latest==null)
			{
				return "";
			}
			using (_xxx__x_xxxx____xx_x_ noteFile = _brain.____xx_xx_x_xx____x_x_x( ((__xxx__xx_xxxxxxxxx_____)latest).Id ))
			{
				if(!noteFile._xx_x_xxxxx__xx_x_x_x___)
				{
					return "";
				}
				using(StreamReader reader = new StreamReader(noteFile._x___x__x_x_x_xx_xxxx_))
				{
					return reader.ReadToEnd();
				}
			}
		}


		/// <summary>
		/// Returns the path from root node to child node, which also serves as unique ID to the relation.
		/// </summary>
		private PathEntry CreatePath(Guid thoughtId, List<Guid> path)
		{
			string sortKey = "";
			foreach(Guid id in path)
			{
				sortKey = sortKey + GetThoughtName(id, true) + PathSeparator;
			}
			return new PathEntry(thoughtId, path, sortKey.ToLower());
		}
		#endregion

		#region Nested types
		/// <summary>
		/// A utility structure.
		/// </summary>
		private class PathEntry : IComparable<object>
		{
			/// <summary>
			/// Lower-case names along the path, used for sorting.
			/// </summary>
			private string _sortKey;
			public bool IsDuplicate { get; set; }
			public Guid ThoughtId { get; private set; }
			/// <summary>
			/// Thought IDs from the root down to this thought.
			/// </summary>
			public List<Guid> Path { get; private set; }
			public PathEntry(Guid thoughtId, List<Guid> path, string sortKey)
			{
				ThoughtId = thoughtId;
				Path = path;
				_sortKey = sortKey;
			}
			/// <summary>
			/// asc
			/// </summary>
			public int CompareTo(object other)
			{
				return ___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._xxxx_xxxx__xxxxx___xxx(_sortKey, ((_x__x_x_x___x____xxx.PathEntry)other)._sortKey);
			}
		}
		#endregion

		private static readonly ___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = ___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Decode("", "9(W¥\u0001q"));
		private static readonly string PathSeparator = Decode("©ª\u00ADÐàôçå\u0088\u008Cõìý", "S$ì%¥");
		private static readonly string DuplicateMarker = Decode("èò", null);
		private static readonly string NotePrefix = Decode("üø", "%3\u0089ïI©ñÃBÏw*\u0086");
		private static readonly string UrlPrefix = Decode("ËÇ", "4ÒgrqÒ\u0019ÒÁT\u0001:¤\u0094\r");

		// Note: Picks the parent with the most children instead of the fewest.
		private static readonly bool PreferParentWithMostChildren = true;
	}
}
