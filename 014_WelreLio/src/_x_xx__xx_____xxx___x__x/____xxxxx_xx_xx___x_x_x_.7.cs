/*
 * Reads the ids of thoughts linked from a given source, and edits one property at a time on a
 * stored link: its name, a property of a nullable parameter type, its thickness or its relation.
 * The read path opens a connection through the connection-manager field, takes ThoughtIdB from the
 * matching link rows in modification order, and keeps only the ids that a second thought lookup
 * returns. Each edit method runs in the same order: check a flag on the passed-in object, load the
 * link by id, make several calls that use only ids, make a generic call with the link and Update,
 * capture the old value, assign and save, record the change as old and new text, then make a
 * second generic call with Update and return a result wrapping the link. Each edit catches any
 * exception, logs it through the shared static logger and returns a failure result with the
 * message, but rethrows when a debugger is attached.
 */
using System.Linq;

namespace WelreLio._x_xx__xx_____xxx___x__x {

public class ____xxxxx_xx_xx___x_x_x_ {

/// <summary>
/// Source of the disposable data connections used by the read method; the edit methods do not use
/// it and work only through the object they are given.
/// </summary>
private readonly global::WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.IBrainDataConnectionManager
    __xx___x_____xxx___x__;


/// <summary>
/// Static and shared by every instance; each catch block writes to it, and so does the read method
/// when its thought lookup fails.
/// </summary>
private static readonly global::WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger _xx_x_xxx_xxxx__x_x__xx;


/// <summary>
/// Returns the distinct ThoughtIdB values of the links that match the parameter, ordered by the
/// earliest modification time of their links, and limited to ids that the thought lookup confirms.
/// </summary>
public global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<global::System.Collections.Generic.List<global::System.Guid>>
    _x__x_x_xxxxx_xxxx_____(________x__xxx_x____x_ _xxxx_____x____x_xx_x_x_) {
        // When the flag is false, this returns through the result type's static factory before any
        // connection is opened, so no query runs.
        if (!_xxxx_____x____x_xx_x_x_.____x__xxxxxxxx_xx_x_x_)
            return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<global::System.Collections.Generic.List<global::System.Guid>>>._xxx_xx__xxxxxx_x_x___xx();
        // The using block disposes the connection on every exit, including the failure return
        // inside the block.
        using (global::WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__._x____xxxx___x_xx_x_xxx dataConnection = __xx___x_____xxx___x__
            ._x__x_xxx_xx_xx___x_xxx(_xxxx_____x____x_xx_x_x_)) {

            // The rows are sorted ascending by ModificationDateTime before projection, and
            // Distinct keeps the first occurrence of each id. Each id therefore sits where its
            // earliest-modified link falls. For example, rows (t2, time 1), (t1, time 2), (t2,
            // time 3) give [t2, t1].
            var linkedThoughtIds = dataConnection._xxxxxx_x_x_xx_x_xx_x(__x_xxx_xxxx_xxxx_x_x__.____x_xx_xxxx__x__xx__x_(
                _xxxx_____x____x_xx_x_x_._xx_x___xxxxx__xxx__x))
                .OrderBy(__x_x__x_xxx______xxxx_ => __x_x__x_xxx______xxxx_.ModificationDateTime)
                .Select(__x_x__x_xxx______xxxx_ => __x_x__x_xxx______xxxx_.ThoughtIdB)
                .Distinct().ToList();

            // The lookup receives the ids as a HashSet, which has no order. The ordered list is
            // kept separately so that the ordering step above is not lost.
            var thoughtsResult = ______x_xx_xxx_xxxx__(_xxxx_____x____x_xx_x_x_, new global::System.Collections.Generic.HashSet<global::System.Guid>(linkedThoughtIds), true);
            // On a failed lookup, a message with no format arguments is logged and a failure
            // carrying one message string is returned. No partial list is returned.
            if (!thoughtsResult.___xxx_xxxxx___x_xxx_xxx()) {
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(
                    global::WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        __x_____x__xx_x__xx_xx("áÏÜÐ¦®ñ¬°Æ\u0081\u009B\u009Ag*eppSJ\\O1i$8~\u0013\r\u001F\u0013åéûó½ÔÂÜÊ",
                            "atO\u0082é"),
                        global::System.Array.Empty<global::System.Object>()));

                return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<
                    global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<
                        global::System.Collections.Generic.List<global::System.Guid>>>.
                    _x__x______xxxxx_xx__x__(new global::System.String[] {
                        __x_____x__xx_x__xx_xx(
                            "¸gdx~F\tDX\u001E)#2>A\u001C\u0007\u0019\u0008ããæê",
                            "ëhs7î\u001E")
                    });
            }
            // Intersect keeps the order of linkedThoughtIds, removes duplicates and drops any id
            // that has no matching Id among the returned thoughts. Continuing the example, if only
            // t1 comes back, [t2, t1] becomes [t1]. If no rows match, the list stays empty and is
            // still returned as a success.
            linkedThoughtIds =
            linkedThoughtIds.Intersect(thoughtsResult.Thoughts.Select(_xxx_xx_xxxx__x_x_xxx__ => _xxx_xx_xxxx__x_x_xxx__.Id)).ToList();
            // The success result wraps the filtered list itself, not a copy made here.
            return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<
                        global::System.Collections.Generic.List<global::System.Guid>>._xx____xx__x__xx______x_(linkedThoughtIds);
        }
    }


/// <summary>
/// Renames the link with the given id and returns a result that wraps the updated link, or a
/// failure that carries the exception message.
/// </summary>
public global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_ __x_xx__xx__xxxxxx_xx_x(
    __xxxxx__x_xxxx_____x___ _xxxxxxx_xx__xx___x_, global::System.Guid _x_xxxx_xx__x__x__xx__xx, global::System.String __x_x__x_xxxxxx_xxxx____) {

    // The flag on the passed-in object is checked before the try block, so this early return is
    // never logged.
    if (!_xxxxxxx_xx__xx___x_.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx)
        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<
            global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_>._xxx_xx__xxxxxx_x_x___xx();

    try {
        // The load sits inside the try block, so any exception it throws is caught, logged and
        // returned as a failure like any other step.
        var link = _xxxxxxx_xx__xx___x_
            ._xxx_xxx_x_xx____xx_x_x.__x_xx__xxx_xx_x__x_xxx_<global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(
                _x_xxxx_xx__x__x__xx__xx);

        // The argument is replaced by the helper's output before it is used. Both the stored name
        // and the recorded new value are this output, not the raw input.
        __x_x__x_xxxxxx_xxxx____ = _xx_xx___xx_x__xx_x_xx.__xx__xxxx_____xxxxxxxx(__x_x__x_xxxxxx_xxxx____);

        _xxxxxxx_xx__xx___x_.__x___xxxx__x__xxxxxx_(
            __x_____x__xx_x__xx_xx("»\u009B\u0098k%A|TkG[W\r+<=", ""),
            global::System.Array.Empty<global::System.String>());

        // These calls use only the link id and the id argument. They run before the link is
        // changed, so an exception here leaves the loaded entity untouched.
        _xxxxxxx_xx__xx___x_
            ._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x.__x_______x_x_x______xxx(
                new global::WelreLio._x_xx__xx_____xxx___x__x._x_____x__x____xx__x__x_.__xxx__xx______xxxxx_x_x(link.Id));

        _xxxxxxx_xx__xx___x_._xxxxx___xx_x__x__xx___.__xx_xxxx_xxx_x_xxx_xxx_(new global::System.Guid[] {
            _x_xxxx_xx__x__x__xx__xx
        });

        // This call with Update comes before the value changes, and the matching call further down
        // comes after the save. Keep any new steps between the two calls.
        _xxxxxxx_xx__xx___x_
        ._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x<
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link,
                _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
        // The old name must be read before the assignment. If the two lines were swapped, the
        // recorded change would show the new name on both sides.
        var oldValue = link.Name;
        link.Name = __x_x__x_xxxxxx_xxxx____;
        _xxxxxxx_xx__xx___x_
            ._xxx_xxx_x_xx____xx_x_x._x_xxxxx__x__xxx_xxxx_x_<
                global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link, true);
        // The link is cast to the base type that the recording helper takes. ChangedName selects
        // the kind of change, and both values are passed as strings.
        _x_xx____xxxx________xx_(_xxxxxxx_xx__xx___x_, (global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)link,
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.ChangedName, oldValue, link.Name);

        _xxxxxxx_xx__xx___x_
        ._x___xx___x__xx_x___xx_x.___xx____xx_xx________<
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link,
                _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);

        // The success result wraps the same link instance that was changed and saved above.
        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_._xx_x__xx_xx_xxx_x_____(link);
    }
    catch (global::System.Exception ex) {
        // The log entry pairs a fixed message with the caught exception, so the full exception is
        // logged even though the caller receives only its message.
        _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(
            global::WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                __x_____x__xx_x__xx_xx("×\u0083Ç", "ßk=$$!\u007FÏ"), ex));

        // A bare throw rethrows the original exception with its stack trace. This happens only
        // under an attached debugger; in normal runs the caller receives the failure result below.
        if (global::System.Diagnostics.Debugger.IsAttached) throw;

        // The failure result carries only ex.Message, as a one-element string array.
        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<
                global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_>._x__x______xxxxx_xx__x__(new global::System.String[] {
            ex.Message
        });
    }
}
/// <summary>
/// Sets the link's nullable-typed property to the argument and records the change. A null argument
/// is assigned as given, because nothing in this method checks it.
/// </summary>
public global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_ __xxxx_xxxx__x___x_xx__x(
    __xxxxx__x_xxxx_____x___ __x__xxxxxx__x_____x_x__, global::System.Guid _x_xxxxxxx__xx_x_x_____, global::WelreLio._x__xx__xx_____x_x_xxxxx._xx__xxxxx_x___x____? __xxxx__xx____xx_xxx_xx_) {

    // This flag check and early return match those of the other edit methods.
    if (!__x__xxxxxx__x_____x_x__.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx)
        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<
            global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_>._xxx_xx__xxxxxx_x_x___xx();

    try {
        var link = __x__xxxxxx__x_____x_x__
            ._xxx_xxx_x_xx____xx_x_x.__x_xx__xxx_xx_x__x_xxx_<global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(
                _x_xxxxxxx__xx_x_x_____);

        __x__xxxxxx__x_____x_x__.__x___xxxx__x__xxxxxx_(
            __x_____x__xx_x__xx_xx("\u0016$57q5\u0008\07ëçûÔñÉÃÁ", "D\u0088ù|·ë¦"),
            global::System.Array.Empty<global::System.String>());

        __x__xxxxxx__x_____x_x__
            ._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x.__x_______x_x_x______xxx(
                new global::WelreLio._x_xx__xx_____xxx___x__x._x_____x__x____xx__x__x_.__xxx__xx______xxxxx_x_x(link.Id));

        __x__xxxxxx__x_____x_x__._xxxxx___xx_x__x__xx___.__xx_xxxx_xxx_x_xxx_xxx_(new global::System.Guid[] {
            _x_xxxxxxx__xx_x_x_____
        });

        __x__xxxxxx__x_____x_x__
        ._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x<
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link,
                _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
        // The old value and the new value both go through the same conversion helper, so the
        // recorded pair uses the same formatting. The new value is read back from the link after
        // the assignment, not taken from the argument.
        var oldValue = _xx_xx__xxx_xxxx__x_x_xx(link.__x__xx_x___x_x_x__xx_x);
        link.__x__xx_x___x_x_x__xx_x = __xxxx__xx____xx_xxx_xx_;
        __x__xxxxxx__x_____x_x__
            ._xxx_xxx_x_xx____xx_x_x._x_xxxxx__x__xxx_xxxx_x_<
                global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link, true);
        // ChangedColor is passed as the change kind; the rest of the call matches the rename path.
        _x_xx____xxxx________xx_(__x__xxxxxx__x_____x_x__, (global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)link,
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.ChangedColor, oldValue, _xx_xx__xxx_xxxx__x_x_xx(link.__x__xx_x___x_x_x__xx_x));

        __x__xxxxxx__x_____x_x__
        ._x___xx___x__xx_x___xx_x.___xx____xx_xx________<
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link,
                _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);

        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_._xx_x__xx_xx_xxx_x_____(link);
    }
    catch (global::System.Exception ex) {
        _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(
            global::WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                __x_____x__xx_x__xx_xx("d\u0016P", "8Ðå0[\u007F¢ý"), ex));

        if (global::System.Diagnostics.Debugger.IsAttached) throw;

        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<
                global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_>._x__x______xxxxx_xx__x__(new global::System.String[] {
            ex.Message
        });
    }
}
/// <summary>
/// Sets the link's Int32 thickness. There is no range check here, so zero, negative or very large
/// values are stored and recorded as given.
/// </summary>
public global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_ __xx_xx_x_____x_xx__xxx(
    __xxxxx__x_xxxx_____x___ ___xxxx__xxxxx_x__x_xx_, global::System.Guid __xxx_x___x_xx_xx__x_xx, global::System.Int32 _xxx____xxxxxxxx__xxx) {

    if (!___xxxx__xxxxx_x__x_xx_.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx)
        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<
            global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_>._xxx_xx__xxxxxx_x_x___xx();

    try {

        var link = ___xxxx__xxxxx_x__x_xx_
            ._xxx_xxx_x_xx____xx_x_x.__x_xx__xxx_xx_x__x_xxx_<global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(
                __xxx_x___x_xx_xx__x_xx);

        ___xxxx__xxxxx_x__x_xx_.__x___xxxx__x__xxxxxx_(
            __x_____x__xx_x__xx_xx("\u0013#04L:\u0015\u00032ìâøÎÉÁÌÝÓ¡¸¡",
                "ÏVÊU;\u0086ÆÉ¿"),
            global::System.Array.Empty<global::System.String>());

        ___xxxx__xxxxx_x__x_xx_
            ._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x.__x_______x_x_x______xxx(
                new global::WelreLio._x_xx__xx_____xxx___x__x._x_____x__x____xx__x__x_.__xxx__xx______xxxxx_x_x(link.Id));

        ___xxxx__xxxxx_x__x_xx_._xxxxx___xx_x__x__xx___.__xx_xxxx_xxx_x_xxx_xxx_(new global::System.Guid[] {
            __xxx_x___x_xx_xx__x_xx
        });

        ___xxxx__xxxxx_x__x_xx_
        ._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x<
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link,
                _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
        // The old thickness is turned into text before the assignment. For example, a change from
        // 2 to 5 is recorded as "2" and "5".
        var oldValue = link.Thickness.ToString();
        link.Thickness = _xxx____xxxxxxxx__xxx;
        ___xxxx__xxxxx_x__x_xx_
            ._xxx_xxx_x_xx____xx_x_x._x_xxxxx__x__xxx_xxxx_x_<
                global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link, true);
        // ChangedThickness is passed as the change kind, with both values formatted by
        // Int32.ToString.
        _x_xx____xxxx________xx_(___xxxx__xxxxx_x__x_xx_, (global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)link,
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.ChangedThickness, oldValue, link.Thickness.ToString());

        ___xxxx__xxxxx_x__x_xx_
        ._x___xx___x__xx_x___xx_x.___xx____xx_xx________<
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link,
                _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);

        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_._xx_x__xx_xx_xxx_x_____(link);
    }
    catch (global::System.Exception ex) {
        _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(
            global::WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                __x_____x__xx_x__xx_xx("\u000BG\u0003", "Üüëª6ù\u001E¡"), ex));

        if (global::System.Diagnostics.Debugger.IsAttached) throw;

        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<
                global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_>._x__x______xxxxx_xx__x__(new global::System.String[] {
            ex.Message
        });
    }
}
/// <summary>
/// Private, unlike the other edit methods. It follows the same steps to set the link's relation,
/// and also makes calls for both thoughts at the ends of the link.
/// </summary>
private global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_ __x_x___x_x____x_xxx___x(
    __xxxxx__x_xxxx_____x___ __x__xx_x___xxxx_____x_x, global::System.Guid __x__xxx___x_x_x_x__xx,
    global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_x__x___x__x_x___x_x ____x_xxx_x___xx__xxxx_) {

    if (!__x__xx_x___xxxx_____x_x.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx)
        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<
            global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_>._xxx_xx__xxxxxx_x_x___xx();

    try {
        var link = __x__xx_x___xxxx_____x_x
            ._xxx_xxx_x_xx____xx_x_x.__x_xx__xxx_xx_x__x_xxx_<global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(
                __x__xxx___x_x_x_x__xx);

        __x__xx_x___xxxx_____x_x.__x___xxxx__x__xxxxxx_(
            __x_____x__xx_x__xx_xx("", "·ÑKºfu\u0088l"),
            global::System.Array.Empty<global::System.String>());

        __x__xx_x___xxxx_____x_x
            ._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x.__x_______x_x_x______xxx(
                new global::WelreLio._x_xx__xx_____xxx___x__x._x_____x__x____xx__x__x_.__xxx__xx______xxxxx_x_x(link.Id));

        // Only this edit also passes each end of the link into this call, ThoughtIdA first and
        // then ThoughtIdB, using the same call that takes the link id above.
        __x__xx_x___xxxx_____x_x
            ._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x_x_xxxxxx___xxxx__xx__(
                _x_xx__xx_____xxx___x__x._x_____x__x____xx__x__x_.____x_xx_xxx____xxxxxxx_.__x_x_____x_xx______xxx(link.ThoughtIdA));

        __x__xx_x___xxxx_____x_x
            ._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x_x_xxxxxx___xxxx__xx__(
                _x_xx__xx_____xxx___x__x._x_____x__x____xx__x__x_.____x_xx_xxx____xxxxxxx_.__x_x_____x_xx______xxx(link.ThoughtIdB));

        __x__xx_x___xxxx_____x_x._xxxxx___xx_x__x__xx___.__xx_xxxx_xxx_x_xxx_xxx_(new global::System.Guid[] {
            __x__xxx___x_x_x_x__xx
        });

        // After the call with the link id, both end ids are passed together in one array,
        // ThoughtIdA first.
        __x__xx_x___xxxx_____x_x._xxxxx___xx_x__x__xx___._x_x_x_xx____x__x_x___x(new global::System.Guid[] {
            link.ThoughtIdA, link.ThoughtIdB
        });

        __x__xx_x___xxxx_____x_x
        ._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x<
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link,
                _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
        // The old relation is captured with ToString before the assignment, and the new value is
        // formatted the same way when it is recorded, so both sides of the change are consistent.
        var oldValue = link.Relation.ToString();
        link.Relation = ____x_xxx_x___xx__xxxx_;
        __x__xx_x___xxxx_____x_x
            ._xxx_xxx_x_xx____xx_x_x._x_xxxxx__x__xxx_xxxx_x_<
                global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link, true);
        _x_xx____xxxx________xx_(__x__xx_x___xxxx_____x_x, (global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)link,
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.ChangedRelation, oldValue, link.Relation.ToString());

        __x__xx_x___xxxx_____x_x
        ._x___xx___x__xx_x___xx_x.___xx____xx_xx________<
            global::WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>(link,
                _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);

        // The success result wraps the changed link, as in the public edit methods.
        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_._xx_x__xx_xx_xxx_x_____(link);
    }
    catch (global::System.Exception ex) {
        _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(
            global::WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                __x_____x__xx_x__xx_xx("!Q\u0015", "\u009EY¶«t\u0006"), ex));

        // As in the other edits, the original exception propagates only under an attached
        // debugger; otherwise the failure result with the message is returned.
        if (global::System.Diagnostics.Debugger.IsAttached) throw;

        return global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<
                global::WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_>._x__x______xxxxx_xx__x__(new global::System.String[] {
            ex.Message
        });
    }
}

}}
