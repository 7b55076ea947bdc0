/*
 * Decides whether a key press is consumed by running it through a fixed order of checks that share
 * static state. First comes a subscribed pre-handler, then a pass-through for Enter while editing,
 * then a helper check on the key and modifiers, then mode-specific Escape, Space and pair-list
 * handling against the main window's content, and last a lookup in a key-to-modifiers-to-bindings
 * table whose entries run when their conditions accept a context. The static tables and key-pair
 * lists declared here are read by that lookup and by the list checks, and a timestamp is refreshed
 * on every call. The file also declares a settable key-plus-modifiers pair implementing
 * IInputBinding and two condition types that test the main window's state.
 */
using ___x___xxx_xx___xxx__xx.__xxx____x_xx_xxx_x_x_xx_._xxx___xxx__x_xx__x_x;
using ________x_xxxx_x_xx_x_x_.__xxxxx____xx_xxx_xx_x;
using __xx_x___xxxxx__xxxx___.__xx__xx___x___xxxxxx__.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._x_xx_xxxxxxx__xxxx__x__._xx_x___xx____xxxxx___x___;
using WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;
using WelreLio.__x___x_xxx__xx__xx_x_xx;
using static WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_;
using WelreLio.__xxx_x_xxxx_____x_xxx_.______xxx_x_____x_x_;
using WelreLio.____x_xxxxxxx_xx_x________;
using WelreLio._x___x___x_x_xxx_x___x.__x___x_x_x__x___xx___;
using WelreLio._x___x___x_x_xxx_x___x.__x___xxx____x_xx___;
using WelreLio._x___x___x_x_xxx_x___x._x___x_x__xxx_x___x;
using WelreLio._x___x___x_x_xxx_x___x.__xx_xxx_x_x_x_xx___;
using WelreLio._xx__xx___xxxx_x___x____.__x_x_xx_x_x_x__x_x;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._xx__xx___xxxx_x___x____.__xx_xxx_x_x_xxxxxxxx_x;
using WelreLio._xx__xx___xxxx_x___x____.__xx_xxx___x_xx_x_xx_x;
using WelreLio._xx__xx___xxxx_x___x____.__xx_xxx_xx_x__x_xxxxx;
using WelreLio._xx__xx___xxxx_x___x____.__xx_xxx__xxxxx___;
using WelreLio._xx__xx___xxxx_x___x____.__xx_xxx_xx_x__x_xx_x;
using WelreLio._xx__xx___xxxx_x___x____.__xx_xxx_xxxx_x___x_x_;
using WelreLio._xx__xx___xxxx_x___x____.__xx_xxx_x_x_xxxx_x_x;
using WelreLio._xx__xx___xxxx_x___x____.__xx_xxx_x_x__xxx_xx_x;
using WelreLio._xx__xx___xxxx_x___x___.__xx__xx_xx_xxxxxx__.__x_x__xx_xxxx_x__xx_x;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___x__x_x_xxxx_xx_x___._x_x__xxx_x_x_x_xx___;
using WelreLio._xx__xx___x__x_x_xxxx_xx_x___._xx__xx_x_x_xxxx_x;
using WelreLio._xx__xx___x__x_x_xxxx_xx_x___._xx__xxx_x_x_x_x__x_x_x;
using WelreLio._xx__xx___x__x_x_xxxx_xx_x___.__xxx___xx_x_xxx_x_xxxxx;
using WelreLio.__x___xx_x_xxxxxxx___x_;
using WelreLio._x_x_x___xx__x__x_x___.__x_xx__x_x_x_x__x;
using WelreLio.__xxx_x_xxxx_____x_xxx_.__x___x__xx___xx_x;
using WelreLio.__xxx_x_xxxx_____x_xxx_.__x___xx_x_xx_x_xx;
using WelreLio._x___x___x_x_xxx_x___x._x___x_x_x__x___xx___;
using WelreLio._x___x___x_x_xxx_x___x._x___x_x_xx____x_x_x__x_x___;
using WelreLio.__x___xx_x_xxxxxxx___x_.__x___xx_xx_x_x__xx_;
using WelreLio._x_xx_xxxxxxx__x_x__x_xxx_._xx__x_x_xx__xxxxx___;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public partial class __x___xxxxxxxxx___xxx_xx
    {
        /// <summary>
        /// Class-wide logger whose name is computed at type initialization from the two string
        /// arguments by the same helper used for the regex pattern and the string field below.
        /// </summary>
        private static readonly ILogger __xxx__xxxx_xxxx__xxx___ = ___x_xxx_xx_x_xxx_x__x_.____x_xxx__xx_x___xxx_x.GetLogger(___x_x_xxx___x_x__x(
            "ڑ1ŷL\nY8\"Ňr\nՐޥԒSڻֳ\nԎt(ُ\nّOڶ@\nۖҴ\nBp\nѮ7łrަlYް\nςCڒ[ט؎ﭕتee]",
            "] ïÑs×£c¢fæ"));
        private static Dictionary<string, _xx____x__x___x___xx_x_> __xx_xx_xxx_xx___xx_x = new Dictionary<string, _xx____x__x___x___xx_x_>();
        private static Dictionary<Type, _xx____x__x___x___xx_x_> __xx__xxxx_xxx_xx____x__ = new Dictionary<Type, _xx____x__x___x___xx_x_>();
        /// <summary>
        /// Binding table read by the lookup in the key handler, keyed first by key, then by exact
        /// modifier set, then holding every binding registered for that combination; Ctrl+K and
        /// Ctrl+Shift+K are separate slots, so a press matches only the entry for its exact
        /// modifiers.
        /// </summary>
        private static Dictionary<Xwt.KeyboardKey, Dictionary<Xwt.KeyboardKeyModifiers, List<_xx____x__x___x___xx_x_>>> __xx_xxx___x_xxxx_x_xxxx 
            = new Dictionary<Xwt.KeyboardKey, Dictionary<Xwt.KeyboardKeyModifiers, List<_xx____x__x___x___xx_x_>>>();

        /// <summary>
        /// Maps string keys to condition objects of the same base type as the two condition classes
        /// declared at the end of this file.
        /// </summary>
        private static Dictionary<string, ___x_x_x_xx__________> __x_xx_x__x_x_xx_x__x_ = new Dictionary<string, ___x_x_x_xx__________>();
        /// <summary>
        /// Key-and-modifier pairs checked in two of the window modes; a match calls a method on the
        /// shared window helper and then returns false, so the press is still reported as
        /// unhandled.
        /// </summary>
        private static List<KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>> __x___x___x_x_xx_x__xx_x
             = new List<KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>>();
        /// <summary>
        /// Second pair list, checked after the first with the same exact-match rule; a pair present
        /// in both lists triggers only the first list's action because that branch returns.
        /// </summary>
        private static List<KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>> _xx_xxxx__x_x___x___x_
             = new List<KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>>();
        /// <summary>
        /// Compiled once at type initialization from a pattern returned by the string helper.
        /// </summary>
        private static System.Text.RegularExpressions.Regex __x_x_xx_x_x_xxxxxxxxxxx
             = new System.Text.RegularExpressions.Regex(___x_x_xxx___x_x__x("._A¹ØêêÄ\u0096ôèá\u009F\u0096øð¼¼ÆÊÀRj~lE\u0019uk`\u001E\u0017{q\u0003;I", "Qô±xÀ"));
        private static List<Guid> __x_xx_xx_x__xxxx_xxxxx_ = new List<Guid>();
        private static List<Action> ___xxx_____xxxx__x____xx = new List<Action>();
        private static int __xx_xxxxxx___xx_xxx_x__ = 0;
        private static readonly string __xxx_x_x__xxx___xxx___ = ___x_x_xxx___x_x__x("¿Zž'ٳB", "\u008Aa¯\u0097ðD");
        /// <summary>
        /// Holds DateTime.MinValue until the first key press reaches the handler.
        /// </summary>
        private static DateTime _xx__x__x_____x_x______x = DateTime.MinValue;

        /// <summary>
        /// Returns true when the press is consumed and false when it should continue to the focused
        /// control. Several branches return early, so the order of checks sets priority: the
        /// pre-handler beats everything, and mode-specific Escape handling beats the binding table.
        /// </summary>
        public static bool _x_xxx___xx__xx__xxxx_x_(
            Xwt.KeyboardKey key,
            Xwt.KeyboardKeyModifiers modifiers,
            bool isEditingText)
        {
            // Stamped before any early return, so every press updates it, including presses the
            // pre-handler consumes.
            _xx__x__x_____x_x______x
                = DateTime.UtcNow;
            if (_x_x_x__x__xxxxxxxx_x___ != null)
            {
                // Subscribers get a fresh argument object and a null sender; any of them can set
                // the flag to stop all further processing, and the method then returns true.
                var keyArgs = new __xx__x__xxx_xxx__xxxx__(key
                    , modifiers, isEditingText);
                _x_x_x__x__xxxxxxxx_x___(null, keyArgs);
                if (keyArgs._xx_xx_x___x___x_xx_x__x)
                    return true;
            }

            // Enter during text editing is left to the text control; this sits before the helper
            // check and the binding table, so no Enter binding fires while editing.
            if (key.ConsoleKey == ConsoleKey.Enter && isEditingText)
                return false;

            if (_xx_xx__xx_x____x_x_xxxx(key, modifiers))
                return true;


            bool handled = false;
            // Mode-specific handling runs only when the main window and its content object both
            // exist; otherwise the press goes straight to the binding table.
            if (_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_ != null &&
           _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_._xxx___xx_xx_x_x_x_x___ != null)
            {
                // Escape during generation calls Cancel on the stored object when it is non-null
                // but does not return, so the press still reaches the binding table and handled
                // stays false unless a binding runs.
                if (IsNoteGenerationInProgress
                    && key.ConsoleKey == ConsoleKey.Escape)
                {
                    _xxxx___x_x_x__x__xxxxx?.Cancel();

                }

                else
                    if (IsThoughtGenerationInProgress
                    && key.ConsoleKey == ConsoleKey.Escape)
                {
                    ___xx_xx__x__x_xxxxxxx?.Cancel();
                }
                else
                    if (_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_
                        ._xxx___xx_xx_x_x_x_x___.___xxx__x_xx__xxx___xx_x)
                {


                    // Space is marked handled when the setting is off, or when the only modifiers
                    // held are Shift and/or Control; the mask clears those two bits, so with the
                    // setting on, Alt+Space leaves a non-zero remainder and is not marked. Marking
                    // does not return, so Space bindings can still run.
                    if (key.ConsoleKey == ConsoleKey.Spacebar
            && (!__x_x_xx__x__xx__xxxx_x_.____xxxx__xx_xx_xx____xx ||
             (modifiers & ~(Xwt.KeyboardKeyModifiers.Shift | Xwt.KeyboardKeyModifiers.Control)) == 0))
                    {
                        handled = true;
                    }
                    else

            if (key.ConsoleKey == ConsoleKey.Escape &&
            modifiers == Xwt.KeyboardKeyModifiers.None &&
            !_xxxx__x__x___xx_xxx____.___xx___x_x__xxx_xxx_xx_._x_x_xx____x_x_x__x_x)
                    {
                        // Unmodified Escape backs out one step per press: it first clears the
                        // window flag, otherwise restores a maximized window through the helper,
                        // otherwise calls the sub-object method when its flag is false. Each of
                        // these returns true; if none applies, the press falls through.
                        if (_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_._xxxxx_x__xxx_x__x_x__x)
                        {
                            _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_._xxxxx_x__xxx_x__x_x__x = false;
                            return true;
                        }
                        if (_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_.WindowState == Xwt.WindowState.Maximized)
                        {
                            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._x__x_x_x_x_xx__xxx_x_x(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_);
                            return true;
                        }

                        if (!_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_
                            ._xxx___xx_xx_x_x_x_x___._xx___xxxxxx__x_xxxx_x_x._x___x_x_x_x__xx_x_xxxxx)
                        {
                            _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_
                            ._xxx___xx_xx_x_x_x_x___._xx___xxxxxx__x_xxxx_x_x._x_x__xx____xx__x_x___xx();

                            return true;
                        }
                    }
                }
                else if (_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_
                                  ._xxx___xx_xx_x_x_x_x___._x_xx__xx_xxxxx_xx__x___.
                                  _x___xx___xxxx___x_xx___)
                {
                    // In this mode Escape empties the string property and is consumed.
                    if (key.ConsoleKey == ConsoleKey.Escape)
                    {
                        _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_
                            ._xxx___xx_xx_x_x_x_x___._x_xx__xx_xxxxx_xx__x___.
                            _xxxx_x_xxxxxxx__x_xx__x = "";
                        return true;
                    }

                    // Count(...) > 0 means an exact key-and-modifiers match; on a match the helper
                    // method is called and false is returned, which skips the binding table while
                    // the focused control still sees the press.
                    if (__x___xxxxxxxxx___xxx_xx.__x___x___x_x_xx_x__xx_x
                        .Count(pair => pair.Key == key
                        && pair.Value == modifiers) > 0)
                    {
                        _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__xxx____x_x_xxx___xxx__();
                        return false;
                    }


                    if (__x___xxxxxxxxx___xxx_xx._xx_xxxx__x_x___x___x_
                        .Count(pair => pair.Key == key
                        && pair.Value == modifiers) > 0)
                    {
                        _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__x__xx__xx_xx__xxx____x();
                        return false;
                    }

                }
                else if (___xx_xx_xx_x_xxxx___x_x.___xx_______x_xx__.___x__x___xxx__x__xx_xx_ == null)
                {
                    // Escape with any modifiers is consumed here whenever the sub-object flag is
                    // false, so the unmodified-Escape block below is reached for Escape only when
                    // that flag is true.
                    if (key.ConsoleKey == ConsoleKey.Escape
                   && (!_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_
                        ._xxx___xx_xx_x_x_x_x___._xx___xxxxxx__x_xxxx_x_x._x___x_x_x_x__xx_x_xxxxx))
                    {
                        _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_
                            ._xxx___xx_xx_x_x_x_x___._xx___xxxxxx__x_xxxx_x_x._x_x__xx____xx__x_x___xx();
                        return true;
                    }

                    if (key.ConsoleKey == ConsoleKey.Escape
                   && modifiers == Xwt.KeyboardKeyModifiers.None)
                    {
                        if (_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_._xxxxx_x__xxx_x__x_x__x)
                        {
                            _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_._xxxxx_x__xxx_x__x_x__x = false;
                            return true;
                        }
                        if (_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_.WindowState == Xwt.WindowState.Maximized)
                        {
                            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._x__x_x_x_x_xx__xxx_x_x(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_);
                            return true;
                        }
                    }
                    // Unmodified arrows, Enter and Escape that get this far return false without
                    // consulting the pair lists or the binding table, which leaves them to the
                    // focused control.
                    if (modifiers == Xwt.KeyboardKeyModifiers.None)

                    {
                        if (key.ConsoleKey == ConsoleKey.UpArrow
                               || key.ConsoleKey == ConsoleKey.DownArrow
                               || key.ConsoleKey == ConsoleKey.LeftArrow
                               || key.ConsoleKey == ConsoleKey.RightArrow
                               || key.ConsoleKey == ConsoleKey.Enter
                               || key.ConsoleKey == ConsoleKey.Escape)
                            return false;
                    }


                    // Same exact-match pair checks as in the previous mode, with the same false
                    // result so the binding table is skipped.
                    if (__x___xxxxxxxxx___xxx_xx.__x___x___x_x_xx_x__xx_x
                        .Count(pair => pair.Key == key
                        && pair.Value == modifiers) > 0)
                    {
                        _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__xxx____x_x_xxx___xxx__();
                        return false;
                    }

                    if (__x___xxxxxxxxx___xxx_xx._xx_xxxx__x_x___x___x_
                        .Count(pair => pair.Key == key
                        && pair.Value == modifiers) > 0)
                    {
                        _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__x__xx__xx_xx__xxx____x();
                        return false;
                    }
                }
            }

            bool enterConsumed = false;
            // When the static flag is set, Enter skips the binding table; handled keeps whatever
            // value earlier steps gave it.
            if (key.ConsoleKey == ConsoleKey.Enter
                && __x__x_xx_x_xx__xxxxxx__._x___x_xx_x_x_x___x___xx)
                enterConsumed = true;

            if (enterConsumed == false &&
                            __xx_xxx___x_xxxx_x_xxxx.ContainsKey(key) &&
            __xx_xxx___x_xxxx_x_xxxx[key]
            .ContainsKey(modifiers))
            {
                var context = new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x.____xxx_x___xx_x______x_);
                var bindings = __xx_xxx___x_xxxx_x_xxxx[key][modifiers];
                // With several bindings on one combination, those of the preferred type win only
                // if the first of them accepts the context; otherwise the full list, preferred
                // ones included, is tried.
                if (bindings.Count > 1)
                {
                    var preferredBindings = bindings.Where(candidate => candidate is ___x___xxx___xx_xxxx__x).ToList();
                    if (preferredBindings.Count > 0 && preferredBindings[0].__xxxx_xxx__x__xxx____x_(context))
                    {
                        bindings = preferredBindings;
                    }
                }
                // Every enabled binding that passes runs, not just the first, so two bindings on
                // the same combination can both execute; handled becomes true if any of them does.
                foreach (var binding in bindings)
                    if (binding._x_xx_xxxx_xxx__x_xxxxxx
                        && !binding._____xxxxx__x_x_x_xx___x)
                    {
                        // && binds tighter than ||, so the first group reads: any modifier held,
                        // or a key from F1 to F24, or the window field null, or the flag set. For
                        // example, plain A with that field set and the flag false stops here,
                        // while Ctrl+A or F5 goes on to the binding's own check.
                        if ((modifiers != Xwt.KeyboardKeyModifiers.None ||
                            key.ConsoleKey >= ConsoleKey.F1 &&
                             key.ConsoleKey <= ConsoleKey.F24
                             || _xxxx__x__x___xx_xxx____.__x____xxx_xxxx_xx_xx__ == null ||
                             _xxxx__x__x___xx_xxx____.___x________x____xxx__x_.___xxx__x_xx__xxx___xx_x) &&
                            binding.__xxxx_xxx__x__xxx____x_(context))
                        {
                            // A binding runs when its flag is set or its second check accepts the
                            // context; all checks share the one context object built for this
                            // press.
                            if (binding._x___xx_xxx__x__x____xxx
                                || binding._x_xx___xx_xxxx_x_xx(context))
                            {
                                binding._____x_x__xxx___x___x(context);
                                handled = true;
                            }
                        }
                    }
            }


            // When nothing else handled the press, Tab is consumed in either of the two modes and
            // returns true without running anything.
            if (!handled && _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_ != null &&
                                  _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_._xxx___xx_xx_x_x_x_x___ != null)
            {
                if (key.ConsoleKey == ConsoleKey.Tab
                    &&
                    (
                        _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_
                            ._xxx___xx_xx_x_x_x_x___.___xxx__x_xx__xxx___xx_x
                        || _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_
                            ._xxx___xx_xx_x_x_x_x___._x_xx__xx_xxxxx_xx__x___.
                            _x___xx___xxxx___x_xx___
                    ))
                {
                    return true;
                }
            }
            return handled;
        }

    }



    /// <summary>
    /// Key-plus-modifiers pair implementing IInputBinding; both properties are settable, so the
    /// parameterless constructor can be followed by property assignment.
    /// </summary>
    public class ____x__xxx_x_x__x__xx___ : IInputBinding
    {
        public Xwt.KeyboardKey __xxxxxxx___xxxxxx_x_ { get; set; }
        public Xwt.KeyboardKeyModifiers _x_xx____xxxx_xxxxx___x { get; set; }

        /// <summary>
        /// Arguments come as modifiers then key, the reverse of the property order; the two
        /// parameter types differ, so a swapped call does not compile.
        /// </summary>
        public ____x__xxx_x_x__x__xx___(Xwt.KeyboardKeyModifiers modifiers, Xwt.KeyboardKey key)
        {
            __xxxxxxx___xxxxxx_x_ = key;
            _x_xx____xxxx_xxxxx___x = modifiers;
        }

        /// <summary>
        /// Leaves both properties at their default values.
        /// </summary>
        public ____x__xxx_x_x__x__xx___()
        {
        }
    }


    /// <summary>
    /// Condition that passes when a window is given and its content object exists; its overridden
    /// property is fixed to true.
    /// </summary>
    [_x_x_xxxx_x__xxxx_xx("BrainVisible")]
    public class __x_x__xx____xx__x_x_xx : ___x_x_x_xx__________
    {

        public override bool _x__x_x__x__x_x_xx_xxxx_ => true;

        /// <summary>
        /// A null window yields false rather than throwing.
        /// </summary>
        public override bool _x____________x_xxx_____(_xxxx__x__x___xx_xxx____ window)
        {
            if (window != null && window._xxx___xx_xx_x_x_x_x___ != null)
                return true;

            return false;
        }
    }
    /// <summary>
    /// Stricter than the previous condition: it also requires the nested member reached through the
    /// content object to be non-null.
    /// </summary>
    [_x_x_xxxx_x__xxxx_xx("LinkFocused")]
    public class _____xx_xx___xx_x_xx___ : ___x_x_x_xx__________
    {
        public override bool _x__x_x__x__x_x_xx_xxxx_ => true;

        public override bool _x____________x_xxx_____(_xxxx__x__x___xx_xxx____ window)
        {
            // Short-circuiting && stops at the first null, so a missing window or content returns
            // false before the deeper chain is read.
            if (window != null && window._xxx___xx_xx_x_x_x_x___ != null &&
                 window._xxx___xx_xx_x_x_x_x___._______xxxxx_x_xxxx_._xxxxxx_x__x_x__xxxxx___.__xxx_x__x_____x_xxx___ != null)
                return true;

            return false;
        }
    }


}
