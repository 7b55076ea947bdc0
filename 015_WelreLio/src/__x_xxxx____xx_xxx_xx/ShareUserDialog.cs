/*
 * ShareUserDialog lets the user pick someone to share an item with. It lists the users who already
 * have a share on the item, each with their server, and fills a combo box with the eligible users
 * who don't have one yet. Confirming stores the chosen user in SelectedUser and closes the dialog.
 * When nobody is eligible, the combo shows a single disabled entry, and the only action just
 * closes.
 */
using System;
using System.Linq;
using WelreLio.__x_xxxx____xx_xxx_xx;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxxx___x_x_x_x_x_xx___.___x_x_x_x_xx______;
using WelreLio._xxxx_xxx__x___xx_____._xxxxxx___xxxxxx_;
using WelreLio._xxxx_xxx__x___xx_____.__xxxxxx_x__x___x;
using WelreLio._xxxxx___xx__xx__x___.___xxxxxx_;
using Xwt;
namespace WelreLio.__x_xxxx____xx_xxx_xx {
  public class ShareUserDialog : ____x_______xxx_________ {


    public WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x SelectedUser {
      get;
      set;
    }

    public ShareUserDialog(System.Guid itemId ) {
      {
        base.Title = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("y-*>6\u0007I-\u001D\u0013ìùôÙüÅÂÁÕ¶ç\u0084¾ª\u0089\u0089", ""), 0, false);
        ((Xwt.Window)this).Width = 400;

        var layout = new Xwt.VBox();
        ((Xwt.Widget)layout).Margin = 10;
        base.Content = layout;
        layout.PackStart(new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("\u0095±¾\u008A\u0082\u0093Õ@b~wlClWX-<>#p6\t\u001F\u001FâüÎõþËÞÜÍ\u0094¨\u009D¬²\u0080¾\u009E", "då\u009DéÂ"), 0, false)));
        Xwt.ComboBox userCombo = new _x_x_xxxx_xx__xx_xxxx_();
        layout.PackStart(userCombo);

        // Collects the user ids of shares on this item, skipping shares whose user id equals a
        // static value on the user type. These ids decide both the summary and who is left out of
        // the combo.
        var sharedUserIds = (__xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_.____x_xx_xx___xx_xxxx__x).Where(share => (share._x__x_xxx___xxxxxx___x == itemId) && (share.__x_x__x___x_____xxxx__x != WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x._xx_x_x_x__xx_xx_x)).Select(share => share.__x_x__x___x_____xxxx__x).ToList();
        var servers = __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._xx_xxxx_x__xx____xx__xx();
        // Adds the summary label only when at least one user already has a share.
        if (sharedUserIds.Count > 0) {
          string summary = (WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "\u0018\u0094MùÄ"), 0, false)) + (System.Environment.NewLine);
          foreach (Guid userId in sharedUserIds) {
            // Single throws if a shared id matches no user or several users, and the server lookup
            // below has the same rule.
            WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x user = __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._xx_x__x__xxx_xx___xx_x.Single(candidate => candidate._xx_xxxx__xxxx__x___x == userId);
            WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x._xxx_xx__x__xx____xx__xx server = servers.Single(entry => ((WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.__x_xxx_x______xxx___)entry).___xx___x_xxxx___x___xx_ == user.__x_xxx_xxxx__xx____x_xx);
            summary = summary + Decode("Ü$+29\u2002\u0007", "Í5Â7íO\u001Cuì\u001A\rH\u008EÇoê") + user._____xxxx__xxxx___xx_ + Decode("9\u0008", "\u0019ÂËq") + server.__xxx_x__xxx___x__xx_x_ + Decode("1", "") + System.Environment.NewLine;
          }

          layout.PackStart(new _x___xx__x_xx_____ { Text = summary, MarginTop = 10 });
        }

        // A user is offered only if the boolean member is true and the user isn't already in
        // sharedUserIds.
        var availableUsers = (__xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._xx_x__x__xxx_xx___xx_x).Where(candidate =>
            candidate.__xxx_xx_xxxxx_x_x_xxxx_ && !sharedUserIds.Contains(candidate._xx_xxxx__xxxx__x___x)
          ).ToList();

        // Items are added in the same order as availableUsers, so a combo index maps straight to a
        // list position.
        foreach (WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x user in availableUsers) {
          WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x._xxx_xx__x__xx____xx__xx server = servers.Single(entry => ((WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.__x_xxx_x______xxx___)entry).___xx___x_xxxx___x___xx_ == user.__x_xxx_xxxx__xx____x_xx);
          userCombo.Items.Add(user._____xxxx__xxxx___xx_ + Decode("\u0086\u0085", "") + server.__xxx_x__xxx___x__xx_x_ + Decode("þ", "\u009FÝâw@Ûa¨y"));
        }

        // Adds a placeholder entry and disables the combo, so nothing can be chosen.
        if (availableUsers.Count == 0) {
          userCombo.Items.Add(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("\u00A0\u0086\u0093Å¯à\u0087°\u0087", ""), 0, false));
          ((Xwt.Widget)userCombo).Sensitive = false;
        }

        // Selects the first entry, which is the first available user or the placeholder.
        userCombo.SelectedIndex = 0;
        if(availableUsers.Count > 0){
          ___x_x___xx___x_xxxx_();
          __xx_x_x_xxxx____xx_x_(() =>
          {
            // SelectedUser is assigned only here, so callers can tell a confirmed choice from a
            // plain close.
            SelectedUser = availableUsers.ElementAt(userCombo.SelectedIndex);
            this.Close();
          });
          return;
        }
        // Without users, the action only closes and leaves SelectedUser untouched.
        __xx_x_x_xxxx____xx_x_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("ý³¹\u00A0´\u008CÇ³\u0096\u0090ehx", ""), 0, false), () =>
        {
          this.Close();
        });
      }
    }

    /// <summary>
    /// This is the same key-based XOR routine as in ChangeKindDialog, and it likewise needs at
    /// least four key characters.
    /// </summary>
    private static string Decode(string text, string key) {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }
  }
}
