/*
 * Client-side logic that reads records through a client data connection, checks the status of each
 * stored entry through a data connection manager, and builds sources from pending records.
 * _x_x_x_x__xx__xxx__xx is the main load path: it reloads one record list, replaces the entry
 * list, reads pending items, opens a store for each entry in an accepted status and logs the rest.
 * Later queries such as the pair test and the path listing read whatever that load left in the
 * entry list. Setup runs only when two record kinds are both empty, and its failures become logged
 * messages and a false result.
 */
using CalsaVia.Data;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using SkiaSharp;
using WelreLio._x_x___x_xx_xx_xx______x.___;
using WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_;
using WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x.___x_xx____xxx_xx_x__x;
using WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_;
using WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;
using WelreLio.SkiaCommon;
using System.Text;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio._x_x___x_xx_xx_xx______x.Logic;

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    public partial class __xx_x__xxxx_xxx__xxx__x : IClientLogic
    {
        /// <summary>
        /// Built once in the constructor and never reassigned, because the field is readonly.
        /// </summary>
        private readonly string _xx_x_x_____xxxx_xx__xx_;
        /// <summary>
        /// Resolution is put off until the first access to Value, so the resolver is not asked for
        /// this service while the object is being built; Lazy's default mode runs the factory at
        /// most once, even across threads.
        /// </summary>
        private readonly Lazy<__xx_xx_xx_x_x__xx__xxx> ____xxxx_____x_xxxx_x;

        private readonly _x_xx_xx___xx___xxx____x ___xxxx_xx__xxx_xxx_x_x;
        private readonly IBrainDataConnectionManager _x__x_xx_xxx__x__xx__;
        private readonly _xxx__x_x_xx_x_xx__xxx_x ___x_____x_x___x_x_x___;
        private readonly IBrainFilePathResolverFactory __x_xx_x__xx__x__xx___x_;
        private readonly _x_xx___x_x_xx__xx__x__ __xxxx_xx___x__x_x____xx;
        private readonly IDependencyResolver __x_xxxxx__x_x_x_x__x_x_;
        private readonly WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_.IClientDataConnectionManager __x___x__x_x_x_x__xxxx_x;
        private readonly ICoreBlobStore _xx____x_x____xx;
        private readonly IAllowProProvider ___xx_xx___xx___xx_xx__x;
        private readonly WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_.__x_____xxxx_xxx__x_xxx_ ___x_x____x_xx_xxxx__x_;

        /// <summary>
        /// Null until _x___x______x__x__xx___ first runs; that call then replaces it with a fresh
        /// list each time.
        /// </summary>
        private List<___x_xx_xxxx__x_x_xx_> _xxx__x__xx________x_xxx;
        /// <summary>
        /// Filled only by _x_x_x_x__xx__xxx__xx, which appends one source per pending item that
        /// resolves without throwing.
        /// </summary>
        private readonly List<_xx_xxx_xx_xx__xxxxx___> _______x_xxx___xx_xxxxxx;


        /// <summary>
        /// Starts empty and is replaced as a whole by _x_x_x_x__xx__xxx__xx, not updated in place.
        /// </summary>
        private List<_x______x___xx_x___xxxx_> ___xxxxx_x_xx__x__xx___x = new List<_x______x___xx_x___xxxx_>();
        private readonly object ___xx__xx__x___xxx_xx_xx = new object();
        private readonly Dictionary<Guid, _x___x_x___x_x__x_____xx._____xxx_____x_x_____xx_> _x____xx___xxxxxx____x__ = new Dictionary<Guid, _x___x_x___x_x__x_____xx._____xxx_____x_x_____xx_>();
        private readonly Dictionary<Guid, _x___x_x___x_x__x_____xx.__xxx_x_x__xxx_x___xx___> ___xxx___x_x__x_xxxxxx = new Dictionary<Guid, _x___x_x___x_x__x_____xx.__xxx_x_x__xxx_x___xx___>();
        private readonly Dictionary<Guid, _x___x_x___x_x__x_____xx._xx_x__xxxxxx_x_x__x____> ___x__xxxxxxx__x_x_x___x = new Dictionary<Guid, _x___x_x___x_x__x_____xx._xx_x__xxxxxx_x_x__x____>();

        #region Interface Implementations

        /// <summary>
        /// AsReadOnly wraps the list without copying it, so later additions show through the
        /// returned view.
        /// </summary>
        public IReadOnlyCollection<_xx_xxx_xx_xx__xxxxx___> ______xx___x_x___xxxx_ => _______x_xxx___xx_xxxxxx.AsReadOnly();
        /// <summary>
        /// Yields null rather than an empty collection until the record list has been loaded.
        /// </summary>
        public IReadOnlyCollection<___x_xx_xxxx__x_x_xx_>? __x_x___x___xxxx__xxxxx_ => _xxx__x__xx________x_xxx?.AsReadOnly();
        /// <summary>
        /// The wrapper is bound to the list object that is current at the time of the call, so a
        /// view taken before the list is replaced keeps showing the old list.
        /// </summary>
        public IReadOnlyCollection<_x______x___xx_x___xxxx_> _xxx_x_x__xxx___x_x__xx => ___xxxxx_x_xx__x__xx___x.AsReadOnly();
        #endregion
        public __xx_x__xxxx_xxx__xxx__x(
            _x_xx_xx___xx___xxx____x clientContext
            , IBrainDataConnectionManager brainDataConnectionManager
            , _xxx__x_x_xx_x_xx__xxx_x pathProvider
            , IBrainFilePathResolverFactory filePathResolverFactory
            , _x_xx___x_x_xx__xx__x__ messageService
            , IDependencyResolver dependencyResolver
            , __x____x_xxxxxx_x___xxx_.IClientDataConnectionManager clientDataConnectionManager
            , ICoreBlobStore blobStore
            , IAllowProProvider allowProProvider
            , WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_.__x_____xxxx_xxx__x_xxx_ clientComponent
            )
        {
            ___xxxx_xx__xxx_xxx_x_x = clientContext;
            _x__x_xx_xxx__x__xx__ = brainDataConnectionManager;
            ___x_____x_x___x_x_x___ = pathProvider;
            __x_xx_x__xx__x__xx___x_ = filePathResolverFactory;
            __xxxx_xx___x__x_x____xx = messageService;
            __x_xxxxx__x_x_x_x__x_x_ = dependencyResolver;
            __x___x__x_x_x_x__xxxx_x = clientDataConnectionManager;
            _xx____x_x____xx = blobStore;
            ___xx_xx___xx___xx_xx__x = allowProProvider;
            ___x_x____x_xx_xxxx__x_ = clientComponent;
            // Only the factory is stored here; the dependency resolver is not called until the
            // Lazy's value is first read.
            ____xxxx_____x_xxxx_x = new Lazy<__xx_xx_xx_x_x__xx__xxx>(() =>
            {
                return dependencyResolver._xx____x_x____xx___xxxx_<__xx_xx_xx_x_x__xx__xxx>();
            });
            _______x_xxx___xx_xxxxxx = new List<_xx_xxx_xx_xx__xxxxx___>();


            // Starts from a constant and appends four number and character pairs; the suffix
            // string must therefore have at least four characters.
            StringBuilder builder = new StringBuilder(__xx_x_xxxxx___xx_x__x_x);
            int position = 0;
            string suffix = __xx__xx___xxx__x____("¬i;)ekWTX\u0008x{", "8´ê#");
            // The counter takes the values 69302, 61978, 54654 and 47330; the next step gives
            // 40006, which is not above 42329, so the body runs exactly four times with position 0
            // to 3.
            for (int number = 69302; number > 42329; number -= 7324)
            {
                builder.Append(number.ToString());
                builder.Append(suffix[position]);
                position++;
            }
            _xx_x_x_____xxxx_xx__xx_ = builder.ToString();
        }

        /// <summary>
        /// Returns true when any loaded entry matches both ids, with firstId checked against
        /// _xxx__x_xxx_____xx__xxx and secondId against _xx_x______xx_xxxx_xx, so swapping the
        /// arguments gives a different test. If no entries are loaded, the result is false.
        /// </summary>
        public bool __x__x_xx_x_xxxxxx__xxx(Guid firstId, Guid secondId)
        {
            return _xxx_x_x__xxx___x_x__xx.Any((_x______x___xx_x___xxxx_ entry) =>
            {
                return entry._xxx__x_xxx_____xx__xxx == firstId && entry._xx_x______xx_xxxx_xx == secondId;
            });
        }

        /// <summary>
        /// Adds a record built from the three ids only if no record with the same key already
        /// exists, so a repeated call with ids that give the same key changes nothing.
        /// </summary>
        public void __xx__xx__x__x_xxx__x_x_
            (
            Guid firstId,
            Guid secondId,
            Guid thirdId
            )
        {
            using (__x____x_xxxxxx_x___xxx_._xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_())
            {
                _x_xxx_x_x__xx_x___x__x record = _x_xxx_x_x__xx_x___x__x.__x____x___x__x_xxx_xx(
                    firstId,
                    secondId,
                    thirdId
                    );
                // The lookup uses the key of the record just built, and _x_x__x___xxxxxxxx___xx_
                // is called only after an insert, never for a duplicate.
                if (connection._x_xx___xxx__xxxx___<_x_xxx_x_x__xx_x___x__x>(record._x_x_xx_xxx__xx_xx__x_x) == null)
                {
                    connection.__x_xx_x_x_xxxx_xx_x_x_x<_x_xxx_x_x__xx_x___x__x>(record);
                    connection._x_x__x___xxxxxxxx___xx_();
                }
            }
        }
        /// <summary>
        /// Turns an encoded string back into text, one character at a time, using a seed taken from
        /// the key.
        /// </summary>
        private static string __xx__xx___xxx__x____(string encoded, string key)
        {
            // The sum of the first four key characters is an int and is cut to 16 bits by the cast
            // to char, so only those four characters affect the result.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + i * 7) %
                // 255, so the mask changes with position and always stays in 0 to 254; the output
                // has the same length as the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Returns true as soon as the root has a subdirectory whose name matches the first pattern
        /// and that subdirectory in turn has a child matching the second pattern. A missing root
        /// returns false.
        /// </summary>
        public static bool _x_x__x_xxx_xxxxx_xx_x(string rootPath)
        {
            if (Directory.Exists(rootPath))
            {
                try
                {
                    // Enumeration is lazy, so an access error can arise partway through the loop
                    // as well as at the start, and either case lands in the catch below.
                    foreach (string directory in Directory.EnumerateDirectories(rootPath))
                    {
                        if (___xx_x_xx__xx__xx__.IsMatch(Path.GetFileName(directory)))
                        {
                            foreach (string subDirectory in Directory.EnumerateDirectories(directory))
                            {
                                if (_xx_xxxx____xxxxx___x_xx.IsMatch(Path.GetFileName(subDirectory)))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // When the tree cannot be listed, it instead probes ten fixed names directly
                    // under the root, each a prefix followed by a two-digit index, so index 3
                    // becomes "03". Exceptions other than UnauthorizedAccessException are not
                    // caught here and pass to the caller.
                    for (int index = 0; index < 10; index++)
                    {
                        if (Directory.Exists(Path.Combine(rootPath, string.Concat(__xx__xx___xxx__x____("á", "MÎ|\u001CYÝ\u0018"), $"{index:D2}"))))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Opens its own connection and replaces the record list with everything that connection
        /// returns.
        /// </summary>
        public void _x___x______x__x__xx___()
        {
            using (__x____x_xxxxxx_x___xxx_._xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_())
            {
                _xxx__x__xx________x_xxx = connection.______x_x______x_x_x__<___x_xx_xxxx__x_x_xx_>();
            }
        }
        /// <summary>
        /// Returns true right away unless both record kinds are empty; only in that empty case does
        /// it log and run the setup overload on the same connection.
        /// </summary>
        public bool ______x_xxxxxx_xxxx_xxx_()
        {
            using (__x____x_xxxxxx_x___xxx_._xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_())
            {
                if (connection.______x_x______x_x_x__<___x_xx_xxxx__x_x_xx_>().Count == 0 && connection.______x_x______x_x_x__<_x______x___xx_x___xxxx_>().Count == 0)
                {
                    _x___x_xxxxxx_xx_xxx_xxx._xx_xxx_xxx__x__xx____x(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(__xx__xx___xxx__x____("ý·¾´µ¯\u0092\u0084\u009A\u009C#~~8mC^@T0,p:;\u0011\rS\u001Eàüî¸", "h0ý&n\u008B±"), Array.Empty<object>()), 255);
                    try
                    {
                        // The overload's failures are handled in two ways: its own nested
                        // exception type produces a path-by-path report, and any other exception
                        // is logged in full with only its message shown.
                        ______x_xxxxxx_xxxx_xxx_(connection);
                    }
                    catch (__xx_x__xxxx_xxx__xxx__x._xx_x__x_x_x_xx_x__xx__ folderException)
                    {
                        StringBuilder details = new StringBuilder();
                        string rootPath = ___x_____x_x___x_x_x___.__xx_xxxx_____xx__xxxxxx();
                        int index = 0;
                        string arrowText = _x__x__x_xx_x__x_x.GetText(__xx__xx___xxx__x____("", "®_¸ÅJ«\u000EHz"), 1, false);
                        // Walks the exception's pairs and its target-number list in step by one
                        // index, so the list needs at least as many entries as there are pairs.
                        foreach (Tuple<int, int> pair in folderException._x_x__xxxxx___x_xxxx_x_x)
                        {

                            int targetNumber = folderException.__xxxx_xxx_xxx___x__[index];
                            index++;
                            // For a pair (1, 4) the source path has the segments "01" and "04";
                            // with target number 7, the target path keeps "01" and ends in "07",
                            // and only the second segment changes.
                            string sourcePath = Path.Combine(rootPath, __xx__xx___xxx__x____("\u0081", "\u009CP\u0094S2") + $"{pair.Item1:D2}", __xx__xx___xxx__x____("¤", "") + $"{pair.Item2:D2}");
                            string targetPath = Path.Combine(rootPath, __xx__xx___xxx__x____("ë", "\u001FÚ^fñ") + $"{pair.Item1:D2}", __xx__xx___xxx__x____("ü", "") + $"{targetNumber:D2}");
                            details.Append(sourcePath + __xx__xx___xxx__x____("_", " §\u0096!kf") + arrowText + __xx__xx___xxx__x____("è", "¹l@b") + targetPath + __xx__xx___xxx__x____("ö", "q\u008F\u000Eí«@´é³ô"));
                        }

                        _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(
                            __xx__xx___xxx__x____("ïÆÚ«§\u009B²§¦\u0083\u009D\u009Cn`sc[]OVJ5! 8sD", "ú«ÂDÁF"),
                            $"{details}"
                        ), Array.Empty<object>()), 274);
                        // After logging, the same details text is passed to the message service as
                        // the only format argument, and then the method returns false.
                        __xxxx_xx___x__x_x____xx.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(__xx__xx___xxx__x____("", ""), 0, false), _x__x__x_xx_x__x_x.GetText(__xx__xx___xxx__x____("êÄÏ«¹ü\u009B\u0092\u0086\u0087\u009B·arQvNAB\\_79", "Ð'¹ýê\u00AD\u0016\té"), new string[]
                        {
                             details.ToString()
                        }));

                        return false;
                    }
                    catch (Exception ex)
                    {

                        // The full exception text, stack trace included, goes to the log, while
                        // the message shown through the message service carries only ex.Message.
                        _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(
                        __xx__xx___xxx__x____("Tr\u0003OI[Z69=4\u000CI\u0007\u0016\r¥ïòïÆÀÛ\u0096Ê¬¢¾¼À\u0093\u009C\u008C\u0095jl2mO\u0007\\PO7%#=\u007F\u000B\u0008\0\u001A¢íñãÿ\u008B\u008C", ""),
                        $"{ex}"
                        ), Array.Empty<object>()), 282);
                        __xxxx_xx___x__x_x____xx.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(__xx__xx___xxx__x____("", ""), 0, false), _x__x__x_xx_x__x_x.GetText(__xx__xx___xxx__x____("ü²µ¡§ò¦\u0098\u0083\u0097rS|luMMeWm#> 4\u0010\u000C=\u0012\näÈòîÀ", "Ú´r·ïp£F\"\u0099\u009EðÄ\u0088\n;"), new string[]
                        {
                            ex.Message
                        }));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Order matters: the record list is reloaded and the entry list replaced while the
        /// connection is open, and the later work runs after that connection has been disposed.
        /// </summary>
        public void _x_x_x_x__xx__xxx__xx()
        {

            List<___x_x_x_xxxx__x_x____x> pendingItems;
            using (__x____x_xxxxxx_x___xxx_._xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_())
            {
                // This call opens a second connection of its own while the outer one is still
                // open.
                _x___x______x__x__xx___();
                ___xxxxx_x_xx__x__xx___x = __x__xx_xxxx_xx_xxx_x(connection);
                pendingItems = connection.______x_x______x_x_x__<___x_x_x_xxxx__x_x____x>();
            }
            // Runs after the using block, so the connection is already closed.
            _____x_x___xx___x__xxxx_();

            // A failure on one entry is logged and the loop moves on, so one bad entry does not
            // stop the others.
            foreach (var item in ___xxxxx_x_xx__x__xx___x)
            {
                try
                {
                    // The id that the pair test compares against secondId is passed first here.
                    _xx_xxx_xx_xx__xxxxx___ source = _xxxxx__x____xxx_xx___(item._xx_x______xx_xxxx_xx, item._xxx__x_xxx_____xx__xxx, false);
                    __x_xxxxxx_xxxx___x___._x_xx_x_x_x_xx_xx____x status = _x__x_xx_xxx__x__xx__._x_x___xxxxx_x_x__x__xx_(source);
                    // For either accepted status a store is opened and released at once; continue
                    // then skips the warning, so only entries in any other status are logged.
                    if (status == __x_xxxxxx_xxxx___x___._x_xx_x_x_x_xx_xx____x.______xx___x_x___xxxx_ || status == __x_xxxxxx_xxxx___x___._x_xx_x_x_x_xx_xx____x._______x_xxx___xx_xxxxxx)
                    {
                        using (__x__xx___x_xx__x_x_x_x store = _x__x_xx_xxx__x__xx__.__x_xx__x__xxx_xxxxxx_x_(source))
                        {
                            store._x_x_x_xx_xx_x__x___x__();
                        }
                        continue;
                    }

                    _x___x_xxxxxx_xx_xxx_xxx._xx_x___xx__xxx____x(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(new string[]
                   {
                                __xx__xx___xxx__x____("ü²ÕÆãç¼ÇÅÀÄÅÇÈÀ¼¿þþÍÉ(&\u001E\u001Fø\u007FHùþåêè", "ÉNE>\u0096²³[e+[n\u0081"),
                                $"{item._xxx__x_xxx_____xx__xxx}",
                                __xx__xx___xxx__x____("¨éùï\u0084ÞÁÜ²ç", "õç¿²ï"),
                                $"{item._xx_x______xx_xxxx_xx}",
                                __xx__xx___xxx__x____("Æð¦æð", ""),
                                $"{status}",
                                __xx__xx___xxx__x____("\u0087", "s\u009E(oú")
                   }), Array.Empty<object>()), 326);
                }
                catch (Exception ex)
                {
                    _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(new string[]
                   {
                                __xx__xx___xxx__x____("ë§ëõïæôØÖÌÍëýýÚ×æ¿âè·", ""),
                                $"{item._xxx__x_xxx_____xx__xxx}",
                                __xx__xx___xxx__x____("¶à÷Ø»", "zÏ(D§©ÆLÁ\u009D"),
                                $"{item._xx_x______xx_xxxx_xx}",
                                __xx__xx___xxx__x____("\u00A0µÙÛÉÔÈË¯¢ºáÂ", "Õ©\u0094zc\u0094¢"),
                                $"{ex}"
                   }), Array.Empty<object>()), 331);
                }

            }


            // Items are added to the existing source list, which nothing here clears first, so
            // calling this method again appends another set.
            foreach (var item in pendingItems)
            {
                try
                {
                    _xx_xxx_xx_xx__xxxxx___ source = _xxxxx__x____xxx_xx___(item._x_xxxxx_x___xx_x_xxx__, item.____xx_xx__x_xxxxxxx_xx_, false);
                    _______x_xxx___xx_xxxxxx.Add(source);
                }
                catch (Exception ex)
                {
                    // An item whose source cannot be resolved is logged with its exception and
                    // left out of the list.
                    _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(__xx__xx___xxx__x____("", ""), new object[] { ex }), 340);
                }
            }
        }

        /// <summary>
        /// Reads the entry list as the last load left it, so before any load, or with no entries,
        /// it returns an empty list.
        /// </summary>
        public List<string> _xx___xxxxx_x_x__xxxx_()
        {
            var paths = new List<string>();
            foreach (_x______x___xx_x___xxxx_ item in ___xxxxx_x_xx__x__xx___x)
            {
                try
                {
                    _xx_xxx_xx_xx__xxxxx___ source = _xxxxx__x____xxx_xx___(item._xx_x______xx_xxxx_xx, item._xxx__x_xxx_____xx__xxx, false);
                    __x_xxxxxx_xxxx___x___._x_xx_x_x_x_xx_xx____x status = _x__x_xx_xxx__x__xx__._x_x___xxxxx_x_x__x__xx_(source);
                    // The second accepted status differs from the one checked during loading, so
                    // the set of entries included here is not the same as the set whose stores are
                    // opened there.
                    if (status == __x_xxxxxx_xxxx___x___._x_xx_x_x_x_xx_xx____x.______xx___x_x___xxxx_ || status == __x_xxxxxx_xxxx___x___._x_xx_x_x_x_xx_xx____x._x_xxxxx_x___xx_x_xxx__)
                    {
                        // The path is resolved by the path resolver factory from the same source
                        // object that was used for the status check.
                        paths.Add(__x_xx_x__xx__x__xx___x_.__x_x__x__xx_xx_xx_xxx_x(source));
                    }
                }
                catch (Exception ex)
                {
                    // A failure for one entry leaves it out of the result; it is logged with both
                    // ids and the exception text.
                    _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(new string[]
                    {
                        __xx__xx___xxx__x____("Íª¬«±°ª«¨¥©¸¶\n\u000E>\r~úìÑýæ^ÌÈÏÖÐÛ\u0007\u0003\u0008%/", "Z^]Ë_G\"ÂG"),
                        $"{item._xxx__x_xxx_____xx__xxx}",
                        __xx__xx___xxx__x____("%m}~\u0001]\\SOd", "/.0ñóõö÷ö,/$°²³´°º¶/ - !"),
                        $"{item._xx_x______xx_xxxx_xx}",
                        __xx__xx___xxx__x____("iéýÏÈÊ¹\f\nûßðáêñÌÒÌ¿ÔÈØÍÖÂÀ³·¶³¼º®´´°´", "0E3§\u009Fó#l\u007FOh"),
                        $"{ex}"
                    }), Array.Empty<object>()), 365);
                }
            }
            return paths;
        }
    }
}
