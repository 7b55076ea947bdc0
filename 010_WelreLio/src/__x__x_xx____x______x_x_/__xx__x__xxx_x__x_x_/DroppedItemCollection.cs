/*
 * Builds the list of DroppedItem objects for one drop of several sources. The constructor first
 * walks the Link entries of LinkModes and may downgrade one of them to File, calling the notifier
 * and logging. It then turns each source into an item with a destination from destinationFactory.
 * A valid directory that is not in Text mode is expanded breadth-first, adding an item for each
 * file and subfolder whose name does not start with a dot, all sharing that folder's destination.
 * AllValid and Errors summarize the items afterwards.
 */
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.____xx_x_xxxxx__x__x__;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_;

namespace WelreLio.__x__x_xx____x______x_x_.__xx__x__xxx_x__x_x_
{
	public sealed class DroppedItemCollection
	{
		private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Logger = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(Decode("x[_\u0003:.?3J(\u001D\u000Bå©ÏáèÂÉÙÕÚ¨¹\u0097©\u0087\u0088\u0084\u009E\u0091hBd~PHD^Q+\u000B!5\u0014\u0018", "\u0084È$º\u00885¬'Å"));

		private readonly List<DroppedItem> _items;

		public IReadOnlyCollection<DroppedItem> Items => _items.AsReadOnly();

		public Dictionary<string, __xx____x__x__x_x_xxx_xx> LinkModes { get; private set; }

		public __xx__x_x___xxxxx_____x_ Target { get; private set; }

		public bool IsFlagged { get; private set; }

		/// <summary>
		/// Counts invalid items, so an empty collection counts as all valid.
		/// </summary>
		public bool AllValid => _items.Count((DroppedItem item) => !item.IsValid) == 0;

		public IEnumerable<__xxxxx__________x__xx__> Errors => _items.SelectMany((DroppedItem item) => item.Errors);

		public WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx Mode { get; private set; }

		/// <summary>
		/// Clears only the ReadOnly bit, keeps the other attributes, and writes nothing when the
		/// bit is already clear.
		/// </summary>
		private static void RemoveReadOnlyAttribute(string path)
		{
			FileAttributes fileAttributes = File.GetAttributes(path);
			if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				fileAttributes &= ~FileAttributes.ReadOnly;
				File.SetAttributes(path, fileAttributes);
			}
		}

		public DroppedItemCollection(IEnumerable<string> sources, Dictionary<string, __xx____x__x__x_x_xxx_xx> linkModes, __xx__x_x___xxxxx_____x_ target, ___x_____x_xx__xx___x__x settings, ___xxxx_x__x___xx__x__x notifier, Func<IAttachmentDestination?> destinationFactory, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx mode = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx.Directory, string? preferredName = null, bool isFlagged = false)
		{
			_items = new List<DroppedItem>();
			LinkModes = linkModes;
			Target = target;
			Mode = mode;
			IsFlagged = isFlagged;
			// Filled by the directory check through ref and used in the log message below.
			string? offendingPath = null;
			// ToList snapshots the keys, which lets the loop assign LinkModes[item] without the
			// dictionary throwing for modification during enumeration.
			foreach (string item in LinkModes.Where((KeyValuePair<string, __xx____x__x__x_x_xxx_xx> entry) => entry.Value == __xx____x__x__x_x_xxx_xx.Link).Select((KeyValuePair<string, __xx____x__x__x_x_xxx_xx> entry) => entry.Key)
				.ToList())
			{
				if (File.Exists(item))
				{
					// The read-only bit is cleared before the file is checked; a file whose check
					// returns File keeps Link mode.
					RemoveReadOnlyAttribute(item);
					if (_x_xx__xxx__x__x___x__._xx_x_xxx___x_x_x_xx__x(item) == _xx__x___x_x_x__x_xxx_xx.File)
					{
						continue;
					}
					notifier._x__x_xxx__xx_x_x__xx_(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("\u0084º½¹¯Ê¼\u0093\u008BoaaqIM_^\\", "*\u0090ÀFÖ9{f"), 0, false), _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "Q9\u0085vâ¾î4]Fá"), 0, false));
					LinkModes[item] = __xx____x__x__x_x_xxx_xx.File;
					Logger.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("Xz~ZYUTJ (s?\u0019\u000B\n\u0006\tíäü¹×ÏÇÙÙã®´´º\u0092\u0084\u009A\u009C#", "") + item + Decode("0\u0005jZV$h\"7$D\t\u0017Yòâïñ±ÌÄÝÁ\u009F©¿ô²\u008CÉ\u0085\u0084\u009B&om;CG_CV >s;\u0011\u0018\u0003\u001F\u001EåÿûöÎ", "")));
					// The loop stops after the first entry it downgrades.
					break;
				}
				// A directory keeps Link only when the check over it returns File; otherwise it is
				// downgraded the same way, with offendingPath named in the log.
				if (Directory.Exists(item) && _x_xx__xxx__x__x___x__._xxxx__x____xx__xxxx___(item, ref offendingPath) != _xx__x___x_x_x__x_xxx_xx.File)
				{
					notifier._x__x_xxx__xx_x_x__xx_(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("\u00068#7-H:\u0015\tìàþðÊÌØßß", "\u0019Aá\u0007Vo.õ"), 0, false), _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("b\\GS1d\u00127/\u000F\u0008\u00102ìúäòÿÁãÕ÷®¾ª²\u009B\u008D\u0087\u0097´`qmsQKHY\\$", "fÑ2¼<\u00852"), 0, false));
					LinkModes[item] = __xx____x__x__x_x_xxx_xx.File;
					Logger.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("1\u0005\u0017\u0001ðâíáùÇ\u008AÔÀÜ£½\u00A0²\u008D\u0087Ð\u0080\u0096oaq;FL\\RJ,\"4z", "Nñ\u00A0\u0083") + offendingPath + Decode("", "¤sª\u0089^")));
					break;
				}
			}
			foreach (string source in sources)
			{
				string text = source;
				// Sources starting with a decoded prefix lose their first seven characters, and on
				// Windows may lose one more leading character and have characters replaced, so the
				// resulting text is what must appear as a key in LinkModes.
				if (text.StartsWith(Decode("", ""), StringComparison.InvariantCultureIgnoreCase))
				{
					text = text.Substring(7);
					if (_x_x___x_x_xx_xx_x_xx__x.IsWindows)
					{
						if (text.StartsWith(Decode("\u0011", "]Ã¹c\u00ADBçP\u0012¨"), StringComparison.InvariantCultureIgnoreCase))
						{
							text = text.Substring(1);
						}
						text = text.Replace(Decode("\u0014", "ÊåW3ÊàB\u0016os"), Decode("I", "eVså¬)\u0016\u0091@"));
					}
				}
				// The factory runs once per top-level source, and every item found inside a
				// dropped folder reuses this destination.
				IAttachmentDestination requestDestination = destinationFactory();
				// LinkModes[text] throws KeyNotFoundException when the normalized text is not a
				// key; Text mode disables name truncation.
				DroppedItem dropped = new DroppedItem(text, LinkModes[text] != __xx____x__x__x_x_xxx_xx.Text, mode, preferredName)
				{
					Destination = requestDestination
				};
				_items.Add(dropped);
				if (dropped.IsValid && LinkModes[text] != __xx____x__x__x_x_xxx_xx.Text && dropped.ItemType == __xx__xx_xxxx_xx___x_x.Directory)
				{
					// Relative paths are cut from the parent's full name, so they begin with the
					// dropped folder's own name. Example: for C:\data\photos the parent is
					// C:\data, and C:\data\photos\a.jpg yields photos\a.jpg, then photos/a.jpg.
					string fullName = new DirectoryInfo(text).Parent.FullName;
					Queue<string> queue = new Queue<string>();
					queue.Enqueue(text);
					while (queue.Count > 0)
					{
						string path = queue.Dequeue();
						// A queued folder that no longer exists is logged and skipped.
						if (!Directory.Exists(path))
						{
							Logger._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("1êùâññÁ\u008DÐÒ°¬³£±\u0097\u0095Ó\u008Dke|7|@\u000C@Q(8?39^K", "´\rNl") + path));
							continue;
						}
						foreach (string filePath in Directory.EnumerateFiles(path))
						{
							if (Path.GetFileName(filePath)[0] != '.')
							{
								// A parent that already ends with a separator, such as the drive
								// root C:\ of length 3, is cut by its length alone; otherwise one
								// more character removes the separator.
								string relativePath = filePath.Substring(fullName.EndsWith(Path.DirectorySeparatorChar.ToString()) ? fullName.Length : (fullName.Length + 1));
								if (Path.DirectorySeparatorChar == '\\')
								{
									// Backslashes become forward slashes so relative paths use '/'
									// on Windows as well.
									relativePath = relativePath.Replace('\\', '/');
								}
								// The initializer replaces the RelativePath the constructor set
								// from the possibly truncated name.
								DroppedItem fileItem = new DroppedItem(filePath, allowTruncate: true, mode, preferredName)
								{
									RelativePath = relativePath,
									IsInsideFolder = true,
									Destination = requestDestination
								};
								// The 150-character limit is checked on the full relative path; an
								// item over it stays in the list but is invalid.
								if (relativePath.Length > 150)
								{
									fileItem.MarkPathTooLong();
								}
								_items.Add(fileItem);
							}
						}
						foreach (string directoryPath in Directory.EnumerateDirectories(path))
						{
							// A dot-named folder is skipped together with its whole subtree, since
							// it is never queued.
							if (Path.GetFileName(directoryPath)[0] != '.')
							{
								string relativePath = directoryPath.Substring(fullName.EndsWith(Path.DirectorySeparatorChar.ToString()) ? fullName.Length : (fullName.Length + 1));
								if (Path.DirectorySeparatorChar == '\\')
								{
									relativePath = relativePath.Replace('\\', '/');
								}
								DroppedItem directoryItem = new DroppedItem(directoryPath, allowTruncate: true, mode, preferredName)
								{
									RelativePath = relativePath,
									IsInsideFolder = true,
									Destination = requestDestination
								};
								if (relativePath.Length > 150)
								{
									directoryItem.MarkPathTooLong();
								}
								_items.Add(directoryItem);
								// Queuing subfolders gives breadth-first order: a folder's files,
								// then its subfolders, then deeper levels.
								queue.Enqueue(directoryPath);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same XOR transform as DroppedItem.Decode, kept as a private copy for this class's
		/// strings.
		/// </summary>
		private static string Decode(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
