/*
 * Builds a fixed-size dialog where the user activates a license either by choosing a file or by
 * typing or pasting text, and it copies an information string to the clipboard as soon as it is
 * built. Every input path ends in ApplyLicense, which parses the text into a license object,
 * validates four of its fields, stores them in the shared settings and closes the window on
 * success. Single-character edits are checked silently, while pastes, Enter and file loads show a
 * message when the check fails. Every visible string is passed through Decode and then through a
 * text lookup before it is shown.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class ActiveLicenseWindow : _xx_xx_xx_x__x_x___x_xxx {
        Xwt.TextEntry licenseEntry;
        string licenseFileText = "";
        /// <summary>
        /// Holds the entry text as it was after the last edit that grew it by at most one
        /// character, so the Changed handler can tell a paste from typing.
        /// </summary>
        string previousEntryText = "";
        public ActiveLicenseWindow ()
        {
            Width = 550;
            Height = 170;
            Padding = 30;
            Resizable = false;
            Title = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("", ""), 0, false);

            var mainBox = new Xwt.VBox ();
            Content = mainBox;

            var introLabel = new ______x_x_xxx______x__x (WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("\u0094¾¿\u0089\u0083\u0094ÔCjd~hDXVu'.#?3\u0001E'\tçõïñùöØÝÿÚ¨¨¦º\u0096\u008C\u0094", ""), 0, false)) {
                Wrap = Xwt.WrapMode.Word
            };
            var infoEntry = new __x_xxx__x__x_x__xxxxx_x ();
            infoEntry.Text = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__._xxxx__xx__x_x_x__x_x__ + Decode ("RY\"':8)[\u0004\u0014\u001FìîàðÝÀÞØÎÞ²¤»µ©\u008C\u0089Ê", "æ^S\u009Að\u0014Ô") +
                _x_xx__xx__x_xxx___x_xx_.___x__xxxx_xx_xx__xxxx__._x_x_x_x_xx_xx_xx__;

            var loadLabel = new ______x_x_xxx______x__x (WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("", "'\u009B\u00ADKI"), 0, false)) {
                MarginTop = 30
            };
            var loadButton = new _xxx___x__xx_xx_xxxxx_xx (WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("", "+\u001Bö¢ê"), 0, false));
            loadButton.Clicked += OnLoadFileClicked;

            var orLabel = new ______x_x_xxx______x__x (WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("", ""), 0, false)) {
                TextAlignment = Xwt.Alignment.Center
            };
            var pasteLabel = new ______x_x_xxx______x__x (WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("", "\u0080Gfk{¶~"), 0, false));
            licenseEntry = new __x_xxx__x__x_x__xxxxx_x ();
            licenseEntry.KeyPressed += (sender, e) => {
                if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter) {
                    ApplyLicense (licenseEntry.Text, true);
                }
            };

            licenseEntry.Changed += (sender, e) => {
                // A paste that takes the entry from 0 to 40 characters gives 40 - 0 = 40, which is
                // more than 1, so the text is applied and a failure is reported. Typing one
                // character or deleting gives 1 or less, so the text is checked silently and then
                // recorded.
                if (licenseEntry.Text.Length - previousEntryText.Length > 1) {
                    ApplyLicense (licenseEntry.Text, true);
                } else {
                    ApplyLicense (licenseEntry.Text, false);
                    previousEntryText = licenseEntry.Text;
                }
            };
                
            mainBox.PackStart (introLabel);
            mainBox.PackStart (infoEntry);
            mainBox.PackStart (loadLabel);
            // Passing true makes the button and the label below it expand to fill the spare
            // vertical space.
            mainBox.PackStart (loadButton, true);
            mainBox.PackStart (orLabel, true);

            var pasteBox = new Xwt.HBox ();
            pasteBox.PackStart (pasteLabel);
            pasteBox.PackStart (licenseEntry, true);
            mainBox.PackStart (pasteBox);


            // Runs at construction, so the information text is already on the clipboard before the
            // user does anything.
            Xwt.Clipboard.SetText (infoEntry.Text);
        }


        void ApplyLicense(string licenseText, bool showError)
        {
            // Starts as null so that text the parser does not fill in fails the null check below.
            WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx_x___xxx__xxx_x___ license = null;
            WelreLio._____x__x__x__xxx_______._x__x__xx__x___x_x_x___._x_xx__x___x_____xxx_x<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx_x___xxx__xxx_x___> (licenseText, ref license);
            if (license != null && _x_xx__xx__x_xxx___x_xx_._xxxx__x_xx___x_xxxx_xx_._x_____xx__xxxxxxxx_x_ (license.LVUntil, license.LVer, license.___x_xx_x____xxxxxx____x, license.LHCheck)) {
                // Read before the settings are overwritten, so the question below is asked only
                // when this call turns an unlicensed state into a licensed one.
                bool wasLicensed = _x_xx__xx__x_xxx___x_xx_._x_x____xxx_xxxx___x__;
                _x_xx__xx__x_xxx___x_xx_.Settings.____x_xxxxxx_x___xxx_xx = license.LVer;
                _x_xx__xx__x_xxx___x_xx_.Settings._________x__xxx_xx__x_x_ = license.LVUntil;
                _x_xx__xx__x_xxx___x_xx_.Settings._xxx_____x_xxxxx__xx____ = license.LHCheck;
                _x_xx__xx__x_xxx___x_xx_.Settings._x_x___xxx__x_xx_x__ = license.___x_xx_x____xxxxxx____x;
                // Offers two looked-up answers and runs the platform call with true only when the
                // returned answer equals the looked-up text on the right.
                if (!wasLicensed && _x_xx__xx__x_xxx___x_xx_._x_x____xxx_xxxx___x__ && _x_xx__xx__x_xxx___x_xx_.Dialogs.Ask (WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("", "{\u001B¿\u0086-õ\u0098çóå1n!"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("ºvnw\\DNZ\\S-d\u0004(8\u0014\u000C\u0010\u001EÆìäòýÑÉ×", "q+\u0089Ö\u008CË!âÈPÉ"), 1, false), new string[] { WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("PlTSA[\u0012\u000C\u0001", "éÙÐ}£\u0089Þ\"ð\u0096»Ã"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("A\u007FelpH\u0003wZ,*5;", "\u0001¨û]j\u0013ü¬«H¢'Ìs"), 0, false) }) == WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("äØÀÏ\u00AD§þ\u0098\u0095", "D1´|n\u0016"), 0, false)) {
                    _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_x____x_xxxxxxxx_ (true);
                }
                // Reached for every accepted license, whether or not the question was asked.
                Close ();
            } else {
                // False for silent checks while typing, so an incomplete key gives no message box.
                if (showError) {
                    _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage (WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("", "\u008E\u0083GU¨àÙTí;"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("mYVR*+}\u001B\u0002\u001C\u0006\0\u001CðîÝÿÆËÇÛÙí\u0083¿»°\u0094\u009F\u0091\u0098wFx{zH^Q", "QHí¡\u001E¢DrçN¨gzV\u0007\u00970"), 0, false));
                }
            }
        }
        void OnLoadFileClicked (System.Object sender, System.EventArgs e)
        {
            var dialog = new Xwt.OpenFileDialog (WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (Decode ("9îæûóóÐýÛÜ·é\u008F±¸Í¦\u0098\u0096kSaSuOO", ">ÌÑ\u009D¹#Ø\u0004ÉÚ"), 0, false));
            dialog.Multiselect = false;
            if (dialog.Run ()) {
                // The using block disposes the reader after the whole file has been read into the
                // field, and only then is the text applied.
                using (var reader = new System.IO.StreamReader (dialog.FileName)) {
                    licenseFileText = reader.ReadToEnd ();
                }
                ApplyLicense (licenseFileText, true);
            }
        }
        public void Close ()
        {
            // Decoration is set back on before the base window closes.
            Decorated = true;
            base.Close ();
        }

        static string Decode (string text, string key)
        {
            // The seed is the sum of the first four key characters, so the key must have at least
            // four. For codes 1, 2, 3 and 4 the seed is 10.
            char seed = (char)(key [0] + key [1] + key [2] + key [3]);
            char[] chars = text.ToCharArray ();
            for (int i = 0; i < chars.Length; i++) {
                // Since % binds tighter than ^, each character is XORed with (seed + 7i) % 255.
                // With seed 10 the mask is 10 at index 0 and 17 at index 1. Running the method
                // twice with the same key returns the original input.
                chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
            }
            return new string (chars);
        }


        /// <summary>
        /// A class-wide logger, created once, whose name is also produced by Decode.
        /// </summary>
        static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger (Decode ("æÑ¥\u0085¼´µ\u008DÄµ\u009Dslzzl\reW^S/#1\u001A\u0001\u001D\u0019\u0001\u001FñåüôåÁÎÚÒ£", "gGë\u0018JU"));
    }
}
