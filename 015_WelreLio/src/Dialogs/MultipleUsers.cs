/*
 * Lets the user pick another online user for an object that other users have locked. The
 * constructor reads the current session's locks, users and identities. Each user holding a lock on
 * the object, other than the system user, is shown by name and email in a text box. A combo box is
 * filled with online users who hold no such lock. Combo entries are added in the same order as
 * availableUsers, so the OK handler maps the selected index straight back to a User, stores it in
 * SelectedUser and closes.
 */
using System;
using System.Linq;
using Xwt;
using WelreLio.Client;
using WelreLio.Data.Interfaces;
using WelreLio.Data.Algebras;
using WelreLio.Data.GameElements;
namespace WelreLio.Dialogs
{
    public class MultipleUsers : BaseDialog
    {
        public User SelectedUser { get; set; }
        public MultipleUsers(Guid objectId)
        {
            {
                Title = Localizer.GetText(Decode("\u0084®¯¹³\u0084Ä²\u0090oh}p]@I^MQ2c\02\u0016\u0005\u0015", ""), 0, false);
                Width = 400;
                VBox mainBox = new VBox();
                mainBox.Margin = (WidgetSpacing)10;
                Content = mainBox;

                mainBox.PackStart(new TextBox(Localizer.GetText(Decode("ó×¤\u00A0¼½Ï«\u0087\u0099\u0092viRyBGZXIj\u001875\u0005\u0004\u001A4\u001FàåäöëòÂçÂ¬ª\u0084¸", ""), 0, false)));
                ComboBox userCombo = new ThemedComboBox();
                mainBox.PackStart(userCombo);

                // Lock entries for this object, minus the system user, reduced to their user ids;
                // this list drives both the text listing and the exclusion from the combo.
                var lockingUserIds = Session.Current.Locks.Where(entry => entry.ObjectId == objectId && entry.UserId != User.SystemUserId).Select(entry => entry.UserId).ToList();
                var identities = Session.Current.GetIdentities();
                if (lockingUserIds.Count > 0)
                {
                    var text = Localizer.GetText(Decode("", ""), 0, false) + Environment.NewLine;
                    foreach (var userId in lockingUserIds)
                    {
                        // Single throws if the id matches no user or several, and the identity
                        // lookup keyed by the user's IdentityKey behaves the same way.
                        var user = Session.Current.Users.Single(candidate => candidate.Id == userId);
                        var identity = identities.Single(item => ((IdentityRecord)item).Key == user.IdentityKey);
                        text += Decode("", "!\u0081\u0090{ë§ÛÎ") + user.Name + Decode("21", "\t#\u00A0E\u0010¬") + identity.Email + Decode("b", "h_\u0090òIÍ§/=9Ñ") + Environment.NewLine;
                    }
                    mainBox.PackStart(new TextBox()
                    {
                        Text = text,
                        MarginTop = 10
                    });
                }
                var availableUsers = Session.Current.Users.Where(candidate => candidate.IsOnline && !lockingUserIds.Contains(candidate.Id)).ToList();
                foreach (var user in availableUsers)
                {
                    var identity = identities.Single(item => ((IdentityRecord)item).Key == user.IdentityKey);
                    userCombo.Items.Add(user.Name + Decode("\u001Em", "/±\u0090ÌçìcÃ©") + identity.Email + Decode("\u0095", ""));
                }

                // With nobody available, the combo gets one placeholder entry and is disabled, so
                // index 0 below selects that placeholder rather than a user.
                if (availableUsers.Count == 0)
                {
                    userCombo.Items.Add(Localizer.GetText(Decode("¹lm\u007FuF\u0006l^R+87\u0018\u0003\u0004\u0001\0\u0012÷¤ß÷ÞÂÉÝÏ«¦¾¶²¤\u008F\u0090\u0095wgdd", "\u007F&)/bñ¬r"), 0, false));
                    userCombo.Sensitive = false;
                }
                userCombo.SelectedIndex = 0;
                if (availableUsers.Count > 0)
                {
                    AddCancelButton();
                    AddOkButton(() =>
                    {
                        // Combo index 1 is availableUsers[1], because both were filled in the same
                        // loop and in the same order.
                        SelectedUser = availableUsers.ElementAt(userCombo.SelectedIndex);
                        Close();
                    });
                }
                else
                    AddOkButton(Localizer.GetText(Decode("\u0001?%,0\u0008C7\u001Aìêõû", "V\u0007?¦É¹üÚí1"), 0, false), () => Close());
            }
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
    }
}
