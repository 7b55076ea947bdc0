// Gap of MenuChoice.cs (a menu's entry): the shortcut text of a command's key binding; declared nowhere (its kinds,
// MenuItemType, stand in RootGaps.cs).
using System.Collections.Generic;
using Xwt;

namespace WelreLio
{
    public static class KeyBindingFormatter
    {
        /// <summary>The binding as the menu definitions write it ("Cmd+Shift+K": MenuBuilder.ParseKeyboardBinding reads it back).</summary>
        public static string Format(CommandedKeyBinding binding)
        {
            var parts = new List<string>();
            if (binding.Modifiers.HasFlag(KeyboardKeyModifiers.Command)) parts.Add("Cmd");
            if (binding.Modifiers.HasFlag(KeyboardKeyModifiers.Control)) parts.Add("Ctrl");
            if (binding.Modifiers.HasFlag(KeyboardKeyModifiers.Alt)) parts.Add("Alt");
            if (binding.Modifiers.HasFlag(KeyboardKeyModifiers.Shift)) parts.Add("Shift");
            parts.Add(binding.Key?.ConfigurationString);
            return string.Join("+", parts);
        }
    }
}
