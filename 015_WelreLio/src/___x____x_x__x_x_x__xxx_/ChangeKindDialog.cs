/*
 * Dialog that lets a user switch an item's kind among Document, Collaboration and Automerge. The
 * constructor builds the widgets and then loads the item. Loading hides the button for the item's
 * current kind and preselects a different one. The group's change event keeps the description
 * label in step with the choice. On OK, the chosen kind and the item's Id go to the manager, and
 * the dialog disposes itself.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_ {
    using System;
    using Xwt;

    public class ChangeKindDialog : __x_x_x_xxxx________x_xx {
        /// <summary>
        /// Base width; the description label is sized from it as 400 - 100 = 300.
        /// </summary>
        private Int32 dialogWidth = 400;
        /// <summary>
        /// Title text, computed when the field initializes, before the constructor body runs.
        /// </summary>
        private String dialogTitle = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("Hz{MGH\u0018~,*<>\u0005,\u0007\u001B\u0018ÇãðôðÁ\u0083àÒ¶¥µ", "\u00ADü\u0089×ñù\u0091"), 0, false);
        private Label headerLabel;
        private Label descriptionLabel;
        private RadioButtonGroup kindGroup;
        private RadioButton documentButton;
        private RadioButton automergeButton;
        private RadioButton collaborationButton;
        private WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx manager;
        private WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx item;

        /// <summary>
        /// Maps the active radio button to a kind; any state other than the collaboration or
        /// automerge button, including no active button, yields Document.
        /// </summary>
        private WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x SelectedKind {
            get {
                if (this.kindGroup.ActiveRadioButton == this.collaborationButton) {
                    return WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Collaboration;
                }
                if (this.kindGroup.ActiveRadioButton == this.automergeButton) {
                    return WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Automerge;
                }
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Document;
            }
        }

        /// <summary>
        /// BuildLayout must run before SetItem, because SetItem writes to the header label and
        /// radio buttons that BuildLayout creates; reversing them would hit null fields.
        /// </summary>
        public ChangeKindDialog(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx manager, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx item) {
            this.manager = manager;
            this.item = item;
            this.BuildLayout();
            this.SetItem(item);
            this._xxx_xx_x_x_xxx_x__xxx();
            // OnOk is handed to an inherited member as an Action and is not called here.
            this.__x_____x___xx__xxxx__(new Action(this.OnOk));
        }

        /// <summary>
        /// Sends the chosen kind and the item's Id to the manager, then disposes the dialog; the
        /// cast throws InvalidCastException if the item is not of that type.
        /// </summary>
        private void OnOk() {
            this.manager._x_xxx_____x_x__xxxx_(this.SelectedKind, ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)this.item).Id);
            this.Dispose();
        }

        private void SetItem(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx newItem) {
            this.item = newItem;
            this.headerLabel.Text = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("åÁÎÚÒ£å\u0091±\u0081\u0089\u0089\u0090·mev]IFBZ[m\u001E97*\u0001\u0005\02ìïÿ", "Èr\u0092ÓÑ{Qî9¶"), new String[] { this.item._xx___x_xx_xxx__xxx_xx__ });
            // Hides the button for the item's current kind and activates a different one, so the
            // default choice is always a change: Document preselects Collaboration, while
            // Automerge and Collaboration both preselect Document.
            if (this.item.Kind == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Document) {
                this.documentButton.Visible = false;
                this.collaborationButton.Active = true;
            } else if (this.item.Kind == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Automerge) {
                this.documentButton.Active = true;
                this.automergeButton.Visible = false;
            } else if (this.item.Kind == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Collaboration) {
                this.documentButton.Active = true;
                this.collaborationButton.Visible = false;
            } else {
                // Any other kind throws, with the kind's name appended to the message.
                throw new Exception(Decode("$\u001A\rãåùó¾ÎÅÝÞá", "Y\\\u000B¬é53\u0015¶`x") + this.item.Kind.ToString());
            }
            // Called directly so the description matches the button just activated.
            this.UpdateDescription();
        }

        /// <summary>
        /// Packs the header, a row of the three buttons, and the description from top to bottom,
        /// and wires the change handler so later selections refresh the description.
        /// </summary>
        private void BuildLayout() {
            this.Title = this.dialogTitle;
            this.Width = (Double)this.dialogWidth;
            this.headerLabel = new _x_x__xxxx_x_xx_xx_x____();
            this.kindGroup = new RadioButtonGroup();
            this.documentButton = new ___x__x__x____xx_x___x_x(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "\nßJ©çæ¡ÍúK\u0006\u001C"), 0, false)) {
                Group = this.kindGroup,
                MarginLeft = 20.0d
            };
            this.collaborationButton = new ___x__x__x____xx_x___x_x(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("\0\"35\u000F\0@6\u0014âäöýÔÏÃÐÿ«¨¼¸¹Ë¸\u008A\u008Ag", "\u001F\u000C\u000B\u000E<E«·]"), 0, false)) {
                Group = this.kindGroup,
                MarginLeft = 20.0d
            };
            this.automergeButton = new ___x__x__x____xx_x___x_x(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("k_\\($5w#\u000F\u000F\u001B\u001BæÁøöûâÄÕ×\u00AD®þ\u0083¿\u0082", "#hH[\u009F§·\u0089Ð"), 0, false)) {
                Group = this.kindGroup
            };
            this.descriptionLabel = new _x_x__xxxx_x_xx_xx_x____ {
                Wrap = WrapMode.Word,
                MarginLeft = 20.0d,
                MarginRight = 20.0d,
                WidthRequest = (Double)(this.dialogWidth - 100)
            };
            VBox layout = new VBox();
            HBox optionsRow = new HBox {
                MarginBottom = 20.0d
            };
            layout.PackStart(this.headerLabel);
            optionsRow.PackStart(this.documentButton);
            optionsRow.PackStart(this.collaborationButton);
            optionsRow.PackStart(this.automergeButton);
            layout.PackStart(optionsRow);
            layout.PackStart(this.descriptionLabel);
            this.kindGroup.ActiveRadioButtonChanged += delegate (Object sender, EventArgs e) {
                this.UpdateDescription();
            };
            // Fills the description before any item is set, using whichever button the group
            // reports as active at that point.
            this.UpdateDescription();
            base.Content = layout;
        }
        /// <summary>
        /// XORs each character with (seed + 7i) mod 255, where seed is the sum of the key's first
        /// four characters wrapped to 16 bits. For example, a seed of 4464 gives masks 129, 136 and
        /// 143 for the first three positions. Only the low eight bits change, and applying it twice
        /// restores the input.
        /// </summary>
        private static String Decode(String cipher, String key) {
            Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            Char[] chars = cipher.ToCharArray();
            for (Int32 i = 0; i < chars.Length; i++) {
                chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new String(chars);
        }

        /// <summary>
        /// Picks one of three texts for the current SelectedKind, so the Document text also covers
        /// the no-selection case.
        /// </summary>
        private void UpdateDescription() {
            if (this.SelectedKind == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Collaboration) {
                this.descriptionLabel.Text = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", ""), 0, false);
            } else if (this.SelectedKind == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Automerge) {
                this.descriptionLabel.Text = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "\u0094Ü\\ÉH¦vC\u009DeµdÇ\u0006d\u008E6Ã"), 0, false);
            } else {
                this.descriptionLabel.Text = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("\u008E¸¹³\u0089\u008AÚ¸kk\u007F\u007FzmDZ_\u0006 1;1\u0002B=\u0015óåîúÙÁØÑË©·º¼³\u008D", ""), 0, false);
            }
        }
    }
}
