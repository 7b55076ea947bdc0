/*
 * Builds a dialog for picking a user to share one resource with. The constructor collects the ids
 * of users who already hold a permission on the resource, leaving out one fixed id, and lists
 * those members with their account names. It fills a combo with the remaining users whose flag is
 * set, adding them in candidates-list order so that the selected index maps back into that list on
 * confirm. With no candidates, the combo holds a single disabled placeholder and the only action
 * closes the dialog without setting SelectedUser.
 */
using System;
using System.Linq;

using WelreLio;
using WelreLio.___x__x____x______xx_xxx___;
using WelreLio._xx_x___x__x__xxx___xx.___xx__xxx_x____x__xxxx_._xx_xx__x__xxx__x_;
using WelreLio._xx_x___x__x__xxx___xx.___xx__xxx_x____x__xxxx_._x___xxx_x_x__x____;
using WelreLio._xx_x___x__x__xxx___xx.___xx__xxx_x____x__xxxx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.___x__xx____x_x_x_xx_._xxxx_x_x_xx_x_;
using WelreLio.___xxxx____x___x___xx_x_.___xxxx_____;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio.___xxxx____x___x___xx_x_._x___x___x__x__;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._xxxx_x_x_xx_x_;
using WelreLio.___xxxx____x___x___xx_x_._x_x__x_xxx___xxxxxx_xx_;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____ {
    public class ShareWithUserDialog : _xx___xx____x_xxx__x__x {
        /// <summary>
        /// Assigned only when the dialog is confirmed while at least one candidate exists.
        /// </summary>
        public WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_ SelectedUser {
            get;
            set;
        }

        public ShareWithUserDialog(Guid resourceId) {
            Title = _x___x_xx____xxx_x_xxx__.GetText(Decode("¼ifbz{\riYWP5(\u00158\u0001\u0006\u0005\u0019\n«ØúîÍÍ", "$È\u0019ò*\u0011|."), 0, false);
            Width = 400;

            var box = new VBox();
            box.Margin = 10;
            Content = box;
            box.PackStart(new _xxxx__xxx_xx_____xxx_(_x___x_xx____xxx_x_xxx__.GetText(Decode("", ""), 0, false)));
            var userCombo = new _xx_____xx___x_x_xxxxx_x();
            box.PackStart(userCombo);

            // Ids of users with a permission on resourceId, excluding the one fixed id it is
            // compared against. These count as existing members.
            var memberIds = _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.____x_xx_x___xxx____xx__.Where(permission => permission._xx___xx_xx_xxxx__x__xx_ == resourceId && permission.__xx_x__x__xxx__xxxxx__x != _x_x__x_xxx___xxxxxx_xx_._xx_xx_xxx__x___xx_x__x_).Select(permission => permission.__xx_x__x__xxx__xxxxx__x).ToList();
            var accounts = _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._xx___xxx___x____xx_x_x();
            if (memberIds.Count > 0) {
                var membersText = _x___x_xx____xxx_x_xxx__.GetText(Decode("", ""), 0, false) + System.Environment.NewLine;
                foreach (var userId in memberIds) {
                    // Single requires exactly one match, so each member id must belong to one user
                    // and each user to one account; zero or several matches throw.
                    var member = _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.___x_x_xx__x__x_xxx___.Single(user => user.__x_______x__xxx__x_ == userId);
                    var account = accounts.Single(candidate => ((_xx_xxxxx_x__xxx____xxx)candidate).___xx__x_xxx_xx____xxx_x == member._x__x_____x_______x_xxx_);
                    membersText += Decode("", "S§7zh>M!T½\"K") + member._xxxx_x_x_xxx_xx__x_x___ + Decode("sr", "'6-È\u009D\u008B") + account.__xx_xxxx__xxx__x_x___x + Decode("\u001A", "Ã\"Ôx÷?\r0v") + System.Environment.NewLine;
                }
                box.PackStart(new _xxxx__xxx_xx_____xxx_ { Text = membersText , MarginTop = 10});
            }

            // Candidates are users whose flag is set and who are not already members, so no
            // existing member is offered again.
            var candidates = _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.___x_x_xx__x__x_xxx___.Where(user => user._x__xxxx_xx_x_______x_x && !memberIds.Contains(user.__x_______x__xxx__x_)).ToList();
            foreach (var candidateUser in candidates) {
                var account = accounts.Single(candidate => ((_xx_xxxxx_x__xxx____xxx)candidate).___xx__x_xxx_xx____xxx_x == candidateUser._x__x_____x_______x_xxx_);
                userCombo.Items.Add(candidateUser._xxxx_x_x_xxx_xx__x_x___ + Decode("&%", "ákQg¾\u001E~#pèû\r\u009AÇ") + account.__xx_xxxx__xxx__x_x___x + Decode("ó", "£ÁB3\u0080;þM*\u0012à'\u0089"));
            }
            // The placeholder keeps the combo non-empty, so setting index 0 below stays valid, and
            // disabling the combo stops any selection.
            if (candidates.Count == 0) {
                userCombo.Items.Add(_x___x_xx____xxx_x_xxx__.GetText(Decode("\u0094¾¿\u0089\u0083\u0094ÔAa\u007Fxm@mPY.=!\"s*\u00043\u001DäîúüóÍËÝùÜ¥¢¡µ\u0096\u009A", "\u008B)@Û°"), 0, false));
                userCombo.Sensitive = false;
            }
            userCombo.SelectedIndex = 0;

            if (candidates.Count > 0) {
                __x_xx__xxxx_x_xx();
                ___xxxxxx_x_xx_(() => {
                    // The index maps straight into candidates because the combo items were added
                    // in the same order.
                    SelectedUser = candidates.ElementAt(userCombo.SelectedIndex);
                    Close();
                });
            } else {
                // With no candidates, this action only closes the dialog and leaves SelectedUser
                // unset.
                ___xxxxxx_x_xx_(_x___x_xx____xxx_x_xxx__.GetText(Decode("", ""), 0, false), () => {
                    Close();
                });
            }
        }

        /// <summary>
        /// The same XOR routine as in the kind dialog. The mask for char i is (sum of the key's
        /// first four chars as a char + 7*i) % 255.
        /// </summary>
        private static System.String Decode(System.String text, System.String key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++) 
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }
    }
}
