/*
 * Builds a dialog for choosing a user for the item identified by sharedItemId. Users already
 * linked to that item in the access list are listed in a label. The combo box lists each flagged
 * user who is not already linked, labelled with user and profile text. When candidates exist, the
 * delegate handed to the base class stores the chosen user in SelectedUser and closes. Otherwise
 * the combo is disabled, and the only action closes without setting SelectedUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_x__x____xx_x___x__.__x___xx_xx_xx_xx_x____x;
using Xwt;
using WelreLio._x__xxx_______xxx_x_x_x_x;
using WelreLio._x_xx______xx_xx_x_x_x___;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class UserSelectionDialog : _xxx_x_xxxx___x___xx_x
    {
        public WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx SelectedUser
        {
            get;
            set;
        }

        public UserSelectionDialog(Guid sharedItemId)
        {
            this.Title = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("û¯¬¸´\u0085Ç³\u009F\u0091i~qZAJ_BP1b\u00073\u0015\u0004\n", ",\u0092¤\\L"), 0, false);
            this.Width = 400.0;
            VBox vBox = new VBox();
            vBox.Margin = 10.0;
            this.Content = vBox;
            vBox.PackStart(new ____xx_x______x_xx__x_(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "ôïþwhéñ\u0005\u001D4"), 0, false)));
            ComboBox comboBox = new _xx_x_x____xx____xxxxxxx();
            vBox.PackStart(comboBox);
            // Collects the ids of users holding access to this item, excluding one fixed id
            // defined on the user type; these ids are both listed and removed from the candidates.
            List<Guid> existingUserIds = (from access in this._x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.___xx___xxx_xx_x_x_x___
                                          where access._x__x_xxxxxxxx_x_xx___ == sharedItemId && access.___xxx___x____xx____xx_ != WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx._x_xx__x______x_xxx_xx_x
                                          select access.___xxx___x____xx____xx_).ToList<Guid>();
            // All profiles are fetched once and then searched for each user below.
            List<WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_.__xxxx___xx__xxx_xxx___x> profiles = this._x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.__x_x___x___x_x_______x();
            // The already-linked section is added only when at least one such user exists.
            if (existingUserIds.Count > 0)
            {
                string existingText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", ""), 0, false) + Environment.NewLine;
                using (List<Guid>.Enumerator idEnumerator = existingUserIds.GetEnumerator())
                {
                    while (idEnumerator.MoveNext())
                    {
                        Guid userId = idEnumerator.Current;
                        // Single throws InvalidOperationException if a linked id matches no user
                        // or more than one, and the profile lookup on the next line behaves the
                        // same way.
                        WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx user = this._x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__._xx_x_xxxx__x_x__x_____x.Single(candidate => candidate._x_x__x___x_x__x__xxxx_x == userId);
                        WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_.__xxxx___xx__xxx_xxx___x profile = profiles.Single((WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_.__xxxx___xx__xxx_xxx___x entry) => ((WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_.EntityBase)entry)._x____x___x__xx_x_xxx_x == user._x__xxx_xx_xxxx_x__xx_xx);
                        existingText = existingText + Decode("JQX_¦₯´", "") + user._x_xxxx_x____xx__x__ + Decode("âá", "]\u008CÅ\u0013×-\\>") + profile.__x_x__xx___x_xx___xxx_ + Decode("\u0094", "7-E\u0014öÆ\u001A") + Environment.NewLine;
                    }
                }
                vBox.PackStart(new ____xx_x______x_xx__x_
                {
                    Text = existingText,
                    MarginTop = 10.0
                });
            }
            // Candidates need the boolean flag set and must not already be linked; their order
            // here fixes the combo order.
            List<WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx> candidates = (from candidate in this._x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__._xx_x_xxxx__x_x__x_____x
                                                                                                               where candidate.____xx___xxxxx_x__x___ && !existingUserIds.Contains(candidate._x_x__x___x_x__x__xxxx_x)
                                                                                                               select candidate).ToList<WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx>();
            using (List<WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx>.Enumerator candidateEnumerator = candidates.GetEnumerator())
            {
                while (candidateEnumerator.MoveNext())
                {
                    WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx user = candidateEnumerator.Current;
                    WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_.__xxxx___xx__xxx_xxx___x candidateProfile = profiles.Single((WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_.__xxxx___xx__xxx_xxx___x entry) => ((WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_.EntityBase)entry)._x____x___x__xx_x_xxx_x == user._x__xxx_xx_xxxx_x__xx_xx);
                    // Items are added in the same order as candidates, so a combo index is also an
                    // index into candidates.
                    comboBox.Items.Add(user._x_xxxx_x____xx__x__ + Decode(".=", "") + candidateProfile.__x_x__xx___x_xx___xxx_ + Decode("æ", "8£U\u009EÖïU%"));
                }
            }
            // With no candidates, a single placeholder entry is shown and the combo is made
            // insensitive so it cannot be changed.
            if (candidates.Count == 0)
            {
                comboBox.Items.Add(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "¸\u0081x(\u008E$)ý"), 0, false));
                comboBox.Sensitive = false;
            }
            // Index 0 is the first candidate, or the placeholder when there are none.
            comboBox.SelectedIndex = 0;
            if (candidates.Count > 0)
            {
                this.__xxx_xx_______xx_x___();
                base.___xxx_xxxxx____x__xxx__(delegate
                {
                    // Relies on the matching order: combo index 2, for example, selects
                    // candidates[2].
                    this.SelectedUser = candidates[comboBox.SelectedIndex];
                    this.Close();
                });
                return;
            }
            // This delegate is registered with its own caption and only closes the dialog.
            base.___xxx_xxxxx____x__xxx__(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("¬\u0080\u0088pd|7cF@VY/", "\u0006±cÓsQ\u0092¤Úóý"), 0, false), delegate
            {
                this.Close();
            });
        }

        /// <summary>
        /// Uses the same XOR scheme: each character is XORed with (sum of the first four key
        /// characters + 7*i) % 255, so the key must be at least four characters long.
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
