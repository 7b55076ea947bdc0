/*
 * Loads record lists from the client data context, builds info objects from the stored ids, and
 * checks or opens their connections through the brain connection manager. __xxxx_x_xx_x__x_xxxx__x
 * is the main setup path: it refreshes both record lists, calls __x_xxxxxxx___x____x____, opens a
 * connection for each usable item and fills the info list. _x__x__x_xxx_x_x_xx__x_ runs a
 * first-time step only when both tables are empty, and it reports a detailed mapping on failure.
 * _x__xxxx_xxx_x____xxxxx_ reuses the item list from the last setup run to collect file paths.
 * Most stored-data methods open their own short-lived context from the client connection manager
 * and dispose it before returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public partial class _______xx_x_x__x__xx_x_ : IClientLogic
    {
        private readonly string _x_x____xx__x_x_____x_x_;
        private readonly Lazy<WelreLio._xxx_____xx_x_x_xx__x._xxx_x__x__xxxx___xx_xx.__xxxxxx_____x_xx_xx_xx_> ___xx_xxx_x_xx______xx_;
        private readonly __xx_x_x_x_xx__x_xxxx___ __xxxxx_xx___xx_x__xx__x;
        private readonly WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.IBrainDataConnectionManager _x__xxx_______xx_xxxx;
        private readonly _xx__x__x____xxx_x_x _xx_x____xx___xx______x_;
        private readonly WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__.IBrainFilePathResolverFactory ____xxxxxx_xxx_x__xx_xx_;
        private readonly WelreLio._xxx_____xx_x_x_xx__x.__xxx____x___xxx_xxxx_xx _xxx__x__x_x__x__x_x__x_;
        private readonly WelreLio.Core.IDependencyResolver _x_xxxx_x___xxx__x__x;
        private readonly WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__.IClientDataConnectionManager _xxxx__xxx__x_xxxx___xx_;
        private readonly WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.ICoreBlobStore _x_xx_x____x_x__x___x_x_;
        private readonly WelreLio._xxx_____xx_x_x_xx__x.IAllowProProvider _xx_____x_xxxxx_xxxx_xx_;
        private readonly WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__.____xxx_xxx_______x_x_x_ _x___xx_x_x__x_xx___xxx;
        /// <summary>
        /// Stays null until _x__xxxx_xxx_xxxx_xx_x_ first runs, and each later run replaces it with
        /// a fresh list from the context.
        /// </summary>
        private List<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x> _xxx_x_xx___xx_x__xx___;
        /// <summary>
        /// Uses the null-conditional operator, so callers get null rather than an empty collection
        /// until the list has been loaded.
        /// </summary>
        public IReadOnlyCollection<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x> _xx_x__x__xxx_xx___xx_x => _xxx_x_xx___xx_x__xx___?.AsReadOnly();

        /// <summary>
        /// In the code shown, this list is filled only by __xxxx_x_xx_x__x_xxxx__x, with one info
        /// object per entry that resolved without an exception.
        /// </summary>
        private readonly List<WelreLio._xxx_____xx_x_x_xx__x.__x__x_xxxxxx_x__xx____> __xxxx______x___xx___;
        public IReadOnlyCollection<WelreLio._xxx_____xx_x_x_xx__x.__x__x_xxxxxx_x__xx____> _xx_x__xxxxx___xxxx___xx => __xxxx______x___xx___.AsReadOnly();

        /// <summary>
        /// Takes a seed equal to the sum of the first four key characters and XORs each character
        /// with (seed + i * 7) % 255. The % operator binds tighter than ^, so the mask is reduced
        /// before the XOR. The mask depends only on the key and the position, so applying the
        /// method twice with the same key gives back the input. The output always has the same
        /// length as the text.
        /// </summary>
        private static string __x_x_xx_xx_xx__x___xxx_(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// __xxxx_x_xx_x__x_xxxx__x replaces this list wholesale, so readers of the read-only view
        /// below see the contents from the last load.
        /// </summary>
        List<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x._x__x___xxx____x__x_x_> __x_xxx__x_x_____xx__xx_ = new List<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x._x__x___xxx____x__x_x_>();
        public IReadOnlyCollection<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x._x__x___xxx____x__x_x_> ____x_xx_xx___xx_xxxx__x => __x_xxx__x_x_____xx__xx_.AsReadOnly();

        /// <summary>
        /// The shown code declares this lock object and the three Guid-keyed dictionaries but does
        /// not read them.
        /// </summary>
        private readonly object _xxxx_x_x____xx__x___xxx = new object();
        private readonly Dictionary<Guid, WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x._xxxxx_____x_x_x__xx__xx> _x_x__x_xx______x_xx__x_ = new Dictionary<Guid, WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x._xxxxx_____x_x_x__xx__xx>();
        private readonly Dictionary<Guid, WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x._xx_xx_xx_xxx_x___xxx__> _x___x__x_xx_x__x__xxxxx = new Dictionary<Guid, WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x._xx_xx_xx_xxx_x___xxx__>();
        private readonly Dictionary<Guid, WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x.___xxxx____x_____xx_x__> __x__x_______xxx________ = new Dictionary<Guid, WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x.___xxxx____x_____xx_x__>();

        public _______xx_x_x__x__xx_x_(__xx_x_x_x_xx__x_xxxx___ settings, WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.IBrainDataConnectionManager brainDataConnectionManager, _xx__x__x____xxx_x_x pathProvider, WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__.IBrainFilePathResolverFactory filePathResolverFactory, WelreLio._xxx_____xx_x_x_xx__x.__xxx____x___xxx_xxxx_xx messageService, WelreLio.Core.IDependencyResolver dependencyResolver, WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__.IClientDataConnectionManager clientDataConnectionManager, WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.ICoreBlobStore blobStore, WelreLio._xxx_____xx_x_x_xx__x.IAllowProProvider allowProProvider, WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__.____xxx_xxx_______x_x_x_ clientDataContext)
        {
            __xxxxx_xx___xx_x__xx__x = settings;
            _x__xxx_______xx_xxxx = brainDataConnectionManager;
            _xx_x____xx___xx______x_ = pathProvider;
            ____xxxxxx_xxx_x__xx_xx_ = filePathResolverFactory;
            _xxx__x__x_x__x__x_x__x_ = messageService;
            _x_xxxx_x___xxx__x__x = dependencyResolver;
            _xxxx__xxx__x_xxxx___xx_ = clientDataConnectionManager;
            _x_xx_x____x_x__x___x_x_ = blobStore;
            _xx_____x_xxxxx_xxxx_xx_ = allowProProvider;
            _x___xx_x_x__x_xx___xxx = clientDataContext;
            // The Lazy wrapper defers the resolver call until .Value is first read, so building
            // this object does not require that service to be resolvable yet.
            ___xx_xxx_x_xx______xx_ = new Lazy<WelreLio._xxx_____xx_x_x_xx__x._xxx_x__x__xxxx___xx_xx.__xxxxxx_____x_xx_xx_xx_>(() =>
            {
                return dependencyResolver.__x_xxx___xxxx__x__x_xx<WelreLio._xxx_____xx_x_x_xx__x._xxx_x__x__xxxx___xx_xx.__xxxxxx_____x_xx_xx_xx_>();
            });
            __xxxx______x___xx___ = new List<WelreLio._xxx_____xx_x_x_xx__x.__x__x_xxxxxx_x__xx____>();
            // The builder starts from an existing string and gets number-and-character pairs
            // appended to it.
            StringBuilder builder = new StringBuilder(_x__x_x_x_x________x_);
            int index = 0;
            // The suffix is indexed once per loop pass, so it must have at least as many
            // characters as the loop has passes, which is four.
            string suffix = __x_x_xx_xx_xx__x___xxx_("*è¸¨êêÔÕß\u0089ûú", "Ø¿\u0006ÝU3\t\u0012");
            // The loop counts down by 7324 while the value stays above 42329, so it visits 69302,
            // 61978, 54654 and 47330. The next value, 40006, ends it.
            for (int number = 69302; number > 42329; number -= 7324)
            {
                builder.Append(number.ToString());
                builder.Append(suffix[index]);
                index++;
            }
            _x_x____xx__x_x_____x_x_ = builder.ToString();
        }
        
        /// <summary>
        /// Does a linear scan of the current list and needs both ids to match on the same entry. An
        /// empty list gives false.
        /// </summary>
        public bool ___xxxxx_xxxxxxx__xx_(Guid primaryId, Guid secondaryId)
        {
            return ____x_xx_xx___xx_xxxx__x.Any(entry => entry._x__x_xxx___xxxxxx___x == primaryId && entry.__x_x__x___x_____xxxx__x == secondaryId);
        }
        /// <summary>
        /// Builds the record from the three ids, then looks it up by its own key. The record is
        /// added and committed only when no stored row has that key, so repeated calls with the
        /// same ids do not insert duplicates.
        /// </summary>
        public void ____xx__x_x_xx__xxx_x_x(Guid firstId, Guid secondId, Guid thirdId)
        {
            using (WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__._xx_xxx_x_x__x__x_x__x_x context = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_())
            {
                WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.__xxx_x_xx_x__x_xx_x_x__ record = WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.__xxx_x_xx_x__x_xx_x_x__._xxxxx___xxxx__x_xx(firstId, secondId, thirdId);
                if (context._xxxxx___x_x_x__xx__x_xx<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.__xxx_x_xx_x__x_xx_x_x__>(record.___xx___x_xxxx___x___xx_) == null)
                {
                    context.__x__x_x___xx_x_x__<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.__xxx_x_xx_x__x_xx_x_x__>(record);
                    context._x_xxx_____xx_x__x______();
                }
            }
        }
        /// <summary>
        /// Returns true when the directory holds a child whose name matches the first pattern and
        /// that child holds a grandchild matching the second pattern. The first such match stops
        /// the search.
        /// </summary>
        public static bool ____x__x_______xxx_xx_x_(string directory)
        {
            if (Directory.Exists(directory))
            {
                try
                {
                    foreach (var subdirectory in Directory.EnumerateDirectories(directory))
                    {
                        if (__x___xxxxx__x__xxx__x_.IsMatch(Path.GetFileName(subdirectory)))
                        {
                            foreach (var nested in Directory.EnumerateDirectories(subdirectory))
                            {
                                if (__x_xxxxx__xx__xxxx__x__.IsMatch(Path.GetFileName(nested)))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // When the directory cannot be listed, the method probes exact names instead.
                    // The prefix gets a two-digit suffix from 00 to 09, because D2 formats 3 as
                    // "03".
                    for (int index = 0; index < 10; index++)
                    {
                        if (Directory.Exists(Path.Combine(directory, __x_x_xx_xx_xx__x___xxx_("#", "öG\u007F¸Uû-¬H") + $"{index:D2}")))
                        {
                            return true;
                        }
                    }
                }
            }
            // A missing directory, or a search that finds no match, ends here.
            return false;
        }
        
        public void _x__xxxx_xxx_xxxx_xx_x_()
        {
            // Swaps in a new list and does not merge it with the old one, so rows deleted in
            // storage disappear from the view.
            using (WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__._xx_xxx_x_x__x__x_x__x_x context = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_())
            {
                _xxx_x_xx___xx_x__xx___ = context.__________xx_xx_x_xxxxxx<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x>();
            }
        }

        public bool _x__x__x_xxx_x_x_xx__x_()
        {
            using (WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__._xx_xxx_x_x__x__x_x__x_x context = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_())
            {
                // The guarded step runs only when both tables are empty. If either one has a row,
                // the method skips it and returns true.
                if (context.__________xx_xx_x_xxxxxx<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x>().Count == 0 && context.__________xx_xx_x_xxxxxx<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x._x__x___xxx____x__x_x_>().Count == 0)
                {
                    __xx_x_x_x___x___x_x__x.__xxxx__x_x_x_xxx_x_x_x_(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("", "r«/\u008D2Àf\u000E4_v(`")));
                    try
                    {
                        _x__x__x_xxx_x_x_xx__x_(context);
                        return true;
                    }
                    catch (_x_xx_x_xxxxx_xxxx_xxxx_ error)
                    {
                        StringBuilder details = new StringBuilder();
                        string rootDirectory = _xx_x____xx___xx______x_._xxx_x___x_x__xx__x__xx();
                        int index = 0;
                        string separator = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__x_x_xx_xx_xx__x___xxx_("", ""), 1);
                        // The pairs and the mapped-index list are read in step by position, so the
                        // two lists must line up entry for entry.
                        foreach (Tuple<int, int> pair in error.__x__xxxx__xxx____xxxx)
                        {
                            int mappedIndex = error._x_xx___x_xxx_xxx_xxx__x[index];
                            index++;
                            // For example, a pair (1, 4) with mapped index 7 gives a source path
                            // under root/<prefix>01/<prefix>04 and a target path under
                            // root/<prefix>01/<prefix>07.
                            string sourcePath = Path.Combine(rootDirectory, __x_x_xx_xx_xx__x___xxx_("-", "aÆëdü?*\u0082Ó\u0095¤") + $"{pair.Item1:D2}", __x_x_xx_xx_xx__x___xxx_("`", "n«Ó4È¨\u00ADr") + $"{pair.Item2:D2}");
                            string targetPath = Path.Combine(rootDirectory, __x_x_xx_xx_xx__x___xxx_("ë", "\u008DBÐ\u001E") + $"{pair.Item1:D2}", __x_x_xx_xx_xx__x___xxx_("\u00A0", "") + $"{mappedIndex:D2}");
                            details.Append(sourcePath + __x_x_xx_xx_xx__x___xxx_("@", "") + separator + __x_x_xx_xx_xx__x___xxx_("Ñ", "\u0008)\u009A&¯L¯") + targetPath + __x_x_xx_xx_xx__x___xxx_("þ", "ìü9Ñ¢CÂ\u0094^"));
                        }
                        // The full detail text is logged and also passed to the message service,
                        // and the method then returns false.
                        __xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("", "F(E\u001CÃ\u0086 ") + $"{details}"));
                        _xxx__x__x_x__x__x_x__x_.___xx__x____xx_xx__x__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__x_x_xx_xx_xx__x___xxx_("\u00AD\u009D\u0084\u0092w\"VhSG]bT0'7", "»=§H\u009As"), 0), WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__x_x_xx_xx_xx__x___xxx_("", ""), details.ToString()));
                        return false;
                    }
                    catch (Exception exception)
                    {
                        // Logs the whole exception, including its stack trace, but shows the user
                        // only exception.Message.
                        __xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("\u001F\u000BL\u0016\u0002âíÿâôËÅ\u0092Î¡´î¶½\u0096\u008D\u0099\u008C pf|pF\nEJF/#3{\u0016\u0006P\u0005\u001BöøüèÄ\u0088ÂÓÉ¥ë¶¸\u0094\u0086ÀÕ", "vÑ\u0080\u0095è") + $"{exception}"));
                        _xxx__x__x_x__x__x_x__x_.___xx__x____xx_xx__x__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__x_x_xx_xx_xx__x___xxx_("\0>!5\u0013F*\u0004\u000FëùÆðÔËË", "O\u0086Õ\u0099nB"), 0), WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__x_x_xx_xx_xx__x___xxx_("", " }ù\u0003êQSÜ¨\u0087¢"), exception.Message));
                        return false;
                    }
                }
            }
            return true;
        }
        
        public void __xxxx_x_xx_x__x_xxxx__x()
        {
            List<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x._xx_xxxx_x_x_xx__x__xx_> entries;
            using (WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__._xx_xxx_x_x__x__x_x__x_x context = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_())
            {
                // Refreshes the first list before the second list is loaded, so the item and entry
                // sets come from the same point in time.
                _x__xxxx_xxx_xxxx_xx_x_();
                __x_xxx__x_x_____xx__xx_ = _xxxxx_xx_xx___x_xxx_xx(context);
                entries = context.__________xx_xx_x_xxxxxx<WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x._xx_xxxx_x_x_xx__x__xx_>();
            }
            // This runs after the context is disposed, and before any connection is opened for the
            // loaded items.
            __x_xxxxxxx___x____x____();
            foreach (var item in __x_xxx__x_x_____xx__xx_)
            {
                try
                {
                    // The ids are passed as the second id then the first id, the reverse of how
                    // ___xxxxx_xxxxxxx__xx_ pairs them.
                    WelreLio._xxx_____xx_x_x_xx__x.__x__x_xxxxxx_x__xx____ brainInfo = _xxxx__xxx_xx_x_xxxxx_xx(item.__x_x__x___x_____xxxx__x, item._x__x_xxx___xxxxxx___x, false);
                    WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__xx__xx______x__xx_xx status = _x__xxx_______xx_xxxx.____xxxxxx_xx__x__xxxxxx(brainInfo);
                    // Only New and Existing stores get a connection opened and set up here. Every
                    // other status, including NeedsUpgrade, is logged with both ids and the status
                    // and then skipped.
                    if (status == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__xx__xx______x__xx_xx.New || status == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__xx__xx______x__xx_xx.Existing)
                    {
                        // The connection is disposed right after the call, so this loop keeps no
                        // connection open.
                        using (WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.____x_xx___xxxx_____x_ connection = _x__xxx_______xx_xxxx._xxx__x_xx___xxx__x___(brainInfo))
                        {
                            connection.___xxx__x____xxxx_x_();
                        }
                    }
                    else
                    {
                        __xx_x_x_x___x___x_x__x.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("\u000C73\n\u0004\u0006YééçáõÂÆØÂÚæ¯¦º\u008B\u0087Ð", "") + $"{item._x__x_xxx___xxxxxx___x}" + __x_x_xx_xx_xx__x___xxx_("YæèüµéÐÏÃ\u0098", "â¥«E¹\u0090Õ") + $"{item.__x_x__x___x_____xxxx__x}" + __x_x_xx_xx_xx__x___xxx_("Ó%Hrn@JNEXd8&8\u0014\u0002TU", "") + $"{status}" + __x_x_xx_xx_xx__x___xxx_("G", ";s¿úòø\u0001Kp")));
                    }
                }
                catch (Exception exception)
                {
                    __xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("U{HDJR\u001D0$r0\u000E\u000E\u001A\u001C\u001Dïãëý¿ÄßÕÒ¬é", "mV\u00196ß\u008B¹") + $"{item._x__x_xxx___xxxxxx___x}" + __x_x_xx_xx_xx__x___xxx_("", "\u0012:&^Ü=ìGXõýs^m\u0085") + $"{item.__x_x__x___x_____xxxx__x}" + __x_x_xx_xx_xx__x___xxx_("FO3\u0005çîâíÉÈÀ\u008F\u009C", "Ha¨\u0016¯gÝ") + $"{exception}"));
                }
            }
            foreach (var entry in entries)
            {
                try
                {
                    // An entry whose info cannot be built is logged and left out of the list, so
                    // the info list may hold fewer items than there are entries.
                    WelreLio._xxx_____xx_x_x_xx__x.__x__x_xxxxxx_x__xx____ info = _xxxx__xxx_xx_x_xxxxx_xx(entry._x_xx_x_xxx__xxx_x_xx___, entry.____xxx_x__x_xxx____xxx, false);
                    __xxxx______x___xx___.Add(info);
                }
                catch (Exception exception)
                {
                    __xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("ÌðñóÃÉ\u0094Ï\u00ADé·²ªÅ\u008D\u0090\u0099gzcTqKXVB5h)9/D\t\0\u0018ééÏàèÌùÈÖÜæ©¡¾Â\u009D\u009F×\u009B~nqkV@_Y\u0004e7c'", "22(ý\u0098Ä;ÞI~m±Ì3"), exception));
                }
            }
        }
        /// <summary>
        /// Reads the item list from the last __xxxx_x_xx_x__x_xxxx__x run. Before that method has
        /// run the list is empty, so this returns an empty list.
        /// </summary>
        public List<string> _x__xxxx_xxx_x____xxxxx_()
        {
            var paths = new List<string>();
            foreach (var item in __x_xxx__x_x_____xx__xx_)
            {
                try
                {
                    WelreLio._xxx_____xx_x_x_xx__x.__x__x_xxxxxx_x__xx____ brainInfo = _xxxx__xxx_xx_x_xxxxx_xx(item.__x_x__x___x_____xxxx__x, item._x__x_xxx___xxxxxx___x, false);
                    WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__xx__xx______x__xx_xx status = _x__xxx_______xx_xxxx.____xxxxxx_xx__x__xxxxxx(brainInfo);
                    // Unlike the setup loop, this selects NeedsUpgrade and Existing and leaves out
                    // New stores, which yield no path.
                    if (status == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__xx__xx______x__xx_xx.NeedsUpgrade || status == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__xx__xx______x__xx_xx.Existing)
                    {
                        paths.Add(____xxxxxx_xxx_x__xx_xx_._x_______x____xx_x___xxx(brainInfo));
                    }
                }
                catch (Exception exception)
                {
                    __xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("\u0089·´\u0088\u008E\u0096Ùug/`|HBVX4\"n7.\u0002\u0003\u001FX\u001Bçùõ»ÄÆÂ\u0097Ü·\u00ADº´Á", "¦Ú)% xT m¡q") + $"{item._x__x_xxx___xxxxxx___x}" + __x_x_xx_xx_xx__x___xxx_("", "ç\u0085\u000E[Úï×") + $"{item.__x_x__x___x_____xxxx__x}" + __x_x_xx_xx_xx__x___xxx_("\u000C\tuO] <'3\u000E\u0006UV", "") + $"{exception}"));
                }
            }
            return paths;
        }
    }
}
