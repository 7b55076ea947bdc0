/*
 * Loads boards and profiles from a client database, checks or creates the matching brain data
 * stores, and reports problems through the log and GUI events. The constructor only stores its
 * injected services and builds one string field; the board, profile and client lists stay empty or
 * null until the loading methods run. The main loader refreshes the client list and reads boards
 * and profiles over one client connection. It then resolves each board through the brain
 * connection manager and builds the profile objects. A separate first-run check runs only when
 * both database tables are empty and turns a ranges exception into a list of paths for the user.
 * Many log and GUI texts are kept encoded and passed through the private XOR routine at the point
 * of use.
 */
using System.Text;
using WelreLio;

using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____._x_x_x___xxxx_x__x______;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;
using WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_;
using WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_x_x_x__xxxxx___x_;
using WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_;
using WelreLio.__xxx_x_xxxx_____x_xxx_.____x__x__xx___x_xxx__x_;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_;

public partial class __x_garvabexx_ : IClientLogic
{
    /// <summary>
    /// Set once in the constructor from four loop numbers, each followed by one character of a
    /// decoded string.
    /// </summary>
    private readonly string __xx____xx_xxx__x__x_x;
    /// <summary>
    /// Resolved from the dependency resolver on first access to Value, not during construction.
    /// </summary>
    private readonly Lazy<___x___x_xx_xx_x___x_xx_> _xxxx_x__xxx___xx_x___;
    private readonly _x__xx_xx_xxx_xxxxxxxxxx _x_x__x_xx___x____xx_xxx;
    private readonly IBrainDataConnectionManager ___xxxxx___xxx___xxxxx__;
    private readonly _x__x___xx_x__x__xxxx__x __xx_xxxxxx_x_x__x__x_x_;
    private readonly IBrainFilePathResolverFactory __x___xx_x___x__x___xx;
    private readonly GuiEvents _xx_x____xx__x____xx____;
    private readonly IDependencyResolver __x___xxx__x_x_x_xx__xx_;
    private readonly IClientDataConnectionManager _xx_x__xx_xx_x___x______;
    private readonly ICoreBlobStore __xx_xx_xxxx_xxx_xxxxxx;
    private readonly IAllowProProvider __x_xxx__x___xxxxxx___xx;
    private readonly _xx__xx_x_xxx_x_xxx_xx ____x_xxxx__x__x__xxx_xx;

    /// <summary>
    /// Boards loaded by the main loader; it starts empty, so the public view and the lookups work
    /// before any load.
    /// </summary>
    private List<__x_x__xx_xxx_xx__xx____> __xxxxxxxxxx___xx_x__ = new();
    /// <summary>
    /// Stays null until the client list is loaded, so the property below returns null rather than
    /// an empty collection before then.
    /// </summary>
    private List<_xxxxxxx_xxxx__x_x___xx> _xx___xx___xx___x_____x;

    /// <summary>
    /// Filled only by the main loader, which appends to it.
    /// </summary>
    private readonly List<_x_xxxx_x_x_xxxxx___x__x> ___xxxx____x___xx___x_xx = new();
    public IReadOnlyCollection<_x_xxxx_x_x_xxxxx___x__x> __xxxx_xxx_x_____xxx
    {
        get { return ___xxxx____x___xx___x_xx.AsReadOnly(); }
    }

    public IReadOnlyCollection<_xxxxxxx_xxxx__x_x___xx> _xx_x_xxxx__x_x__x_____x { get { return _xx___xx___xx___x_____x?.AsReadOnly(); } }

    public IReadOnlyCollection<__x_x__xx_xxx_xx__xx____> ___xx___xxx_xx_x_x_x___ { get { return __xxxxxxxxxx___xx_x__.AsReadOnly(); } }

    private readonly object _x__x______xxx_xxx_x_ = new();
    private readonly Dictionary<Guid, _x_xxx______x__x_xxxxx_x> _x______x__x_______xx__ = new();
    private readonly Dictionary<Guid, __xx____x_x_xx_xxxx___x> ___xxx_____xxxx__x_x_ = new();
    private readonly Dictionary<Guid, ____x___x_x____x_xx_xx> __x_xx_____xx__x_xxx_xx = new();

    public __x_garvabexx_(_x__xx_xx_xxx_xxxxxxxxxx _____xx_xxx__x_______x__,
                                  IBrainDataConnectionManager _x__x_xxxx__x__xx_x____,
                                  _x__x___xx_x__x__xxxx__x _xx_xxx_____x__x__x_xxxx,
                                  IBrainFilePathResolverFactory __xx_xxxx_xxxx_x__xxxxx,
                                  GuiEvents __xx__x______x_____xxxx_,
                                  IDependencyResolver __xxxxx_x__x__x___xx,
                                  IClientDataConnectionManager ____xxxxxx_xx___x____x,
                                  ICoreBlobStore _____x___xx_xx_xxx_xxxx,
                                  IAllowProProvider __x__x_x____x______xx___,
                                  _xx__xx_x_xxx_x_xxx_xx _x____xx_xx____x__x_x___)
    {
        _x_x__x_xx___x____xx_xxx = _____xx_xxx__x_______x__;
        ___xxxxx___xxx___xxxxx__ = _x__x_xxxx__x__xx_x____;
        __xx_xxxxxx_x_x__x__x_x_ = _xx_xxx_____x__x__x_xxxx;
        __x___xx_x___x__x___xx = __xx_xxxx_xxxx_x__xxxxx;
        _xx_x____xx__x____xx____ = __xx__x______x_____xxxx_;
        __x___xxx__x_x_x_xx__xx_ = __xxxxx_x__x__x___xx;
        _xx_x__xx_xx_x___x______ = ____xxxxxx_xx___x____x;
        __xx_xx_xxxx_xxx_xxxxxx = _____x___xx_xx_xxx_xxxx;
        __x_xxx__x___xxxxxx___xx = __x__x_x____x______xx___;
        ____x_xxxx__x__x__xxx_xx = _x____xx_xx____x__x_x___;

        // The lambda captures the resolver parameter, so resolution happens later on the thread
        // that first reads Value.
        _xxxx_x__xxx___xx_x___ = new Lazy<___x___x_xx_xx_x___x_xx_>(()=>__xxxxx_x__x__x___xx.______xxx_xxxx__xx_x_xx_<___x___x_xx_xx_x___x_xx_>());

        var sb = new StringBuilder(__x____x_xxxx__x__xx_x_x);
        var k = 0;
        var secret = _xxx_x_x_xxxxxx____xxx_("","óÄéÎ\u0091ó«¤");
        // The loop runs four times, with i at 69302, 61978, 54654 and 47330; the next value,
        // 40006, fails the test. So k reaches 3, and the decoded string needs at least four
        // characters.
        for (int i = 69302; i > 42329; i -= 7324)
        {
            sb.Append(i.ToString());
            sb.Append(secret[k]);
            k++;
        }
        __xx____xx_xxx__x__x_x = sb.ToString();
    }

    /// <summary>
    /// Searches the currently loaded board list, through its read-only view, for an entry that
    /// matches both Guids; it returns false when the list is empty.
    /// </summary>
    public bool _xxxxx_xx__xx__x_x_xxxx_(Guid __xxx_xx_xx__xxxx_xx_, Guid _x_x__x_x__x_x_____x_x_)
    {
        return (from x in ___xx___xxx_xx_x_x_x___
            where x._x__x_xxxxxxxx_x_xx___ == __xxx_xx_xx__xxxx_xx_ && x.___xxx___x____xx____xx_ == _x_x__x_x__x_x_____x_x_
            select 1).Any();
    }

    /// <summary>
    /// Uses XOR, so the same call both encodes and decodes. The key character is the 16-bit sum of
    /// the first four characters of the second argument, so that argument needs at least four
    /// characters or indexing throws. Each character at position i is XORed with (keyChar + 7i) %
    /// 255; if keyChar were 100, position 0 uses 100, position 1 uses 107, and position 23 uses 261
    /// % 255 = 6.
    /// </summary>
    private static string _xxx_x_x_xxxxxx____xxx_(string _x_x_xx_x____xx_x_xxx_x_, string _x__xx___x_x__xxx_x__x_)
    {
        var keyChar =
            (char)(_x__xx___x_x__xxx_x__x_[0] + _x__xx___x_x__xxx_x__x_[1] + _x__xx___x_x__xxx_x__x_[2] + _x__xx___x_x__xxx_x__x_[3]);

        var chars = _x_x_xx_x____xx_x_xxx_x_.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((keyChar + i * 7) % 255));
        }

        return new string(chars);
    }

    /// <summary>
    /// Builds the hash entity from the three Guids and inserts it only if no row with its key
    /// exists yet, so repeated calls with the same Guids add nothing.
    /// </summary>
    public void __xxxxx____xx_x___xx_xx_(Guid ___xxx_x_x_xxxx_xx_xx___, Guid _x__xx_xx__xxxxxxxx_x__x, Guid __x____x____xx_xxx_xx_)
    {
        using var _x____xxx___x_xxx_xx_x = _xx_x__xx_xx_x___x______._xxx___xxx___x_x__xxx__();
        var hash = _x_x_xx___x__xxx__xxx___.___xxxx___xx_x_xx__xx___(___xxx_x_x_xxxx_xx_xx___, _x__xx_xx__xxxxxxxx_x__x, __x____x____xx_xxx_xx_);
        if (_x____xxx___x_xxx_xx_x.____xxx_____x__x___x_x__<_x_x_xx___x__xxx__xxx___>(hash._x____x___x__xx_x_xxx_x) == null)
        {
            _x____xxx___x_xxx_xx_x._xx_xx__x___x_____x_x__<_x_x_xx___x__xxx__xxx___>(hash);
            // Runs only after an insert, so the no-op path makes no further call on the
            // connection.
            _x____xxx___x_xxx_xx_x.__xxxx__xx__x__x_xxxx_xx();
        }
    }

    /// <summary>
    /// Returns true if any first-level subdirectory matches the first pattern and holds a
    /// subdirectory matching the second pattern. A missing root returns false, and exceptions other
    /// than UnauthorizedAccessException propagate.
    /// </summary>
    public static bool ____x_xxxx_xxx_x_x_____x(string __xx__x__xxx_xxx__xx__)
    {
        if (Directory.Exists(__xx__x__xxx_xxx__xx__))
        {
            try
            {
                foreach (var firstDir in Directory.EnumerateDirectories(__xx__x__xxx_xxx__xx__))
                {
                    if (____x_xxxx__x__xxx_____x.IsMatch(Path.GetFileName(firstDir)))
                    {
                        foreach (var secondDir in Directory.EnumerateDirectories(firstDir))
                        {
                            if (_x_xxxxxx_xxxx_x_____x.IsMatch(Path.GetFileName(secondDir)))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // If we're getting an exception we can't read that directory, but can navigate into individual directories.
                // This means we can check each directory individually.
                for (int i = 0; i < 10; i++)
                {
                    // Probes ten fixed names, a decoded prefix with the suffixes 00 through 09,
                    // which do not need list permission on the root.
                    if (Directory.Exists(Path.Combine(__xx__x__xxx_xxx__xx__, _xxx_x_x_xxxxxx____xxx_("³","ê¨Øz¡j\u0084(") + $"{i:D2}")))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Replaces the client list with a fresh read, and the connection is disposed when the method
    /// returns.
    /// </summary>
    public void __x_xxx_xxx_xx_x_xxx_x()
    {
        using var _x____xxx___x_xxx_xx_x = _xx_x__xx_xx_x___x______._xxx___xxx___x_x__xxx__();
        _xx___xx___xx___x_____x = _x____xxx___x_xxx_xx_x._x_x_x_xx_x_xx_xxx_x___<_xxxxxxx_xxxx__x_x___xx>();
    }

    /// <summary>
    /// Returns true at once when either table already has rows. The guarded step runs only on a
    /// fully empty database, and each failure is reported and turned into false.
    /// </summary>
    public bool _xxx_xx__x_x_x_x_x_x__()
    {
        using var _x____xxx___x_xxx_xx_x = _xx_x__xx_xx_x___x______._xxx___xxx___x_x__xxx__();
        // Both lists are read in full only to test their counts.
        if (_x____xxx___x_xxx_xx_x._x_x_x_xx_x_xx_xxx_x___<_xxxxxxx_xxxx__x_x___xx>().Count == 0 &&
            _x____xxx___x_xxx_xx_x._x_x_x_xx_x_xx_xxx_x___<__x_x__xx_xxx_xx__xx____>().Count == 0)
        {
            __x_xx__xx___xx_x_xxx__.__x__x__xx_xx_xx___xx__(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("","\u0094éóÇÀ\u000B.å\r")),264);
            try
            {
                // Reuses the open connection, so the overload works inside the same connection
                // scope.
                _xxx_xx__x_x_x_x_x_x__(_x____xxx___x_xxx_xx_x);
                return true;
            }
            catch (__x_garvabexx_._x__x_xx____xx_x__x_x ex)
            {
                StringBuilder resultMessage = new StringBuilder();
                var boardDir = __xx_xxxxxx_x_x__x__x_x_._x_xx___x_xxxxx_____x_();
                var i = 0;
                var arc = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_xxx_x_x_xxxxxx____xxx_("©\u0081\u0088m{>UlDE]q$1\u000C93\u0002\u0007\u001B\u001Aôô","¥òtßì¤éWh\r\u0085\u0014û"),1,false);
                // Walks the ranges and takes the profile id at the same index from the parallel
                // list, so that list must be at least as long as the ranges. With Item1 = 3, Item2
                // = 7 and id 12, the paths end in 03/…07 and 03/…12.
                foreach (var ranges in ex.________x_xxxxxx____xxx_)
                {
                    var profileId = ex._xx_x___x__x_x__x__xx_[i];
                    i++;
                    var boardPath = Path.Combine(boardDir, _xxx_x_x_xxxxxx____xxx_("]","") + $"{ranges.Item1:D2}", _xxx_x_x_xxxxxx____xxx_("\u0091","Ú¥\u001C7Û") + $"{ranges.Item2:D2}");
                    var profilePath = Path.Combine(boardDir, _xxx_x_x_xxxxxx____xxx_("\u0087","Ó.<\u0094Ù(\u008D\\+gª/\u00910") +  $"{ranges.Item1:D2}",_xxx_x_x_xxxxxx____xxx_("|","íãóx(u Ê40dRk\u0001³\u00A0ô\u0016?") + $"{profileId:D2}");
                    resultMessage.Append(boardPath + _xxx_x_x_xxxxxx____xxx_("»","\u000C \u0005j") + arc + _xxx_x_x_xxxxxx____xxx_("n","T\u0001á\u0017\u000C½ËnOÁÐë¸") + profilePath + _xxx_x_x_xxxxxx____xxx_("½","lM\u0082{¹;7í0"));
                }
                __x_xx__xx___xx_x_xxx__.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("~1+86\u0014\u0003\u00147\u0014ìïüþýÑéËÙ¤¸»¿²\u008AÅÒ","") + $"{resultMessage}"),283);
                // Shows a localized title and a message that is formatted with the collected
                // paths.
                _xx_x____xx__x____xx____._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_xxx_x_x_xxxxxx____xxx_("","©\u0005S+"),0,false),WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_xxx_x_x_xxxxxx____xxx_("ù±¸¾ªñ¤\u009F\u0095\u0092mAta\\ICRW+*$$","0\u0080\u0012ùö¹"),new[]{resultMessage.ToString()}));
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure is logged with the full exception, while the user sees only
                // its Message.
                __x_xx__xx___xx_x_xxx__.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("","*£tt»#³sÓY\u0007L") + $"{ex}"),291);
                _xx_x____xx__x____xx____._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_xxx_x_x_xxxxxx____xxx_("",""),0,false),WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_xxx_x_x_xxxxxx____xxx_(";÷þüè\u008FíÝÄÒ¶\u009F\u00A0\u00A0\u0089\u0089\u0089¡\u0093VnamOUKxY7+\u00159+\u0007",""),new []{ex.Message}));
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reads the client list, boards and profiles while one client connection is open. Board and
    /// profile processing happens after it closes, and a failure on one board or profile is logged
    /// without stopping the rest.
    /// </summary>
    public void _xxx_xxx__xxxx__x_x_xxx_()
    {
        List<_x___x__x_xxx_x__x_> profiles;
        using (var conn = _xx_x__xx_xx_x___x______._xxx___xxx___x_x__xxx__())
        {
            __x_xxx_xxx_xx_x_xxx_x();
            __xxxxxxxxxx___xx_x__ = _xx___x__xxxx_xxx_xx_xx_(conn);
            profiles = conn._x_x_x_xx_x_xx_xxx_x___<_x___x__x_xxx_x__x_>();
        }

        ___xxxx__xxxx_x_x_x_x_xx();

        foreach (var brd in __xxxxxxxxxx___xx_x__)
        {
            try
            {
                // The false flag is passed the same way for profiles and in the path listing
                // below.
                var board = _x_xx___x__x__x___x___xx(brd.___xxx___x____xx____xx_, brd._x__x_xxxxxxxx_x_xx___, false);
                var boardExists = ___xxxxx___xxx___xxxxx__.__xx__x__xxx___x_xxx___(board);
                // Only these two states open the board's brain connection and call its method. The
                // connection is disposed at the end of that block, and every other state falls
                // through to the log line.
                if (boardExists == __xxx_xx__x_x__xxxx__x_x.____x_x____x___x__xxx___.__xxx__x__x___x_x___x_ ||
                    boardExists == __xxx_xx__x_x__xxxx__x_x.____x_x____x___x__xxx___.__x__x_x___xxx__x__xx_)
                {
                    using var c = ___xxxxx___xxx___xxxxx__._xxxxxx_x___xx_x__x_x(board);
                    c.__xx_x______x___x_xxxx_x();

                    continue;
                }

                // Records both board Guids and the state that was not handled.
                __x_xx__xx___xx_x_xxx__._xxxx_xx_x_x__x_x(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("","¥¡®é") + $"{brd._x__x_xxxxxxxx_x_xx___}" + _xxx_x_x_xxxxxx____xxx_("v;\u000B\u0019R\u000Cóâüµ","") + $"{brd.___xxx___x____xx____xx_}" + _xxx_x_x_xxxxxx____xxx_("9>aMG[#)<3}\u0017\u001F\u0013\rå½®","") + $"{boardExists}" + _xxx_x_x_xxxxxx____xxx_("»","¬g\u0015lLZ")),335);
            }
            catch (Exception ex)
            {
                __x_xx__xx___xx_x_xxx__.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("TxIKKQ\u001C7%q11\u000F\u0019\u001D\u001Aîàêò¾ÇÞÒÓ¯è","*Vb/¬/2c1\u000FÊº") + $"{brd._x__x_xxxxxxxx_x_xx___}" + _xxx_x_x_xxxxxx____xxx_("","m{\u0019>á") + $"{brd.___xxx___x____xx____xx_}" + _xxx_x_x_xxxxxx____xxx_("Þ×»~nqkV@_Y\u0004e","\u008B\rcôPµÎkè\u001A&") + $"{ex}"),340);
            }
        }

        foreach (var p in profiles)
        {
            try
            {
                var profile = _x_xx___x__x__x___x___xx(p.__xxxxx__x____x__xxxxxx_, p._x_xx____xx__xx_xx_x____, false);
                // Only profiles that resolve without throwing are added.
                ___xxxx____x___xx___x_xx.Add(profile);
            }
            catch (Exception ex)
            {
                __x_xx__xx___xx_x_xxx__.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("",""), ex),349);
            }
        }
    }

    /// <summary>
    /// Works only on boards already loaded by the main loader, so it returns an empty list before
    /// that. It collects the resolved file path of each board in the NotLinked state or the second
    /// state tested above, and logs and skips boards whose resolution throws.
    /// </summary>
    public List<string> __xxx__x_x_xx____x_xx__()
    {
        var ret = new List<string>();
        foreach (var brd in __xxxxxxxxxx___xx_x__)
        {
            try
            {
                var board = _x_xx___x__x__x___x___xx(brd.___xxx___x____xx____xx_, brd._x__x_xxxxxxxx_x_xx___, false);
                var boardExists = ___xxxxx___xxx___xxxxx__.__xx__x__xxx___x_xxx___(board);
                if (boardExists == __xxx_xx__x_x__xxxx__x_x.____x_x____x___x__xxx___.NotLinked ||
                    boardExists == __xxx_xx__x_x__xxxx__x_x.____x_x____x___x__xxx___.__x__x_x___xxx__x__xx_)
                {
                    ret.Add(__x___xx_x___x__x___xx.__x_xxxx_xxx_x_xxx____xx(board));
                }
            }
            catch (Exception ex)
            {
                __x_xx__xx___xx_x_xxx__.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("","\u008D¹w³^\u0096T£") + $"{brd._x__x_xxxxxxxx_x_xx___}" + _xxx_x_x_xxxxxx____xxx_("","\t¤c¼\u0008°¢e\u001Em¦¾") + $"{brd.___xxx___x____xx____xx_}" + _xxx_x_x_xxxxxx____xxx_("¸½áÓÑÜ°³§º²ÙÊ",",\u0085º*åÚío") + $"{ex}"),374);
            }
        }

        return ret;
    }
}
