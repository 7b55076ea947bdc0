/*
 * Hashes text into a string of formatted MD5 bytes, and downloads one file per id over HTTP to a
 * local path. DownloadFileAsync keeps each fileId in a shared list under a lock while its request
 * runs, so a second call for the same id is dropped. When the request ends it reports through the
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace WelreLio.____xx__x__x__x__x
{
    // 添加静态哈希计算方法，避免重复创建MD5实例
    public static class DownloadHelper
    {
        // 复用MD5实例，避免频繁创建和销毁
        private static readonly MD5 Md5 = MD5.Create();
        
        // 使用对象进行线程同步，防止并发下载同一文件
        private static readonly object DownloadLock = new object();
        /// <summary>
        /// Ids currently being fetched; read and changed only inside lock(DownloadLock).
        /// </summary>
        private static readonly List<string> DownloadingIds = new List<string>();
        
        public static string ComputeHash(string text)
        {
            // Input is lowercased first, so "ABC" and "abc" hash alike; null text throws here.
            byte[] array = Md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToLower()));
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < array.Length; i++)
            {
                stringBuilder.Append(array[i].ToString(Decode("\u0096Ç", "C8ç\u008BÑÚÓ")));
            }
            return stringBuilder.ToString();
        }

        // 按需下载文件
        public static async Task DownloadFileAsync(string fileId, string filePath, int version, Action onSuccess, Action onFailure)
        {
            // 线程同步检查
            lock (DownloadLock)
            {
                // A repeat call for an id already in flight returns at once and calls neither
                // callback.
                if (DownloadingIds.Contains(fileId))
                {
                    // 文件正在下载中，直接返回
                    return;
                }
                // 标记文件为正在下载
                DownloadingIds.Add(fileId);
            }
            string url;
            url = string.Format(Decode("÷ÒÙÄ\u0081íæ·¥¿\u0093\u008D\u0087\u009Bp'sxs\nME[5)=y&T\u0016M\n½ü¿èºÑ\u0097Áß\u0099¢ðàëÖ", ""), fileId, version);
            HttpClient httpClient = new HttpClient();
            HttpResponseMessage response = await httpClient.GetAsync(url);
            if (response.IsSuccessStatusCode)
            {
                // File.Create truncates any existing file; the stream is closed before the id is
                // freed and onSuccess runs, so the callback sees the whole file.
                using (FileStream fs = File.Create(filePath))
                {
                    await response.Content.CopyToAsync(fs);
                }
                // 下载完成，从集合中移除
                lock (DownloadLock)
                {
                    DownloadingIds.Remove(fileId);
                }
                // 调用成功回调
                if (onSuccess != null)
                {
                    onSuccess();
                }
            }
            else
            {
                // The id is freed before onFailure runs, and onFailure is called without a null
                // check, so it must be non-null.
                lock (DownloadLock)
                {
                    DownloadingIds.Remove(fileId);
                }
                // 调用失败回调
                onFailure();
            }
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four chars, so key needs at least four. Each
            // char is XORed with (seed + 7*i) % 255; for example, seed 100 at i = 23 gives 261 %
            // 255 = 6. Running it twice with one key restores the text.
            char b = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (int)(b + 7 * i) % 255);
            }
            return new string(array);
        }
    }
}
