/*
 * Builds a picker for users not yet linked to the given brain id. It shows a label listing the
 * users already linked, each with a profile field, and a combo of the remaining eligible users.
 * The submit action stores the chosen user in SelectedUser and closes. When no user is eligible,
 * the combo is disabled with a placeholder and submitting only closes.
 */
using System;
using System.Linq;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

/// <summary>
/// Dialog where a user that is not yet assigned to the given brain can be chosen.
/// </summary>
public class UserPickerDialog : __xx__xx___x____x_______
{
    /// <summary>
    /// Assigned only inside the submit callback, and only when at least one user was available.
    /// </summary>
    public WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ SelectedUser { get; set; } // The selected user, if any. Or null.

    public UserPickerDialog(Guid brainId)
    {
        {
            Title = _x__x__x_xx_x__x_x.GetText(DecodeString("\u007F+(<89K/\u001B\u0015îûê×þÇÄÇ×´é\u009A¼¨\u008F\u008F", ""), 0, false);
            Width = 400d;

            var vbox = new Xwt.VBox() { Margin = 10d };

            Content = vbox;

            vbox.PackStart(new ____x_x_xx_x_x_xxx__x__x(_x__x__x_xx_x__x_x.GetText(DecodeString("F`q{qB\u0002pR.'<3\u001C\u0007\u0008\u001D\u000Cîó\u00A0ÆùÏÏÒÌþ¥®»®\u008C\u009D¤\u0098\u00AD\u007FcwOM", ""), 0, false)));

            Xwt.ComboBox userCombo = new __x_xxxx_xx_xx___x__xx_();

            vbox.PackStart(userCombo);

            // Collects user ids of entries for this brain, skipping entries whose user id equals
            // the static _x__xx_x_xx__x_xx_____ value.
            var assignedUserIds = __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xxx_x_x__xxx___x_x__xx
                .Where(entry => entry._xxx__x_xxx_____xx__xxx == brainId && entry._xx_x______xx_xxxx_xx != WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_._x__xx_x_xx__x_xx_____)
                .Select(entry => entry._xx_x______xx_xxxx_xx)
                .ToList();

            var profiles = __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._x__xx_xx_xx__x_xxxx__();

            // The assigned-users label is added only when at least one entry matched.
            if (assignedUserIds.Count > 0)
            {
                var assignedText = _x__x__x_xx_x__x_x.GetText(DecodeString("", ""), 0, false) + Environment.NewLine;

                foreach (var userId in assignedUserIds)
                {
                    // Single throws if no user, or more than one, has this id; the profile lookup
                    // below applies the same rule to the EntityBase id.
                    var user = __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_.__x_x___x___xxxx__xxxxx_.Single(candidate => candidate.___xx_________x_xx == userId);
                    var profile = profiles.Single(item => ((WelreLio._x_x___x_xx_xx_xx______x.EntityBase)item)._x_x_xx_xxx__xx_xx__x_x == user._xxxxx__xx_xx_xxxx____x_);
                    assignedText += DecodeString("", "Ë©¹z\u0017¼\u0098îÂmß") + user._xxxxxxx__x__xx_xxx____x + DecodeString("¾\u008D", "^\nïFEì¦*\u0017E") + profile._xxxxxxx_____xxx_x_x_ + DecodeString("ð", "x#1\r,") + Environment.NewLine;
                }

                vbox.PackStart(new ____x_x_xx_x_x_xxx__x__x() { Text = assignedText, MarginTop = 10d });
            }

            // A user is eligible if its _xx____x_xxxx__xxx_x_xx flag is set and its id is not in
            // the assigned list.
            var availableUsers = __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_.__x_x___x___xxxx__xxxxx_.Where(candidate => candidate._xx____x_xxxx__xxx_x_xx && !assignedUserIds.Contains(candidate.___xx_________x_xx)).ToList();

            // Items are added in availableUsers order, which lets the submit callback map
            // SelectedIndex back to a user; with users A, B, C and B assigned, the combo shows A
            // then C, and index 1 picks C.
            foreach (var user in availableUsers)
            {
                var profile = profiles.Single(item => ((WelreLio._x_x___x_xx_xx_xx______x.EntityBase)item)._x_x_xx_xxx__xx_xx__x_x == user._xxxxx__xx_xx_xxxx____x_);
                userCombo.Items.Add(user._xxxxxxx__x__xx_xxx____x + DecodeString("ix", "Hîe¬±¼íZ³u£") + profile._xxxxxxx_____xxx_x_x_ + DecodeString("#", "8¸\u008B\u008D\nöX®"));
            }

            // The placeholder keeps index 0 valid for the selection below even with no users, and
            // disabling the combo stops it from being changed.
            if (availableUsers.Count == 0)
            {
                userCombo.Items.Add(_x__x__x_xx_x__x_x.GetText(DecodeString("\u00173\0\u0004\0\u0011SÇãýöÓÂïÖß¬¿¿¬ñ¨\u0082µ\u009FgceqpHLXz!*?\"0\u0011\u001F", "yðX\u0090ðüÇxpRx"), 0, false));
                userCombo.Sensitive = false;
            }

            userCombo.SelectedIndex = 0;

            if (availableUsers.Count > 0)
            {
                _xxxxx___x_____x__x_x___();

                _x__xxx___xx_x____x__xxx(() =>
                {
                    SelectedUser = availableUsers.ElementAt(userCombo.SelectedIndex);

                    Close();
                });
            }
            else
            {
                // With no eligible users, the submit action takes a label argument and only
                // closes, so SelectedUser keeps its initial value.
                _x__xxx___xx_x____x__xxx(_x__x__x_xx_x__x_x.GetText(DecodeString("", "cßiûóHÂlÄ"), 0, false), () =>
                {
                    Close();
                });
            }
        }
    }

    /// <summary>
    /// Uses the same scheme as the question dialog: each character is XORed with (seed + 7 × index)
    /// mod 255, where the seed is the sum of the key's first four characters.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
