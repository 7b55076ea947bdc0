using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._xx_x_____x___x;
using WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class SelectUserDialog : _xx__x___xx____xx__x_x
    {
        public ___x____xxxx_x_xxx____xx _____x_x___xx_x__xxx_x
        {
            get;
            set;
        }

        public SelectUserDialog(Guid targetId)
        {
            base.Title = __xx__x___x__x__x_x____x.GetText(Decode("÷Ó\u00A0¤\u00A0±ó§\u0083\u009D\u0096rmNu~K^\\Mn\u0013'!0\u0006", "`}il"), 0, false);
            base.Width = 400.0;
            Xwt.VBox layout = new Xwt.VBox();
            layout.Margin = 10.0;
            Content = layout;
            layout.PackStart(new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(Decode("\u0014>?\t\u0003\u0014TÂààùîÁêÑÚ¯²\u00A0¡ò°\u008F\u009D\u009DcsOv\u007FL__Lk)\u001E-5\u0001=\u001F", "%\u0008*ø"), 0, false)));
            Xwt.ComboBox userCombo = new _____x_x__x___x_xx__x_xx();
            layout.PackStart(userCombo);
            List<Guid> memberIds = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x.__x__x___xx_x____x_x___.Where((____xx_x_____x_x_xx__x__ membership) => membership._xxx___x___xxxxxxx___xxx == targetId && membership.___x___x_xx_x__x__xxxx_ != ___x____xxxx_x_xxx____xx.GuestUserId).Select((____xx_x_____x_x_xx__x__ membership) => membership.___x___x_xx_x__x__xxxx_).ToList();
            List<_x_x_xxxxxxx___xxx__> organizations = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x.GetServers();
            if (memberIds.Count > 0)
            {
                string text = __xx__x___x__x__x_x____x.GetText(Decode("ÛÏÌØÔ¥ç\u0093¿±\u008A\u009F\u0096»aj\u007FbpQ\u0002gR$\u000E :1\u000B\u001C\u001B\u0017çÆíöóÖÄÅË", ""), 0, false) + Environment.NewLine;
                foreach (Guid userId in memberIds)
                {
                    ___x____xxxx_x_xxx____xx user = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._x_x___x_xx___x__xxx__x.Single((___x____xxxx_x_xxx____xx candidate) => candidate.UserId == userId);
                    _x_x_xxxxxxx___xxx__ organization = organizations.Single((_x_x_xxxxxxx___xxx__ entry) => ((ServerAccount)entry).___xxx_x___x_xx____x_ == user._________x_xxxxxx__x____);
                    text = text + Decode("ð÷þÅÌ⃑Ú", "j\u009ByQØû") + user._x_xxx____x_xxxx_x_xx_x + Decode("\u001Dl", "") + organization.Name + Decode("Õ", "\t\u001A+®ü©") + Environment.NewLine;
                }
                layout.PackStart(new ______x_x_xxx______x__x
                {
                    Text = text,
                    MarginTop = 10.0
                });
            }
            List<___x____xxxx_x_xxx____xx> candidates = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._x_x___x_xx___x__xxx__x.Where((___x____xxxx_x_xxx____xx user) => user.IsSignedIn && !memberIds.Contains(user.UserId)).ToList();
            foreach (___x____xxxx_x_xxx____xx candidate in candidates)
            {
                _x_x_xxxxxxx___xxx__ organization = organizations.Single((_x_x_xxxxxxx___xxx__ entry) => ((ServerAccount)entry).___xxx_x___x_xx____x_ == candidate._________x_xxxxxx__x____);
                userCombo.Items.Add(candidate._x_xxx____x_xxxx_x_xx_x +
                    Decode("\u001Fn", "ëÌí\u00982p\u0080m,Ú") +
                    organization.Name +
                    Decode("¬", "5Ný\u0004«¹\u00ADz\u008B\t'ê*ùáNi"));
            }
            if (candidates.Count == 0)
            {
                userCombo.Items.Add(__xx__x___x__x__x_x____x.GetText(Decode(">èéãùú\u008AèÚÖ¯´«\u0094¿\u0080\u0085\u0084\u0096t)@z]GNXLV)#57#\n\u0013\u0018\u000Bëøà", "ó\u0018sú,ì"), 0, false));
                userCombo.Sensitive = false;
            }
            userCombo.SelectedIndex = 0;
            if (candidates.Count > 0)
            {
                _x_xx_x___xxxxxxxx_xxx();
                ___x___xx____xxxx___x_(delegate
                {
                    _____x_x___xx_x__xxx_x = candidates.ElementAt(userCombo.SelectedIndex);
                    Close();
                });
            }
            else
            {
                ___x___xx____xxxx___x_(__xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false), delegate
                {
                    Close();
                });
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
