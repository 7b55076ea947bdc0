/*
 * Keeps an in-memory view of link records and local entries read from a client data context,
 * resolves each one through _x_x____xx__x__x____xx_x, and sorts them by the status the brain data
 * connection manager reports. _xx___xxx__x_____x_x__x fills the shared link list and the resolved
 * list, so _xxx____xx__x_xx_xxxx__x and _xx_x____x___x_x_x_xx___ only see what it last loaded.
 * __xxx_x__xx__x___x_____ runs a one-time step when two tables are both empty, and it reports a
 * failure through a log entry, a message and a false result rather than by throwing. Each data
 * access opens and disposes its own context, and quoted text is passed through the private XOR
 * transform before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x;
using WelreLio._xxxxx_xx____x__xx_x_x_.__xxxxxxxxx_____x_xx__xx;
using WelreLio._xx__x_x_x_x__x___x__xxx.__x__x__xx___x____xx_x_;
using WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x;
using WelreLio._xx__x_x_x_x__x___x__xxx._x_xxx__x___xxxxxxxx_x__;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;

namespace WelreLio._xx__x_x_x_x__x___x__xxx
{
    public partial class _xxx_xx_xxxxxx_xx__xxxx_ : IClientLogic
    {
        /// <summary>
        /// Built once in the constructor from _x_x____x_x__xx______xx plus four appended
        /// number-and-character pairs, and never changed afterwards.
        /// </summary>
        private readonly string _x___xx_x_____xx_x____;
        /// <summary>
        /// Deferred so the dependency resolver is asked for this service only on the first access
        /// to Value, not during construction.
        /// </summary>
        private readonly Lazy<_xx____xxx_____x_x_x__> _x__x_xx_xxx___x_xx__x__;
        private readonly __xxx__x__xx_xxx_x____xx __xx_xxxx_x_x_x_______x;
        private readonly IBrainDataConnectionManager _x_xxx_xxxxx_xx_x__x____;
        private readonly _xx_x__x__xxx____x_x__x_ _x_xxx___xxx_xx_____xxx_;
        private readonly IBrainFilePathResolverFactory _xx__xxx_x__xx___xxxxx;
        private readonly _xxx____xx____x____xxxxx _x_xx_x_xx_xxx_x___xxx__;
        private readonly IDependencyResolver _xx_x____x_x__x_x_xxxx_;
        private readonly IClientDataConnectionManager ____________x__x_x___xxx;
        private readonly ICoreBlobStore _xxxxx_xxx_x__xxx____xx;
        private readonly IAllowProProvider ___x_____xx_x___xx___xx_;
        private readonly _xx_xx_xx_xxx__x__x__xx _x_x_xxx__x_x_xx_x_x__;
        /// <summary>
        /// Stays null until _xx_________x____xx_x_xx runs, and each call replaces the whole list
        /// rather than merging into it.
        /// </summary>
        private List<_xxxxx_xxx_x__xx___x__xx> _xx_xxxx_x__xxx__x__x;
        /// <summary>
        /// Filled by _xx___xxx__x_____x_x__x with one resolved item per local entry; items are
        /// appended, never cleared.
        /// </summary>
        private readonly List<__x____xx__xxx_x____xxxx> _x_______x_xx__x_x_xx___;

        public IReadOnlyCollection<__x____xx__xxx_x____xxxx> __xx_xx_x__x_xx___x_ => 
            _x_______x_xx__x_x_xx___.AsReadOnly();

        /// <summary>
        /// Uses the null-conditional operator, so it returns null rather than an empty collection
        /// until the list has been loaded.
        /// </summary>
        public IReadOnlyCollection<_xxxxx_xxx_x__xx___x__xx> _____xxxx_x_x_xxxx_x____ => 
            _xx_xxxx_x__xxx__x__x?.AsReadOnly();

        public IReadOnlyCollection<_xxxxxx_xxxx___x___x_xx_> __x_____xxxxxxx___xx_x_x => 
            __x_x_x___x___xxx_x_xx_x.AsReadOnly();

        /// <summary>
        /// Replaced as a whole by _xx___xxx__x_____x_x__x; both _xxx____xx__x_xx_xxxx__x and
        /// _xx_x____x___x_x_x_xx___ read it, so before that call they see an empty list.
        /// </summary>
        private List<_xxxxxx_xxxx___x___x_xx_> __x_x_x___x___xxx_x_xx_x = new List<_xxxxxx_xxxx___x___x_xx_>();
        private readonly object _xx__x__x__x__xxx_x_xxx = new object();
        private readonly Dictionary<Guid, _xx___xxxx__xx__x_x_xxx> __x_x_____xxx_xxxx____x = new Dictionary<Guid, _xx___xxxx__xx__x_x_xxx>();
        private readonly Dictionary<Guid, _xx____x__x_x___x_xx____> __x__x_x_x_x___x__x__x_x = new Dictionary<Guid, _xx____x__x_x___x_xx____>();
        private readonly Dictionary<Guid, _____x__xx____xx__xxx__x> _x_xx__x_x___xxx_xxxx___ = new Dictionary<Guid, _____x__xx____xx__xxx__x>();

        public _xxx_xx_xxxxxx_xx__xxxx_(__xxx__x__xx_xxx_x____xx clientManager, IBrainDataConnectionManager brainDataConnectionManager, _xx_x__x__xxx____x_x__x_ pathProvider, IBrainFilePathResolverFactory filePathResolverFactory, _xxx____xx____x____xxxxx messageService, IDependencyResolver dependencyResolver, IClientDataConnectionManager clientDataConnectionManager, ICoreBlobStore blobStore, IAllowProProvider allowProProvider, _xx_xx_xx_xxx__x__x__xx clientHelper)
        {
            __xx_xxxx_x_x_x_______x = clientManager;
            _x_xxx_xxxxx_xx_x__x____ = brainDataConnectionManager;
            _x_xxx___xxx_xx_____xxx_ = pathProvider;
            _xx__xxx_x__xx___xxxxx = filePathResolverFactory;
            _x_xx_x_xx_xxx_x___xxx__ = messageService;
            _xx_x____x_x__x_x_xxxx_ = dependencyResolver;
            ____________x__x_x___xxx = clientDataConnectionManager;
            _xxxxx_xxx_x__xxx____xx = blobStore;
            ___x_____xx_x___xx___xx_ = allowProProvider;
            _x_x_xxx__x_x_xx_x_x__ = clientHelper;
            // Only the factory is stored here; dependencyResolver is not called until the first
            // Value access.
            _x__x_xx_xxx___x_xx__x__ = new Lazy<_xx____xxx_____x_x_x__>(() =>
            {
                return dependencyResolver.___xxx_x_x________x__xx_<_xx____xxx_____x_x_x__>();
            });
            _x_______x_xx__x_x_xx___ = new List<__x____xx__xxx_x____xxxx>();
            // The builder starts with the text of _x_x____x_x__xx______xx, and the loop below
            // appends to it.
            StringBuilder builder = new StringBuilder(_x_x____x_x__xx______xx);
            var charIndex = 0;
            string suffix = __xxxx_x____xxx_x___xx_x("ÊÈ\u0098\u0088ÊÊ´µ¿éÛÚ", "GÍ6Qú»·éµ\u0081");
            // Runs four times, for number = 69302, 61978, 54654 and 47330; the next value, 40006,
            // is below 42329 and ends the loop. Each pass appends the number, then the suffix
            // character at the same position, so the suffix must hold at least four characters.
            for (var number = 69302; number > 42329; number -= 7324)
            {
                builder.Append(number.ToString());
                builder.Append(suffix[charIndex]);
                charIndex++;
            }
            _x___xx_x_____xx_x____ = builder.ToString();
        }

        /// <summary>
        /// Returns true when any loaded link matches both ids. firstId is compared with
        /// __x___xxx_x__xxx_x_x___x and secondId with _x_x___x_xxx______x_x__x, so swapping the
        /// arguments changes the answer.
        /// </summary>
        public bool _xx_x____x___x_x_x_xx___(Guid firstId, Guid secondId)
        {
            return __x_____xxxxxxx___xx_x_x.Any(item =>
                item.__x___xxx_x__xxx_x_x___x == firstId &&
                item._x_x___x_xxx______x_x__x == secondId);
        }

        /// <summary>
        /// Adds a record only if none exists yet. The factory builds it from the three ids, and its
        /// key property is looked up first, so a repeated call with the same ids makes no second
        /// insert.
        /// </summary>
        public void ____xxx_____x__x_x_xxx(Guid firstId, Guid secondId, Guid thirdId)
        {
            using (var context = ____________x__x_x___xxx._x___xx_xxxxx_x_xxxx_xx_())
            {
                var record = __x____x_x___x__xxx__xx._xxxxxx_x_x_x_______xxx_(firstId, secondId, thirdId);
                if (context.___x_x_xxxxxxx__xxxxxx_<__x____x_x___x__xxx__xx>(record._x_____xxxx____x__x__xx_) == null)
                {
                    context.____xxxx__xx_x__xx____x<__x____x_x___x__xxx__xx>(record);
                    // Changes are committed only when an insert happened; if the record already
                    // existed, the context is disposed with nothing to commit.
                    context._xx_x_xx__x___x__xx_x();
                }
            }
        }

        /// <summary>
        /// Searches two directory levels under rootPath and returns true at the first child whose
        /// name matches the first pattern and that has a subdirectory matching the second. A
        /// missing rootPath returns false.
        /// </summary>
        public static bool __x_x___xxx__xxx__x_xxxx(string rootPath)
        {
            if (Directory.Exists(rootPath))
            {
                try
                {
                    foreach (var directory in Directory.EnumerateDirectories(rootPath))
                    {
                        if (___xxxxxxx_xxxxx_x__.IsMatch(Path.GetFileName(directory)))
                        {
                            foreach (var subDirectory in Directory.EnumerateDirectories(directory))
                            {
                                if (_______x_xx__x___xxx___.IsMatch(Path.GetFileName(subDirectory)))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // When listing is denied, it probes ten fixed names: the transformed prefix
                    // followed by index padded to two digits, 00 through 09. Directory.Exists
                    // needs no listing rights, so this check can still succeed.
                    for (var index = 0; index < 10; index++)
                    {
                        if (Directory.Exists(Path.Combine(rootPath, __xxxx_x____xxx_x___xx_x("C", "Fd%FNv9£$") + $"{index:D2}")))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// XORs each character with (seed + index * 7) % 255. The modulo binds tighter than the
        /// XOR, so the mask stays between 0 and 254. The seed is the sum of the first four key
        /// characters, cast to char. For example, at index 2 the mask is (seed + 14) % 255. Output
        /// length always equals input length.
        /// </summary>
        private static string __xxxx_x____xxx_x___xx_x(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        public void _xx_________x____xx_x_xx()
        {
            using (var context = ____________x__x_x___xxx._x___xx_xxxxx_x_xxxx_xx_())
            {
                // Reads every row of this entity type into the field and replaces the earlier
                // list.
                _xx_xxxx_x__xxx__x__x = context._____x_xx_x__x__xx_x_x__<_xxxxx_xxx_x__xx___x__xx>();
            }
        }

        public bool __xxx_x__xx__x___x_____()
        {
            using (var context = ____________x__x_x___xxx._x___xx_xxxxx_x_xxxx_xx_())
            {
                // The setup step runs only when both tables are empty; if either table has rows,
                // the method returns true without doing anything.
                if (context._____x_xx_x__x__xx_x_x__<_xxxxx_xxx_x__xx___x__xx>().Count == 0 && context._____x_xx_x__x__xx_x_x__<_xxxxxx_xxxx___x___x_xx_>().Count == 0)
                {
                    ___x___x__x___x_x__xxx.__x_x_x___x_x____x__x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__xxxx_x____xxx_x___xx_x("ºw~tuoRDZ\\b=?w,\0\u001F\u0007\u0015óí¯ûøÐÊ\u0092Ý¡³¯û", "\n¬ác\u0089îWõFÝ"), Array.Empty<object>()), 255);
                    try
                    {
                        __xxx_x__xx__x___x_____(context);
                    }
                    catch (__x__x___x_____x_x_ migrationException)
                    {
                        StringBuilder details = new StringBuilder();
                        string basePath = _x_xxx___xxx_xx_____xxx_.__xxxx__xxxx_x______x__();
                        var index = 0;
                        string separator = ___xxx_x_xxxx_x____x___x.GetText(__xxxx_x____xxx_x___xx_x("rL7#!t#\u001A\u000E\u001F\u0013ÏîëÚÏÉÈÙÕ\u00A0¾¢", ""), 1, false);
                        foreach (var pair in migrationException._x__xxxxxx_x__xx_xx___x_)
                        {
                            var target = migrationException.____x_x_xxxxxxxx_x___x[index];
                            index++;
                            // Each number is padded to two digits, so the pair (3, 7) gives
                            // directory names ending in 03 and 07 under basePath; the target path
                            // keeps Item1 but uses the target number in place of Item2.
                            var sourcePath = Path.Combine(basePath, __xxxx_x____xxx_x___xx_x("\u0082", "w^AÀ\tí\u0001ÛA2ý") + $"{pair.Item1:D2}", __xxxx_x____xxx_x___xx_x("Ä", "") + $"{pair.Item2:D2}");
                            var targetPath = Path.Combine(basePath, __xxxx_x____xxx_x___xx_x("È", "}ü]ÅR") + $"{pair.Item1:D2}", __xxxx_x____xxx_x___xx_x("T", "UnÎ\u0083kÎ_©%") + $"{target:D2}");
                            details.Append(sourcePath + __xxxx_x____xxx_x___xx_x("~", "8\u008CËÍ\u001F#¢") + separator + __xxxx_x____xxx_x___xx_x("à", "òÖÅ1\u000BÇ°\u007FI/æq") + targetPath + __xxxx_x____xxx_x___xx_x("Ã", "ÇÆ×c\tßnÝÊ»\u0010ÒÅ"));
                        }
                        ___x___x__x___x_x__xxx.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__xxxx_x____xxx_x___xx_x("±\u0088c`~\\{\\o\\T'$&5)!\u0013\u0011\u001Cðóçúò\u008D\u008A", "") + $"{details}", Array.Empty<object>()), 274);
                        _x_xx_x_xx_xxx_x___xxx__._x_xx_xxx_xxxx__x__xxxxx(___xxx_x_xxxx_x____x___x.GetText(__xxxx_x____xxx_x___xx_x("", ""), 0, false), ___xxx_x_xxxx_x____x___x.GetText(__xxxx_x____xxx_x___xx_x("", ""), new string[] { details.ToString() }));
                        // Both failure paths return false after showing a message, so callers must
                        // check the result rather than catch an exception.
                        return false;
                    }
                    catch (Exception exception)
                    {
                        ___x___x__x___x_x__xxx.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__xxxx_x____xxx_x___xx_x("ÍýºÄÐÌÓÍ°¢½·À\u0090\u008F\u0086Ügjg~HS\u000EBT*&4x+\u0014\u0014\u001D\u0015å©äø¾×ÉÀÎ®ºªö°\u0081\u009F\u0093Ùei{w3\u0004", "Q§s ú") + $"{exception}", Array.Empty<object>()), 282);
                        _x_xx_x_xx_xxx_x___xxx__._x_xx_xxx_xxxx__x__xxxxx(___xxx_x_xxxx_x____x___x.GetText(__xxxx_x____xxx_x___xx_x("|25!'r&\u0018\u0003\u0017\rÒäà÷Ç", "(îö+-ÁW;â"), 0, false), ___xxx_x_xxxx_x____x___x.GetText(__xxxx_x____xxx_x___xx_x("hFI-;~\u0012,\u0017\u0003\u0001.óñæøúðÄàÜ³³¡§¹®\u008F\u0085\u0099Dfzt", ""), new string[] { exception.Message }));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The order matters: lists are loaded and the context is disposed before any item is
        /// resolved, so the resolution below reads only the in-memory lists.
        /// </summary>
        public void _xx___xxx__x_____x_x__x()
        {
            List<_x_xx__xx_xx_xxx_xxx__x> localEntries;
            using (var context = ____________x__x_x___xxx._x___xx_xxxxx_x_xxxx_xx_())
            {
                // Called inside the open context, yet it opens and disposes its own context.
                _xx_________x____xx_x_xx();
                __x_x_x___x___xxx_x_xx_x = ___xxxxx_xxx_xxx__(context);
                localEntries = context._____x_xx_x__x__xx_x_x__<_x_xx__xx_xx_xxx_xxx__x>();
            }
            // Runs after the context is disposed and before either loop.
            _x__xxxxxxx_____xx_x_xx_();
            foreach (var link in __x_x_x___x___xxx_x_xx_x)
            {
                try
                {
                    // The link's properties are passed in the opposite order from the comparison
                    // in _xx_x____x___x_x_x_xx___: second id first.
                    var brain = _x_x____xx__x__x____xx_x(link._x_x___x_xxx______x_x__x, link.__x___xxx_x__xxx_x_x___x, false);
                    var status = _x_xxx_xxxxx_xx_x__x____.__x_x__xxxx____xxxxx_(brain);
                    // A Normal or DataRepairNeeded status opens a connection and calls its method;
                    // the continue skips the warning below. Any other status, including
                    // UpdateAvailable, is only logged together with its value.
                    if (status == ___x__xxxxxxx___xxx_x___.__x_xx_xxx_xx_x___xxxxx.Normal || status == ___x__xxxxxxx___xxx_x___.__x_xx_xxx_xx_x___xxxxx.DataRepairNeeded)
                    {
                        using (var connection = _x_xxx_xxxxx_xx_x__x____.___x_x_x______xx____x__x(brain))
                        {
                            connection._x___xx_x____xxx__x_____();
                            continue;
                        }
                    }
                    ___x___x__x___x_x__xxx.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__xxxx_x____xxx_x___xx_x("²\u0099niaa<JDXLV'!=!\u0007I\u0012\u0005\u001Fìâ³", "\u007Fxt\u0085]EDÎà") + $"{link.__x___xxx_x__xxx_x_x___x}" + __xxxx_x____xxx_x___xx_x("", "U@Lã6{") + $"{link._x_x___x_xxx______x_x__x}" + __xxxx_x____xxx_x___xx_x("£´ßÃÝÑÕß¶©ó©\u0095\u0089\u009B\u0093Ç%", "\u0015\u000C^\u000E") + $"{status}" + __xxxx_x____xxx_x___xx_x("C", "\u0089Þì\u0018>"), Array.Empty<object>()), 326);
                }
                catch (Exception exception)
                {
                    ___x___x__x___x_x__xxx.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__xxxx_x____xxx_x___xx_x("£\u008D\u009A\u0096gm0cq\u0005E]S5!.:4\u001E\u000ER\u001Bòæçû¼", "") + $"{link.__x___xxx_x__xxx_x_x___x}" + __xxxx_x____xxx_x___xx_x("", "") + $"{link._x_x___x_xxx______x_x__x}" + __xxxx_x____xxx_x___xx_x("", "") + $"{exception}", Array.Empty<object>()), 331);
                }
            }
            foreach (var entry in localEntries)
            {
                try
                {
                    // A local entry that fails to resolve is logged and left out; the others are
                    // still added.
                    var brain = _x_x____xx__x__x____xx_x(entry.__x_____xx_xx_x_xxx_x_, entry.____xx_xx_x__xx__x_x_xx_, false);
                    _x_______x_xx__x_x_xx___.Add(brain);
                }
                catch (Exception exception)
                {
                    ___x___x__x___x_x__xxx.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__xxxx_x____xxx_x___xx_x("", ""), new object[] { exception }), 340);
                }
            }
        }

        /// <summary>
        /// Returns one path for each link whose status is UpdateAvailable or DataRepairNeeded, in
        /// link-list order. It depends on _xx___xxx__x_____x_x__x having loaded the links, and
        /// returns an empty list before that.
        /// </summary>
        public List<string> _xxx____xx__x_xx_xxxx__x()
        {
            var paths = new List<string>();
            foreach (var link in __x_x_x___x___xxx_x_xx_x)
            {
                try
                {
                    var brain = _x_x____xx__x__x____xx_x(link._x_x___x_xxx______x_x__x, link.__x___xxx_x__xxx_x_x___x, false);
                    var status = _x_xxx_xxxxx_xx_x__x____.__x_x__xxxx____xxxxx_(brain);
                    if (status == ___x__xxxxxxx___xxx_x___.__x_xx_xxx_xx_x___xxxxx.UpdateAvailable || status == ___x__xxxxxxx___xxx_x___.__x_xx_xxx_xx_x___xxxxx.DataRepairNeeded)
                    {
                        paths.Add(_xx__xxx_x__xx___xxxxx._xxx__xxx_xx_x__xxxxx_(brain));
                    }
                }
                catch (Exception exception)
                {
                    ___x___x__x___x_x__xxx.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__xxxx_x____xxx_x___xx_x("", "\u008EÅK=\u0013hK¨") + $"{link.__x___xxx_x__xxx_x_x___x}" + __xxxx_x____xxx_x___xx_x("", "_\u0004º%Ì>D{") + $"{link._x_x___x_xxx______x_x__x}" + __xxxx_x____xxx_x___xx_x("", "ãfæ\u0006") + $"{exception}", Array.Empty<object>()), 365);
                }
            }
            return paths;
        }
    }
}
