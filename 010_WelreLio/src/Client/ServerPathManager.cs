/*
 * Keeps the client's record of brain paths, servers and resource systems, which it reads from the
 * client database, and checks brain folders on disk. Initialize loads paths, servers and source
 * entries in one connection, then builds a resource system for each server and entry. File-based
 * servers are locked once and released at once, and resource systems built from source entries are
 * kept in a list. ImportExistingData runs only against an empty database and reports folder
 * mismatches to the user. GetBrainFilePaths relies on the servers that Initialize loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Client.Servers;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Sources;
using WelreLio.Core.Status;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	public partial class ServerPathManager
	{
		public ServerPathManager(WelreLioClient welreLioClient, IBrainDataConnectionManager brainDataConnectionManager, AppPaths appPaths, IBrainFilePathResolverFactory _brainFilePathResolverFactory, UserNotifier _userNotifier, IServerLogicConnectorFactory _serverLogicConnectorFactory, IDependencyResolver serviceProvider, PathScannerProgressNotifier pathScannerProgressNotifier, IClientDataConnectionManager clientDataConnectionManager, ICoreBlobStore blobStoreManager)
		{
			this._welreLioClient = welreLioClient;
			this._brainDataConnectionManager = brainDataConnectionManager;
			this._appPaths = appPaths;
			this._brainFilePathResolverFactory = _brainFilePathResolverFactory;
			this._userNotifier = _userNotifier;
			this._serverLogicConnectorFactory = _serverLogicConnectorFactory;
			this._serviceProvider = serviceProvider;
			this._pathScannerProgressNotifier = pathScannerProgressNotifier;
			this._clientDataConnectionManager = clientDataConnectionManager;
			this._blobStoreManager = blobStoreManager;
			// The context is resolved on the first read of Value, not while the constructor runs.
			this._lazy_threadStatusDatabaseContext = new Lazy<ThreadStatusDatabaseContext>(() => serviceProvider.Resolve<ThreadStatusDatabaseContext>());
			this._resourceSystems = new List<ResourceSystem>();
			// The instance id starts with the static field's text, then gets a number and one
			// character of text for each pass of the loop.
			StringBuilder stringBuilder = new StringBuilder(ServerPathManager._xx___x_____xx_xxxxxxx__);
			int num = 0;
			string text = ServerPathManager.DecodeString("", "»÷L¸Ùîc\u001C\u008D\u000B");
			// The loop takes num2 = 69302, 61978, 54654 and 47330, then stops at 40006, so it runs
			// four times and reads text[0] to text[3].
			for (int num2 = 69302; num2 > 42329; num2 -= 7324)
			{
				stringBuilder.Append(num2.ToString());
				stringBuilder.Append(text[num]);
				num++;
			}
			this._instanceId = stringBuilder.ToString();
		}

		/// <summary>
		/// The mask char c is the sum of key's first four characters. Each character i of value is
		/// XORed with (c + 7*i) % 255, so the result has the same length as value.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}

		public IReadOnlyCollection<ResourceSystem> Items
		{
			get
			{
				return this._resourceSystems.AsReadOnly();
			}
		}

		public IReadOnlyCollection<BrainPath> Paths
		{
			get
			{
				// _paths stays null until LoadPaths or Initialize runs, so callers must handle a
				// null result.
				List<BrainPath> list = this._paths;
				if (list == null)
				{
					return null;
				}
				return list.AsReadOnly();
			}
		}

		public IReadOnlyCollection<Server> Servers
		{
			get
			{
				return this._servers.AsReadOnly();
			}
		}

		/// <summary>
		/// A link is stored at most once: if a ServerLink with the same key already exists, nothing
		/// is written and no error is raised.
		/// </summary>
		public void AddServerLink(Guid serverId, Guid brainId, Guid accountId)
		{
			using (ClientDataConnection connection = this._clientDataConnectionManager.OpenConnection())
			{
				ServerLink serverLink = ServerLink.Create(serverId, brainId, accountId);
				if (connection.Find<ServerLink>(serverLink.Key) == null)
				{
					connection.Insert<ServerLink>(serverLink);
					connection.SaveChanges();
				}
			}
		}

		/// <summary>
		/// Returns true as soon as one subfolder matches the first pattern and holds a subfolder
		/// that matches the second. Returns false for a missing folder or when nothing matches at
		/// either level.
		/// </summary>
		public static bool ContainsBrainFolders(string folder)
		{
			if (Directory.Exists(folder))
			{
				foreach (string path in Directory.EnumerateDirectories(folder))
				{
					if (ServerPathManager.___x_x_x_xx__xx__x___xxx.IsMatch(Path.GetFileName(path)))
					{
						foreach (string path2 in Directory.EnumerateDirectories(path))
						{
							if (ServerPathManager.___x_x_x_x_xx_x_xx___x_x.IsMatch(Path.GetFileName(path2)))
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		public void LoadPaths()
		{
			using (ClientDataConnection connection = this._clientDataConnectionManager.OpenConnection())
			{
				// Replaces the whole cached list with a fresh read and leaves _servers and
				// _resourceSystems as they are.
				this._paths = connection.GetAll<BrainPath>();
			}
		}

		/// <summary>
		/// Returns true when data already exists or the import succeeds, and false after warning
		/// the user about a failure.
		/// </summary>
		public bool ImportExistingData()
		{
			using (ClientDataConnection connection = this._clientDataConnectionManager.OpenConnection())
			{
				// The import runs only when both the BrainPath and Server tables are empty, so
				// existing data is never overwritten.
				if (connection.GetAll<BrainPath>().Count == 0 && connection.GetAll<Server>().Count == 0)
				{
					ServerPathManager.__x_xxx_xxx_x___x__xx_x_.Debug(LogText.Format(ServerPathManager.DecodeString("ÞÒÙÑÖ²½¹¹¹Å\u0098\u009CÚplccqWI\u0013W$<.v9\u0005\u001F\u0013W", "Z\u0099ÔÖ jÝµ!É»"), Array.Empty<object>()));
					try
					{
						ImportExistingData(connection);
					}
					catch (ServerPathManager.FolderMismatchException folderMismatch)
					{
						StringBuilder stringBuilder = new StringBuilder();
						string value = this._appPaths.GetDataFolder();
						int num = 0;
						string text = Localizer.GetText(ServerPathManager.DecodeString("QiPFB\u0019|7-:4*\r\u00165\u0012êíþðÃÓÝ", "Ô½\u0099ç\u001D"), 1, false);
						// The num counter pairs each mismatched folder with Targets at the same
						// index, so Targets must be at least as long as Folders.
						foreach (Tuple<int, int> tuple in folderMismatch.Folders)
						{
							int target = folderMismatch.Targets[num];
							num++;
							// Both numbers are padded to two digits, so 3 becomes "03". The found
							// path uses tuple.Item2 and the expected path uses target.
							string path = System.IO.Path.Combine(value, ServerPathManager.DecodeString("Þ", "") + string.Format("{0:D2}", tuple.Item1), ServerPathManager.DecodeString("t", "s\u0099ô4\u0013DKÇ") + string.Format("{0:D2}", tuple.Item2));
							string path2 = System.IO.Path.Combine(value, ServerPathManager.DecodeString("\u0014", "") + string.Format("{0:D2}", tuple.Item1), ServerPathManager.DecodeString("@", "") + string.Format("{0:D2}", target));
							stringBuilder.Append(path + ServerPathManager.DecodeString("\u000F", "") + text + ServerPathManager.DecodeString("Þ", "") + path2 + ServerPathManager.DecodeString("\u0006", "J#z$\u0091þ\u0005ßW*C"));
						}
						ServerPathManager.__x_xxx_xxx_x___x__xx_x_.Error(LogText.Format(ServerPathManager.DecodeString("8óéæøÖÁÒñÖ®¡¢¼¿\u0097¯\u0089\u009Bewz|sM\u0004\u0011", "È5{\u0001\u009FT¥\u001B¡") + string.Format("{0}", stringBuilder), Array.Empty<object>()));
						this._userNotifier.Warn(Localizer.GetText(ServerPathManager.DecodeString("", "<üj\u0011\u009B"), 0, false), Localizer.GetText(ServerPathManager.DecodeString("", ">ìkf\u0088É\u009C@¸¦\u0005·?"), new string[]
						{
							stringBuilder.ToString()
						}));
						// After a folder mismatch nothing is imported, and the user gets the list
						// of paths.
						return false;
					}
					catch (Exception ex)
					{
						ServerPathManager.__x_xxx_xxx_x___x__xx_x_.Error(LogText.Format(ServerPathManager.DecodeString("Ìú»ÇÑÓÒÎ±¥¼´Á\u009F\u008E\u0085Ýfmf}I\\\u000FAU-'7y\u0014\u0015\u0017\u001C\u0012äªå÷¿ÔÈÇÏ\u00AD»µ÷³\u0080\u0098\u0092Úfhdv0\u0005", "»E8TU") + string.Format("{0}", ex), Array.Empty<object>()));
						this._userNotifier.Warn(Localizer.GetText(ServerPathManager.DecodeString("PnQEC\u0016z4?;)6\0\u0004\u001B\u001B", "{ÒnXwp\u008A\u0081mD"), 0, false), Localizer.GetText(ServerPathManager.DecodeString("ïÃÊÐ´ã\u0091©\u0090\u0086\u0082£\u008C\u007Fdz|vFbRM1#!?,\r\u001B\u00179åÿó", "\u008B\u0081k2V,'Ç7["), new string[]
						{
							ex.Message
						}));
						return false;
					}
				}
			}
			return true;
		}

		public void Initialize()
		{
			List<SourceEntry> list;
			// The connection is disposed before PrepareDataAccess and the per-server work, so no
			// database connection stays open during locking.
			using (ClientDataConnection connection = this._clientDataConnectionManager.OpenConnection())
			{
				this._paths = connection.GetAll<BrainPath>();
				this._servers = LoadServers(connection);
				list = connection.GetAll<SourceEntry>();
			}
			PrepareDataAccess();
			foreach (Server server in this._servers)
			{
				try
				{
					ResourceSystem resourceSystem = CreateResourceSystem(server.Location, server.Id, false);
					SourceSystemType sourceSystemTypes = this._brainDataConnectionManager.GetSourceSystemType(resourceSystem);
					// For file-based servers, the lock is taken and released straight away, which
					// checks that the lock can be acquired. Other source types are only logged.
					if (sourceSystemTypes == SourceSystemType.BrainFile)
					{
						using (BrainLockContext lockContext = this._brainDataConnectionManager.AcquireLock(resourceSystem))
						{
							lockContext.Release();
						}
					}
					else
					{
						ServerPathManager.__x_xxx_xxx_x___x__xx_x_.Info(LogText.Format(ServerPathManager.DecodeString("", "\u0085l½m+·0¾éÇN\u0085\u001B4") + string.Format("{0}", server.Id) + ServerPathManager.DecodeString("", "Ãc/zW´{Ó\u00A0\tÄÈ") + string.Format("{0}", server.Location) + ServerPathManager.DecodeString("", ")f,\u0002V\tý") + string.Format("{0}", sourceSystemTypes) + ServerPathManager.DecodeString("Ó", ""), Array.Empty<object>()));
					}
				}
				catch (Exception ex)
				{
					ServerPathManager.__x_xxx_xxx_x___x__xx_x_.Error(LogText.Format(ServerPathManager.DecodeString("", "'¨-IP9\u0016<Iò") + string.Format("{0}", server.Id) + ServerPathManager.DecodeString("T\u001Díû°âíÀÞ\u0093", "hR)\u0090q:Hs\u0096»") + string.Format("{0}", server.Location) + ServerPathManager.DecodeString("ÄÑ½xdkehJE_\u0002\u001F", "ÏÔ»\u008A\u009C") + string.Format("{0}", ex), Array.Empty<object>()));
				}
			}
			// Resource systems are appended to _resourceSystems, which is never cleared here, so
			// calling Initialize again adds them a second time.
			foreach (SourceEntry entry in list)
			{
				try
				{
					ResourceSystem item = CreateResourceSystem(entry.Location, entry.Id, false);
					this._resourceSystems.Add(item);
				}
				catch (Exception ex2)
				{
					ServerPathManager.__x_xxx_xxx_x___x__xx_x_.Error(LogText.Format(ServerPathManager.DecodeString("", "Ò[ì7li\u008BF\u0088"), new object[]
					{
						ex2
					}));
				}
			}
		}

		/// <summary>
		/// Returns an empty list until Initialize has loaded _servers. Only ReadWrite and ReadOnly
		/// servers add a path.
		/// </summary>
		public List<string> GetBrainFilePaths()
		{
			List<string> list = new List<string>();
			foreach (Server server in this._servers)
			{
				try
				{
					ResourceSystem resourceSystem = CreateResourceSystem(server.Location, server.Id, false);
					SourceSystemType sourceSystemTypes = this._brainDataConnectionManager.GetSourceSystemType(resourceSystem);
					if (sourceSystemTypes == SourceSystemType.ReadWrite || sourceSystemTypes == SourceSystemType.ReadOnly)
					{
						list.Add(this._brainFilePathResolverFactory.GetBrainFilePath(resourceSystem));
					}
				}
				catch (Exception ex)
				{
					ServerPathManager.__x_xxx_xxx_x___x__xx_x_.Error(LogText.Format(ServerPathManager.DecodeString("wYV*(0{\u0016\u0006P\u0001\u001Féå÷ûÕÍ\u008FÔÏ¥¢¼ù\u0084\u0086\u009A\u0094Übd`9BUO\\Rc", "") + string.Format("{0}", server.Id) + ServerPathManager.DecodeString("", "\u000F2Ã2Öæ³\u0017Æ") + string.Format("{0}", server.Location) + ServerPathManager.DecodeString("", "\u0094ò\u000F8-6Q|Þ") + string.Format("{0}", ex), Array.Empty<object>()));
				}
			}
			return list;
		}

		private readonly string _instanceId;

		private readonly Lazy<ThreadStatusDatabaseContext> _lazy_threadStatusDatabaseContext;

		private readonly WelreLioClient _welreLioClient;

		private readonly IBrainDataConnectionManager _brainDataConnectionManager;

		private readonly AppPaths _appPaths;

		private readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;

		private readonly UserNotifier _userNotifier;

		private readonly IServerLogicConnectorFactory _serverLogicConnectorFactory;

		private readonly IDependencyResolver _serviceProvider;

		private readonly PathScannerProgressNotifier _pathScannerProgressNotifier;

		private readonly IClientDataConnectionManager _clientDataConnectionManager;

		private readonly ICoreBlobStore _blobStoreManager;

		private List<BrainPath> _paths;

		private readonly List<ResourceSystem> _resourceSystems;

		/// <summary>
		/// Starts out empty so that Servers and GetBrainFilePaths work before Initialize loads the
		/// real list.
		/// </summary>
		private List<Server> _servers = new List<Server>();

		private readonly object _syncRoot = new object();

		/// <summary>
		/// Connectors, sessions and states are each kept in a dictionary keyed by a Guid.
		/// </summary>
		private readonly Dictionary<Guid, ServerLogicConnector> _connectors = new Dictionary<Guid, ServerLogicConnector>();

		private readonly Dictionary<Guid, ServerSession> _sessions = new Dictionary<Guid, ServerSession>();

		private readonly Dictionary<Guid, ServerState> _states = new Dictionary<Guid, ServerState>();
	}
}
