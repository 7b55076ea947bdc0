/*
 * Loads stored entries from a client database and checks each one against a brain data connection
 * manager, using only collaborators passed to the constructor. Each public operation opens its own
 * short-lived client context and reads or writes inside the using block. Other work, such as
 * opening brain connections, starts only after that context is disposed. _xxx____x_xxx__xx_x_x_xx
 * fills the entry list that _x_x____x___x_xx_xx_ later scans, so that scan finds nothing until the
 * load has run. Failures for single entries are logged and skipped so the remaining entries still
 * run. ______x_x_xxx______x__ instead shows its failures to the user through the message service
 * and returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxxx_xx__xx___xxx__;
using WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_;

namespace WelreLio._x______xxxx_x_x__x_xx_ {
    using _x___x__xxxx___xx__x___x = WelreLio.___xx_x_x_x_x__xx____x__._x___x__xxxx___xx__x___x;
    public partial class _xx__x_xx_xxxx_xx___xx {
        private readonly string __xx__xxx__x__xxxxxx_x_x;
        /// <summary>
        /// Resolved from the dependency resolver only on the first access to Value, not during
        /// construction.
        /// </summary>
        private readonly Lazy<WelreLio.___xx_x_x_x_x__xx____x__.__xx_xx___xxxxxx__x__x_.__x_______xx_xx_xxxxxxx_> __x__x___x__x_xx_xxxxxxx;
        private readonly ___xx_xxxx_x_xx_x___x_x ___x_xx__x_x__x__x_xxx;
        private readonly WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IBrainDataConnectionManager _xxxxx_x_x_x__x__xxx__x;
        private readonly ___x_xxxxxx____xxxxx_xx _x_x__xx__x_x__x_x____x_;
        private readonly IBrainFilePathResolverFactory __xxx_x_xx__x_x__x_x__;
        private readonly WelreLio.___xx_x_x_x_x__xx____x__.UserMessageService _x_x_x___xxxxxxxx_xxx__;
        private readonly IServerLogicConnectorFactory _xxx_x_______x_x_xx_x_x;
        private readonly WelreLio.Core.IDependencyResolver _x__xx_x_x__xx_x_xxxxxx_;
        private readonly ____xx_xxx_xxxxxxx_xx__x __x_x_xx_xx___xxxx_x___x;
        private readonly IClientDataConnectionManager _x___x_x__x__x_xxx__x;
        private readonly WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.ICoreBlobStore _xx____xx_x__x__x___xxx;
        /// <summary>
        /// Stays null until a loading method assigns it, which is why the matching property uses a
        /// null-conditional call.
        /// </summary>
        private List<__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx> _xxx_xx_xx__xxxxxx__x;
        private readonly List<_x___x__xxxx___xx__x___x> ___x__xx_____x_x_x_x___x;
        /// <summary>
        /// AsReadOnly wraps the live list without copying it, so callers also see items that
        /// _xxx____x_xxx__xx_x_x_xx appends later.
        /// </summary>
        public System.Collections.Generic.IReadOnlyCollection<_x___x__xxxx___xx__x___x> __xx___x_xx_x_x_xxxxxx_x {
            get {
                return ___x__xx_____x_x_x_x___x.AsReadOnly();
            }
        }
        /// <summary>
        /// Returns null rather than an empty collection until __x_xxxx______xxxx_xxx__ or
        /// _xxx____x_xxx__xx_x_x_xx has loaded the list.
        /// </summary>
        public System.Collections.Generic.IReadOnlyCollection<__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx> _x_x_x_xx___xx__x_xxxx__ {
            get {
                return _xxx_xx_xx__xxxxxx__x?.AsReadOnly();
            }
        }
        public System.Collections.Generic.IReadOnlyCollection<__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x> __x____xx__x_xxx__xx_x {
            get {
                return __xxx_xx_xxx_____xxxx__x.AsReadOnly();
            }
        }
        /// <summary>
        /// Starts empty so the property above and the change scan work before any load;
        /// _xxx____x_xxx__xx_x_x_xx replaces the whole list.
        /// </summary>
        private List<__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x> __xxx_xx_xxx_____xxxx__x = new List<__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>();
        private readonly object __xx__x_xx___x_x______xx = new object();
        private readonly Dictionary<Guid, __x__xx___x________xx> _x_xx____xx______xx_x_ = new Dictionary<Guid, __x__xx___x________xx>();
        private readonly Dictionary<Guid, _x_x__x____xxx___x> _xxxxx__x____xx____xx_x_ = new Dictionary<Guid, _x_x__x____xxx___x>();
        private readonly Dictionary<Guid, _x____x____xxxx__xx__x_> __xx_xx__x__xx__x_x_xxx_ = new Dictionary<Guid, _x____x____xxxx__xx__x_>();
        /// <summary>
        /// Stores each collaborator as given; apart from that, it only creates the lazy resolver
        /// and builds the string field below.
        /// </summary>
        public _xx__x_xx_xxxx_xx___xx(___xx_xxxx_x_xx_x___x_x appContext, WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IBrainDataConnectionManager brainDataConnectionManager, ___x_xxxxxx____xxxxx_xx pathProvider, IBrainFilePathResolverFactory filePathResolverFactory, WelreLio.___xx_x_x_x_x__xx____x__.UserMessageService messageService, IServerLogicConnectorFactory serverLogicConnectorFactory, WelreLio.Core.IDependencyResolver dependencyResolver, ____xx_xxx_xxxxxxx_xx__x options, IClientDataConnectionManager clientDataConnectionManager, WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.ICoreBlobStore blobStore) {
            ___x_xx__x_x__x__x_xxx = appContext;
            _xxxxx_x_x_x__x__xxx__x = brainDataConnectionManager;
            _x_x__xx__x_x__x_x____x_ = pathProvider;
            __xxx_x_xx__x_x__x_x__ = filePathResolverFactory;
            _x_x_x___xxxxxxxx_xxx__ = messageService;
            _xxx_x_______x_x_xx_x_x = serverLogicConnectorFactory;
            _x__xx_x_x__xx_x_xxxxxx_ = dependencyResolver;
            __x_x_xx_xx___xxxx_x___x = options;
            _x___x_x__x__x_xxx__x = clientDataConnectionManager;
            _xx____xx_x__x__x___xxx = blobStore;
            __x__x___x__x_xx_xxxxxxx = new Lazy<WelreLio.___xx_x_x_x_x__xx____x__.__xx_xx___xxxxxx__x__x_.__x_______xx_xx_xxxxxxx_>(() => _x__xx_x_x__xx_x_xxxxxx_.___xxxxxx_x__x__x_x_x__x<WelreLio.___xx_x_x_x_x__xx____x__.__xx_xx___xxxxxx__x__x_.__x_______xx_xx_xxxxxxx_>());
            ___x__xx_____x_x_x_x___x = new List<_x___x__xxxx___xx__x___x>();
            // The string starts from __x_x_xx_x_x_x_x__xx____, and each loop pass appends a number
            // followed by one character of the decoded suffix.
            var builder = new StringBuilder(__x_x_xx_x_x_x_x__xx____);
            var index = 0;
            var suffix = __x_x_x____x___xx__x____("dRr~< .\u001B\u0001CAL", "");
            // The loop runs four times, for 69302, 61978, 54654 and 47330; the next value, 40006,
            // fails the bound, so only suffix[0] to suffix[3] are used and the suffix needs at
            // least four characters.
            for (int value = 69302; value > 42329; value -= 7324)
            {
                builder.Append(value.ToString());
                builder.Append(suffix[index]);
                index++;
            }
            __xx__xxx__x__xxxxxx_x_x = builder.ToString();
        }
        /// <summary>
        /// Adds the record built from the three ids only when no record with the same key exists,
        /// so repeated calls with the same ids insert it once.
        /// </summary>
        public void ____xx_____xxxxxxxx_x_xx(Guid firstId, Guid secondId, Guid thirdId) {
            using (var context = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx())
            {
                var record = __xxxxx___xx___xx_xxx___._x__xxxx_x_____x___x._xx____xxxx_x_xx_x___x(firstId, secondId, thirdId);
                if (context.____x__xxxxxx___xx__x___<__xxxxx___xx___xx_xxx___._x__xxxx_x_____x___x>(record.____xx_xx__xxx__xxx___x_) == null)
                {
                    context._____xxx_______x_xx___x_(record);
                    // Saving happens only in the insert branch, so an existing record leaves the
                    // database untouched.
                    context.___x_xx_x_x__x_xx_x_x__();
                }
            }
        }
        /// <summary>
        /// Reversible character transform: each character is XORed with (seed + index * 7) % 255,
        /// so applying it twice with the same key returns the input. The key needs at least four
        /// characters, because the first four are read without a length check.
        /// </summary>
        private static string __x_x_x____x___xx__x____(string text, string key) {
            // The seed is the sum of the first four key characters, cast back to char so it wraps
            // modulo 65536.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }
        /// <summary>
        /// Looks exactly two levels deep: a child folder matching the first pattern must directly
        /// contain a folder matching the second. A missing path returns false instead of throwing.
        /// </summary>
        public static bool __x____x_xx_x_x_____xxxx(string path) {
            if (System.IO.Directory.Exists(path))
            {
                foreach (var directory in System.IO.Directory.EnumerateDirectories(path))
                {
                    // Only the folder name is matched, not its full path.
                    if (_x_x_xx_x_x_xx_xxx_x_x.IsMatch(System.IO.Path.GetFileName(directory)))
                    {
                        foreach (var subdirectory in System.IO.Directory.EnumerateDirectories(directory))
                        {
                            // The first match ends the whole search, so no later folders are
                            // enumerated.
                            if (__xx__xx_xxxxxxxx____x_.IsMatch(System.IO.Path.GetFileName(subdirectory)))
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the cached list with a fresh read on each call; the context is disposed as soon
        /// as the read completes.
        /// </summary>
        public void __x_xxxx______xxxx_xxx__() {
            using (var context = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx())
                _xxx_xx_xx__xxxxxx__x = context.___x__xx__x__xx__x__x_x<__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx>();
        }

        /// <summary>
        /// Runs the setup overload only when both tables are empty. It returns true both after that
        /// setup succeeds and when data already exists, so true does not mean setup ran.
        /// </summary>
        public bool ______x_x_xxx______x__() {
            using (var context = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx()) {
                if (context.___x__xx__x__xx__x__x_x<__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx>().Count == 0 && context.___x__xx__x__xx__x__x_x<__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>().Count == 0)
                {
                    ____xx_x___xxxxxx_x__.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("", ""), Array.Empty<object>()), 174);
                    try {
                        // The overload receives the same open context, so its work finishes before
                        // the using block disposes it.
                        ______x_x_xxx______x__(context);
                        return true;
                    }
                    catch (__x___xxx_______x____ exception) {
                        var report = new StringBuilder();
                        // Both paths in each report line are built under this base directory.
                        var baseDirectory = _x_x__xx__x_x__x_x____x_.____xx___xx__x__x__x__x();
                        var index = 0;
                        var separator = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x_x_x____x___xx__x____("z4?;)L+\u0002\u0016\u0017ëÇöãâÇÁÐÑ\u00AD¨¦ª", ""), 1, false);
                        foreach (Tuple<int, int> pair in exception.__x___xxx_xxx_x___x_xxx)
                        {
                            var otherNumber = exception.__xx_xxxxxxx__xxx__x____[index];
                            index++;
                            // Each number is zero-padded to two digits, so a pair (3, 12) yields
                            // path segments ending in 03 and 12.
                            var firstPath = Path.Combine(baseDirectory, __x_x_x____x___xx__x____("÷", "K²ÐÓ") + String.Format("{0:D2}", pair.Item1), __x_x_x____x___xx__x____(">", "â7\u0011Q?j\u0016õ") + String.Format("{0:D2}", pair.Item2));
                            // The second path keeps the pair's first number but takes its last
                            // segment from the matching entry of the parallel list instead of
                            // Item2.
                            var secondPath = Path.Combine(baseDirectory, __x_x_x____x___xx__x____(">", "Ðz\u0008\u0018Ã,êb") + String.Format("{0:D2}", pair.Item1), __x_x_x____x___xx__x____("5", "") + String.Format("{0:D2}", otherNumber));
                            report.Append(firstPath + __x_x_x____x___xx__x____("f", "") + separator + __x_x_x____x___xx__x____("\u0017", "") + secondPath + __x_x_x____x___xx__x____("³", ""));
                        }
                        // The full report is logged, then passed to the user message as its single
                        // format argument.
                        ____xx_x___xxxxxx_x__._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("", "Ñu!a@\u0096CØ") + String.Format("{0}", report), Array.Empty<object>()), 193);
                        _x_x_x___xxxxxxxx_xxx__._xx__xxxxxxxxx_x_xxx_x__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x_x_x____x___xx__x____("", "ÅHÏùù\u0004\u0007þÄ"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x_x_x____x___xx__x____("\u0088¦©\u008D\u009BÞµ\u008CgdzPGPsXP# :9\u0015\u001B", "º\u008D&_7\u0014æÕ"), new[] { report.ToString() }));
                        return false;
                    }
                    catch (Exception exception) {
                        ____xx_x___xxxxxx_x__._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("", "\\ÄÛç\u0093]÷2¦\u009C¹") + String.Format("{0}", exception), Array.Empty<object>()), 201);
                        _x_x_x___xxxxxxxx_xxx__._xx__xxxxxxxxx_x_xxx_x__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x_x_x____x___xx__x____("", "4ÖYß¢TC8P4MØ"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x_x_x____x___xx__x____(" \u001E\u0001\u0015ó¦ÊäïËÙæË¹®\u00A0²\u0088\u008C¸\u0094\u008Bth|pQF^P|^2,", ""), new[] { exception.Message }));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// All three lists are read in one context, which is disposed before any per-entry work
        /// opens brain connections.
        /// </summary>
        public void _xxx____x_xxx__xx_x_x_xx() {
            List<__xxxxx___xx___xx_xxx___.___xxx__xxxx_xxxx_______> storedItems;
            using (var context = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx()) {
                _xxx_xx_xx__xxxxxx__x = context.___x__xx__x__xx__x__x_x<__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx>();
                // This assignment replaces the list that the property and _x_x____x___x_xx_xx_
                // read.
                __xxx_xx_xxx_____xxxx__x = __x__xx__xx_xx_x_x__x_x(context);

                storedItems = context.___x__xx__x__xx__x__x_x<__xxxxx___xx___xx_xxx___.___xxx__xxxx_xxxx_______>();
            }

            __xx____x_xxx__x_xx_x();

            // Each entry is resolved on its own; a throw is caught inside the loop so the
            // remaining entries still run.
            foreach (var entry in __xxx_xx_xxx_____xxxx__x) {
                try {
                    var brain = ______x_x_x_xx_x_xx_xxx(entry.__xxx_x__x_x_xxxx_____x_, entry.__xxxxxxxxx_xxxxx___, false);
                    var status = _xxxxx_x_x_x__x__xxx__x.___xx_xx____x_xx______(brain);
                    // Only a Valid status opens a connection; every other status falls through to
                    // the log line, which includes the status value.
                    if (status == _x__xxx_xx_xxxxx__xxx_xx.Valid) {
                        using (var connection = _xxxxx_x_x_x__x__xxx__x.__x_xx_xxx_xxx_xx__xx_xx(brain)) {
                            connection.__xx__xxxx_x___x__xxxxxx();
                            // The using block disposes the connection before continue moves to the
                            // next entry, which skips the log line below.
                            continue;
                        }
                    }
                    ____xx_x___xxxxxx_x__._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("", "") + String.Format("{0}", entry.__xxxxxxxxx_xxxxx___) + __x_x_x____x___xx__x____("", "\u0082©,\u0019Ö}B") + String.Format("{0}", entry.__xxx_x__x_x_xxxx_____x_) + __x_x_x____x___xx__x____("°\u0085èÒÎ\u00A0ª®¥¸Ä\u0098\u0086\u0098um56", "") + String.Format("{0}", status) + __x_x_x____x___xx__x____("\u0094", "Ájn ¨\nÌð"), Array.Empty<object>()), 245);
                } catch (Exception exception) {
                    ____xx_x___xxxxxx_x__._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("3\u001Dêæôü¿ÒÂ\u0094Ò¬\u00A0¤¾¿\u0089\u0085\u0089\u009F\"kbvwK\u000C", " ¶ËÒ\nMtºs«ÜÃ,") + String.Format("{0}", entry.__xxxxxxxxx_xxxxx___) + __x_x_x____x___xx__x____(":GG]\u0016H7. y", "¦?oÄý$") + String.Format("{0}", entry.__xxx_x__x_x_xxxx_____x_) + __x_x_x____x___xx__x____("4\u0001mWUX4?;6\u000E]N", "KIºÊ\u00A0ä\"ðO¢¹\u001D\u0007Þ|") + String.Format("{0}", exception), Array.Empty<object>()), 250);
                }
            }

            // Stored items that resolve are appended to the list behind __xx___x_xx_x_x_xxxxxx_x;
            // items that throw are logged with the exception and left out.
            foreach (var item in storedItems) {
                try {
                    var brain = ______x_x_x_xx_x_xx_xxx(item._xx__xxx_x_xxx_xx___x_x_, item._xxx___x_x_xx__xx_xxxx_, false);
                    ___x__xx_____x_x_x_x___x.Add(brain);
                }
                catch (Exception exception) {
                    ____xx_x___xxxxxx_x__._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("kUR.,4w*\nL\u0014\u001Fõ¨îõþÁØÁú¯©º°¤\u0097Ê\u0097\u0097r'lg}JDpMK)\u001E-5\u0001I\u0014\u0002\u001B¥øüºÄÐÌÓÍ°¢½·ÚÇ\u0095Å\u0081", "¦8\u0007Gïê\u00908%<"), new object[] { exception }), 259);
                }
            }
        }

        /// <summary>
        /// Returns the file paths of entries whose status is ModifiedLocal or Conflicted, in entry
        /// order. It scans only the list loaded by _xxx____x_xxx__xx_x_x_xx, so before that load it
        /// returns an empty list.
        /// </summary>
        public List<string> _x_x____x___x_xx_xx_() {
            var changedFiles = new List<string>();
            foreach (var entry in __xxx_xx_xxx_____xxxx__x) {
                try {
                    var brain = ______x_x_x_xx_x_xx_xxx(entry.__xxx_x__x_x_xxxx_____x_, entry.__xxxxxxxxx_xxxxx___, false);
                    var status = _xxxxx_x_x_x__x__xxx__x.___xx_xx____x_xx______(brain);
                    if (status == _x__xxx_xx_xxxxx__xxx_xx.ModifiedLocal || status == _x__xxx_xx_xxxxx__xxx_xx.Conflicted) {
                        changedFiles.Add(__xxx_x_xx__x_x__x_x__._xx_xxx_x____xx_________(brain));
                    }
                } catch (Exception exception) {
                    ____xx_x___xxxxxx_x__._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("\u0089·´\u0088\u008E\u0096Ùug/`|HBVX4\"n7.\u0002\u0003\u001FX\u001Bçùõ»ÄÆÂ\u0097Ü·\u00ADº´Á", "{,ó4üÐGÍæ0Ë¦u½·Ï}Ô") + String.Format("{0}", entry.__xxxxxxxxx_xxxxx___) + __x_x_x____x___xx__x____("¨îøù\u0084ÞÁÜ²ç", "") + String.Format("{0}", entry.__xxx_x__x_x_xxxx_____x_) + __x_x_x____x___xx__x____("ÂÓ¿zjugjLC]\0a", "ñèû\u0016\u0007\u00AD") + String.Format("{0}", exception), Array.Empty<object>()), 284);
                }
            }
            return changedFiles;
        }
    }
}
