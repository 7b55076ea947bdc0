/*
 * Dialog that switches a game rating between the Dislikes, Likes and OtherSubject types through a
 * SubjectExchange. The constructor builds three grouped radio buttons and a description text.
 * SetRating then hides the radio for the rating's current type and preselects another one. OK
 * passes the chosen type and the rating's Id to ChangeGameType and disposes the dialog.
 * SelectedType is read back from whichever radio is active, and UpdateDescription rewrites the
 * description whenever the group's active button changes.
 */
using System;
using Xwt;
using WelreLio.Client;
using WelreLio.Data.Algebras;
using WelreLio.Utils;

namespace WelreLio.Dialogs
{
    public class SetGameType : BaseDialog
    {
        Label nameLabel, descriptionLabel;
        SubjectExchange subjectExchange;
        GameRating rating;
        RadioButtonGroup typeGroup;
        RadioButton dislikesRadio, likesRadio, otherSubjectRadio;
        const int DialogWidth = 400;
        /// <summary>
        /// Decode is static, which lets this field initializer call it before the constructor body
        /// runs BuildLayout.
        /// </summary>
        string title = Localizer.GetText(Decode("4\u001E\u001Féãô´âÀÎØÚ¡\u0080»·\u0084£\u0087\u0094\u0090kl<MISBP", ""), 0, false);

        /// <summary>
        /// Any state other than the likes or other-subject radio being active, including no active
        /// radio at all, reads as Dislikes.
        /// </summary>
        GameTypes SelectedType
        {
            get
            {
                if (typeGroup.ActiveRadioButton == likesRadio)
                    return GameTypes.Likes;
                if (typeGroup.ActiveRadioButton == otherSubjectRadio)
                    return GameTypes.OtherSubject;
                return GameTypes.Dislikes;
            }
        }
        public SetGameType(SubjectExchange exchange, GameRating gameRating)
        {
            subjectExchange = exchange;
            rating = gameRating;
            BuildLayout();
            SetRating(gameRating);
            AddCancelButton();
            AddOkButton(() =>
            {
                // rating holds the value stored by SetRating, so the change applies to the rating
                // that was passed to the constructor.
                subjectExchange.ChangeGameType(SelectedType, rating.Id);
                Dispose();
            });
        }

        void SetRating(GameRating newRating)
        {
            rating = newRating;
            nameLabel.Text = Localizer.GetText(Decode("", "Úc¾XÑ¸\u0017Ó×"), rating.Name);
            // The current type is never offered: Dislikes preselects Likes, the other two kinds
            // preselect Dislikes, and any other kind throws.
            if (rating.Kind == GameTypes.Dislikes)
            {
                dislikesRadio.Visible = false;
                likesRadio.Active = true;
            }
            else if (rating.Kind == GameTypes.OtherSubject)
            {
                dislikesRadio.Active = true;
                otherSubjectRadio.Visible = false;
            }
            else if (rating.Kind == GameTypes.Likes)
            {
                dislikesRadio.Active = true;
                likesRadio.Visible = false;
            }
            else throw new Exception(Decode("", "ÑV9pÀ\u00A0¥\u0001d") + rating.Kind.ToString());
            // Refreshes the description for the radio chosen above, even if setting Active raised
            // no change event.
            UpdateDescription();
        }


        /// <summary>
        /// returns the decoded string for the specified string and key
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255);
            return new string(chars);
        }

        void BuildLayout()
        {
            Title = title;
            Width = DialogWidth;
            nameLabel = new TextBox();
            typeGroup = new RadioButtonGroup();
            dislikesRadio = new ThemedRadioButton(Localizer.GetText(Decode("T~\u007FICT\u0014\u0002 .8:\u0001 \u001B\u0017äÃçôðÌÍ\u009FöÐ´\u00A0µ·", ""), 0, false)) {Group = typeGroup, MarginLeft = 20 };
            likesRadio = new ThemedRadioButton(Localizer.GetText(Decode("òÔ¥§½¾Î¤\u0086\u0094\u0092cnYpNCj\\]/%6v\u000B\u001F\u001D\u0011", ""), 0, false)) {Group = typeGroup, MarginLeft =  20 };
            otherSubjectRadio = new ThemedRadioButton(Localizer.GetText(Decode("çÃÐÔÐ¡ã\u0097³\u0083\u0087\u0097\u0092µocp_KH\\XYk\u00182=", "5Ý\u000B\u0085Äç\u0003_Â"), 0, false)) {Group = typeGroup };
            // Requests 400 - 100 = 300 units of width, with 20-unit margins on both sides.
            descriptionLabel = new TextBox { Wrap = WrapMode.Word, MarginLeft = 20, MarginRight = 20, WidthRequest = DialogWidth - 100 };
            var mainBox = new VBox();
            var radioBox = new HBox { MarginBottom = 20 };
            mainBox.PackStart(nameLabel);
            radioBox.PackStart(dislikesRadio);
            radioBox.PackStart(likesRadio);
            radioBox.PackStart(otherSubjectRadio);
            mainBox.PackStart(radioBox);
            mainBox.PackStart(descriptionLabel);
            // Hooked before the call below, which runs before SetRating picks a radio, so the
            // first text matches whatever SelectedType reports at that point.
            typeGroup.ActiveRadioButtonChanged += (sender, args) => UpdateDescription();
            UpdateDescription();
            Content = mainBox;
        }

        /// <summary>
        /// ensures the description is updated
        /// </summary>
        void UpdateDescription()
        {
            if (SelectedType == GameTypes.Likes)
                descriptionLabel.Text = Localizer.GetText(Decode("", "z!\u0084Ã;'\u0001"), 0, false);
            else if (SelectedType == GameTypes.OtherSubject)
                descriptionLabel.Text = Localizer.GetText(Decode("", ""), 0, false);
            else
                descriptionLabel.Text = Localizer.GetText(Decode("\u008D¹¶²\u008A\u008BÝ¹jh~p{nE]^\u0005!.:2\u0003E<\u0016òêïùØÆÙÒÊÖ¶¹½´\u008C", "'9G\"¼´)(\u001E"), 0, false);
        }
    }
}
