/*
 * Routes one keyboard event through a fixed chain of stages and reports whether the key was
 * consumed. A subscriber to the static event may claim it first, then a helper check may. Next
 * comes handling that depends on the window's Brain state: Escape cancels generation, leaves full
 * screen or clears a field, and key pairs from two static lists trigger platform calls. Last, a
 * key-to-modifiers-to-shortcuts table runs every eligible shortcut. Static tables and lists at the
 * bottom carry shared state across calls.
 */
using System;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using Xwt;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._xxxxxx_x_x_____x______;
using WelreLio.__Auto_Numbering__;
using WelreLio.Settings;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._______x_x_x_xx__xx__xxx;
using WelreLio._xx___xxxx______x_x___x_;
using WelreLio.____xxxxxx____x_xxxx_x_;
using WelreLio._xxxxx_x_xxx___xx__x_x_;
using WelreLio._xx_xxx_x_xxxxxxx__x_x_;
using WelreLio._xxx_x______x__xxxx__x_xx;
using WelreLio._x_xxx__xx__x__xx_xxxxx;
using WelreLio._________x_xx_x_xx___xx;
using WelreLio._x_x_xxx_x_x_x___xx_x___;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public partial class ___xxxxx_xx___x_x____x_x
    {
        private static readonly ILogger _x_xx_______x__xx_ = __x__x____x_x__x__x_xx_x.GetLogger(_x__x___xx_xx_x_x_xxxx("", ""));

        #region Methods

        /// <summary>
        /// Returns true when the key is consumed and false to let it pass. When the third argument
        /// is true, Enter returns false before any shortcut logic. Many stages return early, so
        /// moving a block changes which handler wins.
        /// </summary>
        public static bool ___xx_x_x___xxxxxxxx_xxx(KeyboardKey _xxx___x_xx_x_____xxx_x_, KeyboardKeyModifiers __xxxxxx__xx___x__xx___, bool _x_x___xx_xx__xx_x_x)
        {
            // Stamped before anything else, so keys claimed by a subscriber or rejected below
            // still update the last-key time.
            _x_xxx_xx__xxx_xx___xxxx = DateTime.UtcNow;

            if (_x__x_xx__x__x____x__x__ != null)
            {
                // Subscribers get the key, modifiers and flag with a null sender. If the handled
                // flag on these args is set after the call, nothing below runs.
                var eventArgs = new _xxxx_xxx_x_xx_x_x_x__xx(_xxx___x_xx_x_____xxx_x_, __xxxxxx__xx___x__xx___, _x_x___xx_xx__xx_x_x);
                _x__x_xx__x__x____x__x__.Invoke(null, eventArgs);
                if (eventArgs.___xx_x____x_x_x_x__xx_x)
                    return true;
            }

            if (_xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Enter && _x_x___xx_xx__xx_x_x)
                return false;

            if (__x_xxx_xx_x__xxx_xx____(_xxx___x_xx_x_____xxx_x_, __xxxxxx__xx___x__xx___))
                return true;

            // Set by stages that claim the key without returning and by the shortcut table. It is
            // the final result unless the Tab rule applies.
            var _xx_xx_xx__x_x_xxx = false;
            if (_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx != null && _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain != null)
            {
                // Escape during either generation cancels it but does not return, so the key still
                // reaches the shortcut table with the result still false.
                if (IsNoteGenerationInProgress && _xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Escape)
                    _xx___x__xx______x_x___?.Cancel();
                else if (IsThoughtGenerationInProgress && _xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Escape)
                    _x_xx_xx_xxxx____xx_xxx?.Cancel();
                else
                {
                    // At most one of the three branches below runs, tried in this order: this
                    // Brain flag, then the flag on the Brain member, then the null check on the
                    // static chain.
                    if (_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain.__xxx_x_xx__xxx__xx__xx)
                    {
                        // Space is claimed but processing continues. On Mac the claim holds only
                        // when the modifiers are a subset of Shift and Control. Shift+Space masks
                        // to zero and is claimed; any other modifier bit leaves a non-zero
                        // remainder and is not.
                        if (_xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Spacebar && (!__xxx_xxx___x_x_____xxx_.IsMac || (__xxxxxx__xx___x__xx___ & ~(Xwt.KeyboardKeyModifiers.Shift | Xwt.KeyboardKeyModifiers.Control)) == 0))
                            _xx_xx_xx__x_x_xxx = true;
                        else if (_xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Escape && __xxxxxx__xx___x__xx___ == (Xwt.KeyboardKeyModifiers)0 && !_x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_.____xxx_x___x__xxxxxxx_)
                        {
                            // For unmodified Escape the first step that applies wins: clear the
                            // window flag, else leave full screen, else call the Brain member's
                            // method when its flag is false. If none applies, the key goes on to
                            // the shortcut table.
                            if (_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx._xxxx_x____x_xxxx_xx__x_)
                            {
                                _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx._xxxx_x____x_xxxx_xx__x_ = false;
                                return true;
                            }
                            if (_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.WindowState == Xwt.WindowState.FullScreen)
                            {
                                ___xxxx_x_x_xx__x_____x.Platform.__x_xx_xxxxx___x__xx___(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx);
                                return true;
                            }
                            if (!_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain.__xxx_x________xxxxx_x_.__xxxx____x___x_xxx_xxx)
                            {
                                _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain.__xxx_x________xxxxx_x_._x_x__x_xxx__x______xxxx();
                                return true;
                            }
                        }
                    }
                    else if (_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain.___x______x__xxxx__x_xx._x_x________x_xx__x_x_)
                    {
                        // In this mode Escape with any modifiers empties the string property and
                        // is consumed.
                        if (_xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Escape)
                        {
                            _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain.___x______x__xxxx__x_xx._xx____x___xx_x_xxx_x_x = "";
                            return true;
                        }

                        // A pair in the first static list triggers one platform call and a pair in
                        // the second list another, and both report the key as not consumed. Key
                        // and modifiers must both be equal, so Control+C matches only an entry for
                        // Control+C, not C alone.
                        if (__x__xxxx_x___xx_xxxx___.Count(_xxxxx_____x_x___xxx_x__ =>
                            _xxxxx_____x_x___xxx_x__.Key == _xxx___x_xx_x_____xxx_x_ && _xxxxx_____x_x___xxx_x__.Value == __xxxxxx__xx___x__xx___) > 0)
                        {
                            ___xxxx_x_x_xx__x_____x.Platform._x_xxxxx___x_x_xxxxx__();
                            return false;
                        }

                        if (__x_xx_xx___xx__xxxx_x__.Count(_xxxxx_____x_x___xxx_x__ =>
                            _xxxxx_____x_x___xxx_x__.Key == _xxx___x_xx_x_____xxx_x_ && _xxxxx_____x_x___xxx_x__.Value == __xxxxxx__xx___x__xx___) > 0)
                        {
                            ___xxxx_x_x_xx__x_____x.Platform.___x_x_x_x___xxxxx______();
                            return false;
                        }
                    }
                    else if (_x__x_xxxx___x___xx_x_.___xx_xx_xx_xxx____xx__.___xx___x_x_x_x_x_x_x == null)
                    {
                        // Escape with any modifiers calls the Brain member's method when its flag
                        // is false. This runs ahead of the unmodified-Escape steps below.
                        if (_xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Escape &&
                            !_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain.__xxx_x________xxxxx_x_.__xxxx____x___x_xxx_xxx)
                        {
                            _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain.__xxx_x________xxxxx_x_._x_x__x_xxx__x______xxxx();
                            return true;
                        }

                        if (_xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Escape && __xxxxxx__xx___x__xx___ == (Xwt.KeyboardKeyModifiers)0)
                        {
                            if (_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx._xxxx_x____x_xxxx_xx__x_)
                            {
                                _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx._xxxx_x____x_xxxx_xx__x_ = false;
                                return true;
                            }
                            if (_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.WindowState == Xwt.WindowState.FullScreen)
                            {
                                ___xxxx_x_x_xx__x_____x.Platform.__x_xx_xxxxx___x__xx___(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx);
                                return true;
                            }
                        }

                        // Unmodified arrows, Enter and Escape that got this far are reported
                        // unconsumed. They skip both lists and the shortcut table.
                        if (__xxxxxx__xx___x__xx___ == (Xwt.KeyboardKeyModifiers)0 && (_xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.UpArrow ||
                                                                                       _xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.DownArrow ||
                                                                                       _xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.LeftArrow ||
                                                                                       _xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.RightArrow ||
                                                                                       _xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Enter ||
                                                                                       _xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Escape))
                            return false;

                        if (__x__xxxx_x___xx_xxxx___.Count(_xxxxx_____x_x___xxx_x__ => _xxxxx_____x_x___xxx_x__.Key == _xxx___x_xx_x_____xxx_x_ &&
                                                                                        _xxxxx_____x_x___xxx_x__.Value == __xxxxxx__xx___x__xx___) > 0)
                        {
                            ___xxxx_x_x_xx__x_____x.Platform._x_xxxxx___x_x_xxxxx__();
                            return false;
                        }

                        if (__x_xx_xx___xx__xxxx_x__.Count(_xxxxx_____x_x___xxx_x__ => _xxxxx_____x_x___xxx_x__.Key == _xxx___x_xx_x_____xxx_x_ &&
                                                                                        _xxxxx_____x_x___xxx_x__.Value == __xxxxxx__xx___x__xx___) > 0)
                        {
                            ___xxxx_x_x_xx__x_____x.Platform.___x_x_x_x___xxxxx______();
                            return false;
                        }
                    }
                }
            }

            var found = false;
            // Enter while this static flag holds bypasses the shortcut table entirely.
            if (_xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Enter && __x_x_x_______xx_x_x_xxx.__x____xx____x_xxx_x_x__)
                found = true;

            // Both nested lookups must succeed, so a key with no entry for its exact modifier set
            // runs no shortcut.
            if (!found && _x_xxxx_x_x__x___xxxxx_x.ContainsKey(_xxx___x_xx_x_____xxx_x_) && _x_xxxx_x_x__x___xxxxx_x[_xxx___x_xx_x_____xxx_x_].ContainsKey(__xxxxxx__xx___x__xx___))
            {
                var id = new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__.__x__xx___xxxxx___xxxxxx);
                var list = _x_xxxx_x_x__x___xxxxx_x[_xxx___x_xx_x_____xxx_x_][__xxxxxx__xx___x__xx___];
                // When several shortcuts share a combination, those of the specific subtype take
                // over if the first of them accepts the identifier. Example: with three shortcuts
                // where one is of that subtype and passes, only it is considered. If it fails, all
                // three stay.
                if (list.Count > 1)
                {
                    var specificList = list.Where(_x_xxxxxxxx________x__xx => _x_xxxxxxxx________x__xx is WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_.____x_x_x__x_x_x__x_x_).ToList();
                    if (specificList.Count > 0 && specificList[0].___x_xxxx_xxx_xxxxxxx___(id))
                        list = specificList;
                }

                // There is no break, so every eligible shortcut in the list executes.
                foreach (var shortcut in list)
                {
                    if (shortcut._xx_x_x_x__xxx__xxx_x_x_ && !shortcut._x__x_x___x_xxxxx_x_____)
                    {
                        // Unmodified keys outside F1 to F24 reach shortcuts only when the static
                        // reference is null or the other static member's flag holds. With the
                        // reference set and the flag false, a plain letter is skipped, while F5 or
                        // Control plus that letter passes.
                        if (__xxxxxx__xx___x__xx___ != (Xwt.KeyboardKeyModifiers)0 || (_xxx___x_xx_x_____xxx_x_.ConsoleKey >= System.ConsoleKey.F1 && _xxx___x_xx_x_____xxx_x_.ConsoleKey <= System.ConsoleKey.F24) || _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x == null || _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__xxx_x_xx__xxx__xx__xx)
                            if (shortcut.___x_xxxx_xxx_xxxxxxx___(id))
                            {
                                // After the first test accepts, the shortcut runs if its own flag
                                // is set or its second test also accepts. Each run marks the key
                                // consumed.
                                if (shortcut._xx_xx__xxx__x__x_x_x__x || shortcut.___x__x_x___xxx__xxx_x__(id))
                                {
                                    shortcut._xx_xx__x_x__xx___xxx_xx(id);
                                    _xx_xx_xx__x_x_xxx = true;
                                }
                            }
                    }
                }
            }

            // A Tab that no shortcut consumed is still swallowed while the Brain is in either of
            // the two modes checked above.
            if (!_xx_xx_xx__x_x_xxx && _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx != null && _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain != null && _xxx___x_xx_x_____xxx_x_.ConsoleKey == System.ConsoleKey.Tab)
            {
                if (_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain.__xxx_x_xx__xxx__xx__xx || _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain.___x______x__xxxx__x_xx._x_x________x_xx__x_x_)
                    return true;
            }

            return _xx_xx_xx__x_x_xxx;
        }

        private static Dictionary<string, WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_.__xx_xxx__xxx_x_xx_x_x> __xxxx_xxx_xx_xx_xx_xxxx = new Dictionary<string, WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_.__xx_xxx__xxx_x_xx_x_x>();
        private static Dictionary<System.Type, WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_.__xx_xxx__xxx_x_xx_x_x> _____xxx___xx_xxx__xx_ = new Dictionary<System.Type, WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_.__xx_xxx__xxx_x_xx_x_x>();
        /// <summary>
        /// Dispatch table for the shortcut stage, indexed by key, then exact modifier set, then the
        /// shortcuts bound to that combination in list order.
        /// </summary>
        private static Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_.__xx_xxx__xxx_x_xx_x_x>>> _x_xxxx_x_x__x___xxxxx_x = new Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_.__xx_xxx__xxx_x_xx_x_x>>>();
        private static Dictionary<string, _x__xxx___x_x__x_x_x____> ___xx____x__xxx_x__ = new Dictionary<string, _x__xxx___x_x__x_x_x____>();
        /// <summary>
        /// Key and modifier pairs that trigger the first platform call in the two Brain modes; the
        /// next list triggers the second call.
        /// </summary>
        private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> __x__xxxx_x___xx_xxxx___ = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
        private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> __x_xx_xx___xx__xxxx_x__ = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
        private static Regex _x____x__x_xxx__x_xx_xxx = new Regex(_x__x___xx_xx_x_x_xxxx("", ""));
        private static List<Guid> _xxxxxxx__x_x_xx___xxx_ = new List<Guid>();
        private static List<System.Action> ____x_xxx_xxx__x___xxx_x = new List<System.Action>();
        private static int __xx__xxx_xx_____xxx_ = 0;
        private static readonly string _xx____xxxxxxxx_xxx_xxx_ = _x__x___xx_xx_x_x_xxxx("", "");
        /// <summary>
        /// Time of the most recent call in UTC. It is MinValue until the first key arrives.
        /// </summary>
        private static DateTime _x_xxx_xx__xxx_xx___xxxx = DateTime.MinValue;

        #endregion
    }
}
