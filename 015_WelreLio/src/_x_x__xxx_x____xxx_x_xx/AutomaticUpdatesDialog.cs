/*
 * Builds and conditionally shows a dialog about changing automatic updates. ShowIfNeeded reads a
 * static flag to decide whether to show it, and the constructor stores the requested direction and
 * lays out a message, a link button and a checkbox. If the dialog is accepted, the flag is set to
 * the opposite of the requested value and a related static method gets that same value. Every
 * shown string comes from Decode, which XORs an embedded text at runtime, and is then looked up
 * through GetText.
 */
using WelreLio.__xxx_x_xx_xxxx_x_xx_x;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio._x_x__xxx_x____xxx_x_xx;
using WelreLio._xxxx_x__xx___xx___x_x_x__;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class AutomaticUpdatesDialog :
        __xxx_x_xx_xxxx_x_xx_x
    {
        CheckBox settingCheckBox;
        _xx_xxx__x_x_x_x_x_x__x_._xxxxxx__xx_xx_xx___x_xx state;
        /// <summary>
        /// Chooses which of the two message texts BuildLayout shows and is fixed once the dialog is
        /// constructed.
        /// </summary>
        readonly bool turnOn;
        public AutomaticUpdatesDialog(bool 
            turnOnUpdates)
        {
            turnOn = turnOnUpdates;
            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._xxxx_____x__xx_x_x_x_xx(
                this, true);
            BuildLayout();
        }
        void BuildLayout()
        {
            Title = _x_x_xx___xxx_x_x_x___.GetText(
                Decode("", "n£ý\u001B\u008EG\u0013/«w\u001B)/"));
            Width = 450;
            _x_x__xx_x_x___xxxxxx_xx(_x_x_xx___xxx_x_x_x___.GetText(
                Decode("c][BR*e\u000B<\u0013", "\u0092§Ï\u0017ý2Ñ")), 
                    _x_x_xx___xxx_x_x_x___.GetText(
                Decode("Ìàè×Åß\u0096ñ©", "")));
            var vbox = new VBox { Spacing = 20 };
            Content = vbox;
            var messageLabel = new ___x__xx___xx__x_xx__x__(
                _x_x_xx___xxx_x_x_x___.GetText(turnOn
                ? Decode(";ïìøôÅ\u0087÷Åßµ¤º¹\u0092¬\u009D\u009F\u008B`~G\u007FR\\\u0001eH'(7*\u0013", 
                    "")
                : Decode("\u0014>?\t\u0003\u0014TÆúîæõÍÈÁý²®¸°®·\u008F\u0082\u008C.Ao|pVXT", 
                    "Ð\u0094\u001BÏ7v")));
            vbox.PackStart(messageLabel);
            var buttonBox = new HBox();
            vbox.PackStart(buttonBox);
            var linkButton = new _xx_x____x___xxx____x__x(
                _x_x_xx___xxx_x_x_x___.GetText(
                Decode("¤\u008E\u008F\u0099\u0093c%UkAWF\\_0\u000E#1)\u0003\u001F \u001Eñý¾ÛûÄÞÝ÷®ºª", 
                "¿ÐÃ\u008C®\u008BÕÀ³ätª")))
                ;
            // Clicking the link passes a decoded string to a static method and does not touch the
            // dialog's result.
            linkButton.Clicked += (sender, e) =>
            {
                _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x_xx_xx_x____x_________(
                    Decode("", "à\u00A01*st3\u008Af"));
            };
            buttonBox.PackStart(linkButton);
            settingCheckBox = new _xx__xx__xxx_xxx__xx_x(
                _x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "¸mj~vG\tiG]3\"8;,\"\u001F\u001D\rçûÄòíÑ\u0082÷Õ\u008F§»\u0084¸\u0089\u0082\u009C\u009D@on\u007Fs",
                    ""))
                    );
            // Each toggle writes the checkbox state straight to a static flag, without waiting for
            // the dialog's result.
            settingCheckBox.Toggled += (sender, 
                e)=>
            {
                _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x_xx_xxx____xxxxx_x_xx = 
				    settingCheckBox.State == CheckBoxState.On;
            };
            vbox.PackStart(settingCheckBox);
        }
        internal static void ShowIfNeeded(bool turnOnUpdates)
        {
            // The dialog is shown only when turning on while the flag is true, or turning off
            // while it is false; otherwise nothing happens.
            if ((turnOnUpdates ? 
                _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_
                .__xx_x_x_x___x____xxx_ : 
					!_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_
					.__xx_x_x_x___x____xxx_))
            {
                var dialog = new AutomaticUpdatesDialog(
                    turnOnUpdates);
                // Only a result equal to the decoded, localized text counts as acceptance, and
                // then both the flag and the following call receive the inverse of turnOnUpdates.
                if (dialog.
                    _xxxx__x_x_xxx_xx___x(__x___x_x__xxxx_xx_x___x.
                    Current) ==
					_x_x_xx___xxx_x_x_x___.GetText(
                    Decode("íÃÉ°¤¼÷¹\u0082\u009D", "Î\u0080\tW\u007F-\n\u0082~RgS ")))
                {
                    _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.
                    __xx_x_x_x___x____xxx_ =
						!turnOnUpdates;
                    _xxx_x__x__x__xxxx__xx__.
                    __xxxx__x_x_x_xx___x_x_.__xx__x_x___x__xx_x_xx_x(
                        !turnOnUpdates);
                }
            }
        }
        /// <summary>
        /// Derives one seed from the first four key characters and XORs each text character with
        /// (seed + 7i) mod 255. With a seed of 100, character 0 is XORed with 100 and character 3
        /// with 121. Because the mask depends only on the key and position, applying it twice
        /// restores the input.
        /// </summary>
        static string Decode(string text, 
            string key)
        {
            // Char addition yields an int, so the cast wraps the sum into the 0 to 65535 range.
            char seed = (char)(key[0] + 
                key[1] + key[2] + 
                    key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < 
                chars.Length; i++)
            {
                chars[i] = 
                    (char)(chars[i] ^
                        (seed + 
                         (i * 7)) % 255);
            }
            return new string(chars);
        }
    }
}
