/*
 * Implements the client-side logic that reads entries and records from the client database,
 * resolves the brain each one refers to, and checks that brain's status through the brain
 * connection manager. The results are kept in lists that are exposed as read-only collections. The
 * reload method fills the entry list and the brain list, so the entry-based queries only see data
 * after it has run. The list loaded from the database stays null until its loader is called. Each
 * method that uses the client database opens its own context in a using block and disposes it
 * before returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x;
using WelreLio.____xx_x_xxxxx_xxxxx___._x_xxx_xxx_x_xx____xx_xx;
using WelreLio.____xx_x_xxxxx_xxxxx___._xxx____x_x_xx_xx__x_x__;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x._xxx____xx__xxxx__xx_x;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;
using WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
    public partial class ___xxx_x___x__xx___xx_xx : IClientLogic
    {
        /// <summary>
        /// Holds the entries that the reload method loads. The reload method replaces this list
        /// rather than changing it in place, so the existence check and the upgrade scan always
        /// read the latest load.
        /// </summary>
        private List<__x_x____x___xxxx_x_x__> _x_____xxxxxx_xxxxxx____ = new List<__x_x____x___xxxx_x_x__>();

        private readonly object _x___xxx__xxx_xxxx__xxx = new object();

        private readonly Dictionary<Guid, _xxxxxx_xxx__x_x_xx___x_> __x_x_x__x__x_x_xx___x = new Dictionary<Guid, _xxxxxx_xxx__x_x_xx___x_>();

        private readonly Dictionary<Guid, __xx____x_x_x__x__> __xx___xxx_xx____x_x__ = new Dictionary<Guid, __xx____x_x_x__x__>();

        private readonly Dictionary<Guid, __xx_x_x_xxx___x___xxxx> _x__xx_xx___xxxx_x_xxxxx = new Dictionary<Guid, __xx_x_x_xxx___x___xxxx>();

        /// <summary>
        /// Set once by the constructor from a seed string followed by four number and character
        /// pairs.
        /// </summary>
        private readonly string _x__xxxxxxxxxx__x___xx__;

        /// <summary>
        /// The dependency is resolved on the first access to Value and not when the object is
        /// built.
        /// </summary>
        private readonly Lazy<____x___xxxxx__x_x_xxx> _xx________x__x_x__xxx__;

        private readonly __x___xxxxxxx_xx_xx_xx _xxxx__x____xxxxx_x_x_x;

        private readonly IBrainDataConnectionManager __xxxx____x_xx_xx_xx_;

        private readonly _x__xx_xx__x_x__x_x__x_ __xxxx__x_xx_;

        private readonly IBrainFilePathResolverFactory _xxxxx__x_x_xx_x____x_xx;

        private readonly _x____xxxxxx____x_x_x__x __x__xxx_xxxx__x_x_xxx;

        private readonly IDependencyResolver ___x_xx____x_xx_xx_xx___;

        private readonly IClientDataConnectionManager ___x_xxxxxxxx_xx__x_xx;

        private readonly ICoreBlobStore _x___xxxxxx___xxxx_x_xxx;

        private readonly IAllowProProvider ____x____x_x_xx____x_xx;

        private readonly _x___x_x__x__xxx__xxxxx __xx__xxxx_______xxxx__;

        /// <summary>
        /// Stays null until the list loader runs, which is why the property that exposes it uses a
        /// null-conditional call.
        /// </summary>
        private List<__x__x_xxxx_x_xx___x__x_> __xx_x__xxx_xx_x_x_xx_xx;

        /// <summary>
        /// The reload method appends a brain here for each record it resolves.
        /// </summary>
        private readonly List<___x_xx_xx__x__x_x_xxx_> _xx__x__x__x_____xx___;

        /// <summary>
        /// AsReadOnly wraps the live list, so brains added later show through a wrapper that was
        /// taken earlier.
        /// </summary>
        public IReadOnlyCollection<___x_xx_xx__x__x_x_xxx_> ___x__xxxx_x_x__x_x_x_x_ {
            get {
                return _xx__x__x__x_____xx___.AsReadOnly();
            }
        }

        public IReadOnlyCollection<__x__x_xxxx_x_xx___x__x_> __x_x_xxx_xxxxx__xxx__xx {
            get {
                return __xx_x__xxx_xx_x_x_xx_xx?.AsReadOnly();
            }
        }

        /// <summary>
        /// The wrapper is bound to the list instance that exists at call time. A wrapper taken
        /// before a reload keeps showing the old entries.
        /// </summary>
        public IReadOnlyCollection<__x_x____x___xxxx_x_x__> __x__x__x___x___x___x {
            get {
                return _x_____xxxxxx_xxxxxx____.AsReadOnly();
            }
        }

        /// <summary>
        /// XORs each character with (s + 7i) % 255, where s is the sum of the first four key
        /// characters and i is the character's index. The key "ABCD" gives s = 266, so index 0 uses
        /// 11 and index 1 uses 18. Applying the function again with the same key restores the
        /// input.
        /// </summary>
        private static string _x___xx__xx_x___xxxxx__x(string text, string key) {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            }
            return new string(array);
        }

        public ___xxx_x___x__xx___xx_xx(__x___xxxxxxx_xx_xx_xx environment, IBrainDataConnectionManager brainDataConnectionManager, _x__xx_xx__x_x__x_x__x_ pathProvider, IBrainFilePathResolverFactory filePathResolverFactory, _x____xxxxxx____x_x_x__x messenger, IDependencyResolver dependencyResolver, IClientDataConnectionManager clientDataConnectionManager, ICoreBlobStore coreBlobStore, IAllowProProvider allowProProvider, _x___x_x__x__xxx__xxxxx clientService) {
            _xxxx__x____xxxxx_x_x_x = environment;
            __xxxx____x_xx_xx_xx_ = brainDataConnectionManager;
            __xxxx__x_xx_ = pathProvider;
            _xxxxx__x_x_xx_x____x_xx = filePathResolverFactory;
            __x__xxx_xxxx__x_x_xxx = messenger;
            ___x_xx____x_xx_xx_xx___ = dependencyResolver;
            ___x_xxxxxxxx_xx__x_xx = clientDataConnectionManager;
            _x___xxxxxx___xxxx_x_xxx = coreBlobStore;
            ____x____x_x_xx____x_xx = allowProProvider;
            __xx__xxxx_______xxxx__ = clientService;
            // The factory captures the constructor parameter rather than the field, so it resolves
            // through the same resolver at first use.
            _xx________x__x_x__xxx__ = new Lazy<____x___xxxxx__x_x_xxx>(delegate { return dependencyResolver.__xx___x_xx__x____xxx_x_<____x___xxxxx__x_x_xxx>(); });
            _xx__x__x__x_____xx___ = new List<___x_xx_xx__x__x_x_xxx_>();
            var stringBuilder = new StringBuilder(__x___x___x_xx___xxxxx);
            var num = 0;
            var text = _x___xx__xx_x___xxxxx__x("", "ÅÉü3'\u0087Á\u0092f");
            // Runs four times, for i = 69302, 61978, 54654 and 47330. The next value, 40006, ends
            // the loop. Each pass appends the number and then the next character of text.
            for (var i = 69302; i > 42329; i -= 7324) {
                stringBuilder.Append(i.ToString());
                stringBuilder.Append(text[num]);
                num++;
            }
            _x__xxxxxxxxxx__x___xx__ = stringBuilder.ToString();
        }

        /// <inheritdoc />
        public bool _xx_xxx______xxxxx____xx(Guid firstId, Guid secondId) {
            // Returns true only when some entry has firstId in one id field and secondId in the
            // other. The order of the pair matters, and an empty entry list gives false.
            return __x__x__x___x___x___x.Any(delegate(__x_x____x___xxxx_x_x__ entry) {
                if (entry.__x_____xxxxx___xxxxx_xx == firstId) {
                    return entry._xxx___x__x___xx__xxx__x == secondId;
                }
                return false;
            });
        }

        /// <inheritdoc />
        public void ____xx_x_x_xxx___xxxxx__(Guid firstId, Guid secondId, Guid thirdId) {
            using (var context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_()) {
                // The record is built from the three ids, and its key decides whether it already
                // exists.
                var record = _____xxxxxxx___x_xxx.___x____xxx__xxxxxxxx(firstId, secondId, thirdId);
                // Inserts and saves only when no row has this key, so repeated calls with the same
                // ids leave a single row.
                if (context._x__x_____x_xx___x__xxx_<_____xxxxxxx___x_xxx>(record.__x__xxxx_x_xx__x_x__x) == null) {
                    context._x__x__xx_x_xxxxxxxxx_xx<_____xxxxxxx___x_xxx>(record);
                    context._xx__x_xxxx_x__xxxx__x__();
                }
            }
        }

        /// <summary>
        /// Returns true as soon as a direct child folder matches the first pattern and one of its
        /// own child folders matches the second. A missing folder gives false.
        /// </summary>
        public static bool __x_x_x_x___x_x_x_xxx(string folderPath) {
            if (Directory.Exists(folderPath)) {
                try {
                    // Enumeration is lazy, so an access error can be raised while iterating inside
                    // the try block, not only here.
                    var array = Directory.EnumerateDirectories(folderPath);
                    foreach (var text in array) {
                        if (_x_xx___xxx_x_x_x_xxx_.IsMatch(Path.GetFileName(text))) {
                            var array2 = Directory.EnumerateDirectories(text);
                            foreach (var text2 in array2) {
                                if (_x__xxxxxxx_x__x_xxxx__.IsMatch(Path.GetFileName(text2))) {
                                    return true;
                                }
                            }
                        }
                    }
                } catch (UnauthorizedAccessException) {
                    // When listing is refused, falls back to probing ten fixed child names with
                    // the two-digit suffixes 00 to 09.
                    for (var i = 0; i < 10; i++) {
                        if (Directory.Exists(Path.Combine(folderPath, $"{_x___xx__xx_x___xxxxx__x("\u0088", "%èéå\u0001")}{i:D2}"))) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <inheritdoc />
        public void _x_xxxxxxxxxx__x____xxx() {
            using (var context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_()) {
                __xx_x__xxx_xx_x_x_xx_xx = context._____________x____xx__x<__x__x_xxxx_x_xx___x__x_>();
            }
        }

        /// <inheritdoc />
        public bool __x___xxx__xx__x__x_xx__() {
            using (var context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_()) {
                // The setup step runs only when both tables are empty. Otherwise the method
                // returns true without doing anything.
                if (context._____________x____xx__x<__x__x_xxxx_x_xx___x__x_>().Count == 0 && context._____________x____xx__x<__x_x____x___xxxx_x_x__>().Count == 0)
			    {
				    ___x_xx_xxxx___x____x_._xxxxx_xxxx___x__xxx__(_xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("", "\u001A \\G0Àçy\u0095&~")), 255);
                    try
					{
                        __x___xxx__xx__x__x_xx__(context);
                    }
					catch (__x_x_x_x__xx_x_x_xx_xx_ migrationException)
					{
						var builder = new StringBuilder();
						var basePath = __xxxx__x_xx_._xx_x___x__x_xx____x__x_();
						var num = 0;
						var separator = __x____x____x___xxx__x_x.GetText(_x___xx__xx_x___xxxxx__x("", "Ø\u0099×Á«\u008A"), 1, false);
						// Pairs each tuple with the entry at the same position in the exception's
						// second list, using the counter num.
						foreach (Tuple<int, int> tuple2 in migrationException._xxx__xxx_____xx__x_x__)
						{
							var num2 = migrationException._xx_xxxx_x_xxx__x__xx__[num];
							num++;
							// Numbers are formatted with two digits. A tuple (3, 7) with a paired
							// value of 5 gives a source path ending in 03 and 07 and a target path
							// ending in 03 and 05.
							var sourcePath = Path.Combine(basePath, _x___xx__xx_x___xxxxx__x("\u0085", "8\u0010i\u001Fúh%kéÝ8Ê\u0088×") + $"{tuple2.Item1:D2}", _x___xx__xx_x___xxxxx__x("ï", "æ7ÊÄâÖ\u000C¢") + $"{tuple2.Item2:D2}");
							var targetPath = Path.Combine(basePath, _x___xx__xx_x___xxxxx__x("]", "\u0018BHeú3") + $"{tuple2.Item1:D2}", _x___xx__xx_x___xxxxx__x("\u0091", "") + $"{num2:D2}");
							builder.Append(sourcePath + _x___xx__xx_x___xxxxx__x("q", "") + separator + _x___xx__xx_x___xxxxx__x("ô", "") + targetPath + _x___xx__xx_x___xxxxx__x("¦", ""));
						}
						___x_xx_xxxx___x____x_.__xx__x_xxxxx_x_xxx__x_(_xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("ÕìÄÅÝñ¤±\u008C¹³\u0082\u0087\u009B\u009AuMwuxT_[V.in", "\u00AD\u00AD«\u0090\u0095$½.¤W¡") + $"{builder}"), 274);
						__x__xxx_xxxx__x_x_xxx.__xxx_xx_xx_xxxxxxx___xx(__x____x____x___xxx__x_x.GetText(_x___xx__xx_x___xxxxx__x("\u00A0\u009E\u0081\u0095p'UelJ^gS5$*", ""), 0, false), __x____x____x___xxx__x_x.GetText(_x___xx__xx_x___xxxxx__x("òÌ·£¡ô£\u009A\u008E\u009F\u0093NijYNFIZT'?!", "ÛT²Ôd±ã¥\u0090\u0087kU"), builder.ToString()));
						// A failed setup is reported through the log and the messenger and
						// returned as false, and no exception reaches the caller.
						return false;
					}
					catch (Exception ex)
					{
						// Any other failure is also logged with its full exception text, shown to
						// the user, and turned into a false result.
						___x_xx_xxxx___x____x_.__xx__x_xxxxx_x_xxx__x_(_xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("", "D\u000B¼.h{;\u0088\u008Fr") + $"{ex}"), 282);
						__x__xxx_xxxx__x_x_xxx.__xxx_xx_xx_xxxxxxx___xx(__x____x____x___xxx__x_x.GetText(_x___xx__xx_x___xxxxx__x("¸w~|h\u000Fm]DR6\u001F;-\u000C\u0002", "³4,é\u008E6y\u0084\u009A¡þÞô"), 0, false), __x____x____x___xxx__x_x.GetText(_x___xx__xx_x___xxxxx__x("PnQEC\u0016z4?;)6\u001B\t\u001E\u0010âØüÈÄÛÛÙÏ¡\u0086·\u00AD\u0081£\u008F\u0081\u009D", ""), ex.Message));
						return false;
					}
                }
            }
            return true;
        }

        /// <inheritdoc />
        public void _xx_x____x__xx_x___xxx() {
            var list = default(List<_xxxxxxxx_xxx______xxx_x>);
            using (var context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_()) {
                // Refreshes the loaded list first. That call opens its own context while this one
                // is still open.
                _x_xxxxxxxxxx__x____xxx();
                _x_____xxxxxx_xxxxxx____ = _x__x_x______x_xx_x_____(context);
                list = context._____________x____xx__x<_xxxxxxxx_xxx______xxx_x>();
            }
            // Runs only after the context has been disposed and the entry list has been replaced.
            ____x_____xx__x__xx_();
            foreach (var entry in _x_____xxxxxx_xxxxxx____) {
                try {
                    // Resolves the brain without the optional flag. A failure here, or in the
                    // status check, is logged for this entry and the loop moves on.
                    ___x_xx_xx__x__x_x_xxx_ brain = _xx_x__xxx__x__xxxx_x__x(entry._xxx___x__x___xx__xxx__x, entry.__x_____xxxxx___xxxxx_xx, false);
                    ___x_xx_x___xxx_x__xxxx_._xxx_x__x__xx__x__x_x status = __xxxx____x_xx_xx_xx_._____xxx__x_x__x__x____(brain);
                    // Only Valid and UpgradeAvailable brains are opened. The connection is
                    // disposed before continue skips the log line below.
                    if (status == ___x_xx_x___xxx_x__xxxx_._xxx_x__x__xx__x__x_x.Valid || status == ___x_xx_x___xxx_x__xxxx_._xxx_x__x__xx__x__x_x.UpgradeAvailable) {
                        using (var connection = __xxxx____x_xx_xx_xx_._xx__x____x___xxx__x_x__(brain)) {
                            connection.__x_x_xxxxxxx_xx_x___x();
                            continue;
                        }
                    }
                    // Any other status is logged together with both ids of the entry.
                    ___x_xx_xxxx___x____x_.____xxxxx___xx__xx_x__x_(_xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("ÉðöñÉÙ\u0094Ò¬\u00A0¤¾¿\u0089\u0085\u0089\u009F\"kbvwK\u000C", "½Z;7+Ùwª") + $"{entry.__x_____xxxxx___xxxxx_xx}" + _x___xx__xx_x___xxxxx__x("$m}k\0R]PNc", "ylì1Jl,\u009FÉ¤") + $"{entry._xxx___x__x___xx__xxx__x}" + _x___xx__xx_x___xxxxx__x("ûü§\u008B\u0085\u0099bf}p<P^PLZ|m", "Ð\u000FN§þ\u008CÔI") + $"{status}" + _x___xx__xx_x___xxxxx__x("\u0013", "Q\u0011àù7w6©ð\u008C")), 326);
                } catch (Exception ex) {
                    ___x_xx_xxxx___x____x_.__xx__x_xxxxx_x_xxx__x_(_xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("èÔÕ¯¯µø«\u0089Í\u009D\u0095j~xysOWQ\u001B ;1>0E", "") + $"{entry.__x_____xxxxx___xxxxx_xx}" + _x___xx__xx_x___xxxxx__x("ª÷÷í\u0086ØÇÞ°é", "") + $"{entry._xxx___x__x___xx__xxx__x}" + _x___xx__xx_x___xxxxx__x("IN0\u0004àïáìöÉÃ\u008E\u009B", "") + $"{ex}"), 331);
                }
            }
            foreach (var record in list) {
                try {
                    // Each record that resolves is appended to the brain list. Records that throw
                    // are logged and left out.
                    ___x_xx_xx__x__x_x_xxx_ brain2 = _xx_x__xxx__x__xxxx_x__x(record._xx_x_____x__xxxxxxx, record._x_x____x___xxxx__xx_xxx, false);
                    _xx__x__x__x_____xx___.Add(brain2);
                } catch (Exception ex) {
                    ___x_xx_xxxx___x____x_.__xx__x_xxxxx_x_xxx__x_(_xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("", "áoù5®\u0099"), ex), 340);
                }
            }
        }

        /// <inheritdoc />
        public List<string> __x__x____x_xxx____x___x() {
            var list = new List<string>();
            foreach (var entry in _x_____xxxxxx_xxxxxx____) {
                try {
                    ___x_xx_xx__x__x_x_xxx_ brain = _xx_x__xxx__x__xxxx_x__x(entry._xxx___x__x___xx__xxx__x, entry.__x_____xxxxx___xxxxx_xx, false);
                    // Collects the path of each brain whose status is UpgradeRequired or
                    // UpgradeAvailable. Valid brains are skipped.
                    if (__xxxx____x_xx_xx_xx_._____xxx__x_x__x__x____(brain) is ___x_xx_x___xxx_x__xxxx_._xxx_x__x__xx__x__x_x.UpgradeRequired or ___x_xx_x___xxx_x__xxxx_._xxx_x__x__xx__x__x_x.UpgradeAvailable) {
                        list.Add(_xxxxx__x_x_xx_x____x_xx.___xx_x___x_x_xxx__xx_xx(brain));
                    }
                } catch (Exception ex) {
                    ___x_xx_xxxx___x____x_.__xx__x_xxxxx_x_xxx__x_(_xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("", "") + $"{entry.__x_____xxxxx___xxxxx_xx}" + _x___xx__xx_x___xxxxx__x("", "\\²ãÓý\u00142ÄË\u001Bp¤") + $"{entry._xxx___x__x___xx__xxx__x}" + _x___xx__xx_x___xxxxx__x("ÄÑ½xdkehJE_\u0002\u001F", "") + $"{ex}"), 365);
                }
            }
            // Empty when nothing needs an upgrade or when every entry failed to resolve.
            return list;
        }
    }
}
