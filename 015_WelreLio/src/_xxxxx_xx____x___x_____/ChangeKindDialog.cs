/*
 * Lets the user move one item to a different kind among Local, Cloud and Shared. The constructor
 * builds the radio-button layout first, because ShowItem then writes to those controls: it hides
 * the button for the item's current kind and preselects another, so the current kind can't be
 * picked again. Every change of the active radio button rewrites the description label through
 * UpdateDescription. Apply sends the chosen kind and the item's Id to the service, then disposes
 * the dialog.
 */
using System;

using WelreLio;
using WelreLio.___x__x____x______xx_xxx___;
using WelreLio._xx_x___x__x__xxx___xx.___xx__xxx_x____x__xxxx_._xx_xx__x__xxx__x_;
using WelreLio._xx_x___x__x__xxx___xx.___xx__xxx_x____x__xxxx_._x___xxx_x_x__x____;
using WelreLio._xx_x___x__x__xxx___xx.___xx__xxx_x____x__xxxx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.___x__xx____x_x_x_xx_._xxxx_x_x_xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio.___xxxx____x___x___xx_x_.___xxxx_____;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio.___xxxx____x___x___xx_x_._x___x___x__x__;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._xxxx_x_x_xx_x_;
using WelreLio.___xxxx____x___x___xx_x_._x_x__x_xxx___xxxxxx_xx_;

using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____ {
    public class ChangeKindDialog : _xx___xx____x_xxx__x__x {
        
		private ___x__x_x____xxxx__x_xxx _service;
        private __x___x_x_xxx_x_xx_x _item;
        private Xwt.Label _headerLabel;
        private Xwt.Label _descriptionLabel;
        private RadioButtonGroup _kindGroup;
        private RadioButton _localButton;
        private RadioButton _cloudButton;
        private RadioButton _sharedButton;

        /// <summary>
        /// Maps the active radio button to a kind. Any button other than cloud or shared reads as
        /// Local, and so does having no active button.
        /// </summary>
        private ___xxxxxx__xx_x_xx_x___ SelectedKind {
            get {
                if (_kindGroup.ActiveRadioButton == _cloudButton) {
                    return ___xxxxxx__xx_x_xx_x___.Cloud;
                } else if (_kindGroup.ActiveRadioButton == _sharedButton) {
                    return ___xxxxxx__xx_x_xx_x___.Shared;
                } else {
                    return ___xxxxxx__xx_x_xx_x___.Local;
                }
            }
        }
		
		/// <summary>
		/// Field initializers run before the constructor body, so BuildLayout already sees this
		/// width and the decoded title.
		/// </summary>
		private Int32 _dialogWidth = 400;
        private String _title = _x___x_xx____xxx_x_xxx__.GetText(Decode("\u00A0\u0082\u0093\u0095no!UuEEU\\\u000B. 1\u0018\n\u000B\u001D\u0017\u0018¨ÙýïÎÌ", "\u0003Þ\u009BgÙ{¹³"), 0, false);

        public ChangeKindDialog(___x__x_x____xxxx__x_xxx service, __x___x_x_xxx_x_xx_x item) {
            _service = service;
            _item = item;
            BuildLayout();
            ShowItem(item);
            __x_xx__xxxx_x_xx();
            ___xxxxxx_x_xx_(Apply);
        }

        private void Apply() {
            // The item is cast to IIdEntity to get the Id that the service call takes alongside
            // the chosen kind.
            _service._xx_x_xx_x____xxx__xxx_(SelectedKind, ((IIdEntity)_item).Id);
            // Disposing right after the call ends the dialog once the change has been handed to
            // the service.
            Dispose();
        }

        private void ShowItem(__x___x_x_xxx_x_xx_x item) {
            // Reassigning _item keeps Apply working on the item that is currently shown.
            _item = item;
            _headerLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("\u0084®¯¹³\u0084Ä²\u0090aiipWJDU|V'!;<L=\u0018\u0018\u000BâäçÓÏÎÀ", ""), new string[] { _item.___xx_x__xxxxxx_xxxxxxx });
            // Each branch hides the current kind's button and activates a different one. For
            // example, a Shared item shows Local and Cloud, with Local selected.
            if (_item.Kind == ___xxxxxx__xx_x_xx_x___.Local) {
                _localButton.Visible = false;
                _cloudButton.Active = true;
            } else if (_item.Kind == ___xxxxxx__xx_x_xx_x___.Shared) {
                _localButton.Active = true;
                _sharedButton.Visible = false;
            } else if (_item.Kind == ___xxxxxx__xx_x_xx_x___.Cloud) {
                _localButton.Active = true;
                _cloudButton.Visible = false;
            } else {
                // Any kind outside the three handled ones throws, with the kind's name appended to
                // the message.
                throw new Exception(Decode("", "®îlÞ,") + _item.Kind.ToString());
            }
            // Refreshes the description so it matches the button that was just preselected.
            UpdateDescription();
        }

        private void BuildLayout() {
			Title = _title;
            Width = _dialogWidth;

            _headerLabel = new _xxxx__xxx_xx_____xxx_();

            _kindGroup = new RadioButtonGroup();
            _localButton = new _xx___x_xx_____xxx__xx(_x___x_xx____xxx_x_xxx__.GetText(Decode("", "\u000Bm>e\u0002\u0086CYñ3"), 0, false)) {Group = _kindGroup, MarginLeft = 20};
            _cloudButton = new _xx___x_xx_____xxx__xx(_x___x_xx____xxx_x_xxx__.GetText(Decode("°\u0092bf~\u007F1eEUU%,\u001B>0\u0001(\u001A\u001Bíçè¸ÉÝÛ×", "\u00ADÀQ5¸º\u008B3}r"), 0, false)) {Group = _kindGroup, MarginLeft = 20};
            _sharedButton = new _xx___x_xx_____xxx__xx(_x___x_xx____xxx_x_xxx__.GetText(Decode("", ""), 0, false)) {Group = _kindGroup};

            // Word wrapping plus a width request of the dialog width minus 100 (300 for 400) keeps
            // long descriptions inside the dialog.
            _descriptionLabel = new _xxxx__xxx_xx_____xxx_ {Wrap = WrapMode.Word, MarginLeft  = 20, MarginRight = 20, WidthRequest = _dialogWidth - 100,};

            var mainBox = new VBox();
            var buttonBox = new HBox { MarginBottom = 20};

            mainBox.PackStart(_headerLabel);

            buttonBox.PackStart(_localButton);
            buttonBox.PackStart(_cloudButton);
            buttonBox.PackStart(_sharedButton);

            mainBox.PackStart(buttonBox);

            mainBox.PackStart(_descriptionLabel);

            // Keeps the description in step with every later change of selection.
            _kindGroup.ActiveRadioButtonChanged += (sender, e) => {
                UpdateDescription();
            };

            // Sets an initial text before any item is shown. SelectedKind falls back to Local if
            // no button is active yet.
            UpdateDescription();

            Content = mainBox;
        }

        /// <summary>
        /// XORs each char with a rolling mask. The seed is the sum of the key's first four chars,
        /// truncated to a char, and char i is XORed with (seed + 7*i) % 255. With seed 10, chars 0,
        /// 1 and 2 use masks 10, 17 and 24. Running it twice with the same key gives back the
        /// input.
        /// </summary>
        private static System.String Decode(System.String text, System.String key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++) 
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Chooses the text by SelectedKind. Local shares the final branch with any other value.
        /// </summary>
        private void UpdateDescription() {
            if (SelectedKind == ___xxxxxx__xx_x_xx_x___.Cloud) {
                _descriptionLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("", "\u008C4Pô\u001D¦p\u008BÌó1-\u00A0"), 0, false);
            } else if (SelectedKind == ___xxxxxx__xx_x_xx_x___.Shared) {
                _descriptionLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("\u008F»¸\u008C\u0088\u0089Û¿lj|~ElG[X\u0007#040\u0001C \u001AåÍõäý×ÅÃÎ¨§¡", "\u0094\u0003XÛUMuÆô"), 0, false);
            } else {
                _descriptionLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("\u008E¸¹³\u0089\u008AÚ¸kk\u007F\u007FzmDZ_\u0006 1;1\u0002B=\u0015óåîúÙÁØÑË©·º¼³\u008D", "\u008FÝævo"), 0, false);
            }
        }

    }
}
