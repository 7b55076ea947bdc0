/*
 * Shows a modal dialog about switching a mode on or off. It holds a button that opens a link and a
 * checkbox that writes a settings flag on each toggle. Prompt builds the dialog, shows it over the
 * main window and, when the returned text matches a translated label, stores and applies the
 * negated mode. Every visible string passes through Decrypt and then Strings.Translate.
 */
using Xwt;
using WelreLio.Localizations;

namespace WelreLio.Dialogs
{
    public class ModeChangeDialog : DialogBase
    {
        private CheckBox optionCheckBox;

        /// <summary>
        /// Picks which message the label shows; fixed at construction.
        /// </summary>
        private readonly bool turningOn;

        public ModeChangeDialog(bool turningOn)
        {
            this.turningOn = turningOn;
            App.Platform.ApplyStyle(this, true);
            InitializeComponents();
        }

        private void InitializeComponents()
        {
            Title = Strings.Translate(Decrypt("ZjRY[Ul\u0007?", "\u0007Lo-B\rô"), 0, false);
            Width = 450d;
            SetButtons(Strings.Translate(Decrypt("ZjRY[Ul\u0007?", "ù\u000B;êó\u000Bv"), 0, false), new[]
            {
                Strings.Translate(Decrypt("ZjRY[Ul\u0007?", ""), 0, false)
            });

            VBox main;
            Content = main = new VBox {Spacing = 20};
            WrappingLabel update;
            main.PackStart(update = new WrappingLabel(Strings.Translate(turningOn ?
                    Decrypt("y-*>6\u0007I)\u0007\u001DóâøûìâßÝÍ§»\u0084²\u00AD\u0091Â\u00A0\u008Fajudm", "") :
                    Decrypt("", ""), 0, false)));

            var buttons = new HBox();
            main.PackStart(buttons);

            var okbutton = new StyledButton(Strings.Translate(Decrypt("(\u001A\u001Bíçè¸ÚÖÊÂÑ©¤½\u0091®\u008A\u009C\u0094\u008ATb}a2oOPJQ\u000B\"&>", ""), 0, false));
            okbutton.Clicked += (sender, args) =>
            {
                App.Platform.OpenLink(Decrypt("ÛÎµ¸¼ìòË\u009C\u0085\u008E/|gs\u007FVJ[Wn$!8s\u0007\u0005\u0012\u000BPñäúÿÍÞÃ\u009AÙ·\u00AD£²\u0088\u008B\u009CÛ\u0099wee\u007FS\u0005FEN1.", "\u009B8êô"));
            };

            buttons.PackStart(okbutton);

            optionCheckBox = new StyledCheckBox(Strings.Translate(Decrypt("", ""), 0, false));
            optionCheckBox.Toggled += (sender, args) =>
            {
                // Stored on every toggle, regardless of which button later closes the dialog.
                App.Settings.PromptOption = optionCheckBox.State == CheckBoxState.On;
            };
            main.PackStart(optionCheckBox);
        }

        internal static void Prompt(bool turningOn)
        {
            // Shows the dialog only when turningOn equals the current ModeEnabled value; otherwise
            // returns with no effect.
            if (turningOn && App.Settings.ModeEnabled || !turningOn && !App.Settings.ModeEnabled)
            {
                var dlg = new ModeChangeDialog(turningOn);

                var result = dlg.ShowModal(DialogOwner.MainWindow);

                // ShowModal returns the chosen button's text, so the choice is recognised by
                // comparing translated strings.
                if (result == Strings.Translate(Decrypt("ZjRY[Ul\u0007?", ""), 0, false))
                {
                    // The setting is written before the platform applies the mode; both receive
                    // the negation of turningOn.
                    App.Settings.ModeEnabled = !turningOn;
                    App.Platform.SetMode(!turningOn);
                }
            }
        }

        /// <summary>
        /// XORs each character with a mask from the first four key characters, so applying it twice
        /// with the same key restores the input.
        /// </summary>
        static string Decrypt(string text, string key)
        {
            // The sum is truncated to 16 bits by the char cast.
            char sum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c;
            // Walks from the last index down to 0; index i uses mask (sum + 7i) % 255, so masks
            // stay within 0..254 and alter only the low eight bits.
            for (int i = (c = text.ToCharArray()).Length; --i >= 0;)
                c[i] = (char)(c[i] ^ ((sum + i * 7) % 255));
            return new string(c);
        }
    }
}
