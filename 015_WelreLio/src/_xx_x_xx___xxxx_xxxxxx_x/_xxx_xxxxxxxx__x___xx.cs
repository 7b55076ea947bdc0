/*
 * A dialog that offers users who are not yet members under a given owner id. It gathers the user
 * ids of that owner's existing members and lists those users, with their matching entry, in a
 * label. It then fills a combo box with every user whose boolean flag is set and who is outside
 * that set. When at least one candidate exists, the inherited confirm hook stores the chosen user
 * in the public property and closes. Otherwise the combo holds one disabled placeholder and the
 * only action closes the dialog without setting the property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x;
using WelreLio._xxxxx___xxxx___xxx_xxx_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class _xxx_xxxxxxxx__x___xx : _x___x__xxxxxxxxx__x_
    {
        /// <summary>
        /// Assigned only by the confirm action when a candidate user was chosen.
        /// </summary>
        public _xxxx_xx_x_xx_x__xxx_xxx _xxxxx__xxxx__xx_x_x_xx { get; set; }

        /// <summary>
        /// Same character-wise XOR reversal as in the other dialog: seed is the sum of the key's
        /// first four chars, and char i is XORed with (seed + 7·i) % 255.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public _xxx_xxxxxxxx__x___xx(Guid ownerId)
        {
            Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt(
                "§\u0083\u0090\u0094o`" + " VtLEB]~%.;.\u000C\u001D^#\u0017" + "ñàö",
                "D[»\u0088" + "T\u000B\u001B;A"), 0, false);
            Width = 400d;
            var box = new VBox();
            box.Margin = (WidgetSpacing)10d;
            Content = box;
            box.PackStart(new _xxxx_x___xx_xxxxx___xxx(
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt(
                    "aERV./a\u00155\u000B" + "\u0004\u0001\u001CÁäíúéÍ" +
                    "Þ\u009FëÚª¨·¯£\u008A" + "\u0093\u0098\u008Bhy@tqP^Tj*",
                    ""), 0, false)));
            ComboBox userCombo = new _x__x__x__xxxx____x_____();
            box.PackStart(userCombo);
            // Collects the user ids of members whose owner field equals ownerId, skipping those
            // whose id equals the static value on the user type. These users are listed as already
            // present and kept out of the combo.
            List<Guid> existingUserIds = _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx.__x____xx__x_xxx__xx_x
                .Where(member => member.__xxxxxxxxx_xxxxx___ == ownerId &&
                                 member.__xxx_x__x_x_xxxx_____x_ != _xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_)
                .Select(member => member.__xxx_x__x_x_xxxx_____x_)
                .ToList();
            // Fetched once and searched in both loops below for the entry whose key matches each
            // user's field.
            List<___xx__xxx____xxx__xx__> entries = _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_xxx____x___x_x__xxx_x();

            if (existingUserIds.Count > 0)
            {
                var message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt(
                    "",
                    "µm\u0011ú\u0002" + "cÔdkMÛ×\n¥ëMê"), 0, false) + Environment.NewLine;
                foreach (Guid userId in existingUserIds)
                {
                    // Single throws if no user or more than one user has this id, and the entry
                    // lookup below works the same way. So every listed member must resolve to
                    // exactly one user and exactly one entry.
                    var user = _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_x_x_xx___xx__x_xxxx__
                        .Single(candidate => candidate._x_x__xxxxx_x__x__x___xx == userId);
                    var entry = entries
                        .Single(item => item.____xx_xx__xxx__xxx___x_ == user._xx_xxx___xx_x__xxxx___x);
                    message += Decrypt("", "M¶¯àtÏ\u0083>ß" + "&ò¿éÑÂ") + user.__x__xx__xx_x_xxx__xxxx_ +
                               Decrypt("\u008A\u0099", "$½@\u0088y»O\u009E" + "³ØÄ") + entry._xxxx_xx__xxx_x_____x_xx +
                               Decrypt("¦", "ªãÐ0\u009DÇs]") + Environment.NewLine;
                }
                box.PackStart(new _xxxx_x___xx_xxxxx___xxx() { Text = message, MarginTop = 10 });
            }

            // Candidates keep the source collection's order, and the combo items below are added
            // in that same order, so combo index i names availableUsers[i].
            List<_xxxx_xx_x_xx_x__xxx_xxx> availableUsers = _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_x_x_xx___xx__x_xxxx__
                .Where(candidate => candidate.__xx_xx__x_x_xxx_xxxxx__ &&
                                    !existingUserIds.Contains(candidate._x_x__xxxxx_x__x__x___xx))
                .ToList();
            foreach (_xxxx_xx_x_xx_x__xxx_xxx user in availableUsers)
            {
                var entry = entries
                    .Single(item => item.____xx_xx__xxx__xxx___x_ == user._xx_xxx___xx_x__xxxx___x);
                userCombo.Items.Add(user.__x__xx__xx_x_xxx__xxxx_ +
                                    Decrypt("*9", "I~\u0086»" + "6Îi\u009E") +
                                    entry._xxxx_xx__xxx_x_____x_xx +
                                    Decrypt("ÿ", ""));
            }
            // With no candidate, one placeholder item keeps the combo from being empty, and the
            // combo is disabled so it cannot be changed.
            if (availableUsers.Count == 0)
            {
                userCombo.Items.Add(
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decrypt("", ""), 0, false));
                userCombo.Sensitive = false;
            }
            // Index 0 is the first candidate, or the placeholder when there is none.
            userCombo.SelectedIndex = 0;
            if (availableUsers.Count > 0)
            {
                _xx_x__x_x_______xx_x_xx();
                _x___xxx_xxxxxxxxx_x_xx_(() =>
                {
                    // Depends on the combo and the list sharing one order. The placeholder never
                    // reaches here because this handler is registered only when candidates exist.
                    _xxxxx__xxxx__xx_x_x_xx = availableUsers.ElementAt(userCombo.SelectedIndex);
                    Close();
                });
            }
            else
            {
                // Without candidates, a labelled action that only closes is registered, so the
                // public property is never assigned.
                _x___xxx_xxxxxxxxx_x_xx_(
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt(
                        "®\u0086\u008Evf~9]DBP_-",
                        ""), 0, false),
                    new Action(() => { Close(); }));
            }
        }
    }
}
