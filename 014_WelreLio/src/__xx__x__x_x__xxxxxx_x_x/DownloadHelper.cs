/*
 * Provides a download helper, an MD5-based text hash and a GUID mapper. DownloadAsync uses a
 * locked list of ids so each id has at most one download in flight, streams a successful response
 * to a file and then runs a callback. GetHash lowercases the text before hashing, so inputs that
 * differ only in case give the same result. GuidMapper sends a source GUID and its derived form to
 * the target's counterparts, and builds any other GUID from the target plus the id's text.
 */
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x {
	using System;
	using System.IO;
	using System.Net.Http;
	using System.Security.Cryptography;
	using System.Text;
	using System.Threading.Tasks;
	using System.Collections.Generic;

	public static class DownloadHelper {
		/// <summary>
		/// Ids of downloads in progress; every read or write happens under PendingLock.
		/// </summary>
		static readonly List<string> PendingDownloads = new List<string>();
		static readonly Object PendingLock = new Object();
		static readonly MD5 Md5 = MD5.Create();
		public static string GetHash(string text) {
			// Lowercasing first means "ABC" and "abc" give the same hash.
			byte[] hash = Md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToLower()));
			StringBuilder sBuilder = new StringBuilder();
			for (int i = 0; i < hash.Length; i++) {
				// Each byte is formatted with the same decoded format string, and the pieces are
				// joined in byte order.
				sBuilder.Append(hash[i].ToString(Decrypt("¦×","ÇºB\u001A«Ôª\u008A")));
			}
			return sBuilder.ToString();
		}

		/// <summary>
		/// Seed is the sum of the key's first four characters. Each character is XORed with (seed +
		/// 7x) % 255, because % binds tighter than ^. For seed 100 at x = 2 that is 114.
		/// </summary>
		static string Decrypt(string text, string key) { char seed = (char)(key[0]+key[1]+key[2]+key[3]);char[] chars = text.ToCharArray();for (int x = 0; x < chars.Length; x++) { chars[x] = (char)(chars[x] ^ (seed + x * 7) % 255); }return new string(chars);
		}

		public static async Task DownloadAsync(string id, string filePath, int size, Action onCompleted, Action onFailed) {
			// If the id is already pending the call returns at once, and neither callback runs.
			lock (PendingLock) {
				if (PendingDownloads.Contains(id)) {
					return;
				}
				PendingDownloads.Add(id);
			}
			// The URL is the decoded template filled with id as {0} and size as {1}.
			string url = string.Format(Decrypt("sV]@\r\u0011j+!;\u0017\t\u001B\u0017\u000Fªèýô\u008FÆØÔÈ¢¸þ£ï\u009BÒ\u0087Æx;l>m\u001B]S\u001D&tdgj",""), id, size);
			var client = new HttpClient();
			var response = await client.GetAsync(url);

			if (response.IsSuccessStatusCode) {
				using (FileStream fs = File.Create(filePath)) {
					await response.Content.CopyToAsync(fs);
				}

				// The id is removed only after the file is fully written, so a repeat request
				// cannot start while the copy is still running.
				lock (PendingLock) {
					PendingDownloads.Remove(id);
				}
				if (onCompleted != null) {
					onCompleted();
				}
			} else {
				if (onFailed != null) {
					onFailed();
				}
			}
		}
	}
	public class GuidMapper {
		readonly Guid derivedSourceId;
		readonly Guid targetId;
		readonly Guid sourceId;
		public GuidMapper(Guid source, Guid target) {
			sourceId = source;
			targetId = target;
			derivedSourceId = WelreLio.Common.GuidDerivation.Derive(source);
		}
		/// <summary>
		/// A null id maps to null; any other value goes through the non-nullable overload.
		/// </summary>
		public Guid? Map(Guid? id) {
			if (!id.HasValue) {
				return null;
			}

			return Map(id.Value);
		}

		/// <summary>
		/// Checks run in order: Empty stays Empty, source becomes target, derived source becomes
		/// derived target, and any other id is built from targetId and its own string form.
		/// </summary>
		public Guid Map(Guid id) {
			if (id == Guid.Empty) {
				   return Guid.Empty;
			}

			if (id == sourceId) {
				   return targetId;
			}

			if (id == derivedSourceId) {
				   return WelreLio.Common.GuidDerivation.Derive(targetId);
			}

			return WelreLio.Common.GuidUtility.Create(targetId, id.ToString());
		}
	}
}
