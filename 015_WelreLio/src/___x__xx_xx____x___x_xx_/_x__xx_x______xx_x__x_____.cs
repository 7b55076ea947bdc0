/*
 * Routes keyboard input for the application. HandleKeyDown first offers a key to subscribers of a
 * static event, then applies window-state rules for Escape, Space, Tab and forwarded shortcuts,
 * and finally runs commands looked up in static tables keyed by key and modifier set. The returned
 * bool tells the caller whether the key was consumed; false lets the key go on to normal
 * processing, even in paths that have already acted on it. CommandCondition subclasses, named
 * through ConditionNameAttribute, decide from a __x__xxx______x_x_x_____ instance whether they
 * hold, and KeyInputBinding stores one key plus modifier pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _x_xxxxx_xx___xxx__xx_x;
using _xx_xx_x___x_x_xx_xx;
using System.Text.RegularExpressions;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio.___x__xx_xx____x___x_xx_;
using WelreLio.___x__xx_xx____x___x_xx_.___x_xxxx___xxxx_x__x_xxxx;
using WelreLio.____x___________xx_;
using WelreLio.____x_x__x_xxx__xx_;
using WelreLio.xx;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_ {
    public partial class __xxx_x______xx_x__x____ {
        private static readonly ILogger _log = _xx___x_xx__x___x_x_x_x.GetLogger(__x_xxxxxx_x_xxx_xx___("¢\u0095`Na{HF\x01rX7 &6\x0010I-\x001A\x0011îëÿüÒÇÃÕÜ§»", "\x0017Ø\u0095q-"));

        private static Dictionary<string, ____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx> _commandsByName = new Dictionary<string, ____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx>();

        private static Dictionary<Type, ____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx> _commandsByType = new Dictionary<Type, ____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx>();

        /// <summary>
        /// Two-level lookup used by HandleKeyDown: the key first, then the exact modifier set. Each
        /// entry is a list because several commands can share one combination, and every eligible
        /// command in it runs.
        /// </summary>
        private static Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx>>> _commandsByShortcut = new Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx>>>();

        private static Dictionary<string, CommandCondition> _conditionsByName = new Dictionary<string, CommandCondition>();

        /// <summary>
        /// Key and modifier pairs matched by exact equality in both window modes of HandleKeyDown;
        /// a match calls __x__x_xxx_x___xxx_x__x_ and then returns false, so the key still reaches
        /// normal handling.
        /// </summary>
        private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> _firstForwardedShortcuts = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();

        /// <summary>
        /// Works like _firstForwardedShortcuts, but a match calls ____xx_x_x_xx_xx_xxx instead.
        /// </summary>
        private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> _secondForwardedShortcuts = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();

        private static Regex _shortcutRegex = new(__x_xxxxxx_x_xxx_xx___("", "ØÓå6u\x0014"));

        private static List<Guid> _pendingIds = new List<Guid>();

        private static List<Action> _pendingActions = new List<Action>();

        private static int _counter;

        private static readonly string _settingsKey = __x_xxxxxx_x_xxx_xx___("p\u00031\u0011*R", "$\u008AÚÎ\x0093\nB");

        /// <summary>
        /// Starts at DateTime.MinValue, so before any key press it compares older than any real
        /// timestamp.
        /// </summary>
        private static DateTime _lastKeyDownUtc = DateTime.MinValue;

        public static bool HandleKeyDown(KeyboardKey key, KeyboardKeyModifiers modifiers, bool inTextEntry)
        {
            // Stamped before any early return, so every call records the time, including keys that
            // a subscriber consumes.
            _lastKeyDownUtc = DateTime.UtcNow;
            if (_x___xxx__xx_x__x___xx_ != null) {
                __x__x_xx_xxx_xx_x_x_x__ args = new __x__x_xx_xxx_xx_x_x_x__(key, modifiers, inTextEntry);
                _x___xxx__xx_x__x___xx_.Invoke(null, args);
                // A subscriber claims the key by setting this flag on the shared args; nothing
                // below runs then.
                if (args._x__x_x_x__x_x__x_xx__x_) {
                    return true;
                }
            }
            // Enter inside text entry is returned unhandled before any shortcut lookup, so text
            // fields keep their own Enter behaviour.
            if (key.ConsoleKey == ConsoleKey.Enter && inTextEntry) {
                return false;
            }
            // A true result from this check ends processing with the key marked handled.
            if (___x___x__xxx_xx_xx___xx(key, modifiers)) {
                return true;
            }
            bool handled = false;
            // The window rules apply only when both the static instance and its member exist;
            // otherwise control goes straight to the command table.
            if (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_ != null && __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_ != null) {
                // Cancelling a generation does not return: handled stays false, so Escape still
                // reaches the command table afterwards.
                if (IsNoteGenerationInProgress && key.ConsoleKey == ConsoleKey.Escape) {
                    __x__xxx__x_x_x_x__xxxxx?.Cancel();
                } else if (IsThoughtGenerationInProgress && key.ConsoleKey == ConsoleKey.Escape) {
                    __xx_xxxx______xxx___x?.Cancel();
                } else if (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_._xxxxxxx___x__xxxxx_x__x) {
                    // On platforms other than macOS, Space with any modifiers is marked handled.
                    // On macOS it is marked only when the modifiers are limited to Control and
                    // Shift, so Alt+Space there is not. Marking does not return, so bound commands
                    // still run.
                    if (key.ConsoleKey == ConsoleKey.Spacebar && (!WelreLio.Core.ClientInfo.IsMacOs || (modifiers & ~(KeyboardKeyModifiers.Control | KeyboardKeyModifiers.Shift)) == 0)) {
                        handled = true;
                    } else if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None && !__x__xxx______x_x_x_____.__x___xxxxx_x__x______x._____x____xx__x__xxxxx_) {
                        if (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_.___xx__xxx_xxxxxxxx__x_) {
                            __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_.___xx__xxx_xxxxxxxx__x_ = false;
                            return true;
                        }
                        if (((WindowFrame)__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_).WindowState == WindowState.FullScreen) {
                            _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.__x_x_xxxxx___xx_x_x___(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_);
                            return true;
                        }
                        if (!__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_._xx_x__x_____xx_x_xxx_x_._xxx_xx_____x_xxxx__xx__) {
                            __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_._xx_x__x_____xx_x_xxx_x_.____x__xx___xxx_____x_();
                            return true;
                        }
                    }
                } else if (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_._x_x_xxx_x___xx___xx_x__._x_x__xxxxxx_x_xxxx__x_) {
                    if (key.ConsoleKey == ConsoleKey.Escape) {
                        // Escape with any modifiers sets this member to an empty string and
                        // consumes the key.
                        __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_._x_x_xxx_x___xx___xx_x__._xxx_x_______xx_x_xxx_xx = "";
                        return true;
                    }
                    if (_firstForwardedShortcuts.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> pair) => pair.Key == key && pair.Value == modifiers) > 0) {
                        _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.__x__x_xxx_x___xxx_x__x_();
                        return false;
                    }
                    if (_secondForwardedShortcuts.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> pair) => pair.Key == key && pair.Value == modifiers) > 0) {
                        _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.____xx_x_x_xx_xx_xxx();
                        return false;
                    }
                } else if (_x___xxxx___xx__x_xx_xxx._xxx_x__x____x__x___x__x._xxx_______xx__xxx_xx_ == null) {
                    // In this branch Escape with any modifiers first calls ____x__xx___xxx_____x_
                    // while _xxx_xx_____x_xxxx__xx__ is false, before the unmodified-Escape checks
                    // below.
                    if (key.ConsoleKey == ConsoleKey.Escape && !__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_._xx_x__x_____xx_x_xxx_x_._xxx_xx_____x_xxxx__xx__) {
                        __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_._xx_x__x_____xx_x_xxx_x_.____x__xx___xxx_____x_();
                        return true;
                    }
                    if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None) {
                        if (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_.___xx__xxx_xxxxxxxx__x_) {
                            __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_.___xx__xxx_xxxxxxxx__x_ = false;
                            return true;
                        }
                        if (((WindowFrame)__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_).WindowState == WindowState.FullScreen) {
                            _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.__x_x_xxxxx___xx_x_x___(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_);
                            return true;
                        }
                    }
                    // Unmodified arrows, Enter and Escape that reach this point are returned
                    // unhandled, skipping both the forwarded lists and the command table.
                    if (modifiers == KeyboardKeyModifiers.None && (key.ConsoleKey == ConsoleKey.UpArrow || key.ConsoleKey == ConsoleKey.DownArrow || key.ConsoleKey == ConsoleKey.LeftArrow || key.ConsoleKey == ConsoleKey.RightArrow || key.ConsoleKey == ConsoleKey.Enter || key.ConsoleKey == ConsoleKey.Escape)) {
                        return false;
                    }
                    if (_firstForwardedShortcuts.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> pair) => pair.Key == key && pair.Value == modifiers) > 0) {
                        _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.__x__x_xxx_x___xxx_x__x_();
                        return false;
                    }
                    if (_secondForwardedShortcuts.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> pair) => pair.Key == key && pair.Value == modifiers) > 0) {
                        _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.____xx_x_x_xx_xx_xxx();
                        return false;
                    }
                }
            }
            bool skipCommands = false;
            // While this static flag is set, Enter bypasses the command table but can still be
            // swallowed by the Tab rule's fall-through, which returns handled.
            if (key.ConsoleKey == ConsoleKey.Enter && _xx_x_xxxx_xx_x_x___.__xxxx__x__xx_xx_____x_) {
                skipCommands = true;
            }
            if (!skipCommands && _commandsByShortcut.ContainsKey(key) && _commandsByShortcut[key].ContainsKey(modifiers))
            {
                ______x____x___xxx_x_ context = new(_x_x__x__xx____xxx____x.__xx_xx_x__x___xx_____);
                List<____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx> commands = _commandsByShortcut[key][modifiers];
                // The preference applies only when a combination has more than one command. Only
                // the first command of type __xx__x__xxxxx___xx__x is tested against the context;
                // if it fails, the full list is kept.
                if (commands.Count > 1) {
                    List<____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx> preferred = (from command in commands
                                                                                        where command is ____x_xxxxx_x_x___x___x.__xx__x__xxxxx___xx__x
                                                                                        select command).ToList();
                    if (preferred.Count > 0 && preferred[0].______x_xx____xx__x__xx_(context)) {
                        commands = preferred;
                    }
                }
                foreach (____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx command in commands) {
                    // A key with no modifiers, other than F1–F24, runs commands only while
                    // _x___x_xxx_xx_x_x__xx_xx is null or
                    // ___x_______x_x_x_xx_x__._xxxxxxx___x__xxxxx_x__x is true. For example, a
                    // bare letter is held back otherwise, while Ctrl plus the same letter is not.
                    // The command must also pass both its flag checks and its context check, and
                    // either have ____x_x_xxxx_x_xx_____xx set or pass _xx___xxx___x__x_x_xx.
                    if (command.__xx__xx_xxx___xxx_x && !command.___x_____xxxx___xxxxxxx && (modifiers != 0 || (key.ConsoleKey >= ConsoleKey.F1 && key.ConsoleKey <= ConsoleKey.F24) || __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx == null || __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__._xxxxxxx___x__xxxxx_x__x) && command.______x_xx____xx__x__xx_(context) && (command.____x_x_xxxx_x_xx_____xx || command._xx___xxx___x__x_x_xx(context)))
                    {
                        // There is no break, so every command that passes runs for the same key
                        // press.
                        command._xx_____x_x___x_xx______(context);
                        handled = true;
                    }
                }
            }
            // Tab that no command took is swallowed in either window mode and never reaches normal
            // focus movement.
            if (!handled && __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_ != null && __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_ != null && key.ConsoleKey == ConsoleKey.Tab && (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_._xxxxxxx___x__xxxxx_x__x || __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_._x_x_xxx_x___xx___xx_x__._x_x__xxxxxx_x_xxxx__x_))
            {
                return true;
            }
            return handled;
        }
    }
    /// <summary>
    /// One key with its exact modifier set, implementing IInputBinding.
    /// </summary>
    public class KeyInputBinding : IInputBinding {
        public KeyboardKey Key { get; set; }

        public KeyboardKeyModifiers Modifiers { get; set; }

        /// <summary>
        /// Takes the modifiers before the key, the reverse of the property order.
        /// </summary>
        public KeyInputBinding(KeyboardKeyModifiers modifiers, KeyboardKey key)
        {
            Key = key;
            Modifiers = modifiers;
        }

        /// <summary>
        /// Leaves Key and Modifiers at their default values for callers that set the properties
        /// afterwards.
        /// </summary>
        public KeyInputBinding()
        {
        }
    }
    /// <summary>
    /// Holds when a window is given and its _x_x_x_x__x__x_x__x__xx_ member is non-null; a null
    /// window gives false.
    /// </summary>
    [ConditionName("BrainVisible")]
    public class BrainVisibleCondition : CommandCondition {
        public override bool IsContextual => true;

        public override bool IsSatisfied(__x__xxx______x_x_x_____ mainWindow)
        {
            if (mainWindow != null) {
                return mainWindow._x_x_x_x__x__x_x__x__xx_ != null;
            }
            return false;
        }
    }
    /// <summary>
    /// Holds when the window and its _x_x_x_x__x__x_x__x__xx_ member are non-null and the nested
    /// __x__xxxx_xxxxx___x_xx_x is non-null. The direct cast assumes __xxx_xxxx_________x_ holds a
    /// WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_, and it throws InvalidCastException
    /// if it holds another type.
    /// </summary>
    [ConditionName("LinkFocused")]
    public class LinkFocusedCondition : CommandCondition {
        public override bool IsContextual => true;

        public override bool IsSatisfied(__x__xxx______x_x_x_____ mainWindow)
        {
            if (mainWindow != null && mainWindow._x_x_x_x__x__x_x__x__xx_ != null) {
                return ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)mainWindow._x_x_x_x__x__x_x__x__xx_.__xxx_xxxx_________x_).______xxxxxx_x_xx_x_x_x_.__x__xxxx_xxxxx___x_xx_x != null;
            }
            return false;
        }
    }
    /// <summary>
    /// Can be applied only to classes; Name carries the string given in the attribute, such as
    /// "BrainVisible".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConditionNameAttribute : Attribute {
        public string Name { get; private set; }

        public ConditionNameAttribute(string name)
        {
            Name = name;
        }
    }
    /// <summary>
    /// Base for command conditions. IsSatisfied receives the window instance, which can be null;
    /// both subclasses here return false in that case and report IsContextual as true.
    /// </summary>
    public abstract class CommandCondition {
        public abstract bool IsContextual { get; }

        public abstract bool IsSatisfied(__x__xxx______x_x_x_____ mainWindow);
    }
}
