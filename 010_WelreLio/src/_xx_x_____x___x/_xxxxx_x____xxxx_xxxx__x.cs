/*
 * Ties entries kept in a client database to brain data reached through injected services. The load
 * method reads two tables and a link table over one short-lived connection. It then checks each
 * entry's brain status and runs a call on entries in one given state, and resolves each link into
 * a brain added to a list exposed read-only. A separate method runs a setup step only when both
 * tables are empty, and turns any failure into a logged report, a user message and a false result.
 * The path method reads the entry list filled by the load method, so it returns an empty list
 * until that load has run.
 */
using System;
using System.IO;
using System.Collections.Generic;
using WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x;
using WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x;
using WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__;

namespace WelreLio._xx_x_____x___x
{
    public partial class _xxxxx_x____xxxx_xxxx__x
    {
        /// <summary>
        /// Built once in the constructor from a starting text plus four number and character pairs,
        /// and never changed afterward.
        /// </summary>
        private readonly string __xxxx_____xx_x_xxx_____;
        /// <summary>
        /// The service is fetched from the dependency resolver only on the first access to Value,
        /// so construction does not need it to be available yet.
        /// </summary>
        private readonly Lazy<WelreLio._____x__x__x__xxx_______.__x_x__x_xxx___xx___x_.__xx_xx_x_xxx___> __x__x___xxxxx__xxx_x_x;
        private readonly _x_x__x_x__xxx___x_x___ __xxxx_x__xx_xx___xx_xx;
        private readonly WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.IBrainDataConnectionManager _xx_x__xxx__x_x_xxx__;
        private readonly __xxx__xx_x_x______x_xxx __xx_x__x_x_xxx_x_xxx_x_;
        private readonly WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___.IBrainFilePathResolverFactory __xx_xxx_x_xx__xxx_x_x;
        private readonly WelreLio._____x__x__x__xxx_______.___x____xx_____x_____x_x ___x__x___x_xx__xxxx__;
        private readonly IServerLogicConnectorFactory _xxxxx__x____xxxxx__xx;
        private readonly WelreLio.Core.IDependencyResolver _x__x_x__x_x_x__xx_x_xx;
        private readonly _x_x_x___xxx_xxx_xxx_xxx _x____x_xxx_xx_x___xx;
        private readonly IClientDataConnectionManager _x__x___xx_x___x_____xx_;
        private readonly WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.ICoreBlobStore _x__xxxxxx_xx_x___x___xx;
        private List<_xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx> __xx___x_xxx_x_x_x__x_x_;
        private readonly List<WelreLio._____x__x__x__xxx_______.__x___x_x__x_x_xx_x_x_> __x______x__x_xxxx__xxx;

        /// <summary>
        /// Wraps the live list, so callers see later additions but cannot change the list
        /// themselves.
        /// </summary>
        public IReadOnlyCollection<WelreLio._____x__x__x__xxx_______.__x___x_x__x_x_xx_x_x_> _x__x__xxx_x___x__xxx_x_ => __x______x__x_xxxx__xxx.AsReadOnly();

        public IReadOnlyCollection<_xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx> _x_x___x_xx___x__xxx__x => __xx___x_xxx_x_x_x__x_x_?.AsReadOnly();

        public IReadOnlyCollection<_xxx__x_x__xx_x_x_xxxx__.____xx_x_____x_x_xx__x__> __x__x___xx_x____x_x___ => _____xx_xx___x_____xx_xx.AsReadOnly();


        /// <summary>
        /// Starts empty and is replaced wholesale by the load method; the path method iterates it,
        /// so it yields nothing before a load.
        /// </summary>
        private List<_xxx__x_x__xx_x_x_xxxx__.____xx_x_____x_x_xx__x__> _____xx_xx___x_____xx_xx = new List<_xxx__x_x__xx_x_x_xxxx__.____xx_x_____x_x_xx__x__>();

        private readonly object _x_xxx___x_xxx___xxxx__x = new object();

        private readonly Dictionary<Guid, WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x._xxxx_xx_x_x_xx__x___x__> __xxx_x__xx___x____x_x__ = new Dictionary<Guid, WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x._xxxx_xx_x_x_xx__x___x__>();
        private readonly Dictionary<Guid, WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x.___x____x_x____________> _x_x_xxxx_x__xx_xxxx__x_ = new Dictionary<Guid, WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x.___x____x_x____________>();
        private readonly Dictionary<Guid, WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x.__xxxxxxxx_xx_x____xx__x> _x_x_xx__x_xx_xxxx_xx__x = new Dictionary<Guid, WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x.__xxxxxxxx_xx_x____xx__x>();

        public _xxxxx_x____xxxx_xxxx__x(_x_x__x_x__xxx___x_x___ __x_x________xxxx___x_xx, WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.IBrainDataConnectionManager ____x__x_x_xxxx_____xxx_, __xxx__xx_x_x______x_xxx _xxxx_x_xx___x__xxx_xx, WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___.IBrainFilePathResolverFactory ___xx__xxxxx___x__x_xxx_, WelreLio._____x__x__x__xxx_______.___x____xx_____x_____x_x _xx__xxx___xx_x_xxxxxx, IServerLogicConnectorFactory __xx__xx____xxxx_xxx_xx_, WelreLio.Core.IDependencyResolver ____x____x_xxx__x___xxx, _x_x_x___xxx_xxx_xxx_xxx _xx_xx_xxx__x_xx____xxx_, IClientDataConnectionManager _xx_xxx_xxx_______xx, WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.ICoreBlobStore _xx_xxxx__xxxxx__xx__x__)
        {
            __xxxx_x__xx_xx___xx_xx = __x_x________xxxx___x_xx;
            _xx_x__xxx__x_x_xxx__ = ____x__x_x_xxxx_____xxx_;
            __xx_x__x_x_xxx_x_xxx_x_ = _xxxx_x_xx___x__xxx_xx;
            __xx_xxx_x_xx__xxx_x_x = ___xx__xxxxx___x__x_xxx_;
            ___x__x___x_xx__xxxx__ = _xx__xxx___xx_x_xxxxxx;
            _xxxxx__x____xxxxx__xx = __xx__xx____xxxx_xxx_xx_;
            _x__x_x__x_x_x__xx_x_xx = ____x____x_xxx__x___xxx;
            _x____x_xxx_xx_x___xx = _xx_xx_xxx__x_xx____xxx_;
            _x__x___xx_x___x_____xx_ = _xx_xxx_xxx_______xx;
            _x__xxxxxx_xx_x___x___xx = _xx_xxxx__xxxxx__xx__x__;
            // The lambda captures the resolver parameter and runs only when Value is first read,
            // not here.
            __x__x___xxxxx__xxx_x_x = new Lazy<WelreLio._____x__x__x__xxx_______.__x_x__x_xxx___xx___x_.__xx_xx_x_xxx___>(() => ____x____x_xxx__x___xxx.____x_x_xx__xxxxxx_x__xx<WelreLio._____x__x__x__xxx_______.__x_x__x_xxx___xx___x_.__xx_xx_x_xxx___>());

            __x______x__x_xxxx__xxx = new List<WelreLio._____x__x__x__xxx_______.__x___x_x__x_x_xx_x_x_>();


            // Starts from an existing text, and the loop below appends number and character pairs
            // to it.
            var builder = new System.Text.StringBuilder(_xx_x___xx_xx__x__xxx);
            int index = 0;
            var characters = _xxx__xx__xxx__xx_xx_x("ûß\u0089û»¥¥¦\u008EÞÊÉ", "¼¢9\u0015H");
            // Counts down by 7324 while above 42329: 69302, 61978, 54654 and 47330 are appended,
            // then 40006 ends the loop, so characters must hold at least four elements.
            for (int number = 69302; number > 42329; number -= 7324)
            {
                builder.Append(number.ToString());
                builder.Append(characters[index]);
                index++;
            }
            __xxxx_____xx_x_xxx_____ = builder.ToString();
        }

        /// <summary>
        /// Opens a fresh client connection for each call and disposes it at the end. The record is
        /// built from the three ids and looked up by its own key; it is written, followed by the
        /// second connection call, only when that lookup returns null, so a record whose key is
        /// already present is not written again.
        /// </summary>
        public void _x__x________x________x(Guid _x__x__x___x_xxx____x_x, Guid _xxxx_x_x__x__x_x__xx___, Guid _xxx__x___xx_xxx__x____)
        {
            using (var connection = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                var record = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x___x___xx_xx_xxx_xx_x_.__xxx_xx_xx___xxx_x_xx__(_x__x__x___x_xxx____x_x, _xxxx_x_x__x__x_x__xx___, _xxx__x___xx_xxx__x____);
                if (connection.__xx_xxx_xxxxxxxxxxx___x<WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x___x___xx_xx_xxx_xx_x_>(record.___xxx_x___x_xx____x_) == null)
                {
                    connection.___xx__xx_xxxx___xxxx___<WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x___x___xx_xx_xxx_xx_x_>(record);
                    connection.__________xx___x_xx__xx();
                }
            }
        }

        /// <summary>
        /// Searches exactly two directory levels below the given path and returns true at the first
        /// match. For root/A/B the result is true only if "A" fits the first pattern and "B" fits
        /// the second. A path that does not exist yields false without any enumeration.
        /// </summary>
        public static bool _xx_____xx_x__xx_x_xx(string _x_x____x__x__x____x_)
        {
            if (Directory.Exists(_x_x____x__x__x____x_))
            {
                foreach (var directory in Directory.EnumerateDirectories(_x_x____x__x__x____x_))
                {
                    if (_xxx___x___xx____xxxxxx.IsMatch(Path.GetFileName(directory)))
                    {
                        foreach (var subDirectory in Directory.EnumerateDirectories(directory))
                        {
                            if (_x__x_x_x_xx_xxx_x_____.IsMatch(Path.GetFileName(subDirectory)))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces the cached list with a fresh read; the previous list object is dropped, not
        /// merged.
        /// </summary>
        public void _x_x___x___x___xxxxx_x()
        {
            using (var connection = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                __xx___x_xxx_x_x_x__x_x_ = connection.__xx_xx_x_x_xxx_xx_x_xxx<_xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx>();
            }
        }

        /// <summary>
        /// Returns true at once when either table already has rows. When both are empty it logs,
        /// runs the overload on the same connection, and returns true if that completes. Any
        /// failure is logged, shown to the user and returned as false, so callers learn of failure
        /// only through the result.
        /// </summary>
        public bool _x__x_xx_x___x____xxx_()
        {
            using (var connection = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                // Both reads use one connection, and && means the second table is read only when
                // the first is empty.
                if (connection.__xx_xx_x_x_xxx_xx_x_xxx<_xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx>().Count == 0 &&
                    connection.__xx_xx_x_x_xxx_xx_x_xxx<_xxx__x_x__xx_x_x_xxxx__.____xx_x_____x_x_xx__x__>().Count == 0)
                {
                    _x__xx_xxx___xxx__x___x_._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("ôÈ·¯¼¨«\u008F\u0083\u0093Ûwe1jzUY[I'i=2*\u0004L\u0017\u001Bõé¡", "^=SÆ\u008D´z¥E\u007F"), System.Array.Empty<object>()), 165);

                    try
                    {
                        _x__x_xx_x___x____xxx_(connection);
                        return true;
                    }
                    catch (___x_x__x_x_xx__x__xx_x_ exception)
                    {
                        // The exception carries a list of pairs and a parallel list of targets
                        // read by the same running index, so the target list must be at least as
                        // long as the pair list. Each report line joins a source path built from
                        // both pair values to a target path built from the first pair value and
                        // the matching target.
                        var report = new System.Text.StringBuilder();
                        var rootPath = __xx_x__x_x_xxx_x_xxx_x_._xxxxxx_x_____xx__xxxxx();
                        int index = 0;
                        var arrow = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_xxx__xx__xxx__xx_xx_x("êÄÏ«¹ü\u009B\u0092\u0086\u0087\u009B·arQvNAB\\_79", "!x|B\u0003QP@\u001BZ\\"), 1, false);
                        foreach (var pair in exception._xx_x_x__x_x__x__xxxx_xx)
                        {
                            int target = exception.___xxx_xx___xxx__x_x_x_[index];
                            index++;
                            // Numbers are padded to two digits, so the pair (3, 7) gives path
                            // segments ending in "03" and "07".
                            var sourcePath = System.IO.Path.Combine(rootPath, _xxx__xx__xxx__xx_xx_x("\u0002", "OwBN\u0087\u000C") + string.Format("{0:D2}", pair.Item1), _xxx__xx__xxx__xx_xx_x("/", "S,") + string.Format("{0:D2}", pair.Item2));
                            var targetPath = System.IO.Path.Combine(rootPath, _xxx__xx__xxx__xx_xx_x("_", "Ã«Ã¤éÃ¥ÒÊ") + string.Format("{0:D2}", pair.Item1), _xxx__xx__xxx__xx_xx_x("\u0001", "¥\u0013´ÕåG\u00960\u008FUxj`") + string.Format("{0:D2}", target));
                            report.Append(sourcePath + _xxx__xx__xxx__xx_xx_x("\u0096", "Ö;e?\u0010É") + arrow + _xxx__xx__xxx__xx_xx_x("\u0081", "\u0091É\u0094±5[]VÖ¶S\u0010Í/") + targetPath + _xxx__xx__xxx__xx_xx_x("\u0099", "{9:\\i"));
                        }

                        // The whole report is logged before the dialog shows it, so the details
                        // stay in the log after the user dismisses it.
                        _x__xx_xxx___xxx__x___x_.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("n![", "+ÃÄ¥»e") + string.Format("{0}", report), System.Array.Empty<object>()), 184);
                        ___x__x___x_xx__xxxx__.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_xxx__xx__xxx__xx_xx_x("", "s\u000Eq<gMt{?qKugT"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_xxx__xx__xxx__xx_xx_x("ÿ³º\u00A0¤ó¦\u0099\u0093\u0090oCjo^KETU)$:&", "#+ÐÏÞ\u0099«X9Â£\u0018"), new string[] {report.ToString()}));
                        return false;
                    }
                    catch (Exception exception2)
                    {
                        // Other failures log the full exception, but only its Message reaches the
                        // user.
                        _x__xx_xxx___xxx__x___x_.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("CEbk2[", "æj\u000Eh^R\u000C\u000B@") + string.Format("{0}", exception2), System.Array.Empty<object>()), 192);
                        ___x__x___x_xx__xxxx__.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_xxx__xx__xxx__xx_xx_x("Ay`vR\tkGN,8\u00051+\n\u0008", "WYZt\u0010?Ù½\u0080"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_xxx__xx__xxx__xx_xx_x("", "à`ÖÂTIô"), new string[] {exception2.Message}));
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// All three tables are read over one connection, which is closed before any per-entry work
        /// begins. Entry and link failures are caught one at a time and logged, so a bad item does
        /// not stop the rest of the loop.
        /// </summary>
        public void ____x_x_x_x__xxx__x___x_()
        {
            List<WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._xx_x_x_____xxxxxx__x> links;
            using (var connection = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                __xx___x_xxx_x_x_x__x_x_ = connection.__xx_xx_x_x_xxx_xx_x_xxx<_xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx>();
                // The helper receives the still-open connection and its result replaces the entry
                // list.
                _____xx_xx___x_____xx_xx = __x_xxxx_xx_x_xx____x_xx(connection);
                links = connection.__xx_xx_x_x_xxx_xx_x_xxx<_xxx__x_x__xx_x_x_xxxx__._xx_x_x_____xxxxxx__x>();
            }

            // Runs after the connection has been disposed and before any entry is checked.
            ________xxx_x__x____x_x();

            foreach (var entry in _____xx_xx___x_____xx_xx)
            {
                try
                {
                    // Every resolve in this file passes false as the third argument.
                    var brain = _x____xxx_x_x_xxxxxxx__(entry.___x___x_xx_x__x__xxxx_, entry._xxx___x___xxxxxxx___xxx, false);
                    var status = _xx_x__xxx__x_x_xxx__.__xxxx_x_x_____xxx_xxx(brain);

                    // Only this status opens a data connection for the entry and makes the call;
                    // any other status is logged with the entry's two fields and the status value.
                    if (status == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxx_xx__xx__x__x_x_x_.___x_xx__xxxx_x__xxx)
                    {
                        // The data connection lives only for this single call and is disposed
                        // right after it.
                        using (var dataConnection = _xx_x__xxx__x_x_xxx__._xxxxxx____xxx__x_xx_xxx(brain))
                        {
                            dataConnection._____x_xxx_x___x_xx_x_();
                        }
                    }
                    else
                    {
                        _x__xx_xxx___xxx__x___x_.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("", "T:Z¤\u0087Õ\u0080øj") + string.Format("{0}", entry._xxx___x___xxxxxxx___xxx) + _xxx__xx__xxx__xx_xx_x(".ssQ\nDKZ4m", "2ÐW³ú³lé") + string.Format("{0}", entry.___x___x_xx_x__x__xxxx_) + _xxx__xx__xxx__xx_xx_x("ðÅ¨\u0092\u008Eckqd{\u0005_G[5-uv", "]=\u000C8\u0003È¬Ð") + string.Format("{0}", status) + _xxx__xx__xxx__xx_xx_x("ç", "Ò\u0087Á\u00ADÜØWÐi"), System.Array.Empty<object>()), 236);
                    }
                }
                catch (Exception exception3)
                {
                    // Logging here instead of rethrowing lets the remaining entries and the link
                    // loop still run.
                    _x__xx_xxx___xxx__x___x_.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("", "\u0084æÖ·ûÂ\u0086(") + string.Format("{0}", entry._xxx___x___xxxxxxx___xxx) + _xxx__xx__xxx__xx_xx_x("", "") + string.Format("{0}", entry.___x___x_xx_x__x__xxxx_) + _xxx__xx__xxx__xx_xx_x("Y^ÀôðÿÑÜÆÙÓþë", "\u0012\u00A0i[Ìgb") + string.Format("{0}", exception3), System.Array.Empty<object>()), 241);
                }
            }

            // Links are resolved the same way, and each resolved brain is appended. The list is
            // not cleared first, so a second load appends the links again.
            foreach (var link in links)
            {
                try
                {
                    var brain = _x____xxx_x_x_xxxxxxx__(link._xxxxx__x__xxx__x___x__, link._x__x___x__x__xxx_____x, false);
                    __x______x__x_xxxx__xxx.Add(brain);
                }
                catch (Exception exception4)
                {
                    // A link that fails to resolve is logged with its exception object and is not
                    // added.
                    _x__xx_xxx___xxx__x___x_.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("!«Ê¥¢È\x08c", "W&Ù\u0012\tË¨Å\\"), exception4), 250);
                }
            }
        }

        /// <summary>
        /// Resolves each brain again and queries its status afresh instead of reusing results from
        /// the load. An entry is skipped when its status is not accepted or when resolving it
        /// throws, so the result can be shorter than the entry list.
        /// </summary>
        public List<string> _xxxx___x__x__xxxxx_xx()
        {
            var paths = new List<string>();
            foreach (var entry in _____xx_xx___x_____xx_xx)
            {
                try
                {
                    var brain = _x____xxx_x_x_xxxxxxx__(entry.___x___x_xx_x__x__xxxx_, entry._xxx___x___xxxxxxx___xxx, false);
                    var status = _xx_x__xxx__x_x_xxx__.__xxxx_x_x_____xxx_xxx(brain);

                    // Two statuses are accepted here, while the load method acts only on the first
                    // of them.
                    if (status == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxx_xx__xx__x__x_x_x_.___x_xx__xxxx_x__xxx || status == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxx_xx__xx__x__x_x_x_.__xx__x___x_x_x_x__x_x_)
                    {
                        paths.Add(__xx_xxx_x_xx__xxx_x_x._x_xxxx__x___x_____xx___(brain));
                    }
                }
                catch (Exception exception)
                {
                    // The entry's two fields are included so the failed entry can be identified in
                    // the log; the loop then moves on.
                    _x__xx_xxx___xxx__x___x_.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("x$%??\u0005H\u001B\u0019]òêþðÄÆÚÐ\u009C¡¸°±±Æ\u0089\u0095\u008Fb*wwm\u0006OFZ+'p", "·sKÇ\u0091/$-KÉX¨_") + string.Format("{0}", entry._xxx___x___xxxxxxx___xxx) + _xxx__xx__xxx__xx_xx_x("x>\u0008\tT\u000Eñìâ·", "Z\u0004%\u000DCNàÇÉ") + string.Format("{0}", entry.___x___x_xx_x__x__xxxx_) + _xxx__xx__xxx__xx_xx_x("\u000C\tuO] <'3\u000E\u0006UV", "¾É\u009AîðÞþÁ\u001D:") + string.Format("{0}", exception), System.Array.Empty<object>()), 275);
                }
            }

            return paths;
        }
    }
}
