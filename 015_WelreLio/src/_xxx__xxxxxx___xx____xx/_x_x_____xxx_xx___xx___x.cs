/*
 * Builds a dialog that lets the user switch an item to a different kind. The constructor builds
 * labels and three radio buttons, then SetItem hides the radio for the item's current kind and
 * activates another one. A description label follows the active radio. Confirming sends the chosen
 * kind and the item's Id to the controller and disposes the window.
 */
using System;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using Xwt;
using WelreLio;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class _x_x_____xxx_xx___xx___x: __x_x__xx__xxxx______
    {
        /// <summary>
        /// Receives the result of the dialog through one call in OnConfirm.
        /// </summary>
        private _x_x___xxxxx_x_x___x_xxx _controller;
        private ___xxxxx_x_xx___xx__xx_ _item;
		Label _headerLabel;
        Label _descriptionLabel;
		RadioButtonGroup _kindGroup;
        RadioButton _firstKindRadio;
        RadioButton _secondKindRadio;
        RadioButton _thirdKindRadio;
        /// <summary>
        /// The second radio and the third radio each map to their own kind; any other state,
        /// including the first radio, falls through to the kind that SetItem treats as the first
        /// case.
        /// </summary>
        private __x_xx_____x___xx_x____x SelectedKind => _kindGroup.ActiveRadioButton == _secondKindRadio ? __x_xx_____x___xx_x____x._xxxxxxxxxx_x_x__xxx_x : _kindGroup.ActiveRadioButton == _thirdKindRadio ? __x_xx_____x___xx_x____x.____xxxxx___x_x_xxx__x : __x_xx_____x___xx_x____x._xxxxxxxxx__x_xxxxx___x;

		private int _dialogWidth = 400;
        /// <summary>
        /// The title is decoded once per instance when the field is initialized, before the
        /// constructor body runs.
        /// </summary>
        private string _dialogTitle = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("£\u0087\u0094\u0090kl<ZHF@RY\u0008#?<\u001B\u000F\u000C\u0018\u0014å§ÄþêÉÉ", ""), 0, false);

		public _x_x_____xxx_xx___xx___x(_x_x___xxxxx_x_x___x_xxx controller, ___xxxxx_x_xx___xx__xx_ item)
        {
			_controller = controller;
            _item = item;
			// Must run before SetItem, because SetItem writes to the labels and radios created
			// here.
			BuildLayout();
			SetItem(item);
			_______xxxx_xxxxx_x_xx_();
			_xx____x____x___x___x_xx(OnConfirm);
		}

		private void OnConfirm()
        {
			// The item is identified only by its Id; the window is disposed right after the call.
			_controller._x______xx_xxx__xx_x(SelectedKind, _item.Id);
			Dispose();
		}
        private void SetItem(___xxxxx_x_xx___xx__xx_ item)
        {
            _item = item;
			// The item's field is passed to GetText as the argument of the header text.
			_headerLabel.Text = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("´\u009E\u009Fjbs5aAQYY \u0007:4\u0005,\u0006\u0017\u0011ëì¼ÍÈÈÛÒÔ·\u0083¿¾°", "êÎéM"), new string[] { _item._xxx___x_x___x__x_xxxx_x });
			// In each known case, the radio matching the item's current kind is hidden and a
			// different radio is made active, so confirming always offers a kind other than the
			// current one. Any other kind throws.
			if (_item.Kind == __x_xx_____x___xx_x____x._xxxxxxxxx__x_xxxxx___x)
            {
				_firstKindRadio.Visible = false;
				_secondKindRadio.Active = true;
			}
            else if (_item.Kind == __x_xx_____x___xx_x____x.____xxxxx___x_x_xxx__x)
            {
				_firstKindRadio.Active = true;
				_thirdKindRadio.Visible = false;
			}
            else if (_item.Kind == __x_xx_____x___xx_x____x._xxxxxxxxxx_x_x__xxx_x)
            {
				_firstKindRadio.Active = true;
				_secondKindRadio.Visible = false;
			}
            else
            {
				throw new Exception(Decode("", "") + _item.Kind);
			}
			// Called so the description matches the radio that was activated.
			UpdateDescription();
		}

		void BuildLayout()
        {
			Title = _dialogTitle;
			Width = _dialogWidth;
            _headerLabel = new __xxx__x______x_x__x();
			_kindGroup = new RadioButtonGroup();
            _firstKindRadio = new _xxxx__xxxx__xx_xxx____x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "ê\u0005\u0014Á¼ÂHÚç_Å\u000C"), 0, false)) { Group = _kindGroup, MarginLeft = 20 };
            _secondKindRadio = new _xxxx__xxxx__xx_xxx____x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("Ìæ÷ñËÌ\u009Cú¨¦\u00A0²¹¨\u0083\u009F\u009CDnoysD\u0004eAO#", "Ò\u0019ÌÏ-.ø\u001A\u000F×CÌh"), 0, false)) { Group = _kindGroup, MarginLeft = 20 };
            _thirdKindRadio = new _xxxx__xxxx__xx_xxx____x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("VpAKAR\u0012\0\"068\u0003&\u001D\u0015æÍùöòÊË\u009Dî\u00A0¯", ""), 0, false)) { Group = _kindGroup };
            _descriptionLabel = new __xxx__x______x_x__x() { Wrap = WrapMode.Word,
			    MarginLeft = 20, MarginRight = 20, WidthRequest = _dialogWidth - 100 };

			var mainBox = new VBox();
			var radioBox = new HBox() { MarginBottom = 20 };
			mainBox.PackStart(_headerLabel);
			radioBox.PackStart(_firstKindRadio);
			radioBox.PackStart(_secondKindRadio);
			radioBox.PackStart(_thirdKindRadio);
			mainBox.PackStart(radioBox);
			mainBox.PackStart(_descriptionLabel);

            // Keeps the description in step with later selection changes; the direct call that
            // follows fills it before any change happens.
            _kindGroup.ActiveRadioButtonChanged += (sender, args) => UpdateDescription();
			UpdateDescription();

			Content = mainBox;
		}

		/// <summary>
		/// Picks one of three description texts based on the kind the active radio represents.
		/// </summary>
		void UpdateDescription()
        {
            if (SelectedKind == __x_xx_____x___xx_x____x._xxxxxxxxxx_x_x__xxx_x)
            {
				_descriptionLabel.Text = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0, false);
			}
            else if (SelectedKind == __x_xx_____x___xx_x____x.____xxxxx___x_x_xxx__x)
            {
				_descriptionLabel.Text = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "¯Z\u000C\nÝd"), 0, false);
			}
            else
            {
                _descriptionLabel.Text = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÛÏÌØÔ¥ç\u0093¿¿\u008B\u008B\u0096±kgtSwD@\\]o\u0006 $0\u0005\u00076\u001Cóäüüì×ÃÞÖ", ""), 0, false);
            }
        }

		/// <summary>
		/// Same scheme as in the other dialog: the first four key characters are summed, and each
		/// character i is XORed with (keySum + 7·i) % 255.
		/// </summary>
		private static string Decode(string encoded, string key)
		{
			var keySum = (char)(key[0] + key[1] + key[2] + key[3]);
			var data = encoded.ToCharArray();
			for (var i = 0; i < data.Length; i++
			)
			{
				data[i] = (char)(data[i] ^ ((keySum + (i * 7)) % 255));
			}
			return new string(data);
		}
	}
}
