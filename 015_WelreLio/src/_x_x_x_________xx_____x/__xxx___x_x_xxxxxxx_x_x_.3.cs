/*
 * Routes each key press through a fixed chain and returns whether the key was consumed. Event
 * subscribers get the first chance, then a helper check, then handling that depends on the mode of
 * the current window's _x_xx__xx__x__x_x_xx_, and finally the keyBindings table. A false result
 * leaves the key for the focused control. The binding tables and condition map are static, so
 * every window shares them.
 */
using System.Text.RegularExpressions;
using WelreLio._x__x_x__xxx__x__xxxxx_;
using WelreLio._x_x_x_________xx_____x;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxx_x_x_xxxx__________;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxx_______xx___x___;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxx________xx_x_x____;
using WelreLio.__x__x_xx_xx_xx___x__x_.__x__xxxx_x_____x_x____;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xx_xx__x___xx____xx__;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxxx_x_x__xx_x____;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using Xwt;
namespace WelreLio._x_x_x_________xx_____x;
public partial class __xxx___x_x_xxxxxxx_x_x_
{
    private static readonly ILogger logger = _x__xx_xx_x_xx___x_x_x_.GetLogger(_x______x__xxxx____xxx_("", "Æ|¿\u001C»Óé¡\u0098yðá"));
    private static Dictionary<string, ___x_xxxxx_xx_xx____xxx_._x__xx__x__xx_x_x____x_> bindingsByName = new Dictionary<string, ___x_xxxxx_xx_xx____xxx_._x__xx__x__xx_x_x____x_>();
    private static Dictionary<Type, ___x_xxxxx_xx_xx____xxx_._x__xx__x__xx_x_x____x_> bindingsByType = new Dictionary<Type, ___x_xxxxx_xx_xx____xxx_._x__xx__x__xx_x_x____x_>();
    /// <summary>
    /// Two-level lookup, first by key and then by the exact modifier set, giving every binding
    /// registered for that chord; dispatch needs both levels to exist.
    /// </summary>
    private static Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<___x_xxxxx_xx_xx____xxx_._x__xx__x__xx_x_x____x_>>> keyBindings = new Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<___x_xxxxx_xx_xx____xxx_._x__xx__x__xx_x_x____x_>>>();
    private static Dictionary<string, _x___x_xx__xx_x____x__> conditionsByName = new Dictionary<string, _x___x_xx__xx_x____x__>();
    public static bool _xxxx__xxx_xx____xxxxx__(KeyboardKey key, KeyboardKeyModifiers modifiers, bool inTextEntry)
    {
        // Stamped before any handler runs, so even keys that subscribers consume update it.
        lastKeyTime = DateTime.UtcNow;
        // Subscribers see the key first; if one sets ___xxx_x_x_xx_xxx__xx_ on the shared event
        // args, nothing else runs and the key counts as consumed.
        if (_xx_x__x_xxx_x___x_x_xx != null)
        {
            ___xx____xx_x_xxx_x____ eventArgs = new ___xx____xx_x_xxx_x____(key, modifiers, inTextEntry);
            _xx_x__x_xxx_x___x_x_xx(null, eventArgs);
            if (eventArgs.___xxx_x_x_xx_xxx__xx_)
            {
                return true;
            }
        }
        // Enter inside a text entry goes to the entry itself, ahead of every binding.
        if (key.ConsoleKey == ConsoleKey.Enter && inTextEntry)
        {
            return false;
        }
        if (___xxx_____x__xx_x__x(key, modifiers))
        {
            return true;
        }
        bool flag = false;
        // Window-specific handling needs both the current window and its _x_xx__xx__x__x_x_xx_;
        // without either one, the key goes straight to the binding table.
        if (__x_xx__xxxx_x___xxxx__.Current != null && __x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_ != null)
        {
            // Escape cancels a running generation while IsNoteGenerationInProgress or
            // IsThoughtGenerationInProgress is set, but it does not return. The key still reaches
            // the binding lookup, and the result is false unless a binding runs.
            if (IsNoteGenerationInProgress && key.ConsoleKey == ConsoleKey.Escape)
            {
                _xxxx__xx___xxx_xx_xx__x?.Cancel();
            }
            else if (IsThoughtGenerationInProgress && key.ConsoleKey == ConsoleKey.Escape)
            {
                ____xxxx_xx____x____x_x_?.Cancel();
            }
            else if (__x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_._xx_x__xxx__xxxx___xx__)
            {
                // Spacebar is only marked handled here, not returned, so bindings still run. On
                // macOS it counts only when no modifier bit above the lowest two is set: 3 & -4 is
                // 0 and passes, 4 & -4 is 4 and fails.
                if (key.ConsoleKey == ConsoleKey.Spacebar && (!WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS || ((long)modifiers & -4) == 0L))
                {
                    flag = true;
                }
                else if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None && !__x_xx__xxxx_x___xxxx__._xxxxxxx__x_xxx__x_xx_._x_x_xxxx_x________xx__)
                {
                    // Unmodified Escape undoes one layer per press. It first clears
                    // _____x_x_x_xxxx________x, else it leaves full screen, else it calls
                    // __x___xx_x_x___xx_xxx__x when ___xx_xx_x__xxx____xxxxx is false. If none of
                    // these applies, it falls through to the bindings.
                    if (__x_xx__xxxx_x___xxxx__.Current._____x_x_x_xxxx________x)
                    {
                        __x_xx__xxxx_x___xxxx__.Current._____x_x_x_xxxx________x = false;
                        return true;
                    }
                    if (__x_xx__xxxx_x___xxxx__.Current.WindowState == WindowState.FullScreen)
                    {
                        __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.__x_x_xx_xxxxx______x_(__x_xx__xxxx_x___xxxx__.Current);
                        return true;
                    }
                    if (!__x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_.__xxxx___x_x_x__x__xx_x.___xx_xx_x__xxx____xxxxx)
                    {
                        __x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_.__xxxx___x_x_x__x__xx_x.__x___xx_x_x___xx_xxx__x();
                        return true;
                    }
                }
            }
            else if (__x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_.SearchBox.__xx_x_xxx__x_x__xx___x)
            {
                // While the search box is active, Escape empties the search text and is consumed.
                if (key.ConsoleKey == ConsoleKey.Escape)
                {
                    __x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_.SearchBox.SearchText = "";
                    return true;
                }
                // A chord listed in firstActionKeys or secondActionKeys triggers a native call and
                // then returns false, so the key still goes on to the focused control.
                if (firstActionKeys.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> pair) => pair.Key == key && pair.Value == modifiers) > 0)
                {
                    __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.__xxx_______xxx_xxxxx__();
                    return false;
                }
                if (secondActionKeys.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> pair) => pair.Key == key && pair.Value == modifiers) > 0)
                {
                    __x_xxx_xx_x_xxxxxxxx_.NativeUtilities._xx__xx_____x__xxxxx__x();
                    return false;
                }
            }
            else if (WelreLio._x_x_x_________xx_____x._x_____x__xxxxx_x___x._x_x_____xxxx_xx_x_xx_x._xx__x____x__x_x__x___x_ == null)
            {
                // Escape with any modifiers calls __x___xx_x_x___xx_xxx__x when
                // ___xx_xx_x__xxx____xxxxx is false; only unmodified Escape reaches the
                // window-state steps below.
                if (key.ConsoleKey == ConsoleKey.Escape && !__x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_.__xxxx___x_x_x__x__xx_x.___xx_xx_x__xxx____xxxxx)
                {
                    __x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_.__xxxx___x_x_x__x__xx_x.__x___xx_x_x___xx_xxx__x();
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None)
                {
                    if (__x_xx__xxxx_x___xxxx__.Current._____x_x_x_xxxx________x)
                    {
                        __x_xx__xxxx_x___xxxx__.Current._____x_x_x_xxxx________x = false;
                        return true;
                    }
                    if (__x_xx__xxxx_x___xxxx__.Current.WindowState == WindowState.FullScreen)
                    {
                        __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.__x_x_xx_xxxxx______x_(__x_xx__xxxx_x___xxxx__.Current);
                        return true;
                    }
                }
                // Plain arrows, Enter and Escape are left to the focused control rather than to
                // the bindings.
                if (modifiers == KeyboardKeyModifiers.None && (key.ConsoleKey == ConsoleKey.UpArrow || key.ConsoleKey == ConsoleKey.DownArrow || key.ConsoleKey == ConsoleKey.LeftArrow || key.ConsoleKey == ConsoleKey.RightArrow || key.ConsoleKey == ConsoleKey.Enter || key.ConsoleKey == ConsoleKey.Escape))
                {
                    return false;
                }
                if (firstActionKeys.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> pair) => pair.Key == key && pair.Value == modifiers) > 0)
                {
                    __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.__xxx_______xxx_xxxxx__();
                    return false;
                }
                if (secondActionKeys.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> pair) => pair.Key == key && pair.Value == modifiers) > 0)
                {
                    __x_xxx_xx_x_xxxxxxxx_.NativeUtilities._xx__xx_____x__xxxxx__x();
                    return false;
                }
            }
        }
        bool flag2 = false;
        // While _x___x___xx_______xx_xx_ is set, Enter skips the binding table entirely.
        if (key.ConsoleKey == ConsoleKey.Enter && __x_x__xxxxx_x_xx_x__xxx._x___x___xx_______xx_xx_)
        {
            flag2 = true;
        }
        if (!flag2 && keyBindings.ContainsKey(key) && keyBindings[key].ContainsKey(modifiers))
        {
            ___x_x_x__x____x__xxxx__ id = new ___x_x_x__x____x__xxxx__(_xx______xxx_x_x_xx__x__.__x_xx_xx_x__x__xxxxx_x);
            List<___x_xxxxx_xx_xx____xxx_._x__xx__x__xx_x_x____x_> list = keyBindings[key][modifiers];
            // When several bindings share a chord, those of type ___x____xx_xx____x_x_ take over,
            // but only if the first of them passes __x__x_xxxxx_x_x__x____x for this id. Otherwise
            // the full list is used.
            if (list.Count > 1)
            {
                List<___x_xxxxx_xx_xx____xxx_._x__xx__x__xx_x_x____x_> list2 = list.Where((___x_xxxxx_xx_xx____xxx_._x__xx__x__xx_x_x____x_ binding) => binding is ___x_xxxxx_xx_xx____xxx_.___x____xx_xx____x_x_).ToList();
                if (list2.Count > 0 && list2[0].__x__x_xxxxx_x_x__x____x(id))
                {
                    list = list2;
                }
            }
            foreach (___x_xxxxx_xx_xx____xxx_._x__xx__x__xx_x_x____x_ item in list)
            {
                // Skips bindings where ___x__xx_xxxx_x________x is false or
                // _xxx__x____xxx__xxx_xxx_ is true.
                if (!item.___x__xx_xxxx_x________x || item._xxx__x____xxx__xxx_xxx_)
                {
                    continue;
                }
                // An unmodified, non-function key is skipped while ___xx__x___x____xx___xx_ is set
                // and _xx_x__xxx__xxxx___xx__ on __x____x__xx_xxx_xx___x is false. In that state
                // plain A is skipped, while Ctrl+A or F5 is not. Every binding must also pass
                // __x__x_xxxxx_x_x__x____x for the id.
                if (!(modifiers != KeyboardKeyModifiers.None || (key.ConsoleKey >= ConsoleKey.F1 && key.ConsoleKey <= ConsoleKey.F24) || __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_ == null || __x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x._xx_x__xxx__xxxx___xx__) || !item.__x__x_xxxxx_x_x__x____x(id))
                {
                    continue;
                }
                // Every eligible binding runs, not just the first, and any run makes the result
                // true.
                if (item.__x___x_xx_x_xxx_x_x__xx || item._x_xx__x_______xx_xxxx(id))
                {
                    item.__xxx____xxxx_xx_xxxx(id);
                    flag = true;
                }
            }
        }
        // A Tab that nothing else handled is still reported as consumed, either in the
        // _xx_x__xxx__xxxx___xx__ mode or while the search box is active.
        if (!flag && __x_xx__xxxx_x___xxxx__.Current != null && __x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_ != null && key.ConsoleKey == ConsoleKey.Tab && (__x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_._xx_x__xxx__xxxx___xx__ || __x_xx__xxxx_x___xxxx__.Current._x_xx__xx__x__x_x_xx_.SearchBox.__xx_x_xxx__x_x__xx___x))
        {
            return true;
        }
        return flag;
    }

    /// <summary>
    /// Chords checked in the search box and fallback branches; a match triggers the first native
    /// call, and the key is then passed on.
    /// </summary>
    private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> firstActionKeys = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();

    private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> secondActionKeys = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();

    private static Regex keyPattern = new Regex(_x______x__xxxx____xxx_("", "\\ðÒ±¦+&\u008F7`"));

    private static List<Guid> pendingIds = new List<Guid>();

    private static List<Action> pendingActions = new List<Action>();

    private static int counter = 0;

    private static readonly string settingKey = _x______x__xxxx____xxx_("{\u00066\u00141_", "");

    /// <summary>
    /// Holds MinValue until the first key press reaches the handler.
    /// </summary>
    private static DateTime lastKeyTime = DateTime.MinValue;
}
