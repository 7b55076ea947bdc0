/*
 * Writes and reads a password-protected file format: a zero-terminated UTF-8 JSON header holding a
 * ProtectedKey, then records that each hold a 4-byte length and one separately encrypted block.
 * The stream methods do the work, and the path overloads open the files around them. A header can
 * also be read on its own to get its message without the password. Writer and reader step the IV
 * the same way, building each next IV from the plaintext of the previous block, so blocks can only
 * be decrypted in order from the first. Decryption reports its outcome through the result enum.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio._x_xxx__xx_xxx___;

public static class _x__xxx_xxxxxx_x____xx {

  /// <summary>
  /// Logger that receives the wrong-password and unsupported-version messages from the decrypt
  /// path.
  /// </summary>
  private static readonly _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger __x__x_____xx_xxxxxxx__x =
    _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger("");

  /// <summary>
  /// Decrypt outcome: 0 is only the starting value before any work runs, 1 is success, 2 is a
  /// password that fails verification, and 3 and 4 are as commented.
  /// </summary>
  public enum __x______xx_x_xx____xx {

    _xxx_x_x_xx_xx__x_______ = 0,
    __x_xxx_xx_xxx_x__x__xxx = 1,
    __xx__x_xxxxx_xx_x_x___x = 2,
    ______xx_xxxx__xxxxxxxx = 3, // (actual format version is smaller than the source format version, eg trying to load version 3 format in verion 2 WelreLio)
    __x_x_x_xxx____xx____xxx = 4, // Failure

  }

  /// <summary>
  /// Highest header format version this code will decrypt; a header with a larger Version gets
  /// result 3.
  /// </summary>
  public const int __x_xx_xxx_x__x_xxxx__x = 1;
  /// <summary>
  /// Default plaintext block size when encrypting; the reader takes each block's size from its
  /// length prefix, so files written with other sizes still decrypt.
  /// </summary>
  private const int _x__x____xx_xx_xxxx__xxx = 1048576; // 1MB
  public static readonly string __xxx_xxx____x___xx_xxx_ = "welrelio";

  /// <summary>
  /// Returns false without creating any output if the input file is missing; otherwise the output
  /// file is created or truncated and the stream method's result is returned.
  /// </summary>
  public static bool _x_xx_x____x___x____xx_x(string _xxx_xxxxxxxx_x__x_x_, string _x____x_x___x__x_x__x_x_, string _xx__xxx__x_x__x___x, string _xx__xx____x_____x__x_x_, int _xx__x___x___x_x_xx_x_ = _x__xxx_xxxxxx_x____xx._x__x____xx_xx_xxxx__xxx) {
    // _xx__x___x___x_x_xx_x_ can be changed (for testing purposes) since the format should not mandate a particular buffer size
    if(!System.IO.File.Exists(_xxx_xxxxxxxx_x__x_x_)) {
      return false;
    }
    using(FileStream _x___xx__xxx_xxx_xx_x__ = new FileStream(_xxx_xxxxxxxx_x__x_x_, FileMode.Open, FileAccess.Read))
    using(FileStream _xx_xx__xxxxxx_x___xx__ = new FileStream(_x____x_x___x__x_x__x_x_, FileMode.Create, FileAccess.Write)) {
      return _x_xxxxx_xxxxxx_xx__x_xx(_x___xx__xxx_xxx_xx_x__, _xx_xx__xxxxxx_x___xx__, _xx__xxx__x_x__x___x, _xx__xx____x_____x__x_x_, _xx__x___x___x_x_xx_x_);
    }
  }

  /// <summary>
  /// Builds a ProtectedKey from the message and password, writes it as the JSON header, then
  /// encrypts the input in chunks of up to the buffer size, writing each as a length prefix plus
  /// ciphertext. The only return is true, so failures surface as exceptions.
  /// </summary>
  public static bool _x_xxxxx_xxxxxx_xx__x_xx(Stream ___xxx__xxx__x_xx__x__xx, Stream __xx_x__x_xxx____x_xx_x, string _x_x__xxxxx__x__x_____x, string ___x_x____x_x____xxx__x_, int _xxx_xx_x___xx_____xx__x = _x__xxx_xxxxxx_x____xx._x__x____xx_xx_xxxx__xxx) {
    // FIRST write the replay key, which is the only un-encrypted property
    var __x_xx_xx_xx__x_x_xxx_xx = new WelreLio.Core.ProtectedKey(_x_x__xxxxx__x__x_____x, ___x_x____x_x____xxx__x_);
    var __x_xx_xx_xx__x_x_xxx_ = JsonConvert.SerializeObject(__x_xx_xx_xx__x_x_xxx_xx, global::Newtonsoft.Json.Formatting.None);
    // zero terminated UTF8 string:
    var _xxxx_xx_____xxx_xx__x = System.Text.Encoding.UTF8.GetBytes(__x_xx_xx_xx__x_x_xxx_);
    __xx_x__x_xxx____x_xx_x.Write(_xxxx_xx_____xxx_xx__x, 0, _xxxx_xx_____xxx_xx__x.Length);
    var _xx___x_x__x_____x__xx_ = new byte[1]; // zero terminator
    __xx_x__x_xxx____x_xx_x.Write(_xx___x_x__x_____x__xx_, 0, _xx___x_x__x_____x__xx_.Length);

    // THEN write all the transactions
    var ___xx___xxxx_xxx_x_ = new byte[_xxx_xx_x___xx_____xx__x];
    // The starting IV comes from the ProtectedKey, and the key is obtained from it through the
    // password.
    var _xxx_x__x__xx_x_xx_xx_ = __x_xx_xx_xx__x_x_xxx_xx.Iv;
    var __xx_x__xxx__x__x_xxx_ = __x_xx_xx_xx__x_x_xxx_xx.GetKey(___x_x____x_x____xxx__x_);

    // CanRead stays true for an open stream, so the loop actually ends at the break when Read
    // returns 0.
    while(___xxx__xxx__x_xx__x__xx.CanRead) {
      var __x_x__x__xxx___x__xx = ___xxx__xxx__x_xx__x__xx.Read(___xx___xxxx_xxx_x_, 0, _xxx_xx_x___xx_____xx__x); // read happens here
      if(__x_x__x__xxx___x__xx == 0) {
        break;
      } // all done
      var __x_xxx_x_xx_xx_xxx___ = ___xx___xxxx_xxx_x_;
      // A stream may also return a short read before its end; such a block still decodes, because
      // every block's length is written in front of it.
      if(__x_x__x__xxx___x__xx != _xxx_xx_x___xx_____xx__x) { // when reading the last block, the block may not be the defined size
        __x_xxx_x_xx_xx_xxx___ = new byte[__x_x__x__xxx___x__xx];
        for(int i = 0; i < __x_x__x__xxx___x__xx; i++) {
          __x_xxx_x_xx_xx_xxx___[i] = ___xx___xxxx_xxx_x_[i];
        }
      }
      // Each block is encrypted separately:
      var __x__x__xx___x_x_xxx_ = WelreLio.Services.CryptoHelper.Encrypt(__x_xxx_x_xx_xx_xxx___, __xx_x__xxx__x__x_xxx_, _xxx_x__x__xx_x_xx_xx_);
      // BitConverter gives the 4 bytes in the machine's byte order, and the reader decodes them
      // with BitConverter in the same way.
      var _x____x__xx_x___x__x_x_ = BitConverter.GetBytes(__x__x__xx___x_x_xxx_.Length); // byte[] with length of each block
      __xx_x__x_xxx____x_xx_x.Write(_x____x__xx_x___x__x_x_, 0, _x____x__xx_x___x__x_x_.Length);
      __xx_x__x_xxx____x_xx_x.Write(__x__x__xx___x_x_xxx_, 0, __x__x__xx___x_x_xxx_.Length);
      // cycle the IV:
      __x_x__xx___x_x_xxx_(ref _xxx_x__x__xx_x_xx_xx_, __x_xxx_x_xx_xx_xxx___);
    }
    return true;
  }

  /// <summary>
  /// Same char XOR as the helper in the AES class: k is the sum of the second string's first four
  /// chars, and each char i is XORed with (k + 7i) % 255.
  /// </summary>
  private static string _xxxx_x_x__xxxxxx_xx_xx_(string ___x__x_x___x__xx___xx_x, string _x___x__x__x_x_xxx_x__xx) {
    char _xx__x_xx_xx__x_xxx__xx_ = (char)(_x___x__x__x_x_xxx_x__xx[0] + _x___x__x__x_x_xxx_x__xx[1] + _x___x__x__x_x_xxx_x__xx[2] + _x___x__x__x_x_xxx_x__xx[3]);
    var _xxxx_xx_x_xx__x_xxx_ = ___x__x_x___x__xx___xx_x.ToCharArray();
    for(int i = 0; i < _xxxx_xx_x_xx__x_xxx_.Length; i++) {
      _xxxx_xx_x_xx__x_xxx_[i] = (char)(_xxxx_xx_x_xx__x_xxx_[i] ^ (_xx__x_xx_xx__x_xxx__xx_ + (i * 7)) % 255);
    }
    return new string(_xxxx_xx_x_xx__x_xxx_);
  }

  /// <summary>
  /// Reads up to count bytes in chunks of at most 4096 and stops early at end of stream, so the
  /// result can be shorter than asked. For a count of 10000 with all data available it reads 4096,
  /// 4096 and 1808 bytes. The caller compares the length to detect truncation.
  /// </summary>
  private static byte[] _x_x_xx___x__xxx_xx__x_(Stream _xx_x___x_xx_x__x_x_, int _x_xx___xx_x___x_xx_) {
    using(var _xx_x_x__x___xx_xx__ = new MemoryStream()) {
      var _x__xx_x_x___x_xx_x_ = new byte[Math.Min(_x_xx___xx_x___x_xx_, 4096)];
      while(_xx_x_x__x___xx_xx__.Length < _x_xx___xx_x___x_xx_) {
        var _xx__x_x_xx___x_x_x_ = _xx_x___x_xx_x__x_x_.Read(_x__xx_x_x___x_xx_x_, 0, (int)Math.Min(_x__xx_x_x___x_xx_x_.Length, _x_xx___xx_x___x_xx_ - _xx_x_x__x___xx_xx__.Length));
        if(_xx__x_x_xx___x_x_x_ == 0) {
          break;
        }
        _xx_x_x__x___xx_xx__.Write(_x__xx_x_x___x_xx_x_, 0, _xx__x_x_xx___x_x_x_);
      }
      return _xx_x_x__x___xx_xx__.ToArray();
    }
  }

  /// <summary>
  /// Overwrites the IV in place with the last IV-length bytes of the block and pads with leading
  /// zeros when the block is shorter. A 16-byte IV after a 10-byte block becomes 6 zeros followed
  /// by those 10 bytes, and after a 1000-byte block it becomes bytes 984 to 999.
  /// </summary>
  private static void __x_x__xx___x_x_xxx_(ref byte[] _x__x____x_xx__xxxx___xx, byte[] ____x__x_x___xxxxx_xx___) {
    for(int i = 0; i < _x__x____x_xx__xxxx___xx.Length; i++) {
      if(____x__x_x___xxxxx_xx___.Length + i - _x__x____x_xx__xxxx___xx.Length < 0) {
        // there's more bytes in the iv than in the block. it's ok - This can happen (as long as the iv is the same size as the block) if a very short text was encrypted
        _x__x____x_xx__xxxx___xx[i] = 0;
      } else {
        _x__x____x_xx__xxxx___xx[i] = ____x__x_x___xxxxx_xx___[____x__x_x___xxxxx_xx___.Length + i - _x__x____x_xx__xxxx___xx.Length];
      }
    }
  }

  /// <summary>
  /// Returns the message stored in the file's header; no password is needed and the encrypted
  /// records are not read.
  /// </summary>
  public static string _x___xxx_x_xxxxx____xx__(string _x__x___x___x_xxxx) {
    using(FileStream _xxxx_x_xx__xx_x_x_x_ = new FileStream(_x__x___x___x_xxxx, FileMode.Open, FileAccess.Read)) {
      return _x___xxx_x_xxxxx____xx__(_xxxx_x_xx__xx_x_x_x_);
    }
  }

  /// <summary>
  /// Reads one byte at a time up to the zero terminator. At end of stream Read leaves the fresh
  /// zero byte unchanged, so a header without a terminator also ends the loop. This leaves the
  /// stream at the first length prefix.
  /// </summary>
  public static string _x___xxx_x_xxxxx____xx__(Stream _x___x__xxx_xx_xxx_x_x__) {
    var __xx__xx_xxxxx_x_xx_xx_ = new List<byte>();
    while(true) {
      var ______x_xxx___x____x_ = new byte[1];
      _x___x__xxx_xx_xxx_x_x__.Read(______x_xxx___x____x_, 0, 1);
      if(______x_xxx___x____x_[0] == 0) {
        break;
      }
      __xx__xx_xxxxx_x_xx_xx_.Add(______x_xxx___x____x_[0]);
    }
    var ______xxx__xx___xx_____ = JsonConvert.DeserializeObject<WelreLio.Core.ProtectedKey>(System.Text.Encoding.UTF8.GetString(__xx__xx_xxxxx_x_xx_xx_.ToArray()));
    return ______xxx__xx___xx_____.Message;
  }

  /// <summary>
  /// Returns 4 when the input file is missing, before any output file is created; otherwise the
  /// output is created or truncated and filled by the stream method.
  /// </summary>
  public static __x______xx_x_xx____xx __x__x_x_x___x_______x(string _______xxxxx__xx_x_x__x, string _xx_x______xxxx___x_xx, string __x_x____xxx___x_x____x_) {
    if(!System.IO.File.Exists(_______xxxxx__xx_x_x__x)) {
      return __x______xx_x_xx____xx.__x_x_x_xxx____xx____xxx;
    }

    var _x_____x__xx__x_x_____ = __x______xx_x_xx____xx._xxx_x_x_xx_xx__x_______;
    using(FileStream _xxxx_x__x__xxx__x___x_ = new FileStream(_______xxxxx__xx_x_x__x, FileMode.Open, FileAccess.Read)) {
      using(FileStream _xx__xxx_x_x_x__xx_x__ = new FileStream(_xx_x______xxxx___x_xx, FileMode.Create, FileAccess.Write)) {
        _x_____x__xx__x_x_____ = ___xxxxxx_xx_xx___x__xxx(_xxxx_x__x__xxx__x___x_, _xx__xxx_x_x_x__xx_x__, __x_x____xxx___x_x____x_);
      }
    }
    // there's several failure modes that leave at least a partial file, which is deleted here.
    if(_x_____x__xx__x_x_____ != __x______xx_x_xx____xx.__x_xxx_xx_xxx_x__x__xxx) { // if it was a complete succes, don't delete
      System.IO.File.Delete(_xx_x______xxxx___x_xx);
    }
    return _x_____x__xx__x_x_____;
  }

  /// <summary>
  /// Reads the header, checks the password and the version, then decrypts each length-prefixed
  /// record in order and writes its plaintext. It returns 2 or 3 before writing anything, while
  /// malformed records throw instead of returning a result.
  /// </summary>
  public static __x______xx_x_xx____xx ___xxxxxx_xx_xx___x__xxx(Stream _xx_xx___xx__xx_x_xx_xxx, Stream __x__x___x__xxx___x_xx_, string _xx___xxx_xx_x__xx___xxx) {
    // FIRST read unencrypted replay key:
    var _xxx___xx__xx___x_x_ = new List<byte>();
    while(true) {
      var _x_x__x_x__xx_xxxx_ = new byte[1];
      _xx_xx___xx__xx_x_xx_xxx.Read(_x_x__x_x__xx_xxxx_, 0, 1);
      if(_x_x__x_x__xx_xxxx_[0] == 0) {
        break;
      }
      _xxx___xx__xx___x_x_.Add(_x_x__x_x__xx_xxxx_[0]);
    }
    var _x__x___x___x_xxx_xx_ = JsonConvert.DeserializeObject<WelreLio.Core.ProtectedKey>(System.Text.Encoding.UTF8.GetString(_xxx___xx__xx___x_x_.ToArray()));
    // The password is checked before the key is derived, so a wrong password gives result 2 rather
    // than a decryption error.
    if(!_x__x___x___x_xxx_xx_.VerifyPassword(_xx___xxx_xx_x__xx___xxx)) {
      __x__x_____xx_xxxxxxx__x.__xx_x_x_x_xx_xx____x__(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_xxxx_x_x__xxxxxx_xx_xx_("ìÐÑÓ£©ô¯\u008dÉ\u0086\u0092\u008cokm;RHCDI*>7", "J$Ès®\n\u0099\u009cò&")));
      return __x______xx_x_xx____xx.__xx__x_xxxxx_xx_x_x___x;
    }
    // A header newer than the supported format is refused: Version 2 against a supported 1 returns
    // 3.
    if(_x__x___x___x_xxx_xx_.Version > __x_xx_xxx_x__x_xxxx__x) {
      __x__x_____xx_xxxxxxx__x.__xx_x_x_x_xx_xx____x__(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
        _xxxx_x_x__xxxxxx_xx_xx_("¨º¸\u0090\u0090\u0080\u0083·hk{5tLBDW*\"s", "ð-çÇ\u0082×\u0081") + $"{_x__x___x___x_xxx_xx_.Version}" + _xxxx_x_x__xxxxxx_xx_xx_("q1,F\n\u0006\u001Eãýõó¾ÑÄÒÔá«º¤¯\u0081\u0085\u0086Ùwm}etKE\u0012", "pü¤?\u008F÷ôdc") + $"{__x_xx_xxx_x__x_xxxx__x}"));
      return __x______xx_x_xx____xx.______xx_xxxx__xxxxxxxx;
    }

    // THEN if this works - read and decrypt all the entities
    var _xx___x_x__x_____x__xx_ = new byte[4];
    var _xxx_x__x__xx_x_xx_xx_ = _x__x___x___x_xxx_xx_.Iv;
    var __x__x__xxx__x__x_xxx_ = _x__x___x___x_xxx_xx_.GetKey(_xx___xxx_xx_x__xx___xxx);

    while(_xx_xx___xx__xx_x_xx_xxx.CanRead) {
      // Reading zero bytes at a record boundary is the normal end of the file.
      var _xxx__x_xx__x_xxxx_x__ = _xx_xx___xx__xx_x_xx_xxx.Read(_xx___x_x__x_____x__xx_, 0, 4);
      if(_xxx__x_xx__x_xxxx_x__ == 0) {
        break; // clean exit after reading last character
      }
      // Between 1 and 3 bytes means the length prefix was cut off.
      if(_xxx__x_xx__x_xxxx_x__ != 4) {
        throw new Exception(_xxxx_x_x__xxxxxx_xx_xx_("ÒæÕÉÐÎ¤¬ï¥´\u009E\u008EÒ\u0090on`6~K^^]`)!!|\u0001\u000FQ\n\u001Açé", ""));
      }
      var _x___x__x_xxx___xxx_xxx_ = BitConverter.ToInt32(_xx___x_x__x_____x__xx_, 0);
      // A negative length yields an empty array, so the check below then throws: for -5, 0 differs
      // from -5.
      var _x_xx_x___x_x__xxx__x_ = _x___x__x_xxx___xxx_xxx_ < 0 ? Array.Empty<byte>() : _x_x_xx___x__xxx_xx__x_(_xx_xx___xx__xx_x_xx_xxx, _x___x__x_xxx___xxx_xxx_); //block length
      _xxx__x_xx__x_xxxx_x__ = _x_xx_x___x_x__xxx__x_.Length;
      // The record held fewer bytes than its prefix promised, meaning the stream ended in the
      // middle of the record.
      if(_xxx__x_xx__x_xxxx_x__ != _x___x__x_xxx___xxx_xxx_) {
        throw new Exception(_xxxx_x_x__xxxxxx_xx_xx_("", "") + $"{_x___x__x_xxx___xxx_xxx_}" + _xxxx_x_x__xxxxxx_xx_xx_("i2.*\x00\x1f", ""));
      }
      // THEN Decrypt:
      var _xxxxx_xx_x_xxx_x_x_ = WelreLio.Services.CryptoHelper.Decrypt(_x_xx_x___x_x__xxx__x_, __x__x__xxx__x__x_xxx_, _xxx_x__x__xx_x_xx_xx_);
      // THEN write to the output:
      __x__x___x__xxx___x_xx_.Write(_xxxxx_xx_x_xxx_x_x_, 0, _xxxxx_xx_x_xxx_x_x_.Length);
      // Steps the IV from the decrypted plaintext, the same bytes the writer used, so both sides
      // agree on the next block's IV.
      __x_x__xx___x_x_xxx_(ref _xxx_x__x__xx_x_xx_xx_, _xxxxx_xx_x_xxx_x_x_);
    }
    // Reached only after the loop ends on a clean end of stream.
    return __x______xx_x_xx____xx.__x_xxx_xx_xxx_x__x__xxx;
  }

}
