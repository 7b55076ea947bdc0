/*
 * A dialog with two labelled text entries laid out in a two-column table, whose primary button is
 * enabled only while the second entry holds text that passes UrlHelper.IsUrl and starts with one
 * of two prefixes. The two string properties read and write the entries' text, and setting the
 * second one re-runs the button check. The constructor must build the layout before it subscribes
 * to the second entry's Changed event, because the entries are created there.
 */
namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class _____x_x_______xxxxxx : WelreLio._xx_x_xx___xxxx_xxxxxx_x.___xx_____xx_xx____x__
    {
        private Xwt.TextEntry _firstEntry;

        private Xwt.TextEntry _secondEntry;

        public string _x___xx_x_____xxxx___xx
        {
            get
            {
                return _firstEntry.Text;
            }
            set
            {
                _firstEntry.Text = value;
            }
        }


        /// <summary>
        /// The setter calls UpdateState itself, so the button state follows values assigned in
        /// code.
        /// </summary>
        public string _x_xx_____xx__x_xxxx_x_
        {
            get
            {
                return _secondEntry.Text;
            }
            set
            {
                _secondEntry.Text = value;
                UpdateState();
            }
        }


        public _____x_x_______xxxxxx()
        {
            // BuildLayout runs first because it creates _secondEntry; subscribing before it would
            // hit a null field.
            BuildLayout();
            _secondEntry.Changed += (sender, e) =>
            {
                UpdateState();
                return;
            };
        }

        /// <summary>
        /// IsUrl is checked first, and &amp;&amp; skips the prefix tests when it fails.
        /// </summary>
        private void UpdateState()
        {
            ((Xwt.Widget)this.primaryButton).Sensitive = global::WelreLio.Utilities.UrlHelper.IsUrl(_secondEntry.Text) && (_secondEntry.Text.StartsWith(DecodeString("-8'*[G@", "zõ\u0092Boî×\u009F}\u00109ø¨")) || _secondEntry.Text.StartsWith(DecodeString("+>%(,\\B[", "\u0010:úýd")));
        }

        private void BuildLayout()
        {
            base.Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0086\u00A0±»±\u0082Â¾\u009Blhwr[KHCU(&;%s!\u0005\u0016\tïîàáÌÑÅÁÝÍ²¤±¨", ""), 0, false);
            base.Width = 350d;
            ___x____x___x_x_xxx_____(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "/\u001Bé\tF\u008D)"), 0, false), new string[] { WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ûµ³ºº²Í©\u0090\u0096cbb", ""), 0, false) });
            _firstEntry = new _x__xxx_x_xx_xx____xx_x() { WidthRequest = 300d };
            _secondEntry = new _x__xxx_x_xx_xx____xx_x() { WidthRequest = 300d };
            // Labels go in column 0 and entries in column 1, on rows 0 and 2, which leaves row 1
            // empty.
            Xwt.Table table = new Xwt.Table();
            table.Add(new ___xx__x_xx__xxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "t£å°`å\u001Cµ\u000C\u0080A«|"), 0, false) + DecodeString("@", "")), 0, 0, 1, 1, false, false);
            table.Add(_firstEntry, 1, 0, 1, 1, false, false);
            table.Add(new ___xx__x_xx__xxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "*`¥N\u001Bü\u0081Õe\r4j\u0003"), 0, false) + DecodeString("\u008A", "åÃ¸Nì")), 0, 2, 1, 1, false, false);
            table.Add(_secondEntry, 1, 2, 1, 1, false, false);
            Content = table;
        }


        /// <summary>
        /// Each char is XORed with (seed + 7i) % 255, since % binds tighter than ^. For example,
        /// seed 100 at i = 2 gives 114. Running it again with the same key restores the input.
        /// </summary>
        private static System.String DecodeString(System.String text, System.String key)
        {
            // The seed is the sum of the first four key chars, wrapped into a char.
            System.Char seed = (System.Char)(key[0] + key[1] + key[2] + key[3]);
            System.Char[] chars = text.ToCharArray();
            for (System.Int32 i = 0; i < chars.Length; i++)
                chars[i] = (System.Char)(chars[i] ^ (seed + i * 7) % 255);
            return new System.String(chars);
        }
    }
}
