/*
 * Dialog that collects a name and a password in two text entries laid out in a table, and exposes
 * them through the UserName and Password properties. The constructor builds the layout and then
 * subscribes to the password entry's Changed event, so the inherited __xxxx___x__xxx_x___xx
 * member's Sensitive flag is recomputed after each edit. DecodeString turns the obscured string
 * arguments into lookup keys before they are passed to GetText.
 */
using WelreLio;

namespace WelreLio.___xxxxx___x____x_______
{
    public class NamePasswordDialog : _xxx__x___xxx____xxx__x_
    {
        // Hold the nameentry widget
        private Xwt.TextEntry nameEntry;

        // Hold the passwordentry widget
        private Xwt.TextEntry passwordEntry;

        // Access the name using this property
        public string UserName
        {
            get
            {
                return this.nameEntry.Text;
            }
            set
            {
                this.nameEntry.Text = value;
            }
        }

        // Access the password using this property
        public string Password
        {
            get
            {
                return this.passwordEntry.Text;
            }
            set
            {
                this.passwordEntry.Text = value;
                // Recomputes sensitivity directly, so a value assigned in code updates the state
                // just as typing does.
                this.UpdateConfirmButton();
            }
        }

        public NamePasswordDialog()
            : base()
        {
            // Must run before the subscription below, because passwordEntry stays null until
            // BuildLayout creates it.
            this.BuildLayout();
            this.passwordEntry.Changed += (object sender, System.EventArgs e) =>
            {
                this.UpdateConfirmButton();
            };
        }

        private void UpdateConfirmButton()
        {
            // Sensitive is true only when the check on the password text succeeds and one of the
            // two prefix tests also holds.
            this.__xxxx___x__xxx_x___xx.Sensitive = WelreLio.__xxxxxx_x_x___x_xx___x._x_x_xx__xxxx___xx__xx__.__xxx_x__xx_xx______x(this.passwordEntry.Text, false) && (this.passwordEntry.Text.StartsWith(DecodeString("\u00AD¸§ªÛÇÀ", "&ìGkUõÀ2\u009EBµ%^\u0091&")) || this.passwordEntry.Text.StartsWith(""));
        }

        private void BuildLayout()
        {
            this.Title = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText("", 0, false);
            this.Width = 350d;
            this.____x_x_x__x_xx(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("³\u008Dtsa{2pKG]", "LemÒ¸\\5\u0099NEÄ\""), 0, false), new string[]
            {
            WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("\u0003=;\"2\nE1\u0018îäëù", "%\u0018ÀCèxb"), 0, false)
            });
            this.nameEntry = new __x__x_x___x_xx_xxxx___x()
            {
                WidthRequest = 300d
            }
            ;
            this.passwordEntry = new __x__x_x___x_xx_xxxx___x()
            {
                WidthRequest = 300d
            }
            ;
            // Labels sit in column 0 and entries in column 1, on rows 0 and 2, so row 1 stays
            // empty between them.
            Xwt.Table table_ = new Xwt.Table();
            table_.Add(new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("ÀâóõÏÀ\u0080øÝ\u00AD«¶½\u009A\u0088\u0089\u0084\u0094jdek1hLY^", "\u000B\u0015c\u0001vð·"), 0, false) + "\uff35"), 0, 0);
            table_.Add(this.nameEntry, 1, 0);
            table_.Add(new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("ÇãðôðÁ\u0083ùÚ¬¨·²\u009B\u008B\u0088\u0083\u0095kgdd0dHWH$;<", "ä'$S\u0008ï"), 0, false) + "\u24c3"), 0, 2);
            table_.Add(this.passwordEntry, 1, 2);
            this.Content = table_;
        }

        /// <summary>
        /// The key needs at least four characters, or key[3] throws IndexOutOfRangeException.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The sum wraps to 16 bits; key "ABCD" gives 65+66+67+68 = 266.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Because % binds tighter than ^, seed 266 XORs the first character with 266 % 255
                // = 11 and the second with 273 % 255 = 18. Running the method again with the same
                // key restores the input.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
