/*
 * Translates WPF keys through Win32 user32 calls and classifies keys that produce no text.
 * GetCharFromKey turns a WPF Key into a virtual key, reads the whole keyboard state and the key's
 * scan code, and asks ToUnicode for the character under the current layout and modifiers.
 * IsNonPrintableKey checks a fixed set of modifier, lock, function and similar keys.
 */
using System;
using System.Windows.Input;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Ixlerio.WinCommon
{
    internal class KeyboardHelper {

        /// <summary>
        /// The values are the uMapType codes passed straight to MapVirtualKey; only
        /// VirtualKeyToScanCode is used here.
        /// </summary>
        public enum MapType : uint
        {
            VirtualKeyToScanCode = 0,
            ScanCodeToVirtualKey = 0x1,
            VirtualKeyToChar = 0x2,
            ScanCodeToVirtualKeyEx = 0x3
        }

        [DllImport("user32.dll", EntryPoint = "ToUnicode")]
        public static extern int ToUnicode(UInt32 wVirtKey, UInt32 wScanCode, byte[] lpKeyState,
            [Out, MarshalAs(UnmanagedType.LPWStr)]
            StringBuilder pwszBuff,
            Int32 cchBuff, UInt32 wFlags);

        // Get keyboard state.
        [DllImport("user32.dll", EntryPoint = "GetKeyboardState")]
        public static extern bool GetKeyboardState(byte[] lpKeyState);

        [DllImport("user32.dll", EntryPoint = "MapVirtualKey")]
        public static extern uint MapVirtualKey(uint uCode, MapType uMapType);

        /// <summary>
        /// Returns true for modifier, lock, function and other keys that type no character.
        /// </summary>
        public static bool IsNonPrintableKey(Key key)
        {
            // Built on the first call from NonPrintableKeys and reused afterwards; keys not in
            // that array, such as Enter, Back or the arrow keys, return false.
            if (nonPrintableKeySet == null)
            {
                nonPrintableKeySet = new HashSet<Key>();

                foreach (var bt in NonPrintableKeys)
                {
                    nonPrintableKeySet.Add(bt);
                }
            }

            return nonPrintableKeySet.Contains(key);
        }

        static Key[] NonPrintableKeys = {
            Key.System, Key.LeftAlt, Key.LeftCtrl, Key.LeftShift, Key.LWin, Key.RightAlt, Key.RightCtrl, Key.RightShift, Key.RWin, Key.Escape, Key.Capital, Key.Scroll,
            Key.Print, Key.Snapshot, Key.NumLock, Key.Pause, Key.Tab, Key.OemBackTab, Key.F1, Key.F2, Key.F3, Key.F4, Key.F5, Key.F6,
            Key.F7, Key.F8, Key.F9, Key.F10, Key.F11, Key.F12, Key.F13, Key.F14, Key.F15, Key.F16, Key.F17, Key.F18, Key.F19, Key.F20,
            Key.F21, Key.F22, Key.F23, Key.F24 };

        private static HashSet<Key> nonPrintableKeySet = null;

        public static char GetCharFromKey(Key key)
        {
            char ch = ' ';
            int virtualKey = KeyInterop.VirtualKeyFromKey(key);
            // GetKeyboardState fills 256 bytes, one per virtual-key code. That state carries Shift
            // and the lock keys, so ToUnicode yields 'A' rather than 'a' while Shift is down.
            byte[] keyboardState = new byte[256];
            GetKeyboardState(keyboardState);
            uint scanCode = MapVirtualKey((uint)virtualKey, MapType.VirtualKeyToScanCode);

            StringBuilder stringBuilder = new StringBuilder(2);
            int result = ToUnicode((uint)virtualKey, scanCode, keyboardState, stringBuilder, stringBuilder.Capacity, 0);
            // A result of 0 (no translation) or -1 (dead key) keeps the space default; 1 and any
            // larger count return only the first char of the two-char buffer.
            switch (result)
            {
                case 1:
                    ch = stringBuilder[0];
                    break;
                case -1:
                    break;
                case 0:
                    break;
                default:
                    ch = stringBuilder[0];
                    break;
            }

            return ch;

        }

        private static string XorString(string text, string key)
        {
            char seed = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
