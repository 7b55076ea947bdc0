/*
 * Downloads a keyed resource to a file over HTTP and hashes text with MD5. A shared key list,
 * guarded by one lock, stops a second DownloadAsync for the same key from starting while the first
 * is still listed. Both format strings come from Decode at call time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
	public static class DownloadHelper
	{
		public static string GetHash(string text)
		{
			byte[] hash = Md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToLower()));
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
			{
				sb.Append(hash[i].ToString(Decode("¦×", "ýú÷í\u0003¥Á#")));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Sums the first four key characters into one char, then XORs each text character at index
		/// i with (sum + 7i) % 255. For a sum of 100, index 0 uses 100 and index 2 uses 114.
		/// </summary>
		static string Decode(string text, string key)
		{
			char xorKey = (char) (key[0] + key[1] +
			                     key[2] + key[3]);
			char[] decryptedChars = text.ToCharArray();
			for (int i = 0; i < decryptedChars.Length; i++)
			{
				decryptedChars[i] = (char) (decryptedChars[i] ^ (xorKey + i * 7) % 255);
			}

			return new string(decryptedChars);
		}

		public static async Task
			DownloadAsync(string key,
				string filePath,
				int size, Action onSuccess,
				Action onFailure)
		{
			// Check and update in-progress list in a thread-safe way
			lock (SyncRoot)
			{
				// A key that is already listed makes the method return at once, calling neither
				// callback.
				if (InProgress.Contains(key))
					return;
				InProgress.Add(key);
			}

			var uri = string.Format(
				Decode("¾©\u0090\u009BÈÖ.o}wkE_SKn$!8s\u0002\u001C\u0010\u000C\u001Eô¢ï«ß\u0096Ã\u008AÅô±õ¨Ü\u0098\u0088Ð\u009988#.", "·&\u0015ãIu"),
				key, size);
			HttpResponseMessage response = await new HttpClient().GetAsync(uri);
			if (response.IsSuccessStatusCode)
			{
				using (var fileStream = File.Create(filePath))
				{
					await response.Content.CopyToAsync(fileStream);
				}
				lock (SyncRoot)
					InProgress.Remove(key);
				if (onSuccess != null)
					onSuccess();
			}
			else
			{
				onFailure?.Invoke();
			}
		}

		private static readonly List<string> InProgress = new List<string>();

		private static readonly object SyncRoot = new object();

		private static readonly MD5 Md5 = MD5.Create();
	}
}
