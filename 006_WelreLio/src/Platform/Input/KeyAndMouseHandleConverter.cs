/*
 * Routes keyboard input from every WPF Window into the application's key handling by turning WPF
 * Key values into Xwt KeyboardKey objects. Initialize first fills a static table from WPF Key to
 * ConsoleKey, then attaches class handlers to the Window type for preview key-down and for key-up.
 * On each key press, the handler finds the real key and maps it through the table to a ConsoleKey.
 * It then finds the KeyboardKey carrying that ConsoleKey and offers it first to one check, then to
 * MainMenu along with the current modifiers and the repeat flag; either one accepting it marks the
 * event handled. Releasing the context menu key makes a separate MainMenu call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using KeyboardKey = Xwt.KeyboardKey;
using KeyboardKeyModifiers = Xwt.KeyboardKeyModifiers;

namespace WelreLio.Platform.Input
{
    /// <summary>
    /// Holds only static state and static members, so it is never instantiated and everything
    /// depends on one Initialize call.
    /// </summary>
    sealed class KeyAndMouseHandleConverter
    {
        /// <summary>
        /// Must run only once: a second call reaches Dictionary.Add with keys already present and
        /// throws ArgumentException. The map is filled before the handlers are registered, so no
        /// key event can arrive while the table is empty or partly filled.
        /// </summary>
        public static void Initialize()
        {
            InitializeKeyMap();

            // register for preview key down and key up events for all windows
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.PreviewKeyDownEvent, new KeyEventHandler(OnPreviewKeyDown), true);
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.KeyUpEvent, new KeyEventHandler(OnKeyUp), true);
        }

        /// <summary>
        /// Shared by all windows. ConsoleKey is the common value between WPF's Key enumeration and
        /// Xwt's KeyboardKey, which exposes a ConsoleKey to match on. Keys missing from this table,
        /// such as the Shift, Ctrl and Alt keys themselves, are ignored by the key-down handler.
        /// </summary>
        private static readonly Dictionary<System.Windows.Input.Key, ConsoleKey> KeyMap = new Dictionary<System.Windows.Input.Key, ConsoleKey>();

        /// <summary>
        /// Most entries pair members with the same name. The rest translate WPF names, e.g. Back to
        /// Backspace, Return to Enter, Prior and Next to PageUp and PageDown, Snapshot to
        /// PrintScreen, MediaPlayPause to MediaPlay and ImeProcessed to Process.
        /// </summary>
        private static void InitializeKeyMap()
        {
            // Map Windows key to KeyboardKeys code
            KeyMap.Add(Key.Back, ConsoleKey.Backspace);
            KeyMap.Add(Key.Tab, ConsoleKey.Tab);
            KeyMap.Add(Key.Clear, ConsoleKey.Clear);
            KeyMap.Add(Key.Return, ConsoleKey.Enter);
            KeyMap.Add(Key.Pause, ConsoleKey.Pause);
            KeyMap.Add(Key.Escape, ConsoleKey.Escape);
            KeyMap.Add(Key.Space, ConsoleKey.Spacebar);
            KeyMap.Add(Key.Prior, ConsoleKey.PageUp);
            KeyMap.Add(Key.Next, ConsoleKey.PageDown);
            KeyMap.Add(Key.End, ConsoleKey.End);
            KeyMap.Add(Key.Home, ConsoleKey.Home);
            KeyMap.Add(Key.Left, ConsoleKey.LeftArrow);
            KeyMap.Add(Key.Up, ConsoleKey.UpArrow);
            KeyMap.Add(Key.Right, ConsoleKey.RightArrow);
            KeyMap.Add(Key.Down, ConsoleKey.DownArrow);
            KeyMap.Add(Key.Select, ConsoleKey.Select);
            KeyMap.Add(Key.Print, ConsoleKey.Print);
            KeyMap.Add(Key.Execute, ConsoleKey.Execute);
            KeyMap.Add(Key.Snapshot, ConsoleKey.PrintScreen);
            KeyMap.Add(Key.Insert, ConsoleKey.Insert);
            KeyMap.Add(Key.Delete, ConsoleKey.Delete);
            KeyMap.Add(Key.Help, ConsoleKey.Help);
            KeyMap.Add(Key.D0, ConsoleKey.D0);
            KeyMap.Add(Key.D1, ConsoleKey.D1);
            KeyMap.Add(Key.D2, ConsoleKey.D2);
            KeyMap.Add(Key.D3, ConsoleKey.D3);
            KeyMap.Add(Key.D4, ConsoleKey.D4);
            KeyMap.Add(Key.D5, ConsoleKey.D5);
            KeyMap.Add(Key.D6, ConsoleKey.D6);
            KeyMap.Add(Key.D7, ConsoleKey.D7);
            KeyMap.Add(Key.D8, ConsoleKey.D8);
            KeyMap.Add(Key.D9, ConsoleKey.D9);
            KeyMap.Add(Key.A, ConsoleKey.A);
            KeyMap.Add(Key.B, ConsoleKey.B);
            KeyMap.Add(Key.C, ConsoleKey.C);
            KeyMap.Add(Key.D, ConsoleKey.D);
            KeyMap.Add(Key.E, ConsoleKey.E);
            KeyMap.Add(Key.F, ConsoleKey.F);
            KeyMap.Add(Key.G, ConsoleKey.G);
            KeyMap.Add(Key.H, ConsoleKey.H);
            KeyMap.Add(Key.I, ConsoleKey.I);
            KeyMap.Add(Key.J, ConsoleKey.J);
            KeyMap.Add(Key.K, ConsoleKey.K);
            KeyMap.Add(Key.L, ConsoleKey.L);
            KeyMap.Add(Key.M, ConsoleKey.M);
            KeyMap.Add(Key.N, ConsoleKey.N);
            KeyMap.Add(Key.O, ConsoleKey.O);
            KeyMap.Add(Key.P, ConsoleKey.P);
            KeyMap.Add(Key.Q, ConsoleKey.Q);
            KeyMap.Add(Key.R, ConsoleKey.R);
            KeyMap.Add(Key.S, ConsoleKey.S);
            KeyMap.Add(Key.T, ConsoleKey.T);
            KeyMap.Add(Key.U, ConsoleKey.U);
            KeyMap.Add(Key.V, ConsoleKey.V);
            KeyMap.Add(Key.W, ConsoleKey.W);
            KeyMap.Add(Key.X, ConsoleKey.X);
            KeyMap.Add(Key.Y, ConsoleKey.Y);
            KeyMap.Add(Key.Z, ConsoleKey.Z);
            KeyMap.Add(Key.LWin, ConsoleKey.LeftWindows);
            KeyMap.Add(Key.RWin, ConsoleKey.RightWindows);
            KeyMap.Add(Key.Apps, ConsoleKey.Applications);
            KeyMap.Add(Key.Sleep, ConsoleKey.Sleep);
            KeyMap.Add(Key.NumPad0, ConsoleKey.NumPad0);
            KeyMap.Add(Key.NumPad1, ConsoleKey.NumPad1);
            KeyMap.Add(Key.NumPad2, ConsoleKey.NumPad2);
            KeyMap.Add(Key.NumPad3, ConsoleKey.NumPad3);
            KeyMap.Add(Key.NumPad4, ConsoleKey.NumPad4);
            KeyMap.Add(Key.NumPad5, ConsoleKey.NumPad5);
            KeyMap.Add(Key.NumPad6, ConsoleKey.NumPad6);
            KeyMap.Add(Key.NumPad7, ConsoleKey.NumPad7);
            KeyMap.Add(Key.NumPad8, ConsoleKey.NumPad8);
            KeyMap.Add(Key.NumPad9, ConsoleKey.NumPad9);
            KeyMap.Add(Key.Multiply, ConsoleKey.Multiply);
            KeyMap.Add(Key.Add, ConsoleKey.Add);
            KeyMap.Add(Key.Separator, ConsoleKey.Separator);
            KeyMap.Add(Key.Subtract, ConsoleKey.Subtract);
            KeyMap.Add(Key.Decimal, ConsoleKey.Decimal);
            KeyMap.Add(Key.Divide, ConsoleKey.Divide);
            KeyMap.Add(Key.F1, ConsoleKey.F1);
            KeyMap.Add(Key.F2, ConsoleKey.F2);
            KeyMap.Add(Key.F3, ConsoleKey.F3);
            KeyMap.Add(Key.F4, ConsoleKey.F4);
            KeyMap.Add(Key.F5, ConsoleKey.F5);
            KeyMap.Add(Key.F6, ConsoleKey.F6);
            KeyMap.Add(Key.F7, ConsoleKey.F7);
            KeyMap.Add(Key.F8, ConsoleKey.F8);
            KeyMap.Add(Key.F9, ConsoleKey.F9);
            KeyMap.Add(Key.F10, ConsoleKey.F10);
            KeyMap.Add(Key.F11, ConsoleKey.F11);
            KeyMap.Add(Key.F12, ConsoleKey.F12);
            KeyMap.Add(Key.F13, ConsoleKey.F13);
            KeyMap.Add(Key.F14, ConsoleKey.F14);
            KeyMap.Add(Key.F15, ConsoleKey.F15);
            KeyMap.Add(Key.F16, ConsoleKey.F16);
            KeyMap.Add(Key.F17, ConsoleKey.F17);
            KeyMap.Add(Key.F18, ConsoleKey.F18);
            KeyMap.Add(Key.F19, ConsoleKey.F19);
            KeyMap.Add(Key.F20, ConsoleKey.F20);
            KeyMap.Add(Key.F21, ConsoleKey.F21);
            KeyMap.Add(Key.F22, ConsoleKey.F22);
            KeyMap.Add(Key.F23, ConsoleKey.F23);
            KeyMap.Add(Key.F24, ConsoleKey.F24);
            KeyMap.Add(Key.BrowserBack, ConsoleKey.BrowserBack);
            KeyMap.Add(Key.BrowserForward, ConsoleKey.BrowserForward);
            KeyMap.Add(Key.BrowserRefresh, ConsoleKey.BrowserRefresh);
            KeyMap.Add(Key.BrowserStop, ConsoleKey.BrowserStop);
            KeyMap.Add(Key.BrowserSearch, ConsoleKey.BrowserSearch);
            KeyMap.Add(Key.BrowserFavorites, ConsoleKey.BrowserFavorites);
            KeyMap.Add(Key.BrowserHome, ConsoleKey.BrowserHome);
            KeyMap.Add(Key.VolumeMute, ConsoleKey.VolumeMute);
            KeyMap.Add(Key.VolumeDown, ConsoleKey.VolumeDown);
            KeyMap.Add(Key.VolumeUp, ConsoleKey.VolumeUp);
            KeyMap.Add(Key.MediaNextTrack, ConsoleKey.MediaNext);
            KeyMap.Add(Key.MediaPreviousTrack, ConsoleKey.MediaPrevious);
            KeyMap.Add(Key.MediaStop, ConsoleKey.MediaStop);
            KeyMap.Add(Key.MediaPlayPause, ConsoleKey.MediaPlay);
            KeyMap.Add(Key.LaunchMail, ConsoleKey.LaunchMail);
            KeyMap.Add(Key.SelectMedia, ConsoleKey.LaunchMediaSelect);
            KeyMap.Add(Key.LaunchApplication1, ConsoleKey.LaunchApp1);
            KeyMap.Add(Key.LaunchApplication2, ConsoleKey.LaunchApp2);
            KeyMap.Add(Key.Oem1, ConsoleKey.Oem1);
            KeyMap.Add(Key.OemPlus, ConsoleKey.OemPlus);
            KeyMap.Add(Key.OemComma, ConsoleKey.OemComma);
            KeyMap.Add(Key.OemMinus, ConsoleKey.OemMinus);
            KeyMap.Add(Key.OemPeriod, ConsoleKey.OemPeriod);
            KeyMap.Add(Key.Oem2, ConsoleKey.Oem2);
            KeyMap.Add(Key.Oem3, ConsoleKey.Oem3);
            KeyMap.Add(Key.Oem4, ConsoleKey.Oem4);
            KeyMap.Add(Key.Oem5, ConsoleKey.Oem5);
            KeyMap.Add(Key.Oem6, ConsoleKey.Oem6);
            KeyMap.Add(Key.Oem7, ConsoleKey.Oem7);
            KeyMap.Add(Key.Oem8, ConsoleKey.Oem8);
            KeyMap.Add(Key.Oem102, ConsoleKey.Oem102);
            KeyMap.Add(Key.ImeProcessed, ConsoleKey.Process);
            KeyMap.Add(Key.Attn, ConsoleKey.Attention);
            KeyMap.Add(Key.CrSel, ConsoleKey.CrSel);
            KeyMap.Add(Key.ExSel, ConsoleKey.ExSel);
            KeyMap.Add(Key.EraseEof, ConsoleKey.EraseEndOfFile);
            KeyMap.Add(Key.Play, ConsoleKey.Play);
            KeyMap.Add(Key.Zoom, ConsoleKey.Zoom);
            KeyMap.Add(Key.NoName, ConsoleKey.NoName);
            KeyMap.Add(Key.Pa1, ConsoleKey.Pa1);
            KeyMap.Add(Key.OemClear, ConsoleKey.OemClear);
        }

        /// <summary>
        /// Runs on the bubbling KeyUp event rather than a preview event. Apps is also in the key
        /// map, so pressing the context menu key goes through the key-down path too. Its release
        /// then calls MainMenu here whether or not the key-down was handled.
        /// </summary>
        private static void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Hack for context menu key
            if (e.Key == Key.Apps)
            {
                WelreLio._xxxx__x_xxx_x_x_x___x__.MainMenu._xx___xx___x_xxxx_xx_x_();
            }
        }

        private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports Key.System and puts the actual key in SystemKey. For
            // example, Alt+F4 arrives as Key.System with SystemKey F4, and F4 is the key that gets
            // mapped.
            var windowsKey = (e.Key == Key.System) ? e.SystemKey : e.Key;

            // Unmapped keys leave the event untouched, so WPF routes it as usual.
            if (!KeyMap.ContainsKey(windowsKey))
            {
                return;
            }

            var consoleKey = KeyMap[windowsKey];
            // SingleOrDefault returns null when no KeyboardKey carries this ConsoleKey and throws
            // InvalidOperationException if more than one does.
            var keyboardKey = KeyboardKey.AllKeys.SingleOrDefault(candidate => candidate.ConsoleKey == consoleKey);

            if (keyboardKey == null)
            {
                return;
            }

            // This check comes first: when it returns true, the key is consumed without reading
            // modifiers or asking MainMenu.
            if (WelreLio._xxxx__x_xxx_x_x_x___x__._xxx____xxx_______xxxxx_._xx___xx__xxxx_x_x__x(keyboardKey))
            {
                // Marking the preview event handled also stops the matching KeyDown handlers that
                // were not registered for handled events.
                e.Handled = true;
                return;
            }

            KeyboardKeyModifiers modifiers = GetModifiers();

            // e.IsRepeat is true for auto-repeated presses of a held key and false for a fresh
            // press. A false result from this call leaves the event to keep routing.
            if ( WelreLio._xxxx__x_xxx_x_x_x___x__.MainMenu.___x_xxx__xxxx_xxx_x___(keyboardKey, modifiers, e.IsRepeat))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Reads Keyboard.Modifiers at the moment of the call, not from the event arguments, and
        /// copies Control, Shift and Alt into Xwt flags; the Windows modifier is not carried over.
        /// Holding Ctrl and Shift gives Control | Shift, and holding none gives None.
        /// </summary>
        private static KeyboardKeyModifiers GetModifiers()
        {
            var modifiers = KeyboardKeyModifiers.None;

            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                modifiers |= KeyboardKeyModifiers.Control;
            }

            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                modifiers |= KeyboardKeyModifiers.Shift;
            }

            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Alt))
            {
                modifiers |= KeyboardKeyModifiers.Alt;
            }

            return modifiers;
        }
    }
}
