/*
 * A dialog that lets the user pick a new kind for an item. Three radio buttons share one group.
 * The button for the item's current kind is hidden and another is preselected, and a wrapped label
 * below shows text for whichever kind is active. The constructor must build the widgets before
 * SetItem touches them, then hands OnConfirm to an inherited method. OnConfirm passes the chosen
 * kind and the item's Id to the converter and disposes the dialog. Every visible string built here
 * goes through Decrypt and then the localization lookup.
 */
using System;
using WelreLio._x;
using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class _xx_xxxxxxxx___xx_x_xx : _x___x__xxxxxxxxx__x_
    {
        /// <summary>
        /// Reverses a per-character XOR. Each char is XORed with (seed + 7·i) mod 255, where seed
        /// is the sum of the key's first four chars, so the key needs at least four characters or
        /// indexing throws. Example: if those four chars sum to 300, index 2 uses (300 + 14) % 255
        /// = 59. The % binds tighter than ^, and running the result through again with the same key
        /// gives back the input.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            // The int sum is cast to char, so it wraps past 65535 rather than overflowing.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// BuildLayout uses this for the dialog width and, minus 100, for the description label's
        /// requested width (400 - 100 = 300).
        /// </summary>
        private int _windowWidth = 400;

        private string _windowTitle = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt(
            "hZ[-'(x\u001E\u000C\n\u001C\u001EåÌçûøçÃÐÔÐ¡ã\u0080²\u0096\u0085\u0095",
            "úÖ+/\u009471-70Ì\u0097"), 0, false);

        public _xx_xxxxxxxx___xx_x_xx(_x___xx_x__xx__x_xx_xx converter, ____xx__xx_x___x_xxxx_x_ item)
        {
            _converter = converter;
            _item = item;
            // BuildLayout must run first because SetItem writes to the header label and radio
            // buttons it creates.
            BuildLayout();
            SetItem(item);
            _xx_x__x_x_______xx_x_xx();
            _x___xxx_xxxxxxxxx_x_xx_(OnConfirm);
        }

        private void OnConfirm()
        {
            // The cast throws InvalidCastException if the item is not of that concrete type.
            // Dispose runs only if the converter call returns normally.
            _converter.__x_x_xxxxx_xx__xx_xx__(SelectedKind, ((_xx__xx_xxxxx___xxxx_x)_item).Id);
            Dispose();
        }

        void SetItem(____xx__xx_x___x_xxxx_x_ item)
        {
            _item = item;
            _headerLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decrypt("", "4îdØMëÌ\u008CY\u000Fµ\u0002¶el"), _item._xx_____x_xxxxx_x_x_xxxx);
            // The radio for the item's current kind is hidden and a different one is made active,
            // so the user can only confirm a different kind. An Application item preselects
            // UrlToAccount, and the other two preselect Application.
            if (_item.Kind == __xx___xxx___xxx____.Application)
            {
                _applicationRadio.Visible = false;
                _urlToAccountRadio.Active = true;
            }
            else if (_item.Kind == __xx___xxx___xxx____.Account)
            {
                _applicationRadio.Active = true;
                _accountRadio.Visible = false;
            }
            else if (_item.Kind == __xx___xxx___xxx____.UrlToAccount)
            {
                _applicationRadio.Active = true;
                _urlToAccountRadio.Visible = false;
            }
            else
            {
                // Any other kind aborts construction with an exception whose message ends with the
                // kind's name.
                throw new Exception(Decrypt("", "") + _item.Kind.ToString());
            }
            // Refreshes the description explicitly so it matches the radio just preselected.
            UpdateDescription();
        }

        void BuildLayout()
        {
            Title = _windowTitle;
            Width = _windowWidth;
            _headerLabel = new _xxxx_x___xx_xxxxx___xxx();
            _choiceGroup = new RadioButtonGroup();
            _applicationRadio = new __x_x__x_xx_xxxxx_x__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decrypt("", "ßÝà/ìÔ\u0014\u007F%"), 0, false))
            { Group = _choiceGroup, MarginLeft = 20 };
            _urlToAccountRadio = new __x_x__x_xx_xxxxx_x__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decrypt("\u0008:;\r\u0007\u0008X>ìêüþÅìÇÛØ\u0087£°´°\u0081Ã\u00A0\u0082so", "\u0096×ßý\"ÜÃÊt·"), 0, false))
            { Group = _choiceGroup, MarginLeft = 20 };
            _accountRadio = new __x_x__x_xx_xxxxx_x__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decrypt("ÛÏÌØÔ¥ç\u0093¿¿\u008B\u008B\u0096±kgtSwD@\\]o\u001C.1", "8\u0088\u0013Ë\t"), 0, false))
            { Group = _choiceGroup };
            _descriptionLabel = new _xxxx_x___xx_xxxxx___xxx
            {
                Wrap = WrapMode.Word,
                MarginLeft = 20,
                MarginRight = 20,
                WidthRequest = _windowWidth - 100
            };
            VBox content = new VBox();
            var options = new HBox { MarginBottom = 20 };
            content.PackStart(_headerLabel);
            options.PackStart(_applicationRadio);
            options.PackStart(_urlToAccountRadio);
            options.PackStart(_accountRadio);
            content.PackStart(options);
            content.PackStart(_descriptionLabel);
            // Keeps the description in step with the user's choice. The direct call after it
            // covers the state before any change happens.
            _choiceGroup.ActiveRadioButtonChanged += (sender, e) => { UpdateDescription(); };
            UpdateDescription();
            Content = content;
        }

        /// <summary>
        /// Maps the active radio back to a kind. Application is the fallback, so it is also
        /// returned when neither of the other two buttons is active.
        /// </summary>
        private __xx___xxx___xxx____ SelectedKind
        {
            get
            {
                if (_choiceGroup.ActiveRadioButton == _urlToAccountRadio)
                {
                    return __xx___xxx___xxx____.UrlToAccount;
                }
                else if (_choiceGroup.ActiveRadioButton == _accountRadio)
                {
                    return __xx___xxx___xxx____.Account;
                }
                else
                {
                    return __xx___xxx___xxx____.Application;
                }
            }
        }

        /// <summary>
        /// Reads SelectedKind, so it may only run once the group and all three radios exist. That
        /// is why it runs at the end of BuildLayout, from SetItem and from the group's change
        /// event.
        /// </summary>
        void UpdateDescription()
        {
            if (SelectedKind == __xx___xxx___xxx____.UrlToAccount)
            {
                _descriptionLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decrypt("", ""), 0, false);
            }
            else if (SelectedKind == __xx___xxx___xxx____.Account)
            {
                _descriptionLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decrypt("øª«½·¸È®\u009C\u009AmmtSvHIpR#%?0p1\r\u0014>äûìäôÔßÛÖ®", "1Ü\u0089%RÅ\u00A0"), 0, false);
            }
            else
            {
                _descriptionLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decrypt("", "\u008A¡'\u008Bi"), 0, false);
            }
        }

        private _x___xx_x__xx__x_xx_xx _converter;
        private ____xx__xx_x___x_xxxx_x_ _item;
        private Label _headerLabel;
        private Label _descriptionLabel;
        private RadioButtonGroup _choiceGroup;
        private RadioButton _applicationRadio;
        private RadioButton _urlToAccountRadio;
        private RadioButton _accountRadio;
    }
}
