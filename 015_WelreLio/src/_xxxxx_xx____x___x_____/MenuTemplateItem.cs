/*
 * Holds one menu entry as plain data: its kind, command, condition, children and text fields. From
 * these it derives the title and shortcut label shown to the user. GetTitle chooses its text
 * source by Kind and cuts long results to 40 characters. ShortcutText formats the first shortcut
 * of the matching type found on the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio._xxxxxx__x_xxxxx__xxx__;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class MenuTemplateItem 
    { 
        public MenuEntryKind Kind { get; set; } 
        public WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x Command { get; set; } 
        public _x_____x_x__x_xx_xx_ Condition { get; set; } 
        public List<MenuTemplateItem> Children { get; set; } 

        public string GetTitle(_xx_xx___x_xxxxx_xx__x__ context)
        { 
            string title = string.Empty;

            if (Kind == MenuEntryKind.___xx_x___xxxx____x_xx) 
            { 
                title = Command._xx___x_x_xxx_x_______xx(context); 
            } 
            else if (Kind == MenuEntryKind._x_xxx____x_____xx__x) 
            { 
                // The title is looked up by a decoded prefix joined with Argument. A null Argument
                // simply adds nothing to the key.
                title = _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText
                    (Decrypt("Íâàà²", "\u008D¼oÆw,1") + Argument, 0, false); 
            } 
            else 
            { 
                title = ""; 
            } 

            // A title over 40 characters is cut to 40 and trimmed, then given one of two decoded
            // suffixes. The suffix depends on whether Name contains a decoded character.
            if (title.Length > 40) 
            { 
                if (Name != null && Name.Contains(Decrypt("Ñ", "\u0080"))) 
                { 
                    return title.Substring(0, 40).Trim() + Decrypt("}tOJ", "P°Tý\u009E<N"); 
                } 
                return title.Substring(0, 40).Trim() + Decrypt("«¢½", "rðq°³\u0081±"); 
            } 

            return title; 
        } 

        public string ShortcutText 
        { 
            get 
            { 
                if (Command == null || Command._xx_x_xx_xxxx____xxx___x == null) 
                { 
                    return ""; 
                } 

                // Only the first entry of that type is used. If there is none, the label is empty.
                var shortcut = Command._xx_x_xx_xxxx____xxx___x.OfType<_x__xx_x_xx_xx__x_xx___x>().FirstOrDefault(); 

                if (shortcut == null) 
                { 
                    return ""; 
                } 

                return _x___xx_xxxx__xx_xxxxxx_.__x_x_x_xx_xx_xxxxx____(shortcut); 
            } 
        } 

        public string Name { get; set; } 
        public string Argument { get; set; } 
        public string Tag { get; set; } 
        public string Tooltip { get; set; } 

        private static string Decrypt(string encoded, string 
 keyText) 
        { 
            // The key is the sum of the first four characters of keyText, so keyText needs at
            // least four characters.
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]); 
            char[] chars = encoded.ToCharArray(); 

            for (int i = 0; i < chars.Length; i++) 
            { 
                // Modulo binds tighter than XOR, so each character is XORed with (key + 7*i) %
                // 255. For example, index 2 uses (key + 14) % 255. XOR undoes itself, so running
                // the result through the same key restores the input.
                chars[i] = (char)(chars[
 i] ^ (key + i * 7) % 255); 
            } 

            return new string(chars); 
        } 
    } 
}
