/*
 * Builds a dialog for choosing a user for the entity identified by targetId. It collects the user
 * ids already linked to targetId and lists them with their group names in a summary label. Every
 * user whose `_xxxxx_xx_xxxxxx___xx__` flag is set and who is not already linked goes into a combo
 * box. Accepting stores the chosen user in `__x_x_x__x_x_xxxxxxxx_` and closes. With no
 * candidates, the combo shows a placeholder, is disabled, and the only action just closes.
 */
using System;
using System.Linq;
using Xwt;


namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class _____xxxxxx__xx_x_xx : _____xxx_xxxxx___xx_xx_
    {

        /// <summary>
        /// Assigned only by the accept callback, so it keeps its prior value when the dialog closes
        /// any other way.
        /// </summary>
        public WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx __x_x_x__x_x_xxxxxxxx_ { get; set; }
        

        /// <summary>
        /// Builds the whole dialog in the constructor; the combo, the candidate list and the
        /// callback all share the local availableUsers list.
        /// </summary>
        public _____xxxxxx__xx_x_xx(Guid targetId)
        {
            Title = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("CgtpL" +
                        "M\u001F{W)\"'>#\n\u0013\u0018\u000Bëø½ÎÈÜÃÓ", "¢â7Jh\u0088\u001BèV°"), 0, false);
            Width = 400;

            VBox mainBox = new VBox();
            mainBox.Margin = new WidgetSpacing(10, 10, 10, 10);

            Content = mainBox;

            mainBox.PackStart(new __xx____x__x_x_xx___x_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("",
                                            "\u00082£ò|"), 0, false)));

            ComboBox userCombo = new ______xx_xx_x____x_x_xxx();

            mainBox.PackStart(userCombo);

            
            #pragma warning disable 612
            var assignedUserIds = __x__x____xx__x___x___xx._x_xx_xx_xx_xx____x__xx_.__x_____xxxxxxx___xx_x_x
                .Where(entry => entry.__x___xxx_x__xxx_x_x___x == targetId &&
                                entry._x_x___x_xxx______x_x__x != WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx._xxxxx__x_xxxxxxx___x___)
                .Select(entry => entry._x_x___x_xxx______x_x__x).ToList();
            #pragma warning restore 612
            
            #pragma warning disable 612
            // Loaded once and searched for each user below, both in the summary and in the combo
            // entries.
            var groups = __x__x____xx__x___x___xx._x_xx_xx_xx_xx____x__xx_._xxxxxx____x_x_xx_x__x();
            #pragma warning restore 612

            // The summary label is added only when at least one user is already linked.
            if (assignedUserIds.Count > 0)
            {
                var summary = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("\u0007#040\u0001C7\u0013íæãòßÆÏÜÏ¯¼á\u0082µ" +
                                    "\u0081\u00AD\u009D\u0095mgx\u007FsCjQZ/2 !/", ""), 0, false) + Environment.NewLine;
                foreach (var userId in assignedUserIds)
                {
                    // Single throws unless exactly one user has this id, so each linked id must
                    // match one user.
                    var user =
                        __x__x____xx__x___x___xx._x_xx_xx_xx_xx____x__xx_._____xxxx_x_x_xxxx_x____.Single(candidate =>
                                                        candidate.___xxxxx__xx__xxxxxxx ==
                                                        userId);

                    // Each user's group is matched by casting every group to the group type and
                    // comparing ids; Single again requires exactly one match.
                    var group = groups.Single(candidateGroup =>
                                                          ((WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._x__xxx_xx______x_x_xx__)candidateGroup).
                                                              _x_____xxxx____x__x__xx_ ==
                                                          user.__x__xxx__xx__xxxx_____x);

                    
                    // Each line holds the user's name and, after a separator, the group's name,
                    // then ends with a newline.
                    summary = summary+Decode("ëòùÀÇ\u20CCÕ", "") + user.___x__x_x___x__x____x__x +
                            Decode("ïþ", "\u0006Âd¢&\u008F") + group._x_x_xxx_x_x_x_xx_x_x___ + Decode("W", "") +
                        Environment.NewLine;
                    
                    
                }

                mainBox.PackStart(new __xx____x__x_x_xx___x_() {Text = summary, MarginTop = 10});
            }
            
            
            // Candidates are users with the flag set who are not already linked to targetId; list
            // order fixes the combo order.
            var availableUsers = __x__x____xx__x___x___xx._x_xx_xx_xx_xx____x__xx_._____xxxx_x_x_xxxx_x____.Where(candidate =>
                                                      candidate._xxxxx_xx_xxxxxx___xx__ &&
                                                      !assignedUserIds.Contains(candidate.___xxxxx__xx__xxxxxxx)).ToList();

            foreach (var user in availableUsers)
            {
                var group = groups.Single(candidateGroup =>
                                                        ((WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._x__xxx_xx______x_x_xx__)candidateGroup)._x_____xxxx____x__x__xx_ ==
                                                        user.__x__xxx__xx__xxxx_____x);

                // Items are added in availableUsers order, so a combo index is also an index into
                // availableUsers, which the accept callback relies on.
                userCombo.Items.Add(user.___x__x_x___x__x____x__x +
                                                       Decode("ª¹", "&<ª}G\u0097\u001B") + group._x_x_xxx_x_x_x_xx_x_x___ + Decode("b", "{a{ò±üh7"));
            }
            
            // With no candidates, a single placeholder item is shown and the combo is disabled so
            // it cannot be picked.
            if(availableUsers.Count==0)
            {
                userCombo.Items.Add(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("",
                                                                "\u0088ÃÛ\u0002¿Gy:"), 0, false));
                userCombo.Sensitive = false;
            }

            // Index 0 is the first candidate or the placeholder, so the combo is never left
            // without a selection.
            userCombo.SelectedIndex = 0;
            
            if (availableUsers.Count > 0)
            {
                __xx_______xx_xx__xx_x__();
                ____xxxx_____xx_xx__x__x(() =>
                                    {
                                        // Works only because combo items and availableUsers share
                                        // the same order and length.
                                        __x_x_x__x_x_xxxxxxxx_ =
                                            availableUsers.ElementAt(userCombo.SelectedIndex);
                                        Close();
                                    });
            }
            else
            {
                // This overload also takes a text; its callback only closes and leaves the
                // property unset.
                ____xxxx_____xx_xx__x__x(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", ""), 0, false), ()=>{
                                                                                                                                                                                       Close();
                                                                                                                                                                                   });
            }
        }

        /// <summary>
        /// Same XOR scheme as in the link-kind dialog: seed is the sum of the first four key
        /// characters, and character i is XORed with (seed + i*7) % 255.
        /// </summary>
        private static string Decode(string text,
                                                string key)
        {
            var seed = (char)(key[0] + key[1]
                                             + key[2] + key[3]);
            var chars = text.ToCharArray();

            for(var index = 0; index < chars.Length; index++)
            {
                chars[index] =
                    (char)(chars[index] ^ (seed + index*7)%255);
            }

            return new string(chars);
        }
    }
}
