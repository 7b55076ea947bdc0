/*
 * Loads file-node records from the client database and checks each one against the brain data
 * connection manager. Matching or unregistered nodes get a handler opened, and ambiguous or
 * unregistered nodes are turned into resolved paths. State lives in lists that start empty or
 * null, so lookups only give results after the load methods have run. When both client record sets
 * are empty, __xx_x___xxxxxx_x_x_xx_x runs its context-taking overload and reports any failure
 * through the sync lifecycle manager. Strings for logs, folder names and text keys are built at
 * run time by the private XOR helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__;
using WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx;
using WelreLio._x_xx__xx_____xxx___x__x._x_x____xxx_x_xxx___xxx_;
using WelreLio.__xxx_x__xxx_x____x_x___.____xx_____x_xxxx_xxxxx;
using WelreLio.__xxx_x__xxx_x____x_x___._x_xx__x___x__x_x___x_x_;
using WelreLio.__xxx_x__xxx_x____x_x___._xxx_xx_______xxx__xx__;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;

namespace WelreLio.__xxx_x__xxx_x____x_x___
{
    public partial class _x_xxx__xxxx_xx_xxxx : IClientLogic
    {
        /// <summary>
        /// Set once in the constructor: the static prefix followed by four number-and-character
        /// pairs.
        /// </summary>
        private readonly string ___x__x_xx_x_____x_xxxx;
        /// <summary>
        /// The resolver call is deferred until the first read of Value, so construction never
        /// resolves this dependency.
        /// </summary>
        private readonly Lazy<_____x_xx_xxx_xxxx_x_x_> _x_x___x___xx_x_x_x___;
        private readonly ____xx_x_xxx_xx____x_xxx _x_xx______x___xx_xx;
        private readonly IBrainDataConnectionManager _x__x_x__x____x_x__x__x_;
        private readonly __xx____xxxx___xxxx_x__x _____xx_x__xxxxxx_x_xx_x;
        private readonly IBrainFilePathResolverFactory _x______xxx___xxxx_x__x;
        private readonly _x__x___xxx____xxx_xx_x_ __xxx_xxxxx_x__x__x__x_x;
        private readonly IDependencyResolver _xx_x_x__x_xx_x_x__x_xx;
        private readonly IClientDataConnectionManager _xx_xxx_xxx___x___x___x_;
        private readonly ICoreBlobStore ___xx_x__x_xxxx_xx__xx;
        private readonly IAllowProProvider _x__x___xx__x______;
        private readonly _xxx_xxx_xx____xx___xx_x _x_xxx_x_x_xxxx_xx___x__;
        /// <summary>
        /// Stays null until _xx__x_x__x__xx_x_______ runs, which is why the property exposing it is
        /// nullable.
        /// </summary>
        private List<____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_> _x_xx_xxxx__x_xxxx;
        /// <summary>
        /// Filled by _x_x_xx_xxxx__x__x_x___x with one box per older client file node whose box
        /// could be built; failed nodes are only logged.
        /// </summary>
        private readonly List<________x__xxx_x____x_> ___x_xx___________xxx__;

        public IReadOnlyCollection<________x__xxx_x____x_> _x__x_xx___x__xxxx__x_ =>
            ___x_xx___________xxx__.AsReadOnly();

        public IReadOnlyCollection<____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_>? _x___xx__xxx_xxx__xxx___ =>
            _x_xx_xxxx__x_xxxx?.AsReadOnly();

        public IReadOnlyCollection<____xx_____x_xxxx_xxxxx._xx_x__xx_x__xxx__xxxx_> ___x_xxx__xxxxxxxxx___x =>
            _xx___xxxxx_xxx__xxx_x_.AsReadOnly();

        /// <summary>
        /// Starts empty rather than null, so __________xxxxxx___x_x_ and _x_x_xxxx_____xxxx_x
        /// return false or an empty list before the first load instead of throwing.
        /// </summary>
        private List<____xx_____x_xxxx_xxxxx._xx_x__xx_x__xxx__xxxx_> _xx___xxxxx_xxx__xxx_x_ = new();
        private readonly object _x_x__xxxx____xx__xxxx_ = new();
        private readonly Dictionary<Guid, _x_xx__x___x__x_x___x_x_._x_x__x_xx___xxx_x___xxx> __xxx_xxx_x__xxx_x_xx__x = new();
        private readonly Dictionary<Guid, _x_xx__x___x__x_x___x_x_._x_x__xx_xx_xxx_x_x_x_> __x_xxxx_xxx_xx_x_x__x__ = new();
        private readonly Dictionary<Guid, _x_xx__x___x__x_x___x_x_.__x_____xxxx_xxxxxx_x___> _x__x____x_x__xx___xxx_ = new();

        public _x_xxx__xxxx_xx_xxxx(
            ____xx_x_xxx_xx____x_xxx driveService,
            IBrainDataConnectionManager brainDbManager,
            __xx____xxxx___xxxx_x__x clientDb,
            IBrainFilePathResolverFactory pathResolverFactory,
            _x__x___xxx____xxx_xx_x_ brainSyncLifecycleManager,
            IDependencyResolver resolver,
            _xxx_xx_______xxx__xx__.IClientDataConnectionManager clientDataConnectionManager,
            ICoreBlobStore coreBlobStore,
            IAllowProProvider allowProProvider,
            _xxx_xxx_xx____xx___xx_x fileService)
        {
            _x_xx______x___xx_xx = driveService;
            _x__x_x__x____x_x__x__x_ = brainDbManager;
            _____xx_x__xxxxxx_x_xx_x = clientDb;
            _x______xxx___xxxx_x__x = pathResolverFactory;
            __xxx_xxxxx_x__x__x__x_x = brainSyncLifecycleManager;
            _xx_x_x__x_xx_x_x__x_xx = resolver;
            _xx_xxx_xxx___x___x___x_ = clientDataConnectionManager;
            ___xx_x__x_xxxx_xx__xx = coreBlobStore;
            _x__x___xx__x______ = allowProProvider;
            _x_xxx_x_x_xxxx_xx___x__ = fileService;
            _x_x___x___xx_x_x_x___ = new Lazy<_____x_xx_xxx_xxxx_x_x_>(() =>
                resolver._xx__xxx____x__x___x_x<_____x_xx_xxx_xxxx_x_x_>());
            ___x_xx___________xxx__ = new List<________x__xxx_x____x_>();

            // The loop runs for i = 69302, 61978, 54654 and 47330, and stops before 40006 because
            // 40006 is not above 42329. That gives four numbers, each followed by keyPart[0] to
            // keyPart[3]. keyPart has as many characters as its seven-character encoded input, so
            // the indexes stay in range.
            System.Text.StringBuilder builder = new(___x_xx___xx_____x_xxx_x);
            int index = 0;
            string keyPart = __x_xxxxx_xx_xxxxx____x("¨*[\u0013eï\u0093n", "÷i\u0012§E\u0005á\u008DÃ±");
            for (int i = 69302; i > 42329; i -= 7324)
            {
                builder.Append(i);
                builder.Append(keyPart[index]);
                index++;
            }
            ___x__x_xx_x_____x_xxxx = builder.ToString();
        }

        /// <summary>
        /// True when any loaded file node has the first argument in _x_xxx__x_x__xx_x_x___x and the
        /// second in _xx___x_xx_x___x___x_x__; the argument order matters.
        /// </summary>
        public bool __________xxxxxx___x_x_(Guid __x_x___x__x__x____xx_, Guid ___x_x____x______x_x____) =>
            ___x_xxx__xxxxxxxxx___x.Any(node =>
                node._x_xxx__x_x__xx_x_x___x == __x_x___x__x__x____xx_ &&
                node._xx___x_xx_x___x___x_x__ == ___x_x____x______x_x____);

        /// <summary>
        /// Builds the entry from the three ids and inserts it only when a lookup by its key finds
        /// nothing. Repeated calls with the same ids therefore add one row. The using declaration
        /// disposes the context when the method returns.
        /// </summary>
        public void _x___xxx_xxxx__x__x_x_(Guid __x______x_xxx_x___x___, Guid ___x_x__x__x__x_xxxx_xxx,
            Guid _x_xx_______x_______x_x_)
        {
            using _x_x_____x____x__x_x_xx_ clientDatabaseContext = _xx_xxx_xxx___x___x___x_._x___x_xxxx___xxxx_xx__();
            __x_x_x__x__xx__x_xx_x_x entry =
                __x_x_x__x__xx__x_xx_x_x.__xxxx_x___xx__x(__x______x_xxx_x___x___, ___x_x__x__x__x_xxxx_xxx,
                    _x_xx_______x_______x_x_);
            if (clientDatabaseContext.__xxx_xx_xxxxxxx_xx__xx_<__x_x_x__x__xx__x_xx_x_x>(entry.__x__x____x___x__xxx___x) == null)
            {
                clientDatabaseContext._xxx__xxxx_xx__xx__xx_x_<__x_x_x__x__xx__x_xx_x_x>(entry);
                clientDatabaseContext._xxxx_x_xx____x__x_x_x();
            }
        }

        /// <summary>
        /// True when the folder has a child directory matching the first pattern that itself holds
        /// a subdirectory matching the second. Enumeration is lazy, so an access error can be
        /// raised partway through the loop. It then falls back to probing a fixed prefix plus a
        /// two-digit suffix, 00 to 09 (i = 3 gives "03"). Only UnauthorizedAccessException is
        /// caught, and a missing folder returns false.
        /// </summary>
        public static bool _xx___xxx_x__xxx___x___x(string _xxxxx_xxx____x_xx___x)
        {
            if (Directory.Exists(_xxxxx_xxx____x_xx___x))
            {
                try
                {
                    foreach (string directory in Directory.EnumerateDirectories(_xxxxx_xxx____x_xx___x))
                    {
                        if (____xxxx_xx_xxx_x_x_x_x_.IsMatch(Path.GetFileName(directory)))
                        {
                            foreach (string subDirectory in Directory.EnumerateDirectories(directory))
                            {
                                if (_xx_x_x_x__xx_x____xx__x.IsMatch(Path.GetFileName(subDirectory)))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        if (Directory.Exists(Path.Combine(_xxxxx_xxx____x_xx___x,
                                __x_xxxxx_xx_xxxxx____x("¨", "*[\u0013eï\u0093n") + $"{i:D2}")))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces the list with a fresh read each call; the context is disposed before the list
        /// is used.
        /// </summary>
        public void _xx__x_x__x__xx_x_______()
        {
            using (_x_x_____x____x__x_x_xx_ clientDb = _xx_xxx_xxx___x___x___x_._x___x_xxxx___xxxx_xx__())
            {
                _x_xx_xxxx__x_xxxx = clientDb.____xx__xxxx___xxxx____x<____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_>();
            }
        }

        /// <summary>
        /// Reversible character transform: applying it twice with the same key returns the input.
        /// The seed is the sum of the key's first four characters, so the key needs at least four.
        /// Because % binds tighter than ^, each character is XORed with (seed + i * 7) % 255, a
        /// mask between 0 and 254. A seed of 300 gives masks 45 at index 0 and 52 at index 1.
        /// </summary>
        private static string __x_xxxxx_xx_xxxxx____x(string encoded, string key)
        {
            char seed =
                (char)(key[0] + key[1] +
                       key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Returns true at once when either record set has entries; only an entirely empty client
        /// database takes the branch below.
        /// </summary>
        public bool __xx_x___xxxxxx_x_x_xx_x()
        {
            using (_x_x_____x____x__x_x_xx_ clientDb = _xx_xxx_xxx___x___x___x_._x___x_xxxx___xxxx_xx__())
            {
                if (clientDb.____xx__xxxx___xxxx____x<____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_>().Count == 0 &&
                    clientDb.____xx__xxxx___xxxx____x<____xx_____x_xxxx_xxxxx._xx_x__xx_x__xxx__xxxx_>().Count == 0)
                {
                    ___xxxxxx_x_xxxx___x__.______x_x_xxxx__xxx__(
                        _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                            __x_xxxxx_xx_xxxxx____x("", "â\u0002-'Óµe!")));
                    try
                    {
                        // The overload taking the open context runs inside this using, so the
                        // context stays alive for it.
                        __xx_x___xxxxxx_x_x_xx_x(clientDb);
                    }
                    catch (_____xx_x____xxx_x_xx e)
                    {
                        System.Text.StringBuilder sb = new();
                        string originalDbDir = _____xx_x__xxxxxx_x_xx_x._x___x_x_x_xxx_x____x__x();
                        int i = 0;
                        string folderName = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                            __x_xxxxx_xx_xxxxx____x("ÜÒÕÁÇ\u0092\u0081¸°±±\u00AD\u0088\u008D¸ldwtvEYG", ""), 1);
                        // Walks the source/destination pairs alongside the parallel array via
                        // index i, so the array needs at least as many entries as there are pairs.
                        // Item1 = 5 with Item2 = 12 formats as "05" and "12".
                        foreach (Tuple<int, int> sourceDest in e.__x__x___x_x_x_x_x__x___)
                        {
                            int chunkDirSource = e.____xx_x_x____x_xx___x_x[i];
                            i++;
                            string originalDir = Path.Combine(originalDbDir,
                                __x_xxxxx_xx_xxxxx____x("f", "\u0095(B3hÀ×\u008E") +
                                $"{sourceDest.Item1:D2}",
                                __x_xxxxx_xx_xxxxx____x("æ", "-¢qc!¬ìñ£.\u001A\u0097") +
                                $"{sourceDest.Item2:D2}");
                            string newDir = Path.Combine(originalDbDir, __x_xxxxx_xx_xxxxx____x("Å", "0î\u0094Ü1;{¸MWÝ\u0089") +
                                                                        $"{sourceDest.Item1:D2}",
                                __x_xxxxx_xx_xxxxx____x("\\", "\u0081$Âµ´·") +
                                $"{chunkDirSource:D2}");
                            sb.Append(originalDir + __x_xxxxx_xx_xxxxx____x("³", "~ññ1mô£\",\u0084") +
                                      folderName +
                                      __x_xxxxx_xx_xxxxx____x("Ö", "") +
                                      newDir + __x_xxxxx_xx_xxxxx____x("\u000F", "ö\u009C6;"));
                        }

                        ___xxxxxx_x_xxxx___x__.__x__xx_xx_xx__x__xxx__(
                            _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                                __x_xxxxx_xx_xxxxx____x("\u00025/<2(\u000F\u0008;\u0010èëøòÁÝõÏÝ\u00A0¼§³\u008E\u0086ÁÖ",
                                    "g\u008EWò½!üeÙJæ\u0012¡/8") + $"{sb}"));
                        // Shows a title and a message containing the folder list through the
                        // lifecycle manager, then reports failure with false.
                        __xxx_xxxxx_x__x__x__x_x._x___xx_x__xxxx_xxxx____(
                            _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(__x_xxxxx_xx_xxxxx____x(
                                "\u0085µ¼º®Í¯\u0083\u008AouZ|hOO", "ë\u0088Ný|"), 0),
                            _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(__x_xxxxx_xx_xxxxx____x(
                                "\u000C\"%1\u0017B1\u0008àááÝøÝèÝ×¦«§¶¨\u0090", "Ä\u0014U\u001B\u0087¤§,"), sb.ToString()));
                        return false;
                    }
                    catch (Exception ex)
                    {
                        // Any other exception is logged in full and shown with only its Message,
                        // and the method still returns false.
                        ___xxxxxx_x_xxxx___x__.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                            __x_xxxxx_xx_xxxxx____x("", ".\nì£¾") + $"{ex}"));
                        __xxx_xxxxx_x__x__x__x_x._x___xx_x__xxxx_xxxx____(
                            _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                                __x_xxxxx_xx_xxxxx____x("", "\u001CÀ?nØå\u0083"), 0),
                            _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(__x_xxxxx_xx_xxxxx____x(
                                    "<òõáç²æØÃ×Í\u0092¿\u00AD²\u008C\u008E¤\u0098¬c~`tPL}RJ$\u00082.\0",
                                    "µ\u0094\u008E\u00A0È"),
                                ex.Message));
                        return false;
                    }
                }
            }

            return true;
        }

        public void _x_x_xx_xxxx__x__x_x___x()
        {
            // Read inside the same context as the file nodes so that both lists come from one open
            // connection; the context is closed before any scanning.
            List<____xx_____x_xxxx_xxxxx.____x_x_x_xxx______x____> oldClientFileNodes;
            using (_x_x_____x____x__x_x_xx_ clientDb = _xx_xxx_xxx___x___x___x_._x___x_xxxx___xxxx_xx__())
            {
                // Refreshes the first list before loading file nodes, so the read-only views
                // reflect the same moment.
                _xx__x_x__x__xx_x_______();
                _xx___xxxxx_xxx__xxx_x_ = ___x__xx_xx_xxxx_x__x_(clientDb);
                oldClientFileNodes = clientDb.____xx__xxxx___xxxx____x<____xx_____x_xxxx_xxxxx.____x_x_x_xxx______x____>();
            }

            _____xxx__xxx_x_x_x___x();
            // Each node's box is built from _xx___x_xx_x___x___x_x__ then _x_xxx__x_x__xx_x_x___x,
            // which is the reverse of the order used in __________xxxxxx___x_x_.
            foreach (_xx_x__xx_x__xxx__xxxx_ fileNode in _xx___xxxxx_xxx__xxx_x_)
            {
                try
                {
                    ________x__xxx_x____x_ box = _xx_xx_x_x__x__xxxxx__xx(fileNode._xx___x_xx_x___x___x_x__,
                        fileNode._x_xxx__x_x__xx_x_x___x, false);
                    ____xx__xxxx__x__x_xx_x._x_x___xxxx__x_x_x_x__x scanResult =
                        _x__x_x__x____x_x__x__x_.___xx_______xxxxx____x_x(box);

                    // Only IdsMatch and IdNotFound open a handler; the handler is disposed at the
                    // end of each iteration, and continue skips the log. Every other scan result
                    // is logged with both ids.
                    if (scanResult == ____xx__xxxx__x__x_xx_x._x_x___xxxx__x_x_x_x__x.IdsMatch ||
                        scanResult == ____xx__xxxx__x__x_xx_x._x_x___xxxx__x_x_x_x__x.IdNotFound)
                    {
                        using _x____xxxx___x_xx_x_xxx nodeHandler =
                            _x__x_x__x____x_x__x__x_._x__x_xxx_xx_xx___x_xxx(box);
                        nodeHandler._x_x_x_x_xx__x_x_x___x_();
                        continue;
                    }

                    ___xxxxxx_x_xxxx___x__._x___xxx__xxxxxxx____xx_(
                        _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                            __x_xxxxx_xx_xxxxx____x("ÊñùðÊØ\u0093Ó¯¡»¿¼\u0088\u0082\u0088\u009C!j}wtJ\u000B",
                                "\u0083\u0010|y5=Nì·") +
                            $"{fileNode._x_xxx__x_x__xx_x_x___x}" + __x_xxxxx_xx_xxxxx____x("ò\u0094æ2ÊÝ·Ü", "è\u0083NWüînTÆ¶") +
                            $"{fileNode._xx___x_xx_x___x___x_x__}" + __x_xxxxx_xx_xxxxx____x("¥²ÝÁÓÏ×Ý°¯ñ««\u0087\u0099\u0091Á#", "(Pí%öä\u001B\u001A¬q") +
                            $"{scanResult}" + __x_xxxxx_xx_xxxxx____x("w", "Ú\u0094è\u0001k×H")));
                }
                catch (Exception ex)
                {
                    ___xxxxxx_x_xxxx___x__.__x__xx_xx_xx__x__xxx__(
                        _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                            __x_xxxxx_xx_xxxxx____x("þÞ¯¡±¿Â\u009D\u009F×\u0097hd`rCEYM[e.!;\u0008\u0006O", "\u0088ÂaB") +
                            $"{fileNode._x_xxx__x_x__xx_x_x___x}" + __x_xxxxx_xx_xxxxx____x("", "\"âÇ\u0002\u0016àY^¥lb\u0087c") +
                            $"{fileNode._xx___x_xx_x___x___x_x__}" +
                            __x_xxxxx_xx_xxxxx____x("\t\u000EpD /!,6\t\u0003N[", "ÐæH'~¨]Ä7J\u0084\u0083QY\n") + $"{ex}"));
                }
            }

            // Runs after all file nodes are scanned; each successfully built box is appended to
            // the list exposed by _x__x_xx___x__xxxx__x_.
            foreach (____xx_____x_xxxx_xxxxx.____x_x_x_xxx______x____ oldClientFileNode in oldClientFileNodes)
            {
                try
                {
                    ________x__xxx_x____x_ box =
                        _xx_xx_x_x__x__xxxxx__xx(oldClientFileNode.___x_x_x_xxxxxx_x_xx_,
                            oldClientFileNode._______xxx__x_____x_x, false);
                    ___x_xx___________xxx__.Add(box);
                }
                catch (Exception ex)
                {
                    ___xxxxxx_x_xxxx___x__.__x__xx_xx_xx__x__xxx__(
                        _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                            __x_xxxxx_xx_xxxxx____x("", "Ë\n\u0089fY§\u0019ÕV:"), ex));
                }
            }
        }

        /// <summary>
        /// Reads the nodes loaded by _x_x_xx_xxxx__x__x_x___x and returns an empty list before that
        /// has run.
        /// </summary>
        public List<string> _x_x_xxxx_____xxxx_x()
        {
            List<string> paths = new();
            foreach (_xx_x__xx_x__xxx__xxxx_ fileNode in _xx___xxxxx_xxx__xxx_x_)
            {
                try
                {
                    ________x__xxx_x____x_ box =
                        _xx_xx_x_x__x__xxxxx__xx(fileNode._xx___x_xx_x___x___x_x__, fileNode._x_xxx__x_x__xx_x_x___x,
                            false);
                    ____xx__xxxx__x__x_xx_x._x_x___xxxx__x_x_x_x__x scanResult =
                        _x__x_x__x____x_x__x__x_.___xx_______xxxxx____x_x(box);
                    // IdAmbiguous or IdNotFound adds the resolved path; IdsMatch and any other
                    // result add nothing. IdNotFound counts here as well as in the handler branch
                    // of _x_x_xx_xxxx__x__x_x___x.
                    if (scanResult == ____xx__xxxx__x__x_xx_x._x_x___xxxx__x_x_x_x__x.IdAmbiguous ||
                        scanResult == ____xx__xxxx__x__x_xx_x._x_x___xxxx__x_x_x_x__x.IdNotFound)
                    {
                        paths.Add(_x______xxx___xxxx_x__x._____x_____xxxx___xx_xx(box));
                    }
                }
                catch (Exception e)
                {
                    ___xxxxxx_x_xxxx___x__.__x__xx_xx_xx__x__xxx__(
                        _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                            __x_xxxxx_xx_xxxxx____x("ÔøÉËËÑ\u009C·¥ñ®¾\u008A\u0084\u0090\u009Awo1zmGDZ\u001B&($6~\u0003\u0003\u0001Zãúîÿó\u0084",
                                "¡É\bx3©\"$") +
                            $"{fileNode._x_xxx__x_x__xx_x_x___x}" + __x_xxxxx_xx_xxxxx____x("ý", "Ô\r\u0010@ö{") + $"{fileNode._xx___x_xx_x___x___x_x__}" +
                            __x_xxxxx_xx_xxxxx____x("«MÇÖ '\u0007\u001AãCÓ\u001Cº", "Ëk$þtÚÎ7Ã\u009F®Æ") + $"{e}"));
                }
            }

            return paths;
        }
    }
}
