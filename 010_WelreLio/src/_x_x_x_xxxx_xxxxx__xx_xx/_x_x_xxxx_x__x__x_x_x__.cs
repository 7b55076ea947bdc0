/*
 * Loads file entries and hint records from a short-lived data unit, then works on each entry
 * according to the status its connection manager reports. Each public method opens its own data
 * unit from the client data connection manager and disposes it before doing slower per-item work.
 * The bulk loader fills the entry list that the path collector later walks, so the loader has to
 * run first. Results are kept in list fields and exposed through read-only views. A static helper
 * checks for a two-level directory layout, and a separate routine seeds an empty store and reports
 * conflicts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx_xx_x__x_xxxxx_x_xxx;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
// ReSharper disable BuiltInTypeReferenceStyle
// ReSharper disable ArrangeThisQualifier
// ReSharper disable UnusedParameter.Local
// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable RedundantNameQualifier
// ReSharper disable ArrangeAccessorOwnerBody
// ReSharper disable PartialMethodWithSinglePart
namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public partial class _x_x_xxxx_x__x__x_x_x__
    {
        #region Public Properties

        #region 4.1 IReadOnlyCollection<_x__xxx_x__x_x__xx_xxx_> ____xxxxxx_____x__x_xx_x

        /// <summary>
        /// Returns a read-only wrapper over the live list, so items the bulk loader adds later show
        /// up through a wrapper taken earlier.
        /// </summary>
        public IReadOnlyCollection<_x__xxx_x__x_x__xx_xxx_> ____xxxxxx_____x__x_xx_x
        {

            get
            {
                return ___xxxx_____x_xx_x_x__x.AsReadOnly();
            }
        }
        #endregion

        #region 4.2 IReadOnlyCollection<___xx________xx_xxxx__x> ___x_xxx_xx_xx_x_x______

        /// <summary>
        /// Yields null until one of the loading methods has assigned the backing list, because of
        /// the null-conditional call.
        /// </summary>
        public IReadOnlyCollection<___xx________xx_xxxx__x> ___x_xxx_xx_xx_x_x______
        {

            get
            {
                return _x_xxxx_xx___xx_?.AsReadOnly();
            }
        }
        #endregion

        #region 4.3 IReadOnlyCollection<_xx_xxx__xxx_x___xxx_x_> _xx__xxxxxxxx___xxx___xx

        public IReadOnlyCollection<_xx_xxx__xxx_x___xxx_x_> _xx__xxxxxxxx___xxx___xx
        {

            get
            {
                return ____x_x__xxx_xx_xx_x_xxx.AsReadOnly();
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where the seed is the sum of the key's
        /// first four characters, wrapped to a char. For example, with a seed of 100 the character
        /// at index 2 is XORed with 114. The key needs at least four characters. Running the result
        /// through again with the same key gives back the input, since XOR undoes itself.
        /// </summary>
        static string __x_x____x__x_x_x_x_x_x_(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((int)(seed + i * 7)) % 255);
            }

            return new string(chars);
        }
        #region Private Fields
        /// <summary>
        /// Holds the file entries from the last bulk load; each pass of the loader replaces it, and
        /// the path collector and status pass both read it.
        /// </summary>
        private List<_xx_xxx__xxx_x___xxx_x_> ____x_x__xxx_xx_xx_x_xxx = new List<_xx_xxx__xxx_x___xxx_x_>();
        private readonly string _xxxxx___xx____xxx_x__x;
        /// <summary>
        /// Stays null until a loading method fills it from the data unit.
        /// </summary>
        private List<___xx________xx_xxxx__x> _x_xxxx_xx___xx_;
        private readonly object ___xx_xx_x_x___xxxx_x = new object();
        private readonly Dictionary<Guid, _x_x_xxxxxx__x_xxxx_x_x> _x_xx__x_x___xxxxx___xx = new Dictionary<Guid, _x_x_xxxxxx__x_xxxx_x_x>();
        private readonly Dictionary<Guid, _x_xxx______xxx__x> __x__xx_xxx___x_xxx_x_x = new Dictionary<Guid, _x_xxx______xxx__x>();
        private readonly Dictionary<Guid, _x_x_xxxxx___xxx_x__xxxx> ___xxxx_xx_x_x__x_x_xxxx = new Dictionary<Guid, _x_x_xxxxx___xxx_x__xxxx>();
        private readonly Lazy<__________x___xx__xx_xx_.__xx_x_______xxxxx_x__x> _xx_xx_x_xx___x_xx_xxxx;
        private readonly _x_x_x___x_xx___xx_x_xxx __x__xx__x__xxx_xx_x_x__;
        private readonly IBrainDataConnectionManager _x_x_xxxx____xxx_xx_x___;
        /// <summary>
        /// Collects one resolved item per hint record during the bulk load; the loader only appends
        /// to it.
        /// </summary>
        private readonly List<_x__xxx_x__x_x__xx_xxx_> ___xxxx_____x_xx_x_x__x;
        private readonly _xx___xxxx_x__xxx_xx_xx_ _xx_xx_x__xxxx__x__x_xxx;
        private readonly IBrainFilePathResolverFactory _xx_xxx__xxxxx____xxx_x_;
        private readonly __x_x___xxxxxx_xxxx_xx _x___xxx_xx___xx_x___x__;
        private readonly IServerLogicConnectorFactory _x_xxxx_xx_x_x__x__xxx_;
        private readonly IDependencyResolver ___x______xxx_xxx__xxx_;
        private readonly _x______xxx__x____xxxx_ _xxx_xx_x_x___xxx_xxxxxx;
        private readonly IClientDataConnectionManager __xxx___x__xx_xxx__x_;
        private readonly ICoreBlobStore _xxx_xxxxxx_xx_____x_x;
        #endregion

        #region Constructors

        /// <summary>
        /// Stores the injected services and builds the text value held in the readonly string
        /// field; no data is loaded here.
        /// </summary>
        public _x_x_xxxx_x__x__x_x_x__(
            _x_x_x___x_xx___xx_x_xxx context,
            IBrainDataConnectionManager dataConnectionManager,
            _xx___xxxx_x__xxx_xx_xx_ pathProvider,
            IBrainFilePathResolverFactory filePathResolverFactory,
            __x_x___xxxxxx_xxxx_xx messageService,
            IServerLogicConnectorFactory serverLogicConnectorFactory,
            IDependencyResolver dependencyResolver,
            _x______xxx__x____xxxx_ services,
            IClientDataConnectionManager clientDataConnectionManager,
            ICoreBlobStore blobStore)
        {
            this.__x__xx__x__xxx_xx_x_x__ = context;
            this._x_x_xxxx____xxx_xx_x___ = dataConnectionManager;
            this._xx_xx_x__xxxx__x__x_xxx = pathProvider;
            this._xx_xxx__xxxxx____xxx_x_ = filePathResolverFactory;
            this._x___xxx_xx___xx_x___x__ = messageService;
            this._x_xxxx_xx_x_x__x__xxx_ = serverLogicConnectorFactory;
            this.___x______xxx_xxx__xxx_ = dependencyResolver;
            this._xxx_xx_x_x___xxx_xxxxxx = services;
            this.__xxx___x__xx_xxx__x_ = clientDataConnectionManager;
            this._xxx_xxxxxx_xx_____x_x = blobStore;

            // Resolution is deferred until the Lazy value is first read, so building this object
            // does not touch the dependency resolver.
            this._xx_xx_x_xx___x_xx_xxxx = new Lazy<__________x___xx__xx_xx_.__xx_x_______xxxxx_x__x>(
                () => dependencyResolver.__xx_xxx_x__xxxx_xx_xx<__________x___xx__xx_xx_.__xx_x_______xxxxx_x__x>());

            this.___xxxx_____x_xx_x_x__x = new List<_x__xxx_x__x_x__xx_xxx_>();

            // The builder starts from a constant prefix, then one number and one suffix character
            // are added per loop pass.
            var builder = new StringBuilder(__xxxx_xxxx__x_x___xx_);

            int index = 0;

            string suffix = __x_x____x__x_x_x_x_x_x_("", "\u0085î»\u0088f4");

            // The loop runs for values 69302, 61978, 54654 and 47330; the next value, 40006, fails
            // the test, so suffix must supply four characters at indexes 0 to 3.
            for (int value = 69302; value > 42329; value -= 7324)
            {
                builder.Append(value.ToString());
                builder.Append(suffix[index]);
                index++;
            }

            this._xxxxx___xx____xxx_x__x = builder.ToString();
        }
        #endregion
        #region Public Methods and Operators

        /// <summary>
        /// Adds the hint built from the three ids only when no record with its key exists yet, so
        /// repeated calls with the same ids store it once.
        /// </summary>
        public void _x_xxxx_x_xx___x___x__x(
            Guid firstId,
            Guid secondId,
            Guid thirdId)
        {
            using (____x___x__x___xx_x____ dataUnit = this.__xxx___x__xx_xxx__x_.__xx__x___x_xxx_xx_x__x_())
            {
                var hint =
                    ___xxxx___xxxx__xxx____.
                        _xx_x_x___xxx_xxxxx_x_x(
                            firstId,
                            secondId,
                            thirdId);
                // Both the lookup and the insert go through the same data unit, and the commit
                // runs only on the insert path, so nothing is written when the record is already
                // present.
                if (dataUnit.
                        _x__xx__xx___x__x___xx_<___xxxx___xxxx__xxx____>(
                            hint._xxx___x____xxxxx___xxx_) == null)
                {
                    dataUnit.__xxx____x_x__x_x__x_x__
                        <___xxxx___xxxx__xxx____>(hint);
                    dataUnit._xxx___xxx_xx___xxx__x();
                }
            }
        }

        /// <summary>
        /// Returns true as soon as some immediate subfolder of rootPath matches the first pattern
        /// and one of that subfolder's own immediate subfolders matches the second. A missing root
        /// gives false, and deeper levels are never searched.
        /// </summary>
        public static bool __x_xxxxx___x_x__x_xx_x_(string rootPath)
        {
            if (Directory.Exists(rootPath))
            {
                foreach (var subTreeDirectory in Directory.EnumerateDirectories(rootPath))
                {
                    if (_x____xxx_x____x__x_.IsMatch(Path.GetFileName(subTreeDirectory)))
                    {
                        foreach (var moduleDirectory in Directory.EnumerateDirectories(subTreeDirectory))
                        {
                            if (_x__xx__xxx___x_xx_x_x.IsMatch(Path.GetFileName(moduleDirectory)))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public void __x_xxx_xxx_____x__x___x()
        {
            using (____x___x__x___xx_x____ du = this.__xxx___x__xx_xxx__x_.__xx__x___x_xxx_xx_x__x_())
            {
                // Replaces the cached list with a fresh read; the data unit is disposed right
                // after, so the list must not depend on it.
                _x_xxxx_xx___xx_ = du._x__x_xxxxx__x____xxxxx<___xx________xx_xxxx__x>();
            }
        }

        /// <summary>
        /// Returns true when data already exists or seeding succeeds. It returns false after
        /// logging and showing a message when seeding throws.
        /// </summary>
        public bool __xx_x___xx_x____xx__x_x()
        {
            using (____x___x__x___xx_x____ dataUnit = this.__xxx___x__xx_xxx__x_.__xx__x___x_xxx_xx_x__x_())
            {
                // Seeding runs only when both record kinds are empty; if either list has entries,
                // the method skips straight to returning true.
                if (
                    dataUnit._x__x_xxxxx__x____xxxxx<___xx________xx_xxxx__x>().Count ==
                    0 &&
                    dataUnit._x__x_xxxxx__x____xxxxx<_xx_xxx__xxx_x___xxx_x_>().Count ==
                    0)
                {
                    _x_x__xxxxxx__xx_xx__x_.__x_x_____xx_xx__x__xxx_(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(__x_x____x__x_x_x_x_x_x_("tH7/<(+\u000F\u0003\u0013[öæ°åûÖØÜÈ¤è¢³©\u0085Ë\u0096\u0098ui!", ""), Array.Empty<object>()),
                        175);
                    try
                    {
                        // The overload takes the open data unit, so seeding shares this unit and
                        // is covered by the catch blocks below.
                        this.__xx_x___xx_x____xx__x_x(dataUnit);
                    }
                    catch (_x_x_xxxx_x__x__x_x_x__.___x_x_x_x__xx___xx_____ conflict)
                    {
                        // Builds one line per conflicting pair. Each line names a source path from
                        // the pair's two numbers and a target path from the pair's first number
                        // and the parallel replacement index.
                        var sb = new StringBuilder();
                        var rootPath = (_xx_xx_x__xxxx__x__x_xxx._xxxxxxx______xx___xx_());
                        int index = 0;
                        var separator = Translator.GetText(__x_x____x__x_x_x_x_x_x_("", "\u0083\u001BxÏ!#\rsÏ\u0083O-G"), 1, false);
                        // index walks the second conflict collection in step with the pairs, so
                        // that collection needs at least as many entries as there are pairs.
                        foreach (var pair in conflict.__x__xx_xx___x__xx_____)
                        {
                            var otherIndex = conflict._xx_x_______xxx__x_x_x_x[index];
                            index++;

                            // The D2 format pads the numbers to two digits, so 3 becomes "03" in
                            // both folder names.
                            var sourcePath = Path.Combine(
                                rootPath, __x_x____x__x_x_x_x_x_x_("5", "\u001E5×5©") + $"{pair.Item1:D2}", __x_x____x__x_x_x_x_x_x_("ó", "öökXY-#\u001F§h\"\u0093ÕãI") + $"{pair.Item2:D2}");
                            var targetPath = Path.Combine(
                                rootPath, __x_x____x__x_x_x_x_x_x_("\u0081", "ñ|,:\u0082É#c\u008AÓq") + $"{pair.Item1:D2}", __x_x____x__x_x_x_x_x_x_("\u009D", "¿õàIa&\u008FC") + $"{otherIndex:D2}");
                            sb.Append(
                                sourcePath + __x_x____x__x_x_x_x_x_x_("\t", "") + separator + __x_x____x__x_x_x_x_x_x_("ú", "{%)\u0011£Nd²è") + targetPath +
                                __x_x____x__x_x_x_x_x_x_("¢", "\u009F!!Æ\u000B7:\u001C\u0015¾©ñóS"));
                        }
                        // The same conflict text is first written to the log and then shown to the
                        // user through the message service.
                        _x_x__xxxxxx__xx_xx__x_._xx_x___xx_xxxx_xx_x__x(
                            ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(__x_x____x__x_x_x_x_x_x_("", "U#æ\u000Fa§C3ó\u001A¶") + $"{sb}", Array.Empty<object>()),
                            194);
                        _x___xxx_xx___xx_x___x__._xxx_x_xxxxx_x_xxxx_xx__(
                            Translator.GetText(__x_x____x__x_x_x_x_x_x_("[W^\\Ho\r=$2\u0016?\u001B\rìâ", "3È\u0006\u001Cæô"), 0, false),
                            Translator.GetText(__x_x____x__x_x_x_x_x_x_("", "½/\u0014r_óJ\u009F´Ñ!ú4º¢\u007F"), sb.ToString()));
                        return false;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is logged with the full exception, but the user sees
                        // only its message.
                        _x_x__xxxxxx__xx_xx__x_._xx_x___xx_xxxx_xx_x__x(
                            ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(__x_x____x__x_x_x_x_x_x_("ª\u009CÙdplsmPB]W`0/&|\0\u000B\u0004\u001F\u0017ò\u00ADãóËÅÕ\u0097Ê·µº´\u0086È\u009B\u0099Ýwi`nNZJ\u0016P!?3y\u0004\u0006\u001A\u0014R£", "ã]³öj¤9") + $"{ex}",
                                Array.Empty<object>()), 202);
                        _x___xxx_xx___xx_x___x__._xxx_x_xxxxx_x_xxxx_xx__(
                            Translator.GetText(__x_x____x__x_x_x_x_x_x_("\u000B'.\u000C\u0018_=\rôâæÏËÝÜÒ", "bñ\u0015äúLÖ"), 0, false),
                            Translator.GetText(__x_x____x__x_x_x_x_x_x_("òÌ·£¡ô¤\u009A\u009D\u0099\u008FQ~jsOO{Yo!8&6\u0012\u0002#\u0010\u0008âÎðìþ", "j²¸á¡FÏâ"),
                                ex.Message));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reloads both record kinds and the file entries in one data unit and closes the unit
        /// before the per-item work. It then handles each file entry by its status and resolves one
        /// item per hint record. A failure on one entry or hint is logged and the loop moves on to
        /// the next.
        /// </summary>
        public void __xxx_xx_____x__x_xx_x_x()
        {
            List<_xx_xx____x_xx___x__x_x> hintModels;
            using (____x___x__x___xx_x____ dataUnit = this.__xxx___x__xx_xxx__x_.__xx__x___x_xxx_xx_x__x_())
            {
                _x_xxxx_xx___xx_ = dataUnit._x__x_xxxxx__x____xxxxx<___xx________xx_xxxx__x>();
                this.____x_x__xxx_xx_xx_x_xxx = this._xxxxx_xx_xx__x__x___x_x(dataUnit);
                hintModels = dataUnit._x__x_xxxxx__x____xxxxx<_xx_xx____x_xx___x__x_x>();
            }

            // Runs after the data unit is disposed and before the file entries are processed.
            this._x_x___x_xxxxxxxxx__x_x();

            foreach (var fileInfo in this.____x_x__xxx_xx_xx_x_xxx)
            {
                try
                {
                    // The item id comes from the entry's two fields; its status decides whether a
                    // connection is opened or the entry is only logged.
                    var itemId = this._x_x___x_x__x____xx_x_xx(
                        fileInfo._x_x_xxx_xxx__x_x_xxx_x,
                        fileInfo._x__xx______x_x_xxx_x_x,
                        false);
                    var status =
                        this._x_x_xxxx____xxx_xx_x___.__x_x_xxxxxxxxxxx__xxxxx(itemId);
                    // For an Actual entry a connection is opened, the method is called and the
                    // connection is disposed at once; continue then skips the logging below.
                    if (status == ___xxx__x__x__x_xx_x__x.Actual)
                    {
                        using (var connection = this._x_x_xxxx____xxx_xx_x___._x__xx_xx_x_xxxx_xx___x_(itemId))
                        {
                            connection._xx_xxx__x__x___x_x_x_xx();
                        }
                        continue;
                    }

                    // Entries with any other status are only logged with their fields and status;
                    // nothing is opened for them.
                    _x_x__xxxxxx__xx_xx__x_.__x__xx__xx___xxxx_xxxx(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(__x_x____x__x_x_x_x_x_x_("", "/e\u0091BOr") + $"{fileInfo._x__xx______x_x_xxx_x_x}"
                                                                       + __x_x____x__x_x_x_x_x_x_("", "\u008F½\u009FPx") + $"{fileInfo._x_x_xxx_xxx__x_x_xxx_x}"
                                                                       + __x_x____x__x_x_x_x_x_x_("&/R|PJPX3\"n&(\u0002\u001E\u0014B_", "#î[\u009A_ë2") + $"{status}"
                                                                       + __x_x____x__x_x_x_x_x_x_("\u0080", "{@U\u009DóÕ"), Array.Empty<object>()),
                        246);
                }
                catch (Exception ex)
                {
                    _x_x__xxxxxx__xx_xx__x_._xx_x___xx_xxxx_xx_x__x(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(__x_x____x__x_x_x_x_x_x_("3\u001Dêæôü¿ÒÂ\u0094Ò¬\u00A0¤¾¿\u0089\u0085\u0089\u009F\"kbvwK\u000C", "T0\u0012ÞË")
                                                + $"{fileInfo._x__xx______x_x_xxx_x_x}" + __x_x____x__x_x_x_x_x_x_("", "") + $"{fileInfo._x_x_xxx_xxx__x_x_xxx_x}" +
                                                __x_x____x__x_x_x_x_x_x_("", "") + $"{ex}", Array.Empty<object>()), 251);
                }
            }

            foreach (var hint in hintModels)
            {
                try
                {
                    var item = this._x_x___x_x__x____xx_x_xx(
                        hint._x_xx____xxxx_xx__x_x_x,
                        hint._x___x_x__x_x_xxx_xxxxx,
                        false);
                    // Resolved items are appended without clearing the list first, so items from
                    // earlier calls stay in it.
                    this.___xxxx_____x_xx_x_x__x.Add(item);
                }
                catch (Exception ex)
                {
                    _x_x__xxxxxx__xx_xx__x_._xx_x___xx_xxxx_xx_x__x(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                            __x_x____x__x_x_x_x_x_x_(
                                "îÎßÑ¡¯ò\u00AD\u008FÇ\u0089\u0090\u0088$jqzET]vS->4 +F\u000B\u001B\t¢ëâö÷ËíÆÎ®\u009B¶¸¾Ä\u008F\u0087\u009C!|`6x\\HWI4.!;fC\u0011A\u0005",
                                "\u001B)Ý\u0086ºN"), ex), 260);
                }
            }
        }

        /// <summary>
        /// Walks the file entries from the last bulk load and returns a resolved path for each
        /// whose status is Counter or Ux. Before any load, the result is empty. An entry whose
        /// lookup throws is logged and left out.
        /// </summary>
        public List<String> ____x_xxx_x_x_xxxxx__x__()
        {
            List<String> result = new List<string>();
            foreach (var roboFileInfo in this.____x_x__xxx_xx_xx_x_xxx)
            {
                try
                {
                    var itemId = this._x_x___x_x__x____xx_x_xx(roboFileInfo._x_x_xxx_xxx__x_x_xxx_x,
                        roboFileInfo._x__xx______x_x_xxx_x_x, false);
                    var status = this._x_x_xxxx____xxx_xx_x___.__x_x_xxxxxxxxxxx__xxxxx(itemId);
                    // Every other status falls out of the switch, so those entries add nothing.
                    switch (status)
                    {
                        case ___xxx__x__x__x_xx_x__x.Counter:
                        case ___xxx__x__x__x_xx_x__x.Ux:
                            // The path comes from the file path resolver factory for the same item
                            // id whose status was just checked.
                            result.Add(_xx_xxx__xxxxx____xxx_x_.___xx__x_xxx__x_______(itemId));
                            break;
                    }
                }
                catch (Exception vi)
                {
                    // The log line carries both entry fields and the exception, so one failing
                    // entry can be traced while the rest are still processed.
                    _x_x__xxxxxx__xx_xx__x_._xx_x___xx_xxxx_xx_x__x(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                            __x_x____x__x_x_x_x_x_x_(
                                "\u0001/<0\u0006\u000EQ\u000C\u0010¦ûõ÷ËÍÑÃÛå®¡»\u0088\u0086Ï\u0092\u009Cqm3|NZ\u000FTO%\"<y",
                                "Ao\u0019}\u0081Íl") + $"{roboFileInfo._x__xx______x_x_xxx_x_x}" +
                            __x_x____x__x_x_x_x_x_x_("\u00ADõõÆ\u0089ÅÄÛ·ì", "ëkìI\u0085\u00AD") + $"{roboFileInfo._x_x_xxx_xxx__x_x_xxx_x}" +
                            __x_x____x__x_x_x_x_x_x_("", "") + $"{vi}", Array.Empty<object>()), 285);
                }
            }
            return result;
        }

        #endregion
    }
}
