/*
 * Builds a dialog that shows an item's title, three radio buttons for its kind (normal, type, tag)
 * and a description that follows the selection. The constructor creates the widgets, then SetItem
 * fills the title, hides the button for the item's current kind and activates another one.
 * SelectedKind reads the group's active button, and UpdateDescription reruns on each selection
 * change. On confirmation the chosen kind and the item's Id go to the service, and the dialog
 * disposes itself.
 */
using System;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._xx_x_____x___x;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _x__xxxx_x_x_xx_x___x_x_ : _xx__x___xx____xx__x_x
    {
        private _xx_xx_x_xxx_xxxxxxxxxx service;

        private __xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ item;

        private Xwt.Label titleLabel;

        private Xwt.Label descriptionLabel;

        private Xwt.RadioButtonGroup kindGroup;

        private Xwt.RadioButton normalButton;

        private Xwt.RadioButton typeButton;

        private Xwt.RadioButton tagButton;

        /// <summary>
        /// Any active button other than type or tag, including no active button, counts as Normal.
        /// </summary>
        private __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__ SelectedKind
        {
            get
            {
                if (kindGroup.ActiveRadioButton == typeButton)
                {
                    return __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type;
                }
                if (kindGroup.ActiveRadioButton == tagButton)
                {
                    return __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Tag;
                }
                return __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Normal;
            }
        }

        /// <summary>
        /// Also sizes the description label at dialogWidth - 100, so the default 400 gives a
        /// 300-wide label.
        /// </summary>
        private int dialogWidth = 400;

        private string dialogTitle = __xx__x___x__x__x_x____x.GetText(Decode("k_\\($5w#\u000F\u000F\u001B\u001BæÁøöûâÄÕ×\u00AD®þ\u0083·\u0091\u0080\u0096", ""), 0, false);

        public _x__xxxx_x_x_xx_x___x_x_(_xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx service, __xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ item)
        {
            // BuildLayout must run before SetItem, because SetItem writes to the labels and
            // buttons that BuildLayout creates.
            this.service = service;
            this.item = item;
            BuildLayout();
            SetItem(item);
            _x_xx_x___xxxxxxxx_xxx();
            ___x___xx____xxxx___x_(OnConfirm);
        }

        private void OnConfirm()
        {
            // The cast throws InvalidCastException if the item is not a _x_x___xxxx__xxx__xx__x,
            // and then the service is never called.
            service._xx__x_xxx____xxx_x_(SelectedKind, ((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)item).Id);
            // Dispose runs only after the service call returns; if that call throws, the dialog is
            // not disposed here.
            Dispose();
        }

        private void SetItem(__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ newItem)
        {
            item = newItem;
            // The item's _xx__xxxxxx__x______xx is the single format argument for the title text.
            titleLabel.Text = __xx__x___x__x__x_x____x.GetText(Decode("\u0019\r\n\u001E\u0016ç©ÍýýÍÍÔóÖ¨©\u0090²\u0083\u0085\u009F\u0090ÐRe{nEAD~P##", "\u009F\u0004hQ¾Ô"), new string[] { item._xx__xxxxxx__x______xx });
            // Each branch hides the button for the item's current kind and activates a different
            // one; for example, a Tag item opens with Normal selected and the tag button hidden.
            if (item.Kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Normal)
            {
                normalButton.Visible = false;
                typeButton.Active = true;
            }
            else if (item.Kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Tag)
            {
                normalButton.Active = true;
                tagButton.Visible = false;
            }
            else if (item.Kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type)
            {
                normalButton.Active = true;
                typeButton.Visible = false;
            }
            else
            {
                // A kind outside the three handled values throws, with the kind's name appended to
                // the message.
                throw new Exception(Decode("ÍåäøÌÎÊ\u0095×ª¤µø", "B6\u009AqbQ") + item.Kind.ToString());
            }
            UpdateDescription();
        }

        private void BuildLayout()
        {
            base.Title = dialogTitle;
            base.Width = dialogWidth;
            titleLabel = new ______x_x_xxx______x__x();
            kindGroup = new Xwt.RadioButtonGroup();
            normalButton = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode("", "\u008Eó½éº5hE\u008Aa^hO"), 0, false))
            {
                Group = kindGroup,
                MarginLeft = 20.0
            };
            typeButton = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode(")\u001D\u001Aîæ÷¹ÝÍÍÝÝ¤\u0083¦¸¹\u00A0\u0082\u0093\u0095no!BdTN", ""), 0, false))
            {
                Group = kindGroup,
                MarginLeft = 20.0
            };
            tagButton = new ____x_x__x____xxxxxx_x__(__xx__x___x__x__x_x____x.GetText(Decode("áÅÒÖ®¯á\u0095µ\u0085\u0085\u0095\u009CJaarYMJ^V'i\u001A4;", "A\u0082.³o"), 0, false))
            {
                Group = kindGroup
            };
            descriptionLabel = new ______x_x_xxx______x__x
            {
                Wrap = Xwt.WrapMode.Word,
                MarginLeft = 20.0,
                MarginRight = 20.0,
                WidthRequest = (double)(dialogWidth - 100)
            };
            Xwt.VBox layout = new Xwt.VBox();
            Xwt.HBox buttons = new Xwt.HBox
            {
                MarginBottom = 20.0
            };
            layout.PackStart(titleLabel);
            buttons.PackStart(normalButton);
            buttons.PackStart(typeButton);
            buttons.PackStart(tagButton);
            layout.PackStart(buttons);
            layout.PackStart(descriptionLabel);
            // Keeps the description in step with whichever button the user picks.
            kindGroup.ActiveRadioButtonChanged += delegate
            {
                UpdateDescription();
            };
            // This runs before SetItem has activated any button, so SelectedKind reads Normal
            // unless type or tag is already active.
            UpdateDescription();
            Content = layout;
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
        /// first four characters, wrapped to a char. For example, a seed of 300 gives masks 45, 52
        /// and 59 at positions 0, 1 and 2. Because XOR undoes itself, applying the same key twice
        /// returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Normal text covers every case that is neither Type nor Tag.
        /// </summary>
        private void UpdateDescription()
        {
            if (SelectedKind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type)
            {
                descriptionLabel.Text = __xx__x___x__x__x_x____x.GetText(Decode("úßèÒ¶9Ü±6{Áö¯ò÷ä÷áÚÔ{Kfa\\Kb^J", "þ\u0082{óï\u008C_ë"), 0, false);
            }
            else if (SelectedKind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Tag)
            {
                descriptionLabel.Text = __xx__x___x__x__x_x____x.GetText(Decode("ÚåÛëÙø\u00A0\u0080éAÁÙB{ðnætÜO{ÆU[Y4J'\"", "Ùº+?J%ÁËwo"), 0, false);
            }
            else
            {
                descriptionLabel.Text = __xx__x___x__x__x_x____x.GetText(Decode("ÚìäðÜÚ", ""), 0, false);
            }
        }
    }
}
