/*
 * Handles a key press for the whole application through one static method, and declares the shared
 * static tables and small condition types it reads from. On each call the handler records the
 * time, lets any subscriber to __x_x__xx_x__x_x___xx_x claim the key, and then runs mode-specific
 * checks on the window __x__x_xx_xx______xx___x and its _x_xxx_x_________xxxxxx object. After that
 * it looks up bindings by exact key and modifier set in _x____xxxxx__x_x__xx__xx and runs each one
 * whose checks pass. A true result means the key was consumed and false lets it go on to the
 * focused control. The condition classes derive from ___xx__x______xxx__xx_ and carry a string
 * name in ____xxxx____xx__xx__Attribute, and each answers a yes/no question about the window it is
 * given.
 */
using System;
using System.Linq;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class _x_xxx_xx_xx_x_x___x__x_
    {
        /// <summary>
        /// Returns true when the key is consumed and false to pass it on; the early returns are
        /// ordered, so the first rule that matches wins and no later rule runs. When the third
        /// argument is true, Enter returns false before any binding lookup.
        /// </summary>
        public static bool _xx_x__x_x__x___xx____(Xwt.KeyboardKey _xx___x_xx___xx____xxxxx, Xwt.KeyboardKeyModifiers __xx___xxx__x_x_x_xx_xx, bool _xx_xxx_x____x_xx__x_xx_)
        {
            // The timestamp is written before every early return, so each call records it, even
            // one that ends up passing the key on.
            _____x___xx___x_x__xxxx = System.DateTime.UtcNow;
            // The subscriber gets a null sender; if any subscriber sets _x_____x_xxxxxx__x______
            // on the shared argument object, the method stops here with true.
            if (__x_x__xx_x__x_x___xx_x != null)
            {
                var _xx____xx_ = new _x_xx__xxx_x___xx_x_xxx(_xx___x_xx___xx____xxxxx, __xx___xxx__x_x_x_xx_xx, _xx_xxx_x____x_xx__x_xx_);
                __x_x__xx_x__x_x___xx_x.Invoke(null, _xx____xx_);
                if (_xx____xx_._x_____x_xxxxxx__x______) return true;
            }
            if (_xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Enter && _xx_xxx_x____x_xx__x_xx_)
                return false;
            // A true result from ___x_x__x_xxxx__x_____x_ ends the call as handled, ahead of all
            // window checks and bindings.
            if (___x_x__x_xxxx__x_____x_(_xx___x_xx___xx____xxxxx, __xx___xxx__x_x_x_xx_xx)) return true;
            // Accumulated result, set by the Spacebar case or by any binding that runs, and
            // returned at the end unless an earlier return fires.
            var _xxxx____x_x_ = false;
            // Both the window and its inner object must be non-null; the branches below form one
            // else-if chain, so only the first state that matches is handled.
            if (__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x != null && __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx != null)
            {
                // Escape cancels the running generation through ?., so nothing happens if there is
                // no cancellation source, and the call does not return here; the key still reaches
                // the binding lookup below.
                if (IsNoteGenerationInProgress && _xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Escape)
                {
                    ______x_______x_x_x_xxx_?.Cancel();
                }
                else if (IsThoughtGenerationInProgress && _xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Escape)
                {
                    __x_x_xxxx____x__x_xxx?.Cancel();
                }
                else if (__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx._xxxxxx_xx____xx_xx__xxx)
                {
                    // With UseSolidControlBackgrounds off, Space with any modifiers qualifies;
                    // with it on, the mask strips Control and Shift and nothing may be left, so
                    // Ctrl+Shift+Space qualifies but Alt+Space does not.
                    if (_xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Spacebar && (!global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds || (__xx___xxx__x_x_x_xx_xx & ~(Xwt.KeyboardKeyModifiers.Control | Xwt.KeyboardKeyModifiers.Shift)) == Xwt.KeyboardKeyModifiers.None))
                    {
                        // The key is marked handled but the method continues, so bindings for
                        // Space still run afterwards.
                        _xxxx____x_x_ = true;
                    }
                    else if (_xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Escape && __xx___xxx__x_x_x_xx_xx == Xwt.KeyboardKeyModifiers.None)
                    {
                        // The three Escape actions are tried in order and each returns true: clear
                        // the __xxx__x_xx_x_x___xx___x flag, else restore a maximized window
                        // through __x_x_x_x_x__x_xxx___xxx, else call ___x___xxxx_____x__x when
                        // _xx__x_x_x___x___x_xxx__ is false. If none applies, Escape falls through
                        // to the bindings.
                        if (!__x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._xx_xxxxxxxxx_xxx____xx_)
                        {
                            if (__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.__xxx__x_xx_x_x___xx___x)
                            {
                                __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.__xxx__x_xx_x_x___xx___x = false;
                                return true;
                            }
                            else
                            if (__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.WindowState == Xwt.WindowState.Maximized)
                            {
                                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x_x_x_x_x__x_xxx___xxx(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x);
                                return true;
                            }
                            else if (!__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx._xx_xxx___x_x___xx___._xx__x_x_x___x___x_xxx__)
                            {
                                __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx._xx_xxx___x_x___xx___.___x___xxxx_____x__x();
                                return true;
                            }
                        }
                    }
                }
                else if (__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx._xxxx____xx_____xxxx___x._____xx_xx___x_xx_x_xxx_)
                {
                    if (_xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Escape)
                    {
                        // In this state Escape only empties the text and is consumed; no binding
                        // sees it.
                        __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx._xxxx____xx_____xxxx___x._x__xx_xx_xxxx_xx_x__x = "";
                        return true;
                    }
                    else if (_xxx_x_x_xx__x_x__x_x.Count(__x_x_x_xx_xx_xxx => __x_x_x_xx_xx_xxx.Key == _xx___x_xx___xx____xxxxx && __x_x_x_xx_xx_xxx.Value == __xx___xxx__x_x_x_xx_xx) > 0)
                    {
                        // The pair must match both key and modifier set exactly, so an entry for
                        // Ctrl+X does not match Ctrl+Shift+X; after the call the method returns
                        // false so the control still receives the key.
                        __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._x____xxx_xxxx_x__x_x___();
                        return false;
                    }
                    else if (__xxxx_xxxxx_x_____x___x.Count(__x_x_x_xx_xx_xxx => __x_x_x_xx_xx_xxx.Key == _xx___x_xx___xx____xxxxx && __x_x_x_xx_xx_xxx.Value == __xx___xxx__x_x_x_xx_xx) > 0)
                    {
                        // Same exact-pair test against the second list, again passing the key on
                        // after the call.
                        __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.___xx_x_xx_x_xxxxxx_____();
                        return false;
                    }
                }
                else if (WelreLio._xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____._x____x_x___x_x_xx_x_xxx._x__xxxxxx_xx_xx_xx__ == null)
                {
                    // Here Escape triggers ___x___xxxx_____x__x whatever modifiers are held, as
                    // long as _xx__x_x_x___x___x_xxx__ is false, and this check precedes the
                    // modifier-free Escape case below.
                    if (_xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Escape && !__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx._xx_xxx___x_x___xx___._xx__x_x_x___x___x_xxx__)
                    {
                        __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx._xx_xxx___x_x___xx___.___x___xxxx_____x__x();
                        return true;
                    }
                    else if (_xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Escape && __xx___xxx__x_x_x_xx_xx == Xwt.KeyboardKeyModifiers.None)
                    {
                        // Same order as the earlier Escape case: clearing the flag takes priority
                        // over restoring a maximized window.
                        if (__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.__xxx__x_xx_x_x___xx___x)
                        {
                            __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.__xxx__x_xx_x_x___xx___x = false;
                            return true;
                        }
                        else
                        if (__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.WindowState == Xwt.WindowState.Maximized)
                        {
                            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x_x_x_x_x__x_xxx___xxx(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x);
                            return true;
                        }
                    }
                    // With no modifiers, arrows, Enter and Escape return false before any binding
                    // lookup, so bindings on those plain keys never fire in this state.
                    if (__xx___xxx__x_x_x_xx_xx == Xwt.KeyboardKeyModifiers.None)
                    {
                        if (_xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.UpArrow ||
                            _xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.DownArrow ||
                            _xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.LeftArrow ||
                            _xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.RightArrow ||
                            _xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Enter ||
                            _xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Escape)
                        {
                            return false;
                        }
                    }
                    // Exact key-and-modifier matches in either list trigger their call and then
                    // pass the key on with false.
                    if (_xxx_x_x_xx__x_x__x_x.Count(__x_x_x_xx_xx_xxx => __x_x_x_xx_xx_xxx.Key == _xx___x_xx___xx____xxxxx && __x_x_x_xx_xx_xxx.Value == __xx___xxx__x_x_x_xx_xx) > 0)
                    {

                        __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._x____xxx_xxxx_x__x_x___();
                        return false;
                    }
                    else if (__xxxx_xxxxx_x_____x___x.Count(__x_x_x_xx_xx_xxx => __x_x_x_xx_xx_xxx.Key == _xx___x_xx___xx____xxxxx && __x_x_x_xx_xx_xxx.Value == __xx___xxx__x_x_x_xx_xx) > 0)
                    {
                        __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.___xx_x_xx_x_xxxxxx_____();
                        return false;
                    }
                }
            }

            // Skipping the bindings for Enter still leaves the Tab check and the final return to
            // run.
            var bindingsSkipped = false;
            if (_xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Enter && _xxx___xxx_x__x__x_x_xx._xxxx_xx_xxxxxx_x__x_)
            {
                bindingsSkipped = true;
            }
            //key and modifier
            if (!bindingsSkipped && _x____xxxxx__x_x__xx__xx.ContainsKey(_xx___x_xx___xx____xxxxx)
    && _x____xxxxx__x_x__xx__xx[_xx___x_xx___xx____xxxxx].ContainsKey(__xx___xxx__x_x_x_xx_xx))
            {
                // Reached only when both dictionary levels hold the key and the exact modifier
                // set; this one context object is passed to every check and run call in the loop.
                var _xx__x__xxx_xx_xx___xx = new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x._xx_x___x__x___xx___);

                // Reassigning this variable below points it at a new filtered list and leaves the
                // dictionary's list unchanged.
                var _xx__x_x__xxx__xxx_x_xxx = _x____xxxxx__x_x__xx__xx[_xx___x_xx___xx____xxxxx][__xx___xxx__x_x_x_xx_xx];
                if (_xx__x_x__xxx__xxx_x_xxx.Count > 1)
                {
                    // When several bindings share a key, those of type ___xxx__xx_xx_____xx__x_
                    // are collected, and if the first of them passes its check only they are
                    // considered; with three bindings, one of that type passing, only that one can
                    // run.
                    var _x_xxxxxxx__x_x____x = _xx__x_x__xxx__xxx_x_xxx.Where(_xxx_x_xx__xxxx___x___x => _xxx_x_xx__xxxx___x___x is ____x_x__x______________.___xxx__xx_xx_____xx__x_).ToList();
                    if (_x_xxxxxxx__x_x____x.Count > 0 && _x_xxxxxxx__x_x____x[0]._x_xx_x__xx_x__xxx___x_(_xx__x__xxx_xx_xx___xx))
                    {
                        _xx__x_x__xxx__xxx_x_xxx = _x_xxxxxxx__x_x____x;
                    }
                }
                foreach (var _x_xx_xx_x__x_xxx_x in _xx__x_x__xxx__xxx_x_xxx)
                {
                    // A binding takes part only when _xxx__x____x_____xx_____ is true and
                    // _x__xx_xx_xxx_x_xx___x__ is false.
                    if (_x_xx_xx_x__x_xxx_x._xxx__x____x_____xx_____ && !_x_xx_xx_x__x_xxx_x._x__xx_xx_xxx_x_xx___x__)
                    {
                        // Since && binds tighter than ||, the F1 to F24 range is one term. A plain
                        // letter with no modifiers passes only when _x_x__xxxx_xx______xx___ is
                        // null or _xxxxxx_xx____xx_xx__xxx is true, while Ctrl+A passes the first
                        // term, and every case also needs the binding's own check to pass.
                        if ((__xx___xxx__x_x_x_xx_xx != 0 || _xx___x_xx___xx____xxxxx.ConsoleKey >= System.ConsoleKey.F1 && _xx___x_xx___xx____xxxxx.ConsoleKey <= System.ConsoleKey.F24 || __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___ == null || __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______._xxxxxx_xx____xx_xx__xxx) && _x_xx_xx_x__x_xxx_x._x_xx_x__xx_x__xxx___x_(_xx__x__xxx_xx_xx___xx))
                        {
                            // The loop does not break, so every qualifying binding for the key
                            // runs and each one sets the result to true.
                            if (_x_xx_xx_x__x_xxx_x._x_xxx_x___x_x_x___xxxx || _x_xx_xx_x__x_xxx_x.__x_xxxx__x__xxx_x_(_xx__x__xxx_xx_xx___xx))
                            {
                                _x_xx_xx_x__x_xxx_x._x____xx_xx__x__xxxxx(_xx__x__xxx_xx_xx___xx);
                                _xxxx____x_x_ = true;
                            }
                        }
                    }
                }

            }
            // A Tab that no binding consumed is swallowed in either of the two states tested
            // below, and otherwise passed on.
            if (!_xxxx____x_x_ && __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x != null && __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx != null)
            {
                if (_xx___x_xx___xx____xxxxx.ConsoleKey == System.ConsoleKey.Tab)
                {
                    if (__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx._xxxxxx_xx____xx_xx__xxx || __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx._xxxx____xx_____xxxx___x._____xx_xx___x_xx_x_xxx_)
                    {
                        return true;
                    }
                }
            }

            // False here means no rule or binding consumed the key.
            return _xxxx____x_x_;
        }

#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// Created once when the type is initialised and named by the string that
        /// __xxx___xx_x__xxx__xx returns for its two arguments.
        /// </summary>
        static readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger _x_xx_xx__xx_x__xx__x_x_ = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(WelreLio.____xx__x__x__x__x.__xxx___xx_x__xxx__xx("'\u0012äÊý÷ôÊ\u0085öÜ³¬ºº¬Í©\u009E\u0095mf`qQBDP_Z4", "²\u00ADCÏ¼R"));

        /// <summary>
        /// Bindings indexed by a string key.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________._xx__x_x__xxx__xxx_x_xxx>
                    _____xxx_xx__x___x_xx__x = new System.Collections.Generic.Dictionary<string, WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________._xx__x_x__xxx__xxx_x_xxx>();

        /// <summary>
        /// Bindings indexed by their System.Type.
        /// </summary>
        static System.Collections.Generic.Dictionary<System.Type, WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________._xx__x_x__xxx__xxx_x_xxx>
                    _x_x__x__xxx_x__xx__x_x = new System.Collections.Generic.Dictionary<System.Type, WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________._xx__x_x__xxx__xxx_x_xxx>();

        /// <summary>
        /// Two-level lookup used by the handler: key first, then the exact modifier set, giving
        /// every binding for that combination. A key with different modifiers needs its own inner
        /// entry.
        /// </summary>
        static System.Collections.Generic.Dictionary<
            Xwt.KeyboardKey, System.Collections.Generic.Dictionary<
                Xwt.KeyboardKeyModifiers, System.Collections.Generic.List<
                    WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________._xx__x_x__xxx__xxx_x_xxx>>> 
                        _x____xxxxx__x_x__xx__xx = new System.Collections.Generic.Dictionary<
                            Xwt.KeyboardKey, System.Collections.Generic.Dictionary<
                                Xwt.KeyboardKeyModifiers, System.Collections.Generic.List<
                                    WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________._xx__x_x__xxx__xxx_x_xxx>>>();

        /// <summary>
        /// Condition objects indexed by string, of the abstract type ___xx__x______xxx__xx_
        /// declared below.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, ___xx__x______xxx__xx_>
            _xx__xx_x__xx_x_x_xxx_x_ = new System.Collections.Generic.Dictionary<string, ___xx__x______xxx__xx_>();

        /// <summary>
        /// Key and modifier pairs scanned with Count in the handler; a pair listed twice still
        /// triggers its action once per key press.
        /// </summary>
        static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Xwt.KeyboardKey,Xwt.KeyboardKeyModifiers>>
            _xxx_x_x_xx__x_x__x_x = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>>();

        /// <summary>
        /// Second pair list, scanned the same way but leading to ___xx_x_xx_x_xxxxxx_____.
        /// </summary>
        static System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>>
            __xxxx_xxxxx_x_____x___x = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>>();

        /// <summary>
        /// The pattern is built once, from the string returned by __xxx___xx_x__xxx__xx.
        /// </summary>
        static System.Text.RegularExpressions.Regex _x_xx_x_xxxx____xxx_ = new System.Text.RegularExpressions.Regex(
            WelreLio.____xx__x__x__x__x.__xxx___xx_x__xxx__xx("-R¾´ÛïíÁ\u0095éç\u009C\u009C\u0093ÿõ¿±ÙÇ<QoyiF\u0014jfc\u001B\u0010~r>4T", ""));

        static System.Collections.Generic.List<System.Guid> _x_x____xx__x_xxxx__x___ 
            = new System.Collections.Generic.List<System.Guid>();
        static System.Collections.Generic.List<System.Action> __xxxxx_____x__xxx_x__
            = new System.Collections.Generic.List<System.Action>();

        static int _xx___xx__x_x_xx__xx_ = 0;
        static readonly string _x_x_x_x__x___x_____xx = WelreLio.____xx__x__x__x__x.__xxx___xx_x__xxx__xx("\u0099äèº\u0093ý", "ÏÕFÅ¯;\u001F¨P");
        /// <summary>
        /// Holds DateTime.MinValue until the first call of the key handler stores the UTC time.
        /// </summary>
        static System.DateTime _____x___xx___x_x__xxxx = System.DateTime.MinValue;
#pragma warning restore IDE1006 // Naming Styles

    }

    /// <summary>
    /// Pairs a key with a modifier set. The two-argument constructor takes the modifiers first and
    /// the key second, the reverse of the property order, while the parameterless one leaves both
    /// at their defaults.
    /// </summary>
    public class _xx____xx_xx_x_xxx_x_x : IInputBinding
    {
        public Xwt.KeyboardKey _xxx_x_x_xxx_xx___x_x__x { get; set; }
        public Xwt.KeyboardKeyModifiers _x____xx__xx__x_x_x___ { get; set; }


        public _xx____xx_xx_x_xxx_x_x(Xwt.KeyboardKeyModifiers _xxx_x_xx__xx_______x_x_, Xwt.KeyboardKey __xxx_x____xxxxx_xx___x)
        {
            _xxx_x_x_xxx_xx___x_x__x = __xxx_x____xxxxx_xx___x;
            _x____xx__xx__x_x_x___ = _xxx_x_xx__xx_______x_x_;
        }

        public _xx____xx_xx_x_xxx_x_x()
        {
        }

    }
    /// <summary>
    /// Tagged "BrainVisible": holds when the window and its _x_xxx_x_________xxxxxx object are both
    /// non-null, and _x____x_xxx____x_x___x is always true.
    /// </summary>
    [____xxxx____xx__xx__("BrainVisible")]
    public class _xxx_xxxx___x_x_x_xx_ : ___xx__x______xxx__xx_
    {
        public override bool _x____x_xxx____x_x___x => true;
        public override bool __xx_____x_xx_x__x_xx_x(__x_xx____xxx_x__xx___x _xxxxx_xx_x__xx__xx___xx)
        {
            return _xxxxx_xx_x__xx__xx___xx != null && _xxxxx_xx_x__xx__xx___xx._x_xxx_x_________xxxxxx != null;

        }

    }
    /// <summary>
    /// Tagged "LinkFocused": after the null checks, ______x_x__xx__xxx_xxxx_ is cast directly, so a
    /// value of another type throws InvalidCastException rather than yielding false.
    /// </summary>
    [____xxxx____xx__xx__("LinkFocused")]
    public class _xx___xxxxxx_x__x__xxx_x : ___xx__x______xxx__xx_
    {
        public override bool _x____x_xxx____x_x___x => true;
        public override bool __xx_____x_xx_x__x_xx_x(__x_xx____xxx_x__xx___x _xxxxx_xx_x__xx__xx___xx)
        {
            return _xxxxx_xx_x__xx__xx___xx != null && _xxxxx_xx_x__xx__xx___xx._x_xxx_x_________xxxxxx != null
                    && ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_xxxxx_xx_x__xx__xx___xx._x_xxx_x_________xxxxxx.______x_x__xx__xxx_xxxx_)
                        ._____xxx__xxx____xx_x_x._xx_xxx_x__xxxx____x_x__ != null;
        }

    }
    /// <summary>
    /// Allowed only on classes and, by the AttributeUsage default, once per class; the name is
    /// fixed by the constructor because the setter is private. C# lets the usages drop the
    /// Attribute suffix.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ____xxxx____xx__xx__Attribute : System.Attribute
    {
        public string ____x_x___x___xx__x_xx { get; private set; }

        public ____xxxx____xx__xx__Attribute(string _x__x_x___x_______x_xx_x)
        {
            ____x_x___x___xx__x_xx = _x__x_x___x_______x_xx_x;
        }
    }
    /// <summary>
    /// Base for named conditions: one fixed flag and one test against a window, which may be null.
    /// </summary>
    public abstract class ___xx__x______xxx__xx_
    {
        public abstract bool _x____x_xxx____x_x___x { get; }

        public abstract bool __xx_____x_xx_x__x_xx_x(__x_xx____xxx_x__xx___x _xxxxx_xx_x__xx__xx___xx);
    }
    /// <summary>
    /// Tagged "CursorInTable": holds when the item at the current index, or either neighbour,
    /// passes ___xxxxxx_x_x_xxxxx__.
    /// </summary>
    [____xxxx____xx__xx__("CursorInTable")]
    public class _xxxx_x_x__xxxx__xxx_xx : ___xx__x______xxx__xx_
    {
        public override bool _x____x_xxx____x_x___x => true;
        public override bool __xx_____x_xx_x__x_xx_x(__x_xx____xxx_x__xx___x _xxxxx_xx_x__xx__xx___xx)
        {
            // Any null link in the chain makes the condition false before the index is read.
            if (_xxxxx_xx_x__xx__xx___xx
                            ?._x_xxx_x_________xxxxxx
                                ?._x____xx____x_xxxx_xx_x
                                    ?.__xxx____x_x_xxxx_xx
                                        ?._x__xx__x_xxx_x__x____xx == null)
                return false;
            // This index is the one checked, together with the index on each side of it.
            var index = _xxxxx_xx_x__xx__xx___xx._x_xxx_x_________xxxxxx._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxxx__x____xx_xx_x_xx_.__xxx__xxxx_xx_xxxxx_x;
            var _xx____xx___x____xxx_x_xx = _xxxxx_xx_x__xx__xx___xx._x_xxx_x_________xxxxxx._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx.____x_xx___x____xxx_x_xx.___xxxxxx_x_x_xxxxx__(index);
            // Neighbours are checked only when the current index fails; for index 5 the method
            // tests 5, then 6 and 4.
            var _x_x___xx_____xx = !_xx____xx___x____xxx_x_xx && _xxxxx_xx_x__xx__xx___xx._x_xxx_x_________xxxxxx._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx.____x_xx___x____xxx_x_xx.___xxxxxx_x_x_xxxxx__(index + 1);
            var _xxxxx__xx__xxx__x____x = !_xx____xx___x____xxx_x_xx && _xxxxx_xx_x__xx__xx___xx._x_xxx_x_________xxxxxx._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx.____x_xx___x____xxx_x_xx.___xxxxxx_x_x_xxxxx__(index - 1);

            // Since | binds tighter than ||, this reads as current || (previous | next). The
            // non-short-circuit | only combines values that are already computed.
            return _xx____xx___x____xxx_x_xx || _xxxxx__xx__xxx__x____x | _x_x___xx_____xx;
        }

    }

}
