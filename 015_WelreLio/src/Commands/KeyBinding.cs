/*
 * Holds a key and its modifier set as a pair of settable properties for IInputBinding; note the
 * constructor takes the modifiers first.
 */
using Xwt;

namespace WelreLio.Commands
{
    /// <summary>
    /// A binding for a key.
    /// </summary>
    public class KeyBinding : IInputBinding
    {
        public KeyboardKey Key { get; set; }
        public KeyboardKeyModifiers Modifiers { get; set; }

        public KeyBinding(KeyboardKeyModifiers modifiers, KeyboardKey key)
        {
            Key = key;
            Modifiers = modifiers;
        }

        public KeyBinding()
        {
        }
    }
}
