/*
 * Shows a dialog that lets the user switch an item to one of three kinds, offered as radio buttons
 * in one group. The constructor builds the widgets first. SetItem then hides the button for the
 * item's current kind and activates another, and the description label is rewritten whenever the
 * active button changes. When the delegate handed to the base class runs, the selected kind and
 * the item's Id go to the owner and the dialog disposes itself. BuildLayout must run before
 * SetItem, because SetItem writes to labels and buttons that BuildLayout creates.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Xwt;
using WelreLio._x__xxx_______xxx_x_x_x_x;
using WelreLio._x_xx______xx_xx_x_x_x___;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class KindChangeDialog : _xxx_x_xxxx___x___xx_x
    {
        private WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ owner;

        private WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ item;

        private int dialogWidth = 400;

        /// <summary>
        /// Field initializers run before the constructor body, so the title text is resolved once
        /// per instance, before BuildLayout copies it to the window.
        /// </summary>
        private string dialogTitle = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("\u0088º»\u008D\u0087\u0088Ø¾mm}}DcFXY\0\"35\u000F\0@!\u0015÷æô", "c\u0097 ±3½¶\u0019·"), 0, false);

        private Xwt.Label headerLabel;

        private Xwt.Label descriptionLabel;

        private Xwt.RadioButtonGroup kindGroup;

        private Xwt.RadioButton firstKindButton;

        private Xwt.RadioButton secondKindButton;

        private Xwt.RadioButton thirdKindButton;

        /// <summary>
        /// Maps the group's active button to a kind: the second and third buttons map to their own
        /// kinds, while the first button, or no active button at all, falls back to the first
        /// button's kind.
        /// </summary>
        private WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x SelectedKind
        {
            get
            {
                if (this.kindGroup.ActiveRadioButton == this.secondKindButton)
                {
                    return WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x.__x____xxx__xxx_x_x_xx_x;
                }
                if (this.kindGroup.ActiveRadioButton == this.thirdKindButton)
                {
                    return WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x._x_x_x____xx_x_x__x_;
                }
                return WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x._xxxx___x__xxx__x_xx_x;
            }
        }

        public KindChangeDialog(WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ owner, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ item)
        {
            this.owner = owner;
            this.item = item;
            this.BuildLayout();
            // Chooses the initial active button, so the dialog opens with a kind other than the
            // item's current one selected.
            this.SetItem(item);
            this.__xxx_xx_______xx_x___();
            base.___xxx_xxxxx____x__xxx__(delegate
            {
                // The item is cast to a different type to read its Id, so an item not of that type
                // throws InvalidCastException when the delegate runs. The owner is called before
                // Dispose, while the dialog's buttons can still be read through SelectedKind.
                this.owner._xx______x__xxxxx___(this.SelectedKind, ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)this.item).Id);
                base.Dispose();
            });
        }

        private void SetItem(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ newItem)
        {
            this.item = newItem;
            // The item's value is passed as a format argument to the localized header text.
            this.headerLabel.Text = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "\u00A0Ï\u001D\u0098Mëm 2m÷Q>tÔ"), new string[]
            {
                this.item.__xxx_xxxx_x_xxx___x__x_
            });
            // Each branch hides the button for the current kind and activates a visible one, so
            // only a real change can be picked. The first kind hides the first button and
            // activates the second. The third kind hides the third and activates the first. The
            // second kind hides the second and activates the first.
            if (this.item.Kind == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x._xxxx___x__xxx__x_xx_x)
            {
                this.firstKindButton.Visible = false;
                this.secondKindButton.Active = true;
            }
            else if (this.item.Kind == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x._x_x_x____xx_x_x__x_)
            {
                this.firstKindButton.Active = true;
                this.thirdKindButton.Visible = false;
            }
            else
            {
                // Any kind outside the three throws, with the kind's name appended to the message.
                if (this.item.Kind != WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x.__x____xxx__xxx_x_x_xx_x)
                {
                    throw new Exception(Decode("", "\u0014\u009FHìÏt") + this.item.Kind.ToString());
                }
                this.firstKindButton.Active = true;
                this.secondKindButton.Visible = false;
            }
            // Refreshes the description explicitly after setting the active button, rather than
            // relying on the change event alone.
            this.UpdateDescription();
        }

        private void BuildLayout()
        {
            base.Title = this.dialogTitle;
            base.Width = (double)this.dialogWidth;
            this.headerLabel = new ____xx_x______x_xx__x_();
            this.kindGroup = new Xwt.RadioButtonGroup();
            // The first two buttons are indented by 20, and the third has no left margin.
            this.firstKindButton = new __x_xx_x___x_x_x__xx_xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("·\u0093ce\u007Fp0fDRT&-\u0004?3\0/\u001B\u0018ìèé»ÒÌØÜÙÓ", "3Ý×\u000B¶ä"), 0, false))
            {
                Group = this.kindGroup,
                MarginLeft = 20.0
            };
            this.secondKindButton = new __x_xx_x___x_x_x__xx_xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("\u0014>?\t\u0003\u0014TÂàîøúÁàÛ×¤\u0083§´°\u008C\u008Dß¬ywk", "a×.èÑvg9¤"), 0, false))
            {
                Group = this.kindGroup,
                MarginLeft = 20.0
            };
            this.thirdKindButton = new __x_xx_x___x_x_x__xx_xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("õÑÞª¢³õ¡\u0081\u0091\u0099\u0099cF}uFmYVR*+}\u000E\0\u000F", "÷\u0083³\u0082E,\u0011¹V,%xîì"), 0, false))
            {
                Group = this.kindGroup
            };
            // A fixed width request gives word wrapping a width to break at: with dialogWidth 400
            // it is 400 - 100 = 300.
            this.descriptionLabel = new ____xx_x______x_xx__x_
            {
                Wrap = Xwt.WrapMode.Word,
                MarginLeft = 20.0,
                MarginRight = 20.0,
                WidthRequest = (double)(this.dialogWidth - 100)
            };
            VBox content = new VBox();
            HBox hBox = new HBox
            {
                MarginBottom = 20.0
            };
            content.PackStart(this.headerLabel);
            hBox.PackStart(this.firstKindButton);
            hBox.PackStart(this.secondKindButton);
            hBox.PackStart(this.thirdKindButton);
            content.PackStart(hBox);
            content.PackStart(this.descriptionLabel);
            // Keeps the description in step with every change of the active button.
            this.kindGroup.ActiveRadioButtonChanged += delegate (object sender, EventArgs e)
            {
                this.UpdateDescription();
            };
            // Fills the label once during construction; SetItem refreshes it again after choosing
            // the active button.
            this.UpdateDescription();
            base.Content = content;
        }

        private void UpdateDescription()
        {
            // Each kind has its own localized text, and the final assignment covers the first
            // button's kind.
            if (this.SelectedKind == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x.__x____xxx__xxx_x_x_xx_x)
            {
                this.descriptionLabel.Text = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("pR#%?0p&\u0004\u0012\u0014æíÄÿóÀïÛØ¬¨©û\u0088\u009A\u009A\u0094¼etmguS^XWQ", "¶@Hô¹è"), 0, false);
                return;
            }
            if (this.SelectedKind == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x._x_x_x____xx_x_x__x_)
            {
                this.descriptionLabel.Text = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("êÜÝ¯¥¶ö\u009C\u008E\u008C\u009A\u009CfAxv{bDUW-.~\u0003?\u0002(\u0016\tâúææéÍÄÜ", "s\u008C&\u0088>hÌa&¾Ã"), 0, false);
                return;
            }
            this.descriptionLabel.Text = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("ÛÏÌØÔ¥ç\u0093¿¿\u008B\u008B\u0096±kgtSwD@\\]o\u0006 $0\u0005\u00076\u001Cóäüüì×ÃÞÖ", "ubº\rO4\u0097dñ¡\u0088"), 0, false);
        }

        /// <summary>
        /// Recovers a string by XOR. The mask base c is the sum of the first four key characters,
        /// so the key needs at least four, and character i is XORed with (c + 7*i) % 255. For
        /// example, with c = 250 the masks for i = 0, 1 and 2 are 250, 2 and 9. The mask depends
        /// only on the key and the position, so applying the method twice with the same key returns
        /// the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
