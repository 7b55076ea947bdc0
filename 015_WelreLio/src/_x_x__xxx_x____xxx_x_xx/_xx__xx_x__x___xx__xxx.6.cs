/*
 * Decides whether one key press, with its modifiers, is consumed, and runs whatever action the
 * press triggers. The static tables hold commands keyed by string, by type, and by key and then
 * modifiers, plus two lists of key/modifier pairs that call special actions. A press goes first to
 * an optional listener and a pre-check. It then meets Escape, Space and navigation rules that
 * depend on the current window's Brain, then every qualifying command in the key table, and last a
 * Tab fallback. Many stages return at once; otherwise the handled flag gathered along the way is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using Ixlerio.Serialize;
using System.Text.RegularExpressions;
using WelreLio;
using WelreLio._x_x__xxx_x____xxx_x_xx;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using Xwt;
using WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx;
using WelreLio._xxxxx_____xx_xx__x_xxxx;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public partial class _xx__xx_x__x___xx__xxx
    {
        /// <summary>
        /// Logger for this class; its name comes from the same string helper used for the regex and
        /// the constant below.
        /// </summary>
        static readonly _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger ___x_x__x____xxxxxxx___x = _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(__xxxx__x___x___x_______("Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯ËàûðÅÅÖô¡©¯²¹\u0091", ""));

        /// <summary>
        /// Condition objects of the abstract condition type, keyed by string.
        /// </summary>
        static Dictionary<string, __xx_xx___xx__xxxxx> _x_x__x_x_x__x_xxxxxxx_x = new Dictionary<string, __xx_xx___xx__xxxxx>();
        /// <summary>
        /// Commands keyed by string.
        /// </summary>
        static Dictionary<string, __x___xxx_xx____x_xxx__x> _x_x_____xxxxx_xx__xxxxx = new Dictionary<string, __x___xxx_xx____x_xxx__x>();
        /// <summary>
        /// Commands keyed by their System.Type.
        /// </summary>
        static Dictionary<System.Type, __x___xxx_xx____x_xxx__x> _xx___x___x_x__x_x_x = new Dictionary<System.Type, __x___xxx_xx____x_xxx__x>();
        /// <summary>
        /// Two-level key table: keyboard key, then exact modifier set, then every command bound to
        /// that combination; the handler below runs all qualifying entries in list order.
        /// </summary>
        static Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<__x___xxx_xx____x_xxx__x>>> _____x_xx__x_x_x_x_xxxx = new Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<__x___xxx_xx____x_xxx__x>>>();
        /// <summary>
        /// Key/modifier pairs that call the first of two special actions in the second and third
        /// Brain branches; after the call the handler still returns false.
        /// </summary>
        static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> __xx_x__x__x__xxxx_____ = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
        /// <summary>
        /// Pairs for the second special action; they are checked only when a pair is not in the
        /// first list.
        /// </summary>
        static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> _xxxxxxx______x__xx___x_ = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
        /// <summary>
        /// Regex whose pattern comes from the string helper.
        /// </summary>
        static Regex _x___x_x_xxxxxxx_xxxxxx = new Regex(__xxxx__x___x___x_______("Â\u008B\u0095\u008DìÆ¶¨ê\u0080¼µ«ªÔ/QO3\u001D\u0015fVR0)m\u0001?42+W\u00AD×Ï½", "5å©×ìÖ\u0087Ù¶~"));
        static List<Guid> _x_xxxx__xxx_x____x_x__x = new List<Guid>();
        static List<Action> _xx__x_____xx_x_xxxxxxx = new List<Action>();
        static int _x_x_xx_xx_x__x_____ = 0;
        
        static readonly string _____x_xx____x_xx____x__ = __xxxx__x___x___x_______("4\u007F}Mf\u0016", "");
        

        



        /// <summary>
        /// UTC time of the most recent key press, stamped at the start of every call to the handler
        /// below; DateTime.MinValue before any press.
        /// </summary>
        static DateTime __x____________xx_x_xx = DateTime.MinValue;
        /// <summary>
        /// Returns true when the key is consumed. The third argument only matters for Enter: when
        /// it is true, Enter returns false right after the listener.
        /// </summary>
        public static bool __x_xx___x__xxx_x______x(KeyboardKey _xxxxxx__x____x_x___x__, KeyboardKeyModifiers __xx_x__x___x___xxx_xx_x, bool __x____xxx__xx_xx_xx____)
        {

            // Stamped before any early return, so keys the listener consumes still update it.
            __x____________xx_x_xx = DateTime.UtcNow;

            // An attached listener sees every key first, with a null sender, and claims the key by
            // setting the flag on the args it receives.
            if (_x_xxxx_x__x__x__x_xxx != null)
            {
                var keyArgs = new _xx__xx_x_xxx_____xx_xx_(_xxxxxx__x____x_x___x__, __xx_x__x___x___xxx_xx_x, __x____xxx__xx_xx_xx____);
                _x_xxxx_x__x__x__x_xxx(null, keyArgs);

                if (keyArgs._xxx_xxx_x_x_xx__x___xx)
                    return true;
            }


            if (_xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.Enter && __x____xxx__xx_xx_xx____)
                return false;


            // Second pre-check that can consume the key before any window-specific rule.
            if (__xxxxxxxx_x__xxx___x___(_xxxxxx__x____x_x___x__, __xx_x__x___x___xxx_xx_x))
                return true;


            // Stays false unless Space in the first Brain branch, or an executed command, sets it;
            // most other paths return directly.
            var handled = false;

            // Window rules run only when there is a current window with a Brain; the three
            // branches below exclude each other and are tried in order.
            if (__x___x_x__xxxx_xx_x___x.Current != null && __x___x_x__xxxx_xx_x___x.Current.Brain != null)
            {
                if (__x___x_x__xxxx_xx_x___x.Current.Brain.___x__x__x_x_xx__xxx__x)
                {


                    // Space is marked handled but not returned, so bound commands still run. On a
                    // Mac it counts only when the modifiers hold nothing beyond Shift and Control:
                    // Shift+Space qualifies, Alt+Space does not.
                    if (_xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.Spacebar)
                    {
                        if (!___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac || (__xx_x__x___x___xxx_xx_x & ~(KeyboardKeyModifiers.Shift | KeyboardKeyModifiers.Control)) == 0)
                        {
                            handled = true;
                        }
                    }
                    // Unmodified Escape, unless the static flag is set, unwinds one step per
                    // press: clear the window flag, else leave full screen, else run the Brain
                    // sub-object's action while its flag is off. Each step returns true; if none
                    // applies, Escape falls through to the commands.
                    if (_xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.Escape && __xx_x__x___x___xxx_xx_x == KeyboardKeyModifiers.None

                        && !__x___x_x__xxxx_xx_x___x.____xxxxxxx___x___xxx_xx._x_xxxx_x____x_x_xx__x__)
                    {
                        if (__x___x_x__xxxx_xx_x___x.Current.__xxxxxx__xxx__xx__x__x_)
                        {
                            __x___x_x__xxxx_xx_x___x.Current.__xxxxxx__xxx__xx__x__x_ = false;
                            return true;
                        }

                        if (__x___x_x__xxxx_xx_x___x.Current.WindowState == WindowState.FullScreen)
                        {
                            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.___x_xx________x_x____x_(__x___x_x__xxxx_xx_x___x.Current);
                            return true;
                        }

                        if (!__x___x_x__xxxx_xx_x___x.Current.Brain.__x___x_xx_x_xx___x_x_.__x_x____xx_xxxxx____xx)
                        {
                            __x___x_x__xxxx_xx_x___x.Current.Brain.__x___x_xx_x_xx___x_x_._____x_x_xxxx_xxxx_x_xxx();
                            return true;
                        }
                    }
                }
                else if (__x___x_x__xxxx_xx_x___x.Current.Brain.__x___x_x_x__xxxxx__xx_.__x____xx___xx_xxx__xx)
                {
                    // In this branch Escape, with any modifiers, empties the string property and
                    // is consumed.
                    if (_xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.Escape)
                    {
                        __x___x_x__xxxx_xx_x___x.Current.Brain.__x___x_x_x__xxxxx__xx_._x__xxxx_x_x_xxx__x = "";
                        return true;
                    }

                    // A pair in the first list calls its action but returns false, so the key
                    // counts as unhandled and the command table is never consulted.
                    if (__xx_x__x__x__xxxx_____.Count(pair => pair.Key == _xxxxxx__x____x_x___x__ && pair.Value == __xx_x__x___x___xxx_xx_x) > 0)
                    {
                        _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__xxx__x___x_x_xx_____xx();
                        return false;

                    }
                    else if (_xxxxxxx______x__xx___x_.Count(pair => pair.Key == _xxxxxx__x____x_x___x__ && pair.Value == __xx_x__x___x___xxx_xx_x) > 0)
                    {
                        _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__xx__xxxx_xx_xxx_xxxx_();
                        return false;


                    }
                }
                else if (WelreLio._x_x__xxx_x____xxx_x_xx._xx_xxx__x_x_x_x_x_x__x_.______xxxx_xxxxxx__x_xxx.__x__xx__x_x_x____x____ == null)
                {

                    // Escape with any modifiers first runs the Brain sub-object's action while its
                    // flag is off, before the modifier-free Escape rules.
                    if (_xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.Escape

                        && !__x___x_x__xxxx_xx_x___x.Current.Brain.__x___x_xx_x_xx___x_x_.__x_x____xx_xxxxx____xx)
                    {
                        __x___x_x__xxxx_xx_x___x.Current.Brain.__x___x_xx_x_xx___x_x_._____x_x_xxxx_xxxx_x_xxx();
                        return true;
                    }


                    if (_xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.Escape && __xx_x__x___x___xxx_xx_x == KeyboardKeyModifiers.None)
                    {
                        if (__x___x_x__xxxx_xx_x___x.Current.__xxxxxx__xxx__xx__x__x_)
                        {
                            __x___x_x__xxxx_xx_x___x.Current.__xxxxxx__xxx__xx__x__x_ = false;
                            return true;
                        }

                        if (__x___x_x__xxxx_xx_x___x.Current.WindowState == WindowState.FullScreen)
                        {
                            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.___x_xx________x_x____x_(__x___x_x__xxxx_xx_x___x.Current);
                            return true;
                        }
                    }


                    // Unmodified arrows, Enter and Escape return false here, which skips both
                    // lists and the command table.
                    if (__xx_x__x___x___xxx_xx_x == KeyboardKeyModifiers.None)
                    {
                        if (_xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.UpArrow || _xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.DownArrow ||
                            _xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.LeftArrow || _xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.RightArrow
                            || _xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.Enter || _xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.Escape)
                            return false;


                    }


                    // The same two lists as the second branch, reached only after the navigation
                    // keys are excluded.
                    if (__xx_x__x__x__xxxx_____.Count(pair => pair.Key == _xxxxxx__x____x_x___x__ && pair.Value == __xx_x__x___x___xxx_xx_x) > 0)
                    {
                        _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__xxx__x___x_x_xx_____xx();
                        return false;

                    }
                    else if (_xxxxxxx______x__xx___x_.Count(pair => pair.Key == _xxxxxx__x____x_x___x__ && pair.Value == __xx_x__x___x___xxx_xx_x) > 0)
                    {
                        _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__xx__xxxx_xx_xxx_xxxx_();
                        return false;
                    }


                }
            }

            // When the static flag is set, Enter skips the command table, but the Tab fallback
            // still runs.
            var skipCommands = false;

            if (_xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.Enter && _xxxx_x_xx___xxx_______x.__x__xx_______xx__xxx_xx)
                skipCommands = true;

            if (!skipCommands && _____x_xx__x_x_x_x_xxxx.ContainsKey(_xxxxxx__x____x_x___x__) && _____x_xx__x_x_x_x_xxxx[_xxxxxx__x____x_x___x__].ContainsKey(__xx_x__x___x___xxx_xx_x))
            {

                // One context object, built from a static value, is shared by every check and
                // execution below.
                var context = new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.____xx_xxx_xxxx_xx_xxxx_);

                var commands = _____x_xx__x_x_x_x_xxxx[_xxxxxx__x____x_x___x__][__xx_x__x___x___xxx_xx_x];


                // When several commands share a combination, those of the preferred type win, but
                // only if the first of them passes its check; otherwise all are kept. For example,
                // two commands with one preferred whose check fails means both are tried.
                if (commands.Count > 1)
                {
                    var preferred = commands.Where(candidate => candidate is ___x_x__x_x_xx_xx_____).ToList();

                    if (preferred.Count > 0)
                    {
                        if (preferred[0]._xx______xx____x___xxxxx(context))
                            commands = preferred;
                    }
                }


                // There is no break, so every command that passes the checks runs and sets
                // handled.
                foreach (var command in commands)
                {

                    // A command is considered only with its first flag set and its second flag
                    // clear.
                    if (command.____x_x_x_x_xxxx_x_xxx_x && !command._xxx___x_xxxxxxx__xx___x)
                    {

                        // Any modifier, or F1 to F24, passes this gate. An unmodified ordinary key
                        // passes only when the first static window value is null or the Brain of
                        // the second static window has its first flag set.
                        if (__xx_x__x___x___xxx_xx_x != KeyboardKeyModifiers.None || (_xxxxxx__x____x_x___x__.ConsoleKey >= ConsoleKey.F1 && _xxxxxx__x____x_x___x__.ConsoleKey <= ConsoleKey.F24)
                            || __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx == null || __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x.___x__x__x_x_xx__xxx__x)
                        {
                            // The first check gates execution; after it, either the command's flag
                            // or a second check must hold before the command runs.
                            if (command._xx______xx____x___xxxxx(context))
                            {
                                if (command.__xx__xxx__xxx_xx_x_x___ || command._x__x_xx__xx_x__x_xxxxx_(context))
                                {
                                    command._____xx_____x_____x_x__x(context);
                                    handled = true;



                                }
                            }

                        }
                    }

                }

            }


            // A Tab that nothing handled is still consumed while the Brain is in either of the
            // first two branches.
            if (!handled && __x___x_x__xxxx_xx_x___x.Current != null && __x___x_x__xxxx_xx_x___x.Current.Brain != null && _xxxxxx__x____x_x___x__.ConsoleKey == ConsoleKey.Tab)
            {
                if (__x___x_x__xxxx_xx_x___x.Current.Brain.___x__x__x_x_xx__xxx__x || __x___x_x__xxxx_xx_x___x.Current.Brain.__x___x_x_x__xxxxx__xx_.__x____xx___xx_xxx__xx)
                {

                    return true;
                }

            }


            // False here means no stage consumed the key and no command ran.
            return handled;
        }
    }
}
