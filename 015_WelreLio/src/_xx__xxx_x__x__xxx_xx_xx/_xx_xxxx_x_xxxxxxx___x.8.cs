/*
 * Routes key presses for the main window through a chain of checks and runs commands bound to key
 * combinations; it also builds a two-item submenu and a filtered list of commands for a text
 * search. The key entry point first records when the key arrived and offers the key to an optional
 * external handler. It then tries list navigation, then handling specific to the current window
 * state, and last the static table of bound commands. That table and two lists of key/modifier
 * pairs are static, so every call shares them. Two of the pair lists only trigger a side call, and
 * the key is then reported as not handled.
 */
using WelreLio.ValviDex.Keyboard;
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Xwt;
    using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
    using WelreLio.__xx__x___x_xxxx____x_x;
    using WelreLio.____x___xxxxx_x_xx_xxxx;

    public partial class _xx_xxxx_x_xxxxxxx___x
    {
        private static readonly ILogger _x__xxxxx___xxxx__xx____ = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(_xx_xx____x__x_x_xx_x_xx(".éíÍäüÍÅ\u009Cý¥´¥¡³\u0093Ä²\u0097mjo{xnK_YX#?", ""));

        /// <summary>
        /// Commands keyed by string. A Dictionary holds one command per key, so adding a second
        /// command under the same key throws.
        /// </summary>
        static Dictionary<string, _x_x_____x__________x_x_.________x__x_x_x_xx__x_> _x_x_x_x__x_xx_xx_xxxx_x = new Dictionary<string, _x_x_____x__________x_x_.________x__x_x_x_xx__x_>();
        /// <summary>
        /// Commands keyed by Type, again one per type.
        /// </summary>
        static Dictionary<Type, _x_x_____x__________x_x_.________x__x_x_x_xx__x_> __x__x__x_xxxxx_x_x____ = new Dictionary<Type, _x_x_____x__________x_x_.________x__x_x_x_xx__x_>();
        /// <summary>
        /// Binding table: key, then exact modifier set, then every command bound to that chord.
        /// Several commands may share one chord, and all that pass their checks run.
        /// </summary>
        static Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<_x_x_____x__________x_x_.________x__x_x_x_xx__x_>>> ___x_x_x_____xxxx_xxxxxx = new Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<_x_x_____x__________x_x_.________x__x_x_x_xx__x_>>>();
        static Dictionary<string, __x_x_x_x_x_x__x___xx__x> _xxx_xxx__xxx_x_x_xx_x__ = new Dictionary<string, __x_x_x_x_x_x__x___xx__x>();
        
        /// <summary>
        /// Key/modifier pairs matched exactly on both parts. Shift+F and F are different entries,
        /// and a repeated pair acts the same as one.
        /// </summary>
        static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> __x__xx___xxx____xx_x__ = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
        static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> ___xx__xx_xx_x_xx_x____ = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
        static Regex ___x___x_x__x_x____xx_ = new Regex(_xx_xx____x__x_x_xx_x_xx("", "t\u009Cé[Ú!óÉ\u000E,]Ó"));
        static List<Guid> _xx_xxx_xxx_xx = new List<Guid>();
        static List<Action> ___xxx_____xxx_xx__xx_ = new List<Action>();
        static int _x_xx_xxx__xxxx_xx_xx___ = 0;
        /// <summary>
        /// Prefix put in front of the user's search text when the search pattern is built.
        /// </summary>
        static readonly string _x___x__xxx___x__x____xx = _xx_xx____x__x_x_xx_x_xx("}\04\u0016/Q", "t\u00A0°\u008Fy&ú");

        /// <summary>
        /// Builds a submenu with two items that call the same settings method with the same list,
        /// passing 1 for the first item and 0 for the second. Each item is disabled if the check
        /// with argument true fails when the menu is built.
        /// </summary>
        private static MenuItem __xxx_x_xx__xx_xxx___xx_(_x___xx__x___x_x_xxxxx__ context)
        {
            var rainMenuItem = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("÷¤¦ºø\u008E\u0081\u0087\u0097\u009Aua`xMVBDX#>", ""), 0, false))
            {
                SubMenu = new _____x_______xxx_xx___x_()
            };

            var settings = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;

            var forwardMenuItem = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", "Ê<$Þ"), 0, false));

            if (!settings._____x__x__x_xxx_xx__x__(true))
            {
                forwardMenuItem.Sensitive = false;
            }
            forwardMenuItem.Clicked += (sender, args) =>
            {
                // Sensitivity is set only once, at build time, so the click checks again, this
                // time with argument false, before doing anything.
                if (settings._____x__x__x_xxx_xx__x__(false))
                {
                    // ToList passes a new list taken from the sequence at click time, not the
                    // sequence itself.
                    settings.__x____xx__x_xxxxx_x_xx(settings.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_.ToList(), 1);
                }
            };
            // Each item is passed to ____x___xxxxx___xxx_x_x_ after its click handler is attached
            // and before it joins the submenu.
            ____x___xxxxx___xxx_x_x_(forwardMenuItem);
            rainMenuItem.SubMenu.Items.Add(forwardMenuItem);

            var backwardMenuItem = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("½\u0092\u0090s#YzIL`B\\)%0", "\u008AýótZj<\u0014"), 0, false));

            if (!settings._____x__x__x_xxx_xx__x__(true))
            {
                backwardMenuItem.Sensitive = false;
            }
            backwardMenuItem.Clicked += (sender, args) =>
            {
                if (settings._____x__x__x_xxx_xx__x__(false))
                {
                    settings.__x____xx__x_xxxxx_x_xx(settings.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_.ToList(), 0);
                }
            };

            ____x___xxxxx___xxx_x_x_(backwardMenuItem);
            rainMenuItem.SubMenu.Items.Add(backwardMenuItem);
            return rainMenuItem;
        }

        /// <summary>
        /// Returns an entry for each command whose flag __xxxx___x____x__xxxx_ is set and whose
        /// formatted text matches the pattern. The search text is used as a regex, so its
        /// metacharacters act as pattern syntax, and an invalid pattern makes the Regex constructor
        /// throw ArgumentException. If the search text is empty, the pattern is only the prefix.
        /// </summary>
        public static List<_xxx__x_x__x__xx__xxx___> _xx___xxxxxx__xx___x(string searchText)
        {
            List<_xxx__x_x__x__xx__xxx___> results = new List<_xxx__x_x__x__xx__xxx___>();
            Regex regex = new Regex(_x___x__xxx___x__x____xx + searchText, RegexOptions.Compiled | RegexOptions.IgnoreCase);

            foreach (var command in _x_____x_xx_xx_xx_xx__xx)
            {
                if (command.__xxxx___x____x__xxxx_)
                {
                    string text = ___x__xx__xx__xx__xxx_xx._____xx____x_xxx_x___xx_(command);

                    if (regex.IsMatch(text))
                    {
                        // The entry text joins a second formatted value, a separator and the
                        // matched text.
                        var entry = _xxx__x_x__x__xx__xxx___._x__x__xx_xx__xx_x_xx_xx(___x__xx__xx__xx__xxx_xx.__x_x_x____x_x_xx__x__x(command) + _xx_xx____x__x_x_xx_x_xx("\"70", "¦GÕ>Æ\u001Ag¶ó") + text);
                        entry.___xx___x___xxxxxx___xx_ = command._xxx_x_x_xxxxxx____x_x;

                        CommandedKeyBinding binding = null;

                        // Only the first CommandedKeyBinding is used, even if there are more. A
                        // command without one gets a null key-binding field.
                        foreach (var inputBinding in command.___xxxxx_x__x___x__x_x_)
                        {
                            if(inputBinding is CommandedKeyBinding)
                            {
                                binding = inputBinding as CommandedKeyBinding;
                                break;
                            }
                        }

                        if (binding !=null)
                        {
                            entry.___x____xxxxx__xx___x__x = ___x__xx__xx__xx__xxx_xx._x_x_x_xxxx__xxx_x___xxx(binding);
                        }
                        else
                        {
                            entry.___x____xxxxx__xx___x__x = null;
                        }

                        results.Add(entry);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Consumes only Up and Down, and only when the main window and its
        /// _x__xxx___x__x_____xxxx_ exist and Shift is not held. Returns true when the key moved a
        /// selection, so the caller stops there.
        /// </summary>
        private static bool _______xx_x_xxx_x__xxx_x(KeyboardKey key, KeyboardKeyModifiers modifiers)
        {
            if (_x__x__x___x_x__xxxx_x.MainWindow == null
                || _x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_ == null)
            {
                return false;
            }

            // This is a bit test, so any chord containing Shift, such as Shift+Ctrl+Down, is
            // passed on.
            if ((modifiers & KeyboardKeyModifiers.Shift) != 0)
            {
                return false;
            }

            // This check comes first: when it is true, Down steps by +1 and Up by -1. Otherwise
            // the same keys go to the object below, if that object exists.
            if (_x_x____x_x_xx_x_x__xx.__xxx__xx_x__x_xx___xxx_())
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    _x_x____x_x_xx_x_x__xx._xxxx_x___xx_xxxx___x_x_(1);
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    _x_x____x_x_xx_x_x__xx._xxxx_x___xx_xxxx___x_x_(-1);
                    return true;
                }
            }

            if (_x_x_x___xx__x___xxxx_x_._xxxx__xxx_x_xx__xx__.__x_x_xx__xx___xx_xxxxxx != null)
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    _x_x_x___xx__x___xxxx_x_._xxxx__xxx_x_xx__xx__.__x_x_xx__xx___xx_xxxxxx._x__x__xx__xxxx__xx_x__x();
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    _x_x_x___xx__x___xxxx_x_._xxxx__xxx_x_xx__xx__.__x_x_xx__xx___xx_xxxxxx._xx__xxx_xx_x__x_xxxx();
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Time of the last key press. It starts at MinValue, so the elapsed time is huge until the
        /// first key arrives.
        /// </summary>
        static DateTime _________x__x_xxx_xxx_x = DateTime.MinValue;

        /// <summary>
        /// Measured against UtcNow, matching the UtcNow stored at each key press.
        /// </summary>
        public static TimeSpan _xx__x____x_xx_xx___xx__ => DateTime.UtcNow - _________x__x_xxx_xxx_x;

        /// <summary>
        /// It receive key down and return true if a command bind to this key combination
        /// has been found and will be executed.
        /// </summary>
        public static bool _x_xxx__xx_xx__x_x___x__(KeyboardKey key, KeyboardKeyModifiers modifiers, bool isEditing)
        {
            // Set before any early return, so every key counts, including keys consumed by the
            // external handler.
            _________x__x_xxx_xxx_x = DateTime.UtcNow;

            // The external handler sees the key first. Setting the flag on args stops all later
            // steps and reports the key as handled.
            if (_xx_xxx___x___xx_____x__ != null)
            {
                var args = new ___xxx_x____x_xx_xx__x_x(key, modifiers, isEditing);
                _xx_xxx___x___xx_____x__(null, args);

                if (args._x__xxx__xxxxx_xx_x_xx_x)
                {
                    return true;
                }
            }

            // Enter while editing is given back at once, so list navigation and bindings never
            // take it from the editor.
            if (key.ConsoleKey == ConsoleKey.Enter
                && isEditing)
            {
                return false;
            }

            if (_______xx_x_xxx_x__xxx_x(key, modifiers))
            {
                return true;
            }

            // Becomes true only for Space in simulation or when at least one bound command runs.
            var handled = false;

            if(_x__x__x___x_x__xxxx_x.MainWindow != null
                && _x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_ != null)
            {

                #region Simulation
                if (_x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_._xx_x_xx_xx__xxx_xxx_xx)
                {
                    // On macOS, Space counts only when no modifiers other than Shift and Control
                    // are held, so Alt+Space is not consumed. Elsewhere any modifiers count.
                    // Bindings are still checked afterwards.
                    if (key.ConsoleKey == ConsoleKey.Spacebar
                        && (!ApplicationInfo.IsMacOs || (modifiers & ~(KeyboardKeyModifiers.Shift | KeyboardKeyModifiers.Control)) == 0))
                    {
                        handled = true;
                    }
                    else if (key.ConsoleKey == ConsoleKey.Escape
                        && modifiers == 0
                        && !_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xx___xxxx_x_x_x__xx_x_)
                    {
                        //abort the simulation with the esc key
                        if(_x__x__x___x_x__xxxx_x.MainWindow._xxxx__xxxx_xxxx__xxxxx_)
                        {
                            // The Escape steps are tried in order, and each returns at the first
                            // that applies. If none applies, Escape falls through to the binding
                            // table.
                            _x__x__x___x_x__xxxx_x.MainWindow._xxxx__xxxx_xxxx__xxxxx_ = false;
                            return true;
                        }
                        else if (_x__x__x___x_x__xxxx_x.MainWindow.WindowState == WindowState.FullScreen)
                        {
                            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx______xxx_xx_x__xxx__(_x__x__x___x_x__xxxx_x.MainWindow);
                            return true;
                        }
                        else if(!_x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_.__x__xxxxxxx__xxx__xxx_x.__xxx_xx_xxx____x__xx___)
                        {
                            _x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_.__x__xxxxxxx__xxx__xxx_x.__x_xxxxxxxxx____xxxxx();
                            return true;
                        }
                    }
                }
                #endregion Simulation

                #region NavigationContext
                else if (_x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_._x___xx____x__x_x______x.___xx____xx___x_xx____x)
                {
                    // Escape clears the text to "" whatever modifiers are held.
                    if (key.ConsoleKey == ConsoleKey.Escape)
                    {
                        _x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_._x___xx____x__x_x______x.__xx______x____xx_xx_x__ = "";
                        return true;
                    }

                    // The match triggers a side call, but false is returned at once. The key goes
                    // on to the window, and bindings for it never run in this state.
                    if (__x__xx___xxx____xx_x__.Count(pair => pair.Key == key && pair.Value == modifiers) > 0)
                    {
                        __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x___xx_xx___xxxxx_xxxx();
                        return false;
                    }

                    if (___xx__xx_xx_x_xx_x____.Count(pair => pair.Key == key && pair.Value == modifiers) > 0)
                    {
                        __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx__x_x__x_x_x_x_xx__x_();
                        return false;
                    }
                }
                #endregion NavigationContext
                else if (_x_x_x___xx__x___xxxx_x_._xxxx__xxx_x_xx__xx__.__x_x_xx__xx___xx_xxxxxx == null)
                {
                    // This Escape check ignores modifiers and comes before the modifier-free
                    // Escape steps below.
                    if (key.ConsoleKey == ConsoleKey.Escape
                        && !_x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_.__x__xxxxxxx__xxx__xxx_x.__xxx_xx_xxx____x__xx___)
                    {
                        _x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_.__x__xxxxxxx__xxx__xxx_x.__x_xxxxxxxxx____xxxxx();
                        return true;
                    }

                    if (key.ConsoleKey == ConsoleKey.Escape
                        && modifiers == 0)
                    {
                        if (_x__x__x___x_x__xxxx_x.MainWindow._xxxx__xxxx_xxxx__xxxxx_)
                        {
                            _x__x__x___x_x__xxxx_x.MainWindow._xxxx__xxxx_xxxx__xxxxx_ = false;
                            return true;
                        }

                        if (_x__x__x___x_x__xxxx_x.MainWindow.WindowState == WindowState.FullScreen)
                        {
                            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx______xxx_xx_x__xxx__(_x__x__x___x_x__xxxx_x.MainWindow);
                            return true;
                        }
                    }

                    // Plain arrows, Enter and Escape are returned unhandled before the binding
                    // table, so a binding on plain Left never runs here, while Ctrl+Left can.
                    if (modifiers == 0)
                    {
                        if (key.ConsoleKey == ConsoleKey.UpArrow
                            || key.ConsoleKey == ConsoleKey.DownArrow
                            || key.ConsoleKey == ConsoleKey.LeftArrow
                            || key.ConsoleKey == ConsoleKey.RightArrow
                            || key.ConsoleKey == ConsoleKey.Enter
                            || key.ConsoleKey == ConsoleKey.Escape)
                        {
                            return false;
                        }
                    }

                    if (__x__xx___xxx____xx_x__.Count(pair => pair.Key == key && pair.Value == modifiers) > 0)
                    {
                        __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x___xx_xx___xxxxx_xxxx();
                        return false;
                    }

                    if (___xx__xx_xx_x_xx_x____.Count(pair => pair.Key == key && pair.Value == modifiers) > 0)
                    {
                        __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx__x_x__x_x_x_x_xx__x_();
                        return false;
                    }
                }
            }

            var skipBindings = false;

            // Enter skips the binding table while this static flag is set.
            if (key.ConsoleKey == ConsoleKey.Enter
                && _xxx_xx__x________xxx.___xxxx_x____x______x___)
            {
                skipBindings = true;
            }

            // Both levels are checked first, because indexing a missing key would throw
            // KeyNotFoundException.
            if (!skipBindings
                && ___x_x_x_____xxxx_xxxxxx.ContainsKey(key)
                && ___x_x_x_____xxxx_xxxxxx[key].ContainsKey(modifiers))
            {
                // Built once per press and shared by every command for the chord.
                var context = new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.__xxx__xx_xxx__x__x_x_xx);
                var commands = ___x_x_x_____xxxx_xxxxxx[key][modifiers];

                // With two or more commands, only those of the subtype are kept, and only if the
                // first of them accepts the context. Otherwise the full list runs.
                if (commands.Count > 1)
                {
                    var preferred = commands.Where(command => command is _x_x_____x__________x_x_._x_x__x__xx_x_x___xx____).ToList();
                    if (preferred.Count > 0 && preferred[0].______xxxxxx_xx__x_xx__(context))
                    {
                        commands = preferred;
                    }
                }

                foreach (var command in commands)
                {
                    // Commands whose first flag is off or whose second flag is on are skipped.
                    if (!command._x__x_xxxxx_x__x_xx_xx_x || command.__x_x___xx_x_xxx_xxx_x)
                    {
                        continue;
                    }

                    // A chord without modifiers runs only for F1–F24, when settings are null, or
                    // when the other object's flag is set. For example, plain A with settings
                    // present and that flag off runs nothing. In every case the command must also
                    // accept the context.
                    if ((modifiers != 0
                        || (key.ConsoleKey >= ConsoleKey.F1 && key.ConsoleKey <= ConsoleKey.F24)
                        || _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x == null
                        || _x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._xx_x_xx_xx__xxx_xxx_xx)
                        && command.______xxxxxx_xx__x_xx__(context))
                    {
                        // If the first flag is false, the extra context check must pass as well.
                        if (!command._xx_xx__x_x_xxx__xx_xx_ && !command._x_xx__xxxx___xxxx_xxxxx(context))
                        {
                            continue;
                        }

                        // Every command that passes runs, not just the first, and a single one is
                        // enough to report the key as handled.
                        command.____xx____xxx_x_xx__x_(context);
                        handled = true;
                    }
                }
            }

            // Only a Tab that nothing handled reaches this. In any other state it falls through
            // and is reported as not handled.
            if (!handled && _x__x__x___x_x__xxxx_x.MainWindow != null && _x__x__x___x_x__xxxx_x.MainWindow
                ._x__xxx___x__x_____xxxx_ != null && key.ConsoleKey == ConsoleKey.Tab)
            {
                #region Avoid TAB calling other command
                if (_x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_._xx_x_xx_xx__xxx_xxx_xx
                    || _x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_._x___xx____x__x_x______x.___xx____xx___x_xx____x)
                {
                    //anyway return true for TAB 
                    //to not send this key at window else a focus out/return event could occured
                    return true;
                }
                #endregion
            }

            // True if the simulation Space rule matched or any command ran.
            return handled;
        }
    }
}
