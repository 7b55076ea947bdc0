/*
 * Builds a dialog for picking one user to add for the given target. The constructor lists the
 * users already tied to targetId, fills a combo box with the remaining users whose flag is set,
 * and wires a confirm action. When confirmed, the action stores the selected user in the public
 * property and closes the window. All visible text is produced by running encoded strings through
 * Decode and then the GetText lookup.
 */
using System;
using System.Linq;
using WelreLio;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using WelreLio._x_xxx__xx_xxx___;
using Xwt;


namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class _______x_xxx_x__x__xx___ : __x_x__xx__xxxx______
    {
        /// <summary>
        /// Set only by the confirm action, and only when at least one user was offered; otherwise
        /// it keeps whatever value it had before.
        /// </summary>
        public __xx_xxxxx_x______x__ _xx_____xxxxxx_x___x_xxx { get; set; }


        /// <summary>
        /// The whole layout, the data queries and the button wiring happen here, so the dialog is
        /// complete once construction returns.
        /// </summary>
        public _______x_xxx_x__x__xx___(Guid targetId) : base()
        {
            {
                Title = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("ó×¤\u00A0¼½Ï«\u0087\u0099\u0092viRyBGZXIj\u001F;-\u000C\u0002", "Ö\u0082\u001BC;§½¯"), 0, false);
                Width = 400;

                var vBox = new VBox
                {
                    Margin = 10
                };


                Content = vBox;

                vBox.PackStart(new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("4\u001E\u001Féãô´âÀÀÙÎ¡\u008A±º\u008F\u0092\u0080\u0081ÒWn~|CSoV_,??,\u000B\t>\r\u0015áÝÿ", ""), 0, false)));
                ComboBox userComboBox = new __xxx_x_xx__x_____x_xx_();
                vBox.PackStart(userComboBox);


                // Gathers the user ids of entries whose target matches targetId, leaving out
                // entries whose user id equals the constant member; no Distinct is applied, so a
                // repeated id stays repeated.
                var existingUserIds = __x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___.___xx__xx___x__x__xx__x_
                    .Where(entry => entry._x_xxx___xxxxx_xx__x_xx == targetId)
                    .Where(entry => entry.__x__xxxxxxx__x__x___x__ !=
                                    __xx_xxxxx_x______x__._x__xxx_xxxx___x_x__xxxx)
                    .Select(entry => entry.__x__xxxxxxx__x__x___x__).ToList();

                // Fetched once and reused below to resolve each user's account by matching keys.
                var accounts = __x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x_xxx_xx_xx_x_____xx_x();

                // The summary label is added only when some user is already tied to the target.
                if (existingUserIds.Count > 0)
                {
                    string message = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("BduwMN\u001EtV*# ? \u000B\u000C\u0019\u0008êÿ¼ÍÈÂèÚÐ¯¥¦±±\u0081¬\u0097\u0098l\u007F\u007Fll", "ÕÀ\u001DRâÄá\u009A\"U[5M"), 0, false) +
                                Environment.NewLine;

                    foreach (var userId in existingUserIds)
                    {
                        // Single throws if no user, or more than one user, has this id; the
                        // account lookup on the next line behaves the same way.
                        var user = __x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x___x_x_x__x_x__x__x_x.Single(candidate => candidate.__x__x___x_x_x__x_xxx_x_ == userId);
                        var account = accounts.Single(
                            candidate => candidate._x_xxx_xxx_xxx__x_x_xxx ==
                                         user._xxxx_x____x___x_xx__xx);
                        // Each line is built from a decoded prefix, the user's name field, a
                        // separator, the account field and a closing piece.
                        message += Decode("ÀÇÎÕÜ…+", "") +
                              user._xx_____xx_x_xxxxx_x + Decode("XW", "") +
                              account._x_xx__xxxxxxxx__x__xx_ + Decode("\u0003", "") +
                              Environment.NewLine;
                    }

                    vBox.PackStart(new __xxx__x______x_x__x() { Text = message, MarginTop = 10 });
                }


                // Keeps users whose flag is true and who are not already tied to the target; the
                // list order must match the combo items, because the confirm action maps the
                // selected index back into this list.
                var availableUsers = __x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x___x_x_x__x_x__x__x_x
                    .Where(user => user._xxx___x_xxx_x_xx_x_ &&
                                   !existingUserIds.Contains(
                                       user.__x__x___x_x_x__x_xxx_x_))
                    .ToList();
                foreach (var user in availableUsers)
                {
                    var account = accounts.Single(
                        candidate => candidate._x_xxx_xxx_xxx__x_x_xxx ==
                                     user._xxxx_x____x___x_xx__xx);
                    // Item i in the combo corresponds to availableUsers[i].
                    userComboBox.Items.Add(user._xx_____xx_x_xxxxx_x + Decode("=\u000C", "÷©\u008EìÑ6ãWE") +
                                           account._x_xx__xxxxxxxx__x__xx_ + Decode(".", "l\u0082ÄSKÀw"));
                }

                // A disabled placeholder item keeps the combo non-empty, so setting SelectedIndex
                // to 0 below still has an item to select.
                if (availableUsers.Count == 0)
                {
                    userComboBox.Items.Add(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u0092´\u0085\u0087\u009D\u009E/KgyrWNsZ#(;;(M$\u001E9\u001BâäàòÍÇÑÛÿ¦¯¼¯\u008F\u009C\u009C", ""), 0, false));
                    userComboBox.Sensitive = false;
                }

                userComboBox.SelectedIndex = 0;
                // Example: with three available users and index 2 selected, confirming stores the
                // third user and closes the dialog.
                if (availableUsers.Count > 0)
                {
                    _______xxxx_xxxxx_x_xx_();
                    _xx____x____x___x___x_xx(
                        () =>
                        {
                            _xx_____xxxxxx_x___x_xxx =
                                availableUsers.ElementAt(userComboBox.SelectedIndex);
                            Close();
                        });
                }
                else
                {
                    // With nobody to add, the only action is a button with its own label that
                    // closes the dialog and leaves the property unset.
                    _xx____x____x___x___x_xx(_xx___x_xx__x__xx_xxxxx_.GetText(Decode(">öþå÷ñ\u0088îÕÕ¡¬¼", "zðDÌ¡\u008EA.\u0012\u0087Ú,^"), 0, false),
                        () =>
                        {
                            Close();
                        });
                }
            }
        }

        /// <summary>
        /// Adds the first four key characters into a char, which wraps at 16 bits, then XORs each
        /// character i with (keySum + 7·i) % 255. For example, a keySum of 300 gives masks of 45 at
        /// i=0 and 52 at i=1. Because XOR undoes itself, encoding and decoding are the same
        /// operation.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            var keySum = (char)(key[0] + key[1] + key[2] + key[3]);
            var data = encoded.ToCharArray();
            for (var i = 0; i < data.Length; i++
                )
            {
                data[i] = (char)(data[i] ^ ((keySum + (i * 7)) % 255));
            }
            return new string(data);
        }
    }
}
