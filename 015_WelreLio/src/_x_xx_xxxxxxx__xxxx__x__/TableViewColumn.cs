/*
 * A table-view column bundles its kind, an optional condition, nested child columns and a
 * definition object. GetDisplayText turns an item into cell text according to Kind and cuts long
 * results to 40 characters plus a suffix chosen by Options. ColumnIdText draws an identifier from
 * the definition's first matching entry.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx__xx___xxxx_x___x____;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{

    public class TableViewColumn
    {

        public __xx____xx_____x__xx_ Kind
        {
            get;
            set;
        }

        public ___x_x_x_xx__________ Condition
        {
            get;
            set;
        }

        public List<TableViewColumn> Children
        {
            get;
            set;
        }

        public _xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_ Definition
        {
            get;
            set;
        }

        public string GetDisplayText(_xx_____x_xx_xxx____x_xx item)
        {
            string textNew = string.Empty;
            // Only two kinds yield text. One asks the definition for the item's text; the other
            // ignores the item and looks up text by a fixed prefix joined to Key. Every other kind
            // yields an empty string.
            switch (Kind)
            {
                case __xx____xx_____x__xx_.______xxx__x___x_x_xx_x__x__:
                    textNew = Definition._xx___xx_xxxxx________x_(item);
                    break;

                case __xx____xx_____x__xx_.___x____x__xxx_xx__x_x_:
                    textNew = _xxx_xxxx_x____xx_x____.GetText(DecodeString("{f0M}~5I%i", "1Bpvc\u0005") + Key, 0, false);
                    break;

                default:
                    textNew = "";
                    break;
            }

            // A 55-character result becomes its first 40 characters, trimmed, plus a suffix.
            // Options is matched as a substring, so the marker anywhere in it selects the other
            // suffix.
            if (textNew.Length > 40)
            {

                if (Options != null && Options.Contains(DecodeString("\u001C", "»\u00A0ñï\u000Cr¦\u000Eòus\u0082ý")))
                {
                    return textNew.Substring(0, 40).Trim() + DecodeString("7\u000E\t\u000C", "4KKEC\u0011l\b_{Et&\u000B\u0006\u000b\u0019g_1uO2\u001Fr\u001B\u0000\\udo\u0014p.is\u0007\u0002\u0003\u001D\u0004\u001E<b\rn%j|\a\u0081\a\u0010\u000F\u0013\u0012\u0019s~");
                }
                return textNew.Substring(0, 40).Trim() + DecodeString(">90", "xlk{everi|hZcXfe_a]");
            }
            return textNew;
        }

        public string ColumnIdText
        {
            get
            {
                if (Definition == null || Definition.__xx_x_xxxx__x__xxxx_xx == null)
                {
                    return "";
                }
                // Only the first entry of that type is used; without one, the result is an empty
                // string.
                ____x__xxx_x_x__x__xx___ colid = Definition.__xx_x_xxxx__x__xxxx_xx.OfType<____x__xxx_x_x__x__xx___>().FirstOrDefault();
                if (colid == null)
                {
                    return "";
                }
                return _xxxx___xx_xxxx_xx___x._x_xxx_xx_xx__x__x__(colid);
            }
        }

        public string Options
        {
            get;
            set;
        }

        public string Key
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        private static string DecodeString(string encoded, string key)
        {
            // The key needs at least four characters, because the first four are summed into the
            // starting value.
            char initialKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] encryptedText = encoded.ToCharArray();
            for (int i = 0; i < encryptedText.Length; i++)
            {
                // Each character is XORed with a step that grows by 7 per position, modulo 255.
                // With a start of 100, position 2 uses 114, and applying the same step again
                // restores the input.
                encryptedText[i] = (char)(encryptedText[i] ^ ((initialKey + (i * 7)) % 255));
            }
            return new string(encryptedText);
        }
    }
}
