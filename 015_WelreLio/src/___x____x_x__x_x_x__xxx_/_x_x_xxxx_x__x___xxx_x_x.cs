/*
 * Exposes the edited event id and the chosen reminder, and holds Decode, which every encoded
 * string literal in the class passes through.
 */
using System;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class _x_x_xxxx_x__x___xxx_x_x : RoundedPopupWindow, CancellableDialog
    {
        public Guid _x_xx_x_x____x_x_x_x_xx_ => eventId;
        /// <summary>
        /// Null when the reminder box is unchecked; otherwise the minutes at the combo's index in
        /// reminderMinuteOptions.
        /// </summary>
        public int? ____xxxxxxxx___x__xx__x_ => reminderCheck.State == CheckBoxState.On ? (int?)reminderMinuteOptions[reminderCombo.SelectedIndex] : null;
        private static string Decode(string text, string key)
        {
            // The seed is the char-typed sum of the key's first four characters. Each text
            // character is then XORed with (seed + 7 × its index) mod 255.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
