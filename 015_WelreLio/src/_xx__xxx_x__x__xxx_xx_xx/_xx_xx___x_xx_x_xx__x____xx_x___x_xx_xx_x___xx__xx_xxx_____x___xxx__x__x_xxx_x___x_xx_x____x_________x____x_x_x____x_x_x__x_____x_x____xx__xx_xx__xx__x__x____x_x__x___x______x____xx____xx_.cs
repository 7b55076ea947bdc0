/*
 * Builds four Xwt prompts: three dialogs that keep a confirm button insensitive until both of
 * their check boxes are on, and a notification whose registered action closes it and then makes
 * one further call. Most shown text comes from _x_xxxx____xxx_x__x_x__x.GetText, fed by each
 * class's private DecodeString. Each dialog's constructor runs InitializeComponent first, which
 * creates the check boxes and sets the initial button state, and only then subscribes to their
 * Toggled events.
 */
using System;
using Xwt;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;
using WelreLio.____x___xxxxx_x_xx_xxxx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
  /// <summary>
  /// The caller supplies the title directly; showExtraNote decides whether a second label is packed
  /// between the message and the check boxes.
  /// </summary>
  public class DoubleConfirmationDialog : _x___x_xx_x_xxxxx_xx_xx {
    private CheckBox _firstCheckBox;
    private string _title;
    private CheckBox _secondCheckBox;
    private bool _showExtraNote;

    public DoubleConfirmationDialog(string title, bool showExtraNote) {
      _title = title;
      _showExtraNote = showExtraNote;
      InitializeComponent();

      // Subscribing here, after InitializeComponent, is required because the check boxes are null
      // until that method creates them.
      _firstCheckBox.Toggled += (sender, e) => {
        UpdateConfirmButton();
      };

      _secondCheckBox.Toggled += (sender, e) => {
        UpdateConfirmButton();
      };
    }

    /// <summary>
    /// The button becomes sensitive only when both boxes are On; unticking either one disables it
    /// again.
    /// </summary>
    private void UpdateConfirmButton() {
      __xx_xxxx__xx__x_xx_xx_x.Sensitive = _firstCheckBox.State == CheckBoxState.On && _secondCheckBox.State == CheckBoxState.On;
    }

    private void InitializeComponent() {
      Title = _title;
      Width = 350;
      ___x__x___x_x_xx__x__(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "àK [\u0013É"), 0, false), new string[] { _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("¹v~ewq\u0008nUU!,<", "G\u0006Bl½À;"), 0, false) });
      VBox box = new VBox();
      Content = box;
      Label messageLabel = new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("ÊüýÏÅÖ\u0096þµ¾½¼\u008C«\u0082\u0096\u0097hJarF\u0007}RM6-4?", "ÏN¾±{d"), 0, false)) {
        MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word
      };
      Label noteLabel = null;

      if (_showExtraNote) {
        noteLabel = new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("@bsuO@\0tO0#66\u001D\u0014\u000C\u001D\u0015Åüùó°÷ÉÞÕµ\u00AD\u0098¿±\u0088¹\u0097\u0094`aa", "\u009CÃy*«"), 0, false)) {
          MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word
        };
      }

      _firstCheckBox = new ____xx_x_x_xx___xx_x_x_x(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "\u0090V@5}PÂí"), 0, false)) { MarginLeft = 20 };
      _secondCheckBox = new ____xx_x_x_xx___xx_x_x_x(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "ªi\u0082oäÂvAiý}"), 0, false)) { MarginLeft = 20 };
      box.PackStart(messageLabel);

      if (noteLabel != null) {
        box.PackStart(noteLabel);
      }

      box.PackStart(_firstCheckBox);
      box.PackStart(_secondCheckBox);
      UpdateConfirmButton();
    }

    /// <summary>
    /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's first
    /// four characters. For example, with seed 250 the mask is 250 at index 0 and 257 % 255 = 2 at
    /// index 1. The key needs at least four characters or the indexing throws; an empty text yields
    /// an empty string.
    /// </summary>
    private static string DecodeString(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();

      for (int i = 0; i < chars.Length; i++) {
        // Because % binds tighter than ^, the modulo applies to the mask, not to the XOR result.
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }

      return new string(chars);
    }
  }

  public class ItemDoubleConfirmationDialog : _x___x_xx_x_xxxxx_xx_xx {
    private string _itemName;
    private CheckBox _firstCheckBox;
    private CheckBox _secondCheckBox;
    private bool _useAlternateText;

    /// <summary>
    /// useAlternateText picks one of two texts for the title, heading and message; the item name is
    /// passed to GetText for the title and heading only.
    /// </summary>
    public ItemDoubleConfirmationDialog(string itemName, bool useAlternateText) {
      _itemName = itemName;
      _useAlternateText = useAlternateText;
      InitializeComponent();

      _firstCheckBox.Toggled += (sender, e) => {
        UpdateConfirmButton();
      };

      _secondCheckBox.Toggled += (sender, e) => {
        UpdateConfirmButton();
      };
    }

    private void UpdateConfirmButton() {
      __xx_xxxx__xx__x_xx_xx_x.Sensitive = _firstCheckBox.State == CheckBoxState.On && _secondCheckBox.State == CheckBoxState.On;
    }

    private void InitializeComponent() {
      Title = _useAlternateText ? _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "õ^$MÁ¬"), new string[] { _itemName }) : _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("})&\":;M.\u0014\u0014\u001AòèÖéÃÀÞ\u0099ê¬¸¿¿", "ù\u0011MàLð~*"), new string[] { _itemName });
      Width = 350;
      ___x__x___x_x_xx__x__(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("ø´¼»¹³Ê¯\u0097\u0095d|j", "Sª\u00848\u0012"), 0, false), new string[] { _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("¥\u009B\u0081\u0088ke<ZAIMPP", ""), 0, false) });
      VBox box = new VBox();
      Content = box;
      Label headingLabel = new _xxx__xxx__x_xx_xx_x(_useAlternateText ? _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("ÈúûÍÇÈ\u0098ù¡§·\u00AD\u0085¥\u009C\u0094\u0095j%ExRIG[[\u0011/<7+\u0003", ""), new string[] { _itemName }) : _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("·\u0093ce\u007Fp0aI__5-\r$<\r\u0005\\.áõàüòÄ", "\u0011\n\u000FÉ\t¸ûé"), new string[] { _itemName })) {
        Margin = 10, WidthRequest = 330, Wrap = WrapMode.Word, TextAlignment = Alignment.Center
      };
      headingLabel.Font = headingLabel.Font.WithSize(14).WithWeight(Xwt.Drawing.FontWeight.Bold);
      headingLabel.TextColor = _x__x_xx__xxx_x_xx___._x_____xxx__x_x_xx___;
      Label messageLabel = new _xxx__xxx__x_xx_xx_x(_useAlternateText ? _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("£\u0087\u0094\u0090kl<]EKKAY\u00018011H.\u001B\u0015äàâúÿÑÅÜÔ\u0091º\u00A0»\u00AD\u0090¹\u0097\u0094n|j", "§ßÃ\u009C"), 0, false) : _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("\u008B¿¼\u0088\u0084\u0095×EmcsiAi@X))`\u00163\r\u000C\u0018\n\u0012çùýôÌùÂØÓµ¸", "ok\u0097]W"), 0, false)) {
        MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word
      };
      _firstCheckBox = new ____xx_x_x_xx___xx_x_x_x(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("Ìæ÷ñËÌ\u009Cý¥««¡¹¡\u0098\u0090\u0091n)JppF^TyS*\u0004:=\r\u001B\u001D\u0016\nìãý", ""), 0, false)) { MarginLeft = 20 };
      _secondCheckBox = new ____xx_x_x_xx___xx_x_x_x(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "\u0013B¯ryj"), 0, false)) { MarginLeft = 20 };
      box.PackStart(headingLabel);
      box.PackStart(messageLabel);
      box.PackStart(_firstCheckBox);
      box.PackStart(_secondCheckBox);
      UpdateConfirmButton();
    }

    /// <summary>
    /// Same transform as DoubleConfirmationDialog.DecodeString.
    /// </summary>
    private static string DecodeString(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();

      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }

      return new string(chars);
    }
  }

  public class AcknowledgementDialog : _x___x_xx_x_xxxxx_xx_xx {
    private CheckBox _firstCheckBox;
    private CheckBox _secondCheckBox;

    public AcknowledgementDialog() {
      InitializeComponent();

      _firstCheckBox.Toggled += (sender, e) => {
        UpdateConfirmButton();
      };

      _secondCheckBox.Toggled += (sender, e) => {
        UpdateConfirmButton();
      };
    }

    private void UpdateConfirmButton() {
      __xx_xxxx__xx__x_xx_xx_x.Sensitive = _firstCheckBox.State == CheckBoxState.On && _secondCheckBox.State == CheckBoxState.On;
    }

    private void InitializeComponent() {
      Title = _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("æÀÑÛÑ¢â\u0090²\u0080\u0086\u0088\u0093¿wmztRlFDX'?=+\u0019(\u0018\u0010\u000EñãõýÍÃÎÛÖ¯¬¾³¿\u0091\u0085\u009C\u0094,]ycr@", ""), 0, false);
      Width = 350;
      ___x__x___x_x_xx__x__(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", ""), 0, false), new string[] { _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("\u008B¥£ª\u008A\u0082Ý¹cgsrr", "\u001A\u0093,ïg?è"), 0, false) });
      VBox box = new VBox();
      Content = box;
      Label messageLabel = new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("°\u0092bf~\u007F1eEUU%,\u0012%?\u000C\u0002\0>èúêõéËÙËö¶¢¼§µ\u0087\u008F£\u009DchcxyMNPLV)#z\u000C\u0003\u001B\u001E\u001E\u0010â", ""), 0, false)) {
        MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word
      };
      _firstCheckBox = new ____xx_x_x_xx___xx_x_x_x(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("ÃçôðÌÍ\u009Fû×§£³¾\u00A0\u009B\u0091\u009E\u0090uI}iGJDXL<\u0003%?\u0013\u001A\u0006\u0012\u0018ÖîñöÍÊËÛØ¢¾¸·±È½\u009B\u0094qZtjyI_YZ,*5", "\u0094Û1åñZ\u0084á"), 0, false)) { MarginLeft = 20 };
      _secondCheckBox = new ____xx_x_x_xx___xx_x_x_x(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("AervNO\u0001uU%%5<\"\u0015\u000F\u001C\u0012ðÎøêúÅÙÛÉ»\u0086¦²¬\u0097\u0085\u0097\u009FPlsxsHI]^ <&93J;\u001D\nóîìùùàÅÃÊÊ¶¹½´\u008C", "5Kô\u008F6Ä"), 0, false)) { MarginLeft = 20 };
      box.PackStart(messageLabel);
      box.PackStart(_secondCheckBox);
      box.PackStart(_firstCheckBox);
      UpdateConfirmButton();
    }

    private static string DecodeString(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();

      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }

      return new string(chars);
    }
  }

  public class ActionNotification : _xxx__x__xxxx_xxx_x_ {
    public ActionNotification(Action<string> onAction) : base(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("ðÒ£¥¿°ð¦\u009E\u0096\u009BvlRe\u007FLB\u001Dn(<#3", "ª¸¢®H¸óõß¡Ø¶W\u0099ßÇ\u0015\tØªU"), 0, false), _x_xxxx____xxx_x__x_x__x.GetText(DecodeString("´\u009E\u009Fjbs5a[UVJ \u000E!;\u0008\u0006A4\u000Fåâü×ÁÊË", ""), 0, false), null, 140, onAction, false) {
      // The callback closes the notification before handing a new ___xxxxx____x_____xxx__x to the
      // object resolved from _xx_xxxx_x_xxxxxxx___x.
      ____x_xx______xxx_x__x_x(_x_xxxx____xxx_x__x_x__x.GetText(DecodeString("rT%'=>N$\u001C\u0010\u001D÷ïÓêþÏÃ\u009Aò¯¹¿¥ª", "\u0084]**"), 0, false), () => {
        Close();
        _xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_.__xxx__x__xx_x___xx__x__>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));
      });
    }

    private static string DecodeString(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();

      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }

      return new string(chars);
    }
  }
}
