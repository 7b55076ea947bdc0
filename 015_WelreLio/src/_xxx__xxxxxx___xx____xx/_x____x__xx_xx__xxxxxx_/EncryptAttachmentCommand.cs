/*
 * Registered as "Attachment.Encrypt", this command writes a processed copy of one file attachment
 * and removes the original. A lookup object is built from the attachment's path, and the work goes
 * ahead only when its result equals one localized text. A method on a shared view is called first.
 * Then the destination is built by adding a suffix to the path and passed to a helper. A second
 * helper gets the source, the destination, two values from the lookup object and 1048576. The
 * original is deleted only if the destination then exists, and a backend method gets two
 * attachment fields.
 */
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

[__xxx_xx_x__x______x_("Attachment.Encrypt")]
public class EncryptAttachmentCommand : _x_x_xxxxx___x___x__xxxx
{
  public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    // Returns false when the first flag is clear or the flag that the decrypt command needs is
    // set.
    if (!_xx__xx__x_x__x_x__xx_x_ || _x___xx___x___xx_x_____x)
    {
      return false;
    }
    return true;
  }
  
  public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    // Each attachment must also be of type File or Encrypted. An empty collection passes the loop
    // but fails the final rule of exactly one.
    if (_x___xx___x___xx_x_____x || !_xx___x___x_x_x_______x_)
    {
      return false;
    }

    foreach (_x__xx_x_x_xx_x_x____xxx attachmentInformation in _x___x___x_x_xxxx__xxx_x)
    {
      if (attachmentInformation._x_xxx___x_x___xx_x_xx__.Type != _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.File && attachmentInformation._x_xxx___x_x___xx_x_xx__.Type != _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.Encrypted)
      {
        return false;
      }
    }
    return _x___x___x_x_xxxx__xxx_x.Count == 1;
  }
  
  protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    foreach (_x__xx_x_x_xx_x_x____xxx attachmentInformation in _x___x___x_x_xxxx__xxx_x)
    {
      ___xx____xxx_xxx__x___xx attachmentInformationWithPath = new(attachmentInformation._x_xx_xx_x__xxxx__xxx___);
      // When the lookup gives any other text, nothing at all happens for this attachment.
      if (attachmentInformationWithPath._x__x_____x_x_xx_xxxx__x(_x_x_x__xx__xxx___x_xx__.______xxxxx_xx__xxxx___x) == _xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÿ«¨¼¸¹Ë©\u009D\u0099pp`c0`BPH88;", ""), 0, false))
      {
        _x_x_x__xx__xxx___x_xx__.___xx___xxx___xx__xxx___.__x__xxx_____x_xx_x_xx_x();
        // The destination is the path with the suffix added, the reverse of the cut made by the
        // permanent-decrypt command.
        string destination = attachmentInformation._x_xx_xx_x__xxxx__xxx___ + _x__xxx_xxxxxx_x____xx.__xxx_xxx____x___xx_xxx_;
        _xxxxx__xx_______xx_xxx._x_x_xx____x_x_xx___xxx(destination);
        _x__xxx_xxxxxx_x____xx._x_xx_x____x___x____xx_x(attachmentInformation._x_xx_xx_x__xxxx__xxx___, destination, attachmentInformationWithPath._x_x__x_xx___xx__xx_xx_x, attachmentInformationWithPath._x_xx_xx___x___x_xxxx, 1048576);
        // The original is kept whenever the helper leaves no file at the destination.
        if (System.IO.File.Exists(destination))
        {
          System.IO.File.Delete(attachmentInformation._x_xx_xx_x__xxxx__xxx___);
        }
        ((_x_x___xxxxx_x_x___x_xxx)_x_x_x__xx__xxx___x_xx__.__x___xx___xxxx_x_xxx__)._xxx__xx___xx_x_x____xxx(attachmentInformation.___xxxx___xxx___xxxx__, attachmentInformation._xx_xxxxx___xx_xx__x_x_);
      }
    }
  }

  /// <summary>
  /// A static field, set once for the type, whose logger name comes from Decode.
  /// </summary>
  static readonly _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Log = _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Decode("0\u0003\u0017;òæçû²çÏÂÓË©½ú\u0098\u008D\u0084\u009D\u0096\u0090b~:XMYIvJ1-02\u000C\r\u0001\u0002)ëÂñöÎäÁØÑ¢¤µ", ""));

  /// <summary>
  /// Each character is XORed with (seed + 7·i) mod 255, where the seed is the char sum of the first
  /// four key characters. Applying it twice with one key gives back the input.
  /// </summary>
  static string Decode(string encoded, string key)
  {
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = encoded.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
      chars[i] = (char)(chars[i] ^ ((uint)(seed + (i * 7)) % 255u));
    }

    return new string(chars);
  }
}
