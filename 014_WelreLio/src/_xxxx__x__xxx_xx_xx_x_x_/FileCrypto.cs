/*
 * Encrypts and decrypts files and streams in a chunked format. The format is the UTF-8 JSON of a
 * ProtectedKey header, then one zero byte, then any number of records, each a 4-byte BitConverter
 * length followed by that many bytes from CryptoHelper.Encrypt. EncryptStream and DecryptStream
 * take the key from the header's GetKey(password) and start from the header's Iv. After each
 * chunk, both replace the IV with the tail of that chunk's plaintext through ShiftIv, so records
 * must be decrypted in the order they were written. The file methods only open the streams and
 * delegate, and ReadHint reads just the header to return its Message without any password.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using static WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__;
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public static class FileCrypto
    {
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Decode("u@JtO%\"<w#\b\u001C\u0010RÕëäôë", "ÚOô\u0002'#f³¬m"));
        /// <summary>
        /// Matches the literal 1 that DecryptStream compares header versions against; headers above
        /// it are rejected as UnsupportedVersion.
        /// </summary>
        public const int CurrentVersion = 1;
        /// <summary>
        /// 1 MiB; also the default bufferSize of the encrypt methods, and the cap on ReadBlock's
        /// scratch buffer, so a record length is read in pieces of at most this size.
        /// </summary>
        private const int DefaultBufferSize = 1048576;
        public static readonly string FileExtension = Decode("\u0011$?15\u0001", "\u0094\u0086aÂäÉÕê");
        /// <summary>
        /// None is only DecryptFile's starting value: DecryptStream returns Success,
        /// InvalidPassword or UnsupportedVersion, or throws on a malformed record, and FileNotFound
        /// comes only from DecryptFile.
        /// </summary>
        public enum DecryptResult
        {
            None = 0,
            Success = 1,
            InvalidPassword = 2,
            UnsupportedVersion = 3,
            FileNotFound = 4
        }
        /// <summary>
        /// Returns false without touching the target when the source is missing. Otherwise the
        /// target is created or truncated, both streams are closed after EncryptStream returns, and
        /// its result is passed on.
        /// </summary>
        public static bool EncryptFile(string sourcePath, string targetPath, string hint, string password, int bufferSize = 1048576)
        {
            if (!File.Exists(sourcePath))
            {
                return false;
            }
            using (FileStream fileStream = new FileStream(sourcePath, FileMode.Open))
            {
                using (FileStream targetStream = new FileStream(targetPath, FileMode.Create))
                {
                    return EncryptStream(fileStream, targetStream, hint, password, bufferSize);
                }
            }
        }
        /// <summary>
        /// Writes the header first, then encrypts input chunk by chunk until Read returns 0. It
        /// returns true whenever it finishes, so failures surface only as exceptions. A read
        /// shorter than bufferSize just yields a shorter record, because each record carries its
        /// own length.
        /// </summary>
        public static bool EncryptStream(Stream input, Stream output, string hint, string password, int bufferSize = 1048576)
        {
            WelreLio.Core.ProtectedKey header = new WelreLio.Core.ProtectedKey(hint, password);
            string s = JsonConvert.SerializeObject(header);
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            output.Write(bytes, 0, bytes.Length);
            // A single zero byte ends the header. The readers scan for it byte by byte, which
            // works because the UTF-8 JSON text has no zero byte, since JSON escapes control
            // characters inside strings.
            byte[] buffer = new byte[1];
            output.Write(buffer, 0, buffer.Length);
            byte[] array = new byte[bufferSize];
            byte[] iv = header.Iv;
            byte[] key = header.GetKey(password);
            while (input.CanRead)
            {
                int num = input.Read(array, 0, bufferSize);
                if (num == 0)
                {
                    break;
                }
                byte[] array2 = array;
                // The shorter read is copied into an exact-size array, so Encrypt sees only the
                // bytes actually read and ShiftIv takes its tail from real data rather than from
                // leftovers of the previous chunk.
                if (num != bufferSize)
                {
                    array2 = new byte[num];
                    for (int i = 0; i < num; i++)
                    {
                        array2[i] = array[i];
                    }
                }
                byte[] array3 = WelreLio.Services.CryptoHelper.Encrypt(array2, key, iv);
                // The ciphertext length, not the plaintext length, is written in BitConverter's
                // byte order, which is what DecryptStream reads back before calling ReadBlock.
                byte[] bytes2 = BitConverter.GetBytes(array3.Length);
                output.Write(bytes2, 0, bytes2.Length);
                output.Write(array3, 0, array3.Length);
                // Chains the IV to this chunk's plaintext. DecryptStream does the same with the
                // decrypted bytes, which keeps both sides on identical IVs record after record.
                ShiftIv(ref iv, array2);
            }
            return true;
        }
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, so key needs at least four
            // characters.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // Each character i is XORed with (seed + 7·i) % 255, where % binds tighter than ^.
                // Applying Decode again with the same key restores the input.
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
        /// <summary>
        /// Reads until length bytes are collected or the stream ends, so the result is shorter than
        /// length only at end of stream. Length 0 gives a zero-size chunk, skips the loop and
        /// returns an empty array. The caller compares the result's length to detect truncation.
        /// </summary>
        private static byte[] ReadBlock(Stream input, int length)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                byte[] chunk = new byte[Math.Min(length, DefaultBufferSize)];
                while (memory.Length < length)
                {
                    int read = input.Read(chunk, 0, (int)Math.Min(chunk.Length, length - memory.Length));
                    if (read <= 0)
                    {
                        break;
                    }
                    memory.Write(chunk, 0, read);
                }
                return memory.ToArray();
            }
        }
        /// <summary>
        /// Overwrites iv in place with the last iv.Length bytes of block, left-padded with zeros
        /// when block is shorter. Example: a 16-byte IV and a 10-byte block give six zeros followed
        /// by block[0..9], while a 20-byte block gives block[4..19].
        /// </summary>
        private static void ShiftIv(ref byte[] iv, byte[] block)
        {
            for (int i = 0; i < iv.Length; i++)
            {
                if (block.Length + i - iv.Length < 0)
                {
                    iv[i] = 0;
                }
                else
                {
                    iv[i]=block[block.Length + i - iv.Length];
                }
            }
        }
        public static string ReadHint(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open))
            {
                return ReadHint(stream);
            }
        }
        /// <summary>
        /// Reads one byte at a time up to the zero terminator. At end of stream, Read leaves the
        /// fresh byte at 0, so a missing terminator also ends the scan. The stream is left just
        /// after the terminator, and the password is never checked.
        /// </summary>
        public static string ReadHint(Stream stream)
        {
            List<byte> list = new List<byte>();
            byte[] array;
            while (true)
            {
                array = new byte[1];
                stream.Read(array, 0, 1);
                if (array[0] == 0)
                {
                    break;
                }
                list.Add(array[0]);
            }
            byte[] bytes = list.ToArray();
            WelreLio.Core.ProtectedKey header = JsonConvert.DeserializeObject<WelreLio.Core.ProtectedKey>(Encoding.UTF8.GetString(bytes));
            return header.Message;
        }
        /// <summary>
        /// Any result other than Success deletes the target after both streams are closed, so a
        /// wrong password or an unsupported version leaves no empty output. The target is still
        /// created, truncating any existing file, before the header is checked.
        /// </summary>
        public static DecryptResult DecryptFile(string sourcePath, string targetPath, string password)
        {
            if (!File.Exists(sourcePath))
            {
                return DecryptResult.FileNotFound;
            }

            DecryptResult result = DecryptResult.None;
            using (FileStream fileStream = new FileStream(sourcePath, FileMode.Open))
            {
                using (FileStream targetStream = new FileStream(targetPath, FileMode.Create))
                {
                    result = DecryptStream(fileStream, targetStream, password);
                }
            }
            if (result != DecryptResult.Success)
            {
                File.Delete(targetPath);
            }
            return result;

        }

        /// <summary>
        /// Parses the header the same way ReadHint does. The password is checked before the
        /// version, so a wrong password on a newer-version file reports InvalidPassword.
        /// </summary>
        public static DecryptResult DecryptStream(Stream input, Stream output, string password)
        {
            List<byte> list = new List<byte>();
            byte[] headerByte;
            while (true)
            {
                headerByte = new byte[1];
                input.Read(headerByte, 0, 1);
                if (headerByte[0] == 0)
                {
                    break;
                }
                list.Add(headerByte[0]);
            }
            byte[] bytes = list.ToArray();
            WelreLio.Core.ProtectedKey header = JsonConvert.DeserializeObject<WelreLio.Core.ProtectedKey>(Encoding.UTF8.GetString(bytes));
            if (!header.VerifyPassword(password))
            {
                Logger.
                _xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("´\u0080pbmayG\nBQE#m=5\u0004\u0006P\u0014\u0011ðà÷ºÏÇÛ\u0096ß¡ë\u00A0¼\u0081\u0083", "Ï4\nÂ\u009E"), Array.Empty<object>()), 338);
                return DecryptResult.InvalidPassword;
            }

            // The logged message includes header.Version and the supported version 1.
            if (header.Version > 1)
            {
                Logger.
                _xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("Y-)#!/\u0012$\u001A\u001Dí§ÆòìÖÅÜÔá", "!0\u00A0J\u0016çÑ'§@") + string.Format("{0}", header.Version) + Decode("é¹¤þ\u0082\u009E\u0096\u009Bvlt7jMM]\u001A\"==$8\n\u001FR\u000FåõýüóÍ\u008A", "\u0093ßË\u008Aü¤µóO·Ü\u0010?") + string.Format("{0}", 1), Array.Empty<object>()), 343);
                return DecryptResult.UnsupportedVersion;
            }


            byte[] buffer = new byte[4];
            byte[] iv = header.Iv;
            byte[] key = header.GetKey(password);
            while (input.CanRead)
            {
                int num = input.Read(buffer, 0, 4);
                // Zero bytes at a record boundary is the normal end of data, while one to three
                // bytes means a cut-off length prefix, and that throws.
                switch (num)
                {
                    case 0:
                        return DecryptResult.Success;
                    case 4:
                        break;
                    default:
                        throw new Exception(Decode("´\u0080pbmayG\nBQE#m=5\u0004\u0006P\u0014\u0011ðà÷ºÏÇÛ\u0096ß¡ë\u00A0¼\u0081\u0083", "\u00060KpøvvÚÒ"));
                }
                int num2 = BitConverter.ToInt32(buffer, 0);
                // A negative prefix cannot be a record length and throws the same exception.
                if (num2 < 0)
                {
                    throw new Exception(Decode("´\u0080pbmayG\nBQE#m=5\u0004\u0006P\u0014\u0011ðà÷ºÏÇÛ\u0096ß¡ë\u00A0¼\u0081\u0083", "\u00060KpøvvÚÒ"));
                }
                byte[] block = ReadBlock(input, num2);
                num = block.Length;
                // A block shorter than its prefix means the stream ended mid-record; the exception
                // text includes the expected length.
                if (num != num2)
                {
                    throw new Exception(Decode("øþú\r Ð\u0083®¡É¸¤®¯¦\u0087Ó·³´\u0086¿\u008bÃ\u00B0\u008F»\u0086¸\u0089¾", "j\u0006Ë6\u0011mÑ") + string.Format("{0}", num2) + Decode("ü\u00AFáËùµsðü÷\u009C-P\b|\u00A7nVyÃ91¦\u0091£åçá¼jÕö\u0015»iÑÙç3ïÊ\u0017Á\u008DÂ×1÷K\u001Cýo{J", "|[(ä*®5)0³{\u0086êq"));
                }
                byte[] decrypted = WelreLio.Services.CryptoHelper.Decrypt(block, key, iv);
                output.Write(decrypted, 0, decrypted.Length);
                // The next IV comes from this record's plaintext, not its ciphertext, matching the
                // encrypt side.
                ShiftIv(ref iv, decrypted);
            }
            return DecryptResult.Success;
        }
    }
}
