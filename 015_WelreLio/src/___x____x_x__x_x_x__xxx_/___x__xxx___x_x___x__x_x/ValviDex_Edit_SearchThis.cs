/*
 * Defines five command classes, each tagged with a command name ("Edit.SearchThis",
 * "Edit.SelectAll", "Notes.ToggleNotesLayout", "Edit.TogglePasteDefault", "Edit.Undo") and derived
 * from the same base. Every class overrides the boolean method __x__x_x_____x____x_xxx_ and,
 * except for one class, the void method _x__xxx___xxx_xx_xxx_x_, which holds the command's action.
 * Several classes also build display strings by passing keys produced by a private Decode helper
 * to GetText. Three classes each carry their own identical copy of Decode. The classes share state
 * only through the inherited fields and the static settings object.
 */
using Ixlerio;
using System;
using System.Linq;
using GUID = System.Guid;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    #pragma warning disable
    [__xx_____xx____x__xx__xx("Edit.SearchThis")]
    public class _xxx_xx_x_x_xxxxxx__xx_ : _xxxxxxx_x__xxxx___xx
    {
        public  override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ ____x_xxx_x______xxxx___)
        {
            // The && chain runs left to right and stops at the first false, so
            // _x__xxxx_x_x__x_x_xx___x is checked for null before its members are read, and the
            // selection is fetched last. The check passes only if the selection holds at least one
            // non-space character.
            if (__x_x_x___x_xx___x_xx && _x__xxxx_x_x__x_x_xx___x != null && _x__xxxx_x_x__x_x_xx___x._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ && !____xxx__x_x_______xxx_x.__x_x_xx__xx_x__xxxx__x && !string.IsNullOrWhiteSpace(____xxx__x_x_______xxx_x.__xx_xxx__xx___xx_xx_x._xxxxx_x______xxx___x_x_(____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx, false)))
                return true;
            return false;
        }
        
        /// <summary>
        /// Picks one of two localized strings: a fixed one with count 1 when there is nothing
        /// usable to show, or a formatted one whose single argument is the selection.
        /// </summary>
        public  override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ __xxxx_xx_xx___x____xxx_)
        {
            string selectedText = ____xxx__x_x_______xxx_x.__xx_xxx__xx___xx_xx_x._xxxxx_x______xxx___x_x_(____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx, false);
            // Trimming here shapes the inserted argument: a selection of "  foo " is shown as
            // "foo".
            selectedText = selectedText.Trim();
            if (string.IsNullOrWhiteSpace(selectedText) || ____xxx__x_x_______xxx_x.__x_x_xx__xx_x__xxxx__x)
            {
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "ß\n [9ò\u0017¦\u009BeûÒ"), 1, false);
            }
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "ü\"0¡\u0086Í\u009F¡u£Vô+"), new string[]{selectedText});
        }

        /// <summary>
        /// Sums the first four key chars into a 16-bit seed, then XORs each char at position i with
        /// (seed + i*7) % 255. For a seed of 300, position 0 uses 300 % 255 = 45 and position 1
        /// uses 307 % 255 = 52. The key needs at least four chars, and an empty input returns an
        /// empty string. Because XOR is its own inverse, running the result through the same key
        /// gives back the input.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[ i ] = (char)(chars[ i ] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
        
        public  override string __x__x____xx_xxxx_xxx_x(_xx___xxxx_xx_x___x____ __xxxxx_x__x_xx_xx_xx)
        {
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", ""), 1, false);
        }
        
        /// <summary>
        /// Fetches and trims the selection the same way as the text method, then sets focus on the
        /// target before writing the text into its property.
        /// </summary>
        protected  override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xxxx_x___xx___x_xx____)
        {
            string selectedText = ____xxx__x_x_______xxx_x.__xx_xxx__xx___xx_xx_x._xxxxx_x______xxx___x_x_(____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx, false);
            selectedText = selectedText.Trim();
            _xxx__xx__x_x____xx_____._xx_x____x_x_x_____xx.SetFocus();
            _xxx__xx__x_x____xx_____._xx_x____x_x_x_____xx.__x_x_____xx__xx_xx_xxx_ = selectedText;
        }
        
        /// <summary>
        /// Appends a decoded suffix to whatever the base class returns for this property.
        /// </summary>
        public  override string _x_xxxx_xxx____x___x_xx_ { get {
            return base._x_xxxx_xxx____x___x_xx_ + Decode("zV()=5\u0005", "\u007F3ç\u009D®ÁÆ»>"); } }
    }
    
    [__xx_____xx____x__xx__xx("Edit.SelectAll")]
    public class _x_x____x__xxx___x____xx : _xxxxxxx_x__xxxx___xx
    {
        /// <summary>
        /// This command's check always passes.
        /// </summary>
        public  override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ ____x_xxx_x______xxxx___)
        {
            return true;
        }
        
        protected  override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xxxx_x___xx___x_xx____)
        {
            __x_x_x__x__xxx_xxxx__x editor = _xxx__xx__x_x____xx_____;
            // Because && stops early, the editor's method runs only when the editor exists and its
            // flag is set. If that method returns true, the command ends there; in every other
            // case it falls through to the platform call.
            if (editor != null && editor.____x__x_xx_xx_xxx_x_x_x && editor._xxx_xxxxx___xx_____x_x_.__x__xx__xxx_x__x_x_x__())
                return;
            _xxxxx_____x_xxxx___x.Platform.__x___xxxx____x____xxx__();
        }
    }
    
    [__xx_____xx____x__xx__xx("Notes.ToggleNotesLayout")]
    public class _xx_x_xxxx___xx____x__xx : _xxxxxxx_x__xxxx___xx
    {
        public  override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ ____x_xxx_x______xxxx___)
        {
            return _xxx__xx__x_x____xx_____ != null;
        }
        
        protected  override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xxxx_x___xx___x_xx____)
        {
            // Flips the setting between enum values 0 and 3: 0 becomes 3, and any other value, 3
            // included, becomes 0.
            _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x__x___x_x_xx_____xx_x = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x__x___x_x_xx_____xx_x == (Ixlerio._x_xxxx_xxx_xx_______x)0 ? (Ixlerio._x_xxxx_xxx_xx_______x)3 : (Ixlerio._x_xxxx_xxx_xx_______x)0;
            // After the value has changed, each view returned for GUID.Empty gets its
            // refresh-style method called.
            foreach (__x_x_x__x__xxx_xxxx__x view in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(GUID.Empty))
            {
                view.__x_x___xx_x_xxxx__xx_xx();
            }
        }
    }
    
    [__xx_____xx____x__xx__xx("Edit.TogglePasteDefault")]
    public class __x_x__xx____xxx____x_xx : _xxxxxxx_x__xxxx___xx
    {
        public  override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ __xx_xx__x_x_x_x_xx_xxxx)
        {
            // Returns false when there is no target, so the property is never read on null.
            if (_xxx__xx__x_x____xx_____ == null)
                return false;
            return _xxx__xx__x_x____xx_____.____x__x_xx_xx_xxx_x_x_x;
        }

        public  override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ ____x_xxx_x______xxxx___)
        {
            // Passes only when the check above and the inherited flag ___x_xx_xxxxxx_xx___xx__ are
            // both true.
            return ___x__x_xxx_x_x_xx_x_(____x_xxx_x______xxxx___) && ___x_xx_xxxxxx_xx___xx__;
        }
        
        public  override string _x_xxxx_xxx____x___x_xx_ { get {
            return Decode("", "ß\u00A0\u0005áa"); } }

        public  override string _x___xxxx_xxxx_x__xx_x_ { get {
            // Chooses between two decoded strings based on the current value of the setting.
            if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.___x_x_x_x_xx_xxxxxx__x_)
                return Decode("", "\u001BòF\u0087<5.Vd\u008E");
            return Decode("", "¿ì¦\u0082Åñ\u0081þS÷"); } }
        
        protected  override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xxxx_x___xx___x_xx____)
        {
            // The setting is negated first, so the branch below tests the new value. Each branch
            // posts a different message built with type 3 and mode 0.
            _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.___x_x_x_x_xx_xxxxxx__x_ = !_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.___x_x_x_x_xx_xxxxxx__x_;
            if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.___x_x_x_x_xx_xxxxxx__x_)
                _x_xx____xxx__xx___x__xx.__x_x__x_x_xxx_x_x_xx_x_._x__x__x___x_x___x_xx_x._xxx______xxx_____xxxxx_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx_xxxxx_____x__x_xx_xx(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("³c~gzEL\u001ErZ,8}\n\0\u001B\u001B\u0013*íÿúöÕÓèÚÎ®«¥¬¶\u0088\u008A°\u009Eekdtk", "AÙäþE{ï"), 0, false), (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x)3, (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_)0));
            else
                _x_xx____xxx__xx___x__xx.__x_x__x_x_xxx_x_x_xx_x_._x__x__x___x_x___x_xx_x._xxx______xxx_____xxxxx_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx_xxxxx_____x__x_xx_xx(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ÒÃÞÇÚ¥¬þ\u0092º\u008C\u0098ÝªczdrILX[|.:\"7)\u0010\u0002\u001C\u001EÄâèôéÏÞ", "ÖC\u0086þ'\u0004Þ1¶í"), 0, false), (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x)3, (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_)0));
        }

        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[ i ] = (char)(chars[ i ] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
    
    [__xx_____xx____x__xx__xx("Edit.Undo")]
    public class _xxxxx_xx_x_x__xx__x__x_ : _xxxxxxx_x__xxxx___xx
    {
        /// <summary>
        /// When the flag is set and _x__xxxx_x_x__x_x_xx___x has focus, the text comes from a
        /// decoded prefix plus the suffix field, with an empty argument. Otherwise the argument is
        /// the text field of the list's last entry.
        /// </summary>
        public  override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ __xxxx_xx_xx___x____xxx_)
        {
            if (__x_x_x___x_xx___x_xx && _x__xxxx_x_x__x_x_xx___x.HasFocus)
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("WtODQYZk", "Qßqq¯¾Àº") + ___x_x_______x_xxx_xxxxx, new string[]{""});
            string detailText = "";
            if (_xx________xx_xx_xx_xxxx)
            {
                // On an empty list LastOrDefault returns null. The null check below then leaves
                // detailText as "".
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_._x_x_xx_xx__xxxx__x_x__x lastEntry = _x_xx____xxx__xx___x__xx._x___xx_x__xx____x___xx_().__xxxx_xxxx__xxxx_xx_xxx.LastOrDefault();
                if (lastEntry != null)
                    detailText = lastEntry.___xx_xx_xxxxxxx______xx;
            }
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "") + ___x_x_______x_xxx_xxxxx, new string[]{detailText});
        }

        public  override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ ____x_xxx_x______xxxx___)
        {
            // When the editor's flag is set, the editor's own property decides. Otherwise the
            // check needs _xx________xx_xx_xx_xxxx and at least one list entry.
            if (__x_x_x___x_xx___x_xx && _xxx__xx__x_x____xx_____.____x__x_xx_xx_xxx_x_x_x)
                return _xxx__xx__x_x____xx_____._xxx_xxxxx___xx_____x_x_._x_x____xxx_____xx___x;
            return _xx________xx_xx_xx_xxxx && _x_xx____xxx__xx___x__xx._x___xx_x__xx____x___xx_().__xxxx_xxxx__xxxx_xx_xxx.Count > 0;
        }
        
        protected  override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xxxx_x___xx___x_xx____)
        {
            if (__x_x_x___x_xx___x_xx && _xxx__xx__x_x____xx_____.____x__x_xx_xx_xxx_x_x_x)
            {
                // The editor handles this path itself, and the return skips the list-based path
                // below.
                _xxx__xx__x_x____xx_____._xxx_xxxxx___xx_____x_x_._xx_x_xxxx_x_xxxxxxx();
                return;
            }
            // The last entry's text is read before the call with -1, so it reflects the list as it
            // stood before that call.
            string detailText = _x_xx____xxx__xx___x__xx._x___xx_x__xx____x___xx_().__xxxx_xxxx__xxxx_xx_xxx.LastOrDefault().___xx_xx_xxxxxxx______xx;
            _x_xx____xxx__xx___x__xx.__x_x_x_x_____x___xx__xx(-1);
            // Builds a message from the formatted text, two values taken from the same object,
            // type 3 and mode 0, then passes it on.
            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "«n\u00ADúßÏ6\u0008§Õ") + ___x_x_______x_xxx_xxxxx, new string[]{detailText}), _x_xx____xxx__xx___x__xx.____x_xxxx_____xxx_xxxx_, _x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_, (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x)3, (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_)0);
            _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(message);
        }

        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[ i ] = (char)(chars[ i ] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
        
        /// <summary>
        /// This property always returns false for this command.
        /// </summary>
        public  override bool _________xxxx__xx_xxx { get {
            return false; } }
    }
    #pragma warning restore
}
