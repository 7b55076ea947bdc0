/*
 * Specializes an attachment-handling base class: the constructor hands every dependency to the
 * base, and the overrides supply setup, path building, lookups, removal and the bulk add flow. The
 * processing override reads two helper objects that the setup override creates, so setup has to
 * run before any add. Adding enters through the public add method, which packs its arguments into
 * a request and hands it to the processing override. That override validates the items, resolves
 * name clashes, creates or links each item through a shared store field, and removes moved
 * sources. It then raises notifications. Several lookups and removals call the same store field
 * and read Data.Attachments from the result, while literal text is produced at run time by a
 * private XOR routine and failures go to a shared static logger.
 */
using System.Text;
using CalsaVia.Interfaces;
using WelreLio.Client.Logic;
using WelreLio.Client;
using WelreLio.Client.Sys;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__;

/// <summary>
/// Most behaviour comes from the base type; this class overrides setup, path building, lookup,
/// removal and the add steps, and adds a few public helpers.
/// </summary>
public class ___x____xxxxxx_xxx_xx__ : _x_x_xx__x_____xxx_xx_
{
    /// <summary>
    /// Forwards all fifteen dependencies to the base constructor unchanged and in the same order,
    /// so the body has nothing left to do.
    /// </summary>
    public ___x____xxxxxx_xxx_xx__(WelreLio._xxx_____xx_x_x_xx__x.__xxx____x___xxx_xxxx_xx __x_xxx_xx_xx__x_______, _xx_xxxxxxxxx__xxx ____x____xx_x_xxx_xx_xx, IClientLogic __x_xxxxx_xx________xxxx, WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.ISyncDataStore _xxxxx__xxxxx__x_____, WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__.__x_xxxxx_xxxx__x_x_ ____xx_xx_xx_xx_x_x_x_x, _xx__x__x____xxx_x_x _xxx_xxxxxx_xx__xxxx_x__, WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._x____xxxx__xx_xx__xx __xx__xxxx_x__x___x, WelreLio.___x_xx_xx_xx_xx_x___x__._xxx___xx___xx_xxx__.__x_x__xx_x_x__xx_xxx_x _______x___x__xxx_xx__x_, WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x ___x_xxxx_x_xx___xxx, WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____._xx_x__x__xxxx_xx_xxx_xx _xxxx___xx___x__x__xx_x_, _x__xx_xxxxx_xx_x__x_x ____x_xxxxxxx___x_xxxxxx, IFileSystemEventProcessor __xxx______xx_xx_xx_x_x_, WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__.IBrainFilePathResolverFactory __xxx_xx__________x_x_xx, WelreLio._xxxxx_x__xx_xx_xx_____.ISearcher _xxx_x_xxxxx__xxxx_x_xxx, IActivationPreventer __xxxx_xxxx__xx_______x) : base(__x_xxx_xx_xx__x_______, ____x____xx_x_xxx_xx_xx, __x_xxxxx_xx________xxxx, _xxxxx__xxxxx__x_____, ____xx_xx_xx_xx_x_x_x_x, _xxx_xxxxxx_xx__xxxx_x__, __xx__xxxx_x__x___x, _______x___x__xxx_xx__x_, ___x_xxxx_x_xx___xxx, _xxxx___xx___x__x__xx_x_, ____x_xxxxxxx___x_xxxxxx, __xxx______xx_xx_xx_x_x_, __xxx_xx__________x_x_xx, _xxx_x_xxxxx__xxxx_x_xxx, __xxxx_xxxx__xx_______x)
    {
    }

    /// <summary>
    /// Setup builds per-instance state in a fixed order: two new helpers, the stored root string, a
    /// parameterless base step, a log entry, a value computed from the first argument, an optional
    /// step driven by that argument, and finally a notification that passes this instance and the
    /// bool flag.
    /// </summary>
    protected override void _x_xx_xx_xx_xx___xxxxx__(___xx_xxxxx__x____xx_xx _x_xx_xx__xxx_x__x__xx_x, string __x_x_xx_xx_x__x__x_xx = null, bool ____x___xxxxx_x____xxxxx = false)
    {
        // Both helpers are replaced on every setup call; the processing override later sets and
        // notifies them when it links items, so they must exist before any add.
        __x______x__x_x_x_xxx = new _x__x_xx__x___xx__xxxx();
        // The second helper receives this instance, so it is built after construction and not in
        // the constructor.
        _x___x_xxx_x___xx_____xx = new _xx_x___xx_xx_xx_x_x___x(this);
        // This string becomes the first segment that the path-building override combines with two
        // constants to form the output folder path.
        _x_xxxxx__x_xx_xx_x___xx = __x_x_xx_xx_x__x__x_xx;
        _xxx_xx_xx__xxxx_x_x_x_x();
        // Logs a message built from a run-time literal and three values, one of them read from the
        // first argument; 41 is passed through to the logger unchanged.
        _xxxxxxxxx_xx_xx_x_xx__x.___x_x__x_xx__x_xx_____x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(_xx_xxxxx_______xxx("ÚôÈÜÆ×Ñ\u00AD±»·\u0087Ç¬\u0087\u009DmeQvNSKMHk1a%vF/\u0006\u001AëçÙó¶Þ\u009DÎ\u0093á\u009D¼·º\u0081¨\u009D\u0097umwb5_\u0019O\u0010", ""), new object[]{____x__x_xx___x_xx__x_x_, _x_xx_xx__xxx_x__x__xx_x._xxx_xx__xxxxxx_xx_xx_xx, _xx_x_xxxxx_xxxx_xxx__}), 41);
        _x_x_xxx__xx__xx__x_xxx_ = _xxxx___xxxx_xxxx__x___.___x__xxxx_xx_xxx__xx_(_x_xx_xx__xxx_x__x__xx_x);
        // The cast to object forces a plain reference comparison with null, so any equality
        // operator the property's type defines is bypassed; the follow-up call runs only when the
        // flag is set and the value is present.
        if (_x_xx_xx__xxx_x__x__xx_x._x_xx___x_xx_x_xxx___xx.__x______xx_x___xx_xx__ && (object)_x_xx_xx__xxx_x__x__xx_x.___xx__x______x_x_x_xx__ != null)
        {
            _xx_xxxxxx__x___xx__x(_x_xx_xx__xxx_x__x__xx_x.___xx__x______x_x_x_xx__);
        }
        // The null-conditional call skips the notification when the field is null; otherwise it
        // passes this instance and the caller's bool flag.
        _xx_x_x___x_xxxx__xxx__?._xxx____x_x_x_x_xxxxxx_x(this, ____x___xxxxx_x____xxxxx);
    }

    /// <summary>
    /// Returns the attachments that lie below a location prefix for the given id and kind, sorted
    /// by Position and then by Name. If the store lookup fails, the result is a new empty list, not
    /// null. Where keeps the sorted order, so the filtered list stays sorted. Example with prefix
    /// C:\a: an entry at C:\a\b.txt is kept, and an entry whose location is exactly C:\a is dropped
    /// by the inequality check.
    /// </summary>
    public List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x> __xxx_xx_xx_x__x_x_xxxx(Guid __x__x_xxxxx_xx_xxxxxxxx, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x _xx_xx__xx_______xx, string _x_x_xxx_x__x_____xx_x__)
    {
        var _x_x_x_xxx_x___xxx_x_ = __xxxxxxx____x___xxx._x__x__xxx_xx_(__x_xxx__xxx_xx_x__x___, __x__x_xxxxx_xx_xxxxxxxx, _xx_xx__xx_______xx);
        if (_x_x_x_xxx_x___xxx_x_.__xxx______x_x__xxx_x())
        {
            return new List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>();
        }

        return _x_x_x_xxx_x___xxx_x_.Data.Attachments.OrderBy(_xxxxxx_x_x___xx___xxxxx => _xxxxxx_x_x___xx___xxxxx.Position).ThenBy(_xx_x_xx____xxx_x__xxxx_ => _xx_x_xx____xxx_x__xxxx_.Name).ToList().Where(_xx_x_xx____xxx_x__xxxx_ => _xx_x_xx____xxx_x__xxxx_.Location.StartsWith(_x_x_xxx_x__x_____xx_x__) && _xx_x_xx____xxx_x__xxxx_.Location != _x_x_xxx_x__x_____xx_x__).ToList();
    }

    /// <summary>
    /// Only the Move operation is accepted; any other value throws a plain Exception whose message
    /// ends with the operation's name. For Move, the requested location goes through two transforms
    /// in turn, and the result is handed to the store together with a fixed first argument, the id,
    /// the kind and the operation.
    /// </summary>
    public override WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_x______x___xx_xxx__xx ____x_xx_xx_xx__x__xxxx(Guid _x_xx__xx_xx____x___x__, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x _x_xx_x__x_x___x__xx_x, string __x__xx_x_xx__xx_x_x__x, bool _xx___x_x_x____x___xxx, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__ ____x_________xxx_xx__x_)
    {
        if (____x_________xxx_xx__x_ != WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.Move)
        {
            throw new Exception(_xx_xxxxx_______xxx("^vs_\rYZ0\"48)\u000BL\u001D\u0015õíü¶üÖÎ\u0092Êµ·¾º®\u0097\u008F\u0095Ö iaaywSA]\u0005f", "\u000EHcW\u000CIäÈÕ\u0095\u0010=#Î«") + $"{____x_________xxx_xx__x_}");
        }

        // The first transform takes the id, kind, location and a run-time literal, and its output
        // feeds the second transform, so the order of these two lines matters.
        __x__xx_x_xx__xx_x_x__x = _xx_xxx_x_xx_x__x_x__x_(_x_xx__xx_xx____x___x__, _x_xx_x__x_x___x__xx_x, __x__xx_x_xx__xx_x_x__x, _xx_xxxxx_______xxx("\u0012'+%9p\u000B\tY\u0012ïè÷òí", "+\u0083+b¦ÒÁ`,\u0007n f"));
        __x__xx_x_xx__xx_x_x__x = __xxxx_xx_x_xxx_xxxxxx(__x__xx_x_xx__xx_x_x__x);

        return __xxxxxxx____x___xxx._x_xx___x_x_xx__xx_(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, _x_xx__xx_xx____x___x__, _x_xx_x__x_x___x__xx_x, __x__xx_x_xx__xx_x_x__x, ____x_________xxx_xx__x_);
    }

    /// <summary>
    /// Builds two output strings without touching the store. The first is a file-system path made
    /// by Path.Combine from the root string stored at setup and two constants. The second is
    /// literal, constant, literal, constant, literal, followed by the caller's second string, all
    /// joined in that order.
    /// </summary>
    protected override void __xxxxx__xxxxxx_xx_xx_(Guid ____xx___x__x__xx_x_xx__, string ___xx_xx_xxx__xx_xxx__xx, out string __x_x_xx_xxx___x__x___, out string _xxxxxxxx_xxx_xxx___x__)
    {
        __x_x_xx_xxx___x__x___ = Path.Combine(_x_xxxxx__x_xx_xx_x___xx, WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x, WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_);
        _xxxxxxxx_xxx_xxx___x__ = _xx_xxxxx_______xxx(" ", ":I$`\u0010Ý¶U×\u0010ÁÐ") + WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x + _xx_xxxxx_______xxx("N", "Öp\u000C\u000E8\u001Ckkî\nA") + WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_ + _xx_xxxxx_______xxx("<", "C\u0084èb@AB]N") + ___xx_xx_xxx__xx_xxx__xx;
    }

    /// <summary>
    /// The body is empty, so for this class the call has no effect and nothing is returned or
    /// thrown.
    /// </summary>
    public override void _x__x_x_x_x_xxxx_xx_xx__(Guid _x______x___x_x__x__xxx_, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x ____x___x_____xxxxx__xx_)
    {
    }

    /// <summary>
    /// Removes every attachment whose Location equals the given string exactly, using an ordinal,
    /// case-sensitive comparison. The lookup uses a fixed value in both of its first two positions
    /// and the Brain kind. If the lookup does not succeed, nothing is removed and no error is
    /// raised.
    /// </summary>
    protected override void _xx__x___x___x___x___x_(string _xxx_____xxx__xx___x_x)
    {
        var _x__x__x___xxx__x_x__ = __xxxxxxx____x___xxx._x__x__xxx_xx_(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, __x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Brain);
        if (_x__x__x___xxx__x_x__._xxx___x_x__x_x__x_x__x_())
        {
            foreach (var _x_x__x______xxx_xx__x in _x__x__x___xxx__x_x__.Data.Attachments.Where(_xx_x_xx____xxx_x__xxxx_ => _xx_x_xx____xxx_x__xxxx_.Location == _xxx_____xxx__xx___x_x))
            {
                // The cast to EntityBase is what exposes Id. The second argument, true, is the
                // same one every removal in this class passes.
                _x____xx_xxx_xx__xx(((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)_x_x__x______xxx_xx__x).Id, true);
            }
        }
    }

    /// <summary>
    /// Returns a copy of the first string with every character XORed against a mask. The base of
    /// the mask is the sum of the key's first four characters, and the mask at index i is (base + 7
    /// × i) % 255. For example, a base of 300 gives masks of 45 at index 0 and 52 at index 1. The
    /// key must have at least four characters, and running the routine again with the same key
    /// restores the input.
    /// </summary>
    static string _xx_xxxxx_______xxx(string __xxxx__x_x_x_xxx____x_, string _x____xx_x_x_xx_xxx_xx_x)
    { char ______xx_xxxxx_xxxxx_x = (char)(_x____xx_x_x_xx_xxx_xx_x[0] + _x____xx_x_x_xx_xxx_xx_x[1] + _x____xx_x_x_xx_xxx_xx_x[2] + _x____xx_x_x_xx_xxx_xx_x[3]); char[] _x__x_xx__xx_xxx_xx_xx_ = __xxxx__x_x_x_xxx____x_.ToCharArray(); for (int _x__x_xx_x_x_x_xx_xx__ = 0; _x__x_xx_x_x_x_xx_xx__ < _x__x_xx__xx_xxx_xx_xx_.Length; _x__x_xx_x_x_x_xx_xx__++) _x__x_xx__xx_xxx_xx_xx_[_x__x_xx_x_x_x_xx_xx__] = (char)(_x__x_xx__xx_xxx_xx_xx_[_x__x_xx_x_x_x_xx_xx__] ^ (______xx_xxxxx_xxxxx_x + _x__x_xx_x_x_x_xx_xx__ * 7) % 255); return new string(_x__x_xx__xx_xxx_xx_xx_); }
    /// <summary>
    /// Removes at most one attachment: the first whose Location matches the given path, ignoring
    /// case under the invariant culture. The parent id comes from the Value in the first argument's
    /// data, and the kind comes from the caller. A failed lookup returns quietly.
    /// </summary>
    protected override void _x__x___x_________xxxxxx(WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.__xx_xxxxxx__xx__x__x___ __x_xx__xx_x__x_x_xxx___, string ___x__xx__x_______xx____, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x ___xx____x____xxx_____x)
    {
        var _xxx_xx___x_xx___xxx_ = __xxxxxxx____x___xxx.__x_xx__xxx___x_x___x(__x_xxx__xxx_xx_x__x___, __x_xx__xx_x__x_x_xxx___.Data._xx____x_x_xxx___x_xx___.Value, ___xx____x____xxx_____x);
        if (!_xxx_xx___x_xx___xxx_._xxx___x_x__x_x__x_x__x_())
        {
            return;
        }

        // ToList iterates over a copy, so the loop does not rely on the attachment list staying
        // unchanged while an entry is being removed.
        foreach (var _xx_xxxxxx____xx__x_xx_xx_ in _xxx_xx___x_xx___xxx_.Data.Attachments.ToList())
        {
            if (_xx_xxxxxx____xx__x_xx_xx_.Location.Equals(___x__xx__x_______xx____, StringComparison.InvariantCultureIgnoreCase))
            {
                _x____xx_xxx_xx__xx(((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)_xx_xxxxxx____xx__x_xx_xx_).Id, true);

                // Returning right after the first removal means later entries with the same
                // location are left alone.
                return;
            }
        }
    }

    /// <summary>
    /// Public entry for adding items. Unless a store flag is set, it first rejects the call when a
    /// lookup against the target's two values finds any items. Otherwise it wraps the paths, the
    /// per-path mapping, the conflict resolution and the other values in a request and runs the
    /// processing override, returning that override's result.
    /// </summary>
    public override WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx _xx_xx_xx_x__x_x____xx_x(string _x_x__xxx_xxx_x_x__xx_x, WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._xxxxx____xx______x__x __xxxxx_x__x__x_, Dictionary<string, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx> _xx_x___xx_x_xxxxxx__x_, _xx___x_x__x_x__xx_x_x __x_xxxx_x__xx_x_xxx_xxx, bool __x__x__x__x__x_x__xx___, params string[] ___xxxx_x_xxx_xxx_____x)
    {
        // With the flag off, any existing item at the target reports AttachmentExists and returns
        // a failure with a single message, before any request is built.
        if (!__x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx._x_____x_x_x__x__xxxxx && _____xxx__x__xx__x___x_(__xxxxx_x__x__x_._x__x_x_x_x__xx___xxx__, __xxxxx_x__x__x_.__xxx_xxx____x__x_x_x__, false).Item.Any())
        {
            ___x__x_x___x__xxx_x.__xx__xxx___x_xxx_xx_x__(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__xxx__xxx___x____x__x.AttachmentExists);
            return WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[] { _xx_xxxxx_______xxx("", "¿X\\º0îl\u000FÙ") });
        }
        List<string> _x_x__xxx_xxx_x_x__xx_x_list = new List<string>();
        // The params array is copied into a list that becomes the request's path collection.
        _x_x__xxx_xxx_x_x__xx_x_list = ___xxxx_x_xxx_xxx_____x.ToList();
        // A non-null first string selects Move and a null one selects NewFile. For example,
        // passing a source location gives Move, and the same string is also handed to the request
        // on its own.
        var _x_xx_x___xx_x_xxxxxx__x_ = _x_x__xxx_xxx_x_x__xx_x != null ? WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__xx_xxx_xxxxxxx_x_xxxxx.Move : WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__xx_xxx_xxxxxxx_x_xxxxx.NewFile;

        // The lambda defers construction of the target object until the request invokes it,
        // reading the two target values only at that point.
        return _x____x_____xxxxxx_x__x_(new ____x_x__x____x__x_x_xxx.____xxxxx_xx_xxxxxxx_x_(_x_x__xxx_xxx_x_x__xx_x_list, _xx_x___xx_x_xxxxxx__x_, __x_xxxx_x__xx_x_xxx_xxx, ___xxx__xxxxxx_xx___x_, ___x__x_x___x__xxx_x, () => new ____x_x__x____x__x_x_xxx._____x_x___xx__xx_xxxx_(__xxxxx_x__x__x_._x__x_x_x_x__xx___xxx__, __xxxxx_x__x__x_.__xxx_xxx____x__x_x_x__), _x_xx_x___xx_x_xxxxxx__x_, _x_x__xxx_xxx_x_x__xx_x, __x__x__x__x__x_x__xx___));
    }

    /// <summary>
    /// Processes an add request in stages: a permission check, a check that new source files can be
    /// opened, warnings driven by the request's flags, a stop if the request's flag is off, then
    /// per-item creation or linking with conflict handling. After that it deletes moved source
    /// folders and raises notifications. It returns a success carrying every attachment created, or
    /// the first failure met; attachments created before that failure stay in place.
    /// </summary>
    protected override WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx _x____x_____xxxxxx_x__x_(____x_x__x____x__x_x_xxx.____xxxxx_xx_xxxxxxx_x_ _x___xx__x___xx__xxx___x)
    {
        var _x____xx_x___xx__x_xxxx__ = __x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx;
        // New files or folders are refused unless the store flag is set, or the request holds
        // exactly one item whose target kind is Brain. For example, two new files aimed at Brain
        // with the flag off are refused, while a single one is allowed.
        if (!(_x____xx_x___xx__x_xxxx__._x_____x_x_x__x__xxxxx || (_x___xx__x___xx__xxx___x._x_x_x_x__xxx_xx__xx__.Count == 1 && _x___xx__x___xx__xxx___x._x_x_x_x__xxx_xx__xx__.Single().__x_xxx_x____x____x_x_.___xxxxx___xx___x___xxx == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Brain)))
        {
            if (_x___xx__x___xx__xxx___x._x_x_x_x__xxx_xx__xx__.Any(_xxxxxx_x_x___xx___xxxxx => _xxxxxx_x_x___xx___xxxxx._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.NewFile || _xxxxxx_x_x___xx___xxxxx._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.NewFolder))
            {
                ___x__x_x___x__xxx_x.__xx__xxx___x_xxx_xx_x__(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__xxx__xxx___x____x__x.AttachmentChanged);

                return WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[] { _xx_xxxxx_______xxx("Îæúø\u0084ÊÆÍ¡¤¦¸¹\u008D\u009E\u0082Øauk5xJYPZS#)", "d×NýùÙd\u0098:(Á") });
            }
        }

        // Each new file that has the checked flag set is opened for reading and closed at once.
        // This ensures it can be read before anything is created.
        foreach (var _x______xx____xx_xxx___ in _x___xx__x___xx__xxx___x._x_x_x_x__xxx_xx__xx__.Where(_xxxxxx_x_x___xx___xxxxx => _xxxxxx_x_x___xx___xxxxx._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.NewFile))
        {
            try
            {
                if (_x______xx____xx_xxx___.___xx_xx__x_xxxxxx__xx)
                {
                    File.OpenRead(_x______xx____xx_xxx___._xx__xx_xxx____xx__xxx_).Dispose();
                }
            }
            catch (IOException)
            {
                ___x__x_x___x__xxx_x.___xx__x____xx_xx__x__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("ïÃÊÐ´ã\u0091©\u0090\u0086\u0082¶\u009DehghKGWqW))", ".ÊjG}·1©"), 0, false), WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("", "yÚ´Æô\u0086ÏI\u0099"), 1, false), new string[] { WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("", "H\\£\u0014"), 0, false) });
                _xxxxxxxxx_xx_xx_x_xx__x.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(_xx_xxxxx_______xxx("&9]ÁóñüÐÓÇÚÒã½¹±³\u0083Í\u0080\u0089zc\u007F\u007F?RB\u0014I'(4w8\u0017\u0003\u001EZ", "") + _x______xx____xx_xxx___._xx__xx_xxx____xx__xxx_, Array.Empty<object>()), 186);

                return WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[] { _xx_xxxxx_______xxx("úõá\u008D·µ¸\u0094\u009F\u009B\u0096o(x~tHN\u0012M2>';;C\u001E\u001EX\rãìð»ÄÛßÚ\u009E", ",ÈîÏ\u0011gæD") + _x______xx____xx_xxx___._xx__xx_xxx____xx__xxx_ });
            }
        }

        var _xx_xxxxxx____xx__x_xx_xx_list = new List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>();
        // The disposable scope spans the warnings, the creation loop and the deletion of moved
        // folders. The final notifications run after it has been disposed.
        using (_______x_x__x__xx_xxx_x_.___xx_x_x__x_xx_xx_xxxx_(null))
        {
            if (_x___xx__x___xx__xxx___x.___xxx_xxxxx___xx_xxx__x.Contains(____xx_x_x_xxx___x___.__xx_xxxx___xx___xx_x__))
            {
                // The request's flag chooses the form of this notice: with the flag set, a warning
                // object is built and passed on; without it, a plain titled message is shown
                // instead.
                if (_x___xx__x___xx__xxx___x._xx_____xx_x___xx___xx__)
                {
                    var warning = WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x___x__x_xx_xx______(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("", ""), 0, false), ____x__x_xx___x_xx__x_x_, WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Warning, WelreLio._xxx_____xx_x_x_xx__x._x__xx_xxxx___x_x_xx____.Default);
                    ___x__x_x___x__xxx_x._xx____x______x_xx_xxxxx(warning);
                }
                else
                {
                    ___x__x_x___x__xxx_x.___xx__x____xx_xx__x__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("", "xâÚ\u001F"), 0, false), WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("", ""), 0, false));
                }
            }

            if (_x___xx__x___xx__xxx___x.___xxx_xxxxx___xx_xxx__x.Contains(____xx_x_x_xxx___x___._____xxx_xxx__xx_x___x_))
            {
                ___x__x_x___x__xxx_x.___xx__x____xx_xx__x__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("PnQEC\u0016z4?;)#\n\u0013\u0012\röåýýçÁÃÓ", ""), 0, false), WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("pN1%#v\u001A\u0014\u001F\u001B\tÃêóòíÖÅÝÝ\u0087¡£³", "Á%ª£"), 1, false));
            }

            // Collects the paths of new files and folders whose checked flag is false, one per
            // line with a run-time separator, and shows them after a text formatted with the
            // number 150.
            if (_x___xx__x___xx__xxx___x.___xxx_xxxxx___xx_xxx__x.Contains(____xx_x_x_xxx___x___._xx_xxxx_x_xx__xx_xxx__))
            {
                var _xxx_xx_x___xxxx_xx__ = new StringBuilder();
                foreach (var _xxx___x_x_xxx_x_x_x___x in _x___xx__x___xx__xxx___x._x_x_x_x__xxx_xx__xx__.Where(_xxxxxx_x_x___xx___xxxxx => _xxxxxx_x_x___xx___xxxxx._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.NewFile || _xxxxxx_x_x___xx___xxxxx._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.NewFolder))
                {
                    if (!_xxx___x_x_xxx_x_x_x___x.___xx_xx__x_xxxxxx__xx)
                    {
                        _xxx_xx_x___xxxx_xx__.Append(_xxx___x_x_xxx_x_x_x___x.__x_x_xx__x_x___x_xx_x_ + _xx_xxxxx_______xxx("ê", "!^¿¡\u0015~2½d"));
                    }
                }

                var _x_xxxx__xx_xxx__xx = ___x__x_x___x__xxx_x;
                var _x_x_xx__x_____xxx_xx_ = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("7\u000Bòèü»ÙÑØÞÊë¯¹¸¾", "côÒGYîë"), 0, false);
                var messageKey = _xx_xxxxx_______xxx("ÏãêðÔ\u0083òÒ®¬\u0096¸²\u0081\u0089\u0081´cdud[]OV_%\u0005..", "\u0092~\u0084ôHU^");
                var message = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(messageKey, 0, new string[] { 150.ToString() });

                _x_xxxx__xx_xxx__xx.___xx__x____xx_xx__x__(_x_x_xx__x_____xxx_xx_, message + _xx_xxxxx_______xxx("\u0085\u009C", "\u0014»\u0082=Û") + _xxx_xx_x___xxxx_xx__.ToString());
            }

            // With the request's flag off, the method returns a failure here, after the notices
            // above have been shown, so nothing is created.
            if (!_x___xx__x___xx__xxx___x._xx_____xx_x___xx___xx__)
            {
                return WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[] { _xx_xxxxx_______xxx("", "\u00ADYÐï½|íHê") });
            }

            // Sorting on a bool in descending order puts true first, so top-level new folders come
            // before every other item. LINQ ordering is stable, so the rest keep their order. This
            // lets a folder's rename or skip be copied to its nested children before those
            // children are reached.
            var orderedItems = _x___xx__x___xx__xxx___x._x_x_x_x__xxx_xx__xx__.OrderByDescending(_xxxxxx_x_x___xx___xxxxx => !_xxxxxx_x_x___xx___xxxxx._xxx__x_x___x____xxxx_x && _xxxxxx_x_x___xx___xxxxx._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.NewFolder);
            foreach (var _x______xx____xx_xxx___ in orderedItems)
            {
                // Items marked skipped, either earlier or by a parent folder's conflict choice,
                // are passed over.
                if (_x______xx____xx_xxx___._x_x__xx_x__xxx___xx_xxx)
                {
                    continue;
                }

                var info = _x______xx____xx_xxx___.__x_xxx_x____x____x_x_;
                var sourcePath = _x______xx____xx_xxx___._xx__xx_xxx____xx__xxx_;

                // Existing items and paths mapped to Link are linked and not copied. Every source
                // path must be a key in the mapping, because the indexer throws for a missing key.
                if (_x______xx____xx_xxx___._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.Existing || _x___xx__x___xx__xxx___x.______x__xx___xxx_xxx_xx[sourcePath] == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx.Link)
                {
                    // The flag on the item's info decides which of its two ids is used as the link
                    // target.
                    var targetSourceId = info.____xx__xxx__x__x_x__ ? info._x___xx___x_x_xxx_ : info.__xxxxx_x_x__xx___x___x_;
                    var linkResult = _x_____xxx_xxx___xx_(_x______xx____xx_xxx___.___xxxxx_xxxx__x__xxxx_, sourcePath, info.___xxxxx___xx___x___xxx, targetSourceId, _x______xx____xx_xxx___._xxxxx_xx__xxxx_x___x__x, info.____xx__xxx__x__x_x__, _x___xx__x___xx__xxx___x.____x__xxx_xxx_xxx_x_x_x, _x______xx____xx_xxx___._x_____x__x__xxxx__xx___);
                    if (linkResult._xxx___x_x__x_x__x_x__x_())
                    {
                        // Example: if the current source id is A and the link yields attachments
                        // whose first SourceId is B, the helper is set to B and notified. It is
                        // then set back to A and notified again. With no previous id it stays at
                        // B.
                        Guid? previousSourceId = __x______x__x_x_x_xxx.__x______xx___xxxx__x_();
                        _xx_xxxxxx____xx__x_xx_xx_list.AddRange(linkResult.Data.Attachments);
                        // Index 0 requires the link result to contain at least one attachment.
                        __x______x__x_x_x_xxx.__xxx___x_xxx_______x(linkResult.Data.Attachments[0].SourceId);
                        _x___x_xxx_x___xx_____xx._xx__x___xxxxx__xx____(linkResult.Data.Attachments[0].SourceId);
                        if (previousSourceId.HasValue)
                        {
                            __x______x__x_x_x_xxx.__xxx___x_xxx_______x(previousSourceId.Value);
                            _x___x_xxx_x___xx_____xx._xx__x___xxxxx__xx____(previousSourceId.Value);
                        }
                        _xx_x_x___x_xxxx__xxx__._xx__x_x_x__x_xxx_x___x_(true);
                    }
                    else
                    {
                        // A failed link does not stop the request; the item is only marked
                        // skipped.
                        _x______xx____xx_xxx___._x_x__xx_x__xxx___xx_xxx = true;
                    }

                    continue;
                }

                // Name-clash handling applies only to top-level items that are not linked and
                // whose info flag is off. Nested items inherit their parent folder's outcome.
                if (!_x______xx____xx_xxx___._xxx__x_x___x____xxxx_x && !info.____xx__xxx__x__x_x__ && _x___xx__x___xx__xxx___x.______x__xx___xxx_xxx_xx[sourcePath] != WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx.Link)
                {
                    Guid existingId;
                    string existingLocation = null;
                    var existingResult = __xxxxxxx____x___xxx._x__x__xxx_xx_(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, info.__xxxxx_x_x__xx___x___x_, info.___xxxxx___xx___x___xxx);
                    // A failed lookup of the target's contents ends the request and returns that
                    // lookup's errors.
                    if (existingResult.__xxx______x_x__xxx_x())
                    {
                        return WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(existingResult.Errors);
                    }

                    // Matches by name without regard to case, using ToLower, and only against File
                    // or Folder entries. SingleOrDefault throws if more than one entry matches.
                    var existing = existingResult.Data.Attachments.SingleOrDefault(_xx_x_xx____xxx_x__xxxx_ => (_xx_x_xx____xxx_x__xxxx_.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.File || _xx_x_xx____xxx_x__xxxx_.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.Folder) && _xx_x_xx____xxx_x__xxxx_.Name.ToLower() == _x______xx____xx_xxx___.__x_xx_x_x_____x_x_xxxxx.ToLower());
                    if (existing != null)
                    {
                        existingId = ((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)existing).Id;
                        existingLocation = existing.Location;
                    }
                    else
                    {
                        existingId = Guid.Empty;
                    }

                    if (!string.IsNullOrEmpty(existingLocation))
                    {
                        var resolution = _x___xx__x___xx__xxx___x._xxxxxx__x__xx______x__x;
                        // Ask shows three choices ordered skip, keep both, replace. Any answer
                        // that equals neither the replace nor the keep-both text is treated as
                        // skip.
                        if (resolution == _xx___x_x__x_x__xx_x_x.Ask)
                        {
                            var title = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("õÑÞª¢³õ¤\u0080\u009C\u0092»~dgoaF^QR,/'t5\u0001\u001B\u001A\u0018", "È4\u0093!\u00039"), 0, false);
                            var question = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("\u008E¸¹³\u0089\u008AÚ½jft]gO^@x-'6;7\u0006\u0018].äðû", "àe¢áíb÷ÜÕf¹¬Ö"), new string[] { _x______xx____xx_xxx___.___xxxxx_xxxx__x__xxxx_ });
                            var replaceOption = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("", ""), 0, false);
                            var skipOption = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("", "G\u008F¼Á\u008Cû\u009F>[µþ7ä"), 0, false);
                            var keepBothOption = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx_xxxxx_______xxx("\u0083§´°\u008C\u008Dß¾ikkPdJYE{P(+82\u0001\u001D^<\u001BàüÑõÕÀ", ""), 0, false);
                            var answer = ___x__x_x___x__xxx_x._x_xx__xx___xxx_xx__x_x_(title, question, new string[] { skipOption, keepBothOption, replaceOption });
                            if (answer == replaceOption)
                            {
                                resolution = _xx___x_x__x_x__xx_x_x._xx_x__xx_xxxxxxx_xxxx;
                            }
                            else if (answer == keepBothOption)
                            {
                                resolution = _xx___x_x__x_x__xx_x_x._x__xxxxxxx_xx_x_x__xx__;
                            }
                            else
                            {
                                resolution = _xx___x_x__x_x__xx_x_x.____x_x_x___x______x__x;
                            }
                        }

                        if (resolution == _xx___x_x__x_x__xx_x_x._xx_x__xx_xxxxxxx_xxxx)
                        {
                            // Replace deletes the existing entry before the new one is created. If
                            // that deletion fails, the request returns its errors.
                            var deleteResult = _x____xx_xxx_xx__xx(existingId, true);
                            if (deleteResult.__xxx______x_x__xxx_x())
                            {
                                return WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(deleteResult.Errors);
                            }
                        }
                        else if (resolution == _xx___x_x__x_x__xx_x_x._x__xxxxxxx_xx_x_x__xx__)
                        {
                            // The new name comes from the existing entry's location after the
                            // helper transforms it, reduced to its last path segment.
                            var newName = Path.GetFileName(WelreLio.__x___x___xx__x_x_xxxxx._x_xxxxxx_x___x_xxx__x_._xxx___x__xxxx__x_xx_xx_(existingLocation));
                            if (_x______xx____xx_xxx___._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.NewFolder)
                            {
                                foreach (var child in _x___xx__x___xx__xxx___x._x_x_x_x__xxx_xx__xx__.Where(_xxxxxx_x_x___xx___xxxxx => _xxxxxx_x_x___xx___xxxxx._xxx__x_x___x____xxxx_x && _xxxxxx_x_x___xx___xxxxx.__x_x_xx__x_x___x_xx_x_.StartsWith(_x______xx____xx_xxx___.__x_x_xx__x_x___x_xx_x_)))
                                {
                                    // Example: with folder path A and new name B, a child at
                                    // A\x.txt becomes B\x.txt, because Substring keeps everything
                                    // after the old prefix, including the separator.
                                    child.__x_x_xx__x_x___x_xx_x_ = newName + child.__x_x_xx__x_x___x_xx_x_.Substring(_x______xx____xx_xxx___.__x_x_xx__x_x___x_xx_x_.Length);
                                }
                            }
                            // The folder's own path changes only after its children are renamed,
                            // because the child filter above relies on the old path.
                            _x______xx____xx_xxx___.__x_x_xx__x_x___x_xx_x_ = newName;
                            _x______xx____xx_xxx___.___xxxxx_xxxx__x__xxxx_ = newName;
                        }
                        else
                        {
                            if (_x______xx____xx_xxx___._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.NewFolder)
                            {
                                foreach (var child in _x___xx__x___xx__xxx___x._x_x_x_x__xxx_xx__xx__.Where(_xxxxxx_x_x___xx___xxxxx => _xxxxxx_x_x___xx___xxxxx._xxx__x_x___x____xxxx_x && _xxxxxx_x_x___xx___xxxxx.__x_x_xx__x_x___x_xx_x_.StartsWith(_x______xx____xx_xxx___.__x_x_xx__x_x___x_xx_x_)))
                                {
                                    // Skipping a folder also marks every nested item below it, so
                                    // the loop passes over those items when it reaches them.
                                    child._x_x__xx_x__xxx___xx_xxx = true;
                                }
                            }
                            _x______xx____xx_xxx___._x_x__xx_x__xxx___xx_xxx = true;
                            continue;
                        }
                    }
                }

                // If this per-item check fails, the request stops with a single-message failure.
                // Items already created in earlier iterations stay in place.
                if (!_x______xx____xx_xxx___.____xxx_xx___x_x_xx(this, __x_x___xx___x_xx_xx_xx.___xxxx_xxx_xxxx_x__x_))
                {
                    return WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[] { _xx_xxxxx_______xxx("", "") });
                }

                WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x attachmentType;
                // Any kind other than NewFile gets a folder type, and the nested flag chooses
                // between the nested and top-level variant.
                if (_x______xx____xx_xxx___._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.NewFile)
                {
                    attachmentType = _x______xx____xx_xxx___._xxx__x_x___x____xxxx_x ? WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.NestedFile : WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.File;
                }
                else
                {
                    attachmentType = _x______xx____xx_xxx___._xxx__x_x___x____xxxx_x ? WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.NestedFolder : WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.Folder;
                }

                // The store returns a number and the new item is given one less. For example, a
                // returned value of 5 gives a position of 4.
                var position = __xxxxxxx____x___xxx._xx__xxxx_x_x__xx_x_x__x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, info.__xxxxx_x_x__xx___x___x_, info.___xxxxx___xx___x___xxx).Item - 1d;
                var attachment = new WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, info.__xxxxx_x_x__xx___x___x_, info.___xxxxx___xx___x___xxx, _x______xx____xx_xxx___.__x_xx_x_x_____x_x_xxxxx, _x______xx____xx_xxx___.__x_x_xx__x_x___x_xx_x_, _x______xx____xx_xxx___.___xxx__x__x_x___xx_x_xx, _x______xx____xx_xxx___.__xxxx___x_x_x____x____x, attachmentType, position);

                WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx createResult;
                if (_x______xx____xx_xxx___._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.NewFile)
                {
                    // The using block closes the stream before the Move deletion below, so the
                    // source file is no longer held open when it is deleted.
                    using (var stream = File.OpenRead(sourcePath))
                    {
                        createResult = __xxxxxxx____x___xxx._x____xxx_x__x_x_xxxx_xx(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, attachment, true, _x___xx__x___xx__xxx___x.______x__xx___xxx_xxx_xx[sourcePath], stream, sourcePath);
                    }

                    if (createResult._xxx___x_x__x_x__x_x__x_() && _x___xx__x___xx__xxx___x.______x__xx___xxx_xxx_xx[sourcePath] == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx.Move)
                    {
                        try
                        {
                            // A failed delete is logged with the path and exception text and then
                            // ignored, so the created attachment still counts as a success.
                            File.Delete(sourcePath);
                        }
                        catch (Exception ex)
                        {
                            _xxxxxxxxx_xx_xx_x_xx__x.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(_xx_xxxxx_______xxx("î¬¬¨§»\u0086\u0098\u0096\u009E\"lht{UXZU/h8>4\u0008\u000ER\u001DåëëáõÍÍ\u0091", "") + sourcePath + _xx_xxxxx_______xxx("¾«", "") + $"{ex}", Array.Empty<object>()), 358);
                        }
                    }
                }
                else
                {
                    createResult = __xxxxxxx____x___xxx._x____xxx_x__x_x_xxxx_xx(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, attachment, true, _x___xx__x___xx__xxx___x.______x__xx___xxx_xxx_xx[sourcePath], null, sourcePath);
                }

                // The first failed creation is returned as it is; attachments created by earlier
                // iterations are left in place.
                if (!createResult._xxx___x_x__x_x__x_x__x_())
                {
                    return createResult;
                }

                _xx_xxxxxx____xx__x_xx_xx_list.AddRange(createResult.Data.Attachments);
            }

            // Moved top-level folders are deleted recursively only after every item has been
            // created, so their contents are copied first. Skipped or nested folders are kept.
            foreach (var movedFolder in _x___xx__x___xx__xxx___x._x_x_x_x__xxx_xx__xx__.Where(_xxxxxx_x_x___xx___xxxxx => _xxxxxx_x_x___xx___xxxxx._xxxxx_xx__xxxx_x___x__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx.NewFolder && !_xxxxxx_x_x___xx___xxxxx._xxx__x_x___x____xxxx_x && !_xxxxxx_x_x___xx___xxxxx._x_x__xx_x__xxx___xx_xxx && _x___xx__x___xx__xxx___x.______x__xx___xxx_xxx_xx[_xxxxxx_x_x___xx___xxxxx._xx__xx_xxx____xx__xxx_] == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx.Move))
            {
                Directory.Delete(movedFolder._xx__xx_xxx____xx__xxx_, true);
            }
        }

        if (_x___xx__x___xx__xxx___x._x_x_x_x__xxx_xx__xx__.Any())
        {
            // The first item's info flag decides for the whole batch whether each distinct
            // SourceId among the created attachments gets a follow-up call.
            if (_x___xx__x___xx__xxx___x._x_x_x_x__xxx_xx__xx__.First().__x_xxx_x____x____x_x_.____xx__xxx__x__x_x__)
            {
                foreach (var sourceId in _xx_xxxxxx____xx__x_xx_xx_list.Select(_xx_x_xx____xxx_x__xxxx_ => _xx_x_xx____xxx_x__xxxx_.SourceId).Distinct())
                {
                    ______x__x___xx_x___xx_(sourceId);
                }
            }

            // This notification is raised only when the request had items, and it carries the full
            // list of created attachments.
            __x_xx_x___xx__xx__x_x__(new _xx__x_xxx__x_x_x_xx___ { _xx___xxx__xxx_x___xx_x_ = _x_x_xx___xx__x_x_xxxx_._xxx_xxxxxx__xx___x__x, _x___xx_x_x__x____xx____ = _xx_xxxxxx____xx__x_xx_xx_list });
        }

        // The null-conditional Invoke raises the event only when at least one handler is attached,
        // passing this instance and the request.
        _x_x_xx__x_____xxx_xx_.__x_xx____xx_x__xxxx__xx?.Invoke(this, _x___xx__x___xx__xxx___x);

        return WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx._x_x___x_x__xxx__xx___x(_xx_xxxxxx____xx__x_xx_xx_list);
    }

    public override WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_x______x___xx_xxx__xx _x____xx_x__x__xxx_x__x(Guid __x_xxx___xxx_x_x_xxx_x)
    {
        // A single id is wrapped in a one-item list so that it takes the same store path as the
        // list overload below.
        return __xxxxxxx____x___xxx.___xx_____xx_xxxxx__xx_x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, new List<Guid> { __x_xxx___xxx_x_x_xxx_x });
    }

    public override WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_x______x___xx_xxx__xx ___xx_xx_x__x_x_xxxxx_(List<Guid> __xx_xx_x___xx_xx___x_x)
    {
        return __xxxxxxx____x___xxx.___xx_____xx_xxxxx__xx_x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, __xx_xx_x___xx_xx___x_x);
    }

    protected override string _____xx__x_xx__xxx_x_x_x(string __x___x___x_xxxx____x_x)
    {
        // Returns null when the lookup yields nothing, and not an empty string.
        return ___x____x___x____x__x___(__x___x___x_xxxx____x_x)?.Location;
    }

    public override string __x_xxxxx___xx_xx_x_xxxx(bool ___xxxxxxx_____x_x__xxx_ = false)
    {
        // The out value is discarded; only the returned item's Location matters, and the result is
        // null when no item is found.
        var _x___xxx_x__xx_x_x_x___ = _x__xxx_x_x_xx__xx_x____(___xxxxxxx_____x_x__xxx_, out var _x_x_xxx__xxx____xx__);

        return _x___xxx_x__xx_x_x_x___?.Location;
    }

    /// <summary>
    /// Refreshes the cached attachment. When an id is set, it looks among Thought attachments for
    /// the single one whose name starts with a run-time literal. The cache takes a newly found item
    /// when it differs or when the force flag is true, and it is cleared when none is found.
    /// Example: with the force flag true and the same item found again, the cache is still
    /// reassigned.
    /// </summary>
    protected override void __x_x_x______x__xxx_x__x(bool __x___xxx___xx_xxxxxx__x)
    {
        WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x _xx_x_xx____xxx_x__xxxx_ = null;
        if (_x_xxx__xx_x_xx__xx__x__._xxx____x________x_x_xx.HasValue)
        {
            var _x_xx__xx_x__x_xx__x_xxx = __xxxxxxx____x___xxx.__x_xx__xxx___x_x___x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, _x_xxx__xx_x_xx__xx__x__._xxx____x________x_x_xx.Value, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Thought);
            if (_x_xx__xx_x__x_xx__x_xxx._xxx___x_x__x_x__x_x__x_())
            {
                // SingleOrDefault throws if more than one name matches, and it yields null if none
                // do.
                _xx_x_xx____xxx_x__xxxx_ = _x_xx__xx_x__x_xx__x_xxx.Data.Attachments.SingleOrDefault(_xx_x_xx____xxx_x__xxxx_ => _xx_x_xx____xxx_x__xxxx_.Name.StartsWith(_xx_xxxxx_______xxx("[RV-8.&8\u0016E", "")));
            }
        }

        // For this reference type default is null, so this branch runs whenever a match was found.
        if (_xx_x_xx____xxx_x__xxxx_ != default)
        {
            if (_xx_x_xx____xxx_x__xxxx_ != _x___x___xxx_xx__x_xxx__ || __x___xxx___xx_xxxxxx__x)
            {
                _x___x___xxx_xx__x_xxx__ = _xx_x_xx____xxx_x__xxxx_;
            }
        }
        else if (_x___x___xxx_xx__x_xxx__ != default)
        {
            _x___x___xxx_xx__x_xxx__ = default;
        }
    }

    protected override string __x_x_xx__x_xx__x___x__x(Guid _xx__xx__xx______xxxx__)
    {
        // Returns the Location of the item found by id, or null when there is none.
        return _x_x_xxx_xxxxxxxxx__x_x_(_xx__xx__xx______xxxx__)?.Location;
    }

    public WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx __x_xx_xxxx__x__x___xx__(string __xx_x____x_xx___x____, Guid _xxx__x_x__xx__x__x__x__)
    {
        // Forwards both arguments unchanged and passes true as the third.
        return __x_xx_xxxx__x__x___xx__(__xx_x____x_xx___x____, _xxx__x_x__xx__x__x__x__, true);
    }

    /// <summary>
    /// One logger is shared by every instance. It is created once when the type is initialized,
    /// under a name produced by the same XOR routine.
    /// </summary>
    protected readonly static WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger _xxxxxxxxx_xx_xx_x_xx__x = WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(_xx_xxxxx_______xxx("bU!\t 8\t\t@6\u0010êïÿì±ðØØØ£§\u0092¥¿\u008C\u0082°\u0095l}uoj", "¿¢¸\u001B¹NÑ"));
}
