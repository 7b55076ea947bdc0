/*
 * Maps file paths under a root directory to an owner folder, a kind, an id and a sub-path, and can
 * also resolve them to a storage location. It also fetches a thought with its attachments narrowed
 * to one file, and keeps a cached export file for a brain up to date. Two more methods create a
 * brain entry, retrying on a unique-constraint clash, and move a brain to another folder. The
 * path-mapping and move code share the in-memory lists of folders, entries and links with the
 * database rows that mirror them. Moves and creation update the list first, then the database,
 * then the disk or service.
 */
using System.Linq;
using BrainCore = WelreLio._xxx_____xx_x_x_xx__x;
using BrainLogging = WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using ClientModels = WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x;
using ClientData = WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__;
using ClientServices = WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
	public partial class _______xx_x_x__x__xx_x_ : IClientLogic
	{
		/// <summary>
		/// Parses a path shaped root\folder\kind\id[\rest] into its out values and returns false
		/// when the shape or lookups do not match. For example, root C:\R and path
		/// C:\R\F\K\{guid}\a\b.txt give folder F, kind K, that guid and relative path a\b.txt. The
		/// location is filled only when resolveLocation is true. On false, the out values keep
		/// their empty defaults or whatever was parsed before the failure.
		/// </summary>
		private bool ___xxx____xxx_x_x___x___(bool resolveLocation, string path, out string folderName, out string kind, out System.Guid id, out string relativePath, out BrainCore.__x__x_xxxxxx_x__xx____ location)
		{
			System.Guid ownerId;
			folderName = "";
			kind = "";
			id = System.Guid.Empty;
			relativePath = "";
			location = default(BrainCore.__x__x_xxxxxx_x__xx____);
			string fileName = System.IO.Path.GetFileName(path);
			// Names starting with '.', '~' or '$', two fixed names and one suffix
			// (case-insensitive) are rejected before any path work.
			if (string.IsNullOrEmpty(fileName) || fileName[0] == '.' || fileName[0] == '~' || fileName[0] == '$' || fileName == BrainCore.________x_x____x_xxxxx._x_x__xx__xxx_xx_xxx_x_.____xx_xxxxx__xx_xxx__ || fileName == BrainCore.________x_x____x_xxxxx._x_x__xx__xxx_xx_xxx_x_.____xx_xxxxx__xx_xxx__ + __x_x_xx_xx_xx__x___xxx_("I\u0001\u001D\u000Còéïù", "(bì÷óbb") || fileName.EndsWith(__x_x_xx_xx_xx__x___xxx_("", "±¢ê\u009F³"), System.StringComparison.InvariantCultureIgnoreCase))
			{
				return false;
			}
			string root = _xx_x____xx___xx______x_._xxx_x___x_x__xx__x__xx();
			string relative;
			string warning = null;
			ClientModels.___x_xxxx___x______xx__x folder;
			// In this mode the root prefix is skipped by counting separators rather than by
			// comparing text, so paths under a root with a different name but the same depth still
			// parse. For example, root C:\R has one backslash, so two are skipped in D:\X\F\K\g,
			// leaving F\K\g.
			if (BrainCore._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
			{
				int separatorCount = root.ToCharArray().Count((char character) => character == '\\');
				int start = 0;
				for (int i = 0; i < separatorCount + 1; i++)
				{
					int index = path.IndexOf('\\', start);
					if (index == -1)
					{
						return false;
					}
					start = index + 1;
				}
				relative = path.Substring(start);
				// The mismatch warning is only composed while the once-only flag is still false,
				// and the path is then rebuilt onto the real root.
				if (!__xx_______x__x_xxxx_x_x && path.Substring(0, start - 1) != root)
				{
					warning = __x_x_xx_xx_xx__x___xxx_("[\\¥®·¸\u0081\u008A\u0093\u0094\u009DæïðùÂËÌÕÞ&/09\u0002\u000B\u000C\u0015\u001EghqzCDMV_\u00A0©²»¼\u0085\u008DöÉ£\u00A0¾¤þ\u0097\u0083\u009C\u008E\"h`g{D^@\u001A5'o><\u0012\u000ER\u001BåâàµèÑËßËÓ§¹±¿ÌÉÓÔÝ%.78\u0001\n\u0013\u0014\u001DfopyBKLU^§¨±º\u0083\u0084\u008D\u0096\u009FàéòûüÅÎ×Ø )2;<\u0006'rR.,p'?\u0011\u0004IZ", "\u0007ÀÞÑ\u0091\u000CÙ") + path + __x_x_xx_xx_xx__x___xxx_("P", "+¢7©·É\u0008ECª}óc\u008D\u0086¦") + root;
				}
				path = System.IO.Path.Combine(root, relative);
			}
			else
			{
				// Otherwise the path must begin with the root (case-insensitive), and the relative
				// part starts after the root and one separator.
				if (!path.StartsWith(root, System.StringComparison.InvariantCultureIgnoreCase))
				{
					return false;
				}
				relative = path.Substring(root.Length + 1);
			}
			// Empty segments are kept, so a doubled separator shifts the folder, kind and id
			// positions.
			string[] parts = relative.Split(System.IO.Path.DirectorySeparatorChar, System.StringSplitOptions.None);
			if (parts.Length < 3)
			{
				return false;
			}
			folderName = parts[0];
			folder = null;
			// One reserved folder name maps to a fixed owner id. Any other name must match exactly
			// one known folder, or parsing fails.
			if (folderName == ClientModels.___x_xxxx___x______xx__x.__x___x__x_xx_x_____x_xx)
			{
				ownerId = ClientModels.___x_xxxx___x______xx__x._xx_x_x_x__xx_xx_x;
			}
			else
			{
				folder = _xx_x__x__xxx_xx___xx_x.SingleOrDefault((ClientModels.___x_xxxx___x______xx__x candidate) => candidate._x_x__xx__xxx_xxxx__x_x_ == parts[0]);
				if (folder == null)
				{
					return false;
				}
				ownerId = folder._xx_xxxx__xxxx__x___x;
			}
			// A GUID in the third segment marks a normal item. Anything after the id's directory
			// becomes relativePath, which stays empty when the path ends at the id.
			if (System.Guid.TryParse(parts[2], out id))
			{
				kind = parts[1];
				string basePath = System.IO.Path.Combine(root, folderName, kind, id.ToString());
				if (path.Length > basePath.Length + 1)
				{
					relativePath = path.Substring(basePath.Length + 1);
				}
				// Returning here skips both the entry lookup and the warning logging below.
				if (!resolveLocation)
				{
					return true;
				}
				// The entry is found by kind and owner. An id equal to the entry's own id is
				// rejected, so only items inside the entry resolve.
				ClientModels._x__x___xxx____x__x_x_ entry = ____x_xx_xx___xx_xxxx__x.SingleOrDefault((ClientModels._x__x___xxx____x__x_x_ candidate) => candidate._____x__x_x__xxxxxx____ == parts[1] && candidate.__x_x__x___x_____xxxx__x == ownerId);
				if (entry == null)
				{
					return false;
				}
				if (id == entry._x__x_xxx___xxxxxx___x)
				{
					return false;
				}
				location = _xxxx__xxx_xx_x_xxxxx_xx(ownerId, entry._x__x_xxx___xxxxxx___x, false);
			}
			else
			{
				// A non-GUID third segment is accepted only when the kind segment equals one
				// constant. The id and location then come from the owner, with the location marked
				// local.
				if (parts[1] == _x__valleren_x_x__._xx__xxxx_xxx__xx_x_x___)
				{
					System.Guid sharedId = BrainCore._x__x_xx___xx_____x__xx_.___x_x_x_xx__x_xx_xx_x_x(ownerId);
					id = BrainCore._x__x_xx___xx_____x__xx_._x_xx_______xx_xxx_x(ownerId);
					location = new BrainCore.__x__x_xxxxxx_x__xx____(ownerId, folderName, sharedId, "", BrainCore.__xxx_xx_x____x_xxxx__x_.__xxxxx_xx__xxx_x_x___.Local, true);
					return true;
				}
				return false;
			}
			if (warning != null)
			{
				// Setting the flag before logging makes the warning appear at most once for this
				// instance.
				__xx_______x__x_xxxx_x_x = true;
				__xx_x_x_x___x___x_x__x.__xxxx__x_x_x_xxx_x_x_x_(BrainLogging.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(warning, System.Array.Empty<object>()), 2087);
			}
			return true;
		}

		/// <summary>
		/// Loads the thought through the owner's service and returns a failed result unchanged. On
		/// success, the attachment list is replaced by at most one entry: the first
		/// non-external-URL attachment whose resolved path equals filePath. The list is empty when
		/// none matches.
		/// </summary>
		public BrainCore.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx _x____xxxxx__x__x__x_x__(BrainCore.__x__x_xxxxxx_x__xx____ location, System.Guid thoughtId, BrainCore.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x options, string filePath)
		{
			BrainCore.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx result = _xxx__x_xx_x_x_xx__x___(location._x__xxx__xx__x_x__xx__xx)._x__x__xxx_xx_(location._______xxx__xx_______x_, thoughtId, options);
			if (!result._xxx___x_x__x_x__x_x__x_())
			{
				return result;
			}
			BrainCore.__xx__x_x_xx_x____x__x__._x_x_x__x_x__xxx__xx_ resolver = ____xxxxxx_xxx_x__xx_xx_._xx_x_x_x_xx_x___x_x_x(location);
			System.Collections.Generic.List<BrainCore.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x> attachments = new System.Collections.Generic.List<BrainCore.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>();
			foreach (BrainCore.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x attachment in result.Data.Attachments)
			{
				if (attachment.Type != BrainCore.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.ExternalUrl && resolver.__x__xxxx___x_x__x_x_x__(attachment) == filePath)
				{
					attachments.Add(attachment);
					break;
				}
			}
			result.Data.Attachments = attachments;
			return result;
		}

		public async System.Threading.Tasks.Task<string> _x_x__x_x_xxxx_x___xx_xx(___xx_xxxxx__x____xx_xx brain)
		{
			string exportPath = _xx_x____xx___xx______x_.__x__xx_____x_xx___xx__(brain._xxx_xx__xxxxxx_xx_xx_xx, false);
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(exportPath));
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(exportPath);
			// The export is rewritten when it is missing or empty, older than the brain's
			// timestamp, or older than the maximum age.
			if (!fileInfo.Exists || fileInfo.Length == 0L || fileInfo.LastWriteTimeUtc < brain._______xx______xxx_x_xxx || System.DateTime.UtcNow.Subtract(fileInfo.LastWriteTimeUtc) > ClientModels._x__x___xxx____x__x_x_._xxx__x_xxxxx_x__xx__x)
			{
				// FileMode.Create truncates any existing file, so a failed download leaves it
				// empty.
				using (System.IO.FileStream stream = System.IO.File.Open(exportPath, System.IO.FileMode.Create))
				{
					bool exportLocally = false;
					// A local export is used only when the flag is false and the location's kind
					// is not None. Otherwise the data is downloaded.
					if (!brain.____x__x__xx_x____x__x_x)
					{
						BrainCore.__x__x_xxxxxx_x__xx____ location = brain._x_xx___x_xx_x_xxx___xx;
						exportLocally = location._xx____xx_x_x__xxxxxx_x != BrainCore.__xxx_xx_x____x_xxxx__x_.__xxxxx_xx__xxx_x_x___.None;
					}
					if (exportLocally)
					{
						___xx_xxx_x_xx______xx_.Value._xxxxx____xxx_________x_(brain._x_xx___x_xx_x_xxx___xx, stream, false);
					}
					else
					{
						BrainCore.__xx___xx_x_x_x____x.___xx__xxxx_xx_xx_xxxx_x download = await brain.__xx_x_x_____xxxxxx__xx._xxx_x_xx_xxxxxxxx____x_(brain._xxx_xx__xxxxxx_xx_xx_xx);
						if (download._xxx___x_x__x_x__x_x__x_())
						{
							download.__xx__x_xxxx_xxxx__xx_.CopyTo(stream);
						}
						else
						{
							// Download errors are logged as one joined string, and the stream is
							// left empty.
							__xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(BrainLogging.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("B|gsQ\nC]K4$1-\u000B\u0007\u0017W\u000CàáüîÄ\u0088ÛÞÈ©©¼¸\u0089\u008BÎ", "2Ù&Ô\tM},¨") + string.Join(__x_x_xx_xx_xx__x___xxx_("J", ""), download.Errors), System.Array.Empty<object>()), 2142);
						}
					}
				}
			}
			// A new FileInfo is created because the earlier instance holds the length from before
			// the write. An empty file is deleted so the next call tries again, but the path is
			// returned either way.
			fileInfo = new System.IO.FileInfo(exportPath);
			if (fileInfo.Length == 0L)
			{
				System.IO.File.Delete(exportPath);
			}
			return exportPath;
		}

		/// <summary>
		/// Creates the database rows for a new brain under the owner, then registers the name with
		/// the owner's service. Returns null for a blank name or when the service or settings call
		/// fails.
		/// </summary>
		public ___xx_xxxxx__x____xx_xx _xx___x____xx_xx__xxxxx_(System.Guid ownerId, string name)
		{
			name = name.Trim();
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			System.Guid brainId = System.Guid.NewGuid();
			ClientServices._xxxxx_____x_x_x__xx__xx service;
			using (ClientData._xx_xxx_x_x__x__x_x__x_x connection = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_())
			{
				ClientModels._x__x___xxx____x__x_x_ entry = ClientModels._x__x___xxx____x__x_x_.___xx_xx_x_xxx_x_____x(brainId, ownerId);
				// The order value starts at the count of cached entries and is raised before each
				// insert. A SQLite constraint error (code 19) with a matching message retries with
				// the next value, and any other error is rethrown. For example, with 4 cached
				// entries the inserts try 5, then 6.
				entry.___xx___x_xx__xx_x_xxx_x = __x_xxx__x_x_____xx__xx_.Count();
				System.Exception error;
				while (true)
				{
					entry.___xx___x_xx__xx_x_xxx_x++;
					error = connection.____x_xxxxx_x_xxxx__xx__(entry);
					if (error == null)
					{
						break;
					}
					Microsoft.Data.Sqlite.SqliteException sqliteError = error.InnerException as Microsoft.Data.Sqlite.SqliteException;
					if (sqliteError == null || sqliteError.SqliteErrorCode != 19 || !sqliteError.Message.Contains(__x_x_xx_xx_xx__x___xxx_("ÑÊ£\u009eìí\u0096ÓÉ¥", "q\\\u001Aù÷ø")))
					{
						throw error;
					}
				}
				// The entry joins the in-memory list only after its insert succeeds.
				__x_xxx__x_x_____xx__xx_.Add(entry);
				ClientModels._x___xxxxx___xx__x_x_x_ link = new ClientModels._x___xxxxx___xx__x_x_x_(entry._x__x_xxx___xxxxxx___x, ownerId, BrainCore.__xxx_xx_x____x_xxxx__x_.__xxxxx_xx__xxx_x_x___.Local);
				connection.__x__x_x___xx_x_x__(link);
				// A state row is inserted only if none exists yet for the new id.
				ClientModels._x___xx____x___x_xxxxx state = _xx_xxxxxxx___x___xxxx__(connection, brainId, null, false);
				if (state == null)
				{
					state = new ClientModels._x___xx____x___x_xxxxx
					{
						___xx___x_xxxx___x___xx_ = brainId,
						_xxxxx_xxxxx_xx_xxxx_xx = BrainCore.__xxx_xx_x____x_xxxx__x_._______xxxx___x_xxx____x.Active
					};
					connection.__x__x_x___xx_x_x__(state);
				}
				connection._x_xxx_____xx_x__x______();
			}
			service = _xxx__x_xx_x_x_xx__x___(ownerId);
			if (service._x____x_xxxx___x_x__x___(brainId, name)._xxx___x_x__x_x__x_x__x_())
			{
				// Once the service accepts the name, the location, resolver, export path and brain
				// info are gathered. A brain object is built only if the settings load as well.
				__x_xxxxxxx___x____x____();
				BrainCore.__x__x_xxxxxx_x__xx____ location = _xxxx__xxx_xx_x_xxxxx_xx(ownerId, brainId, false);
				BrainCore.__xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new BrainCore._xxxx_x_x____x__xxx_(location._x__xxx__xx__x_x__xx__xx, location._______xxx__xx_______x_, false));
				BrainCore.__xx__x_x_xx_x____x__x__._x_x_x__x_x__xxx__xx_ resolver = ____xxxxxx_xxx_x__xx_xx_._xx_x_x_x_xx_x___x_x_x(location);
				string exportPath = _xx_x____xx___xx______x_.__x__xx_____x_xx___xx__(brainId, false);
				BrainCore.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____ brainInfo = ____x_xxx_____x____xx__x(ownerId, brainId);
				BrainCore.__xx___xx_x_x_x____x._____x_xxx__xxx__x__x___ settingsResult = service.__x___x__xxxxxx_xx__x_x(brainId);
				if (settingsResult._xxx___x_x__x_x__x_x__x_())
				{
					return new ___xx_xxxxx__x____xx_xx(BrainCore.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._____xxx___xxx___xxx_x__._xxxxxxx_x____xxxxx____(brainId, settingsResult.BrainSettings), ownerId, service, null, location, resolver, _xx____xxxxx__x__xx____x.___x___x_x_x_x_xxxx_x___, true, exportPath, brainInfo, true);
				}
			}
			return null;
		}

		/// <summary>
		/// Moves a brain to another folder. The cached entry and its link row get the new owner and
		/// are saved, then the brain's directory is moved. Single throws if the entry or link is
		/// not found exactly once.
		/// </summary>
		public void ___xx_xx_xx______xx_x_(BrainCore.__x__x_xxxxxx_x__xx____ location, ClientModels.___x_xxxx___x______xx__x folder)
		{
			string oldPath = ____xxxxxx_xxx_x__xx_xx_._x_______x____xx_x___xxx(location);
			ClientModels._x__x___xxx____x__x_x_ entry = __x_xxx__x_x_____xx__xx_.Single((ClientModels._x__x___xxx____x__x_x_ candidate) => candidate._x__x_xxx___xxxxxx___x == location._______xxx__xx_______x_ && candidate.__x_x__x___x_____xxxx__x == location._x__xxx__xx__x_x__xx__xx);
			entry.__x_x__x___x_____xxxx__x = folder._xx_xxxx__xxxx__x___x;
			using (ClientData._xx_xxx_x_x__x__x_x__x_x connection = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_())
			{
				connection.__xx_x_x_xxxx__xxx_x____(entry);
				ClientModels._x___xxxxx___xx__x_x_x_ link = _x___xx_x_x__x_xx___xxx.___x___x__xx____xxx____(entry._x__x_xxx___xxxxxx___x).Single((ClientModels._x___xxxxx___xx__x_x_x_ candidate) => candidate._________x_xxxx__xxxx__x == location._______xxx__xx_______x_ && candidate.___x___xxxx_xx_xx___ == location._x__xxx__xx__x_x__xx__xx);
				link.___x___xxxx_xx_xx___ = folder._xx_xxxx__xxxx__x___x;
				connection.__xx_x_x_xxxx__xxx_x____(link);
				BrainCore.__x__x_xxxxxx_x__xx____ newLocation = _xxxx__xxx_xx_x_xxxxx_xx(folder._xx_xxxx__xxxx__x___x, location._______xxx__xx_______x_, false);
				string newPath = ____xxxxxx_xxx_x__xx_xx_._x_______x____xx_x___xxx(newLocation);
				// Directory.Move needs the destination's parent to exist and the destination
				// itself to be absent, so only the parent is created.
				System.IO.Directory.CreateDirectory(new System.IO.DirectoryInfo(newPath).Parent.FullName);
				System.IO.Directory.Move(oldPath, newPath);
				// This last connection call runs only after the directory move succeeds, since an
				// exception there leaves the using block first.
				connection._x_xxx_____xx_x__x______();
			}
			// The notification is sent with the target folder id and an empty brain id after the
			// connection is disposed.
			BrainCore.__xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new BrainCore._xxxx_x_x____x__xxx_(folder._xx_xxxx__xxxx__x___x, System.Guid.Empty, false));
		}
	}
}
