/*
 * Resolves on-disk folders and per-item file paths for brain objects, and runs a start-up sequence
 * for the client. The resolver factory takes its root folder from client settings, or from the
 * environment when that setting is null. It then maps a brain to a folder through its in-memory
 * cache or through the path registry. The per-item resolvers it hands out call back into that
 * mapping on every lookup. The second class installs global JSON settings when constructed. Its
 * start-up method opens and closes a data connection, may run a step that uses the application
 * folder, and ends with a static call given configuration, file path resolver and settings.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using Ixlerio;
using Newtonsoft.Json;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio._xxxxx_____xx_xx__x_xxxx.___xxxxx_xx_xx__x_xxxx_;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    public sealed class _x__x__xxxxxx_x_x_x_x : IBrainFilePathResolverFactory
    {
        private readonly Lazy<_x_xxx_x__x_____xx__xxx> _pathRegistry;

        private readonly Lazy<_x_x__x_xx_xxx__xxxxxxxx> _clientSettings;
        private readonly IDependencyResolver _dependencyResolver;
        private readonly _xx___xxx_xxxxx____xxxx_ _environment;

        /// <summary>
        /// Maps brain id to folder. It is filled by explicit registration and by flagged brains and
        /// is never emptied here, so an entry takes precedence over the path registry for the life
        /// of the factory. Concurrent, so lookups from several threads need no lock.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, string> _brainFolders =
            new ConcurrentDictionary<Guid, string>();

        public _x__x__xxxxxx_x_x_x_x(IDependencyResolver dependencyResolver,
            _xx___xxx_xxxxx____xxxx_ environment)
        {
            _dependencyResolver = dependencyResolver;
            _environment = environment;
            // Both lazies defer resolution until the first .Value access, so the registry and
            // settings need not be registered when the factory is built.
            _pathRegistry = new Lazy<_x_xxx_x__x_____xx__xxx>(() =>
                dependencyResolver.__xx_xx_xxxx___xx_x___x< _x_xxx_x__x_____xx__xxx>());
            _clientSettings = new Lazy<_x_x__x_xx_xxx__xxxxxxxx>(() =>
                dependencyResolver.__xx_xx_xxxx___xx_x___x< _x_x__x_xx_xxx__xxxxxxxx>());
        }

        /// <summary>
        /// Applies a per-character XOR. The seed is the sum of the key's first four characters
        /// truncated to a char, and character i is XORed with (seed + 7*i) % 255; for example, seed
        /// 300 at index 1 gives mask 52. The mask stays below 255, so only the low byte changes,
        /// and applying it twice restores the input. The key needs at least four characters or
        /// indexing throws.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] +
                                  key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0;
                index < chars.Length;
                index++)
                chars[index] =
                    (char)(chars[index] ^
                           (seed + index * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Computed once at type initialization; a flagged brain's one resolvable item uses it as
        /// its file name.
        /// </summary>
        public static readonly string _x__xxx_x_xxxxx_xxx = Decode(
"\r$<\r\u00050\u0016ø"
, "\u0017Þ«\u00ADÁû×h\u0008üt");

        public static readonly string _x_x_x_xxxxx__x___x__xx_ = Decode(
"¥\u009D\u0098mq"
, "êN[X\r");

        /// <summary>
        /// Registers or replaces the folder for a brain id. Later folder lookups return it without
        /// consulting the path registry, unless the brain is flagged, which overwrites it.
        /// </summary>
        public void _x__x___xxx__xxx_xx__x(Guid brainId, string folder)
        {
            _brainFolders[brainId] = folder;
        }

        public string ___xxxx_x_x__x_x_x_x_(____xxxxx_xxxx_____xxx brain)
        {
            var rootFolder = _clientSettings.Value.____x____xxxxx_xxxx_x___ ?? _environment.__x_____x_xx_x_x_x_xx__x;
            // Flagged brains are rewritten to root/name on every call, overwriting any registered
            // folder, so the cache check below always hits for them.
            if (brain._x__x_x_xxx__x_xx_x)
                _brainFolders[brain._x_x_x_x____x_____x___x_] =
                    Path.Combine(rootFolder, brain.___x_x__xx_xxx_x_xx_xx_);
            // Cached folders are returned as stored. Registry-derived paths below are not cached
            // and are recomputed on each call.
            if (_brainFolders.ContainsKey(brain._x_x_x_x____x_____x___x_))
                return _brainFolders[brain._x_x_x_x____x_____x___x_];
            string folderName;
            // The registry maps the two brain properties to a folder name, giving
            // root/name/folderName. With no mapping, the exception message includes the brain id
            // and the other property.
            if (_pathRegistry.Value.______x__x_____xxx_(
                brain._x_xxxx_x__xxx_xxxx__xx_,
                brain._x_x_x_x____x_____x___x_, out folderName))
                return Path.Combine(rootFolder, brain.___x_x__xx_xxx_x_xx_xx_, folderName);
            throw new Exception(Decode(
"ZBC]][f9;{\u0010\u000C\u0003\u0018\u0012óé³ØÓÉÆØ\u009D\u00A0¢\u00A0¼\u0083\u0093\u0081\u0087\u0085$&2\u007FANBPXc>>x9\u000F\u0003\u0010[éìé·øÊÞ\u0093ø³©¦¸ý"
,"NÚÄ.\u00ADË_ø") +
                                string.Format("{0}", brain._x_x_x_x____x_____x___x_) +
                                Decode(
 "Ñ\u0099nc.@oFX\u0011",
     "üÐ\u0015\u000F#¤ý©ïu") + string.Format("{0}", brain._x_xxxx_x__xxx_xxxx__xx_));
        }

        public _xx__xxxx__x__x_x___x_xx ____xx___xx___xxx_xxxx__(____xxxxx_xxxx_____xxx brain)
        {
            // The folder lookup re-runs for every item, so registrations made after the resolver
            // was built take effect, and lookup failures surface per item rather than here.
            return new _xx__xxxx__x__x_x___x_xx(itemId =>
            {
                var brainFolder = ___xxxx_x_x__x_x_x_x_(brain);
                if (brain._x__x_x_xxx__x_xx_x)
                {
                    // A flagged brain maps exactly one item id, the one derived from its property,
                    // to the fixed file name in its folder; every other id throws.
                    if (itemId ==
                        __xx__x__x_x_xxx_x__xx_x._xx____x_xx_xxx_x__x_xxx(brain._x_xxxx_x__xxx_xxxx__xx_))
                        return Path.Combine(brainFolder, _x__xxx_x_xxxxx_xxx);
                    throw new Exception(Decode(
                        "",
                        "Æ25HÇd\u0013ü"));
                }

                // Ordinary brains store each item under a file named by the item id's string form.
                return Path.Combine(brainFolder, itemId.ToString());
            });
        }

        /// <summary>
        /// Same per-item layout under a caller-given folder, with no brain lookup or flag check.
        /// </summary>
        public _xx__xxxx__x__x_x___x_xx _x___xxxx__x____x_x__xx_(string folder) =>
            new _xx__xxxx__x__x_x___x_xx(itemId => Path.Combine(folder, itemId.ToString()));
    }

    public class ___xx_xx__xxxxxxxxxxx_x_
    {
        private readonly IDependencyResolver _dependencyResolver;

        public virtual bool ___xxx__xx_xxxxxxxxxxxxx => true;

        public ___xx_xx__xxxxxxxxxxx_x_(IDependencyResolver dependencyResolver)
        {
            _dependencyResolver = dependencyResolver;
            // Assigns the process-wide default JsonConvert settings. Each construction replaces
            // them, and any serialization that passes no settings of its own uses this converter.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
                Converters = {new _xx___x_x_xxx____xxx__xx()}
            };
        }

        /// <summary>
        /// Runs in a fixed order. A connection is opened, one call is made on it, and it is
        /// disposed before anything else. The application-folder step runs only when the
        /// configuration value is zero. The final static call always runs.
        /// </summary>
        public void _xxx__xx_xxxxx__x___x__(Action<Action> dispatch)
        {
            using (var connection = _dependencyResolver
                .__xx_xx_xxxx___xx_x___x< IClientDataConnectionManager>()._x_x_x_xxx_xx___xxxx__xx())
                connection.____x_xxxxx_____x___x___();
            if (_dependencyResolver.__xx_xx_xxxx___xx_x___x< _xxx_x__xxx________xxx_x>()
                ._x_x___x__xx__x_____xxx_ == 0)
            {
                // GetEntryAssembly returns null when the process was started from unmanaged code;
                // the application-folder step is then skipped instead of failing.
                var entryAssembly = Assembly.GetEntryAssembly();
                if (entryAssembly != null)
                {
                    var appFolder = Path.GetDirectoryName(entryAssembly.Location);
                    _dependencyResolver.__xx_xx_xxxx___xx_x___x< ___x_x_x_xxxx_____xxxxxx>()._x_x_x__xxxx_xx_x___xx__(
                        _dependencyResolver.__xx_xx_xxxx___xx_x___x< _x_x__x_xx_xxx__xxxxxxxx>()._x______xxx_x_x___xx,
                        _dependencyResolver.__xx_xx_xxxx___xx_x___x< _xx___xxx_xxxxx____xxxx_>()._xxx_x___xxxxx__xx_x____,
                        appFolder, dispatch);
                }
            }

            var configuration = _dependencyResolver.__xx_xx_xxxx___xx_x___x< _xxx_x__xxx________xxx_x>();
            var syncHandler = _dependencyResolver.__xx_xx_xxxx___xx_x___x< IFilePathResolver>();
            var settings = _dependencyResolver.__xx_xx_xxxx___xx_x___x< _x_x__x_xx_xxx__xxxxxxxx>();
            _x_x_xx___xxx_x_x_x___.__x_x__xxx____xx___x(configuration, syncHandler,
                settings._x___xxx_xxxxxx_xx_x___x);
        }
    }
}
