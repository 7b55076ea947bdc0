/*
 * GuardedCloseDialog refuses window close requests unless its AllowClose flag is set, and
 * ChangeKindDialog asks the user to move one item to a different kind. ChangeKindDialog builds its
 * widgets first, then loads the item, which hides the radio button for the item's current kind and
 * preselects another. Each change of the radio selection rewrites the description text. When the
 * action passed in the constructor runs, the chosen kind and the item's Id go to the controller,
 * and the dialog is disposed.
 */
using System;
using WelreLio.__x_xxxx____xx_xxx_xx;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio._xxxx_xxx__x___xx_____.__xxxxxx_x__x___x;
using WelreLio._xxxxx___xx__xx__x___.___xxxxxx_;
using Xwt;
namespace WelreLio.__x_xxxx____xx_xxx_xx {
  /// <summary>
  /// Blocks close requests by default, because the auto-property AllowClose starts false.
  /// </summary>
  public class GuardedCloseDialog : _xxx_xx_x_x_xxxxxxx__x__ {

    public bool AllowClose {
      get;
      set;
    }

    public override bool ___x__x_xx__xxxx_xx_xxx {
      get {
        {
          return true;
        }
      }
    }

    /// <summary>
    /// A close request succeeds only while AllowClose is true; callers must set the flag before
    /// closing.
    /// </summary>
    protected override bool OnCloseRequested() {
      return AllowClose;
    }
  }
}
namespace WelreLio.__x_xxxx____xx_xxx_xx {
  using global::WelreLio._xxxx_xxx__x___xx_____;
  using global::WelreLio._xxxx_xxx__x___xx_____.__xxxxxx_x__x___x;
  public class ChangeKindDialog : ____x_______xxx_________ {

    private WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ clientController;
    private WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ currentItem;
    private Xwt.Label headerLabel;
    private Xwt.Label descriptionLabel;
    private Xwt.RadioButtonGroup kindGroup;
    private Xwt.RadioButton firstKindButton;
    private Xwt.RadioButton secondKindButton;
    private Xwt.RadioButton thirdKindButton;

    /// <summary>
    /// With the second or third button active, this returns that button's kind. In every other
    /// case, including the first button or no active button, it returns the kind that SetItem
    /// treats as the first case.
    /// </summary>
    private WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x SelectedKind {
      get {
        if (kindGroup.ActiveRadioButton == secondKindButton) {
          return global::WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.__xxx_xx_xx___xx_xx_x;
        }
        if (kindGroup.ActiveRadioButton == thirdKindButton) {
          return global::WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.__xxx_xxx__xx_xx___xx__x;
        }
        return global::WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.__xxx_xxxxx_xx___xx_xx_;
      }
    }
    /// <summary>
    /// Sets the window width, and the description label's width request is derived from it: 400 -
    /// 100 = 300.
    /// </summary>
    private int dialogWidth = 400;
    private string dialogTitle = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("I}zNFW\u0019}--==\u0004#\u0006\u0018\u0019ÀâóõÏÀ\u0080áÕ·¦´", ""), 0, false);

    public ChangeKindDialog (WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ controller, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ item)
      : base() {
            clientController = controller;
      currentItem = item;
      // BuildLayout must run before SetItem, because SetItem writes to headerLabel and the radio
      // buttons, which BuildLayout creates.
      this.BuildLayout();
      SetItem(item);
      ___x_x___xx___x_xxxx_();
      // Receives ApplyKind as a callback, so the selection is only applied when that action fires.
      __xx_x_x_xxxx____xx_x_(new global::System.Action(ApplyKind));
    }

    /// <summary>
    /// Reads only the first four characters of key, so key needs at least four. Their sum, cut to a
    /// char, is the seed.
    /// </summary>
    private static string Decode(string text, string key) {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        // Because % binds tighter than ^, each char is XORed with (seed + i*7) % 255. For example,
        // with a seed of 100, position 0 uses 100, position 1 uses 107 and position 30 uses 310 %
        // 255 = 55. Running the same key over the result again gives back the input.
        chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }
    /// <summary>
    /// Casts the item to EntityBase to get its Id, which assumes every item passed in derives from
    /// it.
    /// </summary>
    private void ApplyKind() {
      clientController._xx____xx__xx_x______x_x(SelectedKind, ((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase) currentItem).Id);
      // Disposes the dialog right after the controller call, so the dialog can't be reused.
      this.Dispose();
    }

    private void SetItem(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ newItem) {
      currentItem = newItem;
      headerLabel.Text = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "qâ±_\u000BB"), new string[] {currentItem.____x_xxxxxx_x__x_xx_xxx});

      // For each known kind, hides that kind's button and activates a visible one, so the
      // preselected choice always differs from the current kind.
      if (currentItem.Kind == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.__xxx_xxxxx_xx___xx_xx_) {
        ((Xwt.Widget) firstKindButton).Visible = false;
        secondKindButton.Active = true;
      } else if (currentItem.Kind == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.__xxx_xxx__xx_xx___xx__x) {
        firstKindButton.Active = true;
        ((Xwt.Widget) thirdKindButton).Visible = false;
      } else if (currentItem.Kind == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.__xxx_xx_xx___xx_xx_x) {
        firstKindButton.Active = true;
        ((Xwt.Widget) secondKindButton).Visible = false;
      }
      else {
        // An item with a kind outside the three handled values makes SetItem, and so the
        // constructor, throw.
        throw new global::System.Exception(Decode("", "") + currentItem.Kind.ToString());
      }

      this.UpdateDescription();
    }

    private void BuildLayout() {
      base.Title = dialogTitle;
      base.Width = dialogWidth;
      headerLabel = new _x___xx__x_xx_____();
      kindGroup = new Xwt.RadioButtonGroup();
      firstKindButton = new _x_x__x__x_x_xx__xx_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("", ".àÀZÔ"), 0, false)){Group = kindGroup, MarginLeft = 20};
      secondKindButton = new _x_x__x__x_x_xx__xx_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("", ""), 0, false)){Group = kindGroup, MarginLeft = 20};
      thirdKindButton = new _x_x__x__x_x_xx__xx_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "Zýä#ú'=¶\rÐ\u000B|È"), 0, false)){Group = kindGroup};
      // Only the first two buttons and the description get a 20-pixel left margin.
      descriptionLabel = new _x___xx__x_xx_____() {Wrap = global::Xwt.WrapMode.Word, MarginLeft = 20, MarginRight = 20, WidthRequest = dialogWidth - 100};

      var layout = new Xwt.VBox();
      var buttonRow = new Xwt.HBox{MarginBottom = 20};
      layout.PackStart(headerLabel);
      buttonRow.PackStart(firstKindButton);
      buttonRow.PackStart(secondKindButton);
      buttonRow.PackStart(thirdKindButton);
      layout.PackStart(buttonRow);
      layout.PackStart(descriptionLabel);

      // Keeps the description in step with every later change of the active button.
      kindGroup.ActiveRadioButtonChanged += delegate {
        this.UpdateDescription();
      };
      // Sets an initial description before SetItem picks a button. SetItem calls UpdateDescription
      // again once the preselection is made.
      this.UpdateDescription();

      Content = layout;
    }

    /// <summary>
    /// Follows the same mapping as SelectedKind, so the final branch also covers the case where no
    /// button is active.
    /// </summary>
    private void UpdateDescription() {
      if (SelectedKind == global::WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.__xxx_xx_xx___xx_xx_x) {
        descriptionLabel.Text = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "Ç¬³tN1z"), 0, false);

      }
      else if (SelectedKind == global::WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.__xxx_xxx__xx_xx___xx__x) {
        descriptionLabel.Text = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("", ""), 0, false);
      }
      else {
        descriptionLabel.Text = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("àÂÓÕ¯\u00A0à\u0096´\u0082\u0084\u0096\u009DKn`qXJK]WXh\u0003;)\u000F\u0008\u001C3\u001BöïáóÑÜÆÙÓ", "\"ÑÆéöï"), 0, false);
      }
    }
  }
}
