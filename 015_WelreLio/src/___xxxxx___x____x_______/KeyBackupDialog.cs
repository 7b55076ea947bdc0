using Xwt;

using WelreLio;

namespace WelreLio.___xxxxx___x____x_______
{
    // This class handles displaying a generated key with a copy button and an optional passphrase entry.
    internal sealed class KeyBackupDialog : _xxx__x___xxx____xxx__x_
    {
        // True when the checkbox is checked.
        internal bool UsePassphrase
        {
            get
            {
                return this.usePassphraseCheckBox.State == CheckBoxState.On;
            }
        }

        // Use this to get the passphrase they entered
        internal string Passphrase
        {
            get
            {
                return this.passphraseEntry.Text;
            }
        }

        // label above the checkbox 
        private Label promptLabel;

        // checkbox under the label, description next to it
        private readonly Xwt.CheckBox usePassphraseCheckBox;

        // Label by the entry, hint label, key caption, key, copy button
        private Xwt.Label entryLabel;
        private Xwt.Label hintLabel;
        private Button copyButton;
        private Label keyCaptionLabel;
        private Label keyLabel;

        // Entry for user to enter their passphrase
        private readonly TextEntry passphraseEntry;

        // Bool selects the single-button layout
        internal KeyBackupDialog(bool singleButton, System.Guid key)
        {
            // outer container
            var outerBox = new Xwt.VBox
            {
                Spacing = WelreLio.Common.PlatformInfo.SupportsAccessibleText ? 5 : 0
            };

            // Prompt text
            this.promptLabel = new __xx___xxx__x___x__xx__x
            {
                Wrap = Xwt.WrapMode.Word,
                Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText("\ufb67\ufb49\ufb5b\ufb03\ufb5f\ufb78\ufb58\ufb72\ufb7bE\ufb7d\ufb69\ufb6d\ufb6d\ufb66}z\ufb7e\ufb55\ufb5d\ufb59\ufb00", 0, false),
                MarginBottom = 10
            };

            this.usePassphraseCheckBox = new ______xx___x__x_x__x_xxx
            {
                State = _xx__xx__x_x_xxx_xx_x_x_.__x_xx____xxxx_xx___x_xx ? CheckBoxState.Off : CheckBoxState.On,
                Label = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText("w=zgzuz={=<\ufffd\ufff8\ufffa\ufff6\ufff1\ufff7\ufffb\ufff3\ufffa\u2096\u206f\u207d\u2069\u2071\u2074q\u207c\u2073\u206e\u206b{", 0, false),
                MarginBottom = 10
            };

            // label before prompt-entry
            this.entryLabel = new __xx___xxx__x___x__xx__x
            {
                Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText("\ufb11\ufb16\ufb14\ufb1a\ufb1e#\ufb15\ufb2e\ufb29r\ufb2c", 0, false),
                MarginLeft = 20,
                MarginBottom = 5
            };

            // Prompt entry, multiline
            this.passphraseEntry = new Xwt.TextEntry
            {
                MultiLine = true,
                HeightRequest = 100,
                MarginLeft = 20
            };

            // hint label
            this.hintLabel = new __xx___xxx__x___x__xx__x
            {
                Wrap = Xwt.WrapMode.Word,
                Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText("\ufb1b\ufb16\ufb18\ufb1c+\ufb19\ufb23\ufb18\ufb28\ufb2e\u0149\u072e\u072b\u0725\u0729#&\ufb2a*1*=!7\u074c\"@(\ufb2d%*\u0727%:+\ufb1f", 0, false),
                MarginLeft = 20
            };

            // hbox to allow side-by-side positioning
            var keyBox = new Xwt.HBox
            {
                MarginLeft = 20
            };

            // the actual label
            this.keyCaptionLabel = new __xx___xxx__x___x__xx__x
            {
                Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString(";÷þüè\u008FúÊÆÒ¶¿\u009B½", "ØöEi5þ±t¤"), 0, false)
            }
            ;

            // the key
            this.keyLabel = new __xx___xxx__x___x__xx__x(key.ToString());

            // the button to copy it
            this.copyButton = new __x__x__x___x______xxxx_(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("\u0007;\"8,K/\u001C\nø", "ð5MÎÒM¨\u0083\u0091Å"), 0, false))
            {
                MarginTop = WelreLio.Common.PlatformInfo.IsGtk ? 4 : 0
            };
            this.copyButton.Clicked += (object sender, System.EventArgs e) =>
            {
                Xwt.Clipboard.SetText(key.ToString());
            };

            // set up the interior of the key box so its a caption + the key + copy button
            keyBox.PackStart(this.keyCaptionLabel);
            keyBox.PackStart(this.keyLabel);
            keyBox.PackStart(this.copyButton);

            // set up the box for the whole thing
            outerBox.PackStart(this.promptLabel);
            outerBox.PackStart(this.usePassphraseCheckBox);
            outerBox.PackStart(this.hintLabel);
            outerBox.PackStart(keyBox);
            outerBox.PackStart(this.entryLabel);
            outerBox.PackStart(this.passphraseEntry);

            // toggle causes various components to adopt a different color and be enabled or disabled
            this.usePassphraseCheckBox.Toggled += this.OnCheckBoxToggled;

            // call this once to initiate the state
            this.OnCheckBoxToggled(null, null);
            this.Title = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("\u000E +\u000F\u0015@ \u0012æòáýüÒÈÐþ°»¿¥", "¾\u001Föv"), 0, false);

            // set up the buttons
            if (singleButton)
            {
                this.____x_x_x__x_xx(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText("H8I8@'?C;%D\ufb4e\ufb45\ufb47\ufb85>\ufb51a\ufb4c\ufb4e", 0, false));
            }
            else
            {
                this.____x_x_x__x_xx(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("Æøã÷í\u0088îÛÕ¶\u00A0¾¢»", "v\u0016%Ñä0"), 0, false), new string[]
                {
                WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(";)\"9&*.k4'1!", 0, false)
                });
            }
            
            // set content
            this.Content = outerBox;

            // set window width
            this.Width = 400;

            this.CloseRequested += this.OnCloseRequested;
        }

        // Toggle between enabled and disabled state
        private void OnCheckBoxToggled(object sender, System.EventArgs e)
        {
            var isChecked = this.usePassphraseCheckBox.State == CheckBoxState.On;
            this.passphraseEntry.Sensitive = isChecked;
            this.copyButton.Sensitive = isChecked;
            var textColor = isChecked ? this.promptLabel.TextColor : __xx___xx__xx_xxxxx_x_._xx_x_x_xxxx_x_x_x___x__;
            this.entryLabel.TextColor = textColor;
            this.hintLabel.TextColor = textColor;
            this.keyCaptionLabel.TextColor = textColor;
            this.keyLabel.TextColor = textColor;
        }

        // keep the window open while no value is set
        private void OnCloseRequested(object sender, Xwt.CloseRequestedEventArgs args)
        {
            if (string.IsNullOrEmpty(this._xxxxxxx_x__xx____x__xxx))
            {
                args.AllowClose = false;
            }
        }

        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
