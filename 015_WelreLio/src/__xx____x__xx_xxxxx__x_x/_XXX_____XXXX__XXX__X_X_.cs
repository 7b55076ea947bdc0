/*
 * Shows a dialog that lets the user switch the given link to a different kind and then hands that
 * choice to the owning editor. The constructor first calls BuildLayout, which creates the labels
 * and the three radio buttons in one group, and then calls ShowLink, which hides the button for
 * the link's current kind and preselects another. Every change of the active radio button
 * refreshes the description label through UpdateDescription, which reads SelectedKind. When the
 * dialog's action fires, ApplyKind passes SelectedKind and the link's Id to the editor and then
 * disposes the dialog.
 */
using System;
using Xwt;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class _xxx_____xxxx__xxx__x_x_ : _____xxx_xxxxx___xx_xx_
    {
        /// <summary>
        /// The owner given to the constructor; ApplyKind sends it the chosen kind.
        /// </summary>
        private WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx editor;
        /// <summary>
        /// Set by the constructor and again by ShowLink; ApplyKind casts it to another link type to
        /// read its Id, so the cast throws if the link is not of that type.
        /// </summary>
        private WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x link;
        private Label messageLabel;

        private Label descriptionLabel;

        private RadioButtonGroup kindGroup;
        private RadioButton firstKindButton;
        private RadioButton secondKindButton;

        private RadioButton thirdKindButton;

        /// <summary>
        /// Maps the active radio button to a kind: secondKindButton gives `_xxxxx_xxxxx___x`,
        /// thirdKindButton gives `_xxxxxx___x__`, and any other state, firstKindButton or no active
        /// button, falls back to `_xxxxx_xxx_x___`.
        /// </summary>
        private _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_ SelectedKind
        {
            get
            {
                if(kindGroup.ActiveRadioButton == secondKindButton)
                    return _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_._xxxxx_xxxxx___x;
                if(kindGroup.ActiveRadioButton == thirdKindButton)
                    return _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_._xxxxxx___x__;
                return _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_._xxxxx_xxx_x___;
            }
        }

        /// <summary>
        /// XORs each character with a mask built from the key: the seed is the sum of the first
        /// four key characters, and character i uses (seed + i*7) % 255. With key "ABCD" the seed
        /// is 266, so index 0 uses mask 11 and index 1 uses mask 18; running the method twice with
        /// the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1]
                                             + key[2] + key[3]);
            var chars = text.ToCharArray();

            for(var index = 0; index < chars.Length; index++)
            {
                // The % binds tighter than ^, so the mask stays in 0..254 before it is XORed with
                // the character.
                chars[index] =
                    (char)(chars[index] ^ (seed + index*7)%255);
            }

            return new string(chars);
        }


        /// <summary>
        /// Also sets the description label's WidthRequest in BuildLayout: 400 - 100 = 300.
        /// </summary>
        private int windowWidth = 400;
        /// <summary>
        /// Field initializers run before the constructor body, so the title is ready when
        /// BuildLayout assigns it.
        /// </summary>
        private string windowTitle = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("3\u0017äàüý\u008FëÇ×Ó£®\u0099°" +
                    "\u008E\u0083ª\u009C\u009Dhdu7tNZYY", "\u009Ai\"QI\u0086"), 0, false);

        public _xxx_____xxxx__xxx__x_x_(WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx owner,
                                       _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x
                                           selectedLink)
        {
            editor = owner;
            link = selectedLink;
            // BuildLayout must come first because ShowLink writes to messageLabel and the radio
            // buttons it creates.
            BuildLayout ();
            ShowLink (selectedLink);
            __xx_______xx_xx__xx_x__();
            // ApplyKind is handed over as the callback run when the dialog's action is taken.
            ____xxxx_____xx_xx__x__x(ApplyKind);
        }

        /// <summary>
        /// The cast reads the Id from the link that ShowLink last stored.
        /// </summary>
        private void ApplyKind()
        {

            editor._________x_xxx__x_x_xx__(SelectedKind, ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)
                link).Id);
          
            // Disposes the dialog once the editor has the new kind, so it is used for one change
            // only.
            this.Dispose();
        }
        
        /// <summary>
        /// Stores the link, puts its `_x__x________x___x__x___` value into the message, then hides
        /// the button for the link's current kind and activates another. This leaves only the other
        /// two kinds to choose from.
        /// </summary>
        private void ShowLink(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x shownLink)
        {
            link = shownLink;
            messageLabel.Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
                Decode("", "ÒÓ\u008DÎ\t¸¨Ñ"),                
                new string[] { link._x__x________x___x__x___ });

            // For a current kind of `_xxxxx_xxx_x___`, firstKindButton is hidden and
            // secondKindButton is selected instead.
            if (link.Kind == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_._xxxxx_xxx_x___)
            {
                firstKindButton.Visible = false;
                secondKindButton.Active = true;

                
            }
            else if (link.Kind == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_._xxxxxx___x__)
            {
                firstKindButton.Active = true;
                thirdKindButton.Visible = false;
            }
            else if (link.Kind == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_._xxxxx_xxxxx___x)
            {
                firstKindButton.Active = true;
                secondKindButton.Visible = false;
                
            }
            else
                throw new Exception(Decode("ÉéøôðÊÎ\u0091ÓÖ¨©ô", "5A\u0012÷\u009A") +link.Kind.ToString());
            
            // Refreshes the description even if none of the Active assignments above changed the
            // active button, for example when that button was already active.
            UpdateDescription();            
        }

        private void BuildLayout()
        {
            base.Title = windowTitle;
            base.Width = windowWidth;
            messageLabel = new __xx____x__x_x_xx___x_();

            // Putting all three buttons in this group makes them mutually exclusive, and its
            // ActiveRadioButtonChanged event drives UpdateDescription.
            kindGroup = new RadioButtonGroup();

            firstKindButton = new ____xx_x_xx__x_________x(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", ""), 0, false))
                                                 {
                                                     Group = kindGroup,
                                                     MarginLeft = 20
                                                 };

            secondKindButton = new ____xx_x_xx__x_________x(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
                    Decode("\u008D¹¶²\u008A\u008BÝ¹jh~p{nE]^\u0005!.:2\u0003E&\0ðâ", "\u0099ñÈuV|,\u000E½¿"),
                    0, false))
                                                     {
                                                         Group = kindGroup,
                                                         MarginLeft = 20
                                                     };
            
            thirdKindButton = new ____xx_x_xx__x_________x(
                WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("\u0006 1;1\u0002B0\u0012àæèóÖÍÅÖý©¦¢º»Í¾\u0090\u009F",
                                                                    "ï\u00A0v;l\u0095¥³"),
                                                                    0, false))
                                                     {
                                                         Group = kindGroup
                                                     };

            
            // Word wrap and a fixed width request keep long descriptions inside the 400-wide
            // window.
            descriptionLabel = new __xx____x__x_x_xx___x_
                                   {
                                       Wrap = WrapMode.Word, MarginLeft = 20, MarginRight = 20,
                                       WidthRequest = windowWidth-100
                                   };


            // Vertical order is the message, then the row of kind buttons with a 20 margin below
            // it, then the description.
            var mainBox = new VBox();

            var kindBox = new HBox{MarginBottom = 20};
            mainBox.PackStart(messageLabel);
            kindBox.PackStart(firstKindButton);
            kindBox.PackStart(secondKindButton);
            kindBox.PackStart(thirdKindButton);
            mainBox.PackStart(kindBox);
            mainBox.PackStart(descriptionLabel);

            // Keeps the description in step with each change of selection, including the Active
            // assignments made later in ShowLink.
            kindGroup.ActiveRadioButtonChanged += (sender,
                                                               args) =>
                                                                {
                                                                    UpdateDescription();
                                                                };
            // Fills the description before any link is shown, using whatever SelectedKind reports
            // at this point.
            UpdateDescription();
            Content = mainBox;
        }


        /// <summary>
        /// Picks one of three localized descriptions for SelectedKind; the final branch covers
        /// `_xxxxx_xxx_x___` and any other value.
        /// </summary>
        private void UpdateDescription()
        {
            if (SelectedKind == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_._xxxxx_xxxxx___x)
                descriptionLabel.Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("°\u0092bf~\u007F1eEUU%,\u001B>0\u0001(\u001A\u001Bíçè¸ÉÝÛ×ý¥´\u00AD§µ\u0093\u009E\u0098\u0097n", "¼ôzÈ\u009FÓÛ9@\u008B!\u0001p"),                    
                    0, false);
            else if (SelectedKind == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_._xxxxxx___x__)
                descriptionLabel.Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("",
                                                        ""),                                                       
                                                       0, false);
            else
                descriptionLabel.Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("PrCE_P\u0010\u0006$24\u0006\r$\u001F\u0013àÏûøÌÈÉ\u009Bò¬¸¼¹³¢\u0088\u0087\u0098qcalvIC",
                                                        "P\u0012kFñ=«ìD"),                    
                    0, false);
        }
    }
}
