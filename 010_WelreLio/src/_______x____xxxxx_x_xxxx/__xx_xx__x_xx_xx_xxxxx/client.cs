/*
 * Turns a list of source strings into attachment records. AttachmentScanResult first checks the
 * entries its path-mode map marks as directories, switching the first one that fails to file mode
 * and stopping there. It then builds one ScannedAttachment per source. For each valid folder
 * source in a non-zero mode, it walks the tree breadth-first and adds every file and subfolder
 * whose name does not start with a dot. ScannedAttachment sorts a source into folder, file or URL,
 * resolves local paths and collects errors. Children share their top-level source's destination,
 * which CheckDestination queries with the stored base name; DefaultAttachmentDestination accepts
 * every check.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio._______x____xxxxx_x_xxxx.__xx_xx__x_xx_xx_xxxxx
{
	/// <summary>
	/// One source resolved into a folder, file or URL entry, with its display name, relative path,
	/// size and the errors found while resolving it.
	/// </summary>
	public sealed class ScannedAttachment
	{
		/// <summary>
		/// Base name handed to destination checks: the folder name, the file name without
		/// extension, or the URL name. It is captured before any shortening, so it can differ from
		/// Name.
		/// </summary>
		private string _baseName;

		public IAttachmentDestination Destination { get; set; }

		public _xxxx___xx___x_x__xx___ Kind { get; private set; }

		public string Location { get; private set; }

		public string Name { get; set; }

		public string SafeName => _xxx__x_x_____xx____xx__._x__xx_____x_x__xx_xxx__(Name, false, true);

		public string RelativePath { get; set; }

		public DateTime LastWriteTimeUtc { get; set; }

		public long Size { get; set; }

		public bool IsFolderContent { get; set; }

		public bool IsMarked { get; set; }

		private readonly List<_____xxxx_xx___xxxx_xxx> _errors = new List<_____xxxx_xx___xxxx_xxx>();

		public IEnumerable<_____xxxx_xx___xxxx_xxx> Errors => _errors;

		/// <summary>
		/// Starts true and is cleared by an unparsable source, a missing local path, a local path
		/// over 1024 characters or MarkNameTooLong. An over-long URL only records an error and
		/// stays valid.
		/// </summary>
		public bool IsValid { get; private set; }

		public __x__x_xxx_x__xx__x___x Platform { get; private set; }

		public ScannedAttachment(string source, bool shortenName, __x__x_xxx_x__xx__x___x platform, string title = null)
		{
			IsValid = true;
			Location = source;
			Platform = platform;
			// Relative or malformed strings stop here, leaving the record invalid with no errors,
			// a null Name and the default Kind.
			if (!Uri.TryCreate(source, UriKind.Absolute, out var uri))
			{
				IsValid = false;
				return;
			}
			if (uri.IsFile)
			{
				// Passed to the shortening helper: true for files, false for folders.
				var add = true;

				Location = source = uri.LocalPath;

				// When the local path does not exist as given, the suffixed form is tried first
				// and the URL-decoded form second. Location and source take whichever form exists.
				if (!Directory.Exists(source) && !File.Exists(source))
				{
					var path = source + Decode("e", "");

					if (Directory.Exists(path) || File.Exists(path))
					{
						Location = source = path;
					}
					else
					{
						path = WebUtility.UrlDecode(source);

						if (Directory.Exists(path) || File.Exists(path))
						{
							Location = source = path;
						}
					}
				}

				if (Directory.Exists(source))
				{
					Kind = _xxxx___xx___x_x__xx___.Directory;
					Name = new DirectoryInfo(source).Name;
					RelativePath = Name;
					_baseName = Name;

					add = false;
				}
				else
				if (File.Exists(source))
				{
					var attachFile = new FileInfo(source);
					Kind = _xxxx___xx___x_x__xx___.File;
					Name = Path.GetFileName(source);
					RelativePath = Name;
					Size = attachFile.Length;
					LastWriteTimeUtc = attachFile.LastWriteTimeUtc;
					_baseName = Path.GetFileNameWithoutExtension(source);

					add = true;
				}
				else
				{
					_errors.Add(_____xxxx_xx___xxxx_xxx.____x_xxxxxxxx_xxxx_x);
					IsValid = false;
				}

				// This checks the resolved path even after a missing-path error, so one record can
				// carry both errors.
				if (source.Length > 1024)
				{
					_errors.Add(_____xxxx_xx___xxxx_xxx._x___xx_xxx___xx__x_x_);
					IsValid = false;
				}

				// Names over 150 characters are shortened only for valid records when the caller
				// asks. RelativePath follows the shortened name, but folder children overwrite it
				// afterwards through their object initializers.
				if (IsValid && Name.Length > 150 && shortenName)
				{
					Name = _____x_xx___x_xx__xxx_xx.__xxx_xxxx__xx_x__x__xxx(Name, 150, add);
					RelativePath = Name;
				}
			}
			else
			{
				Kind = _xxxx___xx___x_x__xx___.URL;
				// An over-long URL is cut to its first 1024 characters, and only then is
				// RelativePath set. Otherwise RelativePath stays null for URLs.
				if (source.Length > 1024)
				{
					_errors.Add(_____xxxx_xx___xxxx_xxx._x___xx_xxx___xx__x_x_);
					Location = source.Substring(0, 1024);
					RelativePath = Location;
				}
				Name = title ?? _xxx__x_x_____xx____xx__.___x__xx___x_xxx_____(Location);
				// A null title falls back to a name derived from the location, and a blank result
				// falls back to the location itself.
				if (String.IsNullOrWhiteSpace(Name))
				{
					Name = Location;
				}
				_baseName = Name;
			}
		}

		/// <summary>
		/// Used by the scanner when a child's relative path exceeds 150 characters, independent of
		/// the checks in the constructor.
		/// </summary>
		internal void MarkNameTooLong()
		{
			IsValid = false;
			_errors.Add(_____xxxx_xx___xxxx_xxx._x__xxx___xxxx_xxx___xxx);
		}

		/// <summary>
		/// Destination must be assigned before this is called. The result is whatever that
		/// destination reports for the unshortened base name.
		/// </summary>
		public bool CheckDestination(_xxx_xxxxxxxx____xx___x target, bool force)
		{
			return Destination._x____xx_xxx_xx__x_x_xx_(target, _baseName, force);
		}

		/// <summary>
		/// Sums the first four characters of key into one value and XORs each character i with that
		/// value plus 7·i, reduced modulo 255.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var num = (char)(key[0] + key[1] + key[2] + key[3]);
			var array = text.ToCharArray();
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (num + i * 7) % 255);
			}
			return new string(array);
		}
	}
	/// <summary>
	/// Scans a set of sources into a flat list of attachments, parent entries before their
	/// contents, and exposes combined validity and errors.
	/// </summary>
	public sealed class AttachmentScanResult
	{
		public IReadOnlyCollection<ScannedAttachment> Attachments => _attachments.AsReadOnly();

		public Dictionary<string, _xxxx_x___xxxxxxx_xxx_xx> PathModes { get; private set; }

		private readonly List<ScannedAttachment> _attachments;

		private static readonly ILogger Logger = _xx_x_xxxxxxxx__x__x.GetLogger(Decode("¨lnPkAN@\u001B\u007F,84v\u001E\u0012\u0019\u0015\u0018êäõùêæÞÖÛµ¡\u00A0¸\u0092\u0094\u008E\u0080\u0098ua`xZVDGI", "±\u0090LnÂl\u00ADÍpÌ"));

		private static string Decode(string text, string key)
		{
			var num = (char)(key[0] + key[1] + key[2] + key[3]);
			var array = text.ToCharArray();
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (num + i * 7) % 255);
			}
			return new string(array);
		}

		public _x_x_x_xx_x_x__x_x__x_ Owner { get; private set; }

		public bool IsImport { get; private set; }

		/// <summary>
		/// True when no attachment is invalid, including when the list is empty.
		/// </summary>
		public bool AllValid => _attachments.Count((ScannedAttachment attachment) => !attachment.IsValid) == 0;

		/// <summary>
		/// Flattens every attachment's errors in list order.
		/// </summary>
		public IEnumerable<_____xxxx_xx___xxxx_xxx> Errors => from attachment in _attachments
			from error in attachment.Errors
			select error;

		public __x__x_xxx_x__xx__x___x Platform { get; private set; }

		/// <summary>
		/// Clears only the read-only bit and keeps every other attribute.
		/// </summary>
		private static void RemoveReadOnlyAttribute(string path)
		{
			var fileAttributes = File.GetAttributes(path);
			if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				fileAttributes &= ~FileAttributes.ReadOnly;
				File.SetAttributes(path, fileAttributes);
			}
		}

		/// <summary>
		/// Every source, after prefix handling, must be a key in pathModes, or the lookup throws.
		/// destinationFactory is called once per top-level source.
		/// </summary>
		public AttachmentScanResult(IEnumerable<string> paths, Dictionary<string, _xxxx_x___xxxxxxx_xxx_xx> pathModes, _x_x_x_xx_x_x__x_x__x_ owner, _x_xxxx__x_______x_x__x_ settings, __x_x____x_x_xxxxx__x_x notifier, Func<IAttachmentDestination> destinationFactory, __x__x_xxx_x__xx__x___x platform = __x__x_xxx_x__xx__x___x.UniversalExtended, string title = null, bool isImport = false)
		{
			_attachments = new List<ScannedAttachment>();
			PathModes = pathModes;
			Owner = owner;
			Platform = platform;
			IsImport = isImport;
			string resolvedPath = null;
			// The snapshot taken by ToList lets the loop rewrite PathModes entries without
			// breaking the enumeration.
			foreach (var item in (from pair in PathModes
				where pair.Value == _xxxx_x___xxxxxxx_xxx_xx.Directory
				select pair.Key).ToList())
			{
				if (File.Exists(item))
				{
					RemoveReadOnlyAttribute(item);
					// A directory-mode entry that is really a file and passes this check stays in
					// directory mode, and the loop moves to the next entry.
					if (_____x_xx__x_xx_xxxxx___.__xx_xxxxx_x_x_xxxx_xxxx(item) == _x__xx____xxx__xx____x_x.Ok)
					{
						continue;
					}
					notifier.___x_xx_x______xxx__xxx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("þ°»¿¥ð²\u008D\u0081\u0094kgwCwQ@V", ""), 0, false), _xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u0003?&4\u0010G3\u0018\u000Eìé÷ÓÏÛÛÓÜ\u00A0\u0084´\u0094\u008F\u0091\u008B\u0091ºmgwTA^LPp,):=;", "H\u001EP\u008Fºy"), 0, false));
					// After notifying the user, the entry drops to file mode. The break means
					// entries after the first failure are not checked.
					PathModes[item] = _xxxx_x___xxxxxxx_xxx_xx.File;
					Logger.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("ÈÊÎÊÉ¥¤º°¸Ã\u008F\u0089\u009Bewz|sM\nFPV*(t?\u0007\u0005\u0015\u0003\u0017ëë³", "¬Öl\u00ADÈ¢Jr÷") + item + Decode("", "?}þ¯\u0012ºRE>ç")));
					break;
				}
				// A real folder that fails this check goes to file mode, and the resolved path
				// that the check fills in is logged. Items that are neither files nor folders are
				// left unchanged.
				if (Directory.Exists(item) && _____x_xx__x_xx_xxxxx___._xx___x___xxxx____x____(item, ref resolvedPath) != _x__xx____xxx__xx____x_x.Ok)
				{
					notifier.___x_xx_x______xxx__xxx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("¦\u0098\u0083\u0097r)YtnMC__k/98>", "\u000C\u0083úY#\u0097Å"), 0, false), _xxx__x__x__x_x_xx_x_x__.GetText(Decode("pN1%#v\u001C\t\u001D\u001D\u001EæÀþäêÀÍ×õ§\u0085\u00A0\u00A0¸\u0080\u00AD\u009B\u0095dEno\u007FAg]Z+\"*", ""), 0, false));
					PathModes[item] = _xxxx_x___xxxxxxx_xxx_xx.File;
					Logger.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("\u0097§µ¯®\u0080\u008F\u0087\u009Ff)uo}@\\GS.&o!5\r\u0007\u0017YäââðèÊÄÖ\u0098", "7Ó\u00816") + resolvedPath + Decode("dq\u001E6\n\u0008T\u0016ãð°õû\u0085ÞÖÛ¥å\u00A0¸±\u009DË\u009D\u008B!aa6hWN\u0012[9g/;3\u0017\u0002\u0014\n_çýä÷ËÊÑÃ×ª¢", "ÅöW6Þ<\u0096F¦")));
					break;
				}
			}
			foreach (var source in paths)
			{
				var sourcePath = source;
				// A matching seven-character prefix, compared case-insensitively, is stripped. On
				// one platform condition, a single leading character is also dropped and one
				// character is replaced by another.
				if (sourcePath.StartsWith(Decode("ÃÅßßûçà", ""), StringComparison.InvariantCultureIgnoreCase))
				{
					sourcePath = sourcePath.Substring(7);
					if (__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______)
					{
						if (sourcePath.StartsWith(Decode("o", ":äVÊý"), StringComparison.InvariantCultureIgnoreCase))
						{
							sourcePath = sourcePath.Substring(1);
						}
						sourcePath = sourcePath.Replace(Decode("\u009A", ":+jå(Ò8\u0090"), Decode("»", "^\u0002Ìº@O"));
					}
				}
				var destination = destinationFactory.Invoke();
				// A non-zero path mode both allows name shortening and, below, enables folder
				// expansion.
				var attachment = new ScannedAttachment(sourcePath, PathModes[sourcePath] != 0, platform, title)
				{
					Destination = destination
				};
				_attachments.Add(attachment);
				// Only valid folders in a non-zero mode are expanded. Other folders stay as a
				// single entry.
				if (attachment.IsValid && PathModes[sourcePath] != 0 && attachment.Kind == _xxxx___xx___x_x__xx___.Directory)
				{
					// Relative paths are cut from the parent's full path, so they begin with the
					// scanned folder's own name.
					var fullName = new DirectoryInfo(sourcePath).Parent.FullName;
					var queue = new Queue<string>();
					queue.Enqueue(sourcePath);
					while (queue.Count > 0)
					{
						var folder = queue.Dequeue();
						// A folder that disappears before its turn is logged and skipped rather
						// than failing the scan.
						if (!Directory.Exists(folder))
						{
							Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("\n'&/\n\u0004\u0016X\u001BïÿñøÖÆÂÎ\u009E²¥¿¶Á\u008A\u008AÖ\u008EnecjDL\u0015\u0016", "MøØ(^\u000Cé\u0083") + folder));
							continue;
						}
						foreach (var file in Directory.EnumerateFiles(folder))
						{
							// Dot-prefixed files are left out. For subfolders, the dot check also
							// keeps their contents from being queued.
							if (Path.GetFileName(file)[0] != '.')
							{
								var relativePath = file.Substring(fullName.EndsWith(Path.DirectorySeparatorChar.ToString()) ? fullName.Length : (fullName.Length + 1));
								if (Path.DirectorySeparatorChar == '\\')
								{
									relativePath = relativePath.Replace('\\', '/');
								}
								// The initializer runs after the constructor, so this relative
								// path replaces the one set from Name, and the child shares its
								// top-level source's destination.
								var child = new ScannedAttachment(file, true, platform, title)
								{
									RelativePath = relativePath,
									IsFolderContent = true,
									Destination = destination
								};
								// The 150-character limit applies to the whole relative path, not
								// only to the name.
								if (relativePath.Length > 150)
								{
									child.MarkNameTooLong();
								}
								_attachments.Add(child);
							}
						}
						foreach (var subfolder in Directory.EnumerateDirectories(folder))
						{
							if (Path.GetFileName(subfolder)[0] != '.')
							{
								var relativeFolder = subfolder.Substring(fullName.EndsWith(Path.DirectorySeparatorChar.ToString()) ? fullName.Length : (fullName.Length + 1));
								if (Path.DirectorySeparatorChar == '\\')
								{
									relativeFolder = relativeFolder.Replace('\\', '/');
								}
								// Each subfolder is added as its own entry before it is queued, so
								// folders appear in the list ahead of their contents.
								var childFolder = new ScannedAttachment(subfolder, true, platform, title)
								{
									RelativePath = relativeFolder,
									IsFolderContent = true,
									Destination = destination
								};
								if (relativeFolder.Length > 150)
								{
									childFolder.MarkNameTooLong();
								}
								_attachments.Add(childFolder);
								queue.Enqueue(subfolder);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// A destination that accepts every target and name.
	/// </summary>
	public sealed class DefaultAttachmentDestination : IAttachmentDestination
	{
		public Guid Id { get; private set; }

		public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_ Mode { get; private set; }

		public bool ___x_x______xxxx__xx_ => false;

		/// <summary>
		/// Reading this property always throws NotSupportedException.
		/// </summary>
		public Guid _x___xxx__x____x_x_xx__x => throw new NotSupportedException();

		public DefaultAttachmentDestination(Guid id, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_ mode)
		{
			Id = id;
			Mode = mode;
		}

		/// <summary>
		/// Returns true whatever the target, name or force flag.
		/// </summary>
		public bool _x____xx_xxx_xx__x_x_xx_(_xxx_xxxxxxxx____xx___x target, string name, bool force)
		{
			return true;
		}
	}
}
