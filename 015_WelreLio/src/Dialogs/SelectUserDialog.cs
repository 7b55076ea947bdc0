/*
 * Lets the user pick an active workspace user who is not yet a member of the given brain. It
 * gathers the user ids that already hold a membership of that brain, skipping User.NoUserId, and
 * shows them with their account names in a label. The drop-down is filled with the remaining
 * active users. If none remain, it shows a disabled placeholder and only a closing button.
 * Otherwise OK stores the chosen User in SelectedUser and closes.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.UI;
using WelreLio.Core;
using WelreLio.UI.Controls;
using WelreLio.Services;
using WelreLio.Model;
using WelreLio.Model.Accounts;
using System.Linq;

namespace WelreLio.Dialogs
{

    public class SelectUserDialog : ButtonDialog
    {
        public User SelectedUser
        {
            get;
            set;
        }

        public SelectUserDialog(Guid brainId)
        {
            Title = Localizer.GetText(Decode("ÑõÂÆÞß\u0091\u0085¥»´\u0091\u008C±\u0094\u009Dixzo\u000C}YCR ", "«ÚÄJela>?"), 0, false);
            Width = 400;
            VBox box = new VBox() { Margin = 10 };
            Content = box;
            box.PackStart(new TextLabel(Localizer.GetText(Decode("\u000B?<\u0008\u0004\u0015WÃïáúïÆëÒÛÐ³£\u00A0õ±\u008C\u009C\u0092\u009DrLwxM\\^Cj*\u001F*4\u0002<\0", ""), 0, false)));

            ComboBox userCombo = new DropDownBox();
            box.PackStart(userCombo);

            // A user with two memberships of this brain would appear twice in the member list
            // below.
            List<Guid> memberIds = Workspace.Current.BrainMemberships.Where(membership => membership.BrainId == brainId && membership.UserId != User.NoUserId)
                .Select(membership => membership.UserId).ToList();
            List<Account> accounts = Workspace.Current.GetAccounts();
            if (memberIds.Count > 0)
            {
                string text = Localizer.GetText(Decode("êÜÝ¯¥¶ö\u009C\u008E\u0082\u009B\u0088fKr{pSC@\u0015\u0016!5\u00111\t\0\u001C\rèæè×þÇÄÇ×´´", ""), 0, false) + Environment.NewLine;
                foreach (Guid userId in memberIds)
                {
                    // Single throws when an id matches no user or more than one, and the same
                    // holds for the account lookup, so users and accounts must match their ids
                    // exactly once.
                    User user = Workspace.Current.Users.Single(candidateUser => candidateUser.Id == userId);
                    Account account = accounts.Single(candidateAccount => ((IdentifiedEntity)candidateAccount).EntityId == user.AccountId);

                    text += Decode("AHOV]₦«", "") + user.Name + Decode("ÇÆ", "¶Ó©³«×\u008F!*") + account.Name + Decode("R", "ó\r\u0019a") + Environment.NewLine;
                }

                box.PackStart(new TextLabel() { Text = text, MarginTop = 10 });
            }

            // Entries go into the drop-down in the same order as availableUsers, which lets the OK
            // handler map SelectedIndex straight back to a User.
            List<User> availableUsers = Workspace.Current.Users.Where(candidateUser => candidateUser.IsActive && !memberIds.Contains(candidateUser.Id)).ToList();
            foreach (User user in availableUsers)
            {
                Account account = accounts.Single(candidateAccount => ((IdentifiedEntity)candidateAccount).EntityId == user.AccountId);

                userCombo.Items.Add(user.Name + Decode("¯¾", "\u001Bú[\u001E¿\u008A}") + account.Name + Decode("\u0097", "Ûç6Ä\u0093\u0097"));
            }

            if (availableUsers.Count == 0)
            {
                userCombo.Items.Add(Localizer.GetText(Decode("ÇãðôðÁ\u0083÷Ó\u00AD¦£²\u009F\u0086\u008F\u009C\u008Fl}>YqdHWS5! 8<\u0008*\u0011\u001Aïòàáï", "0Zc\u0095"), 0, false));
                userCombo.Sensitive = false;
            }

            // Selects the first entry, which is the placeholder when no user is available.
            userCombo.SelectedIndex = 0;

            // With no candidates there is nothing to confirm, so no Cancel is added and the single
            // button only closes, leaving SelectedUser null.
            if (availableUsers.Count > 0)
            {
                AddCancelButton();
                AddOkButton(() =>
                {
                    // For example, with three available users and the second one chosen,
                    // SelectedIndex 1 picks availableUsers[1].
                    SelectedUser = availableUsers.ElementAt(userCombo.SelectedIndex);
                    Close();
                });
            }
            else
            {
                AddOkButton(Localizer.GetText(Decode("\u00048 /\r\u0007^4\u001Fëïöö", "\u0016ÊH\u001D"), 0, false), () =>
                {
                    Close();
                });
            }
        }

        /// <summary>
        /// Each char is XORed with (a + 7·i) mod 255, where a is the sum of the key's first four
        /// chars cast to char. Applying the same call again restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            {
                char a = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    {
                        chars[i] = (char)(chars[i] ^ ((a + i * 7) % 255));
                    }
                }

                return new string(chars);
            }

        }
    }
}
