/*
 * Registered as "Attachment.DecryptPermanently", this command puts a processed copy of each
 * attachment's file in place of the stored file. For each attachment a helper returns a path, and
 * the target path is the stored path with a suffix cut off. If a file already exists at the
 * target, a message is shown and nothing is copied. Otherwise the helper's file is copied to the
 * target and the stored file is deleted. In both cases a method on the shared object, cast to a
 * concrete type, then gets two attachment fields.
 */
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

[__xxx_xx_x__x______x_("Attachment.DecryptPermanently")]
public class DecryptAttachmentPermanentlyCommand : _x_x_xxxxx___x___x__xxxx
{
  public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    return _xxx_x_____xxxx_x_x_x__x;
  }
  
  public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    return _xxx_x_____xxxx_x_x_x__x && _xx___x___x_x_x_______x_;
  }
  
  protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    foreach (_x__xx_x_x_xx_x_x____xxx attachmentInformation in _x___x___x_x_xxxx__xxx_x)
    {
      string decryptedFilePath = _xxxxx__xx_______xx_xxx.__x___xx__x_x__xx__xx___(attachmentInformation._xxxx____xxx__x_xx_xx__);
      // The attachment is skipped when the helper gives null or returns the stored path itself, so
      // a file is never copied onto itself or deleted without a copy.
      if (decryptedFilePath is not null && decryptedFilePath != attachmentInformation._xxxx____xxx__x_xx_xx__)
      {
        // Cuts as many trailing characters as the suffix constant has. For example, a 20-character
        // path and a 4-character suffix keep the first 16 characters. A path shorter than the
        // suffix makes Remove throw.
        string encryptedFilePath = attachmentInformation._xxxx____xxx__x_xx_xx__.Remove(attachmentInformation._xxxx____xxx__x_xx_xx__.Length - _x__xxx_xxxxxx_x____xx.__xxx_xxx____x___xx_xxx_.Length);
        // An existing target stops the copy: two localized texts are shown as a message and the
        // stored file stays.
        if (System.IO.File.Exists(encryptedFilePath))
        {
          __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._x_x_x_xx_x__xxxxxxxx_xx(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("v':#69\0B7\u001FâúöæéÁÏôÐ¬¢\u008F¹®\u0086\u008B\u0095\u0081E\u007FgfhP", "\\¸1ô\u009E\u008CåwU"), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(Decode(":\u001BöÿòýÄ\u0086ëÓÞ¶²¢\u00AD\u0085\u0083¨\u009C\u0090aJ~kEFJLy;#\",,", "ÌòæÐ;ÉÔ\u0095\u009C"), 1, false));
        }
        else
        {
          // Copy runs before Delete, so if the copy throws, the stored file is still on disk.
          System.IO.File.Copy(decryptedFilePath, encryptedFilePath);
          System.IO.File.Delete(attachmentInformation._xxxx____xxx__x_xx_xx__);
        }
        ((_x_x___xxxxx_x_x___x_xxx)_x_x_x__xx__xxx___x_xx__.__x___xx___xxxx_x_xxx__)._xxx__xx___xx_x_x____xxx(attachmentInformation.___xxxx___xxx___xxxx__, attachmentInformation._xx_xxxxx___xx_xx__x_x_);
      }
    }
  }

  /// <summary>
  /// XORs each character with (seed + 7·i) mod 255. The seed is the sum of the first four key
  /// characters, cut to a char. A key with fewer than four characters makes the indexing throw.
  /// Running it twice with the same key gives back the input.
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
