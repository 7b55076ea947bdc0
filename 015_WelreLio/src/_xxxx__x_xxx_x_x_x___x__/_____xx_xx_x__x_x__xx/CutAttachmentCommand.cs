/*
 * Hands all current entries to _xx__x__xxxxx_xxxx_xx_x_, then posts a notification on the
 * selection. With one entry it shows a fixed text; otherwise it shows a text formatted with the
 * entry count. Both text keys come from the same XOR routine used by the action-item command.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
  using WelreLio;
  using WelreLio._____x__x__x_xx___x_x_;
  using WelreLio._____x__x__x__xxx_______;

  [_xx__xxx______x_____x_xx("Attachment.CutAttachment")]
  public class CutAttachmentCommand :
    __x_x____x_x_xx_x___xx
  {
    public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x parameter)
    {
      return _x_xx_xxxx_xxxx_x______x && ____xx___x__x__xxxxxxx__._xxxx__x_x__x_xx_xx__xx_;
    }

    protected override void _xxx_xx________x_xx___x_(___________x_xxxxx_xx_x parameter)
    {
      _x_xx__xx__x_xxx___x_xx_._xx_xxxx___x__x__xxxxxx_._xx__x__xxxxx_xxxx_xx_x_(_x_x____xxx_xx_x_xxxx__);
      // The single-entry branch returns early, so exactly one notification is posted per run.
      if (_x_x____xxx_xx_x_xxxx__.Count == 1)
      {
        ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx.Selection.__x__xxxxxxxxx_xx_x_____.ShowNotification(__xx__x_x__x_xxx_x____x_._xx_xx___x_x_xx__xxxxx__(__xx__x___x__x__x_x____x.GetText(DecodeString("ÒÃÞÇÚ¥¬þ\u0096ª\u0091\u008D\u0090\u0092ol~c0f@ZJ#'.$9", "\u0014;\u001F1É"), 0, false), __xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.__xx_x__x_xxxxxx__xxx__, NotificationPriority.Description));
        return;
      }
      // The count is passed as a string; three entries pass "3" to GetText.
      ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx.Selection.__x__xxxxxxxxx_xx_x_____.ShowNotification(__xx__x_x__x_xxx_x____x_._xx_xx___x_x_xx__xxxxx__(__xx__x___x__x__x_x____x.GetText(DecodeString("¾\u009Fqzqp{\u000BmGN +';8\n\u001F\u0001WÃëçåþÌËÃÜ", "9138ae19e1c144d0b172a14e7885c625"), _x_x____xxx_xx_x_xxxx__.Count.ToString()), __xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.__xx_x__x_xxxxxx__xxx__, NotificationPriority.Description));
    }

    /// <summary>
    /// Only the first four key characters form the seed, so the longer key contributes nothing
    /// beyond them. The mask for position i is (seed + 7*i) % 255.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = encoded.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
      {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }
  }
}
