/*
 * Computes lowercase-insensitive MD5 hex keys and downloads the content for a key into a local
 * file. A shared static list, guarded by a lock, makes a second DownloadAsync call for a key that
 * is still pending return at once. It calls neither callback in that case.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

using TL = WelreLio.___x_xx_x___xx__x__x;

namespace WelreLio._x_x___xxx_xx___xxx__x_ {
  public static class HashDownloader {
    private static readonly List<string> pending = new List<string>();
    private static readonly object pendingLock = new object();
    private static readonly MD5 md5 = MD5.Create();
    public static string ComputeHash(string text) {
      byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToLower())); StringBuilder builder = new StringBuilder();
      // Each hash byte is formatted with a decoded format string and appended in order.
      for (int i = 0; i < hash.Length; i++) builder.Append(hash[i].ToString(Decode("u&", "Yl9\u000Eò°tU¨\u0014ù")));
      return builder.ToString();
    }
    public static async Task DownloadAsync(string key, string path, int size, System.Action onSuccess, System.Action onFailure) {
      lock (pendingLock) {
        if (pending.Contains(key)) return;
        pending.Add(key);
      }
      // A new HttpClient is created for each call, and the URL is built from key and size.
      string url = string.Format(Decode("=(\u0017\u001AKWPáÿõíÃÝÑÅ\u0090¦£¾õ\u0080\u009E\u008E\u0082\u009Cw#h*\\\u0017\\\u000BFu6t+]\u0017\tS\u0018¾¾¡¬", ""), key, size); System.Net.Http.HttpResponseMessage response = await new System.Net.Http.HttpClient().GetAsync(url);
      if (response.IsSuccessStatusCode) {
        using (FileStream stream = File.Create(path)) {
          await response.Content.CopyToAsync(stream);
        }
        // The key leaves the pending list only after the file is written. After a failed status
        // code it stays listed, so later calls for that key return without downloading.
        lock (pendingLock) pending.Remove(key);
        if (onSuccess != null) onSuccess();
      }
      else if (onFailure != null) onFailure();
    }
    private static string Decode(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }
}
