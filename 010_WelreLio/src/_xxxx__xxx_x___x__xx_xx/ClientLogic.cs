/*
 * Tracks a client's brain entries, user entries and linked brains read from a client data store,
 * and checks each brain's availability through a brain storage manager. Initialize loads the
 * entries over a client connection, then resolves every brain entry, opens a brain connection for
 * reachable ones and collects linked brains into a list. HasBrainEntry and
 * GetInaccessibleBrainPaths both read the brain entry list that Initialize filled. EnsureMigrated
 * runs a migration only when both entry tables are empty and reports failures to the log and to
 * the user notifier. Literal text for logs and messages passes through Decode, an XOR routine
 * keyed by four characters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace WelreLio._xxxx__xxx_x___x__xx_xx;
public partial class ClientLogic : IClientLogic
{
	/// <summary>
	/// Built once in the constructor from four numbers, each followed by one character, and never
	/// changed afterwards.
	/// </summary>
	private readonly string _instanceKey;
	/// <summary>
	/// Resolution is deferred: the resolver is not called until the first access to Value.
	/// </summary>
	private readonly Lazy<WelreLio._x_xxx__xx_xxx___._x__x__x_xx_xx_x_x_xx.___x_x_x___xx_xxx_x_x___> _lazyService;
	private readonly ___xx_x__xxx__xxx__x_ _appContext;
	private readonly WelreLio._x_xxx__xx_xxx___.CoreStorage.IBrainDataConnectionManager _brainDataConnectionManager;
	private readonly __x_____xxx_____x___x___ _pathProvider;
	private readonly WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.IBrainFilePathResolverFactory _brainFilePathResolverFactory;
	private readonly WelreLio._x_xxx__xx_xxx___.__x_xx__xxxx_x_x_x_x_x__ _userNotifier;
	private readonly WelreLio.Core.IDependencyResolver _dependencyResolver;
	private readonly WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____.IClientDataConnectionManager _clientDataConnectionManager;
	private readonly WelreLio._x_xxx__xx_xxx___.CoreStorage.ICoreBlobStore _coreBlobStore;
	private readonly WelreLio._x_xxx__xx_xxx___.IAllowProProvider _allowProProvider;
	private readonly WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._xx_xxx_____xx__xxx_x___ _clientService;
	/// <summary>
	/// Read-only view over the list that Initialize appends linked brains to; it is empty until
	/// Initialize runs.
	/// </summary>
	public IReadOnlyCollection<WelreLio._x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_> LinkedBrains
	{
		get
		{
			return _linkedBrains.AsReadOnly();
		}
	}
	/// <summary>
	/// Stays null until LoadUserEntries runs, so UserEntries returns null rather than an empty
	/// collection before then.
	/// </summary>
	private List<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__>? _userEntries = null;
	public IReadOnlyCollection<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__>? UserEntries
	{
		get
		{
			return _userEntries?.AsReadOnly();
		}
	}
	public IReadOnlyCollection<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x> BrainEntries
	{
		get
		{
			return _brainEntries.AsReadOnly();
		}
	}
	/// <summary>
	/// Initialize replaces this list as a whole instead of filling it, so HasBrainEntry and
	/// GetInaccessibleBrainPaths see an empty list until Initialize has run.
	/// </summary>
	private List<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x> _brainEntries = new List<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x>();
	private readonly List<WelreLio._x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_> _linkedBrains;
	private readonly object _syncRoot = new object();
	private readonly Dictionary<Guid, WelreLio._xxxx__xxx_x___x__xx_xx.__xxxxx_x_x_x__x____xxxx.___x_x_xxx__x_xxx___xx__> _stateLookup = new Dictionary<Guid, WelreLio._xxxx__xxx_x___x__xx_xx.__xxxxx_x_x_x__x____xxxx.___x_x_xxx__x_xxx___xx__>();
	private readonly Dictionary<Guid, WelreLio._xxxx__xxx_x___x__xx_xx.__xxxxx_x_x_x__x____xxxx._x___x_x____x________xxx> _watcherLookup = new Dictionary<Guid, WelreLio._xxxx__xxx_x___x__xx_xx.__xxxxx_x_x_x__x____xxxx._x___x_x____x________xxx>();
	private readonly Dictionary<Guid, WelreLio._xxxx__xxx_x___x__xx_xx.__xxxxx_x_x_x__x____xxxx.__xxx__x_xxxx_xx______> _sessionLookup = new Dictionary<Guid, WelreLio._xxxx__xxx_x___x__xx_xx.__xxxxx_x_x_x__x____xxxx.__xxx__x_xxxx_xx______>();
	public ClientLogic(___xx_x__xxx__xxx__x_ appContext, WelreLio._x_xxx__xx_xxx___.CoreStorage.IBrainDataConnectionManager brainDataConnectionManager, __x_____xxx_____x___x___ pathProvider, WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.IBrainFilePathResolverFactory brainFilePathResolverFactory, WelreLio._x_xxx__xx_xxx___.__x_xx__xxxx_x_x_x_x_x__ userNotifier, WelreLio.Core.IDependencyResolver dependencyResolver, WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____.IClientDataConnectionManager clientDataConnectionManager, WelreLio._x_xxx__xx_xxx___.CoreStorage.ICoreBlobStore coreBlobStore, WelreLio._x_xxx__xx_xxx___.IAllowProProvider allowProProvider, WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._xx_xxx_____xx__xxx_x___ clientService)
	{
		_appContext = appContext;
		_brainDataConnectionManager = brainDataConnectionManager;
		_pathProvider = pathProvider;
		_brainFilePathResolverFactory = brainFilePathResolverFactory;
		_userNotifier = userNotifier;
		_dependencyResolver = dependencyResolver;
		_clientDataConnectionManager = clientDataConnectionManager;
		_coreBlobStore = coreBlobStore;
		_allowProProvider = allowProProvider;
		_clientService = clientService;
		_lazyService = new Lazy<WelreLio._x_xxx__xx_xxx___._x__x__x_xx_xx_x_x_xx.___x_x_x___xx_xxx_x_x___>(() => dependencyResolver._x_xx_x_x_x_____xx______<WelreLio._x_xxx__xx_xxx___._x__x__x_xx_xx_x_x_xx.___x_x_x___xx_xxx_x_x___>());
		_linkedBrains = new List<WelreLio._x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_>();
		StringBuilder builder = new StringBuilder(____x__xx_xxx_x_xx_x__x_);
		int index = 0;
		string characters = Decode("", "");
		// The counter steps down by 7324 from 69302: 69302, 61978, 54654 and 47330 pass the test,
		// and 40006 does not. That gives four iterations, so characters must hold at least four
		// chars.
		for (int value = 69302; value > 42329; value -= 7324)
		{
			builder.Append(value.ToString());
			builder.Append(characters[index]);
			index++;
		}
		_instanceKey = builder.ToString();
	}
	/// <summary>
	/// Linear scan that needs both ids to match on the same entry; before Initialize it always
	/// returns false.
	/// </summary>
	public bool HasBrainEntry(Guid userId, Guid brainId)
	{
		return BrainEntries.Any((WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x x) => x._x_xxx___xxxxx_xx__x_xx == userId && x.__x__xxxxxxx__x__x___x__ == brainId);
	}
	/// <summary>
	/// Builds a record from the three ids and writes it only when no stored record already has the
	/// same key. Repeated calls with an existing key leave the store unchanged.
	/// </summary>
	public void AddBrainRecord(Guid firstId, Guid secondId, Guid thirdId)
	{
		using WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._x____x_____xx__x_xxxx connection = _clientDataConnectionManager._xxx_x_xx_x_xx_x__x___x_();
		WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._x_x__x_xx_x_x__x__xx___ record = WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._x_x__x_xx_x_x__x__xx___._xxxxxxx___xxx_x____xxx_(firstId, secondId, thirdId);
		// The lookup uses the record's own key field, so the insert and the commit after it run
		// only for a new key.
		if (connection._xxx___xxxxxx___x_x___<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._x_x__x_xx_x_x__x__xx___>(record._x_xxx_xxx_xxx__x_x_xxx) == null)
		{
			connection.__x_x_x_xxx_x__xxx____xx(record);
			connection.__xxxx_xx_____xx__x__x();
		}
	}
	/// <summary>
	/// Returns true when some top-level folder matches the first pattern and holds a subfolder
	/// matching the second. A missing root returns false.
	/// </summary>
	public static bool ContainsLegacyFolders(string rootPath)
	{
		if (Directory.Exists(rootPath))
		{
			try
			{
				IEnumerable<string> directories = Directory.EnumerateDirectories(rootPath);
				foreach (string path in directories)
				{
					// Only the last path segment is tested, so the patterns match folder names and
					// not full paths.
					if (__x__x_xx_x__x___x_____x.IsMatch(Path.GetFileName(path)))
					{
						IEnumerable<string> subdirectories = Directory.EnumerateDirectories(path);
						foreach (string subPath in subdirectories)
						{
							if (_x_xx__xx__xxxx__xx__xx.IsMatch(Path.GetFileName(subPath)))
							{
								return true;
							}
						}
					}
				}
			}
			catch (UnauthorizedAccessException)
			{
				// When enumeration is denied, the check falls back to probing ten fixed names
				// whose suffix is 00 to 09, formatted with D2. Any one of them existing counts as
				// a match.
				for (int j = 0; j < 10; j++)
				{
					if (Directory.Exists(Path.Combine(rootPath, $"{Decode("W", "ªÎ\u009Dêx")}{j:D2}")))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Opens its own connection and replaces the cached list with the full table contents on every
	/// call.
	/// </summary>
	public void LoadUserEntries()
	{
		using WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._x____x_____xx__x_xxxx connection = _clientDataConnectionManager._xxx_x_xx_x_xx_x__x___x_();
		_userEntries = connection.__x_____xx__xx_x_x__<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__>();
	}
	/// <summary>
	/// Returns true when there was nothing to migrate or the migration succeeded. It returns false
	/// after a failure has been logged and the user has been notified.
	/// </summary>
	public bool EnsureMigrated()
	{
		using WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._x____x_____xx__x_xxxx connection = _clientDataConnectionManager._xxx_x_xx_x_xx_x__x___x_();
		// Migration is attempted only if both the user table and the brain table are empty; any
		// existing row skips it and returns true.
		if (connection.__x_____xx__xx_x_x__<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__>().Count == 0 && connection.__x_____xx__xx_x_x__<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x>().Count == 0)
		{
			____x__x______x_xxx_xxxx.__xx_x_x_x_xx_xx____x__(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Decode("", "äz®V1\u0011T°<"), Array.Empty<object>()), 254);
			try
			{
				___x__xxxx_xx_x_xx__x__x(connection);
				return true;
			}
			catch (_x_xx__xxx_x_x_x_x___xxx ex)
			{
				StringBuilder stringBuilder = new StringBuilder();
				string rootPath = _pathProvider._x_______x__xx__x__xx_xx();
				int index = 0;
				string separator = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("æØÃ×Íè\u008F¦º\u008B\u0087»\u0092\u0087Ebz}N@SCM", "\u009F÷6Õ\u008C¿"), 1, false);
				// Each tuple pairs a first-level number with a source number. The target number
				// comes from the exception's second list at the same position, so that list must
				// be at least as long as the tuple list.
				foreach (Tuple<int, int> item in ex.___x_x_xx_x_xx___xxxxx_x)
				{
					int targetNumber = ex._xx_x__xx_x_x___x__x___x[index];
					index++;
					// Numbers are padded to two digits, so 3 and 12 become 03 and 12 in the folder
					// names.
					string sourcePath = Path.Combine(rootPath, $"{Decode("ö", "")}{item.Item1:D2}", $"{Decode("Ï", "sò*ü\u0019¾\u0094ñö zïô=g")}{item.Item2:D2}");
					string targetPath = Path.Combine(rootPath, $"{Decode("\u0087", "h\u0099Üó\u0097ð")}{item.Item1:D2}", $"{Decode("\u0017", "°%¶È(£\u0004\u008EON;")}{targetNumber:D2}");
					stringBuilder.Append(sourcePath + Decode("\u001B", "Ê;\u00023Ç") + separator + Decode("©", "") + targetPath + Decode("\u000B", ".\u0084¼\u0091Ò!m¦"));
				}
				____x__x______x_xxx_xxxx._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx($"{Decode("9ðèùùÕÀÕðÕ¯®£¿¾\u0090®\u008A\u009Adx{\u007FrJ\u0005\u0012", "")}{stringBuilder}", Array.Empty<object>()), 273);
				_userNotifier._x_x_x_xx_x__xxxxxxxx_xx(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0, false), WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "\u009Fý\u0012?ÈVÒ"), new string[1] { stringBuilder.ToString() }));
				// The first handler catches only the migration's own exception type; every other
				// exception falls through to the general handler below.
				return false;
			}
			catch (Exception ex)
			{
				// The general failure logs the whole exception but shows the user only its
				// Message.
				____x__x______x_xxx_xxxx._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx($"{Decode("\u009E\u0088Í\u0091\u0083`oalvIC\u0014L#:p4?\u0010\u000B\u001B\u000E¡ÿçÿñÁ\u008BÆË¹®\u00A0²ü\u0097\u0085Ñ\u008AetzznF\n\\]K'm0:\u0016\u0008^W", "éØËQG\rø2®")}{ex}", Array.Empty<object>()), 281);
				_userNotifier._x_x_x_xx_x__xxxxxxxx_xx(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u0082¼§³\u0091Ä´\u008Arh|AuWFT", "xä\u0099ÐªO3¶-² \u0081\u008Cü"), 0, false), WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("qI0&\"y\u001B\u0017\u001E\u001C\u0008ÕúöÿóÃÿÝë¥´ºº®\u0086§\u0094\u008CaCoa}", "ectö®8"), new string[1] { ex.Message }));
				return false;
			}
		}
		// Reached only when either table already has rows.
		return true;
	}
	/// <summary>
	/// Loads user entries, brain entries and linked records, then probes each brain. A failure for
	/// one brain or linked record is logged and the loop moves on to the next one.
	/// </summary>
	public void Initialize()
	{
		List<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._x____xx__xx__xxx_x_x_xx> linkedRecords;
		using (WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._x____x_____xx__x_xxxx connection = _clientDataConnectionManager._xxx_x_xx_x_xx_x__x___x_())
		{
			// LoadUserEntries opens its own connection, nested inside the one held here.
			LoadUserEntries();
			// The brain entry list is replaced before the probing loop below reads it.
			_brainEntries = _x__xx_x_x_xxxxx__x__(connection);
			linkedRecords = connection.__x_____xx__xx_x_x__<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._x____xx__xx__xxx_x_x_xx>();
		}
		__xxx_x_xxx_xxx__x_x____();
		foreach (WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x item in _brainEntries)
		{
			try
			{
				WelreLio._x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_ brain = _xxxxx__x___x____x____xx(item.__x__xxxxxxx__x__x___x__, item._x_xxx___xxxxx_xx__x_xx, false);
				WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_x__xx_____x_xxx_xx_ status = _brainDataConnectionManager.__x_x_x__x_xx__x__x_x_x_(brain);
				// Only Available and UnavailableNoStoreAccess open a brain connection; every other
				// status is just logged.
				switch (status)
				{
				default:
					____x__x______x_xxx_xxxx.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(Decode("=äâýõÕ\u0088ÆØÔ°¢³µ\u0089\u009D\u008BÕ\u009Evj{w\0", "Êå1\u009Cãa\u000Ed\u001B"), $"{item._x_xxx___xxxxx_xx__x_xx}", Decode("", ""), $"{item.__x__xxxxxxx__x__x___x__}", Decode("", "I\u0094áã/\u000F§¾w"), $"{status}", Decode("\u0083", "")), Array.Empty<object>()), 325);
					break;
				case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_x__xx_____x_xxx_xx_.Available:
				case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_x__xx_____x_xxx_xx_.UnavailableNoStoreAccess:
					using (WelreLio._x_xxx__xx_xxx___.CoreStorage.______x___xx_xxx_xxxx brainConnection = _brainDataConnectionManager._xxx_x___x_xxxxxxx_____(brain))
					{
						brainConnection.___xxx__x__x___x_xxxxx__();
					}
					break;
				}
			}
			catch (Exception ex)
			{
				____x__x______x_xxx_xxxx._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(Decode("ü\u00A0¡£³¹Ä\u009F\u009DÙhffbtEG[C%g,'=\n\u0004Q", ""), $"{item._x_xxx___xxxxx_xx__x_xx}", Decode("\u0004M]K`2=0.C", "\u0016¦jü¼ò1|\u0005"), $"{item.__x__xxxxxxx__x__x___x__}", Decode("", ""), $"{ex}"), Array.Empty<object>()), 330);
			}
		}
		// Resolved linked brains are appended to _linkedBrains; a record that fails to resolve is
		// logged and left out.
		foreach (WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._x____xx__xx__xxx_x_x_xx linkedRecord in linkedRecords)
		{
			try
			{
				WelreLio._x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_ linkedBrain = _xxxxx__x___x____x____xx(linkedRecord.__x_x__x____x_xx__x__xx_, linkedRecord.___x_x___xx_x_x___x_x_x, false);
				_linkedBrains.Add(linkedBrain);
			}
			catch (Exception ex2)
			{
				____x__x______x_xxx_xxxx._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Decode("", "Y\u009CN\u001AZc"), ex2), 339);
			}
		}
	}
	/// <summary>
	/// XORs each char at index i with (seed + 7i) % 255, where seed is the sum of the key's first
	/// four chars. For example, with a seed of 100, index 2 uses 114. The key needs at least four
	/// chars.
	/// </summary>
	private static string Decode(string text, string key)
	{
		// The sum is cast to char, so it wraps at 65536.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
		}
		return new string(array);
	}
	/// <summary>
	/// Collects the resolved file path of every brain whose status is UnavailableNoFolderAccess or
	/// UnavailableNoStoreAccess. The result is empty before Initialize has run.
	/// </summary>
	public List<string> GetInaccessibleBrainPaths()
	{
		List<string> list = new List<string>();
		foreach (WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x item in _brainEntries)
		{
			try
			{
				WelreLio._x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_ brain = _xxxxx__x___x____x____xx(item.__x__xxxxxxx__x__x___x__, item._x_xxx___xxxxx_xx__x_xx, false);
				WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_x__xx_____x_xxx_xx_ status = _brainDataConnectionManager.__x_x_x__x_xx__x__x_x_x_(brain);
				if (status == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_x__xx_____x_xxx_xx_.UnavailableNoFolderAccess || status == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_x__xx_____x_xxx_xx_.UnavailableNoStoreAccess)
				{
					list.Add(_brainFilePathResolverFactory._xx__x___xx_x_xx_xxx_x__(brain));
				}
			}
			catch (Exception ex)
			{
				____x__x______x_xxx_xxxx._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(Decode("", ""), $"{item._x_xxx___xxxxx_xx__x_xx}", Decode("", "\nùf\u0084Óm"), $"{item.__x__xxxxxxx__x__x___x__}", Decode("", "ÍE\u000B\u00144"), $"{ex}"), Array.Empty<object>()), 365);
			}
		}
		return list;
	}
}
