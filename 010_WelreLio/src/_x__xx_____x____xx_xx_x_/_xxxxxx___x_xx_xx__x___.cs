/*
 * Keeps a client-side view of brain records, bucket entries and blob-file rows read from the
 * client data connection, and checks, prepares and reports on those brains. The load method fills
 * both record lists from the database before acting on them: each bucket entry is turned into a
 * brain object and may be started through the brain connection manager, and each stored entity is
 * converted and added to the collection exposed by the first property. The readiness check runs a
 * setup step only when the client database holds no rows of either record type, and reports any
 * failure to the log and the log-file logic. Text shown to users or logs is passed through the
 * private XOR helper before use.
 */
using System.Text;
using WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x;
using WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_;
using WelreLio._x__xx_____x____xx_xx_x_._xx_xx__xx____x_xxxxx_xx;
using WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_;
using WelreLio._x__xx_____x____xx_xx_x_.__x__x___xxxxxx__xx_xxxx;
using WelreLio._xxxxx_xxxx__x_xx____x;

namespace WelreLio._x__xx_____x____xx_xx_x_
{
    public partial class _xxxxxx___x_xx_xx__x___ : IClientLogic
    {
        /// <summary>
        /// Read-only wrapper over the list filled by the load method; it reflects later additions
        /// because it wraps the live list.
        /// </summary>
        public IReadOnlyCollection<______x_x___xx______xx> __x______x_xx__x__xxx_ => _xx_____x_x_x_x_x___x__.AsReadOnly();

        /// <summary>
        /// Uses ?. so this returns null until ___x_x_x_xx_xxxx__xx___ has assigned the backing
        /// list.
        /// </summary>
        public IReadOnlyCollection<__x__xxx__xxx_x___xxxxx_> ___x__xx_x___xx__xx_x___ => __xx_x_xx____xx___x___xx?.AsReadOnly();

        /// <summary>
        /// Backing list for the membership check and the path query; the load method replaces it
        /// with a fresh list.
        /// </summary>
        public IReadOnlyCollection<___xx_x__xx__x__xxx___x_> ___xx_xxx_xxxx_x___x__x => _xxxxxxx_xx_x_x___x___xx.AsReadOnly();

        private List<___xx_x__xx__x__xxx___x_> _xxxxxxx_xx_x_x___x___xx = new List<___xx_x__xx__x__xxx___x_>();

        /// <summary>
        /// Stays null until ___x_x_x_xx_xxxx__xx___ reads all rows of this type from the database.
        /// </summary>
        private List<__x__xxx__xxx_x___xxxxx_> __xx_x_xx____xx___x___xx;

        private readonly List<______x_x___xx______xx> _xx_____x_x_x_x_x___x__;

        private readonly Dictionary<Guid, __xx___xx_x__x______xxxx> _xx_xx_____xxx_x_xxxxx_x = new Dictionary<Guid, __xx___xx_x__x______xxxx>();

        private readonly Dictionary<Guid, ___xx_x_________x_x__> _xxx__xxxx_x_xxxx___xx__ = new Dictionary<Guid, ___xx_x_________x_x__>();

        private readonly Dictionary<Guid, _xxxxx___x_x____x___x___> _xx_x_x____xxx___x_x_xxx = new Dictionary<Guid, _xxxxx___x_x____x___x___>();

        private readonly object _x_xx___x___x__x_x_xxx_x = new object();

        private readonly string _x___xxx_x_x___xx__xx_;

        /// <summary>
        /// Resolved from the dependency resolver on first access to Value, not during construction.
        /// </summary>
        private readonly Lazy<_xxxxx_xxxx__x_xx____x._______xx____xx__xxx_x._xx_x__xxxxx__x___x_xxxx> _xxxxxxxxx___xxxxx_xx___;

        private readonly __x_x__x_xx_xx_x_xxxx_x_ _x_x_xx_x________x_x_xx;

        private readonly IBrainDataConnectionManager _x__x_x_x_xx________x_x_;

        private readonly __xx_x_x___x_xx_x_x_x_x ___xx___xx______xx_xxxx;

        private readonly IBrainFilePathResolverFactory _xx___x_x____x__x____xxx;

        private readonly _x_xx__xx_xxx_xxx__xx_ _xx__x_xx__xx___xx_xx__;

        private readonly IDependencyResolver ___x____xx_x__x_xxx__;

        private readonly IClientDataConnectionManager __x__xx_____xx_x_x_xxx__;

        private readonly ICoreBlobStore ________x___xx___xx__x__;

        private readonly IAllowProProvider __x_x__xxx__xx__________;

        private readonly _xx_xx__xx____x_xxxxx_xx.__x__xxxx_xxxxx_x_x__x_ ___xxx_x____x_xx_x_____;

        public _xxxxxx___x_xx_xx__x___(__x_x__x_xx_xx_x_xxxx_x_ context, IBrainDataConnectionManager brainDataConnectionManager, __xx_x_x___x_xx_x_x_x_x pathProvider, IBrainFilePathResolverFactory filePathResolverFactory, _x_xx__xx_xxx_xxx__xx_ logFileLogic, IDependencyResolver dependencyResolver, IClientDataConnectionManager clientDataConnectionManager, ICoreBlobStore coreBlobStore, IAllowProProvider allowProProvider, _xx_xx__xx____x_xxxxx_xx.__x__xxxx_xxxxx_x_x__x_ clientOptions)
        {
            _x_x_xx_x________x_x_xx = context;
            _x__x_x_x_xx________x_x_ = brainDataConnectionManager;
            ___xx___xx______xx_xxxx = pathProvider;
            _xx___x_x____x__x____xxx = filePathResolverFactory;
            _xx__x_xx__xx___xx_xx__ = logFileLogic;
            ___x____xx_x__x_xxx__ = dependencyResolver;
            __x__xx_____xx_x_x_xxx__ = clientDataConnectionManager;
            ________x___xx___xx__x__ = coreBlobStore;
            __x_x__xxx__xx__________ = allowProProvider;
            ___xxx_x____x_xx_x_____ = clientOptions;

            // The lambda captures the constructor's resolver, so nothing is resolved until the
            // Lazy is first read.
            this._xxxxxxxxx___xxxxx_xx___ = new Lazy<_xxxxx_xxxx__x_xx____x._______xx____xx__xxx_x._xx_x__xxxxx__x___x_xxxx>(() => dependencyResolver.___xxxx_xxx____xxx_xx<_xxxxx_xxxx__x_xx____x._______xx____xx__xxx_x._xx_x__xxxxx__x___x_xxxx>());

            this._xx_____x_x_x_x_x___x__ = new List<______x_x___xx______xx>() { };

            // The StringBuilder starts with the contents of ____xx_xxxx____x_x__xx_, and the loop
            // below appends to it.
            var secret = new StringBuilder(____xx_xxxx____x_x__xx_);
            int i = 0;
            var symbols = ___x_xx_xx_x_xxxxxxxx_x_("", "");

            // The loop runs four times, with j = 69302, 61978, 54654 and 47330; the next value,
            // 40006, fails the test. Each pass appends the number and then the character of
            // symbols at the same index, so symbols must hold at least four characters.
            for (int j = 69302; j > 42329; j -= 7324)
            {
                secret.Append(j.ToString());
                secret.Append(symbols[i]);
                i++;
            }

            this._x___xxx_x_x___xx__xx_ = secret.ToString();
        }

        /// <summary>
        /// True when any loaded bucket entry has this brain id and bucket id; before the load
        /// method has run, the list is empty and this returns false.
        /// </summary>
        public bool __xxxxx_x______xx_xx__x_(Guid brainId, Guid bucketId)
        {
            return ___xx_xxx_xxxx_x___x__x.Any(_ => _._x_x_x___xx__x___xxx__ == brainId && _.__xx_xx_xx____xx_x_xx_xx == bucketId);
        }

        /// <summary>
        /// Reverses a simple XOR encoding. The first four characters of key are summed into one
        /// value, and each character at index i is XORed with (sum + 7 * i) % 255, because % binds
        /// tighter than ^. For example, if the sum were 400, index 0 uses the mask 145 and index 1
        /// uses the mask 152. The same call encodes and decodes, since XOR undoes itself.
        /// </summary>
        private static string ___x_xx_xx_x_xxxxxxxx_x_(string text, string key)
        {
            var code = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char)(chars[i] ^ (code + (i * 7)) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Adds the blob-file row built from the three ids only if no row with its key exists yet,
        /// so repeated calls with the same ids leave a single row.
        /// </summary>
        public void ___xxxxx____xxx__xxxx___(Guid firstId, Guid secondId, Guid thirdId)
        {
            using var _ = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____();
            var blobFile = _x__x_xxx___xx__xx_._x_xx_xxx__xxxxx__x_xxx(firstId, secondId, thirdId);
            if (_._x_x___x_x_x_x__xxxxxxx_<_x__x_xxx___xx__xx_>(blobFile.___x_x__xxxx_xxx_xxxxx__) is null)
            {
                // The insert and the call after it run on the same connection, which is disposed
                // when the method returns.
                _.__xx_x___x__x_xx___xx___(blobFile);
                _.__xxx_xxx_x_xx__xx_();
            }
        }

        /// <summary>
        /// True when the directory has a subfolder whose name matches the first pattern and that
        /// subfolder has a child whose name matches the second pattern. Returns false when the
        /// directory does not exist or nothing matches.
        /// </summary>
        public static bool _xxx_x_xx_xx_xx____xxx_(string directory)
        {
            if (Directory.Exists(directory))
            {
                try
                {
                    foreach (var dir in Directory.EnumerateDirectories(directory))
                    {
                        if (__x__x___xxx___xxxx_xx_x.IsMatch(Path.GetFileName(dir)))
                        {
                            foreach (var subDir in Directory.EnumerateDirectories(dir))
                            {
                                if (_x__xx____x__x___xxxx_x_.IsMatch(Path.GetFileName(subDir)))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (System.UnauthorizedAccessException)
                {
                    // If enumeration is denied, falls back to probing ten fixed names made from a
                    // decoded prefix plus a two-digit index, 00 through 09, and returns true on
                    // the first one that exists.
                    for (int i = 0; i < 10; i++)
                    {
                        var path = Path.Combine(directory, $"{___x_xx_xx_x_xxxxxxxx_x_("¡", "")}{i:D2}");

                        if (Directory.Exists(path))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces the backing list of the second property with every row of that type; the
        /// connection is disposed before the method returns.
        /// </summary>
        public void ___x_x_x_xx_xxxx__xx___()
        {
            using var db = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____();
            __xx_x_xx____xx___x___xx = db._xxx__x__xxx__xx_xx_x_<__x__xxx__xxx_x___xxxxx_>();
        }

        /// <summary>
        /// Runs the setup overload only when both tables are empty and returns true if it succeeds.
        /// It also returns true without doing anything when either table has rows, so false means
        /// only that setup was attempted and failed.
        /// </summary>
        public bool _xx___xxxxx__xx_x_x_xx_x()
        {
            using var db = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____();
            if (db._xxx__x__xxx__xx_xx_x_<__x__xxx__xxx_x___xxxxx_>().Count == 0 && db._xxx__x__xxx__xx_xx_x_<___xx_x__xx__x__xxx___x_>().Count == 0)
            {
                __xx_x_xx__x___x__x_x___._xx_x_x_xxxx_x_x__x__xxx(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("]W^TUO2$:<B\u001D\u001FW\u000CàÿçõÓÍ\u008FÛØ°ªò½\u0081\u0093\u008FÛ", "Óà\u008EØÃ¬y\u009CV"), Array.Empty<object>()), 0xFF);

                try
                {
                    _xx___xxxxx__xx_x_x_xx_x(db);
                    return true;
                }
                catch (_xxx_xxx_xxxxxxx_xxx_x_ ex)
                {
                    // Builds one report line per failed item. The exception's tuple collection and
                    // its parallel value list are walked together by index, so both must have the
                    // same length.
                    var sb = new StringBuilder();
                    var d = ___xx___xx______xx_xxxx._x_______xx__xx__xx___x_();
                    var i = 0;
                    var button = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(___x_xx_xx_x_xxxxxxxx_x_("òÌ·£¡ô£\u009A\u008E\u009F\u0093NijYNFIZT'?!", "v\u0006]ÝÍ\u0001¨(ÃO"), 1, false);

                    foreach (var t in ex._xxxxx___x_xx___x)
                    {
                        var pVal = ex.___x_x_xxx_x__x__x_xx__[i];
                        i++;
                        // Both paths sit under the directory from the path provider; the current
                        // path uses the tuple's second value, and the alternative path uses the
                        // parallel value as its two-digit folder number.
                        var cur = Path.Combine(d, $"{___x_xx_xx_x_xxxxxxxx_x_(".", "")}{t.Item1:D2}", $"{___x_xx_xx_x_xxxxxxxx_x_("\u008A", "3D\u0007JÛ")}{t.Item2:D2}");
                        var altPRJ = Path.Combine(d, $"{___x_xx_xx_x_xxxxxxxx_x_("\u0006", "EDPy\u00A0,")}{t.Item1:D2}", $"{___x_xx_xx_x_xxxxxxxx_x_(" ", "û[à*\u0011<")}{pVal:D2}");

                        sb.Append(cur + ___x_xx_xx_x_xxxxxxxx_x_("7", "J`-?\u007F2û,¬øåÜhÞ³") + button + ___x_xx_xx_x_xxxxxxxx_x_("å", "") + altPRJ + ___x_xx_xx_x_xxxxxxxx_x_("K", ""));
                    }

                    __xx_x_xx__x___x__x_x___._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(string.Concat(___x_xx_xx_x_xxxxxxxx_x_("ÔÿËÂÜÎá¡¡¿©\u008D\u008A\u009E\u0090{m/toEB\\\u0019", "ýA}¢="), $"{sb}"), Array.Empty<object>()), 0x112);
                    // The same report goes both to the log and to the log-file logic, and false is
                    // returned so the caller can stop.
                    _xx__x_xx__xx___xx_xx__._xxxxxxxx__x_x_x_x___x_x(_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(___x_xx_xx_x_xxxxxxxx_x_("", ""), 0, false), _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(___x_xx_xx_x_xxxxxxxx_x_("", "øî¹]ã>À"), sb.ToString()));
                    return false;
                }
                catch (Exception ex)
                {
                    __xx_x_xx__x___x__x_x___._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(string.Concat(___x_xx_xx_x_xxxxxxxx_x_("¢\u0084Ñ\u009DxdkehJE_\u0018H'>t8\u0003\u001C\u0017\u001F\n¥ûûóÍÍ\u008FÂÏ½¢¼¾À\u0093\u0081Õ\u008EaxfvRB\u000EXY7+q<>\u0012\u000CZ[", "\u0004\u0089yÜ\\0Ó"), $"{ex}"), Array.Empty<object>()), 0x11A);
                    _xx__x_xx__xx___xx_xx__._xxxxxxxx__x_x_x_x___x_x(_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(___x_xx_xx_x_xxxxxxxx_x_("", "\u0016ÜnâQ"), 0, false), _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(___x_xx_xx_x_xxxxxxxx_x_("Dz}yo\nn@K/5\u001A'%\n\u0004\u0016,\u0010ÔèçïÍÛÕúÛ±\u00AD\u0097»\u0095\u0089", "Î\u00075õC«1;ë"), ex.Message));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The database is read inside the using block and the connection is closed before the
        /// unshown step _xx__xx___xx______xxxxxx and the per-brain work run.
        /// </summary>
        public void _xxxxxx_x__xxx__xx__xxx()
        {
            List<____xx_x___xx_____xx_x_> entities;

            using (var db = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____())
            {
                // Reloads the second list on every load, alongside the bucket entries read just
                // below.
                ___x_x_x_xx_xxxx__xx___();
                _xxxxxxx_xx_x_x___x___xx = _xx___x__________xxxx_x(db);
                entities = db._xxx__x__xxx__xx_xx_x_<____xx_x___xx_____xx_x_>();
            }

            _xx__xx___xx______xxxxxx();

            // Each bucket entry is processed on its own: a failure is logged and the loop goes on
            // to the next entry.
            foreach (var remoteBrain in _xxxxxxx_xx_x_x___x___xx)
            {
                try
                {
                    var brain = ____xxx____xxx____xx__(remoteBrain.__xx_xx_xx____xx_x_xx_xx, remoteBrain._x_x_x___xx__x___xxx__, false);
                    var status = _x__x_x_x_xx________x_x_._xx_x_xxx___xx_xxxxxxx_(brain);
                    // Only the two listed statuses cause the brain to be opened and the method on
                    // the opened object to be called; the object is disposed at the end of the
                    // block. Any other status is logged with the brain id, bucket id and status.
                    if (status == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____xxxxxxxxx_x__xx_xxxx.______x_x_xxx_x_xx_ || status == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____xxxxxxxxx_x__xx_xxxx.___xx_xx____x_xx____xx____)
                    {
                        using var ssep = _x__x_x_x_xx________x_x_._x__xxx_xxxxx__xxxxx__x(brain);
                        ssep._x__xxxx_x____x_________();
                    }
                    else
                    {
                        __xx_x_xx__x___x__x_x___.___x__xx___xxxxxxx_x____(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(string.Concat(___x_xx_xx_x_xxxxxxxx_x_("ÔÿËÂÜÎá¡¡¿©\u008D\u008A\u009E\u0090{m/toEB\\\u0019", "S§Ä×NÊßVÙ\u0012+"), $"{remoteBrain._x_x_x___xx__x___xxx__}", ___x_xx_xx_x_xxxxxxxx_x_("", "3!ã\tÒ¥ª"), $"{remoteBrain.__xx_xx_xx____xx_x_xx_xx}", ___x_xx_xx_x_xxxxxxxx_x_("qF)\u0015\u000Fãëñäû\u0085ßÇÛµ\u00ADõö", "ï\u000B04q\u00863"), $"{status}", ___x_xx_xx_x_xxxxxxxx_x_("B", "")), Array.Empty<object>()), 0x146);
                    }
                }
                catch (Exception ex)
                {
                    __xx_x_xx__x___x__x_x___._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(string.Concat(___x_xx_xx_x_xxxxxxxx_x_("| !#39D\u001F\u001DYééçáõÂÆØÂÚæ¯¦º\u008B\u0087Ð", ")¢I%q§ RÉG"), $"{remoteBrain._x_x_x___xx__x___xxx__}", ___x_xx_xx_x_xxxxxxxx_x_("", "E\u008Bø}"), $"{remoteBrain.__xx_xx_xx____xx_x_xx_xx}", ___x_xx_xx_x_xxxxxxxx_x_("", "nõ<\u0088\u001BKÖàº"), $"{ex}"), Array.Empty<object>()), 0x14B);
                }
            }

            // Converted entities are added to the list behind the first property without clearing
            // it first, so each load adds to what earlier loads put there.
            foreach (var brain in entities)
            {
                try
                {
                    var remote = ____xxx____xxx____xx__(brain._x____xx__x____xx__xxx_x, brain._x_xx__xx___xxxxx_____, false);
                    _xx_____x_x_x_x_x___x__.Add(remote);
                }
                catch (Exception ex)
                {
                    __xx_x_xx__x___x__x_x___._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("û¥¢¾¼\u0084Ç\u009A\u009AÜcnf9ADMPO0\t>6+\u0003\u0015\0[äæâ·ü×ÍÚÔ\u0080½»¹\u008E\u009D\u0085\u0091Ùe}j6iK\u000BWA#\">!5\u000C\u0004KX\u0004¶ð", "ÀÍÚTi\u009E"), new object[] { ex }), 0x154);
                }
            }
        }

        /// <summary>
        /// Returns a resolved path for each loaded bucket entry whose brain status is one of the
        /// two listed values. Entries that throw are logged and left out, so the result can be
        /// shorter than the list, or empty.
        /// </summary>
        public List<string> __x_xx__xxxx_xx__x_x_x_()
        {
            var result = new List<string>();
            foreach (var entry in _xxxxxxx_xx_x_x___x___xx)
            {
                try
                {
                    var remote = ____xxx____xxx____xx__(entry.__xx_xx_xx____xx_x_xx_xx, entry._x_x_x___xx__x___xxx__, false);
                    var status = _x__x_x_x_xx________x_x_._xx_x_xxx___xx_xxxxxxx_(remote);

                    if (status is _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____xxxxxxxxx_x__xx_xxxx._xxxxxxxx__x___xxx_xx__xxx or _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____xxxxxxxxx_x__xx_xxxx.___xx_xx____x_xx____xx____)
                    {
                        // The path comes from the file-path resolver factory for the brain object
                        // built from the entry.
                        result.Add(_xx___x_x____x__x____xxx._x_xxxx__x_xxx_x____xx(remote));
                    }
                }
                catch (Exception ex)
                {
                    __xx_x_xx__x___x__x_x___._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(string.Concat(___x_xx_xx_x_xxxxxxxx_x_("`L]W'-p#1E\u001A\u0012\u0016èìîâø\u0084ÉÀØ©©î±½\u0097\u008BÑ\u009Eou.wnBC_\u0018", "fäÍ\r6Ê\u001An[FË"), $"{entry._x_x_x___xx__x___xxx__}", ___x_xx_xx_x_xxxxxxxx_x_("", "h\u0002Ç\u0018¢6VL$Äìd"), $"{entry.__xx_xx_xx____xx_x_xx_xx}", ___x_xx_xx_x_xxxxxxxx_x_("4\u0001mWUX4?;6\u000E]N", ""), $"{ex}"), Array.Empty<object>()), 0x16D);
                }
            }

            return result;
        }
    }
}
