/*
 * Encrypts and decrypts strings with a passphrase. The passphrase is turned into a 32-byte key
 * with no salt and combined with a fixed initialization vector. Text is encrypted as UTF-8 and
 * returned as Base64, and decryption reverses those steps. Both methods must use the same
 * passphrase, and because salt and vector are fixed, equal inputs give equal ciphertext.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
namespace WelreLio.___xx_x_x_x_x__xx____x__
{
	public static class _x_x_xxxxxxxx___x_xxxxx
	{
		private const int KeySize = 256;
		private static readonly byte[] InitVector = Encoding.ASCII.GetBytes(Decode("¨ÂÆ\u0081Ó¤°å°\u009AÒ¤\u00A0®4G", "05\u00A0\u0099£ÕRG"));
		public static string _xx__xx_x___x__xx__xxx_x(string plainText, string passPhrase)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(plainText);
			using (PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passPhrase, null))
			{
				// 32 bytes gives a 256-bit key for the cipher.
				byte[] bytes2 = passwordDeriveBytes.GetBytes(32);
				using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
				{
					rijndaelManaged.Mode = CipherMode.CBC;
					using (ICryptoTransform transform = rijndaelManaged.CreateEncryptor(bytes2, InitVector))
					{
						using (MemoryStream memoryStream = new MemoryStream())
						{
							using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
							{
								cryptoStream.Write(bytes, 0, bytes.Length);
								// Flushing the final block writes the padding before the buffer is
								// read.
								cryptoStream.FlushFinalBlock();
								return Convert.ToBase64String(memoryStream.ToArray());
							}
						}
					}
				}
			}
		}

		public static string _x__xx_x__x_xx_x_____x_x(string cipherText, string passPhrase)
		{
			try
			{
				byte[] array = Convert.FromBase64String(cipherText);
				using (PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passPhrase, null))
				{
					byte[] bytes = passwordDeriveBytes.GetBytes(32);
					using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
					{
						rijndaelManaged.Mode = CipherMode.CBC;
						using (ICryptoTransform transform = rijndaelManaged.CreateDecryptor(bytes, InitVector))
						{
							using (MemoryStream memoryStream = new MemoryStream(array))
							{
								using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read))
								{
									// The output is sized to the ciphertext length, because
									// removing padding only shrinks the result.
									byte[] array2 = new byte[array.Length];
									// With throwOnEndOfStream false, it returns the number of
									// bytes actually read, which limits the string that follows.
									int count = cryptoStream.ReadAtLeast(array2, array2.Length, false);
									return Encoding.UTF8.GetString(array2, 0, count);
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Any failure, such as malformed Base64 or bad padding, gives null.
				return null;
			}
		}

		private static string Decode(string text, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
