/*
 * Turns an object into a tamper-evident text token and back again. Encode serializes the object to
 * JSON and hashes the UTF-8 bytes with ComputeHash. It then places the unpadded Base64 of those
 * bytes between the first 16 characters of the hash and the rest of the hash. TryDecode takes 16
 * characters from each end as the hash and restores the Base64 length. It checks the payload
 * against Base64Pattern and accepts it only if ComputeHash of the decoded bytes equals that hash.
 * Both directions use HashSalt, so a token verifies only against the salt it was made with.
 */
using Newtonsoft.Json;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace WelreLio._____x__x__x__xxx_______ {
	public sealed class SignedPayload {
		public static string Encode(object value) {
			string json = JsonConvert.SerializeObject(value);
			byte[] data = Encoding.UTF8.GetBytes(json);
			string hash = ComputeHash(data);
			string encoded = Convert.ToBase64String(data).TrimEnd('=');
			string front = hash.Substring(0, 16);
			string back = hash.Substring(16);
			string result = front + encoded + back;
			return result;
		}

		public static bool TryDecode<T>(string token, out T value) {
			value = default(T);
			// A null token throws here. A token of 32 characters or fewer cannot hold both
			// 16-character hash halves and at least one payload character.
			if(token.Length <= 32) {
				return false;
			}
			string front = token.Substring(0, 16);
			string back = token.Substring(token.Length - 16);
			string hash = front + back;
			string data = token.Substring(16, token.Length - 32);
			// Appends the DecodeText result until the length is a multiple of four, which
			// FromBase64String requires.
			for(; data.Length % 4 != 0; data += DecodeText("´", "©LX;\u0089¥È.")) {
			}
			if(!Base64Pattern.IsMatch(data)) {
				return false;
			}
			byte[] bytesAfter = Convert.FromBase64String(data);
			// Ordinal, case-sensitive string comparison, so the mixed-case pattern produced by
			// ComputeHash must match exactly.
			if(ComputeHash(bytesAfter) != hash) {
				return false;
			}
			string result = Encoding.UTF8.GetString(bytesAfter);
			value = JsonConvert.DeserializeObject<T>(result);
			return true;
		}
		private static string ComputeHash(byte[] data) {
			using(MD5 md5 = MD5.Create()) {
				// The salt is fed before the data, so the digest covers the salt bytes followed by
				// the payload bytes.
				md5.TransformBlock(HashSalt, 0, HashSalt.Length, null, 0);
				md5.TransformFinalBlock(data, 0, data.Length);
				string hash = BitConverter.ToString(md5.Hash).Replace(DecodeText("\u0004", "\u0099×}:"), "");
				string result = "";
				for(int i = 0; i < hash.Length; i++) {
					// Even positions keep BitConverter's uppercase hex letter and odd positions
					// are lowercased; for example "AB" becomes "Ab", while digits are unchanged
					// either way.
					result += (i % 2 == 0) ? hash[i].ToString() : hash[i].ToString().ToLower();
				}
				return result;
			}
		}

		readonly static Regex Base64Pattern = new Regex(
				DecodeText(
						"!®²®Àã\u0084êÖ\u0093¿üþãÊÇ²\u008DÉx%92\u001E\u0012tw\u0010\u001E*\u007F#PJW^SÞñ£å¢\u009BÑïúï\u0093±ú¤ÕÁÊÑ-Tk$c\u0018\u0005\u000C\u001E",
						""));
		readonly static byte[] HashSalt = Encoding.UTF8.GetBytes(DecodeText(
				"ë»ûþ\u0097ØØÒô®÷°ëÛÀ\u009AÌKJDF\\c",
				"þ\u0086#ß¼bÈð@")
		);
		/// <summary>
		/// The key is the sum of the seed's first four characters. Each character is XORed with
		/// (key + 7·i) % 255, so applying the routine twice with the same seed restores the text.
		/// </summary>
		static string DecodeText(string text, string seed) {
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
			}
			return new string(chars);
		}
	}
}
