/*
 * Resolves file-system locations for brains and for the thoughts inside them, and runs a fixed
 * start-up sequence. The first class builds a brain's folder from a base folder, which comes from
 * settings or else the environment. It first checks a per-brain-id cache, which is filled by
 * explicit registration or, for brains whose flag is set, on every call. Failing that, it asks a
 * folder lookup service that is resolved lazily. Path resolvers returned by the factory methods
 * turn thought ids into paths under that folder. The second class installs global Json.NET
 * defaults on construction, then its start-up method touches the client database, may initialise a
 * spell checker, and finally hands platform, registry and a settings value to a static call.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xx_xx_x__xx______x____x._xx___x_xxx___x__xxx___x;

namespace WelreLio._xx_xx_x__xx______x____x
{
    public sealed class _x__xxxxx__x_xx__xxx__x : IBrainFilePathResolverFactory
    {
        public static readonly string _x_xx_x_xx_x__xx____ = Unscramble("", "");
        public static readonly string __x______xxxx____xxxx__ = Unscramble("÷«®¼¢",":¦¦7úq\u0089¿Ì7\u0093");
        /// <summary>
        /// Both Lazy fields resolve their service on the first .Value access rather than in the
        /// constructor, and then reuse that one instance.
        /// </summary>
        private readonly Lazy<_____xxxx_xxxx___x_x_x__> _folderLookup;

        private readonly Lazy<_xx___xx____xx__xxxx_x> _settings;

        private readonly IDependencyResolver _resolver;

        private readonly _x____x_xxx_xx___x_x__ _environment;

        /// <summary>
        /// Maps brain id to its full folder path; entries are added or overwritten but never
        /// removed in this class.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, string> _brainFolders =
            new ConcurrentDictionary<Guid, string>();

        public _x__xxxxx__x_xx__xxx__x(IDependencyResolver resolver,
                                        _x____x_xxx_xx___x_x__ environment)
        {
            _resolver = resolver;
            _environment = environment;

            _folderLookup =
                new Lazy<_____xxxx_xxxx___x_x_x__>(() => resolver
                                                                     .____x____x_x___xxx___x
                                                                     <_____xxxx_xxxx___x_x_x__>());

            _settings =
                new Lazy<_xx___xx____xx__xxxx_x>(() => resolver
                                                                    .____x____x_x___xxx___x
                                                                    <_xx___xx____xx__xxxx_x>());
        }

        /// <summary>
        /// Overwrites any earlier entry for the id, and the cache is checked before the folder
        /// lookup, so a registered folder wins over a looked-up one.
        /// </summary>
        public void __xx_x__x______x_x___xx_(Guid brainId, string folder)
        {
            _brainFolders[brainId] = folder;
        }

        public string _xxx___x___xxxxxxx_xxxxx(_x_x______x_x__xx_xxx__ brain)
        {
            // The settings value is used when non-null, otherwise the environment's value.
            var baseFolder = _settings.Value._x_x__x_xx_xx_xxxx_xx_xx ?? _environment.__x_xx_x__x__x__x_x_x;

            // For flagged brains the entry is rewritten on every call, replacing any folder
            // registered earlier for that id.
            if (brain._____x____xx___x__x_xx_)
            {
                _brainFolders
                    [brain.__xxx_xxxx_x_x_xxxxxxxx] =
                    Path.Combine(baseFolder, brain._xxxx____xx_x_x_x__xxxx_);
            }

            if (_brainFolders.ContainsKey(brain.__xxx_xxxx_x_x_xxxxxxxx))
            {
                return _brainFolders[brain.__xxx_xxxx_x_x_xxxxxxxx];
            }

            string folderName;

            // A looked-up folder is not cached, so the lookup runs on every call for such brains;
            // e.g. base "C:\D", brain part "B" and folder "F" give "C:\D\B\F".
            if (_folderLookup.Value._xxxx__x__x____x____(brain.__x_xx_x__xx__xxxxxx___x,
                brain.__xxx_xxxx_x_x_xxxxxxxx, out folderName))
            {
                return Path.Combine(baseFolder, brain._xxxx____xx_x_x_x__xxxx_, folderName);
            }
            
            // Reached when neither the cache nor the lookup knows the brain; the message carries
            // the brain id and the other property passed to the lookup.
            throw new Exception(Unscramble("fFGYY'j%7\u007F\u0014\u0008\u0007\u0014îÿõ·Ü×ÍÚÔá¬¦¤¸\u0087\u009F\u009D\u008Bx(\"6{EB^\\$g::|\u0005\u0003\u001F\u001C_íèí»ÄÆÂ\u0097ü·\u00ADº´Á",
                                            "p¦\u009ClÍ\u000Bgæ") + string.Format("{0}",
                                                                                 brain.
                                                                                     __xxx_xxxx_x_x_xxxxxxxx) +
                                Unscramble("\\âäõ¸ÊÕÈÆ\u009B", "¶»CÆÊ\u0010z/w\u001B") + string.Format("{0}",
                                                                                                     brain
                                                                                                         .
                                                                                                         __x_xx_x__xx__xxxxxx___x));
        }

        /// <summary>
        /// The folder is resolved each time the returned delegate runs, not once here, so later
        /// registrations still take effect and each call may throw.
        /// </summary>
        public ___x__xx_x_x___x__x__xx _______xx__x__xxxx_x(_x_x______x_x__xx_xxx__ brain)
        {
            return new ___x__xx_x_x___x__x__xx(thoughtId =>
            {
                string brainFolder = _xxx___x___xxxxxxx_xxxxx(brain);

                if (brain._____x____xx___x__x_xx_)
                {
                    // A flagged brain accepts only the one thought id derived from the brain's
                    // property and maps it to a fixed file name; any other id throws.
                    if (thoughtId ==
                        ___x_x_____xxx___x._x_xxxxx_xxxxxx__x_x__xx(brain.__x_xx_x__xx__xxxxxx___x))
                    {
                        return Path.Combine(brainFolder, _x_xx_x_xx_x__xx____);
                    }

                    throw new Exception(Unscramble("", "º4\u007FÎh"));
                }

                // Guid.ToString() uses the default "D" format, 32 hex digits in hyphenated groups,
                // as the sub-folder name.
                return Path.Combine(brainFolder, thoughtId.ToString());
            });
        }

        /// <summary>
        /// No brain lookup happens here; every thought id maps directly under the given folder.
        /// </summary>
        public ___x__xx_x_x___x__x__xx _xx__xxxxx_xxxxxx___x_(string folder)
        {
            return new ___x__xx_x_x___x__x__xx(thoughtId => Path.Combine(
                                                                        folder,
                                                                        thoughtId.ToString()));
        }

        /// <summary>
        /// The key needs at least four characters or indexing throws. The seed is their char sum,
        /// which wraps modulo 65536, and char i is XORed with (seed + 7i) mod 255. A seed of 300
        /// gives masks 45, 52, 59 and so on. Running the same key over the output restores the
        /// input.
        /// </summary>
        private static string Unscramble(string text,
                                         string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i*7)%255));
            }
            return new string(chars);
        }
    }

    public class __xx_xxx_xxxx_xxx_____x_
    {
        private readonly IDependencyResolver _resolver;

        public virtual bool ____xxxx_x__xx_x_xxxxx_x => true;

        public __xx_xxx_xxxx_xxx_____x_(IDependencyResolver resolver)
        {
            _resolver = resolver;

            // JsonConvert.DefaultSettings is process-wide, so each construction replaces it for
            // every later JsonConvert call that passes no settings of its own.
            Newtonsoft.Json.JsonConvert.DefaultSettings = () => new Newtonsoft.Json.JsonSerializerSettings
            {
                Converters =
                {
                    new __x____xxx__xxxxxxx____x()
                }
            };
        }

        /// <summary>
        /// The database step runs first, and its connection is disposed before anything else.
        /// invokeOnMainThread is used only by the spell checker.
        /// </summary>
        public void _xx_x_______xx_xxxxxxx_x(Action<Action> invokeOnMainThread)
        {
            using (var database = _resolver.____x____x_x___xxx___x<IClientDataConnectionManager>()
                                      .______xxx_xxx_xx_xxx__x())
            {
                database.____x_x_xxxx___xx__x();
            }

            if (_resolver.____x____x_x___xxx___x<_____x_xxxx__xxxxx__x__x>()._x_xx__xx___x__x_x__xx_x == _xxxxx_________xx_xxxxx.Default)
            {
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                // Assembly.GetEntryAssembly() can return null, for example when called from
                // unmanaged code; the spell checker is then skipped silently.
                if (entryAssembly != null)
                {
                    string applicationFolder = Path.GetDirectoryName(entryAssembly.Location);
                    _resolver.____x____x_x___xxx___x<Ixlerio.PlatformSpellChecker>().Initialize(
                        _resolver.____x____x_x___xxx___x<_xx___xx____xx__xxxx_x>().__x_x_x___xxxxxxxxxxx__,
                        _resolver.____x____x_x___xxx___x<_x____x_xxx_xx___x_x__>()._xxx__x_xx___x_x_x_,
                        applicationFolder,
                        invokeOnMainThread);
                }
            }

            var platform = _resolver.____x____x_x___xxx___x<_____x_xxxx__xxxxx__x__x>();
            var moduleRegistry = _resolver.____x____x_x___xxx___x<__x_x_x___xxxxx_x___x___>();
            var settings = _resolver.____x____x_x___xxx___x<_xx___xx____xx__xxxx_x>();

            _x___xx__x_____x__xxxxxx._____xxx__xxxxxxxx_xxx_x(
                platform,
                moduleRegistry,
                settings._x____xx_____xxxx__x___);
        }
    }
}
