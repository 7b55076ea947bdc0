/*
 * Dialog that, for a given brainId, shows existing members as text and offers other flagged users
 * in a combo box. Members come from access entries that match the id. Every user and account
 * lookup uses Single, so each must match exactly one record. When candidates exist, OK stores the
 * chosen user in SelectedUser and closes. When there are none, the combo shows a disabled
 * placeholder and the only action closes.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_ {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xwt;
    public class SelectUserDialog : __x_x_x_xxxx________x_xx {
        /// <summary>
        /// Set only by the OK action when candidates exist; otherwise it keeps its default.
        /// </summary>
        public WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___ SelectedUser { get; set; }

        public SelectUserDialog(Guid brainId) {
            this.Title = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("XJK]WXh\u000E<4\r\u001A\u00156\u001DæãæôÕ\u0086ûßÉ¨®", "ê£\u0012{3r¨Ë\u0096"), 0, false);
            this.Width = 400.0d;
            VBox layout = new VBox();
            layout.Margin = 10.0d;
            this.Content = layout;
            layout.PackStart(new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("\u008F»¸\u008C\u0088\u0089Û¿ld}jEfMVS6$%v\u000C\u0003\u0001\u0011\u0018öÈóôñÐÂÇî®\u009B¶¸¾°\u0084", "P>DøßD"), 0, false)));
            ComboBox userCombo = new ___x_x_x_xx__xx__xx____();
            layout.PackStart(userCombo);
            // Collects user Guids from access entries whose id equals brainId, skipping those
            // whose user field equals the static value on the user type; duplicates are kept.
            List<Guid> memberIds = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x.__x_x_x____x__xxx_xxx__x.Where(delegate (WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx.___xx____x__xx__xxxxxxxx access) {
                return access._x___x_____x_xxx_xxx___x == brainId && access._xx__x_xx_xxxxxx__x != WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___._x_xx__xx_xx__xxxxxx_x__;
            }).Select(delegate (WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx.___xx____x__xx__xxxxxxxx access) {
                return access._xx__x_xx_xxxxxx__x;
            }).ToList<Guid>();
            List<WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x_x_x___x_x_xx__xx_> accounts = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._x__xx__xxxxx___xxxx_();
            // The member label is added only when at least one member exists; each line joins a
            // user field and the matching account's field with decoded separators.
            if (memberIds.Count > 0) {
                String membersText = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "\n0É¡Yc"), 0, false) + Environment.NewLine;
                foreach (Guid userId in memberIds) {
                    // Single throws if no user, or more than one, has this Guid; the account
                    // lookup below follows the same rule.
                    WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___ user = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._xx_x_x_x___xx___xx_xx__.Single(delegate (WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___ candidate) {
                        return candidate._x_x_____xx______x_____ == userId;
                    });
                    WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x_x_x___x_x_xx__xx_ account = accounts.Single((WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x_x_x___x_x_xx__xx_ entry) => ((WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x__xxxx__x_xxxx__xxx___)entry)._x_x__x_x__xx_x___xxxxx == user._xx_x_x_x__x_x_xx_x__xx_);
                    membersText = membersText + Decode("\u009Aáèïö\u20FFÄ", "") + user._xxxxx______x__xxxx__x + Decode("ðÿ", "") + account.________x__xx_x___x_x___ + Decode("\u0011", "åú\u0010G") + Environment.NewLine;
                }
                layout.PackStart(new _x_x__xxxx_x_xx_xx_x____ { Text = membersText, MarginTop = 10.0d });
            }
            // Candidates are users with the flag set who are not already members; their order
            // fixes the order of the combo items.
            List<WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___> candidates = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._xx_x_x_x___xx___xx_xx__.Where(delegate (WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___ candidate) {
                return candidate._x___x_x__xxx___x_xxx_x_ && !memberIds.Contains(candidate._x_x_____xx______x_____);
            }).ToList();
            foreach (WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___ candidate in candidates) {
                WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x_x_x___x_x_xx__xx_ account = accounts.Single(delegate (WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x_x_x___x_x_xx__xx_ entry) {
                    return ((WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x__xxxx__x_xxxx__xxx___)entry)._x_x__x_x__xx_x___xxxxx == candidate._xx_x_x_x__x_x_xx_x__xx_;
                });
                // Items are added in candidate order, so a combo index maps straight back into
                // candidates in the OK action.
                userCombo.Items.Add(candidate._xxxxx______x__xxxx__x + Decode("xw", "k'*\u009B:ÇÖ©Oz") + account.________x__xx_x___x_x___ + Decode("\u0081", "aÀ\u0008~ÙDb;"));
            }
            // With no candidates, a single placeholder item is added and the combo disabled, so
            // index 0 below still has an item.
            if (candidates.Count == 0) {
                userCombo.Items.Add(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("\u008E¸¹³\u0089\u008AÚ¸ke~kzgNWT7'$y\u0010\n-\u0017\u001EèüæùóÅÇóÚ£¨»»¨\u0090", "=\u0017à\u0095¼"), 0, false));
                userCombo.Sensitive = false;
            }
            userCombo.SelectedIndex = 0;
            if (candidates.Count > 0) {
                _xxx_xx_x_x_xxx_x__xxx();
                __x_____x___xx__xxxx__(delegate {
                    // Reads the selection when OK fires, not at construction.
                    this.SelectedUser = candidates.ElementAt(userCombo.SelectedIndex);
                    this.Close();
                });
                // Returns so the close-only action below is not also registered.
                return;
            }
            // Reached only with no candidates: registers a labelled action that just closes,
            // leaving SelectedUser unset.
            __x_____x___xx__xxxx__(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode(",\0\u0008÷åÿ¶ÜÇÃ×Þ®", "u\u008A2<jIc´j¤\u0010ã"), 0, false), delegate {
                this.Close();
            });
        }
        /// <summary>
        /// Same mask as ChangeKindDialog.Decode, but the seed sums the key's first two and next two
        /// characters separately, wrapping each pair to 16 bits; the total is the same modulo
        /// 65536.
        /// </summary>
        private static string Decode(string cipher, string key) {
            Char seed = (Char)(((Char)(key[0] + key[1])) + ((Char)(key[2] + key[3])));
            Char[] chars = cipher.ToCharArray();
            for (Int32 i = 0; i < chars.Length; i++) {
                chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new String(chars);
        }
    }
}
