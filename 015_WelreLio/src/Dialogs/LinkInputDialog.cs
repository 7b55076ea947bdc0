/*
 * Builds a dialog with a name field and a URL field in a two-column table, exposing both through
 * LinkName and LinkUrl. The OK button stays enabled only while the URL passes UrlHelper.IsUrl and
 * starts with one of two prefixes. That check runs on every text change and whenever LinkUrl is
 * assigned. Captions come from Localizer.GetText on strings passed through a local Decode.
 */
using System;
using WelreLio.Shell;
using WelreLio.Utilities;
using Xwt;

namespace WelreLio.Dialogs
{
    public class LinkInputDialog : DialogBase
    {
        private Xwt.TextEntry _nameEntry;
        private Xwt.TextEntry _urlEntry;

        public string LinkName
        {
            get => _nameEntry.Text;
            set => _nameEntry.Text = value;
        }

        public string LinkUrl
        {
            get => _urlEntry.Text;
            // Re-evaluates the OK button directly after a programmatic assignment, instead of
            // relying only on the Changed event.
            set { _urlEntry.Text = value; UpdateOkButton(); }
        }

        public LinkInputDialog()
        {
            // BuildContent must run first because it creates _urlEntry, which the Changed
            // subscription needs. Swapping these lines would dereference null.
            BuildContent();
            _urlEntry.Changed += (sender, e) => { UpdateOkButton(); };
        }

#pragma warning disable
        /// <summary>
        /// Both tests must pass. A string that IsUrl accepts but that has neither prefix keeps OK
        /// disabled. StartsWith(string) here uses the current culture's comparison.
        /// </summary>
        private void UpdateOkButton() => OkButton.Sensitive =
            UrlHelper.IsUrl(_urlEntry.Text)
            && (_urlEntry.Text.StartsWith(Decode(
                "®¹\u00A0«ØÆß", "\u0086<Ó0f¸:÷"))
                || _urlEntry.Text.StartsWith(Decode(
                    "¹¬«\u0096\u009EÎÔ,", "5º\u0002ßåu&")));
#pragma warning restore

        private void BuildContent()
        {
            Title = 
                Localizer.GetText(Decode("", "ëÊ»ðý\u009Fb[\u001DQ"), 0, false);
            Width = 350;
            SetButtons(
                Localizer.GetText(Decode("", "6H\u0099¶Ä\u000B8ª¼ï+â¿R"), 0, false),
                Localizer.GetText(Decode("", ""), 0, false));

            _nameEntry = new DialogTextEntry {WidthRequest = 300};

            _urlEntry = new DialogTextEntry {WidthRequest = 300};

            // Labels go in column 0 and entries in column 1, with the name on row 0 and the URL on
            // row 2.
            var table = new Table();

            table.Add(new DialogLabel(
                Localizer.GetText(Decode("(\u001A\u001Bíçè¸ÐÅÅÓÞ¥\u0082\u00A0±¬\u008C\u0083\u009F\u008Cs)@tqF", "h ¦=g\u00A0Õû\u000B0Ì3"), 0, false) + Decode("6", "")
            ), 0, 0);

            table.Add(
                _nameEntry, 1, 0
            );
            
            table.Add(new DialogLabel(
                Localizer.GetText(Decode("\0\"35\u000F\0@8\u001DíëöýÚÈÉÄÔ«§¤¤ð¤\u0088\u0097\u0088gzc", "~³\u001BöP`~»\u008FàÊ\u0005"), 0, false) + Decode("v", "(c¬\u0014§*3~\u000E")
            ), 0, 2);

            table.Add(_urlEntry, 1, 2);

            Content = table;
        }

        /// <summary>
        /// Same transform as the error dialog's Decode. Keys under four characters return data
        /// unchanged. Otherwise each character is XORed with (sum of the first four key characters
        /// + 7 × index) % 255.
        /// </summary>
        private static string Decode(string data, string key)
        {
            if (key.Length < 4) return data;
            var a = (char)(key[0] + key[1] + key[2] + key[3]);
            var bs = data.ToCharArray();
            for (var by = 0; by < bs.Length; by++) bs[by] = (char)(bs[by] ^ ((a + by * 7) % 255));
            return new string(bs);
        }
    }
}
