/*
 * Hashes lowercased names with a shared MD5 instance and downloads files by id over HTTP.
 * DownloadFileAsync keeps a shared list of pending ids under a lock, so a second request for an id
 * already in the list returns at once. It builds the request address from a decoded format string,
 * writes the response body to disk and reports the outcome through the optional callbacks.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.IO;

namespace WelreLio.Common
{
    public static class DriveHelper
    {
        /// <summary>
        /// Lowercasing first makes the result ignore case, so "Report" and "REPORT" hash the same
        /// bytes; each of the 16 hash bytes is formatted with the decoded format string and
        /// appended in order.
        /// </summary>
        public static string GetHashName(string name)
        {
            byte[] array = DriveHelper.Md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(name.ToLower()));
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < array.Length; i++)
            {
                string text = DriveHelper.Decode("\u0099Ú", "K¬\\\u008DW\u001Fròpu");
                stringBuilder.Append(array[i].ToString(text));
            }
            return stringBuilder.ToString();
        }

        public static async Task DownloadFileAsync(string fileId, string filePath, int size, Action onCompleted, Action onFailed)
        {
            // The check and the add share one lock, so two callers with the same id cannot both
            // pass; a duplicate call returns without calling either callback.
            lock (SyncRoot)
            {
                if (DriveHelper.PendingIds.Contains(fileId))
                {
                    return;
                }
                DriveHelper.PendingIds.Add(fileId);
            }
            string text = string.Format(DriveHelper.Decode("ny`k\u0018\u0006\u001FPL$:2.\0\u001AA\u0015\u0012é¤óïÁÓÏÇ\u0093¸ú¬ç¬Û\u0096Å\u0086%x,hx\0I\t\u000Fr}", ""), fileId, size);
            HttpClient httpClient = new HttpClient();
            HttpResponseMessage httpResponseMessage = await httpClient.GetAsync(text);
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                using (FileStream fileStream = File.Create(filePath))
                {
                    await httpResponseMessage.Content.CopyToAsync(fileStream);
                }
                // The id is removed after the body has been fully written, so any request for the
                // same id made during the copy is turned away.
                lock (SyncRoot)
                {
                    DriveHelper.PendingIds.Remove(fileId);
                }
                if (onCompleted != null)
                {
                    onCompleted();
                }
            }
            else
            {
                if (onFailed != null)
                {
                    onFailed();
                }
            }
        }

        /// <summary>
        /// Sums the first four key characters into one char, then XORs each text character with
        /// (that sum plus 7 times its index) mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
            }
            return new string(array);
        }

        private static readonly List<string> PendingIds = new List<string>();

        private static readonly object SyncRoot = new object();

        private static readonly MD5 Md5 = MD5.Create();
    }
}
