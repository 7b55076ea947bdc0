/*
 * Encrypts and decrypts byte arrays with AES, using a caller-supplied 32-byte key and 16-byte IV,
 * and adds helpers that make random keys and IVs, derive a 32-byte key from a password with
 * PBKDF2, and hash with SHA-256. Every member is static and keeps no state between calls, so the
 * methods can be called in any order. The key and IV helpers return sizes that pass the length
 * checks of the encrypt and decrypt methods.
 */
using System.IO;
using Newtonsoft.Json;
using System;

namespace WelreLio._x_xxx__xx_xxx___;

public class __xx___xx__x_x_x_xx___xx {

  /// <summary>
  /// PBKDF2 iteration count for the password-based key derivation below; changing it means keys
  /// derived earlier from the same password and salt no longer match.
  /// </summary>
  private const int _xx_xx_xx__xxx_x = 1000;

  /// <summary>
  /// Encrypts the whole input in one pass through a CryptoStream over a MemoryStream, using the
  /// platform's default AES settings (CBC with PKCS7 padding). The output is padded to whole
  /// 16-byte blocks, so 10 bytes of input give 16 bytes of ciphertext.
  /// </summary>
  public static byte[] __x__xxxx_x__x_xx_____x_(byte[] ___xxxxx_xxxx_x__x__x_xx, byte[] _xx_x_x_xxx_xxx_xx__x, byte[] _x_x______xx_x_xxx____xx) {
    // Rejects empty data, keys that are not 32 bytes (AES-256) and IVs that are not 16 bytes (one
    // AES block) before any crypto object is created.
    if(___xxxxx_xxxx_x__x__x_xx.Length == 0 || _xx_x_x_xxx_xxx_xx__x.Length != 32 || _x_x______xx_x_xxx____xx.Length != 16) {
      throw new Exception(_x_xx_xx___x__xxx_x__xx("8\u0016\tçáýÿ\u0082ÙÑÅß¨©§¿\u0093", "±AÛ¢%\\\u0003`"));
    }
    byte[] _x_xx_x___x_x__xxx__x = null;
    using(var _x___xxx___x__xxxx__xx_ = System.Security.Cryptography.Aes.Create()) {
      using(var _xxx____xxxx_x___x_x__ = new MemoryStream()) {
        using(var _xx__x_x______x_x_x__x_ = new System.Security.Cryptography.CryptoStream(_xxx____xxxx_x___x_x__, _x___xxx___x__xxxx__xx_.CreateEncryptor(_xx_x_x_xxx_xxx_xx__x, _x_x______xx_x_xxx____xx), System.Security.Cryptography.CryptoStreamMode.Write)) {
          _xx__x_x______x_x_x__x_.Write(___xxxxx_xxxx_x__x__x_xx, 0, ___xxxxx_xxxx_x__x__x_xx.Length);
          // FlushFinalBlock writes the padded last block; reading the MemoryStream before it would
          // drop the tail of the ciphertext.
          _xx__x_x______x_x_x__x_.FlushFinalBlock();
          _x_xx_x___x_x__xxx__x = _xxx____xxxx_x___x_x__.ToArray();
        }
      }
    }
    return _x_xx_x___x_x__xxx__x;
  }

  /// <summary>
  /// Decrypts by reading the CryptoStream in 1024-byte chunks into a second MemoryStream until Read
  /// returns 0, and the stream strips the padding. The same key and IV given to the encrypt method
  /// must be passed in, and the same length checks apply.
  /// </summary>
  public static byte[] __x____xx_x_xx__xxxxx_(byte[] _xxx_xxx__x__x_x_xx__, byte[] _xx__x___x_xx___xx______, byte[] __xx__x_xxxx___xx___x) {
    if(_xxx_xxx__x__x_x_xx__.Length == 0 || _xx__x___x_xx___xx______.Length != 32 || __xx__x_xxxx___xx___x.Length != 16) {
      throw new Exception(_x_xx_xx___x__xxx_x__xx("\u0002</\u0001\u000B\u0007\u0011\\óëãùòÃÙÑÉ", "m\u0016¬\u001Bs\\Ïì\r\u000C"));
    }
    byte[] _x_xx_x___x_x__xxx__x = null;
    using(var _x___xxx___x__xxxx__xx_ = System.Security.Cryptography.Aes.Create()) {
      using(var _xxx____xxxx_x___x_x__ = new MemoryStream(_xxx_xxx__x__x_x_xx__)) {
        using(var _xx__x_x______x_x_x__x_ = new System.Security.Cryptography.CryptoStream(_xxx____xxxx_x___x_x__, _x___xxx___x__xxxx__xx_.CreateDecryptor(_xx__x___x_xx___xx______, __xx__x_xxxx___xx___x), System.Security.Cryptography.CryptoStreamMode.Read)) {
          using(var _xxxx_xx___xxx_x_x_x = new MemoryStream()) {
            var _xxxx_x__x_x__x_x_x_ = new byte[1024];
            var _xxxx_x__x_x_x_x_x__ = 0;
            while((_xxxx_x__x_x_x_x_x__ = _xx__x_x______x_x_x__x_.Read(_xxxx_x__x_x__x_x_x_, 0, _xxxx_x__x_x__x_x_x_.Length)) > 0) {
              _xxxx_xx___xxx_x_x_x.Write(_xxxx_x__x_x__x_x_x_, 0, _xxxx_x__x_x_x_x_x__);
            }
            _x_xx_x___x_x__xxx__x = _xxxx_xx___xxx_x_x_x.ToArray();
          }
        }
      }
    }
    return _x_xx_x___x_x__xxx__x;
  }

  /// <summary>
  /// Returns 32 random bytes, the key length that the encrypt and decrypt methods require.
  /// </summary>
  public static byte[] __x_x___xxx_xxxx___x_xxx() {
    return ____xx__x_x_x___x_x_xx_(256);
  }

  /// <summary>
  /// Returns 16 random bytes, matching the IV length check.
  /// </summary>
  public static byte[] _x_______x_xxx__x_xxx___() {
    return ____xx__x_x_x___x_x_xx_(128);
  }

  /// <summary>
  /// Also returns 16 fresh random bytes, independent of the other 128-bit helper's output.
  /// </summary>
  public static byte[] _x__________xxx_x__xx_x() {
    return ____xx__x_x_x___x_x_xx_(128);
  }

  /// <summary>
  /// Takes a size in bits and fills size/8 bytes from a cryptographic RNG, so 256 gives 32 bytes; a
  /// size not divisible by 8 is rounded down.
  /// </summary>
  private static byte[] ____xx__x_x_x___x_x_xx_(int ___xxx___x_x_x_x_x____) {
    var _x_xxxx____x_xxxx_x_xx_ = new byte[___xxx___x_x_x_x_x____ / 8];
    using(var _xxx_x____x_x__xxx__x_ = System.Security.Cryptography.RandomNumberGenerator.Create()) {
      _xxx_x____x_x__xxx__x_.GetBytes(_x_xxxx____x_xxxx_x_xx_);
    }
    return _x_xxxx____x_xxxx_x_xx_;
  }

  /// <summary>
  /// Derives a 32-byte key with Rfc2898DeriveBytes from the UTF-8 bytes of the password and the
  /// salt, so the same password, salt and iteration count always give the same key. The salt must
  /// be at least 8 bytes or Rfc2898DeriveBytes throws.
  /// </summary>
  public static byte[] _xxxx_xx_xx___xx_xx___xx(string _x____xx______xxx_xx_x_, byte[] _xxxx__xx__x_xx__x_xx_x) {
    return new System.Security.Cryptography.Rfc2898DeriveBytes(System.Text.Encoding.UTF8.GetBytes(_x____xx______xxx_xx_x_), _xxxx__xx__x_xx__x_xx_x, _xx_xx_xx__xxx_x).GetBytes(32);
  }

  /// <summary>
  /// Returns the 32-byte SHA-256 digest of the input.
  /// </summary>
  public static byte[] _x___xxx_x__xx_______xxx(byte[] _____x_x_x_xx_xxxx__x_x_) {
    return System.Security.Cryptography.SHA256.Create().ComputeHash(_____x_x_x_xx_xxxx__x_x_);
  }

  /// <summary>
  /// XORs each char at index i with (k + 7i) % 255, where k is the sum of the second string's first
  /// four chars, so that string needs at least four chars. For k = 300, char 2 is XORed with 314 %
  /// 255 = 59. Applying it twice with the same second string gives back the input.
  /// </summary>
  private static string _x_xx_xx___x__xxx_x__xx(string ____xx_xxx____xx_xxxxx_, string ___x__xx_xx_x___xx__x_x) {
    char _xx__x___xx_xx___xx__ = (char)(___x__xx_xx_x___xx__x_x[0] + ___x__xx_xx_x___xx__x_x[1] + ___x__xx_xx_x___xx__x_x[2] + ___x__xx_xx_x___xx__x_x[3]);
    var _xx__x____xx_xxxxxx_ = ____xx_xxx____xx_xxxxx_.ToCharArray();
    for(int i = 0; i < _xx__x____xx_xxxxxx_.Length; i++) {
      _xx__x____xx_xxxxxx_[i] = (char)(_xx__x____xx_xxxxxx_[i] ^ (_xx__x___xx_xx___xx__ + (i * 7)) % 255);
    }
    return new string(_xx__x____xx_xxxxxx_);
  }

}
