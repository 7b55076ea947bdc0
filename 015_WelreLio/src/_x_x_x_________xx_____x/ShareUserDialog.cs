/*
 * Dialog for picking a user to share brainId with. It lists the current members with their roles
 * as text, and offers every other user whose __x_xxx_x_xx__xx_xxx_x_x flag is set in a combo box.
 * Combo items are added in the same order as the candidates list, so the selected index maps
 * straight to a user. When there are candidates, the registered action stores the choice in
 * SelectedUser and closes. When there are none, the combo is disabled and only a closing action is
 * registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x;

public class ShareUserDialog: _x__xxx___xxx_xx__x_x_
{
    #region Public Properties

    /// <summary>
    /// Set only by the action registered when at least one candidate exists.
    /// </summary>
    public __x___xx_x_x___x_x____ SelectedUser { get; set; }

    #endregion

    #region Public Constructors

    public ShareUserDialog(Guid brainId)
    {
        Title = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("ÍùöòÊË\u009Dù©§\u00A0¥¸¥\u0088\u0091\u0096tf{8IM_^\\", "¹*®ö&½\u0012t"), 0, false);
        Width = 400;

        var uu = new VBox { Margin = 10 };

        Content = uu;

        uu.PackStart(new __xx_xx___xx_xx__xx___(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("NxysIJ\u001Ax*&?$;$\u000F\u0010\u0015ôæû¸ÎÁÇ×Ú´\u0086\u00AD¶³\u0096\u0084\u0085¬oTw{\u007FwE", "°?\u0002\u0018"), 0, false)));

        ComboBox qq = new __xxx___xx_x__x__xx_xx();

        uu.PackStart(qq);

        // Ids linked to brainId, except the one equal to
        // __x___xx_x_x___x_x____.__xxxx_xx_xx______x___x; they feed the member list and exclude
        // members from the candidates.
        var memberIds = __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___xx___xxx_____xx______
            .Where(pp => pp.__xxxx_x_x__x__x__ == brainId && pp.________xxx__xxx_x__xxxx != __x___xx_x_x___x_x____.__xxxx_xx_xx______x___x)
            .Select(pp => pp.________xxx__xxx_x__xxxx)
            .ToList();

        List<____x_x__x__xxxxx__xxx_x> roles = __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._x_xx____xx_x__xx_xxx();

        if (memberIds.Count > 0)
        {
            var tt = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("½hicyz\nhZV/4+\u0014?\0\u0005\u0004\u0016\u000B¨ÙüþäÆÜÛÑ²¥½½\u00A0\u008B\u008C\u0099\u0088kx`", "Yc\u0003:\u0014"), 0, false) + Environment.NewLine;

            foreach (var userId in memberIds)
            {
                // Single throws unless exactly one user has this id; the role lookup has the same
                // rule.
                var member = __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___x__x_xxxxxx_x_x_xx_xx.Single(user => user.__x__xx__xx__xx_xxxx__xx == userId);
                var role = roles.Single(rr => rr.___x_____xx___x____x_xxx == member._xxx_x___x_xx_x__xxxx_x);

                tt = tt + DecodeText("PW^¥¬₱º", "@sÅö\u008C:\u0084²\u009DÒh×ê") + member.__xx__xxxxx____x_xxx_x__ + DecodeText("¼\u008B", "") + role._x_xx_xx_xxx_xx_xxxxxx_x + DecodeText("`", ">õ!ó<D") + Environment.NewLine;
            }

            uu.PackStart(new __xx_xx___xx_xx__xx___ { Text = tt, MarginTop = 10 });
        }

        var candidates = __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___x__x_xxxxxx_x_x_xx_xx
            .Where(user => user.__x_xxx_x_xx__xx_xxx_x_x && !memberIds.Contains(user.__x__xx__xx__xx_xxxx__xx))
            .ToList();

        foreach (var pp in candidates)
        {
            var role = roles.Single(rr => rr.___x_____xx___x____x_xxx == pp._xxx_x___x_xx_x__xxxx_x);

            qq.Items.Add(pp.__xx__xxxxx____x_xxx_x__ + DecodeText("ðÿ", "Ûþ\u0096_´áà&*1!") + role._x_xx_xx_xxx_xx_xxxxxx_x + DecodeText("®", ""));
        }

        if (candidates.Count == 0)
        {
            qq.Items.Add(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("qU\"&>?q%\u0005\u001B\u0014ñìÑôýÊÙÝÎï\u0086\u00A0\u0097¹\u0080\u0082\u0086\u0090nfnz\\GH]L.3=", "¶îR=£p\"õ"), 0, false));
            qq.Sensitive = false;
        }

        // Index 0 is the first candidate, or the placeholder when the list is empty.
        qq.SelectedIndex = 0;

        if (candidates.Count > 0)
        {
            _xx_xxxx__x__xx_xx__xx_x();
            _x____x_xx_xxxx_xxx_xx(() =>
            {
                // ElementAt relies on the combo items and candidates sharing order and count.
                SelectedUser = candidates.ElementAt(qq.SelectedIndex);
                Close();
            });
            // Returning keeps the registration below for the empty case only.
            return;
        }

        // Leaves SelectedUser unset.
        _x____x_xx_xxxx_xxx_xx(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("}39 4\u000CG3\u0016\u0010æéÿ", ""), 0, false), () => Close());
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Seed from the first four key characters, then each character XORed with (seed + 7i) % 255.
    /// </summary>
    private static string DecodeText(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);

        char[] chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));

        return new string(chars);

    }

    #endregion
}
